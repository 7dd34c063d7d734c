/*
 * Attaches to a DataGrid and scrolls the selected item into view each time the selection changes.
 * The scroll is queued with BeginInvoke, so it runs after the current selection handling, and it
 * checks SelectedItem again before scrolling. If an InvalidOperationException occurs, the pending
 * row edit is cancelled and the items are refreshed. The handler is subscribed in OnAttached and
 * removed in OnDetaching.
 */
namespace EVRIVIK.Project.View
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Interactivity;

    public class ScrollIntoViewBehavior : Behavior<DataGrid>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.SelectionChanged += AssociatedObject_SelectionChanged;
        }

        private void AssociatedObject_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is DataGrid)
            {
                DataGrid grid = sender as DataGrid;
                if (grid.SelectedItem != null)
                {
                    try
                    {
                        grid.Dispatcher.BeginInvoke(new Action(delegate()
                        {
                            try
                            {
                                // Updating the layout first lets the grid realise rows before it
                                // tries to scroll.
                                grid.UpdateLayout();
                                // The selection can be cleared between queuing and running, so it
                                // is checked again.
                                if (grid.SelectedItem != null)
                                {
                                    grid.ScrollIntoView(grid.SelectedItem, null);
                                }
                            }
                            catch (InvalidOperationException)
                            {
                                grid.CancelEdit(DataGridEditingUnit.Row);
                                grid.Items.Refresh();
                            }
                        }));
                    }
                    catch (InvalidOperationException)
                    {
                        // The same recovery applies if the exception is raised while queuing.
                        grid.CancelEdit(DataGridEditingUnit.Row);
                        grid.Items.Refresh();
                    }

                }
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.SelectionChanged -= AssociatedObject_SelectionChanged;
        }
    }
}
