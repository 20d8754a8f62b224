/*
 * Starts the resident program. Setup fills the global settings from Name=value arguments, with
 * App.config as the fallback; then old logs are cleaned, CEF is initialised and a HomeForm is
 * created. On Windows the form runs as the message loop's main form. On Unix the form instead
 * listens for UDP copy-data messages on the CopyDataPort setting, and the loop runs with no main
 * form.
 */
using DeskInfo.App.Commons.Helpers;
using DeskInfo.App.Forms;
using DeskInfo.App.Models;
using System;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;

namespace DeskInfo.App
{
    static class Program
    {
        /// <summary>
        /// 데스크인포 시작: 실행 값(Name=value 인자, 없으면 App.config)을 설정하고 숨은 HomeForm 으로 상주
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Setup(args);
            LogHelper.CleanOldLogs();
            CefGlobals.Initialize();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var home = new HomeForm();
            if (Environment.OSVersion.Platform != PlatformID.Unix)
            {
                Application.Run(home);
                return;
            }
            // X without a window manager can't minimise: the resident window stays unmapped (hidden) until shown, and HomeForm.Show takes hidden for minimised.
            home.ListenCopyData(int.Parse(Setting(args, "CopyDataPort")));
            Application.Run();
        }

        /// <summary>
        /// 전역 실행 값 설정
        /// </summary>
        public static void Setup(string[] args)
        {
            // When ExecMode is missing from both the arguments and the config, it falls back to
            // Release. A name that is not an ExecType member makes Enum.Parse throw, which stops
            // the start.
            Exec.Mode = (ExecType)Enum.Parse(typeof(ExecType), Setting(args, "ExecMode") ?? nameof(ExecType.Release));
            Globals.Instance.ApiServiceDomain = Setting(args, "ApiServiceDomain");
            Globals.Instance.WebResourceDomain = Setting(args, "WebResourceDomain");
            Globals.Instance.PCID = Setting(args, "PCID");
            Globals.Instance.LOGINID = Setting(args, "LOGINID");
            Globals.Instance.ScreenScalingFactor = Environment.OSVersion.Platform == PlatformID.Unix ? 1 : WindowsApiHelper.GetDisplayScalingFactor();
            Globals.Instance.MyIp = OSHelper.GetIP();
            Globals.Instance.OsInfo = EncryptHelper.SHA256Hash(OSHelper.Info());
            LogHelper.Log($"DeskInfo 시작 {Globals.Instance.ProductVersion} PCID: {Globals.Instance.PCID} LOGINID: {Globals.Instance.LOGINID}");
        }

        static string Setting(string[] args, string name)
        {
            // Names match case-insensitively, and the first matching argument wins. For example,
            // "pcid=A01" looked up as PCID gives "A01": everything after the name and its '='.
            var arg = args.FirstOrDefault(a => a.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase));
            return arg != null ? arg.Substring(name.Length + 1) : ConfigurationManager.AppSettings[name];
        }
    }
}
