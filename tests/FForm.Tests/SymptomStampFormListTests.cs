// Symptoms appended one after another and ordered by name, the stamps after a settings save, the form list's search box
// and the library's new and update lists.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FForm;
using NorlaDor.Control;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;
using NUnit.Framework;

/// <summary>
/// Tests symptom entry and sorting in the symptom lookup, the stamps drawn after saving the
/// settings, the form search box, and the form library's new and update rows. Symptom and stamp
/// tests change SYMPTOMCODE, HOSINFO and USERINFO rows through SQL and undo them in finally.
/// Library tests rewrite or delete FForm.Config, which the base class restores after the fixture.
/// The library service is hosted once per run, and its documents load in the background, so Pump
/// waits for them before the library tab is opened.
/// </summary>
[TestFixture]
public class SymptomStampFormListTests : FFormTestBase
{
    /// <summary>
    /// Static, so a second setup in the same run does not host the library again.
    /// </summary>
    static System.Net.HttpListener library;

    /// <summary>The form library, hosted here unless the stand-in server or another fixture runs it.</summary>
    [OneTimeSetUp]
    public void HostLibrary()
    {
        if (library == null) library = StandInServer.Program.Host(new StandInServer.FormLibraryService());
    }

    static string[] Titles(FormDocList list)
    {
        return list.Records.Select(r => ((IFormDocumentItem)r).Title).ToArray();
    }

    /// <summary>A red 20×20 PNG as SQL hex, the stamp the tests give.</summary>
    static string RedStampHex()
    {
        using (Bitmap red = new Bitmap(20, 20))
        using (MemoryStream ms = new MemoryStream())
        {
            using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
            red.Save(ms, ImageFormat.Png);
            return BitConverter.ToString(ms.ToArray()).Replace("-", "");
        }
    }

    [Test]
    public void SymptomLookup_SecondSymptomGoesOnTheNextLineOfTheField()
    {
        TestDatabase.Sql("DELETE FROM SYMPTOMCODE WHERE UCODE IN ('S01','S02'); INSERT INTO SYMPTOMCODE (UCODE, SYMPTOM, USERID) VALUES ('S01', '복통', ''), ('S02', '어지러움', '');");
        // Form 3 is opened, the form that has the 주요증상 field 403001.
        Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "3", "100");
        // Puts the caret in field 403001, so the symptoms entered in the dialog are written there.
        Call(main.Editor, "SetCurrent", main.Editor.GetFieldIndexWithID(403001, 0));   // a click in 주요증상
        OnDialog<FormPanelDlg>(dlg =>
        {
            UBControl panel = Field<UBControl>(dlg, "panel");
            UBCtrlReport list = Field<UBCtrlReport>(panel, "lstSymptom");
            Field<UBComboBox>(panel, "cmbSearch").SelectedIndex = 1;   // by symptom
            foreach (string symptom in new[] { "복통", "어지러움" })
            {
                Field<UBBorderTextBox>(panel, "txtSearch").Text = symptom;
                panel.Command(10, 0, dlg.PanelCursor);                    // 검색
                // Single requires each search to find exactly one symptom, which is why the two
                // codes are seeded with distinct names.
                list.SelectedItem = list.Records.Single();
                panel.Command(20, 0, dlg.PanelCursor);                    // 입력
            }
            panel.Command(25, 0, dlg.PanelCursor);                        // 닫기
        });

        main.Command((int)FClient.ToolBar.symptom);

        // Two entries in a row must give one line each: "복통\n어지러움".
        Assert.That(FieldValue(main, 403001), Is.EqualTo("복통\n어지러움"));
    }

    [Test]
    public void SymptomLookup_NameHeaderClicked_OrdersTheFoundSymptomsByName()
    {
        TestDatabase.Sql("DELETE FROM SYMPTOMCODE WHERE UCODE IN ('S91','S92','S93'); INSERT INTO SYMPTOMCODE (UCODE, SYMPTOM, USERID) VALUES ('S91', '나른함', ''), ('S92', '다리저림', ''), ('S93', '가려움', '');");
        try
        {
            Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "3", "100");
            Call(main.Editor, "SetCurrent", main.Editor.GetFieldIndexWithID(403001, 0));
            string[] found = null;
            OnDialog<FormPanelDlg>(dlg =>
            {
                UBControl panel = Field<UBControl>(dlg, "panel");
                UBCtrlReport list = Field<UBCtrlReport>(panel, "lstSymptom");
                Field<UBComboBox>(panel, "cmbSearch").SelectedIndex = 0;   // by code
                Field<UBBorderTextBox>(panel, "txtSearch").Text = "S9";
                panel.Command(10, 0, dlg.PanelCursor);
                // The header's click handler is called directly with a column whose id is 20.
                // After that the three S9 symptoms are read back in list order.
                Call(list, "Header_OnColumnClickEvent", list, 1, new UBReportColumn { id = 20 });   // the 명칭 header
                found = list.Records.Cast<FormSearchSymptomReportItem>().Select(r => r.Symptom.symptom).ToArray();
                panel.Command(25, 0, dlg.PanelCursor);                    // 닫기
            });

            main.Command((int)FClient.ToolBar.symptom);

            string[] byName = { "가려움", "나른함", "다리저림" };
            // Either direction passes, because the click may sort ascending or descending.
            Assert.That(found, Is.EqualTo(byName).Or.EqualTo(Enumerable.Reverse(byName).ToArray()));
        }
        finally
        {
            TestDatabase.Sql("DELETE FROM SYMPTOMCODE WHERE UCODE IN ('S91','S92','S93');");
        }
    }

    [Test]
    public void Settings_SavedWithBothStampOptions_KeepsTheStampsDrawn()
    {
        string hex = RedStampHex();
        // The form finds the doctor's stamp by name (the first doctor of that name): other test projects' users share it.
        TestDatabase.Sql($"UPDATE HOSINFO SET HOSSTAMPIMG = decode('{hex}', 'hex'); UPDATE USERINFO SET STAMPIMG = decode('{hex}', 'hex') WHERE UNAME = (SELECT UNAME FROM USERINFO WHERE USERID = '{Doctor}');");
        try
        {
            Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
            OnDialog<FormPanelDlg>(dlg =>
            {
                UBControl setup = Field<UBControl>(dlg, "panel");
                UBControl userInfo = Field<UBControl>(setup, "userInfo");
                ComboBox doctor = Field<ComboBox>(userInfo, "cmbUser");
                // The doctor is chosen among the combo's items by user id, not by index.
                doctor.SelectedItem = doctor.Items.Cast<UBUserInfoData>().First(u => u.userid == Doctor);
                Field<UBCtrlCheckBox>(userInfo, "chkUseHospitalStamp").Checked = true;
                Field<UBCtrlCheckBox>(userInfo, "chkUseUserStamp").Checked = true;
                // Registered before the save command, whose message box is answered OK.
                OnDialog<UBMsgBox>(box => box.DialogResult = DialogResult.OK);
                setup.Command(20, 0, dlg.PanelCursor);                    // 저장
            });

            main.Command((int)FClient.ToolBar.setup);

            // The page as the print preview gets it: the stamps over the hospital (101014) and
            // doctor (301006) stamp fields.
            string file = Path.Combine(UBYsrFolder.GetFolder(), "Temp", "stamp-test.png");
            // The page is rendered 794 pixels wide into a PNG. The pixel checks below use that
            // page's coordinates.
            main.Editor.GetThumbnailPage(0, 794, file, 0);
            using (Bitmap page = new Bitmap(file))
            {
                Assert.That(page.GetPixel(595, 975).ToArgb(), Is.EqualTo(Color.Red.ToArgb()), "hospital stamp");
                Assert.That(page.GetPixel(580, 1030).ToArgb(), Is.EqualTo(Color.Red.ToArgb()), "doctor stamp");
            }
            File.Delete(file);
        }
        finally
        {
            // Resets both stamps to empty bytea, matching the UPDATE at the start of the test.
            TestDatabase.Sql($"UPDATE HOSINFO SET HOSSTAMPIMG = ''::bytea; UPDATE USERINFO SET STAMPIMG = ''::bytea WHERE UNAME = (SELECT UNAME FROM USERINFO WHERE USERID = '{Doctor}');");
        }
    }

    [Test]
    public void FormPicker_SearchBoxInTheWindow_EnterKeepsOnlyMatchingForms()
    {
        Main main = StartMain();
        FormDocList list = Field<FormDocList>(Field<FormSelectDocumentMain>(main, "selectDocument"), "grdSelectForm");
        UBSearchTextBox search = Field<UBSearchTextBox>(Field<FormSelectDocumentMain>(main, "selectDocument"), "search");
        Assert.That(main.Controls.Contains(search) && search.Visible, Is.True, "the search box is in the window");

        search.TextBox.Text = "진단";
        // The Enter key is sent to the inner TextBox's OnKeyDown, which filters the list without
        // calling Search.
        Call(search.TextBox, "OnKeyDown", new KeyEventArgs(Keys.Return));

        Assert.That(Titles(list), Is.EqualTo(new[] { "일반진단서" }));
    }

    [Test]
    public void FormLibrary_NewAndUpdateRowsListTheNewAndTheUpdatableForms()
    {
        // The library was last looked at on 2025-01-01: 입퇴원확인서 (1004, made 2025-05-02) is new
        // to the clinic; the others are held and edited in the library since the local copies.
        TestDatabase.Sql("DELETE FROM UBE_DocumentsKeywords WHERE DocumentID IN (SELECT DocumentID FROM UBE_Documents WHERE DocumentLibID = '1004'); DELETE FROM UBE_Documents WHERE DocumentLibID = '1004';");
        // Only InquiryDocumentDate is written. Forms made in the library after that date count as
        // new.
        File.WriteAllText(Path.Combine(UBYsrFolder.GetFolder(), "exe", "FForm.Config"), "{\"InquiryDocumentDate\":\"2025-01-01T00:00:00\"}");
        Main main = StartMain();
        FormSelectDocumentMain select = Field<FormSelectDocumentMain>(main, "selectDocument");
        FormDocCategoryTree tree = Field<FormDocCategoryTree>(select, "category");
        FormDocList list = Field<FormDocList>(select, "grdSelectForm");
        UBCursor cursor = Field<UBCursor>(main, "cursor");
        // Waits up to 10 s for the library documents to arrive before the library tab is opened.
        Pump(() => main.Model.Doc.Lib.Documents.Count > 0);
        Field<UBCtrlTab>(select, "tabCategory").SelectedIndex = 1;
        // Both steps are needed: the tab index is set first, then command 110 shows the library
        // tab.
        select.Command(110, 0, cursor);                                   // the 서식 자료실 tab

        // Rows without a Category are the tree's summary rows. They must be exactly these three,
        // in this order.
        FormLibCategoryItem[] rows = tree.Records.OfType<FormLibCategoryItem>().Where(r => r.Category == null).ToArray();
        Assert.That(rows.Select(r => r.GetCategory()), Is.EqualTo(new[] { "전체", "신규등록", "업데이트대상" }));

        tree.SelectedItem = rows[1];
        // CMD0 is sent as the second argument to command 100, the way a click on 신규등록 arrives.
        select.Command(100, UBControl.CMD0, cursor);                      // a click on 신규등록
        Assert.That(Titles(list), Is.EqualTo(new[] { "입퇴원확인서" }));

        tree.SelectedItem = rows[2];
        select.Command(100, UBControl.CMD0, cursor);                      // a click on 업데이트대상
        // The update row lists forms already in the clinic, so the newly offered form is not among
        // them.
        Assert.That(Titles(list), Is.SupersetOf(new[] { "일반진단서", "진료확인서" }).And.No.Member("입퇴원확인서"));
    }

    // A user with nothing saved yet: 환경설정's 저장 keeps the user as the form's doctor.
    [Test]
    public void Settings_SavedUntouchedByAFreshUser_KeepsTheUserAsTheDoctorWithTheStamp()
    {
        string hex = RedStampHex();
        // Another clinic's doctor, first of the users by name.
        TestDatabase.Sql($"DELETE FROM USERINFO WHERE USERID = 'hcgang'; INSERT INTO USERINFO (USERID, UNAME, DOCTOR, YOYANGNUM) VALUES ('hcgang', '강의사', 1, '99999999'); UPDATE USERINFO SET STAMPIMG = decode('{hex}', 'hex') WHERE UNAME = '김의사';");
        // Deleting the user config makes the doctor a user with nothing saved yet.
        File.Delete(Path.Combine(UBYsrFolder.GetFolder(), "exe", "FFormUser.Config"));
        try
        {
            Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
            OnDialog<FormPanelDlg>(dlg =>
            {
                OnDialog<UBMsgBox>(box => box.DialogResult = DialogResult.OK);
                Field<UBControl>(dlg, "panel").Command(20, 0, dlg.PanelCursor);   // 저장
            });

            main.Command((int)FClient.ToolBar.setup);

            // Saving the untouched settings keeps the logged-in user as the form's doctor in field
            // 301001, not the first doctor by name.
            Assert.That(FieldValue(main, 301001), Is.EqualTo("김의사"), "doctor");
            string file = Path.Combine(UBYsrFolder.GetFolder(), "Temp", "fresh-stamp-test.png");
            main.Editor.GetThumbnailPage(0, 794, file, 0);
            using (Bitmap page = new Bitmap(file))
                Assert.That(page.GetPixel(580, 1030).ToArgb(), Is.EqualTo(Color.Red.ToArgb()), "doctor stamp");
            File.Delete(file);
        }
        finally
        {
            TestDatabase.Sql("DELETE FROM USERINFO WHERE USERID = 'hcgang'; UPDATE USERINFO SET STAMPIMG = ''::bytea WHERE UNAME = '김의사';");
        }
    }

    // A PC with nothing saved yet: the library tree offers 신규등록 until it has been opened once.
    [Test]
    public void FormLibrary_OnAFreshConfig_NewRowListsTheNewFormsUntilOpened()
    {
        TestDatabase.Sql("DELETE FROM UBE_DocumentsKeywords WHERE DocumentID IN (SELECT DocumentID FROM UBE_Documents WHERE DocumentLibID = '1004'); DELETE FROM UBE_Documents WHERE DocumentLibID = '1004';");
        // Without FForm.Config there is no earlier look at the library, so every library form not
        // in the clinic counts as new.
        File.Delete(Path.Combine(UBYsrFolder.GetFolder(), "exe", "FForm.Config"));
        Main main = StartMain();
        FormSelectDocumentMain select = Field<FormSelectDocumentMain>(main, "selectDocument");
        FormDocCategoryTree tree = Field<FormDocCategoryTree>(select, "category");
        Pump(() => main.Model.Doc.Lib.Documents.Count > 0);
        Field<UBCtrlTab>(select, "tabCategory").SelectedIndex = 1;
        select.Command(110, 0, Field<UBCursor>(main, "cursor"));            // the 서식 자료실 tab

        FormLibCategoryItem row = tree.Records.OfType<FormLibCategoryItem>().FirstOrDefault(r => r.GetCategory() == "신규등록");
        Assert.That(row, Is.Not.Null, "신규등록 row");
        // The row is clicked through the main window's mouse handlers, with RowAt scrolling the
        // tree if needed.
        Click(main, RowAt(main, tree, row));

        Assert.That(Titles(Field<FormDocList>(select, "grdSelectForm")), Has.Member("입퇴원확인서"));

        // Opening the tab again records this look, so no form is newer and the 신규등록 row
        // disappears.
        select.Command(110, 0, Field<UBCursor>(main, "cursor"));            // the tab again: no form is newer than that look
        Assert.That(tree.Records.OfType<FormLibCategoryItem>().Select(r => r.GetCategory()), Has.No.Member("신규등록"));
    }
}
