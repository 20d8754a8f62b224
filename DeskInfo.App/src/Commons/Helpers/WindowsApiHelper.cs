/*
 * Derives the display scaling ratio by comparing two GDI vertical-resolution values read from the
 * screen device context.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace DeskInfo.App.Commons.Helpers
{
    public static class WindowsApiHelper
    {
        private enum DeviceCap
        {
            VERTRES = 10,
            DESKTOPVERTRES = 117
        }
        
        [DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        public static float GetDisplayScalingFactor()
        {
            var graphics = Graphics.FromHwnd(IntPtr.Zero);
            var desktop = graphics.GetHdc();
            var physicalScreenHeight = GetDeviceCaps(desktop, (int)DeviceCap.VERTRES);
            var logicalScreenHeight = GetDeviceCaps(desktop, (int)DeviceCap.DESKTOPVERTRES);

            // The result is DESKTOPVERTRES divided by VERTRES; 1440 over 960 gives 1.5, and equal
            // values give 1.0.
            return (float)logicalScreenHeight / physicalScreenHeight;
        }
    }
}
