using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace DeskInfo.App.Commons.Helpers
{
    public static class AppHelper
    {
        /// <summary>
        /// 데스크인포 버전 (어셈블리 버전)
        /// </summary>
        public static string GetAppVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// 접수실(FCountO) 설치 버전: YSR2000 폴더의 FCountO.exe 파일 버전의 빌드 번호, 없으면 0
        /// </summary>
        public static int GetFCountOVersion()
        {
            var exe = Path.Combine(FileHelper.GetYsrPath, "FCountO.exe");
            return File.Exists(exe) ? FileVersionInfo.GetVersionInfo(exe).FileBuildPart : 0;
        }
    }
}
