// A day picked in the work date's calendar drop-down (and a year picked from
// a leap day), 날짜선택 on an opinion field, and the caption bar's menu after 로그아웃, each through the
// mouse the user gives.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FForm;
using NorlaDor.Control;
using NorlaDor.Ysr;
using NUnit.Framework;

/// <summary>
/// The forms, dialogs and timers these tests drive are Windows Forms objects, which need a
/// single-threaded apartment thread.
/// </summary>
[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
public class CalendarPopupTests : FFormTestBase
{
    /// <summary>
    /// Matches the first visible open form by its type's simple name; null when none is showing,
    /// which the tests also use to check that a drop-down or menu has closed.
    /// </summary>
    static Form OpenPopup()
    {
        return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "PopupWnd");
    }

    /// <summary>Where a day of the shown month sits in the window of the calendar.</summary>
    static PointF DayAt(FormCalendar calendar, int day)
    {
        // Column is i % 7 and row is i / 7, each cell's centre taken; for example startColumn 3
        // and day 10 give i = 12, column 5, row 1, so the point is 5.5 cell widths right and
        // header plus 1.5 cell heights down.
        UBControl grid = Field<UBControl>(calendar, "calendar");
        float w = Field<float>(grid, "cellWidth"), h = Field<float>(grid, "cellHeight");
        int i = day - 1 + Field<int>(grid, "startColumn");
        PointF p = InWindow(grid);
        return new PointF(p.X + (i % 7) * w + w / 2, p.Y + Field<float>(grid, "headerHeight") + (i / 7) * h + h / 2);
    }

    /// <summary>
    /// A first click, then the second press, the double-click and the release; no release is sent
    /// once the double-click has disposed the form, as picking a day can.
    /// </summary>
    static void DoubleClick(Form f, PointF p)
    {
        Click(f, p);
        Mouse(f, "OnMouseDown", MouseButtons.Left, p);
        Mouse(f, "OnMouseDoubleClick", MouseButtons.Left, p);
        if (!f.IsDisposed) Mouse(f, "OnMouseUp", MouseButtons.Left, p);
    }

    /// <summary>A day of this month other than today.</summary>
    static DateTime OtherDay()
    {
        // The 1st, or the 2nd when today is the 1st, so a field still showing today fails the
        // assertions.
        return new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day == 1 ? 2 : 1);
    }

    [Test]
    public void WorkDateDropDown_DayClickedStaysPickedAndItsDoubleClickBecomesTheWorkDate()
    {
        Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
        UBDateTextBox box = Field<UBDateTextBox>(Field<object>(main, "workView"), "workDate");
        // A left press 17 pixels in from the box's right edge, at half its height, is what drops
        // the calendar down.
        Call(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, box.Width - 17, box.Height / 2, 0));
        Form popup = OpenPopup();
        Assert.That(popup, Is.Not.Null, "the calendar drops down");
        DateTime day = OtherDay();
        PointF at = DayAt(Field<FormCalendar>(Field<object>(main, "workView"), "calendar"), day.Day);

        // One click on a day must leave the drop-down open; only the double-click that follows
        // closes it and takes the day.
        Click(popup, at);
        Assert.That(OpenPopup(), Is.SameAs(popup), "open after the click on a day");
        DoubleClick(popup, at);

        // The pick must reach both the box and the mediator's work date.
        Assert.That(OpenPopup(), Is.Null);
        Assert.That(box.Date.Date, Is.EqualTo(day));
        Assert.That(main.Model.Mediator.WorkDate.Date, Is.EqualTo(day));
    }

    // 2024-02-29 in the work date's drop-down, the year clicked and 2023 picked.
    [Test]
    public void WorkDateDropDown_YearPickedFromALeapDay_ShowsTheLastDayOfFebruary()
    {
        Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
        UBDateTextBox box = Field<UBDateTextBox>(Field<object>(main, "workView"), "workDate");
        box.Date = new DateTime(2024, 2, 29);
        Call(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, box.Width - 17, box.Height / 2, 0));
        Form popup = OpenPopup();
        FormCalendar calendar = Field<FormCalendar>(Field<object>(main, "workView"), "calendar");
        UBCtrlCalendar grid = Field<UBCtrlCalendar>(calendar, "calendar");
        popup.Refresh();                                                  // the title (and its year) drawn

        RectangleF year = Field<RectangleF>(calendar, "rcYear");
        // A click at the centre of the year's rectangle must switch the grid to year mode, which
        // the next assertion checks.
        Click(popup, new PointF(year.X + year.Width / 2, year.Y + year.Height / 2));
        Assert.That(grid.DisplayMode, Is.EqualTo(UBCtrlCalendar.CALENDAR_DISPLAY_MODE_YEAR));
        PointF p = InWindow(grid);                                        // 2023: cell 11, column 1 of row 2
        // With cellYearWidth 60 and cellYearHeight 30 this clicks 90 pixels right and 75 down from
        // the grid's corner.
        Click(popup, new PointF(p.X + 1.5f * Field<float>(grid, "cellYearWidth"), p.Y + 2.5f * Field<float>(grid, "cellYearHeight")));

        // 2023 has no 29 February, so the day is expected to fall back to the 28th.
        Assert.That(grid.Date, Is.EqualTo(new DateTime(2023, 2, 28)));
    }

    [Test]
    public void OpinionField_DateFromTheContextMenu_OpensTheCalendarAndItsDayLandsInTheField()
    {
        Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
        DateTime day = OtherDay();
        string opened = null;
        // Picking 날짜선택 blocks until its modal form closes, so this timer, ticking every 50 ms in
        // that form's loop, does the work: it stops at the first visible modal form, records its
        // type, double-clicks the day if it is the calendar and closes whatever is still open.
        Timer t = new Timer { Interval = 50 };
        t.Tick += (s, e) =>
        {
            Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.Modal);
            if (f == null) return;
            t.Stop();
            t.Dispose();
            opened = f.GetType().Name;
            if (f is CalendarDlg) DoubleClick(f, DayAt(Field<FormCalendar>(f, "calendarCtrl"), day.Day));
            if (!f.IsDisposed) f.Close();
        };
        t.Start();

        var r = (RectangleF)Call(main.Editor, "FieldRect", main.Editor.GetFieldIndexWithID(100, 0));
        Point pt = new Point((int)r.X + 5, (int)r.Y + 5);
        // The right press on field 100 comes before the menu is shown and used.
        Call(main.Editor, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, pt.X, pt.Y, 0));
        main.Editor.ContextMenuStrip.Show(main.Editor, pt);
        main.Editor.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "날짜선택").PerformClick();
        // Disposed again in case no modal form ever showed, so the timer cannot tick into later
        // tests.
        t.Dispose();

        Assert.That(opened, Is.EqualTo("CalendarDlg"));
        // Loose on format: any text with the four-digit year and the day number passes.
        Assert.That(FieldValue(main, 100), Does.Contain(day.ToString("yyyy")).And.Contain(day.Day.ToString()));
    }

    [Test]
    public void CaptionBarMenu_Logout_LeavesNoMenuDrawnBehindTheLoginDialog()
    {
        Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
        // Starts true so the test fails when the login dialog never appears and the handler never
        // runs.
        bool menuShown = true;
        OnDialog<LoginDlg>(dlg =>
        {
            // The menu must already be gone when the login dialog opens; then the same doctor logs
            // back in so StartMain's session can end normally.
            menuShown = OpenPopup() != null;
            dlg.Controls["txtLoginID"].Text = Doctor;
            dlg.Controls["txtPassword"].Text = DoctorPassword;
            Call(dlg, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 120, 190, 0));
            Call(dlg, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 120, 190, 0));
        });

        RectangleF user = Field<RectangleF>(Field<MainCaptionBar>(main, "captionBar"), "rcUserArea");
        // A press at the centre of the caption bar's user area opens its menu.
        Mouse(main, "OnMouseDown", MouseButtons.Left, new PointF(user.X + user.Width / 2, user.Y + user.Height / 2));
        Click(OpenPopup(), new PointF(20, 15));                          // 로그아웃

        Assert.That(menuShown, Is.False);
    }
}
