namespace EVRIVIK.Model
{
    using EVRIVIK.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Serialization;

    /// <summary>
    /// It describes about Safety function specifications and properties
    /// </summary>
    public class SafetyFunction : INotify, IResult, IType, IAttachments, INotifyPropertyChanged
    {
        /// <summary>
        ///  Stores desciption about the safety function
        /// </summary>
        private string description = string.Empty;

        /// <summary>
        ///  Stores the hazards to be mitigated by the safety function
        /// </summary>
        private string hazardsToMitigate = string.Empty;

        /// <summary>
        ///  Stores the event triggering the safety function
        /// </summary>
        private string triggeringEvent = string.Empty;

        /// <summary>
        ///  Stores the reaction time of the safety function
        /// </summary>
        private string reactionTime = string.Empty;

        /// <summary>
        ///  Stores the safe state of the safety function
        /// </summary>
        private string safeState = string.Empty;

        /// <summary>
        /// Stores the property value of S1
        /// </summary>
        private int s1 = -1;

        /// <summary>
        /// Stores the property value of F1
        /// </summary>
        private int f1 = -1;

        /// <summary>
        /// Stores the property value of P1
        /// </summary>
        private int p1 = -1;

        /// <summary>
        /// Stores the property value of S
        /// </summary>
        private int severity = -1;

        /// <summary>
        /// Stores the property value of F
        /// </summary>
        private int frequency = -1;

        /// <summary>
        /// Stores the property value of Occurance
        /// </summary>
        private int occurance = -1;

        /// <summary>
        /// Stores the property value of P
        /// </summary>
        private int avoiding = -1;

        /// <summary>
        /// To calculate the PFH for SF, Subsystem in EVRIVIK Administration
        /// </summary>
        public event EventHandler calculate;

        /// <summary>
        /// To hook the event handlers of the child elements
        /// </summary>
        public event EventHandler addChildElementEventHandlers;

        /// <summary>
        /// Event for updating PL during the changes made in SF for Requuired SIL,requiredPL,
        /// SubsystemType,Architecture and MTTFd values
        /// </summary>
        public event EventHandler updateCurrentPL;

        /// <summary>
        /// Value will be true if CCF values of the selected list is within the limit.
        /// </summary>
        private bool ccfinlimit = true;

        /// <summary>
        /// Saves the selected CCF list
        /// </summary>
        private string ccflist = string.Empty;

        /// <summary>
        /// if true ISO standard is chosen otherwise IEC standard will be chosen
        /// </summary>
        private bool isoStandard = true;

        /// <summary>
        /// Stores PFH values as string
        /// </summary>
        private string pfhdstr = string.Empty;

        /// <summary>
        /// CCF score as string
        /// </summary>
        private string ccfstr = string.Empty;

        /// <summary>
        /// CCF factor as string
        /// </summary>
        private string ccfstrIEC = string.Empty;

        /// <summary>
        /// Results saved for category level
        /// </summary>
        private ObservableCollection<Subsystem> categoryResults =
            new ObservableCollection<Subsystem>();

        /// <summary>
        ///  Unique ID
        /// </summary>
        private string sfId = string.Empty;

        /// <summary>
        /// collection for subsystem
        /// </summary>
        private ObservableCollection<Subsystem> subsystems;

        /// <summary>
        /// Collections for attachment
        /// </summary>
        private Collection<Attachments> attachmentsList;

        /// <summary>
        /// Stores the property value of Type
        /// </summary>
        private Utilities.Type type;

        /// <summary>
        /// Stores the SF function name
        /// </summary>
        private string safetyFunctionName;

        /// <summary>
        /// Stores PFH VALUE
        /// </summary>
        private float pfhdValue;

        /// <summary>
        /// Holds the PL value selected by user
        /// </summary>
        private PerformanceLevel performancelevel;

        /// <summary>
        /// Stores the Perfromance level desired by user
        /// </summary>
        private PerformanceLevel requiredPL;

        /// <summary>
        /// Hold the zone type selected
        /// </summary>
        private ZoneType selectedZone;

        /// <summary>
        /// Stores the unique ID information of SF
        /// </summary>
        private ItemID id;

        /// <summary>
        /// Collectionof results messages based on the severity and compliance
        /// </summary>
        private Collection<Result> results;

        /// <summary>
        /// Stores the property value of SIL CL
        /// </summary>
        private SILCL silcl;

        /// <summary>
        /// Stores the desired SIL CL by the user
        /// </summary>
        private SILCL requiredSIL;

        /// <summary>
        /// It determines if the PL has been manually chosen by user
        /// </summary>
        private bool manualPL;

        /// <summary>
        /// It determiens if the PL has been estimated by EVRIVIK
        /// </summary>
        private bool estimatedPL;

        /// <summary>
        /// It determines if the SIL has been manually chosen by user
        /// </summary>
        private bool manualSIL;

        /// <summary>
        /// It determines if the SIL has been estimated by EVRIVIK
        /// </summary>
        private bool estimatedSIL;

        /// <summary>
        /// Stores the urls
        /// </summary>
        private ObservableCollection<URLs> urlsList;

        /// <summary>
        /// stores the property value of Duration
        /// </summary>
        private bool duration;

        /// <summary>
        ///  CCF score if the standard is ISO
        /// </summary>
        private double ccfscore;

        /// <summary>
        ///  CCF factor if standard is IEC
        /// </summary>
        private double ccffactor;

        /// <summary>
        ///  If true, a common CCF value is used for all subsystems
        /// </summary>
        private bool commonCCF;

        /// <summary>
        /// Stores the property value of EnableGrouping
        /// </summary>
        private bool enableGrouping;

        /// <summary>
        /// Stores the property value of UtilizePL
        /// </summary>
        private bool utilizePL;

        /// <summary>
        /// stores the property value of IsExperModee
        /// </summary>
        private bool isExpertMode;

        /// <summary>
        /// stores the property value of CCFScore
        /// </summary>
        private double ccfscorevalue;

        /// <summary>
        /// stores the property value of CCFfactor
        /// </summary>
        private double ccffactorvalue;

        /// <summary>
        /// set to true if you have to set the manual value
        /// </summary>
        private bool manualccf;

        /// <summary>
        /// if true, the PL has been achieved
        /// </summary>
        private bool plsilinlimit;

        /// <summary>
        /// Initializes a new instance of the SafetyFunction class
        /// </summary>
        public SafetyFunction() : base()
        {
            this.type = Utilities.Type.SafetyFunction;
        }

        #region Properties

        /// <summary>
        /// Gets or sets ItemID value
        /// </summary>
        [XmlIgnore]
        public ItemID ID
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
                // The ID string joins the four parts with no separator, for example SFID 1, SSID
                // 12, CHID 0 and SSEID 3 give "11203". Different IDs can therefore produce the
                // same string.
                this.sfId = this.id.SFID.ToString(CultureInfo.InvariantCulture) +
                    this.id.SSID.ToString(CultureInfo.InvariantCulture) +
                    this.id.CHID.ToString(CultureInfo.InvariantCulture) +
                    this.id.SSEID.ToString(CultureInfo.InvariantCulture);

                // DisplayName is built from RunningID, so it changes along with the ID.
                this.OnPropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// gets or sets SF ID
        /// </summary>
        public string SFId
        {
            get
            {
                return this.sfId;
            }

            set
            {
                this.sfId = value;
            }
        }

        /// <summary>
        /// gets the attachments list
        /// </summary>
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
        /// gets or sets urlsList value
        /// </summary>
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
        /// gets or sets safeStatevalue
        /// </summary>
        public string SafeState
        {
            get
            {
                return this.safeState;
            }

            set
            {
                this.safeState = value;
            }
        }

        /// <summary>
        /// gets or sets reactionTime value 
        /// </summary>
        public string ReactionTime
        {
            get
            {
                return this.reactionTime;
            }

            set
            {
                this.reactionTime = value;
            }
        }

        /// <summary>
        /// gets or sets triggeringEvent value 
        /// </summary>
        public string TriggeringEvent
        {
            get
            {
                return this.triggeringEvent;
            }

            set
            {
                this.triggeringEvent = value;
            }
        }

        /// <summary>
        /// gets or sets hazardsToMitigate value
        /// </summary>
        public string HazardsToMitigate
        {
            get
            {
                return this.hazardsToMitigate;
            }

            set
            {
                this.hazardsToMitigate = value;
            }
        }

        /// <summary>
        /// gets or sets safetyFunctionName value
        /// </summary>
        public string SafetyFunctionName
        {
            get
            {
                return this.safetyFunctionName;
            }

            set
            {
                this.safetyFunctionName = value;
                this.OnPropertyChanged("SafetyFunctionName");
                this.OnPropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// Display name for SF with runningid and name
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this.RunningID + " " + this.safetyFunctionName;
            }
        }

        /// <summary>
        /// Gets the running ID
        /// </summary>
        public string RunningID
        {
            get
            {
                return this.ID.ConvertToString();
            }
        }

        /// <summary>
        /// Gets or sets the result status property
        /// </summary>
        public ResultStatus Status { get; set; }

        /// <summary>
        /// Gets the Results collection
        /// </summary>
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
        /// Gets or sets the type property
        /// </summary>
        public Utilities.Type Type
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;
            }
        }

        /// <summary>
        /// gets subsystem structure
        /// </summary>
        [XmlArray]
        public ObservableCollection<Subsystem> Subsystems
        {
            get
            {
                if (this.subsystems == null)
                {
                    this.subsystems = new ObservableCollection<Subsystem>();
                }

                return this.subsystems;
            }
        }

        /// <summary>
        /// Gets or sets the PFH Value
        /// </summary>
        public float PfhdValue
        {
            get
            {
                return this.pfhdValue;
            }

            set
            {
                if (this.pfhdValue != value)
                {
                    this.pfhdValue = value;                    
                    // The text is refreshed only when the value really changes. For example
                    // 1.234E-07 is shown as "1.23E-7" in the current culture.
                    this.PFHdstr = this.pfhdValue.ToString("0.##E0",
                        CultureInfo.CurrentCulture);
                    this.OnPropertyChanged("PfhdValue");
                }
            }
        }

        /// <summary>
        /// gets or sets PLSILinlimit value 
        /// </summary>
        public bool PLSILinlimit
        {
            get
            {
                return this.plsilinlimit;
            }

            set
            {
                this.plsilinlimit = value;
            }
        }

        /// <summary>
        /// Gets or sets the Performance Level
        /// </summary>
        public PerformanceLevel Performancelevel
        {
            get
            {
                return this.performancelevel;
            }

            set
            {
                this.performancelevel = value;
                // The PL update handler is raised on every set, even when the value is the same.
                this.updatePL();

                this.OnPropertyChanged("Performancelevel");
            }
        }

        /// <summary>
        /// Gets or sets the Safety Integrity Level
        /// </summary>
        public SILCL SILCL
        {
            get
            {
                return this.silcl;
            }

            set
            {
                this.silcl = value;
                this.updatePL();

                this.OnPropertyChanged("SILCL");
            }
        }

        /// <summary>
        /// Gets or sets the desired Safety Integrity Level by the user
        /// </summary>
        public SILCL RequiredSIL
        {
            get
            {
                return this.requiredSIL;
            }

            set
            {
                if (value != this.requiredSIL)
                {
                    this.requiredSIL = value;

                    // Setting _ stores the value and raises change notifications, but runs
                    // neither the calculation nor the PL update.
                    if (this.requiredSIL != SILCL._)
                    {
                        // Calculate runs before updatePL, so the PL update works on freshly
                        // calculated values.
                        this.Calculate();
                        this.updatePL();
                    }

                    this.OnPropertyChanged("RequiredSIL");
                }
            }
        }

        /// <summary>
        /// Gets or sets the desired Performance Level by the user
        /// </summary>
        public PerformanceLevel RequiredPL
        {
            get
            {
                return this.requiredPL;
            }

            set
            {
                if (value != this.requiredPL)
                {
                    this.requiredPL = value;

                    if (this.requiredPL != PerformanceLevel._)
                    {
                        this.Calculate();
                        this.updatePL();
                    }

                    this.OnPropertyChanged("RequiredPL");
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected safety zone
        /// </summary>
        public ZoneType SelectedZone
        {
            get
            {
                return this.selectedZone;
            }

            set
            {
                this.selectedZone = value;
            }
        }

        /// <summary>
        /// Gets or sets value of the description property
        /// </summary>
        public string Description 
        {
            get
            {
                return this.description;
            }

            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// Gets or sets value of the S1
        /// </summary>
        public int S1
        {
            get
            {
                return this.s1;
            }

            set
            {
                this.s1 = value;
            }
        }

        /// <summary>
        /// Gets or sets value of the F1
        /// </summary>
        public int F1
        {
            get
            {
                return this.f1;
            }

            set
            {
                this.f1 = value;
            }
        }
        
        /// <summary>
        /// Gets or sets value of the P1
        /// </summary>
        public int P1
        {
            get
            {
                return this.p1;
            }

            set
            {
                this.p1 = value;
            }
        }
        
        /// <summary>
        /// Gets or sets value of the manualPL property
        /// </summary>
        public bool ManualPL
        {
            get
            {
                return this.manualPL;
            }

            set
            {
                this.manualPL = value;
            }
        }
        
        /// <summary>
        /// Gets or sets value of the estimatedPL property
        /// </summary>
        public bool EstimatedPL
        {
            get
            {
                return this.estimatedPL;
            }

            set
            {
                this.estimatedPL = value;
            }
        }
        
        /// <summary>
        /// Gets or sets value of the manualSIL property
        /// </summary>
        public bool ManualSIL
        {
            get
            {
                return this.manualSIL;
            }

            set
            {
                this.manualSIL = value;
            }
        }
        
        /// <summary>
        /// Gets or sets value of the estimatedSIL property
        /// </summary>
        public bool EstimatedSIL
        {
            get
            {
                return this.estimatedSIL;
            }

            set
            {
                this.estimatedSIL = value;
            }
        }

        /// <summary>
        /// Gets or sets value of the severity property
        /// </summary>
        public int Severity
        {
            get
            {
                return this.severity;
            }

            set
            {
                this.severity = value;
            }
        }

        /// <summary>
        /// Gets or sets value of the duration property
        /// </summary>
        public bool Duration
        {
            get
            {
                return this.duration;
            }

            set
            {
                this.duration = value;
            }
        }

        /// <summary>
        /// Gets or sets value of the frequency property
        /// </summary>
        public int Frequency
        {
            get
            {
                return this.frequency;
            }

            set
            {
                this.frequency = value;
            }
        }

        /// <summary>
        /// Gets or sets value of the occurance property
        /// </summary>
        public int Occurance
        {
            get
            {
                return this.occurance;
            }

            set
            {
                this.occurance = value;
            }
        }

        /// <summary>
        /// Gets or sets value of the avoiding property
        /// </summary>
        public int Avoiding
        {
            get
            {
                return this.avoiding;
            }

            set
            {
                this.avoiding = value;
            }
        }

        /// <summary>
        /// gets or sets CCFScore value
        /// </summary>
        [XmlIgnore]
        public double CCFScore
        {
            get
            {
                return this.ccfscore;
            }

            set
            {
                 if (value != this.ccfscore)
                 {
                    this.ccfscore = value;
                    // Setting CCFstr parses the text back and calls this setter again. The value
                    // is already equal by then, so the else branch stops the loop.
                    this.CCFstr = this.ccfscore.ToString(CultureInfo.CurrentCulture);

                    /* Subsystem ccf value not updating when selecting common ccf multiple times.
                     */
                    if (this.subsystems != null)
                    {
                        // The common score is pushed as text to every subsystem, so each one
                        // parses it the same way.
                        foreach (var subsystem in this.subsystems)
                        {
                            subsystem.CCFstr = this.ccfstr;
                        }
                    }
                }
                 else
                 {
                    // When the value is unchanged but the text has drifted, for example after a
                    // manual edit, the text is made to match the value again.
                    var str = this.ccfscore.ToString(CultureInfo.CurrentCulture);

                    if (!this.ccfstr.Equals(str))
                    {
                        this.CCFstr = str;
                    }
                 }

                this.OnPropertyChanged("CCFScore");
                // Validation runs on every set, even an unchanged one, so CCFinlimit is always
                // refreshed.
                this.ValidateCCF();
            }
        }

        /// <summary>
        /// gets or sets CCFfactor value
        /// </summary>
        [XmlIgnore]
        public double CCFfactor
        {
            get
            {
                return this.ccffactor;
            }

            set
            {
                if (value != this.ccffactor)
                {
                    this.ccffactor = value;
                    // This mirrors CCFScore for the IEC factor, and the same reentrancy through
                    // CCFstrIEC applies.
                    this.CCFstrIEC = this.ccffactor.ToString(CultureInfo.CurrentCulture);

                    /* Subsystem ccf value not updating when selecting common ccf multiple times.
                     */
                    if (this.subsystems != null)
                    {
                        foreach (var subsystem in this.subsystems)
                        {
                            subsystem.CCFstrIEC = this.CCFstrIEC;
                        }
                    }
                }
                else
                {
                    var str = this.ccffactor.ToString(CultureInfo.CurrentCulture);

                    if (!this.ccfstrIEC.Equals(str))
                    {
                        this.CCFstrIEC = str;
                    }
                }

                this.OnPropertyChanged("CCFfactor");
                // CCFinlimit is shared with the ISO score, so whichever validation ran last sets
                // it.
                this.ValidateCCFfactor();
            }
        }

        /// <summary>
        /// gets or sets CCFscorevalue value
        /// </summary>
        public double CCFscorevalue
        {
            get
            {
                return this.ccfscorevalue;
            }

            set
            {
                if (value != this.ccfscorevalue)
                {
                    this.ccfscorevalue = value;

                    // While manual entry is on, the value from the list is kept but the displayed
                    // text the user typed is not overwritten.
                    if (!this.Manualccf)
                    {
                        this.CCFstr = this.ccfscorevalue.ToString(CultureInfo.CurrentCulture);
                    }

                    this.OnPropertyChanged("CCFscorevalue");
                }
                else
                {
                    // When the value is equal but the applied score differs, the list value is
                    // pushed back through the text.
                    if (this.ccfscore != this.ccfscorevalue)
                    {
                        this.CCFstr = this.ccfscorevalue.ToString(CultureInfo.CurrentCulture);
                    }
                }
            }
        }

        /// <summary>
        /// gets or sets CCFfactorvalue value
        /// </summary>
        public double CCFfactorvalue
        {
            get
            {
                return this.ccffactorvalue;
            }

            set
            {
                if (value != this.ccffactorvalue)
                {
                    this.ccffactorvalue = value;

                    if (!this.Manualccf)
                    {
                        this.CCFstrIEC = this.ccffactorvalue.ToString(CultureInfo.CurrentCulture);
                    }

                    this.OnPropertyChanged("CCFfactorvalue");
                }
                else
                {
                    if (this.ccffactor != this.ccffactorvalue)
                    {
                        this.CCFstrIEC = this.ccffactorvalue.ToString(CultureInfo.CurrentCulture);
                    }
                }
            }
        }

        /// <summary>
        /// gets or sets CCFstr value
        /// </summary>
        public string CCFstr
        {
            get
            {
                return this.ccfstr;
            }

            set
            {
                // A null value throws here, so the text must never be set to null.
                if (!value.Equals(this.ccfstr))
                {
                    this.ccfstr = value;
                    this.OnPropertyChanged("CCFstr");

                    // Text that parses flows through CCFScore to the subsystems. Text that does
                    // not parse is kept but is not propagated.
                    if (!string.IsNullOrEmpty(this.ccfstr))
                    {
                        float val;

                        if (float.TryParse(this.ccfstr, out val))
                        {
                            //// Common ccf value propagation to subsystem
                            this.CCFScore = val;
                        }
                    }
                    /* If user enter alpha numeric values than subsytem
                   value wont be updated. 
                   */
                    else if (this.subsystems != null)
                    {
                        foreach (var subsystem in this.subsystems)
                        {
                            subsystem.CCFstr = this.ccfstr;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// gets or sets CCFstrIEC value
        /// </summary>
        public string CCFstrIEC
        {
            get
            {
                return this.ccfstrIEC;
            }

            set
            {
                // A null value throws here as well.
                if (!value.Equals(this.ccfstrIEC))
                {
                    this.ccfstrIEC = value;
                    this.OnPropertyChanged("CCFstrIEC");

                    if (!string.IsNullOrEmpty(this.ccfstrIEC))
                    {
                        float val;

                        if (float.TryParse(this.ccfstrIEC, out val))
                        {
                            //// Common ccf value propagation to subsystem
                            this.CCFfactor = val;
                        }
                    }
                    /* If user enter alpha numeric values than subsytem
                       value wont be updated. 
                    */
                    else if (this.subsystems != null)
                    {
                        foreach (var subsystem in this.subsystems)
                        {
                            subsystem.CCFstrIEC = this.ccfstrIEC;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// gets or sets Ccfinlimit value
        /// </summary>
        public bool CCFinlimit
        {
            get
            {
                return this.ccfinlimit;
            }

            set
            {
                this.ccfinlimit = value;
                this.OnPropertyChanged("CCFinlimit");
            }
        }

        /// <summary>
        /// gets or sets ccflist value
        /// </summary>
        public string CCFlist
        {
            get
            {
                return this.ccflist;
            }

            set
            {
                this.ccflist = value;
                this.OnPropertyChanged("CCFlist");
            }
        }

        /// <summary>
        /// gets or sets CommonCCF Value
        /// </summary>
        public bool CommonCCF
        {
            get
            {
                return this.commonCCF;
            }

            set
            {
                if (value != this.commonCCF)
                {
                    // Turning common CCF on or off copies the current text for the active standard
                    // only. The text for the other standard is left unchanged.
                    this.commonCCF = value;

                    /* Propagate the common CCF setting to the subsystems */
                    if (this.subsystems != null)
                    {
                        foreach (var subsystem in this.subsystems)
                        {
                            subsystem.CommonCCF = this.commonCCF;

                            if (this.IsoStandard)
                            {
                                subsystem.CCFstr = this.CCFstr;
                            }
                            else
                            {
                                subsystem.CCFstrIEC = this.CCFstrIEC;
                            }
                        }
                    }

                    if (this.commonCCF)
                    {
                        // The information message is added once, and any existing message with the
                        // same ID is reused.
                        var msg = this.Results.FirstOrDefault(x => x.MessageID.Equals("Err_CommonCCF"));

                        if (msg == null)
                        {
                            msg = new Result();

                            msg.MessageID = "Err_CommonCCF";
                            msg.Msgstate = MsgState.New;

                            msg.Status = ResultStatus.Info;

                            msg.Message = this.DisplayName + ":" + Localization.Err_CommonCCF;

                            this.Results.Add(msg);
                        }
                    }
                    else
                    {
                        var msg = this.Results.FirstOrDefault(x => x.MessageID.Equals("Err_CommonCCF"));

                        if (msg != null)
                        {
                            // When common CCF is switched off, its message is demoted to Deleted so
                            // that the sweep below removes it. Every other result already in the
                            // Deleted state is removed too.
                            msg.Msgstate = MsgState.Deleted;
                        }

                        // RemoveAll is not a member of Collection<T>, so this call depends on an
                        // extension method in scope.
                        this.Results.RemoveAll(x => x.Msgstate == MsgState.Deleted);
                    }
                }
                
                // This notification is raised on every set, even when the value is unchanged.
                this.OnPropertyChanged("CommonCCF");
            }
        }

        /// <summary>
        /// To get or set value the ParentZoneID
        /// </summary>
        public int ParentZoneID { get; set; }

        /// <summary>
        /// gets or sets information whether the enable grouping has been enabled
        /// </summary>
        public bool EnableGrouping
        {
            get
            {
                return this.enableGrouping;
            }

            set
            {
                if (this.enableGrouping != value)
                {
                    this.enableGrouping = value;
                    this.OnPropertyChanged("EnableGrouping");
                    //// While changing the Enable PFHd Grouping, PL Calculations also done
                    this.Calculate();
                }
            }
        }

        /// <summary>
        /// gets or sets Utilize value
        /// </summary>
        public bool UtilizePL
        {
            get
            {
                return this.utilizePL;
            }

            set
            {
                if (this.utilizePL != value)
                {
                    this.utilizePL = value;
                    this.OnPropertyChanged("UtilizePL");
                    //// While changing the Utilize PL, PL Calculations also done
                    this.Calculate();
                }
            }
        }

        /// <summary>
        /// gets or sets IsoStandard value
        /// </summary>
        public bool IsoStandard
        {
            get
            {
                return this.isoStandard;
            }

            set
            {
                this.isoStandard = value;
            }
        }

        /// <summary>
        /// gets or sets value if expert mode has been enabled
        /// </summary>
        public bool IsExpertMode
        {
            get
            {
                return this.isExpertMode;
            }

            set
            {
                if (this.isExpertMode != value)
                {
                    this.isExpertMode = value;
                    this.OnPropertyChanged("IsExpertMode");
                }
            }
        }

        /// <summary>
        /// gets or sets value of manualccf
        /// </summary>
        public bool Manualccf
        {
            get
            {
                return this.manualccf;
            }

            set
            {
                if (value != this.manualccf)
                {
                    this.manualccf = value;
                    this.OnPropertyChanged("Manualccf");

                    // Leaving manual mode restores the score or factor chosen from the list. With
                    // no list selection the score is reset to 0 and the text is cleared.
                    if (!this.manualccf)
                    {
                        if (!string.IsNullOrEmpty(this.CCFlist))
                        {
                            if (this.IsoStandard)
                            {
                                this.CCFstr = this.CCFscorevalue.ToString(CultureInfo.CurrentCulture);
                            }
                            else
                            {
                                this.CCFstrIEC = this.CCFfactorvalue.ToString(CultureInfo.CurrentCulture);
                            }
                        }
                        else
                        {
                            if (this.IsoStandard)
                            {
                                // The value is set before the text because clearing the text alone
                                // does not change the score. Setting the value to 0 first makes
                                // the text "0", and clearing it afterwards pushes empty text to
                                // the subsystems.
                                this.CCFScore = 0;
                                this.CCFstr = string.Empty;
                            }
                            else
                            {
                                this.CCFfactor = 0;
                                this.CCFstrIEC = string.Empty;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// gets category results
        /// </summary>
        public ObservableCollection<Subsystem> CategoryResults
        {
            get
            {
                return this.categoryResults;
            }
        }

        /// <summary>
        /// Gets or sets PFHd value
        /// </summary>
        [XmlIgnore]
        public string PFHdstr
        {
            get
            {
                // Reading normalizes the decimal separator and writes it back into the field, so
                // the getter has a side effect.
                this.pfhdstr = SCTcommon.ConvertDecimalSeperator(this.pfhdstr);

                return this.pfhdstr;
            }

            set
            {
                // A null value throws here.
                if (!value.Equals(this.pfhdstr))
                {
                    this.pfhdstr = value;
                    this.OnPropertyChanged("PFHdstr");
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Adds the subsystems to the structure
        /// </summary>
        /// <param name="subsystem">Subsystem to be added</param>
        /// <param name="hasChannels">True if the subsystem already has its channels</param>
        public void AddSubsystem(Subsystem subsystem, bool hasChannels = false)
        {
            int index = 0;

            if (this.subsystems == null)
            {
                this.subsystems = new ObservableCollection<Subsystem>();
            }

            subsystem.OwningContainer = this;
            // Insert happens before renumbering, so subsystem.Index must already be the intended
            // position, in the range 0 to Count; a larger Index throws before any renumbering
            // takes place.
            this.subsystems.Insert(subsystem.Index, subsystem);

            // Every subsystem is renumbered after the insert, so the ones that come later shift by
            // one. Index stays zero-based while the SSID in ItemID is one-based, for example Index
            // 2 gives SSID 3.
            foreach (var ss in this.subsystems)
            {
                ss.Index = index;
                // The post-increment inside the constructor call bumps index first, so from here
                // to the end of this iteration index holds the one-based subsystem number that the
                // channel and element IDs reuse.
                ss.ID = new ItemID(this.ID.SFID, index += 1);

                if (ss.Channels != null)
                {
                    // Channels are numbered from 1 in collection order, whatever ChannelNo a
                    // channel was created with.
                    int channelIndex = 1;

                    foreach (var ch in ss.Channels)
                    {
                        // Owners are re-parented only when the caller passes in a complete
                        // structure, for example after loading; freshly built subsystems get their
                        // channels through AddChannel below.
                        if (hasChannels)
                        {
                            ch.OwningContainer = ss;
                        }

                        ch.ID = new ItemID(this.ID.SFID, index, channelIndex);

                        if (ch.Elements != null)
                        {
                            // Element Index is zero-based while the element part of ItemID is
                            // one-based, for example the first element has Index 0 and SSEID 1.
                            int elementIndex = 0;

                            foreach (var el in ch.Elements)
                            {
                                if (hasChannels)
                                {
                                    el.OwningContainer = ch;
                                }

                                el.Index = elementIndex;
                                el.ID = new ItemID(this.ID.SFID, index, channelIndex, elementIndex += 1);
                            }
                        }

                        channelIndex += 1;
                    }
                }
            }

            //// To make sure to start with 1 channel	
            if (!hasChannels)
            {
                if (subsystem.ISOStandard)
                {
                    if (subsystem.IsoModeType == 3)
                    {
                        Channel ch = new Channel(1);
                        subsystem.AddChannel(ch);

                        // Category 3 and 4 start with a second channel, and every other category
                        // starts with one.
                        if (subsystem.Category == Category.Category3 || subsystem.Category == Category.Category4)
                        {
                            Channel ch2 = new Channel(2);
                            subsystem.AddChannel(ch2);
                        }

                        // A new ISO subsystem has no elements yet, so it starts with an
                        // Err_No_Elements error; the IEC branch below adds no such message.
                        Result validateChannelResult = new Result();
                        validateChannelResult.MessageID = "Err_No_Elements";
                        validateChannelResult.Msgstate = MsgState.New;

                        validateChannelResult.Status = ResultStatus.Error;
                        validateChannelResult.Message = subsystem.DisplayName + ":" + Localization.Err_No_Elements;
                        subsystem.Results.Add(validateChannelResult);
                    }
                }
                else /* IEC */
                {
                    if (subsystem.IsoModeType == 3)
                    {
                        Channel ch = new Channel(1);
                        subsystem.AddChannel(ch);

                        // Under IEC the second channel follows ChannelCount instead of the
                        // category.
                        if (subsystem.ChannelCount == 2)
                        {
                            Channel ch2 = new Channel(2);
                            subsystem.AddChannel(ch2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the selected subsystem
        /// </summary>
        /// <param name="subsystem">To be deleted subsystem</param>
        public void DeleteSubsystem(Subsystem subsystem)
        {
            int index = 0;

            if (this.subsystems != null)
            {
                /* Without using running id we cant delet the subsystem */
                var sub = this.subsystems.Where(sb => sb.RunningID == subsystem.RunningID).FirstOrDefault();

                if (sub != null)
                {
                    this.subsystems.Remove(sub);
                }

                // Renumbering runs even when nothing was removed, so IDs stay contiguous and
                // follow the same scheme as AddSubsystem, with SSID equal to Index plus 1 and
                // channel and element numbers starting at 1.
                foreach (var ss in this.subsystems)
                {
                    ss.Index = index;
                    ss.ID = new ItemID(this.ID.SFID, index += 1);

                    if (ss.Channels != null)
                    {
                        int channelIndex = 1;

                        foreach (var ch in ss.Channels)
                        {
                            ch.ID = new ItemID(this.ID.SFID, index, channelIndex);

                            if (ch.Elements != null)
                            {
                                int elementIndex = 0;

                                foreach (var el in ch.Elements)
                                {
                                    el.Index = elementIndex;
                                    el.ID = new ItemID(this.ID.SFID, index, channelIndex, elementIndex += 1);
                                }
                            }

                            channelIndex += 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To update the corresponding subsystem information for the running ID
        /// </summary>
        /// <param name="updatedsystem">To be updated subsystem information</param>
        public void UpdateSubsystem(Subsystem updatedsystem)
        {
            // This brings the channel count in line with the current standard and category before
            // the subsystem is stored. A mode type other than 3 drops all of its channels.
            if (updatedsystem.ISOStandard)
            {
                if (updatedsystem.IsoModeType == 3)
                {
                    // Channels is read without a null check in this branch and in the IEC branch,
                    // so a subsystem with mode type 3 must already have a Channels collection.
                    if (updatedsystem.Channels.Count == 0)//// If elements are not there channels will also be zero then to display 
                    {
                        Channel ch = new Channel(1);//// After changing the category channels also should be there, thats why creating here it self
                        updatedsystem.AddChannel(ch);
                    }

                    if (updatedsystem.Category == Category.Category3 || updatedsystem.Category == Category.Category4)
                    {
                        if (updatedsystem.Channels != null && updatedsystem.Channels.Count == 1)
                        {
                            Channel ch2 = new Channel(2);
                            updatedsystem.AddChannel(ch2);
                        }
                    }
                    else if (updatedsystem.Channels.Count == 2)
                    {
                        updatedsystem.Channels.RemoveAt(1);
                    }
                }
                else
                {
                    /* Clear all the channels if cat mode type is wrong */
                    if (updatedsystem.Channels != null && updatedsystem.Channels.Count > 0)
                    {
                        updatedsystem.Channels.Clear();
                    }
                }
            }
            else /* IEC */
            {
                if (updatedsystem.IsoModeType == 3)
                {
                    /* Handling no channels when the standard changes */
                    if (updatedsystem.Channels.Count == 0)//// If elements are not there channels will also be zero then to display 
                    {
                        Channel ch = new Channel(1);
                        updatedsystem.AddChannel(ch);
                    }

                    // A ChannelCount other than 1 or 2 leaves the channels as they are.
                    if (updatedsystem.ChannelCount == 2)
                    {
                        if (updatedsystem.Channels.Count == 1)
                        {
                            Channel ch2 = new Channel(2);
                            updatedsystem.AddChannel(ch2);
                        }
                    }
                    else
                    {
                        if (updatedsystem.ChannelCount == 1)
                        {
                            if (updatedsystem.Channels.Count == 2)
                            {
                                updatedsystem.Channels.RemoveAt(1);
                            }
                        }
                    }
                }
                else
                {
                    /* Clear all the channels if cat mode type is wrong */
                    if (updatedsystem.Channels != null && updatedsystem.Channels.Count > 0)
                    {
                        updatedsystem.Channels.Clear();
                    }
                }
            }//// if (isoStandard)

            // The check allows Index to equal Count, and then the indexer throws, so Index must be
            // an existing position for the replace to work.
            if (this.subsystems.Count >= updatedsystem.Index)
            {
                updatedsystem.OwningContainer = this;
                // The indexer replaces the item in place, so observers see a Replace and the other
                // subsystems keep their IDs.
                this.subsystems[updatedsystem.Index] = updatedsystem;

                foreach (var ch in updatedsystem.Channels)
                {
                    // Unlike AddSubsystem, channel IDs here come from ChannelNo and the
                    // subsystem's own ID and not from collection order. Element Index is not reset
                    // here, only the element IDs, which are renumbered from 1.
                    ch.ID = new ItemID(updatedsystem.ID.SFID, updatedsystem.ID.SSID, ch.ChannelNo);

                    int elementIndex = 0;

                    foreach (var el in ch.Elements)
                    {
                        el.ID = new ItemID(ch.ID.SFID, ch.ID.SSID, ch.ID.CHID, elementIndex += 1);
                    }
                }
            }
        }

        /// <summary>
        /// Add a result to the results collection
        /// </summary>
        /// <param name="result">Result to be added</param>
        public void AddResult(Utilities.Result result)
        {
            if (result != null)
            {
                if (this.results == null)
                {
                    this.results = new Collection<Result>();
                }

                // Results are unique per MessageID. A repeated ID only marks the existing entry as
                // Existing and is not added to the global ResultCollection a second time.
                var msg = this.results.FirstOrDefault(x => x.MessageID.Equals(result.MessageID));

                if (msg != null)
                {
                    msg.Msgstate = MsgState.Existing;
                }
                else
                {
                    this.results.Add(result);
                    ResultCollection.Instance.Results.Add(result);
                }
            }
        }

        /// <summary>
        /// Delete a result item from the collection
        /// </summary>
        /// <param name="result">Result item to be deleted</param>
        public void DeleteResult(Utilities.Result result)
        {
            if (result != null)
            {
                // Removal uses the results field directly, which stays null until Results or
                // AddResult has created it.
                this.results.Remove(result);
                ResultCollection.Instance.Results.Remove(result);
            }
        }

        /// <summary>
        /// Calculate the PFH after the change in values
        /// </summary>
        public void Calculate()
        {
            if (this.calculate != null)
            {
                // Recalculation is delegated to whoever subscribed, and nothing happens when no
                // handler is attached.
                this.calculate(this, null);
            }
        }

        /// <summary>
        /// Hook the subsystem events to the main
        /// </summary>
        public void HookChildElementEvents()
        {
            // Like Calculate and updatePL, this raises the handler only when one is attached, and
            // does nothing when no subsystems exist yet.
            if (this.subsystems == null || this.addChildElementEventHandlers == null)
            {
                return;
            }

            foreach (var subsystem in this.subsystems)
            {                
                // The subsystem is passed as the sender so that the handler knows which child to
                // hook.
                this.addChildElementEventHandlers(subsystem, null);
            }
        }

        /// <summary>
        /// To update the PL information
        /// </summary>
        private void updatePL()
        {
            if (this.updateCurrentPL != null)
            {
                this.updateCurrentPL(this, null);
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Occurs when the property sets
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Private Methods

        /// <summary>
        /// Raises if the property has been changed
        /// </summary>
        /// <param name="propertyName">Property name as string</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        /// <summary>
        /// validates ccf
        /// </summary>
        /// <returns>string data</returns>
        private string ValidateCCF()
        {
            // The ISO score is valid from 0 through 100, bounds included.
            this.CCFinlimit =
                this.CCFScore >= 0 && this.CCFScore <= 100;

            return string.Empty;
        }

        /// <summary>
        /// Validates ccf factor and updates the CCFinlimit property
        /// </summary>
        /// <returns>string value as empty</returns>
        private string ValidateCCFfactor()
        {
            //// Resolved the issue, since initially its displaying as false
            this.CCFinlimit =
                this.CCFfactor == 10 ||
                this.CCFfactor == 5 ||
                this.CCFfactor == 2 ||
                this.CCFfactor == 1;

            return string.Empty;
        }
        #endregion
    }
}
