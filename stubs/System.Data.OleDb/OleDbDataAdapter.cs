// Stand-in for System.Data.OleDb with the Jet/ACE Excel provider (Windows only): the data adapter
// reads one sheet of the connection's workbook, "SELECT * FROM [Sheet name$]".
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter
    {
        private static readonly Regex SelectAll = new Regex(
            @"^\s*SELECT\s+\*\s+FROM\s+(?:\[(?<table>[^\]]+)\]|(?<table>[^\s\[\];]+))\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private readonly string selectCommandText;

        private readonly OleDbConnection connection;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            this.selectCommandText = selectCommandText;
            connection = selectConnection;
        }

        /// <summary>
        /// Adds the sheet's columns (names and types as Jet gives them, see ExcelSheet.Select) that
        /// the table lacks. A sheet has no key, so none is set.
        /// </summary>
        public DataTable FillSchema(DataTable dataTable, SchemaType schemaType)
        {
            DataTable sheet = Query();
            foreach (DataColumn column in sheet.Columns)
            {
                if (!dataTable.Columns.Contains(column.ColumnName))
                {
                    dataTable.Columns.Add(column.ColumnName, column.DataType);
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Appends the sheet's rows to the table (unchanged rows), adding the columns it lacks, and
        /// returns how many rows were added.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            DataTable sheet = Query();
            var positions = new int[sheet.Columns.Count];
            for (int i = 0; i < positions.Length; i++)
            {
                DataColumn column = sheet.Columns[i];
                if (!dataTable.Columns.Contains(column.ColumnName))
                {
                    dataTable.Columns.Add(column.ColumnName, column.DataType);
                }
                positions[i] = dataTable.Columns.IndexOf(column.ColumnName);
            }
            dataTable.BeginLoadData();
            try
            {
                foreach (DataRow row in sheet.Rows)
                {
                    var values = new object[dataTable.Columns.Count];
                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = dataTable.Columns[i].DefaultValue;
                    }
                    for (int i = 0; i < positions.Length; i++)
                    {
                        values[positions[i]] = row[i];
                    }
                    dataTable.LoadDataRow(values, true);
                }
            }
            finally
            {
                dataTable.EndLoadData();
            }
            return sheet.Rows.Count;
        }

        private DataTable Query()
        {
            Match match = SelectAll.Match(selectCommandText ?? string.Empty);
            if (!match.Success)
            {
                throw new NotSupportedException("Only SELECT * FROM [Sheet name$] is read: " + selectCommandText);
            }
            ExcelSheet sheet = connection.FindSheet(match.Groups["table"].Value.Trim());
            return sheet.Select(connection.FirstRowHasNames, connection.MixedAsText);
        }
    }
}
