using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using EVRIVIK.Library.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.View;
using EVRIVIK.Utilities;

namespace EVRIVIK.Project.components
{
    /// <summary>
    /// Copies the document attachments of one device out of the library folder for an export.
    /// </summary>
    class DeviceAttachmentHandler
    {
        private Device _device;

        public DeviceAttachmentHandler(Device device)
        {
            _device = device;
        }

        /// <summary>
        /// docText is the device's document text in one language: the attachment list as the
        /// library stores it, or a single file name. The first of its files found in the device's
        /// language folder of the library (manufacturer id\device id\language) is copied beside
        /// the export file into "&lt;export file name&gt;\&lt;device id&gt;\&lt;language&gt;", and
        /// its path relative to the export file is returned, e.g. ".\Acme\42\de\manual.pdf".
        /// An empty string means no file was found or the copy failed.
        /// </summary>
        public string CopyAttachments(string docText, string exportFilePath, string languageCode)
        {
            try
            {
                string deviceId = _device.DeviceId.ToString(CultureInfo.InvariantCulture);
                string sourceFolder = Path.Combine(LibraryManagementWindow.GetDBPath() + LibraryManagerDA.LibraryFileName,
                    _device.ManufatureId.ToString(CultureInfo.InvariantCulture), deviceId, languageCode);
                DeviceAttachments attachments = docText.TrimStart().StartsWith("<", StringComparison.Ordinal)
                    ? LibraryManagerAttachmentHelper.DeSerializeAttachmentsXml(docText) : null;
                IEnumerable<string> filePaths = (attachments != null)
                    ? attachments.DeviceAttachmentsList.Select(att => att.FilePath) : new[] { docText };

                foreach (string filePath in filePaths)
                {
                    if (string.IsNullOrEmpty(filePath))
                    {
                        continue;
                    }
                    string source = Path.Combine(sourceFolder, filePath.Replace('\\', Path.DirectorySeparatorChar));
                    if (!File.Exists(source))
                    {
                        continue;
                    }
                    string exportName = Path.GetFileNameWithoutExtension(exportFilePath);
                    string targetFolder = Path.Combine(Path.GetDirectoryName(exportFilePath), exportName, deviceId, languageCode);
                    Directory.CreateDirectory(targetFolder);
                    string fileName = Path.GetFileName(source);
                    File.Copy(source, Path.Combine(targetFolder, fileName), true);
                    return ".\\" + exportName + "\\" + deviceId + "\\" + languageCode + "\\" + fileName;
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            return string.Empty;
        }
    }
}
