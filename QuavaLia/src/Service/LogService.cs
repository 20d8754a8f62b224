/*
 * Appends timestamped entries to a daily log file in the folder from PathUtil.GetYsrLogPath,
 * through one lazily created shared instance. Each write names the file from the process name and
 * today's date. It then opens the file for append under a lock, writes one entry and closes it.
 * Any failure inside that write is swallowed, so a failed log line does not reach the caller.
 */
using QuavaLia.Util;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace QuavaLia.Service
{
    public class LogService
    {
        private static readonly Lazy<LogService> _instance = new Lazy<LogService>(() => new LogService());
        /// <summary>
        /// The lock is static, so writes from separately constructed instances also take turns.
        /// </summary>
        private static readonly object _locker = new object();
        public static LogService Instance => _instance.Value;

        private string _logPath;
        private string _logFilePrefix;

        public LogService()
        {
            _logPath = PathUtil.GetYsrLogPath();
            _logFilePrefix = Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().ProcessName) + "_";
        }

        public void WriteLog(string message)
        {
            // Today's date is read on each call, so a long-running process moves to a new
            // <prefix><yyyyMMdd>.log file after midnight.
            string logFile = _logFilePrefix + DateTime.Today.ToString("yyyyMMdd") + ".log";
            string logFileFullPath = Path.Combine(_logPath, logFile);
            lock (_locker)
            {
                try
                {
                    StreamWriter sw = new StreamWriter(logFileFullPath, true);
                    // Thread ids print as 16 hex digits, so thread 10 shows as 000000000000000A.
                    sw.Write(DateTime.Now.ToString("yyyyMMdd HH:mm:ss") + " => [" + Thread.CurrentThread.ManagedThreadId.ToString("X16") + "] " + message + Environment.NewLine);
                    sw.Flush();
                    sw.Close();
                }
                catch
                {

                }
            }
        }

        public void WriteLog(string message, Exception ex)
        {
            string logFile = _logFilePrefix + DateTime.Today.ToString("yyyyMMdd") + ".log";
            string logFileFullPath = Path.Combine(_logPath, logFile);
            lock (_locker)
            {
                try
                {
                    StreamWriter sw = new StreamWriter(logFileFullPath, true);
                    // With no inner exception, both ?. parts become empty, which leaves two blank
                    // lines at the end of the entry.
                    sw.Write(DateTime.Now.ToString("yyyyMMdd HH:mm:ss") + " => [" + Thread.CurrentThread.ManagedThreadId.ToString("X16") + "] [Exception] " + message + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace + Environment.NewLine + ex.InnerException?.Message + Environment.NewLine + ex.InnerException?.StackTrace + Environment.NewLine);
                    sw.Flush();
                    sw.Close();
                }
                catch
                {

                }
            }
        }
    }
}
