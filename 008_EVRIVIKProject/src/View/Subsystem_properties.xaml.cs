using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EVRIVIK.Project.ViewModel;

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
            // The use-case buttons of the open dialog send their flag ("SSnew", "SSedit",
            // "SSdelete"); the page over the form serves them and the view model takes the result.
            Notifier.Instance.Register(flag =>
            {
                SSPropertiesViewModel vm = (SSPropertiesViewModel)DataContext;
                UseCase_Properties.OpenForDialog((string)flag, vm.CurrentDevice, vm.UseCases, vm.UseCases.ElementAtOrDefault(vm.UseCaseIndex),
                    usecase => vm.UsecasePageClosed((string)flag, usecase));
            }, EVRIVIKMessages.UseCaseLibMgr);
        }

        /// <summary>
        /// A key in a value box runs the view model's edit check held in the box's Tag; the checks
        /// warn once when a library subsystem's value is changed.
        /// </summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            ICommand command = ((FrameworkElement)sender).Tag as ICommand;
            if (command != null)
                command.Execute(null);
        }

        /// <summary>
        /// A choice the user changes (not the first one the binding makes) runs the command held in
        /// the combo box's Tag. The standard's command takes the save button's state as the OK
        /// state the view model keeps with a standard's data when it is left; the T2 unit's command
        /// ignores it.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ICommand command = ((FrameworkElement)sender).Tag as ICommand;
            if (command != null && e.RemovedItems.Count > 0)
                command.Execute(Save_Button.IsEnabled);
        }
    }
}
