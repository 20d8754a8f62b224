/*
 * Wraps a small set of user32, gdi32 and imm32 calls in static methods that branch on the Unix
 * flag. On other platforms each call goes straight to the matching import in NativeMethods. On
 * Unix the result is rebuilt from WinForms state (Cursor, Control.FromHandle, ModifierKeys,
 * MouseButtons, Application.OpenForms) or from System.Drawing. The POINT, RECT and COPYDATASTRUCT
 * structs are sequential so they marshal to the native layouts. On Unix the handle-taking methods
 * return false for any handle that is not a control of this process, the region calls share one
 * static field, and the IME calls report no context.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NorlaDor
{
    /// <summary>
    /// The user32/gdi32/imm32 calls the toolkit makes. On Windows they go to the system; on Linux
    /// (Mono, X11) they take a managed path through WinForms and System.Drawing.
    /// </summary>
    public class Win32
    {
        /// <summary>
        /// In the Win32 API, returning HTCAPTION from WM_NCHITTEST makes the system treat that
        /// point as the title bar, while HTCLIENT keeps normal client handling.
        /// </summary>
        public const int WM_ERASEBKGND = 0x0014;
        public const int WM_COPYDATA = 0x004A;
        public const int WM_NCHITTEST = 0x0084;
        public const int HTCLIENT = 1;
        public const int HTCAPTION = 2;

        /// <summary>
        /// Read once when the type initialises, and every method branches on it. Mono reports Linux
        /// as PlatformID.Unix, so a Windows run never reaches the managed fallbacks.
        /// </summary>
        static readonly bool Unix = Environment.OSVersion.Platform == PlatformID.Unix;

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;
            public POINT(int x, int y) { X = x; Y = y; }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left, Top, Right, Bottom;
        }

        /// <summary>
        /// LPStr marshals lpData as a null-terminated ANSI string, but nothing here derives cbData
        /// from it, so the caller sets the byte count.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        public static bool GetCursorPos(out POINT pt)
        {
            if (!Unix) return NativeMethods.GetCursorPos(out pt);
            // Cursor.Position is already in screen coordinates, as GetCursorPos reports, so it is
            // copied without conversion.
            Point p = Cursor.Position;
            pt = new POINT(p.X, p.Y);
            return true;
        }

        public static bool ClientToScreen(IntPtr hWnd, ref POINT pt)
        {
            if (!Unix) return NativeMethods.ClientToScreen(hWnd, ref pt);
            // FromHandle resolves only controls created in this process, so a foreign window or
            // IntPtr.Zero gives null and the method returns false.
            System.Windows.Forms.Control c = System.Windows.Forms.Control.FromHandle(hWnd);
            if (c == null) return false;
            Point p = c.PointToScreen(new Point(pt.X, pt.Y));
            pt = new POINT(p.X, p.Y);
            return true;
        }

        public static bool ScreenToClient(IntPtr hWnd, ref POINT pt)
        {
            if (!Unix) return NativeMethods.ScreenToClient(hWnd, ref pt);
            System.Windows.Forms.Control c = System.Windows.Forms.Control.FromHandle(hWnd);
            if (c == null) return false;
            Point p = c.PointToClient(new Point(pt.X, pt.Y));
            pt = new POINT(p.X, p.Y);
            return true;
        }

        /// <summary>Non-zero (high bit set) while the key is down.</summary>
        public static short GetAsyncKeyState(Keys key)
        {
            if (!Unix) return NativeMethods.GetAsyncKeyState(key);
            // WinForms exposes only modifier and mouse-button state, so left and right variants
            // map to the combined flag: LShiftKey reads as down while either Shift is held.
            Keys mods = System.Windows.Forms.Control.ModifierKeys;
            MouseButtons mb = System.Windows.Forms.Control.MouseButtons;
            bool down;
            switch (key)
            {
                case Keys.ShiftKey: case Keys.LShiftKey: case Keys.RShiftKey: down = (mods & Keys.Shift) != 0; break;
                case Keys.ControlKey: case Keys.LControlKey: case Keys.RControlKey: down = (mods & Keys.Control) != 0; break;
                case Keys.Menu: case Keys.LMenu: case Keys.RMenu: down = (mods & Keys.Alt) != 0; break;
                case Keys.LButton: down = (mb & MouseButtons.Left) != 0; break;
                case Keys.RButton: down = (mb & MouseButtons.Right) != 0; break;
                case Keys.MButton: down = (mb & MouseButtons.Middle) != 0; break;
                // Any other key, letters and digits included, reads as up on Unix.
                default: down = false; break;
            }
            // 0x8000 does not fit a positive short, so unchecked wraps it to -32768, which sets
            // only the high bit callers test. The low "pressed since last call" bit is never set
            // here.
            return down ? unchecked((short)0x8000) : (short)0;
        }

        /// <summary>The window that captured the mouse, if it is one of ours.</summary>
        public static IntPtr GetCapture()
        {
            if (!Unix) return NativeMethods.GetCapture();
            // Only this application's open forms are checked, and only a form holding capture
            // itself counts. A child control holding capture is not found, so Zero is returned.
            foreach (Form f in Application.OpenForms)
                if (f.Capture) return f.Handle;
            return IntPtr.Zero;
        }

        public static bool GetWindowRect(IntPtr hWnd, out RECT rect)
        {
            if (!Unix) return NativeMethods.GetWindowRect(hWnd, out rect);
            // Assigned before the lookup so the out parameter is set on the false path too.
            rect = new RECT();
            System.Windows.Forms.Control c = System.Windows.Forms.Control.FromHandle(hWnd);
            if (c == null) return false;
            // A control with no parent uses Bounds, which for a form is its frame on screen. A
            // child control reports its client rectangle mapped to screen coordinates.
            Rectangle r = c.Parent == null ? c.Bounds : c.RectangleToScreen(c.ClientRectangle);
            rect.Left = r.Left; rect.Top = r.Top; rect.Right = r.Right; rect.Bottom = r.Bottom;
            return true;
        }

        /// <summary>A rounded-rectangle region handle for Region.FromHrgn.</summary>
        public static IntPtr CreateRoundRectRgn(int left, int top, int right, int bottom, int width, int height)
        {
            if (!Unix) return NativeMethods.CreateRoundRectRgn(left, top, right, bottom, width, height);
            using (GraphicsPath path = new GraphicsPath())
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Four quarter arcs, one per corner, clockwise from the top-left. For example,
                // with left 0, top 0, right 100, bottom 50 and width and height 10, the arc boxes
                // start at (0,0), (90,0), (90,40) and (0,40), and AddArc's connecting lines form
                // the straight edges.
                path.AddArc(left, top, width, height, 180, 90);
                path.AddArc(right - width, top, width, height, 270, 90);
                path.AddArc(right - width, bottom - height, width, height, 0, 90);
                path.AddArc(left, bottom - height, width, height, 90, 90);
                // Joins the end of the bottom-left arc to the start of the first arc, drawing the
                // left edge.
                path.CloseFigure();
                // libgdiplus hands out the region itself as its handle; it is kept alive here.
                Region rgn = new Region(path);
                // Each call replaces keep, so only the newest region is held here and an earlier
                // one is no longer referenced by this class.
                GC.KeepAlive(keep = rgn);
                // The 1x1 bitmap exists only to supply the Graphics that GetHrgn needs, and it is
                // disposed once the handle is taken.
                return rgn.GetHrgn(g);
            }
        }
        /// <summary>
        /// Shared by every Unix CreateRoundRectRgn call and holds one region at a time.
        /// </summary>
        static Region keep;

        public static bool DeleteObject(IntPtr handle)
        {
            if (!Unix) return NativeMethods.DeleteObject(handle);
            // Nothing is released on Unix: the region behind the handle stays in keep until the
            // next CreateRoundRectRgn replaces it.
            return true;
        }

        /// <summary>IME calls: X11 has no Windows IME, so they do nothing there.</summary>
        public static IntPtr ImmGetContext(IntPtr hWnd)
        {
            if (!Unix) return NativeMethods.ImmGetContext(hWnd);
            // Zero is the null input context. If it is passed on to ImmSetConversionStatus on
            // Unix, that call just returns false.
            return IntPtr.Zero;
        }

        public static bool ImmSetConversionStatus(IntPtr hIMC, int conversion, int sentence)
        {
            if (!Unix) return NativeMethods.ImmSetConversionStatus(hIMC, conversion, sentence);
            return false;
        }

        /// <summary>
        /// Plain imports without SetLastError, so Marshal.GetLastWin32Error holds nothing from
        /// them. Keys marshals as its underlying int.
        /// </summary>
        static class NativeMethods
        {
            [DllImport("user32.dll")] public static extern bool GetCursorPos(out POINT pt);
            [DllImport("user32.dll")] public static extern bool ClientToScreen(IntPtr hWnd, ref POINT pt);
            [DllImport("user32.dll")] public static extern bool ScreenToClient(IntPtr hWnd, ref POINT pt);
            [DllImport("user32.dll")] public static extern short GetAsyncKeyState(Keys key);
            [DllImport("user32.dll")] public static extern IntPtr GetCapture();
            [DllImport("user32.dll")] public static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);
            [DllImport("gdi32.dll")] public static extern IntPtr CreateRoundRectRgn(int l, int t, int r, int b, int w, int h);
            [DllImport("gdi32.dll")] public static extern bool DeleteObject(IntPtr handle);
            [DllImport("imm32.dll")] public static extern IntPtr ImmGetContext(IntPtr hWnd);
            [DllImport("imm32.dll")] public static extern bool ImmSetConversionStatus(IntPtr hIMC, int conversion, int sentence);
        }
    }
}

namespace NorlaDor.Editor.ControlEx
{
    /// <summary>The editor toolkit's name for the same calls.</summary>
    public class Win32 : NorlaDor.Win32
    {
    }
}
