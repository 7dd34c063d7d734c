/*
 * Code-behind for a user control whose two command handlers open the application's help file at a
 * given topic: one on templates and one on presenting the safety functions. Both handlers build
 * the help path the same way, from the application folder and a help file name chosen by the UI
 * culture, and they differ only in the topic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using EVRIVIK.Project.ViewModel;
using EVRIVIK.Model;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// Interaction logic for Step3Window.xaml
    /// </summary>
    public partial class Step3Window : UserControl
    {
        public Step3Window()
        {
            InitializeComponent();
        }

        private void HelpTemplateExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string appFloder = EVRIVIK.Project.Common.LibraryManagerHelper.GetAppPath();

            string helpfilename = EVRIVIK.Utilities.SCTcommon.GetHelpFileNameOfUICulture();
            string helpFile = appFloder + @"\" + helpfilename;
            // With no parent control given, the help opens unowned, and the topic is a path inside
            // the help file.
            System.Windows.Forms.Help.ShowHelp(null, helpFile, System.Windows.Forms.HelpNavigator.Topic, "files/Templates.htm");
        }

        private void HelpSBExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string appFloder = EVRIVIK.Project.Common.LibraryManagerHelper.GetAppPath();

            string helpfilename = EVRIVIK.Utilities.SCTcommon.GetHelpFileNameOfUICulture();
            string helpFile = appFloder + @"\" + helpfilename;
            System.Windows.Forms.Help.ShowHelp(null, helpFile, System.Windows.Forms.HelpNavigator.Topic, "files/PresentationOfTheSafetyFunctions.htm");
        }
    }
}
