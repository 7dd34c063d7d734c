using System.Windows;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// Window shown while the report's logic diagrams are drawn; its DataContext is a ReportImage.
    /// </summary>
    public partial class ReportImageControl : Window
    {
        public ReportImageControl()
        {
            InitializeComponent();
        }
    }
}
