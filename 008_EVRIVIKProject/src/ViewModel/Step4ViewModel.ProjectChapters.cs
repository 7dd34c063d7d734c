/*
 * Builds the project report as a Syncfusion DocIO Word document, reading the project from
 * ProjectController.GetInstance.CurrentProject and writing its text through the Report resource
 * strings. formatDocument resets the heading counters and registers the named paragraph styles,
 * sized by selectedFormat. The page builders then apply those styles by name, so formatDocument
 * has to run on the document first. addSection creates a section, and HeaderFooter fills its
 * header and footer with borderless tables. FrontPage, ProjectToolMode, ProjectInformation and
 * SafetyZones append body tables to a section, sharing the text field, the style fields and the
 * heading counters that feed getNumberFormat.
 */
using System;
using System.Linq;

using System.IO;

using EVRIVIK;
using EVRIVIK.Model;
using EVRIVIK.Utilities;
using EVRIVIK.Controller;

using System.Windows.Media.Imaging;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS ;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment;

namespace EVRIVIK.Project.ViewModel
{
    public partial class Step4ViewModel : ViewModelBase 
    {
        #region main Document view
        /// <summary>
        /// this is the formatting function of document
        /// </summary>
        /// <param name="doc"></param>
        private void formatDocument(IWordDocument doc)
        {
            // All four counters go back to zero so that heading numbers in a newly formatted
            // document start from the beginning rather than continuing from an earlier build.
            heading1Count = 0;
            heading2Count = 0;
            heading3Count = 0;
            heading4Count = 0;

            // A value of 0 picks the smaller size set and every other value picks the larger one;
            // for example, level 1 headings are 24 pt when it is 0 and 26 pt otherwise.
            if (selectedFormat == 0) // a4 page
            {



                headingFontZize = 21;
                heading3FontSize = 16;
                heading4FontSize = 12;

                heading2FontSize = 20;
                heading1FontSize = 24;

            }
            else
            {

                headingFontZize = 24;
                heading3FontSize = 18;
                heading4FontSize = 14;

                heading2FontSize = 22;
                heading1FontSize = 26;
            }

            // One RGB colour is shared by the Heading2 and Title styles; after-spacing shrinks
            // with heading depth, from 14 pt at level 1 to 6 pt at levels 3 and 4.
            heading2color = System.Drawing.Color.FromArgb(128, 113, 106);
            heading1AfterSpacing = 14;
            heading2AfterSpacing = 10;
            heading3AfterSpacing = 6;
            heading4AfterSpacing = 6;

            // The field heading2Style holds the style registered under the name Heading1, sized
            // with heading1FontSize, and heading1Style holds Heading2; the page builders call
            // ApplyStyle with these registered names, so the name string decides which formatting
            // a paragraph gets.
            heading2Style = doc.AddParagraphStyle("Heading1");
            heading2Style.CharacterFormat.FontSize = heading1FontSize;
            heading2Style.CharacterFormat.Italic = false;
            heading2Style.ParagraphFormat.AfterSpacing = heading1AfterSpacing;
            heading2Style.ParagraphFormat.BeforeSpacing = 0;
            heading2Style.CharacterFormat.FontName = "Arial";
            heading2Style.CharacterFormat.Bold = true;

            heading1Style = doc.AddParagraphStyle("Heading2");
            heading1Style.CharacterFormat.FontSize = heading2FontSize;
            heading1Style.CharacterFormat.TextColor = heading2color;
            heading1Style.CharacterFormat.Italic = false;
            heading1Style.ParagraphFormat.AfterSpacing = heading2AfterSpacing;
            heading1Style.ParagraphFormat.BeforeSpacing = 0;
            heading1Style.CharacterFormat.FontName = "Arial";
            heading1Style.CharacterFormat.Bold = true;

            heading3Style = doc.AddParagraphStyle("Heading3");
            heading3Style.CharacterFormat.FontSize = heading3FontSize;
            heading3Style.CharacterFormat.Italic = false;
            heading3Style.ParagraphFormat.AfterSpacing = heading3AfterSpacing;
            heading3Style.ParagraphFormat.BeforeSpacing = 0;
            heading3Style.CharacterFormat.FontName = "Arial";
            heading3Style.CharacterFormat.Bold = true;

            heading4Style = doc.AddParagraphStyle("Heading4");
            heading4Style.CharacterFormat.FontSize = heading4FontSize;
            heading4Style.CharacterFormat.Italic = false;
            heading4Style.ParagraphFormat.AfterSpacing = heading4AfterSpacing;
            heading4Style.ParagraphFormat.BeforeSpacing = 0;
            heading4Style.CharacterFormat.FontName = "Arial";
            heading4Style.CharacterFormat.Bold = true;

            // Normal is 9 pt Arial with 2 pt spacing above and below; ProjectToolMode applies it
            // by name and then raises the after-spacing on individual paragraphs.
            normal4Style = doc.AddParagraphStyle("Normal");
            normal4Style.CharacterFormat.FontSize = 9;
            normal4Style.CharacterFormat.FontName = "Arial";
            normal4Style.ParagraphFormat.AfterSpacing = 2;
            normal4Style.ParagraphFormat.BeforeSpacing = 2;

            // Title is used for every cell of the front-page table; FrontPage also reads
            // titleStyle's font name, so titleStyle must be set before FrontPage runs.
            titleStyle = doc.AddParagraphStyle("Title");
            titleStyle.CharacterFormat.FontSize = headingFontZize;
            titleStyle.CharacterFormat.TextColor = heading2color;
            titleStyle.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Left;
            titleStyle.CharacterFormat.Bold = true;
            titleStyle.CharacterFormat.FontName = "Arial";

        }

        /// <summary>
        /// this method is use to add one new section
        /// </summary>
        /// <param name="doc"></param>
        private static IWSection addSection(IWordDocument doc)
        {
            // Header and footer distance are set to 10 on each new section, and the section is
            // returned so the caller can pass it to HeaderFooter and the page builders.
            IWSection sec = doc.AddSection();
            sec.PageSetup.HeaderDistance = 10;
            sec.PageSetup.FooterDistance = 10;
            return sec;
        }

        /// <summary>
        /// This is the header footer setting for documnent
        /// </summary>
        /// <param name="section"></param>
        private void HeaderFooter(IWSection section)
        {

            // CurrentProject is dereferenced without a check, so a project has to be loaded before
            // the header and footer are built.
            ProjectController projContrl = ProjectController.GetInstance ;

             IWParagraph paragraph1;
          
            // The first footer table is a single borderless cell holding the application name and
            // version, centred, bold, at 12 pt.
            IWTable tableF1 = ((WTextBody)section.HeadersFooters.Footer).AddTable();
            tableF1.ResetCells(1, 1);
            paragraph1 = ((WTextBody)(tableF1[0, 0])).AddParagraph() as WParagraph;
            IWTextRange textFAllText = paragraph1.AppendText(Localization.Splash_appName + ", " + Localization.Splash_appVersion);
            paragraph1.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Center ;
            tableF1.TableFormat.Borders.BorderType = BorderStyle.None;
            textFAllText.CharacterFormat.FontSize = 12;
            textFAllText.CharacterFormat.Bold = true;

            // The second footer table is a 2×3 grid. Row 0 holds the standard, the generation date
            // and companyInfo. Row 1 holds companyHeader, companyAddress and the page counter.
            IWTable tableF = ((WTextBody)section.HeadersFooters.Footer).AddTable();
            tableF.ResetCells(2, 3);
            tableF.TableFormat.Borders.BorderType = BorderStyle.None;
            paragraph1 = ((WTextBody)(tableF[0, 0])).AddParagraph() as WParagraph;

            // ISO13849_1 shows the ISO label; any other standard value falls through to the IEC
            // label.
            if (projContrl.CurrentProject.ProjectStandard == Standard.ISO13849_1)
            {
                paragraph1.AppendText(Report.Rep_ISO_Standard);
            }
            else
            {
                paragraph1.AppendText(Report.Rep_IEC_Standard);
            }
            paragraph1.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Left;

            paragraph1 = ((WTextBody)(tableF[0, 1])).AddParagraph() as WParagraph;
            // The date is taken from the clock when the report is generated and formatted with the
            // current culture's short date pattern.
            paragraph1.AppendText(DateTime.Now.ToShortDateString());
            paragraph1.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Left;

            paragraph1 = ((WTextBody)(tableF[1, 2])).AddParagraph() as WParagraph;
            // FieldPage and FieldSectionPages are Word fields, so the counter reads current page
            // over the number of pages in this section rather than in the whole document.
            paragraph1.AppendField("x", FieldType.FieldPage);
            paragraph1.AppendText("/");
            paragraph1.AppendField("y", FieldType.FieldSectionPages);
            paragraph1.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Left;

            paragraph1 = ((WTextBody)(tableF[1, 0])).AddParagraph() as WParagraph;
            // The company texts go through wrapText1 with the width of their own cell and the font
            // name before being appended, so each column gets its own wrap width.
            paragraph1.AppendText(wrapText1(companyHeader, tableF[1, 0].Width,"Arial"));
            paragraph1.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Left;

            paragraph1 = ((WTextBody)tableF[1, 1]).AddParagraph() as WParagraph;
            paragraph1.AppendText(wrapText1(companyAddress, tableF[1, 1].Width, "Arial"));
            paragraph1.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Left;

            paragraph1 = ((WTextBody)tableF[0, 2]).AddParagraph() as WParagraph;
            paragraph1.AppendText(wrapText1(companyInfo, tableF[0, 2].Width,"Arial"));
            paragraph1.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Left;

            // The header is a borderless 1×2 table with the project identity on the left and the
            // image on the right.
            IWTable table = ((WTextBody)section.HeadersFooters.Header).AddTable();
            table.ResetCells(1, 2);
            table.TableFormat.Borders.BorderType = BorderStyle.None;
            // When Proj_info is false, the left header cell is left empty, but the table keeps
            // both columns.
            if (Proj_info)
            {
                paragraph1 = ((WTextBody)(table[0, 0])).AddParagraph() as WParagraph;
                String pidprojName = "";
                // A non-empty identifier is joined to the name with one space, e.g. identifier
                // "P-12" and name "Line A" give "P-12 Line A"; a null or empty identifier leaves
                // the name alone.
                if (!string.IsNullOrEmpty(projContrl.CurrentProject.ProjectIdentifier))
                {
                    pidprojName = projContrl.CurrentProject.ProjectIdentifier + " " + projContrl.CurrentProject.ProjectName;
                }
                else {
                    pidprojName = projContrl.CurrentProject.ProjectName;
                }
                paragraph1.AppendText(wrapText1(pidprojName, table[0, 0].Width, "Arial"));
                paragraph1.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Left;

            }
            
                // The image is only added when imageDisplay is set. It is encoded as PNG into
                // memory, turned into a System.Drawing.Image for DocIO, and passed through
                // RezizeImage with 64 and 64 before being right-aligned.
                if (imageDisplay != null)
                {
                    paragraph1 = ((WTextBody)(table[0, 1])).AddParagraph() as WParagraph;
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(imageDisplay));
                    MemoryStream stream = new MemoryStream();
                    encoder.Save(stream);
                    // Saving leaves the stream positioned at its end, so it is rewound to 0 before
                    // Image.FromStream reads it back.
                    stream.Position = 0;
                    System.Drawing.Image image = System.Drawing.Image.FromStream(stream);
                    image = RezizeImage(image, 64, 64);
                    paragraph1.AppendPicture(image);
                    paragraph1.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Right;
                }
            
        }

        /// <summary>
        /// this is the front cover of all document
        /// </summary>
        /// <param name="section"></param>
        private void FrontPage(IWSection section)
        {

            ProjectController projContrl = ProjectController.GetInstance;

            // A paragraph is added to the section before the image table; the same variable is
            // then reused for each cell paragraph below.
            IWParagraph paragraph = section.AddParagraph();
            IWTable tableImage = section.Body.AddTable();          
            tableImage.ResetCells(1, 1);
            tableImage.TableFormat.Borders.BorderType = BorderStyle.None;
            // IsToolIcon decides whether the embedded resource bitmap is drawn. The bitmap is
            // saved as JPEG into a memory stream and its bytes are appended as a centred picture.
            if (IsToolIcon)
            {
            paragraph = ((WTextBody)(tableImage[0, 0])).AddParagraph() as WParagraph;


                System.Drawing.Bitmap imgABBlogo = global::EVRIVIK.Project.Properties.Resources.DRAVEVIO_Fjellbjork_icon_draft;
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                imgABBlogo.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                byte[] imgToStream = ms.ToArray();

                paragraph.AppendPicture(imgToStream);
                paragraph.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Center;
            }
            // The 2×2 table holds label and value pairs. With proj_info set, row 0 gets the
            // project name and row 1 the standard; without it, the standard goes to row 0 and row
            // 1 stays empty.
            IWTable table = section.AddTable();
            table.ResetCells(2, 2);
            table.TableFormat.Borders.BorderType = BorderStyle.None;

            int row_pos = 0;
            if (proj_info)
            {
                paragraph = ((WTextBody)(table[0, 0])).AddParagraph() as WParagraph;
                text = paragraph.AppendText(Report.Rep_proj_name);
                paragraph.ApplyStyle("Title");

                paragraph = ((WTextBody)(table[0, 1])).AddParagraph() as WParagraph;
                // The wrap font comes from titleStyle, which formatDocument sets to Arial, so
                // calling FrontPage before formatDocument would fail on a null style.
                text = paragraph.AppendText(wrapText1(projContrl.CurrentProject.ProjectName, table[0, 1].Width,titleStyle.CharacterFormat.FontName));
                paragraph.ApplyStyle("Title");
                row_pos = 1;
            }
            paragraph = ((WTextBody)(table[row_pos, 0])).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_proj_standard);
            paragraph.ApplyStyle("Title");


            paragraph = ((WTextBody)(table[row_pos, 1])).AddParagraph() as WParagraph;
            // The Title style is applied before the text is appended, and the standard label is
            // chosen the same way as in the footer.
            paragraph.ApplyStyle("Title");
            if (projContrl.CurrentProject.ProjectStandard == Standard.ISO13849_1)
            {
                // A null resource string is replaced by an empty string so AppendText always
                // receives text.
                text = paragraph.AppendText(Report.Rep_ISO_Standard ?? "");
            }
            else
            {
                text = paragraph.AppendText(Report.Rep_IEC_Standard ?? "");
            
            }
        }

        /// <summary>
        /// this is the project toole mode page
        /// </summary>
        /// <param name="section"></param>
        private void ProjectToolMode(IWSection section)
        {
            ProjectController projContrl = ProjectController.GetInstance;

            IWParagraph paragraph ;
            // The two heading rows use only column 0. Row 0 is a level 1 heading: heading1Count is
            // incremented and heading2Count reset before getNumberFormat(1) builds its number. Row
            // 1 then increments heading2Count to 1 for the tool mode subheading.
            IWTable tableTitle = section.Body.AddTable();
            tableTitle.ResetCells(2, 2);
            
            paragraph = ((WTextBody)(tableTitle[0, 0])).AddParagraph() as WParagraph;
            paragraph.ApplyStyle("Heading1");
            heading1Count++;
            heading2Count = 0;
            text = paragraph.AppendText(getNumberFormat(1) + Report.Rep_proj_information);
            tableTitle.TableFormat.Borders.BorderType = BorderStyle.None;
            paragraph = ((WTextBody)(tableTitle[1, 0])).AddParagraph() as WParagraph;
            heading2Count++;
            paragraph.ApplyStyle("Heading2");
            text = paragraph.AppendText(getNumberFormat(2) + Report.Rep_tool_mode);
            tableTitle.TableFormat.Borders.BorderType = BorderStyle.None;


            IWTable table = section.Body.AddTable();
            table.TableFormat.Borders.BorderType = BorderStyle.None;
            table.ResetCells(2, 2);
            // The usable width is the page width minus the left and right margins, split into
            // fifths; the label column gets one fifth and the value column four. For example, a
            // 600 pt page with 50 pt margins gives 100 and 400.
            float _width = (section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right)) / 5;

            for (int i = 0; i < 2; i++)
            {
                table[i, 0].Width = _width;
                table[i, 1].Width = 4 * _width;
            }

            paragraph = ((WTextBody)(table[0, 0])).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_safetyzones_applied);


            paragraph = ((WTextBody)(table[0, 1])).AddParagraph() as WParagraph;

            // IsUseZone chooses between the applied and the not applied wording.
            if (projContrl.CurrentProject.IsUseZone)
                text = paragraph.AppendText(Report.Rep_safetyzone_applied);
            else
                text = paragraph.AppendText(Report.Rep_safetyzone_notapplied);

            paragraph = ((WTextBody)(table[1, 0])).AddParagraph() as WParagraph;
            paragraph.ApplyStyle("Normal");
            paragraph.ParagraphFormat.AfterSpacing = 10f;
            text = paragraph.AppendText(Report.Rep_tool_language);

            paragraph = ((WTextBody)(table[1, 1])).AddParagraph() as WParagraph;
            paragraph.ApplyStyle("Normal");
            paragraph.ParagraphFormat.AfterSpacing = 10f;
            // Only the exact ordinal strings "en-US" and "de-DE" are matched; null, empty or any
            // other value, including a different casing such as "de-de", shows English.
            string lang = Properties.Settings.Default.CurrentLanguage;
            if (!string.IsNullOrEmpty(lang) &&  lang.Equals("en-US"))
            {
                text = paragraph.AppendText(Report.Rep_Lang_English);
            }
            else if (!string.IsNullOrEmpty(lang) && lang.Equals("de-DE"))
            {
                text = paragraph.AppendText(Report.Rep_Lang_German);
            }
            else
            {
                text = paragraph.AppendText(Report.Rep_Lang_English);
            }
        }

        /// <summary>
        /// this is the project information page
        /// </summary>
        /// <param name="section"></param>
        private void ProjectInformation(IWSection section)
        {
            ProjectController projContrl = ProjectController.GetInstance;

            IWParagraph paragraph;
            // Only a level 2 heading is added here; heading2Count is incremented without touching
            // heading1Count, so the number continues under the last level 1 heading. Called after
            // ProjectToolMode, it goes from 1 to 2.
            IWTable tableTitle = section.Body.AddTable();
            tableTitle.ResetCells(1, 2);
            tableTitle.TableFormat.Borders.BorderType = BorderStyle.None;
            paragraph = ((WTextBody)(tableTitle[0, 0])).AddParagraph() as WParagraph;
            paragraph.ApplyStyle("Heading2");
            heading2Count++;
            text = paragraph.AppendText(getNumberFormat(2) + Report.Rep_project_data);

            IWTable table = section.Body.AddTable();
            // Nine fixed rows: name, identifier, description, version, authors, approvers (taken
            // from Reviewers), created date, modified date and standard.
            table.ResetCells(9, 2);

            float _width = (section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right)) / 5;

            for (int i = 0; i < 9; i++)
            {
                table[i, 0].Width = _width;
                table[i, 1].Width = 4 * _width;
            }
            // Borders are cleared on this table, and columns use the same one-fifth and
            // four-fifths split as in ProjectToolMode.
            table.TableFormat.Borders.BorderType = BorderStyle.Cleared;
            paragraph = ((WTextBody)(table[0, 0])).AddParagraph() as WParagraph;
            
            text = paragraph.AppendText(Report.Rep_proj_name);

            paragraph = ((WTextBody)(table[0, 1])).AddParagraph() as WParagraph;

            paragraph.AppendText(wrapText1(projContrl.CurrentProject.ProjectName, table[0, 1].Width, "Arial"));

            paragraph = ((WTextBody)(table[1, 0])).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_proj_ID);

            paragraph = ((WTextBody)(table[1, 1])).AddParagraph() as WParagraph;
            paragraph.AppendText(wrapText1(projContrl.CurrentProject.ProjectIdentifier, table[1, 1].Width, "Arial"));

            paragraph = ((WTextBody)(table[2, 0])).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_proj_description);

            paragraph = ((WTextBody)(table[2, 1])).AddParagraph() as WParagraph;

            paragraph.AppendText(wrapText1(projContrl.CurrentProject.ProjectDescription, table[2, 1].Width, "Arial"));

            paragraph = ((WTextBody)(table[3, 0])).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_proj_version);

            paragraph = ((WTextBody)(table[3, 1])).AddParagraph() as WParagraph;
            // Version and the two dates are appended as stored, without wrapText1, unlike the
            // free-text fields.
            text = paragraph.AppendText(projContrl.CurrentProject.ProjectVersion);

            paragraph = ((WTextBody)(table[4, 0])).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_authors);
            paragraph = ((WTextBody)(table[4, 1])).AddParagraph() as WParagraph;
            paragraph.AppendText(wrapText1(projContrl.CurrentProject.Authors, table[4, 1].Width, "Arial"));

            paragraph = ((WTextBody)(table[5, 0])).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_approvers);

            paragraph = ((WTextBody)(table[5, 1])).AddParagraph() as WParagraph;
            paragraph.AppendText(wrapText1(projContrl.CurrentProject.Reviewers, table[5, 1].Width, "Arial"));

            paragraph = ((WTextBody)(table[6, 0])).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_created_date);
            paragraph = ((WTextBody)(table[6, 1])).AddParagraph() as WParagraph;
            text = paragraph.AppendText(projContrl.CurrentProject.CreatedDate);

            paragraph = ((WTextBody)(table[7, 0])).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_modified_date);
            paragraph = ((WTextBody)(table[7, 1])).AddParagraph() as WParagraph;
            text = paragraph.AppendText(projContrl.CurrentProject.ModifiedDate);

            paragraph = ((WTextBody)(table[8, 0])).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_proj_standard);
            // Both cells of the last row get 10 pt after-spacing, which leaves a gap below the
            // table.
            paragraph.ParagraphFormat.AfterSpacing = 10f;
            paragraph = ((WTextBody)(table[8, 1])).AddParagraph() as WParagraph;
            if (projContrl.CurrentProject.ProjectStandard == Standard.ISO13849_1)
            {
                paragraph.AppendText(Report.Rep_ISO_Standard);
            }
            else
            {
                paragraph.AppendText(Report.Rep_IEC_Standard);
            }
            paragraph.ParagraphFormat.AfterSpacing = 10f;
        }

        /// <summary>
        /// This is the safety zones page
        /// </summary>
        /// <param name="section"></param>
        private void SafetyZones(IWSection section)
        {
            ProjectController projContrl = ProjectController.GetInstance;

            // The zone count sizes the table: one header row plus one row per zone, so with no
            // zones only the header row is built.
            int count = projContrl.CurrentProject.Zones.Count;
            // A paragraph is added to the section before the gray title table, which holds the
            // bold safety zones caption.
            IWParagraph paragraph = section.AddParagraph();
            IWTable tableTitle = section.Body.AddTable();
            tableTitle.ResetCells(1, 1);
            paragraph = ((WTextBody)(tableTitle[0, 0])).AddParagraph() as WParagraph;
            paragraph.ApplyStyle("Normal");
            paragraph.AppendText(Report.Rep_safety_zones).CharacterFormat.Bold = true;
            // The title cell and the two column header cells share the same gray cell background.
            tableTitle.Rows[0].Cells[0].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);

            IWTable table = section.Body.AddTable();
            table.ResetCells(count + 1, 2);

            paragraph = ((WTextBody)(table[0, 0])).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_name);

            text.CharacterFormat.Bold = true;
            table.Rows[0].Cells[0].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);

            paragraph = ((WTextBody)(table[0, 1])).AddParagraph() as WParagraph;
            text = paragraph.AppendText(Report.Rep_description);
            text.CharacterFormat.Bold = true;
            table.Rows[0].Cells[1].CellFormat.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);

            // r starts at 1 because row 0 holds the column headers; it advances once per zone in
            // enumeration order.
            int r = 1;

            foreach (Zone z in projContrl.CurrentProject.Zones)
            {
                paragraph = ((WTextBody)(table[r, 0])).AddParagraph() as WParagraph;
                // Name and description are each wrapped to their own cell's width with Arial
                // before being appended.
                paragraph.AppendText(wrapText1(z.Name, table[r, 0].Width, "Arial"));

                paragraph = ((WTextBody)(table[r, 1])).AddParagraph() as WParagraph;
                paragraph.AppendText(wrapText1(z.Description, table[r, 1].Width, "Arial"));
                r++;
            }
        }
        #endregion
    }
}
