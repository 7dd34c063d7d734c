/*
 * Moves a device's stored attachment files into a language-code subfolder of the folder that holds
 * them. UpdateAttachments is the entry point: it moves the device-level documents, then walks
 * every usecase of the device. For each usecase it moves the documents of its type table 1 to 4
 * entries, each from a folder built as library path, library file name, manufacturer id, device id
 * and usecase id. For devices whose IsSubsystem is 2 or 6, the type 2 and 3 entries of the child
 * usecases are also moved. They use the child devices' own ids, and each child device's
 * device-level documents are moved once. All moves go through MoveAttachments, which skips paths
 * that resolve outside their folder.
 */
using System;
using System.Collections.Generic;
using EVRIVIK.Library.Model;
using EVRIVIK.Utilities;
using System.Collections.ObjectModel;
using System.Linq;

using EVRIVIK.Project.Common;

using EVRIVIK;
using EVRIVIK.Project.View;


namespace EVRIVIK.Project.MultiLanguage
{
    /// <summary>
    /// Holds one device, whose manufacturer and device ids form every folder path unless the
    /// overloads with explicit ids are used.
    /// </summary>
    class DeviceAttachmentUpgrade
    {
        Device _device;
        public DeviceAttachmentUpgrade(Device dev)
        {
            _device = dev;
        }

        /// <summary>
        /// A null usecase list ends the walk, so no usecase documents are moved.
        /// </summary>
        public void UpgradeUsecasesofDevice(string languagecode)
        {
            ObservableCollection<Usecase> list = LibraryManagerDA.GetAllUsecasesByDeviceId(_device.DeviceId.ToString());
            if (list == null)
            {
                return;
            }

            foreach (Usecase uc in list)
            {
                UpgradeTypes(uc, languagecode);
            }
        }

        public void UpgradeTypes(Usecase uc, string languagecode)
        {
            // Type 1 entries are always handled with this device's ids, before any subsystem work.
            ObservableCollection<TypeTable1> type1 = LibraryManagerDA.GetAllTypeTable1ByUsecaseId(uc.UsecaseId.ToString(), null);
            if (type1 != null)
            {
                foreach (TypeTable1 type in type1)
                {
                    UpgradeType1(type, languagecode);
                }
            }
            // Only devices with IsSubsystem 2 or 6 follow child usecases. Children holds usecase
            // ids separated by ';', so "40;41" gives two lookups, and ids that return no usecase
            // are dropped.
            if (_device.IsSubsystem.Equals(2) || _device.IsSubsystem.Equals(6))
            {
                if (!string.IsNullOrEmpty(uc.Children))
                {
                    var childsUsecaseids = uc.Children.Split(';');
                    if (childsUsecaseids != null && childsUsecaseids.Count() > 0)
                    {
                        var usecases = new ObservableCollection<Usecase>();
                        foreach (string ucId in childsUsecaseids)
                        {
                            var usecase = LibraryManagerDA.GetAllUsecasesByUsecaseId(ucId);
                            if (usecase != null)
                                usecases.Add(usecase);
                        }
                        var deviceIds = new List<int>();
                        foreach (var usecase in usecases)
                        {
                            // Only child usecases of type 2 or 3 are handled. The manufacturer id
                            // for each entry is looked up from the entry's own device, so its
                            // files are moved under that child device's folder, not this device's.
                            switch (usecase.DeviceType)
                            {
                                case (int)TypeTableType.Type2:
                                    {
                                        var type2TableEntries = LibraryManagerDA.GetAllTypeTable2ByUsecaseId(usecase.UsecaseId.ToString(System.Globalization.CultureInfo.InvariantCulture));
                                        if (type2TableEntries != null)
                                        {
                                            foreach (TypeTable2 type2 in type2TableEntries)
                                            {
                                                //To handle the typeTable2 device wise change logic.
                                                //Please refer this method.
                                                UpgradeType2(type2, languagecode, type2.DeviceId, LibraryManagerDA.GetAllDevicesByDeviceId(type2.DeviceId.ToString(System.Globalization.CultureInfo.InvariantCulture)).ManufatureId);
                                                // Collecting distinct device ids means each child
                                                // device's device-level documents are moved once
                                                // below, even when many entries share a device.
                                                if (!deviceIds.Contains(type2.DeviceId))
                                                    deviceIds.Add(type2.DeviceId);
                                            }
                                        }
                                        break;
                                    }
                                case (int)TypeTableType.Type3:
                                    {
                                        var type3TableEntries = LibraryManagerDA.GetAllTypeTable3ByUsecaseId(usecase.UsecaseId.ToString(System.Globalization.CultureInfo.InvariantCulture));
                                        if (type3TableEntries != null)
                                        {
                                            foreach (TypeTable3 type3 in type3TableEntries)
                                            {
                                                //To handle the typeTable3 device wise change logic.
                                                //Please refer this method.
                                                UpgradeType3(type3, languagecode, type3.DeviceId, LibraryManagerDA.GetAllDevicesByDeviceId(type3.DeviceId.ToString(System.Globalization.CultureInfo.InvariantCulture)).ManufatureId);
                                                if (!deviceIds.Contains(type3.DeviceId))
                                                    deviceIds.Add(type3.DeviceId);
                                            }
                                        }
                                        break;
                                    }
                            }
                        }
                        // Mirrors the first step of UpdateAttachments for each child device: the
                        // folder is library\manufacturer\device\ with no usecase level.
                        deviceIds.ForEach(id =>
                            {
                                var libraryPath = LibraryManagementWindow.GetDBPath();
                                var iDev = LibraryManagerDA.GetAllDevicesByDeviceId(id.ToString(System.Globalization.CultureInfo.InvariantCulture));
                                string dirPath = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}{2}{3}{4}{5}{6}", libraryPath, LibraryManagerDA.LibraryFileName, @"\", iDev.ManufatureId, @"\", iDev.DeviceId, @"\");
                                if (!string.IsNullOrEmpty(iDev.DocFileName))
                                {
                                    MoveAttachments(iDev.DocFileName, dirPath, languagecode);
                                }

                            });
                    }
                }
            }
            // The usecase's own type 2, 3 and 4 entries are then handled with this device's ids,
            // whether or not the device is a subsystem.
            ObservableCollection<TypeTable2> type2s = LibraryManagerDA.GetAllTypeTable2ByUsecaseId(uc.UsecaseId.ToString());
            if (type2s != null)
            {
                foreach (TypeTable2 type in type2s)
                {
                    UpgradeType2(type, languagecode);
                }
            }

            ObservableCollection<TypeTable3> type3s = LibraryManagerDA.GetAllTypeTable3ByUsecaseId(uc.UsecaseId.ToString());
            if (type3s != null)
            {
                foreach (TypeTable3 type in type3s)
                {
                    UpgradeType3(type, languagecode);
                }
            }

            ObservableCollection<TypeTable4> type4s = LibraryManagerDA.GetAllTypeTable4ByUsecaseId(uc.UsecaseId.ToString(), null);
            if (type4s != null)
            {
                foreach (TypeTable4 type in type4s)
                {
                    UpgradeType4(type, languagecode);
                }
            }
        }
        public void UpgradeType4(TypeTable4 type4, string languagecode)
        {
            string libraryPath = LibraryManagementWindow.GetDBPath();
            string dirPath = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}{1}{2}{3}{4}{5}{6}{7}{8}", libraryPath, LibraryManagerDA.LibraryFileName, @"\", _device.ManufatureId, @"\", _device.DeviceId, @"\", type4.UsecaseId, "\\");
            if (!string.IsNullOrEmpty(type4.DocFileName))
            {
                MoveAttachments(type4.DocFileName, dirPath, languagecode);
            }
        }

        /// <summary>
        /// Same folder layout as UpgradeType4, taken from this device.
        /// </summary>
        public void UpgradeType3(TypeTable3 type3, string languagecode)
        {
            string libraryPath = LibraryManagementWindow.GetDBPath();
            string dirPath = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}{1}{2}{3}{4}{5}{6}{7}{8}", libraryPath, LibraryManagerDA.LibraryFileName, @"\", _device.ManufatureId, @"\", _device.DeviceId, @"\", type3.UsecaseId, "\\");
            if (!string.IsNullOrEmpty(type3.DocFileName))
            {
                MoveAttachments(type3.DocFileName, dirPath, languagecode);
            }
        }

        /// <summary>
        /// Used for child usecases of a subsystem: the caller supplies the device and manufacturer
        /// ids, so the folder belongs to the child device.
        /// </summary>
        public void UpgradeType3(TypeTable3 type3, string languagecode, int devID, int manufacturerID)
        {
            string libraryPath = LibraryManagementWindow.GetDBPath();
            string dirPath = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}{1}{2}{3}{4}{5}{6}{7}{8}", libraryPath, LibraryManagerDA.LibraryFileName, @"\", manufacturerID, @"\", devID, @"\", type3.UsecaseId, "\\");
            if (!string.IsNullOrEmpty(type3.DocFileName))
            {
                MoveAttachments(type3.DocFileName, dirPath, languagecode);
            }
        }

        /// <summary>
        /// Same folder layout as UpgradeType4, with this device's ids.
        /// </summary>
        public void UpgradeType2(TypeTable2 type2, string languagecode)
        {
            string libraryPath = LibraryManagementWindow.GetDBPath();
            string dirPath = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}{1}{2}{3}{4}{5}{6}{7}{8}", libraryPath, LibraryManagerDA.LibraryFileName, @"\", _device.ManufatureId, @"\", _device.DeviceId, @"\", type2.UsecaseId, "\\");
            if (!string.IsNullOrEmpty(type2.DocFileName))
            {
                MoveAttachments(type2.DocFileName, dirPath, languagecode);
            }
        }

        /// <summary>
        /// Counterpart of the type 3 overload with explicit ids, used for subsystem children.
        /// </summary>
        public void UpgradeType2(TypeTable2 type2, string languagecode, int devId, int manufacturerId)
        {
            string libraryPath = LibraryManagementWindow.GetDBPath();
            string dirPath = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}{1}{2}{3}{4}{5}{6}{7}{8}", libraryPath, LibraryManagerDA.LibraryFileName, @"\", manufacturerId, @"\", devId, @"\", type2.UsecaseId, "\\");
            if (!string.IsNullOrEmpty(type2.DocFileName))
            {
                MoveAttachments(type2.DocFileName, dirPath, languagecode);
            }
        }

        public void UpgradeType1(TypeTable1 type1, string languagecode)
        {
            string libraryPath = LibraryManagementWindow.GetDBPath();
            string dirPath = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}{1}{2}{3}{4}{5}{6}{7}{8}", libraryPath, LibraryManagerDA.LibraryFileName, @"\", _device.ManufatureId, @"\", _device.DeviceId, @"\", type1.UsecaseId, "\\");
            if (!string.IsNullOrEmpty(type1.DocFileName))
            {
                MoveAttachments(type1.DocFileName, dirPath, languagecode);
            }
        }

        /// <summary>
        /// Moves the device-level documents into the language folder under
        /// library\manufacturer\device\, then every usecase's documents through
        /// UpgradeUsecasesofDevice.
        /// </summary>
        public void UpdateAttachments(string languagecode)
        {

            string libraryPath = LibraryManagementWindow.GetDBPath();
            string dirPath = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}{2}{3}{4}{5}{6}", libraryPath, LibraryManagerDA.LibraryFileName, @"\", _device.ManufatureId, @"\", _device.DeviceId, @"\");
            if (!string.IsNullOrEmpty(_device.DocFileName))
            {
                MoveAttachments(_device.DocFileName, dirPath, languagecode);
            }
            UpgradeUsecasesofDevice(languagecode);
        }



        /// <summary>
        /// Moves each attachment named in the serialized list from attFolderPath into attFolderPath
        /// + languagecode. For example, folder "...\12\" and "de" give "...\12\de", and FilePath
        /// "a.pdf" moves "...\12\a.pdf" to "...\12\de\a.pdf". A list that does not deserialize ends
        /// the call before any folder is created.
        /// </summary>
        public void MoveAttachments(string xmlDocString, string attFolderPath, string languagecode)
        {
            DeviceAttachments dev = LibraryManagerAttachmentHelper.DeSerializeAttachmentsXml(xmlDocString);
            if (dev == null)
            {
                return;
            }

            string languageFolder = attFolderPath + languagecode;

            // The language folder is created even when the list holds no attachments.
            if (!System.IO.Directory.Exists(languageFolder))
            {
                System.IO.Directory.CreateDirectory(languageFolder);
            }
            foreach (Attachments att in dev.DeviceAttachmentsList)
            {
                string sourcefile = string.Empty;
                string destfile = string.Empty;

                sourcefile = attFolderPath + att.FilePath;

                // An entry whose resolved path leaves the attachment folder, such as a FilePath
                // starting with "..\", is skipped.
                if (!IsInsideFolder(sourcefile, attFolderPath))
                {
                    continue;
                }

                // A missing source file is skipped without notice. Because File.Move removes the
                // source, running the upgrade again finds nothing left to move.
                if (System.IO.File.Exists(sourcefile))
                {
                    destfile = languageFolder + "\\" + att.FilePath;

                    // The same containment rule applies to the destination inside the language
                    // folder.
                    if (!IsInsideFolder(destfile, languageFolder))
                    {
                        continue;
                    }

                    try
                    {
                        //don't do anything if the file exists because may be another attchment has same name in same project.
                        //the attachment is copied before.
                        if (!System.IO.File.Exists(destfile))
                        {
                            System.IO.File.Move(sourcefile, destfile);
                        }
                    }
                    catch (System.Exception ei)
                    {
                        // A failure on one file is logged, and the loop goes on with the next
                        // attachment.
                        ErrorLog.WriteLog(ei.StackTrace, ei.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Compares full paths, ignoring case, after making sure the folder ends with a separator.
        /// This way "C:\Lib\12" does not count "C:\Lib\123\x.pdf" as inside, and GetFullPath
        /// resolves ".." segments first. Any exception from resolving the paths, such as invalid
        /// characters, gives false.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder)
        {
            try
            {
                string fullFolder = System.IO.Path.GetFullPath(folder);
                if (!fullFolder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    fullFolder += System.IO.Path.DirectorySeparatorChar;
                }
                string fullPath = System.IO.Path.GetFullPath(path);
                return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
