using System;
using System.Drawing;
using System.Windows.Forms;
using NorlaDor.YSR.YSRComClass;

namespace ALROMEXLoginCtrl
{
    /// <summary>로그인 창: 사용자 ID 와 비밀번호를 USERINFO 와 맞추어 본다</summary>
    public class LoginManager
    {
        /// <summary>로그인한 사용자 ID</summary>
        public string aUID = string.Empty;

        /// <summary>로그인 창을 띄운다. 맞는 ID·비밀번호로 확인하면 true, 취소하면 false.</summary>
        public bool Execute(string aAppName, string aUserId)
        {
            using (Form fm = new Form())
            {
                fm.Name = "LoginForm";
                fm.Text = "로그인 - " + aAppName;
                fm.FormBorderStyle = FormBorderStyle.FixedDialog;
                fm.MinimizeBox = false;
                fm.MaximizeBox = false;
                fm.StartPosition = FormStartPosition.CenterScreen;
                fm.ClientSize = new Size(280, 130);

                Label lblUserId = new Label { Text = "사용자 ID", Bounds = new Rectangle(16, 18, 70, 20) };
                TextBox tbId = new TextBox { Name = "tbUserId", Bounds = new Rectangle(96, 16, 164, 21), Text = aUserId ?? string.Empty };
                Label lblPassword = new Label { Text = "비밀번호", Bounds = new Rectangle(16, 48, 70, 20) };
                TextBox tbPw = new TextBox { Name = "tbPassword", Bounds = new Rectangle(96, 46, 164, 21), UseSystemPasswordChar = true };
                Button ok = new Button { Name = "btnOk", Text = "확인", Bounds = new Rectangle(104, 88, 74, 26) };
                Button cancel = new Button { Name = "btnCancel", Text = "취소", Bounds = new Rectangle(186, 88, 74, 26), DialogResult = DialogResult.Cancel };
                ok.Click += (s, e) =>
                {
                    if (CheckUser(tbId.Text.Trim(), tbPw.Text))
                    {
                        aUID = tbId.Text.Trim();
                        fm.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        MessageBox.Show(fm, "사용자 ID 또는 비밀번호가 맞지 않습니다.", YSRMsgStr.Login, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        tbPw.SelectAll();
                        tbPw.Focus();
                    }
                };
                fm.Controls.AddRange(new Control[] { lblUserId, tbId, lblPassword, tbPw, ok, cancel });
                fm.AcceptButton = ok;
                fm.CancelButton = cancel;
                return fm.ShowDialog() == DialogResult.OK;
            }
        }

        private static bool CheckUser(string aUserId, string aPassword)
        {
            System.Data.DataTable dt = YSRConnect.YSRExecuteFill(
                "SELECT COUNT(*) FROM USERINFO WHERE USERID = ? AND COALESCE(PASSWORD, '') = ?", "USERINFO", aUserId, aPassword ?? string.Empty);
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }
    }
}
