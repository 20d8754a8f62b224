// Commands on plain clinic input that the agent must take as it comes: a lab result whose first
// field is blank, and a patient with no mobile number.
using System;
using System.Linq;
using NUnit.Framework;
using static QuavaLia.Tests.Agent;

namespace QuavaLia.Tests
{
    [TestFixture]
    public class PlainInputTests
    {
        /// <summary>QC001's visit <paramref name="wno"/> today with one lab order (D3061) whose SRES1 is blank and MRES holds the value.</summary>
        static void LabVisit(int wno)
        {
            // Table names take the current year as a suffix, so the rows land in the tables of the
            // year the test runs.
            var y = Today.Year;
            // The four inserts make one visit: the header, a single D3061 order, its result row
            // with SRES1 a single space and the value in MRES, and a SUTAKCODEO row.
            TestDatabase.Sql($@"
INSERT INTO JSO{y} (WNO, CNO, JSDATE) VALUES ({wno},'QC001','{Day(Today)}');
INSERT INTO TRO{y} (WNO, ONO, CGCODE, KNAME, ITEM, BCG, TRDOSE, TRDAY, ONETWO) VALUES ({wno},1,'D3061','당화혈색소','04',1,1,1,1);
INSERT INTO TRETCO{y} (WNO, ONO, CGCODE, SRES1, MRES) VALUES ({wno},1,'D3061',' ','6.5');
INSERT INTO SUTAKCODEO{y} VALUES ({wno},1,0,0,0);");
        }

        static void DropVisit(int wno)
        {
            var y = Today.Year;
            // This deletes by WNO from the same four tables, so each finally removes exactly what
            // LabVisit added.
            TestDatabase.Sql($"DELETE FROM JSO{y} WHERE WNO = {wno}; DELETE FROM TRO{y} WHERE WNO = {wno}; DELETE FROM TRETCO{y} WHERE WNO = {wno}; DELETE FROM SUTAKCODEO{y} WHERE WNO = {wno};");
        }

        /// <summary>
        /// This reads the newest clinical test entry and returns the value of the item with this
        /// code, or null when no such item exists.
        /// </summary>
        static string LabValue(string patientId) =>
            (string)PlatformPatient(patientId)["clinicalTests"].Last()["items"].FirstOrDefault(i => (string)i["code"] == "a43e830")?["value"];

        [Test]
        public void OpenPatientPage_SendsTheLabResultOfTheSecondFieldWhenTheFirstIsBlank()
        {
            var patientId = LinkedPatientId("QC001");
            var before = PlatformPatient(patientId)["clinicalTests"].Count();
            // The lab order sits on visit 9051 while the command names visit 9001; the test still
            // expects 9051's value among the results sent.
            LabVisit(9051);
            try
            {
                Send(new { command = "RaldanorOpenPatientPage", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC001", VisitDate = Day(Today), VisitNo = 9001, ServiceType = 0 });
                // The upload after OpenPatientPage runs in the background, so the test waits for a
                // new entry before reading it.
                Eventually(() => PlatformPatient(patientId)["clinicalTests"].Count() > before);
                // 6.5 is the MRES value, so the blank SRES1 must have been passed over.
                Assert.That(LabValue(patientId), Is.EqualTo("6.5"));
            }
            finally { DropVisit(9051); }
        }

        [Test]
        public void SendLaboratoryTestResult_SendsTheSecondFieldWhenTheFirstIsBlank()
        {
            var patientId = LinkedPatientId("QC001");
            // Visit 9052 keeps these rows apart from the other test's 9051.
            LabVisit(9052);
            try
            {
                Send(new { command = "RaldanorSendLaboratoryTestResult", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC001", BaseDate = Day(Today) });
                Assert.That(LabValue(patientId), Is.EqualTo("6.5"));
            }
            finally { DropVisit(9052); }
        }

        [Test]
        public void CheckPatientVerification_PatientWithoutMobileIsNotVerified()
        {
            // QC010 is rebuilt with an empty TEL and a NULL TEL2, so the clinic record holds no
            // mobile.
            TestDatabase.Sql("DELETE FROM PATIENT WHERE CNO = 'QC010'; DELETE FROM PATIENT1 WHERE CNO = 'QC010';"
                + "INSERT INTO PATIENT (CNO, PATIENT, GENDER, BIRTHDAY, PREGI, TEL) VALUES ('QC010','한모바','F','1980-08-08','8008082234567','');"
                + "INSERT INTO PATIENT1 (CNO, TEL2) VALUES ('QC010', NULL);");
            // A mobile is given in the save request, yet the check below must still fail, so the
            // request's mobile does not count for the chart.
            Send(new { command = "RaldanorSavePatientVerification", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC010", Name = "한모바", Gender = "F", BirthDay = "1980-08-08", Mobile = "010-8080-8080", MobileServiceProvider = "KT", Foreigner = 0, Provider = 1 });
            var reply = Ask(new { command = "RaldanorCheckPatientVerification", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC010" });
            // The tuple comparison checks both flags at once: the call succeeds but the
            // verification is not valid.
            Assert.That(((bool)reply["result"], (bool)reply["isValid"]), Is.EqualTo((true, false)));
        }
    }
}
