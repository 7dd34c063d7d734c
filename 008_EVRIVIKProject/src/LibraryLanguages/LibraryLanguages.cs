/*
 * Loads the languages a library can use from LibraryAvailableLanguages.xml beside the program,
 * once, when the class is first used. The static constructor deserializes the file, then
 * InitializeDisplayNames fills each entry's DisplayName from resources in the current UI culture
 * and indexes entries by LanguageCode. AvailableLanguages exposes the loaded list, which is null
 * when the file is missing or cannot be read, and CreateLibraryLanguageObjects turns a set of
 * codes into the matching shared entries.
 */
using EVRIVIK.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

using LibraryObjects = EVRIVIK.Utilities.LibraryAvailableLanguages;

namespace EVRIVIK.Project.LibraryLanguages
{
    /// <summary>
    /// Will hold and keep track of all language codes avail in the system
    /// </summary>
    public static class LibraryLanguages
    {
        /// <summary>
        /// Beside the program, whatever the working folder it is started from.
        /// </summary>
        private static readonly string AVAILABLE_LIBRARYLANGUAGES_FILE = Path.Combine(SCTcommon.GetApplicationPath(), "LibraryAvailableLanguages.xml");

        /// <summary>
        /// Maps a code to its entry; the first entry with a code wins, and later duplicates are
        /// only logged.
        /// </summary>
        private static Dictionary<string, LibraryLanguage> mapDisplayLanguages;
        private static List<LibraryLanguage> _listOfAvailableLanguages;

        static LibraryLanguages()
        {
            if (mapDisplayLanguages == null)
                mapDisplayLanguages = new Dictionary<string, LibraryLanguage>();

            if (_listOfAvailableLanguages == null)
            {
                LibraryAvailableLanguages langMetaData = null;

                XmlSerializer deserializer = new XmlSerializer(typeof(LibraryAvailableLanguages));

                if (File.Exists(AVAILABLE_LIBRARYLANGUAGES_FILE))
                {
                   
                    using (TextReader reader = new StreamReader(AVAILABLE_LIBRARYLANGUAGES_FILE))
                    {
                        try
                        {
                            // Malformed XML makes Deserialize throw InvalidOperationException,
                            // which is logged; the list then stays null and the map empty.
                            langMetaData = (LibraryAvailableLanguages)deserializer.Deserialize(reader);
                        }
                        catch (InvalidOperationException ex)
                        {
                            ErrorLog.WriteLog("source", ex.Message);
                        }
                    }
                }

                if (langMetaData != null)
                {
                    _listOfAvailableLanguages = langMetaData.LanguageCodes;
                }

                // Runs even when nothing was loaded; for a null list it does nothing.
                InitializeDisplayNames();
            }
        }

        private static void InitializeDisplayNames()
        {
            if (_listOfAvailableLanguages != null)
            {
                _listOfAvailableLanguages.ForEach(language =>
                    {
                        // Names are looked up once, in the UI culture current at first use, so a
                        // later culture change is not picked up; a missing resource gives a null
                        // name.
                        language.DisplayName = LibraryObjects.ResourceManager.GetString(language.DisplayLanguageID, System.Globalization.CultureInfo.CurrentUICulture);
                    });

                _listOfAvailableLanguages.ForEach(language =>
                {
                    if (!mapDisplayLanguages.ContainsKey(language.LanguageCode))
                    {
                        mapDisplayLanguages.Add(language.LanguageCode, language);
                    }
                    else
                    {
                        var errorMessage = "Duplicate error code " + language.LanguageCode;
                        ErrorLog.WriteLog("source", errorMessage);
                    }
                    
                });
            }
        }


        #region public methods

        public static IList<LibraryLanguage> AvailableLanguages
        {
            // Returns the loaded list itself, not a copy, and may be null.
            get { return _listOfAvailableLanguages; }
        }

        public static IList<LibraryLanguage> CreateLibraryLanguageObjects(ICollection<string> lstOfLanguageCode)
        {
            IList<LibraryLanguage> lstOfLanguages = new List<LibraryLanguage>();
            // Unknown codes are skipped and repeats are added once, in first-seen order, e.g.
            // codes de, xx, de give a single de entry when de is known; the entries returned are
            // the same objects the map holds.
            foreach (var item in lstOfLanguageCode)
            {
                LibraryLanguage lib = null;

                if (mapDisplayLanguages.TryGetValue(item, out lib))
                {
                    if (!lstOfLanguages.Contains(lib))
                    {
                        lstOfLanguages.Add(lib);
                    }
                }
            }
            return lstOfLanguages;
        }

        #endregion public methods
    }
}
