// A user and a PC with nothing saved yet: 환경설정's 저장 keeps the user as the form's doctor, and the
// library tree offers 신규등록.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FForm;
using NorlaDor.Control;
using NorlaDor.Ysr;
using NUnit.Framework;

[TestFixture]
public class FreshSettingsTests : FFormTestBase
{
    static System.Net.HttpListener library;

    [OneTimeSetUp]
    public void HostLibrary()
    {
        if (library == null) library = StandInServer.Program.Host(new StandInServer.FormLibraryService());
    }

    static string Exe(string name)
    {
        return Path.Combine(UBYsrFolder.GetFolder(), "exe", name);
    }

    [Test]
    public void Settings_SavedUntouchedByAFreshUser_KeepsTheUserAsTheDoctorWithTheStamp()
    {
        string hex;
        using (Bitmap red = new Bitmap(20, 20))
        using (MemoryStream ms = new MemoryStream())
        {
            using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
            red.Save(ms, ImageFormat.Png);
            hex = BitConverter.ToString(ms.ToArray()).Replace("-", "");
        }
        // Another clinic's doctor, first of the users by name.
        TestDatabase.Sql($"DELETE FROM USERINFO WHERE USERID = 'hcgang'; INSERT INTO USERINFO (USERID, UNAME, DOCTOR, YOYANGNUM) VALUES ('hcgang', '강의사', 1, '99999999'); UPDATE USERINFO SET STAMPIMG = decode('{hex}', 'hex') WHERE UNAME = '김의사';");
        File.Delete(Exe("FFormUser.Config"));
        try
        {
            Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
            OnDialog<FormPanelDlg>(dlg =>
            {
                OnDialog<UBMsgBox>(box => box.DialogResult = DialogResult.OK);
                Field<UBControl>(dlg, "panel").Command(20, 0, dlg.PanelCursor);   // 저장
            });

            main.Command((int)FClient.ToolBar.setup);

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

    [Test]
    public void FormLibrary_OnAFreshConfig_NewRowListsTheNewForms()
    {
        TestDatabase.Sql("DELETE FROM UBE_DocumentsKeywords WHERE DocumentID IN (SELECT DocumentID FROM UBE_Documents WHERE DocumentLibID = '1004'); DELETE FROM UBE_Documents WHERE DocumentLibID = '1004';");
        File.Delete(Exe("FForm.Config"));
        Main main = StartMain();
        FormSelectDocumentMain select = Field<FormSelectDocumentMain>(main, "selectDocument");
        FormDocCategoryTree tree = Field<FormDocCategoryTree>(select, "category");
        Pump(() => main.Model.Doc.Lib.Documents.Count > 0);
        Field<UBCtrlTab>(select, "tabCategory").SelectedIndex = 1;
        select.Command(110, 0, Field<UBCursor>(main, "cursor"));            // the 서식 자료실 tab

        FormLibCategoryItem row = tree.Records.OfType<FormLibCategoryItem>().FirstOrDefault(r => r.GetCategory() == "신규등록");
        Assert.That(row, Is.Not.Null, "신규등록 row");
        Click(main, RowAt(main, tree, row));

        Assert.That(Field<FormDocList>(select, "grdSelectForm").Records.Select(r => ((IFormDocumentItem)r).Title), Has.Member("입퇴원확인서"));
    }
}
