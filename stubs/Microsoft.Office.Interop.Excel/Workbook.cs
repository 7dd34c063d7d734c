// Stand-in for Excel (a host program, not here) through Microsoft.Office.Interop.Excel: an open
// workbook. Only an Application gives one, and none can be created.
namespace Microsoft.Office.Interop.Excel
{
    public interface Workbook
    {
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }
}
