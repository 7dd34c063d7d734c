/*
 * Saves library records (manufacturers, categories, groups, devices, type tables, use cases)
 * through LibraryManagerDA, then copies each record's translatable texts to every other language
 * the library supports. The constructor builds the map of those other languages once. If building
 * it throws, the map stays null and each add or update only does the data-access write. Add
 * methods insert texts through AddTextToSupportedLanguages and update methods overwrite them
 * through UpdateTextToSupportedLanguages, writing the record's own text under the same key for
 * each language id. The static CreateNewVersionLibrary copies the current library's description
 * and URL texts into a newly created library file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EVRIVIK.Library.Model;

namespace EVRIVIK.Project.LibraryBLayer
{
    public class LibraryManager
    {
        /// <summary>
        /// Metadata whose SelectedLanguageCode names the language left out of _mapofIds; null after
        /// the parameterless constructor, and then loaded from LibraryManagerDA.GetLibraryinfo
        /// while the map is built.
        /// </summary>
        LibraryMetaData _libData = null;
        /// <summary>
        /// Language code to language id for every supported language except the selected one; null
        /// when building it failed.
        /// </summary>
        IDictionary<string, int> _mapofIds = null;
        public LibraryManager()
        {
            // Any failure here (only one language, or the selected code not found) is swallowed,
            // leaving _mapofIds null so the manager runs in single-language mode.
            try
            {
                _mapofIds = GetListOfOtherSupportedLanguages();
            }
            catch (Exception)
            {
            }
        }

        public LibraryManager(LibraryMetaData libData)
        {
            // Assigned before the map is built because GetListOfOtherSupportedLanguages reads it.
            _libData = libData;
            try
            {
                _mapofIds = GetListOfOtherSupportedLanguages();
            }
            catch (Exception)
            {
            }
        }

        public bool AddManufacturer(Manufacturer manufacturer)
        {
            // The record is written first; if copying texts throws afterwards, the record stays
            // written and the exception reaches the caller.
            bool retValue= LibraryManagerDA.AddManufacturer(manufacturer);
            if ( !IsExistsOtherSupportedLanguages())
                return retValue;
            // Add text to other Languages
            try
            {
                // The same description text is stored under Description_Key for each other
                // language, so every language starts with the text given in the selected one.
                AddTextToSupportedLanguages(manufacturer.Description_Key, manufacturer.Description);
            }
            catch (Exception )
            {
                // A bare throw rethrows with the original stack trace intact.
                throw;
            }
            return retValue;
        }

        public bool AddCategory(Category category)
        {
            bool retValue = LibraryManagerDA.AddCategory(category);
            if (!IsExistsOtherSupportedLanguages())
                return retValue;
            // Add text to other Languages
            try
            {
                AddTextToSupportedLanguages(category.CategoryName_Key, category.CategoryName);
            }
            catch (Exception )
            {
                throw;
            }
            return retValue;
        }

        public bool AddGroup(Subgroup subgroup)
        {
            bool retValue = LibraryManagerDA.AddGroup(subgroup);
            if (!IsExistsOtherSupportedLanguages())
                return retValue;
            // Add text to other Languages
             try
                {
                    AddTextToSupportedLanguages(subgroup.SubgroupName_Key, subgroup.SubgroupName);
                }
            catch (Exception )
            {
                throw;
            }
            return retValue;
        }

        public string AddDevice(Device device)
        {
            // The string returned by the data layer is passed back unchanged, whether or not texts
            // are copied.
            string retValue= LibraryManagerDA.AddDevice(device);
            if (!IsExistsOtherSupportedLanguages())
                return retValue;
            // Add text to other Languages
            try
            {
                // Three texts are copied: name, description and link, each under its own key.
                AddTextToSupportedLanguages(device.DeviceName_Key, device.DeviceName);
                AddTextToSupportedLanguages(device.Description_Key, device.Description);
                AddTextToSupportedLanguages(device.Uri_Key, device.URLink);
                   }
            catch (Exception )
            {
                throw;
            }
            return retValue;
        }

        public void UpdateDeviceAttachments(Device device)
        {
            // Only the document file name text follows for the other languages.
            LibraryManagerDA.UpdateDeviceAttachments(device);
            if (!IsExistsOtherSupportedLanguages())
                return;
            // Update text to other Languages
            try
            {
                // This inserts new text rows through AddTextToSupportedLanguages rather than
                // updating existing ones.
                AddTextToSupportedLanguages(device.DocFileName_Key, device.DocFileName);
            }
            catch (Exception )
            {
                throw;
            }
        }

        public void UpdateDevice(Device device)
        {
            // Record updated first, then existing texts in the other languages are overwritten
            // with the new values.
            LibraryManagerDA.UpdateDevice(device);
            if (!IsExistsOtherSupportedLanguages())
                return;
            // Update text to other Languages
            try
            {
                // The device's name, description, link and document file name texts are passed to
                // the other languages.
                UpdateTextToSupportedLanguages(device.DeviceName_Key, device.DeviceName);
                UpdateTextToSupportedLanguages(device.Description_Key, device.Description);
                UpdateTextToSupportedLanguages(device.Uri_Key, device.URLink);
                UpdateTextToSupportedLanguages(device.DocFileName_Key, device.DocFileName);
            }
            catch (Exception )
            {
                throw;
            }
        }

        public void AddSubSystemTypeTable1(TypeTable1 typeTable1)
        {
           // Four texts follow: description, document file name, type name and link.
           LibraryManagerDA.AddSubSystemTypeTable1(typeTable1);
            if (!IsExistsOtherSupportedLanguages())
                return;
            // Add text to other Languages
            try
            {
                AddTextToSupportedLanguages(typeTable1.Description_Key, typeTable1.Description);
                AddTextToSupportedLanguages(typeTable1.DocFileName_Key, typeTable1.DocFileName);
                AddTextToSupportedLanguages(typeTable1.TypeName_Key, typeTable1.TypeName);
                AddTextToSupportedLanguages(typeTable1.Uri_Key, typeTable1.URLink);
            }
            catch (Exception )
            {
                throw;
            }
        }

        public void AddSubSystemElementTypeTable2(TypeTable2 typeTable2)
        {
            // Eight texts follow, including the fault exclusion and IEC name and description
            // texts.
            LibraryManagerDA.AddSubSystemElementTypeTable2(typeTable2);
            if (!IsExistsOtherSupportedLanguages())
                return;
            // Add text to other Languages
            try
            {
                AddTextToSupportedLanguages(typeTable2.Description_Key, typeTable2.Description);
                AddTextToSupportedLanguages(typeTable2.DocFileName_Key, typeTable2.DocFileName);
                AddTextToSupportedLanguages(typeTable2.TypeName_Key, typeTable2.TypeName);
                AddTextToSupportedLanguages(typeTable2.Uri_Key, typeTable2.URLink);
                AddTextToSupportedLanguages(typeTable2.DCDescription_Key, typeTable2.DCDescription);
                AddTextToSupportedLanguages(typeTable2.FaultExclusionDescription_Key, typeTable2.FaultExclusionDescription);
                AddTextToSupportedLanguages(typeTable2.IECname_Key, typeTable2.IECname);
                AddTextToSupportedLanguages(typeTable2.IECdescription_Key, typeTable2.IECdescription);
                
            }
            catch (Exception )
            {
                throw;
            }
        }

        public void AddSubSystemElementTypeTable3(TypeTable3 typeTable3)
        {
            // Seven texts follow; unlike TypeTable2 there is no fault exclusion text.
            LibraryManagerDA.AddSubSystemElementTypeTable3(typeTable3);
            if (!IsExistsOtherSupportedLanguages())
                return;
            // Add text to other Languages
            try
            {
                AddTextToSupportedLanguages(typeTable3.Description_Key, typeTable3.Description);
                AddTextToSupportedLanguages(typeTable3.DocFileName_Key, typeTable3.DocFileName);
                AddTextToSupportedLanguages(typeTable3.TypeName_Key, typeTable3.TypeName);
                AddTextToSupportedLanguages(typeTable3.Uri_Key, typeTable3.URLink);
                AddTextToSupportedLanguages(typeTable3.DCDescription_Key, typeTable3.DCDescription);
                AddTextToSupportedLanguages(typeTable3.IECname_Key, typeTable3.IECname);
                AddTextToSupportedLanguages(typeTable3.IECdescription_Key, typeTable3.IECdescription);
                
            }
            catch (Exception )
            {
                throw;
            }
        }

        public void AddSubSystemTypeTable4(TypeTable4 typeTable4)
        {
            // Five texts follow, including the fault exclusion text but no IEC texts.
            LibraryManagerDA.AddSubSystemTypeTable4(typeTable4);
            if (!IsExistsOtherSupportedLanguages())
                return;
            // Add text to other Languages
            try
            {
                AddTextToSupportedLanguages(typeTable4.Description_Key, typeTable4.Description);
                AddTextToSupportedLanguages(typeTable4.DocFileName_Key, typeTable4.DocFileName);
                AddTextToSupportedLanguages(typeTable4.TypeName_Key, typeTable4.TypeName);
                AddTextToSupportedLanguages(typeTable4.Uri_Key, typeTable4.URLink);
                AddTextToSupportedLanguages(typeTable4.FaultExclusionDescription_Key, typeTable4.FaultExclusionDescription);
                
            }
            catch (Exception )
            {
                throw;
            }
        }

        public void AddUsecase(Usecase usecase)
        {
            LibraryManagerDA.AddUsecase(usecase);
            if (!IsExistsOtherSupportedLanguages())
                return;
            // Add text to other Languages
            try
            {
                AddTextToSupportedLanguages(usecase.Description_Key, usecase.Description);
                // Only two texts, description and name; the name comes from UsecaseName.
                AddTextToSupportedLanguages(usecase.Name_Key, usecase.UsecaseName);            }
            catch (Exception)
            {
                throw;
            }
        }

        public void UpdateSubSystemElementTypeTable3(TypeTable3 typeTable3)
        {
             // Six texts are overwritten; DocFileName is not touched by this update.
             LibraryManagerDA.UpdateSubSystemElementTypeTable3(typeTable3);
            if (!IsExistsOtherSupportedLanguages())
                return;
            // Update text in other Languages
            try
            {
                UpdateTextToSupportedLanguages(typeTable3.DCDescription_Key, typeTable3.DCDescription);
                UpdateTextToSupportedLanguages(typeTable3.Description_Key, typeTable3.Description);
                UpdateTextToSupportedLanguages(typeTable3.TypeName_Key, typeTable3.TypeName);
                UpdateTextToSupportedLanguages(typeTable3.IECname_Key, typeTable3.IECname);
                UpdateTextToSupportedLanguages(typeTable3.IECdescription_Key, typeTable3.IECdescription);
                UpdateTextToSupportedLanguages(typeTable3.Uri_Key, typeTable3.URLink);
            }
            catch (Exception )
            {
                throw;
            }
        }

        /// <summary>
        /// Static, so it uses no _mapofIds or _libData; it reads whatever library LibraryManagerDA
        /// currently returns from GetLibraryinfo.
        /// </summary>
        public static void CreateNewVersionLibrary(LibraryMetaData libdata, string dbFileName, string previousFileName)
        {
            // Get metadata texts of the old (provided) file 
            LibraryMetaData crntLibdata = LibraryManagerDA.GetLibraryinfo();

            // Texts are read in every language before the new library is created, then inserted
            // below under the new library's keys.
            IList< LanguageText > listtextDesc =  LibraryManagerDA.GetAllTextForKey(crntLibdata.Description_Key);
            IList<LanguageText> listtextURL = LibraryManagerDA.GetAllTextForKey(crntLibdata.URL_Key);

            // Create library with new language. This also adds text in the new Language
            LibraryMetaData libTemp = LibraryManagerDA.CreateNewVersionLibrary(dbFileName, previousFileName, libdata);

            // Insert all texts except for the first Language that is alreayd added by method CreateNewVersionLibrary
            foreach (LanguageText lantext in listtextDesc)
            {
                // The new library's selected language is skipped because CreateNewVersionLibrary
                // already wrote that text. Example: texts exist for ids 1, 2 and 3 and
                // SelectedLanguage_Id is 2, so only ids 1 and 3 are inserted.
                if (lantext.LanguageId != libTemp.SelectedLanguage_Id)
                {
                    LibraryManagerDA.AddLanguageText(libTemp.Description_Key, lantext.LanguageId, lantext.Text);
                }
            }

            // Insert all texts except for the first Language that is alreayd added by method CreateNewVersionLibrary
            foreach (LanguageText lantext in listtextURL)
            {
                // Same rule for the URL texts, inserted under the new URL_Key.
                if (lantext.LanguageId != libTemp.SelectedLanguage_Id)
                {
                    LibraryManagerDA.AddLanguageText(libTemp.URL_Key, lantext.LanguageId, lantext.Text);
                }
            }
        }
        #region "Local Methods (non Public)"
        /// <summary>
        /// True only when the map was built and holds at least one language; add and update methods
        /// stop after the data-access write otherwise.
        /// </summary>
        bool IsExistsOtherSupportedLanguages()
        {
            if (_mapofIds == null )
                return false;
            if (_mapofIds.Count == 0)
                return false; 
            return true;
        }
        /// <summary>
        /// One AddLanguageText call per entry. Example: three supported languages with one selected
        /// gives two inserts of the same text under Key.
        /// </summary>
        void AddTextToSupportedLanguages(Guid Key, string text)
        {
            // Guards direct calls; the public methods already return earlier when the map is null.
            if (_mapofIds == null)
                return;
           foreach (KeyValuePair<string, int> entry in _mapofIds)
            {
                LibraryManagerDA.AddLanguageText(Key, entry.Value, text);
            }
        }
        /// <summary>
        /// Mirrors AddTextToSupportedLanguages but calls UpdateLanguageText, so it expects rows for
        /// each language to exist already.
        /// </summary>
        void UpdateTextToSupportedLanguages(Guid Key, string text)
        {
            if (_mapofIds == null)
                return;
            foreach (KeyValuePair<string, int> entry in _mapofIds)
            {
                LibraryManagerDA.UpdateLanguageText(Key, entry.Value, text);
            }
        }
        IDictionary<string,int> GetListOfOtherSupportedLanguages()
        {
            // Returns every supported language as code to id.
            IDictionary<string, int> map = LibraryManagerDA.GetAllSupportedLanguages(1);
            // Fewer than two languages means no other language to copy to; the exception is caught
            // by the constructor.
            if (map.Count <= 1)
                throw new Exception("Library supports only one Language");
            int srctLangId=0;
            // Metadata lacking a language code is replaced by the library's stored info, so
            // _libData may change here.
            if (_libData == null || _libData.SelectedLanguageCode == null)
                _libData = LibraryManagerDA.GetLibraryinfo();
            // The selected language must be in the supported set, otherwise the map is abandoned.
            if (!map.TryGetValue(_libData.SelectedLanguageCode, out srctLangId))
            {
                throw new Exception("There is an error obtaining Language ID");
            }
            // The selected language is removed so texts go only to the others. Example: {en:1,
            // de:2, fr:3} with "de" selected returns {en:1, fr:3}.
            map.Remove(_libData.SelectedLanguageCode);
            return map;
        }
        #endregion
    }
}
