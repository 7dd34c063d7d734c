/*
 * Reads all rows from SQLQueries.GetAllGroups into Subgroup objects and writes a Subgroup's name
 * key back during a database upgrade. Both commands run on the DBConnection's shared connection,
 * which must be open first. Errors are logged through ErrorLog and rethrown.
 */
namespace EVRIVIK.GallaDor
{
    using System;
    using System.Collections.ObjectModel;
    using System.Data.SqlServerCe;
    using EVRIVIK.Library.Model;
    using EVRIVIK.LibraryManager;
    using EVRIVIK.Utilities;

    /// <summary>
    /// Group class to use for migration.
    /// </summary>
    internal class GroupUpgradeDA
    {
        /// <summary>
        /// DbConnection object.
        /// </summary>
        private DBConnection _dbConnection;

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupUpgradeDA" /> class.
        /// </summary>
        /// <param name="conn">Database connection.</param>
        public GroupUpgradeDA(DBConnection conn)
        {
            // Only the wrapper is kept; its Connection property is read when each command is
            // built.
            this._dbConnection = conn;
        }

        #region Functions
        /// <summary>
        /// Get all Groups.
        /// </summary>
        /// <returns>Observable Collection of Group class.</returns>
        public ObservableCollection<Subgroup> GetAllGroups()
        {
            try
            {
                SqlCeCommand command = new SqlCeCommand(SQLQueries.GetAllGroups, this._dbConnection.Connection);
                SqlCeResultSet reader = command.ExecuteResultSet(ResultSetOptions.Scrollable);
                // Left null when no rows come back, so an empty result reaches the caller as null.
                ObservableCollection<Subgroup> groups = null;
                if (reader.HasRows)
                {
                    groups = new ObservableCollection<Subgroup>();
                    while (reader.Read())
                    {
                        Subgroup group = new Subgroup();
                        // Id, category id and key are cast directly and throw on NULL;
                        // SubgroupName uses ToString, which gives an empty string for NULL.
                        group.SubgroupId = (int)reader["SubgroupId"];
                        group.SubgroupName = reader["SubgroupName"].ToString();
                        group.CategoryId = (int)reader["CategoryId"];
                        group.SubgroupName_Key = (Guid)(reader["SubgroupName_Key"]);
                        groups.Add(group);
                    }
                }

                reader.Dispose();
                command.Dispose();

                return groups;
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                // throw; rethrows the same exception after logging, keeping its stack trace.
                throw;
            }
        }

        /// <summary>
        /// Update group keys.
        /// </summary>
        /// <param name="group">Group class object.</param>
        /// <returns>None.</returns>
        internal void UpdateGroupKeys(Subgroup group)
        {
            try
            {
                SqlCeCommand cmd = new SqlCeCommand(SQLQueries.UpdateGroupKeys, this._dbConnection.Connection);

                // The key is written to the row whose SubgroupId matches; parameter names must
                // match the placeholders in SQLQueries.UpdateGroupKeys.
                cmd.Parameters.AddWithValue("@SubgroupName_Key", group.SubgroupName_Key);

                cmd.Parameters.AddWithValue("@SubgroupId", group.SubgroupId);

                // If no row has that SubgroupId the statement updates nothing and no error is
                // raised.
                cmd.ExecuteNonQuery();

                cmd.Dispose();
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
