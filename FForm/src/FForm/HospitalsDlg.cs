/*
 * Borderless dialog that hosts a FormHospitals control under a caption bar and reports through
 * DialogResult whether the user confirmed a choice. The constructor builds a cursor bound to this
 * form, and Init later hands that same cursor to the hosted control. The Model setter passes the
 * model on to the control, and CloseLayout reads it to store the window position. Model therefore
 * has to be set before the dialog closes. Command closes the dialog, and only BP_HOSPITAL sets the
 * result to OK first.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;

using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
    /// <summary>
    /// Summary description for HospitalsDlg.
    /// </summary>
    public class HospitalsDlg : NorlaDor.Control.UBForm, NorlaDor.Control.UBIMainForm
    {
        /// <summary>
        /// resource cleanup록 정의합니다.
        /// </summary>
        private System.ComponentModel.Container components = null;

        protected NorlaDor.Ysr.Model.FormModel model;
        protected NorlaDor.Control.UBCtrlCaptionBar captionBar = new NorlaDor.Control.UBCtrlCaptionBar();
        protected FormHospitals hospitalsCtrl = new FormHospitals();

        /// <summary>
        /// Constructor록 정의합니다.
        /// </summary>
        public HospitalsDlg()
        {
            // The cursor is created before InitializeComponent and names this form as both main
            // form and window, so it is ready when Init passes it to hospitalsCtrl.
            cursor = new UBCursorFForm();
            cursor.MainForm = this;
            cursor.Wnd = this;

            InitializeComponent();

            AddControl(captionBar);
            AddControl(hospitalsCtrl);

            captionBar.Create(10, 0, 0,
            this.Width, 34);
            captionBar.EnableMinimize = false;
            captionBar.EnableMaximize = false;
            captionBar.CaptionFontSize = 10f;
            captionBar.CaptionBold = false;
            // This runs after InitializeComponent, so the caption bar text also replaces the Text
            // set by the designer.
            this.Text = captionBar.Caption = "병원목록";

            this.BackFormColor = System.Drawing.Color.FromArgb(255, 255, 255);
        }

        /// <summary>
        /// Ids other than CMD_CANCEL and BP_HOSPITAL are ignored, and subCmd is not used.
        /// </summary>
        public void Command(int id, int subCmd = 0)
        {
            switch (id)
            {
                case (int)UBConstant.CommandID.CMD_CANCEL:
                    {
                        this.Close();
                    }
                    break;

                case (int)UBConstant.CommandID.BP_HOSPITAL:
                    {
                        // DialogResult is set before Close, so a caller waiting on the dialog sees
                        // OK for this command only.
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    break;
            }
        }

        #region UBIMainForm 멤버

        /// <summary>
        /// The setter keeps this form and the hosted control on the same model instance.
        /// </summary>
        public NorlaDor.Ysr.Model.FormModel Model
        {
            set
            {
                this.model = value;
                this.hospitalsCtrl.Model = value;
            }
            get { return this.model; }
        }

        public void Init()
        {
            //오픈 하면서 콘트롤에 커서를 전달한다.
            hospitalsCtrl.Open(cursor);
        }

        protected override void RefreshLayout()
        {
            // The caption bar is given a height of 28 here, not the 34 passed to Create, and the
            // control starts right below it.
            captionBar.SetBounds(0, 0, this.Width, 28);
            this.CaptionArea = captionBar.Bounds;

            // The control fills the rest of the client area. With the designer size of 800x600 it
            // gets (0, 28, 800, 572).
            hospitalsCtrl.SetBounds(0, 28, this.Width, this.Height - 28);
        }

        protected override void CloseLayout()
        {
            // Saves the current left, top, width and height into the model's config when the
            // layout closes. A null model makes this throw.
            model.Config.SetHospitalsPos(this.Left, this.Top, this.Width, this.Height);
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HospitalsDlg));
            this.SuspendLayout();
            // 
            // HospitalsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("맑은 고딕", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(500, 600);
            this.Name = "HospitalsDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "의료기관 입력";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
