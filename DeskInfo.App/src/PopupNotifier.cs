/*
 * Builds a borderless, topmost notification window on demand and tears it down again. Popup reads
 * the current property values once and lays out the window: a header label holding the close
 * button, a Chromium body loaded with Html, and a detail button that raises DetailViewClick with
 * StateData. The timer, the close button and Dispose all end in Hide, the one teardown path. Hide
 * disposes the timer and window and raises Close, but only while a window is open.
 */
using CefSharp.WinForms;
using DeskInfo.App.Models;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DeskInfo.App
{
    /// <summary>
    /// 화면 오른쪽 알림 팝업: 머리글(제목, 닫기) + HTML 본문(크로미움) + 아래 "자세히 보기".
    /// Delay(ms) 가 지나거나 닫기를 누르면 닫히고 Close 가 발생한다.
    /// </summary>
    public class PopupNotifier : Component
    {
        private Form window;
        private Timer delayTimer;

        public int BlankWidth { get; set; }
        public Color BodyColor { get; set; }
        public Padding BrowserPadding { get; set; }
        public Size BrowserSize { get; set; }
        public string ExternalLink { get; set; }
        public Font HeaderFont { get; set; }
        public string HeaderText { get; set; }
        public string Html { get; set; }
        public ContextMenuStrip OptionsMenu { get; set; }
        public StateData StateData { get; set; }
        public int Y { get; set; }
        /// <summary>표시 시간(ms)</summary>
        public int Delay { get; set; }
        public int HeaderHeight { get; } = 24;
        public int BottomHeight { get; } = 30;

        public event EventHandler Close;
        public event EventHandler<StateDataEventArgs> DetailViewClick;

        public void Popup()
        {
            // The height stacks the header, the browser and the bottom bar. For example,
            // BrowserSize 300x200 with the default heights 24 and 30 gives a 300x254 client area.
            window = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                TopMost = true,
                StartPosition = FormStartPosition.Manual,
                BackColor = BodyColor == Color.Transparent ? SystemColors.Window : BodyColor,
                ClientSize = new Size(BrowserSize.Width, HeaderHeight + BrowserSize.Height + BottomHeight),
                Text = HeaderText
            };
            // The right edge sits BlankWidth pixels left of the primary screen's working-area
            // edge. Y is the top, used as given.
            window.Location = new Point(Screen.PrimaryScreen.WorkingArea.Right - window.Width - BlankWidth, Y);

            var header = new Label { Text = HeaderText, Font = HeaderFont, Dock = DockStyle.Top, Height = HeaderHeight, ContextMenuStrip = OptionsMenu };
            var close = new Button { Text = "X", Dock = DockStyle.Right, Width = HeaderHeight };
            close.Click += (s, e) => Hide();
            header.Controls.Add(close);
            var body = new ChromiumWebBrowser("about:blank") { Dock = DockStyle.Fill, Padding = BrowserPadding };
            body.LoadHtml(Html);
            var detail = new Button { Text = "자세히 보기", Dock = DockStyle.Bottom, Height = BottomHeight };
            detail.Click += (s, e) => DetailViewClick?.Invoke(this, new StateDataEventArgs(StateData));
            // Adding order matters: WinForms docks from the last-added control back. The header
            // and the detail button therefore claim their strips before the browser fills what
            // remains.
            window.Controls.Add(body);
            window.Controls.Add(detail);
            window.Controls.Add(header);

            // Math.Max keeps the interval at least 1 ms, since a WinForms Timer rejects anything
            // below 1. A Delay of 0 therefore closes the popup on the first tick.
            delayTimer = new Timer { Interval = Math.Max(Delay, 1) };
            delayTimer.Tick += (s, e) => Hide();
            window.Show();
            delayTimer.Start();
        }

        public void Hide()
        {
            // Returns early when nothing is shown. Repeated calls from the timer, the close button
            // or Dispose therefore raise Close only once per shown window.
            if (window == null) return;
            delayTimer.Dispose();
            window.Dispose();
            window = null;
            Close?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the component also closes an open popup and raises Close.
            if (disposing) Hide();
            base.Dispose(disposing);
        }
    }
}
