using System.Windows;
using System.Windows.Controls;
using EVRIVIK.Project.License;
using EVRIVIK.Project.ViewModel;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// Interaction logic for ActivationModeWindow.xaml
    /// </summary>
    public partial class ActivationModeWindow : Window
    {
        /// <summary>
        /// IsApplicationClose starts true: only a result through LicenseActivationModeVM.Close
        /// clears it.
        /// </summary>
        public ActivationModeWindow()
        {
            InitializeComponent();
            IsApplicationClose = true;
        }

        /// <summary>
        /// Shows the choices of vm: button1 activates in the chosen mode, button2 starts the trial.
        /// The window closes through vm.Close: IsApplicationClose becomes false only for a true
        /// result; closed any other way (cancel), it stays true.
        /// </summary>
        internal ActivationModeWindow(LicenseActivationModeVM vm)
            : this()
        {
            DataContext = vm;
            // If neither option is ever checked, vm.ActivationMode keeps whatever value vm already
            // holds.
            Option_Online.Checked += (sender, e) => vm.ActivationMode = ActivationModes.online;
            Option_Offline.Checked += (sender, e) => vm.ActivationMode = ActivationModes.offline;
            button1.Command = vm.ActivateClicked;
            button2.Command = vm.TrialBtnClicked;
            vm.Close = result =>
            {
                // A true result means the flow should continue, so the application must not close.
                IsApplicationClose = !result;
                Close();
            };
        }

        public bool IsApplicationClose { get; set; }
    }
}
