// Stand-in for the J# runtime's vjslib (java.util.zip.ZipException): a file that is no readable
// zip archive, or a second entry of the same name.
using System;
using System.IO;

namespace java.util.zip
{
    public class ZipException : IOException
    {
        public ZipException(string message)
            : base(message)
        {
        }

        public ZipException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
