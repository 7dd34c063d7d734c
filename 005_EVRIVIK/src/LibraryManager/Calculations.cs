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
            // An RDF of 0 means no failure is dangerous, so the SFF is 100 percent.
            if (RDF == 0)
            {
                return 100;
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
            return SCTcommon.Checkrange(param, data, silpl);
        }
        /// <summary>
        /// Returns Library Database Path.
        /// </summary>
        /// <returns>DB Path</returns>
        public static string GetDBPath()
        {
            return SCTcommon.GetLibraryFolder();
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
        public static bool Validate(string param, string value, Device dev, string ucname, ref object number, string std = "", string plsil = "")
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
