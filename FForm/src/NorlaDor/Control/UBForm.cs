/*
 * Provides a WinForms base window that paints itself and a list of lightweight drawn controls, and
 * routes mouse, wheel and key input to those controls through a shared cursor object. The Standard
 * entries in ctrls are painted in list order by Render and receive mouse events from the On*
 * overrides. The cursor's OverControl, DownControl, MouseWheelControl, KeyControl and
 * NeedInvalidate members record which control is hovered, pressed, scrolled or receiving keys, and
 * whether a repaint is owed. WndProc replaces the non-client hit test so that edges resize the
 * window, CaptionArea drags it and drawn controls stay clickable. Derived forms fill in the
 * virtual hooks for layout, extra painting, Enter, copy-data messages and window-rect adjustment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace NorlaDor.Control
{
    public class UBForm : Form, IButtonControl
    {
        /// <summary>
        /// Assigned to every Standard control added through AddControl and passed to each control
        /// call. The mouse and key handlers dereference it without a null check, so it must be
        /// non-null before input arrives.
        /// </summary>
        protected UBCursor cursor;
        /// <summary>
        /// Controls are painted and given mouse events from index 0 upward, so later entries paint
        /// over earlier ones. Only ControlType.Standard entries are cast to UBControl and used;
        /// other entries are kept in the list but ignored by rendering and input.
        /// </summary>
        protected List<UBIControl> ctrls = new List<UBIControl>();

        protected UBPopupCtrl m_popup;

        /// <summary>
        /// While true, Escape closes the form, both from OnPreviewKeyDown and through PerformClick,
        /// which runs because the form is its own CancelButton.
        /// </summary>
        protected bool PreviewEscape = true;
        protected bool PreviewReturn = false;

        /// <summary>
        /// Set by OnKeyDown when the cursor's KeyControl consumed a key, so that the matching
        /// KeyPress and KeyUp are swallowed. OnKeyUp clears it again.
        /// </summary>
        protected bool bIgnoreKey = false;

        private const int WM_NCLBUTTONDBLCLK = 0xA3;
        #region ctor
        public UBForm()
        {
            // KeyPreview lets the form see keys before the focused child. The Escape, Enter and
            // KeyControl routing below depends on this.
            this.KeyPreview = true;
            // Registering the form as its own cancel button makes Escape call PerformClick.
            this.CancelButton = this;
            SizeFix = false;
            IsAllowMax = false;

            this.InitializeComponent();

            // The designer combo box is moved far off-screen so it is not seen, yet it still
            // exists for the popup control built on it next.
            comboBox1.Location = new Point(-1000, -1000);
            m_popup = new UBPopupCtrl(comboBox1);
            // DarkScreen is static, so creating any UBForm turns the overlay off for all
            // instances.
            DarkScreen = false;
            BackFormColor = Color.FromArgb(250, 251, 253);
        }

        /// <summary>
        /// Standard controls are given the form's cursor before being appended, so they share
        /// hover, press and key state with the form.
        /// </summary>
        protected void AddControl(UBIControl ctrl)
        {
            if (ctrl.CtrlType == ControlType.Standard)
            {
                ((UBControl)ctrl).Cursor = this.cursor;
            }
            ctrls.Add(ctrl);
        }

        /// <summary>
        /// Only Standard controls are searched. The first reference-equal match is removed and any
        /// later duplicate stays; entries of other types are never removed here.
        /// </summary>
        protected void RemoveControl(UBIControl ctrl)
        {
            if(ctrl.CtrlType == ControlType.Standard)
            {
                for(int i=0;i<ctrls.Count;i++)
                {
                    if(ctrls[i] == ctrl)
                    {
                        ctrls.RemoveAt(i);
                        break;
                    }
                }
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// When false, WndProc drops non-client double-clicks, so double-clicking the caption does
        /// not maximize the window.
        /// </summary>
        protected bool IsAllowMax
        {
            get; set;
        }
        /// <summary>
        /// When true, OnNcHitTest turns every edge and corner result into HTCLIENT so the window
        /// cannot be resized. Only HTCAPTION survives, so the window can still be dragged.
        /// </summary>
        public bool SizeFix
        {
            get;
            set;
        }
        #endregion

        #region IButtonControl Impl
        public void NotifyDefault(bool value)
        {
        }

        /// <summary>
        /// Runs for Escape because the form is its own CancelButton; it closes the form only while
        /// PreviewEscape is true.
        /// </summary>
        public void PerformClick()
        {
            if(this.PreviewEscape)
            {
                this.Close();
            }
        }

        DialogResult IButtonControl.DialogResult
        {
            get
            {
                return DialogResult;
            }
            set
            {
                DialogResult = value;
            }
        }
        #endregion
        protected override void OnPaint(PaintEventArgs e)
        {
            Render(e.Graphics);
        }

        public Color BackFormColor
        {
            get;
            set;
        }

        /// <summary>
        /// A single flag shared by all UBForm instances. When set, Render lays a translucent black
        /// layer over everything except the frame.
        /// </summary>
        public static bool DarkScreen
        {
            get;
            set;
        }
        /// <summary>
        /// Paints in fixed layers: background fill, _RenderBack, each Standard control in list
        /// order, _RenderTop, the optional dark overlay, and finally a two-pixel frame, drawn last
        /// so nothing covers it.
        /// </summary>
        protected void Render(Graphics g)
        {
            Pen pp = new Pen(Color.FromArgb(60, 0, 0, 0), 1);
            Pen wp = new Pen(Color.FromArgb(160, 160, 160), 1);
            SolidBrush b = new SolidBrush(this.BackFormColor);

            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.FillRectangle(b, 0, 0, Width, Height);
            _RenderBack(g);
            for(int i=0;i<this.ctrls.Count;i++)
            {
                if(ctrls[i].CtrlType == ControlType.Standard)
                {
                    ((UBControl)ctrls[i]).Render(g, 0, 0, cursor);
                }
            }
            _RenderTop(g);
            if (DarkScreen)
            {
                SolidBrush ds = new SolidBrush(Color.FromArgb(100, 0, 0, 0));
                g.FillRectangle(ds, 0, 0, Width, Height);
            }
            // The inner frame is inset by one pixel. For a width of 300 it spans x 1 to 298,
            // inside the outer gray line at x 0 to 299.
            g.DrawRectangle(pp, 1, 1, this.Width - 3, this.Height - 3);
            g.DrawRectangle(wp, 0, 0, this.Width - 1, this.Height - 1);
        }

        public void InitPos(Rectangle rc)
        {
            SetBounds(rc.Left, rc.Top, rc.Width, rc.Height);
        }

        protected virtual void _RenderBack(Graphics g)
        {
        }

        protected virtual void _RenderTop(Graphics g)
        {
        }

        /// <summary>
        /// A rectangle in client coordinates. Points inside it that no control claims are reported
        /// as HTCAPTION, so dragging there moves the window.
        /// </summary>
        public RectangleF CaptionArea { get; set; }
        /// <summary>
        /// Sorts a screen point into a 3x3 grid of edge, corner and client codes, using an 8-pixel
        /// band along each edge of the window rectangle. Example: with the window spanning x 100 to
        /// 500, x 104 gives column 0 (left), x 495 gives column 2 (right) and x 300 stays in column
        /// 1. Client points are then offered to the controls and to CaptionArea.
        /// </summary>
        protected virtual IntPtr OnNcHitTest(IntPtr hWnd, int x, int y)
        {
            HitTestValue value = HitTestValue.HTOBJECT;
            short Row = 1, Col = 1;
            const int PADDING = 8;
            int X = x;
            int Y = y;

            // Points outside the form's bounds return -1, the Win32 HTTRANSPARENT code.
            if(X < Left || X > Left + Width || Y < Top || Y > Top + Height)
            {
                return new IntPtr(-1);
            }
            Win32.POINT scpos = new Win32.POINT(x, y);

            Win32.RECT wrect;
            Win32.GetWindowRect(hWnd, out wrect);
            // This hook runs on every hit test, after the window rectangle has already been read.
            OnAdjustWindowRect();
            if (scpos.Y >= wrect.Top && scpos.Y < wrect.Top + PADDING)
            {
                Row = 0;
            }
            else if (scpos.Y < wrect.Bottom && scpos.Y >= wrect.Bottom - PADDING)
            {
                Row = 2;
            }
            if (scpos.X >= wrect.Left && scpos.X < wrect.Left + PADDING)
            {
                Col = 0;
            }
            if (scpos.X < wrect.Right && scpos.X >= wrect.Right - PADDING)
            {
                Col = 2;
            }

            HitTestValue[,] hitTests = new HitTestValue[,]
            {
                {HitTestValue.HTTOPLEFT, HitTestValue.HTTOP, HitTestValue.HTTOPRIGHT},
                {HitTestValue.HTLEFT, HitTestValue.HTCLIENT, HitTestValue.HTRIGHT},
                {HitTestValue.HTBOTTOMLEFT, HitTestValue.HTBOTTOM, HitTestValue.HTBOTTOMRIGHT}
            };

            value = hitTests[Row, Col];
            if (value == HitTestValue.HTCLIENT)
            {            
                // Without a cursor, client points stay HTCLIENT and neither the controls nor
                // CaptionArea are consulted.
                if(cursor != null)
                {
                    Win32.ScreenToClient(hWnd, ref scpos);
                    // Recorded before the states are cleared, so the form repaints only if a hover
                    // or press state is actually dropped.
                    bool bChange = cursor.OverControl != null || cursor.DownControl != null;
                    for(int i=0;i<ctrls.Count;i++)
                    {
                        if (ctrls[i].CtrlType != ControlType.Standard)
                            continue;
                        // A control under the point keeps it as client area so that control
                        // receives the mouse. The early return also skips the caption and SizeFix
                        // checks.
                        if(((UBControl)ctrls[i]).HitTestClient(scpos.X, scpos.Y) == true)
                        {
                            return new IntPtr((int)HitTestValue.HTCLIENT);
                        }
                    }
                    // No control is under the point, so stale hover and press state is cleared.
                    cursor.OverControl = null;
                    cursor.DownControl = null;
                    if(bChange == true)
                    {
                        this.Refresh();
                    }

                    if (CaptionArea.Contains(scpos.X, scpos.Y))
                    {
                        value = HitTestValue.HTCAPTION;
                    }
                }
            }

            if (SizeFix == true)
            {
                if(value != HitTestValue.HTCAPTION)
                {
                    return new IntPtr((int)HitTestValue.HTCLIENT);
                }
            }

            return new IntPtr((int)value);
        }

        protected override void WndProc(ref Message m)
        {
            Win32.POINT scpos;
            int Msg = m.Msg;
            // A non-client double-click is swallowed before the base handler runs when maximizing
            // is not allowed.
            if (Msg == WM_NCLBUTTONDBLCLK)
            {
                if(IsAllowMax == false)
                {
                    return;
                }
                this.Invalidate();

            }

            // Base processing runs first, and the cases below overwrite its result.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case Win32.WM_ERASEBKGND:
                    // The erase result is set to 0 after the base handler has run; Render fills
                    // the whole form on paint.
                    m.Result = new IntPtr(0);
                    break;
                case Win32.WM_NCHITTEST:
                    // The point comes from the current cursor position, not from the message's
                    // lParam.
                    Win32.GetCursorPos(out scpos);
                    m.Result = this.OnNcHitTest(m.HWnd, scpos.X, scpos.Y);
                    break;
                case Win32.WM_COPYDATA:
                    Win32.COPYDATASTRUCT cds = (Win32.COPYDATASTRUCT)m.GetLParam(typeof(Win32.COPYDATASTRUCT));
                    // The payload is trimmed of trailing whitespace and split on '|'. For example,
                    // "A|B " gives ["A", "B"].
                    string[] args = cds.lpData.TrimEnd().Split('|');
                    OnReceiveCopyData(args);
                    break;

            }
        }

        protected virtual void OnReceiveCopyData(string[] args)
        {

        }

        #region event handler
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                LButtonDown(e.X, e.Y);
            }
            else if (e.Button == MouseButtons.Right)
            {
                RButtonDown(e.X, e.Y);
            }
            // The form repaints only if a control raised NeedInvalidate during the press; the flag
            // is cleared afterwards.
            if (cursor.NeedInvalidate)
            {
                Invalidate();
                cursor.NeedInvalidate = false;
            }
        }

        /// <summary>
        /// Clears the pressed control, then offers the press to every Standard control, with no
        /// early stop. Returns true if any control reported handling it.
        /// </summary>
        protected bool LButtonDown(int x, int y)
        {
            bool bRet = false;
            cursor.DownControl = null;
            for(int i=0;i<ctrls.Count;i++)
            {
                if(ctrls[i].CtrlType == ControlType.Standard)
                {
                    bRet |= ((UBControl)ctrls[i]).LButtonDown(x, y, cursor);
                }
            }
            return bRet;
        }
        protected bool RButtonDown(int x, int y)
        {
            bool bRet = false;
            cursor.DownControl = null;
            for (int i = 0; i < ctrls.Count; i++)
            {
                if(ctrls[i].CtrlType == ControlType.Standard)
                {
                    bRet |= ((UBControl)ctrls[i]).RButtonDown(x, y, cursor);
                }
            }
            return bRet;
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                LButtonUp(e.X, e.Y);
            }
            else if (e.Button == MouseButtons.Right)
            {
                RButtonUp(e.X, e.Y);
            }
            // After a release the hover state is dropped and the form always repaints, so
            // NeedInvalidate is cleared without being checked.
            cursor.OverControl = null;
            Invalidate();
            cursor.NeedInvalidate = false;
        }

        /// <summary>
        /// Every Standard control sees the release. Afterwards the pressed and hover states are
        /// cleared whatever the controls reported.
        /// </summary>
        protected bool LButtonUp(int x, int y)
        {
            bool bRet = false;
            UBIControl oldControl = cursor.DownControl;
            for (int i = 0; i < ctrls.Count; i++)
            {
                if(ctrls[i].CtrlType == ControlType.Standard)
                {
                    bRet |= ((UBControl)ctrls[i]).LButtonUp(x, y, cursor);
                }
            }
            cursor.OverControl = null;
            cursor.DownControl = null;
            return bRet;
        }
        protected bool RButtonUp(int x, int y)
        {
            bool bRet = false;
            UBIControl oldControl = cursor.DownControl;
            for (int i = 0; i < ctrls.Count; i++)
            {
                if(ctrls[i].CtrlType == ControlType.Standard)
                {
                    bRet |= ((UBControl)ctrls[i]).RButtonUp(x, y, cursor);
                }
            }
            cursor.OverControl = null;
            cursor.DownControl = null;
            return bRet;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            bool bRet = false;
            base.OnMouseMove(e);
            // Both are reset before dispatch, so only a control under the pointer now can claim
            // hover or wheel focus.
            cursor.MouseWheelControl = null;
            cursor.OverControl = null;
            for (int i = 0; i < ctrls.Count; i++)
            {
                if(ctrls[i].CtrlType == ControlType.Standard)
                {
                    bRet |= ((UBControl)ctrls[i]).MouseMove(e.X, e.Y, cursor);
                }
            }
            if(cursor.NeedInvalidate == true)
            {
                Invalidate();
                cursor.NeedInvalidate = false;
            }
            else
            {
                // The form also repaints when nothing is hovered, so a highlight left on a
                // previously hovered control is erased.
                if(cursor.OverControl == null)
                {
                    Invalidate();
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RefreshLayout();
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            cursor.OverControl = null;
            // A control that claimed the wheel during the last move gets the delta alone;
            // otherwise every Standard control is offered it.
            if (cursor.MouseWheelControl != null)
            {
                cursor.MouseWheelControl.MouseWheel(e.Delta, cursor);
                Invalidate();
            }
            else
            {
                for (int i = 0; i < ctrls.Count; i++)
                {
                    if(ctrls[i].CtrlType == ControlType.Standard)
                    {
                        ((UBControl)ctrls[i]).MouseWheel(e.Delta, cursor);
                    }
                }
                if (cursor.NeedInvalidate == true)
                {
                    Invalidate();
                    cursor.NeedInvalidate = false;
                }
                else
                {
                    if (cursor.OverControl == null)
                    {
                        Invalidate();
                    }
                }
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            // Each Standard control is told the pointer left, before the base event is raised.
            for(int i =0;i<ctrls.Count;i++)
            {
                if(ctrls[i].CtrlType == ControlType.Standard)
                {
                    ((UBControl)ctrls[i]).MouseLeave(cursor);
                }
            }
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button == MouseButtons.Left)
            {
                LButtonDblClk(e.X, e.Y);
            }
            if (cursor.NeedInvalidate)
            {
                Invalidate();
                cursor.NeedInvalidate = false;
            }
        }

        /// <summary>
        /// Only the left button is handled. Every Standard control sees the double-click, then
        /// hover and press state are cleared.
        /// </summary>
        protected bool LButtonDblClk(int x, int y)
        {
            bool bRet = false;
            for (int i = 0; i < ctrls.Count; i++)
            {
                if(ctrls[i].CtrlType == ControlType.Standard)
                {
                    bRet |= ((UBControl)ctrls[i]).LButtonDblClk(x, y, cursor);
                }
            }
            cursor.OverControl = null;
            cursor.DownControl = null;
            return bRet;
        }
        #endregion 

        #region protected method
        protected virtual void RefreshLayout()
        {
        }

        protected virtual void CloseLayout()
        {

        }
        #endregion

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Layout is computed when the form is first shown and again on every resize.
            RefreshLayout();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
           // Order: the CloseLayout hook runs first, then each Standard control is closed up, then
           // the base raises Closing.
           CloseLayout();
            for(int i=0;i<ctrls.Count;i++)
            {
                if(ctrls[i].CtrlType == ControlType.Standard)
                {
                    ((UBControl)ctrls[i]).CloseUp(cursor);
                }
            }
            base.OnClosing(e);
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {

            if (PreviewEscape == true)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    this.Close();
                }
            }
            if(PreviewReturn == true)
            {
                if(e.KeyCode == Keys.Enter)
                {
                    OnReturnKey();
                }
            }
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Keys go first to the cursor's KeyControl. The Ctrl key on its own is never sent, so
        /// holding Ctrl does not clear KeyControl. If the control handles the key, the form
        /// repaints and the rest of this keystroke is suppressed; if not, KeyControl is cleared and
        /// the form handles the key normally.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            bIgnoreKey = false;
            if(e.KeyCode != Keys.ControlKey)
            {
                if(cursor.KeyControl != null)
                {
                    if (cursor.KeyControl.KeyDown(e.KeyCode, e.Control) == true)
                    {
                        Invalidate();
                        e.Handled = true;
                        bIgnoreKey = true;
                        return;
                    }
                    else
                    {
                        cursor.KeyControl = null;
                    }
                }
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Drops the character of a key that KeyControl already consumed.
            if (bIgnoreKey == true)
            {
                e.Handled = true;
                return;
            }
            base.OnKeyPress(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Ends the suppression that OnKeyDown started for this keystroke.
            if (bIgnoreKey == true)
            {
                e.Handled = true;
                bIgnoreKey = false;
                return;
            }
            base.OnKeyUp(e);
        }

        protected virtual void OnReturnKey()
        {

        }

        #region Windows Form 디자이너에서 생성한 코드
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(101, 81);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 20);
            this.comboBox1.TabIndex = 0;
            // 
            // UBForm
            // 
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.comboBox1);
            this.Name = "UBForm";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Hook called from OnNcHitTest on every hit test.
        /// </summary>
        protected virtual void OnAdjustWindowRect()
        {

        }

        private System.Windows.Forms.ComboBox comboBox1;

    }
}
