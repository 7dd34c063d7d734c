/*
 * Backs one zone's panel in the project tree. It shows or hides the panel, tracks the selected
 * tree node, and decides which context menu items (copy, cut, paste, delete) are enabled. Copy and
 * cut write the selected safety function, subsystem or element to the system clipboard as XML
 * under the "sctobj" format. They also set the MainViewModel.clipboardObj tag and the
 * MainViewModel.ClipboardStandard value, which the menu logic reads later. Paste and delete do not
 * edit the model here: they send Notifier messages to other listeners. A node must be selected
 * first, because every action works on the static selectedTreenode.
 */
using EVRIVIK.Controller;
using EVRIVIK.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.View;
using EVRIVIK.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using System.Xml.Serialization;

namespace EVRIVIK.Project.ViewModel
{
    /// <summary>
    /// Derives from ViewModelBase, which supplies the OnPropertyChanged calls that the setters use
    /// to update bindings.
    /// </summary>
    public class ProjectTreeViewModel : ViewModelBase
    {
        #region Private Fields
        /// <summary>
        /// Each command field stays null until its property getter first runs, and that getter then
        /// keeps the same RelayCommand for later reads.
        /// </summary>
        private ICommand zonePanelClickCommand;
        private ICommand treeSelectionChangedCommand;
        private ICommand cutTreeNodeCommand;
        private ICommand copyTreeNodeCommand;
        private ICommand pasteTreeNodeCommand;
        private ICommand deleteTreeNodeCommand;
        /// <summary>
        /// Starts as default(Visibility), which is Visible, while isZonePanelCollapsed starts as
        /// Collapsed; the two are kept as opposites, so the first panel click hides the panel.
        /// </summary>
        private Visibility isZonePanelOpen;
        private Zone currentZone;
        private bool isExpertMode;
        private bool isSafetyZoneLevel;
        private bool isZoneHeaderVisible;
        /// <summary>
        /// The shared ProjectController singleton; IsSFStep3GridEnabled reads the current project's
        /// standard through ProjectName1.
        /// </summary>
        private ProjectController controller = ProjectController.GetInstance;
        private Visibility isZonePanelCollapsed = Visibility.Collapsed;
        private List<KeyValuePair<Object, string>> objectCollection = new List<KeyValuePair<Object, string>>();
        private ItemID id;
        /// <summary>
        /// The four menu flags start true, so every menu item is enabled until the first selection
        /// runs UpdateTreeViewCtxtMenu.
        /// </summary>
        private bool copyEnabled = true;
        private bool cutEnabled = true;
        private bool pasteEnabled = true;
        private bool deleteEnabled = true;
        private ICommand escapeCommand;
        /// <summary>
        /// Starts false; it becomes true only once a safety function has been copied or cut, or
        /// when a panel click finds the clipboard tag "All".
        /// </summary>
        private bool pasteSFEnabled;
        #endregion

        #region Public Fields
        /// <summary>
        /// Backing field of CutcopyClicked; it is public, so other code can also write it directly
        /// without a change notification.
        /// </summary>
        public bool cutcopyClicked;
        public object cutcopiedObj;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of class Zone panel - taking the zone as parameter
        /// </summary>
        /// <param name="zone"></param>
        public ProjectTreeViewModel(Zone zone)
            : base()
        {
            // ZoneID, ZoneName, ZoneDescription and zonePanelClick all dereference this zone
            // without a null check.
            currentZone = zone;
            // The message payload is cast straight to bool, so a sender must pass a boolean for
            // IsExpertMode messages or the cast throws.
            Notifier.Instance.Register((o) =>
            {

                IsExpertMode = (bool)o;
            }, EVRIVIKMessages.IsExpertMode, true);


            // The same rule applies here: SafetyZoneLevel payloads must be booleans.
            Notifier.Instance.Register((o) =>
            {
                IsSafetyZoneLevel = (bool)o;
            }, EVRIVIKMessages.SafetyZoneLevel, true);

            // These messages reach the same handlers as the bound commands, so menu actions raised
            // elsewhere behave like the tree's own menu. One difference: the cut message does not
            // set MainViewModel.cutSFFlag, and the delete message does not clear it, unlike
            // CutCommand and DeleteCommand.
            Notifier.Instance.Register((param) => { CopySelectedTreeNode(); }, EVRIVIKMessages.CopySelectedNode, false);
            Notifier.Instance.Register((param) => { PasteTreeNodeCommand(); }, EVRIVIKMessages.PasteSelectedNode, false);
            Notifier.Instance.Register((param) => { DeleteSelectedTreeNode(false); }, EVRIVIKMessages.DeleteSelectedNode, false);
            Notifier.Instance.Register((param) => { CutSelectedTreeNode(); }, EVRIVIKMessages.CutSelectedNode, false);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Instance of projectcontroller class
        /// </summary>
        public ProjectController ProjectName1
        {
            // Exposes the controller singleton; IsSFStep3GridEnabled uses it to reach
            // CurrentProject.ProjectStandard.
            get
            {
                return controller;
            }
        }

        /// <summary>
        /// Currentzone passed to View Model
        /// </summary>
        public Zone CurrentZone
        {
            get
            {
                return currentZone;
            }
        }

        /// <summary>
        /// Current zone is show or hide property
        /// </summary>
        public Visibility IsZoneOpen
        {
            get
            {
                return isZonePanelOpen;
            }
            set
            {
                // Nothing happens if the value is unchanged, so bindings are not refreshed and
                // IsZoneCollapsed is left alone.
                if (isZonePanelOpen != value)
                {
                    isZonePanelOpen = value;
                    OnPropertyChanged("IsZoneOpen");
                    // Keeps IsZoneCollapsed as the inverse of IsZoneOpen. Collapsed maps to
                    // Visible, and any other value (Visible or Hidden) maps to Collapsed.
                    if (isZonePanelOpen == Visibility.Collapsed)
                        IsZoneCollapsed = Visibility.Visible;
                    else
                        IsZoneCollapsed = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Returns Zone ID of a particular Zone
        /// </summary>
        public int ZoneID
        {
            get
            {
                // Reads straight from the zone, so this getter throws if the view model was built
                // with a null zone.
                return currentZone.ZoneID;
            }
        }

        /// <summary>
        /// Used for showing/hiding Zone Panel Collapsed
        /// </summary>
        public Visibility IsZoneCollapsed
        {
            get
            {
                return isZonePanelCollapsed;
            }
            set
            {
                if (isZonePanelCollapsed != value)
                {
                    isZonePanelCollapsed = value;
                    OnPropertyChanged("IsZoneCollapsed");
                }
            }
        }

        /// <summary>
        /// Used for binding the Name with sa notifier
        /// </summary>
        public string ZoneName
        {
            get
            {
                // The getter reads and the setter writes the model's Name directly; the view model
                // keeps no copy of it.
                return CurrentZone.Name;
            }
            set
            {
                // The change notification is raised even when the new name equals the old one,
                // unlike the guarded flag properties.
                CurrentZone.Name = value;
                OnPropertyChanged("ZoneName");
            }
        }

        /// <summary>
        /// Used for binding the description with sa notifier
        /// </summary>
        public string ZoneDescription
        {
            get
            {

                return CurrentZone.Description;
            }
            set
            {

                // Like ZoneName, this writes through to the model and always raises the
                // notification.
                CurrentZone.Description = value;
                OnPropertyChanged("ZoneDescription");
            }
        }


        /// <summary>
        /// Used for Showing/Hiding the Zone Header
        /// </summary>
        public bool IsZoneHeaderVisible
        {
            get
            {
                return isZoneHeaderVisible;
            }
            set
            {
                // The same change check is used by every flag property below, so a notification
                // goes out only on a real change.
                if (isZoneHeaderVisible != value)
                {
                    isZoneHeaderVisible = value;
                    OnPropertyChanged("IsZoneHeaderVisible");
                }
            }
        }

        /// <summary>
        /// Used for enabling and disabling editing expert properties
        /// </summary>
        public bool IsExpertMode
        {
            get
            {

                return isExpertMode;
            }
            set
            {

                // Normally set by the IsExpertMode Notifier message registered in the constructor,
                // not by the view.
                if (isExpertMode != value)
                {
                    isExpertMode = value;
                    OnPropertyChanged("IsExpertMode");
                }
            }
        }
        /// <summary>
        /// Used for indicating the safety zone level
        /// </summary>
        public bool IsSafetyZoneLevel
        {
            get
            {
                return isSafetyZoneLevel;
            }
            set
            {
                if (isSafetyZoneLevel != value)
                {
                    // Set from the SafetyZoneLevel message registered in the constructor.
                    isSafetyZoneLevel = value;
                    OnPropertyChanged("IsSafetyZoneLevel");
                }
            }
        }
        /// <summary>
        /// Used for enaling/disabling tree menu items - Copy
        /// </summary>
        public bool CopyEnabled
        {
            get
            {
                return copyEnabled;
            }
            set
            {
                // Written by EnableDisableMenu and by ExecuteAction's copy and cut branches.
                if (copyEnabled != value)
                {
                    copyEnabled = value;
                    OnPropertyChanged("CopyEnabled");
                }
            }
        }
        /// <summary>
        /// Used for enaling / disabling tree menu items - Cut
        /// </summary>
        public bool CutEnabled
        {
            get
            {
                return cutEnabled;
            }
            set
            {
                if (cutEnabled != value)
                {
                    cutEnabled = value;
                    OnPropertyChanged("CutEnabled");
                }
            }
        }

        /// <summary>
        /// Used for enabling /disabling tree menu items - Paste
        /// </summary>
        public bool PasteEnabled
        {
            get
            {
                return pasteEnabled;
            }
            set
            {
                if (pasteEnabled != value)
                {
                    pasteEnabled = value;
                    OnPropertyChanged("PasteEnabled");
                }
            }
        }
        /// <summary>
        /// Used for enabling /disabling tree menu items - Paste safety function
        /// </summary>
        public bool PasteSFEnabled
        {
            get
            {
                return pasteSFEnabled;
            }
            set
            {
                if (pasteSFEnabled != value)
                {
                    // ExecuteAction sets this true only for a copied or cut safety function;
                    // zonePanelClick sets it again from the clipboard tag.
                    pasteSFEnabled = value;
                    OnPropertyChanged("PasteSFEnabled");
                }
            }
        }
        /// <summary>
        /// Used for enabling /disabling tree menu items - Delete
        /// </summary>
        public bool DeleteEnabled
        {
            get
            {
                return deleteEnabled;
            }
            set
            {
                if (deleteEnabled != value)
                {
                    deleteEnabled = value;
                    OnPropertyChanged("DeleteEnabled");
                }
            }
        }


        /// <summary>
        /// When true, selectionChanged skips the TreeComponentSelected broadcast. ExecuteAction
        /// then sends that broadcast for delete and paste, and resets the flag after any action
        /// except cut.
        /// </summary>
        public bool RightClick { get; set; }
        #endregion

        #region ICommand Handlers

        /// <summary>
        /// A plain wrapper over the public field, with no change notification.
        /// </summary>
        public bool CutcopyClicked
        {
            get
            {
                return cutcopyClicked;
            }
            set
            {
                cutcopyClicked = value;
            }
        }

        /// <summary>
        /// Handles the Click event on Zone Panel
        /// </summary>
        public ICommand ZonePanelClickCommand
        {
            get
            {
                // Created on first read so the binding always receives the same command instance.
                if (zonePanelClickCommand == null)
                    zonePanelClickCommand = new RelayCommand((param) => { zonePanelClick(); });
                return zonePanelClickCommand;
            }
        }

        /// <summary>
        /// SelectionChanged event for TreeView
        /// </summary>
        public ICommand TreeSelectionChangedCommand
        {
            get
            {
                // The tree's selected item is passed as the command parameter and handed to
                // selectionChanged.
                if (treeSelectionChangedCommand == null)
                    treeSelectionChangedCommand = new RelayCommand((param) => { selectionChanged(param); });
                return treeSelectionChangedCommand;
            }
        }

        /// <summary>
        /// Coping the selected ProjectTreeView node
        /// </summary> 
        public ICommand CopyCommand
        {
            get
            {
                if (copyTreeNodeCommand == null)
                    copyTreeNodeCommand = new RelayCommand(param => { CopySelectedTreeNode(); });

                return copyTreeNodeCommand;
            }
        }

        /// <summary>
        /// Paste a node on the selected ProjectTreeView node
        /// </summary> 
        public ICommand PasteCommand
        {
            get
            {
                if (pasteTreeNodeCommand == null)
                    pasteTreeNodeCommand = new RelayCommand(param => { PasteTreeNodeCommand(); });

                return pasteTreeNodeCommand;
            }
        }

        /// <summary>
        /// Cutting the selected ProjectTreeView node
        /// </summary> 
        public ICommand CutCommand
        {
            get
            {
                if (cutTreeNodeCommand == null)
                    cutTreeNodeCommand = new RelayCommand(param =>
                    {
                        // Sets the shared cut flag before running the cut.
                        MainViewModel.cutSFFlag = true;
                        CutSelectedTreeNode();
                    });

                return cutTreeNodeCommand;
            }
        }

        /// <summary>
        /// Deleting the selected ProjectTreeView node
        /// </summary> 
        public ICommand DeleteCommand
        {
            get
            {
                if (deleteTreeNodeCommand == null)
                    deleteTreeNodeCommand = new RelayCommand(param =>
                    {
                        // Clears the shared cut flag, so MainViewModel can tell a plain delete
                        // from the delete that ends a cut.
                        MainViewModel.cutSFFlag = false;
                        DeleteSelectedTreeNode(false);
                    });

                return deleteTreeNodeCommand;
            }
        }

        /// <summary>
        /// Geting the functionality of the escape key
        /// </summary>
        public ICommand EscapeCommand
        {
            get
            {
                if (escapeCommand == null)
                    escapeCommand = new RelayCommand(param => { CancelCutOperation(); });

                return escapeCommand;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Handles the zone panel click event
        /// </summary>
        private void zonePanelClick()
        {

            // "All" is the tag ExecuteAction stores when a safety function is copied or cut, so
            // safety function paste is offered only in that case.
            if (MainViewModel.clipboardObj == "All")
            {
                PasteSFEnabled = true;
            }
            else
            {
                PasteSFEnabled = false;
            }
            // Toggles the panel; the IsZoneOpen setter also flips IsZoneCollapsed.
            if (isZonePanelOpen == Visibility.Collapsed)
                showZonePanel();
            else
                hideZonePanel();
            OnPropertyChanged("ZoneName");
            // Tells other listeners which zone is now active, by its ID.
            Notifier.Instance.NotifyChange(EVRIVIKMessages.ZoneSelected, currentZone.ZoneID);
        }

        /// <summary>
        /// Static, so every ProjectTreeViewModel instance shares it. The last node selected in any
        /// zone panel is the one that copy, cut, delete and paste act on in every instance.
        /// </summary>
        public static object selectedTreenode;
        /// <summary>
        /// Handles the selection change event on tree view control
        /// </summary>
        /// <param name="obj"></param>
        private void selectionChanged(object obj)
        {


            // Stored before the menu update, because UpdateTreeViewCtxtMenu and ExecuteAction read
            // it from here.
            selectedTreenode = obj;
            UpdateTreeViewCtxtMenu();
            // A right-click selection is not broadcast at once; ExecuteAction sends it later for
            // delete and paste.
            if (!RightClick)
            {
                Notifier.Instance.NotifyChange(EVRIVIKMessages.TreeComponentSelected, obj);
            }

        }
        /// <summary>
        /// Handles to Enable/Disable treeview context menu 
        /// </summary>
        private void UpdateTreeViewCtxtMenu()
        {
            // With nothing selected, only pasting a copied safety function is possible.
            // EnableDisableMenu(true, "OnlyPaste") turns paste on and the other three off; any
            // other tag turns all four off.
            if (selectedTreenode == null)
            {
                if (MainViewModel.clipboardObj.Equals("All"))
                {
                    EnableDisableMenu(true, "OnlyPaste");
                }
                else
                {
                    EnableDisableMenu(false, "All");
                }

                return;
            }
            System.Type selectedNodeType = selectedTreenode.GetType();
            // Checks the system clipboard itself, because the tag can outlive the data. For
            // example, copying a channel clears the clipboard but leaves the tag unchanged.
            bool isClipboardEmpty = !Clipboard.ContainsData("sctobj");

            // The tag names what was last put on the clipboard: "" for nothing, "SS" for a
            // subsystem, "SSE" for an element, "All" for a safety function. Any other value leaves
            // the flags as they were.
            switch (MainViewModel.clipboardObj)
            {
                case "":
                    // A channel gets every item disabled. Any other node gets
                    // EnableDisableMenu(false, "OnlyPaste"), which gives Copy = Cut = Delete =
                    // true and Paste = false.
                    if (selectedNodeType == typeof(Channel))
                    {
                        EnableDisableMenu(false, "All");
                    }
                    else
                    {
                        EnableDisableMenu(false, "OnlyPaste");
                    }
                    break;

                case "SS":
                    if (isClipboardEmpty)
                    {
                        if (selectedNodeType == typeof(Channel))
                        {
                            EnableDisableMenu(false, "All");
                        }
                        else
                        {
                            EnableDisableMenu(false, "OnlyPaste");
                        }
                    }
                    else if (selectedNodeType == typeof(SafetyFunction))
                    {
                        // A subsystem can be pasted onto a safety function only if its risk
                        // assessment is complete and its standard matches the copied one.
                        // Otherwise "NoPaste" with false leaves copy, cut and delete on and paste
                        // off.
                        var sf = (SafetyFunction)selectedTreenode;
                        if (IsSFStep3GridEnabled(sf))
                        {
                            if ((sf.IsoStandard ? Standard.ISO13849_1 : Standard.IEC62061) == MainViewModel.ClipboardStandard)
                            {
                                EnableDisableMenu(true, "All");
                            }
                            else
                            {
                                EnableDisableMenu(false, "NoPaste");
                            }
                        }
                        else
                        {
                            EnableDisableMenu(false, "NoPaste");
                        }
                    }
                    else if (selectedNodeType == typeof(Subsystem))
                    {
                        // A subsystem target with a matching standard gets all four items enabled.
                        if ((((Subsystem)selectedTreenode).ISOStandard ? Standard.ISO13849_1 : Standard.IEC62061) == MainViewModel.ClipboardStandard)
                        {
                            EnableDisableMenu(true, "All");
                        }
                        else
                        {
                            EnableDisableMenu(false, "NoPaste");
                        }
                    }
                    else if (selectedNodeType == typeof(Channel))
                    {
                        EnableDisableMenu(false, "All");
                    }
                    else
                    {
                        EnableDisableMenu(false, "OnlyPaste");
                    }
                    break;

                case "SSE":
                    if (isClipboardEmpty)
                    {
                        if (selectedNodeType == typeof(Channel))
                        {
                            EnableDisableMenu(false, "All");
                        }
                        else
                        {
                            EnableDisableMenu(false, "OnlyPaste");
                        }
                    }
                    else if (selectedNodeType == typeof(Channel))
                    {
                        // A channel has no standard of its own, so the owning subsystem's standard
                        // is compared. A match enables paste only; a mismatch disables all four
                        // items.
                        if ((((Subsystem)((Channel)selectedTreenode).OwningContainer).ISOStandard ? Standard.ISO13849_1 : Standard.IEC62061) == MainViewModel.ClipboardStandard)
                        {
                            EnableDisableMenu(true, "OnlyPaste");
                        }
                        else
                        {
                            EnableDisableMenu(false, "All");
                        }
                    }
                    else if (selectedNodeType == typeof(Element))
                    {
                        // An element target with a matching standard gets all four items; a
                        // mismatch keeps everything except paste.
                        if ((((Element)selectedTreenode).IsoStandard ? Standard.ISO13849_1 : Standard.IEC62061) == MainViewModel.ClipboardStandard)
                        {
                            EnableDisableMenu(true, "All");
                        }
                        else
                        {
                            EnableDisableMenu(false, "NoPaste");
                        }
                    }
                    else
                    {
                        EnableDisableMenu(false, "OnlyPaste");
                    }
                    break;

                case "All":
                    if (isClipboardEmpty)
                    {
                        if (selectedNodeType == typeof(Channel))
                        {
                            EnableDisableMenu(false, "All");
                        }
                        else
                        {
                            EnableDisableMenu(false, "OnlyPaste");
                        }
                    }
                    else
                    {
                        if (selectedNodeType == typeof(Channel))
                        {
                            // The same channel rule as in the "SSE" case applies when a safety
                            // function is on the clipboard.
                            if ((((Subsystem)((Channel)selectedTreenode).OwningContainer).ISOStandard ? Standard.ISO13849_1 : Standard.IEC62061) == MainViewModel.ClipboardStandard)
                            {
                                EnableDisableMenu(true, "OnlyPaste");
                            }
                            else
                            {
                                EnableDisableMenu(false, "All");
                            }
                        }
                        else
                        {
                            // Any other node type keeps Standard.None. The ClipboardStandard set
                            // in ExecuteAction is always ISO or IEC, so such a node ends up with
                            // paste disabled.
                            var selectedItemStandard = Standard.None;
                            if (selectedNodeType == typeof(SafetyFunction))
                            {
                                selectedItemStandard = (selectedTreenode as SafetyFunction).IsoStandard ? Standard.ISO13849_1 : Standard.IEC62061;
                            }
                            else if (selectedNodeType == typeof(Subsystem))
                            {
                                selectedItemStandard = (selectedTreenode as Subsystem).ISOStandard ? Standard.ISO13849_1 : Standard.IEC62061;
                            }
                            else if (selectedNodeType == typeof(Element))
                            {
                                selectedItemStandard = (selectedTreenode as Element).IsoStandard ? Standard.ISO13849_1 : Standard.IEC62061;
                            }

                            // Example: an element built for IEC62061 is selected while ISO13849_1
                            // is stored. The standards differ, so the menu gets copy, cut and
                            // delete with paste off.
                            if (selectedItemStandard == MainViewModel.ClipboardStandard)
                            {
                                EnableDisableMenu(true, "All");
                            }
                            else
                            {
                                EnableDisableMenu(false, "NoPaste");
                            }
                        }
                    }
                    break;

                default: break;
            }
        }

        /// <summary>
        /// Checks whether the risk assessment of the safety function is complete for the project standard
        /// </summary>
        private bool IsSFStep3GridEnabled(SafetyFunction sf)
        {
            // Uses the project's standard, not the safety function's own flag, to choose which
            // inputs are checked.
            switch (ProjectName1.CurrentProject.ProjectStandard)
            {
                case Standard.IEC62061:
                    // Under IEC62061 the function passes if ManualSIL is set or none of Severity,
                    // Frequency, Avoiding and Occurance is still -1. For example, Severity 2,
                    // Frequency 3, Avoiding -1 fails unless ManualSIL is true.
                    if (sf.ManualSIL || (sf.Severity != -1 && sf.Frequency != -1 && sf.Avoiding != -1 && sf.Occurance != -1))
                        return true;
                    return false;
                case Standard.ISO13849_1:
                    // Under ISO13849_1 the function passes if ManualPL is set or none of S1, F1
                    // and P1 is still -1.
                    if (sf.ManualPL || (sf.S1 != -1 && sf.F1 != -1 && sf.P1 != -1))
                        return true;
                    return false;
                case Standard.None:
                    return false;
            }
            // Any other enum value also counts as not complete.
            return false;
        }

        /// <summary>
        /// Enables or disables the Copy/Paste/Cut/Delete context menu items
        /// </summary>
        /// <param name="enable">based on the boolean value it enabledisable the Context menu</param>
        /// <param name="action"></param>
        private void EnableDisableMenu(bool enable, string action)
        {
            // "OnlyPaste" and "NoPaste" behave the same way: paste takes the enable value and the
            // other three take its opposite. "All" and any unknown string set all four to the
            // enable value. So (true, "OnlyPaste") enables paste alone, and (false, "NoPaste")
            // enables everything except paste.
            switch (action)
            {
                case "OnlyPaste":
                case "NoPaste":
                    CopyEnabled = !enable;
                    PasteEnabled = enable;
                    DeleteEnabled = !enable;
                    CutEnabled = !enable;
                    break;

                case "All":
                default:
                    CopyEnabled = enable;
                    PasteEnabled = enable;
                    DeleteEnabled = enable;
                    CutEnabled = enable;
                    break;
            }
        }
        ///<summary> Handles the 'Esc' key during a cut operation</summary>
        private void CancelCutOperation()
        {
            if (!objectCollection.Count.Equals(0))
            {

                if (objectCollection.Last().Value.Equals("cut"))
                {
                    var Sf = CurrentZone.SafetyFunctions.Where(p => p.ID.SFID == id.SFID).First();
                }
            }
        }

        /// <summary>
        /// Handles to cut the selected Treenode Item from the treeview
        /// </summary>
        private void CutSelectedTreeNode()
        {
            // A cut is a copy followed by a delete. The cut step leaves RightClick set, so the
            // following delete still sends the deferred selection broadcast and then clears the
            // flag.
            DeleteSelectedTreeNode(true);
        }

        /// <summary>
        /// Handles to delete the selected Treenode Item from the treeview
        /// </summary>
        /// <param name="executeCutCommand">boolean value to execute cut command</param>
        private void DeleteSelectedTreeNode(bool executeCutCommand)
        {
            // With no selection, neither the clipboard nor the model is touched.
            if (selectedTreenode == null)
            {
                return;

            }
            if (executeCutCommand)
            {
                ExecuteAction("cut");
            }
            ExecuteAction("delete");
        }

        /// <summary>
        /// Handles to copy the selected Treenode Item from the treeview
        /// </summary>
        private void CopySelectedTreeNode()
        {
            if (selectedTreenode == null)
            {

                return;
            }
            Clipboard.Clear();
            ExecuteAction("copy");
        }

        /// <summary>
        /// Handles to paste the selected Treenode Item from the treeview
        /// </summary>
        void PasteTreeNodeCommand()
        {
            // The zone is announced before pasting, so listeners make this zone current before the
            // paste messages arrive.
            OnPropertyChanged("ZoneName");
            Notifier.Instance.NotifyChange(EVRIVIKMessages.ZoneSelected, currentZone.ZoneID);
            ExecuteAction("paste");
        }

        /// <summary>
        /// Handles to Serialize the objects copied to a clipboard
        /// </summary>
        /// <param name="selectedObject">selected object</param>
        public static void SerializeObjectstoClipboard<T>(object selectedObject)
        {
            // T picks the serializer's type, so the object must be a T. The bytes are stored under
            // "sctobj", the format that UpdateTreeViewCtxtMenu tests and
            // DeserializeObjectsfromClipboard reads.
            using (MemoryStream m = new MemoryStream())
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(m, selectedObject);
                Clipboard.SetData("sctobj", m.ToArray());
            }
        }

        /// <summary>
        /// Handles to Deserialize the objects copied to a clipboard
        /// </summary>
        /// <returns>if the T type machtes return the object else returns the default</returns>
        public static T DeserializeObjectsfromClipboard<T>()
        {
            // Yields null when the clipboard holds no "sctobj" data, which leads to the default
            // result.
            byte[] data = (byte[])Clipboard.GetData("sctobj");
            if (data != null)
            {
                using (MemoryStream m = new MemoryStream())
                {
                    // The bytes are copied into a fresh stream and rewound, so the reader starts
                    // at the first byte.
                    m.Write(data, 0, data.Length);
                    m.Seek(0, SeekOrigin.Begin);
                    // The reader ignores any DTD and has no resolver, so no external entities
                    // named in the clipboard XML are loaded.
                    using (XmlReader xr = new XmlTextReader(m) { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null })
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(T));
                        // CanDeserialize checks that the root element fits T. A mismatch returns
                        // default, so ExecuteAction can try three types in a row. For example,
                        // subsystem XML gives null for SafetyFunction and an object for Subsystem.
                        if (serializer.CanDeserialize(xr))
                        {
                            return (T)serializer.Deserialize(xr);
                        }
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// Handles the context menu action
        /// </summary>
        /// <param name="action">Action to be executed</param>
        void ExecuteAction(string action)
        {
            // The method stops only when both the selection and the zone are null. With a zone but
            // no selection, all four casts below are null; paste can still add a copied safety
            // function, and the other actions only send the final Notifications message.
            if (selectedTreenode == null && CurrentZone == null)
            {

                return;
            }

            if (RightClick)
            {
                // Delete and paste first broadcast the selection that a right-click held back, so
                // listeners act on the right node.
                if (!action.Equals("copy") &&
                    !action.Equals("cut"))
                {
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.TreeComponentSelected,
                        selectedTreenode);
                }
                // The flag is kept through a cut, because DeleteSelectedTreeNode runs delete right
                // after it and that delete still needs the broadcast.
                if (!action.Equals("cut"))
                    RightClick = false;
            }

            // Each as-cast gives null unless the node is of that type (or derives from it). The
            // branches below test them in this order: safety function, subsystem, element.
            SafetyFunction sf = selectedTreenode as SafetyFunction;
            Subsystem ss = selectedTreenode as Subsystem;
            Channel ssch = selectedTreenode as Channel;
            Element sse = selectedTreenode as Element;

            switch (action)
            {
                case "cut":
                case "copy":
                    // The clipboard is cleared first. If the node is a channel or another type,
                    // nothing is written and the tag keeps its old value.
                    Clipboard.Clear();
                    if (sf != null)
                    {
                        SerializeObjectstoClipboard<SafetyFunction>(sf);
                        // The tag and standard set here drive UpdateTreeViewCtxtMenu and
                        // zonePanelClick. ClipboardStandard is always ISO13849_1 or IEC62061.
                        MainViewModel.clipboardObj = "All";
                        MainViewModel.ClipboardStandard = sf.IsoStandard ? Standard.ISO13849_1 : Standard.IEC62061;
                        PasteEnabled = true;
                        // This writes through the property, so PropertyChanged is raised for
                        // PasteSFEnabled here. The subsystem and element branches use the
                        // property too.
                        PasteSFEnabled = true;
                        // These three messages tell other views that only safety function paste is
                        // available; the subsystem and element branches send the matching
                        // combinations.
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.PasteMenuEnabled, true);
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.SSPasteEnabled, false);
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.SSEPasteEnabled, false);
                    }
                    else if (ss != null)
                    {
                        // A subsystem on the clipboard disables paste in this panel, and only the
                        // subsystem paste message is set true.
                        SerializeObjectstoClipboard<Subsystem>(ss);
                        MainViewModel.clipboardObj = "SS";
                        MainViewModel.ClipboardStandard = ss.ISOStandard ? Standard.ISO13849_1 : Standard.IEC62061;
                        PasteEnabled = false;
                        PasteSFEnabled = false;
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.PasteMenuEnabled, false);

                        Notifier.Instance.NotifyChange(EVRIVIKMessages.SSPasteEnabled, true);
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.SSEPasteEnabled, false);
                    }
                    else if (sse != null)
                    {
                        // Same pattern for an element: only the element paste message is set true.
                        SerializeObjectstoClipboard<Element>(sse);
                        MainViewModel.clipboardObj = "SSE";
                        MainViewModel.ClipboardStandard = sse.IsoStandard ? Standard.ISO13849_1 : Standard.IEC62061;
                        PasteSFEnabled = false;
                        PasteEnabled = false;
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.PasteMenuEnabled, false);

                        Notifier.Instance.NotifyChange(EVRIVIKMessages.SSPasteEnabled, false);
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.SSEPasteEnabled, true);
                    }
                    break;
                case "delete":
                    if (sf != null)
                    {
                        // Unlike the other two branches, this delete message carries no payload.
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.DeleteSafetyFunction, null);
                    }
                    else if (ss != null)
                    {
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.DeleteSubSystemFromSF, ss);
                    }
                    else if (sse != null)
                    {
                        Channel channel = sse.OwningContainer as Channel;
                        Subsystem subsystem = ((Channel)channel).OwningContainer as Subsystem;
                        // Layout shared with AddElementToSS: owning subsystem, element, owning
                        // channel ID. The message is sent only when both objects are present and
                        // the ID is not negative; otherwise a warning box is shown.
                        object[] para = new object[3] { subsystem, sse, channel.ID.CHID };
                        if (para[0] != null && para[1] != null && ((int)para[2] >= 0))
                            Notifier.Instance.NotifyChange(EVRIVIKMessages.DeleteElementFromSS, para);
                        else
                        {
                            System.Windows.MessageBox.Show(Localization.SS_OwningContainer_null, Localization.ERR_Type_Warning,
                                                            MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                    break;
                case "paste":
                    // All three types are tried, and the first non-null result decides the paste.
                    // An empty or unknown clipboard makes all three null, so nothing is pasted.
                    SafetyFunction sfClipboard = DeserializeObjectsfromClipboard<SafetyFunction>();
                    Subsystem ssClipboard = DeserializeObjectsfromClipboard<Subsystem>();
                    Element sseClipboard = DeserializeObjectsfromClipboard<Element>();
                    if (sfClipboard != null)
                    {
                        // A copied safety function is added whatever node is selected, including
                        // none.
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.AddSafetyFunction, sfClipboard);
                    }
                    else if (ssClipboard != null)
                    {
                        if (sf != null)
                        {
                            // Pasting a subsystem onto a safety function selects that function,
                            // then reuses the drag-onto-arrow message with no arrow set.
                            DiagSlotButtonData diagbutton = new DiagSlotButtonData() { CurrentDevice = ssClipboard, ArrowVM = null };
                            Notifier.Instance.NotifyChange(EVRIVIKMessages.TreeComponentSelected, sf);
                            Notifier.Instance.NotifyChange(EVRIVIKMessages.DeviceDraggedOnArrow, diagbutton);
                        }
                        else if (ss != null)
                        {
                            // Pasting a subsystem onto a subsystem asks listeners to overwrite the
                            // selected node.
                            Notifier.Instance.NotifyChange(EVRIVIKMessages.OverwriteNode, ss);
                        }
                    }
                    else if (sseClipboard != null)
                    {
                        if (ssch != null)
                        {
                            // An element pasted onto a channel goes to the channel's owning
                            // subsystem, using the same array layout as element delete.
                            Subsystem owningSubSys = ssch.OwningContainer as Subsystem;
                            object[] para = new object[3] { owningSubSys, sseClipboard, ssch.ID.CHID };
                            if (para[0] != null && para[1] != null && ((int)para[2] >= 0))
                            {
                                // The owning subsystem is selected before the add message, so
                                // listeners add the element to that subsystem.
                                Notifier.Instance.NotifyChange(EVRIVIKMessages.TreeComponentSelected, owningSubSys);
                                Notifier.Instance.NotifyChange(EVRIVIKMessages.AddElementToSS, para);
                            }
                            else
                            {
                                System.Windows.MessageBox.Show(Localization.SS_OwningContainer_null, Localization.ERR_Type_Warning,
                                                                MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                        }
                        else if (sse != null)
                        {
                            // Pasting an element onto an element asks listeners to overwrite it.
                            Notifier.Instance.NotifyChange(EVRIVIKMessages.OverwriteNode, sse);
                        }
                    }
                    break;
            }

            // Sent after every action that got past the early return, even one that changed
            // nothing.
            Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
        }
        #endregion

        #region Show_Hide_Zone_Panel

        /// <summary>
        /// Shows the Zone Panel
        /// </summary>
        private void showZonePanel()
        {
            // Going through the property raises change notifications and updates IsZoneCollapsed.
            IsZoneOpen = Visibility.Visible;
        }

        /// <summary>
        /// Hides the Zone Panel
        /// </summary>
        private void hideZonePanel()
        {
            // Collapsing the panel here also makes IsZoneCollapsed Visible through the property
            // setter.
            IsZoneOpen = Visibility.Collapsed;
        }
        #endregion
    }
}
