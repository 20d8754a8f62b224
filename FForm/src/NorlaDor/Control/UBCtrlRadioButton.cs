/*
 * Draws a check-box control as a round radio button and makes choosing it clear every sibling in
 * the same group. When checked it shows a blue disc with a white centre; otherwise it shows a
 * white disc with a grey outline, with the caption to the right. Unlike the check box, it has no
 * disabled styling. A completed click always checks it, never unchecks it, and sends Command code
 * 0 to the parent.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Dapper;

namespace NorlaDor.Control
{
    public class UBCtrlRadioButton : UBCtrlCheckBox
    {
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            RectangleF rcScreen = this.ConvertToScreen(this.rcBounds, left, top, cursor.ZoomFactor);
            RectangleF rcc = rcScreen;
            rcc.Y = rcScreen.Y + (rcScreen.Height / 2.0f) - 8.0f;
            rcc.Width = 16.0f;
            rcc.Height = 16.0f;

            RectangleF rctxt = rcScreen;
            float foDiff = (rcc.Width + 5.0f);
            rctxt.X += foDiff;
            rctxt.Width -= foDiff;

            if (bChecked)
            {
                SolidBrush b1 = new SolidBrush(Color.FromArgb(21, 126, 251));
                SolidBrush bFill = new SolidBrush(Color.FromArgb(255, 255, 255));
                g.FillEllipse(b1, rcc);

                // Shrinks the disc by 5 pixels on each side, leaving a 6-pixel white centre inside
                // the 16-pixel blue disc.
                rcc.Inflate(-5, -5);
                g.FillEllipse(bFill, rcc);
            }
            else
            {
                Pen p1 = new Pen(Color.FromArgb(181, 188, 200));
                SolidBrush bFill = new SolidBrush(Color.FromArgb(255, 255, 255));
                g.FillEllipse(bFill, rcc);
                g.DrawEllipse(p1, rcc);
            }

            SolidBrush txtBrush = new SolidBrush(UBControl.textColor);
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            Font cFont = new Font("맑은 고딕", 9.0f);
            g.DrawString(Caption, cFont, txtBrush, rctxt, format);
        }

        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            // Same conditions as the check box: the press began here and the release lands inside
            // while visible and enabled.
            if (this.bVisible && this.bEnable && Contains(px, py) && cursor.DownControl == this)
            {
                if (this.Parent != null)
                {
                    for (int i = 0; i < this.Parent.Childs.Count; ++i)
                    {
                        // GroupID -1 means no group, so ungrouped buttons clear nothing. The loop
                        // also clears this button, and it is checked again right after.
                        if ((this.Parent.Childs[i].GroupID != -1 && this.Parent.Childs[i].GroupID == this.GroupID))
                        {
                            ((UBCtrlCheckBox)this.Parent.Childs[i]).Checked = false;
                        }
                    }
                }
                bChecked = true;
                if (this.Parent != null)
                {
                    this.Parent.Command(this.ID, 0, cursor);
                }

                cursor.DownControl = null;
                cursor.OverControl = null;
                cursor.NeedInvalidate = true;

                return true;
            }

            return false;
        }
    }
}
