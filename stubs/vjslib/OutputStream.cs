// Stand-in for the J# runtime's vjslib (java.io.OutputStream): the base of the streams that are
// written from J# byte arrays (sbyte[]).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace java.io
{
    public abstract class OutputStream
    {
        /// <summary>The stream that write hands on to at this moment.</summary>
        internal abstract Stream Target { get; }

        /// <summary>Writes len bytes of b from off.</summary>
        public void write(sbyte[] b, int off, int len)
        {
            Stream target = Target;
            if (target == null)
            {
                throw new IOException("No stream is open for writing.");
            }

            target.Write(MemoryMarshal.AsBytes(new ReadOnlySpan<sbyte>(b, off, len)));
        }

        /// <summary>Closes the stream; closing it again does nothing.</summary>
        public abstract void close();
    }
}
