/*
 * Initializes the embedded Chromium runtime once per process. It takes the browser subprocess,
 * locale and resource files, the libcef library and the log file from a cef folder under the
 * application's base directory. Initialize returns at once when Cef is already initialized, so
 * repeated calls are harmless. It has to run before any browser control is created. The Instance
 * singleton carries no state of its own.
 */
using System.Runtime.CompilerServices;
using CefSharp;
using CefSharp.WinForms;
using DeskInfo.App.Commons.Helpers;
using System;
using System.IO;

namespace DeskInfo.App.Models
{
    public class CefGlobals
    {
        private static readonly CefGlobals instance = new CefGlobals();

        public static CefGlobals Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// NoInlining keeps this method's references to CefSharp types from being compiled into the
        /// body of a caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Initialize()
        {
            if (Cef.IsInitialized)
                return;

            CefSharpSettings.SubprocessExitIfParentProcessClosed = true;

            string libcefPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"cef\libcef.dll");
            string browserSubProcessPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"cef\CefSharp.BrowserSubprocess.exe");
            string localePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"cef\locales\");
            string resourcePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"cef\");
            string logFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"cef\logs.txt");

            CefSettings settings = new CefSettings
            {
                BrowserSubprocessPath = browserSubProcessPath,
                LocalesDirPath = localePath,
                ResourcesDirPath = resourcePath,
            };

            // Loads libcef.dll from the explicit path before Cef.Initialize runs; the handle is
            // released only after initialization finishes.
            var libraryLoader = new CefLibraryHandle(libcefPath);

            settings.LogFile = logFilePath;

            // The log level depends on where Exec.Mode falls in the ExecType order: modes before
            // STG log errors to cef\logs.txt, and STG and every later mode turn logging off.
            settings.LogSeverity = Exec.Mode < ExecType.STG
                ? LogSeverity.Error
                : LogSeverity.Disable;

            settings.UserAgent = $"DeskInfo/{AppHelper.GetAppVersion()} (Windows NT 6.2; WOW64) AppleWebkit/537.36 Chrome/69.0.3497.100 Safari/537.36";

            // no-proxy-server makes Chromium connect directly and ignore the system proxy;
            // disable-plugins-discovery stops it from scanning for installed plugins.
            settings.CefCommandLineArgs.Add("no-proxy-server", "1");
            settings.CefCommandLineArgs.Add("disable-plugins-discovery", "1");

            // High-DPI support has to be switched on before Cef.Initialize to take effect.
            Cef.EnableHighDPISupport();
            Cef.Initialize(settings);
            libraryLoader.Dispose();
        }
    }
}
