// Stand-in for System.Data.OleDb with the Jet/ACE Excel provider (Windows only): a connection to
// an Excel workbook (.xls or .xlsx) whose sheets are read through ExcelDataReader.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text;
using ExcelDataReader;

namespace System.Data.OleDb
{
    /// <summary>
    /// A connection to one workbook, named by "Data Source". Open reads every sheet's cell values
    /// into memory and releases the file, so the workbook may stay open in Excel meanwhile. Of
    /// "Extended Properties" ("Excel 8.0;HDR=Yes;IMEX=1") HDR (default Yes: the first row of a
    /// sheet names the columns) and IMEX (1: columns of mixed types read as text) are kept; the
    /// provider and the Excel version are not looked at: the file's own format decides.
    /// </summary>
    public sealed class OleDbConnection
    {
        private readonly string path;

        private List<ExcelSheet> sheets;

        static OleDbConnection()
        {
            // .xls files keep text in Windows code pages, which .NET only has with this provider.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public OleDbConnection(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object value;
            path = builder.TryGetValue("Data Source", out value) ? Convert.ToString(value).Trim() : string.Empty;
            FirstRowHasNames = true;
            if (builder.TryGetValue("Extended Properties", out value))
            {
                // "Excel 8.0;HDR=Yes;IMEX=1": items without "=" name the Excel version.
                foreach (string item in Convert.ToString(value).Split(';'))
                {
                    int equals = item.IndexOf('=');
                    if (equals < 0)
                    {
                        continue;
                    }
                    string key = item.Substring(0, equals).Trim();
                    string setting = item.Substring(equals + 1).Trim().Trim('\'', '"');
                    if (key.Equals("HDR", StringComparison.OrdinalIgnoreCase))
                    {
                        FirstRowHasNames = !setting.Equals("No", StringComparison.OrdinalIgnoreCase);
                    }
                    else if (key.Equals("IMEX", StringComparison.OrdinalIgnoreCase))
                    {
                        MixedAsText = setting == "1";
                    }
                }
            }
        }

        public ConnectionState State
        {
            get { return sheets == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        /// <summary>HDR: the first row of a sheet gives the column names (else F1, F2, ...).</summary>
        internal bool FirstRowHasNames { get; private set; }

        /// <summary>IMEX=1: a column whose first rows hold values of more than one type is text.</summary>
        internal bool MixedAsText { get; private set; }

        public void Open()
        {
            if (sheets != null)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            sheets = ReadWorkbook();
        }

        public void Close()
        {
            sheets = null;
        }

        /// <summary>
        /// The sheet a table name such as "Step 1 Library Content$" addresses, ignoring case; as in
        /// Jet, a "." in the sheet's name may be written "#". Read from the file when the connection
        /// is closed (as a data adapter opens a closed connection for its work).
        /// </summary>
        internal ExcelSheet FindSheet(string tableName)
        {
            string wanted = tableName.EndsWith("$", StringComparison.Ordinal) ? tableName.Substring(0, tableName.Length - 1) : null;
            if (wanted != null)
            {
                foreach (ExcelSheet sheet in sheets ?? ReadWorkbook())
                {
                    if (sheet.Name.Equals(wanted, StringComparison.OrdinalIgnoreCase) ||
                        sheet.Name.Replace('.', '#').Equals(wanted, StringComparison.OrdinalIgnoreCase))
                    {
                        return sheet;
                    }
                }
            }
            throw new InvalidOperationException("The workbook '" + path + "' has no sheet '" + tableName +
                "'. Make sure the object exists and that you spell its name and the path name correctly.");
        }

        /// <summary>The cell values of every sheet, in the workbook's order.</summary>
        private List<ExcelSheet> ReadWorkbook()
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Could not find file '" + path + "'.", path);
            }
            var result = new List<ExcelSheet>();
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                IExcelDataReader reader;
                try
                {
                    reader = ExcelReaderFactory.CreateReader(stream);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("External table is not in the expected format.", ex);
                }
                using (reader)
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
                        result.Add(new ExcelSheet(reader.Name, rows));
                    }
                    while (reader.NextResult());
                }
            }
            return result;
        }
    }
}
