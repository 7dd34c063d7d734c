/*
 * Converts device attachment lists and URL lists to and from XML strings, and copies attachment
 * and icon files into folders under the library database path. Device folders are built as
 * database path + LibraryManagerDA.LibraryFileName + "\" + identifier + "\". Library-level files
 * go to database path + library name + "\Attachments\". Each attachment copy adds a new
 * Attachments entry, storing only the bare file name, to the DeviceAttachments passed in, and
 * copies the file only when it is absent at the destination. Copy errors are logged per file and
 * do not stop the loop.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using EVRIVIK.Library.Model;
using EVRIVIK.Project.View;
using EVRIVIK.Utilities;

namespace EVRIVIK.Project.Common
{
    internal class LibraryManagerAttachmentHelper
    {
        /// <summary>
        /// Members are all static; the private constructor prevents instances.
        /// </summary>
        private LibraryManagerAttachmentHelper()
        { }

        /// <summary>
        ///Method To Serialize Attachments XmL
        /// </summary>
        internal static string SerializeAttachments(DeviceAttachments deviceAtts)
        {
            // Returns an empty string, not null, when there are no attachments.
            // DeSerializeAttachmentsXml turns that empty string back into null.
            string fileXML = string.Empty;

            if (deviceAtts.DeviceAttachmentsList.Count > 0)
            {
                // Invariant culture keeps formatting stable. Because StringWriter reports UTF-16,
                // the XML declaration names that encoding.
                using (var stringwriter = new System.IO.StringWriter(CultureInfo.InvariantCulture))
                {
                    var serializer = new XmlSerializer(typeof(DeviceAttachments));
                    serializer.Serialize(stringwriter, deviceAtts);
                    fileXML = stringwriter.ToString();
                }
            }

            return fileXML;
        }

        /// <summary>
        ///Method To Deserialize Attachments XmL
        /// </summary>
        internal static DeviceAttachments DeSerializeAttachmentsXml(string deviceAttsXml)
        {
            // Null or empty input returns null without logging anything.
            if (string.IsNullOrEmpty(deviceAttsXml))
            {
                return null;
            }

            DeviceAttachments deviceAtts = null;

            try
            {
                var xmlSerializer = new XmlSerializer(typeof(DeviceAttachments));
                var stringReader = new StringReader(deviceAttsXml);
                // DTD processing is prohibited and no resolver is set, so external entities in the
                // XML are not loaded.
                var xmlReader = XmlReader.Create(stringReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
                deviceAtts = (DeviceAttachments)xmlSerializer.Deserialize(xmlReader);
                stringReader.Close();
            }
            catch (InvalidCastException ex)
            {
                // Each handled exception is logged and the method returns null. XmlSerializer
                // reports malformed XML as InvalidOperationException, which is among the four
                // types caught; other exception types propagate to the caller.
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                deviceAtts = null;
            }
            catch (NullReferenceException ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                deviceAtts = null;
            }
            catch (ArgumentNullException ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                deviceAtts = null;
            }
            catch (InvalidOperationException ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                deviceAtts = null;
            }

            return deviceAtts;
        }

        /// <summary>
        /// Copies one icon into database path + library file name + "\" + destpath + "\", keeping
        /// the icon's file name; for example, sourcepath C:\in\a.png with destpath D1 goes to
        /// &lt;db&gt;&lt;lib&gt;\D1\a.png. Nothing happens if either argument is empty. Unlike the
        /// attachment copies, this method does not catch exceptions.
        /// </summary>
        internal static void CopyIcons(string sourcepath, string destpath)
        {
            if (!string.IsNullOrEmpty(sourcepath) && !string.IsNullOrEmpty(destpath))
            {
                string dBPath = LibraryManagementWindow.GetDBPath();
                string strDestPath = string.Format(
                CultureInfo.InvariantCulture,
                "{0}{1}{2}{3}{4}",
                dBPath,
                LibraryManagerDA.LibraryFileName,
                @"\",
                destpath,
                @"\");
                string strFileName = Path.GetFileName(sourcepath);
                string Filepath = string.Format(CultureInfo.InvariantCulture, "{0}{1}", strDestPath, strFileName);
                if (!Directory.Exists(strDestPath))
                    Directory.CreateDirectory(strDestPath);
                // An existing icon is never replaced, and a missing source is silently skipped.
                if (!File.Exists(Filepath))
                {
                    if (File.Exists(sourcepath))
                    {
                        File.Copy(sourcepath, Filepath);
                    }

                }

            }



        }

        /// <summary>
        /// Both lists go to the same single device folder. Entries are appended to isoAtts and
        /// iecAtts respectively.
        /// </summary>
        internal static void CopyElementttachmentFiles(DeviceAttachments isoAtts, string Identifier, Collection<Attachments> attachmentList, DeviceAttachments iecAtts, Collection<Attachments> iecattachmentList)
        {
            string dBPath = LibraryManagementWindow.GetDBPath();
            string deviceAttachmentFolderPath = string.Format(
                CultureInfo.InvariantCulture,
                "{0}{1}{2}{3}{4}",
                dBPath,
                LibraryManagerDA.LibraryFileName,
                @"\",
                Identifier,
                @"\");

            CopyAttachments(isoAtts, attachmentList, deviceAttachmentFolderPath);
            CopyAttachments(iecAtts, iecattachmentList, deviceAttachmentFolderPath);
        }
        /// <summary>
        /// Same as above, but every file is copied into each identifier's folder.
        /// </summary>
        internal static void CopyElementttachmentFiles(DeviceAttachments isoAtts, IList<string> identifiers, Collection<Attachments> attachmentList, DeviceAttachments iecAtts, Collection<Attachments> iecattachmentList)
        {

            CopyAttachments(isoAtts, attachmentList, identifiers);
            CopyAttachments(iecAtts, iecattachmentList, identifiers);
        }



        /// <summary>
        /// Method to copy device / usecase attachment files
        /// </summary>
        internal static void CopyDeviceAttachmentFiles(DeviceAttachments deviceAtts, string Identifier, Collection<Attachments> attachmentList)
        {
            string dBPath = LibraryManagementWindow.GetDBPath();
            string deviceAttachmentFolderPath = string.Format(
                CultureInfo.InvariantCulture,
                "{0}{1}{2}{3}{4}",
                dBPath,
                LibraryManagerDA.LibraryFileName,
                @"\",
                Identifier,
                @"\");

            try
            {
                Directory.Exists(deviceAttachmentFolderPath);
            }
            catch
            {
            }

            // CopyAttachments creates the folder itself when it is missing.
            CopyAttachments(deviceAtts, attachmentList, deviceAttachmentFolderPath);
        }

        /// <summary>
        /// Copies each attachment into every identifier's folder, but adds it to deviceAtts only
        /// once. For example, 2 files and 3 identifiers give up to 6 copies and 2 entries.
        /// </summary>
        public static void CopyDeviceAttachmentFiles(DeviceAttachments deviceAtts, IList<string> Identifiers, Collection<Attachments> attachmentList)
        {
            string dBPath = LibraryManagementWindow.GetDBPath();
            foreach (Attachments tempAttachments in attachmentList)
            {

                Attachments att = new Attachments();
                att.FileName = tempAttachments.FileName;
                att.FilePath = Path.GetFileName(tempAttachments.FilePath);
                foreach (var Identifier in Identifiers)
                {
                    string deviceAttachmentFolderPath = string.Format(
                    CultureInfo.InvariantCulture,
                    "{0}{1}{2}{3}{4}",
                    dBPath,
                    LibraryManagerDA.LibraryFileName,
                    @"\",
                    Identifier,
                    @"\");
                    // The destination name comes from the source path, matching the bare name
                    // stored in att.FilePath.
                    string deviceAttachmentFilePath = System.IO.Path.Combine(deviceAttachmentFolderPath, Path.GetFileName(tempAttachments.FilePath));

                    try
                    {
                        //If attachment directory not created, create directory
                        if (!Directory.Exists(deviceAttachmentFolderPath))
                        {
                            Directory.CreateDirectory(deviceAttachmentFolderPath);
                        }

                        //If attachment file not created, copy file.
                        if (!File.Exists(deviceAttachmentFilePath))
                        {
                            // The existence check comes first, so overwrite=true only matters if
                            // the file appears between the check and the copy.
                            File.Copy(tempAttachments.FilePath, deviceAttachmentFilePath, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure for one identifier is logged and the loop moves on. The entry
                        // is still added below, even if no copy succeeded.
                        ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                    }
                }
                att.AttachmentDescription = tempAttachments.AttachmentDescription;
                deviceAtts.DeviceAttachmentsList.Add(att);
            }

        }
       

        /// <summary>
        /// Single-folder copy used by the device, element and library methods. For example,
        /// C:\in\spec.pdf is recorded as spec.pdf and copied to DeviceAttFolderPath\spec.pdf, so
        /// stored entries refer to files relative to that folder.
        /// </summary>
        private static void CopyAttachments(DeviceAttachments deviceAtts, Collection<Attachments> attachmentList, string DeviceAttFolderPath)
        {

            foreach (Attachments tempAttachments in attachmentList)
            {
                Attachments att = new Attachments();
                att.FileName = tempAttachments.FileName;
                att.FilePath = Path.GetFileName(tempAttachments.FilePath);

                string deviceAttachmentFilePath = System.IO.Path.Combine(DeviceAttFolderPath, att.FilePath);

                try
                {
                    //If attachment directory not created, create directory
                    if (!Directory.Exists(DeviceAttFolderPath))
                    {
                        Directory.CreateDirectory(DeviceAttFolderPath);
                    }

                    //If attachment file not created, copy file.
                    if (!File.Exists(deviceAttachmentFilePath))
                    {
                        File.Copy(tempAttachments.FilePath, deviceAttachmentFilePath, true);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                }

                att.AttachmentDescription = tempAttachments.AttachmentDescription;
                // The entry is added whether the copy succeeded, failed or was skipped because the
                // file already existed.
                deviceAtts.DeviceAttachmentsList.Add(att);
            }
        }

        /// <summary>
        /// Same per-identifier logic as the public CopyDeviceAttachmentFiles overload, used by the
        /// multi-identifier CopyElementttachmentFiles.
        /// </summary>
        private static void CopyAttachments(DeviceAttachments deviceAtts, Collection<Attachments> attachmentList, IList<string> identifiers)
        {
            string dBPath = LibraryManagementWindow.GetDBPath();
            foreach (Attachments tempAttachments in attachmentList)
            {
                Attachments att = new Attachments();
                att.FileName = tempAttachments.FileName;
                att.FilePath = Path.GetFileName(tempAttachments.FilePath);
                foreach (var Identifier in identifiers)
                {
                    string deviceAttachmentFolderPath = string.Format(
                    CultureInfo.InvariantCulture,
                    "{0}{1}{2}{3}{4}",
                    dBPath,
                    LibraryManagerDA.LibraryFileName,
                    @"\",
                    Identifier,
                    @"\");

                    string deviceAttachmentFilePath = System.IO.Path.Combine(deviceAttachmentFolderPath, att.FilePath);

                    try
                    {
                        //If attachment directory not created, create directory
                        if (!Directory.Exists(deviceAttachmentFolderPath))
                        {
                            Directory.CreateDirectory(deviceAttachmentFolderPath);
                        }

                        //If attachment file not created, copy file.
                        if (!File.Exists(deviceAttachmentFilePath))
                        {
                            File.Copy(tempAttachments.FilePath, deviceAttachmentFilePath, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                    }
                }
                att.AttachmentDescription = tempAttachments.AttachmentDescription;
                deviceAtts.DeviceAttachmentsList.Add(att);
            }
        }
        /// <summary>
        /// Method to copy library attachment files
        /// </summary>
        internal static void CopyLibaryAttachmentFiles(DeviceAttachments deviceAtts, Collection<Attachments> attachmentList, string LibraryName)
        {
            string dBPath = LibraryManagementWindow.GetDBPath();

            // Library attachments use their own layout, with no LibraryFileName segment; for
            // example, LibraryName L gives <db>L\Attachments\.
            string deviceAttachmentFolderPath = string.Format(
                CultureInfo.InvariantCulture,
                "{0}{1}{2}{3}",
                dBPath,
                LibraryName,
                @"\",
                "Attachments\\");

            //Copy attachments
            CopyAttachments(deviceAtts, attachmentList, deviceAttachmentFolderPath);
        }

        /// <summary>
        ///Method To Serialize Urls XmL
        /// </summary>
        internal static string SerializeUrls(Collection<URLs> urls)
        {
            string urlXML = string.Empty;

            // Null or empty input yields an empty string. Only the URL strings are kept, wrapped
            // in a DeviceUrls for serialization.
            if (urls != null && urls.Count > 0)
            {
                DeviceUrls deviceUrl = new DeviceUrls();
                foreach (URLs url in urls)
                {
                    deviceUrl.DeviceUrlsList.Add(url.URL);
                }

                using (var stringwriter = new System.IO.StringWriter(CultureInfo.InvariantCulture))
                {
                    var serializer = new XmlSerializer(typeof(DeviceUrls));
                    serializer.Serialize(stringwriter, deviceUrl);
                    urlXML = stringwriter.ToString();
                }
            }

            return urlXML;
        }

        /// <summary>
        ///Method To Deserialize Urls XmL
        /// </summary>
        internal static ObservableCollection<URLs> DeSerializeUrlsXml(string deviceurlXml)
        {
            if (string.IsNullOrEmpty(deviceurlXml))
            {
                return null;
            }

            // Returns null for empty input or after any exception, which is logged. Otherwise it
            // returns a new collection with one URLs entry per stored string, in stored order.
            ObservableCollection<URLs> deviceUrls = new ObservableCollection<URLs>();

            try
            {
                var xmlSerializer = new XmlSerializer(typeof(DeviceUrls));
                var stringReader = new StringReader(deviceurlXml);
                var xmlReader = XmlReader.Create(stringReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
                DeviceUrls deviceUrl = (DeviceUrls)xmlSerializer.Deserialize(xmlReader);
                stringReader.Close();

                foreach (string url in deviceUrl.DeviceUrlsList)
                {
                    URLs u = new URLs();
                    u.URL = url;
                    deviceUrls.Add(u);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                deviceUrls = null;
            }

            return deviceUrls;
        }
    }
}
