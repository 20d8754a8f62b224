using DeskInfo.App.Commons.Helpers;
using DeskInfo.App.Models;
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DeskInfo.App.Forms
{
    /// <summary>
    /// Linux: WM_COPYDATA 는 Mono 에서 프로세스 사이를 건너지 못하므로, 접수실의 "deskinfo{json}" 메시지는
    /// 127.0.0.1 의 UDP 로 받아 Windows 와 같은 WndProc(WM_COPYDATA) 경로로 넘긴다.
    /// </summary>
    public partial class HomeForm
    {
        public void ListenCopyData(int port)
        {
            CreateHandle();
            var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            new Thread(() =>
            {
                while (true)
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    var payload = Encoding.UTF8.GetString(udp.Receive(ref from));
                    BeginInvoke(new Action(() => CopyData(payload)));
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// WM_COPYDATA 한 건을 Windows 가 넘기듯 COPYDATASTRUCT 로 WndProc 에 전달
        /// </summary>
        public void CopyData(string payload)
        {
            var data = new COPYDATASTRUCT { cbData = Encoding.UTF8.GetByteCount(payload) + 1, lpData = payload };
            var lParam = Marshal.AllocHGlobal(Marshal.SizeOf(data));
            try
            {
                Marshal.StructureToPtr(data, lParam, false);
                var m = Message.Create(Handle, WM_COPYDATA, IntPtr.Zero, lParam);
                WndProc(ref m);
            }
            finally
            {
                Marshal.DestroyStructure<COPYDATASTRUCT>(lParam);
                Marshal.FreeHGlobal(lParam);
            }
        }
    }
}
