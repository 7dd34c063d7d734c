namespace EVRIVIK.LibraryManager
{
    using EVRIVIK.Library.Model;
    using EVRIVIK.Utilities;
    using System;
    using System.Configuration;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// This Class has Calculation of Mttfd,B10d,SFF,lamdad,SIL/PL.
    /// </summary>
    public static class Calculations
    {
        /// <summary>
        /// Calculation of MTTF based on RDF
        /// </summary>
        /// <param name="MTTFd">mean time to dangerous failure</param>
        /// <param name="RDF">T1 Distribution Factor</param>
        /// <returns>Calculated MTTF</returns>
        internal static double CalcMTTF(double MTTFd, double RDF)
        {
            // RDF is a percentage, so 200000 hours at RDF 50 gives 100000 hours.
            return MTTFd * (RDF / 100);
        }

        /// <summary>
        /// Calculation of B10 based on RDF
        /// </summary>
        /// <param name="B10d">B10d for a device</param>
        /// <param name="RDF">T1 Distribution Factor</param>
        /// <returns>Calculated B10</returns>
        internal static double CalcB10(double B10d, double RDF)
        {
            // RDF is a percentage scale factor, so a B10d of 1000000 at RDF 25 gives 250000.
            return B10d * (RDF / 100);
        }

        /// <summary>
        /// Calculation of lambda based on RDF
        /// </summary>
        /// <param name="lambdad">Dangerous rate failure</param>
        /// <param name="RDF">T1 Distribution Factor</param>
        /// <returns>Calculated Lambda</returns>
        internal static double CalcLambda(double lambdad, double RDF)
        {
            // Divides rather than multiplies, so the rate grows as RDF shrinks; RDF 0 divides by
            // zero and gives infinity.
            return lambdad / (RDF / 100);
        }

        /// <summary>
        /// Calculation of Mttf
        /// </summary>
        /// <param name="b10d"> B10d for a device</param>
        /// <param name="nop">Number Of Operations Per Year</param>
        /// <returns> Mttf value</returns>
        internal static double CalcMTTFd(double b10d, double nop)
        {
            // Ten times B10d over yearly operations, e.g. 1000000 cycles at 50000 per year gives
            // 200. A nop of 0 gives infinity, unlike CalcT10d.
            return 10 * b10d / nop;
        }

        /// <summary>
        /// Calcualtion of Lambda
        /// </summary>
        /// <param name="MTTFd">Mtt for a device</param>
        /// <returns>Lambda Value</returns>
        internal static double CalcLambdaD(double MTTFd)
        {
            // 8760 is the number of hours in a year, so an MTTFd of 100 gives about 1.14E-6 per
            // hour. An MTTFd of 0 gives infinity.
            return 1 / (8760 * MTTFd);
        }

        /// <summary>
        /// Calculation of SFF
        /// </summary>
        /// <param name="RDF"> T1 Convertion Factor</param>
        /// <param name="DC">Diagonistic Coverage</param>
        /// <returns>SFF Value</returns>
        internal static double CalcSFF(double RDF, double DC)
        {
            // An RDF of 0 returns 1, not 100, so this result is on a different scale from the
            // other branches.
            if (RDF == 0)
            {
                return 1;
            }
            else if (RDF == 100)
            {
                // With every failure counted as dangerous, SFF equals the DC value unchanged.
                return DC;
            }
            else
            {
                // Result is a percentage rounded to 2 places, e.g. RDF 50 and DC 90 gives (1 + 0.5
                // * -0.1) * 100 = 95.
                return (Math.Round(((1 + (RDF / 100) * ((DC / 100) - 1)) * 100), 2));
            }
        }

        /// <summary>
        /// Calculation of d10t.
        /// </summary>
        /// <param name="b10d"> B10d for a device</param>
        /// <param name="nop">Number of operations Per Year</param>
        /// <returns>d10t for device</returns>
        internal static double CalcT10d(double b10d, double nop)
        {
            // A nop of 0 returns 0 instead of dividing by zero.
            if (nop == 0)
            {
                return 0;
            }

            return b10d / nop;
        }

        /// <summary>
        /// Returns Model Version.
        /// </summary>
        /// <param name="manfversion">Manufacturer version.</param>
        /// <returns>version</returns>
        internal static string GetVersion(string manfversion)
        {
            // Expects a dotted version such as "1.2.3"; parts past the third are ignored.
            string[] versionno = manfversion.Split('.');
            int ver1 = 0;
            int ver2 = 0;
            int ver3 = 0;

            // With fewer than three parts the result is "000.000.000". A part that is not a
            // number, or is outside the Int16 range, throws from Convert.ToInt16.
            if (versionno.Count() > 2)
            {
                ver1 = Convert.ToInt16(versionno[0].Trim(), CultureInfo.InvariantCulture);
                ver2 = Convert.ToInt16(versionno[1].Trim(), CultureInfo.InvariantCulture);
                ver3 = Convert.ToInt16(versionno[2].Trim(), CultureInfo.InvariantCulture);
            }

            // Each part is padded to three digits so the strings sort in order, e.g. "1.2.3"
            // becomes "001.002.003".
            return ver1.ToString("0##", CultureInfo.InvariantCulture) + "." + ver2.ToString("0##", CultureInfo.InvariantCulture) + "." + ver3.ToString("0##", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Checking SIL Value.
        /// </summary>
        /// <param name="value"> SIL Value</param>
        /// <returns>Returns SIL String</returns>
        internal static string GetSIL(string value)
        {
            // Any label other than the three listed, including a different case or spacing,
            // returns an empty string.
            switch (value)
            {
                case "SIL 3":
                    return "3";
                case "SIL 2":
                    return "2";
                case "SIL 1":
                    return "1";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns true if Value in range.
        /// </summary>
        /// <param name="param">Name of Parameter</param>
        /// <param name="data">Value of a Parameter</param>
        /// <param name="silpl">SIL/PL Level</param>
        /// <returns>Is Parameter value in range</returns>
        internal static bool Checkrange(string param, double data, string silpl = "")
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
        /// Returns Library Database Path.
        /// </summary>
        /// <returns>DB Path</returns>
        public static string GetDBPath()
        {
            // The folder sits under the machine-wide application data folder, and the configured
            // subfolder is appended with no separator. If the "LibrayDBFolder" setting is missing,
            // the base path is returned.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\DRAVEVIO\\Functional safety design";
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}", path, ConfigurationManager.AppSettings["LibrayDBFolder"]);
        }

        /// <summary>
        /// Validate Development Values. 
        /// </summary>
        /// <param name="param">Name of param</param>
        /// <param name="value">Value of Param</param>
        /// <param name="dev">Development</param>
        /// <param name="ucname">Usercase Name</param>
        /// <param name="number">System.object number</param>
        /// <param name="std"> Standard Name</param>
        /// <param name="plsil">PL/SIL Value</param>
        /// <returns>Returns is Value Valid or nor.</returns>
        public static bool Validate(string param, string value, Device dev, string ucname, ref object number, string std, string plsil = "")
        {
            string data = value;
            double n;
            // The parse result is taken here with the current culture, before the value is
            // converted again below.
            bool isNumeric = double.TryParse(data, out n);
            StringBuilder is1 = new StringBuilder();
            is1.Append(";");
            is1.Append(" ");
            is1.Append(Localization.Usc);
            is1.Append(" ");
            is1.Append(":");
            is1.Append(" ");

            StringBuilder is2 = new StringBuilder();
            is2.Append(" ");
            is2.Append(Localization.imp);
            is2.Append(" ");

            StringBuilder is3 = new StringBuilder();
            is3.Append(" ");
            is3.Append(Localization.fail);
            is3.Append(" ");

            // Empty or null values are logged as missing, not as invalid.
            if (string.IsNullOrEmpty(data))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(" ");
                sb.Append(Localization.miss);
                SCTcommon.WriteLogdata(Localization.devID + " : " + dev.DeviceName + ", " + dev.Identifier + ", " + dev.Version + is1.ToString() + ucname + is2.ToString() + std + is3.ToString() + param + sb.ToString());
                return false;
            }

            // This conversion runs before the numeric check, so Convertstringtodouble is called
            // even on text that will then be rejected.
            n = SCTcommon.Convertstringtodouble(data);
            if (!isNumeric)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(" ");
                sb.Append(Localization.invalid);
                SCTcommon.WriteLogdata(Localization.devID + " : " + dev.DeviceName + ", " + dev.Identifier + ", " + dev.Version + is1.ToString() + ucname + is2.ToString() + std + is3.ToString() + param + sb.ToString());
                return false;
            }

            // The range check only runs on values that parsed as numbers. PL, SIL and Category are
            // checked against plsil, not against this value.
            if (!Checkrange(param, n, plsil))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(" ");
                sb.Append(Localization.exrange);
                SCTcommon.WriteLogdata(Localization.devID + " : " + dev.DeviceName + ", " + dev.Identifier + ", " + dev.Version + is1.ToString() + ucname + is2.ToString() + std + is3.ToString() + param + sb.ToString());
                return false;
            }

            // The number is only assigned when all checks pass. On failure the caller's value is
            // left unchanged.
            number = n;
            return true;
        }
    }
}
