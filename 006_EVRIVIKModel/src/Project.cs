#pragma warning disable 1591
#region Using
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Globalization;
	using System.Linq;
    using System.Xml.Serialization;

    using EVRIVIK.Utilities;
#endregion

namespace EVRIVIK.Model
{
    /// <summary>
    /// Root class of a functional safety project. 
    /// </summary>
    [XmlRoot]
    public class Project : INotify, IResult, IAttachments, INotifyPropertyChanged
    {
        /// <summary>
        /// Zones are kept in list order, and AddZone and DeleteZone renumber ZoneID from that
        /// order, so a zone's position decides its ID.
        /// </summary>
        private ObservableCollection<Zone> zones;
        private string projectDescription = string.Empty;
        private string projectName;
        private string projectVersion = string.Empty;
        private string projectIdentifier = string.Empty;
        private string createdDate = string.Empty;
        private string modifiedDate = string.Empty;
        private Standard projectStandard;
        private Collection<Result> results;
        private string currentZone = string.Empty;
        /// <summary>
        /// A project starts in expert mode unless a loaded file or a caller sets this false.
        /// </summary>
        private bool isExpertMode = true;  //by default the project is expert mode
        private Collection<Attachments> attachmentsList;
        private ObservableCollection<URLs> urlsList;
        private string authors = string.Empty;
        private string reviewers = string.Empty;
        /// <summary>
        /// The checksum starts as the text form of zero and is kept as a string attribute, so it
        /// round-trips through the XML unchanged.
        /// </summary>
        private string crc32 = "0x00000000";
        /// <summary>
        /// Not serialized. The collection is created here once and exposed with no setter, so
        /// callers add and remove paths in place.
        /// </summary>
        private Collection<string> tempFiles = new Collection<string>();
        /// <summary>
        /// -1 marks a report language or format that has not been chosen yet. Any real choice is
        /// expected to be zero or greater.
        /// </summary>
        private int reportLanguage = -1;
        private int reportFormat = -1;
        private int lastvisibleStepId;
        private bool isUseZone;
        /// <summary>
        /// Counts upward for the life of this instance and is never reset or lowered by deletion.
        /// Generated zone numbers therefore keep growing, and a deleted zone's number is not
        /// reused.
        /// </summary>
        private int zonecnt;
        private bool fronPageChecked;
        private bool projectInfoChecked;
        private bool riskEvalChecked;
        private bool sfOverviewChecked;
        private bool sfDesignChecked;
        private bool liabilityChecked;
        private bool assessmentChecked;
        private bool refListChecked;
        private string companyHeader = string.Empty;
        private string companyInformation = string.Empty;
        private string companyAddress = string.Empty;
        private string companyIcon = string.Empty;
        private bool tooIconChecked;
        private bool logicalDiagramsChecked;
        private bool compositionSSystemChecked;
        private bool componentDescChecked;

        /// <summary>
        /// Occurs when [calculate].
        /// </summary>
        public event EventHandler calculate;

        /// <summary>
        /// Add Child UIElement to eventhandler
        /// </summary>
        public event EventHandler addChildElementEventHandlers;

        /// <summary>
        /// Gets or sets the crc32 value
        /// </summary>
        [XmlAttribute]
        public string Crc32
        {
            get
            {
                return this.crc32;
            }
            set
            {
                this.crc32 = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the current zone to be imported.
        /// </summary>
        /// <value>The name of the current zone.</value>
        public string CurrentZone
        {
            get
            {
                return this.currentZone;
            }
            set
            {
                this.currentZone = value;
            }
        }

        /// <summary>
        /// Gets or sets the authors.
        /// </summary>
        /// <value>The authors.</value>
        public string Authors
        {
            get
            {
                return this.authors;
            }
            set
            {
                this.authors = value;
            }
        }

        /// <summary>
        /// Gets or sets the reviewers.
        /// </summary>
        /// <value>The reviewers.</value>
        public string Reviewers
        {
            get
            {
                return this.reviewers;
            }
            set
            {
                this.reviewers = value;
            }
        }

        /// <summary>
        /// Gets or sets the project version.
        /// </summary>
        /// <value>The project version.</value>
        public string ProjectVersion
        {
            get
            {
                return this.projectVersion;
            }
            set
            {
                this.projectVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets the project description.
        /// </summary>
        /// <value>The project description.</value>
        public string ProjectDescription
        {
            get
            {
                return this.projectDescription;
            }
            set
            {
                this.projectDescription = value;
            }
        }

        /// <summary>
        /// Gets or sets the project standard.
        /// </summary>
        /// <value>The project standard.</value>
        public Standard ProjectStandard
        {
            get
            {
                return this.projectStandard;
            }

            // Raises PropertyChanged even when the value is unchanged. Bound views refresh on
            // every assignment.
            set
            {
                this.projectStandard = value;
                OnPropertyChanged("ProjectStandard");
            }
        }

        /// <summary>
        /// Gets or sets the name of the project.
        /// </summary>
        /// <value>The name of the project.</value>
        public string ProjectName
        {
            get
            {
                return this.projectName;
            }

            set
            {
                this.projectName = value;
                OnPropertyChanged("ProjectName");
            }
        }

        /// <summary>
        /// Gets or sets the project identifier.
        /// </summary>
        /// <value>The project identifier.</value>
        public string ProjectIdentifier
        {
            get
            {
                return this.projectIdentifier;
            }

            set
            {
                this.projectIdentifier = value;
                OnPropertyChanged("ProjectIdentifier");
            }
        }

        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        /// <value>The created date.</value>
        public string CreatedDate
        {
            get
            {
                return this.createdDate;
            }

            set
            {
                this.createdDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the modified date.
        /// </summary>
        /// <value>The modified date.</value>
        public string ModifiedDate
        {
            get
            {
                return this.modifiedDate;
            }

            set
            {
                this.modifiedDate = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expert mode.
        /// </summary>
        /// <value><c>true</c> if this instance is expert mode; otherwise, <c>false</c>.</value>
        public bool IsExpertMode
        {
            get
            {
                return this.isExpertMode;
            }

            set
            {
                this.isExpertMode = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is use zone.
        /// </summary>
        /// <value><c>true</c> if this instance is use zone; otherwise, <c>false</c>.</value>
        public bool IsUseZone
        {
            get
            {
                return this.isUseZone;
            }

            set
            {
                this.isUseZone = value;
            }
        }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public ResultStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the last visible step id.
        /// </summary>
        /// <value>The last visible step id.</value>
        [XmlIgnore]
        public int LastVisibleStepId
        {
            get
            {
                return lastvisibleStepId;
            }

            set
            {
                this.lastvisibleStepId = value;
            }
        }

        /// <summary>
        /// Gets the temporary Files.
        /// </summary>
        /// <value>The temporary files.</value>
        [XmlIgnore]
        public Collection<string> TempFiles
        {
            get
            {
                return tempFiles;
            }
        }

        /// <summary>
        /// Gets or sets the report language.
        /// </summary>
        /// <value>The report language.</value>
        public int ReportLanguage
        {
            get
            {
                return this.reportLanguage;
            }

            set
            {
                this.reportLanguage = value;
                OnPropertyChanged("ReportLanguage");
            }
        }

        /// <summary>
        /// Gets or sets the report format.
        /// </summary>
        /// <value>The report format.</value>
        public int ReportFormat
        {
            get
            {
                return this.reportFormat;
            }

            set
            {
                this.reportFormat = value;
                OnPropertyChanged("ReportFormat");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [front page checked].
        /// </summary>
        /// <value><c>true</c> if [front page checked]; otherwise, <c>false</c>.</value>
        public bool FrontPageChecked
        {
            get
            {
                return fronPageChecked;
            }

            set
            {
                fronPageChecked = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [project info checked].
        /// </summary>
        /// <value><c>true</c> if [project info checked]; otherwise, <c>false</c>.</value>
        public bool ProjectInfoChecked
        {
            get
            {
                return projectInfoChecked;
            }

            set
            {
                projectInfoChecked = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [risk eval checked].
        /// </summary>
        /// <value><c>true</c> if [risk eval checked]; otherwise, <c>false</c>.</value>
        public bool RiskEvalChecked
        {
            get
            {
                return riskEvalChecked;
            }

            set
            {
                riskEvalChecked = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [SF overview checked].
        /// </summary>
        /// <value><c>true</c> if [SF overview checked]; otherwise, <c>false</c>.</value>
        public bool SFOverviewChecked
        {
            get
            {
                return sfOverviewChecked;
            }

            set
            {
                sfOverviewChecked = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [SF design checked].
        /// </summary>
        /// <value><c>true</c> if [SF design checked]; otherwise, <c>false</c>.</value>
        public bool SFDesignChecked
        {
            get
            {
                return sfDesignChecked;
            }

            set
            {
                sfDesignChecked = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [liability checked].
        /// </summary>
        /// <value><c>true</c> if [liability checked]; otherwise, <c>false</c>.</value>
        public bool LiabilityChecked
        {
            get
            {
                return liabilityChecked;
            }

            set
            {
                liabilityChecked = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [assessment checked].
        /// </summary>
        /// <value><c>true</c> if [assessment checked]; otherwise, <c>false</c>.</value>
        public bool AssessmentChecked
        {
            get
            {
                return assessmentChecked;
            }

            set
            {
                assessmentChecked = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [ref list checked].
        /// </summary>
        /// <value><c>true</c> if [ref list checked]; otherwise, <c>false</c>.</value>
        public bool RefListChecked
        {
            get
            {
                return refListChecked;
            }

            set
            {
                refListChecked = value;
            }
        }

        /// <summary>
        /// Gets or sets the company header.
        /// </summary>
        /// <value>The company header.</value>
        public string CompanyHeader
        {
           get
           {
                return companyHeader;
           }
           set
           {
               companyHeader = value;
           }
        }

        /// <summary>
        /// Gets or sets the company address.
        /// </summary>
        /// <value>The company address.</value>
        public string CompanyAddress
        {
            get
            {
                return companyAddress;
            }
            set
            {
                companyAddress = value;
            }
        }

        /// <summary>
        /// Gets or sets the company information.
        /// </summary>
        /// <value>The company information.</value>
        public string CompanyInformation
        {
            get
            {
                return companyInformation;
            }
            set
            {
                companyInformation = value;
            }
        }

        /// <summary>
        /// Gets or sets the company icon.
        /// </summary>
        /// <value>The company icon.</value>
        public string CompanyIcon
        {
            get
            {
                return companyIcon;
            }
            set
            {
                companyIcon = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [too icon checked].
        /// </summary>
        /// <value><c>true</c> if [too icon checked]; otherwise, <c>false</c>.</value>
        public bool TooIconChecked
        {
            get
            {
                return tooIconChecked;
            }
            set
            {
                tooIconChecked = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [logical diagrams checked].
        /// </summary>
        /// <value><c>true</c> if [logical diagrams checked]; otherwise, <c>false</c>.</value>
        public bool LogicalDiagramsChecked
        {
            get
            {
                return logicalDiagramsChecked;
            }
            set
            {
                logicalDiagramsChecked = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [composition s system checked].
        /// </summary>
        /// <value><c>true</c> if [composition s system checked]; otherwise, <c>false</c>.</value>
        public bool CompositionSSystemChecked
        {
            get
            {
                return compositionSSystemChecked;
            }
            set
            {
                compositionSSystemChecked = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [component desc checked].
        /// </summary>
        /// <value><c>true</c> if [component desc checked]; otherwise, <c>false</c>.</value>
        public bool ComponentDescChecked
        {
            get
            {
                return componentDescChecked;
            }
            set
            {
                componentDescChecked = value;
            }
        }

        /// <summary>
        /// Gets the results.
        /// </summary>
        /// <value>The results.</value>
        [XmlIgnore]
        public Collection<Result> Results
        {
            get
            {
                if (this.results == null)
                {
                    this.results = new Collection<Result>();
                }

                return this.results;
            }
        }

        /// <summary>
        /// Gets the zones.
        /// </summary>
        /// <value>The zones.</value>
        [XmlArray]
        public ObservableCollection<Zone> Zones
        {
            get
            {
                if (this.zones == null)
                {
                    this.zones = new ObservableCollection<Zone>();
                }

                return this.zones;
            }
        }

        /// <summary>
        /// Gets or sets the project ID.
        /// </summary>
        /// <value>The project ID.</value>
        [XmlIgnore]
        public int ProjectID { get; set; }

        /// <summary>
        /// Gets or sets the proj dir.
        /// </summary>
        /// <value>The proj dir.</value>
        [XmlIgnore]
        public string ProjDir { get; set; }

        /// <summary>
        /// Gets or sets the name of the open proj.
        /// </summary>
        /// <value>The name of the open proj.</value>
        [XmlIgnore]
        public string OpenProjname { get; set; }

        /// <summary>
        /// Gets the attachments list.
        /// </summary>
        /// <value>The attachments list.</value>
        [XmlArray]
        public Collection<Attachments> AttachmentsList
        {
            get
            {
                if (this.attachmentsList == null)
                {
                    this.attachmentsList = new Collection<Attachments>();
                }

                return this.attachmentsList;
            }
        }

        /// <summary>
        /// Gets the urls list.
        /// </summary>
        /// <value>The urls list.</value>
        [XmlArray]
        public ObservableCollection<URLs> URLsList
        {
            get
            {
                if (this.urlsList == null)
                {
                    this.urlsList = new ObservableCollection<URLs>();
                }

                return this.urlsList;
            }
        }

        /// <summary>
        /// Used to add a zone to the project.
        /// </summary>
        /// <param name="zone">The Zone to be added.</param>
        public void AddZone(Zone zone)
        {
            // Uses the field directly instead of the Zones getter. Both create the collection the
            // same way when it is missing.
            if (zones == null)
            {
                zones = new ObservableCollection<Zone>();
            }
            string name = Localization.ZoneTree_tooltip + " " + (++zonecnt).ToString(CultureInfo.InvariantCulture);
            // Skips numbers whose name is already in use, such as names loaded from a file while
            // the counter still starts at 0. The comparison is ordinal and case-sensitive. A zone
            // with a null Name would throw here.
            while (zones.FirstOrDefault(x => x.Name.Equals(name)) != null)
            {
                name = Localization.ZoneTree_tooltip + " " + (++zonecnt).ToString(CultureInfo.InvariantCulture);
            }

            zone.Name = name;
            zone.Description = Localization.ZoneTree_description;
            zones.Add(zone);
            // Renumbering happens after the Add so the new zone gets the last ID. Safety functions
            // store only the zone number, so they have to be re-pointed whenever positions change.
            int i = 0;
            foreach (Zone z in zones)
            {
                z.ZoneID = ++i;
                foreach (SafetyFunction sf in z.SafetyFunctions)
                {
                    sf.ParentZoneID = z.ZoneID;
                }
            }

            // Handlers run before PropertyChanged, which lets listeners attach to the new zone
            // before views react to the changed list.
            if (addChildElementEventHandlers != null)
            {
                addChildElementEventHandlers(zone, null);
            }

            OnPropertyChanged("Zones");
        }

        /// <summary>
        /// Used to delete a zone from the project.
        /// </summary>
        /// <param name="zone">Object of the zone to be deleted.</param>
        public void DeleteZone(Zone zone)
        {
            if (zones != null)
            {
                if (zones.Count > 1)  // min 1 zone is required
                {
                    // If the zone is not in the list, Remove returns false, but the zones are
                    // still renumbered and the change is still announced.
                    this.Zones.Remove(zone);
                    int i = 0;
                    foreach (Zone z in zones)
                    {
                        z.ZoneID = ++i;
                        foreach (SafetyFunction sf in z.SafetyFunctions)
                        {
                            sf.ParentZoneID = z.ZoneID;
                        }
                    }

                    OnPropertyChanged("Zones");
                }
            }
        }

        /// <summary>
        /// Adds the result.
        /// </summary>
        /// <param name="result">The result.</param>
        public void AddResult(Result result)
        {
            if (result != null)
            {
                if (this.results == null)
                {
                    this.results = new Collection<Result>();
                }

                this.results.Add(result);
                ResultCollection.Instance.Results.Add(result);
            }
        }

        /// <summary>
        /// Used to update the result ids.
        /// </summary>
        public void UpdateIds()
        {
            int sfseqid = 0;
            string olditemid;
            string newitemid;
            string message;
            foreach (Zone z in this.Zones)
            {
                foreach (SafetyFunction sf in z.SafetyFunctions)
                {
                    olditemid = sf.ID.SFID + "." + sf.ID.SSID + "." + sf.ID.CHID + "." + sf.ID.SSEID;
                    sf.ID = new ItemID(++sfseqid);
                    newitemid = sf.ID.SFID + "." + sf.ID.SSID + "." + sf.ID.CHID + "." + sf.ID.SSEID;
                    foreach (Result result in sf.Results)
                    {
                        message = result.Message.Replace(olditemid, newitemid);                        
                        result.Message = message;
                    }
                    
                    // Subsystem Index is zero-based and is assigned before the increment, while
                    // the subsystem ID number is one-based. A subsystem with Index 0 gets SSID 1.
                    int ssseqid = 0;
                    foreach (Subsystem ss in sf.Subsystems)
                    {
                        ss.Index = ssseqid;
                        olditemid = ss.ID.SFID + "." + ss.ID.SSID + "." + ss.ID.CHID + "." + ss.ID.SSEID;
                        ss.ID = new ItemID(sfseqid, ++ssseqid);
                        newitemid = ss.ID.SFID + "." + ss.ID.SSID + "." + ss.ID.CHID + "." + ss.ID.SSEID;
                        foreach (Result result in ss.Results)
                        {
                            message = result.Message.Replace(olditemid, newitemid);
                            result.Message = message;
                            if (result.Context != null && !string.IsNullOrEmpty(result.Context.NameofEntity))
                            {
                                string nameofentity = result.Context.NameofEntity.Replace(olditemid, newitemid);
                                result.Context.NameofEntity = nameofentity;
                            }

                        }

                        // Channel numbering starts at 1 and goes up once per channel, including
                        // channels with no elements. Channels themselves get no new ID; only their
                        // elements carry CHID.
                        int chseqid = 1;
                        foreach (Channel ch in ss.Channels)
                        {
                            int elseqid = 0;
                            foreach (Element el in ch.Elements)
                            {
                                // Element Index is zero-based and stays one below the element
                                // number in the ID.
                                el.Index = elseqid;
                                olditemid = el.ID.SFID + "." + el.ID.SSID + "." + el.ID.CHID + "." + el.ID.SSEID;
                                el.ID = new ItemID(sfseqid, ssseqid, chseqid, ++elseqid);
                                newitemid = el.ID.SFID + "." + el.ID.SSID + "." + el.ID.CHID + "." + el.ID.SSEID;
                                foreach (Result result in el.Results)
                                {
                                    message = result.Message.Replace(olditemid, newitemid);
                                    result.Message = message;
                                    if (result.Context != null && !string.IsNullOrEmpty(result.Context.NameofEntity))
                                    {
                                        string nameofentity = result.Context.NameofEntity.Replace(olditemid, newitemid);
                                        result.Context.NameofEntity = nameofentity;
                                    }
                                }
                            }

                            ++chseqid;
                        }
                    }
                }
            }
        }

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Property changed event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Used to implement the INotifyPropertyChanged.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate before the null test, so a handler removed on another thread
            // between the test and the call cannot cause a null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e); 
            }            
        }
        #endregion
    }
}
