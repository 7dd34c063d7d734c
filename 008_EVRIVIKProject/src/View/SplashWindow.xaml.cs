/*
 * Code-behind for the splash control. It only loads the control's markup.
 */
namespace EVRIVIK.Project.View
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class SplashWindow : UserControl
    {
        public SplashWindow()
        {
            this.InitializeComponent();
        }
    }
}
