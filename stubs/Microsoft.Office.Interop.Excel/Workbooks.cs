// Stand-in for Excel (a host program, not here) through Microsoft.Office.Interop.Excel: the
// application's workbooks. Only an Application gives them, and none can be created.
namespace Microsoft.Office.Interop.Excel
{
    public interface Workbooks
    {
        Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter,
            object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad);
    }
}
