// Stand-in for System.Data.SqlServerCe (SQL Server Compact): the connection hands on to SQLite
// through Microsoft.Data.Sqlite. A library database is a single file, as before.
using System.Data.Common;
using System.Globalization;
using System.IO;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A connection to one database file. Open only opens a file that already exists;
    /// SqlCeEngine.CreateDatabase makes new ones.
    /// </summary>
    public sealed class SqlCeConnection : IDisposable
    {
        private readonly string path;

        internal readonly SqliteConnection Inner;

        public SqlCeConnection(string connectionString)
        {
            path = DataSourceOf(connectionString);
            Inner = new SqliteConnection(SqliteConnectionString(path, SqliteOpenMode.ReadWrite));
            // The SQL Server Compact function the SQL calls; kept by the connection across Open.
            Inner.CreateFunction("newid", () => Guid.NewGuid().ToString("D").ToUpperInvariant());
        }

        public ConnectionState State
        {
            get { return Inner.State; }
        }

        public void Open()
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(
                    "The database file cannot be found. Check the path to the database. [ Data Source = " + path + " ]", path);
            }
            Inner.Open();
        }

        public void Close()
        {
            Inner.Close();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }

        /// <summary>
        /// The file named by "Data Source" (quoted or not); every other key (Persist Security Info,
        /// Password, Max Database Size, ...) has no meaning for SQLite and is dropped.
        /// </summary>
        internal static string DataSourceOf(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object value;
            if (!builder.TryGetValue("Data Source", out value) && !builder.TryGetValue("DataSource", out value))
            {
                throw new ArgumentException("The connection string has no Data Source.", "connectionString");
            }
            string file = Convert.ToString(value, CultureInfo.InvariantCulture);
            if (Path.DirectorySeparatorChar != '\\')
            {
                file = file.Replace('\\', Path.DirectorySeparatorChar);
            }
            return file;
        }

        /// <summary>
        /// No pooling: a closed connection releases the file, so callers may copy or delete it.
        /// </summary>
        internal static string SqliteConnectionString(string file, SqliteOpenMode mode)
        {
            return new SqliteConnectionStringBuilder { DataSource = file, Mode = mode, Pooling = false }.ToString();
        }
    }
}
