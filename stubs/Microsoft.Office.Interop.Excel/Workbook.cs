// Stand-in for Excel (a host program, not here) through Microsoft.Office.Interop.Excel: an open
// workbook, read into memory.
namespace Microsoft.Office.Interop.Excel
{
    public sealed class Workbook
    {
        internal Workbook(Sheets worksheets)
        {
            Worksheets = worksheets;
        }

        public Sheets Worksheets { get; private set; }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }
}
