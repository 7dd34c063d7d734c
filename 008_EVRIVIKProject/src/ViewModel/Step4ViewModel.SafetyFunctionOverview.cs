/*
 * Builds the safety-function overview chapter of a Word report with Syncfusion DocIO by appending
 * headings and tables to a given section. SafetyFunctionOverview is the entry point: it writes the
 * numbered chapter headings, then walks every zone of the current project and, for each safety
 * function, appends a heading, a detail table, optional risk-parameter tables from
 * Risk_evaluation, an achieved-level table, a PFHd table and optional attachment and URL tables.
 * Tables appear in the document in the order they are appended, so the call order here is the
 * layout. The methods share the heading counters read by getNumberFormat and the field text, which
 * always holds the last run appended.
 */
namespace EVRIVIK.Project.ViewModel
{
	#region USING DIRECTIVES

	using Syncfusion.DocIO.DLS;
	using System;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using EVRIVIK.Model;
	using EVRIVIK.Controller;
	using EVRIVIK.Utilities;
    #endregion

    public partial class Step4ViewModel : ViewModelBase
    {
        /// <summary>
        /// Method for Risk Evaluation for given safety function
        /// </summary>
        private void Risk_evaluation(IWSection section, SafetyFunction sf = null)
        {
            // Only used to read which standard the project follows, which picks the ISO or the IEC
            // parameter set.
            ProjectController controller = ProjectController.GetInstance;

            IWTable tableRiskHeading;
            IWParagraph paragraphRiskHeading;
            // One-cell grey header bar above the parameter table; text keeps the last appended run
            // so its formatting can be set afterwards.
            tableRiskHeading = section.Body.AddTable();
            tableRiskHeading.ResetCells(1, 1);
            paragraphRiskHeading = (tableRiskHeading[0, 0].AddParagraph()) as WParagraph;
            text = paragraphRiskHeading.AppendText(Report.Rep_risk_parameters);
			tableRiskHeading.Rows[0].Cells[0].CellFormat.BackColor = System.Drawing.Color.FromArgb(192,192,192);
            text.CharacterFormat.Bold = true;

			// Table with multiple columns
			IWTable table;
            IWParagraph paragraph;

            // The table has a single row, so each label is appended as another paragraph in cell
            // [0,0] and its value as another paragraph in cell [0,1]; the pairs line up as stacked
            // paragraphs. sf must not be null, because every branch reads its members.
            if (controller.CurrentProject.ProjectStandard == Standard.ISO13849_1)
            {
                table = section.Body.AddTable();
                table.ResetCells(1, 2);
                paragraph = (table[0, 0].AddParagraph()) as WParagraph;
                text = paragraph.AppendText(Report.Rep_severity);
                text.CharacterFormat.Bold = true;
                paragraph = (table[0, 1].AddParagraph()) as WParagraph;
                // When ManualPL is set, N/A is printed instead of the converted severity index;
                // the same rule applies to frequency and possibility below.
                if (!sf.ManualPL) 
                { 
                text = paragraph.AppendText(SCTcommon.ConvertISOSevirityIndexToString(sf.S1));
                }
                else
                {
                    text = paragraph.AppendText(Report.Rep_na);
                }

                paragraph = (table[0, 0].AddParagraph()) as WParagraph;
                text = paragraph.AppendText(Report.Rep_frequency);
                text.CharacterFormat.Bold = true;
                paragraph = (table[0, 1].AddParagraph()) as WParagraph;
                if (!sf.ManualPL)
                {
                    text = paragraph.AppendText(SCTcommon.ConvertISOFrequencyIndexToString(sf.F1));
                }
                else
                {
                    text = paragraph.AppendText(Report.Rep_na);
                }

                paragraph = (table[0, 0].AddParagraph()) as WParagraph;
                text = paragraph.AppendText(Report.Rep_possibility);
                text.CharacterFormat.Bold = true;
                paragraph = (table[0, 1].AddParagraph()) as WParagraph;
                if (!sf.ManualPL)
                {
                    text = paragraph.AppendText(SCTcommon.ConvertISOLimitingHarmIndexToString(sf.P1));
                }
                else
                {
                    text = paragraph.AppendText(Report.Rep_na);
                }
            }
            else
            {
                //Table with multiple columns
                IWTable tableSIL;
                IWParagraph paragraphSIL;
                // IEC branch: five label/value pairs (severity, duration, frequency, probability,
                // avoidance) stacked in the two cells of one row, controlled by ManualSIL instead
                // of ManualPL.
                tableSIL = section.Body.AddTable();
                tableSIL.ResetCells(1, 2);

                paragraphSIL = (tableSIL[0, 0].AddParagraph()) as WParagraph;
                text = paragraphSIL.AppendText(Report.Rep_severity);
                text.CharacterFormat.Bold = true;
                paragraphSIL = (tableSIL[0, 1].AddParagraph()) as WParagraph;
                if (!sf.ManualSIL)
                {
                    text = paragraphSIL.AppendText(SCTcommon.ConvertSevirityIndexToString(sf.Severity));
                }
                else
                {
                    text = paragraphSIL.AppendText(Report.Rep_na);
                }

                paragraphSIL = (tableSIL[0, 0].AddParagraph()) as WParagraph;
                text = paragraphSIL.AppendText(Report.Rep_duration_iec);
                text.CharacterFormat.Bold = true;
                paragraphSIL = (tableSIL[0, 1].AddParagraph()) as WParagraph;
                if (!sf.ManualSIL)
                {
                    // Duration is printed as the localized yes or not text; under ManualSIL it
                    // becomes N/A like the other values.
                    if (sf.Duration==true)
                    {
                        text = paragraphSIL.AppendText(Report.Rep_yes);
                    }
                    else
                    {
                        text = paragraphSIL.AppendText(Report.Rep_not);
                    }
                }
                else
                {
                    text = paragraphSIL.AppendText(Report.Rep_na);
                }

                paragraphSIL = (tableSIL[0, 0].AddParagraph()) as WParagraph;
                text = paragraphSIL.AppendText(Report.Rep_frequency_iec);
                text.CharacterFormat.Bold = true;
                paragraphSIL = (tableSIL[0, 1].AddParagraph()) as WParagraph;
                if (!sf.ManualSIL)
                {
                    // The frequency text also takes Duration, so the same Frequency index can
                    // print differently depending on the duration answer above.
                    text = paragraphSIL.AppendText(SCTcommon.ConvertFrequencyIndexToString(sf.Frequency, sf.Duration));
                }
                else
                {
                    text = paragraphSIL.AppendText(Report.Rep_na);
                }
                paragraphSIL = (tableSIL[0, 0].AddParagraph()) as WParagraph;
                text = paragraphSIL.AppendText(Report.Rep_probabality_iec);
                text.CharacterFormat.Bold = true;
                paragraphSIL = (tableSIL[0, 1].AddParagraph()) as WParagraph;
                if (!sf.ManualSIL)
                {
                    text = paragraphSIL.AppendText(SCTcommon.ConvertProbabilityIndexToString(sf.Occurance));
                }
                else
                {
                    text = paragraphSIL.AppendText(Report.Rep_na);
                }

                paragraphSIL = (tableSIL[0, 0].AddParagraph()) as WParagraph;
                text = paragraphSIL.AppendText(Report.Rep_probabality_avoid);
                text.CharacterFormat.Bold = true;
                paragraphSIL = (tableSIL[0, 1].AddParagraph()) as WParagraph;
                if (!sf.ManualSIL)
                {
                    text = paragraphSIL.AppendText(SCTcommon.ConvertLimitingHarmIndexToString(sf.Avoiding));
                }
                else
                {
                    text = paragraphSIL.AppendText(Report.Rep_na);
                }
                // end of Table with multiple columns
            }
            
        }

        /// <summary>
        /// Appends the whole overview chapter to section. The heading counters must already be in
        /// the state the preceding chapters left, because this method increments them in place.
        /// </summary>
        public void SafetyFunctionOverview(IWSection section)
        {
            ProjectController controller = ProjectController.GetInstance;
            IWTable table;
            IWParagraph paragraph;
            // Borderless two-row, one-column table that carries the Heading1 and Heading2 lines.
            table = section.Body.AddTable();
            table.ResetCells(2, 1);

            table.TableFormat.Borders.BorderType = BorderStyle.None;
            paragraph = (table[0, 0].AddParagraph()) as WParagraph;
            // The level-1 counter is advanced and level 2 reset before getNumberFormat(1) runs, so
            // the number shows the new chapter and its subheadings start again; e.g. 3 becomes 4
            // and the next level-2 heading is numbered 1.
            heading1Count++;
            heading2Count = 0;
            text = paragraph.AppendText(this.getNumberFormat(1) + Report.Rep_safetyfunc_overview);
            (paragraph as IStyleHolder).ApplyStyle("Heading1");
            

            paragraph = (table[1, 0].AddParagraph()) as WParagraph;
            // Same pattern one level down: level 2 is advanced and level 3 reset before the number
            // is formatted.
            heading2Count++;
            heading3Count = 0;
            text = paragraph.AppendText(this.getNumberFormat(2) + Report.Rep_safety_functions_data);
            (paragraph as IStyleHolder).ApplyStyle("Heading2");

            // The zone heading cell gets half of the two-column width; safety-function heading
            // cells get the full width.
            float tableWidth = twoCoumntableWidth;
            float col1tableWidth = tableWidth / 2;
            // Every zone except the first is preceded by an empty paragraph added to the section,
            // which keeps consecutive zone blocks apart.
            bool FirstParagaraph = true;

            // The loop counts from 1, so the zone is read at i - 1.
            for (int i = 1; i <= controller.CurrentProject.Zones.Count; i++)
            {
                Zone zone = controller.CurrentProject.Zones[i - 1];
                int safetyFunctionNum = 1;

                if(!FirstParagaraph)
                    paragraph = section.AddParagraph();

                FirstParagaraph = false;

                // With zones enabled, each zone gets a level-3 heading and its safety functions
                // use Heading4; without zones, no zone heading is written and the safety functions
                // use Heading3.
                if (controller.CurrentProject.IsUseZone)
                {
                    IWTable tableZone;
                    IWParagraph paragraphZone;
                    tableZone = section.Body.AddTable();
                    tableZone.ResetCells(1, 1);
                    tableZone[0, 0].Width = col1tableWidth;

                    tableZone.TableFormat.Borders.BorderType = BorderStyle.None;
                    paragraphZone = (tableZone[0, 0].AddParagraph()) as WParagraph;
                    // Level 3 is advanced and level 4 reset, so safety-function numbering restarts
                    // in each zone.
                    heading3Count++;
                    heading4Count = 0;
                    string s = this.getNumberFormat(3) + Report.Rep_zone + ": " + zone.Name;
                    text = paragraphZone.AppendText(wrapText1(s, tableZone[0, 0].Width, heading3Style.CharacterFormat.FontName));
                    (paragraphZone as IStyleHolder).ApplyStyle("Heading3");
                }

                foreach (SafetyFunction sf in zone.SafetyFunctions)
                {
                    // safetyFunctionNum is only compared with 1 here: it suppresses the separator
                    // paragraph before the first safety function of each zone.
                    if (safetyFunctionNum != 1)
                        paragraph = section.AddParagraph();

                    safetyFunctionNum++;

                    IWTable SafetyfunctionHeadingTable;
                    IWParagraph paragraphSafetyFunction;
                    // One-cell borderless heading table for the safety function name; the same
                    // variable is reused below for the detail tables once this heading is done.
                    SafetyfunctionHeadingTable = section.Body.AddTable();
                    SafetyfunctionHeadingTable.ResetCells(1, 1);
                    table.TableFormat.Borders.BorderType = BorderStyle.None;
                    paragraphSafetyFunction = (SafetyfunctionHeadingTable[0, 0].AddParagraph()) as WParagraph;
                    SafetyfunctionHeadingTable[0, 0].Width = twoCoumntableWidth;
                    heading4Count++;

                    SafetyfunctionHeadingTable.TableFormat.Borders.BorderType = BorderStyle.None;
                    if (controller.CurrentProject.IsUseZone)
                    {
                        // The number always comes from getNumberFormat(4) and heading4Count, even
                        // when the Heading3 style is applied in the branch without zones.
                        text = paragraphSafetyFunction.AppendText(wrapText1(this.getNumberFormat(4) + sf.SafetyFunctionName, SafetyfunctionHeadingTable[0, 0].Width, heading4Style.CharacterFormat.FontName));
                        (paragraphSafetyFunction as IStyleHolder).ApplyStyle("Heading4");
                    }
                    else
                    {
                        text = paragraphSafetyFunction.AppendText(wrapText1(this.getNumberFormat(4) + sf.SafetyFunctionName, SafetyfunctionHeadingTable[0, 0].Width, heading3Style.CharacterFormat.FontName));
                        (paragraphSafetyFunction as IStyleHolder).ApplyStyle("Heading3");
                    }

                    // Six rows: description, hazard, triggering event, reaction time and safe
                    // state in rows 0 to 4, then row 5 for the target level of the project's
                    // standard.
                    SafetyfunctionHeadingTable = section.Body.AddTable();
                    SafetyfunctionHeadingTable.ResetCells(6, 2);
                    paragraph = (SafetyfunctionHeadingTable[0, 0].AddParagraph()) as WParagraph;
                    text = paragraph.AppendText(Report.Rep_description);
                    text.CharacterFormat.Bold = true;
                    paragraph = (SafetyfunctionHeadingTable[0, 1].AddParagraph()) as WParagraph;
                    // The value cell reuses the font name of text, which at this point is the bold
                    // label run appended just before it.
                    paragraph.AppendText(wrapText1(sf.Description, SafetyfunctionHeadingTable[0, 1].Width, text.CharacterFormat.FontName));

                    paragraph = (SafetyfunctionHeadingTable[1, 0].AddParagraph()) as WParagraph;
                    text = paragraph.AppendText(Report.Rep_hazard);
                    text.CharacterFormat.Bold = true;
                    paragraph = (SafetyfunctionHeadingTable[1, 1].AddParagraph()) as WParagraph;
                    paragraph.AppendText(wrapText1(sf.HazardsToMitigate, SafetyfunctionHeadingTable[1, 1].Width, text.CharacterFormat.FontName));

                    paragraph = (SafetyfunctionHeadingTable[2, 0].AddParagraph()) as WParagraph;
                    text = paragraph.AppendText(Report.Rep_Triggeringevent);
                    text.CharacterFormat.Bold = true;
                    paragraph = (SafetyfunctionHeadingTable[2, 1].AddParagraph()) as WParagraph;
                    paragraph.AppendText(wrapText1(sf.TriggeringEvent, SafetyfunctionHeadingTable[2, 1].Width, text.CharacterFormat.FontName));

                    paragraph = (SafetyfunctionHeadingTable[3, 0].AddParagraph()) as WParagraph;
                    text = paragraph.AppendText(Report.Rep_reaction_time);
                    text.CharacterFormat.Bold = true;
                    paragraph = (SafetyfunctionHeadingTable[3, 1].AddParagraph()) as WParagraph;
                    paragraph.AppendText(wrapText1(sf.ReactionTime, SafetyfunctionHeadingTable[3, 1].Width, text.CharacterFormat.FontName));

                    paragraph = (SafetyfunctionHeadingTable[4, 0].AddParagraph()) as WParagraph;
                    text = paragraph.AppendText(Report.Rep_safe_state);
                    text.CharacterFormat.Bold = true;
                    paragraph = (SafetyfunctionHeadingTable[4, 1].AddParagraph()) as WParagraph;
                    paragraph.AppendText(wrapText1(sf.SafeState, SafetyfunctionHeadingTable[4, 1].Width, text.CharacterFormat.FontName));

                    if (controller.CurrentProject.ProjectStandard.Equals(Standard.ISO13849_1))
                    {
                        paragraph = (SafetyfunctionHeadingTable[5, 0].AddParagraph()) as WParagraph;
                        text = paragraph.AppendText(Report.Rep_target_performance);
                        text.CharacterFormat.Bold = true;
                        paragraph = (SafetyfunctionHeadingTable[5, 1].AddParagraph()) as WParagraph;
                        // The required level is printed as the enum member name.
                        text = paragraph.AppendText(sf.RequiredPL.ToString());

                        // When Risk_eval is set, the risk-parameter tables are inserted between
                        // the detail table and the achieved-level table.
                        if (this.Risk_eval)
                            Risk_evaluation(section, sf);

                        #region Performance Level chaned
                        SafetyfunctionHeadingTable = section.Body.AddTable();
                        SafetyfunctionHeadingTable.ResetCells(1, 2);
                        paragraph = (SafetyfunctionHeadingTable[0, 0].AddParagraph()) as WParagraph;
                        text = paragraph.AppendText(Report.Rep_achieved);
                        text.CharacterFormat.Bold = true;
                        paragraph = (SafetyfunctionHeadingTable[0, 1].AddParagraph()) as WParagraph;

                        // The placeholder member _ is printed as the localized default string
                        // instead of its name.
                        if (sf.Performancelevel == PerformanceLevel._)
                        {
                            text = paragraph.AppendText(Localization.default_string);
                        }
                        else
                        {
                            text = paragraph.AppendText(sf.Performancelevel.ToString());
                        }

                        // Compares the enum values by their underlying order; if the achieved
                        // level ranks below the required one, its text turns red.
                        if (sf.Performancelevel < sf.RequiredPL)
                        {
                            text.CharacterFormat.TextColor = System.Drawing.Color.Red;
                        }
                        #endregion

                    }
                    else
                    {
                        paragraph = (SafetyfunctionHeadingTable[5, 0].AddParagraph()) as WParagraph;
                        text = paragraph.AppendText(Report.Rep_target_sil);
                        text.CharacterFormat.Bold = true;
                        paragraph = (SafetyfunctionHeadingTable[5, 1].AddParagraph()) as WParagraph;
                        text = paragraph.AppendText(sf.RequiredSIL.ToString());


                        if (this.Risk_eval)
                            Risk_evaluation(section, sf);

                        #region SIL chaned
                        // IEC counterpart of the achieved-level table, showing SILCL against the
                        // required SIL.
                        SafetyfunctionHeadingTable = section.Body.AddTable();
                        SafetyfunctionHeadingTable.ResetCells(1, 2);
                        paragraph = (SafetyfunctionHeadingTable[0, 0].AddParagraph()) as WParagraph;
                        text = paragraph.AppendText(Report.Rep_acheived_sil);
                        text.CharacterFormat.Bold = true;
                        paragraph = (SafetyfunctionHeadingTable[0, 1].AddParagraph()) as WParagraph;

                        if (sf.SILCL == SILCL._)
                        {
                            text = paragraph.AppendText(Localization.default_string);
                        }
                        else
                        {
                            text = paragraph.AppendText(sf.SILCL.ToString());
                        }

                        // Same check with the operands swapped: red when the required SIL ranks
                        // above the achieved SILCL.
                        if (sf.RequiredSIL > sf.SILCL)
                        {
                            text.CharacterFormat.TextColor = System.Drawing.Color.Red;
                        }
                        #endregion

                    }

                    // Separate one-row table for the PFHd value, appended after the achieved-level
                    // table of either standard.
                    SafetyfunctionHeadingTable = section.Body.AddTable();
                    SafetyfunctionHeadingTable.ResetCells(1, 2);
                    paragraph = (SafetyfunctionHeadingTable[0, 0].AddParagraph()) as WParagraph;
                    // The label is assembled from four bold runs, and only the trailing "D" is set
                    // to subscript.
                    text = paragraph.AppendText(Report.Rep_PFHd);
                    text.CharacterFormat.Bold = true;
                    text = paragraph.AppendText(" ");
                    text.CharacterFormat.Bold = true;
                    text = paragraph.AppendText(Report.Rep_PFH);
                    text.CharacterFormat.Bold = true;
                    text = paragraph.AppendText("D");
                    text.CharacterFormat.Bold = true;
                    text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
                    text.CharacterFormat.Bold = true;
                    paragraph = (SafetyfunctionHeadingTable[0, 1].AddParagraph()) as WParagraph;
                    // "0.##E0" keeps at most two decimals and an exponent of at least one digit,
                    // using the current culture's separator; e.g. 1.234E-07 prints as 1.23E-7, or
                    // 1,23E-7 under a comma-decimal culture, followed by the unit.
                    text = paragraph.AppendText((sf.PfhdValue.ToString("0.##E0",CultureInfo.CurrentCulture) + " " + Localization.Step3_subsystem_PFHd_unit));
                    text.CharacterFormat.Bold = false;
                    // end of Table with multiple columns

                    if (this.Refernce_list)
                    {
                        if (sf.AttachmentsList.Count > 0)
                            AttachmentDetails(section, sf.AttachmentsList, sf.DisplayName);

                        if (sf.URLsList.Count > 0)
                            URLDetails(section, sf.URLsList, sf.DisplayName);
                    }
                }
            }
        }

        /// <summary>
        /// Returns text unchanged; the width and font arguments are not used, so every caller's
        /// text is written as given.
        /// </summary>
        private static string wrapText1(string text,double pixels, string fontFamily)
        {
            return text;
        }

        /// <summary>
        /// Appends a grey header bar and a table with one header row plus one row per attachment,
        /// in three columns sized 1/8, 2/8 and 5/8 of the usable width.
        /// </summary>
        private void AttachmentDetails(IWSection section,Collection<Attachments> attachments, string tableHeader)
        {
            ProjectController controller = ProjectController.GetInstance;
            int no_of_rows = attachments.Count;
                       
            IWTable attachmentTable;
            IWParagraph paragraph;

            attachmentTable = section.Body.AddTable();
            attachmentTable.ResetCells(1, 1);
            float actualWidth;
            
            // In portrait the default width of the fresh one-cell table is taken; in landscape it
            // is page width minus left and right margins, e.g. 842 - (72 + 72) = 698 points,
            // giving col1Width = 87.25.
            if (section.PageSetup.Orientation == PageOrientation.Portrait)
            {
                actualWidth = attachmentTable[0, 0].Width;
            }
            else
            {
                actualWidth = section.PageSetup.PageSize.Width-(section.PageSetup.Margins.Left+section.PageSetup.Margins.Right);
            }

            float col1Width = actualWidth / 8;
            
            paragraph = (attachmentTable[0, 0].AddParagraph()) as WParagraph;
            (paragraph as IStyleHolder).ApplyStyle("Normal");
            // Header text is the given table header, a space and the localized attachments title,
            // in bold on a grey background.
            text = paragraph.AppendText(wrapText1(tableHeader + " " + Report.Rep_proj_attachments, attachmentTable[0, 0].Width, "Arial"));
            text.CharacterFormat.Bold = true;
			attachmentTable.Rows[0].Cells[0].CellFormat.BackColor = System.Drawing.Color.FromArgb(192,192,192);			
            // The header cell is widened to the full usable width after its text is added, so it
            // spans the three columns below.
            attachmentTable[0, 0].Width = actualWidth;
            
            
          
            IWTable table;

            table = section.Body.AddTable();
            // Row 0 is the column header, so the table needs one row more than there are
            // attachments.
            table.ResetCells(no_of_rows + 1, 3);

            paragraph = (table[0, 0].AddParagraph()) as WParagraph;
            text = paragraph.AppendText(Report.Rep_serial_no);
            text.CharacterFormat.Bold = true;
            table[0, 0].Width = col1Width;

            paragraph = (table[0, 1].AddParagraph()) as WParagraph;
            text = paragraph.AppendText(Report.Rep_name);
            text.CharacterFormat.Bold = true;
            table[0, 1].Width = 2 * col1Width;

            paragraph = (table[0, 2].AddParagraph()) as WParagraph;
            text = paragraph.AppendText(Report.Rep_description);
            text.CharacterFormat.Bold = true;
            table[0, 2].Width = 5 * col1Width;

            // Attachment i goes into row i + 1 with a serial number i + 1 formatted in the
            // invariant culture, so numbering starts at 1 and does not depend on locale.
            for (int i = 0; i < attachments.Count; i++)
            {
                paragraph = (table[i + 1, 0].AddParagraph()) as WParagraph;
                text = paragraph.AppendText((i + 1).ToString(CultureInfo.InvariantCulture));
                table[i + 1, 0].Width = col1Width;
                paragraph = (table[i + 1, 1].AddParagraph()) as WParagraph;
                // The cell width passed here is read before the width is set on the next line;
                // wrapText1 does not use it.
                paragraph.AppendText(wrapText1(attachments[i].FileName, table[i + 1, 1].Width, "Arial"));
                table[i + 1, 1].Width = 2 * col1Width;
                paragraph = (table[i + 1, 2].AddParagraph()) as WParagraph;
                paragraph.AppendText(wrapText1(attachments[i].AttachmentDescription, table[i + 1, 2].Width, "Arial"));
                table[i + 1, 2].Width = 5 * col1Width;
            }
            
        }

        /// <summary>
        /// Same layout as AttachmentDetails with two columns, serial number at 1/8 and URL at 7/8
        /// of the usable width.
        /// </summary>
        private void URLDetails(IWSection section, Collection<URLs> urls, string tableHeader)
        {
            ProjectController controller = ProjectController.GetInstance;
            int no_of_rows = urls.Count;

            IWTable attachmentTable;
            IWParagraph paragraph;

            attachmentTable = section.Body.AddTable();
            attachmentTable.ResetCells(1, 1);
            float actualWidth;

            if (section.PageSetup.Orientation==PageOrientation.Portrait)
            {
                actualWidth=attachmentTable[0, 0].Width;
            }
            else
            {
                actualWidth = section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right);
            }
            
            float col1Width = actualWidth / 8;

            paragraph = (attachmentTable[0, 0].AddParagraph()) as WParagraph;
            text = paragraph.AppendText(wrapText1(tableHeader + " " + Report.Rep_urls, attachmentTable[0, 0].Width, "Arial"));
            text.CharacterFormat.Bold = true;
            attachmentTable.Rows[0].Cells[0].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            attachmentTable[0, 0].Width = actualWidth;

            IWTable table;

            table = section.Body.AddTable();
            table.ResetCells(no_of_rows + 1, 2);

            paragraph = (table[0, 0].AddParagraph()) as WParagraph;
            // The 10% width is overwritten three lines later by col1Width, which is the width that
            // remains; the same happens for column 1 at 491 and 494.
            table[0, 0].Width = 0.1f * table.Width;
            text = paragraph.AppendText(Report.Rep_serial_no);
            text.CharacterFormat.Bold = true;
            table[0, 0].Width = col1Width;

            paragraph = (table[0, 1].AddParagraph()) as WParagraph;
            table[0, 1].Width = table.Width - table[0, 0].Width;
            text = paragraph.AppendText(Report.Rep_proj_url);
            text.CharacterFormat.Bold = true;
            table[0, 1].Width = 7 * col1Width;

            for (int i = 0; i < urls.Count; i++)
            {
                // Rows for null URLs stay in the table but are left empty, and the serial number
                // follows the list index, so for [a, null, c] the rows read 1 a, an empty row,
                // then 3 c.
                if (urls[i].URL != null)
                {
                    paragraph = (table[i + 1, 0].AddParagraph()) as WParagraph;
                    text = paragraph.AppendText((i + 1).ToString(CultureInfo.InvariantCulture));
                    table[i + 1, 0].Width = col1Width;
                    paragraph = (table[i + 1, 1].AddParagraph()) as WParagraph;
                    text = paragraph.AppendText(wrapText1(urls[i].URL, table[i + 1, 1].Width, "Arial"));
                    table[i + 1, 1].Width = 7 * col1Width;
                }
            }
        }      
    }
}
