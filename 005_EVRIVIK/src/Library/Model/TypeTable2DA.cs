/*
 * Stores and loads TypeTable2 records in a SQL Server Compact library database, and bulk-imports
 * them from a DataTable. Each method opens its own connection through
 * LibraryManagerDA.SqlConnectionOpen, binds parameters named after the table columns, runs one
 * statement from SQLQueries and closes the connection again. Failures are caught here and are not
 * rethrown, so callers never see an exception. The read methods build each TypeTable2 through
 * fillTypetabledata. The import method makes two passes over the same input, one for non-wearing
 * rows and one for fault-exclusion rows. Each pass derives reliability values through
 * Calculations, stages them in a DataTable whose schema comes from the database, and writes them
 * with SqlCeDataAdapter.Update.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.Text;
using EVRIVIK.LibraryManager;
using EVRIVIK.Utilities;

namespace EVRIVIK.Library.Model
{
  /// <summary>
  /// Holds only static helpers and keeps no state between calls, so the connection opened in one
  /// method is never reused by another.
  /// </summary>
  internal class TypeTable2DA
  {
    /// <summary>
    /// Inserts one record. The display texts (TypeName, Description, DocFileName, URI,
    /// DCDescription, FaultExclusionDescription, IECname, IECdescription) are written as empty
    /// strings, while their _Key GUIDs are taken from the object. A failure is only logged, so the
    /// caller cannot tell whether the row was stored.
    /// </summary>
    internal static void AddSubSystemElementTypeTable2(TypeTable2 typeTable2)
    {
      SqlCeConnection conn = null;
      try
      {
        conn = LibraryManagerDA.SqlConnectionOpen();
        SqlCeCommand cmd = new SqlCeCommand(SQLQueries.InsertTypeTable2, conn);
        cmd.Parameters.AddWithValue("@UsecaseId", typeTable2.UsecaseId);
        cmd.Parameters.AddWithValue("@DeviceId", typeTable2.DeviceId);
        cmd.Parameters.AddWithValue("@MTTFd", typeTable2.MTTFd);
        cmd.Parameters.AddWithValue("@MTTF", typeTable2.MTTF);
        cmd.Parameters.AddWithValue("@MTBF", typeTable2.MTBF);
        cmd.Parameters.AddWithValue("@RDF", typeTable2.RDF);
        cmd.Parameters.AddWithValue("@T1", typeTable2.T1);
        cmd.Parameters.AddWithValue("@DC", typeTable2.DC);
        cmd.Parameters.AddWithValue("@FaultExclusion", typeTable2.FaultExclusion);
        cmd.Parameters.AddWithValue("@FaultExclusionDescription", string.Empty);
        cmd.Parameters.AddWithValue("@Lambda", typeTable2.Lambda);
        cmd.Parameters.AddWithValue("@LambdaD", typeTable2.LambdaD);
        cmd.Parameters.AddWithValue("@DCDescription", string.Empty);
        cmd.Parameters.AddWithValue("@DocFileName", string.Empty);
        cmd.Parameters.AddWithValue("@URI", string.Empty);
        cmd.Parameters.AddWithValue("@TypeName", string.Empty);
        cmd.Parameters.AddWithValue("@Description", string.Empty);
        cmd.Parameters.AddWithValue("@IconFileName", typeTable2.IconFileName);
        cmd.Parameters.AddWithValue("@ISOStandard", typeTable2.ISOStandard);
        cmd.Parameters.AddWithValue("@DCSelected", typeTable2.DCSelected);
        cmd.Parameters.AddWithValue("@DCRange", typeTable2.DCRange);
        cmd.Parameters.AddWithValue("@SFF", typeTable2.SFF);
        cmd.Parameters.AddWithValue("@IECname", string.Empty);
        cmd.Parameters.AddWithValue("@IECdescription", string.Empty);
        // A null or empty IECDoc becomes an empty string, so the column receives "" rather than a
        // null value. IECurl on the next line is handled the same way.
        cmd.Parameters.AddWithValue("@IECdoc", string.IsNullOrEmpty(typeTable2.IECDoc) ? string.Empty : typeTable2.IECDoc);
        cmd.Parameters.AddWithValue("@IECurl", string.IsNullOrEmpty(typeTable2.IECurl) ? string.Empty : typeTable2.IECurl);
        cmd.Parameters.AddWithValue("@DCManual", typeTable2.DCManual);
        cmd.Parameters.AddWithValue("@TypeName_Key", typeTable2.TypeName_Key);
        cmd.Parameters.AddWithValue("@Description_Key", typeTable2.Description_Key);
        cmd.Parameters.AddWithValue("@DocFileName_Key", typeTable2.DocFileName_Key);
        cmd.Parameters.AddWithValue("@Uri_Key", typeTable2.Uri_Key);
        cmd.Parameters.AddWithValue("@IECname_Key", typeTable2.IECname_Key);
        cmd.Parameters.AddWithValue("@IECdescription_Key", typeTable2.IECdescription_Key);
        cmd.Parameters.AddWithValue("@DCDescription_Key", typeTable2.DCDescription_Key);
        cmd.Parameters.AddWithValue("@FaultExclusionDescription_Key", typeTable2.FaultExclusionDescription_Key);
        // The affected row count is ignored, so an insert that writes nothing looks the same as
        // one that succeeds.
        cmd.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        // Logs the stack trace and message and then returns normally. The finally block still
        // runs.
        ErrorLog.WriteLog(ex.StackTrace, ex.Message);
      }
      finally
      {
        // conn is still null when SqlConnectionOpen itself threw, so Close is only called on a
        // connection that was actually returned.
        if (conn != null)
        {
          conn.Close();
        }
      }
    }

    /// <summary>
    /// Rewrites every value and text column from the object, including UsecaseId. Unlike the
    /// insert, it passes the real text fields and binds none of the _Key columns. The row to change
    /// is chosen by the UpdateTypeTable2 statement from the parameters bound here.
    /// </summary>
    internal static void UpdateSubSystemElementTypeTable2(TypeTable2 typeTable2)
    {
      SqlCeConnection conn = null;
      try
      {
        conn = LibraryManagerDA.SqlConnectionOpen();
        SqlCeCommand cmd = new SqlCeCommand(SQLQueries.UpdateTypeTable2, conn);
        cmd.Parameters.AddWithValue("@DeviceId", typeTable2.DeviceId);
        cmd.Parameters.AddWithValue("@MTTFd", typeTable2.MTTFd);
        cmd.Parameters.AddWithValue("@MTTF", typeTable2.MTTF);
        cmd.Parameters.AddWithValue("@MTBF", typeTable2.MTBF);
        cmd.Parameters.AddWithValue("@RDF", typeTable2.RDF);
        cmd.Parameters.AddWithValue("@T1", typeTable2.T1);
        cmd.Parameters.AddWithValue("@DC", typeTable2.DC);
        cmd.Parameters.AddWithValue("@FaultExclusion", typeTable2.FaultExclusion);
        cmd.Parameters.AddWithValue("@FaultExclusionDescription", typeTable2.FaultExclusionDescription);
        cmd.Parameters.AddWithValue("@Lambda", typeTable2.Lambda);
        cmd.Parameters.AddWithValue("@LambdaD", typeTable2.LambdaD);
        cmd.Parameters.AddWithValue("@DCDescription", typeTable2.DCDescription);
        // DocFileName and URLink map null to an empty string. The other text properties are passed
        // exactly as they are.
        cmd.Parameters.AddWithValue("@DocFileName", (typeTable2.DocFileName == null ? string.Empty
                                        : typeTable2.DocFileName));
        cmd.Parameters.AddWithValue("@URI", (typeTable2.URLink == null ? string.Empty : typeTable2.URLink));
        cmd.Parameters.AddWithValue("@TypeName", typeTable2.TypeName);
        cmd.Parameters.AddWithValue("@Description", typeTable2.Description);
        cmd.Parameters.AddWithValue("@IconFileName", typeTable2.IconFileName);
        cmd.Parameters.AddWithValue("@ISOStandard", typeTable2.ISOStandard);
        cmd.Parameters.AddWithValue("@DCSelected", typeTable2.DCSelected);
        cmd.Parameters.AddWithValue("@DCRange", typeTable2.DCRange);
        cmd.Parameters.AddWithValue("@SFF", typeTable2.SFF);
        cmd.Parameters.AddWithValue("@UsecaseId", typeTable2.UsecaseId);
        cmd.Parameters.AddWithValue("@IECname", typeTable2.IECname);
        cmd.Parameters.AddWithValue("@IECdescription", typeTable2.IECdescription);
        // IECdoc maps null or empty to "", but IECurl two lines below is passed unchanged here,
        // unlike in the insert.
        cmd.Parameters.AddWithValue("@IECdoc", (!string.IsNullOrEmpty(typeTable2.IECDoc) ? typeTable2.IECDoc 
                       : string.Empty));
        cmd.Parameters.AddWithValue("@IECurl", typeTable2.IECurl);
        cmd.Parameters.AddWithValue("@DCManual", typeTable2.DCManual);
        // As in the insert, the row count is not checked and errors are logged and swallowed.
        cmd.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        ErrorLog.WriteLog(ex.StackTrace, ex.Message);
      }
      finally
      {
        if (conn != null)
        {
          conn.Close();
        }
      }
    }

    internal static void DeleteSSETypeTable2(string Typetable2Id)
    {
      SqlCeConnection conn = null;
      try
      {
        conn = LibraryManagerDA.SqlConnectionOpen();
        SqlCeCommand sqlCeCommand = new SqlCeCommand(SQLQueries.DeleteSSETypeTable2, conn);
        sqlCeCommand.Parameters.AddWithValue("@Typetable2Id", Typetable2Id);
        sqlCeCommand.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        ErrorLog.WriteLog(ex.StackTrace, ex.Message);
      }
      finally
      {
        if (conn != null)
        {
          conn.Close();
        }
      }
    }

    internal static void DeleteallSSETypeTable2(int deviceid)
    {
      SqlCeConnection conn = null;
      try
      {
        conn = LibraryManagerDA.SqlConnectionOpen();
        SqlCeCommand sqlCeCommand = new SqlCeCommand(SQLQueries.DeleteType4byDevid, conn);
        sqlCeCommand.Parameters.AddWithValue("@DeviceId", deviceid);
        sqlCeCommand.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        ErrorLog.WriteLog(ex.StackTrace, ex.Message);
      }
      finally
      {
        if (conn != null)
        {
          conn.Close();
        }
      }
    }

    internal static void DeleteSSEType2forusecase(int ucid)
    {
      SqlCeConnection conn = null;
      try
      {
        conn = LibraryManagerDA.SqlConnectionOpen();
        SqlCeCommand sqlCeCommand = new SqlCeCommand(SQLQueries.Deletetype3forusecase, conn);
        sqlCeCommand.Parameters.AddWithValue("@UsecaseId", ucid);
        sqlCeCommand.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        ErrorLog.WriteLog(ex.StackTrace, ex.Message);
      }
      finally
      {
        if (conn != null)
        {
          conn.Close();
        }
      }
    }

    /// <summary>
    /// Returns null in four cases: no library file is set, the id is "0", no rows match, or any
    /// exception occurs. Unlike the sibling readers, its catch does not write to the error log.
    /// </summary>
    internal static ObservableCollection<TypeTable2> GetAllTypeTable2ByUsecaseId(string usecaseId)
    {
      SqlCeConnection conn = null;
      try
      {
        ObservableCollection<TypeTable2> typeTable2Collection = null;
        // With no library file there is nothing to connect to, so the method returns before
        // opening a connection.
        if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
        {
          return null;
        }
        else if (usecaseId == "0")
        {
          return null;
        }

        conn = LibraryManagerDA.SqlConnectionOpen();
        SqlCeCommand sqlCeCommand = new SqlCeCommand(SQLQueries.GetAllTypeTable2ByUsecaseId, conn);
        sqlCeCommand.Parameters.AddWithValue("@usecaseId", usecaseId);
        // A scrollable result set is requested, but it is only read forward, once.
        SqlCeResultSet resultSet = sqlCeCommand.ExecuteResultSet(ResultSetOptions.Scrollable);
        TypeTable2 typeTable2 = null;
        // The collection is created only when rows exist. An empty result therefore comes back as
        // null, not as an empty collection, and callers must check for null.
        if (resultSet.HasRows)
        {
          typeTable2Collection = new ObservableCollection<TypeTable2>();
          while (resultSet.Read())
          {
            typeTable2 = new TypeTable2();
            fillTypetabledata(typeTable2, resultSet);
            typeTable2Collection.Add(typeTable2);
          }
        }
        // Closes the connection on the success path. There is no finally block, so the catch below
        // has to close it as well.
        conn.Close();
        return typeTable2Collection;
      }
      catch (Exception)
      {
        if (conn != null)
        {
          conn.Close();
        }
        return null;
      }
    }

    /// <summary>
    /// Same flow as the use-case reader, keyed by device id. It returns null on no library, an id
    /// of "0", no rows or an error, and it logs the error.
    /// </summary>
    internal static ObservableCollection<TypeTable2> GetAllTypeTable2ByDeviceId(string DeviceId)
    {
      SqlCeConnection conn = null;
      try
      {
        if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
        {
          return null;
        }
        else if (DeviceId == "0")
        {
          return null;
        }

        conn = LibraryManagerDA.SqlConnectionOpen();
        SqlCeCommand sqlCeCommand = new SqlCeCommand(SQLQueries.GetAllTypeTable2ByDeviceId, conn);
        sqlCeCommand.Parameters.AddWithValue("@DeviceId", DeviceId);
        SqlCeResultSet resultSet = sqlCeCommand.ExecuteResultSet(ResultSetOptions.Scrollable);
        ObservableCollection<TypeTable2> typeTable2Collection = null;
        if (resultSet.HasRows)
        {
          typeTable2Collection = new ObservableCollection<TypeTable2>();
          while (resultSet.Read())
          {
            TypeTable2 typeTable2 = new TypeTable2();
            fillTypetabledata(typeTable2, resultSet);
            typeTable2Collection.Add(typeTable2);
          }
        }
        conn.Close();
        return typeTable2Collection;
      }
      catch (Exception ex)
      {
        ErrorLog.WriteLog(ex.StackTrace, ex.Message);
        if (conn != null)
        {
          conn.Close();
        }
        return null;
      }
    }
    /// <summary>
    /// libname is forwarded to SqlConnectionOpen, so a library other than the current one can be
    /// read. The guard still tests LibraryManagerDA.LibraryFileName, though: with no current
    /// library set, the method returns null even when libname is given.
    /// </summary>
    internal static ObservableCollection<TypeTable2> GetAllTypeTable2ByUsecaseandISOstd(string ucid, string libname = null)
    {
      SqlCeConnection conn = null;
      try
      {
        if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
        {
          return null;
        }
        else if (ucid == "0")
        {
          return null;
        }

        conn = LibraryManagerDA.SqlConnectionOpen(libname);
        SqlCeCommand sqlCeCommand = new SqlCeCommand(SQLQueries.GetTypeTable2ByUsecaseandISOstd, conn);
        // Only the use-case id is bound. Any other filtering comes from the statement text.
        sqlCeCommand.Parameters.AddWithValue("@UsecaseId", ucid);
        SqlCeResultSet resultSet = sqlCeCommand.ExecuteResultSet(ResultSetOptions.Scrollable);
        ObservableCollection<TypeTable2> typeTable2Collection = null;
        if (resultSet.HasRows)
        {
          typeTable2Collection = new ObservableCollection<TypeTable2>();
          while (resultSet.Read())
          {
            TypeTable2 typeTable2 = new TypeTable2();
            fillTypetabledata(typeTable2, resultSet);
            typeTable2Collection.Add(typeTable2);
          }
        }
        conn.Close();
        return typeTable2Collection;
      }
      catch (Exception ex)
      {
        ErrorLog.WriteLog(ex.StackTrace, ex.Message);
        if (conn != null)
        {
          conn.Close();
        }
        return null;
      }
    }

    /// <summary>
    /// Returns a single TypeTable2, even though the local variable is named as a collection. It
    /// returns null when the id is "0", when there is no library, when no row matches, or on error.
    /// </summary>
    internal static TypeTable2 GetAllTypeTable2ByTypeTable2Id(string TypeTable2Id)
    {
      SqlCeConnection conn = null;
      try
      {
        if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
        {
          return null;
        }
        else if (TypeTable2Id == "0")
        {
          return null;
        }

        conn = LibraryManagerDA.SqlConnectionOpen();
        SqlCeCommand sqlCeCommand = new SqlCeCommand(SQLQueries.GetAllTypeTable2ByTypeTable2Id, conn);
        sqlCeCommand.Parameters.AddWithValue("@Id", TypeTable2Id);
        SqlCeResultSet resultSet = sqlCeCommand.ExecuteResultSet(ResultSetOptions.Scrollable);
        TypeTable2 typeTable2Collection = null;
        if (resultSet.HasRows)
        {
          typeTable2Collection = new TypeTable2();
          // Every row read writes into the same object, so if several rows matched, the last one
          // read would win.
          while (resultSet.Read())
          {
            fillTypetabledata(typeTable2Collection, resultSet);
          }
        }
        conn.Close();
        return typeTable2Collection;
      }
      catch (Exception ex)
      {
        ErrorLog.WriteLog(ex.StackTrace, ex.Message);
        if (conn != null)
        {
          conn.Close();
        }
        return null;
      }
    }

    /// <summary>
    /// Reads every record without a filter. It disposes the result set and command explicitly
    /// before closing.
    /// </summary>
    internal static ObservableCollection<TypeTable2> GetAllTypeTable2()
    {
      SqlCeConnection conn = null;
      try
      {
        if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
        {
          return null;
        }
        conn = LibraryManagerDA.SqlConnectionOpen();
        SqlCeCommand sqlCeCommand = new SqlCeCommand(SQLQueries.GetAllTypeTable2, conn);
        SqlCeResultSet resultSet = sqlCeCommand.ExecuteResultSet(ResultSetOptions.Scrollable);
        ObservableCollection<TypeTable2> typeTable2List = null;
        if (resultSet.HasRows)
        {
          typeTable2List = new ObservableCollection<TypeTable2>();
          while (resultSet.Read())
          {
            TypeTable2 typeTable2 = new TypeTable2();
            fillTypetabledata(typeTable2, resultSet);
            typeTable2List.Add(typeTable2);
          }
        }
        resultSet.Dispose();
        sqlCeCommand.Dispose();
        conn.Close();
        return typeTable2List;
      }
      catch (Exception ex)
      {
        ErrorLog.WriteLog(ex.StackTrace, ex.Message);
        return null;
      }
      finally
      {
        // This check skips a second Close after the success path. It still closes the connection
        // when an exception was thrown after it was opened.
        if (conn != null && conn.State != ConnectionState.Closed)
        {
          conn.Close();
        }
      }
    }

    /// <summary>
    /// Copies the current row into the object by column name. Numeric, bool and Guid columns use
    /// direct casts, so a DBNull or differently typed value (for example NULL in MTTF) throws
    /// InvalidCastException. The calling reader catches that and returns null for the whole list.
    /// Text columns go through ToString, so DBNull becomes "".
    /// </summary>
    internal static void fillTypetabledata(TypeTable2 typeTable2, SqlCeResultSet reader)
    {
      typeTable2.Id = (int)reader["Id"];
      typeTable2.UsecaseId = (int)reader["UsecaseId"];
      typeTable2.DeviceId = (int)reader["DeviceId"];
      typeTable2.MTTF = (double)reader["MTTF"];
      typeTable2.MTTFd = (double)reader["MTTFd"];
      typeTable2.MTBF = (double)reader["MTBF"];
      typeTable2.RDF = (double)reader["RDF"];
      typeTable2.T1 = (double)reader["T1"];
      typeTable2.DC = (double)reader["DC"];
      typeTable2.FaultExclusion = (bool)reader["FaultExclusion"];
      typeTable2.FaultExclusionDescription = reader["FaultExclusionDescription"].ToString();
      typeTable2.Lambda = (double)reader["Lambda"];
      typeTable2.LambdaD = (double)reader["LambdaD"];
      typeTable2.DCDescription = reader["DCDescription"].ToString();
      typeTable2.DocFileName = reader["DocFileName"].ToString();
      // The URI column fills the URLink property, matching the @URI parameter written by the
      // update.
      typeTable2.URLink = reader["URI"].ToString();
      typeTable2.TypeName = reader["TypeName"].ToString();
      typeTable2.Description = reader["Description"].ToString();
      typeTable2.IconFileName = reader["IconFileName"].ToString();
      typeTable2.ISOStandard = (bool)reader["ISOStandard"];
      typeTable2.DCSelected = (int)reader["DCSelected"];
      typeTable2.DCRange = reader["DCRange"].ToString();
      typeTable2.SFF = (double)reader["SFF"];
      typeTable2.IECname = reader["IECname"].ToString();
      typeTable2.IECdescription = reader["IECdescription"].ToString();
      typeTable2.IECDoc = reader["IECdoc"].ToString();
      typeTable2.IECurl = reader["IECurl"].ToString();
      typeTable2.DCManual = (bool)reader["DCManual"];
      typeTable2.TypeName_Key = (Guid)reader["TypeName_Key"];
      typeTable2.Description_Key = (Guid)reader["Description_Key"];
      typeTable2.DocFileName_Key = (Guid)reader["DocFileName_Key"];
      typeTable2.Uri_Key = (Guid)reader["Uri_Key"];
      typeTable2.IECname_Key = (Guid)reader["IECname_Key"];
      typeTable2.IECdescription_Key = (Guid)reader["IECdescription_Key"];
      typeTable2.DCDescription_Key = (Guid)reader["DCDescription_Key"];
      typeTable2.FaultExclusionDescription_Key = (Guid)reader["FaultExclusionDescription_Key"];
    }

    #region Import

    /// <summary>
    /// The input table is addressed only by column position. Column 0 is copied into the stored
    /// record, 1 is the device identifier, 2 the version, 3 the use-case name, and 6 the row kind.
    /// Columns 24 to 30 and 33 hold the values described below.
    /// </summary>
    internal static void AddTypetable2datas(DataTable table, List<Usecase> usecaselst)
    {
      // The connection is opened before the try, so a failure to open it reaches the caller
      // instead of being logged like the other errors.
      SqlCeConnection conn = LibraryManagerDA.SqlConnectionOpen();
      try
      {
        // Filling from the insert-import query gives licdatatable the target columns. The command
        // builder then creates the INSERT that Update uses for the added rows.
        SqlCeDataAdapter sda = new SqlCeDataAdapter(SQLQueries.InsertImportType2data, conn);
        SqlCeCommandBuilder cmdBld = new SqlCeCommandBuilder(sda);
        DataTable licdatatable = new DataTable();
        object[] objData = null;
        sda.Fill(licdatatable);
        // Selects the first group: rows whose column 6 starts with the exact text "SE:
        // Non-wearing".
        List<DataRow> consList = new List<DataRow>(from t2 in table.AsEnumerable()
                                                   where t2.ItemArray[6].ToString().StartsWith("SE: Non-wearing", StringComparison.InvariantCulture)
                                                   select t2);
        if (consList != null)
        {
          // One slot per column of the staging table, in column order. The same array is reused
          // for every input row; this works because Rows.Add copies the values into a new DataRow.
          objData = new object[21];
        }
        else
        {
          return;
        }
        // The device list is read once and used for both passes.
        ObservableCollection<Device> devicecollection = LibraryManagerDA.Devices;
        foreach (DataRow row in consList)
        {
          bool ismttfd = true;
          string identifier = row.ItemArray[1].ToString().Trim();
          // The version parts are joined with dots, for example parts "1", "2", "0" become
          // "1.2.0", and compared with Device.Version together with the trimmed identifier.
          string[] version = row.ItemArray[2].ToString().ValidateVersion(string.Empty);
          Device de = devicecollection.Where(dev => dev.Identifier.Equals(identifier) &&
                                             dev.Version.Equals(version[0] + "." + version[1] + "." + version[2]))
                                            .FirstOrDefault();
          // Rows are skipped when the device is unknown or when its IsSubsystem equals 1.
          if (de == null || de.IsSubsystem == 1)
          {
            continue;
          }
          // The use case must match both the name in column 3 and the device found above. Rows
          // without such a use case are dropped.
          Usecase uc = usecaselst.Where(uc1 => uc1.UsecaseName.Equals(row.ItemArray[3].ToString()) &&
                                   uc1.DeviceId == de.DeviceId).FirstOrDefault();
          if (uc == null)
          {
            continue;
          }
          objData[0] = uc.DeviceId;
          objData[1] = uc.UsecaseId;
          // Builds the "; <Usc>:" fragment that goes between the device data and the use-case name
          // in import log lines.
          StringBuilder sbdevice = new StringBuilder();
          sbdevice.Append(";");
          sbdevice.Append(" ");
          sbdevice.Append(Localization.Usc);
          sbdevice.Append(":");
          try
          {
            // Each Validate call parses a column and writes the result into an objData slot by
            // ref: RDF from column 26 into slot 3, the lifetime from column 28 into slot 4. A
            // false result skips the row.
            if (!Calculations.Validate("RDF", row.ItemArray[26].ToString().Trim(), de, uc.UsecaseName, ref objData[3], string.Empty, string.Empty))
            {
              continue;
            }

            if (!Calculations.Validate("Lifetime", row.ItemArray[28].ToString().Trim(), de, uc.UsecaseName, ref objData[4], string.Empty, string.Empty))
            {
              continue;
            }

            // If column 24 holds an MTTFd, it fills slot 2. Otherwise column 25 is read as LambdaD
            // into slot 11. The flag records which of the two was the source.
            if (!string.IsNullOrEmpty(row.ItemArray[24].ToString()))
            {
              if (!Calculations.Validate("MTTFd", row.ItemArray[24].ToString().Trim(), de, uc.UsecaseName, ref objData[2],
                                    string.Empty, string.Empty))
              {
                continue;
              }
              ismttfd = true;
            }
            else
            {
              if (!Calculations.Validate("LambdaD", row.ItemArray[25].ToString().Trim(), de, uc.UsecaseName, ref objData[11],
                                    string.Empty, string.Empty))
              {
                continue;
              }
              ismttfd = false;
            }
            // When MTTFd was given, LambdaD is derived from it. If column 25 also holds a value,
            // it must equal the derived number exactly; otherwise a contradiction is logged and
            // the row is skipped.
            if (ismttfd)
            {
              objData[11] = Calculations.CalcLambdaD((double)objData[2]);
              double lambdaD = 0;
              if (string.IsNullOrEmpty(row.ItemArray[25].ToString()) == false)
              {
                lambdaD = SCTcommon.Convertstringtodouble(row.ItemArray[25].ToString());
                if ((double)objData[11] != lambdaD)
                {
                  SCTcommon.WriteLogdata(Localization.devID + de.DeviceName + ", " + de.Identifier + ", " + de.Version + sbdevice.ToString() + uc.UsecaseName + Localization.ISOContradictsIECData);
                  continue;
                }
              }
            }
            else
            {
              // When only LambdaD was given, slot 2 is filled by passing LambdaD through the same
              // CalcLambdaD conversion.
              objData[2] = Calculations.CalcLambdaD((double)objData[11]);
            }
            // MTTF (slot 8) is derived from MTTFd and RDF, and Lambda (slot 10) from LambdaD and
            // RDF. Both slots therefore depend on slots 2, 3 and 11 being set first.
            objData[8] = Calculations.CalcMTTF((double)objData[2], (double)objData[3]);
            objData[10] = Calculations.CalcLambda((double)objData[11], (double)objData[3]);
            // If column 29 holds a DC, it fills slot 5 and SFF (slot 12) is computed from RDF and
            // DC. If the column is empty, both DC and SFF are stored as 0.
            if (!string.IsNullOrEmpty(row.ItemArray[29].ToString()))
            {
              if (!Calculations.Validate("DC", row.ItemArray[29].ToString().Trim(), de, uc.UsecaseName, ref objData[5],
                                        string.Empty, string.Empty))
              {
                continue;
              }
              objData[12] = Calculations.CalcSFF((double)objData[3], (double)objData[5]);
            }
            else
            {
              objData[12] = 0;
              objData[5] = 0;
            }
          }
          catch
          {
            // Any exception during parsing or the casts above logs an import failure for this
            // device and use case and skips only this row.
            SCTcommon.WriteLogdata(Localization.devID + de.DeviceName + ", " + de.Identifier + ", " + de.Version + sbdevice.ToString() + uc.UsecaseName + Localization.ImpFail);
            continue;
          }
          // Column 30 is written to slots 6, 17 and 19, and column 0 to slots 15 and 18. Slot 13
          // stays false in this pass and is set to true in the fault-exclusion pass.
          objData[6] = row.ItemArray[30].ToString();
          objData[19] = objData[6];
          objData[7] = true;
          objData[9] = 0;
          objData[13] = false;
          objData[14] = 0;
          objData[15] = row.ItemArray[0].ToString();
          objData[18] = objData[15];
          objData[16] = string.Empty;
          objData[17] = row.ItemArray[30].ToString();
          objData[20] = true;
          licdatatable.Rows.Add(objData);
        }
        objData = null;
        // Update inserts only rows in the Added state, so rows loaded by Fill are not written
        // again.
        if (licdatatable.Rows.Count > 0)
        {
          sda.Update(licdatatable);
        }
        sda.Dispose();
        cmdBld.Dispose();
        objData = null;
        conn.Close();
        foreach (DataRow drow in licdatatable.Rows)
        {
          // Column 0 of each staged row, the device id, is passed to UpdateDeviceIsSubSystem with
          // the values 3 and 3.
          LibraryManagerDA.UpdateDeviceIsSubSystem(drow.ItemArray[0].ToString(), 3, 3);
        }
        // Second group: rows whose column 6 starts with "SE: Fault exclusion". Rows from the first
        // pass are already stored at this point, without a transaction.
        consList = new List<DataRow>(from t2 in table.AsEnumerable()
                                     where t2.ItemArray[6].ToString().StartsWith("SE: Fault exclusion", StringComparison.InvariantCulture)
                                     select t2);
        if (consList != null)
        {
          objData = new object[21];
        }
        else
        {
          return;
        }
        licdatatable.Clear();
        licdatatable.Dispose();
        conn.Dispose();
        // A fresh connection, adapter and command builder are created because the previous
        // connection was closed and disposed above.
        conn = LibraryManagerDA.SqlConnectionOpen();
        sda = new SqlCeDataAdapter(SQLQueries.InsertImportType2data, conn);
        cmdBld = new SqlCeCommandBuilder(sda);
        licdatatable = new DataTable();
        licdatatable.Rows.Clear();
        sda.Fill(licdatatable);
        // Only the schema from Fill is kept. The rows are cleared so that only the fault-exclusion
        // rows added below are iterated afterwards.
        licdatatable.Rows.Clear();
        foreach (DataRow row in consList)
        {
          string identifier = row.ItemArray[1].ToString().Trim();
          string[] version = row.ItemArray[2].ToString().ValidateVersion(string.Empty);
          Device de = devicecollection.Where(dev => dev.Identifier.Equals(identifier) &&
                                             dev.Version.Equals(version[0] + "." + version[1] + "." + version[2]))
                                             .FirstOrDefault();
          if (de == null || de.IsSubsystem == 1)
          {
            continue;
          }
          Usecase uc = usecaselst.Where(uc1 => uc1.UsecaseName.Equals(row.ItemArray[3].ToString()) &&
                                           uc1.DeviceId == de.DeviceId).FirstOrDefault();
          if (uc == null)
          {
            continue;
          }
          objData[0] = uc.DeviceId;
          objData[1] = uc.UsecaseId;
          // Fault-exclusion rows carry no failure data, so MTTFd, LambdaD and RDF are stored as 0.
          objData[2] = 0;
          objData[11] = 0;
          objData[3] = 0;
          {
            // T1 comes from column 28 into slot 4. A value that Validate rejects skips the row.
            if (!Calculations.Validate("T1", row.ItemArray[28].ToString().Trim(), de, uc.UsecaseName, ref objData[4],
                                      string.Empty, string.Empty))
            {
              continue;
            }
            objData[5] = 0;
            objData[6] = string.Empty;
            objData[19] = string.Empty;
            objData[8] = 0;
            objData[10] = 0;
            objData[12] = 0;
            // Column 33 goes into slot 16 and slot 13 is true. This pair marks the fault-exclusion
            // variant, compared with the empty string and false used in the first pass.
            objData[16] = row.ItemArray[33].ToString();
            objData[7] = true;
            objData[9] = 0;
            objData[13] = true;
            objData[14] = 0;
            objData[15] = row.ItemArray[0].ToString();
            objData[18] = objData[15];
            objData[17] = row.ItemArray[30].ToString();
            objData[20] = true;
            licdatatable.Rows.Add(objData);
          }
        }
        // Update runs even when nothing was staged, which then writes nothing.
        sda.Update(licdatatable);
        foreach (DataRow drow in licdatatable.Rows)
        {
          LibraryManagerDA.UpdateDeviceIsSubSystem(drow.ItemArray[0].ToString(), 3, 3);
        }
        licdatatable.Rows.Clear();
        licdatatable.Clear();
        sda.Dispose();
        cmdBld.Dispose();
        conn.Close();
        // Runs after both passes. It registers the TypeTable2 text columns, each paired with its
        // _Key column, for the language-dependent text handling.
        LanguageDependentOperationsDA.AddImportedTexts("TypeTable2", "TypeName", "TypeName_Key", "Description", "Description_Key", "DCDescription", "DCDescription_Key", "IECname", "IECname_Key", "IECdescription", "IECdescription_Key", "FaultExclusionDescription", "FaultExclusionDescription_Key");
        objData = null;
      }
      catch (Exception ex)
      {
        // An error is written to both the error log and the import log. Rows stored by an Update
        // before the failure remain stored.
        ErrorLog.WriteLog(ex.StackTrace, ex.Message);
        SCTcommon.WriteLogdata(Localization.ImpUnsucc + ": " + ex.Message);
        if (conn != null)
        {
          conn.Close();
        }
      }
    }

    #endregion Import
  }
}
