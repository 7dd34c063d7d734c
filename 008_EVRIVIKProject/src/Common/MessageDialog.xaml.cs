/*
 * Code-behind for a message window whose XAML binds to Image and MessageText, because the
 * constructor makes the window its own DataContext; a button click closes it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;


using System.Windows.Interop;
using System.Drawing;
namespace EVRIVIK.Project.Common
{
    /// <summary>
    /// Interaction logic for MessageDialog.xaml
    /// </summary>
    public partial class MessageDialog : Window
    {
        BitmapSource _image;
        List<Inline> _messageText;
        public MessageDialog(string title, List<Inline> messagetext, MessageBoxImage image)
        {
            InitializeComponent();
            // Only Exclamation gets an icon, the system warning icon converted to a WPF bitmap;
            // any other value leaves Image null.
            if (image == MessageBoxImage.Exclamation)
            {
                _image = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Warning.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            _messageText = messagetext;
            this.DataContext = this;
            this.Title = title;
        }

        public BitmapSource Image
        {
            get
            {
                return _image;
            }
        }

        public List<Inline> MessageText
        {
            get
            {
                return _messageText;
            }
            set
            {
                _messageText = value;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
