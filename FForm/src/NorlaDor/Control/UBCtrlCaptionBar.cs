/*
 * Draws a window title bar with a fill, border, icon or caption text, and up to three system
 * buttons on the right. Create adds the buttons right to left, skipping those whose Enable flag is
 * off, so the flags must be set before Create. RefreshLayout then repositions the buttons at 46 px
 * each and records where caption text has to end. Button clicks come back through Command by child
 * id and are forwarded to the main form as the negative ID_ constants.
 */
using System;
using System.Linq;
using System.Drawing;

namespace NorlaDor.Control
{
    public class UBCtrlCaptionBar : UBControl
    {
        /// <summary>
        /// Command ids sent to cursor.MainForm; the buttons themselves use ids 10, 20 and 30.
        /// </summary>
        public const int ID_CLOSE = -100;
        public const int ID_MAXIMIZE = -110;
        public const int ID_MINIMIZE = -120;

        protected float captionRight = 0.0f;
        protected UBSysButton closeButton = new UBSysButton();
        protected UBSysButton maximizeButton = new UBSysButton();
        protected UBSysButton minimizeButton = new UBSysButton();

        public UBCtrlCaptionBar()
        {
            closeButton.buttonType = UBSysButton.UBSysButtonType.Close;
            maximizeButton.buttonType = UBSysButton.UBSysButtonType.Maximize;
            minimizeButton.buttonType = UBSysButton.UBSysButtonType.Minimize;

            // Both default to on; turning one off after Create only hides the button at render
            // time.
            EnableMaximize = true;
            EnableMinimize = true;

            CaptionColor = Color.FromArgb(39, 45, 82);
            CaptionBorderColor = Color.FromArgb(34, 34, 34);
            CaptionTextColor = Color.FromArgb(255, 255, 255);
            CaptionAligment = StringAlignment.Near;
            CaptionFontSize = 11.0f;
            CaptionBold = true;
        }

        public UBSysButton CloseButton
        {
            get { return closeButton; }
        }

        public UBSysButton MaximizeButton
        {
            get { return maximizeButton; }
        }

        public UBSysButton MinimizeButton
        {
            get { return minimizeButton; }
        }

        public bool CaptionBold
        {
            get;
            set;
        }

        public bool EnableMaximize
        {
            get;
            set;
        }

        public bool EnableMinimize
        {
            get;
            set;
        }

        public Color CaptionColor
        {
            get;
            set;
        }

        public Color CaptionBorderColor
        {
            get;
            set;
        }

        public Color CaptionTextColor
        {
            get;
            set;
        }

        public float CaptionFontSize
        {
            get;
            set;
        }

        public StringAlignment CaptionAligment
        {
            get;
            set;
        }

        public override void Create(int id, float px, float py, float pwidth, float pheight)
        {
            base.Create(id, px, py, pwidth, pheight);

            // Buttons are packed from the right edge in 30 px steps, each 25 px wide: close first,
            // then maximize, then minimize.
            pwidth -= 30.0f;
            closeButton.Create(10, pwidth, 0.0f, 25.0f, pheight);
            AddControl(closeButton);

            if (EnableMaximize)
            {
                pwidth -= 30.0f;
                maximizeButton.Create(20, pwidth, 0.0f, 25.0f, pheight);
                AddControl(maximizeButton);
            }

            if (EnableMinimize)
            {
                pwidth -= 30.0f;
                minimizeButton.Create(30, pwidth, 0.0f, 25.0f, pheight);
                AddControl(minimizeButton);
            }
        }

        protected override void RefreshLayout()
        {
            // Vertical offset centres the button by its current height, and each button then gets
            // the full bar height.
            float fyy = rcBounds.Height / 2.0f - closeButton.height / 2.0f;
            float fxx = rcBounds.Width - 46.0f;
            closeButton.SetBounds(fxx, fyy, 46.0f, rcBounds.Height);
            if (EnableMaximize)
            {
                fxx -= 46.0f;
                maximizeButton.SetBounds(fxx, fyy, 46.0f, rcBounds.Height);
            }
            if (EnableMinimize)
            {
                fxx -= 46.0f;
                minimizeButton.SetBounds(fxx, fyy, 46.0f, rcBounds.Height);
            }
            // Right end of the caption area, 10 px left of the leftmost button. For example, with
            // width 300 and all buttons on, close sits at 254, maximize at 208, minimize at 162,
            // so captionRight is 152.
            captionRight = fxx - 10.0f;
        }

        public Bitmap CaptionImage
        {
            get;
            set;
        }

        public string Caption
        {
            get;
            set;
        }

        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            Pen penBorder = new Pen(CaptionBorderColor);
            SolidBrush brush = new SolidBrush(CaptionColor);

            RectangleF rc = this.rcBounds;
            rc.X += left;
            rc.Y += top;

            g.FillRectangle(brush, rc.X, rc.Y, rc.Width, rc.Height);

            // Disabled buttons are hidden on every draw, which also keeps them out of
            // HitTestClient.
            if (EnableMinimize == false)
            {
                minimizeButton.Visible = false;
            }

            if (EnableMaximize == false)
            {
                maximizeButton.Visible = false;
            }

            // An image takes precedence over the caption text and is drawn at its natural size, 20
            // px in and 8 px down.
            if (CaptionImage != null)
            {
                RectangleF rcIcon = rc;
                rcIcon.X += 20;
                rcIcon.Y += 8;
                rcIcon.Width = CaptionImage.Width;
                rcIcon.Height = CaptionImage.Height;
                g.DrawImage(CaptionImage, (int)rcIcon.X, (int)rcIcon.Y, (int)rcIcon.Width, (int)rcIcon.Height);
            }
            else if (String.IsNullOrEmpty(Caption) == false)
            {
                Font fontCaption = new Font("맑은 고딕", CaptionFontSize, CaptionBold ? FontStyle.Bold : FontStyle.Regular);

                RectangleF rcCaption = rc;

                StringFormat stringFormat = new StringFormat();
                stringFormat.LineAlignment = StringAlignment.Center;
                stringFormat.Alignment = CaptionAligment;

                // Near alignment indents 20 px for bold text and 12 px for regular; Far ends the
                // text rectangle at captionRight so it stops before the buttons; Center uses the
                // full width.
                switch (CaptionAligment)
                {
                    case StringAlignment.Near:
                        if (CaptionBold)
                        {
                            rcCaption.X += 20;
                        }
                        else
                        {
                            rcCaption.X += 12;
                        }
                        break;
                    case StringAlignment.Far:
                        rcCaption.Width = captionRight;
                        break;
                }

                SolidBrush brushCaption = new SolidBrush(CaptionTextColor);

                // Subclasses can change the shown text through OnCaptionCheck without touching
                // Caption.
                string szCaption = OnCaptionCheck(Caption);

                g.DrawString(szCaption, fontCaption, brushCaption, rcCaption, stringFormat);
            }

            g.DrawRectangle(penBorder, x, y, width - 1, height);

            // Children are drawn after the fill and border so the buttons appear on top.
            for (int i = 0; i < Childs.Count; i++)
            {
                if (Childs[i].Visible)
                {
                    Childs[i].Render(g, left, top, cursor);
                }
            }
        }

        public override void Command(int id, int cmd, UBCursor cursor)
        {
            // Maps the child button ids from Create to the main form's window commands; any other
            // id is ignored.
            switch (id)
            {
                case 10:
                    cursor.MainForm.Command(ID_CLOSE, 0);
                    break;
                case 20:
                    cursor.MainForm.Command(ID_MAXIMIZE, 0);
                    break;
                case 30:
                    cursor.MainForm.Command(ID_MINIMIZE, 0);
                    break;
            }
        }

        /// <summary>
        /// Reports a client hit only over a visible child button, so the rest of the bar is not
        /// counted as client area.
        /// </summary>
        public override bool HitTestClient(float px, float py)
        {
            for (int i = 0; i < Childs.Count; i++)
            {
                if (Childs[i].Visible)
                {
                    if (Childs[i].Contains(px, py))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Hook for subclasses to adjust the caption before drawing; the base returns it unchanged.
        /// </summary>
        protected virtual string OnCaptionCheck(string caption)
        {
            return caption;
        }
    }
}
