// Stand-in for Excel (a host program, not here) through Microsoft.Office.Interop.Excel: one
// worksheet. Callers only hold one in a field.
namespace Microsoft.Office.Interop.Excel
{
    public interface Worksheet
    {
    }
}
