/*
 * Code-behind for a check-list user control; its constructor only loads the control's XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// Interaction logic for CCFCheckListWindow.xaml
    /// </summary>
    public partial class CCFCheckListWindow : UserControl
    {
        public CCFCheckListWindow()
        {
            InitializeComponent();
        }
    }
}
