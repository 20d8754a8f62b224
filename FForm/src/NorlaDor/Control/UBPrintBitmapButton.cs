/*
 * Draws a toolbar-style button in the custom control framework: a white rounded box, a border, a
 * faint overlay when disabled, then either a centred bitmap or the caption. Hover and press are
 * both detected by comparing the control with the cursor's DownControl and OverControl. Either one
 * switches the border colour, the icon and the caption colour. The constructor sets a small font
 * and one shared blue for the selected border and text, which the render methods read.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using NorlaDor.Control;

namespace NorlaDor.Control
{
    public class UBPrintBitmapButton : UBButton
    {
        public UBPrintBitmapButton()
        {
            FontSize = 7;
            SelectFontColor = Color.FromArgb(21, 126, 251);
            SelectBorderColor = Color.FromArgb(21, 126, 251);
        }

        public Bitmap Icon { get; set; }
        public Bitmap OverIcon { get; set; }
        public Bitmap DisableIcon { get; set; }

     

        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            Pen pen = new Pen(Color.FromArgb(0xCC, 0xD1, 0xD9));
            // The stored bounds are relative to the parent, and adding left and top turns them
            // into drawing coordinates.
            RectangleF rcBounds = base.rcBounds;
            SolidBrush brush = new SolidBrush(Color.FromArgb(0xFF, 0xFF, 0xFF));
            rcBounds.X += left;
            rcBounds.Y += top;
            using (GraphicsPath path = UBControl.GetRoundRect(rcBounds, 3.0f))
            {
                if (this == cursor.DownControl || this == cursor.OverControl)
                {
                    pen.Color = this.SelectBorderColor;
                }

                g.FillPath(brush, path);

                if (Enable == false)
                {
                    // An alpha of 10 lays a faint dark tint over the white fill rather than hiding
                    // it.
                    SolidBrush disableBrush = new SolidBrush(Color.FromArgb(10, 0, 0, 0));
                    g.FillPath(disableBrush, path);
                }

                if (this.Border == true)
                {
                    g.DrawPath(pen, path);
                }
            }
            if (Icon != null)
            {
                // Centres the bitmap at its own size: bounds X 10, width 40 and a 16-pixel icon
                // give 10 + 20 - 8 = 22. The position is truncated to whole pixels when drawn.
                var x = rcBounds.X + rcBounds.Width/2 - Icon.Width/2f;
                var y = rcBounds.Y + rcBounds.Height/2 - Icon.Height/2f;
                if (Enable == false)
                {
                    // Without a DisableIcon, the normal icon is kept while disabled.
                    if(DisableIcon!=null)
                      g.DrawImage(this.DisableIcon, (int)x, (int)y, DisableIcon.Width, DisableIcon.Height);
                    else
                      g.DrawImage(this.Icon, (int)x, (int)y, Icon.Width, Icon.Height);
                }
                else if (this == cursor.DownControl || this == cursor.OverControl)
                {
                    // When hovered or pressed, OverIcon is shown if it is set, otherwise the
                    // normal icon.
                    if(OverIcon!=null)
                      g.DrawImage(this.OverIcon, (int)x, (int)y, OverIcon.Width, OverIcon.Height);
                    else
                      g.DrawImage(this.Icon, (int)x, (int)y, Icon.Width, Icon.Height);
                }
                else
                    g.DrawImage(this.Icon, (int)x, (int)y, Icon.Width, Icon.Height);
            }
            else
                RenderCaption1(g, left, top, cursor);
        }
        /// <summary>
        /// Called from _Render when there is no Icon. It draws the caption bold and centred both
        /// ways, in the same shifted bounds, switching to SelectFontColor on hover or press.
        /// </summary>
        protected void RenderCaption1(Graphics g, float left, float top, UBCursor cursor)
        {
            RectangleF rcBounds = base.rcBounds;
            rcBounds.X += left;
            rcBounds.Y += top;
            Font font = new Font("맑은 고딕", FontSize, FontStyle.Bold);
            SolidBrush brush = new SolidBrush(TextColor);
            if (this == cursor.DownControl || this == cursor.OverControl)
            {
                brush.Color = this.SelectFontColor;
            }

            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;
            g.DrawString(Caption, font, brush, rcBounds, sf);
        }
    }
}
