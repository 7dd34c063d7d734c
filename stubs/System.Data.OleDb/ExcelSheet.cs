// Stand-in for System.Data.OleDb with the Jet/ACE Excel provider (Windows only): one sheet's cell
// values and how Jet makes a table of them (used range, column names, column types, values).
using System.Collections.Generic;
using System.Globalization;

namespace System.Data.OleDb
{
    internal sealed class ExcelSheet
    {
        /// <summary>How many rows below the header Jet looks at to type a column (TypeGuessRows).</summary>
        private const int TypeGuessRows = 8;

        /// <summary>Jet's longest column name.</summary>
        private const int MaxNameLength = 64;

        private readonly List<object[]> rows;

        internal ExcelSheet(string name, List<object[]> rows)
        {
            Name = name;
            this.rows = rows;
        }

        internal string Name { get; private set; }

        /// <summary>
        /// The sheet as Jet's "SELECT * FROM [Name$]" gives it: the used range (from the first to
        /// the last row and column holding a value; empty rows inside it stay, as empty rows). With
        /// firstRowHasNames its first row names the columns (an empty cell gives "F" and the column's
        /// number, "." becomes "#", a repeated name gets a number appended), else they are F1, F2, ...
        /// Each column is typed from its first 8 values below the header: one type gives that type
        /// (Double for numbers, DateTime, Boolean, String); several give String with mixedAsText
        /// (IMEX=1), else the most frequent; none gives String. A value the column's type cannot
        /// hold is DBNull. In a text column numbers read as in the current culture, dates as their
        /// serial number. A sheet without values gives one column F1 and no rows.
        /// </summary>
        internal DataTable Select(bool firstRowHasNames, bool mixedAsText)
        {
            int top = -1, bottom = -1, left = int.MaxValue, right = -1;
            for (int r = 0; r < rows.Count; r++)
            {
                object[] cells = rows[r];
                for (int c = 0; c < cells.Length; c++)
                {
                    if (!IsEmpty(cells[c]))
                    {
                        if (top < 0)
                        {
                            top = r;
                        }
                        bottom = r;
                        left = Math.Min(left, c);
                        right = Math.Max(right, c);
                    }
                }
            }

            var table = new DataTable();
            if (top < 0)
            {
                table.Columns.Add("F1", typeof(string));
                return table;
            }

            int width = right - left + 1;
            int firstData = firstRowHasNames ? top + 1 : top;
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int c = 0; c < width; c++)
            {
                string name = firstRowHasNames ? HeaderName(Cell(top, left + c)) : null;
                if (string.IsNullOrEmpty(name))
                {
                    name = "F" + (c + 1).ToString(CultureInfo.InvariantCulture);
                }
                string unique = name;
                for (int n = 1; names.Contains(unique); n++)
                {
                    unique = name + n.ToString(CultureInfo.InvariantCulture);
                }
                names.Add(unique);
                table.Columns.Add(unique, ColumnType(left + c, firstData, mixedAsText));
            }

            for (int r = firstData; r <= bottom; r++)
            {
                var values = new object[width];
                for (int c = 0; c < width; c++)
                {
                    values[c] = ConvertTo(Cell(r, left + c), table.Columns[c].DataType);
                }
                table.Rows.Add(values);
            }
            table.AcceptChanges();
            return table;
        }

        private object Cell(int row, int column)
        {
            object[] cells = rows[row];
            object value = column < cells.Length ? cells[column] : null;
            return IsEmpty(value) ? null : value;
        }

        private static bool IsEmpty(object value)
        {
            return value == null || value is DBNull || (value is string && ((string)value).Length == 0);
        }

        private static string HeaderName(object value)
        {
            if (value == null)
            {
                return null;
            }
            string name = Text(value).Replace('.', '#');
            return name.Length > MaxNameLength ? name.Substring(0, MaxNameLength) : name;
        }

        private Type ColumnType(int column, int firstData, bool mixedAsText)
        {
            var votes = new Dictionary<Type, int>();
            for (int r = firstData; r < rows.Count && r < firstData + TypeGuessRows; r++)
            {
                object value = Cell(r, column);
                if (value != null)
                {
                    Type type = KindOf(value);
                    int count;
                    votes.TryGetValue(type, out count);
                    votes[type] = count + 1;
                }
            }
            if (votes.Count == 0 || (votes.Count > 1 && mixedAsText))
            {
                return typeof(string);
            }
            Type best = null;
            // On a tie the first in this order wins.
            foreach (Type type in new[] { typeof(double), typeof(DateTime), typeof(bool), typeof(string) })
            {
                int count;
                if (votes.TryGetValue(type, out count) && (best == null || count > votes[best]))
                {
                    best = type;
                }
            }
            return best;
        }

        private static Type KindOf(object value)
        {
            if (value is DateTime)
            {
                return typeof(DateTime);
            }
            if (value is bool)
            {
                return typeof(bool);
            }
            if (value is TimeSpan)
            {
                return typeof(DateTime);
            }
            return IsNumber(value) ? typeof(double) : typeof(string);
        }

        private static bool IsNumber(object value)
        {
            return value is double || value is int || value is long || value is float || value is decimal ||
                value is short || value is byte;
        }

        private static object ConvertTo(object value, Type type)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            Type kind = KindOf(value);
            if (type == typeof(string))
            {
                return Text(value);
            }
            if (type == kind)
            {
                if (value is TimeSpan)
                {
                    return DateTime.FromOADate(((TimeSpan)value).TotalDays);
                }
                return type == typeof(double) ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : value;
            }
            if (type == typeof(double) && kind == typeof(DateTime))
            {
                return value is DateTime ? ((DateTime)value).ToOADate() : ((TimeSpan)value).TotalDays;
            }
            if (type == typeof(DateTime) && kind == typeof(double))
            {
                double serial = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                if (serial > -657435.0 && serial < 2958466.0)
                {
                    return DateTime.FromOADate(serial);
                }
            }
            return DBNull.Value;
        }

        private static string Text(object value)
        {
            if (value is string)
            {
                return (string)value;
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToOADate().ToString("G15", CultureInfo.CurrentCulture);
            }
            if (value is TimeSpan)
            {
                return ((TimeSpan)value).TotalDays.ToString("G15", CultureInfo.CurrentCulture);
            }
            if (value is bool)
            {
                return (bool)value ? "True" : "False";
            }
            if (IsNumber(value))
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("G15", CultureInfo.CurrentCulture);
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}
