/*
 * Reads and writes TypeTable3 rows in the library database (SQL Server Compact), builds TypeTable3
 * objects from them and imports such rows from a DataTable. Each database method opens its own
 * connection through LibraryManagerDA.SqlConnectionOpen, runs its command and closes the
 * connection before it returns, so no connection is shared between calls. Every select method
 * hands each result row to fillTypetabledata, which maps columns to properties by name. The import
 * method filters the incoming rows, matches them to known devices and use cases, and derives
 * reliability figures through Calculations. It then inserts the results through a data adapter,
 * marks each affected device and registers the imported texts. Exceptions are caught and not
 * rethrown, and most are logged, so callers see a failure only as a missing row or a null result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlServerCe;
using EVRIVIK.LibraryManager;
using EVRIVIK.Utilities;

namespace EVRIVIK.Library.Model
{
    /// <summary>
    /// Static data-access helpers for TypeTable3 with no fields, so calls do not depend on each
    /// other except through what the database holds.
    /// </summary>
    internal class TypeTable3DA
    {
        #region Insert Method

        /// <summary>
        /// Inserts one TypeTable3 row from the given object. The display texts (DCDescription,
        /// DocFileName, URI, TypeName, Description, IECname, IECdescription) are always written as
        /// empty strings, while their *_Key GUIDs come from the object.
        /// UpdateSubSystemElementTypeTable3 later writes those texts but binds no key. A failure is
        /// only logged, so the caller cannot tell whether the row was added.
        /// </summary>
        internal static void AddSubSystemElementTypeTable3(TypeTable3 typeTable3)
        {
            // Declared outside the try so the finally block can close it; it stays null if opening
            // fails, which the null check there allows for.
            SqlCeConnection sqlcon = null;

            try
            {
                sqlcon = LibraryManagerDA.SqlConnectionOpen();
                // Each value is bound as a named parameter, so the query text decides which column
                // each one reaches.
                SqlCeCommand cmd = new SqlCeCommand(SQLQueries.InsertTypeTable3, sqlcon);
                cmd.Parameters.AddWithValue("@UsecaseId", typeTable3.UsecaseId);
                cmd.Parameters.AddWithValue("@DeviceId", typeTable3.DeviceId);
                cmd.Parameters.AddWithValue("@RDF", typeTable3.RDF);
                cmd.Parameters.AddWithValue("@B10", typeTable3.B10);
                cmd.Parameters.AddWithValue("@B10d", typeTable3.B10d);
                cmd.Parameters.AddWithValue("@T1", typeTable3.T1);
                cmd.Parameters.AddWithValue("@DC", typeTable3.DC);
                cmd.Parameters.AddWithValue("@Days", typeTable3.Days);
                cmd.Parameters.AddWithValue("@Hours", typeTable3.Hours);
                cmd.Parameters.AddWithValue("@Time", typeTable3.Time);
                // A null nop is sent as an empty string; a non-empty nop such as "12" is passed
                // unchanged.
                cmd.Parameters.AddWithValue("@nop", (string.IsNullOrEmpty(typeTable3.nop) ? string.Empty : typeTable3.nop));
                cmd.Parameters.AddWithValue("@DCDescription", string.Empty);
                cmd.Parameters.AddWithValue("@DocFileName", string.Empty);
                cmd.Parameters.AddWithValue("@URI", string.Empty);
                cmd.Parameters.AddWithValue("@TypeName", string.Empty);
                cmd.Parameters.AddWithValue("@Description", string.Empty);
                cmd.Parameters.AddWithValue("@IconFileName", typeTable3.IconFileName);
                cmd.Parameters.AddWithValue("@ISOStandard", typeTable3.ISOStandard);
                cmd.Parameters.AddWithValue("@DCSelected", typeTable3.DCSelected);
                cmd.Parameters.AddWithValue("@DCRange", typeTable3.DCRange);
                cmd.Parameters.AddWithValue("@Lambda", typeTable3.Lambda);
                cmd.Parameters.AddWithValue("@LambdaD", typeTable3.LambdaD);
                cmd.Parameters.AddWithValue("@MTTF", typeTable3.MTTF);
                cmd.Parameters.AddWithValue("@MTTFd", typeTable3.MTTFd);
                cmd.Parameters.AddWithValue("@SFF", typeTable3.SFF);
                cmd.Parameters.AddWithValue("@T10d", typeTable3.T10d);
                cmd.Parameters.AddWithValue("@Operationtime", typeTable3.Operationtime);
                cmd.Parameters.AddWithValue("@Noofoperations", typeTable3.Noofoperations);
                cmd.Parameters.AddWithValue("@Operationunit", typeTable3.Operationtunit);
                cmd.Parameters.AddWithValue("@Noofoperationsunit", typeTable3.Noofoperationsunit);
                cmd.Parameters.AddWithValue("@ManualNop", typeTable3.ManualNop);
                cmd.Parameters.AddWithValue("@IECname", string.Empty);
                cmd.Parameters.AddWithValue("@IECdescription", string.Empty);
                // IECdoc and IECurl are null-checked here, while the update passes them unchanged.
                cmd.Parameters.AddWithValue("@IECdoc", (string.IsNullOrEmpty(typeTable3.IECDoc) ? string.Empty : typeTable3.IECDoc));
                cmd.Parameters.AddWithValue("@IECurl", (string.IsNullOrEmpty(typeTable3.IECurl) ? string.Empty : typeTable3.IECurl));
                cmd.Parameters.AddWithValue("@DCManual", typeTable3.DCManual);
                // The *_Key GUIDs are bound only on insert; this is the only method in this class
                // that supplies them.
                cmd.Parameters.AddWithValue("@TypeName_Key", typeTable3.TypeName_Key);
                cmd.Parameters.AddWithValue("@Description_Key", typeTable3.Description_Key);
                cmd.Parameters.AddWithValue("@DocFileName_Key", typeTable3.DocFileName_Key);
                cmd.Parameters.AddWithValue("@Uri_Key", typeTable3.Uri_Key);
                cmd.Parameters.AddWithValue("@IECname_Key",typeTable3.IECname_Key);
                cmd.Parameters.AddWithValue("@IECdescription_Key", typeTable3.IECdescription_Key);
                cmd.Parameters.AddWithValue("@DCDescription_Key", typeTable3.DCDescription_Key);
                // Any exception from the insert, such as one raised by the database, goes to the
                // catch below and is only logged.
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                //Close Database Connection
                if (sqlcon != null) sqlcon.Close();
            }
        }

        #endregion

        #region Update Method

        /// <summary>
        /// Update sseTypetabl3 data into Library DB from selected object
        /// </summary>
        /// <param name="typeTable3">Reference Object for Type Table 3</param>
        internal static void UpdateSubSystemElementTypeTable3(TypeTable3 typeTable3)
        {
            SqlCeConnection sqlconnection = null;
            try
            {
                sqlconnection = LibraryManagerDA.SqlConnectionOpen();

                // No Id parameter is bound, so which row changes depends on what the query matches
                // among these parameters.
                SqlCeCommand command = new SqlCeCommand(SQLQueries.UpdateTypeTable3, sqlconnection);
                command.Parameters.AddWithValue("@DeviceId", typeTable3.DeviceId);
                command.Parameters.AddWithValue("@RDF", typeTable3.RDF);
                command.Parameters.AddWithValue("@B10", typeTable3.B10);
                command.Parameters.AddWithValue("@B10d", typeTable3.B10d);
                command.Parameters.AddWithValue("@T1", typeTable3.T1);
                command.Parameters.AddWithValue("@DC", typeTable3.DC);
                command.Parameters.AddWithValue("@Days", typeTable3.Days);
                command.Parameters.AddWithValue("@Hours", typeTable3.Hours);
                command.Parameters.AddWithValue("@Time", typeTable3.Time);
                command.Parameters.AddWithValue("@nop", (string.IsNullOrEmpty(typeTable3.nop) ? string.Empty : typeTable3.nop));
                command.Parameters.AddWithValue("@DCDescription", typeTable3.DCDescription);
                // A null DocFileName is written as an empty string, while a null DCDescription is
                // passed as it is.
                command.Parameters.AddWithValue("@DocFileName", (typeTable3.DocFileName == null ? string.Empty : typeTable3.DocFileName));
                // The URLink property feeds the @URI parameter; fillTypetabledata reads the URI
                // column back into URLink.
                command.Parameters.AddWithValue("@URI", (typeTable3.URLink == null ? string.Empty : typeTable3.URLink));
                command.Parameters.AddWithValue("@TypeName", typeTable3.TypeName);
                command.Parameters.AddWithValue("@Description", typeTable3.Description);
                command.Parameters.AddWithValue("@IconFileName", typeTable3.IconFileName);
                command.Parameters.AddWithValue("@ISOStandard", typeTable3.ISOStandard);
                command.Parameters.AddWithValue("@DCSelected", typeTable3.DCSelected);
                command.Parameters.AddWithValue("@DCRange", typeTable3.DCRange);
                command.Parameters.AddWithValue("@Lambda", typeTable3.Lambda);
                command.Parameters.AddWithValue("@LambdaD", typeTable3.LambdaD);
                command.Parameters.AddWithValue("@MTTF", typeTable3.MTTF);
                command.Parameters.AddWithValue("@MTTFd", typeTable3.MTTFd);
                command.Parameters.AddWithValue("@SFF", typeTable3.SFF);
                command.Parameters.AddWithValue("@T10d", typeTable3.T10d);
                command.Parameters.AddWithValue("@Operationtime", typeTable3.Operationtime);
                command.Parameters.AddWithValue("@Noofoperations", typeTable3.Noofoperations);
                command.Parameters.AddWithValue("@Operationunit", typeTable3.Operationtunit);
                command.Parameters.AddWithValue("@Noofoperationsunit", typeTable3.Noofoperationsunit);
                command.Parameters.AddWithValue("@UsecaseId", typeTable3.UsecaseId);
                command.Parameters.AddWithValue("@ManualNop", typeTable3.ManualNop);
                // The IEC texts are passed unchanged here, with no null-to-empty step as on
                // insert.
                command.Parameters.AddWithValue("@IECname", typeTable3.IECname);
                command.Parameters.AddWithValue("@IECdescription", typeTable3.IECdescription);
                command.Parameters.AddWithValue("@IECdoc", typeTable3.IECDoc);
                command.Parameters.AddWithValue("@IECurl", typeTable3.IECurl);
                command.Parameters.AddWithValue("@DCManual", typeTable3.DCManual);

                // Any failure is logged in the catch and not reported to the caller.
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                // Closing in finally releases the connection on both the success and the failure
                // path.
                if (sqlconnection != null) sqlconnection.Close();
            }
        }

        #endregion

        #region Delete Method

        /// <summary>
        /// Delete sseTypetabl3 data from Library DB as per Typetable3Id
        /// </summary>
        /// <param name="Typetable3Id">reference Typetable3Id</param>
        internal static void DeleteSSETypeTable3(string Typetable3Id
)
        {
            SqlCeConnection sqlconnection = null;

            try
            {
                sqlconnection = LibraryManagerDA.SqlConnectionOpen();


                // Removes the row or rows matching the given id; the id is bound as a string.
                SqlCeCommand command = new SqlCeCommand(SQLQueries.DeleteSSETypeTable3, sqlconnection);
                command.Parameters.AddWithValue("@Typetable3Id", Typetable3Id);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (sqlconnection != null) sqlconnection.Close();
            }
        }

        /// <summary>
        /// Delete all sseTypetabl3 data from Library DB as per device id
        /// </summary>
        /// <param name="deviceid">reference integer device id</param>
        internal static void DeleteallSSETypeTable3(int deviceid)
        {
            SqlCeConnection sqlconnection = null;

            try
            {
                sqlconnection = LibraryManagerDA.SqlConnectionOpen();


                // Removes every TypeTable3 row bound to the given device id in one command.
                SqlCeCommand command = new SqlCeCommand(SQLQueries.Deletealltype3bydevid, sqlconnection);
                command.Parameters.AddWithValue("@Deviceid", deviceid);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (sqlconnection != null) sqlconnection.Close();
            }
        }

        /// <summary>
        /// Removes every TypeTable3 row bound to the given use case id. Like the other deletes, it
        /// swallows errors after logging them.
        /// </summary>
        internal static void DeleteSSEType3forUsecase(int usecaseid)
        {
            SqlCeConnection sqlconnection = null;

            try
            {
                sqlconnection = LibraryManagerDA.SqlConnectionOpen();


                SqlCeCommand command = new SqlCeCommand(SQLQueries.Deletetyp3forusecase, sqlconnection);
                command.Parameters.AddWithValue("@Usecaseid", usecaseid);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (sqlconnection != null) sqlconnection.Close();
            }
        }
        #endregion  

        #region Select Method

        /// <summary>
        /// Gets all data of TypeTable3 based on usecase id from Library DB
        /// </summary>
        /// <param name="usecaseId">Reference object of id to select all data of TypeTable3 from Library DB</param>
        /// <returns>return ObservableCollection of Object Typetable3</returns>

        internal static ObservableCollection<TypeTable3> GetAllTypeTable3ByUsecaseId(string usecaseId)
        {
            SqlCeConnection sqlcon = null;

            try
            {
                ObservableCollection<TypeTable3> items = null;
                // Without a library file there is no database to query, so null is returned before
                // any connection is opened.
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                    return null;

                // The id "0" is treated as no use case and yields null without a query.
                if (usecaseId == "0")
                    return null;

                sqlcon = LibraryManagerDA.SqlConnectionOpen();

                SqlCeCommand cmd = new SqlCeCommand(SQLQueries.GetAllTypeTable3ByUsecaseId, sqlcon);
                cmd.Parameters.AddWithValue("@usecaseId", usecaseId);

                // The result set is only read forward, once, to build the collection.
                SqlCeResultSet comp = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                TypeTable3 typeTable3 = null;
                // items stays null when no row matches, so callers get null both for "nothing
                // found" and for failure, never an empty collection.
                if (comp.HasRows)
                {
                    items = new ObservableCollection<TypeTable3>();
                    while (comp.Read())
                    {
                        typeTable3 = new TypeTable3();
                       // Each row gets its own TypeTable3, so the collection holds independent
                       // objects.
                       fillTypetabledata(typeTable3, comp);
                        items.Add(typeTable3);
                    }
                }
                // There is no finally here; the connection is closed explicitly on success and in
                // the catch on error.
                sqlcon.Close();
                return items;
            }
            catch (Exception)
            {
                // The exception is discarded without logging, and control falls through to the
                // final return null.
                if (sqlcon != null) sqlcon.Close();
            }
            return null;
        }

        /// <summary>
        /// Works like GetAllTypeTable3ByUsecaseId, but runs the GetAllTypetabl3byUCandISOstd query
        /// and passes libname to SqlConnectionOpen. The LibraryFileName and "0" checks still apply
        /// whatever libname is. Results are null when nothing matches or on any error, which is
        /// swallowed without logging.
        /// </summary>
        internal static ObservableCollection<TypeTable3> GetAllTypeTable3ByUsecaseandISOstd(string usecaseId, bool standard,string libname =null)
        {
            SqlCeConnection sqlcon = null;

            try
            {
                ObservableCollection<TypeTable3> items = null;
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                    return null;

                if (usecaseId == "0")
                    return null;

                // libname defaults to null when the caller omits it.
                sqlcon = LibraryManagerDA.SqlConnectionOpen(libname);

                SqlCeCommand cmd = new SqlCeCommand(SQLQueries.GetAllTypetabl3byUCandISOstd, sqlcon);
                cmd.Parameters.AddWithValue("@usecaseId", usecaseId);

                SqlCeResultSet comp = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                TypeTable3 typeTable3 = null;
                if (comp.HasRows)
                {
                    items = new ObservableCollection<TypeTable3>();
                    while (comp.Read())
                    {
                        typeTable3 = new TypeTable3();
                        fillTypetabledata(typeTable3, comp);
                        items.Add(typeTable3);
                    }
                }
                sqlcon.Close();
                return items;
            }
            catch (Exception)
            {
                if (sqlcon != null) sqlcon.Close();
            }
            return null;
        }


        /// <summary>
        /// Gets all data of TypeTable3 based on device id from Library DB
        /// </summary>
        /// <param name="DeviceId">Reference object of id to select all data of TypeTable3 from Library DB</param>
        /// <returns>return ObservableCollection of Object Typetable3</returns>

        internal static ObservableCollection<TypeTable3> GetAllTypeTable3ByDeviceId(string DeviceId)
        {
            SqlCeConnection sqlcon = null;

            try
            {
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                    return null;

                // "0" is treated as no device and yields null without a query.
                if (DeviceId == "0")
                    return null;

                sqlcon = LibraryManagerDA.SqlConnectionOpen();

                SqlCeCommand cmd = new SqlCeCommand(SQLQueries.GetAllTypeTable3ByDeviceId, sqlcon);
                cmd.Parameters.AddWithValue("@DeviceId", DeviceId);

                SqlCeResultSet comp = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                // Left null when no row matches, so an unknown device also returns null.
                ObservableCollection<TypeTable3> items = null; ;
                if (comp.HasRows)
                {
                    items = new ObservableCollection<TypeTable3>();
                    while (comp.Read())
                    {
                        TypeTable3 typeTable3 = new TypeTable3();
                        fillTypetabledata(typeTable3, comp);
                        items.Add(typeTable3);
                    }
                }
                sqlcon.Close();
                return items;
            }
            catch (Exception ex)
            {
                // Unlike the use-case lookups, this method logs the error before returning null.
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                if (sqlcon != null) sqlcon.Close();
                return null;
            }
        }

        /// <summary>
        /// Gets all data of TypeTable3 based on TypeTable3 id from Library DB
        /// </summary>
        /// <param name="typeTable3Id">Reference object of id to select all data of TypeTable3 from Library DB</param>
        /// <returns>return TypeTable3 Object with data</returns>

        internal static TypeTable3 GetAllTypeTable3ByTypeTable3Id(string typeTable3Id)
        {
            // Unlike the other selects, this one has no LibraryFileName or "0" guard and always
            // attempts the query.
            SqlCeConnection sqlcon = null;

            try
            {
                sqlcon = LibraryManagerDA.SqlConnectionOpen();

                SqlCeCommand cmd = new SqlCeCommand(SQLQueries.GetAllTypeTable3ByTypeTable3Id, sqlcon);
                cmd.Parameters.AddWithValue("@Id", typeTable3Id);

                SqlCeResultSet comp = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                TypeTable3 typeTable3 = null;
                if (comp.HasRows)
                {
                    // A single object is created before the loop; if several rows matched, each
                    // Read refills it, so the last row's values win.
                    typeTable3 = new TypeTable3();
                    while (comp.Read())
                    {
                        fillTypetabledata(typeTable3, comp);
                    }
                }
                sqlcon.Close();
                // Null when no row matches or when an error occurs.
                return typeTable3;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                if (sqlcon != null) sqlcon.Close();
                return null;
            }
        }

        /// <summary>
        /// Gets all data of TypeTable3 from Library DB
        /// </summary>
        /// <returns>return ObservableCollection of Object Typetable3</returns>

        internal static ObservableCollection<TypeTable3> GetAllTypeTable3()
        {
            SqlCeConnection sqlcon = null;

            try
            {
                // Null without a library file, as in the other selects.
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                    return null;
                sqlcon = LibraryManagerDA.SqlConnectionOpen();
                SqlCeCommand cmd = new SqlCeCommand(SQLQueries.GetAllTypeTable3, sqlcon);

                // Reads every TypeTable3 row in the database with no filter.
                SqlCeResultSet comp = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                ObservableCollection<TypeTable3> items = null;
                if (comp.HasRows)
                {
                    items = new ObservableCollection<TypeTable3>();
                    while (comp.Read())
                    {
                        TypeTable3 typeTable3 = new TypeTable3();
                        fillTypetabledata(typeTable3, comp);
                        items.Add(typeTable3);
                    }
                }
                // The result set and command are disposed only on the success path; the connection
                // is handled by both this close and the finally.
                comp.Dispose();
                cmd.Dispose();
                sqlcon.Close();
                return items;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                return null;
            }
            finally
            {
                // Closes only a connection still open, so the explicit close on the success path
                // is not repeated.
                if ((sqlcon != null) && (sqlcon.State != ConnectionState.Closed)) sqlcon.Close();
            }
        }
        /// <summary>
        /// Copies the row the reader is currently on into the given object, matching columns by
        /// name. The caller must already have called Read. Numeric, bool and Guid columns are cast
        /// directly, so a NULL in any of them throws InvalidCastException, which the calling
        /// selects catch and turn into null. Text columns go through ToString, so a NULL there
        /// becomes an empty string.
        /// </summary>
        internal static void fillTypetabledata(TypeTable3 typeTable3,SqlCeResultSet reader)
        {
            typeTable3.Id = (int)reader["Id"];
            typeTable3.UsecaseId = (int)reader["UsecaseId"];
            typeTable3.DeviceId = (int)reader["DeviceId"];
            typeTable3.RDF = (double)reader["RDF"];
            typeTable3.B10 = (double)reader["B10"];
            typeTable3.B10d = (double)reader["B10d"];
            typeTable3.T1 = (double)reader["T1"];
            typeTable3.DC = (double)reader["DC"];
            typeTable3.Days = (double)reader["Days"];
            typeTable3.Hours = (double)reader["Hours"];
            typeTable3.Time = (double)reader["Time"];
            typeTable3.nop = reader["nop"].ToString();
            typeTable3.DCDescription = reader["DCDescription"].ToString();
            typeTable3.DocFileName = reader["DocFileName"].ToString();
            // The URI column fills URLink, the same property the update binds to @URI.
            typeTable3.URLink = reader["URI"].ToString();
            typeTable3.TypeName = reader["TypeName"].ToString();
            typeTable3.Description = reader["Description"].ToString();
            typeTable3.IconFileName = reader["IconFileName"].ToString();
            typeTable3.ISOStandard = (bool)reader["ISOStandard"];
            typeTable3.DCSelected = (int)reader["DCSelected"];
            typeTable3.DCRange = reader["DCRange"].ToString();
            typeTable3.Lambda = (double)reader["Lambda"];
            typeTable3.LambdaD = (double)reader["LambdaD"];
            typeTable3.MTTF = (double)reader["MTTF"];
            typeTable3.MTTFd = (double)reader["MTTFd"];
            typeTable3.SFF = (double)reader["SFF"];
            typeTable3.T10d = (double)reader["T10d"];
            typeTable3.Operationtime = (double)reader["Operationtime"];
            typeTable3.Noofoperations = (double)reader["Noofoperations"];
            // The Operationunit column fills the property spelled Operationtunit, as on insert and
            // update.
            typeTable3.Operationtunit = (int)reader["Operationunit"];
            typeTable3.Noofoperationsunit = (int)reader["Noofoperationsunit"];
            typeTable3.ManualNop = (bool)reader["ManualNop"];
            typeTable3.IECname = reader["IECname"].ToString();
            typeTable3.IECdescription = reader["IECdescription"].ToString();
            typeTable3.IECDoc = reader["IECdoc"].ToString();
            typeTable3.IECurl = reader["IECurl"].ToString();
            typeTable3.DCManual = (bool)reader["DCManual"];
            // Keys are read as Guid; a row written without them cannot be loaded by this method.
            typeTable3.TypeName_Key =(Guid) reader["TypeName_Key"];
            typeTable3.Description_Key = (Guid)reader["Description_Key"];
            typeTable3.DocFileName_Key = (Guid)reader["DocFileName_Key"];
            typeTable3.Uri_Key = (Guid)reader["Uri_Key"];
            typeTable3.IECname_Key = (Guid)reader["IECname_Key"];
            typeTable3.IECdescription_Key = (Guid)reader["IECdescription_Key"];
            typeTable3.DCDescription_Key = (Guid)reader["DCDescription_Key"];
        }

        #endregion

        #region Import or Export method
        /// <summary>
        /// Imports TypeTable3 rows from table for the devices and use cases it can match. Rows that
        /// fail validation or matching are skipped one by one, while the rest are collected and
        /// inserted together in one Update. Devices that receive rows are then marked, and the
        /// imported texts are registered. Errors are logged, never thrown.
        /// </summary>
        internal static void AddTypetable3datas(DataTable table,List<Usecase> usecaselst)
        {
            SqlCeConnection sqlcon = null;
            try
            {
                sqlcon = LibraryManagerDA.SqlConnectionOpen();
                // The adapter's query both fills the schema of exportdatatable and is the base
                // from which the command builder derives the insert used by Update.
                SqlCeDataAdapter typetable3da = new SqlCeDataAdapter(SQLQueries.InsertImportType3data, sqlcon);
                // The command builder derives the insert command that Update uses for rows added
                // to exportdatatable.
                SqlCeCommandBuilder cb = new SqlCeCommandBuilder(typetable3da);
                DataTable exportdatatable = new DataTable();
                object[] values = null;
                // Fill gives exportdatatable the columns of the query in order. Rows.Add(values)
                // fills those columns positionally, so slot i of values lands in column i.
                typetable3da.Fill(exportdatatable);
                // Keeps only rows whose column 6 starts with this prefix. The comparison uses the
                // invariant culture and is case-sensitive.
                IList<DataRow> importdatalist = table.AsEnumerable().Where(t3 => (t3.ItemArray[6].ToString()).StartsWith("SE: Wearing", StringComparison.InvariantCulture)).ToList();
                if (importdatalist != null)
                    values = new object[30];
                else
                    return;
                // Shared device list used to resolve each incoming row to a device.
                ObservableCollection<Device> Devices = LibraryManagerDA.Devices;
                foreach (var row in importdatalist)
                {
                    // The device is matched on the trimmed identifier in column 1 and on the
                    // version in column 2.
                    string devname = row.ItemArray[1].ToString().Trim();
                    var version = SCTcommon.ValidateVersion(row.ItemArray[2].ToString(),"");
                    // The version parts are joined with dots before comparison; parts "2", "1" and
                    // "0" give "2.1.0", which must equal device.Version exactly.
                    var device = Devices.Where(dev => dev.Identifier.Equals(devname) && dev.Version.Equals(version[0] + "." + version[1] + "." + version[2])).FirstOrDefault();
                    // Rows with no matching device, or whose device has IsSubsystem equal to 1,
                    // are skipped.
                    if (device != null && device.IsSubsystem != 1)
                    {
                        // The use case must match column 3 exactly by name and belong to the
                        // matched device.
                        Usecase usecase = usecaselst.Where(uc => uc.UsecaseName.Equals(row.ItemArray[3].ToString()) && uc.DeviceId == device.DeviceId).FirstOrDefault();
                        if (usecase != null)
                        {
                            // One values array is reused for every row. Rows.Add builds a new
                            // DataRow from it, and every slot from 0 to 29 is reassigned on each
                            // path that reaches Rows.Add.
                            values[0] = usecase.DeviceId;
                            values[1] = usecase.UsecaseId;
                            // Builds the "; <Usc> : " fragment used only in the failure message in
                            // the catch below.
                            StringBuilder firstExpceptionWords = new StringBuilder();
                            firstExpceptionWords.Append(";");
                            firstExpceptionWords.Append(" ");
                            firstExpceptionWords.Append(Localization.Usc);
                            firstExpceptionWords.Append(" : ");
                            // Validate stores the parsed value into the slot by ref and returns
                            // false to skip the row. An exception from Validate or a Calc method
                            // is caught below and skips only this row.
                            try
                            {
                                // RDF (column 26), B10d (column 27) and lifetime (column 28) must
                                // all validate before anything is derived from them.
                                if (!Calculations.Validate("RDF", row.ItemArray[26].ToString().Trim(), device, usecase.UsecaseName, ref values[3]))
                                    continue;

                                if (!Calculations.Validate("B10d", row.ItemArray[27].ToString().Trim(), device, usecase.UsecaseName, ref values[4]))
                                    continue;

                                if (!Calculations.Validate("Lifetime", row.ItemArray[28].ToString().Trim(), device, usecase.UsecaseName, ref values[5]))
                                    continue;

                                // Slot 6 first takes a plain numeric conversion of column 29, so
                                // the SFF calculation below can read it as a double.
                                values[6] = SCTcommon.Convertstringtodouble(row.ItemArray[29].ToString());

                                // B10 is derived from B10d in slot 4 and RDF in slot 3. The double
                                // casts rely on Validate having stored doubles there.
                                values[10] = Calculations.CalcB10((double)values[4], (double)values[3]);

                                // The derived figures need nop from column 31. The order matters:
                                // MTTFd in slot 2 feeds LambdaD and MTTF, and LambdaD in slot 14
                                // feeds Lambda.
                                if (!string.IsNullOrEmpty(row.ItemArray[31].ToString().Trim()))
                                {

                                    if (!Calculations.Validate("nop", row.ItemArray[31].ToString().Trim(), device, usecase.UsecaseName, ref values[8]))
                                        continue;

                                    values[2] = Calculations.CalcMTTFd((double)values[4], (double)values[8]);

                                    values[14] = Calculations.CalcLambdaD((double)values[2]);

                                    values[18] = Calculations.CalcMTTF((double)values[2], (double)values[3]);

                                    values[15] = Calculations.CalcLambda((double)values[14], (double)values[3]);

                                    // SFF uses RDF and the DC in slot 6, not the derived figures.
                                    values[17] = Calculations.CalcSFF((double)values[3], (double)values[6]);

                                }
                                else
                                {
                                    // Without nop, every derived slot is 0 and slot 8 holds an
                                    // empty string rather than a number.
                                    values[8] = "";
                                    values[2] = 0;
                                    values[14] = 0;
                                    values[18] = 0;
                                    values[15] = 0;
                                    values[17] = 0;
                                }
                                // DC is validated only after the derived figures, so the validated
                                // value replaces slot 6 for the stored row, while SFF above was
                                // computed from the plain conversion.
                                if (!string.IsNullOrEmpty(row.ItemArray[29].ToString()))
                                {
                                    if (!Calculations.Validate("DC", row.ItemArray[29].ToString(), device, usecase.UsecaseName, ref values[6]))
                                        continue;
                                }
                            }
                            catch
                            {
                                // Logs the device name, identifier and version, the fragment built
                                // above, the use case name and the ImpFail text, then moves on to
                                // the next row.
                                SCTcommon.WriteLogdata(Localization.devID + device.DeviceName
                            + ", " + device.Identifier + ", " + device.Version + firstExpceptionWords.ToString() + usecase.UsecaseName + Localization.ImpFail);
                                   continue;
                            }
                            // The text of column 30 goes into slots 7, 25 and 28.
                            values[7] = row.ItemArray[30].ToString();
                            values[28] = values[7];
                            // Slots 9, 26 and 29 are set to true for every imported row, and the
                            // slots set to 0 here are the same for every row.
                            values[9] = true;
                            values[11] = 0;
                            values[12] = 0;
                            values[13] = 0;
                            values[16] = 0;

                            // T10d is B10d over the operations a year; without nop it is 0.
                            values[19] = Calculations.CalcT10d((double)values[4], values[8] as double? ?? 0);
                            values[20] = 0;
                            values[21] = 0;
                            values[22] = 0;
                            values[23] = 0;
                            // The text of column 0 goes into slot 24 and slot 27.
                            values[24] = row.ItemArray[0].ToString();
                            values[27] = values[24]; //DCDescription key
                            values[25] = row.ItemArray[30].ToString();
                            values[26] = true;
                            values[29] = true;
                            // Only rows that passed every check reach this point and are added to
                            // exportdatatable.
                            exportdatatable.Rows.Add(values);
                        }
                    }
                }
                // Update runs only when something was collected, and it inserts all added rows in
                // one call.
                if (exportdatatable.Rows.Count > 0)
                    typetable3da.Update(exportdatatable);
                // Runs for every row in exportdatatable, with slot 0 holding the device id. A
                // device with several imported rows is updated once per row.
                foreach ( var dr in exportdatatable.Rows)
                    LibraryManagerDA.UpdateDeviceIsSubSystem(((DataRow)dr).ItemArray[0].ToString(),3, (int)SysElements.WearingUnit); //update isSubsystem as 3=contains typetable3 data.
                values = null;
                // Runs after Update has written the rows, passing the table name followed by pairs
                // of text column and key column.
                LanguageDependentOperationsDA.AddImportedTexts("TypeTable3", "TypeName", "TypeName_Key", "Description", "Description_Key", "DCDescription", "DCDescription_Key", "IECname", "IECname_Key", "IECdescription", "IECdescription_Key");
                typetable3da.Dispose();
                cb.Dispose();

            }
            catch (Exception ex)
            {
                // Catches failures in opening, Fill, Update or the steps after it. Rows already
                // written by Update stay in the database, and the error goes to both ErrorLog and
                // the import log.
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                SCTcommon.WriteLogdata(Localization.ImpUnsucc + ": " + ex.Message);
            }
            finally
            {
                // Closes the connection on every path, including an early return.
                if(sqlcon!=null)
                sqlcon.Close();
            }
        }
        #endregion
    }
}
