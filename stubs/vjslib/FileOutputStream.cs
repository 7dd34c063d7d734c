// Stand-in for the J# runtime's vjslib (java.io.FileOutputStream): creates or overwrites a file
// through System.IO.FileStream.
using System.IO;

namespace java.io
{
    public class FileOutputStream : OutputStream
    {
        private readonly FileStream file;

        /// <summary>Creates the named file, or empties an existing one, for writing.</summary>
        public FileOutputStream(string name)
        {
            file = new FileStream(name, FileMode.Create, FileAccess.Write, FileShare.Read);
        }

        internal override Stream Target
        {
            get { return file; }
        }

        public override void close()
        {
            file.Dispose();
        }
    }
}
