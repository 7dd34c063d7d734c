// Stand-in for Microsoft Word (a host program, not here) through Microsoft.Office.Interop.Word:
// the application's open documents. Only an Application gives them, and none can be created.
namespace Microsoft.Office.Interop.Word
{
    public interface Documents
    {
        Document Open(object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform);

        Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible);

        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }
}
