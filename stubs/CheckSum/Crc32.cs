// Stand-in for the CheckSum.exe program (not available): the CRC-32 it records (the common
// reflected polynomial 0xEDB88320, as zip uses), written as "0x" and eight upper-case hex digits.
namespace CheckSum
{
    internal static class Crc32
    {
        private static readonly uint[] Table = MakeTable();

        internal static uint Compute(byte[] data)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data)
            {
                crc = Table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }

            return crc ^ 0xFFFFFFFFu;
        }

        /// <summary>The ten-character form, for example 0x1A2B3C4D.</summary>
        internal static string Format(uint crc)
        {
            return "0x" + crc.ToString("X8", System.Globalization.CultureInfo.InvariantCulture);
        }

        private static uint[] MakeTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }

                table[n] = c;
            }

            return table;
        }
    }
}
