/*
 * Guards the numeric text boxes of a WPF properties form and connects the form to its
 * SSEPropertiesViewModel data context. Pasted text must parse as a double, while typed characters
 * go through one of two preview filters: a plain one for digits and one decimal separator, or a
 * richer one that also accepts one exponent marker and a minus after it. When the control becomes
 * visible, the name box gets focus once pending dispatcher work has run. Reaching a box's
 * MaxLength while typing shows a notice. Use-case dialog messages and DC key presses go to the
 * view model, and the help command opens a topic chosen from the visible panel and the checked
 * radio button.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Markup;
using System.ComponentModel;
using EVRIVIK.Utilities;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.ViewModel;
using System.Windows.Input;
using System.Windows;
using EVRIVIK.Model;
using System.Windows.Threading;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Controls.Primitives;
using System.Globalization;
namespace EVRIVIK.Project.View
{
    public partial class SubsystemElement_properties : UserControl
    {
        public SubsystemElement_properties()
        {
            InitializeComponent();
            // Registered once here, the handler runs every time the control is shown, not only the
            // first time.
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(LoginControl_IsVisibleChanged);
            // Fourteen numeric boxes share one paste check; the name box gets none, so any text
            // can be pasted there.
            DataObject.AddPastingHandler(RDF_TextBox, new DataObjectPastingEventHandler(OnPaste));
            DataObject.AddPastingHandler(B10_TextBox, new DataObjectPastingEventHandler(OnPaste));
            DataObject.AddPastingHandler(B10d_TextBox, new DataObjectPastingEventHandler(OnPaste));
            DataObject.AddPastingHandler(MTTF_TextBox, new DataObjectPastingEventHandler(OnPaste));
            DataObject.AddPastingHandler(MTTFd_TextBox, new DataObjectPastingEventHandler(OnPaste));
            DataObject.AddPastingHandler(lambda_TextBox, new DataObjectPastingEventHandler(OnPaste));
            DataObject.AddPastingHandler(lambdaD_TextBox, new DataObjectPastingEventHandler(OnPaste));
            DataObject.AddPastingHandler(DC_TextBox, new DataObjectPastingEventHandler(OnPaste));
            DataObject.AddPastingHandler(operating_TextBox, new DataObjectPastingEventHandler(OnPaste));
            DataObject.AddPastingHandler(hPerDay_TextBox, new DataObjectPastingEventHandler(OnPaste));
            DataObject.AddPastingHandler(interval_TextBox, new DataObjectPastingEventHandler(OnPaste));
            DataObject.AddPastingHandler(ops_TextBox, new DataObjectPastingEventHandler(OnPaste));
            DataObject.AddPastingHandler(Lifetime_TextBox, new DataObjectPastingEventHandler(OnPaste));
            DataObject.AddPastingHandler(T1_TextBox, new DataObjectPastingEventHandler(OnPaste));
            // The use-case buttons of the open dialog send their flag ("SSEnew", "SSEedit",
            // "SSEdelete"); the page over the form serves them and the view model takes the result.
            Notifier.Instance.Register(flag =>
            {
                // The cast assumes the data context is still the SSEPropertiesViewModel when a
                // message arrives.
                SSEPropertiesViewModel vm = (SSEPropertiesViewModel)DataContext;
                // ElementAtOrDefault yields the default when UsecaseIndex is out of range, for
                // example -1, instead of throwing; the captured flag is passed back so the view
                // model knows which action closed the page.
                UseCase_Properties.OpenForDialog((string)flag, vm.CurrentDevice, vm.UseCases, vm.UseCases.ElementAtOrDefault(vm.UsecaseIndex),
                    usecase => vm.UsecasePageClosed((string)flag, usecase));
            }, EVRIVIKMessages.UseCaseLibMgr);
        }
        /// <summary>
        /// Only the pasted string is tested, on its own; the box's current text plays no part.
        /// </summary>
        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            string clipboard = e.SourceDataObject.GetData(DataFormats.Text) as string;
            // Empty content, or content with no text format, makes the cast give null, so the
            // handler returns without cancelling and the paste goes on.
            if (string.IsNullOrEmpty(clipboard))
                return;
            if (!AreAllValidNumericChars(clipboard))
            {
                // Cancelling drops the whole paste, so nothing partial is inserted.
                e.CancelCommand();
            }
        }
        private bool AreAllValidNumericChars(string str)
        {
            try
            {
                double i;
                // double.TryParse with the current culture accepts a leading sign, an exponent,
                // thousands separators and surrounding whitespace, so a paste can bring in forms
                // that the typing filters refuse.
                if (double.TryParse(str, out i))
                    return true;
                return false;
                
            }
            catch
            {
                return false;
            }
        }
        private void LoginControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == true)
            {
                // ContextIdle delays the focus call until higher-priority dispatcher work such as
                // layout and rendering has run.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(delegate()
                {
                    this.SubsystemElementName_TextBox.Focus();
                }));
            }
        }

        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string s = e.Text;
            // When sender is not a TextBox, the content checks are skipped and only the final
            // digit test applies.
            if(sender as TextBox != null && sender is TextBox)
            {
                string text = (sender as TextBox).Text;
                if (!string.IsNullOrEmpty(text))
                {
                    // A second decimal separator is refused; the separator comes from the current
                    // culture, so it may be a comma.
                    if (s.Equals(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))
                    {
                        if(text.Contains(s))
                        {
                            e.Handled = true;
                            return;
                        }
                    }
                    else if (s.Equals("e", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Only one exponent marker of either case is allowed.
                        if(text.Contains("E") || text.Contains("e"))
                        {
                            e.Handled = true;
                            return;
                        }
                    }
                    else if (s.Equals("-", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // One minus in total is allowed, and since this branch only admits it
                        // after an exponent, it can only be the exponent's sign.
                        if (text.Contains("-"))
                        {
                            e.Handled = true;
                            return;
                        }
                        int eIndex = text.IndexOf("e", StringComparison.InvariantCultureIgnoreCase);
                        if (eIndex > -1)
                        {
                            // Text ending in the exponent, such as "2e", lets the minus through
                            // normally, giving "2e-" when the caret is at the end.
                            if (eIndex == (text.Length - 1))
                            {
                                e.Handled = false;
                                return;
                            }
                            else if (eIndex < text.Length)
                            {
                                (sender as TextBox).Text = text.Insert(eIndex + 1, "-");
                                // The minus was already written straight after the exponent, so
                                // "1e5" becomes "1e-5" wherever the caret is, and the typed
                                // character itself is swallowed.
                                e.Handled = true;
                                return;
                            }
                        }
                        else
                        {
                            // Without an exponent a minus is refused; on empty text it falls to
                            // the digit test below and is refused there too, so a leading sign can
                            // only come from pasting.
                            e.Handled = true;
                            return;
                        }
                    }

                }
            }
            // A decimal separator or exponent marker that reaches here passes; any other input
            // must be all digits, and empty input leaves invaliddata true and passes.
            if (!s.Equals(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) && !s.Equals("e", StringComparison.InvariantCultureIgnoreCase))
            {
                int i = 0;
                int count = s.Length;
                bool invaliddata = true;
                while(i < count)
                {
                    char Char = s[i];
                    invaliddata &= char.IsDigit(Char);
                    i += 1;
                }
                e.Handled = !invaliddata;
            }
            else
                e.Handled = false;       

        }

        /// <summary>
        /// This plainer filter allows only digits and a single culture decimal separator, with no
        /// sign or exponent, and expects sender to be a TextBox.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            bool invaliddata = true;
            string s = e.Text;
            int count = s.Length;
            string text = (sender as TextBox).Text;
            if (s.Equals(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))
            {
                if (text.Contains(s))
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            {
                for(int i = 0; i < count; i+=1)
                {
                    char Char = s[i];
                    invaliddata &= char.IsDigit(Char);
                }
                e.Handled = !invaliddata;
            }
          
        }


        /// <summary>
        /// Space is stopped at key level, so it never enters a box wired to this handler.
        /// </summary>
        private void OnPreview_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// A key in the DC box runs the view model's DC edit check, which warns once when a library
        /// element's DC is changed.
        /// </summary>
        private void DC_TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            EVRIVIK.Project.ViewModel.SSEPropertiesViewModel vm = this.DataContext as EVRIVIK.Project.ViewModel.SSEPropertiesViewModel;
            // With any other data context nothing runs; the command gets no parameter and fires on
            // every key, navigation keys included.
            if (vm != null)
                vm.PreviewDCKeyDownCommand.Execute(null);
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            // The focus test keeps text set by binding or code from raising the notice while the
            // box is not focused.
            if (textBox != null && textBox.Text.Length >= textBox.MaxLength && textBox.IsFocused)
            {
                MessageBox.Show(EVRIVIK.Utilities.Localization.Name_MaxLength_InfoMsg, EVRIVIK.Utilities.Localization.Caption,
                    MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string path = LibraryManagerHelper.GetAppPath();
            string topic = String.Empty;

            // The MTTFd panel is tested first, so its topics win if both panels are visible; with
            // neither panel visible or no radio button checked, topic stays empty.
            if (MTTFd_StackPanel.Visibility == Visibility.Visible)
            {
                if (Wearing_RadioButton.IsChecked.Value)
                    topic = "files/WearingType.htm";
                else if (NonWearing_RadioButton.IsChecked.Value)
                    topic = "files/NonWearingType.htm";
                else if (FaultExclusion_RadioButton.IsChecked.Value)
                    topic = "files/FaultExclusionType2.htm";
            }
            else if (lambdaD_StackPanel.Visibility == Visibility.Visible)
            {
                if (Wearing_RadioButton.IsChecked.Value)
                    topic = "files/WearingType2.htm";
                else if (NonWearing_RadioButton.IsChecked.Value)
                    topic = "files/NonWearingType2.htm";
                else if (FaultExclusion_RadioButton.IsChecked.Value)
                    topic = "files/FaultExclusionType4.htm";
            }

            // The help file name follows the UI culture and is joined to the application directory
            // from GetAppPath.
            string helpFile = SCTcommon.GetHelpFileNameOfUICulture();

            // A null parent shows help without an owner window, and HelpNavigator.Topic opens the
            // chosen page inside that help file.
            System.Windows.Forms.Help.ShowHelp(null, path + "\\" + helpFile, System.Windows.Forms.HelpNavigator.Topic, topic);
        }
    }
}
