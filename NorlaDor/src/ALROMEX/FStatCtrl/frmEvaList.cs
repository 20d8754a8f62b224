/*
 * Shows a read-only grid of the EVALUATION rows for either the hypertension or the diabetes part,
 * chosen from the statistic id.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.ALROMEX.FStatCtrl
{
    /// <summary>적정성평가 대상 성분 목록 (EVALUATION: PART 0 고혈압, 1 당뇨)</summary>
    public class frmEvaList : Form
    {
        public frmEvaList(enSubject aStatId)
        {
            // Only evaldia and evaldia_month select the diabetes part "1"; every other id, evalhyp
            // included, gets part "0".
            bool dia = aStatId == enSubject.evaldia || aStatId == enSubject.evaldia_month;
            Name = "frmEvaList";
            Text = (dia ? "당뇨병" : "고혈압") + " 적정성평가 대상 약품";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 420);
            MinimizeBox = false;

            // The aliases become the grid's column headers, and rows are sorted by G and then by
            // CINGCODE.
            DataTable dt = YSRConnect.YSRExecuteFill(
                "SELECT CINGCODE AS \"성분코드\", G AS \"구분\", SUB AS \"세부\" FROM EVALUATION WHERE PART = ? ORDER BY G, CINGCODE",
                "EVALUATION", dia ? "1" : "0");
            DataGridView grid = new DataGridView
            {
                Name = "gridEva", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, DataSource = dt,
            };
            Controls.Add(grid);
        }
    }
}
