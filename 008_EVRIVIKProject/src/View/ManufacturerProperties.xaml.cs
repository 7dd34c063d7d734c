/*
 * A WPF user control that edits one manufacturer record of a library: its name, description, URL,
 * icon and major.minor.build version. The mode comes from the static ManufactureFlag ("NEW",
 * "EDIT" or "VERSION"), which the host sets before calling LoadCurrentManufacture or
 * ClearManufacturerPropertiesView; those methods fill the controls and then enable fields
 * according to the library lock and auto-version state. On Close, SetManufactureDetails builds a
 * Manufacturer from the controls and the name is checked against LibraryManagerDA.Manufacturers.
 * The record is then added through LibraryManager or updated through LibraryManagerDA, and a newly
 * chosen icon is copied into a folder named after the manufacturer id. With auto-versioning on,
 * edited manufacturers are recorded in LibraryManagementWindow.editedManfcol under a key of
 * library id, name, major and minor, so the build number is raised only once per key. The host
 * learns the panel is done through the bubbling CloseClick routed event.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Diagnostics;
using EVRIVIK.Library.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.LibraryBLayer;
using EVRIVIK.Utilities;
using Microsoft.Win32;

namespace EVRIVIK.Project.View
{
    using LibraryManager = EVRIVIK.Project.LibraryBLayer.LibraryManager;

    public partial class Manufacturer_properties : UserControl
    {

        /// <summary>
        /// The stored record matched by id in LoadCurrentManufacture; the EDIT-mode duplicate
        /// check, the id copy and change detection all read it, so it must be loaded before Close
        /// is clicked in EDIT mode.
        /// </summary>
        private Manufacturer manufacture;
        /// <summary>
        /// Bubbling routed event, so any ancestor element can react to the panel finishing; the
        /// source is the string "close" or "cancel".
        /// </summary>
        public static readonly RoutedEvent CloseClickEvent = EventManager.RegisterRoutedEvent("CloseClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Manufacturer_properties));
        /// <summary>
        /// Static, so one mode is shared by every instance; compared against "NEW", "EDIT" and
        /// "VERSION". With the empty default no branch in OnClick_Close matches, and Close only
        /// clears and raises the event.
        /// </summary>
        public static string ManufactureFlag
        {
            get { return manufactureFlag; }
            set { manufactureFlag = value; }
        }
        private static string manufactureFlag = string.Empty;
        /// <summary>
        /// Full path of an icon picked in the file dialog; empty means no new icon was chosen, and
        /// saveicon copies from this path.
        /// </summary>
        public string IconFileFullName
        {
            get { return iconFileFullName; }
            set { iconFileFullName = value; }
        }
        private string iconFileFullName = string.Empty;
        /// <summary>
        /// Bare file name of the icon currently shown, whether loaded or newly picked;
        /// checkifDataEdited compares it with the stored IconFileName.
        /// </summary>
        private string iconfilemane = string.Empty;
        /// <summary>
        /// Library the manufacturer belongs to; it selects the LibraryManager constructor and
        /// supplies LibraryID for the edited-list keys.
        /// </summary>
        public LibraryMetaData Selectedlib
        {
            get { return selectedlib; }
            set { selectedlib = value; }
        }

        private LibraryMetaData selectedlib;
        /// <summary>
        /// Kept as a field so dlg_FileOk can read the name the user is confirming.
        /// </summary>
        private OpenFileDialog dlg;
       

        public Manufacturer_properties()
        {
            this.InitializeComponent();
            // Passing true for handledEventsToo matters because the TextBox marks mouse-down as
            // handled itself; without it, clicking the URL box would never open the link.
            ManufacturerURL_TextBox.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ManufacturerURL_TextBox_MouseLeftButtonDown), true);
        }

        public event RoutedEventHandler CloseClick
        {
            add { AddHandler(CloseClickEvent, value); }
            remove { RemoveHandler(CloseClickEvent, value); }
        }

        private void RaiseCloseClickEvent(object sender)
        {
            // The string passed in becomes the routed event's source, which is how handlers tell
            // "close" from "cancel".
            var newEventArgs = new RoutedEventArgs(Manufacturer_properties.CloseClickEvent, sender);
            RaiseEvent(newEventArgs);
        }

        private void OnClick_Close(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty name leaves the panel open without any message; the Close button is
                // normally already disabled by the name checks.
                if (string.IsNullOrEmpty(ManufacturerName_TextBox.Text))
                {
                    return;
                }

                UCErrorLibrary.ErrorMessage.Text = string.Empty;

                if (Manufacturer_properties.ManufactureFlag.Equals("NEW"))
                {
                    Manufacturer manfr = SetManufactureDetails();
                    if (checkIfManfNameexist(manfr.ManufacturerName))
                    {
                        UCErrorLibrary.ErrorMessage.Text = Localization.Err_Manfexist;
                        return;
                    }
                    UCErrorLibrary.ErrorMessage.Text = string.Empty;
                    LibraryManager libraryManager = null;
                    // The parameterless LibraryManager is used when no library is selected or the
                    // selected one is not the library file currently open in LibraryManagerDA.
                    if ((selectedlib == null) || (selectedlib.LibraryFileName != LibraryManagerDA.LibraryFileName))
                    {
                        libraryManager = new LibraryManager();
                    }
                    else
                    {
                        libraryManager = new LibraryManager(selectedlib);
                    }
                    // The icon is copied only after the add succeeds, and its folder is named
                    // after manfr.ManufaturerId as it stands after AddManufacturer.
                    if (libraryManager.AddManufacturer(manfr))
                    {
                        saveicon(Path.GetFileName(IconFileFullName), manfr.ManufaturerId);
                        // Under auto-versioning the key is recorded first, so later edits of the
                        // same manufacturer in this session do not raise the build again, and then
                        // the library version is recomputed.
                        if (LibraryManagementWindow.AutoVersion)
                        {
                            updateEditedManufactureList(selectedlib, manfr);
                            Library_properties.SetAutomaticLibraryVersion(selectedlib);
                        }
                    }
                    else
                    {
                        UCErrorLibrary.ErrorMessage.Text = Localization.UCErrorLibrary_GeneralExceptionErrorMessage;
                        return;
                    }
                }

                else if (Manufacturer_properties.ManufactureFlag.Equals("EDIT") && checkifDataEdited())
                {
                    // Reached only when checkifDataEdited reports a change; an unchanged EDIT, or
                    // VERSION mode, skips saving and goes straight to closing.
                    Manufacturer manfr = SetManufactureDetails();
                    if (checkIfManfNameexist(manfr.ManufacturerName))
                    {
                        UCErrorLibrary.ErrorMessage.Text = Localization.Err_Manfexist;
                        return;
                    }
                    UCErrorLibrary.ErrorMessage.Text = string.Empty;
                    // SetManufactureDetails creates a fresh object, so the identity and
                    // description key are copied from the loaded record for the update.
                    manfr.ManufaturerId = manufacture.ManufaturerId;
                    manfr.Description_Key = manufacture.Description_Key;
                    LibraryManagerDA.UpdateManufacturer(manfr);
                   
                    saveicon(Path.GetFileName(IconFileFullName), manfr.ManufaturerId);
                    if (LibraryManagementWindow.AutoVersion)
                    {
                        updateEditedManufactureList(selectedlib, manfr);
                        Library_properties.SetAutomaticLibraryVersion(selectedlib);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in either branch is logged and shown, and the panel stays open
                // because the close event is not raised.
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                UCErrorLibrary.ErrorMessage.Text = Localization.UCErrorLibrary_GeneralExceptionErrorMessage;
                return;
            }
            // Success path: clearing the preview and picked path keeps the next opening of the
            // panel from showing or saving the old icon.
            UCErrorLibrary.ErrorMessage.Text = string.Empty;
            Manufacturer_icon.Source = null;
            IconFileFullName = string.Empty;
            RaiseCloseClickEvent("close");
           
        }

        /// <summary>
        /// Case-sensitive exact match on name. In EDIT mode the record's own id is excluded, so
        /// keeping an unchanged name is not a duplicate; in any other mode, or with no manufacturer
        /// list, it returns false.
        /// </summary>
        private bool checkIfManfNameexist(string manfname)
        {
            if (LibraryManagerDA.Manufacturers == null)
            {
                return false;
            }

            Manufacturer manf = null;

            if (ManufactureFlag.Equals("NEW"))
            {
                manf =
                   (from man in LibraryManagerDA.Manufacturers
                    where man.ManufacturerName.Equals(manfname)
                    select man).FirstOrDefault();
            }
            else if (ManufactureFlag.Equals("EDIT"))
            {
                manf =
                   (from man in LibraryManagerDA.Manufacturers
                    where man.ManufacturerName.Equals(manfname) &&
                        man.ManufaturerId != manufacture.ManufaturerId
                    select man).FirstOrDefault();
            }

            if (manf != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Discards edits without writing anything; the shown icon and the picked path are reset as
        /// on Close.
        /// </summary>
        private void OnClick_Cancel(object sender, RoutedEventArgs e)
        {
            UCErrorLibrary.ErrorMessage.Text = string.Empty;
            Manufacturer_icon.Source = null;
            IconFileFullName = string.Empty;
            RaiseCloseClickEvent("cancel");
        }

        /// <summary>
        /// Picking an icon only updates the preview and the two icon fields; the file is copied
        /// into the library folder later by saveicon on Close.
        /// </summary>
        private void OnClick_ChangeIconButton(object sender, RoutedEventArgs e)
        {
            string fileFiltersStr = Localization.Manufacturer_properties_fileFilter;
            dlg = new OpenFileDialog();
            dlg.FileOk += dlg_FileOk;
            dlg.DefaultExt = ".png";
            dlg.Filter = SCTcommon.GetPictureFilters();
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                IconFileFullName = dlg.FileName;
                Manufacturer_icon.Source = new BitmapImage(new Uri(IconFileFullName));
                Manufacturer_icon.Visibility = Visibility.Visible;
                iconfilemane = Path.GetFileName(IconFileFullName);
            }
        }

        /// <summary>
        /// Runs before the dialog closes; setting e.Cancel keeps the dialog open so the user can
        /// pick another file. Paths longer than 255 characters, or that SCTcommon.IsASCIIString
        /// rejects, are refused.
        /// </summary>
        private void dlg_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (dlg != null && dlg.FileName.Length > 255)
            {
                System.Windows.MessageBox.Show(Localization.Step1_ProjectName_LongErrorMsg, Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                e.Cancel = true;
                return;
            }

            try
            {
                if (dlg != null)
                {
                    bool isASCII = SCTcommon.IsASCIIString(dlg.FileName);
                    if (!isASCII)
                    {
                        System.Windows.MessageBox.Show(Localization.FileName_ASCII_Message, "Functional safety design tool",
                                                MessageBoxButton.OK, MessageBoxImage.Error);
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message,"Functional safety design tool",
                                                MessageBoxButton.OK, MessageBoxImage.Error);
                e.Cancel = true;
            }         
        }

        private void ManufacturerName_TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // A whitespace-only name counts as empty and shows the warning stripe.
            ManufacturerName_WarningStripe.Visibility = string.IsNullOrEmpty(ManufacturerName_TextBox.Text.Trim()) ?
                Visibility.Visible : Visibility.Hidden;
            if (ManufacturerName_WarningStripe.Visibility == Visibility.Visible)
            {
                Close_Button.IsEnabled = false;
            }
            else
            {
                Close_Button.IsEnabled = true;
            }
            // The duplicate check runs on every focus loss so the error is shown before Close is
            // tried; Close repeats it anyway.
            if (this.checkIfManfNameexist(ManufacturerName_TextBox.Text.Trim()))
            {
                UCErrorLibrary.ErrorMessage.Text = Localization.Err_Manfexist;
            }
            else
            {
                UCErrorLibrary.ErrorMessage.Text = string.Empty;
            }
        }

        /// <summary>
        /// Must run after CheckLibraryLocked, whose settings for the version fields it overrides.
        /// Locked or auto-versioned: all three fields are disabled. Otherwise EDIT enables only
        /// Build, VERSION enables Major and Minor, and NEW enables Major and Minor but leaves Build
        /// disabled, since Build is enabled only in EDIT.
        /// </summary>
        private void VersionControlEnable()
        {
            if (LibraryManagementWindow.AutoVersion || LibraryManagementWindow.LibraryLocked)
            {
                ManufacturerVersion_VersionInputControl.Major.IsEnabled = false;
                ManufacturerVersion_VersionInputControl.Minor.IsEnabled = false;
                ManufacturerVersion_VersionInputControl.Build.IsEnabled = false;
            }
            else
            {
                ManufacturerVersion_VersionInputControl.Build.IsEnabled = Manufacturer_properties.ManufactureFlag.Equals("EDIT");
                ManufacturerVersion_VersionInputControl.Major.IsEnabled = Manufacturer_properties.ManufactureFlag.Equals("VERSION");
                ManufacturerVersion_VersionInputControl.Minor.IsEnabled = Manufacturer_properties.ManufactureFlag.Equals("VERSION");
                 if (ManufactureFlag.Equals("NEW"))
                 {
                     ManufacturerVersion_VersionInputControl.Major.IsEnabled = true;
                     ManufacturerVersion_VersionInputControl.Minor.IsEnabled = true; 
                 }
            }
        }

        /// <summary>
        /// Builds a new Manufacturer from the trimmed control values. int.Parse throws on a
        /// non-numeric build field, which OnClick_Close's handler reports. Example: EDIT with
        /// auto-versioning, build "007" and a key not yet in editedManfcol gives build 8 and
        /// Version "001.002.008".
        /// </summary>
        private Manufacturer SetManufactureDetails()
        {
            Manufacturer manfr = new Manufacturer();
            manfr.ManufacturerName = ManufacturerName_TextBox.Text.Trim();
            manfr.Description = ManufacturerDescription_TextBox.Text.Trim();
            manfr.IconFileName = string.IsNullOrEmpty(IconFileFullName) ? string.Empty : Path.GetFileName(IconFileFullName);
            manfr.URLink = ManufacturerURL_TextBox.Text.Trim();
            manfr.LibId = "DRAVEVIO1";
            int build = int.Parse(ManufacturerVersion_VersionInputControl.Build.Text.Trim(), CultureInfo.InvariantCulture);

            string[] version = null;

            if (ManufactureFlag.Equals("EDIT") && LibraryManagementWindow.AutoVersion)
            {
                
                // Version is set here first because GetNameInEditedManufListIDFormat splits
                // manfr.Version to get major and minor for the key; the final value is written
                // below.
                if (build < 999999999)
                {
                    manfr.Version = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}",
                                   ManufacturerVersion_VersionInputControl.Major.Text.Trim(),
                                   ManufacturerVersion_VersionInputControl.Minor.Text.Trim(),
                                   ManufacturerVersion_VersionInputControl.Build.Text.Trim());

                    // The build is raised only while the key is absent from editedManfcol; once
                    // the save adds it, later edits keep the build. A null collection means no
                    // increment.
                    if (FirstTimeEditedManufacture(GetNameInEditedManufListIDFormat(selectedlib, manfr, out version)))
                        build++;
                    
                }
                else
                {
                    // At or above 999999999 the build is held at 999999999 instead of being
                    // incremented.
                    build = 999999999;
                }
            }

            // "0##" pads to at least three digits (8 gives "008"); 999 and above are printed as
            // plain numbers, for example 1234 gives "1234".
            manfr.Version = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}",
                                   ManufacturerVersion_VersionInputControl.Major.Text.Trim(),
                                   ManufacturerVersion_VersionInputControl.Minor.Text.Trim(),
                                   build < 999 ? build.ToString("0##", CultureInfo.InvariantCulture) : build.ToString(CultureInfo.InvariantCulture));

            return manfr;
        }

        /// <summary>
        /// Folder is LibraryManagementWindow.GetDBPath() + LibraryManagerDA.LibraryFileName + "\" +
        /// id + "\", so id 12 with "a.png" gives "&lt;db path&gt;&lt;library file&gt;\12\a.png". It
        /// uses the open library file, not Selectedlib.
        /// </summary>
        private static void SetIconFolderPath(string fileName, int manfname, out string iconFolderPath, out string iconpath)
        {
            string DBPath = LibraryManagementWindow.GetDBPath();
            iconFolderPath = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}{3}{4}", DBPath, LibraryManagerDA.LibraryFileName, "\\", manfname, "\\");
            iconpath = string.Format(CultureInfo.InvariantCulture, "{0}{1}",
                iconFolderPath, fileName);
        }

        private void saveicon(string iconname, int manufactuceid)
        {
            // An empty name means no icon was picked this session, so nothing is copied.
            if (string.IsNullOrEmpty(iconname))
            {
                return;
            }
            string iconFolderPath;
            string iconpath;
            SetIconFolderPath(iconname, manufactuceid, out iconFolderPath, out iconpath);
            
            if (!Directory.Exists(iconFolderPath)) 
            {
                Directory.CreateDirectory(iconFolderPath);
            }
            // An existing file of the same name in the folder is left in place and not replaced.
            if (!File.Exists(iconpath))
            {
                UCErrorLibrary.ErrorMessage.Text = string.Empty;
                File.Copy(IconFileFullName, iconpath, true);
            }
        }

        public void LoadCurrentManufacture(Manufacturer manf)
        {
            // Looks the record up by id in LibraryManagerDA.Manufacturers, so the form shows the
            // stored copy rather than the object passed in.
            manufacture =
                (from man in LibraryManagerDA.Manufacturers
                 where man.ManufaturerId == manf.ManufaturerId
                 select man).FirstOrDefault();
            ManufacturerName_TextBox.Text = manufacture.ManufacturerName;
            if (!string.IsNullOrEmpty(manufacture.Version))
            {
                // The stored version must have three dot-separated parts for the Major, Minor and
                // Build fields.
                string[] version = manufacture.Version.Split('.');
                ManufacturerVersion_VersionInputControl.Major.Text = version[0];
                ManufacturerVersion_VersionInputControl.Minor.Text = version[1];
                ManufacturerVersion_VersionInputControl.Build.Text = version[2];
            }
            ManufacturerDescription_TextBox.Text = manufacture.Description;
            if (!string.IsNullOrEmpty(manufacture.IconFileName))
            {
                string iconpath;
                string iconFolderPath;
                SetIconFolderPath(manufacture.IconFileName, manufacture.ManufaturerId, 
                    out iconFolderPath, out iconpath);
                
                if (File.Exists(iconpath))
                {
                    iconfilemane = Path.GetFileName(iconpath);
                    BitmapImage bitMap = new BitmapImage();
                    // OnLoad decodes the whole image during EndInit, so the stream can be closed
                    // by the using block and the file is not held open.
                    using (FileStream fileHandler = File.OpenRead(iconpath))
                    {
                        bitMap.BeginInit();
                        bitMap.CacheOption = BitmapCacheOption.OnLoad;
                        bitMap.StreamSource = fileHandler;
                        bitMap.EndInit();
                    }
                   
                    Manufacturer_icon.Source = bitMap;
                    Manufacturer_icon.Visibility = Visibility.Visible;
                }
                else
                {
                    Manufacturer_icon.Source = null;
                }
            }
            else
            {
                // No icon: every icon field is cleared so a previously loaded manufacturer's icon
                // does not carry over.
                IconFileFullName = string.Empty;
                Manufacturer_icon.Source = null;
                Manufacturer_icon.Visibility = Visibility.Hidden;
                iconfilemane = string.Empty;
            }
            ManufacturerURL_TextBox.Text = manufacture.URLink;
            // The lock state is applied first and the mode rules second, which narrows the version
            // fields.
            CheckLibraryLocked();
            VersionControlEnable();
        }

        /// <summary>
        /// Enables every editable control when the library is unlocked and disables them when
        /// locked; the URL box stays enabled but read-only so its link can still be clicked.
        /// </summary>
        private void CheckLibraryLocked()
        {
            bool flag = !LibraryManagementWindow.LibraryLocked;
            ManufacturerName_TextBox.IsEnabled =
                ManufacturerDescription_TextBox.IsEnabled =
                ManufacturerVersion_VersionInputControl.Major.IsEnabled =
                ManufacturerVersion_VersionInputControl.Minor.IsEnabled =
                ManufacturerVersion_VersionInputControl.Build.IsEnabled =
                Icon_Button.IsEnabled = Manufacturer_url_editbutton.IsEnabled = flag;
            ManufacturerURL_TextBox.IsReadOnly = LibraryManagementWindow.LibraryLocked == true ? true : false;
        }

        public void ClearManufacturerPropertiesView()
        {
            // Prepares the form for a new entry with the default name and version 001.000.000.
            ManufacturerName_TextBox.Text = Localization.defaultManufacturer;
            UCErrorLibrary.ErrorMessage.Text =
            ManufacturerDescription_TextBox.Text =  
            ManufacturerURL_TextBox.Text = string.Empty;
            ManufacturerVersion_VersionInputControl.Major.Text = "001";
            ManufacturerVersion_VersionInputControl.Minor.Text = "000";
            ManufacturerVersion_VersionInputControl.Build.Text = "000";
            Manufacturer_icon.Source = null;
            Manufacturer_icon.Visibility = Visibility.Hidden;
            ManufacturerName_WarningStripe.Visibility = Visibility.Hidden;
            CheckLibraryLocked();
            VersionControlEnable();
        }

        /// <summary>
        /// The id is read from LibraryManagementWindow.ManufactureID through Convert.ToInt16, so it
        /// must fit the 16-bit range or an OverflowException is thrown; the localized message is
        /// shown after the delete call.
        /// </summary>
        internal static void DeleteCurrentManufacture()
        {
            Manufacturer mf = new Manufacturer();
            mf.ManufaturerId = (int)Convert.ToInt16(LibraryManagementWindow.ManufactureID, CultureInfo.InvariantCulture);
            LibraryManagerDA.DeleteManufacturer(mf);
            MessageBox.Show(Localization.UCErrorLibrary_ManufacturerDeleteErrorMessage, Localization.Caption);
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txtBox = sender as TextBox;
            if (txtBox != null)
            {
                // The warning appears only for the focused box, so text filled in by code, as in
                // LoadCurrentManufacture, raises no message.
                if (txtBox.Text.Length >= txtBox.MaxLength)
                {
                    if (txtBox.IsFocused)
                    {
                        MessageBox.Show(Localization.Name_MaxLength_InfoMsg, Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Compares the trimmed control values with the loaded record. The version takes part only
        /// when auto-versioning is off, because otherwise the build is set by code rather than
        /// typed.
        /// </summary>
        private bool checkifDataEdited()
        {
            bool isManufEdited = false;

            isManufEdited = isManufEdited || !manufacture.ManufacturerName.Equals(ManufacturerName_TextBox.Text.Trim());
            isManufEdited = isManufEdited || !manufacture.Description.Equals(ManufacturerDescription_TextBox.Text.Trim());
            isManufEdited = isManufEdited || !manufacture.URLink.Equals(ManufacturerURL_TextBox.Text.Trim());
            isManufEdited = isManufEdited || !manufacture.IconFileName.Equals(iconfilemane);

            if(!LibraryManagementWindow.AutoVersion)
            { 
                string version = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}",
                                                ManufacturerVersion_VersionInputControl.Major.Text.Trim(),
                                                ManufacturerVersion_VersionInputControl.Minor.Text.Trim(),
                                                ManufacturerVersion_VersionInputControl.Build.Text.Trim());
                isManufEdited = isManufEdited || !manufacture.Version.Equals(version);
            }
           
            return isManufEdited;
        }

        /// <summary>
        /// Any click inside the layout root applies the same empty-name rule as LostFocus, without
        /// the duplicate check.
        /// </summary>
        private void LayoutRoot_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!string.IsNullOrEmpty(ManufacturerName_TextBox.Text.Trim()))
            {
                ManufacturerName_WarningStripe.Visibility = Visibility.Hidden;
                Close_Button.IsEnabled = true;
            }
            else
            {
                ManufacturerName_WarningStripe.Visibility = Visibility.Visible;
                Close_Button.IsEnabled = false;
            }
               
        }
      

        private void ManufacturerURL_TextBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            string URI = ManufacturerURL_TextBox.Text;

            if (!string.IsNullOrEmpty(URI.ToString()))
            {
                if (URI.ToLower().Contains("www.") != true && URI.ToLower().Contains("http://") != true && URI.ToLower().Contains("https://") != true)
                {
                    URI = "http://" + URI;
                }
                using (Process browser = new Process())
                {
                    // Shell execution hands the address to the system's default handler; a
                    // Win32Exception on start is ignored, so a link that cannot be opened does
                    // nothing.
                    browser.StartInfo = new ProcessStartInfo
                    {
                        FileName = URI.ToString(),
                        UseShellExecute = true,
                        ErrorDialog = false
                    };
                    try
                    {
                        browser.Start();
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Puts the caret at the start of the URL box, since clicking the box itself opens the
        /// link.
        /// </summary>
        private void EditUrl_Click(object sender, RoutedEventArgs e)
        {
            ManufacturerURL_TextBox.Focus();
            ManufacturerURL_TextBox.CaretIndex = 0;
        }

        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string applicationPath = LibraryManagerHelper.GetAppPath();
            string helpFileName = SCTcommon.GetHelpFileNameOfUICulture();
            // Opens the Manufacturer topic of the UI-culture help file found in the application
            // folder.
            System.Windows.Forms.Help.ShowHelp(null, applicationPath + @"\" + helpFileName, System.Windows.Forms.HelpNavigator.Topic, @"files/Manufacturer.htm");
        }

        /// <summary>
        /// Adds the key only when it is not already present; with a null editedManfcol nothing is
        /// added.
        /// </summary>
        private static void updateEditedManufactureList(LibraryMetaData lib, Manufacturer manf)
        {
            string[] version;
            string edimanf = GetNameInEditedManufListIDFormat(lib, manf, out version);
            if (FirstTimeEditedManufacture(edimanf))
            {
                LibraryManagementWindow.editedManfcol.Add(edimanf);
            }
        }

        /// <summary>
        /// Key is LibraryID + trimmed name + major + minor with no separators: library 3, "Acme",
        /// "001.002.005" gives "3Acme001002". A null Version returns an empty key and a null array;
        /// otherwise lib must not be null.
        /// </summary>
        public static string GetNameInEditedManufListIDFormat(LibraryMetaData lib, Manufacturer manf, out string[] version)
        {
            if (manf.Version == null)
            {
                version = null;
                return string.Empty;
            }

            version = new string[3];
            version = manf.Version.Split('.');
            return lib.LibraryID.ToString(CultureInfo.InvariantCulture) + manf.ManufacturerName.Trim()
                + version[0] + version[1];
        }

        /// <summary>
        /// True only when editedManfcol exists and holds no equal string, so a null collection
        /// counts as already edited.
        /// </summary>
        public static bool FirstTimeEditedManufacture(string editedmanf)
        {
            var temp = LibraryManagementWindow.editedManfcol != null ?
               (from str in LibraryManagementWindow.editedManfcol
                where str.Equals(editedmanf)
                select str).FirstOrDefault() : null;
            if (LibraryManagementWindow.editedManfcol != null && temp == null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Increments the build part of a split version and rewrites manf.Version, padding to three
        /// digits: {"001","002","009"} gives "001.002.010". A null or too-short array, or a build
        /// at 999999999 or more, leaves manf unchanged.
        /// </summary>
        public static void UpdateManufBuildVeraion(ref Manufacturer manf, ref string[] version)
        {
            if ((version != null) && (version.Length > (int)SCTcommon.ManufVersionArrayIndex.manfBuildVersion))
            {
                int buildVersion = int.Parse(version[(int)SCTcommon.ManufVersionArrayIndex.manfBuildVersion], CultureInfo.InvariantCulture);
                if (buildVersion >= 999999999) return;
                buildVersion++;

                manf.Version = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}",
                                version[(int)SCTcommon.ManufVersionArrayIndex.manfMajorVersion],
                                version[(int)SCTcommon.ManufVersionArrayIndex.manfMinorVersion],
                                buildVersion.ToString("0##", CultureInfo.InvariantCulture));
            }
        }
    }
}
