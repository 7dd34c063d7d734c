// Stand-in for System.Data.SqlServerCe (SQL Server Compact): a command hands its SQL, put into
// SQLite's words by SqlCeDialect, on to SQLite through Microsoft.Data.Sqlite.
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : IDisposable
    {
        private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

        public SqlCeCommand()
        {
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public SqlCeConnection Connection { get; set; }

        public SqlCeParameterCollection Parameters
        {
            get { return parameters; }
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Prepare())
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The first column of the first row, or null without rows; a whole number without a
        /// declared type (COUNT, @@IDENTITY) comes as Int32 where it fits.
        /// </summary>
        public object ExecuteScalar()
        {
            DataTable rows = Query();
            return rows.Rows.Count > 0 && rows.Columns.Count > 0 ? rows.Rows[0][0] : null;
        }

        public SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(Query());
        }

        public SqlCeResultSet ExecuteResultSet(ResultSetOptions options)
        {
            return new SqlCeResultSet(Query());
        }

        public void Dispose()
        {
        }

        private SqliteCommand Prepare()
        {
            if (Connection == null)
            {
                throw new InvalidOperationException("The Connection property has not been set.");
            }
            SqliteCommand command = Connection.Inner.CreateCommand();
            command.CommandText = SqlCeDialect.Translate(CommandText, Connection.Inner);
            var bound = new HashSet<string>();
            foreach (KeyValuePair<string, object> parameter in parameters.Items)
            {
                string name = SqlCeDialect.ParameterName(parameter.Key);
                if (bound.Add(name))
                {
                    command.Parameters.AddWithValue(name, SqlCeTypes.ToSqlite(parameter.Value));
                }
            }
            return command;
        }

        /// <summary>
        /// Runs the query and copies its rows into a table whose columns have the types SQL Server
        /// Compact gives for their declared types.
        /// </summary>
        internal DataTable Query()
        {
            var table = new DataTable();
            using (SqliteCommand command = Prepare())
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                int count = reader.FieldCount;
                var declared = new Type[count];
                for (int i = 0; i < count; i++)
                {
                    string typeName = null;
                    try
                    {
                        typeName = reader.GetDataTypeName(i);
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    // Without a declared type SQLite names the value's storage class; BLOB is
                    // also what it says for no value at all, so it leaves the type open.
                    declared[i] = string.Equals(typeName, "BLOB", StringComparison.OrdinalIgnoreCase) ? null : SqlCeTypes.ClrType(typeName);
                }
                var values = new List<object[]>();
                while (reader.Read())
                {
                    var row = new object[count];
                    reader.GetValues(row);
                    values.Add(row);
                }
                for (int i = 0; i < count; i++)
                {
                    Type type = declared[i];
                    if (type == null || (type == typeof(int) && values.Any(row => row[i] is long && ((long)row[i] < int.MinValue || (long)row[i] > int.MaxValue))))
                    {
                        int column = i;
                        type = SqlCeTypes.TypeOfValues(values.Select(row => row[column]));
                        if (type == typeof(object) && declared[i] != null)
                        {
                            type = declared[i];
                        }
                    }
                    string name = reader.GetName(i);
                    string unique = name;
                    for (int n = 1; table.Columns.Contains(unique); n++)
                    {
                        unique = name + n.ToString(Globalization.CultureInfo.InvariantCulture);
                    }
                    table.Columns.Add(unique, type);
                }
                table.BeginLoadData();
                foreach (object[] row in values)
                {
                    for (int i = 0; i < count; i++)
                    {
                        row[i] = SqlCeTypes.FromSqlite(row[i], table.Columns[i].DataType);
                    }
                    table.LoadDataRow(row, true);
                }
                table.EndLoadData();
            }
            return table;
        }
    }
}
