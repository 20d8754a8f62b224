/*
 * Extends the WinForms DateTimePicker with a fixed year-month-day format and with field advance
 * driven by keystrokes. Key handling, value changes and native notifications share three flags.
 * OnKeyDown records whether a plain digit was pressed and clears selectionComplete, WndProc sets
 * selectionComplete when one particular reflected notification code arrives, and OnValueChanged
 * records whether the day of the month changed. On key-up after such a digit, once selection is
 * complete, the control either feeds itself a Right-arrow press to move to the next field or, if
 * the day changed, raises OnSubmit. WndProc also swallows left clicks on the drop-down button and
 * paints white over the frame and button after every paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorlaDor.Control
{
    public class UBDateTimePicker : DateTimePicker
    {
        #region UBDateTimePicker Event
        public delegate void SubmitData();
        public delegate void EnterPressed();
        public event SubmitData OnSubmit;
        public event EnterPressed OnEnterPressed;
        #endregion

        #region Protected Data
        /// <summary>
        /// True only when the latest KeyDown was an unmodified digit from the top row or numeric
        /// pad; OnKeyUp clears it after acting.
        /// </summary>
        protected bool numberKeyPressed;
        protected bool selectionComplete;
        protected bool bDayChanged;
        /// <summary>
        /// Holds the value at focus time or after the latest change; OnValueChanged compares only
        /// its day of the month against the new value.
        /// </summary>
        protected DateTime prevValue { get; set; }
        #endregion

        /// <summary>
        /// Paint message.
        /// </summary>
        private const int WM_PAINT = 0xF;

        /// <summary>
        /// Used to get internal data from DateTimePickers.
        /// </summary>
        private const int DTM_FIRST = 0x1000;

        /// <summary>
        /// Used to get internal data from DateTimePickers.
        /// </summary>
        private const int DTM_GETDATETIMEPICKERINFO = DTM_FIRST + 14;

        private const int WM_KEYUP = 0x101;
        private const int WM_KEYDOWN = 0x100;

        /// <summary>
        /// Passed to the main form to reflect certain native types like Textbox, ListBox and other custom DLLs.
        /// </summary>
        private const int WM_REFLECT = 0x2000;

        /// <summary>
        /// Message used to intercept for native DateTimePickers.
        /// </summary>
        private const int WM_NOTIFY = 0x4E;

        // Define names for Windows messages used to tell us about mouse events.
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;

        /// <summary>
        /// DateTimePickerInfo holds data about this DateTimePicker control.
        /// </summary>
        private struct DATETIMEPICKERINFO
        {
            public int cbSize;
            public RECT rcCheck;
            public int stateCheck;
            public RECT rcButton;
            public int stateButton;
            public IntPtr hwndEdit;
            public IntPtr hwndUD;
            public IntPtr hwndDropDown;
        }

        /// <summary>
        /// NMHDR holds more specific data about this DateTimePicker control.
        /// </summary>
        private struct NMHDR
        {
            public IntPtr hwndFrom;
            public IntPtr idFrom;
            public int Code;
        }

        /// <summary>
        /// RECT
        /// </summary>
        private struct RECT
        {
            public int L;
            public int T;
            public int R;
            public int B;
        }

        /// <summary>
        /// Sends a Windows message to an hWnd.
        /// </summary>
        /// <param name="hWnd">Target window to send message to.</param>
        /// <param name="Msg">Message to send.</param>
        /// <param name="wParam">wParm data.</param>
        /// <param name="info">Struct for internal DateTimePicker information.</param>
        /// <returns>IntPtr</returns>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, Int32 Msg, IntPtr wParam, ref DATETIMEPICKERINFO info);

        /// <summary>
        /// Queues a message without waiting for it to be handled; SetPostion0 uses it so the
        /// synthetic click is processed after the current handler finishes.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);
        #region Constructor

        public UBDateTimePicker() : base()
        {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);

            // CustomFormat takes effect only while Format is Custom, which the next line sets.
            CustomFormat = "yyyy-MM-dd";
            Format = DateTimePickerFormat.Custom;
        }

        #endregion

        #region Overrided Method

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Enter raises OnEnterPressed and skips base.OnKeyDown entirely, so KeyDown
            // subscribers, including the wrapping UBDateTextBox, never see Enter.
            if (e.KeyCode == Keys.Enter)
            {
                if (OnEnterPressed != null)
                    OnEnterPressed();

                return;
            }

            // Shift+5 or Ctrl+NumPad3, for example, give false because any modifier disqualifies
            // the key.
            numberKeyPressed = e.Modifiers == 0 &&
                               ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) ||
                                   ((e.KeyCode != Keys.Back && e.KeyCode >= Keys.NumPad0) && e.KeyCode <= Keys.NumPad9));
            // Cleared before the base handling so that only a notification arriving after this
            // keypress can mark the selection complete.
            selectionComplete = false;
            base.OnKeyDown(e);
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            bDayChanged = false;
            // Only the day of the month is compared, so a change from day 15 of one month to day
            // 15 of another leaves bDayChanged false.
            if (Value.Day != prevValue.Day)
                bDayChanged = true;
            base.OnValueChanged(eventargs);

            prevValue = Value;
        }

        public void SetPostion0()
        {
            var h = this.Height / 2;
            var x = 10;
            // The low word holds x and the high word holds y, as mouse messages expect. For a
            // height of 21, h is 10 and pos = 10 + 10 × 65536 = 655370.
            int pos = x + (h * 65536);

            // A wParam of 1 marks the left button as held, and the down and up pair together form
            // one click at that point.
            PostMessage(this.Handle, WM_LBUTTONDOWN, 1, pos);
            PostMessage(this.Handle, WM_LBUTTONUP, 1, pos);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Taking the baseline on focus means the first edit in a focus session is compared
            // against the value the user started with.
            prevValue = Value;
            base.OnGotFocus(e);
            bDayChanged = false;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (numberKeyPressed && selectionComplete && e.Modifiers == 0)
                if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || ((e.KeyCode != Keys.Back && e.KeyCode >= Keys.NumPad0) && e.KeyCode <= Keys.NumPad9))
                {
                    if (!bDayChanged)
                    {
                        // The Right-arrow key pair goes straight to base.WndProc, bypassing this
                        // class's WndProc and OnKeyDown, so the flags are not reset by the
                        // synthetic keys.
                        Message msg = new Message();
                        msg.HWnd = this.Handle;
                        msg.LParam = IntPtr.Zero;
                        msg.WParam = new IntPtr((int)Keys.Right);
                        msg.Msg = WM_KEYDOWN;
                        base.WndProc(ref msg);

                        msg.Msg = WM_KEYUP;
                        base.WndProc(ref msg);
                    }
                    else
                    {
                        if (OnSubmit != null)
                            OnSubmit();
                    }
                    // Both flags are cleared only on this branch; a key-up that fails the checks
                    // above leaves them for the next key.
                    numberKeyPressed = false;
                    selectionComplete = false;
                }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDOWN)
            {
                bDayChanged = false;

                // Each left press clears the day flag and asks the native control for the
                // drop-down button rectangle.
                DATETIMEPICKERINFO dInfo = new DATETIMEPICKERINFO();
                // cbSize must hold the marshalled struct size before the message is sent, or the
                // native control does not fill the struct.
                dInfo.cbSize = System.Runtime.InteropServices.Marshal.SizeOf(dInfo);
                SendMessage(this.Handle, DTM_GETDATETIMEPICKERINFO, IntPtr.Zero, ref dInfo);

                Rectangle rcButton = new Rectangle(
                    dInfo.rcButton.L,
                    dInfo.rcButton.T,
                    dInfo.rcButton.R - dInfo.rcButton.L,
                    dInfo.rcButton.B - dInfo.rcButton.T);

                Win32.POINT pos;
                Win32.GetCursorPos(out pos);
                // The hit test uses the current cursor position, mapped to client coordinates
                // through the Win32 helpers, rather than the coordinates carried in the message.
                Win32.ScreenToClient(this.Handle, ref pos);

                if (rcButton.Contains(pos.X, pos.Y))
                {
                    // Returning without calling base swallows the press, so a click on the button
                    // does not reach the native control.
                    m.Result = IntPtr.Zero;
                    return;
                }
            }
            else if (m.Msg == WM_REFLECT + WM_NOTIFY)
            {
                // The message's lParam points to an NMHDR header; only its Code field is
                // inspected.
                NMHDR nmHdr = (NMHDR)m.GetLParam(typeof(NMHDR));

                if (nmHdr.Code == -759)
                {
                    selectionComplete = true;
                }
            }

            // Every message except a swallowed button press reaches the native control here,
            // before any custom painting.
            base.WndProc(ref m);

            if (m.Msg == WM_PAINT)
            {
                DATETIMEPICKERINFO dInfo = new DATETIMEPICKERINFO();
                dInfo.cbSize = System.Runtime.InteropServices.Marshal.SizeOf(dInfo);
                SendMessage(this.Handle, DTM_GETDATETIMEPICKERINFO, IntPtr.Zero, ref dInfo);

                // Drawing after base.WndProc overdraws the native frame: a 1-pixel white rectangle
                // around the edges, and a white fill over the button rectangle stretched to the
                // full control height.
                using (Graphics g = Graphics.FromHwnd(this.Handle))
                {
                    Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
                    int W = (dInfo.rcButton.R - dInfo.rcButton.L);
                    Rectangle rcButton = new Rectangle(dInfo.rcButton.L, dInfo.rcButton.T, W, rect.Height);

                    if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes && this.RightToLeftLayout == true)
                    {
                        // Under mirrored layout the button's x is reflected: a button spanning 100
                        // to 120 in a control 120 wide moves to X 0.
                        rcButton.X = rect.Width - rcButton.Right;
                        //Extend the width by 1 pixel so that the control borders are not visible.
                        rcButton.Width += 1;
                    }

                    Color borderColor = Color.White;
                    
                    using (Pen p = new Pen(borderColor))
                        g.DrawRectangle(p, 0, 0, rect.Width - 1, rect.Height - 1);

                    using (SolidBrush br = new SolidBrush(borderColor))
                        g.FillRectangle(br, rcButton);
                }
            }
        }

        #endregion
    }
}
