/*
 * Code-behind for a subsystem block view whose DataContext is an SSBlockViewModel. Devices dragged
 * in the "MyFormat1" data format can land in two places. On the block's target button they replace
 * the subsystem or add an element to channel 1. On per-channel buttons the Tag picks the channel
 * and the allow/alert rectangles that highlight the drop. Enter handlers set the drag effect and
 * highlights, leave handlers clear them, and drop handlers pass the device to the view model. On
 * load the block gives the view model a callback that saves a JPEG image of the control.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;

using EVRIVIK.Model;
using EVRIVIK.Project.ViewModel;
using EVRIVIK.Library.Model;
using EVRIVIK.Project.Common;
using System.Windows.Interactivity;
using EVRIVIK.Controller;
using System.Globalization;
using EVRIVIK.Utilities;


namespace EVRIVIK.Project.View
{
    public partial class SubsystemBlock : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Callback given to the view model in UserControl_Loaded; its argument is ignored and it
        /// just runs saveSSImage.
        /// </summary>
        private Action<object> saveImgAct;

        /// <summary>
        /// Matches the signature of SaveControlImae.SaveImageOfControl so that method can be run
        /// through Dispatcher.Invoke with its three arguments.
        /// </summary>
        private delegate bool TwoArgDelegate(Control control, string filePath, int doubleChannel = 0);

        public SubsystemBlock()
        {
            InitializeComponent();

            /*save the image on the sub system*/
            saveImgAct = (param) =>
            {
                saveSSImage();
            };
        }

        /// <summary>
        /// Static, so this flag is shared by every SubsystemBlock; SStarget_Button_Drop sets it
        /// when an IsSubsystem 3 device is dropped, and this class never clears it.
        /// </summary>
        internal static bool isSSEDraggedFromLib = false;
        internal static bool isSSDraggedFromLib = false;

        #region Drag Drop related
        /// <summary>
        /// Drop on the block's target button. A device with IsSubsystem 1 or 2 goes to
        /// UpdateSubsystem. A device with IsSubsystem 3 is added to channel 1 only when the
        /// subsystem is not FromLib. While the subsystem is not yet defined it goes through
        /// UpdateSSAddElement; once defined it goes through AddElement, and only with IsoModeType
        /// 3. In any other case the drop does nothing.
        /// </summary>
        private void SStarget_Button_Drop(object sender, System.Windows.DragEventArgs e)
        {
            #region NewCode
            if (e.Data.GetDataPresent("MyFormat1"))
            {
                Device device;
                device = (Device)e.Data.GetData("MyFormat1");
                if (device != null)
                {
                    SSBlockViewModel viewModel = (SSBlockViewModel)this.DataContext;
                    LibraryManagerHelper.GetSubsystemType(device.categoryname);
                    if (device.IsSubsystem == 1 || device.IsSubsystem == 2)
                    {
                        viewModel.UpdateSubsystem(device, false, true);
                    }
                    else if (device.IsSubsystem == 3 && !viewModel.Subsystem.FromLib)
                    {
                        // Set before the view model calls below, and whether or not an element
                        // actually gets added.
                        isSSEDraggedFromLib = true;
                        if (!viewModel.Subsystem.IsDefined)
                        {
                            viewModel.UpdateSSAddElement(new DiagSlotButtonData() { CurrentDevice = device, ArrowVM = null }, 1);
                        }
                        else
                        {
                            if (viewModel.Subsystem.IsoModeType == 3)
                            {
                                viewModel.AddElement(new DiagSlotButtonData() { CurrentDevice = device, ArrowVM = null }, 1);
                            }
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Decides the drag effect for the target button; Copy marks the drop as allowed, None
        /// refuses it, and every path sets one of the two.
        /// </summary>
        private void OnDragEnter_TargetButton(object sender, System.Windows.DragEventArgs e)
        {
            //just in case someone tries to connect the function
            if (!(sender is Button)) return;

            #region NewCode
            if (e.Data.GetDataPresent("MyFormat1"))
            {
                Device device;
                device = (Device)e.Data.GetData("MyFormat1");
                if (device != null)
                {
                    SSBlockViewModel viewModel = (SSBlockViewModel)this.DataContext;
                    LibraryManagerHelper.GetSubsystemType(device.categoryname);
                    // An IsSubsystem 1 or 2 device is allowed when the block has no subsystem type
                    // yet, or when one of the device's use cases fits that type.
                    if ((viewModel.SubsystemType == Utilities.SubsystemTypes.None
                       || IsTypeFoundInDeviceUsecase(device, viewModel.SubsystemType))
                       && (device.IsSubsystem == 1 || device.IsSubsystem == 2))
                    {
                        e.Effects = DragDropEffects.Copy;
                    }
                    else if (device.IsSubsystem == 3 && !viewModel.Subsystem.FromLib)
                    {
                        // These branches mirror the IsSubsystem 3 conditions in
                        // SStarget_Button_Drop, so Copy is shown just where that drop will add an
                        // element.
                        if (!viewModel.Subsystem.IsDefined)
                            e.Effects = DragDropEffects.Copy;
                        else if (viewModel.Subsystem.IsoModeType == 3)
                            e.Effects = DragDropEffects.Copy;
                        else
                            e.Effects = DragDropEffects.None;
                    }
                    else
                        e.Effects = DragDropEffects.None;
                }
                else
                    e.Effects = DragDropEffects.None;
            }
            else
                e.Effects = DragDropEffects.None;
            #endregion
        }

        /// <summary>
        /// Returns true if the device has at least one use case for the current project standard
        /// whose function flag matches ssType. Logic checks LogicFunction, Input and Sensor check
        /// InputFunction, and Output and Actuator check OutputFunction. Any other type, or a null
        /// or empty use case list, gives false.
        /// </summary>
        private bool IsTypeFoundInDeviceUsecase(Device device, Utilities.SubsystemTypes ssType)
        {
            // Multi use cases are requested only under IEC62061. ISO13849_1 and any other standard
            // query with false.
            bool isMulti = false;
            
            if (ProjectController.GetInstance.CurrentProject.ProjectStandard.Equals(Utilities.Standard.ISO13849_1))
                isMulti = false;
            else if (ProjectController.GetInstance.CurrentProject.ProjectStandard.Equals(Utilities.Standard.IEC62061))
                isMulti = true;

            // DeviceId is formatted with the invariant culture so the query key does not depend on
            // the user's locale.
            ObservableCollection<Usecase> deviceUsecaseCollection = LibraryManagerDA.GetUsecasesByDeviceIdandProjstandard(device.DeviceId.ToString(CultureInfo.InvariantCulture),
                                                                                                            isMulti,
                                                                                                            device.IsSubsystem,
                                                                                                            null);
            if (deviceUsecaseCollection != null && deviceUsecaseCollection.Count > 0)
            {
                IEnumerable<Usecase> tempUsecases = null;
                switch (ssType)
                {
                    case Utilities.SubsystemTypes.Logic:
                        tempUsecases = deviceUsecaseCollection.Where(usecase => usecase.LogicFunction);
                        break;
                    case Utilities.SubsystemTypes.Input:
                    case Utilities.SubsystemTypes.Sensor:
                        tempUsecases = deviceUsecaseCollection.Where(usecase => usecase.InputFunction);
                        break;
                    case Utilities.SubsystemTypes.Output:
                    case Utilities.SubsystemTypes.Actuator:
                        tempUsecases = deviceUsecaseCollection.Where(usecase => usecase.OutputFunction);
                        break;
                }
                bool isFound = false;
                if (tempUsecases != null)
                {
                    // The loop only tests whether the lazy filter yields anything; it stops at the
                    // first match without enumerating the rest.
                    foreach (Usecase usecase in tempUsecases)
                    {
                        isFound = true;
                        break;
                    }
                }
                return isFound;
            }
            return false;
        }

        /// <summary>
        /// Refuses the drop once the pointer leaves the button.
        /// </summary>
        private void OnDragLeave_TargetButton(object sender, System.Windows.DragEventArgs e)
        {
            //just in case someone tries to connect the function
            if (!(sender is Button)) return;

            e.Effects = DragDropEffects.None;
        }

        /// <summary>
        /// Drop on a channel button; the button's Tag chooses the channel and its highlight
        /// rectangles. Tag 2 uses the second channel's two-channel rectangles. Tag 21 is mapped to
        /// channel 1 with the first two-channel rectangles. Any other number is passed on unchanged
        /// with the one-channel rectangles. Tag 21 lets the first two-channel slot be told apart
        /// from the one-channel slot while both add to channel 1.
        /// </summary>
        private void Chtarget_Button_Drop(object sender, System.Windows.DragEventArgs e)
        {
            // A sender that is not a Button makes this throw; a null Tag converts to 0 and falls
            // to the default case.
            int tagValue = Convert.ToInt32((sender as Button).Tag, CultureInfo.InvariantCulture);
            Rectangle allowRect, alertRect;
            switch (tagValue)
            {
                case 2:
                {
                    allowRect = TwoChannel2AllowRect;
                    alertRect = TwoChannel2AlertRect;
                    break;
                }
                case 21:
                {
                    tagValue = 1;
                    allowRect = TwoChannel1AllowRect;
                    alertRect = TwoChannel1AlertRect;
                    break;
                }
                default:
                {
                    allowRect = OneChannelAllowRect;
                    alertRect = OneChannelAlertRect;
                    break;
                }
            }

            #region NewCode
            if (e.Data.GetDataPresent("MyFormat1"))
            {
                Device device;
                device = (Device)e.Data.GetData("MyFormat1");
                // Only IsSubsystem 3 devices are added; any other device is ignored, but the
                // highlights below are still cleared.
                if (device != null && device.IsSubsystem == 3)
                {
                    SSBlockViewModel viewModel = (SSBlockViewModel)this.DataContext;

                    viewModel.AddElement(new DiagSlotButtonData() { CurrentDevice = device, ArrowVM = null }, tagValue);
                }
            }

            // Cleared after every drop, whether or not a device was added, so a highlight shown by
            // OnChDragEnter_TargetButton does not stay on screen.
            allowRect.Visibility = Visibility.Hidden;
            alertRect.Visibility = Visibility.Hidden;
            #endregion
        }

        /// <summary>
        /// Sets the effect and highlight for a channel button using the same Tag mapping as
        /// Chtarget_Button_Drop. An IsSubsystem 3 device shows the allow rectangle and any other
        /// device in this format shows the alert rectangle. Data in other formats shows neither.
        /// </summary>
        private void OnChDragEnter_TargetButton(object sender, System.Windows.DragEventArgs e)
        {
            int tagValue;
            tagValue = Convert.ToInt32((sender as Button).Tag, CultureInfo.InvariantCulture);
            Rectangle allowRect, alertRect;
            switch (tagValue)
            {
                case 2:
                {
                    allowRect = TwoChannel2AllowRect;
                    alertRect = TwoChannel2AlertRect;
                    break;
                }
                case 21:
                {
                    tagValue = 1;
                    allowRect = TwoChannel1AllowRect;
                    alertRect = TwoChannel1AlertRect;
                    break;
                }
                default:
                {
                    allowRect = OneChannelAllowRect;
                    alertRect = OneChannelAlertRect;
                    break;
                }
            }

            #region NewCode
            if (e.Data.GetDataPresent("MyFormat1"))
            {
                Device device;
                device = (Device)e.Data.GetData("MyFormat1");
                if (device != null && device.IsSubsystem == 3)
                {
                    e.Effects = DragDropEffects.Copy;
                    allowRect.Visibility = Visibility.Visible;
                    alertRect.Visibility = Visibility.Hidden;
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                    allowRect.Visibility = Visibility.Hidden;
                    alertRect.Visibility = Visibility.Visible;
                }
            }
            else
            {
                e.Effects = DragDropEffects.None;
                allowRect.Visibility = Visibility.Hidden;
                alertRect.Visibility = Visibility.Hidden;
            }
            #endregion
        }

        /// <summary>
        /// Refuses the drop and hides both rectangles of the channel the pointer left; tag 21 needs
        /// no remapping here because only the rectangles are used.
        /// </summary>
        private void OnChDragLeave_TargetButton(object sender, System.Windows.DragEventArgs e)
        {
            int tagValue = Convert.ToInt32((sender as Button).Tag, CultureInfo.InvariantCulture);
            Rectangle allowRect, alertRect;
            switch (tagValue)
            {
                case 2:
                {
                    allowRect = TwoChannel2AllowRect;
                    alertRect = TwoChannel2AlertRect;
                    break;
                }
                case 21:
                {
                    allowRect = TwoChannel1AllowRect;
                    alertRect = TwoChannel1AlertRect;
                    break;
                }
                default:
                {
                    allowRect = OneChannelAllowRect;
                    alertRect = OneChannelAlertRect;
                    break;
                }
            }

            e.Effects = DragDropEffects.None;
            allowRect.Visibility = Visibility.Hidden;
            alertRect.Visibility = Visibility.Hidden;
        }
        #endregion


        /// <summary>
        /// Saves an image of the control only when the view model is a DummyBlock, to a file under
        /// the application path named after the subsystem ID.
        /// </summary>
        private void saveSSImage()
        {
            ExtensionMethods.Refresh(this);
            SSBlockViewModel viewModel = this.DataContext as SSBlockViewModel;
            string url = SCTcommon.GetApplicationPath() + "\\Report\\Images\\" + ConvertIDToString(viewModel.Subsystem.ID) + ".jpg";

            if (viewModel.DummyBlock)
            {
                // Starts at 0. It becomes 1 when the right two-channel rectangle or the
                // one-channel rectangle is visible. It becomes 2, overriding both, when the
                // subsystem has exactly one channel holding no elements.
                int doubleChannel = 0;
                if (TwoChannels_Rectangle_right.Visibility == Visibility.Visible || OneChannel_Rectangle.Visibility == Visibility.Visible)
                {
                    doubleChannel = 1;
                }
                if (viewModel != null && viewModel.Subsystem.Channels.Count == 1
                    && viewModel.Subsystem.Channels[0].Elements.Count == 0)
                {
                    doubleChannel = 2;
                }
                // Dispatcher.Invoke runs the save synchronously on the control's thread, passing
                // UserControl, the target path and the channel flag.
                Dispatcher.Invoke(new TwoArgDelegate(SaveControlImae.SaveImageOfControl), UserControl, url, doubleChannel);
            }
        }

        private string ConvertIDToString(ItemID id)
        {
            return id.SFID.ToString(CultureInfo.InvariantCulture) + "." + id.SSID.ToString(CultureInfo.InvariantCulture) + "."
                + id.CHID.ToString(CultureInfo.InvariantCulture) + "." + id.SSEID.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The header's context button opens the block's context menu. A menu opened in code gets
        /// neither its place nor its data from a right click, so both are set here.
        /// </summary>
        private void SScontext_Button_Click(object sender, RoutedEventArgs e)
        {
            BlockContextMenu.PlacementTarget = SScontext_Button;
            BlockContextMenu.DataContext = this.DataContext;
            BlockContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Hands the image-save callback to the view model once the control has loaded. A null
        /// DataContext leaves it unset, and a DataContext of another type makes the cast throw.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SSBlockViewModel viewModel = (SSBlockViewModel)this.DataContext;
            if (viewModel != null)
            {
                viewModel.Callback = saveImgAct;
            }
        }
    }
}
