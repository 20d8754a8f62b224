// Stand-in for the native file-repository client UBRSClient.dll (UBRSGetFile, UBRSPutFile,
// UBRSCheckFile, UBRSDeleteFile), which can't be had. The repository is a folder: the StorageRoot=
// line of UBRSClient.ini in the current (YSR2000) folder, else <current folder>/UBRS. A file of
// service S at server path P is kept at <root>/S/P. Return codes: 0 ok, 1 no such file, 2 bad
// arguments, 3 I/O failure.
using System;
using System.IO;
using System.Text;

namespace NorlaDor.Ysr
{
    public static class UBRSClientStandIn
    {
        public const int OK = 0, NOT_FOUND = 1, BAD_ARGUMENT = 2, IO_ERROR = 3;

        public static string StorageRoot()
        {
            string ini = Path.Combine(Directory.GetCurrentDirectory(), "UBRSClient.ini");
            if (File.Exists(ini))
            {
                foreach (string line in File.ReadAllLines(ini))
                {
                    string l = line.Trim();
                    if (l.StartsWith("StorageRoot=", StringComparison.OrdinalIgnoreCase) && l.Length > 12)
                    {
                        return Path.GetFullPath(l.Substring(12).Trim());
                    }
                }
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "UBRS");
        }

        /// <summary>The repository file of a server path; null when the path leaves the service folder.</summary>
        static string Local(string serviceCode, string path)
        {
            if (string.IsNullOrEmpty(serviceCode) || string.IsNullOrEmpty(path)) return null;
            string service = Path.GetFullPath(Path.Combine(StorageRoot(), serviceCode));
            string file = Path.GetFullPath(Path.Combine(service, path.Replace('\\', '/').TrimStart('/')));
            return file.StartsWith(service + Path.DirectorySeparatorChar) ? file : null;
        }

        public static int UBRSGetFile(string serverIP, ushort serverPort, string serviceCode, string path, string destFile, string id, int option, string userId, string pwd)
        {
            string file = Local(serviceCode, path);
            if (file == null || string.IsNullOrEmpty(destFile)) return BAD_ARGUMENT;
            if (!File.Exists(file)) return NOT_FOUND;
            try
            {
                string dir = Path.GetDirectoryName(Path.GetFullPath(destFile));
                Directory.CreateDirectory(dir);
                File.Copy(file, destFile, true);
                return OK;
            }
            catch (IOException)
            {
                return IO_ERROR;
            }
        }

        /// <summary>
        /// mode 0 stores a new file named path under the year/month folder (month not zero-padded,
        /// e.g. "2026/3/a.ubdoc"); mode 1 overwrites the file at server path path. retFolder gets
        /// the server path.
        /// </summary>
        public static int UBRSPutFile(string serverIP, ushort serverPort, string serviceCode, string path, string srcFile, int mode, StringBuilder retFolder, string id, int option, string userID, string pwd)
        {
            if (string.IsNullOrEmpty(srcFile) || !File.Exists(srcFile)) return NOT_FOUND;
            string serverPath = mode == 1 ? path.Replace('\\', '/') : string.Format("{0}/{1}/{2}", DateTime.Now.Year, DateTime.Now.Month, Path.GetFileName(path));
            string file = Local(serviceCode, serverPath);
            if (file == null) return BAD_ARGUMENT;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.Copy(srcFile, file, true);
            }
            catch (IOException)
            {
                return IO_ERROR;
            }
            if (retFolder != null)
            {
                retFolder.Clear();
                retFolder.Append(serverPath);
            }
            return OK;
        }

        public static int UBRSCheckFile(string serverIP, ushort serverPort, string serviceCode, string path, string id, int option, string userID, string pwd)
        {
            string file = Local(serviceCode, path);
            if (file == null) return BAD_ARGUMENT;
            return File.Exists(file) ? OK : NOT_FOUND;
        }

        public static int UBRSDeleteFile(string serverIP, ushort serverPort, string serviceCode, string path, string id, string userID, string pwd)
        {
            string file = Local(serviceCode, path);
            if (file == null) return BAD_ARGUMENT;
            if (!File.Exists(file)) return NOT_FOUND;
            try
            {
                File.Delete(file);
                return OK;
            }
            catch (IOException)
            {
                return IO_ERROR;
            }
        }
    }
}
