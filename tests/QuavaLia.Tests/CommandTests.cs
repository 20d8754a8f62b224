// One test per job of the agent, each through the TCP server the agent's start brought up.
using System;
using System.Linq;
using NUnit.Framework;
using static QuavaLia.Tests.Agent;

namespace QuavaLia.Tests
{
    [TestFixture]
    public class CommandTests
    {
        /// <summary>The one line a stand-in program recorded since <paramref name="before"/> lines.</summary>
        static string NewLine(string program, int before)
        {
            // The count is read twice: the condition only checks that the program's recorded lines
            // grew past before, and the next line then takes whatever follows those first before
            // entries.
            Eventually(() => Recorded(program).Count > before);
            // Single throws when more than one line was added after before, so a command that
            // launches the same program twice fails here rather than picking one; with before = 3
            // and four recorded lines it returns the fourth.
            return Recorded(program).Skip(before).Single();
        }

        [Test]
        public void Start_LogsSettingsAndRegistersTheValidChronicCarePatients()
        {
            // The start-up checks search the log text as a whole, so they prove each setting line
            // appears somewhere but not in what order.
            var log = Log();
            StringAssert.Contains("ServerType : Develop", log);
            StringAssert.Contains("Clinic Api Url : http://127.0.0.1:18020", log);
            StringAssert.Contains("Admin Url : https://dev-web-clinic-admin.service.example/main", log);
            // The address in this start line is the one the raw-socket test in RuleTests connects
            // to.
            StringAssert.Contains("서버시작, 127.0.0.1:60000", log);

            // QC001 is registered as HIRA, QC009 (same name and RRN) is linked to the same patient;
            // the excluded QC004 and the expired QC005 are not.
            var patientId = LinkedPatientId("QC001");
            // Scalar hands back the query result as text, so service_type and counts are compared
            // with strings; this test pairs service_type "0" in the database with type HIRA on the
            // platform record below.
            Assert.That(Scalar("SELECT service_type FROM raldanor_patient WHERE chart_no = 'QC001'"), Is.EqualTo("0"));
            // Equal ids are what show QC009 was linked to QC001's existing platform patient
            // instead of being registered as a new one.
            Assert.That(LinkedPatientId("QC009"), Is.EqualTo(patientId));
            // A count of "0" over both charts means neither got a raldanor_patient row at start.
            Assert.That(Scalar("SELECT count(*) FROM raldanor_patient WHERE chart_no IN ('QC004','QC005')"), Is.EqualTo("0"));
            // The platform record is read by key; the expected mobile and rrn are digits only,
            // with no separators.
            var patient = PlatformPatient(patientId);
            Assert.That((string)patient["type"], Is.EqualTo("HIRA"));
            Assert.That((string)patient["name"], Is.EqualTo("홍길동"));
            Assert.That((string)patient["mobile"], Is.EqualTo("01012345678"));
            Assert.That((string)patient["rrn"], Is.EqualTo("6005011234567"));
        }

        [Test]
        public void CheckDatabase_AnswersTrue()
        {
            // Send returns the raw reply text, so this compares the exact serialization, key order
            // and missing spaces included.
            Assert.That(Send(new { command = "CheckDatabase" }), Is.EqualTo("{\"result\":true}"));
        }

        [Test]
        public void LoginUser_CreatesTheAccountRowAndLogsIn()
        {
            // Ask, unlike Send, returns the reply parsed into a JSON object so single fields can
            // be read and cast.
            var reply = Ask(new { command = "RaldanorLoginUser", HospitalNo = Hospital, UserId = "ysr05", NeedResponse = true });
            Assert.That((bool)reply["result"], Is.True);
            Assert.That((int)reply["status"], Is.EqualTo(200));
            Assert.That((string)reply["statusMessage"], Is.EqualTo("로그인 성공"));
            // One query joins three checks: the stored status, whether access_token starts with
            // at-, and whether expire_at is still in the future; PostgreSQL turns booleans into
            // true or false as text, so success reads "200 true true".
            Assert.That(Scalar("SELECT status || ' ' || (access_token LIKE 'at-%') || ' ' || (expire_at > LOCALTIMESTAMP) FROM raldanor_user WHERE ysr_user_id = 'ysr05'"), Is.EqualTo("200 true true"));
        }

        [Test]
        public void GetPatientState_ChronicVisitTodayAndRegistered()
        {
            var reply = Ask(new { command = "RaldanorGetPatientState", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC001", BaseDate = Day(Today) });
            // The whole reply is compared as compact JSON, so an added field or a change of key
            // order fails; registeredServices must hold HIRA, the type the start test expects for
            // QC001.
            Assert.That(reply.ToString(Newtonsoft.Json.Formatting.None), Is.EqualTo("{\"result\":true,\"raldanorApplicable\":true,\"isRegistered\":true,\"registeredServices\":[\"HIRA\"]}"));
        }

        [Test]
        public void OpenPatientPage_OpensTheDashboardAndRecordsTheVisit()
        {
            // Counting Browser lines before the command lets NewLine pick out only the line this
            // command adds, whatever earlier tests recorded.
            var before = Recorded("Browser").Count;
            // The command must answer with empty text; the visit row and the lab upload are
            // checked afterwards with Eventually.
            Assert.That(Send(new { command = "RaldanorOpenPatientPage", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC001", VisitDate = Day(Today), VisitNo = 9001, ServiceType = 0 }), Is.Empty);
            var patientId = LinkedPatientId("QC001");
            var line = NewLine("Browser", before);
            // Recorded lines are quoted, so the prefix starts with a double quote; at=at- requires
            // an access token from the login in the address.
            StringAssert.StartsWith("\"https://dev-web-clinic.service.example/dashboard?status=200&at=at-", line);
            // The address must end with the platform patient id linked to QC001, then the closing
            // quote.
            StringAssert.EndsWith("&patientId=" + patientId + "\"", line);
            // In the background: the visit row, and the lab results of 18 months sent.
            Eventually(() => Scalar("SELECT count(*) FROM raldanor_visit WHERE chart_no = 'QC001' AND visit_no = 9001") == "1");
            // Both waits go through Eventually because this work runs in the background after the
            // reply.
            Eventually(() => PlatformPatient(patientId)["clinicalTests"].Any());
            // Last takes the newest clinical test entry; SupersetOf lets it hold more items than
            // the four values checked.
            var items = PlatformPatient(patientId)["clinicalTests"].Last()["items"];
            Assert.That(items.Select(i => (string)i["value"]), Is.SupersetOf(new[] { "130", "170", "70", "85" }));
        }

        [Test]
        public void OpenClaimViewerPage_OpensTheSetClaimViewerAddress()
        {
            var before = Recorded("Browser").Count;
            // The reply is not checked; only the address recorded for Browser is.
            Send(new { command = "RaldanorOpenClaimViewerPage", HospitalNo = Hospital, UserId = "ysr01" });
            StringAssert.StartsWith("\"http://127.0.0.1:18023/claim-viewer?at=at-", NewLine("Browser", before));
        }

        [Test]
        public void GetClaimableCgCode_AnswersTheCareCodeOrderedToday()
        {
            // The visit's treatments travel in the request itself: visit 9001 today with one
            // insurance code, AA254.
            var reply = Ask(new
            {
                command = "RaldanorGetClaimableCgCode", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC001", BaseDate = Day(Today),
                CurrentMedicalRecords = new[] { new { VisitDate = Day(Today), VisitNo = 9001, Treatments = new[] { new { InsuranceCode = "AA254" } } } }
            });
            // The exact JSON lists AA254 once with its Korean name, then errorMessage null and
            // result true after items.
            Assert.That(reply.ToString(Newtonsoft.Json.Formatting.None), Is.EqualTo("{\"items\":[{\"cgCode\":\"AA254\",\"nameKor\":\"만성질환 관리료\"}],\"errorMessage\":null,\"result\":true}"));
        }

        [Test]
        public void IsRegistered_AnswersFromTheAdminApi()
        {
            // The test's own hospital must read as registered and 99999999 as not, both answered
            // by the same command.
            Assert.That((bool)Ask(new { command = "RaldanorIsRegistered", HospitalNo = Hospital })["isRegistered"], Is.True);
            Assert.That((bool)Ask(new { command = "RaldanorIsRegistered", HospitalNo = "99999999" })["isRegistered"], Is.False);
        }

        [Test]
        public void TelnoNix_StartsYsrChromeOnTheSignUpPage()
        {
            // The before count works as in the page tests, here for the lines recorded under
            // YSRChrome.
            var before = Recorded("YSRChrome").Count;
            Send(new { command = "TelnoNix", HospitalNo = Hospital, UserId = "ysr01" });
            var line = NewLine("YSRChrome", before);
            // The YSRChrome line is a list of quoted arguments, the first "2" and the second the
            // sign-up address, whose query is checked piece by piece rather than as a whole.
            StringAssert.StartsWith("\"2\" \"https://dev-web-clinic-admin-signup.service.example?postNo=06000&", line);
            StringAssert.Contains("&emr=elsatec&", line);
            StringAssert.Contains("&ykihoNo=" + Hospital + "&", line);
            // The query must end with loginId and a percent-encoded userName, and two more quoted
            // arguments must follow the address.
            StringAssert.EndsWith("&loginId=ysr01&userName=%ea%b9%80%ec%9d%98%ec%82%ac\" \"닥터바이스 회원가입\" \"Raldanor\"", line);
        }

        [Test]
        public void OpenAdminPage_OpensTheAdminPage()
        {
            var before = Recorded("Browser").Count;
            Send(new { command = "RaldanorOpenAdminPage", HospitalNo = Hospital, UserId = "ysr01" });
            StringAssert.StartsWith("\"https://dev-web-clinic-admin.service.example/main?status=200&at=at-", NewLine("Browser", before));
        }

        [Test]
        public void SaveAndCheckPatientVerification()
        {
            // Empty text means success; the saved row is then read straight from
            // patient_verification.
            Assert.That(Send(new { command = "RaldanorSavePatientVerification", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC002", Name = "이영희", Gender = "F", BirthDay = "1970-03-03", Mobile = "010-2222-3333", MobileServiceProvider = "SKT", Foreigner = 0, Provider = 1 }), Is.Empty);
            // registration_no is not a request field; the expected value's first six digits,
            // 700303, repeat the birthday 1970-03-03.
            Assert.That(Scalar("SELECT name || ' ' || birthday || ' ' || registration_no FROM patient_verification WHERE chart_no = 'QC002'"), Is.EqualTo("이영희 1970-03-03 7003032234567"));

            var reply = Ask(new { command = "RaldanorCheckPatientVerification", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC002" });
            // Both flags are joined in one assertion, so a failure does not say which of the two
            // was false.
            Assert.That((bool)reply["result"] && (bool)reply["isValid"], Is.True);
        }

        [Test]
        public void ChangeVisitStatusToCompletion_SendsDiseasesAndDrugs()
        {
            var patientId = LinkedPatientId("QC001");
            // The 9001 visit row is rewritten first so the completion command finds exactly one
            // row with today's date and QC001's linked patient, whatever other tests left.
            TestDatabase.Sql($"DELETE FROM raldanor_visit WHERE visit_no = 9001; INSERT INTO raldanor_visit (chart_no, patient_id, visit_date, visit_no, service_type) VALUES ('QC001','{patientId}','{Day(Today)}',9001,0);");
            Send(new { command = "RaldanorChangeVisitStatusToCompletion", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC001", VisitDate = Day(Today), VisitNo = 9001 });
            // The wait ends once any medicalInformation entry has visitNo 9001; the next line
            // takes the last such entry, since there may be more than one.
            Eventually(() => PlatformPatient(patientId)["medicalInformation"].Any(m => (int)m["visitNo"] == 9001));
            var record = PlatformPatient(patientId)["medicalInformation"].Last(m => (int)m["visitNo"] == 9001);
            // Diseases are compared as exact compact JSON: I109 marked main, then K297 not main,
            // in that order.
            Assert.That(record["diseases"].ToString(Newtonsoft.Json.Formatting.None), Is.EqualTo("[{\"code\":\"I109\",\"isMain\":true},{\"code\":\"K297\",\"isMain\":false}]"));
            // Exactly one drug code may be sent, and the line below requires 30 days for it.
            Assert.That(record["drugs"].Select(d => (string)d["code"]), Is.EqualTo(new[] { "642102570" }));
            Assert.That((int)record["drugs"][0]["numberOfDays"], Is.EqualTo(30));
        }

        [Test]
        public void ExecutePatientVerification_StartsTheVerificationProgram()
        {
            var before = Recorded("TPatientVerification").Count;
            Send(new { command = "RaldanorExecutePatientVerification", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC001", NextProcess = "RaldanorOpenPatientPage", VisitDate = Day(Today), VisitNo = 9001 });
            // The expected line is seven quoted arguments: hospital, user, chart, the value 1, the
            // NextProcess command name, the visit date and the visit number; the 1 is not among
            // the request's fields.
            Assert.That(NewLine("TPatientVerification", before), Is.EqualTo($"\"{Hospital}\" \"ysr01\" \"QC001\" \"1\" \"RaldanorOpenPatientPage\" \"{Day(Today)}\" \"9001\""));
        }

        [Test]
        public void GetUser_AnswersLoggedIn()
        {
            // The answer must match exactly; RuleTests expects the opposite isLoggedIn for ysr02
            // after its inactive login.
            Assert.That(Send(new { command = "RaldanorGetUser", HospitalNo = Hospital, UserId = "ysr01" }), Is.EqualTo("{\"result\":true,\"errorMessage\":null,\"isLoggedIn\":true}"));
        }

        [Test]
        public void OpenWholePatientPage_OpensTheGeneralPatientsList()
        {
            var before = Recorded("Browser").Count;
            // ServiceType is 1 here, not the 0 sent for QC001 elsewhere, and the expected address
            // is the whole-patients list.
            Send(new { command = "RaldanorOpenWholePatientPage", HospitalNo = Hospital, UserId = "ysr01", ServiceType = 1 });
            StringAssert.StartsWith("\"https://dev-web-clinic.service.example/general-patients/whole-patients?status=200&at=at-", NewLine("Browser", before));
        }

        [Test]
        public void OpenPatientManagementPage_OpensTheManagementPage()
        {
            var before = Recorded("Browser").Count;
            Send(new { command = "RaldanorOpenPatientManagementPage", HospitalNo = Hospital, UserId = "ysr01" });
            StringAssert.StartsWith("\"https://dev-web-clinic.service.example/patient/manage-patients?status=200&at=at-", NewLine("Browser", before));
        }

        [Test]
        public void CheckHospitalStatus_AnswersTheApproval()
        {
            // errorMessage must be an empty string here, not null as in other replies, and the
            // exact comparison holds that difference.
            Assert.That(Send(new { command = "RaldanorCheckHospitalStatus", HospitalNo = Hospital }), Is.EqualTo("{\"result\":true,\"errorMessage\":\"\",\"hospitalStatus\":\"APPROVAL\",\"hospitalStatusMessage\":\"\"}"));
        }

        [Test]
        public void RegisterPatient_RegistersAndLinksTheChart()
        {
            // QC002 is registered on request; the patient id from the reply must equal the one now
            // linked to the chart.
            var reply = Ask(new { command = "RaldanorRegisterPatient", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC002" });
            Assert.That((bool)reply["result"], Is.True);
            Assert.That(LinkedPatientId("QC002"), Is.EqualTo((string)reply["patientId"]));
            // The expected name is the one SaveAndCheckPatientVerification sends for QC002.
            Assert.That((string)PlatformPatient((string)reply["patientId"])["name"], Is.EqualTo("이영희"));
        }

        [Test]
        public void UpdatePatient_SendsTheChangedMobile()
        {
            // TEL2 is changed in the clinic table before the update, and the finally block
            // restores 010-1234-5678 so later tests see the original mobile.
            TestDatabase.Sql("UPDATE PATIENT1 SET TEL2 = '010-1234-9999' WHERE CNO = 'QC001';");
            try
            {
                var reply = Ask(new { command = "RaldanorUpdatePatient", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC001", NeedResponse = true });
                Assert.That((bool)reply["result"], Is.True);
                // Only digits reach the platform: 010-1234-9999 becomes 01012349999.
                Assert.That((string)PlatformPatient(LinkedPatientId("QC001"))["mobile"], Is.EqualTo("01012349999"));
            }
            finally
            {
                TestDatabase.Sql("UPDATE PATIENT1 SET TEL2 = '010-1234-5678' WHERE CNO = 'QC001';");
            }
        }

        [Test]
        public void RegisterVisitInformation_WritesTheVisitRow()
        {
            Send(new { command = "RaldanorRegisterVisitInformation", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC001", VisitDate = Day(Today), VisitNo = 9101 });
            // The visit 9101 row must hold QC001's linked patient id, today's date and
            // service_type 0, joined by spaces into one scalar.
            Assert.That(Scalar("SELECT patient_id || ' ' || visit_date || ' ' || service_type FROM raldanor_visit WHERE visit_no = 9101"), Is.EqualTo($"{LinkedPatientId("QC001")} {Day(Today)} 0"));
        }

        [Test]
        public void SendLaboratoryTestResult_SendsBloodSugarAndVitals()
        {
            var patientId = LinkedPatientId("QC001");
            // The count before lets the test require exactly one new entry from this command.
            var before = PlatformPatient(patientId)["clinicalTests"].Count();
            // Unlike OpenPatientPage, this is checked right after Send with no Eventually, so the
            // upload must be finished before the reply.
            Assert.That(Send(new { command = "RaldanorSendLaboratoryTestResult", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC001", BaseDate = Day(Today) }), Is.Empty);
            var tests = PlatformPatient(patientId)["clinicalTests"];
            Assert.That(tests.Count(), Is.EqualTo(before + 1));
            Assert.That((string)tests.Last()["hospitalId"], Is.EqualTo("H0001"));
            // The newest entry must hold an item with this code, value 130 and a date ten days
            // back written as yyyyMMdd.
            Assert.That(tests.Last()["items"].Any(i => (string)i["code"] == "2f550d98" && (string)i["value"] == "130" && (string)i["date"] == Today.AddDays(-10).ToString("yyyyMMdd")), Is.True);
        }
    }
}
