namespace EVRIVIK.Project.View
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using EVRIVIK.Project.Common;
    using EVRIVIK.Project.ViewModel;
    using EVRIVIK.Utilities;

    public partial class ProjectTreeZone : UserControl
    {
        public ProjectTreeZone()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Clearing the selection first makes the later reselect raise a selection change even when
        /// this item was already selected.
        /// </summary>
        private void TreeViewItem_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TreeViewItem item = (TreeViewItem)sender;
                item.IsSelected = false;

                // Set the right click flag here so we don't have to check DC everytime else
                if (this.DataContext != null)
                {
                    ProjectTreeViewModel vm = this.DataContext as ProjectTreeViewModel;
                    vm.RightClick = true;
                    vm.TreeSelectionChangedCommand.Execute(item.DataContext);
                }

                item.IsSelected = true;
                // Marking the click handled keeps parent items and the tree's own handler from
                // acting on it again.
                e.Handled = true;
            }
            catch (NullReferenceException)
            {
                e.Handled = true; // don't crash if they've right-clicked and done nothing such as on a subheading.
            }
            catch (InvalidCastException)
            {
                e.Handled = true; // don't crash if they've mouse-overed to a weird area
            }
            catch (InvalidOperationException)
            {
                e.Handled = true; // don't crash if they've mouse-overed continously after right clicked
            }
        }

        private void Zone_TreeView_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            TreeView tree = sender as TreeView;

            // Set the right click flag here so we don't have to check DC everytime else
            if (this.DataContext != null)
            {
                ProjectTreeViewModel vm = this.DataContext as ProjectTreeViewModel;
                vm.RightClick = true;
                vm.TreeSelectionChangedCommand.Execute(tree.SelectedItem);
            }

            e.Handled = true;
        }

        /// <summary>
        /// A selection made without the right button (a left click or a key) ends any earlier
        /// right click, so the selected node is announced and opens in Step 2/3.
        /// </summary>
        private void Zone_TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ProjectTreeViewModel vm = this.DataContext as ProjectTreeViewModel;
            if (vm != null)
            {
                if (Mouse.RightButton == MouseButtonState.Released)
                    vm.RightClick = false;
                vm.TreeSelectionChangedCommand.Execute(e.NewValue);
            }
        }

        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            String directory = LibraryManagerHelper.GetAppPath();
            string helpFile = SCTcommon.GetHelpFileNameOfUICulture();

            // Opens the project tree topic in the help file for the current UI culture, found in
            // the application folder.
            System.Windows.Forms.Help.ShowHelp(null, directory + "\\" + helpFile, System.Windows.Forms.HelpNavigator.Topic, "files/ProjectTreePanel.htm");
        }

    }
}
