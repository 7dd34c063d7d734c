/*
 * Stores, reads, updates and bulk-imports device rows in a SQL Server Compact Devices table.
 * Almost every method opens its own connection, runs one parameterised command, and closes the
 * connection. Most command text comes from SQLQueries. The database methods catch every exception
 * and pass it to ErrorLog.WriteLog, so callers get null, an empty string, 0 or no change instead
 * of an exception. The read methods share the row mapper fillDevicedata, and list reads return
 * null rather than an empty collection. AddDevices checks rows from an imported DataTable, inserts
 * the accepted ones through a data adapter, then reloads every device to copy icons and
 * attachments and write the icon name back.
 */
using System;
using System.Data;
using System.Globalization;
using System.Data.SqlServerCe;
using System.Xml.Serialization;
using EVRIVIK.Utilities;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using EVRIVIK.LibraryManager;

namespace EVRIVIK.Library.Model
{
    /// <summary>
    /// The only instance state is ConnectionString. Each method opens its own short-lived
    /// connection, so no open connection or transaction is shared between calls, and each command
    /// commits on its own.
    /// </summary>
    internal class DeviceDA
    {
        /// <summary>
        /// Overwritten by every SqlConnectionOpen call with the result of
        /// LibraryDA.SetConnectionString(string.Empty), so it holds the string last used. Assigning
        /// it from outside does not change what the next open uses.
        /// </summary>
        internal string ConnectionString = string.Empty;
        /// <summary>
        /// Function is used to open a Sql Connection
        /// </summary>
        /// <returns></returns>
        private SqlCeConnection SqlConnectionOpen()
        {
            try
            {
                // The connection string is fetched again on every open rather than cached, so a
                // change made elsewhere is picked up by the next call. A failure here is logged
                // and null is returned. Callers then build a SqlCeCommand on null, and executing
                // it throws into their own catch block.
                ConnectionString = LibraryDA.SetConnectionString(string.Empty);
                var conn = new SqlCeConnection(ConnectionString);
                conn.Open();
                return conn;
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
                return null;
            }
        }
        /// <summary>
        /// Inserts one device and returns its new DeviceId as text, or null if the insert or the id
        /// lookup failed. DeviceName, Description and Uri are always written as empty strings,
        /// whatever the Device holds. The four _Key GUIDs come from the caller.
        /// </summary>
        internal string AddDevice(Device device)
        {
            SqlCeConnection conn = SqlConnectionOpen();
            try
            {
                string str = string.Empty;
                var cmd = new SqlCeCommand(SQLQueries.InsertDevice, conn);
                cmd.Parameters.AddWithValue("@DeviceName", string.Empty);
                cmd.Parameters.AddWithValue("@Version", device.Version);
                cmd.Parameters.AddWithValue("@CategoryId", device.CategoryId);
                cmd.Parameters.AddWithValue("@SubgroupId", device.SubgroupId);
                cmd.Parameters.AddWithValue("@PartNumber", device.PartNumber);
                cmd.Parameters.AddWithValue("@Revision", device.Revision);
                cmd.Parameters.AddWithValue("@Description", string.Empty);
                // A null icon name becomes an empty string, so this parameter always carries a
                // string value.
                cmd.Parameters.AddWithValue("@IconFileName", string.IsNullOrEmpty(device.IconFileName) ? string.Empty : device.IconFileName);
                cmd.Parameters.AddWithValue("@Uri", string.Empty);
                cmd.Parameters.AddWithValue("@IsSubsystem", device.IsSubsystem);
                cmd.Parameters.AddWithValue("@ManufatureId", device.ManufatureId);
                cmd.Parameters.AddWithValue("@ParentId", device.ParentId);
                cmd.Parameters.AddWithValue("@Identifier", device.Identifier);
                cmd.Parameters.AddWithValue("@SafetyStandard", device.SafetyStandard);
                cmd.Parameters.AddWithValue("@Channelcount", device.Channelcount);
                cmd.Parameters.AddWithValue("@Status", device.Status);
                cmd.Parameters.AddWithValue("@DeviceName_Key", device.DeviceName_Key);
                cmd.Parameters.AddWithValue("@Description_Key", device.Description_Key);
                cmd.Parameters.AddWithValue("@DocFileName_Key", device.DocFileName_Key);
                cmd.Parameters.AddWithValue("@Uri_Key", device.Uri_Key);
                cmd.ExecuteNonQuery();
                // Must run before the connection closes, because @@identity reports the last
                // identity generated on this connection, and a new connection would not see this
                // insert.
                str = GetDeviceId(conn);
                // Closing here and again in finally does no harm, since closing an already closed
                // connection does nothing.
                conn.Close();
                return str;
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
                return null;
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }

        internal void UpdateDeviceAttachments(Device device)
        {
            SqlCeConnection conn = SqlConnectionOpen();
            try
            {
                var cmd = new SqlCeCommand(SQLQueries.UpdateDeviceDoc, conn);
                cmd.Parameters.AddWithValue("@DocFileName", string.Empty);
                cmd.Parameters.AddWithValue("@DeviceId", device.DeviceId);
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }
        /// <summary>
        /// Writes the icon name and an empty DocFileName for one device. AddDevices calls it for
        /// each reloaded device after an import, so the path returned by CopyIcons is stored while
        /// the attachment column is emptied.
        /// </summary>
        internal void UpdateDeviceIconandAttachments(Device device)
        {
            SqlCeConnection conn = SqlConnectionOpen();
            try
            {
                var cmd = new SqlCeCommand(SQLQueries.UpdateDeviconanddoc, conn);
                cmd.Parameters.AddWithValue("@DocFileName", string.Empty);
                cmd.Parameters.AddWithValue("@IconFileName", device.IconFileName);
                cmd.Parameters.AddWithValue("@DeviceId", device.DeviceId);
                cmd.ExecuteNonQuery();

            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }

        /// <summary>
        /// Rewrites the editable columns of the row matched by DeviceId. Name, description, doc
        /// file and URI are always written as empty strings. The key GUIDs, IsSubsystem,
        /// SafetyStandard and Channelcount are not passed; separate update methods below change
        /// them.
        /// </summary>
        internal void UpdateDevice(Device device)
        {
            SqlCeConnection conn = SqlConnectionOpen();
            try
            {
                var cmd = new SqlCeCommand(SQLQueries.UpdateDevice, conn);
                cmd.Parameters.AddWithValue("@DeviceName", string.Empty);
                cmd.Parameters.AddWithValue("@Version", device.Version);
                cmd.Parameters.AddWithValue("@CategoryId", device.CategoryId);
                cmd.Parameters.AddWithValue("@SubgroupId", device.SubgroupId);
                cmd.Parameters.AddWithValue("@PartNumber", device.PartNumber);
                cmd.Parameters.AddWithValue("@Revision", device.Revision);
                cmd.Parameters.AddWithValue("@Description", string.Empty);
                cmd.Parameters.AddWithValue("@IconFileName", device.IconFileName);
                cmd.Parameters.AddWithValue("@DocFileName", string.Empty);
                cmd.Parameters.AddWithValue("@Uri", string.Empty);
                cmd.Parameters.AddWithValue("@ManufatureId", device.ManufatureId);
                cmd.Parameters.AddWithValue("@ParentId", device.ParentId);
                cmd.Parameters.AddWithValue("@Identifier", device.Identifier);
                cmd.Parameters.AddWithValue("@DeviceId", device.DeviceId);
                cmd.Parameters.AddWithValue("@Status", device.Status);
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }
        /// <summary>
        /// Static, so it can be called without a DeviceDA instance. For that reason it cannot use
        /// the instance helper and opens its connection through
        /// LibraryManagerDA.SqlConnectionOpen(null). Only the Version column is changed.
        /// </summary>
        internal static void UpdateDevVersion(Device dev)
        {

            SqlCeConnection conn = LibraryManagerDA.SqlConnectionOpen(null);
            try
            {
                var cmd = new SqlCeCommand(@"UPDATE [Devices] SET [Version] = @Version WHERE DeviceId = @DeviceId", conn);
                cmd.Parameters.AddWithValue("@Version", dev.Version);
                cmd.Parameters.AddWithValue("@DeviceId", dev.DeviceId);
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }

        /// <summary>
        /// Deletes the row with the given id, bound as a string parameter. An id that matches
        /// nothing deletes nothing and raises no error.
        /// </summary>
        internal void DeleteDevice(string deviceid)
        {
            SqlCeConnection conn = SqlConnectionOpen();
            try
            {
                var cmd = new SqlCeCommand(SQLQueries.DeleteDevice, conn);
                cmd.Parameters.AddWithValue("@DeviceId", deviceid);
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }

        internal void DeleteDeviceforParent(string parentname, int parentid)
        {
            SqlCeConnection conn = SqlConnectionOpen();
            try
            {
                SqlCeCommand cmd;
                switch (parentname)
                {
                    case "Manufacture":
                        cmd = new SqlCeCommand(SQLQueries.DeleteDeviceonManfid, conn);
                        cmd.Parameters.AddWithValue("@ManufatureId", parentid);
                        break;
                    case "Category":
                        cmd = new SqlCeCommand(SQLQueries.DeleteDeviceforCat, conn);
                        cmd.Parameters.AddWithValue("@CategoryId", parentid);

                        break;
                    case "Subgroup":
                        cmd = new SqlCeCommand(SQLQueries.DeleteDeviceforGrp, conn);
                        cmd.Parameters.AddWithValue("@SubgroupId", parentid);
                        break;
                    default:
                        return;
                }
                // Runs once, after the switch has chosen both the command text and its single
                // parameter.
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }
        /// <summary>
        /// Returns null, not an empty collection, in four cases: no library file is set, the id is
        /// "0", no rows match, or an error occurs. Callers must check for null. The connection is
        /// opened before these checks, and the early returns still close it in finally.
        /// </summary>
        internal ObservableCollection<Device> GetAllDevicesByManufactureId(string manufatureId)
        {

            SqlCeConnection conn = SqlConnectionOpen();
            try
            {
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                {
                    return null;
                }

                // An id of "0" returns null before any query. Any other text, including an empty
                // string, is bound as given.
                if (manufatureId == "0")
                {
                    return null;
                }

                var cmd = new SqlCeCommand(SQLQueries.GetAllDevicesByManufactureId, conn);
                cmd.Parameters.AddWithValue("@ManufatureId", manufatureId);
                // The result set is opened as updatable but is only read here. Each row is mapped
                // by fillDevicedata into a new Device, in the order the query returns them.
                SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Updatable);
                ObservableCollection<Device> devices = null;
                if (rs.HasRows)
                {
                    devices = new ObservableCollection<Device>();
                    while (rs.Read())
                    {
                        var device = new Device();
                        fillDevicedata(device, rs);
                        devices.Add(device);
                    }
                }
                conn.Close();
                return devices;
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
                return null;
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }
        /// <summary>
        /// Same flow as GetAllDevicesByManufactureId, filtered on CategoryId. "0" or an unset
        /// library file gives null, and so does a query with no rows.
        /// </summary>
        internal ObservableCollection<Device> GetAllDevicesByCategory(string categoryId)
        {

            SqlCeConnection conn = SqlConnectionOpen();
            try
            {
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                {
                    return null;
                }

                if (categoryId == "0")
                {
                    return null;
                }

                var cmd = new SqlCeCommand(SQLQueries.GetAllDevicesofCategory, conn);
                cmd.Parameters.AddWithValue("@CategoryId", categoryId);
                SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Updatable);
                ObservableCollection<Device> devices = null;
                if (rs.HasRows)
                {
                    devices = new ObservableCollection<Device>();
                    while (rs.Read())
                    {
                        var device = new Device();
                        fillDevicedata(device, rs);
                        devices.Add(device);
                    }
                }
                conn.Close();
                return devices;
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
                return null;
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }

        /// <summary>
        /// Unlike the two lookups above, the connection is opened only after the guard checks. An
        /// early return leaves conn null, and finally skips the close.
        /// </summary>
        internal ObservableCollection<Device> GetAllDevicesByGroupId(string groupId)
        {
            SqlCeConnection conn = null;
            try
            {
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                {
                    return null;
                }

                if (groupId == "0")
                {
                    return null;
                }
                conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.GetAllDevicesByGroupId, conn);
                cmd.Parameters.AddWithValue("@SubgroupId", groupId);
                SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Updatable);
                ObservableCollection<Device> devices = null;
                if (rs.HasRows)
                {
                    devices = new ObservableCollection<Device>();
                    while (rs.Read())
                    {

                        var device = new Device();
                        fillDevicedata(device, rs);
                        devices.Add(device);
                    }
                }
                conn.Close();
                return devices;
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
                return null;
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }
        internal ObservableCollection<Device> GetAllDevicesByGroupIdandStatus(string groupId)
        {
            SqlCeConnection conn = null;
            try
            {
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                {
                    return null;
                }

                if (groupId == "0")
                {
                    return null;
                }

                conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.GetAllDevbyGrpidandStatus, conn);
                cmd.Parameters.AddWithValue("@SubgroupId", groupId);
                cmd.Parameters.AddWithValue("@Status", true);
                SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Updatable);
                ObservableCollection<Device> devices = null;
                if (rs.HasRows)
                {
                    devices = new ObservableCollection<Device>();
                    while (rs.Read())
                    {

                        var device = new Device();
                        fillDevicedata(device, rs);
                        devices.Add(device);
                    }
                }
                conn.Close();
                return devices;
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
                return null;
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }

        /// <summary>
        /// Returns a single Device despite the name. Null, empty and "0" ids return null without
        /// opening a connection. No match or a caught error also gives null.
        /// </summary>
        internal Device GetAllDevicesByDeviceId(string deviceId)
        {

            SqlCeConnection conn = null;
            try
            {
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                {
                    return null;
                }

                if (string.IsNullOrEmpty(deviceId) || deviceId == "0")
                {
                    return null;
                }
                conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.GetAllDevicesByDeviceId, conn);
                cmd.Parameters.AddWithValue("@DeviceId", deviceId);
                var rs = cmd.ExecuteResultSet(ResultSetOptions.Updatable);
                Device device = null;
                if (rs.HasRows)
                {
                    device = new Device();
                    // Each row is mapped into the same object, so if the query returned several
                    // rows the last one would win.
                    while (rs.Read())
                    {
                        fillDevicedata(device, rs);
                    }
                }
                conn.Close();
                return device;

            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
                return null;
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }
        /// <summary>
        /// Row mapper shared by the read methods, and the column names must match the query's
        /// select list. Text columns use ToString, so a database NULL becomes an empty string. Int,
        /// bool and Guid columns are cast directly, so a NULL there throws InvalidCastException;
        /// the calling method catches it and returns null.
        /// </summary>
        internal static void fillDevicedata(Device device, SqlCeResultSet reader)
        {
            device.DeviceId = (int)reader["DeviceId"];
            device.DeviceName = reader["DeviceName"].ToString();
            device.Version = reader["Version"].ToString();
            device.Identifier = reader["Identifier"].ToString();
            device.CategoryId = (int)reader["CategoryId"];
            device.SubgroupId = (int)reader["SubgroupId"];
            device.PartNumber = reader["PartNumber"].ToString();
            device.Revision = reader["Revision"].ToString();
            device.Description = reader["Description"].ToString();
            device.DocFileName = reader["DocFileName"].ToString();
            device.IconFileName = reader["IconFileName"].ToString();
            // Rows written by AddDevices hold the XML text from SerializeUrls in Uri, not a bare
            // address, and that text lands in URLink.
            device.URLink = reader["Uri"].ToString();
            // IsSubsystem is an int code. AddDevices stores 1 for a row typed "Subsystem" and 3
            // for any other type.
            device.IsSubsystem = (int)reader["IsSubsystem"];
            device.ManufatureId = (int)reader["ManufatureId"];
            device.ParentId = (int)reader["ParentId"];
            device.SafetyStandard = (int)reader["SafetyStandard"];
            device.Channelcount = (int)reader["Channelcount"];
            device.Status = (bool)reader["Status"];
            device.Description_Key = (Guid)reader["Description_Key"];
            device.DocFileName_Key = (Guid)reader["DocFileName_Key"];
            device.DeviceName_Key = (Guid)reader["DeviceName_Key"];
            device.Uri_Key = (Guid)reader["Uri_Key"];
        }

        /// <summary>
        /// Has three outcomes. An empty string comes back for ids of zero or less (no query) and
        /// for an id with no row. A match returns the name. A caught exception returns null.
        /// </summary>
        internal string GetDeviceName(int deviceId)
        {
            SqlCeConnection conn = null;
            try
            {
                if (deviceId <= 0)
                {
                    return string.Empty;
                }
                var devName = string.Empty;
                conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.GetDeviceName, conn);
                cmd.Parameters.AddWithValue("@DeviceId", deviceId);
                var rs = cmd.ExecuteResultSet(ResultSetOptions.Updatable);
                if (rs.HasRows)
                {
                    // If several rows came back, the last name read is returned.
                    while (rs.Read())
                    {
                        devName = rs["DeviceName"].ToString();
                    }
                }
                conn.Close();
                return devName;

            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
                return null;
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }
        /// <summary>
        /// Reads every device, mapping the same columns as fillDevicedata, but inline and with the
        /// icon read into a local first. Gives null when no library file is set, when the table is
        /// empty, or on error. AddDevices calls it after an import to revisit all devices.
        /// </summary>
        internal ObservableCollection<Device> GetAllDevices()
        {

            SqlCeConnection conn = null;
            try
            {
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                {
                    return null;
                }

                conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.GetAllDevices, conn);
                SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Updatable);
                ObservableCollection<Device> devices = null;
                if (rs.HasRows)
                {
                    devices = new ObservableCollection<Device>();
                    while (rs.Read())
                    {
                        var icon = string.Empty;
                        var device = new Device();
                        device.DeviceId = (int)rs["DeviceId"];
                        device.DeviceName = rs["DeviceName"].ToString();
                        device.Version = rs["Version"].ToString();
                        device.Identifier = rs["Identifier"].ToString();
                        device.CategoryId = (int)rs["CategoryId"];
                        device.SubgroupId = (int)rs["SubgroupId"];
                        device.PartNumber = rs["PartNumber"].ToString();
                        device.Revision = rs["Revision"].ToString();
                        device.Description = rs["Description"].ToString();
                        device.DocFileName = rs["DocFileName"].ToString();
                        icon = rs["IconFileName"].ToString();
                        device.IconFileName = string.IsNullOrEmpty(icon) ? string.Empty : icon;
                        device.URLink = rs["Uri"].ToString();
                        device.IsSubsystem = (int)rs["IsSubsystem"];
                        device.ManufatureId = (int)rs["ManufatureId"];
                        device.ParentId = (int)rs["ParentId"];
                        device.SafetyStandard = (int)rs["SafetyStandard"];
                        device.Channelcount = (int)rs["Channelcount"];
                        device.Status = (bool)rs["Status"];
                        device.Description_Key = (Guid)rs["Description_Key"];
                        device.DocFileName_Key = (Guid)rs["DocFileName_Key"];
                        device.DeviceName_Key = (Guid)rs["DeviceName_Key"];
                        device.Uri_Key = (Guid)rs["Uri_Key"];
                        devices.Add(device);
                    }
                }
                conn.Close();
                return devices;
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
                return null;
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }

        /// <summary>
        /// Sets IsSubsystem and SafetyStandard together for one device. The id arrives as text and
        /// is converted to int before binding.
        /// </summary>
        internal void UpdateDeviceIsSubSystem(string deviceId, int IsSubssystem, int SafetyStandard)
        {
            SqlCeConnection conn = null;
            try
            {
                var ci = new CultureInfo("");
                ci = CultureInfo.InvariantCulture;
                conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.UpdateDeviceIsSubSystem, conn);
                cmd.Parameters.AddWithValue("@IsSubsystem", IsSubssystem);
                cmd.Parameters.AddWithValue("@SafetyStandard", SafetyStandard);
                // The id is parsed with the invariant culture, so non-numeric text throws. The error
                // is logged and nothing is updated.
                cmd.Parameters.AddWithValue("@DeviceId", Int32.Parse(deviceId, ci));
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }

        /// <summary>
        /// Gets the device identifier
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        static string GetDeviceId(SqlCeConnection conn)
        {
            // Reads @@identity on the caller's connection, which must be the one that just ran the
            // insert. The scalar is returned as text, so an identity of 42 becomes "42". A failure
            // is logged and gives null, which AddDevice passes on.
            try
            {
                string decodedAuth = string.Empty;
                var getIdCmd = new SqlCeCommand("select @@identity", conn);
                decodedAuth = getIdCmd.ExecuteScalar().ToString();
                return decodedAuth;
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
                return null;
            }
        }

        /// <summary>
        /// Imports devices for manufacturer manfid from a DataTable. Returns the discard list of
        /// rejected rows, or null if groups or categories are not loaded or if anything throws.
        /// Existing Devices rows are loaded into inputrows first, so the duplicate test sees stored
        /// devices and rows accepted earlier in this import. Accepted rows are inserted in one
        /// adapter Update. Imported texts are then registered, and icons and attachments are copied
        /// for every device in the table.
        /// </summary>
        public Collection<string> AddDevices(DataTable table, int manfid, string iconspath)
        {
            SqlCeConnection con = null;
            try
            {
                ObservableCollection<Subgroup> groups = LibraryManagerDA.Groups;
                ObservableCollection<Category> categorys = LibraryManagerDA.Categorys;
                if (groups == null || categorys == null)
                {
                    return null;
                }
                con = SqlConnectionOpen();
                // The select list fixes the column order of inputrows, and the inputrow indexes
                // follow it: 0 DeviceName, 1 Identifier, 2 Version, 3 IsSubsystem, 4 CategoryId, 5
                // SubgroupId, 6 PartNumber, 7 Description, 8 Revision, 9 Uri, 10 IconFileName, 11
                // ManufatureId, 12 ParentId, 13 SafetyStandard, 14 Channelcount, 15 DocFileName,
                // 16 Status, 17 to 20 the four keys.
                var data = new SqlCeDataAdapter("SELECT DeviceName,Identifier,Version,IsSubsystem,CategoryId,SubgroupId,PartNumber,Description,Revision,Uri,IconFileName,ManufatureId,ParentId,SafetyStandard,Channelcount,DocFileName,Status,DeviceName_Key,Description_Key,DocFileName_Key,Uri_Key FROM [Devices]", con);
                // The command builder derives the INSERT command that data.Update uses for rows
                // added to inputrows, so it must not be disposed before that Update runs.
                var cb = new SqlCeCommandBuilder(data);
                var inputrows = new DataTable();
                data.Fill(inputrows);
                int rowcount = default(int);
                // One buffer is reused for every row. Rows.Add copies its values into a new
                // DataRow, so a later row does not overwrite an earlier one.
                var inputrow = new object[21];
                // urls is cleared at the start of each row, and urlobj is one shared object. Each
                // serialized Uri therefore holds only the current row's single address.
                var urls = new Collection<URLs>();
                var urlobj = new URLs();
                Path.GetDirectoryName(iconspath);
                // Despite its name, this collects the discard keys built by AddtoDicardlist, and
                // it is what the method returns.
                var iconexist = new Collection<string>();
                foreach (DataRow row in table.Rows)
                {
                    urls.Clear();
                    rowcount++;
                    // The first two rows of the table are never imported; processing starts with
                    // the third row.
                    if (rowcount > 2)
                    {
                        // Source columns are 0 name, 1 identifier, 2 version, 3 type, 4 category
                        // name, 5 subgroup name, 6 part number, 7 description, 8 revision, 9 URL,
                        // 10 attachment file and 11 icon file. A row with an empty name is
                        // reported only when it has an identifier; a row empty in both is skipped
                        // silently.
                        if (!string.IsNullOrEmpty(row.ItemArray[0].ToString()))
                        {
                            inputrow[0] = row.ItemArray[0].ToString().Trim();
                            // Catches names that are only whitespace: "   " passes the check above
                            // but trims to empty here.
                            if (string.IsNullOrEmpty(inputrow[0].ToString()))
                            {
                                StringBuilder str = new StringBuilder();
                                str.Append(" ");
                                str.Append(" ");
                                str.Append(Localization.namemiss);
                                SCTcommon.WriteLogdata(Localization.devID + " : " + str.ToString() + rowcount.ToString(CultureInfo.InvariantCulture) + " " + Localization.noimp);
                                AddtoDicardlist(row, iconexist);
                                continue;
                            }
                            // Names of 256 characters or more are rejected, so 255 is the longest
                            // accepted. Each rejection writes a log line and adds the row's key to
                            // the discard list before moving to the next row.
                            if (inputrow[0].ToString().Length >= 256)
                            {
                                SCTcommon.WriteLogdata(Localization.devID + " : " + row.ItemArray[0] + " : " + Localization.longname);
                                AddtoDicardlist(row, iconexist);
                                continue;
                            }
                            inputrow[1] = row.ItemArray[1].ToString().Trim();
                            if (string.IsNullOrEmpty(inputrow[1].ToString()))
                            {
                                SCTcommon.WriteLogdata(Localization.devID + " : " + row.ItemArray[0].ToString() + ", V" + row.ItemArray[2].ToString() + " : " + Localization.devIDmiss);
                                AddtoDicardlist(row, iconexist);
                                continue;
                            }
                            // Same 256-character limit as the name, applied to the trimmed
                            // identifier.
                            if (inputrow[1].ToString().Length >= 256)
                            {
                                SCTcommon.WriteLogdata(Localization.devID + " : " + row.ItemArray[0] + ", " + inputrow[1].ToString() + " : " + Localization.devIDlong);
                                AddtoDicardlist(row, iconexist);
                                continue;
                            }
                            if (string.IsNullOrEmpty(row.ItemArray[2].ToString()))
                            {
                                SCTcommon.WriteLogdata(Localization.devID + " : " + row.ItemArray[0] + ", " + inputrow[1].ToString() + ", " + Localization.devVerMiss);
                                AddtoDicardlist(row, iconexist);
                                continue;
                            }
                            // The raw version goes through GetTrimedString with a limit of 30,
                            // then through ValidateVersion, and the first three returned parts are
                            // rejoined with dots. Any exception here ends the whole import through
                            // the outer catch.
                            String[] version = SCTcommon.ValidateVersion(SCTcommon.GetTrimedString("Device Version", row.ItemArray[2].ToString(), 30), "Device '" + row.ItemArray[1].ToString() + "'");
                            inputrow[2] = version[0] + "." + version[1] + "." + version[2];
                            if (string.IsNullOrEmpty(row.ItemArray[3].ToString()))
                            {
                                SCTcommon.WriteLogdata(Localization.devID + " : " + row.ItemArray[0] + ", " + inputrow[1].ToString() + ", " + inputrow[2].ToString() + " : " + Localization.devTYmiss);
                                AddtoDicardlist(row, iconexist);
                                continue;
                            }

                            // Only the exact text "Subsystem" (case-sensitive, untrimmed) maps to
                            // 1; every other non-empty type maps to 3.
                            inputrow[3] = row.ItemArray[3].ToString().Equals("Subsystem") ? "1" : "3";
                            if (string.IsNullOrEmpty(row.ItemArray[4].ToString()))
                            {
                                SCTcommon.WriteLogdata(Localization.devID + " : " + row.ItemArray[0] + ", " + inputrow[1].ToString() + ", " + inputrow[2].ToString() + " : " + Localization.catunspec);
                                AddtoDicardlist(row, iconexist);
                                continue;
                            }
                            // A row is a duplicate when an existing or already accepted row has
                            // the same identifier and a version that matches in its first seven
                            // characters. Substring(0, 7) requires both versions to have at least
                            // seven characters; a shorter one throws, and the outer catch returns
                            // null for the whole import.
                            if (inputrows.AsEnumerable().Where(r => r.ItemArray[1].ToString().Equals(inputrow[1].ToString())
                                 && r.ItemArray[2].ToString().Substring(0, 7).Equals(inputrow[2].ToString().Substring(0, 7))).FirstOrDefault() != null)
                            {
                                SCTcommon.WriteLogdata(Localization.devID + " : " + row.ItemArray[0] + ", " + inputrow[1].ToString() + " V" + inputrow[2].ToString() + " : " + Localization.Idexists + ".");
                                AddtoDicardlist(row, iconexist);
                                continue;
                            }

                            if (string.IsNullOrEmpty(row.ItemArray[5].ToString()))
                            {
                                SCTcommon.WriteLogdata(Localization.devID + " : " + row.ItemArray[0] + ", " + inputrow[1].ToString() + ", " + inputrow[2].ToString() + " : " + Localization.grounspec);
                                AddtoDicardlist(row, iconexist);
                                continue;
                            }
                            // Category and subgroup are matched by exact name, and the subgroup
                            // must belong to that category. An unknown category leaves category
                            // null, so groupdata is null as well, and the row is discarded without
                            // a log line, unlike the other rejections.
                            var category = categorys.Where(cat => cat.CategoryName.Equals(row.ItemArray[4].ToString())).FirstOrDefault();

                            var groupdata = groups.Where(grp => grp.SubgroupName.Equals(row.ItemArray[5].ToString()) && category != null && grp.CategoryId.Equals(category.CategoryId)).FirstOrDefault();
                            if (groupdata == null)
                            {
                                AddtoDicardlist(row, iconexist);
                                continue;
                            }
                            // Both stored ids come from the matched subgroup, whose CategoryId
                            // equals the matched category's.
                            inputrow[4] = groupdata.CategoryId;
                            inputrow[5] = groupdata.SubgroupId;
                            inputrow[6] = row.ItemArray[6].ToString();
                            // Unlike the name and identifier, the part number is not trimmed. It
                            // must be under 256 characters.
                            if (inputrow[6].ToString().Length >= 256)
                            {
                                SCTcommon.WriteLogdata(Localization.devID + " : " + row.ItemArray[0] + ", " + inputrow[1].ToString() + ", " + inputrow[2].ToString() + " : " + Localization.devpartnolong);
                                AddtoDicardlist(row, iconexist);
                                continue;
                            }
                            inputrow[7] = row.ItemArray[7].ToString();
                            // The description must be under 4000 characters.
                            if (inputrow[7].ToString().Length >= 4000)
                            {
                                SCTcommon.WriteLogdata(Localization.devID + " : " + row.ItemArray[0] + ", " + inputrow[1].ToString() + ", " + inputrow[2].ToString() + " : " + Localization.devdesclong);

                                AddtoDicardlist(row, iconexist);
                                continue;
                            }
                            inputrow[8] = row.ItemArray[8].ToString();
                            // The revision must be under 30 characters, and the log text used here
                            // is the version-too-long message.
                            if (inputrow[8].ToString().Length >= 30)
                            {
                                SCTcommon.WriteLogdata(Localization.devID + " : " + row.ItemArray[0] + ", " + inputrow[1].ToString() + ", " + inputrow[2].ToString() + " : " + Localization.DevVerLong);
                                AddtoDicardlist(row, iconexist);
                                continue;
                            }
                            if (!string.IsNullOrEmpty(row.ItemArray[9].ToString()))
                            {
                                urlobj.URL = row.ItemArray[9].ToString();
                                urls.Add(urlobj);
                                // A single URL is stored as the XML text from SerializeUrls rather
                                // than as plain text. An empty cell stores an empty string.
                                inputrow[9] = SerializeUrls(urls);
                            }
                            else
                            {
                                inputrow[9] = string.Empty;
                            }
                            // Source columns 10 and 11 cross over: column 11 (icon) goes to
                            // IconFileName at index 10, and column 10 (attachment) goes to
                            // DocFileName at index 15.
                            inputrow[10] = row.ItemArray[11].ToString();
                            inputrow[11] = manfid;
                            // Every imported device starts with ParentId, SafetyStandard and
                            // Channelcount at 0, and Status at true.
                            inputrow[12] = 0;
                            inputrow[13] = 0;
                            inputrow[14] = 0;
                            inputrow[15] = !string.IsNullOrEmpty(row.ItemArray[10].ToString()) ? row.ItemArray[10].ToString() : string.Empty;
                            inputrow[16] = true;
                            // Each text column gets its own new key. AddImportedTexts is later
                            // given these key columns paired with their text columns.
                            inputrow[17] = Guid.NewGuid();
                            inputrow[18] = Guid.NewGuid();
                            inputrow[19] = Guid.NewGuid();
                            inputrow[20] = Guid.NewGuid();
                            // The row enters inputrows in the Added state. Update will insert it,
                            // and the duplicate test will see it for the rows that follow.
                            inputrows.Rows.Add(inputrow);

                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(row.ItemArray[1].ToString()))
                            {
                                SCTcommon.WriteLogdata(Localization.devID + " : " + row.ItemArray[0] + ", " + row.ItemArray[1].ToString() + ", " + row.ItemArray[2].ToString() + " : " + Localization.DevNamemiss);
                                AddtoDicardlist(row, iconexist);
                            }
                        }
                    }
                }
                // Only rows in the Added state are sent to the database; the rows loaded by Fill
                // are Unchanged and left alone. Rows written here stay in the table even if a
                // later step throws.
                data.Update(inputrows);
                data.Dispose();
                cb.Dispose();
                con.Close();
                // Runs after the insert and after the connection is closed. It passes the Devices
                // table and each text column with its key column.
                LanguageDependentOperationsDA.AddImportedTexts("Devices", "DeviceName", "DeviceName_Key", "Description", "Description_Key", "DocFileName", "DocFileName_Key", "Uri", "Uri_Key");
                // Reloads all devices, not only the new ones, so each generated DeviceId is
                // available. It forms the destination folder for icons and attachments:
                // manufacturer id, then device id, e.g. 7\123\.
                ObservableCollection<Device> alldev = GetAllDevices();
                for (int count = 0; alldev != null && count < alldev.Count; count++)
                {
                    var dev = alldev[count];
                    if (dev != null && !string.IsNullOrEmpty(dev.IconFileName))
                    {
                        // The value returned by CopyIcons replaces IconFileName and is written
                        // back below. A failed copy returns an empty string, so the stored icon
                        // name becomes empty.
                        dev.IconFileName = CopyIcons(iconspath, dev.IconFileName, dev.ManufatureId + "\\" + dev.DeviceId + "\\", dev.DeviceName + ":" + dev.Identifier);
                    }
                    if (!string.IsNullOrEmpty(dev.DocFileName))
                    {
                        dev.DocFileName = Copyattachments(iconspath, dev.DocFileName, dev.ManufatureId + "\\" + dev.DeviceId + "\\", dev.DeviceName);
                    }
                    // Called for each reloaded device, whether or not anything was copied. It
                    // writes the icon name and sets DocFileName to empty for every one of them.
                    UpdateDeviceIconandAttachments(dev);
                }
                if (alldev != null)
                {
                    alldev.Clear();
                    alldev = null;
                }
                // Holds one key per row rejected during validation; an empty collection means no
                // row was rejected.
                return iconexist;
            }
            catch (Exception ex)
            {
                // This log call passes a fixed label and the message, not the stack trace. Any
                // failure returns null, even when Update has already inserted rows.
                ErrorLog.WriteLog("AddDevices", "Adding Imported device failed" + ex.Message);
                if (con != null)
                    con.Close();
                return null;
            }
        }

        /// <summary>
        /// Builds the discard key by joining the trimmed name, identifier and version with no
        /// separator: "Pump", "P-1" and "1.0" give "PumpP-11.0". Two different rows can therefore
        /// produce the same key.
        /// </summary>
        public void AddtoDicardlist(DataRow row, Collection<string> dicardlist)
        {
            dicardlist.Add((row.ItemArray[0].ToString()).Trim() + (row.ItemArray[1]).ToString().Trim() + row.ItemArray[2].ToString().Trim());
        }
        /// <summary>
        /// Copies one icon through SCTcommon.ImportIcons into destpath under the current library
        /// file and returns the stored path. An empty result counts as failure and is logged with
        /// devicename and filename. An exception is logged with its message and gives an empty
        /// string, so no exception reaches the caller.
        /// </summary>
        internal static string CopyIcons(string filepath, string filename, string destpath, string devicename)
        {
            try
            {
                object success = null;
                string icpath = SCTcommon.ImportIcons(filepath, filename, destpath, LibraryManagerDA.LibraryFileName, success, false);
                if (string.IsNullOrEmpty(icpath))
                {
                    if (success != null)
                    {
                        SCTcommon.WriteLogdata(Localization.devID + " : " + devicename + ": " + filename + " : " + success.ToString());
                    }
                    else
                    {
                        StringBuilder str1 = new StringBuilder();
                        str1.Append(" : ");
                        str1.Append(Localization.IconImpFail);
                        SCTcommon.WriteLogdata(Localization.devID + " : " + devicename + ": " + filename + str1.ToString());
                    }
                }
                return icpath;
            }
            catch (Exception ex)
            {
                StringBuilder str1 = new StringBuilder();
                str1.Append(" : ");
                str1.Append(Localization.IconImpFail);
                SCTcommon.WriteLogdata(Localization.devID + " : " + devicename + ": " + filename + str1.ToString() + ex.Message);
                return string.Empty;
            }
        }
        /// <summary>
        /// Same pattern for attachments, through SCTcommon.CopyAttachements. A failed copy is
        /// logged only when a file name was given. The exception path logs without the exception
        /// text and returns an empty string.
        /// </summary>
        private static string Copyattachments(string filepath, string filename, string destpath, string devicename)
        {
            try
            {
                var finalfilename = SCTcommon.CopyAttachements(filepath, filename, destpath, LibraryManagerDA.LibraryFileName);
                if (!string.IsNullOrEmpty(filename) && string.IsNullOrEmpty(finalfilename))
                {
                    var str = new StringBuilder();
                    str.Append(" : ");
                    str.Append(Localization.AttImpFail);
                    SCTcommon.WriteLogdata(Localization.devID + " : " + devicename + ": " + filename + str.ToString());
                }
                return finalfilename;
            }
            catch
            {
                var str = new StringBuilder();
                str.Append(" : ");
                str.Append(Localization.AttImpFail);
                SCTcommon.WriteLogdata(Localization.devID + " : " + devicename + ": " + filename + str.ToString());
                return string.Empty;
            }
        }
        // Serialize Url
        internal static string SerializeUrls(Collection<URLs> urls)
        {
            // Returns an empty string for null or empty input. Otherwise each URL is added to a
            // DeviceUrls object, which is serialized to XML text. Because the writer is a
            // StringWriter, the XML declaration names UTF-16 encoding; the invariant culture keeps
            // formatting independent of machine settings.
            string sredialize = string.Empty;
            if (urls != null && urls.Count > 0)
            {
                DeviceUrls url = new DeviceUrls();
                foreach (URLs uri in urls)
                {
                    url.DeviceUrlsList.Add(uri.URL);
                }
                using (StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(DeviceUrls));
                    serializer.Serialize(stringWriter, url);
                    sredialize = stringWriter.ToString();
                }
            }
            return sredialize;
        }
        /// <summary>
        /// Changes only SafetyStandard for one device. Unlike the earlier update methods there is
        /// no finally block: the command is disposed and the connection closed after the update
        /// runs, and errors are logged.
        /// </summary>
        public void UpdateDeviceISOstandard(int devid, int standrad)
        {
            try
            {
                SqlCeConnection conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.UpdateDeviceIsoStandard, conn);
                cmd.Parameters.AddWithValue("@SafetyStandard", standrad);
                cmd.Parameters.AddWithValue("@DeviceId", devid);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                conn.Close();
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
            }
        }

        /// <summary>
        /// Changes only IsSubsystem for one device, using the same open, execute, dispose and close
        /// sequence as UpdateDeviceISOstandard.
        /// </summary>
        public void UpdateDeviceIsSubsystem(int devid, int issub)
        {
            try
            {
                SqlCeConnection conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.UpdateDevIssubsystem, conn);
                cmd.Parameters.AddWithValue("@IsSubsystem", issub);
                cmd.Parameters.AddWithValue("@DeviceId", devid);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                conn.Close();
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
            }
        }

        /// <summary>
        /// Counts rows by DeviceId, and the scalar is cast straight to int. A failure returns 0,
        /// the same value an empty table gives.
        /// </summary>
        public int Getdevicecount()
        {
            try
            {
                SqlCeConnection conn = SqlConnectionOpen();   
                var cmds = new SqlCeCommand("Select COUNT(DeviceId) from Devices", conn);
                return (int)cmds.ExecuteScalar();
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
                return 0;
            }
        }
        /// <summary>
        /// Sets Channelcount for one device, with the same open, execute, dispose and close
        /// sequence as the update methods above.
        /// </summary>
        internal void UpdateDeviceChannel(int deviceId, int Channelcount)
        {
            try
            {
                // An id of 0 is ignored without opening a connection; negative ids are still sent
                // to the database.
                if (deviceId == 0)
                {
                    return;
                }
                SqlCeConnection conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.UpdateDevicechannel, conn);
                cmd.Parameters.AddWithValue("@Channelcount", Channelcount);
                cmd.Parameters.AddWithValue("@DeviceId", deviceId);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                conn.Close();
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
            }
        }
    }
}
