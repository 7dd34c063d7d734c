// Stand-in for the CheckSum.exe program (not available) that CheckSumWrapper starts as
//   CheckSum.exe ACTION "file"
// with ACTION CHECKM2XY (check), SETX2KY (set) or RESETXK8P (reset). It writes its answer to
// standard output, each line ended by CRLF on every system, the last line "OK" on success (the
// wrapper reads "OK" four characters from the end), "FAILED" else. SET writes "CRC32: " and the
// ten-character CRC on the line before (the wrapper takes the ten characters two after the last
// ':'). Exit code 0 on success, 1 on failure, 2 for a wrong call.
using System;
using System.IO;

namespace CheckSum
{
    internal static class Program
    {
        private const string CheckAction = "CHECKM2XY";

        private const string SetAction = "SETX2KY";

        private const string ResetAction = "RESETXK8P";

        private static int Main(string[] args)
        {
            if (args.Length < 2 || (args[0] != CheckAction && args[0] != SetAction && args[0] != ResetAction))
            {
                return Answer(2, "Usage: CheckSum " + CheckAction + "|" + SetAction + "|" + ResetAction + " \"file\"");
            }

            string path = FileArgument(args);
            if (!File.Exists(path))
            {
                return Answer(1, "File not found: " + path);
            }

            try
            {
                RecordedFile file = RecordedFile.Open(path);
                switch (args[0])
                {
                    case SetAction:
                        return Answer(0, "CRC32: " + file.Set());
                    case CheckAction:
                        if (file.Recorded == null)
                        {
                            return Answer(1, "No CRC is recorded.");
                        }

                        return file.Check() ? Answer(0, "CRC32: " + file.Recorded) : Answer(1, "The CRC does not match the content.");
                    default:
                        file.Reset();
                        return Answer(0, null);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return Answer(1, e.Message);
            }
        }

        /// <summary>
        /// The file named after the action. The wrapper quotes the name and callers quote it
        /// again, so the name arrives as ""name"": a name with spaces is then split into several
        /// arguments, and they are joined again. On Windows, where that join loses runs of
        /// spaces, the name is also read from the raw command line.
        /// </summary>
        private static string FileArgument(string[] args)
        {
            string joined = string.Join(" ", args, 1, args.Length - 1).Replace("\"", string.Empty);
            if (File.Exists(joined) || !OperatingSystem.IsWindows())
            {
                return joined;
            }

            string raw = RawFileArgument(Environment.CommandLine);
            return raw != null && File.Exists(raw) ? raw : joined;
        }

        /// <summary>The command line past the program and the action, without quotes.</summary>
        private static string RawFileArgument(string line)
        {
            int i = 0;
            if (line.StartsWith("\"", StringComparison.Ordinal))
            {
                i = line.IndexOf('"', 1) + 1;
                if (i == 0)
                {
                    return null;
                }
            }

            for (int token = 0; token < 2; token++)
            {
                while (i < line.Length && !char.IsWhiteSpace(line[i]))
                {
                    i++;
                }

                while (i < line.Length && char.IsWhiteSpace(line[i]))
                {
                    i++;
                }
            }

            return line.Substring(i).Replace("\"", string.Empty).Trim();
        }

        /// <summary>Writes the message line, if any, then OK or FAILED, and returns the exit code.</summary>
        private static int Answer(int exitCode, string message)
        {
            if (message != null)
            {
                Console.Out.Write(message + "\r\n");
            }

            Console.Out.Write(exitCode == 0 ? "OK\r\n" : "FAILED\r\n");
            Console.Out.Flush();
            return exitCode;
        }
    }
}
