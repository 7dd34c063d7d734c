/*
 * Reads and writes the stored product and database schema version information.
 * GetInternalProductInformation runs a query on a connection the caller supplies and maps the
 * first returned row into an InternalProductInformation. AddSchemaInformation opens its own
 * connection through LibraryManagerDA, inserts the two version values, logs and rethrows any
 * failure, and closes the connection in its finally block.
 */
namespace EVRIVIK.LibraryManager
{
    using EVRIVIK.Library.Model;
    using EVRIVIK.Utilities;
    using System.Data.SqlServerCe;

    /// <summary>
    /// Fetching Internal Product Information.
    /// </summary>
    internal class InternalProductInformationDA
    {
        /// <summary>
        /// Returns Internal Product Information.
        /// </summary>
        /// <param name="conn">Value of a Parameter</param>
        /// <returns>Internal Product Information</returns>
        internal static InternalProductInformation GetInternalProductInformation(SqlCeConnection conn)
        {
            SqlCeCommand command = new SqlCeCommand(SQLQueries.GetInternalProductInformation, conn);
            SqlCeResultSet devRS = command.ExecuteResultSet(ResultSetOptions.Scrollable);
            InternalProductInformation information = null;
            // When the query returns no rows, the method returns null, so callers must handle a
            // null result.
            if (devRS.HasRows)
            {
                while (devRS.Read())
                {
                    information = new InternalProductInformation();
                    information.ProductVersion = devRS["ProductVersion"].ToString();
                    information.DatabaseSchemaVersion = devRS["DatabaseSchemaVersion"].ToString();
                    // Only the first row is mapped; the break leaves the loop after it, so any
                    // further rows are ignored.
                    break;
                }
            }

            return information;
        }

        /// <summary>
        /// Adds the schema information
        /// </summary>
        /// <param name="information">Value of a Parameter</param>
        /// <returns>InternalProductInformation</returns>
        internal static InternalProductInformation AddSchemaInformation(InternalProductInformation information)
        {
            SqlCeConnection prodCon = LibraryManagerDA.SqlConnectionOpen(null);
            try
            {
                SqlCeCommand command = new SqlCeCommand(SQLQueries.InsertProductInformation, prodCon);
                // A null or empty version is stored as an empty string, so each parameter always
                // holds a string value.
                command.Parameters.AddWithValue("@ProductVersion", string.IsNullOrEmpty(information.ProductVersion) ? string.Empty : information.ProductVersion);
                command.Parameters.AddWithValue("@DatabaseSchemaVersion", string.IsNullOrEmpty(information.DatabaseSchemaVersion) ? string.Empty : information.DatabaseSchemaVersion);
                command.ExecuteNonQuery();
                prodCon.Close();
                return information;
            }
            catch (System.Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                // The bare throw passes the original exception and stack trace on to the caller
                // after it is logged.
                throw;
            }
            finally
            {
                // Close Context connection.
                if (prodCon != null)
                {
                    // This runs on success and on failure; closing an already closed connection
                    // has no effect.
                    prodCon.Close();
                }
            }
        }
    }
}
