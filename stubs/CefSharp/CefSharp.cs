// Stand-in for CefSharp and CefSharp.WinForms (the embedded Chromium engine: native libcef, not to be had).
// A plain stand-in that lets the code run: the browser is a Panel that shows the address it loaded and
// the scripts it was asked to run, raises the main-frame-load event after every load (as CEF does, off
// the UI thread), keeps the scripts, and calls a bound object the way a page would when told to
// (CallBoundObject, or a line "name.Method arg1|arg2" typed into its box).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace CefSharp
{
    public enum LogSeverity { Default = 0, Verbose = 1, Info = 2, Warning = 3, Error = 4, Disable = 99 }

    public static class Cef
    {
        public static bool IsInitialized { get; private set; }
        public static void EnableHighDPISupport() { }
        public static bool Initialize(CefSettings settings) { return IsInitialized = true; }
    }

    public static class CefSharpSettings
    {
        public static bool SubprocessExitIfParentProcessClosed { get; set; }
    }

    public class CefSettings
    {
        public string BrowserSubprocessPath { get; set; }
        public string LocalesDirPath { get; set; }
        public string ResourcesDirPath { get; set; }
        public string LogFile { get; set; }
        public LogSeverity LogSeverity { get; set; }
        public string UserAgent { get; set; }
        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();
    }

    /// <summary>Loads libcef from a path in the real engine; here it holds nothing.</summary>
    public class CefLibraryHandle : IDisposable
    {
        public CefLibraryHandle(string path) { }
        public void Dispose() { }
    }

    public interface IFrame { bool IsMain { get; } string Url { get; } }

    public class FrameLoadEndEventArgs : EventArgs
    {
        class MainFrame : IFrame { public bool IsMain => true; public string Url { get; set; } }
        public FrameLoadEndEventArgs(string url) { Frame = new MainFrame { Url = url }; }
        public IFrame Frame { get; }
        public int HttpStatusCode => 200;
    }

    public class IsBrowserInitializedChangedEventArgs : EventArgs
    {
        public bool IsBrowserInitialized { get; set; }
    }

    public class BindingOptions { public static BindingOptions DefaultBinder => new BindingOptions(); }

    /// <summary>Objects a page can call (window.name.method(...)).</summary>
    public class JavascriptObjectRepository
    {
        internal readonly Dictionary<string, object> Objects = new Dictionary<string, object>();
        public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null) { Objects[name] = objectToBind; }
        public bool IsBound(string name) => Objects.ContainsKey(name);
    }
}

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Panel
    {
        readonly TextBox page = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        readonly TextBox call = new TextBox { Dock = DockStyle.Bottom };

        public ChromiumWebBrowser(string address)
        {
            Address = address;
            Controls.Add(page);
            Controls.Add(call);
            call.KeyDown += (s, e) =>
            {
                if (e.KeyCode != Keys.Enter) return;
                var line = call.Text.Trim(); call.Clear();
                var space = line.IndexOf(' ');
                var target = (space < 0 ? line : line.Substring(0, space)).Split('.');
                var args = space < 0 ? new object[0] : line.Substring(space + 1).Split('|').Cast<object>().ToArray();
                if (target.Length == 2) CallBoundObject(target[0], target[1], args);
            };
        }

        public string Address { get; private set; }
        public bool IsBrowserInitialized { get; private set; }
        /// <summary>Every script the page was asked to run, in order.</summary>
        public List<string> ExecutedScripts { get; } = new List<string>();
        public JavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
        public event EventHandler<IsBrowserInitializedChangedEventArgs> IsBrowserInitializedChanged;

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (IsBrowserInitialized) return;
            IsBrowserInitialized = true;
            IsBrowserInitializedChanged?.Invoke(this, new IsBrowserInitializedChangedEventArgs { IsBrowserInitialized = true });
            Load(Address);
        }

        /// <summary>As a window control does, gets its own window once its parent has one.</summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null && Parent.IsHandleCreated && !IsHandleCreated) CreateHandle();
        }

        /// <summary>Loads an address; the main-frame-load event follows on another thread.</summary>
        public void Load(string url)
        {
            Address = url;
            Show("load " + url);
            ThreadPool.QueueUserWorkItem(_ => FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(url)));
        }

        public void LoadHtml(string html)
        {
            Address = "data:text/html";
            Show(html);
            ThreadPool.QueueUserWorkItem(_ => FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(Address)));
        }

        public void ExecuteScriptAsync(string script)
        {
            lock (ExecutedScripts) ExecutedScripts.Add(script);
            Show(script);
        }

        public void ShowDevTools() { Show("devtools"); }

        /// <summary>Calls a method of a bound object as the page would.</summary>
        public object CallBoundObject(string objectName, string methodName, params object[] args)
        {
            var target = JavascriptObjectRepository.Objects[objectName];
            var method = target.GetType().GetMethods().First(m => string.Equals(m.Name, methodName, StringComparison.OrdinalIgnoreCase) && m.GetParameters().Length == args.Length);
            return method.Invoke(target, args);
        }

        void Show(string text)
        {
            if (!page.IsHandleCreated) { page.AppendText(text + Environment.NewLine); return; }
            page.BeginInvoke(new Action(() => page.AppendText(text + Environment.NewLine)));
        }
    }
}
