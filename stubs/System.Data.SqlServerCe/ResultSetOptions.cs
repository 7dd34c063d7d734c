// Stand-in for System.Data.SqlServerCe (SQL Server Compact) handing on to SQLite: the options of
// SqlCeCommand.ExecuteResultSet. Every result set is read from a copy of the rows, so both options
// read alike.
namespace System.Data.SqlServerCe
{
    [Flags]
    public enum ResultSetOptions
    {
        Scrollable = 1,
        Updatable = 2
    }
}
