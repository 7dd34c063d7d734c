/*
 * Stores and loads usecase rows in the library's SQL Server Compact database and maps them to and
 * from Usecase objects. Every method except the private GetTypeTableData opens its own connection
 * through LibraryManagerDA, runs its commands and closes the connection before returning. Most
 * writers log failures through ErrorLog and return normally, while readers return null on failure.
 * AddUsecases imports a spreadsheet-shaped DataTable: it checks each row against
 * LibraryManagerDA.Devices and Categorys, collects accepted rows in an in-memory copy of the
 * Usecases table, and writes them with one adapter Update. GetUsecasesByDeviceIdandProjstandard
 * gathers ids from two type-table queries and then loads each usecase through GetUseCase.
 */
namespace EVRIVIK.Library.Model
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using EVRIVIK.LibraryManager;
    using EVRIVIK.Utilities;
    #endregion

    /// <summary>
    /// This DA class added for UseCase.
    /// </summary>
    internal class UseCaseDA
    {
        #region Create, Read, Update, Delete

        /// <summary>
        /// Adds the usecase.
        /// </summary>
        /// <param name="usecase">The usecase.</param>
        internal static void AddUsecase(Usecase usecase)
        {
            // Inserts one usecase and writes the new identity back into usecase.UsecaseId.
            // Failures are logged and swallowed, so after an error the caller's UsecaseId keeps
            // its previous value.
            SqlCeConnection sqlCon = null;

            try
            {
                sqlCon = LibraryManagerDA.SqlConnectionOpen();
                SqlCeCommand cmdInsert = new SqlCeCommand(SQLQueries.InsertUsecase, sqlCon);

                cmdInsert.Parameters.AddWithValue("@DeviceId", usecase.DeviceId);
                // Name and description columns are written as empty strings; of the object's text
                // fields only Name_Key and Description_Key reach the row, whatever UsecaseName and
                // Description hold.
                cmdInsert.Parameters.AddWithValue("@UsecaseName", string.Empty);

                cmdInsert.Parameters.AddWithValue("@Version", usecase.Version);
                cmdInsert.Parameters.AddWithValue("@InputFunction", usecase.InputFunction);
                cmdInsert.Parameters.AddWithValue("@LogicFunction", usecase.LogicFunction);
                cmdInsert.Parameters.AddWithValue("@OutputFunction", usecase.OutputFunction);
                cmdInsert.Parameters.AddWithValue("@Info", usecase.Info);
                cmdInsert.Parameters.AddWithValue("@DeviceType", usecase.DeviceType);
                cmdInsert.Parameters.AddWithValue("@Children", usecase.Children);
                cmdInsert.Parameters.AddWithValue("@ChannelNo", usecase.ChannelNo);
                cmdInsert.Parameters.AddWithValue("@Description", string.Empty);
                cmdInsert.Parameters.AddWithValue("@Name_Key", usecase.Name_Key);
                cmdInsert.Parameters.AddWithValue("@Description_Key", usecase.Description_Key);
                cmdInsert.ExecuteNonQuery();
                // The same command and open connection are reused because @@identity returns the
                // last identity value generated on this connection, which is the row inserted just
                // above. The query must therefore run before the connection closes. The parameters
                // stay attached, but the new text does not use them.
                cmdInsert.CommandText = "select @@identity";
                var result = cmdInsert.ExecuteScalar();
                // @@identity comes back as a numeric object, not an int. Convert.ToInt32 with the
                // invariant culture turns it into the id; for example, a decimal 42 becomes 42.
                usecase.UsecaseId =
                    Convert.ToInt32(result, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                // sqlCon is still null if SqlConnectionOpen itself throws, so this check keeps the
                // finally block from throwing a second exception.
                if (sqlCon != null)
                {
                    sqlCon.Close();
                }
            }
        }

        /// <summary>
        /// Updates the usecase.
        /// </summary>
        /// <param name="usecase">The usecase.</param>
        internal static void UpdateUsecase(Usecase usecase)
        {
            // Overwrites the row selected by usecase.UsecaseId. As in AddUsecase, name and
            // description go in as empty strings, and no key parameters are bound. If no row
            // matches, nothing changes and nothing signals it. Errors are logged, not rethrown.
            SqlCeConnection sqlCon = null;

            try
            {
                sqlCon = LibraryManagerDA.SqlConnectionOpen();
                SqlCeCommand cmdUpdate = new SqlCeCommand(
                    SQLQueries.UpdateUsecase, sqlCon);

                cmdUpdate.Parameters.AddWithValue("@DeviceId", usecase.DeviceId);
                cmdUpdate.Parameters.AddWithValue(
                    "@UsecaseName", string.Empty);
                cmdUpdate.Parameters.AddWithValue(
                    "@Version", usecase.Version);
                cmdUpdate.Parameters.AddWithValue(
                    "@InputFunction", usecase.InputFunction);
                cmdUpdate.Parameters.AddWithValue(
                    "@LogicFunction", usecase.LogicFunction);
                cmdUpdate.Parameters.AddWithValue(
                    "@OutputFunction", usecase.OutputFunction);
                cmdUpdate.Parameters.AddWithValue("@Info", usecase.Info);
                cmdUpdate.Parameters.AddWithValue(
                    "@DeviceType", usecase.DeviceType);
                cmdUpdate.Parameters.AddWithValue(
                    "@Children", usecase.Children);
                cmdUpdate.Parameters.AddWithValue(
                    "@ChannelNo", usecase.ChannelNo);
                cmdUpdate.Parameters.AddWithValue(
                    "@UsecaseId", usecase.UsecaseId);
                cmdUpdate.Parameters.AddWithValue("@Description", string.Empty);

                cmdUpdate.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (sqlCon != null)
                {
                    sqlCon.Close();
                }
            }
        }

        /// <summary>
        /// Deletes the usecase.
        /// </summary>
        /// <param name="Usecaseid">The Usecaseid.</param>
        internal static void DeleteUsecase(int Usecaseid)
        {
            // Removes a single usecase by id. An id with no row affects nothing and is not
            // reported.
            SqlCeConnection sqlCon = null;

            try
            {
                sqlCon = LibraryManagerDA.SqlConnectionOpen();
                SqlCeCommand cmdDelete = new SqlCeCommand(SQLQueries.DeleteUsecase, sqlCon);

                cmdDelete.Parameters.AddWithValue("@UsecaseId", Usecaseid);
                cmdDelete.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (sqlCon != null)
                {
                    sqlCon.Close();
                }
            }
        }

       /// <summary>
       /// Removes every usecase of the given device in one statement. Failures are only logged, so
       /// the caller cannot tell whether rows were removed.
       /// </summary>
       internal static void DeleteallUsecase(int devid)
        {
            SqlCeConnection sqlCon = null;

            try
            {
                sqlCon = LibraryManagerDA.SqlConnectionOpen();
                SqlCeCommand cmdDelete = new SqlCeCommand(SQLQueries.DeleteAllUsecase, sqlCon);

                cmdDelete.Parameters.AddWithValue("@DeviceId", devid);
                cmdDelete.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (sqlCon != null)
                {
                    sqlCon.Close();
                }
            }
        }

       /// <summary>
       /// Returns all usecases of one device. Null comes back when no library file name is set,
       /// when deviceId is empty or "0", or when any step throws (the exception is logged). A
       /// device without usecases gives an empty collection, not null.
       /// </summary>
       internal static ObservableCollection<Usecase> GetAllUsecasesByDeviceId(string deviceId)
       {
           SqlCeConnection sqlCon = null;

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

               sqlCon = LibraryManagerDA.SqlConnectionOpen();
               SqlCeCommand sqlCmd = new SqlCeCommand(SQLQueries.GetAllUseCasesByDeviceId, sqlCon);
               sqlCmd.Parameters.AddWithValue("@DeviceId", deviceId);
               // Value columns are unboxed directly, so a DBNull in an int, bool or Guid column
               // throws InvalidCastException. The catch then turns the whole result into null.
               // String columns go through ToString, which maps DBNull to an empty string.
               SqlCeResultSet rsUseCases = sqlCmd.ExecuteResultSet(ResultSetOptions.Scrollable);
               ObservableCollection<Usecase> usecases = new ObservableCollection<Usecase>();

               if (rsUseCases.HasRows)
               {
                   while (rsUseCases.Read())
                   {
                       Usecase usecase = new Usecase();
                       usecase.UsecaseId = (int)rsUseCases["UsecaseId"];
                       usecase.DeviceId = (int)rsUseCases["DeviceId"];
                       usecase.UsecaseName = (rsUseCases["UsecaseName"]).ToString();
                       usecase.Version = (rsUseCases["Version"]).ToString();
                       usecase.InputFunction = (bool)rsUseCases["InputFunction"];
                       usecase.LogicFunction = (bool)rsUseCases["LogicFunction"];
                       usecase.OutputFunction = (bool)rsUseCases["OutputFunction"];
                       usecase.Info = (rsUseCases["Info"]).ToString();
                       usecase.DeviceType = (int)rsUseCases["DeviceType"];
                       usecase.Children = (rsUseCases["Children"]).ToString();
                       usecase.ChannelNo = (int)rsUseCases["ChannelNo"];
                       usecase.Description = (rsUseCases["Description"]).ToString();
                       usecase.Name_Key = (Guid)rsUseCases["Name_Key"];
                       usecase.Description_Key = (Guid)rsUseCases["Description_Key"];
                       usecases.Add(usecase);
                   }
               }

               // On success, both this Close and the one in finally run. Closing an already closed
               // connection does nothing.
               sqlCon.Close();
               return usecases;
           }
           catch (Exception ex)
           {
               ErrorLog.WriteLog(ex.StackTrace, ex.Message);
               return null;
           }
           finally
           {
               if (sqlCon != null)
               {
                   sqlCon.Close();
               }
           }
       }

       /// <summary>
       /// Loads one usecase by id, with the same null cases as the device lookup. An id with no
       /// matching row returns a new Usecase holding default values rather than null, so a non-null
       /// result does not prove the row exists.
       /// </summary>
       internal static Usecase GetAllUsecasesByUsecaseId(string usecaseId)
       {
           SqlCeConnection sqlCon = null;

           try
           {
               if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
               {
                   return null;
               }

               if (string.IsNullOrEmpty(usecaseId) || usecaseId == "0")
               {
                   return null;
               }

               sqlCon = LibraryManagerDA.SqlConnectionOpen();
               SqlCeCommand sqlCmd = new SqlCeCommand(SQLQueries.GetAllUseCasesByUsecaseId, sqlCon);
               sqlCmd.Parameters.AddWithValue("@UsecaseId", usecaseId);
               SqlCeResultSet rsUseCases = sqlCmd.ExecuteResultSet(ResultSetOptions.Scrollable);
               Usecase usecase = new Usecase();

               if (rsUseCases.HasRows)
               {
                   // The same object is overwritten for each row read, so if the query returns
                   // several rows, the last one wins.
                   while (rsUseCases.Read())
                   {
                       usecase.UsecaseId = (int)rsUseCases["UsecaseId"];
                       usecase.DeviceId = (int)rsUseCases["DeviceId"];
                       usecase.UsecaseName = (rsUseCases["UsecaseName"]).ToString();
                       usecase.Version = (rsUseCases["Version"]).ToString();
                       usecase.InputFunction = (bool)rsUseCases["InputFunction"];
                       usecase.LogicFunction = (bool)rsUseCases["LogicFunction"];
                       usecase.OutputFunction = (bool)rsUseCases["OutputFunction"];
                       usecase.Info = (rsUseCases["Info"]).ToString();
                       usecase.DeviceType = (int)rsUseCases["DeviceType"];
                       usecase.Children = (rsUseCases["Children"]).ToString();
                       usecase.ChannelNo = (int)rsUseCases["ChannelNo"];
                       usecase.Description = (rsUseCases["Description"]).ToString();
                       usecase.Name_Key = (Guid)rsUseCases["Name_Key"];
                       usecase.Description_Key = (Guid)rsUseCases["Description_Key"];
                   }
               }

               sqlCon.Close();
               return usecase;
           }
           catch (Exception ex)
           {
               ErrorLog.WriteLog(ex.StackTrace, ex.Message);
               return null;
           }
           finally
           {
               if (sqlCon != null)
               {
                   sqlCon.Close();
               }
           }
       }

        /// <summary>
        /// Gets the usecases by device id.
        /// </summary>
        /// <param name="deviceId">The device id.</param>
        /// <returns>List of Usecases.</returns>
        internal static ObservableCollection<Usecase> GetUsecasesByDeviceIdandProjstandard(string deviceId,
            bool projstandard, int devtype, string libname)
        {
            // Collects usecase ids for a device from two type-table queries against the library
            // named by libname, then loads each full usecase. Null comes back when no library file
            // name is set, when deviceId is "0", when neither query has rows, or when anything
            // throws; this catch does not log. A null or empty deviceId is not rejected here.
            ObservableCollection<Usecase> usecases = null;
            SqlCeConnection sqlCon = null;
            try
            {
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                {
                    return null;
                }
                if (deviceId == "0")
                {
                    return null;
                }
                // Device types 1, 2 and 6 use the Typetbl1 and Typetbl4 queries, and every other
                // value uses Typetbl2 and Typetbl3. For example, devtype 6 runs Typetbl1 then
                // Typetbl4, while devtype 3 runs Typetbl2 then Typetbl3.
                string query = (devtype == 1 || devtype == 2 || devtype == 6) ? SQLQueries.GetUsecaseIdFromTypetbl1 : SQLQueries.GetUsecaseIdFromTypetbl2;
                string query1 = (devtype == 1 || devtype == 2 || devtype == 6) ? SQLQueries.GetUsecaseIdFromTypetbl4 : SQLQueries.GetUsecaseIdFromTypetbl3;
                // This connection targets the named library and is shared by both GetTypeTableData
                // calls. The finally block closes it.
                sqlCon = LibraryManagerDA.SqlConnectionOpen(libname);
                SqlCeResultSet rsUseCases = GetTypeTableData(query, deviceId, projstandard, sqlCon);

                // The list stays null until a query yields rows. The end of the method relies on
                // that null to return null for "nothing found".
                ObservableCollection<int> usecasesids = null;
                if (rsUseCases.HasRows)
                {
                    usecasesids = new ObservableCollection<int>();
                    while (rsUseCases.Read())
                    {
                        // Only the UsecaseId column of each type-table row is used.
                        usecasesids.Add((int)rsUseCases["UsecaseId"]);
                    }
                }
                // The first result set is closed before the second query runs on the same
                // connection.
                rsUseCases.Close();

                rsUseCases = GetTypeTableData(query1, deviceId, projstandard, sqlCon);

                if (rsUseCases.HasRows)
                {
                    if (usecasesids == null)
                    {
                        usecasesids = new ObservableCollection<int>();
                    }
                    // Ids from the second query are appended after those of the first, with no
                    // duplicate check. An id returned by both queries is therefore loaded and
                    // added twice.
                    while (rsUseCases.Read())
                    {
                        usecasesids.Add((int)rsUseCases["UsecaseId"]);
                    }
                }
                rsUseCases.Close();

                if (usecasesids != null)
                {
                    usecases = new ObservableCollection<Usecase>();
                    // Each id is fetched by GetUseCase on a new connection of its own to the same
                    // library, while sqlCon is still open. An id without a usecase row yields null
                    // and is skipped. If every lookup misses, an empty collection is returned
                    // rather than null.
                    foreach (int itm in usecasesids)
                    {
                        // GetUseCase catches nothing, so any exception there ends this whole
                        // method through the catch below.
                        Usecase usecase = GetUseCase(SQLQueries.GetAllUseCasesByUsecaseId, itm.ToString(CultureInfo.InvariantCulture), libname);
                        if (usecase != null)
                        {
                            usecases.Add(usecase);
                        }
                    }
                }
                return usecases;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (sqlCon != null)
                {
                    sqlCon.Close();
                }
            }
        }

        /// <summary>
        /// Gets the type table data.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="devId">The dev id.</param>
        /// <param name="standard">if set to <c>true</c> [standard].</param>
        /// <returns></returns>
        private static SqlCeResultSet GetTypeTableData(string query, string devId, bool standard, SqlCeConnection sqlCon)
        {
            // The caller closes the connection once the returned result set has been read. Only
            // the command is disposed.
            SqlCeCommand sqlCmd = new SqlCeCommand(query, sqlCon);
            sqlCmd.Parameters.AddWithValue("@DeviceId", devId);
            // The flag is bound as a bool. Any query string passed in must declare both @DeviceId
            // and @ISOStandard.
            sqlCmd.Parameters.AddWithValue("@ISOStandard", standard);
            SqlCeResultSet rsUseCases = sqlCmd.ExecuteResultSet(ResultSetOptions.Scrollable);
            sqlCmd.Dispose();
            return rsUseCases;
        }

        /// <summary>
        /// Gets the use case.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="usecaseId">The usecase id.</param>
        /// <param name="libname">The libname.</param>
        /// <returns></returns>
        private static Usecase GetUseCase(string query, string usecaseId, string libname = null)
        {
            // Returns null when the query yields no rows; otherwise it returns a Usecase filled
            // from the last row read. There is no try block, so open or read failures propagate to
            // the caller.
            Usecase usecase = null;
            // libname defaults to null and is passed unchanged to SqlConnectionOpen.
            SqlCeConnection sqlCon = LibraryManagerDA.SqlConnectionOpen(libname);

            SqlCeCommand sqlCmd = new SqlCeCommand(query, sqlCon);
            sqlCmd.Parameters.AddWithValue("@UsecaseId", usecaseId);
            SqlCeResultSet rsUseCases =
                sqlCmd.ExecuteResultSet(ResultSetOptions.Scrollable);

            if (rsUseCases.HasRows)
            {
                usecase = new Usecase();
                while (rsUseCases.Read())
                {
                    usecase.UsecaseId = (int)rsUseCases["UsecaseId"];
                    usecase.DeviceId = (int)rsUseCases["DeviceId"];
                    usecase.UsecaseName = (rsUseCases["UsecaseName"]).ToString();
                    usecase.Version = (rsUseCases["Version"]).ToString();
                    usecase.InputFunction = (bool)rsUseCases["InputFunction"];
                    usecase.LogicFunction = (bool)rsUseCases["LogicFunction"];
                    usecase.OutputFunction = (bool)rsUseCases["OutputFunction"];
                    usecase.Info = (rsUseCases["Info"]).ToString();
                    usecase.DeviceType = (int)rsUseCases["DeviceType"];
                    usecase.Children = (rsUseCases["Children"]).ToString();
                    usecase.ChannelNo = (int)rsUseCases["ChannelNo"];
                    usecase.Description =
                        (rsUseCases["Description"]).ToString();
                    usecase.Name_Key =
                        (Guid)rsUseCases["Name_Key"];
                    usecase.Description_Key =
                        (Guid)rsUseCases["Description_Key"];
                }
            }
            // The result set, command and connection are released in that order once the values
            // have been copied into the object.
            rsUseCases.Close();
            sqlCmd.Dispose();
            sqlCon.Close();
            return usecase;
        }

        /// <summary>
        /// Gets all usecases.
        /// </summary>
        /// <returns>List of Usecases.</returns>
        internal static ObservableCollection<Usecase> GetAllUsecases()
        {
            // Reads the whole Usecases table. Null comes back when no library file name is set or
            // after a logged failure. An empty table gives an empty collection.
            SqlCeConnection sqlCon = null;

            try
            {
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                {
                    return null;
                }

                sqlCon = LibraryManagerDA.SqlConnectionOpen();
                SqlCeCommand sqlCmd = new SqlCeCommand(SQLQueries.GetAllUseCases, sqlCon);
                SqlCeResultSet rsUseCases = sqlCmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                ObservableCollection<Usecase> usecases = new ObservableCollection<Usecase>();

                if (rsUseCases.HasRows)
                {
                    while (rsUseCases.Read())
                    {
                        Usecase usecase = new Usecase();
                        usecase.UsecaseId = (int)rsUseCases["UsecaseId"];
                        usecase.DeviceId = (int)rsUseCases["DeviceId"];
                        usecase.UsecaseName = (rsUseCases["UsecaseName"]).ToString();
                        usecase.Version = (rsUseCases["Version"]).ToString();
                        usecase.InputFunction = (bool)rsUseCases["InputFunction"];
                        usecase.LogicFunction = (bool)rsUseCases["LogicFunction"];
                        usecase.OutputFunction = (bool)rsUseCases["OutputFunction"];
                        usecase.Info = (rsUseCases["Info"]).ToString();
                        usecase.DeviceType = (int)rsUseCases["DeviceType"];
                        usecase.Children = (rsUseCases["Children"]).ToString();
                        usecase.ChannelNo = (int)rsUseCases["ChannelNo"];
                        usecase.Description = (rsUseCases["Description"]).ToString();
                        usecase.Name_Key = (Guid)rsUseCases["Name_Key"];
                        usecase.Description_Key =
                        (Guid)rsUseCases["Description_Key"];
                        usecases.Add(usecase);
                    }
                }

                sqlCon.Close();
                return usecases;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                return null;
            }
            finally
            {
                if (sqlCon != null)
                {
                    sqlCon.Close();
                }
            }
        }

        /// <summary>
        /// Updates the usecases channelno.
        /// </summary>
        /// <param name="usecaseId">The usecase id.</param>
        /// <param name="channelNo">The channel no.</param>
        /// <param name="Children">Children</param>
        /// <param name="deviceType">Device Type</param>
        internal static void UpdateUsecasesChannelNo(int usecaseId, int channelNo,
            string Children, int deviceType)
        {
            // Rewrites Children, ChannelNo and DeviceType of one usecase in a single statement;
            // only these three values and the id are bound. Failures are logged only.
            SqlCeConnection sqlCon = null;
            try
            {
                sqlCon = LibraryManagerDA.SqlConnectionOpen();
                SqlCeCommand sqlCmd =
                    new SqlCeCommand(SQLQueries.UpdateUsecasesChannelNo, sqlCon);
                sqlCmd.Parameters.AddWithValue("@Children", Children);
                sqlCmd.Parameters.AddWithValue("@ChannelNo", channelNo);
                sqlCmd.Parameters.AddWithValue("@DeviceType", deviceType);
                sqlCmd.Parameters.AddWithValue("@UsecaseId", usecaseId);
                sqlCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (sqlCon != null)
                {
                    sqlCon.Close();
                }
            }
        }

        /// <summary>
        /// AddUsecases
        /// </summary>
        /// <param name="table"></param>
        /// <param name="diacrdlist"></param>
        internal static void AddUsecases(DataTable table, Collection<string> diacrdlist)
        {
            // Imports usecases from table, reading cells by position: 0 device name, 1 identifier,
            // 2 device version, 3 usecase name, 4 description, 5 usecase version, 6 type text and
            // 9 category value. Each rejected row gets an entry through SCTcommon.WriteLogdata and
            // is skipped. Accepted rows are collected and stored together at the end.
            try
            {
                ObservableCollection<Device> devices = LibraryManagerDA.Devices;               
                SqlCeConnection sqlCon = LibraryManagerDA.SqlConnectionOpen();
                // The SELECT column list fixes the layout of UsecaseTable and therefore of
                // inputrow: 0 DeviceId, 1 UsecaseName, 2 InputFunction, 3 LogicFunction, 4
                // OutputFunction, 5 Info, 6 Version, 7 DeviceType, 8 ChannelNo, 9 Description.
                SqlCeDataAdapter da = new SqlCeDataAdapter(
                    "SELECT DeviceId, UsecaseName,InputFunction,LogicFunction,OutputFunction,Info,Version,DeviceType,ChannelNo,Description FROM [Usecases]", sqlCon);
                // The command builder derives the INSERT used by da.Update from this SELECT, so it
                // has to stay undisposed until Update has run.
                SqlCeCommandBuilder cb = new SqlCeCommandBuilder(da);
                DataTable UsecaseTable = new DataTable();
                // Filling the table with the stored rows lets the duplicate check below see
                // existing usecases as well as those accepted earlier in this import.
                da.Fill(UsecaseTable);
                int count = 0;
                // One buffer serves every accepted row. DataRowCollection.Add copies the values
                // into a new DataRow, so refilling inputrow later does not change rows already
                // added.
                object[] inputrow = new object[10];

                ObservableCollection<Category> categories = LibraryManagerDA.Categorys;
                foreach (DataRow row in table.Rows)
                {
                    // count is 1 on the first row, so the first two rows are never treated as
                    // data. Rows with an empty identifier cell are skipped without a log entry.
                    count++;
                    if (count > 2 && !string.IsNullOrEmpty(row.ItemArray[1].ToString()))
                    {
                        string identifier = (row.ItemArray[1].ToString()).Trim();
                        // A device matches only on the trimmed identifier, the untrimmed device
                        // name and a version built from the first three ValidateVersion parts
                        // joined with dots. For example, parts "2", "1" and "0" give "2.1.0".
                        string[] version = SCTcommon.ValidateVersion((row.ItemArray[2].ToString()), "");
                        Device device = devices.Where(dev => dev.Identifier.Equals(identifier) && dev.DeviceName.Equals
                                (row.ItemArray[0].ToString()) && dev.Version.Equals(version[0] + "." + version[1] + "." + version[2])).FirstOrDefault();
                        StringBuilder debuginfo = new StringBuilder();
                        debuginfo.Append(" ");
                        debuginfo.Append(Localization.Usc);
                        debuginfo.Append(" : ");

                        if (device == null)
                        {
                            // diacrdlist holds trimmed name, identifier and version concatenated
                            // without separators. A missing device whose key is listed is skipped
                            // silently. For example, name "Relay", identifier "R1" and version
                            // "1.0" give "RelayR11.0".
                            if (string.IsNullOrEmpty(diacrdlist.Where(d => d.Equals(row.ItemArray[0].ToString().Trim() +
                                row.ItemArray[1].ToString().Trim() + row.ItemArray[2].ToString().Trim())).FirstOrDefault()))
                            {
                                SCTcommon.WriteLogdata(
                                Localization.devID + (row.ItemArray[0].ToString()) + ", " + (row.ItemArray[1].ToString()) + ", " + (row.ItemArray[2].ToString()) + debuginfo.ToString() + (row.ItemArray[3].ToString()) + Localization.DevNotExist);
                            }
                        }
                        else if (string.IsNullOrEmpty(row.ItemArray[3].ToString()))
                        {
                            SCTcommon.WriteLogdata(
                            Localization.devID + device.DeviceName + ", " + device.Identifier + ", " + device.Version + debuginfo.ToString() + Localization.UscNameMiss);
                        }
                        else
                        {
                            // From here the row has a known device and a non-empty usecase name,
                            // which comes from cell 3.
                            inputrow[0] = device.DeviceId;
                            inputrow[1] = (row.ItemArray[3].ToString());
                            // Only the start of the device's category name sets the function
                            // flags, compared case-sensitively with an upper- or lower-case first
                            // letter. "Sensor…" sets input, "Logic…" sets logic, and "Actuator…"
                            // sets output. Any other name, an unknown category id or a null
                            // category list leaves all three false. For example, "sensors left"
                            // gives true, false, false, while "SENSOR" gives all false.
                            if (categories != null)
                            {
                                Category Cat = (categories.Where(cat => cat.CategoryId.Equals(device.CategoryId)).FirstOrDefault());
                                if (Cat != null)
                                {
                                    if (Cat.CategoryName.StartsWith("Sensor", StringComparison.InvariantCulture)
                                            || Cat.CategoryName.StartsWith("Sensors", StringComparison.InvariantCulture) || Cat.CategoryName.StartsWith("sensor", StringComparison.InvariantCulture)
                                       || Cat.CategoryName.StartsWith("sensors", StringComparison.InvariantCulture))
                                    {
                                        inputrow[2] = true;
                                        inputrow[3] = false;
                                        inputrow[4] = false;
                                    }
                                    else if (Cat.CategoryName.StartsWith("Logic", StringComparison.InvariantCulture)
                                        || Cat.CategoryName.StartsWith("Logics", StringComparison.InvariantCulture) || Cat.CategoryName.StartsWith("logic", StringComparison.InvariantCulture)
                                        || Cat.CategoryName.StartsWith("logics", StringComparison.InvariantCulture))
                                    {
                                        inputrow[3] = true;
                                        inputrow[2] = false;
                                        inputrow[4] = false;
                                    }
                                    else if (Cat.CategoryName.StartsWith("Actuator", StringComparison.InvariantCulture)
                                        || Cat.CategoryName.StartsWith("Actuators", StringComparison.InvariantCulture) || Cat.CategoryName.StartsWith("actuator", StringComparison.InvariantCulture)
                                        || Cat.CategoryName.StartsWith("actuators", StringComparison.InvariantCulture))
                                    {
                                        inputrow[4] = true;
                                        inputrow[3] = false;
                                        inputrow[2] = false;
                                    }
                                    else
                                    {
                                        inputrow[2] = false;
                                        inputrow[3] = false;
                                        inputrow[4] = false;
                                    }
                                }
                                else
                                {
                                    inputrow[2] = false;
                                    inputrow[3] = false;
                                    inputrow[4] = false;
                                }
                            }
                            else
                            {
                                inputrow[2] = false;
                                inputrow[3] = false;
                                inputrow[4] = false;
                            }
                            inputrow[5] = (row.ItemArray[9].ToString()); //// Category
                            // A non-empty category value that Calculations.Checkrange rejects
                            // stops the row with a log entry. An empty value passes and is stored
                            // as an empty Info.
                            if (!string.IsNullOrEmpty(row.ItemArray[9].ToString()) && !Calculations.Checkrange("Category", 0, row.ItemArray[9].ToString()))
                            {
                                SCTcommon.WriteLogdata(
                                Localization.devID + device.DeviceName + ", " + device.Identifier + ", " + device.Version + debuginfo.ToString() + inputrow[1].ToString() + Localization.CatNotVal);
                            }
                            else
                            {
                                // An empty usecase version cell falls back to the device's own
                                // version; any other value goes through Calculations.GetVersion.
                                inputrow[6] = string.IsNullOrEmpty(row.ItemArray[5].ToString()) ? device.Version : Calculations.GetVersion(row.ItemArray[5].ToString()); //// Version
                                if (!string.IsNullOrEmpty(row.ItemArray[6].ToString()))
                                {
                                    // getTypetableid returns 0 for unknown type text, and such a
                                    // row is dropped.
                                    inputrow[7] = getTypetableid(row.ItemArray[6].ToString());
                                    if ((int)inputrow[7] == 0)
                                    {
                                        SCTcommon.WriteLogdata(
                                        Localization.devID + device.DeviceName + ", " + device.Identifier + ", " + device.Version + debuginfo.ToString() + row.ItemArray[3].ToString() + Localization.InvDatatype);
                                        continue;
                                    }
                                    // The type must fit the device. IsSubsystem 1 accepts only
                                    // types 1 and 4, IsSubsystem 3 accepts only types 2 and 3, and
                                    // any other IsSubsystem value accepts every known type. For
                                    // example, "SE: Wearing" maps to 3, which a device with
                                    // IsSubsystem 1 rejects.
                                    if (((device.IsSubsystem == 1 && ((int)inputrow[7] != 1 && (int)inputrow[7] != 4)) ||
                                        (device.IsSubsystem == 3 && ((int)inputrow[7] != 2 && (int)inputrow[7] != 3))))
                                    {
                                        SCTcommon.WriteLogdata(
                                        Localization.devID + device.DeviceName + ", " + device.Identifier + ", " + device.Version + debuginfo.ToString() + row.ItemArray[3].ToString() + Localization.IncnsistntData);
                                        continue;
                                    }
                                }
                                else
                                {
                                    SCTcommon.WriteLogdata(
                                    Localization.devID + device.DeviceName + ", " + device.Identifier + ", " + device.Version + debuginfo.ToString() + row.ItemArray[3].ToString() + Localization.DataTypeMiss);
                                    continue;
                                }
                                // Imported usecases always start with channel number 0.
                                inputrow[8] = 0; //// ChannelNo
                                inputrow[9] = row.ItemArray[4].ToString(); //// Description

                                // A duplicate is a row with the same DeviceId and UsecaseName,
                                // compared as strings. Accepted rows enter UsecaseTable at once,
                                // so a repeated name for the same device within the import is also
                                // reported as existing. ToList never returns null, so only the
                                // count decides.
                                var found=(UsecaseTable.AsEnumerable().Where(t1 => t1.ItemArray[0].ToString().Equals(inputrow[0].ToString()) && t1.ItemArray[1].ToString().Equals(inputrow[1].ToString()))).ToList();

                                if (found != null && found.Count > 0)
                                {
                                    SCTcommon.WriteLogdata(
                                    Localization.devID + device.DeviceName + ", " + device.Identifier + ", " + device.Version + debuginfo.ToString() + row.ItemArray[3].ToString() + Localization.UscExists);
                                }
                                else
                                {
                                    UsecaseTable.Rows.Add(inputrow);
                                }
                            }
                        }
                    }
                }

                // All accepted rows are written in this single Update at the end. Any exception
                // before this point drops the whole import; the catch below writes it to the import
                // log, so the closing message points the user at the log.
                da.Update(UsecaseTable);
                // Runs only after the rows are stored. It receives the Usecases table name, its
                // name and description columns, and their key columns.
                LanguageDependentOperationsDA.AddImportedTexts("Usecases", "UsecaseName", "Name_Key", "Description", "Description_Key");
                da.Dispose();
                cb.Dispose();
                inputrow = null;
                sqlCon.Close();
                // Empties the category collection that was taken from LibraryManagerDA.Categorys
                // at the start.
                if (categories != null)
                {
                    categories.Clear();
                    categories = null;
                }
            }
            catch (Exception ex)
            {
                // The error goes both to the general error log and to the import log, with the
                // import marked unsuccessful.
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                SCTcommon.WriteLogdata(Localization.ImpUnsucc + ": " + ex.Message);
            }
        }

        /// <summary>
        /// getTypetableid
        /// </summary>
        /// <param name="devicetype"></param>
        /// <returns></returns>
        private static int getTypetableid(string devicetype)
        {
            // Maps the trimmed type text to a type id: the "SS:" texts give 1 or 4, the "SE:"
            // texts give 2 or 3, and anything else gives 0. Matching is exact and case-sensitive,
            // so "ss: SIL/PL" returns 0.
            switch (devicetype.Trim())
            {
                case "SS: SIL/PL":
                case "SS: SIL/Channel MTTFd":
                    return 1;
                case "SS: Fault exclusion":
                    return 4;
                case "SE: Non-wearing":
                case "SE: Fault exclusion":
                    return 2;
                case "SE: Wearing":
                    return 3;
                default:
                    return 0;
            }
        }
       
        /// <summary>
        /// Getusecasecount
        /// </summary>
        /// <returns></returns>
        public static int Getusecasecount()
        {
            // Counts the rows in Usecases. Any failure returns 0, so 0 also stands for an error.
            SqlCeConnection sqlCon = null;
            try
            {
                sqlCon = LibraryManagerDA.SqlConnectionOpen();
                // COUNT yields an int in SQL Server Compact, so the direct unboxing cast holds. A
                // different result type would throw and end in the catch with 0.
                return (int)new SqlCeCommand("Select COUNT(UsecaseId) from Usecases", sqlCon).ExecuteScalar();
            }
            catch
            {
                return 0; 
            }
            finally
            {
                if (sqlCon != null)
                {
                    sqlCon.Close();
                }
            }
        }

        /// <summary>
        /// UpdateUCDevid
        /// </summary>
        /// <param name="ucid"></param>
        /// <param name="devid"></param>
        internal static void UpdateUCDevid(int ucid, int devid)
        {
            // Moves one usecase to another device by rewriting its DeviceId. Failures are logged
            // only.
            SqlCeConnection sqlCon = null;

            try
            {
                sqlCon = LibraryManagerDA.SqlConnectionOpen();
                SqlCeCommand cmdUpdate = new SqlCeCommand(SQLQueries.UpdateUCDevid, sqlCon);

                cmdUpdate.Parameters.AddWithValue("@DeviceId", devid);
                cmdUpdate.Parameters.AddWithValue("@UsecaseId", ucid);
                cmdUpdate.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (sqlCon != null)
                {
                    sqlCon.Close();
                }
            }
        }
        #endregion

        /// <summary>
        /// UpdateUCVersion
        /// </summary>
        /// <param name="ucid"></param>
        /// <param name="version"></param>
        internal static void UpdateUCVersion(int ucid, string version)
        {
            // Changes only the Version column of one usecase. An id with no row affects nothing.
            SqlCeConnection sqlCon = null;

            try
            {
                sqlCon = LibraryManagerDA.SqlConnectionOpen();
                SqlCeCommand cmdUpdate = new SqlCeCommand("UPDATE [Usecases] SET [Version] = @Version WHERE UsecaseId = @UsecaseId", sqlCon);

                cmdUpdate.Parameters.AddWithValue("@Version", version);
                cmdUpdate.Parameters.AddWithValue("@UsecaseId", ucid);
                cmdUpdate.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (sqlCon != null)
                {
                    sqlCon.Close();
                }
            }
        }

        /// <summary>
        /// UpdateUCInfoconfig
        /// </summary>
        /// <param name="ucid"></param>
        /// <param name="Info"></param>
        internal static void UpdateUCInfoconfig(int ucid, string Info)
        {
            // Changes only the Info column of one usecase. Failures are logged only.
            SqlCeConnection sqlCon = null;

            try
            {
                sqlCon = LibraryManagerDA.SqlConnectionOpen();
                SqlCeCommand cmdUpdate = new SqlCeCommand("UPDATE [Usecases] SET [Info] = @Info WHERE UsecaseId = @UsecaseId", sqlCon);

                cmdUpdate.Parameters.AddWithValue("@Info", Info);
                cmdUpdate.Parameters.AddWithValue("@UsecaseId", ucid);
                cmdUpdate.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (sqlCon != null)
                {
                    sqlCon.Close();
                }
            }
        }

        /// <summary>
        /// Loads the child usecases of ParentId. Null comes back when no library file name is set,
        /// when ParentId is 0, when there are no rows, or on any failure, which here is not logged.
        /// Children and Description are not read, so those fields keep their default values.
        /// </summary>
        internal static ObservableCollection<Usecase> GetallchildUC(int ParentId)
        {
            SqlCeConnection sqlCon = null;

            try
            {
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                {
                    return null;
                }

                if (ParentId == 0)
                {
                    return null;
                }

                sqlCon = LibraryManagerDA.SqlConnectionOpen();
                SqlCeCommand sqlCmd = new SqlCeCommand(SQLQueries.GetChildusecasesforPUId, sqlCon);
                sqlCmd.Parameters.AddWithValue("@ParentId", ParentId);
                SqlCeResultSet rsUseCases = sqlCmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                ObservableCollection<Usecase> usecases = null;

                if (rsUseCases.HasRows)
                {
                    usecases = new ObservableCollection<Usecase>();
                    while (rsUseCases.Read())
                    {
                        Usecase usecase = new Usecase();
                        usecase.UsecaseId = (int)rsUseCases["UsecaseId"];
                        usecase.DeviceId = (int)rsUseCases["DeviceId"];
                        usecase.UsecaseName = (rsUseCases["UsecaseName"]).ToString();
                        usecase.Version = (rsUseCases["Version"]).ToString();
                        usecase.InputFunction = (bool)rsUseCases["InputFunction"];
                        usecase.LogicFunction = (bool)rsUseCases["LogicFunction"];
                        usecase.OutputFunction = (bool)rsUseCases["OutputFunction"];
                        usecase.Info = (rsUseCases["Info"]).ToString();
                        usecase.DeviceType = (int)rsUseCases["DeviceType"];
                        usecase.ChannelNo = (int)rsUseCases["ChannelNo"];
                        usecase.Name_Key = (Guid)rsUseCases["Name_Key"];
                        usecase.Description_Key =
                        (Guid)rsUseCases["Description_Key"];
                        usecases.Add(usecase);
                    }
                }

                sqlCon.Close();
                return usecases;
            }
            catch
            {
                return null;
            }
            finally
            {
                if (sqlCon != null)
                {
                    sqlCon.Close();
                }
            }
        }

        /// <summary>
        /// GetAllParentUsecases
        /// </summary>
        /// <param name="devid"></param>
        /// <returns></returns>
        internal static ObservableCollection<Usecase> GetAllParentUsecases(int devid, int parentId)
        {
            // Loads usecases of a device filtered by parentId; only devid 0 is rejected, and
            // parentId 0 is passed through. DeviceId, Children and Description are not read and
            // keep their defaults. No rows gives null rather than an empty collection.
            SqlCeConnection sqlCon = null;

            try
            {
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                {
                    return null;
                }

                if (devid == 0)
                {
                    return null;
                }

                sqlCon = LibraryManagerDA.SqlConnectionOpen();
                SqlCeCommand sqlCmd = new SqlCeCommand(SQLQueries.GetParentusecases, sqlCon);
                sqlCmd.Parameters.AddWithValue("@DeviceId", devid);
                sqlCmd.Parameters.AddWithValue("@ParentId", parentId);
                SqlCeResultSet rsUseCases = sqlCmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                ObservableCollection<Usecase> usecases = null;

                if (rsUseCases.HasRows)
                {
                    usecases = new ObservableCollection<Usecase>();
                    while (rsUseCases.Read())
                    {
                        Usecase usecase = new Usecase();
                        usecase.UsecaseId = (int)rsUseCases["UsecaseId"];
                        usecase.UsecaseName = (rsUseCases["UsecaseName"]).ToString();
                        usecase.Version = (rsUseCases["Version"]).ToString();
                        usecase.InputFunction = (bool)rsUseCases["InputFunction"];
                        usecase.LogicFunction = (bool)rsUseCases["LogicFunction"];
                        usecase.OutputFunction = (bool)rsUseCases["OutputFunction"];
                        usecase.Info = (rsUseCases["Info"]).ToString();
                        usecase.DeviceType = (int)rsUseCases["DeviceType"];
                        usecase.ChannelNo = (int)rsUseCases["ChannelNo"];
                        usecase.Name_Key = (Guid)rsUseCases["Name_Key"];
                        usecase.Description_Key =
                        (Guid)rsUseCases["Description_Key"];
                        usecases.Add(usecase);
                    }
                }

                sqlCon.Close();
                return usecases;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                return null;
            }
            finally
            {
                if (sqlCon != null)
                {
                    sqlCon.Close();
                }
            }
        }
    }
}
