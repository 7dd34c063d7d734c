using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Data.SqlServerCe;
using EVRIVIK.Utilities;
using EVRIVIK.LibraryManager;

namespace EVRIVIK.Library.Model
{
    public class LanguageText
    {
        public Guid Key { get; set; }
        public int LanguageId { get; set; }
        public string Text { get; set; }
    }
    public class LanguageTextInput
    {
        public string LanguageTextType { get; set; }
        public string LanguageCode { get; set; }
        public string Text { get; set; }
        public LanguageTextKey TextKey { get; set; }
    }

    /// <summary>
    /// Reads and writes rows in the language text table, matched by key and ISO language id.
    /// </summary>
    internal class LanguageTextsDA
    {
        /// <summary>
        /// Takes a LanguageText object (where Key and LanguageId are required fields) and inserts it into the database.
        /// </summary>
        /// <param name="text">LanguageText object</param>
        /// <returns>null if fails, the same LanguageText object otherwise</returns>
        internal static LanguageText AddLanguageText(LanguageText text)
        {
            SqlCeConnection lconn = LibraryManagerDA.SqlConnectionOpen();
            try
            {
                SqlCeCommand scmd = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.InsertLanguageTexts, lconn);
                scmd.Parameters.AddWithValue("@Key", text.Key);
                scmd.Parameters.AddWithValue("@ISOLanguage_Id", text.LanguageId);
                // Null text is stored as an empty string.
                scmd.Parameters.AddWithValue("@Text", (String.IsNullOrEmpty(text.Text)) ? string.Empty : text.Text);
                scmd.ExecuteNonQuery();
                lconn.Close();

                return text;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                // Errors are logged and turned into a null return, not thrown.
                return null;
            }
            finally
            {
                if (lconn != null)
                {
                    lconn.Close();
                }
            }
        }

        /// <summary>
        /// Goes through a list of LanguageText objects (where key and LanguageId are required for each object) and inserts them into the database.
        /// </summary>
        /// <param name="texts">List of LanguageText objects</param>
        internal static void AddTexts(IEnumerable<LanguageText> texts)
        {
            SqlCeConnection lconn = LibraryManagerDA.SqlConnectionOpen();
            try
            {
                SqlCeCommand scmd = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.InsertLanguageTexts, lconn);
                // The command and connection are shared across all texts. A failure stops the
                // loop, keeps the rows already inserted, and is only logged.
                foreach (var text in texts)
                {
                    scmd.Parameters.Clear();
                    scmd.Parameters.AddWithValue("@Key", text.Key);
                    scmd.Parameters.AddWithValue("@ISOLanguage_Id", text.LanguageId);
                    scmd.Parameters.AddWithValue("@Text", (String.IsNullOrEmpty(text.Text)) ? string.Empty : text.Text);
                    scmd.ExecuteNonQuery();
                }
                lconn.Close();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (lconn != null)
                {
                    lconn.Close();
                }
            }
        }

        /// <summary>
        /// Updates a database field matching the key and LanguageId of a passed in LanguageText object. Updates only the text field.
        /// </summary>
        /// <param name="text">LanguageText object</param>
        /// <returns>-1 if fails, or the number of rows effected.</returns>
        internal static int UpdateText(LanguageText text)
        {
            SqlCeConnection lconn = null;
            // -1 stays the result when the update throws, which lets callers tell an error apart
            // from 0 matched rows.
            int rowseffected = -1;
            try
            {
                lconn = LibraryManagerDA.SqlConnectionOpen();
                SqlCeCommand scmd = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.UpdateLanguageText, lconn);
                scmd.Parameters.AddWithValue("@Key", text.Key);
                scmd.Parameters.AddWithValue("@ISOLanguage_Id", text.LanguageId);
                scmd.Parameters.AddWithValue("@Text", (String.IsNullOrEmpty(text.Text)) ? string.Empty : text.Text);
                rowseffected = scmd.ExecuteNonQuery();
                
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (lconn != null)
                {
                    lconn.Close();
                }
            }
            return rowseffected;
        }

        /// <summary>
        /// Fetches the text corresponding to a certain language and key. The connection to the database will be closed afterwards.
        /// May throw exceptions.
        /// </summary>
        /// <param name="key">Key, required</param>
        /// <param name="languageId">LanguageId, required</param>
        /// <param name="libname">When not null, can specify which database to make the query from (i.e. from which library).</param>
        /// <param name="bAbsolutePath">If true, takes the libname.sdf as given. If false, will contact the Library database to fetch the path instead.</param>
        /// <returns></returns>
        internal static string GetText(Guid key, int languageId, string libname = null, bool bAbsolutePath = false)
        {
            SqlCeConnection lconn = null;
            try
            {
                if (libname != null && bAbsolutePath == true)
                {
                    // An absolute path is quoted and used directly as the Data Source, without
                    // looking it up in the library database.
                    string doMagic = String.Format(CultureInfo.InvariantCulture, @"{0}'{1}'{2}", @"Data Source=", libname, @";Persist Security Info=False;");
                    lconn = new SqlCeConnection(doMagic);
                    lconn.Open();
                }
                else if (libname != null)
                {
                    lconn = LibraryManagerDA.SqlConnectionOpen(libname);
                }
                else
                {
                    lconn = LibraryManagerDA.SqlConnectionOpen();
                }
                SqlCeCommand scmd = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.GetTextFromLanguageTextTable, lconn);
                scmd.Parameters.AddWithValue("@Key", key);
                scmd.Parameters.AddWithValue("@ISOLanguage_Id", languageId);
                SqlCeResultSet rs = scmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                string text = string.Empty;
                if (rs.HasRows)
                {
                    // If several rows match, the text of the last row read wins. With no match the
                    // result is an empty string.
                    while (rs.Read())
                    {
                        text = rs["Text"].ToString();
                    }
                }
                lconn.Close();
                return text;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                throw;
            }
            finally
            {
                if (lconn != null)
                {
                    lconn.Close();
                }
            }
        }

        /// <summary>
        /// Gets all texts for a certain key.
        /// </summary>
        /// <param name="key">Key to fetch the texts for</param>
        /// <returns>Returns a List of LanguageTexts objects</returns>
        internal static IList<LanguageText> GetAllTextForKey(Guid key)
        {
            SqlCeConnection lconn = null;
            try
            {
                lconn = LibraryManagerDA.SqlConnectionOpen();

                SqlCeCommand scmd = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.GetAllTextForKey, lconn);
                scmd.Parameters.AddWithValue("@Key", key);

                SqlCeResultSet rs = scmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                string text = string.Empty;
                int languageId = 0;
                IList<LanguageText> langTexts = new List<LanguageText>();

                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        text = rs["Text"].ToString();
                        languageId = (int)rs["ISOLanguage_Id"];
                        // Returns an empty list, never null, when the key has no texts.
                        langTexts.Add(new LanguageText() { Key = key, Text = text, LanguageId = languageId });
                    }
                }
                lconn.Close();
                return langTexts;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                throw;
            }
            finally
            {
                if (lconn != null)
                {
                    lconn.Close();
                }
            }
        }
    }
}
