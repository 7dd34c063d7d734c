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
        /// Only a layout root: no drop handling and no image saving.
        /// </summary>
        public SubsystemArrowSmall()
        {
            InitializeComponent();
        }
    }
}
