// Stand-in for Excel (a host program, not here) through Microsoft.Office.Interop.Excel: a
// workbook's sheets, in the workbook's order.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public sealed class Sheets : IEnumerable
    {
        private readonly List<Worksheet> sheets;

        internal Sheets(List<Worksheet> sheets)
        {
            this.sheets = sheets;
        }

        public IEnumerator GetEnumerator()
        {
            return sheets.GetEnumerator();
        }
    }
}
