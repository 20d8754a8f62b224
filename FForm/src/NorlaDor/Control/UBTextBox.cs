/*
 * Extends TextBox with a grey placeholder drawn while the text is empty, a digit-only key filter,
 * and regular-expression validation that restores the last accepted text. WndProc lets the native
 * control paint first and then calls OnPaint on a new Graphics, so the placeholder lands on top of
 * the native output. Background erase messages are swallowed, and OnPaintBackground fills only
 * when the box is disabled.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace NorlaDor.Control
{
    public class UBTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;
        private const int WM_ERASEBKGND = 0x0014;
        private const int WM_SETFOCUS = 0x0007;

        public UBTextBox()
            : base()
        {
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            NumericOnly = false;
        }

        /// <summary>
        /// Placeholder shown while Text is empty.
        /// </summary>
        public string EmptyString
        {
            get;
            set;
        }

        public string RegExString
        {
            get;
            set;
        }

        /// <summary>
        /// Last text that passed RegExString; it is restored when a later check fails.
        /// </summary>
        protected string validString
        {
            get;
            set;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (!this.Enabled)
            {
                SolidBrush brush = new SolidBrush(this.BackColor);
                brush.Color = Color.FromArgb(239, 242, 248);
                e.Graphics.FillRectangle(brush, e.ClipRectangle);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Draws only when Text is empty and a placeholder is set. The placeholder is drawn on
            // one line, with an ellipsis if it does not fit, inset 1 px from the client area.
            if (string.IsNullOrEmpty(Text))
            {
                if (!string.IsNullOrEmpty(EmptyString))
                {
                    StringFormat f = new StringFormat();
                    f.Alignment = StringAlignment.Near;
                    f.FormatFlags = StringFormatFlags.NoWrap;
                    f.Trimming = StringTrimming.EllipsisCharacter;

                    SolidBrush brush = new SolidBrush(Color.FromArgb(181, 188, 200));

                    RectangleF rc = this.ClientRectangle;
                    rc.Inflate(-1, -1);
                    Font font = new Font("맑은 고딕", 9);

                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    e.Graphics.DrawString(EmptyString, font, brush, rc, f);
                    f.Dispose();
                    brush.Dispose();
                    font.Dispose();
                }
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style = cp.Style | 131072; 
                return cp;
            }
        }

        public bool NumericOnly
        {
            get;
            set;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            //숫자만 입력받는다.
            if (NumericOnly)
            {
                // Digits and Backspace pass; anything else is marked handled and never reaches the
                // box.
                if (!char.IsDigit(e.KeyChar) && e.KeyChar != Convert.ToChar(Keys.Back))
                {
                    e.Handled = true;
                }
            }

            base.OnKeyPress(e);
        }

        /// <summary>
        /// Without a pattern every value is accepted. With one, Regex.Match finds the pattern
        /// anywhere in Text unless the pattern is anchored. A failure cancels, which keeps focus
        /// here, and puts back validString. validString is null before the first success, so a
        /// failure at that point empties the box.
        /// </summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(RegExString))
            {
                e.Cancel = false;
            }
            else
            {
                // The pattern is compiled on each validation, so a change to RegExString takes
                // effect at once.
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(RegExString);

                if (!r.Match(Text).Success)
                {
                    e.Cancel = true;
                    Text = validString;
                }
                else
                {
                    validString = Text;
                    e.Cancel = false;
                }
            }
        }

        protected override void WndProc(ref Message m)
        {
            // When Handle is zero, no message reaches the base class.
            if (Handle != IntPtr.Zero)
            {
                int msgId = m.Msg;
                switch (msgId)
                {
                    case WM_PAINT:
                        // The native paint runs first so that OnPaint's placeholder draws over it.
                        base.WndProc(ref m);

                        using (Graphics g = this.CreateGraphics())
                        {
                            PaintEventArgs e = new PaintEventArgs(g, ClientRectangle);
                            this.OnPaint(e);
                        }

                        break;
                    case WM_ERASEBKGND:
                        // Reporting 0 without calling the base class skips the erase.
                        m.Result = (IntPtr)0;
                        break;
                    default:
                        base.WndProc(ref m);
                        break;
                }
            }
        }
    }
}
