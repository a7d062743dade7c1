/*
 * Keeps the instrument's settings file as plain lines and reloads it whole on every call.
 * FindSection gives a section's span, from its header to the next header or the end of the file,
 * and both public methods work only inside that span. Writes save every line back at once. Keys
 * match by their "key=" prefix, and the first match in the section wins. A missing file reads as
 * no lines.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Utility
{
    /// <summary>
    /// Plain INI text at ApplicationSettings.iniPathInstrument: [section] lines, each followed by
    /// its key=value lines.
    /// </summary>
    public static class IniFiles
    {
        public static string ReadInstrumentIni(string section, string key)
        {
            List<string> lines = ReadLines();
            int start, end;
            if (!FindSection(lines, section, out start, out end)) return null;
            // With lines [a], k=1, [b], start is 0 and end is 2, so only k=1 is searched.
            string line = lines.Skip(start + 1).Take(end - start - 1).FirstOrDefault(l => l.StartsWith(key + "="));
            return line == null ? null : line.Substring(key.Length + 1);
        }

        /// <summary>
        /// A null key removes the whole section.
        /// </summary>
        public static void WriteInstrumentIni(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            int start, end;
            if (!FindSection(lines, section, out start, out end))
            {
                // Removing a section that is not there writes nothing; otherwise a bare header is
                // appended, and its span is that header alone.
                if (key == null) return;
                lines.Add("[" + section + "]");
                start = lines.Count - 1;
                end = lines.Count;
            }
            if (key == null)
            {
                lines.RemoveRange(start, end - start);
            }
            else
            {
                int at = lines.FindIndex(start + 1, end - start - 1, l => l.StartsWith(key + "="));
                // A new key goes at end, just before the next header, so it stays inside its
                // section.
                if (at < 0) lines.Insert(end, key + "=" + value);
                else lines[at] = key + "=" + value;
            }
            File.WriteAllLines(ApplicationSettings.iniPathInstrument, lines);
        }

        static List<string> ReadLines()
        {
            string path = ApplicationSettings.iniPathInstrument;
            return File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
        }

        static bool FindSection(List<string> lines, string section, out int start, out int end)
        {
            start = lines.IndexOf("[" + section + "]");
            end = start < 0 ? -1 : lines.FindIndex(start + 1, l => l.StartsWith("["));
            // A missing section or a last section both give the end of the file.
            if (end < 0) end = lines.Count;
            return start >= 0;
        }
    }
}
