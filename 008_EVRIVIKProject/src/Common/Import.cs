/*
 * Loads a five-sheet template workbook. The constructor starts an Excel automation instance and
 * creates an Import that holds the expected sheet names. ReadTemplate opens the file read-only in
 * Excel and checks it with ValidateExcelSheet. It then reads each listed sheet through a Jet OLE
 * DB connection into a DataTable, stored in a Hashtable keyed by sheet name, which GetDataValues
 * serves afterwards. The workbook and the connection are shared fields, so openConnection must run
 * before readTable, and closeConnection needs both to be set. Import also maps header cells in row
 * 3 to field names for each sheet.
 */
using System;
using System.Windows;
using EVRIVIK.Utilities;
using System.Data.OleDb;
using System.Data;
using System.Collections;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace EVRIVIK.Project.Common
{

    public partial class ExcelOperations
    {
        /// <summary>
        /// The automation instance shared by every workbook operation in this class; it is created
        /// once in the constructor.
        /// </summary>
        private Excel.Application excelApp;
        /// <summary>
        /// Set by OpenExcelFile. It is closed by closeConnection after a successful read, or
        /// directly by ReadTemplate when validation fails.
        /// </summary>
        private Excel.Workbook workBook;
        private Excel.Sheets sheet;
        private Excel.Worksheet workSheet;
        /// <summary>
        /// Supplies the ordered sheet names that ReadTemplate reads into sheetdata.
        /// </summary>
        private Import objtemplate;


        #region  Variables
        /// <summary>
        /// Built and opened by openConnection. readTable only queries while the connection is open.
        /// </summary>
        private string connectionString;
        private OleDbConnection connection;
        /// <summary>
        /// Sheet name mapped to the DataTable read from that sheet. ReadTemplate replaces it on
        /// every successful read.
        /// </summary>
        private Hashtable sheetdata;
        #endregion

        #region Initialize Excel application
        /// <summary>
        /// To Intialize Excel
        /// </summary>
        public ExcelOperations()
        {
       
            try
            {
                // The constructor starts Excel (.NET has no Marshal.GetActiveObject to reuse a
                // running instance), and falls back to its class id.
                if (excelApp == null)
                {
                    try
                    {
                        excelApp = new Excel.Application();
                    }
                    catch
                    {
                        excelApp = (Excel.Application)Activator.CreateInstance(System.Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                    }
                }

                objtemplate = new Import();

            }
            catch
            {
                // Any failure, including the fallback creation, ends here. objtemplate is then
                // left unset, because its assignment comes after Excel is created.
                MessageBox.Show(Localization.Err_NoExcel);
            }
        }
        #endregion

        #region OpenExcelFile
        /// <summary>
        /// Method to Open Excel
        /// </summary>
        /// <param name="filename"></param>
        private bool OpenExcelFile(string filename)
        {
            // The file opens read-only with UpdateLinks 0, and IgnoreReadOnlyRecommended is true,
            // so prompts do not interrupt automation. The result is also kept in the workBook
            // field so that validation and closing can reach it.
            Excel.Workbook workbook = excelApp.Workbooks.Open(filename, 0, true, 5, "", "", true, Excel.XlPlatform.xlWindows, "", true, false, 0, true, null, null);
            workBook = workbook;
            if (workBook == null)
                return false;
            return true;
        }
        #endregion

        #region Excel Connection

        /// <summary>
        /// Opens the connection
        /// </summary>
        /// <param name="pathFileName">Name of the path file.</param>
        private void openConnection(string pathFileName)
        {
            // Jet 4.0 reads the file as an Excel 8.0 source. HDR=Yes treats the first row as
            // column names, and IMEX=1 reads mixed-type columns as text. Convert.ToChar(34) is a
            // double quote that wraps the extended properties, because they contain semicolons.
            connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + pathFileName +
                         ";" +
                         ";Extended Properties=" + Convert.ToChar(34).ToString() +
                         "Excel 8.0;HDR=Yes;IMEX=1" + Convert.ToChar(34).ToString();

            connection = new OleDbConnection(connectionString);
            connection.Open();
        }

        /// <summary>
        /// Method to retrieve all the values in the excel sheet
        /// </summary>
        /// <param name="sheetName">Name of the sheet.</param>
        /// <returns></returns>
        private DataTable readTable(string sheetName)
        {
            // Returns null unless openConnection has left the connection open.
            if (connection.State == ConnectionState.Open)
            {
                // [Name$] is the Jet syntax for a whole worksheet; for example, "Step 4 Devices"
                // is queried as [Step 4 Devices$].
                OleDbDataAdapter adaptertemp = new OleDbDataAdapter("SELECT * FROM [" + sheetName + "$]", connection);
                DataTable dt = new DataTable("sheetName");



                // FillSchema copies the column types from the source first, and Fill then loads
                // the rows into that schema.
                adaptertemp.FillSchema(dt, SchemaType.Source);
                adaptertemp.Fill(dt);

                return dt;

            }
            return null;
        }
        /// <summary>
        /// Closes the connection
        /// </summary>
        private void closeConnection()
        {
            try
            {
                // Closes the workbook without saving. The finally block still closes the OLE DB
                // connection if this call throws.
                workBook.Close(false, null, null);
            }
            finally
            {
                connection.Close();
            }
        }
        #endregion

        #region View Templates

        /// <summary>
        /// Opens a SWS template
        /// </summary>
        /// <param name="filepath">The filepath.</param>
        /// <returns></returns>
        public bool ReadTemplate(string filepath)
        {
            // Reading happens in a fixed order: open in Excel, validate, then read every template
            // sheet over OLE DB and close. A validation failure closes the workbook.
            if (OpenExcelFile(filepath))
            {
                if (ValidateExcelSheet())
                {
                    // A fresh table on each successful validation, so sheets from an earlier
                    // template are not kept.
                    sheetdata = new Hashtable();
                    try
                    {
                        openConnection(filepath);
                        // Sheets are read in lstColumn order. If any read throws, the remaining
                        // sheets are skipped, the finally block still closes the workbook and
                        // connection, and the exception propagates to the caller.
                        foreach (string sheet in objtemplate.lstColumn)
                        {
                            DataTable dt = readTable(sheet);
                            // Hashtable.Add throws on a repeated key; the five names in lstColumn
                            // are distinct.
                            sheetdata.Add(sheet, dt);
                        }
                    }
                    finally
                    {
                        closeConnection();
                    }
                    return true;
                }
                else
                {
                    // Validation failed before any connection was opened, so only the workbook
                    // needs closing here.
                    workBook.Close(false, null, null);
                    return false;
                }
            }
            else
                return false;
        }
        /// <summary>
        /// Gets the data values.
        /// </summary>
        /// <param name="sheetName">Name of the sheet.</param>
        /// <returns></returns>
        public DataTable GetDataValues(string sheetName)
        {
            // Returns null when no sheets were stored. A name that is absent also yields null,
            // because Hashtable indexing returns null for a missing key.
            if (sheetdata.Count != 0)
            {

                return ((DataTable)sheetdata[sheetName]);
            }
            else
                return null;
        }
        #endregion
    }

    /// <summary>
    /// Holds the fixed template sheet names and, for each sheet, the mapping from header cell to
    /// field name.
    /// </summary>
    public class Import
    {

        #region Varaiables



        /// <summary>
        /// One shared instance that GetFieldNames clears and refills on every call, so a table
        /// returned earlier changes on the next call.
        /// </summary>
        private Hashtable colFieldNames;



        #endregion
        #region Properties




        #endregion
        /// <summary>
        /// The order sets the order in which ReadTemplate reads the sheets. Each name must match a
        /// worksheet name exactly for the OLE DB query.
        /// </summary>
        public string[] lstColumn = new string[5];

        /// <summary>
        /// Initializes a new instance of the <see cref="Import"/> class.
        /// </summary>

        public Import()
        {
            lstColumn[0] = "Step 1 Library Content";
            lstColumn[1] = "Step 2 Manufacturer";
            lstColumn[2] = "Step 3 Categories and groups";
            lstColumn[3] = "Step 4 Devices";
            lstColumn[4] = "Step 5 Usecases";
        }

        /// <summary>
        /// Method to returns the names in the column
        /// </summary>
        /// <param name="parName">Name of the par.</param>
        /// <returns></returns>
        public Hashtable GetFieldNames(string parName)
        {
            if (colFieldNames == null)
            {
                colFieldNames = new Hashtable();
            }
            else { colFieldNames.Clear(); }


            // Keys are row-3 header cells and values are field names. A value can repeat under
            // several cells; in Step 5, Description sits under O3, X3 and AH3. Any other name,
            // including "Step 3 Categories and groups", returns an empty table.
            switch (parName)
            {
                case "Step 1 Library Content":
                    colFieldNames.Add("A3", "LibraryName");
                    colFieldNames.Add("B3", "Version");
                    colFieldNames.Add("C3", "Author");
                    colFieldNames.Add("D3", "ApprovedStatus");
                    colFieldNames.Add("E3", "URL");
                    colFieldNames.Add("F3", "Description");
                    colFieldNames.Add("G3", "DateOfCreation");
                    colFieldNames.Add("H3", "DateOfModification");
                    colFieldNames.Add("I3", "NumberStyle");
                    break;

                case "Step 2 Manufacturer":
                    colFieldNames.Add("A3", "ManufacturerName");
                    colFieldNames.Add("B3", "Description");
                    colFieldNames.Add("C3", "URL");
                    colFieldNames.Add("D3", "Version");
                    colFieldNames.Add("E3", "IconFilename");
                    break;

                case "Step 4 Devices":
                    colFieldNames.Add("A3", "DeviceName");
                    colFieldNames.Add("B3", "DeviceIdentifier");
                    colFieldNames.Add("C3", "Deviceversion");
                    colFieldNames.Add("D3", "DeviceType");
                    colFieldNames.Add("E3", "ComponentCategory");
                    colFieldNames.Add("F3", "ComponentGroup");
                    colFieldNames.Add("G3", "PartNumber");
                    colFieldNames.Add("H3", "DeviceDescription");
                    colFieldNames.Add("I3", "Revision");
                    colFieldNames.Add("J3", "URL");
                    colFieldNames.Add("K3", "DocFileName");
                    colFieldNames.Add("L3", "IconFileName");
                    break;

                // Step 5 spans A3 through AH3: 26 single-letter columns plus 8 double-letter ones,
                // 34 entries in all.
                case "Step 5 Usecases":
                    colFieldNames.Add("A3", "DeviceName");
                    colFieldNames.Add("B3", "DeviceIdentifier");
                    colFieldNames.Add("C3", "DeviceVersion");
                    colFieldNames.Add("D3", "UseCaseName");
                    colFieldNames.Add("E3", "UseCaseDescription");
                    colFieldNames.Add("F3", "UseCaseVersion");
                    colFieldNames.Add("G3", "DataTypes");
                    colFieldNames.Add("H3", "PL");
                    colFieldNames.Add("I3", "PFHd [1/h]");
                    colFieldNames.Add("J3", "Cat");
                    colFieldNames.Add("K3", "TM [Years]");
                    colFieldNames.Add("L3", "CCF");
                    colFieldNames.Add("M3", "MTTFd [Years]");
                    colFieldNames.Add("N3", "DCavg [%]");
                    colFieldNames.Add("O3", "Description");
                    colFieldNames.Add("P3", "SIL");
                    colFieldNames.Add("Q3", "PFHd [1/h]");
                    colFieldNames.Add("R3", "HFT");
                    colFieldNames.Add("S3", "CCF factor [%]");
                    colFieldNames.Add("T3", "SFF [%]");
                    colFieldNames.Add("U3", "DCavg [%]");
                    colFieldNames.Add("V3", "T1 [Years]");
                    colFieldNames.Add("W3", "T2 [h]");
                    colFieldNames.Add("X3", "Description");
                    colFieldNames.Add("Y3", "MTTFd [Years]");
                    colFieldNames.Add("Z3", "λd [1/h]");
                    colFieldNames.Add("AA3", "RDF [%]");
                    colFieldNames.Add("AB3", "B10d [cycles]");
                    colFieldNames.Add("AC3", "Lifetime [Years]");
                    colFieldNames.Add("AD3", "DC [%]");
                    colFieldNames.Add("AE3", "DC description");
                    colFieldNames.Add("AF3", "nop [c/year]");
                    colFieldNames.Add("AG3", "Cat");
                    colFieldNames.Add("AH3", "Description");
                    break;
            }

            return colFieldNames;
        }
    }
}
