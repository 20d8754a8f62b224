/*
 * A search box built as a UserControl around a borderless UBTextBox: the control paints a rounded
 * frame, its fill and a search icon itself, and places the inner box inside. Text, Font,
 * Multiline, MaxLength and the other text properties pass straight through to the inner box. The
 * inner box's KeyDown and PreviewKeyDown are raised again as this control's own events. A left
 * click on the icon area sends Dispatcher.Command with iD and then raises OnSearch. When ReadOnly
 * is set or dark-screen mode is on, the inner box is hidden and OnPaint draws in its place.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace NorlaDor.Control
{
    public class UBSearchTextBox : UserControl
    {
        public UBSearchTextBox()
        {
            this.DoubleBuffered = true;

            // This first size is provisional; OnSizeChanged sets the final size and position
            // whenever the control is resized.
            textBox = new UBTextBox();
            textBox.BorderStyle = BorderStyle.None;
            textBox.Font = new System.Drawing.Font("맑은 고딕", 9);
            textBox.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.Controls.Add(textBox);
            textBox.Location = new Point(6, 4);
            textBox.Size = new Size(Width - 9, Height - 7);
            // Forwarding these lets handlers attached to this control see keys typed into the
            // inner box.
            textBox.KeyDown += new KeyEventHandler(TextBox_KeyDown);
            textBox.PreviewKeyDown += new PreviewKeyDownEventHandler(TextBox_PreviewKeyDown);


            BorderColor = Color.FromArgb(204, 209, 217);

            RoundRate = 3;
        }

        /// <summary>
        /// Identifier passed to Dispatcher.Command when the icon is clicked.
        /// </summary>
        public int iD
        {
            get;
            set;
        }

        /// <summary>
        /// Optional receiver for the icon click; when it is null only OnSearch is raised.
        /// </summary>
        public UBControl Dispatcher
        {
            get;
            set;
        }

        private void TextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            this.OnPreviewKeyDown(e);
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }


        public Color BorderColor
        {
            get;
            set;
        }
        /// <summary>
        /// Size passed to GetRoundRect for the frame corners.
        /// </summary>
        public float RoundRate
        {
            get;
            set;
        }
        public delegate void UBSearchTextButtonEventHandler(object sender);
        public event UBSearchTextButtonEventHandler OnSearch;

        /// <summary>
        /// Leaves 28 px for padding and the icon: the box starts at x 6 and ends 22 px before the
        /// right edge, where the icon starts. Example: a control 200 px wide gives a 172 px box
        /// from 6 to 178 and an icon from 178 to 192. The box is centred vertically using integer
        /// division.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            Invalidate();

            textBox.Size = new Size(Width - 28, Height - 7);
            int px = 6;
            int py = (Height / 2) - (textBox.Height / 2);
            textBox.Location = new Point(px, py);
        }

        protected UBTextBox textBox;

        public UBTextBox TextBox
        {
            get 
            {
                return textBox;
            }
        }

        private bool readOnly;

        /// <summary>
        /// Read-only hides the inner box instead of locking it, so the text can be neither selected
        /// nor edited; OnPaint then draws the text itself.
        /// </summary>
        public bool ReadOnly
        {
            get 
            {
                return readOnly;
            }
            set 
            {
                readOnly = value;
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

        /// <summary>
        /// Paints white under everything so the corners outside the rounded frame stay white. It
        /// then fills the frame with the inner box's back colour, or with light grey when the box
        /// is disabled.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            Rectangle rcScreen = new Rectangle(0, 0, this.Width, this.Height);
            SolidBrush brush1 = new SolidBrush(System.Drawing.Color.White);
            e.Graphics.FillRectangle(brush1, rcScreen);

            GraphicsPath path = UBSearchTextBox.GetRoundRect(rcScreen, RoundRate);

            Pen borderPen = new Pen(BorderColor);
            SolidBrush brush = new SolidBrush(textBox.BackColor);

            if (!textBox.Enabled)
            {
                brush.Color = System.Drawing.Color.FromArgb(245, 245, 245);
            }

            e.Graphics.FillPath(brush, path);
            e.Graphics.DrawPath(borderPen, path);
            path.Dispose();

            // Stands in for the hidden inner box, drawing its text 5 px in from each side and
            // centred vertically.
            if (!textBox.Visible)
            {
                StringFormat f = new StringFormat();
                f.LineAlignment = StringAlignment.Center;
                rcScreen.Inflate(-5, 0);
                SolidBrush brush3 = new SolidBrush(textBox.ForeColor);
                e.Graphics.DrawString(textBox.Text, textBox.Font, brush3, rcScreen, f);
            }

            // The icon's fixed 14 x 16 rectangle, 22 px from the right edge, must match the hit
            // area in OnMouseDown.
            e.Graphics.DrawImage(NorlaDor.Ysr.Properties.Resources.search1, Width - 22, Height / 2 - 7, 14, 16);

            // In dark-screen mode an overlay is drawn and the inner box is hidden, because a child
            // control would paint over the overlay. When the mode ends the box is shown again,
            // unless ReadOnly is set.
            if (UBForm.DarkScreen)
            {
                SolidBrush brush2 = new SolidBrush(Color.FromArgb(100, 0, 0, 0));
                e.Graphics.FillRectangle(brush2, 0, 0, Width, Height);
                textBox.Visible = false;
            }
            else
            {
                if (!textBox.Visible && !readOnly)
                {
                    textBox.Visible = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds the icon rectangle in client coordinates; copying Bounds only supplies the
        /// type, since all four fields are overwritten. Dispatcher is notified before OnSearch
        /// subscribers.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            
            if (e.Button == MouseButtons.Left)
            {
                Rectangle rc = this.Bounds;
                rc.X = Bounds.Width - 22;
                rc.Y = Bounds.Height / 2 - 7;
                rc.Width = 14;
                rc.Height = 16;

                if (rc.Contains(e.X, e.Y))
                {
                    if (Dispatcher != null)
                    {
                        Dispatcher.Command(iD, 0, null);
                    }

                    if (OnSearch != null)
                    {
                        this.OnSearch(this);
                    }
                }
            }
        }

        /// <summary>
        /// r is the width and height of each corner arc's rectangle, so the corner radius is r / 2.
        /// The right and bottom arcs are pulled in by 1 px so the outline stays inside the pixels
        /// of rc. Example: rc 0,0,100,24 with r 3 puts the arc squares at x 0 and 96, and at y 0
        /// and 20.
        /// </summary>
        public static GraphicsPath GetRoundRect(RectangleF rc, float r)
        {
            GraphicsPath path = new GraphicsPath();
            RectangleF rcRound = new RectangleF(rc.X, rc.Y, r, r);

            path.Reset();

            path.AddArc(rcRound, 180, 90);
            rcRound.X += rc.Width - r - 1;
            path.AddArc(rcRound, 270, 90);
            rcRound.Y += rc.Height - r - 1;
            path.AddArc(rcRound, 0, 90);
            rcRound.X -= rc.Width - r - 1;
            path.AddArc(rcRound, 90, 90);
            path.CloseFigure();

            return path;
        }

        public bool Multiline
        {
            get
            {
                return textBox.Multiline;
            }
            // Turning multiline on also adds a vertical scrollbar and lets Enter insert a new
            // line. Turning it off removes the scrollbars but leaves AcceptsReturn as it was.
            set
            {
                textBox.Multiline = value;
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

        /// <summary>
        /// Hands focus straight to the inner box, where typing happens.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            this.textBox.Focus();
        }

        /// <summary>
        /// Hides Control.Focus rather than overriding it, so only calls made through this type run
        /// it. It puts the caret after the last character, or at the start if the box is empty, and
        /// scrolls the caret into view.
        /// </summary>
        public new void Focus()
        {
            if (textBox.Text.Length > 0)
            {
                textBox.Select(textBox.Text.Length, 0);
            }
            else
            {
                textBox.Select();
            }
            textBox.Focus();
            textBox.ScrollToCaret();
        }

        public string EmptyString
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

        public int MaxLength
        {
            get
            {
                return textBox.MaxLength;
            }
            set
            {
                textBox.MaxLength = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
