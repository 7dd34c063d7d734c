/*
 * Drives one subsystem block in a safety-function diagram, binding its display fields, channel
 * element lists and commands to a Subsystem model. A block starts empty, with one DSBViewModel
 * slot per channel list. UpdateSubsystem or EditSubSystem opens a SubsystemProperties dialog on a
 * working copy held in tempSubSystem, and the UpdateSubSystemBlock message handled by
 * UpdateDetails decides whether that copy becomes the block's model. Once a model is attached,
 * UpdateBlockDetails or UpdateBlockDetailsTypeTable4 rebuilds the channel lists, labels and expand
 * state, and UpdateVisibleDetails formats PL or SILCL, PFHd, DC and SFF for the active standard.
 * Cut, copy, paste and delete go through the shared clipboard fields on MainViewModel and through
 * Notifier messages, and UnregisterMessages detaches every handler and child block.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using EVRIVIK.Controller;
using EVRIVIK.Library.Model;
using EVRIVIK.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.View;
using EVRIVIK.Utilities;
using Category = EVRIVIK.Utilities.Category;
using System.Globalization;
using System.IO;

namespace EVRIVIK.Project.ViewModel
{
    /// <summary>
    /// View model for one subsystem block. Each instance registers with the Notifier singleton in
    /// its constructor and keeps those registrations until UnregisterMessages removes them.
    /// </summary>
    public class SSBlockViewModel : ViewModelBase
    {
        #region Local Variables

        /// <summary>
        /// Raw subsystem type; SetSubSystemType turns it into the localized sstype label used in
        /// the tooltip and DeviceId.
        /// </summary>
        private SubsystemTypes type;
        private bool iso;
        private bool iec;
        private bool isExpert;
        /// <summary>
        /// Channel count shown by the block: 1, 2 or 0. With 0, both OneChannel and TwoChannel are
        /// false, so OnClickExpand shows neither channel grid.
        /// </summary>
        private int channels = 1;
        private string deviceID = Localization.default_string;
        private string header = Localization.default_string;
        /// <summary>
        /// Becomes true when a non-null model is assigned through Subsystem. UpdateDetails reads it
        /// to choose between adding a new subsystem to the safety function and replacing the
        /// existing one, and to decide whether a cancelled dialog discards the working copy.
        /// </summary>
        private bool hasSS;
        private bool twoChannel;
        private string productName = Localization.default_string;
        private string pl = String.Empty;
        private string pfhd = String.Empty;
        private string dcAvg = String.Empty;
        private string silCL = String.Empty;
        private string sff = String.Empty;
        private string sstype = String.Empty;
        private bool oneChannel = true;
        private Subsystem subsystem;
        private RelayCommand expandClicked, collapseClicked;
        private RelayCommand editClicked;
        private RelayCommand subsystemClicked;
        private Visibility btnExpanded = Visibility.Collapsed;
        private Visibility btnCollapsed = Visibility.Collapsed;
        private Visibility oneChannelVis = Visibility.Collapsed;
        private Visibility twoChannelVis = Visibility.Collapsed;
        private Visibility hasContent = Visibility.Collapsed;
        private Visibility noContent = Visibility.Visible;
        /// <summary>
        /// Result of the last UpdateSubSystemBlock message handled by UpdateDetails; true means the
        /// dialog confirmed.
        /// </summary>
        private bool updated;
        private Visibility isZoomedOut = Visibility.Collapsed;
        private bool isEmpty;
        private RelayCommand cutCommand;
        private RelayCommand copyCommand;
        private RelayCommand pasteCommand;
        private RelayCommand deleteCommand;
        /// <summary>
        /// Working copy handed to the properties dialog. It becomes the block's model only inside
        /// UpdateDetails, when the dialog confirms.
        /// </summary>
        private Subsystem tempSubSystem;
        private SSPropertiesViewModel propvm;
        /// <summary>
        /// Device the block was filled from. UpdateVisibleDetails falls back to its icon when the
        /// subsystem has none.
        /// </summary>
        private Device currDevice;
        private int ssIndex;
        /// <summary>
        /// View lists for the two channels, created lazily by Ch1SSEList and Ch2SSEList. Their
        /// layout alternates slot and block, starting and ending with a DSBViewModel slot, for
        /// example slot, element, slot, element, slot.
        /// </summary>
        private ObservableCollection<ViewModelBase> channel1Col, channel2Col;
        /// <summary>
        /// Initial paste state, read from the shared clipboard marker at construction. Afterwards
        /// it is changed by the SSPasteEnabled message or by the Iso and Iec setters.
        /// </summary>
        private bool pasteEnabled = MainViewModel.clipboardObj.Equals("SS");
        private string _iconFilePath = string.Empty;
        /// <summary>
        /// Tells DeleteSubsystem whether to put the model on the clipboard first. CutCommand sets
        /// it to true and DeleteCommand sets it to false before each call.
        /// </summary>
        private bool cutSubsytemFlag = false;
        /// <summary>
        /// True while UpdateBlockDetails or UpdateBlockDetailsTypeTable4 drive OnClickExpand or
        /// OnClickCollapse, so those programmatic changes do not send SubSystemClicked.
        /// </summary>
        private bool updating = false;
        private int blockWidth = 120;
        private bool dummyBlock = false;
        /// <summary>
        /// Handlers are kept in fields so UnregisterMessages can pass Notifier.Unregister the same
        /// delegate instances that were registered.
        /// </summary>
        private Action<Object> a1, a2, actUpdate, actEditsb;
        private bool isliblocked;
        #endregion

        #region Public Variables

        /// <summary>
        /// Icon file path
        /// </summary>
        public string IconFilePath
        {
            get { return _iconFilePath; }
            set
            {
                _iconFilePath = value;
                OnPropertyChanged("IconFilePath");
            }
        }

        /// <summary>
        /// Subsystem
        /// </summary>
        public Subsystem Subsystem
        {
            get { return subsystem; }
            set
            {
                // A null value clears the model but leaves hasSS and IconFilePath as they were. A
                // non-null value marks the block as filled and copies the model's icon path.
                subsystem = value;
                if (subsystem != null)
                {
                    hasSS = true;
                    IconFilePath = subsystem.IconFilePath;
                }
                OnPropertyChanged("Subsystem");
            }
        }

        private Action<Object> callback;
        public Action<Object> Callback
        {
            get { return callback; }
            set { callback = value; }
        }

        /// <summary>
        /// Type of subsystem
        /// </summary>
        public SubsystemTypes SubsystemType
        {
            get { return type; }
            set
            {
                if (type == value)
                    return;
                type = value;
                SetSubSystemType();
                OnPropertyChanged("SubsystemType");
            }
        }
        /// <summary>
        /// String representation of Subsystem type
        /// </summary>
        public string SSType
        {
            get { return sstype; }
            set
            {
                if (sstype == value)
                    return;

                sstype = value;
                OnPropertyChanged("SSType");
            }
        }

        public bool Iso
        {
            get { return iso; }
            set
            {
                if (iso == value)
                    return;

                iso = value;
                OnPropertyChanged("Iso");
                // Paste is offered only when the clipboard holds a subsystem that was not copied
                // under IEC 62061. The value is recomputed whenever this flag changes, in either
                // direction.
                PasteEnabled = MainViewModel.clipboardObj.Equals("SS") && (MainViewModel.ClipboardStandard != Standard.IEC62061);
            }
        }

        public bool isLibraryLocked
        {
            get
            {
                return false;
            }
            set
            {
                isliblocked = value;
            }

        }

        public bool Iec
        {
            get { return iec; }
            set
            {
                if (iec == value)
                    return;
                iec = value;
                OnPropertyChanged("Iec");
                // Mirror of the Iso rule: a subsystem copied under ISO 13849-1 does not enable
                // paste here.
                PasteEnabled = MainViewModel.clipboardObj.Equals("SS") && (MainViewModel.ClipboardStandard != Standard.ISO13849_1);
            }
        }

        public bool IsExpert
        {
            get { return isExpert; }
            set
            {
                if (isExpert == value)
                    return;
                isExpert = value;
                OnPropertyChanged("IsExpert");
                // Keeps the attached model's expert flag in step. The value also arrives through
                // the IsExpertMode message registered in the constructor.
                if (subsystem != null)
                    subsystem.IsExpertMode = isExpert;
            }
        }

        /// <summary>
        /// Properties which will be displayed in Tooltip
        /// </summary>
        public List<Inline> LayoutToolTip
        {
            get
            {
                // Reads subsystem.RunningID, so the tooltip needs an attached model. ISO blocks
                // show PL and DC average, IEC blocks show SILCL and SFF. Both show the raw pfhd
                // string with its unit, split into separate pieces handed to
                // InlineMessageGenerator.
                List<string> strList;
                if (iso)
                {
                    strList = new List<string>
                                                    {
                                                            subsystem.RunningID + " - " + header + " - " + productName + " - " + sstype + "\n" + PL + "\n",
                                                            "PFHd",":"," ",pfhd," ", Localization.Step3_subsystem_PFHd_unit,"\n" + DCAvg
                                                    };
                    return InlineMessageGenerator.GetAllInlineElements(strList);
                }
                strList = new List<string>
                                   {
                                           subsystem.RunningID + " - " + header + " - " + productName + " - " + sstype + "\n" + Silcl + "\n",
                                           "PFHd",":"," ",pfhd," ", Localization.Step3_subsystem_PFHd_unit,"\n" + Sff
                                   };
                return InlineMessageGenerator.GetAllInlineElements(strList);
            }
        }
        /// <summary>
        /// Label of the Subsystem
        /// </summary>
        public string Header
        {
            get { return header; }
            set
            {
                // Each label setter also raises LayoutToolTip, because the tooltip is rebuilt from
                // these fields on every read.
                if (header.Equals(value))
                    return;

                header = value;
                OnPropertyChanged("Header");
                OnPropertyChanged("LayoutToolTip");
            }
        }

        /// <summary>
        /// Product name of Subsystem
        /// </summary>
        public string ProductName
        {
            get { return productName; }
            set
            {
                if (productName.Equals(value))
                    return;

                productName = value;
                OnPropertyChanged("ProductName");
                OnPropertyChanged("LayoutToolTip");
            }
        }

        /// <summary>
        /// PL of Subsystem
        /// </summary>
        public string PL
        {
            // The getter prefixes the localized label, but the setter compares the raw value.
            // Setting the same value again therefore raises nothing, even after a language change,
            // which is why UpdateWorkSpace raises the change itself.
            get { return Localization.Step3_subsystem_PL_label + " " + pl; }
            set
            {
                if (pl.Equals(value))
                    return;

                pl = value;
                OnPropertyChanged("PL");
                OnPropertyChanged("LayoutToolTip");
            }
        }

        /// <summary>
        /// PFHD of Subsystem
        /// </summary>
        public string PFHD
        {
            // Besides this labelled string, pfhd feeds the three inline properties below, so the
            // setter raises all of them.
            get { return Localization.Step3_subsystem_PFHd_label +" "+ pfhd+" "+Localization.Step3_subsystem_PFHd_unit; }
            set
            {
                if (pfhd.Equals(value))
                    return;
                pfhd = value;
                OnPropertyChanged("PFHD");
                OnPropertyChanged("LayoutToolTip");
                OnPropertyChanged("PFHDInlines");
                OnPropertyChanged("PFHDInlinesForChannel");
                OnPropertyChanged("PFHDInlinesFor2Channels");
            }
        }

        /// <summary>
        /// Each of the three PFHd inline properties builds a new list on every read. An Inline can
        /// sit in only one text container at a time, so separate bindings cannot share one list.
        /// </summary>
        public List<Inline> PFHDInlines
        {
            get
            {
                return GetPFHDTextInlineElements();
            }
        }

        public List<Inline> PFHDInlinesForChannel
        {
            get
            {
                return GetPFHDTextInlineElements();
            }
        }

        public List<Inline> PFHDInlinesFor2Channels
        {
            get
            {
                return GetPFHDTextInlineElements();
            }
        }

        /// <summary>
        /// DC average of Subsystem
        /// </summary>
        public string DCAvg
        {
            get { return Localization.Step3_subsystem_DCavg_label +" "+  dcAvg +" "+ Localization.Step3_subsystem_DCavg_unit; }
            set
            {
                if (dcAvg.Equals(value))
                    return;
                dcAvg = value;
                OnPropertyChanged("DCAvg");
                OnPropertyChanged("LayoutToolTip");
            }
        }

        /// <summary>
        /// Device Id of Subsystem
        /// </summary>
        public string DeviceId
        {
            // Built from the model's RunningID and the type label, so reading it needs an attached
            // model.
            get { return subsystem.RunningID + " - " + sstype; }
            set
            {
                if (deviceID == value)
                    return;

                deviceID = value;
                OnPropertyChanged("DeviceId");
                OnPropertyChanged("LayoutToolTip");
            }
        }

        /// <summary>
        /// SILCL of Subsystem
        /// </summary>
        public string Silcl
        {
            get { return Localization.Step3_subsystem_SILCL_label +" "+ silCL; }
            set
            {
                if (silCL.Equals(value))
                    return;

                silCL = value;
                OnPropertyChanged("Silcl");
                OnPropertyChanged("LayoutToolTip");
            }
        }

        /// <summary>
        /// SFF of Subsystem
        /// </summary>
        public string Sff
        {
            get { return Localization.Step3_subsystem_SFF_label +" " + sff + " " + Localization.Step3_subsystem_SFF_unit; }
            set
            {
                if (sff.Equals(value))
                    return;

                sff = value;
                OnPropertyChanged("Sff");
                OnPropertyChanged("LayoutToolTip");
            }
        }

        /// <summary>
        /// Number of channels for Subsystem
        /// </summary>
        public int Channels
        {
            get { return channels; }
            set
            {
                // Only OneChannel and TwoChannel raise change notifications. For example, setting
                // 2 gives OneChannel false and TwoChannel true, while 0 makes both false.
                if (channels == value)
                    return;


                    channels = value;
                    OneChannel = channels == 1;
                    TwoChannel = channels == 2;
                
            }
        }

        /// <summary>
        /// One channel?
        /// </summary>
        public bool OneChannel
        {
            get { return oneChannel; }
            set
            {
                if (oneChannel == value)
                    return;
                oneChannel = value;
                OnPropertyChanged("OneChannel");
            }
        }

        /// <summary>
        /// Not one channel?
        /// </summary>
        public bool TwoChannel
        {
            get { return twoChannel; }
            set
            {
                if (twoChannel == value)
                    return;
                twoChannel = value;
                OnPropertyChanged("TwoChannel");
            }
        }

        /// <summary>
        /// Expanded visibility of block
        /// </summary>
        public Visibility Expanded
        {
            get
            {
                return btnExpanded;
            }
            set
            {
                if (btnExpanded == value)
                    return;
                btnExpanded = value;
                OnPropertyChanged("Expanded");
                // Expanded and Collapsed are kept opposite. Setting Collapsed to Visible sets
                // Expanded to Collapsed, whose setter sets Collapsed to Visible again; that equals
                // the stored value, so the guard ends the recursion.
                Collapsed = btnExpanded == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Collapsed visibility of block
        /// </summary>
        public Visibility Collapsed
        {
            get
            {
                return btnCollapsed;
            }
            set
            {
                if (btnCollapsed == value)
                    return;
                btnCollapsed = value;
                OnPropertyChanged("Collapsed");
                // To hide both buttons at once, callers write btnExpanded and btnCollapsed
                // directly and raise the notifications themselves, as UpdateBlockDetails does.
                Expanded = btnCollapsed == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// One channel visibility of block
        /// </summary>
        public Visibility OneChannelGridVis
        {
            get
            {
                return oneChannelVis;
            }
            set
            {
                if (oneChannelVis == value)
                    return;
                oneChannelVis = value;
                OnPropertyChanged("OneChannelGridVis");
            }
        }

        /// <summary>
        /// Two channel visibility of block
        /// </summary>
        public Visibility TwoChannelGridVis
        {
            get
            {
                return twoChannelVis;
            }
            set
            {
                if (twoChannelVis == value)
                    return;
                twoChannelVis = value;
                OnPropertyChanged("TwoChannelGridVis");
            }
        }

        /// <summary>
        /// Contentful visibility of block
        /// </summary>
        public Visibility HasContent
        {
            get
            {
                return hasContent;
            }
            set
            {
                if (hasContent == value)
                    return;
                hasContent = value;
                OnPropertyChanged("HasContent");
            }
        }

        /// <summary>
        /// Contentless visibility of block
        /// </summary>
        public Visibility NoContent
        {
            get
            {
                return noContent;
            }
            set
            {
                if (noContent == value)
                    return;
                noContent = value;
                OnPropertyChanged("NoContent");
                // NoContent drives HasContent to the opposite value, but HasContent has no link
                // back. OnClickExpand can therefore end with both collapsed by setting HasContent
                // after NoContent.
                HasContent = noContent == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// To check if subsystem updated
        /// </summary>
        public bool Updated
        {
            get
            {
                return updated;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return isEmpty;
            }
            set
            {
                if (isEmpty == value)
                    return;
                isEmpty = value;
                OnPropertyChanged("IsEmpty");
            }
        }

        public Visibility IsZoomedOut
        {
            get
            {
                return isZoomedOut;
            }
            set
            {
                if (isZoomedOut == value)
                    return;
                isZoomedOut = value;
                OnPropertyChanged("IsZoomedOut");
            }
        }

        public ICommand CutCommand
        {
            get
            {
                // Commands are created on first read and cached. UnregisterMessages nulls the
                // fields, so a later read builds new ones.
                if (cutCommand == null)
                {
                    cutCommand = new RelayCommand
                                     (
                                             param =>
                                             {
                                                 // The flag must be set on every run, because
                                                 // DeleteCommand shares it and resets it to false.
                                                 cutSubsytemFlag = true;
                                                 DeleteSubsystem();
                                             }
                                     );
                }
                return cutCommand;
            }
        }
        public ICommand CopyCommand
        {
            get
            {
                if (copyCommand == null)
                {
                    copyCommand = new RelayCommand
                                      (
                                              param => CopySubsystem()
                                      );
                }
                return copyCommand;
            }
        }
        public ICommand PasteCommand
        {
            get
            {
                if (pasteCommand == null)
                {
                    pasteCommand = new RelayCommand
                                       (
                                               param => PasteSubsystem()
                                       );
                }
                return pasteCommand;
            }
        }
        public ICommand DeleteCommand
        {
            get
            {
                if (deleteCommand == null)
                {
                    deleteCommand = new RelayCommand
                                        (
                                                param =>
                                                {
                                                    cutSubsytemFlag = false;
                                                    DeleteSubsystem();
                                                }
                                        );
                }
                return deleteCommand;
            }
        }

        /// <summary>
        /// Expanding command
        /// </summary>
        public ICommand ExpandClicked
        {
            get
            {
                if (expandClicked == null)
                {
                    expandClicked = new RelayCommand
                                        (
                                                param => OnClickExpand()
                                        );
                }
                return expandClicked;
            }
        }

        /// <summary>
        /// Collapsing command
        /// </summary>
        public ICommand CollapseClicked
        {
            get
            {
                if (collapseClicked == null)
                {
                    collapseClicked = new RelayCommand
                                          (
                                                  param => OnClickCollapse()
                                          );
                }
                return collapseClicked;
            }
        }

        /// <summary>
        /// Editing command
        /// </summary>
        public ICommand EditClicked
        {
            get
            {
                if (editClicked == null)
                {
                    editClicked = new RelayCommand
                                      (
                                              param => EditSubSystem()
                                      );
                }
                return editClicked;
            }
        }

        /// <summary>
        /// Command for to identify subsystem has been selected.
        /// </summary>
        public ICommand SubsystemClicked
        {
            get
            {
                if (subsystemClicked == null)
                {
                    subsystemClicked = new RelayCommand
                                           (
                                                   param => OnSubSystemClicked()
                                           );
                }
                return subsystemClicked;
            }
        }


        /// <summary>
        /// Subsystem index in a safety function
        /// </summary>
        public int SSIndex
        {
            get { return ssIndex; }
            set { ssIndex = value; }
        }

        /// <summary>
        /// CCF of safety function
        /// </summary>
        public string SFCCF { get; set; }

        /// <summary>
        /// Common CCF enabled for subsystem or not
        /// </summary>
        public bool CommonCCF { get; set; }

        /// <summary>
        /// Channel 1 elements view
        /// </summary>
        public ObservableCollection<ViewModelBase> Ch1SSEList
        {
            get
            {
                if (channel1Col == null)
                {
                    channel1Col = new ObservableCollection<ViewModelBase>();
                    // A new list always starts with one DSBViewModel slot for channel 1.
                    // SetElementBlockIcon and UnregisterMessages test the field instead of this
                    // property, so they never create the list as a side effect.
                    channel1Col.Add(new DSBViewModel { ParentVM = this, Channel = 1 });
                }
                return channel1Col;
            }
        }

        /// <summary>
        /// Channel 2 elements view
        /// </summary>
        public ObservableCollection<ViewModelBase> Ch2SSEList
        {
            get
            {
                if (channel2Col == null)
                {
                    channel2Col = new ObservableCollection<ViewModelBase>();
                    channel2Col.Add(new DSBViewModel { ParentVM = this, Channel = 2 });
                }
                return channel2Col;
            }
        }

        /// <summary>
        /// Allows SubSystem to be Pasted in the Safety Function?
        /// </summary>
        public bool PasteEnabled
        {
            get
            {
                return pasteEnabled;
            }
            set
            {
                if (pasteEnabled == value)
                    return;
                pasteEnabled = value;
                OnPropertyChanged("PasteEnabled");
            }
        }

        public int BlockWidth
        {
            get { return blockWidth; }
            set
            {
                if (blockWidth == value)
                    return;
                blockWidth = value;
                OnPropertyChanged("BlockWidth");
            }
        }

        /// <summary>
        /// Checks whether the current block is for devices or not.
        /// </summary>
        public bool DummyBlock
        {
            get { return dummyBlock; }
            set
            {
                if (dummyBlock == value)
                    return;

                dummyBlock = value;
                OnPropertyChanged("DummyBlock");
            }
        }

       #endregion
        #region Constructor

        /// <summary>
        /// Subsystem viewmodel initializer
        /// </summary>
        public SSBlockViewModel()
        {
            // Both registrations use the delegates stored in a1 and a2, so UnregisterMessages can
            // remove exactly these. IsExpertMode sets IsExpert and SSPasteEnabled sets
            // PasteEnabled, each casting the payload to bool.
            a1 = o => IsExpert = (bool) o;
            a2 = o => PasteEnabled = (bool) o;
            Notifier.Instance.Register(a1, EVRIVIKMessages.IsExpertMode, true);
            Notifier.Instance.Register(a2, EVRIVIKMessages.SSPasteEnabled, true);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Deletes the Subsystem from UI and its corresponding model
        /// </summary>
        public void DeleteSubsystem()
        {
            // An empty block has nothing to delete or cut.
            if (subsystem == null)
            {
                return;
            }
            // For a cut, the model is serialized to the clipboard before the delete message goes
            // out. The clipboard is tagged as a subsystem with its standard so other blocks' paste
            // rules can check it, and element paste is switched off because the clipboard no
            // longer holds an element.
            if (cutSubsytemFlag)
            {
                ProjectTreeViewModel.SerializeObjectstoClipboard<Subsystem>(subsystem) ;
                MainViewModel.clipboardObj = "SS";
                MainViewModel.ClipboardStandard = subsystem.ISOStandard ? Standard.ISO13849_1 : Standard.IEC62061;
                Notifier.Instance.NotifyChange(EVRIVIKMessages.SSPasteEnabled, true);
                Notifier.Instance.NotifyChange(EVRIVIKMessages.SSEPasteEnabled, false);
            }

            var diagSlotButtonData = new DiagSlotButtonData();
            diagSlotButtonData.CurrentDevice = currDevice;
            diagSlotButtonData.ArrowVM = null;
            // Removal from the safety function goes through this message, which carries the
            // current model.
            Notifier.Instance.NotifyChange(EVRIVIKMessages.DeleteSubSystemFromSF, Subsystem);
            
        }

        /// <summary>
        /// Used to set Block Icon.
        /// </summary>
        public bool SetBlockIcon()
        {
            //set block icon path
            if ( string.IsNullOrEmpty(Path.GetFileName(Subsystem.IconFilePath)) && !String.IsNullOrEmpty(subsystem.DeviceId) && !String.IsNullOrEmpty(subsystem.DeviceLibrary))
            {
                // Runs only when the model has no icon file name but names a device and its
                // library. The device record from that library supplies the manufacturer id and
                // the icon file name.
                var dev = LibraryManagerDA.GetDevicebyDeviceIdofLibrary(subsystem.DeviceLibrary, subsystem.DeviceId);
                if (dev != null)
                {
                    // The folder is the database path followed by library, manufacturer id and
                    // device id, each ended by a backslash. For example, library L, manufacturer
                    // M, device D and icon i.png give the database path plus L\M\D\i.png.
                    string iconPath = string.Format(CultureInfo.InvariantCulture,
                                                    "{0}{1}{2}{3}{4}{5}{6}", LibraryManagementWindow.GetDBPath(),
                                                    subsystem.DeviceLibrary, "\\", dev.ManufatureId, "\\", dev.DeviceId,
                                                    "\\");

                    string iconFilePath = string.Format(CultureInfo.InvariantCulture, "{0}{1}", iconPath,
                                                        dev.IconFileName);
                    if (iconFilePath != "")
                    {
                        subsystem.IconFilePath = iconFilePath;
                        // Written to the model first and then copied to the bound property, so
                        // both agree.
                        IconFilePath = subsystem.IconFilePath;
                    }
                }
            }
            // Element blocks carry their own icons, so when channels are present each of them
            // refreshes too.
            if (((subsystem.Channels != null) && (subsystem.Channels.Count > 0)))
            {
                SetElementBlockIcon();
            }
            return true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Copies the selected Subsystem to clipboard
        /// </summary>
        private void CopySubsystem()
        {
            // Same clipboard steps as a cut, without removing the block. The SSPasteEnabled
            // message reaches every registered block through its a2 handler, so all of them enable
            // paste at once, while element paste is disabled.
            if (subsystem == null)
                return;
            ProjectTreeViewModel.SerializeObjectstoClipboard<Subsystem>(subsystem) ;
            MainViewModel.clipboardObj = "SS";
            MainViewModel.ClipboardStandard = subsystem.ISOStandard ? Standard.ISO13849_1 : Standard.IEC62061;

            Notifier.Instance.NotifyChange(EVRIVIKMessages.SSPasteEnabled, true); //enables paste button
            Notifier.Instance.NotifyChange(EVRIVIKMessages.SSEPasteEnabled, false);
        }

        /// <summary>
        /// Pastes the subsystem data depending on the availability in clipboard
        /// </summary>
        private void PasteSubsystem()
        {
            if (subsystem == null)
                return;

            // A null result means nothing usable is stored on the clipboard, and the user gets a
            // warning.
            var sscopy = ProjectTreeViewModel.DeserializeObjectsfromClipboard<Subsystem>() ;
            //check if sscopy is empty...
            if (sscopy == null)
            {
                MessageBox.Show(Localization.EmptyClipboard, Localization.ERR_Type_Warning, MessageBoxButton.OK,
                                                    MessageBoxImage.Warning);
                return;
            }
            // Equals(!sscopy.ISOStandard) is true exactly when the two standard flags differ, for
            // example target ISO true and copy ISO false.
            if (subsystem.ISOStandard.Equals(!sscopy.ISOStandard))//mismatch in standard
            {
                MessageBox.Show(Localization.Subsystem_Paste_StdMismatch, Localization.ERR_Type_Warning, MessageBoxButton.OK,
                                                    MessageBoxImage.Warning);
                return;
            }
            // A block of type None accepts any pasted subsystem; a typed block accepts only the
            // same type.
            if (subsystem.SSType.Equals(SubsystemTypes.None) || subsystem.SSType.Equals(sscopy.SSType))
            {
                // The copy takes over the target's index and a clone of its ID, so it keeps the
                // target's place in the safety function without the two objects sharing one
                // ItemID.
                sscopy.Index = subsystem.Index;

                sscopy.ID = (ItemID)subsystem.ID.Clone();

                // Assigning through the property also sets hasSS and the icon path.
                // BindChildEvents then hooks the new model into the controller.
                Subsystem = sscopy;
                ProjectController.GetInstance.BindChildEvents(subsystem);
                //update sub system in SF
                Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateSubSystemToSF, sscopy);

                // Type 4 tables get the flat layout; Type 1 and every other table go through
                // UpdateBlockDetails.
                if (subsystem.TypeTableType == TypeTableType.Type1)
                    UpdateBlockDetails();
                else if (subsystem.TypeTableType == TypeTableType.Type4)
                    UpdateBlockDetailsTypeTable4();
                else
                    UpdateBlockDetails();
            }
            else
            {
                MessageBox.Show(Localization.SubsystemPaste_Validation, Localization.ERR_Type_Warning, MessageBoxButton.OK,
                                                    MessageBoxImage.Warning);
                return;
            }    
                      
        }

        /// <summary>
        /// Returns the IF the usecase is available from the library
        /// </summary>
        private bool IsUCFunctionAvailableOfType(Subsystem ss)
        {
            // Returns false when no model is attached, when the use case id is empty, or when the
            // library has no record for it.
            if (subsystem == null)
                return false;
            if (string.IsNullOrEmpty(ss.Usecase))
            {
                return false;
            }
            var uc = LibraryManagerDA.GetAllUsecasesByUsecaseId(ss.Usecase.ToString(CultureInfo.InvariantCulture));
            if (uc == null)
            {
                return false;
            }

            bool flag = false;
            // The type of the attached model picks which use case flag counts. Input and Sensor
            // need InputFunction, Logic needs LogicFunction, and Actuator and Output need
            // OutputFunction; any other type yields false.
            switch (subsystem.SSType)
            {
                
                case SubsystemTypes.Input:
                case SubsystemTypes.Sensor:
                    if (uc.InputFunction)
                        flag = true;
                    break;
                case SubsystemTypes.Logic:
                    if (uc.LogicFunction)
                        flag = true;
                    break;
                case SubsystemTypes.Actuator:
                case SubsystemTypes.Output:
                    if (uc.OutputFunction)
                        flag = true;
                    break;
            }
            return flag;
        }

        /// <summary>
        /// Applies type of Subsystem
        /// </summary>
        private void SetSubSystemType()
        {
            // Maps the enum to its localized label; None and any unlisted value show the generic
            // no-type text. UpdateWorkSpace calls this again so the label follows a language
            // change.
            switch (type)
            {
                case SubsystemTypes.Actuator:
                    SSType = Localization.Step3_template_actuator;
                    break;
                case SubsystemTypes.Input:
                    SSType = Localization.Step3_template_input;
                    break;
                case SubsystemTypes.Logic:
                    SSType = Localization.Step3_template_logic;
                    break;
                case SubsystemTypes.Output:
                    SSType = Localization.Step3_template_output;
                    break;
                case SubsystemTypes.Sensor:
                    SSType = Localization.Step3_template_sensor;
                    break;
                default:
                    SSType = Localization.Type_none;
                    break;
            }
            OnPropertyChanged("LayoutToolTip");
        }

        /// <summary>
        /// On expanding event.
        /// </summary>
        private void OnClickExpand()
        {
            // Showing the collapse control hides the expand control through the Collapsed setter.
            // The content panels are then hidden and the grid matching the channel count is shown;
            // with 0 channels neither branch runs and the grids keep their current visibility.
            Collapsed = Visibility.Visible;
            NoContent = Visibility.Collapsed;
            HasContent = Visibility.Collapsed;
            if (oneChannel)
            {
                OneChannelGridVis = Visibility.Visible;
                TwoChannelGridVis = Visibility.Collapsed;
            }
            else if (twoChannel)
            {
                OneChannelGridVis = Visibility.Collapsed;
                TwoChannelGridVis = Visibility.Visible;

            }
            // During programmatic updates the click notification is skipped, so rebuilding a block
            // does not act as if the user had selected it.
            if (!updating)
                OnSubSystemClicked();
        }

        /// <summary>
        /// For collapsing event depending on the number of channels
        /// </summary>
        private void OnClickCollapse()
        {
            // Hides the collapse control and both channel grids and shows the summary content.
            // Setting NoContent to Collapsed already makes HasContent visible through its setter.
            Collapsed = Visibility.Collapsed;
            NoContent = Visibility.Collapsed;
            HasContent = Visibility.Visible;
            OneChannelGridVis = Visibility.Collapsed;
            TwoChannelGridVis = Visibility.Collapsed;
            if (!updating)
                OnSubSystemClicked();
        }

        /// <summary>
        /// Needs subsystem to be set beforehand. It goes straight to the isOpen branch of
        /// UpdateSubsystem, which fills the block without a dialog.
        /// </summary>
        public void AddSubSystem()
        {
            ProjectController.GetInstance.BindChildEvents(subsystem);
            UpdateSubsystem(null, true, false);
        }

        /// <summary>
        /// Device part of the last dialog opened; UnregisterMessages releases its message handlers.
        /// </summary>
        EVRIVIK.Project.View.Device_properties devwindow;

        /// <summary>
        /// Updating the Subsystem details 
        /// </summary>
        /// <param name="device"></param>
        public void UpdateSubsystem(Device device, bool isOpen = false, bool bIsDragAndDrop = false)
        {
            if (!isOpen)                //If not saved subsystem, just open properties dialog
            {
                // A fresh working copy is built each time. It takes the block's standard and
                // expert flag, its slot index, and the CCF setting of the current model, or the
                // block's own CommonCCF when no model exists yet.
                tempSubSystem = new Subsystem {ISOStandard = iso, IsExpertMode = isExpert};

                tempSubSystem.Index = SSIndex;
                ProjectController.GetInstance.BindChildEvents(tempSubSystem);
                tempSubSystem.CommonCCF = subsystem != null ? subsystem.CommonCCF : CommonCCF;

                if (device != null)
                {
                    tempSubSystem.Name = device.DeviceName;
                    LibraryManagerHelper.UpdateLibInfo(tempSubSystem, device, true);//Updating device info before updating 
                    //the device type with subsystem type, because DCset will be get mismatch if these two updates mismatches
                    tempSubSystem.SSType = SubsystemType;
                    tempSubSystem.Description = device.Description;
                    currDevice = device;
                }
                else
                {
                    // Without a device the subsystem is entered by hand, so it is marked as not
                    // coming from a library.
                    tempSubSystem.FromLib = false;
                }
                
                // The handler is created once and reused, so repeated registrations and the final
                // Unregister all refer to the same delegate. UpdateDetails then receives the bool
                // carried by UpdateSubSystemBlock.
                if(actUpdate == null)
                    actUpdate = param => UpdateDetails(param);
                Notifier.Instance.Register(actUpdate, EVRIVIKMessages.UpdateSubSystemBlock, false);

                var scwindow = new SubsystemProperties();
                // Normal opening sets CurrentDevice directly. Drag and drop instead hands the
                // device and the block's type to SetDeviceAndUsecases.
                if (!bIsDragAndDrop)
                {
                    propvm = new SSPropertiesViewModel
                    {
                        Iso = iso,
                        Iec = iec,
                        IsExpert = isExpert,
                        IsEmpty = isEmpty,
                        SFCCF = SFCCF,
                        CurrentSubSystem = tempSubSystem,
                        CurrentDevice = device
                    };
                }
                else
                {
                    //Drag and drop is not allowing for type table devices exclusively
                    propvm = new SSPropertiesViewModel
                    {
                        Iso = iso,
                        Iec = iec,
                        IsExpert = isExpert,
                        IsEmpty = isEmpty,
                        SFCCF = SFCCF,
                        CurrentSubSystem = tempSubSystem
                    };
                    propvm.SetDeviceAndUsecases(device, SubsystemType);
                }



                // Kept so UnregisterMessages can release the device part of the window later.
                devwindow = scwindow.Device_Properties;
                scwindow.DataContext = propvm;

                bool bConditionMet = true;

                //Dragged Device from libraryfile validation
                //Check for if type 4 device contains elements or not
                if(tempSubSystem.FromLib && tempSubSystem.IsoModeType == 3) //Only for catalogue type(IsoMode=3)
                {
                    // With one channel, that channel must hold elements; with two, both must; any
                    // other count passes. For instance, a two-channel device whose second channel
                    // is empty is rejected, and no dialog opens.
                    if(tempSubSystem.Channels != null)
                    {
                        switch(tempSubSystem.Channels.Count)
                        {
                            case 1:
                                if(tempSubSystem.Channels[0].Elements.Count == 0)
                                    bConditionMet = false;
                                break;

                            case 2:
                                if (tempSubSystem.Channels[0].Elements.Count == 0)
                                    bConditionMet = false;

                                if (bConditionMet && tempSubSystem.Channels[1].Elements.Count == 0)
                                    bConditionMet = false;

                                break;
                        }
                    }

                    if(!bConditionMet)
                    {
                        MessageBox.Show("Invalid device, subsystem does not contain any elements.");
                    }
                }

                if (bConditionMet)
                {
                    // ShowDialog blocks until the window closes, and IsPopUpOpen is true only for
                    // that span. The dialog's font size follows the main window.
                    scwindow.FontSize = Application.Current.MainWindow.FontSize;
                    MainViewModel.IsPopUpOpen = true;
                    scwindow.ShowDialog();
                    MainViewModel.IsPopUpOpen = false;
                }
            }
            else//Update details directly into the block 
            {
                // Fills the block directly from an existing model. Channel IDs are renumbered from
                // 1 under the subsystem's safety function and subsystem IDs, so two channels get
                // channel numbers 1 and 2.
                hasSS = true;
                //Assigning the channel ID's if subsystem has more than one channel
                if (subsystem.Channels != null)
                {
                    int j = 0;
                    foreach (var chnl in subsystem.Channels)
                        chnl.ID = new ItemID(subsystem.ID.SFID, subsystem.ID.SSID, ++j);
                }
                if (subsystem.TypeTableType == TypeTableType.Type4)
                    UpdateBlockDetailsTypeTable4();
                else
                    UpdateBlockDetails();
            }
            
        }

        internal void SetElementBlockIcon()
        {
            // Checks the fields rather than the properties, so a block without lists does not
            // create them just to refresh icons.
            if (channel1Col != null)
                foreach (var ele in Ch1SSEList)
                {
                    SSEBlockViewModel s = ele as SSEBlockViewModel;
                    if (s != null)
                        s.SetBlockIcon();
                }
            if (channel2Col != null)
                foreach (var ele in Ch2SSEList)
                {
                    SSEBlockViewModel s = ele as SSEBlockViewModel;
                    if (s != null)
                        s.SetBlockIcon();
                }
        }

        private void UpdateDetails(Object update)
        {
            // The payload is unboxed to bool, so a message carrying any other type throws.
            updated = (bool)update;
            if (updated) //Light up subsystem block
            {
                if (tempSubSystem != null)
                {
                    tempSubSystem.IsDefined = true;
                    // A block with no model yet adds the working copy to the safety function. A
                    // filled block keeps its slot by giving the copy the old index and a cloned ID
                    // before replacing the model.
                    if (!hasSS) //if block is not previously updated
                    {
                        Subsystem = tempSubSystem;
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.AddSubSystemToSF, tempSubSystem);
                        
                    }
                    else
                    {
                        tempSubSystem.Index = subsystem.Index;
                        tempSubSystem.ID = (ItemID)subsystem.ID.Clone();

                        Subsystem = tempSubSystem;
                        //update sub system in SF
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateSubSystemToSF, tempSubSystem);
                    }
                    // After the model changes, the block registers for EditSubsystem and rebuilds
                    // its display according to the type table.
                    RegisterForEdit();
                    if (subsystem.TypeTableType == TypeTableType.Type1)
                        UpdateBlockDetails();
                    else if (subsystem.TypeTableType == TypeTableType.Type4)
                        UpdateBlockDetailsTypeTable4();
                    else
                        UpdateBlockDetails();
                }
            }
            else //First time editing(not drag and drop) subsystem and clicked cancel
            {
                // A cancelled first edit leaves the block empty by dropping the working copy and
                // the dialog model. A cancelled edit of a filled block leaves the old model
                // untouched, since only the copy was edited.
                if (!hasSS)
                { 
                    subsystem = null;
                    tempSubSystem = null;
                    propvm = null;
                }
            }
        }

        private void UpdateBlockDetails()
        {
            // The channel count comes from the model's channels when present. Otherwise, an ISO
            // subsystem whose effective category casts to an int above 3, or an IEC subsystem with
            // ChannelCount 2, is drawn with two channels. Anything else gets 0 channels, with both
            // lists reset to a single slot.
            if ((subsystem.Channels != null) && (subsystem.Channels.Count > 0)) // is from library
            {
                Channels = subsystem.Channels.Count;
                UpdateElements();
            }
            else if ((subsystem.ISOStandard && ((int)subsystem.EffectiveCategory > 3)) || (!subsystem.ISOStandard && subsystem.ChannelCount == 2))
            {
                Channels = 2;
            }
            else
            {
                Channels = 0;
                Ch1SSEList.Clear();
                Ch1SSEList.Add(new DSBViewModel { Channel = 1, ParentVM = this });
                Ch2SSEList.Clear();
                Ch2SSEList.Add(new DSBViewModel { Channel = 2, ParentVM = this });
            }
            Header = subsystem.Name;
            ProductName = String.IsNullOrEmpty(subsystem.DeviceName) ? Localization.default_string : subsystem.DeviceName;
            SubsystemType = subsystem.SSType;
            UpdateVisibleDetails();
            // updating suppresses SubSystemClicked while the expand or collapse below runs.
            updating = true;
            // Only a defined model with channels is a candidate for expansion. Of those, only
            // IsoModeType 3 is expanded; the rest keep their current state.
            if (subsystem.IsDefined && (subsystem.Channels != null) && (subsystem.Channels.Count > 0))
            {
                if (subsystem.IsoModeType == 3)//For type 4 alone block expansion
                {
                    OnClickExpand();
                }
            }
            else
            {
                // Fields are written directly so both buttons end hidden, since going through the
                // setters would make the other one Visible. OnClickCollapse then sets Collapsed to
                // the value it already has, so its guard keeps both hidden.
                btnExpanded = Visibility.Collapsed;
                btnCollapsed = Visibility.Collapsed;
                OnPropertyChanged("Expanded");
                OnPropertyChanged("Collapsed");
                OnClickCollapse();
            }
            updating = false;
        }

        private void UpdateBlockDetailsTypeTable4()
        {
            // Type 4 blocks show no elements, so both lists reset to one slot and the channel
            // count becomes 0.
            Channels = 0;
            Ch1SSEList.Clear();
            Ch1SSEList.Add(new DSBViewModel { Channel = 1, ParentVM = this });
            Ch2SSEList.Clear();
            Ch2SSEList.Add(new DSBViewModel { Channel = 2, ParentVM = this });
            Header = subsystem.Name;
            ProductName = String.IsNullOrEmpty(subsystem.DeviceName) ? Localization.default_string : subsystem.DeviceName;
            SubsystemType = subsystem.SSType;

            // These values are written again by UpdateVisibleDetails below, which applies the
            // default text to unset values.
            if (iso)
                PL = subsystem.PerformanceLevel.ToString();
            else if (iec)
            {
                if (subsystem.SIL == SILCL._)
                    Silcl = Localization.default_string;
                else
                    Silcl = ((int)subsystem.SIL).ToString(CultureInfo.CurrentCulture);

                Sff = subsystem.SFFstr;
            }

            btnExpanded = Visibility.Collapsed;
            btnCollapsed = Visibility.Collapsed;
            OnPropertyChanged("Expanded");
            OnPropertyChanged("Collapsed");

            UpdateVisibleDetails();
            updating = true;
            OnClickCollapse();
            updating = false;
        }

        /// <summary>
        /// Open the subsystem in properties dialog
        /// </summary>
        private void EditSubSystem()
        {
            float iVal = 0;
            // Without a model there is nothing to edit, and the user gets a message instead.
            if (subsystem != null)
            {
                // The dialog works on a clone. Channels and URLsList get new collections filled
                // with the original items, so adding or removing entries in the copy leaves the
                // model's lists alone until UpdateDetails adopts the copy.
                tempSubSystem = (Subsystem)subsystem.Clone();
                tempSubSystem.Channels = new ObservableCollection<Channel>(subsystem.Channels);
                tempSubSystem.AttachmentsList = new Collection<Attachments>(subsystem.AttachmentsList);
                tempSubSystem.URLsList = new ObservableCollection<URLs>(subsystem.URLsList);
                if (tempSubSystem != null)
                {
                    Device d = null;
                    // A device record is looked up only when the subsystem came from the library
                    // file currently loaded; otherwise the dialog gets no device.
                    if (!String.IsNullOrEmpty(tempSubSystem.DeviceLibrary) && (tempSubSystem.DeviceLibrary.Equals(LibraryManagerDA.LibraryFileName)))
                    {
                        d = LibraryManagerDA.GetAllDevicesByDeviceId(tempSubSystem.DeviceId);
                    }
                    if (actUpdate == null)
                        actUpdate = param => UpdateDetails(param);
                    Notifier.Instance.Register(actUpdate, EVRIVIKMessages.UpdateSubSystemBlock, false);
                    iVal = tempSubSystem.PFHd;
                    
                    propvm = new SSPropertiesViewModel
                    {
                        Iso = iso,
                        Iec = iec,
                        IsExpert = isExpert,
                        IsEmpty = isEmpty,
                        SFCCF = SFCCF,
                        CurrentSubSystem = tempSubSystem,
                        CurrentDevice = d
                    };
                    // Writes back the PFHd read before the view model was created, so the dialog
                    // opens with the clone's value.
                    propvm.CurrentSubSystem.PFHd = iVal;
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.isAttachmentSelected, true);
                    var scwindow = new SubsystemProperties();
                    devwindow = scwindow.Device_Properties;
                    scwindow.DataContext = propvm;
                    scwindow.FontSize = Application.Current.MainWindow.FontSize;
                    MainViewModel.IsPopUpOpen = true;
                    scwindow.ShowDialog();
                    MainViewModel.IsPopUpOpen = false;
                }
            }
            else
            {
                MessageBox.Show(Localization.subsystem_edit_notallowed);
                return;
            }
        }

        /// <summary>
        /// Notifies the SubSystem click
        /// </summary>
        private void OnSubSystemClicked()
        {
            // Registers for EditSubsystem and announces the selected model; an empty block sends
            // nothing.
            if (subsystem != null)
            {
                RegisterForEdit();
                Notifier.Instance.NotifyChange(EVRIVIKMessages.SubSystemClicked, subsystem);
            }
        }

        /// <summary>
        /// Refreshes this block's tooltip and those of every element block in both channels.
        /// </summary>
        internal void UpdateToolTip()
        {
            OnPropertyChanged("LayoutToolTip");
            UpdateSETooltips();
        }

        /// <summary>
        /// AddElement dialog
        /// </summary>
        /// <param name="data"></param>
        internal void AddElement(DiagSlotButtonData data, int channelNo)
        {
            // Null data does nothing. A null CurrentDevice adds an empty element through a dialog,
            // an Element instance is inserted directly, and any other Device also goes through the
            // dialog with that device.
            if (data != null)
            {
                ObservableCollection<ViewModelBase> tempCol = null;
                bool dummy = true, empty = data.CurrentDevice == null;
                Element ele = null;
                int idx = -1, ssType = 0;
                if (channelNo == 1)
                {
                    tempCol = channel1Col;
                    // The insertion point is the clicked slot, or the last slot when no arrow is
                    // given. ssType counts element blocks before it and becomes the new element's
                    // index; for example, in slot, element, slot with the arrow at position 2,
                    // ssType is 1, the element lands at 3 and a new slot at 4.
                    idx = data.ArrowVM == null ? channel1Col.Count - 1 : channel1Col.IndexOf(data.ArrowVM);
                    for (int i = 0; i < idx; i++)
                        if (channel1Col[i] is SSEBlockViewModel)
                            ssType++;
                }
                else if (channelNo == 2)
                {
                    tempCol = channel2Col;
                    idx = data.ArrowVM == null ? channel2Col.Count - 1 : channel2Col.IndexOf(data.ArrowVM);
                    for (int i = 0; i < idx; i++)
                        if (channel2Col[i] is SSEBlockViewModel)
                            ssType++;
                }
                // A channel other than 1 or 2, or an arrow not found in the list, leaves idx at
                // -1, and nothing is added.
                if (idx == -1)
                    return;
                if (!empty)
                {
                    ele = data.CurrentDevice as Element;
                    if (ele != null)
                    {
                        ele.Index = ssType;
                        dummy = false;
                        // An Element that did not come from a library is shown as an empty block.
                        empty = !ele.FromLib;
                    }

                }
                var ssViewModel = new SSEBlockViewModel
                {
                    Iso = iso,
                    Iec = iec,
                    IsEmpty = empty,
                    IsExpert = isExpert,
                    SSEIndex = ssType,
                    CurrentSubSystem = subsystem,
                    ChannelNo = channelNo,
                    ParentVM = this
                };
                if (!dummy)
                {
                    ProjectController.GetInstance.BindChildEvents(ele);
                    ssViewModel.CurrentElement = ele;
                    if (channelNo == 0)
                        return;
                    // The model gets the element before the view list does. The block is inserted
                    // after the clicked slot and followed by a new slot, so the alternating layout
                    // holds.
                    subsystem.AddElement(ele, channelNo);
                    ssViewModel.UpdateBlockDetails();
                    tempCol.Insert(++idx, ssViewModel);
                    tempCol.Insert(++idx, new DSBViewModel { Channel = channelNo, ParentVM = this });
                    UpdateVisibleDetails();
                    UpdateSETooltips();
                    RegisterForEdit();
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateProperties, ssViewModel);
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
                }
                else
                {
                    Device dev;
                    dev = empty ? null : data.CurrentDevice as Device;
                    // UpdateSSElement handles the dialog path. The block is inserted only when its
                    // Updated flag reports confirmation, so a cancel adds nothing.
                    ssViewModel.UpdateSSElement(dev, false);
                    if (ssViewModel.Updated)
                    {
                        tempCol.Insert(++idx, ssViewModel);
                        tempCol.Insert(++idx, new DSBViewModel { Channel = channelNo, ParentVM = this });
                        UpdateVisibleDetails();
                        UpdateSETooltips();
                        RegisterForEdit();
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateProperties, ssViewModel);
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
                    }
                }
            }
        }

        internal void UpdateSSAddElement(DiagSlotButtonData data, int channelNo)
        {
            // Turns the subsystem into a catalogue-style one before adding: ISO gets category B
            // with basic safety, IEC gets one channel, and IsoModeType becomes 3. Setting
            // tempSubSystem to the model itself lets UpdateDetails(true) run its normal confirm
            // path, after which AddElement inserts the element.
            if (iso)
            {
                subsystem.Category = Category.CategoryB;
                subsystem.Basicsafety = true;
            }
            else if (iec)
            {
                subsystem.ChannelCount = 1;
            }
            subsystem.IsoModeType = 3;
            tempSubSystem = subsystem;
            UpdateDetails(true);
            AddElement(data, channelNo);
        }
        /// <summary>
        /// Update Elements depending on the channels
        /// </summary>
        private void UpdateElements()
        {
            // Each channel is tied to the subsystem and its list is reset to one slot. Each
            // element gets an ID with a one-based position, while its block's SSEIndex is
            // zero-based; two elements in channel 1 yield IDs ending 1,1 and 1,2 and a list of
            // slot, element, slot, element, slot.
            if ((subsystem.Channels != null) && (subsystem.Channels.Count > 0)) // is from library
            {
                int nChannel = 1;
                ObservableCollection<ViewModelBase> tempCol = null;
                foreach (var channel in subsystem.Channels)
                {
                    channel.OwningContainer = subsystem;
                    ProjectController.GetInstance.BindChildEvents(channel);
                    if (nChannel == 1)
                    {
                        Ch1SSEList.Clear();
                        Ch1SSEList.Add(new DSBViewModel { Channel = nChannel, ParentVM = this });
                        tempCol = Ch1SSEList;
                    }
                    else if (nChannel == 2)
                    {
                        Ch2SSEList.Clear();
                        Ch2SSEList.Add(new DSBViewModel { Channel = nChannel, ParentVM = this });
                        tempCol = Ch2SSEList;
                    }
                    else //Invalid channels
                    {
                        // A third channel ends the loop, leaving the first two lists already
                        // built.
                        return;
                    }
                    if ((channel.Elements != null) && (channel.Elements.Count > 0))
                    {
                        int j = 0;
                        foreach (var ele in channel.Elements)
                        {
                            ele.OwningContainer = channel;
                            ProjectController.GetInstance.BindChildEvents(ele);
                            ele.ID = new ItemID(subsystem.ID.SFID, subsystem.ID.SSID, nChannel, j + 1);

                            var ssViewModel = new SSEBlockViewModel
                            {
                                Iso = iso,
                                Iec = iec,
                                IsExpert = isExpert,
                                IsEmpty = isEmpty,
                                ChannelNo = nChannel,
                                SSEIndex = j,
                                CurrentSubSystem = subsystem,
                                CurrentElement = ele,
                                ParentVM = this
                            };
                            ssViewModel.UpdateSSElement(null, true);
                            tempCol.Add(ssViewModel);
                            tempCol.Add(new DSBViewModel { Channel = nChannel, ParentVM = this });
                            j++;
                        }
                    }
                    nChannel++;
                }
            }
        }

        /// <summary>
        /// Refreshing the details like PFHD, DC avg etc on property change
        /// Invoked from updates of subsystem and element properties
        /// </summary>
        internal void UpdateVisibleDetails()
        {
            // ISO shows PL, PFHd and DC average. An unset PL (the _ value) and empty strings fall
            // back to the default text.
            if (iso)
            {
                PL = (subsystem.PerformanceLevel == PerformanceLevel._) ? Localization.default_string : subsystem.PerformanceLevel.ToString();

                // PFHd is written in scientific notation with up to two decimals in the current
                // culture; for example, 2.5E-7 stays 2.5E-7 and 1.234E-6 becomes 1.23E-6.
                PFHD = String.IsNullOrEmpty(subsystem.PFHdstr) ? Localization.default_string : subsystem.PFHd.ToString("0.##E0", CultureInfo.CurrentCulture);

                if ((subsystem.IsoModeType == 2) || (subsystem.IsoModeType == 3) || (subsystem.IsoModeType == 5))
                {
                    // DC is not shown for category B or 1 unless the mode is 5. In mode 3 it is
                    // also hidden when faults are excluded. Modes other than 2, 3 and 5 never show
                    // DC.
                    if ((subsystem.IsoModeType != 5) && ((subsystem.EffectiveCategory == Category.Category1) || (subsystem.EffectiveCategory == Category.CategoryB)))
                    {
                        DCAvg = Localization.default_string;
                    }
                    else if (subsystem.IsoModeType == 3)
                    {
                        if (subsystem.IsFaultexcluded == true)
                        {
                            DCAvg = Localization.default_string;
                        }
                        else
                        {
                            DCAvg = String.IsNullOrEmpty(subsystem.DCstrISO) ? Localization.default_string : SCTcommon.Roundoff(subsystem.DCstrISO, 2);
                        }
                    }
                    else
                    {
                        DCAvg = String.IsNullOrEmpty(subsystem.DCstrISO) ? Localization.default_string : SCTcommon.Roundoff(subsystem.DCstrISO, 2);
                    }
                }
                else
                {
                    DCAvg = Localization.default_string;
                }
            }
            else if (iec)
            {

                if (subsystem.SIL == SILCL._)
                    Silcl = Localization.default_string;
                else
                    Silcl = (subsystem.SIL == SILCL._) ? Localization.default_string : ((int)subsystem.SIL).ToString(CultureInfo.CurrentCulture);

                // SFF is passed to Roundoff with two places, or shows the default text when unset.
                Sff = String.IsNullOrEmpty(subsystem.SFFstr) ? Localization.default_string : SCTcommon.Roundoff(subsystem.SFFstr, 2);
                string PFDTemp = String.Empty, DCTemp = String.Empty;
                // Mode 3 reads the IEC-specific PFHd and DC values; other modes reuse the ISO
                // ones. An empty source string stays empty and becomes the default text below,
                // while a non-empty one is replaced by the formatted number.
                if (subsystem.IsoModeType == 3)
                {
                    PFDTemp = String.IsNullOrEmpty(subsystem.IECPFHdstr) ? subsystem.IECPFHdstr : subsystem.IECPFHd.ToString("0.##E0", CultureInfo.CurrentCulture);
                    DCTemp = subsystem.DCstrIEC;
                }
                else
                {
                    PFDTemp = String.IsNullOrEmpty(subsystem.PFHdstr) ? subsystem.PFHdstr : subsystem.PFHd.ToString("0.##E0", CultureInfo.CurrentCulture);
                    DCTemp = subsystem.DCstrISO;
                }
                PFHD = String.IsNullOrEmpty(PFDTemp) ? Localization.default_string : PFDTemp;
                // Under IEC, DC is shown only for modes 2 and 3.
                if (subsystem.IsoModeType == 2 || subsystem.IsoModeType == 3)
                {
                    DCAvg = String.IsNullOrEmpty(DCTemp) ? Localization.default_string : SCTcommon.Roundoff(DCTemp, 2);
                }
                else
                {
                    DCAvg = Localization.default_string;
                }
            }
            // Width follows the longer channel list at 90 per entry, slots included, with 120 for
            // a list of one. A list of slot, element, slot gives 270, while two lists of one slot
            // each give 120.
            int maxSSE = Math.Max(Ch1SSEList.Count, Ch2SSEList.Count);
            BlockWidth = maxSSE > 1 ? maxSSE * 90 : 120;
            // When the model has no icon file name, the icon of the device the block was filled
            // from is used, if there is one.
            if (string.IsNullOrEmpty(Path.GetFileName(Subsystem.IconFilePath)))
            {
                if (currDevice != null && subsystem != null)
                {
                    subsystem.IconFilePath = currDevice.IconFileName;
                    IconFilePath = subsystem.IconFilePath;
                }
            }
            else
            {
                IconFilePath = subsystem.IconFilePath;
            }
        }

        private void UpdateSETooltips()
        {
            // Asks every element block in both channels to rebuild its tooltip; slots are skipped.
            foreach (var soc in Ch1SSEList)
            {
                SSEBlockViewModel vm = soc as SSEBlockViewModel;
                if (vm != null)
                    vm.UpdateToolTip();
            }
            foreach (var soc in Ch2SSEList)
            {
                SSEBlockViewModel vm = soc as SSEBlockViewModel;
                if (vm != null)
                    vm.UpdateToolTip();
            }
        }

        private List<Inline> GetPFHDTextInlineElements()
        {
            List<Inline> inlines = new List<Inline>();
            // Builds PFH followed by a subscript D, whose font size is bound through
            // InlineMessageGenerator, then a colon, the value and the unit.
            Run run1 = new Run("PFH");
            inlines.Add(run1);
            Run run2 = new Run("D") { BaselineAlignment = BaselineAlignment.Subscript };
            var binding = InlineMessageGenerator.GetFontBindingForSubscript();
            run2.SetBinding(TextElement.FontSizeProperty, binding);
            inlines.Add(run2);
            Run run3 = new Run(":");
            inlines.Add(run3);
            Run run4 = new Run(" " + pfhd + " " + Localization.Step3_subsystem_PFHd_unit);
            inlines.Add(run4);
            return inlines;
        }

        internal void DeleteElement(Element ele, int channelNo)
        {
            // Matches by RunningID: first it finds the element in the model channel, then it walks
            // the view list, counting position i across slots and blocks. A channel number other
            // than 1 or 2 does nothing.
            if (channelNo == 1)
            {
                foreach (var element in subsystem.Channels[0].Elements)
                {
                    if (element.RunningID.Equals(ele.RunningID))
                    {
                        int i = 0;
                        foreach (var ss in Ch1SSEList)
                        {
                            SSEBlockViewModel vm = ss as SSEBlockViewModel;
                            if (vm != null)
                            {
                                if (!vm.CurrentElement.RunningID.Equals(element.RunningID))
                                {
                                    i++;
                                    continue;
                                }
                                vm.UnregisterMessages();
                                // The slot after the block is removed first at i + 1, while i
                                // still points at the block; then the block itself goes, and then
                                // the model element.
                                Ch1SSEList.RemoveAt(i + 1);//Remove link also
                                Ch1SSEList.Remove(ss);
                                subsystem.Channels[0].DeleteElement(ele);
                                UpdateVisibleDetails();
                                UpdateSETooltips();
                                OnSubSystemClicked();
                                Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
                                // Returning right after both collections change keeps either
                                // foreach from advancing over a modified collection, which would
                                // throw.
                                return;
                            }
                            i++;
                        }
                    }
                }
            }
            else if (channelNo == 2)
            {
                foreach (var element in subsystem.Channels[1].Elements)
                {
                    if (element.RunningID.Equals(ele.RunningID))
                    {
                        int i = 0;
                        foreach (var ss in Ch2SSEList)
                        {
                            SSEBlockViewModel vm = ss as SSEBlockViewModel;
                            if (vm != null)
                            {
                                if (!vm.CurrentElement.RunningID.Equals(element.RunningID))
                                {
                                    i++;
                                    continue;
                                }
                                vm.UnregisterMessages();
                                Ch2SSEList.RemoveAt(i + 1);//Remove link also
                                Ch2SSEList.Remove(ss);
                                subsystem.Channels[1].DeleteElement(ele);
                                UpdateVisibleDetails();
                                UpdateSETooltips();
                                OnSubSystemClicked();
                                Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
                                return;
                            }
                            i++;
                        }
                    }
                }
            }
        }

        internal void RegisterForEdit()
        {
            // Routes the EditSubsystem message to EditSubSystem for this block. The delegate is
            // kept in actEditsb so UnregisterMessages can remove it.
            actEditsb = param => EditSubSystem();
            Notifier.Instance.Register(actEditsb, EVRIVIKMessages.EditSubsystem, false);
        }

        public override void UpdateWorkSpace()
        {
            // Re-applies localized text: the type label, the formatted values when a model exists,
            // and forced notifications for the labelled getters. Those notifications are needed
            // because the setters stay silent when the raw values are unchanged. Element blocks in
            // both channels then refresh themselves.
            base.UpdateWorkSpace();
            SetSubSystemType();
            if (subsystem != null)
                UpdateVisibleDetails();
            if (iso)
            {
                OnPropertyChanged("PL");
                OnPropertyChanged("DCAvg");
            }
            else if (iec)
            {
                OnPropertyChanged("Silcl");
                OnPropertyChanged("Sff");
            }
            foreach (var soc in Ch1SSEList)
            {
                SSEBlockViewModel vm = soc as SSEBlockViewModel;
                if (vm != null)
                    vm.UpdateWorkSpace();
            }
            foreach (var soc in Ch2SSEList)
            {
                SSEBlockViewModel vm = soc as SSEBlockViewModel;
                if (vm != null)
                    vm.UpdateWorkSpace();
            }
        }

        private void setExpertMode(Object b)
        {
            IsExpert = (bool)b;
        }

        private void setPasteMode(Object b)
        {
            PasteEnabled = (bool)b;
        }

        public void UnregisterMessages()
        {
            // Children are unregistered before the lists are cleared, so each slot and element
            // block releases its own handlers.
            if (channel1Col != null)
            {
                foreach (var child in channel1Col)
                {
                    var block = child as SSEBlockViewModel;
                    if (block != null)
                        block.UnregisterMessages();
                    else
                    {
                        var dsb = child as DSBViewModel;
                        if (dsb != null)
                            dsb.UnregisterMessages();
                    }
                }
                channel1Col.Clear();
            }

            if (channel2Col != null)
            {
                foreach (var child in channel2Col)
                {
                    var block = child as SSEBlockViewModel;
                    if (block != null)
                        block.UnregisterMessages();
                    else
                    {
                        var dsb = child as DSBViewModel;
                        if (dsb != null)
                            dsb.UnregisterMessages();
                    }
                }
                channel2Col.Clear();
            }
            if (devwindow != null)
            {
                devwindow.Unregistermessages();
                devwindow = null;
            }
            // Removes this block's four handlers using the stored delegates.
            Notifier.Instance.Unregister(EVRIVIKMessages.IsExpertMode, a1);
            Notifier.Instance.Unregister(EVRIVIKMessages.SSPasteEnabled, a2);
            Notifier.Instance.Unregister(EVRIVIKMessages.UpdateSubSystemBlock, actUpdate);
            Notifier.Instance.Unregister(EVRIVIKMessages.EditSubsystem, actEditsb);
            // Commands, the model and text fields are released; a later read of a command builds a
            // new one.
            callback = null;
            expandClicked = null;
            collapseClicked = null; editClicked = null; subsystemClicked = null; cutCommand = null; copyCommand = null; pasteCommand = null; deleteCommand = null;
            productName = null; subsystem = null; tempSubSystem = null; deviceID = null;
            header = null;
            productName = null;
            pl = null;
            pfhd = null;
            dcAvg = null;
            silCL = null;
            sff = null;
            sstype = null;
            // The list fields are nulled, so a later read of Ch1SSEList or Ch2SSEList creates a
            // fresh list holding one slot.
            if (channel1Col != null)
            {
                channel1Col.Clear();
                channel1Col = null;
            }
            if (channel2Col != null)
            {
                channel2Col.Clear();
                channel2Col = null;
            }
        }
        #endregion
    }
}
