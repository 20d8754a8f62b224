/*
 * A borderless preview window with a caption bar on top and a swappable UBCtrlPrintPreview filling
 * the rest. Assigning Form removes any earlier control, adds the new one, loads its button images
 * from this form's resources and lays it out. TotalPage updates both the caption text and the
 * hosted control. Init must run before use: it creates a default control when none is set and
 * opens it with the window's cursor. The caption bar's close command closes the window, and any
 * other command is ignored.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace NorlaDor.Control
{
    public class UBPrintPreview : UBForm, UBIMainForm
    {
        protected UBCtrlCaptionBar captionBar = new UBCtrlCaptionBar();
        protected UBCtrlPrintPreview ctrl;

        /// <summary>
        /// Kept here so a control assigned later receives the count in ConstructForm.
        /// </summary>
        protected int totalPage;
        public int TotalPage
        {
            get => totalPage;
            set
            {
                totalPage = value;
                // Example: a value of 3 puts 3 into the page-count caption.
                captionBar.Caption = string.Format("미리보기 - 총 {0}쪽입니다", value);

                if (ctrl != null)
                {
                    ctrl.TotalPage = value;
                }
            }
        }

        public UBCtrlPrintPreview Form
        {
            get => ctrl;
            set
            {
                // Detaches the old control so two previews never stack in the container.
                if (ctrl != null)
                {
                    RemoveControl(ctrl);
                }
                ctrl = value;
                AddControl(ctrl);
                ConstructForm();
            }
        }
        private System.ComponentModel.IContainer components;

        public UBPrintPreview()
        {
            // The cursor points back to this form so hosted controls can send commands to it and
            // repaint it.
            cursor = new UBCursor();
            cursor.MainForm = this;
            cursor.Wnd = this;

            this.InitializeComponent();

            AddControl(captionBar);

            captionBar.Create(5, 0, 0, Width, 34);
            captionBar.EnableMinimize = false;
            captionBar.EnableMaximize = false;
            captionBar.CaptionFontSize = 10;
            captionBar.CaptionBold = false;
            captionBar.Caption = "미리보기";

            // No control exists yet, so this only sets the caption and the stored count.
            TotalPage = 1;
        }

        /// <summary>
        /// Needs ctrl set; it runs from the Form setter right after ctrl is assigned.
        /// </summary>
        protected void ConstructForm()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UBPrintPreview));

            ctrl.ImageButtonFitWidth = ((System.Drawing.Bitmap)(resources.GetObject("fixToWidth")));
            ctrl.ImageButtonFitWidthOver = ((System.Drawing.Bitmap)(resources.GetObject("fixToWidth_over")));
            ctrl.ImageButtonFitPage = ((System.Drawing.Bitmap)(resources.GetObject("fitToPage")));
            ctrl.ImageButtonFitPageOver = ((System.Drawing.Bitmap)(resources.GetObject("fitToPage_over")));
            ctrl.ImageComboButton = ((System.Drawing.Bitmap)(resources.GetObject("ComboButton")));
            ctrl.ImageButtonFirst = ((System.Drawing.Bitmap)(resources.GetObject("first")));
            ctrl.ImageButtonFirstOver = ((System.Drawing.Bitmap)(resources.GetObject("first_over")));
            ctrl.ImageButtonFirstDisable = ((System.Drawing.Bitmap)(resources.GetObject("first_disable")));
            ctrl.ImageButtonPrev = ((System.Drawing.Bitmap)(resources.GetObject("back")));
            ctrl.ImageButtonPrevOver = ((System.Drawing.Bitmap)(resources.GetObject("back_over")));
            ctrl.ImageButtonPrevDisable = ((System.Drawing.Bitmap)(resources.GetObject("back_disable")));
            ctrl.ImageButtonNext = ((System.Drawing.Bitmap)(resources.GetObject("play")));
            ctrl.ImageButtonNextOver = ((System.Drawing.Bitmap)(resources.GetObject("play_over")));
            ctrl.ImageButtonNextDisable = ((System.Drawing.Bitmap)(resources.GetObject("play_disable")));
            ctrl.ImageButtonLast = ((System.Drawing.Bitmap)(resources.GetObject("last")));
            ctrl.ImageButtonLastOver = ((System.Drawing.Bitmap)(resources.GetObject("last_over")));
            ctrl.ImageButtonLastDisable = ((System.Drawing.Bitmap)(resources.GetObject("last_disable")));
            ctrl.TotalPage = totalPage;
            
            RefreshLayout();
        }

        public void Command(int id, int subCmd = 0)
        {
            if (id == UBCtrlCaptionBar.ID_CLOSE)
            {
                Close();
                return;
            }
        }

        /// <summary>
        /// A passed form replaces the current one; with none passed and no current control a
        /// default one is created; either way ctrl is opened with this window's cursor.
        /// </summary>
        public void Init(UBCtrlPrintPreview form = null)
        {
            if (form != null)
                Form = form;
            if (ctrl == null)
                Form = new UBCtrlPrintPreview();

            ctrl.Open(cursor);
        }

        protected override void RefreshLayout()
        {
            // Caption strip 28 high; the preview control fills the rest of the window from y 28
            // down.
            captionBar.SetBounds(0, 0, Width, 28);
            CaptionArea = captionBar.Bounds;

            if (ctrl != null)
            {
                ctrl.SetBounds(0, 28, Width, Height - 28);
            }
        }

        protected override void CloseLayout()
        {
            // Forwards to ctrl, which must already be set by Init or Form.
            ctrl.OnCloseLayout(cursor);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Passes the key code and the Ctrl-key state to the preview control, which must
            // already be set.
            ctrl.KeyDown(e.KeyCode, e.Control);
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
            this.SuspendLayout();
            // 
            // UBPrintPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1191, 684);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("맑은 고딕", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "UBPrintPreview";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "미리보기";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
