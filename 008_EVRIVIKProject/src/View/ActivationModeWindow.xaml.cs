using System.Windows;
using System.Windows.Controls;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// Interaction logic for ActivationModeWindow.xaml
    /// </summary>
    public partial class ActivationModeWindow : Window
    {
        public ActivationModeWindow()
        {
            InitializeComponent();
        }

        public bool IsApplicationClose { get; set; }
    }
}
