/*
 * Reads and writes rows of the supported-languages table through SQL Server Compact commands. Each
 * method opens its own default connection with LibraryManagerDA.SqlConnectionOpen(null) and closes
 * it before returning. The two write methods log and swallow any failure from the command, so
 * callers get no signal that an insert or update failed. The read method returns an empty list
 * when the query yields no rows and null when an error occurs. No state is shared between calls,
 * and the SQL text comes from SQLQueries.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using EVRIVIK.LibraryManager;
using EVRIVIK.Utilities;

namespace EVRIVIK.Library.Model
{
    internal class SupportedLanguagesDA
    {
        #region Internal Methods

        /// <summary>
        /// Adds language supported for a library identifier. This will be stored in tableSupportedLanguages
        /// </summary>
        /// <param name="isoLanguageId">ISO identifier for a language</param>
        /// <param name="libraryId">Library identifier for which this particular language is supported.</param>
        internal static void AddSupportedLanguage(int isoLanguageId, int libraryId)
        {
            // The connection is opened before the try, so a failure to open reaches the caller
            // unlogged, unlike failures of the insert.
            SqlCeConnection conn = LibraryManagerDA.SqlConnectionOpen(null);
            try
            {
                SqlCeCommand sqlCe40Command = new SqlCeCommand(SQLQueries.InsertSupportedLanguages, conn);
                // Binds the language and library ids by name to the parameters of the insert text
                // in SQLQueries.
                sqlCe40Command.Parameters.AddWithValue("@ISOLanguage_Id", isoLanguageId);
                sqlCe40Command.Parameters.AddWithValue("@VDMA66413_Id", libraryId);
                sqlCe40Command.ExecuteNonQuery();

                conn.Close();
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

        internal static void UpdateLibraryID(int libraryId)
        {
            SqlCeConnection conn = LibraryManagerDA.SqlConnectionOpen(null);
            try
            {
                SqlCeCommand sqlCe40Command = new SqlCeCommand(SQLQueries.UpdateLibraryIDSupportedLanguages, conn);
                // Only the library id is bound; which rows the update touches is defined by the
                // query text.
                sqlCe40Command.Parameters.AddWithValue("@VDMA66413_Id", libraryId);
                sqlCe40Command.ExecuteNonQuery();

                conn.Close();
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

        /// <summary>
        /// Gets a list of language identifiers which are supported for a provided library identifier
        /// </summary>
        /// <param name="libraryId">Library identifier to know its supported languages</param>
        /// <returns>On success, lits of language identifier (ISOLanguage_Id); Otherwise, null</returns>
        internal static IList<int> GetAllSupportedLanguages(int libraryId)
        {
            SqlCeConnection conn = null;
            try
            {
                conn = LibraryManagerDA.SqlConnectionOpen(null);

                SqlCeCommand command = new SqlCeCommand(SQLQueries.GetAllSupportedLanguages, conn);
                SqlCeResultSet rs = command.ExecuteResultSet(ResultSetOptions.Scrollable);
                // The list is created before reading, so a query with no rows yields an empty list
                // rather than null.
                IList<int> languageIds = new List<int>();
                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        // The cast expects the column to hold a non-null int; any other value
                        // throws and lands in the catch, which returns null.
                        int langId = (int)rs["ISOLanguage_Id"];
                        languageIds.Add(langId);
                    }
                }
                conn.Close();
                return languageIds;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                if (conn != null)
                {
                    conn.Close();
                }
                // Null marks failure here, unlike the empty list returned when the query finds no
                // rows.
                return null;
            }
        }

        #endregion Internal Methods
    }
}
