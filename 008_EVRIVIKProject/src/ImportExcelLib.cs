/*
 * Builds a library from an Excel workbook laid out as a template of named sheets. importFromExcel
 * reads the library row, checks name and version, asks whether to replace a library with the same
 * name and major.minor version, and creates the library through the properties window.
 * AddManufacturer and AddCategories then load manufacturer, devices, use cases and their type
 * tables into LibraryManagerDA's static collections, and DeleteInvalidUCandDev prunes use cases
 * that got no data. The one ExcelOperations instance read by ReadTemplate serves every later sheet
 * lookup. A replaced library is removed only after the new one succeeds; a failed one is deleted
 * again.
 */
using EVRIVIK.Library.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.View;
using EVRIVIK.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace EVRIVIK.Project
{

    internal class ImportExcelLib
    {
        /// <summary>
        /// Created on first import and reused; after ReadTemplate it holds the workbook that every
        /// GetDataValues call in this class reads.
        /// </summary>
        private ExcelOperations excelobj;

        /// <summary>
        /// Length of ImportLog.txt taken before the data import; any growth afterwards means
        /// entries were logged during the import.
        /// </summary>
        private long filesize;

        private LibraryMetaData lib;

        /// <summary>
        /// Set by checkforoverwrite to the existing library with the same name and major.minor
        /// version, or null; it is removed only once the new library has imported successfully.
        /// </summary>
        private LibraryMetaData overwrittenLib;

        /// <summary>
        /// Must be assigned before importFromExcel; checkforoverwrite searches it for a name and
        /// version clash.
        /// </summary>
        public ObservableCollection<LibraryMetaData> LibraryList;

        /// <summary>
        /// Start importing library from excel
        /// </summary>
        /// <param name="filepath">Excel path</param>
        /// <param name="selectedlang">code of the language chosen for the library</param>
        /// <param name="LibraryPropertiesWindow">Library Management window
        /// instance</param>
        internal void importFromExcel(string filepath, string selectedlang, Library_properties LibraryPropertiesWindow)
        {
            // Every exit path below, including both catch blocks, resets Mouse.OverrideCursor to
            // Arrow.
            try
            {
                if (excelobj == null)
                {
                    excelobj = new ExcelOperations();
                }

                // Create Library from excel if template format is correct
                if (excelobj.ReadTemplate(filepath))
                {
                    // The library fields sit in the third row (index 2) of the sheet, columns 0 to
                    // 7 in order: name, version, author, approved status, URL link, description,
                    // creation date, modified date.
                    DataRow libdata = excelobj.GetDataValues("Step 1 Library Content").Rows[2];
                    lib = new LibraryMetaData();
                    lib.LibraryName = SCTcommon.GetTrimedString("LibraryName", libdata.ItemArray[0].ToString(), 256);

                    // Set DisplayName as Libraryname for import library case
                    lib.DisplayName = lib.LibraryName;
                    lib.Language = selectedlang;
                    lib.SelectedLanguageCode = selectedlang;

                    // errmsg names the log path and is the message shown on each failure after the
                    // library has been started.
                    string path = LibraryManagementWindow.GetLogfilePath();
                    string errmsg = string.Format(CultureInfo.InvariantCulture, Localization.Fail_Import, path);

                    // Import failed becaz of Empty library name 
                    if (string.IsNullOrEmpty(lib.LibraryName))
                    {
                        // Displaying Error message
                        MessageBox.Show(Localization.Impxl_Missing_Name, Localization.Caption);
                        Mouse.OverrideCursor = Cursors.Arrow;
                        return;
                    }


                    lib.LibraryFormatVersion = "format";
                    lib.CRC = "CRC";

                    // This trimmed value only decides whether the version cell is empty; the raw
                    // cell text, trimmed of whitespace, is what ValidateExcellibVersion checks
                    // below.
                    string version = SCTcommon.GetTrimedString("Version",
                        libdata.ItemArray[1].ToString(), 30);

                    if (string.IsNullOrEmpty(version))
                    {
                        // Displaying Error message
                        MessageBox.Show(Localization.Impxl_Missing_Version, Localization.Caption);
                        Mouse.OverrideCursor = Cursors.Arrow;
                        return;
                    }

                    StringBuilder sb = new StringBuilder();
                    sb.Append(" ");
                    sb.Append(Localization.Started);
                    sb.Append(" ");
                    sb.Append("...." + " ");
                    sb.Append("-");
                    // The start entry is logged before the version format is checked, so it
                    // appears even when that check then rejects the file.
                    SCTcommon.WriteLogdata(Localization.ImpLib + " " + lib.LibraryName + sb.ToString() + DateTime.Now);
                    string[] val;

                    if (SCTcommon.ValidateExcellibVersion(libdata.ItemArray[1].ToString().Trim(), out val))
                    {
                        // The first three parts form the stored version, e.g. parts 2, 1 and 0
                        // give "2.1.0".
                        lib.LibraryVersion = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", val[0], val[1], val[2]);
                        // False means the user declined to replace an existing library, and
                        // nothing is created.
                        if (this.checkforoverwrite(lib.LibraryName, lib.LibraryVersion))
                        {
                            string applicationPath = SCTcommon.GetApplicationPath();
                            string eventlog = applicationPath + "\\ImportLog.txt";

                            // ImportLog.txt must already exist beside the program: FileInfo.Length
                            // throws for a missing file, and the general catch then shows the
                            // Excel read error.
                            FileInfo fi = new FileInfo(eventlog);
                            filesize = fi.Length;

                            lib.Author = SCTcommon.GetTrimedString("Author",
                                libdata.ItemArray[2].ToString(), 256);

                            lib.ApprovedStatus = SCTcommon.GetTrimedString("Approved Status",
                                libdata.ItemArray[3].ToString(), 256);

                            lib.URLink = SCTcommon.GetTrimedString("URL Link",
                                libdata.ItemArray[4].ToString(), 255);

                            lib.Description = SCTcommon.GetTrimedString("Description",
                                libdata.ItemArray[5].ToString(), 4000);
                            try
                            {
                                // A missing or unparsable creation date does not stop the import;
                                // the current time is used and the problem is logged.
                                if (string.IsNullOrEmpty(libdata.ItemArray[6].ToString()))
                                {
                                    lib.CreatedDate = System.DateTime.Now;
                                    SCTcommon.WriteLogdata(Localization.Err_Creationdatemissing);
                                }
                                else
                                {
                                    // Exact format day.month.year with two-digit day and month and
                                    // four-digit year; any other text throws and is caught below.
                                    lib.CreatedDate = DateTime.ParseExact(libdata.ItemArray[6].ToString(), "dd.MM.yyyy", CultureInfo.InvariantCulture);
                                }
                            }
                            catch
                            {
                                lib.CreatedDate = System.DateTime.Now;
                                SCTcommon.WriteLogdata(Localization.Err_CreationdateInvalid);
                            }

                            try
                            {
                                if (string.IsNullOrEmpty(libdata.ItemArray[7].ToString()))
                                {
                                    lib.ModifiedDate = System.DateTime.Now;
                                    SCTcommon.WriteLogdata(Localization.Err_Modifieddatemissing);
                                }
                                else
                                {
                                    lib.ModifiedDate = DateTime.ParseExact(libdata.ItemArray[7].ToString(), "dd.MM.yyyy", CultureInfo.InvariantCulture);
                                }
                            }
                            catch
                            {
                                lib.ModifiedDate = System.DateTime.Now;
                                SCTcommon.WriteLogdata(Localization.Err_ModifieddateInvalid);
                            }

                            lib.Locked = false;

                            // To know create new library called from import excel lib
                            Library_properties.LibraryFlag = "Import";

                            // When CreateNewLibrary returns false nothing is deleted, and any
                            // library chosen for replacement stays.
                            if (LibraryPropertiesWindow.CreateNewLibrary(lib, false))
                            {
                                // AddManufacturer also loads devices and use cases and returns
                                // true only when at least one device ends up in
                                // LibraryManagerDA.Devices.
                                if (AddManufacturer(filepath))
                                {
                                    // The library the user chose to overwrite goes only now
                                    // that its successor is imported.
                                    if (overwrittenLib != null)
                                    {
                                        LibraryManagementWindow.Removelibrary(overwrittenLib);
                                    }
                                    Mouse.OverrideCursor = Cursors.Arrow;
                                    fi = new System.IO.FileInfo(eventlog);
                                    // If the log grew since filesize was taken, the success
                                    // message names the log file; otherwise the plain success
                                    // message appears.
                                    if (fi.Length > filesize)
                                    {
                                        errmsg = string.Format(CultureInfo.InvariantCulture, Localization.Suc_Implib, path);
                                        MessageBox.Show(errmsg, Localization.Caption);
                                    }
                                    else
                                    {
                                        MessageBox.Show(Localization.Suc_Implib_NoErrmsg, Localization.Caption);
                                    }

                                    // To write end time in to log file
                                    SCTcommon.WriteLogdata(Localization.ImpSucc + "....  -" + DateTime.Now);
                                    SCTcommon.WriteLogdata(" ");
                                    SCTcommon.WriteLogdata(" ");

                                    // To remove highlights from imported library
                                    LibraryManagementWindow.ClearAllEditedcol(lib);
                                }
                                else
                                {
                                    // The partly imported library is removed from the library XML
                                    // and from disk; overwrittenLib is left alone, so the old
                                    // library survives.
                                    deleteImportedLibrary(lib.LibraryName, lib.LibraryID);
                                    Mouse.OverrideCursor = Cursors.Arrow;
                                    MessageBox.Show(errmsg, Localization.Caption);
                                    SCTcommon.WriteLogdata(Localization.ImpUnsuccAt + "....-" + DateTime.Now);
                                    SCTcommon.WriteLogdata(" ");
                                    SCTcommon.WriteLogdata(" ");
                                }
                            }
                            else
                            {
                                Mouse.OverrideCursor = Cursors.Arrow;
                                MessageBox.Show(errmsg, Localization.Caption);
                                SCTcommon.WriteLogdata(Localization.ImpUnsucc + "....");
                                SCTcommon.WriteLogdata(" ");
                            }
                        }
                        else
                        {
                            SCTcommon.WriteLogdata(Localization.Impxl_Cancelled);
                            lib = null;
                            Mouse.OverrideCursor = Cursors.Arrow;
                        }
                    }
                    else
                    {
                        // Reached when the version cell fails ValidateExcellibVersion, after the
                        // start entry has already been logged.
                        MessageBox.Show(Localization.Impxl_Incorrect_Format, Localization.Caption);
                        Mouse.OverrideCursor = Cursors.Arrow;
                    }
                }
                else
                {
                    Mouse.OverrideCursor = Cursors.Arrow;
                    MessageBox.Show(Localization.Err_InvalidImport, Localization.Caption);
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                // Access errors get their own message, while every other exception shows the Excel
                // read error; both are logged under the tag ImportFromXML.
                ErrorLog.WriteLog("ImportFromXML", ex.Message);
                Mouse.OverrideCursor = Cursors.Arrow;
                MessageBox.Show(Localization.Err_Importfail, Localization.Caption);
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("ImportFromXML", ex.Message);
                Mouse.OverrideCursor = Cursors.Arrow;
                MessageBox.Show(Localization.Err_Excelread, Localization.Caption);
            }
        }

        /// <summary>
        /// Check whether Library already exists or not
        /// </summary>
        /// <param name="libname">Library name</param>
        /// <param name="libversion">Library version</param>
        /// <returns></returns>
        private bool checkforoverwrite(string libname, string libversion)
        {
            // Compares the name case-sensitively and only the first two version parts: an existing
            // 2.3.1 clashes with an import of 2.3.7 and triggers the prompt, while 2.4.0 does not,
            // so both would then stay. The first match in LibraryList wins.
            LibraryMetaData libobj = null;
            int li, mi;
            foreach (LibraryMetaData lib in LibraryList)
            {
                if (lib.LibraryName.Equals(libname))
                {
                    string[] lsplit = lib.LibraryVersion.Split(new char[] { '.' });
                    li = int.Parse(lsplit[0], CultureInfo.InvariantCulture);
                    mi = int.Parse(lsplit[1], CultureInfo.InvariantCulture);
                    string[] msplit = libversion.Split(new char[] { '.' });
                    int lj = int.Parse(msplit[0], CultureInfo.InvariantCulture);
                    int mj = int.Parse(msplit[1], CultureInfo.InvariantCulture);
                    if (li.Equals(lj) && mi.Equals(mj))
                    {
                        libobj = lib;
                        break;
                    }
                }
            }

            // Reassigned on every call, so a match from an earlier import does not carry over;
            // after a cancel it still holds the match, but the import stops there.
            overwrittenLib = libobj;
            if (libobj != null)
            {
                var result = MessageBox.Show(libobj.LibraryName + " V" + libobj.LibraryVersion + Localization.Lib_exists + libversion + ". " + Localization.Confrm_liboverwrite, Localization.Caption, MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    // The existing library is removed once the new one is imported, so a later
                    // import failure keeps it.
                    return true;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Delete failed imported library
        /// </summary>
        /// <param name="libName"> Library Name </param>
        /// <param name="libID"> Library ID </param>
        private static void deleteImportedLibrary(string libName, int libID)
        {
            try
            {
                // The archive file and extraction folder both start from LibraryPath plus the
                // name; the XML entry is removed first, then the file, then the folder with all
                // its contents. Any exception is logged and skips the remaining steps.
                string extractionPath = LibraryManagerDA.LibraryPath + libName;
                LibraryManagementWindow.RemoveCurrentLibraryFromXML(libID.ToString(CultureInfo.InvariantCulture), libName);
                File.Delete(extractionPath + "." + Localization.Export_abbExtension);
                if (Directory.Exists(extractionPath))
                {
                    Directory.Delete(extractionPath, true);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("deleteImportedLibrary", ex.Message);
            }
        }

        /// <summary>
        /// Adding Manufacturer to the library sheet
        /// </summary>
        /// <param name="filepath">Excel path</param>
        /// <returns>Returns true if import successfully</returns>
        private bool AddManufacturer(string filepath)
        {
            // LibraryManagerDA keeps its collections statically; clearing Manufacturers first
            // keeps entries from an earlier import out of the lookup below.
            DataTable dtManufacturer = excelobj.GetDataValues("Step 2 Manufacturer");
            if (EVRIVIK.Library.Model.LibraryManagerDA.Manufacturers != null && EVRIVIK.Library.Model.LibraryManagerDA.Manufacturers.Count > 0)
            {
                LibraryManagerDA.Manufacturers.Clear();
            }

            // An empty name from AddManufacturers fails the import, and the caller then deletes
            // the new library.
            string manufacturename = LibraryManagerDA.AddManufacturers(dtManufacturer, filepath);
            if (string.IsNullOrEmpty(manufacturename))
            {
                return false;
            }
            // The id of the manufacturer with the returned name is passed on so categories and
            // devices attach to it.
            int manfid = LibraryManagerDA.Manufacturers.Where(manufacture => manufacture.ManufacturerName.Equals(manufacturename)).FirstOrDefault().ManufaturerId;
            return this.AddCategories(manfid, manufacturename, filepath);
        }

        /// <summary>
        /// Add Category from excel to the library to the library manufacturer
        /// </summary>
        /// <param name="manfid">Manufactur id</param>
        /// <param name="manufacturename">Manufacturer name</param>
        /// <param name="filepath">Excel file path</param>
        private bool AddCategories(int manfid, string manufacturename, string filepath)
        {
            // Order matters: categories and subgroups are added from the Step 4 sheet before its
            // devices, and AddDevices returns error codes that AddUsecases takes along with the
            // Step 5 sheet.
            DataTable dt = excelobj.GetDataValues("Step 4 Devices");
            LibraryManagerDA.AddCategories(dt, manfid);
            LibraryManagerDA.AddSubgroups(dt);
            Collection<string> errcode = LibraryManagerDA.AddDevices(dt, manfid, manufacturename, Path.GetFullPath(filepath));

            dt = excelobj.GetDataValues("Step 5 Usecases");
            LibraryManagerDA.AddUsecases(dt, errcode);
            int prop = 0;
            // Each device type's use cases get their type-table data from the same Step 5 table,
            // in the order 1, 4, 2, 3; a type with no use cases is skipped.
            List<Usecase> uclist = LibraryManagerDA.Usecases.Where(uc => uc.DeviceType == 1).ToList();
            if (uclist != null && uclist.Count > 0)
            {
                LibraryManagerDA.AddTypetable1datas(dt, uclist);
            }

            uclist = LibraryManagerDA.Usecases.Where(uc => uc.DeviceType == 4).ToList();
            if (uclist != null && uclist.Count > 0)
            {
                LibraryManagerDA.AddTypetable4datas(dt, uclist);
            }

            uclist = LibraryManagerDA.Usecases.Where(uc => uc.DeviceType == 2).ToList();
            if (uclist != null && uclist.Count > 0)
            {
                LibraryManagerDA.AddSElementType2datas(dt, uclist);
            }

            uclist = LibraryManagerDA.Usecases.Where(uc => uc.DeviceType == 3).ToList();
            if (uclist != null && uclist.Count > 0)
            {
                LibraryManagerDA.AddSElementType3datas(dt, uclist);
            }

            // Pruning runs before the count, so the result reflects the state after use cases
            // without data are removed; it deletes use cases only, not devices.
            DeleteInvalidUCandDev();

            if (LibraryManagerDA.Devices != null)
            {
                prop = LibraryManagerDA.Devices.Count;
            }

            // Success needs at least one device; a workbook that yields none fails the whole
            // import.
            if (prop > 0)
            {
                return true;   
            }

            return false;
        }

        /// <summary>
        /// Delete invalid usecase and devcies
        /// </summary>
        private static void DeleteInvalidUCandDev()
        {
            // Any exception ends the pruning where it stands, with nothing logged, and the import
            // carries on.
            try
            {
                if (LibraryManagerDA.Devices != null)
                {
                    ObservableCollection<Device> lstDev = LibraryManagerDA.Devices;
                    for (int item = 0; item < lstDev.Count; item++)
                    {
                        Device dve = LibraryManagerDA.Devices[item];
                        // A use case is kept only if the type table for its DeviceType has rows; a
                        // DeviceType outside 1 to 4 is always deleted.
                        ObservableCollection<Usecase> lstUc1 = LibraryManagerDA.GetAllUsecasesByDeviceId(dve.DeviceId.ToString(CultureInfo.InvariantCulture));
                        for (int item1 = 0; item1 < lstUc1.Count; item1++)
                        {
                            Usecase uce = lstUc1[item1];
                            switch (uce.DeviceType)
                            {
                                case 1:
                                    ObservableCollection<TypeTable1> lsttype1tab = LibraryManagerDA.GetAllTypeTable1ByUsecaseId(uce.UsecaseId.ToString(CultureInfo.InvariantCulture), null);
                                    if (lsttype1tab == null || lsttype1tab.Count == 0)
                                    {
                                        LibraryManagerDA.DeleteUsecase(uce.UsecaseId);
                                    }

                                    break;
                                case 2:
                                    ObservableCollection<TypeTable2> lsttype2tab = LibraryManagerDA.GetAllTypeTable2ByUsecaseId(uce.UsecaseId.ToString(CultureInfo.InvariantCulture));
                                    if (lsttype2tab == null || lsttype2tab.Count == 0)
                                    {
                                        LibraryManagerDA.DeleteUsecase(uce.UsecaseId);
                                    }

                                    break;
                                case 3:
                                    ObservableCollection<TypeTable3> lsttype3tab = LibraryManagerDA.GetAllTypeTable3ByUsecaseId(uce.UsecaseId.ToString(CultureInfo.InvariantCulture));
                                    if (lsttype3tab == null || lsttype3tab.Count == 0)
                                    {
                                        LibraryManagerDA.DeleteUsecase(uce.UsecaseId);
                                    }

                                    break;
                                case 4:
                                    ObservableCollection<TypeTable4> lsttype4tab = LibraryManagerDA.GetAllTypeTable4ByUsecaseId(uce.UsecaseId.ToString(CultureInfo.InvariantCulture), null);
                                    if (lsttype4tab == null || lsttype4tab.Count == 0)
                                    {
                                        LibraryManagerDA.DeleteUsecase(uce.UsecaseId);
                                    }

                                    break;
                                default:
                                    LibraryManagerDA.DeleteUsecase(uce.UsecaseId);
                                    break;
                            }
                        }

                        // Use cases are fetched again after the deletions; a device left with none
                        // is updated through UpdateDeviceIsSubSystem with 4 and 0.
                        ObservableCollection<Usecase> lstUc = LibraryManagerDA.GetAllUsecasesByDeviceId(dve.DeviceId.ToString(CultureInfo.InvariantCulture));
                        if (lstUc == null || lstUc.Count == 0)
                        {
                            LibraryManagerDA.UpdateDeviceIsSubSystem(dve.DeviceId.ToString(CultureInfo.InvariantCulture), 4, 0);
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
