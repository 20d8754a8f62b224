/*
 * A dialog that creates or edits a user statistic, storing its title in USTNAME and its codes in
 * USTCODE under one TITLEID. The left list holds search hits from SUGACODE and the right list
 * holds the codes to be saved. ">" or a double-click copies the selected hits without duplicates,
 * and "<" removes codes. Save inserts a new title with the next id, or updates the existing title
 * and deletes its codes, then inserts every code in the right list.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.ALROMEX.FStatCtrl
{
    /// <summary>
    /// 사용자통계(STATID 44) 만들기·고치기: 제목(USTNAME.TITLENAME)과 집계할 처방 코드(USTCODE.UCODE, KNAME).
    /// 코드는 수가코드(SUGACODE)에서 코드나 이름으로 찾아 담는다.
    /// </summary>
    public class frmUserStat : Form
    {
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// An empty value means a new statistic; otherwise it must parse as Int64, because
        /// Convert.ToInt64 throws on anything else.
        /// </summary>
        private string m_TitleId;
        private TextBox tbTitle, tbFind;
        private ListView lvFound, lvCodes;

        public frmUserStat(YSRStatSearchCondi aCondi, string aTitleId)
        {
            m_Condi = aCondi;
            // A null id becomes empty, which selects add mode.
            m_TitleId = aTitleId ?? string.Empty;

            Name = "frmUserStat";
            Text = YSRMsgStr.UserStat + (m_TitleId.Length == 0 ? " 추가" : " 수정");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(620, 400);

            Controls.Add(new Label { Text = "제목", Bounds = new Rectangle(12, 14, 50, 20) });
            tbTitle = new TextBox { Name = "tbTitle", Bounds = new Rectangle(66, 12, 540, 21) };
            Controls.Add(new Label { Text = "코드/이름", Bounds = new Rectangle(12, 46, 60, 20) });
            tbFind = new TextBox { Name = "tbFind", Bounds = new Rectangle(76, 44, 150, 21) };
            Button btnFind = new Button { Name = "btnFind", Text = "찾기", Bounds = new Rectangle(232, 42, 60, 25) };
            lvFound = MakeList("lvFound", new Rectangle(12, 74, 280, 270));
            lvCodes = MakeList("lvCodes", new Rectangle(326, 74, 280, 270));
            Button btnAdd = new Button { Name = "btnAdd", Text = ">", Bounds = new Rectangle(296, 170, 26, 26) };
            Button btnDel = new Button { Name = "btnDel", Text = "<", Bounds = new Rectangle(296, 202, 26, 26) };
            Button ok = new Button { Name = "btnOk", Text = "확인", Bounds = new Rectangle(450, 360, 74, 28) };
            Button cancel = new Button { Text = "취소", Bounds = new Rectangle(532, 360, 74, 28), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { tbTitle, tbFind, btnFind, lvFound, lvCodes, btnAdd, btnDel, ok, cancel });
            CancelButton = cancel;

            btnFind.Click += (s, e) => FindCodes();
            tbFind.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) FindCodes(); };
            btnAdd.Click += (s, e) => AddSelected();
            lvFound.DoubleClick += (s, e) => AddSelected();
            btnDel.Click += (s, e) => { foreach (ListViewItem it in lvCodes.SelectedItems) lvCodes.Items.Remove(it); };
            ok.Click += (s, e) => Save();

            if (m_TitleId.Length > 0) LoadTitle();
        }

        private static ListView MakeList(string aName, Rectangle aBounds)
        {
            // HideSelection false keeps the selection visible while the ">" and "<" buttons have
            // focus.
            ListView lv = new ListView { Name = aName, Bounds = aBounds, View = View.Details, FullRowSelect = true, HideSelection = false };
            lv.Columns.Add("코드", 90);
            lv.Columns.Add("이름", 170);
            return lv;
        }

        private void LoadTitle()
        {
            DataTable dt = YSRConnect.YSRExecuteFill("SELECT TITLENAME FROM USTNAME WHERE TITLEID = ?", "USTNAME", Convert.ToInt64(m_TitleId));
            if (dt.Rows.Count > 0) tbTitle.Text = Convert.ToString(dt.Rows[0][0]).Trim();
            foreach (DataRow r in YSRConnect.YSRExecuteFill("SELECT UCODE, KNAME FROM USTCODE WHERE TITLEID = ? ORDER BY UCODE", "USTCODE", Convert.ToInt64(m_TitleId)).Rows)
                lvCodes.Items.Add(new ListViewItem(new string[] { Convert.ToString(r[0]).Trim(), Convert.ToString(r[1]).Trim() }));
        }

        private void FindCodes()
        {
            lvFound.Items.Clear();
            string word = tbFind.Text.Trim();
            if (word.Length == 0) return;
            // Codes match by prefix and names by substring; for example, "AB" gives UCODE LIKE
            // 'AB%' or KNAME LIKE '%AB%'. A % or _ typed by the user also acts as a wildcard.
            DataTable dt = YSRConnect.YSRExecuteFill(
                "SELECT UCODE, KNAME FROM SUGACODE WHERE UCODE LIKE ? OR KNAME LIKE ? ORDER BY UCODE", "SUGACODE", word + "%", "%" + word + "%");
            foreach (DataRow r in dt.Rows)
                lvFound.Items.Add(new ListViewItem(new string[] { Convert.ToString(r[0]).Trim(), Convert.ToString(r[1]).Trim() }));
        }

        private void AddSelected()
        {
            foreach (ListViewItem it in lvFound.SelectedItems)
            {
                bool have = false;
                // Duplicates are found by exact, case-sensitive comparison of the code column
                // only; for example, "ab01" and "AB01" both get added.
                foreach (ListViewItem c in lvCodes.Items) have |= c.Text == it.Text;
                if (!have) lvCodes.Items.Add(new ListViewItem(new string[] { it.Text, it.SubItems[1].Text }));
            }
        }

        private void Save()
        {
            // A title and at least one code are required before anything is written.
            if (tbTitle.Text.Trim().Length == 0) { tbTitle.Focus(); return; }
            if (lvCodes.Items.Count == 0) { tbFind.Focus(); return; }
            long titleId;
            if (m_TitleId.Length == 0)
            {
                // The new id is the highest existing TITLEID plus 1, or 1 when USTNAME is empty.
                titleId = Convert.ToInt64(YSRConnect.YSRExecuteFill("SELECT COALESCE(MAX(TITLEID), 0) + 1 FROM USTNAME", "USTNAME").Rows[0][0]);
                // If the title insert fails, no codes are written and the dialog stays open.
                if (!YSRConnect.YSRExecuteNonQuery("INSERT INTO USTNAME (USERID, TITLEID, TITLENAME, ISUSE) VALUES (?, ?, ?, 1)",
                                                   m_Condi.UserId, titleId, tbTitle.Text.Trim())) return;
            }
            else
            {
                titleId = Convert.ToInt64(m_TitleId);
                if (!YSRConnect.YSRExecuteNonQuery("UPDATE USTNAME SET TITLENAME = ? WHERE TITLEID = ?", tbTitle.Text.Trim(), titleId)) return;
                // The old codes are deleted and the full list is inserted below, so the right list
                // replaces the saved set entirely.
                YSRConnect.YSRExecuteNonQuery("DELETE FROM USTCODE WHERE TITLEID = ?", titleId);
            }
            foreach (ListViewItem it in lvCodes.Items)
                YSRConnect.YSRExecuteNonQuery("INSERT INTO USTCODE (TITLEID, UCODE, KNAME) VALUES (?, ?, ?)", titleId, it.Text, it.SubItems[1].Text);
            // Closes the modal dialog with OK once the codes have been inserted.
            DialogResult = DialogResult.OK;
        }
    }
}
