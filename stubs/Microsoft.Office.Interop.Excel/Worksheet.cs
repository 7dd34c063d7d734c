// Stand-in for Excel (a host program, not here) through Microsoft.Office.Interop.Excel: one
// worksheet's name and cell values; get_Range gives the cell at an address such as "B3".
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public sealed class Worksheet
    {
        private readonly List<object[]> rows;

        internal Worksheet(string name, List<object[]> rows)
        {
            Name = name;
            this.rows = rows;
        }

        public string Name { get; private set; }

        public Range get_Range(object Cell1, object Cell2)
        {
            string address = ((string)Cell1).Replace("$", "").ToUpperInvariant();
            int column = 0;
            int i = 0;
            for (; i < address.Length && char.IsLetter(address[i]); i++)
            {
                column = column * 26 + (address[i] - 'A' + 1);
            }
            int row = int.Parse(address.Substring(i), System.Globalization.CultureInfo.InvariantCulture);
            object value = null;
            if (row - 1 < rows.Count && column - 1 < rows[row - 1].Length)
            {
                value = rows[row - 1][column - 1];
            }
            return new Range(value);
        }
    }

    public sealed class Range
    {
        internal Range(object value)
        {
            Value2 = value;
        }

        public object Value2 { get; private set; }
    }
}
