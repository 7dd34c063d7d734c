/*
 * Code-behind for the report-generation step. It warns when a text box reaches its maximum length,
 * passes language and format combo box changes to the Step4ViewModel commands, and opens the help
 * topic for generating the report. The combo handlers find the view model through DataContext and
 * do nothing if it is not a Step4ViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using EVRIVIK.Utilities;
using System.Windows.Resources;
using EVRIVIK.Project.Common;
using System.Windows.Interop;
using EVRIVIK.Project.ViewModel;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// Interaction logic for Step4
    /// </summary>
    public partial class Step4Window : UserControl
    {
        public Step4Window()
        {
            InitializeComponent();

        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox box = sender as TextBox;
            if (box != null)
            {
                // IsFocused limits the warning to the box the user is editing, so text filled in
                // while the box is unfocused raises no message. With MaxLength 50, typing the 50th
                // character shows the message, and so does any later edit that leaves the length
                // at 50.
                if (box.Text.Length == box.MaxLength && box.IsFocused)
                    MessageBox.Show(Localization.Name_MaxLength_InfoMsg, Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// The combos' SelectionChanged reaches the view model's selection commands; only the
        /// language command sets the report culture.
        /// </summary>
        private void Language_ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Step4ViewModel vm = DataContext as Step4ViewModel;
            if (vm != null)
                vm.LanguageSelectionChangedCommand.Execute(Language_ComboBox.SelectedIndex);
        }

        private void Format_ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Step4ViewModel vm = DataContext as Step4ViewModel;
            if (vm != null)
                vm.FormatSelectionChangedCommand.Execute(null);
        }

      
        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string appFloder = EVRIVIK.Project.Common.LibraryManagerHelper.GetAppPath();

            string helpfilename = SCTcommon.GetHelpFileNameOfUICulture();
            string helpFile = appFloder + @"\" + helpfilename;
            // Same path building as the other help handlers; only the topic differs.
            System.Windows.Forms.Help.ShowHelp(null, helpFile, System.Windows.Forms.HelpNavigator.Topic, "files/Step4GenerateReport.htm");
        }
    }
}
