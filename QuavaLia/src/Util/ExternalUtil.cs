using System;
using System.Collections.Generic;
using System.Web;
using QuavaLia.Const;
using QuavaLia.Service;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using QuavaLia.Helper;

namespace QuavaLia.Util
{
    public static class ExternalUtil
    {
        [DllImport("User32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// SwitchToThisWindow: used to move window to forground
        /// </summary>
        /// <param name="hWnd">A handler of a window which is to be bought to focus</param>
        /// <param name="fAltTab">Determines the ordering of restored windows. False is assumed to be user initiated, true to be result of pressing alt-tab</param>
        /// <remarks></remarks>
        /// <returns></returns>
        [DllImport("User32.dll", SetLastError = true)]
        private static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

        /// <summary>
        /// Execute Ysr Chrome
        /// </summary>
        /// <param name="url"></param>
        /// <param name="caption"></param>
        /// <param name="waitForExit"></param>
        /// <exception cref="FileNotFoundException"></exception>
        public static void ExecuteYsrChrome(string url, string caption, bool waitForExit = false)
        {
            var chromeFileName = Path.Combine(PathUtil.GetYsrExePath(), FileConsts.YSRCromeFilename);
            // The url and caption are wrapped in double quotes, so a double quote inside either
            // value would split the argument.
            var argument = $"\"2\" \"{url}\" \"{caption}\" \"Raldanor\"";
            if (File.Exists(chromeFileName))
            {
                var process = new Process();
                process.StartInfo.FileName = chromeFileName;
                process.StartInfo.Arguments = argument;
                process.Start();

                // Get the process handle
                IntPtr id = process.MainWindowHandle;

                if (Environment.OSVersion.Platform != PlatformID.Unix)
                {
                    SetForegroundWindow(id);

                    SwitchToThisWindow(id, true);
                }
                // When waitForExit is true the caller's thread is blocked until the launched
                // process ends.
                if (waitForExit)
                {
                    process.WaitForExit();
                }
                // The log is written only on a successful start, after any wait.
                LogService.Instance.WriteLog($"Execute YSRChrome.exe {argument}");
                return;
            }
            throw new FileNotFoundException(chromeFileName);
        }

        /// <summary>
        /// Execute default web browser
        /// </summary>
        /// <param name="url"></param>
        public static void ExecuteDefaultWebBrowser(string url)
        {
            var processStartInfo = new ProcessStartInfo();
            processStartInfo.UseShellExecute = true;
            processStartInfo.CreateNoWindow = true;
            processStartInfo.FileName = url;
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // No shell opens a URL there: the BrowserCommand setting (else xdg-open) is given it.
                processStartInfo.FileName = System.Configuration.ConfigurationManager.AppSettings["BrowserCommand"] ?? "xdg-open";
                processStartInfo.Arguments = "\"" + url + "\"";
            }
            // The "at" query parameter is stripped before logging, so the token is kept out of the
            // log while the full url is still launched.
            var noTokenUrl = ExternalUtil.RemoveQueryStringParameter(url, "at");
            LogService.Instance.WriteLog($"Execute Default WebBrowser : {noTokenUrl}");
            Process.Start(processStartInfo);
        }

        /// <summary>
        /// TPatientVerification 실행
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="hospitalNo"></param>
        /// <param name="chartNo"></param>
        /// <param name="nextProcessName"></param>
        /// <exception cref="FileNotFoundException"></exception>
        public static void ExecuteTPatientVerification(string hospitalNo, string userId, string chartNo, string nextProcessName, DateTime visitDate, int visitNo)
        {
            var appFileName = Path.Combine(PathUtil.GetYsrRaldanorPath(), FileConsts.TPatientVerificationFilename);
            var argument = string.Format("\"{0}\" \"{1}\" \"{2}\" \"{3}\" \"{4}\" \"{5}\" \"{6}\"", hospitalNo, userId, chartNo, 1, nextProcessName, visitDate.ToString("yyyy-MM-dd"), visitNo);
            if (File.Exists(appFileName))
            {
                Process process = new Process();
                process.StartInfo.FileName = appFileName;
                process.StartInfo.Arguments = argument;
                process.Start();
            }
            else
            {
                throw new FileNotFoundException("File not found. " + appFileName);
            }
        }

        /// <summary>
        /// accesstoken 제외
        /// </summary>
        /// <param name="url"></param>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public static string RemoveQueryStringParameter(string url, string parameterName)
        {
            Uri uri = new Uri(url);
            System.Collections.Specialized.NameValueCollection nameValueCollection =
                HttpUtility.ParseQueryString(uri.Query);
            nameValueCollection.Remove(parameterName);
            if (nameValueCollection.Count >= 1)
                return uri.GetLeftPart(UriPartial.Path) + "?" + nameValueCollection;
            else
                return uri.GetLeftPart(UriPartial.Path);
        }
    }
}
