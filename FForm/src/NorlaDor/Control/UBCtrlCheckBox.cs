/*
 * Draws a check box as a 16-pixel rounded square, vertically centred at the left edge with the
 * caption to its right, and toggles Checked on a completed click. When checked, the square is
 * filled and carries a tick. A disabled control is greyed, and it is shown unchecked while
 * disabled if UncheckWhenDisable is set, without changing the stored state. Each toggle sends
 * Command code 0 to the parent.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Dapper;

namespace NorlaDor.Control
{
    public class UBCtrlCheckBox : UBButton
    {
        /// <summary>
        /// Protected so UBCtrlRadioButton can draw from it and set it directly.
        /// </summary>
        protected bool bChecked;
        public bool Checked
        {
            get { return bChecked; }
            set { bChecked = value; }
        }

        public UBCtrlCheckBox()
        {
            bChecked = false;
            UncheckWhenDisable = false;
        }

        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            RectangleF rcScreen = this.ConvertToScreen(this.rcBounds, left, top, cursor.ZoomFactor);
            RectangleF rcc = rcScreen;
            // Centres the box vertically. For example, a 30-pixel-high control at Y 100 puts the
            // box at 100 + 15 - 8 = 107.
            rcc.Y = rcScreen.Y + (rcScreen.Height / 2.0f) - 8.0f;
            rcc.Width = 16.0f;
            rcc.Height = 16.0f;

            RectangleF rctxt = rcScreen;
            // The caption starts 21 pixels right of the control's left edge (16 for the box plus a
            // 5-pixel gap) and is nudged down 1 pixel.
            float foDiff = (rcc.Width + 5.0f);
            rctxt.X += foDiff;
            rctxt.Width -= foDiff;
            rctxt.Y += 1;

            

            Font cFont = new Font("맑은 고딕", 9.0f);
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            SolidBrush txtbrush = new SolidBrush(textColor);

            // ch is the state as displayed; bChecked itself is never altered by drawing.
            bool ch = bChecked;
            if(Enable == false && UncheckWhenDisable)
            {
                ch = false;
            }

            using (GraphicsPath path = UBControl.GetRoundRect(rcc, 8))
            {
                if (ch)
                {
                    Pen p = new Pen(Color.FromArgb(255, 255, 255), 2);
                    SolidBrush fb = new SolidBrush(Color.FromArgb(21, 126, 251));
                    if(Enable== false)
                    {
                        fb.Color = Color.FromArgb(181, 188, 200);
                    }
                    g.FillPath(fb, path);

                    p.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                    p.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                    float cx = rcc.X + rcc.Width / 2.0f;
                    float cy = rcc.Y + rcc.Height / 2.0f;
                    // The tick is two round-capped strokes set around the box centre: a short one
                    // going down-right, then a longer one going up-right.
                    g.DrawLine(p, cx - 4, cy-1, cx-2, cy + 2);
                    g.DrawLine(p, cx-2, cy + 2, cx + 3, cy - 4);
                }
                else
                {
                    Pen p = new Pen(Color.FromArgb(181, 188, 200));
                    g.DrawPath(p, path);
                }
            }

            
            if (Enable == false)
            {
                txtbrush.Color = Color.FromArgb(181, 188, 200);
            }
            g.DrawString(Caption, cFont, txtbrush, rctxt, format);
        }
        /// <summary>
        /// Affects drawing only. Checked keeps its value while the control is disabled.
        /// </summary>
        public bool UncheckWhenDisable
        {
            get;set;
        }
        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            // Toggles only when the press started on this control and the release lands inside it
            // while visible and enabled. Dragging off before releasing changes nothing.
            if (this.bVisible && this.bEnable && Contains(px,py) && cursor.DownControl == this)
            {
                bChecked = !bChecked;
                if (this.Parent != null)
                {
                    this.Parent.Command(this.ID, 0, cursor);
                }

                // Clears the cursor's pressed and hovered controls and asks for a repaint once the
                // click is consumed.
                cursor.DownControl = null;
                cursor.OverControl = null;
                cursor.NeedInvalidate = true;

                return true;
            }
            return false;
        }
    }
}
