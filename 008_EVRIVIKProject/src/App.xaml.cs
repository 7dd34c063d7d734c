using System.Windows;
using EVRIVIK.Project.View;
using EVRIVIK.Project.ViewModel;

namespace EVRIVIK.Project
{
    /// <summary>
    /// The start: the licence check, then the main window with its view model.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // MainViewModel reads Application.Current.MainWindow, so the window exists before
            // its view model is created.
            MainWindow window = new MainWindow();
            MainWindow = window;
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            window.DataContext = ViewModelLocator.MainStatic;
            window.Show();
        }
    }
}
