using System;
using System.IO;
using System.Linq;
using System.Text;

namespace DeskInfo.App.DAO
{
    public class IniFile
    {
        private readonly string[] _iniData;

        public IniFile(string fileName)
        {
            _iniData = File.ReadAllLines(fileName, Encoding.Default);
        }


        public string GetString(string key)
        {
            // Matches by prefix, not by the whole key, so the first line that starts with the key
            // wins, including a longer key that shares it. A missing key returns an empty string.
            // A line with no "=" returns the whole trimmed line, because IndexOf gives -1 and the
            // +1 makes it 0.
            var lineData = _iniData.FirstOrDefault((l) => l.StartsWith(key));

            if(lineData == null)
                return string.Empty;

            int equalTokenIndex = lineData.IndexOf("=", StringComparison.Ordinal) + 1;
            return lineData.Substring(equalTokenIndex).Trim();

        }
    }
}
