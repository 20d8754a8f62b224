/*
 * Win32 SetDllDirectory binding; on false, Marshal.GetLastWin32Error gives the cause.
 */
using System.Runtime.InteropServices;

namespace TelnoNix.Util
{
    public static class NativeMethods
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetDllDirectory(string lpPathName);
    }
}
