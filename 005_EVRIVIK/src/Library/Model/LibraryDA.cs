/*
 * Manages SQL Server Compact library database files: it builds their connection strings, creates a
 * library from scratch or by copying an earlier one, reads and writes the metadata row of table
 * VDMA66413, and computes checksums. Most methods open their own connection, run one or a few
 * commands and close it again, logging exceptions to ErrorLog and returning null, an empty string
 * or nothing rather than throwing. The current library is named by
 * LibraryManagerDA.LibraryFileName, which SetConnectionString falls back to, so the creation
 * methods set that name before the language, metadata and supported-language calls that depend on
 * it. There are two hashes: Readfulldb hashes the XML of the library's tables, while
 * CalculateChecksum hashes the raw file bytes. The instance field ConnectionString is shared
 * state: CreateLibraryDB and SqlConnectionOpen write it, and CreateLibrarySchema reads it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using EVRIVIK.LibraryManager;
using EVRIVIK.Utilities;
using System.Data.Common;

namespace EVRIVIK.Library.Model
{
    /// <summary>
    /// Static members take a full file path or go through LibraryManagerDA. Instance members share
    /// the ConnectionString field, so the order of calls on one instance matters.
    /// </summary>
    class LibraryDA
    {
        /// <summary>
        /// Builds a SQL Server Compact connection string for a library stored in the database
        /// folder. On any exception it logs the error and returns an empty string, so opening a
        /// connection with the result then fails in the caller.
        /// </summary>
        static public string SetConnectionString(string libname = "")
        {
            try
            {
                CultureInfo culture = CultureInfo.InvariantCulture;
                string path = Calculations.GetDBPath();
                // A null or empty libname falls back to the current library name. Both the default
                // "" here and the null passed by SqlConnectionOpen reach this fallback.
                string dbFileName = !string.IsNullOrEmpty(libname) ? libname : LibraryManagerDA.LibraryFileName;
                string sourceFileName = string.Format(culture, "{0}{1}{2}{3}", path, dbFileName, ".", Localization.Export_abbExtension);
                // For example, a path "C:\Libs\", the name "Safety" and the export extension "xyz"
                // give Data Source='C:\Libs\Safety.xyz';Persist Security Info=False;. The single
                // quotes keep paths that contain spaces intact.
                return string.Format(culture, "{0}'{1}'{2}", "Data Source=", sourceFileName, ";Persist Security Info=False;");
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Written by SqlConnectionOpen and CreateLibraryDB, and read by CreateLibrarySchema.
        /// CreateLibraryDB must therefore run before CreateLibrarySchema on the same instance,
        /// which is the order CreateLibrary uses.
        /// </summary>
        internal string ConnectionString = string.Empty;


        /// <summary>
        /// Stores the connection string in ConnectionString and then returns an opened connection.
        /// On failure it logs and returns null, so the caller's commands get no connection and fail
        /// inside the caller's own try block.
        /// </summary>
        private SqlCeConnection SqlConnectionOpen(string libname = null)
        {
            try
            {
                ConnectionString = SetConnectionString(libname);
                SqlCeConnection conn = new SqlCeConnection(ConnectionString);
                conn.Open();
                return conn;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                return null;
            }
        }

        public void SqlConnectionClose()
        {
            SqlCeConnection sqlCeconnection = null;
            try
            {
                sqlCeconnection = new SqlCeConnection(ConnectionString);

            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);

            }
            finally
            {
                if (sqlCeconnection != null)
                {
                    sqlCeconnection.Close();
                    sqlCeconnection.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads the metadata of the library file at libpath, then checks that its main tables can
        /// be read. Returns null when the table has no row, when any column cast fails, when the
        /// structural check fails, or on any other exception.
        /// </summary>
        public static LibraryMetaData GetLibinfo(string libpath)
        {
            try
            {
                // The connection is built straight from the full path given, not through
                // SetConnectionString, so the file does not need to be in the database folder.
                string ConnectionString = string.Format(CultureInfo.InvariantCulture, "{0}'{1}'{2}", "Data Source=", libpath, ";Persist Security Info=False;");
                SqlCeConnection conn = new SqlCeConnection(ConnectionString);
                conn.Open();
                SqlCeCommand cmd = new SqlCeCommand("SELECT * FROM VDMA66413", conn);
                SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                LibraryMetaData lib = null;
                if (rs.HasRows)
                {
                    // Only the first row is read. The break leaves any further rows unread.
                    while (rs.Read())
                    {
                        lib = new LibraryMetaData();
                        lib.LibraryName = rs["LibraryName"].ToString();
                        lib.Author = rs["Author"].ToString();
                        lib.ApprovedStatus = rs["ApprovedStatus"].ToString();
                        // These casts throw on NULL columns. That exception lands in the catch
                        // below, so the whole result becomes null.
                        lib.Locked = (bool)rs["Locked"];
                        lib.CreatedDate = (DateTime)rs["CreatedDate"];
                        lib.ModifiedDate = (DateTime)rs["ModifiedDate"];
                        lib.URLink = rs["URLink"].ToString();
                        lib.Description = rs["Description"].ToString();
                        lib.DisplayName = lib.LibraryName;
                        lib.LibraryVersion = rs["Version"].ToString();
                        lib.CRC = rs["CRC32"].ToString();
                        lib.Description_Key = (Guid)rs["Description_Key"];
                        lib.URL_Key = (Guid)rs["URL_Key"];
                        lib.DefaultLanguageId = (int)rs["DefaultLanguage_Id"];
                        lib.SelectedLanguage_Id = (int)rs["SelectedLanguage_Id"];
                        lib.LibraryID = (int)rs["Id"];
                        break;
                    }
                }
                rs.Close();
                rs.Dispose();
                cmd.Dispose();
                conn.Close();
                if (lib != null)
                {
                    // The metadata row exists, but the library is still rejected when any of its
                    // other tables is missing or has an unreadable first row.
                    if (!Validatedb(ConnectionString))
                    {
                        return null;
                    }
                    return lib;
                }
                else
                {
                    return lib;
                }

            }
            catch (Exception ex)
            {
                // No log is written here. A caller can't tell a missing row from a broken file,
                // because both give null.
                return null;
            }
        }
        /// <summary>
        /// Same read as GetLibinfo, except there is no Validatedb check, so a file whose metadata
        /// row reads cleanly is accepted even if its other tables are broken.
        /// </summary>
        public static LibraryMetaData GetLibraryinfo(string libpath)
        {
            try
            {
                string ConnectionString = string.Format(CultureInfo.InvariantCulture, "{0}'{1}'{2}", "Data Source=", libpath, ";Persist Security Info=False;");
                SqlCeConnection conn = new SqlCeConnection(ConnectionString);
                conn.Open();
                SqlCeCommand cmd = new SqlCeCommand("SELECT * FROM VDMA66413", conn);
                SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                LibraryMetaData lib = null;
                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        lib = new LibraryMetaData();
                        lib.LibraryName = rs["LibraryName"].ToString();
                        lib.Author = rs["Author"].ToString();
                        lib.ApprovedStatus = rs["ApprovedStatus"].ToString();
                        lib.Locked = (bool)rs["Locked"];
                        lib.CreatedDate = (DateTime)rs["CreatedDate"];
                        lib.ModifiedDate = (DateTime)rs["ModifiedDate"];
                        lib.URLink = rs["URLink"].ToString();
                        lib.Description = rs["Description"].ToString();
                        lib.DisplayName = lib.LibraryName;
                        lib.LibraryVersion = rs["Version"].ToString();
                        lib.CRC = rs["CRC32"].ToString();
                        lib.Description_Key = (Guid)rs["Description_Key"];
                        lib.URL_Key = (Guid)rs["URL_Key"];
                        lib.DefaultLanguageId = (int)rs["DefaultLanguage_Id"];
                        lib.SelectedLanguage_Id = (int)rs["SelectedLanguage_Id"];
                        lib.LibraryID = (int)rs["Id"];
                        break;
                    }
                }
                rs.Close();
                rs.Dispose();
                cmd.Dispose();
                conn.Close();

                return lib;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the CRC32 column of the first metadata row as text. The result is an empty
        /// string when the table has no rows or on any exception.
        /// </summary>
        public static string GetCRC(string libpath)
        {
            try
            {
                string ConnectionString = string.Format(CultureInfo.InvariantCulture, "{0}'{1}'{2}", "Data Source=", libpath, ";Persist Security Info=False;");
                SqlCeConnection conn = new SqlCeConnection(ConnectionString);
                conn.Open();
                SqlCeCommand cmd = new SqlCeCommand("SELECT CRC32 FROM VDMA66413", conn);
                SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                string CRC = string.Empty;
                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        CRC = rs["CRC32"].ToString();
                        break;
                    }
                }
                rs.Close();
                rs.Dispose();
                cmd.Dispose();
                conn.Close();

                return CRC;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Checks the structure by reading the first row of nine tables (Manufactures, Categories,
        /// Subgroups, Devices, Usecases and TypeTable1 to TypeTable4) and mapping its columns into
        /// model objects, which are then discarded. A missing table or column, or a failed cast,
        /// throws and the method returns false. Empty tables pass, because their mapping is
        /// skipped.
        /// </summary>
        private static bool Validatedb(string ConnString)
        {

            // This constructor call sits outside the try, so a malformed connection string throws
            // to the caller. GetLibinfo catches it there.
            SqlCeConnection conn = new SqlCeConnection(ConnString);
            try
            {
                conn.Open();
                SqlCeCommand cmd = new SqlCeCommand("SELECT Top 1 * FROM Manufactures", conn);
                SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);

                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        Manufacturer manufacturer = new Manufacturer();
                        manufacturer.ManufaturerId = (int)rs["ManufatureId"];
                        manufacturer.ManufacturerName = rs["ManufactureName"].ToString();
                        manufacturer.Version = rs["Version"].ToString();
                        manufacturer.Description = rs["Description"].ToString();
                        manufacturer.IconFileName = rs["IconFileName"].ToString();
                        manufacturer.URLink = rs["URL"].ToString();
                        manufacturer.LibId = rs["LibId"].ToString();
                        break;
                    }
                }
                rs.Close();
                rs.Dispose();
                cmd.Dispose();
                // The connection is closed after each table and reopened before the next, so every
                // check starts on a fresh open of the same file.
                conn.Close();

                conn.Open();
                cmd = new SqlCeCommand("SELECT Top 1 * FROM Categories", conn);
                rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        Category category = new Category();
                        category.CategoryId = (int)rs["CategoryId"];
                        category.CategoryName = rs["CategoryName"].ToString();
                        category.ManufatureId = (int)rs["ManufatureId"];

                        break;
                    }
                }
                rs.Close();
                rs.Dispose();
                cmd.Dispose();
                conn.Close();

                conn.Open();
                cmd = new SqlCeCommand("SELECT Top 1 * FROM Subgroups", conn);
                rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        Subgroup subgroup = new Subgroup();
                        subgroup.SubgroupId = (int)rs["SubgroupId"];
                        subgroup.SubgroupName = rs["SubgroupName"].ToString();
                        subgroup.CategoryId = (int)rs["CategoryId"];
                        break;
                    }
                }
                rs.Close();
                rs.Dispose();
                cmd.Dispose();
                conn.Close();

                conn.Open();
                cmd = new SqlCeCommand("SELECT Top 1 * FROM Devices", conn);
                rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        Device dev = new Device();
                        // The Devices columns are mapped by DeviceDA, so a change to that mapping
                        // also changes what counts as a valid library here.
                        DeviceDA.fillDevicedata(dev, rs);
                        break;
                    }
                }
                rs.Close();
                rs.Dispose();
                cmd.Dispose();
                conn.Close();

                conn.Open();
                cmd = new SqlCeCommand("SELECT Top 1 * FROM Usecases", conn);
                rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        Usecase usecase = new Usecase();
                        usecase.UsecaseId = (int)rs["UsecaseId"];
                        usecase.DeviceId = (int)rs["DeviceId"];
                        usecase.UsecaseName = rs["UsecaseName"].ToString();
                        usecase.Version = rs["Version"].ToString();
                        usecase.InputFunction = (bool)rs["InputFunction"];
                        usecase.LogicFunction = (bool)rs["LogicFunction"];
                        usecase.OutputFunction = (bool)rs["OutputFunction"];
                        usecase.Info = rs["Info"].ToString();
                        usecase.DeviceType = (int)rs["DeviceType"];
                        usecase.Children = rs["Children"].ToString();
                        usecase.ChannelNo = (int)rs["ChannelNo"];
                        usecase.Description = rs["Description"].ToString();
                        break;
                    }
                }
                rs.Close();
                rs.Dispose();
                cmd.Dispose();
                conn.Close();

                conn.Open();
                cmd = new SqlCeCommand("SELECT Top 1 * FROM TypeTable1", conn);
                rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        // The four TypeTable checks use the fill methods of their own DA classes
                        // in the same way.
                        TypeTable1DA.fillTypetabledata(new TypeTable1(), rs);
                        break;
                    }
                }
                rs.Close();
                rs.Dispose();
                cmd.Dispose();
                conn.Close();

                conn.Open();
                cmd = new SqlCeCommand("SELECT Top 1 * FROM TypeTable2", conn);
                rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        TypeTable2DA.fillTypetabledata(new TypeTable2(), rs);
                        break;
                    }
                }
                rs.Close();
                rs.Dispose();
                cmd.Dispose();
                conn.Close();

                conn.Open();
                cmd = new SqlCeCommand("SELECT Top 1 * FROM TypeTable3", conn);
                rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        TypeTable3DA.fillTypetabledata(new TypeTable3(), rs);
                        break;
                    }
                }
                rs.Close();
                rs.Dispose();
                cmd.Dispose();
                conn.Close();

                conn.Open();
                cmd = new SqlCeCommand("SELECT Top 1 * FROM TypeTable4", conn);
                rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                if (rs.HasRows)
                {
                    while (rs.Read())
                    {
                        TypeTable4DA.fillTypetabledata(new TypeTable4(), rs);
                        break;
                    }
                }
                rs.Close();
                rs.Dispose();
                cmd.Dispose();
                conn.Close();
                // Reached only after all nine reads succeed.
                return true;

            }
            catch (Exception ex)
            {

                // Nothing is logged. Any exception simply counts as an invalid library.
                return false;
            }
        }

        /// <summary>
        /// Computes an MD5 fingerprint of the library's content by serializing tables to XML one
        /// after another in a fixed order into one stream and hashing all of it. The same content
        /// always gives the same value. Changing the order, the queries or the XML output changes
        /// the value and no longer matches checksums stored earlier. Returns an empty string on any
        /// exception, for example when the metadata table is empty.
        /// </summary>
        private string Readfulldb(SqlCeConnection conn, string filepath)
        {

            try
            {
                MemoryStream memoryStream = new MemoryStream();
                // Only the first row of VDMA66413 and Manufactures enters the hash. Every other
                // table contributes all of its rows.
                savetoXML(conn, "SELECT Top 1 * FROM VDMA66413", memoryStream, "VDMA66413");
                savetoXML(conn, "SELECT Top 1 * FROM Manufactures", memoryStream, "m");
                savetoXML(conn, "SELECT * FROM Categories", memoryStream, "c");
                savetoXML(conn, "SELECT * FROM Subgroups", memoryStream, "g");
                savetoXML(conn, "SELECT * FROM Devices", memoryStream, "d");
                savetoXML(conn, "SELECT * FROM Usecases", memoryStream, "u");
                savetoXML(conn, "SELECT * FROM TypeTable1", memoryStream, "1");
                savetoXML(conn, "SELECT * FROM TypeTable2", memoryStream, "2");
                savetoXML(conn, "SELECT * FROM TypeTable3", memoryStream, "3");
                savetoXML(conn, "SELECT * FROM TypeTable4", memoryStream, "4");
                savetoXML(conn, "SELECT * FROM InternalProductInformation", memoryStream, "5");
                savetoXML(conn, "SELECT * FROM ISOLanguages", memoryStream, "6");
                savetoXML(conn, "SELECT * FROM LanguageTextKeys", memoryStream, "7");
                savetoXML(conn, "SELECT * FROM LanguageTexts", memoryStream, "8");
                savetoXML(conn, "SELECT * FROM LanguageTextTypes", memoryStream, "9");
                savetoXML(conn, "SELECT * FROM SupportedLanguages", memoryStream, "10");
                // The hash covers the concatenation of all the XML documents, not each table on
                // its own.
                byte[] bytes = memoryStream.ToArray();
                MD5CryptoServiceProvider mD5 = new MD5CryptoServiceProvider();
                byte[] hash = mD5.ComputeHash(bytes);
                memoryStream.Flush();
                memoryStream.Close();
                mD5.Clear();
                mD5.Dispose();
                // BitConverter writes uppercase pairs separated by dashes, for example the bytes
                // 0x0A and 0xFF give "0A-FF", which becomes "0AFF". An MD5 hash therefore yields
                // 32 hex characters.
                return BitConverter.ToString(hash).Replace("-", string.Empty);
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Runs one query, loads its rows into a DataTable, writes them as XML into the shared
        /// stream, and closes the connection afterwards.
        /// </summary>
        private void savetoXML(SqlCeConnection conn, string query, MemoryStream memoryStream, string tbname)
        {
            // The previous call closed the connection, so each table in the sequence reopens it
            // here.
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }
            SqlCeCommand cmd = new SqlCeCommand(query, conn);
            using (SqlCeDataReader dr = cmd.ExecuteReader())
            {
                DataSet dataset = new DataSet();
                DataTable dt = dataset.Tables.Add();
                dt.Load(dr);
                // For the metadata table, the first row is replaced by a copy in which columns 6
                // and 7 are not copied, so they take the new row's default values, and column 13
                // is fixed to "0". As a result, changes made only to those three columns do not
                // change the hash.
                if (tbname.Equals("VDMA66413"))
                {
                    DataRow row = dt.NewRow();
                    // This needs at least one row and at least 18 columns. Otherwise an exception
                    // propagates to Readfulldb, which returns an empty string.
                    row[0] = dt.Rows[0].ItemArray[0];
                    row[1] = dt.Rows[0].ItemArray[1];
                    row[2] = dt.Rows[0].ItemArray[2];
                    row[3] = dt.Rows[0].ItemArray[3];
                    row[4] = dt.Rows[0].ItemArray[4];
                    row[5] = dt.Rows[0].ItemArray[5];
                    row[8] = dt.Rows[0].ItemArray[8];
                    row[9] = dt.Rows[0].ItemArray[9];
                    row[10] = dt.Rows[0].ItemArray[10];
                    row[11] = dt.Rows[0].ItemArray[11];
                    row[12] = dt.Rows[0].ItemArray[12];
                    row[13] = "0";
                    row[14] = dt.Rows[0].ItemArray[14];
                    row[15] = dt.Rows[0].ItemArray[15];
                    row[16] = dt.Rows[0].ItemArray[16];
                    row[17] = dt.Rows[0].ItemArray[17];
                    // Clearing and re-adding leaves exactly one row, the normalized copy, in the
                    // table that gets serialized.
                    dt.Rows.Clear();
                    dt.Rows.Add(row);
                }
                Appenddata(dt, memoryStream);
            }
            cmd.Dispose();
            // Closing here means the connection passed to Readfulldb is closed when Readfulldb
            // returns.
            conn.Close();
        }

        /// <summary>
        /// Writes the table as an XML document into a scratch stream, then appends that whole
        /// document to the end of the accumulated stream.
        /// </summary>
        private void Appenddata(DataTable dt, MemoryStream memoryStream)
        {
            MemoryStream ss = new MemoryStream();
            dt.WriteXml(ss);
            // Rewinding is not needed for WriteTo, which copies the whole buffer no matter where
            // the position is. The bytes come in the order they were written.
            ss.Seek(0, SeekOrigin.Begin);
            ss.WriteTo(memoryStream);
            ss.Flush();
            ss.Close();

        }

        /// <summary>
        /// Creates a library file and fills its metadata. The flags "VERSION" and "EditableLib"
        /// copy an existing library, and any other flag builds an empty database with the full
        /// schema and default table contents. Both paths then store the description and link texts
        /// as language-dependent texts, write the metadata row and register the selected language.
        /// Exceptions are logged but not rethrown, so the caller gets no failure signal.
        /// </summary>
        internal void CreateLibrary(string dbFileName, string LibraryFlag, string previousFileName, LibraryMetaData libdata)
        {
            try
            {
                // A null LibraryFlag throws here, and the catch below logs it.
                if (LibraryFlag.Equals("VERSION") || LibraryFlag.Equals("EditableLib"))
                {
                    CopyNewVersionLibrary(dbFileName, previousFileName);

                }
                else
                {
                    CreateLibraryDB(dbFileName);//Creating new library database
                    CreateLibrarySchema();//Adding schema to library database

                }

                // The File.Exists check stops all further steps when neither copying nor creation
                // produced the file.
                if (File.Exists(dbFileName))
                {
                    StringComparison comparison = StringComparison.InvariantCulture;
                    // The current library name is the file name without its folder and without its
                    // last extension. For example, "C:\L\Safety.v2.xyz" gives "Safety.v2" (on Windows;
                    // elsewhere with this system's separator). The
                    // calls that follow open their connection through this name, so it must be set
                    // first.
                    var a = Path.GetFileName(dbFileName);
                    // A name without any dot makes LastIndexOf return -1, and Substring then
                    // throws, so the method stops here and logs the error.
                    LibraryManagerDA.LibraryFileName = a.Substring(0, a.LastIndexOf(".", comparison));
                    // Only a freshly created library needs its default languages, text types and
                    // schema information. Copies already contain them.
                    if (!LibraryFlag.Equals("VERSION") && !LibraryFlag.Equals("EditableLib"))
                    {
                        StandardKnownLanguagesDA.FillTableWithDefaultValues();
                        LanguageTextTypesDA.FillTableWithDefaultValues();
                        InternalProductInformationDA.AddSchemaInformation(new InternalProductInformation { ProductVersion = "1.1", DatabaseSchemaVersion = "1.1" });
                    }
                    // The description is stored through the language-text tables, and the metadata
                    // row keeps only its key.
                    LanguageTextInput languageTextInput = new LanguageTextInput
                    {
                        LanguageCode = libdata.SelectedLanguageCode,
                        LanguageTextType = "Description",
                        Text = libdata.Description
                    };

                    LanguageText _languageText = LanguageDependentOperationsDA.AddLanguageDependentText(languageTextInput);
                    libdata.Description_Key = _languageText.Key;

                    // The same input object is reused for the link text. Only its type and text
                    // change, so both texts get the same language code.
                    languageTextInput.LanguageTextType = "Information";
                    languageTextInput.Text = libdata.URLink;
                    _languageText = LanguageDependentOperationsDA.AddLanguageDependentText(languageTextInput);
                    libdata.URL_Key = _languageText.Key;
                    // The selected language id is taken from the second added text. Both texts
                    // share one language code.
                    libdata.SelectedLanguage_Id = _languageText.LanguageId;
                    // The default language id is always set to 1 here, for new and copied
                    // libraries alike.
                    libdata.DefaultLanguageId = 1;
                    // Add meta data to library database 
                    InsertLibdata(a, "0", libdata);

                    // The metadata row is read back after the insert to get the id that the
                    // database assigned to the library.
                    LibraryMetaData lib = LibraryManagerDA.GetLibraryinfo();

                    // A copied library already has supported-language rows, which only need the
                    // new library id. A new library gets a first row for its selected language.
                    if (LibraryFlag.Equals("VERSION") || LibraryFlag.Equals("EditableLib"))
                    {
                        SupportedLanguagesDA.UpdateLibraryID(lib.LibraryID);
                    }
                    else
                    {
                        SupportedLanguagesDA.AddSupportedLanguage(libdata.SelectedLanguage_Id, lib.LibraryID);
                    }

                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
        }


        /// <summary>
        /// Runs the copy path of CreateLibrary without the flag check and returns the library
        /// metadata as read back from the new file. Returns null when the copied file is missing or
        /// when any step throws. A failure part-way can leave the file copied but its metadata
        /// unchanged.
        /// </summary>
        internal LibraryMetaData CreateNewVersionLibrary(string dbFileName, string previousFileName, LibraryMetaData libdata)
        {
            LibraryMetaData lib = null;
            try
            {
                // An exception thrown by File.Copy inside this call ends up in the catch below, so
                // lib stays null.
                CopyNewVersionLibrary(dbFileName, previousFileName);

                if (File.Exists(dbFileName))
                {
                    StringComparison comparison = StringComparison.InvariantCulture;
                    var a = Path.GetFileName(dbFileName);
                    LibraryManagerDA.LibraryFileName = a.Substring(0, a.LastIndexOf(".", comparison));
                    LanguageTextInput languageTextInput = new LanguageTextInput
                    {
                        LanguageCode = libdata.SelectedLanguageCode,
                        LanguageTextType = "Description",
                        Text = libdata.Description
                    };

                    LanguageText _languageText = LanguageDependentOperationsDA.AddLanguageDependentText(languageTextInput);
                    libdata.Description_Key = _languageText.Key;

                    languageTextInput.LanguageTextType = "Information";
                    languageTextInput.Text = libdata.URLink;
                    _languageText = LanguageDependentOperationsDA.AddLanguageDependentText(languageTextInput);
                    libdata.URL_Key = _languageText.Key;

                    libdata.SelectedLanguage_Id = _languageText.LanguageId;
                    libdata.DefaultLanguageId = 1;
                    InsertLibdata(a, "0", libdata);
                    lib = LibraryManagerDA.GetLibraryinfo();
                    SupportedLanguagesDA.UpdateLibraryID(lib.LibraryID);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            // lib is set only when every step succeeded.
            return lib;

        }
        /// <summary>
        /// Copies the previous library file over dbFileName and replaces the companion folder that
        /// sits beside each file, named by the path without the export extension. For example,
        /// "C:\L\Safety2.xyz" uses the folder "C:\L\Safety2".
        /// </summary>
        internal void CopyNewVersionLibrary(string dbFileName, string previousFileName)
        {
            // This copy is outside the try, so a missing source or a locked target throws to the
            // caller. Overwrite is enabled, so an existing target file is replaced.
            File.Copy(previousFileName, dbFileName, true);

            try
            {
                // Any existing target folder is deleted first, so files left over from an earlier
                // library of that name do not mix with the copied ones.
                if (Directory.Exists(dbFileName.Replace("." + Localization.Export_abbExtension, "")))
                {
                    Directory.Delete(dbFileName.Replace("." + Localization.Export_abbExtension, ""), true);
                }
                Directory.CreateDirectory(dbFileName.Replace("." + Localization.Export_abbExtension, ""));
                DirectoryInfo entireSourceFolder = new DirectoryInfo(previousFileName.Replace("." + Localization.Export_abbExtension, ""));
                DirectoryInfo entireDestinationFolder = new DirectoryInfo(dbFileName.Replace("." + Localization.Export_abbExtension, ""));
                // Folder errors are logged but not thrown, so the database file can be copied
                // while its folder is incomplete.
                CopyFilesRecursively(entireSourceFolder, entireDestinationFolder);
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Passes the library id through to SupportedLanguagesDA unchanged.
        /// </summary>
        public IList<int> GetAllSupportedLanguages(int libraryId)
        {
            return SupportedLanguagesDA.GetAllSupportedLanguages(libraryId);
        }


        /// <summary>
        /// Adds each id as a supported language of the current library. The library id is read once
        /// before the loop.
        /// </summary>
        public void AddSupportedLanguages(IList<int> languageIds)
        {
            LibraryMetaData lib = LibraryManagerDA.GetLibraryinfo();

            // An empty list adds nothing. Ids are passed on as given, duplicates included.
            foreach (int languageId in languageIds)
            {
                SupportedLanguagesDA.AddSupportedLanguage(languageId, lib.LibraryID);
            }
        }

        /// <summary>
        /// Copies a directory tree depth first, overwriting existing files. Each call catches its
        /// own exceptions, so an error stops the rest of that level but not the sibling folders
        /// that the parent level still handles.
        /// </summary>
        public static void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target)
        {
            try
            {
                foreach (DirectoryInfo dir in source.GetDirectories())
                {
                    // CreateSubdirectory also succeeds when the folder already exists, so copying
                    // into a partly filled tree works.
                    CopyFilesRecursively(dir, target.CreateSubdirectory(dir.Name));
                }
                // The files of a folder are copied after all of its subfolders.
                foreach (FileInfo file in source.GetFiles())
                {
                    File.Copy(Path.Combine(source.FullName, file.Name),
                                         Path.Combine(target.FullName, file.Name), true);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Runs the schema script against the database named by ConnectionString, which
        /// CreateLibraryDB sets just before this call in CreateLibrary.
        /// </summary>
        private void CreateLibrarySchema()
        {
            SqlCeConnection connection = null;
            try
            {
                 connection = new SqlCeConnection(ConnectionString);
                 connection.Open();
                SqlCeCommand cmd = new SqlCeCommand();
                // The script's statements are separated by the marker ";ENDOFLINE". An empty
                // piece, such as the one after a trailing marker, is skipped.
                foreach (string command in Regex.Split(SQLQueries.SCTDBScript, ";ENDOFLINE"))
                {
                    if (!string.IsNullOrEmpty(command))
                    {
                        cmd.CommandText = command;
                        cmd.Connection = connection;
                        // Statements run one at a time with no transaction. The first failing
                        // statement stops the rest, and the ones already run stay in the file.
                        cmd.ExecuteNonQuery();
                    }

                }

            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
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
        /// Creates an empty SQL Server Compact database at dbFileName and stores its connection
        /// string in ConnectionString for CreateLibrarySchema.
        /// </summary>
        private void CreateLibraryDB(string dbFileName)
        {
            try
            {
                CultureInfo culture = new CultureInfo("");
                culture = CultureInfo.InvariantCulture;
                // An existing file and its companion folder are removed first, so the new library
                // starts from nothing. CreateDatabase cannot create a file that already exists.
                if (File.Exists(dbFileName))
                {
                    File.Delete(dbFileName);
                }
                // Folder removal errors are ignored, so a locked folder does not stop the database
                // from being created.
                try
                {
                    string path = dbFileName.Replace("." + Localization.Export_abbExtension, "");
                    if (Directory.Exists(path))
                    {
                        Directory.Delete(path, true);
                    }
                }
                catch (Exception) { }
                SqlCeEngine en = new SqlCeEngine();
                ConnectionString = string.Format(culture, "{0}'{1}'{2}", "Data Source=", dbFileName, ";Persist Security Info=False;");
                en.LocalConnectionString = ConnectionString;
                en.CreateDatabase();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
        }



        /// <summary>
        /// Deletes a library file in the library folder. The two parts are joined without a
        /// separator, so LibraryPath must end with one and dbFileName must include the extension.
        /// </summary>
        internal static void DeleteDBFileName(string dbFileName)
        {
            try
            {
                CultureInfo culture = new CultureInfo("");
                string sourceFileName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", LibraryManagerDA.LibraryPath, dbFileName);
                if (File.Exists(sourceFileName))
                {
                    File.Delete(sourceFileName);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }

        }




        /// <summary>
        /// Records the current library as the most recent one in the library configuration file.
        /// Nothing happens when that file does not exist yet.
        /// </summary>
        internal static void UpdateRecentLibraryConfiguration()
        {
            try
            {
                string filepath = LibraryManagerDA.LibraryPath + LibraryManagerDA.LibraryConfigFileName;

                if (File.Exists(filepath))
                {
                    Libraries libraries = new Libraries();
                    XmlSerializer serializer = new XmlSerializer(typeof(Libraries));
                    using (TextReader tr = new StreamReader(filepath))
                    {
                        libraries = (Libraries)serializer.Deserialize(tr);
                    }

                    // Older configuration files may have no most-recent entry, so one is created
                    // before it is filled.
                    if (libraries.mostRect == null)
                    {
                        libraries.mostRect = new MostRecent();
                    }

                    // For example, the current name "Safety" gives the entry LibraryName "Safety"
                    // plus the export extension, while LibraryFileName stays "Safety".
                    libraries.mostRect.LibraryName = LibraryManagerDA.LibraryFileName + "." + Localization.Export_abbExtension;
                    libraries.mostRect.LibraryFileName = LibraryManagerDA.LibraryFileName;

                    // FileMode.Create truncates the file, so the whole deserialized list is
                    // written back along with the changed entry.
                    FileStream fs = new FileStream(filepath, FileMode.Create);
                    serializer.Serialize(fs, libraries);
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Reads the list of known libraries from the configuration file. It returns null when the
        /// file is missing or cannot be read. The out value is always assigned, and is empty when
        /// no most-recent entry exists.
        /// </summary>
        internal static ObservableCollection<LibraryMetaData> GetAllLibraries(out string mostRecentLibraryName)
        {
            try
            {
                CultureInfo culture = new CultureInfo("");
                string filepath = string.Format(CultureInfo.InvariantCulture, "{0}{1}", LibraryManagerDA.LibraryPath, LibraryManagerDA.LibraryConfigFileName);
                Libraries libraries = null;
                if (File.Exists(filepath))
                {
                    libraries = new Libraries();
                    XmlSerializer serializer = new XmlSerializer(typeof(Libraries));
                    using (TextReader tr = new StreamReader(filepath))
                    {
                        libraries = (Libraries)serializer.Deserialize(tr);
                    }
                    mostRecentLibraryName = libraries.mostRect != null ? libraries.mostRect.LibraryFileName : string.Empty;
                    return libraries.LibraryList;

                }
                mostRecentLibraryName = string.Empty;
                return null;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                mostRecentLibraryName = string.Empty;
                return null;
            }
        }

        /// <summary>
        /// Writes the whole list as one document; FileMode.Create replaces an existing file.
        /// </summary>
        internal static void CreateNewLibrary(string fileName, Libraries libraries)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Libraries));
                FileStream fs = new FileStream(fileName, FileMode.Create);
                serializer.Serialize(fs, libraries);
                fs.Close();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Replaces the metadata row of the current library, the one opened through
        /// LibraryManagerDA.LibraryFileName, with a row built from libdata. The fileName and
        /// checksumValue arguments are not used in the row.
        /// </summary>
        private void InsertLibdata(string fileName, string checksumValue, LibraryMetaData libdata)
        {
            SqlCeConnection sqlConnection = null;
            try
            {
                sqlConnection = SqlConnectionOpen();
                // Deleting every row first keeps the table at one row after a successful insert.
                // The readers elsewhere in this class take only the first row.
                SqlCeCommand dataAdapter = new SqlCeCommand("DELETE VDMA66413", sqlConnection);
                dataAdapter.ExecuteNonQuery();

                var updateQuery = SQLQueries.InsertChecksum;
                var command = new SqlCeCommand(updateQuery, sqlConnection);
                command.Parameters.AddWithValue("@Version", libdata.LibraryVersion);
                // A new row always starts with CRC32 "0". The real checksum is written later by
                // InsertChecksum or UpdateLibLockStatusandChechsum.
                command.Parameters.AddWithValue("@CRC32", "0");
                command.Parameters.AddWithValue("@LibraryName", libdata.LibraryName);
                command.Parameters.AddWithValue("@LibraryFileName", libdata.LibraryFileName);
                command.Parameters.AddWithValue("@FileName", libdata.FileName);
                command.Parameters.AddWithValue("@Author", libdata.Author);
                command.Parameters.AddWithValue("@CreatedDate", libdata.CreatedDate);
                command.Parameters.AddWithValue("@ModifiedDate", libdata.ModifiedDate);
                command.Parameters.AddWithValue("@ApprovedStatus", libdata.ApprovedStatus);
                command.Parameters.AddWithValue("@Locked", libdata.Locked);
                // Description and URLink are stored empty. The texts themselves live in the
                // language tables under Description_Key and URL_Key.
                command.Parameters.AddWithValue("@Description", string.Empty);
                command.Parameters.AddWithValue("@Description_Key", libdata.Description_Key);
                command.Parameters.AddWithValue("@URL_Key", libdata.URL_Key);
                command.Parameters.AddWithValue("@DefaultLanguage_Id", libdata.DefaultLanguageId);
                command.Parameters.AddWithValue("@SelectedLanguage_Id", libdata.SelectedLanguage_Id);
                command.Parameters.AddWithValue("@URLink", string.Empty);
                command.Parameters.AddWithValue("@Displayname", libdata.DisplayName);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (sqlConnection != null)
                {
                    sqlConnection.Close();
                }
            }
        }

        /// <summary>
        /// Returns the content hash that Readfulldb computes for the library named lib in the
        /// database folder. It returns an empty string for a null or empty name, when the file
        /// cannot be opened, or when the hash fails.
        /// </summary>
        public string GetCheckSum(string lib)
        {
            SqlCeConnection sqlCeconnection = null;
            try
            {
                if (string.IsNullOrEmpty(lib))
                {
                    return string.Empty;
                }

                CultureInfo culture = new CultureInfo("");
                culture = CultureInfo.InvariantCulture;
                // The XML path built from the name is only passed on to Readfulldb.
                string ab = string.Format(culture, "{0}{1}", lib, ".xml");

                string path = Calculations.GetDBPath();
                string abpath = string.Format(culture, "{0}{1}", path, ab);
                string sourceFileName = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}{3}", path, lib, ".", Localization.Export_abbExtension);
                sqlCeconnection = new SqlCeConnection(string.Format(culture, "{0}'{1}'{2}", "Data Source=", sourceFileName, ";Persist Security Info=False;"));
                sqlCeconnection.Open();
                // Readfulldb leaves the connection closed, so the Close below has nothing left to
                // do in the normal case.
                string chk = Readfulldb(sqlCeconnection, abpath);

                if(null!=sqlCeconnection)
                {
                    sqlCeconnection.Close();
                }

                return chk;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                return string.Empty;
            }

        }

        /// <summary>
        /// Same content hash as GetCheckSum, but for a library file given by its full path, such as
        /// a file being imported. The la argument is not used.
        /// </summary>
        public string GetCheckSumwhileimport(string libpath, LibraryMetaData la)
        {
            SqlCeConnection sqlCeconnection = null;
            try
            {
                if (string.IsNullOrEmpty(libpath))
                {
                    return string.Empty;
                }
                sqlCeconnection = new SqlCeConnection(string.Format(CultureInfo.InvariantCulture, "{0}'{1}'{2}", "Data Source=", libpath, ";Persist Security Info=False;"));

                sqlCeconnection.Open();
                // Every occurrence of the extension text in the path is replaced, not only the one
                // at the end.
                libpath = libpath.Replace(Localization.Export_abbExtension, "xml");
                string chk = Readfulldb(sqlCeconnection, libpath);

                if (null != sqlCeconnection)
                {
                    sqlCeconnection.Close();
                }
                return chk;
            }
            catch (Exception ex)
            {
                // Unlike GetCheckSum, this also closes the connection when an exception occurs.
                if (sqlCeconnection != null)
                {
                    sqlCeconnection.Close();
                }
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                return string.Empty;
            }

        }

        /// <summary>
        /// Stores the given checksum in the CRC32 column of the library named lib, or of the
        /// current library when lib is null or empty.
        /// </summary>
        public void InsertChecksum(string checksumValue, string lib)
        {
           SqlCeConnection conn= SqlConnectionOpen(lib);
            try
            {
                    // With no WHERE clause, every row is updated. After InsertLibdata that is
                    // exactly one row.
                    var updateQuery = "Update VDMA66413 set CRC32= @CRC32";
                    var command1 = new SqlCeCommand(updateQuery, conn);
                    command1.Parameters.AddWithValue("@CRC32", checksumValue);
                    command1.ExecuteNonQuery();
                    command1.Dispose();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Sets the stored CRC32 of the library named lib back to "0", the same value a newly
        /// inserted metadata row gets, and writes the name together with the current time to the
        /// log.
        /// </summary>
        public void ResetCRC(string lib)
        {
            SqlCeConnection sqlCeconnection = null;
            try
            {
                string sourceFileName = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", lib, ".", Localization.Export_abbExtension);
                sqlCeconnection = SqlConnectionOpen(lib);
                var updateQuery = "Update VDMA66413 set CRC32= @CRC32";
                var command = new SqlCeCommand(updateQuery, sqlCeconnection);
                command.Parameters.AddWithValue("@CRC32", "0");
                command.ExecuteNonQuery();
                SCTcommon.WriteLogdata(lib + DateTime.Now);
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (sqlCeconnection != null)
                {
                    sqlCeconnection.Close();
                }
            }
        }

        /// <summary>
        /// Updates the version and modified date of the current library's metadata row. The row is
        /// matched by LibraryFileName, so when no row matches, nothing changes and no error is
        /// raised.
        /// </summary>
        internal static void UpdateLibVersion(LibraryMetaData lib)
        {
            SqlCeConnection sqlCeconnection = null;
            try
            {
                sqlCeconnection = LibraryManagerDA.SqlConnectionOpen();

                var updateQuery = "UPDATE [VDMA66413] SET [Version] = @Version, ModifiedDate = @ModifiedDate WHERE LibraryFileName=@LibraryFileName";
                var command1 = new SqlCeCommand(updateQuery, sqlCeconnection);
                command1.Parameters.AddWithValue("@Version", lib.LibraryVersion);
                command1.Parameters.AddWithValue("@ModifiedDate", lib.ModifiedDate);
                command1.Parameters.AddWithValue("@LibraryFileName", lib.LibraryFileName);
                command1.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (sqlCeconnection != null)
                {
                    sqlCeconnection.Close();
                }
            }
        }

        /// <summary>
        /// Marks the library at dbpath as locked, then stores the content hash of the locked state
        /// in CRC32.
        /// </summary>
        internal void UpdateLibLockStatusandChechsum(string dbpath)
        {
            SqlCeConnection sqlCeconnection = null;
            try
            {
                sqlCeconnection = new SqlCeConnection(string.Format(CultureInfo.InvariantCulture, "{0}'{1}'{2}", "Data Source=", dbpath, ";Persist Security Info=False;"));
                sqlCeconnection.Open();
                // The lock is written before the hash is computed, so the stored checksum
                // describes the locked library.
                var updateQuery = "UPDATE [VDMA66413] SET [Locked] = @Lock";
                var command1 = new SqlCeCommand(updateQuery, sqlCeconnection);
                command1.Parameters.AddWithValue("@Lock", true);

                command1.ExecuteNonQuery();
                command1.Dispose();
                // Readfulldb closes the connection after reading its last table, which is why the
                // state is checked and the connection reopened before the final update.
                string chk = Readfulldb(sqlCeconnection, dbpath);
                if (sqlCeconnection.State != ConnectionState.Open)
                {
                    sqlCeconnection.Open();
                }
                var command3 = new SqlCeCommand("UPDATE [VDMA66413] SET CRC32 = @CRC32", sqlCeconnection);
                command3.Parameters.AddWithValue("@CRC32", chk);
                command3.ExecuteNonQuery();
                command3.Dispose();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (sqlCeconnection != null)
                {
                    sqlCeconnection.Close();
                }
            }
        }

        /// <summary>
        /// Reads the first metadata row through the GetLibraryDetails query on the current library.
        /// The Id argument is not used. It returns null when there is no row or on any exception.
        /// </summary>
        internal LibraryMetaData GetLibraryById(int Id = 1)
        {
            SqlCeConnection sqlCeConnection1 = null;
            try
            {

                sqlCeConnection1 = LibraryManagerDA.SqlConnectionOpen();
                var readQuery = SQLQueries.GetLibraryDetails;
                var command = new SqlCeCommand(readQuery, sqlCeConnection1);
                SqlCeResultSet rs1 = command.ExecuteResultSet(ResultSetOptions.Scrollable);

                LibraryMetaData lib = null;
                if (rs1.HasRows)
                {
                    // The field mapping matches GetLibinfo, except that LibraryID is not read
                    // here.
                    while (rs1.Read())
                    {
                        lib = new LibraryMetaData();
                        lib.LibraryName = rs1["LibraryName"].ToString();
                        lib.Author = rs1["Author"].ToString();
                        lib.ApprovedStatus = rs1["ApprovedStatus"].ToString();
                        lib.Locked = (bool)rs1["Locked"];
                        lib.CreatedDate = (DateTime)rs1["CreatedDate"];
                        lib.ModifiedDate = (DateTime)rs1["ModifiedDate"];
                        lib.URLink = rs1["URLink"].ToString();
                        lib.Description = rs1["Description"].ToString();
                        lib.DisplayName = lib.LibraryName;
                        lib.LibraryVersion = rs1["Version"].ToString();
                        lib.CRC = rs1["CRC32"].ToString();
                        lib.Description_Key = (Guid)rs1["Description_Key"];
                        lib.URL_Key = (Guid)rs1["URL_Key"];
                        lib.DefaultLanguageId = (int)rs1["DefaultLanguage_Id"];
                        lib.SelectedLanguage_Id = (int)rs1["SelectedLanguage_Id"];
                        break;
                    }

                }
                if (null != sqlCeConnection1)
                {
                    sqlCeConnection1.Close();
                }
                return lib;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);

                if (sqlCeConnection1 != null)
                {
                    sqlCeConnection1.Close();

                }

                return null;
            }
        }

        /// <summary>
        /// Writes the editable metadata fields of lib back to the current library, with Description
        /// and URLink stored empty as InsertLibdata does. Failures are logged only.
        /// </summary>
        internal static void UpdateLibrary(LibraryMetaData lib)
        {
            SqlCeConnection sqlCeConnection1 = null;
            try
            {
                sqlCeConnection1 = LibraryManagerDA.SqlConnectionOpen();
                var updateQuery = SQLQueries.UpdateLibrary;
                var command = new SqlCeCommand(updateQuery, sqlCeConnection1);
                command.Parameters.AddWithValue("@Version", lib.LibraryVersion);
                command.Parameters.AddWithValue("@LibraryName", lib.LibraryName);
                command.Parameters.AddWithValue("@LibraryFileName", lib.LibraryFileName);
                command.Parameters.AddWithValue("@FileName", lib.FileName);
                command.Parameters.AddWithValue("@Author", lib.Author);
                command.Parameters.AddWithValue("@ModifiedDate", lib.ModifiedDate);
                command.Parameters.AddWithValue("@ApprovedStatus", lib.ApprovedStatus);
                command.Parameters.AddWithValue("@Locked", lib.Locked);
                command.Parameters.AddWithValue("@Description", string.Empty);
                command.Parameters.AddWithValue("@URLink", string.Empty);
                command.Parameters.AddWithValue("@Displayname", lib.DisplayName);
                command.Parameters.AddWithValue("@DefaultLanguage_Id", lib.DefaultLanguageId);
                command.Parameters.AddWithValue("@SelectedLanguage_Id", lib.SelectedLanguage_Id);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (sqlCeConnection1 != null)
                {
                    sqlCeConnection1.Close();
                }
            }
        }

        /// <summary>
        /// Hashes the raw bytes of the file with MD5. Unlike Readfulldb, any byte change counts,
        /// including a change to the stored CRC32 value.
        /// </summary>
        public static string CalculateChecksum(string dbFileName)
        {
            string chks = string.Empty;
            try
            {
                // FileShare.ReadWrite allows the file to be read while another handle, such as an
                // open database connection, still has it open.
                using (FileStream fs = System.IO.File.Open(dbFileName, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite))
                {
                    MD5CryptoServiceProvider mD5 = new MD5CryptoServiceProvider();
                    var valueArr = mD5.ComputeHash(fs);
                    // The result is formatted like Readfulldb's: 32 uppercase hex characters
                    // without dashes.
                    chks = BitConverter.ToString(valueArr).Replace("-", string.Empty);
                    return chks;
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns every device of the library named libName that matches the identifier, safety
        /// standard and manufacturer id. The result is an empty collection when none match. There
        /// is no try/catch, so a failed open or query throws to the caller.
        /// </summary>
        internal ObservableCollection<Device> GetDevicesByIdentifierandStandard(string Identifier, bool standard, string libName,int ManufatureId)
        {
            ObservableCollection<Device> devices = new ObservableCollection<Device>();
            // The flag becomes the stored SafetyStandard value: true gives 1 and false gives 2.
            int safetystandard = standard ? 1 : 2;
            SqlCeConnection sqlCeConnection1 = SqlConnectionOpen(libName);
            var command = new SqlCeCommand(SQLQueries.GetDeviceByIdentifier, sqlCeConnection1);
            command.Parameters.AddWithValue("@Identifier", Identifier);
            command.Parameters.AddWithValue("@SafetyStandard", safetystandard);
            command.Parameters.AddWithValue("@ManufatureId", ManufatureId);
            SqlCeResultSet rs1 = command.ExecuteResultSet(ResultSetOptions.Scrollable);
            command.Dispose();
            if (rs1.HasRows)
            {
                while (rs1.Read())
                {
                    Device dev1 = new Device();
                    string imgname = string.Empty;
                    dev1.DeviceId = (int)rs1["DeviceId"];
                    dev1.DeviceName = rs1["DeviceName"].ToString();
                    dev1.Version = rs1["Version"].ToString();
                    dev1.Identifier = rs1["Identifier"].ToString();
                    dev1.CategoryId = (int)rs1["CategoryId"];
                    dev1.SubgroupId = (int)rs1["SubgroupId"];
                    dev1.PartNumber = rs1["PartNumber"].ToString();
                    dev1.Revision = rs1["Revision"].ToString();
                    dev1.Description = rs1["Description"].ToString();
                    dev1.DocFileName = rs1["DocFileName"].ToString();
                    imgname = rs1["IconFileName"].ToString();
                    // An icon name is turned into a full path. For example, LibraryPath "C:\L\",
                    // libName "Safety", device 7 and "pump.png" give
                    // "C:\L\Safety\7\Icons\pump.png". An empty name stays empty.
                    dev1.IconFileName = string.IsNullOrEmpty(imgname) ? string.Empty : LibraryManagerDA.LibraryPath + libName + "\\" + dev1.DeviceId + "\\Icons\\" + imgname;
                    dev1.URLink = rs1["Uri"].ToString();
                    dev1.IsSubsystem = (int)rs1["IsSubsystem"];
                    dev1.ManufatureId = (int)rs1["ManufatureId"];
                    dev1.ParentId = (int)rs1["ParentId"];
                    dev1.SafetyStandard = (int)rs1["SafetyStandard"];
                    dev1.Channelcount = (int)rs1["Channelcount"];
                    dev1.Description_Key = (Guid)rs1["Description_Key"];
                    dev1.DocFileName_Key = (Guid)rs1["DocFileName_Key"];
                    dev1.DeviceName_Key = (Guid)rs1["DeviceName_Key"];
                    dev1.Uri_Key = (Guid)rs1["Uri_Key"];
                    devices.Add(dev1);
                }
            }
            sqlCeConnection1.Close();
            return devices;
        }

        /// <summary>
        /// Returns the product and schema versions of the library file at filename. A file without
        /// the InternalProductInformation table gets "1.0" for both. Unlike most methods here, it
        /// rethrows after logging, and it always closes the connection.
        /// </summary>
        public InternalProductInformation GetSchemaVersion(string filename)
        {
            SqlCeConnection sqlCeConnection = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(string.Format(CultureInfo.InvariantCulture, "{0}'{1}'{2}", "Data Source=", filename, ";Persist Security Info=False;"));
                sqlCeConnection.Open();
                // The table's existence is checked through INFORMATION_SCHEMA, so a file that
                // lacks it does not fail on a query against a missing table.
                SqlCeCommand command = new SqlCeCommand("select * from INFORMATION_SCHEMA.TABLES where TABLE_NAME = 'InternalProductInformation'", sqlCeConnection);
                SqlCeResultSet resultSet = command.ExecuteResultSet(ResultSetOptions.Scrollable);
                InternalProductInformation productInformation = null;
                bool exist = false;
                if (resultSet.HasRows)
                {
                    exist = true;
                }
                else
                {
                    productInformation = new InternalProductInformation();
                    productInformation.DatabaseSchemaVersion = "1.0";
                    productInformation.ProductVersion = "1.0";
                }
                resultSet.Close();
                resultSet.Dispose();
                command.Dispose();
                
                if (exist)
                {
                    // The still-open connection is handed to InternalProductInformationDA, and the
                    // finally block closes it afterwards.
                    productInformation = InternalProductInformationDA.GetInternalProductInformation(sqlCeConnection);
                }

                return productInformation;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                throw;
            }
            finally
            {
                if (sqlCeConnection != null && sqlCeConnection.State != ConnectionState.Closed)
                {
                    sqlCeConnection.Close();
                }
            }
        }

        /// <summary>
        /// Writes only the selected language id to the current library through the
        /// UpdateLibrarySelectedLanguage query.
        /// </summary>
        internal static void UpdateLanguage(LibraryMetaData lib)
        {
            SqlCeConnection sqlCeConnection1 = null;
            try
            {
                sqlCeConnection1 = LibraryManagerDA.SqlConnectionOpen();
                var updateQuery = SQLQueries.UpdateLibrarySelectedLanguage;
                var command = new SqlCeCommand(updateQuery, sqlCeConnection1);
                command.Parameters.AddWithValue("@SelectedLanguage_Id", lib.SelectedLanguage_Id);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (sqlCeConnection1 != null)
                {
                    sqlCeConnection1.Close();
                }
            }
        }

        /// <summary>
        /// Returns the first device with the given id in the library named libName. It returns null
        /// when no current library name is set, when the id is empty or "0", when no device
        /// matches, or on any exception.
        /// </summary>
        internal Device GetDevicebyDeviceIdofLibrary(string libName, string deviceId)
        {
            SqlCeConnection sqlCeconnection = null;
            Device dev1 = null;
            try
            {
                // This checks the global current library name, not libName. Even with a valid
                // libName, nothing is read while no library is current.
                if (string.IsNullOrEmpty(LibraryManagerDA.LibraryFileName))
                {
                    return null;
                }

                // Id "0" is rejected before any query runs.
                if (string.IsNullOrEmpty(deviceId) || deviceId == "0")
                {
                    return null;
                }

                sqlCeconnection = SqlConnectionOpen(libName);


                var readQuery = SQLQueries.GetAllDevicesByDeviceId;
                var command = new SqlCeCommand(readQuery, sqlCeconnection);
                command.Parameters.AddWithValue("@DeviceId", deviceId);
                SqlCeResultSet resultSet = command.ExecuteResultSet(ResultSetOptions.Scrollable);
                if (resultSet.HasRows)
                {
                    while (resultSet.Read())
                    {
                        dev1 = new Device();
                        dev1.DeviceId = (int)resultSet["DeviceId"];
                        dev1.DeviceName = resultSet["DeviceName"].ToString();
                        dev1.Version = resultSet["Version"].ToString();
                        dev1.Identifier = resultSet["Identifier"].ToString();
                        dev1.CategoryId = (int)resultSet["CategoryId"];
                        dev1.SubgroupId = (int)resultSet["SubgroupId"];
                        dev1.PartNumber = resultSet["PartNumber"].ToString();
                        dev1.Revision = resultSet["Revision"].ToString();
                        dev1.Description = resultSet["Description"].ToString();
                        dev1.DocFileName = resultSet["DocFileName"].ToString();
                        // Unlike GetDevicesByIdentifierandStandard, the icon name is returned as
                        // stored, without a library path, and Status is also read.
                        dev1.IconFileName = resultSet["IconFileName"].ToString();
                        dev1.URLink = resultSet["Uri"].ToString();
                        dev1.IsSubsystem = (int)resultSet["IsSubsystem"];
                        dev1.ManufatureId = (int)resultSet["ManufatureId"];
                        dev1.ParentId = (int)resultSet["ParentId"];
                        dev1.SafetyStandard = (int)resultSet["SafetyStandard"];
                        dev1.Channelcount = (int)resultSet["Channelcount"];
                        dev1.Status = (bool)resultSet["Status"];
                        dev1.Description_Key = (Guid)resultSet["Description_Key"];
                        dev1.DocFileName_Key =(Guid)resultSet["DocFileName_Key"];
                        dev1.DeviceName_Key = (Guid)resultSet["DeviceName_Key"];
                        dev1.Uri_Key= (Guid)resultSet["Uri_Key"];

                        break;
                    }
                }
                if (sqlCeconnection != null)
                {
                    sqlCeconnection.Close();
                }
                return dev1;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                return null;
            }
            finally
            {
                if (sqlCeconnection != null)
                {
                    sqlCeconnection.Close();
                }
            }
        }
    }
}
