/*
 * Reads every manufacturer row into Manufacturer objects and writes a manufacturer's description
 * key back during a database upgrade. Both commands run on the DBConnection's shared connection,
 * which must already be open, and errors are logged through ErrorLog and rethrown.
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
    /// Manufacturer class to use for migration.
    /// </summary>
    internal class ManufacturerUpgradeDA
    {
        /// <summary>
        /// DbConnection object.
        /// </summary>
        private DBConnection _dbConnection;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManufacturerUpgradeDA" /> class.
        /// </summary>
        /// <param name="conn">Database connection.</param>
        public ManufacturerUpgradeDA(DBConnection conn)
        {
            // Only the wrapper is kept; its Connection is read each time a command is built.
            this._dbConnection = conn;
        }

        #region Functions
        /// <summary>
        /// Get all Manufacturers.
        /// </summary>
        /// <returns>Observable Collection of Manufacturer class.</returns>
        internal ObservableCollection<Manufacturer> GetAllLibManufacturers()
        {
            try
            {
                // Stays null if the query returns no rows; callers receive null, not an empty
                // collection.
                ObservableCollection<Manufacturer> manufacturers = null;
                SqlCeCommand command = new SqlCeCommand(SQLQueries.GetAllManufacturers, this._dbConnection.Connection);
                SqlCeResultSet reader = command.ExecuteResultSet(ResultSetOptions.Scrollable);
                if (reader.HasRows)
                {
                    manufacturers = new ObservableCollection<Manufacturer>();
                    while (reader.Read())
                    {
                        Manufacturer manufacturer = new Manufacturer();
                        // Column names differ from property names: ManufatureId feeds
                        // ManufaturerId, ManufactureName feeds ManufacturerName and URL feeds
                        // URLink.
                        manufacturer.ManufaturerId = (int)reader["ManufatureId"];
                        manufacturer.ManufacturerName = reader["ManufactureName"].ToString();
                        manufacturer.Version = reader["Version"].ToString();
                        manufacturer.Description = reader["Description"].ToString();
                        // Id and key are cast directly and throw InvalidCastException on NULL;
                        // text columns use ToString, so NULL becomes an empty string.
                        manufacturer.Description_Key = (Guid)reader["Description_Key"];
                        manufacturer.IconFileName = reader["IconFileName"].ToString();
                        manufacturer.URLink = reader["URL"].ToString();
                        // LibId is read as text through ToString, whatever its column type.
                        manufacturer.LibId = reader["LibId"].ToString();
                        manufacturers.Add(manufacturer);
                    }
                }

                reader.Dispose();
                command.Dispose();

                return manufacturers;
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                // throw; rethrows the logged exception with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Update manufacturer keys.
        /// </summary>
        /// <param name="manufacturer">Manufacturer class object.</param>
        /// <returns>None.</returns>
        internal void UpdateManufacturerKeys(Manufacturer manufacturer)
        {
            try
            {
                SqlCeCommand cmd = new SqlCeCommand(SQLQueries.UpdateManufacturerKey, this._dbConnection.Connection);

                // Only the description key is written, to the row whose ManufatureId matches the
                // object's ManufaturerId.
                cmd.Parameters.AddWithValue("@Description_Key", manufacturer.Description_Key);

                cmd.Parameters.AddWithValue("@ManufatureId", manufacturer.ManufaturerId);
                // A missing id updates no row and raises no error.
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
