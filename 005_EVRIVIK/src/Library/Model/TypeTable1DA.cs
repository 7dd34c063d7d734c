/*
 * Reads, writes and bulk-imports the subsystem type-table rows kept in the library database's
 * TypeTable1 table. The static add, update and delete methods each open a connection, bind a
 * TypeTable1 object or an id to a named query, run it, and always close the connection. Failures
 * are written to the error log and not rethrown. The read methods map each result row to a
 * TypeTable1 through fillTypetabledata and return null for no rows, a "0" id, a missing library
 * file or any error. The instance import method turns spreadsheet rows into table rows in two
 * passes, first the ISO rows and then the IEC rows, and marks each imported device afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Linq;
using System.Text;
using EVRIVIK.CoreCalculation;
using EVRIVIK.Library.Model;
using EVRIVIK.Utilities;

namespace EVRIVIK.Library.Model
{
    /// <summary>
    /// The static members need no instance. Only the spreadsheet import is an instance method,
    /// because it keeps the calculation object in a field.
    /// </summary>
    internal class TypeTable1DA
    {
        #region Create Typetable
        /// <summary>
        /// Created on first use inside AddTypetable1datas and reused by later imports on the same
        /// instance. It turns category, MTTFd, DC and CCF score into a PFHd value and a PL.
        /// </summary>
        private CalcChannelMTTFD calculate;

        #region Add Typetable
        /// <summary>
        /// Inserts one row built from every stored property of typeTable1. Its Id is not bound, so
        /// the query decides the new row's Id.
        /// </summary>
        internal static void AddSubSystemTypeTable1(TypeTable1 typeTable1)
        {
            // The connection is opened outside the try, so an exception while opening reaches the
            // caller instead of the error log.
            SqlCeConnection connection = LibraryManagerDA.SqlConnectionOpen();
            try
            {
                SqlCeCommand command = new SqlCeCommand(LibraryManager.SQLQueries.InsertTypeTable1, connection);
                command.Parameters.AddWithValue("@UsecaseId", typeTable1.UsecaseId);
                command.Parameters.AddWithValue("@DeviceId", typeTable1.DeviceId);
                command.Parameters.AddWithValue("@PL", typeTable1.PL);
                command.Parameters.AddWithValue("@SILCL", typeTable1.SILCL);
                command.Parameters.AddWithValue("@PFHD", typeTable1.PFHD);
                command.Parameters.AddWithValue("@MTTFd", typeTable1.MTTFd);
                command.Parameters.AddWithValue("@HFT", typeTable1.HFT);
                // A null, empty or "-" SFF is stored as an empty string. For example, "-" becomes
                // "" and "90" stays "90". T2 and DC below follow the same rule.
                command.Parameters.AddWithValue("@SFF", (string.IsNullOrEmpty(typeTable1.SFF) || typeTable1.SFF.Equals("-")) ? string.Empty : typeTable1.SFF);
                command.Parameters.AddWithValue("@CCFScore", typeTable1.CCFScore);
                command.Parameters.AddWithValue("@CCFtableISO", typeTable1.CCFtableISO);
                command.Parameters.AddWithValue("@CCFtableIEC", typeTable1.CCFtableIEC);
                command.Parameters.AddWithValue("@CCFfactor", typeTable1.CCFfactor);
                command.Parameters.AddWithValue("@T2", (string.IsNullOrEmpty(typeTable1.T2) || typeTable1.T2.Equals("-")) ? string.Empty : typeTable1.T2);
                command.Parameters.AddWithValue("@T2index", typeTable1.T2index);
                command.Parameters.AddWithValue("@TM", typeTable1.TM);
                command.Parameters.AddWithValue("@T1", typeTable1.T1);
                command.Parameters.AddWithValue("@DC", (string.IsNullOrEmpty(typeTable1.DC) || typeTable1.DC.Equals("-")) ? string.Empty : typeTable1.DC);
                command.Parameters.AddWithValue("@Category", typeTable1.Category);
                command.Parameters.AddWithValue("@EffectiveCategory", typeTable1.EffectiveCategory);
                command.Parameters.AddWithValue("@ChannelCount", typeTable1.ChannelCount);
                command.Parameters.AddWithValue("@ISOSubsystemMode", typeTable1.ISOSubsystemMode);
                // The four text columns DocFileName, URI, TypeName and Description are always
                // written empty on insert. The matching _Key Guids at the end are taken from the
                // object.
                command.Parameters.AddWithValue("@DocFileName", string.Empty);
                command.Parameters.AddWithValue("@URI", string.Empty);
                command.Parameters.AddWithValue("@TypeName", string.Empty);
                command.Parameters.AddWithValue("@Description", string.Empty);
                command.Parameters.AddWithValue("@IconFileName", typeTable1.IconFileName);
                command.Parameters.AddWithValue("@ISOStandard", typeTable1.ISOStandard);
                command.Parameters.AddWithValue("@Requirements", typeTable1.Requirements);
                command.Parameters.AddWithValue("@LinkPFHd", typeTable1.LinkPFHd);
                command.Parameters.AddWithValue("@ManualCCF", typeTable1.ManualCCF);
                command.Parameters.AddWithValue("@Symmetrization", typeTable1.Symmetrization);
                command.Parameters.AddWithValue("@ExtendedMTTFd", typeTable1.ExtendedMTTFd);
                command.Parameters.AddWithValue("@SimplifiedPFHd", typeTable1.SimplifiedPFHd);
                command.Parameters.AddWithValue("@TypeName_Key", typeTable1.TypeName_Key);
                command.Parameters.AddWithValue("@Description_Key", typeTable1.Description_Key);
                command.Parameters.AddWithValue("@DocFileName_Key", typeTable1.DocFileName_Key);
                command.Parameters.AddWithValue("@Uri_Key", typeTable1.Uri_Key);
                // Any database error ends up in the catch, which logs it. The caller gets no sign
                // that the insert failed.
                command.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                }
            }
        }
        #endregion

        #region Edit Typetable
        /// <summary>
        /// Overwrites the row whose Id is typeTable1.Id with the object's values. Unlike the
        /// insert, the four _Key Guids are not bound here.
        /// </summary>
        internal static void UpdateSubSystemTypeTable1(TypeTable1 typeTable1)
        {
            SqlCeConnection connection = LibraryManagerDA.SqlConnectionOpen();
            try
            {
                SqlCeCommand command = new SqlCeCommand(LibraryManager.SQLQueries.UpdateTypeTable1, connection);
                command.Parameters.AddWithValue("@UsecaseId", typeTable1.UsecaseId);
                command.Parameters.AddWithValue("@DeviceId", typeTable1.DeviceId);
                command.Parameters.AddWithValue("@PL", typeTable1.PL);
                command.Parameters.AddWithValue("@SILCL", typeTable1.SILCL);
                command.Parameters.AddWithValue("@PFHD", typeTable1.PFHD);
                command.Parameters.AddWithValue("@MTTFd", typeTable1.MTTFd);
                command.Parameters.AddWithValue("@HFT", typeTable1.HFT);
                // Only null becomes empty here; a "-" SFF is written as it stands. T2 and DC are
                // passed without any mapping.
                command.Parameters.AddWithValue("@SFF", !string.IsNullOrEmpty(typeTable1.SFF) ? typeTable1.SFF : string.Empty);
                command.Parameters.AddWithValue("@CCFScore", typeTable1.CCFScore);
                command.Parameters.AddWithValue("@CCFtableISO", typeTable1.CCFtableISO);
                command.Parameters.AddWithValue("@CCFtableIEC", typeTable1.CCFtableIEC);
                command.Parameters.AddWithValue("@CCFfactor", typeTable1.CCFfactor);
                command.Parameters.AddWithValue("@T2", typeTable1.T2);
                command.Parameters.AddWithValue("@T2index", typeTable1.T2index);
                command.Parameters.AddWithValue("@TM", typeTable1.TM);
                command.Parameters.AddWithValue("@T1", typeTable1.T1);
                command.Parameters.AddWithValue("@DC", typeTable1.DC);
                command.Parameters.AddWithValue("@Category", typeTable1.Category);
                command.Parameters.AddWithValue("@EffectiveCategory", typeTable1.EffectiveCategory);
                command.Parameters.AddWithValue("@ChannelCount", typeTable1.ChannelCount);
                command.Parameters.AddWithValue("@ISOSubsystemMode", typeTable1.ISOSubsystemMode);
                // As on insert, the four text columns are reset to empty strings on every update.
                command.Parameters.AddWithValue("@DocFileName", string.Empty);
                command.Parameters.AddWithValue("@Uri", string.Empty);
                command.Parameters.AddWithValue("@TypeName", string.Empty);
                command.Parameters.AddWithValue("@Description", string.Empty);
                command.Parameters.AddWithValue("@IconFileName", typeTable1.IconFileName);
                command.Parameters.AddWithValue("@ISOStandard", typeTable1.ISOStandard);
                // The row to change is chosen by this Id. It is bound by name among the other
                // parameters.
                command.Parameters.AddWithValue("@Id", typeTable1.Id);
                command.Parameters.AddWithValue("@Requirements", typeTable1.Requirements);
                command.Parameters.AddWithValue("@LinkPFHd", typeTable1.LinkPFHd);
                command.Parameters.AddWithValue("@ManualCCF", typeTable1.ManualCCF);
                command.Parameters.AddWithValue("@Symmetrization", typeTable1.Symmetrization);
                command.Parameters.AddWithValue("@ExtendedMTTFd", typeTable1.ExtendedMTTFd);
                command.Parameters.AddWithValue("@SimplifiedPFHd", typeTable1.SimplifiedPFHd);
                command.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                // Errors are only logged, so a failed update leaves the stored row unchanged and
                // the caller is not told.
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                }
            }
        }
        #endregion

        #region DeleteSubsystemTypetable
        /// <summary>
        /// Deletes by type-table id, passed as a string. The int overload below deletes by use
        /// case, so the argument's type picks the query.
        /// </summary>
        internal static void DeleteSSTypeTable1(string Typetable1Id)
        {
            SqlCeConnection connection = LibraryManagerDA.SqlConnectionOpen();
            try
            {
                SqlCeCommand command = new SqlCeCommand(LibraryManager.SQLQueries.DeleteSSTypeTable1, connection);
                command.Parameters.AddWithValue("@Typetable1Id", Typetable1Id);
                command.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Runs the DeleteSSType1 query with a use case id, for the type-table rows of that use
        /// case.
        /// </summary>
        internal static void DeleteSSTypeTable1(int usecaseId)
        {
            SqlCeConnection connection = LibraryManagerDA.SqlConnectionOpen();
            try
            {
                SqlCeCommand command = new SqlCeCommand(LibraryManager.SQLQueries.DeleteSSType1, connection);
                command.Parameters.AddWithValue("@UsecaseId", usecaseId);
                command.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Runs the DeleteallTypetbl1 query with a device id, for all type-table rows linked to
        /// that device.
        /// </summary>
        internal static void DeleteallSSTypeTable1bydevid(int deviceId)
        {
            SqlCeConnection connection = LibraryManagerDA.SqlConnectionOpen();
            try
            {
                SqlCeCommand command = new SqlCeCommand(LibraryManager.SQLQueries.DeleteallTypetbl1, connection);
                command.Parameters.AddWithValue("@DeviceId", deviceId);
                command.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                }
            }
        }
        #endregion

        #region GetSubSystemTypeTable1

        /// <summary>
        /// Returns every type-table row for one use case, or null. libname is passed on to
        /// SqlConnectionOpen, so the read can target a library other than the default one.
        /// </summary>
        internal static ObservableCollection<TypeTable1> GetAllTypeTable1ByUsecaseId(string usecaseId, string libname = null)
        {
            SqlCeConnection connection = null;
            try
            {
                // Without a library file name there is nothing to query, so null is returned
                // before any connection is opened.
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                {
                    return null;
                }
                // The id "0" is treated as no use case and gives null without a query.
                if (usecaseId == "0")
                {
                    return null;
                }

                connection = LibraryManagerDA.SqlConnectionOpen(libname);
                SqlCeCommand selectCmd = new SqlCeCommand(LibraryManager.SQLQueries.GetAllTypeTable1ByUsecaseId, connection);
                selectCmd.Parameters.AddWithValue("@usecaseId", usecaseId);
                // A scrollable result set is used only to test HasRows and read forward. Each row
                // is copied into a new object by fillTypetabledata.
                SqlCeResultSet result = selectCmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                ObservableCollection<TypeTable1> typeTable1Collection = null;
                // Without rows the collection stays null rather than empty, so callers must check
                // for null both for no data and for an error.
                if (result.HasRows)
                {
                    typeTable1Collection = new ObservableCollection<TypeTable1>();
                    while (result.Read())
                    {
                        TypeTable1 typeTable1 = new TypeTable1();
                        fillTypetabledata(typeTable1, result);

                        typeTable1Collection.Add(typeTable1);
                    }
                }
                // The connection is closed here on success and in the catch on failure; there is
                // no finally block.
                connection.Close();
                return typeTable1Collection;
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                if (connection != null)
                {
                    connection.Close();
                }
                // Any failure, including a cast error in fillTypetabledata, gives null after
                // logging, the same as the no-rows case.
                return null;
            }
        }

        /// <summary>
        /// Same flow as the use-case lookup, filtered by device id, and always against the default
        /// library.
        /// </summary>
        internal static ObservableCollection<TypeTable1> GetAllTypeTable1ByDeviceId(string deviceId)
        {
            SqlCeConnection connection = null;
            try
            {
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                {
                    return null;
                }
                // A device id of "0" short-circuits to null like the use-case id.
                if (deviceId == "0")
                {
                    return null;
                }

                connection = LibraryManagerDA.SqlConnectionOpen();
                SqlCeCommand selectCmd = new SqlCeCommand(LibraryManager.SQLQueries.GetAllTypeTable1ByDeviceId, connection);
                selectCmd.Parameters.AddWithValue("@DeviceId", deviceId);
                SqlCeResultSet result = selectCmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                ObservableCollection<TypeTable1> typeTable1Collection = null;
                if (result.HasRows)
                {
                    typeTable1Collection = new ObservableCollection<TypeTable1>();
                    while (result.Read())
                    {
                        TypeTable1 typeTable1 = new TypeTable1();
                        fillTypetabledata(typeTable1, result);

                        typeTable1Collection.Add(typeTable1);
                    }
                }
                connection.Close();
                return typeTable1Collection;
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                if (connection != null)
                {
                    connection.Close();
                }
                return null;
            }
        }

        /// <summary>
        /// Returns one row by numeric Id, or null when no row matches or an error occurs.
        /// </summary>
        internal static TypeTable1 GetAllTypeTable1ById(int Id)
        {
            SqlCeConnection connection = null;
            try
            {
                connection = LibraryManagerDA.SqlConnectionOpen();
                SqlCeCommand selectCmd = new SqlCeCommand(LibraryManager.SQLQueries.GetTypeTable1ById, connection);
                selectCmd.Parameters.AddWithValue("@Id", Id);
                SqlCeResultSet result = selectCmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                TypeTable1 typeTable1 = null;
                if (result.HasRows)
                {
                    typeTable1 = new TypeTable1();
                    // Each row read overwrites the same object, so if the query returned several
                    // rows the last one would be returned.
                    while (result.Read())
                    {
                        fillTypetabledata(typeTable1, result);

                    }
                }
                connection.Close();
                return typeTable1;
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                if (connection != null)
                {
                    connection.Close();
                }
                return null;
            }
        }

        /// <summary>
        /// Copies one result row into typeTable1, reading every column by name. A column missing
        /// from the query's results makes the indexer throw, and the caller's catch then returns
        /// null.
        /// </summary>
        internal static void fillTypetabledata(TypeTable1 typeTable1, SqlCeResultSet result)
        {
            // The int, double, bool and Guid columns use direct casts. A DBNull or a value of
            // another stored type throws InvalidCastException. The string columns use ToString, so
            // DBNull becomes "".
            typeTable1.Id = (int)result["Id"];
            typeTable1.UsecaseId = (int)result["UsecaseId"];
            typeTable1.DeviceId = (int)result["DeviceId"];
            typeTable1.PL = result["PL"].ToString();
            typeTable1.SILCL = result["SILCL"].ToString();
            typeTable1.PFHD = (double)result["PFHD"];
            typeTable1.MTTFd = (double)result["MTTFd"];
            typeTable1.HFT = (double)result["HFT"];
            typeTable1.SFF = result["SFF"].ToString();
            typeTable1.CCFScore = (double)result["CCFScore"];
            // The two CCF table columns are named with parentheses in the database. They map to
            // the CCFtableISO and CCFtableIEC properties.
            typeTable1.CCFtableISO = result["CCFtable(ISO)"].ToString();
            typeTable1.CCFtableIEC = result["CCFtable(IEC)"].ToString();
            typeTable1.CCFfactor = (double)result["CCFfactor"];
            typeTable1.T2 = result["T2"].ToString();
            typeTable1.T2index = (int)result["T2index"];
            typeTable1.TM = (double)result["TM"];
            typeTable1.T1 = (double)result["T1"];
            typeTable1.DC = result["DC"].ToString();
            typeTable1.Category = result["Category"].ToString();
            typeTable1.EffectiveCategory = result["EffectiveCategory"].ToString();
            typeTable1.ChannelCount = (int)result["ChannelCount"];
            typeTable1.ISOSubsystemMode = (int)result["ISOSubsystemMode"];
            typeTable1.DocFileName = result["DocFileName"].ToString();
            // The database column URI fills the URLink property. The other properties keep their
            // column names.
            typeTable1.URLink = result["URI"].ToString();
            typeTable1.TypeName = result["TypeName"].ToString();
            typeTable1.Description = result["Description"].ToString();
            typeTable1.IconFileName = result["IconFileName"].ToString();
            typeTable1.ISOStandard = (bool)result["ISOStandard"];
            typeTable1.Requirements = result["Requirements"].ToString();
            typeTable1.LinkPFHd = (bool)result["LinkPFHd"];
            typeTable1.ManualCCF = (bool)result["ManualCCF"];
            typeTable1.Symmetrization = (bool)result["Symmetrization"];
            typeTable1.ExtendedMTTFd = (bool)result["ExtendedMTTFd"];
            typeTable1.SimplifiedPFHd = (bool)result["SimplifiedPFHd"];
            typeTable1.TypeName_Key = (Guid)result["TypeName_Key"];
            typeTable1.Description_Key = (Guid)result["Description_Key"];
            typeTable1.DocFileName_Key = (Guid)result["DocFileName_Key"];
            typeTable1.Uri_Key = (Guid)result["Uri_Key"];
        }
        #endregion
        #endregion

        #region Typetable Excel-import
        /// <summary>
        /// Imports spreadsheet rows into TypeTable1 and marks each matching device. Only rows whose
        /// column 6 starts with "SS: SIL/PL" or "SS: SIL/Channel MTTFd" are read. Each pass finds
        /// the device by identifier and version, requires IsSubsystem 1, and finds the use case by
        /// name on that device. Rows that fail any check are skipped, mostly with a log line. Rows
        /// that pass are collected in a DataTable and written with one adapter Update.
        /// </summary>
        internal void AddTypetable1datas(DataTable table, List<Usecase> usecaselst)
        {
            // Used only by the ISO pass; the IEC pass opens its own connection after this one is
            // closed.
            SqlCeConnection connection = LibraryManagerDA.SqlConnectionOpen();
            try
            {
                // The column order in this SELECT defines newRow's slots: 0 DeviceId, 1 UsecaseId,
                // 2 PL, 3 PFHD, 4 Category, 5 T1, 6 CCFScore, 7 MTTFd, 8 DC, 9 Description, 10
                // ISOSubsystemMode, 11 ISOStandard, 12 HFT, 13 SFF, 14 CCFfactor, 15 TM, 16 T2, 17
                // ChannelCount, 18 SILCL, 19 TypeName, 20 LinkPFHd, 21 T2index, 22 Requirements,
                // 23 ManualCCF, 24 Symmetrization, 25 ExtendedMTTFd, 26 SimplifiedPFHd, 27
                // EffectiveCategory.
                var da = new SqlCeDataAdapter("SELECT DeviceId, UsecaseId,PL,PFHD,Category,T1,CCFScore,MTTFd,DC,Description,ISOSubsystemMode,ISOStandard,HFT,SFF,CCFfactor,TM,T2,ChannelCount,SILCL,TypeName,LinkPFHd,T2index,Requirements,ManualCCF,Symmetrization,ExtendedMTTFd,SimplifiedPFHd,EffectiveCategory FROM [TypeTable1]", connection);
                // The command builder derives the INSERT that da.Update needs from the SELECT. It
                // must exist before Update is called.
                var cb = new SqlCeCommandBuilder(da);
                if (calculate == null)
                {
                    calculate = new CalcChannelMTTFD();
                }
                // Devices are matched against this in-memory list, not queried per row.
                ObservableCollection<Device> devices = LibraryManagerDA.Devices;

                var dt = new DataTable();
                // One array of 28 values, one per selected column, is reused for every row.
                // Rows.Add copies the values into a new DataRow. Slots not set in an iteration
                // keep the previous row's values.
                object[] newRow = new object[28];
                // Fill is used for the schema that the command builder needs. The loaded rows are
                // removed, as in the second pass, so dt holds only the rows added below.
                da.Fill(dt);
                dt.Rows.Clear();
                // Spreadsheet columns used in this pass: 0 type name, 1 identifier, 2 version, 3
                // use case name, 6 kind, 7 PL, 8 PFHd, 9 category, 10 lifetime or TM, 11 CCF
                // score, 12 MTTFd, 13 DC, 14 description.
                var rows = table.AsEnumerable().Where(t1 => t1.ItemArray[6].ToString().StartsWith("SS: SIL/PL", StringComparison.InvariantCulture) || t1.ItemArray[6].ToString().StartsWith("SS: SIL/Channel MTTFd", StringComparison.InvariantCulture));
                // Prefix for the use case part of each log line, built once and appended to per
                // skipped row.
                var deviceName = new StringBuilder().Append(";").Append(" ").Append(Localization.Usc).Append(":");
                foreach (var row in rows)
                {
                    var identifier = row.ItemArray[1].ToString().Trim();
                    var version = SCTcommon.ValidateVersion(row.ItemArray[2].ToString(), "");
                    // The first three elements returned by ValidateVersion are joined with dots.
                    // Elements 1, 2 and 0 therefore match only a device whose Version is exactly
                    // "1.2.0" and whose Identifier equals the trimmed text.
                    var device = devices.Where(dev => dev.Identifier.Equals(identifier) && dev.Version.Equals(version[0] + "." + version[1] + "." + version[2])).FirstOrDefault();
                    if (device == null)
                    {
                        continue;
                    }
                    // Devices not marked as subsystems (IsSubsystem other than 1) are skipped
                    // without a log entry.
                    if (device.IsSubsystem != 1)
                    {
                        continue;
                    }
                    // The use case must match by exact name and belong to the device just found.
                    // The same name on another device does not match.
                    var usecase = usecaselst.Where(uc => uc.UsecaseName.Equals(row.ItemArray[3].ToString()) && uc.DeviceId == device.DeviceId).FirstOrDefault();
                    if (usecase == null)
                    {
                        continue;
                    }
                    newRow[0] = usecase.DeviceId;
                    newRow[1] = usecase.UsecaseId;
                    // PL and category are copied as text first. The Channel MTTFd branch later
                    // replaces the PL with the calculated one.
                    newRow[2] = row.ItemArray[7].ToString();
                    newRow[4] = row.ItemArray[9].ToString();
                    // Any exception inside this try, such as a bad number conversion or cast,
                    // silently skips the current row. The import goes on with the next row.
                    try
                    {
                        // Channel MTTFd rows start with PFHD 0, because the value is calculated
                        // below. PL rows take it from column 8.
                        newRow[3] = (row.ItemArray[6].ToString().Contains("Channel MTTFd")) ? 0 : SCTcommon.Convertstringtodouble(row.ItemArray[8].ToString());
                       
                        if (row.ItemArray[6].ToString().Contains("Channel MTTFd"))
                        {
                            // In the Channel MTTFd branch the category is required to pass the
                            // range check. An invalid one is logged and the row dropped.
                            if (!LibraryManager.Calculations.Checkrange("Category", 0, row.ItemArray[9].ToString()))
                            {
                                EVRIVIK.Utilities.SCTcommon.WriteLogdata(Localization.devID + device.DeviceName + ", " + device.Identifier + ", " + device.Version + deviceName + usecase.UsecaseName + Localization.ISOCAtNotVal);
                                continue;
                            }

                            // Validate checks the text and, on success, writes the value through
                            // its ref argument into the given slot. The later casts to float and
                            // double read these slots.
                            if (!LibraryManager.Calculations.Validate("Lifetime", row.ItemArray[10].ToString().Trim(), device, usecase.UsecaseName, ref newRow[15], "ISO data", ""))
                            continue;

                            // Raw CCF score, replaced below by Validate when the category needs a
                            // CCF check.
                            newRow[6] = SCTcommon.Convertstringtodouble(row.ItemArray[11].ToString());

                            if (!LibraryManager.Calculations.Validate("MTTFd", row.ItemArray[12].ToString().Trim(), device, usecase.UsecaseName, ref newRow[7], "ISO data", ""))
                            continue;

                            if (!LibraryManager.Calculations.Validate("DC", row.ItemArray[13].ToString().Trim(), device, usecase.UsecaseName, ref newRow[8], "ISO data", ""))
                            continue;
                         
                            // The CCF score is validated only for a non-empty category other than
                            // "1" or "B". For "B" the converted raw score is kept.
                            if (!string.IsNullOrEmpty(newRow[4].ToString()) && !newRow[4].ToString().Equals("1") && !newRow[4].ToString().Equals("B"))
                            {
                                if (!LibraryManager.Calculations.Validate("CCF", row.ItemArray[11].ToString().Trim(), device, usecase.UsecaseName, ref newRow[6], "ISO data", ""))
                                continue;
                            }

                            // These three receive, by ref, the calculated PFHd, the resulting PL
                            // and a message.
                            float value = 0;
                            string platpfhd = string.Empty;
                            string message = string.Empty;
                            // The category, MTTFd, DC and CCF score are passed to the calculation,
                            // which returns the PFHd value, the resulting PL and a message.
                            // The earlier Validate calls have left these slots as numbers, which
                            // are converted without the current culture's separators.
                            calculate.GetPLPFHd((string)newRow[4], Convert.ToSingle(newRow[7], CultureInfo.InvariantCulture), Convert.ToSingle(newRow[8], CultureInfo.InvariantCulture), Convert.ToSingle(newRow[6], CultureInfo.InvariantCulture), ref value, ref platpfhd, ref message);
                            newRow[3] = value;
                            newRow[2] = platpfhd;
                            // Channel MTTFd rows get ISOSubsystemMode 2 and ManualCCF true. The PL
                            // branch sets mode 1 instead.
                            newRow[10] = 2;
                            newRow[23] = true;
                            // The calculation's message, or "" when there is none, becomes
                            // EffectiveCategory.
                            newRow[27] = (string.IsNullOrEmpty(message)) ? string.Empty : message;
                        }
                        else
                        {
                            // A PL row is dropped without a log line only when it has neither a
                            // non-zero PFHd nor a PL text. For example, PFHd "0" with PL "" skips
                            // the row, while PFHd "0" with PL "d" goes on to the checks.
                            if (string.IsNullOrEmpty(newRow[3].ToString()) || (double)newRow[3] == 0)
                            {
                                if (string.IsNullOrEmpty(row.ItemArray[7].ToString()))
                                {
                                    continue;
                                }
                            }
                                // A PL that fails the range check is logged with the device and
                                // use case and the row is dropped.
                                if (!LibraryManager.Calculations.Checkrange("PL", 0, row.ItemArray[7].ToString()))
                                {
                                    SCTcommon.WriteLogdata(Localization.devID + device.DeviceName + ", " + device.Identifier + ", " + device.Version + deviceName + usecase.UsecaseName + Localization.PLnotVal);
                                    continue;
                                }
                                // An empty category is allowed here. A non-empty one must pass the
                                // range check.
                                if (!string.IsNullOrEmpty(newRow[4].ToString()) && !LibraryManager.Calculations.Checkrange("Category", 0, newRow[4].ToString()))
                                {
                                    SCTcommon.WriteLogdata(Localization.devID + device.DeviceName + ", " + device.Identifier + ", " + device.Version + deviceName + usecase.UsecaseName + Localization.ISOCAtNotVal);
                                    continue;
                                }

                            // TM and CCF score are converted first. The Validate calls below
                            // replace them when they succeed.
                            newRow[15] = SCTcommon.Convertstringtodouble(row.ItemArray[10].ToString());
                            newRow[6] = SCTcommon.Convertstringtodouble(row.ItemArray[11].ToString());
                            // The PL text is passed as the last argument, so the PFHd check can
                            // take the row's PL into account.
                            if (!LibraryManager.Calculations.Validate("PFHd", row.ItemArray[8].ToString().Trim(), device, usecase.UsecaseName, ref newRow[3], "ISO data", newRow[2].ToString()))
                            continue;
                            if (!LibraryManager.Calculations.Validate("TM", row.ItemArray[10].ToString().Trim(), device, usecase.UsecaseName, ref newRow[15], "ISO data", "")) continue;

                            // As in the other branch, CCF is checked only for categories other
                            // than empty, "1" or "B". ManualCCF becomes true only when a CCF score
                            // was given. Otherwise it keeps the value left in the slot.
                            if (!string.IsNullOrEmpty(newRow[4].ToString()) && !newRow[4].ToString().Equals("1") && !newRow[4].ToString().Equals("B"))
                            {
                                if (!LibraryManager.Calculations.Validate("CCF", row.ItemArray[11].ToString().Trim(), device, usecase.UsecaseName, ref newRow[6], "ISO data", ""))
                                continue;
                                if (!string.IsNullOrEmpty(row.ItemArray[11].ToString()))
                                {
                                    newRow[23] = true;
                                }
                            }
                            else
                            {
                                // For an empty category, "1" or "B", ManualCCF is cleared.
                                newRow[23] = false;
                            }

                            // PL rows store mode 1 and no MTTFd or DC. Their EffectiveCategory is
                            // the given category.
                            newRow[10] = 1;
                            newRow[7] = 0;
                            newRow[8] = 0;
                            newRow[27] = newRow[4];
                        }
                    }
                    catch  
                    {
                        // A bare catch drops the row with no log entry.
                        continue;
                    }
                    
                    // Defaults shared by both ISO kinds: T1 0, ISOStandard true, HFT, SFF,
                    // CCFfactor, T2 and ChannelCount 0, T2index 4, and all option flags except
                    // ManualCCF false.
                    newRow[5] = 0;
                    newRow[9] = row.ItemArray[14].ToString();
                    newRow[11] = true;
                    newRow[12] = 0;
                    newRow[13] = 0;
                    newRow[14] = 0;
                    newRow[16] = 0;
                    newRow[17] = 0;
                    // The type name is taken from spreadsheet column 0 and the description from
                    // column 14.
                    newRow[19] = row.ItemArray[0].ToString();
                    newRow[20] = false;
                    newRow[21] = 4;
                    // Requirements are built from the category text. A null left in slot 4 is
                    // passed through the string cast unchanged.
                    newRow[22] = SCTcommon.GetdefaultRequirementList((string)newRow[4]);
                    newRow[24] = false;
                    newRow[25] = false;
                    newRow[26] = false;
                    dt.Rows.Add(newRow);

                }
                // Rows are written only when at least one row passed. The adapter inserts each
                // added row in a single Update call.
                if (dt.Rows.Count > 0)
                {
                    da.Update(dt);
                }
                // The adapter and builder are released and the connection closed before the
                // devices are updated, because that update uses its own access.
                da.Dispose();
                cb.Dispose();
                newRow = null;

                connection.Close();
                // dt holds only the rows imported in this pass, so only their devices are marked.
                foreach (DataRow dr in dt.Rows)
                {
                    // Each device with an imported ISO row is marked as a subsystem with 1 as the
                    // third argument. A device with several rows is updated once per row.
                    LibraryManagerDA.UpdateDeviceIsSubSystem(dr.ItemArray[0].ToString(), 1, 1);
                }
                dt.Clear();
                dt.Dispose();

                // The IEC pass repeats the device and use-case matching on a new connection and
                // adapter.
                connection = LibraryManagerDA.SqlConnectionOpen();
                // This SELECT omits Requirements, so the slots from 22 on move down by one: 22
                // ManualCCF, 23 Symmetrization, 24 ExtendedMTTFd, 25 SimplifiedPFHd, 26
                // EffectiveCategory. Slots 0 to 21 keep the ISO pass layout.
                da = new SqlCeDataAdapter("SELECT DeviceId, UsecaseId,PL,PFHD,Category,T1,CCFScore,MTTFd,DC,Description,ISOSubsystemMode,ISOStandard,HFT,SFF,CCFfactor,TM,T2,ChannelCount,SILCL,TypeName,LinkPFHd,T2index,ManualCCF,Symmetrization,ExtendedMTTFd,SimplifiedPFHd,EffectiveCategory FROM [TypeTable1]", connection);
                cb = new SqlCeCommandBuilder(da);
                dt = new DataTable();
                da.Fill(dt);
                dt.Rows.Clear();
                // The same kind filter as before. Only rows with a SIL in column 15 are written in
                // this pass, so a spreadsheet row can give both an ISO and an IEC record.
                rows = table.AsEnumerable().Where(t1 => t1.ItemArray[6].ToString().StartsWith("SS: SIL/PL", StringComparison.InvariantCulture) || t1.ItemArray[6].ToString().StartsWith("SS: SIL/Channel MTTFd", StringComparison.InvariantCulture));
                // 27 slots, one per column of the second SELECT.
                newRow = new object[27];
                foreach (var row in rows)
                {
                    var identifier = row.ItemArray[1].ToString().Trim();
                    var version = SCTcommon.ValidateVersion(row.ItemArray[2].ToString(), "");
                    var device = devices.Where(dev => dev.Identifier.Equals(identifier) && dev.Version.Equals(version[0] + "." + version[1] + "." + version[2])).FirstOrDefault();
                    if (device == null)
                    {
                        continue;
                    }
                    if (device.IsSubsystem != 1)
                    {
                        continue;
                    }
                    var usecase = usecaselst.Where(uc => uc.UsecaseName.Equals(row.ItemArray[3].ToString()) && uc.DeviceId == device.DeviceId).FirstOrDefault();
                    if (usecase == null)
                    {
                        continue;
                    }
                    newRow[0] = usecase.DeviceId;
                    newRow[1] = usecase.UsecaseId;
                    // IEC columns: 15 SIL, 16 PFHd, 17 HFT, 18 CCF, 19 SFF, 20 DC, 21 T1, 22 T2,
                    // 23 description. Rows without a SIL are ignored in this pass.
                    if (!string.IsNullOrEmpty(row.ItemArray[15].ToString()))
                    {
                        // SILCL comes from GetSIL. PFHD, T1 and the description are read before
                        // any validation.
                        newRow[18] = LibraryManager.Calculations.GetSIL(row.ItemArray[15].ToString().Trim());
                        newRow[3] = SCTcommon.Convertstringtodouble(row.ItemArray[16].ToString());
                        newRow[5] = SCTcommon.Convertstringtodouble(row.ItemArray[21].ToString());
                        newRow[9] = row.ItemArray[23].ToString();
                        // SFF, T2 and DC are stored as the text of the converted number, or ""
                        // when the cell is empty. Validate replaces them only when the cell has a
                        // value.
                        newRow[13] = (!string.IsNullOrEmpty(row.ItemArray[19].ToString())) ? SCTcommon.Convertstringtodouble(row.ItemArray[19].ToString()).ToString() : string.Empty;
                        newRow[16] = (!string.IsNullOrEmpty(row.ItemArray[22].ToString())) ? SCTcommon.Convertstringtodouble(row.ItemArray[22].ToString()).ToString() : "";
                        newRow[8] = (!string.IsNullOrEmpty(row.ItemArray[20].ToString())) ? SCTcommon.Convertstringtodouble(row.ItemArray[20].ToString()).ToString() : "";

                        // An invalid SIL is logged with its own message and the row dropped.
                        if (!LibraryManager.Calculations.Checkrange("SIL", 0, row.ItemArray[15].ToString().Trim()))
                        {
                            SCTcommon.WriteLogdata(Localization.devID + device.DeviceName + ", " + device.Identifier + ", " + device.Version + deviceName + usecase.UsecaseName + Localization.SILInvalid_IEC);
                            continue;
                        }
                       
                        // Unlike the ISO pass there is no inner try here. An exception in this
                        // loop reaches the outer catch and ends the import, after the ISO rows
                        // were already written.
                        if (!LibraryManager.Calculations.Validate("PFHd", row.ItemArray[16].ToString().Trim(), device, usecase.UsecaseName, ref newRow[3], "IEC data", row.ItemArray[15].ToString().Trim()))
                    continue;

                        // T1 is always validated, even though T2 and DC are optional.
                        if (!LibraryManager.Calculations.Validate("T1", row.ItemArray[21].ToString().Trim(), device, usecase.UsecaseName, ref newRow[5], "IEC data", "")) continue;
                   
                        // DC is validated only when the cell has text. An empty DC keeps the ""
                        // set above.
                        if (!string.IsNullOrEmpty(row.ItemArray[20].ToString()) && !LibraryManager.Calculations.Validate("DC", row.ItemArray[20].ToString().Trim(), device, usecase.UsecaseName, ref newRow[8], "IEC data", "")) continue;
                      
                        if (!string.IsNullOrEmpty(row.ItemArray[22].ToString()))
                        {
                            if (!LibraryManager.Calculations.Validate("T2", row.ItemArray[22].ToString().Trim(), device, usecase.UsecaseName, ref newRow[16], "IEC data", "")) continue;

                            // T2 divided by 8760 must not exceed T1. For example, with T2 4380 the
                            // quotient 0.5 passes when T1 is 0.5 or more, and with T1 0.25 the row
                            // is logged and dropped.
                            if (!(((double)newRow[16] / 8760) <= (double)newRow[5]))
                            { SCTcommon.WriteLogdata(Localization.devID + device.DeviceName + ", " + device.Identifier + ", " + device.Version + deviceName + usecase.UsecaseName + ", " + Localization.T2gtT1); continue; }
                            
                        }
                        if (!string.IsNullOrEmpty(row.ItemArray[18].ToString()))
                        {
                            // A given CCF is validated into the CCFfactor slot and then multiplied
                            // by 100. A validated 0.05 is stored as 5, and ManualCCF is set true.
                            if (!LibraryManager.Calculations.Validate("CCF", row.ItemArray[18].ToString().Trim(), device, usecase.UsecaseName, ref newRow[14], "IEC data", ""))
                            continue;
                            newRow[14] = (double)newRow[14] * 100;
                            newRow[22] = true;
                        }
                        else
                        {
                            // Without a CCF, ManualCCF is false and CCFfactor 0.
                            newRow[22] = false;
                            newRow[14] = 0;
                        }

                        // SFF is validated only when present. The DC-versus-SFF comparison that
                        // follows needs both cells present and validated.
                        if (!string.IsNullOrEmpty(row.ItemArray[19].ToString()) && !LibraryManager.Calculations.Validate("SFF", row.ItemArray[19].ToString().Trim(), device, usecase.UsecaseName, ref newRow[13], "IEC data", ""))
                        continue;
                        
                        // When DC and SFF are given, DCavg must not exceed SFF. Both slots hold
                        // the numbers written by Validate at this point.
                        if (!string.IsNullOrEmpty(row.ItemArray[20].ToString()) && !string.IsNullOrEmpty(row.ItemArray[19].ToString()) && ((double)newRow[8] > (double)newRow[13]))
                        { SCTcommon.WriteLogdata(Localization.devID + device.DeviceName + ", " + device.Identifier + ", " + device.Version + deviceName + usecase.UsecaseName + ", " + Localization.DCavgGTSff); continue; }
                        // IEC rows get ISOSubsystemMode 2 and ISOStandard false.
                        newRow[10] = 2;
                        newRow[11] = false;
                        // HFT is parsed as a short with the invariant culture. ChannelCount is 2
                        // when the HFT text is exactly "1" and 1 otherwise, so "0" gives 1 channel
                        // and "1" gives 2.
                        if (!string.IsNullOrEmpty(row.ItemArray[17].ToString()))
                        {
                            newRow[12] = System.Convert.ToInt16(row.ItemArray[17].ToString(), CultureInfo.InvariantCulture);
                            newRow[17] = (row.ItemArray[17].ToString().Equals("1")) ? 2 : 1;
                        }
                        else
                        {
                            // With no HFT both slots get the string "0", which is converted to the
                            // column type when the row is added.
                            newRow[12] = "0";
                            newRow[17] = "0";
                        }
                        // ISO-only values are cleared: CCF score, TM, MTTFd 0, empty category and
                        // EffectiveCategory, and T2index 4.
                        newRow[6] = 0;
                        newRow[15] = 0;
                        newRow[4] = string.Empty;
                        newRow[7] = 0;
                        // The type name again comes from spreadsheet column 0.
                        newRow[19] = row.ItemArray[0].ToString();
                        newRow[20] = false;
                        newRow[21] = 4;
                        newRow[23] = false;
                        newRow[24] = false;
                        newRow[25] = false;
                        newRow[26] = string.Empty;
                        dt.Rows.Add(newRow);
                    }
                }
                // As in the first pass, nothing is written when no IEC row passed.
                if (dt.Rows.Count > 0)
                {
                    da.Update(dt);
                }
                da.Dispose();
                cb.Dispose();
                newRow = null;
                connection.Close();
                // Called after the IEC pass with the TypeName and Description column names and
                // their _Key columns in TypeTable1.
                LanguageDependentOperationsDA.AddImportedTexts("TypeTable1", "TypeName", "TypeName_Key", "Description", "Description_Key");
                foreach (DataRow r1 in dt.Rows)
                {
                    // The device is looked up again by the DeviceId in slot 0 of each written row.
                    var dev = LibraryManagerDA.Devices.Where(dev1 => dev1.DeviceId == (int)r1.ItemArray[0]).FirstOrDefault();
                    int safetyStandard = 2;
                    // A device whose SafetyStandard is 1 or 3 is marked with 3. Any other value
                    // gives 2. A device marked 1 by the ISO pass thus becomes 3.
                    if (dev.SafetyStandard == 1 || dev.SafetyStandard == 3)
                        safetyStandard = 3;
                    LibraryManagerDA.UpdateDeviceIsSubSystem(dev.DeviceId.ToString(CultureInfo.InvariantCulture), 1, safetyStandard);
                }
                dt.Clear();
                dt.Dispose();
            }
            catch (Exception ex)
            {
                // Errors outside the per-row handling are written to both the error log and the
                // import log, with the ImpUnsucc text and the message. Rows already written by an
                // earlier Update stay in the table.
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                SCTcommon.WriteLogdata(Localization.ImpUnsucc + ": " + ex.Message);
                if (connection != null)
                {
                    connection.Close();
                }
            }
        }
        #endregion
    }
}
