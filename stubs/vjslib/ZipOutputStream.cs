// Stand-in for the J# runtime's vjslib (java.util.zip.ZipOutputStream): writes a zip archive
// through System.IO.Compression.ZipArchive. Each entry keeps the name it was given.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace java.util.zip
{
    public class ZipOutputStream : java.io.OutputStream
    {
        private readonly java.io.OutputStream output;

        private readonly ZipArchive archive;

        private readonly HashSet<string> names = new HashSet<string>(System.StringComparer.Ordinal);

        private CompressionLevel level = CompressionLevel.Optimal;

        private Stream entry;

        private bool closed;

        /// <summary>Writes the archive to output; close closes output too.</summary>
        public ZipOutputStream(java.io.OutputStream output)
        {
            this.output = output;
            archive = new ZipArchive(output.Target, ZipArchiveMode.Create, true);
        }

        internal override Stream Target
        {
            get { return entry; }
        }

        /// <summary>
        /// The deflate level of the entries that follow: 0 stores them, 1 to 3 compress fast, 9
        /// compresses most; any other value compresses as the default does.
        /// </summary>
        public void setLevel(int level)
        {
            if (level == 0)
            {
                this.level = CompressionLevel.NoCompression;
            }
            else if (level >= 1 && level <= 3)
            {
                this.level = CompressionLevel.Fastest;
            }
            else if (level == 9)
            {
                this.level = CompressionLevel.SmallestSize;
            }
            else
            {
                this.level = CompressionLevel.Optimal;
            }
        }

        /// <summary>
        /// Ends the open entry, if any, and starts a new one that the following writes fill. A
        /// name already in the archive throws ZipException.
        /// </summary>
        public void putNextEntry(ZipEntry e)
        {
            closeEntry();
            if (!names.Add(e.getName()))
            {
                throw new ZipException("duplicate entry: " + e.getName());
            }

            entry = archive.CreateEntry(e.getName(), level).Open();
        }

        /// <summary>Ends the open entry; without one it does nothing.</summary>
        public void closeEntry()
        {
            if (entry != null)
            {
                entry.Dispose();
                entry = null;
            }
        }

        /// <summary>Ends the open entry, writes the archive's directory and closes the output.</summary>
        public override void close()
        {
            if (closed)
            {
                return;
            }

            closed = true;
            closeEntry();
            archive.Dispose();
            output.close();
        }
    }
}
