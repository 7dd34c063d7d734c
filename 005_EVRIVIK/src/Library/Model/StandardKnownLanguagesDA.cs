using System;
using System.Data.SqlServerCe;
using EVRIVIK.LibraryManager;
using EVRIVIK.Utilities;

namespace EVRIVIK.Library.Model
{
    /// <summary>
    /// Data Access layer for TableStandardKnownLanguages
    /// </summary>
    internal class StandardKnownLanguagesDA
    {
        #region Public Methods

        /// <summary>
        /// This method will be called first time the database is created. It inserts the standard language codes in the table.
        /// </summary>
        public static void FillTableWithDefaultValues()
        {
            // Runs the insert script through ExecuteScript, which logs and swallows any failure,
            // so a failed fill is never reported to the caller.
            ExecuteScript(SQLQueries.InsertStandardLanguageCodes);
        }

        /// <summary>
        /// Returns the internal identifier of a language based on its language code.
        /// </summary>
        /// <param name="languageCode">Language code whose identifier needs to be retrieved.</param>
        /// <returns>On success, identifier of a language in the library; otherwise -1</returns>
        internal static int GetLanguageIdentifier(string languageCode)
        {
            SqlCeConnection conn = null;
            try
            {
                // A null or empty code is rejected before any connection is opened; the exception
                // is logged by the catch below and rethrown to the caller.
                if (string.IsNullOrEmpty(languageCode))
                {
                    throw new Exception("Language code is empty");
                }
                int languageId = -1;
                conn = LibraryManagerDA.SqlConnectionOpen(null);

                SqlCeCommand comm = new SqlCeCommand(SQLQueries.GetLanguageIdentifier, conn);
                comm.Parameters.AddWithValue("@Languagecode", languageCode);
                SqlCeResultSet rs = comm.ExecuteResultSet(ResultSetOptions.Scrollable);
                // Only the first matching row is read; if no row matches, -1 is returned.
                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        languageId = (int)rs["Id"];
                        break;
                    }
                }
                // The connection is also closed in finally, so it is closed on both the success
                // and the error path.
                conn.Close();
                return languageId;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                throw;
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
        /// Uses a connection owned by the caller and never closes it, so it can run on a connection
        /// already in use. Unlike the overload above, it keeps reading to the end, so the last
        /// matching row's Id is returned.
        /// </summary>
        internal static int GetLanguageIdentifier(string languageCode, SqlCeConnection conn)
        {
            try
            {
                if (string.IsNullOrEmpty(languageCode))
                {
                    throw new Exception("Language code is empty");
                }
                int languageId = -1;
                SqlCeCommand comm = new SqlCeCommand(SQLQueries.GetLanguageIdentifier, conn);
                comm.Parameters.AddWithValue("@Languagecode", languageCode);
                SqlCeResultSet rs = comm.ExecuteResultSet(ResultSetOptions.Scrollable);
                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        languageId = (int)rs["Id"];
                    }
                }
                return languageId;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Gets the language code with the help of language identifier
        /// </summary>
        /// <param name="languageId">Id of the language whose code needs to be retrieved</param>
        /// <param name="libname">Name of the library from where the code needs to be retrieved</param>
        /// <param name="bAbsolutePath">Indicates whether the library is in production, or being trial..</param>
        /// <returns>The language code corresponding to the identifier paased in the function.</returns>
        internal static string GetLanguageCode(int languageId, string libname = null, bool bAbsolutePath = false)
        {
            SqlCeConnection conn = null;
            try
            {
                string languagecode = string.Empty;
                // The non-short-circuit & evaluates both operands, which is harmless here because
                // neither has side effects. A direct file path is used only when both a name and
                // bAbsolutePath are given.
                if (libname != null & bAbsolutePath)
                {
                    // Builds a connection string with the path in single quotes, for example Data
                    // Source='C:\lib.sdf';Persist Security Info=False; so a path containing spaces
                    // stays one value.
                    conn = new SqlCeConnection(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "{0}'{1}'{2}", "Data Source=", libname, ";Persist Security Info=False;"));
                    conn.Open();
                }
                else if (libname != null)
                    conn = LibraryManagerDA.SqlConnectionOpen(libname);
                else
                    conn = LibraryManagerDA.SqlConnectionOpen(null);

                SqlCeCommand comm = new SqlCeCommand(SQLQueries.GetLanguageCode, conn);
                comm.Parameters.AddWithValue("@Id", languageId);
                SqlCeResultSet rs = comm.ExecuteResultSet(ResultSetOptions.Scrollable);
                // If no row matches, an empty string is returned; otherwise the last matching
                // row's code wins.
                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        languagecode = rs["Languagecode"].ToString();
                    }
                }
                conn.Close();
                return languagecode;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                throw;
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
        /// Executes SQL lines sequentially
        /// </summary>
        /// <param name="script">List of all SQL statement to be executed</param>
        private static void ExecuteScript(string script)
        {
            // The connection is opened before try, so a failure to open propagates without being
            // logged here.
            SqlCeConnection conn = LibraryManagerDA.SqlConnectionOpen(null);
            try
            {
                SqlCeCommand command = new SqlCeCommand();
                // The script is split on the ;ENDOFLINE marker because each SqlCeCommand runs a
                // single statement. Empty pieces, such as the text after a trailing marker, are
                // skipped.
                foreach (string s in System.Text.RegularExpressions.Regex.Split(script, ";ENDOFLINE"))
                {
                    if (!string.IsNullOrEmpty(s))
                    {
                        command.CommandText = s;
                        command.Connection = conn;
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so statements before the failing one stay
                // applied and later ones are not run.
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

        #endregion Public Methods
    }
}
