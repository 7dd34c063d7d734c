/*
 * Runs the external CheckSum.exe with an action keyword and a file name, and reads everything it
 * writes to standard output. VerifyCRC and SetCRC check for "OK" two characters before the end of
 * that text, and SetCRC also cuts out a value after the last colon. ResetCRC returns the raw text.
 * If the tool cannot be started the result is null, which the parsing methods turn into their
 * error values.
 */
using System.Diagnostics;
using System.IO;

namespace EVRIVIK.Project.Common
{
    /// <summary>
    /// Runs CheckSum.exe with an action keyword and the file name (quoted by the caller), then reads the result
    /// from its standard output.
    /// </summary>
    public class CheckSumWrapper
    {
        /// <summary>
        /// Returns 0 when the last four characters of the output begin with "OK", as in output
        /// ending "OK\r\n"; any other output, or no output, gives -1.
        /// </summary>
        public static int VerifyCRC(string filename)
        {
            string retMsg = executeCheckSumApp("CHECKM2XY", filename);
            if (string.IsNullOrEmpty(retMsg))
            {
                return -1;
            }
            if (retMsg.Length < 4)
            {
                return -1;
            }
            if (retMsg.Substring(retMsg.Length - 4, 2).Equals("OK"))
            {
                return 0;
            }
            return -1;
        }
        /// <summary>
        /// Returns "-1" when the output is missing or shorter than four characters, lacks the OK
        /// marker, or has too little text after its last colon.
        /// </summary>
        public static string SetCRC(string filename)
        {
            string retMsg = executeCheckSumApp("SETX2KY", filename);
            if (string.IsNullOrEmpty(retMsg))
            {
                return "-1";
            }
            if (retMsg.Length < 4)
            {
                return "-1";
            }
            if (retMsg.Substring(retMsg.Length - 4, 2).Equals("OK"))
            {
                //must contain CRCvalue with length 10 at index of : +2
                int startindex = retMsg.LastIndexOf(':');
                // Needs ten characters starting two places past the last colon. With the colon at
                // index 20, the output must be at least 32 long, and characters 22 to 31 are
                // returned.
                if( startindex != -1 && retMsg.Length >= startindex + 12)
                {                    
                    return  retMsg.Substring(startindex + 2, 10);            
                }
                return "-1";
            }
            return "-1";
        }
        /// <summary>
        /// Returns the raw output, or null if the tool could not be started.
        /// </summary>
        public static string ResetCRC(string filename)
        {
            return executeCheckSumApp("RESETXK8P", filename);
        }

        /// <summary>
        /// Standard output is read to its end before WaitForExit, so the tool cannot stall on a
        /// full output pipe while this side waits for it to exit. Any exception gives null.
        /// </summary>
        private static string executeCheckSumApp(string action, string fileName)
        {
            string strRetMsg = null;
            ProcessStartInfo proc = new ProcessStartInfo();
            proc.CreateNoWindow = true;
            proc.UseShellExecute = false;
            proc.FileName = "CheckSum.exe";
            proc.WindowStyle = ProcessWindowStyle.Hidden;
            // Callers pass the file name already quoted, so names with spaces stay one argument.
            proc.Arguments = action + " " + fileName;
            proc.RedirectStandardOutput = true;
            try
            {
                using (Process process = Process.Start(proc))
                {
                    using (StreamReader sout = process.StandardOutput)
                    {
                        strRetMsg = sout.ReadToEnd();
                    }
                    process.WaitForExit();
                }
                return strRetMsg;
            }
            catch
            {
                return null;
            }
        }
    }
}
