using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EVRIVIK.Library.ViewModel;
using System;
using EVRIVIK.Library.Model;
using EVRIVIK.Project.ViewModel;
using EVRIVIK.Model;
using Microsoft.Win32;
using System.Windows.Interop;
using EVRIVIK.Utilities;
using EVRIVIK.GallaDor;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.View;
using System.Threading;



namespace EVRIVIK.Library.View
{
    /// <summary>
    /// Interaction logic for LibraryTree.xaml
    /// </summary>
    public partial class LibraryTree : UserControl
    {
        public LibraryTree()
        {
            InitializeComponent();
            // Expanded bubbles, so one handler on the TreeView sees every nested item;
            // OriginalSource is the item that expanded.
            Library_TreeView.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.TreeViewItemExpanded));
        }

        /// <summary>
        /// for Wait cursor during expansion of treeview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeViewItemExpanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem sourceItem = e.OriginalSource as TreeViewItem;
            // Only items whose containers are not yet generated get the wait cursor; an item
            // expanded before restores nothing.
            if (sourceItem != null && sourceItem.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                EventHandler itemsGenerated = null;
                itemsGenerated = delegate(object o, EventArgs args)
                {
                    if ((o as ItemContainerGenerator).Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                    {
                        (o as ItemContainerGenerator).StatusChanged -= itemsGenerated;
                        // Unhooks first so the handler runs once per expansion. The arrow is
                        // restored at DataBind priority, after binding work already queued.
                        sourceItem.Dispatcher.BeginInvoke((ThreadStart)delegate
                        {
                            Mouse.OverrideCursor = Cursors.Arrow;
                        }, System.Windows.Threading.DispatcherPriority.DataBind);
                    }
                };
                sourceItem.ItemContainerGenerator.StatusChanged += itemsGenerated;
                Mouse.OverrideCursor = Cursors.Wait;
            }
        }

        /// <summary>
        /// Store offset of mouse position
        /// </summary>
        Point startPoint;

        /// <summary>
        /// Logic for starting drag and drop action for tree view items.
        /// Starts with capturing data at each drag start.
        /// </summary>
        private void OnPreviewMouseLeftButtonDown_Dev_Button(object sender, MouseButtonEventArgs e)
        {

            // Position is taken relative to the window, matching the move handler.
            startPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Continues drag and drop action for tree view items.
        /// If data or datatype is not matching then returns.
        /// </summary>
        private void OnMouseMove_Dev_Button(object sender, MouseEventArgs e)
        {
            Point mousePos = e.GetPosition(null);
            Vector diff = startPoint - mousePos;

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Check the distance to ascertain if it is a drag
                // .. To start the drag-drop of device
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // Get the dragged Device.
                    object dataToBeDragged = Library_TreeView.SelectedItem;
                    // The dragged object is the selected item, not the label under the mouse; only
                    // an exact Device starts a drag.
                    if (dataToBeDragged == null || dataToBeDragged.GetType() != typeof(Device))
                        return;
                    // A drop target must ask for this same format name to get the Device.
                    DataObject dataObject = new DataObject("MyFormat1", dataToBeDragged);
                    DragDrop.DoDragDrop(Library_TreeView, dataObject, DragDropEffects.Copy);
                }
            }
        }

        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            String folder = LibraryManagerHelper.GetAppPath();
            string helpFile = SCTcommon.GetHelpFileNameOfUICulture();
            System.Windows.Forms.Help.ShowHelp(null, folder + "\\" + helpFile, System.Windows.Forms.HelpNavigator.Topic, "files/LibraryPanel.htm");

        }

    }
}
