// Stand-in for System.Data.SqlServerCe (SQL Server Compact) handing on to SQLite: the rows of
// SqlCeCommand.ExecuteResultSet, read forward like the data reader it derives from.
namespace System.Data.SqlServerCe
{
    public sealed class SqlCeResultSet : SqlCeDataReader
    {
        internal SqlCeResultSet(DataTable rows)
            : base(rows)
        {
        }
    }
}
