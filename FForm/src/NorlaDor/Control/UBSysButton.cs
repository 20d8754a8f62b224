/*
 * Draws and drives a window caption button for close, minimize or maximize inside the UB control
 * tree. Each glyph is drawn with a 2 px pen around the centre of rcBounds, and a dotted rounded
 * frame 4 px inside the bounds marks the pressed or hovered state. A press records the button in
 * cursor.DownControl. A release over the same button sends Parent.Command with ID, so a press that
 * ends outside the button issues no command. The Maximize glyph changes to two overlapping squares
 * while cursor.Wnd is maximized.
 */
using Microsoft.Win32;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NorlaDor.Control
{
    public class UBSysButton : UBControl
    {
        public enum UBSysButtonType
        {
            Close = 1,
            Minimize = 2,
            Maximize = 3,
        }

        public UBSysButton()
        {
            PenColor = Color.FromArgb(255, 255, 255);
            FocusColor = Color.FromArgb(128, 128, 128);
        }

        public Color PenColor
        {
            get;
            set;
        }

        public Color FocusColor
        {
            get;
            set;
        }

        /// <summary>
        /// When unset the value is 0, which matches no case in _Render, so no glyph is drawn.
        /// </summary>
        public UBSysButtonType buttonType
        {
            get;
            set;
        }

        protected override void _Render(System.Drawing.Graphics g, float left, float top, UBCursor cursor)
        {
            Pen p = new Pen(PenColor,2);

            // Centre of the button; the glyph offsets below are pixels from this point. Example:
            // bounds at x 100 with width 40 give a centre x of 120, so the Close cross runs from
            // 115 to 125.
            float x = rcBounds.X + rcBounds.Width / 2;
            float y = rcBounds.Y + rcBounds.Height / 2;

            switch (buttonType)
            {
                case UBSysButtonType.Close:
                    g.DrawLine(p, x - 5, y - 5, x + 5, y + 5);
                    g.DrawLine(p, x + 5, y - 5, x - 5, y + 5);
                    break;
                case UBSysButtonType.Minimize:
                    g.DrawLine(p, x - 6, y + 3, x + 6, y + 3);
                    break;
                case UBSysButtonType.Maximize:
                    // cursor.Wnd must be set for this check.
                    if (cursor.Wnd.WindowState == FormWindowState.Maximized)
                    {
                        g.DrawRectangle(p, x - 10, y - 2, 10, 10);

                        g.DrawLine(p, x - 6, y - 2, x - 6, y - 6);
                        g.DrawLine(p, x - 6, y - 6, x + 4, y - 6);
                        g.DrawLine(p, x + 4, y - 6, x + 4, y + 4);
                        g.DrawLine(p, x + 4, y + 4, x, y + 4);
                    }
                    else
                    {
                        g.DrawRectangle(p, x - 5, y - 5, 10, 10);
                    }
                    break;
            }
            
            // The pressed and hovered states draw the same dotted frame.
            if (cursor.DownControl == this)
            {
                Pen pen = new Pen(this.FocusColor);
                pen.DashStyle = DashStyle.Dot;
                RectangleF rc = rcBounds;
                rc.Inflate(-4, -4);

                GraphicsPath path = GetRoundRect(rc, 1.5F);
                g.DrawPath(pen, path);
                pen.Dispose();
                path.Dispose();
            }
            else if (cursor.OverControl == this)
            {
                Pen pen = new Pen(this.FocusColor);
                pen.DashStyle = DashStyle.Dot;
                RectangleF rc = rcBounds;
                rc.Inflate(-4, -4);

                GraphicsPath path = GetRoundRect(rc, 1.5F);
                g.DrawPath(pen, path);
                pen.Dispose();
                path.Dispose();
            }
        }

        /// <summary>
        /// Marks the press and asks for a repaint so the frame appears. Returns true only when the
        /// point is inside a visible, enabled button.
        /// </summary>
        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            if (bVisible && bEnable)
            {
                if (Contains(px, py))
                {
                    cursor.DownControl = this;
                    cursor.NeedInvalidate = true;

                    return true;
                }
            }

            return false;
        }

        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            if (bVisible && bEnable)
            {
                if (Contains(px, py))
                {
                    if (cursor.DownControl == this)
                    {
                        // Without a parent the press state is still cleared, but no command is
                        // sent.
                        if (this.Parent != null)
                        {
                            Parent.Command(ID, 0, cursor);
                        }
                        cursor.DownControl = null;
                        cursor.NeedInvalidate = true;

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Claims hover only while the point is inside; returning false otherwise lets other
        /// controls take the move.
        /// </summary>
        protected override bool _MouseMove(float px, float py, UBCursor cursor)
        {
            if (bVisible && bEnable)
            {
                if (Contains(px, py))
                {
                    cursor.OverControl = this;
                    cursor.NeedInvalidate = true;
                    return true;
                }
            }

            return false;
        }
    }
}
