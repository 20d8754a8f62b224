// The rules the commands rest on: token refresh and re-login, patient matching by chart, the
// chronic-disease test on DISO codes, claimable-code matching, and requests the agent refuses.
using System;
using System.Linq;
using System.Net.Sockets;
using NUnit.Framework;
using QuavaLia.Dao.Entity;
using QuavaLia.Service;
using static QuavaLia.Tests.Agent;

namespace QuavaLia.Tests
{
    [TestFixture]
    public class RuleTests
    {
        /// <summary>
        /// This returns the whole login reply as compact JSON, so tests can compare it exactly or
        /// search it for a status.
        /// </summary>
        static string Login(string userId) =>
            Ask(new { command = "RaldanorLoginUser", HospitalNo = Hospital, UserId = userId, NeedResponse = true }).ToString(Newtonsoft.Json.Formatting.None);

        /// <summary>
        /// Status, both tokens and the expiry check are joined with single spaces; in PostgreSQL ||
        /// with a NULL part makes the whole result NULL, so every part must be stored for a row to
        /// read back.
        /// </summary>
        static string Tokens(string userId) =>
            Scalar($"SELECT status || ' ' || access_token || ' ' || refresh_token || ' ' || (expire_at > LOCALTIMESTAMP) FROM raldanor_user WHERE ysr_user_id = '{userId}'");

        [Test]
        public void ExpiredToken_IsRefreshed()
        {
            Login("ysr01");
            // The first login makes sure tokens exist; backdating expire_at by a minute makes the
            // next login see an expired token.
            TestDatabase.Sql("UPDATE raldanor_user SET expire_at = LOCALTIMESTAMP - interval '1 minute' WHERE ysr_user_id = 'ysr01';");
            var old = Tokens("ysr01").Split(' ');
            // The log length taken now lets the test look only at what the next login writes.
            var logBefore = Log().Length;

            StringAssert.Contains("\"status\":200", Login("ysr01"));

            var now = Tokens("ysr01").Split(' ');
            Assert.That(now[0], Is.EqualTo("200"));
            // Both tokens must change and keep their at- and rt- prefixes, and the line below
            // requires the expiry to be in the future again.
            Assert.That(now[1], Is.Not.EqualTo(old[1]).And.StartsWith("at-"));
            Assert.That(now[2], Is.Not.EqualTo(old[2]).And.StartsWith("rt-"));
            Assert.That(now[3], Is.EqualTo("true"));
            var log = Log().Substring(logBefore);
            StringAssert.Contains("/ysarang/refresh-token", log);
            // Only the refresh endpoint may appear; a login call in this stretch of log would mean
            // the refresh was skipped.
            StringAssert.DoesNotContain("/ysarang/login", log);
        }

        [Test]
        public void RefusedRefresh_FallsBackToLogin()
        {
            Login("ysr01");
            // Besides expiring the token, the refresh token is replaced with one the refresh is
            // expected to reject.
            TestDatabase.Sql("UPDATE raldanor_user SET expire_at = LOCALTIMESTAMP - interval '1 minute', refresh_token = 'rt-unknown' WHERE ysr_user_id = 'ysr01';");
            var logBefore = Log().Length;

            StringAssert.Contains("\"status\":200", Login("ysr01"));

            var now = Tokens("ysr01").Split(' ');
            Assert.That(now[0], Is.EqualTo("200"));
            // The stored refresh token must be a new rt- value, not the rejected one.
            Assert.That(now[2], Is.Not.EqualTo("rt-unknown").And.StartsWith("rt-"));
            var log = Log().Substring(logBefore);
            StringAssert.Contains("RaldanorUser refresh token failed.", log);
            // The log must show the refresh failure followed by a call to the login endpoint.
            StringAssert.Contains("/ysarang/login", log);
        }

        [Test]
        public void InactiveAccount_GetsItsStatusAndNoToken()
        {
            // An inactive account still gets result true; the refusal is carried by status 7003
            // and its message.
            Assert.That(Login("ysr02"), Is.EqualTo("{\"result\":true,\"errorMessage\":null,\"status\":7003,\"statusMessage\":\"비활성화 계정\"}"));
            // Three spaces: status 7003, two empty tokens and false for the expiry check; a NULL
            // token would turn the whole string NULL, so the tokens must be stored as empty
            // strings.
            Assert.That(Tokens("ysr02"), Is.EqualTo("7003   false"));
            // An account left without a token reads as not logged in.
            Assert.That(Send(new { command = "RaldanorGetUser", HospitalNo = Hospital, UserId = "ysr02" }), Is.EqualTo("{\"result\":true,\"errorMessage\":null,\"isLoggedIn\":false}"));
        }

        [Test]
        public void PatientGoneFromThePlatform_IsUnlinkedFromItsChart()
        {
            // QC007 is linked to patient id 999999, which the test expects the platform not to
            // hold.
            TestDatabase.Sql("DELETE FROM raldanor_patient WHERE chart_no = 'QC007'; INSERT INTO raldanor_patient (chart_no, hospital_id, patient_id, service_type) VALUES ('QC007','H0001','999999',0);");
            var reply = Ask(new { command = "RaldanorGetPatientState", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC007", BaseDate = Day(Today) });
            Assert.That((bool)reply["isRegistered"], Is.False);
            // Asking for the state both answers not registered and removes the stale link row.
            Assert.That(Scalar("SELECT count(*) FROM raldanor_patient WHERE chart_no = 'QC007'"), Is.EqualTo("0"));
        }

        [Test]
        public void VisitWithoutChronicDisease_IsNotApplicable()
        {
            // The test expects QC003's visit to carry no chronic-disease code, so result stays
            // true while raldanorApplicable is false.
            var reply = Ask(new { command = "RaldanorGetPatientState", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC003", BaseDate = Day(Today) });
            Assert.That((bool)reply["result"], Is.True);
            Assert.That((bool)reply["raldanorApplicable"], Is.False);
        }

        /// <summary>
        /// I150, E119 and I10 count as chronic, while I140, E090 and K297 do not, so the rule
        /// cannot be a test on the first letter alone.
        /// </summary>
        [TestCase("I150", true)]
        [TestCase("E119", true)]
        [TestCase("I10", true)]
        [TestCase("I140", false)]
        [TestCase("E090", false)]
        [TestCase("K297", false)]
        public void ChronicDiseaseCodes(string code, bool chronic)
        {
            // Each list puts J00 at ONo 0 and the case's code at ONo 1; the false cases show J00
            // alone never makes the list chronic.
            var list = new[] { new Diso { ONo = 0, SCode = "J00" }, new Diso { ONo = 1, SCode = code } };
            Assert.That(new DisoService().RaldanorChronicDiseaseExists(list), Is.EqualTo(chronic));
        }

        [Test]
        public void ClaimableCodes_MatchByPrefixAndTakeEarlierVisitsOnly()
        {
            // QC006 is registered first to get the platform patient whose orders are checked
            // below.
            var patientId = (string)Ask(new { command = "RaldanorRegisterPatient", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC006" })["patientId"];
            var reply = Ask(new
            {
                command = "RaldanorGetClaimableCgCode", HospitalNo = Hospital, UserId = "ysr01", ChartNo = "QC006", BaseDate = Day(Today),
                CurrentMedicalRecords = new[] { new { VisitDate = Day(Today), VisitNo = 9009, Treatments = new[] { new { InsuranceCode = "AA25400" } } } }
            });
            // Today's AA25400 matches AA254; visit 9009 is in the request, so its AH510 is not read
            // again; visit 9002 twenty days ago adds its AA254, which leaves nothing claimable today.
            var orders = PlatformPatient(patientId)["orders"].Select(o => (string)o["code"] + "@" + (string)o["orderDate"]).OrderBy(x => x);
            // Orders are compared sorted as code@date strings: AA254 twenty days back and AA254
            // today, both sent as AA254 although the request carried AA25400.
            Assert.That(orders, Is.EqualTo(new[] { "AA254@" + Today.AddDays(-20).ToString("yyyyMMdd"), "AA254@" + Today.ToString("yyyyMMdd") }.OrderBy(x => x)));
            Assert.That(reply.ToString(Newtonsoft.Json.Formatting.None), Is.EqualTo("{\"items\":[],\"errorMessage\":null,\"result\":true}"));
        }

        [Test]
        public void HospitalNotOnThePlatform_CannotLogIn()
        {
            // Hospital 11100099 is added to HOSINFO only, so it exists locally but, as the test
            // expects, not on the platform.
            TestDatabase.Sql("DELETE FROM HOSINFO WHERE YOYANGNUM = '11100099'; INSERT INTO HOSINFO (YOYANGNUM, HNAME) VALUES ('11100099','미가입의원');");
            var reply = Ask(new { command = "RaldanorLoginUser", HospitalNo = "11100099", UserId = "ysr01", NeedResponse = true });
            Assert.That((bool)reply["result"], Is.False);
            Assert.That((string)reply["errorMessage"], Is.EqualTo("닥터바이스 요양기관정보를 확인할 수 없습니다."));
            // The failed login must leave no raldanor_hospital row behind for this hospital.
            Assert.That(Scalar("SELECT count(*) FROM raldanor_hospital WHERE hospital_no = '11100099'"), Is.EqualTo("0"));
        }

        /// <summary>
        /// The cases are a lab send for chart QC404, an unknown command, a request with no command,
        /// and text that is not JSON.
        /// </summary>
        [TestCase("{\"command\":\"RaldanorSendLaboratoryTestResult\",\"HospitalNo\":\"11100011\",\"UserId\":\"ysr01\",\"ChartNo\":\"QC404\"}")]
        [TestCase("{\"command\":\"NoSuchCommand\"}")]
        [TestCase("{\"HospitalNo\":\"11100011\"}")]
        [TestCase("not json")]
        public void BadRequests_AreClosedWithoutReply(string request)
        {
            // The test connects directly instead of through Send so it sees the raw socket, at the
            // address the start log reports.
            using (var client = new TcpClient("127.0.0.1", 60000))
            {
                var bytes = System.Text.Encoding.UTF8.GetBytes(request);
                client.GetStream().Write(bytes, 0, bytes.Length);
                // ReceiveTimeout limits the wait to 10000 ms, so a server that neither replies nor
                // closes makes Read throw instead of hanging.
                client.ReceiveTimeout = 10000;
                // Read returning 0 means the server closed the connection without sending a byte;
                // any reply would give a positive count.
                Assert.That(client.GetStream().Read(new byte[16], 0, 16), Is.EqualTo(0));
            }
        }
    }
}
