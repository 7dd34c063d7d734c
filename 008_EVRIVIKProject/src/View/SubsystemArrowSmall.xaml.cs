using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EVRIVIK.Project.ViewModel;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// Interaction logic for SubsystemArrowSmall.xaml
    /// </summary>
    public partial class SubsystemArrowSmall : UserControl
    {
        /// <summary>
        /// The slot between two elements of a channel: its menu adds or pastes an element there, and
        /// a library element dropped on it is added there. It saves no image.
        /// </summary>
        public SubsystemArrowSmall()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only a library Device under "MyFormat1" that is an element (IsSubsystem 3) is added.
        /// </summary>
        private void OnDrop_TargetButton(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("MyFormat1"))
            {
                Library.Model.Device device = (Library.Model.Device)e.Data.GetData("MyFormat1");
                if (device != null && device.IsSubsystem == (int)EVRIVIK.Utilities.DeviceTypeSubSystem.Element)
                {
                    ((DSBViewModel)this.DataContext).AddElement(device);
                }
            }
        }
    }
}
