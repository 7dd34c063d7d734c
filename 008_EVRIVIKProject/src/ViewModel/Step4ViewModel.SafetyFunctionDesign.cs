/// <summary>
/// Description         : Step-4 view hel will be used to create design document 
/// Sec                 : 5.4
/// Spec                : EVRIVIK SW-Detailed design
/// Traceability        : Requirements- EVRIVIK_BDD_01_ADC_Req_Spec_V1.1.doc, EVRIVIK_BDD_01_SafFunRequ_V1.1.doc, 
///                     : EVRIVIK_BDD_01_SafFunRequ_V1.1.doc
/// </summary>

using System;
using System.ComponentModel;
using System.Globalization;
using System.IO.IsolatedStorage;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocIO;
using System.Drawing;
using System.Windows.Controls;

using EVRIVIK.Controller;
using EVRIVIK.Model;
using EVRIVIK.Project.View;
using EVRIVIK.Utilities;

namespace EVRIVIK.Project.ViewModel
{
    public partial class Step4ViewModel : ViewModelBase
    {
        /// <summary>
        /// Method to create Safetyfunction performance ISO 
        /// </summary>
        /// <param name="section"></param>
        void SF_Performance_ISO(IWSection section)
        {
            ProjectController controller = ProjectController.GetInstance;

            // A borderless one-cell table holds the section heading, so the heading sits in a
            // table cell rather than directly in the section body; the borders are cleared a few
            // lines below.
            IWTable table1 = section.Body.AddTable();
            table1.ResetCells(1, 1);

            // When Safety_func is true, the performance section is a level-2 heading, so the
            // level-2 counter advances and level 3 restarts. Otherwise it is a level-1 heading,
            // and level 1 advances while level 2 restarts. The counters must change before
            // getNumberFormat is called below, so the heading text is built from the updated
            // values.
            if (Safety_func)
            {
                heading2Count += 1;
                heading3Count = 0;
            }
            else
            {
                heading1Count += 1;
                heading2Count = 0;
            }

            IWParagraph paragraph1 = table1[0, 0].AddParagraph();
            table1.TableFormat.Borders.BorderType = BorderStyle.None;

            // The heading level chosen here must match the counter branch above:
            // getNumberFormat(2) with Heading2 when Safety_func is set, getNumberFormat(1) with
            // Heading1 otherwise.
            if (Safety_func)
            {
                text = paragraph1.AppendText(getNumberFormat(2) + Report.Rep_safetyfun_performance); paragraph1.ApplyStyle("Heading2");
            }
            else
            {
                text = paragraph1.AppendText(getNumberFormat(1) + Report.Rep_safetyfun_performance); paragraph1.ApplyStyle("Heading1");
            }

            // colw is one ninth of the usable page width (page width minus left and right
            // margins). The name column takes 3*colw and the six other columns take colw each, so
            // together they span the full text width. For example, 612 wide with 72 margins gives
            // 468/9 = 52, a 156-wide name column and 52-wide data columns.
            float colw = (section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right)) / 9;

            // This separate one-row, seven-column table carries only the grey column captions.
            // Each zone's data rows go into tables added later, so the caption row appears once
            // for the whole section.
            IWTable perf_table = section.Body.AddTable();
            perf_table.ResetCells(1, 7);
            paragraph1 = perf_table[0, 0].AddParagraph(); text = paragraph1.AppendText(Report.Rep_safety_name);
            perf_table.Rows[0].Cells[0].CellFormat.BackColor = Color.FromArgb(192, 192, 192); perf_table[0, 0].Width = 3 * colw;
            paragraph1 = perf_table[0, 1].AddParagraph(); text = paragraph1.AppendText(Report.Rep_target_pl);
            perf_table.Rows[0].Cells[1].CellFormat.BackColor = Color.FromArgb(192, 192, 192); perf_table[0, 1].Width = colw;
            paragraph1 = perf_table[0, 2].AddParagraph(); text = paragraph1.AppendText(Report.Rep_acheived_pl);
            perf_table.Rows[0].Cells[2].CellFormat.BackColor = Color.FromArgb(192, 192, 192); perf_table[0, 2].Width = colw;
            // The second AppendText returns the run holding only "D", so the subscript format
            // applies to that letter and "PFH" stays normal.
            paragraph1 = perf_table[0, 3].AddParagraph(); text = paragraph1.AppendText("PFH"); text = paragraph1.AppendText("D"); text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            perf_table.Rows[0].Cells[3].CellFormat.BackColor = Color.FromArgb(192, 192, 192); perf_table[0, 3].Width = colw;
            paragraph1 = perf_table[0, 4].AddParagraph(); text = paragraph1.AppendText(Report.Rep_target_acheived);
            perf_table.Rows[0].Cells[4].CellFormat.BackColor = Color.FromArgb(192, 192, 192); perf_table[0, 4].Width = colw;
            paragraph1 = perf_table[0, 5].AddParagraph(); text = paragraph1.AppendText(Report.Rep_lowest_time_subsys);
            perf_table.Rows[0].Cells[5].CellFormat.BackColor = Color.FromArgb(192, 192, 192); perf_table[0, 5].Width = colw;
            paragraph1 = perf_table[0, 6].AddParagraph(); text = paragraph1.AppendText(Report.Rep_lowest_time_ele);
            perf_table.Rows[0].Cells[6].CellFormat.BackColor = Color.FromArgb(192, 192, 192); perf_table[0, 6].Width = colw;

            // Each zone contributes an optional name row and then its own data table, appended in
            // zone order directly after the caption table.
            foreach (Zone zone in controller.CurrentProject.Zones)
            {
                // The zone name is written only when the project uses zones; otherwise the zone
                // tables follow one another with no separator.
                if (proj1.CurrentProject.IsUseZone)
                {
                    perf_table = section.Body.AddTable();
                    perf_table.ResetCells(1, 1);
                    // wrapText1 receives the cell's width as it is right after ResetCells, because
                    // no explicit width is assigned to this cell.
                    paragraph1 = perf_table[0, 0].AddParagraph(); text = paragraph1.AppendText(wrapText1(zone.Name, perf_table[0, 0].Width, "Arial"));
                }

                // The table gets one row per safety function in the zone, and i below walks those
                // rows. The row count and the loop must stay in step, or the indexer will address
                // rows that do not exist.
                perf_table = section.Body.AddTable();
                perf_table.ResetCells(zone.SafetyFunctions.Count, 7);
                int i = 0;
                foreach (SafetyFunction sf in zone.SafetyFunctions)
                {
                    // The name is wrapped against the cell's width before the width is set to
                    // 3*colw on the next line, so wrapping uses the width that ResetCells gave the
                    // cell.
                    paragraph1 = perf_table[i, 0].AddParagraph(); text = paragraph1.AppendText(wrapText1(sf.DisplayName, perf_table[i, 0].Width, "Arial"));
                    perf_table[i, 0].Width = 3 * colw;
                    paragraph1 = perf_table[i, 1].AddParagraph(); text = paragraph1.AppendText(sf.RequiredPL.ToString());
                    perf_table[i, 1].Width = colw;
                    paragraph1 = perf_table[i, 2].AddParagraph();
                    // A performance level equal to the enum member "_" is shown as
                    // Localization.default_string instead of the enum name. Any other value is
                    // printed through ToString().
                    if (sf.Performancelevel == Utilities.PerformanceLevel._)
                    {
                        text = paragraph1.AppendText(Localization.default_string);
                    }
                    else
                    {
                        text = paragraph1.AppendText(sf.Performancelevel.ToString());
                    }

                    perf_table[i, 2].Width = colw;

                    paragraph1 = perf_table[i, 3].AddParagraph();
                    // The custom format "0.##E0" keeps up to two decimals and a bare exponent, so
                    // 0.0000000123 prints as "1.23E-8" and 0.00000025 as "2.5E-7". The current
                    // culture supplies the decimal separator, and the unit text follows after a
                    // space.
                    text = paragraph1.AppendText(sf.PfhdValue.ToString("0.##E0", CultureInfo.CurrentCulture) + " " + Localization.Step3_subsystem_PFHd_unit);
                    perf_table[i, 3].Width = colw;

                    paragraph1 = perf_table[i, 4].AddParagraph();
                    // The comparison uses the enum's underlying order: "yes" is written when the
                    // required level does not exceed the achieved level.
                    if (sf.RequiredPL <= sf.Performancelevel)
                        text = paragraph1.AppendText(Report.Rep_yes);
                    else
                        text = paragraph1.AppendText(Report.Rep_not);

                    perf_table[i, 4].Width = colw;


                    // The two minimum scans start at 999999999, and only values below that are
                    // recorded. The satisfied flags separate "no value found" from a real minimum,
                    // so an empty scan prints the default string instead of the start value.
                    bool s1_satisfied = false; bool s2_satisfied = false;
                    double s1_lowest = 999999999; double s2_lowest = 999999999;
                    foreach (Subsystem ss in sf.Subsystems)
                    {
                        // s1 tracks the smallest TM over all subsystems of the safety function.
                        // For example, TM values 20 and 10 leave s1_lowest at 10.
                        if (ss.TM < s1_lowest) { s1_lowest = ss.TM; s1_satisfied = true; }
                        // Only subsystems with at least one channel are searched for elements.
                        // Subsystems without channels still count toward the subsystem minimum
                        // above.
                        if (ss.Channels.Count > 0)
                        {
                            foreach (Channel ch in ss.Channels)
                            {
                                foreach (Element ele in ch.Elements)
                                {
                                    // s2 is the smallest element T1 across every element of every
                                    // channel of every subsystem, so it can come from a different
                                    // subsystem than s1.
                                    if (ele.T1 < s2_lowest) { s2_lowest = ele.T1; s2_satisfied = true; }
                                }
                            }
                        }
                    }
                    paragraph1 = perf_table[i, 5].AddParagraph();
                    // The minima print with double.ToString() under the current culture, with no
                    // fixed format, unlike the PFHd column.
                    if (s1_satisfied)
                        text = paragraph1.AppendText(s1_lowest.ToString());
                    else
                        text = paragraph1.AppendText(Localization.default_string);

                    perf_table[i, 5].Width = colw;

                    paragraph1 = perf_table[i, 6].AddParagraph();
                    if (s2_satisfied)
                        text = paragraph1.AppendText(s2_lowest.ToString());
                    else
                        text = paragraph1.AppendText(Localization.default_string);

                    perf_table[i, 6].Width = colw;

                    // The row index resets to 0 for every zone because each zone has its own
                    // table.
                    i++;
                }
            }
        }


        /// <summary>
        /// Builds the same performance section as SF_Performance_ISO, but for IEC 62061: it shows
        /// required SIL and SILCL instead of performance levels and takes the subsystem minimum
        /// from T1 rather than TM.
        /// </summary>
        void SF_Performance_IEC(IWSection section)
        {
            // The heading counter logic below mirrors the ISO variant: level 2 under Safety_func,
            // level 1 otherwise, with the next level reset.
            ProjectController Pro = ProjectController.GetInstance;

            IWTable table1 = section.Body.AddTable();
            table1.ResetCells(1, 1);

            if (Safety_func)
            {
                heading2Count += 1;
                heading3Count = 0;
            }
            else
            {
                heading1Count += 1;
                heading2Count = 0;
            }


            IWParagraph paragraph1 = table1[0, 0].AddParagraph();
            table1.TableFormat.Borders.BorderType = BorderStyle.None;
            if (Safety_func)
            {
                text = paragraph1.AppendText(getNumberFormat(2) + Report.Rep_safetyfun_performance);
                paragraph1.ApplyStyle("Heading2");
            }
            else
            {
                text = paragraph1.AppendText(getNumberFormat(1) + Report.Rep_safetyfun_performance);
                paragraph1.ApplyStyle("Heading1");
            }
            // Unlike the ISO variant, an empty paragraph separates the heading table from the
            // caption table.
            section.AddParagraph();

            IWTable perf_table = section.Body.AddTable();
            perf_table.ResetCells(1, 7);
            float colw = (section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right)) / 9;

            paragraph1 = perf_table[0, 0].AddParagraph(); text = paragraph1.AppendText(Report.Rep_safety_name);
            perf_table.Rows[0].Cells[0].CellFormat.BackColor = Color.FromArgb(192, 192, 192); perf_table[0, 0].Width = 3 * colw;
            paragraph1 = perf_table[0, 1].AddParagraph(); text = paragraph1.AppendText(Report.Rep_target_sil);
            perf_table.Rows[0].Cells[1].CellFormat.BackColor = Color.FromArgb(192, 192, 192); perf_table[0, 1].Width = colw;
            paragraph1 = perf_table[0, 2].AddParagraph(); text = paragraph1.AppendText(Report.Rep_acheived_sil);
            perf_table.Rows[0].Cells[2].CellFormat.BackColor = Color.FromArgb(192, 192, 192); perf_table[0, 2].Width = colw;
            paragraph1 = perf_table[0, 3].AddParagraph(); text = paragraph1.AppendText("PFH"); text = paragraph1.AppendText("D"); text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            perf_table.Rows[0].Cells[3].CellFormat.BackColor = Color.FromArgb(192, 192, 192); perf_table[0, 3].Width = colw;
            paragraph1 = perf_table[0, 4].AddParagraph(); text = paragraph1.AppendText(Report.Rep_target_acheived);
            perf_table.Rows[0].Cells[4].CellFormat.BackColor = Color.FromArgb(192, 192, 192); perf_table[0, 4].Width = colw;
            paragraph1 = perf_table[0, 5].AddParagraph(); text = paragraph1.AppendText(Report.Rep_lowest_time_subsys);
            perf_table.Rows[0].Cells[5].CellFormat.BackColor = Color.FromArgb(192, 192, 192); perf_table[0, 5].Width = colw;
            paragraph1 = perf_table[0, 6].AddParagraph(); text = paragraph1.AppendText(Report.Rep_lowest_time_ele);
            perf_table.Rows[0].Cells[6].CellFormat.BackColor = Color.FromArgb(192, 192, 192); perf_table[0, 6].Width = colw;

            foreach (Zone zone in Pro.CurrentProject.Zones)
            {
                // In this variant, the zone flag and the zone list both come from the same
                // ProjectController instance.
                if (Pro.CurrentProject.IsUseZone)
                {
                    perf_table = section.Body.AddTable();
                    perf_table.ResetCells(1, 1);
                    paragraph1 = perf_table[0, 0].AddParagraph(); text = paragraph1.AppendText(wrapText1(zone.Name, perf_table[0, 0].Width, "Arial"));
                }
                int i = 0;
                perf_table = section.Body.AddTable();
                // One row per safety function in this zone; i, declared just above, indexes these
                // rows and restarts at 0 for each zone.
                perf_table.ResetCells(zone.SafetyFunctions.Count, 7);

                foreach (SafetyFunction sf in zone.SafetyFunctions)
                {


                    paragraph1 = perf_table[i, 0].AddParagraph(); text = paragraph1.AppendText(wrapText1(sf.DisplayName, perf_table[i, 0].Width, "Arial"));
                    perf_table[i, 0].Width = 3 * colw;
                    // RequiredSIL is printed through its enum ToString(). The achieved SILCL
                    // follows, with the "_" member shown as the default string.
                    paragraph1 = perf_table[i, 1].AddParagraph(); text = paragraph1.AppendText(sf.RequiredSIL.ToString());
                    perf_table[i, 1].Width = colw;
                    paragraph1 = perf_table[i, 2].AddParagraph();

                    if (sf.SILCL == Utilities.SILCL._)
                    {
                        text = paragraph1.AppendText(Localization.default_string);
                    }
                    else
                    {
                        text = paragraph1.AppendText(sf.SILCL.ToString());
                    }
                    perf_table[i, 2].Width = colw;

                    paragraph1 = perf_table[i, 3].AddParagraph();
                    text = paragraph1.AppendText(sf.PfhdValue.ToString("0.##E0", CultureInfo.CurrentCulture) + " " + Localization.Step3_subsystem_PFHd_unit);
                    perf_table[i, 3].Width = colw;

                    paragraph1 = perf_table[i, 4].AddParagraph();
                    // The same ordered enum comparison as the ISO variant: "yes" when RequiredSIL
                    // is at most SILCL.
                    if (sf.RequiredSIL <= sf.SILCL)
                        text = paragraph1.AppendText(Report.Rep_yes);
                    else
                        text = paragraph1.AppendText(Report.Rep_not);

                    perf_table[i, 4].Width = colw;

                    // The sentinel and flags work as in the ISO variant. A safety function with no
                    // subsystems leaves both flags false, and both columns show the default
                    // string.
                    double s1_lowest = 999999999; double s2_lowest = 999999999;
                    bool s1_satisfied = false; bool s2_satisfied = false;

                    foreach (Subsystem ss in sf.Subsystems)
                    {
                        // The subsystem minimum here reads ss.T1, whereas the ISO table reads
                        // ss.TM. The element minimum reads e.T1 in both.
                        if (ss.T1 < s1_lowest) { s1_lowest = ss.T1; s1_satisfied = true; }
                        if (ss.Channels.Count > 0)
                        {
                            foreach (Channel ch in ss.Channels)
                            {
                                foreach (Element e in ch.Elements)
                                {
                                    if (e.T1 < s2_lowest) { s2_lowest = e.T1; s2_satisfied = true; }
                                }
                            }
                        }
                    }
                    paragraph1 = perf_table[i, 5].AddParagraph();
                    if (s1_satisfied)
                        text = paragraph1.AppendText(s1_lowest.ToString());
                    else
                        text = paragraph1.AppendText(Localization.default_string);

                    perf_table[i, 5].Width = colw;

                    paragraph1 = perf_table[i, 6].AddParagraph();
                    if (s2_satisfied)
                        text = paragraph1.AppendText(s2_lowest.ToString());
                    else
                        text = paragraph1.AppendText(Localization.default_string);

                    perf_table[i, 6].Width = colw;

                    i++;
                }
            }
        }

        /// <summary>
        /// Writes the level-1 "safety function design" heading that SafetyFunctionDesign's
        /// subsection headings sit under.
        /// </summary>
        void SafetyFunctionDesign_header(IWSection section)
        {
            ProjectController Pro = ProjectController.GetInstance;

            IWTable table1 = section.Body.AddTable();
            table1.ResetCells(1, 1);
            // Level 1 advances and level 2 restarts before the number prefix is built, so the zone
            // or safety-function headings that follow are numbered from the start under this
            // heading.
            heading1Count += 1;
            heading2Count = 0;

            IWParagraph paragraph1 = table1[0, 0].AddParagraph();
            text = paragraph1.AppendText(getNumberFormat(1) + Report.Rep_safety_func_design);
            table1.TableFormat.Borders.BorderType = BorderStyle.None;

            // The Heading1 style is applied after the text is appended; the borderless single-cell
            // table works as the heading container, as elsewhere in this file.
            paragraph1.ApplyStyle("Heading1");
        }

        /// <summary>
        /// Method to Create Safetyfunction Design
        /// </summary>
        /// <param name="document"></param>
        /// <param name="section"></param>
        void SafetyFunctionDesign(WordDocument document, IWSection section)
        {
            ProjectController Pro = ProjectController.GetInstance;
            IWParagraph paragraph;
            IWTable table1;
            // first suppresses the spacer paragraph before the first zone only, so zones are
            // separated by exactly one empty paragraph.
            bool first = true;
            int sfe_count;
            foreach (Zone zone in proj1.CurrentProject.Zones)
            {
                // sfe_count restarts for each zone, so the first safety function of a zone gets no
                // leading spacer paragraph and each later one gets one.
                sfe_count = 0;
                if (!first)
                {
                    section.AddParagraph();
                }
                first = false;


                // With zones in use, each zone gets a level-2 heading "number + zone label: name".
                // Level 3 restarts, so the safety functions in the zone are numbered from the
                // start.
                if (proj1.CurrentProject.IsUseZone)
                {
                    table1 = section.Body.AddTable();
                    table1.ResetCells(1, 1);
                    heading2Count += 1;
                    heading3Count = 0;
                    // The zone heading cell is set to twoCoumntableWidth before wrapping, so
                    // wrapText1 breaks the text against that width in the Heading2 font.
                    table1[0, 0].Width = twoCoumntableWidth;
                    paragraph = table1[0, 0].AddParagraph();

                    string zo = getNumberFormat(2) + Report.Rep_zone + ": " + zone.Name;
                    text = paragraph.AppendText(wrapText1(zo, table1[0, 0].Width, heading2Style.CharacterFormat.FontName));
                    table1.TableFormat.Borders.BorderType = BorderStyle.None;
                    paragraph.ApplyStyle("Heading2");
                }

                foreach (SafetyFunction sf in zone.SafetyFunctions)
                {
                    if (sfe_count != 0)
                    {
                        paragraph = section.AddParagraph();
                    }
                    sfe_count++;

                    table1 = section.Body.AddTable();

                    // The safety-function heading table has one row, or two when logical diagrams
                    // are included; the second row holds the diagram sub-heading.
                    int row_size = 1;
                    if (IsLogicalDiagramsIncl)
                        row_size = 2;

                    table1.ResetCells(row_size, 1);

                    paragraph = table1[0, 0].AddParagraph();
                    // heading3Count advances for every safety function whether or not zones are
                    // used, and level 4 restarts. The diagram and composition headings under this
                    // function therefore count from 1: the diagram takes 1 and the composition
                    // header 2 when both appear.
                    heading3Count += 1;
                    heading4Count = 0;
                    table1.TableFormat.Borders.BorderType = BorderStyle.None;
                    // Without zones, the safety function is the second heading level in the
                    // document, so it uses the Heading2 style and font, although the number prefix
                    // is still taken at level 3. With zones it drops to Heading3.
                    if (!proj1.CurrentProject.IsUseZone)
                    {
                        text = paragraph.AppendText(wrapText1(getNumberFormat(3) + sf.SafetyFunctionName, table1[0, 0].Width, heading2Style.CharacterFormat.FontName));
                        paragraph.ApplyStyle("Heading2");
                    }
                    else
                    {
                        text = paragraph.AppendText(wrapText1(getNumberFormat(3) + sf.SafetyFunctionName, table1[0, 0].Width, heading3Style.CharacterFormat.FontName));
                        paragraph.ApplyStyle("Heading3");
                    }

                    if (IsLogicalDiagramsIncl)
                    {
                        // The level-4 counter advances only for the diagram heading. The
                        // composition header below advances it again, so the two get consecutive
                        // values.
                        heading4Count += 1;
                        paragraph = table1[1, 0].AddParagraph();
                        table1.TableFormat.Borders.BorderType = BorderStyle.None;
                        string block_dia = getNumberFormat(4) + sf.SafetyFunctionName + ": " + Report.Rep_logicaldia;

                        // The diagram heading is always one style level below the safety-function
                        // heading: Heading3 without zones, Heading4 with zones.
                        if (!proj1.CurrentProject.IsUseZone)
                        {
                            text = paragraph.AppendText(wrapText1(block_dia, table1[1, 0].Width, heading3Style.CharacterFormat.FontName));

                            paragraph.ApplyStyle("Heading3");

                        }
                        else
                        {
                            text = paragraph.AppendText(wrapText1(block_dia, table1[1, 0].Width, heading4Style.CharacterFormat.FontName));

                            paragraph.ApplyStyle("Heading4");
                        }
                        // Block_diagram runs only when the function has subsystems, after a spacer
                        // paragraph; otherwise only the diagram heading appears.
                        if (sf.Subsystems.Count > 0)
                        {
                            section.AddParagraph();
                            Block_diagram(document, section, sf);
                        }
                    }

                    // The composition block appears when either the composition-table option or
                    // the description option is enabled. Both standard checks below are plain ifs,
                    // and a project with neither standard gets nothing here.
                    if ((IsCompSSystemsIncl || IsCompDescIncl))
                    {
                        if (Pro.CurrentProject.ProjectStandard == Standard.ISO13849_1)
                        {
                            // The ISO branch always writes the composition header first. The
                            // composition table follows only when IsCompSSystemsIncl is set.
                            SafetyComposition_isoheader(section, sf);

                            if (IsCompSSystemsIncl)
                            {
                                safetyfunction_composition_iso(section, sf);
                            }

                            // With the table option but no descriptions, each subsystem that has
                            // channels gets its internal composition here. When descriptions are
                            // on, the same call happens inside the description loop instead, so it
                            // is never written twice.
                            if (IsCompSSystemsIncl && !IsCompDescIncl)
                            {
                                foreach (Subsystem ss in sf.Subsystems)
                                {
                                    if (ss.Channels != null && ss.Channels.Count > 0)
                                    {
                                        subsystem_internal_composition_iso(section, ss);
                                    }
                                }
                            }

                            if (IsCompDescIncl)
                            {
                                // A spacer separates the composition table from the first
                                // subsystem description, but only when a table was drawn and there
                                // is at least one subsystem to describe.
                                if (IsCompSSystemsIncl && sf.Subsystems.Count > 0) { section.AddParagraph(); }

                                // sa_first places one spacer paragraph between consecutive
                                // subsystem descriptions, with none before the first.
                                bool sa_first = true;
                                foreach (Subsystem ss in sf.Subsystems)
                                {
                                    if (!sa_first)
                                    {
                                        section.AddParagraph();
                                    }

                                    sa_first = false;

                                    // For ISO, each subsystem is described in this order: library
                                    // data, performance, settings, references, then internal
                                    // composition and elements. The IEC branch omits the settings
                                    // step.
                                    subsystem_librarydata(section, ss, sf);

                                    subsys_performance_iso(section, ss, sf);

                                    subsys_setting(section, ss);


                                    // References are written only when Refernce_list is enabled.
                                    // Attachments come before URLs, and each list is written only
                                    // if it has entries.
                                    if (Refernce_list)
                                    {
                                        if (ss.AttachmentsList.Count > 0)
                                        {
                                            // In format 0, an empty paragraph precedes the
                                            // attachment block.
                                            if (selectedFormat == 0)
                                                section.AddParagraph();

                                            AttachmentDetails(section, ss.AttachmentsList, ss.DisplayName);
                                        }
                                        if (ss.URLsList.Count > 0)
                                        {
                                            // In format 0, the URL block gets its own spacer only
                                            // when no attachment block (and so no spacer) came
                                            // before it, keeping at most one spacer ahead of the
                                            // references.
                                            if (selectedFormat == 0 && ss.AttachmentsList.Count < 1)
                                                section.AddParagraph();

                                            URLDetails(section, ss.URLsList, ss.DisplayName);
                                        }
                                    }

                                    // Element descriptions and the internal composition need
                                    // channels. A null or empty channel list skips both.
                                    if (ss.Channels != null && ss.Channels.Count > 0)
                                    {
                                        if (IsCompSSystemsIncl) { subsystem_internal_composition_iso(section, ss); }

                                        bool c_first = true;
                                        foreach (Channel ch in ss.Channels)
                                        {
                                            foreach (Element e in ch.Elements)
                                            {
                                                // c_first puts a spacer before every element except
                                                // the first. The first element also gets one when an
                                                // internal composition table was just written,
                                                // separating it from that table. c_first is per
                                                // subsystem, not per channel, so elements in later
                                                // channels are also separated.
                                                if (IsCompSSystemsIncl && c_first) { section.AddParagraph(); }
                                                else if (!c_first) { section.AddParagraph(); }
                                                c_first = false;

                                                // Each element is described by its library data,
                                                // then its overall ISO values, then its own
                                                // references. The reference rules are the same as
                                                // for subsystems.
                                                element_librarydata(section, e);

                                                overall_element_iso(section, e);

                                                if (Refernce_list)
                                                {
                                                    if (e.AttachmentsList.Count > 0)
                                                    {
                                                        if (selectedFormat == 0)
                                                            section.AddParagraph();

                                                        AttachmentDetails(section, e.AttachmentsList, e.DisplayName);
                                                    }
                                                    if (e.URLsList.Count > 0)
                                                    {
                                                        if (selectedFormat == 0 && e.AttachmentsList.Count < 1)
                                                            section.AddParagraph();

                                                        URLDetails(section, e.URLsList, e.DisplayName);
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The IEC branch mirrors the ISO one with IEC-specific calls:
                        // Safetyfunction_iecheader, the IEC composition and internal composition,
                        // subsys_performance_iec and overall_elements_iec. It has no settings
                        // step.
                        if (Pro.CurrentProject.ProjectStandard == Utilities.Standard.IEC62061)
                        {

                            Safetyfunction_iecheader(section, sf);

                            if (IsCompSSystemsIncl)
                            {
                                safetyfunction_composition_iec(section, sf);
                            }

                            if (IsCompSSystemsIncl && !IsCompDescIncl)
                            {
                                foreach (Subsystem ss in sf.Subsystems)
                                {
                                    if (ss.Channels != null && ss.Channels.Count > 0)
                                    {
                                        subsystem_internal_composition_iec(section, ss);
                                    }
                                }
                            }

                            if (IsCompDescIncl)
                            {
                                // As in the ISO branch, a spacer separates the composition table
                                // from the descriptions only when a table exists and there are
                                // subsystems.
                                if (IsCompSSystemsIncl && sf.Subsystems.Count > 0) { section.AddParagraph(); }
                                bool sa_first = true;
                                foreach (Subsystem ss in sf.Subsystems)
                                {
                                    if (!sa_first)
                                    {
                                        section.AddParagraph();
                                    }

                                    sa_first = false;

                                    subsystem_librarydata(section, ss, sf);

                                    // No settings table follows the IEC performance block; the
                                    // references come directly after it.
                                    subsys_performance_iec(section, ss, sf);

                                    if (Refernce_list)
                                    {
                                        if (ss.AttachmentsList.Count > 0)
                                        {
                                            if (selectedFormat == 0)
                                                section.AddParagraph();

                                            AttachmentDetails(section, ss.AttachmentsList, ss.DisplayName);
                                        }
                                        if (ss.URLsList.Count > 0)
                                        {
                                            if (selectedFormat == 0 && ss.AttachmentsList.Count < 1)
                                                section.AddParagraph();

                                            URLDetails(section, ss.URLsList, ss.DisplayName);
                                        }
                                    }

                                    if (ss.Channels != null && ss.Channels.Count > 0)
                                    {
                                        // The internal composition is written here only when the
                                        // composition-table option is on; the matching call in the
                                        // table-only path above covers the case without
                                        // descriptions.
                                        if (IsCompSSystemsIncl)
                                        {
                                            subsystem_internal_composition_iec(section, ss);
                                        }

                                        bool c_first = true;
                                        foreach (Channel ch in ss.Channels)
                                        {
                                            foreach (Element e in ch.Elements)
                                            {
                                                // Same spacer rule as the ISO branch: before the
                                                // first element only after a composition table, and
                                                // before every later element of the subsystem.
                                                if (IsCompSSystemsIncl && c_first) { section.AddParagraph(); }
                                                else if (!c_first) { section.AddParagraph(); }
                                                c_first = false;

                                                element_librarydata(section, e);

                                                overall_elements_iec(section, e);

                                                if (Refernce_list)
                                                {
                                                    if (e.AttachmentsList.Count > 0)
                                                    {
                                                        if (selectedFormat == 0)
                                                            section.AddParagraph();

                                                        AttachmentDetails(section, e.AttachmentsList, e.DisplayName);
                                                    }
                                                    if (e.URLsList.Count > 0)
                                                    {
                                                        if (selectedFormat == 0 && e.AttachmentsList.Count < 1)
                                                            section.AddParagraph();

                                                        URLDetails(section, e.URLsList, e.DisplayName);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Method to create Safetyfunction composition iec
        /// </summary>
        /// <param name="section"></param>
        /// <param name="sf"></param>
        void Safetyfunction_iecheader(IWSection section, SafetyFunction sf)
        {
            // The leading empty paragraph separates this header from whatever the safety function
            // wrote before it, such as the diagram or the function heading.
            IWParagraph paragraph = section.AddParagraph();
            ProjectController Pro = ProjectController.GetInstance;

            IWTable table1 = section.Body.AddTable();
            table1.ResetCells(1, 1);
            // Only the level-4 counter advances, and nothing below it is reset.
            // SafetyFunctionDesign clears level 4 per safety function, so this header takes the
            // next value after the diagram heading, or the first value when no diagram is
            // included.
            heading4Count += 1;
            paragraph = table1[0, 0].AddParagraph();
            // Here the safety-function name is substituted into Report.Rep_ss_composition alone,
            // and the number prefix is concatenated in front of the result.
            string sfcom = getNumberFormat(4) + String.Format(Report.Rep_ss_composition, sf.SafetyFunctionName);
            table1.TableFormat.Borders.BorderType = BorderStyle.None;

            // The header style sits one level below the safety-function heading: Heading4 with
            // zones and Heading3 without. The text is wrapped using the matching style's font
            // name.
            if (Pro.CurrentProject.IsUseZone)
            {
                paragraph.AppendText(wrapText1(sfcom, table1[0, 0].Width, heading4Style.CharacterFormat.FontName));

                paragraph.ApplyStyle("Heading4");
            }
            else
            {
                paragraph.AppendText(wrapText1(sfcom, table1[0, 0].Width, heading3Style.CharacterFormat.FontName));

                paragraph.ApplyStyle("Heading3");
            }
        }

        /// <summary>
        /// Method to create Safetyfunction Composition header for ISO
        /// </summary>
        /// <param name="section"></param>
        /// <param name="sf"></param>
        void SafetyComposition_isoheader(IWSection section, SafetyFunction sf)
        {
            // The ISO composition header is built like the IEC one: spacer paragraph, borderless
            // one-cell table, level-4 counter advanced with nothing reset.
            IWParagraph paragraph = section.AddParagraph();
            ProjectController Pro = ProjectController.GetInstance;

            IWTable table1 = section.Body.AddTable();
            table1.ResetCells(1, 1);
            heading4Count += 1;
            paragraph = table1[0, 0].AddParagraph();

            // In this variant the number prefix is joined to Report.Rep_ss_composition before
            // String.Format runs, so the combined text is used as the format pattern and the name
            // fills its placeholder.
            string sfcom = String.Format(getNumberFormat(4) + Report.Rep_ss_composition, sf.SafetyFunctionName);
            table1.TableFormat.Borders.BorderType = BorderStyle.None;

            // As in the IEC header, zones select the Heading4 style and font, and otherwise
            // Heading3, keeping this header one level below the safety-function heading.
            if (Pro.CurrentProject.IsUseZone)
            {
                paragraph.AppendText(wrapText1(sfcom, table1[0, 0].Width, heading4Style.CharacterFormat.FontName));

                paragraph.ApplyStyle("Heading4");
            }
            else
            {
                paragraph.AppendText(wrapText1(sfcom, table1[0, 0].Width, heading3Style.CharacterFormat.FontName));

                paragraph.ApplyStyle("Heading3");
            }
        }
    }
}
