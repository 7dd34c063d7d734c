using System;
using System.Collections;
using Excel = Microsoft.Office.Interop.Excel;

namespace EVRIVIK.Project.Common
{
    public partial class ExcelOperations
    {
        #region Validate Template
        /// <summary>
        /// Checks the open workbook against the template: every sheet named in Import.lstColumn
        /// must exist, and each header cell that Import.GetFieldNames gives for it must hold that
        /// field name (spaces around it and letter case are ignored).
        /// </summary>
        private bool ValidateExcelSheet()
        {
            sheet = workBook.Worksheets;
            foreach (string sheetName in objtemplate.lstColumn)
            {
                workSheet = null;
                foreach (Excel.Worksheet ws in sheet)
                {
                    if (ws.Name.Equals(sheetName))
                    {
                        workSheet = ws;
                        break;
                    }
                }
                if (workSheet == null)
                {
                    return false;
                }

                foreach (DictionaryEntry field in objtemplate.GetFieldNames(sheetName))
                {
                    object value = workSheet.get_Range(field.Key, Type.Missing).Value2;
                    if (value == null || !value.ToString().Trim().Equals((string)field.Value, StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion
    }
}
