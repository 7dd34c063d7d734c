/*
 * Gives drag-and-drop feedback and handling for a subsystem element button that receives Device
 * objects under the "MyFormat1" data format. On drag enter it accepts only element-type devices
 * whose view model's current subsystem is not FromLib, sets a static flag on SubsystemBlock, and
 * shows either the allow or the alert rectangle. Drag leave and drop both hide the two rectangles,
 * and drop hands element-type devices to the SSEBlockViewModel in DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using EVRIVIK.Project.ViewModel;
using EVRIVIK.Library.Model;

namespace EVRIVIK.Project.View
{
    public partial class SubsystemElementBlock : UserControl
    {
        public SubsystemElementBlock()
        {
            InitializeComponent();
        }

        #region Drag And Drop functions
        /// <summary>
        /// DataContext must be an SSEBlockViewModel, or the cast further down throws.
        /// </summary>
        private void OnDragEnter_ElementButton(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("MyFormat1"))
            {
                Device device = (Device)e.Data.GetData("MyFormat1");
                // IsSubsystem is stored as an int, so the enum value is cast before comparing.
                if (device != null && device.IsSubsystem == (int)EVRIVIK.Utilities.DeviceTypeSubSystem.Element)
                {
                    if (!((SSEBlockViewModel)this.DataContext).CurrentSubSystem.FromLib)
                    {
                        // This static field on SubsystemBlock is shared state; it is set here but
                        // never reset in this file.
                        SubsystemBlock.isSSEDraggedFromLib = true;
                        e.Effects = DragDropEffects.Copy;
                        CompatibilityAllow_Rectangle.Visibility = Visibility.Visible;
                        CompatibilityAlert_Rectangle.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        // A FromLib subsystem refuses the element, so no drop cursor is shown and
                        // the alert rectangle appears.
                        e.Effects = DragDropEffects.None;
                        CompatibilityAllow_Rectangle.Visibility = Visibility.Hidden;
                        CompatibilityAlert_Rectangle.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    e.Effects = DragDropEffects.Copy;
                    CompatibilityAllow_Rectangle.Visibility = Visibility.Hidden;
                    CompatibilityAlert_Rectangle.Visibility = Visibility.Visible;
                }
            }
            else
            {
                e.Effects = DragDropEffects.Copy;
                CompatibilityAllow_Rectangle.Visibility = Visibility.Hidden;
                CompatibilityAlert_Rectangle.Visibility = Visibility.Visible;
            }
        }

        private void OnDragLeave_ElementButton(object sender, DragEventArgs e)
        {
            // Both rectangles are hidden so that no feedback is left behind after the pointer
            // leaves.
            e.Effects = DragDropEffects.None;
            CompatibilityAllow_Rectangle.Visibility = Visibility.Hidden;
            CompatibilityAlert_Rectangle.Visibility = Visibility.Hidden;
        }

        private void OnDrop_ElementButton(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("MyFormat1"))
            {
                Device device = (Device)e.Data.GetData("MyFormat1");

                if (device != null)
                {
                    // Only element-type devices reach UpdateSSElement, which is called with false
                    // as its second argument; other payloads are ignored.
                    if (device.IsSubsystem == (int)EVRIVIK.Utilities.DeviceTypeSubSystem.Element)
                        ((SSEBlockViewModel)this.DataContext).UpdateSSElement(device, false);
                }
            }

            // The rectangles are cleared whether or not the drop was accepted.
            CompatibilityAllow_Rectangle.Visibility = Visibility.Hidden;
            CompatibilityAlert_Rectangle.Visibility = Visibility.Hidden;
        }
        #endregion
    }
}
