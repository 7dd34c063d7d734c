/*
 * User control that takes subsystems dragged in from the library. While a drag is over it, one of
 * two rectangles shows whether the data would be accepted, and on drop it hands the Device to the
 * SSArrowViewModel. Data is accepted only when it is a Library.Model.Device under the "MyFormat1"
 * format with IsSubsystem 1 or 2. When the SaveArrowImage message arrives, it renders itself to
 * arrow.jpg in the Report folder under the application path.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EVRIVIK.Project.ViewModel;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// Interaction logic for SubSystemArrow.xaml
    /// </summary>
    public partial class SubsystemArrow : UserControl
    {
        public SubsystemArrow()
        {
            InitializeComponent();
            InitializeComponent();

            // Each instance registers in its constructor, and the message parameter is ignored.
            Notifier.Instance.Register(param =>
            {
                saveSSImage();
            }, EVRIVIKMessages.SaveArrowImage,false);
        }

      
        private void OnDragEnter_TargetButton(object sender, DragEventArgs e)
        {
            // Enter and leave react only when a Button raises them.
            if (!(sender is Button))
                return;
      
            if (e.Data.GetDataPresent("MyFormat1"))
            {
                Library.Model.Device item = (Library.Model.Device)e.Data.GetData("MyFormat1");
                // For example, a Device with IsSubsystem 3 falls to the else branch: the drop
                // effect is None and the alert rectangle shows.
                if (item != null && ((item.IsSubsystem == 1) || (item.IsSubsystem == 2)))
                {
                    e.Effects = DragDropEffects.Copy;

                    CompatibilityAllow_Rectangle.Visibility = Visibility.Visible;
                    CompatibilityAlert_Rectangle.Visibility = Visibility.Hidden;
                }
                else
                {
                    e.Effects = DragDropEffects.None;


                    CompatibilityAllow_Rectangle.Visibility = Visibility.Hidden;
                    CompatibilityAlert_Rectangle.Visibility = Visibility.Visible;
                }
            }
            else
            {
                e.Effects = DragDropEffects.None;

                CompatibilityAllow_Rectangle.Visibility = Visibility.Hidden;
                CompatibilityAlert_Rectangle.Visibility = Visibility.Visible;
            }
        }

        private void OnDragLeave_TargetButton(object sender, DragEventArgs e)
        {
            if (!(sender is Button))
                return;

            e.Effects = DragDropEffects.None;

            // Both rectangles are hidden so that no indicator stays visible after the pointer
            // leaves.
            CompatibilityAlert_Rectangle.Visibility = Visibility.Hidden;
            CompatibilityAllow_Rectangle.Visibility = Visibility.Hidden;
        }

        private void OnDrop_TargetButton(object sender, DragEventArgs e)
        {
            // The drop handler does not check the sender type, and it applies the same acceptance
            // test as drag enter.
            if (e.Data.GetDataPresent("MyFormat1"))
            {
                Library.Model.Device item = (Library.Model.Device)e.Data.GetData("MyFormat1");
                if (item != null && ((item.IsSubsystem == 1) || (item.IsSubsystem == 2)))
                {
                    // The static flag on SubsystemBlock is set before AddSubsystem runs, so it is
                    // already set while the subsystem is being added.
                    SubsystemBlock.isSSDraggedFromLib = true;
                    ((SSArrowViewModel)this.DataContext).AddSubsystem(item);
                }
            }
            // The rectangles are hidden whether or not the drop was accepted.
            CompatibilityAlert_Rectangle.Visibility = Visibility.Hidden;
            CompatibilityAllow_Rectangle.Visibility = Visibility.Hidden;
        }

        private void saveSSImage()
        {
            string strUserControlpath = EVRIVIK.Utilities.SCTcommon.GetApplicationPath() + @"\Report\" + "arrow.jpg";
            // Dispatcher.Invoke runs the capture on the thread that owns this control, as WPF
            // elements require, and waits for it to finish.
            this.Dispatcher.Invoke(new TwoArgDelegate(SaveControlImae.SaveImageOfControl), new object[] { UserControl, strUserControlpath, 0 });
           
        }

        /// <summary>
        /// Matches the signature of SaveImageOfControl so it can be called through
        /// Dispatcher.Invoke with an object array. The default value does not apply there, which is
        /// why the caller passes 0 explicitly.
        /// </summary>
        private delegate bool TwoArgDelegate(Control control, string filePath, int widthToBeReduced = 0);
    }
}
