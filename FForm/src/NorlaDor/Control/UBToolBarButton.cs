/*
 * A toolbar variant of UBButton that draws an icon above its caption. Normally it draws
 * ToolBarIcon with the caption in its usual colour. While pressed or hovered it draws OverIcon,
 * turns the caption blue and shows ToolTip just below the button. Is1024 switches to a 7 pt font
 * and SmallCaption. Dispose releases only ToolBarIcon.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorlaDor.Control
{
    public class UBToolBarButton : UBButton, IDisposable
    {
        protected float m_toolTipX = 0;

        protected float m_toolTipY = 0;

        public float toolButtonWidth;
        public float toolButtonSmallWidth;

        /// <summary>
        /// Shown by _Render while the button is hovered, and hidden both by the normal render and
        /// by Leave.
        /// </summary>
        protected UBToolTip toolTip = new UBToolTip();

        public string SmallCaption;

        public UBToolBarButton()
            : base()
        {
            this.Border = false;
            this.BackColor = Color.FromArgb(239, 242, 248);
            this.FontSize = 9;

            Is1024 = false;
        }

        public Bitmap ToolBarIcon
        {
            get;
            set;
        }

        public Bitmap OverIcon
        {
            get;
            set;
        }

        public string ToolTip
        {
            get;
            set;
        }

        public bool Is1024
        {
            get;
            set;
        }

        public void Dispose()
        {
            if (ToolBarIcon != null)
            {
                ToolBarIcon.Dispose();
            }
        }

        protected override void _Render(System.Drawing.Graphics g, float left, float top, UBCursor cursor)
        {
            SolidBrush brush = new SolidBrush(BackColor);

            Pen borderPen = new Pen(BorderColor);

            RectangleF rc = rcBounds;
            rc.X += left;
            rc.Y += top;

            // Tooltip anchor: the bottom-left corner of the button in drawing coordinates.
            m_toolTipX = rc.X;
            m_toolTipY = rc.Y + rc.Height;

            StringFormat sformat = new StringFormat();
            sformat.Alignment = StringAlignment.Center;
            sformat.LineAlignment = StringAlignment.Center;

            float fontSize = FontSize;

            if (Is1024)
            {
                fontSize = 7.0F;
            }

            Font font = new Font("맑은 고딕", fontSize);

            // Without an icon, rcText stays the whole button and the caption is centred in it.
            RectangleF rcText = rc;
            SolidBrush textBrush = new SolidBrush(controlTextColor);

            if (cursor.DownControl == this || cursor.OverControl == this)
            {
                if (OverIcon != null)
                {
                    // Splits the button into a 20 px caption strip ending 1 px above the bottom
                    // and an icon area of the height minus 25. The icon is centred in that area
                    // and pushed 7 px down. Example: a 60 px high button with a 24 px icon puts
                    // the icon at rc.Y + 17.5 - 12 + 7 = 12.5, cast to 12, and the caption from 39
                    // to 59.
                    RectangleF rcText1 = rc;
                    rcText.Height = 20;
                    rcText.Y = rcText.Y + rc.Height - 21;
                    rcText1.Height = rc.Height - 25;

                    float _x = rc.X + rc.Width / 2 - OverIcon.Width / 2;
                    float _y = rc.Y + rcText1.Height / 2 - OverIcon.Height / 2 + 7;

                    g.DrawImage(OverIcon, (int)_x, (int)_y, OverIcon.Width, OverIcon.Height);

                    textBrush.Color = Color.FromArgb(21, 126, 251);

                    if (string.IsNullOrEmpty(ToolTip) == false) 
                    {
                        toolTip.Tip = ToolTip;
                        // Show runs on every render while the button is hovered or pressed.
                        toolTip.Show((int)m_toolTipX, (int)m_toolTipY, 200, 30, cursor.Wnd);
                    }

                }
            }
            else
            {
                if (ToolBarIcon != null)
                {
                    RectangleF rcText1 = rc;
                    rcText.Height = 20;
                    rcText.Y = rcText.Y + rc.Height - 21;
                    rcText1.Height = rc.Height - 25;

                    float _x = rc.X + rc.Width / 2 - ToolBarIcon.Width / 2;
                    float _y = rc.Y + rcText1.Height / 2 - ToolBarIcon.Height / 2 + 7;

                    g.DrawImage(ToolBarIcon, (int)_x, (int)_y, ToolBarIcon.Width, ToolBarIcon.Height);

                    toolTip.Hide();
                }
            }

            if (Is1024)
            {
                // The previous hint is restored so later drawing on this Graphics is unaffected.
                var tr = g.TextRenderingHint;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                g.DrawString(this.SmallCaption, font, textBrush, rcText, sformat);
                g.TextRenderingHint = tr;
            }
            else
            {
                g.DrawString(this.Caption, font, textBrush, rcText, sformat);
            }
        }

        /// <summary>
        /// Does nothing; hover is handled in _Render.
        /// </summary>
        public void Over(UBCursor cursor)
        {

        }

        /// <summary>
        /// Hides the tooltip as soon as the cursor leaves, rather than waiting for the next render.
        /// </summary>
        public void Leave(UBCursor cursor)
        {
            toolTip.Hide();
        }
    }
}
