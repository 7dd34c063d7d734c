// The activation page address below is a stand-in (a reserved .example domain): no page answers
// there, so registration never succeeds and IsRegistered stays false.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using mshtml;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Threading;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// Interaction logic for ActivationWeb.xaml
    /// </summary>
    public partial class ActivationWeb : Window
    {
        private string key;
        /// <summary>
        /// Set only when a navigated page carries the expected META marker; callers read it through
        /// IsRegistered after the window closes.
        /// </summary>
        private bool registered = false;
        /// <summary>
        /// The key is kept to be written into the page once it loads; the ref parameter is only
        /// read here.
        /// </summary>
        public ActivationWeb(ref string key)
        {
            InitializeComponent();
            this.key = key;
        }

        public bool IsRegistered()
        {
            return this.registered;
        }

        private void CloseWindow()
        {
            this.Close();
        }

        private void web_LoadCompleted(object sender, NavigationEventArgs e)
        {
            // Deferred at Background priority so fillFields runs after the dispatcher has handled
            // higher-priority work queued around the load.
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                this.fillFields();
            }), DispatcherPriority.Background);
        }

        private void fillFields()
        {
            // If the browser content is not an HTML document, or no element has the id address1,
            // nothing is filled.
            mshtml.HTMLDocument resultsDoc = this.web.Document as mshtml.HTMLDocument;

            if (resultsDoc != null)
            {
                // get the address control
                mshtml.IHTMLElement addressControl = resultsDoc.getElementById("address1");
                // set the key if the field was found
                if (addressControl != null)
                {
                    addressControl.innerText = this.key;
                    // Disabled after the key is written so the field cannot be edited on the page.
                    addressControl.setAttribute("disabled", 1, 1);
                }
            }
        }

        private void web_Navigated(object sender, NavigationEventArgs e)
        {
            mshtml.HTMLDocument doc = this.web.Document as mshtml.HTMLDocument;
            // Each navigation scans every META tag; the first whose CONTENT contains the marker
            // string marks the activation as done, thanks the user and closes the window.
            foreach (mshtml.IHTMLElement item in doc.getElementsByTagName(@"META"))
            {
                string strContent = item.getAttribute("CONTENT", 0) as string;
                if (!string.IsNullOrEmpty(strContent) && strContent.Contains("639D2B3C117A4E58C1257AAA00480504"))
                {
                    this.registered = true;
                    MessageBox.Show("Thank you for activation.", "Functional safety design tool");
                    CloseWindow();
                    return;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Navigation starts only once the window has loaded.
            this.web.Navigate(new Uri("http://www.activation.example/global/gad/gad01366.nsf/viewUNID/639D2B3C117A4E58C1257AAA00480504!OpenDocument"));

        }
    }
}
