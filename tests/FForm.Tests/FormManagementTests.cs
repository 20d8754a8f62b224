// The form picker (category tree, list with search, favourites) and opening a form.
using System.IO;
using System.Linq;
using FForm;
using NorlaDor.Control;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;
using NUnit.Framework;

/// <summary>
/// Drives the form picker in the main window and in the form-management dialog. Each test starts
/// the program through StartMain and reaches the picker's list, search box and tree by field name.
/// It then acts on them through their commands or handlers and checks the titles shown, the open
/// document or the UBE_Documents rows. An OnDialog answer is registered before any command that
/// opens a modal dialog, because that command returns only once the dialog closes. Tests that
/// rename, delete or reorder a form restore the row in finally, because the clinic data is loaded
/// once per fixture and is shared by the tests after them.
/// </summary>
[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
public class FormManagementTests : FFormTestBase
{
    /// <summary>
    /// Reads each record's title in list order, so assertions can compare the exact order, a subset
    /// or a single entry.
    /// </summary>
    static string[] Titles(FormDocList list)
    {
        return list.Records.Select(r => ((IFormDocumentItem)r).Title).ToArray();
    }

    [Test]
    public void FormPicker_AtStart_ListsTheFormsAndTheChosenOneOpensInTheEditor()
    {
        Main main = StartMain();
        FormSelectDocumentMain select = Field<FormSelectDocumentMain>(main, "selectDocument");
        FormDocList list = Field<FormDocList>(select, "grdSelectForm");
        // Started without arguments, StartMain leaves Param null, and no document is open until a
        // form is chosen.
        Assert.That(main.IsDocumentOpen, Is.False);
        Assert.That(Titles(list), Is.SupersetOf(new[] { "일반진단서", "소견서", "진료확인서" }));

        // Selecting the record and then calling DoSelectForm with the main window's cursor has the
        // same effect as choosing the row.
        list.SelectedItem = list.Records.First(r => ((IFormDocumentItem)r).Title == "진료확인서");
        select.DoSelectForm(Field<UBCursor>(main, "cursor"));

        Assert.That(main.IsDocumentOpen, Is.True);
        Assert.That(main.Model.Doc.Documents.Current.Title, Is.EqualTo("진료확인서"));
        // Field 101003 is filled as soon as the form opens, so opening writes the hospital name
        // without any further command.
        Assert.That(FieldValue(main, 101003), Is.EqualTo("노를라의원"), "hospital written on open");
    }

    [Test]
    public void FormPicker_SearchText_KeepsOnlyMatchingTitles()
    {
        Main main = StartMain();
        FormSelectDocumentMain select = Field<FormSelectDocumentMain>(main, "selectDocument");
        FormDocList list = Field<FormDocList>(select, "grdSelectForm");

        // Only the search box text is set. The list is filtered when Search is called, so both
        // steps are needed.
        Field<UBSearchTextBox>(select, "search").Text = "진단";
        list.Search();
        Assert.That(Titles(list), Is.EqualTo(new[] { "일반진단서" }));

        Field<UBSearchTextBox>(select, "search").Text = "";
        list.Search();
        // With the search text cleared again, at least the three seeded forms come back rather
        // than the one match.
        Assert.That(Titles(list).Length, Is.GreaterThanOrEqualTo(3));
    }

    [Test]
    public void FormPicker_Favourites_ListsOnlyTheMarkedFormsAndKeepsThemInTheFavouritesFile()
    {
        string file = Path.Combine(UBYsrFolder.GetFolder(), "exe", "listFavorite.xml");
        // Deleting the favourites file first means no form starts out marked, so exactly one title
        // is expected afterwards. The base class puts the file back when the fixture ends.
        File.Delete(file);
        Main main = StartMain();
        FormSelectDocumentMain select = Field<FormSelectDocumentMain>(main, "selectDocument");
        FormDocList list = Field<FormDocList>(select, "grdSelectForm");

        // A click on the row's star (the mouse passes over it first).
        UBCtrlReportItem row = list.Records.First(r => ((IFormDocumentItem)r).Title == "소견서");
        // The point is 12 pixels in from the row's left edge and halfway down, taken from the
        // row's own Bounds because the row's handlers are called directly.
        float x = row.Bounds.X + 12, y = row.Bounds.Y + row.Bounds.Height / 2;
        row.MouseMove(x, y, Field<UBCursor>(main, "cursor"));
        row.LButtonUp(x, y, Field<UBCursor>(main, "cursor"));
        // The list is rebuilt here so that it shows only the marked forms.
        list.ConstructFavoriteList();

        Assert.That(Titles(list), Is.EqualTo(new[] { "소견서" }));
        // DocumentID 2 is 소견서 (see the rename test below), so the file is expected to hold that
        // id.
        StringAssert.Contains(">2<", File.ReadAllText(file));
        File.Delete(file);
    }

    [Test]
    public void FormManagementCommand_WithAFormOpen_PicksAnotherFormInTheDialog()
    {
        // These arguments open 일반진단서 for the patient 홍길동 (see StartTests), so the picker is
        // reached with a document already open.
        Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
        // Registered before the toolbar command, which blocks inside the dialog's modal loop. The
        // answer is polled from there.
        OnDialog<FormPanelDlg>(dlg =>
        {
            FormWelcome picker = Field<FormWelcome>(dlg, "panel");
            FormSelectDocumentMain select = picker.SelectForm;
            FormDocList list = Field<FormDocList>(select, "grdSelectForm");
            list.SelectedItem = list.Records.First(r => ((IFormDocumentItem)r).Title == "소견서");
            select.DoSelectForm(dlg.PanelCursor);
        });

        // Returns only after the dialog has closed, so the assertions below see the form picked
        // inside it.
        main.Command((int)FClient.ToolBar.selectForm);

        Assert.That(main.Model.Doc.Documents.Current.Title, Is.EqualTo("소견서"));
        // Field 201001 still holds the command-line patient after the form changes.
        Assert.That(FieldValue(main, 201001), Is.EqualTo("홍길동"), "the patient stays selected");
    }

    [Test]
    public void ChangeForm_RenamesThenDeletesTheChosenForm()
    {
        try
        {
            Main main = StartMain();
            UBCursor cursor = Field<UBCursor>(main, "cursor");
            FormSelectDocumentMain select = Field<FormSelectDocumentMain>(main, "selectDocument");
            FormDocList list = Field<FormDocList>(select, "grdSelectForm");
            list.SelectedItem = list.Records.First(r => ((IFormDocumentItem)r).Title == "소견서");
            OnDialog<ChangeDocumentCategoryDlg>(dlg =>
            {
                FormChangeCategory ctrl = Field<FormChangeCategory>(dlg, "ctrl");
                Field<UBBorderTextBox>(ctrl, "edTitle").Text = "소견서(외래)";
                ctrl.Command(20, 0, Field<UBCursor>(dlg, "cursor"));
            });
            // Opens ChangeDocumentCategoryDlg, whose answer renames the form and sends command 20.
            select.Command(180, 0, cursor);
            // Title, CategoryID and DocumentTypeID are joined into one string, so a single
            // comparison checks all three: for example "소견서(외래) 1 2".
            Assert.That(TestDatabase.Sql("SELECT Title || ' ' || CategoryID || ' ' || DocumentTypeID FROM UBE_Documents WHERE DocumentID = 2"), Is.EqualTo("소견서(외래) 1 2"));

            list.SelectedItem = list.Records.First(r => ((IFormDocumentItem)r).Title == "소견서(외래)");
            OnDialog<UBMsgBox>(box => box.DialogResult = System.Windows.Forms.DialogResult.Yes);
            // With the message box answered Yes, this command leaves IsDelete = 1 on the row and
            // removes the title from the list.
            list.Command(1001, 0, cursor);
            Assert.That(TestDatabase.Sql("SELECT IsDelete FROM UBE_Documents WHERE DocumentID = 2"), Is.EqualTo("1"));
            Assert.That(Titles(list), Has.No.Member("소견서(외래)"));
        }
        finally
        {
            // Restores both the title and the flag. Later tests look 소견서 up by title, and the
            // fixture's data is loaded only once.
            TestDatabase.Sql("UPDATE UBE_Documents SET Title = '소견서', IsDelete = 0 WHERE DocumentID = 2;");
        }
    }

    [Test]
    public void ChangeOrder_StoresTheNewOrderAndSortsByIt()
    {
        try
        {
            Main main = StartMain();
            FormSelectDocumentMain select = Field<FormSelectDocumentMain>(main, "selectDocument");
            FormDocList list = Field<FormDocList>(select, "grdSelectForm");
            list.SelectedItem = list.Records.First(r => ((IFormDocumentItem)r).Title == "일반진단서");
            OnDialog<ChangeOrderDlg>(dlg =>
            {
                UBControl ctrl = Field<UBControl>(dlg, "ctrl");
                Field<UBBorderTextBox>(ctrl, "edOrder").Text = "9";
                ctrl.Command(10, 0, Field<UBCursor>(dlg, "cursor"));
            });

            // Opens ChangeOrderDlg, whose answer enters 9 and sends command 10.
            list.Command(1002, 0, Field<UBCursor>(main, "cursor"));

            // The order is kept in DocumentLibInfoOLD. A value of 9 makes 일반진단서 sort after the
            // other seeded forms, so it comes last.
            Assert.That(TestDatabase.Sql("SELECT DocumentLibInfoOLD FROM UBE_Documents WHERE DocumentID = 1"), Is.EqualTo("9"));
            Assert.That(Titles(list).Last(), Is.EqualTo("일반진단서"));
        }
        finally
        {
            TestDatabase.Sql("UPDATE UBE_Documents SET DocumentLibInfoOLD = 1 WHERE DocumentID = 1;");
        }
    }
}
