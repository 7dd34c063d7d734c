/*
 * Finishes a VDMA XML import for one manufacturer. Icons named by the manufacturer and by each
 * imported device are copied into the library from a folder beside the XML file. Then each
 * device's per-language attachment files are copied into manufacturer\device\language folders.
 * Each copied file name is stored as language text under the device's document key through the
 * LanguageTextImporter, updating the active language and adding the others. Attachments that were
 * not copied are stored as a one-entry URL list under the device's URI key instead. Failures are
 * logged per manufacturer and per device, so one failing device does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using EVRIVIK.Library.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.components;
using EVRIVIK.Project.LibraryBLayer;
using EVRIVIK.Utilities;

namespace EVRIVIK.Project.MultiLanguage
{
    class ImportVDMAAttachment
    {
        ObservableCollection<Device> _devlist;
        VDMALanguageTextParser _languageText;
        LanguageTextImporter _importer;
        Manufacturer _manufacturer;
        /// <summary>
        /// Only keeps references; nothing is read until ImportAttachmentsandicons runs.
        /// </summary>
        public ImportVDMAAttachment(ObservableCollection<Device> devlist, Manufacturer manufacturer, VDMALanguageTextParser languageTextParser, LanguageTextImporter importer)
        {
            _manufacturer = manufacturer;
            _devlist = devlist;
            _languageText = languageTextParser;
            _importer = importer;
        }

        public void ImportAttachmentsandicons(IDictionary<string, DeviceDocFile> mapDocFileName, string filename, string activeLangCode)
        {
            // The icon folder is the XML file's full path with the extension removed, so
            // "C:\Import\data.xml" gives "C:\Import\data". An upper-case ".XML" suffix is matched
            // on its own because Replace is case-sensitive.
            string lang = ".xml";

            if (filename.EndsWith(".XML"))
            {
                lang = ".XML";
            }
            string impXmlFldr = System.IO.Path.GetFullPath(filename).Replace(lang, "");

            try
            {
                if (!string.IsNullOrEmpty(_manufacturer.IconFileName))
                {
                    // The result becomes the new icon name. "invalidsize" means the icon was too
                    // large, which is logged and clears the name; an empty result is logged as a
                    // failed import. In both cases the manufacturer is still saved, and a null
                    // result throws into the catch below.
                    _manufacturer.IconFileName = SCTcommon.ImportIcons(impXmlFldr, (_manufacturer.IconFileName), _manufacturer.ManufaturerId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\\", LibraryManagerDA.LibraryFileName, true, false);

                    if (_manufacturer.IconFileName.Equals("invalidsize"))
                    {
                        SCTcommon.WriteLogdata(Localization.Manu + _manufacturer.ManufacturerName + " " + Localization.Impxml_Iconimpfail + Localization.IconSizeLarge);
                        _manufacturer.IconFileName = string.Empty;
                    }
                    else if (string.IsNullOrEmpty(_manufacturer.IconFileName))
                    {
                        SCTcommon.WriteLogdata(Localization.Manu + _manufacturer.ManufacturerName + " " + Localization.Impxml_Iconimpfail);
                    }
                    LibraryManagerDA.UpdateManufacturer(_manufacturer);
                }
            }
            catch
            {
                SCTcommon.WriteLogdata(Localization.Manu + _manufacturer.ManufacturerName + " " + Localization.Impxml_Iconimpfail);
            }

            // Without a device list, only the manufacturer icon is handled.
            if (_devlist == null)
                return;

            for (int i = 0; i < _devlist.Count; i++)
                {
                    Device dev = _devlist[i];
                    try
                    {
                        if (!string.IsNullOrEmpty(dev.IconFileName))
                        {
                            // Device icons go under manufacturer\device\ and follow the same
                            // result handling as the manufacturer icon.
                            dev.IconFileName = SCTcommon.ImportIcons(impXmlFldr, dev.IconFileName, _manufacturer.ManufaturerId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\\" + dev.DeviceId + "\\", LibraryManagerDA.LibraryFileName, true, false);
                            if (dev.IconFileName.Equals("invalidsize"))
                            {
                                SCTcommon.WriteLogdata(Localization.devID + dev.DeviceName + ", " + dev.Identifier + " : " + Localization.Impxml_Iconimpfail + Localization.IconSizeLarge);
                                dev.IconFileName = string.Empty;
                            }
                            else if (string.IsNullOrEmpty(dev.IconFileName))
                            {
                                SCTcommon.WriteLogdata(Localization.devID + dev.DeviceName + ", " + dev.Identifier + " : " + Localization.Impxml_Iconimpfail);
                            }
                        }
                        // Saved for every device, even one without an icon, before its attachments
                        // are processed.
                        LibraryManagerDA.UpdateDeviceIconandAttachments(dev);

                        string strAttachTemp = string.Empty;
                        DeviceDocFile fileNames = null;
                        // Attachments are matched by the device's Identifier. A device with no
                        // entry, or with no per-language map, gets no attachments, and continue
                        // moves on to the next device.
                        if (mapDocFileName.TryGetValue(dev.Identifier, out fileNames))
                        {
                            if (fileNames.MapDocFileNames == null)
                            {
                                continue;
                            }
                            var dicNotMovedAttachments = new Dictionary<string, string>();
                            foreach (var file in fileNames.MapDocFileNames)
                            {
                                // Each map entry pairs a language code (Key) with an attachment
                                // reference (Value). The code becomes the last folder level, so
                                // manufacturer 5, device 12 and "de" give "5\12\de\".
                                strAttachTemp = file.Value;
                                if (strAttachTemp != null)
                                {
                                    string copiedfilename = SCTcommon.CopyAttachements(filename, strAttachTemp, _manufacturer.ManufaturerId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\\" + dev.DeviceId + "\\" + file.Key + "\\", LibraryManagerDA.LibraryFileName);
                                    if (!string.IsNullOrEmpty(copiedfilename))
                                    {
                                        // Language codes are compared ignoring case, so "DE"
                                        // counts as an active "de". The active language's text is
                                        // updated, and any other language's text is added.
                                        if (string.Compare(file.Key, activeLangCode, StringComparison.InvariantCultureIgnoreCase) == 0)
                                        {
                                            _importer.UpdateLanguageText(dev.DocFileName_Key, file.Key, copiedfilename);
                                        }
                                        else
                                        {
                                            _importer.AddLanguageText(dev.DocFileName_Key, file.Key, copiedfilename);
                                        }
                                    }
                                    else
                                    {
                                        // An empty copy result means the reference was not copied
                                        // as a file, so it is kept to be stored as a URL below.
                                        dicNotMovedAttachments.Add(file.Key, strAttachTemp);
                                    }
                                }
                            }
                            // Each reference that was not copied becomes a serialized collection
                            // holding one URL. It is saved under the device's URI key, with the
                            // same update-or-add rule by language.
                            if (dicNotMovedAttachments.Count > 0)
                            {
                                foreach (var urlEntry in dicNotMovedAttachments)
                                {
                                    if (string.Compare(urlEntry.Key, activeLangCode, StringComparison.InvariantCultureIgnoreCase) == 0)
                                    {
                                        var url = new Utilities.URLs();
                                        url.URL = urlEntry.Value;
                                        string url1 = LibraryManagerAttachmentHelper.SerializeUrls(new System.Collections.ObjectModel.Collection<Utilities.URLs>() { url });
                                        _importer.UpdateLanguageText(dev.Uri_Key, urlEntry.Key, url1);
                                    }
                                    else
                                    {
                                        var url = new Utilities.URLs();
                                        url.URL = urlEntry.Value;
                                        string url2 = LibraryManagerAttachmentHelper.SerializeUrls(new System.Collections.ObjectModel.Collection<Utilities.URLs>() { url });
                                        _importer.AddLanguageText(dev.Uri_Key, urlEntry.Key, url2);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Any exception for a device, including one from attachment copying, is
                        // logged with the icon-failure text, and the loop goes on to the next
                        // device.
                        SCTcommon.WriteLogdata(Localization.devID + dev.DeviceName + ", " + dev.Identifier + " " + Localization.Impxml_Iconimpfail);
                    }
                }
        }
    }
}
