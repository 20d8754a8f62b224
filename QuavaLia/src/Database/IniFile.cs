using System;
using System.IO;
using System.Linq;
using System.Text;

namespace QuavaLia.Database
{
    /// <summary>
    /// Reads "key=value" lines of the EMR's DBServer.ini; a missing key gives an empty string.
    /// </summary>
    internal class IniFile
    {
        private readonly string[] _iniData;

        public IniFile(string fileName)
        {
            _iniData = File.ReadAllLines(fileName, Encoding.Default);
        }

        public string GetString(string key)
        {
            var lineData = _iniData.FirstOrDefault(l => l.StartsWith(key + "=", StringComparison.OrdinalIgnoreCase));
            return lineData == null ? string.Empty : lineData.Substring(key.Length + 1).Trim();
        }
    }
}
