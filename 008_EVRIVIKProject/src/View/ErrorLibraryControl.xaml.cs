using System.Windows.Controls;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// Shows the error text of a library page.
    /// </summary>
    public partial class ErrorLibraryControl : UserControl
    {
        public ErrorLibraryControl()
        {
            InitializeComponent();
        }
    }
}
