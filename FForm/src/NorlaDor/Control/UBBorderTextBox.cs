/*
 * Wraps a borderless WinForms text box inside a user control that paints its own rounded border
 * and background. The inner box sits 6 px in from the left and is re-centred vertically whenever
 * the control resizes. Most properties (Text, Font, MaxLength, Multiline, password mode,
 * EmptyString) pass straight through to the inner box, and its key events are re-raised from the
 * wrapper. ReadOnly and Enabled change only the inner box. OnPaint then reads the inner box's
 * state to pick the fill colour and, when the box is hidden, draws its text itself.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NorlaDor.Control
{
    public class UBBorderTextBox:UserControl
    {
        /// <summary>
        /// The hosted editor. Every pass-through property reads and writes it, and OnPaint reads
        /// its Visible, Enabled, BackColor and ForeColor to decide how the frame looks.
        /// </summary>
        protected UBTextBox textBox;
        

        public UBBorderTextBox()
        {
            // Double buffering keeps the full-area repaint in OnPaint from flickering on resize
            // and invalidation.
            this.DoubleBuffered = true;

            textBox = new UBTextBox();
            textBox.BorderStyle = BorderStyle.None;
            textBox.Font = new Font("맑은 고딕", 9);
            textBox.ForeColor = Color.FromArgb(0, 0, 0);
            
            this.Controls.Add(textBox);
            textBox.Location = new Point(6, 4);
            // This size uses the control's size at construction time. OnSizeChanged recomputes the
            // size and position whenever the wrapper is resized.
            textBox.Size = new Size(this.Width - 9, this.Height - 7);
            
            // Re-raising the inner box's key events from the wrapper lets handlers attached to
            // this control see keys typed into the text.
            textBox.KeyDown += new KeyEventHandler(TextBox_KeyDown);
            textBox.PreviewKeyDown += TextBox_PreviewKeyDown;

            textBox.GotFocus += TextBox_GotFocus;

            BorderColor = Color.FromArgb(204, 209, 217);
            RoundRate = 3;
        }

        private void TextBox_GotFocus(object sender, EventArgs e)
        {
            // Focus here resolves to this class's own Focus method, which focuses the inner box
            // and puts the caret after the last character.
            this.Focus();
        }

        private void TextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            this.OnPreviewKeyDown(e);
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }

        /// <summary>
        /// Read by OnPaint on every repaint. Setting it does not invalidate, so a change shows on
        /// the next paint.
        /// </summary>
        public Color BorderColor { get; set; }
        /// <summary>
        /// Passed to GetRoundRect as the size of each corner arc's bounding square, so the visible
        /// corner radius is half this value.
        /// </summary>
        public float RoundRate { get; set; }



        protected override void OnSizeChanged(EventArgs e)
        {
            this.Invalidate();
            // The inner box is 9 px narrower and 7 px shorter than the wrapper, leaving room for
            // the 6 px left inset and the border.
            textBox.Size = new Size(this.Width - 9, this.Height - 7);

            const int nLeft = 6;
            // Centres the inner box using its actual height after the resize, which for a
            // single-line box can stay at its font height. For example, a 30 px wrapper holding a
            // 16 px box puts its top at 15 - 8 = 7.
            int nTop = (Height / 2) - (textBox.Height / 2);
            textBox.Location = new Point(nLeft, nTop);
        }


        /// <summary>
        /// Hides the inherited Enabled so only the inner box is toggled. The wrapper stays enabled
        /// and invalidates itself so OnPaint can switch to the grey disabled fill.
        /// </summary>
        public new bool Enabled 
        {
            get
            {
                return textBox.Enabled;
            }

            set
            {
                textBox.Enabled = value;
                this.Invalidate();
            }
        }

        public UBTextBox TextBox
        {
            get
            {
                return textBox;
            }
        }

        /// <summary>
        /// Read-only is shown by hiding the inner box rather than setting its ReadOnly flag.
        /// OnPaint then draws the text directly, so the value cannot be edited or selected.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return !textBox.Visible;
            }

            set
            {
                textBox.Visible = !value;
            }
        }

        public override Font Font
        {
            get
            {
                return textBox.Font;
            }

            set
            {
                textBox.Font = value;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {

            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            e.Graphics.CompositingQuality = CompositingQuality.HighSpeed;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;


            // The whole client area is first cleared to white so the corners outside the rounded
            // path do not keep old pixels.
            Rectangle rc = new Rectangle(0, 0, Width, Height);
            SolidBrush brush = new SolidBrush(Color.White);
            e.Graphics.FillRectangle(brush, rc);

            GraphicsPath f = GetRoundRect(rc, RoundRate);

            Pen pen = new Pen(BorderColor);
            SolidBrush cBackColor = new SolidBrush(textBox.BackColor);

            // The hidden (read-only) case is checked after the disabled case, so when both hold,
            // the read-only colour wins.
            if (!textBox.Enabled)
            {
                cBackColor.Color = Color.FromArgb(245, 245, 245);
            }
            if (!textBox.Visible)
            {
                cBackColor.Color = Color.FromArgb(250, 250, 250);
            }

            // The fill comes before the outline so the border pen is drawn on top of the
            // background.
            e.Graphics.FillPath(cBackColor, f);
            e.Graphics.DrawPath(pen, f);
            f.Dispose();

            if (!textBox.Visible)
            {
                StringFormat fmt = new StringFormat();
                fmt.LineAlignment = StringAlignment.Center;

                // The text is inset 5 px on each side and vertically centred, near where the
                // hidden box would show it.
                rc.Inflate(-5, 0);

                SolidBrush brush3 = new SolidBrush(textBox.ForeColor);
                e.Graphics.DrawString(textBox.Text, textBox.Font, brush3, rc, fmt);
            }


        }


        /// <summary>
        /// Builds a closed path of four quarter arcs, one per corner, each inside an r by r square;
        /// the path joins them with straight edges. The -1 keeps the right and bottom edges inside
        /// the rectangle. For rc (0,0,100,30) and r 3, the arcs sit at x 0 and 96 and at y 0 and
        /// 26, so the outline ends at x 99 and y 29.
        /// </summary>
        public static GraphicsPath GetRoundRect(RectangleF rc, float r)
        {
            GraphicsPath rPath = new GraphicsPath();
            RectangleF vc = new RectangleF(rc.X, rc.Y, r, r);

            rPath.Reset();
            rPath.AddArc(vc, 180, 90);

            vc.X += rc.Width - r - 1;
            rPath.AddArc(vc, 270, 90);

            vc.Y += rc.Height - r - 1;
            rPath.AddArc(vc, 0, 90);

            vc.X -= rc.Width - r - 1;
            rPath.AddArc(vc, 90, 90);

            rPath.CloseFigure();

            return rPath;
        }

        public bool Multiline
        {
            get
            {
                return textBox.Multiline;
            }

            set
            {
                textBox.Multiline = value;

                // Multiline mode turns on the vertical scroll bar and lets Enter insert a new
                // line. Switching back only removes the scroll bar.
                if (textBox.Multiline)
                {
                    textBox.ScrollBars = ScrollBars.Vertical;
                    textBox.AcceptsReturn = true;
                }
                else
                {
                    textBox.ScrollBars = ScrollBars.None;
                }
            }
        }

        public override string Text
        {
            get
            {
                return textBox.Text;
            }

            set
            {
                textBox.Text = value;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus given to the wrapper is passed on to the inner box so typing goes to the
            // editor.
            textBox.Focus();
        }

        /// <summary>
        /// Hides Control.Focus. It focuses the editor and places the caret at the end of the
        /// current text, with nothing selected.
        /// </summary>
        public void Focus()
        {
            textBox.Focus();
            textBox.Select(textBox.Text.Length, 0);
        }

        public String EmptyString
        {
            get
            {
                return textBox.EmptyString;
            }

            set
            {
                textBox.EmptyString = value;
            }
        }

        public bool UseSystemPasswordChar
        {
            get
            {
                return textBox.UseSystemPasswordChar;
            }

            set
            {
                textBox.UseSystemPasswordChar = value;
            }
        }

        public int MaxLength {
            get
            {
                return textBox.MaxLength;
            }

            set
            {
                textBox.MaxLength = value;
            }
        }
    }
}
