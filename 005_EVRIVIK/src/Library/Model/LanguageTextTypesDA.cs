/*
 * Turns text type names into database ids and seeds the type table with defaults. GetTypeId
 * queries the database each time, while GetLanguageTextTypeId serves repeat names from a static
 * dictionary. FillTableWithDefaultValues runs a multi-statement script from SQLQueries, split into
 * separate commands on a marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlServerCe;
using System.Text.RegularExpressions;
using EVRIVIK.Utilities;
using EVRIVIK.LibraryManager;

namespace EVRIVIK.Library.Model
{
    internal class LanguageTextTypesDA
    {
        public static void FillTableWithDefaultValues()
        {
            ExecuteScript(EVRIVIK.LibraryManager.SQLQueries.InsertTypesIntoLanguageTextType);
        }

        /// <summary>
        /// Gets the Id of a type from the database.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        internal static int GetTypeId(string type)
        {
            SqlCeConnection lconn = null;
            try
            {
                // The exception is caught below, logged and rethrown, so callers see it.
                if (string.IsNullOrEmpty(type))
                {
                    throw new Exception("type is empty");
                }

                int typeId = -1;
                lconn = LibraryManagerDA.SqlConnectionOpen();
                SqlCeCommand scmd = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.GetLanguageTextTypeId, lconn);
                scmd.Parameters.AddWithValue("@Type", type);
                SqlCeResultSet rs = scmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                // Stays -1 when no row matches. If several rows match, the last one read wins.
                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        typeId = (int)rs["Id"];
                    }
                }
                lconn.Close();
                return typeId;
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
        /// Keyed by the exact type string for the life of the process. A -1 result is cached too,
        /// so a type missing at first lookup keeps returning -1 even after it is added.
        /// </summary>
        static IDictionary<string, int> Ids = new Dictionary<string, int>();
        internal static int GetLanguageTextTypeId(string type)
        {
            int typeId = -1;

            if (!Ids.TryGetValue(type, out typeId))
            {
                typeId = GetTypeId(type);
                Ids.Add(type, typeId);
            }

            return typeId;
        }

        private static void ExecuteScript(string script)
        {
            var conn = LibraryManagerDA.SqlConnectionOpen();
            try
            {
                SqlCeCommand command = new SqlCeCommand();
                // Regex.Split splits on the literal marker because it contains no regex
                // metacharacters. Empty pieces, such as the text after a trailing marker, are
                // skipped.
                string[] commands = Regex.Split(script, ";ENDOFLINE");
                foreach (string cmd in commands)
                {
                    if (!String.IsNullOrEmpty(cmd))
                    {

                        command.CommandText = cmd;
                        command.Connection = conn;
                        // The first failing statement stops the loop. Statements already run stay
                        // applied, and the error is only logged.
                        command.ExecuteNonQuery();
                    }
                }

            }
            catch (Exception ex)
            {
                EVRIVIK.Utilities.ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }
    }
}
