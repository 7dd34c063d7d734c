using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace EVRIVIK.Utilities
{
    /// <summary>
    /// Common helpers shared by all parts: paths, logs, number texts, range checks, versions and
    /// the copying of library icons and attachments.
    /// </summary>
    public static class SCTcommon
    {
        /// <summary>
        /// Icons larger than this (300 KB) are not taken into a library.
        /// </summary>
        private const long MaxIconFileSize = 300 * 1024;

        /// <summary>
        /// Positions of the parts in a manufacturer version split at its dots.
        /// </summary>
        public enum ManufVersionArrayIndex
        {
            manfMajorVersion,
            manfMinorVersion,
            manfBuildVersion
        }

        /// <summary>
        /// Returns the folder of the application without a trailing separator.
        /// </summary>
        public static string GetApplicationPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        }

        /// <summary>
        /// Path of the options file read by FSDTImportExportOptions.
        /// </summary>
        private static string OptionsFilePath
        {
            get { return Path.Combine(GetApplicationPath(), "FSDTOptions.xml"); }
        }

        public static bool IsFSDTOptionsFileAvailable()
        {
            return File.Exists(OptionsFilePath);
        }

        public static ExportOptions GetExportOptions()
        {
            using (var stream = File.OpenRead(OptionsFilePath))
            {
                return ((FSDTOptions)new XmlSerializer(typeof(FSDTOptions)).Deserialize(stream)).ExportOptions;
            }
        }

        /// <summary>
        /// Appends a line to the import log (ImportLog.txt in the application folder).
        /// </summary>
        public static void WriteLogdata(string message)
        {
            File.AppendAllText(GetApplicationPath() + "\\ImportLog.txt", message + Environment.NewLine);
        }

        /// <summary>
        /// Appends a line to the export log (ExportLog.txt in the application folder).
        /// </summary>
        public static void WriteExpLogdata(string message)
        {
            File.AppendAllText(GetApplicationPath() + "\\ExportLog.txt", message + Environment.NewLine);
        }

        /// <summary>
        /// Writes a number text with the decimal separator of the current culture.
        /// </summary>
        public static string ConvertDecimalSeperator(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            string separator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            return value.Replace(separator == "," ? "." : ",", separator);
        }

        /// <summary>
        /// Reads a number written with either decimal separator; text that is no number gives 0.
        /// </summary>
        public static double Convertstringtodouble(string value)
        {
            double result;
            if (string.IsNullOrEmpty(value) || !double.TryParse(value.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                return 0;
            }

            return result;
        }

        /// <summary>
        /// Rounds a number text to the given digits, written in the given culture (the current one
        /// if none is given); text that is no number comes back as it is.
        /// </summary>
        public static string Roundoff(this string value, int digits = 2, CultureInfo culture = null)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            double number;
            if (!double.TryParse(ConvertDecimalSeperator(value), NumberStyles.Float, CultureInfo.CurrentCulture, out number))
            {
                return value;
            }

            return Math.Round(number, digits).ToString(culture ?? CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Returns true if the value is in range for the parameter. The PL, SIL and Category
        /// checks read silpl; the others read data. The import passes isImport; the limits are the
        /// same for every caller.
        /// </summary>
        public static bool Checkrange(string param, double data, string silpl = "", bool isImport = false)
        {
            // The level checks (PL, SIL, Category) look only at silpl and ignore data. The numeric
            // checks look only at data.
            switch (param)
            {
                case "PL":
                    {
                        if (silpl.Equals("a") || silpl.Equals("b") || silpl.Equals("c") || silpl.Equals("d") || silpl.Equals("e"))
                        {
                            return true;
                        }

                        return false;
                    }

                case "SIL":
                    {
                        if (silpl.Equals("SIL 1") || silpl.Equals("SIL 2") || silpl.Equals("SIL 3"))
                        {
                            return true;
                        }

                        return false;
                    }

                case "Category":
                    {
                        if (silpl.Equals("B") || silpl.Equals("1") || silpl.Equals("2") || silpl.Equals("3") || silpl.Equals("4"))
                        {
                            return true;
                        }

                        return false;
                    }

                case "MTTFd":
                    {
                        return data >= 3 && data <= 1E+12;
                    }

                case "PFHd":
                    {
                        // PFHd limits depend on the target level, so a missing level always fails.
                        if (string.IsNullOrEmpty(silpl))
                        {
                            return false;
                        }
                        
                        // A level starting with "SIL" is taken as a SIL label. Anything else is
                        // taken as a PL letter. Unknown values fall through to the false at the
                        // end of this case.
                        if(silpl.StartsWith("SIL", StringComparison.InvariantCulture))
                        {
                            switch (silpl)
                            {
                                case "SIL 1":
                                    {
                                        // Values are compared as float, so a double just under the
                                        // limit can round to the limit and fail.
                                        if ((data > 0) && ((float)(data) < (float)Math.Pow(10, -5)))
                                        {
                                            return true;
                                        }

                                        return false;
                                    }

                                case "SIL 2":
                                    {
                                        if ((data > 0) && ((float)(data) < (float)Math.Pow(10, -6)))
                                        {
                                            return true;
                                        }

                                        return false;
                                    }

                                case "SIL 3":
                                    {
                                        if ((data > 0) && ((float)(data) < (float)Math.Pow(10, -7)))
                                        {
                                            return true;
                                        }

                                        return false;
                                    }
                            }
                        }
                        else
                        {
                            switch (silpl)
                            {
                                case "e":
                                    {
                                        if ((data > 0) && ((float)(data) < (float)Math.Pow(10, -7)))
                                        {
                                            return true;
                                        }

                                        return false;
                                    }

                                case "d":
                                    {
                                        if ((data > 0) && ((float)(data) < (float)Math.Pow(10, -6)))
                                        {
                                            return true;
                                        }

                                        return false;
                                    }

                                case "c":
                                    {
                                        // PL c has the limit 3E-6, which lies between the PL d and
                                        // PL b limits.
                                        if ((data > 0) && ((float)(data) < (float)(3 * Math.Pow(10, -6))))
                                        {
                                            return true;
                                        }

                                        return false;
                                    }

                                case "b":
                                    {
                                        if ((data > 0) && ((float)(data) < (float)Math.Pow(10, -5)))
                                        {
                                            return true;
                                        }

                                        return false;
                                    }

                                case "a":
                                    {
                                        if ((data > 0) && ((float)(data) < (float)Math.Pow(10, -4)))
                                        {
                                            return true;
                                        }

                                        return false;
                                    }
                            }
                        }
                     
                        return false;
                    }

                case "DC":
                    {
                        // DC is capped at 99, not 100.
                        return data >= 0 && data <= 99;
                    }

                case "CCF":
                    {
                        return data >= 0 && data <= 100;
                    }

                case "T1":
                case "TM":
                case "Lifetime":
                    {
                        // These three share one rule: above zero and at most 100.
                        return data > 0 && data <= 100;
                    }

                case "T2":
                    {
                        // 175200 is 20 years of 8760 hours.
                        return data >= 0 && data <= 175200;
                    }

                case "SFF":
                    {
                        // SFF must be strictly below 100, so a value of exactly 100 fails.
                        return data >= 0 && data < 100;
                    }

                case "LambdaD":
                    {
                        return data >= 1E-15 && data <= 0.001;
                    }

                case "RDF":
                    {
                        return data > 0 && data <= 100;
                    }

                case "B10d":
                    {
                        return data > 0 && data <= 1E+12;
                    }

                case "nop":
                    {
                        return data >= 1 && data <= 1E+12;
                    }

                case "Hours":
                    {
                        return data >= 0 && data <= 24;
                    }
                
                // Parameter names not listed here pass without a range check.
                default:
                    {
                        return true;
                    }
            }
        }

        /// <summary>
        /// Splits a version text into its three parts, each at least three digits ("1.2" gives
        /// "001", "002", "000"). A part that is no number is logged under name and taken as 0.
        /// </summary>
        public static string[] ValidateVersion(this string version, string name)
        {
            string[] parts = (version ?? string.Empty).Trim().Split('.');
            string[] result = new string[3];
            for (int i = 0; i < 3; i++)
            {
                int number = 0;
                if (i < parts.Length && parts[i].Length > 0 && !int.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out number))
                {
                    WriteLogdata(name + " : " + version + " : " + Localization.invalid);
                }

                result[i] = number.ToString("0##", CultureInfo.InvariantCulture);
            }

            return result;
        }

        /// <summary>
        /// Pads a version part to three characters. Example: "12" becomes "012". Any other length
        /// becomes "001".
        /// </summary>
        public static string FormatVersion(string verstr)
        {

            switch (verstr.Length)
            {
                case 1:
                    return "00" + verstr;
                case 2:
                    return "0" + verstr;
                case 3:
                    return verstr;
                default:
                    return "001";

            }
        }

        /// <summary>
        /// Cuts a text to maxLength characters and logs the field when it was longer.
        /// </summary>
        public static string GetTrimedString(string field, string value, int maxLength)
        {
            if (value == null || value.Length <= maxLength)
            {
                return value;
            }

            WriteLogdata(field + " : " + Localization.TrimStringAllowedSize);
            return value.Substring(0, maxLength);
        }

        /// <summary>
        /// Returns the requirement list of a library subsystem of the given category ("B", "1" to
        /// "4", or the category names): the requirements that category asks for are met.
        /// </summary>
        public static string GetdefaultRequirementList(string category)
        {
            char cat = string.IsNullOrEmpty(category) ? ' ' : category.Trim()[category.Trim().Length - 1];
            bool welltriedsafety = cat != 'B';
            return new XElement("RequirementList",
                new XElement("Basicsafety", true),
                new XElement("Welltriedcomponents", cat == '1'),
                new XElement("Welltriedsafety", welltriedsafety),
                new XElement("MTTFdTE", cat == '2'),
                new XElement("Demandrate", cat == '2'),
                new XElement("Diagnosticcheck", cat == '2'),
                new XElement("Faultreaction", false),
                new XElement("Singlefaulttolerant", cat == '3' || cat == '4'),
                new XElement("Accumulatefault", cat == '4')).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Copies an icon into the library's folder (library folder, library file name,
        /// destinationFolder) and returns its file name; fileName is relative to the folder of
        /// sourceFolder, which callers give as the imported file or as its folder ending with a
        /// separator. Returns "invalidsize" for an icon over 300 KB, or
        /// an empty string when it cannot be copied. status and the last argument are not used.
        /// </summary>
        public static string ImportIcons(string sourceFolder, string fileName, string destinationFolder, string libraryFileName, object status, bool unused)
        {
            string source = Path.Combine(Path.GetDirectoryName(sourceFolder), fileName);
            if (File.Exists(source) && new FileInfo(source).Length > MaxIconFileSize)
            {
                return "invalidsize";
            }

            return CopyAttachements(sourceFolder, fileName, destinationFolder, libraryFileName);
        }

        /// <summary>
        /// Copies a file into the library's folder (library folder, library file name,
        /// destinationFolder) and returns its file name (fileName relative to the folder of
        /// sourceFolder, as for ImportIcons), or an empty string when it cannot be
        /// copied (logged) or is a link (URL), which is no file to copy.
        /// </summary>
        public static string CopyAttachements(string sourceFolder, string fileName, string destinationFolder, string libraryFileName)
        {
            if (Uri.IsWellFormedUriString(fileName, UriKind.Absolute))
            {
                return string.Empty;
            }

            try
            {
                string source = Path.Combine(Path.GetDirectoryName(sourceFolder), fileName);
                string folder = Path.Combine(GetLibraryFolder() + libraryFileName, destinationFolder.Replace('\\', Path.DirectorySeparatorChar));
                Directory.CreateDirectory(folder);
                File.Copy(source, Path.Combine(folder, Path.GetFileName(fileName)), true);
                return Path.GetFileName(fileName);
            }
            catch (Exception ex)
            {
                WriteLogdata(fileName + " : " + ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// The folder of the library databases. All library paths hang off
        /// the machine-wide application data folder plus a fixed subfolder, and the setting
        /// "LibrayDBFolder" (spelled so in the configuration file) is appended with no separator,
        /// so it starts and ends with a backslash: "\Lib\" gives "...\Lib\". A fully qualified
        /// folder ("C:\Libs\", "/tmp/libs/") is taken as it stands. Backslashes become this
        /// system's separator.
        /// </summary>
        public static string GetLibraryFolder()
        {
            string folder = ConfigurationManager.AppSettings["LibrayDBFolder"] ?? string.Empty;
            if (!Path.IsPathFullyQualified(folder))
            {
                folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\DRAVEVIO\\Functional safety design" + folder;
            }

            return folder.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Name of the help file for the current UI culture, in the application folder: the German
        /// one for a German UI, else the English one.
        /// </summary>
        public static string GetHelpFileNameOfUICulture()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de" ? "EVRIVIK_de.chm" : "EVRIVIK_en.chm";
        }

        /// <summary>
        /// The OpenFileDialog filter for pictures.
        /// </summary>
        public static string GetPictureFilters()
        {
            return Localization.JPEG;
        }

        /// <summary>
        /// Returns true if every character of the text is ASCII.
        /// </summary>
        public static bool IsASCIIString(string text)
        {
            foreach (char c in text)
            {
                if (c > 127)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true if the path names an existing file.
        /// </summary>
        public static bool ValidateFilePath(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// Checks the version of an Excel library: three numbers split by dots. On success parts
        /// holds them with at least three digits each ("1.2.10" gives "001", "002", "010").
        /// </summary>
        public static bool ValidateExcellibVersion(string version, out string[] parts)
        {
            parts = (version ?? string.Empty).Split('.');
            if (parts.Length != 3)
            {
                return false;
            }

            for (int i = 0; i < parts.Length; i++)
            {
                int number;
                if (!int.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out number))
                {
                    return false;
                }

                parts[i] = number.ToString("0##", CultureInfo.InvariantCulture);
            }

            return true;
        }

        /// <summary>
        /// Copies a folder with all its files and subfolders into target, overwriting files there.
        /// </summary>
        public static void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target)
        {
            target.Create();
            foreach (DirectoryInfo folder in source.GetDirectories())
            {
                CopyFilesRecursively(folder, target.CreateSubdirectory(folder.Name));
            }

            foreach (FileInfo file in source.GetFiles())
            {
                file.CopyTo(Path.Combine(target.FullName, file.Name), true);
            }
        }

        /// <summary>
        /// Library filter: true if the pattern occurs in the text, ignoring case; "*" stands for
        /// any run of characters and "?" for one character ("v*ve" finds "Safety valve").
        /// </summary>
        public static bool MatchWildcardString(string pattern, string text)
        {
            if (text == null)
            {
                return false;
            }

            string regex = Regex.Escape(pattern ?? string.Empty).Replace("\\*", ".*").Replace("\\?", ".");
            return Regex.IsMatch(text, regex, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Singleline);
        }

        /// <summary>
        /// Number of operations per year from a number given per unit. The unit indexes are those
        /// of the calculation: 0 years, 1 months, 2 weeks, 3 days, 4 hours, 5 minutes, else
        /// seconds; a year has 12 months, 52 weeks or 365 days.
        /// </summary>
        public static string GetNOPInYrs(string nop, int unitIndex)
        {
            double value = Convertstringtodouble(nop);
            switch (unitIndex)
            {
                case 0: break;
                case 1: value = value * 12; break;
                case 2: value = value * 52; break;
                case 3: value = value * 365; break;
                case 4: value = value * 365 * 24; break;
                case 5: value = value * 365 * 24 * 60; break;
                default: value = value * 365 * 24 * 3600; break;
            }

            return Math.Round(value, 2).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// T2 in hours, rounded to 2 places, from T2 in the unit of t2Index: 0 years, 1 months,
        /// 2 weeks, 3 days, 4 hours, 5 minutes, 6 seconds; an unknown index counts as years. Like
        /// the PFHd calculation a year has 8760 hours, 12 months or 52 weeks.
        /// </summary>
        public static double GetT2InHrs(double t2, int t2Index)
        {
            double hours;
            switch (t2Index)
            {
                case 1: hours = t2 * 8760 / 12; break;
                case 2: hours = t2 * 8760 / 52; break;
                case 3: hours = t2 * 24; break;
                case 4: hours = t2; break;
                case 5: hours = t2 / 60; break;
                case 6: hours = t2 / 3600; break;
                default: hours = t2 * 8760; break;
            }

            return Math.Round(hours, 2);
        }

        /// <summary>
        /// Splits a text at each placeholder and puts term in its place, leaving out empty pieces:
        /// ("Set {0} first", "{0}", "PFHd") gives "Set ", "PFHd", " first". A text without the
        /// placeholder gives itself as the only token; a null text gives null.
        /// </summary>
        public static IList<string> ParsePlaceholderString(string text, string placeholder, string term)
        {
            if (text == null)
            {
                return null;
            }

            List<string> tokens = new List<string>();
            string[] pieces = text.Split(new string[] { placeholder }, StringSplitOptions.None);
            for (int i = 0; i < pieces.Length; i++)
            {
                if (i > 0)
                {
                    tokens.Add(term);
                }

                if (pieces[i].Length > 0)
                {
                    tokens.Add(pieces[i]);
                }
            }

            return tokens;
        }

        /// <summary>
        /// True for the results whose message shows MTTFd or T10d with a subscript: the same
        /// messages, with a context, that the notification panel builds with subscripts.
        /// </summary>
        public static bool IsMessageHavingSubscriptPlaceholder(Result result)
        {
            if (result.Context == null)
            {
                return false;
            }

            switch (result.MessageID)
            {
                case "Err_SB_MTTFdTE_Not_Set":
                case "Err_MTTFD_Actiavted":
                case "Err_Low_T10dTM":
                case "Err_Low_T10d":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Splits the message of a result into text tokens and the terms "MTTFd" or "T10d" that
        /// are written with a subscript, as the notification panel does.
        /// </summary>
        public static IList<string> GetAllResultStringTokens(Result result)
        {
            switch (result.MessageID)
            {
                case "Err_SB_MTTFdTE_Not_Set":
                    {
                        List<string> tokens = new List<string>();
                        if (result.Context != null && !string.IsNullOrEmpty(result.Context.NameofEntity))
                        {
                            tokens.Add(result.Context.NameofEntity + " : ");
                        }

                        tokens.Add("MTTFd");
                        tokens.Add(", " + Localization.Category_Testchannel + " > 1/2 ");
                        tokens.Add("MTTFd");
                        tokens.Add(", " + Localization.Category_Functionalchannel + " ");
                        tokens.Add(Localization.Err_SB_MTTFdTE_Not_Set);
                        return tokens;
                    }

                case "Err_MTTFD_Actiavted":
                    return ParsePlaceholderString(result.Message, "{0}", "MTTFd");
                case "Err_Low_T10dTM":
                case "Err_Low_T10d":
                    return ParsePlaceholderString(result.Message, "{0}", "T10d");
                default:
                    return new List<string> { result.Message };
            }
        }

        /// <summary>
        /// Text of a result status in the notification panel.
        /// </summary>
        public static string GetNotificationStatusTypeText(ResultStatus status)
        {
            switch (status)
            {
                case ResultStatus.Error: return Localization.Notification_Error;
                case ResultStatus.Warning: return Localization.Notification_Warning;
                case ResultStatus.Success: return Localization.Notification_Success;
                case ResultStatus.Info: return Localization.Notification_Info;
                case ResultStatus.UserNotification: return Localization.Notification_UserNotification;
                case ResultStatus.Message: return Localization.Notification_Message;
                default: return Localization.Notification_None;
            }
        }

        /// <summary>
        /// Text of a result status in the report.
        /// </summary>
        public static string GetStatusTextForReport(ResultStatus status)
        {
            switch (status)
            {
                case ResultStatus.Error: return Report.Notification_Error;
                case ResultStatus.Warning: return Report.Notification_Warning;
                case ResultStatus.Success: return Report.Notification_Success;
                case ResultStatus.Info: return Report.Notification_Info;
                case ResultStatus.UserNotification: return Report.Notification_UserNotification;
                case ResultStatus.Message: return Report.Notification_Message;
                default: return Report.Notification_None;
            }
        }

        /// <summary>
        /// ISO 13849 risk graph, severity of injury: index 0 S1, 1 S2.
        /// </summary>
        public static string ConvertISOSevirityIndexToString(int index)
        {
            switch (index)
            {
                case 0: return Localization.Step2_estimateS1;
                case 1: return Localization.Step2_estimateS2;
                default: return Localization.default_string;
            }
        }

        /// <summary>
        /// ISO 13849 risk graph, frequency and duration of exposure: index 0 F1, 1 F2.
        /// </summary>
        public static string ConvertISOFrequencyIndexToString(int index)
        {
            switch (index)
            {
                case 0: return Localization.Step2_estimateF1;
                case 1: return Localization.Step2_estimateF2;
                default: return Localization.default_string;
            }
        }

        /// <summary>
        /// ISO 13849 risk graph, possibility of avoiding or limiting harm: index 0 P1, 1 P2.
        /// </summary>
        public static string ConvertISOLimitingHarmIndexToString(int index)
        {
            switch (index)
            {
                case 0: return Localization.Step2_estimateP1;
                case 1: return Localization.Step2_estimateP2;
                default: return Localization.default_string;
            }
        }

        /// <summary>
        /// IEC 62061 severity as the Step 2 list shows it, "score: text", highest first: index 0
        /// is 4 (S4) down to index 3, 1 (S1). Step 2 reads the score back from the text.
        /// </summary>
        public static string ConvertSevirityIndexToString(int index)
        {
            switch (index)
            {
                case 0: return "4: " + Localization.Step2_estimateSIL_S4;
                case 1: return "3: " + Localization.Step2_estimateSIL_S3;
                case 2: return "2: " + Localization.Step2_estimateSIL_S2;
                case 3: return "1: " + Localization.Step2_estimateSIL_S1;
                default: return Localization.default_string;
            }
        }

        /// <summary>
        /// IEC 62061 frequency and duration of exposure as the Step 2 list shows it, highest first:
        /// index 0 F5 (5), 1 F4 (5), 2 F3 (4), 3 F2 (3), 4 F1 (2). With a short duration each score
        /// but that of F5 is one lower, as in Step 2.
        /// </summary>
        public static string ConvertFrequencyIndexToString(int index, bool duration)
        {
            int reduce = duration ? 1 : 0;
            switch (index)
            {
                case 0: return "5: " + Localization.Step2_estimateSIL_F5;
                case 1: return (5 - reduce) + ": " + Localization.Step2_estimateSIL_F4;
                case 2: return (4 - reduce) + ": " + Localization.Step2_estimateSIL_F3;
                case 3: return (3 - reduce) + ": " + Localization.Step2_estimateSIL_F2;
                case 4: return (2 - reduce) + ": " + Localization.Step2_estimateSIL_F1;
                default: return Localization.default_string;
            }
        }

        /// <summary>
        /// IEC 62061 probability of the hazardous event as the Step 2 list shows it, highest
        /// first: index 0 is 5 (P5) down to index 4, 1 (P1).
        /// </summary>
        public static string ConvertProbabilityIndexToString(int index)
        {
            switch (index)
            {
                case 0: return "5: " + Localization.Step2_estimateSIL_P5;
                case 1: return "4: " + Localization.Step2_estimateSIL_P4;
                case 2: return "3: " + Localization.Step2_estimateSIL_P3;
                case 3: return "2: " + Localization.Step2_estimateSIL_P2;
                case 4: return "1: " + Localization.Step2_estimateSIL_P1;
                default: return Localization.default_string;
            }
        }

        /// <summary>
        /// IEC 62061 probability of avoiding or limiting harm as the Step 2 list shows it, highest
        /// first: index 0 is 5 (PA5), 1 is 3 (PA3), 2 is 1 (PA1).
        /// </summary>
        public static string ConvertLimitingHarmIndexToString(int index)
        {
            switch (index)
            {
                case 0: return "5: " + Localization.Step2_estimateSIL_PA5;
                case 1: return "3: " + Localization.Step2_estimateSIL_PA3;
                case 2: return "1: " + Localization.Step2_estimateSIL_PA1;
                default: return Localization.default_string;
            }
        }

        /// <summary>
        /// Report text of an element mode (ItemModes): non-wearing, wearing or fault exclusion.
        /// </summary>
        public static string ConvertSEModeToString(int mode)
        {
            switch (mode)
            {
                case (int)ItemModes.NonWearing: return Report.Rep_nonwearing;
                case (int)ItemModes.Calculated: return Report.Rep_wearing;
                case (int)ItemModes.ExcludedMode: return Report.Rep_faultexclusion;
                default: return Localization.default_string;
            }
        }

        /// <summary>
        /// Report text of an ISO 13849 subsystem mode (ISOModeType): PL/PFHd, MTTFd of the
        /// channel, components, fault exclusion or output without reliability data.
        /// </summary>
        public static string ConvertISOSSModeToString(int mode)
        {
            switch (mode)
            {
                case (int)ISOModeType.SensorCalculator: return Report.Rep_plpfhd;
                case (int)ISOModeType.Simple: return Report.Rep_channelmttfd;
                case (int)ISOModeType.Advanced: return Report.Rep_components;
                case (int)ISOModeType.ByFaultExclusion: return Report.Rep_faultexclusion;
                case (int)ISOModeType.ByCategory: return Report.Rep_OutoutWOReliability;
                default: return Localization.default_string;
            }
        }

        /// <summary>
        /// Report text of an IEC 62061 subsystem mode (2 SILCL/PFHd, 3 designed with subsystem
        /// elements, 4 fault exclusion).
        /// </summary>
        public static string ConvertIECSSModeToString(int mode)
        {
            switch (mode)
            {
                case (int)ISOModeType.Simple: return Report.Rep_silpfhd;
                case (int)ISOModeType.Advanced: return Report.Rep_ssdeignedwithelements;
                case (int)ISOModeType.ByFaultExclusion: return Report.Rep_faultexclusion;
                default: return Localization.default_string;
            }
        }
    }
}
