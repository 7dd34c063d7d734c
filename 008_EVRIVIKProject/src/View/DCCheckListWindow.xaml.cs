/*
 * Code-behind for a check-list user control whose constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// Interaction logic for DCCheckListWindow.xaml
    /// </summary>
    public partial class DCCheckListWindow : UserControl
    {
        public DCCheckListWindow()
        {
            InitializeComponent();
        }
    }
}
