/*
 * Drives the library export panel. It either packages the current library database into one
 * archive, or writes one XML file per checked manufacturer. The two radio buttons set IsABBformat,
 * and picking the common format fills ManufactureGrid with checkboxes whose ids collect in
 * manflst. The export button then calls exportABBlibrary or exporttoXML and raises CloseClick.
 * exporttoXML builds a VDMA66413 object graph device by device and use case by use case. Texts are
 * gathered through a VDMALanguageExporter that shares the explanguage object, and the graph is
 * serialized with XmlSerializer. Each skipped item is logged, and ExportLog.txt growth decides
 * which success message is shown.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using EVRIVIK.Library.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.components;
using EVRIVIK.Project;
using EVRIVIK.Utilities;

#endregion

namespace EVRIVIK.Project.View
{

    /// <summary>
    /// Interaction logic for Library_export.xaml
    /// </summary>
    public partial class Library_export : UserControl
    {
        #region DataMembers

        /// <summary>
        /// Selects the export path. True means the archive export in exportABBlibrary, false means
        /// the per-manufacturer XML export in exporttoXML. The radio button handlers and
        /// DRAVEVIOLibraryExportInitialize switch it.
        /// </summary>
        private bool IsABBformat = true;
        /// <summary>
        /// Reset to empty at the start of every XML export and not read anywhere else in this
        /// class.
        /// </summary>
        private string exprterrmsg = string.Empty;
        /// <summary>
        /// Ids of the manufacturer checkboxes that are currently checked, in the order they were
        /// checked. exporttoXML exports the manufacturers in this order. unloadmanufactures empties
        /// the list whenever the grid is rebuilt.
        /// </summary>
        private List<int> manflst;
        /// <summary>
        /// Set through the Language property. exporttoXML replaces an empty value with "en" before
        /// exporting.
        /// </summary>
        private string language = string.Empty;
        /// <summary>
        /// Language container for the manufacturer being exported. It is created anew per
        /// manufacturer in exporttoXML and handed to the VDMALanguageExporter, and getGrpkey reads
        /// its Groups afterwards, so it must not be replaced midway through a manufacturer.
        /// </summary>
        private LanguageType explanguage;
        /// <summary>
        /// Mirrors Locked_CheckBox; only the DRAVEVIO radio handler reads it, to decide whether
        /// ImportBack_CheckBox may be enabled.
        /// </summary>
        private bool IsLocked;
        /// <summary>
        /// Library whose Locked flag exportABBlibrary compares with Locked_CheckBox; it must be
        /// assigned before an archive export runs.
        /// </summary>
        private LibraryMetaData selectedlib;
        /// <summary>
        /// Backing field for EnableVDMAExport; only stored and returned by this class.
        /// </summary>
        private bool _isVDMAExportEnabled;
        /// <summary>
        /// Full paths of the XML files written by the latest exporttoXML run; cleared at the start
        /// of each run and created lazily on the first successful save.
        /// </summary>
        private List<string> listExplib;
        #endregion DataMembers

        #region Properties

        /// <summary>
        /// Gets or sets the list explib.
        /// </summary>
        /// <value>The list explib.</value>
        public List<string> ListExplib
        {
            get
            {
                return listExplib;
            }
            set
            {
                listExplib = value;
            }
        }

        /// <summary>
        /// Language code for the export; a null or empty value is treated as "en" when the XML
        /// export starts.
        /// </summary>
        public string Language
        {
            get
            {
                return language;
            }

            set
            {
                this.language = value;
            }
        }

        /// <summary>
        /// Library metadata used by the archive export to detect whether the lock state is being
        /// changed by this export.
        /// </summary>
        public LibraryMetaData Selectedlib
        {
            get
            {
                return selectedlib;
            }

            set
            {
                selectedlib = value;
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Library_export"/> class.
        /// </summary>
        public Library_export()
        {
            this.InitializeComponent();
            // Created once here and only cleared later, so the manufacturer checkbox handlers can
            // always add to and remove from it.
            manflst = new List<int>();
        }

        #endregion Constructor

        #region Events

        /// <summary>
        /// CloseClick Event
        /// </summary>
        public static readonly RoutedEvent CloseClickEvent =
            EventManager.RegisterRoutedEvent("CloseClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Library_export));

        /// <summary>
        /// Close Event
        /// This event occurs when export library page is closed 
        /// </summary>
        public event RoutedEventHandler CloseClick
        {
            add
            {
                AddHandler(CloseClickEvent, value);
            }
            remove
            {
                RemoveHandler(CloseClickEvent, value);
            }
        }

        /// <summary>
        /// Raise CloseClick Event
        /// This is called when Close button is clicked
        /// </summary>
        private void RaiseCloseClickEvent(object sender)
        {
            // The string passed in becomes the event's Source, so listeners can tell "close"
            // (export finished) from "cancel".
            RoutedEventArgs newEventArgs = new RoutedEventArgs(Library_export.CloseClickEvent, sender);
            RaiseEvent(newEventArgs);
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// Stored flag exposed to callers; nothing in this class reads it to change the export.
        /// </summary>
        public  bool EnableVDMAExport
        {
            get
            {
                return _isVDMAExportEnabled;
            }
            set
            {
                this._isVDMAExportEnabled = value;
            }
        }
        /// <summary>
        /// DRAVEVIO libr lary export initialize.
        /// </summary>
        public void DRAVEVIOLibraryExportInitialize()
        {
            // Puts the panel into archive mode: the import-back option is unchecked, disabled and
            // hidden, and the manufacturer list is torn down with its label hidden.
            this.DRAVEVIO_RadioButton.IsChecked = true;
            this.IsABBformat = true;
            this.ImportBack_CheckBox.IsChecked = false;
            ImportBack_CheckBox.IsEnabled = false;
            ImportBack_CheckBox.Visibility = Visibility.Hidden;
            // Clears manflst as well as the grid, so no stale manufacturer ids survive a switch
            // back to archive mode.
            unloadmanufactures();
            lblSelect_Manf.Visibility = Visibility.Hidden;
        }

        #endregion Methods

        #region EventHandlers

        /// <summary>
        /// Called when [click_ close].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void OnClick_Close(object sender, RoutedEventArgs e)
        {
            // Only reacts when the event came from a Button; any other sender leaves the panel
            // unchanged.
            if(!(sender is Button)){
                return;
            }
            string fileExtn = string.Empty;
            string Fileopenfilter = string.Empty;
            // Picks the extension and filter text for the save dialog; in XML mode the checks
            // below run first so that no dialog opens without a manufacturer.
            if ((bool)IsABBformat)
            {
                fileExtn = Localization.Export_abbExtension;
                Fileopenfilter = Localization.Export_abbFileFilter;
            }
            else
            {
                // No manufacturers loaded at all: tell the user and keep the panel open.
                if (LibraryManagerDA.Manufacturers == null)
                {
                    MessageBox.Show(Localization.Exp_NoManf, Localization.Caption);
                    return;
                }
                // Manufacturers exist but none is checked, so there is nothing to export; the
                // panel stays open.
                if (manflst == null || manflst.Count == 0)
                {
                    MessageBox.Show(Localization.Library_Export_Select, Localization.Caption);
                    return;
                }
                fileExtn = "xml";
                Fileopenfilter = Localization.Export_commonFileFilter;
            }
            if (IsABBformat)
            {
                // Archive mode asks for a single target path; XML mode asks for a path per
                // manufacturer inside exporttoXML instead.
                Microsoft.Win32.SaveFileDialog saveDialog = new Microsoft.Win32.SaveFileDialog();
                saveDialog.FileName = LibraryManagementWindow.LibraryName + "." + Localization.Export_abbExtension;
                saveDialog.DefaultExt = "." + fileExtn;
                // Builds a two-entry filter: the archive type first, then all files, each written
                // as "label (.ext)|*.ext".
                saveDialog.Filter = Fileopenfilter + " (." + fileExtn + ")|*." + fileExtn + "|" + Localization.main_fileFilterAll + " (.*)|*.*";

                // FileOk runs before the dialog closes; setting Cancel keeps the dialog open so
                // the user can pick a different name.
                saveDialog.FileOk += (dialogSender, args) =>
                {
                    try
                    {
                        // Paths containing non-ASCII characters are refused here, before any
                        // copying or zipping starts.
                        if (!SCTcommon.IsASCIIString(saveDialog.FileName))
                        {
                            MessageBox.Show(Localization.FileName_ASCII_Message, "Functional safety design tool",
                                MessageBoxButton.OK, MessageBoxImage.Hand);
                            args.Cancel = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the ASCII check is shown to the user and also keeps the
                        // dialog open, instead of accepting an unchecked name.
                        MessageBox.Show(ex.Message, "Functional safety design tool",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                        args.Cancel = true;
                    }
                };

                Nullable<bool> dlgresult = saveDialog.ShowDialog();
                // ShowDialog returns a nullable bool; only an explicit true counts as
                // confirmation, while false or null is treated as cancel.
                if (dlgresult == true)
                {
                    exportABBlibrary(saveDialog.FileName);
                }
                else
                {
                    // Cancelling the archive dialog returns before CloseClick, so the panel stays
                    // open for another try.
                    return;
                }
            }
            else
            {
                // The XML export shows its own dialogs and messages; its result is not checked
                // here, so the panel closes after it whether or not any file was written.
                exporttoXML();
            }
            // Reached after an archive export attempt or any XML export run, telling the host that
            // the panel is done.
            RaiseCloseClickEvent("close");
        }

        /// <summary>
        /// Called when [click_ cancel].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void OnClick_Cancel(object sender, RoutedEventArgs e)
        {
            // Ignores the event unless a Button raised it, then reports "cancel" without exporting
            // anything.
            if(!(sender is Button)){
                return;
            }
            RaiseCloseClickEvent("cancel");
        }
        
        /// <summary>
        /// Called when [checked_ DRAVEVIO radio button].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void OnChecked_DRAVEVIORadioButton(object sender, RoutedEventArgs e)
        {
            // Ignores Checked events from anything other than a RadioButton.
            if(!(sender is RadioButton)){
                return;
            }

            // The named checkbox field can still be null if the radio button's Checked event fires
            // while the XAML is still loading, so the handler does nothing then.
            if (this.ImportBack_CheckBox == null)
            {
                return;
            }
            this.IsABBformat = true;
            // Lets a locked library offer import-back; the check just below overrides this when
            // the DRAVEVIO radio is the checked one.
            if (IsLocked)
            {
                ImportBack_CheckBox.IsEnabled = true;
            }
            else
            {
                ImportBack_CheckBox.IsEnabled = false;
                ImportBack_CheckBox.IsChecked = false;
            }
            // In the normal case this handler runs with the radio checked, so import-back always
            // ends up unchecked and disabled in archive mode.
            if (DRAVEVIO_RadioButton.IsChecked == true)
            {
                ImportBack_CheckBox.IsChecked = false;
                ImportBack_CheckBox.IsEnabled = false;
            }
            // Removes the manufacturer checkboxes and the ids they collected, since archive mode
            // exports the whole library.
            unloadmanufactures();
            if (DRAVEVIO_RadioButton.IsChecked == true)
            {
                this.lblSelect_Manf.Visibility = Visibility.Hidden;
            }
            else
            {
                this.lblSelect_Manf.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Called when [checked_ common radio button].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void OnChecked_CommonRadioButton(object sender, RoutedEventArgs e)
        {
            if(!(sender is RadioButton)){
                return;
          }
            // Same loading guard as the DRAVEVIO handler: without the checkbox, no mode switch is
            // made.
            if (this.ImportBack_CheckBox == null)
            {
                return;
            }
            this.IsABBformat = false;
            // Import-back is allowed in XML mode regardless of the lock state.
            ImportBack_CheckBox.IsEnabled = true;
            // Rebuilds the manufacturer checkboxes from LibraryManagerDA.Manufacturers; the user
            // must check at least one before exporting.
            loadmanufactures();
            if (Common_RadioButton.IsChecked == true)
            {
                this.lblSelect_Manf.Visibility = Visibility.Visible;
            }
            else
            {
                this.lblSelect_Manf.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Called when [checked_ locked check box].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void OnChecked_LockedCheckBox(object sender, RoutedEventArgs e)
        {
            if(!(sender is CheckBox)){
                return;
            }
            // Only records the state; the DRAVEVIO radio handler uses it the next time archive
            // mode is selected.
            this.IsLocked = true;
        }

        /// <summary>
        /// Called when [unchecked_ locked check box].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void OnUnchecked_LockedCheckBox(object sender, RoutedEventArgs e)
        {
            if(!(sender is CheckBox)){
                return;
            }
            this.IsLocked = false;
            // Unlocking in archive mode withdraws the import-back option immediately; in XML mode
            // it is left as is.
            if((bool)IsABBformat){
                this.ImportBack_CheckBox.IsEnabled = false;
                this.ImportBack_CheckBox.IsChecked = false;
            }
        }

        /// <summary>
        /// Exports the abblibrary.
        /// </summary>
        /// <param name="srcpath">The srcpath.</param>
        private void exportABBlibrary(string srcpath)
        {
            try
            {
                // The Equals call compares the bool with the boxed nullable IsChecked. When the
                // lock state is unchanged, a fresh checksum of the library file is stored into it
                // before copying.
                if (selectedlib.Locked.Equals(Locked_CheckBox.IsChecked))
                {
                    LibraryManagerDA.InsertChecksum(LibraryManagerDA.GetCheckSum(LibraryManagerDA.LibraryFileName),LibraryManagerDA.LibraryFileName);
                }
                string srcdbpath = LibraryManagementWindow.GetDBPath();
                // Source database file in the DB folder, e.g. "<db path>Lib.<ext>" for a library
                // file named "Lib".
                string srcpathdb = srcdbpath + LibraryManagerDA.LibraryFileName + "." + Localization.Export_abbExtension;
                string dest = SCTcommon.GetApplicationPath() + "\\Temp\\";
                string explibpath = string.Empty;
                string origfilename = Path.GetFileNameWithoutExtension(srcpath);
                origfilename = origfilename + "Unzip";
                // The working copy goes to the application's Temp folder under the chosen name
                // plus "Unzip". For a target "D:\out\Proj.<ext>" this gives
                // "<app>\Temp\ProjUnzip.<ext>".
                explibpath = dest + origfilename + "." + Localization.Export_abbExtension;
                // Overwrites any earlier working copy, so all later changes touch the copy and
                // never the library in use.
                File.Copy(srcpathdb, explibpath, true);
                // Locking happens only on the copy, and only when an unlocked library is exported
                // with the lock box checked.
                if (!selectedlib.Locked)
                {
                    if (Locked_CheckBox.IsChecked == true)
                    {
                        LibraryManagerDA.UpdateLibLockStatusandChechsum(explibpath);
                    }
                }

                // A folder named like the library file next to it holds extra files; when present,
                // it is mirrored into Temp under the target name without extension.
                if (Directory.Exists(Path.GetDirectoryName(srcpathdb) + "\\" + LibraryManagerDA.LibraryFileName))
                {
                    DirectoryInfo source = new DirectoryInfo(srcdbpath + LibraryManagerDA.LibraryFileName);
                    DirectoryInfo target = new DirectoryInfo(dest + Path.GetFileNameWithoutExtension(srcpath));
                    CopyFilesRecursively(source, target);
                }
                // Zip builds the chosen archive from the working copy and the mirrored folder; a
                // false result is reported as a failed export.
                if (LibraryManagerHelper.Zip(srcpath, explibpath,dest+Path.GetFileNameWithoutExtension(srcpath)))
                {
                    MessageBox.Show(Localization.Succ_Explib_NoErrmsg, Localization.Caption);
                    // Only after a successful archive are the edit markers in the library window
                    // cleared.
                    LibraryManagementWindow.ClearAllEditedcol();
                }
                else
                {
                    MessageBox.Show(Localization.Export_failed, Localization.Caption);
                }

            }
            catch (Exception ex)
            {
                // Any exception from copying, locking or zipping is shown as a generic failure and
                // written to the error log with its stack trace.
                MessageBox.Show(Localization.Export_failed, Localization.Caption);
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }

        }

        /// <summary>
        /// Copies the files recursively.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="target">The target.</param>
        public static void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target)
        {
            try
            {
                // Depth first: each subfolder is created under the target and filled before the
                // files of the current folder are copied.
                foreach (DirectoryInfo dir in source.GetDirectories())
                    CopyFilesRecursively(dir, target.CreateSubdirectory(dir.Name));
                // Files are copied with overwrite, so repeated exports into the same Temp folder
                // replace older content.
                foreach (FileInfo file in source.GetFiles())
                    File.Copy(Path.Combine(source.FullName, file.Name), Path.Combine(target.FullName, file.Name), true);
            }
            catch (Exception e)
            {
                // An exception stops only the remaining work of the folder where it occurred. A
                // failing subfolder is caught in its own call, so its parent goes on with its
                // files.
                ErrorLog.WriteLog( e.StackTrace,
                    e.Message);
            }
        }

        /// <summary>
        /// Loads the manufactures.
        /// </summary>
        public void loadmanufactures()
        {
            // Row 0 is left empty; checkboxes start at row 1 in column 1, one row per
            // manufacturer.
            int rowno = 1;
            // The first Auto row is added before the null check, so even with no manufacturers the
            // grid gets one empty row.
            ManufactureGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            if (LibraryManagerDA.Manufacturers == null)
            {
                return;
            }
            // Each manufacturer gets one checkbox whose Tag carries its id; the Checked and
            // Unchecked handlers keep manflst in step with the boxes.
            foreach (Manufacturer custom in LibraryManagerDA.Manufacturers)
            {
                ManufactureGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                CheckBox chkbx = new CheckBox();
                chkbx.Tag = custom.ManufaturerId;
                chkbx.Content = custom.ManufacturerName;
                chkbx.Checked += chkbx_Checked;
                chkbx.Unchecked += chkbx_Unchecked;
                Grid.SetRow(chkbx, rowno);
                Grid.SetColumn(chkbx, 1);
                ManufactureGrid.Children.Add(chkbx);
                rowno++;
            }
            // Shown only when the manufacturer list exists; with a null list the grid keeps its
            // earlier visibility.
            ManufactureGrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Unloadmanufactures this instance.
        /// </summary>
        public void unloadmanufactures()
        {
            // Ids are dropped together with their checkboxes, so an export cannot refer to boxes
            // that no longer exist.
            if (manflst != null)
            {
                manflst.Clear();
            }
            // Removes both children and row definitions, so a later loadmanufactures starts again
            // from row 0.
            ManufactureGrid.Children.Clear();
            ManufactureGrid.RowDefinitions.Clear();
            ManufactureGrid.Visibility = Visibility.Collapsed;
        }
        #region CheckedandUncheccked

        /// <summary>
        /// Handles the Checked event of the chkbx control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void chkbx_Checked(object sender, RoutedEventArgs e)
        {
            // The Tag was set to the manufacturer id in loadmanufactures; checking appends it, so
            // manflst order follows the user's clicks.
            CheckBox chkbx = sender as CheckBox;
            manflst.Add((int)chkbx.Tag);
        }

        /// <summary>
        /// Handles the Unchecked event of the chkbx control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void chkbx_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox chkbx = sender as CheckBox;
            // Removes one occurrence of the id; since a box only toggles, each id is in the list
            // at most once.
            manflst.Remove((int)chkbx.Tag);
        }

        #endregion

        #region CommonLibrary

        /// <summary>
        /// Starts the logfile for Explib.
        /// </summary>
        private static void StartLogfile()
        {
            try
            {
                // Makes sure ExportLog.txt exists in the application folder before its length is
                // read during the export. Failures are ignored, and the FileInfo length read later
                // is the first place they would surface.
                string path = SCTcommon.GetApplicationPath();
                if (!File.Exists(path + "\\ExportLog.txt"))
                {
                    File.Create(path + "\\ExportLog.txt").Close();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Length of ExportLog.txt taken just after the "started" line of the current manufacturer
        /// is written; a longer file after saving means warnings were logged.
        /// </summary>
        private long filesize;

        /// <summary>
        /// Exports the selected manufacturers to the common XML library format.
        /// </summary>
        private void exporttoXML()
        {
            string selectedfile = string.Empty;
            List<LanguageNameType> lstConstraintName = null;
            List<LanguageTextType> lstInfo = null;
            // Per-run state is reset so the results and file list describe only this export.
            exprterrmsg = string.Empty;
            if(listExplib!=null){
                listExplib.Clear();
            }
            if (string.IsNullOrEmpty(this.language))
            {
                this.language = "en";
            }
            try
            {
                // Language codes of the library, keyed by numeric id, shared by every manufacturer
                // exported in this run.
                IDictionary<int, string> libraryLangCodes = LibraryManagerDA.GetSupportedLanguageCodes(1);
                // One XML file per checked manufacturer, each with its own save dialog; cancelling
                // a dialog skips only that manufacturer.
                foreach (int id in this.manflst)
                {
                    Microsoft.Win32.SaveFileDialog saveDialog;
                        // Ids without a matching manufacturer are skipped silently.
                        Manufacturer man = LibraryManagerDA.Manufacturers.Where(manuf => manuf.ManufaturerId == id).FirstOrDefault();
                    if (man != null)
                    {
                        saveDialog = new Microsoft.Win32.SaveFileDialog();
                        saveDialog.FileName = man.ManufacturerName;
                        // The file name defaults to the manufacturer name; the IsABBformat branch
                        // replaces it with the library name and archive extension.
                        if ((bool)IsABBformat)
                        {
                            saveDialog.FileName = LibraryManagementWindow.LibraryName + "." + Localization.Export_abbExtension;
                        }
                        saveDialog.DefaultExt = ".xml";
                        saveDialog.Filter = " (.xml)|*.xml|" + Localization.main_fileFilterAll + " (.*)|*.*";
                        // Same ASCII-only file name rule as the archive export, enforced before
                        // the dialog closes.
                        saveDialog.FileOk += (sender, e) =>
                        {
                            try
                            {
                                if (!SCTcommon.IsASCIIString(saveDialog.FileName))
                                {
                                    MessageBox.Show(Localization.FileName_ASCII_Message, "Functional safety design tool",
                                        MessageBoxButton.OK, MessageBoxImage.Hand);
                                    e.Cancel = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "Functional safety design tool",
                                    MessageBoxButton.OK, MessageBoxImage.Hand);
                                e.Cancel = true;
                            }
                        };
                        Nullable<bool> dlgresult = saveDialog.ShowDialog();
                        if (dlgresult == true)
                        {
                            selectedfile = saveDialog.FileName;
                            // The wait cursor stays on until this manufacturer finishes. The early
                            // return for missing devices and the outer catch both restore it.
                            Mouse.OverrideCursor = Cursors.Wait;

                            StartLogfile();
                            VDMA66413 Libraryexport = new VDMA66413();
                            Libraryexport.Crc32 = "0x00000000";
                            ManufacturerType mtype = new ManufacturerType();
                            explanguage = new LanguageType();

                            // The exporter receives explanguage, so the texts it produces for the
                            // manufacturer, groups, devices and use cases end up in the same
                            // language container that is attached to mtype.
                            VDMALanguageExporter exporter = new VDMALanguageExporter(explanguage, libraryLangCodes);

                            exporter.InitializeLanguageKeys();

                            // Manufacturer information text is attached only when the exporter
                            // returned text; its key is still referenced below whenever an object
                            // was returned.
                            LanguageTextType ManInformation = exporter.ExportManufacturer(man);
                            if (ManInformation != null && ManInformation.Text != null)
                            {
                                explanguage.Informations.Information = ManInformation;
                            }

                            mtype.Language = explanguage;
                            mtype.Name = man.ManufacturerName;
                            mtype.Version = man.Version;
                            // The XML records only the file name, not the folder chosen in the
                            // dialog.
                            mtype.DBFileName = Path.GetFileName(selectedfile);
                            mtype.URL = string.IsNullOrEmpty(man.URLink) ? null : man.URLink;
                            Libraryexport.Manufacturer = mtype;
                            if (ManInformation != null)
                            {
                                Libraryexport.Manufacturer.Information = getTkey(ManInformation.Key, string.Empty);
                            }
                            int devindx = 0;
                            int uscindx = 0;
                            // Devices are looked up by the manufacturer id rendered with the
                            // invariant culture.
                            ObservableCollection<Device> devices = LibraryManagerDA.GetAllDevicesByManufactureId(man.ManufaturerId.ToString(CultureInfo.InvariantCulture));
                            // A null device list ends the whole run, not just this manufacturer,
                            // after telling the user which manufacturer has none.
                            if (devices == null)
                            {
                                MessageBox.Show(man.ManufacturerName + " " + Localization.Err_Nodevices, Localization.Caption);
                                Mouse.OverrideCursor = Cursors.Arrow;
                                return;
                            }
                            StringBuilder str = new StringBuilder();

                            str.Append(Localization.ExpLib);
                            str.Append(" ");
                            StringBuilder start = new StringBuilder();
                            start.Append(Localization.Started);
                            start.Append(" .... -");
                            // Writes the start line to the export log before filesize is measured,
                            // so this line never counts as a warning.
                            SCTcommon.WriteExpLogdata(str.ToString() + man.ManufacturerName + " " + start.ToString() + DateTime.Now.ToString());
                            String filelogpath = SCTcommon.GetApplicationPath() + "\\ExportLog.txt";
                            FileInfo finfo = new FileInfo(filelogpath);
                            filesize = finfo.Length;
                            // ExportManfIcon may rewrite the manufacturer's IconFileName to a path
                            // relative to the XML file, or null it when the icon fails the checks,
                            // so it must run before the name is copied into mtype.
                            if (!string.IsNullOrEmpty(man.IconFileName))
                            {
                                ExportManfIcon(selectedfile, man);
                                mtype.IconFileName = man.IconFileName;
                            }
                            else
                            {
                                mtype.IconFileName = null;
                            }
                            // One slot per device; devices that are skipped leave trailing slots
                            // null because devindx advances only for exported devices.
                            mtype.Devices = new DeviceType[devices.Count()];

                            // Groups is sized from the library's subgroups before ExportGroups
                            // runs; getGrpkey later searches this array for each device's
                            // subgroup.
                            explanguage.Groups = new LanguageNameType[LibraryManagerDA.Groups.Count];
                            List<LanguageTextType> descriptionList = new List<LanguageTextType>();
                            explanguage.Names = new LanguageNameType[devices.Count()];
                            List<LanguageUrlType> DocFile = new List<LanguageUrlType>();
                            int descridx = 0;
                            lstConstraintName = new List<LanguageNameType>();
                            lstInfo = new List<LanguageTextType>();
                            exporter.ExportGroups(LibraryManagerDA.Groups);
                            // Collects every device whose Identifier occurs more than once, i.e.
                            // several versions of the same device.
                            List<Device> _devices = devices.GroupBy(d => d.Identifier) // Group same devices 
                                                           .Where(g => g.Count() > 1)
                                                           .SelectMany(g => g)
                                                           .ToList();
                            if (_devices != null)
                            {
                                // Devices with IsSubsystem 4 or 5 are never exported, so they take
                                // no part in choosing a version.
                                _devices.RemoveAll(d => d.IsSubsystem == 4 || d.IsSubsystem == 5);
                                List<Device> supersededevcies = new List<Device>();
                                List<String> identifiers = _devices.Where(d => (d.IsSubsystem != 4 && d.IsSubsystem != 5)).Select(d => d.Identifier)
                                                       .Distinct().ToList();
                                if (identifiers != null)
                                {
                                    foreach (string identifier in identifiers)
                                    {
                                        // Picks the highest major.minor version per identifier.
                                        // For "1.2.0" and "1.10.0" the parsed values are 1.2 and
                                        // 1.10, so 1.2 wins because 1.2 > 1.10 as decimals. On a
                                        // tie, the first device seen is kept.
                                        List<Device> allversion = _devices.Where(dev => dev.Identifier.Equals(identifier)).ToList();
                                        decimal lastVersion = 0.0M;
                                        Device deviceSuperseded = null;
                                        foreach (Device dev in allversion)
                                        {
                                            string[] vervalue = dev.Version.Split('.');
                                            // Only the first two dot-separated parts are used. A
                                            // version with fewer parts throws, and the outer catch
                                            // ends the export with a message.
                                            decimal vervalue1 = decimal.Parse(vervalue[0] + "." + vervalue[1], CultureInfo.InvariantCulture);
                                            if (lastVersion < vervalue1)
                                            {
                                                lastVersion = vervalue1;
                                                deviceSuperseded = dev;
                                            }
                                        }
                                        supersededevcies.Add(deviceSuperseded);
                                    }
                                    // Removes every version with that identifier and appends the
                                    // chosen one, so each duplicated device is exported once,
                                    // after the unique ones.
                                    foreach (Device dev in supersededevcies)
                                    {
                                        devices.RemoveAll(x => x.Identifier.Equals(dev.Identifier));
                                        devices.Add(dev);
                                    }
                                }
                            }
                            foreach (Device dev in devices)
                            {
                                // IsSubsystem 4 and 5 are left out here as well as in the version
                                // selection.
                                if (!dev.IsSubsystem.Equals(4) && !dev.IsSubsystem.Equals(5))
                                {
                                    // A device without a part number is logged as discarded and
                                    // produces no XML entry.
                                    if (string.IsNullOrEmpty(dev.PartNumber))
                                    {
                                        SCTcommon.
                                            WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier
                                                            + ", V" + dev.Version + " : " +
                                                            Localization.Expxml_devdiscard + " "
                                                            + Localization.Impxml_PartNomissing);
                                        continue;
                                    }

                                    // Devices whose subgroup is not in LibraryManagerDA.Groups are
                                    // skipped without a log entry.
                                    Subgroup sub = LibraryManagerDA.Groups.Where(sbgrp => sbgrp.SubgroupId == dev.SubgroupId).FirstOrDefault();
                                    if (sub != null)
                                    {
                                        DeviceType dtype = new DeviceType();
                                        DeviceVDMAText devText = exporter.ExportDeviceAttributes(dev);

                                        // The name is written into the slot at devindx before the
                                        // device is known to succeed. A device that ends up not
                                        // exported leaves its name there until the next device
                                        // overwrites it.
                                        explanguage.Names[devindx] = devText.NameType;
                                        if (devText.DescriptionType.Text != null)
                                        {
                                            descriptionList.Add(devText.DescriptionType);
                                            descridx++;
                                        }
                                        dtype.Identifier = dev.Identifier;

                                        // Group reference is looked up by subgroup id; null when
                                        // explanguage.Groups holds no entry with that key.
                                        dtype.Group = getGrpkey(dev.SubgroupId.ToString(CultureInfo.InvariantCulture));
                                        dtype.Name = getTkey(explanguage.Names[devindx].Key, string.Empty);
                                        dtype.PartNumber = dev.PartNumber;

                                        dtype.Revision = string.IsNullOrEmpty(dev.Revision) ? null : dev.Revision;
                                        dtype.Description = devText.DescriptionType.Text != null ? getTkey(devText.DescriptionType.Key, string.Empty) : null;
                                        // Archive is the inverse of the device's Status flag.
                                        dtype.Archive = !dev.Status;

                                        // A device without use cases is logged and skipped
                                        // entirely, including its icon and documents.
                                        ObservableCollection<Usecase> usecases = LibraryManagerDA.GetAllUsecasesByDeviceId(dev.DeviceId.ToString(CultureInfo.InvariantCulture));
                                        if (usecases == null)
                                        {
                                            StringBuilder end = new StringBuilder();
                                            end.Append(" : ");
                                            end.Append(Localization.NOUsc);
                                            SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", "
                                                                      + dev.Identifier + ", V" + dev.Version + end.ToString() + ".");
                                            continue;
                                        }
                                        // Sized for all use cases, while uscindx counts only those
                                        // exported, so skipped use cases leave null slots at the
                                        // end.
                                        dtype.UseCases = new UseCaseType[usecases.Count];
                                        uscindx = 0;

                                        foreach (Usecase uc in usecases)
                                        {
                                            // A use case with none of the input, logic or output
                                            // functions set is logged and skipped.
                                            if (!(uc.InputFunction || uc.LogicFunction || uc.OutputFunction))
                                            {
                                                StringBuilder Lmessage1 = new StringBuilder();
                                                Lmessage1.Append(Localization.Usc);
                                                Lmessage1.Append(" :");
                                                StringBuilder Lmessage = new StringBuilder();
                                                Lmessage.Append(",");
                                                Lmessage.Append(" ");
                                                Lmessage.Append(Localization.NoFunSel);
                                                SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", "
                                                                          + dev.Identifier + ", V" + dev.Version + " : " + Lmessage1.ToString() + uc.UsecaseName + Lmessage.ToString() + ".");
                                                continue;
                                            }
                                            else
                                            {
                                                UseCaseType utype = new UseCaseType();
                                                UsecaseVDMAText ucText = exporter.ExportUsecase(uc);

                                                // The constraint name is collected before the
                                                // parameter check below, so it stays in the language
                                                // data even if the use case is then abandoned.
                                                lstConstraintName.Add(ucText.Constraint);
                                                if (ucText.DescriptionType.Text != null)
                                                {
                                                    lstInfo.Add(ucText.DescriptionType);
                                                }

                                                utype.Constraints = new UseCaseTypeConstraints();
                                                // The constraint reference uses the use case id as
                                                // its key with an empty value.
                                                utype.Constraints.Hierarchy1 = getTkey(uc.UsecaseId.ToString(CultureInfo.InvariantCulture), string.Empty);
                                                utype.Function = new UseCaseTypeFunction();
                                                // Each function flag is marked as specified so the
                                                // serializer writes false values too, not only true
                                                // ones.
                                                utype.Function.InputFunctionSpecified = true;
                                                utype.Function.InputFunction = uc.InputFunction;
                                                utype.Function.LogicFunctionSpecified = true;
                                                utype.Function.LogicFunction = uc.LogicFunction;
                                                utype.Function.OutputFunctionSpecified = true;
                                                utype.Function.OutputFunction = uc.OutputFunction;

                                                utype.Info = ucText.DescriptionType.Text != null ? getTkey(ucText.DescriptionType.Key, string.Empty) : null;
                                                // Maps the use case's Info category string to the
                                                // schema enum; unknown values become CAT_na.
                                                utype.InfoConfig = getcat(uc.Info);

                                                // exportDevicetype fills utype.Parameter; it leaves
                                                // Item null when the table data is missing, out of
                                                // range or inconsistent.
                                                exportDevicetype(uc, utype, dev);
                                                // A use case without parameters ends the loop for
                                                // this device, so its later use cases are not
                                                // exported either.
                                                if (utype.Parameter.Item == null)
                                                {
                                                    break;
                                                }
                                                // Descriptions over 1024 characters only produce a
                                                // trim notice in the log here.
                                                if (uc.Description.Length > 1024)
                                                {
                                                    StringBuilder Lmessage1 = new StringBuilder();
                                                    Lmessage1.Append(" ");
                                                    Lmessage1.Append(Localization.UscDescTrim);
                                                    StringBuilder Lmessage = new StringBuilder();
                                                    Lmessage.Append(" : ");
                                                    Lmessage.Append(Localization.Usc);
                                                    Lmessage.Append(" :");
                                                    SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", "
                                                                     + dev.Identifier + ", V" + dev.Version + Lmessage.ToString() + uc.UsecaseName + Lmessage1.ToString() + ".");
                                                }

                                                dtype.UseCases[uscindx] = utype;
                                                uscindx++;
                                            }
                                        }
                                        // Checks and copies the device icon next to the XML. It
                                        // may change dev.IconFileName to a relative path or clear
                                        // it, and that value is read below.
                                        ExportIconsAtt(selectedfile, dev);
                                        LanguageUrlType docfile = new LanguageUrlType();
                                        docfile.Key = dev.DeviceId.ToString(CultureInfo.InvariantCulture);
                                        // Document files take priority; URLs are used only for
                                        // languages that have no document file.
                                        List<tURLLanguage> navDocFilePathslist = exporter.ExportDeviceDocFile(dev, selectedfile);
                                        if (navDocFilePathslist.Count <= 0)
                                        {
                                            // No document files at all: URLs for every supported
                                            // language are tried instead.
                                            IDictionary<int, string> nvlanguages = LibraryManagerDA.GetSupportedLanguageCodes(1);
                                            var urlValues = GetDeviceURLsForLanguages(exporter, dev, nvlanguages.Keys);
                                            if (urlValues != null && urlValues.Count() > 0)
                                            {
                                                docfile.Key = dev.DeviceId.ToString(CultureInfo.InvariantCulture);
                                                List<tURLLanguage> navDocFilePathslist1 = exporter.GetVDMAURLs(urlValues);
                                                if (navDocFilePathslist1.Count > 0)
                                                {
                                                    docfile.Text = navDocFilePathslist1.ToArray();
                                                }
                                            }

                                        }
                                        else
                                        {
                                            // Some document files exist: URLs are added only for
                                            // the library languages whose documents are missing.
                                            List<int> missingNamelanguages;
                                            IDictionary<string, int> libLangCodes = LibraryManagerDA.GetAllSupportedLanguages(1);
                                            bool isdocNameLangTextEmpty = IsAnyDocNameLanguageTextEmpty(navDocFilePathslist, libLangCodes, out missingNamelanguages);
                                            if (isdocNameLangTextEmpty && missingNamelanguages != null && missingNamelanguages.Count > 0)
                                            {
                                                var urlValues = GetDeviceURLsForLanguages(exporter, dev, missingNamelanguages);
                                                if (urlValues != null && urlValues.Count() > 0)
                                                {
                                                    List<tURLLanguage> urlTexts = exporter.GetVDMAURLs(urlValues);
                                                    if (urlTexts.Count > 0)
                                                    {
                                                        navDocFilePathslist.AddRange(urlTexts);
                                                    }
                                                }
                                            }
                                            docfile.Text = navDocFilePathslist.ToArray();


                                        }

                                        // The device gets a document reference only when at least
                                        // one entry was found, and that entry is added to the
                                        // shared DocFile list.
                                        if (docfile.Text != null && docfile.Text.Count() > 0)
                                        {
                                            dtype.DocFileName = getTkey(docfile.Key, string.Empty);
                                            DocFile.Add(docfile);
                                        }
                                        else
                                        {
                                            dtype.DocFileName = null;
                                        }

                                        dtype.IconFileName = dev.IconFileName;

                                        // A device is written only if its first use case slot was
                                        // filled. Otherwise its dtype is dropped and the next
                                        // device reuses the same devindx slot.
                                        if (dtype.UseCases.Count() > 0 && dtype.UseCases[0] != null)
                                        {
                                            if (dev.Description.Length > 1024)
                                            {
                                                SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier
                                                                          + ", V" + dev.Version + " : " + Localization.DevDescTrim + ".");
                                            }
                                            mtype.Devices[devindx] = dtype;
                                            devindx++;
                                        }
                                    }
                                }
                            }

                            // Optional language sections are assigned only when non-empty, so
                            // empty arrays are not serialized.
                            if (descriptionList.Count > 0)
                            {
                                explanguage.Descriptions = descriptionList.ToArray();
                            }
                            if (DocFile.Count > 0)
                            {
                                explanguage.DocFiles = DocFile.ToArray();
                            }
                            // Constraints are always assigned, even as an empty array, because the
                            // list is created for every manufacturer.
                            if (lstConstraintName != null)
                            {
                                explanguage.Constraints = new LanguageNameType[lstConstraintName.Count];
                                for (int cidx = 0; cidx < lstConstraintName.Count; cidx++)
                                {
                                    explanguage.Constraints[cidx] = lstConstraintName[cidx];
                                }
                            }
                            if (lstInfo != null && lstInfo.Count > 0)
                            {
                                explanguage.Infos = new LanguageTextType[lstInfo.Count];
                                for (int iidx = 0; iidx < lstInfo.Count; iidx++)
                                {
                                    explanguage.Infos[iidx] = lstInfo[iidx];
                                }
                            }

                            // Serialization overwrites the chosen file; on failure nothing after
                            // it runs except the error message and cursor reset.
                            if (saveXML(selectedfile, Libraryexport))
                            {
                              // SetCRC gets the path wrapped in quotes; a "-1" result is reported
                              // but the file still counts as exported.
                              if (CheckSumWrapper.SetCRC("\"" + selectedfile + "\"").Equals("-1"))
                              {
                                  System.Windows.MessageBox.Show(Localization.Project_close_CRC_failed);
                              }
                            // A locked export marks the written file read-only after its CRC has
                            // been set.
                            dlgresult = Locked_CheckBox.IsChecked;
                            if (dlgresult.Value)
                              {
                                  FileInfo fileinfrmat = new FileInfo(selectedfile);
                                  fileinfrmat.IsReadOnly = true;
                              }
                              if(listExplib==null){
                                  listExplib=new List<string>();
                              }
                             listExplib.Add(selectedfile);
                             FileInfo finfocur = new FileInfo(filelogpath);
                             // If the log grew during this manufacturer, some item was skipped or
                             // trimmed, so the message points the user to the export log path.
                             if (finfocur.Length > filesize)
                             {
                                var path=LibraryManagementWindow.GetExpLogfilePath();
                                 MessageBox.Show(String.Format(Localization.Succ_Explib,path ), Localization.Caption);
                             }
                             else
                             {
                                 MessageBox.Show(Localization.Succ_Explib_NoErrmsg, Localization.Caption);
                             }
                                // Closes this manufacturer's log section with a completion line
                                // and two blank lines.
                                SCTcommon.WriteExpLogdata(Localization.ExpComp + ".....  -" + DateTime.Now.ToString());
                                SCTcommon.WriteExpLogdata(" ");
                                SCTcommon.WriteExpLogdata(" ");
                                LibraryManagementWindow.ClearAllEditedcol();
                            }
                            else
                            {
                                MessageBox.Show(Localization.Err_savexml, Localization.Caption);
                            }

                            Mouse.OverrideCursor = Cursors.Arrow;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception aborts the remaining manufacturers, shows a generic message, logs
                // the stack trace and restores the cursor.
                MessageBox.Show(Localization.Export_Exception, Localization.Caption);
                ErrorLog.WriteLog(ex.StackTrace,
                    ex.Message);
                Mouse.OverrideCursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Finds library languages not covered by any document entry. With libraryLangCodes
        /// {"en":1,"de":2} and documents only for "en", it returns true with languageIds [2]. An
        /// empty docfilepaths returns false with an empty list.
        /// </summary>
        private bool IsAnyDocNameLanguageTextEmpty(List<tURLLanguage> docfilepaths, IDictionary<string, int> libraryLangCodes, out List<int> languageIds)
        {
            languageIds = new List<int>();
            IEnumerable<string> langcodes = null;
            if (docfilepaths.Count > 0)
            {
                langcodes = docfilepaths.Select(urltext => urltext.LanguageKey);
            }
            else
            {
                return false;
            }

            // Compares the library's language codes with the LanguageKey of each document entry;
            // codes of both sides must match exactly.
            var newlangkeys = libraryLangCodes.Keys.Where(code => !langcodes.Contains(code));

            if (newlangkeys != null && newlangkeys.Count() > 0)
            {
                foreach (string code in newlangkeys)
                {
                    int id = -1;
                    // The code comes from the same dictionary, so the lookup always succeeds; the
                    // id is what the URL lookup needs.
                    if (libraryLangCodes.TryGetValue(code, out id))
                    {
                        languageIds.Add(id);
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Exports the devicetype.
        /// </summary>
        /// <param name="uc">The uc.</param>
        /// <param name="uctype">The uctype.</param>
        private void exportDevicetype(Usecase uc, UseCaseType uctype, Device dev)
        {
            // A fresh parameter holder is set up before the switch, so a failed check leaves Item
            // null, which the caller treats as "stop exporting use cases".
            uctype.Parameter = new UseCaseTypeParameter();
            // DeviceType 1 to 4 select which type table is read; any other value leaves Item null.
            switch (uc.DeviceType)
            {
                case 1:
                    {
                        ObservableCollection<TypeTable1> lsttype = LibraryManagerDA.GetAllTypeTable1ByUsecaseId(uc.UsecaseId.ToString(CultureInfo.InvariantCulture), null);
                        if (lsttype != null)
                        {
                            ParameterDeviceType1 ptype = new ParameterDeviceType1();

                            // Type 1 may have one row flagged ISOStandard and one not; either,
                            // both, or neither may be present.
                            TypeTable1 asopn = lsttype.Where(t1 => t1.ISOStandard == true).FirstOrDefault();

                            TypeTable1 docktype = lsttype.Where(t1 => t1.ISOStandard == false).FirstOrDefault();

                            if (asopn != null && docktype != null)
                            {
                                // Both rows are accepted only when they agree on PFHD and the TM
                                // of one equals the T1 of the other. Otherwise the device is
                                // logged as discarded with Expxml_DevIsoIecdiffer.
                                if (asopn.PFHD == docktype.PFHD && asopn.TM == docktype.T1)
                                {
                                    ptype.PL = gettpl(asopn.PL);
                                    // Formats PFHD in scientific notation with up to two decimals,
                                    // e.g. 0.0000000123 becomes "1.23E-8".
                                    ptype.PFH_d = asopn.PFHD.ToString("0.##E0", CultureInfo.InvariantCulture);
                                    // The range check parses the invariant string, which still has
                                    // a dot; a value outside "tRate" breaks out of the switch and
                                    // leaves Item null.
                                    if (!(LibraryManagerHelper.VDMARangeCheck("tRate", double.Parse(ptype.PFH_d, CultureInfo.InvariantCulture))))
                                    {
                                        SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + " " + Localization.Err_PFHdoutofrange);
                                        break;
                                    }
                                    // The decimal point is swapped for a comma only after
                                    // validation. Parsing must happen first because the invariant
                                    // parse would misread "1,23E-8".
                                    ptype.PFH_d = ptype.PFH_d.Replace('.', ',');
                                    // Rounds TM to one decimal before checking it against
                                    // "tYear2"; the comma replacement again comes after the check.
                                    ptype.TM_T1 = SCTcommon.Roundoff(asopn.TM.ToString(CultureInfo.InvariantCulture), 1, CultureInfo.InvariantCulture);
                                    if (!(LibraryManagerHelper.VDMARangeCheck("tYear2", double.Parse(ptype.TM_T1, CultureInfo.InvariantCulture))))
                                    {
                                        StringBuilder Lmessage = new StringBuilder();
                                        Lmessage.Append(" ");
                                        Lmessage.Append(" ");
                                        Lmessage.Append(Localization.TM_T1OutRange);
                                        SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + Lmessage.ToString() + ".");
                                        break;
                                    }
                                    ptype.TM_T1 = ptype.TM_T1.Replace('.', ',');
                                    ptype.SILCL = gettsil(docktype.SILCL);
                                }
                                else
                                {
                                    SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + Localization.Expxml_DevIsoIecdiffer);
                                    break;
                                }
                            }
                            else if (asopn != null)
                            {
                                ptype.PL = gettpl(asopn.PL);
                                ptype.PFH_d = asopn.PFHD.ToString("0.##E0", CultureInfo.InvariantCulture);
                                if (!(LibraryManagerHelper.VDMARangeCheck("tRate", double.Parse(ptype.PFH_d, CultureInfo.InvariantCulture))))
                                {
                                    SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + Localization.Err_PFHdoutofrange);
                                    break;
                                }
                                ptype.PFH_d = ptype.PFH_d.Replace('.', ',');
                                ptype.TM_T1 = SCTcommon.Roundoff(asopn.TM.ToString(CultureInfo.InvariantCulture), 1, CultureInfo.InvariantCulture);
                                if ((!(LibraryManagerHelper.VDMARangeCheck("tYear2", double.Parse(ptype.TM_T1, CultureInfo.InvariantCulture))))) // check value out of range.
                                {
                                    StringBuilder Lmessage = new StringBuilder();
                                    Lmessage.Append(" ");
                                    Lmessage.Append(" ");
                                    Lmessage.Append(Localization.TM_T1OutRange);
                                    SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + Lmessage.ToString() + ".");
                                    break;
                                }
                                ptype.TM_T1 = ptype.TM_T1.Replace('.', ',');
                            }
                            else if (docktype != null)
                            {
                                ptype.SILCL = gettsil(docktype.SILCL);
                                ptype.PFH_d = docktype.PFHD.ToString("0.##E0", CultureInfo.InvariantCulture);
                                if (!(LibraryManagerHelper.VDMARangeCheck("tRate", double.Parse(ptype.PFH_d, CultureInfo.InvariantCulture))))
                                {
                                    SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + Localization.Err_PFHdoutofrange);
                                    break;
                                }
                                ptype.PFH_d = ptype.PFH_d.Replace('.', ',');
                                ptype.TM_T1 = SCTcommon.Roundoff(docktype.T1.ToString(CultureInfo.InvariantCulture), 1, CultureInfo.InvariantCulture);
                                if ((!(LibraryManagerHelper.VDMARangeCheck("tYear2", double.Parse(ptype.TM_T1, CultureInfo.InvariantCulture)))))
                                {
                                    StringBuilder Lmessage = new StringBuilder();
                                    Lmessage.Append(" ");
                                    Lmessage.Append(" ");
                                    Lmessage.Append(Localization.TM_T1OutRange);
                                    SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + Lmessage.ToString() + ".");
                                    break;
                                }
                                ptype.TM_T1 = ptype.TM_T1.Replace('.', ',');
                            }

                            // Also reached when neither row exists, so a ParameterDeviceType1 with
                            // only default values is assigned.
                            uctype.Parameter.Item = ptype;
                            // Devices with IsSubsystem 2 still export, but get an extra note in
                            // the log.
                            if (dev.IsSubsystem == 2)
                            {
                                SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_SSEdevice);
                            }
                        }
                    }
                    break;

                case 2:
                    {
                        ObservableCollection<TypeTable2> lsttype2 = LibraryManagerDA.GetAllTypeTable2ByUsecaseId(uc.UsecaseId.ToString(CultureInfo.InvariantCulture));

                        if (lsttype2 != null)
                        {
                            ParameterDeviceType2 ptype = new ParameterDeviceType2();
                            if (lsttype2 != null)
                            {
                                // Only the first row of type table 2 is used.
                                TypeTable2 asopn = lsttype2[0];
                                // Without fault exclusion, RDF, MTTFd and T1 are exported. With
                                // fault exclusion, a ParameterDeviceType4 carrying only T1 takes
                                // its place.
                                if (asopn.FaultExclusion == false)
                                {
                                    // RDF is marked as present only when positive, so a zero RDF
                                    // is left out of the XML.
                                    if (asopn.RDF > 0)
                                    {
                                        ptype.RDFSpecified = true;
                                    }
                                    // RDF is rounded half away from zero before the "tPercent"
                                    // check, e.g. 92.5 becomes 93, and stored as sbyte.
                                    if ((!(LibraryManagerHelper.VDMARangeCheck("tPercent", Math.Round(asopn.RDF, 0, MidpointRounding.AwayFromZero)))))
                                    {
                                        SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + " " + Localization.Impxml_RDFOutofrange);
                                        break;
                                    }
                                    else
                                    {
                                        ptype.RDF = (sbyte)Math.Round(asopn.RDF, 0, MidpointRounding.AwayFromZero);
                                    }
                                    ptype.ItemElementName = ItemChoiceType.MTTF_d;
                                    // MTTFd is rounded to one decimal, checked against "tYear7",
                                    // then given a comma separator.
                                    ptype.Item = SCTcommon.Roundoff(asopn.MTTFd.ToString(CultureInfo.InvariantCulture), 1, CultureInfo.InvariantCulture);
                                    if ((!(LibraryManagerHelper.VDMARangeCheck("tYear7", double.Parse(ptype.Item, CultureInfo.InvariantCulture)))))
                                    {
                                        SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + " " + Localization.Err_MTTFdoutofrange);
                                        break;
                                    }
                                    ptype.Item = ptype.Item.Replace('.', ',');
                                    ptype.TM_T1 = SCTcommon.Roundoff(asopn.T1.ToString(CultureInfo.InvariantCulture), 1, CultureInfo.InvariantCulture);
                                    if ((!(LibraryManagerHelper.VDMARangeCheck("tYear2", double.Parse(ptype.TM_T1, CultureInfo.InvariantCulture)))))
                                    {
                                        StringBuilder Lmessage = new StringBuilder();
                                        Lmessage.Append(" ");
                                        Lmessage.Append(" ");
                                        Lmessage.Append(Localization.TM_T1OutRange);
                                        SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + " " + Lmessage.ToString() + ".");
                                        break;
                                    }
                                    ptype.TM_T1 = ptype.TM_T1.Replace('.', ',');
                                    uctype.Parameter.Item = ptype;
                                }
                                else
                                {
                                    // gettpl("") and gettsil("") fall to their defaults, so this
                                    // parameter carries PL_na and SIL_na with only TM_T1 filled.
                                    ParameterDeviceType4 ptype1 = new ParameterDeviceType4();
                                    ptype1.PL = gettpl("");
                                    ptype1.SILCL = gettsil("");
                                    ptype1.TM_T1 = SCTcommon.Roundoff(asopn.T1.ToString(CultureInfo.InvariantCulture), 1, CultureInfo.InvariantCulture);
                                    if ((!(LibraryManagerHelper.VDMARangeCheck("tYear2", double.Parse(ptype1.TM_T1, CultureInfo.InvariantCulture)))))
                                    {
                                        StringBuilder Lmessage = new StringBuilder();
                                        Lmessage.Append(" ");
                                        Lmessage.Append(" ");
                                        Lmessage.Append(Localization.TM_T1OutRange);
                                        SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + " " + Lmessage.ToString() + ".");
                                        break;
                                    }
                                    ptype1.TM_T1 = ptype1.TM_T1.Replace('.', ',');
                                    uctype.Parameter.Item = ptype1;

                                }
                            }
                        }
                    }
                    break;

                case 3:
                    {
                        ObservableCollection<TypeTable3> lsttype3 = LibraryManagerDA.GetAllTypeTable3ByUsecaseId(uc.UsecaseId.ToString(CultureInfo.InvariantCulture));

                        if (lsttype3 != null)
                        {
                            ParameterDeviceType3 ptype = new ParameterDeviceType3();
                            if (lsttype3 != null)
                            {
                                // Type 3 also uses only the first row, exporting RDF, B10d and T1
                                // with the same rounding and range checks as type 2.
                                TypeTable3 asopn = lsttype3[0];
                                if (asopn.RDF > 0)
                                {
                                    ptype.RDFSpecified = true;
                                }
                                if ((!(LibraryManagerHelper.VDMARangeCheck("tPercent", Math.Round(asopn.RDF, 0, MidpointRounding.AwayFromZero)))))
                                {
                                    SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + " " + Localization.Impxml_RDFOutofrange);

                                    break;
                                }
                                else
                                {
                                    ptype.RDF = (sbyte)Math.Round(asopn.RDF, 0, MidpointRounding.AwayFromZero);
                                }
                                ptype.ItemElementName = ItemChoiceType1.B10d;
                                // getRoundedB10 returns either a whole number or a scientific
                                // form; both parse with the invariant culture for the "tCycles"
                                // check.
                                ptype.Item = getRoundedB10(asopn.B10d);
                                if ((!(LibraryManagerHelper.VDMARangeCheck("tCycles", double.Parse(ptype.Item, CultureInfo.InvariantCulture)))))
                                {
                                    SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + " " + Localization.Impxml_B10dOutofrange);
                                    break;
                                }
                                ptype.Item = ptype.Item.Replace('.', ',');
                                ptype.TM_T1 = SCTcommon.Roundoff(asopn.T1.ToString(CultureInfo.InvariantCulture), 1, CultureInfo.InvariantCulture);
                                if ((!(LibraryManagerHelper.VDMARangeCheck("tYear2", double.Parse(ptype.TM_T1, CultureInfo.InvariantCulture)))))
                                {
                                    StringBuilder Lmessage = new StringBuilder();
                                    Lmessage.Append(" ");
                                    Lmessage.Append(" ");
                                    Lmessage.Append(Localization.TM_T1OutRange);
                                    SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + " " + Lmessage.ToString() + ".");
                                    break;
                                }
                                ptype.TM_T1 = ptype.TM_T1.Replace('.', ',');
                                uctype.Parameter.Item = ptype;
                            }
                        }
                    }
                    break;

                case 4:
                    {
                        ObservableCollection<TypeTable4> lsttype4 = LibraryManagerDA.GetAllTypeTable4ByUsecaseId(uc.UsecaseId.ToString(CultureInfo.InvariantCulture), null);
                        if (lsttype4 != null)
                        {
                            ParameterDeviceType4 ptype = new ParameterDeviceType4();
                            if (lsttype4 != null)
                            {
                                // Type 4 has no failure rate, only PL or SILCL plus the proof
                                // time, so consistency requires just TM equal to T1.
                                TypeTable4 sec = lsttype4.Where(t4 => t4.ISOStandard == true).FirstOrDefault();
                                TypeTable4 lsttype1 = lsttype4.Where(t4 => t4.ISOStandard == false).FirstOrDefault();
                                if (sec != null && lsttype1 != null)
                                {
                                    if (sec.TM == lsttype1.T1)
                                    {
                                        ptype.PL = gettpl(sec.PL);
                                        ptype.TM_T1 = SCTcommon.Roundoff(sec.TM.ToString(CultureInfo.InvariantCulture), 1, CultureInfo.InvariantCulture);
                                        if ((!(LibraryManagerHelper.VDMARangeCheck("tYear2", double.Parse(ptype.TM_T1, CultureInfo.InvariantCulture)))))
                                        {
                                            StringBuilder Lmessage = new StringBuilder();
                                            Lmessage.Append(" ");
                                            Lmessage.Append(" ");
                                            Lmessage.Append(Localization.TM_T1OutRange);
                                            SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + " " + Lmessage.ToString() + ".");
                                            break;
                                        }
                                        ptype.TM_T1 = ptype.TM_T1.Replace('.', ',');
                                        ptype.SILCL = gettsil(lsttype1.SILCL);
                                    }
                                    else
                                    {
                                        SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + Localization.Expxml_DevIsoIecdiffer);
                                        break;
                                    }
                                }
                                else
                                {
                                    // With a single row only its own value is exported. If neither
                                    // row exists, nothing is set and a default
                                    // ParameterDeviceType4 is assigned below.
                                    if (sec != null)
                                    {
                                        ptype.PL = gettpl(sec.PL);
                                        ptype.TM_T1 = SCTcommon.Roundoff(sec.TM.ToString(CultureInfo.InvariantCulture), 1, CultureInfo.InvariantCulture);
                                        if ((!(LibraryManagerHelper.VDMARangeCheck("tYear2", double.Parse(ptype.TM_T1, CultureInfo.InvariantCulture)))))
                                        {
                                            StringBuilder Lmessage = new StringBuilder();
                                            Lmessage.Append(" ");
                                            Lmessage.Append(" ");
                                            Lmessage.Append(Localization.TM_T1OutRange);
                                            SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + " " + Lmessage.ToString() + ".");
                                            break;
                                        }
                                        ptype.TM_T1 = ptype.TM_T1.Replace('.', ',');
                                    }
                                    if (lsttype1 != null)
                                    {
                                        ptype.SILCL = gettsil(lsttype1.SILCL);
                                        ptype.TM_T1 = SCTcommon.Roundoff(lsttype1.T1.ToString(CultureInfo.InvariantCulture), 1, CultureInfo.InvariantCulture);
                                        if ((!(LibraryManagerHelper.VDMARangeCheck("tYear2", double.Parse(ptype.TM_T1, CultureInfo.InvariantCulture)))))
                                        {
                                            StringBuilder Lmessage = new StringBuilder();
                                            Lmessage.Append(" ");
                                            Lmessage.Append(" ");
                                            Lmessage.Append(Localization.TM_T1OutRange);
                                            SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + ", " + dev.Identifier + ", V" + dev.Version + " " + Localization.Expxml_devdiscard + " " + Lmessage.ToString() + ".");
                                            break;
                                        }
                                        ptype.TM_T1 = ptype.TM_T1.Replace('.', ',');
                                    }
                                }
                            }

                            // Assigned even when both rows were missing; only a failed check or a
                            // TM/T1 mismatch leaves Item null.
                            uctype.Parameter.Item = ptype;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Gets the rounded B10.
        /// </summary>
        /// <param name="b10d">The b10d.</param>
        /// <returns></returns>
        private string getRoundedB10(double b10d)
        {
            // Chooses between the rounded integer and the 3-digit scientific form. For 12345.6:
            // t=12346 and s="1.23E+4" (12300). Since -0.4 <= 45.6, "12346" is returned. For 12399:
            // t=12399 and s=12400. Since 0 <= -1 is false, "1.24E+4" is returned.
            string s = b10d.ToString("0.##E+0", CultureInfo.InvariantCulture);
            int t = (int)Math.Round(b10d, 0, MidpointRounding.AwayFromZero);
            if (((b10d - t) <= (b10d - double.Parse(s, CultureInfo.InvariantCulture))))
                return t.ToString();
            else
                return s;
        }

        /// <summary>
        /// Gets the Group's key.
        /// </summary>
        /// <param name="grpid">The group id.</param>
        /// <returns>returns the keymember of the class tKey for the group node id</returns>
        private tKey getGrpkey(string grpid)
        {
            // No group array, or an empty one, means no group reference for any device.
            if (explanguage.Groups == null || explanguage.Groups.Count() == 0)
            {
                return null;
            }
            tKey tkey = null;
            foreach (LanguageNameType group in explanguage.Groups)
            {
                // Group keys are compared with the subgroup id string exactly; the first match
                // wins and the reference carries an empty value.
                if (group.Key.Equals(grpid, StringComparison.InvariantCulture))
                {
                    tkey = new tKey();
                    tkey.Key = group.Key;
                    tkey.Value = string.Empty;
                    break;
                }
            }
            return tkey;
        }

        /// <summary>
        /// Gettkey .
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private static tKey getTkey(string key, string value)
        {
            // Builds a key reference; every caller here passes an empty string as the value.
            tKey tkey = new tKey();
            tkey.Key = key;
            tkey.Value = value;
            return tkey;
        }

        /// <summary>
        /// Saves the XML.
        /// </summary>
        /// <param name="filepath">The filepath.</param>
        /// <param name="savelibxml">The savelibxml.</param>
        /// <returns></returns>
        private static bool saveXML(string filepath, VDMA66413 savelibxml)
        {
            TextWriter writer;
            try
            {
                // StreamWriter creates or overwrites the file at filepath.
                writer = new StreamWriter(filepath);
                System.Xml.Serialization.XmlSerializer XML = new System.Xml.Serialization.XmlSerializer(typeof(VDMA66413));
                XML.Serialize(writer, savelibxml);
                writer.Close();
                return true;
            }
            catch (InvalidCastException)
            {
                return false;
            }
            catch (NullReferenceException)
            {
                return false;
            }
            catch (ArgumentNullException)
            {
                return false;
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
        }

        /// <summary>
        /// Gettpl.
        /// </summary>
        /// <param name="pl">The pl.</param>
        /// <returns></returns>
        private static tPL gettpl(string pl)
        {
            // Maps the stored PL letter to the schema enum; anything other than lowercase "a" to
            // "e", including empty, becomes PL_na.
            switch (pl)
            {
                case "a":
                    return tPL.PL_a;
                case "b":
                    return tPL.PL_b;
                case "c":
                    return tPL.PL_c;
                case "d":
                    return tPL.PL_d;
                case "e":
                    return tPL.PL_e;
                default:
                    return tPL.PL_na;
            }
        }

        /// <summary>
        /// Gettsil.
        /// </summary>
        /// <param name="sil">The sil.</param>
        /// <returns></returns>
        private static tSILCL gettsil(string sil)
        {
            // Maps "1", "2" or "3" to the SILCL enum; anything else becomes SIL_na.
            switch (sil)
            {
                case "1":
                    return tSILCL.SIL_1;
                case "2":
                    return tSILCL.SIL_2;
                case "3":
                    return tSILCL.SIL_3;
                default:
                    return tSILCL.SIL_na;
            }
        }

        /// <summary>
        /// Getcat.
        /// </summary>
        /// <param name="cat">The cat.</param>
        /// <returns></returns>
        private static tInfoConfig getcat(string cat)
        {

            // Maps "B" and "1" to "4" to the category enum; anything else, including lowercase
            // "b", becomes CAT_na.
            switch (cat)
            {
                case "B":
                    return tInfoConfig.CAT_B;
                case "1":
                    return tInfoConfig.CAT_1;
                case "2":
                    return tInfoConfig.CAT_2;
                case "3":
                    return tInfoConfig.CAT_3;
                case "4":
                    return tInfoConfig.CAT_4;
                default:
                    return tInfoConfig.CAT_na;
            }
        }

        /// <summary>
        /// Exports the device icons  in attributes.
        /// </summary>
        /// <param name="dest">The destination file.</param>
        /// <param name="dev">The dev.</param>
        private static void ExportIconsAtt(string dest, Device dev)
        {
            // Device icons are cached in the library folder under "<manufacturer id>\<device
            // id>\<icon file>".
            string LibPath = LibraryManagementWindow.GetDBPath() + LibraryManagerDA.LibraryFileName;
            string lib_cachedpath = LibPath + "\\" + dev.ManufatureId + "\\" + dev.DeviceId + "\\" +dev.IconFileName;
            string intermidiate = string.Empty;
            string MotherBoard = dest;
            try
            {
                if(!string.IsNullOrEmpty(dev.IconFileName)){
                    // The suffix check is case-sensitive and accepts only names ending in "png" or
                    // "PNG". Any other icon is logged and cleared from the device so the XML
                    // carries no icon.
                    if(!dev.IconFileName.EndsWith("png", StringComparison.InvariantCulture)
                        &&!dev.IconFileName.EndsWith("PNG",StringComparison.InvariantCulture)){
                         SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + "," + dev.Identifier
                        + ", V" + dev.Version + " : " +
                        Localization.Expxml_Iconfail);
                         dev.IconFileName = null;

                        return;
                    }
                    using (System.Drawing.Image cachedimage = System.Drawing.Image.FromFile(lib_cachedpath))
                    {

                        // Icons wider or taller than 200 pixels are rejected and cleared.
                        if (cachedimage.Width > 200 || cachedimage.Height > 200)
                        {
                            SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + "," + dev.Identifier
                                                      + ", V" + dev.Version + " : " +
                                                      Localization.ExpFailIconPixLarge + ".");
                            dev.IconFileName = null;
                            return;
                        }
                        FileInfo finfo = new FileInfo(lib_cachedpath);
                        // Icons larger than 300 * 1024 = 307200 bytes are rejected and cleared.
                        if(finfo.Length > (300*1024)){
                             SCTcommon.WriteExpLogdata(Localization.Dev + ": " + dev.DeviceName + "," + dev.Identifier
                                                      + ", V" + dev.Version + " : " +
                                                      Localization.IconFileSizeLarge + ".");
                            dev.IconFileName = null;
                            return;
                        }
                    }
                    if (!string.IsNullOrEmpty(dev.IconFileName))
                    {
                        // Icons go into a folder next to the XML named like it without ".xml";
                        // every ".xml" occurrence in the path is removed.
                        intermidiate = MotherBoard.Replace(".xml", "");
                        if (!Directory.Exists(intermidiate))
                        {
                            Directory.CreateDirectory(intermidiate);
                        }
                        // Each device gets its own subfolder by DeviceId. For "D:\out\Lib.xml",
                        // DeviceId 7 and icon "a.png", the copy lands in "D:\out\Lib\7\a.png".
                        intermidiate = intermidiate + "\\" + dev.DeviceId + "\\" + Path.GetFileName(lib_cachedpath);
                        if (!Directory.Exists(Path.GetDirectoryName(intermidiate)))
                        {

                            Directory.CreateDirectory(Path.GetDirectoryName(intermidiate));

                        }
                        File.Copy(lib_cachedpath, intermidiate, true);
                        // Rewrites the device's icon name relative to the XML, ".\Lib\7\a.png" in
                        // that example; the caller copies this value into the XML.
                        dev.IconFileName = ".\\" + Path.GetFileNameWithoutExtension(MotherBoard) + "\\" + dev.DeviceId + "\\" + dev.IconFileName;
                    }
                }
                else{
                    // A device without an icon name ends with null, so no empty icon attribute is
                    // written.
                    dev.IconFileName = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same checks and copy as the device icon, for the manufacturer icon. The file goes
        /// straight into the folder next to the XML with no id subfolder. On success IconFileName
        /// becomes ".\&lt;xml name&gt;\&lt;icon&gt;", and on rejection or absence it becomes null.
        /// </summary>
        public static void ExportManfIcon(string dest, Manufacturer manf)
        {
            try
            {
                if (!string.IsNullOrEmpty(manf.IconFileName))
                {
                    string LibPath = LibraryManagementWindow.GetDBPath() + LibraryManagerDA.LibraryFileName;
                    string lib_cachedpath = LibPath + "\\" + manf.ManufaturerId + "\\" + manf.IconFileName;
                    string MotherBoard = dest;
                    string intermidiate = string.Empty;
                    // Rejected non-PNG names are logged with a message that does not name the
                    // manufacturer.
                    if (!manf.IconFileName.EndsWith("png", StringComparison.InvariantCulture)
                        && !manf.IconFileName.EndsWith("PNG", StringComparison.InvariantCulture))
                    {
                        StringBuilder Lmessage = new StringBuilder();
                        Lmessage.Append(Localization.IconOnlyPngFiles);
                        Lmessage.Append(".");
                        SCTcommon.WriteExpLogdata(Lmessage.ToString());
                        manf.IconFileName = null;
                        return;
                    }
                    using (System.Drawing.Image cachedimage = System.Drawing.Image.FromFile(lib_cachedpath))
                    {

                        if (cachedimage.Width > 200 || cachedimage.Height > 200)
                        {
                            StringBuilder Lmessage1 = new StringBuilder();
                            Lmessage1.Append(" ");
                            Lmessage1.Append(Localization.IconPixLarge);
                            StringBuilder Lmessage = new StringBuilder();
                            Lmessage.Append(Localization.ExpIconFail);
                            Lmessage.Append(".");
                            Lmessage.Append(Lmessage1.ToString());
                            SCTcommon.WriteExpLogdata(Lmessage.ToString());
                            manf.IconFileName = null;
                            return;
                        }

                        FileInfo finfo = new FileInfo(lib_cachedpath);
                        if (finfo.Length > (300 * 1024))
                        {
                            StringBuilder Lmessage1 = new StringBuilder();
                            Lmessage1.Append(" ");
                            Lmessage1.Append(Localization.IconFileSizeLarge);
                            StringBuilder Lmessage = new StringBuilder();
                            Lmessage.Append(Localization.ExpIconFail);
                            Lmessage.Append(".");
                            Lmessage.Append(Lmessage1.ToString());
                            SCTcommon.WriteExpLogdata(Lmessage.ToString());
                            manf.IconFileName = null;
                            return;
                        }
                    }
                    intermidiate = MotherBoard.Replace(".xml", "");
                    if (!Directory.Exists(intermidiate))
                    {
                        Directory.CreateDirectory(intermidiate);
                    }
                    intermidiate = intermidiate + "\\" +  Path.GetFileName(lib_cachedpath);
                    if (!Directory.Exists(Path.GetDirectoryName(intermidiate)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(intermidiate));
                    }
                    File.Copy(lib_cachedpath, intermidiate, true);
                    // Relative to the XML file, so the exported XML and its icon folder can be
                    // moved together.
                    manf.IconFileName = ".\\" + Path.GetFileNameWithoutExtension(MotherBoard) + "\\" +  manf.IconFileName;
                }
                else
                {
                    manf.IconFileName = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the exporter fails, and both callers check for
        /// null before using the result.
        /// </summary>
        private IEnumerable<LanguageText> GetDeviceURLsForLanguages(VDMALanguageExporter exporter, Device dev, ICollection<int> languageIds)
        {
            try
            {

                return exporter.GetDeviceURLsForLanguages(dev, languageIds);
            }
            catch (Exception)
            { }

            return null;
        }
        /// <summary>
        /// Opens the help file for the current UI culture at the topic on exporting libraries.
        /// </summary>
        private void HelpExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            String localPath = LibraryManagerHelper.GetAppPath();
            String helpfilename = SCTcommon.GetHelpFileNameOfUICulture();
            System.Windows.Forms.Help.ShowHelp(null, localPath + "\\" + helpfilename, System.Windows.Forms.HelpNavigator.Topic, "files/ExportingLibraries.htm");
        }

        #endregion CommonLibrary

        #endregion EventHandlers
    }
}
