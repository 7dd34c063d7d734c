namespace EVRIVIK.GallaDor
{
    using System;
    using System.Data.SqlServerCe;
    using System.IO;
    using System.Text.RegularExpressions;
    using EVRIVIK.Library.Model;
    using EVRIVIK.LibraryManager;

    /// <summary>
    /// DataContext class for Upgradation.
    /// </summary>
    internal class DataContext
    {
        /// <summary>
        /// DBConnection instance.
        /// </summary>
        private DBConnection _connection;

        /// <summary>
        /// DeviceDA class instance.
        /// </summary>
        private DeviceUpgradeDA _deviceDA;

        /// <summary>
        /// GroupDA class instance.
        /// </summary>
        private GroupUpgradeDA _groupDA;

        /// <summary>
        /// ManufacturerDA class instance.
        /// </summary>
        private ManufacturerUpgradeDA _manufacturerDA;

        /// <summary>
        /// LibraryDA class instance.
        /// </summary>
        private LibraryUpgradeDA _LibraryDA;

        /// <summary>
        /// TypeTableDA class instance.
        /// </summary>
        private TypeTableUpgrade _typeTableDA;

        /// <summary>
        /// UsecaseDA class instance.
        /// </summary>
        private UsecaseUpgradeDA _usecaseDA;

        /// <summary>
        /// CategoryDA class instance.
        /// </summary>
        private CategoryUpgradeDA _categoryDA;

        /// <summary>
        /// productinfo class isntance.
        /// </summary>
        private InternalProductInfoUpgradeDA _prdctInfoDA;

        /// <summary>
        /// Initializes a new instance of the DataContext class.
        /// </summary>
        /// <param name="dbFileName">The path to the sdf
        /// that will be used by the da's.</param>
        public DataContext(string dbFileName)
        {
            // Create DBConnection object.
            this._connection = new DBConnection(dbFileName);
            // The connection is opened once here and shared by every data-access object below, so
            // they all run on the same SqlCe connection. If opening fails, the later commands fail
            // when they run.
            this._connection.SqlConnectionOpen();

            // Create DeviceDA class object.
            this._deviceDA = new DeviceUpgradeDA(this._connection);
            
            // Create LibraryDA class object.
            this._LibraryDA = new LibraryUpgradeDA(this._connection);

            // Create ManufacturerDA class object.
            this._manufacturerDA = new ManufacturerUpgradeDA(this._connection);

            // Create CategoryDA class object.
            this._categoryDA = new CategoryUpgradeDA(this._connection);

            // Create TypeDA class object.
            this._typeTableDA = new TypeTableUpgrade(this._connection);

            // Create UseCaseDA class object.
            this._usecaseDA = new UsecaseUpgradeDA(this._connection);

            // create group da class object
            this._groupDA = new GroupUpgradeDA(this._connection);

            // create productinfo da class instance
            this._prdctInfoDA = new InternalProductInfoUpgradeDA(this._connection); 
        }

        #region property
        /// <summary>
        /// Gets device class functionalities.
        /// </summary>
        /// <returns>DeviceDA meddlers.</returns>
        public DeviceUpgradeDA DeviceDA
        {
            get
            {
                return this._deviceDA;
            }
        }

        /// <summary>
        /// Gets group class functionalities.
        /// </summary>
        /// <returns>GroupDA meddlers.</returns>
        public GroupUpgradeDA GroupDA
        {
            get
            {
                return this._groupDA;
            }
        }

        /// <summary>
        /// Gets Manufacturer class functionalities.
        /// </summary>
        /// <returns>ManufacturerDA meddlers.</returns>
        public ManufacturerUpgradeDA ManufacturerDA
        {
            get
            {
                return this._manufacturerDA;
            }
        }

        /// <summary>
        /// Gets Library class functionalities.
        /// </summary>
        /// <returns>LibraryDA meddlers.</returns>
        public LibraryUpgradeDA LibraryDA
        {
            get
            {
                return this._LibraryDA;
            }
        }

        /// <summary>
        /// Gets TypeDA class functionalities.
        /// </summary>
        /// <returns>TypeDA meddlers.</returns>
        public TypeTableUpgrade TypeDA
        {
            get
            {
                return this._typeTableDA;
            }
        }

        /// <summary>
        /// Gets UseCaseDA class functionalities.
        /// </summary>
        /// <returns>UseCaseDA meddlers.</returns>
        public UsecaseUpgradeDA UseCaseDA
        {
            get
            {
                return this._usecaseDA;
            }
        }

        /// <summary>
        /// Gets Category class functionalities.
        /// </summary>
        /// <returns>CategoryDA meddlers.</returns>
        public CategoryUpgradeDA CategoryDA
        {
            get
            {
                return this._categoryDA;
            }
        }

        /// <summary>
        /// Gets productinformation class instance.
        /// </summary>
        /// <returns>productinfo da instance</returns>
        public InternalProductInfoUpgradeDA InternalPrdctInfoUpgradeDA
        {
            get
            {
                return this._prdctInfoDA;
            }
        }
        #endregion

        #region functions
        /// <summary>
        /// Executes SQL statements against the DB File Connection.
        /// </summary>
        /// <param name="sqlStatement">The SQL statement to execute.</param>
        /// <returns>None.</returns>
        public void RunStatements(string sqlStatement)
        {
            try
            {
                // Upgrade scripts are split on the literal marker ";ENDOFLINE" because SqlCe runs
                // a single statement per command. The marker is consumed by the split, so each
                // statement is sent without its trailing semicolon.
                var lines = Regex.Split(sqlStatement, ";ENDOFLINE");

                foreach (var item in lines)
                {
                    // A script that ends with the marker leaves an empty trailing piece, which is
                    // skipped here. Whitespace-only pieces are not skipped and would be sent as
                    // commands.
                    if (!string.IsNullOrEmpty(item))
                    {
                        // Statements run one at a time with no enclosing transaction; if one
                        // fails, the earlier ones stay applied and the exception propagates.
                        SqlCeCommand cmd = new SqlCeCommand();
                        cmd.CommandText = item;
                        cmd.Connection = this._connection.Connection;
                        cmd.ExecuteNonQuery();
                        cmd.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, with no logging, so the caller decides how
                // an upgrade failure is reported.
                throw;
            }
        }
        
        /// <summary>
        /// Close the database connection.
        /// </summary>
        /// <returns>None.</returns>
        public void CloseConnection()
        {
            // Closing is skipped when the connection is already closed, so calling this more than
            // once is harmless.
            if (this._connection.Connection.State != System.Data.ConnectionState.Closed)
            {
                this._connection.Connection.Close();
            }
        }
        #endregion
    }
}
