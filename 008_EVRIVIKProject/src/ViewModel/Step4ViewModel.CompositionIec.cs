/*
 * Writes the IEC parts of a Word report through Syncfusion DocIO, adding tables to a section that
 * the caller supplies. safetyfunction_composition_iec writes one safety function's target and
 * achieved SIL and then a summary table with one row per subsystem. subsys_performance_iec writes
 * the detail block for one subsystem: a merged heading band, a nine-row label and value table and,
 * when a fault exclusion is set, one more table. Both methods take their per-subsystem figures
 * from the root attributes of the XmlDocument that GetSSPaneData returns. Both write each appended
 * run into the shared text member of the partial class.
 */
namespace EVRIVIK.Project.ViewModel
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Xml;
    using EVRIVIK.Controller;
    using EVRIVIK.Model;
    using EVRIVIK.Utilities;
    using Syncfusion.DocIO.DLS;

    public partial class Step4ViewModel : ViewModelBase
    {
        /// <summary>
        /// Builds two tables in order: a 2x2 SIL comparison, then an 11-column subsystem table
        /// whose rows are all allocated up front with ResetCells and then filled one subsystem at a
        /// time.
        /// </summary>
        private void safetyfunction_composition_iec(IWSection section, SafetyFunction sf)
        {
            ProjectController projctrl = ProjectController.GetInstance;
            // Splits the printable width (page width minus left and right margins) into 24 units.
            // The column widths below add up to exactly 24 units (4+4+1.5+2.5+1+2+2+2+2+2+1), so
            // the subsystem table spans the full printable width. For example, 480 points of
            // printable width gives col = 20, so the ID column is 80 points wide and the HFT
            // column is 20.
            float col = (section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right)) / 24;

            IWTable sftable = section.Body.AddTable();

            // Row 0 holds the target SIL and row 1 the achieved SIL; in each row the bold label
            // goes in column 0 and the value in column 1.
            sftable.ResetCells(2, 2);

            IWParagraph par;
            par = sftable[0, 0].AddParagraph() as WParagraph;
            // text is not a local variable, so every AppendText here overwrites that class member,
            // and the formatting calls that follow act on the run just appended.
            text = par.AppendText(Report.Rep_target_sil);
            text.CharacterFormat.Bold = true;
            par = sftable[0, 1].AddParagraph() as WParagraph;
            text = par.AppendText(sf.RequiredSIL.ToString());

            par = sftable[1, 0].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_acheived_sil);
            text.CharacterFormat.Bold = true;
            par = sftable[1, 1].AddParagraph() as WParagraph;
            // A SILCL of 0 is reported with the localized default string instead of the digit 0.
            if (sf.SILCL == 0)
            {
                text = par.AppendText(Localization.default_string);
            }
            else
            {
                text = par.AppendText(sf.SILCL.ToString());
            }

            IWTable subsystable = section.Body.AddTable();

            int ss_no = sf.Subsystems.Count;

            // One header row plus one row per subsystem. With no subsystems the table has only the
            // header row and the loop below does nothing.
            subsystable.ResetCells(ss_no + 1, 11);

            par = subsystable[0, 0].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_ID);
            // Every header cell gets the same light grey, RGB 192,192,192; the data rows keep the
            // default background.
            subsystable.Rows[0].Cells[0].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            subsystable[0, 0].Width = 4 * col;

            par = subsystable[0, 1].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_subsys_name);
            subsystable.Rows[0].Cells[1].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            subsystable[0, 1].Width = 4 * col;

            par = subsystable[0, 2].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_silcl);
            subsystable.Rows[0].Cells[2].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            subsystable[0, 2].Width = 1.5f * col;

            par = subsystable[0, 3].AddParagraph() as WParagraph;
            // PFHD is written as two runs so that only the second run, "D", can be set as a
            // subscript.
            text = par.AppendText("PFH");
            text = par.AppendText("D");
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            subsystable.Rows[0].Cells[3].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            subsystable[0, 3].Width = 2.5f * col;

            par = subsystable[0, 4].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_hft);
            subsystable.Rows[0].Cells[4].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            subsystable[0, 4].Width = col;

            par = subsystable[0, 5].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_sff);
            subsystable.Rows[0].Cells[5].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            subsystable[0, 5].Width = 2 * col;

            par = subsystable[0, 6].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_DCavg);
            subsystable.Rows[0].Cells[6].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            subsystable[0, 6].Width = 2 * col;

            par = subsystable[0, 7].AddParagraph() as WParagraph;
            // This header combines a localized label, a space, and PFH with a subscript D, using
            // the same two-run pattern as column 3.
            text = par.AppendText(Report.Rep_contr_to_pfhd);
            text = par.AppendText(" ");
            text = par.AppendText("PFH");
            text = par.AppendText("D");
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;

            subsystable.Rows[0].Cells[7].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            subsystable[0, 7].Width = 2 * col;

            par = subsystable[0, 8].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_t1);
            subsystable.Rows[0].Cells[8].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            subsystable[0, 8].Width = 2 * col;

            par = subsystable[0, 9].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_t2);
            subsystable.Rows[0].Cells[9].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            subsystable[0, 9].Width = 2 * col;

            par = subsystable[0, 10].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_ccf_name);
            subsystable.Rows[0].Cells[10].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            subsystable[0, 10].Width = col;

            // Row 0 is the header, so subsystem data starts at row 1 and moves down one row per
            // loop pass.
            int row_count = 1;

            foreach (Subsystem ss in sf.Subsystems)
            {
                // If a subsystem's pane data or its root element is missing, the whole method
                // returns. Rows already allocated for that subsystem and any later ones stay empty
                // in the table.
                XmlDocument ssDoc = GetSSPaneData(ss, false, sf);
                if (ssDoc == null)
                {
                    return;
                }

                XmlElement ss_root = ssDoc.DocumentElement;
                if (ss_root == null)
                {
                    return;
                }

                par = subsystable[row_count, 0].AddParagraph() as WParagraph;
                // The wrap width is read from the cell before the next line sets that cell to 4 *
                // col, so wrapText1 sees the width the cell had at this point. Moving the width
                // assignment above this line would change how the text wraps.
                text = par.AppendText(wrapText1(ss.RunningID, subsystable[row_count, 0].Width, "Arial"));
                subsystable[row_count, 0].Width = 4 * col;

                par = subsystable[row_count, 1].AddParagraph() as WParagraph;
                text = par.AppendText(wrapText1(ss.Name, subsystable[row_count, 1].Width, "Arial"));
                subsystable[row_count, 1].Width = 4 * col;

                par = subsystable[row_count, 2].AddParagraph() as WParagraph;
                // Like the function's SILCL above, a subsystem SIL of 0 is shown as the default
                // string.
                if (ss.SIL == 0)
                {
                    text = par.AppendText(Localization.default_string);
                }
                else
                {
                    text = par.AppendText(ss.SIL.ToString());
                }

                subsystable[row_count, 2].Width = 1.5f * col;

                par = subsystable[row_count, 3].AddParagraph() as WParagraph;
                // These values are copied verbatim from attributes of the XML root, with no number
                // formatting. If an attribute is absent, the indexer returns null and reading
                // InnerText throws a NullReferenceException.
                text = par.AppendText(ss_root.Attributes["PFHd"].InnerText);
                subsystable[row_count, 3].Width = 2.5f * col;

                par = subsystable[row_count, 4].AddParagraph() as WParagraph;
                text = par.AppendText(ss_root.Attributes["HFT"].InnerText);
                subsystable[row_count, 4].Width = col;

                par = subsystable[row_count, 5].AddParagraph() as WParagraph;
                text = par.AppendText(ss_root.Attributes["SFF"].InnerText);
                subsystable[row_count, 5].Width = 2 * col;

                par = subsystable[row_count, 6].AddParagraph() as WParagraph;
                text = par.AppendText(ss_root.Attributes["DCavg"].InnerText);
                subsystable[row_count, 6].Width = 2 * col;

                par = subsystable[row_count, 7].AddParagraph() as WParagraph;
                text = par.AppendText(ss_root.Attributes["Contribution_to_total_PFHd"].InnerText);
                subsystable[row_count, 7].Width = 2 * col;

                par = subsystable[row_count, 8].AddParagraph() as WParagraph;
                text = par.AppendText(ss_root.Attributes["T1"].InnerText);
                subsystable[row_count, 8].Width = 2 * col;

                par = subsystable[row_count, 9].AddParagraph() as WParagraph;
                text = par.AppendText(ss_root.Attributes["T2"].InnerText);
                subsystable[row_count, 9].Width = 2 * col;

                par = subsystable[row_count, 10].AddParagraph() as WParagraph;
                text = par.AppendText(ss_root.Attributes["CCF_points"].InnerText);
                subsystable[row_count, 10].Width = col;

                row_count++;
            }
        }

        /// <summary>
        /// Writes the detail block for one subsystem. First comes a two-row heading table whose
        /// rows are each merged into one band, then a 9x2 table of labels and values. A third table
        /// follows only when FaultExclusion is true.
        /// </summary>
        private void subsys_performance_iec(IWSection section, Subsystem ss, SafetyFunction sf)
        {
            ProjectController projctrl = ProjectController.GetInstance;

            IWParagraph par;
            IWTable subsystable = section.Body.AddTable();

            // Splits the printable width into three units: labels take one unit and values take
            // two.
            float col = (section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right)) / 3;

            // The table is already added to the body, but ResetCells only runs once the pane data
            // and its root element are both found.
            XmlDocument ssDoc = GetSSPaneData(ss, false, sf);
            if (ssDoc == null)
            {
                return;
            }

            XmlElement ss_root = ssDoc.DocumentElement;
            if (ss_root == null)
            {
                return;
            }

            subsystable.ResetCells(2, 2);

            // Row 0 gets only an empty paragraph, so it works as a blank spacer above the grey
            // heading row.
            par = subsystable[0, 0].AddParagraph() as WParagraph;

            par = subsystable[1, 0].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_overall_subsys);
            subsystable.Rows[1].Cells[0].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            subsystable.Rows[1].Cells[1].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            text.CharacterFormat.Bold = true;

            // Zero spacing after these paragraphs keeps the spacer and heading rows from growing
            // taller than their content.
            subsystable[0, 1].AddParagraph().ParagraphFormat.AfterSpacing = 0;
            subsystable[1, 1].AddParagraph().ParagraphFormat.AfterSpacing = 0;

            // When finalReportType is 0, each heading cell is made 0.3 points wider. Otherwise the
            // cells use exactly one and two units, so the band totals 3 * col.
            if (this.finalReportType == 0)
            {
                subsystable[1, 0].Width = col + (float)0.3;
                subsystable[0, 0].Width = col + (float)0.3;
                subsystable[1, 1].Width = (col * 2) + (float)0.3;
                subsystable[0, 1].Width = (col * 2) + (float)0.3;
            }
            else
            {
                subsystable[1, 0].Width = col;
                subsystable[0, 0].Width = col;
                subsystable[1, 1].Width = col * 2;
                subsystable[0, 1].Width = col * 2;
            }

            // Both rows are merged horizontally (Start on cell 0, Continue on cell 1), so the
            // spacer and the heading each read as a single full-width cell.
            subsystable.Rows[1].Cells[0].CellFormat.HorizontalMerge = CellMerge.Start;
            subsystable.Rows[1].Cells[1].CellFormat.HorizontalMerge = CellMerge.Continue;
            subsystable.Rows[0].Cells[0].CellFormat.HorizontalMerge = CellMerge.Start;
            subsystable.Rows[0].Cells[1].CellFormat.HorizontalMerge = CellMerge.Continue;

            IWTable performtable = section.Body.AddTable();

            // Nine rows in fixed order: type, SILCL, PFHD, HFT, CCF factor, CCF table, DCavg, T1
            // and T2. All width assignments in the loop happen before any content is added.
            performtable.ResetCells(9, 2);

            for (int i = 0; i < 9; i++)
            {
                performtable[i, 0].Width = col;
                performtable[i, 1].Width = col * 2;
            }

            par = performtable[0, 0].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_type);
            text.CharacterFormat.Bold = true;

            par = performtable[0, 1].AddParagraph() as WParagraph;
            // Mode type 2 prints a fixed "SILCL / PFH" label with a subscript D. Every other value
            // is converted to text by SCTcommon.ConvertIECSSModeToString.
            if (ss.IsoModeType == 2)
            {
                text = par.AppendText("SILCL / PFH");
                text = par.AppendText("D");
                text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            }
            else
            {
                text = par.AppendText(SCTcommon.ConvertIECSSModeToString(ss.IsoModeType));
            }

            par = performtable[1, 0].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_silcl);
            text.CharacterFormat.Bold = true;

            par = performtable[1, 1].AddParagraph() as WParagraph;
            text = par.AppendText(ss_root.Attributes["SILCL"].InnerText);

            par = performtable[2, 0].AddParagraph() as WParagraph;
            text = par.AppendText("PFH");
            text.CharacterFormat.Bold = true;
            text = par.AppendText("D");
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            text.CharacterFormat.Bold = true;

            par = performtable[2, 1].AddParagraph() as WParagraph;
            text = par.AppendText(ss_root.Attributes["PFHd"].InnerText);

            par = performtable[3, 0].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_hft);
            text.CharacterFormat.Bold = true;
            par = performtable[3, 1].AddParagraph() as WParagraph;
            text = par.AppendText(ss_root.Attributes["HFT"].InnerText);

            par = performtable[4, 0].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_ccf_factor);
            text.CharacterFormat.Bold = true;
            par = performtable[4, 1].AddParagraph() as WParagraph;
            // A null or empty CCF string prints the default string. Otherwise a percent sign is
            // added with a space, so "2" becomes "2 %".
            if (string.IsNullOrEmpty(ss.CCFstrIEC))
            {
                text = par.AppendText(Localization.default_string);
            }
            else
            {
                text = par.AppendText(ss.CCFstrIEC + " %");
            }

            par = performtable[5, 0].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_ccf_table);
            text.CharacterFormat.Bold = true;

            // The CCF checklist is summarised only when stored checklist XML exists and the CCF
            // was not entered by hand. In every other case the cell shows the default string.
            if (!string.IsNullOrEmpty(ss.CCFtable) && !ss.Manualccf)
            {
                XmlDocument doc = new XmlDocument();
                // Setting XmlResolver to null stops LoadXml from fetching external DTDs or
                // entities referenced by the stored XML.
                doc.XmlResolver = null;
                doc.LoadXml(ss.CCFtable);
                // check records whether any item has been appended yet. A ", " separator is
                // written only before the second and later items, so the list never starts with a
                // comma.
                bool check = false;
                string ccftext = string.Empty;

                // Fourteen child nodes of the root are tested in fixed order, and each true flag
                // adds its matching localized label. For example, if only the first and third
                // flags are true, the text is Rep_CCS_Iec_ID_1_a followed by ", " and
                // Rep_CCS_Iec_ID_2. Convert.ToBoolean accepts only "True" or "False" in any letter
                // case and throws a FormatException for other text. A missing node makes
                // SelectSingleNode return null, so reading InnerText throws.
                if (Convert.ToBoolean(doc.DocumentElement.SelectSingleNode("Separation1Content5").InnerText, CultureInfo.CurrentCulture))
                {
                    ccftext += Report.Rep_CCS_Iec_ID_1_a;
                    check = true;
                }

                if (Convert.ToBoolean(doc.DocumentElement.SelectSingleNode("SeparationContent10").InnerText, CultureInfo.CurrentCulture))
                {
                    if (check)
                    {
                        ccftext += ", ";
                    }

                    ccftext += Report.Rep_CCS_Iec_ID_1_b;
                    check = true;
                }

                if (Convert.ToBoolean(doc.DocumentElement.SelectSingleNode("Separation2Content5").InnerText, CultureInfo.CurrentCulture))
                {
                    if (check)
                    {
                        ccftext += ", ";
                    }

                    ccftext += Report.Rep_CCS_Iec_ID_2;
                    check = true;
                }

                if (Convert.ToBoolean(doc.DocumentElement.SelectSingleNode("Separation3Content5").InnerText, CultureInfo.CurrentCulture))
                {
                    if (check)
                    {
                        ccftext += ", ";
                    }

                    ccftext += Report.Rep_CCS_Iec_ID_3;
                    check = true;
                }

                if (Convert.ToBoolean(doc.DocumentElement.SelectSingleNode("DiversityContent8").InnerText, CultureInfo.CurrentCulture))
                {
                    if (check)
                    {
                        ccftext += ", ";
                    }

                    ccftext += Report.Rep_CCS_Iec_ID_4;
                    check = true;
                }

                if (Convert.ToBoolean(doc.DocumentElement.SelectSingleNode("Diversity1Content10").InnerText, CultureInfo.CurrentCulture))
                {
                    if (check)
                    {
                        ccftext += ", ";
                    }

                    ccftext += Report.Rep_CCS_Iec_ID_5;
                    check = true;
                }

                if (Convert.ToBoolean(doc.DocumentElement.SelectSingleNode("Diversity2Content10").InnerText, CultureInfo.CurrentCulture))
                {
                    if (check)
                    {
                        ccftext += ", ";
                    }

                    ccftext += Report.Rep_CCS_Iec_ID_6;
                    check = true;
                }

                if (Convert.ToBoolean(doc.DocumentElement.SelectSingleNode("Diversity3Content10").InnerText, CultureInfo.CurrentCulture))
                {
                    if (check)
                    {
                        ccftext += ", ";
                    }

                    ccftext += Report.Rep_CCS_Iec_ID_7;
                    check = true;
                }

                if (Convert.ToBoolean(doc.DocumentElement.SelectSingleNode("ComplexityContent2").InnerText, CultureInfo.CurrentCulture))
                {
                    if (check)
                    {
                        ccftext += ", ";
                    }

                    ccftext += Report.Rep_CCS_Iec_ID_8;
                    check = true;
                }

                if (Convert.ToBoolean(doc.DocumentElement.SelectSingleNode("Assessment1Content9").InnerText, CultureInfo.CurrentCulture))
                {
                    if (check)
                    {
                        ccftext += ", ";
                    }

                    ccftext += Report.Rep_CCS_Iec_ID_9;
                    check = true;
                }

                if (Convert.ToBoolean(doc.DocumentElement.SelectSingleNode("Assessment2Content9").InnerText, CultureInfo.CurrentCulture))
                {
                    if (check)
                    {
                        ccftext += ", ";
                    }

                    ccftext += Report.Rep_CCS_Iec_ID_10;
                    check = true;
                }

                if (Convert.ToBoolean(doc.DocumentElement.SelectSingleNode("CompetenceContent4").InnerText, CultureInfo.CurrentCulture))
                {
                    if (check)
                    {
                        ccftext += ", ";
                    }

                    ccftext += Report.Rep_CCS_Iec_ID_11;
                    check = true;
                }

                if (Convert.ToBoolean(doc.DocumentElement.SelectSingleNode("Environmental1Content9").InnerText, CultureInfo.CurrentCulture))
                {
                    if (check)
                    {
                        ccftext += ", ";
                    }

                    ccftext += Report.Rep_CCS_Iec_ID_12;
                    check = true;
                }

                if (Convert.ToBoolean(doc.DocumentElement.SelectSingleNode("Environmental2Content9").InnerText, CultureInfo.CurrentCulture))
                {
                    if (check)
                    {
                        ccftext += ", ";
                    }

                    ccftext += Report.Rep_CCS_Iec_ID_13;
                    check = true;
                }

                // When at least one flag was set, the cell gets two paragraphs: the joined list,
                // then a reference to the IEC checklist. When none was set, it shows the default
                // string.
                if (check)
                {
                    par = performtable[5, 1].AddParagraph() as WParagraph;
                    text = par.AppendText(ccftext);

                    par = performtable[5, 1].AddParagraph() as WParagraph;
                    text = par.AppendText(Report.Rep_ref_IECchecklist);
                }
                else
                {
                    par = performtable[5, 1].AddParagraph() as WParagraph;
                    text = par.AppendText(Localization.default_string);
                }
            }
            else
            {
                par = performtable[5, 1].AddParagraph() as WParagraph;
                text = par.AppendText(Localization.default_string);
            }

            par = performtable[6, 0].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_DCavg);
            text.CharacterFormat.Bold = true;
            par = performtable[6, 1].AddParagraph() as WParagraph;
            text = par.AppendText(ss_root.Attributes["DCavg"].InnerText);

            par = performtable[7, 0].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_t1);
            text.CharacterFormat.Bold = true;
            par = performtable[7, 1].AddParagraph() as WParagraph;
            text = par.AppendText(ss_root.Attributes["T1"].InnerText);

            par = performtable[8, 0].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_t2);
            text.CharacterFormat.Bold = true;
            par = performtable[8, 1].AddParagraph() as WParagraph;
            text = par.AppendText(ss_root.Attributes["T2"].InnerText);
            
            // The fault exclusion table is added only for subsystems flagged with a fault
            // exclusion. Its label and description use the same one-unit and two-unit split as the
            // rows above.
            if (ss.FaultExclusion == true)
            {
                // This table is added through section.AddTable, not section.Body.AddTable as the
                // other tables are. The performtable variable is reused, so the nine-row table can
                // no longer be reached through it after this line.
                performtable = section.AddTable();
                performtable.ResetCells(1, 2);
                
                par = performtable[0, 0].AddParagraph() as WParagraph;
                text = par.AppendText(Report.Rep_fault_exclusion);
                text.CharacterFormat.Bold = true;
                
                par = performtable[0, 1].AddParagraph() as WParagraph;
                text = par.AppendText(ss.FaultExclusionDescription);
                // The widths are set after the content is added, unlike the nine-row table above,
                // where they are set first.
                performtable[0, 1].Width = col * 2;
                performtable[0, 0].Width = col;
            }
        }
    }
}
