/*
 * Category is one category row: an id, a name, a manufacturer id and the key of its language
 * texts. When XmlSerializer writes a Category, the id, name and manufacturer id become attributes
 * and the key is left out. CategoryDA reads and writes the Categories table of the SQL Server CE
 * library database. Each method opens its own connection through SqlConnectionOpen, runs one
 * statement or reader from SQLQueries, and closes the connection in finally. Errors are logged and
 * not rethrown: AddCategory reports them as false, the readers as null, and the other writers not
 * at all. AddCategories inserts names from an imported DataTable, then has
 * LanguageDependentOperationsDA give the new rows their language texts.
 */
namespace EVRIVIK.Library.Model
{
    using System;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Diagnostics;
    using System.Linq;

    using EVRIVIK.Utilities;
    using System.Collections.ObjectModel;

    using System.Xml.Serialization;
    using EVRIVIK.LibraryManager;

    /// <summary>
    /// Category class
    /// </summary>
    public class Category
    {
        /// <summary>
        /// Gets or sets the CategoryId
        /// </summary>
        [XmlAttribute]
        public Int32 CategoryId { get; set; }
        /// <summary>
        /// Gets or sets the CategoryName
        /// </summary>
        [XmlAttribute]
        public String CategoryName { get; set; }
       
        /// <summary>
        /// Gets or sets the ManufatureID
        /// </summary>
        [XmlAttribute]
        public int ManufatureId { get; set; }


        /// <summary>
        /// Gets or sets the CategoryName_Key
        /// </summary>
        [XmlIgnore]
        public Guid CategoryName_Key { get; set; }


    }
    internal class CategoryDA
    {
        /// <summary>
        /// Set again on each SqlConnectionOpen call, so it holds the string used by the most recent
        /// open.
        /// </summary>
        internal string ConnectionString = string.Empty;
        /// <summary>
        /// Returns an open connection, or null once the error is logged. Callers pass that null
        /// straight into SqlCeCommand, so the failure shows up again as an exception when the
        /// command runs, and their own catch logs it a second time.
        /// </summary>
        private SqlCeConnection SqlConnectionOpen()
        {
            try
            {
                ConnectionString = LibraryDA.SetConnectionString("");
                SqlCeConnection _SqlCeConnection = new SqlCeConnection(ConnectionString);
                _SqlCeConnection.Open();
                return _SqlCeConnection;
            }
            catch (Exception _Ex)
            {
                ErrorLog.WriteLog(_Ex.StackTrace, _Ex.Message);
                return null;
            }
        }
        #region Category

        /// <summary>
        /// Returns true only when the insert ran without an exception. False covers both a failed
        /// open and a failed statement. No id is sent, and CategoryName_Key must already be set by
        /// the caller.
        /// </summary>
        internal bool AddCategory(Category category)
        {
            bool success = false;
            SqlCeConnection lconn = null;

            try
            {
                lconn = SqlConnectionOpen();
                SqlCeCommand scmd = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.InsertCategory, lconn);
                scmd.Parameters.AddWithValue("@CategoryName", string.Empty);
                scmd.Parameters.AddWithValue("@ManufatureId", category.ManufatureId);
                scmd.Parameters.AddWithValue("@CategoryName_Key", category.CategoryName_Key);

                scmd.ExecuteNonQuery();
                success = true;
            }
            catch (Exception ex)
            {

                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                success = false;
            }
            finally
            {
                // lconn is still null when the open itself failed.
                if (lconn != null)
                {
                    lconn.Close();
                }
            }
            return success;
        }
        /// <summary>
        /// Matches the row by CategoryId and writes name, manufacturer and key. Failures are only
        /// logged, and zero matched rows is not reported either, so the caller cannot tell whether
        /// anything changed.
        /// </summary>
        internal void UpdateCategory(Category category)
        {
            SqlCeConnection lconn = null;
            try
            {
                lconn = SqlConnectionOpen();
                SqlCeCommand scmd = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.UpdateCategory, lconn);
                scmd.Parameters.AddWithValue("@CategoryName", category.CategoryName);
                scmd.Parameters.AddWithValue("@ManufatureId", category.ManufatureId);
                scmd.Parameters.AddWithValue("@CategoryId", category.CategoryId);
                scmd.Parameters.AddWithValue("@CategoryName_Key", category.CategoryName_Key);
                scmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {

                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (lconn != null)
                {
                    lconn.Close();
                }
            }
        }

        /// <summary>
        /// Only CategoryId is read from the argument, so the other properties may be unset.
        /// </summary>
        internal void DeleteCategory(Category category)
        {
            SqlCeConnection lconn = null;
            try
            {
                lconn = SqlConnectionOpen();
                SqlCeCommand scmd = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.DeleteCategory, lconn);
                scmd.Parameters.AddWithValue("@CategoryId", category.CategoryId);
                scmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {

                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (lconn != null)
                {
                    lconn.Close();
                }
            }
        }

        /// <summary>
        /// Runs the manufacturer-wide delete with manfid as the only parameter. No row count is
        /// returned and errors are only logged.
        /// </summary>
        internal void DeleteCategoryforManf(int manfid)
        {
            SqlCeConnection lconn = null;
            try
            {
                lconn = SqlConnectionOpen();
                SqlCeCommand scmd = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.DeleteCategoryforManf, lconn);
                scmd.Parameters.AddWithValue("@ManufatureId", manfid);
                scmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {

                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (lconn != null)
                {
                    lconn.Close();
                }
            }
        }

        /// <summary>
        /// Returns all categories of a manufacturer
        /// </summary>
        /// <returns></returns>
        internal ObservableCollection<Category> GetAllCategoriesByManufactureId(string manufatureId)
        {
            SqlCeConnection lconn = null;
            try
            {
                ObservableCollection<Category> categories = null;

                // A null or empty id skips the query and returns null without opening a
                // connection.
                if (!string.IsNullOrEmpty(manufatureId))
                {
                    lconn = SqlConnectionOpen();
                    SqlCeCommand scmd = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.GetAllCategoriesByManufactureId, lconn);

                    scmd.Parameters.AddWithValue("@ManufatureId", manufatureId);
                    SqlCeResultSet rs = scmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                    // No rows gives null, not an empty collection. Callers get null for no data,
                    // for an empty id and for an error alike.
                    if (rs.HasRows)
                    {
                        categories = new ObservableCollection<Category>();

                        while (rs.Read())
                        {
                            Category category = new Category();
                            // These direct casts need non-null int and Guid columns. A DBNull
                            // value throws InvalidCastException, which is caught, so the whole
                            // result becomes null.
                            category.CategoryId = (int)rs["CategoryId"];
                            category.CategoryName = rs["CategoryName"].ToString();
                            category.ManufatureId = (int)rs["ManufatureId"];
                            category.CategoryName_Key =  (Guid)rs["CategoryName_Key"];

                            categories.Add(category);
                        }
                    }
                }

                // The finally block closes the connection again. Closing an already closed ADO.NET
                // connection does nothing.
                if (lconn != null)
                {
                    lconn.Close();
                }
                return categories;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                return null;
            }
            finally
            {
                if (lconn != null)
                {
                    lconn.Close();
                }
            }
        }
        /// <summary>
        /// Returns all categories
        /// </summary>
        /// <returns></returns>
        internal ObservableCollection<Category> GetAllCategories()
        {
            SqlCeConnection lconn = null;
            try
            {
                lconn = SqlConnectionOpen();
                SqlCeCommand scmd = new SqlCeCommand(EVRIVIK.LibraryManager.SQLQueries.GetAllCategories, lconn);
                SqlCeResultSet rs = scmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                ObservableCollection<Category> categories = null;
                if (rs.HasRows)
                {
                    categories = new ObservableCollection<Category>();

                    while (rs.Read())
                    {
                        Category category = new Category();
                        category.CategoryId = (int)rs["CategoryId"];
                        category.CategoryName = rs["CategoryName"].ToString();
                        category.CategoryName_Key = (Guid)rs["CategoryName_Key"];
                        category.ManufatureId = (int)rs["ManufatureId"];
                        categories.Add(category);

                    }
                }
                lconn.Close();
                return categories;
            }
            catch (Exception ex)
            {

                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                return null;
            }
            finally
            {
                if (lconn != null)
                {
                    lconn.Close();
                }
            }

        }

        /// <summary>
        /// Adds Categories rows for values from column index 4 of table, all under manfid. The
        /// existing rows are loaded only to give the adapter a schema to add to. Update inserts
        /// just the newly added rows, because the filled rows stay Unchanged.
        /// </summary>
        internal void AddCategories(DataTable table, int manfid)
        {
            LibraryManagerDA.GetLibraryinfo();
            SqlCeConnection lconn = null;
            try
            {
                lconn = SqlConnectionOpen();
                SqlCeDataAdapter adapter = new SqlCeDataAdapter("SELECT CategoryName,ManufatureId,CategoryName_Key FROM [Categories]", lconn);
                // The builder derives the INSERT from this three-column SELECT, so the row array
                // below must keep the order name, manufacturer id, key.
                SqlCeCommandBuilder builder = new SqlCeCommandBuilder(adapter);
                DataTable dtContent = new DataTable();
                adapter.Fill(dtContent);

                int intColumnValue = 0;
                // One array is reused for every row. Rows.Add copies its values into a new
                // DataRow, so later writes to the array do not change rows already added.
                object[] row = new object[3];
                // Distinct compares the boxed cell values and keeps the order of first appearance.
                // Example: A, B, C, empty, C gives A, B, C, empty.
                var distinctcategories = (from r in table.AsEnumerable() select r.ItemArray[4]).Distinct().ToList();

                string distinctcategory = string.Empty;
                for (intColumnValue = 0; intColumnValue < distinctcategories.Count; intColumnValue++)
                {
                    // Indices 0 and 1 of the distinct list are never written. In the example, A
                    // and B are passed over, C is added, and the empty value is dropped: DBNull
                    // and empty cells both turn into empty strings.
                    if (intColumnValue > 1)
                    {
                        distinctcategory = (!string.IsNullOrEmpty(distinctcategories[intColumnValue].ToString())) ? distinctcategories[intColumnValue].ToString() : string.Empty;
                        if (!string.IsNullOrEmpty(distinctcategory))
                        {
                            row[0] = distinctcategory;
                            row[1] = manfid;
                            // Each imported category gets its own new key. Its language text is
                            // added from the name column after the rows are written.
                            row[2] = Guid.NewGuid();
                            dtContent.Rows.Add(row);
                        }
                    }
                }
                // If this insert throws, the error is logged and the language-text step below does
                // not run.
                adapter.Update(dtContent);
                // Must come after Update. It creates texts only for Categories rows whose key has
                // no key row yet, so the new rows must already be stored.
                LanguageDependentOperationsDA.AddImportedTexts("Categories", "CategoryName", "CategoryName_Key");
                adapter.Dispose();
                builder.Dispose();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
            finally
            {
                if (lconn != null)
                {
                    lconn.Close();
                }
            }
        }
        #endregion
    }
}
