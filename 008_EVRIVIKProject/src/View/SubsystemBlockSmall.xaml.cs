/*
 * Code-behind for a smaller subsystem block view; it only loads its XAML and adds no behavior of
 * its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using EVRIVIK.Model;
using EVRIVIK.Project.ViewModel;

namespace EVRIVIK.Project.View
{
    public partial class SubsystemBlockSmall : System.Windows.Controls.UserControl
    {
        public SubsystemBlockSmall()
        {
            InitializeComponent();
        }
    }
}
