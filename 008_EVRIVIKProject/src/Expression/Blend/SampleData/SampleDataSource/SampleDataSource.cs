/*
 * Holds design-time sample data: one root object exposes a fixed set of observable collections and
 * one disclaimer string, and its constructor tries to fill them from a XAML resource. Each
 * collection is created empty when the root object is built and is reachable only through a
 * get-only property, so the instances never change and any content arrives by adding items to
 * them. The item classes keep string or bool fields behind setters that raise PropertyChanged only
 * when the new value differs, so a bound view refreshes once per real change. Nothing here parses,
 * checks or computes values; text is stored and handed back exactly as given.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.ComponentModel;
using System;
using System.Windows.Media.Animation;
using System.Windows.Media;

namespace Expression.Blend.SampleData.SampleDataSource
{
    /// <summary>
    /// Root object that a view can bind to; the only value it raises change notification for is the
    /// disclaimer text, because every other member is a collection instance that is never replaced.
    /// </summary>
    public class SampleDataSource : INotifyPropertyChanged
    { // Class Start
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with this object as sender; the name passed in must match the
        /// property name exactly, or bindings listening for that property will not refresh.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // When no handler is attached the event field is null, so the check skips raising
            // rather than invoking a null delegate.
            if (this.PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so every collection below already
        /// exists when the XAML load in the constructor tries to add items to it.
        /// </summary>
        private Notifications _Notifications = new Notifications();
        private FileAttachments _FileAttachments = new FileAttachments();
        private URLs _URLs = new URLs();
        private Manufacturers _Manufacturers = new Manufacturers();
        private Libraries _Libraries = new Libraries();
        private RecentProjects _RecentProjects = new RecentProjects();
        private Zones _Zones = new Zones();
        private PerformanceLevels _PerformanceLevels = new PerformanceLevels();
        private SafetyIntegrityLevels _SafetyIntegrityLevels = new SafetyIntegrityLevels();
        private SF_properties _SF_properties = new SF_properties();
        private SS_properties _SS_properties = new SS_properties();
        private SE_properties _SE_properties = new SE_properties();
        private Categories _Categories = new Categories();
        private Groups _Groups = new Groups();
        private Devices _Devices = new Devices();
        private UseCases _UseCases = new UseCases();
        private Versions _Versions = new Versions();
        private Standards _Standards = new Standards();
        private PL _PL = new PL();
        private SIL _SIL = new SIL();
        private PFHd _PFHd = new PFHd();
        private Iso_ss_categories _Iso_ss_categories = new Iso_ss_categories();
        private TimeUnits_plural _TimeUnits_plural = new TimeUnits_plural();
        private TimeUnits _TimeUnits = new TimeUnits();
        /// <summary>
        /// Starts as an empty string, not null, so a binding that reads it before any load shows
        /// blank text.
        /// </summary>
        private string _Disclaimer_text = string.Empty;
        public SampleDataSource()
        {
            // The whole load sits inside a catch-all, so a missing or malformed resource leaves
            // the object usable with empty collections and an empty disclaimer instead of failing
            // construction.
            try
            {
                // Relative pack-style URI naming a component inside the assembly; it only resolves
                // when that assembly and resource are present at run time.
                Uri resourceUri = new Uri("/FunctionalSafetyDesignTool;component/SampleData/SampleDataSource/SampleDataSource.xaml", UriKind.Relative);
                // The load is attempted only when a resource stream comes back; any exception
                // thrown while looking it up falls into the catch below and is discarded.
                if (Application.GetResourceStream(resourceUri) != null)
                {
                    // Applies the XAML onto this existing instance instead of creating a new one,
                    // so the XAML can set Disclaimer_text through its setter and add items into
                    // the collections returned by the getters.
                    Application.LoadComponent(this, resourceUri);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Get-only: callers and loaded XAML can add or remove items, but cannot swap in a
        /// different collection, which is why no PropertyChanged is raised for it.
        /// </summary>
        public Notifications Notifications
        {
            get
            {
                return this._Notifications;
            }
        }

        /// <summary>
        /// Same get-only pattern; item changes reach views through the collection's own
        /// CollectionChanged event and each item's PropertyChanged.
        /// </summary>
        public FileAttachments FileAttachments
        {
            get
            {
                return this._FileAttachments;
            }
        }

        public URLs URLs
        {
            get
            {
                return this._URLs;
            }
        }

        public Manufacturers Manufacturers
        {
            get
            {
                return this._Manufacturers;
            }
        }

        public Libraries Libraries
        {
            get
            {
                return this._Libraries;
            }
        }

        public RecentProjects RecentProjects
        {
            get
            {
                return this._RecentProjects;
            }
        }

        public Zones Zones
        {
            get
            {
                return this._Zones;
            }
        }

        public PerformanceLevels PerformanceLevels
        {
            get
            {
                return this._PerformanceLevels;
            }
        }

        public SafetyIntegrityLevels SafetyIntegrityLevels
        {
            get
            {
                return this._SafetyIntegrityLevels;
            }
        }

        /// <summary>
        /// Every SF_propertiesItem in this collection stores its values as text, so a bound grid
        /// shows them exactly as they were written, with no unit conversion or rounding.
        /// </summary>
        public SF_properties SF_properties
        {
            get
            {
                return this._SF_properties;
            }
        }

        public SS_properties SS_properties
        {
            get
            {
                return this._SS_properties;
            }
        }

        public SE_properties SE_properties
        {
            get
            {
                return this._SE_properties;
            }
        }

        public Categories Categories
        {
            get
            {
                return this._Categories;
            }
        }

        public Groups Groups
        {
            get
            {
                return this._Groups;
            }
        }

        public Devices Devices
        {
            get
            {
                return this._Devices;
            }
        }

        public UseCases UseCases
        {
            get
            {
                return this._UseCases;
            }
        }

        public Versions Versions
        {
            get
            {
                return this._Versions;
            }
        }

        public Standards Standards
        {
            get
            {
                return this._Standards;
            }
        }

        /// <summary>
        /// The property shares its name with its type, which C# allows; inside this class the name
        /// PL resolves to this property, not the type.
        /// </summary>
        public PL PL
        {
            get
            {
                return this._PL;
            }
        }

        public SIL SIL
        {
            get
            {
                return this._SIL;
            }
        }

        public PFHd PFHd
        {
            get
            {
                return this._PFHd;
            }
        }

        public Iso_ss_categories Iso_ss_categories
        {
            get
            {
                return this._Iso_ss_categories;
            }
        }

        public TimeUnits_plural TimeUnits_plural
        {
            get
            {
                return this._TimeUnits_plural;
            }
        }

        public TimeUnits TimeUnits
        {
            get
            {
                return this._TimeUnits;
            }
        }

        /// <summary>
        /// The only settable member of the root object; replacing the text is the one change here
        /// that a binding learns about through PropertyChanged.
        /// </summary>
        public string Disclaimer_text
        {
            get
            {
                return this._Disclaimer_text;
            }

            set
            {
                // String != compares contents, so assigning an equal text held in a different
                // string instance raises nothing; assigning null when the field holds "" does
                // count as a change, and the getter then returns null.
                if (this._Disclaimer_text != value)
                {
                    this._Disclaimer_text = value;
                    // Example: setting "A" then "A" again raises one notification; setting "A"
                    // then "B" raises two.
                    this.OnPropertyChanged("Disclaimer_text");
                }
            }
        }
    }

    #region Sample Data Classes Definitions
    /// <summary>
    /// Starts empty; adding or removing items raises CollectionChanged, which is what keeps a bound
    /// list in step.
    /// </summary>
    public class Notifications : ObservableCollection<NotificationsItem>
    { // Class Start
        public Notifications()
        { // Constructor Start
        } // Constructor End

    }

    public class FileAttachments : ObservableCollection<FileAttachmentsItem>
    { // Class Start
        public FileAttachments()
        { // Constructor Start
        } // Constructor End

    }
    /// <summary>
    /// One attachment row: an image plus two texts, each raising PropertyChanged when it actually
    /// changes.
    /// </summary>
    public class FileAttachmentsItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }


        /// <summary>
        /// Unlike the two strings, the image starts as null, so a view bound to it shows no image
        /// until one is assigned.
        /// </summary>
        private System.Windows.Media.ImageSource _icon;
        private string _filename = string.Empty;
        private string _objectname = string.Empty;

        public System.Windows.Media.ImageSource icon
        {
            get
            {
                return this._icon;
            }

            set
            {
                // Compares the two ImageSource references rather than their pixels, so assigning a
                // different object that shows the same picture still raises the event.
                if (this._icon != value)
                {
                    this._icon = value;
                    // The name passed here is lowercase, matching the property, so a binding path
                    // must use the same lowercase spelling.
                    this.OnPropertyChanged("icon");
                }
            }
        }

        /// <summary>
        /// Starts as an empty string; the setter raises only when the new text differs from the
        /// stored one.
        /// </summary>
        public string filename
        {
            get
            {
                return this._filename;
            }

            set
            {
                if (this._filename != value)
                {
                    this._filename = value;
                    this.OnPropertyChanged("filename");
                }
            }
        }

        /// <summary>
        /// Same pattern as filename, with its own notification name.
        /// </summary>
        public string objectname
        {
            get
            {
                return this._objectname;
            }

            set
            {
                if (this._objectname != value)
                {
                    this._objectname = value;
                    this.OnPropertyChanged("objectname");
                }
            }
        }
    }


    /// <summary>
    /// Empty on construction; filled only by items that are added to it later.
    /// </summary>
    public class URLs : ObservableCollection<URLsItem>
    { // Class Start
        public URLs()
        { // Constructor Start
        } // Constructor End

    }

    public class Manufacturers : ObservableCollection<ManufacturersItem>
    { // Class Start
        public Manufacturers()
        { // Constructor Start
        } // Constructor End

    }

    public class Libraries : ObservableCollection<LibrariesItem>
    { // Class Start
        public Libraries()
        { // Constructor Start
        } // Constructor End

    }
    /// <summary>
    /// Like the other collections, its content comes from the XAML load or from callers adding
    /// items, since the constructor adds nothing.
    /// </summary>
    public class RecentProjects : ObservableCollection<RecentProjectsItem>
    { // Class Start
        public RecentProjects()
        { // Constructor Start
        } // Constructor End

    }

    public class Zones : ObservableCollection<ZonesItem>
    { // Class Start
        public Zones()
        { // Constructor Start
        } // Constructor End

    }

    /// <summary>
    /// Empty collection of PerformanceLevelsItem rows; each row carries a single text value.
    /// </summary>
    public class PerformanceLevels : ObservableCollection<PerformanceLevelsItem>
    { // Class Start
        public PerformanceLevels()
        { // Constructor Start
        } // Constructor End

    }
    /// <summary>
    /// Row holding one text value; with only one property, every notification it raises names that
    /// property.
    /// </summary>
    public class PerformanceLevelsItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }

        private string _PL_and_PFHD = string.Empty;
        public string PL_and_PFHD
        {
            get
            {
                return this._PL_and_PFHD;
            }

            set
            {
                // Skipping equal values keeps a binding from refreshing when the same text is
                // assigned again.
                if (this._PL_and_PFHD != value)
                {
                    this._PL_and_PFHD = value;
                    this.OnPropertyChanged("PL_and_PFHD");
                }
            }
        }
    }

    /// <summary>
    /// Empty collection of SafetyIntegrityLevelsItem rows.
    /// </summary>
    public class SafetyIntegrityLevels : ObservableCollection<SafetyIntegrityLevelsItem>
    { // Class Start
        public SafetyIntegrityLevels()
        { // Constructor Start
        } // Constructor End

    }

    /// <summary>
    /// Row with one text value, built the same way as PerformanceLevelsItem.
    /// </summary>
    public class SafetyIntegrityLevelsItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }

        private string _SIL_and_PFHD = string.Empty;
        public string SIL_and_PFHD
        {
            get
            {
                return this._SIL_and_PFHD;
            }

            set
            {
                // Equal text is ignored; only a different value, including a switch between null
                // and "", raises the event.
                if (this._SIL_and_PFHD != value)
                {
                    this._SIL_and_PFHD = value;
                    this.OnPropertyChanged("SIL_and_PFHD");
                }
            }
        }
    }

    /// <summary>
    /// Empty collection of SF_propertiesItem rows.
    /// </summary>
    public class SF_properties : ObservableCollection<SF_propertiesItem>
    { // Class Start
        public SF_properties()
        { // Constructor Start
        } // Constructor End

    }
    /// <summary>
    /// Row of thirteen text fields; numbers are kept as strings, so nothing here parses or
    /// validates them, and an empty string is the starting value for each field.
    /// </summary>
    public class SF_propertiesItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }

        /// <summary>
        /// All thirteen fields start as empty strings, so a freshly created row shows blank cells
        /// instead of null.
        /// </summary>
        private string _Component = string.Empty;
        private string _PL = string.Empty;
        private string _PFHd = string.Empty;
        private string _Cat = string.Empty;
        private string _MTTFd = string.Empty;
        private string _DCavg = string.Empty;
        private string _Contribution_to_total_PFHd = string.Empty;
        private string _Lifetime = string.Empty;
        private string _SILCL = string.Empty;
        private string _SFF = string.Empty;
        private string _T1orLifetime = string.Empty;
        private string _Name = string.Empty;
        private string _Lambda_d = string.Empty;


        public string Component
        {
            get
            {
                return this._Component;
            }

            set
            {
                // Each setter in this class follows the same rule: store and notify only when the
                // text differs, so assigning one row's values a second time raises no events.
                if (this._Component != value)
                {
                    this._Component = value;
                    this.OnPropertyChanged("Component");
                }
            }
        }
        public string PL
        {
            get
            {
                return this._PL;
            }

            set
            {
                if (this._PL != value)
                {
                    this._PL = value;
                    // The notification name must equal the property name; a mismatch here would
                    // leave bound cells showing stale text.
                    this.OnPropertyChanged("PL");
                }
            }
        }
        public string PFHd
        {
            get
            {
                return this._PFHd;
            }

            set
            {
                if (this._PFHd != value)
                {
                    this._PFHd = value;
                    this.OnPropertyChanged("PFHd");
                }
            }
        }
        public string Cat
        {
            get
            {
                return this._Cat;
            }

            set
            {
                if (this._Cat != value)
                {
                    this._Cat = value;
                    this.OnPropertyChanged("Cat");
                }
            }
        }
        public string MTTFd
        {
            get
            {
                return this._MTTFd;
            }

            set
            {
                if (this._MTTFd != value)
                {
                    this._MTTFd = value;
                    this.OnPropertyChanged("MTTFd");
                }
            }
        }
        public string DCavg
        {
            get
            {
                return this._DCavg;
            }

            set
            {
                if (this._DCavg != value)
                {
                    this._DCavg = value;
                    this.OnPropertyChanged("DCavg");
                }
            }
        }
        /// <summary>
        /// Holds its value as text, like the rest of the row; no arithmetic is done on it here.
        /// </summary>
        public string Contribution_to_total_PFHd
        {
            get
            {
                return this._Contribution_to_total_PFHd;
            }

            set
            {
                if (this._Contribution_to_total_PFHd != value)
                {
                    this._Contribution_to_total_PFHd = value;
                    this.OnPropertyChanged("Contribution_to_total_PFHd");
                }
            }
        }
        public string Lifetime
        {
            get
            {
                return this._Lifetime;
            }

            set
            {
                if (this._Lifetime != value)
                {
                    this._Lifetime = value;
                    this.OnPropertyChanged("Lifetime");
                }
            }
        }
        public string SILCL
        {
            get
            {
                return this._SILCL;
            }

            set
            {
                if (this._SILCL != value)
                {
                    this._SILCL = value;
                    this.OnPropertyChanged("SILCL");
                }
            }
        }
        public string SFF
        {
            get
            {
                return this._SFF;
            }

            set
            {
                if (this._SFF != value)
                {
                    this._SFF = value;
                    this.OnPropertyChanged("SFF");
                }
            }
        }
        /// <summary>
        /// Another text field with no format check; whatever string is assigned is stored and shown
        /// unchanged.
        /// </summary>
        public string T1orLifetime
        {
            get
            {
                return this._T1orLifetime;
            }

            set
            {
                if (this._T1orLifetime != value)
                {
                    this._T1orLifetime = value;
                    this.OnPropertyChanged("T1orLifetime");
                }
            }
        }
        public string Name
        {
            get
            {
                return this._Name;
            }

            set
            {
                if (this._Name != value)
                {
                    this._Name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }
        /// <summary>
        /// Last of the thirteen fields; it notifies under its own exact name.
        /// </summary>
        public string Lambda_d
        {
            get
            {
                return this._Lambda_d;
            }

            set
            {
                if (this._Lambda_d != value)
                {
                    this._Lambda_d = value;
                    this.OnPropertyChanged("Lambda_d");
                }
            }
        }

    }

    /// <summary>
    /// Empty collection of SS_propertiesItem rows.
    /// </summary>
    public class SS_properties : ObservableCollection<SS_propertiesItem>
    { // Class Start
        public SS_properties()
        { // Constructor Start
        } // Constructor End

    }
    /// <summary>
    /// Row of twelve text fields, several sharing names with SF_propertiesItem; the two classes are
    /// separate, so a value set on one never affects the other.
    /// </summary>
    public class SS_propertiesItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }

        /// <summary>
        /// All twelve fields begin as empty strings.
        /// </summary>
        private string _PL = string.Empty;
        private string _PFHd = string.Empty;
        private string _Cat = string.Empty;
        private string _MTTFd = string.Empty;
        private string _DCavg = string.Empty;
        private string _Lifetime = string.Empty;
        private string _CCF_points = string.Empty;
        private string _SILCL = string.Empty;
        private string _HFT = string.Empty;
        private string _SFF = string.Empty;
        private string _T1orLifetime = string.Empty;
        private string _T2 = string.Empty;

        public string PL
        {
            get
            {
                return this._PL;
            }

            set
            {
                // Changing PL here notifies only listeners of this row, not rows in other
                // collections.
                if (this._PL != value)
                {
                    this._PL = value;
                    this.OnPropertyChanged("PL");
                }
            }
        }
        public string PFHd
        {
            get
            {
                return this._PFHd;
            }

            set
            {
                if (this._PFHd != value)
                {
                    this._PFHd = value;
                    this.OnPropertyChanged("PFHd");
                }
            }
        }
        public string Cat
        {
            get
            {
                return this._Cat;
            }

            set
            {
                if (this._Cat != value)
                {
                    this._Cat = value;
                    this.OnPropertyChanged("Cat");
                }
            }
        }
        public string MTTFd
        {
            get
            {
                return this._MTTFd;
            }

            set
            {
                if (this._MTTFd != value)
                {
                    this._MTTFd = value;
                    this.OnPropertyChanged("MTTFd");
                }
            }
        }
        public string DCavg
        {
            get
            {
                return this._DCavg;
            }

            set
            {
                if (this._DCavg != value)
                {
                    this._DCavg = value;
                    this.OnPropertyChanged("DCavg");
                }
            }
        }
        public string Lifetime
        {
            get
            {
                return this._Lifetime;
            }

            set
            {
                if (this._Lifetime != value)
                {
                    this._Lifetime = value;
                    this.OnPropertyChanged("Lifetime");
                }
            }
        }
        /// <summary>
        /// Stored as text like every other field; a value such as "65" is kept as the string "65",
        /// not as a number.
        /// </summary>
        public string CCF_points
        {
            get
            {
                return this._CCF_points;
            }

            set
            {
                if (this._CCF_points != value)
                {
                    this._CCF_points = value;
                    this.OnPropertyChanged("CCF_points");
                }
            }
        }
        public string SILCL
        {
            get
            {
                return this._SILCL;
            }

            set
            {
                if (this._SILCL != value)
                {
                    this._SILCL = value;
                    this.OnPropertyChanged("SILCL");
                }
            }
        }
        /// <summary>
        /// Same store-and-notify rule; assigning the current text again raises nothing.
        /// </summary>
        public string HFT
        {
            get
            {
                return this._HFT;
            }

            set
            {
                if (this._HFT != value)
                {
                    this._HFT = value;
                    this.OnPropertyChanged("HFT");
                }
            }
        }
        public string SFF
        {
            get
            {
                return this._SFF;
            }

            set
            {
                if (this._SFF != value)
                {
                    this._SFF = value;
                    this.OnPropertyChanged("SFF");
                }
            }
        }
        public string T1orLifetime
        {
            get
            {
                return this._T1orLifetime;
            }

            set
            {
                if (this._T1orLifetime != value)
                {
                    this._T1orLifetime = value;
                    this.OnPropertyChanged("T1orLifetime");
                }
            }
        }
        /// <summary>
        /// Last field of the row; it notifies under its own name.
        /// </summary>
        public string T2
        {
            get
            {
                return this._T2;
            }

            set
            {
                if (this._T2 != value)
                {
                    this._T2 = value;
                    this.OnPropertyChanged("T2");
                }
            }
        }

    }

    /// <summary>
    /// Empty collection of SE_propertiesItem rows.
    /// </summary>
    public class SE_properties : ObservableCollection<SE_propertiesItem>
    { // Class Start
        public SE_properties()
        { // Constructor Start
        } // Constructor End

    }
    /// <summary>
    /// Row of fifteen text fields, the widest row type here; as in the other rows, each value is
    /// stored as a string and never converted.
    /// </summary>
    public class SE_propertiesItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }

        /// <summary>
        /// All fifteen fields start as empty strings.
        /// </summary>
        private string _MTTFd = string.Empty;
        private string _MTTF = string.Empty;
        private string _RDF = string.Empty;
        private string _Lifetime = string.Empty;
        private string _DC = string.Empty;
        private string _B10d = string.Empty;
        private string _B10 = string.Empty;
        private string _Nop = string.Empty;
        private string _T10d = string.Empty;
        private string _Lambda = string.Empty;
        private string _Lambda_d = string.Empty;
        private string _SFF = string.Empty;
        private string _SILCL = string.Empty;
        private string _PFHd = string.Empty;
        private string _PL = string.Empty;

        public string MTTFd
        {
            get
            {
                return this._MTTFd;
            }

            set
            {
                // Raising only on real change matters most in wide rows like this one, where
                // assigning every field of an unchanged row would otherwise refresh each bound
                // cell.
                if (this._MTTFd != value)
                {
                    this._MTTFd = value;
                    this.OnPropertyChanged("MTTFd");
                }
            }
        }
        public string MTTF
        {
            get
            {
                return this._MTTF;
            }

            set
            {
                if (this._MTTF != value)
                {
                    this._MTTF = value;
                    this.OnPropertyChanged("MTTF");
                }
            }
        }
        public string RDF
        {
            get
            {
                return this._RDF;
            }

            set
            {
                if (this._RDF != value)
                {
                    this._RDF = value;
                    this.OnPropertyChanged("RDF");
                }
            }
        }
        public string Lifetime
        {
            get
            {
                return this._Lifetime;
            }

            set
            {
                if (this._Lifetime != value)
                {
                    this._Lifetime = value;
                    this.OnPropertyChanged("Lifetime");
                }
            }
        }
        public string DC
        {
            get
            {
                return this._DC;
            }

            set
            {
                if (this._DC != value)
                {
                    this._DC = value;
                    this.OnPropertyChanged("DC");
                }
            }
        }
        /// <summary>
        /// B10d and B10 below are two separate fields, each with its own notification name, so
        /// changing one does not refresh bindings on the other.
        /// </summary>
        public string B10d
        {
            get
            {
                return this._B10d;
            }

            set
            {
                if (this._B10d != value)
                {
                    this._B10d = value;
                    this.OnPropertyChanged("B10d");
                }
            }
        }
        public string B10
        {
            get
            {
                return this._B10;
            }

            set
            {
                if (this._B10 != value)
                {
                    this._B10 = value;
                    this.OnPropertyChanged("B10");
                }
            }
        }
        public string Nop
        {
            get
            {
                return this._Nop;
            }

            set
            {
                if (this._Nop != value)
                {
                    this._Nop = value;
                    this.OnPropertyChanged("Nop");
                }
            }
        }
        public string T10d
        {
            get
            {
                return this._T10d;
            }

            set
            {
                if (this._T10d != value)
                {
                    this._T10d = value;
                    this.OnPropertyChanged("T10d");
                }
            }
        }
        /// <summary>
        /// Lambda and Lambda_d below are likewise independent text fields.
        /// </summary>
        public string Lambda
        {
            get
            {
                return this._Lambda;
            }

            set
            {
                if (this._Lambda != value)
                {
                    this._Lambda = value;
                    this.OnPropertyChanged("Lambda");
                }
            }
        }
        public string Lambda_d
        {
            get
            {
                return this._Lambda_d;
            }

            set
            {
                if (this._Lambda_d != value)
                {
                    this._Lambda_d = value;
                    this.OnPropertyChanged("Lambda_d");
                }
            }
        }
        public string SFF
        {
            get
            {
                return this._SFF;
            }

            set
            {
                if (this._SFF != value)
                {
                    this._SFF = value;
                    this.OnPropertyChanged("SFF");
                }
            }
        }
        public string SILCL
        {
            get
            {
                return this._SILCL;
            }

            set
            {
                if (this._SILCL != value)
                {
                    this._SILCL = value;
                    this.OnPropertyChanged("SILCL");
                }
            }
        }
        /// <summary>
        /// PFHd and PL close the row; they notify under the same names as in the other row types,
        /// but only for listeners on this object.
        /// </summary>
        public string PFHd
        {
            get
            {
                return this._PFHd;
            }

            set
            {
                if (this._PFHd != value)
                {
                    this._PFHd = value;
                    this.OnPropertyChanged("PFHd");
                }
            }
        }
        public string PL
        {
            get
            {
                return this._PL;
            }

            set
            {
                if (this._PL != value)
                {
                    this._PL = value;
                    this.OnPropertyChanged("PL");
                }
            }
        }
    }

    /// <summary>
    /// Empty collection; items are added by the XAML load or by callers.
    /// </summary>
    public class Categories : ObservableCollection<CategoriesItem>
    { // Class Start
        public Categories()
        { // Constructor Start
        } // Constructor End

    }
    public class Groups : ObservableCollection<GroupsItem>
    { // Class Start
        public Groups()
        { // Constructor Start
        } // Constructor End

    }
    /// <summary>
    /// Empty collection of DevicesItem rows, each holding a name and a flag.
    /// </summary>
    public class Devices : ObservableCollection<DevicesItem>
    { // Class Start
        public Devices()
        { // Constructor Start
        } // Constructor End

    }
    /// <summary>
    /// Device row with a text name and a bool flag, both raising PropertyChanged on real change.
    /// </summary>
    public class DevicesItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }

        /// <summary>
        /// Name starts as an empty string.
        /// </summary>
        private string _Name = string.Empty;
        public string Name
        {
            get
            {
                return this._Name;
            }

            set
            {
                if (this._Name != value)
                {
                    this._Name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// A bool field defaults to false, so a new row reports false until set.
        /// </summary>
        private bool _IsElement;
        public bool IsElement
        {
            get
            {
                return this._IsElement;
            }

            set
            {
                // Example: on a new row, setting false raises nothing because it equals the
                // default; setting true raises one notification, and setting true again raises
                // none.
                if (this._IsElement != value)
                {
                    this._IsElement = value;
                    this.OnPropertyChanged("IsElement");
                }
            }
        }
    }
    /// <summary>
    /// Empty collection; its items arrive later like those of every other collection here.
    /// </summary>
    public class UseCases : ObservableCollection<UseCasesItem>
    { // Class Start
        public UseCases()
        { // Constructor Start
        } // Constructor End

    }

    public class Versions : ObservableCollection<VersionsItem>
    { // Class Start
        public Versions()
        { // Constructor Start
        } // Constructor End

    }

    /// <summary>
    /// Starts empty and raises CollectionChanged when items are added or removed.
    /// </summary>
    public class Standards : ObservableCollection<StandardsItem>
    { // Class Start
        public Standards()
        { // Constructor Start
        } // Constructor End

    }

    /// <summary>
    /// Type named the same as the root object's PL property; the property returns one instance of
    /// this collection that is never replaced.
    /// </summary>
    public class PL : ObservableCollection<PLItem>
    { // Class Start
        public PL()
        { // Constructor Start
        } // Constructor End

    }
    /// <summary>
    /// Type named the same as the root object's SIL property; like every collection here it starts
    /// empty and is filled by adding items.
    /// </summary>
    public class SIL : ObservableCollection<SILItem>
    { // Class Start
        public SIL()
        { // Constructor Start
        } // Constructor End

    }
    #endregion
}
