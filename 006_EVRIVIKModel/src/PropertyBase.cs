#region using directives

    using System;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Xml.Serialization;

    using EVRIVIK.Utilities;
    using Type = EVRIVIK.Utilities.Type;
#endregion

#region Disabling SA warnings
#pragma warning disable 1591
#endregion

namespace EVRIVIK.Model
{
    /// <summary>
    /// Abstract definition of description items
    /// </summary>
    public abstract class PropertyBase : INotify, IResult, IType, IAttachments, INotifyPropertyChanged
    {
        private object owningContainer;
        private Type type;
        private Collection<Result> results;
        private TypeTableType typeTableType;
        private string iconFilePath = string.Empty;
        private string devVersion = string.Empty;
        private string devId = string.Empty;
        private string devLibrary = string.Empty;
        private string devLibraryname = string.Empty;
        private string library = string.Empty;
        private string devManufacturer = string.Empty;
        private string devIdentifier = string.Empty;
        private string devName = string.Empty;
        private ObservableCollection<URLs> urlsList;
        private Collection<Attachments> attachmentsList;
        /// <summary>
        /// Starts empty, not null, because the SFFstr setter calls Equals on this field.
        /// </summary>
        private string sffstr = string.Empty;
        private string crc;
        private float sff;
        private bool mttfdinlimit;
        private bool sffinlimit;
        private bool t1inlimit;
        private string devPartNumber = string.Empty;
        private string devCategory = string.Empty;
        private string devGroup = string.Empty;
        private int devManufacturerid = 0;
        /// <summary>
        /// Ignored by XmlSerializer, so a freshly loaded item always reads false.
        /// </summary>
        private bool modified = false;  // to determine whether existing project modified or not.
        private bool hasWarnings;
        /// <summary>
        /// When true, InvokepropertyChange raises nothing. Calculate is not affected.
        /// </summary>
        private bool suspendevents;
        private bool multipleVersions;

        /// <summary>
        /// Occurs when [calculate].
        /// </summary>
        public event EventHandler calculate;

        /// <summary>
        /// Add Child UIElement to Eventhandler
        /// </summary>
        public event EventHandler addChildElementEventHandlers;

        /// <summary>
        /// Gets or sets a value indicating whether [suspend events].
        /// </summary>
        /// <value><c>true</c> if [suspend events]; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool SuspendEvents
        {
            get
            {
                return this.suspendevents;
            }
            set
            {
                this.suspendevents = value;
            }
        }

        /// <summary>
        /// Gets or sets the type table.
        /// </summary>
        /// <value>The type table.</value>
        [XmlIgnore]
        public TypeTableType TypeTableType
        {
            get
            {
                return this.typeTableType;
            }

            set
            {
                this.typeTableType = value;
            }
        }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public ResultStatus Status { get; set; }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>The result.</value>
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
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public Type Type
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
        /// Gets or sets the SFF str.
        /// </summary>
        /// <value>The SFF str.</value>
        public string SFFstr
        {
            get
            {
                // Normalizes the decimal separator on every read and stores the result back, so
                // reading the property can change the field.
                this.sffstr = SCTcommon.ConvertDecimalSeperator(sffstr);
                return this.sffstr;
            }

            set
            {
                // Assigning the same text does nothing, which also stops the loop with the SFF
                // setter, since SFF writes SFFstr back. A null value would make the Equals
                // comparison return false and then go through the empty branch.
                if (!this.sffstr.Equals(value))
                {
                    this.sffstr = value;
                    if (!string.IsNullOrEmpty(this.sffstr))
                    {
                        // Sets SFF through its property, which writes SFFstr back as the number
                        // formatted in the current culture. The text the user typed is replaced by
                        // that formatted number. Text that cannot be parsed becomes "0".
                        SFF = Truncate(this.sffstr);
                    }
                    else
                    {
                        // Assigning SFF sets SFFstr to "0", so the following line resets it to
                        // empty. Both lines are needed to show an empty field with a value of 0.
                        this.SFF = 0.0f;
                        this.sffstr = string.Empty;
                    }

                    this.OnPropertyChanged("SFFstr");
                }
            }
        }

        /// <summary>
        /// Gets or sets the CRC.
        /// </summary>
        /// <value>The CRC.</value>
        public string CRC
        {
            get
            {
                return this.crc;
            }

            set
            {
                this.crc = value;
            }
        }

        /// <summary>
        /// Gets or sets the owning container.
        /// </summary>
        /// <value>The owning container.</value>
        [XmlIgnore]
        public object OwningContainer
        {
            get
            {
                return this.owningContainer;
            }

            set
            {
                this.owningContainer = value;
            }
        }

        /// <summary>
        /// Gets or sets the attachments list.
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

            // Copies the given items into a new collection, so later changes to the caller's
            // collection are not seen here. A null value would throw.
            set
            {
                attachmentsList = new Collection<Attachments>(value);
            }
        }

        /// <summary>
        /// Gets or sets the urls list.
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

            set
            {
                urlsList = new ObservableCollection<URLs>(value);
            }
        }

        /// <summary>
        /// Gets or sets the icon file path of the device.
        /// </summary>
        /// <value>The icon file path of the device.</value>
        public string IconFilePath
        {
            get
            {
                return this.iconFilePath;
            }

            set
            {
                this.iconFilePath = value;
                OnPropertyChanged("IconFilePath");
            }
        }

        /// <summary>
        /// Gets or sets the version of the device.
        /// </summary>
        /// <value>The version of the device.</value>
        public string DeviceVersion
        {
            get
            {
                return this.devVersion;
            }

            set
            {
                this.devVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        /// <value>The device id.</value>
        public string DeviceId
        {
            get
            {
                return this.devId;
            }

            set
            {
                this.devId = value;
            }
        }

        /// <summary>
        /// Gets or sets the device library.
        /// </summary>
        /// <value>The device library.</value>
        public string DeviceLibrary
        {
            get
            {
                return this.devLibrary;
            }

            set
            {
                this.devLibrary = value;
            }
        }

        /// <summary>
        /// Gets or sets the device library name.
        /// </summary>
        /// <value>The device library name.</value>
        public string DeviceLibraryName
        {
            get
            {
                return this.devLibraryname;
            }

            set
            {
                this.devLibraryname = value;
            }
        }

        /// <summary>
        /// Gets or sets the library.
        /// </summary>
        /// <value>The library.</value>
        public string Library
        {
            get
            {
                return this.library;
            }

            set
            {
                this.library = value;
            }
        }

        /// <summary>
        /// Gets or sets the device manufacturer.
        /// </summary>
        /// <value>The device manufacturer.</value>
        public string DeviceManufacturer
        {
            get
            {
                return this.devManufacturer;
            }

            set
            {
                this.devManufacturer = value;
            }
        }

        /// <summary>
        /// Gets or sets the device manufacturer id.
        /// </summary>
        /// <value>The device manufacturer id.</value>
        public int DeviceManufacturerId
        {
            get
            {
                return this.devManufacturerid;
            }

            set
            {
                this.devManufacturerid = value;
            }
        }

        /// <summary>
        /// Gets or sets the device identifier.
        /// </summary>
        /// <value>The device identifier.</value>
        public string DeviceIdentifier
        {
            get
            {
                return this.devIdentifier;
            }

            set
            {
                this.devIdentifier = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        /// <value>The name of the device.</value>
        public string DeviceName
        {
            get
            {
                return this.devName;
            }

            set
            {
                this.devName = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="EVRIVIK.Model.PropertyBase"/> is modified.
        /// </summary>
        /// <value><c>true</c> if modified; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool Modified
        {
            get
            {
                return modified;
            }
            set
            {
                modified = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="EVRIVIK.Model.PropertyBase"/>  has warnings.
        /// </summary>
        /// <value><c>true</c> if warnings; otherwise, <c>false</c>.</value>
        public bool HasWarnings 
        {
            get
            {
                return hasWarnings;
            }

            set
            {
                // Notifies only on a real change, unlike the in-limit flags below, which notify on
                // every assignment.
                if (value != hasWarnings)
                {
                    this.hasWarnings = value;
                    OnPropertyChanged("HasWarnings");
                }
            }
        }

        /// <summary>
        /// Gets or sets the device category.
        /// </summary>
        /// <value>The device category.</value>
        public string DeviceCategory
        {
            get
            {
                return this.devCategory;
            }

            set
            {
                this.devCategory = value;
            }
        }

        /// <summary>
        /// Gets or sets the device group.
        /// </summary>
        /// <value>The device group.</value>
        public string DeviceGroup
        {
            get
            {
                return this.devGroup;
            }

            set
            {
                this.devGroup = value;
            }
        }

        /// <summary>
        /// Gets or sets the device part number.
        /// </summary>
        /// <value>The device part number.</value>
        public string DevicePartNumber
        {
            get
            {
                return this.devPartNumber;
            }

            set
            {
                this.devPartNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a device has multiple versions.
        /// </summary>
        /// <value><c>true</c> device has multiple versions; otherwise, <c>false</c>.</value>
        public bool MultipleVersions
        {
            get
            {
                return this.multipleVersions;
            }

            set
            {
                this.multipleVersions = value;
            }
        }

        /// <summary>
        /// Raises the calculate event.
        /// </summary>
        public void Calculate()
        {
            if (this.calculate != null)
            {
                this.calculate(this, null);
            }
        }

        /// <summary>
        /// Raises the calculate event for the given object.
        /// </summary>
        public virtual void InvokepropertyChange(object currentObj, bool analyse=false)
        {
            try
            {
                if (this.calculate != null && !SuspendEvents)
                {
                    Subsystem ssystem = currentObj as Subsystem;
                    if (ssystem != null && !analyse && !ssystem.ISOStandard && ssystem.IsoModeType == 2)
                    {                       
                        return;
                    }                    

                    this.calculate(currentObj, new EVRIVIKEventArgs(analyse));
                }
            }
            catch (NullReferenceException)
            {
            }
            catch (ArgumentNullException)
            {
            }
            catch (ArgumentException)
            {
            }
        }

        /// <summary>
        /// Used to invoke event handlers to other controls.
        /// </summary>
        public void addhandler(object currentobj)
        {
            if (this.addChildElementEventHandlers != null)
            {
                this.addChildElementEventHandlers(currentobj, null);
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
        /// Gets or sets a value indicating whether [MTT fdin limit].
        /// </summary>
        /// <value><c>true</c> if [MTT fdin limit]; otherwise, <c>false</c>.</value>
        public bool MTTFdinlimit
        {
            get
            {
                return mttfdinlimit;
            }

            set
            {
                mttfdinlimit = value;
                OnPropertyChanged("MTTFdinlimit");
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether [SFFin limit].
        /// </summary>
        /// <value><c>true</c> if [SFFin limit]; otherwise, <c>false</c>.</value>
        public bool SFFinlimit
        {
            get
            {
                return sffinlimit;
            }

            set
            {
                this.sffinlimit = value;
                OnPropertyChanged("SFFinlimit");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [T1in limit].
        /// </summary>
        /// <value><c>true</c> if [T1in limit]; otherwise, <c>false</c>.</value>
        public bool T1inlimit
        {
            get
            {
                return t1inlimit;
            }

            set
            {
                t1inlimit = value;
                OnPropertyChanged("T1inlimit");
            }
        }

        /// <summary>
        /// Gets or sets the SFF.
        /// </summary>
        /// <value>The SFF.</value>
        [XmlIgnore]
        public float SFF
        {
            get
            {
                return this.sff;
            }

            // Always writes SFFstr and raises "SFF", even when the value is unchanged, so
            // assigning the same value still refreshes the bound text.
            set
            {
                if (value != this.sff)
                {
                    this.sff = value;
                }

                this.SFFstr = this.sff.ToString(CultureInfo.CurrentCulture);
                this.OnPropertyChanged("SFF");
            }
        }

        /// <summary>
        /// Used to truncate the decimal points after 7 digits.
        /// </summary>
        /// <param name="data">text to be truncated.</param>
        /// <returns>Returns the truncated value of text.</returns>
        public static float Truncate(string data)
        {
            float sffVal = 0.0f;
            double dataValue;

            if (double.TryParse(data, out dataValue))
            {
                try
                {                    
                    if (data.Length > 8)
                    {
                        // The integer part is measured with the current culture. A negative value
                        // counts its minus sign as a digit. A value outside the int range would
                        // overflow this cast and change the digit count.
                        int val = (int)Math.Truncate(dataValue);
                        int length = val.ToString().Length;
                        sffVal = length > 7 ? (float)dataValue : (float)Math.Round(dataValue, 7 - length, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        sffVal = (float)dataValue;
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    // Math.Round rejects a negative digit count. This catch returns the unrounded
                    // value in that case.
                    return (float)dataValue;
                }
            }

            return sffVal;
        }

        /// <summary>
        /// Used to validate the input SFF.
        /// </summary>
        /// <returns>Formatted input value of the SFF</returns>
        public string ValidateSFF()
        {            
            if (!string.IsNullOrEmpty(this.SFFstr))
            {
                double SFFvalue;                
                this.SFFinlimit = double.TryParse(this.SFFstr, out SFFvalue) && (this.SFF >= 0.0 && this.SFF < 100);
            }
            else
            {
                this.SFFinlimit = true;
            }

            return string.Empty;
        }

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Property changed event handler
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Used to implement the INotifyPropertyChanged
        /// </summary>
        /// <param name="propertyName">property name</param>
        protected virtual void OnPropertyChanged(string propertyName)
        { 
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e); 
            }            
        }
#endregion
    }
}
