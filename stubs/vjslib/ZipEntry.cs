// Stand-in for the J# runtime's vjslib (java.util.zip.ZipEntry): one entry of a zip archive,
// named exactly as given (the name is written to the archive unchanged, separators included).
using System;
using System.IO.Compression;

namespace java.util.zip
{
    public class ZipEntry
    {
        private readonly string name;

        public ZipEntry(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            this.name = name;
        }

        internal ZipEntry(ZipArchiveEntry archiveEntry)
            : this(archiveEntry.FullName)
        {
            ArchiveEntry = archiveEntry;
        }

        /// <summary>The entry in a ZipFile's archive this entry was read from; null for a new entry.</summary>
        internal ZipArchiveEntry ArchiveEntry { get; }

        public string getName()
        {
            return name;
        }

        /// <summary>As in Java: an entry whose name ends with '/' is a directory.</summary>
        public bool isDirectory()
        {
            return name.EndsWith("/", StringComparison.Ordinal);
        }
    }
}
