using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDorPack.SINAI.Ctrl.ubAboutDlg
{
    /// <summary>프로그램 정보 창: 프로그램 이름·버전, 병원, 사용자</summary>
    public class UBAboutDlg
    {
        public void Execute(string aUserId, string aText, string aAppName)
        {
            string hosName = string.Empty;
            GetHosName(aUserId, ref hosName);

            Assembly asm = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            using (Form fm = new Form())
            {
                fm.Text = "정보 - " + aAppName;
                fm.FormBorderStyle = FormBorderStyle.FixedDialog;
                fm.MinimizeBox = false;
                fm.MaximizeBox = false;
                fm.StartPosition = FormStartPosition.CenterParent;
                fm.ClientSize = new Size(340, 170);

                Label lbl = new Label();
                lbl.SetBounds(16, 16, 308, 100);
                lbl.Text = aAppName + "  (버전 " + asm.GetName().Version + ")" + Environment.NewLine + Environment.NewLine +
                           "병원 : " + hosName + Environment.NewLine +
                           "사용자 : " + aUserId + (string.IsNullOrEmpty(aText) ? string.Empty : Environment.NewLine + aText);
                Button ok = new Button();
                ok.Text = "확인";
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(250, 128, 74, 26);
                fm.Controls.Add(lbl);
                fm.Controls.Add(ok);
                fm.AcceptButton = ok;
                fm.ShowDialog();
            }
        }

        private static void GetHosName(string aUserId, ref string aHosName)
        {
            System.Data.DataTable dt = YSRConnect.YSRExecuteFill(
                "SELECT H.HNAME FROM HOSINFO H, USERINFO U WHERE H.YOYANGNUM = U.YOYANGNUM AND U.USERID = ?", "HOSINFO", aUserId);
            if (dt.Rows.Count > 0) aHosName = Convert.ToString(dt.Rows[0][0]);
        }
    }
}
