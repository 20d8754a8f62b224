using System;
using System.Runtime.InteropServices;

namespace DeskInfo.App.Commons.Helpers
{
    public static class MessageHelper
    {
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindowNative(IntPtr hWnd);

        /// <summary>
        /// 창을 맨 앞으로 (Windows 전용, 다른 OS 에서는 하지 않음)
        /// </summary>
        public static bool SetForegroundWindow(int hWnd)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix) return false;
            return SetForegroundWindowNative(new IntPtr(hWnd));
        }
    }
}
