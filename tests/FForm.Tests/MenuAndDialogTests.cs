// The popup menus, reprint/export from the issued-documents lookup, the
// size the preview and settings open at, and the hospital choice from the stamp field's menu, each
// through the mouse or command the user gives.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FForm;
using NorlaDor.Control;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;
using NorlaDor.Ysr.WinControl;
using NUnit.Framework;

/// <summary>
/// Tests the popup menus, the issued-document export, the sizes the preview and settings dialogs
/// open at, and the stamp field's hospital choice. Each action goes in the way a user gives it,
/// mostly as mouse events sent through the windows' handlers. Modal dialogs are answered by timers
/// registered before the action that opens them. An answer may register the answer to a dialog it
/// opens in turn. Tests that add or reorder clinic rows undo them in finally.
/// </summary>
[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
public class MenuAndDialogTests : FFormTestBase
{
    /// <summary>
    /// Static, so the server is hosted only once even if this fixture's setup runs again in the
    /// same process.
    /// </summary>
    static System.Net.HttpListener fileServer;

    /// <summary>The file server the issued documents go to, hosted here unless the stand-in server or another fixture runs it.</summary>
    [OneTimeSetUp]
    public void HostFileServer()
    {
        if (fileServer == null) fileServer = StandInServer.Program.Host(new StandInServer.UBRSFileServer());
    }

    /// <summary>A click on the n-th item of the popup menu open now.</summary>
    static void ClickPopupItem(int n)
    {
        // The popup window is found by its type name only, because the test does not refer to its
        // type.
        Form popup = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "PopupWnd");
        Assert.That(popup, Is.Not.Null, "the popup menu is open");
        // Items are taken to be 30 pixels high starting at the top, so item n is clicked at its
        // middle: item 1 is clicked at y = 45, x = 20.
        PointF p = new PointF(20, n * 30 + 15);
        Mouse(popup, "OnMouseDown", MouseButtons.Left, p);
        Mouse(popup, "OnMouseUp", MouseButtons.Left, p);
    }

    /// <summary>
    /// A depth-first search that returns the first control of type T matching in pre-order, or null
    /// when none matches.
    /// </summary>
    static T Find<T>(UBControl c, Func<T, bool> match) where T : UBControl
    {
        if (c is T t && match(t)) return t;
        return c.Childs.Select(x => Find(x, match)).FirstOrDefault(x => x != null);
    }

    /// <summary>
    /// Kept apart from the base class's dialogError, so a failure here is checked by the test's own
    /// assertion rather than in TearDown.
    /// </summary>
    static Exception saveDialogError;

    /// <summary>Answers the next save-file dialog with the file name, typed into its name box.</summary>
    static void OnSaveDialog(string file)
    {
        Timer t = new Timer { Interval = 50 };
        t.Tick += (s, e) =>
        {
            // The save dialog is recognised by its type name DialogForm together with an
            // AcceptButton that is a Button.
            Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.AcceptButton is Button && x.GetType().Name == "DialogForm");
            if (f == null) return;
            t.Stop();
            t.Dispose();
            try
            {
                Func<Control, System.Collections.Generic.IEnumerable<Control>> all = null;
                // The recursive lambda lists every descendant control, so a name box nested at any
                // depth is found.
                all = c => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(all(x)));
                // The exact ComboBox type in DropDown style is taken as the file-name box. Derived
                // combo types are skipped.
                all(f).OfType<ComboBox>().First(x => x.GetType() == typeof(ComboBox) && x.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                ((Button)f.AcceptButton).PerformClick();
            }
            catch (Exception ex) { saveDialogError = ex; f.Close(); }
        };
        // Started before the export click, because the save dialog is modal and the click returns
        // only after it closes.
        t.Start();
    }

    [Test]
    public void CaptionBar_ClickOnTheUserName_OpensTheMenuWhoseLogoutLocksTheScreen()
    {
        Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
        main.Refresh();
        bool dimmedWhileLocked = false;
        // Registered before the menu opens, because choosing the menu item opens the login dialog
        // modally. DarkScreen is read while the dialog is up.
        OnDialog<LoginDlg>(dlg =>
        {
            dimmedWhileLocked = UBForm.DarkScreen;
            dlg.Controls["txtLoginID"].Text = Doctor;
            dlg.Controls["txtPassword"].Text = DoctorPassword;
            // This is the same press and release at (120, 190) that StartTests.LogIn sends.
            Call(dlg, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 120, 190, 0));
            Call(dlg, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 120, 190, 0));
        });

        RectangleF user = Field<RectangleF>(Field<MainCaptionBar>(main, "captionBar"), "rcUserArea");
        // A press at the middle of the caption bar's user area opens the popup menu.
        Mouse(main, "OnMouseDown", MouseButtons.Left, new PointF(user.X + user.Width / 2, user.Y + user.Height / 2));
        ClickPopupItem(0);                                                // 로그아웃

        Assert.That(dimmedWhileLocked, Is.True);
        Assert.That(UBForm.DarkScreen, Is.False);
        Assert.That(main.Visible, Is.True);
    }

    [Test]
    public void FormList_RightClickInTheFormManagementDialog_OpensTheMenuWhoseOrderItemChangesTheOrder()
    {
        try
        {
            Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
            // The dialog answer registers the ChangeOrderDlg answer before the right-click, so
            // that answer is already polling when the menu item opens the order dialog.
            OnDialog<FormPanelDlg>(dlg =>
            {
                FormDocList list = Field<FormDocList>(Field<FormWelcome>(dlg, "panel").SelectForm, "grdSelectForm");
                OnDialog<ChangeOrderDlg>(order =>
                {
                    UBControl ctrl = Field<UBControl>(order, "ctrl");
                    Field<UBBorderTextBox>(ctrl, "edOrder").Text = "9";
                    ctrl.Command(10, 0, Field<UBCursor>(order, "cursor"));
                });
                // RowAt moves the mouse and scrolls with the wheel until 일반진단서 is under it. The
                // right click there opens the list's menu.
                Click(dlg, RowAt(dlg, list, list.Records.First(r => ((IFormDocumentItem)r).Title == "일반진단서")), MouseButtons.Right);
                ClickPopupItem(1);                                        // 서식 순서 변경
                // Closing the dialog lets the selectForm command return.
                dlg.Close();
            });

            main.Command((int)FClient.ToolBar.selectForm);

            Assert.That(TestDatabase.Sql("SELECT DocumentLibInfoOLD FROM UBE_Documents WHERE DocumentID = 1"), Is.EqualTo("9"));
        }
        finally
        {
            TestDatabase.Sql("UPDATE UBE_Documents SET DocumentLibInfoOLD = 1 WHERE DocumentID = 1;");
        }
    }

    [Test]
    public void IssuedDocuments_ChosenRowIsExportedFromTheLookupWithoutOpeningIt()
    {
        Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
        // Saving issues the open document. Its IssuedDocumentsID is then used to find the same row
        // in the lookup.
        main.Command((int)FClient.ToolBar.save);
        UBDocRecordData issued = main.Model.WorkDocument;
        // A fresh name in the temp folder, so an existing file cannot make the existence check
        // pass.
        string file = Path.Combine(Path.GetTempPath(), "fform-export-" + Guid.NewGuid().ToString("N") + ".pdf");
        saveDialogError = null;
        OnDialog<FormPanelDlg>(dlg =>
        {
            UBControl panel = Field<UBControl>(dlg, "panel");
            FormIssuedDocumentReport list = Field<FormIssuedDocumentReport>(panel, "list");
            Click(dlg, RowAt(dlg, list, list.Records.First(r => ((FormIssuedDocumentReportItem)r).Data.IssuedDocumentsID == issued.IssuedDocumentsID)));
            UBButton export = Find<UBButton>(panel, b => b.Caption == "내보내기");
            Assert.That(export, Is.Not.Null, "the lookup offers 내보내기");
            // Registered before the export click, because the save dialog opens modally from it.
            OnSaveDialog(file);
            Click(dlg, Center(export));
            dlg.Close();
        });

        main.Command((int)FClient.ToolBar.issuedDocuments);

        Assert.That(saveDialogError, Is.Null);
        Assert.That(File.Exists(file), Is.True, "exported");
        // Checks the first five bytes against the "%PDF-" header that every PDF file starts with.
        Assert.That(System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(file), 0, 5), Is.EqualTo("%PDF-"));
        File.Delete(file);
    }

    [Test]
    public void PreviewAndSettings_OpenAtAUsableSizeFromTheSavedDefaults()
    {
        Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
        main.Model.Config.SetPreviewPos(100, 50, 120, 700);              // the first commit's defaults
        main.Model.Config.SetSetupPos(100, 50, 500, 600);
        Size preview = Size.Empty, minimum = Size.Empty;
        // The size and minimum size are recorded before the dialog is closed, so the assertions
        // can compare them after print returns.
        OnDialog<UBPrintPreview>(dlg => { preview = dlg.Size; minimum = dlg.MinimumSize; dlg.Close(); });
        main.Command((int)FClient.ToolBar.print);
        float saveTop = 0, stampBottom = 0;
        OnDialog<FormPanelDlg>(dlg =>
        {
            FormSetup setup = Field<FormSetup>(dlg, "panel");
            // Both positions are window-relative through InWindow, so the save button's top and
            // the stamp option's bottom can be compared directly.
            saveTop = InWindow(Field<UBButton>(setup, "btnSave")).Y;
            UBControl stamp = Field<UBControl>(Field<UBControl>(setup, "userInfo"), "chkUseUserStamp");
            stampBottom = InWindow(stamp).Y + stamp.Bounds.Height;
            dlg.Close();
        });
        main.Command((int)FClient.ToolBar.setup);

        Assert.That(preview.Width, Is.GreaterThanOrEqualTo(minimum.Width));
        Assert.That(preview.Height, Is.GreaterThanOrEqualTo(minimum.Height));
        Assert.That(saveTop, Is.GreaterThanOrEqualTo(stampBottom), "저장 stays below the stamp options");
    }

    [Test]
    public void HospitalStampField_ContextMenu_ChoosesTheHospitalWithItsStamp()
    {
        // The bytes of a blank 20×20 PNG. The test later expects the editor document to hold
        // exactly these bytes as the hospital stamp.
        byte[] stamp;
        using (Bitmap b = new Bitmap(20, 20))
        using (MemoryStream m = new MemoryStream())
        {
            b.Save(m, System.Drawing.Imaging.ImageFormat.Png);
            stamp = m.ToArray();
        }
        try
        {
            // The PNG goes in as hex text through PostgreSQL's decode(..., 'hex'). The DELETE
            // first lets the INSERT run again even if an earlier run left the row behind.
            TestDatabase.Sql("DELETE FROM HOSINFO WHERE YOYANGNUM = '87654321'; INSERT INTO HOSINFO (YOYANGNUM, HNAME, ADDRESS, TELNO, HOSSTAMPIMG) VALUES ('87654321','두번째의원','서울시 종로구 2','02-222-2222', decode('"
                + BitConverter.ToString(stamp).Replace("-", "") + "','hex'));");
            Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
            // Registered before the menu item is clicked, because the item opens HospitalsDlg
            // modally.
            OnDialog<HospitalsDlg>(dlg =>
            {
                FormHospitalsReport list = Field<FormHospitalsReport>(Field<UBControl>(dlg, "hospitalsCtrl"), "list");
                Click(dlg, RowAt(dlg, list, list.Records.First(r => ((FormHospitalsReportItem)r).Record.HName == "두번째의원")));
                Click(dlg, Center(Field<UBButton>(Field<UBControl>(dlg, "hospitalsCtrl"), "btnSelect")));   // 입력
            });

            // A right-click on the hospital stamp field puts the caret there and opens the editor's menu.
            var r = (RectangleF)Call(main.Editor, "FieldRect", main.Editor.GetFieldIndexWithID(101014, 0));
            Point at = new Point((int)r.X + 5, (int)r.Y + 5);
            Call(main.Editor, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, at.X, at.Y, 0));
            // The test shows the context menu itself at the clicked point, then looks for the item
            // by its text.
            main.Editor.ContextMenuStrip.Show(main.Editor, at);
            ToolStripItem item = main.Editor.ContextMenuStrip.Items.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == "직인 변경");
            Assert.That(item, Is.Not.Null, "the stamp field's menu");
            item.PerformClick();

            Assert.That(FieldValue(main, 101003), Is.EqualTo("두번째의원"));
            UBEditorDocument doc = Field<UBEditorDocument>(main.Editor, "doc");
            // The stamp read back from the database must equal the inserted bytes.
            Assert.That(doc.HospitalStamp, Is.EqualTo(stamp));
            Assert.That(main.Editor.UseHospitalStamp, Is.True);
        }
        finally
        {
            TestDatabase.Sql("DELETE FROM HOSINFO WHERE YOYANGNUM = '87654321';");
        }
    }
}
