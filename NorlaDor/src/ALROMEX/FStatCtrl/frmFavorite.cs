/*
 * A dialog that either adds a STATFAVORITE row for one statistic and user or renames the existing
 * one. In new mode the two boxes are prefilled from STATITEM's MAINNAME and ITEMNAME; in rename
 * mode they come from the current favorite. On OK it runs an INSERT or an UPDATE and closes with
 * DialogResult.OK only when that call reports success; otherwise the dialog stays open.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.ALROMEX.FStatCtrl
{
    /// <summary>
    /// 즐겨찾기 등록(새로, STATITEM 의 이름이 기본값)과 이름 바꾸기: STATFAVORITE 의 FAVMAINNAME(분류), FAVSUBNAME(이름)
    /// </summary>
    public class frmFavorite : Form
    {
        private string m_StatId;
        private string m_UserId;
        /// <summary>
        /// Chooses both the prefill query and whether OnOk inserts or updates.
        /// </summary>
        private bool m_New;
        private TextBox tbMainName;
        private TextBox tbSubName;

        public frmFavorite(string aStatId, string aUserId, bool aNew)
        {
            m_StatId = aStatId;
            m_UserId = aUserId;
            m_New = aNew;

            Name = "frmFavorite";
            Text = YSRMsgStr.Favorite + (aNew ? " 등록" : " 이름 바꾸기");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 120);
            Controls.Add(new Label { Text = "분류", Bounds = new Rectangle(14, 16, 60, 20) });
            tbMainName = new TextBox { Name = "tbMainName", Bounds = new Rectangle(80, 14, 224, 21) };
            Controls.Add(tbMainName);
            Controls.Add(new Label { Text = "이름", Bounds = new Rectangle(14, 46, 60, 20) });
            tbSubName = new TextBox { Name = "tbSubName", Bounds = new Rectangle(80, 44, 224, 21) };
            Controls.Add(tbSubName);
            Button ok = new Button { Name = "btnOk", Text = "확인", Bounds = new Rectangle(148, 82, 74, 26) };
            Button cancel = new Button { Text = "취소", Bounds = new Rectangle(230, 82, 74, 26), DialogResult = DialogResult.Cancel };
            ok.Click += OnOk;
            Controls.Add(ok);
            Controls.Add(cancel);
            // The OK button carries no DialogResult, so pressing Enter runs OnOk and the form
            // closes only through the success path.
            AcceptButton = ok;
            CancelButton = cancel;

            DataTable dt = aNew
                ? YSRConnect.YSRExecuteFill("SELECT MAINNAME, ITEMNAME FROM STATITEM WHERE STATID = ?", "STATITEM", ToId(aStatId))
                : YSRConnect.YSRExecuteFill("SELECT FAVMAINNAME, FAVSUBNAME FROM STATFAVORITE WHERE STATID = ? AND USERID = ?", "STATFAVORITE", ToId(aStatId), aUserId);
            // When no row is found, both boxes stay empty.
            if (dt.Rows.Count > 0)
            {
                tbMainName.Text = Convert.ToString(dt.Rows[0][0]).Trim();
                tbSubName.Text = Convert.ToString(dt.Rows[0][1]).Trim();
            }
        }

        /// <summary>
        /// Converts a numeric id and returns -1 for anything else; for example, "12" gives 12 and
        /// "ab" gives -1, which then matches only a row with STATID -1.
        /// </summary>
        private static int ToId(string aStatId)
        {
            int id;
            return int.TryParse(aStatId, out id) ? id : -1;
        }

        private void OnOk(object sender, EventArgs e)
        {
            // The name is required, but the category may be left empty.
            if (tbSubName.Text.Trim().Length == 0)
            {
                tbSubName.Focus();
                return;
            }
            bool done = m_New
                ? YSRConnect.YSRExecuteNonQuery("INSERT INTO STATFAVORITE (STATID, USERID, FAVMAINNAME, FAVSUBNAME) VALUES (?, ?, ?, ?)",
                                                ToId(m_StatId), m_UserId, tbMainName.Text.Trim(), tbSubName.Text.Trim())
                : YSRConnect.YSRExecuteNonQuery("UPDATE STATFAVORITE SET FAVMAINNAME = ?, FAVSUBNAME = ? WHERE STATID = ? AND USERID = ?",
                                                tbMainName.Text.Trim(), tbSubName.Text.Trim(), ToId(m_StatId), m_UserId);
            // Setting DialogResult closes the modal dialog; after a failed call the user can edit
            // the values and try again.
            if (done) DialogResult = DialogResult.OK;
        }
    }
}
