using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

using Microsoft.Win32;
using Microsoft.XmlDiffPatch;
using EVRIVIK.Controller;
using EVRIVIK.Library.Model;
using EVRIVIK.Library.ViewModel;
using EVRIVIK.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.License;
using EVRIVIK.Project.Properties;
using EVRIVIK.Utilities;

namespace EVRIVIK.Project.ViewModel
{
    using Project = EVRIVIK.Model.Project;

    /// <summary>
    /// Root ViewModel class. This will contain a collection of all the ACTIVE projects.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        #region Members

        /// <summary>
        /// For WPF binding
        /// </summary>
        private RelayCommand newProjectCommand;
        /// <summary>
        /// For WPF binding
        /// </summary>
        private RelayCommand openCommand;
        /// <summary>
        /// For WPF binding
        /// </summary>
        private RelayCommand openFileCommand;
        /// <summary>
        /// For WPF binding
        /// </summary>
        private RelayCommand treePlanelClickCommand;
        /// <summary>
        /// For WPF binding
        /// </summary>
        private RelayCommand newSafetyTab;
        /// <summary>
        /// For WPF binding showpopup button from Step2
        /// </summary>
        private RelayCommand createSafetyTab;
        /// <summary>
        /// For WPF binding
        /// </summary>
        private RelayCommand viewCommand;
        /// <summary>
        /// For WPF binding
        /// </summary>
        private RelayCommand libraryPanelClickCommand;
        /// <summary>
        /// For WPF binding
        /// </summary>
        private RelayCommand addZoneClickCommand = null;
        /// <summary>
        /// For WPF binding showpopup button from Step3 
        /// </summary>
        private RelayCommand createSafetyFunDesign = null;
        /// <summary>
        /// For WPF binding
        /// </summary>
        private RelayCommand newSafetyFunDesign = null;
        /// <summary>
        /// For WPF binding
        /// </summary>
        private RelayCommand newReport = null;

        /// <summary>
        /// For WPF binding
        /// </summary>
        private RelayCommand notificationPanel;

        /// <summary>
        /// Each command field in this block is created on the first read of its property and then
        /// reused, so every binding to a command gets the same instance for the lifetime of this
        /// view model.
        /// </summary>
        private RelayCommand saveProjectCommand = null;
        private RelayCommand closeProjectCommand = null;
        private RelayCommand exitCommad = null;
        private RelayCommand saveAsCommand = null;
        private RelayCommand splashClose = null;
        private RelayCommand mainClose = null;
        private RelayCommand openRecentMenu = null;

        private RelayCommand selectLanguageCommand = null;
        private RelayCommand selectProjectCommand = null;
        private RelayCommand sameProjectCommand = null;

        private RelayCommand deleteSF = null;
        

        /// <summary>
        /// Display splash screen
        /// </summary>
        private Visibility splashVisible;

        /// <summary>
        /// Flag that indicates whether the tree panel is open.
        /// </summary>
        private Visibility isTreePanelOpen = Visibility.Collapsed;

        /// <summary>
        /// Kept opposite to isTreePanelOpen by the IsTreePanelOpen setter; when it becomes Visible
        /// its own setter shrinks the tree column back to the collapsed auto width.
        /// </summary>
        private Visibility isTreePanelCollapsed;

        /// <summary>
        /// IsLibPanelOpen keeps the collapsed field below opposite to itself by assigning the field
        /// directly, so that path raises no IsLibPanelCollapsed change notification.
        /// </summary>
        private Visibility isLibPanelOpen;

        private Visibility isLibPanelCollapsed;

        /// <summary>
        /// True at start so the startup screen shows until a project is created or opened;
        /// CloseCurrentProject sets it back when the last open project is closed.
        /// </summary>
        private bool startupViewVisibility = true;

        /// <summary>
        /// Step1 View visibility.
        /// </summary>
        private bool step1ViewVisibility;

        /// <summary>
        /// Step2 View visibility.
        /// </summary>
        private bool step2ViewVisibility;

        /// <summary>
        /// Step3 View visibility.
        /// </summary>
        private bool step3ViewVisibility;

        /// <summary>
        /// Step4 View visibility.
        /// </summary>
        private bool step4ViewVisibility;

        /// <summary>
        /// Step1Enabled is set when a project is created or opened, Step2Enabled follows the two
        /// standard radio buttons, and Step3Enabled and Step4Enabled follow Step2Warning.
        /// </summary>
        private bool step1Enabled;
        private bool step2Enabled;
        private bool step3Enabled;
        private bool step4Enabled;

        /// <summary>
        /// Flag set to true when user selects new project option. 
        /// This flag is required to block user from selecting project from recent projects.
        /// </summary>
        private bool newProjectCreated;

        /// <summary>
        /// Set if this is the first time the focus is changed to Step2.
        /// </summary>
        private bool firstTimeInStep2;

        /// <summary>
        /// Set if this is the first time the focus is changed to Step3.
        /// </summary>
        private bool firstTimeInStep3;

        /// <summary>
        /// Read once from the saved user settings; the IsExpertMode setter writes every change back
        /// to the settings at once.
        /// </summary>
        private bool isExpertMode = Settings.Default.ExpertMode;

        /// <summary>
        /// Backs ZoneRemoveEnabler, which is true only while the current project has more than one
        /// zone, so the last zone can never be removed.
        /// </summary>
        private bool removeEnabler = false;
        /// <summary>
        /// Step2VMS and Step3VMS must stay index-aligned: entry i of each belongs to the same
        /// safety function, because the two selection setters find the partner by index. Every add
        /// and remove in this class touches both lists in step.
        /// </summary>
        private ObservableCollection<ViewModelBase> step2VMS;
        private ObservableCollection<ViewModelBase> step3VMS;

        /// <summary>
        /// Mirror the two standard radio buttons; setting either to true writes the matching
        /// standard into the current project, and new step view models copy these values when they
        /// are created.
        /// </summary>
        private bool isoChecked = false;
        private bool iecChecked = false;

        /// <summary>
        /// True until the first safety function exists; NewSafetyFunction, AddSafetyFunction and
        /// OpenSafetyFunction clear it so the standard can no longer be switched afterwards.
        /// </summary>
        private bool standardSelEnabled = true;

        /// <summary>
        /// Singleton controller shared with the rest of the program; it keeps the model projects by
        /// ProjectID and does the open, save, switch and calculation-standard work.
        /// </summary>
        ProjectController controller = ProjectController.GetInstance;

        /// <summary>
        /// The project every step shows; assign it through CurrentProject so the attachments view
        /// model is rebuilt for it.
        /// </summary>
        private Project currentProj;

        private bool zonesEnabled = false;
        /// <summary>
        /// projectSelectionChanged is true only while OnProjectSelectionChanged runs, telling
        /// InitializeVariables to keep the step visibility and standard flags of the project being
        /// switched to.
        /// </summary>
        private bool projectSelectionChanged = false;
        private ObservableCollection<Project> projects;

        /// <summary>
        /// Zone that receives new and pasted safety functions; the create and paste paths fall back
        /// to the first zone of the project when it is null.
        /// </summary>
        private Zone zoneSelectedItem;

        /// <summary>
        /// Shared clipboard kind read by UpdateMainViewMenu and UpdateMenu, which react to "SS",
        /// "SSE", "All" and the empty string; any other value leaves the menus unchanged in
        /// UpdateMainViewMenu.
        /// </summary>
        public static string clipboardObj = string.Empty;
        /// <summary>
        /// UpdateMenu enables pasting only while this equals the standard of the current project.
        /// </summary>
        public static Standard ClipboardStandard = Standard.None;

        /// <summary>
        /// One tree view model per zone of the current project, in zone order; cleared and rebuilt
        /// on create, open and switch.
        /// </summary>
        ObservableCollection<ProjectTreeViewModel> zonesGridItems;
        RelayCommand zoneRemoveHandler;
        /// <summary>
        /// Replaced by a new instance bound to the project each time CurrentProject changes.
        /// </summary>
        private AttachmentsComponentViewModel attachmnetsVM;

        /// <summary>
        /// The PL and SIL header fields start at the localized placeholder and are reset to it by
        /// InitializeVariables and ClearAll.
        /// </summary>
        private string currentPL = Localization.default_string;

        /// <summary>
        /// PL requirement for the project
        /// </summary>
        private string targetPL = Localization.default_string;

        private string currentSIL = Localization.default_string;

        private string targetSIL = Localization.default_string;
        /// <summary>
        /// Despite its name, true means step 2 is complete: the Step2Warning setter then enables
        /// the next-step button and steps 3 and 4.
        /// </summary>
        private bool step2Warning = false;

        /// <summary>
        /// this ViewModel is responsible for controlling library related actions.
        /// </summary>
        private LibraryViewModel libraryVM;

        private bool step3Warning = false;
        private bool step4Warning = false;

        /// <summary>
        /// Both selections point at the same safety function; each setter updates the other through
        /// the shared list index.
        /// </summary>
        private ViewModelBase step2VMSelected;
        private ViewModelBase step3VMSelected;

        /// <summary>
        /// Kept in the same order as Settings.Default.RecentProjects, so an index taken from one
        /// list is used unchanged on the other when entries are moved or removed.
        /// </summary>
        private ObservableCollection<ProjectListItem> recentProjectList = new ObservableCollection<ProjectListItem>();
        /// <summary>
        /// Set by OpenProject to the chosen path with the default extension text removed.
        /// </summary>
        private string OpenedProjectPath;
        /// <summary>
        /// Preselected to the first recent entry at startup; OpenFileCommand opens the FilePath of
        /// whatever entry is selected.
        /// </summary>
        private ProjectListItem selectedproject;
        private bool libmgrOpen;
        /// <summary>
        /// One-shot flag set by ClickSaveAs; SaveProject clears it as soon as it decides to show
        /// the save dialog.
        /// </summary>
        private bool isSaveAs;
        /// <summary>
        /// Outcome of the last SaveProject call; ShowmessageBoxtosave returns it after a Yes, so
        /// closing stops when the save did not reach the zip step.
        /// </summary>
        private bool projectSaved;


        /// <summary>
        /// Flag that indicates whether the notification panel is open
        /// </summary>
        private Visibility isNotificationPanelOpen = Visibility.Collapsed;

        /// <summary>
        /// Kept opposite to isNotificationPanelOpen by the IsNotificationOpen setter.
        /// </summary>
        private Visibility isNotificationPanelClosed;
        private Visibility isNewWarning = Visibility.Collapsed;
        private Visibility isNotificationSelected = Visibility.Collapsed;

        /// <summary>
        /// List all the releavant component notifications .
        /// </summary>
        private ObservableCollection<Notificationsviewmodel> notifications;

        /// <summary>
        /// THE <see cref="Notificationsviewmodel"/> which is selected in the notifications 
        /// </summary>
        private Notificationsviewmodel selectedNotification;

        private RelayCommand copyWarning = null;

        private ObservableCollection<LibraryMetaData> libraries;
        /// <summary>
        /// openProjectCreated is true only while OpenFile adds and selects a project, so
        /// OnProjectSelectionChanged ignores selection changes raised during that time.
        /// </summary>
        private bool previousStepEnable = false;
        private bool nextStepEnable = false;
        private bool openProjectCreated = false;

        private ICommand previousStep = null;
        private ICommand nextStep = null;
        /// <summary>
        /// Visible while the selected safety function has an error result; see
        /// currentSFHasWarnings.
        /// </summary>
        private Visibility projectWarning = Visibility.Collapsed;

        /// <summary>
        /// Flag that indicates whether CCF popup is open
        /// </summary>
        private Visibility ccfVisible = Visibility.Collapsed;

        /// <summary>
        /// Set by CCFOpen from the message payload and cleared by CCFClose; CCFVM exposes it to the
        /// popup.
        /// </summary>
        CCFViewModel ccfVM = null;

        /// <summary>
        /// Incremented for every created or opened project; it supplies ProjectIDs and the number
        /// passed to the unzip step, and since it never decreases, numbers are not reused within
        /// one run.
        /// </summary>
        private int ProjectCount;
        private bool deleteSFEnabled = false;
        private bool copyEnabled = false;
        private bool cutEnabled = false;
        private bool pasteEnabled = false;
        private bool deleteEnabled = false;
        private RelayCommand cutCommand = null;
        private RelayCommand copyCommand = null;
        private RelayCommand pasteCommand = null;
        private RelayCommand deleteCommand = null;
        /// <summary>
        /// Set by CutCommand and cleared by DeleteCommand; while true DeleteSafetyFunction removes
        /// the selected safety function without asking.
        /// </summary>
        public static bool cutSFFlag;

        /// <summary>
        /// Menu check states restored by SetAppSettings, which writes these fields directly and so
        /// raises no notifications for them.
        /// </summary>
        private bool enChecked = false;
        private bool deChecked = false;
        private bool textsizeNormal = false;
        private bool textsizeLarge = false;
        private bool textsizeLargest = false;

        /// <summary>
        /// A width of 26 in Auto mode is the collapsed size the tree, library and notification
        /// columns return to when their panels close.
        /// </summary>
        private GridLength treewidth = new GridLength(26.0, GridUnitType.Auto);
        private GridLength libtreewidth = new GridLength(26.0, GridUnitType.Auto);
        private GridLength notificationwidth = new GridLength(26.0, GridUnitType.Auto);

        /// <summary>
        /// Last pixel width of the open tree panel, 180 at start; TreeWidth records it while the
        /// panel is open and IsTreePanelOpen restores it when the panel reopens.
        /// </summary>
        private double currentTreewidth = 180.0;

        private RelayCommand showAbout = null;
        private RelayCommand updateProjects = null;

        /// <summary>
        /// splashTermsExpand and aboutScreen switch the splash view between the terms page shown at
        /// start and the about page opened from the menu.
        /// </summary>
        private bool splashTermsExpand = true;
        private bool aboutScreen = false;
        private Visibility updateVisible = Visibility.Collapsed;
        private UpdateOnlineViewModel updateOnlineVM;

        /// <summary>
        /// Created on the first read of Step4VM and reused for every project.
        /// </summary>
        private ViewModelBase step4VM;

        private Cursor winCursor = Cursors.Arrow;

        /// <summary>
        /// While true the close-project and exit commands do nothing.
        /// </summary>
        internal static bool IsPopUpOpen = false;
        /// <summary>
        /// False until SplashClose runs; the New, Open, Save and Save As commands ignore clicks
        /// until the terms are accepted.
        /// </summary>
        private bool agreeTerms = false;
        /// <summary>
        /// True only while OpenFile calls OpenSwitchProject, so OpenSafetyFunction skips
        /// recalculating the safety functions it has just loaded.
        /// </summary>
        private bool openfile = false;
        /// <summary>
        /// Kept as a field so the FileOk handler DialogSaveBtnClick can read the file name typed
        /// into the open dialog.
        /// </summary>
        private SaveFileDialog dlgSaveProj;
        /// <summary>
        /// Set while a project is being opened or closed; it is internal and static so other
        /// classes of the assembly can test it.
        /// </summary>
        internal static bool isProjOpenedClosed = false;

        /// <summary>
        /// No change notification is raised for this flag; EnChecked and DeChecked carry the menu
        /// state to the view.
        /// </summary>
        private bool _isEnglishUICulture = false;

        private string _title;

        #endregion //Members

        #region ctor
        /// <summary>
        /// Main ViewModel that controls the all other viewmodel classes
        /// </summary>
        public MainViewModel()
        {
            // A failure anywhere in setup is logged and swallowed, so the registrations made
            // before it stay in force and the remaining steps are skipped.
            try
            {
                // Each Register routes one message id to a handler; payloads are cast without
                // checks, so senders of these ids must pass a bool for flags and a string for PL
                // and SIL values.
                Notifier.Instance.Register(o => { Step2Warning = (bool)o; }, EVRIVIKMessages.Step2Warning);
                Notifier.Instance.Register(o => { TargetPL = (string)o; }, EVRIVIKMessages.TargetPL);
                Notifier.Instance.Register(o => { CurrentPL = (string)o; }, EVRIVIKMessages.CurrentPL);
                Notifier.Instance.Register(o => { TargetSIL = (string)o; }, EVRIVIKMessages.TargetSIL);
                Notifier.Instance.Register(o => { CurrentSIL = (string)o; }, EVRIVIKMessages.CurrentSIL);
                // Tree, diagram and element messages are forwarded to the step 3 view model that
                // is selected when the message arrives.
                Notifier.Instance.Register(param => { treeSelectionChanged(param); }, EVRIVIKMessages.TreeComponentSelected);
                Notifier.Instance.Register(param => { AddNewSubSystemOnArrow(param); }, EVRIVIKMessages.DeviceDraggedOnArrow);
                Notifier.Instance.Register(param => { SubSystemClicked(param); }, EVRIVIKMessages.SubSystemClicked);
                Notifier.Instance.Register(param => { ElementClicked(param); }, EVRIVIKMessages.SSEClicked);
                Notifier.Instance.Register(param => { UpdatePerfPane(param); }, EVRIVIKMessages.UpdateProperties);
                Notifier.Instance.Register(o => LibMgrOpen = (bool)o, EVRIVIKMessages.LibManager);
                Notifier.Instance.Register(param => updateNotifications(), EVRIVIKMessages.Notifications);
                Notifier.Instance.Register(param => { AddSafetyFunction(param); }, EVRIVIKMessages.AddSafetyFunction);
                Notifier.Instance.Register(param => { CCFOpen(param); }, EVRIVIKMessages.ShowSFCCF);
                Notifier.Instance.Register(param => { UpdateSFCCF(); }, EVRIVIKMessages.UpdateSSCCF);
                Notifier.Instance.Register(param => { DeleteSafetyFunction(); }, EVRIVIKMessages.DeleteSafetyFunction);
                Notifier.Instance.Register(param => { AddElement(param); }, EVRIVIKMessages.AddElementToSS);
                Notifier.Instance.Register(param => { DeleteElement(param); }, EVRIVIKMessages.DeleteElementFromSS);
                Notifier.Instance.Register(o => CopyEnabled = (bool)o, EVRIVIKMessages.CopyMenuEnabled);
                Notifier.Instance.Register(o => CutEnabled = (bool)o, EVRIVIKMessages.CutMenuEnabled);
                Notifier.Instance.Register(o => PasteEnabled = (bool)o, EVRIVIKMessages.PasteMenuEnabled);
                Notifier.Instance.Register(o => DeleteEnabled=(bool)o, EVRIVIKMessages.DeleteMenuEnabled);
                Notifier.Instance.Register(param => SelectZone(param), EVRIVIKMessages.ZoneSelected);
                Notifier.Instance.Register(param => { UpdateSelectedComponents(param); }, EVRIVIKMessages.HideUpdateOnline);
                // The ProjectTree and NotificationsToggled payloads are bools mapped onto panel
                // visibilities, whose setters also resize the columns.
                Notifier.Instance.Register(o => { if ((bool)o)IsTreePanelOpen = Visibility.Visible;else IsTreePanelOpen=Visibility.Collapsed; }, EVRIVIKMessages.ProjectTree);
                // Only a false payload acts here: it shrinks the library column back to the
                // collapsed width.
                Notifier.Instance.Register(o => { if (!(bool)o) LibTreeWidth = new GridLength(26, GridUnitType.Auto); }, EVRIVIKMessages.LibraryTreeCollapsed);
                Notifier.Instance.Register(o => { if ((bool)o) IsNotificationOpen = Visibility.Visible; else IsNotificationOpen = Visibility.Collapsed; }, EVRIVIKMessages.NotificationsToggled);
                Notifier.Instance.Register(param => { PasteOnSelected(param); }, EVRIVIKMessages.OverwriteNode);
                // Fills the recent list from the settings before anything else reads it, so the
                // startup page has entries to open.
                FillRecentProjectList();
                // Needs the main window to exist when this view model is built; every close of it
                // then runs MainWindow_Closing and its save prompts.
                Application.Current.MainWindow.Closing += new CancelEventHandler(MainWindow_Closing);

                // Sets the thread cultures and the language and text-size menu flags from the
                // saved settings before the title and views read them.
                SetAppSettings();
                if (ApplicationConfiguration.IsLicenceMode)
                {
                    Title = "Functional safety design tool";
                }
                else
                {
                    Title = "Functional safety design tool– TRIAL VERSION ONLY FOR DEMONSTRATING";
                }

                // Removes what a previous run left in Temp; the folder is then created if missing,
                // since OpenFile and SaveProject build their working paths below it.
                DeletedTempfolder();
                    if (!Directory.Exists(SCTcommon.GetApplicationPath() + "\\Temp"))
                        Directory.CreateDirectory(SCTcommon.GetApplicationPath() + "\\Temp");

                // Any unhandled exception closes the main window, which runs the same closing
                // handler and save prompts as a normal close.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Application.Current.MainWindow.Close();
        }
        #endregion //ctor

        #region "Properties"

        /// <summary>
        /// Returns the Collection that contains all the active projects in model.
        /// </summary>
        #region Projects

        public ObservableCollection<Project> Projects
        {
            get
            {
                // Created on first use, so the collection exists before the first project is
                // added.
                if (projects == null)
                {
                    projects = new ObservableCollection<Project>();
                }
                return projects;

            }

        }

        #endregion //Projects

        #region ZonesGridItems
        public ObservableCollection<ProjectTreeViewModel> ZonesGridItems
        {
            get
            {
                if (zonesGridItems == null)
                    zonesGridItems = new ObservableCollection<ProjectTreeViewModel>();
                return zonesGridItems;
            }
        }
        #endregion
        #region Zones
        /// <summary>
        /// Reading Zones also refreshes ZoneRemoveEnabler; without a project it returns a new empty
        /// collection on each read, so nothing added to that collection is kept.
        /// </summary>
        public ObservableCollection<Zone> Zones
        {
            get
            {
                if (currentProj != null && currentProj.Zones != null)
                {
                    ZoneRemoveEnabler = (currentProj.Zones.Count > 1 ? true : false);
                    return currentProj.Zones;
                }

                return new ObservableCollection<Zone>();
            }
        }
        #endregion
        /// <summary>
        /// Returns if UI language is 'English'
        /// </summary>
        /// <returns></returns>
        public bool IsEnglishUICulture
        {
            get
            {
                return _isEnglishUICulture;
            }
            set
            {
                _isEnglishUICulture = value;
            }
        }


        /// <summary>
        /// Recently opened projects list
        /// </summary>
        public ObservableCollection<ProjectListItem> RecentProjects
        {
            // The same instance for the whole run, so the inserts and removals made by
            // AddinRecentProject and DeleteProjFromList show up in bindings.
            get
            {
                return recentProjectList;
            }
        }

        #region Commands
        #region NewProjectCommand
        /// <summary>
        /// For WPF binding
        /// </summary>
        public ICommand NewProjectCommand
        {
            get
            {
                if (newProjectCommand == null)
                {
                    // Clearing newProjectCreated first makes CreateNewProject build a fresh
                    // project instead of only switching back to step 1.
                    newProjectCommand = new RelayCommand(param =>
                    {
                        if (agreeTerms)
                        {
                            newProjectCreated = false;
                            CreateNewProject();
                        }
                    }
                    );
                }
                return newProjectCommand;
            }
        }
        #endregion //NewProjectCommand
        #region SameProjectCommand
        /// <summary>
        /// For WPF binding
        /// </summary>
        public ICommand SameProjectCommand
        {
            get
            {
                if (sameProjectCommand == null)
                {
                    // Sets newProjectCreated so CreateNewProject only returns the view to step 1
                    // of the current project.
                    sameProjectCommand = new RelayCommand(param =>
                    {
                        newProjectCreated = true;
                        CreateNewProject();
                    }
                 );
                }

                return sameProjectCommand;
            }
        }
        #endregion //SameProjectCommand
        #region OpenCommand
        /// <summary>
        /// For WPF binding
        /// </summary>
        public ICommand OpenCommand
        {
            get
            {
                if (openCommand == null)
                {
                    openCommand = new RelayCommand(param =>
                    {
                        if (agreeTerms)
                        {
                            OpenProject();
                        }
                    }
                    );
                }

                return openCommand;
            }
        }

        #endregion //OpenCommand

        #region OpenFileCommand
        public ICommand OpenFileCommand
        {
            get
            {
                if (openFileCommand == null)
                {
                    openFileCommand = new RelayCommand(param =>
                    {
                        // Uses the recent entry selected on the startup page; a null selection or
                        // empty path does nothing.
                        string filePath = selectedproject != null ? selectedproject.FilePath : string.Empty;

                        if (!string.IsNullOrEmpty(filePath))
                        {
                            if (File.Exists(filePath))
                            {
                                OpenFile(filePath);
                            }
                            else
                            {
                                // A file that no longer exists can be dropped from the recent
                                // list; No keeps the entry.
                                if (MessageBox.Show(string.Format(Localization.RecentList_ProjMissed, selectedproject.FileName),
                                    Localization.Splash_appName,
                                    MessageBoxButton.YesNo,
                                    MessageBoxImage.Question) == MessageBoxResult.Yes)
                                {
                                    DeleteProjFromList(filePath);
                                }
                            }
                        }
                    }
                    );
                }

                return openFileCommand;
            }
        }

        #endregion //OpenCommand

        /// <summary>
        /// For WPF binding
        /// </summary>
        public ICommand SaveProjectCommand
        {
            get
            {
                if (saveProjectCommand == null)
                {
                    saveProjectCommand = new RelayCommand(param =>
                    {
                        if (agreeTerms)
                        {
                            SaveProject();
                        }
                    }
                );
                }

                return saveProjectCommand;
            }
        }
        /// <summary>
        ///For WPF binding
        /// </summary>
        public ICommand SaveAsCommand
        {
            get
            {
                if (saveAsCommand == null)
                {
                    saveAsCommand = new RelayCommand(param =>
                    {
                        if (agreeTerms)
                        {
                            ClickSaveAs();
                        }
                    }
                );
                }

                return saveAsCommand;
            }
        }

        /// <summary>
        ///For WPF binding
        /// </summary>
        public ICommand CloseProjectCommand
        {
            get
            {
                if (closeProjectCommand == null)
                {
                    // The bool that CloseCurrentProject returns is not used here.
                    closeProjectCommand = new RelayCommand(param =>
                    {
                        if (!IsPopUpOpen)
                        {
                            CloseCurrentProject();                            

                        }
                    }
                );
                }

                return closeProjectCommand;
            }
        }

        /// <summary>
        /// The four edit-menu flags below notify only on real changes; they are driven by the menu
        /// messages registered in the constructor and by EnableDisableMenu.
        /// </summary>
        public bool CopyEnabled
        {
            get{ return copyEnabled; }
            set
            {
                if (copyEnabled!=value)
                {
                    copyEnabled = value;
                    OnPropertyChanged("CopyEnabled");
                }
            }
        }

        public bool CutEnabled
        {
            get { return cutEnabled; }
            set
            {
                if (cutEnabled != value)
                {
                    cutEnabled = value;
                    OnPropertyChanged("CutEnabled");
                }
            }
        }

        public bool PasteEnabled
        {
            get { return pasteEnabled; }
            set
            {
                if (pasteEnabled != value)
                {
                    pasteEnabled = value;
                    OnPropertyChanged("PasteEnabled");
                }
            }
        }

        public bool DeleteEnabled
        {
            get { return deleteEnabled; }
            set
            {
                if (deleteEnabled != value)
                {
                    deleteEnabled = value;
                    OnPropertyChanged("DeleteEnabled");
                }
            }
        }

        #region ExitCommad

        /// <summary>
        ///For WPF binding
        /// </summary>
        public ICommand ExitCommad
        {
            get
            {
                if (exitCommad == null)
                {
                    exitCommad = new RelayCommand(param =>
                    {
                        if (!IsPopUpOpen)
                        {
                            Exit();                            

                        }
                    }
                );
                }

                return exitCommad;
            }
        }
        #endregion

        #region Command Menu Click
        /// <summary>
        /// For WPF binding
        /// </summary>
        public ICommand CutCommand
        {
            get
            {
                if (cutCommand == null)
                {
                    // cutSFFlag is set before the broadcast, so a safety function deleted as part
                    // of the cut is removed without the confirmation dialog.
                    cutCommand = new RelayCommand(param =>
                    {
                        cutSFFlag = true;
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.CutSelectedNode, null);
                    }
                    );
                }
                return cutCommand;
            }
        }
        /// <summary>
        /// For WPF binding
        /// </summary>
        public ICommand CopyCommand
        {
            get
            {
                if (copyCommand == null)
                {
                    copyCommand = new RelayCommand(param =>
                    {
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.CopySelectedNode, null);
                    }
                    );
                }
                return copyCommand;
            }
        }
        /// <summary>
        /// For WPF binding
        /// </summary>
        public ICommand PasteCommand
        {
            get
            {
                if (pasteCommand == null)
                {
                    pasteCommand = new RelayCommand(param =>
                    {
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.PasteSelectedNode, null);
                    }
                    );
                }
                return pasteCommand;
            }
        }

        /// <summary>
        /// For WPF binding
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (deleteCommand == null)
                {
                    deleteCommand = new RelayCommand(param =>
                    {
                        // Clears the cut flag so a plain delete asks for confirmation when the
                        // safety function holds data.
                        cutSFFlag = false;
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.DeleteSelectedNode, null);
                    }
                    );
                }
                return deleteCommand;
            }
        }
        #endregion
        #region TreePanelClickCommand
        /// <summary>
        /// This command is to handle button click on tree panel.
        /// For WPF binding
        /// </summary>
        public ICommand TreePanelClickCommand
        {
            get
            {
                if (treePlanelClickCommand == null)
                {
                    treePlanelClickCommand = new RelayCommand(param =>
                    {
                        TreePanelClick();
                    }
                    );
                }
                return treePlanelClickCommand;
            }
        }
        #endregion //TreePanelClickCommand
        #region SplashClose

        public ICommand SplashClose
        {
            get
            {
                if (splashClose == null)
                {
                    // Accepting the terms unlocks the file commands; the splash is reset to its
                    // terms layout for the next time it is shown.
                    splashClose = new RelayCommand(param =>
                    {
                        agreeTerms = true;
                        SplashVisible = Visibility.Collapsed;
                        AboutScreen = false;
                        SplashTermsExpand = true;

                    }
                    );
                }
                return splashClose;
            }
        }

        public ICommand MainClose
        {
            get
            {
                if (mainClose == null)
                {
                    mainClose = new RelayCommand(param =>
                    {
                        // Ends the application directly through Application.Shutdown.
                        Application.Current.Shutdown();
                    }
                    );
                }
                return mainClose;
            }
        }

        public ICommand OpenRecentMenu
        {
            get
            {
                if (openRecentMenu == null)
                {
                    // The parameter is the file path of the chosen recent entry.
                    openRecentMenu = new RelayCommand(param =>
                    {
                        OpenFromRecentMenu(param);
                    });
                }

                return openRecentMenu;
            }
        }

        public ICommand CopyWarning
        {
            get
            {
                if (copyWarning == null)
                {
                    copyWarning = new RelayCommand(Param => copyWarningToClipboard());
                }
                return copyWarning;
            }
        }



        public ICommand DeleteSF
        {
            get
            {
                if (deleteSF == null)
                {
                    // Runs the same deletion as the DeleteSafetyFunction message.
                    deleteSF = new RelayCommand(param =>
                    {
                        DeleteSafetyFunction();

                }
                    );
                }
                return deleteSF;
            }
        }
        #endregion
        #endregion
        #region SplashVisible
        public Visibility SplashVisible
        {
            get { return splashVisible; }
            set
            {
                if (splashVisible != value)
                {
                    splashVisible = value;
                    OnPropertyChanged("SplashVisible");
                }
            }
        }
        #endregion //SplashVisible
        #region IsTreePanelOpen
        /// <summary>
        /// Indicates whether the tree panel is open (expanded).
        /// </summary>
        public Visibility IsTreePanelOpen
        {
            get { return isTreePanelOpen; }
            set
            {
                if (isTreePanelOpen != value)
                {
                    isTreePanelOpen = value;
                    OnPropertyChanged("IsTreePanelOpen");
                    // Opening restores the last pixel width, for example 240 if the panel was
                    // closed at 240; closing sets IsTreePanelCollapsed, whose setter shrinks the
                    // column. The open field is assigned first so TreeWidth records the restored
                    // width.
                    if (value == Visibility.Visible)
                    {
                        IsTreePanelCollapsed = Visibility.Collapsed;
                        TreeWidth = new GridLength(currentTreewidth, GridUnitType.Pixel);
                    }
                    else
                    {
                        IsTreePanelCollapsed = Visibility.Visible;
                    }
                }
            }
        }
        #endregion //IsTreePanelOpen

        #region IsTreePanelCollapsed

        /// <summary>
        /// Indicates whether the tree panel is collapsed
        /// </summary>
        public Visibility IsTreePanelCollapsed
        {
            get
            {
                return isTreePanelCollapsed;
            }
            set
            {
                if (isTreePanelCollapsed != value)
                {
                    isTreePanelCollapsed = value;
                    OnPropertyChanged("IsTreePanelCollapsed");
                    if (isTreePanelCollapsed == Visibility.Visible)
                    {
                        TreeWidth = new GridLength(26, GridUnitType.Auto);
                    }
                }
            }
        }

        #endregion

        #region TreeWidth

        /// <summary>
        /// Widths are recorded only while the panel is open, so the collapsed auto width set on
        /// closing never replaces the remembered one: drag the splitter to 300, close and reopen,
        /// and the panel comes back at 300.
        /// </summary>
        public GridLength TreeWidth
        {
            get
            {
                return treewidth;
            }
            set
            {
                treewidth = value;
                OnPropertyChanged("TreeWidth");
                if (isTreePanelOpen == Visibility.Visible)
                {
                    currentTreewidth = value.Value;
                }
            }
        }

        /// <summary>
        /// LibTreeWidth and NotificationWidth notify on every assignment, whether the value changed
        /// or not.
        /// </summary>
        public GridLength LibTreeWidth
        {
            get
            {
                return libtreewidth;
            }
            set
            {
                libtreewidth = value;
                OnPropertyChanged("LibTreeWidth");
            }
        }

        public GridLength NotificationWidth
        {
            get
            {
                return notificationwidth;
            }
            set
            {
                notificationwidth = value;
                OnPropertyChanged("NotificationWidth");
            }
        }
        #endregion

        #region IsLibPanelOpen
        /// <summary>
        /// Flag that indicates whether the library tree panel is open
        /// </summary>
        public Visibility IsLibPanelOpen
        {
            get { return isLibPanelOpen; }

            set
            {
                if (isLibPanelOpen != value)
                {
                    isLibPanelOpen = value;
                    OnPropertyChanged("IsLibPanelOpen");
                    if (value == Visibility.Visible)
                    {
                        isLibPanelCollapsed = Visibility.Collapsed;
                    }
                    else
                    {
                        isLibPanelCollapsed = Visibility.Visible;
                    }
                }

            }
        }
        #endregion //IsLibPanelOpen

        #region IsLibPanelCollapsed

        /// <summary>
        /// Flag that indicates whether the library tree panel is collapsed
        /// </summary>
        public Visibility IsLibPanelCollapsed
        {
            get
            {
                return isLibPanelCollapsed;
            }

            set
            {
                if (isLibPanelCollapsed != value)
                {
                    isLibPanelCollapsed = value;
                    OnPropertyChanged("IsLibPanelCollapsed");
                }
            }
        }

        #endregion

        #region StartupViewVisibility

        /// <summary>
        /// Get the flag that indicates the visibility of ViewMode StartupScreen
        /// </summary>
        public bool StartupViewVisibility
        {
            get
            {
                return startupViewVisibility;
            }
            set
            {
                if (startupViewVisibility != value)
                {
                    startupViewVisibility = value;
                    OnPropertyChanged("StartupViewVisibility");
                }
            }
        }
        #endregion

        #region Step1ViewVisibility

        /// <summary>
        /// Get the flag that indicates the visibility of Step1ViewMode
        /// </summary>
        public bool Step1ViewVisibility
        {
            get
            {
                return step1ViewVisibility;
            }
            // LastVisibleStepId and the navigation buttons change only when step 1 becomes visible
            // while a project exists and newProjectCreated is true; hiding step 1 changes neither.
            set
            {
                if (step1ViewVisibility != value)
                {
                    step1ViewVisibility = value;
                    if (CurrentProject != null)
                    {
                        if (step1ViewVisibility && newProjectCreated)
                        {
                            CurrentProject.LastVisibleStepId = 1;
                            PreviousStepEnable = false;
                            NextStepEnable = Step2Warning;
                        }
                    }
                    OnPropertyChanged("Step1ViewVisibility");
                }
            }
        }

        #endregion

        #region Step2ViewVisibility

        /// <summary>
        /// Get the flag that indicates the visibility of Step2ViewMode
        /// </summary>
        public bool Step2ViewVisibility
        {
            get
            {
                return step2ViewVisibility;
            }
            // Becoming visible records step 2 as the last step of the project and enables
            // Previous; Next follows Step2Warning.
            set
            {
                if (step2ViewVisibility != value)
                {
                    step2ViewVisibility = value;
                    if (CurrentProject != null)
                    {
                        if (step2ViewVisibility)
                        {
                            CurrentProject.LastVisibleStepId = 2;
                            PreviousStepEnable = true;
                            NextStepEnable = Step2Warning;
                        }
                    }
                    OnPropertyChanged("Step2ViewVisibility");
                }
            }
        }

        #endregion

        #region Step3ViewVisibility

        /// <summary>
        /// Get the flag that indicates the visibility of Step3ViewMode
        /// </summary>
        public bool Step3ViewVisibility
        {
            get
            {

                return step3ViewVisibility;
            }
            // As with step 2, Next follows Step2Warning, since step 4 opens under the same
            // condition.
            set
            {
                if (step3ViewVisibility != value)
                {
                    step3ViewVisibility = value;
                    if (CurrentProject != null)
                    {
                        if (step3ViewVisibility)
                        {
                            CurrentProject.LastVisibleStepId = 3;
                            PreviousStepEnable = true;
                            NextStepEnable = Step2Warning;
                        }
                    }
                    OnPropertyChanged("Step3ViewVisibility");
                }
            }
        }

        #endregion

        #region Step4ViewVisibility

        /// <summary>
        /// Get the flag that indicates the visibility of Step4ViewMode
        /// </summary>
        public bool Step4ViewVisibility
        {
            get
            {
                return step4ViewVisibility;
            }
            // Step 4 is the last step, so Next is disabled while it shows.
            set
            {
                if (step4ViewVisibility != value)
                {

                    step4ViewVisibility = value;
                    if (CurrentProject != null)
                    {
                        if (step4ViewVisibility)
                        {
                            CurrentProject.LastVisibleStepId = 4;
                            PreviousStepEnable = true;
                            NextStepEnable = false;
                        }
                    }
                    OnPropertyChanged("Step4ViewVisibility");
                }
            }
        }

        #endregion

        #region Step1Enabled
        /// <summary>
        /// Property to indicate whether the Step1 button on Tree panel is enabled.
        /// </summary>
        public bool Step1Enabled
        {
            get { return step1Enabled; }
            set
            {
                if (step1Enabled != value)
                {
                    step1Enabled = value;
                    OnPropertyChanged("Step1Enabled");
                }
            }
        }
        #endregion //Step1Enabled
        #region Step2Enabled
        /// <summary>
        /// Property to indicate whether the Step2 button on Tree panel is enabled.
        /// </summary>
        public bool Step2Enabled
        {
            get { return step2Enabled; }
            set
            {
                if (step2Enabled != value)
                {
                    step2Enabled = value;
                    OnPropertyChanged("Step2Enabled");
                    // Next follows this flag as well, so choosing a standard on step 1 enables the
                    // next-step button.
                    NextStepEnable = step2Enabled;
                }
            }
        }
        #endregion //Step2Enabled
        #region Step3Enabled
        /// <summary>
        /// Property to indicate whether the Step3 button on Tree panel is enabled.
        /// </summary>
        public bool Step3Enabled
        {
            get { return step3Enabled; }
            set
            {
                if (step3Enabled != value)
                {
                    step3Enabled = value;
                    OnPropertyChanged("Step3Enabled");
                }
            }
        }
        #endregion //Step3Enabled
        #region Step4Enabled
        /// <summary>
        /// Property to indicate whether the Step4 button on Tree panel is enabled.
        /// </summary>
        public bool Step4Enabled
        {
            get { return step4Enabled; }
            set
            {
                if (step4Enabled != value)
                {
                    step4Enabled = value;
                    OnPropertyChanged("Step4Enabled");
                }
            }
        }
        #endregion //Step4Enabled

        #region IsoChecked
        /// <summary>
        /// Property for IsoStandard radio button.
        /// </summary>
        public bool IsoChecked
        {
            get { return isoChecked; }
            set
            {
                if (isoChecked != value)
                {
                    isoChecked = value;
                    // Needs a current project when set to true. Unchecking leaves the project
                    // standard as it is; checking the IEC button replaces it.
                    if (isoChecked)
                    {
                        currentProj.ProjectStandard = Utilities.Standard.ISO13849_1;
                       
                    }
                    OnPropertyChanged("IsoChecked");
                    // Step 2 opens once the project has a standard.
                    Step2Enabled = isoChecked || iecChecked;
                    // Both messages are sent only on a real change of the flag.
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.SafetyStandard, null);
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
                }
            }
        }
        #endregion //IsoChecked

        #region IecChecked
        /// <summary>
        /// Property for IecStandard radio button.
        /// </summary>
        public bool IecChecked
        {
            get { return iecChecked; }
            // Works like IsoChecked, except that SafetyStandard is broadcast on every assignment,
            // changed or not, and no Notifications message is sent.
            set
            {
                if (iecChecked != value)
                {
                    iecChecked = value;
                    if (iecChecked)
                    {
                        currentProj.ProjectStandard = Utilities.Standard.IEC62061;
                    }
                    OnPropertyChanged("IecChecked");
                    Step2Enabled = isoChecked || iecChecked;
                }
                Notifier.Instance.NotifyChange(EVRIVIKMessages.SafetyStandard, null);
            }
        }
        #endregion //IecChecked

        #region CreateSafetyFunction
        public ICommand NewSafetyTab
        {
            get
            {
                if (newSafetyTab == null)
                {
                    // Opens step 2; the first time after create or open it also creates the first
                    // safety function.
                    newSafetyTab = new RelayCommand(param =>
                    {
                        NewSafetyFunction();
                    }
                    );
                }
                return newSafetyTab;
            }
        }

        /// <summary>
        /// This property is required to bind the createSafetyTag command in Step3.
        /// DO NOT REMOVE!!
        /// </summary>
        public ICommand CreateSFFromStep3
        {
            get
            {
                if (createSafetyFunDesign == null)
                {
                    // Used by the step 3 popup: switches to step 2 and adds a new safety function
                    // there.
                    createSafetyFunDesign = new RelayCommand(param =>
                    {
                        CreateSafetyFunctionDesign();
                    }
                    );
                }
                return createSafetyFunDesign;
            }
        }


        public ICommand NewSafetyFunDesign
        {
            get
            {
                if (newSafetyFunDesign == null)
                {
                    newSafetyFunDesign=new RelayCommand(param =>
                    {
                        NewSafetyFunctionDesign();
                    }
                        );
                }
                return newSafetyFunDesign;
            }
        }

        public ICommand NewReport
        {
            get
            {
                if (newReport == null)
                {
                    newReport = new RelayCommand(param =>
                    {
                        NewReportDesign();
                    }
                        );
                }
                return newReport;
            }
        }
        #endregion //CreateSafetyFunction

        #region Zones

        #region ZoneRemove
        public ICommand ZoneRemove
        {
            get
            {
                if (zoneRemoveHandler == null)
                {
                    zoneRemoveHandler = new RelayCommand(param =>
                    {
                        RemoveSelectedZone();
                    }
                    );
                }
                return zoneRemoveHandler;
            }
        }

        /// <summary>
        /// The last zone is never removed, and a zone holding safety functions is removed only
        /// after OK. Its tree item and the step 2 and step 3 view models of its safety functions
        /// are dropped before the model zone itself is deleted.
        /// </summary>
        public void RemoveSelectedZone()
        {
            // zoneSelectedItem must belong to the current project; its ZoneID is matched against
            // the tree items and the safety functions' ParentZoneID.
            if (zoneSelectedItem != null && (currentProj.Zones.Count > 1))
            {
                bool deleteZone = true;
                // An empty zone goes without a question.
                if (zoneSelectedItem.SafetyFunctions.Count > 0)
                {
                    if (MessageBox.Show(Localization.Step1_removeZone_confirmation + " " + zoneSelectedItem.Name + "." + Environment.NewLine + Localization.Msg_remove_confirm,
                            Localization.Step1_removeZone_caption,
                            MessageBoxButton.OKCancel,
                            MessageBoxImage.Warning) != MessageBoxResult.OK)
                    {
                        deleteZone = false;
                    }

                }

                if (deleteZone)
                {
                    foreach (ProjectTreeViewModel pt in zonesGridItems)
                    {
                        if (pt.ZoneID == zoneSelectedItem.ZoneID)
                        {
                            zonesGridItems.Remove(pt);
                            break;
                        }
                    }
                    // Both lists lose the same entries, which keeps them index-aligned; the casts
                    // expect every entry to be a Step2ViewModel and a Step3ViewModel respectively.
                    step2VMS.RemoveAll(x => ((x as Step2ViewModel).CurrentSF.ParentZoneID == zoneSelectedItem.ZoneID));
                    step3VMS.RemoveAll(x => ((x as Step3ViewModel).CurrentSafetyFunction.ParentZoneID == zoneSelectedItem.ZoneID));
                    currentProj.DeleteZone(zoneSelectedItem);
                }


            }
            // Recomputed even when nothing was removed, reading Zones again.
            ZoneRemoveEnabler = (Zones.Count > 1) ? true : false;
        }
        #endregion

        #endregion

        #region CurrentProject

        public Project CurrentProject
        {
            get
            {
                return currentProj;
            }
            set
            {
                if (currentProj != value)
                {
                    currentProj = value;
                    OnPropertyChanged("CurrentProject");
                    // Each new project gets its own attachments view model; AttachementsVM is
                    // notified after it has been replaced.
                    attachmnetsVM = new AttachmentsComponentViewModel();
                    attachmnetsVM.AvailAttachments = currentProj;
                    OnPropertyChanged("AttachementsVM");
                }
            }
        }

        /// <summary>
        /// Get the Project Version Major
        /// </summary>
        public string Major
        {
            // ProjectVersion holds three dot-separated parts: "001.002.003" reads as Major "001",
            // Minor "002" and Build "003". An empty part reads as "000", or "001" for Build, so
            // ".." gives 000, 000 and 001, the same as a new project's "000.000.001".
            get
            {
                if (currentProj != null)
                {
                    string[] vermode = currentProj.ProjectVersion.Split('.');
                    if (string.IsNullOrEmpty(vermode[0]))
                    {
                        return "000";
                    }
                    return vermode[0];

                }
                return "000";
            }
            set
            {
                // The entered value is normalized by SCTcommon.FormatVersion and joined with the
                // other two parts read back through their getters; a current project is required.
                string version = SCTcommon.FormatVersion(value);
                currentProj.ProjectVersion = version + "." + Minor + "." + Build;
                OnPropertyChanged("Major");

            }
        }
        /// <summary>
        /// Get the Project Version Minor
        /// </summary>
        public string Minor
        {
            get
            {
                if (currentProj != null)
                {
                    string[] vermode = currentProj.ProjectVersion.Split('.');
                    if (string.IsNullOrEmpty(vermode[1]))
                    {
                        return "000";
                    }
                    return vermode[1];
                }
                return "000";
            }
            set
            {
                string version = SCTcommon.FormatVersion(value);
                currentProj.ProjectVersion = Major + "." + version + "." + Build;
                OnPropertyChanged("Minor");
            }
        }
        /// <summary>
        /// Get the Project Version Build
        /// </summary>
        public string Build
        {
            get
            {
                if (currentProj != null)
                {
                    string[] vermode = currentProj.ProjectVersion.Split('.');
                    if (string.IsNullOrEmpty(vermode[2]))
                    {
                        return "001";
                    }
                    return vermode[2];
                }
                return "001";
            }
            set
            {
                string version = SCTcommon.FormatVersion(value);
                currentProj.ProjectVersion = Major + "." + Minor + "." + version;
                OnPropertyChanged("Build");
            }
        }
        #endregion

        #region ZonesEnabled
        /// <summary>
        /// Unlike most setters here it runs in full on every assignment: it notifies, refreshes the
        /// zone headers, stores IsUseZone in the project and broadcasts SafetyZoneLevel even when
        /// the value is unchanged.
        /// </summary>
        public bool ZonesEnabled
        {
            get { return zonesEnabled; }
            set
            {
                zonesEnabled = value;
                OnPropertyChanged("ZonesEnabled");

                updateZoneVisibility();

                if (currentProj != null)
                {
                    currentProj.IsUseZone = zonesEnabled;
                }
                Notifier.Instance.NotifyChange(EVRIVIKMessages.SafetyZoneLevel, zonesEnabled);
            }
        }
        #endregion
        public Zone ZoneSelectedItem
        {
            get
            {
                return zoneSelectedItem;
            }
            set
            {
                if (zoneSelectedItem != value)
                {
                    zoneSelectedItem = value;
                    OnPropertyChanged("ZoneSelectedItem");
                }
            }
        }

        #region ZoneRemoveEnabler
        /// <summary>
        /// This property is for the zone button styling
        /// </summary>
        public bool ZoneRemoveEnabler
        {
            get
            {
                return removeEnabler;
            }
            set
            {
                if (removeEnabler != value)
                {
                    removeEnabler = value;
                    OnPropertyChanged("ZoneRemoveEnabler");
                }
            }
        }
        #endregion
        #region IsExpertMode
        /// <summary>
        /// Returns whether the app mode is set to 'expert mode'
        /// </summary>
        public bool IsExpertMode
        {
            get { return isExpertMode; }
            set
            {
                if (isExpertMode != value)
                {
                    isExpertMode = value;
                    OnPropertyChanged("IsExpertMode");
                    OnPropertyChanged("IsBasicMode");
                    // A mode change is saved to the user settings at once, broadcast under three
                    // messages, and then the zone headers and the notification list are rebuilt
                    // for the new mode.
                    Settings.Default.ExpertMode = isExpertMode;
                    Settings.Default.Save();
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.IsExpertMode, isExpertMode);
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateProperties, null);
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.SetExpert, IsExpertMode);
                    updateZoneVisibility();
                    updateNotifications();
                 
                }
            }
        }
        #endregion

        #region IsBasicMode
        /// <summary>
        /// Returns whether the app mode is set to 'basic mode'
        /// </summary>
        public bool IsBasicMode
        {
            get { return (!isExpertMode); }
            set
            {
                // Routes through IsExpertMode so both properties change and notify together.
                IsExpertMode = !value;
            }
        }
        #endregion

        #region StandardSelectionEnabled
        /// <summary>
        /// Property that indicates whether the standard selection control should be enabled or not
        /// </summary>
        public bool StandardSelectionEnabled
        {
            get { return standardSelEnabled; }
            set
            {
                if (standardSelEnabled != value)
                {
                    standardSelEnabled = value;
                    OnPropertyChanged("StandardSelectionEnabled");
                }
            }
        }
        #endregion

        #region Attachements
        public AttachmentsComponentViewModel AttachementsVM
        {
            get { return attachmnetsVM; }
        }
        #endregion

        #region CurrentPL

        /// <summary>
        /// PL related to the current SafetyFunction.
        /// </summary>
        public string CurrentPL
        {
            get
            {
                return currentPL;
            }
            set
            {
                if (!currentPL.Equals(value))
                {
                    currentPL = value;
                    OnPropertyChanged("CurrentPL");
                    // Each change recomputes ProjectWarning from the selected safety function.
                    ProjectWarning = currentSFHasWarnings();
                }

            }
        }
        #endregion //CurrentPL

        #region TargetPL

        /// <summary>
        /// PL Requirement for the project.
        /// </summary>
        public string TargetPL
        {
            get
            {
                return targetPL;
            }
            set
            {
                if (!targetPL.Equals(value))
                {
                    targetPL = value;
                    OnPropertyChanged("TargetPL");
                    ProjectWarning = currentSFHasWarnings();
                }

            }
        }
        #endregion //TargetPL

        #region CurrentSIL

        /// <summary>
        /// SIL related to the current SafetyFunction
        /// </summary>
        public string CurrentSIL
        {
            get
            {
                return currentSIL;
            }
            set
            {
                if (!currentSIL.Equals(value))
                {
                    // A value of "0" is shown as the placeholder: "0" becomes
                    // Localization.default_string while "2" stays "2".
                    currentSIL = (!value.Equals("0")) ? value : Localization.default_string;
                    OnPropertyChanged("CurrentSIL");
                    ProjectWarning = currentSFHasWarnings();
                }
            }
        }
        #endregion //CurrentSIL

        #region TargetSIL
        /// <summary>
        /// SIL Requirement for the project.
        /// </summary>
        public string TargetSIL
        {
            get
            {
                return targetSIL;
            }
            set
            {
                if (!targetSIL.Equals(value))
                {
                    // Same "0" mapping as CurrentSIL.
                    targetSIL = (!value.Equals("0")) ? value : Localization.default_string; 
  
                    OnPropertyChanged("TargetSIL");
                    ProjectWarning = currentSFHasWarnings();
                }

            }
        }
        #endregion //TargetSIL

        #region Step2Warning
        /// <summary>
        /// Property that indicates the status of CCF components in SF
        /// </summary>
        public bool Step2Warning
        {
            get
            {
                return step2Warning;
            }
            set
            {
                // Runs in full on every assignment; false disables steps 3 and 4 and the next-step
                // button but leaves the grid of the selected step 3 view model as it was.
                step2Warning = value;
                OnPropertyChanged("Step2Warning");
                NextStepEnable = step2Warning;
                // Steps 3 and 4 open, as the next-step button does, once step 2 is complete.
                Step3Enabled = step2Warning;
                Step4Enabled = step2Warning;
                // On true the selected design grid is enabled so subsystems can be placed.
                if (step2Warning && step3VMSelected != null)
                {
                    ((Step3VMSelected) as Step3ViewModel).GridEnable = true;
                }
            }
        }

        #endregion //Step2Warning

        #region LibraryVM
        public LibraryViewModel LibraryVM
        {
            get
            {
                if (libraryVM == null)
                {
                    // Built once, in license or trial mode according to the application
                    // configuration at first use.
                    bool IsLicenseMode = ApplicationConfiguration.IsLicenceMode;
                    libraryVM = new LibraryViewModel(IsLicenseMode);
                    // The main window binds its library panel once it starts: the panel lists the
                    // installed libraries from then on.
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.NotifyLibvmforliblist, null);
                }

                return libraryVM;
            }
        }
        #endregion

        /// <summary>
        /// This collection holds all the notifications 
        /// </summary>
        public ObservableCollection<Notificationsviewmodel> Notifications
        {
            get
            {
                if (notifications == null)
                {
                    notifications = new ObservableCollection<Notificationsviewmodel>();
                }

                return notifications;
            }
        }

        /// <summary>
        /// Property that indicates the visibility of notificationpanel
        /// </summary>
        public Visibility IsNotificationOpen
        {
            get { return isNotificationPanelOpen; }

            set
            {
                if (isNotificationPanelOpen != value)
                {
                    isNotificationPanelOpen = value;
                    OnPropertyChanged("IsNotificationOpen");
                    // Closing flips IsNotificationCollapsed, whose setter hides the new-warning
                    // badge and shrinks the panel to its collapsed width.
                    if (isNotificationPanelOpen == Visibility.Collapsed)
                    {
                        IsNotificationCollapsed = Visibility.Visible;
                    }
                    else
                    {
                        IsNotificationCollapsed = Visibility.Collapsed;
                        // Reopened at the panel's height in the window layout.
                        NotificationWidth = new GridLength(150);
                    }
                }

            }
        }

        /// <summary>
        /// This property indicates whether the notification panel is collapsed
        /// </summary>
        public Visibility IsNotificationCollapsed
        {
            get
            {
                return isNotificationPanelClosed;
            }

            set
            {
                if (isNotificationPanelClosed != value)
                {
                    isNotificationPanelClosed = value;
                    OnPropertyChanged("IsNotificationCollapsed");
                    // Once the collapsed marker shows, the new-warning badge is cleared and the
                    // column shrinks.
                    if (isNotificationPanelClosed == Visibility.Visible)
                    {
                        IsNewWarning = Visibility.Collapsed;  
                        NotificationWidth = new GridLength(26, GridUnitType.Auto);
                    }
                }
            }
        }

        /// <summary>
        /// Property that indicates whether the new warning image should be visible
        /// </summary>
        public Visibility IsNewWarning
        {
            get
            {
                return isNewWarning;
            }
            set
            {
                if (isNewWarning != value)
                {
                    isNewWarning = value;
                    OnPropertyChanged("IsNewWarning");
                }
            }
        }

        /// <summary>
        /// Property that indicates whether a notification is selected
        /// </summary>
        public Visibility IsNotificationSelected
        {
            get
            {
                return isNotificationSelected;
            }
            set
            {
                if (isNotificationSelected != value)
                {
                    isNotificationSelected = value;
                    OnPropertyChanged("IsNotificationSelected");
                }
            }
        }

        /// <summary>
        ///  Get or sets  THE <see cref="Notificationsviewmodel"/> which is selected in the notifications .
        /// </summary>
        public Notificationsviewmodel SelectedNotification
        {
            get { return selectedNotification; }
            set
            {
                selectedNotification = value;
                // Notifies on every assignment.
                OnPropertyChanged("SelectedNotification");
                // The copy entry of the notifications list needs a selected notification.
                IsNotificationSelected = selectedNotification == null ? Visibility.Collapsed : Visibility.Visible;
            }
        }
        /// <summary>
        /// Tracks the Open Close state of the Library Manager in the app
        /// </summary>
        public bool LibMgrOpen
        {
            get
            {
                return libmgrOpen;
            }
            set
            {
                libmgrOpen = value;
                OnPropertyChanged("LibMgrOpen");
                // Notifies on every assignment; only a close sends LibraryClosed.
                if (!libmgrOpen)
                {
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.LibraryClosed, null);
                }

            }
        }
        public ProjectListItem SelectedProject
        {
            get { return selectedproject; }
            set
            {
                if (selectedproject != value)
                {
                    selectedproject = value;
                    OnPropertyChanged("SelectedProject");
                }
            }
        }

        public ObservableCollection<LibraryMetaData> Libraries
        {
            get
            {
                if (libraries == null)
                {
                    string strexceptionPath = string.Empty;
                    // Loaded once on first read; the out path returned by GetAllLibraries is
                    // discarded.
                    libraries = LibraryManagerDA.GetAllLibraries(out strexceptionPath);
                }
                return libraries;
            }
        }

        public bool PreviousStepEnable
        {
            get { return previousStepEnable; }
            set
            {
                if (previousStepEnable != value)
                {
                    previousStepEnable = value;
                    OnPropertyChanged("PreviousStepEnable");
                }
            }
        }

        public bool NextStepEnable
        {
            get { return nextStepEnable; }
            set
            {
                if (nextStepEnable != value)
                {
                    nextStepEnable = value;
                    OnPropertyChanged("NextStepEnable");
                }
            }
        }

        public Visibility ProjectWarning
        {
            get
            {
                return projectWarning;
            }
            set
            {
                if (projectWarning != value)
                {
                    projectWarning = value;
                    OnPropertyChanged("ProjectWarning");
                }
            }
        }

        public Visibility CCFVisible
        {
            get
            {
                return ccfVisible;
            }
            set
            {
                if (ccfVisible != value)
                {
                    ccfVisible = value;
                    OnPropertyChanged("CCFVisible");
                }
            }
        }
        public CCFViewModel CCFVM
        {
            get { return ccfVM; }
        }
        public bool DeleteSFEnabled
        {
            get
            {
                return deleteSFEnabled;
            }
            set
            {
                if (deleteSFEnabled!=value)
                {
                    deleteSFEnabled = value;
                    OnPropertyChanged("DeleteSFEnabled");
                }
            }
        }

        /// <summary>
        /// Get or sets the value from application UI appearance text size checkbox state
        /// </summary>
        public bool TextSizeNormal
        {
            get
            {
                return textsizeNormal;
            }
            set
            {
                if (textsizeNormal != value)
                {
                    textsizeNormal = value;

                    // Checking a size stores 1, 2 or 3 for normal, large and largest, which
                    // SetAppSettings reads at the next start; unchecking stores nothing.
                    if (textsizeNormal)
                    {
                        Settings.Default.TextSize = 1;
                        Settings.Default.Save();
                    }

                    OnPropertyChanged("TextSizeNormal");
                }
            }
            
        }

        public bool TextSizeLarge
        {
            get
            {
                return textsizeLarge;
            }
            set
            {
                if (textsizeLarge != value)
                {
                    textsizeLarge = value;

                    if (textsizeLarge)
                    {
                        Settings.Default.TextSize = 2;
                        Settings.Default.Save();
                    }

                    OnPropertyChanged("TextSizeLarge");
                }
            }
        }

        public bool TextSizeLargest
        {
            get
            {
                return textsizeLargest;
            }
            set
            {
                if (textsizeLargest != value)
                {
                    textsizeLargest = value;

                    if (textsizeLargest)
                    {
                        Settings.Default.TextSize = 3;
                        Settings.Default.Save();
                    }

                    OnPropertyChanged("TextSizeLargest");
                }
            }
        }

        /// <summary>
        /// Get ot sets the value for english UI menu if the UI is german
        /// </summary>
        public bool EnChecked
        {
            get
            {
                return enChecked;
            }
            set
            {
                if (enChecked != value)
                {
                    enChecked = value;
                    OnPropertyChanged("EnChecked");
                }
            }
        }

        /// <summary>
        /// Get ot sets the value for German UI menu if the UI is English
        /// </summary>
        public bool DeChecked
        {
            get
            {
                return deChecked;
            }
            set
            {
                if (deChecked != value)
                {
                    deChecked = value;
                    OnPropertyChanged("DeChecked");
                    
                }
            }
        }


        /// <summary>
        /// Culture name read at startup by SetAppSettings; OnLanguageChanged compares a new choice
        /// against it and does not change it.
        /// </summary>
        public string CurrentLanguage
        {
            get;
            set;
        }

        /// <summary>
        /// Property handling Terms text area expander in splash window
        /// </summary>
        public bool SplashTermsExpand
        {
            get
            {
                return splashTermsExpand;
            }
            set
            {
                if (splashTermsExpand != value)
                {
                    splashTermsExpand = value;
                    OnPropertyChanged("SplashTermsExpand");
                }
            }
        }

        /// <summary>
        /// Property to make the visibility of Splash window in two modes about or actual.
        /// </summary>
        public bool AboutScreen
        {
            get
            {
                return aboutScreen;
            }
            set
            {
                if (aboutScreen != value)
                {
                    aboutScreen = value;
                    OnPropertyChanged("AboutScreen");
                }
            }
        }

        /// <summary>
        /// Property for making update online window visibility
        /// </summary>
        public Visibility UpdateVisible
        {
            get
            {
                return updateVisible;
            }
            set
            {
                if (updateVisible != value)
                {
                    updateVisible = value;
                    OnPropertyChanged("UpdateVisible");
                }
            }
        }

        /// <summary>
        /// ViewModel for UpdateOnlinepopup window
        /// </summary>
        public ViewModelBase UpdateOnlineVM
        {
            get
            {
                return updateOnlineVM;
            }

        }

        /// <summary>
        /// Property to make the application mouse icon in app busy time.
        /// </summary>
        public Cursor MainCursor
        {
            get
            {
                return winCursor;
            }
            set
            {
                if (winCursor != value)
                {
                    winCursor = value;
                    OnPropertyChanged("MainCursor");
                }
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }
        #endregion //Properties

        #region Methods

        public ICommand LibraryPanelClickCommand
        {
            get
            {
                if (libraryPanelClickCommand == null)
                {
                    libraryPanelClickCommand = new RelayCommand(param =>
                    {
                        libraryPanelClick();
                    }
                    );

                }
                return libraryPanelClickCommand;
            }
        }
        public ICommand ViewCommand
        {
            get
            {
                if (viewCommand == null)
                {
                    viewCommand = new RelayCommand(parm =>
                    {
                        // The parameter arrives as a string and is parsed by viewClicked.
                        viewClicked(parm);
                    }
                    );

                }
                return viewCommand;
            }
        }
        public ICommand CreateSafetyTab
        {
            get
            {
                if (createSafetyTab == null)
                {
                    createSafetyTab = new RelayCommand(param =>
                    {
                        CreateSafetyFunction();
                    }
                    );
                }
                return createSafetyTab;
            }
        }
        /// <summary>
        /// Command responsible for rendering zones
        /// </summary>
        public ICommand AddZone
        {
            get
            {
                if (addZoneClickCommand == null)
                {
                    addZoneClickCommand = new RelayCommand(param =>
                    {
                        addZoneClick();
                    }
                    );
                }

                return addZoneClickCommand;
            }
        }
        /// <summary>
        /// Command to show the splash screen with the detials about app
        /// </summary>
        public ICommand ShowAbout
        {
            get
            {
                if (showAbout == null)
                {
                    showAbout = new RelayCommand(param =>
                    {
                        // Reuses the splash view in its about layout with the terms collapsed;
                        // SplashClose switches it back to the terms layout.
                        SplashVisible = Visibility.Visible;
                        AboutScreen = true;
                        SplashTermsExpand = false;
                    }
                    );
                }
                return showAbout;
            }
        }

        /// <summary>
        /// Command to find for updates and manage projects and libraries
        /// </summary>
        public ICommand UpdateComponents
        {
            get
            {
                if (updateProjects == null)
                {
                    updateProjects = new RelayCommand(param =>
                    {
                        // Does nothing without a project; the update view model is built and
                        // searched before the popup becomes visible.
                        if (currentProj != null)
                        {
                            FindUpdatableComps();
                            UpdateVisible = Visibility.Visible;
                        }

                    }
                    );
                }
                return updateProjects;
            }
        }
        #region Step3Warning
        /// <summary>
        /// Property that indicates the status of 'Subsystems' section in SF
        /// </summary>
        public bool Step3Warning
        {
            get
            {
                return step3Warning;
            }
            set
            {
                // Step3Warning and Step4Warning notify on every assignment and drive nothing else
                // in this class.
                step3Warning = value;
                OnPropertyChanged("Step3Warning");
            }
        }
        #endregion //Step3Warning

        #region Step4Warning
        /// <summary>
        /// Property that indicates the status of 'Subsystems' section in SF
        /// </summary>
        public bool Step4Warning
        {
            get
            {
                return step4Warning;
            }
            set
            {
                step4Warning = value;
                OnPropertyChanged("Step4Warning");
            }
        }
        #endregion //Step4Warning
        #region Step2VMSelected
        public ViewModelBase Step2VMSelected
        {
            get
            {
                return step2VMSelected;
            }
            set
            {
                if (step2VMSelected != value)
                {
                    step2VMSelected = value;
                    OnPropertyChanged("Step2VMSelected");
                    // Selecting a step 2 view model also selects the step 3 view model at the same
                    // index, whose setter selects back by its index. That call stops at once
                    // because the field already holds the value: choosing entry 0 sets step 2 to
                    // A, step 3 to B, and the call back with A is a no-op.
                    if (step2VMSelected != null)
                    {
                        step2VMSelected.UpdateWorkSpace();
                        int index = step2VMS.IndexOf(step2VMSelected);
                        // A view model not in Step2VMS gives index -1 and leaves the step 3
                        // selection alone.
                        if (index >= 0)
                        {
                            Step3VMSelected = step3VMS[index];
                        }
                    }
                    // Runs on every real change, also when the new selection is null.
                    ProjectWarning = currentSFHasWarnings();
                }
            }
        }
        #endregion //Step2VMSelected
        #region Step3VMSelected
        public ViewModelBase Step3VMSelected
        {
            get
            {
                return step3VMSelected;
            }
            set
            {

                if (step3VMSelected != value)
                {
                    // The callbacks of the blocks in the old view model are cleared before
                    // switching, so blocks of a design that is no longer selected keep no
                    // callback.
                    removeSSBlockCallBacks();
                    step3VMSelected = value;
                    OnPropertyChanged("Step3VMSelected");

                    if (step3VMSelected != null)
                    {
                        step3VMSelected.UpdateWorkSpace();
                        int index = step3VMS.IndexOf(step3VMSelected);
                        if (index >= 0)
                        {
                            Step2VMSelected = step2VMS[index];
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only SSBlockViewModel entries carry a callback; arrow entries and other kinds in the
        /// list are skipped.
        /// </summary>
        private void removeSSBlockCallBacks()
        {
            if (step3VMSelected != null)
            {
                Step3ViewModel s3vm = step3VMSelected as Step3ViewModel;
                if (s3vm != null)
                {
                    foreach (ViewModelBase v in s3vm.SubsystemsList)
                    {
                        SSBlockViewModel ss = v as SSBlockViewModel;
                        if (ss != null)
                        {
                            ss.Callback = null;
                        }
                    }
                }
            }
        }
        #endregion //Step3VMSelected

        /// <summary>
        /// Property for the notification panel
        /// </summary>
        public ICommand NotificationPanel
        {
            get
            {
                if (notificationPanel == null)
                {
                    notificationPanel = new RelayCommand(param =>
                    {
                        notificationPanelClick();
                    }
                    );
                }
                return notificationPanel;
            }
        }
        /// <summary>
        /// Property for the previous step button 
        /// </summary>

        public ICommand PreviousStep
        {
            get
            {
                if (previousStep == null)
                {
                    previousStep = new RelayCommand(param =>
                    {
                        SelectPrevousStep();
                    }
                    );
                }

                return previousStep;
            }
        }

        /// <summary>
        /// Property for the next step button
        /// </summary>
        public ICommand NextStep
        {

            get
            {
                if (nextStep == null)
                {
                    nextStep = new RelayCommand(param =>
                    {
                        SelectNextStep();
                    }
                    );
                }

                return nextStep;
            }
        }

        /// <summary>
        /// Property for Language menu command
        /// </summary>
        public ICommand SelectLanguageCommand
        {
            get
            {
                if (selectLanguageCommand == null)
                {
                    selectLanguageCommand = new RelayCommand(parm =>
                    {
                        OnLanguageChanged(parm);
                    }
                    );
                }
                return selectLanguageCommand;
            }
        }

        public ICommand SelectProjectCommand
        {

            get
            {
                if (selectProjectCommand == null)
                {
                    selectProjectCommand = new RelayCommand(param =>
                    {
                        // OnProjectSelectionChanged acts only if newProjectCreated is already
                        // true; the flag is set afterwards, so later selections from the list
                        // rebuild the steps while it stays true. The wait cursor covers the
                        // rebuild.
                        MainCursor = Cursors.Wait;
                        OnProjectSelectionChanged();
                        newProjectCreated = true;
                        MainCursor = Cursors.Arrow;
                    }
                    );
                }

                return selectProjectCommand;
            }
        }

        #region Project creation
        /// <summary>
        /// Creates a new project with one zone, or only shows Step1 if a new project was already created.
        /// </summary>
        private void CreateNewProject()
        {
            // A new project takes its ID from ProjectCount, so the third one gets ID 3 and the
            // localized default name followed by "_3"; CheckifProjectEdit compares against that
            // name and against version "000.000.001" to tell an untouched project. CurrentProject
            // must be set before createNewZone, which adds the zone to it.
            if (!newProjectCreated)
            {
                Project newProject = new Project();
                newProject.CreatedDate = DateTime.Now.ToShortDateString();
                newProject.ModifiedDate = DateTime.Now.ToShortDateString();
                // Pre-increment, so the first project in a run gets ID 1.
                newProject.ProjectID = ++ProjectCount;
                newProject.ProjectName = string.Format("{0}_{1}", Localization.defaultProjectName, newProject.ProjectID);
                newProject.ProjectVersion = "000.000.001";
                controller.AddProject(newProject);
                Projects.Add(newProject);
                OnPropertyChanged("Projects");
                CurrentProject = newProject;
                // Resets the step flags, the standard buttons and the PL and SIL headers so
                // nothing of the previous project shows.
                InitializeVariables();
                StartupViewVisibility = false;
                Step1Enabled = true;
                zonesGridItems.Clear();
                createNewZone();
                // The single new zone becomes the target of the first safety function.
                zoneSelectedItem = CurrentProject.Zones[0];
                OnPropertyChanged("Major");
                OnPropertyChanged("Minor");
                OnPropertyChanged("Build");
                Notifier.Instance.NotifyChange(EVRIVIKMessages.SafetyStandard, null);
                updateNotifications();
                IsNewWarning = Visibility.Collapsed;
                newProjectCreated = true;
                // Selections are cleared before the lists so no selection points at a removed view
                // model; clearing Step3VMSelected also drops the block callbacks. The step 2 and
                // step 3 view models unregister their messages before they are removed.
                Step2VMSelected = null;
                Step3VMSelected = null;
                UnregisterAllStep2Vms();
                step2VMS.Clear();
                UnregisterAllStep3Vms();
                step3VMS.Clear();
            }
            // These run on both paths, so a call with newProjectCreated already true only returns
            // the view to step 1.
            Step1ViewVisibility = true;
            PreviousStepEnable = false;
            Step2ViewVisibility = false;
            Step3ViewVisibility = false;
            Step4ViewVisibility = false;
        }

        /// <summary>
        /// The tree item copies the current mode and zone setting; ZoneRemoveEnabler turns on once
        /// a second zone exists.
        /// </summary>
        private void createNewZone()
        {
            Zone zone = new Zone();
            CurrentProject.AddZone(zone);
            ProjectTreeViewModel treeVM = new ProjectTreeViewModel(zone);
            treeVM.IsExpertMode = isExpertMode;
            treeVM.IsZoneHeaderVisible = ZonesEnabled;
            treeVM.IsSafetyZoneLevel = zonesEnabled;
            ZonesGridItems.Add(treeVM);
            updateZoneVisibility();
            OnPropertyChanged("ZonesGridItems");
            OnPropertyChanged("Zones");
            ZoneRemoveEnabler = Zones.Count > 1;
        }
        #endregion

        #region Safety functions
        /// <summary>
        /// Adds a safety function with a unique default name to the selected zone.
        /// </summary>
        private void CreateSafetyFunction(SafetyFunction safetyFunction = null)
        {
            // A null argument gives a blank safety function in the current standard and mode.
            if (safetyFunction == null)
            {
                safetyFunction = new SafetyFunction() { IsoStandard = isoChecked, IsExpertMode = isExpertMode };
            }
            // Hooked before the function is added so later PL or SIL changes update the header
            // values through updateCurrentPL.
            safetyFunction.updateCurrentPL += new EventHandler(updateCurrentPL);
            if (zoneSelectedItem == null)
            {
                zoneSelectedItem = currentProj.Zones[0];
            }

            int number = 1;
            string sfName = string.Empty;
            // Picks the lowest unused number across all zones: with names numbered 1 and 3 present
            // it stops at 2, with 1 and 2 present it goes on to 3. The candidate name is written
            // to the function on each try.
            while (true)
            {
                int found = 0;
                sfName = safetyFunction.SafetyFunctionName = Localization.main_AddSF_tooltip + " " + number.ToString(CultureInfo.InvariantCulture);
                foreach (Zone zone in currentProj.Zones)
                {
                    if (zone.SafetyFunctions.FirstOrDefault(x => x.SafetyFunctionName.Equals(sfName)) != null)
                    {
                        found++;
                    }
                }
                if (found == 0)
                {
                    break;
                }
                number++;
            }

            // The ID counts all safety functions of the project plus one, taken before this one is
            // added: with four already present the new one gets ID 5.
            int total = getTotalSafetyFunctions();
            safetyFunction.ID = new ItemID(total + 1);
            safetyFunction.SafetyFunctionName = sfName;
            zoneSelectedItem.AddSafetyFunction(safetyFunction);

            // The step view models copy the zone, mode and standard flags as they are at this
            // moment.
            Step2ViewModel step2vm = new Step2ViewModel() { IsZonesEnabled = ZonesEnabled, IsExpertMode = isExpertMode, IsoChecked = isoChecked, IecChecked = iecChecked, CurrentSF = safetyFunction };
            Step3ViewModel step3vm = new Step3ViewModel() { Iso = isoChecked, Iec = iecChecked, IsExpert = isExpertMode, CurrentSafetyFunction = safetyFunction };
            // Both are added before selecting, so the index lookup in Step2VMSelected finds the
            // step 3 partner.
            Step2VMS.Add(step2vm);
            Step3VMS.Add(step3vm);
            Step2VMSelected = step2vm;
            updateNotifications();
            // Deleting stays disabled while only one safety function exists.
            DeleteSFEnabled = Step2VMS.Count > 1;
            ProjectController.GetInstance.CurrentProject.UpdateIds();
            updateNotifications();
        }

        /// <summary>
        /// Sums the safety functions over all zones of the current project; a zone without any adds
        /// zero.
        /// </summary>
        private int getTotalSafetyFunctions()
        {
            int total = 0;
            foreach (Zone zone in currentProj.Zones)
            {
                total += zone.SafetyFunctions.Count;
            }
            return total;
        }

        /// <summary>
        /// Adds a copied safety function to the selected zone under a unique copy name.
        /// </summary>
        private void AddSafetyFunction(object sfObject)
        {
            // Paste path. A payload that is not a SafetyFunction becomes a blank one. The function
            // is rejected while the project has no standard, when its standard differs from the
            // project's, or when it differs from the first function already in the target zone.
            SafetyFunction sf = sfObject as SafetyFunction;
            if (sf == null)
            {
                sf = new SafetyFunction() { IsoStandard = isoChecked, IsExpertMode = isExpertMode };
            }
            if (zoneSelectedItem == null)
            {
                zoneSelectedItem = currentProj.Zones[0];
            }
            if (CurrentProject.ProjectStandard.Equals(Standard.None))
            {
                MessageBox.Show(Localization.CheckProjectStandard, Localization.ERR_Type_Warning,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if ((sf.IsoStandard && CurrentProject.ProjectStandard.Equals(Standard.IEC62061)) || (!sf.IsoStandard && CurrentProject.ProjectStandard.Equals(Standard.ISO13849_1)))
            {
                MessageBox.Show(Localization.SF_Paste_StdMismatch, Localization.ERR_Type_Warning,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (ZoneSelectedItem.SafetyFunctions.Count != 0)
            {
                if (sf.IsoStandard.Equals(!ZoneSelectedItem.SafetyFunctions[0].IsoStandard))
                {
                    MessageBox.Show(Localization.SF_Paste_StdMismatch, Localization.ERR_Type_Warning,
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }
            // Marks step 2 as entered so NewSafetyFunction does not clear the lists and add a
            // blank function on top of the pasted one.
            firstTimeInStep2 = true;
            // The first pasted function sets the controller's calculation standard and locks the
            // standard selection.
            if (StandardSelectionEnabled)
            {
                controller.SetCalculationStandard(currentProj.ProjectStandard);
                StandardSelectionEnabled = false;
            }
            sf.updateCurrentPL += new EventHandler(updateCurrentPL);

            int copyNumber = 2;
            bool found = false;
            string copyIndex = string.Empty;
            string baseName = sf.SafetyFunctionName;
            // Base name: when the name contains Localization.Copy_name, its first eight characters
            // are dropped; a remainder starting with "(" also loses everything up to and including
            // its first space, which removes a copy number added by the loop below. Without such a
            // space, or with nothing left, the full original name is the base.
            if (baseName.Contains(Localization.Copy_name))
            {
                baseName = baseName.Substring(8, baseName.Length - 8);
                if (!string.IsNullOrEmpty(baseName))
                {
                    if (baseName[0] == '(')
                    {
                        int pos = 0;
                        for (; pos < baseName.Length; pos++)
                        {
                            if (baseName[pos] == ' ')
                            {
                                found = true;
                                break;
                            }
                        }
                        if (found && pos + 1 < baseName.Length)
                        {
                            baseName = baseName.Substring(pos + 1, baseName.Length - (pos + 1));
                        }
                        else
                        {
                            baseName = sf.SafetyFunctionName;
                        }
                    }
                }
                else
                {
                    baseName = sf.SafetyFunctionName;
                }
            }

            string newSFName;
            // Tries Copy_name plus the base, then with "(2) ", "(3) " and so on inserted between
            // them, until no zone holds that name; if the first two are taken, the name with "(3)
            // " is used.
            while (true)
            {
                found = true;
                newSFName = Localization.Copy_name + copyIndex + baseName;
                foreach (Zone zone in currentProj.Zones)
                {
                    if (zone.SafetyFunctions.FirstOrDefault(x => x.SafetyFunctionName.Equals(newSFName)) != null)
                    {
                        found = false;
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
                copyIndex = "(" + copyNumber.ToString(CultureInfo.InvariantCulture) + ") ";
                copyNumber++;
            }

            int total = getTotalSafetyFunctions();
            sf.ID = new ItemID(total + 1);
            sf.SafetyFunctionName = newSFName;
            zoneSelectedItem.AddSafetyFunction(sf);

            Step2ViewModel step2vm = new Step2ViewModel() { IsZonesEnabled = ZonesEnabled, IsExpertMode = isExpertMode, IsoChecked = isoChecked, IecChecked = iecChecked, CurrentSF = sf };
            // The step 2 view model is preset from the stored risk data: a manual PL or SIL
            // selects the list entry at the enum value minus one, and an estimated one restores
            // its risk parameters.
            if (step2vm.IsoChecked)
            {
                if (sf.ManualPL)
                {
                    step2vm.PLSelectedItem = (int)sf.RequiredPL - 1;
                }
                else if (sf.EstimatedPL)
                {
                    step2vm.SSelected = sf.S1;
                    step2vm.FSelected = sf.F1;
                    step2vm.PSelected = sf.P1;
                }
            }
            else if (sf.ManualSIL)
            {
                step2vm.SILSelectedItem = (int)sf.RequiredSIL - 1;
            }
            else if (sf.EstimatedSIL)
            {
                step2vm.SILSSelected = sf.Severity;
                step2vm.SILFSelected = sf.Frequency;
                step2vm.SILPSelected = sf.Occurance;
                step2vm.SILPASelected = sf.Avoiding;
                step2vm.SILFChecked = sf.Duration;
            }
            Step2VMS.Add(step2vm);
            sf.updateCurrentPL += new EventHandler(updateCurrentPL);
            // OpenSubsystems adds the step 3 partner before the selection below, keeping the lists
            // aligned.
            OpenSubsystems(sf, false);
            Step2VMSelected = step2vm;
            // Recalculated after the view models exist, and the notification list is rebuilt
            // afterwards.
            sf.Calculate();
            Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
            ProjectController.GetInstance.CurrentProject.UpdateIds();
            updateNotifications();
            DeleteSFEnabled = Step2VMS.Count > 1;
        }

        /// <summary>
        /// Only the header visibility follows ZonesEnabled here; IsSafetyZoneLevel is set when a
        /// tree item is created.
        /// </summary>
        private void updateZoneVisibility()
        {
            foreach (ProjectTreeViewModel treeVM in zonesGridItems)
            {
                treeVM.IsZoneHeaderVisible = ZonesEnabled;
            }
        }

        private void SelectZone(object param)
        {
            // Only a boxed int is accepted; an id that matches no zone leaves the selection
            // unchanged.
            if (param != null && param.GetType() == typeof(int))
            {
                int zoneId = (int)param;
                foreach (Zone zone in currentProj.Zones)
                {
                    if (zoneId == zone.ZoneID)
                    {
                        ZoneSelectedItem = zone;
                        return;
                    }
                }
            }
        }

        private void updateCurrentPL(object sender, EventArgs e)
        {
            SafetyFunction sf = sender as SafetyFunction;
            if (sf == null)
            {
                return;
            }
            // Only the active standard updates: ISO writes CurrentPL, IEC writes CurrentSIL as the
            // SIL number. A level equal to its enum's default value is shown as the placeholder.
            if (isoChecked)
            {
                CurrentPL = sf.Performancelevel != default(PerformanceLevel) ? sf.Performancelevel.ToString() : Localization.default_string;
                return;
            }
            if (iecChecked)
            {
                CurrentSIL = sf.SILCL != default(SILCL) ? ((int)sf.SILCL).ToString(CultureInfo.CurrentCulture) : Localization.default_string;
            }
        }
        #endregion

        #region Step navigation
        private void NewSafetyFunction()
        {
            Step1ViewVisibility = false;
            Step2ViewVisibility = true;
            Step3ViewVisibility = false;
            Step4ViewVisibility = false;
            // On the first entry after create or open, while no safety function is loaded, the
            // lists are cleared, one safety function is created and the standard is locked; later
            // entries only switch the view.
            if (!firstTimeInStep2)
            {
                controller.SetCalculationStandard(currentProj.ProjectStandard);
                UnregisterAllStep2Vms();
                step2VMS.Clear();
                UnregisterAllStep3Vms();
                step3VMS.Clear();
                CreateSafetyFunction();
                firstTimeInStep2 = true;
                StandardSelectionEnabled = false;
            }
            PreviousStepEnable = true;
            NextStepEnable = step2Warning;
        }

        private void NewSafetyFunctionDesign()
        {
            Step1ViewVisibility = false;
            // Locks the standard and, below, refreshes the workspace of the selected design before
            // it shows.
            StandardSelectionEnabled = false;
            Step2ViewVisibility = false;
            Step3ViewVisibility = true;
            Step4ViewVisibility = false;
            if (!firstTimeInStep3)
            {
                firstTimeInStep3 = true;
            }
            if (step3VMSelected != null)
            {
                step3VMSelected.UpdateWorkSpace();
            }
            PreviousStepEnable = true;
            NextStepEnable = step2Warning;
        }

        private void NewReportDesign()
        {
            Step1ViewVisibility = false;
            StandardSelectionEnabled = false;
            Step2ViewVisibility = false;
            Step3ViewVisibility = false;
            Step4ViewVisibility = true;
            PreviousStepEnable = true;
            NextStepEnable = false;
            // Switches to step 4 and then pushes the project's report settings to it.
            UpdateReportProperties();
        }

        /// <summary>
        /// Sends the report settings of the current project to the report view.
        /// </summary>
        private void UpdateReportProperties()
        {
            // Every stored report option is sent as its own message; a current project is
            // required.
            Notifier.Instance.NotifyChange(EVRIVIKMessages.ReportLanguage, currentProj.ReportLanguage);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.ReportFormat, currentProj.ReportFormat);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.ToolIconChecked, currentProj.TooIconChecked);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.FrontPageChecked, currentProj.FrontPageChecked);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.ProjectInfoChecked, currentProj.ProjectInfoChecked);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.RiskEvalChecked, currentProj.RiskEvalChecked);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.SFOverviewChecked, currentProj.SFOverviewChecked);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.SFDesignChecked, currentProj.SFDesignChecked);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.LogicalDiagramsSel, currentProj.LogicalDiagramsChecked);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.ComponentDescSel, currentProj.ComponentDescChecked);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.SSystemCompositionSel, currentProj.CompositionSSystemChecked);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.LiabilityChecked, currentProj.LiabilityChecked);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.AssessmentChecked, currentProj.AssessmentChecked);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.RefListChecked, currentProj.RefListChecked);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.CompanyHeader, currentProj.CompanyHeader);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.CompanyAddress, currentProj.CompanyAddress);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.CompanyInformation, currentProj.CompanyInformation);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.CompanyIcon, currentProj.CompanyIcon);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.IsLicenseVersion, ApplicationConfiguration.IsLicenceMode);
        }

        private void CreateSafetyFunctionDesign()
        {
            // Step 2 becomes visible first so the safety function created next is shown there.
            Step2ViewVisibility = true;
            Step3ViewVisibility = false;
            CreateSafetyFunction();
        }
        #endregion

        #region OpenProject
        private void OpenProject()
        {
            // The flag stays set for the whole dialog and open, and is cleared afterwards whatever
            // the outcome.
            isProjOpenedClosed = true;
            string defExtn = "SafetyProject";
            OpenFileDialog dlgOpenProj = new OpenFileDialog();
            dlgOpenProj.FileName = Localization.main_DefaultFileName;
            dlgOpenProj.DefaultExt = "." + defExtn;
            dlgOpenProj.Filter = " (." + defExtn + ")|*." + defExtn + "| (.*)|*.*";
            // Cancelling the dialog changes nothing.
            bool? result = dlgOpenProj.ShowDialog();
            if (result == true)
            {
                // Stores the chosen path with the default extension text removed.
                OpenedProjectPath = dlgOpenProj.FileName.Replace(dlgOpenProj.DefaultExt, "");
                if (OpenedProjectPath.EndsWith(".", StringComparison.Ordinal))
                {
                    OpenedProjectPath = OpenedProjectPath.Replace(".", "");
                }
                OpenFile(dlgOpenProj.FileName);
            }
            isProjOpenedClosed = false;
        }

        /// <summary>
        /// Unpacks the project file, verifies its checksum and loads it as a new active project.
        /// </summary>
        private void OpenFile(string filepath)
        {
            // This number is passed to the unzip step; the loaded project gets a further number
            // from ProjectCount below.
            int projectId = ++ProjectCount;
            // A file that is open already is not opened a second time.
            if (Projects != null && Projects.Count > 0 && Projects.Where(p => !string.IsNullOrEmpty(p.OpenProjname) && p.OpenProjname.Equals(filepath)).FirstOrDefault() != null)
            {
                // A path already open in another project is refused before anything is unzipped.
                MessageBox.Show(Localization.main_fileopen, Localization.Caption);
                return;
            }
            if (!string.IsNullOrEmpty(filepath))
            {
                MainCursor = Cursors.Wait;
                string tempPath = SCTcommon.GetApplicationPath() + "\\Temp\\";
                string unzipFile = string.Empty;
                // Unzip returns the path of the extracted project file through unzipFile; on
                // failure whatever was extracted is removed.
                if (!LibraryManagerHelper.Unzip(filepath, tempPath, true, ref unzipFile, projectId))
                {
                    MessageBox.Show(string.Format(Localization.Project_open_failed, Path.GetFileName(filepath)), Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Error);
                    MainCursor = Cursors.Arrow;
                    DeleteUnzippedfiles(unzipFile, filepath);
                    return;
                }

                // The checksum routine runs on the file under an .xml name, with the path quoted;
                // the file is moved back to its original name whether the check passes or fails,
                // and ProjectController.Open reads it under that name.
                string xmlFile = tempPath + Path.GetFileNameWithoutExtension(unzipFile) + ".xml";
                try
                {
                    // A failed move lands in the IOException handler, which reports it as a
                    // checksum failure.
                    File.Move(unzipFile, xmlFile);
                    // A result of -1 means the check failed; the file is renamed back before
                    // cleanup.
                    if (CheckSumWrapper.VerifyCRC("\"" + xmlFile + "\"") == -1)
                    {
                        MessageBox.Show(string.Format(Localization.Project_open_CRC_failed, Path.GetFileName(filepath)), Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Error);
                        MainCursor = Cursors.Arrow;
                        File.Move(xmlFile, unzipFile);
                        DeleteUnzippedfiles(unzipFile, filepath);
                        return;
                    }
                    File.Move(xmlFile, unzipFile);
                }
                catch (IOException)
                {
                    MessageBox.Show(string.Format(Localization.Project_open_CRC_failed, Path.GetFileName(filepath)), Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Error);
                    MainCursor = Cursors.Arrow;
                    DeleteUnzippedfiles(unzipFile, filepath);
                    return;
                }

                // A null project means the XML could not be loaded.
                Project proj = ProjectController.Open(unzipFile);
                if (proj == null)
                {
                    MessageBox.Show(string.Format(Localization.Project_open_failed, Path.GetFileName(filepath)), Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Error);
                    MainCursor = Cursors.Arrow;
                    DeleteUnzippedfiles(unzipFile, filepath);
                    return;
                }

                if (proj.Zones != null)
                {
                    // Stored icon and attachment paths keep only their file names and are rebased
                    // onto the unzip folder: for a working file ending in LineUnzip.SafetyProject
                    // the base ends in Line, project files go to Line\Project, safety function
                    // files to Line\<SFId>, subsystem files one level deeper and element files one
                    // more.
                    string projDir = unzipFile.Replace("Unzip.SafetyProject", "");
                    string projAttachDir = projDir + "\\Project";
                    updateAttachmenpaths(proj.AttachmentsList, projAttachDir);
                    if (!string.IsNullOrEmpty(proj.CompanyIcon))
                    {
                        // The company icon is rebased onto the Project folder only when one is
                        // set.
                        proj.CompanyIcon = projAttachDir + "\\" + Path.GetFileName(proj.CompanyIcon);
                    }
                    foreach (Zone zone in proj.Zones)
                    {
                        if (zone.SafetyFunctions != null)
                        {
                            foreach (SafetyFunction sf in zone.SafetyFunctions)
                            {
                                string sfDir = projDir + "\\" + sf.SFId;
                                updateAttachmenpaths(sf.AttachmentsList, sfDir);
                                if (sf.Subsystems != null)
                                {
                                    foreach (Subsystem ss in sf.Subsystems)
                                    {
                                        string ssDir = projDir + "\\" + sf.SFId + "\\" + ss.SSId;
                                        if (!string.IsNullOrEmpty(ss.IconFilePath))
                                        {
                                            ss.IconFilePath = ssDir + "\\" + Path.GetFileName(ss.IconFilePath);
                                        }
                                        updateAttachmenpaths(ss.AttachmentsList, ssDir);
                                        if (ss.Channels != null)
                                        {
                                            foreach (Channel ch in ss.Channels)
                                            {
                                                if (ch.Elements != null)
                                                {
                                                    foreach (Element ele in ch.Elements)
                                                    {
                                                        // Each element is converted from obsolete DC measure
                                                        // values as it loads.
                                                        ele.HandleObsoleteDCMeasure();
                                                        string eleDir = projDir + "\\" + sf.SFId + "\\" + ss.SSId + "\\" + ele.SSEId;
                                                        if (!string.IsNullOrEmpty(ele.IconFilePath))
                                                        {
                                                            ele.IconFilePath = eleDir + "\\" + Path.GetFileName(ele.IconFilePath);
                                                        }
                                                        updateAttachmenpaths(ele.AttachmentsList, eleDir);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                StartupViewVisibility = false;
                Step1Enabled = true;
                // Cleared here and set again by OpenSafetyFunction when the file holds safety
                // functions.
                firstTimeInStep2 = false;
                // ProjDir keeps the unzipped working file and OpenProjname the file the user
                // chose; SaveProject writes to these without asking again.
                proj.ProjDir = unzipFile;
                proj.OpenProjname = filepath;
                // Each load unzips into its own numbered folder, so ProjDir is new here; the
                // file itself is checked against the open projects before it is unzipped.
                if (Projects.Count(p => p.ProjDir == proj.ProjDir) > 0)
                {
                    MessageBox.Show(string.Format(Localization.Project_alreadyopen, proj.ProjectName), Localization.ERR_Type_Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                    MainCursor = Cursors.Arrow;
                    return;
                }

                // openProjectCreated blocks OnProjectSelectionChanged while the project is added
                // and selected below.
                openProjectCreated = true;
                isProjOpenedClosed = true;
                // ProjectID is taken from ProjectCount again, so it differs from the number used
                // for the unzip step above.
                proj.ProjectID = ++ProjectCount;
                controller.AddProject(proj);
                // After binding, the project is saved beside the working file under the same name
                // plus "2", e.g. LineUnzip2.SafetyProject, as the reference CheckifProjectEdit
                // compares against when closing.
                controller.BindEventsonOpen(proj);
                // create a new save file to monitor changes in close/open 
                controller.Save(proj.ProjectID, Path.GetDirectoryName(unzipFile) + "\\" + Path.GetFileNameWithoutExtension(unzipFile) + "2.SafetyProject");
                Projects.Add(proj);
                CurrentProject = proj;
                openfile = true;
                // openfile suppresses recalculation of the loaded safety functions during the
                // rebuild.
                OpenSwitchProject(false);
                openfile = false;
                openProjectCreated = false;
                // Moves the file to the top of the recent list, or adds it there.
                AddinRecentProject(filepath);
                MainCursor = Cursors.Arrow;
                isProjOpenedClosed = false;
            }
        }

        /// <summary>
        /// A null list is skipped; each path keeps only its file name below dir.
        /// </summary>
        private static void updateAttachmenpaths(Collection<Attachments> attlist, string dir)
        {
            if (attlist != null)
            {
                foreach (Attachments att in attlist)
                {
                    att.FilePath = dir + "\\" + Path.GetFileName(att.FilePath);
                }
            }
        }

        /// <summary>
        /// Removes the working file, its .xml twin and the folder named after it:
        /// "...\LineUnzip.SafetyProject" loses "SafetyProject" and then "Unzip." to give
        /// "...\Line". Any error is ignored.
        /// </summary>
        private static void DeleteUnzippedfiles(string projpath, string openedfile)
        {
            try
            {
                if (File.Exists(projpath))
                {
                    File.Delete(projpath);
                }
                if (File.Exists(projpath.Replace("SafetyProject", "xml")))
                {
                    File.Delete(projpath.Replace("SafetyProject", "xml"));
                }
                string unzipDir = projpath.Replace("SafetyProject", "");
                unzipDir = unzipDir.Replace("Unzip.", "");
                if (Directory.Exists(unzipDir))
                {
                    Directory.Delete(unzipDir, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds all step view models for the current project.
        /// </summary>
        private void OpenSwitchProject(bool bUpdateProject = false)
        {
            // Rebuilds in a fixed order: clear old view models and tree items, point the
            // controller at this project, set the standard flags, rebuild the tree items, apply
            // the zone setting, show the stored step, bind events, and build one step 2 and step 3
            // view model per safety function.
            UnregisterAllStep2Vms();
            step2VMS.Clear();
            UnregisterAllStep3Vms();
            step3VMS.Clear();
            zonesGridItems.Clear();
            // The controller must be switched before the standard flags run, since IsoChecked and
            // IecChecked broadcast SafetyStandard.
            ProjectController.GetInstance.SwitchProject(currentProj.ProjectID);
            OnPropertyChanged("Major");
            OnPropertyChanged("Minor");
            OnPropertyChanged("Build");
            // IsoChecked runs first; it only ever writes ISO, which is then already the project
            // standard, so the IecChecked comparison still sees the loaded standard.
            IsoChecked = currentProj.ProjectStandard == Standard.ISO13849_1;
            IecChecked = currentProj.ProjectStandard == Standard.IEC62061;
            OnPropertyChanged("Projects");
            foreach (Zone zone in CurrentProject.Zones)
            {
                ProjectTreeViewModel treeVM = new ProjectTreeViewModel(zone);
                treeVM.IsExpertMode = IsExpertMode;
                treeVM.IsSafetyZoneLevel = zonesEnabled;
                zonesGridItems.Add(treeVM);
            }
            // Applied after the tree items exist so updateZoneVisibility reaches each of them.
            ZonesEnabled = currentProj.IsUseZone;
            OnPropertyChanged("Zones");
            CheckStepViewVisibility();
            controller.SetCalculationStandard(currentProj.ProjectStandard);
            controller.BindEventsonOpen(currentProj);
            // Re-enabled here and locked again by OpenSafetyFunction when any safety function
            // exists.
            StandardSelectionEnabled = true;
            OpenSafetyFunction(bUpdateProject);
            updateNotifications();
            ProjectController.GetInstance.CurrentProject.UpdateIds();
            updateNotifications();
            // The paste menus follow the clipboard content against the project now shown.
            UpdateMenu();
        }

        private void OpenSafetyFunction(bool bUpdateProject)
        {
            int sfCount = 0;
            // The first zone becomes the target zone, so the project needs at least one zone.
            zoneSelectedItem = currentProj.Zones[0];
            foreach (Zone zone in currentProj.Zones)
            {
                if (zone.SafetyFunctions != null && zone.SafetyFunctions.Count > 0)
                {
                    firstTimeInStep2 = true;
                    StandardSelectionEnabled = false;
                    foreach (SafetyFunction sf in zone.SafetyFunctions)
                    {
                        // Safety functions are numbered 1, 2, 3 and so on in zone order, replacing
                        // the IDs from the file; the selection ends on the last one.
                        sf.ID = new ItemID(++sfCount);
                        sf.updateCurrentPL += new EventHandler(updateCurrentPL);
                        Step2ViewModel step2vm = new Step2ViewModel() { IsZonesEnabled = ZonesEnabled, IsExpertMode = isExpertMode, IsoChecked = isoChecked, IecChecked = iecChecked, CurrentSF = sf };
                        if (step2vm.IsoChecked)
                        {
                            if (sf.ManualPL)
                            {
                                step2vm.PLSelectedItem = (int)sf.RequiredPL - 1;
                            }
                            else if (sf.EstimatedPL)
                            {
                                step2vm.SSelected = sf.S1;
                                step2vm.FSelected = sf.F1;
                                step2vm.PSelected = sf.P1;
                            }
                        }
                        else if (sf.ManualSIL)
                        {
                            step2vm.SILSelectedItem = (int)sf.RequiredSIL - 1;
                        }
                        else if (sf.EstimatedSIL)
                        {
                            // Unlike the paste path, the estimated-SIL texts are also filled from
                            // the stored indexes.
                            step2vm.SILSText = SCTcommon.ConvertSevirityIndexToString(sf.Severity);
                            step2vm.SILFText = SCTcommon.ConvertFrequencyIndexToString(sf.Frequency, sf.Duration);
                            step2vm.SILPText = SCTcommon.ConvertProbabilityIndexToString(sf.Occurance);
                            step2vm.SILPAText = SCTcommon.ConvertLimitingHarmIndexToString(sf.Avoiding);
                            step2vm.SILSSelected = sf.Severity;
                            step2vm.SILFSelected = sf.Frequency;
                            step2vm.SILPSelected = sf.Occurance;
                            step2vm.SILPASelected = sf.Avoiding;
                            step2vm.SILFChecked = sf.Duration;
                        }
                        Step2VMS.Add(step2vm);
                        sf.updateCurrentPL += new EventHandler(updateCurrentPL);
                        OpenSubsystems(sf, bUpdateProject);
                        Step2VMSelected = step2vm;
                        // Skipped while a file is being opened; done otherwise, e.g. on a switch
                        // or update.
                        if (!openfile)
                        {
                            sf.Calculate();
                        }
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
                    }
                }
            }
            DeleteSFEnabled = Step2VMS.Count > 1;
        }

        private void OpenSubsystems(SafetyFunction sf, bool bUpdateProject)
        {
            int ssCount = 1;
            // A step 3 view model is added even when the function has no subsystems, keeping the
            // lists aligned. Subsystems are numbered under the function: for function 2 with three
            // subsystems the IDs are (2,1), (2,2), (2,3) and ssCount ends at 4.
            Step3ViewModel step3vm = new Step3ViewModel() { CurrentSafetyFunction = sf, Iso = isoChecked, Iec = iecChecked, IsExpert = isExpertMode };
            Step3VMS.Add(step3vm);
            foreach (Subsystem ss in sf.Subsystems)
            {
                ss.ID = new ItemID(sf.ID.SFID, ssCount);
                ss.OwningContainer = sf;
                ssCount++;
            }
            // ssCount above 1 means at least one subsystem, so the existing blocks are built,
            // passing the update flag through.
            if (ssCount > 1)
            {
                step3vm.AddExistingSubsystem(false, bUpdateProject);
            }
        }
        #endregion

        #region Panels
        public void TreePanelClick()
        {
            // Toggles through IsTreePanelOpen so the column width follows.
            if (isTreePanelOpen == Visibility.Visible)
            {
                IsTreePanelOpen = Visibility.Collapsed;
            }
            else
            {
                IsTreePanelOpen = Visibility.Visible;
            }
        }

        public void libraryPanelClick()
        {
            if (isLibPanelOpen == Visibility.Visible)
            {
                hideLibraryPanel();
            }
            else
            {
                showLibraryPanel();
            }
        }

        private void showLibraryPanel()
        {
            IsLibPanelOpen = Visibility.Visible;
        }

        private void hideLibraryPanel()
        {
            IsLibPanelOpen = Visibility.Collapsed;
        }

        private void addZoneClick()
        {
            createNewZone();
        }
        #endregion

        #region Tree selection
        /// <summary>
        /// Shows the step and block that belongs to the node selected in the project tree.
        /// </summary>
        private void treeSelectionChanged(object obj)
        {
            // level encodes the node kind: 0 safety function, 1 subsystem, 2 channel, 3 element.
            // Types are compared exactly, so any other object, derived types included, leaves id
            // null and only refreshes the menus.
            bool isSafetyFunction = false;
            int level = 0;
            ItemID id = null;
            if (obj == null)
            {
                return;
            }
            if (obj.GetType() == typeof(SafetyFunction))
            {
                SafetyFunction sf = obj as SafetyFunction;
                isSafetyFunction = true;
                // The target zone follows the selected safety function's parent zone.
                zoneSelectedItem = currentProj.Zones.Where(p => p.ZoneID == sf.ParentZoneID).FirstOrDefault();
                id = sf.ID;
            }
            else if (obj.GetType() == typeof(Subsystem))
            {
                level = 1;
                id = ((Subsystem)obj).ID;
            }
            else if (obj.GetType() == typeof(Channel))
            {
                id = ((Channel)obj).ID;
                level = 2;
            }
            else if (obj.GetType() == typeof(Element))
            {
                level = 3;
                id = ((Element)obj).ID;
            }

            if (id != null)
            {
                // A safety function shows in step 2 unless step 3 is on screen; every other node,
                // and a safety function while step 3 shows, selects the matching design in step 3.
                if (isSafetyFunction && !Step3ViewVisibility)
                {
                    foreach (Step2ViewModel step2vm in Step2VMS)
                    {
                        if (step2vm.CurrentSF.ID.SFID == id.SFID)
                        {
                            Step2VMSelected = step2vm;
                            Step2ViewVisibility = true;
                            Step1ViewVisibility = false;
                            Step3ViewVisibility = false;
                            Step4ViewVisibility = false;
                        }
                    }
                }
                else
                {
                    foreach (Step3ViewModel step3vm in Step3VMS)
                    {
                        if (step3vm.CurrentSafetyFunction.ID.SFID == id.SFID)
                        {
                            Step3VMSelected = step3vm;
                            Step2ViewVisibility = false;
                            Step1ViewVisibility = false;
                            Step3ViewVisibility = true;
                            Step4ViewVisibility = false;
                            // Subsystem and channel nodes select their subsystem and return at
                            // once, skipping the menu refresh; element nodes are searched in
                            // channel 1 or 2 of the matching subsystem by element id.
                            if (level == 2 || level == 1 || level == 3)
                            {
                                foreach (ViewModelBase vm in step3vm.SubsystemsList)
                                {
                                    SSBlockViewModel ssvm = vm as SSBlockViewModel;
                                    if (ssvm != null && ssvm.Subsystem.ID.SSID == id.SSID)
                                    {
                                        if (level == 1 || level == 2)
                                        {
                                            step3vm.SubsystemSelected(ssvm.Subsystem);
                                            return;
                                        }
                                        // Only channel ids 1 and 2 are searched.
                                        if (id.CHID == 1)
                                        {
                                            foreach (ViewModelBase v in ssvm.Ch1SSEList)
                                            {
                                                SSEBlockViewModel ssevm = v as SSEBlockViewModel;
                                                if (ssevm != null && ssevm.CurrentElement.ID.SSEID == id.SSEID)
                                                {
                                                    step3vm.ElementClicked(ssevm);
                                                }
                                            }
                                        }
                                        if (id.CHID == 2)
                                        {
                                            foreach (ViewModelBase v in ssvm.Ch2SSEList)
                                            {
                                                SSEBlockViewModel ssevm = v as SSEBlockViewModel;
                                                if (ssevm != null && ssevm.CurrentElement.ID.SSEID == id.SSEID)
                                                {
                                                    step3vm.ElementClicked(ssevm);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Skips the safety-function branch below for subsystem, channel
                                // and element nodes.
                                continue;
                            }
                            if (level == 0)
                            {
                                // A safety function node selects the function itself in the
                                // design.
                                step3vm.SafetyFunctionBtnHandler();
                            }
                        }
                    }
                }
            }
            UpdateMainViewMenu();
        }

        /// <summary>
        /// Enables the edit menu entries depending on the clipboard content and the selected tree node.
        /// </summary>
        private void UpdateMainViewMenu()
        {
            // Without a selected tree node the menus keep their state. Traced through
            // EnableDisableMenu, clipboard "SSE" on a channel gives paste only, and on any other
            // node copy, cut and delete without paste.
            if (ProjectTreeViewModel.selectedTreenode == null)
            {
                return;
            }
            System.Type nodeType = ProjectTreeViewModel.selectedTreenode.GetType();
            switch (clipboardObj)
            {
                case "SS":
                    if (nodeType == typeof(SafetyFunction))
                    {
                        // Needs a selected step 3 view model; its grid state decides between all
                        // entries and everything but paste.
                        if ((step3VMSelected as Step3ViewModel).GridEnable)
                        {
                            EnableDisableMenu(true, "All");
                        }
                        else
                        {
                            EnableDisableMenu(false, "NoPaste");
                        }
                    }
                    else if (nodeType == typeof(Channel))
                    {
                        EnableDisableMenu(false, "All");
                    }
                    else
                    {
                        EnableDisableMenu(false, "OnlyPaste");
                    }
                    break;
                case "SSE":
                    EnableDisableMenu(nodeType == typeof(Channel), "OnlyPaste");
                    break;
                case "":
                    if (nodeType == typeof(Channel))
                    {
                        EnableDisableMenu(false, "All");
                    }
                    else
                    {
                        EnableDisableMenu(false, "OnlyPaste");
                    }
                    break;
                case "All":
                    if (nodeType == typeof(Channel))
                    {
                        EnableDisableMenu(true, "OnlyPaste");
                    }
                    else
                    {
                        EnableDisableMenu(true, "All");
                    }
                    break;
            }
        }

        private void EnableDisableMenu(bool enable, string action)
        {
            // "OnlyPaste" and "NoPaste" are handled alike: paste takes enable and copy, cut and
            // delete take its opposite, so (false, "NoPaste") turns on everything but paste and
            // (true, "OnlyPaste") only paste. Any other action sets all four to enable.
            switch (action)
            {
                case "OnlyPaste":
                case "NoPaste":
                    CopyEnabled = !enable;
                    PasteEnabled = enable;
                    DeleteEnabled = !enable;
                    CutEnabled = !enable;
                    break;
                default:
                    CopyEnabled = enable;
                    PasteEnabled = enable;
                    DeleteEnabled = enable;
                    CutEnabled = enable;
                    break;
            }
        }

        private void viewClicked(object obj)
        {
            string viewId = obj as string;
            if (!string.IsNullOrEmpty(viewId))
            {
                // The id must be a decimal integer string, otherwise int.Parse throws; 35 selects
                // basic mode, 36 expert mode, any other number does nothing.
                int mode = int.Parse(viewId, CultureInfo.InvariantCulture);
                if (mode == 35)
                {
                    IsExpertMode = false;
                }
                else if (mode == 36)
                {
                    IsExpertMode = true;
                }
            }
        }
        #endregion

        #region Subsystems
        /// <summary>
        /// Inserts a subsystem block behind the arrow a device was dropped on.
        /// </summary>
        private void AddNewSubSystemOnArrow(object diagdata)
        {
            // SubsystemsList alternates arrows and blocks, starting and ending with an arrow.
            // Dropping on the arrow at index k inserts the block at k+1 and a new arrow at k+2:
            // dropping on the middle arrow of [A, B, A, B, A] counts one block before it, giving
            // SSIndex 1, and yields [A, B, A, new B, new A, B, A].
            if (diagdata != null)
            {
                DiagSlotButtonData slotData = diagdata as DiagSlotButtonData;
                if (slotData != null)
                {
                    bool isNewSubsystem = true;
                    bool isEmpty = slotData.CurrentDevice == null;
                    Subsystem subsystem = null;
                    if (step3VMSelected != null)
                    {
                        Step3ViewModel step3vm = step3VMSelected as Step3ViewModel;
                        int index;
                        // Without a target arrow the last entry is used, so the block is appended
                        // at the end.
                        if (slotData.ArrowVM == null)
                        {
                            index = step3vm.SubsystemsList.Count - 1;
                        }
                        else
                        {
                            index = step3vm.SubsystemsList.IndexOf(slotData.ArrowVM);
                        }
                        // An empty design gets its first arrow, provided the grid is enabled; with
                        // the grid disabled index stays -1 and nothing is inserted.
                        if (index == -1 && step3vm.GridEnable)
                        {
                            index = 0;
                            step3vm.SetDiagramView();
                            SSArrowViewModel firstArrow = new SSArrowViewModel();
                            // Arrow height is 80 while ZoomOutVisible is Visible and 20 otherwise;
                            // every arrow created here uses the same rule.
                            firstArrow.ButtonHeight = step3vm.ZoomOutVisible == Visibility.Visible ? 80 : 20;
                            step3vm.SubsystemsList.Add(firstArrow);
                        }
                        if (index > -1)
                        {
                            int ssIndex = 0;
                            // Counts the blocks before the target arrow to get the new subsystem's
                            // position.
                            for (int i = 0; i < index; i++)
                            {
                                if (step3vm.SubsystemsList[i] is SSBlockViewModel)
                                {
                                    ssIndex++;
                                }
                            }
                            if (!isEmpty)
                            {
                                // A dropped Subsystem, such as a pasted one, is inserted as it is;
                                // any other device is handled as a library device below. isEmpty
                                // then marks subsystems that were not taken from a library.
                                subsystem = slotData.CurrentDevice as Subsystem;
                                if (subsystem != null)
                                {
                                    subsystem.Index = ssIndex;
                                    isNewSubsystem = false;
                                    isEmpty = !subsystem.FromLib;
                                    // A subsystem in the other standard than the project's is
                                    // refused.
                                    if ((subsystem.ISOStandard && CurrentProject.ProjectStandard.Equals(Standard.IEC62061)) || (!subsystem.ISOStandard && CurrentProject.ProjectStandard.Equals(Standard.ISO13849_1)))
                                    {
                                        MessageBox.Show(Localization.Subsystem_Paste_StdMismatch, Localization.ERR_Type_Warning,
                                            MessageBoxButton.OK, MessageBoxImage.Warning);
                                        return;
                                    }
                                }
                            }

                            SSBlockViewModel ssvm = new SSBlockViewModel()
                            {
                                Iso = IsoChecked,
                                Iec = IecChecked,
                                IsExpert = isExpertMode,
                                IsEmpty = isEmpty,
                                SFCCF = IsoChecked ? step3vm.CurrentSafetyFunction.CCFstr : step3vm.CurrentSafetyFunction.CCFstrIEC,
                                CommonCCF = step3vm.CurrentSafetyFunction.CommonCCF,
                                IsZoomedOut = step3vm.ZoomOutVisible == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible
                            };
                            ssvm.SSIndex = ssIndex;
                            // An existing subsystem is added to the model, passing whether it has
                            // channels, the safety function is recalculated, and the block and its
                            // arrow are inserted and registered for editing.
                            if (!isNewSubsystem)
                            {
                                ssvm.Subsystem = subsystem;
                                step3vm.CurrentSafetyFunction.AddSubsystem(subsystem, subsystem.Channels.Count > 0);
                                step3vm.CurrentSafetyFunction.Calculate();
                                ssvm.AddSubSystem();
                                step3vm.SubsystemsList.Insert(++index, ssvm);
                                SSArrowViewModel pastedArrow = new SSArrowViewModel();
                                pastedArrow.ButtonHeight = step3vm.ZoomOutVisible == Visibility.Visible ? 80 : 20;
                                step3vm.SubsystemsList.Insert(++index, pastedArrow);
                                ssvm.RegisterForEdit();
                                step3vm.UpdateProperties(subsystem);
                                return;
                            }

                            // An empty slot passes a null device; the block and its arrow are
                            // inserted only if UpdateSubsystem set Updated.
                            Library.Model.Device device = isEmpty ? null : slotData.CurrentDevice as Library.Model.Device;
                            ssvm.UpdateSubsystem(device, false, false);
                            if (ssvm.Updated)
                            {
                                step3vm.SubsystemsList.Insert(++index, ssvm);
                                SSArrowViewModel newArrow = new SSArrowViewModel();
                                newArrow.ButtonHeight = step3vm.ZoomOutVisible == Visibility.Visible ? 80 : 20;
                                step3vm.SubsystemsList.Insert(++index, newArrow);
                            }
                        }
                    }
                }
            }
        }

        private void SubSystemClicked(object ss)
        {
            if (step3VMSelected != null)
            {
                // Forwards to the selected design; payloads that are not a Subsystem are ignored.
                Subsystem subsystem = ss as Subsystem;
                if (subsystem != null)
                {
                    (step3VMSelected as Step3ViewModel).SubsystemSelected(subsystem);
                }
            }
        }

        private void ElementClicked(object sse)
        {
            // Forwarded unchanged; the selected entry is expected to be a Step3ViewModel.
            if (step3VMSelected != null)
            {
                (step3VMSelected as Step3ViewModel).ElementClicked(sse);
            }
        }

        private void UpdatePerfPane(object param)
        {
            if (step3VMSelected != null)
            {
                (step3VMSelected as Step3ViewModel).UpdateProperties(param);
            }
        }
        #endregion

        #region notification panel
        private void notificationPanelClick()
        {
            if (isNotificationPanelOpen == Visibility.Visible)
            {
                IsNotificationOpen = Visibility.Collapsed;
            }
            else
            {
                IsNotificationOpen = Visibility.Visible;
            }

        }
        private void updateNotifications()
        {
            // Rebuilds the list from scratch: a general message first, then the results of every
            // safety function, subsystem and element in tree order. Results not marked New go in
            // at once, New ones are collected and appended after them, and the first New one is
            // selected. Notifications must have been read once, since the field is used directly.
            notifications.Clear();
            Collection<Notificationsviewmodel> latestNotifications = new Collection<Notificationsviewmodel>();
            bool bFirstItem = false;
            if (CurrentProject != null && CurrentProject.Zones != null)
            {
                Notificationsviewmodel gen = new Notificationsviewmodel();
                gen.Type = SCTcommon.GetNotificationStatusTypeText(ResultStatus.Message);
                gen.Message = Localization.Gen_Msg;
                gen.Items.Add(new Run(Localization.Gen_Msg));
                gen.MsgState = MsgState.Existing.ToString();
                notifications.Add(gen);
                foreach (Zone zone in CurrentProject.Zones)
                {
                    foreach (SafetyFunction sf in zone.SafetyFunctions)
                    {
                        addComponentNotifications(sf.Results, latestNotifications);
                        foreach (Subsystem ss in sf.Subsystems)
                        {
                            addComponentNotifications(ss.Results, latestNotifications);
                            foreach (Channel ch in ss.Channels)
                            {
                                foreach (Element ele in ch.Elements)
                                {
                                    addComponentNotifications(ele.Results, latestNotifications);
                                }
                            }
                        }
                    }
                }
                foreach (Notificationsviewmodel notification in latestNotifications)
                {
                    notifications.Add(notification);
                    if (!bFirstItem)
                    {
                        SelectedNotification = notification;
                        bFirstItem = true;
                    }
                }

                if (selectedNotification == null)
                {
                    IsNotificationSelected = Visibility.Collapsed;
                }
                else
                {
                    IsNotificationSelected = Visibility.Visible;
                }
                // Safety function and subsystem results are then marked Existing so they count as
                // new only once; element results keep their state.
                foreach (Zone zone in CurrentProject.Zones)
                {
                    foreach (SafetyFunction sf in zone.SafetyFunctions)
                    {
                        sf.Results.AssignAll(x => x.Msgstate = MsgState.Existing);
                        foreach (Subsystem ss in sf.Subsystems)
                        {
                            ss.Results.AssignAll(x => x.Msgstate = MsgState.Existing);
                        }
                    }
                }
                // The badge shows when anything new was found; without a project it is hidden.
                if (latestNotifications.Count > 0)
                {
                    IsNewWarning = Visibility.Visible;
                }
                if (notifications.Count < 1)
                {
                    IsNewWarning = Visibility.Collapsed;
                }
            }
            else
            {
                IsNewWarning = Visibility.Collapsed;
            }
            // Recomputed on every rebuild.
            ProjectWarning = currentSFHasWarnings();
        }
        #endregion
        private void OnLanguageChanged(object param)
        {
            // "de" selects German, any other value or null English. The choice is saved at once
            // but the UI culture is set only at startup, so the message shows whenever the choice
            // differs from the startup language: started in English, picking German shows it,
            // picking English again does not.
            string currLang = "en-US";
            if (param != null)
            {
                switch (param.ToString())
                {
                    case "de":
                        currLang = "de-DE";
                        IsEnglishUICulture = false;
                        break;
                    case "en":
                    default:
                        currLang = "en-US";
                        IsEnglishUICulture = true;
                        break;
                }
            }

            Settings.Default.CurrentLanguage = currLang;
            Settings.Default.Save();
            EnChecked = IsEnglishUICulture;
            DeChecked = !IsEnglishUICulture;

            // CurrentLanguage is not updated here, so the comparison is always against the startup
            // language.
            if (!Settings.Default.CurrentLanguage.Equals(CurrentLanguage))
            {
                MessageBox.Show(Localization.LanguageChange_Text,
                 Localization.Caption,
                  MessageBoxButton.OK,
                   MessageBoxImage.Information);
            }


        }

        private void CheckStepViewVisibility()
        {
            // Exactly the stored step is shown; 0, in a project that never recorded a step, shows
            // step 1. SaveProject stores 1, so saved files reopen at step 1.
            Step1ViewVisibility = (CurrentProject.LastVisibleStepId == 1) ? true : false;
            if (CurrentProject.LastVisibleStepId == 0)
            {
                Step1ViewVisibility = true;
            }
            Step2ViewVisibility = (CurrentProject.LastVisibleStepId == 2) ? true : false;
            Step3ViewVisibility = (CurrentProject.LastVisibleStepId == 3) ? true : false;
            Step4ViewVisibility = (CurrentProject.LastVisibleStepId == 4) ? true : false;
        }

        /// <summary>
        /// This method will be called only when user switches between projects in the list box.
        /// Need to update all properties in step1 and select the first SafetyFunction
        /// </summary>
        private void OnProjectSelectionChanged()
        {
            // Skipped while OpenFile is adding a project. projectSelectionChanged keeps
            // InitializeVariables from resetting the step flags during the switch.
            if (newProjectCreated && !openProjectCreated)
            {
                projectSelectionChanged = true;
                InitializeVariables();
                // Counts zones holding safety functions; any count above zero marks step 2 as
                // entered, so it does not add a blank function.
                int total = CurrentProject.Zones.Count(n=>n.SafetyFunctions.Count>0);
                firstTimeInStep2 = (total == 0) ? false : true;
                OpenSwitchProject();
                UpdateReportProperties();
                projectSelectionChanged = false;
            }
        }
        #region Add Component Notifications
        private void addComponentNotifications(Collection<Result> results, Collection<Notificationsviewmodel> latestNotifications)
        {
            foreach (Result r in results)
            {
                Notificationsviewmodel nvm = new Notificationsviewmodel();
                nvm.Message = r.Message;
                // The inline items from InlineMessageGenerator replace the default items only when
                // it returns a list.
                List<Inline> items = InlineMessageGenerator.GetAllInlineElements(r);
                if (items != null)
                {
                    nvm.Items = items;
                }
                nvm.Type = SCTcommon.GetNotificationStatusTypeText(r.Status);
                nvm.MsgState = r.Msgstate.ToString();

                // New results are held back for the caller to append last; the others go straight
                // into the list.
                if (r.Msgstate == MsgState.New)
                {
                    latestNotifications.Add(nvm);
                }
                else
                {
                    notifications.Add(nvm);
                }
            }
        }
        #endregion

        private void copyWarningToClipboard()
        {
            // Needs a selected notification. Only Run pieces of the formatted message contribute
            // text, other inline kinds are skipped.
            string text = string.Empty;
            if (selectedNotification.Items != null)
            {
                foreach (Inline item in selectedNotification.Items)
                {
                    Run run = item as Run;
                    if (run != null)
                    {
                        text += run.Text;
                    }
                }
            }
            else
            {
                text = selectedNotification.Message;
            }
            // Clipboard text is the type, two spaces and the message text.
            Clipboard.SetText(selectedNotification.Type + "  " + text);
        }
        #region UpdatePerformanceLevel
        /// <summary>
        /// If the current SafetyFunction has any warning updates the warning image with visibility true.
        /// </summary>
        /// <returns>Visibility.Visible</returns>

        private Visibility currentSFHasWarnings()
        {
            if (step2VMSelected != null)
            {
                // Only results with Error status count; the cast expects the selection to be a
                // Step2ViewModel.
                Step2ViewModel step2vm = step2VMSelected as Step2ViewModel;
                if (step2vm.CurrentSF != null && step2vm.CurrentSF.Results != null)
                {
                    Result r = step2vm.CurrentSF.Results.FirstOrDefault(x => x.Status == ResultStatus.Error);
                    if (r != null)
                    {
                        return Visibility.Visible;
                    }
                }

            }
            return Visibility.Collapsed;
        }
        #endregion


        public override void Dispose()
        {
            base.Dispose();
        }

        #region try

        public ObservableCollection<ViewModelBase> Step2VMS
        {
            get
            {
                // Built on first read with a change handler attached; several methods use the
                // field directly, so this getter has to have been read before them.
                if (step2VMS == null)
                {
                    step2VMS = new ObservableCollection<ViewModelBase>();
                    step2VMS.CollectionChanged +=
                        new NotifyCollectionChangedEventHandler(OnWorkspacesChanged);

                }
                return step2VMS;
            }
        }


        public ObservableCollection<ViewModelBase> Step3VMS
        {
            get
            {
                if (step3VMS == null)
                {
                    step3VMS = new ObservableCollection<ViewModelBase>();
                    step3VMS.CollectionChanged +=
                        new NotifyCollectionChangedEventHandler(OnWorkspacesChanged);
                }


                return step3VMS;
            }
        }

        public ViewModelBase Step4VM
        {
            get
            {
                if (step4VM == null)
                {
                    step4VM =  new Step4ViewModel();
                }
                return step4VM;
            }
        }

        void OnWorkspacesChanged(object sender, NotifyCollectionChangedEventArgs e) { }
        #endregion

        #region SaveProject
        /// <summary>
        /// Save project to file, projname will be based on projname in Step1 text box
        /// </summary>

        void ClickSaveAs()
        {
            // Forces the dialog even for a project that was saved before.
            isSaveAs = true;
            SaveProject();
        }

        private void SaveProject()
        {
            // Checks the name, picks or reuses the target, copies project, safety function,
            // subsystem and element files into a folder tree under Temp, blanks unused risk
            // inputs, writes the XML, stamps its checksum, writes the comparison snapshot and zips
            // everything. projectSaved turns true only when the zip step is reached.
            projectSaved = false;

            String filename = string.Empty;

            if (currentProj != null)
            {
                if (String.IsNullOrEmpty(CurrentProject.ProjectName))
                {
                    MessageBox.Show(Localization.Err_projectname_miss, Localization.ERR_Type_Warning,
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                System.Nullable<bool> result;


                string tmpFile = string.Empty;

                // Working folder per project: for ProjectID 4 it is the application path followed
                // by \Temp\4\.
                string tmpPath = SCTcommon.GetApplicationPath() + "\\Temp\\" + currentProj.ProjectID + "\\";

                if (!Directory.Exists(tmpPath))
                    Directory.CreateDirectory(tmpPath);

                // The dialog appears when the project has no working file yet or Save As was
                // chosen; otherwise the known paths are reused.
                if (String.IsNullOrEmpty(CurrentProject.ProjDir) || isSaveAs)
                {
                    isSaveAs = false;
                    string defExtn = "SafetyProject";

                    dlgSaveProj = new Microsoft.Win32.SaveFileDialog();
                  
                    // The FileOk validation in DialogSaveBtnClick can keep the dialog open.
                    dlgSaveProj.FileOk += DialogSaveBtnClick;
                    dlgSaveProj.FileName = CurrentProject.ProjectName;
                    dlgSaveProj.DefaultExt = "." + defExtn;
                    dlgSaveProj.Filter = " (." + defExtn + ")|*." + defExtn;

                    result = dlgSaveProj.ShowDialog();

                    if (result ==  true)
                    {
                        filename = dlgSaveProj.FileName;
                        if (string.IsNullOrEmpty(filename))
                            return;

                        // With several projects open, a file that another open project uses cannot
                        // be the target.
                        if (Projects != null && Projects.Count > 1)
                        {
                            if ((CurrentProject != null && string.IsNullOrEmpty(CurrentProject.OpenProjname)) || (CurrentProject != null && !string.IsNullOrEmpty(CurrentProject.OpenProjname) && !CurrentProject.OpenProjname.Equals(filename)))
                            {
                                // Saving back to the project's own file is allowed; only another
                                // project's file is refused.
                                if (Projects.Where(p => (!string.IsNullOrEmpty(p.OpenProjname) && p.OpenProjname.Equals(filename))).FirstOrDefault() != null)
                                {
                                    MessageBox.Show(Localization.main_cantsave, Localization.Caption);
                                    return;
                                }
                            }
                        }

                        // For "C:\p\Line.SafetyProject" and ProjectID 4 the working file is
                        // "...\Temp\4\LineUnzip.SafetyProject".
                        tmpFile = tmpPath + Path.GetFileNameWithoutExtension(filename) + "Unzip.SafetyProject";
                        // The extension is added when missing, compared without regard to case.
                        if (!filename.EndsWith("." + defExtn, StringComparison.InvariantCultureIgnoreCase))
                        {
                            filename = filename + "." + defExtn;
                        }
                        // A name with no characters before the extension is refused and the save
                        // starts over.
                        if (string.IsNullOrEmpty(Path.GetFileNameWithoutExtension(filename)))
                        {
                            MessageBox.Show(Localization.Warning_savefilename, Localization.Title_savewarning, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None);
                            SaveProject();
                            return;
                        }

                        CurrentProject.ProjDir = tmpFile;
                        CurrentProject.OpenProjname = filename;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // A repeat save writes to the file chosen before; any "Unzip" text is removed
                    // from that path.
                    result = true;
                    filename = CurrentProject.OpenProjname; 
                    tmpFile = CurrentProject.ProjDir;
                    filename = filename.Replace("Unzip", "");
                }

                if (result == true)
                {
                    // The attachment tree is named after the file, e.g. "...\Temp\4\Line" with a
                    // Project subfolder.
                    string projDirname = tmpPath + Path.GetFileNameWithoutExtension(filename);

                    if (!Directory.Exists(projDirname))
                    {
                        Directory.CreateDirectory(projDirname).CreateSubdirectory("Project");
                    }
                    // Called with the Project folder and the project's attachment list before the
                    // copies below.
                    LibraryManagerHelper.DeleteUnusedfiles(projDirname + "\\Project\\", CurrentProject.AttachmentsList,"");

                    // The company icon is copied into the Project folder and the project then
                    // points at the copy; an IO error leaves the old path.
                    if (!string.IsNullOrEmpty(CurrentProject.CompanyIcon) && File.Exists(CurrentProject.CompanyIcon))
                    {
                        try
                        {
                            FileInfo oCurrenticonFile = new FileInfo(CurrentProject.CompanyIcon);
                            CurrentProject.CompanyIcon = oCurrenticonFile.CopyTo(projDirname + "\\Project\\" + Path.GetFileName(CurrentProject.CompanyIcon), true).FullName;
                        }
                        catch (IOException)
                        {
                        }
                    }

                    // Attachments already present there are not copied again; a failed copy keeps
                    // the original path.
                    foreach (Attachments att in CurrentProject.AttachmentsList)
                    {
                        string destFile = projDirname + "\\Project\\" + Path.GetFileName(att.FilePath);
                        try
                        {
                            if (!File.Exists(projDirname + "\\Project\\" + Path.GetFileName(att.FilePath)))
                            {
                                File.Copy(att.FilePath, projDirname + "\\Project\\" + Path.GetFileName(att.FilePath), true);
                            }
                        }
                        catch
                        {
                            // The original path is kept so the attachment stays reachable.
                            destFile = att.FilePath;
                        }
                        att.FilePath = destFile;
                    }

                    foreach (Zone zone in currentProj.Zones)
                    {
                        ObservableCollection<SafetyFunction> sfs = zone.SafetyFunctions;
                        if (sfs != null && sfs.Count > 0)
                        {
                            foreach (SafetyFunction sf in sfs)
                            {
                                // Only the inputs of the chosen method are kept: a manual PL sets
                                // S1, F1 and P1 to -1, a manual SIL sets Severity, Frequency,
                                // Avoiding and Occurance to -1 and Duration to false.
                                if (sf.IsoStandard && sf.ManualPL)
                                {
                                    sf.S1 = -1;
                                    sf.F1 = -1;
                                    sf.P1 = -1;
                                }
                                else
                                {
                                    if (!sf.IsoStandard && sf.ManualSIL)
                                    {
                                        sf.Severity = -1;
                                        sf.Frequency = -1;
                                        sf.Avoiding = -1;
                                        sf.Occurance = -1;
                                        sf.Duration = false;
                                    }
                                }

                                string sfFullPath = string.Empty;

                                if (Directory.Exists(projDirname))
                                {
                                    // Each safety function gets a folder named by its SFId, the
                                    // layout OpenFile rebases paths onto.
                                    sfFullPath = Directory.CreateDirectory(projDirname + "\\" + sf.SFId).FullName;

                                    LibraryManagerHelper.DeleteUnusedfiles(sfFullPath, sf.AttachmentsList,"");
                                    foreach (Attachments att in sf.AttachmentsList)
                                    {
                                        string destFile;
                                        try
                                        {
                                            FileInfo in_att = new FileInfo(att.FilePath);

                                            destFile = in_att.CopyTo(sfFullPath + "\\" + Path.GetFileName(att.FilePath), true).FullName;
                                        }
                                        catch
                                        {
                                            destFile = att.FilePath;
                                        }
                                        att.FilePath = destFile;
                                    }
                                }

                                if (sf.Subsystems != null && sf.Subsystems.Count > 0)
                                {
                                    // When no folder was made above, the path is only built, and
                                    // the subsystem files are copied only if it exists.
                                    if (String.IsNullOrEmpty(sfFullPath))
                                    {
                                        sfFullPath = Path.GetFullPath(projDirname) + "\\" + sf.SFId;
                                    }
                                    if (Directory.Exists(sfFullPath))
                                    {
                                        foreach (Subsystem ss in sf.Subsystems)
                                        {
                                            string ssFullPath = string.Empty;

                                            // A subsystem icon is copied only if no file of that
                                            // name is there yet; an existing read-only copy is
                                            // made writable first.
                                            if (!string.IsNullOrEmpty(ss.IconFilePath))
                                            {
                                                ssFullPath = Directory.CreateDirectory(sfFullPath + "\\" + ss.SSId).FullName;
                                                string transObjPath = ssFullPath + "\\" + Path.GetFileName(ss.IconFilePath);
                                                if (File.Exists(transObjPath))
                                                {
                                                    // Clears only the read-only bit and keeps the other
                                                    // attributes.
                                                    File.SetAttributes(transObjPath, File.GetAttributes(transObjPath) & ~(FileAttributes.ReadOnly));
                                                }
                                                if (File.Exists(ss.IconFilePath) && !File.Exists(ssFullPath + "\\" + Path.GetFileName(ss.IconFilePath)))
                                                {
                                                    File.Copy(ss.IconFilePath, ssFullPath + "\\" + Path.GetFileName(ss.IconFilePath));
                                                }
                                            }

                                            if (ss.AttachmentsList != null)
                                            {
                                                // Subsystem attachments are always copied over
                                                // existing files after clearing their read-only
                                                // flag; a failed copy keeps the source path.
                                                ssFullPath = Directory.CreateDirectory(sfFullPath + "\\" + ss.SSId).FullName;
                                                LibraryManagerHelper.DeleteUnusedfiles(ssFullPath, ss.AttachmentsList, ss.IconFilePath); 
                                                foreach (Attachments att in ss.AttachmentsList)
                                                {
                                                    if (!string.IsNullOrEmpty(att.FilePath))
                                                    {
                                                        string destFile = String.Empty;
                                                        try
                                                        {
                                                            FileInfo in_att = new FileInfo(att.FilePath);
                                                            string transObjPath = ssFullPath + "\\" + Path.GetFileName(att.FilePath);
                                                            if (File.Exists(transObjPath))
                                                            {
                                                                File.SetAttributes(transObjPath, File.GetAttributes(transObjPath) & ~(FileAttributes.ReadOnly));
                                                            }

                                                            destFile = in_att.CopyTo(transObjPath, true).FullName;
                                                        }
                                                        catch
                                                        {
                                                            destFile = att.FilePath;
                                                        }
                                                        att.FilePath = destFile;
                                                    }

                                                }
                                            }
                                            if (ss.Channels != null)
                                            {
                                                string sseFullPath = string.Empty;
                                                foreach (Channel ch in ss.Channels)
                                                {
                                                    if (ch.Elements != null)
                                                    {
                                                        foreach (Element sse in ch.Elements)
                                                        {
                                                            // Element folders sit inside their subsystem's
                                                            // folder, with the same icon and attachment rules as
                                                            // subsystems.
                                                            if (!string.IsNullOrEmpty(sse.IconFilePath))
                                                            {
                                                                sseFullPath = Directory.CreateDirectory(ssFullPath + "\\" + sse.SSEId).FullName;
                                                                string transObjPath = sseFullPath + "\\" + Path.GetFileName(sse.IconFilePath);
                                                                if (File.Exists(transObjPath))
                                                                {
                                                                    File.SetAttributes(transObjPath, File.GetAttributes(transObjPath) & ~(FileAttributes.ReadOnly));
                                                                }
                                                                if (File.Exists(sse.IconFilePath) && !File.Exists(sseFullPath + "\\" + Path.GetFileName(sse.IconFilePath)))
                                                                {
                                                                    File.Copy(sse.IconFilePath, sseFullPath + "\\" + Path.GetFileName(sse.IconFilePath));
                                                                }
                                                            }

                                                            if (sse.AttachmentsList != null)
                                                            {
                                                                sseFullPath = Directory.CreateDirectory(ssFullPath + "\\" + sse.SSEId).FullName;
                                                                LibraryManagerHelper.DeleteUnusedfiles(sseFullPath, sse.AttachmentsList, sse.IconFilePath);
                                                                foreach (Attachments att in sse.AttachmentsList)
                                                                {
                                                                    if (!string.IsNullOrEmpty(att.FilePath))
                                                                    {
                                                                        string destFile = String.Empty;
                                                                        try
                                                                        {
                                                                            FileInfo in_att = new FileInfo(att.FilePath);
                                                                            string transObjPath = sseFullPath + "\\" + Path.GetFileName(att.FilePath);
                                                                            if (File.Exists(transObjPath))
                                                                            {
                                                                                File.SetAttributes(transObjPath, File.GetAttributes(transObjPath) & ~(FileAttributes.ReadOnly));
                                                                            }

                                                                            destFile = in_att.CopyTo(transObjPath, true).FullName;
                                                                        }
                                                                        catch
                                                                        {
                                                                            destFile = att.FilePath;
                                                                        }
                                                                        att.FilePath = destFile;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The recent list is updated before the file is written.
                    AddinRecentProject(filename);
                    CurrentProject.ModifiedDate = DateTime.Now.ToShortDateString();
                    // Stores step 1, so a reopened file starts on step 1.
                    CurrentProject.LastVisibleStepId = 1;
                    // The checksum field is reset before the XML is written; the routine's result
                    // is stored afterwards.
                    CurrentProject.Crc32 = "0x00000000";
                    controller.Save(CurrentProject.ProjectID, tmpFile);

                    // The checksum routine runs on the file under an .xml name, path quoted, as in
                    // OpenFile; the file is moved back afterwards.
                    string unzip_file = tmpPath + Path.GetFileNameWithoutExtension(tmpFile) + ".xml";
                    try
                    {
                        File.Move(tmpFile, unzip_file);
                        string crc = CheckSumWrapper.SetCRC("\"" + unzip_file + "\"");

                        // "-1" means failure: the file is renamed back and the save stops before
                        // the snapshot and zip, leaving projectSaved false.
                        if (crc.Equals("-1"))
                        {
                            MessageBox.Show(Localization.Project_close_CRC_failed, Localization.Caption);
                            File.Move(unzip_file, tmpFile);
                            MainCursor = Cursors.Arrow;
                            return;
                        }

                        File.Move(unzip_file, tmpFile);
                        // The new checksum is put into the project before the snapshot below is
                        // written, so right after a save the snapshot matches the project and
                        // CheckifProjectEdit reports no change.
                        CurrentProject.Crc32 = crc;

                    }
                    catch (IOException)
                    {
                        // A failed move is only reported; the snapshot and zip still follow.
                        MessageBox.Show(Localization.Project_close_CRC_failed);
                    }

                    // create a new save file to monitor changes in close/open 
                    controller.Save(CurrentProject.ProjectID, System.IO.Path.GetDirectoryName(tmpFile) + "\\" + Path.GetFileNameWithoutExtension(tmpFile) + "2.SafetyProject");
                    // Packs the working file and the attachment folder into the chosen project
                    // file.
                    LibraryManagerHelper.Zip(filename, tmpFile, projDirname);
                    projectSaved = true;
                }
            }

        }

        private void DialogSaveBtnClick(object sender, CancelEventArgs e)
        {
            // The full path is limited to 230 characters and to ASCII; setting e.Cancel keeps the
            // dialog open for another name.
            int maxCharacters = 230;
            if (dlgSaveProj != null && dlgSaveProj.FileName.Length > maxCharacters)
            {
                MessageBox.Show(Localization.Step1_ProjectName_LongErrorMsg, Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                e.Cancel = true;
                return;
            }
            try
            {
                if (dlgSaveProj != null && !SCTcommon.IsASCIIString(dlgSaveProj.FileName))
                {
                    MessageBox.Show(Localization.FileName_ASCII_Message, "Functional safety design tool", MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None);
                    e.Cancel = true;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Functional safety design tool", MessageBoxButton.OK,
                    MessageBoxImage.Hand, MessageBoxResult.None);
                e.Cancel = true;
            }
        }

        #endregion

        #region SaveProjct
        /// <summary>
        /// show message box on Save/Exit.
        /// when user clicks yes/ no return true
        /// if user clicks cancel return false
        /// </summary>
        private bool ShowmessageBoxtosave()
        {
                // Returns whether closing may go on. For an unnamed project, Yes returns false so
                // it stays open and any other answer discards it; otherwise Yes saves and returns
                // whether the save finished, No discards and Cancel stops.
                MessageBoxResult result;

            if (string.IsNullOrEmpty(currentProj.ProjectName))
            {
                result = MessageBox.Show(Localization.Msg_Projname_miss, Localization.main_ExitCaption,
                    MessageBoxButton.YesNo, MessageBoxImage.Warning);

                switch (result)
                {
                    case MessageBoxResult.Yes: { return false; }
                    default: return true;

                }
            }

                string message = Localization.main_ExitMessage + " " + currentProj.ProjectName;
                string caption = Localization.main_ExitCaption;
                MessageBoxButton button = MessageBoxButton.YesNoCancel;
                MessageBoxImage icon = MessageBoxImage.Warning;

            result = MessageBox.Show(message, caption, button, icon);
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        SaveProject();
                        return projectSaved;
                    case MessageBoxResult.No:
                        return true;
                    default:
                        return false;

                }

           
        }


        private bool CloseCurrentProject()
        {
            // Asks about saving only when CheckifProjectEdit reports changes; a false answer keeps
            // the project open.
            if (CurrentProject == null) return false;

            if (!CheckifProjectEdit())
            {
                if (!ShowmessageBoxtosave())
                    return false;
            }
            isProjOpenedClosed = true;
            // ClearAll removes the project from Projects before the count below is read.
            ClearAll();
            // With other projects still open, the first one becomes current and its steps are
            // rebuilt as when it is selected in the list.
            if (projects.Count > 0)
            {
                CurrentProject = Projects.First<Project>();
                newProjectCreated = true;
                OnProjectSelectionChanged();
                isProjOpenedClosed = false;
                return true;
            }

            isProjOpenedClosed = false;
            // No project is left at this point, so the four edit-menu flags become false.
            CopyEnabled = (Projects.Count > 0 ? true : false);
            CutEnabled = (Projects.Count > 0 ? true : false);
            PasteEnabled = (Projects.Count > 0 ? true : false);
            DeleteEnabled = (Projects.Count > 0 ? true : false);
            // The window returns to the startup screen with the steps locked.
            Step1ViewVisibility = false;
            Step2ViewVisibility = false;
            Step3ViewVisibility = false;
            Step4ViewVisibility = false;
            StartupViewVisibility = true;
            Step1Enabled = false;
            Step2Enabled = false;
            Step2Warning = false;
            Step4Enabled = false;
            updateNotifications();
            return true;

        }

        private bool CloseProject()
        {
            // Iterates over a copy, since ClearAll removes each project from the collection.
            // Cancelling on any project stops the loop and switches the controller back to it;
            // projects closed before stay closed.
            isProjOpenedClosed = true;
            foreach(Project p in projects.ToList())
            {
                CurrentProject = p;

                if (!CheckifProjectEdit())
                {
                    if (!ShowmessageBoxtosave())
                    {
                        //on cancelling close project activity 
                        Controller.ProjectController.GetInstance.SwitchProject(CurrentProject.ProjectID);
                        return false;
                    }
                }

                ClearAll();
            }
            isProjOpenedClosed = false;
            return true;
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // UpdateLibcrc is sent before the projects are closed. A cancelled save prompt keeps
            // the window open; an exception is logged and the window closes.
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateLibcrc, null);
                if (!CloseProject())
                {
                    e.Cancel = true;
                    Mouse.OverrideCursor = Cursors.Arrow;
                    return;
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            Mouse.OverrideCursor = Cursors.Arrow;
        }


        /// <summary>
        /// Closing the window first runs the save prompts. Temporary icons of the projects are
        /// deleted afterwards, and then the whole Temp folder, unless a project stayed open.
        /// </summary>
        private void Exit()
        {

            Application.Current.MainWindow.Close();
            // Close has already run MainWindow_Closing; projects still open mean it did not get
            // through all of them, and the cleanup below is skipped.
            if (Projects.Count > 0)
            {
                return;
            }
          
            foreach (Project projecr in projects)
            {
                foreach (string temicon in projecr.TempFiles)
                {
                    try
                    {
                        if (File.Exists(temicon))
                        {
                            File.Delete(temicon);
                        }
                    }
                    catch { }
                }

            }
            DeletedTempfolder();


        }

        private static void DeletedTempfolder()
        {
            // Empties Temp but keeps the folder itself; the first error stops the rest and is
            // ignored.
            try
            {
                DirectoryInfo dinfo = new DirectoryInfo(SCTcommon.GetApplicationPath() + "\\Temp");
                foreach (FileInfo d in dinfo.GetFiles())
                {
                    d.Delete();
                }
                foreach (DirectoryInfo subdin in dinfo.GetDirectories())
                {
                    subdin.Delete(true);

                }
                dinfo = null;
            }
            catch
            {
            }
        }
        #region CloseProject

        private bool CheckifProjectEdit()
        {
            // Returns true when nothing changed. A project with a working file is serialized and
            // compared with its snapshot by XmlDiff, ignoring child order, comments, whitespace,
            // XML declaration and DTD.
            bool isProjOrg = true;
            if (!String.IsNullOrEmpty(CurrentProject.ProjDir))
            {
                var memStream = new MemoryStream();
                XmlDocument xmlDocument = new XmlDocument();
                XmlDocument xmlDocument1 = new XmlDocument();
                var Differ = new XmlDiff();
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(Project));
                serializer.Serialize(memStream, CurrentProject);
                memStream.Position = 0;
                xmlDocument.Load(memStream);
                // The snapshot path is the working file's name plus "2", as written by OpenFile
                // and SaveProject.
                xmlDocument1.Load(Path.GetDirectoryName(CurrentProject.ProjDir) + "\\" + Path.GetFileNameWithoutExtension(CurrentProject.ProjDir) + "2.SafetyProject");
                Differ.Options = XmlDiffOptions.IgnoreChildOrder | XmlDiffOptions.IgnoreComments | XmlDiffOptions.IgnoreWhitespace | XmlDiffOptions.IgnoreXmlDecl | XmlDiffOptions.IgnoreDtd;
                isProjOrg = Differ.Compare(xmlDocument.DocumentElement, xmlDocument1.DocumentElement);

            }
            // if no changes update to new project ---add 
            else if (CurrentProject.ProjectStandard != Standard.None)
            {
                // A project never saved counts as changed once it has a standard, a name other
                // than its default, zones in use, a description, a version other than
                // "000.000.001", authors, reviewers, attachments or URLs.
                isProjOrg = false;
            }
            else if (!CurrentProject.ProjectName.Equals(string.Format("{0}_{1}", Localization.defaultProjectName, CurrentProject.ProjectID)))
            {
                isProjOrg = false;
            }
            else if (CurrentProject.IsUseZone == true)
            {
                isProjOrg = false;
            }
            else if (!string.IsNullOrEmpty(CurrentProject.ProjectDescription))
            {
                isProjOrg = false;
            }
            else if (!CurrentProject.ProjectVersion.Equals("000.000.001"))
            {
                isProjOrg = false;
            }
            else if (!string.IsNullOrEmpty(CurrentProject.Authors))
            {
                isProjOrg = false;
            }
            else if (!string.IsNullOrEmpty(CurrentProject.Reviewers))
            {
                isProjOrg = false;
            }
            else if (CurrentProject.AttachmentsList.Count > 0 || CurrentProject.URLsList.Count > 0)
            {
                isProjOrg = false;
            }
            return isProjOrg;

        }
        #endregion

        private void AddinRecentProject(string filename)
        {
            // Keeps at most nine entries, newest first. A new path goes to the front after the
            // ninth is dropped; a known one moves to the front, so [A, B, C] after opening C
            // becomes [C, A, B]. Both lists change at the same index.
            if (Settings.Default.RecentProjects == null)
            {
                Settings.Default.RecentProjects = new System.Collections.Specialized.StringCollection();
            }

            if (!Settings.Default.RecentProjects.Contains(filename))
            {
                if (Settings.Default.RecentProjects.Count >= 9)
                {
                    DeleteRecentProject();
                }
                Settings.Default.RecentProjects.Insert(0, filename);
                Settings.Default.Save();

                recentProjectList.Insert(0, new ProjectListItem()
                {
                    FileName = Path.GetFileNameWithoutExtension(filename),
                    FilePath = filename
                });
            }
            else
            {
                int index = Settings.Default.RecentProjects.IndexOf(filename);
                Settings.Default.RecentProjects.RemoveAt(index);
                recentProjectList.RemoveAt(index);
                Settings.Default.RecentProjects.Insert(0, filename);
                Settings.Default.Save();

                recentProjectList.Insert(0, new ProjectListItem()
                {
                    FileName = Path.GetFileNameWithoutExtension(filename),
                    FilePath = filename
                });
            }



        }
        /// <summary>
        /// Drops index 8, the ninth and last of a full list, from both the settings and the
        /// observable list; the caller then inserts the new path at the front.
        /// </summary>
        private void DeleteRecentProject()
        {
            // if the list has 9 values
            Settings.Default.RecentProjects.RemoveAt(8);
            recentProjectList.RemoveAt(8);
        }

        /// <summary>
        /// Unknown paths are ignored; otherwise the entry leaves both lists and the settings are
        /// saved.
        /// </summary>
        private void DeleteProjFromList(string filename)
        {
            int index = Settings.Default.RecentProjects.IndexOf(filename);
            if (index != -1)
            {
                Settings.Default.RecentProjects.RemoveAt(index);
                recentProjectList.RemoveAt(index);
                Settings.Default.Save();
            }
        }

        private void FillRecentProjectList()
        {
            // Runs once from the constructor; the first entry is preselected for OpenFileCommand.
            if (Settings.Default.RecentProjects != null && Settings.Default.RecentProjects.Count > 0)
            {
                foreach (string file in Settings.Default.RecentProjects)
                {
                    if (recentProjectList == null)
                    {
                        recentProjectList = new ObservableCollection<ProjectListItem>();
                    }
                    recentProjectList.Add(new ProjectListItem()
                    {
                        FileName = Path.GetFileNameWithoutExtension(file),
                        FilePath = file
                    });
                }
                if(recentProjectList!=null)
                    selectedproject = recentProjectList[0];
            }
        }

        /// <summary>
        /// Discards the current project: deletes its working file and .xml twin, unregisters and
        /// clears all step view models and tree items, empties the model tree bottom-up, removes
        /// the project from the controller and Projects, resets the PL and SIL headers and deletes
        /// its folders.
        /// </summary>
        private void ClearAll()
        {
            String d = string.Empty;
            try
            {
                if (currentProj.ProjDir != null)
                {
                    File.Delete(currentProj.ProjDir);
                    if (File.Exists(currentProj.ProjDir.Replace("SafetyProject", "xml")))
                    {
                        File.Delete(currentProj.ProjDir.Replace("SafetyProject", "xml"));
                    }
                    // "...\Temp\4\LineUnzip.SafetyProject" becomes "...\Temp\4\LineUnzip" here and
                    // "...\Temp\4\Line" below; that folder and then its parent "...\Temp\4" are
                    // deleted.
                    d = currentProj.ProjDir.Replace(".SafetyProject", "");

                }
            }
            catch
            {
            }

            // Cleared so step 1 reacts to a newly created project again.
            newProjectCreated = false;

            UnregisterAllStep2Vms();
            step2VMS.Clear();
            UnregisterAllStep3Vms();
            step3VMS.Clear();
            zonesGridItems.Clear();

            if (currentProj.Zones != null)
            {
                foreach (Zone zone in currentProj.Zones)
                {
                    if (zone.SafetyFunctions != null)
                    {
                        foreach (SafetyFunction sf in zone.SafetyFunctions)
                        {
                            if (sf.Subsystems != null)
                            {
                                foreach (Subsystem ss in sf.Subsystems)
                                {
                                    if (ss.Channels != null)
                                    {
                                        foreach (Channel ch in ss.Channels)
                                        {
                                            if (ch.Elements != null)
                                            {
                                                ch.Elements.Clear();
                                            }
                                        }
                                        ss.Channels.Clear();
                                    }
                                }
                                sf.Subsystems.Clear();
                            }
                        }
                        zone.SafetyFunctions.Clear();
                    }

                }
            }
            currentProj.Zones.Clear();
            controller.Projects.Remove(currentProj.ProjectID);
            // Removed by ProjectID; First throws if the project is not in Projects.
            Projects.Remove(Projects.First<Project>(p => p.ProjectID == currentProj.ProjectID));
            ZoneSelectedItem = null;
            CurrentPL = Localization.default_string;
            CurrentSIL = Localization.default_string;
            TargetPL = Localization.default_string;
            TargetSIL = Localization.default_string;
            if (!string.IsNullOrEmpty(d))
            {
                try
                {
                    d = d.Replace("Unzip", "");
                                
                    if (Directory.Exists(d))
                        Directory.Delete(d,true);

                    Directory.Delete(Path.GetDirectoryName(d), true);
                }
                catch (Exception exp)
                {
                    String h = exp.Message;
                }
            }

            // A full collection runs once the model tree has been released.
            GC.Collect();

        }
        #endregion




        #region InitializeVariables
        /// <summary>
        /// This function reinitializes all the important parameters of ViewModel.
        /// </summary>
        private void InitializeVariables()
        {
            // On a project switch only PL, SIL, Step2Warning and standard selection are reset;
            // otherwise the step views, standard buttons, first-time flags and zones are reset as
            // for a new project.
            if (!projectSelectionChanged)
            {
                IsLibPanelCollapsed = Visibility.Collapsed;
                StartupViewVisibility = false;
                Step1ViewVisibility = true;
                Step2ViewVisibility = false;
                Step3ViewVisibility = false;
                Step4ViewVisibility = false;
                Step1Enabled = false;
                Step2Enabled = false;
                Step4Enabled = false;
                IsoChecked = false;
                IecChecked = false;
                firstTimeInStep2 = false;
                firstTimeInStep3 = false;
                ZonesEnabled = false;
            }
            CurrentPL = Localization.default_string;
            TargetPL = Localization.default_string;
            CurrentSIL = Localization.default_string;
            TargetSIL = Localization.default_string;
            // Step2Warning false also disables steps 3 and 4 and the next-step button.
            Step2Warning = false;
            StandardSelectionEnabled = true;

        }
        #endregion //InitializeVariables



        private void OpenFromRecentMenu(object param)
        {

            // The parameter is the recent entry's path; a missing file can be removed from the
            // list.
            if (param != null)
            {
                string path = param.ToString();
                if (!string.IsNullOrEmpty(path))
                {
                    if (File.Exists(path))
                    {
                        OpenFile(path);
                    }
                    else
                    {
                        string filename = Path.GetFileNameWithoutExtension(path);
                        if (MessageBox.Show(string.Format(Localization.RecentList_ProjMissed, filename), Localization.Splash_appName, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            DeleteProjFromList(path);

                        }
                    }

                }
            }
        }

        private void SelectPrevousStep()
        {
            // Only the first visible step counts. Step 2 goes back through CreateNewProject, which
            // only shows step 1 while newProjectCreated is true; steps 3 and 4 go back one step.
            if (step2ViewVisibility)
            {
                CreateNewProject();
                return;
            }

            if (step3ViewVisibility)
            {
                NewSafetyFunction();
                return;
            }

            if (step4ViewVisibility)
            {
                NewSafetyFunctionDesign();
            }
        }
       
        private void SelectNextStep()
        {

            // The first visible of steps 1 to 3 decides; step 4 has no next step.
            if (step1ViewVisibility)
            {
                NewSafetyFunction();
                return;
            }

            if (step2ViewVisibility)
            {

                NewSafetyFunctionDesign();
                return;
            }

            if (step3ViewVisibility)
            {
                NewReportDesign();

            }
        }

        void CCFOpen(Object ccfViewModel)
        {
            // A payload other than a CCFViewModel is ignored.
            ccfVM = ccfViewModel as CCFViewModel;
            if (ccfVM != null)
            {
                OnPropertyChanged("CCFVM");
                CCFVisible = Visibility.Visible;
                // Each open registers the HideSFCCF handler that closes the popup.
                Notifier.Instance.Register(param => CCFClose(), EVRIVIKMessages.HideSFCCF);
            }
        }

        void CCFClose()
        {
            ccfVM = null;
            OnPropertyChanged("CCFVM");
            CCFVisible = Visibility.Collapsed;
            // After hiding, UpdateSFCCF is broadcast.
            Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateSFCCF, null);
        }
        /// <summary>
        /// Triggered once any cascaded SF value changes, to update all subsystems of the SF
        /// </summary>
        void UpdateSFCCF()
        {
            if (step3VMSelected != null)
            {
                Step3ViewModel s3vm = step3VMSelected as Step3ViewModel;
                if (s3vm.SubsystemsList != null && s3vm.SubsystemsList.Count > 0)
                {
                    // Blocks sit at the odd indexes of the alternating arrow-and-block list, so
                    // the loop visits 1, 3, 5 and so on; each block gets the ISO or IEC text
                    // according to the safety function's standard.
                    for (int i = 1; i < s3vm.SubsystemsList.Count; i += 2)
                    {
                        SSBlockViewModel ssvm = s3vm.SubsystemsList[i] as SSBlockViewModel;
                        if (ssvm != null)
                        {
                            ssvm.SFCCF = (s3vm.CurrentSafetyFunction.IsoStandard) ? s3vm.CurrentSafetyFunction.CCFstr : s3vm.CurrentSafetyFunction.CCFstrIEC;
                        }
                    }
                }
            }
        }

        private void DeleteSafetyFunction()
        {
            // Needs a selected safety function and zone. The last safety function of the project
            // cannot be deleted.
            if (step2VMSelected != null && zoneSelectedItem != null)
            {
                int countofSF = 0;
                MessageBoxResult deleteresult = MessageBoxResult.None;

                foreach (Zone z in currentProj.Zones)
                {
                    countofSF += z.SafetyFunctions.Count;
                }
                if (countofSF == 1)
                {
                    MessageBox.Show(Localization.OneSFCompulsion, Localization.ERR_Type_Warning,
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                else
                {
                    if (currentProj.Zones.Count == 1 && zoneSelectedItem.SafetyFunctions.Count == 1)
                    {
                        MessageBox.Show(Localization.OneSFCompulsion, Localization.ERR_Type_Warning,
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }
                

                Step2ViewModel step2vm = (Step2ViewModel)step2VMSelected;
                deleteresult = MessageBoxResult.None;
                // After a cut no question is asked. Otherwise bISDefault turns true, despite its
                // name, when the function holds anything beyond a fresh one: an edited name, a
                // risk assessment, texts, attachments, URLs, subsystems or CCF settings; only then
                // is OK requested.
                if (!cutSFFlag)
                {
                    bool bISDefault = false;
                    if (step2vm.NameEdited == true)
                    { bISDefault = true; }
                    else if ((isoChecked && (step2vm.CurrentSF.ManualPL || step2vm.CurrentSF.EstimatedPL)) || (iecChecked && (step2vm.CurrentSF.ManualSIL || step2vm.CurrentSF.EstimatedSIL)))
                    { bISDefault = true; }
                    else if (!string.IsNullOrEmpty(step2vm.CurrentSF.HazardsToMitigate) || !string.IsNullOrEmpty(step2vm.CurrentSF.ReactionTime) || !string.IsNullOrEmpty(step2vm.CurrentSF.SafeState) || !string.IsNullOrEmpty(step2vm.CurrentSF.Description) || !string.IsNullOrEmpty(step2vm.CurrentSF.TriggeringEvent))
                    { bISDefault = true; }
                    else if (step2vm.CurrentSF.AttachmentsList.Count > 0 || step2vm.CurrentSF.URLsList.Count > 0 || step2vm.CurrentSF.Subsystems.Count > 0)
                    { bISDefault = true; }
                    else if (step2vm.CurrentSF.EnableGrouping || step2vm.CurrentSF.UtilizePL || step2vm.CurrentSF.CommonCCF || step2vm.CurrentSF.Manualccf || !string.IsNullOrEmpty(step2vm.CurrentSF.CCFlist) || !string.IsNullOrEmpty(step2vm.CurrentSF.CCFstr))
                    {
                        bISDefault = true;
                    }

                    if (bISDefault)
                    {
                        deleteresult =
                            MessageBox.Show(
                                Localization.main_removeSF_confirmation + " " +
                                step2vm.CurrentSF.SafetyFunctionName + "." + Environment.NewLine
                                + Localization.Msg_remove_confirm,
                                Localization.main_RemoveSF_tooltip,
                                MessageBoxButton.OKCancel, MessageBoxImage.Warning);
                    }
                    else
                        deleteresult = MessageBoxResult.OK;
                }

                // None, from the cut path, counts as OK.
                if (deleteresult == MessageBoxResult.OK || deleteresult == MessageBoxResult.None)
                {
                    // An unknown parent zone aborts without changes.
                    if (currentProj.Zones.Where(z => z.ZoneID == step2vm.CurrentSF.ParentZoneID).FirstOrDefault() == null)
                        return;

                    // The step 2 and step 3 entries at the same index are removed together,
                    // keeping the lists aligned.
                    int index = Step2VMS.IndexOf(step2VMSelected);
                    step2VMSelected.Dispose();
                    Step2VMS.Remove(step2VMSelected);
                    (step3VMS[index] as Step3ViewModel).UnregisterMessages();
                    Step3VMS.RemoveAt(index);
                    // The zone is taken from the function's parent zone, not from the current
                    // selection.
                    zoneSelectedItem = currentProj.Zones.Where(p => p.ZoneID == step2vm.CurrentSF.ParentZoneID).FirstOrDefault();
                    zoneSelectedItem.DeleteSafetyFunction(step2vm.CurrentSF);
                    DeleteSFEnabled = (Step2VMS.Count > 1 ? true : false);
                    ProjectController.GetInstance.CurrentProject.UpdateIds();
                    updateNotifications();
                }
                step2vm = null;
            }
        }

        /// <summary>
        /// Every entry is cast to Step3ViewModel; its messages are unregistered and its blocks
        /// cleared, but the entries stay in the list for the caller to clear.
        /// </summary>
        private void UnregisterAllStep3Vms()
        {
            foreach (Step3ViewModel svm in step3VMS)
            {
                svm.UnregisterMessages();
                svm.SubsystemsList.Clear();
            }
        }

        /// <summary>
        /// Casts each entry to Step2ViewModel; the caller clears the list afterwards.
        /// </summary>
        private void UnregisterAllStep2Vms()
        {
            foreach (ViewModelBase vm in step2VMS)
            {
                ((Step2ViewModel)vm).Unregistermessages();
            }
        }

        void AddElement(object objArr)
        {
            if (objArr != null)
            {
                // The payload is an object array of the subsystem, the element and the channel
                // index.
                object[] arr = (object[])objArr;
                if (arr.Length < 3 && step3VMSelected == null)
                    return;
                Subsystem ss = (Subsystem)arr[0];
                Element e = (Element)arr[1];
                int chIndex = Convert.ToInt32(arr[2], CultureInfo.InvariantCulture);
                // An element in the other standard than its subsystem is refused.
                if (ss.ISOStandard.Equals(!e.IsoStandard))
                {
                    MessageBox.Show(Localization.Element_Paste_StdMismatch, Localization.ERR_Type_Warning,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                foreach (ViewModelBase v in (step3VMSelected as Step3ViewModel).SubsystemsList)
                {
                    SSBlockViewModel sbv = v as SSBlockViewModel;
                    // The target block is the one whose subsystem has the same RunningID; only the
                    // first match receives the element.
                    if (sbv != null && sbv.Subsystem.RunningID.Equals(ss.RunningID))
                    {
                        sbv.AddElement(new DiagSlotButtonData() { CurrentDevice = e, ArrowVM = null }, chIndex);
                        return;
                    }
                }
            }

        }

        void DeleteElement(object objArr)
        {
            if (objArr != null)
            {
                // Same payload and block lookup as AddElement, without the standard check.
                object[] arr = (object[])objArr;
                if (arr.Length < 3 && step3VMSelected == null)
                    return;
                Subsystem ss = (Subsystem)arr[0];
                Element e = (Element)arr[1];
                int chIndex = Convert.ToInt32(arr[2], CultureInfo.InvariantCulture);
                foreach (ViewModelBase v in (step3VMSelected as Step3ViewModel).SubsystemsList)
                {
                    SSBlockViewModel sbv = v as SSBlockViewModel;
                    if (sbv != null && sbv.Subsystem.RunningID.Equals(ss.RunningID))
                    {
                        sbv.DeleteElement(e, chIndex);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// This method reads the settings stored at system level when application is closed.
        /// </summary>
        private void SetAppSettings()
        {
            // Assigns the backing fields without notifications, since it runs in the constructor
            // before bindings read them. An unknown language falls back to the English menu state,
            // and an unknown text size to normal.
            switch (Settings.Default.CurrentLanguage)
            {
                case "de-DE":
                    deChecked = true;
                    IsEnglishUICulture = false;
                    break;
                case "en-US":
                default:
                    enChecked = true;
                    IsEnglishUICulture = true;
                    break;
            }

            // Formatting always uses en-US, while the UI culture follows the stored language.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Settings.Default.CurrentLanguage);

            switch (Settings.Default.TextSize)
            {
                case 3:
                    textsizeLargest = true;
                    break;
                case 2:
                    textsizeLarge = true;
                    break;
                case 1:
                default:
                    textsizeNormal = true;
                    break;
            }

            CurrentLanguage = Settings.Default.CurrentLanguage;
        }

        void FindUpdatableComps()
        {
            // A new view model each time; the popup binding is notified after the search.
            updateOnlineVM = new UpdateOnlineViewModel();
            updateOnlineVM.FindUpdates();
            OnPropertyChanged("UpdateOnlineVM");
        }

        void UpdateSelectedComponents(object param)
        {
            // A true payload rebuilds the project with the update flag passed through to the
            // subsystem blocks; either way the popup closes and its view model is dropped.
            if ((bool)param)
            {
                OpenSwitchProject(true);
                updateOnlineVM = null;
                UpdateVisible = Visibility.Collapsed;
            }
            else
            {
                updateOnlineVM = null;
                UpdateVisible = Visibility.Collapsed;
            }
        }

        void UpdateMenu()
        {
            // Paste stays off for every kind when the clipboard standard differs from the
            // project's; otherwise "All", "SS" or "SSE" each turns on its own flag.
            bool paste = false;
            bool ssPaste = false;
            bool sssePaste = false;
            if (ClipboardStandard == currentProj.ProjectStandard)
            {
                switch (clipboardObj)
                {
                    case "All":
                        paste = true;
                        break;
                    case "SS":
                        ssPaste = true;
                        break;
                    case "SSE":
                        sssePaste = true;
                        break;
                    default:
                        break;
                }
                

            }

            Notifier.Instance.NotifyChange(EVRIVIKMessages.PasteMenuEnabled, paste);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.SSPasteEnabled, ssPaste);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.SSEPasteEnabled, sssePaste);
        }

        void PasteOnSelected(object data)
        {
            if (data != null)
            {
                // For a subsystem the tree selection is replayed first so its design is shown,
                // then each block with the same RunningID pastes.
                Subsystem ss = data as Subsystem;
                Element e = data as Element;
                if (ss != null)
                {
                    treeSelectionChanged(ss);
                    foreach (ViewModelBase v in (step3VMSelected as Step3ViewModel).SubsystemsList)
                    {
                        SSBlockViewModel sbv = v as SSBlockViewModel;
                        if (sbv != null && sbv.Subsystem.RunningID.Equals(ss.RunningID))
                        {
                            sbv.PasteCommand.Execute(null);
                        }
                    }
                }
                else if (e != null)
                {
                    // For an element the owning channel and subsystem are found, and the matching
                    // element block in channel 1 or 2 of that subsystem pastes; other channel ids
                    // are ignored.
                    Channel ch = e.OwningContainer as Channel;
                    ss = ch.OwningContainer as Subsystem;
                    foreach (ViewModelBase v in (step3VMSelected as Step3ViewModel).SubsystemsList)
                    {
                        SSBlockViewModel sbv = v as SSBlockViewModel;
                        if (sbv != null && sbv.Subsystem.RunningID.Equals(ss.RunningID))
                        {
                            int chid = ch.ID.CHID;
                            ObservableCollection<ViewModelBase> elist = null;
                            if (chid == 1)
                            {
                                elist = sbv.Ch1SSEList;
                            }
                            else if (chid == 2)
                            {
                                elist = sbv.Ch2SSEList;
                            }
                            if (elist != null)
                            {
                                foreach (ViewModelBase v1 in elist)
                                {
                                    SSEBlockViewModel ssevm = v1 as SSEBlockViewModel;
                                    if (ssevm != null && ssevm.CurrentElement.RunningID.Equals(e.RunningID))
                                    {
                                        ssevm.PasteCommand.Execute(null);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion //Methods
    }
}
