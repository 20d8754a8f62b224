/*
 * Settings dialog with three pages (user info, detail and menu/toolbar) stacked in the same
 * rectangle under a tab strip, with Save and Close buttons. Open adds the three tab captions,
 * opens each page and then shows the page for the selected tab; the tab reports changes as command
 * id 100, and OnSelectTab switches page visibility. The Model setter hands the model to all three
 * pages. Save saves the pages in a fixed order and closes the window only if every page succeeds.
 */
using System.Drawing;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;



namespace FForm
{
    public class FormSetup : UBControl
    {
        protected FormModel model;
        /// <summary>
        /// The pages are created at field initialization, so they exist when the model is passed
        /// down.
        /// </summary>
        public FormModel Model 
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
                userInfo.Model = value;
                detail.Model = value;
                toolBar.Model = value;
            }
        }

        protected UBCtrlTab tab = new UBCtrlTab();
        protected FormSetupUserInfo userInfo = new FormSetupUserInfo();
        protected FormSetupDetail detail = new FormSetupDetail();
        protected FormSetupToolBar toolBar = new FormSetupToolBar();

        protected UBButton btnSave = new UBButton();
        protected UBButton btnClose = new UBButton();

        public FormSetup()
        {
            // ID 100 matches case 100 in Command, and the button ids 20 and 30 match the save and
            // close cases.
            tab.ID = 100;
            AddControl(tab);
            tab.SelectTabColor = Color.FromArgb(255, 255, 255);
            tab.InselectTabColor = Color.FromArgb(0xe0, 0xe3, 0xe8);

            userInfo.Create(110, 0, 0, 100, 100);
            AddControl(userInfo);

            detail.Create(120, 0, 0, 100, 100);
            AddControl(detail);

            toolBar.Create(130, 0, 0, 100, 100);
            AddControl(toolBar);

            btnSave.Create(20, 0, 0, 100, 30); btnSave.Caption = "저장";
            btnClose.Create(30, 0, 0, 100, 30); btnClose.Caption = "닫기";

            AddControl(btnSave);
            AddControl(btnClose);
        }


        protected override void RefreshLayout()
        {
            // Pages sit at y=44, just below the 30-high tab at y=12. For a 400x500 dialog they are
            // 376x395, ending at y=439, and the 60-wide buttons sit at y=455 with x=140 and x=205.
            tab.SetBounds(12, 12, width - 24, 30);
            userInfo.SetBounds(12, 44, width - 24, height - 105);
            detail.SetBounds(12, 44, width - 24, height - 105);
            toolBar.SetBounds(12, 44, width - 24, height - 105);

            btnSave.SetBounds(width / 2 - 60, height - 45, 60, 30);
            btnClose.SetBounds(width / 2 + 5, height - 45, 60, 30);
        }

        // 폼 그림 표시
        protected override void _Render(System.Drawing.Graphics g, float left, float top, UBCursor cursor)
        {
            RenderChilds(g, left, top, cursor);
        }

        /// <summary>
        /// 창열기, Cursor 저장
        /// </summary>
        /// <param name="cursor"></param>
        public override void Open(UBCursor cursor)
        {
            Cursor = cursor;

            FormTheme.ApplyActiveColorSet(btnSave, Cursor);

            Font appHeadFont = new Font("맑은 고딕", 10f, FontStyle.Bold);
            Graphics g1 = Graphics.FromHwnd(cursor.Wnd.Handle);

            string tabCaption = "사용자 정보";
            // Tab order must match the indices used in OnSelectTab: 0 is user info, 1 is detail, 2
            // is the toolbar page.
            tab.AddTab(tabCaption, 100);
            tabCaption = "세부설정";
            tab.AddTab(tabCaption, 100);
            tabCaption = "메뉴설정";
            tab.AddTab(tabCaption, 100);

            userInfo.Open(cursor);
            detail.Open(cursor);
            toolBar.Open(cursor);

            OnSelectTab(cursor);
        }

        protected void OnSelectTab(UBCursor cursor)
        {
            // Any other index leaves page visibility unchanged.
            switch (tab.SelectedIndex)
            {
                case 0:
                    userInfo.Visible = true;
                    detail.Visible = false;
                    toolBar.Visible = false;
                    break;

                case 1:
                    userInfo.Visible = false;
                    detail.Visible = true;
                    toolBar.Visible = false;
                    break;

                case 2:
                    userInfo.Visible = false;
                    detail.Visible = false;
                    toolBar.Visible = true;
                    break;
            }
        }

        public override void Command(int id, int cmd, UBCursor cursor)
        {
            switch (id)
            {
                case 20: //저장
                    // Saves run in the order user info, toolbar, detail. The first failure returns
                    // with the dialog still open, and pages already saved are not undone here.
                    if (!userInfo.Save()) return;
                    if (!toolBar.Save()) return;
                    if (!detail.Save()) return;
                    UBMsgBox.Show("설정이 저장되었습니다", "확인",
                        System.Windows.Forms.MessageBoxButtons.OK, null, StringAlignment.Center);
                    cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE, 0);
                    break;

                case 30: //닫기
                    // Closes without saving any page.
                    cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE, 0);
                    break;

                case 100:
                    OnSelectTab(cursor);
                    break;
            }
        }
    }
}
