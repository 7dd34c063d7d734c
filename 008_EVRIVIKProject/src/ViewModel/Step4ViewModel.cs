/*
 * Backs the report step of the tool. It receives report options and company details as Notifier
 * messages, stores each one in the current project held by proj1, and raises property-change
 * notifications for the view. The language and format selections each set a hint Visibility, and
 * the two hints together decide InputDefined, so that flag turns true only after both are chosen.
 * The preview, save and print commands all lead into SaveDocument. SaveDocument builds a
 * Syncfusion WordDocument section by section from the checked options, then opens, saves or prints
 * it, and it uses Word through COM interop whenever PDF export or printing is needed. When both
 * the design section and logical diagrams are included, the diagram images are drawn on the
 * dispatcher before the document is assembled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using EVRIVIK.Project.Common;
using EVRIVIK.Utilities;
using EVRIVIK.Controller;
using Syncfusion.DocIO.DLS;
using System.Reflection;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using System.ServiceProcess;
using System.Windows.Media;

namespace EVRIVIK.Project.ViewModel
{
    public partial class Step4ViewModel : ViewModelBase
    {
        #region Declaration
        /// <summary>
        /// -1 means no format has been chosen. The command handlers treat 0 as PDF output and any
        /// other value as Word output.
        /// </summary>
        int selectedFormat = -1;

        /// <summary>
        /// Company details start as empty strings, and the setters compare against these values
        /// until the first message arrives.
        /// </summary>
        string companyHeader = string.Empty;
        string companyAddress = string.Empty;
        string companyInfo = string.Empty;

        /// <summary>
        /// Section switches for the report. Each is written through its property to the matching
        /// flag on the current project, and SaveDocument reads them to decide which parts to add.
        /// </summary>
        private bool front_page;
        private bool proj_info;
        private bool risk_eval;
        private bool safety_func;
        private bool safety_design;
        private bool assesment;
        private bool refernce_list;

        /// <summary>
        /// Backing fields for the commands, created lazily on first access of the matching ICommand
        /// property and reused afterwards.
        /// </summary>
        private RelayCommand previewcommand;
        private RelayCommand defaultCommand;
        private RelayCommand change_icon;
        private RelayCommand printcommand;
        private RelayCommand savecommand;
        private RelayCommand languageSelectionChangedCommand;
        private RelayCommand formatSelectionChangedCommand;
        private RelayCommand loadSetting;
        private RelayCommand saveSetting;
        /// <summary>
        /// Preview bitmap of the chosen icon, rebuilt by the Icon_Textbox setter.
        /// </summary>
        private BitmapImage imageDisplay;
        /// <summary>
        /// Created on demand by the MainVM getter.
        /// </summary>
        private MainViewModel mainVM;
        string icon_Textbox = string.Empty;
        IWTextRange text;
        /// <summary>
        /// True only while both language and format are chosen. Only the two visibility setters
        /// recompute it.
        /// </summary>
        bool inputDefined = false;
        /// <summary>
        /// Both hints start at the enum default, Visible, so the not-selected hints show until a
        /// choice changes them.
        /// </summary>
        Visibility formatnotSelected;
        Visibility languagenotSelected;

        /// <summary>
        /// -1 means no language has been chosen.
        /// </summary>
        int selectedLanguage = -1;
        /// <summary>
        /// Fixed row heights and paragraph spacings used while laying out the document tables and
        /// paragraphs.
        /// </summary>
        const float normalRowHight = 10;
        const float headerRowHeight = 40;
        const float zeroSpacing = 0;
        const float endParaSpacing = 10;
        /// <summary>
        /// Heading counters, colour, spacings, styles and font sizes are kept as fields, so the
        /// document-building methods of this class share them instead of passing them as arguments.
        /// </summary>
        int heading1Count = 0;
        int heading2Count = 0;
        int heading3Count = 0;
        int heading4Count = 0;
        string ContritoPfhdValue = string.Empty;
        System.Drawing.Color heading2color;
        float heading1AfterSpacing;
        float heading2AfterSpacing;
        float heading3AfterSpacing;
        float heading4AfterSpacing;
        private IWParagraphStyle heading2Style;
        IWParagraphStyle heading1Style;

        private IWParagraphStyle heading3Style;
        IWParagraphStyle heading4Style;
        IWParagraphStyle normal4Style;
        IWParagraphStyle titleStyle;
        /// <summary>
        /// docName receives the file extension and filterType the save-dialog filter. SaveDocument
        /// sets both before using them.
        /// </summary>
        string docName = string.Empty;
        string fileExtn = string.Empty;
        string filterType = string.Empty;
        float heading3FontSize = 18;
        float heading4FontSize = 14;
        float heading2FontSize = 22;
        float heading1FontSize = 26;
        /// <summary>
        /// Kept as a field so dlg_FileOk can check the name the user picked while the dialog is
        /// still open.
        /// </summary>
        OpenFileDialog dlg;
        /// <summary>
        /// Set by the command handlers before SaveDocument runs: 0 for preview and save, 1 for
        /// print.
        /// </summary>
        int finalReportType;

        /// <summary>
        /// Cleared at the start of each SaveDocument run, so every report starts from an empty
        /// list.
        /// </summary>
        List<string> usedLibraries = new List<string>();
        /// <summary>
        /// Backs MainCursor. Preview and print set it to Wait while the report is built and back to
        /// Arrow afterwards.
        /// </summary>
        Cursor winCursor = Cursors.Arrow;

        float twoCoumntableWidth = 460f;
        float headingFontZize = 24f;

        /// <summary>
        /// Further inclusion options that arrive as Notifier messages and are mirrored to the
        /// project by their setters.
        /// </summary>
        private bool isToolIcon;
        private bool isLogicalDiagramsIncl;
        private bool isCompSSystemsIncl;
        private bool isCompDescIncl;
        /// <summary>
        /// Backs IsAppinLicenceMode, which is set from the IsLicenseVersion message.
        /// </summary>
        private bool _isAppinLicenceMode;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor - for initialization
        /// </summary>
        public Step4ViewModel()
        {
            // Each registration maps one Notifier message to a property, so incoming values pass
            // through the setters and reach both the project and the view. The casts expect the
            // payload to be an int, bool or string as written; any other type makes the cast
            // throw.
            Notifier.Instance.Register(param =>
            {
                SelectedLanguage = (int)param;

            }, EVRIVIKMessages.ReportLanguage);
            Notifier.Instance.Register(param =>
            {
                SelectedFormat = (int)param;

            }, EVRIVIKMessages.ReportFormat);

            // Inclusion flags for the tool icon, logical diagrams, subsystem composition and
            // component descriptions.
            Notifier.Instance.Register(param =>
            {
                IsToolIcon = (bool)param;
            }, EVRIVIKMessages.ToolIconChecked);

            Notifier.Instance.Register(param =>
            {
                IsLogicalDiagramsIncl = (bool)param;
            }, EVRIVIKMessages.LogicalDiagramsSel);

            Notifier.Instance.Register(param =>
            {
                IsCompSSystemsIncl = (bool)param;
            }, EVRIVIKMessages.SSystemCompositionSel);

            Notifier.Instance.Register(param =>
            {
                IsCompDescIncl = (bool)param;
            }, EVRIVIKMessages.ComponentDescSel);

            Notifier.Instance.Register(param =>
            {
                Front_page = (bool)param;
            }, EVRIVIKMessages.FrontPageChecked);

            Notifier.Instance.Register(param =>
            {
                Proj_info = (bool)param;
            }, EVRIVIKMessages.ProjectInfoChecked);

            Notifier.Instance.Register(param =>
            {
                Risk_eval = (bool)param;
            }, EVRIVIKMessages.RiskEvalChecked);

            Notifier.Instance.Register(param =>
            {
                Safety_func = (bool)param;
            }, EVRIVIKMessages.SFOverviewChecked);

            Notifier.Instance.Register(param =>
            {
                Safety_design = (bool)param;
            }, EVRIVIKMessages.SFDesignChecked);

            Notifier.Instance.Register(param =>
            {
                Assesment = (bool)param;
            }, EVRIVIKMessages.AssessmentChecked);

            Notifier.Instance.Register(param =>
            {
                Refernce_list = (bool)param;
            }, EVRIVIKMessages.RefListChecked);

            // Company text and the icon path arrive as string payloads.
            Notifier.Instance.Register(param =>
           {
               CompanyHeader = (string)param;
           }, EVRIVIKMessages.CompanyHeader);

            Notifier.Instance.Register(param =>
           {
               CompanyAddress = (string)param;

           }, EVRIVIKMessages.CompanyAddress);

            Notifier.Instance.Register(param =>
            {
                CompanyInfo = (string)param;

            }, EVRIVIKMessages.CompanyInformation);

            // Setting the icon path here also reloads the preview image, through the Icon_Textbox
            // setter.
            Notifier.Instance.Register(param =>
            {
                Icon_Textbox = (string)param;

            }, EVRIVIKMessages.CompanyIcon);

            // The licence flag only raises a change notification; it is not copied to the project.
            Notifier.Instance.Register(param =>
            {
                IsAppinLicenceMode = (bool)param;          

            }, EVRIVIKMessages.IsLicenseVersion);

        }

        #endregion

        /// <summary>
        /// this method will be used to print the space in xml document which is right alligned
        /// </summary>
        /// <param name="count">string length</param>
        /// <returns></returns>
        public static string right_Space(int count)
        {
            // PadRight on an empty string returns exactly count spaces. For example, a count of 3
            // gives three spaces, and a negative count throws ArgumentOutOfRangeException.
            return "".PadRight(count); ;

        }

        /// <summary>
        /// this method will be used to print the space in xml document which is right alligned
        /// </summary>
        /// <param name="count">string length</param>
        /// <returns></returns>
        public static string left_Space(int count)
        {
            // Gives the same result as right_Space, because padding an empty string on either side
            // yields only spaces.
            return "".PadLeft(count); ;
        }

        #region Property

        /// <summary>
        /// Creates a MainViewModel on first read and returns that same instance afterwards, typed
        /// as the base ViewModelBase.
        /// </summary>
        public ViewModelBase MainVM
        {
            get
            {
                if (mainVM == null)
                {
                    mainVM = new MainViewModel();
                }
                return mainVM;
            }
        }

        public int SelectedFormat
        {
            get
            {
                return selectedFormat;
            }
            set
            {
                // Only a real change is stored, mirrored to the project and announced, so
                // assigning the current value again does nothing.
                if (selectedFormat != value)
                {
                    selectedFormat = value;
                    proj1.CurrentProject.ReportFormat = selectedFormat;

                    OnPropertyChanged("SelectedFormat");

                    // Any value other than -1 counts as chosen. The IsFormatNotSelected setter
                    // then recomputes InputDefined.
                    if (selectedFormat != -1)
                    {
                        IsFormatNotSelected = Visibility.Hidden;
                    }
                    else
                    {
                        IsFormatNotSelected = Visibility.Visible;
                    }

                }
            }
        }

        /// <summary>
        /// The section setters have no equality check. Every assignment, even of the same value,
        /// writes the project flag and raises PropertyChanged.
        /// </summary>
        public bool Front_page
        {
            get { return front_page; }
            set
            {
                front_page = value; 
                proj1.CurrentProject.FrontPageChecked = front_page;
                OnPropertyChanged("Front_page");
            }
        }

        public bool Proj_info
        {
            get { return proj_info; }
            set
            {
                proj_info = value;
                proj1.CurrentProject.ProjectInfoChecked = proj_info;
                OnPropertyChanged("Proj_info");
            }
        }

        public bool Risk_eval
        {
            get { return risk_eval; }
            set
            {
                risk_eval = value;
                proj1.CurrentProject.RiskEvalChecked = risk_eval;
                OnPropertyChanged("Risk_eval");
            }
        }

        public bool Safety_func
        {
            get { return safety_func; }
            set
            {
                safety_func = value;
                proj1.CurrentProject.SFOverviewChecked = safety_func;
                OnPropertyChanged("Safety_func");
            }
        }

        public bool Safety_design
        {
            get { return safety_design; }
            set
            {
                safety_design = value;
                proj1.CurrentProject.SFDesignChecked = safety_design;
                OnPropertyChanged("Safety_design");
            }
        }

        public bool Assesment
        {
            get { return assesment; }
            set
            {
                assesment = value;
                proj1.CurrentProject.AssessmentChecked = assesment;
                OnPropertyChanged("Assesment");
            }
        }

        public bool Refernce_list
        {
            get { return refernce_list; }
            set
            {
                refernce_list = value;
                proj1.CurrentProject.RefListChecked = refernce_list;
                OnPropertyChanged("Refernce_list");
            }
        }

        public bool IsToolIcon
        {
            get { return isToolIcon; }
            set
            {
                isToolIcon = value;
                proj1.CurrentProject.TooIconChecked = isToolIcon;
                OnPropertyChanged("IsToolIcon");
            }
        }

        public bool IsLogicalDiagramsIncl
        {
            get { return isLogicalDiagramsIncl; }
            set 
            { 
                isLogicalDiagramsIncl = value;
                proj1.CurrentProject.LogicalDiagramsChecked = isLogicalDiagramsIncl;
                OnPropertyChanged("IsLogicalDiagramsIncl");
            }
        }

        public bool IsCompSSystemsIncl
        {
            get { return isCompSSystemsIncl; }
            set 
            { 
                isCompSSystemsIncl = value;
                proj1.CurrentProject.CompositionSSystemChecked = isCompSSystemsIncl;
                OnPropertyChanged("IsCompSSystemsIncl");
            }
        }

        public bool IsCompDescIncl
        {
            get { return isCompDescIncl; }
            set 
            { 
                isCompDescIncl = value;
                proj1.CurrentProject.ComponentDescChecked = isCompDescIncl;
                OnPropertyChanged("IsCompDescIncl");
            }
        }

        public string CompanyHeader
        {
            get
            {
                return companyHeader;
            }
            set
            {
                // The static string.Equals compares safely even when either value is null. A
                // null value from a message is still stored and passed on.
                if (!string.Equals(companyHeader, value))
                {
                    companyHeader = value;
                    proj1.CurrentProject.CompanyHeader = companyHeader;
                    OnPropertyChanged("CompanyHeader");
                }
            }
        }

        /// <summary>
        /// Stores, mirrors and announces the address only when it differs from the stored text.
        /// </summary>
        public string CompanyAddress
        {
            get 
            { 
                return companyAddress; 
            }
            set 
            {
                if (!companyAddress.Equals(value))
                {
                    companyAddress = value;
                    proj1.CurrentProject.CompanyAddress = companyAddress;
                    OnPropertyChanged("CompanyAddress");
                }
            }
        }

        /// <summary>
        /// Same pattern as CompanyAddress, mirrored to the project's CompanyInformation.
        /// </summary>
        public string CompanyInfo
        {
            get 
            {
                return companyInfo; 
            }
            set 
            { 
                if (!companyInfo.Equals(value))
                {
                    companyInfo = value;
                    proj1.CurrentProject.CompanyInformation = companyInfo;
                    OnPropertyChanged("CompanyInfo");
                }
            }
        }       

        /// <summary>
        /// Works like SelectedFormat: -1 means none, and the resulting hint visibility feeds
        /// InputDefined.
        /// </summary>
        public int SelectedLanguage
        {
            get
            {
                return selectedLanguage;
            }
            set
            {
                if (selectedLanguage != value)
                {
                    selectedLanguage = value;
                    proj1.CurrentProject.ReportLanguage = selectedLanguage;
                    OnPropertyChanged("SelectedLanguage");

                    if (selectedLanguage != -1)
                    {
                        IsLanuageNotSelected = Visibility.Hidden;
                    }
                    else
                    {
                        IsLanuageNotSelected = Visibility.Visible;
                    }
                }
            }
        }

        public bool InputDefined
        {
            get
            {
                return inputDefined;
            }
            set
            {
                // Reads the property rather than the field, which returns the same stored value.
                if (InputDefined != value)
                {
                    inputDefined = value;
                    OnPropertyChanged("InputDefined");
                }
            }
        }

        /// <summary>
        /// A change here recomputes InputDefined from both hints, so it becomes true only when
        /// language and format are both Hidden. For example, language Hidden with format still
        /// Visible leaves it false.
        /// </summary>
        public Visibility IsLanuageNotSelected
        {
            get
            {
                return languagenotSelected;
            }
            set
            {
                if (languagenotSelected != value)
                {
                    languagenotSelected = value;
                    OnPropertyChanged("IsLanuageNotSelected");
                    if (languagenotSelected == Visibility.Hidden && IsFormatNotSelected == Visibility.Hidden)
                    {
                        InputDefined = true;
                    }
                    else
                    {
                        InputDefined = false;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same rule as IsLanuageNotSelected, so the order in which the two selections
        /// arrive does not change the outcome.
        /// </summary>
        public Visibility IsFormatNotSelected
        {
            get
            {
                return formatnotSelected;
            }
            set
            {
                if (formatnotSelected != value)
                {
                    formatnotSelected = value;
                    OnPropertyChanged("IsFormatNotSelected");
                    if (languagenotSelected == Visibility.Hidden && IsFormatNotSelected == Visibility.Hidden)
                    {
                        InputDefined = true;
                    }
                    else
                    {
                        InputDefined = false;
                    }
                }
            }
        }

        /// <summary>
        /// To set the cursor type
        /// </summary>
        public Cursor MainCursor
        {
            // Raises PropertyChanged only on a real change, so a bound cursor updates when the
            // handlers switch between Wait and Arrow.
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

        /// <summary>
        /// Is application in License mode?
        /// </summary>
        public bool IsAppinLicenceMode
        {
            get
            {
                return _isAppinLicenceMode;
            }
            set 
            { 
                if(_isAppinLicenceMode!=value)
                {
                    _isAppinLicenceMode=value;
                    OnPropertyChanged("IsAppinLicenceMode");
                }
            }
        }

        #endregion

        #region Command Property

        /// <summary>
        /// Each command property creates its RelayCommand on first read and returns the cached
        /// instance afterwards. Only the language command passes its parameter on.
        /// </summary>
        public ICommand PreviewCommand
        {
            get
            {
                if (previewcommand == null)
                {
                    previewcommand = new RelayCommand(param => preview_button());
                }
                return previewcommand;
            }
        }

        public ICommand PrintCommand
        {
            get
            {
                if (printcommand == null)
                {
                    printcommand = new RelayCommand(param => print_button());
                }
                return printcommand;
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                if (savecommand == null)
                {
                    savecommand = new RelayCommand(param => save_button());
                }
                return savecommand;
            }
        }

        public ICommand Change_icon
        {
            get
            {
                if (change_icon == null)
                {
                    change_icon = new RelayCommand(param => icon_button());
                }
                return change_icon;
            }
        }

        /// <summary>
        /// Turns every report section and inclusion option on.
        /// </summary>
        public ICommand DefaultCommand
        {
            get
            {
                if (defaultCommand == null)
                {
                    defaultCommand = new RelayCommand(Param => default_checked());
                }
                return defaultCommand;
            }
        }

        /// <summary>
        /// Image to be displayed in display textbox based on path
        /// </summary>
        public BitmapImage ImageDisplay
        {
            // Skips assignments of the same reference, so no notification is raised for them.
            get { return imageDisplay; }
            set
            {
                if (value != imageDisplay)
                {
                    imageDisplay = value;
                    OnPropertyChanged("ImageDisplay");
                }
            }
        }

        /// <summary>
        /// Path entered in display textbox
        /// </summary>
        public string Icon_Textbox
        {
            get
            {
                return icon_Textbox;
            }
            set
            {
                // The path is stored on the project even when no file exists there; only the
                // preview depends on the file being present.
                if (value != icon_Textbox)
                {
                    icon_Textbox = value;
                    proj1.CurrentProject.CompanyIcon = icon_Textbox;
                    OnPropertyChanged("Icon_Textbox");

                    // A null, empty or missing path clears the preview instead of attempting a
                    // load.
                    if (!string.IsNullOrEmpty(icon_Textbox) && File.Exists(icon_Textbox))
                    {
                        // The field is assigned directly, bypassing the ImageDisplay setter, so
                        // the notification is raised by hand afterwards.
                        imageDisplay = new System.Windows.Media.Imaging.BitmapImage();
                        // OnLoad caching reads the whole image during EndInit, so the stream can
                        // be disposed at the end of the using block and the bitmap stays usable.
                        using (Stream myStream = File.OpenRead(icon_Textbox))
                        {
                            imageDisplay.BeginInit();
                            imageDisplay.CacheOption = BitmapCacheOption.OnLoad;
                            imageDisplay.StreamSource = myStream;
                            imageDisplay.EndInit();
                        }
                        OnPropertyChanged("ImageDisplay");
                    }
                    else
                    {
                        imageDisplay = null;
                        OnPropertyChanged("ImageDisplay");
                    }
                }
            }
        }

        public ICommand LanguageSelectionChangedCommand
        {
            get
            {
                if (languageSelectionChangedCommand == null)
                {
                    // The selection parameter from the view is passed straight to changeLanguage.
                    languageSelectionChangedCommand = new RelayCommand(param => changeLanguage(param));
                }
                return languageSelectionChangedCommand;
            }
        }

        public ICommand FormatSelectionChangedCommand
        {
            get
            {
                if (formatSelectionChangedCommand == null)
                {
                    formatSelectionChangedCommand = new RelayCommand(param => changeFormat());
                }
                return formatSelectionChangedCommand;
            }
        }

        /// <summary>
        /// Loading and saving of report settings are handed to loadReportSetting and
        /// saveReportSetting.
        /// </summary>
        public ICommand LoadSetting
        {
            get
            {
                if (loadSetting == null)
                {
                    loadSetting = new RelayCommand(param => loadReportSetting());
                }
                return loadSetting;
            }
        }

        public ICommand SaveSetting
        {
            get
            {
                if (saveSetting == null)
                {
                    saveSetting = new RelayCommand(param => saveReportSetting());
                }
                return saveSetting;
            }
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Sets all eleven options to true through their setters, so each one is written to the
        /// project and announced.
        /// </summary>
        private void default_checked()
        {
            Front_page = true;
            IsToolIcon = true;
            IsLogicalDiagramsIncl = true;
            IsCompDescIncl = true;
            IsCompSSystemsIncl = true;
            Proj_info = true;
            Risk_eval = true;
            Safety_func = true;
            Safety_design = true;
            Assesment = true;
            Refernce_list = true;
        }
       

        /// <summary>
        /// this function will invoke on click of preview button in step 3 of tool.
        /// </summary>
        private void preview_button()
        {
            // A wait cursor is shown while the report is built, and Arrow is restored after
            // SaveDocument returns.
            MainCursor = Cursors.Wait;
            //assigning zero to indicate that we are generating a report in preview mode
            if (Safety_design && IsLogicalDiagramsIncl)
                System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => drawImages()));

            // Preview passes flag 0 to SaveDocument, which writes a temporary file and opens it
            // with the shell.
            finalReportType = 0;
            // Format 0 means PDF. Any other value, including -1 for no choice, produces Word.
            if (selectedFormat == 0)
            {
                SaveDocument(0, "pdf");
            }
            else
            {
                SaveDocument(0, "word");
            }
            MainCursor = Cursors.Arrow;
        }

        /// <summary>
        /// this function will invoke on click of print button in step 3 of tool.
        /// </summary>
        private void print_button()
        {
            // Print shows the wait cursor in the same way as preview.
            MainCursor = Cursors.Wait;
            // Diagram images are drawn synchronously on the UI dispatcher before the document is
            // assembled, and only when both the design section and logical diagrams are included.
            if (Safety_design && IsLogicalDiagramsIncl)
                System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => drawImages()));
            //assigning 1 to indicate that we are generating a report in Print mode
            finalReportType = 1;
            if (selectedFormat == 0)
            {
                // Flag 2 prints through Word's print dialog using a temporary .doc file, whichever
                // format is selected.
                SaveDocument(2, "pdf");
            }
            else
            {
                SaveDocument(2, "word");
            }
            MainCursor = Cursors.Arrow;
        }

        /// <summary>
        /// this function will invoke on click of save button in step 3 of tool.
        /// </summary>
        private void save_button()
        {
            // Images drawn here are deleted from the Report\Images folder once the document has
            // been saved.
            if (Safety_design && IsLogicalDiagramsIncl)
                System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => drawImages()));

            //assigning zero to indicate that we are generating a report in save mode
            finalReportType = 0;
            if (selectedFormat == 0)
            {
                // Flag 1 asks the user for a target path with a save dialog.
                SaveDocument(1, "pdf");
            }
            else
            {
                SaveDocument(1, "word");
            }

            // Deletes every file in the application's Report\Images folder. Only IOException is
            // caught: it stops the loop, is logged, and leaves the remaining files in place.
            if (Safety_design && IsLogicalDiagramsIncl)
            {
                string DataPath = SCTcommon.GetApplicationPath() + "\\Report\\Images";
                if (Directory.Exists(DataPath))
                {
                    try
                    {
                        foreach (string FileToDel in Directory.GetFiles(DataPath))
                        {
                            File.Delete(FileToDel);
                        }
                    }

                    catch (IOException ex)
                    {

                        ErrorLog.WriteLog("Failed to delete the files", "");
                    }
                }
            }
        }

        /// <summary>
        /// this function will invoke on click of change icon button in step 3 of tool.
        /// </summary>
        private void icon_button()
        {
            // A new dialog replaces the field each time, so dlg_FileOk always checks the dialog
            // being shown.
            dlg = new OpenFileDialog();

            // The FileOk handler can cancel the choice, which keeps the dialog open and stops
            // ShowDialog from returning true for that name.
            dlg.FileOk += new System.ComponentModel.CancelEventHandler(dlg_FileOk);

            String fileFilter = Report.Rep_fileFilter;
            dlg.DefaultExt = ".ico";
            // DefaultExt .ico is appended when a typed name has no extension. The filter list
            // comes from SCTcommon.GetPictureFilters.
            dlg.Filter = SCTcommon.GetPictureFilters();

            Nullable<bool> result = dlg.ShowDialog();
            if (result == true)
            {
                // Assigning through Icon_Textbox stores the path on the project and reloads the
                // preview image.
                Icon_Textbox = dlg.FileName;
            }
        }

        /// <summary>
        /// this function will invoke on click of icon change ok button in step 3 of tool.
        /// </summary>
        void dlg_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Paths longer than 255 characters are refused with a warning. For example, a
            // 256-character path cancels the OK and the dialog stays open.
            if (dlg != null && dlg.FileName.Length > 255)
            {
                System.Windows.MessageBox.Show(Localization.Step1_ProjectName_LongErrorMsg, Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                e.Cancel = true;
            }
            else
            {

                try
                {
                    // Otherwise a path that is not ASCII is refused. Any exception raised by the
                    // check is shown and also cancels the choice.
                    if (dlg != null && !SCTcommon.IsASCIIString(dlg.FileName))
                    {
                        System.Windows.MessageBox.Show(Localization.FileName_ASCII_Message, "Functional safety design tool", MessageBoxButton.OK, MessageBoxImage.Error);
                        e.Cancel = true;
                    }

                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(ex.Message, "Functional safety design tool", MessageBoxButton.OK, MessageBoxImage.Error);
                    e.Cancel = true;
                }
            }
        }
        #endregion

        #region xml generator
        /// <summary>
        /// Adds a one-cell table and sets the bottom, left and right borders of its row to none,
        /// leaving the top border as the table sets it.
        /// </summary>
        public static void line(IWSection section)
        {
            IWTable table = section.Body.AddTable();
            table.ResetCells(1, 1);
            table.Rows[0].RowFormat.Borders.Bottom.BorderType = BorderStyle.None;
            table.Rows[0].RowFormat.Borders.Left.BorderType = BorderStyle.None;
            table.Rows[0].RowFormat.Borders.Right.BorderType = BorderStyle.None;
        }

        /// <summary>
        /// flag selects the output: 0 previews a temporary file, 1 saves to a path the user picks,
        /// and 2 prints. docType is compared with "word", and any other string takes the PDF path.
        /// </summary>
        private void SaveDocument(int flag, string docType)
        {
            ProjectController ctrl = ProjectController.GetInstance;//current ctrl
            // isFirstSection records whether the current section is still unused, which decides
            // whether the next part reuses it or starts a new section.
            bool isFirstSection = true;
            usedLibraries.Clear();

            // The whole report is rebuilt from scratch on every call.
            WordDocument doc = new WordDocument();
            formatDocument(doc);
            // The process is started only on the preview path.
            Process proc = new Process();

            IWSection sec = addSection(doc);
            // With a front page, the first section gets the header/footer and the front page, and
            // project content moves to a new section. Without one, the first section gets the
            // header/footer and holds that content.
            if (Front_page)
            {
                HeaderFooter(sec);
                FrontPage(sec);
                isFirstSection = false;
            }

            // isFirstSection is false after this block on both paths, and nothing sets it back to
            // true, so the later checks of it always add a new section.
            if (isFirstSection)
            {
                HeaderFooter(sec);
                isFirstSection = false;
            }
            else
            {
                sec = addSection(doc);
            }

            //Project Tool Mode- check if Operation Mode is activated
            ProjectToolMode(sec);

            // Project information shares the section that holds the tool mode part.
            if (Proj_info)
            {
                ProjectInformation(sec);
                isFirstSection = false;
            }

            // Safety zones are added whenever the project uses zones, independent of the section
            // switches.
            if (ctrl.CurrentProject.IsUseZone)
            {
                SafetyZones(sec);
                isFirstSection = false;
            }

            // Attachments and URLs are listed only when project information and the reference list
            // are both checked and the list is non-empty.
            if (Proj_info)
            {
                if (ctrl.CurrentProject.AttachmentsList.Count > 0 && refernce_list)
                {
                    // For PDF an empty paragraph is inserted first. The URL block adds one only
                    // when no attachment block has already done so.
                    if (selectedFormat == 0)
                        sec.AddParagraph();
                    AttachmentDetails(sec, ctrl.CurrentProject.AttachmentsList, ctrl.CurrentProject.ProjectName);
                }

                if (ctrl.CurrentProject.URLsList.Count > 0 && refernce_list)
                {
                    if (selectedFormat == 0 && ctrl.CurrentProject.AttachmentsList.Count < 1)
                        sec.AddParagraph();
                    URLDetails(sec, ctrl.CurrentProject.URLsList, ctrl.CurrentProject.ProjectName);
                }
            }
            // The safety function overview gets its own section.
            if (Safety_func)
            {
                if (!isFirstSection)
                {
                    sec = addSection(doc);
                }
                SafetyFunctionOverview(sec);
            }
            if (!isFirstSection)
            {
                sec = addSection(doc);
            }

            // The performance part always starts a new landscape section with header/footer.
            sec.PageSetup.Orientation = PageOrientation.Landscape;
            HeaderFooter(sec);

            isFirstSection = false;
            // The ISO 13849-1 standard selects the ISO variant, and any other standard uses the
            // IEC variant.
            if (ctrl.CurrentProject.ProjectStandard == Standard.ISO13849_1)
            {
                SF_Performance_ISO(sec);

            }

            else
            {
                SF_Performance_IEC(sec);

            }
            // The design part gets its own landscape section, and the design method also receives
            // the document itself.
            if (Safety_design)
            {
                sec = addSection(doc);
                sec.PageSetup.Orientation = PageOrientation.Landscape;
                HeaderFooter(sec);
                SafetyFunctionDesign_header(sec);
                SafetyFunctionDesign(doc, sec);
            }

            // The warnings summary and the summary are always included, each in a new section; the
            // warnings page is landscape, and HeaderFooter is not called for these two sections.
            sec = addSection(doc);
            sec.PageSetup.Orientation = PageOrientation.Landscape;
            summary_of_warning(sec);

            sec = addSection(doc);
            summary(doc, sec);

            // The last section is set back to portrait with header/footer. The optional assessment
            // goes here, followed by the terms, which are always added.
            sec = addSection(doc);

            sec.PageSetup.Orientation = PageOrientation.Portrait;
            HeaderFooter(sec);

            if (Assesment)
            {
                Assessment(sec);

            }

            terms_and_condition(doc, sec);

            try
            {
                // tempPath is used as a base path, and each branch appends its own .doc or .pdf
                // extension.
                string tempPath = tempFilePath();

                if (docType.Equals("word"))
                {
                    docName = ".doc";
                    filterType = "WORD Files(*.doc)|*.doc";
                }
                else
                {
                    docName = ".pdf";
                    filterType = "PDF Files(*.pdf)|*.pdf";

                    // For PDF, the Syncfusion document is first written as a temporary .doc, which
                    // Word later opens to export the PDF.
                    doc.Save(tempPath + ".doc");
                }

                if (flag == 0)
                {
                    Microsoft.Office.Interop.Word.Application wordApplication = null;
                    // PDF preview starts Word hidden, opens the temporary .doc and exports a .pdf
                    // beside it, then releases the Word instance through closeComComponent.
                    if (!docType.Equals("word"))
                    {
                        wordApplication = new Microsoft.Office.Interop.Word.Application();
                        wordApplication.Visible = false;
                        Microsoft.Office.Interop.Word.Documents oDocs = wordApplication.Documents;

                        // Missing.Value fills every optional COM parameter of Documents.Open with
                        // its default.
                        object missing = System.Reflection.Missing.Value;

                        Microsoft.Office.Interop.Word.Document o = oDocs.Open(tempPath + ".doc", ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);

                        // Exports the whole document's content as PDF for print, without opening
                        // it afterwards, with no document properties or bookmarks, with structure
                        // tags and bitmapped missing fonts, and not as PDF/A.
                        o.ExportAsFixedFormat(tempPath + ".pdf",
        Microsoft.Office.Interop.Word.WdExportFormat.wdExportFormatPDF,
        false,
        Microsoft.Office.Interop.Word.WdExportOptimizeFor.wdExportOptimizeForPrint,
        Microsoft.Office.Interop.Word.WdExportRange.wdExportAllDocument, 1, 1,
        Microsoft.Office.Interop.Word.WdExportItem.wdExportDocumentContent, false, true,
        Microsoft.Office.Interop.Word.WdExportCreateBookmarks.wdExportCreateNoBookmarks,
        true, true, false, ref missing);

                        closeComComponent(wordApplication);

                    }
                    else
                    {
                        // Word preview saves the Syncfusion document directly under the temporary
                        // path.
                        doc.Save(tempPath + docName);
                        doc.Close();
                    }

                    // UseShellExecute opens the file with the application the system associates
                    // with its extension, and the path is then recorded in the project's
                    // TempFiles.
                    proc.StartInfo.FileName = tempPath + docName;
                    proc.StartInfo.UseShellExecute = true;

                    proc.Start();
                    ctrl.CurrentProject.TempFiles.Add(tempPath + docName);
                }
                else if (flag == 1)
                {
                    // This local dialog hides the OpenFileDialog field of the same name inside
                    // this block.
                    Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                    dlg.Filter = filterType;

                    Nullable<bool> result = dlg.ShowDialog();
                    if (result == true)
                    {
                        string fileName = dlg.FileName;

                        // The extension is appended when missing, compared without regard to case.
                        // For example, "report" becomes "report.pdf", while "Report.PDF" is kept
                        // as it is.
                        if (!fileName.EndsWith(docName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            fileName = fileName + docName;
                        }

                        // A name that is only an extension, such as ".pdf", is rejected.
                        // SaveDocument then runs again from the start, rebuilding the report and
                        // showing the dialog anew, and this call returns.
                        if (string.IsNullOrEmpty(Path.GetFileNameWithoutExtension(fileName)))
                        {
                            MessageBox.Show(Localization.Warning_savefilename, Localization.Step4_saveReport, MessageBoxButton.OK, MessageBoxImage.Error);
                            SaveDocument(flag, docType);
                            return;
                        }

                        if (docType.Equals("word"))
                        {
                            doc.Save(fileName);
                            doc.Close();
                        }
                        else
                        {

                            // The try/finally releases the Word instance even if opening or
                            // exporting fails, and the error still reaches the catch blocks below.
                            Microsoft.Office.Interop.Word.Application wordApplication = new Microsoft.Office.Interop.Word.Application();
                            try
                            {
                                Microsoft.Office.Interop.Word.Documents oDocs = wordApplication.Documents;

                                object missingv = System.Reflection.Missing.Value;

                                // Exports from the temporary .doc written earlier straight to the
                                // chosen file name.
                                Microsoft.Office.Interop.Word.Document o = oDocs.Open(tempPath + ".doc", ref missingv, ref missingv, ref missingv, ref missingv, ref missingv, ref missingv, ref missingv, ref missingv, ref missingv, ref missingv, ref missingv, ref missingv, ref missingv, ref missingv, ref missingv);


                                o.ExportAsFixedFormat(fileName,
                                Microsoft.Office.Interop.Word.WdExportFormat.wdExportFormatPDF,
                                false,
                                Microsoft.Office.Interop.Word.WdExportOptimizeFor.wdExportOptimizeForPrint,
                                Microsoft.Office.Interop.Word.WdExportRange.wdExportAllDocument, 1, 1,
                                Microsoft.Office.Interop.Word.WdExportItem.wdExportDocumentContent, false, true,
                                Microsoft.Office.Interop.Word.WdExportCreateBookmarks.wdExportCreateNoBookmarks,
                                true, true, false, ref missingv);
                            }
                            finally
                            {
                                closeComComponent(wordApplication);
                            }
                        }
                    }
                }
                else if (flag == 2)
                {
                    // Print always goes through a temporary .doc, whichever format is selected.
                    string fileName = tempPath + ".doc";
                    doc.Save(fileName);
                    doc.Close();

                    Microsoft.Office.Interop.Word.Application wordApplication = new Microsoft.Office.Interop.Word.Application();
                    try
                    {
                        wordApplication.Visible = false;
                        object oMissing = System.Reflection.Missing.Value;
                        Microsoft.Office.Interop.Word.Documents oDocs = wordApplication.Documents;

                        object filepath = fileName;
                        object missing = System.Reflection.Missing.Value;

                        // Documents.Add with the saved file as its template opens a new document
                        // based on it, and the print dialog then acts on that document.
                        oDocs.Add(ref filepath, ref missing, ref missing, ref missing);

                        // Word's built-in File Print dialog is shown while the application window
                        // stays hidden.
                        Microsoft.Office.Interop.Word.Dialog dialog = wordApplication.Application.Dialogs[Microsoft.Office.Interop.Word.WdWordDialog.wdDialogFilePrint];
                        dialog.Application.Visible = false;
                        dialog.Show(ref oMissing);

                        wordApplication.Visible = false;
                    }
                    finally
                    {
                        closeComComponent(wordApplication);
                    }

                }
            }
            catch (OutOfMemoryException ex)
            {
                // Memory errors get their own message, and all other errors are logged with their
                // text and shown as a generic report error. Exceptions thrown while building the
                // sections before this try are not caught here.
                ErrorLog.WriteLog(ex.Message, "");
                MessageBox.Show(Localization.Report_MemoryError, Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // error handling
                ErrorLog.WriteLog("Failed to create word/pdf file" + ex.Message, "");
                // A Win32Exception can come from Process.Start, for example when no application is
                // associated with the file type.
                MessageBox.Show(Localization.Report_Error, Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Error);

            }
            catch (Exception ex)
            {
                // error handling
                ErrorLog.WriteLog("Failed to create word/pdf file" + ex.Message, "");
                MessageBox.Show(Localization.Report_Error, Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Error);
            }


        }

        #endregion
    }
}
