/*
 * Collects an activation key typed across seven boxes, k1 to k7, letting only hexadecimal digits
 * in and moving focus to the next box once one is full at five characters. Pressing register joins
 * the boxes in order and hands the string to RegisteredCheck.check. The dialog closes only when
 * that check passes, leaving the accepted key in result for whoever opened it; otherwise it shows
 * an error and stays open.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// Interaction logic for ActivationDialog.xaml
    /// </summary>
    public partial class ActivationDialog : Window
    {
        public ActivationDialog()
        {
            InitializeComponent();
            // The register button is usable from the start; whether the key is acceptable is
            // decided only when it is clicked, not while typing.
            this.register.IsEnabled = true;
        }

        /// <summary>
        /// Holds the accepted key after a successful ProduceKey and is emptied on failure, so a
        /// caller reading it after the dialog closes gets an empty string unless the check passed.
        /// </summary>
        internal string result;
        internal bool ProduceKey()
        {
            // Cleared first so that an earlier success does not survive a failed attempt.
            result = "";
            RegisteredCheck registeredCheck = new RegisteredCheck();
            
            byte[] outKey = new byte[4];
            // The boxes are joined in order k1 to k7 with no separator; if each box holds five
            // characters, the joined string is 35 characters long.
            string regCode = this.k1.Text;
            regCode += this.k2.Text;
            regCode += this.k3.Text;
            regCode += this.k4.Text;
            regCode += this.k5.Text;
            regCode += this.k6.Text;
            regCode += this.k7.Text;
            string strTime = "";
            // regCode, outKey and strTime go by ref, so check may replace them; result takes
            // regCode as it stands after the call, and outKey and strTime are not read again here.
            if (!registeredCheck.check(ref regCode, ref outKey, ref strTime))
            {
                result = "";
                return false;
            }
            result = regCode;
            return true;
        }

        private void register_Click(object sender, RoutedEventArgs e)
        {
            // A failed check keeps the dialog open for correction; only success closes it.
            if (!ProduceKey())
            {
                MessageBox.Show("Invalid key. Please check.", "Functional safety design tool");
                return;
            }
            Close();
        }

        private void k1_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled drops the typed text, so input containing any non-hex
            // character never reaches the box.
            e.Handled = !IsInputValid(e.Text);
            base.OnPreviewTextInput(e);

            if (!e.Handled)
            {
                // Text is read before the typed character is added, because the preview event runs
                // first, so focus moves on when the box already holds five characters.
                if (this.k1.Text.Length >= 5)
                {
                    this.k2.Focus();
                }
            }
        }

        private void k2_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IsInputValid(e.Text);
            base.OnPreviewTextInput(e);

            if (!e.Handled)
            {
                if (this.k2.Text.Length >= 5)
                {
                    this.k3.Focus();
                }
            }
        }

        private void k3_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IsInputValid(e.Text);
            base.OnPreviewTextInput(e);

            if (!e.Handled)
            {
                if (this.k3.Text.Length >= 5)
                {
                    this.k4.Focus();
                }
            }
        }

        private void k4_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IsInputValid(e.Text);
            base.OnPreviewTextInput(e);

            if (!e.Handled)
            {
                if (this.k4.Text.Length >= 5)
                {
                    this.k5.Focus();
                }
            }
        }

        private void k5_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IsInputValid(e.Text);
            base.OnPreviewTextInput(e);

            if (!e.Handled)
            {
                if (this.k5.Text.Length >= 5)
                {
                    this.k6.Focus();
                }
            }
        }

        private void k6_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IsInputValid(e.Text);
            base.OnPreviewTextInput(e);

            if (!e.Handled)
            {
                if (this.k6.Text.Length >= 5)
                {
                    this.k7.Focus();
                }
            }
        }

        private void k7_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // k7 is the last box, so it only filters input and moves focus nowhere.
            e.Handled = !IsInputValid(e.Text);
            base.OnPreviewTextInput(e);
        }

        /// <summary>
        /// Returns true only for non-empty text whose every character is 0-9, A-F or a-f; ret
        /// starts false, so empty text is rejected. For example "3fA" gives true, "3g" returns
        /// false at 'g', and "" gives false.
        /// </summary>
        private bool IsInputValid(string text)
        {
            bool ret = false;
            int len = text.Length;
            char tempChar;

            for (int i = 0; i < len; i++)
            {
                tempChar = text[i];
                if (tempChar == '0' || tempChar == '1' || tempChar == '2' || tempChar == '3' || tempChar == '4' ||
                    tempChar == '5' || tempChar == '6' || tempChar == '7' || tempChar == '8' || tempChar == '9' ||
                    tempChar == 'A' || tempChar == 'B' || tempChar == 'C' || tempChar == 'D' || tempChar == 'E' ||
                    tempChar == 'F' || tempChar == 'a' || tempChar == 'b' || tempChar == 'c' || tempChar == 'd' ||
                    tempChar == 'e' || tempChar == 'f')
                {
                    ret = true;
                }
                else
                {
                    return false;
                }
            }
            return ret;
        }
    }
}
