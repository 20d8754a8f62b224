using System.IO;
using System.Linq;

namespace DeskInfo.App.Commons.Helpers
{
    public static class FileHelper
    {
        private static readonly string[] YsrPaths = { "D:\\YSR2000", "C:\\YSR2000", "E:\\YSR2000", "F:\\YSR2000" };

        /// <summary>
        /// 의사랑(YSR2000) 설치 폴더: 먼저 있는 드라이브, 없으면 현재 폴더
        /// </summary>
        public static string GetYsrPath => YsrPaths.FirstOrDefault(Directory.Exists) ?? Directory.GetCurrentDirectory();
    }
}
