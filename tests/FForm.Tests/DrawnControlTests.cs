// Issue 22: faults of FForm's drawn controls and models that a run shows, each through the job the
// user runs.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FForm;
using NorlaDor.Control;
using NorlaDor.Ysr;
using NUnit.Framework;

[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
public class DrawnControlTests : FFormTestBase
{
    static System.Net.HttpListener library;

    [OneTimeSetUp]
    public void HostLibrary()
    {
        if (library == null) library = StandInServer.Program.Host(new StandInServer.FormLibraryService());
    }

    // UBCtrlCalendar: 2024-02-29 in the work date's drop-down, the year clicked and 2023 picked.
    [Test]
    public void WorkDateDropDown_YearPickedFromALeapDay_ShowsTheLastDayOfFebruary()
    {
        Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
        UBDateTextBox box = Field<UBDateTextBox>(Field<object>(main, "workView"), "workDate");
        box.Date = new DateTime(2024, 2, 29);
        Call(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, box.Width - 17, box.Height / 2, 0));
        Form popup = Application.OpenForms.Cast<Form>().First(f => f.Visible && f.GetType().Name == "PopupWnd");
        FormCalendar calendar = Field<FormCalendar>(Field<object>(main, "workView"), "calendar");
        UBCtrlCalendar grid = Field<UBCtrlCalendar>(calendar, "calendar");
        popup.Refresh();                                                  // the title (and its year) drawn

        RectangleF year = Field<RectangleF>(calendar, "rcYear");
        Click(popup, new PointF(year.X + year.Width / 2, year.Y + year.Height / 2));
        Assert.That(grid.DisplayMode, Is.EqualTo(UBCtrlCalendar.CALENDAR_DISPLAY_MODE_YEAR));
        PointF p = InWindow(grid);                                        // 2023: cell 11, column 1 of row 2
        Click(popup, new PointF(p.X + 1.5f * Field<float>(grid, "cellYearWidth"), p.Y + 2.5f * Field<float>(grid, "cellYearHeight")));

        Assert.That(grid.Date, Is.EqualTo(new DateTime(2023, 2, 28)));
    }

    // Config: on a fresh configuration 신규등록 is opened once; the library opened again has no
    // form newer than that, so the row is gone.
    [Test]
    public void FormLibrary_NewRowOpenedOnce_IsGoneWhenTheLibraryOpensAgain()
    {
        File.Delete(Path.Combine(UBYsrFolder.GetFolder(), "exe", "FForm.Config"));
        Main main = StartMain();
        FormSelectDocumentMain select = Field<FormSelectDocumentMain>(main, "selectDocument");
        FormDocCategoryTree tree = Field<FormDocCategoryTree>(select, "category");
        UBCursor cursor = Field<UBCursor>(main, "cursor");
        Pump(() => main.Model.Doc.Lib.Documents.Count > 0);
        Field<UBCtrlTab>(select, "tabCategory").SelectedIndex = 1;
        select.Command(110, 0, cursor);                                   // the 서식 자료실 tab
        FormLibCategoryItem row = tree.Records.OfType<FormLibCategoryItem>().First(r => r.GetCategory() == "신규등록");
        Click(main, RowAt(main, tree, row));

        select.Command(110, 0, cursor);                                   // the tab again

        Assert.That(tree.Records.OfType<FormLibCategoryItem>().Select(r => r.GetCategory()), Has.No.Member("신규등록"));
    }

    // UBUsers: a user whose STAMPIMG is NULL (a user the EMR added without a stamp) in the clinic.
    [Test]
    public void Login_WithAUserWithoutAStamp_LogsTheDoctorIn()
    {
        TestDatabase.Sql("DELETE FROM USERINFO WHERE USERID = 'nostamp'; INSERT INTO USERINFO (USERID, UNAME, DOCTOR, STAMPIMG) VALUES ('nostamp', '도장없음', 0, NULL);");
        try
        {
            Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
            Assert.That(main.Model.Users.LoginUser.userid, Is.EqualTo(Doctor));
        }
        finally
        {
            TestDatabase.Sql("DELETE FROM USERINFO WHERE USERID = 'nostamp';");
        }
    }
}
