// The jobs that rest on the document editor, the form library and the file server: library
// download, issue, reprint/export without opening, print from the preview,
// editor field interaction and legacy documents, run from the main window.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using FForm;
using NorlaDor.Control;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;
using NorlaDor.Ysr.WinControl;
using NUnit.Framework;

/// <summary>
/// Drives the editor jobs through the main window against the shared test database: each test opens
/// or issues a document, then checks database rows, files written under the storage root or the
/// temp folder, and the page count of produced PDFs.
/// </summary>
[TestFixture]
public class EditorTests : FFormTestBase
{
    /// <summary>
    /// Static, so the two listeners outlive fixture instances; slot i belongs to services[i] in
    /// HostStandIns.
    /// </summary>
    static readonly HttpListener[] hosts = new HttpListener[2];

    /// <summary>The form library and the file server, hosted here unless the stand-in server runs them.</summary>
    [OneTimeSetUp]
    public void HostStandIns()
    {
        StandInServer.IStandIn[] services = { new StandInServer.FormLibraryService(), new StandInServer.UBRSFileServer() };
        for (int i = 0; i < services.Length; i++)
        {
            // A slot is filled only while null, so each service is hosted at most once per test
            // process even if the one-time setup runs again.
            if (hosts[i] == null) hosts[i] = StandInServer.Program.Host(services[i]);
        }
        // Each code is deleted before it is inserted, so a rerun does not duplicate it;
        // EditorFields_EnterDoubleClickContextMenuAndZoom types ED1 and EDS1 and expects these
        // names back.
        TestDatabase.Sql(@"
DELETE FROM DISEACODE WHERE UCODE = 'ED1';
DELETE FROM SYMPTOMCODE WHERE UCODE = 'EDS1';
INSERT INTO SYMPTOMCODE (UCODE, SYMPTOM) VALUES ('EDS1', '두통이 심함');
INSERT INTO DISEACODE (DISCODE, UCODE, KNAME, ENAME) VALUES ('J00','ED1','급성 비인두염','Acute nasopharyngitis');");
    }

    /// <summary>Opens a shipped form for patient 100 (홍길동).</summary>
    static Main OpenForm(string title)
    {
        Main main = StartMain();
        // First throws when no shipped form has this title, which fails the test before any editor
        // work.
        UBDocumentModelData doc = main.Model.Doc.Documents.documents.First(d => d.Title == title);
        Assert.That(main.OpenForm(doc), Is.True, "form opens");
        // The patient is applied after the form is open, so the patient fields of that form are
        // the ones filled.
        main.ApplyPatient("100");
        return main;
    }

    static UBDocRecordData LastIssued(Main main)
    {
        // Takes the highest IssuedDocumentsID as the document the job just issued; Sql returns it
        // as a string, which GetUBDoc takes as is.
        string id = TestDatabase.Sql("SELECT max(IssuedDocumentsID) FROM UBE_IssuedDocuments");
        return main.Model.History.GetUBDoc(id);
    }

    static string Stored(UBDocRecordData data)
    {
        // DocumentSavedPath is relative (year/month/file, as the pattern checked in
        // Save_IssuesTheDocumentFileToTheFileServer shows), so it is joined under the storage
        // root's UBDoc folder.
        return Path.Combine(UBRSClientStandIn.StorageRoot(), "UBDoc", data.DocumentSavedPath);
    }

    [Test]
    public void LibraryDownload_PutsTheFormIntoMyForms()
    {
        // Keywords go first because they point at the document row; afterwards form 1004 counts as
        // not yet downloaded, which the assertion on IsDown relies on.
        TestDatabase.Sql("DELETE FROM UBE_DocumentsKeywords WHERE DocumentID IN (SELECT DocumentID FROM UBE_Documents WHERE DocumentLibID = '1004'); DELETE FROM UBE_Documents WHERE DocumentLibID = '1004';");
        Main main = StartMain();
        FormSelectDocumentMain select = Field<FormSelectDocumentMain>(main, "selectDocument");
        UBCursor cursor = Field<UBCursor>(main, "cursor");
        Field<UBCtrlTab>(select, "tabCategory").SelectedIndex = 1;
        select.Command(110, 0, cursor);                                   // the library tab
        // The library list fills without blocking, so the message loop runs until it has entries
        // (10 s at most).
        Pump(() => main.Model.Doc.Lib.Documents.Count > 0);
        select.Command(100, UBControl.CMD0, cursor);                      // its list
        FormDocList list = Field<FormDocList>(select, "grdSelectForm");
        FormLibItem item = list.Records.OfType<FormLibItem>().First(x => x.Document.DocumentLibID == "1004");
        Assert.That(item.Document.IsDown, Is.False);
        list.SelectedItem = item;
        // Registered before the download command because that command shows a modal box and does
        // not return until the timer closes it.
        OnDialog<UBMsgBox>(m => m.Close());                              // "다운로드가 완료되었습니다."
        select.Command(190, 0, cursor);                                   // 다운로드

        // The || concatenation turns the row into one string, title|category|type, so a single Sql
        // value checks all three columns.
        Assert.That(TestDatabase.Sql("SELECT Title || '|' || CategoryID || '|' || DocumentTypeID FROM UBE_Documents WHERE DocumentLibID = '1004' AND IsDelete = 0"), Is.EqualTo("입퇴원확인서|2|4"));
        // The LIKE comparison yields a boolean, which comes back as "t" when the stored binary
        // holds the form's title text.
        Assert.That(TestDatabase.Sql("SELECT convert_from(DocumentBinary, 'UTF8') LIKE '%입 퇴 원 확 인 서%' FROM UBE_Documents WHERE DocumentLibID = '1004'"), Is.EqualTo("t"));
        Assert.That(main.Model.Doc.Documents.documents.Any(d => d.DocumentLibID == "1004"), Is.True, "listed in my forms");
    }

    [Test]
    public void LibraryUpdate_OffersOnlyFormsEditedInTheLibrarySinceTheLocalCopy()
    {
        // Only 1003's edit time is saved here, for the finally block to put back.
        string kept = TestDatabase.Sql("SELECT LastEditDateTime FROM UBE_Documents WHERE DocumentLibID = '1003'");
        // The local copy of 1002 gets an early edit time and a bare document body, and 1003 a far
        // later one, so only 1002 is older than its library version.
        TestDatabase.Sql(@"
UPDATE UBE_Documents SET LastEditDateTime = '2025-01-01', DocumentBinary = convert_to('<ubdoc/>', 'UTF8') WHERE DocumentLibID = '1002';
UPDATE UBE_Documents SET LastEditDateTime = '2099-01-01' WHERE DocumentLibID = '1003';");
        try
        {
            Main main = StartMain();
            main.Model.Doc.ConstructLibrary(true);
            Pump(() => main.Model.Doc.Lib.Documents.Count > 0);
            UBDocumentLibData older = main.Model.Doc.Lib.Documents.First(d => d.DocumentLibID == "1002");
            UBDocumentLibData newer = main.Model.Doc.Lib.Documents.First(d => d.DocumentLibID == "1003");
            // IsUpdatable holds only when the library's edit is later than the local copy's.
            Assert.That(older.IsDown && older.IsUpdatable, Is.True, "edited in the library after the local copy");
            Assert.That(newer.IsDown && !newer.IsUpdatable, Is.True, "local copy is newer");

            FormLibItem item = new FormLibItem { Doc = main.Model.Doc, Document = older };
            // Update copies the library binary over the bare local body, which the next assertion
            // finds by its title text.
            Assert.That(item.Update(), Is.True);
            Assert.That(TestDatabase.Sql("SELECT convert_from(DocumentBinary, 'UTF8') LIKE '%소 견 서%' FROM UBE_Documents WHERE DocumentLibID = '1002'"), Is.EqualTo("t"));
            Assert.That(new FormLibItem { Doc = main.Model.Doc, Document = newer }.Update(), Is.False);
        }
        finally
        {
            TestDatabase.Sql("UPDATE UBE_Documents SET LastEditDateTime = '" + kept + "' WHERE DocumentLibID = '1003';");
        }
    }

    [Test]
    public void Save_IssuesTheDocumentFileToTheFileServer()
    {
        Main main = OpenForm("일반진단서");
        main.Command((int)FClient.ToolBar.save);                          // 저장

        UBDocRecordData data = LastIssued(main);
        Assert.That(data.ChartNo, Is.EqualTo("100"));
        // Year, month, then UBEForm_, twelve digits, a number and the chart number, e.g.
        // .../UBEForm_<12 digits>_<n>_100.ubdoc.
        Assert.That(data.DocumentSavedPath, Does.Match(@"^\d{4}/\d{1,2}/UBEForm_\d{12}_\d+_100\.ubdoc$"));
        UBEditorInterface file = new UBEditorInterface();
        // CreateDocument answers -1 when the file cannot be read, so any other value proves the
        // server copy exists.
        int uid = file.CreateDocument(Stored(data));
        Assert.That(uid, Is.Not.EqualTo(-1), "the server holds the document");
        // Fields are walked by index until the one whose ID is 201001 turns up; First throws if
        // the document lacks it.
        int name = Enumerable.Range(0, file.GetDocumentFieldCount(uid)).First(i => file.GetDocumentFieldID(uid, i) == 201001);
        Assert.That(file.GetDocumentFieldData(uid, name), Is.EqualTo("홍길동"));
        // The file is written under ysr temp before upload; once uploaded, no copy with that name
        // may remain.
        Assert.That(Directory.GetFiles(Path.Combine(UBYsrFolder.GetFolder(), "temp"), Path.GetFileName(data.DocumentSavedPath)), Is.Empty, "local copy cleaned up");

        // Saving again overwrites the same server file instead of issuing a second one.
        main.Editor.SetFieldData(main.Editor.GetFieldIndexWithID(100), "2주간 안정 가료 요함", 0);
        main.Command((int)FClient.ToolBar.save);
        // The second save keeps the record's path, so the same file is rewritten rather than a new
        // one issued.
        Assert.That(LastIssued(main).DocumentSavedPath, Is.EqualTo(data.DocumentSavedPath));
        Assert.That(File.ReadAllText(Stored(data)), Does.Contain("2주간 안정 가료 요함"));
    }

    [Test]
    public void IssuedDocument_PrintsAndExportsWithoutOpening()
    {
        Main main = OpenForm("진료확인서");
        main.Command((int)FClient.ToolBar.save);
        UBDocRecordData data = LastIssued(main);
        string dir = Path.Combine(Path.GetTempPath(), "fform-export");
        Directory.CreateDirectory(dir);

        // FormOpenUBDoc renders the issued record straight from storage without loading it into
        // main's editor.
        using (FormOpenUBDoc f = new FormOpenUBDoc { Model = main.Model })
        {
            f.ExportPDF(data, Path.Combine(dir, "a.pdf"));
            // The last argument goes with the file kinds checked below: 1 for the JPEG, 2 for the
            // BMP.
            f.ExportImage(data, Path.Combine(dir, "a.jpg"), 1);
            f.ExportImage(data, Path.Combine(dir, "a.bmp"), 2);
            // Cleared so that the page count read later comes from this print only.
            UBEditorDocument.LastPrintFile = null;
            // Two copies of the two-page form, hence the four pages asserted at the end.
            f.PrintDirect(data, "", 2);
        }
        Assert.That(Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(dir, "a.pdf")), 0, 5), Is.EqualTo("%PDF-"));
        Assert.That(PdfPages(Path.Combine(dir, "a.pdf")), Is.EqualTo(2));
        using (var jpg = System.Drawing.Image.FromFile(Path.Combine(dir, "a.jpg")))
        {
            Assert.That(jpg.RawFormat.Guid, Is.EqualTo(System.Drawing.Imaging.ImageFormat.Jpeg.Guid));
            // Both pages are stacked vertically in one image, so its height is twice one page's.
            Assert.That(jpg.Height, Is.EqualTo(2 * 1123), "both pages, one below the other");
        }
        Assert.That(File.ReadAllBytes(Path.Combine(dir, "a.bmp")).Take(2), Is.EqualTo(new byte[] { (byte)'B', (byte)'M' }));
        Assert.That(PdfPages(UBEditorDocument.LastPrintFile), Is.EqualTo(4), "two copies of two pages");
    }

    [Test]
    public void PrintPreview_PrintsTheFormAndIssuesItWhenTheOptionSaysSo()
    {
        Main main = OpenForm("진료확인서");
        // With this option at "1" a print from the preview also issues the document, which the row
        // count then shows.
        main.Model.LoginUser.optAutoSaveOnPrint = "1";
        string before = TestDatabase.Sql("SELECT count(*) FROM UBE_IssuedDocuments");
        UBEditorDocument.LastPrintFile = null;
        // The preview's answer registers the message-box answer before pressing print, since
        // printing blocks on that box; closing the box and then the preview lets main.Command
        // return.
        OnDialog<UBPrintPreview>(dlg =>
        {
            OnDialog<UBMsgBox>(m => { m.Close(); dlg.Close(); });      // "출력되었습니다."
            dlg.Form.Command(200, 0, Field<UBCursor>(dlg, "cursor"));      // 출력
        });
        main.Command((int)FClient.ToolBar.print);                         // 출력 (preview)

        Assert.That(PdfPages(UBEditorDocument.LastPrintFile), Is.EqualTo(2), "the printout has both pages");
        Assert.That(int.Parse(TestDatabase.Sql("SELECT count(*) FROM UBE_IssuedDocuments")), Is.EqualTo(int.Parse(before) + 1), "issued after printing");
    }

    /// <summary>
    /// "1," must print just page 1, not an empty last page; "2-1" must print both pages even with
    /// the bounds reversed.
    /// </summary>
    [TestCase("1,", 1, TestName = "PrintPreview_RangeWithATrailingComma_PrintsNoExtraLastPage")]
    [TestCase("2-1", 2, TestName = "PrintPreview_ReversedAdjacentRange_PrintsBothPages")]
    public void PrintPreview_PrintRangePrintsThePagesTyped(string range, int pages)
    {
        Main main = OpenForm("진료확인서");
        UBEditorDocument.LastPrintFile = null;
        OnDialog<UBPrintPreview>(dlg =>
        {
            OnDialog<UBMsgBox>(m => { m.Close(); dlg.Close(); });      // "출력되었습니다."
            // Index 1 switches the preview to a typed page range, so the text set next is used.
            Field<ComboBox>(dlg.Form, "cmbPrintRange").SelectedIndex = 1;  // 출력 범위 선택
            Field<UBBorderTextBox>(dlg.Form, "txtPrintRange").Text = range;
            dlg.Form.Command(200, 0, Field<UBCursor>(dlg, "cursor"));      // 출력
        });
        main.Command((int)FClient.ToolBar.print);                         // 출력 (preview)

        Assert.That(UBEditorDocument.LastPrintFile, Is.Not.Null, "printed");
        Assert.That(PdfPages(UBEditorDocument.LastPrintFile), Is.EqualTo(pages));
    }

    /// <summary>The caret into a field as a mouse click puts it there.</summary>
    static Point ClickField(Main main, int fieldID, int clicks = 1)
    {
        int index = main.Editor.GetFieldIndexWithID(fieldID);
        Func<Point> at = () =>
        {
            // FieldRect is non-public and is reached by reflection; it gives the field's drawn
            // rectangle in editor coordinates.
            var r = (System.Drawing.RectangleF)Call(main.Editor, "FieldRect", index);
            // Five pixels in from the top-left corner lands inside the field rather than on its
            // border.
            return new Point((int)(r.X + 5), (int)(r.Y + 5));
        };
        Point pt = at();
        Call(main.Editor, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
        pt = at();                                                        // the view may have scrolled to the field
        // The double-click goes to the refreshed point, after the first press may have moved the
        // view.
        if (clicks == 2) Call(main.Editor, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, pt.X, pt.Y, 0));
        return pt;
    }

    /// <summary>Types text at the caret of the field being edited, then presses key.</summary>
    static void TypeInto(Main main, string text, Keys key)
    {
        // The editor edits a field through this inner TextBox; setting SelectedText inserts at its
        // caret as typing does.
        TextBox box = Field<TextBox>(main.Editor, "box");
        box.SelectedText = text;
        // The key handler is called directly, as the key reaching the box would call it.
        Call(main.Editor, "Box_KeyDown", box, new KeyEventArgs(key));
    }

    /// <summary>Ctrl+A, Delete: empties the field being edited.</summary>
    static void ClearField(Main main)
    {
        TextBox box = Field<TextBox>(main.Editor, "box");
        box.SelectAll();
        // Key-down, the text change, then key-up, in the order a real Delete press produces them,
        // so handlers tied to either event see the cleared box.
        Call(main.Editor, "Box_KeyDown", box, new KeyEventArgs(Keys.Delete));
        box.SelectedText = "";
        Call(main.Editor, "Box_KeyUp", box, new KeyEventArgs(Keys.Delete));
    }

    [Test]
    public void EditorFields_EnterDoubleClickContextMenuAndZoom()
    {
        Main main = OpenForm("일반진단서");

        // A disease's short code typed into the diagnosis field becomes the disease on Enter.
        ClickField(main, 402003);
        // An empty Enter first adds a new line, so the typed code becomes a disease of its own,
        // not part of the last one.
        TypeInto(main, "", Keys.Enter);                                   // a new line after today's diseases
        TypeInto(main, "ED1", Keys.Enter);
        // Names and codes sit in two fields, one disease per line, so the same line index pairs
        // them.
        string[] names = FieldValue(main, 402003).Split('\n'), codes = FieldValue(main, 402004).Split('\n');
        int line = Array.IndexOf(names, "급성 비인두염");
        Assert.That(line, Is.Not.EqualTo(-1), string.Join("|", names));
        // ElementAtOrDefault gives null if the code field has fewer lines, failing the assertion
        // instead of throwing.
        Assert.That(codes.ElementAtOrDefault(line), Is.EqualTo("J00"));

        // In a free-text field a symptom's short code before the caret is written out on Enter.
        ClickField(main, 100);
        ClearField(main);
        TypeInto(main, "경과 EDS1", Keys.Enter);
        // The expanded symptom is followed by the line break that Enter added.
        Assert.That(FieldValue(main, 100), Is.EqualTo("경과 두통이 심함\n"));
        Assert.That(main.Editor.GetPos(), Is.EqualTo(0), "caret on the new line");

        // A double-click on a patient field opens the patient search.
        int opened = 0;
        // OpenPanel is read while the dialog is up, then the dialog is closed so the double-click
        // returns.
        OnDialog<FormPanelDlg>(d => { opened = main.OpenPanel; d.Close(); });
        ClickField(main, 201001, 2);
        Assert.That(opened, Is.EqualTo(1009));

        // The opinion field's context menu offers the lookups; 증상조회 opens the symptom search.
        Point pt = ClickField(main, 100);
        ContextMenuStrip menu = main.Editor.ContextMenuStrip;
        menu.Show(main.Editor, pt);
        // Order matters: the first item, clicked below, has to be the symptom lookup.
        Assert.That(menu.Items.Cast<ToolStripItem>().Select(i => i.Text), Is.EqualTo(new[] { "증상조회", "상병조회", "처방조회", "날짜선택", "내원일 조회" }));
        opened = 0;
        OnDialog<FormPanelDlg>(d => { opened = main.OpenPanel; d.Close(); });
        // The answer registered just before records which panel the click opened.
        menu.Items[0].PerformClick();
        menu.Close();
        Assert.That(opened, Is.EqualTo(1004));

        // Ctrl+0 sets the zoom back to 100%, and the setting keeps it.
        main.Editor.ZoomFactor = 1.5;
        // Clicking a field puts focus back into the edit box, where Ctrl+0 is handled.
        ClickField(main, 100);
        TypeInto(main, "", Keys.Control | Keys.D0);
        Assert.That(main.Editor.ZoomFactor, Is.EqualTo(1.0));
        // The reset reaches the saved configuration too, not only the editor.
        Assert.That(main.Model.Config.Data.ZoomFactor, Is.EqualTo(1.0));
    }

    [Test]
    public void LegacyDocument_OpensFilledAndStaysReadOnly()
    {
        // The shipped form text is embedded in an SQL literal, so each single quote is doubled.
        string did = File.ReadAllText(Path.Combine(TestDatabase.RepoRoot, "stubs", "StandInServer", "FormLibrary", "diagnosis.ubdoc")).Replace("'", "''");
        // Builds a legacy record table with one row, a user whose name matches the record's
        // doctor, and a template tying EDOLD to the form text.
        TestDatabase.Sql(@"
DROP TABLE IF EXISTS JDSEDOLD;
CREATE TABLE JDSEDOLD (JDSID varchar(20), BRKDATE timestamp, CHARTNO1 varchar(20), PATIENT1 varchar(50), DIAG1 text, ORDERNUM1 varchar(20), DOCTOR1 varchar(40));
INSERT INTO JDSEDOLD VALUES ('7', '2019-03-02', '100', '홍길동', '급성 위염', '2019-0007', '구서식의사');
DELETE FROM USERINFO WHERE USERID = 'edold1';
INSERT INTO USERINFO (USERID, PASSWORD, UNAME, YOYANGNUM, DOCTOR, ACCESSDENY, PWDINVALID, PWDSETDATE, LICENSE) VALUES ('edold1', 'x', '구서식의사', '12345678', 1, 0, false, to_char(now(), 'YYYYMMDD'), '22222');
DELETE FROM TEMPLATE WHERE FILENAME = 'EDOLD';
INSERT INTO TEMPLATE (NAME, FILENAME, DID) VALUES ('구진단서', 'EDOLD', '" + did + "');");
        Main main = StartMain();
        // A legacy record is named by its table and row id rather than by an issued-documents id.
        main.Model.WorkDocument = new UBDocOldRecordData { tableName = "JDSEDOLD", jdsID = "7", title = "구진단서", cno = "100", patient = "홍길동" };
        main.Command((int)FClient.ToolBar.openWorkDocument);              // open the issued document

        Assert.That(FieldValue(main, 201001), Is.EqualTo("홍길동"));
        Assert.That(FieldValue(main, 402003), Is.EqualTo("급성 위염"));
        Assert.That(FieldValue(main, 601001), Is.EqualTo("2019-0007"));
        // The user is resolved from the doctor name stored in the legacy row.
        Assert.That(main.Model.WorkDocument.userID, Is.EqualTo("edold1"), "the doctor named in the record");

        // Exported without opening, as the issued-documents lookup does it.
        string pdf = Path.Combine(Path.GetTempPath(), "fform-legacy.pdf");
        // FormOpenDIDOS renders legacy records the way FormOpenUBDoc renders issued ones.
        using (FormOpenDIDOS f = new FormOpenDIDOS { Model = main.Model })
            f.ExportPDF(main.Model.WorkDocument, pdf);
        Assert.That(PdfPages(pdf), Is.EqualTo(1));

        string before = TestDatabase.Sql("SELECT count(*) FROM UBE_IssuedDocuments");
        string message = null;
        // Captures the box's text, then closes it so the save command can return.
        OnDialog<UBMsgBox>(m => { message = m.Msg; m.Close(); });
        main.Command((int)FClient.ToolBar.save);
        Assert.That(message, Is.EqualTo("구서식 문서는 조회만 가능합니다."));
        // A refused save leaves the issued-documents count exactly as before.
        Assert.That(TestDatabase.Sql("SELECT count(*) FROM UBE_IssuedDocuments"), Is.EqualTo(before));
    }

    [Test]
    public void FileServerDown_KeepsTheDocumentOnThisPcAndOpensItFromThere()
    {
        Main main = OpenForm("소견서");
        // Nothing answers on port 1, so the upload fails.
        main.Model.UBRSServerPort = 1;                                    // nothing listens there
        // Only the document ID and chart number are set; SaveDocument fills in DocumentSavedPath.
        UBDocRecordData data = new UBDocRecordData { documentID = main.Model.Doc.Documents.Current.DocumentID, cno = "100" };
        int ret;
        using (FormOpenUBDoc f = new FormOpenUBDoc { Model = main.Model, Editor = main.Editor })
            ret = f.SaveDocument(data);
        // 99 is what SaveDocument returns when the file stays on this PC.
        Assert.That(ret, Is.EqualTo(99));
        Assert.That(data.DocumentSavedPath, Does.Match(@"^\d{4}/\d{1,2}/UBEForm_.*_100\.ubdoc$"));
        string local = Path.Combine(UBYsrFolder.GetFolder(), "temp", Path.GetFileName(data.DocumentSavedPath));
        Assert.That(File.Exists(local), Is.True, "kept on this PC");

        // Clearing the fields first proves that the patient name shown next was read back from the
        // local file.
        main.Editor.ClearFieldValue();
        using (FormOpenUBDoc f = new FormOpenUBDoc { Model = main.Model, Editor = main.Editor })
        {
            Assert.That(f.OpenDocument(data), Is.True);
            // Modified stays set because the document still has to reach the server.
            Assert.That(f.Modified, Is.True, "not on the server yet");
        }
        Assert.That(FieldValue(main, 201001), Is.EqualTo("홍길동"));
        File.Delete(local);
    }

    static int PdfPages(string file)
    {
        // [^s] drops "/Type /Pages", the page-tree node, so only real page objects count; a
        // two-page file yields 2.
        return System.Text.RegularExpressions.Regex.Matches(Encoding.ASCII.GetString(File.ReadAllBytes(file)), @"/Type\s*/Page[^s]").Count;
    }
}
