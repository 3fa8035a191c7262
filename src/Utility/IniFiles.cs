#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

#endregion

namespace Utility
{
    /// <summary>
    /// Reads and writes the instrument's ini file, with the meaning of Windows' profile API.
    /// </summary>
    public static class IniFiles
    {
        #region Methods

        /// <summary>
        /// Reads a key of the instrument's ini file.
        /// </summary>
        /// <param name="section">The section that holds the key.</param>
        /// <param name="key">The key's name.</param>
        /// <returns>The key's value, or null where the file, section or key is missing.</returns>
        public static string ReadInstrumentIni(string section, string key)
        {
            if (!File.Exists(ApplicationSettings.iniPathInstrument))
            {
                return null;
            }

            var lines = File.ReadAllLines(ApplicationSettings.iniPathInstrument).ToList();
            FindSection(lines, section, out var start, out var end);
            var line = FindKey(lines, key, start, end);

            return line < 0 ? null : lines[line].Substring(lines[line].IndexOf('=') + 1);
        }

        /// <summary>
        /// Sets a key of the instrument's ini file, creating the folder, file and section as needed.
        /// </summary>
        /// <param name="section">The section that holds the key.</param>
        /// <param name="key">The key's name; null removes the whole section.</param>
        /// <param name="value">The key's value.</param>
        public static void WriteInstrumentIni(string section, string key, string value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ApplicationSettings.iniPathInstrument));
            var lines = File.Exists(ApplicationSettings.iniPathInstrument)
                            ? File.ReadAllLines(ApplicationSettings.iniPathInstrument).ToList()
                            : new List<string>();
            FindSection(lines, section, out var start, out var end);

            if (key == null)
            {
                if (start >= 0)
                {
                    lines.RemoveRange(start, end - start);
                }
            }
            else
            {
                if (start < 0)
                {
                    lines.Add("[" + section + "]");
                    start = lines.Count - 1;
                    end = lines.Count;
                }

                var line = FindKey(lines, key, start, end);
                if (line < 0)
                {
                    lines.Insert(end, key + "=" + value);
                }
                else
                {
                    lines[line] = key + "=" + value;
                }
            }

            File.WriteAllLines(ApplicationSettings.iniPathInstrument, lines);
        }

        /// <summary>
        /// Finds a section: the line of its header, and the line after its last key. Where the
        /// section is missing, start is -1 and end has no meaning.
        /// </summary>
        private static void FindSection(List<string> lines, string section, out int start, out int end)
        {
            start = lines.FindIndex(l => l.Trim().Equals("[" + section + "]", StringComparison.OrdinalIgnoreCase));
            var next = lines.FindIndex(start + 1, l => l.TrimStart().StartsWith("["));
            end = next < 0 ? lines.Count : next;
        }

        /// <summary>
        /// Finds the line of a key between a section's header and its end, or -1.
        /// </summary>
        private static int FindKey(List<string> lines, string key, int start, int end)
        {
            return start < 0 ? -1 : lines.FindIndex(start + 1, end - start - 1, l => l.Split('=')[0].Trim().Equals(key, StringComparison.OrdinalIgnoreCase));
        }

        #endregion
    }
}
