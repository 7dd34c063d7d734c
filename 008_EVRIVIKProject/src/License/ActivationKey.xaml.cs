/*
 * Entry control for a license key split over seven text boxes, k1 to k7, that accept only hex
 * characters. Each box's preview handler blocks other characters. Once the box already holds five
 * characters, a further valid keystroke moves focus on to the next box. ValidateKey joins the
 * boxes in order and checks the result with RegisteredCheck. On success it stores the key in
 * result, which callers read after ValidateKey returns true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using EVRIVIK.Project.View;
namespace EVRIVIK.Project.License
{
    /// <summary>
    /// Interaction logic for ActivationKey.xaml
    /// </summary>
    public partial class ActivationKey : UserControl
    {
        public ActivationKey()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Holds the checked key after a successful call to strIntoBytes, and an empty string after
        /// a failed one.
        /// </summary>
        internal string result;
        internal bool strIntoBytes()
        {
            //Check for Invalid Key
            //If the no is not valid the result will be string.Empty
            
            result = "";
            // The concatenated key, the 4-byte array and the error message are all passed by ref.
            // On success, result takes whatever strkey holds after check returns, not necessarily
            // the raw text that was typed.
            RegisteredCheck act = new RegisteredCheck();
           
            byte[] intKeyArray = new byte[4];
            string strkey = k1.Text;
            strkey += k2.Text;
            strkey += k3.Text;
            strkey += k4.Text;
            strkey += k5.Text;
            strkey += k6.Text;
            strkey += k7.Text;
            string errorMessage = "";
            if (!act.check(ref strkey, ref intKeyArray, ref errorMessage))
            {
                result = "";
                return false;
            }
            result = strkey;
            return true;
        }
        public bool ValidateKey()
        {
            // This returns the same outcome as strIntoBytes, including its side effect of setting
            // result.
            if (!strIntoBytes())
            {
                
                
                return false;
            }
            else
            {
               
               
                return true;
            }

        }
        private void k1_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true stops a non-hex character from reaching the box.
            e.Handled = !IsInputValid(e.Text);
            base.OnPreviewTextInput(e);
            if (!e.Handled)
            {
                // During preview the length does not yet include the character being typed. Focus
                // moves only when k1 already holds five characters.
                if (k1.Text.Length < 5)
                {

                }
                else
                {
                    
                    k2.Focus();
                }
            }

        } 
        private void k2_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            e.Handled = !IsInputValid(e.Text);
            base.OnPreviewTextInput(e);
            if (!e.Handled)
            {
                if (k2.Text.Length >= 5)
                {
                
                    k3.Focus();
                }
            }
        }

        private void k3_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            
            e.Handled = !IsInputValid(e.Text);
            base.OnPreviewTextInput(e);
            if (!e.Handled)
            {
                if (k3.Text.Length >= 5)
                {
                 
                    k4.Focus();
                }
            }
        }

        private void k4_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            
            e.Handled = !IsInputValid(e.Text);
            base.OnPreviewTextInput(e);
            if (!e.Handled)
            {
                if (k4.Text.Length >= 5)
                {
                   
                    k5.Focus();
                }
            }
        }

        private void k5_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            
            e.Handled = !IsInputValid(e.Text);
            base.OnPreviewTextInput(e);
            if (!e.Handled)
            {
                if (k5.Text.Length >= 5)
                {
                    
                    k6.Focus();
                }
            }
        }

        private void k6_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
           
            e.Handled = !IsInputValid(e.Text);
            base.OnPreviewTextInput(e);
            if (!e.Handled)
            {
                if (k6.Text.Length >= 5)
                {
                   
                    k7.Focus();
                }
            }
        }

        private void k7_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // k7 is the last box, so it only filters characters and never moves focus.
            e.Handled = !IsInputValid(e.Text);
            base.OnPreviewTextInput(e);
        }


        /// <summary>
        /// True when every character is a hex digit. Empty text returns false.
        /// </summary>
        private bool IsInputValid(string text)
        {
            bool isvalid = false;
            int j = text.Length;
            // The loop returns false at the first non-hex character. isvalid becomes true only
            // after at least one valid character has been checked.
            for(int i=0;i<j;i++)
            {
                if (text[i] == '0' || text[i] == '1' || text[i] == '2' || text[i] == '3' || text[i] == '4' || text[i] == '5' || text[i] == '6' || text[i] == '7' || text[i] == '8' || text[i] == '9' || text[i] == 'A' || text[i] == 'B' || text[i] == 'C' || text[i] == 'D' || text[i] == 'E' || text[i] == 'F' || text[i] == 'a' || text[i] == 'b' || text[i] == 'c' || text[i] == 'd' || text[i] == 'e' || text[i] == 'f')
                {
                    isvalid = true;
                }
                else 
                {
                    return false;
                }
            }
            return isvalid;

        }    }
}
