/*
 * Edits one Subsystem in the selected standard, ISO 13849-1 or IEC 62061, and keeps a shadow
 * Subsystem for each standard (isosb, iecsb). Changing ProjectStandard saves the live values into
 * the shadow of the standard being left and loads the other shadow. Picking a use case loads the
 * device's library type tables into the live subsystem and into the other standard's shadow.
 * AssignOriginalSB then snapshots both as the baseline that CheckIfEDited compares against. Mode
 * checkboxes set IsoModeType and cascade into category, PL, SIL, channel and enable flags, and
 * UpdateView re-derives all of them. Set CurrentSubSystem before the device; SaveAndClose or Close
 * notify listeners and unregister.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Win32;
using EVRIVIK.Controller;
using EVRIVIK.Library.Model;
using EVRIVIK.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Utilities;
using Category = EVRIVIK.Utilities.Category;
using EVRIVIK.Project.View;
using System.Windows.Controls;

#endregion

namespace EVRIVIK.Project.ViewModel
{
    /// <summary>
    /// Class that contains view model for subsystem properties.
    /// </summary>
    public class SSPropertiesViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Current subsystem
        /// </summary>
        private Subsystem subsystem;
        /// <summary>
        /// Current device
        /// </summary>
        private Device currentDevice;
        /// <summary>
        /// Flags to indicate standard
        /// </summary>
        private bool iso, iec, isExpert;
        /// <summary>
        /// ProjectStandard
        /// </summary>
        private string projectStandard = String.Empty;
        /// <summary>
        /// manual ccf value description
        /// </summary>
        private string ccfManualContent = String.Empty;        
        /// <summary>
        /// PFHd linked flag
        /// </summary>
        bool pfhdLinked = true;
        /// <summary>
        /// category index
        /// </summary>
        int categoryIndex = -1;
        /// <summary>
        /// pl index
        /// </summary>
        private int plIndex = -1;

        /// <summary>
        /// dcavg index
        /// </summary>
        private int _dcavgIndex = -1;
        /// <summary>
        /// plspecial index
        /// </summary>
        private int plspecialtypeIndex = -1;
        /// <summary>
        /// sil index
        /// </summary>
        int silIndex = -1;
        /// <summary>
        /// pfhd index
        /// </summary>
        int pfhdIndex = 2;
        /// <summary>
        /// Usecase index
        /// </summary>
        int usecaseIndex = -1;
        /// <summary>
        /// flag to indicate usecasecmb enable
        /// </summary>
        private bool usecaseCmbEnable = true;
        /// <summary>
        /// version index
        /// </summary>
        int versionIndex = -1;
        /// <summary>
        /// flag to indicate versioncmb enable
        /// </summary>
        private bool versionCmbEnable;
        /// <summary>
        /// flag to indicate category test enable
        /// </summary>
        private bool categoryTestEnable;
        /// <summary>
        /// flag to indicate ccfstackpanel enable
        /// </summary>
        private bool ccfStackPanelEnable;
        /// <summary>
        /// flag to indicate catcheckbox enable
        /// </summary>
        private bool categoryCheckBoxEnable;
        /// <summary>
        /// flag to indicate catbutton enable
        /// </summary>
        private bool categoryBtnEnable = true;
        /// <summary>
        /// flag to indicate isempty.
        /// </summary>
        private bool isEmpty;
        /// <summary>
        /// flag to indicate requirementsvisible
        /// </summary>
        private Visibility requirementsVisible = Visibility.Collapsed;
        /// <summary>
        /// flag to indicate ccfvisible
        /// </summary>
        private Visibility ccfVisible = Visibility.Collapsed;
        /// <summary>
        /// flag to indicate channel0
        /// </summary>
        private bool channels0Checked;
        /// <summary>
        /// flag to indicate channel1
        /// </summary>
        private bool channels1Checked;
        /// <summary>
        /// flag to indicate channel2
        /// </summary>
        private bool channels2Checked;
        /// <summary>
        /// flag to indicate channelcheckb enable
        /// </summary>
        private bool channelsCheckBoxEnable;
        /// <summary>
        /// flag to indicate channel1enabled
        /// </summary>
        private bool channel1Enabled = true;
        /// <summary>
        /// attachments view model
        /// </summary>
        private AttachmentsComponentViewModel attachmnetsVM;
        /// <summary>
        /// project standards
        /// </summary>
        private ObservableCollection<string> projectStandards;
        /// <summary>
        /// flag to indicate PFHd link.
        /// </summary>
        private bool linkedPFHd = true;
        /// <summary>
        /// CCF view model
        /// </summary>
        private CCFViewModel ccfVM;
        /// <summary>
        /// flag to indicate deviceVisible
        /// </summary>
        private Visibility deviceVisible = Visibility.Collapsed;
        /// <summary>
        /// flag to indicate symmetry enabled.
        /// </summary>
        private bool symmEnable;
        /// <summary>
        /// relay command for closehyperlinjump
        /// </summary>
        private RelayCommand closeClicked;
        /// <summary>
        /// relay command for AddToLibraryHyperlinJump
        /// </summary>
        private RelayCommand addToLibraryClicked;
        /// <summary>
        /// relay command for CancelhyperlinkJump
        /// </summary>
        private RelayCommand cancelClicked;
        /// <summary>
        /// relay command for New usecasehyperlinkjump
        /// </summary>
        private RelayCommand usecaseNewClicked;
        /// <summary>
        /// relay command for Edit usecasehyperlinkjump
        /// </summary>
        private RelayCommand usecaseEditClicked;
        /// <summary>
        /// relay command for Delete usecasehyperlinkjump
        /// </summary>
        private RelayCommand usecaseDelClicked;
        /// <summary>
        /// relay command for requirementsjump
        /// </summary>
        private RelayCommand requirementsClicked;
        /// <summary>
        /// relay command for Req cancel jump
        /// </summary>
        private RelayCommand reqCancelClicked;
        /// <summary>
        /// relay command for ccfhyperlinkjump
        /// </summary>
        private RelayCommand ccfClicked;
        /// <summary>
        /// relay command for standard change
        /// </summary>
        private RelayCommand standardSelectionChangedCommand;
        /// <summary>
        /// relay command for t2 change
        /// </summary>
        private RelayCommand t2SelectionChangedCommand;
        /// <summary>
        /// relay command for icon change
        /// </summary>
        private RelayCommand changeIcon;
        /// <summary>
        /// relay command for ccf content lost focus
        /// </summary>
        private RelayCommand previewCCFKeyDownCommand;
        /// <summary>
        /// relay command for t1 content lost focus
        /// </summary>
        private RelayCommand previewT1KeyDownCommand;
        /// <summary>
        /// relay command for t2content lost focus
        /// </summary>
        private RelayCommand previewT2KeyDownCommand;
        /// <summary>
        /// relay command for IsoCCf lostfocus
        /// </summary>
        private RelayCommand previewIsoCCFKeyDownCommand;
        /// <summary>
        /// relay command for Manual ccf change
        /// </summary>
        private RelayCommand manualCCFchangeCommand;
        /// <summary>
        /// Releaycommand for DCavg
        /// </summary>
        private RelayCommand previewDCKeyDownCommand;
        /// <summary>
        /// Releaycommand for OUtputPart.
        /// </summary>
        private RelayCommand _outputPartClicked;
        /// <summary>
        /// Flag to indicate editable.
        /// </summary>
        private bool isEditable;
        /// <summary>
        /// Flag to indicate iso pl enable
        /// </summary>
        private bool isoPLEnabled;
        /// <summary>
        /// Flag to indicate iso pl check
        /// </summary>
        private bool isoPLChecked;
        /// <summary>
        /// Flag to indicate iso output without reliability enable
        /// </summary>
        private bool isoOutputWtReliablityEnabled;
        /// <summary>
        /// Flag to indicate iso pl special type enable
        /// </summary>
        private bool _isEnabledPLSpecialType;
        /// <summary>
        /// Flag to indicate output part check
        /// </summary>
        private bool isoOutputChecked;
        /// <summary>
        /// Flag to indicate iso mttfd enable
        /// </summary>
        private bool isoMTTFdEnabled;
        /// <summary>
        /// Flag to indicate iso mttfd check
        /// </summary>
        private bool isoMTTFdChecked;
        /// <summary>
        /// Flag to indicate iso component enable
        /// </summary>
        private bool isoCompEnabled;
        /// <summary>
        /// Flag to indicate iso component check
        /// </summary>
        private bool isoCompChecked;
        /// <summary>
        /// Flag to indicate iso fe enable
        /// </summary>
        private bool isoFEEnabled;
        /// <summary>
        /// Flag to indicate iso fe check
        /// </summary>
        private bool isoFEChecked;
        /// <summary>
        /// Flag to indicate iec sil enable
        /// </summary>
        private bool iecSILEnabled;
        /// <summary>
        /// Flag to indicate iec sil check
        /// </summary>
        private bool iecSILChecked;
        /// <summary>
        /// Flag to indicate iec component enable
        /// </summary>
        private bool iecCompEnabled;
        /// <summary>
        /// Flag to indicate iec component check
        /// </summary>
        private bool iecCompChecked;
        /// <summary>
        /// Flag to indicate iec fe enable
        /// </summary>
        private bool iecFEEnabled;
        /// <summary>
        /// Flag to indicate iec fe check
        /// </summary>
        private bool iecFEChecked;
        /// <summary>
        /// Flag to indicate iec ccf manual checkbox
        /// </summary>
        private bool ccfManualEnable;
        /// <summary>
        /// Flag to indicate pl combobox
        /// </summary>
        private bool plCmbEnable;
        /// <summary>
        /// Flag to indicate sil checkbox
        /// </summary>
        private bool silCmbEnable;
        /// <summary>
        /// Flag to indicate category enable
        /// </summary>
        private bool catCmbEnable;
        /// <summary>
        /// flag to indicate usecaseChanged
        /// </summary>
        bool usecaseChanged;
        /// <summary>
        /// flag to indicate t2index
        /// </summary>
        private int t2Index;
        /// <summary>
        /// PLs
        /// </summary>
        private ObservableCollection<string> pls;
        /// <summary>
        /// SILs
        /// </summary>
        private ObservableCollection<string> sils;
        /// <summary>
        /// PFHDs
        /// </summary>
        private ObservableCollection<string> pfhds;
        /// <summary>
        /// TimeUnits
        /// </summary>
        private ObservableCollection<string> timeUnits;
        /// <summary>
        /// UseCases
        /// </summary>
        private ObservableCollection<Usecase> useCases;

        /// <summary>
        /// DcAvg Collection
        /// </summary>
        private ObservableCollection<DCAvgStandardType> _dcavgs;
        /// <summary>
        /// Selected DCAvg
        /// </summary>
        private DCAvgStandardType _selectedDCAvgType;
        /// <summary>
        /// Plspecial collection
        /// </summary>
        private ObservableCollection<PLPFHdOutputWOReliablity> _plspecialtype;
        /// <summary>
        /// selected plspecial item
        /// </summary>
        private PLPFHdOutputWOReliablity _selectedPLItem;
        /// <summary>
        /// Versions
        /// </summary>
        private ObservableCollection<string> versions;
        /// <summary>
        /// OK state of the standard selection
        /// </summary>
        private bool Okstate;
        /// <summary>
        /// Save the ISO SB for IEC non-Optmode
        /// </summary>
        private Subsystem originalISOsb;
        /// <summary>
        /// Save the IEC SB for ISO non-Optmode
        /// </summary>
        private Subsystem originalIECsb;
        /// <summary>
        /// Save the SS ISO for IEC OptMode
        /// </summary>
        private Subsystem isosb;
        /// <summary>
        /// Save the IEC ISO for ISO OptMode
        /// </summary>
        private Subsystem iecsb;
        /// <summary>
        /// stores the original ISO attachments
        /// </summary>
        private Collection<Attachments> originalSOAtt = new Collection<Attachments>();
        /// <summary>
        /// stores the original IEC attachments
        /// </summary>
        private Collection<Attachments> originalECAtt = new Collection<Attachments>();
        /// <summary>
        /// stores the original ISO url
        /// </summary>
        private Collection<URLs> originalSOUrl = new Collection<URLs>();
        /// <summary>
        /// stores the original IEC URL
        /// </summary>
        private Collection<URLs> originalECUrl = new Collection<URLs>();
        /// <summary>
        /// OpenFileDialog object
        /// </summary>
        private OpenFileDialog dlg;
        /// <summary>
        /// flag to indicate Newusecase clicked.
        /// </summary>
        private bool newusecaseclicked;
        /// <summary>
        /// flag to indicate add to library
        /// </summary>
        private bool addtolib;
        /// <summary>
        /// flag to indicate newuc
        /// </summary>
        private bool newuc = true;
        /// <summary>
        /// flag to indicate library locked.
        /// </summary>
        private bool isLibLocked = !(LibraryManagementWindow.LibraryLocked && LibraryManagementWindow.libopen);
        /// <summary>
        /// Raised when the window is closed.
        /// </summary>
        public event EventHandler Closed;
        /// <summary>
        /// Act for library lock.
        /// </summary>
        private Action<object> actliblock;
        /// <summary>
        /// flag to indicate attachment selected.
        /// </summary>
        private bool isAttachSelected;
        /// <summary>
        /// act for attachmentselected.
        /// </summary>
        private Action<object> actAtt;
        /// <summary>
        /// act for libmanagement window opened.
        /// </summary>
        private Action<object> actLibmgmt;
        /// <summary>
        /// flag to indicate attachemnetURL enable
        /// </summary>
        private bool disableUrlButtons;
        /// <summary>
        /// Act for disabling attach/url button
        /// </summary>
        private Action<object> actDisableURL;
        /// <summary>
        /// Flag to indicate lifetime enable
        /// </summary>
        private bool _isLifeTimeEnabled;
        /// <summary>
        /// Act for libmgmt close
        /// </summary>
        private Action<object> actLibclose;
        /// <summary>
        /// Act for ccfcloseevent
        /// </summary>
        private Action<object> actCCFclose;
        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="SSPropertiesViewModel"/> class.
        /// </summary>
        public SSPropertiesViewModel()
        {
            // isLibLocked is initialised true unless LibraryManagementWindow reports LibraryLocked
            // and libopen both set. newuc copies it, so the New use case flag starts false in
            // exactly that locked-and-open case and true otherwise. The NewUC setter later applies
            // the same rule whenever a true value is requested.
            newuc = isLibLocked;
            // Each handler is kept in a field so UnregisterMessages can hand the same delegate
            // instance back to Notifier.Instance.Unregister. The lock handler writes the field
            // directly instead of going through IsLibraryLocked. Because of that, a lock message
            // raises no IsLibraryLocked notification and does not touch the Add URL button.
            actliblock = (o) => { isLibLocked = (bool)o; };
            // The attachment-selection and URL-disable messages are routed through property
            // setters rather than fields. Each of those setters re-runs DisableAttachUrlControls,
            // so the attachment buttons follow every message as it arrives.
            actAtt = (o) => { this.IsAttachSelected = (bool)o; };
            actLibmgmt = (o) => { this.InLibManagementWindow = (bool)o; };
            actDisableURL = (o) => { DisableURLButtons = (bool)o; };
            // These four subscriptions live as long as this view model. Only UnregisterMessages
            // removes them. Close always calls it; SaveAndClose calls it only when at least one
            // Closed handler is attached.
            Notifier.Instance.Register(actliblock, EVRIVIKMessages.isLibraryLocked, true);
            Notifier.Instance.Register(actAtt, EVRIVIKMessages.isAttachmentSelected, true);
            Notifier.Instance.Register(actLibmgmt, EVRIVIKMessages.inLibMgmtWindow, true);
            Notifier.Instance.Register(actDisableURL, EVRIVIKMessages.DisableLibUrlControls, true);
        }

        #region Properties

        /// <summary>
        /// property for isAttchmentSelected.
        /// </summary>
        public bool IsAttachSelected
        {
            get { return isAttachSelected; }
            set
            {
                // The value is stored without a change notification. Its only reader in this class
                // is DisableAttachUrlControls, which uses it to keep Open enabled while an
                // attachment is selected and is re-run on every set.
                isAttachSelected = value;
                this.DisableAttachUrlControls();
            }
        }

        /// <summary>
        /// property to diasble attachmenturl buttons.
        /// </summary>
        public bool DisableURLButtons
        {
            get { return disableUrlButtons; }
            set
            {
                // DisableAttachUrlControls does not read this flag. Setting it, to any value,
                // simply re-applies the lock-driven button state to the current attachments view
                // model.
                disableUrlButtons = value;
                this.DisableAttachUrlControls();
            }
        }

        /// <summary>
        /// property for islibmanagement window open
        /// </summary>
        public bool InLibManagementWindow
        {
            // Written by the inLibMgmtWindow message. IsLibraryLocked reads it to decide whether
            // Add URL is switched off, and UsecasePageClosed passes it to
            // UseCase_properties.TakeResult.
            get;
            set;
        }

        /// <summary>
        /// property for lock.
        /// </summary>
        public bool IsLibraryLocked
        {
            get { return this.isLibLocked; }
            set
            {
                // Writes the same field that the isLibraryLocked message writes directly. Only
                // this path raises IsLibraryLocked, and only this path turns off Add URL, which it
                // does when an attachments view model exists and the dialog sits inside the
                // library management window.
                if (isLibLocked != value)
                {
                    this.isLibLocked = value;
                    OnPropertyChanged("IsLibraryLocked");
                    if ((attachmnetsVM != null) && (InLibManagementWindow))
                    {
                        attachmnetsVM.AddURLEnable = false;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the current subsystem.
        /// </summary>
        /// <value>The current subsystem.</value>
        public Subsystem CurrentSubSystem
        {
            get
            {
                return subsystem;
            }
            set
            {
                // Assigning a subsystem, null included, rebuilds the attachments and CCF child
                // view models, so neither keeps pointing at a previous subsystem. The CCF model
                // copies the current iso and iec flags. When ProjectStandard changes later, its
                // setter pushes the new flags into this same ccfVM instance.
                subsystem = value;

                //Whenever the object changes, need to have a new attachments viewmodel
                attachmnetsVM = new AttachmentsComponentViewModel()
                {
                    AvailAttachments = subsystem
                };

                //Whenever the object changes, need to have a new CCF viewmodel
                ccfVM = new CCFViewModel()
                {
                    Iso = this.iso,
                    Iec = this.iec
                };
                // Both child models were replaced above, so bindings to SSAttachementsVM and CCFVM
                // are told to fetch the new instances before the view is refreshed.
                OnPropertyChanged("SSAttachementsVM");
                OnPropertyChanged("CCFVM");
                // For a non-null subsystem the controller's calculation standard follows iso:
                // ISO13849_1 when true, otherwise IEC62061. Child events are bound after that.
                // UpdateView then resets every checkbox, index and enable flag from the new
                // object. With a null subsystem UpdateView does nothing.
                if (subsystem != null)
                {
                    ProjectController.GetInstance.SetCalculationStandard(iso ? Standard.ISO13849_1 : Standard.IEC62061);
                    ProjectController.GetInstance.BindChildEvents(subsystem);
                }
                UpdateView();
            }
        }

        /// <summary>
        /// Gets the attachments view model.
        /// </summary>
        /// <value>The attachments view model.</value>
        public AttachmentsComponentViewModel SSAttachementsVM
        {
            get
            {
                // Replaced whenever the subsystem, the standard or the loaded use case changes.
                // Bindings learn about each replacement through the SSAttachementsVM notification
                // raised by CurrentSubSystem and by updateAttachemnets.
                return attachmnetsVM;
            }

        }

        /// <summary>
        /// Gets or sets the CCF vm.
        /// </summary>
        /// <value>The CC FVM.</value>
        public CCFViewModel CCFVM
        {
            get { return this.ccfVM; }
        }      
      
        /// <summary>
        /// add to lib property
        /// </summary>
        public bool AddtoLib
        {
            get
            {
                return addtolib;
            }
            set
            {
                // Recomputed by CategoryIndex and by the channel checkboxes. In mode 3, the value
                // the components checkbox sets, it is true only when every channel the category
                // needs holds at least one element. In other modes it is set true.
                if (addtolib != value)
                {
                    addtolib = value;
                    OnPropertyChanged("AddtoLib");
                }
            }
        }
        /// <summary>
        /// New usecase flag
        /// </summary>
        public bool NewUC
        {
            get
            {
                return newuc;
            }
            set
            {
                if (newuc != value)
                {
                    // A request to switch the flag on is forced to false while isLibLocked is
                    // false; switching it off always succeeds. Example: with newuc false and
                    // isLibLocked false, NewUC = true stores false again. The notification still
                    // fires, because the requested value differed from the stored one.
                    if (value == true && !isLibLocked)
                    {
                        this.newuc = false;
                    }
                    else
                    {
                        this.newuc = value;
                    }
                    OnPropertyChanged("NewUC");
                }
            }
        }

        /// <summary>
        /// Gets or sets the current device.
        /// </summary>
        /// <value>The current device.</value>
        public Device CurrentDevice
        {
            get
            {
                return currentDevice;
            }
            set
            {
                // The field is assigned before anything else, so CurrentDevice already returns the
                // new device inside the setters that the index assignments below trigger.
                currentDevice = value;

                // A non-null device fills the use case list from the library. For a subsystem that
                // came from the library, GetUsecasesByDeviceIdandProjstandard filters by this
                // dialog's iso flag and the device's IsSubsystem value. Otherwise every use case
                // of the device is offered. CurrentSubSystem is read here, so it must already be
                // set.
                if (currentDevice != null)
                {
                    //if from lib open original standard usecases
                    if (CurrentSubSystem.FromLib)
                    {
                        //Load all usecases corresponding to the device
                        useCases = LibraryManagerDA.GetUsecasesByDeviceIdandProjstandard(currentDevice.DeviceId.ToString(CultureInfo.InvariantCulture), this.iso, currentDevice.IsSubsystem, null);
                    }
                    else
                    {
                        //load all usecases corresponding to device
                        useCases = LibraryManagerDA.GetAllUsecasesByDeviceId(currentDevice.DeviceId.ToString(CultureInfo.InvariantCulture));
                    }

                    // A missing manufacturer name is looked up and written onto the device object
                    // itself, so later reads of the same device need no lookup. An unknown
                    // manufacturer id leaves the name empty.
                    if (string.IsNullOrEmpty(currentDevice.Manufacturername))
                    {
                        //Add manufacture name
                        var mfr = LibraryManagerDA.GetManufacturer(currentDevice.ManufatureId);
                        if (mfr != null)
                        {
                            CurrentDevice.Manufacturername = mfr.ManufacturerName;
                        }
                    }
                    
                    //Usecase index initialization.
                    if ((subsystem != null) && !String.IsNullOrEmpty(subsystem.Usecase) && (useCases != null))
                    {
                        // subsystem.Usecase stores the use case id as text. It is parsed with the
                        // invariant culture for each candidate and matched against UsecaseId. An
                        // id no longer in the list falls back to index 0. Text that is not a
                        // number makes Convert.ToInt32 throw a FormatException.
                        var usecase = useCases.Where(uc => uc.UsecaseId == Convert.ToInt32(subsystem.Usecase, CultureInfo.InvariantCulture)).FirstOrDefault();
                        // UseCaseIndex runs its full setter: it may ask for confirmation, reload
                        // type tables and refresh the view. The setter returns early when the
                        // index is unchanged, so reselecting the same position does nothing.
                        UseCaseIndex = (usecase != null) ? useCases.IndexOf(usecase) : 0;
                    }
                    else
                    {
                        // With no stored use case, no subsystem or no list, the first entry is
                        // selected. For a fresh subsystem this loads that use case's tables
                        // through the UseCaseIndex setter.
                        UseCaseIndex = 0;
                    }

                    //Version index. Take device version of usecase has no version (e.g. custom usecase)
                    versions = new ObservableCollection<string>();
                    // Only one version is offered: the subsystem's own DeviceVersion when set,
                    // otherwise the device's Version. VersionIndex 0 selects it. This line reads
                    // subsystem, so it expects a subsystem to be assigned.
                    versions.Add(string.IsNullOrEmpty(subsystem.DeviceVersion) ? currentDevice.Version : subsystem.DeviceVersion);
                    VersionIndex = 0;
                }
                else
                {
                    // With no device there is nothing to look up. A single unsaved Usecase fills
                    // the list, named after the subsystem's stored use case name or, failing that,
                    // the localized custom use case name.
                    useCases = new ObservableCollection<Usecase>();

                    if (subsystem != null)
                    {
                        useCases.Add(new Usecase()
                       {
                           UsecaseName = !string.IsNullOrEmpty(subsystem.UsecaseName) ? subsystem.UsecaseName : Localization.Custom_Usecase
                       });
                    }
                    else
                    {
                        useCases.Add(new Usecase()
                        {
                            UsecaseName = Localization.Custom_Usecase
                        });
                    }

                    // Index 0 always exists here, because exactly one entry was added just above.
                    UseCaseIndex = 0;

                    //Version index. Take device version of usecase has no version (e.g. custom usecase)
                    versions = new ObservableCollection<string>();
                    // Without a device, a subsystem with no DeviceVersion gets the fixed version
                    // 000.000.001 in the list.
                    versions.Add(string.IsNullOrEmpty(subsystem.DeviceVersion) ? "000.000.001" : subsystem.DeviceVersion);
                    VersionIndex = 0;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [iso standard selected].
        /// </summary>
        /// <value><c>true</c> if [iso standard selected]; otherwise, <c>false</c>.</value>
        public bool Iso
        {
            get { return iso; }
            set
            {
                if (iso != value)
                {
                    // Iso_StandardTypes and PFHD_StandardTypes are computed from this flag and
                    // have no setters, so they are re-announced together with Iso.
                    iso = value;
                    OnPropertyChanged("Iso");
                    OnPropertyChanged("Iso_StandardTypes");
                    OnPropertyChanged("PFHD_StandardTypes");
                    // Only switching ISO on does further work. Switching it off needs no step
                    // here, because ProjectStandard always follows Iso with Iec = !iso, and the
                    // Iec setter performs the load.
                    if (iso)
                    {
                        // When this runs inside the ProjectStandard setter, projectStandard
                        // already holds this value. Its Equals check turns the nested assignment
                        // into a no-op and stops any recursion.
                        this.ProjectStandard = Localization.Step1_standard_Iso;
                        this.CCFManualContent = Localization.Subsystem_properties_ccfIsoManually;
                        if (subsystem != null)
                        {
                            if (iso)
                            {
                                // Because iso is true at this point, the ISO shadow is loaded into
                                // the live subsystem. copysbdata clears the live values first, so
                                // a null isosb leaves them cleared. The attachments view model is
                                // then rebuilt so it shows the copied lists.
                                copysbdata(subsystem, isosb, iso);
                            }
                            else
                            {
                                copysbdata(subsystem, iecsb, iso);
                            }
                            updateAttachemnets();
                        }
                        // In mode 5, the output mode, the CCF panel opens only when the output
                        // part box is ticked and the category index is at least 3. In other modes,
                        // index 3 or higher is enough. Example: Category2 maps to index 3, so it
                        // already opens the panel.
                        if (subsystem != null && subsystem.IsoModeType == 5)
                        {
                            if (subsystem.IsOutputPartChecked)
                            {
                                CCFStackPanelEnable = categoryIndex >= 3;
                            }
                            else
                            {
                                CCFStackPanelEnable = false;
                            }
                        }
                        else
                        {
                            CCFStackPanelEnable = categoryIndex >= 3;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// property used for IsoStandard binding
        /// </summary>
        public bool Iso_StandardTypes
        {
            get
            {
                // True only for ISO outside output mode. Both IsoOutputChecked and Iso raise this
                // name when they change.
                return iso && !IsoOutputChecked;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [iec standard selected].
        /// </summary>
        /// <value><c>true</c> if [iec standard selected]; otherwise, <c>false</c>.</value>
        public bool Iec
        {
            get { return iec; }
            set
            {
                if (iec != value)
                {
                    // Unlike Iso, this setter raises only its own name. The derived ISO properties
                    // are announced by the Iso setter, which changes in the same ProjectStandard
                    // call.
                    iec = value;
                    OnPropertyChanged("Iec");
                    // Mirrors Iso: only switching IEC on does work. The IEC shadow is loaded into
                    // the live subsystem, and the attachments view model is rebuilt afterwards.
                    if (iec)
                    {
                        this.ProjectStandard = Localization.Step1_standard_Iec;
                        this.CCFManualContent = Localization.Subsystem_properties_ccfIecManually;
                        if (subsystem != null)
                        {
                            if (!iec)
                            {
                                if (isosb == null)
                                {
                                    subsystem.AttachmentsList.Clear();
                                    subsystem.URLsList.Clear();
                                }
                                copysbdata(subsystem, isosb, iso);
                            }
                            else
                            {
                                // Taken whenever IEC is switched on. With no IEC shadow yet, the
                                // live attachments and URLs are emptied explicitly before
                                // copysbdata clears the remaining values and leaves the subsystem
                                // blank.
                                if (iecsb == null)
                                {
                                    subsystem.AttachmentsList.Clear();
                                    subsystem.URLsList.Clear();
                                }
                                copysbdata(subsystem, iecsb, iso);
                            }
                            updateAttachemnets();
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Gets or sets the project standard.
        /// </summary>
        /// <value>The project standard.</value>
        public string ProjectStandard
        {
            get { return projectStandard; }
            set
            {
                // A switch of standard is a save followed by a load. Before the new value is
                // stored, the live subsystem is copied into the shadow of the standard being left:
                // isosb when leaving ISO, iecsb otherwise. The Iso and Iec setters below then copy
                // the other shadow back into the live subsystem.
                if (!projectStandard.Equals(value))
                {
                    // flag records that the ISO shadow had to be created just now. If so, the live
                    // icon path is taken back from isosb after the load.
                    bool flag = false;
                    // On the first assignment projectStandard is still empty, so the IEC branch
                    // runs. When a subsystem exists, it creates iecsb and fills it with IEC fields
                    // from the initial values, because the third argument compares the empty
                    // string with ISO and yields false.
                    if (projectStandard.Equals(Localization.Step1_standard_Iso))
                    {
                        if (subsystem != null && isosb == null)
                        {
                            flag = true;
                            isosb = new Subsystem();
                        }
                        // The third argument selects which field set copysbdata copies, here the
                        // ISO set, into the shadow. addChildelements then copies the channel list
                        // across, but only for devices whose IsSubsystem is 2 or 6.
                        this.copysbdata(this.isosb, subsystem, projectStandard.Equals(Localization.Step1_standard_Iso));
                        addChildelements(subsystem, isosb);
                        if (isosb != null)
                        {
                            // The shadow keeps the OK state last reported through
                            // StandardSelectionChangedCommand. SaveAndClose cross-checks and
                            // re-evaluates a shadow only while its OkState is true.
                            isosb.OkState = Okstate;
                        }
                    }
                    else
                    {
                        if (subsystem != null && iecsb == null)
                        {
                            iecsb = new Subsystem();
                        }
                        this.copysbdata(this.iecsb, subsystem, projectStandard.Equals(Localization.Step1_standard_Iso));
                        addChildelements(subsystem, iecsb);
                        if (iecsb != null)
                        {
                            iecsb.OkState = Okstate;
                        }

                    }

                    // The new value is stored before Iso and Iec are set, which keeps their nested
                    // ProjectStandard assignment from entering this block again.
                    projectStandard = value;
                    OnPropertyChanged("ProjectStandard");
                    // Any value other than the localized ISO string, including the IEC string,
                    // selects IEC.
                    Iso = projectStandard.Equals(Localization.Step1_standard_Iso);
                    Iec = !iso;
                    //Reset CCF values etc
                    if (flag && subsystem != null)
                    {
                        // This runs only when the ISO shadow was created in this call, which means
                        // the standard being left was ISO. That shadow was filled from the live
                        // subsystem before the load, so copying its icon path restores the icon
                        // the subsystem showed before the switch.
                        this.subsystem.IconFilePath = this.isosb.IconFilePath;
                    }
                    // The CCF view model was built with the old flags, so it is told about the new
                    // standard here instead of being rebuilt.
                    if (ccfVM != null)
                    {
                        ccfVM.Iso = iso;
                        ccfVM.Iec = iec;
                    }
                    if (subsystem != null)
                    {
                        // The controller's calculation standard and event bindings follow the
                        // switch. ISOStandard records which standard the live values now belong
                        // to, and copysbdata later copies that field into a shadow.
                        ProjectController.GetInstance.SetCalculationStandard(iso ? Standard.ISO13849_1 : Standard.IEC62061);
                        ProjectController.GetInstance.BindChildEvents(subsystem);
                        subsystem.ISOStandard = iso;
                    }

                    //Set Symmetrisation checkbox and time unit
                    if (subsystem != null && !string.IsNullOrEmpty(subsystem.Usecase) && this.CurrentDevice != null)
                    {
                        // For devices with IsSubsystem 2 or 6 and a chosen use case, the mode is
                        // forced to 3 (components) for either standard. UpdateView repeats this,
                        // whether or not a use case is chosen.
                        if (this.CurrentDevice.IsSubsystem == 2 || this.CurrentDevice.IsSubsystem == 6)
                        {
                            this.subsystem.IsoModeType = 3;
                        }
                    }
                    // SetIcon fills an empty icon path from either shadow. UpdateView then
                    // re-derives the checkboxes, indexes and enable flags for the standard that is
                    // now visible.
                    SetIcon();
                    UpdateView();
                }
            }
        }
        
        /// <summary>
        /// This methiod is to copy the entire sb data of invisible standard to the visible standard
        /// </summary>
        /// <param name="currsb"></param>
        /// <param name="targetsb"></param>
        /// <param name="param"></param>
        private void copysbdata(Subsystem currsb, Subsystem targetsb, bool param)
        {
            // Data flows from targetsb into currsb. param true copies the ISO field set (category,
            // PL, MTTFd, CCF score, category requirements); false copies the IEC set (channel
            // count, SIL, T1, T2, SFF, CCF factor). isDevSubSystemOrNone goes to Clearvalues and
            // is true for devices whose IsSubsystem is 2 or 6. A null currsb makes the call do
            // nothing.
            bool isDevSubSystemOrNone = this.CurrentDevice != null && (this.CurrentDevice.IsSubsystem == 2 || this.CurrentDevice.IsSubsystem == 6);
            if (param)
            {
                //Update the iso standard value 
                if (currsb != null)
                {
                    // Clearing happens before targetsb is checked, so a null source still wipes
                    // the destination's values.
                    currsb.Clearvalues(isDevSubSystemOrNone);
                    if (targetsb != null)
                    {
                        currsb.ISOStandard = targetsb.ISOStandard;
                        currsb.IsoModeType = targetsb.IsoModeType;
                        // The destination's attachment and URL lists are emptied here and refilled
                        // from the source's lists further down, so the copy ends with exactly the
                        // source's entries.
                        currsb.AttachmentsList.Clear();
                        currsb.URLsList.Clear();
                        currsb.Name = targetsb.Name;
                        currsb.Description = targetsb.Description;
                        currsb.Category = targetsb.Category;
                        currsb.PerformanceLevel = targetsb.PerformanceLevel;
                        currsb.PFHd = targetsb.PFHd;
                        currsb.PFHdstr = targetsb.PFHdstr;
                        currsb.PFHdlink = targetsb.PFHdlink;
                        currsb.Manualccf = targetsb.Manualccf;
                        currsb.CCFscorevalue = targetsb.CCFscorevalue;
                        currsb.CCFScore = targetsb.CCFScore;
                        currsb.CCFtable = targetsb.CCFtable;
                        currsb.TMstr = targetsb.TMstr;

                        currsb.Testchannel = targetsb.Testchannel;
                        currsb.IsExpertMode = targetsb.IsExpertMode;

                        currsb.ExtendMTTFd = targetsb.ExtendMTTFd;
                        currsb.Symmetrization = targetsb.Symmetrization;
                        currsb.EffectiveCategory = targetsb.EffectiveCategory;

                        currsb.Basicsafety = targetsb.Basicsafety;
                        currsb.Welltriedcomponents = targetsb.Welltriedcomponents;
                        currsb.Welltriedsafety = targetsb.Welltriedsafety;
                        currsb.Singlefaulttolerant = targetsb.Singlefaulttolerant;
                        currsb.Demandrate = targetsb.Demandrate;
                        currsb.DemandrateSel = targetsb.DemandrateSel;
                        currsb.T10ProvenInUseData = targetsb.T10ProvenInUseData;
                        currsb.MTTFdTestChannel10Yrs = targetsb.MTTFdTestChannel10Yrs;

                        currsb.ProvenInUseOrWellTried = targetsb.ProvenInUseOrWellTried;

                        currsb.IsOutputPartChecked = targetsb.IsOutputPartChecked;
                        currsb.Diagnosticcheck = targetsb.Diagnosticcheck;
                        currsb.MTTFdTE = targetsb.MTTFdTE;
                        currsb.Faultreaction = targetsb.Faultreaction;
                        currsb.Accumulatefault = targetsb.Accumulatefault;
                        currsb.MTTFdstr = targetsb.MTTFdstr;
                        currsb.DCstrISO = targetsb.DCstrISO;
                        // In mode 4, the value the FE checkbox sets, FaultExclusion is forced
                        // true. FaultExclusion is not copied otherwise, so in other modes it keeps
                        // whatever Clearvalues left.
                        if (currsb.IsoModeType == 4)
                        {
                            currsb.FaultExclusion = true;
                        }
                        currsb.FaultExclusionDescription = targetsb.FaultExclusionDescription;
                        currsb.IconFilePath = targetsb.IconFilePath;
                        // Libmode is set on every subsystem that receives a copy, whatever it held
                        // before.
                        currsb.Libmode = true;


                        foreach (Attachments attach in targetsb.AttachmentsList)
                        {
                            currsb.AttachmentsList.Add(attach);
                        }
                        foreach (URLs url in targetsb.URLsList)
                        {
                            currsb.URLsList.Add(url);
                        }

                        // The library source information is refreshed from the current device
                        // after the fields are copied, so the destination carries the device's
                        // data rather than the source's.
                        LibraryManagerHelper.UpdateLibInfo(currsb, this.CurrentDevice, false);

                        // In mode 2 (MTTFd), an empty ISO DC text also clears DCinlimit on the
                        // destination.
                        if (string.IsNullOrEmpty(currsb.DCstrISO))
                        {
                            if (currsb.IsoModeType == 2)
                            {
                                currsb.DCinlimit = false;
                            }
                        }
                    }
                }
            }
            else
            {
                //Update the iec standard value 
                if (currsb != null)
                {
                    // The IEC path also clears before checking targetsb, so a null source blanks
                    // the destination here too.
                    currsb.Clearvalues(isDevSubSystemOrNone);
                    if (targetsb != null)
                    {
                        // The IEC set copies fields shared with ISO (name, description, PFHd,
                        // link, manual CCF, fault exclusion, icon) plus the IEC-only ones below.
                        currsb.ISOStandard = targetsb.ISOStandard;
                        currsb.IsoModeType = targetsb.IsoModeType;
                        currsb.AttachmentsList.Clear();
                        currsb.URLsList.Clear();
                        currsb.Name = targetsb.Name;
                        currsb.Description = targetsb.Description;
                        // ChannelCount is copied here for every mode, while the Channels
                        // collection itself is copied further down only when the source is in mode
                        // 3.
                        currsb.ChannelCount = targetsb.ChannelCount;
                        currsb.CCFfactorvalue = targetsb.CCFfactorvalue;
                        currsb.CCFfactor = targetsb.CCFfactor;
                        currsb.CCFtable = targetsb.CCFtable;
                        currsb.SIL = targetsb.SIL;

                        currsb.PFHd = targetsb.PFHd;
                        currsb.PFHdstr = targetsb.PFHdstr;
                        currsb.PFHdlink = targetsb.PFHdlink;
                        currsb.Manualccf = targetsb.Manualccf;
                        currsb.T1str = targetsb.T1str;
                        currsb.DCstrISO = targetsb.DCstrISO;
                        currsb.DCstrIEC = targetsb.DCstrIEC;
                        currsb.T2Mandatory = targetsb.T2Mandatory;
                        currsb.T2str = targetsb.T2str;
                        currsb.T2Index = targetsb.T2Index;
                        // Same mode 4 rule as the ISO path: FaultExclusion is forced true, and its
                        // description is copied in every mode.
                        if (currsb.IsoModeType == 4)
                        {
                            currsb.FaultExclusion = true;
                        }
                        currsb.FaultExclusionDescription = targetsb.FaultExclusionDescription;

                        currsb.SFFstr = targetsb.SFFstr;
                        currsb.IconFilePath = targetsb.IconFilePath;
                        currsb.Libmode = true;

                        foreach (Attachments attach in targetsb.AttachmentsList)
                        {
                            currsb.AttachmentsList.Add(attach);
                        }
                        foreach (URLs url in targetsb.URLsList)
                        {
                            currsb.URLsList.Add(url);
                        }

                        LibraryManagerHelper.UpdateLibInfo(currsb, this.CurrentDevice, false);

                        // The IEC PFHd value and text are copied only when the destination's mode,
                        // already copied from the source, is 3 or 4.
                        if (currsb.IsoModeType == 4 || currsb.IsoModeType == 3)
                        {
                            currsb.IECPFHd = targetsb.IECPFHd;
                            currsb.IECPFHdstr = targetsb.IECPFHdstr;
                        }
                        // The source's Channels collection is assigned to the destination only in
                        // mode 3, where the channels hold the component elements.
                        if (targetsb.IsoModeType == 3)
                        {
                            currsb.Channels = targetsb.Channels;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used to add the child elements of the subsystem from one standard to another.
        /// </summary>
        /// <param name="currsb"></param>
        /// <param name="targetsb"></param>
        private void addChildelements(Subsystem currsb, Subsystem targetsb)
        {
            // Copies from currsb to targetsb. The target's channel list is cleared and refilled
            // from the source, and only for devices whose IsSubsystem is 2 or 6. A null device, a
            // null subsystem or any other device kind leaves the target untouched.
            if (currsb != null && targetsb != null && (this.CurrentDevice != null))
            {
                if ((this.CurrentDevice.IsSubsystem == 2 || this.CurrentDevice.IsSubsystem == 6))
                {
                    targetsb.Channels.Clear();
                    foreach (Channel chan in currsb.Channels)
                    {
                        targetsb.Channels.Add(chan);
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the CCF manual content.
        /// </summary>
        /// <value>The CCF manual content.</value>
        public string CCFManualContent
        {
            get { return ccfManualContent; }
            set
            {
                // Holds the localized hint for manual CCF entry. The Iso and Iec setters swap it
                // when the standard switches on.
                if (!ccfManualContent.Equals(value))
                {
                    ccfManualContent = value;
                    OnPropertyChanged("CCFManualContent");
                }
            }
        }

        /// <summary>
        /// Gets the Project standards.
        /// </summary>
        /// <value>The source.</value>
        public ObservableCollection<string> ProjectStandards
        {
            get
            {
                // Built once, ISO first, then IEC. ProjectStandard and the Iso setter compare
                // against these same localized strings, so the combo values must stay identical to
                // them.
                if (projectStandards == null)
                {
                    projectStandards = new ObservableCollection<string>();
                    projectStandards.Add(Localization.Step1_standard_Iso);
                    projectStandards.Add(Localization.Step1_standard_Iec);
                }
                return projectStandards;
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is expert.
        /// </summary>
        /// <value><c>true</c> if this instance is expert; otherwise, <c>false</c>.</value>
        public bool IsExpert
        {
            get { return isExpert; }
            set
            {
                if (isExpert != value)
                {
                    // Read when a use case loads or is reselected, to copy expert mode onto the
                    // subsystem. Changing it alone does not touch the subsystem.
                    isExpert = value;
                    OnPropertyChanged("IsExpert");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is editable.
        /// </summary>
        /// <value><c>true</c> if this instance is editable; otherwise, <c>false</c>.</value>
        public bool IsEditable
        {
            get { return isEditable; }
            set
            {
                if (isEditable != value)
                {
                    isEditable = value;
                    OnPropertyChanged("IsEditable");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the PL selection enable.
        /// </summary>
        /// <value>
        /// IsoPLEnabled
        /// </value>
        public bool IsoPLEnabled
        {
            get { return isoPLEnabled; }
            set
            {
                // Like every enable flag in this class, it is change-guarded, so assigning the
                // current value raises nothing. UpdateView relies on that when it re-applies all
                // flags on each refresh.
                if (isoPLEnabled != value)
                {
                    isoPLEnabled = value;
                    OnPropertyChanged("IsoPLEnabled");
                }
            }
        }

        /// <summary>
        /// IsoOutputWtReliabilityEnabled property
        /// </summary>
        public bool IsoOutputWtReliablityEnabled
        {
            get
            {
                return isoOutputWtReliablityEnabled;
            }
            set
            {
                if (isoOutputWtReliablityEnabled != value)
                {
                    isoOutputWtReliablityEnabled = value;
                    OnPropertyChanged("IsoOutputWtReliablityEnabled");
                }
            }
        }

        /// <summary>
        /// Flag to indicate if output without reliability.
        /// </summary>
        public bool IsSSWithoutReliability
        {
            get
            {
                if (subsystem != null)
                {
                    // True in mode 5 (output mode) and false without a subsystem. It has no
                    // setter, so RequirementsVisible re-announces it for bindings.
                    return subsystem.IsoModeType == 5;
                }
                return false;
            }
        }

        /// <summary>
        /// IsoPLChecked property
        /// </summary>
        public bool IsoPLChecked
        {
            get
            {
                return isoPLChecked;
            }
            set
            {
                if (isoPLChecked != value)
                {
                    isoPLChecked = value;
                    OnPropertyChanged("IsoPLChecked");
                    // Only ticking acts. Unticking changes nothing, and the mode moves only when
                    // another mode checkbox is ticked.
                    if (isoPLChecked)
                    {
                        if (subsystem != null)
                        {
                            // Mode 1 is the PL mode. SetPL and SetCategory push the stored PL and
                            // category into PLIndex and CategoryIndex. Those setters write the
                            // values back and derive the linked PFHd and the CCF and category
                            // enable flags.
                            subsystem.IsoModeType = 1;
                            SetPL();
                            SetCategory();
                        }
                        // Library subsystems keep the category and lifetime inputs locked. Project
                        // subsystems get them unlocked again, for example after output mode with
                        // the output part unticked had turned them off.
                        if (subsystem != null && !subsystem.FromLib)
                        {
                            if (!CategoryCmbEnable)
                            {
                                CategoryCmbEnable = true;
                            }
                            if (!IsLifeTimeEnabled)
                            {
                                IsLifeTimeEnabled = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the Iso output part checkbox
        /// </summary>
        public bool IsoOutputChecked
        {
            get { return isoOutputChecked; }
            set
            {
                if (isoOutputChecked != value)
                {
                    isoOutputChecked = value;
                    OnPropertyChanged("IsoOutputChecked");
                    OnPropertyChanged("Iso_StandardTypes");
                    OnPropertyChanged("PFHD_StandardTypes");
                    // Mode 5: the category and lifetime inputs unlock only when the subsystem's
                    // output part box is ticked and it does not come from the library.
                    // HandleOutputPart applies the same rule when that box is toggled later.
                    if (isoOutputChecked)
                    {
                        if (subsystem != null && subsystem.IsOutputPartChecked && !subsystem.FromLib)
                        {
                            CategoryCmbEnable = true;
                            IsLifeTimeEnabled = true;
                        }
                        else
                        {
                            CategoryCmbEnable = false;
                            IsLifeTimeEnabled = false;
                        }
                        // The mode is set before SetCategory so that the CategoryIndex setter
                        // takes its mode 5 branch and rebuilds the PL list for the category.
                        if (subsystem != null)
                        {
                            subsystem.IsoModeType = 5;
                            // The stored PL is captured first. In mode 5 the CategoryIndex setter
                            // replaces the PL list and selects the recommended PL, which writes
                            // that PL into the subsystem. SetPLSpecialType then reselects the
                            // original PL when the category's list offers it, and SetDCavgType
                            // syncs the DC selection.
                            PerformanceLevel pl = subsystem.PerformanceLevel;
                            this.SetCategory();
                            this.SetPLSpecialType(pl);
                            SetDCavgType();
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the lifetime enable
        /// </summary>
        public bool IsLifeTimeEnabled
        {
            get
            {
                return _isLifeTimeEnabled;
            }
            set
            {
                if (_isLifeTimeEnabled != value)
                {
                    _isLifeTimeEnabled = value;
                    OnPropertyChanged("IsLifeTimeEnabled");
                }
            }
        }
        
        /// <summary>
        /// readonly property for PFHD_StandardType.
        /// Inactive only if isIso and isOutPut.
        /// </summary>
        public bool PFHD_StandardTypes
        {
            get
            {
                // False only when ISO is selected and output mode is ticked. IEC, or neither flag
                // set, returns true.
                if (Iec)
                {
                    return true;
                }
                else if (Iso)
                {
                    if (!IsoOutputChecked)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the MTTFd selection enable
        /// </summary>
        public bool IsoMTTFdEnabled
        {
            get { return isoMTTFdEnabled; }
            set
            {
                if (isoMTTFdEnabled != value)
                {
                    isoMTTFdEnabled = value;
                    OnPropertyChanged("IsoMTTFdEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [iso mttfd selected].
        /// </summary>
        /// <value><c>true</c> if [iso mttfd selected]; otherwise, <c>false</c>.</value>
        public bool IsoMTTFdChecked
        {
            get
            {
                return isoMTTFdChecked;
            }
            set
            {
                if (isoMTTFdChecked != value)
                {
                    isoMTTFdChecked = value;
                    OnPropertyChanged("IsoMTTFdChecked");
                    if (isoMTTFdChecked)
                    {
                        if (subsystem != null)
                        {
                            // Mode 2 (MTTFd). Unlike the PL mode it re-syncs only the category,
                            // and PLIndex keeps its value.
                            subsystem.IsoModeType = 2;
                            SetCategory();
                        }
                        // Same unlock rule as the PL mode: project subsystems regain the category
                        // and lifetime inputs, library ones keep them locked.
                        if (subsystem != null && !subsystem.FromLib)
                        {
                            if (!CategoryCmbEnable)
                            {
                                CategoryCmbEnable = true;
                            }
                            if (!IsLifeTimeEnabled)
                            {
                                IsLifeTimeEnabled = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the components selection enable
        /// </summary>
        public bool IsoComponentsEnabled
        {
            get { return isoCompEnabled; }
            set
            {
                if (isoCompEnabled != value)
                {
                    isoCompEnabled = value;
                    OnPropertyChanged("IsoComponentsEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [iso components selected].
        /// </summary>
        /// <value><c>true</c> if [iso components selected]; otherwise, <c>false</c>.</value>
        public bool IsoComponentsChecked
        {
            get
            {
                return isoCompChecked;
            }
            set
            {
                if (isoCompChecked != value)
                {
                    isoCompChecked = value;
                    OnPropertyChanged("IsoComponentsChecked");
                    if (isoCompChecked)
                    {
                        if (subsystem != null)
                        {
                            // Mode 3 (components). The CategoryIndex setter uses the category to
                            // check that the channels hold elements before AddtoLib is allowed.
                            subsystem.IsoModeType = 3;
                            SetCategory();
                        }
                        if (subsystem != null && !subsystem.FromLib)
                        {
                            if (!CategoryCmbEnable)
                            {
                                CategoryCmbEnable = true;
                            }
                            if (!IsLifeTimeEnabled)
                            {
                                IsLifeTimeEnabled = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the FE selection enable
        /// </summary>
        public bool IsoFEEnabled
        {
            get { return isoFEEnabled; }
            set
            {
                if (isoFEEnabled != value)
                {
                    isoFEEnabled = value;
                    OnPropertyChanged("IsoFEEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [iso anlass disable selected].
        /// </summary>
        /// <value><c>true</c> if [iso anlass disable selected]; otherwise, <c>false</c>.</value>
        public bool IsoFEChecked
        {
            get
            {
                return isoFEChecked;
            }
            set
            {
                if (isoFEChecked != value)
                {
                    isoFEChecked = value;
                    OnPropertyChanged("IsoFEChecked");
                    if (isoFEChecked)
                    {
                        if (subsystem != null)
                        {
                            // Mode 4 re-runs the whole UpdateView instead of syncing single
                            // indexes. UpdateView ticks IsoFEChecked again, which is a no-op
                            // because the value is already true.
                            subsystem.IsoModeType = 4;
                            UpdateView();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the IEC SIL selection enable
        /// </summary>
        public bool IecSILEnabled
        {
            get { return iecSILEnabled; }
            set
            {
                if (iecSILEnabled != value)
                {
                    iecSILEnabled = value;
                    OnPropertyChanged("IecSILEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [iec sil selected].
        /// </summary>
        /// <value><c>true</c> if [iec sil selected]; otherwise, <c>false</c>.</value>
        public bool IecSILChecked
        {
            get
            {
                return iecSILChecked;
            }
            set
            {
                if (iecSILChecked != value)
                {
                    iecSILChecked = value;
                    OnPropertyChanged("IecSILChecked");
                    if (iecSILChecked)
                    {
                        if (subsystem != null)
                        {
                            // IEC mode 2. SetSIL syncs SILIndex from the subsystem.
                            // UpdateSILDetails is called directly as well, because SILIndex does
                            // nothing when its value is unchanged. setchannels then ticks the
                            // channel box matching ChannelCount.
                            subsystem.IsoModeType = 2;
                            SetSIL();
                            UpdateSILDetails();
                            setchannels();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the IEC components selection enable
        /// </summary>
        public bool IecComponentsEnabled
        {
            get { return iecCompEnabled; }
            set
            {
                if (iecCompEnabled != value)
                {
                    iecCompEnabled = value;
                    OnPropertyChanged("IecComponentsEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [iec components selected].
        /// </summary>
        /// <value><c>true</c> if [iec components selected]; otherwise, <c>false</c>.</value>
        public bool IecComponentsChecked
        {
            get
            {
                return iecCompChecked;
            }
            set
            {
                if (iecCompChecked != value)
                {
                    iecCompChecked = value;
                    OnPropertyChanged("IecComponentsChecked");
                    if (iecCompChecked)
                    {
                        if (subsystem != null)
                        {
                            // IEC mode 3 re-enables the one-channel option, which UpdateSILDetails
                            // may have disabled for SIL 3 in FE mode, before the channel boxes are
                            // synced.
                            subsystem.IsoModeType = 3;
                            Channel1Enable = true;
                            setchannels();
                        }
                    }
                }
            }
        }
    
        /// <summary>
        /// Gets or sets the IEC FE selection enable
        /// </summary>
        public bool IecFEEnabled
        {
            get { return iecFEEnabled; }
            set
            {
                if (iecFEEnabled != value)
                {
                    iecFEEnabled = value;
                    OnPropertyChanged("IecFEEnabled");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether [iec anlass disable selected].
        /// </summary>
        /// <value><c>true</c> if [iec anlass disable selected]; otherwise, <c>false</c>.</value>
        public bool IecFEChecked
        {
            get
            {
                return iecFEChecked;
            }
            set
            {
                if (iecFEChecked != value)
                {
                    iecFEChecked = value;
                    OnPropertyChanged("IecFEChecked");
                    if (iecFEChecked)
                    {
                        if (subsystem != null)
                        {
                            // IEC mode 4 follows the SIL path, so the SIL 3 rule in
                            // UpdateSILDetails can move a one-channel subsystem to zero channels
                            // and disable that option.
                            subsystem.IsoModeType = 4;
                            SetSIL();
                            UpdateSILDetails();
                            setchannels();
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the index of the selected category.
        /// </summary>
        /// <value>The index of the category.</value>
        public int CategoryIndex
        {
            get
            {
                return categoryIndex;
            }
            set
            {
                if (categoryIndex != value)
                {
                    // Index 0 is "-" and indexes 1 to 5 stand for categories B, 1, 2, 3 and 4, as
                    // GetCategory maps them. subsystem is read here without a null check, so a
                    // subsystem must be assigned before the index is set.
                    categoryIndex = value;
                    OnPropertyChanged("CategoryIndex");
                    // The test option appears only for index 3 (Category 2), and symmetrisation
                    // only for 4 or 5 (Categories 3 and 4). Neither appears for library
                    // subsystems.
                    CategoryTestEnable = (categoryIndex == 3) && (!subsystem.FromLib);
                    SymmEnabled = ((categoryIndex == 4) || (categoryIndex == 5)) && (!subsystem.FromLib);

                    // With a common CCF, the panel stays closed and the CCF text is filled from
                    // SFCCF instead. Library subsystems get it in modes other than 1 and 4,
                    // project ones in every mode but 4, both only from index 3 upward. Otherwise
                    // it is emptied, and mode 0 leaves it untouched.
                    if (subsystem.CommonCCF)
                    {
                        this.CCFStackPanelEnable = false;
                        if (subsystem.IsoModeType != 0)
                        {
                            if (subsystem.FromLib)
                            {
                                if (!((subsystem.IsoModeType == 1) || (subsystem.IsoModeType == 4)) && categoryIndex >= 3)
                                    subsystem.CCFstr = SFCCF;
                                else
                                    subsystem.CCFstr = string.Empty;
                            }
                            else
                            {
                                if (subsystem.IsoModeType != 4 && categoryIndex >= 3)
                                    subsystem.CCFstr = SFCCF;
                                else
                                    subsystem.CCFstr = string.Empty;
                            }
                        }
                    }
                    else
                    {
                        // Without a common CCF, library subsystems open the panel only in modes 2
                        // and 3 from index 3 upward. Project subsystems open it from index 3
                        // upward, except that mode 5 also needs the output part box ticked.
                        if (subsystem.FromLib)
                        {
                            CCFStackPanelEnable = ((subsystem.IsoModeType == 2) || (subsystem.IsoModeType == 3)) && (categoryIndex >= 3);
                        }
                        else
                        {
                            if (subsystem.IsoModeType == 5)
                            {
                                if (subsystem.IsOutputPartChecked)
                                {
                                    CCFStackPanelEnable = categoryIndex >= 3;
                                }
                                else
                                {
                                    CCFStackPanelEnable = false;
                                }
                            }
                            else
                            {
                                CCFStackPanelEnable = categoryIndex >= 3;
                            }
                        }
                    }

                    // The category check box appears only for index 5 (Category 4) on project
                    // subsystems.
                    CategoryCheckBoxEnable = (categoryIndex == 5) && (!subsystem.FromLib);
                    // The category button is enabled for any index other than 0, except in mode 5
                    // without a ticked output part, where it stays off.
                    if (subsystem != null && (subsystem.IsoModeType == 5))
                    {
                        if (subsystem.IsOutputPartChecked)
                        {
                            CategoryBtnEnable = (categoryIndex != 0);
                        }
                        else
                        {
                            CategoryBtnEnable = false;
                        }
                    }
                    else
                    {
                        CategoryBtnEnable = (categoryIndex != 0);
                    }
                    if (subsystem != null)
                    {
                        // The category is written back before the mode 5 PL list is rebuilt,
                        // because both the recommended PL and the list are built from
                        // subsystem.Category.
                        subsystem.Category = GetCategory(categoryIndex);
                        if (subsystem.IsoModeType == 5)
                        {
                            PerformanceLevel pl = PLPFHdOutputWOReliablity.GetRecommendedPL(subsystem.Category);
                            this.SetPLSpecialType(pl);
                        }
                        // In output mode the PL list is re-announced. Its combo is enabled only
                        // for a project subsystem with a real category; Category._, shown as "-",
                        // keeps it disabled.
                        if (isoOutputChecked)
                        {
                            OnPropertyChanged("PLSpecialType");
                            if ((subsystem != null && !subsystem.FromLib) && subsystem.Category != Category._)
                            {
                                this.IsEnabledPLSpecialType = true;
                            }
                            else
                            {
                                this.IsEnabledPLSpecialType = false;
                            }
                        }
                        // In mode 3, AddtoLib needs filled channels. Category 3 or 4 needs exactly
                        // two channels that each hold an element; any other category needs exactly
                        // one filled channel. Other modes always allow adding. Example: Category 3
                        // with channel 1 filled and channel 2 empty gives false.
                        if (subsystem.IsoModeType == 3)
                        {
                            if ((subsystem.Category == Category.Category3) || (subsystem.Category == Category.Category4))
                            {
                                if (subsystem.Channels.Count == 2)
                                {
                                    bool chan1 = subsystem.Channels[0].Elements.Count > 0 ? true : false;
                                    bool chan2 = subsystem.Channels[1].Elements.Count > 0 ? true : false;
                                    this.AddtoLib = (chan1 & chan2);
                                }
                                else
                                {
                                    this.AddtoLib = false;
                                }
                            }
                            else
                            {
                                if (subsystem.Channels.Count == 1)
                                {
                                    this.AddtoLib = subsystem.Channels[0].Elements.Count > 0 ? true : false;
                                }
                                else
                                {
                                    this.AddtoLib = false;
                                }
                            }
                        }
                        else
                        {
                            this.AddtoLib = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the Level of PL
        /// </summary>
        /// <value>The source.</value>
        public ObservableCollection<string> PLS
        {
            get
            {
                if (pls == null)
                {
                    // PLIndex casts its index straight to PerformanceLevel, and SetPL maps a to e
                    // onto 1 to 5. This list order, "-" first and then a to e, must match both.
                    pls = new ObservableCollection<string>();
                    pls.Add("-");
                    pls.Add("a");
                    pls.Add("b");
                    pls.Add("c");
                    pls.Add("d");
                    pls.Add("e");
                }
                return pls;
            }
        }

        /// <summary>
        /// Gets the Level of SIL
        /// </summary>
        /// <value>The source.</value>
        public ObservableCollection<string> SILS
        {
            get
            {
                if (sils == null)
                {
                    // UpdateSILDetails casts SILIndex straight to SILCL, and SetSIL maps SIL1 to
                    // SIL3 onto 1 to 3. This order, "-" first, must match both.
                    sils = new ObservableCollection<string>();
                    sils.Add("-");
                    sils.Add("1");
                    sils.Add("2");
                    sils.Add("3");
                }
                return sils;
            }
        }

        /// <summary>
        /// property to holf plspecial type collection.
        /// </summary>
        public ObservableCollection<PLPFHdOutputWOReliablity> PLSpecialType
        {
            get
            {
                return _plspecialtype;
            }
            set
            {
                if (_plspecialtype != value)
                {
                    _plspecialtype = value;
                    OnPropertyChanged("PLSpecialType");
                }
            }
        }

        /// <summary>
        /// poperty to hold plspecial typeindex.
        /// </summary>
        public int PLSpecialTypeIndex
        {
            get
            {
                return plspecialtypeIndex;
            }
            set
            {
                if (plspecialtypeIndex != value)
                {
                    plspecialtypeIndex = value;
                    OnPropertyChanged("PLSpecialTypeIndex");
                }
            }
        }
        /// <summary>
        /// property to hold selected plItem. 
        /// </summary>
        public PLPFHdOutputWOReliablity SelectedPLItem
        {
            get
            {
                return _selectedPLItem;
            }
            set
            {
                if (_selectedPLItem != value)
                {
                    _selectedPLItem = value;
                    OnPropertyChanged("SelectedPLItem");
                    // The chosen entry writes both its PL and its PFHd text into the subsystem.
                    // SetPLSpecialType assigns only entries it actually found, so it never passes
                    // null here.
                    subsystem.PerformanceLevel = _selectedPLItem.PerformanceLevel;
                    subsystem.PFHdstr = _selectedPLItem.PFHDstr;
                }
            }
        }

        /// <summary>
        /// Gets or sets the PL special type enable.
        /// </summary>
        public bool IsEnabledPLSpecialType
        {
            get
            {
                return _isEnabledPLSpecialType;
            }
            set
            {
                if (_isEnabledPLSpecialType != value)
                {
                    _isEnabledPLSpecialType = value;
                    OnPropertyChanged("IsEnabledPLSpecialType");
                }
            }
        }

        /// <summary>
        /// Gets the PFHd exponents.
        /// </summary>
        /// <value>The source.</value>
        public ObservableCollection<string> PFHDS
        {
            get
            {
                if (pfhds == null)
                {
                    // Exponent labels from E-4 to E-10. SetPLtoPFHd selects entries by position,
                    // so index 1 is E-5, index 3 is E-7 and index 4 is E-8.
                    pfhds = new ObservableCollection<string>();
                    pfhds.Add("E-4");
                    pfhds.Add("E-5");
                    pfhds.Add("E-6");
                    pfhds.Add("E-7");
                    pfhds.Add("E-8");
                    pfhds.Add("E-9");
                    pfhds.Add("E-10");
                }
                return pfhds;
            }
        }

        /// <summary>
        /// Gets or sets the index of the selected PL.
        /// </summary>
        /// <value>The index of the PL.</value>
        public int PLIndex
        {
            get
            {
                return plIndex;
            }
            set
            {
                if (plIndex != value)
                {
                    plIndex = value;
                    OnPropertyChanged("PLIndex");
                    if (subsystem != null)
                    {
                        // The index is cast directly to PerformanceLevel and stored. SetPLtoPFHd
                        // then derives the PFHd when the PFHd is linked and the mode is 1.
                        subsystem.PerformanceLevel = (PerformanceLevel)plIndex;
                    }
                    SetPLtoPFHd();
                }
            }
        }

        /// <summary>
        /// Gets or sets the index of the selected SIL.
        /// </summary>
        /// <value>The index of the SIL.</value>
        public int SILIndex
        {
            get
            {
                return silIndex;
            }
            set
            {
                if (silIndex != value)
                {
                    silIndex = value;
                    OnPropertyChanged("SILIndex");
                    // UpdateSILDetails writes the SIL back, applies the SIL 3 channel rule and,
                    // for linked project subsystems in mode 2, recomputes the PFHd.
                    UpdateSILDetails();
                }
            }
        }

        /// <summary>
        /// Gets or sets the index of the selected PFHd.
        /// </summary>
        /// <value>The index of the PFHd.</value>
        public int PFHDIndex
        {
            get
            {
                return pfhdIndex;
            }
            set
            {
                if (pfhdIndex != value)
                {
                    pfhdIndex = value;
                    OnPropertyChanged("PFHDIndex");
                }
            }
        }

        /// <summary>
        /// Gets or sets the PFHd linked flag.
        /// </summary>
        public bool PFHDLinked
        {
            get
            {
                return pfhdLinked;
            }
            set
            {
                if (pfhdLinked != value)
                {
                    // Unlike LinkedPFHd, this flag is not written into the subsystem and triggers
                    // no recomputation.
                    pfhdLinked = value;
                    OnPropertyChanged("PFHDLinked");
                }
            }
        }

        /// <summary>
        /// Gets or sets the manual CCF enable.
        /// </summary>
        public bool CCFManualEnable
        {
            get { return ccfManualEnable; }
            set
            {
                if (ccfManualEnable != value)
                {
                    ccfManualEnable = value;
                    OnPropertyChanged("CCFManualEnable");
                }
            }
        }

        /// <summary>
        /// Gets or sets the PL combo enable.
        /// </summary>
        public bool PLCmbEnable
        {
            get { return plCmbEnable; }
            set
            {
                if (plCmbEnable != value)
                {
                    plCmbEnable = value;
                    OnPropertyChanged("PLCmbEnable");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SIL combo enable.
        /// </summary>
        public bool SILCmbEnable
        {
            get { return silCmbEnable; }
            set
            {
                if (silCmbEnable != value)
                {
                    silCmbEnable = value;
                    OnPropertyChanged("SILCmbEnable");
                }
            }
        }

        /// <summary>
        /// Gets or sets the category combo enable.
        /// </summary>
        public bool CategoryCmbEnable
        {
            get { return catCmbEnable; }
            set
            {
                if (catCmbEnable != value)
                {
                    catCmbEnable = value;
                    OnPropertyChanged("CategoryCmbEnable");
                }
            }
        }

        /// <summary>
        /// property to hold dcavg type
        /// </summary>
        public ObservableCollection<DCAvgStandardType> DCavgS
        {
            get
            {
                if (_dcavgs == null)
                {
                    // Built once from DCAvgStandardType.GetAllTypeItems. SetDCavgType looks
                    // entries up by Value and falls back to the one whose Type is "-".
                    _dcavgs = DCAvgStandardType.GetAllTypeItems();
                }
                return _dcavgs;
            }
        }

        /// <summary>
        /// proerty to hold selcted dcavgitem
        /// </summary>
        public DCAvgStandardType SelectedDCAvg
        {
            get
            {
                return _selectedDCAvgType;
            }
            set
            {
                if (_selectedDCAvgType != value)
                {
                    _selectedDCAvgType = value;
                    OnPropertyChanged("SelectedDCAvg");
                    if (subsystem != null)
                    {
                        // The chosen entry's Value becomes the subsystem's DC value. A value of
                        // exactly 0 also clears the ISO DC text, so the text and the value stay
                        // consistent.
                        subsystem.DcValue = _selectedDCAvgType.Value;
                        if (subsystem.DcValue == 0f)
                        {
                            subsystem.DCstrISO = string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// property to hold DCAVG index
        /// </summary>
        public int DCavgIndex
        {
            get
            {
                return _dcavgIndex;
            }
            set
            {
                if (_dcavgIndex != value)
                {
                    _dcavgIndex = value;
                    OnPropertyChanged("DCavgIndex");
                    if (subsystem != null)
                    {
                        // The index is cast to DCavgType. Low writes 60, Medium 90 and High 99.
                        // Any other type leaves DcValue unchanged. Example: index cast to Medium
                        // sets DcValue to 90.
                        DCavgType type = (DCavgType)_dcavgIndex;
                        if (type == DCavgType.Low)
                        {
                            subsystem.DcValue = 60f;
                        }
                        else if (type == DCavgType.Medium)
                        {
                            subsystem.DcValue = 90f;
                        }
                        else if (type == DCavgType.High)
                        {
                            subsystem.DcValue = 99f;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Readonly property for Allowed categories.
        /// </summary>
        public string CategoryAllowString
        {
            // These read-only strings come from Localization on every read and hold no state. They
            // exist only as binding sources for labels and tooltips.
            get { return Localization.Subsystem_properties_catAllow; }
        }

        /// <summary>
        /// readonly property for Reqd_Outputwithreliability mttfd.
        /// </summary>
        public string Req_OutputWOReliability_MTTFd
        {
            get { return Localization.Category_OutputWOReliability_MTTFd; }
        }

        /// <summary>
        /// readonly property for Reqd Output without reliability t10d.
        /// </summary>
        public string Req_OutputWOReliability_T10d
        {
            get { return Localization.Category_OutputWOReliability_T10; }
        }

        /// <summary>
        /// readonly property for manually mttfd tool tip.
        /// </summary>
        public string ManuallyMTTFdToolTip
        {
            get
            {
                return Localization.Subsystem_properties_manually_tooltip;
            }
        }

        /// <summary>
        /// readonly property for IECPFHd expertmode tool tip.
        /// </summary>
        public string IEC_PFHdToolTip
        {
            get { return Localization.Subsystem_properties_iecPFHD_Tooltip; }
        }

        /// <summary>
        /// readonly property for ISOPFHd expert mode tool tip
        /// </summary>
        public string ISO_PFHdToolTip
        {
            get { return Localization.Subsystem_properties_isoPFHD_Tooltip; }
        }

        /// <summary>
        /// readonly property for expert mode pfhd tooltip
        /// </summary>
        public string PFHdExpTooltip
        {
            get { return Localization.Subsystem_properties_PFHdExp_tooltip; }
        }
        
        /// <summary>
        /// Readonly property for pl PFHd tooltip
        /// </summary>
        public string PLPFHDTooltip
        {
            get { return Localization.Subsystem_properties_PL_PFHd_Tooltip; }
        }

        /// <summary>
        /// Readonly property for SIL PFHd tooltip
        /// </summary>
        public string SILPFHDTooltip
        {
            get { return Localization.Subsystem_properties_SIL_PFHd_Tooltip; }
        }

        /// <summary>
        /// Previews the s CCF key down command.
        /// </summary>
        /// <value>The preview s CCF key down command.</value>
        public ICommand PreviewCCFKeyDownCommand
        {
            get
            {
                if (previewCCFKeyDownCommand == null)
                {
                    // Commands are created lazily and cached. UnregisterMessages sets these fields
                    // to null, so a read after closing builds a new command.
                    previewCCFKeyDownCommand = new RelayCommand((param) => this.CCFFactorTextEdited());
                }
                return previewCCFKeyDownCommand;
            }
        }

        /// <summary>
        /// Gets the preview T1 key down command.
        /// </summary>
        /// <value>The preview T1 key down command.</value>
        public ICommand PreviewT1KeyDownCommand
        {
            get
            {
                if (previewT1KeyDownCommand == null)
                {
                    previewT1KeyDownCommand = new RelayCommand((param) => this.T1TextEdited());
                }
                return previewT1KeyDownCommand;
            }
        }

        /// <summary>
        /// Gets the Preview T2 key down command.
        /// </summary>
        /// <value>The preview T2 key down command.</value>
        public ICommand PreviewT2KeyDownCommand
        {
            get
            {
                if (previewT2KeyDownCommand == null)
                {
                    previewT2KeyDownCommand = new RelayCommand((param) => this.T2TextEdited());
                }
                return previewT2KeyDownCommand;
            }
        }

        /// <summary>
        /// Gets the preview Iso CCFKeyDown Command
        /// </summary>
        public ICommand PreviewIsoCCFKeyDownCommand
        {
            get
            {
                if (previewIsoCCFKeyDownCommand == null)
                {
                    previewIsoCCFKeyDownCommand = new RelayCommand((param) => this.CCFIsoTextEdited());
                }
                return previewIsoCCFKeyDownCommand;
            }
        }
        /// <summary>
        /// Handle the CCF value textBox change
        /// </summary> 
        public ICommand ManualCCFChangeCommand
        {
            get
            {
                if (manualCCFchangeCommand == null)
                {
                    // The ISO or IEC warning handler is chosen when the command runs, so it
                    // follows the standard selected at that moment rather than the one active when
                    // the command was created.
                    manualCCFchangeCommand = new RelayCommand((param) =>
                    {
                        if (iso)
                        {
                            this.CCFIsoTextEdited();
                        }
                        else
                        {
                            this.CCFFactorTextEdited();
                        }

                    });
                }
                return manualCCFchangeCommand;
            }
        }

        /// <summary>
        /// Gets the preview DCCoverage key down command.
        /// </summary>
        public ICommand PreviewDCKeyDownCommand
        {
            get
            {
                if (previewDCKeyDownCommand == null)
                {
                    previewDCKeyDownCommand = new RelayCommand((param) => this.DCavgTextEdited());
                }
                return previewDCKeyDownCommand;
            }
        }

        /// <summary>
        /// Gets the close command.
        /// </summary>
        /// <value>The close command.</value>
        public ICommand CloseClicked
        {
            get
            {
                if (closeClicked == null)
                {
                    // Saving may stop half way, for a duplicate use case name or a cancelled
                    // mismatch warning, and leave the window open.
                    closeClicked = new RelayCommand((param) => SaveAndClose());
                }
                return closeClicked;
            }
        }
        
        /// <summary>
        /// Gets the add to library command.
        /// </summary>
        /// <value>The add to library command.</value>
        public ICommand AddToLibraryClicked
        {
            get
            {
                if (addToLibraryClicked == null)
                {
                    // AddToLibrary may refuse in mode 3 when no channel holds an element.
                    // Otherwise it shows the add-to-library panel and waits for a close message.
                    addToLibraryClicked = new RelayCommand((param) => AddToLibrary());
                }
                return addToLibraryClicked;
            }
        }
        
        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>The cancel command.</value>
        public ICommand CancelClicked
        {
            get
            {
                if (cancelClicked == null)
                {
                    // Cancel goes through Close, which sends a cancel message instead of the list
                    // of saved subsystems.
                    cancelClicked = new RelayCommand((param) => Close());
                }
                return cancelClicked;
            }
        }

        /// <summary>
        /// Gets the Usecase new command.
        /// </summary>
        /// <value>The Usecase new command.</value>
        public ICommand UsecaseNewClicked
        {
            get
            {
                if (usecaseNewClicked == null)
                {
                    // New asks for confirmation first when edits exist. Edit and Delete send their
                    // request without asking.
                    usecaseNewClicked = new RelayCommand((param) => NewUsecase());
                }
                return usecaseNewClicked;
            }
        }

        /// <summary>
        /// Gets the Usecase edit command.
        /// </summary>
        /// <value>The Usecase edit command.</value>
        public ICommand UsecaseEditClicked
        {
            get
            {
                if (usecaseEditClicked == null)
                {
                    usecaseEditClicked = new RelayCommand((param) => EditUsecase());
                }
                return usecaseEditClicked;
            }
        }

        /// <summary>
        /// Gets the Usecase delete command.
        /// </summary>
        /// <value>The Usecase delete command.</value>
        public ICommand UsecaseDelClicked
        {
            get
            {
                if (usecaseDelClicked == null)
                {
                    usecaseDelClicked = new RelayCommand((param) => DeleteUsecase());
                }
                return usecaseDelClicked;
            }
        }

        /// <summary>
        /// Gets the requirements clicked command.
        /// </summary>
        /// <value>The requirements clicked.</value>
        public ICommand RequirementsClicked
        {
            get
            {
                if (requirementsClicked == null)
                {
                    // Showing the requirements panel only changes its visibility. The
                    // RequirementsVisible setter also re-announces IsSSWithoutReliability.
                    requirementsClicked = new RelayCommand((param) => RequirementsVisible = Visibility.Visible);
                }
                return requirementsClicked;
            }
        }

        /// <summary>
        /// Gets the requirements cancel clicked command.
        /// </summary>
        /// <value>The requirements clicked.</value>
        public ICommand ReqCancelClicked
        {
            get
            {
                if (reqCancelClicked == null)
                {
                    // Closing the panel validates the category requirements and recalculates the
                    // subsystem, so choices made there take effect at once. A subsystem must still
                    // be assigned.
                    reqCancelClicked = new RelayCommand((param) =>
                    {
                        RequirementsVisible = Visibility.Collapsed;
                        subsystem.ValidateCatRequirements();
                        subsystem.Calculate();
                    });
                }
                return reqCancelClicked;
            }
        }

        /// <summary>
        /// property for standard changed
        /// </summary>
        public ICommand StandardSelectionChangedCommand
        {
            get
            {
                if (standardSelectionChangedCommand == null)
                {
                    // The command parameter carries the OK state. temf ignores null and otherwise
                    // casts it to bool.
                    standardSelectionChangedCommand = new RelayCommand((param) => temf(param));
                }
                return standardSelectionChangedCommand;
            }
        }

        /// <summary>
        /// Method to handle T2selectionchanged.
        /// </summary>
        public ICommand T2SelectionChangedCommand
        {
            get
            {
                if (t2SelectionChangedCommand == null)
                {
                    // usecaseChanged is cleared the first time the command is built. UseCaseIndex
                    // sets it, so the next T2 unit change after a use case switch is consumed by
                    // T2UnitEdited without a warning.
                    usecaseChanged = false;
                    t2SelectionChangedCommand = new RelayCommand((param) => T2UnitEdited());
                }
                return t2SelectionChangedCommand;
            }
        }

        /// <summary>
        /// Method to get OKstate.
        /// </summary>
        /// <param name="obj">Okstate</param>
        private void temf(object obj)
        {
            if (obj != null)
            {
                // Stored for ProjectStandard, which stamps it onto the shadow of the standard
                // being left at the next switch.
                this.Okstate = (bool)obj;
            }
        }

        /// <summary>
        /// Gets the CCF click command.
        /// </summary>
        /// <value>The CCF click command.</value>
        public ICommand CCFClicked
        {
            get
            {
                if (ccfClicked == null)
                {
                    // CCFOpen shows the once-only library edit warning for the visible standard
                    // before revealing the CCF panel.
                    ccfClicked = new RelayCommand((param) => CCFOpen());
                }
                return ccfClicked;
            }
        }

        /// <summary>
        /// Gets the change icon.
        /// </summary>
        /// <value>The change icon.</value>
        public ICommand ChangeIcon
        {
            get
            {
                if (changeIcon == null)
                {
                    // OnChangeIcon lets the user pick an image file and writes the chosen path
                    // into the live subsystem and both shadows.
                    changeIcon = new RelayCommand((param) => OnChangeIcon());
                }
                return changeIcon;
            }
        }

        /// <summary>
        /// Releaycommand for output part clicked
        /// </summary>
        public ICommand OutputPartClicked
        {
            get
            {
                if (_outputPartClicked == null)
                {
                    // HandleOutputPart re-applies the enable rules after the output part box is
                    // toggled.
                    _outputPartClicked = new RelayCommand((param) => HandleOutputPart());
                }
                return _outputPartClicked;
            }
        }
        
        #endregion Properties

        /// <summary>
        /// handler for reset flag.
        /// </summary>
        private void ResetEditableFlags()
        {
            // Clears the five warn-once flags, so the library edit warnings in the text-edit
            // handlers appear again for the newly selected use case.
            this.CurrentSubSystem.IsoCCFEdited = false;
            this.CurrentSubSystem.DCAvgEdited = false;
            this.CurrentSubSystem.IecCCFEdited = false;
            this.CurrentSubSystem.T1Edited = false;
            this.CurrentSubSystem.T2Edited = false;
        }

        /// <summary>
        /// handler for disable add/remove/open attach/url control buttons
        /// </summary>
        private void DisableAttachUrlControls()
        {
            // Acts only while isLibLocked is false. It then disables every add, remove, browse and
            // edit control of the attachments view and keeps Open enabled only while an attachment
            // is selected. When isLibLocked is true nothing is changed, and nothing is re-enabled.
            // attachmnetsVM must exist, so a subsystem must have been assigned.
            if (!isLibLocked)
            {
                attachmnetsVM.AddURLEnable = false;
                attachmnetsVM.RemoveURLEnable = false;
                attachmnetsVM.AddEnabler = false;
                attachmnetsVM.RemoveEnabler = false;
                // Opening stays possible for a selected attachment, so the attachments remain
                // viewable while editing is off.
                attachmnetsVM.OpenEnabler = this.IsAttachSelected;
                attachmnetsVM.IsBrowseEnabled = false;
                attachmnetsVM.FileDescEditable = false;
                attachmnetsVM.FileNameEditable = false;
                attachmnetsVM.FilePathEditable = false;
            }
        }

        /// <summary>
        /// handler for CCFfactor valueChanged.
        /// </summary>
        public void CCFFactorTextEdited()
        {
            // Returns at once without a subsystem. The warning appears at most once: for a library
            // subsystem under IEC in mode 3, the first CCF edit shows it, and IecCCFEdited then
            // suppresses repeats until ResetEditableFlags.
            if (CurrentSubSystem == null) return;

            //If fromlib then check modeType.
            if (CurrentSubSystem.FromLib)
            {
                if (!iso)
                {
                    if (CurrentSubSystem.IsoModeType == 3)
                    {
                        if (!CurrentSubSystem.IecCCFEdited)
                        {
                            // The localized warning is split at its {0} placeholder with PFHd as
                            // the inserted text, turned into inline elements and shown through
                            // ShowDialog.
                            IList<string> inlines = SCTcommon.ParsePlaceholderString(Localization.Tooltip_CCFSIL_Warning, "{0}", "PFHd");

                            List<Inline> retinlines = InlineMessageGenerator.GetAllInlineElements(inlines);
                            MessageDialog messageBox = new MessageDialog(Localization.Caption, retinlines, MessageBoxImage.Exclamation);
                            messageBox.ShowDialog();
                            // The flag is set only after the dialog returns, so the warning is
                            // shown once per subsystem and use case.
                            CurrentSubSystem.IecCCFEdited = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// handler for T1 value changed.
        /// </summary>
        public void T1TextEdited()
        {
            // Same once-only library warning as for CCF edits, for T1 under IEC in mode 3, tracked
            // by T1Edited.
            if (CurrentSubSystem == null) return;

            //If fromlib then check modeType.
            if (CurrentSubSystem.FromLib)
            {
                if (!iso)
                {
                    if (CurrentSubSystem.IsoModeType == 3)
                    {
                        if (!CurrentSubSystem.T1Edited)
                        {
                            IList<string> inlines = SCTcommon.ParsePlaceholderString(Localization.Tooltip_T1Edit_Warning, "{0}", "PFHd");

                            List<Inline> retinlines = InlineMessageGenerator.GetAllInlineElements(inlines);

                            MessageDialog messageBox = new MessageDialog(Localization.Caption, retinlines, MessageBoxImage.Exclamation);
                            messageBox.ShowDialog();
                            CurrentSubSystem.T1Edited = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// used to update flag for t2 changed.
        /// </summary>
        private void T2UnitEdited()
        {
            // After a use case change the first T2 unit selection change is consumed and the flag
            // is cleared. Later unit changes are handled like T2 text edits.
            if (usecaseChanged == false)
            {
                T2TextEdited();
            }
            else
            {
                // Clearing here re-arms the warning path for the following unit change.
                usecaseChanged = false;
            }

        }

        /// <summary>
        /// handler for T2 valueChanged.
        /// </summary>
        public void T2TextEdited()
        {
            // Same once-only library warning, for T2 under IEC in mode 3, tracked by T2Edited.
            if (CurrentSubSystem == null) return;

            //If fromlib then check modeType.
            if (CurrentSubSystem.FromLib)
            {
                if (!iso)
                {
                    if (CurrentSubSystem.IsoModeType == 3)
                    {
                        if (!CurrentSubSystem.T2Edited)
                        {
                            IList<string> inlines = SCTcommon.ParsePlaceholderString(Localization.Tooltip_T2Edit_Warning, "{0}", "PFHd");

                            List<Inline> retinlines = InlineMessageGenerator.GetAllInlineElements(inlines);

                            MessageDialog messageBox = new MessageDialog(Localization.Caption, retinlines, MessageBoxImage.Exclamation);
                            messageBox.ShowDialog();
                            CurrentSubSystem.T2Edited = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// handler for CCF Iso TextBox value Changed.
        /// </summary>
        public void CCFIsoTextEdited()
        {
            // Under ISO for a library subsystem: mode 2 warns once through IsoCCFEdited, and mode
            // 3 warns once through IecCCFEdited, the flag CCFFactorTextEdited also sets. Other
            // modes and project subsystems show nothing.
            if (CurrentSubSystem == null) return;

            //If fromlib then check modeType.
            if (CurrentSubSystem.FromLib)
            {
                //If iso get modetype.
                if (iso)
                {
                    if (CurrentSubSystem.IsoModeType == 2)
                    {
                        if (!CurrentSubSystem.IsoCCFEdited)
                        {
                            IList<string> inlines = SCTcommon.ParsePlaceholderString(Localization.Tooltip_CCFPL_Warning, "{0}", "PFHd");

                            List<Inline> retinlines = InlineMessageGenerator.GetAllInlineElements(inlines);

                            MessageDialog messageBox = new MessageDialog(Localization.Caption, retinlines, MessageBoxImage.Exclamation);
                            messageBox.ShowDialog();
                            CurrentSubSystem.IsoCCFEdited = true;
                        }
                    }
                    else if (CurrentSubSystem.IsoModeType == 3)
                    {
                        // Mode 3 uses the same warning text as mode 2 but the IEC flag, so a
                        // warning already recorded there is not repeated.
                        if (!CurrentSubSystem.IecCCFEdited)
                        {

                            IList<string> inlines = SCTcommon.ParsePlaceholderString(Localization.Tooltip_CCFPL_Warning, "{0}", "PFHd");

                            List<Inline> retinlines = InlineMessageGenerator.GetAllInlineElements(inlines);

                            MessageDialog messageBox = new MessageDialog(Localization.Caption, retinlines, MessageBoxImage.Exclamation);
                            messageBox.ShowDialog();
                            CurrentSubSystem.IecCCFEdited = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handler for DC average value changed.
        /// </summary>
        public void DCavgTextEdited()
        {
            // Warns once for DC edits of a library subsystem under ISO in mode 2, tracked by
            // DCAvgEdited.
            if (CurrentSubSystem == null) return;

            //If fromlib then check modeType.
            if (CurrentSubSystem.FromLib)
            {
                //If iso get modetype.
                if (iso)
                {
                    if (CurrentSubSystem.IsoModeType == 2)
                    {
                        if (!CurrentSubSystem.DCAvgEdited)
                        {
                            IList<string> inlines = SCTcommon.ParsePlaceholderString(Localization.Tooltip_DCEdit_Warning, "{0}", "PFHd");
                            List<Inline> retinlines = InlineMessageGenerator.GetAllInlineElements(inlines);
                            MessageDialog messageBox = new MessageDialog(Localization.Caption, retinlines, MessageBoxImage.Exclamation);
                            messageBox.ShowDialog();
                            CurrentSubSystem.DCAvgEdited = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// validate Save and Close.
        /// </summary>
        private void SaveAndClose()
        {
            // When usecaseIndex is a valid index into useCases, the selected name is copied
            // so the duplicate check below sees it.
            if (useCases != null && usecaseIndex >= 0 && usecaseIndex < useCases.Count && useCases[usecaseIndex] != null)
            {
                subsystem.UsecaseName = useCases[usecaseIndex].UsecaseName;
            }

            //If fromlib then save the values.
            if (subsystem.FromLib)
            {
                // Library subsystems and empty dialogs only report UpdateSubSystemBlock with true
                // and then close. The duplicate check, shadow reconciliation and library
                // notification apply only to a project subsystem that is not empty.
                Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateSubSystemBlock, true);
            }
            else if (subsystem.FromLib == false && isEmpty)
            {
                // isEmpty is checked only for project subsystems. It has the same effect as the
                // library path.
                Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateSubSystemBlock, true);
            }
            else if (subsystem.FromLib == false && isEmpty == false)
            {
                //Check if the usecase already exists.Give error message and return without closing window if so.
                List<Usecase> lstusecase = this.UseCases.Where(uc => uc.UsecaseName.Equals(subsystem.UsecaseName)).ToList();
                // Names are compared exactly across the whole list, and one match is expected to
                // be the entry itself. Two or more matches mean another use case has this name, so
                // a message is shown and the window stays open. Example: names A, B, A with
                // UsecaseName A gives 2 and blocks saving.
                if (lstusecase != null && lstusecase.Count > 1)
                {
                    System.Windows.MessageBox.Show(Localization.Err_UCexist);
                    return;
                }

                // lstSb collects the saved subsystems, the visible standard first, for the
                // SubSystemPropCloseLibMgr message.
                List<Subsystem> lstSb = new List<Subsystem>();
                if (iso)
                {
                    // The live subsystem is cloned into the shadow of the visible standard and
                    // marked OK, so the saved pair always reflects what the screen shows.
                    isosb = subsystem.Clone() as Subsystem;
                    isosb.OkState = true;
                    //If Iso is not optmode and IEC is optmode, check for confirmklappenfehler, if not return else delete it.
                    if (this.CurrentDevice == null || (this.CurrentDevice.IsSubsystem != 2 && this.CurrentDevice.IsSubsystem != 6))
                    {
                        // For devices other than IsSubsystem 2 or 6, a confirmed IEC shadow must
                        // agree with the ISO mode. ISO modes 1, 2 and 5 pair with IEC mode 2, mode
                        // 4 with 4, mode 3 with 3. On a mismatch, OK keeps saving but marks the
                        // IEC side unconfirmed and modified; Cancel leaves the window open.
                        if (iecsb != null)
                        {
                            if (iecsb.OkState)
                            {
                                if (((isosb.IsoModeType == 1) || (isosb.IsoModeType == 2) ||
                                    (isosb.IsoModeType == 5)) && ((iecsb.IsoModeType != 2)) ||
                                    (((isosb.IsoModeType == 4)) && (iecsb.IsoModeType != 4)) ||
                                    (((isosb.IsoModeType == 3)) && (iecsb.IsoModeType != 3)))
                                {
                                    if (System.Windows.MessageBox.Show(Localization.Warning_ModeDiffer, Localization.Caption, System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.Cancel)
                                    {
                                        return;
                                    }
                                    else
                                    {
                                        iecsb.OkState = false;
                                        iecsb.Modified = true;
                                    }
                                }
                                else if ((iecsb.IsoModeType == 3))
                                {
                                    // Reached when the IEC side is in mode 3 and the mode pairing
                                    // passed. The IEC channel count must fit the ISO category:
                                    // Category 3 or 4 needs 2, B, 1 or 2 need 1, "-" needs 0. On a
                                    // misfit chanDiffers ends false and the user is asked.
                                    // Example: Category 3 with an IEC count of 1 asks.
                                    bool chanDiffers = true;
                                    if ((isosb.Category == Category.Category3) || (isosb.Category == Category.Category4))
                                    {
                                        if (iecsb.ChannelCount != 2)
                                        {
                                            chanDiffers = false;
                                        }
                                    }
                                    // This check and the one for B, 1 and 2 are exclusive. The
                                    // Category 3 and 4 check above runs independently, which is
                                    // harmless because a category matches only one of them.
                                    if ((isosb.Category == Category._))
                                    {
                                        if (iecsb.ChannelCount != 0)
                                        {
                                            chanDiffers = false;
                                        }
                                    }
                                    else if ((isosb.Category == Category.CategoryB) || (isosb.Category == Category.Category1) || (isosb.Category == Category.Category2))
                                    {
                                        if (iecsb.ChannelCount != 1)
                                        {
                                            chanDiffers = false;
                                        }
                                    }
                                    if (!chanDiffers)
                                    {
                                        if (System.Windows.MessageBox.Show(Localization.Warning_ChannleDiffer, Localization.Caption, System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.Cancel)
                                        {
                                            return;
                                        }
                                        else
                                        {
                                            iecsb.OkState = false;
                                            iecsb.Modified = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    //Set isModified property for ss.
                    if (originalISOsb != null)
                    {
                        // The comparison uses the live subsystem, the source of the new clone,
                        // against the baseline taken by AssignOriginalSB. Without a baseline the
                        // ISO side always counts as modified.
                        isosb.Modified = this.CheckIfEDited(this.originalISOsb, true, subsystem);
                    }
                    else
                    {
                        isosb.Modified = true;
                    }
                    if (iecsb != null)
                    {
                        // A still-confirmed IEC shadow is compared with its own baseline and takes
                        // over the live use case id, so both standards are saved under the same
                        // use case. An unconfirmed one keeps the Modified value set during the
                        // cross-check.
                        if (iecsb.OkState)
                        {
                            iecsb.Modified = originalIECsb != null ? this.CheckIfEDited(this.originalIECsb, false, this.iecsb) : true;
                            this.iecsb.Usecase = subsystem.Usecase;
                        }
                    }
                    // Each saved subsystem gets fresh library info from the device before it joins
                    // the list.
                    LibraryManagerHelper.UpdateLibInfo(isosb, currentDevice, false);
                    lstSb.Add(isosb);
                    if (iecsb != null)
                    {
                        LibraryManagerHelper.UpdateLibInfo(iecsb, currentDevice, false);
                        lstSb.Add(iecsb);
                    }
                }
                else
                {
                    // The IEC path mirrors the ISO one with the roles swapped. The cross-check
                    // needs an existing ISO shadow as well as a device other than IsSubsystem 2 or
                    // 6.
                    iecsb = subsystem.Clone() as Subsystem;
                    iecsb.OkState = true;
                    //If IEC is not optmode and ISO is optmode, check for confirmklappenfehler, if not return else delete it.
                    if (this.isosb != null && (this.CurrentDevice == null || (this.CurrentDevice.IsSubsystem != 2 && this.CurrentDevice.IsSubsystem != 6)))
                    {
                        // isosb is known to be non-null here, because the condition above already
                        // required it.
                        if (isosb.OkState)
                        {
                            // The same pairing seen from IEC: IEC mode 2 pairs with ISO modes 1, 2
                            // or 5, mode 4 with 4, and mode 3 with 3. A mismatch marks the ISO
                            // side unconfirmed and modified after OK.
                            if (((iecsb.IsoModeType == 2)) && (isosb.IsoModeType != 1) && (isosb.IsoModeType != 2) &&
                                (isosb.IsoModeType != 5) || (((iecsb.IsoModeType == 4)) && (isosb.IsoModeType != 4)) ||
                                (((iecsb.IsoModeType == 3)) && (isosb.IsoModeType != 3)))
                            {
                                if (System.Windows.MessageBox.Show(Localization.Warning_ModedifferIEC, Localization.Caption,
                                                                     System.Windows.MessageBoxButton.OKCancel) ==
                                    System.Windows.MessageBoxResult.Cancel)
                                {
                                    return;
                                }
                                else
                                {
                                    isosb.OkState = false;
                                    isosb.Modified = true;
                                }
                            }
                            else if ((isosb.IsoModeType == 3))
                            {
                                // Here the channel rule runs when the ISO side is in mode 3,
                                // checking the new IEC clone's channel count against the ISO
                                // shadow's category.
                                bool chanDiffers = true;
                                if ((isosb.Category == Category.Category3) || (isosb.Category == Category.Category4))
                                {
                                    if (iecsb.ChannelCount != 2)
                                    {
                                        chanDiffers = false;
                                    }
                                }
                                if ((isosb.Category == Category._))
                                {
                                    if (iecsb.ChannelCount != 0)
                                    {
                                        chanDiffers = false;
                                    }
                                }
                                else if ((isosb.Category == Category.CategoryB) || (isosb.Category == Category.Category1) || (isosb.Category == Category.Category2))
                                {
                                    if (iecsb.ChannelCount != 1)
                                    {
                                        chanDiffers = false;
                                    }
                                }
                                if (!chanDiffers)
                                {
                                    if (System.Windows.MessageBox.Show(Localization.Warning_ChannleDiffer2, Localization.Caption, System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.Cancel)
                                    {
                                        return;
                                    }
                                    else
                                    {
                                        isosb.OkState = false;
                                        isosb.Modified = true;
                                    }
                                }
                            }
                        }
                    }
                    //Set isModified property for ss.
                    if (this.originalIECsb != null)
                    {
                        // The IEC clone's source, the live subsystem, is compared with the IEC
                        // baseline; without a baseline it counts as modified.
                        iecsb.Modified = this.CheckIfEDited(this.originalIECsb, false, this.subsystem);
                    }
                    else
                    {
                        iecsb.Modified = true;
                    }
                    if (isosb != null)
                    {
                        if (isosb.OkState)
                        {
                            // A confirmed ISO shadow is compared with its own baseline and takes
                            // the live use case id, matching what the ISO path does for iecsb.
                            isosb.Modified = this.originalISOsb != null ? this.CheckIfEDited(this.originalISOsb, true, this.isosb) : true;
                            isosb.Usecase = subsystem.Usecase;
                        }
                    }
                    // The IEC clone goes first in the list, then the ISO shadow if one exists,
                    // each with fresh library info.
                    LibraryManagerHelper.UpdateLibInfo(iecsb, currentDevice, false);
                    lstSb.Add(iecsb);
                    if (isosb != null)
                    {
                        LibraryManagerHelper.UpdateLibInfo(isosb, currentDevice, false);
                        lstSb.Add(isosb);
                    }
                }

                //Close all secondary windows in LibMgmt.
                Notifier.Instance.NotifyChange(EVRIVIKMessages.SubSystemPropCloseLibMgr, lstSb);
            }
            
            // Closed handlers run before unregistering. UnregisterMessages then sets subsystem to
            // null and detaches all Closed handlers. With no Closed subscriber, this method leaves
            // every Notifier registration in place.
            if (this.Closed != null)
            {
                Closed(this, EventArgs.Empty);
                UnregisterMessages();
            }
        }

        /// <summary>
        /// method to check if stdproductpropert has been edited.
        /// </summary>
        /// <param name="originalsb"></param>
        /// <param name="std"></param>
        /// <param name="targetsb"></param>
        /// <returns></returns>
        private bool CheckIfEDited(Subsystem originalsb, bool std, Subsystem targetsb)
        {

            // Returns true at the first difference, checking shared fields first and then the ISO
            // set (std true) or the IEC set. Two nulls count as unchanged and exactly one null as
            // changed. Any exception, such as Equals called on a null string of the baseline, is
            // reported as a change.
            bool modified = false;
            try
            {
                if (originalsb == null && targetsb != null || (originalsb != null && targetsb == null))
                {
                    return true;
                }
                else if (originalsb == null && targetsb == null)
                {
                    return false;
                }
                // The mode is compared first, so a subsystem that switched mode is reported as
                // changed without looking at the fields that only belong to one mode.
                if (!originalsb.IsoModeType.Equals(targetsb.IsoModeType))
                {
                    return true;
                }
                if (!originalsb.Name.Equals(targetsb.Name))
                {
                    return true;
                }
                if (!originalsb.Description.Equals(targetsb.Description))
                {
                    return true;
                }
                if (!originalsb.PFHdstr.Equals(targetsb.PFHdstr))
                {
                    return true;
                }
                if (!originalsb.Manualccf.Equals(targetsb.Manualccf))
                {
                    return true;
                }
                if (!originalsb.FaultExclusion.Equals(targetsb.FaultExclusion))
                {
                    return true;
                }
                if (!originalsb.FaultExclusionDescription.Equals(targetsb.FaultExclusionDescription))
                {
                    return true;
                }
                if (!originalsb.PFHdlink.Equals(targetsb.PFHdlink))
                {
                    return true;
                }
                if (!originalsb.IconFilePath.Equals(targetsb.IconFilePath))
                {
                    return true;
                }
                // std selects the field set by standard, independent of which subsystem is live.
                // ConfirmUCChange and SaveAndClose pass true with ISO baselines and false with IEC
                // ones.
                if (std)
                {
                    // Symmetrisation is compared only when the baseline is in mode 3.
                    if (originalsb.IsoModeType == 3)
                    {
                        if (!originalsb.Symmetrization.Equals(targetsb.Symmetrization))
                        {
                            return true;
                        }
                    }
                    
                    if (!originalsb.PerformanceLevel.Equals(targetsb.PerformanceLevel))
                    {
                        return true;
                    }
                    if (!originalsb.MTTFd.Equals(targetsb.MTTFd))
                    {
                        return true;
                    }
                    if (!originalsb.DcValue.Equals(targetsb.DcValue))
                    {
                        return true;
                    }
                    if (!originalsb.TM.Equals(targetsb.TM))
                    {
                        return true;
                    }
                    if (!originalsb.CCFScore.Equals(targetsb.CCFScore))
                    {
                        return true;
                    }
                    if (!originalsb.CCFtable.Equals(targetsb.CCFtable))
                    {
                        return true;
                    }
                    if (!originalsb.Category.Equals(targetsb.Category))
                    {
                        return true;
                    }
                    if (!originalsb.Basicsafety.Equals(targetsb.Basicsafety))
                    {
                        return true;
                    }
                    if (!originalsb.Welltriedcomponents.Equals(targetsb.Welltriedcomponents))
                    {
                        return true;
                    }
                    if (!originalsb.Welltriedsafety.Equals(targetsb.Welltriedsafety))
                    {
                        return true;
                    }
                    if (!originalsb.Singlefaulttolerant.Equals(targetsb.Singlefaulttolerant))
                    {
                        return true;
                    }
                    if (!originalsb.Demandrate.Equals(targetsb.Demandrate))
                    {
                        return true;
                    }
                    // The demand rate choice is compared only while the demand rate is enabled on
                    // the edited subsystem.
                    if (targetsb.Demandrate)
                    {
                        if (!originalsb.DemandrateSel.Equals(targetsb.DemandrateSel))
                        {
                            return true;
                        }
                    }
                    if (!originalsb.T10ProvenInUseData.Equals(targetsb.T10ProvenInUseData))
                    {
                        return true;
                    }
                    if (!originalsb.MTTFdTestChannel10Yrs.Equals(targetsb.MTTFdTestChannel10Yrs))
                    {
                        return true;
                    }
                    if (!originalsb.ProvenInUseOrWellTried.Equals(targetsb.ProvenInUseOrWellTried))
                    {
                        return true;
                    }
                    if (!originalsb.IsOutputPartChecked.Equals(targetsb.IsOutputPartChecked))
                    {
                        return true;
                    }
                    if (!originalsb.Diagnosticcheck.Equals(targetsb.Diagnosticcheck))
                    {
                        return true;
                    }
                    if (!originalsb.MTTFdTE.Equals(targetsb.MTTFdTE))
                    {
                        return true;
                    }
                    if (!originalsb.Faultreaction.Equals(targetsb.Faultreaction))
                    {
                        return true;
                    }
                    if (!originalsb.Accumulatefault.Equals(targetsb.Accumulatefault))
                    {
                        return true;
                    }
                    // Attachments and URLs are compared against the lists captured by
                    // AssignOriginalSB rather than the baseline clone's own lists. A true result
                    // from CompareObjects is treated as a difference.
                    if (LibraryManagerHelper.CompareObjects(originalSOAtt, targetsb.AttachmentsList, "attachments"))
                    {
                        return true;
                    }
                    if (LibraryManagerHelper.CompareObjects(originalSOUrl, targetsb.URLsList, "urls"))
                    {
                        return true;
                    }
                }
                else
                {
                    // The IEC set also compares DCstrISO and DcValue, so a DC change counts as an
                    // edit in either standard.
                    if (!originalsb.SIL.Equals(targetsb.SIL))
                    {
                        return true;
                    }
                    if (!originalsb.SFFstr.Equals(targetsb.SFFstr))
                    {
                        return true;
                    }
                    if (!originalsb.DCstrISO.Equals(targetsb.DCstrISO))
                    {
                        return true;
                    }
                    // T1 is compared by value, while T2 is compared by its text and its unit
                    // index.
                    if (!originalsb.T1.Equals(targetsb.T1))
                    {
                        return true;
                    }
                    if (!originalsb.T2str.Equals(targetsb.T2str))
                    {
                        return true;
                    }
                    if (!originalsb.T2Index.Equals(targetsb.T2Index))
                    {
                        return true;
                    }
                    if (!originalsb.CCFfactor.Equals(targetsb.CCFfactor))
                    {
                        return true;
                    }
                    if (!originalsb.CCFtable.Equals(targetsb.CCFtable))
                    {
                        return true;
                    }
                    if (!originalsb.ChannelCount.Equals(targetsb.ChannelCount))
                    {
                        return true;
                    }
                    if (!originalsb.DcValue.Equals(targetsb.DcValue))
                    {
                        return true;
                    }
                    if (LibraryManagerHelper.CompareObjects(originalECAtt, targetsb.AttachmentsList, "attachments"))
                    {
                        return true;
                    }
                    if (LibraryManagerHelper.CompareObjects(originalECUrl, targetsb.URLsList, "urls"))
                    {
                        return true;
                    }
                }
                // Reaching this point means every compared field matched, so false is returned.
                return modified;
            }
            catch
            {
                // Any exception during the comparison counts as modified, so a failed comparison
                // leads to a confirmation or a save rather than silently losing edits.
                return true;
            }
        }

        /// <summary>
        /// handler for add to lib result.
        /// </summary>
        /// <param name="sb"></param>
        private void AddToLibClose(object sb)
        {
            // The library side hands back the subsystem it stored. It replaces the edited one
            // through CurrentSubSystem, which rebuilds the child view models and refreshes the
            // view. A null result leaves the add-to-library panel open.
            if (sb != null)
            {
                CurrentSubSystem = sb as Subsystem;
                //Hide add to library panel
                DeviceVisible = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// handler to add usecase object to lib.
        /// </summary>
        private void AddToLibrary()
        {
            // In mode 3 the subsystem must have at least one element in some channel before it can
            // be added. temp only records whether such an element was found.
            if (CurrentSubSystem.IsoModeType == 3)
            {
                Element temp = null;
                foreach (Channel chan in CurrentSubSystem.Channels)
                {
                    if ((chan.Elements != null) && (chan.Elements.Count > 0))
                    {
                        temp = chan.Elements[0];
                    }
                }
                if (temp == null)
                {
                    MessageBox.Show(Localization.Err_SS_NoElementAddtolib, Localization.Caption);
                    return;
                }
            }
            
            // The add-to-library panel is shown and the live subsystem is sent to library
            // management.
            DeviceVisible = Visibility.Visible;
            Notifier.Instance.NotifyChange(EVRIVIKMessages.SubSystemPropAddToLibraryLibMgr, this.subsystem);
            // The same handler listens for both close messages. Each call stores a new delegate in
            // actLibclose, and UnregisterMessages removes the one stored last for both messages.
            actLibclose = (param) => { AddToLibClose(param); };
            Notifier.Instance.Register(actLibclose, EVRIVIKMessages.SBAddToLibClose, false);
            Notifier.Instance.Register(actLibclose, EVRIVIKMessages.Step3DevicePropClose, false);
        }

        /// <summary>
        /// handler for output part check
        /// </summary>
        private void HandleOutputPart()
        {
            // Ticked: the mode 5 inputs return as the category allows: CCF from index 3, category
            // button for any index but 0, PL list for a real category. A DC entry is picked if
            // none is selected. Unticked: all of them are disabled. The lifetime input unlocks
            // only for project subsystems.
            if (subsystem.IsOutputPartChecked)
            {
                this.CategoryCmbEnable = true;
                this.CCFStackPanelEnable = categoryIndex >= 3;
                this.CategoryBtnEnable = (categoryIndex != 0);
                if (subsystem.Category == Category._)
                {
                    IsEnabledPLSpecialType = false;
                }
                else
                {
                    IsEnabledPLSpecialType = true;
                }
                if (SelectedDCAvg == null)
                {
                    SetDCavgType();
                }
                if (subsystem != null && !subsystem.FromLib)
                {
                    this.IsLifeTimeEnabled = true;
                }
            }
            else
            {
                // Unticking disables everything regardless of library origin. The subsystem's
                // values are kept, only the inputs are locked.
                this.CategoryBtnEnable = false;
                this.CCFStackPanelEnable = false;
                this.IsEnabledPLSpecialType = false;
                this.CategoryCmbEnable = false;
                this.IsLifeTimeEnabled = false;
            }
        }

        /// <summary>
        /// handler to Close the StdProductProperty Window.
        /// </summary>
        private void Close()
        {
            // Cancel path: library subsystems and empty dialogs report UpdateSubSystemBlock with
            // false, and a project subsystem reports a cancel to library management with no
            // payload.
            if (subsystem.FromLib)
            {
                Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateSubSystemBlock,false);
            }
            else if (subsystem.FromLib == false && isEmpty)
            {
                Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateSubSystemBlock, false);
            }
            else if (subsystem.FromLib == false && isEmpty == false)
            {
                // No subsystem list is sent, so library management receives nothing of the edits
                // made in the dialog.
                Notifier.Instance.NotifyChange(EVRIVIKMessages.SubSystemPropCancelLibMgr, null);
            }
            
            if (this.Closed != null)
            {
                Closed(this, EventArgs.Empty);
            }
            // Unlike SaveAndClose, unregistering here runs whether or not anyone handles Closed.
            UnregisterMessages();
        }

        /// <summary>
        /// Method to set category for mode.
        /// </summary>
        private void SetCategory()
        {

            // Maps the stored category to its combo index: B to 1 up to Category 4 to 5, and
            // anything else to 0. It is the inverse of GetCategory, and the CategoryIndex setter
            // writes the value back and refreshes the dependent flags.
            switch (subsystem.Category)
            {
                case Category.CategoryB:
                    CategoryIndex = 1;
                    break;
                case Category.Category1:
                    CategoryIndex = 2;
                    break;
                case Category.Category2:
                    CategoryIndex = 3;
                    break;
                case Category.Category3:
                    CategoryIndex = 4;
                    break;
                case Category.Category4:
                    CategoryIndex = 5;
                    break;
                default:
                    CategoryIndex = 0;
                    break;
            }
        }

        /// <summary>
        /// Getter method for associated enum in relation to int.
        /// </summary>
        /// <param name="cat"></param>
        /// <returns></returns>
        private static Category GetCategory(int cat)
        {
            // Index 0 and any index outside 1 to 5 map to Category._, shown as "-".
            switch (cat)
            {
                case 1:
                    return Category.CategoryB;
                case 2:
                    return Category.Category1;
                case 3:
                    return Category.Category2;
                case 4:
                    return Category.Category3;
                case 5:
                    return Category.Category4;
                default:
                    return Category._;

            }
        }

        /// <summary>
        /// Method to set PL for mode.
        /// </summary>
        private void SetPL()
        {
            // Maps PL a to e onto 1 to 5 and anything else onto 0 ("-"). PLIndex writes the value
            // back and re-derives the linked PFHd.
            switch (subsystem.PerformanceLevel)
            {
                case Utilities.PerformanceLevel.a:
                    PLIndex = 1;
                    break;
                case Utilities.PerformanceLevel.b:
                    PLIndex = 2;
                    break;
                case Utilities.PerformanceLevel.c:
                    PLIndex = 3;
                    break;
                case Utilities.PerformanceLevel.d:
                    PLIndex = 4;
                    break;
                case Utilities.PerformanceLevel.e:
                    PLIndex = 5;
                    break;
                default:
                    PLIndex = 0;
                    break;
            }
        }

        /// <summary>
        /// method to set PLSpecialType.
        /// </summary>
        private void SetPLSpecialType(PerformanceLevel pl)
        {
            // Rebuilds the PL list for the current category and then selects the entry for the
            // requested PL. When the category offers no such PL, no entry is selected here and the
            // subsystem's PL and PFHd text are left as they are.
            PLSpecialType = PLPFHdOutputWOReliablity.GetAllCategoryPLs(subsystem.Category);
            var plitem = PLSpecialType.Where(p => p.PerformanceLevel == pl).FirstOrDefault();
            if (plitem != null)
            {
                SelectedPLItem = plitem;
            }
        }

        /// <summary>
        /// method to set dcavg value.
        /// </summary>
        private void SetDCavgType()
        {
            // Picks the entry whose Value equals the stored DC value exactly.
            var dcavg = this.DCavgS.Where(p => p.Value == subsystem.DcValue).FirstOrDefault();
            if (dcavg != null)
            {
                SelectedDCAvg = dcavg;
            }
            // Without an exact match, the "-" entry is selected, and through SelectedDCAvg its
            // Value overwrites DcValue.
            if (dcavg == null)
            {
                SelectedDCAvg = this.DCavgS.Where(p => p.Type == "-").FirstOrDefault();
            }
        }

        /// <summary>
        /// Method to set SIL for mode.
        /// </summary>
        private void SetSIL()
        {
            // Maps SIL1 to SIL3 onto 1 to 3 and anything else onto 0. SILIndex writes the value
            // back through UpdateSILDetails.
            switch (subsystem.SIL)
            {
                case SILCL.SIL1:
                    SILIndex = 1;
                    break;
                case SILCL.SIL2:
                    SILIndex = 2;
                    break;
                case SILCL.SIL3:
                    SILIndex = 3;
                    break;
                default:
                    SILIndex = 0;
                    break;
            }
        }

        /// <summary>
        /// >If setting the PLduringload for optMode, set PFHD accordingly.
        /// </summary>
        private void SetPLtoPFHd()
        {
            // Acts only when the PFHd is linked and the mode is 1. Each PL sets a fixed PFHd and
            // the matching exponent entry. Library subsystems keep their PFHd and only move the
            // index. Example: PL d, index 4, gives 3.16e-7 and PFHDIndex 3, the E-7 entry.
            if (subsystem.PFHdlink && subsystem.IsoModeType == 1)
            {
                switch (plIndex)
                {
                    case 1:
                        if (!subsystem.FromLib)
                        {
                            subsystem.PFHd = 0.0000316f;
                        }
                        PFHDIndex = 1;
                        break;
                    case 2:
                        if (!subsystem.FromLib)
                        {
                            subsystem.PFHd = 0.00000548f;
                        }
                        PFHDIndex = 2;
                        break;
                    case 3:
                        if (!subsystem.FromLib)
                        {
                            subsystem.PFHd = 0.00000173f;
                        }
                        PFHDIndex = 2;
                        break;
                    case 4:
                        if (!subsystem.FromLib)
                        {
                            subsystem.PFHd = 0.000000316f;
                        }
                        PFHDIndex = 3;
                        break;
                    case 5:
                        if (!subsystem.FromLib)
                        {
                            subsystem.PFHd = 0.0000000316f;
                        }
                        PFHDIndex = 4;
                        break;
                    // "-" empties the PFHd text for project subsystems and leaves the exponent
                    // index where it was.
                    case 0:
                        if (!subsystem.FromLib)
                        {
                            subsystem.PFHdstr = "";
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// If Setting the SILduring load for optMode,set PFHD accordingly.
        /// </summary>
        private void SetSILtoPHFd()
        {
            // The mode is not checked here; LinkedPFHd and UpdateSILDetails decide when this runs.
            // SIL 1 to 3 write fixed PFHd values, for example SIL 2 gives 9.06e-7. "-" empties the
            // PFHd text. No exponent index is set.
            switch (silIndex)
            {
                case 1:
                    subsystem.PFHd = 0.00000168f;
                    break;
                case 2:
                    subsystem.PFHd = 0.000000906f;

                    break;
                case 3:
                    subsystem.PFHd = 0.0000000124f;

                    break;
                case 0:
                    subsystem.PFHdstr = "";
                    break;
            }
        }


        /// <summary>
        /// method to update view.
        /// </summary>
        private void UpdateView()
        {
            // Re-derives the whole screen from the subsystem. Does nothing without a subsystem.
            if (subsystem != null)
            {
                if (this.CurrentDevice != null)
                {
                    // Devices whose IsSubsystem is 2 or 6 are forced to mode 3 and marked as
                    // opened for the first time. This runs before the checkbox sync, so the
                    // switches below see mode 3.
                    if (this.CurrentDevice.IsSubsystem == 2 || this.CurrentDevice.IsSubsystem == 6)
                    {
                        this.subsystem.Firsttimeopen = true;
                        this.subsystem.IsoModeType = 3;
                    }
                }

                //Update IsoStandard.
                if (iso)
                {
                    // LinkedPFHd writes PFHdlink back into the subsystem. Only a change to true
                    // recomputes the PFHd.
                    LinkedPFHd = subsystem.PFHdlink;
                    if (subsystem.FromLib)
                    {
                        if (subsystem.IsoModeType == 5)
                        {
                            // Mode 5 captures the PL before SetCategory for the same reason as
                            // IsoOutputChecked: the category sync can replace the PL selection
                            // with the recommended one.
                            PerformanceLevel pl = subsystem.PerformanceLevel;
                            this.SetCategory();
                            this.SetPLSpecialType(pl);
                            SetDCavgType();
                        }
                        else
                        {
                            this.SetCategory();
                            this.SetPL();
                        }
                        // Library subsystems get every ISO mode option disabled first. Only their
                        // own mode is then re-enabled and ticked, so the mode cannot be changed.
                        IsLifeTimeEnabled = false;
                        IsoMTTFdEnabled = false;
                        IsoPLEnabled = false;
                        IsoOutputWtReliablityEnabled = false;
                        IsoComponentsEnabled = false;
                        IsoFEEnabled = false;
                        // Ticking runs the mode checkbox setters. Each of them only acts when its
                        // value actually changes, so a mode already ticked is not re-applied.
                        switch (subsystem.IsoModeType)
                        {
                            case 2:
                                IsoMTTFdEnabled = true;
                                IsoMTTFdChecked = true;
                                break;
                            case 3:
                                IsoComponentsEnabled = true;
                                IsoComponentsChecked = true;
                                break;
                            case 4:
                                IsoFEEnabled = true;
                                IsoFEChecked = true;
                                break;
                            case 1:
                                IsoPLEnabled = true;
                                IsoPLChecked = true;
                                break;
                            case 5:
                                IsoOutputWtReliablityEnabled = true;
                                IsoOutputChecked = true;
                                break;
                        }
                    }
                    else
                    {
                        // Project subsystems get every ISO option enabled, and the stored mode is
                        // ticked. An unknown mode falls back to the PL mode.
                        IsoPLEnabled = true;
                        IsoMTTFdEnabled = true;
                        IsoOutputWtReliablityEnabled = true;
                        IsoComponentsEnabled = true;
                        IsoFEEnabled = true;
                        CategoryCmbEnable = true;
                        PLCmbEnable = true;
                        IsLifeTimeEnabled = true;
                        switch (subsystem.IsoModeType)
                        {
                            case 2:
                                IsoMTTFdChecked = true;
                                break;
                            case 3:
                                IsoComponentsChecked = true;
                                break;
                            case 4:
                                IsoFEChecked = true;
                                break;
                            case 5:
                                IsoOutputChecked = true;
                                break;
                            case 1:
                            default:
                                IsoPLChecked = true;
                                break;
                        }
                        // Mode 5 also applies the output part box through HandleOutputPart. Other
                        // modes re-sync PL and then category.
                        if (subsystem.IsoModeType == 5)
                        {
                            PerformanceLevel pl = subsystem.PerformanceLevel;
                            this.SetCategory();
                            this.SetPLSpecialType(pl);
                            SetDCavgType();
                            HandleOutputPart();
                        }
                        else
                        {
                            this.SetPL();
                            this.SetCategory();
                        }
                    }
                }
                else if (iec)
                {
                    LinkedPFHd = subsystem.PFHdlink;
                    // The channel boxes are synced before the mode is ticked, so the SIL and FE
                    // setters see the stored channel count.
                    setchannels();
                    if (subsystem.FromLib)
                    {
                        // Library subsystems under IEC sync their SIL first and then get all mode
                        // options disabled except their own.
                        SetSIL();
                        IecSILEnabled = false;
                        IecComponentsEnabled = false;
                        IecFEEnabled = false;
                        switch (subsystem.IsoModeType)
                        {
                            case 3:
                                IecComponentsEnabled = true;
                                IecComponentsChecked = true;
                                // Library IEC subsystems in mode 3 always open the CCF panel.
                                CCFStackPanelEnable = true;
                                break;
                            case 4:
                                IecFEEnabled = true;
                                IecFEChecked = true;
                                break;
                            case 2:
                                IecSILEnabled = true;
                                IecSILChecked = true;
                                break;
                        }
                    }
                    else
                    {
                        // Project subsystems under IEC get every mode and the SIL combo enabled.
                        // An unknown mode falls back to SIL mode 2, and the SIL is synced after
                        // ticking.
                        IecSILEnabled = true;
                        IecComponentsEnabled = true;
                        IecFEEnabled = true;
                        SILCmbEnable = true;
                        switch (subsystem.IsoModeType)
                        {
                            case 3:
                                IecComponentsChecked = true;
                                break;
                            case 4:
                                IecFEChecked = true;
                                break;
                            case 2:
                            default:
                                IecSILChecked = true;
                                break;
                        }
                        SetSIL();
                    }
                }

                // Device restrictions run last and override the enables above: IsSubsystem 1 loses
                // the components option, and 2 or 6 keep only the components options.
                if (this.CurrentDevice != null)
                {
                    switch (this.CurrentDevice.IsSubsystem)
                    {
                        case 1:
                            IsoComponentsEnabled = false;
                            IecComponentsEnabled = false;
                            break;
                        case 2:
                        case 6:
                            IsoPLEnabled = false;
                            IsoMTTFdEnabled = false;
                            IsoOutputWtReliablityEnabled = false;
                            IsoFEEnabled = false;
                            IecSILEnabled = false;
                            IecFEEnabled = false;
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Method to Add New usecase.
        /// </summary>
        private void NewUsecase()
        {
            // Asks first when the current use case has unsaved edits. newusecaseclicked then tells
            // the UseCaseIndex setter not to ask again for the selection that follows.
            if (ConfirmUCChange())
            {
                newusecaseclicked = true;
                Notifier.Instance.NotifyChange(EVRIVIKMessages.UseCaseLibMgr, "SSnew");
            }
        }

        /// <summary>
        /// Takes the use case that the page of New, Edit or Delete gives back (null after Cancel):
        /// the list's new or remaining use case is selected, an edited one is shown under its saved
        /// name. The confirmation that New asked serves its own selection only.
        /// </summary>
        internal void UsecasePageClosed(string flag, Usecase usecase)
        {
            // TakeResult returns the index to select, or -1 when there is nothing to select.
            int index = UseCase_properties.TakeResult(flag, usecase, UseCases, InLibManagementWindow);
            if (index > -1)
            {
                usecaseIndex = -1;
                // usecaseIndex is set to -1 so that UseCaseIndex always sees a change and reloads,
                // even for the same position. newusecaseclicked skips its confirmation, and the
                // flag is cleared at the end on every path.
                newusecaseclicked = true;
                UseCaseIndex = index;
            }
            else if (usecase != null)
            {
                // The use case id and the loaded values stay as they are; only the subsystem's use
                // case name changes.
                subsystem.UsecaseName = usecase.UsecaseName;
            }

            newusecaseclicked = false;
        }

        /// <summary>
        /// Method to edit existing Usecase.
        /// </summary>
        private static void EditUsecase()
        {
            // The action name is the payload of UseCaseLibMgr. Unlike New, Edit asks for no
            // confirmation before sending.
            Notifier.Instance.NotifyChange(EVRIVIKMessages.UseCaseLibMgr, "SSedit");
        }

        /// <summary>
        /// Method to delete existing usecase.
        /// </summary>
        private static void DeleteUsecase()
        {
            // Delete also sends without confirmation. What is selected afterwards comes back
            // through UsecasePageClosed.
            Notifier.Instance.NotifyChange(EVRIVIKMessages.UseCaseLibMgr, "SSdelete");
        }

        /// <summary>
        /// Method to Open CCF window.
        /// </summary>
        private void CCFOpen()
        {

            // Opening the CCF editor counts as a CCF edit, so the once-only library warning for
            // the visible standard can fire here as well.
            if (iso)
            {
                this.CCFIsoTextEdited();
            }
            else
            {
                this.CCFFactorTextEdited();
            }
            CCFVisible = Visibility.Visible;
            if (ccfVM != null)
            {
                // The CCF view model gets the live subsystem each time it opens, so it edits the
                // current object even after the subsystem was replaced.
                CCFVM.CurrentSubSystem = CurrentSubSystem;
            }
            // HideSSCCF collapses the panel again. Each open stores a new handler in actCCFclose,
            // and UnregisterMessages removes the one stored last.
            actCCFclose = (param) => { CCFClose(); };
            Notifier.Instance.Register(actCCFclose, EVRIVIKMessages.HideSSCCF, false);
        }

        /// <summary>
        /// Method to close StdProdCCF window.
        /// </summary>
        private void CCFClose()
        {
            CCFVisible = Visibility.Collapsed;
        }

        /// <summary>
        /// Method to handle updation of new attachmentcomponentVM.
        /// </summary>
        private void updateAttachemnets()
        {

            // The same rebuild as in CurrentSubSystem. It is needed after attachment lists are
            // replaced by a standard switch or a use case load. DisableAttachUrlControls then
            // applies the lock state to the new instance.
            if (subsystem != null)
            {
                //Whenever the object changes, need to have a new attachments viewmodel
                attachmnetsVM = new AttachmentsComponentViewModel()
                {
                    AvailAttachments = subsystem
                };
                OnPropertyChanged("SSAttachementsVM");

                //Handle diabling of attach/url button if window is opened from lib.
                this.DisableAttachUrlControls();
            }
        }

        /// <summary>
        /// Method to update source based on selected Usecase.
        /// </summary>
        private bool UpdateSubSystem()
        {
            // Loads the selected use case's type tables into the live subsystem and, for a project
            // subsystem that is not empty, into the other standard's shadow. Returns true when the
            // live subsystem was filled, or, under ISO with type table 1, when the IEC row was
            // found. usecaseIndex must point into useCases.
            bool sbstate = false;
            ObservableCollection<TypeTable1> typetbls = null;
            ObservableCollection<TypeTable4> type4tbls = null;

            //Get the typetable1 or typetable 4 values based on the device type and update the subsystem for both ISO and IEC.
            if (this.useCases[usecaseIndex].DeviceType == 1)
            {
                // DeviceType 1 loads type table 1 and DeviceType 4 loads type table 4. Any other
                // DeviceType loads nothing and takes the reset path at the end.
                typetbls = LibraryManagerDA.GetAllTypeTable1ByUsecaseId(subsystem.Usecase, null);
            }
            else if (this.useCases[usecaseIndex].DeviceType == 4)
            {
                type4tbls = LibraryManagerDA.GetAllTypeTable4ByUsecaseId(subsystem.Usecase, null);
            }
            
            // The library info supplies the selected language code that each table conversion
            // below receives.
            LibraryMetaData libinfo = LibraryManagerDA.GetLibraryinfo();
            //Copy iso data from standard properties to subsystem
            if (typetbls != null)
            {
                TypeTable1 selectedTyp1 = null;
                // The row for the visible standard is the one whose ISOStandard flag equals iso.
                selectedTyp1 = typetbls.Where(type1 => type1.ISOStandard == this.iso).FirstOrDefault();
                if (selectedTyp1 != null)
                {
                    subsystem.TypeTableType = Utilities.TypeTableType.Type1;
                    if (!subsystem.FromLib && !isEmpty)
                    {
                        // Project subsystems that are not empty get an ID built from the table
                        // row's Id.
                        subsystem.ID = new ItemID(0, selectedTyp1.Id, 0);
                    }
                    LibraryManagerHelper.UpdateLibInfo(subsystem, this.currentDevice, false);
                    LibraryManagerHelper.ConvertTypeTablesToSubSystem(selectedTyp1, this.subsystem, this.subsystem.UsecaseName, this.CurrentDevice.IsSubsystem, this.CurrentDevice.DeviceId, "", libinfo.SelectedLanguageCode);
                    // IsExpertMode is applied between SuspendEvents true and false, and the flag
                    // is reset to false afterwards whatever it held before.
                    subsystem.SuspendEvents = true;
                    subsystem.IsExpertMode = this.isExpert;
                    subsystem.SuspendEvents = false;
                    sbstate = true;
                }
                else
                {
                    // No row for this standard: the live subsystem is reset and its attachments
                    // and URLs are emptied, and sbstate stays false.
                    subsystem.Reset();
                    if (subsystem.AttachmentsList != null)
                    {
                        subsystem.AttachmentsList.Clear();
                        subsystem.URLsList.Clear();
                    }
                }

                // Only project subsystems that are not empty keep a shadow of the other standard.
                // It is rebuilt from its table row, or dropped when the use case has no row for
                // that standard.
                if ((subsystem.FromLib == false) && !isEmpty)
                {
                    if (this.iso)
                    {
                        //Update Iec standard properties as well as we will need this
                        selectedTyp1 = typetbls.Where(type1 => type1.ISOStandard == !this.iso).FirstOrDefault();
                        if (selectedTyp1 != null)
                        {
                            if (iecsb == null)
                            {
                                iecsb = new Subsystem();
                            }
                            else
                            {
                                iecsb.Clearvalues(false);
                            }

                            LibraryManagerHelper.UpdateLibInfo(iecsb, this.currentDevice, false);
                            LibraryManagerHelper.ConvertTypeTablesToSubSystem(selectedTyp1, iecsb, this.subsystem.UsecaseName, this.CurrentDevice.IsSubsystem, this.CurrentDevice.DeviceId, "", libinfo.SelectedLanguageCode);
                            iecsb.OkState = true;
                            // For an IEC shadow in mode 3 with two channels, T2 becomes mandatory
                            // when a channel holds an element whose DC is above 0. Example:
                            // channel 1 without DC elements and channel 2 with one at 60 gives
                            // true. An empty channel 1 or empty channel 2 leaves the flag as the
                            // table set it.
                            if ((iecsb.IsoModeType == 3) && (iecsb.ChannelCount == 2))
                            {
                                if (iecsb.Channels[0].Elements != null)
                                {
                                    if (iecsb.Channels[0].Elements.Count > 0)
                                    {
                                        var item = iecsb.Channels[0].Elements.Where(ele => ele.DcValue > 0f).FirstOrDefault();

                                        if (item != null)
                                        {
                                            iecsb.T2Mandatory = true;
                                        }
                                        else
                                        {
                                            if (iecsb.Channels.Count > 1)
                                            {
                                                if (iecsb.Channels[1].Elements != null)
                                                {
                                                    if (iecsb.Channels[1].Elements.Count > 0)
                                                    {
                                                        var item2 = iecsb.Channels[1].Elements.Where(ele => ele.DcValue > 0f).FirstOrDefault();
                                                        if (item2 != null)
                                                        {
                                                            iecsb.T2Mandatory = true;
                                                        }
                                                        else
                                                        {
                                                            iecsb.T2Mandatory = false;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                                iecsb.T2Mandatory = false;
                                        }
                                    }
                                }
                            }

                            sbstate = true;
                        }
                        else
                        {
                            // Without an IEC row the old IEC shadow is dropped, so no stale values
                            // of the previous use case survive.
                            if (iecsb != null)
                            {
                                iecsb = null;
                            }
                        }

                        // For devices with IsSubsystem 2 or 6 and no ISO row, the IEC shadow's
                        // channels are appended to the live subsystem and the mode is forced to 3,
                        // so the ISO side starts from the IEC components.
                        if (this.CurrentDevice != null)
                        {
                            if (this.CurrentDevice.IsSubsystem == 2 || this.CurrentDevice.IsSubsystem == 6)
                            {
                                selectedTyp1 = typetbls.Where(type1 => type1.ISOStandard == this.iso).FirstOrDefault();
                                if (selectedTyp1 == null)
                                {
                                    if (iecsb != null)
                                    {
                                        if (subsystem != null)
                                        {
                                            if (iecsb.Channels != null)
                                            {
                                                subsystem.Firsttimeopen = true;
                                                subsystem.IsoModeType = 3;
                                                foreach (Channel chan in iecsb.Channels)
                                                {
                                                    subsystem.Channels.Add(chan);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        //Update Iso standard properties as well as we will need this
                        selectedTyp1 = typetbls.Where(type1 => type1.ISOStandard == !this.iso).FirstOrDefault();
                        if (selectedTyp1 != null)
                        {
                            if (isosb == null)
                            {
                                isosb = new Subsystem();
                            }
                            else
                            {
                                isosb.Clearvalues(false);
                            }
                            LibraryManagerHelper.UpdateLibInfo(isosb, this.currentDevice, false);
                            LibraryManagerHelper.ConvertTypeTablesToSubSystem(selectedTyp1, isosb, this.subsystem.UsecaseName, this.CurrentDevice.IsSubsystem, this.CurrentDevice.DeviceId, "", libinfo.SelectedLanguageCode);
                            isosb.OkState = true;
                        }
                        else
                        {
                            if (isosb != null)
                            {
                                isosb = null;
                            }
                        }
                    }
                }

                // The loaded state becomes the new baseline for change detection. The visible
                // standard's baseline is taken from the live subsystem, the other from its shadow.
                AssignOriginalSB(Iso);
            }
            else if (type4tbls != null)
            {
                if (type4tbls != null)
                {
                    TypeTable4 selectedTyp1 = null;
                    selectedTyp1 = type4tbls.Where(type4 => type4.ISOStandard == this.iso).FirstOrDefault();
                    if (selectedTyp1 != null)
                    {
                        subsystem.TypeTableType = Utilities.TypeTableType.Type4;
                        if (!subsystem.FromLib && !isEmpty)
                        {
                            subsystem.ID = new ItemID(0, selectedTyp1.Id, 0);
                        }
                        LibraryManagerHelper.UpdateLibInfo(subsystem, this.currentDevice, false);
                        LibraryManagerHelper.ConvertTypeTablesToSubSystem(selectedTyp1, this.subsystem, this.subsystem.UsecaseName, libinfo.SelectedLanguageCode);
                        subsystem.SuspendEvents = true;
                        subsystem.IsExpertMode = this.isExpert;
                        subsystem.SuspendEvents = false;
                        sbstate = true;
                        updateAttachemnets();
                    }
                    else
                    {
                        subsystem.Reset();
                        // Without a type-4 row the reset subsystem starts in mode 1 under ISO or
                        // mode 2 under IEC, the PL and SIL modes.
                        subsystem.IsoModeType = iso ? 1 : 2;
                        if (subsystem.AttachmentsList != null)
                        {
                            subsystem.AttachmentsList.Clear();
                            subsystem.URLsList.Clear();
                        }
                    }

                    if ((subsystem.FromLib == false) && !isEmpty)
                    {
                        if (this.iso)
                        {
                            //Update Iec standard properties as well as we will need this
                            selectedTyp1 = type4tbls.Where(type4 => type4.ISOStandard == !this.iso).FirstOrDefault();
                            if (selectedTyp1 != null)
                            {
                                if (iecsb == null)
                                {
                                    iecsb = new Subsystem();
                                }
                                else
                                {
                                    iecsb.Clearvalues(false);
                                }
                                LibraryManagerHelper.UpdateLibInfo(iecsb, this.currentDevice, false);
                                LibraryManagerHelper.ConvertTypeTablesToSubSystem(selectedTyp1, iecsb, this.subsystem.UsecaseName, this.CurrentDevice.IsSubsystem, this.CurrentDevice.DeviceId, "", libinfo.SelectedLanguageCode);
                                iecsb.OkState = true;
                            }
                            else
                            {
                                if (iecsb != null)
                                {
                                    iecsb = null;
                                }
                            }

                        }
                        else
                        {
                            //Update Iso standard properties as well as we will need this
                            selectedTyp1 = type4tbls.Where(type4 => type4.ISOStandard == !this.iso).FirstOrDefault();
                            if (selectedTyp1 != null)
                            {
                                if (isosb == null)
                                {
                                    isosb = new Subsystem();
                                }
                                else
                                {
                                    isosb.Clearvalues(false);
                                }
                                LibraryManagerHelper.UpdateLibInfo(isosb, this.currentDevice, false);
                                LibraryManagerHelper.ConvertTypeTablesToSubSystem(selectedTyp1, isosb, this.subsystem.UsecaseName, this.CurrentDevice.IsSubsystem, this.CurrentDevice.DeviceId, "", libinfo.SelectedLanguageCode);
                                isosb.OkState = true;
                            }
                            else
                            {
                                if (isosb != null)
                                {
                                    isosb = null;
                                }
                            }
                        }
                    }
                    AssignOriginalSB(Iso);
                }
            }
            else
            {
                //Reset source if no tables are found and remove attachments if present
                if (subsystem.AttachmentsList != null)
                {
                    // No tables at all: the subsystem falls back to the default name with no
                    // description, icon, attachments or URLs, and both shadows are dropped. The
                    // baseline is not renewed on this path.
                    subsystem.AttachmentsList.Clear();
                    subsystem.URLsList.Clear();
                }
                subsystem.IconFilePath = string.Empty;
                updateAttachemnets();
                subsystem.Name = Localization.defaultSSname;
                subsystem.Description = string.Empty;
                if (isosb != null) isosb = null;
                if (iecsb != null) iecsb = null;
            }
            // The attachments view model is rebuilt once more at the end on every path.
            updateAttachemnets();
            return sbstate;
        }

        /// <summary>
        /// Method to set correct icon on the subsystem
        /// </summary>
        public void SetIcon()
        {
            // Only an empty icon path is filled. The visible standard's shadow is preferred when
            // it has a path. Otherwise the other shadow's path is used, even when it is empty too.
            if (CurrentSubSystem != null)
            {
                if (String.IsNullOrEmpty(CurrentSubSystem.IconFilePath))
                {
                    if (this.Iso)
                    {
                        if (isosb != null && !string.IsNullOrEmpty(this.isosb.IconFilePath))
                        {
                            CurrentSubSystem.IconFilePath = this.isosb.IconFilePath;
                        }
                        else if (iecsb != null)
                        {
                            CurrentSubSystem.IconFilePath = this.iecsb.IconFilePath;
                        }
                    }
                    else
                    {
                        if (iecsb != null && !string.IsNullOrEmpty(this.iecsb.IconFilePath))
                        {
                            CurrentSubSystem.IconFilePath = this.iecsb.IconFilePath;
                        }
                        else if (isosb != null)
                        {
                            CurrentSubSystem.IconFilePath = this.isosb.IconFilePath;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// method to handler original isosb/iecsb.
        /// </summary>
        /// <param name="iso"></param>
        public void AssignOriginalSB(bool iso)
        {

            // Takes a fresh baseline for both standards. All four captured lists are emptied. The
            // live subsystem is cloned as the visible standard's baseline, and the other
            // standard's shadow, if any, is cloned as its baseline. Without a shadow that baseline
            // becomes null, which CheckIfEDited reports as changed against any existing subsystem.
            if (iso)
            {
                if (originalSOAtt != null)
                {
                    originalSOAtt.Clear();
                }
                if (originalSOUrl != null)
                {
                    originalSOUrl.Clear();
                }
                if (originalECAtt != null)
                {
                    originalECAtt.Clear();
                }
                if (originalECUrl != null)
                {
                    originalECUrl.Clear();
                }
                this.originalISOsb = this.subsystem.Clone() as Subsystem;
                // The attachment and URL items go into separate collections, so CheckIfEDited can
                // compare the lists as they were at load time with the subsystem's current lists.
                foreach (Attachments attach in originalISOsb.AttachmentsList)
                {
                    this.originalSOAtt.Add(attach);
                }
                foreach (URLs url in originalISOsb.URLsList)
                {
                    this.originalSOUrl.Add(url);
                }

                // The IEC baseline is cloned from the IEC shadow, and its captured lists come from
                // that clone.
                if (iecsb != null)
                {
                    this.originalIECsb = this.iecsb.Clone() as Subsystem;
                    foreach (Attachments attach in originalIECsb.AttachmentsList)
                    {
                        this.originalECAtt.Add(attach);
                    }
                    foreach (URLs url in originalIECsb.URLsList)
                    {
                        this.originalECUrl.Add(url);
                    }

                }
                else
                {
                    originalIECsb = null;
                }
            }
            else
            {
                if (originalECAtt != null)
                {
                    originalECAtt.Clear();
                }
                if (originalECUrl != null)
                {
                    originalECUrl.Clear();
                }
                if (originalSOAtt != null)
                {
                    originalSOAtt.Clear();
                }
                if (originalSOUrl != null)
                {
                    originalSOUrl.Clear();
                }
                // The IEC path is the same with the roles swapped: the live subsystem is the IEC
                // baseline, and the ISO shadow supplies the ISO baseline.
                this.originalIECsb = this.subsystem.Clone() as Subsystem;
                foreach (Attachments attach in originalIECsb.AttachmentsList)
                {
                    this.originalECAtt.Add(attach);
                }
                foreach (URLs url in originalIECsb.URLsList)
                {
                    this.originalECUrl.Add(url);
                }

                if (isosb != null)
                {
                    this.originalISOsb = this.isosb.Clone() as Subsystem;
                    foreach (Attachments attach in originalISOsb.AttachmentsList)
                    {
                        this.originalSOAtt.Add(attach);
                    }
                    foreach (URLs url in originalISOsb.URLsList)
                    {
                        this.originalSOUrl.Add(url);
                    }
                }
                else
                {
                    originalISOsb = null;
                }
            }
        }
        /// <summary>
        /// Replaces only the ISO baseline and its captured attachment and URL lists, cloning them
        /// from sb, and leaves the IEC baseline as it is. sb must not be null.
        /// </summary>
        public void AssignOriginalISOSB(Subsystem sb)
        {
            if (originalSOAtt != null)
            {
                originalSOAtt.Clear();
            }
            if (originalSOUrl != null)
            {
                originalSOUrl.Clear();
            }
            this.originalISOsb = sb.Clone() as Subsystem;
            foreach (Attachments attach in originalISOsb.AttachmentsList)
            {
                this.originalSOAtt.Add(attach);
            }
            foreach (URLs url in originalISOsb.URLsList)
            {
                this.originalSOUrl.Add(url);
            }
        }
        /// <summary>
        /// Replaces only the IEC baseline and its captured lists, cloning them from sb. The ISO
        /// baseline is left as it is. sb must not be null.
        /// </summary>
        public void AssignOriginalIECSB(Subsystem sb)
        {
            if (originalECAtt != null)
            {
                originalECAtt.Clear();
            }
            if (originalECUrl != null)
            {
                originalECUrl.Clear();
            }
            this.originalIECsb = sb.Clone() as Subsystem;
            foreach (Attachments attach in originalIECsb.AttachmentsList)
            {
                this.originalECAtt.Add(attach);
            }
            foreach (URLs url in originalIECsb.URLsList)
            {
                this.originalECUrl.Add(url);
            }
        }

        /// <summary>
        /// method used to change icon for subsystem.
        /// </summary>
        private void OnChangeIcon()
        {
            // A new dialog is created on each call and kept in dlg, so dlg_FileOk can check the
            // chosen path before the dialog closes.
            dlg = new OpenFileDialog();
            dlg.FileOk += new System.ComponentModel.CancelEventHandler(dlg_FileOk);

            // Set filter for file extension and default file extension 
            dlg.FileName = "";
            dlg.DefaultExt = ".png";
            // The filter comes from SCTcommon.GetPictureFilters, and .png is the default
            // extension.
            dlg.Filter = SCTcommon.GetPictureFilters();

            // Display OpenFileDialog by calling ShowDialog method 
            Nullable<bool> result = dlg.ShowDialog();
            // ShowDialog returns a nullable bool, and only an explicit true applies the path. It
            // is written to the live subsystem and to both shadows, so a later standard switch
            // keeps the new icon.
            if ((result == true))
            {
                this.CurrentSubSystem.IconFilePath = dlg.FileName;
                if (this.isosb != null)
                {
                    isosb.IconFilePath = subsystem.IconFilePath;
                }
                if (this.iecsb != null)
                {
                    iecsb.IconFilePath = subsystem.IconFilePath;
                }
            }
        }

        /// <summary>
        /// Runs while the dialog is still open, and setting e.Cancel keeps it open for another
        /// choice. Paths longer than 255 characters are rejected first, then paths containing
        /// non-ASCII characters. An exception from the check is shown and also cancels.
        /// </summary>
        private void dlg_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The length limit is checked before the ASCII test and returns early, so only one
            // message is shown.
            if (dlg != null && dlg.FileName.Length > 255)
            {
                MessageBox.Show(Localization.Step1_ProjectName_LongErrorMsg, Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                e.Cancel = true;
                return;
            }
            try
            {
                // SCTcommon.IsASCIIString decides the check. A path that fails it is rejected with
                // a message and the dialog stays open.
                if (dlg != null)
                {
                    //Check if Unicode charcaters are present in the file path.
                    if (!SCTcommon.IsASCIIString(dlg.FileName))
                    {
                        MessageBox.Show(Localization.FileName_ASCII_Message, "Functional safety design tool", MessageBoxButton.OK, MessageBoxImage.Error);
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Functional safety design tool", MessageBoxButton.OK, MessageBoxImage.Error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// handler to update SILDetails.
        /// </summary>
        private void UpdateSILDetails()
        {
            //If SIL 3 for FE Mode disable channel 1
            if (silIndex == 3 && IecFEChecked)
            {
                // If the one-channel box was ticked, zero channels is ticked first, so the count
                // does not stay on the option that is disabled next. Any other SIL or mode enables
                // one channel again.
                if (Channels1Checked)
                {
                    Channels0Checked = true;
                }
                Channel1Enable = false;
            }
            else
            {
                Channel1Enable = true;
            }
            if (subsystem != null)
            {
                // silIndex is cast straight to SILCL, so the SILS order decides the stored SIL.
                subsystem.SIL = (SILCL)silIndex;
            }
            // Project subsystems in SIL mode 2 with a linked PFHd get the fixed PFHd for their
            // SIL. Library subsystems keep theirs.
            if (!subsystem.FromLib)
            {
                if (subsystem.PFHdlink && (subsystem.IsoModeType == 2))
                {
                    SetSILtoPHFd();
                }
            }
        }

        /// <summary>
        /// Handler to set channels.
        /// </summary>
        private void setchannels()
        {
            // Ticks exactly one channel box for counts 0 to 2. Any other count leaves the boxes as
            // they are. Each box setter writes ChannelCount back and updates CCF and AddtoLib.
            switch (subsystem.ChannelCount)
            {
                case 0:
                    Channels0Checked = true;
                    Channels1Checked = false;
                    Channels2Checked = false;
                    break;
                case 1:
                    Channels1Checked = true;
                    Channels2Checked = false;
                    Channels0Checked = false;
                    break;
                case 2:
                    Channels2Checked = true;
                    Channels0Checked = false;
                    Channels1Checked = false;
                    break;
            }
        }

        /// <summary>
        /// Sets the device and loads its usecases filtered by the subsystem type.
        /// </summary>
        /// <param name="dev">The device.</param>
        /// <param name="ssType">The subsystem type.</param>
        public void SetDeviceAndUsecases(Device dev, SubsystemTypes ssType)
        {
            // A variant of the CurrentDevice setter for a known subsystem type. The field is
            // assigned directly, without the null-device branch, so dev and CurrentSubSystem must
            // be non-null.
            currentDevice = dev;

            //if from lib load usecases for the subsystem type
            if (CurrentSubSystem.FromLib)
            {
                // Library subsystems get the project standard's use cases, filtered by subsystem
                // type. Project subsystems get every use case of the device.
                useCases = GetAllDeviceUsecasesforCategory(CurrentDevice, ssType);
            }
            else
            {
                //load all usecases corresponding to device
                useCases = LibraryManagerDA.GetAllUsecasesByDeviceId(currentDevice.DeviceId.ToString(CultureInfo.InvariantCulture));
            }

            // Same lazy manufacturer lookup as in CurrentDevice: the name is written onto the
            // device object once.
            if (string.IsNullOrEmpty(currentDevice.Manufacturername))
            {
                //Add manufacture name
                var mfr = LibraryManagerDA.GetManufacturer(currentDevice.ManufatureId);
                if (mfr != null)
                {
                    CurrentDevice.Manufacturername = mfr.ManufacturerName;
                }
            }

            //Usecase index initialization.
            if ((subsystem != null) && !String.IsNullOrEmpty(subsystem.Usecase) && (useCases != null))
            {
                // Same id lookup as in CurrentDevice. An id missing from the filtered list falls
                // back to index 0.
                var usecase = useCases.Where(uc => uc.UsecaseId == Convert.ToInt32(subsystem.Usecase, CultureInfo.InvariantCulture)).FirstOrDefault();
                UseCaseIndex = (usecase != null) ? useCases.IndexOf(usecase) : 0;
            }
            else
            {
                UseCaseIndex = 0;
            }

            //Version index. Take device version of usecase has no version (e.g. custom usecase)
            versions = new ObservableCollection<string>();
            // A single version is offered: the subsystem's own one, otherwise the device's.
            versions.Add(string.IsNullOrEmpty(subsystem.DeviceVersion) ? currentDevice.Version : subsystem.DeviceVersion);
            VersionIndex = 0;
        }

        /// <summary>
        /// Gets the usecases of the device for the project standard, filtered by the subsystem type.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="ssType">The subsystem type.</param>
        /// <returns>The usecases.</returns>
        private ObservableCollection<Usecase> GetAllDeviceUsecasesforCategory(Device device, SubsystemTypes ssType)
        {
            // Here the project's standard selects the use cases, not this dialog's iso flag. A
            // standard that is neither IEC62061 nor ISO13849_1 is treated as IEC.
            bool isIsoProject = false;
            if (ProjectController.GetInstance.CurrentProject.ProjectStandard.Equals(Standard.IEC62061))
            {
                isIsoProject = false;
            }
            else if (ProjectController.GetInstance.CurrentProject.ProjectStandard.Equals(Standard.ISO13849_1))
            {
                isIsoProject = true;
            }

            ObservableCollection<Usecase> allUsecases = LibraryManagerDA.GetUsecasesByDeviceIdandProjstandard(device.DeviceId.ToString(CultureInfo.InvariantCulture), isIsoProject, device.IsSubsystem, null);
            // SubsystemTypes.None, a null result and an empty result all return the library list
            // unfiltered.
            if (ssType == SubsystemTypes.None)
            {
                return allUsecases;
            }
            if (allUsecases == null || allUsecases.Count <= 0)
            {
                return allUsecases;
            }

            IEnumerable<Usecase> filtered = null;
            // Logic keeps logic use cases, Input and Sensor keep input ones, Output and Actuator
            // keep output ones. Example: a Sensor request over use cases flagged input, output and
            // input returns the two input ones.
            if (ssType == SubsystemTypes.Logic)
            {
                filtered = allUsecases.Where(usecase => usecase.LogicFunction);
            }
            else if (ssType == SubsystemTypes.Input || ssType == SubsystemTypes.Sensor)
            {
                filtered = allUsecases.Where(usecase => usecase.InputFunction);
            }
            else if (ssType == SubsystemTypes.Output || ssType == SubsystemTypes.Actuator)
            {
                filtered = allUsecases.Where(usecase => usecase.OutputFunction);
            }

            // Any other type leaves filtered null and returns the full list. A filter that matches
            // nothing returns an empty collection.
            if (filtered != null)
            {
                return new ObservableCollection<Usecase>(filtered);
            }
            return allUsecases;
        }

        #region channel properties

        /// <summary>
        /// Gets or sets a value indicating whether [channels0checked].
        /// </summary>
        /// <value><c>true</c> if [channels0checked]; otherwise, <c>false</c>.</value>
        public bool Channels0Checked
        {
            get
            {
                return channels0Checked;
            }
            set
            {
                if (channels0Checked != value)
                {
                    channels0Checked = value;
                    OnPropertyChanged("Channels0Checked");
                    // Ticking one box does not untick the others; setchannels handles that when
                    // syncing from the subsystem. Zero channels closes the CCF panel.
                    if (channels0Checked == true)
                    {
                        subsystem.ChannelCount = 0;
                        CCFStackPanelEnable = false;
                    }
                    // AddtoLib is set true on any change of this box, including when it is
                    // cleared.
                    this.AddtoLib = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [channels1checked].
        /// </summary>
        /// <value><c>true</c> if [channels1checked]; otherwise, <c>false</c>.</value>
        public bool Channels1Checked
        {
            get
            {
                return channels1Checked;
            }
            set
            {
                if (channels1Checked != value)
                {
                    channels1Checked = value;
                    OnPropertyChanged("Channels1Checked");
                    if (channels1Checked == true)
                    {
                        // One channel closes the CCF panel, because it needs a second channel.
                        subsystem.ChannelCount = 1;
                        CCFStackPanelEnable = false;
                        // In mode 3, adding to the library needs exactly one channel that holds an
                        // element. Other modes allow it.
                        if (subsystem.IsoModeType == 3)
                        {
                            if (subsystem.Channels.Count == 1)
                            {
                                this.AddtoLib = subsystem.Channels[0].Elements.Count > 0 ? true : false;
                            }
                            else
                            {
                                this.AddtoLib = false;
                            }
                        }
                        else
                        {
                            this.AddtoLib = true;
                        }
                    }
                }
            }
        }

       /// <summary>
        /// Gets or sets a value indicating whether [channels2checked].
        /// </summary>
        /// <value><c>true</c> if [channels2checked]; otherwise, <c>false</c>.</value>
        public bool Channels2Checked
        {
            get
            {
                return channels2Checked;
            }
            set
            {
                if (channels2Checked != value)
                {
                    channels2Checked = value;
                    OnPropertyChanged("Channels2Checked");
                    if (channels2Checked == true)
                    {
                        // With a common CCF the panel stays closed and the IEC CCF text comes from
                        // SFCCF. Library subsystems get it only in mode 2, project ones in every
                        // mode but 4, and mode 0 gets nothing. Without a common CCF, project
                        // subsystems open the panel.
                        subsystem.ChannelCount = 2;
                        if (subsystem.CommonCCF)
                        {
                            this.CCFStackPanelEnable = false;
                            if (subsystem.IsoModeType != 0)
                            {
                                if (subsystem.FromLib)
                                {
                                    if (subsystem.IsoModeType == 2)
                                        subsystem.CCFstrIEC = SFCCF;
                                }
                                else
                                {
                                    if (subsystem.IsoModeType != 4)
                                        subsystem.CCFstrIEC = SFCCF;
                                }
                            }
                        }
                        else
                        {
                            if (!subsystem.FromLib)
                            {
                                this.CCFStackPanelEnable = true;
                            }
                        }
                        // In mode 3 both channels must hold elements for AddtoLib, the same rule
                        // CategoryIndex applies for Categories 3 and 4.
                        if (subsystem.IsoModeType == 3)
                        {
                            if (subsystem.Channels.Count == 2)
                            {
                                bool chan1 = subsystem.Channels[0].Elements.Count > 0 ? true : false;
                                bool chan2 = subsystem.Channels[1].Elements.Count > 0 ? true : false;
                                this.AddtoLib = (chan1 & chan2);
                            }
                            else
                            {
                                this.AddtoLib = false;
                            }
                        }
                        else
                        {
                            this.AddtoLib = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the channels checkbox enable.
        /// </summary>
        public bool ChannelsCheckBoxEnable
        {
            get
            {
                return channelsCheckBoxEnable;
            }
            set
            {
                if (channelsCheckBoxEnable != value)
                {
                    channelsCheckBoxEnable = value;
                    OnPropertyChanged("ChannelsCheckBoxEnable");
                }
            }
        }
        #endregion channel properties

        /// <summary>
        /// Gets or sets the category checkbox enable.
        /// </summary>
        public bool CategoryCheckBoxEnable
        {
            get
            {
                return categoryCheckBoxEnable;
            }
            set
            {
                if (categoryCheckBoxEnable != value)
                {
                    categoryCheckBoxEnable = value;
                    OnPropertyChanged("CategoryCheckBoxEnable");
                }
            }
        }

        /// <summary>
        /// Gets or sets the category button enable.
        /// </summary>
        public bool CategoryBtnEnable
        {
            get
            {
                return categoryBtnEnable;
            }
            set
            {
                if (categoryBtnEnable != value)
                {
                    categoryBtnEnable = value;
                    OnPropertyChanged("CategoryBtnEnable");
                }
            }
        }

        /// <summary>
        /// Gets or sets the CCF stack panel enable.
        /// </summary>
        public bool CCFStackPanelEnable
        {
            get { return ccfStackPanelEnable; }
            set
            {
                if (ccfStackPanelEnable != value)
                {
                    ccfStackPanelEnable = value;
                    OnPropertyChanged("CCFStackPanelEnable");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Category flag 
        /// </summary>
        public bool CategoryTestEnable
        {
            get { return categoryTestEnable; }
            set
            {
                if (categoryTestEnable != value)
                {
                    categoryTestEnable = value;
                    OnPropertyChanged("CategoryTestEnable");
                }
            }
        }

        /// <summary>
        /// Gets or sets the index of the selected version.
        /// </summary>
        /// <value>The index of the version.</value>
        public int VersionIndex
        {
            get
            {
                return versionIndex;
            }
            set
            {
                if (versionIndex != value)
                {
                    versionIndex = value;
                    OnPropertyChanged("VersionIndex");
                }
            }
        }

        /// <summary>
        /// Gets or sets the version combo enable.
        /// </summary>
        /// <value>The version CMB enable.</value>
        public bool VersionCmbEnable
        {
            get { return versionCmbEnable; }
            set
            {
                if (versionCmbEnable != value)
                {
                    versionCmbEnable = value;
                    OnPropertyChanged("VersionCmbEnable");
                }
            }
        }

        /// <summary>
        /// Gets or sets the versions.
        /// </summary>
        /// <value>The Versions.</value>
        public ObservableCollection<string> Versions
        {
            get
            {
                // Replaced by the device setters and refilled in place by UseCaseIndex when the
                // use case brings its own device version.
                return versions;
            }

        }

        /// <summary>
        /// Gets or sets the index of the selected usecase.
        /// </summary>
        /// <value>The index of the usecase.</value>
        /// 
        public int UseCaseIndex
        {
            get
            {
                return usecaseIndex;
            }
            set
            {
                if (usecaseIndex != value)
                {
                    // -1 is ignored entirely, so clearing the combo never changes the stored index
                    // or the subsystem.
                    if (value != -1)
                    {
                        bool isnotequal = false;
                        int originalindex = usecaseIndex;
                        // usecaseChanged makes T2UnitEdited consume the next T2 unit change
                        // without showing the warning.
                        usecaseChanged = true;
                        if (subsystem != null && !subsystem.FromLib)
                        {
                            if (!isEmpty)
                            {
                                // For a project subsystem that is not empty, switching use case
                                // asks for confirmation when edits exist. The question is skipped
                                // when the switch comes from New or from a returning use case
                                // page.
                                if (!newusecaseclicked)
                                {
                                    if (!ConfirmUCChange())
                                    {
                                        // Rejected switch: the new index is stored so the combo's
                                        // pending change completes. A ContextIdle dispatcher
                                        // callback then restores the old index and raises
                                        // UseCaseIndex, moving the combo back once the current
                                        // update has finished.
                                        usecaseIndex = value;
                                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                                        {
                                            usecaseIndex = originalindex;
                                            OnPropertyChanged("UseCaseIndex");

                                        }), System.Windows.Threading.DispatcherPriority.ContextIdle, null);
                                        return;
                                    }
                                }
                                else
                                {
                                    // The bypass applies to one switch only.
                                    newusecaseclicked = false;
                                }
                            }
                        }
                        usecaseIndex = value;
                        OnPropertyChanged("UseCaseIndex");
                        bool isexisting = false;
                        if (useCases != null && useCases.Count > 0)
                        {
                            // The chosen use case id is compared with the stored one only when a
                            // device exists. Without a device isnotequal stays false, so no tables
                            // are loaded.
                            string ucid = useCases[usecaseIndex].UsecaseId.ToString(CultureInfo.InvariantCulture);
                            if (this.CurrentDevice != null)
                            {
                                isnotequal = !ucid.Equals(subsystem.Usecase);
                            }
                            // Switching away from a stored use case re-arms the once-only edit
                            // warnings.
                            if ((!string.IsNullOrEmpty(subsystem.Usecase) && (isnotequal)) )
                            {
                                this.ResetEditableFlags();
                            }
                            subsystem.Usecase = ucid;
                            subsystem.UsecaseName = useCases[usecaseIndex].UsecaseName;
                            if (isnotequal)
                            {
                                // A different use case reloads from the library. When that filled
                                // the live subsystem, its values are copied at once into the
                                // visible standard's shadow, which is created if needed, with the
                                // channels copied for devices with IsSubsystem 2 or 6.
                                isexisting = this.UpdateSubSystem();
                                if (subsystem != null && isexisting)
                                {
                                    if (iso)
                                    {
                                        if (this.isosb == null)
                                        {
                                            this.isosb = new Subsystem();
                                        }
                                        copysbdata(this.isosb, subsystem, iso);
                                        addChildelements(subsystem, this.isosb);
                                    }
                                    else
                                    {
                                        if (this.iecsb == null)
                                        {
                                            this.iecsb = new Subsystem();
                                        }
                                        copysbdata(this.iecsb, subsystem, iso);
                                        addChildelements(subsystem, this.iecsb);
                                    }
                                }
                            }
                        }

                        // Runs for project subsystems that are not empty whenever isexisting is
                        // false, that is when no load happened or the load found no row for the
                        // visible standard. The subsystem and the visible standard's shadow are
                        // cleared and the category is set to "-".
                        if (!isexisting && !subsystem.FromLib && !isEmpty)
                        {
                            subsystem.Reset();
                            if (iso && isosb != null)
                            {
                                isosb.Clearvalues(false);
                            }
                            if (!iso && iecsb != null)
                            {
                                iecsb.Clearvalues(false);
                            }
                            // Category "-" runs the CategoryIndex setter, so the CCF, button and
                            // AddtoLib flags follow the reset.
                            this.CategoryIndex = 0;
                            //For Device and subsystem, Need to have outputs by default.
                            if (this.CurrentDevice != null && (this.CurrentDevice.IsSubsystem == 2 || this.CurrentDevice.IsSubsystem == 6))
                            {
                                subsystem.IsoModeType = 3;
                                subsystem.DeviceId = this.CurrentDevice.DeviceId.ToString(CultureInfo.InvariantCulture);

                            }

                            // A device without use cases names the subsystem after itself.
                            if (this.CurrentDevice != null)
                            {
                                if (this.useCases == null || this.useCases.Count == 0)
                                {
                                    subsystem.Name = this.CurrentDevice.DeviceName;
                                }
                            }
                        }

                        // After a real change the source info is refreshed from the device, and a
                        // DeviceVersion carried by the subsystem replaces the version list.
                        if (isnotequal)
                        {
                            if (this.CurrentDevice != null)
                            {
                                //Update source info
                                LibraryManagerHelper.UpdateLibInfo(subsystem, this.CurrentDevice, false);
                                if (this.Versions != null)
                                {
                                    if (!String.IsNullOrEmpty(subsystem.DeviceVersion))
                                    {
                                        Versions.Clear();
                                        // VersionIndex passes through -1 so that reselecting 0
                                        // raises a change.
                                        VersionIndex = -1;
                                        Versions.Add(subsystem.DeviceVersion);
                                        VersionIndex = 0;
                                    }
                                }
                            }
                            else
                            {
                                // Without a device, a missing version is set to 000.000.001 on the
                                // subsystem.
                                if (this.subsystem != null)
                                {
                                    if (String.IsNullOrEmpty(this.subsystem.DeviceVersion))
                                    {
                                        this.subsystem.DeviceVersion = "000.000.001";
                                    }
                                }
                            }

                        }
                       
                        // Expert mode is reapplied and the view rebuilt after every accepted
                        // selection.
                        subsystem.IsExpertMode = this.isExpert;
                        UpdateView();
                    }
                }
            }
        }

        /// <summary>
        /// prompt the saved usecase edit warning.
        /// </summary>
        /// <returns></returns>
        private bool ConfirmUCChange()
        {
            // Returns true unless edits exist and the user cancels. Only project subsystems that
            // are not empty, with listed use cases and a stored use case, are checked.
            bool state = true;
            if (subsystem != null && !subsystem.FromLib && !isEmpty)
            {
                if (useCases != null && useCases.Count > 0)
                {
                    if (CurrentSubSystem != null)
                    {
                        if (!string.IsNullOrEmpty(CurrentSubSystem.Usecase))
                        {
                            bool modified = false;
                            // Under ISO the live subsystem is compared with the ISO baseline, and
                            // the IEC shadow, if any, with the IEC baseline.
                            if (iso)
                            {
                                modified = CheckIfEDited(originalISOsb, true, CurrentSubSystem);
                                if (!modified)
                                {
                                    if (iecsb != null)
                                    {
                                        modified = CheckIfEDited(originalIECsb, false, iecsb);
                                    }
                                }
                            }
                            else
                            {

                                // Under IEC the ISO shadow plays the ISO role and the live
                                // subsystem the IEC role. The IEC check runs only when an IEC
                                // shadow exists.
                                modified = CheckIfEDited(originalISOsb, true, isosb);
                                if (!modified)
                                {
                                    if (iecsb != null)
                                    {
                                        modified = CheckIfEDited(originalIECsb, false, CurrentSubSystem);
                                    }
                                }

                            }
                            // An edit on either standard triggers the same warning. OK allows the
                            // switch; Cancel returns false.
                            if (modified)
                            {
                                if (System.Windows.MessageBox.Show(Localization.Warn_Usecaseedit, Localization.Caption, System.Windows.MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                                {
                                    state = false;
                                }
                            }
                        }

                    }
                }
            }
            return state;
        }

        /// <summary>
        /// Gets or sets the usecase combo enable.
        /// </summary>
        /// <value>The usecase CMB enable.</value>
        public bool UseCaseCmbEnable
        {
            get { return usecaseCmbEnable; }
            set
            {
                if (usecaseCmbEnable != value)
                {
                    usecaseCmbEnable = value;
                    OnPropertyChanged("UseCaseCmbEnable");
                }
            }
        }

        /// <summary>
        /// Gets or sets the usecases.
        /// </summary>
        /// <value>The UseCases.</value>
        public ObservableCollection<Usecase> UseCases
        {
            get
            {
                // Never returns null: an empty collection is created on first read.
                if (useCases == null)
                {
                    useCases = new ObservableCollection<Usecase>();
                }

                return useCases;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is empty.
        /// </summary>
        /// <value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>
        public bool IsEmpty
        {
            get
            {
                return isEmpty;
            }
            set
            {
                // When true, the dialog skips the use case change confirmation, the duplicate name
                // check and the shadow copies, and both close paths only report
                // UpdateSubSystemBlock.
                if (isEmpty != value)
                {
                    isEmpty = value;
                    OnPropertyChanged("IsEmpty");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [requirements visible].
        /// </summary>
        /// <value><c>true</c> if [requirements visible]; otherwise, <c>false</c>.</value>
        public Visibility RequirementsVisible
        {
            get
            {
                return requirementsVisible;
            }
            set
            {
                if (requirementsVisible != value)
                {
                    requirementsVisible = value;
                    OnPropertyChanged("RequirementsVisible");
                    // IsSSWithoutReliability has no setter, so bindings reread it whenever the
                    // requirements panel is shown or hidden.
                    OnPropertyChanged("IsSSWithoutReliability");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [CCF visible].
        /// </summary>
        /// <value><c>true</c> if [CCF visible]; otherwise, <c>false</c>.</value>
        public Visibility CCFVisible
        {
            get
            {
                return ccfVisible;
            }
            set
            {
                if (ccfVisible != value)
                {
                    ccfVisible = value;
                    OnPropertyChanged("CCFVisible");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SF CCF.
        /// </summary>
        /// <value>The SF CCF.</value>
        public string SFCCF { get; set; }

        /// <summary>
        /// Gets the time units.
        /// </summary>
        /// <value>The source.</value>
        public ObservableCollection<string> TimeUnits
        {
            get
            {
                if (timeUnits == null)
                {
                    // Built once, in a fixed order from years down to seconds.
                    timeUnits = new ObservableCollection<string>();
                    timeUnits.Add(Localization.Timeunit_years);
                    timeUnits.Add(Localization.Timeunit_months);
                    timeUnits.Add(Localization.Timeunit_weeks);
                    timeUnits.Add(Localization.Timeunit_days);
                    timeUnits.Add(Localization.Timeunit_hours);
                    timeUnits.Add(Localization.Timeunit_minutes);
                    timeUnits.Add(Localization.Timeunit_seconds);
                }
                return timeUnits;
            }
        }

        /// <summary>
        /// flag to indicate channel 1 enable
        /// </summary>
        public bool Channel1Enable
        {
            get { return channel1Enabled; }
            set
            {
                if (channel1Enabled != value)
                {
                    channel1Enabled = value;
                    OnPropertyChanged("Channel1Enable");
                }
            }
        }

        /// <summary>
        /// Gets or sets the t2 combo index.
        /// </summary>
        /// <value>The index of the T2 unit.</value>
        public int T2Index
        {
            get
            {
                return t2Index;
            }
            set
            {
                if (t2Index != value)
                {
                    t2Index = value;
                    OnPropertyChanged("T2Index");
                }
            }
        }

        /// <summary>
        /// Gets or sets the device visible.
        /// </summary>
        /// <value>The device visible.</value>
        public Visibility DeviceVisible
        {
            get
            {
                return deviceVisible;
            }
            set
            {
                // Shown by AddToLibrary and collapsed again by AddToLibClose when a subsystem
                // comes back.
                if (deviceVisible != value)
                {
                    deviceVisible = value;
                    OnPropertyChanged("DeviceVisible");
                }
            }
        }
       
        /// <summary>
        /// Gets or sets the PFHd link.
        /// </summary>
        /// <value>The PFHd link.</value>
        public bool LinkedPFHd
        {
            get
            {
                return linkedPFHd;
            }
            set
            {
                if (linkedPFHd != value)
                {
                    // Writes the link flag into the subsystem, which must be assigned.
                    linkedPFHd = value;
                    OnPropertyChanged("LinkedPFHd");
                    this.subsystem.PFHdlink = linkedPFHd;
                    // Re-linking recomputes the PFHd from the current PL under ISO or from the SIL
                    // under IEC. Unlinking keeps the manually entered value.
                    if (linkedPFHd)
                    {
                        if (iso)
                        {
                            SetPLtoPFHd();
                        }
                        else if (iec)
                        {
                            SetSILtoPHFd();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// property to hold symmetry enable.
        /// </summary>
        public bool SymmEnabled
        {
            get
            {
                return symmEnable;
            }
            set
            {
                if (symmEnable != value)
                {
                    symmEnable = value;
                    OnPropertyChanged("SymmEnabled");
                }
            }
        }

        #region Unregister

        /// <summary>
        /// For UnRegister 
        /// </summary>
        public void UnregisterMessages()
        {
            // Removes every Notifier handler this instance may have registered, including the
            // add-to-library and CCF close handlers whose fields stay null when those actions
            // never ran.
            Notifier.Instance.Unregister(EVRIVIKMessages.isLibraryLocked, actliblock);
            Notifier.Instance.Unregister(EVRIVIKMessages.isAttachmentSelected, actAtt);
            Notifier.Instance.Unregister(EVRIVIKMessages.inLibMgmtWindow, actLibmgmt);
            Notifier.Instance.Unregister(EVRIVIKMessages.DisableLibUrlControls, actDisableURL);
            Notifier.Instance.Unregister(EVRIVIKMessages.SBAddToLibClose, actLibclose);
            Notifier.Instance.Unregister(EVRIVIKMessages.HideSSCCF, actCCFclose);
            Notifier.Instance.Unregister(EVRIVIKMessages.Step3DevicePropClose, actLibclose);

            //Command Nullify
            closeClicked = null;
            // The cached commands are dropped, so the lazy getters build new ones on the next
            // read.
            addToLibraryClicked = null;
            cancelClicked = null;
            usecaseNewClicked = null;
            usecaseEditClicked = null;
            usecaseDelClicked = null;
            requirementsClicked = null;
            reqCancelClicked = null;
            standardSelectionChangedCommand = null;
            t2SelectionChangedCommand = null;
            ccfClicked = null;
            previewCCFKeyDownCommand = null;
            previewT1KeyDownCommand = null;
            previewT2KeyDownCommand = null;
            previewIsoCCFKeyDownCommand = null;
            manualCCFchangeCommand = null;
            previewDCKeyDownCommand = null;
            // The device is released and the attachments view model unregisters its own messages
            // before the subsystem reference is cleared.
            currentDevice = null;
            if (attachmnetsVM != null)
            {
                attachmnetsVM.Unregistermessages();
            }
            // After this, setters that read subsystem, such as CategoryIndex or LinkedPFHd, need a
            // new CurrentSubSystem before they can run.
            subsystem = null;
            // All Closed subscribers are detached, so a later SaveAndClose raises no Closed event
            // and does not unregister again.
            Closed = null;
        }

        #endregion Unregister
    }
}
