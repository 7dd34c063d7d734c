// Stand-in for Microsoft Word (a host program, not here) through Microsoft.Office.Interop.Word:
// the options the report code passes to Word, each with the members it uses.
namespace Microsoft.Office.Interop.Word
{
    public enum WdExportFormat
    {
        wdExportFormatPDF
    }

    public enum WdExportOptimizeFor
    {
        wdExportOptimizeForPrint
    }

    public enum WdExportRange
    {
        wdExportAllDocument
    }

    public enum WdExportItem
    {
        wdExportDocumentContent
    }

    public enum WdExportCreateBookmarks
    {
        wdExportCreateNoBookmarks
    }

    public enum WdSaveOptions
    {
        wdDoNotSaveChanges
    }

    public enum WdWordDialog
    {
        wdDialogFilePrint
    }
}
