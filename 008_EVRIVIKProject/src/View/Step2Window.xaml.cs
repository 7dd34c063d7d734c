/*
 * Code-behind for a WPF user control that filters text entry and passes some actions on. Text
 * input is refused unless it is all digits, space keys are swallowed, and a focused box reaching
 * its MaxLength shows an information message. Leaving the name box runs the view model's
 * UpdateNotifications command, and the help command opens a topic in the culture-specific help
 * file.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Resources;
using Microsoft.Expression.Shapes;
using EVRIVIK.Project.Common;
using EVRIVIK.Model;


using EVRIVIK.Utilities;

namespace EVRIVIK.Project.View
{
	/// <summary>
	/// Interaction logic for Step2Window.xaml
	/// </summary>
	public partial class Step2Window : UserControl
	{
		public Step2Window()
		{
			this.InitializeComponent();
		}

		private void CCF_TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			bool result = true;
			string text = e.Text;

			for (int i = 0, characterCount = text.Length; i < characterCount; i++)
			{
				char c = text[i];
				// The result stays true only while every character is a digit, so for "4a" the 'a'
				// blocks the whole input, while empty input blocks nothing.
				result &= char.IsDigit(c);
			}

			e.Handled = !result;
		}

		private void OnPreview_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Space)
			{
				// Marking the key handled keeps the space out of the control.
				e.Handled = true;
			}
		}

		private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			TextBox tb = sender as TextBox;
			// The focus check means text set while the box is unfocused shows no message.
			if (null != tb && tb.Text.Length >= tb.MaxLength && tb.IsFocused == true)
			{
				MessageBox.Show(Localization.Name_MaxLength_InfoMsg, Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Information);
			}
		}

		/// <summary>
		/// Leaving the name field renames the function's notifications to the new name.
		/// </summary>
		private void FunctionName_TextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			EVRIVIK.Project.ViewModel.Step2ViewModel vm = this.DataContext as EVRIVIK.Project.ViewModel.Step2ViewModel;
			// Without a Step2ViewModel as DataContext nothing is updated.
			if (vm != null)
			{
				vm.UpdateNotifications.Execute(null);
			}
		}

		private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			string projectPath = EVRIVIK.Project.Common.LibraryManagerHelper.GetAppPath();
			string helpFile = SCTcommon.GetHelpFileNameOfUICulture();
			// The help file is found in the application folder, joined with a backslash.
			System.Windows.Forms.Help.ShowHelp(null, projectPath + "\\" + helpFile,
											   System.Windows.Forms.HelpNavigator.Topic, "files/Step2DefineSafetyFunctions.htm");
		}
	}
}
