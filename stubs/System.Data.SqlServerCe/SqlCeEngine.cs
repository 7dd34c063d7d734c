// Stand-in for System.Data.SqlServerCe (SQL Server Compact): creating a database hands on to
// SQLite through Microsoft.Data.Sqlite, which makes an empty database file.
using System.IO;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine
    {
        public SqlCeEngine()
        {
        }

        public string LocalConnectionString { get; set; }

        /// <summary>
        /// Creates the empty database file named by LocalConnectionString; an existing file is an
        /// error, as in SQL Server Compact.
        /// </summary>
        public void CreateDatabase()
        {
            string path = SqlCeConnection.DataSourceOf(LocalConnectionString);
            if (File.Exists(path))
            {
                throw new IOException("The database file already exists. [ File name = " + path + " ]");
            }
            using (var connection = new SqliteConnection(SqlCeConnection.SqliteConnectionString(path, SqliteOpenMode.ReadWriteCreate)))
            {
                connection.Open();
                connection.Close();
            }
        }
    }
}
