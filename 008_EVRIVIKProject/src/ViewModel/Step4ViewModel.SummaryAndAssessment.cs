/*
 * Writes two report sections into a Syncfusion DocIO Word document: a summary of the current
 * project's zones, safety functions, subsystems and channel elements, and an assessment page with
 * approval boxes and a signature block. Both methods take project data from the ProjectController
 * singleton and append tables to the body of the section passed in. Each opens with a borderless
 * one-cell table holding a Heading1 title, changing the shared heading counters first. In the
 * summary, padding from appendExtraSpace and longNameLength sizes each channel-row cell to the
 * element's longest field before wrapText1 wraps it.
 */
using System;
using System.Linq;
using EVRIVIK.Model;
using EVRIVIK.Controller;
using EVRIVIK.Utilities;
using Syncfusion.DocIO.DLS;

namespace EVRIVIK.Project.ViewModel
{
    public partial class Step4ViewModel : ViewModelBase
    {
        /// <summary>
        /// Builds the summary as many separate tables rather than one: a grey ten-column header,
        /// then single-cell tables for zone and safety function names, one ten-column row per
        /// subsystem, and one multi-row table per non-empty channel. The columns only line up if
        /// these ten-column tables share cell widths.
        /// </summary>
        private void summary(WordDocument doc, IWSection section)
        {
            // heading
            string name, version, publishdate;
            ProjectController cont = ProjectController.GetInstance;
            IWTable table = section.Body.AddTable();
            table.ResetCells(1, 1);
            // The counters are updated before getNumberFormat(1) builds the heading prefix, and
            // the sub-heading counter restarts at zero for this section.
            heading1Count++;
            heading2Count = 0;
            // With borders removed, the heading table shows only the styled title.
            table.TableFormat.Borders.BorderType = BorderStyle.None;

            var par1 = table[0, 0].AddParagraph() as WParagraph;

            text = par1.AppendText(getNumberFormat(1) + Report.Rep_summary);
            par1.ApplyStyle("Heading1");

            // Column order here fixes where values go below: 0 subsystem or channel label, 1
            // element name, 2 library, 3 manufacturer, 4 category, 5 group, 6 device name, 7 use
            // case, 8 identifier, 9 part number. Each header cell is shaded grey with RGB
            // 192,192,192.
            IWTable Outtable = section.Body.AddTable();
            Outtable.ResetCells(1, 10);
            var par = Outtable[0, 0].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_step3_properties_ssName);
            Outtable.Rows[0].Cells[0].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);

            par = Outtable[0, 1].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_element_name);
            Outtable.Rows[0].Cells[1].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);

            par = Outtable[0, 2].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_splash_library);
            Outtable.Rows[0].Cells[2].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);

            par = Outtable[0, 3].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_device_properties_manufacturer);
            Outtable.Rows[0].Cells[3].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);

            par = Outtable[0, 4].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_device_cat);
            Outtable.Rows[0].Cells[4].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);

            par = Outtable[0, 5].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_device_group);
            Outtable.Rows[0].Cells[5].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);

            par = Outtable[0, 6].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_device_name);
            Outtable.Rows[0].Cells[6].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);

            par = Outtable[0, 7].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_usecase_properties_name);
            Outtable.Rows[0].Cells[7].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);

            par = Outtable[0, 8].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_device_properties_identifier);
            Outtable.Rows[0].Cells[8].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);

            par = Outtable[0, 9].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_part_number);
            Outtable.Rows[0].Cells[9].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);

            // Safety functions of every zone are written; IsUseZone only decides whether a row
            // with the zone name precedes them.
            foreach (Zone zone in cont.CurrentProject.Zones)
            {
                if (cont.CurrentProject.IsUseZone)
                {
                    Outtable = section.Body.AddTable();
                    Outtable.ResetCells(1, 1);
                    par = Outtable[0, 0].AddParagraph() as WParagraph;
                    text = par.AppendText(wrapText1(zone.Name,Outtable[0,0].Width,"Arial"));
                }
                foreach (SafetyFunction safe_function in zone.SafetyFunctions)
                {
                    Outtable = section.Body.AddTable();
                    Outtable.ResetCells(1, 1);
                    par = Outtable[0, 0].AddParagraph() as WParagraph;
                    // The text is wrapped to the width of the new table's single cell.
                    text = par.AppendText(wrapText1(safe_function.DisplayName, Outtable[0, 0].Width, "Arial"));
                    foreach (Subsystem element in safe_function.Subsystems)
                    {
                        // A subsystem row puts its name in column 0 and leaves column 1 empty;
                        // columns 2 to 9 are filled only for library subsystems.
                        Outtable = section.Body.AddTable();
                        Outtable.ResetCells(1, 10);
                        par = Outtable[0, 0].AddParagraph() as WParagraph;
                        text = par.AppendText(wrapText1(element.Name, Outtable[0, 0].Width, "Arial"));

                        if (element.FromLib)
                        {
                            par = Outtable[0, 2].AddParagraph() as WParagraph;
                            // The string returned by GetLibraryVersionFromName is appended
                            // directly after the library name.
                            text = par.AppendText(element.DeviceLibraryName + EVRIVIK.Project.Common.LibraryManagerHelper.GetLibraryVersionFromName(element.DeviceLibrary, out name, out version, out publishdate));

                            par = Outtable[0, 3].AddParagraph() as WParagraph;
                            text = par.AppendText(element.DeviceManufacturer);

                            par = Outtable[0, 4].AddParagraph() as WParagraph;
                            text = par.AppendText(element.DeviceCategory);

                            par = Outtable[0, 5].AddParagraph() as WParagraph;
                            text = par.AppendText(element.DeviceGroup);

                            par = Outtable[0, 6].AddParagraph() as WParagraph;
                            text = par.AppendText(appendVersionToName(element));

                            par = Outtable[0, 7].AddParagraph() as WParagraph;
                            text = par.AppendText(element.UsecaseName);

                            par = Outtable[0, 8].AddParagraph() as WParagraph;
                            text = par.AppendText(element.DeviceIdentifier);

                            par = Outtable[0, 9].AddParagraph() as WParagraph;
                            text = par.AppendText(element.DevicePartNumber);
                        }
                        // j is the channel's position in the subsystem and picks its label on the
                        // channel's first row.
                        if (element.Channels.Count > 0)
                        {
                            int j = 0;
                            foreach (Channel channels in element.Channels)
                            {
                                // A table is added only for a channel with elements. For an empty
                                // channel the inner loop does not run, but j still advances, so
                                // the next channel's label follows its position rather than a
                                // count of channels shown.
                                if (channels.Elements.Count > 0)
                                {
                                    Outtable = section.Body.AddTable();
                                    // One table row per element of the channel, ten columns
                                    // matching the header.
                                    Outtable.ResetCells(channels.Elements.Count, 10);
                                }
                                int i = 0;
                                foreach (Element element1 in channels.Elements)
                                {
                                    // Only the first row of the first two channels gets a label
                                    // ("Channel 1", "Channel 2"); channels from position 2 onward
                                    // have no label.
                                    if (i == 0 && j == 0)
                                    {
                                        par = Outtable[i, 0].AddParagraph() as WParagraph;
                                        par.AppendText(Localization.Channel + " 1");
                                    }
                                    else if (i == 0 && j == 1)
                                    {
                                        par = Outtable[i, 0].AddParagraph() as WParagraph;
                                        par.AppendText(Localization.Channel + " 2");
                                    }
                                    // len is the longest of the element's field lengths, and every
                                    // cell in this row is padded to it. Example: Name "PLC" and
                                    // manufacturer "Acme Corp" give len 9, so the name becomes
                                    // "PLC" plus six spaces before wrapping.
                                    int len = longNameLength(element1);
                                    par = Outtable[i, 1].AddParagraph() as WParagraph;
                                    // The element name is written for every element; columns 2 to
                                    // 9 only when it comes from a library.
                                    text = par.AppendText(wrapText1(appendExtraSpace(element1.Name, len), Outtable[i, 1].Width, "Arial"));

                                    if (element1.FromLib)
                                    {
                                        par = Outtable[i, 2].AddParagraph() as WParagraph;
                                        // Library name and version string are combined before
                                        // padding, so the padding covers the whole cell text.
                                        string temp = element1.DeviceLibraryName + EVRIVIK.Project.Common.LibraryManagerHelper.GetLibraryVersionFromName(element1.DeviceLibrary, out name, out version, out publishdate);
                                        text = par.AppendText(wrapText1(appendExtraSpace(temp, len), Outtable[i, 2].Width, "Arial"));

                                        par = Outtable[i, 3].AddParagraph() as WParagraph;
                                        text = par.AppendText(wrapText1(appendExtraSpace(element1.DeviceManufacturer, len), Outtable[i, 3].Width, "Arial"));

                                        par = Outtable[i, 4].AddParagraph() as WParagraph;
                                        text = par.AppendText(wrapText1(appendExtraSpace(element1.DeviceCategory, len), Outtable[i, 4].Width, "Arial"));

                                        par = Outtable[i, 5].AddParagraph() as WParagraph;
                                        text = par.AppendText(wrapText1(appendExtraSpace(element1.DeviceGroup, len), Outtable[i, 5].Width, "Arial"));

                                        par = Outtable[i, 6].AddParagraph() as WParagraph;
                                        text = par.AppendText(wrapText1(appendExtraSpace(appendVersionToName(element1), len), Outtable[i, 6].Width, "Arial"));

                                        par = Outtable[i, 7].AddParagraph() as WParagraph;
                                        text = par.AppendText(wrapText1(appendExtraSpace(element1.UsecaseName, len), Outtable[i, 7].Width, "Arial"));

                                        par = Outtable[i, 8].AddParagraph() as WParagraph;
                                        text = par.AppendText(wrapText1("" + appendExtraSpace(element1.DeviceIdentifier, len), Outtable[i, 8].Width, "Arial"));

                                        par = Outtable[i, 9].AddParagraph() as WParagraph;
                                        text = par.AppendText(wrapText1(appendExtraSpace(element1.DevicePartNumber, len), Outtable[i, 9].Width, "Arial"));
                                    }
                                    i++;
                                }
                                j++;
                            }
                        }
                    } // end for each element
                }
            }
        }


        /// <summary>
        /// Returns the greatest Length among nine strings: library name, manufacturer, category,
        /// group, versioned device name, use case, identifier, part number and element name. Each
        /// of these must be non-null because Length is read directly, and summary calls this for
        /// every channel element, library-based or not.
        /// </summary>
        private static int longNameLength(Element element)
        {
            int maxlength = element.DeviceLibraryName.Length;
            if (maxlength < element.DeviceManufacturer.Length)
                maxlength = element.DeviceManufacturer.Length;
            if (maxlength < element.DeviceCategory.Length)
                maxlength = element.DeviceCategory.Length;
            if (maxlength < element.DeviceGroup.Length)
                maxlength = element.DeviceGroup.Length;
            // The versioned name from appendVersionToName is measured, since that is the text
            // written in column 6.
            string temp = appendVersionToName(element);
            if (maxlength < temp.Length)
                maxlength = temp.Length;
            if (maxlength < element.UsecaseName.Length)
                maxlength = element.UsecaseName.Length;
            if (maxlength < element.DeviceIdentifier.Length)
                maxlength = element.DeviceIdentifier.Length;
            if (maxlength < element.DevicePartNumber.Length)
                maxlength = element.DevicePartNumber.Length;
            if (maxlength < element.Name.Length)
                maxlength = element.Name.Length;
            return maxlength;
        }

        /// <summary>
        /// Pads with trailing spaces up to maxlength. Null becomes an empty string with no padding,
        /// and a string already at or beyond maxlength is returned unchanged. Example: "ab" with 5
        /// gives "ab" plus three spaces; "abcdef" with 5 stays "abcdef".
        /// </summary>
        private static string appendExtraSpace(string inputstring, int maxlength)
        {
            if (inputstring != null && maxlength > inputstring.Length)
                return inputstring.PadRight(maxlength, ' ');
            else if (inputstring == null)
                return string.Empty;
            else
                return inputstring;
        }

        /// <summary>
        /// Writes the assessment section: numbered heading, a statement naming the project's
        /// standard, approve and not-approve boxes, then a reviewer and signature block, and
        /// finally calls line.
        /// </summary>
        private void Assessment(IWSection section)
        {
            ProjectController cont = ProjectController.GetInstance;

            //heading

            IWTable table = section.Body.AddTable();
            table.ResetCells(1, 1);
            // The counters change the same way as in summary, so this heading gets the next
            // top-level number.
            heading1Count++;
            heading2Count = 0;
            table.TableFormat.Borders.BorderType = BorderStyle.None;

            var par1 = table[0, 0].AddParagraph() as WParagraph;

            text = par1.AppendText(getNumberFormat(1) + Report.Rep_assesment);
            par1.ApplyStyle("Heading1");

            IWTable table1 = section.Body.AddTable();
            // Six rows, but text goes only into rows 1 and 3; the other rows get nothing here.
            table1.ResetCells(6, 1);
            table1.TableFormat.Borders.BorderType = BorderStyle.None;

            par1 = table1[1, 0].AddParagraph() as WParagraph;
            // Only ISO13849_1 selects the ISO wording; any other standard value gets the IEC
            // wording.
            if (cont.CurrentProject.ProjectStandard == Utilities.Standard.ISO13849_1)
                text = par1.AppendText(Report.Rep_assesment_text + " " + Report.Rep_ISO_Standard);
            else
                text = par1.AppendText(Report.Rep_assesment_text + " " + Report.Rep_IEC_Standard);

            par1 = table1[3, 0].AddParagraph() as WParagraph;
            // The two boxes share one paragraph, separated by four tabs.
            text = par1.AppendText(("[ ]" + Report.Rep_approved + "\t\t\t\t[ ]" + Report.Rep_not_approved));

            IWTable table2 = section.Body.AddTable();
            // Three rows by two columns: row 0 gets nothing here, row 1 holds the reviewers on the
            // left and a signature underline on the right, and row 2 holds their captions.
            table2.ResetCells(3, 2);
            table2.TableFormat.Borders.BorderType = BorderStyle.None;

            par1 = table2[1, 0].AddParagraph() as WParagraph;
            // Reviewers are wrapped using the width of cell [0,0], the first column, though the
            // text goes into row 1.
            text = par1.AppendText(wrapText1(cont.CurrentProject.Reviewers,table2[0,0].Width,"Arial"));
            // Bold applies only to the text run holding the reviewers, not to the caption below
            // it.
            text.CharacterFormat.Bold = true;

            par1 = table2[2, 0].AddParagraph() as WParagraph;
            text = par1.AppendText(Report.Rep_Name_approvers);

            par1 = table2[1, 1].AddParagraph() as WParagraph;
            text = par1.AppendText("___________________");
            // Right alignment puts the underline, and the caption under it, at the outer edge of
            // the second column.
            par1.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Right;

            par1 = table2[2, 1].AddParagraph() as WParagraph;
            text = par1.AppendText(Report.Rep_signature);
            par1.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Right;


            // Called after the signature block, so whatever line adds comes after it in the
            // section.
            line(section);
        }




    }
}
