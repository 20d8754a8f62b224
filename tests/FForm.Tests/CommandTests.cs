// The main window's jobs, run through Main.Command as the toolbar and shortcuts send them.
using System;
using System.Linq;
using System.Windows.Forms;
using FForm;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;
using NUnit.Framework;

/// <summary>
/// Drives the main window's toolbar jobs through Main.Command, starting a window for the test
/// doctor for each test. A test typically seeds rows with TestDatabase.Sql, starts the window, and
/// registers an OnDialog handler that fills the dialog's controls and issues the panel's own
/// command numbers. It then sends the toolbar command that opens the dialog. Results are checked
/// through FieldValue by field ID, or in the database. Visits and lookup codes for chart '100' are
/// seeded once for the whole fixture and shared. Tests that change user settings or write a
/// signature file put them back at the end so later tests start from the defaults.
/// </summary>
[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
public class CommandTests : FFormTestBase
{
    static readonly int Year = DateTime.Today.Year;

    /// <summary>
    /// Runs once before all tests: visit 9001 today and visit 9002 thirty days ago for chart '100',
    /// two diagnoses on visit 9001, a gastritis entry in the disease library and two symptom codes.
    /// Each insert is preceded by a delete so reruns don't duplicate rows that later tests find
    /// with Single.
    /// </summary>
    [OneTimeSetUp]
    public void LoadVisits()
    {
        TestDatabase.Sql($@"
DELETE FROM JSO{Year} WHERE CNO IN ('100','101'); DELETE FROM DISO{Year} WHERE WNO IN (9001, 9002);
INSERT INTO JSO{Year} (WNO, CNO, JSDATE, JINTIME, CHOJAE, DOCTORUID, PHENOM, SHUT) VALUES
 (9001, '100', current_date, '09:30', '1', 'doc1', '두통, 발열', '감기 소견'),
 (9002, '100', current_date - 30, '10:00', '2', 'doc1', '기침', '');
INSERT INTO DISO{Year} (WNO, ONO, SCODE, KNAME, ENAME) VALUES
 (9001, 1, 'J02.9', '상세불명의 급성 인두염', 'Acute pharyngitis, unspecified'),
 (9001, 2, 'R51', '두통', 'Headache');
DELETE FROM DISEALIB WHERE DISCODE = 'K29.7'; DELETE FROM DISEACODE WHERE DISCODE = 'K29.7';
INSERT INTO DISEALIB (DISCODE, ONO, KNAME, ENAME, USERID) VALUES ('K29.7', 2, '상세불명의 위염', 'Gastritis, unspecified', '');
INSERT INTO DISEACODE (DISCODE, UCODE, KNAME, ENAME, USERID) VALUES ('K29.7', 'K297', '상세불명의 위염', 'Gastritis, unspecified', '');
DELETE FROM SYMPTOMCODE WHERE UCODE IN ('S01','S02');
INSERT INTO SYMPTOMCODE (UCODE, SYMPTOM, USERID) VALUES ('S01', '복통', ''), ('S02', '어지러움', '');");
    }

    /// <summary>
    /// With null the window starts without a chart number, so a test can pick the patient through
    /// the patient dialog; otherwise it opens on the given chart.
    /// </summary>
    static Main OpenDiagnosis(string chartNo = "100")
    {
        return chartNo == null ? StartMain(Doctor, DoctorPassword, "LoadCert", "1") : StartMain(Doctor, DoctorPassword, "LoadCert", "1", chartNo);
    }

    /// <summary>The caret in the form's first field with this id, as a click in it puts it.</summary>
    static void Focus(Main main, int fieldID)
    {
        Call(main.Editor, "SetCurrent", main.Editor.GetFieldIndexWithID(fieldID, 0));
    }

    [Test]
    public void SelectPatient_SearchByName_WritesThePatientsChartDataIntoTheForm()
    {
        Main main = OpenDiagnosis(null);
        // The handler is registered before the toolbar command below, which is what opens the
        // dialog it fills.
        OnDialog<FormPanelDlg>(dlg =>
        {
            FormSearchPatient panel = Field<FormSearchPatient>(dlg, "panel");
            // The partial name must match exactly one patient, or Single at the next step throws.
            Field<UBBorderTextBox>(panel, "txtSearch").Text = "성춘";
            panel.Command(10, 0, dlg.PanelCursor);
            FormSearchPatientReport list = Field<FormSearchPatientReport>(panel, "lstPatient");
            list.SelectedItem = list.Records.Single();
            panel.Command(20, 0, dlg.PanelCursor);
        });

        main.Command((int)FClient.ToolBar.patient);

        Assert.That(FieldValue(main, 201001), Is.EqualTo("성춘향"));
        Assert.That(FieldValue(main, 201002), Is.EqualTo("920315-2234567"));
        Assert.That(FieldValue(main, 201007), Is.EqualTo("전북 남원시"));
    }

    [Test]
    public void SelectPatient_TabsListTodaysOutpatientsAndInpatients()
    {
        // Chart '101' is routed with DESTSTAT 1 and chart '100' with DESTSTAT 3, and '100' also
        // has an open admission, so each of the three tabs should list a different set.
        TestDatabase.Sql($@"
DELETE FROM ROUTEO{Year} WHERE CNO IN ('100','101'); DELETE FROM ADM WHERE ADMNO = 9101;
INSERT INTO ROUTEO{Year} (CNO, PATIENT, PREGI, GENDER, JSDATE, JSTIME, DESTSTAT, PROGID) VALUES
 ('101','성춘향','920315-2234567','F',current_date,'09:10',1,'2'), ('100','홍길동','800501-1234567','M',current_date,'09:00',3,'2');
INSERT INTO ADM (ADMNO, CNO, IWDATE, WARD, ROOMNO, BEDNO, STATE, NEXTJS) VALUES (9101,'100',current_date - 3,'W1','301','1','0',0);");
        Main main = OpenDiagnosis(null);
        string[][] lists = new string[4][];
        OnDialog<FormPanelDlg>(dlg =>
        {
            FormSearchPatient panel = Field<FormSearchPatient>(dlg, "panel");
            FormSearchPatientReport list = Field<FormSearchPatientReport>(panel, "lstPatient");
            // Tabs 1 to 3 are read in turn; index 0 of lists stays unset.
            for (int i = 1; i < 4; i++)
            {
                Field<UBCtrlTab>(panel, "tab").SelectedIndex = i;
                panel.Command(100, 0, dlg.PanelCursor);
                // Only charts '100' and '101' are kept, so other patients already in the database
                // don't change the comparison.
                lists[i] = list.Records.Cast<FormSearchPatientReportItem>().Select(r => r.Patient.ChartNo).Where(c => c == "100" || c == "101").ToArray();
            }
            list.SelectedItem = list.Records.Cast<FormSearchPatientReportItem>().First(r => r.Patient.ChartNo == "100");
            panel.Command(20, 0, dlg.PanelCursor);
        });

        main.Command((int)FClient.ToolBar.patient);

        Assert.That(lists[1], Is.EqualTo(new[] { "101" }), "waiting");
        Assert.That(lists[2], Is.EqualTo(new[] { "100" }), "finished");
        Assert.That(lists[3], Is.EqualTo(new[] { "100" }), "inpatients");
        Assert.That(FieldValue(main, 201001), Is.EqualTo("홍길동"));
    }

    [Test]
    public void SelectPatient_WithTodaysVisit_WritesTodaysDiagnosesIntoTheDiseaseFields()
    {
        Main main = OpenDiagnosis();

        // Today's diagnoses come from visit 9001 in ONO order, names and codes each joined by a
        // newline.
        Assert.That(FieldValue(main, 402003), Is.EqualTo("상세불명의 급성 인두염\n두통"));
        Assert.That(FieldValue(main, 402004), Is.EqualTo("J02.9\nR51"));
    }

    [Test]
    public void DiseaseLookup_InsertsTheChosenDiseaseBelowTheExistingOnes()
    {
        Main main = OpenDiagnosis();
        // The caret goes in the disease-name field so the lookup's choice is inserted there.
        Focus(main, 402003);
        OnDialog<FormPanelDlg>(dlg =>
        {
            UBControl panel = Field<UBControl>(dlg, "panel");
            Field<UBComboBox>(panel, "cmbSearch").SelectedIndex = 1;   // by name
            Field<UBBorderTextBox>(panel, "txtSearch").Text = "위염";
            panel.Command(10, 0, dlg.PanelCursor);
            UBCtrlReport list = Field<UBCtrlReport>(panel, "lstDisease");
            list.SelectedItem = list.Records.Single();
            panel.Command(20, 0, dlg.PanelCursor);
            panel.Command(25, 0, dlg.PanelCursor);
        });

        main.Command((int)FClient.ToolBar.disease);

        // The new disease follows the two existing ones, and the code written is DISEALIB's
        // DISCODE 'K29.7', not the DISEACODE UCODE 'K297'.
        Assert.That(FieldValue(main, 402003), Is.EqualTo("상세불명의 급성 인두염\n두통\n상세불명의 위염"));
        Assert.That(FieldValue(main, 402004), Is.EqualTo("J02.9\nR51\nK29.7"));
    }

    [Test]
    public void ResetInput_ClearsWhatWasTypedAndFillsTheFormAgain()
    {
        Main main = OpenDiagnosis();
        int opinion = main.Editor.GetFieldIndexWithID(9999, 0);
        int index = main.Editor.GetFieldIndexWithID(201007, 0);
        // The typed address differs from the chart's, so the reset below can be seen restoring the
        // stored one.
        main.Editor.SetFieldData(index, "다른 주소", 0);

        main.Command((int)FClient.ToolBar.reset);

        Assert.That(FieldValue(main, 201007), Is.EqualTo("서울시 종로구"));
        Assert.That(FieldValue(main, 201001), Is.EqualTo("홍길동"));
    }

    [Test]
    public void IssueNumber_AutomaticTakesTheNextFreeNumberOfTheYear()
    {
        // Number '7' is already issued this year for DocumentID 1; the customer row copies the
        // generated IssuedDocumentsID through INSERT … SELECT.
        TestDatabase.Sql($@"DELETE FROM UBE_IssuedDocumentCustomer WHERE DocumentID = 1; DELETE FROM UBE_IssuedDocuments WHERE DocumentID = 1;
INSERT INTO UBE_IssuedDocuments (DocumentID, IssuedDocumentNo, UserID, Title, DocumentSavedPath, CreateDateTime) VALUES (1, '7', 'doc1', '일반진단서', 'x', now());
INSERT INTO UBE_IssuedDocumentCustomer (IssuedDocumentsID, DocumentID, IssuedDocumentNo, CustomerID, CustomerNumber, CustomerName)
 SELECT IssuedDocumentsID, 1, '7', '0', '100', '홍길동' FROM UBE_IssuedDocuments WHERE DocumentID = 1;");
        Main main = OpenDiagnosis();
        OnDialog<IssueNumberDlg>(dlg => dlg.Command((int)UBConstant.CommandID.BP_AUTO_ISSUE_NUMBER));

        main.Command((int)FClient.ToolBar.issueNumber);

        // With '7' taken, the automatic number is the next one, '8'.
        Assert.That(FieldValue(main, 601001), Is.EqualTo("8"));
    }

    [Test]
    public void SymptomLookup_AppendsTheSymptomToTheFocusedSymptomField()
    {
        // Started with form argument "3", whose layout has the symptom field 403001 used below.
        Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "3", "100");
        Focus(main, 403001);
        OnDialog<FormPanelDlg>(dlg =>
        {
            UBControl panel = Field<UBControl>(dlg, "panel");
            Field<UBComboBox>(panel, "cmbSearch").SelectedIndex = 1;   // by symptom
            Field<UBBorderTextBox>(panel, "txtSearch").Text = "복통";
            panel.Command(10, 0, dlg.PanelCursor);
            UBCtrlReport list = Field<UBCtrlReport>(panel, "lstSymptom");
            list.SelectedItem = list.Records.Single();
            panel.Command(20, 0, dlg.PanelCursor);
            panel.Command(25, 0, dlg.PanelCursor);
        });

        main.Command((int)FClient.ToolBar.symptom);

        StringAssert.Contains("복통", FieldValue(main, 403001));
    }

    [Test]
    public void DoctorInCharge_WritesTheChosenDoctorsNameAndLicence()
    {
        // A second doctor with licence '22222' is added so the list has a row other than the
        // logged-in user to choose.
        TestDatabase.Sql("DELETE FROM USERINFO WHERE USERID = 'doc2'; INSERT INTO USERINFO (USERID, PASSWORD, UNAME, YOYANGNUM, DOCTOR, ACCESSDENY, PWDINVALID, PWDSETDATE, LICENSE) VALUES ('doc2','x','박원장','12345678',1,0,false,'20240101','22222');");
        Main main = OpenDiagnosis();
        OnDialog<FormPanelDlg>(dlg =>
        {
            UBControl panel = Field<UBControl>(dlg, "panel");
            UBCtrlReport list = Field<UBCtrlReport>(panel, "list");
            list.SelectedItem = list.Records.First(r => ((FormUserListItem)r).Record.userid == "doc2");
            panel.Command(30, 0, dlg.PanelCursor);
        });

        main.Command((int)FClient.ToolBar.doctor);

        Assert.That(FieldValue(main, 301001), Is.EqualTo("박원장"));
        Assert.That(FieldValue(main, 301002), Is.EqualTo("22222"));
    }

    [Test]
    public void Samples_SavedFieldValuesComeBackWhenTheSampleIsOpened()
    {
        TestDatabase.Sql("DROP TABLE IF EXISTS JDSSNEW1;");
        Main main = OpenDiagnosis();
        int opinion = main.Editor.GetFieldIndexWithID(100, 0);
        main.Editor.SetFieldData(opinion, "2주간 안정 가료를 요함", 0);
        OnDialog<FormPanelDlg>(dlg =>
        {
            UBControl panel = Field<UBControl>(dlg, "panel");
            Field<UBBorderTextBox>(panel, "edName").Text = "감기 안정";
            panel.Command(20, 0, dlg.PanelCursor);
            dlg.Command(UBCtrlCaptionBar.ID_CLOSE);
        });
        main.Command((int)FClient.ToolBar.saveSample);
        // The field is cleared so the final assertion shows the value came back from the sample.
        main.Editor.SetFieldData(opinion, "", 0);

        OnDialog<FormPanelDlg>(dlg =>
        {
            UBControl panel = Field<UBControl>(dlg, "panel");
            UBCtrlReport list = Field<UBCtrlReport>(panel, "lstSample");
            list.SelectedItem = list.Records.Single(r => ((FormOpenSampleReportItem)r).Data.s_name == "감기 안정");
            panel.Command(20, 0, dlg.PanelCursor);   // 입력
        });
        main.Command((int)FClient.ToolBar.openSample);

        Assert.That(FieldValue(main, 100), Is.EqualTo("2주간 안정 가료를 요함"));
    }

    [Test]
    public void IssuedDocuments_SavedDocumentIsFoundOpenedAndDeleted()
    {
        // Saved for chart '101', so the reopened document is recognised by that patient's name.
        Main main = OpenDiagnosis("101");
        Assert.That(main.SaveDocument(), Is.True);

        string id = main.Model.WorkDocument.IssuedDocumentsID;
        // Reset before reopening, so the IssuedDocumentsID and name checked afterwards must come
        // from the opened document.
        main.Command((int)FClient.ToolBar.reset);

        OnDialog<FormPanelDlg>(dlg =>
        {
            UBControl panel = Field<UBControl>(dlg, "panel");
            panel.Command(30, 0, dlg.PanelCursor);           // whole period
            UBCtrlReport list = Field<UBCtrlReport>(panel, "list");
            list.SelectedItem = list.Records.First(r => ((FormIssuedDocumentReportItem)r).Data.IssuedDocumentsID == id);
            panel.Command(40, 0, dlg.PanelCursor);           // open
        });
        main.Command((int)FClient.ToolBar.issuedDocuments);
        Assert.That(main.Model.WorkDocument.IssuedDocumentsID, Is.EqualTo(id));
        Assert.That(FieldValue(main, 201001), Is.EqualTo("성춘향"));

        OnDialog<FormPanelDlg>(dlg =>
        {
            UBControl panel = Field<UBControl>(dlg, "panel");
            panel.Command(30, 0, dlg.PanelCursor);
            UBCtrlReport list = Field<UBCtrlReport>(panel, "list");
            list.SelectedItem = list.Records.First(r => ((FormIssuedDocumentReportItem)r).Data.IssuedDocumentsID == id);
            // The confirmation handler is registered before the delete command that shows the
            // message box.
            OnDialog<UBMsgBox>(box => box.DialogResult = DialogResult.Yes);
            panel.Command(50, 0, dlg.PanelCursor);           // delete
            dlg.Command(UBCtrlCaptionBar.ID_CLOSE);
        });
        main.Command((int)FClient.ToolBar.issuedDocuments);
        // TestDatabase.Sql returns the count as text, so zero is compared as "0".
        Assert.That(TestDatabase.Sql("SELECT count(*) FROM UBE_IssuedDocuments WHERE IssuedDocumentsID = " + id), Is.EqualTo("0"));
    }

    [Test]
    public void MyForms_ListsTheFormsAndOpensTheOneDoubleClicked()
    {
        Main main = OpenDiagnosis();
        main.Command((int)FClient.ToolBar.myForms);
        UBControl panel = Slider<UBControl>(main, "mydoc");
        UBCtrlReport report = Field<UBCtrlReport>(panel, "report");
        report.SelectedItem = report.Records.First(r => ((FormMyDocReportItem)r).Document.Title == "진료확인서");

        panel.Command(100, 1, Field<UBCursor>(main, "cursor"));

        Assert.That(main.Model.Doc.Documents.Current.Title, Is.EqualTo("진료확인서"));
    }

    [Test]
    public void PatientAndFormHistory_ListTheIssuedDocumentWhichOpensAndDeletes()
    {
        Main main = OpenDiagnosis("101");
        Assert.That(main.SaveDocument(), Is.True);
        string id = main.Model.WorkDocument.IssuedDocumentsID;
        UBCursor cursor = Field<UBCursor>(main, "cursor");

        main.Command((int)FClient.ToolBar.formHistory);
        UBCtrlReport formReport = Field<UBCtrlReport>(Slider<UBControl>(main, "docHistory"), "report");
        Assert.That(formReport.Records.Cast<FormDocHistoryReportItem>().Select(r => r.Data.IssuedDocumentsID), Has.Member(id));

        main.Command((int)FClient.ToolBar.patientHistory);
        UBControl panel = Slider<UBControl>(main, "patientHistory");
        UBCtrlReport report = Field<UBCtrlReport>(panel, "report");
        report.SelectedItem = report.Records.Cast<FormPatientHistoryReportItem>().First(r => r.Data.IssuedDocumentsID == id);
        // The working document is cleared so the next assertion proves command 100 reopened it.
        main.Model.WorkDocument = null;
        panel.Command(100, 1, cursor);
        Assert.That(main.Model.WorkDocument.IssuedDocumentsID, Is.EqualTo(id));

        report.SelectedItem = report.Records.Cast<FormPatientHistoryReportItem>().First(r => r.Data.IssuedDocumentsID == id);
        string asked = null;
        // The message text is captured so the test can check that a delete confirmation was asked.
        OnDialog<UBMsgBox>(box => { asked = box.Msg; box.DialogResult = DialogResult.Yes; });
        panel.Command(10, 0, cursor);
        StringAssert.Contains("삭제하시겠습니까", asked);
        Assert.That(TestDatabase.Sql("SELECT count(*) FROM UBE_IssuedDocuments WHERE IssuedDocumentsID = " + id), Is.EqualTo("0"));
    }

    [Test]
    public void Settings_DetailOptionsAndMarginAreKeptForTheUser()
    {
        Main main = OpenDiagnosis();
        OnDialog<FormPanelDlg>(dlg =>
        {
            UBControl setup = Field<UBControl>(dlg, "panel");
            UBControl detail = Field<UBControl>(setup, "detail");
            // A left margin of 1.0 cm and two copies are typed as text, as a user would enter
            // them.
            Field<UBBorderTextBox>(detail, "edLeftMargin").Text = "1.0";
            Field<UBBorderTextBox>(detail, "edPaper").Text = "2";
            Field<UBCtrlCheckBox>(detail, "chkAutoSaveOnPrint").Checked = true;
            OnDialog<UBMsgBox>(box => box.DialogResult = DialogResult.OK);
            setup.Command(20, 0, dlg.PanelCursor);
        });

        main.Command((int)FClient.ToolBar.setup);

        // A fresh FormModel logs in again, so the values are read back from what was saved, not
        // from the open window.
        FormModel again = new FormModel();
        Assert.That(again.Login(Doctor, DoctorPassword, true), Is.True);
        Assert.That(again.LoginUser.optAutoSaveOnPrint, Is.EqualTo("1"));
        Assert.That(again.LoginUser.PrintCopy, Is.EqualTo(2));
        // 1.0 cm is 96 / 2.54 ≈ 37.8 pixels, and it comes back as the whole number 37.
        Assert.That(again.LoginUser.PrintMarginX, Is.EqualTo(37), "1.0 cm at 96 dpi, read back as the print margin");
        again.Users.SaveSetupDetail(new FormUserInfo { userid = Doctor });   // back to the defaults
    }

    [Test]
    public void Settings_ToolbarMenuLeftOutIsGoneFromTheMainToolbar()
    {
        Main main = OpenDiagnosis();
        OnDialog<FormPanelDlg>(dlg =>
        {
            UBControl setup = Field<UBControl>(dlg, "panel");
            UBControl toolBar = Field<UBControl>(setup, "toolBar");
            // The entry chosen by menu id is moved out with command 200; the assertions below
            // expect the patient button to be gone.
            Field<FormSetupCtrlToolList>(toolBar, "Menu").Menues.First(m => m.id == 1009).Selected = true;
            toolBar.Command(200, 0, dlg.PanelCursor);   // 제외 ▶
            OnDialog<UBMsgBox>(box => box.DialogResult = DialogResult.OK);
            setup.Command(20, 0, dlg.PanelCursor);
        });

        main.Command((int)FClient.ToolBar.setup);

        UBControl bar = Field<UBControl>(Field<FormWorkView>(main, "workView"), "toolBar");
        // The saved toolbar list must be non-empty and must not contain the patient command, while
        // save stays on the visible bar.
        Assert.That(main.Model.Config.ToolBars, Is.Not.Empty.And.No.EqualTo((int)FClient.ToolBar.patient));
        Assert.That(bar.Childs.Select(c => c.ID), Has.Member((int)FClient.ToolBar.save).And.No.Member((int)FClient.ToolBar.patient));
        main.Model.Config.ToolBars.Clear();   // back to the default toolbar
    }

    [Test]
    public void Hospital_ChosenHospitalIsWrittenIntoTheHospitalFields()
    {
        // A hospital with its own number is added so the chosen row can be told apart from any
        // others.
        TestDatabase.Sql("DELETE FROM HOSINFO WHERE YOYANGNUM = '99999999'; INSERT INTO HOSINFO (YOYANGNUM, HNAME, ADDRESS, TELNO) VALUES ('99999999','시험병원','부산시 중구','051-000-0000');");
        Main main = OpenDiagnosis();
        OnDialog<HospitalsDlg>(dlg =>
        {
            UBControl panel = Field<UBControl>(dlg, "hospitalsCtrl");
            UBCtrlReport list = Field<UBCtrlReport>(panel, "list");
            list.SelectedItem = list.Records.Cast<FormHospitalsReportItem>().First(r => r.Record.yoyangnum == "99999999");
            panel.Command(30, 0, Field<UBCursor>(dlg, "cursor"));
        });

        main.Command((int)FClient.ToolBar.hospital);

        Assert.That(FieldValue(main, 101003), Is.EqualTo("시험병원"));
        Assert.That(FieldValue(main, 101010), Is.EqualTo("부산시 중구"));
    }

    [Test]
    public void DatePicking_WritesThePickedDayInTheFieldsFormat()
    {
        Main main = OpenDiagnosis();
        // The caret is put in the date field, which receives the picked day.
        Focus(main, 601004);
        DateTime day = DateTime.Today.AddDays(-3);
        OnDialog<CalendarDlg>(dlg =>
        {
            FormCalendar calendar = Field<FormCalendar>(dlg, "calendarCtrl");
            calendar.Date = day;
            calendar.Command(30, 1, Field<UBCursor>(dlg, "cursor"));
            dlg.Command(UBOSClusterBasicForm.FORM_INFO_CLOSE);
        });

        main.Command((int)CommandID.PICK_CALENDAR);

        // The day is written as yyyy-MM-dd, for example three days before today.
        Assert.That(FieldValue(main, 601004), Is.EqualTo(day.ToString("yyyy-MM-dd")));
    }

    [Test]
    public void ChosenInstitutions_ListsThePatientsChoiceHospitalsOfLastMonth()
    {
        // The choice-hospital row is tied to visit 9001 of chart '100'.
        TestDatabase.Sql($"DELETE FROM BOHOQUAL{Year} WHERE CNO = '100'; INSERT INTO BOHOQUAL{Year} (CNO, WNO, CHOICEHOSNUM1, CHOICEHOSNAME1) VALUES ('100', 9001, '31200001', '선택의원');");
        Main main = OpenDiagnosis();
        string[] listed = null;
        OnDialog<ViewChoiceHospitalDlg>(dlg =>
        {
            UBControl ctrl = Field<UBControl>(dlg, "ctrl");
            UBCtrlReport list = Field<UBCtrlReport>(ctrl, "list");
            listed = list.Records.Select(r => r.ToString()).ToArray();
            ctrl.Command(40, 0, Field<UBCursor>(dlg, "cursor"));
        });

        main.Command((int)FClient.ToolBar.choiceHospital);

        // The chosen hospital is kept on the patient record as number and name.
        Assert.That(main.Model.Record.CHospital.Select(h => h.hosNum + " " + h.hosName).ToArray(), Is.EqualTo(new[] { "31200001 선택의원" }));
        Assert.That(listed.Length, Is.EqualTo(1));
    }

    [Test]
    public void Signatures_TheClinicsStampChoiceIsAppliedWhenTheFormOpens()
    {
        string file = System.IO.Path.Combine(NorlaDor.Ysr.UBYsrFolder.GetFolder(), "Exe", "FFormSignature.Dat");
        // The form is opened once only to learn the index of field 301006, then the windows are
        // closed before the signature file is written.
        Main plain = OpenDiagnosis();
        int index = plain.Editor.GetFieldIndexWithID(301006, 0);
        CloseWindows();
        // The file maps that index to field 301005 with doctorStamp set, so the reopened form
        // should carry 301005 there.
        System.IO.File.WriteAllText(file, "{\"Data\":[{\"DocumentID\":\"1\",\"Elements\":[{\"index\":" + index + ",\"fieldID\":301005,\"doctorStamp\":true}]}]}");
        try
        {
            Main main = OpenDiagnosis();
            Assert.That(main.Editor.GetFieldID(index), Is.EqualTo(301005));
        }
        finally
        {
            // The file is deleted so later tests open the form without the stamp choice.
            System.IO.File.Delete(file);
        }
    }

    [Test]
    public void ChartLookup_ClickedVisitSymptomGoesIntoTheFocusedField()
    {
        Main main = OpenDiagnosis();
        Focus(main, 100);

        main.Command((int)FClient.ToolBar.chart);

        UBCtrlReport report = Field<UBCtrlReport>(Slider<UBControl>(main, "chart"), "report");
        FormChartItem symptom = report.Records.Cast<FormChartReportItem>().SelectMany(r => r.chartItems)
            .OfType<FormChartItemSymptom>().First(i => i.Data.phenom == "두통, 발열");
        // Mapping is called directly on the chart item instead of clicking it; the symptom text is
        // visit 9001's PHENOM.
        symptom.Mapping();

        StringAssert.Contains("두통, 발열", FieldValue(main, 100));
    }

    [Test]
    public void VisitPeriod_ChosenVisitsFillTheOutpatientPeriodFields()
    {
        Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "3", "100");
        Focus(main, 401001);
        OnDialog<FormPanelDlg>(dlg =>
        {
            UBControl panel = Field<UBControl>(dlg, "panel");
            UBCtrlReport list = Field<UBCtrlReport>(panel, "list");
            Pump(() => list.Records.Count > 0 && list.NoDataString != "검색중");   // the visits read in the background are listed
            // Both seeded visits (today and thirty days ago) are selected before command 200
            // applies them.
            foreach (FormViewInDateReportItem item in list.Records) item.Selected = true;
            panel.Command(200, 0, dlg.PanelCursor);
        });

        main.Command((int)CommandID.APPLY_SELECT_IN, 2);

        // The period runs from visit 9002 (thirty days ago) to visit 9001 (today), and field
        // 401008 should show the count of 2 visits.
        Assert.That(FieldValue(main, 401001), Is.EqualTo(DateTime.Today.AddDays(-30).ToString("yyyy-MM-dd")));
        Assert.That(FieldValue(main, 401010), Is.EqualTo(DateTime.Today.ToString("yyyy-MM-dd")));
        StringAssert.Contains("2", FieldValue(main, 401008));
    }

    [Test]
    public void DirectPrint_CtrlD_PrintsTheWholeFormAtOnceWithoutThePreview()
    {
        Main main = OpenDiagnosis();
        // Cleared first, so a non-null value afterwards can only come from this print.
        NorlaDor.Ysr.WinControl.UBEditorDocument.LastPrintFile = null;

        main.Command((int)FClient.ToolBar.directPrint);

        Assert.That(NorlaDor.Ysr.WinControl.UBEditorDocument.LastPrintFile, Is.Not.Null);
        Assert.That(System.IO.File.Exists(NorlaDor.Ysr.WinControl.UBEditorDocument.LastPrintFile), Is.True);
    }

    [Test]
    public void IssueNumber_TypedNumberAlreadyIssuedThisYearIsRefused()
    {
        // Number '7' is issued this year, so typing it must be refused.
        TestDatabase.Sql(@"DELETE FROM UBE_IssuedDocumentCustomer WHERE DocumentID = 1; DELETE FROM UBE_IssuedDocuments WHERE DocumentID = 1;
INSERT INTO UBE_IssuedDocuments (DocumentID, IssuedDocumentNo, UserID, Title, DocumentSavedPath, CreateDateTime) VALUES (1, '7', 'doc1', '일반진단서', 'x', now());");
        Main main = OpenDiagnosis();
        string refused = null;
        OnDialog<IssueNumberDlg>(dlg =>
        {
            Field<UBBorderTextBox>(dlg, "edIssueNumber").Text = "7";
            // One message box handler covers the refusal; it records the text and confirms with
            // OK.
            OnDialog<UBMsgBox>(box => { refused = box.Msg; box.DialogResult = DialogResult.OK; });
            dlg.Command((int)UBConstant.CommandID.BP_ISSUE_NUMBER);
            // After the refusal, an unused number, 12, is typed and accepted into the issue-number
            // field.
            Field<UBBorderTextBox>(dlg, "edIssueNumber").Text = "12";
            dlg.Command((int)UBConstant.CommandID.BP_ISSUE_NUMBER);
        });

        main.Command((int)FClient.ToolBar.issueNumber);

        StringAssert.Contains("이미 사용하고 있는 발급번호", refused);
        Assert.That(FieldValue(main, 601001), Is.EqualTo("12"));
    }

    [Test]
    public void IssuedDocuments_LegacyTableWithoutChartNumbers_IsListedToo()
    {
        // The legacy table has no chart-number column, and its TEMPLATE row has an empty DID, yet
        // the row should still be listed.
        TestDatabase.Sql(@"DROP TABLE IF EXISTS JDSZZOLD; CREATE TABLE JDSZZOLD (JDSID varchar(20), BRKDATE timestamp, PATIENT1 varchar(50));
INSERT INTO JDSZZOLD VALUES ('1', now(), '옛환자');
DELETE FROM TEMPLATE WHERE FILENAME = 'ZZOLD'; INSERT INTO TEMPLATE (NAME, FILENAME, DID) VALUES ('옛진단서', 'ZZOLD', '');");
        try
        {
            Main main = OpenDiagnosis();
            string[] titles = null;
            OnDialog<FormPanelDlg>(dlg =>
            {
                UBControl panel = Field<UBControl>(dlg, "panel");
                panel.Command(30, 0, dlg.PanelCursor);           // whole period
                UBCtrlReport list = Field<UBCtrlReport>(panel, "list");
                titles = list.Records.Cast<FormIssuedDocumentReportItem>().Select(r => r.Data.title + "/" + r.Data.patient).ToArray();
                dlg.Command(UBCtrlCaptionBar.ID_CLOSE);
            });

            main.Command((int)FClient.ToolBar.issuedDocuments);

            // Each row is listed as TEMPLATE NAME and PATIENT1 joined by a slash.
            Assert.That(titles, Has.Member("옛진단서/옛환자"));
        }
        finally
        {
            TestDatabase.Sql("DROP TABLE IF EXISTS JDSZZOLD; DELETE FROM TEMPLATE WHERE FILENAME = 'ZZOLD';");
        }
    }
}
