// Stand-in for the J# runtime's vjslib (java.util.zip.ZipFile): reads a zip archive file through
// System.IO.Compression.ZipArchive.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace java.util.zip
{
    public class ZipFile
    {
        private readonly FileStream file;

        private readonly ZipArchive archive;

        /// <summary>
        /// Opens the named archive; a file that is no zip archive throws ZipException, a missing
        /// file FileNotFoundException.
        /// </summary>
        public ZipFile(string name)
        {
            file = new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                archive = new ZipArchive(file, ZipArchiveMode.Read, false);
            }
            catch (InvalidDataException e)
            {
                file.Dispose();
                throw new ZipException("error in opening zip file " + name, e);
            }
        }

        /// <summary>The archive's entries in the order of its central directory.</summary>
        public Enumeration entries()
        {
            return new EntryEnumeration(archive.Entries);
        }

        /// <summary>
        /// A stream of the entry's uncompressed content, or null when the archive has no entry of
        /// that name.
        /// </summary>
        public java.io.InputStream getInputStream(ZipEntry entry)
        {
            ZipArchiveEntry archiveEntry = entry.ArchiveEntry;
            if (archiveEntry == null || archiveEntry.Archive != archive)
            {
                archiveEntry = archive.GetEntry(entry.getName());
            }

            if (archiveEntry == null)
            {
                return null;
            }

            try
            {
                return new EntryInputStream(archiveEntry.Open());
            }
            catch (InvalidDataException e)
            {
                throw new ZipException("invalid entry " + entry.getName(), e);
            }
        }

        public void close()
        {
            archive.Dispose();
            file.Dispose();
        }

        private sealed class EntryEnumeration : Enumeration
        {
            private readonly IReadOnlyList<ZipArchiveEntry> items;

            private int next;

            internal EntryEnumeration(IReadOnlyList<ZipArchiveEntry> items)
            {
                this.items = items;
            }

            public bool hasMoreElements()
            {
                return next < items.Count;
            }

            public object nextElement()
            {
                if (next >= items.Count)
                {
                    throw new System.InvalidOperationException("No more entries.");
                }

                return new ZipEntry(items[next++]);
            }
        }

        private sealed class EntryInputStream : java.io.InputStream
        {
            internal EntryInputStream(Stream content)
                : base(content)
            {
            }
        }
    }
}
