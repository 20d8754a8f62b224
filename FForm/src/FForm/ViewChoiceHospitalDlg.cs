/*
 * Borderless dialog that hosts a FormViewChoiceHospital control under a caption bar and returns OK
 * when BP_CHOICE is issued. The constructor creates a cursor bound to this form, and Init gives it
 * to the hosted control. The Model setter shares one model instance between the form and the
 * control. CloseLayout writes the window position into that model's config, so Model has to be
 * assigned before the dialog closes. RefreshLayout places the caption bar at the top and lets the
 * control fill the rest of the form.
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
    /// Summary description for ViewChoiceHospitalDlg.
    /// </summary>
    public class ViewChoiceHospitalDlg : NorlaDor.Control.UBForm, NorlaDor.Control.UBIMainForm
    {
        /// <summary>
        /// resource cleanup록 정의합니다.
        /// </summary>
        private System.ComponentModel.Container components = null;

        protected NorlaDor.Ysr.Model.FormModel model;
        protected NorlaDor.Control.UBCtrlCaptionBar captionBar = new NorlaDor.Control.UBCtrlCaptionBar();
        protected FormViewChoiceHospital ctrl = new FormViewChoiceHospital();

        /// <summary>
        /// Constructor록 정의합니다.
        /// </summary>
        public ViewChoiceHospitalDlg()
        {
            // The cursor names this form as both main form and window, and it is passed to ctrl
            // later in Init.
            cursor = new UBCursorFForm();
            cursor.MainForm = this;
            cursor.Wnd = this;

            InitializeComponent();

            AddControl(captionBar);
            AddControl(ctrl);

            captionBar.Create(10, 0, 0,
            this.Width, 34);
            captionBar.CaptionFontSize = 10f;
            captionBar.CaptionBold = false;
            captionBar.EnableMinimize = false;            
            captionBar.EnableMaximize = false;
            // Runs after InitializeComponent, so this caption is also the window text.
            this.Text = captionBar.Caption = "선택기관 조회";

            this.BackFormColor = System.Drawing.Color.FromArgb(255, 255, 255);
        }

        /// <summary>
        /// Only CMD_CANCEL and BP_CHOICE are handled. Other ids and subCmd have no effect.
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
                case (int)UBConstant.CommandID.BP_CHOICE:
                    {
                        // Setting OK before Close tells the caller a choice was confirmed, whereas
                        // CMD_CANCEL closes without setting a result.
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    break;
                
            }
        }


        #region UBIMainForm 멤버

        /// <summary>
        /// Assigning the model also pushes it into the hosted control, so both read the same data.
        /// </summary>
        public NorlaDor.Ysr.Model.FormModel Model
        {
            set
            {
                this.model = value;
                this.ctrl.Model = value;                
            }
            get { return this.model; }
        }

        /// <summary>
        /// Init must run after Model is set and before the user works with the control, because it
        /// opens the control with this form's cursor.
        /// </summary>
        public void Init()
        {
            //오픈 하면서 콘트롤에 커서를 전달한다.
            ctrl.Open(cursor);            
        }

        protected override void RefreshLayout()
        {
            // The caption bar is given a height of 28 here, replacing the 34 passed to Create.
            captionBar.SetBounds(0, 0, this.Width, 28);
            this.CaptionArea = captionBar.Bounds;

            // With the designer size of 800x562, the control gets (0, 28, 800, 534).
            ctrl.SetBounds(0, 28, this.Width, this.Height - 28);            
        }

        protected override void CloseLayout()
        {
            // Stores the current position and size in the config when the layout closes. A null
            // model makes this throw.
            model.Config.SetViewChoiceHospitalPos(this.Left, this.Top, this.Width, this.Height);
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewChoiceHospitalDlg));
            this.SuspendLayout();
            // 
            // ViewChoiceHospitalDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 562);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("맑은 고딕", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(440, 550);
            this.Name = "ViewChoiceHospitalDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "선택기관 조회";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
