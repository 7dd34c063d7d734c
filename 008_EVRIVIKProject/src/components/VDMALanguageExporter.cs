#region "namespaces"
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using EVRIVIK.Library.Model;
using EVRIVIK.Project.Common;
using System.Globalization;
#endregion

#region VDMALanguageExporter
namespace EVRIVIK.Project.components
{
    /// <summary>
    /// This class takes the ownership for the Language export for VDMA edition.
    /// </summary>
    class VDMALanguageExporter
    {
        #region Data Members
        private LanguageType _expLanguage;
        private IDictionary<int, string> _mapLanguageIDCode;
        #endregion

        #region C'tor

        /// <summary>
        /// Constructor for VDMALanguageExporter class.
        /// </summary>
        /// <param name="expLanguage"></param>
        public VDMALanguageExporter(LanguageType expLanguage, IDictionary<int, string> mapLanguageCodeID)
        {
            this._expLanguage = expLanguage;
            this._mapLanguageIDCode = mapLanguageCodeID;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initialize the destination LanguageType LanguageKeys property according to the languages available to export.
        /// </summary>
        public void InitializeLanguageKeys()
        {
            // With no export languages this returns early and LanguageKeys keeps its previous
            // value.
            if (_mapLanguageIDCode.Count <= 0)
                return;
            ICollection<string> langkeys = _mapLanguageIDCode.Values;
            // One key is added for each value in the map, in the map's enumeration order. If two
            // language ids map to the same code, that code appears twice.
            _expLanguage.LanguageKeys = new tLanguageKey[langkeys.Count];
            int count = 0;
            foreach (string key in langkeys)
            {
                tLanguageKey newKey = new tLanguageKey();
                newKey.LanguageKey = key;
                _expLanguage.LanguageKeys[count] = newKey;
                ++count;
            }
        }

        /// <summary>
        /// This method exports all the available texts of a manufactrue description in the form of language
        /// based texts.
        /// </summary>
        /// <param name="manufacturer"></param>
        /// <returns></returns>
        public LanguageTextType ExportManufacturer(Manufacturer manufacturer)
        {
            // Only non-empty texts are kept, and the filter is lazy, so Count() and the loop below
            // each run it again and must see the same texts for the array size to match.
            IEnumerable<EVRIVIK.Library.Model.LanguageText> infotexts = LibraryManagerDA.GetAllTextForKey(manufacturer.Description_Key).Where(text => { return !string.IsNullOrEmpty(text.Text); });

            // With no texts at all, null is returned and Informations is left as it was.
            int count = infotexts.Count();
            if (count <= 0)
                return null;

            // Replaces any earlier Informations object. The returned text type is not stored here,
            // so the caller must attach it.
            _expLanguage.Informations = new LanguageTypeInformations();

            LanguageTextType infoType = null;

            infoType = new LanguageTextType();
            infoType.Key = "Info_Key";
            // The array is sized by the filtered count. A text skipped below keeps its index, so
            // that slot stays null.
            infoType.Text = new LanguageTextTypeText[count];

            int i = 0;
            foreach (var text in infotexts)
            {
                //VDMA standard says, LanguageText should contain text only, empty or whitespace strings are not allowed.
                if (string.IsNullOrEmpty(text.Text))
                {
                    ++i;
                    continue;
                }
                string langkey = string.Empty;
                // Texts in a language missing from the export map are left out, and their slot
                // stays null.
                if (!_mapLanguageIDCode.TryGetValue(text.LanguageId, out langkey))
                {
                    ++i;
                    continue;
                }
                LanguageTextTypeText ltText = new LanguageTextTypeText();
                ltText.LanguageKey = langkey;

                string finaltext = string.Empty;
                // Texts longer than 1024 characters are cut, so a 1500 character text keeps only
                // its first 1024 characters. Shorter texts are written unchanged.
                if (text.Text.Length > 1024)
                {
                    finaltext = text.Text.Substring(0, 1024);
                }
                else
                {
                    finaltext = text.Text;
                }
                ltText.Value = finaltext;
                infoType.Text[i] = ltText;
                ++i;
            }
            return infoType;
        }
        

        /// <summary>
        /// This method writes all language texts for each group.
        /// </summary>
        /// <param name="Groups"></param>
        public void ExportGroups(ObservableCollection<Subgroup> Groups)
        {
            int seqNo = 0;

            // The loop goes over LibraryManagerDA.Groups, and seqNo follows that order, so each
            // group keeps its own position in the Groups array.
            foreach (var group in LibraryManagerDA.Groups)
            {
                LanguageNameType expGroup = new LanguageNameType();
                expGroup.Key = group.SubgroupId.ToString(CultureInfo.InvariantCulture);

                //VDMA standard says, LanguageName should contain text only, empty or whitespace strings are not allowed.
                var langs = GetNonEmptyTextsForKey(group.SubgroupName_Key);

                // A group with no texts still uses up a position, so that slot in the Groups array
                // stays unset.
                if (langs == null || langs.Count() <= 0)
                {
                    ++seqNo;
                    continue;
                }

                // Sized by the non-empty count. Slots for languages that are not exported stay
                // null.
                expGroup.Text = new LanguageNameTypeText[langs.Count()];

                int i = 0;
                foreach (var lang in langs)
                {
                    if (string.IsNullOrEmpty(lang.Text))
                    {
                        ++i;
                        continue;
                    }

                    string langKey = string.Empty;
                    if (!_mapLanguageIDCode.TryGetValue(lang.LanguageId, out langKey))
                    {
                        ++i;
                        continue;
                    }

                    LanguageNameTypeText text = new LanguageNameTypeText();
                    text.LanguageKey = langKey;
                    text.Value = lang.Text;

                    expGroup.Text[i] = text;
                    ++i;
                }

                // _expLanguage.Groups must already be allocated with at least one slot per group,
                // or this assignment throws.
                _expLanguage.Groups[seqNo] = expGroup;
                ++seqNo;
            }         
        }

        /// <summary>
        /// Initialize the destination LanguageType Names property according to the devices available to export.
        /// </summary>
        /// <param name="devlist"></param>
        public void InitializeDeviceTextTypes(ObservableCollection<Device> devlist)
        {
            // Only allocates one slot per device. The slots are filled elsewhere.
            _expLanguage.Names = new LanguageNameType[devlist.Count()];
        }

        /// <summary>
        /// This method exports the Languages based texts available for Device Name and Device Description.
        /// </summary>
        /// <param name="dev"></param>
        /// <returns></returns>
        public DeviceVDMAText ExportDeviceAttributes(Device dev)
        {
            LanguageNameType nameType = new LanguageNameType()
            {
                Key = dev.DeviceId.ToString(CultureInfo.InvariantCulture)
            };

            //VDMA standard says, LanguageName should contain text only, empty or whitespace strings are not allowed.
            var langs = GetNonEmptyTextsForKey(dev.DeviceName_Key);
            // Name texts are collected into a list, so skipped languages leave no gaps, unlike the
            // fixed-size arrays used for groups and use cases.
            if (langs != null && langs.Count() > 0)
            {
                List<LanguageNameTypeText> listText = new List<LanguageNameTypeText>();
                foreach (var lang in langs)
                {
                    if (string.IsNullOrEmpty(lang.Text))
                    {
                        continue;
                    }
                    string langKey = string.Empty;
                    if (!_mapLanguageIDCode.TryGetValue(lang.LanguageId, out langKey))
                    {
                        continue;
                    }
                    LanguageNameTypeText text = new LanguageNameTypeText();


                    text.LanguageKey = langKey;
                    text.Value = lang.Text;

                    listText.Add(text);
                } 
                
                // When nothing is left after filtering, Text stays null instead of becoming an
                // empty array.
                if (listText.Count > 0)
                {
                    nameType.Text = listText.ToArray();
                }
            }
            

            // The description uses the same DeviceId key as the name, so the two can be paired on
            // import.
            LanguageTextType descType = new LanguageTextType();
            descType.Key = dev.DeviceId.ToString(CultureInfo.InvariantCulture);

            //VDMA standard says, LanguageText should contain text only, empty or whitespace strings are not allowed.
            langs = GetNonEmptyTextsForKey(dev.Description_Key);
            if (langs != null && langs.Count() > 0)
            {
                List<LanguageTextTypeText> descText = new List<LanguageTextTypeText>();
                foreach (var lang in langs)
                {
                    if (string.IsNullOrEmpty(lang.Text))
                    {
                        continue;
                    }
                    LanguageTextTypeText text = new LanguageTextTypeText();
                    string langKey = string.Empty;
                    if (!_mapLanguageIDCode.TryGetValue(lang.LanguageId, out langKey))
                    {
                        continue;
                    }
                    text.LanguageKey = langKey;

                    string finaltext = string.Empty;
                    // Same 1024 character cut as for manufacturer texts. Names are never cut.
                    if (lang.Text.Length > 1024)
                        finaltext = lang.Text.Substring(0, 1024);
                    else
                        finaltext = lang.Text;
                    text.Value = finaltext;

                    descText.Add(text);
                }

                if (descText.Count > 0)
                {
                    descType.Text = descText.ToArray();
                }
            }

            // DeviceId here is dev.Identifier, while the name and description keys use
            // dev.DeviceId.
            DeviceVDMAText retText = new DeviceVDMAText()
            {
                DeviceId = dev.Identifier,
                NameType = nameType,
                DescriptionType = descType
            };

            return retText;
        }

        /// <summary>
        /// This method is responsible for writing the Document file text for a device. 
        /// Device Document attachment will be copied into the destination folder.
        /// </summary>
        /// <param name="dev"></param>
        /// <param name="destFolderPath"></param>
        /// <returns></returns>
        public List<tURLLanguage> ExportDeviceDocFile(Device dev, string destFolderPath)
        {
            //VDMA standard says, LanguageText should contain text only, empty or whitespace strings are not allowed.
            var langs = GetNonEmptyTextsForKey(dev.DocFileName_Key);

            // Always returns a list, never null, so callers can add it without a check.
            List<tURLLanguage> listLangURL = new List<tURLLanguage>();

            //No documents exists for this device
            if (langs == null || langs.Count() <= 0)
                return listLangURL;

            List<string> attchFileNameList = new List<string>();
            DeviceAttachmentHandler attachHandler = new DeviceAttachmentHandler(dev);

            foreach (var lang in langs)
            {
                //VDMA standard says, a URLLanguage should atleast contain URL. So we cannot have empty URL strings.
                if (string.IsNullOrEmpty(lang.Text))
                    continue;

                tURLLanguage ttempLang = new tURLLanguage();

                string langKey = string.Empty;
                //Not-available in the export language list.
                if (!_mapLanguageIDCode.TryGetValue(lang.LanguageId, out langKey))
                    continue;

                // The attachment is copied for each exported language. An empty result means no
                // usable file, and that language is left out.
                string destFileName = attachHandler.CopyAttachments(lang.Text, destFolderPath, langKey);

                //No valid attachment file is present in the reference string. a URLLanguage should atleast contain URL.
                if (string.IsNullOrEmpty(destFileName))
                    continue;

                ttempLang.LanguageKey = langKey;
                ttempLang.Value = destFileName;
                listLangURL.Add(ttempLang);
            }
            return listLangURL;
        }

        /// <summary>
        /// This method returns LanguageTexts based on the Uri GUID of the given device, only for the given languages.
        /// </summary>
        /// <param name="dev"></param>
        /// <param name="langcodes"></param>
        /// <returns></returns>
        public IEnumerable<LanguageText> GetDeviceURLsForLanguages(Device dev, ICollection<int> langcodes)
        {
            // Stays null when the device has no non-empty URI texts, so callers must check for
            // null and not only for an empty result.
            IEnumerable<LanguageText> filteredtext = null;
            //VDMA standard says, LanguageText should contain text only, empty or whitespace strings are not allowed.
            var langs = GetNonEmptyTextsForKey(dev.Uri_Key);
            if (langs != null && langs.Count() > 0)
            {
                List<tURLLanguage> listURL = new List<tURLLanguage>();
                // The filter is lazy and runs against langcodes each time it is enumerated, so
                // later changes to that collection are seen.
                filteredtext = langs.Where(langText => { return langcodes.Contains(langText.LanguageId); });
            }
            return filteredtext;
        }

        /// <summary>
        /// This method writes URL for a device for the VDMA schema.
        /// </summary>
        /// <param name="urlText"></param>
        /// <returns></returns>
        public List<tURLLanguage> GetVDMAURLs(IEnumerable<LanguageText> urlText)
        {
            List<tURLLanguage> listURL = new List<tURLLanguage>();

            // Null or empty input gives an empty list.
            if (urlText == null || urlText.Count() <= 0)
                return listURL;

            int i = 0;
            foreach (var text in urlText)
            {
                //VDMA standard says, LanguageText should contain text only, empty or whitespace strings are not allowed.
                if (string.IsNullOrEmpty(text.Text))
                {
                    ++i;
                    continue;
                }
                tURLLanguage urlLanguage = new tURLLanguage();
                string langKey = string.Empty;

                //Not-available in the export language list.
                if (!_mapLanguageIDCode.TryGetValue(text.LanguageId, out langKey))
                {
                    ++i;
                    continue;
                }

                string urlValue = string.Empty;
                // The text holds serialized URL entries, and only one URL per language is
                // exported.
                System.Collections.ObjectModel.Collection<EVRIVIK.Utilities.URLs> uris = LibraryManagerAttachmentHelper.DeSerializeUrlsXml(text.Text);
                if (uris != null && uris.Count > 0)
                {
                    // The first entry is preferred, and a later non-empty URL is used only when
                    // that first URL is empty.
                    urlValue = uris[0].URL;

                    //Working around the old design issue where the User-defined IsDefault flag can be fused with the Generated IsDefault flag and 
                    //the effect was no document file "IsDefault" set to true after all the edits.
                    if (string.IsNullOrEmpty(urlValue))
                    {
                        // For example, with entries "" and "a" and "b", the value becomes "a".
                        var firstUserURL = uris.Where(urlobj => { return !string.IsNullOrEmpty(urlobj.URL); }).FirstOrDefault();
                        if (firstUserURL != null)
                            urlValue = firstUserURL.URL;
                    }
                }

                //There is no point a URLLangauge without a proper URL. A URLLanguage should atleast contain an URL.
                if (string.IsNullOrEmpty(urlValue))
                {
                    ++i;
                    continue;
                }
                
                urlLanguage.LanguageKey = langKey;
                urlLanguage.Value = urlValue;
                listURL.Add(urlLanguage);
                ++i;
            }
            
            return listURL;
        }

        /// <summary>
        /// This method exports the given usecase object to VDMA schema format.
        /// </summary>
        /// <param name="uc"></param>
        /// <returns></returns>
        public UsecaseVDMAText ExportUsecase(Usecase uc)
        {
            LanguageNameType nameType = new LanguageNameType()
            {
                Key = uc.UsecaseId.ToString(CultureInfo.InvariantCulture)
            };

            //VDMA standard says, LanguageName should contain text only, empty or whitespace strings are not allowed.
            var langs = GetNonEmptyTextsForKey(uc.Name_Key);
            if (langs != null && langs.Count() > 0)
            {
                // Array sized by the non-empty count. Skipped languages leave null slots at their
                // index.
                nameType.Text = new LanguageNameTypeText[langs.Count()];
                int i = 0;
                foreach (var lang in langs)
                {
                    if (string.IsNullOrEmpty(lang.Text))
                    {
                        ++i;
                        continue;
                    }
                    LanguageNameTypeText text = new LanguageNameTypeText();

                    string langKey = string.Empty;
                    if (!_mapLanguageIDCode.TryGetValue(lang.LanguageId, out langKey))
                    {
                        ++i;
                        continue;
                    }

                    text.LanguageKey = langKey;
                    text.Value = lang.Text;
                    nameType.Text[i] = text;
                    ++i;
                }
            }
            

            LanguageTextType descType = new LanguageTextType();
            descType.Key = uc.UsecaseId.ToString(CultureInfo.InvariantCulture);

            //VDMA standard says, LanguageText should contain text only, empty or whitespace strings are not allowed.
            langs = GetNonEmptyTextsForKey(uc.Description_Key);
            if (langs != null && langs.Count() > 0)
            {
                // Same sizing rule as the name array above, so skipped languages leave null slots
                // in the description as well.
                descType.Text = new LanguageTextTypeText[langs.Count()];

                int i = 0;
                foreach (var lang in langs)
                {
                    if (string.IsNullOrEmpty(lang.Text))
                    {
                        ++i;
                        continue;
                    }
                    LanguageTextTypeText text = new LanguageTextTypeText();
                    string langKey = string.Empty;
                    if (!_mapLanguageIDCode.TryGetValue(lang.LanguageId, out langKey))
                    {
                        ++i;
                        continue;
                    }
                    text.LanguageKey = langKey;

                    string finaltext = string.Empty;
                    // Descriptions are cut to 1024 characters, while use case names are kept
                    // whole.
                    if (lang.Text.Length > 1024)
                        finaltext = lang.Text.Substring(0, 1024);
                    else
                        finaltext = lang.Text;
                    text.Value = finaltext;

                    descType.Text[i] = text;
                    ++i;
                }
            }

            // The name type is passed in as Constraint, and both keys use UsecaseId.
            UsecaseVDMAText retText = new UsecaseVDMAText()
            {
                UseCaseId = uc.UsecaseId,
                Constraint = nameType,
                DescriptionType = descType
            };

            return retText;
        }

        #endregion


        #region private helper methods

        /// <summary>
        /// Helper method to get all LanguageTexts for a given key, apart from empty strings.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private IEnumerable<LanguageText> GetNonEmptyTextsForKey(Guid key)
        {
            // Drops null and empty texts only. Whitespace-only texts pass through.
            var fetchedText = LibraryManagerDA.GetAllTextForKey(key).Where(text => { return !string.IsNullOrEmpty(text.Text); });
            return fetchedText;
        }

        #endregion
    }
}
#endregion
