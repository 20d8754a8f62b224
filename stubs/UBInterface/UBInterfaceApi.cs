// Stand-in for UBInterface.dll, the EMR's native login module, which cannot be had. It keeps the
// module's calls (open a session, one request, close) and does their work against the clinic
// database: the login checks the user's password in USERINFO, a password change asks for the new
// password and stores it with today's date as PWDSETDATE.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Npgsql;

namespace UBInterface
{
    public static class UBInterfaceApi
    {
        // Request kinds as the callers number them.
        const int Login = 0, ChangePassword = 1, InitPassword = 2;

        static readonly HashSet<string> sessions = new HashSet<string>();

        /// <summary>Opens a session; its key is written to keyValue. 0 is an internal error.</summary>
        public static int COpenUBInterface(StringBuilder serviceNumber, StringBuilder companyCode, StringBuilder softwareCode,
            StringBuilder dbConnectionInfo, StringBuilder keyValue)
        {
            string key = Guid.NewGuid().ToString("N");
            sessions.Add(key);
            keyValue.Clear().Append(key);
            return 1;
        }

        public static int CCloseUBInterface(StringBuilder keyValue)
        {
            return sessions.Remove(keyValue.ToString()) ? 1 : 0;
        }

        public static void CUBSetFPLoginCallBack()
        {
        }

        /// <summary>
        /// Login: 1 accepted, 2 accepted but the password must be changed first, 3 refused.
        /// ChangePassword: 1 changed, 0 cancelled. The record kinds are accepted (1).
        /// </summary>
        public static int CUBInterfaceRequest(StringBuilder kind, StringBuilder keyValue, StringBuilder inputData, StringBuilder outputData)
        {
            if (!sessions.Contains(keyValue.ToString())) return 0;
            string[] input = inputData.ToString().Split((char)8);
            string Arg(int i) => i < input.Length ? input[i] : "";
            outputData.Clear();
            using (NpgsqlConnection db = Open())
            {
                switch (Convert.ToInt32(kind.ToString()))
                {
                    case Login:
                        {
                            var cmd = new NpgsqlCommand("SELECT PASSWORD, PWDINVALID FROM USERINFO WHERE USERID = @id", db);
                            cmd.Parameters.AddWithValue("id", Arg(0));
                            using (var r = cmd.ExecuteReader())
                            {
                                if (!r.Read() || (r.IsDBNull(0) ? "" : r.GetValue(0).ToString()) != Arg(1)) return 3;
                                bool invalid = !r.IsDBNull(1) && Convert.ToInt32(r.GetValue(1)) != 0;
                                return invalid ? 2 : 1;
                            }
                        }
                    case ChangePassword:
                        {
                            string pw = AskNewPassword(Arg(0), Arg(2) == InitPassword.ToString());
                            if (pw == null) return 0;
                            var cmd = new NpgsqlCommand("UPDATE USERINFO SET PASSWORD = @pw, PWDSETDATE = @d, PWDINVALID = false WHERE USERID = @id", db);
                            cmd.Parameters.AddWithValue("pw", pw);
                            cmd.Parameters.AddWithValue("d", DateTime.Today.ToString("yyyyMMdd"));
                            cmd.Parameters.AddWithValue("id", Arg(0));
                            return cmd.ExecuteNonQuery() == 1 ? 1 : 0;
                        }
                    default:
                        return 1;
                }
            }
        }

        /// <summary>The clinic database from DBServer.ini in the YSR2000 folder (the current directory).</summary>
        static NpgsqlConnection Open()
        {
            string host = "127.0.0.1", port = "5432", name = "ysr2000";
            if (File.Exists("DBServer.ini"))
                foreach (string line in File.ReadAllLines("DBServer.ini"))
                {
                    int eq = line.IndexOf('=');
                    if (eq < 0) continue;
                    string k = line.Substring(0, eq).Trim(), v = line.Substring(eq + 1).Trim();
                    if (k == "PGHostIpAddress") host = v;
                    else if (k == "PGPort") port = v;
                    else if (k == "EngineName") name = v.ToLowerInvariant();
                }
            var db = new NpgsqlConnection($"Host={host};Port={port};Database={name};Username=dba;Password=sql;Search Path=dba,public");
            db.Open();
            return db;
        }

        /// <summary>The module's password dialog: new password twice; null when cancelled.</summary>
        static string AskNewPassword(string userID, bool init)
        {
            using (Form dlg = new Form { Text = init ? "비밀번호 설정" : "비밀번호 변경", Name = "UBInterfacePassword",
                FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen,
                MinimizeBox = false, MaximizeBox = false, ClientSize = new Size(320, 150), Font = new Font("맑은 고딕", 9) })
            {
                var l1 = new Label { Text = userID + " 새 비밀번호", Location = new Point(12, 16), AutoSize = true };
                var p1 = new TextBox { Name = "NewPassword", UseSystemPasswordChar = true, Location = new Point(130, 12), Width = 170 };
                var l2 = new Label { Text = "비밀번호 확인", Location = new Point(12, 50), AutoSize = true };
                var p2 = new TextBox { Name = "ConfirmPassword", UseSystemPasswordChar = true, Location = new Point(130, 46), Width = 170 };
                var ok = new Button { Text = "변경", Location = new Point(130, 100), Width = 80 };
                var cancel = new Button { Text = "취소", DialogResult = DialogResult.Cancel, Location = new Point(220, 100), Width = 80 };
                ok.Click += (s, e) =>
                {
                    if (p1.Text.Length < 4 || p1.Text != p2.Text)
                    {
                        MessageBox.Show(dlg, p1.Text != p2.Text ? "비밀번호가 일치하지 않습니다." : "비밀번호는 4자 이상입니다.", dlg.Text);
                        return;
                    }
                    dlg.DialogResult = DialogResult.OK;
                };
                dlg.Controls.AddRange(new Control[] { l1, p1, l2, p2, ok, cancel });
                dlg.AcceptButton = ok;
                dlg.CancelButton = cancel;
                return dlg.ShowDialog() == DialogResult.OK ? p1.Text : null;
            }
        }
    }
}
