/*
 * Holds the reliability inputs of one element and keeps linked values consistent while they are
 * edited. Each number has a text mirror: text setters parse the text and pass it to the numeric
 * setter, which derives partner values through the RDF percentage (derived = base * RDF / 100) and
 * writes its own text back. Mode and IsoStandard steer the links: B10 with B10d, MTTF with MTTFd,
 * Lambda with LambdaD, and MTTFd with LambdaD through 1 / (8760 * value). Reset restores defaults
 * under SuspendEvents and runs on each Mode change after the first. The error indexer and
 * ValidateNop only set InLimit flags.
 */
using System;
using System.ComponentModel;
using EVRIVIK.Utilities;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace EVRIVIK.Model
{
    /// <summary>
    /// For XmlSerializer, the numeric properties carry XmlIgnore while their text mirrors stay
    /// public and writable, so a saved element is restored through the text setters, which parse
    /// each string and rebuild the number and its derived partners.
    /// </summary>
    public class Element : PropertyBase, INotifyPropertyChanged, IDataErrorInfo,ICloneable
    {

        #region declaration


        private int dbid;
       
        /// <summary>
        /// Holds an ApplicableStandard value as an int; a change through Mode resets the element,
        /// except for the first change, which is tracked by firsttimeopen.
        /// </summary>
        private int mode;
        /// <summary>
        /// Percentage between each derived value and its base: RDF 50 makes B10 half of B10d, MTTF
        /// half of MTTFd and LambdaD half of Lambda. The default of 100 makes both sides equal.
        /// </summary>
        private float rdf = 100;
        private ItemID id;
        private float dc;
        private bool faultExclusion;
        private string name = Localization.defaultSSEname;
        private string faultExclusionDescription = string.Empty;
        private bool fromLib = true;
        private string dcDescription = string.Empty;
        private float b10;
        private float b10d;
        private bool hasName = true;
        private string description = string.Empty;
        private float days;
        private float hours;
        private float nop;
        private bool isoStandard = true;
        private double t10d;
        private float lambda = 0;
        private float lambdaD = 0;
        private float mttf = 0.0f;
        private float mttfd = 0;
        private double opsperyr = 0;
        private float year = 0;
        /// <summary>
        /// dcMin and dcMax bound the DCStr check in the indexer; DcRange narrows them, and an empty
        /// range or manual DC restores 0..99.
        /// </summary>
        private double dcMax = 99;
        private string usecase;   
        
        /// <summary>
        /// Text mirrors of the numeric fields. Their getters pass the stored text through
        /// SCTcommon.ConvertDecimalSeperator and save the result back. Most setters parse new text
        /// only when it differs from the stored text, and several use a repeated assignment to fill
        /// a blank partner text.
        /// </summary>
        private string rdfStr = "100";
        private string dcStr = "0";
        private string dcRange = string.Empty;
        private string b10Str = string.Empty;
        private string b10dStr = string.Empty;
        private string mttfStr = string.Empty;
        private string mttfdStr = string.Empty;
        private string daysStr = string.Empty;
        private string hoursStr = string.Empty;
        private string yearsStr = string.Empty;
        private string lambdaStr = string.Empty;
        private string lambdaDStr = string.Empty;
        private string nopstr = string.Empty;
		private System.Version versionNo;
        
        /// <summary>
        /// Validation flags; each one changes only through its property, which raises
        /// PropertyChanged just when the value flips.
        /// </summary>
        private bool rdfInLimit;
        private bool mttfInLimit;
        private bool dcInLimit;
        private bool b10InLimit;
        private bool b10dInLimit;
        private bool lambdaInLimit;
        private bool lambdadInLimit;
        private bool daysInLimit;
        private bool hoursInLimit;
        private bool yearsInLimit;
        private bool nopInLimit;
        private int index;
        private int dcSelected;
        
        /// <summary>
        /// Starts at 4 with intervalMax 20. Reset selects TimeUnit.Year and afterwards forces
        /// intervalMin 0 and intervalMax 20 again.
        /// </summary>
        private int intervalUnit = 4;
        private float intervalMax = 20;
        private double dcMin = 0;

        private int operationsUnit;
        private float intervalMin;
        private bool intervalInLimit;
        private string libdispalyname = string.Empty;

        private string t1str="20";
        private string t10dstr=string.Empty;
        private float t1=20;
        
        private string usecaseName = string.Empty;
        private bool manualNop;
        private Collection<Attachments> iecattachmentsList;
        private ObservableCollection<URLs> iecurllist; 
        private bool onlyelement;
        private bool dcEdited;
        private bool issse;
        /// <summary>
        /// True until Mode first receives a different value, so that first assignment skips Reset.
        /// </summary>
        private bool firsttimeopen=true;
        private string iecname=string.Empty;
        private string iecdesc=string.Empty;
        
        /// <summary>
        /// Set by DCSelected to whether its last assignment changed the value; DcRange reads it to
        /// decide whether DCStr moves to the range minimum, and ManualDC can force it true.
        /// </summary>
        private bool dcchanged;
        private string sseId = string.Empty;
        private bool dcEditable = true;
        private bool manualDC = true;
        #endregion

        #region properties
        /// <summary>
        /// Type marks the item as an Element, and SFFstr starts at "0", the same value Reset
        /// restores.
        /// </summary>
        public Element()
        {
            Type = Utilities.Type.Element;
            SFFstr = "0";
        }

        [XmlIgnore]
        public int Dbid
        {
            get { return dbid; }
            set { dbid = value; }
        }

        [XmlIgnore]
        public string LibDisplayname
        {
            get
            {
                return libdispalyname;
            }
            set { libdispalyname = value; OnPropertyChanged("LibDisplayname"); }
        }

        /// <summary>
        /// Assigning the same value does nothing, not even clearing firsttimeopen. The first
        /// different value is only stored; every later change calls Reset, which restores the
        /// default reliability values and texts.
        /// </summary>
        public int Mode
        {
            get
            {
                return mode;
            }
            set
            {
                if (mode != value)
                {
                    mode = value;
                    if (!firsttimeopen)
                    {
                        Reset();
                    }
                    firsttimeopen = false;
                }
            }
        }

        #region Common Properties

        [XmlIgnore]
        public ItemID ID
        {
            get { return id; }
            // Rebuilds sseId by joining the four ID parts as invariant digits with no separator,
            // e.g. parts 1, 2, 3 and 12 give "12312". Notifies RunningID and DisplayName because
            // both are computed from id.
            set 
            { 
                id = value;
                sseId = id.SFID.ToString(CultureInfo.InvariantCulture) + id.SSID.ToString(CultureInfo.InvariantCulture)+ 
                    id.CHID.ToString(CultureInfo.InvariantCulture) + id.SSEID.ToString(CultureInfo.InvariantCulture);
                OnPropertyChanged("RunningID");
                OnPropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// Setting SSEId does not touch id, so it matches the ID parts only after ID has been set.
        /// </summary>
        public string SSEId
        {
            get { return sseId; }
            set { sseId = value; }
        }
        public string RunningID
        {
            get
            {
                return id.ConvertToString();
                
            }
        }
        
        /// <summary>
        /// Recomputes the side of the linked pair that the current Mode uses, keeping derived =
        /// base * RDF / 100. It always raises RDF, calls InvokepropertyChange and pushes the value
        /// into RDFStr; while SuspendEvents is true, only those final three steps run.
        /// </summary>
        [XmlIgnore]
        public float RDF
        {
            get
            {
                return rdf;
            }
            set
            {
                rdf = value;
                if (!SuspendEvents)
                {
                    if (Mode == (int)ApplicableStandard.IEC_SIL)
                    {
                        // SIL: with only B10d entered, B10 is derived, e.g. B10d 20000 and RDF 50
                        // give B10 10000; RDF 0 yields 0 instead of a division.
                        if (string.IsNullOrEmpty(B10Str) && !string.IsNullOrEmpty(B10dStr))
                        {
                            b10 = rdf != 0 ? (float)(B10d * (rdf / 100.0f)) : 0;
                            b10Str = b10.ToString(CultureInfo.CurrentCulture);
                            OnPropertyChanged("B10Str");
                        }
                        else if (!string.IsNullOrEmpty(B10Str) && string.IsNullOrEmpty(B10dStr))
                        {
                            // With B10 entered, B10d is derived from it whether or not B10d text
                            // exists, e.g. B10 10000 and RDF 50 give B10d 20000. Writing the
                            // fields directly skips the B10 and B10d setters and their RDF
                            // derivation.
                            b10d = rdf != 0 ? ((float)(B10 / (rdf / 100.0f))) : 0;
                            b10dStr = b10d.ToString(CultureInfo.CurrentCulture);
                            OnPropertyChanged("B10dStr");
                        }
                        else if (!string.IsNullOrEmpty(B10Str) && !string.IsNullOrEmpty(B10dStr))
                        {
                            b10d = rdf != 0 ? ((float)(B10 / (rdf / 100.0f))) : 0;
                            b10dStr = b10d.ToString(CultureInfo.CurrentCulture);
                            OnPropertyChanged("B10dStr");
                        }
                        else
                        {
                            // Neither B10 text is present, so both values and both texts are
                            // cleared through the properties.
                            B10 = 0;
                            B10d = 0;
                            B10Str = string.Empty;
                            B10dStr = string.Empty;
                            
                        }
                    }
                    else if (Mode == (int)ApplicableStandard.IEC_PL)
                    {
                        // PL uses the MTTF pair when IsoStandard is true and the Lambda pair
                        // otherwise.
                        if (IsoStandard)
                        {
                            if (string.IsNullOrEmpty(MTTFStr) && !string.IsNullOrEmpty(MTTFdStr))
                            {
                                // MTTF = MTTFd * RDF / 100, e.g. MTTFd 100 and RDF 50 give MTTF
                                // 50. Each branch then refreshes LambdaD as 1 / (8760 * MTTFd);
                                // MTTFd 100 gives about 1.14e-6.
                                mttf = rdf != 0 ? (float)(MTTFd * (rdf / 100.0f)) : 0;
                                mttfStr = mttf.ToString(CultureInfo.CurrentCulture);
                                OnPropertyChanged("MTTFStr");
                                LambdaD = (float)(1 / (8760 * mttfd));
                            }
                            else if (!string.IsNullOrEmpty(MTTFStr) && string.IsNullOrEmpty(MTTFdStr))
                            {
                                // When MTTF text exists, MTTFd = MTTF / (RDF / 100) takes priority
                                // over any MTTFd text, e.g. MTTF 50 and RDF 50 give MTTFd 100.
                                mttfd = rdf != 0 ? ((float)(MTTF / (rdf / 100.0f))) : 0;
                                mttfdStr = mttfd.ToString(CultureInfo.CurrentCulture);
                                OnPropertyChanged("MTTFdStr");
                                LambdaD = (float)(1 / (8760 * mttfd));
                            }
                            else if (!string.IsNullOrEmpty(MTTFStr) && !string.IsNullOrEmpty(MTTFdStr))
                            {
                                mttfd = rdf != 0 ? ((float)(MTTF / (rdf / 100.0f))) : 0;
                                mttfdStr = mttfd.ToString(CultureInfo.CurrentCulture);
                                OnPropertyChanged("MTTFdStr");
                                LambdaD = (float)(1 / (8760 * mttfd));
                            }
                            else
                            {
                                // Neither text is present; the MTTF and MTTFd setters blank their
                                // own texts once the values are 0.
                                MTTFd = 0;
                                MTTF = 0;
                                MTTFStr = string.Empty;
                                MTTFdStr = string.Empty;
                            }
                        }
                        else
                        {
                            // Non-ISO: Lambda is the base and LambdaD the derived side. With only
                            // LambdaD entered, Lambda = LambdaD / (RDF / 100), e.g. LambdaD 1e-7
                            // and RDF 50 give 2e-7, and MTTFd then follows 1 / (8760 * LambdaD).
                            if (string.IsNullOrEmpty(LambdaStr) && !string.IsNullOrEmpty(LambdaDStr))
                            {
                                lambda = rdf != 0 ? (float)(LambdaD / (rdf / 100.0f)) : 0;
                                lambdaStr = lambda.ToString(CultureInfo.CurrentCulture);
                                OnPropertyChanged("LambdaStr");
                                MTTFd = (float)(1 / (8760 * LambdaD));
                            }
                            else if (!string.IsNullOrEmpty(LambdaStr) && string.IsNullOrEmpty(LambdaDStr))
                            {
                                // With Lambda text present, LambdaD = Lambda * RDF / 100 takes
                                // priority, e.g. Lambda 2e-7 and RDF 50 give 1e-7. Assigning MTTFd
                                // through its property lets that setter run its own derivations.
                                lambdaD = rdf != 0 ? (float)(Lambda * (rdf / 100.0f)) : 0;
                                lambdaDStr = lambdaD.ToString(CultureInfo.CurrentCulture);
                                OnPropertyChanged("LambdaDStr");
                                MTTFd = (float)(1 / (8760 * lambdaD));
                            }
                            else if (!string.IsNullOrEmpty(LambdaStr) && !string.IsNullOrEmpty(LambdaDStr))
                            {
                                lambdaD = rdf != 0 ? (float)(Lambda * (rdf / 100.0f)) : 0;
                                lambdaDStr = lambdaD.ToString(CultureInfo.CurrentCulture);
                                OnPropertyChanged("LambdaDStr");
                                MTTFd = (float)(1 / (8760 * lambdaD));
                            }
                            else
                            {
                                // Neither Lambda text is present, so both values and texts are
                                // cleared through the properties.
                                LambdaD = 0;
                                Lambda = 0;
                                LambdaDStr = string.Empty;
                                LambdaStr = string.Empty;
                            }
                        }
                    }
                }
                // These steps run even under SuspendEvents. RDFStr calls back into RDF only when
                // its text differs from the new one.
                OnPropertyChanged("RDF");
                InvokepropertyChange(this, false);
                RDFStr = rdf.ToString(CultureInfo.CurrentCulture);
            }
        }

        [XmlIgnore]
        public float DcValue
        {
            get
            {
                return dc;
            }
            // The text and the DCStr notification are refreshed even for an unchanged value.
            // Writing dcStr directly replaces typed text with the formatted value without
            // re-entering the DCStr setter.
            set
            {
                if (dc != value)
                {
                    dc = value;
                    OnPropertyChanged("DcValue");
                    
                }
                dcStr = dc.ToString(CultureInfo.CurrentCulture);
                OnPropertyChanged("DCStr");
                InvokepropertyChange(this, false);
            }
        }

        public string DcRange
        {
            get { return dcRange; }
            // Parses the range text, then sets dcMin, dcMax and DCEditable; a branch that uses
            // DCUIEdit sets it back to false. There is no equality check, so assigning the same
            // text runs the whole setter again.
            set
            {
                dcRange = value;
                OnPropertyChanged("DcRange");
               
                if (!string.IsNullOrEmpty(dcRange))
                {
                    // The local dc hides the field dc, so inside this block dc is the parsed
                    // integer, not DcValue.
                    int dc;
                    // Only the part before the first % is used, e.g. "90%" yields "90" and
                    // "60..90%" yields "60..90".
                    string[] listOfDC = dcRange.Split(new char[] { '%' }, StringSplitOptions.RemoveEmptyEntries);
                    // A single integer fixes DC: "90%" sets dcMin and dcMax to 90 and makes DC not
                    // editable. A UI edit writes 90 into DCStr; otherwise DCStr is notified and
                    // only overwritten when dcInLimit is false.
                    if ((int.TryParse(listOfDC[0], out dc)))
                    {
                        dcMin=dc;
                        dcMax=dc;
                        if (DCUIEdit)
                        {
                            DCStr = dc.ToString(CultureInfo.CurrentCulture);
                            DCUIEdit = false;
                        }
                        else
                        {
                            OnPropertyChanged("DCStr");
                            if (!dcInLimit)
                                DCStr = dc.ToString(CultureInfo.CurrentCulture);
                        }
                        DCEditable = false;
                       
                    }
                    else
                    {
                        // Otherwise the text is expected in min..max form with integer ends parsed
                        // invariantly, e.g. "60..90" sets dcMin 60 and dcMax 90. On a UI edit
                        // DCStr moves to the minimum only when DCSelected last changed, so
                        // re-applying the same selection keeps the entered value.
                        string[] dcArr = listOfDC[0].Split(new string[] { ".." }, StringSplitOptions.RemoveEmptyEntries);
                        int minVal = int.Parse(dcArr[0], CultureInfo.InvariantCulture);
                        int maxVal = int.Parse(dcArr[1], CultureInfo.InvariantCulture);
                        dcMin=minVal;
                        dcMax=maxVal;
                        if(DCUIEdit)
                        {
                            if(dcchanged)
                                DCStr = minVal.ToString(CultureInfo.CurrentCulture);
                            DCUIEdit = false;
                        }
                        else
                        OnPropertyChanged("DCStr");
                        DCEditable = true;
                        
                    }
                   
                }
                else
                {
                    // No range: the full 0..99 span applies and DC is editable; a UI edit blanks
                    // DCStr.
                    dcMin = 0;
                    dcMax = 99;
                    if (DCUIEdit)
                    {
                        DCStr = string.Empty;
                        DCUIEdit = false;
                    }
                    DCEditable = true;
                }

            }
        }
        
        public bool FaultExclusion
        {
            get { return faultExclusion; }
            // Turning it on sets MTTFd to float.MaxValue. Outside IEC_Mgmt mode and SuspendEvents,
            // the MTTFd setter then also derives LambdaD (ISO) and MTTF or RDF. Turning it off
            // leaves MTTFd as it is.
            set
            {
                faultExclusion = value;
                if (faultExclusion)
                {
                    MTTFd = float.MaxValue;
                }
                OnPropertyChanged("FaultExclusion");
            }
        }

        
        [XmlIgnore]
        public float B10
        {
            get { return b10; }
            // When RDF text is blank but B10d exists, RDF is derived instead, e.g. B10 5000 and
            // B10d 10000 give RDF 50. Otherwise, with a nonzero RDF, B10d = B10 / (RDF / 100).
            // Neither branch is limited to SIL mode.
            set
            {
                if (b10 != value)
                {
                    b10 = value;
                    if (string.IsNullOrEmpty(RDFStr) && !string.IsNullOrEmpty(B10dStr))
                    {
                        rdf = ((float)((b10 / B10d) * 100));
                        rdfStr = rdf.ToString(CultureInfo.CurrentCulture);
                        OnPropertyChanged("RDFStr");
                    }
                    else if (RDF != 0)
                    {
                        b10d = (float)(b10 / (RDF / 100.0f));
                        b10dStr = b10d.ToString(CultureInfo.CurrentCulture);
                        OnPropertyChanged("B10dStr");
                        
                    }
                        // Writing b10Str directly, not B10Str, keeps that setter from parsing the
                        // text back into B10.
                        b10Str = B10.ToString(CultureInfo.CurrentCulture);
                        OnPropertyChanged("B10Str");
                        InvokepropertyChange(this, false);
                    
                   
                }
                else
                {
                    // Unchanged value: only the text is refreshed to the current-culture form of
                    // B10.
                    b10Str = B10.ToString(CultureInfo.CurrentCulture);
                    OnPropertyChanged("B10Str");
                }
            }
        }

        [XmlIgnore]
        public float B10d
        {
            get { return b10d; }
            // Changing B10d derives RDF when the RDF text is blank and B10 exists (B10 5000 and
            // B10d 10000 give 50; B10d 0 skips it). Otherwise B10 = B10d * RDF / 100, with 0 when
            // RDF is 0.
            set
            {
                if (b10d != value)
                {
                    b10d = value;
                    InvokepropertyChange(this, false);
                    OnPropertyChanged("B10d");
                    if (string.IsNullOrEmpty(RDFStr) && !string.IsNullOrEmpty(B10Str))
                    {
                        if (b10d != 0)
                        {
                            rdf = (float)(B10 / b10d) * 100;
                            rdfStr = rdf.ToString(CultureInfo.CurrentCulture);
                            OnPropertyChanged("RDFStr");
                        }
                    }
                    else
                    {
                        b10 = RDF != 0 ? (float)(b10d * (RDF / 100.0f)) : 0;
                        b10Str = b10.ToString(CultureInfo.CurrentCulture);
                        OnPropertyChanged("B10Str");
                    }
                    InvokepropertyChange(this, false);
                }

                // Runs even for an unchanged value. If the formatted text differs from the stored
                // text, the B10dStr setter truncates it and assigns B10d again, which then takes
                // the unchanged path.
                B10dStr = b10d.ToString(CultureInfo.CurrentCulture);
            }
        }

        [XmlIgnore]
        public float Days
        {
            get { return days; }
            // A negative value means not entered: DaysStr stores -1 for blank text, and this
            // setter turns a negative value back into blank text. Hours and Year follow the same
            // rule.
            set
            {
                if (days != value)
                {
                    days = value;
                    InvokepropertyChange(this, false);
                }
                if (Days < 0)
                    DaysStr = string.Empty;
                else
                    DaysStr = Days.ToString(CultureInfo.CurrentCulture);
            }
        }

        [XmlIgnore]
        public float Hours
        {
            get { return hours; }
            set
            {
                if (hours != value)
                {
                    hours = value;
                    InvokepropertyChange(this, false);
                }
                if (Hours < 0)
                    HoursStr = string.Empty;
                else
                    HoursStr = Hours.ToString(CultureInfo.CurrentCulture);

            }
        }

        [XmlIgnore]
        public float Nop
        {
            get { return nop; }
            // InvokepropertyChange runs only for a manual count, so a count written from Opsperyr
            // through NOPstr does not raise it. ValidateNop rechecks the range for the current
            // OperationsUnit.
            set
            {
                if (nop != value)
                {
                    nop = value;
                    if (ManualNop)
                    {
                        InvokepropertyChange(this, false);
                    }

                    NOPstr = nop.ToString(CultureInfo.CurrentCulture);
                    ValidateNop();
                }
                else
                    NOPstr = nop.ToString(CultureInfo.CurrentCulture);
            }
        }

        [XmlIgnore]
        public double T10d
        {
            get { return t10d; }
            // Only a changed value updates T10dstr, formatted with at most two decimals in the
            // current culture, e.g. 12.3456 becomes "12.35".
            set
            {
                if (t10d != value)
                {
                    t10d = value;
                    OnPropertyChanged("T10d");
                    T10dstr = t10d.ToString("0.##", CultureInfo.CurrentCulture);
                }
            }
        }

        [XmlIgnore]
        public float T1
        {
            get { return t1; }
            set
            {
                if (value != t1)
                {
                    t1 = value;
                    OnPropertyChanged("T1");
                }
                T1str = t1.ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// New text is truncated into T1, and T1 writes T1str back, which stops here once the text
        /// matches. ValidateT1 checks 0 &lt; T1 &lt;= 100.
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
                    T1 = Truncate(t1str);


                }
            }
        }

        public string T10dstr
        {
            get
            {
                t10dstr = SCTcommon.ConvertDecimalSeperator(t10dstr);

                return t10dstr;
            }
            set
            {
                if (!t10dstr.Equals(value))
                {
                    t10dstr = value;
                    OnPropertyChanged("T10dstr");

                    float val;
                    // Parsed with the current culture; text that does not parse sets T10d to 0
                    // while the text itself is kept.
                    bool success = float.TryParse(t10dstr, out val);
                    if (success)
                        T10d = val;
                    else
                        T10d = 0;
                }
            }
        }

        [XmlIgnore]
        public float Lambda
        {
            get { return lambda; }
            // Lambda links to RDF only in PL mode: with blank RDF text and LambdaD present, RDF =
            // LambdaD / Lambda * 100 (LambdaD 1e-7 and Lambda 2e-7 give 50); otherwise LambdaD =
            // RDF / 100 * Lambda. Outside ISO, MTTFd is recomputed from LambdaD in any mode.
            set
            {
                if (lambda != value)
                {
                    lambda = value;

                    if (mode == (int)ApplicableStandard.IEC_PL)
                    {
                        if (string.IsNullOrEmpty(RDFStr) && !string.IsNullOrEmpty(LambdaDStr))
                        {
                            rdf = ((float)(lambdaD / this.Lambda)) * 100;
                            rdfStr = rdf.ToString(CultureInfo.CurrentCulture);
                            OnPropertyChanged("RDFStr");
                        }
                        else if (!string.IsNullOrEmpty(RDFStr))
                        {
                            lambdaD = ((float)(((RDF / 100) * lambda)));
                            lambdaDStr = lambdaD.ToString(CultureInfo.CurrentCulture);
                            OnPropertyChanged("LambdaDStr");
                        }
                    }
                    if (!IsoStandard)
                        MTTFd = (float)(1 / (8760 * (lambdaD)));


                    // Goes through LambdaStr, whose setter re-parses only when the text differs.
                    LambdaStr = lambda.ToString(CultureInfo.CurrentCulture);

                }
                else
                {
                    // Unchanged value: the assignment still fills a blank LambdaD text when the
                    // Lambda and RDF texts exist.
                    if (string.IsNullOrEmpty(LambdaDStr) && !string.IsNullOrEmpty(LambdaStr) && !string.IsNullOrEmpty(RDFStr))
                        LambdaDStr = LambdaD.ToString(CultureInfo.CurrentCulture);
                }
            }
        }

        [XmlIgnore]
        public float LambdaD
        {
            get { return lambdaD; }
            // In IEC_Mgmt mode LambdaD is forced back to 0, though the text and
            // InvokepropertyChange are still updated. Otherwise, unless events are suspended,
            // MTTFd follows LambdaD outside ISO, and the partner value is derived according to the
            // mode.
            set
            {
                if (lambdaD != value)
                {
                    lambdaD = value;
                    if (Mode == (int)ApplicableStandard.IEC_Mgmt)
                    {
                        lambdaD = 0;
                        
                    }
                    else if (!SuspendEvents)
                    {
                        
                        if (!IsoStandard)
                            MTTFd = (float)(1 / (8760 * (lambdaD)));

                        // PL: blank RDF text with Lambda present gives RDF = LambdaD / Lambda *
                        // 100; with RDF text, Lambda = LambdaD / (RDF / 100), e.g. LambdaD 1e-7
                        // and RDF 50 give 2e-7. SIL derives Lambda the same way, but only when RDF
                        // is nonzero.
                        if (mode == (int)ApplicableStandard.IEC_PL)
                        {
                            if (string.IsNullOrEmpty(RDFStr) && !string.IsNullOrEmpty(LambdaStr))
                            {
                                rdf = ((float)(lambdaD / Lambda)) * 100;
                                rdfStr = rdf.ToString(CultureInfo.CurrentCulture);
                                OnPropertyChanged("RDFStr");
                            }
                            else if (!string.IsNullOrEmpty(RDFStr))
                            {
                                lambda = ((float)((lambdaD) / (RDF / 100)));
                                lambdaStr = lambda.ToString(CultureInfo.CurrentCulture);
                                OnPropertyChanged("LambdaStr");
                            }
                        }
                        else if (mode == (int)ApplicableStandard.IEC_SIL)
                        {
                            if (RDF != 0)
                            {
                                lambda = ((float)((lambdaD) / (RDF / 100)));
                                lambdaStr = lambda.ToString(CultureInfo.CurrentCulture);
                                OnPropertyChanged("LambdaStr");
                            }
                        }
                    }

                    LambdaDStr = lambdaD.ToString(CultureInfo.CurrentCulture);
                    InvokepropertyChange(this, false);
                }
                else
                {
                    // Unchanged value: fills a blank Lambda text from the stored Lambda when the
                    // LambdaD and RDF texts exist.
                    if (!string.IsNullOrEmpty(LambdaDStr) && string.IsNullOrEmpty(LambdaStr) && !string.IsNullOrEmpty(RDFStr))
                        LambdaStr = Lambda.ToString(CultureInfo.CurrentCulture);
                }
            }
        }

        [XmlIgnore]
        public float MTTF
        {
            get { return mttf; }
            // Mode 1 links MTTF to RDF: blank RDF text with MTTFd present gives RDF = MTTF / MTTFd
            // * 100 (MTTF 50 and MTTFd 100 give 50); otherwise MTTFd = MTTF / (RDF / 100), or 0
            // when RDF is 0.
            set
            {
                if (mttf != value)
                {
                    mttf = value;

                    if (Mode == 1 && !SuspendEvents)
                    {
                        if (string.IsNullOrEmpty(RDFStr) && !string.IsNullOrEmpty(MTTFdStr))
                        {
                            rdf = (mttf / MTTFd) * 100;
                            rdfStr = rdf.ToString(CultureInfo.CurrentCulture);
                            OnPropertyChanged("RDFStr");

                        }
                        else if (!string.IsNullOrEmpty(RDFStr))
                        {
                            mttfd = RDF != 0 ? ((float)(this.MTTF / (RDF / 100))) : 0;
                            mttfdStr = mttfd.ToString(CultureInfo.InvariantCulture);
                            OnPropertyChanged("MTTFdStr");
                        }
                    }
                    // In the ISO variant LambdaD follows MTTFd, even when only MTTF
                    // changed.
                    if (IsoStandard && !SuspendEvents)
                        LambdaD = ((float)(1 / (8760 * mttfd)));

                    OnPropertyChanged("MTTF");
                }
                // A zero MTTF shows as blank text rather than "0"; MTTFd below follows the same
                // rule.
                if (mttf == 0)
                    MTTFStr = string.Empty;
                else
                    MTTFStr = mttf.ToString(CultureInfo.CurrentCulture);
            }
        }

        [XmlIgnore]
        public float MTTFd
        {
            get { return mttfd; }
            // Outside IEC_Mgmt and unless suspended, ISO first refreshes LambdaD = 1 / (8760 *
            // MTTFd). Then blank RDF text with MTTF present yields RDF = MTTF / MTTFd * 100;
            // otherwise MTTF = MTTFd * RDF / 100, e.g. MTTFd 100 and RDF 80 give MTTF 80. This RDF
            // link is not tied to Mode.
            set
            {
                if (value != mttfd)
                {
                    mttfd = value;

                    if (mode != (int)ApplicableStandard.IEC_Mgmt && !SuspendEvents)
                    {
                        if (IsoStandard)
                            LambdaD = ((float)(1 / (8760 * mttfd)));


                        if (string.IsNullOrEmpty(RDFStr) && !string.IsNullOrEmpty(MTTFStr))
                        {
                            rdf = (mttf / mttfd) * 100;
                            rdfStr = rdf.ToString(CultureInfo.CurrentCulture);
                            OnPropertyChanged("RDFStr");
                        }
                        else if (!string.IsNullOrEmpty(RDFStr))
                        {
                            mttf = (mttfd * (RDF / 100));
                            mttfStr = mttf.ToString(CultureInfo.CurrentCulture);
                            OnPropertyChanged("MTTFStr");
                        }
                    }
                }
                if (mttfd == 0)
                    MTTFdStr = string.Empty;
                else
                    MTTFdStr = mttfd.ToString(CultureInfo.CurrentCulture);
            }
        }

        public double Opsperyr
        {
            get { return opsperyr; }
            // A new rate clears YearsStr, whose setter sets Year to -1 if the text was not already
            // blank. Unless the count is manual, the rate becomes NOPstr, which truncates it into
            // Nop and validates it.
            set
            {
                if (opsperyr != value)
                {
                    opsperyr = value;
                    YearsStr = string.Empty;
                    InvokepropertyChange(this, false);
                    if (!ManualNop)
                        NOPstr = opsperyr.ToString(CultureInfo.CurrentCulture);
                }
            }
        }


        [XmlIgnore]
        public float Year
        {
            get { return year; }
            set
            {
                // A changed year refreshes the interval limits and IntervalInLimit. An unchanged
                // year still raises InvokepropertyChange when Nop is 0. Negative values, such as
                // the -1 stored for a blank YearsStr, display as blank.
                if (year != value)
                {
                    year = value;
                    InvokepropertyChange(this, false);
                    UpdateIntervalLimits();
                }
                else if (nop == 0)
                    InvokepropertyChange(this, false);

                if (year < 0)
                    YearsStr = string.Empty;
                else
                    YearsStr = year.ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Built on each read from RunningID and Name, joined by one space.
        /// </summary>
        public string DisplayName
        {
            get { return RunningID + " " + Name; }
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

        public bool FromLib
        {
            get { return fromLib; }
            set
            {
                fromLib = value;
            }
        }

		public Version VersionNo
		{
		  get { return versionNo; }
		  set { versionNo = value; }
		}

        #endregion

        #region Validation Properties

        /// <summary>
        /// Set by the indexer after RDFStr validation; like the other InLimit properties, it raises
        /// PropertyChanged only on an actual change.
        /// </summary>
        public bool RDFInLimit
        {
            get { return rdfInLimit; }
            set
            {
                if (rdfInLimit != value)
                {
                    rdfInLimit = value;
                    OnPropertyChanged("RDFInLimit");
                }
            }
        }

        public bool DCInLimit
        {
            get { return dcInLimit; }
            set
            {
                if (dcInLimit != value)
                {
                    dcInLimit = value;
                    OnPropertyChanged("DCInLimit");
                }
            }
        }

        public bool MTTFInLimit
        {
            get { return mttfInLimit; }
            set
            {
                if (mttfInLimit != value)
                {
                    mttfInLimit = value;
                    OnPropertyChanged("MTTFInLimit");
                }
            }
        }

        public bool B10InLimit
        {
            get { return b10InLimit; }
            set
            {
                if (b10InLimit != value)
                {
                    b10InLimit = value;
                    OnPropertyChanged("B10InLimit");
                }
            }
        }

        public bool B10dInLimit
        {
            get { return b10dInLimit; }
            set
            {
                if (b10dInLimit != value)
                {
                    b10dInLimit = value;
                    OnPropertyChanged("B10dInLimit");
                }
            }
        }

        public bool LambdaInLimit
        {
            get { return lambdaInLimit; }
            set
            {
                if (lambdaInLimit != value)
                {
                    lambdaInLimit = value;
                    OnPropertyChanged("LambdaInLimit");
                }
            }
        }

        public bool LambdadInLimit
        {
            get { return lambdadInLimit; }
            set
            {
                if (lambdadInLimit != value)
                {
                    lambdadInLimit = value;
                    OnPropertyChanged("LambdadInLimit");
                }
            }
        }

        public bool DaysInLimit
        {
            get { return daysInLimit; }
            set
            {
                if (daysInLimit != value)
                {
                    daysInLimit = value;
                    OnPropertyChanged("DaysInLimit");
                }
            }
        }

        public bool HoursInLimit
        {
            get { return hoursInLimit; }
            set
            {
                if (hoursInLimit != value)
                {
                    hoursInLimit = value;
                    OnPropertyChanged("HoursInLimit");
                }
            }
        }

        public bool YearsInLimit
        {
            get { return yearsInLimit; }
            set
            {
                if (yearsInLimit != value)
                {
                    yearsInLimit = value;
                    OnPropertyChanged("YearsInLimit");
                }
            }
        }

        public bool NopInLimit
        {
            get { return nopInLimit; }
            set
            {
                if (nopInLimit != value)
                {
                    nopInLimit = value;
                    OnPropertyChanged("NopInLimit");
                }
            }
        }

        public bool HasName
        {
            get { return hasName; }
            set
            {
                if (hasName != value)
                {
                    hasName = value;
                    OnPropertyChanged("HasName");
                }
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                // Compares with Equals on the stored name; HasName then reports whether the new
                // name is null or empty.
                if (!name.Equals(value))
                {
                    name = value;
                    OnPropertyChanged("Name");
                    HasName = !string.IsNullOrEmpty(name);
                }
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }

        public string DCDescription
        {
            get { return dcDescription; }
            set
            {
                if (!dcDescription.Equals(value ))
                {
                    dcDescription = value;
                    OnPropertyChanged("DCDescription");
                }
            }
        }

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public int DCSelected
        {
            get { return dcSelected; }
            set 
            {
                // dcchanged is computed before the store because it compares against the previous
                // selection; assigning the same selection sets it false.
                dcchanged = dcSelected != value;
                dcSelected = value;
            }
        }

        /// <summary>
        /// IEC or ISO
        /// </summary>
        public bool IsoStandard
        {
            // A plain field with no notification. Changing it recomputes nothing; later setters
            // read it to decide whether MTTFd drives LambdaD (true) or LambdaD drives MTTFd
            // (false).
            get { return isoStandard; }
            set { isoStandard = value; }
        }



        #endregion

        #region UI properties

        public string Usecase
        {
            get{ return usecase; }
            set{ usecase = value; }
        }

        public string UsecaseName
        {
            get { return usecaseName; }
            set { usecaseName = value; }
        }

        /// <summary>
        /// New non-blank text is parsed with the current culture into RDF, with 0 for unparseable
        /// text. Blank text leaves RDF unchanged, and that blank text is what lets the B10, MTTF
        /// and Lambda setters derive RDF instead.
        /// </summary>
        public string RDFStr
        {
            get
            {
               rdfStr= SCTcommon.ConvertDecimalSeperator(rdfStr);

                return rdfStr;
            }
            set
            {
                if (!rdfStr.Equals(value))
                {
                    rdfStr = value;
                    OnPropertyChanged("RDFStr");

                    if (!string.IsNullOrEmpty(rdfStr))
                    {
                        float val;
                        bool success = float.TryParse(rdfStr, out val);
                        if (success)
                            RDF = val;
                        else
                            RDF = 0;
                    }
                }
                else if(!string.IsNullOrEmpty(rdfStr))
                {
                    // Assigning the same non-blank text again recomputes nothing; it only fills
                    // whichever partner text of the active pair is blank from its stored value.
                    if (mode == (int)ApplicableStandard.IEC_PL)
                    {
                        if (!IsoStandard)
                        {
                            if (string.IsNullOrEmpty(LambdaDStr) && !string.IsNullOrEmpty(LambdaStr))
                                LambdaDStr = LambdaD.ToString(CultureInfo.CurrentCulture);
                            else if (!string.IsNullOrEmpty(LambdaDStr) && string.IsNullOrEmpty(LambdaStr))
                                LambdaStr = Lambda.ToString(CultureInfo.CurrentCulture);
                            
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(MTTFdStr) && !string.IsNullOrEmpty(MTTFStr))
                                MTTFdStr = MTTFd.ToString(CultureInfo.CurrentCulture);
                            else if (!string.IsNullOrEmpty(MTTFdStr) && string.IsNullOrEmpty(MTTFStr))
                                MTTFStr = MTTF.ToString(CultureInfo.CurrentCulture);
                        }
                    }
                    else if (mode == (int)ApplicableStandard.IEC_SIL)
                    {
                        if (string.IsNullOrEmpty(B10Str) && !string.IsNullOrEmpty(B10dStr))
                            B10Str = B10.ToString(CultureInfo.CurrentCulture);
                        else if (!string.IsNullOrEmpty(B10Str) && string.IsNullOrEmpty(B10dStr))
                            B10dStr = B10d.ToString(CultureInfo.CurrentCulture);


                    }
                }
            }
        }

        public string B10Str
        {
            get
            {
                b10Str = SCTcommon.ConvertDecimalSeperator(b10Str);

                return b10Str;
            }
            // Blank text leaves B10 as it was; non-blank text goes through Truncate into B10.
            // Assigning unchanged non-blank text again refills a blank B10d text.
            set
            {
                if (!b10Str.Equals(value))
                {
                    b10Str = value;
                    OnPropertyChanged("B10Str");
                    if (!string.IsNullOrEmpty(b10Str))
                        B10 = Truncate(b10Str);
                }
                else if (!string.IsNullOrEmpty(b10Str) && string.IsNullOrEmpty(B10dStr))
                    B10dStr = B10d.ToString(CultureInfo.CurrentCulture);
            }
        }

        public string B10dStr
        {
            get
            {
                b10dStr = SCTcommon.ConvertDecimalSeperator(b10dStr);

                return b10dStr;
            }
            // Assigning unchanged text again refills a blank B10 text when RDF text exists, even
            // when this text is itself blank.
            set
            {
                if (!b10dStr.Equals(value))
                {
                    b10dStr = value;
                    OnPropertyChanged("B10dStr");
                    if (!string.IsNullOrEmpty(b10dStr))
                        B10d = Truncate(b10dStr);
                }
                else if (string.IsNullOrEmpty(B10Str) && !string.IsNullOrEmpty(RDFStr))
                    B10Str = B10.ToString(CultureInfo.CurrentCulture);
            }
        }

        public string MTTFStr
        {
            get
            {
                mttfStr = SCTcommon.ConvertDecimalSeperator(mttfStr);

                return mttfStr;
            }
            // Blank text leaves MTTF unchanged; assigning unchanged text again refills a blank
            // MTTFd text when RDF text exists.
            set
            {
                if (!mttfStr.Equals(value))
                {
                    mttfStr = value;
                    OnPropertyChanged("MTTFStr");
                    if (!string.IsNullOrEmpty(mttfStr))
                    {
                        MTTF = Truncate(mttfStr);
                    }
                }
                else if (string.IsNullOrEmpty(MTTFdStr) && !string.IsNullOrEmpty(RDFStr))
                    MTTFdStr = MTTFd.ToString(CultureInfo.CurrentCulture);
            }
        }

        public string MTTFdStr
        {
            get
            {
                mttfdStr = SCTcommon.ConvertDecimalSeperator(mttfdStr);

                return mttfdStr;
            }
            set
            {
                if (!mttfdStr.Equals(value))
                {
                    mttfdStr = value;
                    OnPropertyChanged("MTTFdStr");
                    if (!string.IsNullOrEmpty(mttfdStr))
                    {
                        // An OverflowException from truncating or applying the text is swallowed,
                        // so the new text stays even though MTTFd may not have taken it.
                        try
                        {
                            MTTFd = Truncate(mttfdStr);

                        }
                        catch (OverflowException)
                        {
                        }
                    }
                }
                else if (string.IsNullOrEmpty(MTTFStr) && !string.IsNullOrEmpty(RDFStr))
                    MTTFStr = MTTF.ToString(CultureInfo.CurrentCulture);
            }
        }

        public string LambdaStr
        {
            get
            {
                lambdaStr = SCTcommon.ConvertDecimalSeperator(lambdaStr);

                return lambdaStr;
            }
            // Parsed with float.TryParse in the current culture rather than Truncate; unparseable
            // text sets Lambda to 0. Assigning unchanged text does nothing here.
            set
            {
                if (!lambdaStr.Equals(value))
                {
                    lambdaStr = value;
                    OnPropertyChanged("LambdaStr");
                    if (!string.IsNullOrEmpty(lambdaStr))
                    {
                        float val;
                        bool success = float.TryParse(lambdaStr, out val);
                        if (success)
                            Lambda = val;
                        else
                            Lambda = 0;
                    }
                }
                
            }
        }

        public string LambdaDStr
        {
            get
            {
                lambdaDStr = SCTcommon.ConvertDecimalSeperator(lambdaDStr);

                return lambdaDStr;
            }
            // Like LambdaStr, but assigning unchanged non-blank text again also fills a blank
            // Lambda text when RDF text exists.
            set
            {
                if (!lambdaDStr.Equals(value))
                {
                    lambdaDStr = value;
                    OnPropertyChanged("LambdaDStr");
                    if (!string.IsNullOrEmpty(lambdaDStr))
                    {
                        float val;
                        bool success = float.TryParse(lambdaDStr, out val);
                        if (success)
                            LambdaD = val;
                        else
                            LambdaD = 0;
                    }

                }
                else if (!string.IsNullOrEmpty(lambdaDStr) && string.IsNullOrEmpty(LambdaStr) && !string.IsNullOrEmpty(RDFStr))
                    LambdaStr = Lambda.ToString(CultureInfo.CurrentCulture);
            }
        }

        public string DCStr
        {
            get
            {
                dcStr = SCTcommon.ConvertDecimalSeperator(dcStr);

                return dcStr;
            }
            // Blank text leaves DcValue unchanged; non-blank text is truncated into DcValue, which
            // then writes its own formatted text back.
            set
            {
                if (!dcStr.Equals(value))
                {
                    dcStr = value;
                    OnPropertyChanged("DCStr");
                    if (!string.IsNullOrEmpty(dcStr))
                        DcValue = Truncate(dcStr);
                }
            }
        }

        public string HoursStr
        {
            get
            {
                hoursStr = SCTcommon.ConvertDecimalSeperator(hoursStr);

                return hoursStr;
            }
            // Blank text stores -1 in Hours, which the Hours setter turns back into blank text, so
            // the not-entered state survives the round trip.
            set
            {
                if (!hoursStr.Equals(value))
                {
                    hoursStr = value;
                    OnPropertyChanged("HoursStr");
                    if (!string.IsNullOrEmpty(hoursStr))
                        Hours = Truncate(hoursStr);
                    else
                        Hours = -1;
                }
            }
        }

        public string DaysStr
        {
            get
            {
                daysStr = SCTcommon.ConvertDecimalSeperator(daysStr);

                return daysStr;
            }
            set
            {
                if (!daysStr.Equals(value))
                {
                    daysStr = value;
                    OnPropertyChanged("DaysStr");
                    if (!string.IsNullOrEmpty(daysStr))
                        Days = Truncate(daysStr);
                    else
                        Days = -1;
                }
            }
        }

        public string YearsStr
        {
            get
            {
                yearsStr = SCTcommon.ConvertDecimalSeperator(yearsStr);

                return yearsStr;
            }
            set
            {
                if (!yearsStr.Equals(value))
                {
                    yearsStr = value;
                    OnPropertyChanged("YearsStr");
                    if (!string.IsNullOrEmpty(yearsStr))
                        Year = Truncate(yearsStr);
                    else
                        Year = -1;
                }
            }
        }

        public string NOPstr
        {
            get
            {
                nopstr = SCTcommon.ConvertDecimalSeperator(nopstr);

                return nopstr;
            }
            // Non-blank text goes through Truncate into Nop.
            set
            {
                if (!nopstr.Equals(value))
                {
                    nopstr = value;
                    OnPropertyChanged("NOPstr");

                    if (!string.IsNullOrEmpty(nopstr))
                        Nop = Truncate(nopstr);
                    else
                    {
                        // Blank text clears the count through the field, skipping the Nop setter,
                        // revalidates it, and then clears the MTTF pair in ISO or LambdaD
                        // otherwise.
                        nop = 0;
                        nopstr = string.Empty;
                        ValidateNop();

                        if (IsoStandard)
                        {
                            MTTFd = 0;
                            MTTF = 0;
                            MTTFdStr = string.Empty;
                            MTTFStr = string.Empty;
                        }
                        else
                        {
                            LambdaD = 0;
                            LambdaDStr = string.Empty;
                        }
                    }

                }
            }
        }

        public int IntervalUnit
        {
            get { return intervalUnit; }
            // A new unit triggers InvokepropertyChange and recomputes intervalMin, intervalMax and
            // IntervalInLimit for the stored year.
            set
            {
                if (intervalUnit != value)
                {
                    intervalUnit = value;
                    InvokepropertyChange(this, false); ;
                    OnPropertyChanged("IntervalUnit");
                    UpdateIntervalLimits();
                }
            }
        }   

        public bool IntervalInLimit
        {
            get { return intervalInLimit; }
            set
            {
                if (intervalInLimit != value)
                {
                    intervalInLimit = value;
                    OnPropertyChanged("IntervalInLimit");
                }
            }
        }

        public int OperationsUnit
        {
            get { return operationsUnit; }
            // The allowed Nop range depends on the unit, so NopInLimit is rechecked before
            // notifying.
            set
            {
                if (operationsUnit != value)
                {
                    operationsUnit = value;
                    
                    ValidateNop();
                    InvokepropertyChange(this, false);
                    OnPropertyChanged("OperationsUnit");
                }
            }
        }

        public bool ManualNop
        {
            get { return manualNop; }
            // Switching to manual zeroes the hours, days and year fields directly and blanks their
            // texts; each text setter whose text was not blank then stores -1. Switching back
            // blanks NOPstr, which, if it was not blank, clears Nop and either the MTTF pair or
            // LambdaD.
            set
            {
                if (manualNop != value)
                {
                    manualNop = value;
                    if (manualNop)
                    {
                        hours = 0;
                        days = 0;
                        year = 0;
                        HoursStr = string.Empty;
                        DaysStr = string.Empty;
                        YearsStr = string.Empty;
                    }
                    else
                    {
                        NOPstr = string.Empty;
                        ValidateNop();
                    }
                    OnPropertyChanged("ManualNop");
                }
                
            }
        }

        [XmlIgnore]
        public string IECname
        {
            get { return iecname; }
            set { iecname = value; }
        }

        [XmlIgnore]
        public string IECdescription
        {
            get { return iecdesc; }
            set { iecdesc = value; }
        }

        [XmlIgnore]
        public string IECicon { get; set; }

        /// <summary>
        /// Created on first read, and again after null is assigned, so a read never returns null.
        /// </summary>
        [XmlIgnore]
        public Collection<Attachments> IECAttachmentsList 
        {
            get 
            {
                if (iecattachmentsList == null)
                {
                    iecattachmentsList = new Collection<Attachments>();
                }
                return iecattachmentsList; 
            }
            set { iecattachmentsList = value; }
        
        }

        /// <summary>
        /// Same lazy creation as IECAttachmentsList.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<URLs> IECurllist
        {
            get
            {
                if (iecurllist == null)
                {
                    iecurllist = new ObservableCollection<URLs>();
                }
                return iecurllist;
            }
            set { iecurllist = value; }
        }

        [XmlIgnore]
        public bool OnlyElement
        {
            get
            {
                return onlyelement;

            }
            set
            {
                if (onlyelement != value)
                {
                    onlyelement = value;
                }
            }
        }

        /// <summary>
        /// Cleared by DcRange for a single fixed value and set back for ranges, blank ranges and by
        /// ManualDC.
        /// </summary>
        public bool DCEditable
        {
            get
            {
                return dcEditable;
            }
            set
            {
                dcEditable = value;
                OnPropertyChanged("DCEditable");
            }
        }

        /// <summary>
        /// Turning manual DC off with a selection (DCSelected not 0) re-applies the stored range
        /// through DcRange; on a UI edit, dcchanged is forced true so that DCStr moves to the range
        /// minimum. Any other assignment restores the 0..99 range and editability.
        /// </summary>
        public bool ManualDC
        {
            get
            {
                return manualDC;
            }
            set
            {
                manualDC = value;
                OnPropertyChanged("ManualDC");
                if (!manualDC && DCSelected != 0)
                {
                    string dcr = dcRange;
                    dcRange = string.Empty;
                    if (DCUIEdit)
                        dcchanged = true;
                    DcRange = dcr;
                }
                else
                {
                    dcMin = 0;
                    dcMax = 99;
                    OnPropertyChanged("DCStr");
                    DCEditable = true;
                }
            }
        }

        public bool DCEdited
        {
            get
            {
                return dcEdited;
            }
            set
            {
                dcEdited = value;
            }
        }

        /// <summary>
        /// Read by DcRange, and set back to false by each branch that uses it.
        /// </summary>
        [XmlIgnore]
        public bool DCUIEdit { get; set; }

        public bool IsSubsystemElement
        {
            get { return issse; }
            set
            {
                if (issse != value)
                {
                    issse = value;
                    OnPropertyChanged("IsSubsystemElement");
                }
            }
        }

        #endregion

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Always empty; per-property results are in the InLimit flags.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Each known property name validates its own text with double.TryParse and stores the
        /// result in an InLimit flag. The returned error string is empty in every case, so callers
        /// read the flags instead, and other names change nothing.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                double tempres;
                switch (propertyName)
                {
                    case "RDFStr":
                        // Accepts (0, 100]: "100" passes and "0" fails.
                        RDFInLimit = double.TryParse(RDFStr, out tempres) && tempres > 0.0 && tempres <= 100;
                       break;
                    case "MTTFStr":
                        MTTFInLimit = double.TryParse(MTTFStr, out tempres) && tempres > 0.0 && tempres <= 1000000000000;
                        break;
                    case "MTTFdStr":
                        // MTTFd accepts 3 up to 1e12, while MTTF above accepts anything greater
                        // than 0.
                        MTTFdinlimit = double.TryParse(MTTFdStr, out tempres) && tempres >=3 && tempres <= 1000000000000;
                        break;
                    case "DCStr":
                        // The bounds come from DcRange, e.g. a "60..90%" range rejects 95.
                        DCInLimit = double.TryParse(DCStr, out tempres) && tempres >= dcMin && tempres <= dcMax;
                        break;
                    case "T1str":
                        ValidateT1();
                        break;
                    case "B10Str":
                        B10InLimit = double.TryParse(B10Str, out tempres) && tempres > 0.0 && tempres <= 1000000000000;
                        break;
                    case "B10dStr":
                        B10dInLimit = double.TryParse(B10dStr, out tempres) && tempres > 0.0 && tempres <= 1000000000000;
                        break;
                    case "LambdaStr":
                        // Lambda must be within [1e-15, 1], while LambdaD below has the tighter,
                        // open upper bound 0.001.
                        LambdaInLimit = double.TryParse(LambdaStr, out tempres) && tempres >= 0.000000000000001 && tempres <= 1;
                        break;
                    case "LambdaDStr":
                        LambdadInLimit = double.TryParse(LambdaDStr, out tempres) && tempres >= 0.000000000000001 && tempres < 0.001;
                        break;
                    case "DaysStr":
                        DaysInLimit = double.TryParse(DaysStr, out tempres) && tempres > 0.0 && tempres <= 365;
                        break;
                    case "HoursStr":
                        HoursInLimit = double.TryParse(HoursStr, out tempres) && tempres > 0.0 && tempres <= 24;
                        break;
                    case "YearsStr":
                        // YearsStr is checked against the interval limits and sets
                        // IntervalInLimit, not YearsInLimit; the lower bound is exclusive, so 0
                        // fails.
                        IntervalInLimit = double.TryParse(YearsStr, out tempres) && tempres > this.intervalMin && tempres <= this.intervalMax;
                        break;
                   
                }
                return string.Empty;
            }
        }

        #endregion

       
        /// <summary>
        /// Sets T1inlimit for 0 &lt; T1str &lt;= 100 and always returns empty text.
        /// </summary>
        public string ValidateT1()
        {
            double tempres;
                T1inlimit = double.TryParse(T1str, out tempres) && tempres > 0.0 && tempres <= 100.00;
            
            return string.Empty;
        }

        /// <summary>
        /// Sets NopInLimit from a range picked by OperationsUnit: units 0 to 5 have their own
        /// ranges, and any other value uses the last one. Unit 0 accepts 1 to 1e12, so Nop 0.5
        /// fails. Always returns empty text.
        /// </summary>
        public string ValidateNop()
        {

            switch (OperationsUnit)
            {
                case 0:
                    NopInLimit = Nop >= 1 && Nop <= 1000000000000;
                    break;
                case 1:
                    NopInLimit = Nop >= 0.0833333336f && Nop <= 83333333333.33333;
                    break;
                case 2:
                    NopInLimit = Nop >= 0.01923077f && Nop <= 19230769230.76923;
                    break;
                case 3:
                    NopInLimit = Nop >= 0.002739726f && Nop <= 2739726027.39726;
                    break;
                case 4:
                    NopInLimit = Nop >= 0.0001141552511415525f && Nop <= 114155251.1415525;
                    break;
                case 5:
                    NopInLimit = Nop >= 0.0000019025875190258752f && Nop <= 1902587.5190258753;
                    break;
                default:
                    NopInLimit = Nop >= 0.00000003170979198376459f && Nop <= 31709.79198376459;
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// MemberwiseClone gives a shallow copy, so the attachment and URL collections and other
        /// reference-type fields are shared with the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Picks the interval upper bound for intervalUnit, with 0 as the exclusive lower bound in
        /// every case, then rechecks the stored year; e.g. unit Hr with year 300 fails against 240.
        /// </summary>
        private void UpdateIntervalLimits()
        {
            switch (intervalUnit)
            {
                case (int)TimeUnit.Hr:
                    intervalMin = 0;
                    intervalMax = 240;
                    break;
                case(int)TimeUnit.Week:
                    intervalMin = 0;
                    intervalMax = 1042;
                    break;
                case (int)TimeUnit.Month:
                    intervalMin = 0;
                    intervalMax = 7300;
                    break;
                case (int)TimeUnit.Year:
                    intervalMin = 0;
                    intervalMax = 175200;
                    break;
                case (int)TimeUnit.Decade:
                    intervalMin = 0;
                    intervalMax = 10512000;
                    break;
                case (int)TimeUnit.Century:
                    intervalMin = 0;
                    intervalMax = 630720000;
                    break;
                default:
                    intervalMin = 0;
                    intervalMax = 20;
                    break;
                
            }
            IntervalInLimit = year>intervalMin && year <= intervalMax;

        }

        /// <summary>
        /// SuspendEvents is set first so the RDF, LambdaD, MTTF and MTTFd setters skip their
        /// cross-derivations while values are zeroed. B10, B10d and Lambda do not check the flag
        /// and may still derive partners. Numbers are reset before their texts.
        /// </summary>
        public void Reset()
        {
            SuspendEvents = true;
            B10dInLimit = false;
            LambdaInLimit = false;
            LambdadInLimit = false;
            DaysInLimit = false;
            HoursInLimit = false;
            YearsInLimit = false;
            NopInLimit = false;
            IntervalInLimit = false;

            // RDF is restored first, so later setters that still read it, such as B10 and Lambda,
            // see 100.
            RDF = 100;
            DcValue = 0;
            FaultExclusion = false;
            B10 = 0;
            B10d = 0;
            Days = 0;
            Hours= 0;
            Nop = 0;
            T10d = 0;
            LambdaD = 0;
            MTTFd = 0;
            MTTF = 0;
            Lambda = 0;
            FaultExclusionDescription = string.Empty;
            Year = 0;
            DCSelected = 0;
            dcMin = 0;
            dcMax = 99;
            DcRange = string.Empty;
            RDFStr = "100";
            DCStr = "0";
            B10Str = string.Empty;
            B10dStr =string.Empty;
            MTTFStr = string.Empty;
            MTTFdStr = string.Empty;
            DaysStr = string.Empty;
            HoursStr = string.Empty;
            YearsStr = string.Empty;
            LambdaStr = string.Empty;
            LambdaDStr = string.Empty;
            NOPstr = string.Empty;
            DCDescription = string.Empty;
            T1str = "20";
            T1inlimit = true;
            // Setting the unit recomputes the limits, yet intervalMin and intervalMax are then
            // forced to 0 and 20 regardless of that unit.
            IntervalUnit = (int)TimeUnit.Year;
            OperationsUnit = 0;
            intervalMin = 0;
            intervalMax = 20;
            T10dstr = string.Empty;
            SFF = 0;
            SFFstr = "0";
            SuspendEvents = false;
        }

        /// <summary>
        /// Selections 29 and 30 are replaced by 0 with manual DC entry; because DCSelected is then
        /// 0, ManualDC takes its branch that restores the 0..99 range and editability.
        /// </summary>
        public void HandleObsoleteDCMeasure()
        {
            if (DCSelected == 29 || DCSelected == 30)
            {
                DCSelected = 0;
                ManualDC = true;

            }
        }
    }
}
