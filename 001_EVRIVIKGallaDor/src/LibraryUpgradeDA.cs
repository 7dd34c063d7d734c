/*
 * Reads and updates library metadata and manages language-dependent texts during a database
 * upgrade. Library rows come from the VDMA66413 table and the GetLibraryDetails query;
 * UpdateLibrary writes back their text keys and selected language, and AddSupportedLanguage links
 * a language to a library. AddLanguageDependentText resolves the language id and text type id,
 * inserts a new Guid key row, then inserts the text under that key; DeleteLanguageKey removes
 * both. GetTypeId caches the last resolved type in the typeid and typeName fields, shared across
 * calls on one instance. All commands use the DBConnection's shared, already opened connection.
 */
namespace EVRIVIK.GallaDor
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlServerCe;
    using EVRIVIK.Library.Model;
    using EVRIVIK.LibraryManager;
    using EVRIVIK.Utilities;

    /// <summary>
    /// Library class to use for migration.
    /// </summary>
    internal class LibraryUpgradeDA
    {
        /// <summary>
        /// DbConnection object.
        /// </summary>
        private DBConnection _dbConnection;

        /// <summary>
        /// Holds the id.
        /// </summary>
        private int typeid = -1;

        /// <summary>
        /// Holds the type name that the id belongs to.
        /// </summary>
        private string typeName;

        /// <summary>
        /// Initializes a new instance of the <see cref="LibraryUpgradeDA" /> class.
        /// </summary>
        /// <param name="conn">Database connection.</param>
        public LibraryUpgradeDA(DBConnection conn)
        {
            // Only the wrapper is stored; its Connection is read as each command is created.
            this._dbConnection = conn;
        }

        #region Functions
        /// <summary>
        /// Get fsdt 10.
        /// </summary>
        /// <param name="Id">id of the device</param>
        /// <returns>Library meta data class.</returns>
        internal LibraryMetaData GetFSDT10LibraryById(int Id = 1)
        {
            try
            {
                // Selects every row of VDMA66413; the loop below keeps only the first one it
                // reads.
                SqlCeCommand command = new SqlCeCommand("SELECT * FROM VDMA66413", this._dbConnection.Connection);
                SqlCeResultSet reader = command.ExecuteResultSet(ResultSetOptions.Scrollable);
                // Null is returned when the table is empty.
                LibraryMetaData libdata = null;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                          libdata = new LibraryMetaData();


                          libdata.LibraryName = reader["LibraryName"].ToString();
                          libdata.Author = reader["Author"].ToString();
                          libdata.ApprovedStatus = reader["ApprovedStatus"].ToString();
                          // Locked and the date columns are cast directly and throw
                          // InvalidCastException on NULL; text columns use ToString and turn NULL
                          // into an empty string.
                          libdata.Locked = (bool)reader["Locked"];
                          libdata.CreatedDate = (DateTime)reader["CreatedDate"];
                          libdata.ModifiedDate = (DateTime)reader["ModifiedDate"];
                          libdata.URLink = reader["URLink"].ToString();
                          libdata.Description = reader["Description"].ToString();

                          // DisplayName is set from LibraryName, not read from a column of its
                          // own.
                          libdata.DisplayName = libdata.LibraryName;

                          libdata.LibraryVersion = reader["Version"].ToString();
                          libdata.CRC = reader["CRC32"].ToString();

                          libdata.LibraryID = (int)reader["Id"];
                          // break stops after the first row, so with several rows only the first
                          // one read is returned.
                          break;
                    }
                }

                reader.Dispose();
                command.Dispose();

                return libdata;
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                // throw; rethrows after logging and keeps the original stack trace; every method
                // here except AddLanguageDependentText follows this log-and-rethrow pattern.
                throw;
            }
        }

        /// <summary>
        /// Get Library data from database.
        /// </summary>
        /// <returns>List of library meta data.</returns>
        internal List<LibraryMetaData> GetLibraryData()
        {
            try
            {
                SqlCeCommand command = new SqlCeCommand(SQLQueries.GetLibraryDetails, this._dbConnection.Connection);
                SqlCeResultSet reader = command.ExecuteResultSet(ResultSetOptions.Scrollable);
                LibraryMetaData libdata = null;
                // Unlike the other readers, an empty result returns an empty list, not null.
                List<LibraryMetaData> libList = new List<LibraryMetaData>();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        libdata = new LibraryMetaData();


                        libdata.LibraryName = reader["LibraryName"].ToString();
                        libdata.Author = reader["Author"].ToString();
                        libdata.ApprovedStatus = reader["ApprovedStatus"].ToString();
                        libdata.Locked = (bool)reader["Locked"];
                        libdata.CreatedDate = (DateTime)reader["CreatedDate"];
                        libdata.ModifiedDate = (DateTime)reader["ModifiedDate"];
                        libdata.URLink = reader["URLink"].ToString();
                        libdata.Description = reader["Description"].ToString();

                        libdata.DisplayName = libdata.LibraryName;

                        libdata.LibraryVersion = reader["Version"].ToString();
                        libdata.CRC = reader["CRC32"].ToString();
                       
                        // This query also carries the text keys and language ids that
                        // GetFSDT10LibraryById does not read, so these objects hold what
                        // UpdateLibrary writes back.
                        libdata.Description_Key = (Guid)reader["Description_Key"];
                        libdata.URL_Key = (Guid)reader["URL_Key"];
                        // DefaultLanguage_Id and SelectedLanguage_Id are cast to int and throw on
                        // NULL.
                        libdata.DefaultLanguageId = (int)reader["DefaultLanguage_Id"];
                        libdata.SelectedLanguage_Id = (int)reader["SelectedLanguage_Id"];

                        libdata.LibraryID = (int)reader["Id"];

                        // A new LibraryMetaData is created per row, so list entries share no
                        // state.
                        libList.Add(libdata);
                    }
                }

                reader.Dispose();
                command.Dispose();

                return libList;
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                throw;
            }
        }

        /// <summary>
        /// Updates library details to database.
        /// </summary>
        /// <param name="lib">The library information that to be updated.</param>
        /// <returns>None.</returns>
        internal void UpdateLibrary(LibraryMetaData lib)
        {
            try
            {
                // Two separate statements run in order: the text keys first, then the selected
                // language, both matched on LibraryID. If the second throws, the first has already
                // been applied.
                SqlCeCommand cmd = new SqlCeCommand(SQLQueries.UpdateLibraryKeys, this._dbConnection.Connection);

                cmd.Parameters.AddWithValue("@Id", lib.LibraryID);
                cmd.Parameters.AddWithValue("@Description_Key", lib.Description_Key);
                cmd.Parameters.AddWithValue("@URL_Key", lib.URL_Key);

                cmd.ExecuteNonQuery();

                cmd.Dispose();

                // The same @Id value is bound again because each command carries its own parameter
                // collection.
                SqlCeCommand lang = new SqlCeCommand(SQLQueries.UpdateSelectedLanguage, this._dbConnection.Connection);

                lang.Parameters.AddWithValue("@Id", lib.LibraryID);
                lang.Parameters.AddWithValue("@SelectedLanguage_Id", lib.SelectedLanguage_Id);

                lang.ExecuteNonQuery();

                lang.Dispose();
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                throw;
            }
        }

        /// <summary>
        /// Get language identifier.
        /// </summary>
        /// <param name="languageCode">language code to look up.</param>
        /// <returns>language id.</returns>
        internal int GetLanguageIdentifier(string languageCode)
        {
            try
            {
                // -1 is returned when no language matches the code.
                int languageId = -1;

                SqlCeCommand cmd = new SqlCeCommand(SQLQueries.GetLanguageIdentifier, this._dbConnection.Connection);

                cmd.Parameters.AddWithValue("@Languagecode", languageCode);

                SqlCeResultSet reader = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        languageId = (int)reader["Id"];
                        // Only the first matching row is used.
                        break;
                    }
                }

                reader.Dispose();
                cmd.Dispose();

                return languageId;
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                throw;
            }
        }

        /// <summary>
        /// Add supported languages.
        /// </summary>
        /// <param name="isoLanguageId">language identifier.</param>
        /// <param name="libraryId">Document id.</param>
        /// <returns>None.</returns>
        internal void AddSupportedLanguage(int isoLanguageId, int libraryId)
        {
            try
            {
                // Adds one row linking isoLanguageId to libraryId; each call inserts again, and
                // nothing here checks for an existing pair.
                SqlCeCommand cmd = new SqlCeCommand(SQLQueries.InsertSupportedLanguages, this._dbConnection.Connection);

                cmd.Parameters.AddWithValue("@ISOLanguage_Id", isoLanguageId);
                cmd.Parameters.AddWithValue("@VDMA66413_Id", libraryId);
                cmd.ExecuteNonQuery();

                cmd.Dispose();
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                throw;
            }
        }

        /// <summary>
        /// Add a new text for specified language.
        /// </summary>
        /// <param name="textInput">Input</param>
        /// <returns>LanguageText. A new text key is created for every call.</returns>
        public LanguageText AddLanguageDependentText(LanguageTextInput textInput)
        {
            // Created before the try so the filled object can be returned after it.
            LanguageText text = new LanguageText();

            try
            {
                // Get available language id.
                int languageId = this.GetLanguageIdentifier(textInput.LanguageCode);

                // Get Type table id.
                int languageTextTypeId = GetTypeId(textInput.LanguageTextType);

                // Crerate a unique text key.
                LanguageTextKey textKey = new LanguageTextKey();
                // A fresh Guid per call means two calls with identical input produce two separate
                // keys and text rows.
                textKey.Key = Guid.NewGuid();
                textKey.LanguageTextTypeId = languageTextTypeId;

                // Add text key to the LanguageText table.
                this.AddLanguageTextKey(textKey);

                // Add the dependent text.
                text.Key = textKey.Key;
                // A language code with no match arrives here as -1 from GetLanguageIdentifier and
                // is stored as given.
                text.LanguageId = languageId;
                text.Text = textInput.Text;

                // The key row was inserted first and the text row now uses the same Guid;
                // DeleteLanguageKey removes them in reverse order. If this insert fails, the key
                // row stays in place.
                this.AddLanguageText(text);
            }
            catch (Exception)
            {
                // The helpers already logged the error; this only rethrows it unchanged.
                throw;
            }

            return text;
        }

        /// <summary>
        /// Get the language text type.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <returns>int.</returns>
        internal int GetTypeId(string type)
        {
            try
            {
                // The last id resolved is returned again only when the same type is asked for.
                if (typeid != -1 && type == typeName)
                {
                    // For example, GetTypeId("A") queries once and stores its id; a second
                    // GetTypeId("A") returns it from the fields, while GetTypeId("B") queries
                    // again and replaces the cache.
                    return typeid;
                }

                // The empty check comes after the cache test, but a cached name is never empty, so
                // null or empty input always reaches this throw.
                if (string.IsNullOrEmpty(type))
                {
                    throw new Exception("type is empty");
                }

                int id = -1;

                SqlCeCommand cmd = new SqlCeCommand(SQLQueries.GetLanguageTextTypeId, this._dbConnection.Connection);

                cmd.Parameters.AddWithValue("@Type", type);

                SqlCeResultSet reader = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // No break here: with several matching rows the last one read wins.
                        id = (int)reader["Id"];
                    }
                }

                // The result is cached even when it is -1, but -1 fails the cache test above, so
                // an unknown type is queried again on every call.
                typeid = id;
                typeName = type;

                reader.Dispose();
                cmd.Dispose();
                return id;
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                throw;
            }
        }

        /// <summary>
        /// Add language text key.
        /// </summary>
        /// <param name="textKey">text key.</param>
        /// <returns>guid.</returns>
        internal Guid AddLanguageTextKey(LanguageTextKey textKey)
        {
            try
            {
                SqlCeCommand cmd = new SqlCeCommand(SQLQueries.InsertLanguageTextKey, this._dbConnection.Connection);
                // Only the key and its text type are stored here; the text itself goes in through
                // AddLanguageText.
                cmd.Parameters.AddWithValue("@Key", textKey.Key);
                cmd.Parameters.AddWithValue("@LanguageTextType_Id", textKey.LanguageTextTypeId);
                cmd.ExecuteNonQuery();

                cmd.Dispose();

                // Returns the caller's Guid unchanged, not a value generated by the database.
                return textKey.Key;
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                throw;
            }
        }

        /// <summary>
        /// Add language text.
        /// </summary>
        /// <param name="text">language text.</param>
        /// <returns>language text.</returns>
        internal LanguageText AddLanguageText(LanguageText text)
        {
            try
            {
                SqlCeCommand cmd = new SqlCeCommand(SQLQueries.InsertLanguageTexts, this._dbConnection.Connection);

                cmd.Parameters.AddWithValue("@Key", text.Key);
                cmd.Parameters.AddWithValue("@ISOLanguage_Id", text.LanguageId);
                // Null or empty text is stored as an empty string, never as NULL.
                cmd.Parameters.AddWithValue("@Text", string.IsNullOrEmpty(text.Text) ? string.Empty : text.Text);

                cmd.ExecuteNonQuery();

                cmd.Dispose();

                // The same object passed in is returned; nothing is read back from the database.
                return text;
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                throw;
            }
        }

        /// <summary>
        /// Delete language key.
        /// </summary>
        /// <param name="key">language key that to be deleted.</param>
        /// <returns>None.</returns>
        internal void DeleteLanguageKey(Guid key)
        {
            try
            {
                // Texts under the key are deleted before the key row itself, the reverse of the
                // insert order in AddLanguageDependentText.
                SqlCeCommand cmd = new SqlCeCommand(SQLQueries.DeleteLanguageText, this._dbConnection.Connection);
                cmd.Parameters.AddWithValue("@Key", key);
                cmd.ExecuteNonQuery();
                cmd.Dispose();

                // Each statement runs on its own; if this second delete fails, the texts are
                // already gone.
                SqlCeCommand cmd1 = new SqlCeCommand(SQLQueries.DeleteLanguageTextKey, this._dbConnection.Connection);
                cmd1.Parameters.AddWithValue("@Key", key);
                cmd1.ExecuteNonQuery();
                cmd1.Dispose();
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                throw;
            }
        }
        #endregion
    }
}
