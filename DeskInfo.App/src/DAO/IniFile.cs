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
            // The first line that starts with the key followed by "=" wins, so a longer key that
            // shares the key as its prefix is not taken. A missing key returns an empty string.
            var lineData = _iniData.FirstOrDefault((l) => l.StartsWith(key + "="));

            if(lineData == null)
                return string.Empty;

            int equalTokenIndex = lineData.IndexOf("=", StringComparison.Ordinal) + 1;
            return lineData.Substring(equalTokenIndex).Trim();

        }
    }
}
