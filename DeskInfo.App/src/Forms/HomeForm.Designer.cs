namespace DeskInfo.App.Forms
{
    partial class HomeForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HomeForm));
            this.popupNotifier1 = new PopupNotifier();
            this.SuspendLayout();
            // 
            // popupNotifier1
            // 
            this.popupNotifier1.BlankWidth = 5;
            this.popupNotifier1.BodyColor = System.Drawing.Color.Transparent;
            this.popupNotifier1.BrowserPadding = new System.Windows.Forms.Padding(0);
            this.popupNotifier1.BrowserSize = new System.Drawing.Size(270, 160);
            this.popupNotifier1.ExternalLink = null;
            this.popupNotifier1.HeaderFont = new System.Drawing.Font("맑은 고딕", 9F);
            this.popupNotifier1.HeaderText = null;
            this.popupNotifier1.Html = null;
            this.popupNotifier1.OptionsMenu = null;
            this.popupNotifier1.StateData = null;
            this.popupNotifier1.Y = 0;
            // 
            // HomeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(928, 635);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "HomeForm";
            this.ShowInTaskbar = false;
            this.Text = "데스크인포  ";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HomeForm_FormClosing);
            this.Load += new System.EventHandler(this.HomeForm_Load);
            this.ResumeLayout(false);

        }

        private PopupNotifier popupNotifier1;
    }
}
