using System;
using System.Configuration;
using System.Globalization;
using System.IO;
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
        /// Rounds a number text to the given digits; text that is no number comes back as it is.
        /// </summary>
        public static string Roundoff(this string value, int digits = 2)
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

            return Math.Round(number, digits).ToString(CultureInfo.CurrentCulture);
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
        /// destinationFolder) and returns its file name, "invalidsize" for an icon over 300 KB, or
        /// an empty string when it cannot be copied. status and the last argument are not used.
        /// </summary>
        public static string ImportIcons(string sourceFolder, string fileName, string destinationFolder, string libraryFileName, object status, bool unused)
        {
            string source = Path.Combine(sourceFolder, fileName);
            if (File.Exists(source) && new FileInfo(source).Length > MaxIconFileSize)
            {
                return "invalidsize";
            }

            return CopyAttachements(sourceFolder, fileName, destinationFolder, libraryFileName);
        }

        /// <summary>
        /// Copies a file into the library's folder (library folder, library file name,
        /// destinationFolder) and returns its file name, or an empty string when it cannot be
        /// copied.
        /// </summary>
        public static string CopyAttachements(string sourceFolder, string fileName, string destinationFolder, string libraryFileName)
        {
            try
            {
                string source = Path.Combine(sourceFolder, fileName);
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
    }
}
