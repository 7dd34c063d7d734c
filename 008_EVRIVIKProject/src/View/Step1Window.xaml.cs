using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EVRIVIK.Utilities;


namespace EVRIVIK.Project.View
{
    /// <summary>
    /// Interaction logic for Step1Window.xaml
    /// </summary>
    public partial class Step1Window : UserControl
    {
        #region Constructors
        public Step1Window()
        {
            // InitializeComponent must run first, because Major, Minor and Build are null until it
            // has loaded the XAML.
            InitializeComponent();
            //Add Paste datahandler
            DataObject.AddPastingHandler(Major, OnPaste);
            // Pasting does not raise PreviewTextInput, so the version boxes need this separate
            // check as well.
            DataObject.AddPastingHandler(Minor, OnPaste);
            DataObject.AddPastingHandler(Build, OnPaste);

        }
        #endregion

        #region Data Paste Event Handler
        /// <summary>
        /// Check the clipboard data before paste, and Only accepts numeral integer values
        /// </summary>
        /// <param name="sender">Control TextBox</param>
        /// <param name="e">Paste event Data</param>
        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            var text = e.SourceDataObject.GetData(DataFormats.Text) as string;
            if (string.IsNullOrEmpty(text)) return;
            // One non-numeric character cancels the whole paste; nothing is trimmed.
            if (!AreAllValidNumericChars(text))
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// Check all the string have a valid numeral integer value
        /// </summary>
        /// <param name="strIN">string to process</param>
        /// <returns>flag indicating if all the string have a valid numeral integer value</returns>
        private static bool AreAllValidNumericChars(string strIN)
        {
            foreach (char c in strIN)
            {
                if (!char.IsNumber(c)) return false;
            }
            return true;
        }
        /// <summary>
        /// Preview text input the text box
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">input event</param>
        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            bool flag = true;
            string text = e.Text;
            int length = text.Length;
            for (int i = 0; i < length; i++)
            {
                char c = text[i];
                flag &= char.IsDigit(c);
            }

            // Handled rejects the entire composition when any character is not a digit.
            e.Handled = !flag;

        }
        #endregion

        /// <summary>
        /// block pressing space button on text boxes from right panel
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void OnPreview_KeyDown(object sender, KeyEventArgs e)
        {
            // A space does not raise PreviewTextInput in a WPF TextBox, so it is blocked here
            // instead.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {

            var tb = sender as TextBox;
            // IsFocused skips text set from code, such as when a project loads. The DataGrid
            // editing boxes also route here through their EventSetter.
            if (tb != null && tb.Text.Length >= tb.MaxLength && tb.IsFocused == true)
            {
                // The message is shown only while isProjOpenedClosed is false.
                if (ViewModel.MainViewModel.isProjOpenedClosed == false)
                {
                    MessageBox.Show(Localization.Name_MaxLength_InfoMsg, Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
        }

        /// <summary>
        /// Showing the Help contents
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event</param>
        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string appInstallPath = Project.Common.LibraryManagerHelper.GetAppPath();
            string HelpPath = SCTcommon.GetHelpFileNameOfUICulture();
            System.Windows.Forms.Help.ShowHelp(null, appInstallPath + "\\" + HelpPath, System.Windows.Forms.HelpNavigator.Topic, @"files/" + "Step1DefineTheProjectProperties" + @".htm");
        }
    }
}
