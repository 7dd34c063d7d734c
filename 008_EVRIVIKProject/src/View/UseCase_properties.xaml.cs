/*
 * Code-behind for a WPF page that shows, checks and saves the properties of one use case of a
 * device: name, description, version, info configuration and the input, logic and output flags.
 * Callers open the page through Open or OpenForDialog, which set the shared flag, the device, the
 * list used for the name check and the use case; the flag then steers every button handler between
 * the new, edit and add-to-library paths. OK and Cancel finish by raising the bubbling CloseClick
 * routed event with a source string. OnDialogClose turns that string into a dialog's callback
 * result, and TakeResult folds the result back into that dialog's list. Saving, deleting and
 * version bumps go through the library data layer and the static state of LibraryManagementWindow,
 * and currentUC and UseCaseFlag are static, so every instance of the page shares them.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EVRIVIK.Library;
using EVRIVIK.Library.Model;
using EVRIVIK.Utilities;
using EVRIVIK.Project.ViewModel;
using EVRIVIK.Project.LibraryBLayer;
using EVRIVIK.Project.Common;

namespace EVRIVIK.Project.View
{
    using LibraryManager = EVRIVIK.Project.LibraryBLayer.LibraryManager;

    /// <summary>
    /// Interaction logic for Usecase properties
    /// </summary>
    public partial class UseCase_properties : UserControl
    {
        /// <summary>
        /// Global field for current UseCase.
        /// </summary>
        internal static Usecase currentUC;

        /// <summary>
        /// field for ObservableCollection for Usecaselist.
        /// </summary>
        internal ObservableCollection<Usecase> usecaselist;

        /// <summary>
        /// field for  selected Device.
        /// </summary>
        internal Device selectedDev;

        /// <summary>
        /// field for Deviceid
        /// </summary>
        internal int Deviceid = 0;

        /// <summary>
        /// UCEdited turns true only after an edited use case with a stored id has been written
        /// back; edited turns true when a Paste edit copies the fields without saving.
        /// </summary>
        internal bool UCEdited = false;
        internal bool edited = false;
        internal int InfoIndex;
        /// <summary>
        /// Steers the handlers through Contains("new"/"edit"), StartsWith("SS") for dialog flags
        /// and Equals("AddToLib"); being static, the last value set by any instance applies to all
        /// of them.
        /// </summary>
        internal static string UseCaseFlag = string.Empty;
        /// <summary>
        /// Bubble routing lets containers above the page handle CloseClick too; the source passed
        /// to RaiseCloseClickEvent ("close", "cancel", "UCaddSS", "UCaddSSE") tells them how the
        /// page was left.
        /// </summary>
        public static readonly RoutedEvent CloseClickEvent = EventManager.RegisterRoutedEvent("CloseClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UseCase_properties));
        /// <summary>
        /// Chooses which navigation grid SetNavigation shows: the library grid when true, the
        /// step-3 grid when false.
        /// </summary>
        bool IsFromLibrary = true;
        bool IsExpert = true;
        /// <summary>
        /// What the subsystem or element dialog that opened the page does with the use case once
        /// the page closes: it gets the new or edited use case, or null after Cancel.
        /// </summary>
        Action<Usecase> dialogClosed;
        /// <summary>
        /// OnDialogClose is attached to the page's own CloseClick event, so it runs on every close
        /// but acts only when OpenForDialog has stored a callback.
        /// </summary>
        public UseCase_properties()
        {
            InitializeComponent();
            IsVisibleChanged += LoginControl_IsVisibleChanged;
            CloseClick += OnDialogClose;
        }

        void LoginControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            //if visible=true focus on textbox else do nothing
            if ((bool)e.NewValue == true)
            {
                // Queued at ContextIdle priority so the focus call runs after the dispatcher has
                // finished higher-priority work, such as the layout of the control that has just
                // become visible.
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle,
                new Action(
                () =>
                {
                    UseCaseName_TextBox.Focus();
                }
              )
            );
            }
        }
        /// <summary>
        /// Occurs when Cancel/Ok button get clicked
        /// </summary>
        public event RoutedEventHandler CloseClick
        {
            add { AddHandler(CloseClickEvent, value); }
            remove { RemoveHandler(CloseClickEvent, value); }
        }

        /// <summary>
        /// The sender string becomes the event's Source and OriginalSource, which OnDialogClose
        /// compares with "close".
        /// </summary>
        private void RaiseCloseClickEvent(object sender)
        {
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(UseCase_properties.CloseClickEvent, sender);
            RaiseEvent(routedEventArgs);
        }

        /// <summary>
        /// Enable the WPF element
        /// </summary>
        /// <param name="target">WPF element</param>
        private static void Enable(UIElement target)
        {
            if (target != null)
                target.IsEnabled = true;
        }

        /// <summary>
        /// Dissble the WPF element
        /// </summary>
        /// <param name="target">WPF element</param>
        private static void Disable(UIElement target)
        {
            if (target != null)
                target.IsEnabled = false;
        }

        private static void Collapse(UIElement target)
        {
            if (target != null)
                target.Visibility = Visibility.Collapsed;
        }

        private static void Show(UIElement target)
        {
            if (target != null)
                target.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Any non-empty flag, whatever its text, switches the shared flag to "AddToLib", whose OK
        /// and Cancel paths send Notifier messages instead of raising CloseClick.
        /// </summary>
        public void SetIsFomLibrary(bool value,string flag="")
        {
            IsFromLibrary = value;
            SetNavigation();
            if (!string.IsNullOrEmpty(flag))
            {
                UseCaseFlag = "AddToLib";
            }
        }

        /// <summary>
        /// Shows the use case of a device for a flag: the library manager's "new" or "edit", or a
        /// dialog's "SSnew"/"SSedit" ("SSEnew"/"SSEedit"). usecases is the device's list, for the
        /// name check; usecase is the one to edit, null for a new one.
        /// </summary>
        internal void Open(string flag, Device device, ObservableCollection<Usecase> usecases, Usecase usecase, bool fromLibrary)
        {
            // The flag is set before SetIsFomLibrary, which gets no flag here and so leaves it
            // alone, and before the view is filled, because LoadCurrentUsecase and
            // VersionControlEnable read it.
            UseCaseFlag = flag;
            currentUC = usecase;
            // A null device gives device id 0, which SetUseCaseDetails later writes into the use
            // case.
            Deviceid = device == null ? 0 : device.DeviceId;
            selectedDev = device;
            usecaselist = usecases;
            SetIsFomLibrary(fromLibrary);
            // For a new use case the fields are reset and VersionControlEnable then narrows the
            // version boxes that CheckLibraryLocked re-enabled; LoadCurrentUsecase ends with the
            // same pair of calls.
            if (usecase == null)
            {
                ClearUsecaseView();
                VersionControlEnable();
            }
            else
            {
                LoadCurrentUsecase();
            }
        }

        /// <summary>
        /// Serves the use-case buttons of a subsystem or element dialog (UseCaseLibMgr): new and
        /// edit show the page over the dialog, at its device, its use cases and the selected one;
        /// delete removes the selected use case from the library at once. closed gets the new,
        /// edited or deleted use case, or null after Cancel.
        /// </summary>
        internal void OpenForDialog(string flag, Device device, ObservableCollection<Usecase> usecases, Usecase selected, Action<Usecase> closed)
        {
            // Example: "SSEnew" ends with "new", so it needs no selection, while "SSedit" or a
            // delete flag with nothing selected returns at once without touching the page.
            bool isNew = flag.EndsWith("new", StringComparison.Ordinal);
            if (selected == null && !isNew)
            {
                return;
            }

            if (flag.EndsWith("delete", StringComparison.Ordinal))
            {
                // A use case that is not stored in the library (id 0) only leaves the list.
                LibraryManagementWindow.UsecaseId = selected.UsecaseId.ToString(CultureInfo.InvariantCulture);
                // The short-circuit skips storage for id 0, yet closed still gets the use case so
                // TakeResult drops it from the list. When the deletion fails, closed is not called
                // and the list stays as it is.
                if (selected.UsecaseId == 0 || DeleteCurrentUsecase())
                {
                    closed(selected);
                }

                return;
            }

            // The callback is kept until OnDialogClose hands over the result and clears it;
            // fromLibrary false makes Open show the step-3 navigation.
            dialogClosed = closed;
            Open(flag, device, usecases, isNew ? null : selected, false);
            Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Puts what the page gave back into a dialog's use-case list and tells which entry to
        /// select: a new use case joins the list, and the library when the dialog edits the library
        /// (inLibrary); a deleted one leaves it, and a list left empty gets the user-defined use
        /// case, as a dialog without a device has. -1 after Cancel or an edit.
        /// </summary>
        internal static int TakeResult(string flag, Usecase usecase, ObservableCollection<Usecase> usecases, bool inLibrary)
        {
            // A flag that ends neither in "edit" nor in "new" falls through to removal, so a
            // delete flag needs no test of its own.
            if (usecase == null || flag.EndsWith("edit", StringComparison.Ordinal))
            {
                return -1;
            }

            // Example: with two use cases in the list, the new one is appended and index 2 is
            // returned for selection. The library add happens here for dialog flags because
            // OnClick_Close skips it for flags starting with "SS".
            if (flag.EndsWith("new", StringComparison.Ordinal))
            {
                if (inLibrary)
                {
                    new LibraryManager().AddUsecase(usecase);
                }

                usecases.Add(usecase);
                return usecases.Count - 1;
            }

            // Example: removing the only entry leaves the list empty, so a use case named
            // Localization.Custom_Usecase is added and index 0 is returned.
            usecases.Remove(usecase);
            if (usecases.Count == 0)
            {
                usecases.Add(new Usecase { UsecaseName = Localization.Custom_Usecase });
            }

            return 0;
        }

        private void OnDialogClose(object sender, RoutedEventArgs e)
        {
            // The callback is null when the page was opened through Open alone, so closes in the
            // library manager are ignored here.
            if (dialogClosed != null)
            {
                // The callback gets currentUC only when OK raised "close"; "cancel", "UCaddSS" and
                // "UCaddSSE" all give null. Clearing it afterwards keeps a later close of the same
                // page from reporting to an old dialog.
                Visibility = Visibility.Collapsed;
                dialogClosed("close".Equals(e.OriginalSource) ? currentUC : null);
                dialogClosed = null;
            }
        }

        /// <summary>
        /// Exactly one of the two navigation grids is visible at a time.
        /// </summary>
        private void SetNavigation()
        {
            if (IsFromLibrary)
            {
                Show(LibraryNavigation_Grid);
                Collapse(Step3Navigation_Grid);
            }
            else
            {
                Collapse(LibraryNavigation_Grid);
                Show(Step3Navigation_Grid);
            }
        }

       
        public void SetIsExpert(bool value)
        {
            IsExpert = value;
        }

        /// <summary>
        /// Common 'OK' button action.
        /// </summary>
        private void OnClick_Close(object sender, RoutedEventArgs e)
        {
            try
            {
                // The error text doubles as the failure signal: each path returns early while it
                // is non-empty, and the page closes only after it has been cleared.
                UCErrorLibrary.ErrorMessage.Text = string.Empty;
                // This call only turns the OK button on or off from the warning stripe, so a blank
                // name flagged by LostFocus keeps OK disabled.
                CheckMandatoryValidation();
                if (!string.IsNullOrEmpty(UCErrorLibrary.ErrorMessage.Text))
                {
                    return;
                }
                if (UseCaseFlag.Contains("edit"))
                {
                    // A Paste edit copies the fields into currentUC with no name check and no save
                    // to the library.
                    if (LibraryManagementWindow.Menuaction.Equals("Paste"))
                    {
                        currentUC = SetUseCaseDetails();
                        edited = true;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(UCErrorLibrary.ErrorMessage.Text))
                        {
                            return;
                        }
                        // A duplicate name in the device's list stops the edit, and
                        // CheckifNameExist has already put Err_UCexist on screen.
                        if (CheckifNameExist())
                        {
                            return;
                        }
                        if (CheckIfEdited())
                        {
                            currentUC = SetUseCaseDetails();
                            // Id 0 means the use case is not stored yet, so only the object
                            // changes and the caller's list keeps it.
                            if (currentUC.UsecaseId != 0)
                            {
                                LibraryManagerDA.UpdateUsecase(currentUC);
                                // To check and update versionNo
                                if (LibraryManagementWindow.AutoVersion)
                                {
                                    
                                    // Bumps the build part at most once per use case while its key
                                    // stays in editedeUCcol.
                                    UpdateVersion(currentUC);
                                }
                                UCEdited = true;
                            }
                        }
                    }
                }
                else if (UseCaseFlag.Contains("new"))
                {
                    if (!string.IsNullOrEmpty(UCErrorLibrary.ErrorMessage.Text))
                    {
                        return;
                    }
                    if (CheckifNameExist())
                    {
                        return;
                    }
                    currentUC = SetUseCaseDetails();
                    // The use case is stored right away only for library-manager flags. Nothing is
                    // stored for Paste, and for "SS" dialog flags TakeResult adds it when the
                    // dialog edits the library.
                    if (!LibraryManagementWindow.Menuaction.Equals("Paste") && !UseCaseFlag.StartsWith("SS", StringComparison.InvariantCulture))
                    {
                        currentUC.DeviceId = Deviceid;
                        LibraryManager libmgr = new LibraryManager();
                        libmgr.AddUsecase(currentUC);
                    }
                    if (LibraryManagementWindow.AutoVersion)
                    {
                        // Marks the id as already versioned, so a later UpdateVersion for it
                        // leaves the build number alone.
                        AddEditedUCol(currentUC.UsecaseId);
                    }
                }
                else if (UseCaseFlag.Equals("AddToLib"))
                {
                    // Hands the use case to Notifier listeners and returns without raising
                    // CloseClick, so the page stays on screen until they close it.
                    currentUC = SetUseCaseDetails();
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.Usecaseaddtilib, currentUC);
                    return;
                }
            }
            catch
            {
                UCErrorLibrary.ErrorMessage.Text = Localization.UCErrorLibrary_GeneralExceptionErrorMessage;
                return;
            }
            UCErrorLibrary.ErrorMessage.Text = string.Empty;
            // "close" is the only source for which OnDialogClose passes currentUC back.
            RaiseCloseClickEvent("close");
        }

        /// <summary>
        /// Verifies whether the UseCase Properties have been edited.
        /// </summary>
        /// <returns></returns>
        private bool CheckIfEdited()
        {
            // Each term is evaluated only while nothing has differed yet. Name and description are
            // compared with the trimmed text boxes, and the checkboxes' bool? values with the
            // stored flags.
            bool UCCheck = false;
            UCCheck = UCCheck || !currentUC.UsecaseName.Equals(UseCaseName_TextBox.Text.Trim());
            UCCheck = UCCheck || !currentUC.Description.Equals(UseCaseDescription_TextBox.Text.Trim());
            UCCheck = UCCheck || !currentUC.InputFunction.Equals(UseCase_properties_input_Checkbox.IsChecked);
            UCCheck = UCCheck || !currentUC.LogicFunction.Equals(UseCase_properties_logic_Checkbox.IsChecked);
            UCCheck = UCCheck || !currentUC.OutputFunction.Equals(UseCase_properties_output_Checkbox.IsChecked);
            UCCheck = UCCheck || checkifInfoConfigEdited();
            // Only the build part is compared because in edit mode VersionControlEnable leaves
            // only Build editable; Version must hold three dot-separated parts here.
            string[] version = currentUC.Version.Split('.');
            UCCheck = UCCheck || !version[2].Equals(UseCaseVersion_VersionInputControl.Build.Text.Trim());
            return UCCheck;
        }


        /// <summary>
        /// Uses the same code-to-index table as setInfoconfig: "-" or empty is 0, "B" is 1, and "1"
        /// to "4" are 2 to 5. Example: Info "2" with index 3 gives false, and with index 1 gives
        /// true. A null Info with index 0 gives false, and so does a code outside the table.
        /// </summary>
        private bool checkifInfoConfigEdited()
        {
            if (string.IsNullOrEmpty(currentUC.Info) || currentUC.Info.Equals("-"))
            {
                if (UseCaseInfoConfig_ComboBox.SelectedIndex != 0)
                    return true;
            }
            if (string.IsNullOrEmpty(currentUC.Info))
            {
                return false;
            }
            if (currentUC.Info.Equals("B") && UseCaseInfoConfig_ComboBox.SelectedIndex != 1)
            {
                return true;
            }
            if (currentUC.Info.Equals("1") && UseCaseInfoConfig_ComboBox.SelectedIndex != 2)
            {
                return true;
            }
            if (currentUC.Info.Equals("2") && UseCaseInfoConfig_ComboBox.SelectedIndex != 3)
            {
                return true;
            }
            if (currentUC.Info.Equals("3") && UseCaseInfoConfig_ComboBox.SelectedIndex != 4)
            {
                return true;
            }
            if (currentUC.Info.Equals("4") && UseCaseInfoConfig_ComboBox.SelectedIndex != 5)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Verifies whether the UseCase with that name already exists in that particular Device
        /// </summary>
        /// <returns></returns>
        private bool CheckifNameExist()
        {
            // A null list, an empty list and an empty name all give false, because there is
            // nothing to check against.
            if (usecaselist != null)
            {
                Usecase checkusecase = null;
                // An empty name clears the message instead of reporting a duplicate; the warning
                // stripe handles the blank name itself.
                if (string.IsNullOrEmpty(UseCaseName_TextBox.Text))
                {
                    UCErrorLibrary.ErrorMessage.Text = string.Empty;
                    return false;
                }
                if (usecaselist == null || usecaselist.Count == 0)
                {
                    return false;
                }
                if (UseCaseFlag.Contains("new"))
                {
                    // The trimmed name is matched case-sensitively against the whole list, so
                    // "Door" matches "Door" but not "door".
                    checkusecase = usecaselist.Where(uc => uc.UsecaseName.Equals(UseCaseName_TextBox.Text.Trim())).FirstOrDefault();
                }
                else if (UseCaseFlag.Contains("edit"))
                {
                    // An edit may keep its own name, because the entry with the same UsecaseId is
                    // skipped.
                    checkusecase = usecaselist.Where(uc => uc.UsecaseName.Equals(UseCaseName_TextBox.Text.Trim()) && !uc.UsecaseId.Equals(currentUC.UsecaseId)).FirstOrDefault();
                }
                if (checkusecase != null)
                {
                    UCErrorLibrary.ErrorMessage.Text = Localization.Err_UCexist;
                    return true;
                }
                else
                {
                    UCErrorLibrary.ErrorMessage.Text = string.Empty;
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Takes DeviceType, ChannelNo and ParentId from the first use case stored for the target
        /// device, adds the use case to the library and, with AutoVersion, records its id as
        /// versioned.
        /// </summary>
        private static void copyusecases(Usecase uc, Device dev)
        {
            ObservableCollection<Usecase> dummyuc = LibraryManagerDA.GetAllUsecasesByDeviceId(dev.DeviceId.ToString(CultureInfo.InvariantCulture));
            if (dummyuc != null)
            {
                Usecase duc = dummyuc[0];
                uc.DeviceType = duc.DeviceType;
                uc.ChannelNo = duc.ChannelNo;
                uc.ParentId = duc.ParentId;
            }
            LibraryManager libmgr = new LibraryManager();
            libmgr.AddUsecase(uc);
            if (LibraryManagementWindow.AutoVersion)
            {
                AddEditedUCol(uc.UsecaseId);
            }
        }

        /// <summary>
        /// Common 'Cancel' button action
        /// </summary>
        private void OnClick_Cancel(object sender, RoutedEventArgs e)
        {
            UCErrorLibrary.ErrorMessage.Text = string.Empty;
            // In add-to-library mode Cancel sends the Usecaseclose message with no use case and
            // does not raise CloseClick.
            if (UseCaseFlag.Equals("AddToLib"))
            {
                Notifier.Instance.NotifyChange(EVRIVIKMessages.Usecaseclose, null);
                return;
            }
            // OnDialogClose turns "cancel" into a null result.
            this.RaiseCloseClickEvent("cancel");
        }

        /// <summary>
        /// New Subsystem under usecase.
        /// </summary>
        private void OnClick_AddSubsystem(object sender, RoutedEventArgs e)
        {
            UCErrorLibrary.ErrorMessage.Text = string.Empty;
            if (!string.IsNullOrEmpty(UCErrorLibrary.ErrorMessage.Text))
            {
                return;
            }
            // Only a new use case is built from the fields before the page is left; for an edit
            // currentUC is passed on unchanged. The source "UCaddSS" gives a dialog callback null.
            if (UseCaseFlag.Contains("new"))
            {
                if (CheckifNameExist())
                {
                    return;
                }
                currentUC = SetUseCaseDetails();
                if (!UseCaseFlag.StartsWith("SS", StringComparison.InvariantCulture))
                {
                    currentUC.DeviceId = Deviceid;
                }
            }
            RaiseCloseClickEvent("UCaddSS");
        }

        /// <summary>
        /// New Subsystem Element under usecase.
        /// </summary>
        private void OnClick_AddSubsystemElement(object sender, RoutedEventArgs e)
        {
            UCErrorLibrary.ErrorMessage.Text = string.Empty;
            if (!string.IsNullOrEmpty(UCErrorLibrary.ErrorMessage.Text))
            {
                return;
            }
            // Same path as OnClick_AddSubsystem, ending with the source "UCaddSSE".
            if (UseCaseFlag.Contains("new"))
            {
                if (CheckifNameExist())
                {
                    return;
                }
                currentUC = SetUseCaseDetails();
                if (!UseCaseFlag.StartsWith("SS", StringComparison.InvariantCulture))
                {
                    currentUC.DeviceId = Deviceid;
                }
            }
            RaiseCloseClickEvent("UCaddSSE");
        }

        /// <summary>
        /// Checks and enables/disbles visbility of validation field warning strip.
        /// </summary>
        private void UseCaseName_TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // CheckMandatoryValidation reads the stripe state set here when OK is clicked.
            if (string.IsNullOrEmpty(UseCaseName_TextBox.Text))
            {
                UseCaseName_WarningStripe.Visibility = Visibility.Visible;
                LibraryOK_Button.IsEnabled = false;
            }
            else
            {
                UseCaseName_WarningStripe.Visibility = Visibility.Hidden;
                LibraryOK_Button.IsEnabled = true;
            }
            // For new use cases a duplicate is reported as soon as the field loses focus; edits
            // are checked only on OK.
            if (UseCaseFlag.Contains("new"))
            {
                CheckifNameExist();
            }
        }

        /// <summary>
        /// Checks for mandatory validations are done or not. If not ok button is disabled.
        /// </summary>

        private void CheckMandatoryValidation()
        {
            // This method never sets an error text itself; it only clears the text when the stripe
            // is hidden.
            if (UseCaseName_WarningStripe.Visibility == Visibility.Hidden)
            {
                UCErrorLibrary.ErrorMessage.Text = string.Empty;
                LibraryOK_Button.IsEnabled = true;
            }
            else
            {
                LibraryOK_Button.IsEnabled = false;
            }
        }

        /// <summary>
        /// Gets and sets UseCase details entered by user
        /// </summary>
        /// <returns>Usecase object</returns>
        private Usecase SetUseCaseDetails()
        {
            Usecase uc;
            // A new use case is always a fresh object, while an edit writes into currentUC itself,
            // the same object the caller passed to Open and holds in its list.
            if (UseCaseFlag.Contains("new"))
            {
                uc = new Usecase();
            }
            else
            {
                uc = currentUC == null ? new Usecase() : currentUC;
            }
            uc.UsecaseName = UseCaseName_TextBox.Text.Trim();
            // Example: boxes "001", "000" and "004" give Version "001.000.004"; each part is
            // trimmed but not padded or checked.
            uc.Version = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", UseCaseVersion_VersionInputControl.Major.Text.Trim(), UseCaseVersion_VersionInputControl.Minor.Text.Trim(), UseCaseVersion_VersionInputControl.Build.Text.Trim());
            uc.DeviceId = Deviceid;
            uc.Info = getInfoconfig(UseCaseInfoConfig_ComboBox.SelectedIndex);
            uc.InputFunction = UseCase_properties_input_Checkbox.IsChecked ?? false;
            uc.OutputFunction = UseCase_properties_output_Checkbox.IsChecked ?? false;
            uc.LogicFunction = UseCase_properties_logic_Checkbox.IsChecked ?? false;
            // The description is stored as typed, without trimming.
            uc.Description = UseCaseDescription_TextBox.Text;
            // Children is never left null on a returned use case, and an existing value is kept.
            if (uc.Children == null)
            {
                uc.Children = string.Empty;
            }
            return uc;
        }

        /// <summary>
        /// Inverse of setInfoconfig; an index outside 0 to 5, such as -1 when nothing is selected,
        /// falls back to "-".
        /// </summary>
        private static string getInfoconfig(int index)
        {
            switch (index)
            {
                case 0:
                    return "-";
                case 1:
                    return "B";
                case 2:
                    return "1";
                case 3:
                    return "2";
                case 4:
                    return "3";
                case 5:
                    return "4";
                default:
                    return "-";
            }
        }

        /// <summary>
        /// A null or unknown code selects index 0, the "-" entry.
        /// </summary>
        private static int setInfoconfig(string data)
        {
            switch (data)
            {
                case "-":
                    return 0;
                case "B":
                    return 1;
                case "1":
                    return 2;
                case "2":
                    return 3;
                case "3":
                    return 4;
                case "4":
                    return 5;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Loads the Usecase selected.
        /// </summary>
        public void LoadCurrentUsecase()
        {
            // currentUC must be set, and a non-empty Version must have at least three
            // dot-separated parts.
            UseCaseName_TextBox.Text = currentUC.UsecaseName;
            if (!string.IsNullOrEmpty(currentUC.Version))
            {
                string[] version = currentUC.Version.Split('.');
                UseCaseVersion_VersionInputControl.Major.Text = version[0];
                UseCaseVersion_VersionInputControl.Minor.Text = version[1];
                UseCaseVersion_VersionInputControl.Build.Text = version[2];
            }
            UseCaseDescription_TextBox.Text = currentUC.Description;
            UseCaseDescription_TextBox.Text = currentUC.Description;
            UseCaseInfoConfig_ComboBox.SelectedIndex = setInfoconfig(currentUC.Info);
            UseCase_properties_input_Checkbox.IsChecked = currentUC.InputFunction;
            UseCase_properties_output_Checkbox.IsChecked = currentUC.OutputFunction;
            UseCase_properties_logic_Checkbox.IsChecked = currentUC.LogicFunction;
            // Editing from a subsystem or element dialog hides the buttons that add subsystems and
            // elements.
            if (UseCaseFlag.Equals("SSedit") || UseCaseFlag.Equals("SSEedit"))
            {
                AddSubsystem_Button.Visibility = Visibility.Collapsed;
                AddElement_Button.Visibility = Visibility.Collapsed;
            }
            // The lock state is applied first and the version rules second, so
            // VersionControlEnable can only narrow what CheckLibraryLocked enabled.
            CheckLibraryLocked();
            VersionControlEnable();
        }

        /// <summary>
        /// Clears all the fields in the UseCase settings.
        /// </summary>
        public void ClearUsecaseView()
        {
            UseCaseName_TextBox.Text = string.Empty;
            UCErrorLibrary.ErrorMessage.Text = string.Empty;
            UseCaseInfoConfig_ComboBox.SelectedIndex=0;
            UseCaseDescription_TextBox.Text = string.Empty;
            UseCase_properties_input_Checkbox.IsChecked = false;
            UseCase_properties_output_Checkbox.IsChecked = false;
            UseCase_properties_logic_Checkbox.IsChecked = false;
            UseCaseName_WarningStripe.Visibility = Visibility.Hidden;
            // A cleared page starts at version "001.000.000", with the info entry at index 0, "-".
            UseCaseVersion_VersionInputControl.Major.Text = "001";
            UseCaseVersion_VersionInputControl.Minor.Text = "000";
            UseCaseVersion_VersionInputControl.Build.Text = "000";
            CheckLibraryLocked();
        }

        public void VersionControlEnable()
        {
            // Auto versioning or a locked library freezes all three parts. Otherwise an edit can
            // change only Build and a new use case only Major and Minor, and a flag with neither
            // word, such as "AddToLib", disables all three.
            if (LibraryManagementWindow.AutoVersion || LibraryManagementWindow.LibraryLocked)
            {
                UseCaseVersion_VersionInputControl.Major.IsEnabled = false;
                UseCaseVersion_VersionInputControl.Minor.IsEnabled = false;
                UseCaseVersion_VersionInputControl.Build.IsEnabled = false;
                return;
            }
            UseCaseVersion_VersionInputControl.Build.IsEnabled = UseCaseFlag.Contains("edit");
            UseCaseVersion_VersionInputControl.Major.IsEnabled = UseCaseFlag.Contains("new");
            UseCaseVersion_VersionInputControl.Minor.IsEnabled = UseCaseFlag.Contains("new"); 
        }
        /// <summary>
        /// Delete Current UseCase.
        /// </summary>
        internal static bool DeleteCurrentUsecase()
        {
            // The stored use case tells its kind; it cannot be read without the library.
            Usecase Usecase = LibraryManagerDA.GetAllUsecasesByUsecaseId(LibraryManagementWindow.UsecaseId);
            // When no stored use case has that id, an error message is shown and false tells
            // OpenForDialog to leave the list alone.
            if (Usecase == null)
            {
                MessageBox.Show(Localization.UCErrorLibrary_UsecaseDeleteErrorMessage, Localization.Caption);
                return false;
            }

            // The stored DeviceType chooses which pair of type tables is cleared; in both branches
            // the rows for this use case id go before the use case row itself.
            if (Usecase.DeviceType == 1 || Usecase.DeviceType == 4)
            {
                LibraryManagerDA.DeleteSSTypeTable1(Usecase.UsecaseId);
                LibraryManagerDA.DeleteSSTypeTable4(Usecase.UsecaseId);
                LibraryManagerDA.DeleteUsecase(Usecase.UsecaseId);
            }

            else
            {
                    LibraryManagerDA.DeleteSSEType2forusecase(Usecase.UsecaseId);
                    LibraryManagerDA.DeleteSSEType3forUsecase(Usecase.UsecaseId);
                    LibraryManagerDA.DeleteUsecase(Usecase.UsecaseId);
            }

            return true;
        }

        private void CheckLibraryLocked()
        {
            // Every editable field and the OK button follow the lock; unlocking re-enables all
            // three version parts, which VersionControlEnable may then narrow.
            UseCaseName_TextBox.IsEnabled = !LibraryManagementWindow.LibraryLocked;
            UseCaseInfoConfig_ComboBox.IsEnabled = !LibraryManagementWindow.LibraryLocked;
            UseCaseDescription_TextBox.IsEnabled = !LibraryManagementWindow.LibraryLocked;
            UseCase_properties_input_Checkbox.IsEnabled = !LibraryManagementWindow.LibraryLocked;
            UseCase_properties_output_Checkbox.IsEnabled = !LibraryManagementWindow.LibraryLocked;
            UseCase_properties_logic_Checkbox.IsEnabled = !LibraryManagementWindow.LibraryLocked;
            LibraryOK_Button.IsEnabled = !LibraryManagementWindow.LibraryLocked;
            UseCaseVersion_VersionInputControl.Major.IsEnabled = !LibraryManagementWindow.LibraryLocked;
            UseCaseVersion_VersionInputControl.Minor.IsEnabled = !LibraryManagementWindow.LibraryLocked;
            UseCaseVersion_VersionInputControl.Build.IsEnabled = !LibraryManagementWindow.LibraryLocked;
        }
        /// <summary>
        /// Update version of a use case if any script related to that changes
        /// </summary>
        public static void UpdateVersion(Usecase uc)
        {
            // A null use case changes nothing.
            if (uc == null)
                return;
            // check if uc is already updated in database
            if (LibraryManagementWindow.editedeUCcol.Contains(LibraryManagementWindow.LibID + "UC" + uc.UsecaseId))
                return;
            // Example: "001.000.004" parses to build 4, becomes 5 and is written as "001.000.005",
            // since "0##" pads to three digits. A build of 998 becomes "999" through the plain
            // branch, and at 999 it stays 999.
            string[] version = uc.Version.Split('.');
            int buildno = int.Parse(version[2], CultureInfo.InvariantCulture);
            if (buildno != 999)
                buildno++; // incremented until 999
            uc.Version = string.Format(CultureInfo.InvariantCulture,"{0}.{1}.{2}", version[0], version[1], buildno < 999 ? buildno.ToString("0##",CultureInfo.InvariantCulture) : buildno.ToString(CultureInfo.InvariantCulture));
            // Only the version is written to storage; the key is then recorded, so this use case
            // is bumped at most once while editedeUCcol holds it.
            LibraryManagerDA.UpdateUCVersion(uc.UsecaseId, uc.Version);
            AddEditedUCol(uc.UsecaseId);
        }

        private void UseCaseName_TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The IsFocused test keeps text set from code, as in LoadCurrentUsecase, from showing
            // the message; typing triggers it when the length reaches exactly MaxLength.
            if (UseCaseName_TextBox.Text.Length == UseCaseName_TextBox.MaxLength && UseCaseName_TextBox.IsFocused == true)
            {
                System.Windows.MessageBox.Show(Localization.Name_MaxLength_InfoMsg, Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Shared handler for other text boxes; it uses >= rather than an exact length, so text
            // at or past the limit shows the message.
            TextBox txtbx = sender as TextBox;
            if (txtbx != null)
            {
                if (txtbx.Text.Length >= txtbx.MaxLength && txtbx.IsFocused == true)
                {
                    System.Windows.MessageBox.Show(Localization.Name_MaxLength_InfoMsg, Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
           
        }

        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens the help file for the current UI culture from the application folder, at the
            // use-case properties topic.
            string AppPath = LibraryManagerHelper.GetAppPath();
            string strHelpFileName = SCTcommon.GetHelpFileNameOfUICulture();
            System.Windows.Forms.Help.ShowHelp(null, AppPath + "\\" + strHelpFileName, System.Windows.Forms.HelpNavigator.Topic, "files/UseCaseProperties.htm");
        }


        /// <summary>
        /// The key joins LibID, "UC" and the id; for example, a LibID of 3 and use case 12 give
        /// "3UC12". The Contains check keeps each key in the collection once.
        /// </summary>
        public static void AddEditedUCol(int UCID)
        {
            string id = LibraryManagementWindow.LibID + "UC" + UCID;
            if (!LibraryManagementWindow.editedeUCcol.Contains(id))
                LibraryManagementWindow.editedeUCcol.Add(id);
        }
    }
}
