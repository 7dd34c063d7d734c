/*
 * Builds parts of a Word report for one safety function with Syncfusion DocIO: a block diagram
 * that chains arrow and subsystem images, a table of target and achieved performance level
 * followed by one ten-column row per subsystem, and a description and library-data block per
 * subsystem. Block_diagram reads the arrow images from the application's Report folder and one
 * image per subsystem from its Images subfolder, then deletes each subsystem image once it has
 * been placed. After each picture it calls AppendLineBreak, which wraps the chain when the running
 * width passes the page's client width. safetyfunction_composition_iso writes the header table and
 * then calls subsystem_Data_iso for each subsystem; that method takes its values from the XML
 * returned by GetSSPaneData. The methods share the class field text as the last appended text
 * range, and subsystem_librarydata records in usedLibraries each device library it reports.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using EVRIVIK.Controller;
using EVRIVIK.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Utilities;
using Syncfusion.DocIO.DLS;

namespace EVRIVIK.Project.ViewModel
{
    public partial class Step4ViewModel : ViewModelBase
    {
        /// <summary>
        /// Lays out the whole diagram inside a single paragraph: for each subsystem an arrow and
        /// then the subsystem's image, with one closing arrow after the loop.
        /// </summary>
        private void Block_diagram(WordDocument doc, IWSection section, SafetyFunction sf)
        {
            IWParagraph paragraph = section.AddParagraph();
            // The path ends in a backslash, so file names are added directly, and the Images
            // subfolder is added to it before the loop.
            string str = SCTcommon.GetApplicationPath() + "\\Report\\";
            string imageFilePath = string.Empty;
            int imageHeight = 0;
            // This 1000 is used only in the closing-arrow check at the end. Wrapping uses
            // section.PageSetup.ClientWidth instead.
            float clientWidth = 1000;
            System.Drawing.Image arrowImage = null;
            Image arrowUpImage = null;
            System.Drawing.Image subsysImage = null;
            int arrowWidth = 0;
            int subsysCount = sf.Subsystems.Count;
            float updatedImageWidth = 0;
            float updatedImageHeight = 0;

            // append the arrow image
            imageFilePath = str + "arrow.jpg";
            // A missing or unreadable file is only logged. arrowImage then stays null and
            // arrowWidth stays 0.
            try
            {
                // The bytes are copied into a MemoryStream that is never disposed, because GDI+
                // needs the source stream to stay open for as long as the Image is used.
                arrowImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(imageFilePath)));
                arrowWidth = arrowImage.Width;
                WPicture appendArrowPicture = new WPicture(paragraph.Document);
                updatedImageWidth = appendArrowPicture.Width;
            }
            catch
            {
                ErrorLog.WriteLog("Failed to read the image file of arrow", "");
            }

            // Big_arrow is drawn in front of subsystems that have two populated channels; the
            // plain arrow is drawn in front of all others.
            imageFilePath = str + "Big_arrow.jpg";
            try
            {
                arrowUpImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(imageFilePath)));
                arrowWidth = arrowImage.Width;
                WPicture appendArrowPicture = new WPicture(paragraph.Document);
                updatedImageHeight = appendArrowPicture.Width;
            }
            catch
            {
                ErrorLog.WriteLog("Failed to read the image file of arrow", "");
            }

            str = str + "Images\\";
            float totalImageWidth = 0;
            float totalImageHeight = 0;
            // The loop reads arrowImage and arrowUpImage even when the earlier reads failed, so a
            // failure there ends up in the catch below, one subsystem at a time.
            foreach (Subsystem subsystem in sf.Subsystems)
            {
                try
                {
                    IWPicture appendPicture;
                   
                    // Big_arrow is used only when there are at least two channels and each of the
                    // first two has at least one element. For example, channels holding 2 and 0
                    // elements get the plain arrow.
                    if (subsystem.Channels.Count > 1 && subsystem.Channels[0].Elements.Count > 0 && subsystem.Channels[1].Elements.Count > 0)
                    {
                        appendPicture = paragraph.AppendPicture(arrowUpImage);
                    }
                    else
                    {
                        appendPicture = paragraph.AppendPicture(arrowImage);
                    }
                    // updatedImageWidth keeps the width of the arrow just added. AppendLineBreak
                    // uses it as the arrow width, and the second wrap check subtracts it from the
                    // page width.
                    updatedImageWidth = appendPicture.Width;
                    totalImageWidth += appendPicture.Width;
                    // Wrap check after the arrow: if the arrow overflows the line, it moves to a
                    // new line.
                    AppendLineBreak(paragraph as WParagraph, ref totalImageWidth, ref totalImageHeight, section.PageSetup.ClientWidth, updatedImageWidth, arrowImage);
                   
                    // Each subsystem image is looked up by ConvertIDToString(subsystem.ID) plus
                    // ".jpg" in the Images folder.
                    imageFilePath = str + ConvertIDToString(subsystem.ID) + ".jpg";
                    // The picture is appended while the stream is still open; the using block
                    // closes the stream only afterwards.
                    using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(imageFilePath)))
                    {
                        subsysImage = Image.FromStream(ms);
                        appendPicture = paragraph.AppendPicture(subsysImage);
                        totalImageWidth += appendPicture.Width;
                    }
                    // The image is deleted once placed, so each generated image can be put into
                    // one diagram only. If it is read again, the read fails after the subsystem's
                    // arrow has already been appended.
                    File.Delete(imageFilePath);
                    // Passing client width minus the arrow width leaves room for the next arrow on
                    // the same line. With a client width of 450 and an arrow 30 wide, the line
                    // wraps once the total passes 420.
                    AppendLineBreak(paragraph as WParagraph, ref totalImageWidth, ref totalImageHeight, section.PageSetup.ClientWidth - updatedImageWidth, updatedImageWidth, arrowImage);
                    
                }
                catch (Exception ex)
                {
                    // Any failure for a subsystem is only written to the console, and the loop
                    // moves on to the next subsystem.
                    Console.WriteLine("Exception caught saving stream: {0}", ex.Message);
                }
                subsysCount--;
            }
            // imageHeight is 0 here and clientWidth is 1000, so the closing arrow is added
            // whenever there is at least one subsystem and arrowWidth, the pixel width read from
            // the arrow file, is below 1000.
            if (sf.Subsystems.Count > 0 && imageHeight + arrowWidth < clientWidth)
            {
                paragraph.AppendPicture(arrowImage);            
            }
        }

        /// <summary>
        /// Acts only when the running width has passed clientWidth. It then breaks the line just
        /// before the picture that was appended last, so that picture opens the new line, and
        /// restarts the width count from that line.
        /// </summary>
        private void AppendLineBreak(WParagraph paragraph, ref float totalImageWidth, ref float totalImageHeight, float clientWidth, float arrowWidth, Image arrowImage)
        {           
            if (totalImageWidth > clientWidth)
            {
                // The count starts again at zero for the new line. The pictures added below then
                // add their widths to it.
                totalImageWidth = 0;

                Break pageBreak = new Break(paragraph.Document, BreakType.LineBreak);
                // Inserting at Count - 1 places the break in front of the last child, the picture
                // that overflowed, rather than after it.
                paragraph.ChildEntities.Insert(paragraph.ChildEntities.Count - 1, pageBreak);

                // A last picture no wider than the arrow plus 2 counts as an arrow. A new line
                // that starts with an arrow needs nothing more, so the method returns.
                if (((paragraph.ChildEntities[paragraph.ChildEntities.Count - 1] as WPicture).Image.Width <= arrowImage.Width + 2) )
                {
                    return;
                }

                // Otherwise the new line would start with a subsystem image, so a separate arrow
                // picture is built to go in front of it.
                WPicture added_picture = new WPicture(paragraph.Document);
                added_picture.LoadImage(arrowImage);

                // The arrow is inserted ahead of the last picture unless that picture already
                // holds arrowImage itself, and its width is counted on the new line.
                if ((paragraph.ChildEntities[paragraph.ChildEntities.Count - 1] as WPicture).Image != arrowImage)
                {
                    paragraph.ChildEntities.Insert(paragraph.ChildEntities.Count - 1, added_picture);
                    totalImageWidth = totalImageWidth + added_picture.Width;
                }

                // The last child is still the subsystem image, because the arrow went in front of
                // it.
                if (paragraph.ChildEntities[paragraph.ChildEntities.Count - 1] is WPicture)
                {
                    IWPicture pic = paragraph.ChildEntities[paragraph.ChildEntities.Count - 1] as WPicture;
                    // The image may take up at most the width left after one arrow on each side.
                    // With a clientWidth of 420 and an arrowWidth of 30, that limit is 360.
                    if (pic.Width > (clientWidth - (2 * arrowWidth)))
                    {
                        // Only Width is changed to fit. An arrow is then appended after the image,
                        // and its width plus 1 is added to the count.
                        pic.Width = clientWidth - (2 * arrowWidth);
                        paragraph.AppendPicture(arrowImage);

                        totalImageWidth += arrowWidth + 1;
                    }
                    // Adds the image's width, after any shrinking, to the width of the new line.
                    totalImageWidth += pic.Width;
                }
            }
        }

        /// <summary>
        /// Writes a 2x2 table of target and achieved performance level, then a shaded ten-column
        /// header row, then one row per subsystem in the same column widths.
        /// </summary>
        private void safetyfunction_composition_iso(IWSection section, SafetyFunction sf)
        {
            ProjectController pcInstance = ProjectController.GetInstance;
            IWTable table = section.Body.AddTable();
            table.ResetCells(2, 2);
            IWParagraph par = table[0, 0].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_target_pl);
            text.CharacterFormat.Bold = true;

            par = table[0, 1].AddParagraph() as WParagraph;
            text = par.AppendText(sf.RequiredPL.ToString());

            par = table[1, 0].AddParagraph() as WParagraph;
            text = par.AppendText(Report.Rep_acheived_pl);
            text.CharacterFormat.Bold = true;

            par = table[1, 1].AddParagraph() as WParagraph;
            // PerformanceLevel._ is shown as Localization.default_string; every other value is
            // shown by its enum name.
            if (sf.Performancelevel == PerformanceLevel._)
            {
                text = par.AppendText(Localization.default_string);
            }
            else
            {
                text = par.AppendText(sf.Performancelevel.ToString());
            }

            IWTable headerTable = section.Body.AddTable();
            headerTable.ResetCells(1, 10);
            // One unit is the usable page width divided by 11. ID and name take 2 units each, PL
            // and Cat take 0.5 each, and the six other columns take 1 each: 2+2+0.5+0.5+6 = 11.
            float columnwidth = (section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right)) / 11;

            par = headerTable[0, 0].AddParagraph() as WParagraph;                                                      //id
            text = par.AppendText(Report.Rep_ID);
            headerTable.Rows[0].Cells[0].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            headerTable[0, 0].Width = 2 * columnwidth;

            par = headerTable[0, 1].AddParagraph() as WParagraph;                                                      //subsys name
            text = par.AppendText(Report.Rep_subsys_name);
            headerTable.Rows[0].Cells[1].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
            headerTable[0, 1].Width = 2 * columnwidth;

            // All data columns are set to one unit first, and columns 2 and 4 are halved
            // afterwards. Swapping the two steps would undo the halving.
            for (int i = 2; i < 10; i++)
                headerTable[0, i].Width = columnwidth;
            headerTable[0, 2].Width = 0.5f * columnwidth;
            headerTable[0, 4].Width = 0.5f * columnwidth;

            par = headerTable[0, 2].AddParagraph() as WParagraph;                                                      //pl
            text = par.AppendText(Report.Rep_pl);
            headerTable.Rows[0].Cells[2].CellFormat.BackColor = Color.FromArgb(192, 192, 192);

            // The subscript D goes in its own text run, so that only that run is formatted as
            // subscript.
            par = headerTable[0, 3].AddParagraph() as WParagraph;                                                      //pfhD
            text = par.AppendText("PFH");
            text = par.AppendText("D");
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            headerTable.Rows[0].Cells[3].CellFormat.BackColor = Color.FromArgb(192, 192, 192);

            par = headerTable[0, 4].AddParagraph() as WParagraph;                                                      //cat
            text = par.AppendText(Report.Rep_cat);
            headerTable.Rows[0].Cells[4].CellFormat.BackColor = Color.FromArgb(192, 192, 192);

            par = headerTable[0, 5].AddParagraph() as WParagraph;                                                      //mttfD
            text = par.AppendText("MTTF");
            text = par.AppendText("D");
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            headerTable.Rows[0].Cells[5].CellFormat.BackColor = Color.FromArgb(192, 192, 192);

            par = headerTable[0, 6].AddParagraph() as WParagraph;                                                      //DCavg
            text = par.AppendText(Report.Rep_DCavg);
            headerTable.Rows[0].Cells[6].CellFormat.BackColor = Color.FromArgb(192, 192, 192);

            par = headerTable[0, 7].AddParagraph() as WParagraph;                                                      //contribution
            text = par.AppendText(Report.Rep_contr_to_pfhd);
            text = par.AppendText(" ");
            text = par.AppendText("PFH");
            text = par.AppendText("D");
            text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
            headerTable.Rows[0].Cells[7].CellFormat.BackColor = Color.FromArgb(192, 192, 192);

            par = headerTable[0, 8].AddParagraph() as WParagraph;                                                      //lifetime
            text = par.AppendText(Report.Rep_lifetime);
            headerTable.Rows[0].Cells[8].CellFormat.BackColor = Color.FromArgb(192, 192, 192);

            par = headerTable[0, 9].AddParagraph() as WParagraph;                                                      //ccf
            text = par.AppendText(Report.Rep_ccf_name);
            headerTable.Rows[0].Cells[9].CellFormat.BackColor = Color.FromArgb(192, 192, 192);

            headerTable = section.Body.AddTable();
            foreach (Subsystem ss in sf.Subsystems)
            {
                // Each subsystem row is a separate one-row table. The widths in subsystem_Data_iso
                // repeat the header's widths so the columns line up.
                subsystem_Data_iso(ss , section, sf, columnwidth);

            }
        }
        /// <summary>
        /// Adds one data row for ss, taking every value except ID, name and PL from attributes on
        /// the root element of the subsystem's pane XML.
        /// </summary>
        private void subsystem_Data_iso(Subsystem ss, IWSection section, SafetyFunction sf , float columnwidth)
        {
            // The table is added before the XML checks, so when GetSSPaneData returns null or a
            // document without a root, an empty table is left in the body.
            IWTable SSdatatable = section.Body.AddTable();
            IWParagraph par;

            XmlDocument ssXmlDocument = GetSSPaneData(ss, true, sf);
            if (null == ssXmlDocument)
                return;
            XmlElement documentElement = ssXmlDocument.DocumentElement;
            if (documentElement == null)
                return;

            SSdatatable.ResetCells(1, 10);

            SSdatatable[0, 0].Width = 2 * columnwidth;
            SSdatatable[0, 1].Width = 2 * columnwidth;
            for (int i = 2; i < 10; i++)
                SSdatatable[0, i].Width = columnwidth;
          
            SSdatatable[0, 2].Width = 0.5f * columnwidth;
            SSdatatable[0, 4].Width = 0.5f * columnwidth;

            par = SSdatatable[0, 0].AddParagraph() as WParagraph;
            // wrapText1 is given the cell's width and the font name, so long IDs and names are
            // broken to fit the 2-unit columns.
            text = par.AppendText(wrapText1(ss.RunningID, SSdatatable[0, 0].Width, "Arial"));    // id
            par = SSdatatable[0, 1].AddParagraph() as WParagraph;
            text = par.AppendText(wrapText1(ss.Name, SSdatatable[0, 1].Width, "Arial"));  //name
            par = SSdatatable[0, 2].AddParagraph() as WParagraph;
            // The check reads the safety function's level, not the subsystem's. When the
            // function's level is PerformanceLevel._, every subsystem row shows the default
            // string.
            if (sf.Performancelevel == PerformanceLevel._)
            {
                text = par.AppendText(Localization.default_string);
            }
            else
            {
                text = par.AppendText(ss.PerformanceLevel.ToString());    //pl
            }
            par = SSdatatable[0, 3].AddParagraph() as WParagraph;
            // Each attribute read here has to exist on the root element. A missing one gives a
            // null from the Attributes indexer, and reading InnerText from it throws.
            text = par.AppendText(documentElement.Attributes["PFHd"].InnerText);                          //PFHd
            par = SSdatatable[0, 4].AddParagraph() as WParagraph;
            text = par.AppendText(documentElement.Attributes["Cat"].InnerText);                         //Cat
            par = SSdatatable[0, 5].AddParagraph() as WParagraph;
            text = par.AppendText(documentElement.Attributes["MTTFd"].InnerText);                   //MTTFd
            par = SSdatatable[0, 6].AddParagraph() as WParagraph;
            text = par.AppendText(documentElement.Attributes["DCavg"].InnerText);                          //DCavg
            par = SSdatatable[0, 7].AddParagraph() as WParagraph;
            text = par.AppendText(documentElement.Attributes["Contribution_to_total_PFHd"].InnerText);     //contribution_to_totalPFHd
            par = SSdatatable[0, 8].AddParagraph() as WParagraph;
            text = par.AppendText(documentElement.Attributes["Lifetime"].InnerText);                       //lifetime
            par = SSdatatable[0, 9].AddParagraph() as WParagraph;
            text = par.AppendText(documentElement.Attributes["CCF"].InnerText);                            //CCF
        }

        /// <summary>
        /// Writes, for one subsystem, a borderless name line, a shaded description heading, the
        /// description itself, and, for library subsystems, a three-row table of library, device
        /// and use case.
        /// </summary>
        private void subsystem_librarydata(IWSection section, Subsystem ss, SafetyFunction sf)
        {
            ProjectController pcInstance = ProjectController.GetInstance;

            {
                IWTable ssTable = section.Body.AddTable();
                ssTable.ResetCells(1, 1);
                IWParagraph par = ssTable[0, 0].AddParagraph() as WParagraph;
                text = par.AppendText(wrapText1(ss.Name, ssTable[0, 0].Width, "Arial"));     // subsystem name
                text.CharacterFormat.Bold = true;
                ssTable.TableFormat.Borders.BorderType = BorderStyle.None;
                // The usable width is split into thirds: one third for the label column and two
                // thirds for the value column.
                float columnwidth = (section.PageSetup.PageSize.Width - (section.PageSetup.Margins.Left + section.PageSetup.Margins.Right)) / 3.0F;
                IWTable SSdesctable1 = section.Body.AddTable();
                SSdesctable1.ResetCells(1, 2);                                                                                          //heading layout
                par = SSdesctable1[0, 0].AddParagraph() as WParagraph;
                text = par.AppendText(Report.Rep_descrip_subsys);
                SSdesctable1.Rows[0].Cells[0].CellFormat.BackColor = Color.FromArgb(192,192,192);
                SSdesctable1.Rows[0].Cells[1].CellFormat.BackColor = Color.FromArgb(192, 192, 192);
                text.CharacterFormat.Bold = true;
                // When finalReportType is 0, each heading cell is 0.30 wider. With any other value
                // the plain one-third and two-third widths are used.
                if (this.finalReportType == 0){
                    SSdesctable1[0, 0].Width = columnwidth + .30f;
                    SSdesctable1[0, 1].Width = (columnwidth * 2 )+ .30f;
                }
                else{
                    SSdesctable1[0, 0].Width = columnwidth ;
                    SSdesctable1[0, 1].Width = columnwidth * 2 ;
                }
                // The two heading cells are merged horizontally, so the heading spans the full
                // width of the table.
                SSdesctable1.Rows[0].Cells[0].CellFormat.HorizontalMerge = CellMerge.Start;
                SSdesctable1.Rows[0].Cells[1].CellFormat.HorizontalMerge = CellMerge.Continue;
                SSdesctable1[0, 1].AddParagraph().ParagraphFormat.AfterSpacing = 0;

                IWTable SSdesctable2 = section.Body.AddTable();
                SSdesctable2.ResetCells(1, 2);
                par = SSdesctable2[0, 0].AddParagraph() as WParagraph;        //heading layout

                text = par.AppendText(Report.Rep_description);
                text.CharacterFormat.Bold = true;
                SSdesctable2[0, 0].Width = columnwidth;
                par = SSdesctable2[0, 1].AddParagraph() as WParagraph;
                // A null description is written as empty text.
                string str = ss.Description == null ? string.Empty : ss.Description;      //description
                text = par.AppendText(str);
                SSdesctable2[0, 1].Width = columnwidth * 2;

                if (ss.FromLib)
                {
                    IWTable SSlibtable = section.Body.AddTable();
                    SSlibtable.ResetCells(3, 2);
                    par = SSlibtable[0, 0].AddParagraph() as WParagraph;
                    text = par.AppendText(Report.Rep_library_data);                      //heading   
                    text.CharacterFormat.Bold = true;
                    SSlibtable[0, 0].Width = columnwidth;
                    par = SSlibtable[1, 0].AddParagraph() as WParagraph;
                    text = par.AppendText(Report.Rep_device_name);                        //heading
                    text.CharacterFormat.Bold = true;
                    SSlibtable[1, 0].Width = columnwidth;
                    par = SSlibtable[2, 0].AddParagraph() as WParagraph;
                    text = par.AppendText(Report.Rep_usecase);                            //heading
                    text.CharacterFormat.Bold = true;
                    SSlibtable[2, 0].Width = columnwidth;
                    par = SSlibtable[0, 1].AddParagraph() as WParagraph;                  //library data
                    String deviceFullName = String.Empty;
                    String strSplit = " /";
                    // The name and version are written only when both the library file and its
                    // name are known. Otherwise they are left out and the text starts with the " /"
                    // separator.
                    if (!string.IsNullOrEmpty(ss.DeviceLibrary) && !string.IsNullOrEmpty(ss.DeviceLibraryName))
                    {
                        string file, version, extension;
                        // The library's display name is followed by the version string that
                        // GetLibraryVersionFromName derives from the library file name. The file
                        // and extension outputs are not used.
                        deviceFullName = deviceFullName + ss.DeviceLibraryName + LibraryManagerHelper.GetLibraryVersionFromName(ss.DeviceLibrary, out file, out version, out extension);
                    }
                    // Manufacturer, category and group are each added after a " /" only when
                    // present. For example, name "Lib", manufacturer "M" and category "C" give
                    // "Lib<version> /M /C".
                    if (!string.IsNullOrEmpty(ss.DeviceManufacturer))
                    {
                        deviceFullName = deviceFullName + strSplit + ss.DeviceManufacturer;
                    }
                    if (!string.IsNullOrEmpty(ss.DeviceCategory))
                    {
                        deviceFullName = deviceFullName + strSplit + ss.DeviceCategory;
                    }
                    if (!string.IsNullOrEmpty(ss.DeviceGroup))
                    {
                        deviceFullName = deviceFullName + strSplit + ss.DeviceGroup;
                    }

                    // wrapText1 receives the cell's width before the next line sets it to two
                    // thirds, so the text is wrapped against the width set by ResetCells.
                    text = par.AppendText(wrapText1(deviceFullName, SSlibtable[0, 1].Width, "Arial"));                          //library data
                    SSlibtable[0, 1].Width = columnwidth * 2;

                    // When there is no device name, the value cell of the device row gets no
                    // paragraph and no width setting.
                    if (!string.IsNullOrEmpty(ss.DeviceName))
                    {
                        par = SSlibtable[1, 1].AddParagraph() as WParagraph;      //library data
                        text = par.AppendText(wrapText1(appendVersionToName(ss), SSlibtable[1, 1].Width, "Arial"));          //library data
                        SSlibtable[1, 1].Width = columnwidth * 2;
                    }

                    par = SSlibtable[2, 1].AddParagraph() as WParagraph;             //library data
                    str = ss.UsecaseName == null ? string.Empty : ss.UsecaseName;
                    text = par.AppendText(wrapText1(str, SSlibtable[2, 1].Width, "Arial"));
                    SSlibtable[2, 1].Width = columnwidth * 2;

                    // usedLibraries keeps each device library once: it is added only when no entry
                    // Equals it yet.
                    if (usedLibraries.FirstOrDefault(x => x.Equals(ss.DeviceLibrary)) == null)
                        usedLibraries.Add(ss.DeviceLibrary);
                }
            }
        }
    }
}
