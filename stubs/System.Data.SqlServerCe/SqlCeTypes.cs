// Stand-in for System.Data.SqlServerCe (SQL Server Compact) handing on to SQLite: maps values
// between SQL Server Compact's typed columns and what SQLite stores.
using System.Collections.Generic;
using System.Globalization;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeTypes
    {
        private const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";

        internal static string DateTimeText(DateTime value)
        {
            return value.ToString(DateTimeFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A parameter value as SQLite stores it: null as NULL, Guid as upper-case text, bool as
        /// 1/0, DateTime as ISO text, enums as their number.
        /// </summary>
        internal static object ToSqlite(object value)
        {
            if (value == null || value is DBNull)
            {
                return DBNull.Value;
            }
            if (value is Guid)
            {
                return ((Guid)value).ToString("D").ToUpperInvariant();
            }
            if (value is bool)
            {
                return (bool)value ? 1L : 0L;
            }
            if (value is DateTime)
            {
                return DateTimeText((DateTime)value);
            }
            if (value is Enum)
            {
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
            if (value is decimal || value is float)
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            if (value is char)
            {
                return value.ToString();
            }
            return value;
        }

        /// <summary>
        /// The .NET type SQL Server Compact gives for a declared column type, or null where the
        /// column has none (expressions) and the values decide.
        /// </summary>
        internal static Type ClrType(string declaredType)
        {
            if (string.IsNullOrEmpty(declaredType))
            {
                return null;
            }
            string name = declaredType;
            int paren = name.IndexOf('(');
            if (paren >= 0)
            {
                name = name.Substring(0, paren);
            }
            switch (name.Trim().ToLowerInvariant())
            {
                case "int":
                case "integer":
                    return typeof(int);
                case "bit":
                    return typeof(bool);
                case "float":
                    return typeof(double);
                case "uniqueidentifier":
                    return typeof(Guid);
                case "datetime":
                    return typeof(DateTime);
                case "nvarchar":
                case "ntext":
                    return typeof(string);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The type of a column without a declared type, from the values it holds: integers give
        /// Int32 where they all fit, as SQL Server Compact's COUNT does.
        /// </summary>
        internal static Type TypeOfValues(IEnumerable<object> values)
        {
            Type found = null;
            bool fitsInt = true;
            foreach (object value in values)
            {
                if (value is DBNull)
                {
                    continue;
                }
                Type type = value.GetType();
                if (type == typeof(long))
                {
                    long number = (long)value;
                    fitsInt &= number >= int.MinValue && number <= int.MaxValue;
                }
                if (found == null)
                {
                    found = type;
                }
                else if (found != type)
                {
                    if ((found == typeof(long) || found == typeof(double)) && (type == typeof(long) || type == typeof(double)))
                    {
                        found = typeof(double);
                    }
                    else
                    {
                        return typeof(object);
                    }
                }
            }
            if (found == null)
            {
                return typeof(object);
            }
            if (found == typeof(long) && fitsInt)
            {
                return typeof(int);
            }
            return found;
        }

        /// <summary>
        /// A stored SQLite value (long, double, string, byte[] or DBNull) as the given .NET type.
        /// </summary>
        internal static object FromSqlite(object value, Type type)
        {
            if (value is DBNull || type == typeof(object) || value.GetType() == type)
            {
                return value;
            }
            CultureInfo invariant = CultureInfo.InvariantCulture;
            if (type == typeof(bool))
            {
                string text = value as string;
                if (text != null)
                {
                    text = text.Trim();
                    return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
                }
                return Convert.ToDouble(value, invariant) != 0;
            }
            if (type == typeof(Guid))
            {
                byte[] bytes = value as byte[];
                return bytes != null ? new Guid(bytes) : Guid.Parse(Convert.ToString(value, invariant));
            }
            if (type == typeof(DateTime))
            {
                return DateTime.Parse(Convert.ToString(value, invariant), invariant);
            }
            if (type == typeof(string))
            {
                byte[] bytes = value as byte[];
                return bytes != null ? Text.Encoding.UTF8.GetString(bytes) : Convert.ToString(value, invariant);
            }
            if (type == typeof(byte[]))
            {
                return Text.Encoding.UTF8.GetBytes(Convert.ToString(value, invariant));
            }
            return Convert.ChangeType(value, type, invariant);
        }
    }
}
