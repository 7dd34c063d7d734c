using System.Windows;
using System.Windows.Input;
using System.IO;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.ViewModel;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// Interaction logic for subsystemproperties.xaml
    /// </summary>
    public partial class SubsystemProperties : Window
    {
        #region Constructor
        public SubsystemProperties()
        {
            InitializeComponent();
            // The view model set as DataContext closes the window when it is saved or cancelled.
            DataContextChanged += (s, e) =>
            {
                SSPropertiesViewModel vm = e.NewValue as SSPropertiesViewModel;
                if (vm != null)
                {
                    vm.Closed += (o, a) => Close();
                }
            };
        }
        #endregion

        #region Private Help Functions
        /// <summary>
        /// Bound to ApplicationCommands.Help in the XAML, so F1 anywhere in this window lands here.
        /// </summary>
        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Help File Processing...
            string strPath = LibraryManagerHelper.GetAppPath();
            string file = Utilities.SCTcommon.GetHelpFileNameOfUICulture();

            // Opens the UI-culture help file in the application folder at the adding-components
            // topic.
            System.Windows.Forms.Help.ShowHelp(null, strPath + "\\" + file, System.Windows.Forms.HelpNavigator.Topic, "files/AddingComponentsToProjectArea.htm");
        }

        #endregion
    }
}
