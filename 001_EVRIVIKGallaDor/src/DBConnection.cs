namespace EVRIVIK.GallaDor
{
    using System;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Globalization;

    /// <summary>
    /// Class to handle any DB connectivity in this Library project.
    /// </summary>
    internal class DBConnection
    {
        /// <summary>
        /// Declare the sqlce connection for the file based database.
        /// </summary>
        private SqlCeConnection conn;

        /// <summary>
        /// Holds the database file name.
        /// </summary>
        private string _dbFileName;

        /// <summary>
        /// Initializes a new instance of the DBConnection class.
        /// </summary>
        /// <param name="dbFileName">Name of the database file that holds the
        /// connection.</param>
        public DBConnection(string dbFileName)
        {
            _dbFileName = dbFileName;
        }

        #region Functions
        /// <summary>
        /// Gets the current SqlCe Connection.
        /// </summary>
        /// <returns>An SqlCe Connection to the database file.</returns>
        public SqlCeConnection Connection
        {
            get { return conn; }
        }

        /// <summary>
        /// Open the connection to the sql file-based database.
        /// </summary>
        /// <returns>SqlCeConnection object.</returns>
        internal SqlCeConnection SqlConnectionOpen()
        {
            try
            {
                // The connection is created lazily on the first call; later calls reuse the same
                // instance and only reopen it when needed.
                if (conn == null)
                {
                    // The file path is wrapped in single quotes so that a path containing spaces
                    // or semicolons stays a single Data Source value.
                    string connectionString = string.Format(
                        CultureInfo.InvariantCulture, "{0}'{1}'{2}",
                        "Data Source=",
                        _dbFileName,
                        ";Persist Security Info=False;");

                    conn = new SqlCeConnection(connectionString);
                    conn.Open();
                }
                else
                {
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    else if (conn.State == ConnectionState.Broken)
                    {
                        conn.Close();
                        conn.Open();
                    }
                }

                return conn;
            }
            catch (Exception)
            {
                // Every failure is swallowed and reported as null, so callers that ignore the
                // return value only notice later, through a closed or null Connection.
                return null;
            }
        }
        #endregion
    }
}
