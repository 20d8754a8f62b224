#region Using

using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using DeskInfo.App.Extensions;
using DeskInfo.App.Models;
using Newtonsoft.Json;

#endregion

namespace DeskInfo.App.Commons.Helpers
{
	/// <summary>
	///     이 프로젝트에서 사용하는 로그 관련 메소드 제공.
	///     - C# LogHelper
	/// </summary>
	public static class LogHelper
    {
		/// <summary>
		/// Log folder under the executable's startup directory; every daily file and the cleanup
		/// below use this one path.
		/// </summary>
		private static readonly string path;
        
        /// <summary>
        /// Initializes the <see cref="LogHelper" /> class.
        /// </summary>
        static LogHelper()
        {
            path = Path.Combine(System.Windows.Forms.Application.StartupPath, "deskinfo-log");
        }

        /// <summary>
        /// Cleans the old logs.
        /// </summary>
        public static void CleanOldLogs()
        {
            try
            {
                if (Directory.Exists(path))
                {
                    var files = Directory.GetFiles(path);

                    foreach (var file in files)
                    {
                        var f = new FileInfo(file);
                        // Files last written more than 15 days ago are deleted; today's file is
                        // always kept because each Log call rewrites it.
                        if (f.LastWriteTime < DateTime.Now.AddDays(-15))
                        {
                            f.Delete();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Cleanup failures are only reported, so a locked file never stops startup.
                DebugErrorLog(ex);
            }
        }

        /// <summary>
        /// 이 프로젝트에서 사용하는 표준 로그 파일에 로그 기록.
        /// </summary>
        /// <param name="s">기록될 로그</param>
        public static void Log(string s)
        {
            try
            {
                // One file per local calendar day, for example "2024-03-05.txt", so a day's
                // entries all append to the same file.
                var logPath = Path.Combine(path, $"{DateTime.Now.ToString("yyyy-MM-dd")}.txt");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                // The empty create is redundant with AppendText but keeps the file present before
                // the block is written.
                if (!File.Exists(logPath))
                {
                    using (var sw = File.CreateText(logPath))
                    {
                        sw.Write(string.Empty);
                    }
                }

                using (var sw = File.AppendText(logPath))
                {
                    sw.WriteLine("=================START===================");
                    sw.WriteLine("                                                                                               ");
                    sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                    sw.WriteLine(s);
                    sw.WriteLine("                                                                                               ");
                    sw.WriteLine("=================END=====================");
                    sw.WriteLine("                                                                                               ");
                    sw.WriteLine("                                                                                               ");
                }
                
            }
            catch (Exception ex)
            {
                // The failure goes to the debugger output, since writing through Log again would
                // fail the same way.
                Debug.WriteLine("로그 기록 실패 : " + s + " / 원인 : " + ex.Message);
            }
        }
        
        /// <summary>
        /// Writes the error to the debug log, then posts it to the service error endpoint; Post
        /// runs synchronously on the calling thread.
        /// </summary>
        public static void ErrorLog(Exception ex, string appendText = null)
        {
            var exMessage = ex.Message;

	        // SafeTrim is used so a null appendText does not throw here.
	        if (!string.IsNullOrEmpty(appendText.SafeTrim())) exMessage += $"( appendText : {appendText})";

	        DebugLog($"ErrorLog >> {exMessage}", "ErrorLog");
	        DebugLog($"ErrorLog >> {ex.StackTrace}", "ErrorLog");
        
            // User fields are null until user info is loaded; the null-conditional keeps early
            // errors reportable.
            var param = new
            {
                bnLogType = (short)ServiceType.DeskInfo,
                pcErrorSrc = ex.Source ?? "DeskInfo.App",
                pcMessage = exMessage,
                pcStackTrace = ex.StackTrace ?? string.Empty,
                pcVersion = AppHelper.GetAppVersion(),
                contractNum = Globals.Instance.UserInfoData?.ShaYoyangNum,
                userId = Globals.Instance.UserInfoData?.ShaLoginId,
                pcId = Globals.Instance.PCID,
                shaOsinfo = Globals.Instance.OsInfo
			};
	     
	        HttpHelper.Post(Globals.Instance.ApiServiceDomain + "/fu/error/log", JsonHelper.ToJson(param), "application/json", false);
        }

        /// <summary>
        /// 수행하는 메소드의 이름을 함께 로그에 기록한다.
        /// </summary>
        /// <param name="s">기록될 로그</param>
        /// <param name="callerName">로그를 기록하는 메소드의 이름. <br/>caller info attribute에 의해 기본값이 설정 됨.</param>
        public static void DebugLog(string s, [CallerMemberName] string callerName = null)
        {
            // In Release mode debug entries are dropped entirely, so nothing reaches the file from
            // DebugLog.
            if (Exec.Mode == ExecType.Release)
            {
                return;
            }
            var thread = Thread.CurrentThread.ManagedThreadId;
            
            LogHelper.Log($"[DEBUG : (thread: {thread}) {callerName}] {s}");
        }

        /// <summary>
        /// 수행하는 메소드의 이름을 함께 로그에 기록한다.
        /// </summary>
        /// <param name="handle">기록될 로그</param>
        /// <param name="s">기록될 로그</param>
        /// <param name="callerName">로그를 기록하는 메소드의 이름. <br/>caller info attribute에 의해 기본값이 설정 됨.</param>
        public static void DebugHandleLog(IntPtr handle, string s, [CallerMemberName] string callerName = null)
        {
            if (Exec.Mode == ExecType.Release)
            {
                return;
            }
            var thread = Thread.CurrentThread.ManagedThreadId;

            // The handle is printed both in decimal and hex, for example 0x1A2B, to match tools
            // that show either form.
            LogHelper.Log($"[Handle: {handle}] (DEC: {handle.ToInt64()}, HEX: 0x{handle.ToInt64():X})\n" +
                $"[DEBUG : (thread: {thread}) {callerName}] {s}");
        }

        /// <summary>
        /// Debugs the error log.
        /// </summary>
        /// <param name="ex">The ex.</param>
        /// <param name="appendText">The append text.</param>
        public static void DebugErrorLog(Exception ex, string appendText = null)
        {
            // Remote error reporting through this entry point happens only outside Release mode.
            if (Exec.Mode == ExecType.Release)
            {
                return;
            }
            ErrorLog(ex, appendText);
        }
    }
}
