/*
 * Keeps three version-part text boxes, Major, Minor and Build, to digits, and normalises each part
 * when it loses focus. Typed text is checked in the preview-input handler, pasted text is checked
 * as a whole in OnPaste, and Space is swallowed at key-down. Rejected input is dropped entirely
 * rather than filtered. On focus loss, each box is rewritten through FormatTextBox.
 */
namespace EVRIVIK.Project.View
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using EVRIVIK.Utilities;

    public partial class NewVersionInputControl : UserControl
    {
        public NewVersionInputControl()
        {
            // InitializeComponent must run first so that the Major, Minor and Build fields exist
            // before the paste handlers are attached to them.
            this.InitializeComponent();

            // for the paste handler, attach delegate to handle paste command
            DataObject.AddPastingHandler(Major, this.OnPaste);
            DataObject.AddPastingHandler(Minor, this.OnPaste);
            DataObject.AddPastingHandler(Build, this.OnPaste);
        }

        #region Format
        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            object data = e.SourceDataObject.GetData(DataFormats.Text);
            string clipboardData = data == null ? null : data.ToString();

            // A paste with no text form, or with empty text, is let through unchanged rather than
            // cancelled.
            if (string.IsNullOrEmpty(clipboardData))
            {
                return;
            }

            // One non-digit character cancels the whole paste, so "12a" inserts nothing rather
            // than "12".
            if (!AreAllValidNumericChars(clipboardData))
            {
                e.CancelCommand();
            }
        }

        private void Major_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled stops the typed text from reaching the box.
            e.Handled = !AreAllValidNumericChars(e.Text);
            base.OnPreviewTextInput(e);
        }

        private static bool AreAllValidNumericChars(string str)
        {
            foreach (char c in str)
            {
                // Char.IsNumber accepts any Unicode number character, not only 0–9. An empty
                // string passes because the loop never runs.
                if (!Char.IsNumber(c))
                {
                    return false;
                }
            }

            return true;
        }

        private void Major_LostFocus(object sender, RoutedEventArgs e)
        {
            FormatTextBox(Major);
        }

        private void Minor_LostFocus(object sender, RoutedEventArgs e)
        {
            FormatTextBox(Minor);
        }

        private void Build_LostFocus(object sender, RoutedEventArgs e)
        {
            FormatTextBox(Build);
        }

        /// <summary>
        /// Pads the part to three digits by the project version's rule ("7" gives "007"); an empty
        /// part or one longer than three digits becomes "001".
        /// </summary>
        private static void FormatTextBox(TextBox versionTextBox)
        {
            versionTextBox.Text = SCTcommon.FormatVersion(versionTextBox.Text);
        }

        private void OnPreview_KeyDown(object sender, KeyEventArgs e)
        {
            // Space is stopped at key-down; the text filters above handle the other characters.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }
        #endregion
    }
}
