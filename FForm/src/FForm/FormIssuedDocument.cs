/*
 * Shows a searchable list of issued documents with a date range, a search-type combo and text box,
 * a print strip, and select, delete and close buttons. Every button, list and calendar event
 * arrives in Command as a numeric id. Model must be set before Open, because the setter hands it
 * to the list and print parts and Open reads the saved search type from Model.Config. Each search
 * goes through DoSearch, which passes the chosen field, text and date range to the list and writes
 * the search type back to the config; closing stores it as well. One calendar popup serves both
 * date boxes and reports back under a different id for each.
 */
namespace FForm;
using System;
using System.Drawing;
using System.Windows.Forms;
using NorlaDor;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

public class FormIssuedDocument : UBControl
{
    /// <summary>
    /// Backing field for Model; it is assigned only through the Model setter, so the list and print
    /// parts always receive the same instance.
    /// </summary>
    protected FormModel model;
    /// <summary>
    /// Date range of the search. While startDate is disabled, DoSearch ignores it and searches from
    /// a fixed early date. The ID values 200 and 210 given to these boxes are the Command cases
    /// that open the calendar.
    /// </summary>
    protected UBDateTextBox startDate = new UBDateTextBox();
    protected UBDateTextBox endDate = new UBDateTextBox();
    protected UBBorderTextBox edSearch = new UBBorderTextBox();
    protected UBButton btnSearch = new UBButton();
    protected UBComboBox cmbSearch = new UBComboBox();
    protected UBButton btn1Month = new UBButton();
    protected UBButton btn3Month = new UBButton();
    protected UBButton btnOverall = new UBButton();
    protected UBButton btnSelect = new UBButton();
    protected UBButton btnDelete = new UBButton();
    protected UBButton btnClose = new UBButton();

    protected FormIssuedDocumentReport list = new FormIssuedDocumentReport();
    /// <summary>
    /// Printer, copies, print and export of the chosen row without opening it (the list's selection
    /// becomes its Record).
    /// </summary>
    protected FormPrint print = new FormPrint();

    public FormIssuedDocument()
    {
        // The default range runs from one month before today to today, the same span the first
        // period button sets.
        startDate.Date = DateTime.Today.AddMonths(-1);
        endDate.Date = DateTime.Today;

        // Enter in the start box moves focus to the end box; Enter in the end box runs the search.
        startDate.OnEnterPressed += StartDate_OnEnterPressed;
        endDate.OnEnterPressed += EndDate_OnEnterPressed;

        // The first Create argument is the id that Command switches on. Ids 10, 20 and 30 are the
        // one-month, three-month and whole-range buttons.
        btn1Month.Create(10, 0, 0, 95, 30);
        btn1Month.Caption = "1개월";
        btn3Month.Create(20, 0, 0, 95, 30);
        btn3Month.Caption = "3개월";
        btnOverall.Create(30, 0, 0, 95, 30);
        btnOverall.Caption = "전체";

        // The list reports under id 100. There, cmd 0 updates the print strip and cmd 1 opens the
        // row.
        list.Create(100, 0, 0, 100, 100);
        list.HasBorder = false;
        list.RoundRT = false;
        list.RoundLT = false;

        btnSelect.Create(40, 0, 0, 95, 30);
        btnSelect.Caption = "선택";
        btnDelete.Create(50, 0, 0, 95, 30);
        btnDelete.Caption = "삭제";
        btnClose.Create(60, 0, 0, 95, 30);
        btnClose.Caption = "닫기";

        // startDate, endDate, cmbSearch and edSearch are window controls, so they are attached in
        // Open with AddWinControl rather than here.
        AddControl(btn1Month);
        AddControl(btn3Month);
        AddControl(btnOverall);

        AddControl(btnSearch);

        AddControl(list);
        AddControl(print);

        AddControl(btnSelect);
        AddControl(btnDelete);
        AddControl(btnClose);

        // Item order matters: SelectedIndex 0, 1 or 2 is passed to the list's Search as its
        // method. The same indices pick the placeholder in CmbSearch_SelectedIndexChanged.
        cmbSearch.Items.Add("수진자명");
        cmbSearch.Items.Add("차트번호");
        cmbSearch.Items.Add("서식명");
        cmbSearch.SelectedIndex = 0;
        cmbSearch.ButtonImage = NorlaDor.Ysr.Properties.Resources.ComboButton;
        cmbSearch.SelectedIndexChanged += CmbSearch_SelectedIndexChanged;
        edSearch.EmptyString = "수진자명";
        edSearch.ImeMode = ImeMode.Hangul;

        startDate.ParentControl = this;
        startDate.ID = 200;

        endDate.ParentControl = this;
        endDate.ID = 210;

        // Id 35 is the Command case that runs a plain search with the current inputs.
        btnSearch.ID = 35;
        btnSearch.Caption = "검색";
        edSearch.KeyDown += EdSearch_KeyDown;
        edSearch.GotFocus += EdSearch_GotFocus;
    }

    /// <summary>
    /// Searches at once, but only after Open has set Cursor.
    /// </summary>
    void EndDate_OnEnterPressed()
    {
        if (Cursor != null)
        {
            DoSearch(Cursor);
        }
    }

    void StartDate_OnEnterPressed()
    {
        endDate.InitFocus();
    }

    /// <summary>
    /// Keeps the text box placeholder matched to the chosen search field. An index outside 0 to 2
    /// leaves it unchanged.
    /// </summary>
    void CmbSearch_SelectedIndexChanged(object? sender, EventArgs e)
    {
        switch (cmbSearch.SelectedIndex)
        {
            case 0:
                edSearch.EmptyString = "수진자명";
                break;
            case 1:
                edSearch.EmptyString = "차트번호";
                break;
            case 2:
                edSearch.EmptyString = "서식명";
                break;
        }
    }

    /// <summary>
    /// Clears the cursor's KeyControl whenever the text box gains focus; nothing happens before
    /// Open has set Cursor.
    /// </summary>
    void EdSearch_GotFocus(object? sender, EventArgs e)
    {
        if (Cursor != null)
        {
            Cursor.KeyControl = null;
        }
    }

    /// <summary>
    /// Return clears KeyControl the same way, then searches with the current field and text.
    /// </summary>
    void EdSearch_KeyDown(object? sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return)
        {
            Cursor.KeyControl = null;
            DoSearch(Cursor);
        }
    }

    /// <summary>
    /// Passes the same instance to the list, which rebuilds its columns from it, and to the print
    /// strip.
    /// </summary>
    public FormModel Model
    {
        set
        {
            model = value;
            list.Model = value;
            print.Model = value;
        }
        get
        {
            return model;
        }
    }

    public UBDocRecordData SelectData { get; set; }

    /// <summary>
    /// Cursor is stored before the child parts open. The saved search type is restored before the
    /// first search so that search uses it; setting SelectedIndex also fires the placeholder
    /// update.
    /// </summary>
    public override void Open(UBCursor cursor)
    {
        Cursor = cursor;
        list.Open(cursor);
        print.Open(cursor);
        print.SetVisible(true);

        FormTheme.ApplyActiveColorSet(btnSelect, Cursor);

        cmbSearch.SelectedIndex = Model.Config.SearchHistoryType;

        // The native date, combo and text controls are attached only here, once a cursor exists.
        AddWinControl(startDate);
        AddWinControl(endDate);
        AddWinControl(cmbSearch);
        AddWinControl(edSearch);

        DoSearch(cursor);
    }

    /// <summary>
    /// Does nothing while no search type is selected (index -1). Otherwise it requeries the list,
    /// repaints the window and saves the chosen type as the next default.
    /// </summary>
    protected void DoSearch(UBCursor cursor)
    {
        if (cmbSearch.SelectedIndex == -1) return;

        // A disabled start box, set by the whole-range button, widens the search to begin at a
        // fixed early date. The end date always applies.
        if (!startDate.Enabled)
        {
            list.Search(cmbSearch.SelectedIndex, edSearch.Text, "1900-01-01", endDate.Date.ToShortDateString());
        }
        else
        {
            list.Search(cmbSearch.SelectedIndex, edSearch.Text, startDate.Date.ToShortDateString(), endDate.Date.ToShortDateString());
        }

        Cursor.Wnd.Invalidate();

        Model.Config.SearchHistoryType = cmbSearch.SelectedIndex;
    }

    /// <summary>
    /// With width W, the right-aligned search row places the combo at W-380 to W-290, the text box
    /// at W-281 to W-81 and the button at W-73 to W-13, leaving 9- and 8-pixel gaps. The list runs
    /// from 46 to height-150, and the 80-pixel print strip starts 8 pixels below it.
    /// </summary>
    protected override void RefreshLayout()
    {
        startDate.SetBounds(12, (int)y + 8, 120, 30);
        endDate.SetBounds(140, (int)y + 8, 120, 30);

        btn1Month.SetBounds(270, 8, 55, 30);
        btn3Month.SetBounds(333, 8, 55, 30);
        btnOverall.SetBounds(396, 8, 55, 30);

        cmbSearch.SetBounds((int)(rcBounds.Width - 380), (int)y + 8, 90, 30);
        edSearch.SetBounds((int)(rcBounds.Width - 281), (int)y + 8, 200, 30);
        btnSearch.SetBounds(rcBounds.Width - 73, 8, 60, 30);

        list.SetBounds(12, 46, width - 24, height - 196);
        print.SetBounds(12, height - 142, width - 24, 80);

        // Three 60-wide buttons with 8-pixel gaps centred on halfW. Together they span halfW-98 to
        // halfW+98.
        float halfW = width / 2;

        btnSelect.SetBounds(halfW - 98, height - 45, 60, 30);
        btnDelete.SetBounds(halfW - 30, height - 45, 60, 30);
        btnClose.SetBounds(halfW + 38, height - 45, 60, 30);
    }

    protected override void _Render(System.Drawing.Graphics g, float left, float top, UBCursor cursor)
    {
        RenderChilds(g, left, top, cursor);
    }

    public UBDocRecordData SelectedData { get; set; }
    /// <summary>
    /// Dispatches on the source id; cmd is read only for the list (id 100).
    /// </summary>
    public override void Command(int id, int cmd, UBCursor cursor)
    {
        switch (id)
        {
            // Both period buttons count back from the current end date, not from today, and
            // re-enable the start box.
            case 10:

                startDate.Enabled = true;
                startDate.Date = endDate.Date.AddMonths(-1);
                DoSearch(cursor);
                break;
            case 20:
                startDate.Enabled = true;
                startDate.Date = endDate.Date.AddMonths(-3);
                DoSearch(cursor);
                break;
            // The disabled start box is the whole-range flag that DoSearch checks.
            case 30:
                startDate.Enabled = false;
                DoSearch(cursor);
                break;
            case 35:
                DoSearch(cursor);
                break;
            // Makes the selected record the working document and asks the main form for the
            // issued-document panel. Without a selection nothing happens.
            case 40: // 보기
                if (list.SelectedItem != null)
                {
                    Model.WorkDocument = ((FormIssuedDocumentReportItem)list.SelectedItem).Data;
                    cursor.MainForm.Command(Main.PANEL_ISSUED, 0);
                }
                break;
            case 50: // 삭제
                if (list.SelectedItem != null)
                {
                    UBDocRecordData selectRecordData = ((FormIssuedDocumentReportItem)list.SelectedItem).Data;

                    // Deletion is refused only when the record has an issuer, that issuer is not
                    // the logged-in user, and the user is not a supervisor. A record with an empty
                    // userID can be deleted by anyone.
                    if (selectRecordData.userID != Model.Users.LoginUser.userid && !Model.Users.LoginUser.IsSupervisor && !String.IsNullOrEmpty(selectRecordData.userID))
                    {
                        UBMsgBox.Show("선택한 증명서를 삭제할 수 없습니다.\n발급자를 확인하여 주십시오.",
                            "확인",
                            MessageBoxButtons.OK, NorlaDor.Ysr.Properties.Resources.ErrorIcon,
                            StringAlignment.Near);
                        break;
                    }

                    // Records of type OldData are never deleted here.
                    if (selectRecordData.RecordType == UBCertState.OldData)
                    {
                        UBMsgBox.Show("구서식은 삭제할 수 없습니다.",
                            "확인",
                            MessageBoxButtons.OK, null,
                            StringAlignment.Center);
                        break;
                    }

                    UBMsgBox MsgBox = new UBMsgBox();

                    MsgBox.Caption = "확인";
                    MsgBox.Msg = "삭제하면 복구할 수 없습니다." + "\n" + "작성한 서식을 삭제하시겠습니까?";
                    // The delete button's id 6 equals the value of DialogResult.Yes, so the check
                    // below passes only for that button; it is also the default button.
                    MsgBox.AddExtButton(6, "삭제");
                    MsgBox.AddExtButton(7, "삭제안함");
                    MsgBox.MsgIcon = NorlaDor.Ysr.Properties.Resources.warning;
                    MsgBox.MessageAlignment = StringAlignment.Near;
                    MsgBox.DefaultButton = 6;

                    if (MsgBox.Show() == System.Windows.Forms.DialogResult.Yes)
                    {
                        // If the record being deleted is the open working document, its
                        // IssuedDocumentsID is emptied and the editor is marked unmodified, so the
                        // document no longer carries the deleted record's id.
                        if (Model.WorkDocument != null && Model.WorkDocument.IssuedDocumentsID == selectRecordData.IssuedDocumentsID)
                        {
                            Model.WorkDocument.IssuedDocumentsID = "";
                            Model.Mapper.Editor.SetDocumentModified(false);
                        }

                        // The list is requeried afterwards so the deleted row disappears.
                        Model.History.DeleteDocument(selectRecordData);
                        DoSearch(cursor);
                    }
                }
                break;
            case 60: // 닫기
                // Saves the search type before closing, as OnClose does.
                Model.Config.SearchHistoryType = cmbSearch.SelectedIndex;
                cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE, 0);
                break;
            case 100:
                // cmd 0 hands the selected row to the print strip; cmd 1 opens it like the select
                // button. Both do nothing without a selection.
                if (cmd == 0 && list.SelectedItem != null)
                    print.Record = ((FormIssuedDocumentReportItem)list.SelectedItem).Data;
                if (cmd == 1)
                {
                    if (list.SelectedItem != null)
                    {
                        Model.WorkDocument = ((FormIssuedDocumentReportItem)list.SelectedItem).Data;
                        Cursor.MainForm.Command(Main.PANEL_ISSUED, 0);
                    }
                }
                break;
            // Opens the shared calendar just below the start box by converting the box's
            // bottom-left corner from client to screen coordinates. The calendar's ID becomes 205,
            // the case that copies its date back.
            case 200: // 달력
                {
                    Win32.POINT pt;
                    pt.X = startDate.Bounds.X;
                    pt.Y = startDate.Bounds.Bottom;

                    Win32.ClientToScreen(Cursor.Wnd.Handle, ref pt);

                    calendar.ID = 205;
                    calendar.Model = Model;
                    calendar.Date = startDate.Date;
                    calendar.Dispatcher = this;

                    calendar.Open(Cursor);

                    Cursor.Popup.Show(pt.X, pt.Y, 400, 400, calendar);
                }
                break;
            // Copies the picked date into the start box, refocuses it and searches again.
            case 205:
                startDate.Date = calendar.Date;
                startDate.Focus();
                DoSearch(Cursor);
                break;
            // Same as case 200 for the end box, reporting back under 215.
            case 210: // 달력
                {
                    Win32.POINT pt;
                    pt.X = endDate.Bounds.X;
                    pt.Y = endDate.Bounds.Bottom;

                    Win32.ClientToScreen(Cursor.Wnd.Handle, ref pt);

                    calendar.ID = 215;
                    calendar.Model = Model;
                    calendar.Date = endDate.Date;
                    calendar.Dispatcher = this;

                    calendar.Open(Cursor);

                    Cursor.Popup.Show(pt.X, pt.Y, 400, 400, calendar);
                }
                break;
            case 215:
                endDate.Date = calendar.Date;
                endDate.Focus();
                DoSearch(Cursor);
                break;
        }
    }

    /// <summary>
    /// Stores the selected search type for the next Open, as the close command does.
    /// </summary>
    public void OnClose()
    {
        Model.Config.SearchHistoryType = cmbSearch.SelectedIndex;
    }
    //-------------------------------------------------
    // Calendar
    //-------------------------------------------------

    protected FormCalendar calendar = new FormCalendar();
}
