/*
 * Builds the report-settings side of Step4ViewModel: it lays out Syncfusion DocIO Word tables,
 * hides the format and language hints once a choice is made, sets the Report resource culture, and
 * loads and saves the report options as a small XML template chosen through file dialogs. Loading
 * and saving use the same child element names under a Configuration root, and loading goes through
 * convrtXMLStringToBool and convrtXMLString, which turn missing or empty nodes into false or an
 * empty string. The static helpers turn model values into report text: device names with versions,
 * dotted item IDs, time units, categories, a free temp file path and a resized logo image.
 * GetSSEPropertiesData packs one element's formatted reliability figures into the attributes of a
 * single-node XmlDocument. Which attributes it writes depends on the ISO flag and on the element's
 * mode.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Xml;
using Syncfusion.DocIO.DLS;
using EVRIVIK.Model;
using EVRIVIK.Project.ViewModel.Enums;
using EVRIVIK.Utilities;
using System.Globalization;
using Microsoft.Win32;
namespace EVRIVIK.Project.ViewModel
{
    using Category = EVRIVIK.Utilities.Category;

    /// <summary>
    /// Defines the <see cref="Step4ViewModel" />.
    /// </summary>
    public partial class Step4ViewModel : ViewModelBase {

        #region "set Table Format"

        /// <summary> 
        /// Does the Low Demand/ High Demand mode tables setforamt
        /// </summary> 
        /// <param name="table_CCF">The ExampleWord<see cref="IWTable"/></param>
        /// <param name="level">The level<see cref="int"/></param>
        /// <param name="tableWidth">The tableWidth<see cref="float"/></param>
        /// <param name="noofrows">The noofrows<see cref="int"/></param>
        private static void setFormat(IWTable table_CCF, int level, float tableWidth, int noofrows)
        {
            // The four column widths add up to the full table width: 2/14 + 1/14 + 1/14 + 10/14 =
            // 14/14. For example, tableWidth 560 gives columns of 80, 40, 40 and 400. The border
            // style belongs to the whole table, so setting it inside the loop has the same effect
            // as setting it once. With noofrows 0, neither the borders nor the widths are touched.
            for (int i = 0; i < noofrows; i++)
            {
                table_CCF.TableFormat.Borders.BorderType = BorderStyle.None;
                table_CCF[i, 0].Width = tableWidth * 2 / 14;
                table_CCF[i, 1].Width = tableWidth / 14;
                table_CCF[i, 2].Width = tableWidth / 14;
                table_CCF[i, 3].Width = tableWidth * 10 / 14;
            }


            // At level 1, column 2 starts a horizontal merge and column 3 continues it in every
            // formatted row, so text in column 2 spans 1/14 + 10/14 of the width. With tableWidth
            // 560 that is 440.
            if (level == 1)
            {
                for (int i = 0; i < noofrows; i++)
                {
                    table_CCF[i, 2].CellFormat.HorizontalMerge = CellMerge.Start;
                    table_CCF[i, 3].CellFormat.HorizontalMerge = CellMerge.Continue;
                }
            }
        }

        /// <summary>
        /// The setFormat
        /// </summary>
        /// <param name="table_CCF">The ExampleWord<see cref="IWTable"/></param>
        /// <param name="level">The level<see cref="int"/></param>
        /// <param name="index">The index<see cref="bool"/></param>
        private static void setFormat(IWTable table_CCF, int level, bool index = false)
        {

            // Only cells in the first row are touched. AddParagraph appends a new paragraph and
            // the zero after-spacing applies to that new paragraph only, not to paragraphs already
            // in the cell. Any level other than 1 or 2 leaves the table unchanged.
            if (level == 1)
            {

                // Without index, level 1 pads cells 0 and 3. With index, cell 0 is left alone and
                // only cell 3 gets the extra paragraph.
                if (!index)
                {
                    table_CCF[0, 0].AddParagraph().ParagraphFormat.AfterSpacing = 0;
                    table_CCF[0, 3].AddParagraph().ParagraphFormat.AfterSpacing = 0;
                }
                else
                {
                    table_CCF[0, 3].AddParagraph().ParagraphFormat.AfterSpacing = 0;
                }
            }

            if (level == 2)
            {
                // Level 2 pads the first three cells of row 0 and leaves cell 3 as it is.
                table_CCF[0, 0].AddParagraph().ParagraphFormat.AfterSpacing = 0;
                table_CCF[0, 1].AddParagraph().ParagraphFormat.AfterSpacing = 0;
                table_CCF[0, 2].AddParagraph().ParagraphFormat.AfterSpacing = 0;
            }
        }
        #endregion

        #region "Change Event For IsFormatNotSelected Event"

        /// <summary>
        /// Event on Format selection changed to hide watermark
        /// </summary>
        private void changeFormat()
        {
            // -1 in selectedFormat means no format is chosen yet. The hint is only ever hidden
            // here and never made visible again.
            if (this.selectedFormat != -1)
            {
                this.IsFormatNotSelected = Visibility.Hidden;
            }
        }
        #endregion

        #region "Change Event For IsLanguageNotSelected"
        /// <summary>
        /// Change of language event
        /// </summary>
        /// <param name="param"> string of selected language</param>
        private void changeLanguage(object param)
        {
            // A null parameter leaves both the report culture and the hint untouched.
            if (param == null)
            {
                return;
            }

            //1- DE 0- EN
            int lang = (int)param;
            // -1 is taken as "use the language already selected", so the current SelectedLanguage
            // decides the culture.
            if (lang == -1)
            {
                lang = this.SelectedLanguage;
            }

            // Only the value of Languageenum.DEUTSCH selects German. Every other value, including
            // -1 when SelectedLanguage is itself -1, falls through to en-US. The Report resource
            // strings, such as the category texts, follow this culture.
            if (lang == Convert.ToInt32(Languageenum.DEUTSCH, CultureInfo.CurrentCulture))
            {
                Report.Culture = new CultureInfo("de-DE");
            }
            else
            {
                Report.Culture = new CultureInfo("en-US");
            }

            // The check reads the selectedLanguage field rather than the lang value just computed,
            // so the hint stays visible while that field is still -1.
            if (this.selectedLanguage != -1)
            {
                this.IsLanuageNotSelected = Visibility.Hidden;
            }
        }
        #endregion

        #region "Load Report Setting"

        /// <summary>
        /// Does the load Report setting
        /// </summary>
        private void loadReportSetting()
        {
            // The filter offers the localized template label for *.ReportTemplate first, then all
            // files. Cancelling the dialog leaves every setting as it was.
            OpenFileDialog openSetting = new OpenFileDialog();
            string extension = "ReportTemplate";
            openSetting.Filter = Localization.Step4_templateFileFilter + " (." + extension + ")|*." + extension + "|" + Localization.Step4_fileFilterAll + " (.*)|*.*";
            var result = openSetting.ShowDialog();
            if (result == true)
            {
                XmlDocument xDoc = new XmlDocument();
                // Load throws on a missing file or malformed XML. There is no catch here, so the
                // exception reaches the caller and no setting is changed.
                xDoc.Load(openSetting.FileName);

                //Load all controls
                XmlNode node = xDoc.SelectSingleNode("Configuration");
                if (node != null)
                {
                    // Element names must match those written by saveReportSetting. A missing or
                    // empty element yields false, text other than True or False (in any case)
                    // throws FormatException, and properties assigned before the throw keep their
                    // new values.
                    this.Front_page = convrtXMLStringToBool(node.SelectSingleNode("front_page"));
                    this.IsToolIcon = convrtXMLStringToBool(node.SelectSingleNode("Tool_Icon"));

                    this.Proj_info = convrtXMLStringToBool(node.SelectSingleNode("proj_info"));
                    this.Risk_eval = convrtXMLStringToBool(node.SelectSingleNode("risk_eval"));
                    this.Safety_func = convrtXMLStringToBool(node.SelectSingleNode("safety_func"));
                    this.Safety_design = convrtXMLStringToBool(node.SelectSingleNode("safety_design"));

                    this.IsCompDescIncl = convrtXMLStringToBool(node.SelectSingleNode("Component_Descriptions"));
                    this.IsLogicalDiagramsIncl = convrtXMLStringToBool(node.SelectSingleNode("Logical_Diagrams"));
                    this.IsCompSSystemsIncl = convrtXMLStringToBool(node.SelectSingleNode("Component_Subsystems"));
                    this.Assesment = convrtXMLStringToBool(node.SelectSingleNode("assesment"));
                    this.Refernce_list = convrtXMLStringToBool(node.SelectSingleNode("refernce_list"));

                    // Unlike the flags, a missing string element does not keep the old value: it
                    // overwrites the property with an empty string.
                    this.CompanyAddress = convrtXMLString(node.SelectSingleNode("company_address"));
                    this.CompanyInfo = convrtXMLString(node.SelectSingleNode("company_info"));
                    this.CompanyHeader = convrtXMLString(node.SelectSingleNode("company_header"));
                    this.Icon_Textbox = convrtXMLString(node.SelectSingleNode("icon_path"));
                }
            }
        }
        #endregion

        #region "Save Report Settings"

        /// <summary>
        /// Does the save Report settings
        /// </summary>
        private void saveReportSetting()
        {
            string extension = "ReportTemplate";
            SaveFileDialog saveSetting = new SaveFileDialog();
            // DefaultExt is appended when the user types a name without an extension.
            saveSetting.FileName = Localization.Step4_defaultName;
            saveSetting.DefaultExt = "." + extension;
            saveSetting.Filter = Localization.Step4_templateFileFilter + " (." + extension + ")|*." + extension + "|" + Localization.Step4_fileFilterAll + " (.*)|*.*";
            var result = saveSetting.ShowDialog();
            if (result == true)
            {
                // XmlWriter.Create overwrites an existing file. bool.ToString writes True or
                // False, which Convert.ToBoolean in convrtXMLStringToBool reads back.
                using (XmlWriter writer = XmlWriter.Create(saveSetting.FileName))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("Configuration");

                    writer.WriteElementString("front_page", Front_page.ToString());
                    writer.WriteElementString("Tool_Icon", IsToolIcon.ToString());

                    writer.WriteElementString("proj_info", Proj_info.ToString());
                    writer.WriteElementString("risk_eval", Risk_eval.ToString());
                    writer.WriteElementString("safety_func", Safety_func.ToString());
                    writer.WriteElementString("safety_design", Safety_design.ToString());

                    writer.WriteElementString("Component_Descriptions", IsCompDescIncl.ToString());
                    writer.WriteElementString("Logical_Diagrams", IsLogicalDiagramsIncl.ToString());
                    writer.WriteElementString("Component_Subsystems", IsCompSSystemsIncl.ToString());
                    writer.WriteElementString("assesment", Assesment.ToString());
                    writer.WriteElementString("refernce_list", Refernce_list.ToString());

                    // The string elements are written in a different order than they are read, but
                    // loading looks each one up by name, so the order does not matter. A null
                    // string is written as an empty element and loads back as an empty string.
                    writer.WriteElementString("company_header", CompanyHeader);
                    writer.WriteElementString("company_address", CompanyAddress);
                    writer.WriteElementString("company_info", CompanyInfo);
                    writer.WriteElementString("icon_path", this.icon_Textbox);
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
        }
        #endregion
        #region Static Functions
        /// <summary>
        /// Get the element name with version.
        /// </summary>
        /// <param name="device">DeviceData instance</param>
        /// <returns>Device name</returns>
        private static string appendVersionToName(PropertyBase device)
        {
            // Only devices marked with multiple versions get a suffix. The first two dot-separated
            // parts become major and minor, and an absent or empty part counts as 0. For example,
            // "1.2.3" gives "Name V1.2", "3" gives "Name V3.0" and ".5" gives "Name V0.5". A
            // non-numeric part makes int.Parse throw FormatException.
            if (device.MultipleVersions)
            {
                int major = 0;
                int minor = 0;

                string[] deviceVersionSplit = device.DeviceVersion.Split('.');
                if (!string.IsNullOrEmpty(deviceVersionSplit[0]))
                {
                    major = int.Parse(deviceVersionSplit[0], CultureInfo.InvariantCulture);
                }

                if (deviceVersionSplit.Length > 1 && !string.IsNullOrEmpty(deviceVersionSplit[1]))
                {
                    minor = int.Parse(deviceVersionSplit[1], CultureInfo.InvariantCulture);
                }

                return device.DeviceName + " V" + major.ToString(CultureInfo.InvariantCulture) + "." + minor.ToString(CultureInfo.InvariantCulture);
            }

            return device.DeviceName;
        }
        /// <summary>
        /// Convert ItemID to String
        /// </summary>
        /// <param name="id">ItemID</param>
        /// <returns>converted string</returns>
        private static string ConvertIDToString(ItemID id)
        {
            return id.SFID.ToString(CultureInfo.InvariantCulture) + "." + id.SSID.ToString(CultureInfo.InvariantCulture) + "." + id.CHID.ToString(CultureInfo.InvariantCulture) + "." + id.SSEID.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary> 
        /// Gets the temporary file path based checked and updated with index
        /// </summary> 
        /// <returns>temporary file path</returns> 
        private static string tempFilePath()
        {
            // Probes Report.doc, then Report0.doc, Report1.doc and so on until a name is free, and
            // returns that path without its extension. If Report.doc and Report0.doc exist, the
            // loop moves to Report0 (count 1), then to Report1 (count 2), finds Report1.doc free
            // and returns temp\Report1. The name is only checked, not reserved.
            string temppath = Path.GetTempPath();
            string tempFile = "Report";
            string extension = ".doc";
            string filePath = temppath + tempFile + extension;
            string tempPath = temppath + tempFile;
            int count = 0;
            while (true)
            {
                if (File.Exists(filePath))
                {
                    filePath = temppath + tempFile + count.ToString(CultureInfo.InvariantCulture) + extension;
                    tempPath = temppath + tempFile + count.ToString(CultureInfo.InvariantCulture);
                    count++;
                }
                else
                {
                    break;
                }
            }

            return tempPath;
        }

        /// <summary> 
        /// Image reseized
        /// </summary> 
        /// <param name="img">The img<see cref="Image"/></param>
        /// <param name="maxWidth">The maxWidth<see cref="int"/></param>
        /// <param name="maxHeight">The maxHeight<see cref="int"/></param>
        /// <returns>resized image</returns> 
        private static Image RezizeImage(Image img, int maxWidth, int maxHeight)
        {
            // The unchanged instance comes back only when the image is strictly smaller in both
            // dimensions. An image exactly at a limit is redrawn at the same size.
            if (img.Height < maxHeight && img.Width < maxWidth)
            {
                return img;
            }

            // The using block disposes the input image, so after a resize the caller must not
            // touch img again. The returned bitmap is owned by the caller.
            using (img)
            {
                // Get the image's original width and height
                int originalWidth = img.Width;
                int originalHeight = img.Height;

                // To preserve the aspect ratio
                double ratioX = (double)originalWidth / maxWidth;
                double ratioY = (double)originalHeight / maxHeight;
                // Taking the larger ratio makes both sides fit. A 1000x500 image into 200x200
                // gives ratioX 5 and ratioY 2.5, so the ratio is 5 and the result is 200x100.
                // Floor keeps each side at or below its limit.
                double ratio = Math.Max(ratioX, ratioY);

                // New width and height based on aspect ratio
                int newWidth = (int)Math.Floor(originalWidth / ratio);
                int newHeight = (int)Math.Floor(originalHeight / ratio);

                // Convert other formats (including CMYK) to RGB.
                // Draws the image in the specified size with quality mode set to HighQuality
                Bitmap newImage = new Bitmap(newWidth, newHeight, PixelFormat.Format32bppArgb);
                using (Graphics gr = Graphics.FromImage(newImage))
                {
                    // Clearing to transparent on a 32bpp ARGB bitmap keeps transparent areas of
                    // the source transparent instead of turning them black.
                    gr.Clear(System.Drawing.Color.Transparent);
                    gr.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    gr.DrawImage(img, new Rectangle(0, 0, newWidth, newHeight), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
                }
                return newImage;
            }
        }

        /// <summary>
        /// Finds the zone name by id
        /// </summary>
        /// <param name="ID"> zone id</param>
        /// <returns> zone name</returns>
        private static string ZoneNameFromId(int ID)
        {
            // Linear search of the static project's zones. The first zone with a matching ID wins,
            // and no match gives an empty string rather than null.
            foreach (Zone item in proj1.CurrentProject.Zones)
            {
                if (item.ZoneID == ID)
                {
                    return item.Name;
                }
            }

            return string.Empty;
        }

        /// <summary> 
        /// Convert the Time Unit Selection to string
        /// </summary> 
        /// <param name="index">The index<see cref="int"/></param>
        /// <returns>time unit string</returns> 
        private static string convertTimeUnitToString(int index)
        {
            // Returns the plural unit label. Any index outside the Timeunit cases falls back to
            // years.
            switch (index)
            {
                case (int)Timeunit.Year:
                    return Localization.Timeunit_years;
                case (int)Timeunit.Month:
                    return Localization.Timeunit_months;
                case (int)Timeunit.Day:
                    return Localization.Timeunit_days;
                case (int)Timeunit.Week:
                    return Localization.Timeunit_weeks;
                case (int)Timeunit.Hours:
                    return Localization.Timeunit_hours;
                case (int)Timeunit.Minutes:
                    return Localization.Timeunit_minutes;
                case (int)Timeunit.Seconds:
                    return Localization.Timeunit_seconds;
                default:
                    return Localization.Timeunit_years;
            }
        }

        /// <summary>
        /// convertOpertaionsTimeUnitToString
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>string</returns>
        private static string convertOpertaionsTimeUnitToString(int index)
        {
            // Same mapping as convertTimeUnitToString but with singular labels. Unknown indexes
            // fall back to year.
            switch (index)
            {
                case (int)Timeunit.Year:
                    return Localization.Timeunit_year;
                case (int)Timeunit.Month:
                    return Localization.Timeunit_month;
                case (int)Timeunit.Day:
                    return Localization.Timeunit_day;
                case (int)Timeunit.Week:
                    return Localization.Timeunit_week;
                case (int)Timeunit.Hours:
                    return Localization.Timeunit_hour;
                case (int)Timeunit.Minutes:
                    return Localization.Timeunit_minute;
                case (int)Timeunit.Seconds:
                    return Localization.Timeunit_second;
                default:
                    return Localization.Timeunit_year;
            }
        }

        /// <summary>
        /// convrtXMLStringToBool
        /// </summary>
        /// <param name="node">XmlNode</param>
        /// <returns>bool</returns>
        private static bool convrtXMLStringToBool(XmlNode node)
        {
            // A missing node or empty text gives false. Otherwise the text must be True or False
            // in any case, or Convert.ToBoolean throws FormatException.
            bool returnValue = false;
            if (node != null && !string.IsNullOrEmpty(node.InnerText))
            {
                returnValue = Convert.ToBoolean(node.InnerText, CultureInfo.InvariantCulture);
            }

            return returnValue;
        }

        /// <summary>
        /// convrtXMLString
        /// </summary>
        /// <param name="node">XmlNode</param>
        /// <returns>string</returns>
        private static string convrtXMLString(XmlNode node)
        {
            // Never returns null. A missing node or empty text both give string.Empty.
            string value = string.Empty;
            if (node != null && !string.IsNullOrEmpty(node.InnerText))
            {
                value = node.InnerText;
            }

            return value;
        }

        /// <summary>
        /// Convert Category to String
        /// </summary>
        /// <param name="cat">current category</param>
        /// <returns>string type</returns>
        private static string convertCategoryToString(Category cat)
        {
            // No category (_) and any unknown value both print as "-". CategoryB has its own report
            // text.
            switch (cat)
            {
                case Category._:
                    return "-";
                case Category.Category1:
                    return Report.Rep_category_1;
                case Category.Category2:
                    return Report.Rep_category_2;
                case Category.Category3:
                    return Report.Rep_category_3;
                case Category.Category4:
                    return Report.Rep_category_4;
                case Category.CategoryB:
                    return Report.Rep_category_B;
                default:
                    return "-";
            }
        }

        /// <summary>
        /// Load  Sub system element properties
        /// </summary>
        /// <param name="element"> element value</param>
        /// <param name="isoStandard">inter national standard</param>
        /// <param name="roundoff">round off value</param>
        /// <returns>string</returns>
        public static XmlDocument GetSSEPropertiesData(Element element, bool isoStandard, bool roundoff = true)
        {
            // A null element gives null. So does a Mode that matches none of the three handled
            // cases, because both switches then fall through to the final return.
            if (element != null)
            {
                XmlDocument doc = new XmlDocument();
                // A single root element named Element carries every value as a string attribute.
                // Callers read the values by attribute name.
                XmlElement node = doc.CreateElement("Element");
                doc.AppendChild(node);
                // RDF and Lifetime are empty-checked and run through SCTcommon.Roundoff with their
                // unit, or fall back to the localized default text. DC is always present and is
                // rounded to three decimals, so 90.12345 becomes "90.123 %".
                string RDF = !string.IsNullOrEmpty(element.RDFStr) ? SCTcommon.Roundoff(element.RDFStr) + " %" : Localization.default_string;
                string DC = Math.Round(element.DcValue, 3) + " %";
                string Lifetime = !string.IsNullOrEmpty(element.T1str) ? SCTcommon.Roundoff(element.T1str) + " " + Localization.Timeunit_years : Localization.default_string;
                if (isoStandard)
                {
                    // Nested conditional: an empty string gives the default text. Otherwise
                    // roundoff chooses between SCTcommon.Roundoff and the raw string, and the
                    // years unit is appended either way.
                    string MTTF = !string.IsNullOrEmpty(element.MTTFStr) ? roundoff ? SCTcommon.Roundoff(element.MTTFStr) + " " + Localization.Timeunit_years : element.MTTFStr + " " + Localization.Timeunit_years : Localization.default_string;
                    string MTTFd = !string.IsNullOrEmpty(element.MTTFdStr) ? roundoff ? SCTcommon.Roundoff(element.MTTFdStr) + " " + Localization.Timeunit_years : element.MTTFdStr + " " + Localization.Timeunit_years : Localization.default_string;
                    // The ISO branch writes MTTF and MTTFd, while the other branch writes Lambda,
                    // Lambda_d and SFF. Readers must expect the attribute set of the branch used.
                    // For NonWearing, the wear-related B10, B10d, Nop and T10d are set to the
                    // default text.
                    switch (element.Mode)
                    {
                        case (int)ItemModes.NonWearing:
                            node.SetAttribute("RDF", RDF);
                            node.SetAttribute("MTTF", MTTF);
                            node.SetAttribute("MTTFd", MTTFd);
                            node.SetAttribute("DC", DC);
                            node.SetAttribute("Lifetime", Lifetime);
                            node.SetAttribute("B10", Localization.default_string);
                            node.SetAttribute("B10d", Localization.default_string);
                            node.SetAttribute("Nop", Localization.default_string);
                            node.SetAttribute("T10d", Localization.default_string);
                            return doc;
                        // Calculated also fills B10 and B10d with the B10d unit and T10d in years.
                        // Nop is converted to operations per year by SCTcommon.GetNOPInYrs and is
                        // not affected by the roundoff flag.
                        case (int)ItemModes.Calculated:
                            node.SetAttribute("RDF", RDF);
                            node.SetAttribute("MTTF", MTTF);
                            node.SetAttribute("MTTFd", MTTFd);
                            node.SetAttribute("DC", DC);
                            node.SetAttribute("Lifetime", Lifetime);
                            node.SetAttribute("B10", !string.IsNullOrEmpty(element.B10Str) ? roundoff ? SCTcommon.Roundoff(element.B10Str) + " " + Localization.SubsystemElement_B10d_unit : element.B10Str + " " + Localization.SubsystemElement_B10d_unit : Localization.default_string);
                            node.SetAttribute("B10d", !string.IsNullOrEmpty(element.B10dStr) ? roundoff ? SCTcommon.Roundoff(element.B10dStr) + " " + Localization.SubsystemElement_B10d_unit : element.B10dStr + " " + Localization.SubsystemElement_B10d_unit : Localization.default_string);
                            node.SetAttribute("Nop", !string.IsNullOrEmpty(element.NOPstr) ? SCTcommon.GetNOPInYrs(element.NOPstr, element.OperationsUnit) + " o/" + Localization.Timeunit_year : Localization.default_string);
                            node.SetAttribute("T10d", !string.IsNullOrEmpty(element.T10dstr) ? roundoff ? SCTcommon.Roundoff(element.T10dstr) + " " + Localization.Timeunit_years : element.T10dstr + " " + Localization.Timeunit_years : Localization.default_string);
                            return doc;

                        // ExcludedMode keeps only Lifetime, marks MTTFd with the localized FE text
                        // and blanks everything else, ignoring the computed MTTF and RDF.
                        case (int)ItemModes.ExcludedMode:
                            node.SetAttribute("RDF", Localization.default_string);
                            node.SetAttribute("MTTF", Localization.default_string);
                            node.SetAttribute("MTTFd", Localization.FE);
                            node.SetAttribute("DC", Localization.default_string);
                            node.SetAttribute("Lifetime", Lifetime);
                            node.SetAttribute("B10", Localization.default_string);
                            node.SetAttribute("B10d", Localization.default_string);
                            node.SetAttribute("Nop", Localization.default_string);
                            node.SetAttribute("T10d", Localization.default_string);
                            return doc;
                    }
                }
                else
                {
                    // The empty check uses LambdaStr, but the rounded text is formatted from the
                    // numeric Lambda in the current culture. For example, 0.000000123 with
                    // "0.##E0" gives "1.23E-7". Without roundoff the raw string is used.
                    string lambda = !string.IsNullOrEmpty(element.LambdaStr) ? roundoff ? element.Lambda.ToString("0.##E0", CultureInfo.CurrentCulture) + " " + Localization.SubsystemElement_lambda_unit : element.LambdaStr + " " + Localization.SubsystemElement_lambda_unit : Localization.default_string;
                    string lambdaD = !string.IsNullOrEmpty(element.LambdaDStr) ? roundoff ? element.LambdaD.ToString("0.##E0", CultureInfo.CurrentCulture) + " " + Localization.SubsystemElement_lambda_unit : element.LambdaDStr + " " + Localization.SubsystemElement_lambda_unit : Localization.default_string;
                    // SFFstr is read through the PropertyBase view of element, both for the empty
                    // check and for the value.
                    string SFF = !string.IsNullOrEmpty(((PropertyBase)element).SFFstr) ? roundoff ? SCTcommon.Roundoff(((PropertyBase)element).SFFstr) + " %" : ((PropertyBase)element).SFFstr + " %" : Localization.default_string;

                    // The same three modes as the ISO branch. Attribute order here differs, which
                    // does not matter because XML attributes are looked up by name.
                    switch (element.Mode)
                    {
                        case (int)ItemModes.NonWearing:
                            node.SetAttribute("RDF", RDF);
                            node.SetAttribute("Lambda", lambda);
                            node.SetAttribute("Lambda_d", lambdaD);
                            node.SetAttribute("DC", DC);
                            node.SetAttribute("Lifetime", Lifetime);
                            node.SetAttribute("B10", Localization.default_string);
                            node.SetAttribute("B10d", Localization.default_string);
                            node.SetAttribute("SFF", SFF);
                            node.SetAttribute("T10d", Localization.default_string);
                            node.SetAttribute("Nop", Localization.default_string);
                            return doc;
                        // As in the ISO branch, B10, B10d and T10d follow the roundoff flag, while
                        // Nop is always the per-year conversion from GetNOPInYrs.
                        case (int)ItemModes.Calculated:
                            node.SetAttribute("RDF", RDF);
                            node.SetAttribute("Lambda", lambda);
                            node.SetAttribute("Lambda_d", lambdaD);
                            node.SetAttribute("DC", DC);
                            node.SetAttribute("Lifetime", Lifetime);
                            node.SetAttribute("B10", !string.IsNullOrEmpty(element.B10Str) ? roundoff ? SCTcommon.Roundoff(element.B10Str) + " " + Localization.SubsystemElement_B10d_unit : element.B10Str + " " + Localization.SubsystemElement_B10d_unit : Localization.default_string);
                            node.SetAttribute("B10d", !string.IsNullOrEmpty(element.B10dStr) ? roundoff ? SCTcommon.Roundoff(element.B10dStr) + " " + Localization.SubsystemElement_B10d_unit : element.B10dStr + " " + Localization.SubsystemElement_B10d_unit : Localization.default_string);
                            node.SetAttribute("SFF", SFF);
                            node.SetAttribute("T10d", !string.IsNullOrEmpty(element.T10dstr) ? roundoff ? SCTcommon.Roundoff(element.T10dstr) + " " + Localization.Timeunit_years : element.T10dstr + " " + Localization.Timeunit_years : Localization.default_string);
                            node.SetAttribute("Nop", !string.IsNullOrEmpty(element.NOPstr) ? SCTcommon.GetNOPInYrs(element.NOPstr, element.OperationsUnit) + " o/" + Localization.Timeunit_year : Localization.default_string);
                            return doc;
                        // The excluded mode marks Lambda_d with the FE text the way the ISO branch
                        // marks MTTFd. SFF is blanked along with the other figures.
                        case (int)ItemModes.ExcludedMode:
                            node.SetAttribute("RDF", Localization.default_string);
                            node.SetAttribute("Lambda", Localization.default_string);
                            node.SetAttribute("Lambda_d", Localization.FE);
                            node.SetAttribute("DC", Localization.default_string);
                            node.SetAttribute("Lifetime", Lifetime);
                            node.SetAttribute("B10", Localization.default_string);
                            node.SetAttribute("B10d", Localization.default_string);
                            node.SetAttribute("SFF", Localization.default_string);
                            node.SetAttribute("T10d", Localization.default_string);
                            node.SetAttribute("Nop", Localization.default_string);
                            return doc;
                    }
                }
            }

            // Reached both for a null element and for an unhandled Mode, so callers must check for
            // null.
            return null;
        }
        #endregion
    }
}
