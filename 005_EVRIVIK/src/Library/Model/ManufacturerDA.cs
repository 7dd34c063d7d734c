/*
 * Manages manufacturer rows of the library database: creating, updating, deleting, reading and
 * importing them. Instance methods connect to the current library file via SetConnectionString and
 * SqlConnectionOpen. The static UpdateVersion and GetAllLibManufacturers connect through
 * LibraryManagerDA.SqlConnectionOpen instead. AddManufacturer and AddManufacturers read the new
 * row's identity with GetManufactureId on the still-open connection; the import then stores
 * description texts through LanguageDependentOperationsDA and copies the icon into a folder named
 * after that id. Errors are mostly logged and swallowed, so failure shows as false, null, an empty
 * string or no effect.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EVRIVIK.LibraryManager;
using EVRIVIK.Utilities;

namespace EVRIVIK.Library.Model
{
    /// <summary>
    /// This class is used for performing manufacturer DB operations.
    /// </summary>
    internal class ManufacturerDA
    {
        /// <summary>
        /// The connection string.
        /// </summary>
        internal string ConnectionString = string.Empty;

        /// <summary>
        /// This method sets the connection string.
        /// </summary>
        private void SetConnectionString()
        {
            // Joins library folder, file name, a dot and the export extension with no separator
            // added, so LibraryPath must already end with a path separator. With path P\, name N
            // and extension E, the result is Data Source='P\N.E';Persist Security Info=False;.
            try
            {
                // new CultureInfo("") is the invariant culture, so the formatting does not vary
                // with the user's locale.
                var culture = new CultureInfo("");
                string filePath = string.Format(culture, "{0}{1}{2}{3}", LibraryManagerDA.LibraryPath,
                                                LibraryManagerDA.LibraryFileName, ".", Localization.Export_abbExtension);
                ConnectionString = string.Format(culture, "{0}'{1}'{2}", "Data Source=", filePath,
                                                 ";Persist Security Info=False;");
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// This method returns the sql connection.
        /// </summary>
        /// <returns>The sql connection.</returns>
        private SqlCeConnection SqlConnectionOpen()
        {
            try
            {
                // The connection string is rebuilt on each open, so a change to
                // LibraryManagerDA.LibraryPath or LibraryFileName takes effect on the next call.
                SetConnectionString();
                var sqlConnection = new SqlCeConnection(ConnectionString);
                sqlConnection.Open();
                return sqlConnection;
            }
            catch (Exception ex)
            {
                // A missing database file is recognized by the start of the exception message and
                // shown to the user instead of logged. Any other failure is logged, and both paths
                // return null.
                if (ex.Message.StartsWith("The database file cannot be found."))
                {
                    ShowDatabaseNotFound();
                }
                else
                {
                    ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                }

                return null;
            }
        }

        /// <summary>
        /// Tells the user that the library file is missing. Kept apart (and not inlined) so that
        /// Windows Forms is loaded only when the message is shown, not whenever a connection opens.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ShowDatabaseNotFound()
        {
            MessageBox.Show(Localization.db_notfound, Localization.Caption);
        }

        /// <summary>
        /// This method adds manufacturer.
        /// </summary>
        /// <param name="manufacturer">The manufacturer.</param>
        /// <returns>True if successful,else default.</returns>
        internal bool AddManufacturer(Manufacturer manufacturer)
        {
            // Stays false if the open, the insert or anything else throws. A failure inside
            // GetManufactureId does not count, since that method catches its own errors and
            // returns 0.
            var returnValue = false;
            SqlCeConnection conn = null;
            try
            {
                conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.InsertManufacturer, conn);
                cmd.Parameters.AddWithValue("@ManufactureName", manufacturer.ManufacturerName);
                cmd.Parameters.AddWithValue("@Version", manufacturer.Version);
                // Description is stored empty; the text is linked through Description_Key.
                cmd.Parameters.AddWithValue("@Description", string.Empty);
                cmd.Parameters.AddWithValue("@Description_Key", manufacturer.Description_Key);
                cmd.Parameters.AddWithValue("@IconFileName", manufacturer.IconFileName);
                cmd.Parameters.AddWithValue("@URL", manufacturer.URLink);
                cmd.Parameters.AddWithValue("@LibId", manufacturer.LibId);
                cmd.ExecuteNonQuery();
                // Must run before the finally closes conn, because @@identity reports the last
                // identity value generated on this same connection. The new id is written back
                // into the caller's object.
                manufacturer.ManufaturerId = GetManufactureId(conn);
                returnValue = true;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                returnValue = false;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return returnValue;
        }

        /// <summary>
        /// This method gets the manufacture id.
        /// </summary>
        /// <param name="conn">The sql connection.</param>
        /// <returns>The manufacture id.</returns>
        private static int GetManufactureId(SqlCeConnection conn)
        {
            try
            {
                // Any failure is logged and yields 0, such as ExecuteScalar returning null or a
                // value that does not parse as an int. Callers cannot tell this apart from a real
                // id of 0.
                return
                    int.Parse(
                        new SqlCeCommand("select @@identity", conn).ExecuteScalar().ToString(),
                        CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// This method updates manufacturer.
        /// </summary>
        /// <param name="manufacturer">The manufacturer.</param>
        internal void UpdateManufacturer(Manufacturer manufacturer)
        {
            SqlCeConnection conn = null;
            try
            {
                conn = SqlConnectionOpen();
                // Binds the same values as AddManufacturer except Description_Key, plus
                // ManufaturerId to pick the row. Description is again written empty.
                var cmd = new SqlCeCommand(SQLQueries.UpdateManufacturer, conn);
                cmd.Parameters.AddWithValue("@ManufactureName", manufacturer.ManufacturerName);
                cmd.Parameters.AddWithValue("@Version", manufacturer.Version);
                cmd.Parameters.AddWithValue("@Description", string.Empty);
                cmd.Parameters.AddWithValue("@IconFileName", manufacturer.IconFileName);
                cmd.Parameters.AddWithValue("@URL", manufacturer.URLink);
                cmd.Parameters.AddWithValue("@LibId", manufacturer.LibId);
                cmd.Parameters.AddWithValue("@ManufatureId", manufacturer.ManufaturerId);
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

        /// <summary>
        /// This will update manufacturere version
        /// </summary>
        /// <param name="manf">Manf object</param>
        internal static void UpdateVersion(Manufacturer manf)
        {
            SqlCeConnection conn = null;
            try
            {
                // Static, so no instance is needed. It opens through LibraryManagerDA with a null
                // library name rather than this class's ConnectionString, and changes only the
                // Version column.
                conn = LibraryManagerDA.SqlConnectionOpen(null);
                var cmd = new SqlCeCommand("UPDATE [Manufactures] SET [Version] = @Version WHERE ManufatureId = @ManufatureId", conn);
                cmd.Parameters.AddWithValue("@Version", manf.Version);
                cmd.Parameters.AddWithValue("@ManufatureId", manf.ManufaturerId);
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

        /// <summary>
        /// This method deletes manufacturer. 
        /// </summary>
        /// <param name="manufacturer">The manufacturer.</param>
        internal void DeleteManufacturer(Manufacturer manufacturer)
        {
            SqlCeConnection conn = null;
            try
            {
                conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.DeleteManufacturer, conn);
                // Only the id is used to pick the row.
                cmd.Parameters.AddWithValue("@ManufatureId", manufacturer.ManufaturerId);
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

        /// <summary>
        /// Get all the manufacturers of specified library
        /// </summary>
        /// <param name="libname">Library name</param>
        /// <returns>Manufacturer collection</returns>
        internal static ObservableCollection<Manufacturer> GetAllLibManufacturers(string libname = null)
        {
            SqlCeConnection conn = null;
            try
            {
                // Stays null when the query returns no rows, the same value returned after an
                // error.
                ObservableCollection<Manufacturer> mfgs = null;
                // libname defaults to null and is passed straight to
                // LibraryManagerDA.SqlConnectionOpen, which decides which library file is opened.
                conn = LibraryManagerDA.SqlConnectionOpen(libname);
                var cmd = new SqlCeCommand(SQLQueries.GetAllManufacturers, conn);
                SqlCeResultSet results = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                if (results.HasRows)
                {
                    mfgs = new ObservableCollection<Manufacturer>();
                    while (results.Read())
                    {
                        var mfg = new Manufacturer();
                        mfg.ManufaturerId = (int)results["ManufatureId"];
                        mfg.ManufacturerName = results["ManufactureName"].ToString();
                        mfg.Version = results["Version"].ToString();
                        mfg.Description = results["Description"].ToString();
                        // Description_Key is cast directly, so a DBNull in that column throws and
                        // the whole call returns null.
                        mfg.Description_Key = (Guid)results["Description_Key"];
                        mfg.IconFileName = results["IconFileName"].ToString();
                        mfg.URLink = results["URL"].ToString();
                        mfg.LibId = results["LibId"].ToString();
                        mfgs.Add(mfg);
                    }
                }
                conn.Close();
                return mfgs;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                return null;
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
        /// This method updates the manufacturer version.
        /// </summary>
        /// <param name="manufatureId">The manufacturer identifier.</param>
        /// <param name="updatedVersion">The updated manufacturer version.</param>
        internal void UpdateManufacturerVersion(string manufatureId, string updatedVersion)
        {
            SqlCeConnection conn = null;
            try
            {
                conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.UpdateManufacturerVersion, conn);
                // The id is bound as the string passed in rather than parsed to an int.
                cmd.Parameters.AddWithValue("@ManufatureId", manufatureId);
                cmd.Parameters.AddWithValue("@Version", updatedVersion);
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

        /// <summary>
        /// This method imports the manufacturers.
        /// </summary>
        /// <param name="table">The table name.</param>
        /// <param name="iconpath">The iconpath.</param>
        /// <returns>The manufacturer name on success, else empty.</returns>
        public string AddManufacturers(DataTable table, string iconpath)
        {
            SqlCeConnection conn = null;
            try
            {
                // Imports at most one manufacturer from a sheet-like DataTable whose columns 0 to
                // 4 are name, description, URL, version and icon path. This is the same order as
                // the adapter's SELECT list, so the copied array can be added as a row directly.
                string strReturn = string.Empty;
                conn = SqlConnectionOpen();
                var adapter = new SqlCeDataAdapter("SELECT ManufactureName,Description,URL,Version,IconFileName FROM [Manufactures]", conn);
                var builder = new SqlCeCommandBuilder(adapter);
                var dst = new DataTable();
                adapter.Fill(dst);
                var i = 0;
                var strArr = new object[5];
                var strIcon = string.Empty;
                // Counts rows with a non-empty first cell across the whole table, the first two
                // rows included. More than three aborts with a log entry and an empty result:
                // names in four rows give a count of four and are rejected, while three pass.
                List<DataRow> listmcon = (from DataRow dr in table.AsEnumerable() where !string.IsNullOrEmpty(dr.ItemArray[0].ToString()) select dr).ToList();
                if (listmcon.Count > 3)
                {
                    SCTcommon.WriteLogdata(Localization.MoreManu);
                    return strReturn;
                }

                // Rows 1 and 2 are skipped by the counter. The third row is the only one
                // processed, since every path inside the if ends in break.
                foreach (DataRow dr in table.Rows)
                {
                    i = i + 1;
                    if (i > 2)
                    {
                        strReturn = dr.ItemArray[0].ToString().Trim();
                        if (string.IsNullOrEmpty(strReturn))
                        {
                            SCTcommon.WriteLogdata(Localization.ManuNameEmpty);
                            break;
                        }
                        // A blank or over-long name stops the loop without adding a row, and the
                        // log says why.
                        if (strReturn.Length > 256)
                        {
                            SCTcommon.WriteLogdata(Localization.ManuNameLong);
                            break;
                        }
                        // Copies the first five cells into strArr. A row with fewer than five
                        // columns throws here, and the catch returns an empty string.
                        Array.Copy(dr.ItemArray, 0, strArr, 0, 5);
                        strReturn = SCTcommon.GetTrimedString("Manufacturer", dr.ItemArray[0].ToString(), 256);

                        // An empty version is replaced with the localized default. Otherwise it is
                        // cut to 30 characters and rebuilt from the first three parts
                        // ValidateVersion returns, joined by dots.
                        if (string.IsNullOrEmpty(strArr[3].ToString()))
                        {
                            SCTcommon.WriteLogdata(Localization.ManuVerDefault);
                            strArr[3] = Localization.DefaultVer;
                        }
                        else
                        {
                            strArr[3] = SCTcommon.GetTrimedString("Manufacturer", strArr[3].ToString(), 30);
                            string[] verData = SCTcommon.ValidateVersion(strArr[3].ToString(), "Manufacturer");
                            strArr[3] = verData[0] + "." + verData[1] + "." + verData[2];
                        }
                        // Only the file name goes into the row, while strIcon keeps the full
                        // source value for the copy below.
                        if (!string.IsNullOrEmpty(strArr[4].ToString()))
                        {
                            strIcon = strArr[4].ToString();
                            strArr[4] = Path.GetFileName(strIcon);
                        }
                        // Description and URL are limited to 4000 and 255 characters, the same
                        // kind of trim the name received at 256.
                        strArr[1] = SCTcommon.GetTrimedString("Manufacturer Description", strArr[1].ToString(), 4000);
                        strArr[2] = SCTcommon.GetTrimedString("Manufacturer URL", strArr[2].ToString(), 255);
                        dst.Rows.Add(strArr);
                        break;
                    }
                }

                // Inserts the added row through the builder's generated command. The identity is
                // then read on the same connection before it is closed, since @@identity is tied
                // to the connection.
                adapter.Update(dst);
                int manfid = GetManufactureId(conn);
                conn.Close();
                // Runs after the insert and the close, so the stored Description rows already
                // exist when their texts are registered.
                LanguageDependentOperationsDA.AddImportedTexts("Manufactures", "Description", "Description_Key");
                if (!string.IsNullOrEmpty(strIcon))
                {
                    // The icon goes into a subfolder named by the new manufacturer id; id 12 gives
                    // the destination "12\".
                    CopyIcons(iconpath, strIcon, manfid.ToString(CultureInfo.InvariantCulture) + "\\");
                }

                // dst also holds the rows loaded by Fill. The empty result is therefore returned
                // only when the table was empty before and nothing was added.
                return dst.Rows.Count <= 0 ? string.Empty : strReturn;
            }
            catch
            {
                // Any exception is swallowed without logging and reported as an empty string.
                return string.Empty;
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
        /// This method copies manufacturer icons from one path to the other.
        /// </summary>
        /// <param name="filepath">The manufacturer file path.</param>
        /// <param name="filename">The manufacturer filename.</param>
        /// <param name="destpath">The icon destination path.</param>
        /// <returns>The error message on failure,else empty.</returns>
        internal static string CopyIcons(string filepath, string filename, string destpath)
        {
            try
            {
                object language = null;
                var message = SCTcommon.ImportIcons(filepath, filename, destpath, LibraryManagerDA.LibraryFileName, language, false);
                // A non-empty message from ImportIcons is returned to the caller without being
                // logged here.
                if (!string.IsNullOrEmpty(message)) return message;
                if (language != null)
                {
                    SCTcommon.WriteLogdata(Localization.Manu + filename + " : " + language);
                }
                else
                {
                    // Writes a line made of the localized manufacturer label, the file name, " : "
                    // and the icon import failure text.
                    var sbLog = new StringBuilder();
                    sbLog.Append(" : ");
                    sbLog.Append(Localization.IconImpFail);
                    SCTcommon.WriteLogdata(Localization.Manu + filename + sbLog);
                }
                return message;
            }
            catch (Exception ex)
            {
                // On an exception the same failure line is logged with the exception message
                // appended. An empty string is returned, the same value a success without a
                // message produces.
                var sbLog = new StringBuilder();
                sbLog.Append(" : ");
                sbLog.Append(Localization.IconImpFail);
                SCTcommon.WriteLogdata(
                    Localization.Manu + filename + sbLog + ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// This method gets the details of selected manufacturer.
        /// </summary>
        /// <param name="manfid">The manufacturer.</param>
        /// <returns>The manufacturer details.</returns>
        public Manufacturer GetManufacturer(int manfid)
        {
            try
            {
                var con = SqlConnectionOpen();
                // A failed open is checked here, and null is returned before any command is built.
                if (con == null)
                    return null;
                var cmd = new SqlCeCommand(SQLQueries.GetManufacturer, con);
                cmd.Parameters.AddWithValue("@ManufatureId", manfid);
                SqlCeResultSet results = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                // Null when no row matches. When rows exist, each one replaces the object, so the
                // last row is returned, with its id taken from manfid.
                Manufacturer manufacturer = null;
                if (results.HasRows)
                {
                    manufacturer = new Manufacturer();
                    while (results.Read())
                    {
                        manufacturer = new Manufacturer
                        {
                            ManufaturerId = manfid,
                            ManufacturerName = results["ManufactureName"].ToString(),
                            Version = results["Version"].ToString(),
                            Description = results["Description"].ToString(),
                            Description_Key = (Guid)results["Description_Key"],
                            IconFileName = results["IconFileName"].ToString(),
                            URLink = results["URL"].ToString(),
                            LibId = results["LibId"].ToString()
                        };
                    }
                }
                con.Close();
                return manufacturer;
            }
            catch (Exception ex)
            {
                // Errors go to the SCTcommon log instead of ErrorLog, and null is returned.
                SCTcommon.WriteLogdata(ex.Message);
                return null;
            }
        }
    }
}
