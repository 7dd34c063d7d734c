using System.Windows.Controls;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// The panel of MainWindow where the project's components are updated from library data;
    /// its DataContext is MainViewModel.UpdateOnlineVM.
    /// </summary>
    public partial class UpdateOnlineWindow : UserControl
    {
        public UpdateOnlineWindow()
        {
            InitializeComponent();
        }
    }
}
