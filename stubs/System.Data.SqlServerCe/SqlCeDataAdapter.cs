// Stand-in for System.Data.SqlServerCe (SQL Server Compact): the data adapter reads and inserts
// through SQLite (Microsoft.Data.Sqlite) on the caller's connection.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Imitates SQL Server Compact's data adapter on the wrapped SQLite connection. Fill runs the
    /// stored SELECT through SqlCeCommand.Query and appends its rows as unchanged, adding any
    /// columns the table lacks. Update needs Builder set and writes only added rows, one INSERT
    /// each, built from SQLite's column list for the table named after the SELECT's first FROM.
    /// </summary>
    public sealed class SqlCeDataAdapter : IDisposable
    {
        private readonly string selectCommandText;

        private readonly SqlCeConnection connection;

        internal SqlCeCommandBuilder Builder;

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection)
        {
            this.selectCommandText = selectCommandText;
            connection = selectConnection;
        }

        /// <summary>
        /// Appends the SELECT's rows to the table (unchanged rows), adding the columns it lacks.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            DataTable rows = new SqlCeCommand(selectCommandText, connection).Query();
            foreach (DataColumn column in rows.Columns)
            {
                if (!dataTable.Columns.Contains(column.ColumnName))
                {
                    dataTable.Columns.Add(column.ColumnName, column.DataType);
                }
            }
            dataTable.BeginLoadData();
            foreach (DataRow row in rows.Rows)
            {
                var values = new object[dataTable.Columns.Count];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = dataTable.Columns[i].DefaultValue;
                }
                foreach (DataColumn column in rows.Columns)
                {
                    values[dataTable.Columns.IndexOf(column.ColumnName)] = row[column];
                }
                dataTable.LoadDataRow(values, true);
            }
            dataTable.EndLoadData();
            return rows.Rows.Count;
        }

        /// <summary>
        /// Inserts the table's added rows into the SELECT's table, one INSERT each on the same
        /// connection (so @@IDENTITY then gives the last one), and accepts them. The identity
        /// column is left to the database. The SELECTs give no key column, so changed or deleted
        /// rows cannot be written, as in SQL Server Compact.
        /// </summary>
        public int Update(DataTable dataTable)
        {
            // Only whether Builder is set is checked, and the INSERT comes from SQLite's table
            // info below, whereas SQL Server Compact's adapter runs the InsertCommand that its
            // command builder generates.
            if (Builder == null)
            {
                throw new InvalidOperationException("Update requires a valid InsertCommand when passed DataRow collection with new rows.");
            }
            if (dataTable.Rows.Cast<DataRow>().Any(row => row.RowState == DataRowState.Modified || row.RowState == DataRowState.Deleted))
            {
                throw new InvalidOperationException("Dynamic SQL generation for the UpdateCommand is not supported against a SelectCommand that does not return any key column information.");
            }
            List<DataRow> added = dataTable.Rows.Cast<DataRow>().Where(row => row.RowState == DataRowState.Added).ToList();
            if (added.Count == 0)
            {
                return 0;
            }
            Match from = Regex.Match(selectCommandText, @"\bFROM\s+(\[[^\]]+\]|""[^""]+""|[\w#$]+)", RegexOptions.IgnoreCase);
            string table = from.Groups[1].Value.Trim('[', ']', '"');
            var tableColumns = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            using (SqliteCommand info = connection.Inner.CreateCommand())
            {
                info.CommandText = "SELECT name, type, pk FROM pragma_table_info(@table)";
                info.Parameters.AddWithValue("@table", table);
                using (SqliteDataReader reader = info.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        bool identity = reader.GetInt64(2) == 1 && string.Equals(reader.GetString(1), "INTEGER", StringComparison.OrdinalIgnoreCase);
                        tableColumns[reader.GetString(0)] = identity;
                    }
                }
            }
            List<DataColumn> columns = dataTable.Columns.Cast<DataColumn>()
                .Where(column => tableColumns.ContainsKey(column.ColumnName) && !tableColumns[column.ColumnName]).ToList();
            var sql = new StringBuilder("INSERT INTO [").Append(table).Append("] (");
            sql.Append(string.Join(",", columns.Select(column => "[" + column.ColumnName + "]")));
            sql.Append(") VALUES (");
            sql.Append(string.Join(",", columns.Select((column, i) => "@p" + i.ToString(CultureInfo.InvariantCulture))));
            sql.Append(')');
            foreach (DataRow row in added)
            {
                using (SqliteCommand insert = connection.Inner.CreateCommand())
                {
                    insert.CommandText = sql.ToString();
                    for (int i = 0; i < columns.Count; i++)
                    {
                        insert.Parameters.AddWithValue("@p" + i.ToString(CultureInfo.InvariantCulture), SqlCeTypes.ToSqlite(row[columns[i]]));
                    }
                    insert.ExecuteNonQuery();
                }
                row.AcceptChanges();
            }
            return added.Count;
        }

        public void Dispose()
        {
        }
    }
}
