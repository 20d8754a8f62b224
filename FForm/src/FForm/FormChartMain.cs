/*
 * Hosts the chart lookup panel: a tab strip choosing the report category, a search box, a
 * checkbox, a refresh button and the FormChartReport listing the patient's records. The search
 * text and the checkbox state are copied into the report before each rebuild. Tab changes set the
 * report's view mode, and that setter rebuilds the list. Candidate switches to the diagnosis view
 * while the editor's current field is in the diagnosis group and restores the saved view
 * elsewhere. prevViewMode is the state shared between tab selection and Candidate.
 */
namespace FForm
{
    using System;
    using System.Data.Odbc;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    using NorlaDor.Control;
    using NorlaDor.Ysr;
    using NorlaDor.Ysr.Model;

    using UBEditor = NorlaDor.Ysr.WinControl.UBEditorCtrl;

    public class FormChartMain : UBControl
    {
        /// <summary>
        /// Holds the view to return to when the editor leaves a diagnosis field. It is updated on
        /// every tab selection and when Candidate enters the diagnosis group.
        /// </summary>
        protected ChartViewMode prevViewMode;
        protected UBSearchTextBox search = new UBSearchTextBox();
        protected UBCtrlCheckBox chkItem = new UBCtrlCheckBox();
        protected UBCtrlTab tab = new UBCtrlTab();
        protected FormChartReport report = new FormChartReport();
        protected UBButton btnRefresh = new UBButton();

        public FormChartMain()
        {
            // These IDs are the values Command switches on, so changing one means changing the
            // matching case there.
            tab.ID = 10;
            AddControl(tab);

            report.ID = 20;
            AddControl(report);

            chkItem.ID = 30;
            AddControl(chkItem);
            chkItem.Caption = "항목만 검색";

            tab.SelectTabColor = Color.FromArgb(255, 255, 255);
            tab.InselectTabColor = Color.FromArgb(239, 242, 248);
            // Tab order matters: OnSelectTab and SetTab map indexes 0 to 5 to Overall, Symptom,
            // Disease, Treatment, Opinion and Lab, in exactly this order.
            tab.AddTab("전체", 50);
            tab.AddTab("증상", 50);
            tab.AddTab("상병", 50);
            tab.AddTab("처방", 50);
            tab.AddTab("소견", 50);
            tab.AddTab("검사", 50);

            report.HasBorder = false;
            report.RoundLT = false;
            report.RoundRT = false;

            prevViewMode = ChartViewMode.Overall;

            // The search box is a window control, so its key and search-button events are wired
            // directly instead of going through Command.
            search.KeyDown += new KeyEventHandler(Search_KeyDown);
            search.PreviewKeyDown += new PreviewKeyDownEventHandler(Search_PreviewKeyDown);
            search.OnSearch += new UBSearchTextBox.UBSearchTextButtonEventHandler(Search_OnSearch);

            btnRefresh.ID = 40;
            btnRefresh.Caption = "새로고침";
            AddControl(btnRefresh);
        }

        #region Search Control Event
        private void Search_OnSearch(object sender)
        {
            // The checkbox state is copied along with the text so the report filters with both.
            // The window is invalidated only when a cursor with a window exists.
            report.SearchText = search.Text;
            report.OnlySearchItem = chkItem.Checked;
            report.Search();
            if (Cursor != null && Cursor.Wnd != null)
                Cursor.Wnd.Invalidate();

            search.Focus();
        }

        private void Search_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Escape clears the search text, the items-only flag and the box itself, then rebuilds
            // the report unfiltered.
            if (e.KeyCode == Keys.Escape)
            {
                report.SearchText = "";
                report.OnlySearchItem = false;
                report.Search();
                search.Text = "";
                Cursor.Wnd.Invalidate();
            }
        }

        private void Search_KeyDown(object sender, KeyEventArgs e)
        {
            // Return repeats the search-button path, so pressing Return and clicking the search
            // button give the same result.
            if (e.KeyCode == Keys.Return)
            {
                report.SearchText = search.Text;
                report.OnlySearchItem = chkItem.Checked;
                report.Search();
                Cursor.Wnd.Invalidate();

                search.Focus();
            }
        }
        #endregion

        protected FormModel model { get; set; }
        public FormModel Model
        {
            get { return model; }
            // Setting the model also hands it to the report, which reads its records from it when
            // building rows.
            set
            {
                model = value;
                report.Model = value;
            }
        }

        public void InitData()
        {
            // Marks the panel open so the next _Render positions and shows the search box.
            bOpen = true;
            report.ViewMode = ChartViewMode.Overall;
            int nSelectTab = tab.SelectedIndex;
            // The report is rebuilt in Overall mode with tab 0 selected. Then the previous tab
            // index is restored and OnSelectTab rebuilds again in that tab's mode.
            tab.SelectedIndex = 0;
            report.ConstructReport(Cursor);

            tab.SelectedIndex = nSelectTab;
            OnSelectTab(Cursor);
        }

        #region FormChartMain Properties

        public ChartViewMode ViewMode
        {
            // Pass-through to the report, so setting it rebuilds the report immediately.
            get { return report.ViewMode; }
            set { report.ViewMode = value; }
        }
        #endregion

        public override void Open(UBCursor cursor)
        {
            // The cursor is stored on both this control and the report before base.Open, because
            // report rebuilds use the report's own Cursor.
            Cursor = cursor;
            report.Cursor = cursor;
            base.Open(cursor);

            // The search box is added hidden; _Render makes it visible once bOpen is set.
            search.Visible = false;
            AddWinControl(search);
            RefreshLayout();
        }

        protected bool bOpen { get; set; }
        public void Close()
        {
            // Because bOpen is cleared, later paints will not show the box again until InitData
            // runs.
            search.Visible = false;
            bOpen = false;
        }
        protected override void RefreshLayout()
        {
                    // Controls are stacked vertically: the refresh button at 16, the checkbox near
                    // 40 and the tabs at 85. The report starts at 115 and its height of height -
                    // 160 ends it 45 pixels above the bottom.
                    tab.SetBounds(16, 85, width- 16, 30);
                    chkItem.SetBounds(width - 100, 40, 100, 30);
                    report.SetBounds(8, 115, width - 8, height - 160);
                    search.Height = 30;
                    search.Width = (int)(rcBounds.Width - 130);

                    // Any exception from invalidating the box is ignored, so the refresh button
                    // below is still laid out.
                    try
                    {
                        search.Invalidate();
                    }
                    catch
                    {
                    }

                    btnRefresh.SetBounds(width - 110, 16, 75, 20);
        }

        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            base._Render(g, left, top, cursor);
            RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);

            // The white rounded panel starts 8 pixels in and stops 45 pixels above the bottom,
            // matching the report's bottom edge set in RefreshLayout.
            RectangleF rcClip = rc;
            rcClip.X += 8;
            rcClip.Width -= 8;
            rcClip.Height -= 45;

            using (Pen penOutline = new Pen(Color.FromArgb(204, 209, 217)))
            using (SolidBrush brFill = new SolidBrush(Color.White))
            using (GraphicsPath path = GetRoundRect(rcClip, report.BorderRound))
            {
                g.FillPath(brFill, path);
                base._Render(g, left, top, cursor);

                RectangleF rcTitle = rc;
                rcTitle.X += 18;
                rcTitle.Y += 8;
                rcTitle.Height = 35;

                using (Font font = new Font("맑은 고딕", 11, FontStyle.Bold))
                using (StringFormat fmt = new StringFormat())
                using (SolidBrush brText = new SolidBrush(Color.FromArgb(34, 34, 34)))
                {
                    fmt.LineAlignment = StringAlignment.Center;
                    g.DrawString("처방조회", font, brText, rcTitle, fmt);
                }

                // Left is updated on every paint so the box follows the horizontal offset. Top and
                // width are set only on the first paint after the panel is opened.
                search.Left = (int)left + 18 + (int)rcBounds.X;
                if (bOpen && search.Visible == false)
                {
                    search.Top = (int)top + 40;
                    search.Width = (int)(rcBounds.Width - 130);
                    search.Visible = true;
                }

                // Children are drawn before the outline so the border path stays visible over
                // them.
                RenderChilds(g, left, top, cursor);
                g.DrawPath(penOutline, path);
            }
        }

        public override void Command(int id, int cmd, UBCursor cursor)
        {
            switch (id)
            {
                case 10:
                    {
                        OnSelectTab(cursor);
                    }
                    break;
                case 30:
                    {
                        // The checkbox re-filters at once. The stored Cursor is preferred, and the
                        // passed cursor is used only when none is stored.
                        report.OnlySearchItem = chkItem.Checked;
                        if (Cursor != null)
                        {
                            report.ConstructReport(Cursor);
                            Cursor.Wnd.Invalidate();
                        }
                        else if (cursor != null)
                        {
                            report.ConstructReport(cursor);
                            cursor.Wnd.Invalidate();
                        }
                    }
                    break;
                case 40: //우측상단 새로고침 버튼
                    {
                        // Refresh does nothing unless a patient with a non-empty number is loaded.
                        if (Model.Record.Patient == null || String.IsNullOrEmpty(Model.Record.Patient.cno))
                            return;

                        // The selected tab index is saved before the reload and set again
                        // afterwards. OnSelectTab then rebuilds the report in that tab's mode from
                        // the reloaded data.
                        int nSelectTab = tab.SelectedIndex;
                        Model.Record.Load(Model.Record.Patient.cno, true);
                        tab.SelectedIndex = nSelectTab;
                        OnSelectTab(cursor);
                    }
                    break;
            }
        }

        protected void OnSelectTab(UBCursor cursor)
        {
            switch (tab.SelectedIndex)
            {
                case 0:
                    {
                        report.ViewMode = ChartViewMode.Overall;
                    }
                    break;
                case 1:
                    {
                        report.ViewMode = ChartViewMode.Symptom;
                    }
                    break;
                case 2:
                    {
                        report.ViewMode = ChartViewMode.Disease;
                    }
                    break;
                case 3:
                    {
                        report.ViewMode = ChartViewMode.Treatment;
                    }
                    break;
                case 4:
                    {
                        report.ViewMode = ChartViewMode.Opinion;
                    }
                    break;
                case 5:
                    {
                        report.ViewMode = ChartViewMode.Lab;
                    }
                    break;
            }
            // Recording the chosen mode here lets Candidate return to it after the editor leaves a
            // diagnosis field.
            prevViewMode = report.ViewMode;
        }

        protected void SetTab(ChartViewMode mode)
        {
            // This is the inverse of OnSelectTab. It only moves the tab selection and does not
            // itself change the report's mode.
            switch (mode)
            {
                case ChartViewMode.Overall:
                    {
                        tab.SelectedIndex = 0;
                    }
                    break;
                case ChartViewMode.Disease:
                    {
                        tab.SelectedIndex = 2;
                    }
                    break;
                case ChartViewMode.Symptom:
                    {
                        tab.SelectedIndex = 1;
                    }
                    break;
                case ChartViewMode.Treatment:
                    {
                        tab.SelectedIndex = 3;
                    }
                    break;
                case ChartViewMode.Opinion:
                    {
                        tab.SelectedIndex = 4;
                    }
                    break;
                case ChartViewMode.Lab:
                    {
                        tab.SelectedIndex = 5;
                    }
                    break;
            }
        }

        public void Candidate(UBCursor cursor)
        {
            // The data group normally comes from the editor's field ID; the switch below overrides
            // it for the listed IDs.
            int fieldID = Model.Mapper.Editor.CurrentProperty.fieldID;
            int nGroupId = UBEditor.GetGroupFromFieldID(fieldID);

            #region 필드 ID 규칙 위반한 항목 처리
            switch (fieldID)
            {
                case 3:         //나이
                case 401001:    //minven
                case 401010:    //tongWon
                case 402015:    //sang_sokhak_opinion
                case 501014:    //lab
                case 601004:    //jin_dan(Nit필드)
                    {
                        // The listed fields get group 0x80 instead of the group derived from their
                        // ID, so the second switch routes them by that value.
                        nGroupId = 0x80;
                    }
                    break;
                case 601001:    //조합기호
                    {
                        nGroupId = 0x00;    //없음.
                    }
                    break;
            }
            #endregion

            switch ((NorlaDor.Ysr.WinControl.UBEditorCtrl.DataGroupID)nGroupId)
            {
                case UBEditor.DataGroupID.Biography:
                    {
                        // Every non-diagnosis group restores the saved view. Each ViewMode
                        // assignment rebuilds the report, even when the mode does not change.
                        ViewMode = prevViewMode;
                    }
                    break;
                case UBEditor.DataGroupID.Vitals:
                    {
                        ViewMode = prevViewMode;
                    }
                    break;
                case UBEditor.DataGroupID.Diagnosis:
                    {
                        // The current view is saved only when it is not already Disease, so
                        // consecutive diagnosis fields keep the view from before the first one.
                        if (ViewMode != ChartViewMode.Disease)
                        {
                            prevViewMode = ViewMode;
                        }

                        ViewMode = ChartViewMode.Disease;
                    }
                    break;
                case UBEditor.DataGroupID.DoctorCheck:
                    {
                        ViewMode = prevViewMode;
                    }
                    break;
                case UBEditor.DataGroupID.Lab:
                    {
                        ViewMode = prevViewMode;
                    }
                    break;
                case UBEditor.DataGroupID.Phenomenon:
                    {
                        ViewMode = prevViewMode;
                    }
                    break;
                case UBEditor.DataGroupID.Opinion:
                    {
                        ViewMode = prevViewMode;
                    }
                    break;
                case UBEditor.DataGroupID.Message:
                    {
                        ViewMode = prevViewMode;
                    }
                    break;
                case UBEditor.DataGroupID.Therapy:
                    {
                        ViewMode = prevViewMode;
                    }
                    break;
                case UBEditor.DataGroupID.Shut:
                    {
                        ViewMode = prevViewMode;
                    }
                    break;
                case UBEditor.DataGroupID.None:
                default:
                    {
                        ViewMode = prevViewMode;
                    }
                    break;
            }
            // The tab selection is synced with the resulting mode without calling OnSelectTab, so
            // prevViewMode keeps the value set above.
            SetTab(ViewMode);
        }

        public void Focus()
        {
            // Gives keyboard focus to the search box, not to this control.
            search.Focus();
        }
    }
}
