// Stand-in for the CheckSum.exe program (not available): where the CRC of a file is recorded.
// The program's files are XML whose root element carries Crc32="0x00000000" (the project file and
// the VDMA 66413 library and language files): the CRC goes into that attribute, in place, and is
// computed over the file with the attribute holding 0x00000000. So the file stays the same XML of
// the same size, and readers see the real CRC in Crc32 (the import takes it as the library's CRC
// and matches the language files' Crc32_Origin with it). A file without that attribute gets the
// CRC as a comment appended at its end (CRLF, then <!--CRC32:0x1A2B3C4D-->), which the CRC leaves
// out.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace CheckSum
{
    internal sealed class RecordedFile
    {
        /// <summary>The Crc32 attribute's value while no CRC is recorded.</summary>
        internal const string Placeholder = "0x00000000";

        private const string AttributeName = "Crc32";

        /// <summary>Characters of the appended comment: CRLF, then &lt;!--CRC32:0x1A2B3C4D--&gt;.</summary>
        private const int TrailerLength = 25;

        private static readonly Regex CrcForm = new Regex("^0x[0-9A-Fa-f]{8}$", RegexOptions.CultureInvariant);

        private static readonly Regex TrailerForm = new Regex("^\r\n<!--CRC32:(0x[0-9A-F]{8})-->$", RegexOptions.CultureInvariant);

        private readonly string path;

        private readonly byte[] bytes;

        /// <summary>
        /// Encoding of the text after the byte order mark: UTF-16 as found, else Latin-1, one
        /// character per byte, which shows the markup of UTF-8 and the other byte encodings
        /// exactly and keeps every byte.
        /// </summary>
        private readonly Encoding encoding;

        /// <summary>Bytes of one character of that encoding: 1 or 2.</summary>
        private readonly int unit;

        /// <summary>Where the record lies, in bytes; -1 when the file has none.</summary>
        private readonly int recordStart = -1;

        private readonly int recordLength;

        /// <summary>True when the record is the root's Crc32 attribute, false for the appended comment.</summary>
        private readonly bool inAttribute;

        private RecordedFile(string path)
        {
            this.path = path;
            bytes = File.ReadAllBytes(path);
            int preamble = 0;
            if (Starts(0xEF, 0xBB, 0xBF))
            {
                preamble = 3;
                encoding = Encoding.Latin1;
            }
            else if (Starts(0xFF, 0xFE) || Starts((byte)'<', 0))
            {
                preamble = Starts(0xFF, 0xFE) ? 2 : 0;
                encoding = new UnicodeEncoding(false, false);
            }
            else if (Starts(0xFE, 0xFF) || Starts(0, (byte)'<'))
            {
                preamble = Starts(0xFE, 0xFF) ? 2 : 0;
                encoding = new UnicodeEncoding(true, false);
            }
            else
            {
                encoding = Encoding.Latin1;
            }

            unit = encoding is UnicodeEncoding ? 2 : 1;
            int characters = (bytes.Length - preamble) / unit;
            string text = encoding.GetString(bytes, preamble, characters * unit);
            if (FindRootAttribute(text, AttributeName, out int valueStart, out int valueLength))
            {
                inAttribute = true;
                recordStart = preamble + valueStart * unit;
                recordLength = valueLength * unit;
            }
            else if (characters >= TrailerLength && preamble + characters * unit == bytes.Length
                && TrailerForm.IsMatch(text.Substring(characters - TrailerLength)))
            {
                recordStart = bytes.Length - TrailerLength * unit;
                recordLength = TrailerLength * unit;
            }
        }

        internal static RecordedFile Open(string path)
        {
            return new RecordedFile(path);
        }

        /// <summary>The recorded CRC, or null when there is none.</summary>
        internal string Recorded
        {
            get
            {
                if (recordStart < 0)
                {
                    return null;
                }

                string value = encoding.GetString(bytes, recordStart, recordLength);
                if (!inAttribute)
                {
                    return TrailerForm.Match(value).Groups[1].Value;
                }

                return CrcForm.IsMatch(value) && !value.Equals(Placeholder, StringComparison.OrdinalIgnoreCase) ? value : null;
            }
        }

        /// <summary>The CRC of the content, the record left out (the attribute taken as 0x00000000).</summary>
        internal uint Compute()
        {
            return Crc32.Compute(WithRecord(inAttribute ? Placeholder : null));
        }

        /// <summary>Records the content's CRC in the file and returns it.</summary>
        internal string Set()
        {
            string crc = Crc32.Format(Compute());
            Write(WithRecord(inAttribute ? crc : "\r\n<!--CRC32:" + crc + "-->"));
            return crc;
        }

        /// <summary>True when the recorded CRC is the content's.</summary>
        internal bool Check()
        {
            string recorded = Recorded;
            return recorded != null && recorded.Equals(Crc32.Format(Compute()), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Removes the record: the attribute back to 0x00000000, the comment cut off.</summary>
        internal void Reset()
        {
            if (recordStart >= 0)
            {
                Write(WithRecord(inAttribute ? Placeholder : null));
            }
        }

        /// <summary>
        /// The file's bytes with the record replaced by the text given (null: taken out); without
        /// a record, the text is appended.
        /// </summary>
        private byte[] WithRecord(string record)
        {
            int start = recordStart >= 0 ? recordStart : bytes.Length;
            int length = recordStart >= 0 ? recordLength : 0;
            byte[] inserted = record == null ? Array.Empty<byte>() : encoding.GetBytes(record);
            var result = new byte[bytes.Length - length + inserted.Length];
            Buffer.BlockCopy(bytes, 0, result, 0, start);
            Buffer.BlockCopy(inserted, 0, result, start, inserted.Length);
            Buffer.BlockCopy(bytes, start + length, result, start + inserted.Length, bytes.Length - start - length);
            return result;
        }

        /// <summary>Writes over the file in place (a hidden file can be written so too).</summary>
        private void Write(byte[] content)
        {
            using (var file = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.None))
            {
                file.Write(content, 0, content.Length);
                file.SetLength(content.Length);
            }
        }

        private bool Starts(params byte[] prefix)
        {
            if (bytes.Length < prefix.Length)
            {
                return false;
            }

            for (int i = 0; i < prefix.Length; i++)
            {
                if (bytes[i] != prefix[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Finds the value of the named attribute in the start tag of the root element, past the
        /// XML declaration, comments, processing instructions and the document type.
        /// </summary>
        private static bool FindRootAttribute(string text, string name, out int valueStart, out int valueLength)
        {
            valueStart = valueLength = 0;
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (c == '\uFEFF' || IsSpace(c))
                {
                    i++;
                }
                else if (c != '<')
                {
                    return false;
                }
                else if (string.CompareOrdinal(text, i, "<?", 0, 2) == 0)
                {
                    i = After(text, "?>", i + 2);
                }
                else if (string.CompareOrdinal(text, i, "<!--", 0, 4) == 0)
                {
                    i = After(text, "-->", i + 4);
                }
                else if (string.CompareOrdinal(text, i, "<!", 0, 2) == 0)
                {
                    i = AfterDocumentType(text, i + 2);
                }
                else
                {
                    return FindAttribute(text, i + 1, name, out valueStart, out valueLength);
                }

                if (i < 0)
                {
                    return false;
                }
            }

            return false;
        }

        private static bool FindAttribute(string text, int i, string name, out int valueStart, out int valueLength)
        {
            valueStart = valueLength = 0;
            i = EndOfName(text, i);
            while (true)
            {
                while (i < text.Length && IsSpace(text[i]))
                {
                    i++;
                }

                int nameStart = i;
                i = EndOfName(text, i);
                if (i == nameStart)
                {
                    // The end of the start tag, or markup that is no attribute.
                    return false;
                }

                string attribute = text.Substring(nameStart, i - nameStart);
                while (i < text.Length && IsSpace(text[i]))
                {
                    i++;
                }

                if (i >= text.Length || text[i] != '=')
                {
                    return false;
                }

                i++;
                while (i < text.Length && IsSpace(text[i]))
                {
                    i++;
                }

                if (i >= text.Length || (text[i] != '"' && text[i] != '\''))
                {
                    return false;
                }

                int end = text.IndexOf(text[i], i + 1);
                if (end < 0)
                {
                    return false;
                }

                if (attribute == name)
                {
                    valueStart = i + 1;
                    valueLength = end - i - 1;
                    return true;
                }

                i = end + 1;
            }
        }

        private static int EndOfName(string text, int i)
        {
            while (i < text.Length && !IsSpace(text[i]) && text[i] != '=' && text[i] != '>' && text[i] != '/'
                && text[i] != '"' && text[i] != '\'' && text[i] != '<')
            {
                i++;
            }

            return i;
        }

        /// <summary>The index after the document type declaration, its internal subset included.</summary>
        private static int AfterDocumentType(string text, int i)
        {
            int depth = 0;
            char quote = '\0';
            for (; i < text.Length; i++)
            {
                char c = text[i];
                if (quote != '\0')
                {
                    if (c == quote)
                    {
                        quote = '\0';
                    }
                }
                else if (c == '"' || c == '\'')
                {
                    quote = c;
                }
                else if (c == '[')
                {
                    depth++;
                }
                else if (c == ']')
                {
                    depth--;
                }
                else if (c == '>' && depth <= 0)
                {
                    return i + 1;
                }
            }

            return -1;
        }

        private static int After(string text, string end, int i)
        {
            int found = text.IndexOf(end, i, StringComparison.Ordinal);
            return found < 0 ? -1 : found + end.Length;
        }

        private static bool IsSpace(char c)
        {
            return c == ' ' || c == '\t' || c == '\r' || c == '\n';
        }
    }
}
