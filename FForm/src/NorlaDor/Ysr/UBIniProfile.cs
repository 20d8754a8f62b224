/*
 * Parses an INI file once, in the constructor, into section and key maps that ignore case.
 * GetValue and GetValueRect then read only those maps and never the file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace NorlaDor.Ysr
{
    /// <summary>Reads a Windows .ini file ([section] key=value), such as the EMR's doc.ini.</summary>
    public class UBIniProfile
    {
        readonly Dictionary<string, Dictionary<string, string>> sections =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public UBIniProfile(string fileName)
        {
            Encoding enc;
            // Code page 949 is tried first, and UTF-8 is used when the runtime lacks that
            // encoding.
            try { enc = Encoding.GetEncoding(949); } catch { enc = Encoding.UTF8; }
            // Stays null until the first section header, so any key lines before a header are
            // dropped.
            Dictionary<string, string> current = null;
            foreach (string raw in File.ReadAllLines(fileName, enc))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == ';') continue;
                if (line[0] == '[' && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    // A repeated section header adds to the existing map, and a repeated key keeps
                    // its last value.
                    if (!sections.TryGetValue(name, out current))
                        sections[name] = current = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    continue;
                }
                int eq = line.IndexOf('=');
                // eq > 0 skips lines without '=' and lines that start with '=' (an empty key); the
                // value may itself contain '='.
                if (current != null && eq > 0)
                    current[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        /// <summary>The value, or "" when the section or key is missing.</summary>
        public string GetValue(string section, string key)
        {
            Dictionary<string, string> s;
            string v;
            if (sections.TryGetValue(section, out s) && s.TryGetValue(key, out v)) return v;
            return "";
        }

        /// <summary>A rectangle written as "left,top,width,height"; empty when missing or malformed.</summary>
        public Rectangle GetValueRect(string section, string key)
        {
            string[] p = GetValue(section, key).Split(',');
            int[] n = new int[4];
            // Example: "10, 20,300,40" gives Rectangle(10, 20, 300, 40); a missing key splits into
            // one piece and gives Empty.
            if (p.Length != 4) return Rectangle.Empty;
            for (int i = 0; i < 4; i++)
                if (!int.TryParse(p[i].Trim(), out n[i])) return Rectangle.Empty;
            return new Rectangle(n[0], n[1], n[2], n[3]);
        }
    }
}
