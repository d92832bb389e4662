/*
 * IniWriteValue rewrites the whole file on every call. It finds the section header, ignoring case
 * and surrounding spaces, then replaces the first matching key line in that section or inserts a
 * new one. When the section is missing, the section and the key are appended at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TallaTec
{
    /// <summary>
    /// Writes keys into an INI file with [section] headers; the file and the section are created
    /// when missing.
    /// </summary>
    class IniFile
    {
        public string path;

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            int section = lines.FindIndex(l => l.Trim().Equals("[" + Section + "]", StringComparison.OrdinalIgnoreCase));
            if (section < 0)
            {
                lines.Add("[" + Section + "]");
                lines.Add(Key + "=" + Value);
            }
            else
            {
                int insertAt = section + 1;
                for (int i = section + 1; i < lines.Count && !lines[i].TrimStart().StartsWith("["); i++)
                {
                    int equals = lines[i].IndexOf('=');
                    // Matching ignores case and the spaces around the key, but the line is
                    // rewritten exactly as the caller's Key=Value, dropping its old spacing.
                    if (equals > 0 && lines[i].Substring(0, equals).Trim().Equals(Key, StringComparison.OrdinalIgnoreCase))
                    {
                        lines[i] = Key + "=" + Value;
                        File.WriteAllLines(path, lines);
                        return;
                    }
                    // New keys go after the section's last non-blank line. For [A], a=1, a blank
                    // line, [B], insertAt ends at 2, so the key lands before the blank line.
                    if (lines[i].Trim().Length > 0) insertAt = i + 1;
                }
                lines.Insert(insertAt, Key + "=" + Value);
            }
            File.WriteAllLines(path, lines);
        }
    }
}
