/*
 * Builds the terms-and-conditions pages and the common-cause-failure pages of a Word report with
 * Syncfusion DocIO. Each block of text is placed in a small table appended to a section body, and
 * most of those tables are borderless. The method first writes a numbered heading, a tool name and
 * version grid, an optional table of the libraries named in usedLibraries, and disclaimer bullet
 * lists into the section it receives. It then opens a new section through addSection for the
 * failure checklist, which branches on the current project's standard: ISO13849_1 gets four-column
 * tables shaped by setFormat, and any other standard gets three-column tables sized here. Heading
 * numbers come from getNumberFormat after the shared heading1Count, heading2Count and
 * heading3Count counters are changed, so call order relative to other report parts decides the
 * numbering.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows;
using EVRIVIK.Controller;
using EVRIVIK.Library.Model;
using EVRIVIK.Model;
using EVRIVIK.Utilities;
using Syncfusion.DocIO.DLS;

namespace EVRIVIK.Project.ViewModel
{
    public partial class Step4ViewModel
    {
        /// <summary>
        /// Appends the terms-and-conditions chapter to the given section and then adds a new
        /// section for the checklist chapter. Both chapters get their numbers from the shared
        /// heading counters. Nothing is returned: all output goes into doc. Each text run is stored
        /// in the text field, and only the last run written stays there.
        /// </summary>
        void terms_and_condition(WordDocument doc, IWSection section)
        {
            // The controller is read only at the standard check further down, which chooses
            // between the ISO and the IEC checklist layout.
            ProjectController projController = ProjectController.GetInstance;
            // Adds a plain paragraph to the section body ahead of the first table. The variable is
            // reused right away for the heading cell.
            IWParagraph paragraph = section.AddParagraph();

            IWTable table = section.Body.AddTable();
            // ResetCells(1, 1) gives a single-cell table that acts as a container for the heading
            // paragraph.
            table.ResetCells(1, 1);
            // The chapter counter is raised and the sub-heading counter cleared before
            // getNumberFormat(1) runs two lines below. This ordering means the heading text is
            // built from the updated counters.
            heading1Count++;
            heading2Count = 0;
            table.TableFormat.Borders.BorderType = BorderStyle.None;
            paragraph = table[0, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(getNumberFormat(1) + Report.Rep_terms_condition);
            // The "Heading1" style is applied after the text is appended, so it covers the number
            // prefix and the title.
            paragraph.ApplyStyle("Heading1");

            IWTable table2 = section.Body.AddTable();
            // A two-by-two grid: column 0 holds the labels and column 1 the values, with the tool
            // name in row 0 and the version in row 1.
            table2.ResetCells(2, 2);
            table2.TableFormat.Borders.BorderType = BorderStyle.None;
            paragraph = table2[0, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_tool_name);

            paragraph = table2[0, 1].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Localization.Splash_appName);

            paragraph = table2[1, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_tool_ver);

            paragraph = table2[1, 1].AddParagraph() as WParagraph;
            // The value shown is taken from the splash version string by splitting on single
            // spaces and dropping the first token.
            string appName = Localization.Splash_appVersion;
            string[] strner = appName.Split(' ');
            if (strner != null)
            {
                // Example with made-up tokens: "a b c" gives 3 parts and yields "b c". "a b c d"
                // gives 4 parts and also yields "b c", so the fourth part is dropped. "a b" yields
                // "b".
                switch (strner.Count())
                {
                    case 3:
                    case 4:
                        appName = strner[1].ToString() + " " + strner[2].ToString();
                        break;
                    case 2:
                        appName = strner[1].ToString();
                        break;
                    // One token (no space at all) or five or more tokens produce an empty value
                    // cell. Consecutive spaces create empty tokens, which raise the count.
                    default:
                        appName = string.Empty;
                        break;
                }
            }
            else
            {
                appName = string.Empty;
            }
            text = paragraph.AppendText(appName);

            string filePath;
            // Loads every library record known to the library manager. Entries are later matched
            // against usedLibraries by file name.
            ObservableCollection<LibraryMetaData> files = LibraryManagerDA.GetAllLibraries(out filePath);
            // The library block is written only when the manager returned at least one record and
            // the report has at least one used library; otherwise the output goes straight to the
            // disclaimer.
            if (files != null && files.Count > 0 && usedLibraries.Count>0)
            {
                table2 = section.Body.AddTable();
                // Two rows with text only in row 1, so the "library" caption sits one row below
                // the table start. The same two-row pattern is used for the disclaimer captions
                // further down.
                table2.ResetCells(2, 1);
                paragraph = table2[1, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_library);
                table2.TableFormat.Borders.BorderType = BorderStyle.None;

                table2 = section.Body.AddTable();
                // One header row, one row per used library and one trailing row. For example,
                // three used libraries give 3 + 2 = 5 rows, indices 0 to 4.
                table2.ResetCells(usedLibraries.Count + 2, 2);
                // Hairline borders make this the only bordered table in the terms chapter.
                table2.TableFormat.Borders.BorderType = BorderStyle.Hairline;
                paragraph = table2[0, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_library_name);

                paragraph = table2[0, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_library_version);
                // Both header cells get a light grey fill of RGB 192, 192, 192.
                table2.Rows[0].Cells[0].CellFormat.BackColor = Color.FromArgb(0xC0, 0xC0, 0xC0);
                table2.Rows[0].Cells[1].CellFormat.BackColor = Color.FromArgb(0xC0, 0xC0, 0xC0);

                // k is the next data row to fill and starts below the header row.
                int k = 1;
                foreach (string lib in usedLibraries)
                {
                    // Finds the first record whose LibraryFileName equals the used name exactly,
                    // using an ordinal, case-sensitive comparison. Names with no record are
                    // skipped.
                    LibraryMetaData data = files.FirstOrDefault(x => x.LibraryFileName.Equals(lib));
                    if (data != null)
                    {
                        paragraph = table2[k, 0].AddParagraph() as WParagraph;
                        // The library name is passed through wrapText1 with the cell width and the
                        // "Arial" font name before it is appended, while the version goes in as
                        // is.
                        text = paragraph.AppendText(wrapText1(data.LibraryName, table2[k, 0].Width, "Arial"));

                        paragraph = table2[k, 1].AddParagraph() as WParagraph;
                        text = paragraph.AppendText(data.LibraryVersion);
                        // k advances only on a match. For example, if one of three used names has
                        // no record, rows 3 and 4 stay without text.
                        k++;
                    }
                }
                // The trailing row, at index Count + 1, always receives an empty paragraph,
                // however many rows were filled.
                paragraph = table2[usedLibraries.Count + 1, 0].AddParagraph();
            }
            table2 = section.Body.AddTable();
            table2.ResetCells(2, 1);
            table2.TableFormat.Borders.BorderType = BorderStyle.None;
            paragraph = table2[1, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_disclaimer_text);

            table2 = section.Body.AddTable();
            // Three bullet rows: column 0 holds an indented dash and column 1 the text of one
            // "may" item.
            table2.ResetCells(3, 2);
            table2.TableFormat.Borders.BorderType = BorderStyle.None;
            paragraph = table2[0, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText("    -");

            paragraph = table2[0, 1].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_disclaimer_text_may1);
            // Each row sets its own cell widths. The dash column reuses headerRowHeight as its
            // width, and the text column is fixed at 450 points.
            table2[0, 0].Width = headerRowHeight;
            table2[0, 1].Width = 450;

            paragraph = table2[1, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText("    -");

            paragraph = table2[1, 1].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_disclaimer_text_may2);
            table2[1, 0].Width = headerRowHeight;
            table2[1, 1].Width = 450;

            paragraph = table2[2, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText("    -");

            paragraph = table2[2, 1].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_disclaimer_text_may3);
            table2[2, 0].Width = headerRowHeight;
            table2[2, 1].Width = 450;

            table2 = section.Body.AddTable();
            // A one-cell table holding a single space, which separates the "may" list from the
            // "may not" caption.
            table2.ResetCells(1, 1);
            table2.TableFormat.Borders.BorderType = BorderStyle.None;
            paragraph = table2[0, 0].AddParagraph() as WParagraph;
            paragraph.AppendText(" ");

            table2 = section.Body.AddTable();
            table2.ResetCells(1, 1);
            table2.TableFormat.Borders.BorderType = BorderStyle.None;
            paragraph = table2[0, 0].AddParagraph() as WParagraph;

            text = paragraph.AppendText(Report.Rep_disclaimer_text_maynot);

            table2 = section.Body.AddTable();
            // Four bullet rows in the same dash-and-text layout and with the same widths as the
            // "may" list.
            table2.ResetCells(4, 2);
            table2.TableFormat.Borders.BorderType = BorderStyle.None;
            paragraph = table2[0, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText("    -");

            paragraph = table2[0, 1].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_disclaimer_text_maynot1);
            table2[0, 0].Width = headerRowHeight;
            table2[0, 1].Width = 450;

            paragraph = table2[1, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText("    -");

            paragraph = table2[1, 1].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_disclaimer_text_maynot2);
            table2[1, 0].Width = headerRowHeight;
            table2[1, 1].Width = 450;

            paragraph = table2[2, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText("    -");

            paragraph = table2[2, 1].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_disclaimer_text_maynot3);
            table2[2, 0].Width = headerRowHeight;
            table2[2, 1].Width = 450;

            paragraph = table2[3, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText("    -");

            paragraph = table2[3, 1].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_disclaimer_text_maynot4);
            table2[3, 0].Width = headerRowHeight;
            table2[3, 1].Width = 450;

            table2 = section.Body.AddTable();
            // Two rows with text in row 1 only, giving a gap row before the closing disclaimer
            // paragraph.
            table2.ResetCells(2, 1);
            table2.TableFormat.Borders.BorderType = BorderStyle.None;
            paragraph = table2[1, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_disclaimer_text1);

            // The parameter is reassigned, so everything after this point goes into the new
            // section returned by addSection rather than the one passed in.
            section = addSection(doc);

            table = section.Body.AddTable();
            table.ResetCells(1, 1);
            // The second chapter heading advances the same counter, so its number is one higher
            // than the terms heading.
            heading1Count++;
            heading2Count = 0;
            table.TableFormat.Borders.BorderType = BorderStyle.None;
            paragraph = table[0, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(getNumberFormat(1) + Report.Rep_ccf);
            paragraph.ApplyStyle("Heading1");
            // Usable text width is page width minus both margins. For a 612-point page with
            // 72-point margins that is 612 - 144 = 468 points. The width comes from the new
            // section's page setup.
            float tableWidth = section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right);
            // The ISO13849_1 branch lays out four-column tables through setFormat, and every other
            // standard falls through to the IEC layout below.
            if (projController.CurrentProject.ProjectStandard == Standard.ISO13849_1)
            {
                table = section.Body.AddTable();
                table.ResetCells(1, 1);
                // Opening a sub-heading raises heading2Count and clears heading3Count before
                // getNumberFormat(2) builds its number.
                heading2Count++;
                heading3Count = 0;
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(getNumberFormat(2) + Report.Rep_ccf_iso);
                paragraph.ApplyStyle("Heading2");

                table = section.Body.AddTable();
                table.ResetCells(1, 1);
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                paragraph = table[0, 0].AddParagraph() as WParagraph;
                // A measure title joins an ID, a closing parenthesis and the title text in one
                // bold run. Each group below starts with the same pattern and a 10-point extra
                // left indent.
                var text2 = paragraph.AppendText(Report.Rep_CCS_Iso_ID_1 + ") " + Report.Rep_CCF_Iso_1);
                text2.CharacterFormat.Bold = true;
                // Extra space before is set only on this first title, which separates the
                // checklist from the sub-heading.
                paragraph.ParagraphFormat.BeforeSpacing = 10;
                paragraph.ParagraphFormat.LeftIndent += 10;

                table = section.Body.AddTable();
                // In the four-column layout, column 0 carries a sub-item ID, column 1 a fixed
                // literal value, column 2 the item text, and column 3 nested detail lines.
                table.ResetCells(1, 4);
                setFormat(table, 1, tableWidth, 1);
                paragraph = table[0, 1].AddParagraph() as WParagraph;
                // The value in column 1 is a fixed literal string written as is, like every value
                // in the checklist tables.
                text = paragraph.AppendText("15");

                paragraph = table[0, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCF_Iso_1_1);
                // The false flag matches tables whose column 0 stays empty. The tables below that
                // fill column 0 with an ID pass true instead.
                setFormat(table, 1, false);

                table = section.Body.AddTable();
                // Four detail rows sit in column 3 only, and both setFormat calls use the second
                // level, as for the other detail tables.
                table.ResetCells(4, 4);
                setFormat(table, 0, tableWidth, 4);
                setFormat(table, 2, false);
                paragraph = table[0, 3].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCF_Iso_1_1_1);

                paragraph = table[1, 3].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCF_Iso_1_1_2);

                paragraph = table[2, 3].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCF_Iso_1_1_3);

                paragraph = table[3, 3].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCF_Iso_1_1_4);

                table = section.Body.AddTable();
                table.ResetCells(1, 1);
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text2 = paragraph.AppendText(Report.Rep_CCS_Iso_ID_2 + ") " + Report.Rep_CCF_Iso_2);
                text2.CharacterFormat.Bold = true;
                paragraph.ParagraphFormat.LeftIndent += 10;

                table = section.Body.AddTable();
                table.ResetCells(1, 4);
                setFormat(table, 1, tableWidth, 1);
                // Here both setFormat calls precede the cell text, while the first group applied
                // the boolean form after filling. Both orders appear in this method.
                setFormat(table, 1, false);
                paragraph = table[0, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("20");

                paragraph = table[0, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCF_Iso_2_1);

                table = section.Body.AddTable();
                table.ResetCells(1, 4);
                // Detail tables below are one row each, with setFormat at level 2 and text only in
                // column 3.
                setFormat(table, 2, tableWidth, 1);
                setFormat(table, 2, false);
                paragraph = table[0, 3].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCF_Iso_2_1_1);

                table = section.Body.AddTable();
                table.ResetCells(1, 4);
                setFormat(table, 2, tableWidth, 1);
                setFormat(table, 2, false);
                paragraph = table[0, 3].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCF_Iso_2_2);
                // An extra empty paragraph is added to column 1 with zero spacing after it. The
                // same step follows the Rep_CCF_Iso_2_3 line below.
                paragraph = table[0, 1].AddParagraph();
                paragraph.ParagraphFormat.AfterSpacing = 0f;

                table = section.Body.AddTable();
                table.ResetCells(1, 4);
                setFormat(table, 2, tableWidth, 1);
                setFormat(table, 2, false);
                paragraph = table[0, 3].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCF_Iso_2_2_1);

                table = section.Body.AddTable();
                table.ResetCells(1, 4);
                setFormat(table, 2, tableWidth, 1);
                setFormat(table, 2, false);
                paragraph = table[0, 3].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCF_Iso_2_3);
                paragraph = table[0, 1].AddParagraph();
                paragraph.ParagraphFormat.AfterSpacing = 0f;

                table = section.Body.AddTable();
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                table.ResetCells(1, 1);
                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text2 = paragraph.AppendText(Report.Rep_CCS_Iso_ID_3
                     + ") " + Report.Rep_CCF_Iso_3);
                text2.CharacterFormat.Bold = true;
                paragraph.ParagraphFormat.LeftIndent += 10;

                table = section.Body.AddTable();
                // Two scored sub-items in one table, each with its own ID in column 0, so
                // setFormat gets a row count of 2 and the true flag.
                table.ResetCells(2, 4);
                setFormat(table, 1, tableWidth, 2);
                setFormat(table, 1, true);

                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iso_ID_3_1 + ")");
                // The sub-item ID cells get the same 10-point extra indent as the group titles.
                paragraph.ParagraphFormat.LeftIndent += 10;

                paragraph = table[0, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("15");

                paragraph = table[0, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCF_Iso_3_1);

                paragraph = table[1, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iso_ID_3_2 + ")");
                paragraph.ParagraphFormat.LeftIndent += 10;

                paragraph = table[1, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("5");

                paragraph = table[1, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCF_Iso_3_2);

                table = section.Body.AddTable();
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                table.ResetCells(1, 1);
                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text2 = paragraph.AppendText(Report.Rep_CCS_Iso_ID_4
                      + ") " + Report.Rep_CCF_Iso_4);
                text2.CharacterFormat.Bold = true;
                paragraph.ParagraphFormat.LeftIndent += 10;

                table = section.Body.AddTable();
                table.ResetCells(1, 4);
                setFormat(table, 1, tableWidth, 1);
                setFormat(table, 1, false);

                paragraph = table[0, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("5");

                paragraph = table[0, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCF_Iso_4_1);

                table = section.Body.AddTable();
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                table.ResetCells(1, 1);
                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text2 = paragraph.AppendText(Report.Rep_CCS_Iso_ID_5
                      + ") " + Report.Rep_CCF_Iso_5);
                text2.CharacterFormat.Bold = true;
                paragraph.ParagraphFormat.LeftIndent += 10;

                table = section.Body.AddTable();
                table.ResetCells(1, 4);
                setFormat(table, 1, tableWidth, 1);
                setFormat(table, 1, false);

                paragraph = table[0, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("5");

                paragraph = table[0, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCF_Iso_5_1);

                table = section.Body.AddTable();
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                table.ResetCells(1, 1);
                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text2 = paragraph.AppendText(Report.Rep_CCS_Iso_ID_6
                     + ") " + Report.Rep_CCF_Iso_6);
                text2.CharacterFormat.Bold = true;
                paragraph.ParagraphFormat.LeftIndent += 10;

                table = section.Body.AddTable();
                table.ResetCells(1, 4);
                setFormat(table, 1, tableWidth, 1);
                // The value is written before the ID here. Each cell is addressed by row and
                // column, so the fill order does not change the layout.
                setFormat(table, 1, true);

                paragraph = table[0, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("25");

                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iso_ID_6_1 + ")");
                paragraph.ParagraphFormat.LeftIndent += 10;


                paragraph = table[0, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCF_Iso_6_1);

                // The second sub-item of this group goes in its own one-row table instead of a
                // second row, formatted with the same calls.
                table = section.Body.AddTable();
                table.ResetCells(1, 4);
                setFormat(table, 1, tableWidth, 1);
                setFormat(table, 1, true);

                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iso_ID_6_2 + ")");
                paragraph.ParagraphFormat.LeftIndent += 10;

                paragraph = table[0, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("10");

                paragraph = table[0, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCF_Iso_6_2);

                table = section.Body.AddTable();
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                table.ResetCells(2, 1);
                paragraph = table[1, 0].AddParagraph();

                paragraph.AppendText("     " + Localization.ISO_Copyright).CharacterFormat.FontSize = 8f;
            }
            else
            {
                // The IEC layout uses the same sub-heading counter handling as the ISO branch.
                table = section.Body.AddTable();
                table.ResetCells(1, 1);
                heading2Count++;
                heading3Count = 0;
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(getNumberFormat(2) + Report.Rep_ccf_iec);
                paragraph.ApplyStyle("Heading2");
                table = section.Body.AddTable();
                table.ResetCells(1, 1);
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                paragraph = table[0, 0].AddParagraph() as WParagraph;
                // Group headings in this branch are single bold runs without an ID prefix; the IDs
                // appear in column 0 of each row.
                var text2 = paragraph.AppendText(Report.Rep_CCS_Iec_h1);
                text2.CharacterFormat.Bold = true;
                paragraph.ParagraphFormat.BeforeSpacing = 10;
                paragraph.ParagraphFormat.LeftIndent += 10;

                table = section.Body.AddTable();
                // Three columns per row: ID, fixed literal value, and item text. This table is
                // borderless, and its widths are set by the loop below.
                table.ResetCells(4, 3);
                table.TableFormat.Borders.BorderType = BorderStyle.None;

                for (int i = 0; i < 4; i++)
                {
                    // Widths split the usable width 1:1:10. With 468 points that is 39, 39 and 390
                    // points. Each row is set on its own because widths are per cell.
                    table.Rows[i].Cells[0].Width = tableWidth / 12;
                    table.Rows[i].Cells[1].Width = tableWidth / 12;
                    table.Rows[i].Cells[2].Width = tableWidth * 10 / 12;
                }

                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_ID_1_a + ")");
                paragraph.ParagraphFormat.LeftIndent += 10;

                paragraph = table[0, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("5");

                paragraph = table[0, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_1_a);

                paragraph = table[1, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_ID_1_b + ")");
                paragraph.ParagraphFormat.LeftIndent += 10;

                paragraph = table[1, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("10");

                paragraph = table[1, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_1_b);

                paragraph = table[2, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_ID_2 + ")");
                paragraph.ParagraphFormat.LeftIndent += 10;

                paragraph = table[2, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("5");

                paragraph = table[2, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_2);

                paragraph = table[3, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_ID_3 + ")");
                paragraph.ParagraphFormat.LeftIndent += 10;

                paragraph = table[3, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("5");

                paragraph = table[3, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_3);

                table = section.Body.AddTable();
                table.ResetCells(1, 1);
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text2 = paragraph.AppendText(Report.Rep_CCS_Iec_h2);
                text2.CharacterFormat.Bold = true;
                paragraph.ParagraphFormat.LeftIndent += 10;

                // The second group has four rows with the same three-column split.
                table = section.Body.AddTable();
                table.ResetCells(4, 3);
                table.TableFormat.Borders.BorderType = BorderStyle.None;

                for (int i = 0; i < 4; i++)
                {
                    table.Rows[i].Cells[0].Width = tableWidth / 12;
                    table.Rows[i].Cells[1].Width = tableWidth / 12;
                    table.Rows[i].Cells[2].Width = tableWidth * 10 / 12;
                }

                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_ID_4 + ")");
                paragraph.ParagraphFormat.LeftIndent += 10;

                paragraph = table[0, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("8");

                paragraph = table[0, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_4);

                paragraph = table[1, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_ID_5 + ")");
                paragraph.ParagraphFormat.LeftIndent += 10;

                paragraph = table[1, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("10");

                paragraph = table[1, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_5);

                paragraph = table[2, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_ID_6 + ")");
                paragraph.ParagraphFormat.LeftIndent += 10;

                paragraph = table[2, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("10");

                paragraph = table[2, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_6);

                paragraph = table[3, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_ID_7 + ")");
                paragraph.ParagraphFormat.LeftIndent += 10;

                paragraph = table[3, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("10");

                paragraph = table[3, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_7);

                table = section.Body.AddTable();
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                table.ResetCells(1, 1);
                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text2 = paragraph.AppendText(Report.Rep_CCS_Iec_h3);
                text2.CharacterFormat.Bold = true;
                paragraph.ParagraphFormat.LeftIndent += 10;

                // A one-row table. Its widths are set after the cells are filled, which gives the
                // same result because each cell is sized directly.
                table = section.Body.AddTable();
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                table.ResetCells(1, 3);

                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_ID_8 + ")");
                paragraph.ParagraphFormat.LeftIndent += 10;

                paragraph = table[0, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("2");

                paragraph = table[0, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_8);

                // The loop runs once, for row 0 only, the table's single row.
                for (int i = 0; i < 1; i++)
                {
                    table.Rows[i].Cells[0].Width = tableWidth / 12;
                    table.Rows[i].Cells[1].Width = tableWidth / 12;
                    table.Rows[i].Cells[2].Width = tableWidth * 10 / 12;
                }

                table = section.Body.AddTable();
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                table.ResetCells(1, 1);
                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text2 = paragraph.AppendText(Report.Rep_CCS_Iec_h4);
                text2.CharacterFormat.Bold = true;
                paragraph.ParagraphFormat.LeftIndent += 10;

                table = section.Body.AddTable();
                // Two rows, with each row's widths set by its own one-pass loop after that row is
                // filled.
                table.ResetCells(2, 3);
                table.TableFormat.Borders.BorderType = BorderStyle.None;

                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_ID_9 + ")");
                paragraph.ParagraphFormat.LeftIndent += 10;

                paragraph = table[0, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("9");

                paragraph = table[0, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_9);
                for (int i = 0; i < 1; i++)
                {
                    table.Rows[i].Cells[0].Width = tableWidth / 12;
                    table.Rows[i].Cells[1].Width = tableWidth / 12;
                    table.Rows[i].Cells[2].Width = tableWidth * 10 / 12;
                }
                paragraph = table[1, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_ID_10 + ")");
                paragraph.ParagraphFormat.LeftIndent += 10;

                paragraph = table[1, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("9");

                paragraph = table[1, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_10);

                // Covers row 1 only, since the loop runs from 1 to below 2.
                for (int i = 1; i < 2; i++)
                {
                    table.Rows[i].Cells[0].Width = tableWidth / 12;
                    table.Rows[i].Cells[1].Width = tableWidth / 12;
                    table.Rows[i].Cells[2].Width = tableWidth * 10 / 12;
                }

                table = section.Body.AddTable();
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                table.ResetCells(1, 1);
                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text2 = paragraph.AppendText(Report.Rep_CCS_Iec_h5);
                text2.CharacterFormat.Bold = true;
                paragraph.ParagraphFormat.LeftIndent += 10;

                table = section.Body.AddTable();
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                // A single-row group with the same column split, widths applied after the text.
                table.ResetCells(1, 3);

                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_ID_11 + ")");
                paragraph.ParagraphFormat.LeftIndent += 10;

                paragraph = table[0, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("4");

                paragraph = table[0, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_11);
                for (int i = 0; i < 1; i++)
                {
                    table.Rows[i].Cells[0].Width = tableWidth / 12;
                    table.Rows[i].Cells[1].Width = tableWidth / 12;
                    table.Rows[i].Cells[2].Width = tableWidth * 10 / 12;
                }

                table = section.Body.AddTable();
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                table.ResetCells(1, 1);
                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text2 = paragraph.AppendText(Report.Rep_CCS_Iec_h6);
                text2.CharacterFormat.Bold = true;
                paragraph.ParagraphFormat.LeftIndent += 10;

                table = section.Body.AddTable();
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                // Two rows filled and sized the same way as the earlier two-row group.
                table.ResetCells(2, 3);

                paragraph = table[0, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_ID_12 + ")");
                paragraph.ParagraphFormat.LeftIndent += 10;

                paragraph = table[0, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("9");

                paragraph = table[0, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_12);
                for (int i = 0; i < 1; i++)
                {
                    table.Rows[i].Cells[0].Width = tableWidth / 12;
                    table.Rows[i].Cells[1].Width = tableWidth / 12;
                    table.Rows[i].Cells[2].Width = tableWidth * 10 / 12;
                }
                paragraph = table[1, 0].AddParagraph() as WParagraph;
                // The ID is appended without storing the range in the text field, unlike the other
                // ID cells.
                paragraph.AppendText(Report.Rep_CCS_Iec_ID_13 + ")");
                paragraph.ParagraphFormat.LeftIndent += 10;

                paragraph = table[1, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText("9");

                paragraph = table[1, 2].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_CCS_Iec_13);

                for (int i = 1; i < 2; i++)
                {
                    table.Rows[i].Cells[0].Width = tableWidth / 12;
                    table.Rows[i].Cells[1].Width = tableWidth / 12;
                    table.Rows[i].Cells[2].Width = tableWidth * 10 / 12;
                }

                table = section.Body.AddTable();
                table.TableFormat.Borders.BorderType = BorderStyle.None;
                table.ResetCells(2, 1);
                paragraph = table[1, 0].AddParagraph();
                paragraph.AppendText("     " + Localization.IEC_Copyright).CharacterFormat.FontSize = 8f;
            }
        }
    }
}
