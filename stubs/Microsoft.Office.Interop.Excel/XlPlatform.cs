// Stand-in for Excel (a host program, not here) through Microsoft.Office.Interop.Excel: the
// platform a text file comes from, passed to Workbooks.Open as its Origin.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlPlatform
    {
        xlMacintosh = 1,
        xlWindows = 2,
        xlMSDOS = 3
    }
}
