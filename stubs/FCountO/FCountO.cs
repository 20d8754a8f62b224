// Stand-in for FCountO, the clinic's reception program (접수실, outside the repo). While it runs, DeskInfo
// raises its toast popups; it sends DeskInfo the messages it is given: each argument, then each line of
// standard input, e.g.  deskinfo{"Header":"m","Data":{"EntryType":"2"}}
// It ends when standard input ends (keep it running with: sleep infinity | mono FCountO.exe).
// Windows: WM_COPYDATA to DeskInfo.App's window. Linux (no cross-process window messages under Mono):
// a UDP datagram to DeskInfo on 127.0.0.1:18019 (DeskInfo's CopyDataPort). Under Mono a process is named
// after the runtime binary (mono-sgen), so on Linux the waiting part runs under a copy of the runtime named FCountO.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;

static class FCountO
{
    struct COPYDATASTRUCT { public IntPtr dwData; public int cbData; [MarshalAs(UnmanagedType.LPStr)] public string lpData; }

    [DllImport("user32.dll")]
    static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

    static void Main(string[] args)
    {
        foreach (var message in args) Send(message);
        var self = Process.GetCurrentProcess();
        if (Environment.OSVersion.Platform == PlatformID.Unix && Path.GetFileName(self.MainModule.FileName) != "FCountO")
        {
            var runtime = Path.Combine(Path.GetTempPath(), "FCountO-runtime", "FCountO");
            if (!File.Exists(runtime))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(runtime));
                File.Copy(self.MainModule.FileName, runtime + self.Id);
                File.Move(runtime + self.Id, runtime);
            }
            using (var named = Process.Start(new ProcessStartInfo(runtime, "\"" + typeof(FCountO).Assembly.Location + "\"") { UseShellExecute = false }))
                named.WaitForExit();
            return;
        }
        string line;
        while ((line = Console.ReadLine()) != null)
            if (line.Trim().Length > 0) Send(line.Trim());
    }

    static void Send(string message)
    {
        if (Environment.OSVersion.Platform == PlatformID.Unix)
        {
            using (var udp = new UdpClient())
            {
                var bytes = Encoding.UTF8.GetBytes(message);
                udp.Send(bytes, bytes.Length, "127.0.0.1", 18019);
            }
        }
        else
        {
            var deskInfo = Process.GetProcessesByName("DeskInfo.App").FirstOrDefault();
            if (deskInfo == null) { Console.Error.WriteLine("DeskInfo.App is not running"); return; }
            var data = new COPYDATASTRUCT { cbData = Encoding.Default.GetByteCount(message) + 1, lpData = message };
            SendMessage(deskInfo.MainWindowHandle, 0x4A, IntPtr.Zero, ref data);
        }
        Console.WriteLine("sent " + message);
    }
}
