/*
 * Shows a borderless, always-on-top notice that slides up at the bottom-right corner of a main
 * form and hides itself after a fixed number of timer ticks. CreateToast must run first to build
 * the shared instance used by the static ShowToast, and until then ShowToast does nothing. Either
 * show method measures the message, stores the target rectangle in Dest and restarts the timer.
 * Each tick then calls ResizeBound, which grows the window for the first ten ticks and shows it.
 * OnPaint draws the blue panel, the icon and the text at whatever size the window currently has.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Windows.Forms.VisualStyles;
using NorlaDor.Ysr.Properties;


namespace NorlaDor.Control
{
    public class UBToast : Form
    {
        protected static UBToast toast = null;
        public Font ToastFont = new Font("맑은 고딕", 10.0f,System.Drawing.FontStyle.Bold);
        protected int cnt = 0;
        public UBToast()
        {
            InitializeComponent();
        }
        public Form MainForm
        {
            get;
            set;
        }

        public static void CreateToast(Form mainForm)
        {
            toast = new UBToast();
            toast.MainForm = mainForm;
        }
    

        protected override void OnPaint(PaintEventArgs e)
        {
            // The text area starts 56 pixels in, leaving room on the left for the 16-pixel icon
            // drawn at x 34.
            RectangleF rc = new RectangleF(0f,0f,Width,Height);
            RectangleF rcText = rc;
            rcText.Offset(56,0f);
            rcText.Width -= 56f;

            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            
            Pen pen = new Pen(Color.FromArgb(0,0,0));
            SolidBrush brush = new SolidBrush(Color.FromArgb(21,92,184));
            g.FillRectangle(brush,rc);
            

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;

            SolidBrush fore = new SolidBrush(Color.FromArgb(255,255,255));
            g.DrawString(Msg, ToastFont, fore, rcText,sf);
            // Vertically centres the 16-pixel icon: for a height of 64, the top is 32 - 8 = 24.
            g.DrawImage(Resources.toast, 34, Height/2-8, 16, 16);
        }

        public void StopTimer()
        {
            tmTimer.Enabled = false;
        }
        public void StartTimer()
        {
            // Resetting the count restarts both the grow animation and the full display time from
            // the first tick.
            cnt = 0;
            tmTimer.Enabled = true;
        }

        public RectangleF Dest
        {
            get;
            set;
        }
        public string Msg
        {
            get;
            set;
        }
        public static void ShowToast(string message)
        {
            if (toast == null) return;
            toast.Msg = message;
            toast.StopTimer();
            toast.Visible = false;
            SizeF sz = Graphics.FromHwnd(toast.MainForm.Handle).MeasureString(message, toast.ToastFont);
            // The rectangle is the text size plus 90 by 44 pixels of padding, placed so its right
            // and bottom edges meet the main form's right and bottom edges.
            toast.Dest = new RectangleF(toast.MainForm.Right-sz.Width-90f, toast.MainForm.Bottom-sz.Height-44f,sz.Width+90f, sz.Height+44f);
            toast.StartTimer();
        }

        public void ShowToastMessage(string message, Form form)
        {
            this.Msg = message;
            this.StopTimer();
            this.Visible = false;
            // Rebinds MainForm, which ResizeBound also reads to anchor the bottom edge during
            // growth.
            MainForm = form;

            SizeF sz = Graphics.FromHwnd(form.Handle).MeasureString(message, ToastFont);
            this.Dest = new RectangleF(MainForm.Right - sz.Width - 90f, MainForm.Bottom - sz.Height - 44f, sz.Width + 90f, sz.Height + 44f);
            this.StartTimer();
        }
      

        protected void ResizeBound(int cnt)
        {
            RectangleF rc = Dest;
            // During the first ten ticks the height grows in tenths while the bottom stays on the
            // main form's bottom. With a height of 64, tick 3 gives 19.2 and Y = Bottom - 19.2.
            // Later ticks apply Dest unchanged.
            if(cnt<=10){
                rc.Height = cnt*rc.Height/10f;
                rc.Y = MainForm.Bottom-rc.Height;
            }
            SetBounds((int)rc.X, (int)rc.Y, (int)rc.Width, (int)rc.Height);
            Invalidate();
            Show();
            BringToFront();
        }

        private void tmTimer_Tick(object sender, EventArgs e)
        {
            cnt++;
            ResizeBound(cnt);
            // With the 20 ms interval, 70 ticks keep the notice up for about 1.4 seconds, of which
            // the first 0.2 are spent growing.
            if (cnt >= 70)
            {
                Visible = false;
                StopTimer();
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tmTimer
            // 
            this.tmTimer.Interval = 20;
            this.tmTimer.Tick += new System.EventHandler(this.tmTimer_Tick);
            // 
            // UBToast
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(450, 53);
            this.ControlBox = false;
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("맑은 고딕", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UBToast";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer tmTimer;
    }
}
