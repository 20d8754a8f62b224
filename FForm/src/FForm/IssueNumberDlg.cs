/*
 * Fixed-size dialog that assigns an issue number to the current document, either as an
 * automatically computed number or as a number typed into edIssueNumber. The caller sets Model and
 * NewNumber, then calls Init. Init fills the text box from editor field 601001 and computes the
 * automatic number, which _RenderBack also draws. Both confirm commands write the chosen number
 * into that editor field when it exists. When there is a work document, they also store the number
 * on it and clear its IssuedDocumentsID. Otherwise they leave the number in the public
 * IssueNumber. A manual number must be non-empty and pass the availability check, or the dialog
 * stays open.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;

using NorlaDor.Control;

namespace FForm
{
    /// <summary>
    /// Summary description for IssueNumberDlg.
    /// </summary>
    public class IssueNumberDlg : UBForm, UBIMainForm
    {
        #region Attibutes
        private System.ComponentModel.Container components = null;
        private UBBorderTextBox edIssueNumber;
        protected UBCtrlCaptionBar captionBar = new UBCtrlCaptionBar();
        protected UBButton btnAutoSelect = new UBButton();
        protected UBButton btnSelect = new UBButton();
        protected UBButton btnClose = new UBButton();
        /// <summary>
        /// Stays empty until Init computes it, and is read by _RenderBack and by the
        /// automatic-number command.
        /// </summary>
        protected string autoIssueNumer = "";
        /// <summary>
        /// The result for callers is filled only when Model.WorkDocument is null. Otherwise it
        /// stays empty and the number goes onto the work document.
        /// </summary>
        public string IssueNumber = "";
        #endregion

        public IssueNumberDlg()
        {
            cursor = new UBCursorFForm();
            cursor.MainForm = this;
            cursor.Wnd = this;

            // Together with the designer's equal minimum and maximum size of 380x310, this keeps
            // the dialog at one size.
            this.SizeFix = true;

            InitializeComponent();
            
            AddControl(captionBar);
            AddControl(btnAutoSelect);
            AddControl(btnSelect);
            AddControl(btnClose);

            captionBar.Create(10, 0, 0,
            this.Width, 34);
            captionBar.EnableMinimize = false;
            captionBar.EnableMaximize = false;
            captionBar.CaptionFontSize = 10f;
            captionBar.CaptionBold = false;            
            captionBar.Caption = "발급번호부여";

            btnAutoSelect.Create(100, 0, 0, 100, 30);
            btnAutoSelect.Caption = "자동발급번호";
            
            btnSelect.Create(1008, 0, 0, 100, 30);
            btnSelect.Caption = "수동발급번호";
            
            btnClose.Create(-100, 0, 0, 100, 30);
            btnClose.Caption = "취소";

            // Defaults to false, so the caller has to set NewNumber after construction and before
            // Init.
            NewNumber = false;
        }

        #region UBIMainForm 멤버

        public void Init()
        {
            FormTheme.ApplyActiveColorSet(btnAutoSelect, this.cursor);

            // Index -1 means the editor has no field with this id, and the text box is then
            // cleared.
            int issueNumberIndex = Model.Mapper.Editor.GetFieldIndexWithID(601001, 0);
            if (issueNumberIndex != -1)
            {
                edIssueNumber.Text = Model.Mapper.Editor.GetFieldData(issueNumberIndex);                
            }
            else
            {
                edIssueNumber.Text = ""; 
            }

            edIssueNumber.TextBox.NumericOnly = true;

            // The automatic number is computed once per Init, from the current document and the
            // work date. With NewNumber it also replaces whatever the editor field supplied.
            this.autoIssueNumer = Model.Doc.Documents.GetIssueNumber(Model.Doc.Documents.Current, Model.Mediator.WorkDate);
            if (NewNumber)
            {
                edIssueNumber.Text = this.autoIssueNumer;
            }
        }

        /// <summary>
        /// Any id other than the three handled cases is ignored.
        /// </summary>
        public void Command(int id, int subCmd = 0)
        {
            switch (id)
            {
                case (int)UBConstant.CommandID.CMD_CANCEL:
                    {
                        this.DialogResult = DialogResult.Cancel;
                        this.Close();
                    }
                    break;

                case (int)UBConstant.CommandID.BP_AUTO_ISSUE_NUMBER:
                    {
                        int I = Model.Mapper.Editor.GetFieldIndexWithID(601001, 0);
                        if (I != -1)
                        {
                            Model.Mapper.Editor.SetFieldData(I, this.autoIssueNumer, 1);
                        }

                        // Both confirm paths clear IssuedDocumentsID whenever they store a number
                        // on the work document.
                        if (Model.WorkDocument != null)
                        {
                            Model.WorkDocument.IssuedDocumentNo = this.autoIssueNumer;
                            Model.WorkDocument.IssuedDocumentsID = "";
                        }
                        else
                        {
                            IssueNumber = autoIssueNumer;
                        }

                        // OK is set only after the number has been written, and the cancel path
                        // sets Cancel explicitly.
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    break;


                case (int)UBConstant.CommandID.BP_ISSUE_NUMBER:
                    {
                        // On empty input the dialog shows a message and refocuses the box. It
                        // returns without closing, so the user can retry.
                        if (string.IsNullOrEmpty(edIssueNumber.Text))
                        {
                            UBMsgBox.Show("수동발급번호를 입력하세요", "확인", MessageBoxButtons.OK, null, StringAlignment.Center);
                            edIssueNumber.Focus();
                            return;
                        }
                        // The existing document's IssuedDocumentsID goes into the availability
                        // check, but NewNumber forces it to empty, as does the lack of a work
                        // document.
                        string issuedDocumentsID = Model.WorkDocument != null ? Model.WorkDocument.IssuedDocumentsID : "";
                        if (this.NewNumber)
                        {
                            issuedDocumentsID = "";
                        }

                        // The year comes from the work date by default. A work document's own
                        // creation year takes precedence, so a document created in an earlier year
                        // is checked against that year.
                        int documentYear = Model.Mediator.WorkDate.Year;
                        if (Model.WorkDocument != null)
                        {
                            documentYear = Model.WorkDocument.CreateDateTime.Year;
                        }

                        // A rejected number shows a message and keeps the dialog open with focus
                        // on the text box. Nothing is written in that case.
                        if (!Model.Doc.Documents.AvailableIssueNumber(Model.Doc.Documents.Current, edIssueNumber.Text, issuedDocumentsID,
                            Model.Mediator.WorkDate, documentYear))
                        {
                            UBMsgBox.Show("이미 사용하고 있는 발급번호입니다.", "확인", MessageBoxButtons.OK, null, StringAlignment.Center);
                            edIssueNumber.Focus();
                            return;
                        }


                        // This takes the same write path as the automatic command, but uses the
                        // typed text.
                        int I = Model.Mapper.Editor.GetFieldIndexWithID(601001, 0);
                        if (I != -1)
                        {
                            Model.Mapper.Editor.SetFieldData(I, edIssueNumber.Text, 1);
                        }

                        if (Model.WorkDocument != null)
                        {
                            Model.WorkDocument.IssuedDocumentNo = edIssueNumber.Text;
                            Model.WorkDocument.IssuedDocumentsID = "";
                        }
                        else
                        {
                            IssueNumber = edIssueNumber.Text;
                        }

                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    break;

            }
        }

        #endregion
                                               
        public bool NewNumber { get; set; }
        #region 그리기
        /// <summary>
        /// Draws the static content under the controls. It shows a three-line notice in a box at
        /// (30, 50) with width Width-60, then right-aligned labels in 100x30 boxes at x=65.
        /// </summary>
        protected override void _RenderBack(System.Drawing.Graphics g)
        {
            base._RenderBack(g);

            Font f = new Font("맑은 고딕", 10, FontStyle.Regular);
            RectangleF r = new RectangleF(30, 50, this.Width - 60, 80);
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Far;
            sf.LineAlignment = StringAlignment.Center;

            StringFormat sf2 = new StringFormat();
            sf2.Alignment = StringAlignment.Near;
            sf2.LineAlignment = StringAlignment.Center;

            SolidBrush normalBrush = new SolidBrush(Color.FromArgb(34, 34, 34));

            string message = "발급번호를 직접 입력할 경우, 번호가 중복되어\n이전 자료가 지워질 가능성이 있으므로 발급번호를\n수동으로 직접 입력시 주의해 주시기 바랍니다.";

            g.DrawString(message, f, normalBrush, r, sf2);


            r.X = 65;
            r.Y = 160;
            r.Width = 100;
            r.Height = 30;

            UBControl.DrawCaption(g, "자동발급번호", f, normalBrush, r, sf);
            RectangleF r1 = r;
            r1.X = 180;
            r1.Width = 120;

            // The rounded box at (180, 160, 120, 30) shows the automatic number as read-only text.
            // It has the same size and x position as edIssueNumber one row below.
            using (GraphicsPath P1 = UBControl.GetRoundRect(r1, 3))
            {
                Pen penRect = new Pen(Color.FromArgb(204, 209, 217));
                SolidBrush brushBack = new SolidBrush(Color.FromArgb(250, 250, 250));

                g.FillPath(brushBack, P1);
                g.DrawPath(penRect, P1);
            }

            // Shrinking the box by 3 pixels on each side keeps the text off the rounded border.
            r1.Inflate(-3, 0f);

            g.DrawString(this.autoIssueNumer ?? "", f, normalBrush, r1, sf2);

            // Moves the label to y=200, which lines up with the designer location (180, 200) of
            // edIssueNumber.
            r.Y = r.Y + 40;
            UBControl.DrawCaption(g, "수동발급번호", f, normalBrush, r, sf);
        }
        #endregion

        /// <summary>
        /// Init and Command dereference this without checks, so it must be set before either runs.
        /// </summary>
        public NorlaDor.Ysr.Model.FormModel Model
        {
            get;
            set;
        }
                        
        protected override void RefreshLayout()
        {
            captionBar.SetBounds(0, 0, this.Width, 28);
            this.CaptionArea = captionBar.Bounds;

            // The buttons are anchored to the bottom-right corner. At 380x310 they sit at x=109,
            // 209 and 309 with y=265, which leaves 5-pixel gaps and an 11-pixel right margin.
            btnAutoSelect.SetBounds(this.Width - 271, this.Height - 45, 95, 30);
            btnSelect.SetBounds(this.Width - 171, this.Height - 45, 95, 30);
            btnClose.SetBounds(this.Width - 71, this.Height - 45, 60, 30);            
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IssueNumberDlg));
            this.edIssueNumber = new NorlaDor.Control.UBBorderTextBox();
            this.SuspendLayout();
            // 
            // edIssueNumber
            // 
            this.edIssueNumber.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(209)))), ((int)(((byte)(217)))));
            this.edIssueNumber.EmptyString = null;
            this.edIssueNumber.Location = new System.Drawing.Point(180, 200);
            this.edIssueNumber.MaxLength = 32767;
            this.edIssueNumber.Multiline = false;
            this.edIssueNumber.Name = "edIssueNumber";
            this.edIssueNumber.ReadOnly = false;
            this.edIssueNumber.RoundRate = 3F;
            this.edIssueNumber.Size = new System.Drawing.Size(120, 30);
            this.edIssueNumber.TabIndex = 0;
            this.edIssueNumber.UseSystemPasswordChar = false;
            // 
            // IssueNumberDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 310);
            this.Controls.Add(this.edIssueNumber);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("맑은 고딕", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximumSize = new System.Drawing.Size(380, 310);
            this.MinimumSize = new System.Drawing.Size(380, 310);
            this.Name = "IssueNumberDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "발급번호 입력";
            this.Controls.SetChildIndex(this.edIssueNumber, 0);
            this.ResumeLayout(false);

        }
    }
}
