/*
 * Draws a rounded, clickable button onto a shared surface and turns a press followed by a release
 * on the same button into a command. The mouse handlers record state in the shared UBCursor:
 * DownControl for the pressed button and OverControl for the hovered one. The render code reads
 * that state to switch to the highlight colours. A button set as the cursor's ButtonMainControl is
 * also shown highlighted while nothing is pressed or hovered, until the mouse moves over a button.
 */
using System.Drawing.Drawing2D;
using System.Drawing;


namespace NorlaDor.Control
{
    public class UBButton : UBControl
    {
        public UBButton()
        {
            FontSize = 9;

            Border = true;
            BackColor = Color.FromArgb(255,255,255);
            TextColor = controlTextColor;
            BorderColor = Color.FromArgb(204, 209, 217);

            SelectColor = Color.FromArgb(21, 126, 251);
            SelectBorderColor = Color.FromArgb(204, 209, 217);
            SelectFontColor = Color.FromArgb(255, 255, 255);
        }

        public bool Border { get; set; }
        public Color BackColor { get; set; }
        public Color SelectColor { get; set; }
        public Color SelectBorderColor { get; set; }
        public Color SelectFontColor { get; set; }
        public Color TextColor { get; set; }
        public Color BorderColor { get; set; }


        public string Caption { get; set; }
        public float FontSize { get; set; }

        /// <summary>
        /// left and top are the parent's screen offset. rcBounds is in the parent's coordinates, so
        /// adding the two gives where to draw.
        /// </summary>
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            SolidBrush brush = new SolidBrush(BackColor);
            Pen pen = new Pen(BorderColor);

            RectangleF rcScreen = rcBounds;
            rcScreen.X += left;
            rcScreen.Y += top;


            // Corner arcs use 6 px squares, which gives a 3 px corner radius.
            using (GraphicsPath path = GetRoundRect(rcScreen, 6))
            {
                if (cursor.DownControl == this || cursor.OverControl == this)
                {
                    brush.Color = SelectColor;
                    pen.Color = SelectBorderColor;
                }
                else if (cursor.ButtonMainControl == this && cursor.DownControl == null && cursor.OverControl == null)
                {
                    brush.Color = SelectColor;
                    pen.Color = SelectBorderColor;
                }
                    
                g.FillPath(brush, path);

                
                // The caption is drawn between the fill and the border so the outline stays on top
                // of the text.
                RenderCaption(g, left, top, cursor);


                if (Border)
                {
                    g.DrawPath(pen, path);
                }
            }
        }

        protected virtual void RenderCaption(Graphics g, float left, float top, UBCursor cursor)
        {
            RectangleF rcScreen = rcBounds;
            rcScreen.X += left;
            rcScreen.Y += top;

            // A new font is built from FontSize on each paint, so a change to FontSize takes
            // effect on the next render.
            Font captionFont = new Font("맑은 고딕", FontSize);
            SolidBrush fontBrush = new SolidBrush(TextColor);
            if (cursor.DownControl == this || cursor.OverControl == this)
            {
                fontBrush.Color = SelectFontColor;
            }
            else if (cursor.ButtonMainControl == this && cursor.DownControl == null && cursor.OverControl == null)
            {
                fontBrush.Color = SelectFontColor;
            }

            StringFormat fmt = new StringFormat();
            fmt.LineAlignment = StringAlignment.Center;
            fmt.Alignment = StringAlignment.Center;

            g.DrawString(Caption, captionFont, fontBrush, rcScreen, fmt);
        }

        


        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            // px and py arrive in the parent's coordinates, the same space as rcBounds, so
            // Contains can test them directly.
            if (bVisible && bEnable && Contains(px,py))
            {
                cursor.DownControl = this;
                cursor.NeedInvalidate = true;
                return true;
            }

            return false;
        }

        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {

            // A click counts only when the release lands on the same button that took the press. A
            // press on one button and a release on another does nothing here.
            if (bVisible && bEnable && Contains(px, py) && cursor.DownControl == this)
            {
                // The command goes to the parent control with this button's ID and 0, the click
                // command. A button with no parent sends it to the cursor's main form instead.
                if (this.Parent != null)
                {
                    this.Parent.Command(ID, 0, cursor);
                }
                else
                {
                    cursor.MainForm.Command(ID, 0);
                }

                // Clearing the pressed and hovered state drops the highlight on the repaint that
                // NeedInvalidate requests.
                cursor.DownControl = null;
                cursor.OverControl = null;
                cursor.NeedInvalidate = true;
                return true;
            }

            return false;
        }

        protected override bool _MouseMove(float px, float py, UBCursor cursor)
        {

            if (bVisible && bEnable && Contains(px, py))
            {
                cursor.OverControl = this;
                cursor.NeedInvalidate = true;
                // Hovering any button ends the default-button highlight for the cursor's main
                // button.
                cursor.ButtonMainControl = null;
                return true;
            }
            
            return false;
        }

        protected override void _MouseLeave(UBCursor cursor)
        {

            // Leaving clears press and hover so no button stays highlighted, and a later release
            // will not count as a click.
            cursor.DownControl = null;
            cursor.OverControl = null;
        }
    }
}
