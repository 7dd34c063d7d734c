// Stand-in for Excel (a host program, not here) through Microsoft.Office.Interop.Excel: a
// workbook's sheets. Callers only hold one in a field.
namespace Microsoft.Office.Interop.Excel
{
    public interface Sheets
    {
    }
}
