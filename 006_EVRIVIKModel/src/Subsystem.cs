/*
 * Holds one subsystem of a safety calculation and checks its entered values against fixed limits.
 * ISOStandard picks one of two rule sets, and IsoModeType picks a sub-mode within it. Most numeric
 * inputs exist twice: a text property, which the view binds to and the XML serializer mostly
 * saves, and an XmlIgnore float. Each setter writes the other form, and equality checks stop the
 * two from looping. Validate methods set the *inlimit and Requirementvalid flags; they run from
 * setters or from the IDataErrorInfo indexer. Changing IsoModeType after its first assignment
 * calls Reset, which clears every input.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Globalization;
using EVRIVIK.Utilities;

namespace EVRIVIK.Model
{
    /// <summary>
    /// Relies on PropertyBase for SuspendEvents, OnPropertyChanged and InvokepropertyChange, which
    /// the setters below call. Validation results are held in boolean flag properties rather than
    /// returned as messages.
    /// </summary>
    public class Subsystem : PropertyBase, ICloneable, IDataErrorInfo
    {
        /// <summary>
        /// category drives validation through the Category setter, while effectiveCategory is only
        /// stored; Reset and Clearvalues set both back to Category._.
        /// </summary>
        Category category;
        Category effectiveCategory;
        ItemID id;
        /// <summary>
        /// ccfscore holds the ISO number parsed from CCFstr, and ccffactor the IEC number parsed
        /// from CCFstrIEC. ValidateCCF checks the float, not the text.
        /// </summary>
        float ccfscore = 0;
        float ccffactor = 0.0f;
        SubsystemTypes ssType;
        PerformanceLevel performanceLevel;
        SILCL sil;
        ObservableCollection<Channel> channels;
        bool fromLib = true;
        string name;
        Version versionNo;
        string description = String.Empty;
        string plsilcl = String.Empty;
        bool isostandard = true;

        /// <summary>
        /// Sub-mode number. The code below tests the values 1 to 5, and any change after the first
        /// one resets the subsystem.
        /// </summary>
        int isoModeType;
        string usecase = String.Empty;
        string usecaseName = String.Empty;
        string ccftable = String.Empty;
        /// <summary>
        /// The local variable of the same name in ValidateT2 hides this field only inside that
        /// method.
        /// </summary>
        float t2 = 0;
        bool t2inlimit = true;
        string faultExclusionDescription = String.Empty;
        bool basicsafety;
        bool welltriedcomponents;
        bool welltriedsafety;
        bool _t10ProvenInUseData;
        bool _provenInUseOrWellTried;
        bool _mttfdTestChannel10Yrs;
        bool singlefaulttolerant;
        bool demandrate;
        bool diagnosticcheck;
        bool mttfdte;
        bool faultreaction;
        bool accumulatefault;
        bool ccfinlimit;

        bool manualccf;
        bool isDefined;
        bool okstate;
        float dcValue;
        float dcValueIEC;
        bool dcinlimit;
        /// <summary>
        /// Counts the channels the calculation uses. Setting it does not add or remove Channel
        /// objects in the channels collection.
        /// </summary>
        int channelcount;
        int index;
        bool commonccf;

        float pfhd;
        float iecpfhd;
        bool pfhdlink = true;
        bool pfhdinlimit;
        string testchannel = String.Empty;

        float mttfd;
        bool isExpertMode;
        bool enableSimplePFHd;
        bool hasName = true;

        bool symmetrization = true;
        bool extendMTTFd = true;
        /// <summary>
        /// Scale index for T2, 0 to 6 in ValidateT2. Its default of 4 is the same value Reset and
        /// Clearvalues restore.
        /// </summary>
        int t2Index = 4;
        int iecucid;

        string dcstrISO = string.Empty;
        string dcstrIEC = string.Empty;
        string t2str = String.Empty;
        string mttfdstr = String.Empty;

        string pfhdstr = String.Empty;
        string iecpfhdstr = String.Empty;
        int hft;

        /// <summary>
        /// Stays true until IsoModeType first changes, so the first mode assignment does not
        /// trigger Reset.
        /// </summary>
        bool firsttimeopen = true;

        /// <summary>
        /// The text and float defaults of 20 start in step, and Reset restores both texts to "20".
        /// </summary>
        string t1str = "20";
        string tmstr = "20";
        float t1 = 20;
        float tm = 20;
        /// <summary>
        /// Values that are copied into CCFstr and CCFstrIEC whenever Manualccf is off.
        /// </summary>
        float ccfscorevalue;
        float ccffactorvalue;

        string ccfstr = string.Empty;
        string ccfstriec = string.Empty;

        bool isvalid = true;

        /// <summary>
        /// Assigns the name field directly, so no Name or DisplayName notification fires and
        /// HasName keeps its initial true.
        /// </summary>
        public Subsystem()
        {
            Type = EVRIVIK.Utilities.Type.Subsystem;
            SuspendEvents = false;
            name = Localization.SSB_Name;
        }

        /// <summary>
        /// Backed by isfaultexcluded, which is declared further down. It is kept apart from the
        /// FaultExclusion auto-property that Reset and Clearvalues set, and XmlIgnore keeps it out
        /// of saved XML.
        /// </summary>
        [XmlIgnore]
        public bool IsFaultexcluded
        {
            get { return isfaultexcluded; }
            set { isfaultexcluded = value; }
        }

        /// <summary>
        /// Appends a channel and gives it an ItemID built from this subsystem's SFID and SSID, with
        /// the current count plus one as the third part. For example, the third channel added gets
        /// 3. The collection is created on first use.
        /// </summary>
        public void AddChannel(Channel channel)
        {
            if (channels == null)
                channels = new ObservableCollection<Channel>();

            // If this subsystem has no ID yet, reading ID.SFID throws NullReferenceException. That
            // exception is swallowed, as is ArgumentNullException, so the channel keeps whatever
            // ID it had and is still added.
            try
            {
                channel.ID = new ItemID(ID.SFID, ID.SSID, channels.Count + 1);
            }
            catch (NullReferenceException)
            {
            }
            catch (ArgumentNullException)
            {
            }
            // The owner is set before Add, so collection-change handlers see the channel already
            // linked to this subsystem.
            channel.OwningContainer = this;
            channels.Add(channel);
            addhandler(channel);
            // Raised even though the Channels instance is unchanged, so bindings on the property
            // refresh after the add.
            OnPropertyChanged("Channels");
        }

        /// <summary>
        /// Sets PFHdinlimit by comparing PFHd with an upper bound. In ISO mode the bound depends on
        /// PerformanceLevel; in IEC mode it depends on SIL. The value must be above 0 and strictly
        /// below the bound: with level d, 5e-7 passes and 1e-6 fails. For PerformanceLevel._, SIL._
        /// or any level not listed, the flag keeps its previous value. The method always returns an
        /// empty string.
        /// </summary>
        private string ValidatePFHd()
        {
            // Empty text counts as out of limits, whatever the numeric field still holds.
            if (string.IsNullOrEmpty(PFHdstr))
            {
                PFHdinlimit = false;
                return string.Empty;
            }

            if (ISOStandard)
            {
                switch (performanceLevel)
                {
                    case PerformanceLevel.e:
                        PFHdinlimit = PFHd > 0 && PFHd < (float)Math.Pow(10, -7);
                        break;
                    case PerformanceLevel.d:
                        PFHdinlimit = PFHd > 0 && PFHd < (float)Math.Pow(10, -6);
                        break;
                    case PerformanceLevel.c:
                        // Level c uses 3e-6, the only bound that is not a plain power of ten. The
                        // (float) casts match the float type of PFHd.
                        PFHdinlimit = PFHd > 0 && PFHd < (float)(3 * Math.Pow(10, -6));
                        break;
                    case PerformanceLevel.b:
                        PFHdinlimit = PFHd > 0 && PFHd < (float)Math.Pow(10, -5);
                        break;
                    case PerformanceLevel.a:
                        PFHdinlimit = PFHd > 0 && PFHd < (float)Math.Pow(10, -4);
                        break;
                }
            }
            else
            {
                // The IEC bounds reuse the ISO ones: SIL3 matches level e, SIL2 matches level d,
                // and SIL1 matches level b.
                switch (SIL)
                {
                    case SILCL.SIL1:
                        PFHdinlimit = PFHd > 0 && PFHd < (float)Math.Pow(10, -5);
                        break;
                    case SILCL.SIL2:
                        PFHdinlimit = PFHd > 0 && PFHd < (float)Math.Pow(10, -6);
                        break;
                    case SILCL.SIL3:
                        PFHdinlimit = PFHd > 0 && PFHd < (float)Math.Pow(10, -7);
                        break;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Checks the ISO score. In IEC mode it changes nothing and leaves CCFinlimit to
        /// ValidateCCFfactor, which writes the same flag.
        /// </summary>
        private string ValidateCCF()
        {
            if (isostandard)
            {
                // Blank score text: in modes 2, 3 and 5, only categories _, B and 1 may leave it
                // blank, and categories 2, 3 and 4 fail. Every other mode accepts a blank.
                if (string.IsNullOrEmpty(CCFstr))
                {
                    if ((IsoModeType == 2 || IsoModeType == 3 || IsoModeType == 5))
                    {
                        if (category == Category._ || category == Category.Category1 || category == Category.CategoryB)
                        {
                            CCFinlimit = true;
                        }
                        else
                        {
                            CCFinlimit = false;
                        }
                    }
                    else
                    {
                        CCFinlimit = true;
                    }
                }
                else
                {
                    // Parses the stored float ccfscore as an int, not the text, so only whole
                    // scores can pass. For example, 70 formats as "70", n = 70, and it is in
                    // limits, while 70.5 fails the parse and sets the flag false. Modes 1 and 5
                    // need 65 to 100; other modes accept 0 to 100.
                    int n;
                    if ((IsoModeType == 1 || IsoModeType == 5))
                    {
                        CCFinlimit = int.TryParse(ccfscore.ToString(CultureInfo.InvariantCulture), out n) && n >= 65 && n <= 100;
                    }
                    else
                    {
                        CCFinlimit = int.TryParse(ccfscore.ToString(CultureInfo.InvariantCulture), out n) && n >= 0 && n <= 100;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// IEC counterpart of ValidateCCF and writes the same CCFinlimit flag. In ISO mode it
        /// leaves the flag untouched and returns an empty string.
        /// </summary>
        private string ValidateCCFfactor()
        {
            if (!isostandard)
            {
                if (!string.IsNullOrEmpty(CCFstrIEC))
                {
                    int n;
                    // Only the whole numbers 10, 5, 2 and 1 pass, so "3" or "2.5" fail. CCFstrIEC
                    // is already a string, so its ToString call returns the same text.
                    CCFinlimit = int.TryParse(CCFstrIEC.ToString(CultureInfo.InvariantCulture), out n) && (n == 10 || n == 5 || n == 2 || n == 1);
                }
                else
                {
                    // A blank factor fails only in mode 3 with exactly two channels. That is also
                    // the only channel count for which the ChannelCount setter keeps an entered
                    // factor.
                    if (IsoModeType == 3 && channelcount == 2)
                    {
                        CCFinlimit = false;
                    }
                    else
                    {
                        CCFinlimit = true;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Parses T1str with the current culture. Unparsable or blank text leaves dd at 0 and so
        /// fails. The accepted range is above 0 up to 100, so "20" passes while "0" and "150" fail.
        /// Sets T1inlimit.
        /// </summary>
        public string ValidateT1()
        {
            double dd;
            double.TryParse(T1str, out dd);

            T1inlimit = dd > 0 && dd <= 100 ? true : false;
            return string.Empty;
        }
        /// <summary>
        /// Applies ValidateT1's range and flag to TMstr. The indexer calls it only in ISO mode.
        /// </summary>
        public string ValidateTM()
        {
            double dd;
            double.TryParse(TMstr, out dd);

            T1inlimit = dd > 0 && dd <= 100 ? true : false;
            return string.Empty;
        }

        /// <summary>
        /// Sets T2inlimit. The parse only decides whether T2str is numeric; the limits are then
        /// checked on the stored T2 float. Only IEC mode applies limits, so in ISO mode numeric
        /// text leaves the flag as it was.
        /// </summary>
        private string ValidateT2()
        {
            if (!string.IsNullOrEmpty(T2str))
            {
                double t2;
                if (!double.TryParse(T2str.Trim(), out t2))
                {
                    T2inlimit = false;
                }
                else
                {
                    if (!isostandard)
                    {
                        // Negative T2 fails. t2Index chooses a scale, and the first switch caps T2
                        // at 20 in scale 0 and at a larger figure in the others. For example, the
                        // cap is 20*12 = 240 in scale 1 and 20*365*24 = 175200 in the default
                        // scale 4. An index outside 0 to 6 leaves the flag unchanged.
                        if (T2 >= 0)
                        {
                            switch (t2Index)
                            {
                                case 0:
                                    T2inlimit = (T2 <= 20) ? true : false;
                                    break;
                                case 1:
                                    T2inlimit = (T2 <= 20 * 12) ? true : false;
                                    break;
                                case 2:
                                    T2inlimit = (T2 <= 1042) ? true : false;
                                    break;
                                case 3:
                                    T2inlimit = (T2 <= 20 * 365) ? true : false;
                                    break;
                                case 4:
                                    T2inlimit = (T2 <= 20 * 365 * 24) ? true : false;
                                    break;
                                case 5:
                                    T2inlimit = (T2 <= 20 * 365 * 24 * 60) ? true : false;
                                    break;
                                case 6:
                                    T2inlimit = (T2 <= 20 * 365 * 24 * 60 * 60) ? true : false;
                                    break;
                            }

                            // When T1 is below 20, the cap tightens to T1: T2 is divided back to
                            // scale 0 and compared with T1. Example: in scale 4 with T1 = 5, T2 =
                            // 87600 passes the first switch, but 87600 / 8760 = 10 exceeds 5, so
                            // it fails.
                            if (T1 < 20 && T2inlimit)
                            {
                                switch (t2Index)
                                {
                                    case 0:
                                        T2inlimit = (T2 <= T1) ? true : false;
                                        break;
                                    case 1:
                                        T2inlimit = (T2 / 12 <= T1) ? true : false;
                                        break;
                                    case 2:
                                        T2inlimit = (T2 / 52 <= T1) ? true : false;
                                        break;
                                    case 3:
                                        T2inlimit = (T2 / 365 <= T1) ? true : false;
                                        break;
                                    case 4:
                                        T2inlimit = (T2 / (365 * 24) <= T1) ? true : false;
                                        break;
                                    case 5:
                                        T2inlimit = (T2 / (365 * 24 * 60) <= T1) ? true : false;
                                        break;
                                    case 6:
                                        T2inlimit = (T2 / (365 * 24 * 60 * 60) <= T1) ? true : false;
                                        break;
                                }
                            }
                        }
                        else
                            T2inlimit = false;
                    }
                }
            }
            else
            {
                // Blank text fails only when T2Mandatory is set; otherwise a missing T2 is
                // accepted.
                if (t2mandatory && string.IsNullOrEmpty(t2str))
                {
                    T2inlimit = false;
                }
                else
                {
                    T2inlimit = true;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets DCinlimit from DCstrISO. In ISO mode 5 the lower bound follows the category:
        /// categories 2 and 3 need at least 60 and category 4 at least 99, with no upper bound.
        /// Other categories, and all other modes, need 0 to 99. Example: in mode 5 with category 3,
        /// 55 fails and 75 passes.
        /// </summary>
        public string ValidateDcAvgISO()
        {
            double dd;
            if (double.TryParse(DCstrISO, out dd))
            {
                if (ISOStandard && IsoModeType == 5)
                {
                    if (category == Category.Category2 || category == Category.Category3)
                    {
                        DCinlimit = dd >= 60;
                    }
                    else if (category == Category.Category4)
                    {
                        DCinlimit = dd >= 99;
                    }
                    else
                    {
                        DCinlimit = dd >= 0 && dd <= 99;
                    }
                }
                else
                {
                    DCinlimit = dd >= 0 && dd <= 99;
                }

                // In IEC mode the value must also not exceed SFF, but only once SFFstr has text;
                // with SFF 90, 95 fails.
                if (DCinlimit && !ISOStandard)
                {
                    DCinlimit = !string.IsNullOrEmpty(SFFstr) ? (float)dd <= SFF : DCinlimit;
                }
            }
            else if (!ISOStandard && string.IsNullOrEmpty(DCstrISO))
            {
                // Blank text is accepted in IEC mode.
                DCinlimit = true;
            }
            else if (ISOStandard && IsoModeType == 5 && (category == Category.CategoryB || category == Category.Category1))
            {
                // In ISO mode 5, categories B and 1 accept blank or non-numeric text, since a DC
                // value is not required for them there.
                DCinlimit = true;
            }
            else
            {
                // Any other blank or non-numeric text fails, including blank text in ISO mode
                // outside the case above.
                DCinlimit = false;
            }
            return string.Empty;
        }

        /// <summary>
        /// Parses DCstrIEC and needs 0 &lt;= value &lt; 99 and value &lt;= SFF; with SFF 90, 95
        /// fails and 85 passes. Unlike the ISO check, SFF is compared even when SFFstr is empty,
        /// and 99 itself fails. Blank text passes only in IEC mode, and non-numeric text always
        /// fails.
        /// </summary>
        public string ValidateDcAvgIEC()
        {
            double dd;
            if (double.TryParse(DCstrIEC, out dd))
            {
                DCinlimit = dd >= 0 && dd < 99 && (float)dd <= SFF;
            }
            else if (!ISOStandard && string.IsNullOrEmpty(DCstrIEC))
            {
                DCinlimit = true;
            }
            else
            {
                DCinlimit = false;
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets MTTFdinlimit. MTTFdstr must be numeric and between 3 and 1e12 inclusive; blank or
        /// unparsable text fails.
        /// </summary>
        public string ValidateMTTFd()
        {
            double dd;
            MTTFdinlimit = double.TryParse(MTTFdstr, out dd) && dd >= 3 && dd <= 1e12;
            return string.Empty;
        }

        /// <summary>
        /// Sets Requirementvalid to whether the ticked requirement flags satisfy the chosen
        /// category. Only ISO mode is checked, so in IEC mode the flag keeps its value. Modes 1 and
        /// 5 each have a table per category, and modes 2 and 3 need only Basicsafety. Category _,
        /// and any other mode, always pass.
        /// </summary>
        public string ValidateCatRequirements()
        {
            if (ISOStandard)
            {
                if (IsoModeType == 1)
                {
                    switch (Category)
                    {
                        case Category.CategoryB:
                            Requirementvalid = Basicsafety;
                            break;
                        case Category.Category1:
                            Requirementvalid = Basicsafety && Welltriedcomponents && Welltriedsafety;
                            break;
                        case Category.Category2:
                            // In expert mode, category 2 no longer needs Demandrate or MTTFdTE.
                            if (IsExpertMode)
                                Requirementvalid = Basicsafety && Welltriedsafety && Diagnosticcheck;
                            else
                                Requirementvalid = Basicsafety && Welltriedsafety && Diagnosticcheck && Demandrate && MTTFdTE;
                            break;
                        case Category.Category3:
                            Requirementvalid = Basicsafety && Welltriedsafety && Singlefaulttolerant;
                            break;
                        case Category.Category4:
                            Requirementvalid = Basicsafety && Welltriedsafety && Singlefaulttolerant && Accumulatefault;
                            break;
                        default:
                            Requirementvalid = true;
                            break;
                    }
                }
                else if (IsoModeType == 2 || IsoModeType == 3)
                {
                    Requirementvalid = Basicsafety;
                }
                else if (IsoModeType == 5)
                {
                    switch (Category)
                    {
                        case Category.CategoryB:
                            Requirementvalid = Basicsafety;
                            break;
                        case Category.Category1:
                            // Mode 5 adds further flags: T10ProvenInUseData for category 1,
                            // ProvenInUseOrWellTried for categories 2 to 4, and Faultreaction and
                            // MTTFdTestChannel10Yrs for category 2.
                            Requirementvalid = Basicsafety && Welltriedcomponents && Welltriedsafety && T10ProvenInUseData;
                            break;
                        case Category.Category2:
                            Requirementvalid = Basicsafety && Welltriedsafety && Diagnosticcheck && Faultreaction && ProvenInUseOrWellTried && MTTFdTestChannel10Yrs;
                            break;
                        case Category.Category3:
                            Requirementvalid = Basicsafety && Welltriedsafety && Singlefaulttolerant && ProvenInUseOrWellTried;
                            break;
                        case Category.Category4:
                            Requirementvalid = Basicsafety && Welltriedsafety && Singlefaulttolerant && Accumulatefault && ProvenInUseOrWellTried;
                            break;
                        default:
                            Requirementvalid = true;
                            break;
                    }
                }
                else
                {
                    Requirementvalid = true;
                }
            }
            return string.Empty;
        }

        [XmlIgnore]
        public int IECucid
        {
            get { return iecucid; }
            set { iecucid = value; }
        }

        /// <summary>
        /// Changing the mode clears the subsystem through Reset, except on the very first change,
        /// which only clears Firsttimeopen. A mode set during loading or setup therefore keeps the
        /// other inputs. Assigning the current value does nothing.
        /// </summary>
        public int IsoModeType
        {
            get
            {
                return isoModeType;
            }
            set
            {
                if (isoModeType != value)
                {
                    isoModeType = value;
                    if (!Firsttimeopen)
                        Reset();
                    Firsttimeopen = false;
                    // Mode 4 forces both PFHd texts to "0". The PFHd setter also stores 0 in this
                    // mode, whatever value is assigned.
                    if (IsoModeType == 4)
                    {
                        PFHdstr = "0";
                        IECPFHdstr = "0";
                    }
                }
            }
        }

        /// <summary>
        /// Set false by the first IsoModeType change. It can be set back to true to make the next
        /// mode change skip Reset.
        /// </summary>
        [XmlIgnore]
        public bool Firsttimeopen
        {
            get
            {
                return firsttimeopen;
            }
            set
            {
                if (firsttimeopen != value)
                {
                    firsttimeopen = value;
                }
            }
        }

        /// <summary>
        /// Only stored here. Unlike Category, it runs no validation and raises no notification.
        /// </summary>
        public Category EffectiveCategory
        {
            get
            {
                return effectiveCategory;
            }
            set
            {
                if (effectiveCategory != value)
                {
                    effectiveCategory = value;
                }
            }
        }

        /// <summary>
        /// The getter creates the collection on demand, so it never returns null. The setter copies
        /// the given items into a new collection, so later changes to the caller's collection are
        /// not seen, and a null value throws ArgumentNullException.
        /// </summary>
        [XmlArray]
        public ObservableCollection<Channel> Channels
        {
            get
            {
                if (channels == null)
                    channels = new ObservableCollection<Channel>();
                return channels;
            }
            set
            {
                channels = new ObservableCollection<Channel>(value);
            }
        }

        public string PLSILCL
        {
            get
            {
                return plsilcl;
            }
            set
            {
                plsilcl = value;
            }
        }

        /// <summary>
        /// Turning the flag on validates T2 at once. Turning it off leaves T2inlimit as it is, so
        /// callers such as ChannelCount set that flag themselves.
        /// </summary>
        bool t2mandatory;
        public bool T2Mandatory
        {
            get
            {
                return t2mandatory;
            }
            set
            {
                if (value != t2mandatory)
                {
                    t2mandatory = value;
                    if (t2mandatory)
                    {
                        ValidateT2();
                    }
                }
            }
        }

        /// <summary>
        /// On a change, PFHd is re-checked against the new level first, then the notification is
        /// raised, then CategoryValid is recomputed.
        /// </summary>
        public PerformanceLevel PerformanceLevel
        {
            get
            {
                return performanceLevel;
            }
            set
            {
                if (value != performanceLevel)
                {
                    performanceLevel = value;
                    ValidatePFHd();
                    OnPropertyChanged("PerformanceLevel");
                    // CategoryValid is true only in ISO mode 1, with a category chosen, when the
                    // selected level is above the category's highest level from
                    // GetMaxPLforCategory. The two levels are compared by the enum's numeric
                    // values.
                    CategoryValid = ISOStandard && IsoModeType == 1 && (Category != Category._) ? GetMaxPLforCategory() < PerformanceLevel : false;
                }
            }
        }

        /// <summary>
        /// On a change, PFHd is re-checked against the new SIL bound before the notification is
        /// raised.
        /// </summary>
        public SILCL SIL
        {
            get
            {
                return sil;
            }
            set
            {
                if (value != sil)
                {
                    sil = value;
                    ValidatePFHd();
                    OnPropertyChanged("SIL");
                }
            }
        }

        /// <summary>
        /// Stores the new category, raises the notification, then cascades through the requirement
        /// and CCF checks and the mode 5 DC check. It then clears or refills the ISO CCF inputs and
        /// finally recomputes CategoryValid. Every step reads the new category, so the field must
        /// be set first.
        /// </summary>
        public Category Category
        {
            get
            {
                return category;
            }
            set
            {
                if (category != value)
                {
                    category = value;
                    OnPropertyChanged("Category");

                    ValidateCatRequirements();
                    ValidateCCF();
                    if (IsoModeType == 5)
                        ValidateDcAvgISO();

                    // ExtendMTTFd is kept on only for categories 3 and 4. Any other category
                    // switches it off, which runs that setter's own InvokepropertyChange.
                    if (category != Category.Category3 && category != Category.Category4 && extendMTTFd == true)
                        ExtendMTTFd = false;

                    switch (category)
                    {
                        // In ISO mode, categories _, B and 1 clear the table choice, the score and
                        // its text. ValidateCCF allows a blank score for these categories.
                        case Category._:
                        case Category.Category1:
                        case Category.CategoryB:
                            if (ISOStandard)
                            {
                                CCFtable = String.Empty;
                                CCFScore = 0;
                                CCFstr = string.Empty;
                            }
                            break;
                        case Category.Category2:
                        case Category.Category3:
                        case Category.Category4:
                            // In ISO mode, categories 2 to 4 refill CCFstr from the table value,
                            // but only when a table is chosen and the score is not entered by
                            // hand.
                            if (ISOStandard && !string.IsNullOrEmpty(CCFtable))
                            {
                                if (!Manualccf)
                                    CCFstr = ccfscorevalue.ToString(CultureInfo.InvariantCulture);
                            }
                            break;
                    }

                    // Clearing the category in ISO modes 2, 3 and 5 also clears the level and the
                    // PFHd text. The nested PerformanceLevel setter recomputes CategoryValid
                    // before the last line here does it again.
                    if (ISOStandard && category == Category._)
                    {
                        if (IsoModeType == 2 || IsoModeType == 3 || IsoModeType == 5)
                        {
                            PerformanceLevel = PerformanceLevel._;
                            PFHdstr = string.Empty;
                        }
                    }
                    InvokepropertyChange(this, false);
                    CategoryValid = ISOStandard && IsoModeType == 1 && (Category != Category._) ? GetMaxPLforCategory() < PerformanceLevel : false;

                }
            }
        }
        /// <summary>
        /// Gives the highest level each category can reach: B gives b, 1 gives c, 2 gives d, and 3
        /// and 4 both give e. Category _ maps to PerformanceLevel._.
        /// </summary>
        private PerformanceLevel GetMaxPLforCategory()
        {
            switch (Category)
            {
                case Category.CategoryB: return PerformanceLevel.b;
                case Category.Category1: return PerformanceLevel.c;
                case Category.Category2: return PerformanceLevel.d;
                case Category.Category3: return PerformanceLevel.e;
                case Category.Category4: return PerformanceLevel.e;
                default: return PerformanceLevel._;
            }
        }
        /// <summary>
        /// Every assignment raises Name and DisplayName, even when the value is unchanged. HasName
        /// tracks whether the name is non-empty.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                HasName = !String.IsNullOrEmpty(name);
                OnPropertyChanged("Name");
                OnPropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// Returns an empty string until an ID is assigned.
        /// </summary>
        public string RunningID
        {
            get
            {
                if (id == null)
                {
                    return string.Empty;
                }
                return id.ConvertToString();
            }
        }

        /// <summary>
        /// Setting ID also rebuilds SSId by joining the SFID, SSID, CHID and SSEID numbers with no
        /// separator; for example, 1, 2, 0, 0 gives "1200". A null value throws
        /// NullReferenceException while building SSId, after id has already been stored.
        /// </summary>
        [XmlIgnore]
        public ItemID ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
                ssId = id.SFID.ToString(CultureInfo.InvariantCulture) + id.SSID.ToString(CultureInfo.InvariantCulture) + id.CHID.ToString(CultureInfo.InvariantCulture) + id.SSEID.ToString(CultureInfo.InvariantCulture);
                OnPropertyChanged("RunningID");
                OnPropertyChanged("DisplayName");
            }
        }
        /// <summary>
        /// SSId is serialized while ID is XmlIgnore. Setting SSId stores the text as given and does
        /// not change ID.
        /// </summary>
        string ssId = string.Empty;
        public string SSId
        {
            get { return ssId; }
            set { ssId = value; }
        }

        /// <summary>
        /// Always joins the two parts with a space, so without an ID the result starts with a
        /// space.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return (RunningID + " " + Name);
            }
        }

        public Version VersionNo
        {
            get
            {
                return versionNo;
            }
            set
            {
                versionNo = value;
            }
        }

        public SubsystemTypes SSType
        {
            get
            {
                return ssType;
            }
            set
            {
                ssType = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }

        public string Usecase
        {
            get
            {
                return usecase;
            }
            set
            {
                usecase = value;
            }
        }

        public string UsecaseName
        {
            get
            {
                return usecaseName;
            }
            set
            {
                usecaseName = value;
            }
        }

        /// <summary>
        /// XmlIgnore numeric form of CCFstr, so CCFstr is what gets saved. A new value runs both
        /// InvokepropertyChange calls and rewrites CCFstr in the current culture. Re-assigning the
        /// same value rewrites the text only when it is positive, so an unchanged 0 leaves the text
        /// alone.
        /// </summary>
        [XmlIgnore]
        public float CCFScore
        {
            get { return ccfscore; }
            set
            {
                if (value != ccfscore)
                {
                    ccfscore = value;
                    
                    InvokepropertyChange(this, false);
                    InvokepropertyChange(this, true);
                    // Formatted with CurrentCulture, while ValidateCCF formats the same float with
                    // InvariantCulture before parsing it.
                    CCFstr = ccfscore.ToString(CultureInfo.CurrentCulture);
                }
                else
                {
                    if(ccfscore > 0)
                        CCFstr = ccfscore.ToString(CultureInfo.CurrentCulture);
                }
            }
        }

        /// <summary>
        /// IEC counterpart of CCFScore that feeds CCFstrIEC. In mode 2, a change runs
        /// InvokepropertyChange with false and true before the common call with false.
        /// </summary>
        [XmlIgnore]
        public float CCFfactor
        {
            get { return ccffactor; }
            set
            {
                if (value != ccffactor)
                {
                    ccffactor = value;
                    OnPropertyChanged("CCFfactor");
                    if (IsoModeType == 2)
                    {
                        InvokepropertyChange(this, false);
                        InvokepropertyChange(this, true);
                    }
                    InvokepropertyChange(this, false);
                    CCFstrIEC = ccffactor.ToString(CultureInfo.CurrentCulture);
                }
                else
                {
                    if(ccffactor > 0)
                        CCFstrIEC = ccffactor.ToString(CultureInfo.CurrentCulture);
                }
            }
        }

        /// <summary>
        /// The score used when CCF is not entered by hand. With Manualccf off, a change is copied
        /// into CCFstr, which in ISO mode parses into CCFScore. An unchanged value is copied again
        /// if CCFScore has moved away from it. The notification is raised on every assignment.
        /// </summary>
        public float CCFscorevalue
        {
            get { return ccfscorevalue; }
            set
            {
                if (value != ccfscorevalue)
                {
                    ccfscorevalue = value;
                    if (!Manualccf)
                        CCFstr = ccfscorevalue.ToString(CultureInfo.CurrentCulture);
                }
                else
                {
                    if (ccfscore != ccfscorevalue && !Manualccf)
                        CCFstr = ccfscorevalue.ToString(CultureInfo.CurrentCulture);
                }

                OnPropertyChanged("CCFscorevalue");
            }

        }

        /// <summary>
        /// IEC counterpart of CCFscorevalue. With Manualccf off, it copies the value into
        /// CCFstrIEC, which parses into CCFfactor in either mode.
        /// </summary>
        public float CCFfactorvalue
        {
            get { return ccffactorvalue; }
            set
            {
                if (value != ccffactorvalue)
                {
                    ccffactorvalue = value;
                    if (!Manualccf)
                        CCFstrIEC = ccffactorvalue.ToString(CultureInfo.CurrentCulture);
                }
                else
                {
                    if (ccffactor != ccffactorvalue && !Manualccf)
                    {
                        CCFstrIEC = ccffactorvalue.ToString(CultureInfo.CurrentCulture);
                    }
                }
                OnPropertyChanged("CCFfactorvalue");
            }
        }

        public bool FromLib
        {
            get
            {
                return fromLib;
            }
            set
            {
                fromLib = value;
            }
        }

        /// <summary>
        /// XmlIgnore numeric form of T1str, so T1str is what gets saved. In IEC mode 3 a change
        /// runs InvokepropertyChange. The text is rewritten on every assignment, including
        /// unchanged ones.
        /// </summary>
        [XmlIgnore]
        public float T1
        {
            get
            {
                return t1;
            }
            set
            {
                if (value != t1)
                {
                    t1 = value;
                    OnPropertyChanged("T1");
                    if (!isostandard && IsoModeType == 3)
                    {
                        InvokepropertyChange(this, false);
                    }
                }
                T1str = t1.ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// TM is serialized as a float while TMstr is XmlIgnore, the reverse of the T1 pair. The
        /// text is rewritten on every assignment.
        /// </summary>
        public float TM
        {
            get
            {
                return tm;
            }
            set
            {
                if (value != tm)
                {
                    tm = value;
                    OnPropertyChanged("TM");
                }
                TMstr = tm.ToString(CultureInfo.CurrentCulture);
            }
        }
        
        /// <summary>
        /// Reading passes the text through SCTcommon.ConvertDecimalSeperator and stores the result,
        /// so a get can change the field. New non-empty text goes through Truncate into T1, whose
        /// setter writes the formatted number back here. Blank text leaves T1 unchanged.
        /// </summary>
        public string T1str
        {
            get 
            {
                t1str = SCTcommon.ConvertDecimalSeperator(t1str);
                return t1str; 
            }
            set
            {
                if (!t1str.Equals(value))
                {
                    t1str = value;
                    OnPropertyChanged("T1str");
                    if (!string.IsNullOrEmpty(t1str))
                    {
                        T1 = Truncate(t1str);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike T1str, blank text sets tm to 0 directly. This bypasses the TM setter and its
        /// notification, and keeps the text empty.
        /// </summary>
        [XmlIgnore]
        public string TMstr
        {
            get
            {
                tmstr = SCTcommon.ConvertDecimalSeperator(tmstr);
                return tmstr;
            }
            set
            {
                if (!tmstr.Equals(value))
                {
                    tmstr = value;
                    OnPropertyChanged("TMstr");
                    if (!string.IsNullOrEmpty(tmstr))
                    {
                        TM = Truncate(tmstr);
                    }
                    else
                    {
                        tm = 0;
                        tmstr = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// An assignment of 0 in IEC mode 3 counts as a change even when T2 is already 0, so
        /// InvokepropertyChange still runs when T2 is cleared there. The text is always rewritten
        /// from the number.
        /// </summary>
        [XmlIgnore]
        public float T2
        {
            get
            {
                return t2;
            }
            set
            {
                if (value != t2 || (value == 0 && !isostandard && IsoModeType == 3))
                {
                    t2 = value;
                    if (!isostandard && IsoModeType == 3)
                    {
                        InvokepropertyChange(this, false);
                    }
                }
                T2str = t2.ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Blank text sets T2 to 0, and that setter writes "0" back into t2str. The line that
        /// follows restores the empty text, so a cleared T2 stays blank for ValidateT2.
        /// </summary>
        public string T2str
        {
            get 
            {
                t2str = SCTcommon.ConvertDecimalSeperator(t2str);
                return t2str; 
            }
            set
            {
                if (!value.Equals(t2str))
                {
                    t2str = value;
                    if (!string.IsNullOrEmpty(t2str))
                    {
                        T2 = Truncate(t2str);
                    }
                    else
                    {
                        T2 = 0;
                        t2str = string.Empty;
                    }
                    OnPropertyChanged("T2str");
                }
            }
        }

        bool isoCCFEdited = false;
        bool dcavgEdited = false;
        bool iecCCFEdited = false;
        bool t1Edited = false;
        bool t2Edited = false;
        /// <summary>
        /// Switching to ISO moves mode 1 to mode 2, which goes through IsoModeType and so may
        /// Reset. Switching to IEC only re-runs the IEC DC check. No other flags are re-validated
        /// here.
        /// </summary>
        public bool ISOStandard
        {
            get
            {
                return isostandard;
            }
            set
            {
                if (isostandard != value)
                {
                    isostandard = value;
                    if (isostandard)
                    {
                        if (IsoModeType == 1)
                            IsoModeType = 2;
                    }
                    else
                    {
                        ValidateDcAvgIEC();
                    }
                }
            }
        }

        public string FaultExclusionDescription
        {
            get { return faultExclusionDescription; }
            set
            {
                faultExclusionDescription = value;
                OnPropertyChanged("FaultExclusionDescription");
            }
        }

        /// <summary>
        /// A non-empty table name is what lets Category and Manualccf copy CCFscorevalue or
        /// CCFfactorvalue into the CCF text.
        /// </summary>
        public string CCFtable
        {
            get
            {
                return ccftable;
            }
            set
            {
                if (value != ccftable)
                {
                    ccftable = value;
                }
            }
        }

        /// <summary>
        /// Any count other than 2 clears the IEC factor (when one was entered) and T2, drops the T2
        /// requirement and marks T2 valid. A count of 2 re-validates T2 only in IEC mode 3 when T2
        /// is mandatory, and otherwise marks it valid. HFT follows the count: 2 channels give 1,
        /// and any other count gives 0.
        /// </summary>
        public int ChannelCount
        {
            get
            {
                return channelcount;
            }
            set
            {
                if (value != channelcount)
                {
                    channelcount = value;
                    // The factor is checked against the new count before the branch below may
                    // clear it.
                    ValidateCCFfactor();
                    if (channelcount != 2)
                    {
                        if (!string.IsNullOrEmpty(CCFstrIEC))
                        {
                            CCFtable = String.Empty;
                            CCFfactor = 0;
                            CCFstrIEC = string.Empty;
                        }
                        // T2 is zeroed through its setter and then the text is blanked, because
                        // that setter writes "0" into T2str.
                        T2 = 0;
                        T2str = string.Empty;
                        T2Mandatory = false;
                        T2inlimit = true;
                    }
                    else
                    {
                        if (IsoModeType == 3 && !ISOStandard && T2Mandatory)
                        {
                            ValidateT2();
                        }
                        else
                        {
                            T2inlimit = true;
                        }
                    }
                    InvokepropertyChange(this, false);
                    HFT = channelcount == 2 ? 1 : 0;
                    OnPropertyChanged("ChannelCount");
                }
            }
        }

        /// <summary>
        /// Backs IsFaultexcluded, which is declared near the top of the class.
        /// </summary>
        bool isfaultexcluded;
        /// <summary>
        /// Reset and Clearvalues set this on in mode 4 and off in every other mode.
        /// </summary>
        public bool FaultExclusion
        {
            get;
            set;
        }
        /// <summary>
        /// Each requirement flag below re-runs ValidateCatRequirements when it changes, so
        /// Requirementvalid follows every tick. Basicsafety is needed for every category in modes 1
        /// and 5, and on its own in modes 2 and 3.
        /// </summary>
        public bool Basicsafety
        {
            get
            {
                return basicsafety;
            }
            set
            {
                if (value != basicsafety)
                {
                    basicsafety = value;
                    OnPropertyChanged("Basicsafety");
                    ValidateCatRequirements();
                }
            }
        }

        /// <summary>
        /// Needed only for category 1, in modes 1 and 5.
        /// </summary>
        public bool Welltriedcomponents
        {
            get
            {
                return welltriedcomponents;
            }
            set
            {
                if (value != welltriedcomponents)
                {
                    welltriedcomponents = value;
                    OnPropertyChanged("Welltriedcomponents");
                    ValidateCatRequirements();
                }
            }
        }

        /// <summary>
        /// Needed for categories 1 to 4 in modes 1 and 5.
        /// </summary>
        public bool Welltriedsafety
        {
            get
            {
                return welltriedsafety;
            }
            set
            {
                if (value != welltriedsafety)
                {
                    welltriedsafety = value;
                    OnPropertyChanged("Welltriedsafety");
                    ValidateCatRequirements();
                }
            }
        }

        /// <summary>
        /// Needed for categories 3 and 4 in modes 1 and 5.
        /// </summary>
        public bool Singlefaulttolerant
        {
            get
            {
                return singlefaulttolerant;
            }
            set
            {
                if (value != singlefaulttolerant)
                {
                    singlefaulttolerant = value;
                    OnPropertyChanged("Singlefaulttolerant");
                    ValidateCatRequirements();
                }
            }
        }

        /// <summary>
        /// Needed only in mode 1 for category 2, and not in expert mode.
        /// </summary>
        public bool Demandrate
        {
            get
            {
                return demandrate;
            }
            set
            {
                if (value != demandrate)
                {
                    demandrate = value;
                    OnPropertyChanged("Demandrate");
                    ValidateCatRequirements();
                }
            }
        }

        /// <summary>
        /// Needed for category 2 in modes 1 and 5.
        /// </summary>
        public bool Diagnosticcheck
        {
            get
            {
                return diagnosticcheck;
            }
            set
            {
                if (value != diagnosticcheck)
                {
                    diagnosticcheck = value;
                    OnPropertyChanged("Diagnosticcheck");
                    ValidateCatRequirements();
                }
            }
        }

        /// <summary>
        /// Needed only in mode 1 for category 2, and not in expert mode.
        /// </summary>
        public bool MTTFdTE
        {
            get
            {
                return mttfdte;
            }
            set
            {
                if (value != mttfdte)
                {
                    mttfdte = value;
                    OnPropertyChanged("MTTFdTE");
                    ValidateCatRequirements();
                }
            }
        }

        /// <summary>
        /// XmlIgnore numeric form of MTTFdstr. Outside mode 3, a change runs InvokepropertyChange.
        /// The text is rewritten on every assignment.
        /// </summary>
        [XmlIgnore]
        public float MTTFd
        {
            get
            {
                return mttfd;
            }
            set
            {
                if (value != mttfd)
                {
                    mttfd = value;
                    OnPropertyChanged("MTTFd");
                    if (IsoModeType != 3)
                    {
                        InvokepropertyChange(this, false);
                    }
                }
                MTTFdstr = mttfd.ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Only stored here; Reset and Clearvalues set it back to 0.
        /// </summary>
        float unlimitmttfd;
        public float UnlimitMTTFd
        {
            get { return unlimitmttfd; }
            set
            {
                if (value != unlimitmttfd)
                {
                    unlimitmttfd = value;
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as T2str: blank text sets MTTFd to 0, then the empty text
        /// overwritten by the MTTFd setter is restored. ValidateMTTFd then treats the blank as out
        /// of limits.
        /// </summary>
        public string MTTFdstr
        {
            get 
            {
                mttfdstr = SCTcommon.ConvertDecimalSeperator(mttfdstr);
                return mttfdstr; 
            }
            set
            {
                if (!value.Equals(mttfdstr))
                {
                    mttfdstr = value;
                    if (!string.IsNullOrEmpty(mttfdstr))
                    {
                        MTTFd = Truncate(mttfdstr);
                    }
                    else
                    {
                        MTTFd = 0;
                        mttfdstr = string.Empty;
                    }
                    OnPropertyChanged("MTTFdstr");
                }
            }
        }

        /// <summary>
        /// Needed only in mode 5 for category 2.
        /// </summary>
        public bool Faultreaction
        {
            get
            {
                return faultreaction;
            }
            set
            {
                if (value != faultreaction)
                {
                    faultreaction = value;
                    OnPropertyChanged("Faultreaction");
                    ValidateCatRequirements();
                }
            }
        }
        /// <summary>
        /// Needed for category 4 in modes 1 and 5.
        /// </summary>
        public bool Accumulatefault
        {
            get
            {
                return accumulatefault;
            }
            set
            {
                if (value != accumulatefault)
                {
                    accumulatefault = value;
                    OnPropertyChanged("Accumulatefault");
                    ValidateCatRequirements();
                }
            }
        }

        /// <summary>
        /// Raises its notification on every assignment. Clearvalues sets it false, but Reset does
        /// not touch it.
        /// </summary>
        public bool IsDefined
        {
            get
            {
                return isDefined;
            }
            set
            {
                isDefined = value;
                OnPropertyChanged("IsDefined");
            }
        }

        public bool OkState
        {
            get
            {
                return okstate;
            }
            set
            {
                okstate = value;
            }
        }
        public bool HasName
        {
            get
            {
                return hasName;
            }
            set
            {
                if (hasName != value)
                {
                    hasName = value;
                    OnPropertyChanged("HasName");
                }
            }
        }
        /// <summary>
        /// Numeric ISO DC value. The text is rewritten to DCstrISO on every assignment, and outside
        /// mode 3 a change runs InvokepropertyChange.
        /// </summary>
        [XmlIgnore]
        public float DcValue
        {
            get
            {
                return dcValue;
            }
            set
            {
                if (value != dcValue)
                {
                    dcValue = value;
                    OnPropertyChanged("DcValue");
                    if (IsoModeType != 3)
                    {
                        InvokepropertyChange(this, false);
                    }
                }
                DCstrISO = dcValue.ToString(CultureInfo.CurrentCulture);
            }
        }
        /// <summary>
        /// Unlike DcValue, the text is rewritten only when the number actually changes.
        /// </summary>
        [XmlIgnore]
        public float DcValueIEC
        {
            get
            {
                return dcValueIEC;
            }
            set
            {
                if (value != dcValueIEC)
                {
                    dcValueIEC = value;
                    OnPropertyChanged("DcValueIEC");
                    if (IsoModeType != 3)
                    {
                        InvokepropertyChange(this, false);
                    }
                    DCstrIEC = dcValueIEC.ToString(CultureInfo.CurrentCulture);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as MTTFdstr: blank text zeroes DcValue, then the empty text is
        /// restored after the DcValue setter has written "0".
        /// </summary>
        public string DCstrISO
        {
            get 
            {
                dcstrISO = SCTcommon.ConvertDecimalSeperator(dcstrISO);
                return dcstrISO; 
            }
            set
            {
                if (!value.Equals(dcstrISO))
                {
                    dcstrISO = value;
                    if (!string.IsNullOrEmpty(dcstrISO))
                    {
                        DcValue = Truncate(dcstrISO);
                    }
                    else
                    {
                        DcValue = 0;
                        dcstrISO = string.Empty;
                    }
                    OnPropertyChanged("DCstrISO");
                }
            }
        }

        /// <summary>
        /// Parsed with float.TryParse instead of Truncate. Unparsable text sets DcValueIEC to 0,
        /// and if that is a change, its setter replaces the text with "0". Blank text leaves
        /// DcValueIEC unchanged.
        /// </summary>
        public string DCstrIEC
        {
            get 
            {
                dcstrIEC = SCTcommon.ConvertDecimalSeperator(dcstrIEC);
                return dcstrIEC; 
            }
            set
            {
                if (!value.Equals(dcstrIEC))
                {
                    dcstrIEC = value;
                    if (!string.IsNullOrEmpty(dcstrIEC))
                    {
                        float f;
                        DcValueIEC = float.TryParse(dcstrIEC, out f) ? f:0;
                    }
                    OnPropertyChanged("DCstrIEC");
                }
            }
        }

        /// <summary>
        /// Shared by ValidateDcAvgISO and ValidateDcAvgIEC, so whichever ran last decides the
        /// value. Every assignment raises the notification.
        /// </summary>
        public bool DCinlimit
        {
            get { return dcinlimit; }
            set
            {
                dcinlimit = value;
                OnPropertyChanged("DCinlimit");
            }
        }

        /// <summary>
        /// Shared by ValidateCCF (ISO) and ValidateCCFfactor (IEC).
        /// </summary>
        public bool CCFinlimit
        {
            get { return ccfinlimit; }
            set
            {
                ccfinlimit = value;
                OnPropertyChanged("CCFinlimit");
            }
        }
        public bool T2inlimit
        {
            get { return t2inlimit; }
            set
            {
                t2inlimit = value;
                OnPropertyChanged("T2inlimit");
            }
        }
        public bool PFHdlink
        {
            get { return pfhdlink; }
            set
            {
                pfhdlink = value;
                OnPropertyChanged("PFHdlink");
            }
        }
        /// <summary>
        /// Switching manual entry off reloads the table value into the text of the active standard.
        /// If no table is chosen, it clears the score or factor and its text instead. Switching
        /// manual entry on changes nothing else.
        /// </summary>
        public bool Manualccf
        {
            get
            {
                return manualccf;
            }
            set
            {
                if (value != manualccf)
                {
                    manualccf = value;
                    OnPropertyChanged("Manualccf");
                    if (!manualccf)
                    {
                        if (!string.IsNullOrEmpty(CCFtable))
                        {
                            if (ISOStandard)
                                CCFstr = ccfscorevalue.ToString(CultureInfo.CurrentCulture);
                            else
                                CCFstrIEC = ccffactorvalue.ToString(CultureInfo.CurrentCulture);
                        }
                        else
                        {
                            if (ISOStandard)
                            {
                                CCFScore = 0;
                                CCFstr = string.Empty;
                            }
                            else
                            {
                                CCFfactor = 0;
                                CCFstrIEC = string.Empty;
                            }
                        }
                    }
                }
            }
        }

        [XmlIgnore]
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }
        /// <summary>
        /// A change runs InvokepropertyChange before raising its own notification.
        /// </summary>
        public bool Symmetrization
        {
            get { return symmetrization; }
            set
            {
                if (symmetrization != value)
                {
                    symmetrization = value;
                    InvokepropertyChange(this, false);
                    OnPropertyChanged("Symmetrization");
                }
            }
        }

        public bool CommonCCF
        {
            get { return commonccf; }
            set
            {
                commonccf = value;
                OnPropertyChanged("CommonCCF");
            }
        }

        /// <summary>
        /// XmlIgnore numeric form of PFHdstr. In mode 4 any new value is stored as 0. The text is
        /// rewritten only when the number changes.
        /// </summary>
        [XmlIgnore]
        public float PFHd
        {
            get
            {
                return pfhd;
            }
            set
            {
                if (value != pfhd)
                {
                    if (IsoModeType == 4)
                    {
                        pfhd = 0;
                    }
                    else
                    {
                        pfhd = value;
                    }
                    PFHdstr = pfhd.ToString(CultureInfo.CurrentCulture);
                    OnPropertyChanged("PFHd");
                }
            }
        }

        /// <summary>
        /// Blank text sets the field to 0 directly and skips the PFHd setter. As a result no PFHd
        /// notification is raised, and the empty text survives, which ValidatePFHd treats as out of
        /// limits. Unparsable text becomes 0 through float.TryParse.
        /// </summary>
        public string PFHdstr
        {
            get 
            {
                pfhdstr = SCTcommon.ConvertDecimalSeperator(pfhdstr);
                return pfhdstr; 
            }
            set
            {
                if (!value.Equals(pfhdstr))
                {
                    pfhdstr = value;
                    if (!string.IsNullOrEmpty(pfhdstr))
                    {
                        float f;
                        PFHd = float.TryParse(pfhdstr, out f) ? f : 0;
                    }
                    else
                    {
                        pfhd = 0;
                        pfhdstr = string.Empty;
                    }
                    OnPropertyChanged("PFHdstr");
                }
            }
        }

        /// <summary>
        /// Serialized as a float, while IECPFHdstr is XmlIgnore. The text is only written from the
        /// number and is never parsed back into it.
        /// </summary>
        public float IECPFHd
        {
            get
            {
                return iecpfhd;
            }
            set
            {
                if (iecpfhd != value)
                {
                    iecpfhd = value;
                    IECPFHdstr = iecpfhd.ToString(CultureInfo.CurrentCulture);
                    OnPropertyChanged("IECPFHd");
                }
            }
        }

        [XmlIgnore]
        public string IECPFHdstr
        {
            get 
            {
                iecpfhdstr = SCTcommon.ConvertDecimalSeperator(iecpfhdstr);
                return iecpfhdstr; 
            }
            set
            {
                if (!value.Equals(iecpfhdstr))
                {
                    iecpfhdstr = value;
                    OnPropertyChanged("IECPFHdstr");
                }
            }
        }

        public bool PFHdinlimit
        {
            get { return pfhdinlimit; }
            set
            {
                pfhdinlimit = value;
                OnPropertyChanged("PFHdinlimit");
            }
        }

        public string Testchannel
        {
            get { return testchannel; }
            set
            {
                testchannel = value;
                OnPropertyChanged("Testchannel");
            }
        }

        int typetblISOId;
        [XmlIgnore]
        public int TypetblISOId
        {
            get
            {
                return typetblISOId;
            }
            set
            {
                if (typetblISOId != value)
                {
                    typetblISOId = value;
                }
            }
        }

        int typetblIECId;
        [XmlIgnore]
        public int TypetblIECId
        {
            get
            {
                return typetblIECId;
            }
            set
            {
                if (typetblIECId != value)
                {
                    typetblIECId = value;
                }
            }
        }

        int standard;
        [XmlIgnore]
        public int Standard
        {
            get
            {
                return standard;
            }
            set
            {
                if (standard != value)
                {
                    standard = value;
                }
            }
        }
        /// <summary>
        /// Toggling runs both InvokepropertyChange calls and re-checks the category requirements,
        /// because expert mode relaxes category 2 in mode 1.
        /// </summary>
        public bool IsExpertMode
        {
            get { return isExpertMode; }
            set
            {
                if (isExpertMode != value)
                {
                    isExpertMode = value;
                    InvokepropertyChange(this, false);
                    InvokepropertyChange(this, true);
                    ValidateCatRequirements();
                    OnPropertyChanged("IsExpertMode");
                }
            }
        }
        /// <summary>
        /// Turning it on in expert mode copies T1 into T2, selects scale 0 (the scale ValidateT2
        /// compares directly with T1), and sets the factor to 10, one of the four values
        /// ValidateCCFfactor accepts. Turning it off restores none of these.
        /// </summary>
        public bool EnableSimplePFHd
        {
            get { return enableSimplePFHd; }
            set
            {
                if (enableSimplePFHd != value)
                {
                    enableSimplePFHd = value;
                    if (IsExpertMode && enableSimplePFHd)
                    {
                        T2 = T1;
                        T2Index = 0;
                        CCFfactor = 10;
                    }
                    OnPropertyChanged("EnableSimplePFHd");
                }
            }
        }
        /// <summary>
        /// A change runs InvokepropertyChange. The Category setter switches it off for any category
        /// other than 3 and 4.
        /// </summary>
        public bool ExtendMTTFd
        {
            get
            {
                return extendMTTFd;
            }
            set
            {
                if (extendMTTFd != value)
                {
                    extendMTTFd = value;
                    InvokepropertyChange(this, false);
                    OnPropertyChanged("ExtendMTTFd");
                }
            }
        }

        /// <summary>
        /// Parsed into CCFScore only in ISO mode; in IEC mode the text is stored on its own. Blank
        /// text leaves CCFScore as it was, so clearing code sets CCFScore to 0 as well.
        /// </summary>
        public string CCFstr
        {
            get 
            {
                ccfstr = SCTcommon.ConvertDecimalSeperator(ccfstr);
                return ccfstr; 
            }
            set
            {
                if (!value.Equals(ccfstr))
                {
                    ccfstr = value;
                    if (ISOStandard && !string.IsNullOrEmpty(ccfstr))
                    {
                        CCFScore = Truncate(ccfstr);
                    }
                    OnPropertyChanged("CCFstr");
                }
            }
        }

        /// <summary>
        /// Parsed into CCFfactor in either mode. Blank text leaves the factor unchanged, so
        /// clearing code sets CCFfactor to 0 first.
        /// </summary>
        public string CCFstrIEC
        {
            get 
            {
                ccfstriec = SCTcommon.ConvertDecimalSeperator(ccfstriec);
                return ccfstriec; 
            }
            set
            {
                if (!value.Equals(ccfstriec))
                {
                    ccfstriec = value;
                    if (!string.IsNullOrEmpty(ccfstriec))
                    {
                        CCFfactor = Truncate(ccfstriec);
                    }
                    OnPropertyChanged("CCFstrIEC");
                }
            }
        }

        /// <summary>
        /// Chooses the scale ValidateT2 uses. A change in IEC mode 3 runs InvokepropertyChange, but
        /// T2 is re-validated only when the indexer is asked about T2Index.
        /// </summary>
        public int T2Index
        {
            get
            {
                return t2Index;
            }
            set
            {
                if (value != t2Index)
                {
                    t2Index = value;
                    if (!isostandard && IsoModeType == 3)
                    {
                        InvokepropertyChange(this, false);
                    }
                    OnPropertyChanged("T2Index");
                }
            }
        }

        /// <summary>
        /// Set from ChannelCount; a direct assignment is stored as given.
        /// </summary>
        public int HFT
        {
            get
            {
                return hft;
            }
            set
            {
                hft = value;
            }
        }

        bool requirementvalid;
        public bool Requirementvalid
        {
            get
            {
                return requirementvalid;
            }
            set
            {
                if (requirementvalid != value)
                {
                    requirementvalid = value;
                    OnPropertyChanged("Requirementvalid");
                }
            }
        }

        /// <summary>
        /// True means the chosen level exceeds what the category allows, as computed in the
        /// PerformanceLevel and Category setters.
        /// </summary>
        bool categoryValid = false;
        public bool CategoryValid
        {
            get
            {
                return categoryValid;
            }
            set
            {
                if (categoryValid != value)
                {
                    categoryValid = value;
                    OnPropertyChanged("CategoryValid");
                }
            }
        }

        [XmlIgnore]
        public bool IsValid
        {
            get
            {
                return isvalid;
            }
            set
            {
                isvalid = value;
            }
        }

        public bool IsoCCFEdited
        {
            get { return isoCCFEdited; }
            set { isoCCFEdited = value; }
        }
        public bool IecCCFEdited
        {
            get { return iecCCFEdited; }
            set { iecCCFEdited = value; }
        }
        public bool DCAvgEdited
        {
            get { return dcavgEdited; }
            set { dcavgEdited = value; }
        }
        public bool T1Edited
        {
            get { return t1Edited; }
            set { t1Edited = value; }
        }
        public bool T2Edited
        {
            get { return t2Edited; }
            set { t2Edited = value; }
        }

        /// <summary>
        /// Decides, in Reset and Clearvalues, whether IEC mode 3 starts with one channel or none.
        /// </summary>
        bool libmode;
        public bool Libmode
        {
            get { return libmode; }
            set 
            { 
                libmode = value;
                OnPropertyChanged("Libmode");
            }
        }

        bool _isOutputPartChecked;
        public bool IsOutputPartChecked
        {
            get
            {
                return _isOutputPartChecked;
            }
            set
            {
                if (_isOutputPartChecked != value)
                {
                    _isOutputPartChecked = value;
                    OnPropertyChanged("IsOutputPartChecked");
                }
            }
        }

        public bool T10ProvenInUseData
        {
            get
            {
                return _t10ProvenInUseData;
            }
            set
            {
                if (value != _t10ProvenInUseData)
                {
                    _t10ProvenInUseData = value;
                    OnPropertyChanged("T10ProvenInUseData");
                    ValidateCatRequirements();
                }
            }
        }
        public bool ProvenInUseOrWellTried
        {
            get
            {
                return _provenInUseOrWellTried;
            }
            set
            {
                if (value != _provenInUseOrWellTried)
                {
                    _provenInUseOrWellTried = value;
                    OnPropertyChanged("ProvenInUseOrWellTried");
                    ValidateCatRequirements();
                }
            }
        }

        public bool MTTFdTestChannel10Yrs
        {
            get
            {
                return _mttfdTestChannel10Yrs;
            }
            set
            {
                if (value != _mttfdTestChannel10Yrs)
                {
                    _mttfdTestChannel10Yrs = value;
                    OnPropertyChanged("MTTFdTestChannel10Yrs");
                    ValidateCatRequirements();
                }
            }
        }

        /// <summary>
        /// MemberwiseClone copies the fields shallowly, so the clone shares the channel collection
        /// and other referenced objects with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// Always empty; errors are signalled through the *inlimit flags instead.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Called through IDataErrorInfo with a property name. It runs the matching check so the
        /// corresponding flag is refreshed. Every check returns an empty string, so no message is
        /// produced, and names not listed return null.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                string result = null;
                switch (propertyName)
                {
                    case "MTTFdstr":
                        result = ValidateMTTFd();
                        break;
                    case "DCstrISO":
                        result = ValidateDcAvgISO();
                        break;
                    case "DCstrIEC":
                        result = ValidateDcAvgIEC();
                        break;
                    case "CCFstr":
                        result = ValidateCCF();
                        break;
                    case "CCFstrIEC":
                        result = ValidateCCFfactor();
                        break;
                    // Both the SFF check and the ISO DC check run, because the DC limit depends on
                    // SFF in IEC mode. The DC result is the one returned.
                    case "SFFstr":
                        result = ValidateSFF();
                        result = ValidateDcAvgISO();
                        break;
                    // T1 is checked only in IEC mode. T2 is checked with it, because T2's cap
                    // depends on T1 when T1 is below 20.
                    case "T1str":
                        if (ISOStandard) break;
                        result = ValidateT1();
                        result = ValidateT2();
                        break;
                    // TM is checked only in ISO mode.
                    case "TMstr":
                        if (!ISOStandard) break;
                        result = ValidateTM();
                        break;
                    case "T2str":
                    case "T2Index":
                        result = ValidateT2();
                        break;
                    case "PFHdstr":
                        result = ValidatePFHd();
                        break;
                }
                return result;
            }
        }

        #endregion
        /// <summary>
        /// Clears every input back to its default with SuspendEvents set, then restores the earlier
        /// SuspendEvents value. Order matters: Category is reset first so its cascade runs before
        /// later fields are cleared. Numbers are zeroed before their texts are blanked, and
        /// ChannelCount comes last among the inputs.
        /// </summary>
        public void Reset()
        {
            bool prev = SuspendEvents;
            SuspendEvents = true;

            Category = Category._;
            EffectiveCategory = Category._;
            CCFScore = 0;
            CCFfactor = 0;

            PerformanceLevel = PerformanceLevel._;
            SIL = SILCL._;
            SFF = 0;
            MTTFd = 0;
            UnlimitMTTFd = 0;
            T2 = 0;
            FaultExclusionDescription = string.Empty;

            Basicsafety = false;
            Welltriedcomponents = false;
            Welltriedsafety = false;
            Singlefaulttolerant = false;
            Demandrate = false;
            DemandrateSel = default(EVRIVIK.Utilities.Demandrate);
            T10ProvenInUseData = false;
            MTTFdTestChannel10Yrs = false;
            ProvenInUseOrWellTried = false;
            Diagnosticcheck = false;
            MTTFdTE = false;
            Faultreaction = false;
            Accumulatefault = false;

            CCFtable = String.Empty;
            Manualccf = false;

            DcValue = 0;
            DcValueIEC = 0;
            // Only modes 1 and 2 also relink PFHd and drop the T2 requirement.
            if (IsoModeType == 1 || IsoModeType == 2)
            {
                PFHdlink = true;
                T2Mandatory = false;
            }
            // Fault exclusion is switched on in mode 4 and off in every other mode.
            FaultExclusion = (IsoModeType == 4) ? true : false;
            if (Channels != null)
                Channels.Clear();
            Symmetrization = true;

            // PFHd is zeroed before PFHdstr is blanked, so the blank text is not overwritten
            // afterwards.
            PFHd = 0;
            IECPFHd = 0;
            Testchannel = string.Empty;

            MTTFdstr = string.Empty;
            DCstrISO = string.Empty;
            DCstrIEC = string.Empty;
            SFFstr = String.Empty;
            CCFstr = String.Empty;
            CCFstrIEC = String.Empty;
            SFFstr = String.Empty;

            // T1 and TM start again at 20, matching the field defaults.
            T1str = "20";
            TMstr = "20";
            T1inlimit = true;
            T2str = string.Empty;
            IECPFHdstr = String.Empty;
            PFHdstr = string.Empty;
            IECPFHdstr = string.Empty;

            T2Index = 4;
            // IEC mode 3 outside library mode starts with one channel, and every other case with
            // none. Either count is not 2, so the ChannelCount setter also clears T2 and any IEC
            // factor.
            if (!ISOStandard && IsoModeType == 3 && !Libmode)
                ChannelCount = 1;
            else
                ChannelCount = 0;

            Requirementvalid = true;
            CategoryValid = false;
            IsOutputPartChecked = false;

            SuspendEvents = prev;
        }

        /// <summary>
        /// Performs the same clearing as Reset, with these differences: it also clears IsDefined
        /// and IconFilePath, and it leaves T2Mandatory and Requirementvalid as they are. When isSSE
        /// is true it keeps the channels. It ends with SuspendEvents false rather than the earlier
        /// value, and clears IsOutputPartChecked after that.
        /// </summary>
        public void Clearvalues(bool isSSE = false)
        {
            SuspendEvents = true;

            Category = Category._;
            EffectiveCategory = Category._;
            CCFScore = 0;
            CCFfactor = 0;

            PerformanceLevel = PerformanceLevel._;
            SIL = SILCL._;
            SFF = 0;
            MTTFd = 0;
            UnlimitMTTFd = 0;
            T2 = 0;
            FaultExclusionDescription = string.Empty;

            Basicsafety = false;
            Welltriedcomponents = false;
            Welltriedsafety = false;
            Singlefaulttolerant = false;
            Demandrate = false;
            DemandrateSel = default(EVRIVIK.Utilities.Demandrate);
            T10ProvenInUseData = false;
            MTTFdTestChannel10Yrs = false;
            ProvenInUseOrWellTried = false;
            Diagnosticcheck = false;
            MTTFdTE = false;
            Faultreaction = false;
            Accumulatefault = false;
            CCFtable = String.Empty;
            Manualccf = false;
            IsDefined = false;
            DcValue = 0;
            DcValueIEC = 0;
            if (IsoModeType == 1 || IsoModeType == 2)
            {
                PFHdlink = true;
            }
            FaultExclusion = (IsoModeType == 4) ? true : false;
            if(!isSSE && Channels != null)
                Channels.Clear();
            Symmetrization = true;

            PFHd = 0;
            IECPFHd = 0;
            Testchannel = string.Empty;

            MTTFdstr = string.Empty;
            DCstrISO = string.Empty;
            DCstrIEC = string.Empty;
            SFFstr = String.Empty;
            CCFstr = String.Empty;
            CCFstrIEC = String.Empty;
            SFFstr = String.Empty;

            T1str = "20";
            TMstr = "20";
            T1inlimit = true;
            T2str = string.Empty;
            IECPFHdstr = String.Empty;
            PFHdstr = string.Empty;
            IECPFHdstr = string.Empty;

            T2Index = 4;
            IconFilePath = string.Empty;

            if (!ISOStandard && IsoModeType == 3 && !Libmode)
                ChannelCount = 1;
            else
                ChannelCount = 0;

            CategoryValid = false;
            SuspendEvents = false;
            IsOutputPartChecked = false;
        }
        /// <summary>
        /// A change re-runs ValidateCatRequirements, whose rules read the Demandrate flag rather
        /// than this selection.
        /// </summary>
        Demandrate _demandratesel;
        public Demandrate DemandrateSel
        {
            get { return _demandratesel; }
            set
            {
                if (value != _demandratesel)
                {
                    _demandratesel = value;
                    OnPropertyChanged("DemandrateSel");
                    ValidateCatRequirements();
                }
            }
        }

        /// <summary>
        /// chnlcnt is a 1-based channel number: 1 adds to the first channel, 2 to the second, and
        /// any other number adds nothing. The channels field must exist and hold that many
        /// channels, or the indexing throws. OwningContainer is notified afterwards in every case.
        /// </summary>
        public void AddElement(Element objele, int chnlcnt)
        {
            switch (chnlcnt)
            {
                case 1:
                    if (channels[0] != null)
                        Channels[0].AddElement(objele);
                    break;
                case 2:
                    if (channels[1] != null)
                        Channels[1].AddElement(objele);
                    break;
            }
            
            InvokepropertyChange(OwningContainer, false);
        }

        /// <summary>
        /// Chooses the channel the same way as AddElement and passes inlib through. The container
        /// notice is skipped when there is no owner.
        /// </summary>
        public void UpdateElement(Element objele, int chnlcnt, bool inlib = false)
        {
            switch (chnlcnt)
            {
                case 1:
                    if (Channels[0] != null)
                        Channels[0].UpdateElement(objele, inlib);
                    break;
                case 2:
                    if (Channels[1] != null)
                        Channels[1].UpdateElement(objele, inlib);
                    break;
            }
            if (OwningContainer != null)
            {
                InvokepropertyChange(OwningContainer, false);
            }
        }

        /// <summary>
        /// Plain stored flag; it is not derived from the channels or their elements.
        /// </summary>
        public bool Haselements
        {
            get;set;
        }
    }

}
