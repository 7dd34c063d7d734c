namespace EVRIVIK.Project.View
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class SSElementProperties : Window
    {
        /// <summary>
        /// Hosts the subsystem element and device property panels declared in XAML.
        /// </summary>
        public SSElementProperties()
        {
            this.InitializeComponent();
        }
    }
}
