/*
 * Stores and reads TypeTable4 rows in a SQL Server Compact library database and bulk-imports them
 * from a spreadsheet-style DataTable. Every method opens its own connection through
 * LibraryManagerDA.SqlConnectionOpen, runs a command whose text comes from
 * LibraryManager.SQLQueries, and closes the connection before returning. The readers turn result
 * rows into TypeTable4 objects through fillTypetabledata. The importer runs two passes, one for
 * ISO rows and one for IEC rows; after each pass it updates the subsystem flags of the devices
 * involved, and at the end it registers the imported texts. Exceptions are logged and not
 * rethrown, so a failed write looks the same to the caller as a successful one, and a failed read
 * returns null.
 */
using EVRIVIK.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Linq;
using System.Text;

namespace EVRIVIK.Library.Model
{
    /// <summary>
    /// Static data-access helpers for TypeTable4. The class holds no state; the connection and the
    /// device list come from LibraryManagerDA.
    /// </summary>
    internal class TypeTable4DA
    {
        /// <summary>
        /// Inserts one TypeTable4 row. The five text columns are written as empty strings, and only
        /// their Guid key columns carry values from the object. Errors are logged by ErrorLog and
        /// then swallowed.
        /// </summary>
        internal static void AddSubSystemTypeTable4(TypeTable4 typeTable4)
        {
            SqlCeConnection con = null;
            try
            {
                // A null library name is passed, so the connection goes to whatever default
                // library SqlConnectionOpen resolves.
                con = LibraryManagerDA.SqlConnectionOpen(null);

                SqlCeCommand cmd = new SqlCeCommand(LibraryManager.SQLQueries.InsertTypeTable4, con);
                {
                    cmd.Parameters.AddWithValue("@UsecaseId", typeTable4.UsecaseId);
                    cmd.Parameters.AddWithValue("@DeviceId", typeTable4.DeviceId);
                    cmd.Parameters.AddWithValue("@PL", typeTable4.PL);
                    cmd.Parameters.AddWithValue("@SILCL", typeTable4.SILCL);
                    cmd.Parameters.AddWithValue("@TM", typeTable4.TM);
                    cmd.Parameters.AddWithValue("@T1", typeTable4.T1);
                    cmd.Parameters.AddWithValue("@FaultExclusion", typeTable4.FaultExclusion);
                    // The FaultExclusionDescription, DocFileName, Uri, TypeName and Description
                    // columns are stored empty, even if the object has text for them. The matching
                    // _Key Guids below are what the insert records for these fields.
                    cmd.Parameters.AddWithValue("@FaultExclusionDescription", string.Empty);
                    cmd.Parameters.AddWithValue("@DocFileName", string.Empty);
                    cmd.Parameters.AddWithValue("@Uri", string.Empty);
                    cmd.Parameters.AddWithValue("@TypeName", string.Empty);
                    cmd.Parameters.AddWithValue("@Description", string.Empty);
                    cmd.Parameters.AddWithValue("@IconFileName", typeTable4.IconFileName);
                    cmd.Parameters.AddWithValue("@ISOStandard", typeTable4.ISOStandard);
                    cmd.Parameters.AddWithValue("@ChannelCount", typeTable4.ChannelCount);
                    cmd.Parameters.AddWithValue("@TypeName_Key", typeTable4.TypeName_Key);
                    cmd.Parameters.AddWithValue("@Description_Key", typeTable4.Description_Key);
                    cmd.Parameters.AddWithValue("@DocFileName_Key", typeTable4.DocFileName_Key);
                    cmd.Parameters.AddWithValue("@Uri_Key", typeTable4.Uri_Key);
                    cmd.Parameters.AddWithValue("@FaultExclusionDescription_Key", typeTable4.FaultExclusionDescription_Key);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
            }
            finally
            {
                // The finally block closes the connection on every path, including when opening it
                // threw and con is still null.
                if (con != null)
                    con.Close();
            }
        }

        /// <summary>
        /// Updates the row named by typeTable4.Id. It sends the same fields as the insert except
        /// the five _Key Guids, which are not passed, and it clears the five text columns to empty
        /// strings.
        /// </summary>
        internal static void UpdateSubSystemTypeTable4(TypeTable4 typeTable4)
        {
            SqlCeConnection con = null;
            try
            {
                con = LibraryManagerDA.SqlConnectionOpen(null);

                SqlCeCommand cmd = new SqlCeCommand(LibraryManager.SQLQueries.UpdateTypeTable4, con);
                {
                    cmd.Parameters.AddWithValue("@UsecaseId", typeTable4.UsecaseId);
                    cmd.Parameters.AddWithValue("@DeviceId", typeTable4.DeviceId);
                    cmd.Parameters.AddWithValue("@PL", typeTable4.PL);
                    cmd.Parameters.AddWithValue("@SILCL", typeTable4.SILCL);
                    cmd.Parameters.AddWithValue("@TM", typeTable4.TM);
                    cmd.Parameters.AddWithValue("@T1", typeTable4.T1);
                    cmd.Parameters.AddWithValue("@FaultExclusion", typeTable4.FaultExclusion);
                    cmd.Parameters.AddWithValue("@FaultExclusionDescription", string.Empty);
                    cmd.Parameters.AddWithValue("@DocFileName", string.Empty);
                    cmd.Parameters.AddWithValue("@Uri", string.Empty);
                    cmd.Parameters.AddWithValue("@TypeName", string.Empty);
                    cmd.Parameters.AddWithValue("@Description", string.Empty);
                    cmd.Parameters.AddWithValue("@IconFileName", typeTable4.IconFileName);
                    cmd.Parameters.AddWithValue("@ISOStandard", typeTable4.ISOStandard);
                    // @Id picks the row to update; the other parameters carry the new column
                    // values.
                    cmd.Parameters.AddWithValue("@Id", typeTable4.Id);
                    cmd.Parameters.AddWithValue("@ChannelCount", typeTable4.ChannelCount);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
            }
            finally
            {
                if (con != null)
                    con.Close();
            }
        }

        internal static void DeleteSSTypeTable4(string Typetable4Id)
        {
            SqlCeConnection con = null;
            try
            {
                con = LibraryManagerDA.SqlConnectionOpen(null);

                SqlCeCommand cmd = new SqlCeCommand(LibraryManager.SQLQueries.DeleteSSTypeTable4, con);
                {
                    cmd.Parameters.AddWithValue("@Typetable4Id", Typetable4Id);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
            }
            finally
            {
                if (con != null)
                    con.Close();
            }
        }

        internal static void DeleteSSTypeTable4(int usecaseId)
        {
            SqlCeConnection con = null;
            try
            {
                con = LibraryManagerDA.SqlConnectionOpen(null);

                SqlCeCommand cmd = new SqlCeCommand(LibraryManager.SQLQueries.DeleteSSType4, con);
                {
                    cmd.Parameters.AddWithValue("@UsecaseId", usecaseId);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
            }
            finally
            {
                if (con != null)
                    con.Close();
            }
        }

        /// <summary>
        /// Deletes the TypeTable4 rows matched by the Deletealltype4byDevid query for the given
        /// device id.
        /// </summary>
        internal static void DeleteallSSTypeTable4(int deviceid)
        {
            SqlCeConnection con = null;
            try
            {
                con = LibraryManagerDA.SqlConnectionOpen(null);

                SqlCeCommand cmd = new SqlCeCommand(LibraryManager.SQLQueries.Deletealltype4byDevid, con);
                {
                    cmd.Parameters.AddWithValue("@DeviceId", deviceid);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
            }
            finally
            {
                if (con != null)
                    con.Close();
            }
        }

        /// <summary>
        /// Returns the rows for a use case, or null. Null comes back when no library file is set,
        /// when usecaseId is "0", when no rows match, or when an exception occurs. Callers must
        /// treat null as an empty result, because an empty collection is never returned.
        /// </summary>
        internal static ObservableCollection<TypeTable4> GetAllTypeTable4ByUsecaseId(string usecaseId,string libname=null)
        {
            SqlCeConnection con = null;
            try
            {  
                // Both guards return before a connection is opened, so nothing needs closing on
                // these paths.
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                    return null;

                if (usecaseId == "0")
                    return null;

                // libname is passed through to SqlConnectionOpen, so a caller can read from a
                // library other than the default one picked by a null name.
                con = LibraryManagerDA.SqlConnectionOpen(libname);

                SqlCeCommand cmd = new SqlCeCommand(LibraryManager.SQLQueries.GetAllTypeTable4ByUsecaseId, con);
                {
                    cmd.Parameters.AddWithValue("@usecaseId", usecaseId);
                    // A scrollable result set is requested so that HasRows can be checked before
                    // the rows are read.
                    SqlCeResultSet dr = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                    ObservableCollection<TypeTable4> typeTable4Collection = null;

                    if (dr.HasRows)
                    {
                        typeTable4Collection = new ObservableCollection<TypeTable4>();

                        while (dr.Read())
                        {
                            TypeTable4 s = new TypeTable4();
                            fillTypetabledata(s, dr);
                            typeTable4Collection.Add(s);
                        }
                    }
                    // There is no finally block here. The connection is closed on the success path
                    // and again in the catch.
                    con.Close();
                    return typeTable4Collection;
                }
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
                if (con != null)
                    con.Close();
                return null;
            }
        }

        /// <summary>
        /// Same contract as the use-case query: it returns null for no library file, for device id
        /// "0", for no rows, or on error, and otherwise a non-empty collection.
        /// </summary>
        internal static ObservableCollection<TypeTable4> GetAllTypeTable4ByDeviceId(string deviceId)
        {
            SqlCeConnection con = null;
            try
            {
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                    return null;

                if (deviceId == "0")
                    return null;

                con = LibraryManagerDA.SqlConnectionOpen(null);

                SqlCeCommand cmd = new SqlCeCommand(LibraryManager.SQLQueries.GetAllTypeTable4ByDeviceId, con);
                {
                    cmd.Parameters.AddWithValue("@DeviceId", deviceId);
                    SqlCeResultSet dr = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                    ObservableCollection<TypeTable4> typeTable4Collection = null;

                    if (dr.HasRows)
                    {
                        typeTable4Collection = new ObservableCollection<TypeTable4>();

                        while (dr.Read())
                        {
                            TypeTable4 s = new TypeTable4();
                            fillTypetabledata(s, dr);
                            typeTable4Collection.Add(s);
                        }
                    }
                    con.Close();
                    return typeTable4Collection;
                }
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
                if (con != null)
                    con.Close();
                return null;
            }
        }

        /// <summary>
        /// Returns the row with the given Id, or null when none exists or on error. Unlike the
        /// collection readers, it does not check LibraryManagerDA.LibraryFileName first.
        /// </summary>
        internal static TypeTable4 GetTypeTable4ById(int Id)
        {
            SqlCeConnection con = null;
            try
            {
                con = LibraryManagerDA.SqlConnectionOpen(null);

                SqlCeCommand cmd = new SqlCeCommand(LibraryManager.SQLQueries.GetTypeTable4ById, con);
                {
                    cmd.Parameters.AddWithValue("@Id", Id);
                    SqlCeResultSet dr = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                    TypeTable4 s = null;
                    if (dr.HasRows)
                    {
                        s = new TypeTable4();

                        // If the query returns more than one row, each row overwrites the fields
                        // of the same object, so the last row read wins.
                        while (dr.Read())
                        {
                            fillTypetabledata(s, dr);
                        }
                    }
                    con.Close();
                    return s;
                }
            }
            catch (Exception e)
            {
                ErrorLog.WriteLog(e.StackTrace, e.Message);
                if (con != null)
                    con.Close();
                return null;
            }
        }

        /// <summary>
        /// Copies one result-set row into typeTable4 by column name. The int, double, bool and Guid
        /// columns use direct casts, so a DBNull in any of them throws InvalidCastException. That
        /// exception reaches the calling reader's catch, which logs it and returns null. String
        /// columns go through ToString, so DBNull there becomes an empty string.
        /// </summary>
        internal static void fillTypetabledata(TypeTable4 typeTable4, SqlCeResultSet reader)
        {
            typeTable4.Id = (int)reader["Id"];
            typeTable4.UsecaseId = (int)reader["UsecaseId"];
            typeTable4.DeviceId = (int)reader["DeviceId"];
            typeTable4.PL = reader["PL"].ToString();
            typeTable4.SILCL = reader["SILCL"].ToString();
            typeTable4.TM = (double)reader["TM"];
            typeTable4.T1 = (double)reader["T1"];
            typeTable4.FaultExclusion = (bool)reader["FaultExclusion"];
            typeTable4.FaultExclusionDescription = reader["FaultExclusionDescription"].ToString();
            typeTable4.DocFileName = reader["DocFileName"].ToString();
            // The URI column is stored in the URLink property.
            typeTable4.URLink = reader["URI"].ToString();
            typeTable4.TypeName = reader["TypeName"].ToString();
            typeTable4.Description = reader["Description"].ToString();
            typeTable4.IconFileName = reader["IconFileName"].ToString();
            typeTable4.ISOStandard = (bool)reader["ISOStandard"];
            typeTable4.ChannelCount = (int)reader["ChannelCount"];
            typeTable4.TypeName_Key = (Guid)reader["TypeName_Key"];
            typeTable4.Description_Key = (Guid)reader["Description_Key"];
            typeTable4.DocFileName_Key = (Guid)reader["DocFileName_Key"];
            typeTable4.Uri_Key = (Guid)reader["Uri_Key"];
            typeTable4.FaultExclusionDescription_Key = (Guid)reader["FaultExclusionDescription_Key"];
        }

        /// <summary>
        /// Add type4 datas
        /// </summary>
        internal static void AddTypetable4datas(DataTable table, List<Usecase> usecaselst)
        {
            SqlCeConnection con = null;
            try
            {
                con = LibraryManagerDA.SqlConnectionOpen(null);

                // The command builder derives the insert command from the adapter's command text.
                // Filling the table gives it the columns whose order the values array below must
                // follow.
                SqlCeDataAdapter sda = new SqlCeDataAdapter(LibraryManager.SQLQueries.InsertImportType4data, con);
                SqlCeCommandBuilder sqldb = new SqlCeCommandBuilder(sda);
                DataTable datatable = new DataTable();
                object[] values = null;
                for (var i = 0; i < 2; i++)
                {
                    // Clearing first discards the previous pass's rows, so each Update writes only
                    // the rows added in the current pass, together with whatever Fill loaded.
                    datatable.Clear();
                    sda.Fill(datatable);
                    // Only source rows whose column 6 begins with "SS: Fault exclusion" are
                    // imported; the comparison is case-sensitive and culture-invariant.
                    var rows = table.AsEnumerable().Where(t4 => t4.ItemArray[6].ToString().StartsWith("SS: Fault exclusion", StringComparison.InvariantCulture)).ToList();
                    if (rows != null)
                    {
                        // values holds the 12 positional column values for one new row. The array
                        // is reused for every row, and every slot is set again before each
                        // Rows.Add.
                        values = new object[12];
                    }
                    else
                        return;
                    var devicelist = LibraryManagerDA.Devices;
                    foreach (DataRow row in rows)
                    {
                        var identifier = row.ItemArray[1].ToString().Trim();
                        // The device version is rebuilt from the first three parts returned by
                        // ValidateVersion, joined with dots, because it is compared to
                        // Device.Version as a string.
                        var versions = SCTcommon.ValidateVersion(row.ItemArray[2].ToString(), "");
                        var device = devicelist.Where(dev => dev.Identifier.Equals(identifier) && dev.Version.Equals(versions[0] + "." + versions[1] + "." + versions[2])).FirstOrDefault();
                        // Rows for unknown devices, and for devices whose IsSubsystem is not 1,
                        // are skipped without a log entry.
                        if (device != null && device.IsSubsystem == 1)
                        {
                            var usecase = usecaselst.Where(uc => uc.UsecaseName.Equals(row.ItemArray[3].ToString()) && uc.DeviceId == device.DeviceId).FirstOrDefault();
                            if (usecase != null)
                            {
                                values[0] = usecase.DeviceId;
                                values[1] = usecase.UsecaseId;
                                // Builds the "; <Usc> : " fragment that goes between the device
                                // details and the use-case name in the import log messages below.
                                StringBuilder stringbuilder = new StringBuilder();
                                stringbuilder.Append(";");
                                stringbuilder.Append(" ");
                                stringbuilder.Append(Localization.Usc);
                                stringbuilder.Append(" : ");
                                if (i == 0)
                                {
                                    values[2] = row.ItemArray[7].ToString();
                                    // In the ISO pass, TM from column 10 is validated and written
                                    // into values[6] by ref. If validation fails, the row is
                                    // skipped.
                                    if (!LibraryManager.Calculations.Validate("TM", row.ItemArray[10].ToString().Trim(), device, usecase.UsecaseName, ref values[6], "ISO data", ""))
                                        continue;
                                    values[10] = row.ItemArray[14].ToString();
                                    values[5] = true;
                                    values[9] = string.Empty;
                                    values[3] = 0;
                                    // The ISO pass sets values[3] (T1) and values[11] to zero and
                                    // values[5] to true. The IEC branch mirrors this with
                                    // values[5] false and values[6] zero.
                                    values[11] = 0;
                                }
                                else
                                {
                                    values[2] = string.Empty;
                                    // The IEC pass leaves PL empty and takes SIL from column 15
                                    // through GetSIL. T1 from column 21 is then validated into
                                    // values[3] by ref.
                                    values[9] = LibraryManager.Calculations.GetSIL(row.ItemArray[15].ToString());
                                    if (!LibraryManager.Calculations.Validate("T1", row.ItemArray[21].ToString().Trim(), device, usecase.UsecaseName, ref values[3], "IEC data", ""))
                                        continue;
                                    values[10] = row.ItemArray[23].ToString();
                                    // IEC descriptions longer than 4000 characters are logged with
                                    // ImpIECFail and skipped. The ISO branch has no such length
                                    // check.
                                    if (values[10].ToString().Length > 4000)
                                    {
                                        SCTcommon.WriteLogdata(Localization.devID + device.DeviceName + ", " + device.Identifier + ", " + device.Version + stringbuilder.ToString() + usecase.UsecaseName + Localization.ImpIECFail);
                                        continue;
                                    }
                                    values[5] = false;
                                    values[6] = 0;
                                    // values[11] is derived from column 17: "1" gives 2, any other
                                    // non-empty text (for example "0") gives 1, and an empty cell
                                    // gives 0.
                                    if (!string.IsNullOrEmpty(row.ItemArray[17].ToString()))
                                        values[11] = row.ItemArray[17].ToString().Equals("1") ? 2 : 1;
                                    else
                                        values[11] = 0;
                                }


                                // A row with no fault-exclusion description, from column 14 for
                                // ISO or column 23 for IEC, is logged as ImpFail_FaultExRatMissing
                                // and not imported.
                                if (string.IsNullOrEmpty(values[10].ToString()))
                                {
                                    SCTcommon.WriteLogdata(Localization.devID + device.DeviceName + ", " + device.Identifier + ", " + device.Version + stringbuilder.ToString() + usecase.UsecaseName + Localization.ImpFail_FaultExRatMissing);
                                    continue;
                                }

                                // The PL or SIL range check only writes a log entry. The row is
                                // still added even when the value is out of range.
                                if (i == 0)
                                {
                                    if (!LibraryManager.Calculations.Checkrange("PL", 0, row.ItemArray[7].ToString()))
                                        SCTcommon.WriteLogdata(Localization.devID + device.DeviceName + ", " + device.Identifier + ", " + device.Version + stringbuilder.ToString() + usecase.UsecaseName + Localization.PLnotVal);
                                }
                                else
                                {
                                    if (!LibraryManager.Calculations.Checkrange("SIL", 0, row.ItemArray[15].ToString()))
                                        SCTcommon.WriteLogdata(Localization.devID + device.DeviceName + ", " + device.Identifier + ", " + device.Version + stringbuilder.ToString() + usecase.UsecaseName + Localization.SILInvalid_ISO);
                                }
                                values[4] = string.Empty;
                                values[7] = (bool)true;
                                // values[8] takes the source row's column 0, and values[7] is
                                // always true for imported rows.
                                values[8] = row.ItemArray[0].ToString();
                                datatable.Rows.Add(values);
                            }
                        }
                    }
                    // This Update must run before the loops below, because they walk
                    // datatable.Rows. Those rows include the rows loaded by Fill as well as the
                    // rows added in this pass.
                    sda.Update(datatable);
                    if (i == 0)
                    {
                        foreach (DataRow r in datatable.Rows)
                        {
                            // After the ISO pass, each device in the table gets
                            // UpdateDeviceIsSubSystem with arguments 1 and 1. Column 0 of the
                            // adapter table holds the device id.
                            LibraryManagerDA.UpdateDeviceIsSubSystem(r.ItemArray[0].ToString(), 1, 1);
                        }
                    }
                    else
                    {
                        foreach (DataRow r in datatable.Rows)
                        {
                            var selected = LibraryManagerDA.Devices.Where(dev => dev.DeviceId == (int)r.ItemArray[0]).FirstOrDefault();
                            // After the IEC pass, the process value is 2, or 3 when the device's
                            // SafetyStandard is 1 or 3. For example, SafetyStandard 3 gives
                            // process 3, and SafetyStandard 2 gives process 2.
                            var process = 2;
                            if (selected.SafetyStandard == 1 || selected.SafetyStandard == 3)
                                process = 3;
                            LibraryManagerDA.UpdateDeviceIsSubSystem(selected.DeviceId.ToString(CultureInfo.InvariantCulture), 1, process);
                        }
                    }
                }
                // Writes any changes still pending in the table after the second pass.
                if (datatable.Rows.Count > 0)
                {
                    sda.Update(datatable);
                }
                // Registers the imported texts of TypeTable4 for TypeName, Description and
                // FaultExclusionDescription, each paired with its _Key column.
                LanguageDependentOperationsDA.AddImportedTexts("TypeTable4", "TypeName", "TypeName_Key", "Description", "Description_Key", "FaultExclusionDescription", "FaultExclusionDescription_Key");
                sda.Dispose();
                sqldb.Dispose();
                datatable.Clear();
                datatable.Dispose();
                values = null;
                return;
            }
            catch (Exception ex)
            {
                // Any exception ends the whole import. It is written to the error log and also to
                // the import log with the ImpUnsucc prefix. Rows already saved by an earlier
                // Update call stay in the database.
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                SCTcommon.WriteLogdata(Localization.ImpUnsucc + ": " + ex.Message);
                return;
            }
            finally
            {
                if (con != null)
                    con.Close();
            }
        }
    }
}
