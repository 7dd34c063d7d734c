/*
 * Backs one element block inside a subsystem block: it holds the element, shows its figures, and
 * drives editing, cut, copy, paste and delete for it. Edits and new elements go to a working copy
 * (tempelement) that is shown in a modal properties dialog. The dialog reports back through the
 * UpdateSSElementBlock message, which this block subscribes to before opening it. UpdateSSEDetails
 * then either adds the copy to the subsystem or replaces the existing element, and
 * UpdateBlockDetails reformats the displayed strings. Clipboard state lives in static
 * MainViewModel fields that every block reads, and UnregisterMessages removes the Notifier
 * subscriptions this block made.
 */
namespace EVRIVIK.Project.ViewModel
{
    using EVRIVIK.Controller;
    using EVRIVIK.Library.Model;
    using EVRIVIK.Model;
    using EVRIVIK.Project.Common;
    using EVRIVIK.Project.View;
    using EVRIVIK.Utilities;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Each instance belongs to one channel of a parent SSBlockViewModel and refers to the
    /// Subsystem that stores its element.
    /// </summary>
    public class SSEBlockViewModel : ViewModelBase
    {
        private RelayCommand editClicked;
        private RelayCommand elementClicked;
        /// <summary>
        /// The iso and iec flags decide which figure UpdateBlockDetails fills: MTTFd when iso is
        /// set, otherwise lambda-d when iec is set.
        /// </summary>
        private bool iso = false;
        private bool iec = false;
        private bool isExpert = false;
        private bool updated = false;
        private Element element = null;
        /// <summary>
        /// Working element that the dialog or a paste fills in; it reaches the model only when
        /// UpdateSSEDetails receives true.
        /// </summary>
        private Element tempelement = null;
        private Subsystem subsystem = null;
        private int sseIndex;
        /// <summary>
        /// False while the block is empty, so UpdateSSEDetails adds rather than replaces; setting a
        /// non-null CurrentElement turns it on, and nothing here turns it off again.
        /// </summary>
        private bool hasSSE = false;
        private string productName = string.Empty;
        private string mttfd = EVRIVIK.Utilities.Localization.default_string;
        private string dc = EVRIVIK.Utilities.Localization.default_string;
        private string lambdad = EVRIVIK.Utilities.Localization.default_string;
        private int channel = 0;
        private bool isEmpty = false;
        /// <summary>
        /// Set by CutCommand and cleared by DeleteCommand just before DeleteSSElement runs, which
        /// reads it to decide whether the element goes to the clipboard first.
        /// </summary>
        private bool cutSubsytemFlag = false;
        private RelayCommand cutCommand;
        private RelayCommand copyCommand;
        private RelayCommand pasteCommand;
        private RelayCommand deleteCommand;
        /// <summary>
        /// Read once at construction from the shared clipboard tag, so a block created after a copy
        /// or cut already allows pasting.
        /// </summary>
        private bool pasteEnabled = MainViewModel.clipboardObj.Equals("SSE");
        private SSBlockViewModel parentVM;

        /// <summary>
        /// Initializes a new instance of the <see cref="SSEBlockViewModel"/> class.
        /// </summary>
        public SSEBlockViewModel()
        {
            // The IsExpertMode and SSEPasteEnabled payloads are cast straight to bool, so each
            // sender has to pass a boolean.
            a1 = (o) =>
            {
                IsExpert = (bool)o;
            };
            a2 = (o) =>
            {
                PasteEnabled = (bool)o;
            };
            // The delegates are kept in a1 and a2 because UnregisterMessages needs these same
            // instances to remove the subscriptions.
            Notifier.Instance.Register(a1, EVRIVIKMessages.IsExpertMode, true);
            Notifier.Instance.Register(a2, EVRIVIKMessages.SSEPasteEnabled, true);
        }

        #region Properties
        public string LayoutToolTip
        {
            get
            {
                // Reads element directly, so it needs CurrentElement to be set; for a running ID
                // of 3 and product "Valve" it gives "3 - Valve".
                return element.RunningID + " - " + productName;
            }
        }

        public string ProductName
        {
            get
            {
                return this.productName;
            }

            set
            {
                if (!this.productName.Equals(value))
                {
                    this.productName = value;
                    this.OnPropertyChanged("ProductName");
                    // The tooltip embeds the product name, so it is refreshed together with it.
                    this.OnPropertyChanged("LayoutToolTip");
                }
            }
        }

        public string MTTFD
        {
            get
            {
                // The raw value is stored but the getter wraps it: a stored "25.5" reads back as "
                // 25.5 " followed by the localized unit, and an empty value shows the default
                // string.
                return " " + (String.IsNullOrEmpty(this.mttfd) ? EVRIVIK.Utilities.Localization.default_string : this.mttfd) + " " + EVRIVIK.Utilities.Localization.Step3_subsystemElement_MTTFd_unit;
            }

            set
            {
                if (!this.mttfd.Equals(value))
                {
                    this.mttfd = value;
                    this.OnPropertyChanged("MTTFD");
                }
            }
        }

        public string DC
        {
            get
            {
                // Builds label, value and unit; an empty value falls back to the default string,
                // in the same way as MTTFD.
                return EVRIVIK.Utilities.Localization.Step3_subsystemElement_DC_label + " " + (String.IsNullOrEmpty(this.dc) ? EVRIVIK.Utilities.Localization.default_string : this.dc) + " " + EVRIVIK.Utilities.Localization.Step3_subsystemElement_DC_unit;
            }

            set
            {
                if (!this.dc.Equals(value))
                {
                    this.dc = value;
                    this.OnPropertyChanged("DC");
                }
            }
        }

        public string LambdaD
        {
            get
            {
                // Same label, value and unit pattern as DC, with the lambda-d label and unit.
                return EVRIVIK.Utilities.Localization.Step3_subsystemElement_Lambda_label + " " + (String.IsNullOrEmpty(this.lambdad) ? EVRIVIK.Utilities.Localization.default_string : this.lambdad) + " " + EVRIVIK.Utilities.Localization.Step3_subsystemElement_Lambda_unit;
            }

            set
            {
                if (!this.lambdad.Equals(value))
                {
                    this.lambdad = value;
                    this.OnPropertyChanged("LambdaD");
                }
            }
        }

        public bool Iso
        {
            get
            {
                return this.iso;
            }

            set
            {
                if (this.iso != value)
                {
                    this.iso = value;
                    this.OnPropertyChanged("Iso");
                    // Pasting into an ISO block is allowed only when the clipboard holds an
                    // element that was not taken from an IEC 62061 block.
                    this.PasteEnabled = MainViewModel.clipboardObj.Equals("SSE") && !(MainViewModel.ClipboardStandard == EVRIVIK.Utilities.Standard.IEC62061);
                }
            }
        }

        public bool Iec
        {
            get
            {
                return this.iec;
            }

            set
            {
                if (this.iec != value)
                {
                    this.iec = value;
                    OnPropertyChanged("Iec");
                    // Mirrors the Iso rule for the other standard; if both flags are set,
                    // whichever setter ran last decides PasteEnabled.
                    this.PasteEnabled = MainViewModel.clipboardObj.Equals("SSE") && !(MainViewModel.ClipboardStandard == EVRIVIK.Utilities.Standard.ISO13849_1);
                }
            }
        }

        public bool IsExpert
        {
            get
            {
                return this.isExpert;
            }

            set
            {
                if (this.isExpert != value)
                {
                    this.isExpert = value;
                    OnPropertyChanged("IsExpert");
                }
            }
        }

        /// <summary>
        /// Holds the last flag received from the dialog through UpdateSSElementBlock; it has no
        /// setter.
        /// </summary>
        public bool Updated
        {
            get
            {
                return updated;
            }
        }

        public int SSEIndex
        {
            get
            {
                return this.sseIndex;
            }

            set
            {
                if (this.sseIndex != value)
                {
                    this.sseIndex = value;
                    this.OnPropertyChanged("SSEIndex");
                }
            }
        }

        /// <summary>
        /// Sets no property other than CurrentElement; the display strings change only when
        /// UpdateBlockDetails runs.
        /// </summary>
        public Element CurrentElement
        {
            get
            {
                return this.element;
            }

            set
            {
                this.element = value;
                if (this.element != null)
                {
                    this.hasSSE = true;
                }

                OnPropertyChanged("CurrentElement");
            }
        }

        /// <summary>
        /// This is the subsystem that receives AddElement and UpdateElement calls for this block's
        /// channel.
        /// </summary>
        public Subsystem CurrentSubSystem
        {
            get
            {
                return this.subsystem;
            }

            set
            {
                this.subsystem = value;
            }
        }

        /// <summary>
        /// Channel index passed to the subsystem and to the parent's DeleteElement.
        /// </summary>
        public int ChannelNo
        {
            get
            {
                return this.channel;
            }

            set
            {
                this.channel = value;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return this.isEmpty;
            }

            set
            {
                if (this.isEmpty != value)
                {
                    this.isEmpty = value;
                    OnPropertyChanged("IsEmpty");
                }
            }
        }

        public SSBlockViewModel ParentVM
        {
            get
            {
                return this.parentVM;
            }

            set
            {
                this.parentVM = value;
            }
        }

        /// <summary>
        /// Changed by the Iso and Iec setters and by SSEPasteEnabled broadcasts from any block that
        /// copies or cuts.
        /// </summary>
        public bool PasteEnabled
        {
            get
            {
                return this.pasteEnabled;
            }
            set
            {
                if (this.pasteEnabled != value)
                {
                    this.pasteEnabled = value;
                    OnPropertyChanged("PasteEnabled");
                }
            }
        }

        private string _iconFilePath = string.Empty;

        public string IconFilePath
        {
            get
            {
                return this._iconFilePath;
            }

            set
            {
                // Unlike the other setters, this one raises the notification even when the value
                // is unchanged.
                this._iconFilePath = value;
                this.OnPropertyChanged("IconFilePath");
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets the edit clicked.
        /// </summary>
        /// <value>
        /// The edit clicked.
        /// </value>
        public ICommand EditClicked
        {
            get
            {
                // Commands are created on first access and then reused; UnregisterMessages drops
                // them.
                if (this.editClicked == null)
                {
                    this.editClicked = new RelayCommand(param => this.EditSSElement());
                }

                return this.editClicked;
            }
        }

        /// <summary>
        /// Gets the element clicked.
        /// </summary>
        /// <value>
        /// The element clicked.
        /// </value>
        public ICommand ElementClicked
        {
            get
            {
                if (this.elementClicked == null)
                {
                    this.elementClicked = new RelayCommand(param => this.OnElementClicked());
                }

                return this.elementClicked;
            }
        }

        public ICommand CutCommand
        {
            get
            {
                if (this.cutCommand == null)
                {
                    // The flag has to be set before DeleteSSElement runs, because that method
                    // reads it to put the element on the clipboard before removal.
                    this.cutCommand = new RelayCommand(param => { cutSubsytemFlag = true; this.DeleteSSElement(); });
                }

                return this.cutCommand;
            }
        }
        public ICommand CopyCommand
        {
            get
            {
                if (this.copyCommand == null)
                {
                    this.copyCommand = new RelayCommand(param => this.CopySSElement());
                }

                return this.copyCommand;
            }
        }

        public ICommand PasteCommand
        {
            get
            {
                if (this.pasteCommand == null)
                {
                    this.pasteCommand = new RelayCommand(param => this.PasteSSElement());
                }

                return this.pasteCommand;
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                if (this.deleteCommand == null)
                {
                    // Clearing the flag keeps a plain delete from overwriting the clipboard after
                    // an earlier cut.
                    this.deleteCommand = new RelayCommand(param => { cutSubsytemFlag = false; this.DeleteSSElement(); });
                }

                return this.deleteCommand;
            }
        }
        #endregion

        /// <summary>
        /// Edits the selected element in the workspace.
        /// </summary>
        internal void EditSSElement()
        {
            if (this.element == null)
            {
                return;
            }

            // Edits go to a clone, so cancelling the dialog leaves the element in the subsystem
            // unchanged.
            this.tempelement = (Element)this.element.Clone();
            if (this.tempelement == null)
            {
                return;
            }

            // Obtain the library device for current Element
            Device libDevice = null;
            // The library device is looked up only when the element came from the library file
            // that is open now; otherwise the dialog gets a null device.
            if (!string.IsNullOrEmpty(this.tempelement.DeviceLibrary) && this.tempelement.DeviceLibrary.Equals(LibraryManagerDA.LibraryFileName))
            {
                libDevice = LibraryManagerDA.GetAllDevicesByDeviceId(this.tempelement.DeviceId);
            }

            // Any block that is not ISO is labelled IEC for the dialog, even when the iec flag is
            // false.
            string projectStandard = iso ? EVRIVIK.Utilities.Localization.Step1_standard_Iso : EVRIVIK.Utilities.Localization.Step1_standard_Iec;

            // Registered before the dialog opens, because the dialog reports its outcome through
            // UpdateSSElementBlock while ShowDialog is still blocking.
            this.actUpdatedetail = (param) =>
                {
                    this.UpdateSSEDetails(param);
                };
            Notifier.Instance.Register(this.actUpdatedetail, EVRIVIKMessages.UpdateSSElementBlock, false);
            View.SSElementProperties devprop = new View.SSElementProperties();
            SSEPropertiesViewModel context = new SSEPropertiesViewModel() { ProjectStandard = projectStandard, IsEmpty = this.isEmpty, IsExpert = this.isExpert, CurrentElement = this.tempelement, CurrentDevice = libDevice, IsLibraryMode = false };
            // Kept so UnregisterMessages can tell the dialog view to remove its own subscriptions.
            this.devwindow = devprop.Device_Properties;
            devprop.DataContext = context;

            Notifier.Instance.NotifyChange(EVRIVIKMessages.isAttachmentSelected, true);

            devprop.FontSize = System.Windows.Application.Current.MainWindow.FontSize;
            // IsPopUpOpen stays true only while the modal dialog blocks this call, and is reset as
            // soon as ShowDialog returns.
            MainViewModel.IsPopUpOpen = true;
            devprop.ShowDialog();
            MainViewModel.IsPopUpOpen = false;
        }

        /// <summary>
        /// Actions to be performed when the SSBlockViewModel object is clicked in workspace.
        /// </summary>
        private void OnElementClicked()
        {
            // Needs ParentVM to be set; the parent is prepared first, then this block is broadcast
            // as the clicked element.
            this.parentVM.RegisterForEdit();
            Notifier.Instance.NotifyChange(EVRIVIKMessages.SSEClicked, this);
        }

        /// <summary>
        /// Updates the SS element.
        /// </summary>
        /// <param name="device">The device.</param>
        internal void UpdateSSElement(Device device, bool isOpen = false)
        {
            // isOpen selects between building a new element from a device and using an element
            // that CurrentElement already holds.
            if (!isOpen)
            {
                // The new element takes this block's standard and position, so it fits the channel
                // slot it will be added to.
                this.tempelement = new Element();
                tempelement.IsoStandard = this.iso;
                tempelement.Index = this.sseIndex;
                ProjectController.GetInstance.BindChildEvents(tempelement);
                string projectStandard = iso ? EVRIVIK.Utilities.Localization.Step1_standard_Iso : EVRIVIK.Utilities.Localization.Step1_standard_Iec;

                if (device != null)
                {
                    this.tempelement.Name = device.DeviceName;
                    LibraryManagerHelper.UpdateLibInfo(this.tempelement, device, true);
                    this.tempelement.Description = device.Description;
                    // Kept so SetIconPath can use the device's icon when the element has no icon
                    // file of its own.
                    this.currDevice = device;
                }
                else
                {
                    // Without a device the element is marked as not coming from the library.
                    this.tempelement.FromLib = false;
                }

                this.actUpdatedetail = (param) =>
                    {

                        this.UpdateSSEDetails(param);

                    };
                Notifier.Instance.Register(this.actUpdatedetail, EVRIVIKMessages.UpdateSSElementBlock, false);

                View.SSElementProperties devprop = new View.SSElementProperties();
                SSEPropertiesViewModel context = new SSEPropertiesViewModel() { ProjectStandard = projectStandard, IsEmpty = this.isEmpty, IsExpert = this.isExpert, CurrentElement = this.tempelement, CurrentDevice = device, IsLibraryMode = false };
                this.devwindow = devprop.Device_Properties;
                devprop.DataContext = context;
                devprop.FontSize = System.Windows.Application.Current.MainWindow.FontSize;
                MainViewModel.IsPopUpOpen = true;
                devprop.ShowDialog();
                MainViewModel.IsPopUpOpen = false;
            }
            else
            {
                // Marks the block as filled, so later edits take the replace path; CurrentElement
                // has to be set already for UpdateBlockDetails.
                this.hasSSE = true;

                UpdateBlockDetails();
            }
        }

        /// <summary>
        /// Updates the SSEs details.
        /// </summary>
        private void UpdateSSEDetails(object update)
        {
            // The payload has to be a bool; false, or a missing working element, leaves the block
            // and the model as they were.
            this.updated = (bool)update;
            if (this.updated && this.tempelement != null)
            {
                if (!this.hasSSE)
                {
                    // Assigning CurrentElement also sets hasSSE, so the next update on this block
                    // replaces this element instead of adding another one.
                    this.CurrentElement = this.tempelement;
                    this.subsystem.AddElement(this.CurrentElement, this.channel);
                }
                else
                {
                    // The replacement keeps the old element's index and a cloned ID, so it takes
                    // the same slot and identity in the subsystem.
                    this.tempelement.Index = this.element.Index;
                    this.tempelement.ID = (ItemID)this.element.ID.Clone();
                    this.CurrentElement = this.tempelement;
                    this.subsystem.UpdateElement(this.CurrentElement, this.channel);

                    // Only the replace path broadcasts and refreshes the parent; the add path goes
                    // straight to UpdateBlockDetails.
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
                    this.parentVM.UpdateVisibleDetails();
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateProperties, this);
                }

                this.UpdateBlockDetails();
            }
        }

        /// <summary>
        /// Deletes the SSE.
        /// </summary>
        public void DeleteSSElement()
        {
            if (this.cutSubsytemFlag)
            {
                // A cut stores the element and its standard in the shared clipboard, turns off
                // subsystem pasting and turns on element pasting before the element is removed.
                ProjectTreeViewModel.SerializeObjectstoClipboard<EVRIVIK.Model.Element>(element);
                MainViewModel.clipboardObj = "SSE";
                MainViewModel.ClipboardStandard = this.element.IsoStandard ? EVRIVIK.Utilities.Standard.ISO13849_1 : EVRIVIK.Utilities.Standard.IEC62061;
                Notifier.Instance.NotifyChange(EVRIVIKMessages.SSPasteEnabled, false);
                Notifier.Instance.NotifyChange(EVRIVIKMessages.SSEPasteEnabled, true);
            }

            if (this.parentVM != null)
            {
                // Removal goes through the parent, which gets the element and channel; without a
                // parent nothing is removed, although a cut has already filled the clipboard.
                this.parentVM.DeleteElement(this.CurrentElement, this.channel);
            }
        }

        private void CopySSElement()
        {
            // Does the clipboard work of a cut but keeps the element; an empty block copies
            // nothing.
            if (this.element != null)
            {
                ProjectTreeViewModel.SerializeObjectstoClipboard<EVRIVIK.Model.Element>(element);
                MainViewModel.clipboardObj = "SSE";
                MainViewModel.ClipboardStandard = this.element.IsoStandard ? EVRIVIK.Utilities.Standard.ISO13849_1 : EVRIVIK.Utilities.Standard.IEC62061;
                Notifier.Instance.NotifyChange(EVRIVIKMessages.SSPasteEnabled, false);
                Notifier.Instance.NotifyChange(EVRIVIKMessages.SSEPasteEnabled, true);
            }
        }

        private void PasteSSElement()
        {
            // A null result means the clipboard holds no element, so the user is warned and the
            // block stays unchanged.
            EVRIVIK.Model.Element ssElement = ProjectTreeViewModel.DeserializeObjectsfromClipboard<Element>();
            if (ssElement == null)
            {
                System.Windows.MessageBox.Show(EVRIVIK.Utilities.Localization.EmptyClipboard_Element, EVRIVIK.Utilities.Localization.ERR_Type_Warning, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return;
            }

            // Rejects an element whose standard differs from the current one. An empty block has
            // no element to compare against, so the check applies only when one is present.
            if (this.element != null && ssElement.IsoStandard.Equals(!this.element.IsoStandard))
            {
                MessageBox.Show(EVRIVIK.Utilities.Localization.Element_Paste_StdMismatch, EVRIVIK.Utilities.Localization.ERR_Type_Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // The pasted element takes the same path as a confirmed dialog: it is added to an
            // empty block, or replaces the current element while keeping its index and ID.
            this.tempelement = ssElement;

            // Events are bound here as they are for a newly created element, before the model
            // takes it in.
            ProjectController.GetInstance.BindChildEvents(this.tempelement);

            UpdateSSEDetails(true);
        }


        /// <summary>
        /// Updates the block details.
        /// </summary>
        internal void UpdateBlockDetails()
        {
            // to display the required Tool Tip after updation.
            if (this.iso)
            {
                // Mode 3 shows the localized FE text instead of a number; otherwise MTTFdStr is
                // rounded to two places.
                this.MTTFD = (this.CurrentElement.Mode == 3) ? EVRIVIK.Utilities.Localization.FE : EVRIVIK.Utilities.SCTcommon.Roundoff(this.CurrentElement.MTTFdStr, 2);
            }
            else if (this.iec)
            {
                // "0.##E0" gives scientific notation with up to two decimals, so 0.000000123 shows
                // as 1.23E-7 in an invariant-style culture.
                this.LambdaD = (this.CurrentElement.Mode == 3) ? EVRIVIK.Utilities.Localization.FE : this.CurrentElement.LambdaD.ToString("0.##E0", CultureInfo.CurrentCulture);
            }

            // Mode 3 shows the default string; otherwise DcValue is formatted in the current
            // culture and rounded to two places.
            this.DC = (this.CurrentElement.Mode == 3) ? EVRIVIK.Utilities.Localization.default_string : EVRIVIK.Utilities.SCTcommon.Roundoff(this.CurrentElement.DcValue.ToString(CultureInfo.CurrentCulture), 2);
            this.ProductName = string.IsNullOrEmpty(this.CurrentElement.DeviceName) ? EVRIVIK.Utilities.Localization.default_string : this.CurrentElement.DeviceName;

            this.SetIconPath();
        }

        internal void UpdateToolTip()
        {
            // Raises only the change notification, so the tooltip is read again without changing
            // the product name.
            OnPropertyChanged("LayoutToolTip");
        }

        public override void UpdateWorkSpace()
        {
            base.UpdateWorkSpace();
            // The setters notify only when the stored text changes, so the names are raised again
            // here; the getters also embed localized labels and units, which bindings then pick
            // up.
            UpdateBlockDetails();
            if (this.iso)
            {
                this.OnPropertyChanged("MTTFD");
            }
            else if (this.iec)
            {
                this.OnPropertyChanged("LambdaD");
            }

            this.OnPropertyChanged("DC");
        }

        public void SetIconPath()
        {
            // If the element's stored path has no file name, the icon comes from the device chosen
            // in UpdateSSElement; if there is none, IconFilePath keeps its old value.
            if (string.IsNullOrEmpty(Path.GetFileName(this.CurrentElement.IconFilePath)))
            {
                if (this.currDevice != null && this.CurrentElement != null)
                {
                    this.CurrentElement.IconFilePath = this.currDevice.IconFileName;
                    this.IconFilePath = this.CurrentElement.IconFilePath;
                    return;
                }
            }
            else
            {
                this.IconFilePath = this.CurrentElement.IconFilePath;
            }
        }

        public void SetBlockIcon()
        {
            if (this.CurrentElement == null)
            {
                return;
            }

            // The library is consulted only when the element has no icon file name of its own and
            // records both a device ID and a library.
            if (string.IsNullOrEmpty(Path.GetFileName(this.CurrentElement.IconFilePath)) && !string.IsNullOrEmpty(this.CurrentElement.DeviceId) && !string.IsNullOrEmpty(this.CurrentElement.DeviceLibrary))
            {
                Device device = LibraryManagerDA.GetDevicebyDeviceIdofLibrary(this.CurrentElement.DeviceLibrary, this.CurrentElement.DeviceId);
                if (device != null)
                {
                    // The folder is the database path followed by library, manufacturer and
                    // device, each ending in a backslash; for library L, manufacturer M, device D
                    // and icon i.png the full name is the database path plus L\M\D\i.png.
                    string folderpath = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}{3}{4}{5}{6}", EVRIVIK.Project.View.LibraryManagementWindow.GetDBPath(), this.CurrentElement.DeviceLibrary, "\\", device.ManufatureId, "\\", device.DeviceId, "\\");
                    string fullFilename = string.Format(CultureInfo.InvariantCulture, "{0}{1}", folderpath, device.IconFileName);
                    if (fullFilename != string.Empty)
                    {
                        this.CurrentElement.IconFilePath = fullFilename;
                        this.IconFilePath = this.CurrentElement.IconFilePath;
                    }
                }
            }
        }

        Action<object> a1;
        Action<object> a2;

        /// <summary>
        /// Replaced on each edit or new-element dialog; UnregisterMessages removes the handler
        /// stored last.
        /// </summary>
        private Action<object> actUpdatedetail;
        private View.Device_properties devwindow;
        private Device currDevice;

        public void UnregisterMessages()
        {
            // Each subscription is removed with the same delegate instance that was registered.
            Notifier.Instance.Unregister(EVRIVIKMessages.IsExpertMode, a1);
            Notifier.Instance.Unregister(EVRIVIKMessages.SSEPasteEnabled, a2);
            Notifier.Instance.Unregister(EVRIVIKMessages.UpdateSSElementBlock, actUpdatedetail);

            if (this.devwindow != null)
            {
                this.devwindow.Unregistermessages();
                this.devwindow = null;
            }

            // Drops commands, model objects, display strings and the parent link, so the block
            // holds no data after this call.
            this.cutCommand = null;
            this.copyCommand = null;
            this.pasteCommand = null;
            this.deleteCommand = null;
            this.editClicked = null;
            this.elementClicked = null;
            this.productName = null;
            this.element = null;
            this.tempelement = null;
            this.mttfd = null;
            this.dc = null;
            this.lambdad = null;
            this.subsystem = null;
            this.parentVM = null;
        }
    }
}
