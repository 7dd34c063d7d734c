// Stand-in for the J# runtime's vjslib (java.io.FileInputStream): reads a file through
// System.IO.FileStream.
using System.IO;

namespace java.io
{
    public class FileInputStream : InputStream
    {
        /// <summary>Opens the named file for reading; a missing file throws FileNotFoundException.</summary>
        public FileInputStream(string name)
            : base(new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
        }
    }
}
