// Stand-in for Microsoft Word (a host program, not here) through Microsoft.Office.Interop.Word:
// Word's built-in dialogs (the print dialog). Only an Application gives them, and none can be
// created.
namespace Microsoft.Office.Interop.Word
{
    public interface Dialogs
    {
        Dialog this[WdWordDialog Index] { get; }
    }

    public interface Dialog
    {
        Application Application { get; }

        int Show(ref object TimeOut);
    }
}
