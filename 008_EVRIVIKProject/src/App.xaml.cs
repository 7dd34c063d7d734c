using System.Windows;
using EVRIVIK.Project.License;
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

            // Without an activated licence the activation window decides: a running trial goes
            // on in trial mode; a cancel or an expired trial ends the program.
            Licence licence = Licence.Load();
            if (!licence.IsActivated())
            {
                ActivationModeWindow activation = new ActivationModeWindow(new LicenseActivationModeVM(licence));
                activation.ShowDialog();
                if (activation.IsApplicationClose)
                {
                    Shutdown();
                    return;
                }
            }
            ApplicationConfiguration.IsLicenceMode = licence.IsActivated();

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
