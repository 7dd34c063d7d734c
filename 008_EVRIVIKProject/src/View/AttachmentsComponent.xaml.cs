using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;

using EVRIVIK.Model;
using EVRIVIK.Utilities;
using EVRIVIK.Project.ViewModel;

namespace EVRIVIK.Project.View
{
    public partial class AttachmentsComponent : UserControl
    {
        public AttachmentsComponent()
        {
            InitializeComponent();
        }

        private void DataGridHyperlinkColumn_Click(object sender, RoutedEventArgs e)
        {
            string link = ((Hyperlink)e.OriginalSource).NavigateUri.ToString();
            if (!String.IsNullOrEmpty(link.ToString()))
            {
                Uri uri;
                if (!TryGetWebUri(link, out uri))
                {
                    link = "http://" + link;
                    if (!TryGetWebUri(link, out uri))
                    {
                        MessageBox.Show(Localization.Err_Open_URL, link.ToString());
                        return;
                    }
                }
                // UseShellExecute passes the address to the shell so the default browser opens it;
                // with ErrorDialog off, a Win32Exception raised when nothing can open it is turned
                // into the error message instead.
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = uri.AbsoluteUri;
                    process.StartInfo.UseShellExecute = true;
                    process.StartInfo.ErrorDialog = false;
                    try
                    {
                        process.Start();
                    }
                    catch (Win32Exception)
                    {
                        MessageBox.Show(Localization.Err_Open_URL, link.ToString());
                    }
                }
            }
        }

        private static bool TryGetWebUri(string text, out Uri uri)
        {
            // Relative text fails to parse, and absolute URIs with other schemes, such as file or
            // mailto, are rejected, so only web addresses are ever started as processes.
            return Uri.TryCreate(text, UriKind.Absolute, out uri) &&
                   (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        private void UrlTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txtBox = sender as TextBox;
            if (txtBox != null)
            {
                // Requiring focus limits the message to text the user is typing, not text set
                // while the box is unfocused.
                if (txtBox.Text.Length == txtBox.MaxLength && txtBox.IsFocused)
                {
                    MessageBox.Show(Localization.Name_MaxLength_InfoMsg, Localization.Caption,
                                    MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txtBox = sender as TextBox;
            if (txtBox != null)
            {
                if (txtBox.Text.Length >= txtBox.MaxLength && txtBox.IsFocused)
                {
                    // While the flag is true the limit is still reached but the message is
                    // suppressed.
                    if (EVRIVIK.Project.ViewModel.MainViewModel.isProjOpenedClosed == false)
                    {
                        MessageBox.Show(Localization.Name_MaxLength_InfoMsg, Localization.Caption,
                                    MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
            }
        }
    }
}
