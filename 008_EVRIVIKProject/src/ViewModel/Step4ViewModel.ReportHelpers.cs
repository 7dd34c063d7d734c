/*
 * Turns project data into pieces of a Word report. GetSSPaneData turns one subsystem into a
 * one-element XmlDocument whose attributes are the formatted cells of a report row; the attribute
 * set depends on the standard flag and on the subsystem's IsoModeType. drawImages renders report
 * images in batches of ten safety functions, opening a ReportImageControl window for each batch
 * and closing it afterward. The DocIO helpers add text to paragraphs and table cells, and
 * getNumberFormat builds heading numbers from instance counters that must be set before each call.
 * closeComComponent forces collection and then shuts down and releases a Word interop instance.
 */
using Syncfusion.DocIO.DLS;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Globalization;
using System.Xml;
using System.Linq;
using EVRIVIK.Model;
using EVRIVIK.Controller;
using EVRIVIK.Project.View;
using EVRIVIK.Utilities;
using System.Runtime.InteropServices;
using System.Windows.Data;

namespace EVRIVIK.Project.ViewModel
{
    using Category = EVRIVIK.Utilities.Category;
    using Type = System.Type;

    public partial class Step4ViewModel : ViewModelBase
    {
        //Frame the Subsystem data of Subsystem into Xml document.
        private static XmlDocument GetSSPaneData(Subsystem system, bool isoStandard, SafetyFunction sf)
        {
            // The document holds only one root element, "Subsystem", and every cell value becomes
            // an attribute on it, so callers read the row back by attribute name.
            XmlDocument xdc = new XmlDocument();
            XmlElement xe = xdc.CreateElement("Subsystem");
            xdc.AppendChild(xe);

            // The true branch writes PL, category and MTTFd columns. The false branch writes SIL,
            // SFF, HFT and T2 columns under different attribute names.
            if (isoStandard)
            {
                string cat = GetCatvaluefromEnum(system.EffectiveCategory);

                // This is the highest MTTFd value the report shows for the category: 2500 for
                // category "4", and 100 for every other category, including "B" and the default
                // string.
                float cat4Mttfvalue = cat.Equals("4") ? 2500 : 100;

                // If MTTFd is above the cap, the cap is printed, so MTTFd 3000 in category 4 shows
                // "2500 years" and MTTFd 150 in category 3 shows "100 years". Otherwise the
                // rounded MTTFdstr is printed, or the default string when MTTFdstr is empty.
                string mttfd = system.MTTFd > cat4Mttfvalue ? cat4Mttfvalue.ToString(CultureInfo.CurrentCulture) + " " + Localization.Timeunit_years : !string.IsNullOrEmpty(system.MTTFdstr) ? SCTcommon.Roundoff(system.MTTFdstr, 2) + " " + Localization.Timeunit_years :  Localization.default_string;

                // CCF is suppressed for category B, category 1 and an unset category. It is shown
                // rounded to two places only when CCFstr holds a value.
                var ccffails = cat.Equals("B") || cat.Equals("1") || cat.Equals(Localization.default_string) ? Localization.default_string : !string.IsNullOrEmpty(system.CCFstr) ? SCTcommon.Roundoff(system.CCFstr, 2) : Localization.default_string;

                // The "0.##E0" format keeps at most two decimals in scientific form, so 1.234e-8
                // prints as "1.23E-8" with the current culture's decimal separator. An empty
                // PFHdstr yields the default string instead.
                string pfhd = string.IsNullOrEmpty(system.PFHdstr) ? Localization.default_string : system.PFHd.ToString("0.##E0", CultureInfo.CurrentCulture) + " " + Localization.Step3_subsystem_PFHd_unit;
                string lifetime = !string.IsNullOrEmpty(system.TMstr) ? SCTcommon.Roundoff(system.TMstr, 2) + " " + Localization.Timeunit_years : Localization.default_string;

                string dcAvg = string.Empty;
                // In mode 5 the DC average is shown whatever the category. In the other modes it
                // is hidden for category B, category 1 and an unset category, in the same way as
                // CCF.
                if (system.IsoModeType == 5)
                {
                    dcAvg = !string.IsNullOrEmpty(system.DCstrISO) ? SCTcommon.Roundoff(system.DCstrISO, 2) + " %" : Localization.default_string;
                }
                else
                {
                    dcAvg = cat.Equals("B") || cat.Equals("1") || cat.Equals(Localization.default_string) ? Localization.default_string : !string.IsNullOrEmpty(system.DCstrISO) ? SCTcommon.Roundoff(system.DCstrISO, 2) + " %" : Localization.default_string;
                }
                // PerformanceLevel._ stands for no level and is printed as the default string.
                var pl = system.PerformanceLevel != PerformanceLevel._ ? system.PerformanceLevel.ToString() : Localization.default_string;

                string contribution_to_total_pfhd = Localization.default_string;
                // In expert mode the share of total PFHd is left at the default string when the
                // safety function has UtilizePL set. Outside expert mode only a zero total
                // suppresses it.
                if (Project.Properties.Settings.Default.ExpertMode)
                {
                    if (!sf.UtilizePL && sf.PfhdValue != 0)
                    {
                        // The share is the subsystem's PFHd as a percentage of the safety
                        // function's total. For example, 2e-8 against 8e-8 gives "25 %". The
                        // nonzero check above keeps the division away from a zero total.
                        contribution_to_total_pfhd = ((system.PFHd / sf.PfhdValue) * 100).ToString("0.##", CultureInfo.CurrentCulture) + " %";
                    }
                }
                else
                {
                    if (sf.PfhdValue != 0)
                    {
                        contribution_to_total_pfhd = ((system.PFHd / sf.PfhdValue) * 100).ToString("0.##", CultureInfo.CurrentCulture) + " %";
                    }
                }

                // In mode 3, if any channel has elements and none of them has a Mode other than 3,
                // MTTFd is replaced by Localization.FE. Channels with no elements are skipped and
                // never trigger the replacement.
                if (system.IsoModeType == 3 && system.Channels != null && system.Channels.Count > 0)
                {
                    foreach (Channel chn in system.Channels)
                    {
                        if (chn.Elements.Count > 0)
                        {
                            // FirstOrDefault returns null only when every element of the channel
                            // has Mode 3.
                            if (chn.Elements.Where(ele => ele.Mode != 3).FirstOrDefault() == null)
                            {
                                mttfd = Localization.FE;
                                break;
                            }
                        }
                    }
                }

                // Each case returns its own filled document. A mode not listed here leaves the
                // switch and falls through to the null return at the end.
                switch (system.IsoModeType)
                {
                    // In mode 1, MTTFd and DCavg are always "-", but CCF still follows the
                    // category rule above.
                    case 1:
                        xe.SetAttribute("Component", " " + system.RunningID + " ");
                        xe.SetAttribute("Name", system.Name);
                        xe.SetAttribute("PL", pl);
                        xe.SetAttribute("Cat", cat);
                        // Mode 1 writes "-" here and ignores the computed MTTFd.
                        xe.SetAttribute("MTTFd", "-");
                        xe.SetAttribute("Lifetime", lifetime);
                        xe.SetAttribute("PFHd", pfhd);
                        xe.SetAttribute("DCavg", "-");
                        xe.SetAttribute("Contribution_to_total_PFHd", contribution_to_total_pfhd);
                        xe.SetAttribute("CCF", ccffails);
                        return xdc;
                    // Modes 2 and 3 are the only ISO modes that write the computed MTTFd, and in
                    // mode 3 that value may already have been replaced by the FE text.
                    case 2:
                    case 3:
                        xe.SetAttribute("Component", " " + system.RunningID + " ");
                        xe.SetAttribute("Name", system.Name);
                        xe.SetAttribute("PL", pl);
                        xe.SetAttribute("Cat", cat);
                        xe.SetAttribute("MTTFd", mttfd);
                        xe.SetAttribute("Lifetime", lifetime);
                        xe.SetAttribute("PFHd", pfhd);
                        xe.SetAttribute("DCavg", dcAvg);
                        xe.SetAttribute("Contribution_to_total_PFHd", contribution_to_total_pfhd);
                        xe.SetAttribute("CCF", ccffails);
                        return xdc;
                    // Mode 5 matches mode 2 except that MTTFd is forced to "-", while DCavg keeps
                    // the mode 5 value computed above.
                    case 5:

                        xe.SetAttribute("Component", " " + system.RunningID + " ");
                        xe.SetAttribute("Name", system.Name);
                        xe.SetAttribute("PL", pl);
                        xe.SetAttribute("Cat", cat);
                        xe.SetAttribute("MTTFd", "-");
                        xe.SetAttribute("Lifetime", lifetime);
                        xe.SetAttribute("PFHd", pfhd);
                        xe.SetAttribute("DCavg", dcAvg);
                        xe.SetAttribute("Contribution_to_total_PFHd", contribution_to_total_pfhd);
                        xe.SetAttribute("CCF", ccffails);
                        return xdc;
                    // Mode 4 skips the empty-value fallbacks. It prints the raw PerformanceLevel
                    // name even when the level is _, and it formats PFHd even when PFHdstr is
                    // empty.
                    case 4:
                        xe.SetAttribute("Component", " " + system.RunningID + " ");
                        xe.SetAttribute("Name", system.Name);
                        xe.SetAttribute("PL", system.PerformanceLevel.ToString());
                        xe.SetAttribute("Cat", "-");
                        xe.SetAttribute("MTTFd", "-");
                        xe.SetAttribute("Lifetime", lifetime);
                        xe.SetAttribute("PFHd", system.PFHd.ToString("0.##E0", CultureInfo.CurrentCulture) + " " + Localization.Step3_subsystem_PFHd_unit);
                        xe.SetAttribute("DCavg", "-");
                        xe.SetAttribute("Contribution_to_total_PFHd", contribution_to_total_pfhd);
                        xe.SetAttribute("CCF", "-");
                        return xdc;
                }
            }
            else
            {
                // Names longer than 30 characters are cut to their first 30 characters plus "...",
                // but only mode 2 uses this shortened name; modes 3 and 4 write the full Name.
                string comp = system.Name.Length > 30 ? system.Name.Substring(0, 30) + "..." : system.Name;
                // The SIL column prints the enum's integer value, and the _ value prints as the
                // default string.
                string sil = system.SIL != SILCL._ ? ((int)system.SIL).ToString(CultureInfo.CurrentCulture) : Localization.default_string;

                // This branch applies no expert-mode or UtilizePL condition. Only a zero total
                // suppresses the share.
                string contribution_to_total_pfhd = Localization.default_string;

                if (sf.PfhdValue != 0)
                {
                    contribution_to_total_pfhd = ((system.PFHd / sf.PfhdValue) * 100).ToString("0.##", CultureInfo.CurrentCulture) + " %";
                }

                // SFF is read through the PropertyBase cast and shown rounded with a percent sign.
                var sff = !string.IsNullOrEmpty(((PropertyBase)system).SFFstr) ? SCTcommon.Roundoff(((PropertyBase)system).SFFstr, 2) + " %" : Localization.default_string;
                string pfhd = string.IsNullOrEmpty(system.PFHdstr) ? Localization.default_string : system.PFHd.ToString("0.##E0", CultureInfo.CurrentCulture) + " " + Localization.Step3_subsystem_PFHd_unit;
                string lifetime = !string.IsNullOrEmpty(system.T1str) ? SCTcommon.Roundoff(system.T1str, 2) + " " + Localization.Timeunit_years : Localization.default_string;
                // Mode 3 takes diagnostic coverage from DCstrIEC, and every other mode takes it
                // from DCstrISO.
                string diagnosticcoverage = system.IsoModeType == 3 ? SCTcommon.Roundoff(system.DCstrIEC, 2) : SCTcommon.Roundoff(system.DCstrISO, 2);
                string dc_avg = !string.IsNullOrEmpty(diagnosticcoverage) ? diagnosticcoverage + " %" : Localization.default_string;
                // T2 is converted to hours by GetT2InHrs using T2Index. It is shown as "-" rather
                // than the default string when T2str is empty.
                string t2 = !string.IsNullOrEmpty(system.T2str) ? SCTcommon.GetT2InHrs(system.T2, system.T2Index).ToString(CultureInfo.CurrentCulture) + " " + Localization.Timeunit_hours : "-";
                string ccf_points = !string.IsNullOrEmpty(system.CCFstrIEC) ? SCTcommon.Roundoff(system.CCFstrIEC, 2) + " %" : Localization.default_string;
                // CCF points are shown only for a two-channel subsystem. Any other channel count
                // prints the default string.
                ccf_points = system.ChannelCount == 2 ? ccf_points : Localization.default_string;
                // Hardware fault tolerance is derived from the channel count: one channel gives
                // "0", two channels give "1", and any other count gives "-".
                string hft = system.ChannelCount == 1 ? "0" : (system.ChannelCount == 2 ? "1" : "-");

                int iecMode = system.IsoModeType;

                switch (iecMode)
                {
                    case 2:
                        xe.SetAttribute("Component", " " + system.RunningID + " ");
                        xe.SetAttribute("Name", comp);
                        xe.SetAttribute("SILCL", sil);
                        xe.SetAttribute("SFF", sff);
                        // Mode 2 leaves the Lambda_d cell empty.
                        xe.SetAttribute("Lambda_d", "");
                        xe.SetAttribute("T1", lifetime);
                        xe.SetAttribute("PFHd", pfhd);
                        xe.SetAttribute("DCavg", dc_avg);
                        xe.SetAttribute("Contribution_to_total_PFHd", contribution_to_total_pfhd);
                        xe.SetAttribute("HFT", hft);
                        xe.SetAttribute("CCF_points", ccf_points);
                        xe.SetAttribute("T2", t2);
                        return xdc;
                    case 3:
                        // Mode 3 recomputes the share from IECPFHd with a fixed two-decimal
                        // format, so 1e-8 against 4e-8 prints "25.00 %" instead of "25 %".
                        contribution_to_total_pfhd = sf.PfhdValue == 0 ? Localization.default_string : (system.IECPFHd / sf.PfhdValue * 100).ToString("0.00", CultureInfo.CurrentCulture) + " %";
                        // The IEC PFHd text is used as stored and is not reformatted. The same
                        // string then fills both the Lambda_d and PFHd cells.
                        pfhd = string.IsNullOrEmpty(system.IECPFHdstr) ? Localization.default_string : system.IECPFHdstr + " " + Localization.Step3_subsystem_PFHd_unit;
                        xe.SetAttribute("Component", " " + system.RunningID + " ");
                        xe.SetAttribute("Name", system.Name);
                        xe.SetAttribute("SILCL", sil);
                        xe.SetAttribute("SFF", sff);
                        xe.SetAttribute("Lambda_d", pfhd);
                        xe.SetAttribute("T1", lifetime);
                        xe.SetAttribute("PFHd", pfhd);
                        xe.SetAttribute("DCavg", dc_avg);
                        xe.SetAttribute("Contribution_to_total_PFHd", contribution_to_total_pfhd);
                        xe.SetAttribute("HFT", hft);
                        xe.SetAttribute("CCF_points", ccf_points);
                        xe.SetAttribute("T2", t2);
                        return xdc;
                    // Mode 4 fills SFF, DCavg, CCF points and T2 with "-" instead of the values
                    // computed above.
                    case 4:
                        xe.SetAttribute("Component", " " + system.RunningID + " ");
                        xe.SetAttribute("Name", system.Name);
                        xe.SetAttribute("SILCL", sil);
                        xe.SetAttribute("SFF", "-");
                        xe.SetAttribute("Lambda_d", "");
                        xe.SetAttribute("T1", lifetime);
                        xe.SetAttribute("PFHd", pfhd);
                        xe.SetAttribute("DCavg", "-");
                        xe.SetAttribute("Contribution_to_total_PFHd", contribution_to_total_pfhd);
                        xe.SetAttribute("HFT", hft);
                        xe.SetAttribute("CCF_points", "-");
                        xe.SetAttribute("T2", "-");
                        return xdc;
                }
            }
            // This null is reached when no case matched the mode in either branch, so callers must
            // handle a null document.
            return null;
        }

        //Used to get the category value string 
        internal static string GetCatvaluefromEnum(Category categry)
        {
            switch (categry)
            {
                case Category.CategoryB:
                    return "B";
                case Category._:
                    return Localization.default_string;
            }

            // This relies on each numbered category's enum value being one above its number. For
            // example, an enum value of 4 is printed as "3". CategoryB and _ are handled above
            // because they don't follow that rule.
            return ((int)categry - 1).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// This captures the controller instance once, when the type is initialized. drawImages
        /// reads the zones of its current project through it.
        /// </summary>
        private static EVRIVIK.Controller.ProjectController proj1 = EVRIVIK.Controller.ProjectController.GetInstance;

        //Draw all report images batch wise.
        private static void drawImages()
        {
            ReportImageControl canv;
            // This is the number of safety functions across all zones. It sets when the batch loop
            // stops.
            int totalSafetyFunctions = 0;
            int endIndex = 0;
            // Each pass after the first widens the range by this many safety functions.
            int batchCount = 10;
            int startIndex = 0;
            // The blocks save their images into Report\Images, which the build does not ship.
            System.IO.Directory.CreateDirectory(SCTcommon.GetApplicationPath() + "\\Report\\Images");

            foreach (var zn in proj1.CurrentProject.Zones)
            {
                totalSafetyFunctions = totalSafetyFunctions + zn.SafetyFunctions.Count;
            }

            while (true)
            {
                // canv is reset on each pass so that the finally block never closes a window left
                // over from an earlier pass.
                canv = null;
                try
                {
                    // The window gets its data context and Update runs, then the window is shown,
                    // before DrawImages runs on the same ReportImage object.
                    ReportImage imagectrl = new ReportImage(startIndex, endIndex);
                    //Start - Added to remove memory leaks
                    canv = new ReportImageControl();
                    canv.DataContext = imagectrl;
                    imagectrl.Update();
                    canv.Show();
                    //End - Added to remove memory leaks
                    imagectrl.DrawImages();
                    // Unregister runs only when drawing succeeded; an exception skips it and goes
                    // straight to the log.
                    imagectrl.Unregister();
                }
                catch (Exception err)// UI Rectification
                {
                    // A failing batch is only logged, and the loop moves on to the next range.
                    ErrorLog.WriteLog(err.Message, "");
                }
                finally //Added to remove memory leaks
                {
                    if (canv != null) //UI Performance Rectification - Checks if the window is open or not. if Open close the window
                    {
                        // The window is closed only if it is still among the application's open
                        // windows.
                        foreach (Window w in Application.Current.Windows)
                        {
                            if (w.Equals(canv))
                            {
                                w.Close();
                            }
                        }
                    }
                }
                // With 25 safety functions the ranges are (0,0), (0,10), (10,20), (20,30) and
                // (30,40). The loop breaks after the last of these, once the end of 40 is no
                // longer below 25 + 10.
                startIndex = endIndex;
                if (endIndex < totalSafetyFunctions + batchCount)
                {
                    endIndex = endIndex + batchCount;
                }
                else
                {
                    break;
                }
            }
        }

        private delegate void NoArgDelegate();

        //Method to get the heading number as string format
        private string getNumberFormat(int heading)
        {
            // The heading1Count to heading4Count counters are instance state, so the caller must
            // set them to the current position before asking for a number. An unknown level
            // returns an empty string.
            switch (heading)
            {
                case 1:
                    //Heading1 number, e.g. 1
                    return heading1Count.ToString(CultureInfo.InvariantCulture) + " ";
                case 2:                    
                    //Heading2 number, e.g. 1.2
                    return heading1Count.ToString(CultureInfo.InvariantCulture) + '.' + heading2Count.ToString(CultureInfo.InvariantCulture) + " ";
                case 3:
                    //Heading3 number, e.g. 1.2.1 or 1.1 when there is no Heading2
                    if (heading2Count == 0)
                    {
                        return heading1Count.ToString(CultureInfo.InvariantCulture) + '.' + heading3Count.ToString(CultureInfo.InvariantCulture) + " ";
                    }
                    else
                    {
                        return heading1Count.ToString(CultureInfo.InvariantCulture) + '.' + heading2Count.ToString(CultureInfo.InvariantCulture) + '.' + heading3Count.ToString(CultureInfo.InvariantCulture) + " ";
                    }
                case 4:
                    //Heading4 number, e.g. 1.2.1.1, skipping the Heading2 and Heading3 parts that are zero
                    if (heading3Count == 0)
                    {
                        if (heading2Count == 0)
                        {
                            return heading1Count.ToString(CultureInfo.InvariantCulture) + '.' + heading4Count.ToString(CultureInfo.InvariantCulture) + " ";
                        }
                        else
                        {
                            return heading1Count.ToString(CultureInfo.InvariantCulture) + '.' + heading2Count.ToString(CultureInfo.InvariantCulture) + '.' + heading4Count.ToString(CultureInfo.InvariantCulture) + " ";
                        }
                    }
                    else
                    {
                        if (heading2Count == 0)
                        {
                            return heading1Count.ToString(CultureInfo.InvariantCulture) + '.' + heading3Count.ToString(CultureInfo.InvariantCulture) + '.' + heading4Count.ToString(CultureInfo.InvariantCulture) + " ";
                        }
                        else
                        {
                            return heading1Count.ToString(CultureInfo.InvariantCulture) + '.' + heading2Count.ToString(CultureInfo.InvariantCulture) + '.' + heading3Count.ToString(CultureInfo.InvariantCulture) + '.' + heading4Count.ToString(CultureInfo.InvariantCulture) + " ";
                        }
                    }                    
                default:
                    return string.Empty;
            }          
        }

        /// <summary>
        /// Close all the instances of the Word components 
        /// </summary>
        /// <param name="appWord"></param>
        private void closeComComponent(Microsoft.Office.Interop.Word.Application appWord)
        {
            //If any instance will run relese the memory before exit the form.
            if (appWord != null)
            {
                // Collection and finalizer waits run twice, even when no Word instance is passed,
                // so finalizers that drop COM wrappers have run before shutdown.
                GC.Collect();
            }
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();

            if (appWord == null)
            {
                return;
            }

            //Exit the existing document of the word(if any) before quitting the instance.
            object saveChanges = Type.Missing;
            object originalFormat = Type.Missing;
            object routeDocument = Type.Missing;
            // Open documents are closed first, and their collection is then released, before the
            // application quits. Passing Type.Missing leaves the save behavior for Close to Word's
            // default.
            appWord.Documents.Close(ref saveChanges, ref originalFormat, ref routeDocument);
            Marshal.FinalReleaseComObject(appWord.Documents);

            //Quit the instance of the word component without saving.
            saveChanges = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;
            originalFormat = Type.Missing;
            routeDocument = Type.Missing;
            ((Microsoft.Office.Interop.Word._Application)appWord).Quit(ref saveChanges, ref originalFormat, ref routeDocument);
            Marshal.FinalReleaseComObject(appWord);
        }

        /// <summary>
        /// To add the subscript texts to the given paragraph.
        /// </summary>
        /// <param name="texttokens">The texts need to be added in paragraph including the subscript texts.</param>
        /// <param name="paragraph">The paragraph to which the texts should be added.</param>
        private void AddSubscriptText(IList<string> texttokens, IWParagraph paragraph)
        {
            if(paragraph == null)
            {
                return;
            }
            // Each token adds one or more runs to the paragraph, and the last run added is kept in
            // the shared text field.
            foreach (string token in texttokens)
            {
                switch (token)
                {
                    // "MTTFd" is written as "MTTF" in normal text followed by a subscript "D".
                    // Only the second run gets the subscript format.
                    case "MTTFd":
                    case "MTTFD":
                        text = paragraph.AppendText("MTTF");
                        text = paragraph.AppendText("D");
                        text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
                        break;
                    // "T10d" becomes a normal "T" followed by "10D" in subscript.
                    case "T10d":
                    case "T10D":
                        text = paragraph.AppendText("T");
                        text = paragraph.AppendText("10D");
                        text.CharacterFormat.SubSuperScript = SubSuperScript.SubScript;
                        break;
                    default:
                        // Null or empty tokens add nothing. Any other token is appended unchanged.
                        if (!string.IsNullOrEmpty(token))
                        {
                            text = paragraph.AppendText(token); 
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Method to add paragraph(with line breaks)  to the table cell.
        /// </summary>
        /// <param name="cell">The table cell to which the text needs to be added.</param>
        /// <param name="text">The text which needs to be added as paragraph to the table cell</param>
        private void AddParagraphText(WTableCell cell, string text)
        {
            if(cell == null)
            {
                return;
            }
            // Each call adds a new paragraph to the cell, so repeated calls stack lines instead of
            // extending one paragraph.
            WParagraph para = cell.AddParagraph() as WParagraph;
            if (para != null)
            {
                para.AppendText(text);
            }
        }
    }

    // UI Performance Modified
    /// <summary>
    /// Represents multi value for enable the subsystem ok buttons.
    /// </summary>
    internal class SubsystemOkButtonEnableConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Convert ignores its inputs and always returns true, so any control bound through
            // this converter stays enabled.
            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding is one-way only. Any write-back attempt throws NotSupportedException.
            throw new NotSupportedException();
        }
    }

    // class for holding zone and SF details for library upgrade panel
    public class UpdatedComboItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string LibraryName { get; set; }
        public int DeviceType { get; set; }
        public string DeviceVersion { get; set; }
        public string DeviceName { get; set; }
        public string LibNameAndVersion { get; set; }
    }
}
