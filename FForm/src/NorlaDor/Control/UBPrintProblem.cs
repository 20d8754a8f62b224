/*
 * A fixed-size borderless dialog that hosts a caption bar and a UBCtrlPrintProblem, and exposes
 * the control's PrintStatus and PrinterName. Callers set those properties, call Init so the
 * control hosts its printer combo, then show the dialog. Closing through the caption bar gives
 * DialogResult.Cancel. Command 1000 gives DialogResult.OK; the control sends it once a retried
 * printer reports no problems.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Printing;

namespace NorlaDor.Control
{
    public class UBPrintProblem : UBForm, UBIMainForm
    {
        #region "Printer status"
        /// <summary>
        /// Setting forwards to the control, which rebuilds its problem list at once.
        /// </summary>
        public PrintQueue PrintStatus
        {
            get => ctrl.PrintStatus;
            set => ctrl.PrintStatus = value;
        }

        /// <summary>
        /// Shown in quotes in the panel heading; it changes when the user retries on another
        /// printer.
        /// </summary>
        public string PrinterName
        {
            get => ctrl.PrinterName;
            set => ctrl.PrinterName = value;
        }
        #endregion

        private System.ComponentModel.IContainer components;

        protected UBCtrlCaptionBar captionBar = new UBCtrlCaptionBar();
        protected UBCtrlPrintProblem ctrl = new UBCtrlPrintProblem();

        public UBPrintProblem()
        {
            cursor = new UBCursor();
            cursor.MainForm = this;
            cursor.Wnd = this;

            this.InitializeComponent();

            AddControl(captionBar);
            AddControl(ctrl);
            // Created 34 high to match the strip height that RefreshLayout keeps.
            captionBar.Create(5, 0, 0, this.Width, 34);
            captionBar.EnableMinimize = false;
            captionBar.EnableMaximize = false;
            captionBar.CaptionFontSize = 10;
            captionBar.CaptionBold = false;
            captionBar.Caption = "프린터 장애 처리";

            SizeFix = true;
        }

        #region "UBIMainForm"
        public void Command(int id, int subCmd = 0)
        {
            switch(id)
            {
                case UBCtrlCaptionBar.ID_CLOSE:
                    // On a form shown with ShowDialog, assigning DialogResult closes it with that
                    // result.
                    DialogResult = DialogResult.Cancel;
                    break;
                case 1000:
                    DialogResult = DialogResult.OK;
                    break;
            }
        }

        /// <summary>
        /// Lets the control host its printer combo; call it before the dialog is shown.
        /// </summary>
        public void Init()
        {
            ctrl.Open(cursor);
        }
        #endregion

        protected override void RefreshLayout()
        {
            // Caption strip 34 high; the problem panel fills the rest below it.
            captionBar.SetBounds(0, 0, this.Width, 34);
            CaptionArea = captionBar.Bounds;

            if (ctrl != null)
            {
                ctrl.SetBounds(0, 34, Width, Height - 34);
            }
        }
        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UBPrintProblem));
            this.SuspendLayout();
            // 
            // UBPrintProblem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(598, 584);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("맑은 고딕", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UBPrintProblem";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "UBPrintProblem";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
