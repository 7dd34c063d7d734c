namespace EVRIVIK.LibraryManager
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlServerCe;

    /// <summary>
    /// Creates connection for each library.
    /// </summary>
    internal class DBConnectionManager
    {
        /// <summary>
        /// Connection for Library.
        /// </summary>
        private Dictionary<string, SqlCeConnection> mapConnections;

        /// <summary>
        /// Initializes a new instance of the <see cref="DBConnectionManager" /> class.
        /// </summary>
        public DBConnectionManager()
        {
            // Maps one connection to each library name, and each connection is reused by later
            // calls.
            this.mapConnections = new Dictionary<string, SqlCeConnection>();
        }

        /// <summary>
        /// Opens the connection.
        /// </summary>
        /// <param name="libraryName">Name of the library.</param>
        /// <returns>SQl connection.</returns>
        public SqlCeConnection OpenConnection(string libraryName)
        {
            SqlCeConnection conn = null;
            // A cached connection is reopened if it was closed. It is not created again.
            if (this.mapConnections.TryGetValue(libraryName, out conn))
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
            }
            else
            {
                conn = this.OpenDBConnection();
                // Whatever OpenDBConnection returns is cached under this name, and a later call
                // with the same name reads that cached value.
                this.mapConnections.Add(libraryName, conn);
            }

            return conn;
        }

        /// <summary>
        /// Opens the database connection.
        /// </summary>
        /// <returns>Open Database Connection.</returns>
        private SqlCeConnection OpenDBConnection()
        {
            return null;
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        /// <param name="libraryName">Name of the library.</param>
        public void CloseConnection(string libraryName)
        {
            SqlCeConnection conn = null;
            // Unknown names are ignored. The connection stays in the map so it can be reopened
            // later.
            if (this.mapConnections.TryGetValue(libraryName, out conn) && conn.State != ConnectionState.Closed)
            {
                conn.Close();
            }
        }
    }
}
