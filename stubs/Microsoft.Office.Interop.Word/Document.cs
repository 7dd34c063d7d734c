// Stand-in for Microsoft Word (a host program, not here) through Microsoft.Office.Interop.Word:
// an open document, exported as PDF. Only Documents gives one, and none can be had.
namespace Microsoft.Office.Interop.Word
{
    public interface Document
    {
        void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport,
            WdExportOptimizeFor OptimizeFor, WdExportRange Range, int From, int To, WdExportItem Item,
            bool IncludeDocProps, bool KeepIRM, WdExportCreateBookmarks CreateBookmarks, bool DocStructureTags,
            bool BitmapMissingFonts, bool UseISO19005_1, ref object FixedFormatExtClassPtr);
    }
}
