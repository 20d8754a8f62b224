/*
 * Patient search panel, made of a combo box that picks the search field, a text box for the search
 * word, search/select/close buttons, a tab strip that picks which list to show, and a
 * FormSearchPatientReport that lists the results. The combo and text box are WinForms controls
 * added to the host window in Open and removed in CloseUp. The other children are UB controls
 * created in the constructor, whose clicks reach Command by id. Each search goes through
 * OnSelectTab, which passes the tab index, combo index and text to lstPatient.Load. Choosing a
 * patient stores its chart number in SelectedChartNo and sends PANEL_PATIENT to the main form.
 * OnClose saves the combo choice to the config so Open can restore it. Model must be set before
 * Open, because Open reads Model.Config.
 */
using System;
using System.Collections.Generic;
using NorlaDor.Control;
using System.Drawing;
using NorlaDor.Ysr.Model;
using System.Windows.Forms;
using System.Data.Common;

namespace FForm
{
    /// <summary>
    /// 수진자 검색 컨트롤
    /// </summary>
    public class FormSearchPatient : UBControl
    {
        #region VAR

        /// <summary>
        /// Backing store for Model. The public setter also passes the value to lstPatient so the
        /// list reads the same config.
        /// </summary>
        protected NorlaDor.Ysr.Model.FormModel model { get; set; }

        /// <summary>
        /// 폼 모델
        /// </summary>
        #region Model

        public NorlaDor.Ysr.Model.FormModel Model
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
                // lstPatient.Open reads column settings from this model, which is why Model has to
                // be set before Open.
                lstPatient.Model = value;
            }
        }

        #endregion

        /// <summary>
        /// The report that the Select button and list commands read the chosen row from. It is
        /// assigned in OnSelectTab, which Open calls.
        /// </summary>
        protected FormSearchPatientReport SelectedReport { get; set; }
        
        /// <summary>
        /// 콤보박스
        /// </summary>
        #region cmbSearch

        protected UBComboBox cmbSearch = new UBComboBox();

        #endregion

        /// <summary>
        /// 텍스트박스
        /// </summary>
        #region txtSearch

        protected UBBorderTextBox txtSearch = new UBBorderTextBox();

        #endregion

        /// <summary>
        /// 버튼
        /// </summary>
        #region btnSearch

        protected UBButton btnSearch = new UBButton();

        #endregion

        /// <summary>
        /// 버튼
        /// </summary>
        #region btnSelect

        protected UBButton btnSelect = new UBButton();

        #endregion
        /// <summary>
        /// 버튼
        /// </summary>
        #region btnClose

        protected UBButton btnClose = new UBButton();

        #endregion

        protected FormSearchPatientReport lstPatient = new FormSearchPatientReport();

        // Tab strip (id 100, Command runs OnSelectTab): all patients, today's outpatients, inpatients.
        protected UBCtrlTab tab = new UBCtrlTab { ID = 100 };
        #endregion

        #region FormSearchPatient

        /// <summary>
        /// 생성자
        /// </summary>
        public FormSearchPatient()
            : base()
        {
            cmbSearch.ButtonImage = NorlaDor.Ysr.Properties.Resources.ComboButton;

            // The first argument to Create matches the id cases in Command: 10 search, 20 select,
            // 25 close, 30 the list. The sizes given here are replaced in RefreshLayout.
            btnSearch.Create(10, 0, 0, 100, 30);
            btnSearch.Caption = "검색";

            btnSelect.Create(20, 0, 0, 100, 30);
            btnSelect.Caption = "선택";

            btnClose.Create(25, 0, 0, 100, 30);
            btnClose.Caption = "닫기";

            lstPatient.Create(30, 0, 0, 100, 100);
            lstPatient.HasBorder = false;
            lstPatient.RoundLT = false;
            lstPatient.RoundRT = false;

            txtSearch.Font = new Font("맑은 고딕", 10);
            txtSearch.BorderStyle = BorderStyle.None;
            // KeyDown runs the search on Enter or F5, and PreviewKeyDown handles Escape.
            txtSearch.KeyDown += new KeyEventHandler(TxtSearch_KeyDown);
            txtSearch.PreviewKeyDown += new PreviewKeyDownEventHandler(TxtSearch_PreviewKeyDown);
            txtSearch.GotFocus += new EventHandler(TxtSearch_GotFocus);
            txtSearch.EmptyString = "검색어";
            // Starts in Hangul input, matching the default search field, which is the name.
            txtSearch.ImeMode = ImeMode.Hangul;
            cmbSearch.SelectedIndexChanged += new EventHandler(CmbSearch_SelectedIndexChanged);

            AddControl(btnSearch);
            AddControl(btnSelect);
            AddControl(btnClose);
            AddControl(lstPatient);
            AddControl(tab);
        }
        #endregion

        #region TxtSearch_GotFocus 검색 상자 텍스트 수정

        /// <summary>
        /// 검색 상자 텍스트 수정
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtSearch_GotFocus(object sender, EventArgs e)
        {
            // Cursor stays null until Open assigns it.
            if (Cursor != null)
            {
                Cursor.KeyControl = null;   // focus를 강제로 텍스트박스로
            }
        }
        #endregion

        #region CmbSearch_SelectedIndexChanged 콤보 박스 선택 변경 시

        /// <summary>
        /// 콤보 박스 선택 변경 시
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbSearch_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The indexes follow the order of the items added in Open. Chart number switches input
            // to Alpha and name switches it to Hangul, while phone and resident number leave the
            // input mode as it was.
            switch (cmbSearch.SelectedIndex)
            {
                case 0: // 차트번호

                    txtSearch.EmptyString = "차트번호";
                    txtSearch.ImeMode = ImeMode.Alpha;
                    txtSearch.Invalidate();
                    break;

                case 1: // 수진자명

                    txtSearch.EmptyString = "수진자명";
                    txtSearch.ImeMode = ImeMode.Hangul;
                    txtSearch.Invalidate();
                    break;

                case 2: // 연락처

                    txtSearch.EmptyString = "연락처";
                    txtSearch.Invalidate();
                    break;

                case 3: // 주민번호

                    txtSearch.EmptyString = "주민번호";
                    txtSearch.Invalidate();
                    break;
            }
        }
        #endregion

        #region TxtSearch_PreviewKeyDown 검색 창에서 키 눌렀을 때

        /// <summary>
        /// 검색 창에서 키 눌렀을 때
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtSearch_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Escape on an empty box closes the host window. On a box with text it only clears the
            // text, so a second Escape is needed to close.
            if (e.KeyCode == Keys.Escape)
            {
                if (string.IsNullOrEmpty(txtSearch.Text) == true && Cursor != null)
                {
                    Cursor.Wnd.Close();
                }
                txtSearch.Text = "";
            }
        }
        #endregion

        #region TxtSearch_KeyDown 검색 창에서 키 눌렀을 때

        /// <summary>
        /// 검색 창에서 키 눌렀을 때
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter or F5 runs the search with bSearching true, then puts focus back in the text
            // box and repaints the window.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.F5)
            {
                Cursor.KeyControl = null;
                OnSelectTab(Cursor, true);
                txtSearch.Focus();
                Cursor.Wnd.Invalidate(false);
            }

            // Any key other than Up or Down clears KeyControl. Up and Down leave the current key
            // control as it is.
            if (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)
                Cursor.KeyControl = null;
        }
        #endregion
        
        /// <summary>
        /// 데이터 핸들 설정
        /// </summary>
        public DbConnection Connection
        {
            set
            {
                // Write-only, and it only forwards the connection to the list's query model.
                lstPatient.Connection = value;
            }
        }

        #region RefreshLayout 레이아웃 및 그리기

        /// <summary>
        /// 새로운 설정에 따라 컨트롤 레이아웃
        /// </summary>
        protected override void RefreshLayout()
        {
            // The combo and text box live in the host window's Controls, so this control's x and y
            // are added to their bounds. Children added through AddControl are placed with offsets
            // relative to this control.
            cmbSearch.SetBounds((int)x + 12, (int)y + 8, 95, 30);
            txtSearch.SetBounds((int)x + 115, (int)y + 8, 150, 30);
            btnSearch.SetBounds(273, 8, 60, 30);
            tab.SetBounds(345, 8, 360, 30);
            // The list keeps 12-pixel side margins and leaves 46 pixels above and 60 below. The
            // buttons sit 50 from the bottom, 50 wide each with a 10-pixel gap, centred on the
            // middle.
            lstPatient.SetBounds(12, 46, width - 24, height - 106);
            btnSelect.SetBounds(width / 2 - 55, height - 50, 50, 30);
            btnClose.SetBounds(width / 2 + 5, height - 50, 50, 30);
        }

        /// <summary>
        /// 컨트롤을 그리기
        /// </summary>
        /// <param name="g"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="cursor"></param>
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            // Only the UB children are drawn here, since the two WinForms controls paint
            // themselves.
            RenderChilds(g, left, top, cursor);
        }
        #endregion
        
        /// <summary>
        /// 컨트롤을 열기
        /// </summary>
        /// <param name="cursor"></param>
        #region Open

        public override void Open(UBCursor cursor)
        {
            // Stores the cursor for the event handlers, which use it outside Open.
            Cursor = cursor;

            FormTheme.ApplyActiveColorSet(btnSelect, Cursor);

            // The items are rebuilt on each Open because CloseUp clears them. Their order must
            // match CmbSearch_SelectedIndexChanged and the selectMethod that Load receives.
            cmbSearch.Items.Clear();
            cmbSearch.Items.Add("차트번호");
            cmbSearch.Items.Add("수진자명");
            cmbSearch.Items.Add("연락처");
            cmbSearch.Items.Add("주민번호");
            cmbSearch.SelectedIndex = 1;
            txtSearch.Text = "";
            txtSearch.ImeMode = ImeMode.Hangul;

            // Tab indexes 0 to 3 become lstPatient.ListKind in OnSelectTab.
            tab.Clear();
            tab.AddTab("전체환자", 90);
            tab.AddTab("외래대기", 90);
            tab.AddTab("외래완료", 90);
            tab.AddTab("입원환자", 90);

            cursor.Wnd.Controls.Add(txtSearch);
            cursor.Wnd.Controls.Add(cmbSearch);

            // -1 in the config means no saved choice and falls back to the name field (index 1).
            // Any other value is the index that OnClose stored.
            if (Model.Config.SearchPatientType == -1)
            {
                cmbSearch.SelectedIndex = 1;
            }
            else
            {
                cmbSearch.SelectedIndex = Model.Config.SearchPatientType;
            }

            // The list is opened first so its columns exist before the first load.
            lstPatient.Open(cursor);

            // The first load runs without bSearching, so no sort and no first-row selection take
            // place.
            OnSelectTab(cursor);
        }
        #endregion

        /// <summary>
        /// 검색창에 커서 위치
        /// </summary>
        #region Focus

        public void Focus()
        {
            // 검색창에 커서 위치
            txtSearch.Focus();

            // Clears key routing so keystrokes go to the text box.
            Cursor.KeyControl = null;
        }
        #endregion

        #region OnSelectTab 폼 선택

        /// <summary>
        /// 폼 선택
        /// </summary>
        /// <param name="cursor"></param>
        protected void OnSelectTab(UBCursor cursor, bool bSearching = false)
        {
            // The ListKind setter marks the list unloaded when the tab changes, so Load queries
            // again even when the text is the same.
            lstPatient.ListKind = tab.SelectedIndex;
            // An empty date makes Load fall back to the date the list stored when it was built.
            lstPatient.Load(cmbSearch.SelectedIndex, txtSearch.Text, "", bSearching);
            SelectedReport = lstPatient;

            // Focus and key control are cleared even after a sorted search has handed key control
            // to the list inside Load.
            cursor.FocusControl = null;
            cursor.KeyControl = null;
            cursor.Wnd.Invalidate();
        }
        #endregion
        
        /// <summary>
        /// 컨트롤을 닫을 때 Control에 추가햇던 텍스트 박스와 콤보박스를 제거한다
        /// </summary>
        /// <param name="cursor"></param>
        #region CloseUp

        public override void CloseUp(UBCursor cursor)
        {
            // Removes the window controls added in Open and clears the combo items, so the next
            // Open starts fresh.
            cursor.Wnd.Controls.Remove(cmbSearch);
            cursor.Wnd.Controls.Remove(txtSearch);

            cmbSearch.Items.Clear();
        }
        #endregion

        /// <summary>
        /// 선택된 차트 번호
        /// </summary>
        #region SelectedChartNo

        public string SelectedChartNo { get; set; }

        #endregion

        #region Command 컨트롤 커맨드

        /// <summary>
        /// 컨트롤 커맨드
        /// </summary>
        /// <param name="id"></param>
        /// <param name="cmd"></param>
        /// <param name="cursor"></param>
        public override void Command(int id, int cmd, UBCursor cursor)
        {
            switch (id)
            {
                case 10:
                    OnSelectTab(cursor, true);
                    
                    break;
                case 20:
                    // Select does nothing when no row is selected.
                    if (SelectedReport.SelectedItem == null)
                    {

                        break;
                    }

                    // The cast holds because the list is only filled with
                    // FormSearchPatientReportItem records.
                    SelectedChartNo = ((FormSearchPatientReportItem)SelectedReport.SelectedItem).Patient.ChartNo;

                    cursor.MainForm.Command(Main.PANEL_PATIENT);
                    break;
                case 25: // 닫기
                    cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE);
                    break;
                case 30:
                case 40:
                case 50:
                case 60:
                    // For ids 30 to 60, only a cmd value of 1 opens the selected patient; other
                    // cmd values are ignored.
                    if (SelectedReport.SelectedItem != null && cmd == 1)
                    {
                        SelectedChartNo = ((FormSearchPatientReportItem)SelectedReport.SelectedItem).Patient.ChartNo;
                        Cursor.MainForm.Command(Main.PANEL_PATIENT);
                    }
                    break;
                // A tab change reloads without bSearching, so the rows are not re-sorted and no
                // first row is selected.
                case 100:
                    OnSelectTab(cursor);
                    break;
            }
        }


        #endregion

        #region Control

        /// <summary>
        /// 마우스 정보
        /// </summary>
        /// <param name="px">마우스 커서 위치</param>
        /// <param name="py">마우스 커서 위치</param>
        /// <param name="cursor">마우스 커서 정보</param>
        /// <returns>True: 마우스 정보를 소비함</returns>
        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            RectangleF rcReset = rcBounds;
            // The reset area is a 35-by-35 square that starts 65 from the right edge and 15 from
            // the top. A press inside it reloads the current tab, and any other press goes to the
            // children.
            rcReset.X = rcBounds.X + rcBounds.Width - 65;
            rcReset.Width = 35;

            rcReset.Y = rcBounds.Y + 15;
            rcReset.Height = 35;

            if (rcReset.Contains(px, py))
            {
                OnSelectTab(cursor);
                return true;
            }

            return base._LButtonDown(px, py, cursor);
        }
        #endregion

        public void OnClose()
        {
            // Saves the chosen search field so the next Open can restore it.
            Model.Config.SearchPatientType = cmbSearch.SelectedIndex;
        }
    }
}
