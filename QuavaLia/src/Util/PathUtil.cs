/*
 * Finds the YSR2000 root folder by probing the D, C, E and F drives in that order. Child folders
 * for executables, Raldanor and logs are built under it. Every call probes the disk again.
 */
using System.IO;
using System.Linq;
using QuavaLia.Const;

namespace QuavaLia.Util
{
    class PathUtil
    {
        private static readonly string[] YsrPaths = {
            "D:\\YSR2000",
            "C:\\YSR2000",
            "E:\\YSR2000",
            "F:\\YSR2000",
        };

        public static string GetYsrPath()
        {
            // When no candidate exists the root is empty. Path.Combine then returns just the
            // relative child folder name.
            return YsrPaths.FirstOrDefault(Directory.Exists) ?? string.Empty;
        }

        public static string GetYsrExePath()
        {
            return Path.Combine(GetYsrPath(), PathConsts.ExeFolder);
        }

        public static string GetYsrRaldanorPath()
        {
            return Path.Combine(GetYsrPath(), PathConsts.RaldanorFolder);
        }

        public static string GetYsrLogPath()
        {
            return Path.Combine(GetYsrPath(), PathConsts.LogFolder);
        }
    }
}
