/*
 * Shows a fixed dialog that asks for a reason before a download and records it. Callers pass the
 * window title, user id, IP address and app name to SetValue, show the dialog, and after OK call
 * SetPILOG_DOWNLOADREASON to insert those values with the typed reason and the current time. The
 * four values live in static fields, so every instance shares them.
 */
#region USING전체참조

using System;
using System.Drawing;
using System.Windows.Forms;
using NorlaDor.YSR.YSRComClass;

#endregion USING전체참조

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// Summary description for frmPrivacyMemo.
    /// </summary>
    public class frmPrivacyMemo : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox tBPrivacyMemo;
        private Label lbl_Info01;
        private Label lbl_Info02;
        private System.Windows.Forms.Label lblPrivacyMemo;

        public frmPrivacyMemo()
        {
            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeComponent();

        }

        /// <summary>
        /// OK starts disabled and both buttons carry a DialogResult, so ShowDialog returns OK or
        /// Cancel without click handlers; with ControlBox off the title bar has no close button.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.tBPrivacyMemo = new System.Windows.Forms.TextBox();
            this.lblPrivacyMemo = new System.Windows.Forms.Label();
            this.lbl_Info01 = new System.Windows.Forms.Label();
            this.lbl_Info02 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(436, 149);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(95, 29);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "취소(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(337, 149);
            this.btnOK.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(95, 29);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "확인(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // tBPrivacyMemo
            // 
            this.tBPrivacyMemo.Location = new System.Drawing.Point(8, 106);
            this.tBPrivacyMemo.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tBPrivacyMemo.MaxLength = 80;
            this.tBPrivacyMemo.Name = "tBPrivacyMemo";
            this.tBPrivacyMemo.Size = new System.Drawing.Size(523, 28);
            this.tBPrivacyMemo.TabIndex = 9;
            this.tBPrivacyMemo.TextChanged += new System.EventHandler(this.tBPrivacyMemo_TextChanged);
            // 
            // lblPrivacyMemo
            // 
            this.lblPrivacyMemo.AutoSize = true;
            this.lblPrivacyMemo.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblPrivacyMemo.Location = new System.Drawing.Point(6, 77);
            this.lblPrivacyMemo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPrivacyMemo.Name = "lblPrivacyMemo";
            this.lblPrivacyMemo.Size = new System.Drawing.Size(260, 18);
            this.lblPrivacyMemo.TabIndex = 8;
            this.lblPrivacyMemo.Text = "다운로드 사유를 입력해주세요.";
            // 
            // lbl_Info01
            // 
            this.lbl_Info01.AutoSize = true;
            this.lbl_Info01.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lbl_Info01.Location = new System.Drawing.Point(6, 19);
            this.lbl_Info01.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_Info01.Name = "lbl_Info01";
            this.lbl_Info01.Size = new System.Drawing.Size(526, 18);
            this.lbl_Info01.TabIndex = 12;
            this.lbl_Info01.Text = "청구SW 보안인증에 따라 개인정보를 포함한 문서를 다운로드 시";
            // 
            // lbl_Info02
            // 
            this.lbl_Info02.AutoSize = true;
            this.lbl_Info02.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lbl_Info02.Location = new System.Drawing.Point(6, 48);
            this.lbl_Info02.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_Info02.Name = "lbl_Info02";
            this.lbl_Info02.Size = new System.Drawing.Size(284, 18);
            this.lbl_Info02.TabIndex = 13;
            this.lbl_Info02.Text = "사유를 반드시 입력하여야 합니다.";
            // 
            // frmPrivacyMemo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(542, 192);
            this.ControlBox = false;
            this.Controls.Add(this.lbl_Info02);
            this.Controls.Add(this.lbl_Info01);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tBPrivacyMemo);
            this.Controls.Add(this.lblPrivacyMemo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.Name = "frmPrivacyMemo";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "사유입력";
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        public void SetValue( string MTitle, string MUserId, string MIpAddr, string MAppname)
        {
            FTitle = MTitle;
            FUserId = MUserId;
            FIpAddr = MIpAddr;
            FAppname = MAppname;
        }

        public void SetPILOG_DOWNLOADREASON()
        {
            string SQLs = string.Empty;

            // GetStrWithComma appends a comma to each quoted value except the last one, giving six
            // values for six columns; the quoted separators in the time format keep '-', ':' and
            // '.' fixed whatever the culture.
            SQLs = "INSERT INTO DBA.PILOG_DOWNLOADREASON (USERID, PROGNAME, ACCESS_WND, PCIP, REASON, DOWNLOAD_DATETIME) "
                 + "VALUES(" + UBString.GetStrWithComma(UBString.QuotedStr(FUserId))
                            + UBString.GetStrWithComma(UBString.QuotedStr(FAppname))
                            + UBString.GetStrWithComma(UBString.QuotedStr(FTitle))
                            + UBString.GetStrWithComma(UBString.QuotedStr(FIpAddr))
                            + UBString.GetStrWithComma(UBString.QuotedStr(this.tBPrivacyMemo.Text))
                            + UBString.QuotedStr(DateTime.Now.ToString("yyyy'-'MM'-'dd HH':'mm':'ss'.'fff"))
                            + ")" ;
            YSRConnect.YSRExecuteNonQuery(SQLs);

        }

        private static string FTitle = string.Empty;
        private static string FUserId = string.Empty;
        private static string FIpAddr = string.Empty;
        private static string FAppname = string.Empty;


        private void tBPrivacyMemo_TextChanged(object sender, EventArgs e)
        {
            // Text made only of spaces still counts as non-empty and enables OK.
            this.btnOK.Enabled = !string.IsNullOrEmpty(this.tBPrivacyMemo.Text);
        }
    }
}
