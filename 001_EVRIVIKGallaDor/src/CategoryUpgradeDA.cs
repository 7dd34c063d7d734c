/*
 * Reads every category row and writes back a category's name key during a database upgrade. Both
 * methods run commands on the connection held by the DBConnection passed in, so that connection
 * must already be open, as DataContext does in its constructor. Any failure is passed to ErrorLog
 * with its stack trace and message, then rethrown unchanged.
 */
namespace EVRIVIK.GallaDor
{
    using System;
    using System.Collections.ObjectModel;
    using System.Data.SqlServerCe;
    using EVRIVIK.Library.Model;
    using EVRIVIK.LibraryManager;
    using EVRIVIK.Utilities;
    using Category = EVRIVIK.Library.Model.Category;

    /// <summary>
    /// Category class to use for migration.
    /// </summary>
    internal class CategoryUpgradeDA
    {
        /// <summary>
        /// DbConnection object.
        /// </summary>
        private DBConnection _dbConnection;

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryUpgradeDA" /> class.
        /// </summary>
        /// <param name="conn">Database connection.</param>
        public CategoryUpgradeDA(DBConnection conn)
        {
            // Only the wrapper is stored; its Connection is read each time a command is built, so
            // a later reopen of the same connection is picked up.
            this._dbConnection = conn;
        }

        #region Functions
        /// <summary>
        /// Get all Categories.
        /// </summary>
        /// <returns>Observable Collection of Category class.</returns>
        internal ObservableCollection<Category> GetAllCategories()
        {
            try
            {
                // Stays null when the query returns no rows, so callers get null rather than an
                // empty collection.
                ObservableCollection<Category> categories = null;
                SqlCeCommand command = new SqlCeCommand(SQLQueries.GetAllCategories, this._dbConnection.Connection);
                SqlCeResultSet reader = command.ExecuteResultSet(ResultSetOptions.Scrollable);
                if (reader.HasRows)
                {
                    categories = new ObservableCollection<Category>();
                    while (reader.Read())
                    {
                        Category category = new Category();
                        // Direct casts throw InvalidCastException if a column holds NULL;
                        // CategoryName alone goes through ToString, which turns NULL into an empty
                        // string.
                        category.CategoryId = (int)reader["CategoryId"];
                        category.CategoryName = reader["CategoryName"].ToString();
                        category.ManufatureId = (int)reader["ManufatureId"];
                        category.CategoryName_Key = (Guid)(reader["CategoryName_Key"]);
                        categories.Add(category);
                    }
                }

                reader.Dispose();
                command.Dispose();
                return categories;
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                // throw; rethrows the same exception after logging, so callers still see the
                // original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Update category keys.
        /// </summary>
        /// <param name="category">Category class object.</param>
        /// <returns>None.</returns>
        internal void UpdateCategoryKeys(Category category)
        {
            try
            {
                SqlCeCommand cmd = new SqlCeCommand(SQLQueries.UpdateCategoryKeys, this._dbConnection.Connection);

                // Parameter names must match the placeholders in SQLQueries.UpdateCategoryKeys;
                // the object's current CategoryName_Key is written to the row whose CategoryId
                // matches.
                cmd.Parameters.AddWithValue("@CategoryName_Key", category.CategoryName_Key);

                cmd.Parameters.AddWithValue("@CategoryId", category.CategoryId);

                // An id that matches no row updates nothing and raises no error.
                cmd.ExecuteNonQuery();

                cmd.Dispose();
            }
            catch (Exception exception)
            {
                ErrorLog.WriteLog(exception.StackTrace, exception.Message);
                throw;
            }
        }
        #endregion
    }
}
