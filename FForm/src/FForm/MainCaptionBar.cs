/*
 * Draws the main window's caption bar with an optional logged-in user area, a setup shortcut and
 * the document title, which gets a "*" while the editor has unsaved changes. _Render works out
 * rcUserArea and rcSetup on each paint. _MouseMove, _LButtonDown and HitTestClient then test
 * pointer positions against those rectangles, so hover and clicks follow the last paint. Clicking
 * the user area opens a context menu whose single entry comes back to Command as id 1500. That
 * command locks the screen and loops a modal login dialog until it succeeds or is cancelled.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;
using NorlaDor.Control;
using NorlaDor;

namespace FForm
{
    public class MainCaptionBar : UBCtrlCaptionBar
    {
        public MainCaptionBar()
        {
            // The user area stays hidden until a caller sets ShowUser.
            ShowUser = false;
        }

        /// <summary>
        /// Screen areas of the user label and setup shortcut, stored during _Render and read by the
        /// mouse and hit-test handlers.
        /// </summary>
        protected RectangleF rcUserArea;
        protected RectangleF rcSetup;

        protected LoginDlg loginDlg = new LoginDlg();
        public FormModel Model { get; set; }

        protected override string OnCaptionCheck(string caption)
        {
            return caption;
        }

        public bool ShowUser { get; set; }
        protected string title { get; set; }
        public string Title { get { return title; } set { title = value; } }

        /// <summary>
        /// True when the configured toolbar list holds the setup entry. The setup shortcut is
        /// drawn, hovered and clicked only when this is false.
        /// </summary>
        protected bool CheckToolBarSetup()
        {
            if (Model.Config.ToolBars.Find(x => x == (int)FClient.ToolBar.setup) == (int)FClient.ToolBar.setup)
            {
                return true;
            }
            return false;
        }
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            base._Render(g, left, top, cursor);

            Font font = new Font("맑은 고딕", 10f);
            Font font2 = new Font("맑은 고딕", CaptionFontSize, CaptionBold ? FontStyle.Bold : FontStyle.Regular);
            SolidBrush solidBrush = new SolidBrush(Color.FromArgb(255, 255, 255));
            RectangleF rect = rcBounds;
            rect.X = captionRight;
            StringFormat stringFormat = new StringFormat();
            // The user area is right-aligned so it ends at captionRight. Its width is the measured
            // text plus 20, which leaves room for the icon drawn before the text.
            if (Model.Users.LoginUser != null && ShowUser)
            {
                string text = Model.Users.LoginUser.uname + " (" + Model.Users.LoginUser.userid + ")";
                SizeF sizeF = g.MeasureString(text, font);
                stringFormat.Alignment = StringAlignment.Near;
                stringFormat.LineAlignment = StringAlignment.Center;
                rect.X = captionRight - sizeF.Width - 20f;
                rect.Width = sizeF.Width + 20f;
                rect.Y += 3f;
                rect.Height -= 3f;
                if (bOverUserArea)
                {
                    RectangleF rc = rect;
                    rc.Inflate(3f, 0f);
                    using (GraphicsPath roundRect = UBControl.GetRoundRect(rc, 4f))
                    {
                        Pen pen = new Pen(Color.FromArgb(128, 128, 128));
                        pen.DashStyle = DashStyle.Dot;
                        g.DrawPath(pen, roundRect);
                    }
                }
                rcUserArea = rect;
                Bitmap iconUser = NorlaDor.Ysr.Properties.Resources.iconUser;
                g.DrawImage(iconUser, (int)rect.X, (int)(rect.Y + rect.Height / 2f - iconUser.Height / 2), iconUser.Width, iconUser.Height);
                rect.X += iconUser.Width;
                rect.Width -= iconUser.Width;
                g.DrawString(text, font, solidBrush, rect, stringFormat);
            }

            // The setup shortcut goes 50 left of rect.X, which is the user area's left edge when
            // shown and captionRight otherwise. Example: text width 30 and rect.X 800 give rcSetup
            // at 720, 50 wide.
            if (!CheckToolBarSetup())
            {
                string text = "설정";
                SizeF sizeF = g.MeasureString(text, font);
                stringFormat.Alignment = StringAlignment.Near;
                stringFormat.LineAlignment = StringAlignment.Center;
                rcSetup = rcBounds;
                rcSetup.X = rect.X - sizeF.Width - 50;
                rcSetup.Width = sizeF.Width + 20f;
                rcSetup.Y += 3f;
                rcSetup.Height -= 3f;
                if (bSetupArea)
                {
                    RectangleF rc = rcSetup;
                    rc.Inflate(3f, 0f);
                    using (GraphicsPath roundRect = UBControl.GetRoundRect(rc, 4f))
                    {
                        Pen pen = new Pen(Color.FromArgb(128, 128, 128));
                        pen.DashStyle = DashStyle.Dot;
                        g.DrawPath(pen, roundRect);
                    }
                }
                Bitmap setupIcon = NorlaDor.Ysr.Properties.Resources.iconSetup;
                g.DrawImage(setupIcon, (int)rcSetup.X, (int)(rcSetup.Y + rcSetup.Height / 2f - setupIcon.Height / 2), setupIcon.Width, setupIcon.Height);
                var rc1 = rcSetup;
                rc1.X += setupIcon.Width;
                rc1.Width -= setupIcon.Width;
                g.DrawString(text, font, solidBrush, rc1, stringFormat);
            }

            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.FormatFlags = StringFormatFlags.NoWrap;
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            RectangleF rect2 = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);
            // The title starts 30 past the measured caption text. Its width works out to
            // captionRight − rect2.X, so it stops where the right-side areas begin.
            SizeF sizeF2 = g.MeasureString(Caption, font);
            rect2.X += sizeF2.Width + 30f;
            rect2.Width = width - (width - captionRight) - rect2.X;
            if (Model.Mapper.Editor.IsModified() == true)
                g.DrawString("*" + Title, font2, solidBrush, rect2, stringFormat);
            else
                g.DrawString(Title, font2, solidBrush, rect2, stringFormat);
        }
        /// <summary>
        /// A user-area click turns the client point into screen coordinates for the popup. The menu
        /// dispatches to this bar, so its item 1500 reaches Command. This branch does not return,
        /// so the click still goes on to the setup check and the base handler. A setup click is
        /// sent to the main form and consumed.
        /// </summary>
        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            if (rcUserArea.Contains(px, py))
            {
                Win32.POINT point;
                point.X = (int)px;
                point.Y = (int)py;
                Win32.ClientToScreen(cursor.Wnd.Handle, ref point);
                UBContextMenu uBContextMenu = new UBContextMenu();
                uBContextMenu.Dispatcher = this;
                uBContextMenu.AddContextMenu(1500, "로그아웃", NorlaDor.Ysr.Properties.Resources.logout, NorlaDor.Ysr.Properties.Resources.logout_over);
                cursor.Popup.Show(point.X, point.Y, 150, (int)uBContextMenu.Bounds.Height, uBContextMenu);
            }
            if (!CheckToolBarSetup() && rcSetup.Contains(px, py))
            {
                cursor.MainForm.Command((int)FClient.ToolBar.setup, 0);
                return true;
            }
            return base._LButtonDown(px, py, cursor);
        }

        protected bool bOverUserArea { get; set; }
        protected bool bSetupArea { get; set; }
        /// <summary>
        /// Both hover flags are cleared on every move, then at most one is set. The user area is
        /// checked first, so it wins where the two overlap. Hits are consumed.
        /// </summary>
        protected override bool _MouseMove(float px, float py, UBCursor cursor)
        {
            bOverUserArea = false;
            bSetupArea = false;

            if (rcUserArea.Contains(px, py))
            {
                bOverUserArea = true;
                return true;
            }
            if (!CheckToolBarSetup() && rcSetup.Contains(px, py))
            {
                bSetupArea = true;
                return true;
            }
            return base._MouseMove(px, py, cursor);
        }
        protected override void _MouseLeave(UBCursor cursor)
        {
            bOverUserArea = false;
            bSetupArea = false;

            base._MouseLeave(cursor);
        }
        public override void Command(int id, int cmd, UBCursor cursor)
        {
            if (id == 1500)
            {
                // Dims the screen, hides the document and repaints the window and each child
                // control, so the content is covered before the modal login shows.
                UBForm.DarkScreen = true;
                Model.Mapper.Editor.HideDocument = 1;
                cursor.Wnd.Invalidate();

                for (int i = 0; i < cursor.Wnd.Controls.Count; i++)
                {
                    cursor.Wnd.Controls[i].Invalidate();
                }

                loginDlg.Clear();

                // Shows the dialog again after any result other than OK or Cancel. Cancel restores
                // the document flag but leaves the screen dark, then closes the window.
                while (true)
                {
                    loginDlg.Model = Model;
                    var result = loginDlg.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        break;
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        Model.Mapper.Editor.HideDocument = 0;
                        UBForm.DarkScreen = true;
                        cursor.Wnd.Close();
                        return;
                    }
                }

                Model.Mapper.Editor.HideDocument = 0;
                // After a successful login, design mode is on only for an employee login. Then the
                // screen is un-dimmed and repainted.
                Model.Mapper.Editor.EnableDesignMode = Model.Users.EmployLogin ? true : false;
                UBForm.DarkScreen = false;
                for (int i = 0; i < cursor.Wnd.Controls.Count; i++)
                {
                    cursor.Wnd.Controls[i].Invalidate();
                }
            }

            // Every command, 1500 included, also goes to the base caption bar.
            base.Command(id, cmd, cursor);
        }

        public void BringToTopLogin()
        {
            loginDlg.BringToFront();
        }
        /// <summary>
        /// Counts the bar as client area only over visible children, the user area and, when shown,
        /// the setup area. The rest of the bar is left for the base caption handling.
        /// </summary>
        public override bool HitTestClient(float px, float py)
        {
            for (int i = 0; i < Childs.Count; i++)
            {
                if (Childs[i].Visible && Childs[i].Contains(px, py)) return true;
            }
            if (rcUserArea.Contains(px, py)) return true;
            if (!CheckToolBarSetup() && rcSetup.Contains(px, py)) return true;
            return false;
        }

        public void UnlockScreen()
        {
            loginDlg.UnlockScreen();
        }
    }
}
