/*
 * Code-behind for the main window: it ties the three grid splitters (project tree, library tree,
 * notifications) to Notifier messages, forwards project selection and Recent-file clicks to
 * MainViewModel commands, enables the paste menu from the view model's clipboard value, and opens
 * help topics. Dragging a panel to its minimum size sends a collapsed (false) message, any other
 * drag an expanded (true) one, and the dragged size is put back after the message. The library
 * width is also kept in currentlibWidth so that a later LibraryTreeCollapsed message of true can
 * restore it. Every help handler opens a topic in the help file chosen for the UI culture, located
 * in the application path.
 */
using System.Windows;
using System.Windows.Input;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.ViewModel;
using EVRIVIK.Utilities;

namespace EVRIVIK.Project.View
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Last library column width in pixels; 166 until the first library splitter drag that
		/// isn't at the minimum overwrites it.
		/// </summary>
		private double currentlibWidth = 166;
		public MainWindow()
		{
			InitializeComponent();

			// libExpanded casts the message parameter to bool, so this message must carry one.
			Notifier.Instance.Register(param =>
			{
				libExpanded(param);
			}, EVRIVIKMessages.LibraryTreeCollapsed, true);
		}
		private void OnDragDelta_TreeSplitter(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
		{
			if (!(sender is System.Windows.Controls.GridSplitter))
			{
				return;
			}
			// A column dragged down to exactly its MinWidth counts as collapsed.
			if (TreeColumn.Width.Equals(new GridLength(TreeColumn.MinWidth)))
			{
				Notifier.Instance.NotifyChange(EVRIVIKMessages.ProjectTree, false);
			}
			else
			{
				/*Original code made like this because in case if we don't save current width at some variable witdth was overwritten by Collapsed state width*/
				GridLength newWidth = TreeColumn.Width;
				Notifier.Instance.NotifyChange(EVRIVIKMessages.ProjectTree, true);
				TreeColumn.Width = newWidth;
			}
		}

		private void Library_GridSplitter_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
		{
			if (!(sender is System.Windows.Controls.GridSplitter))
			{
				return;
			}
			var currentWidth = LibraryColumn.Width;
			// Same rule as the tree splitter: at MinWidth the library tree is reported collapsed
			// and currentlibWidth is left as it was.
			if (currentWidth.Equals(new GridLength(LibraryColumn.MinWidth)))
			{
				Notifier.Instance.NotifyChange(EVRIVIKMessages.LibraryTree, false);
			}
			else
			{
				var newWidth = LibraryColumn.Width;
				Notifier.Instance.NotifyChange(EVRIVIKMessages.LibraryTree, true);
				LibraryColumn.Width = newWidth;
				// Only the number is kept; libExpanded rebuilds it as a pixel width.
				currentlibWidth = newWidth.Value;
			}
		}

		private void OnDragDelta_NotificationsSplitter(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
		{
			if (!(sender is System.Windows.Controls.GridSplitter))
			{
				return;
			}
			// Here the row's MinHeight marks the collapsed state.
			if (NotificationsRow.Height.Equals(new GridLength(NotificationsRow.MinHeight)))
			{
				Notifier.Instance.NotifyChange(EVRIVIKMessages.NotificationsToggled, false);
			}
			else
			{
				/*Original code made like this because in case if we don't save current width at some variable witdth was overwritten by Collapsed state width*/
				GridLength newHeight = NotificationsRow.Height;
				Notifier.Instance.NotifyChange(EVRIVIKMessages.NotificationsToggled, true);
				NotificationsRow.Height = newHeight;
			}
		}

		private void ScrollViewer_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
		   // Checked on every right-click: only the exact value "All" enables paste, any other
		   // value, null included, disables it.
		   if (MainViewModel.clipboardObj == "All")
			{
				pasteSFMenu.IsEnabled = true;
			}
		   else
			{
				pasteSFMenu.IsEnabled = false;
			}			
		}

		/// <summary>
		/// Every change of the active project, also one the view model makes, runs the switch;
		/// the view model's flags tell a user's choice from its own.
		/// </summary>
		private void ActiveProject_ComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// If the DataContext isn't a MainViewModel the change is ignored.
			MainViewModel vm = this.DataContext as MainViewModel;
			if (vm != null)
			{
				vm.SelectProjectCommand.Execute(null);
			}
		}

		/// <summary>
		/// A file of the Recent menu opens through the view model's recent-menu command.
		/// </summary>
		private void Recent_MenuItem_Click(object sender, RoutedEventArgs e)
		{
			MainViewModel vm = this.DataContext as MainViewModel;
			// The clicked element's own DataContext carries the recent entry; clicks whose source
			// has no ProjectListItem do nothing.
			ProjectListItem item = ((FrameworkElement)e.OriginalSource).DataContext as ProjectListItem;
			if (vm != null && item != null)
			{
				vm.OpenRecentMenu.Execute(item.FilePath);
			}
		}

		private void libExpanded(object param)
		{
			bool expanded = (bool)param;
			// A false value leaves the column as it is; only true restores the saved width.
			if (expanded)
			{
				GridLength newWidth = new GridLength(currentlibWidth, GridUnitType.Pixel);
				Notifier.Instance.NotifyChange(EVRIVIKMessages.LibraryTree, expanded);
				// Set after the notification, as in the splitter handlers, so the saved width is
				// what remains.
				LibraryColumn.Width = newWidth;
			}
		}

        private void Help_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            string appPath = LibraryManagerHelper.GetAppPath();
            string helpFileName = SCTcommon.GetHelpFileNameOfUICulture();
            // The help file sits in the application directory, joined with a backslash, and opens
            // at the given topic.
            System.Windows.Forms.Help.ShowHelp(null, appPath + "\\" + helpFileName, System.Windows.Forms.HelpNavigator.Topic, "files/IntroductionToTheManual.htm");
        }

		private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			string appPath = LibraryManagerHelper.GetAppPath();
			// Default topic when none of the views below is visible; the checks run in order and
			// the first visible view picks the topic, so the update view wins over the step views.
			string filename = "files/GettingStarted.htm";
			//When the Update Project View is active
			if (UpdateComponentsGrid.Visibility == Visibility.Visible)
			{
				filename = "files/UpdaProjWithNewLibrData.htm";
			}
			else if (Step1View.Visibility == Visibility.Visible)
			{
				filename = "files/Step1DefineTheProjectProperties.htm";
			}
			else if (Step2View.Visibility == Visibility.Visible)
			{
				filename = "files/Step2DefineSafetyFunctions.htm";
			}
			else if (Step3View.Visibility == Visibility.Visible)
			{
				// In step 3 the templates topic is used when there is no Step3ViewModel or its
				// TemplatesVisibility is true; a Step3ViewModel with TemplatesVisibility false
				// gives the safety-function presentation topic.
				var vm = this.DataContext as MainViewModel;
				Step3ViewModel smallvm = null;
				if (vm != null)
				{
					smallvm = vm.Step3VMSelected as Step3ViewModel;
				}
				if (smallvm == null)
				{
					filename = "files/Templates.htm";
				}
				else
				{
					if (smallvm != null && smallvm.TemplatesVisibility)
					{
						filename = "files/Templates.htm";
					}
					else
					{
						filename = "files/PresentationOfTheSafetyFunctions.htm";
					}
				}
			}
			else if (Step4View.Visibility == Visibility.Visible)
			{
				filename = "files/Step4GenerateReport.htm";
			}
			string helpFileName = SCTcommon.GetHelpFileNameOfUICulture();
			System.Windows.Forms.Help.ShowHelp(null, appPath + "\\" + helpFileName, System.Windows.Forms.HelpNavigator.Topic, filename);
		}

		private void HelpFileExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			string appPath = LibraryManagerHelper.GetAppPath();
			// The remaining handlers differ only in their fixed topic page.
			string filename = "files/FileMenu.htm";
			string helpFileName = SCTcommon.GetHelpFileNameOfUICulture();
			System.Windows.Forms.Help.ShowHelp(null, appPath + "\\" + helpFileName, System.Windows.Forms.HelpNavigator.Topic, filename);
		}

		private void HelpViewExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			string appPath = LibraryManagerHelper.GetAppPath();
			string filename = "files/ViewMenu.htm";
			string helpFileName = SCTcommon.GetHelpFileNameOfUICulture();
			System.Windows.Forms.Help.ShowHelp(null, appPath + "\\" + helpFileName, System.Windows.Forms.HelpNavigator.Topic, filename);
		}

		private void HelpMenuExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			string appPath = LibraryManagerHelper.GetAppPath();
			string filename = "files/HelpMenu.htm";
			string helpFileName = SCTcommon.GetHelpFileNameOfUICulture();
			System.Windows.Forms.Help.ShowHelp(null, appPath + "\\" + helpFileName, System.Windows.Forms.HelpNavigator.Topic, filename);
		}

		private void HelpProjectExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			string appPath = LibraryManagerHelper.GetAppPath();
			string filename = "files/ProjectPanel.htm";
			string helpFileName = SCTcommon.GetHelpFileNameOfUICulture();
			System.Windows.Forms.Help.ShowHelp(null, appPath + "\\" + helpFileName, System.Windows.Forms.HelpNavigator.Topic, filename);
		}

		private void HelpNotificationExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			string appPath = LibraryManagerHelper.GetAppPath();
			string filename = "files/NotificationsPanel.htm";
			string helpFileName = SCTcommon.GetHelpFileNameOfUICulture();
			System.Windows.Forms.Help.ShowHelp(null, appPath + "\\" + helpFileName, System.Windows.Forms.HelpNavigator.Topic, filename);
		}
	}
}
