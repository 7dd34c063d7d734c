// Stand-in for Excel (a host program, not here) through Microsoft.Office.Interop.Excel: the
// application's workbooks. Open reads every sheet's cell values through ExcelDataReader.
using System.Collections.Generic;
using System.IO;
using System.Text;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Open ignores every argument but Filename and reads each sheet's cell values into memory
    /// through ExcelDataReader, unlike Excel, which opens the workbook in its own process and
    /// applies those options.
    /// </summary>
    public sealed class Workbooks
    {
        static Workbooks()
        {
            // ExcelDataReader decodes the text of .xls files with the Windows code pages.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter,
            object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            var sheets = new List<Worksheet>();
            using (var stream = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var cells = new object[reader.FieldCount];
                        for (int i = 0; i < cells.Length; i++)
                        {
                            cells[i] = reader.GetValue(i);
                        }
                        rows.Add(cells);
                    }
                    sheets.Add(new Worksheet(reader.Name, rows));
                }
                while (reader.NextResult());
            }
            return new Workbook(new Sheets(sheets));
        }
    }
}
