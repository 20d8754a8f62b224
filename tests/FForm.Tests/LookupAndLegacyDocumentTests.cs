// Issue 22: the symptom lookup and legacy-document jobs whose mends a run shows.
using System;
using System.IO;
using System.Linq;
using FForm;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;
using NUnit.Framework;

[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
public class LookupAndLegacyDocumentTests : FFormTestBase
{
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
                Call(list, "Header_OnColumnClickEvent", list, 1, new UBReportColumn { id = 20 });   // the 명칭 header
                found = list.Records.Cast<FormSearchSymptomReportItem>().Select(r => r.Symptom.symptom).ToArray();
                panel.Command(25, 0, dlg.PanelCursor);                    // 닫기
            });

            main.Command((int)FClient.ToolBar.symptom);

            string[] byName = { "가려움", "나른함", "다리저림" };
            Assert.That(found, Is.EqualTo(byName).Or.EqualTo(Enumerable.Reverse(byName).ToArray()));
        }
        finally
        {
            TestDatabase.Sql("DELETE FROM SYMPTOMCODE WHERE UCODE IN ('S91','S92','S93');");
        }
    }

    [Test]
    public void LegacyDocument_WithPostalNumberAndDiagnosisCode_KeepsNameAndDiagnosis()
    {
        string did = File.ReadAllText(Path.Combine(TestDatabase.RepoRoot, "stubs", "StandInServer", "FormLibrary", "diagnosis.ubdoc")).Replace("'", "''");
        TestDatabase.Sql(@"
DROP TABLE IF EXISTS JDSPOST;
CREATE TABLE JDSPOST (JDSID varchar(20), BRKDATE timestamp, CHARTNO1 varchar(20), PATIENT1 varchar(50), PATIENTPOSTNUM1 varchar(10),
  DIAG1 text, DIAGCODE1 varchar(10));
INSERT INTO JDSPOST VALUES ('5', '2018-06-01 09:00', '100', '홍길동', '03000', '요추 염좌', 'S33.5');
DELETE FROM TEMPLATE WHERE FILENAME = 'POST';
INSERT INTO TEMPLATE (NAME, FILENAME, DID) VALUES ('옛진단서2', 'POST', '" + did + "');");
        try
        {
            Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
            main.Command((int)FClient.ToolBar.patientHistory);
            UBControl patientHistory = Slider<UBControl>(main, "patientHistory");
            UBCtrlReport report = Field<UBCtrlReport>(patientHistory, "report");
            report.SelectedItem = report.Records.Cast<FormPatientHistoryReportItem>().Single(r => (r.Data as UBDocOldRecordData)?.tableName == "JDSPOST");
            patientHistory.Command(100, 1, Field<UBCursor>(main, "cursor"));   // 열기, as the double-click sends it

            Assert.That(FieldValue(main, 201001), Is.EqualTo("홍길동"));
            Assert.That(FieldValue(main, 402003), Is.EqualTo("요추 염좌"));
        }
        finally
        {
            TestDatabase.Sql("DROP TABLE IF EXISTS JDSPOST; DELETE FROM TEMPLATE WHERE FILENAME = 'POST';");
        }
    }
}
