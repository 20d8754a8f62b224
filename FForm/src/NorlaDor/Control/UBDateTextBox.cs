/*
 * Wraps a UBDateTimePicker in a user control that paints its own rounded, bordered frame with a
 * 16-pixel calendar icon near the right edge. Key, Enter and submit events from the inner picker
 * are relayed out as this control's own events. Text, Font, Enabled and Date read and write the
 * inner picker directly. Layout keeps the picker 29 pixels narrower and 7 pixels shorter than the
 * frame, which leaves room for the icon, and re-centres it vertically on each resize. A left click
 * on the icon area calls Command on ParentControl with ID when a parent is set.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using NorlaDor.Ysr.Properties;

namespace NorlaDor.Control
{
    public class UBDateTextBox : UserControl
    {
        #region UBDateTextBox Event
        public delegate void SubmitDate();
        public delegate void EnterPressed();
        /// <summary>
        /// Submit and OnEnterPressed are raised only by relaying the inner picker's OnSubmit and
        /// OnEnterPressed events; nothing in this control raises them on its own.
        /// </summary>
        public event SubmitDate Submit;
        public event EnterPressed OnEnterPressed;
        #endregion

        #region Protected Data

        /// <summary>
        /// Created once in the constructor and never replaced, so every pass-through property and
        /// the painting code work on this same instance.
        /// </summary>
        protected UBDateTimePicker textBox;

        #endregion

        private System.ComponentModel.IContainer components;

        #region Constructor / Destructor

        public UBDateTextBox() : base()
        {
            DoubleBuffered = true;

            textBox = new UBDateTimePicker();
            textBox.Font = new Font("맑은 고딕", 9.0f);
            textBox.ForeColor = Color.FromArgb(0, 0, 0);
            Controls.Add(textBox);

            textBox.Location = new System.Drawing.Point(6, 4);
            // The size comes from this control's size at construction time; OnSizeChanged
            // recomputes it later, keeping 29 pixels free on the right for the icon that OnPaint
            // draws 25 pixels from the edge.
            textBox.Size = new System.Drawing.Size(Width - 29, Height - 7);
            // Relaying KeyDown and PreviewKeyDown lets handlers on this control see keys typed
            // into the picker. Enter never arrives here, because the picker's OnKeyDown returns
            // before base.OnKeyDown for that key and so never raises KeyDown for it.
            textBox.KeyDown += new KeyEventHandler(TextBox_KeyDown);
            textBox.PreviewKeyDown += new PreviewKeyDownEventHandler(TextBox_PreviewKeyDown);
            textBox.OnSubmit += new UBDateTimePicker.SubmitData(TextBox_OnSubmit);
            textBox.OnEnterPressed += new UBDateTimePicker.EnterPressed(TextBox_OnEnterPressed);
            BorderColor = Color.FromArgb(204, 209, 217);
            RoundRate = 3;
        }

        private void TextBox_OnEnterPressed()
        {
            if (OnEnterPressed != null)
                OnEnterPressed();
        }

        private void TextBox_OnSubmit()
        {
            if (Submit != null)
                Submit();
        }

        private void TextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            OnPreviewKeyDown(e);
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion

        #region Public Properties

        public Color BorderColor { get; set; }
        public float RoundRate { get; set; }

        protected override void OnSizeChanged(EventArgs e)
        {
            Invalidate();
            // The picker is resized first so the centring below uses its new height. For example,
            // a height of 30 and a picker 21 pixels high give y = 15 - 10 = 5 under integer
            // division.
            textBox.Size = new System.Drawing.Size(Width - 29, Height - 7);

            int x = 6;
            int y = Height / 2 - textBox.Height / 2;
            textBox.Location = new System.Drawing.Point(x, y);
        }

        /// <summary>
        /// The enabled state lives on the inner picker, not on this control. The Invalidate call
        /// lets OnPaint switch between the picker's back colour and the grey disabled fill.
        /// </summary>
        public bool Enabled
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

        public UBDateTimePicker TextBox
        {
            get { return textBox; }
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
        /// The whole client area is filled white first so the corners outside the rounded path stay
        /// white. Next the path is filled with the picker's back colour, or a fixed grey when the
        /// picker is disabled. Then the border is drawn and the Calendar resource is drawn on top
        /// at 16 by 16.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            e.Graphics.CompositingQuality = CompositingQuality.HighSpeed;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            Rectangle Rc = new Rectangle(0, 0, Width, Height);
            SolidBrush br = new SolidBrush(Color.White);
            e.Graphics.FillRectangle(br, Rc);

            GraphicsPath gp = GetRoundRect(Rc, RoundRate);

            Pen activeBorder = new Pen(this.BorderColor);
            SolidBrush backColorBr = new SolidBrush(this.textBox.BackColor);

            if (!textBox.Enabled)
                backColorBr.Color = Color.FromArgb(239, 242, 248);
            
            e.Graphics.FillPath(backColorBr, gp);
            e.Graphics.DrawPath(activeBorder, gp);
            // Draw Magnify Image
            Rectangle BtnRc = Rc;
            BtnRc.X = Rc.Right - 25;
            // The icon is 16 by 16, its left edge 25 pixels in from the right, and it is centred
            // vertically. For a height of 30, Y = 15 - 8 = 7. OnMouseDown repeats this arithmetic
            // for hit testing, so the two must change together.
            BtnRc.Y = Rc.Y + Rc.Height / 2 - 16 / 2;
            BtnRc.Width = 16;
            BtnRc.Height = 16;
            e.Graphics.DrawImage(NorlaDor.Ysr.Properties.Resources.Calendar, BtnRc.X, BtnRc.Y, 16, 16);
            gp.Dispose();
        }

        /// <summary>
        /// r becomes the width and height of each corner arc's bounding box, so it acts as the
        /// corner diameter. The arcs go clockwise from the top-left corner. The "- 1" offsets put
        /// the right and bottom arcs on the last pixel inside rc. For rc 100 by 30 and r 3, the
        /// second arc starts at X 96 and the third at Y 26.
        /// </summary>
        public static GraphicsPath GetRoundRect(RectangleF rc, float r)
        {
            GraphicsPath gp = new GraphicsPath();
            RectangleF r2 = new RectangleF(rc.X, rc.Y, r, r);

            gp.Reset();
            gp.AddArc(r2, 180, 90);
            r2.X += (rc.Width - r) - 1;
            gp.AddArc(r2, 270, 90);
            r2.Y += (rc.Height - r) - 1;
            gp.AddArc(r2, 0, 90);
            r2.X -= (rc.Width - r) - 1;
            gp.AddArc(r2, 90, 90);
            gp.CloseFigure();

            return gp;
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
        /// Focus that lands on the wrapper is handed to the inner picker, so typing goes straight
        /// into the date fields.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            textBox.Focus();
        }

        /// <summary>
        /// SetPostion0 posts a synthetic click near the picker's left edge. Because the messages
        /// are posted, the click is handled after this call returns, and it selects the field under
        /// that point.
        /// </summary>
        public void InitFocus()
        {
            this.Focus();
            textBox.SetPostion0();
        }

        public DateTime Date
        {
            get
            {
                return textBox.Value;
            }
            set
            {
                textBox.Value = value;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Enabled here is this class's own property, so clicks are ignored whenever the inner
            // picker is disabled.
            if (!Enabled)
                return;

            if (e.Button == MouseButtons.Left)
            {
                Rectangle Rc = new Rectangle(0, 0, Width, Height);
                Rectangle BtnRc = Rc;
                BtnRc.X = Rc.Right - 25;
                BtnRc.Y = Rc.Y + Rc.Height / 2 - 16 / 2;
                BtnRc.Width = 16;
                BtnRc.Height = 16;
                // Left clicks never reach base.OnMouseDown, even outside the icon; only other
                // buttons are passed on.
                if (BtnRc.Contains(e.X, e.Y))
                    if (ParentControl != null)
                        ParentControl.Command(ID, 0, null);
            }
            else
                base.OnMouseDown(e);
        }

        /// <summary>
        /// Used only by the icon click, which sends ID as the first Command argument.
        /// </summary>
        public UBControl ParentControl { get; set; }
        public int ID { get; set; }

        #endregion
    }
}
