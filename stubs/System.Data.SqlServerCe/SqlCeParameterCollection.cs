// Stand-in for System.Data.SqlServerCe (SQL Server Compact) handing on to SQLite: the parameters
// of a command, bound by name without regard to case.
using System.Collections.Generic;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeParameterCollection
    {
        internal readonly List<KeyValuePair<string, object>> Items = new List<KeyValuePair<string, object>>();

        public void AddWithValue(string parameterName, object value)
        {
            Items.Add(new KeyValuePair<string, object>(parameterName, value));
        }

        public void Clear()
        {
            Items.Clear();
        }
    }
}
