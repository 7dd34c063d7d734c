/*
 * Loads every device row into Device objects and writes a device's four text keys back, as part of
 * a database upgrade. GetAllDevices walks the result set and hands each row to fillDevicedata,
 * which is static and internal so any code holding a SqlCeResultSet positioned on a device row can
 * reuse the same column mapping. Both commands use the shared connection from DBConnection, which
 * must already be open. Errors are logged through ErrorLog and rethrown.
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
    /// Device class to use for migration.
    /// </summary>
    internal class DeviceUpgradeDA
    {
        /// <summary>
        /// DbConnection object.
        /// </summary>
        private DBConnection _dbConnection;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceUpgradeDA" /> class.
        /// </summary>
        /// <param name="conn">Database connection.</param>
        public DeviceUpgradeDA(DBConnection conn)
        {
            this._dbConnection = conn;
        }

        #region Functions
        /// <summary>
        /// Get all Devices.
        /// </summary>
        /// <returns>Observable Collection of Device class.</returns>
        internal ObservableCollection<Device> GetAllDevices()
        {
            try
            {
                SqlCeCommand command = new SqlCeCommand(SQLQueries.GetAllDevices, this._dbConnection.Connection);
                SqlCeResultSet reader = command.ExecuteResultSet(ResultSetOptions.Scrollable);
                // Remains null for an empty result; callers must handle null, not an empty
                // collection.
                ObservableCollection<Device> devices = null;
                if (reader.HasRows)
                {
                    devices = new ObservableCollection<Device>();
                    while (reader.Read())
                    {
                        Device device = new Device();

                        // Read has already positioned the reader on the current row, so
                        // fillDevicedata only indexes columns by name.
                        fillDevicedata(device, reader);

                        devices.Add(device);
                    }
                }

                reader.Dispose();
                command.Dispose();

                return devices;
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                throw;
            }
        }


        /// <summary>
        /// Expects the reader on a valid row. Integer, bool and Guid columns are cast directly and
        /// throw InvalidCastException on NULL; text columns go through ToString, so NULL becomes an
        /// empty string. The Uri column lands in URLink.
        /// </summary>
        internal static void fillDevicedata(Device device, SqlCeResultSet reader)
        {
            device.DeviceId =  (int)reader["DeviceId"];
            device.DeviceName = reader["DeviceName"].ToString();
            device.Version = reader["Version"].ToString();
            device.Identifier = reader["Identifier"].ToString();
            device.CategoryId =  (int)reader["CategoryId"];
            device.SubgroupId =  (int)reader["SubgroupId"];
            device.PartNumber = reader["PartNumber"].ToString();
            device.Revision = reader["Revision"].ToString();
            device.Description = reader["Description"].ToString();
            device.DocFileName = reader["DocFileName"].ToString();
            device.IconFileName = reader["IconFileName"].ToString();
            device.URLink = reader["Uri"].ToString();
            device.IsSubsystem =  (int)reader["IsSubsystem"];
            device.ManufatureId =  (int)reader["ManufatureId"];
            device.ParentId =  (int)reader["ParentId"];
            device.SafetyStandard =  (int)reader["SafetyStandard"];
            device.Channelcount =  (int)reader["Channelcount"];
            // The value must be a boxed bool for this cast to succeed; a boxed int would fail the
            // unboxing.
            device.Status =  (bool)reader["Status"];
            device.Description_Key = (Guid)reader["Description_Key"];
            device.DocFileName_Key = (Guid)reader["DocFileName_Key"];
            device.DeviceName_Key = (Guid)reader["DeviceName_Key"];
            device.Uri_Key = (Guid)reader["Uri_Key"];
        }

        /// <summary>
        /// Update device keys.
        /// </summary>
        /// <param name="device">Device class object.</param>
        /// <returns>None.</returns>
        internal void UpdateDeviceKey(Device device)
        {
            try
            {
                SqlCeCommand cmd = new SqlCeCommand(SQLQueries.UpdateDeviceKeys, this._dbConnection.Connection);

                // All four keys are sent on each call, so the row's keys become exactly the
                // object's current values, matched by DeviceId.
                cmd.Parameters.AddWithValue("@Description_Key", device.Description_Key);

                cmd.Parameters.AddWithValue("@DeviceName_Key", device.DeviceName_Key);

                cmd.Parameters.AddWithValue("@DocFileName_Key", device.DocFileName_Key);

                cmd.Parameters.AddWithValue("@Uri_Key", device.Uri_Key);

                cmd.Parameters.AddWithValue("@DeviceId", device.DeviceId);

                // A DeviceId with no matching row changes nothing and raises no error.
                cmd.ExecuteNonQuery();

                cmd.Dispose();
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                // throw; keeps the original exception and stack trace after logging.
                throw;
            }
        }
        #endregion
    }
}
