/*
 * Backs a view that edits one safety function's name, zone, required PL, required SIL and
 * common-cause-failure (CCF) settings, and writes each choice straight into the current
 * SafetyFunction. CurrentSF must be set first: it builds the attachments and CCF child view
 * models, syncs the zone and the duration flag, and most other properties read or write the
 * function it holds. The PL risk-graph selections (S, F, P) and the SIL selections (S, F, P, PA)
 * each enable the next combo and feed SetPL or SetSIL. Those methods derive the level, store it on
 * the function, and publish Step2Warning and Notifications through the shared Notifier. Name and
 * zone changes rerun the uniqueness checks, which add or clear an Err_Uniquename result on the
 * functions of the controller's current project.
 */
using EVRIVIK.Controller;
using EVRIVIK.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Utilities;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;

namespace EVRIVIK.Project.ViewModel
{
    /// <summary>
    /// Threats - Functional Safety Requirements
    /// </summary>
    public class Step2ViewModel : ViewModelBase, IDisposable
    {
        #region Private Members

        /// <summary>
        /// The manual PL chekced in saved proj
        /// </summary>
        public bool isManualPLChekcedinSavedProj { get; set; }
        /// <summary>
        /// The estimate PL chekced in saved proj
        /// </summary>
        public bool isEstimatePLChekcedinSavedProj { get; set; }

        /// <summary>
        /// Function being edited. Every PL, SIL, CCF and name property reads and writes through it,
        /// so it must be assigned through CurrentSF before those properties are used.
        /// </summary>
        private SafetyFunction safetyFunction;

        /// <summary>
        /// Rebuilt for each new CurrentSF and exposed as SFAttachementsVM. Unregistermessages
        /// forwards to it when it exists.
        /// </summary>
        private AttachmentsComponentViewModel attachmnetsVM;

        private bool isExpert;
        private bool isZoneEnabled;

        /// <summary>
        /// Starts as an empty string rather than null because the CCFManualContent setter calls
        /// Equals on the current value.
        /// </summary>
        private string ccfManualContent = string.Empty;

        private bool isoChecked;
        private bool iecChecked;

        /// <summary>
        /// Filled lazily on first read of PerformanceLevelItems. Rows 0 to 4 line up with
        /// PLSelectedItem, which SetPL turns into PerformanceLevel value row + 1.
        /// </summary>
        ObservableCollection<String> performanceLevelItems = new ObservableCollection<string>();

        ObservableCollection<String> silItems = new ObservableCollection<string>();

        /// <summary>
        /// Two-part display entries for the same five PL rows, filled lazily by
        /// PerformanceLevelInlines.
        /// </summary>
        ObservableCollection<PL> _performanceLevelInlines = new ObservableCollection<PL>();
        ObservableCollection<SIL> _silInlines = new ObservableCollection<SIL>();

        /// <summary>
        /// Holds either a level text chosen by SetPL or Localization.default_string. SetPL and
        /// SetStep2Warning treat the default string as no level chosen.
        /// </summary>
        private string plSelected = Localization.default_string;//PL selected item chnage made to support localization
        /// <summary>
        /// Holds "1", "2", "3" or the default string. SetSIL parses RequiredSIL from it, and
        /// SetSIL_PFHdText switches on it.
        /// </summary>
        private string silSelected = Localization.default_string;//SIL selected item chnage made to support localization


        /// <summary>
        /// Only the first combo of each chain starts usable. A selection enables the next combo: F
        /// after S and P after F for PL, and S, F, P, PA in turn for SIL.
        /// </summary>
        bool fComboEnable = false;
        bool pComboEnable = false;
        bool silFComboEnable = false;
        bool silPComboEnable = false;
        bool silPAComboEnable = false;

        /// <summary>
        /// Zero-based row of the manual PL list. SetPL adds one before parsing it as a
        /// PerformanceLevel.
        /// </summary>
        private int plSelectedItem;
        /// <summary>
        /// Zero-based row of the manual SIL list. SetSIL adds one to form the text "1" to "3".
        /// </summary>
        private int silSelectedItem;

        /// <summary>
        /// -1 means no option chosen. SetPL maps only the values 0 and 1 of the three PL
        /// selections, and any other combination yields the default string.
        /// </summary>
        private int sselected = -1;
        private int fselected = -1;
        private int pselected = -1;
        private int silSSelected = -1;
        private int silFSelected = -1;
        private int silPSelected = -1;
        private int silPASelected = -1;

        /// <summary>
        /// Warnings start raised because every selection starts at -1. Each selection setter
        /// recomputes its warning as selection == -1.
        /// </summary>
        private bool sComboWarning = true;
        private bool fComboWarning = true;
        private bool pComboWarning = true;
        private bool silSWarning = true;
        private bool silFWarning = true;
        private bool silPWarning = true;
        private bool silPAWarning = true;

        /// <summary>
        /// PFHd range text for the estimated PL, filled by SetPL from the S/F/P table.
        /// </summary>
        private string pfhd = Localization.default_string; //PFHD string chnage made to support localization

        /// <summary>
        /// The four SIL texts start as tooltips. GetIntFromString reads the number before the first
        /// colon of each, and a text without a leading number counts as 0 in CountSILScore and
        /// SetSILTable.
        /// </summary>
        private string silSText = Localization.Step2_estimateSIL_S_tooltip;//SIL SText chnage made to support localization

        private string silFText = Localization.Step2_estimateSIL_F_tooltip; //SIL FText chnage made to support localization

        private string silPText = Localization.Step2_estimateSIL_P_tooltip; //SIL PText chnage made to support localization

        private string silPAText = Localization.Step2_estimateSIL_PA_tooltip; //SIL PAText chnage made to support localization

        /// <summary>
        /// Mirrors safetyFunction.Duration. CurrentSF copies the function's value in through the
        /// SILFChecked setter, which also relabels the F options.
        /// </summary>
        private bool silFChecked = false;

        /// <summary>
        /// Sum of the F, P and PA text numbers computed by CountSILScore. SetSILTable maps it,
        /// together with SILSValue, to a SIL.
        /// </summary>
        private int silScore = 0;

        private int silSValue = 0;

        private string silpfhd = Localization.default_string; //SIL PFHD string chnage made to support localization

        private string silOutput = Localization.Step2_estimateSIL_SIL_label; //SIL OutPut string chnage made to support localization

        /// <summary>
        /// The default prefixes 5 down to 2 match the unchecked state of SILFChecked. Checking it
        /// lowers each prefix by one.
        /// </summary>
        string sil_F4 = "5: " + Localization.Step2_estimateSIL_F4;//SIL F4 string chnage made to support localization
        string sil_F3 = "4: " + Localization.Step2_estimateSIL_F3;//SIL F3 string chnage made to support localization
        string sil_F2 = "3: " + Localization.Step2_estimateSIL_F2;//SIL F2 string chnage made to support localization
        string sil_F1 = "2: " + Localization.Step2_estimateSIL_F1;//SIL F1 string chnage made to support localization

        /// <summary>
        /// Starts true. validateUniqueName recomputes it, and SetStep2Warning returns false while
        /// it is false.
        /// </summary>
        private bool isUniqueName = true;

        /// <summary>
        /// Created in the CurrentSF setter with the ISO and IEC flags as they are at that moment.
        /// CCFOpen hands it to the ShowSFCCF message.
        /// </summary>
        private CCFViewModel ccfVM;

        /// <summary>
        /// Both commands are created on first read of their properties and then reused.
        /// </summary>
        private RelayCommand ccfClicked;

        private RelayCommand updateNotifications;

        /// <summary>
        /// The actexpertmode
        /// </summary>
        Action<object> actexpertmode;
        /// <summary>
        /// Kept in fields so Unregistermessages can pass the same delegate instances to Unregister.
        /// </summary>
        Action<object> actzoneenabled;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Step2ViewModel"/> class.
        /// </summary>
        public Step2ViewModel()
        {
            // Incoming payloads are cast straight to bool, so these two messages must carry a
            // boolean.
            actexpertmode = (o) => IsExpertMode = (bool)o;
            // A zone-level change also reruns the project-wide name check. Uniqueness is judged
            // per zone when zones are used and across all zones otherwise, so switching the mode
            // can create or end clashes.
            actzoneenabled = (o) => { IsZonesEnabled = (bool)o; validateUniqueNameWarning(); Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null); };
            // The final true is the multi flag. Per the note in CCFOpen, registering without it
            // replaces an earlier handler for the same message.
            Notifier.Instance.Register(actexpertmode, EVRIVIKMessages.IsExpertMode, true);
            Notifier.Instance.Register(actzoneenabled, EVRIVIKMessages.SafetyZoneLevel, true);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the current sf.
        /// </summary>
        /// <value>
        /// The current sf.
        /// </value>
        public SafetyFunction CurrentSF
        {
            get
            {
                return safetyFunction;
            }
            set
            {
                // Reference comparison, so assigning the same function again rebuilds nothing.
                if (safetyFunction != value)
                {
                    safetyFunction = value;
                    OnPropertyChanged("SafetyFunction");
                    // Child view models are rebuilt per function so they do not keep pointing at
                    // the previous one.
                    attachmnetsVM = new AttachmentsComponentViewModel() { AvailAttachments = safetyFunction };
                    // The CCF view model copies isoChecked and iecChecked now. Later changes to
                    // IsoChecked or IecChecked are not pushed into it by this class.
                    ccfVM = new CCFViewModel() { Iso = isoChecked, Iec = iecChecked, CurrentSafetyFunction = safetyFunction };
                    OnPropertyChanged("AttachementsVM");
                    // Writes the field, not ZoneSelectedItem, so loading a function does not run
                    // the setter's move of the function between zones. FirstOrDefault leaves the
                    // zone null when no zone has the function's ParentZoneID.
                    zoneSelectedItem = ProjectController.GetInstance.CurrentProject.Zones.Where((zone) => zone.ZoneID == safetyFunction.ParentZoneID).FirstOrDefault();
                    OnPropertyChanged("ZoneSelectedItem");
                    // Goes through the setter, which writes Duration back, relabels the F options
                    // and recounts the SIL score.
                    SILFChecked = safetyFunction.Duration;
                }

            }
        }
        /// <summary>
        /// Null until CurrentSF finds the function's parent zone. validateUniqueName reads it when
        /// the project uses zones.
        /// </summary>
        private Zone zoneSelectedItem;
        public Zone ZoneSelectedItem
        {
            get { return zoneSelectedItem; }
            set
            {
                // Moving a function removes it from the old zone first and then adds it to the new
                // one, so it is not left in both lists.
                if (zoneSelectedItem != value)
                {
                    if (zoneSelectedItem != null)
                        zoneSelectedItem.DeleteSafetyFunction(safetyFunction);
                    zoneSelectedItem = value;
                    OnPropertyChanged("ZoneSelectedItem");
                    if (zoneSelectedItem != null)
                    {
                        zoneSelectedItem.AddSafetyFunction(safetyFunction);
                        // IDs are renumbered before the uniqueness check because
                        // validateUniqueName and IsNameExists compare ID.SFID to tell this
                        // function apart from others with the same name.
                        ProjectController.GetInstance.CurrentProject.UpdateIds();
                        validateUniqueName();
                        // validateUniqueName only clears the current function's error. This
                        // project-wide pass also adds or clears errors on every other function
                        // whose clash changed with the move.
                        validateUniqueNameWarning();
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
                        // The payload is the result of SetStep2Warning, which is true only when
                        // the step's required inputs are complete.
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.Step2Warning, this.SetStep2Warning());
                    }
                }
            }
        }

        /// <summary>
        /// Gets the safetyFunction attachements view model.
        /// </summary>
        /// <value>
        /// The safetyFunction attachements view model.
        /// </value>
        public AttachmentsComponentViewModel SFAttachementsVM
        {
            get
            {
                return attachmnetsVM;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expert.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is expert; otherwise, <c>false</c>.
        /// </value>
        public bool IsExpertMode
        {
            get
            {
                return isExpert;
            }
            set
            {
                if (isExpert != value)
                {
                    isExpert = value;
                    OnPropertyChanged("IsExpertMode");
                    // The mode is also stored on the function itself, but only once a function is
                    // set.
                    if (CurrentSF != null)
                        CurrentSF.IsExpertMode = isExpert;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether zones are enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if zones are enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsZonesEnabled
        {
            get
            {
                return isZoneEnabled;
            }
            set
            {
                // Only stores the flag and raises the change. The name recheck and the
                // Notifications message come from the actzoneenabled handler.
                if (isZoneEnabled != value)
                {
                    isZoneEnabled = value;
                    OnPropertyChanged("IsZonesEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is iso checked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is iso checked; otherwise, <c>false</c>.
        /// </value>
        public bool IsoChecked
        {
            get
            {
                return isoChecked;
            }
            set
            {
                if (isoChecked != value)
                {
                    isoChecked = value;
                    OnPropertyChanged("IsoChecked");
                    // Only checking replaces the manual CCF text; unchecking leaves the last text
                    // in place. If both flags are checked, whichever was checked later decides the
                    // text.
                    if (isoChecked)
                    {
                        CCFManualContent = Localization.Subsystem_properties_ccfIsoManually;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is IEC checked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is IEC checked; otherwise, <c>false</c>.
        /// </value>
        public bool IecChecked
        {
            get
            {
                return iecChecked;
            }
            set
            {
                if (iecChecked != value)
                {
                    iecChecked = value;
                    OnPropertyChanged("IecChecked");
                    if (iecChecked)
                    {
                        CCFManualContent = Localization.Subsystem_properties_ccfIecManually;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the CCF manual content.
        /// </summary>
        /// <value>
        /// The CCF manual content.
        /// </value>
        public string CCFManualContent
        {
            get
            {
                return ccfManualContent;
            }
            set
            {
                if (!ccfManualContent.Equals(value))
                {
                    ccfManualContent = value;
                    OnPropertyChanged("CCFManualContent");
                }
            }
        }

        /// <summary>
        /// Gets zones.
        /// </summary>
        /// <value>
        /// The zones.
        /// </value>
        public ObservableCollection<Zone> Zones
        {
            get
            {
                // Read from the controller's current project on every access; nothing is cached
                // here.
                return ProjectController.GetInstance.CurrentProject.Zones;
            }
        }

        #region ManualPL and EstimatedPL

        /// <summary>
        /// Gets or sets a value indicating whether [manual pl checked].
        /// </summary>
        /// <value>
        /// <c>true</c> if [manual pl checked]; otherwise, <c>false</c>.
        /// </value>
        public bool ManualPLChecked
        {
            get
            {
                return safetyFunction.ManualPL;
            }
            set
            {
                // Unchecking only clears the flag. Checking applies the selected manual row at
                // once through SetPL(true).
                if (safetyFunction.ManualPL != value)
                {
                    safetyFunction.ManualPL = value;
                    OnPropertyChanged("ManualPLChecked");
                    if (safetyFunction.ManualPL)
                    {
                        SetPL(true);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        public String ID { set; get; }

        /// <summary>
        /// Gets or sets a value indicating whether [estimated pl checked].
        /// </summary>
        /// <value>
        /// <c>true</c> if [estimated pl checked]; otherwise, <c>false</c>.
        /// </value>
        public bool EstimatedPLChecked
        {
            get
            {
                return safetyFunction.EstimatedPL;
            }
            set
            {
                // The guard ignores a request to clear EstimatedPL while ManualPL is false.
                // Traced: Estimated true, value false, Manual false gives false || false || false,
                // and nothing changes. With Manual true, the change goes through.
                if (!safetyFunction.EstimatedPL || value || safetyFunction.ManualPL)
                {
                    if (safetyFunction.EstimatedPL != value)
                    {
                        safetyFunction.EstimatedPL = value;
                        OnPropertyChanged("EstimatedPLChecked");
                        // Checking recomputes the PL from the S, F and P selections. Clearing
                        // leaves RequiredPL as it was.
                        if (safetyFunction.EstimatedPL)
                        {
                            SetPL(false);
                        }
                    }
                }

            }
        }
        #endregion

        #region ManualSIL and EstimatedSIL

        /// <summary>
        /// Gets or sets a value indicating whether [manual sil checked].
        /// </summary>
        /// <value>
        /// <c>true</c> if [manual sil checked]; otherwise, <c>false</c>.
        /// </value>
        public bool ManualSILChecked
        {
            get
            {
                return safetyFunction.ManualSIL;
            }
            set
            {
                // Same pattern as ManualPLChecked: checking applies the selected manual SIL row
                // through SetSIL(true).
                if (safetyFunction.ManualSIL != value)
                {
                    safetyFunction.ManualSIL = value;
                    OnPropertyChanged("ManualSILChecked");
                    if (safetyFunction.ManualSIL)
                    {
                        SetSIL(true);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [estimated sil checked].
        /// </summary>
        /// <value>
        /// <c>true</c> if [estimated sil checked]; otherwise, <c>false</c>.
        /// </value>
        public bool EstimatedSILChecked
        {
            get
            {
                return safetyFunction.EstimatedSIL;
            }
            set
            {
                // Same guard as EstimatedPLChecked: clearing EstimatedSIL is ignored unless
                // ManualSIL is true.
                if (!safetyFunction.EstimatedSIL || value || safetyFunction.ManualSIL)
                {
                    if (safetyFunction.EstimatedSIL != value)
                    {
                        safetyFunction.EstimatedSIL = value;
                        OnPropertyChanged("EstimatedSILChecked");
                        if (safetyFunction.EstimatedSIL)
                        {
                            SetSIL(false);
                        }
                    }
                }

            }
        }
        #endregion

        #region ManualPL - Properties

        /// <summary>
        /// Gets the performance level items.
        /// </summary>
        /// <value>
        /// The performance level items.
        /// </value>
        public ObservableCollection<String> PerformanceLevelItems
        {
            get
            {
                // Filled once on first read. The row order a to e matches PLSelectedItem 0 to 4.
                if (performanceLevelItems.Count == 0)
                {
                    performanceLevelItems.Add("PL: a, PFHd: ≥1E-5 to <1E-4");
                    performanceLevelItems.Add("PL: b, PFHd: ≥3E-6 to <1E-5");
                    performanceLevelItems.Add("PL: c, PFHd: ≥1E-6 to <3E-6");
                    performanceLevelItems.Add("PL: d, PFHd: ≥1E-7 to <1E-6");
                    performanceLevelItems.Add("PL: e, PFHd: ≥1E-8 to <1E-7");
                }
                return performanceLevelItems;
            }
        }

        /// <summary>
        /// Gets the performance level inlines.
        /// </summary>
        /// <value>
        /// The performance level inlines.
        /// </value>
        public ObservableCollection<PL> PerformanceLevelInlines
        {
            get
            {
                // Same five rows as PerformanceLevelItems, split into Expr1 and Expr2 parts
                // instead of one string.
                if (_performanceLevelInlines.Count == 0)
                {
                    var b = new PL();
                    b.Expr1 = "PL: a, ";
                    b.Expr2 = ": ≥1E-5 to <1E-4";
                    _performanceLevelInlines.Add(b);

                    b = new PL();
                    b.Expr1 = "PL: b, ";
                    b.Expr2 = ": ≥3E-6 to <1E-5";
                    _performanceLevelInlines.Add(b);

                    b = new PL();
                    b.Expr1 = "PL: c, ";
                    b.Expr2 = ": ≥1E-6 to <3E-6";
                    _performanceLevelInlines.Add(b);

                    b = new PL();
                    b.Expr1 = "PL: d, ";
                    b.Expr2 = ": ≥1E-7 to <1E-6";
                    _performanceLevelInlines.Add(b);

                    b = new PL();
                    b.Expr1 = "PL: e, ";
                    b.Expr2 = ": ≥1E-8 to <1E-7";
                    _performanceLevelInlines.Add(b);
                }

                return _performanceLevelInlines;
            }
        }

        /// <summary>
        /// Gets or sets the pl selected item.
        /// </summary>
        /// <value>
        /// The pl selected item.
        /// </value>
        public int PLSelectedItem
        {
            get { return plSelectedItem; }
            set
            {
                // No equality check, so every assignment reruns SetPL in manual mode, including a
                // repeat of the same row or an assignment while estimated mode is checked.
                plSelectedItem = value;
                OnPropertyChanged("PLSelectedItem");
                SetPL(true);
            }
        }

        /// <summary>
        /// Gets or sets the pl selected.
        /// </summary>
        /// <value>
        /// The pl selected.
        /// </value>
        public string PLSelected
        {
            get { return plSelected; }
            set
            {
                // Raises no PropertyChanged; the value is published through the TargetPL message
                // instead.
                if (!plSelected.Equals(value))
                {
                    plSelected = value;
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.TargetPL, plSelected);
                }
            }
        }

        public string PFHDText
        {
            get { return pfhd; }
            set
            {
                if (!pfhd.Equals(value))
                {
                    pfhd = value;
                    OnPropertyChanged("PFHDText");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [s combo warning].
        /// </summary>
        /// <value>
        /// <c>true</c> if [s combo warning]; otherwise, <c>false</c>.
        /// </value>
        public bool SComboWarning
        {
            get
            {
                return sComboWarning;
            }
            set
            {
                if (sComboWarning != value)
                {
                    sComboWarning = value;
                    OnPropertyChanged("SComboWarning");
                }
            }
        }

        /// <summary>
        /// Gets or sets the s selected.
        /// </summary>
        /// <value>
        /// The s selected.
        /// </value>
        public int SSelected
        {
            get
            {
                return sselected;
            }
            set
            {
                if (sselected != value)
                {
                    // -1 means the combo was cleared: the warning goes up and the F combo is
                    // disabled, but FSelected keeps its value. The selection is copied to S1
                    // before SetPL recomputes.
                    sselected = value;
                    OnPropertyChanged("SSelected");
                    SComboWarning = sselected == -1 ? true : false;
                    FComboEnable = !sComboWarning;
                    safetyFunction.S1 = sselected;
                    SetPL(false);
                }
            }
        }

        public bool FComboEnable
        {
            get { return fComboEnable; }
            set
            {
                if (fComboEnable != value)
                {
                    fComboEnable = value;
                    OnPropertyChanged("FComboEnable");
                }
            }
        }

        public bool FComboWarning
        {
            get
            {
                return fComboWarning;
            }
            set
            {
                if (fComboWarning != value)
                {
                    fComboWarning = value;
                    OnPropertyChanged("FComboWarning");
                }
            }
        }

        public int FSelected
        {
            get
            {
                return fselected;
            }
            set
            {
                if (fselected != value)
                {
                    // Same steps as SSelected, one link further: F enables the P combo and is
                    // stored in F1.
                    fselected = value;
                    OnPropertyChanged("FSelected");
                    FComboWarning = fselected == -1 ? true : false;
                    PComboEnable = !fComboWarning;
                    safetyFunction.F1 = fselected;
                    SetPL(false);
                }
            }
        }

        public bool PComboEnable
        {
            get { return pComboEnable; }
            set
            {
                if (pComboEnable != value)
                {
                    pComboEnable = value;
                    OnPropertyChanged("PComboEnable");
                }
            }
        }

        public bool PComboWarning
        {
            get
            {
                return pComboWarning;
            }
            set
            {
                if (pComboWarning != value)
                {
                    pComboWarning = value;
                    OnPropertyChanged("PComboWarning");
                }
            }
        }

        public int PSelected
        {
            get
            {
                return pselected;
            }
            set
            {
                if (pselected != value)
                {
                    pselected = value;
                    OnPropertyChanged("PSelected");
                    // P is the last PL combo, so it enables nothing further. Its value is stored
                    // in P1.
                    PComboWarning = pselected == -1 ? true : false;
                    safetyFunction.P1 = pselected;
                    SetPL(false);
                }
            }
        }

        #endregion

        #region EstimatedSIL - Properties
        public ObservableCollection<String> SILItems
        {
            get
            {
                // Filled once on first read. Rows SIL 1 to 3 line up with SILSelectedItem 0 to 2.
                if (silItems.Count <= 0)
                {
                    silItems.Add("SIL: 1, PFHd: ≥1E-6 to <1E-5");
                    silItems.Add("SIL: 2, PFHd: ≥1E-7 to <1E-6");
                    silItems.Add("SIL: 3, PFHd: ≥1E-8 to <1E-7");
                }
                return silItems;
            }
        }

        public ObservableCollection<SIL> SILInlines
        {
            get
            {
                // Same three rows as SILItems, split into Expr1 and Expr2 parts.
                if (_silInlines.Count <= 0)
                {
                    var b = new SIL();
                    b.Expr1 = "SIL: 1, ";
                    b.Expr2 = ": ≥1E-6 to <1E-5";
                    _silInlines.Add(b);

                    b = new SIL();
                    b.Expr1 = "SIL: 2, ";
                    b.Expr2 = ": ≥1E-7 to <1E-6";
                    _silInlines.Add(b);

                    b = new SIL();
                    b.Expr1 = "SIL: 3, ";
                    b.Expr2 = ": ≥1E-8 to <1E-7";
                    _silInlines.Add(b);
                }
                return _silInlines;
            }
        }

        public int SILSelectedItem
        {
            get { return silSelectedItem; }
            set
            {
                // No equality check, so every assignment reruns SetSIL in manual mode.
                silSelectedItem = value;
                OnPropertyChanged("SILSelectedItem");
                SetSIL(true);
            }
        }

        public string SILSelected
        {
            get { return silSelected; }
            set
            {
                // Published through TargetSIL instead of PropertyChanged. SetSIL_PFHdText only
                // knows "1", "2" and "3" and treats any other value as the default string.
                if (!silSelected.Equals(value))
                {
                    silSelected = value;
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.TargetSIL, silSelected);
                }
            }
        }

        public int SILSSelected
        {
            get
            {
                return silSSelected;
            }
            set
            {
                if (silSSelected != value)
                {
                    // Same chain as the PL combos: S enables F, F enables P, and P enables PA.
                    // Each value is copied to the function before SetSIL(false) recomputes.
                    silSSelected = value;
                    OnPropertyChanged("SILSSelected");
                    SILSWarning = silSSelected == -1 ? true : false;
                    SILFComboEnable = !silSWarning;
                    safetyFunction.Severity = silSSelected;
                    SetSIL(false);
                }
            }
        }

        public int SILFSelected
        {
            get
            {
                return silFSelected;
            }
            set
            {
                if (silFSelected != value)
                {
                    silFSelected = value;
                    OnPropertyChanged("SILFSelected");
                    SILFWarning = silFSelected == -1 ? true : false;
                    SILPComboEnable = !silFWarning;
                    safetyFunction.Frequency = silFSelected;
                    SetSIL(false);
                }
            }
        }

        public int SILPSelected
        {
            get
            {
                return silPSelected;
            }
            set
            {
                if (silPSelected != value)
                {
                    silPSelected = value;
                    OnPropertyChanged("SILPSelected");
                    SILPWarning = silPSelected == -1 ? true : false;
                    SILPAComboEnable = !silPWarning;
                    safetyFunction.Occurance = silPSelected;
                    SetSIL(false);
                }
            }
        }

        public int SILPASelected
        {
            get
            {
                return silPASelected;
            }
            set
            {
                if (silPASelected != value)
                {
                    // PA is last in the chain. CountSILScore adds nothing at all until PA holds a
                    // selection.
                    silPASelected = value;
                    OnPropertyChanged("SILPASelected");
                    SILPAWarning = silPASelected == -1 ? true : false;
                    safetyFunction.Avoiding = silPASelected;
                    SetSIL(false);
                }
            }
        }

        public bool SILFComboEnable
        {
            get { return silFComboEnable; }
            set
            {
                if (silFComboEnable != value)
                {
                    silFComboEnable = value;
                    OnPropertyChanged("SILFComboEnable");
                }
            }
        }

        public bool SILPComboEnable
        {
            get { return silPComboEnable; }
            set
            {
                if (silPComboEnable != value)
                {
                    silPComboEnable = value;
                    OnPropertyChanged("SILPComboEnable");
                }
            }
        }

        public bool SILPAComboEnable
        {
            get { return silPAComboEnable; }
            set
            {
                if (silPAComboEnable != value)
                {
                    silPAComboEnable = value;
                    OnPropertyChanged("SILPAComboEnable");
                }
            }
        }

        public bool SILSWarning
        {
            get
            {
                return silSWarning;
            }
            set
            {
                if (silSWarning != value)
                {
                    silSWarning = value;
                    OnPropertyChanged("SILSWarning");
                }
            }
        }

        public bool SILFWarning
        {
            get
            {
                return silFWarning;
            }
            set
            {
                if (silFWarning != value)
                {
                    silFWarning = value;
                    OnPropertyChanged("SILFWarning");
                }
            }
        }

        public bool SILPWarning
        {
            get
            {
                return silPWarning;
            }
            set
            {
                if (silPWarning != value)
                {
                    silPWarning = value;
                    OnPropertyChanged("SILPWarning");
                }
            }
        }

        public bool SILPAWarning
        {
            get
            {
                return silPAWarning;
            }
            set
            {
                if (silPAWarning != value)
                {
                    silPAWarning = value;
                    OnPropertyChanged("SILPAWarning");
                }
            }
        }

        public bool SILFChecked
        {
            get
            {
                return silFChecked;
            }
            set
            {
                if (silFChecked != value)
                {
                    // Relabels the F options: checked gives prefixes 4 to 1, unchecked gives 5 to
                    // 2. CountSILScore then reruns, but it reads the stored silFText, so the score
                    // only moves once that text is set again.
                    silFChecked = value;
                    OnPropertyChanged("SILFChecked");
                    safetyFunction.Duration = silFChecked;
                    if (silFChecked)
                    {
                        SIL_F4 = "4: " + Localization.Step2_estimateSIL_F4;
                        SIL_F3 = "3: " + Localization.Step2_estimateSIL_F3;
                        SIL_F2 = "2: " + Localization.Step2_estimateSIL_F2;
                        SIL_F1 = "1: " + Localization.Step2_estimateSIL_F1;
                    }
                    else
                    {
                        SIL_F4 = "5: " + Localization.Step2_estimateSIL_F4;
                        SIL_F3 = "4: " + Localization.Step2_estimateSIL_F3;
                        SIL_F2 = "3: " + Localization.Step2_estimateSIL_F2;
                        SIL_F1 = "2: " + Localization.Step2_estimateSIL_F1;
                    }
                    CountSILScore();
                }
            }
        }

        public string SILSText
        {
            get { return silSText; }
            set
            {
                // These four text setters raise no PropertyChanged and only recompute through
                // SetSIL(false). A new text with the same leading number still triggers a recount.
                if (!silSText.Equals(value))
                {
                    silSText = value;
                    SetSIL(false);
                }
            }
        }

        public string SILFText
        {
            get { return silFText; }
            set
            {
                if (!silFText.Equals(value))
                {
                    silFText = value;
                    SetSIL(false);
                }
            }
        }

        public string SILPText
        {
            get { return silPText; }
            set
            {
                if (!silPText.Equals(value))
                {
                    silPText = value;
                    SetSIL(false);
                }
            }
        }

        public string SILPAText
        {
            get { return silPAText; }
            set
            {
                if (!silPAText.Equals(value))
                {
                    silPAText = value;
                    SetSIL(false);
                }
            }
        }

        public int SILScore
        {
            // Read-only. CountSILScore raises its change notification after recomputing.
            get { return silScore; }
        }

        public int SILSValue
        {
            // Set by SetSILTable from the number at the start of SILSText.
            get { return silSValue; }
            set
            {
                if (silSValue != value)
                {
                    silSValue = value;
                    OnPropertyChanged("SILSValue");
                }
            }
        }

        public string SILPFHD
        {
            get { return silpfhd; }
            set
            {
                if (!silpfhd.Equals(value))
                {
                    silpfhd = value;
                    OnPropertyChanged("SILPFHD");
                }
            }
        }

        public string SILOutput
        {
            get { return silOutput; }
            set
            {
                if (!silOutput.Equals(value))
                {
                    silOutput = value;
                    OnPropertyChanged("SILOutput");
                }
            }
        }

        public string SIL_F4
        {
            get { return sil_F4; }
            set
            {
                if (!sil_F4.Equals(value))
                {
                    sil_F4 = value;
                    OnPropertyChanged("SIL_F4");
                }
            }
        }

        public string SIL_F3
        {
            get { return sil_F3; }
            set
            {
                if (!sil_F3.Equals(value))
                {
                    sil_F3 = value;
                    OnPropertyChanged("SIL_F3");
                }
            }
        }

        public string SIL_F2
        {
            get { return sil_F2; }
            set
            {
                if (!sil_F2.Equals(value))
                {
                    sil_F2 = value;
                    OnPropertyChanged("SIL_F2");
                }
            }
        }

        public string SIL_F1
        {
            get { return sil_F1; }
            set
            {
                if (!sil_F1.Equals(value))
                {
                    sil_F1 = value;
                    OnPropertyChanged("SIL_F1");
                }
            }
        }

        #endregion

        public bool NameEdited { set; get; }
        public string FunctionName
        {
            get
            {
                return safetyFunction.SafetyFunctionName;
            }
            set
            {
                // Every assignment marks the name as edited and rechecks uniqueness, even when the
                // text is unchanged. Only the current function's error can be cleared here; the
                // project-wide pass runs from the UpdateNotifications command.
                safetyFunction.SafetyFunctionName = value;
                OnPropertyChanged("FunctionName");
                NameEdited = true;
                validateUniqueName();
                Notifier.Instance.NotifyChange(EVRIVIKMessages.Step2Warning, this.SetStep2Warning());
            }
        }

        public bool IsUniqueName
        {
            get
            {
                return isUniqueName;
            }
            set
            {
                if (isUniqueName != value)
                {
                    isUniqueName = value;
                    OnPropertyChanged("IsUniqueName");
                }
            }
        }

        /// <summary>
        /// Gets the CCFVM.
        /// </summary>
        /// <value>
        /// The CCFVM.
        /// </value>
        public CCFViewModel CCFVM
        {
            get
            {
                return ccfVM;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [common CCF].
        /// </summary>
        /// <value>
        /// <c>true</c> if [common CCF]; otherwise, <c>false</c>.
        /// </value>
        public bool CommonCCF
        {
            get
            {
                return safetyFunction.CommonCCF;
            }
            set
            {
                if (safetyFunction.CommonCCF != value)
                {
                    safetyFunction.CommonCCF = value;
                    // Clearing CommonCCF resets every stored CCF score, factor and text and marks
                    // the function within limit. SetStep2Warning's CCF check then passes when
                    // CommonCCF is turned on again.
                    if (!value) // Resetting
                    {
                        safetyFunction.CCFscorevalue = safetyFunction.CCFfactorvalue = safetyFunction.CCFScore = safetyFunction.CCFfactor = 0;
                        safetyFunction.CCFinlimit = true;
                        safetyFunction.CCFstrIEC = safetyFunction.CCFlist = safetyFunction.CCFstr = string.Empty;
                        safetyFunction.Manualccf = false;
                    }
                    OnPropertyChanged("CommonCCF");
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.Step2Warning, this.SetStep2Warning());
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable grouping].
        /// </summary>
        /// <value>
        /// <c>true</c> if [enable grouping]; otherwise, <c>false</c>.
        /// </value>
        public bool EnableGrouping
        {
            get
            {
                return safetyFunction.EnableGrouping;
            }
            set
            {
                if (safetyFunction.EnableGrouping != value)
                {
                    safetyFunction.EnableGrouping = value;
                    OnPropertyChanged("EnableGrouping");
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateProperties, null);
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [utilize pl].
        /// </summary>
        /// <value>
        /// <c>true</c> if [utilize pl]; otherwise, <c>false</c>.
        /// </value>
        public bool UtilizePL
        {
            get
            {
                return safetyFunction.UtilizePL;
            }
            set
            {
                if (safetyFunction.UtilizePL != value)
                {
                    safetyFunction.UtilizePL = value;
                    OnPropertyChanged("UtilizePL");
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateProperties, null);
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CCFStr.
        /// </summary>
        /// <value>
        /// The CCFStr.
        /// </value>
        public string CCFstr
        {
            get
            {
                return safetyFunction.CCFstr;
            }
            set
            {
                // Step2Warning and UpdateSSCCF go out only on a real change. The property change
                // below is raised either way, so bound views always reread the value.
                if (!safetyFunction.CCFstr.Equals(value))
                {
                    safetyFunction.CCFstr = value;
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.Step2Warning, this.SetStep2Warning());
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateSSCCF, null);
                }
                OnPropertyChanged("CCFstr");
            }
        }

        /// <summary>
        /// Gets or sets the CCFStrIec.
        /// </summary>
        /// <value>
        /// The CCFStrIEC.
        /// </value>
        public string CCFstrIEC
        {
            get
            {
                return safetyFunction.CCFstrIEC;
            }
            set
            {
                if (!safetyFunction.CCFstrIEC.Equals(value))
                {
                    safetyFunction.CCFstrIEC = value;
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.Step2Warning, this.SetStep2Warning());
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateSSCCF, null);
                }
                OnPropertyChanged("CCFstrIEC");
            }
        }

        /// <summary>
        /// Gets or sets the CCF factor.
        /// </summary>
        /// <value>
        /// The CCF factor.
        /// </value>
        public double CCFFactor
        {
            get
            {
                return safetyFunction.CCFfactor;
            }
            set
            {
                // double.Equals compares exactly, so any numeric difference counts as a change.
                if (!safetyFunction.CCFfactor.Equals(value))
                {
                    safetyFunction.CCFfactor = value;
                    OnPropertyChanged("CCFFactor");
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.Step2Warning, this.SetStep2Warning());
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateSSCCF, null);
                }
            }
        }

        /// <summary>
        /// Gets the CCF clicked.
        /// </summary>
        /// <value>
        /// The CCF clicked.
        /// </value>
        public ICommand CCFClicked
        {
            get
            {
                // Created on first read and cached. CCFOpen shows the CCF view model and
                // subscribes to its update message.
                if (ccfClicked == null)
                {
                    ccfClicked = new RelayCommand(param =>
                    {
                        this.CCFOpen();
                    });
                }
                return ccfClicked;
            }
        }
        /// <summary>
        /// Gets the update notifications.
        /// </summary>
        public ICommand UpdateNotifications
        {
            get
            {
                // Runs updateNotificationOnSFNameChange, which rewrites the name prefix of each
                // result message and reruns the project-wide name check.
                if (updateNotifications == null)
                {
                    updateNotifications = new RelayCommand(param =>
                    {
                        this.updateNotificationOnSFNameChange();
                    });
                }
                return updateNotifications;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Called when [language changed].
        /// </summary>
        public void OnLanguageChanged()
        {
            // Rebuilds only the F option labels; the SIL score is not recomputed here.
            UpdateSILFValues();
        }

        /// <summary>
        /// Updates the SILF values.
        /// </summary>
        private void UpdateSILFValues()
        {
            // Same prefixes as the SILFChecked setter: checked gives 4 to 1, unchecked gives 5 to
            // 2, with the text taken from the current language.
            if (silFChecked)
            {
                SIL_F4 = "4: " + Localization.Step2_estimateSIL_F4;
                SIL_F3 = "3: " + Localization.Step2_estimateSIL_F3;
                SIL_F2 = "2: " + Localization.Step2_estimateSIL_F2;
                SIL_F1 = "1: " + Localization.Step2_estimateSIL_F1;
            }
            else
            {
                SIL_F4 = "5: " + Localization.Step2_estimateSIL_F4;
                SIL_F3 = "4: " + Localization.Step2_estimateSIL_F3;
                SIL_F2 = "3: " + Localization.Step2_estimateSIL_F2;
                SIL_F1 = "2: " + Localization.Step2_estimateSIL_F1;
            }
        }

        #endregion

        #region Private Methods

        private void SetPL(bool PLManual)
        {
            // Manual mode: PLSelectedItem + 1 is parsed as the numeric value of a
            // PerformanceLevel, and its name becomes PLSelected. Enum.Parse accepts the digit
            // string, so row 0 gives the member whose value is 1.
            if (PLManual)
            {
                PLSelected = ((PerformanceLevel)Enum.Parse(typeof(PerformanceLevel), (PLSelectedItem + 1).ToString(CultureInfo.InvariantCulture))).ToString();
                // With all three selections at -1, the flag is set. From then on, every manual
                // call resets the stored S1, F1 and P1 to -1; nothing in this class clears the
                // flag.
                if (SSelected == -1 && FSelected == -1 && PSelected == -1)
                    isManualPLChekcedinSavedProj = true;
                if (isManualPLChekcedinSavedProj)
                {
                    safetyFunction.S1 = -1;
                    safetyFunction.F1 = -1;
                    safetyFunction.P1 = -1;
                }
                // Copies the current SILFChecked value into Duration.
                safetyFunction.Duration = SILFChecked;
            }
            else
            {
                // Estimated mode weighs S as 2 and F and P as 1 each, and the sum picks the level:
                // 0 gives a, 1 gives b, 2 gives c, 3 gives d, 4 gives e. Traced: S=1, F=0, P=1
                // sums to 3 and gives d.
                if (sselected == 0 && fselected == 0 && pselected == 0)
                {
                    PLSelected = Localization.Step2_a;
                    PFHDText = Localization.Step2_PFHd_a;
                }
                else if (sselected == 0 && fselected == 0 && pselected == 1)
                {
                    PLSelected = Localization.Step2_b;
                    PFHDText = Localization.Step2_PFHd_b;
                }
                else if (sselected == 0 && fselected == 1 && pselected == 0)
                {
                    PLSelected = Localization.Step2_b;
                    PFHDText = Localization.Step2_PFHd_b;
                }
                else if (sselected == 0 && fselected == 1 && pselected == 1)
                {
                    PLSelected = Localization.Step2_c;
                    PFHDText = Localization.Step2_PFHd_c;
                }
                else if (sselected == 1 && fselected == 0 && pselected == 0)
                {
                    PLSelected = Localization.Step2_c;
                    PFHDText = Localization.Step2_PFHd_c;
                }
                else if (sselected == 1 && fselected == 0 && pselected == 1)
                {
                    PLSelected = Localization.Step2_d;
                    PFHDText = Localization.Step2_PFHd_d;
                }
                else if (sselected == 1 && fselected == 1 && pselected == 0)
                {
                    PLSelected = Localization.Step2_d;
                    PFHDText = Localization.Step2_PFHd_d;
                }
                else if (sselected == 1 && fselected == 1 && pselected == 1)
                {
                    PLSelected = Localization.Step2_e;
                    PFHDText = Localization.Step2_PFHd_e;
                }
                else
                {
                    // Any -1, or any value other than 0 and 1, lands here, so the required PL
                    // becomes the "_" member below.
                    PLSelected =  Localization.default_string;
                    PFHDText = Localization.default_string;
                }
            }
            // The PLSelected text is parsed as a PerformanceLevel name, with the default string
            // swapped for "_" first. Every text assigned above must therefore match a member name
            // for the parse to succeed.
            safetyFunction.RequiredPL = ((PerformanceLevel)Enum.Parse(typeof(PerformanceLevel), plSelected.Equals(Localization.default_string) ? "_" : plSelected));
            // Step2Warning is only sent while a PL mode is checked; Notifications goes out in
            // every case.
            if (ManualPLChecked || EstimatedPLChecked)
                Notifier.Instance.NotifyChange(EVRIVIKMessages.Step2Warning, this.SetStep2Warning());
            Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
        }

        private void SetSIL(bool SILManual)
        {
            if (SILManual)
            {
                // Manual mode: row 1 becomes the text "2", which the parse below reads as the
                // numeric value of a SILCL.
                SILSelected = (silSelectedItem + 1).ToString(CultureInfo.InvariantCulture);
                safetyFunction.Duration = silFChecked;
                // Same rule as in SetPL: with all four SIL selections at -1, the flag is set. From
                // then on, each manual call resets the stored risk-graph values.
                if (SILSSelected == -1 && SILFSelected == -1 && SILPSelected == -1 && SILPASelected == -1)
                    isEstimatePLChekcedinSavedProj = true;
                if (isEstimatePLChekcedinSavedProj)
                {
                    safetyFunction.Severity = -1;
                    safetyFunction.Frequency = -1;
                    safetyFunction.Avoiding = -1;
                    safetyFunction.Occurance = -1;
                    // Overrides the Duration copied from silFChecked a few lines earlier, so once
                    // the flag is set Duration ends false after a manual SIL choice.
                    safetyFunction.Duration = false;
                }
            }
            else
            {
                // Estimated mode recounts the score, and SetSILTable then fills SILSelected from
                // it.
                CountSILScore();
            }
            // The default string maps to "_"; otherwise "1" to "3" parse as numeric SILCL values.
            safetyFunction.RequiredSIL = ((SILCL)Enum.Parse(typeof(SILCL),  silSelected.Equals(Localization.default_string)? "_": silSelected));
            if (ManualSILChecked || EstimatedSILChecked)
                Notifier.Instance.NotifyChange(EVRIVIKMessages.Step2Warning, this.SetStep2Warning());
            Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
        }

        private void CountSILScore()
        {
            // Resets first so each call starts from zero. Nothing is added until PA has a
            // selection; F and P then add their numbers only if chosen, and PA's number is always
            // added. Traced: texts starting "3:", "4:" and "5:" with all three chosen give 12.
            silScore = 0;
            if (SILPASelected != -1)
            {
                if (silFSelected != -1)
                {
                    silScore += GetIntFromString(silFText);
                }
                if (silPSelected != -1)
                {
                    silScore += GetIntFromString(silPText);
                }
                silScore += GetIntFromString(silPAText);
            }
            OnPropertyChanged("SILScore");
            SetSILTable();
        }

        private void SetSILTable()
        {
            // Severity is not part of the score; its number picks the result within a score band.
            SILSValue = GetIntFromString(silSText);
            // Scores outside 1 to 15, including 0 when PA is not chosen, give the default string
            // and so no SIL.
            switch (silScore)
            {
                // Scores 1 and 2 give SIL 1 whatever the S number is.
                case 1:
                case 2:
                    SILSelected = "1";
                    break;
                case 3:
                case 4:
                    // The bands 3–4, 5–7 and 8–10 share one mapping: only an S number of 4 gives
                    // SIL 2, and everything else gives SIL 1.
                    switch (silSValue)
                    {
                        case 4:
                            SILSelected = "2";
                            break;
                        case 3:
                            SILSelected = "1";
                            break;
                        case 2:
                            SILSelected = "1";
                            break;
                        case 1:
                        default:
                            SILSelected = "1";
                            break;
                    }
                    break;
                case 5:
                case 6:
                case 7:
                    switch (silSValue)
                    {
                        case 4:
                            SILSelected = "2";
                            break;
                        case 3:
                            SILSelected = "1";
                            break;
                        case 2:
                            SILSelected = "1";
                            break;
                        case 1:
                        default:
                            SILSelected = "1";
                            break;
                    }
                    break;
                case 8:
                case 9:
                case 10:
                    switch (silSValue)
                    {
                        case 4:
                            SILSelected = "2";
                            break;
                        case 3:
                            SILSelected = "1";
                            break;
                        case 2:
                            SILSelected = "1";
                            break;
                        case 1:
                        default:
                            SILSelected = "1";
                            break;
                    }
                    break;
                case 11:
                case 12:
                case 13:
                    // Band 11–13: S=4 gives SIL 3, S=3 gives SIL 2, and lower or unparsed S gives
                    // SIL 1. Traced: score 12 with S text "3: ..." gives "2".
                    switch (silSValue)
                    {
                        case 4:
                            SILSelected = "3";
                            break;
                        case 3:
                            SILSelected = "2";
                            break;
                        case 2:
                            SILSelected = "1";
                            break;
                        case 1:
                        default:
                            SILSelected = "1";
                            break;
                    }
                    break;
                case 14:
                case 15:
                    // Band 14–15: S=4 and S=3 give SIL 3, S=2 gives SIL 2, and anything else gives
                    // SIL 1.
                    switch (silSValue)
                    {
                        case 4:
                            SILSelected = "3";
                            break;
                        case 3:
                            SILSelected = "3";
                            break;
                        case 2:
                            SILSelected = "2";
                            break;
                        case 1:
                        default:
                            SILSelected = "1";
                            break;
                    }
                    break;
                default:
                    SILSelected = Localization.default_string;
                    break;

            }


            // The PFHd text and the output label follow from the SIL just chosen.
            SetSIL_PFHdText();
        }

        private void SetSIL_PFHdText()
        {
            switch (silSelected)
            {
                case "1":
                    SILPFHD = Localization.Step2_PFHd_1;
                    break;
                case "2":
                    SILPFHD = Localization.Step2_PFHd_2;
                    break;
                case "3":
                    SILPFHD = Localization.Step2_PFHd_3;
                    break;
                default:
                    SILPFHD = Localization.default_string;
                    break;
            }
            // The label is built even for the default string, so it then shows the SIL label
            // followed by that string.
            SILOutput = Localization.Step2_estimateSIL_SIL_label + " " + silSelected;
        }


        private static int GetIntFromString(string target)
        {
            // Takes the text before the first colon, trims it and parses it as an int. Traced: "4:
            // text" gives 4. A text without a leading number, null or empty gives 0.
            if (!string.IsNullOrEmpty(target))
            {
                string[] arr = target.Split(':');
                if (arr.Length > 0)
                {
                    int i;
                    if (!int.TryParse(arr[0].Trim(), out i))
                        return 0;
                    else
                        return i;
                }

            }
            return 0;
        }

        private bool SetStep2Warning()
        {
            // True means the step is complete: the CCF check passes, the name is non-empty and
            // unique, and a checked PL or SIL mode has produced a level. Traced: a unique name
            // with Manual PL checked, PL still the default string and no SIL mode checked returns
            // false.
            if (safetyFunction.CommonCCF)
            {
                if (!safetyFunction.CCFinlimit)
                    return false;
            }
            if (!String.IsNullOrEmpty(safetyFunction.SafetyFunctionName))
            {
                if (!isUniqueName)
                {
                    return false;
                }
                if (ManualPLChecked || EstimatedPLChecked)
                {
                    // Either a PL or a SIL result is enough; the PL check runs first.
                    if (!plSelected.Equals(Localization.default_string)) //PL Unspecified chnage made to support localization
                        return true;
                }
                if (ManualSILChecked || EstimatedSILChecked)
                {
                    if (!silSelected.Equals(Localization.default_string)) //SIL Unspecified chnage made to support localization
                        return true;
                }
            }
            return false;
        }

        public override void UpdateWorkSpace()
        {
            // Re-sends the step state and both target levels so listeners catch up with this
            // function's current values.
            base.UpdateWorkSpace();
            Notifier.Instance.NotifyChange(EVRIVIKMessages.Step2Warning, this.SetStep2Warning());
            Notifier.Instance.NotifyChange(EVRIVIKMessages.TargetPL, PLSelected);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.TargetSIL, SILSelected);
        }

        private void CCFOpen()
        {
            // Shows the CCF view for ccfVM. The handler registered next reacts when UpdateSFCCF
            // arrives.
            Notifier.Instance.NotifyChange(EVRIVIKMessages.ShowSFCCF, ccfVM);
            // Registering without multi replaces the handler of an earlier open, so UpdateSFCCF
            // keeps one handler.
            Notifier.Instance.Register((param) =>
            {
                // The CCF texts live on the function, so raising these property names makes bound
                // views reread them before UpdateSSCCF is forwarded.
                OnPropertyChanged("CCFstr");
                OnPropertyChanged("CCFstrIEC");
                Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateSSCCF, null);
            }, EVRIVIKMessages.UpdateSFCCF, false);
        }

        private void updateNotificationOnSFNameChange()
        {
            // Each message is split on ':' and the part between the first and second colon is
            // kept, with the current DisplayName in front, so every message needs a colon. Traced:
            // "Old : text" becomes DisplayName + ": text".
            foreach (var result in CurrentSF.Results)
            {
                var tokens = result.Message.Split(':');
                result.Message = CurrentSF.DisplayName + ":" + tokens[1];
            }
            // A rename can create or end clashes on other functions, so every function's error is
            // rechecked.
            validateUniqueNameWarning();
            Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
        }

        public override void Dispose()
        {
            // Only base cleanup runs here; message handlers are removed by Unregistermessages.
            base.Dispose();
        }
        public void Unregistermessages()
        {
            // Removes the child's subscriptions and this instance's two handlers using the stored
            // delegates. The function reference is dropped last, after which properties that read
            // it cannot be used.
            if (attachmnetsVM != null)
            {
                attachmnetsVM.Unregistermessages();
            }
            Notifier.Instance.Unregister(EVRIVIKMessages.IsExpertMode, actexpertmode);
            Notifier.Instance.Unregister(EVRIVIKMessages.SafetyZoneLevel, actzoneenabled);
            safetyFunction = null;
        }

        private void validateUniqueName()
        {
            EVRIVIK.Model.Project proj = ProjectController.GetInstance.CurrentProject;
            // Starts from unique and lowers the flag on a clash. With zones in use, only the
            // selected zone is searched; otherwise every zone is searched. A function is never
            // compared with itself, since matches with the same SFID are skipped.
            IsUniqueName = true;
            if (proj.IsUseZone)
            {
                // Names compare with string.Equals, so case matters. This branch needs
                // zoneSelectedItem to be set.
                if (zoneSelectedItem.SafetyFunctions.FirstOrDefault((x) => { return x.SafetyFunctionName.Equals(FunctionName) && (!(x.ID.SFID == CurrentSF.ID.SFID)); }) != null)
                {
                    IsUniqueName = false;
                }
            }
            else
            {
                IsUniqueName = !IsNameExists(CurrentSF);
            }

            // Only clearing happens here; adding the error is left to validateUniqueNameWarning.
            if (IsUniqueName)
            {
                deleteError(CurrentSF); 
            }
        }

        private static bool IsNameExists(SafetyFunction CurrentSF)
        {
            // A function without an ID counts as unique. Otherwise, any function in any zone with
            // the same name and a different SFID is a clash.
            if (CurrentSF.ID == null)
                return false; 
            foreach (Zone zone in ProjectController.GetInstance.CurrentProject.Zones)
            {
                if (zone.SafetyFunctions.FirstOrDefault((x) => { return x.SafetyFunctionName.Equals(CurrentSF.SafetyFunctionName) && (!(CurrentSF.ID.SFID == x.ID.SFID)); }) != null )
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsNameExists(SafetyFunction sf , Zone zone)
        {
            // Zone-scoped variant, used when the project uses zones: only the given zone's
            // functions are compared.
            if (sf.ID == null)
                return false; 
                if (zone.SafetyFunctions.FirstOrDefault((x) => { return x.SafetyFunctionName.Equals(sf.SafetyFunctionName) && (!(sf.ID.SFID == x.ID.SFID)); }) != null)
                {
                    return true;
                }
            return false;
        }

        private static void validateUniqueNameWarning()
        {
            EVRIVIK.Model.Project proj = ProjectController.GetInstance.CurrentProject;
            // Walks every function of every zone and sets or clears its Err_Uniquename result. The
            // project-wide check is used when zones are off and the per-zone check when they are
            // on. Traced: two functions named X in different zones clash only when zones are off.
            if (!proj.IsUseZone)
            {
                foreach (Zone zone in proj.Zones)
                {
                    foreach (SafetyFunction sf in zone.SafetyFunctions)
                    {
                        if (!IsNameExists(sf))
                        {
                            deleteError(sf);
                        }
                        else
                        {
                            addError(sf);
                        }
                    }
                }
            }
            else
            {
                foreach (Zone zone in proj.Zones)
                {
                    foreach (SafetyFunction sf in zone.SafetyFunctions)
                    {
                        if (!IsNameExists(sf,zone))
                        {
                            deleteError(sf);
                        }
                        else
                        {
                            addError(sf);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks the unique-name result as Deleted and then removes every Deleted result. Any
        /// other result already in that state is removed as well.
        /// </summary>
        private static void deleteError(SafetyFunction CurrentSF)
        {
            if (CurrentSF.Results != null)
            {
                Result result = CurrentSF.Results.FirstOrDefault((x) => { return x.MessageID.Equals("Err_Uniquename"); });
                if (result != null)
                {
                    result.Msgstate = MsgState.Deleted;
                    CurrentSF.Results.RemoveAll((x) => { return x.Msgstate == MsgState.Deleted; });
                }
            }
        }

        /// <summary>
        /// Reuses an existing unique-name result by setting it back to New, so repeated checks
        /// never add a duplicate entry.
        /// </summary>
        private static void addError(SafetyFunction sf)
        {
            if (sf.Results != null)
            {
                Result result = sf.Results.FirstOrDefault((x) => { return x.MessageID.Equals("Err_Uniquename"); });
                if (result != null)
                {
                    result.Msgstate = MsgState.New;
                }
                else
                {
                    // The message is DisplayName, then " : ", then the localized text.
                    // updateNotificationOnSFNameChange later splits on this colon.
                    result = new Result() { Message = sf.DisplayName + " : " + Localization.Err_Uniquename, MessageID = "Err_Uniquename", Msgstate = MsgState.New };
                    sf.Results.Add(result);
                }
            }
        }
        #endregion
    }
}
