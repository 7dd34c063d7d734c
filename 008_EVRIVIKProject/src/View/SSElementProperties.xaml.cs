namespace EVRIVIK.Project.View
{
    using System.Windows;
    using System.Windows.Controls;
    using EVRIVIK.Project.ViewModel;

    public partial class SSElementProperties : Window
    {
        /// <summary>
        /// Hosts the subsystem element and device property panels declared in XAML.
        /// </summary>
        public SSElementProperties()
        {
            this.InitializeComponent();
            // The view model set as DataContext closes the window when it is saved or cancelled.
            this.DataContextChanged += (s, e) =>
            {
                SSEPropertiesViewModel vm = e.NewValue as SSEPropertiesViewModel;
                if (vm != null)
                {
                    vm.Closed += (o, a) => this.Close();
                }
            };
        }
    }
}
