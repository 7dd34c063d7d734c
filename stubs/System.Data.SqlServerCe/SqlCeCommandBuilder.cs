// Stand-in for System.Data.SqlServerCe (SQL Server Compact) handing on to SQLite: lets the data
// adapter it is made for write added rows, with INSERTs built from the adapter's SELECT.
namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommandBuilder : IDisposable
    {
        public SqlCeCommandBuilder(SqlCeDataAdapter adapter)
        {
            adapter.Builder = this;
        }

        public void Dispose()
        {
        }
    }
}
