/*
 * Reads and writes subgroup rows of the library's SQL Server Compact database. Each public method
 * opens its own connection through SqlConnectionOpen, runs one command and closes the connection
 * in a finally block. Failures are logged via ErrorLog and swallowed, so callers see false, null
 * or no effect rather than an exception. The read methods map result rows onto Subgroup objects.
 * AddSubgroups bulk-imports subgroup names paired with category ids from a sheet-like DataTable,
 * then passes the new name texts to LanguageDependentOperationsDA.
 */
using System.Data;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data.SqlServerCe;
using EVRIVIK.LibraryManager;
using EVRIVIK.Utilities;

namespace EVRIVIK.Library.Model
{
    /// <summary>
    /// This class is used for performing sub-group DB operations.
    /// </summary>
    internal class GroupDA
    {
        /// <summary>
        /// The connection string.
        /// </summary>
        public string ConnectionString = string.Empty;

        /// <summary>
        /// This method returns the sql connection.
        /// </summary>
        /// <returns>The sql connection.</returns>
        private SqlCeConnection SqlConnectionOpen()
        {
            // Rebuilds ConnectionString from LibraryDA on every call, so each operation uses the
            // connection string LibraryDA returns at that moment. On any failure the error is
            // logged and null is returned instead of a connection.
            try
            {
                ConnectionString = LibraryDA.SetConnectionString("");
                var sqlConnection = new SqlCeConnection(ConnectionString);
                sqlConnection.Open();
                return sqlConnection;
            }
            catch (System.Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                return null;
            }
        }

        ///<summary>
        /// This method adds sub-group.
        /// </summary>
        /// <param name="subgroup">The sub-group.</param>
        /// <returns>The true,if sub-group is added else false.</returns>
        public bool AddGroup(Subgroup subgroup)
        {
            // Starts false so that any exception ends in the catch and reports false. This
            // includes the throw from executing on a null connection when SqlConnectionOpen
            // failed.
            var returnValue = false;
            SqlCeConnection conn = null;
            try
            {
                conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.InsertGroup, conn);
                // The name column is always written as an empty string. The row carries its text
                // key in SubgroupName_Key and its category in CategoryId.
                cmd.Parameters.AddWithValue("@SubgroupName", string.Empty);
                cmd.Parameters.AddWithValue("@CategoryId", subgroup.CategoryId);
                cmd.Parameters.AddWithValue("@SubgroupName_Key", subgroup.SubgroupName_Key);
                cmd.ExecuteNonQuery();
                returnValue = true;
            }
            catch (System.Exception ex)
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
        /// This method updates sub-group.
        /// </summary>
        /// <param name="subgroup">The sub-group.</param>
        public void UpdateGroup(Subgroup subgroup)
        {
            SqlCeConnection conn = null;
            try
            {
                conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.UpdateGroup, conn);
                // As in AddGroup, the name is blanked. Only the blank name and CategoryId are
                // bound, and SubgroupId picks the row.
                cmd.Parameters.AddWithValue("@SubgroupName", string.Empty);
                cmd.Parameters.AddWithValue("@CategoryId", subgroup.CategoryId);
                cmd.Parameters.AddWithValue("@subgroupId", subgroup.SubgroupId);
                // Errors are only logged, so the caller gets no sign of whether any row was
                // updated.
                cmd.ExecuteNonQuery();
            }
            catch (System.Exception ex)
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
        /// This method deletes the sub-groups.
        /// </summary>
        /// <param name="subgroup">The sub-groupname to delete.</param>
        public void DeleteGroup(Subgroup subgroup)
        {
            SqlCeConnection conn = null;
            try
            {
                conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.DeleteGroup, conn);
                // Deletion uses SubgroupId alone; the other Subgroup fields are ignored.
                cmd.Parameters.AddWithValue("@subgroupId", subgroup.SubgroupId);
                cmd.ExecuteNonQuery();
            }
            catch (System.Exception ex)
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
        /// This method deletes the sub-groups by CategoryId.
        /// </summary>
        /// <param name="categoryid">The category identifier.</param>
        public void DeleteGroupforCategory(int categoryid)
        {
            SqlCeConnection conn = null;
            try
            {
                conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.DeleteGrpforCatid, conn);
                // Binds only the category id, so the query acts on all subgroups of that category
                // at once.
                cmd.Parameters.AddWithValue("@CategoryId", categoryid);
                cmd.ExecuteNonQuery();
            }
            catch (System.Exception ex)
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
        /// This method gets all the groups based on categoryId.
        /// </summary>
        /// <param name="categoryId">The categoryId.</param>
        /// <returns>The list of sub-groups.</returns>
        public ObservableCollection<Subgroup> GetAllGroupsByCategoryId(string categoryId)
        {
            SqlCeConnection conn = null;
            try
            {
                conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.GetAllGroupsByCategoryId, conn);
                // The id is bound as the string the caller passed.
                cmd.Parameters.AddWithValue("@categoryId", categoryId);
                SqlCeResultSet results = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                // Stays null when the result set is empty. A category with no subgroups therefore
                // yields null rather than an empty collection, the same value returned on error.
                ObservableCollection<Subgroup> listSubgroups = null;
                if (results.HasRows)
                {
                    listSubgroups = new ObservableCollection<Subgroup>();
                    while (results.Read())
                    {
                        var subgroup = new Subgroup();
                        // The casts assume SubgroupId and CategoryId come back as int and
                        // SubgroupName_Key as Guid. A DBNull or other type throws
                        // InvalidCastException, which the catch turns into a null result.
                        subgroup.SubgroupId = (int)results["SubgroupId"];
                        subgroup.SubgroupName = results["SubgroupName"].ToString();
                        subgroup.CategoryId = (int)results["CategoryId"];
                        subgroup.SubgroupName_Key = (System.Guid)results["SubgroupName_Key"];
                        listSubgroups.Add(subgroup);
                    }
                }
                conn.Close();
                return listSubgroups;
            }
            catch (System.Exception ex)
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
        /// This method gets all the details of selected group based on groupId.
        /// </summary>
        /// <param name="grpId">The groupId.</param>
        /// <returns>The subgroup properties.</returns>
        public Subgroup GetAllGroupByGrpId(string grpId)
        {
            SqlCeConnection conn = null;
            try
            {
                conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.GetallGrpbyGrpid, conn);
                cmd.Parameters.AddWithValue("@SubgroupId", grpId);
                SqlCeResultSet results = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                // A Subgroup is created only if at least one row matches.
                Subgroup subgroup = null;
                if (results.HasRows)
                {
                    subgroup = new Subgroup();
                    // If several rows matched, each pass overwrites the same object, so the last
                    // row's values win.
                    while (results.Read())
                    {
                        // The id comes from the argument, not the row. A grpId that is not a whole
                        // number, such as "7a", throws FormatException here, and the method
                        // returns null.
                        subgroup.SubgroupId = int.Parse(grpId);
                        subgroup.SubgroupName = results["SubgroupName"].ToString();
                        subgroup.CategoryId = (int)results["CategoryId"];
                        subgroup.SubgroupName_Key = (System.Guid)results["SubgroupName_Key"];
                    }
                }

                conn.Close();
                return subgroup;
            }
            catch (System.Exception ex)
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
        /// This method gets the details of all sub-groups.
        /// </summary>
        /// <returns>The list of sub-groups.</returns>
        public ObservableCollection<Subgroup> GetAllGroups()
        {
            SqlCeConnection conn = null;
            try
            {
                conn = SqlConnectionOpen();
                var cmd = new SqlCeCommand(SQLQueries.GetAllGroups, conn);
                SqlCeResultSet results = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                // Null when the Subgroups table holds no rows, as well as on error.
                ObservableCollection<Subgroup> listSubgroups = null;
                if (results.HasRows)
                {
                    listSubgroups = new ObservableCollection<Subgroup>();
                    while (results.Read())
                    {
                        var subgroup = new Subgroup();
                        subgroup.SubgroupId = (int)results["SubgroupId"];
                        subgroup.SubgroupName = results["SubgroupName"].ToString();
                        subgroup.CategoryId = (int)results["CategoryId"];
                        subgroup.SubgroupName_Key = (System.Guid)results["SubgroupName_Key"];
                        listSubgroups.Add(subgroup);
                    }
                }
                conn.Close();
                return listSubgroups;
            }
            catch (System.Exception ex)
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
        /// This method imports the subgroups.
        /// </summary>
        /// <param name="table">The table name.</param>
        internal void AddSubgroups(DataTable table)
        {
            // Opened outside the try. A null connection makes Fill below throw; the catch logs it
            // and the import is skipped.
            SqlCeConnection conn = SqlConnectionOpen();
            try
            {
                // The adapter selects exactly the two columns written later, so the command
                // builder can derive an INSERT for them. Fill loads the existing rows into dst,
                // where they stay Unchanged and are not written back by Update.
                var adapter = new SqlCeDataAdapter("SELECT SubgroupName,CategoryId FROM [Subgroups]", conn);
                var builder = new SqlCeCommandBuilder(adapter);
                var dst = new DataTable();
                adapter.Fill(dst);
                var i = 0;
                var strArr = new object[2];

                // Column 5 of the import table holds the subgroup name. The distinct values keep
                // the order of their first appearance.
                var listgroup = (from DataRow dr in table.AsEnumerable() select dr.ItemArray[5]).Distinct().ToList();
                string grpname = string.Empty;
                for (i = 0; i < listgroup.Count; i++)
                {
                    // The first two distinct values are skipped. For column 5 values "A", "B",
                    // "Pumps", "B", "Valves" the distinct list is A, B, Pumps, Valves, and only
                    // Pumps and Valves are imported.
                    if (i > 1)
                    {
                        grpname = !string.IsNullOrEmpty(listgroup[i].ToString()) ? listgroup[i].ToString() : string.Empty;

                        if (!string.IsNullOrEmpty(grpname))
                        {
                            // Collects the distinct category names from column 4 of every row
                            // whose subgroup cell equals grpname. A subgroup listed under two
                            // categories therefore produces two rows.
                            var listcategory = (from DataRow dr1 in table.AsEnumerable().Where(r1 => r1.ItemArray[5].Equals(grpname)) select dr1.ItemArray[4]).Distinct().ToList();
                            if (listcategory != null)
                            {
                                for (int j = 0; j < listcategory.Count; j++)
                                {
                                    // A null cell becomes an empty string. A non-string value
                                    // becomes null through the as cast, and a null catname matches
                                    // no category in the lookup below.
                                    string catname = listcategory[j] == null ? string.Empty : listcategory[j] as string;
                                    strArr[0] = grpname;

                                    // Looks up the category id in the in-memory
                                    // LibraryManagerDA.Categorys list by exact, case-sensitive
                                    // name. When no name matches, FirstOrDefault yields the
                                    // default id.
                                    strArr[1] =
                                        LibraryManagerDA.Categorys.Where(cat => cat.CategoryName.Equals(catname)).Select(
                                            cat => cat.CategoryId).FirstOrDefault();

                                    // Rows.Add copies the array's values into a new row, which is
                                    // why strArr can be reused on every iteration.
                                    dst.Rows.Add(strArr);
                                }
                            }
                        }
                    }
                }
                // Update sends an INSERT for each added row. AddImportedTexts runs only after
                // those rows are stored.
                adapter.Update(dst);
                LanguageDependentOperationsDA.AddImportedTexts("Subgroups", "SubgroupName", "SubgroupName_Key");
                // The adapter and builder are disposed only on the success path.
                adapter.Dispose();
                builder.Dispose();
            }
            catch (System.Exception ex)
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
    }
}
