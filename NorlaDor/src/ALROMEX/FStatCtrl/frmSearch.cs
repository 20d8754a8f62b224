/*
 * A small "searching" notice with a centred message; it has no control box, so whoever shows it
 * must also close it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NorlaDor.ALROMEX.FStatCtrl
{
    /// <summary>조회하는 동안 띄우는 "조회 중" 알림 창</summary>
    public class frmSearch : Form
    {
        public frmSearch()
        {
            Name = "frmSearch";
            Text = "통계";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            // With a Manual start position the window opens at its Location, so the caller places
            // it.
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(260, 70);
            Label lbl = new Label { Text = "통계를 조회하고 있습니다.\n잠시만 기다려 주십시오.", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(lbl);
        }
    }
}
