// Stand-in for the J# runtime's vjslib (java.io.InputStream): the base of the streams that are
// read byte-wise into J# byte arrays (sbyte[]). As in Java, read returns -1 at the end of the
// stream and never 0 for a buffer that has room.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace java.io
{
    public abstract class InputStream
    {
        private readonly Stream inner;

        private protected InputStream(Stream inner)
        {
            this.inner = inner;
        }

        /// <summary>
        /// Reads up to the length of b into b; the number of bytes read, or -1 at the end.
        /// </summary>
        public int read(sbyte[] b)
        {
            return read(b, 0, b.Length);
        }

        /// <summary>
        /// Reads up to len bytes into b from off; the number of bytes read, 0 only when len is 0,
        /// or -1 at the end of the stream.
        /// </summary>
        public int read(sbyte[] b, int off, int len)
        {
            if (len == 0)
            {
                return 0;
            }

            int count = inner.Read(MemoryMarshal.AsBytes(new Span<sbyte>(b, off, len)));
            return count == 0 ? -1 : count;
        }

        /// <summary>Closes the stream; closing it again does nothing.</summary>
        public virtual void close()
        {
            inner.Dispose();
        }
    }
}
