using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Linq;
using EVRIVIK.Utilities;
using EVRIVIK.Library.Model;

namespace EVRIVIK.Library.Model
{
    /// <summary>
    /// Operations that combine text keys and language texts across several data-access classes.
    /// </summary>
    public class LanguageDependentOperationsDA
    {
        /// <summary>
        /// Takes in a "Language Dependent Text" and inserts it into the database.
        /// </summary>
        /// <param name="textInput">AddLanguageDependentText object</param>
        /// <returns>A "LanguageText" object, but with the new Key, even though a new key wasn't specified.</returns>
        public static LanguageText AddLanguageDependentText(LanguageTextInput textInput)
        {
            LanguageText langText = new LanguageText();
            try
            {
                // Both lookups run before anything is written, so an unknown type throws before a
                // key is created. An unknown language still leads to an insert with the id
                // GetLanguageIdentifier returns.
                int languageId = StandardKnownLanguagesDA.GetLanguageIdentifier(textInput.LanguageCode);
                int key_type = LanguageTextTypesDA.GetTypeId(textInput.LanguageTextType);
                LanguageTextKey textKey = new LanguageTextKey() { Key = Guid.NewGuid(), LanguageTextTypeId = key_type };
                // The key row must exist before the text that refers to it is inserted.
                LanguageTextKeysDA.AddLanguageTextKey(textKey);

                langText.Key = textKey.Key;
                langText.LanguageId = languageId;
                langText.Text = textInput.Text;
                // LanguageTextsDA.AddLanguageText logs errors and returns null, so a failed text
                // insert still returns langText, and the key stays in the database without a text.
                LanguageTextsDA.AddLanguageText(langText);
            }
            catch (Exception ex)
            {
                throw;
            }

            return langText;
        }

        /// <summary>
        /// Takes in a list of TextInput input and inserts it into the relevant keys langauge striong DB
        /// </summary>
        /// <param name="textInputs"></param>
        /// <returns></returns>
        public static IList<LanguageText> AddTexts(IList<LanguageTextInput> textInputs)
        {
            try
            {
                // Language ids are cached per language code for this call only, so each distinct
                // code costs one lookup. The dictionary compares codes by case.
                IDictionary<string, int> cachedLanguageIds = new Dictionary<string, int>();
                IList<Model.LanguageTextKey> keys = new List<LanguageTextKey>();
                IList<Model.LanguageText> output = new List<Model.LanguageText>();
                foreach (LanguageTextInput input in textInputs)
                {
                    int languageId = -1;
                    if (!cachedLanguageIds.TryGetValue(input.LanguageCode, out languageId))
                    {
                        languageId = StandardKnownLanguagesDA.GetLanguageIdentifier(input.LanguageCode);
                        cachedLanguageIds.Add(input.LanguageCode, languageId);
                    }

                    // Each input must carry a TextKey. Inputs that share the same key object add
                    // it to the list twice, and it is then inserted twice.
                    keys.Add(input.TextKey);
                    output.Add(new LanguageText() { Key = input.TextKey.Key, LanguageId = languageId, Text = input.Text });
                }

                // All keys are inserted before any text. A key insert failure is rethrown, but a
                // failure in the text inserts is only logged.
                LanguageTextKeysDA.AddTextKeys(keys);
                LanguageTextsDA.AddTexts(output);

                return output;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes a LanguageText object and updates it in the database. If it does not yet exist in the database, will instead add it.
        /// The match in the database is made based on key and language, and not type.
        /// Throws exceptions if anything goes wrong.
        /// </summary>
        /// <param name="textInput"></param>
        public static void UpdateLanguageText(Model.LanguageText textInput)
        {
            try
            {
                // UpdateText returns -1 on error, so only an update that ran and matched nothing,
                // returning exactly 0, leads to an insert.
                int resultValue = LanguageTextsDA.UpdateText(textInput);
                if (resultValue == 0)
                {
                    LanguageTextsDA.AddLanguageText(textInput);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes a Key Guid, a LanguageId, and a string text, and updates it in the database. If it does not yet exist in the database, will instead add it.
        /// The match in the database is made based on key and language.
        /// Errors are written to the error log.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="languageId"></param>
        /// <param name="text"></param>
        public static void UpdateLanguageText(Guid key, int languageId, string text)
        {
            try
            {
                // Same update-or-insert rule as the overload above, but here exceptions are logged
                // instead of thrown.
                int resultValue = LanguageTextsDA.UpdateText(new LanguageText() { Key = key, LanguageId = languageId, Text = text });
                if (resultValue == 0)
                {
                    LanguageTextsDA.AddLanguageText(new LanguageText() { Key = key, LanguageId = languageId, Text = text });
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Takes a Key Guid, a LanguageId, and a string text, and Adds it in the database (assumes that the key_string relation does not exist in DB).        
        /// Errors are ignored.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="languageId"></param>
        /// <param name="text"></param>
        public static void AddLanguageText(Guid key, int languageId, string text)
        {
            try
            {
                LanguageText lanText = new LanguageText() { Key = key, LanguageId = languageId, Text = text };
                LanguageTextsDA.AddLanguageText(lanText);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Copies texts from all languages (minus those specified in the excluded list) from keySource into keyTarget.
        /// </summary>
        /// <param name="keySource">Key to use as source</param>
        /// <param name="keyTarget">Key to use as target</param>
        /// <param name="excludedLanguages">List of language ids of languages to exclude in the copy operation</param>
        public static void CopyAllLanguageTextToKeyInDB(Guid keySource, Guid keyTarget, IList<int> excludedLanguages)
        {
            // The texts read from keySource are changed in place to point at keyTarget before they
            // are inserted. The source rows themselves are untouched.
            IList<LanguageText> texts = LanguageTextsDA.GetAllTextForKey(keySource);
            foreach (var lanText in texts)
            {
                lanText.Key = keyTarget;
            }
            
            // excludedLanguages must not be null. The filter is applied lazily while
            // LibraryManagerDA.AddTexts enumerates the texts.
            LibraryManagerDA.AddTexts(texts.Where(langText => !excludedLanguages.Contains(langText.LanguageId)));
        }

        /// <summary>
        /// The spreadsheet import writes names and descriptions into the rows' own columns. This
        /// gives each such text a key row and a text in the library's selected language under the
        /// row's key, for every key of the table that has no key row yet. columnsAndKeys lists
        /// pairs of text column and key column. Errors are logged.
        /// </summary>
        internal static void AddImportedTexts(string table, params string[] columnsAndKeys)
        {
            LibraryMetaData libdata = LibraryManagerDA.GetLibraryinfo();
            int typeId = LanguageTextTypesDA.GetLanguageTextTypeId("Description");
            SqlCeConnection conn = LibraryManagerDA.SqlConnectionOpen();
            try
            {
                for (int i = 0; i + 1 < columnsAndKeys.Length; i += 2)
                {
                    string rows = string.Format(CultureInfo.InvariantCulture, " FROM [{0}] WHERE [{1}] <> '' AND [{2}] NOT IN (SELECT [Key] FROM LanguageTextKeys)", table, columnsAndKeys[i], columnsAndKeys[i + 1]);
                    SqlCeCommand texts = new SqlCeCommand("INSERT INTO LanguageTexts ([Key], ISOLanguage_Id, [Text]) SELECT [" + columnsAndKeys[i + 1] + "], @ISOLanguage_Id, [" + columnsAndKeys[i] + "]" + rows, conn);
                    texts.Parameters.AddWithValue("@ISOLanguage_Id", libdata.SelectedLanguage_Id);
                    texts.ExecuteNonQuery();
                    SqlCeCommand keys = new SqlCeCommand("INSERT INTO LanguageTextKeys ([Key], LanguageTextType_Id) SELECT [" + columnsAndKeys[i + 1] + "], @LanguageTextType_Id" + rows, conn);
                    keys.Parameters.AddWithValue("@LanguageTextType_Id", typeId);
                    keys.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        public static IDictionary<string, int> GetLanguageIdsforLanguageCode(IList<string> lstLanguageCode)
        {
            IDictionary<string, int> lstlanguagedetails = new Dictionary<string, int>();
            foreach (var languageCode in lstLanguageCode)
            {
                int languageId = StandardKnownLanguagesDA.GetLanguageIdentifier(languageCode);
                // A language code that appears twice in the list makes Dictionary.Add throw
                // ArgumentException.
                lstlanguagedetails.Add(languageCode, languageId);
            }

            return lstlanguagedetails;
        }
    }
}
