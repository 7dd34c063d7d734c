/*
 * Builds the Word (Syncfusion DocIO) tables for the ISO/EN 13849 part of the report: a subsystem
 * composition table with one row per element, a library data block per element, and a property
 * sheet per element. Each method appends its tables to the end of the given section's body, so the
 * order in which the caller invokes them is the order they appear in the document. Property values
 * come from GetSSEPropertiesData as an XmlDocument whose root element carries them as attributes,
 * and the root must carry each attribute a method reads. Column widths are fractions of the page
 * width minus the left and right margins. All three methods write through the shared text field,
 * and element_librarydata adds to usedLibraries.
 */
using System.Xml;
using EVRIVIK.Model;
using System.Linq;
using System.Drawing;
using Syncfusion.DocIO.DLS;
using EVRIVIK.Utilities;
using System;
using EVRIVIK.Project.Common;
using EVRIVIK.LibraryManager;
using EVRIVIK.Controller;
using Syncfusion.DocIO;

namespace EVRIVIK.Project.ViewModel
{
    public partial class Step4ViewModel : ViewModelBase
    {
        /// <summary>
        /// Add the subsystem internal composition for building a report on ISO/EN 13849.
        /// </summary>
        private void subsystem_internal_composition_iso(IWSection section, Subsystem ss)
        {
            // This paragraph lands in the section ahead of the tables; after that the variable is
            // reused for paragraphs inside the cells.
            IWParagraph paragraph = section.AddParagraph();
            ProjectController pjController = ProjectController.GetInstance;
            IWTable table = section.Body.AddTable();
            // One width unit is a thirteenth of the usable page width. For example, a 595 pt page
            // with 72 pt margins on each side gives 451 / 13 ≈ 34.7 pt. ID and name columns take
            // two units minus 5, and each value column takes one unit.
            var nwidth = (section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right))/13;
            // A single-cell title row is stretched to the full 13 units so it spans the table
            // below.
            table.ResetCells(1, 1);
            paragraph = table[0, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_subsys_composition);
            text.CharacterFormat.Bold = true;
            table[0, 0].Width = nwidth * 13f;

            IWTable table1 = section.Body.AddTable();
            // The header has 11 columns: channel, ID, element name, then eight values in the same
            // order as the attributes read into each data row.
            table1.ResetCells(1, 11);
            paragraph = table1[0, 0].AddParagraph() as WParagraph;
            // The first header cell stays empty; in the data tables that column holds the channel
            // name.
            text = paragraph.AppendText("");
            table1.Rows[0].Cells[0].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            paragraph = table1[0, 1].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_ID);
            table1.Rows[0].Cells[1].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            table1[0, 1].Width = 2*nwidth - 5;
            paragraph = table1[0, 2].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_element_name);
            table1.Rows[0].Cells[2].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            table1[0, 2].Width = 2 * nwidth - 5;
            // Columns 3 to 10 each get one unit so the value columns line up with the data rows,
            // which set the same widths.
            for (int x = 3; x < 11; x++)
            {
                table1[0, x].Width = nwidth;
            }
            paragraph = table1[0, 3].AddParagraph() as WParagraph;
            // The label is written as two runs so that only the second run, which text points to
            // after the next line, is subscripted.
            text = paragraph.AppendText("MTTF");
            text = paragraph.AppendText("D");
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            table1.Rows[0].Cells[3].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            paragraph = table1[0, 4].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_mttf);
            table1.Rows[0].Cells[4].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            paragraph = table1[0, 5].AddParagraph() as WParagraph;
            text = paragraph.AppendText("B");
            text = paragraph.AppendText("10D");
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            table1.Rows[0].Cells[5].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            paragraph = table1[0, 6].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_b10);
            table1.Rows[0].Cells[6].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            paragraph = table1[0, 7].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_nop);
            table1.Rows[0].Cells[7].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            paragraph = table1[0, 8].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_dc);
            table1.Rows[0].Cells[8].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            paragraph = table1[0, 9].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_lifetime);
            table1.Rows[0].Cells[9].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            paragraph = table1[0, 10].AddParagraph() as WParagraph;
            text = paragraph.AppendText("T");
            text = paragraph.AppendText("10D");
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            table1.Rows[0].Cells[10].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);

            IWTable table2 = section.Body.AddTable();
            foreach (var element in ss.Channels)
            {
                // A channel without elements produces no table at all.
                if (element.Elements.Count > 0)
                {
                    // Every channel that has elements gets its own table, appended below the
                    // header table, with one row per element and the same 11 columns.
                    table2 = section.Body.AddTable();
                    table2.ResetCells(element.Elements.Count, 11);
                    int row_index = 0;
                    paragraph = table2[row_index, 0].AddParagraph() as WParagraph;
                    // The channel's display name goes only into column 0 of the first row. It is
                    // wrapped with the cell's current width and the Arial font.
                    text = paragraph.AppendText(wrapText1(element.DisplayName,table2[row_index,0].Width, "Arial"));
                    foreach (Element e in element.Elements)
                    {
                        // If the properties document or its root is null, the element is skipped
                        // and row_index does not advance. The table still has one row per element,
                        // so the unused rows stay blank at the bottom. For example, with three
                        // elements where the second has no data, rows 0 and 1 hold the first and
                        // third elements and row 2 is empty.
                        XmlDocument paleDoc = GetSSEPropertiesData(e, true, true);
                        if (paleDoc != null)
                        {
                            XmlElement boardRoot = paleDoc.DocumentElement;
                            if (boardRoot != null)
                            {
                                paragraph = table2[row_index, 1].AddParagraph() as WParagraph;
                                text = paragraph.AppendText(wrapText1(e.RunningID,table2[row_index,1].Width,"Arial"));
                                paragraph = table2[row_index, 2].AddParagraph() as WParagraph;
                                text = paragraph.AppendText(wrapText1(e.Name,table2[row_index,2].Width,"Arial"));
                                // Each row repeats the header widths (2 units − 5 for ID and name,
                                // 1 unit for each value) so the columns line up with the header
                                // table.
                                table2[row_index, 1].Width = 2 * nwidth - 5;
                                table2[row_index, 2].Width = 2 * nwidth - 5;
                                for (int x = 3; x < 11; x++)
                                {
                                    table2[row_index, x].Width = nwidth;
                                }
                                paragraph = table2[row_index, 3].AddParagraph() as WParagraph;
                                // These attribute lookups need MTTFd, MTTF, B10d, B10, Nop, DC,
                                // Lifetime and T10d on the root. A missing attribute makes the
                                // indexer return null, and reading InnerText then throws. The
                                // values are written as stored, with no formatting.
                                text = paragraph.AppendText(boardRoot.Attributes["MTTFd"].InnerText);
                                paragraph = table2[row_index, 4].AddParagraph() as WParagraph;
                                text = paragraph.AppendText(boardRoot.Attributes["MTTF"].InnerText);
                                paragraph = table2[row_index, 5].AddParagraph() as WParagraph;
                                text = paragraph.AppendText(boardRoot.Attributes["B10d"].InnerText);
                                paragraph = table2[row_index, 6].AddParagraph() as WParagraph;
                                text = paragraph.AppendText(boardRoot.Attributes["B10"].InnerText);
                                paragraph = table2[row_index, 7].AddParagraph() as WParagraph;
                                text = paragraph.AppendText(boardRoot.Attributes["Nop"].InnerText);
                                paragraph = table2[row_index, 8].AddParagraph() as WParagraph;
                                text = paragraph.AppendText(boardRoot.Attributes["DC"].InnerText);
                                paragraph = table2[row_index, 9].AddParagraph() as WParagraph;
                                text = paragraph.AppendText(boardRoot.Attributes["Lifetime"].InnerText);
                                paragraph = table2[row_index, 10].AddParagraph() as WParagraph;
                                text = paragraph.AppendText(boardRoot.Attributes["T10d"].InnerText);
                                // The counter moves only after a row is filled, so skipped
                                // elements leave no gaps between the filled rows.
                                ++row_index;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes an element's block: its name as a borderless heading, a shaded description
        /// banner, the description text and, for library elements, a three-row table of library,
        /// device name and use case. Library elements are also recorded in usedLibraries.
        /// </summary>
        private void element_librarydata(IWSection section, Element element)
        {
            ProjectController pjController = ProjectController.GetInstance;
            //heading 
            IWTable mytable = section.Body.AddTable();
            mytable.ResetCells(1, 1);
            IWParagraph paragraph = mytable[0, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(element.Name);
            // Removing the borders makes the one-cell table read as a plain heading line.
            mytable.TableFormat.Borders.BorderType = BorderStyle.None;
            text.CharacterFormat.Bold = true;

            //description
            IWTable mytable1 = section.Body.AddTable();
            mytable1.ResetCells(1, 2);
            // The label column takes one third of the usable width and the value column two
            // thirds. For example, 451 pt of usable width gives about 150.3 pt and 300.7 pt.
            var nwidth = (section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right))/3;
            paragraph = mytable1[0, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_descrip_element);
            text.CharacterFormat.Bold = true;
            mytable1.Rows[0].Cells[0].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            mytable1.Rows[0].Cells[1].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            var my_par = mytable1[0, 1].AddParagraph(); //add an empty paragraph to have more space.
            // The extra empty paragraph gets no spacing after it, so it adds height to the banner
            // without a trailing gap.
            my_par.ParagraphFormat.AfterSpacing = 0;
            // When finalReportType is 0, each banner cell is widened by 0.3 pt. For any other
            // value the cells keep exactly one and two thirds.
            if (finalReportType == 0)
            {
                mytable1[0, 0].Width = nwidth + (float)0.3;
                mytable1[0, 1].Width = nwidth * 2 + (float)0.3;
            }
            else
            {
                mytable1[0, 0].Width = nwidth;
                mytable1[0, 1].Width = nwidth * 2;
            }
            // Merging both cells turns the row into a single shaded banner that carries the bold
            // label from cell 0.
            mytable1.Rows[0].Cells[0].CellFormat.HorizontalMerge = CellMerge.Start;
            mytable1.Rows[0].Cells[1].CellFormat.HorizontalMerge = CellMerge.Continue;

            //Description
            IWTable mytable2 = section.Body.AddTable();
            mytable2.ResetCells(1,2);
            paragraph = mytable2[0, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_description);
            text.CharacterFormat.Bold = true;
            // The label cell is widened by 0.15 pt whatever the report type, while the value cell
            // keeps exactly two thirds.
            mytable2[0, 0].Width = nwidth + (float)0.15;
            paragraph = mytable2[0, 1].AddParagraph() as WParagraph;
            // A null description is replaced with an empty string, so the cell is still created,
            // just with no text.
            var str = element.Description == null ? String.Empty : element.Description;
            text = paragraph.AppendText(str);
            mytable2[0, 1].Width = nwidth * 2;

            // Only elements taken from a library get this table and are added to usedLibraries.
            if (element.FromLib)
            {
                IWTable mytable3 = section.Body.AddTable();
                // There are three rows: combined library information, device name with version,
                // and use case. Each row has a one-third label cell and a two-thirds value cell.
                mytable3.ResetCells(3, 2);
                for (int i = 0; i < 3; i++)
                {
                    mytable3[i, 0].Width = nwidth;
                    mytable3[i, 1].Width = nwidth * 2;
                }
                paragraph = mytable3[0, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_library_data);
                text.CharacterFormat.Bold = true;

                paragraph = mytable3[1, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_device_name);
                text.CharacterFormat.Bold = true;
                paragraph = mytable3[2, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_usecase);
                text.CharacterFormat.Bold = true;

                paragraph = mytable3[0, 1].AddParagraph() as WParagraph;
                string device_info = string.Empty;
                string splitter = "/";
                string libVersion = string.Empty, libDate = string.Empty, libDefinationVersion = string.Empty;
                // The string GetLibraryVersionFromName returns is appended straight after the
                // library name with no separator; only that return value is used here.
                // Manufacturer, category and group are each added after a "/" only when non-empty.
                // For example, name "Lib", return " R", manufacturer "M", empty category and group
                // "G" give "Lib R/M/G". If the library name is empty but the manufacturer is set,
                // the result starts with "/", e.g. "/M".
                if (!string.IsNullOrEmpty(element.DeviceLibraryName))
                {
                    device_info = element.DeviceLibraryName + LibraryManagerHelper.GetLibraryVersionFromName(element.DeviceLibrary,out libDate,out libVersion,out libDefinationVersion);
                }
                if (!string.IsNullOrEmpty(element.DeviceManufacturer))
                {
                    device_info = device_info + splitter + element.DeviceManufacturer;
                }
                if (!string.IsNullOrEmpty(element.DeviceCategory))
                {
                    device_info = device_info + splitter + element.DeviceCategory;
                }
                if (!string.IsNullOrEmpty(element.DeviceGroup))
                {
                    device_info = device_info + splitter + element.DeviceGroup;
                }
                text = paragraph.AppendText(wrapText1(device_info,mytable3[0,1].Width,"arial"));
                paragraph = mytable3[1, 1].AddParagraph() as WParagraph;
                // appendVersionToName supplies the device name text, which is wrapped to the value
                // cell's width.
                text = paragraph.AppendText(wrapText1(appendVersionToName(element),mytable3[1,1].Width,"Arial"));
                paragraph = mytable3[2, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText(wrapText1(element.UsecaseName,mytable3[2,1].Width,"Arial"));
                // The library is added only when no existing entry equals it, so each library
                // appears once in usedLibraries however many elements use it.
                if (usedLibraries.FirstOrDefault(x=>x.Equals(element.DeviceLibrary)) == null)
                {
                    usedLibraries.Add(element.DeviceLibrary);
                }
            }
        }

        /// <summary>
        /// Add the overall element information such as DC MTTF for building a report on ISO/EN 13849.
        /// </summary>
        private void overall_element_iso(IWSection section, Element element)
        {
            ProjectController pjController = ProjectController.GetInstance;
            IWParagraph paragraph;
            IWTable table1 = section.Body.AddTable();
            var nwidthorg = (section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right))/3;
            // The second flag here is false, whereas the composition table passes true. If the
            // document or its root is null, the method returns and writes no property rows or
            // fault exclusion table.
            XmlDocument paleDoc = GetSSEPropertiesData(element, true, false);
            if (paleDoc == null)
            {
                return;
            }
            XmlElement boardRoot = paleDoc.DocumentElement;
            if (boardRoot == null)
            {
                return;
            }
            // The 2×2 table has a merged, empty spacer row 0 and a merged, shaded row 1 that holds
            // the bold overall element label.
            table1.ResetCells(2,2);
            paragraph = table1[1, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_overall_element);
            text.CharacterFormat.Bold = true;

            // This uses the same rule as the description banner: for report type 0, every cell is
            // 0.3 pt wider than its one-third or two-thirds share.
            if (finalReportType == 0)
            {
                table1[0, 0].Width = nwidthorg + (float)0.3;
                table1[1, 0].Width = nwidthorg + (float)0.3;
                table1[0, 1].Width = nwidthorg * 2 + (float)0.3;
                table1[1, 1].Width = nwidthorg * 2 + (float)0.3;
            }
            else
            {
                table1[0, 0].Width = nwidthorg;
                table1[1, 0].Width = nwidthorg;
                table1[0, 1].Width = nwidthorg * 2;
                table1[1, 1].Width = nwidthorg * 2;
            }

            table1.Rows[1].Cells[0].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            table1.Rows[1].Cells[1].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            table1.Rows[1].Cells[0].CellFormat.HorizontalMerge = CellMerge.Start;
            table1.Rows[1].Cells[1].CellFormat.HorizontalMerge = CellMerge.Continue;

            table1.Rows[0].Cells[0].CellFormat.HorizontalMerge = CellMerge.Start;
            table1.Rows[0].Cells[1].CellFormat.HorizontalMerge = CellMerge.Continue;
            // Each of these empty paragraphs has its after-spacing set to 0, so the rows get
            // height without extra space below them.
            var my_par = table1[0, 1].AddParagraph(); //add an empty paragraph to have more space.
            my_par.ParagraphFormat.AfterSpacing = 0;
            my_par = table1[1, 1].AddParagraph(); //add an empty paragraph to have more space.
            my_par.ParagraphFormat.AfterSpacing = 0;
            my_par = table1[0, 0].AddParagraph(); //add an empty paragraph to have more space.
            my_par.ParagraphFormat.AfterSpacing = 0;

            IWTable table2 = section.Body.AddTable();
            // There are 14 label/value rows in a fixed order: type, MTTFd, MTTF, B10d, B10, RDF,
            // lifetime, DC, DC measurement, operating days, hours per day, time between
            // operations, number of operations and T10d. Adding a row means changing the row count
            // and both loop bounds.
            table2.ResetCells(14, 2);
            for (int i = 0; i < 14; i++)
            {
                table2[i, 0].Width = nwidthorg;
                table2[i, 1].Width = nwidthorg * 2;
            }

            paragraph = table2[0, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_type);
            text.CharacterFormat.Bold = true;
            paragraph = table2[0, 1].AddParagraph() as WParagraph;
            // The numeric element mode is turned into its display text. Mode 2 also decides how
            // rows 9 to 12 below are filled.
            text = paragraph.AppendText(SCTcommon.ConvertSEModeToString(element.Mode));
            paragraph = table2[1, 0].AddParagraph() as WParagraph;
            // Bold is set on each run separately, because each AppendText call returns a new run
            // and text then refers only to that run.
            text = paragraph.AppendText("MTTF");
            text.CharacterFormat.Bold = true;
            text = paragraph.AppendText("D");
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            text.CharacterFormat.Bold = true;
            paragraph = table2[1, 1].AddParagraph() as WParagraph;
            // Like the composition table, these reads need MTTFd, MTTF, B10d, B10, RDF, Lifetime,
            // DC and T10d on the root, or InnerText is read from null and throws.
            text = paragraph.AppendText(boardRoot.Attributes["MTTFd"].InnerText);
            paragraph = table2[2, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_step3_properties_MTTF);
            text.CharacterFormat.Bold = true;
            paragraph = table2[2, 1].AddParagraph() as WParagraph;
            text = paragraph.AppendText(boardRoot.Attributes["MTTF"].InnerText);
            paragraph = table2[3, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText("B");
            text.CharacterFormat.Bold = true;
            text = paragraph.AppendText("10D");
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            text.CharacterFormat.Bold = true;
            paragraph = table2[3, 1].AddParagraph() as WParagraph;
            text = paragraph.AppendText(boardRoot.Attributes["B10d"].InnerText);
            paragraph = table2[4, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_b10);
            text.CharacterFormat.Bold = true;
            paragraph = table2[4, 1].AddParagraph() as WParagraph;
            text = paragraph.AppendText(boardRoot.Attributes["B10"].InnerText);
            paragraph = table2[5, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_rdf);
            text.CharacterFormat.Bold = true;
            paragraph = table2[5, 1].AddParagraph() as WParagraph;
            text = paragraph.AppendText(boardRoot.Attributes["RDF"].InnerText);
            paragraph = table2[6, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_lifetime);
            text.CharacterFormat.Bold = true;
            paragraph = table2[6, 1].AddParagraph() as WParagraph;
            text = paragraph.AppendText(boardRoot.Attributes["Lifetime"].InnerText);
            paragraph = table2[7, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_dc);
            text.CharacterFormat.Bold = true;
            paragraph = table2[7, 1].AddParagraph() as WParagraph;
            text = paragraph.AppendText(boardRoot.Attributes["DC"].InnerText);
            paragraph = table2[8, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_dc_measurement);
            text.CharacterFormat.Bold = true;
            paragraph = table2[8, 1].AddParagraph() as WParagraph;
            // A null or empty DC description shows the localized default string instead of a blank
            // cell.
            if (string.IsNullOrEmpty(element.DCDescription))
            {
                text = paragraph.AppendText(Localization.default_string);
            }
            else
            {
                text =paragraph.AppendText(element.DCDescription);
            }
            paragraph = table2[9, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_step3_sse_properties_operating_tooltip);
            text.CharacterFormat.Bold = true;
            paragraph = table2[9, 1].AddParagraph() as WParagraph;
            
            // Operating days come from the element only when Mode is 2 and ManualNop is false. A
            // negative value prints "-", so Days = -1 shows "-" and Days = 5 shows "5". Any other
            // mode, or manual Nop entry, shows the default string. The next two rows follow the
            // same rule.
            if (element.Mode == 2)
            {
                if (!element.ManualNop)
                {
                    var txt = string.Empty;
                    if (element.Days < 0)
                    {
                        txt = "-";
                    }
                    else
                    {
                        txt = element.Days.ToString();
                    }
                    text = paragraph.AppendText(txt);
                }
                else
                {
                    text = paragraph.AppendText(Localization.default_string);
                }
            }
            else
            {
                text = paragraph.AppendText(Localization.default_string);
            }
            paragraph = table2[10, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_operating_per_day);
            text.CharacterFormat.Bold = true;
            paragraph = table2[10, 1].AddParagraph() as WParagraph;
            if (element.Mode == 2)
            {
                if (!element.ManualNop)
                {
                    var txt = string.Empty;
                    // Hours per day use the same mode, ManualNop and negative-value rules as the
                    // days row.
                    if (element.Hours < 0)
                    {
                        txt = "-";
                    }
                    else
                    {
                        txt = element.Hours.ToString();
                    }
                    text = paragraph.AppendText(txt);
                }
                else
                {
                    text = paragraph.AppendText(Localization.default_string);
                }
            }
            else
            {
                text = paragraph.AppendText(Localization.default_string);
            }
            paragraph = table2[11, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_Time_between_operation);
            text.CharacterFormat.Bold = true;
            paragraph = table2[11, 1].AddParagraph() as WParagraph;
            if (element.Mode == 2)
            {
                if (!element.ManualNop)
                {
                    var txt = string.Empty;
                    if (element.Year < 0)
                    {
                        txt = "-";
                    }
                    else
                    {
                        txt = element.Year.ToString();
                    }
                    // The interval unit is always appended after the value. For example, Year = 3
                    // gives "3 " followed by the unit text from convertTimeUnitToString, and a
                    // negative Year gives "- " followed by the unit.
                    text = paragraph.AppendText(txt + " " + convertTimeUnitToString(element.IntervalUnit));
                }
                else
                {
                    text = paragraph.AppendText(Localization.default_string);
                }
            }
            else
            {
                text = paragraph.AppendText(Localization.default_string);
            }
            paragraph = table2[12, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_step3_properties_Nop);
            text.CharacterFormat.Bold = true;
            paragraph = table2[12, 1].AddParagraph() as WParagraph;
            // Unlike the three rows above, the Nop row checks only Mode 2 and not ManualNop. A
            // non-empty NOPstr is converted to operations per year with OperationsUnit and
            // suffixed with " o/" and the localized year unit. An empty NOPstr shows the default
            // string.
            if (element.Mode == 2)
            {
                string nopT = string.Empty;
                nopT = !string.IsNullOrEmpty(element.NOPstr) ? SCTcommon.GetNOPInYrs(element.NOPstr,element.OperationsUnit) + " o/" + Localization.Timeunit_year : Localization.default_string;
                text = paragraph.AppendText(nopT);
            }
            else
            {
                text = paragraph.AppendText(Localization.default_string);
            }
            paragraph = table2[13, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText("T");
            text.CharacterFormat.Bold = true;
            text = paragraph.AppendText("10D");
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            text.CharacterFormat.Bold = true;
            paragraph = table2[13, 1].AddParagraph() as WParagraph;
            text =paragraph.AppendText(boardRoot.Attributes["T10d"].InnerText);

            // The fault exclusion row is a separate one-row table placed after the property table,
            // added only when FaultExclusion is set. Its description is appended exactly as
            // stored.
            if (element.FaultExclusion)
            {
                IWTable table3 = section.Body.AddTable();
                table3.ResetCells(1,2);
                paragraph = table3[0, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_fault_exclusion);
                text.CharacterFormat.Bold = true;
                table3[0, 0].Width = nwidthorg;
                paragraph = table3[0, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText(element.FaultExclusionDescription);
                table3[0, 1].Width = nwidthorg * 2;
            }
        }
    }
}
