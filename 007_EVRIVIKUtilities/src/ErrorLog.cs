using System;
using System.IO;

namespace EVRIVIK.Utilities
{
    /// <summary>
    /// Class Error Log is the utility class contains all methods relevant to Error log
    /// </summary>
    public static class ErrorLog
    {
        /// <summary>
        /// Path of the log file
        /// </summary>
        private static string filePath = SCTcommon.GetApplicationPath() + "\\FSDTlog.txt";

        /// <summary>
        /// To Write On Log
        /// </summary>
        /// <param name="source">Source calling this log</param>
        /// <param name="msg">Message to be printed</param>
        public static void WriteLog(string source, string msg)
        {
            StreamWriter sw;
            try
            {
                // Creates an empty file first so the appending writer below always targets an existing
                // path.
                if (!File.Exists(filePath))
                {
                    FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
                // Append mode keeps earlier entries; each call opens and closes the file, so no
                // handle stays open between entries.
                sw = new StreamWriter(filePath, true);
                DateTime dt = DateTime.Now;
                // Local time in the current culture's format, so entries written on differently
                // configured machines may not sort or parse alike.
                sw.WriteLine("Date and Time :" + dt.ToString() + " Method :" + source + "   Message:" + msg);
                sw.Close();
            }
            catch (NullReferenceException)
            {
            }
            catch (ArgumentNullException)
            {
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
        
    }
}
