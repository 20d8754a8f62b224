/*
 * A dialog that sets which statistic columns each group may see and whether resident numbers are
 * masked in statistics. The user picks a group and a statistic. LoadCols then lists that
 * statistic's columns, checked where the group's STATAUTH.AUTH is "1". Save writes every check
 * back by position and replaces the single FOPTION masking row. Save pairs m_Cols rows with
 * checklist items by index, so the two must always be built together, in the same order, by
 * LoadCols.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.ALROMEX.FStatCtrl
{
    /// <summary>
    /// 통계 환경설정: 그룹별 통계 열 보기 권한(STATAUTH.AUTH)과 주민번호 가리기(FOPTION 'USE FSTAT REGI MASKING').
    /// </summary>
    public class frmConfig : Form
    {
        /// <summary>
        /// FOPTION key for the masking option; Save deletes and re-inserts the row under this key
        /// so that exactly one value remains.
        /// </summary>
        private const string RegiMasking = "USE FSTAT REGI MASKING";
        private string m_UserId;
        private ComboBox cbxGroup, cbxStat;
        private CheckedListBox clbCols;
        private CheckBox ckbMasking;
        /// <summary>
        /// Rows behind clbCols, in the same order as its items; null while no group or statistic is
        /// selected, which makes Save skip the column updates.
        /// </summary>
        private DataTable m_Cols;

        public frmConfig(string aUserId)
        {
            m_UserId = aUserId;
            Name = "frmConfig";
            Text = "환경설정";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 440);

            Controls.Add(new Label { Text = "그룹", Bounds = new Rectangle(12, 14, 50, 20) });
            cbxGroup = new ComboBox { Name = "cbxGroup", Bounds = new Rectangle(70, 12, 120, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            Controls.Add(new Label { Text = "통계", Bounds = new Rectangle(12, 44, 50, 20) });
            cbxStat = new ComboBox { Name = "cbxStat", Bounds = new Rectangle(70, 42, 336, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            clbCols = new CheckedListBox { Name = "clbCols", Bounds = new Rectangle(12, 72, 394, 290), CheckOnClick = true };
            ckbMasking = new CheckBox { Name = "ckbMasking", Text = "주민번호 가리기", Bounds = new Rectangle(12, 370, 200, 22) };
            Button ok = new Button { Name = "btnOk", Text = "저장", Bounds = new Rectangle(250, 402, 74, 28) };
            Button cancel = new Button { Text = "닫기", Bounds = new Rectangle(332, 402, 74, 28), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { cbxGroup, cbxStat, clbCols, ckbMasking, ok, cancel });
            CancelButton = cancel;

            // Only groups that already have STATAUTH rows can be chosen here.
            foreach (DataRow r in YSRConnect.YSRExecuteFill("SELECT DISTINCT GROUPID FROM STATAUTH ORDER BY GROUPID", "STATAUTH").Rows)
                cbxGroup.Items.Add(Convert.ToString(r[0]).Trim());
            DataTable stats = YSRConnect.YSRExecuteFill("SELECT STATID, MAINNAME || ' - ' || ITEMNAME AS NAME FROM STATITEM ORDER BY STATID", "STATITEM");
            cbxStat.DisplayMember = "NAME";
            cbxStat.ValueMember = "STATID";
            // SelectedIndexChanged handlers are attached only later, so binding the list here does
            // not call LoadCols on a half-built form.
            cbxStat.DataSource = stats;
            ckbMasking.Checked = YSRQueryCom.UsingRegiMasking();

            // Takes the first active group row returned for the user; if there is none, myGroup
            // stays empty.
            DataTable mine = YSRConnect.YSRExecuteFill("SELECT GROUPID FROM GROUPUSER WHERE USERID = ? AND ISUSE = 1", "GROUPUSER", aUserId);
            string myGroup = mine.Rows.Count > 0 ? Convert.ToString(mine.Rows[0][0]).Trim() : string.Empty;
            // IndexOf gives -1 when the user's group is not listed, and Math.Max turns that into
            // the first group; for example, items [A, B] with myGroup "C" selects A. An empty list
            // selects -1, which LoadCols treats as nothing chosen.
            cbxGroup.SelectedIndex = cbxGroup.Items.Count == 0 ? -1 : Math.Max(0, cbxGroup.Items.IndexOf(myGroup));

            cbxGroup.SelectedIndexChanged += (s, e) => LoadCols();
            cbxStat.SelectedIndexChanged += (s, e) => LoadCols();
            ok.Click += (s, e) => Save();
            // One explicit load is needed for the initial selection, because the handlers above
            // were attached after it was made.
            LoadCols();
        }

        private void LoadCols()
        {
            clbCols.Items.Clear();
            m_Cols = null;
            if (cbxGroup.SelectedIndex < 0 || cbxStat.SelectedValue == null) return;
            // The inner join lists only columns that have a STATAUTH row for this group, ordered
            // by GRIDORDER and then COLID.
            m_Cols = YSRConnect.YSRExecuteFill(
                "SELECT C.COLID, C.GRIDORDER, C.COLNAME, A.AUTH FROM STATCOLS C, STATAUTH A " +
                "WHERE C.STATID = ? AND C.STATID = A.STATID AND C.COLID = A.COLID AND A.GROUPID = ? ORDER BY C.GRIDORDER, C.COLID",
                "STATCOLS", Convert.ToInt32(cbxStat.SelectedValue), cbxGroup.Text);
            // Items read "[GRIDORDER] COLNAME" and start checked only when AUTH converts to
            // exactly "1".
            foreach (DataRow r in m_Cols.Rows)
                clbCols.Items.Add("[" + r["GRIDORDER"] + "] " + Convert.ToString(r["COLNAME"]).Trim(), Convert.ToString(r["AUTH"]) == "1");
        }

        private void Save()
        {
            if (m_Cols != null)
            {
                // Item i of clbCols comes from row i of m_Cols, so the current check is written
                // back to that row's COLID.
                for (int i = 0; i < m_Cols.Rows.Count; i++)
                    YSRConnect.YSRExecuteNonQuery("UPDATE STATAUTH SET AUTH = ? WHERE STATID = ? AND COLID = ? AND GROUPID = ?",
                        clbCols.GetItemChecked(i) ? 1 : 0, Convert.ToInt32(cbxStat.SelectedValue), Convert.ToInt32(m_Cols.Rows[i]["COLID"]), cbxGroup.Text);
            }
            // The masking option is written even when no column list is loaded.
            YSRConnect.YSRExecuteNonQuery("DELETE FROM FOPTION WHERE SETUPSECT = ?", RegiMasking);
            YSRConnect.YSRExecuteNonQuery("INSERT INTO FOPTION (SETUPSECT, SETUPVALUE) VALUES (?, ?)", RegiMasking, ckbMasking.Checked ? "1" : "0");
            MessageBox.Show(this, "저장했습니다.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
