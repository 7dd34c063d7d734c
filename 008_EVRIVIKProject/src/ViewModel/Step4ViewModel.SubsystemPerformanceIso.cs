/*
 * Writes the ISO 13849 part of a report for one subsystem into a Syncfusion DocIO section, as
 * label and value tables appended to the section body in order. subsys_performance_iso takes the
 * computed PL, PFHd, MTTFd and Lifetime from the root attributes of the XML that GetSSPaneData
 * returns. It takes everything else from the Subsystem's own flags and strings. It writes a header
 * table with a gray merged title row, a ten-row detail table, and a fault exclusion table only in
 * fault exclusion mode. subsys_setting adds a similar header and a one-row symmetrization table.
 * Both methods give labels one third and values two thirds of the printable width, and both reuse
 * the class's text field and read finalReportType.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Xml;
using EVRIVIK.Controller;
using EVRIVIK.Model;
using EVRIVIK.Utilities;
using Syncfusion.DocIO.DLS;

namespace EVRIVIK.Project.ViewModel
{
    using Category = EVRIVIK.Utilities.Category;

    public partial class Step4ViewModel : ViewModelBase
    {
        #region Output of ISO13849
        /// <summary>
        /// Builds the performance block for subsystem ss within safety function sf, and returns
        /// early if the pane XML or its root element is null.
        /// </summary>
        private void subsys_performance_iso(IWSection section, Subsystem ss, SafetyFunction sf)
        {
            ProjectController ctrl = ProjectController.GetInstance;
            IWTable itable = section.Body.AddTable();
            IWParagraph paragraph;
            // The root element's attributes are printed as they are, with no formatting; this
            // method does no calculation of its own.
            XmlDocument doc = GetSSPaneData(ss, true, sf);
            if (doc == null) return;
            XmlElement root = doc.DocumentElement;
            if (root == null) return;

            // One third of the printable width is the unit for every column. For example, a 612 pt
            // page with 72 pt margins gives 468 / 3 = 156, so labels are 156 wide and values 312
            // wide.
            float itablewidth = (section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right)) / 3; //3 colums in first table
            // Two rows, two columns: row 0 gets an empty paragraph and row 1 holds the gray title,
            // and both rows are later merged into single cells.
            itable.ResetCells(2, 2);

            //2.3 System part
            paragraph = itable[0, 0].AddParagraph() as WParagraph;

            //Part name
            paragraph = itable[1, 0].AddParagraph() as WParagraph;
            // text is a field shared across the class, so it always points at the most recently
            // appended run; the Bold setting below applies to this title run.
            text = paragraph.AppendText(Report.Rep_overall_subsys);
            // Both cells of the title row are shaded because they become one merged cell, and each
            // half keeps its own format.
            itable.Rows[1].Cells[0].CellFormat.BackColor = Color.FromArgb(0xC0, 0xC0, 0xC0);
            itable.Rows[1].Cells[1].CellFormat.BackColor = Color.FromArgb(0xC0, 0xC0, 0xC0);

            text.CharacterFormat.Bold = true;

            ((WTextBody)itable[0, 1]).AddParagraph().ParagraphFormat.AfterSpacing = 0;
            ((WTextBody)itable[1, 1]).AddParagraph().ParagraphFormat.AfterSpacing = 0;

            // For report type 0 every width gets an extra 0.3, so with the 156 unit a label is
            // 156.3 and a value is 312.3. Any other type uses the exact values.
            if (finalReportType == 0)
            {
                itable[0, 0].Width = itablewidth + 0.3f;
                itable[1, 0].Width = itablewidth + 0.3f;
                itable[0, 1].Width = itablewidth * 2 + 0.3f;
                itable[1, 1].Width = itablewidth * 2 + 0.3f;
            }
            else
            {
                itable[0, 0].Width = itablewidth;
                itable[1, 0].Width = itablewidth;
                itable[0, 1].Width = itablewidth * 2;
                itable[1, 1].Width = itablewidth * 2;
            }


            // Start on the first cell and Continue on the second join each row into a single cell.
            // Both cells need the setting, or the row stays split.
            itable.Rows[0].Cells[0].CellFormat.HorizontalMerge = CellMerge.Start;
            itable.Rows[0].Cells[1].CellFormat.HorizontalMerge = CellMerge.Continue;

            itable.Rows[1].Cells[0].CellFormat.HorizontalMerge = CellMerge.Start;
            itable.Rows[1].Cells[1].CellFormat.HorizontalMerge = CellMerge.Continue;

            //3
            itable = section.Body.AddTable();
            // Ten detail rows in fixed order: type, PL, PFHd, category, category requirements, CCF
            // points, CCF table, MTTFd, DCavg and lifetime. The row indices used below depend on
            // this order.
            itable.ResetCells(10, 2);


            //4 Subsystem information

            for (int i = 0; i < 10; i++)
            {
                // Each row gets the same one-third and two-thirds split as the header, so the
                // columns line up between the tables.
                if (finalReportType == 0)
                {
                    itable[i, 0].Width = itablewidth;
                    itable[i, 1].Width = itablewidth * 2;
                }
                else
                {
                    itable[i, 0].Width = itablewidth;
                    itable[i, 1].Width = itablewidth * 2;
                }
            }

            paragraph = itable[0, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_type);
            text.CharacterFormat.Bold = true;
            paragraph = itable[0, 1].AddParagraph() as WParagraph;
            // Each AppendText creates a new run, so only the "D" run becomes subscript. Sensor
            // calculator mode shows "PL/PFH" with a subscript D. Mode 2 shows the mode name
            // followed by " MTTF" with a subscript D. Any other mode shows the mode name alone.
            if (ss.IsoModeType == (int)ISOModeType.SensorCalculator)
            {
                text = paragraph.AppendText("PL/PFH");
                text = paragraph.AppendText("D");
                text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            }
            else if (ss.IsoModeType == 2)
            {
                text = paragraph.AppendText(SCTcommon.ConvertISOSSModeToString(ss.IsoModeType));
                text = paragraph.AppendText(@" ");
                text = paragraph.AppendText(@"MTTF");
                text = paragraph.AppendText(@"D");
                text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            }
            else
            {
                text = paragraph.AppendText(SCTcommon.ConvertISOSSModeToString(ss.IsoModeType));
            }


            paragraph = itable[1, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_pl);
            text.CharacterFormat.Bold = true;
            paragraph = itable[1, 1].AddParagraph() as WParagraph;
            // PL is copied verbatim from the PL attribute of the pane XML root.
            text = paragraph.AppendText(root.Attributes["PL"].InnerText);


            paragraph = itable[2, 0].AddParagraph() as WParagraph;
            // The PFHd label is built from two runs, so Bold must be set on each run separately;
            // that is why it is set again after the subscript.
            text = paragraph.AppendText(@"PFH");
            text.CharacterFormat.Bold = true;
            text = paragraph.AppendText(@"D");
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript; ;
            text.CharacterFormat.Bold = true;
            paragraph = itable[2, 1].AddParagraph() as WParagraph;
            text = paragraph.AppendText(root.Attributes["PFHd"].InnerText);

            paragraph = itable[3, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_category);
            text.CharacterFormat.Bold = true;
            paragraph = itable[3, 1].AddParagraph() as WParagraph;
            // The category cell uses convertCategoryToString on the subsystem's Category value.
            paragraph.AppendText(convertCategoryToString(ss.Category));
            paragraph = itable[4, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_category_requirement);
            text.CharacterFormat.Bold = true;

            // Cell (4,1) collects every category requirement that applies, one paragraph per
            // requirement, in the order they are checked below.
            var itableCell = itable[4, 1];
            if (ss.Basicsafety)
            {
                // Basic safety principles are listed for any category, including B.
                AddParagraphText(itableCell, Report.Rep_category_1_1);
            }

            // Well-tried safety principles are listed only when set and the category is not B.
            if (ss.Welltriedsafety && ss.Category != Category.CategoryB)
            {
                AddParagraphText(itableCell, Report.Rep_category_1_3);
            }

            // Each category adds its own requirements. Category B adds nothing, and values outside
            // B to 4 fall through to default with nothing added.
            switch (ss.Category)
            {
                case Category.CategoryB: //No extra
                    break;
                case Category.Category1:
                    // In Category 1 the well-tried components text is written whenever the flag is
                    // set, whatever the ISO mode; for higher categories the rule after the switch
                    // applies instead.
                    if (ss.Welltriedcomponents)
                    {
                        paragraph = itable[4, 1].AddParagraph() as WParagraph;
                        text = paragraph.AppendText(Report.Rep_category_1_2);
                    }

                    // The T10 text appears only in ByCategory mode with proven-in-use data. The
                    // "{0}" placeholder is split out and passed with "T10d" to AddSubscriptText,
                    // and if parsing returns null the added paragraph stays empty.
                    if (ss.IsoModeType == (int)ISOModeType.ByCategory && ss.T10ProvenInUseData)
                    {
                        paragraph = itable[4, 1].AddParagraph() as WParagraph;
                        var t10Strs = SCTcommon.ParsePlaceholderString(Report.Report_OutputWOReliability_T10, "{0}", "T10d");
                        if (t10Strs != null)
                        {
                            AddSubscriptText(t10Strs, paragraph);
                        }
                    }
                    break;
                case Category.Category2:
                    if (ss.Diagnosticcheck)
                    {
                        paragraph = itable[4, 1].AddParagraph() as WParagraph;
                        text = paragraph.AppendText(Report.Rep_category_2_5);
                    }
                    // The fault reaction text sits between two line breaks inside its own
                    // paragraph.
                    if (ss.Faultreaction)
                    {
                        paragraph = itable[4, 1].AddParagraph() as WParagraph;
                        paragraph.AppendBreak(BreakType.LineBreak);
                        text = paragraph.AppendText(Report.Rep_category_2_6);
                        paragraph.AppendBreak(BreakType.LineBreak);
                    }
                    // The proven-in-use requirement is written only in ByCategory mode; the same
                    // check appears again for Categories 3 and 4.
                    if (ss.IsoModeType == (int)ISOModeType.ByCategory && ss.ProvenInUseOrWellTried)
                    {
                        paragraph = itable[4, 1].AddParagraph() as WParagraph;
                        text = paragraph.AppendText(Report.Report_ReqProvenInUse);
                    }
                    if (ss.IsoModeType == (int)ISOModeType.ByCategory && ss.MTTFdTestChannel10Yrs)
                    {
                        paragraph = itable[4, 1].AddParagraph() as WParagraph;
                        // Same placeholder handling as the T10 text, with "MTTFd" passed to
                        // AddSubscriptText for the subscripted term.
                        var mttfdStrs = SCTcommon.ParsePlaceholderString(Report.Rep_OutputWOReliability_MTTFd, "{0}", "MTTFd");
                        if (mttfdStrs != null)
                        {
                            AddSubscriptText(mttfdStrs, paragraph);
                        }
                    }

                    // Composes one line from six runs, so that both occurrences of "D" can be
                    // subscripted: MTTF, a subscript D, the test channel text ending in "> 1/2
                    // MTTF", another subscript D, the functional channel text, and the typical
                    // assumption note.
                    if (ss.MTTFdTE)
                    {
                        paragraph = itable[4, 1].AddParagraph() as WParagraph;
                        text = paragraph.AppendText("MTTF");
                        text = paragraph.AppendText("D");
                        text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript; ;
                        string str = @", " + Report.RepCateg_Testchannel + " > 1/2 MTTF";
                        text = paragraph.AppendText(str);
                        text = paragraph.AppendText("D");
                        text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript; ;
                        string str1 = @", " + Report.RepCateg_Functionalchannel;
                        text = paragraph.AppendText(str1);
                        string str2 = " " + Report.Rep_ReqTypicalAssumption;
                        text = paragraph.AppendText(str2);
                    }

                    // The two demand rates give different texts, and at most one of them is
                    // written. With Demandrate off, neither is written.
                    if (ss.Demandrate && (ss.DemandrateSel == Demandrate.DemandRateLessthan100))
                    {
                        // Only the less-than-100 demand rate text is wrapped in line breaks; the
                        // less-than-25 text below is written plainly. Both end with the typical
                        // assumption note.
                        paragraph = itable[4, 1].AddParagraph() as WParagraph;
                        paragraph.AppendBreak(BreakType.LineBreak);
                        text = paragraph.AppendText(Report.Rep_category_2_4);
                        string str2 = " " + Report.Rep_ReqTypicalAssumption;
                        text = paragraph.AppendText(str2);
                        paragraph.AppendBreak(BreakType.LineBreak);
                    }
                    else if (ss.Demandrate && (ss.DemandrateSel == Demandrate.DemandRateLessthan25))
                    {
                        paragraph = itable[4, 1].AddParagraph() as WParagraph;
                        text = paragraph.AppendText(Report.Rep_category_2_4_Lessthan25);
                        string str = " " + Report.Rep_ReqTypicalAssumption;
                        text = paragraph.AppendText(str);
                    }
                    break;
                case Category.Category3:
                    // Categories 3 and 4 share the single-fault-tolerance text; Category 4 adds
                    // the fault accumulation text.
                    if (ss.Singlefaulttolerant)
                    {
                        paragraph = itable[4, 1].AddParagraph() as WParagraph;
                        text = paragraph.AppendText(Report.Rep_category_3_3);
                    }
                    if (ss.IsoModeType == (int)ISOModeType.ByCategory && ss.ProvenInUseOrWellTried)
                    {
                        paragraph = itable[4, 1].AddParagraph() as WParagraph;
                        text = paragraph.AppendText(Report.Report_ReqProvenInUse);
                    }
                    break;
                case Category.Category4:
                    if (ss.Singlefaulttolerant)
                    {
                        paragraph = itable[4, 1].AddParagraph() as WParagraph;
                        text = paragraph.AppendText(Report.Rep_category_3_3);
                    }
                    if (ss.Accumulatefault)
                    {
                        paragraph = itable[4, 1].AddParagraph() as WParagraph;
                        text = paragraph.AppendText(Report.Rep_category_4_4);
                    }
                    if (ss.IsoModeType == (int)ISOModeType.ByCategory && ss.ProvenInUseOrWellTried)
                    {
                        paragraph = itable[4, 1].AddParagraph() as WParagraph;
                        text = paragraph.AppendText(Report.Report_ReqProvenInUse);
                    }
                    break;
                default: break;
            }

            // For any category other than B and 1, the well-tried components text is written only
            // outside ByCategory mode. For example, Category 3 with the flag set prints it in
            // sensor calculator mode but not in ByCategory mode.
            if (ss.Category != Category.CategoryB && ss.Category != Category.Category1
                && ss.Welltriedcomponents && ss.IsoModeType != (int)ISOModeType.ByCategory)
            {
                paragraph = itable[4, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_category_2_7);
            }

            paragraph = itable[5, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_ccf_points);
            text.CharacterFormat.Bold = true;

            paragraph = itable[5, 1].AddParagraph() as WParagraph;
            // An empty or null CCF string is shown as the localized default string rather than
            // left blank.
            if (string.IsNullOrEmpty(ss.CCFstr))
            {
                text = paragraph.AppendText(Localization.default_string);
            }
            else
            {
                text = paragraph.AppendText(ss.CCFstr);
            }
            //6 ccf table
            paragraph = itable[6, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_ccf_table);
            text.CharacterFormat.Bold = true;

            // The CCF table XML is read only when it is present and CCF was not entered manually;
            // otherwise the cell shows the default string.
            if (!string.IsNullOrEmpty(ss.CCFtable) && !ss.Manualccf)
            {
                XmlDocument ccxDoc = new XmlDocument();
                // Eight child nodes of the CCF XML root are read as booleans in a fixed order, and
                // the label of each true node is appended. bexist puts ", " only between entries.
                // For example, if only SeparationContent15 and AssessmentContent5 are true, the
                // result is the ID_1 label, a comma, then the ID_4 label.
                ccxDoc.LoadXml(ss.CCFtable);
                bool bexist = false;
                string strCCFText = string.Empty;
                if (Convert.ToBoolean(ccxDoc.DocumentElement.SelectSingleNode("SeparationContent15").InnerText, CultureInfo.CurrentCulture) == true)
                {
                    strCCFText = Report.Rep_CCS_Iso_ID_1;
                    bexist = true;
                }
                if (Convert.ToBoolean(ccxDoc.DocumentElement.SelectSingleNode("DiversityContent20").InnerText, CultureInfo.CurrentCulture) == true)
                {
                    if (bexist == true) strCCFText += ", ";
                    strCCFText += Report.Rep_CCS_Iso_ID_2;
                    bexist = true;
                }
                if (Convert.ToBoolean(ccxDoc.DocumentElement.SelectSingleNode("DesignContent15").InnerText, CultureInfo.CurrentCulture) == true)
                {
                    if (bexist == true) strCCFText += ", ";
                    strCCFText += Report.Rep_CCS_Iso_ID_3_1;
                    bexist = true;
                }
                if (Convert.ToBoolean(ccxDoc.DocumentElement.SelectSingleNode("DesignContent5").InnerText, CultureInfo.CurrentCulture) == true)
                {
                    if (bexist == true) strCCFText += ", ";
                    strCCFText += Report.Rep_CCS_Iso_ID_3_2;
                    bexist = true;
                }
                if (Convert.ToBoolean(ccxDoc.DocumentElement.SelectSingleNode("AssessmentContent5").InnerText, CultureInfo.CurrentCulture) == true)
                {
                    if (bexist == true) strCCFText += ", ";
                    strCCFText += Report.Rep_CCS_Iso_ID_4;
                    bexist = true;
                }
                if (Convert.ToBoolean(ccxDoc.DocumentElement.SelectSingleNode("CompetenceContent5").InnerText, CultureInfo.CurrentCulture) == true)
                {
                    if (bexist == true) strCCFText += ", ";
                    strCCFText += Report.Rep_CCS_Iso_ID_5;
                    bexist = true;
                }
                if (Convert.ToBoolean(ccxDoc.DocumentElement.SelectSingleNode("EnvironmentContent25").InnerText, CultureInfo.CurrentCulture) == true)
                {
                    if (bexist == true) strCCFText += ", ";
                    strCCFText += Report.Rep_CCS_Iso_ID_6_1;
                    bexist = true;
                }
                if (Convert.ToBoolean(ccxDoc.DocumentElement.SelectSingleNode("EnvironmentContent10").InnerText, CultureInfo.CurrentCulture) == true)
                {
                    if (bexist == true) strCCFText += ", ";
                    strCCFText += Report.Rep_CCS_Iso_ID_6_2;
                    bexist = true;
                }
                // When at least one measure applies, a second paragraph points to the ISO
                // checklist; when none apply, the default string is shown instead.
                if (bexist == true)
                {
                    paragraph = itable[6, 1].AddParagraph() as WParagraph;
                    text = paragraph.AppendText(strCCFText);
                    paragraph = itable[6, 1].AddParagraph() as WParagraph;
                    text = paragraph.AppendText(Report.Rep_ref_ISOchecklist);
                }
                else
                {
                    paragraph = itable[6, 1].AddParagraph() as WParagraph;
                    text = paragraph.AppendText(Localization.default_string);
                }
            }
            else
            {
                //no value
                paragraph = itable[6, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Localization.default_string);
            }

            //mttfd
            paragraph = itable[7, 0].AddParagraph() as WParagraph;
            // As with PFHd, Bold is set on both the "MTTF" run and the subscript "D" run.
            text = paragraph.AppendText(@"MTTF");
            text.CharacterFormat.Bold = true;
            text = paragraph.AppendText(@"D");
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript; ;
            text.CharacterFormat.Bold = true;
            paragraph = itable[7, 1].AddParagraph() as WParagraph;
            // MTTFd is printed verbatim from the root attribute.
            text = paragraph.AppendText(root.Attributes["MTTFd"].InnerText);
            //dcavg
            paragraph = itable[8, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_DCavg);
            text.CharacterFormat.Bold = true;
            paragraph = itable[8, 1].AddParagraph() as WParagraph;
            // DCavg shows the default string when it is empty or the mode is sensor calculator or
            // fault exclusion. Otherwise " %" is appended, so "90" becomes "90 %".
            if (string.IsNullOrEmpty(ss.DCstrISO) || ss.IsoModeType == (int)ISOModeType.SensorCalculator || ss.IsoModeType == (int)ISOModeType.ByFaultExclusion)
            {
                text = paragraph.AppendText(Localization.default_string);
            }
            else
            {
                text = paragraph.AppendText(ss.DCstrISO + " %");
            }

            //life time
            paragraph = itable[9, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_lifetime);
            text.CharacterFormat.Bold = true;
            paragraph = itable[9, 1].AddParagraph() as WParagraph;
            // Lifetime is printed verbatim from the root attribute, like PL and MTTFd.
            text = paragraph.AppendText(root.Attributes["Lifetime"].InnerText);


            //Fault exclusion
            if (ss.IsoModeType == (int)ISOModeType.ByFaultExclusion)
            {
                // In fault exclusion mode, a one-row table is added after the detail table. It
                // uses the same width split and holds the subsystem's exclusion description as
                // written.
                itable = section.Body.AddTable();
                itable.ResetCells(1, 2);

                paragraph = itable[0, 0].AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_fault_exclusion);
                text.CharacterFormat.Bold = true;
                itable[0, 0].Width = itablewidth;

                paragraph = itable[0, 1].AddParagraph() as WParagraph;
                text = paragraph.AppendText(ss.FaultExclusionDescription);
                itable[0, 1].Width = itablewidth * 2;
            }
        }
        #endregion

        #region Overall Settings
        /// <summary>
        /// Adds a settings header, a gray title row merged across both columns, and then a one-row
        /// table that answers whether symmetrization is on.
        /// </summary>
        private void subsys_setting(IWSection section, Subsystem ss)
        {
            ProjectController ctrl = ProjectController.GetInstance;
            IWParagraph paragraph;
            IWTable itable;

            itable = section.Body.AddTable();
            // Same one-third width unit as the performance block, so these tables line up with the
            // ones above them.
            float itablewidth = (section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right)) / 3; //3 colums in first table
            itable.ResetCells(2, 2);

            // Row 0 stays without content, and row 1 carries the bold title; both rows are merged
            // below.
            paragraph = itable[1, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_subsys_settings);
            text.CharacterFormat.Bold = true;
            itable.Rows[1].Cells[0].CellFormat.BackColor = Color.FromArgb(0xC0, 0xC0, 0xC0);
            itable.Rows[1].Cells[1].CellFormat.BackColor = Color.FromArgb(0xC0, 0xC0, 0xC0);

            // For report type 0 the widths here get an extra 0.25 rather than the 0.3 used in the
            // performance header. For example, with a 156 unit the widths are 156.25 and 312.25.
            if (finalReportType == 0)
            {
                itable[0, 0].Width = itablewidth + 0.25f;
                itable[1, 0].Width = itablewidth + 0.25f;
                itable[0, 1].Width = itablewidth * 2 + 0.25f;
                itable[1, 1].Width = itablewidth * 2 + 0.25f;
            }
            else
            {
                itable[0, 0].Width = itablewidth;
                itable[1, 0].Width = itablewidth;
                itable[0, 1].Width = itablewidth * 2;
                itable[1, 1].Width = itablewidth * 2;
            }

            // Start on cell 0 and Continue on cell 1 merge each row into one cell; both cells need
            // their setting.
            itable.Rows[1].Cells[0].CellFormat.HorizontalMerge = CellMerge.Start;
            itable.Rows[1].Cells[1].CellFormat.HorizontalMerge = CellMerge.Continue;

            itable.Rows[0].Cells[0].CellFormat.HorizontalMerge = CellMerge.Start;
            itable.Rows[0].Cells[1].CellFormat.HorizontalMerge = CellMerge.Continue;

            //Symmetrization
            itable = section.Body.AddTable();
            // A separate one-row table keeps the symmetrization line in the label and value
            // layout.
            itable.ResetCells(1, 2);

            paragraph = itable[0, 0].AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_symmetrization);
            itable[0, 0].Width = itablewidth;

            paragraph = itable[0, 1].AddParagraph() as WParagraph;
            // Prints the localized yes or no text for the Symmetrization flag.
            if (ss.Symmetrization)
            {
                text = paragraph.AppendText(Report.Rep_yes);
            }
            else
            {
                text = paragraph.AppendText(Report.Rep_not);
            }
            itable[0, 1].Width = itablewidth * 2;
        }

        #endregion Overall Settings
    }
}
