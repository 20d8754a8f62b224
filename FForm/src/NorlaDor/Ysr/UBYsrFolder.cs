using System;
using System.IO;

namespace NorlaDor.Ysr
{
    /// <summary>The YSR2000 folder the EMR is installed in (exe\, temp\ and the settings files).</summary>
    public class UBYsrFolder
    {
        static readonly string[] Drives = { "C", "D", "E", "F" };

        /// <summary>
        /// The first X:\YSR2000 found on the usual drives; where there is none (Linux), the current
        /// directory, which the start script makes the YSR2000 folder.
        /// </summary>
        public static string GetFolder()
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix)
            {
                foreach (string d in Drives)
                {
                    string path = d + @":\YSR2000";
                    if (Directory.Exists(path)) return path;
                }
            }
            return Directory.GetCurrentDirectory();
        }
    }
}
