/*
 * Backs a WPF dialog that edits one subsystem element (currElement) together with its device,
 * selected use case, version, failure mode, DC selection, attachments and icon, under either ISO
 * 13849-1 or IEC 62061. The caller sets CurrentElement first, then CurrentDevice. The device
 * setter loads the use cases and picks UsecaseIndex, and the index setter pulls type table data
 * into the element and takes the baseline used to detect edits. ProjectStandard swaps the
 * element's Name and Description between two per-standard snapshots, tmpisoSE and tmpiecSE.
 * SaveAndClose or Close merges the two texts, notifies listeners through Notifier, restores the
 * library file name that a Paste changed, raises Closed and unregisters everything.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using EVRIVIK.Controller;
using EVRIVIK.Library.Model;
using EVRIVIK.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.View;
using EVRIVIK.Utilities;

namespace EVRIVIK.Project.ViewModel
{
    /// <summary>
    /// Shared state lives in the private fields below. Most setters read or write currElement, so
    /// they need it assigned first. LibraryManagerDA.LibraryFileName is global, so a Paste that
    /// switches it must be undone on every exit path.
    /// </summary>
    public class SSEPropertiesViewModel : ViewModelBase
    {
        #region Private Variables

        /// <summary>
        /// Set only by the ProjectStandard setter, together with iec, which always receives the
        /// opposite value.
        /// </summary>
        private bool iso;
        private bool iec;
        private bool isExpert;
        /// <summary>
        /// When true, a user-defined element is left alone by use case changes: no confirmation
        /// prompt, no reset to defaults and no new ID.
        /// </summary>
        private bool isEmpty;
        private Element currElement;
        private AttachmentsComponentViewModel attachmentsVM;
        private ObservableCollection<string> projectStandards;
        private RelayCommand closeClicked;
        private RelayCommand addToLibraryClicked;
        private RelayCommand cancelClicked;
        private RelayCommand usecaseNewClicked;
        private RelayCommand usecaseEditClicked;
        private RelayCommand usecaseDelClicked;
        private RelayCommand dcClicked;
        private RelayCommand changeIcon;
        private ObservableCollection<string> timeUnits;
        private ObservableCollection<string> timeUnitsSingular;
        private Device currDevice;
        private DCViewModel dcVM;
        private ObservableCollection<Usecase> useCases;
        private ObservableCollection<string> versions;
        /// <summary>
        /// Starts empty, so the first ProjectStandard assignment always differs and runs the
        /// snapshot logic. Because empty does not equal the ISO label, that first pass takes the
        /// IEC branch and creates tmpiecSE from the current element.
        /// </summary>
        private string projectStandard = string.Empty;
        private System.Windows.Visibility deviceVisible = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility dcVisible = System.Windows.Visibility.Collapsed;
        /// <summary>
        /// Starts true, so UpdateView's NonWearingChecked = true for a mode 1 element is a no-op
        /// and does not rewrite Mode.
        /// </summary>
        private bool nonWearingChecked = true; 
        private bool wearingChecked;
        private bool feChecked;
        /// <summary>
        /// -1 means nothing is selected yet. UsecaseIndex ignores negative values, so any later
        /// valid index counts as a change.
        /// </summary>
        private int usecaseIndex = -1;
        /// <summary>
        /// Baseline clone taken by AssignOriginalSE after use case data is loaded. CheckIfEDited
        /// compares against it, and null means no baseline exists.
        /// </summary>
        private Element originalele;
        /// <summary>
        /// Per-standard snapshots. tmpisoSE keeps the ISO Name and Description, and tmpiecSE keeps
        /// the IEC text in IECname and IECdescription, while the element itself shows the active
        /// standard's text.
        /// </summary>
        private Element tmpisoSE;
        private Element tmpiecSE;
        /// <summary>
        /// Mirror the baseline's attachment and URL items. SaveAndClose clears the attachment ones
        /// and sets them to null after a user-defined element is saved.
        /// </summary>
        private Collection<Attachments> originalAtt = new Collection<Attachments>();
        private Collection<Attachments> originalIECAtt = new Collection<Attachments>();
        private Collection<URLs> originalURL = new Collection<URLs>();
        private bool isAttachSelected;  
        private bool newuc = true;
        /// <summary>
        /// False only when LibraryManagementWindow reports the library both locked and open.
        /// DisableAttachUrlControls acts only while this field is false.
        /// </summary>
        private bool isLibLocked = !(LibraryManagementWindow.LibraryLocked && LibraryManagementWindow.libopen);
        private bool disableUrlButtons;
        private int versionIndex = -1;
        private RelayCommand previewDCKeyDownCommand;  // for automatic dc change
        /// <summary>
        /// Set just before an index change started by the New use case flow, so UsecaseIndex skips
        /// its confirmation prompt once. The setter then resets it.
        /// </summary>
        private bool newusecaseclicked;
        private RelayCommand manualDCchangeCommand; // for manual dc change
        /// <summary>
        /// Kept in a field so dlg_FileOk can read the chosen path while the dialog is still open.
        /// </summary>
        private OpenFileDialog dlg;
        private string devLibrary = string.Empty;
        /// <summary>
        /// newlib holds the library file name in force before a Paste switched to DevLibrary.
        /// difflib records that the switch happened, so save and cancel restore newlib.
        /// </summary>
        private string newlib = string.Empty;
        private bool difflib; //Copy diff library
        public bool libExists = true;

        // Notifier interface variables per instance
        private System.Action<object> actliblock;
        /// <summary>
        /// Kept as fields so UnregisterMessages can hand Notifier the same delegate instances that
        /// were registered.
        /// </summary>
        private System.Action<object> actAtt;
        private System.Action<object> actLibmgmt;
        private System.Action<object> actDisableURL;
        private System.Action<object> actLibclose;
        private System.Action<object> actDCclose;
        private bool isLibraryMode;

        #endregion

        public event EventHandler Closed;

        /// <summary>
        /// Registers four message handlers. They stay registered until UnregisterMessages runs,
        /// which both SaveAndClose and Close call.
        /// </summary>
        public SSEPropertiesViewModel()
        {
            // Starts NewUC from the lock state computed in the field initializer.
            newuc = isLibLocked;

            // Bind to Messages

            actliblock = o => this.isLibLocked = (bool)o;
            // The library lock handler above writes the field directly, so it raises no
            // IsLibraryLocked notification. The other three handlers go through property setters.
            actAtt = o => IsAttachSelected = (bool)o;
            actLibmgmt = o => InLibManagementWindow = (bool)o;
            actDisableURL = o => DisableURLButtons = (bool)o; 

            Notifier.Instance.Register(actliblock, EVRIVIKMessages.isLibraryLocked, true);
            Notifier.Instance.Register(actAtt, EVRIVIKMessages.isAttachmentSelected, true);
            Notifier.Instance.Register(actLibmgmt, EVRIVIKMessages.inLibMgmtWindow, true);
            Notifier.Instance.Register(actDisableURL, EVRIVIKMessages.DisableLibUrlControls, true); 
        }

        public string DevLibrary
        {
            get { return devLibrary; }
            set { this.devLibrary = value; }
        }

        /// <summary>
        /// Its setter reapplies DisableAttachUrlControls, which uses attachmentsVM, so the
        /// attachment message needs CurrentElement set first.
        /// </summary>
        public bool IsAttachSelected
        {
            get
            {
                return isAttachSelected;
            }
            set
            {
                isAttachSelected = value;
                DisableAttachUrlControls();
            }
        }

        /// <summary>
        /// Like IsAttachSelected, its setter re-runs DisableAttachUrlControls, so the new value
        /// takes effect at once.
        /// </summary>
        public bool DisableURLButtons
        {
            get
            { return disableUrlButtons; }
            set
            {
                disableUrlButtons = value;
                DisableAttachUrlControls();
            }
        }
  
        /// <summary>
        /// Identifies as to whether screen is shown in the library management window
        /// </summary>
        public bool InLibManagementWindow { get; set; }

        //Used to disable the Library controls when library is locked
        public bool IsLibraryLocked
        {
            // The setter notifies only on a real change. Inside the library management window it
            // also turns off Add URL on the attachments view model.
            get { return isLibLocked; }
            set
            {
                if (isLibLocked != value)
                {
                    isLibLocked = value;
                    OnPropertyChanged("IsLibraryLocked");
                    if (attachmentsVM != null && InLibManagementWindow)
                        attachmentsVM.AddURLEnable = false;
                }
            }
        }

        public bool NewUC
        {
            get { return newuc; }
            set
            {
                if (newuc != value)
                {
                    newuc = value;
                    OnPropertyChanged("NewUC");
                }
            }

        }

        public bool Iso
        {
            get { return iso; }
            set
            {
                if (iso != value)
                {
                    iso = value;
                    OnPropertyChanged("Iso");
                }
            }
        }

        public bool Iec
        {
            get { return iec; }
            set
            {
                if (iec != value)
                {
                    iec = value;
                    OnPropertyChanged("Iec");
                }
            }
        }

        public bool IsExpert
        {
            get { return isExpert; }
            set
            {
                if (isExpert != value)
                {
                    isExpert = value;
                    OnPropertyChanged("IsExpert");
                }
            }
        }

        public bool IsEmpty
        {
            get { return isEmpty; }
            set
            {
                if (isEmpty != value)
                {
                    isEmpty = value;
                    OnPropertyChanged("IsEmpty");
                }
            }
        }

        /// <summary>
        /// Each assignment, even of null, replaces the DC view model. A non-null element also gets
        /// a new attachments view model, its mode radio buttons synced by UpdateView, and the
        /// calculation standard applied to ProjectController from Iso.
        /// </summary>
        public Element CurrentElement
        {
            get { return currElement; }
            set
            {
                currElement = value;
                OnPropertyChanged("CurrentElement");

                dcVM = new DCViewModel { };
                OnPropertyChanged("DCVM");

                if (currElement != null)
                {
                    // Seeds the DC selector from the element's stored selection, because the view
                    // model created above starts blank.
                    dcVM.Selection = currElement.DCSelected;
                    currElement.DCUIEdit = true;

                    attachmentsVM = new AttachmentsComponentViewModel()
                    {
                        AvailAttachments = currElement
                    };
                    OnPropertyChanged("AvailAttachments");
                    UpdateView();
                    // Uses the current Iso flag, so ProjectStandard should be set before or after
                    // this with that order in mind. The ProjectStandard setter applies the same
                    // call again when it changes.
                    ProjectController.GetInstance.SetCalculationStandard(Iso ? Standard.ISO13849_1 : Standard.IEC62061);
                    ProjectController.GetInstance.BindChildEvents(currElement);                    
                }
            }
        }

        public AttachmentsComponentViewModel AvailAttachments
        {
            get { return attachmentsVM; }
        }

        /// <summary>
        /// On leaving a standard, the setter saves the element's visible Name and Description into
        /// that standard's snapshot. On entering one, it restores them from the other snapshot. For
        /// example, Name "A" under ISO then switching to IEC puts "A" in tmpisoSE.Name and sets
        /// Name to tmpiecSE.IECname. Switching back restores "A".
        /// </summary>
        public string ProjectStandard
        {
            get
            {
                return projectStandard;
            }
            set
            {
                if (!projectStandard.Equals(value))
                {
                    // Leaving ISO. The first time clones the whole element into tmpisoSE with its
                    // own attachment and URL collections. Later times refresh only Name and
                    // Description.
                    if (projectStandard.Equals(Localization.Step1_standard_Iso))
                    {
                        if (currElement != null)
                        {
                            if (tmpisoSE == null)
                            {
                                tmpisoSE = currElement.Clone() as Element;

                                if (currElement.AttachmentsList.Count > 0)
                                {
                                    tmpisoSE.AttachmentsList = new Collection<Attachments>();
                                    CopyAttchments(tmpisoSE.AttachmentsList, currElement.AttachmentsList);
                                }

                                if (currElement.URLsList.Count > 0)
                                {
                                    tmpisoSE.URLsList = new ObservableCollection<URLs>();
                                    CopyUrls(tmpisoSE.URLsList, currElement.URLsList);
                                }
                            }
                            else
                            {
                                CopyISOvalues(tmpisoSE, currElement);
                            }
                        }
                    }
                    else
                    {
                        if (currElement != null)
                        {
                            if (tmpiecSE == null)
                            {
                                // Leaving IEC, or the initial empty value. The clone's IEC fields
                                // take the element's current Name and Description, because those
                                // hold the IEC text while IEC is active.
                                tmpiecSE = currElement.Clone() as Element;

                                tmpiecSE.IECname = currElement.Name;
                                tmpiecSE.IECdescription = currElement.Description;

                                if (currElement.IECAttachmentsList.Count > 0)
                                {
                                    tmpiecSE.IECAttachmentsList = new Collection<Attachments>();
                                    CopyAttchments(tmpiecSE.IECAttachmentsList, currElement.IECAttachmentsList);
                                }

                                if (currElement.IECurllist.Count > 0)
                                {
                                    tmpiecSE.IECurllist = new ObservableCollection<URLs>();
                                    CopyUrls(tmpiecSE.IECurllist, currElement.IECurllist);
                                }
                            }
                            else
                            {
                                CopyIECvalues(tmpiecSE, currElement);
                            }
                        }
                    }

                    projectStandard = value;
                    OnPropertyChanged("ProjectStandard");

                    // Any label other than the ISO one, including an unknown string, makes Iso
                    // false and Iec true.
                    Iso = projectStandard.Equals(Localization.Step1_standard_Iso);
                    Iec = !iso;

                    if (currElement != null)
                    {
                        ProjectController.GetInstance.SetCalculationStandard(Iso ? Standard.ISO13849_1 : Standard.IEC62061);
                        ProjectController.GetInstance.BindChildEvents(currElement);

                        currElement.IsoStandard = Iso;
                        if (Iso)
                        {
                            // Returns without change when tmpisoSE is still null, which happens on
                            // the first switch from the empty starting value to ISO.
                            CopyISOvalues(currElement, tmpisoSE);
                        }
                        else
                        {
                            // Shows the IEC text: Name and Description come from the snapshot's
                            // IECname and IECdescription.
                            Updateelement(currElement, tmpiecSE);    
                        }
                    }

                    UpdateView();
                }
            }
        }

        /// <summary>
        /// The first argument receives the values: the second element's Name and Description are
        /// written into its IEC fields. Either argument being null does nothing.
        /// </summary>
        private static void CopyIECvalues(Element srcele, Element targetele)
        {
            if (srcele == null || targetele == null)
                return;

            srcele.IECname = targetele.Name;
            srcele.IECdescription = targetele.Description;   
        }

        /// <summary>
        /// Writes the second element's Name and Description into the first element's Name and
        /// Description. Nothing is done if either is null.
        /// </summary>
        private static void CopyISOvalues(Element srcele, Element targetele)
        {
            if (srcele == null || targetele == null)
                return;

            srcele.Name = targetele.Name;
            srcele.Description = targetele.Description;
        }

        /// <summary>
        /// Copies IECname and IECdescription from the second element into the first, IEC field to
        /// IEC field.
        /// </summary>
        private static void CopyIEC(Element srcele, Element targetele)
        {
            if (srcele == null || targetele == null)
                return;

            srcele.IECname = targetele.IECname;
            srcele.IECdescription = targetele.IECdescription;
        }

        /// <summary>
        /// Writes the second element's IEC text into the first element's plain Name and
        /// Description, which is how IEC text becomes visible.
        /// </summary>
        private static void Updateelement(Element srcele, Element targetele)
        {
            if (srcele == null || targetele == null)
                return;

            srcele.Name = targetele.IECname;
            srcele.Description = targetele.IECdescription;
        }

        /// <summary>
        /// Appends the same item objects to the destination. The lists become separate, but the
        /// items in them are shared.
        /// </summary>
        private static void CopyAttchments(Collection<Attachments> destAtt, Collection<Attachments> srctAtt)
        {
            foreach (var item in srctAtt)
                destAtt.Add(item);
        }

        private static void CopyUrls(Collection<URLs> destURL, Collection<URLs> srctURL)
        {
            foreach (var item in srctURL)
                destURL.Add(item );
        }

        /// <summary>
        /// Built once, in the order ISO then IEC. The ProjectStandard setter compares against these
        /// exact localized strings.
        /// </summary>
        public ObservableCollection<string> ProjectStandards
        {
            get
            {
                if (projectStandards == null)
                {
                    projectStandards = new ObservableCollection<string>();
                    projectStandards.Add(Localization.Step1_standard_Iso);
                    projectStandards.Add(Localization.Step1_standard_Iec);
                }
                return projectStandards;
            }
        }

        public System.Windows.Visibility DeviceVisible
        {
            get
            {
                return deviceVisible;
            }
            set
            {
                if (deviceVisible != value)
                {
                    deviceVisible = value;
                    OnPropertyChanged("DeviceVisible");
                }
            }
        }

        public System.Windows.Visibility DCVisible
        {
            get { return dcVisible; }
            set
            {
                if (dcVisible != value)
                {
                    dcVisible = value;
                    OnPropertyChanged("DCVisible");
                }
            }
        }

        /// <summary>
        /// Seven plural units from years down to seconds. TimeUnitsSingular lists the same units in
        /// the same order, so a position means the same unit in both lists.
        /// </summary>
        public ObservableCollection<string> TimeUnits
        {
            get
            {
                if (timeUnits == null)
                {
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

        public ObservableCollection<string> TimeUnitsSingular
        {
            get
            {
                if (timeUnitsSingular == null)
                {
                    timeUnitsSingular = new ObservableCollection<string>();
                    timeUnitsSingular.Add(Localization.Timeunit_year);
                    timeUnitsSingular.Add(Localization.Timeunit_month);
                    timeUnitsSingular.Add(Localization.Timeunit_week);
                    timeUnitsSingular.Add(Localization.Timeunit_day);
                    timeUnitsSingular.Add(Localization.Timeunit_hour);
                    timeUnitsSingular.Add(Localization.Timeunit_minute);
                    timeUnitsSingular.Add(Localization.Timeunit_second);
                }
                return timeUnitsSingular;
            }
        }

        public Device CurrentDevice
        {
            get { return currDevice; }
            set
            {
                currDevice = value;

                // A Paste from another library temporarily points LibraryManagerDA.LibraryFileName
                // at DevLibrary so the use cases and manufacturer below are read from the source
                // library. The previous name is kept in newlib and is put back when the dialog is
                // saved or cancelled while difflib is set.
                if (((LibraryManagementWindow.Menuaction.Equals("Paste")) && !string.IsNullOrEmpty(DevLibrary)) && (DevLibrary != LibraryManagerDA.LibraryFileName))
                {
                    // Assign the current library name to the temp variable
                    newlib = LibraryManagerDA.LibraryFileName;

                    // Set to default library to get values
                    difflib = true;
                    LibraryManagerDA.LibraryFileName = DevLibrary;
                }

                // Library elements get use cases filtered by the ISO flag and the subsystem flag.
                // User-defined elements get every use case of the device. Both queries run against
                // whichever library file is current, which may be the Paste source set above.
                if (currDevice != null && currElement != null)
                {

                    if (currElement.FromLib)
                        useCases = LibraryManagerDA.GetUsecasesByDeviceIdandProjstandard
                            (currDevice.DeviceId.ToString(CultureInfo.InvariantCulture), iso, currDevice.IsSubsystem);
                    else
                        useCases = LibraryManagerDA.GetAllUsecasesByDeviceId(currDevice.DeviceId.ToString(CultureInfo.InvariantCulture));

                    // Make sure that the manufacturer name is not null
                    if (string.IsNullOrEmpty(currDevice.Manufacturername))
                    {
                        // A missing manufacturer name is looked up by ID. During a Paste, a
                        // missing manufacturer sets LibExists false and returns early, leaving the
                        // use case index and versions untouched.
                        Manufacturer man = LibraryManagerDA.GetManufacturer(currDevice.ManufatureId);
                        if (man != null)
                            CurrentDevice.Manufacturername = man.ManufacturerName;
                        else if (LibraryManagementWindow.Menuaction.Equals("Paste"))
                        {
                            LibExists = false;
                            return;
                        }
                    }

                    // Selects the use case whose ID equals the element's stored Usecase, parsed as
                    // an integer. For IDs [5, 7, 9], "7" gives index 1, and "8" gives 0. The
                    // setter reloads data only if the index actually changes.
                    if (!string.IsNullOrEmpty(currElement.Usecase) && useCases != null)
                    {
                        Usecase uc = (useCases.Where(uc1 => uc1.UsecaseId == Convert.ToInt32(currElement.Usecase, CultureInfo.InvariantCulture))).FirstOrDefault();
                        UsecaseIndex = (uc != null) ? useCases.IndexOf((uc)) : 0;
                    }
                    else UsecaseIndex = 0;

                    // Only the device's own version is offered, always at index 0.
                    versions = new ObservableCollection<string> {currDevice.Version};
                    VersionIndex = 0;
                }
                else
                {
                    // Without both a device and an element, a single placeholder use case is
                    // shown, named after the element's stored use case or the custom label, and
                    // the version defaults to "000.000.001".
                    useCases = new ObservableCollection<Usecase>();
                    if (currElement != null)
                        useCases.Add(new Usecase
                                         {
                                             UsecaseName =
                                                 !string.IsNullOrEmpty(currElement.UsecaseName)
                                                     ? currElement.UsecaseName
                                                     : Localization.Custom_Usecase
                                         });
                    else
                        useCases.Add(new Usecase { UsecaseName = Localization.Custom_Usecase });

                    if (currElement != null)
                        UsecaseIndex = 0;

                    versions = new ObservableCollection<string> { (currElement == null || string.IsNullOrEmpty(currElement.DeviceVersion))? "000.000.001": currElement.DeviceVersion};
                    VersionIndex = 0;
                }
            }
        }
        
        public DCViewModel DCVM
        {
           get
           { return dcVM; }
        }

        public ObservableCollection<Usecase> UseCases
        {
            get
            {
                if (useCases == null)
                {
                    useCases = new ObservableCollection<Usecase>();
                }
               
                return useCases;
            }
        }

        public ObservableCollection<string> Versions
        {
            get
            { return versions; }
        }

        public int VersionIndex
        {
            get { return versionIndex; }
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
        /// Ignores negative values and repeats. For a user-defined, non-empty element it may prompt
        /// before switching. It then stores the chosen use case on the element, reloads type table
        /// data when the use case is new, and resets the element to defaults when nothing was
        /// loaded.
        /// </summary>
        public int UsecaseIndex
        {
            get
            { return usecaseIndex; }
            set
            {
                if (value > -1 && usecaseIndex != value)
                {
                    var newUsecase = false;

                    var originalindex = usecaseIndex;

                    if (currElement != null && (!currElement.FromLib) && (!isEmpty))
                    {
                        if (!newusecaseclicked)
                        {
                           // On Cancel the field briefly takes the new value, then a ContextIdle
                           // dispatcher call restores the old index and raises a notification.
                           // This runs after the binding finishes, so the selector snaps back.
                           if (!ConfirmUCChange() )
                            {
                                // SET ORIGINAL VALUES TO USECASE
                                usecaseIndex = value;
                                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                                                                         {
                                                                                                             usecaseIndex = originalindex;
                                                                                                             OnPropertyChanged("UsecaseIndex");
                                                                                                         }), System.Windows.Threading.DispatcherPriority.ContextIdle, null);

                                return;

                            }
                        }
                        // set the flag to new UC button click
                        newusecaseclicked = false;
                    }

                    usecaseIndex = value;
                    OnPropertyChanged("UsecaseIndex");
                   
                    var isUpdated = false;

                    if ((useCases != null) && (useCases.Count > 0))
                    {
                        var tmpStr = useCases[usecaseIndex].UsecaseId.ToString(CultureInfo.InvariantCulture);

                        if (CurrentDevice != null)
                        {
                            // A use case counts as new when a device is set and either the element
                            // is the only element or the selected ID differs from the stored one.
                            // With no device, newUsecase stays false and no data is loaded.
                            newUsecase = currElement.OnlyElement || (!tmpStr.Equals(currElement.Usecase));
                        }

                        // Switching away from an existing use case clears DCEdited, so
                        // DCTextEdited warns again for the new data.
                        if (!string.IsNullOrEmpty(currElement.Usecase) & newUsecase)
                            currElement.DCEdited = false;

                        currElement.Usecase = tmpStr;

                        currElement.UsecaseName = useCases[usecaseIndex].UsecaseName;

                        // Only update the library ifnecessary
                        if (newUsecase)
                        {
                            // Versions is cleared, and VersionIndex is set to -1 and then 0, so
                            // the selector gets a change notification even though the final index
                            // is 0 again.
                            LibraryManagerHelper.UpdateLibInfo(currElement, currDevice);

                            if ((Versions != null) && (!string.IsNullOrEmpty(currElement.DeviceVersion)))
                            {
                                Versions.Clear();
                                VersionIndex = -1;
                                Versions.Add(currElement.DeviceVersion);
                                VersionIndex = 0;
                            }
                        }

                        currElement.IsoStandard = Iso;
                         
                        // Update only if Usecase has changed

                        if (newUsecase && (!string.IsNullOrEmpty(currElement.Usecase)) && (!currElement.Usecase.Equals("0")))
                        {
                            // Loads type table data into the element and takes a fresh baseline.
                            // On success both snapshots are re-cloned from the loaded element. On
                            // failure both snapshots are reset to default names and emptied.
                            isUpdated = UpdateElement();

                            // Keep a tmp copy of SE 
                            if (isUpdated)
                            {
                                tmpisoSE = currElement.Clone() as Element;
                                tmpiecSE = currElement.Clone() as Element;

                                // When a clone's list has entries, the clone gets a fresh
                                // collection holding the element's items, so the snapshot owns its
                                // list.
                                if (tmpisoSE.AttachmentsList.Count > 0)
                                {
                                    tmpisoSE.AttachmentsList = new Collection<Attachments>();
                                    CopyAttchments(tmpisoSE.AttachmentsList, currElement.AttachmentsList);
                                }

                                if (tmpiecSE.IECAttachmentsList.Count > 0)
                                {
                                    tmpiecSE.IECAttachmentsList = new Collection<Attachments>();
                                    CopyAttchments(tmpiecSE.IECAttachmentsList, currElement.IECAttachmentsList);
                                }

                                if (tmpisoSE.URLsList.Count > 0)
                                {
                                    tmpisoSE.URLsList = new ObservableCollection<URLs>();
                                    CopyUrls(tmpisoSE.URLsList, currElement.URLsList);
                                }

                                if (tmpiecSE.IECurllist.Count > 0)
                                {
                                    tmpiecSE.IECurllist = new ObservableCollection<URLs>();
                                    CopyUrls(tmpiecSE.IECurllist, currElement.IECurllist);
                                }

                                // Under IEC the element switches at once to the loaded IEC name
                                // and description.
                                if (!Iso)
                                {
                                    Updateelement(currElement, tmpiecSE);
                                }
                            }
                            else
                            {
                                if (tmpisoSE != null)
                                {
                                    tmpisoSE.Reset();
                                    tmpisoSE.Name = Localization.defaultSSEname;
                                    tmpisoSE.Description = string.Empty;

                                    tmpisoSE.AttachmentsList.Clear(); 
                                    tmpisoSE.URLsList.Clear(); 
                                    tmpisoSE.IconFilePath = string.Empty;
                                }

                                if (tmpiecSE != null)
                                {
                                    tmpiecSE.Reset();
                                    tmpiecSE.IECname = Localization.defaultSSEname;
                                    tmpiecSE.IECdescription = string.Empty;

                                    tmpiecSE.IECAttachmentsList.Clear(); 
                                    tmpiecSE.IECurllist.Clear(); 
                                    tmpiecSE.IconFilePath = string.Empty;
                                }
                           
                            }
                        }
                    }

                    // A user-defined, non-empty element without loaded data is wiped back to
                    // defaults. The name is the device name only when a device exists and no use
                    // cases are listed; otherwise it is the default element name.
                    if (((!isUpdated) && (!currElement.FromLib)) && (!isEmpty))
                    { 
                        currElement.Reset();

                        if (CurrentDevice != null && (useCases == null || useCases.Count == 0) )
                            currElement.Name = this.currDevice.DeviceName;
                        else
                            currElement.Name = Localization.defaultSSEname;

                        currElement.Description = string.Empty;
                        currElement.AttachmentsList.Clear();
                        currElement.IconFilePath = string.Empty;

                        // Rebuilds the attachments view model so the cleared list shows, and
                        // reapplies the lock state.
                        updateAttachemnets();

                        if (tmpisoSE != null)
                        {
                            tmpisoSE.Reset();
                            tmpisoSE.Name = Localization.defaultSSEname;
                            tmpisoSE.Description = string.Empty;

                            tmpisoSE.AttachmentsList.Clear(); 
                            tmpisoSE.URLsList.Clear(); 
                            tmpisoSE.IconFilePath = string.Empty;
                        }

                        if (tmpiecSE != null)
                        {
                            tmpiecSE.Reset();
                            tmpiecSE.IECname = Localization.defaultSSEname;
                            tmpiecSE.IECdescription = string.Empty;

                            tmpiecSE.IECAttachmentsList.Clear(); 
                            tmpiecSE.IECurllist.Clear(); 
                            tmpiecSE.IconFilePath = string.Empty;
                        }
                    }

                    // Runs on every accepted index change, whether or not the use case was new.
                    LibraryManagerHelper.UpdateLibInfo(currElement, currDevice);

                    UpdateView();
                }
            }
        }

        /// <summary>
        /// Returns true without asking when there are no use cases, no element, or no stored use
        /// case. Otherwise it asks only if CheckIfEDited reports a change, and returns false only
        /// when the user picks Cancel.
        /// </summary>
        private bool ConfirmUCChange()
        {
            bool status = true;

            if (useCases != null && useCases.Count > 0 && currElement != null && !string.IsNullOrEmpty(currElement.Usecase))
            {
                if (!Iso)
                {
                    // Under IEC the visible text is first saved into tmpiecSE's IEC fields so the
                    // comparison below sees the latest edits.
                    CopyIECvalues(tmpiecSE, currElement);
                }

                // In ISO mode currElement is compared, in IEC mode tmpiecSE. CheckIfEDited reports
                // true whenever exactly one of it and originalele is null. In that case the user is
                // asked even when nothing was typed.
                if (CheckIfEDited(Iso ? currElement : tmpiecSE))
                {
                    status = MessageBox.Show(@"Data edited will be lost, if usecase is changed.", Localization.Caption, MessageBoxButton.OKCancel) != MessageBoxResult.Cancel;
                }
            }
            return status;
        }

        /// <summary>
        /// The three mode flags are separate properties. Only the flag turned on writes to the
        /// element: 1 for non-wearing, 2 for wearing, 3 for fault exclusion. Turning a flag off
        /// changes nothing here, and currElement must be set.
        /// </summary>
        public bool NonWearingChecked
        {
            get { return nonWearingChecked; }

            set
            {
                if (nonWearingChecked != value)
                {
                    nonWearingChecked = value;
                    OnPropertyChanged("NonWearingChecked");
                    if (nonWearingChecked)
                    {
                        currElement.Mode = 1;
                        currElement.FaultExclusion = false;
                    }
                }
            }
        }
        public bool WearingChecked
        {
            get { return wearingChecked; }

            set
            {
                if (wearingChecked != value)
                {
                    wearingChecked = value;
                    OnPropertyChanged("WearingChecked");
                    if (wearingChecked)
                    {
                        currElement.Mode = 2;
                        currElement.FaultExclusion = false;
                    }
                }
            }
        } 

        /// <summary>
        /// Mode 3 is the only mode that sets FaultExclusion true. CheckIfEDited skips the data
        /// fields for this mode.
        /// </summary>
        public bool FEChecked
        {
            get { return feChecked; }

            set
            {
                if (feChecked != value)
                {
                    feChecked = value;
                    OnPropertyChanged("FEChecked");

                    if (feChecked)
                    {
                        currElement.Mode = 3;
                        currElement.FaultExclusion = true;
                    }
                }
            }
        }

        /// <summary>
        /// Set false by CurrentDevice when a Paste finds no manufacturer for the device.
        /// </summary>
        public bool LibExists
        {
            get { return libExists; }
            set { this.libExists = value; }
        }

        /// <summary>
        /// Not used for binding here: it has no change notification and is passed to
        /// UseCase_properties.TakeResult in UsecasePageClosed.
        /// </summary>
        public bool IsLibraryMode
        {
            get { return isLibraryMode; }
            set
            {
                if (isLibraryMode != value)
                {
                    isLibraryMode = value;
                }
            }
        }

        /// <summary>
        /// This command and PreviewDCKeyDownCommand both run DCTextEdited, one for manual DC edits
        /// and one on key presses.
        /// </summary>
        public ICommand ManualDCChangeCommand
        {
            get
            {
                if (manualDCchangeCommand == null)
                {
                    manualDCchangeCommand = new RelayCommand(param => this.DCTextEdited());
                }
                return manualDCchangeCommand;
            }

        }

        public ICommand PreviewDCKeyDownCommand
        {
            get
            {
                if (previewDCKeyDownCommand == null)
                {
                    previewDCKeyDownCommand = new RelayCommand(param => this.DCTextEdited());
                }
                return previewDCKeyDownCommand;
            }

        }

        /// <summary>
        /// All commands are created on first access. UnregisterMessages sets them to null, so a
        /// later get would create new ones.
        /// </summary>
        public ICommand CloseClicked
        {
            get
            {
                if (closeClicked == null)
                {
                    closeClicked = new RelayCommand(param => this.SaveAndClose()
                        
                        );
                }
                return closeClicked;
            }

        }

        public ICommand AddToLibraryClicked
        {
            get
            {
                if (addToLibraryClicked == null)
                {
                    addToLibraryClicked = new RelayCommand(param => this.AddToLibrary());
                }
                return addToLibraryClicked;
            }

        }

        public ICommand CancelClicked
        {
            get
            {
                if (cancelClicked == null)
                {
                    cancelClicked = new RelayCommand(param => this.Close());
                }
                return cancelClicked;
            }

        }

        public ICommand UsecaseNewClicked
        {
            get
            {
                if (usecaseNewClicked == null)
                {
                    usecaseNewClicked = new RelayCommand(param => this.NewUsecase());
                }
                return usecaseNewClicked;
            }

        }

        public ICommand UsecaseEditClicked
        {
            get
            {
                if (usecaseEditClicked == null)
                {
                    usecaseEditClicked = new RelayCommand(param => EditUsecase());
                }
                return usecaseEditClicked;
            }

        }

        public ICommand UsecaseDelClicked
        {
            get
            {
                if (usecaseDelClicked == null)
                {
                    usecaseDelClicked = new RelayCommand(param => DeleteUsecase());
                }
                return usecaseDelClicked;
            }

        }

        public ICommand DCClicked
        {
            get
            {
                if (dcClicked == null)
                {
                    dcClicked = new RelayCommand(param => this.DCOpen());
                }
                return dcClicked;
            }
        }

        public ICommand ChangeIcon
        {
            get
            {
                if (changeIcon == null)
                {
                    changeIcon = new RelayCommand(param => this.OnChangeIcon());
                }
                return changeIcon;
            }
        }


        /// <summary>
        /// While isLibLocked is false, every attachment and URL editing control is disabled. Open
        /// stays available only while an attachment is selected. It needs a non-null attachmentsVM.
        /// </summary>
        private void DisableAttachUrlControls()
        {
           if (!isLibLocked)
           {
               attachmentsVM.AddURLEnable = false;
               attachmentsVM.RemoveURLEnable = false;
               attachmentsVM.AddEnabler = false;
               attachmentsVM.RemoveEnabler = false;
               attachmentsVM.OpenEnabler = IsAttachSelected;
               attachmentsVM.IsBrowseEnabled = false;
               attachmentsVM.FileDescEditable = false;
               attachmentsVM.FileNameEditable = false;
               attachmentsVM.FilePathEditable = false;
           }            
        }

        /// <summary>
        /// Warns once before DC edits on a library element in mode 1 or 2. The ISO or IEC message
        /// has its "{0}" replaced by "PFHd", and DCEdited then stops later warnings until a use
        /// case change clears it.
        /// </summary>
        private void DCTextEdited()
        {
            if (CurrentElement == null)
                return;

            if (!CurrentElement.FromLib)
                return;

            if (CurrentElement.DCEdited)
                return;

            if (CurrentElement.Mode == 1 || CurrentElement.Mode == 2)
            {
                if (iso)
                {
                    var messageList = InlineMessageGenerator.GetAllInlineElements(SCTcommon.ParsePlaceholderString(Localization.Tooltip_Dcele_edit_iso, "{0}", "PFHd"));
                    var dw = new MessageDialog(Localization.Caption, messageList, MessageBoxImage.Exclamation);
                    dw.ShowDialog();

                    CurrentElement.DCEdited = true;
                }
                else
                {
                    var messageList = InlineMessageGenerator.GetAllInlineElements(SCTcommon.ParsePlaceholderString(Localization.Tooltip_Dcele_edit_iec, "{0}", "PFHd"));
                    var dw = new MessageDialog(Localization.Caption, messageList, MessageBoxImage.Exclamation);
                    dw.ShowDialog();

                    CurrentElement.DCEdited = true;
                }
            }

        }

        /// <summary>
        /// Maps the element's Mode onto the radio flags. Any other value, such as 0, is forced to 1
        /// and shown as non-wearing.
        /// </summary>
        private void UpdateView()
        {

            if (currElement != null)
            {
                switch (currElement.Mode)
                {
                    case 1:
                        NonWearingChecked = true;
                        break;
                    case 2:
                        WearingChecked = true;
                        break;
                    case 3:
                        FEChecked = true;
                        break;
                    default:
                        currElement.Mode = 1;
                        NonWearingChecked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Saves and closes. A duplicate use case name blocks the save and keeps the dialog open.
        /// Library and empty elements only notify UpdateSSElementBlock with true. User-defined
        /// elements merge their ISO and IEC texts, get their Modified flag, and are sent to the
        /// listener matching the Paste state.
        /// </summary>
        private void SaveAndClose()
        {
            // When usecaseIndex is a valid index into useCases, the selected name is copied.
            if (useCases != null && usecaseIndex >= 0 && usecaseIndex < useCases.Count && useCases[usecaseIndex] != null)
            {
                currElement.UsecaseName = useCases[usecaseIndex].UsecaseName;
            }

            // Check if the Usecase Name is not unique
            var usecase = UseCases.Where(uc => uc.UsecaseName.Equals(currElement.UsecaseName)).ToList();
            // Counts the listed use cases with the selected name. For names ["A", "B", "A"] with
            // "A" selected the count is 2, so a message is shown and nothing is saved or notified.
            if (usecase != null && usecase.Count > 1)
            {
                MessageBox.Show("Usecase name already exist");
                return;
            }

            if (currElement.FromLib)
            {
                Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateSSElementBlock, true);
             }
            else if ((!currElement.FromLib) && (isEmpty))
            {
                Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateSSElementBlock, true);
            }
            else if (((!currElement.FromLib) && (!isEmpty)))
            {
                // Under ISO the element already shows ISO text. Its IEC fields are filled from
                // tmpiecSE, falling back to the ISO name when no IEC name exists.
                if (Iso)
                {
                    if (tmpisoSE != null)
                        CopyIEC(currElement, tmpiecSE);

                    if (string.IsNullOrEmpty(currElement.IECname))
                        currElement.IECname = currElement.Name;

                    if (originalele != null)
                        currElement.Modified = CheckIfEDited(currElement);
                }
                else
                {
                    // Under IEC, both snapshots are ensured first. Then the IEC text is saved, ISO
                    // text is put back into Name and Description, and IEC text goes into IECname
                    // and IECdescription. For example, visible Name "Y" with tmpisoSE.Name "X"
                    // ends with Name "X" and IECname "Y".
                    if (tmpiecSE == null)
                        tmpiecSE = currElement.Clone() as Element;
  
                    if (tmpisoSE == null)
                        tmpisoSE = currElement.Clone() as Element;

                    CopyIECvalues(tmpiecSE, currElement);
                    CopyISOvalues(currElement, tmpisoSE);

                    CopyIEC(currElement, tmpiecSE);

                    if (string.IsNullOrEmpty(currElement.Name))
                        currElement.Name = currElement.IECname;

                    // Modified is computed only when a baseline exists. Without one, the flag
                    // keeps whatever value it had.
                    if (originalele != null)
                        currElement.Modified = CheckIfEDited(currElement);
                }

                // Update the librarydisplayname
                if (currElement.OnlyElement && usecaseIndex > -1 && usecaseIndex < useCases.Count)
                {
                    // Keeps the display name up to and including the first '(' and appends the use
                    // case name and ')'. "Valve (Old)" with use case "New" becomes "Valve (New)".
                    // With no '(' the result is just "New)".
                    currElement.UsecaseName = this.useCases[this.usecaseIndex].UsecaseName;
                    string tmpStr = currElement.LibDisplayname;
                    tmpStr = tmpStr.Substring(0, tmpStr.IndexOf('(') + 1);
                    tmpStr = tmpStr + currElement.UsecaseName + ")";
                    currElement.LibDisplayname = tmpStr;
                }

                if (difflib)
                {
                    //Get the Usecases from the default library
                    Usecase uc = LibraryManagerDA.GetAllUsecasesByUsecaseId(currElement.Usecase);    
                    // The use case is read while LibraryFileName still points at the Paste source.
                    // The file name is restored before the diff library listener receives the
                    // element, device and use case.
                    SubsystemElement subsys = new SubsystemElement();
                    subsys.ele = currElement;
                    subsys.dev = currDevice;
                    subsys.uc = uc;

                    LibraryManagerDA.LibraryFileName = newlib;
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.SSElementDiffLibClose, subsys);   
                }
                else
                {
                    LibraryManagerHelper.UpdateLibInfo(currElement, currDevice);

                    Notifier.Instance.NotifyChange(EVRIVIKMessages.SSElementPropCloseLibMgr, currElement);
                }

                // clean original item (required for checking modified)
                originalAtt.Clear();
                // The attachment mirrors of the baseline are dropped once the save is handed on.
                originalIECAtt.Clear();
                originalAtt = null;
                originalIECAtt = null; 
            }

            // Restores the file name on the library and empty element paths too, which skip the
            // block above.
            if (difflib)
                LibraryManagerDA.LibraryFileName = newlib;

             // Closed is raised before UnregisterMessages. That call nulls Closed, currElement and
             // the commands, so nothing after it may use them.
             if(Closed != null)
             {
                 Closed(this, EventArgs.Empty);
             }
                 
            UnregisterMessages();
        }

        /// <summary>
        /// Returns true at the first difference from the originalele baseline. Exactly one null
        /// counts as edited, and both null counts as unchanged. Any exception during the
        /// comparison, for example a null string on the baseline side, is reported as edited.
        /// </summary>
        private bool CheckIfEDited(Element targetele)
        {
            try
            {
           
                //Check if only one of them is null
                if (((originalele == null) && (targetele != null)) || ((originalele != null) && (targetele == null)))
                    return true;

                //Check both are null
                if ((originalele == null) && (targetele == null))
                    return false;

                //General Tab
                if (!originalele.Mode.Equals(targetele.Mode))
                    return true;

                // Only Mode and Name are checked before the data fields. Under IEC,
                // ConfirmUCChange passes tmpiecSE, so Name here is its ISO side.
                if (!originalele.Name.Equals(targetele.Name))
                    return true;

                //Data Tab
                if (originalele.Mode != 3) // For FE
                {
                    // Checked only when the baseline's mode is not 3, so fault exclusion elements
                    // ignore every reliability, interval and DC value.
                    if (!originalele.RDF.Equals(targetele.RDF))
                        return true;

                    if (!originalele.MTTFd.Equals(targetele.MTTFd))
                        return true;

                    if (!originalele.MTTF.Equals(targetele.MTTF))
                        return true;

                    if (!originalele.LambdaD.Equals(targetele.LambdaD))
                        return true;

                    if (!originalele.Lambda.Equals(targetele.Lambda))
                        return true;

                    if (!originalele.B10.Equals(targetele.B10))
                        return true;

                    if (!originalele.B10d.Equals(targetele.B10d))
                        return true; 

                    if (!originalele.Hours.Equals(targetele.Hours))
                        return true;

                    if (!originalele.Year.Equals(targetele.Year))
                        return true;

                    if (!originalele.Days.Equals(targetele.Days))
                        return true;

                    if (!originalele.Nop.Equals(targetele.Nop))
                        return true;

                    if (!originalele.ManualNop.Equals(targetele.ManualNop))
                        return true;

                    if (!originalele.IntervalUnit.Equals(targetele.IntervalUnit))
                        return true;

                    if (!originalele.OperationsUnit.Equals(targetele.OperationsUnit))
                        return true;

                    if (!originalele.DcValue.Equals(targetele.DcValue))
                        return true ;

                    if (!originalele.DCSelected.Equals(targetele.DCSelected))
                        return true;

                    if (!originalele.DCDescription.Equals(targetele.DCDescription))
                        return true;

                    if (!originalele.ManualDC.Equals(targetele.ManualDC))
                        return true; 
                } 

                //Des Tab
                if (!originalele.Description.Equals(targetele.Description))
                    return true;

                // Compliance Tab
                if (!originalele.IECname.Equals(targetele.IECname))
                    return true;

                // Compliance text is compared in both modes, so an IEC-only edit still counts as a
                // change.
                if (!originalele.IECdescription.Equals(targetele.IECdescription))
                    return true;

                if (!originalele.T1.Equals(targetele.T1))
                    return true;

                //Attachments
                if (LibraryManagerHelper.CompareObjects(targetele.AttachmentsList, originalele.AttachmentsList, "attachments"))
                    return true;

                // A true result from CompareObjects is treated as a difference, the same as for
                // attachments above.
                if (LibraryManagerHelper.CompareObjects(targetele.URLsList, originalele.URLsList, "urls"))
                    return true;

                //Icon
                if (!originalele.IconFilePath.Equals(targetele.IconFilePath))
                    return true;

                return false;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Shows the device panel and asks the library manager to add the element. It then waits
        /// for either EleAddToLibClose or Step3DevicePropClose, both handled by AddToLibClose.
        /// </summary>
        private void AddToLibrary()
        {
            DeviceVisible = System.Windows.Visibility.Visible;
            Notifier.Instance.NotifyChange(EVRIVIKMessages.SSElementPropAddToLibraryLibMgr, currElement);
            actLibclose = param => AddToLibClose(param);
            Notifier.Instance.Register(actLibclose, EVRIVIKMessages.EleAddToLibClose, false);
            Notifier.Instance.Register(actLibclose, EVRIVIKMessages.Step3DevicePropClose, false);
        }

        /// <summary>
        /// A non-null reply replaces the element through the CurrentElement setter, which rebuilds
        /// the DC and attachments view models, and hides the device panel. A null reply keeps the
        /// panel visible.
        /// </summary>
        private void AddToLibClose(object ele)
        {
            if (ele != null)
            {
                CurrentElement = ele as Element;
                DeviceVisible = System.Windows.Visibility.Collapsed;
            }     
        }

        /// <summary>
        /// Cancel notifies listeners and puts back the library file name switched by a Paste.
        /// Changes made directly on currElement are not rolled back
        /// here. A user-defined element still gets its display name updated to the selected use
        /// case.
        /// </summary>
        private void Close()
        {
           // Restored first, so the library notifications below already see the original library
           // file.
           if (difflib)
               LibraryManagerDA.LibraryFileName = newlib;

           // Library and empty elements notify with false, where SaveAndClose sends true.
           if (currElement.FromLib)
           {
               Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateSSElementBlock, false);
           }
           else if ((!currElement.FromLib) && (isEmpty))
           {
               Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateSSElementBlock, false);
           } 
            else if (((!currElement.FromLib) && (!isEmpty))) 
            {
                // Update the librarydisplayname
                if (currElement.OnlyElement && usecaseIndex > -1 && usecaseIndex < useCases.Count)
                {
                    // The display name rewrite matches the one in SaveAndClose, including the
                    // "New)" result when the name has no '('.
                    currElement.UsecaseName = this.useCases[this.usecaseIndex].UsecaseName;
                    string tmpStr = currElement.LibDisplayname;
                    tmpStr = tmpStr.Substring(0, tmpStr.IndexOf('(') + 1);
                    tmpStr = tmpStr + currElement.UsecaseName + ")";
                    currElement.LibDisplayname = tmpStr;                    
                }

                Notifier.Instance.NotifyChange(EVRIVIKMessages.SSElementPropCancelLibMgr, null);
            }

            if (Closed != null)
            {
                Closed(this, EventArgs.Empty);
            }

            UnregisterMessages();
        }

        /// <summary>
        /// Asks before leaving possibly edited data. Only on confirmation does it raise the flag
        /// that lets the coming index change skip a second prompt, and open the use case page in
        /// "SSEnew" mode.
        /// </summary>
        private void NewUsecase()
        {
            if (ConfirmUCChange())
            {
                newusecaseclicked = true;
                Notifier.Instance.NotifyChange(EVRIVIKMessages.UseCaseLibMgr, "SSEnew");
            }
        }

        /// <summary>
        /// Takes the use case that the page of New, Edit or Delete gives back (null after Cancel),
        /// as the subsystem properties do.
        /// </summary>
        internal void UsecasePageClosed(string flag, Usecase usecase)
        {
            // TakeResult gives the index to select, or -1. Setting the field to -1 first makes the
            // setter treat even the same position as a change, so an edited use case at the same
            // index still reloads without a prompt.
            int index = UseCase_properties.TakeResult(flag, usecase, UseCases, IsLibraryMode);
            if (index > -1)
            {
                usecaseIndex = -1;
                newusecaseclicked = true;
                UsecaseIndex = index;
            }
            else if (usecase != null)
            {
                // With no index to select, only the returned name is copied, for example after an
                // edit of the current use case.
                currElement.UsecaseName = usecase.UsecaseName;
            }

            // Cleared in every case, so a later user selection is confirmed again.
            newusecaseclicked = false;
        }

        /// <summary>
        /// Only opens the use case page in edit mode. The outcome arrives through
        /// UsecasePageClosed.
        /// </summary>
        private static void EditUsecase()
        {
            Notifier.Instance.NotifyChange(EVRIVIKMessages.UseCaseLibMgr, "SSEedit");
        }

        /// <summary>
        /// Only opens the use case page in delete mode. The outcome arrives through
        /// UsecasePageClosed.
        /// </summary>
        private static void DeleteUsecase()
        {
            Notifier.Instance.NotifyChange(EVRIVIKMessages.UseCaseLibMgr, "SSEdelete");
        }

        /// <summary>
        /// May show the one-time DC warning first. It then registers the hide handler, syncs the
        /// selector with the element's stored selection and shows the DC panel.
        /// </summary>
        private void DCOpen()
        {
            DCTextEdited();
            actDCclose = param => DCClose();
            Notifier.Instance.Register(actDCclose, EVRIVIKMessages.HideSSEDC, false);
            if (dcVM != null && currElement != null)
                dcVM.Selection = currElement.DCSelected;
            DCVisible = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Always stores the selection. Range and description are taken from the DC view model only
        /// for a non-zero selection, so 0 keeps the previous DcRange and DCDescription.
        /// </summary>
        private void DCClose()
        {
            currElement.DCSelected = dcVM.Selection;
            if (currElement.DCSelected != 0)
            {
                currElement.DCUIEdit = true;
                currElement.DcRange = dcVM.DCResult;
                currElement.DCDescription = dcVM.DCDescription;
            }
            DCVisible = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Unlike the CurrentElement setter, this also reapplies the attachment and URL lock state
        /// to the new view model.
        /// </summary>
        private void updateAttachemnets()
        {
            if (CurrentElement != null)
            {
                attachmentsVM = new AttachmentsComponentViewModel()
                {
                    AvailAttachments = CurrentElement
                };
                OnPropertyChanged("AvailAttachments");
                DisableAttachUrlControls();
            }
        }

        /// <summary>
        /// Chooses the type table by the selected use case's DeviceType: 2 or 3. Only the first row
        /// is converted into the element. The ID is replaced only for user-defined, non-empty
        /// elements. A successful conversion takes a new baseline and returns true. A null row or
        /// any other device type clears the baseline and returns false.
        /// </summary>
        private bool UpdateElement()
        {
            bool isUpdated = false;
            ObservableCollection<TypeTable2> TableDb2List = null;
            ObservableCollection<TypeTable3> TableDb3List = null;

            // Depending upon the device type get the Element
            if (useCases[usecaseIndex].DeviceType == 2)
            {
                TableDb2List = LibraryManagerDA.GetAllTypeTable2ByUsecaseId(currElement.Usecase);
            }
            else if (useCases[usecaseIndex].DeviceType == 3)
            {
                TableDb3List = LibraryManagerDA.GetAllTypeTable3ByUsecaseId(currElement.Usecase);
            }

            // Supplies the selected language code used for the conversion below.
            var libraryinfo = LibraryManagerDA.GetLibraryinfo();

            if (TableDb2List != null)
            {
                var typeTable2 = TableDb2List[0];
                if (typeTable2 != null)
                {
                    if (!currElement.FromLib && !isEmpty)
                        currElement.ID = new ItemID(0, 0, 0, typeTable2.Id);

                    LibraryManagerHelper.UpdateLibInfo(CurrentElement, currDevice);
                    LibraryManagerHelper.ConvertTypetableToSSElement(typeTable2, CurrentElement, string.Empty, true,
                                                                     libraryinfo.SelectedLanguageCode);

                    CurrentElement.IsoStandard = Iso; 
                    isUpdated = true;
                    updateAttachemnets();
                    AssignOriginalSE(); 
                }
                else
                {
                    originalele = null;     
                }
            }
            else if (TableDb3List != null)
            {
                var typeTable3 = TableDb3List[0];
                if (typeTable3 != null)
                {
                    if (!currElement.FromLib && !isEmpty)
                        currElement.ID = new ItemID(0, 0, 0, typeTable3.Id);

                    LibraryManagerHelper.UpdateLibInfo(CurrentElement, currDevice);
                    LibraryManagerHelper.ConvertTypetableToSSElement(typeTable3, CurrentElement, string.Empty,
                                                                     true, libraryinfo.SelectedLanguageCode);

                    CurrentElement.IsoStandard = Iso;
                    isUpdated = true;
                    updateAttachemnets();
                    AssignOriginalSE();                    
                }
                else
                {
                    originalele = null;
                }
            }
            else
            {
                // With no table for this device type, attachments, icon and description are
                // cleared, and the name is kept or defaults when empty.
                if (currElement.AttachmentsList != null)
                    currElement.AttachmentsList.Clear();

                currElement.IconFilePath = string.Empty;
                updateAttachemnets();

                currElement.Name = string.IsNullOrEmpty(currElement.Name) ? Localization.defaultSSEname : currElement.Name;
                currElement.Description = string.Empty;
                originalele = null; 
            }

            return isUpdated;
        }

        // HAS to be public for verifying SE
        public void AssignOriginalSE()
        {
            // The clone gets fresh attachment and URL collections filled with the element's
            // current items, so later edits to the element's lists are not seen in the baseline.
            // The originalAtt and originalURL mirrors are refilled with the same items.
            originalele = (Element) currElement.Clone();
            originalele.AttachmentsList = new Collection<Attachments>();
            originalele.URLsList = new ObservableCollection<URLs>();

            originalAtt.Clear();
            originalURL.Clear();

            foreach (var item in currElement.AttachmentsList)
            {
                originalele.AttachmentsList.Add(item);
                originalAtt.Add(item);
            }

            foreach (var item in currElement.URLsList)
            {
                originalele.URLsList.Add(item);
                originalURL.Add(item);
            }
        }


        /// <summary>
        /// A new dialog is made per click, with dlg_FileOk validating the choice before the dialog
        /// closes. Only a confirmed result changes the icon path, and cancelling keeps the old
        /// icon.
        /// </summary>
        private void OnChangeIcon()
        {
            dlg = new OpenFileDialog();
            dlg.FileOk += dlg_FileOk;
            dlg.FileName = string.Empty;
            dlg.DefaultExt = ".png";
            dlg.Filter = SCTcommon.GetPictureFilters();

            bool? result = dlg.ShowDialog();
            if (result == true)
                currElement.IconFilePath = dlg.FileName;


        }

        /// <summary>
        /// Validates the chosen path. A path over 255 characters, a non-ASCII path, or an error
        /// while checking shows a message and sets e.Cancel, which keeps the file dialog open for
        /// another choice.
        /// </summary>
        void dlg_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if(dlg != null)
            if (dlg.FileName.Length > 255)
            {
                System.Windows.MessageBox.Show(Localization.Step1_ProjectName_LongErrorMsg, Localization.Caption,
                                                   MessageBoxButton.OK, MessageBoxImage.Warning);
                e.Cancel = true;
                return;
            }

            try
            {
                if ((dlg != null) && (!SCTcommon.IsASCIIString(dlg.FileName)))
                {
                    System.Windows.MessageBox.Show(Localization.FileName_ASCII_Message, "Functional safety design tool",
                                                      MessageBoxButton.OK, MessageBoxImage.Stop);
                    e.Cancel = true;
                    return;
                }

            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Functional safety design tool", MessageBoxButton.OK,
                                               MessageBoxImage.Stop);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Undoes every Notifier registration, including the two for actLibclose and the DC hide
        /// handler, and drops commands and references. After this the instance no longer reacts to
        /// messages or holds its element.
        /// </summary>
        public void UnregisterMessages()
        {
            Notifier.Instance.Unregister(EVRIVIKMessages.isLibraryLocked, actliblock);
            Notifier.Instance.Unregister(EVRIVIKMessages.isAttachmentSelected, actAtt);
            Notifier.Instance.Unregister(EVRIVIKMessages.inLibMgmtWindow, actLibmgmt);
            Notifier.Instance.Unregister(EVRIVIKMessages.DisableLibUrlControls, actDisableURL);
            Notifier.Instance.Unregister(EVRIVIKMessages.EleAddToLibClose, actLibclose);
            Notifier.Instance.Unregister(EVRIVIKMessages.HideSSEDC, actDCclose);
            Notifier.Instance.Unregister(EVRIVIKMessages.Step3DevicePropClose, actLibclose);

            // All RelayCommand events
            closeClicked = null;
            addToLibraryClicked = null;
            cancelClicked = null;
            usecaseNewClicked = null;
            usecaseEditClicked = null;
            usecaseDelClicked = null;
            dcClicked = null;
            changeIcon = null;
            previewDCKeyDownCommand = null;
            manualDCchangeCommand = null;

            // Local variables
            currDevice = null;
            currElement = null;
            originalele = null;
            dcVM = null;

            // Also lets the attachments view model remove its own message registrations.
            if(attachmentsVM != null)
                attachmentsVM.Unregistermessages();

            // Cleared last, so handlers already invoked by SaveAndClose or Close are not called
            // again.
            Closed = null;
        }
    }
}
