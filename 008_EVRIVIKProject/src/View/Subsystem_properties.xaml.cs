using System.Windows.Controls;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// The subsystem part of the subsystem properties window; its data come from the window's
    /// DataContext.
    /// </summary>
    public partial class Subsystem_properties : UserControl
    {
        public Subsystem_properties()
        {
            InitializeComponent();
        }
    }
}
