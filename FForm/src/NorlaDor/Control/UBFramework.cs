/*
 * Holds the toolkit's shared interfaces and enums, plus four WinForms helpers: an owner-drawn flat
 * combo box, a borderless popup that hosts a UBControl and forwards mouse input to it, a reusable
 * tip window, and a message box. UBPopupCtrl keeps at most one popup window at a time. After every
 * press, release, double-click or deactivation, the popup reads the cursor's KeepPopup flag to
 * decide whether it closes. UBMsgBox gathers its settings through properties and AddExtButton and
 * builds its label and buttons only in OnLoad, so everything must be set before it is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace UBVisualCore
{
    /// <summary>Cursor shared by the drawn controls of one window.</summary>
    public interface UBICursor
    {
    }

    /// <summary>The main window: receives the commands of toolbars, panels and dialogs.</summary>
    public interface UBIMainForm
    {
        void Command(int id, int subCmd = 0);
    }
}

namespace NorlaDor.Control
{
    /// <summary>
    /// Adds no members of its own; it inherits Command, so any implementation also satisfies the
    /// UBVisualCore interface.
    /// </summary>
    public interface UBIMainForm : UBVisualCore.UBIMainForm
    {
    }

    /// <summary>Kind of a child: a drawn UBControl or a hosted WinForms control.</summary>
    public enum ControlType
    {
        UBControlType = 0,
        /// <summary>
        /// Standard has the same value 0 as UBControlType, so a switch cannot list both as separate
        /// cases.
        /// </summary>
        Standard = UBControlType,
        UBWinControlType = 1,
    }

    public interface UBIControl
    {
        ControlType CtrlType { get; }
    }

    public enum UBReportColumnSortType
    {
        None = 0,
        Ascending = 1,
        Descending = 2,
    }

    public delegate bool ReadDataFunc(UBDataReader reader);
    public delegate void ReadDataDoneFunc();

    /// <summary>Win32 WM_NCHITTEST results.</summary>
    public enum HitTestValue
    {
        HTERROR = -2, HTTRANSPARENT = -1, HTNOWHERE = 0, HTCLIENT = 1, HTCAPTION = 2,
        HTLEFT = 10, HTRIGHT = 11, HTTOP = 12, HTTOPLEFT = 13, HTTOPRIGHT = 14,
        HTBOTTOM = 15, HTBOTTOMLEFT = 16, HTBOTTOMRIGHT = 17, HTOBJECT = 19,
    }

    /// <summary>Flat combo box drawn by the toolkit: text on the left, ButtonImage on the right.</summary>
    public class UBComboBox : ComboBox
    {
        public Bitmap ButtonImage { get; set; }

        public UBComboBox()
        {
            // OwnerDrawFixed makes OnDrawItem run for every list row and for the closed box.
            // DropDownList means the closed box is never typed into, so its text is always drawn
            // here.
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            FlatStyle = FlatStyle.Flat;
            Font = new Font("맑은 고딕", 9);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index is -1 while nothing is selected; the background and button image below are
            // still drawn.
            if (e.Index >= 0)
            {
                // ComboBoxEdit marks the closed box's face rather than a list row. Its text
                // rectangle is narrowed by the image width so text and button don't overlap:
                // bounds 120 wide with a 16 px image leave 104 for text.
                bool edit = (e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit;
                StringFormat sf = new StringFormat { LineAlignment = StringAlignment.Center };
                using (SolidBrush b = new SolidBrush(e.ForeColor))
                {
                    RectangleF rc = e.Bounds;
                    if (edit)
                    {
                        if (ButtonImage != null) rc.Width -= ButtonImage.Width;
                        OnDrawText(e.Graphics, Font, b, rc, sf);
                    }
                    else
                        e.Graphics.DrawString(Items[e.Index].ToString(), Font, b, rc, sf);
                }
            }
            // The image sits flush right and is centred vertically: a 20 px high box with a 16 px
            // image puts it 2 px below the top.
            if (ButtonImage != null && (e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
                e.Graphics.DrawImage(ButtonImage, e.Bounds.Right - ButtonImage.Width, e.Bounds.Top + (e.Bounds.Height - ButtonImage.Height) / 2);
            base.OnDrawItem(e);
        }

        /// <summary>Draws the text of the closed box (the selected item).</summary>
        protected virtual void OnDrawText(Graphics g, Font font, SolidBrush fontcolor, RectangleF rc, StringFormat sf)
        {
            // Draws SelectedIndex rather than the event's index; subclasses can override to draw
            // something else on the closed box.
            if (SelectedIndex >= 0)
                g.DrawString(Items[SelectedIndex].ToString(), font, fontcolor, rc, sf);
        }
    }

    /// <summary>
    /// Borderless window that shows a drawn control (context menu, calendar) at a screen point and
    /// routes mouse input to it; it closes after a click unless the cursor asks to keep it.
    /// </summary>
    public class UBPopupCtrl
    {
        protected ComboBox host;
        protected PopupWnd wnd;
        public Color BackColor { get; set; } = Color.White;

        public UBPopupCtrl(ComboBox host)
        {
            this.host = host;
        }

        public void Show(int x, int y, int width, int height, UBControl ctrl)
        {
            // Closes any earlier popup first, so each UBPopupCtrl has at most one window open.
            Hide();
            // Without a cursor of its own, the control gets a fresh one for this popup; that
            // object carries the KeepPopup flag the window checks.
            UBCursor cursor = ctrl.Cursor ?? new UBCursor();
            // The control sits at the window's client origin, so the window's mouse coordinates
            // pass to it unchanged.
            ctrl.SetBounds(0, 0, width, height);
            wnd = new PopupWnd(this, ctrl, cursor) { BackColor = BackColor };
            wnd.SetBounds(x, y, width, height);
            Form owner = host != null ? host.FindForm() : null;
            // With the host's form as owner, the popup is an owned window that stays in front of
            // that form.
            if (owner != null && !owner.IsDisposed) wnd.Show(owner); else wnd.Show();
        }

        public void Hide()
        {
            // Clearing wnd lets Hide be called any number of times and lets Show start from a
            // clean state.
            if (wnd != null && !wnd.IsDisposed) wnd.Close();
            wnd = null;
        }

        protected class PopupWnd : Form
        {
            readonly UBPopupCtrl owner;
            readonly UBControl ctrl;
            readonly UBCursor cursor;

            public PopupWnd(UBPopupCtrl owner, UBControl ctrl, UBCursor cursor)
            {
                this.owner = owner; this.ctrl = ctrl; this.cursor = cursor;
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;
                DoubleBuffered = true;
                KeyPreview = true;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                // Painting is delegated to the control, then a one-pixel gray border is drawn.
                // Width - 1 and Height - 1 are used because DrawRectangle also fills the right and
                // bottom edge pixels.
                ctrl.Render(e.Graphics, 0, 0, cursor);
                using (Pen p = new Pen(Color.FromArgb(160, 160, 160)))
                    e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                // The flag is cleared before each press, so afterwards it shows only what this
                // press's handler asked for.
                if (e.Button == MouseButtons.Left) { cursor.KeepPopup = false; ctrl.LButtonDown(e.X, e.Y, cursor); }
                Invalidate();
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                ctrl.MouseMove(e.X, e.Y, cursor);
                Invalidate();
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                if (e.Button != MouseButtons.Left) return;
                // A "keep open" from the press (a calendar day) holds for its release. Otherwise the
                // popup is out of sight before the release's command runs (a menu's modal dialog)
                // and back if the release asks to keep it (the calendar's month buttons).
                if (!cursor.KeepPopup) Hide();
                ctrl.LButtonUp(e.X, e.Y, cursor);
                // This is the form's own Show, which brings back the window hidden above. It is
                // skipped if the window was disposed in the meantime.
                if (cursor.KeepPopup) { if (!IsDisposed) Show(); Invalidate(); return; }
                // The owner's Hide closes and disposes this window and clears its reference.
                owner.Hide();
                cursor.Invalidate();
            }

            protected override void OnMouseDoubleClick(MouseEventArgs e)
            {
                base.OnMouseDoubleClick(e);
                cursor.KeepPopup = false;
                ctrl.LButtonDblClk(e.X, e.Y, cursor);
                // A double-click closes the popup unless its handler set KeepPopup; the check
                // skips a window already disposed by that handler.
                if (!cursor.KeepPopup && !IsDisposed) owner.Hide();
            }

            protected override void OnDeactivate(EventArgs e)
            {
                base.OnDeactivate(e);
                // Losing activation, for example by clicking another window, closes the popup. The
                // close is posted to run after this handler returns rather than during the
                // activation change.
                if (!cursor.KeepPopup) BeginInvoke((Action)owner.Hide);
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                // Escape closes the popup whatever KeepPopup says.
                if (e.KeyCode == Keys.Escape) owner.Hide();
                base.OnKeyDown(e);
            }
        }
    }

    /// <summary>Small borderless tip window shown next to the mouse.</summary>
    public class UBToolTip
    {
        protected Form wnd;
        public string Tip { get; set; }

        public void Show(int x, int y, int width, int height, Form owner)
        {
            // The tip window is created once and reused, and rebuilt only after disposal. Its
            // paint handler reads Tip at paint time, so setting Tip and then calling Invalidate
            // redraws it without showing it again.
            if (wnd == null || wnd.IsDisposed)
            {
                wnd = new Form
                {
                    FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual,
                    BackColor = Color.FromArgb(255, 255, 225)
                };
                wnd.Paint += (s, e) =>
                {
                    using (Font f = new Font("맑은 고딕", 9))
                    using (SolidBrush b = new SolidBrush(Color.Black))
                        e.Graphics.DrawString(Tip ?? "", f, b, new RectangleF(4, 0, wnd.Width - 8, wnd.Height),
                            new StringFormat { LineAlignment = StringAlignment.Center });
                    e.Graphics.DrawRectangle(Pens.Gray, 0, 0, wnd.Width - 1, wnd.Height - 1);
                };
            }
            // With an owner, x and y are in that form's client coordinates; without one, they are
            // screen coordinates.
            Point pt = owner != null ? owner.PointToScreen(new Point(x, y)) : new Point(x, y);
            wnd.SetBounds(pt.X, pt.Y, width, height);
            if (!wnd.Visible)
            {
                if (owner != null) wnd.Show(owner); else wnd.Show();
                // Showing the tip can take activation, so focus is handed back to the owner to
                // keep keyboard input there.
                owner?.Focus();
            }
        }

        public void Hide()
        {
            // Only hides the window, so the next Show reuses it.
            if (wnd != null && !wnd.IsDisposed && wnd.Visible) wnd.Hide();
        }

        public void Invalidate()
        {
            if (wnd != null && !wnd.IsDisposed) wnd.Invalidate();
        }
    }

    /// <summary>
    /// The toolkit's message box: caption, message with optional icon, and either the standard
    /// buttons or buttons added with AddExtButton (their id is the returned DialogResult).
    /// </summary>
    public class UBMsgBox : Form
    {
        protected List<KeyValuePair<DialogResult, string>> extButtons = new List<KeyValuePair<DialogResult, string>>();
        protected Label label;
        protected PictureBox picture;
        protected FlowLayoutPanel buttons;

        public string Msg { get; set; }
        /// <summary>
        /// A second name for Msg; both read and write the same text.
        /// </summary>
        public string Meassage { get => Msg; set => Msg = value; }
        public string Caption { get => Text; set => Text = value; }
        public Bitmap MsgIcon { get; set; }
        public StringAlignment MessageAlignment { get; set; } = StringAlignment.Near;
        public MessageBoxButtons Buttons { get; set; } = MessageBoxButtons.OK;
        /// <summary>
        /// Accepts a DialogResult or an int. Anything else, null included, falls back to the first
        /// button in the list.
        /// </summary>
        public object DefaultButton { get; set; }

        public UBMsgBox()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            BackColor = Color.FromArgb(250, 251, 253);
            Font = new Font("맑은 고딕", 9);
            ClientSize = new Size(380, 170);
            picture = new PictureBox { Location = new Point(16, 20), Size = new Size(40, 40), SizeMode = PictureBoxSizeMode.Zoom };
            label = new Label { Location = new Point(64, 16), Size = new Size(300, 100) };
            buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 44, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(8) };
            Controls.Add(label); Controls.Add(picture); Controls.Add(buttons);
        }

        public void AddExtButton(int id, string caption, float width = 0)
        {
            AddExtButton((DialogResult)id, caption, width);
        }

        public void AddExtButton(DialogResult id, string caption, float width = 0)
        {
            extButtons.Add(new KeyValuePair<DialogResult, string>(id, caption));
        }

        protected override void OnLoad(EventArgs e)
        {
            label.Text = Msg ?? "";
            label.TextAlign = MessageAlignment == StringAlignment.Center ? ContentAlignment.MiddleCenter
                : MessageAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            picture.Image = MsgIcon;
            picture.Visible = MsgIcon != null;
            // Without an icon, the label moves to the left margin and widens to 380 - 32 = 348.
            if (MsgIcon == null) { label.Left = 16; label.Width = ClientSize.Width - 32; }
            // The standard buttons go into a copy, so extButtons stays unchanged. If any extra
            // buttons were added, Buttons is ignored entirely.
            var list = new List<KeyValuePair<DialogResult, string>>(extButtons);
            if (list.Count == 0)
            {
                switch (Buttons)
                {
                    case MessageBoxButtons.OKCancel: list.Add(new KeyValuePair<DialogResult, string>(DialogResult.OK, "확인")); list.Add(new KeyValuePair<DialogResult, string>(DialogResult.Cancel, "취소")); break;
                    case MessageBoxButtons.YesNo: list.Add(new KeyValuePair<DialogResult, string>(DialogResult.Yes, "예")); list.Add(new KeyValuePair<DialogResult, string>(DialogResult.No, "아니오")); break;
                    case MessageBoxButtons.YesNoCancel: list.Add(new KeyValuePair<DialogResult, string>(DialogResult.Yes, "예")); list.Add(new KeyValuePair<DialogResult, string>(DialogResult.No, "아니오")); list.Add(new KeyValuePair<DialogResult, string>(DialogResult.Cancel, "취소")); break;
                    case MessageBoxButtons.RetryCancel: list.Add(new KeyValuePair<DialogResult, string>(DialogResult.Retry, "다시 시도")); list.Add(new KeyValuePair<DialogResult, string>(DialogResult.Cancel, "취소")); break;
                    case MessageBoxButtons.AbortRetryIgnore: list.Add(new KeyValuePair<DialogResult, string>(DialogResult.Abort, "중단")); list.Add(new KeyValuePair<DialogResult, string>(DialogResult.Retry, "다시 시도")); list.Add(new KeyValuePair<DialogResult, string>(DialogResult.Ignore, "무시")); break;
                    default: list.Add(new KeyValuePair<DialogResult, string>(DialogResult.OK, "확인")); break;
                }
            }
            // For example, YesNo with no DefaultButton makes Yes the default, and DefaultButton =
            // 7 cast to DialogResult selects No.
            DialogResult def = DefaultButton is DialogResult d ? d : DefaultButton is int i ? (DialogResult)i : list[0].Key;
            // The panel flows right to left, so the first control added sits at the right edge.
            // Adding the list in reverse leaves list[0] leftmost: for OKCancel, Cancel is on the
            // right with OK to its left.
            for (int k = list.Count - 1; k >= 0; k--)
            {
                Button b = new Button { Text = list[k].Value, DialogResult = list[k].Key, Width = 90, Height = 28 };
                buttons.Controls.Add(b);
                if (list[k].Key == def) AcceptButton = b;
                // Escape returns this button's result.
                if (list[k].Key == DialogResult.Cancel || list[k].Key == DialogResult.No) CancelButton = b;
            }
            base.OnLoad(e);
            // Runs after base.OnLoad so the default button starts with focus and Enter presses it.
            if (AcceptButton is Button ab) ActiveControl = ab;
        }

        public new DialogResult Show()
        {
            // The new keyword hides Form.Show, so calling Show through a UBMsgBox reference runs
            // modally and returns the result. Through a Form reference, the modeless Form.Show
            // runs instead.
            return ShowDialog();
        }

        public static DialogResult Show(string msg, string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK, Bitmap icon = null, StringAlignment align = StringAlignment.Center)
        {
            // Here the message is centred by default, unlike the Near default of the property. The
            // box is disposed once the dialog closes.
            using (UBMsgBox box = new UBMsgBox { Msg = msg, Caption = caption, Buttons = buttons, MsgIcon = icon, MessageAlignment = align })
                return box.ShowDialog();
        }
    }
}
