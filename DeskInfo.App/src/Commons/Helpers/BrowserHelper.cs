/*
 * Opens a link in the desktop's default handler, through xdg-open on Unix and shell execution
 * elsewhere. A failure to start the process is logged and not rethrown, so callers carry on.
 */
using System;
using System.Diagnostics;

namespace DeskInfo.App.Commons.Helpers
{
    public static class BrowserHelper
    {
        /// <summary>
        /// 기본 웹브라우저로 링크 열기
        /// </summary>
        public static void OpenBrowser(string url)
        {
            LogHelper.Log("OpenBrowser : " + url);
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start("xdg-open", url);
                else Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                LogHelper.Log($"OpenBrowser 실패 {url} : {ex.Message}");
            }
        }
    }
}
