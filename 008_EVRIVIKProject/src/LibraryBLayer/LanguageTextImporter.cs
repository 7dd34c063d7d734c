/*
 * Writes translated texts for a library into the database by mapping language codes to language
 * ids. UpdateSupportedLanguagesInformation must be called first, because it fills _mapIds, and
 * every other method reads that map. Until then they fail on a null map. Codes missing from the
 * map are skipped silently in every method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EVRIVIK.Library.Model;

namespace EVRIVIK.Project.LibraryBLayer
{
    class LanguageTextImporter
    {
        /// <summary>
        /// Maps each requested language code to its database id. It is filled only by
        /// UpdateSupportedLanguagesInformation.
        /// </summary>
        private IDictionary<String, int> _mapIds;
        private List<String> _languages;
        private LibraryMetaData _lib;
        public LanguageTextImporter(LibraryMetaData lib,List<string> languages)
        {
            _languages = languages;
            _lib = lib;
        }



        public void UpdateSupportedLanguagesInformation()
        {
            // Example: the map {"en":1,"de":2,"fr":3} with the selected code "en" removes 1, so
            // AddSupportedLanguages receives ids 2 and 3.
            _mapIds = LibraryManagerDA.GetLanguageIdsforLanguageCode(_languages);
            int language = -1;
            string key = _lib.SelectedLanguageCode;
            _mapIds.TryGetValue(key, out language);
            List<int> listToRemoveFromSource = _mapIds.Values.ToList();
            listToRemoveFromSource.Remove(language);
            LibraryManagerDA.AddSupportedLanguages(listToRemoveFromSource); 
        }

        /// <summary>
        /// A null or empty map returns at once. Otherwise it builds one row per known language code
        /// under textKey and writes them all in one AddTexts call.
        /// </summary>
        public void AddLanguageTextToDB(Guid textKey, IDictionary<string, string> mapLanguageText)
        {
            if (mapLanguageText == null || mapLanguageText.Count <= 0)
                return;
            IList<LanguageText> texts = new List<LanguageText>();
            foreach (KeyValuePair<string,string> entry in mapLanguageText)
            {
                int id = 0;
                if (_mapIds.TryGetValue(entry.Key, out id))
                {
                    texts.Add(new LanguageText{ Key = textKey, LanguageId = id, Text = entry.Value});
                }
            }
            if (texts.Count > 0)
                LibraryManagerDA.AddTexts(texts);
        }

        /// <summary>
        /// Excluded codes are turned into ids before the copy. A code with no id adds nothing to
        /// the excluded list, so that language is still copied.
        /// </summary>
        public void CopyAllLanguageTextToKeyInDB(Guid keySource,Guid keyTarget, IList<string> excludeList)
        {
            List<int> exludedIdList = new List<int>();
            foreach(string language in excludeList)
            {
                int id = -1;
                if(_mapIds.TryGetValue(language,out id))
                {
                    exludedIdList.Add(id);
                }
            }
            LibraryManagerDA.CopyAllLanguageTextToKeyInDB(keySource, keyTarget, exludedIdList);
        }

        /// <summary>
        /// Writes every text in mapText under every mapped language that is not excluded, with the
        /// same text in each language. Example: 3 mapped languages, 1 of them excluded, and 4 texts
        /// give 8 rows in one batch.
        /// </summary>
        public void ImportAllLanguageText(Dictionary<Guid, string> mapText, IList<string> excludedLanguages)
        {
            IList<LanguageText> texts = new List<LanguageText>();
            foreach (KeyValuePair<string, int> mapper in _mapIds)
            {
                if (!excludedLanguages.Contains(mapper.Key))
                {
                    foreach (KeyValuePair<Guid, string> entry in mapText)
                    {
                        texts.Add(new LanguageText { Key = entry.Key, LanguageId = mapper.Value, Text = entry.Value });
                    }
                }
            }
            if (texts.Count > 0)
                LibraryManagerDA.AddTexts(texts);
        }



         /// <summary>
         /// Adds one text row if languageCode maps to an id. Otherwise it does nothing and raises
         /// no error.
         /// </summary>
         public void AddLanguageText(Guid Key, string languageCode, string text)
        {
            int id = 0;
            if (_mapIds.TryGetValue(languageCode, out id))
            {
                 LibraryManagerDA.AddLanguageText(Key, id, text);
            }

        }
                    
        /// <summary>
        /// Like AddLanguageText, it changes nothing when the language code is unknown.
        /// </summary>
        public void UpdateLanguageText(Guid Key, string languageCode, string text)
        {
            int id = 0;
            if (_mapIds.TryGetValue(languageCode, out id))
            {
                LibraryManagerDA.UpdateLanguageText(Key, id, text);
            }
        }
        public void SaveAllTextToDB()
        {
        }

    }
}
