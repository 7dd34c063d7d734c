/*
 * Writes report tables into a Syncfusion DocIO section: a composition table that lists each
 * channel's elements of a subsystem with their reliability values, a two-column property sheet for
 * one element, and a numbered summary of warnings. Element values are read as attributes of the
 * XML document that GetSSEPropertiesData returns, and column headers come from the Report resource
 * strings. Each method appends its tables to the section in the order it runs, so the order of
 * calls sets the layout of the final document. The shared text field holds the last run appended,
 * and bold or subscript formatting is applied through it. The warning summary walks zones, safety
 * functions, subsystems and elements, and one running number is passed through every
 * addComponentWarning call.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml.Serialization;
using EVRIVIK.Controller;
using EVRIVIK.Model;
using EVRIVIK.Utilities;
using Syncfusion.DocIO.DLS;
using FSDTUtils = EVRIVIK.Utilities.SCTcommon;
using System.Drawing;
using EVRIVIK.LibraryManager;

namespace EVRIVIK.Project.ViewModel
{
    public partial class Step4ViewModel : ViewModelBase
    {
        #region "Generate reports"

        /// <summary>
        /// Emits a bold title row and then a shaded 12-column header row. After that comes one
        /// table per channel that has elements, with one row per element whose properties document
        /// loads. Column 0 carries only the channel name, in the first row of that channel's table.
        /// Columns 1 and 2 hold the running ID and name, and columns 3 to 11 hold the values read
        /// from the document's root attributes.
        /// </summary>
        private void subsystem_internal_composition_iec(IWSection section, Subsystem ss)
        {
            IWParagraph paragraph = section.AddParagraph();
            var controller = ProjectController.GetInstance;

            IWTable pTable;
            pTable = section.Body.AddTable();
            // The usable text width (page width minus left and right margins) is split into 14
            // units. For example, 490 points of text width gives units of 35, so the ID and name
            // columns get 66 points each and each value column gets 35.
            float pTableColumnWidth = (section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right)) / 14;

            // The title is a one-cell table spanning all 14 units, so it lines up with the page's
            // text width.
            pTable.ResetCells(1, 1);
            paragraph = ((WTextBody)pTable[0, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_subsys_composition);
            text.CharacterFormat.Bold = true;
            pTable[0, 0].Width = pTableColumnWidth * 14;
            // The title cell is made slightly wider than the text width, by 1 point for
            // finalReportType 0 and by 1.5 points otherwise.
            if (finalReportType == 0)
            {
                pTable[0, 0].Width += 1;
            }
            else
            {
                pTable[0, 0].Width += 1.5f;
            }
            IWTable table3;
            table3 = section.Body.AddTable();
            // The header table has the same 12-column layout as the per-channel tables below it.
            // Its first column is left blank to match the column where the channel name sits.
            table3.ResetCells(1, 12);
            paragraph = ((WTextBody)table3[0, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText("");
            paragraph = ((WTextBody)table3[0, 1]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_ID);
            // Header cells are shaded light grey (RGB 192,192,192); data cells keep the default
            // background.
            table3.Rows[0].Cells[1].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            table3[0, 1].Width = pTableColumnWidth * 2 - 4;
            paragraph = ((WTextBody)table3[0, 2]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_element_name);
            table3.Rows[0].Cells[2].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            table3[0, 2].Width = pTableColumnWidth * 2 - 4;

            // Width is set only for columns 1 to 11; column 0 keeps whatever width ResetCells gave
            // it.
            for (int i = 3; i < 12; i++)
            {
                table3[0, i].Width = pTableColumnWidth;
            }
            paragraph = ((WTextBody)table3[0, 3]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_λd);
            table3.Rows[0].Cells[3].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            paragraph = ((WTextBody)table3[0, 4]).AddParagraph() as WParagraph;
            text = paragraph.AppendText("λ");
            table3.Rows[0].Cells[4].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            // The B10D heading is built from two runs so that only "10D" is subscript. Setting
            // SubSuperScript on text after the second AppendText changes just that run.
            paragraph = ((WTextBody)table3[0, 5]).AddParagraph() as WParagraph;
            text = paragraph.AppendText("B");
            text = paragraph.AppendText("10D");
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            table3.Rows[0].Cells[5].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            paragraph = ((WTextBody)table3[0, 6]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_b10);
            table3.Rows[0].Cells[6].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            paragraph = ((WTextBody)table3[0, 7]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_nop);
            table3.Rows[0].Cells[7].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            paragraph = ((WTextBody)table3[0, 8]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_sff);
            table3.Rows[0].Cells[8].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            paragraph = ((WTextBody)table3[0, 9]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_dc);
            table3.Rows[0].Cells[9].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            paragraph = ((WTextBody)table3[0, 10]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_lifetime);
            table3.Rows[0].Cells[10].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            paragraph = ((WTextBody)table3[0, 11]).AddParagraph() as WParagraph;
            text = paragraph.AppendText("T");
            text = paragraph.AppendText("10D");
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            table3.Rows[0].Cells[11].CellFormat.BackColor = Color.FromArgb(192, 192, 192);

            // r is the next free row in the current channel table. It is reset for each channel
            // and advances only when an element's document and root element are both present.
            int r = 0;
            foreach (Channel oChannel in ss.Channels)
            {
                // Channels without elements produce no table at all, which keeps ResetCells from
                // being called with zero rows.
                if (oChannel.Elements.Count > 0)
                {
                    IWTable table4;
                    table4 = section.AddTable();
                    // The table is sized by the full element count. If some elements are skipped
                    // because their document or root is null, the rows left over at the bottom
                    // stay empty.
                    table4.ResetCells(oChannel.Elements.Count, 12);
                    paragraph = ((WTextBody)table4[0, 0]).AddParagraph() as WParagraph;
                    text = paragraph.AppendText(oChannel.DisplayName);
                    r = 0;
                    foreach (Element oSubsystemElement in oChannel.Elements)
                    {
                        // The two flag arguments differ from the call in overall_elements_iec
                        // (false, true here and false, false there). The result is used only as an
                        // XML document whose root attributes hold the display values.
                        var doc = GetSSEPropertiesData(oSubsystemElement, false, true);
                        if (doc != null)
                        {
                            // DocumentElement is null when the document has no root element, so
                            // both checks are needed before reading attributes.
                            var root = doc.DocumentElement;
                            if (root != null)
                            {
                                paragraph = ((WTextBody)table4[r, 1]).AddParagraph() as WParagraph;
                                text = paragraph.AppendText(wrapText1(oSubsystemElement.RunningID, table4[r, 1].Width, "Arial"));
                                paragraph = ((WTextBody)table4[r, 2]).AddParagraph() as WParagraph;
                                text = paragraph.AppendText(wrapText1(oSubsystemElement.Name, table4[r, 2].Width, "Arial"));
                                // Width is assigned per row because each row of a DocIO table
                                // carries its own cell widths; the values match the header row so
                                // the columns line up.
                                table4[r, 1].Width = pTableColumnWidth * 2 - 4;
                                table4[r, 2].Width = pTableColumnWidth * 2 - 4;
                                for (int i = 3; i < 12; i++)
                                {
                                    table4[r, i].Width = pTableColumnWidth;
                                }
                                paragraph = ((WTextBody)table4[r, 3]).AddParagraph() as WParagraph;
                                // Each value is copied as text, with no reformatting. The root
                                // must carry every attribute read here, because
                                // XmlAttributeCollection's string indexer returns null for a
                                // missing name and InnerText would then throw.
                                text = paragraph.AppendText(root.Attributes["Lambda_d"].InnerText);
                                paragraph = ((WTextBody)table4[r, 4]).AddParagraph() as WParagraph;
                                text = paragraph.AppendText(root.Attributes["Lambda"].InnerText);
                                paragraph = ((WTextBody)table4[r, 5]).AddParagraph() as WParagraph;
                                text = paragraph.AppendText(root.Attributes["B10d"].InnerText);
                                paragraph = ((WTextBody)table4[r, 6]).AddParagraph() as WParagraph;
                                text = paragraph.AppendText(root.Attributes["B10"].InnerText);
                                paragraph = ((WTextBody)table4[r, 7]).AddParagraph() as WParagraph;
                                text = paragraph.AppendText(root.Attributes["Nop"].InnerText);
                                paragraph = ((WTextBody)table4[r, 8]).AddParagraph() as WParagraph;
                                text = paragraph.AppendText(root.Attributes["SFF"].InnerText);
                                paragraph = ((WTextBody)table4[r, 9]).AddParagraph() as WParagraph;
                                text = paragraph.AppendText(root.Attributes["DC"].InnerText);
                                paragraph = ((WTextBody)table4[r, 10]).AddParagraph() as WParagraph;
                                text = paragraph.AppendText(root.Attributes["Lifetime"].InnerText);
                                paragraph = ((WTextBody)table4[r, 11]).AddParagraph() as WParagraph;
                                text = paragraph.AppendText(root.Attributes["T10d"].InnerText);
                                r++;

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renders the property sheet of one element: a shaded, merged heading table followed by a
        /// 15-row label/value table, plus a fault-exclusion row when the element has one. The
        /// method returns early, writing nothing but the empty table already added, when the
        /// element's properties document or its root element is missing.
        /// </summary>
        private void overall_elements_iec(IWSection section, Element element)
        {
            var controller = ProjectController.GetInstance;
            IWParagraph paragraph;
            IWTable table1;
            IWTable table2;
           
            // Splits the text width into thirds; labels take one third and values take two. For
            // example, 480 points gives 160 for labels and 320 for values.
            float tablewidth = (section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right)) / 3;
            table1 = section.Body.AddTable();
            var doc = GetSSEPropertiesData(element, false, false);
            if (doc == null)
            {
                return;
            }
            var root = doc.DocumentElement;
            if (root == null)
            {
                return;
            }

            // Row 1 of this 2x2 table holds the bold heading and row 0 acts as a spacer; both rows
            // are merged across their two cells further down.
            table1.ResetCells(2, 2);
            paragraph = ((WTextBody)table1[1, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_overall_element);
            text.CharacterFormat.Bold = true;
            // For finalReportType 0 each cell is widened by 0.3 points; other report types use the
            // exact thirds.
            if (finalReportType == 0)
            {
                table1[0, 0].Width = tablewidth + 0.3f;
                table1[1, 0].Width = tablewidth + 0.3f;
                table1[0, 1].Width = tablewidth * 2 + 0.3f;
                table1[1, 1].Width = tablewidth * 2 + 0.3f;
            }
            else
            {
                table1[0, 0].Width = tablewidth;
                table1[1, 0].Width = tablewidth;
                table1[0, 1].Width = tablewidth * 2;
                table1[1, 1].Width = tablewidth * 2;
            }
                
            table1.Rows[1].Cells[0].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            table1.Rows[1].Cells[1].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            // HorizontalMerge Start on the first cell and Continue on the second joins each row
            // into one cell spanning the full width.
            table1.Rows[1].Cells[0].CellFormat.HorizontalMerge = CellMerge.Start;
            table1.Rows[1].Cells[1].CellFormat.HorizontalMerge = CellMerge.Continue;
            table1.Rows[0].Cells[0].CellFormat.HorizontalMerge = CellMerge.Start;
            table1.Rows[0].Cells[1].CellFormat.HorizontalMerge = CellMerge.Continue;
            ((WTextBody)table1[0, 1]).AddParagraph().ParagraphFormat.AfterSpacing = 0f;
            ((WTextBody)table1[1, 1]).AddParagraph().ParagraphFormat.AfterSpacing = 0f;
            ((WTextBody)table1[0, 0]).AddParagraph().ParagraphFormat.AfterSpacing = 0f;
            table2 = section.Body.AddTable();
            // Fifteen fixed rows in this order: type, λd, λ, B10D, B10, RDF, lifetime, DC, DC
            // measurement, SFF, days, hours per day, time between operations, NOP and T10D. Adding
            // a row means changing this count and the loop bound below.
            table2.ResetCells(15, 2);

            for (int i = 0; i < 15; i++)
            {
                table2[i, 0].Width = tablewidth;
                table2[i, 1].Width = tablewidth * 2;
            }

            paragraph = ((WTextBody)table2[0, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_type);
            text.CharacterFormat.Bold = true;

            paragraph = ((WTextBody)table2[0, 1]).AddParagraph() as WParagraph;
            // The element's mode is turned into display text by ConvertSEModeToString; the same
            // Mode value decides below whether the operating rows get real values.
            text = paragraph.AppendText(SCTcommon.ConvertSEModeToString(element.Mode));

            paragraph = ((WTextBody)table2[1, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_λd);
            text.CharacterFormat.Bold = true;

            paragraph = ((WTextBody)table2[1, 1]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(root.Attributes["Lambda_d"].InnerText);

            paragraph = ((WTextBody)table2[2, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText("λ");
            text.CharacterFormat.Bold = true;

            paragraph = ((WTextBody)table2[2, 1]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(root.Attributes["Lambda"].InnerText);

            paragraph = ((WTextBody)table2[3, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText("B");
            text.CharacterFormat.Bold = true;
            // Both runs are made bold, but only the second, "10D", is subscript.
            text = paragraph.AppendText("10D");
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            text.CharacterFormat.Bold = true;

            paragraph = ((WTextBody)table2[3, 1]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(root.Attributes["B10d"].InnerText);

            paragraph = ((WTextBody)table2[4, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_b10);
            text.CharacterFormat.Bold = true;

            paragraph = ((WTextBody)table2[4, 1]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(root.Attributes["B10"].InnerText);

            paragraph = ((WTextBody)table2[5, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_rdf);
            text.CharacterFormat.Bold = true;

            paragraph = ((WTextBody)table2[5, 1]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(root.Attributes["RDF"].InnerText);

            paragraph = ((WTextBody)table2[6, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_lifetime);
            text.CharacterFormat.Bold = true;

            paragraph = ((WTextBody)table2[6, 1]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(root.Attributes["Lifetime"].InnerText);

            paragraph = ((WTextBody)table2[7, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_dc);
            text.CharacterFormat.Bold = true;

            paragraph = ((WTextBody)table2[7, 1]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(root.Attributes["DC"].InnerText);

            paragraph = ((WTextBody)table2[8, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_dc_measurement);
            text.CharacterFormat.Bold = true;

            paragraph = ((WTextBody)table2[8, 1]).AddParagraph() as WParagraph;
            // A missing DC measurement description (null or empty) is shown as the localized
            // default string, so the cell is never blank.
            if (string.IsNullOrEmpty(element.DCDescription))
            {
                text = paragraph.AppendText(Localization.default_string);
            }
            else
            {
                text = paragraph.AppendText(element.DCDescription);
            }


            paragraph = ((WTextBody)table2[9, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_sff);
            text.CharacterFormat.Bold = true;

            paragraph = ((WTextBody)table2[9, 1]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(root.Attributes["SFF"].InnerText);
            paragraph = ((WTextBody)table2[10, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_step3_sse_properties_operating_tooltip);
            text.CharacterFormat.Bold = true;

            paragraph = ((WTextBody)table2[10, 1]).AddParagraph() as WParagraph;
            // Rows 10 to 13 show operating data only when Mode is 2. For rows 10 to 12 the value
            // is also shown only when NOP is not entered manually; every other case prints the
            // default string.
            if (element.Mode == 2)
            {
                if (!element.ManualNop)
                {
                    string hptxt = string.Empty;
                    // A negative day count is shown as "-". For example, Days = -1 prints "-" and
                    // Days = 5 prints "5".
                    if (element.Days < 0)
                    {
                        hptxt = "-";
                    }
                    else
                    {
                        hptxt = element.Days.ToString();
                    }
                    text = paragraph.AppendText(hptxt);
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


            paragraph = ((WTextBody)table2[11, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_operating_per_day);
            text.CharacterFormat.Bold = true;

            paragraph = ((WTextBody)table2[11, 1]).AddParagraph() as WParagraph;
            if (element.Mode == 2)
            {
                if (!element.ManualNop)
                {
                    string txt = string.Empty;
                    // Same rule as the days row: a negative Hours value is shown as "-".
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

            paragraph = ((WTextBody)table2[12, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_Time_between_operation);
            text.CharacterFormat.Bold = true;

            paragraph = ((WTextBody)table2[12, 1]).AddParagraph() as WParagraph;
            if (element.Mode == 2)
            {
                if (!element.ManualNop)
                {
                    string val = string.Empty;
                    if (element.Year < 0)
                    {
                        val = "-";
                    }
                    else
                    {
                        val = element.Year.ToString();
                    }
                    // The year value, or "-" when it is negative, is followed by a space and the
                    // interval unit. For example, Year 2 with a unit that converts to "years"
                    // prints "2 years".
                    text = paragraph.AppendText(val + " " + convertTimeUnitToString(element.IntervalUnit));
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

            paragraph = ((WTextBody)table2[13, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_step3_properties_Nop);
            text.CharacterFormat.Bold = true;

            paragraph = ((WTextBody)table2[13, 1]).AddParagraph() as WParagraph;
            // Unlike rows 10 to 12, the NOP row ignores ManualNop; in mode 2 it only needs a
            // non-empty NOPstr.
            if (element.Mode == 2)
            {
                string temptext = string.Empty;
                if (!string.IsNullOrEmpty(element.NOPstr))
                {
                    // GetNOPInYrs converts NOPstr using the element's operations unit, and the
                    // result is suffixed with " o/" plus the localized year unit to read as
                    // operations per year.
                    temptext = SCTcommon.GetNOPInYrs(element.NOPstr, element.OperationsUnit) + " o/" + Localization.Timeunit_year;
                }
                else
                {
                    temptext = Localization.default_string;
                }

                text = paragraph.AppendText(temptext);
            }
            else
            {
                text = paragraph.AppendText(Localization.default_string);
            }

            paragraph = ((WTextBody)table2[14, 0]).AddParagraph() as WParagraph;
            text = paragraph.AppendText("T");
            text.CharacterFormat.Bold = true;
            text = paragraph.AppendText("10D");
            text.CharacterFormat.Bold = true;
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            paragraph = ((WTextBody)table2[14, 1]).AddParagraph() as WParagraph;
            text = paragraph.AppendText(root.Attributes["T10d"].InnerText);

            // The fault-exclusion row is a separate one-row table, reusing the table2 variable,
            // with the same one-third/two-thirds split so it lines up with the sheet above.
            if (element.FaultExclusion)
            {
                table2 = section.Body.AddTable();
                table2.ResetCells(1, 2);
                paragraph = ((WTextBody)table2[0, 0]).AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_fault_exclusion);
                text.CharacterFormat.Bold = true;
                table2[0, 0].Width = tablewidth;
                paragraph = ((WTextBody)table2[0, 1]).AddParagraph() as WParagraph;
                text = paragraph.AppendText(element.FaultExclusionDescription);
                table2[0, 1].Width = tablewidth * 2;
            }
        }

        #region "Step 4 New"

        /// <summary>
        /// Builds the numbered Heading1 "summary of warnings" chapter and a three-column header of
        /// number, criticality and message. It then emits one results table per source. A general
        /// info message always comes first, followed by each zone's safety-function, subsystem and
        /// element results in collection order.
        /// </summary>
        private void summary_of_warning(IWSection section)
        {
            ProjectController controller = ProjectController.GetInstance;

            IWTable pTable;
            IWParagraph pParagraph;
            pTable = section.Body.AddTable();
            pTable.ResetCells(1, 1);
            // The chapter counters are updated before the heading text is built: heading1Count
            // goes up by one and heading2Count returns to zero, and getNumberFormat(1) is called
            // afterwards for the prefix.
            this.heading1Count += 1;
            this.heading2Count = 0;
            // The heading sits in a borderless one-cell table, so only the Heading1 style shows.
            pTable.TableFormat.Borders.BorderType = BorderStyle.None;
            pParagraph = ((WTextBody)pTable[0, 0]).AddParagraph() as WParagraph;
            text = pParagraph.AppendText(getNumberFormat(1) + Report.Rep_summary_warning);
            pParagraph.ApplyStyle("Heading1");            

            IWParagraph progmeter_paragraph;
            // Divides the text width into 10 units: number and criticality get one unit each and
            // the message gets eight, so the three columns fill the full width.
            float pTableColumnWidth = (section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right)) / 10;

            IWTable prog_table;
            prog_table = section.Body.AddTable();
            prog_table.ResetCells(1, 3);
            progmeter_paragraph = ((WTextBody)prog_table[0, 0]).AddParagraph() as WParagraph;
            text = progmeter_paragraph.AppendText(Report.Rep_no);
            prog_table.Rows[0].Cells[0].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            prog_table.Rows[0].Cells[0].Width = pTableColumnWidth;
            progmeter_paragraph = ((WTextBody)prog_table[0, 1]).AddParagraph() as WParagraph;
            text = progmeter_paragraph.AppendText(Report.Rep_criticality);
            prog_table.Rows[0].Cells[1].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            prog_table.Rows[0].Cells[1].Width = pTableColumnWidth;
            progmeter_paragraph = ((WTextBody)prog_table[0, 2]).AddParagraph() as WParagraph;
            text = progmeter_paragraph.AppendText(Report.Rep_message);
            prog_table.Rows[0].Cells[2].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            prog_table.Rows[0].Cells[2].Width = pTableColumnWidth * 8;
            
            // Running row number shared by every warning table. It starts at 1 and is passed by
            // ref, so numbering continues across calls. For example, the general message is 1, and
            // a safety function with two results then adds rows 2 and 3.
            int count = 1;


            // A one-item Info result carrying Gen_Msg is built here so that the general message
            // goes through the same table layout as real results.
            Collection<Result> temp = new Collection<Result>();
            Result res = new Result();
            res.Message = Localization.Gen_Msg;
            res.Status = ResultStatus.Info;
            temp.Add(res);
            addComponentWarning(section, temp, ref count, pTableColumnWidth);

            foreach (Zone pZone in controller.CurrentProject.Zones)
            {
                // The zone name row appears only when the project uses zones. Safety functions are
                // walked for every zone either way.
                if (controller.CurrentProject.IsUseZone)
                {
                    pTable = section.Body.AddTable();
                    pTable.ResetCells(1, 1);
                    pParagraph = ((WTextBody)pTable[0, 0]).AddParagraph() as WParagraph;
                    text = pParagraph.AppendText(wrapText1(pZone.Name, pTable[0, 0].Width, "Arial"));
                }

                foreach (SafetyFunction pSafetyfunction in pZone.SafetyFunctions)
                {
                    // Each addComponentWarning call is guarded by a non-empty check because it
                    // sizes its table from the result count.
                    if (pSafetyfunction.Results.Count > 0)
                    {
                        addComponentWarning(section, pSafetyfunction.Results, ref count, pTableColumnWidth);
                    }

                    foreach (Subsystem pSubsystem in pSafetyfunction.Subsystems)
                    {
                        if (pSubsystem.Results.Count > 0)
                        {
                            addComponentWarning(section, pSubsystem.Results, ref count, pTableColumnWidth);
                        }

                        if (pSubsystem.Channels.Count > 0)
                        {                           
                            foreach (Channel pChannel in pSubsystem.Channels)
                            {
                                // Element results are added channel by channel in each channel's
                                // element order, after the results of their subsystem.
                                foreach (Element pElement in pChannel.Elements)
                                {
                                    if (pElement.Results.Count > 0)
                                    {
                                        addComponentWarning(section, pElement.Results, ref count, pTableColumnWidth);
                                    }
                                }

                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends one table with one row per result: the running number, the status text from
        /// GetStatusTextForReport, and the message. The count is advanced once per row, so the
        /// caller's next table continues the numbering. Callers pass only non-empty collections.
        /// </summary>
        private void addComponentWarning(IWSection section, Collection<Result> results, ref int count, float columnwidth)
        {
            IWTable prog_table = section.Body.AddTable();
            prog_table.ResetCells(results.Count, 3);
            int i = 0;
            foreach (Result obj in results)
            {
                IWParagraph progmeter_paragraph = ((WTextBody)prog_table[i, 0]).AddParagraph() as WParagraph;
                // Invariant culture keeps the row number free of culture-specific formatting.
                text = progmeter_paragraph.AppendText(count.ToString(CultureInfo.InvariantCulture));
                prog_table.Rows[i].Cells[0].Width = columnwidth;
                progmeter_paragraph = ((WTextBody)prog_table[i, 1]).AddParagraph() as WParagraph;
                string txt = FSDTUtils.GetStatusTextForReport(obj.Status);
                text = progmeter_paragraph.AppendText(txt);                               
                prog_table.Rows[i].Cells[1].Width = columnwidth;
                progmeter_paragraph = ((WTextBody)prog_table[i, 2]).AddParagraph() as WParagraph;

                // Messages flagged as having subscript placeholders are rebuilt token by token so
                // that symbols can be typeset. All other messages are appended as plain text.
                if (FSDTUtils.IsMessageHavingSubscriptPlaceholder(obj))
                {
                    var tokens = FSDTUtils.GetAllResultStringTokens(obj);
                    // When no tokens come back, the message cell is left empty for this row.
                    if (tokens != null)
                    {
                        foreach (string token in tokens)
                        {
                            switch (token)
                            {
                                // Both spellings map to "MTTF" with a subscript "D", matching how
                                // the report headers typeset such symbols.
                                case "MTTFd":
                                case "MTTFD":
                                    text = progmeter_paragraph.AppendText("MTTF");
                                    text = progmeter_paragraph.AppendText("D");
                                    text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
                                    break;
                                // Both spellings become "T" followed by a subscript "10D", in the
                                // same form as the T10D column heading.
                                case "T10d":
                                case "T10D":
                                    text = progmeter_paragraph.AppendText("T");
                                    text = progmeter_paragraph.AppendText("10D");
                                    text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
                                    break;
                                // Any other token is appended verbatim as its own run with default
                                // formatting.
                                default:
                                    text = progmeter_paragraph.AppendText(token);
                                    break;
                            }
                        }
                    }
                    
                }
                else
                {
                    text = progmeter_paragraph.AppendText(obj.Message);
                }
                
                // The message column is eight units wide, matching the header row built in
                // summary_of_warning.
                prog_table.Rows[i].Cells[2].Width = 8 * columnwidth;
                count = count + 1;
                i = i + 1;
            }
        }

        #endregion

        #endregion
    }
}
