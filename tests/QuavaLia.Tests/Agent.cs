// Brings up what the agent works with and starts it as the start command does: the platform
// stand-ins (in this process unless the stand-in server already serves them), the test data, then
// the agent (mono QuavaLia.exe from the YSR2000 folder), whose start runs the chronic-care batch
// and the TCP server on 127.0.0.1:60000.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace QuavaLia.Tests
{
    /// <summary>
    /// NUnit runs Start once before any fixture in the QuavaLia.Tests namespace and Stop once after
    /// all of them.
    /// </summary>
    [SetUpFixture]
    public class Agent
    {
        /// <summary>
        /// Captured once, so the seeded dates and the tests' expected dates share one day even if
        /// the run passes midnight.
        /// </summary>
        public static readonly DateTime Today = DateTime.Today;
        /// <summary>The try's clinic, whose users and patients LoadTestData writes.</summary>
        public const string Hospital = "11100011";
        /// <summary>
        /// ISO day format used for every date literal in the seeded SQL.
        /// </summary>
        public static string Day(DateTime d) => d.ToString("yyyy-MM-dd");

        [OneTimeSetUp]
        public void Start()
        {
            // The order matters: services first, then data, then the log offset, then the agent.
            // The agent starts last so it finds its services and data already in place.
            HostStandIns();
            LoadTestData();
            // logStart is still 0 here, so Log() returns the whole file and its length becomes the
            // offset. Later calls see only what the agent writes from now on.
            logStart = Log().Length;
            // The exe path is quoted so a repository root containing spaces still reaches mono as
            // one argument. The working directory is the test's own, which is where Log() and
            // Recorded() look for the Log folder.
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(TestDatabase.RepoRoot, "QuavaLia", "bin", "Debug", "net48", "QuavaLia.exe") + "\"")
            {
                UseShellExecute = false,
                WorkingDirectory = Environment.CurrentDirectory
            };
            // Lets Mono resolve file paths regardless of case and slash direction.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            agent = Process.Start(psi);
            // Tests begin only after the agent has logged the end of its patient-mapping batch, or
            // the setup fails after 30 seconds.
            Eventually(() => Log().Contains("Mapping Hira Patient in Batches End"), 30);
        }

        static Process agent;

        [OneTimeTearDown]
        public void Stop()
        {
            // agent stays null if setup failed before Process.Start, and an agent that already
            // exited is left alone.
            if (agent != null && !agent.HasExited) agent.Kill();
        }

        static void HostStandIns()
        {
            // each one unless the stand-in server already runs it
            foreach (var service in new StandInServer.IStandIn[] { new StandInServer.QuavaLiaApi(), new StandInServer.QuavaLiaAdminApi(), new StandInServer.QuavaLiaKms() })
                StandInServer.Program.Host(service);
        }

        static void LoadTestData()
        {
            // Visit 9002 is dated 20 days back, so in early January it lands in last year's
            // tables. Tables for both years are therefore created and cleaned; when the years
            // match, the same statements simply run twice.
            var y = Today.Year;
            // Clears the platform-link tables and every QC row and WNO 9001–9099 before inserting.
            // The data covers QC001 and QC009 with one identical resident number, QC004 marked
            // EXCLD, QC005 whose period ended yesterday, ysr03 with ACCESSDENY set, and ysr02 as a
            // non-doctor.
            TestDatabase.Sql($@"
SELECT quavalia_year_tables({y}); SELECT quavalia_year_tables({Today.AddDays(-20).Year});
TRUNCATE raldanor_hospital, raldanor_user, raldanor_patient, raldanor_visit, patient_verification, CHRONICCNTRLMNGTHIST;
DELETE FROM BST WHERE CNO LIKE 'QC%';
DELETE FROM HOSINFO WHERE YOYANGNUM = '11100011';
DELETE FROM USERINFO WHERE USERID IN ('ysr01','ysr02','ysr03','ysr05');
DELETE FROM PATIENT WHERE CNO LIKE 'QC%'; DELETE FROM PATIENT1 WHERE CNO LIKE 'QC%'; DELETE FROM VITAL WHERE CNO LIKE 'QC%';
DELETE FROM JSO{y} WHERE CNO LIKE 'QC%'; DELETE FROM JSO{Today.AddDays(-20).Year} WHERE CNO LIKE 'QC%';
DELETE FROM TRO{y} WHERE WNO BETWEEN 9001 AND 9099; DELETE FROM TRETCO{y} WHERE WNO BETWEEN 9001 AND 9099;
DELETE FROM SUTAKCODEO{y} WHERE WNO BETWEEN 9001 AND 9099; DELETE FROM DISO{y} WHERE WNO BETWEEN 9001 AND 9099;
INSERT INTO HOSINFO (YOYANGNUM, HNAME, POSTNUM, ADDRESS, TELNO) VALUES ('11100011','튼튼내과의원','06000','서울 강남구 테헤란로 1','02-555-0000');
INSERT INTO USERINFO (USERID, UNAME, YOYANGNUM, DOCTOR, ACCESSDENY) VALUES
 ('ysr01','김의사','11100011',1,0), ('ysr02','이휴면','11100011',0,0), ('ysr05','박간호','11100011',0,0), ('ysr03','최차단','11100011',0,1);
INSERT INTO PATIENT (CNO, PATIENT, GENDER, BIRTHDAY, PREGI, TEL) VALUES
 ('QC001','홍길동','M','1960-05-01','6005011234567','02-111-2222'), ('QC009','홍길동','M','1960-05-01','6005011234567',''),
 ('QC002','이영희','F','1970-03-03','7003032234567',''), ('QC003','박철수','M','1955-01-01','5501011234567',''),
 ('QC004','제외됨','M','1950-01-01','5001011234567',''), ('QC005','만료됨','F','1951-01-01','5101012234567',''),
 ('QC006','정수진','F','1965-06-06','6506062234567',''), ('QC007','삭제됨','M','1966-06-06','6606061234567','');
INSERT INTO PATIENT1 (CNO, TEL2) VALUES ('QC001','010-1234-5678'), ('QC002','010-2222-3333'), ('QC006','010-6666-7777');
INSERT INTO CHRONICCNTRLMNGTHIST (CNO, PARTICIPDATE, PLANDATE, REDSTARTDATE, REDENDDATE, EXCLD) VALUES
 ('QC001','{Day(Today.AddDays(-30))}','{Day(Today.AddDays(-30))}','{Day(Today.AddDays(-30))}','{Day(Today.AddDays(300))}',0),
 ('QC004','{Day(Today.AddDays(-30))}','{Day(Today.AddDays(-30))}','{Day(Today.AddDays(-30))}','{Day(Today.AddDays(300))}',1),
 ('QC005','{Day(Today.AddDays(-400))}','{Day(Today.AddDays(-400))}','{Day(Today.AddDays(-400))}','{Day(Today.AddDays(-1))}',0);
INSERT INTO raldanor_hospital (hospital_no, hospital_id) VALUES ('11100011','H0001');
INSERT INTO raldanor_user (ysr_user_id, hospital_id, user_id, status) VALUES ('ysr01','H0001','ysr01',0);
-- Visit 9001 of QC001 today: hypertension (main) and gastritis, the care fee and a drug.
INSERT INTO JSO{y} (WNO, CNO, JSDATE) VALUES (9001,'QC001','{Day(Today)}'), (9003,'QC003','{Day(Today)}'), (9009,'QC006','{Day(Today)}');
INSERT INTO DISO{y} VALUES (9001,0,'I109'), (9001,1,'K297'), (9003,0,'K297');
INSERT INTO TRO{y} (WNO, ONO, CGCODE, KNAME, ITEM, BCG, TRDOSE, TRDAY, ONETWO) VALUES
 (9001,1,'AA254','만성질환관리료','01',1,1,1,1), (9001,2,'642102570','아모디핀정','03',1,1,30,1), (9009,1,'AH510','교육상담료','01',1,1,1,1);
INSERT INTO TRETCO{y} (WNO, ONO, CGCODE) VALUES (9001,1,'AA254'), (9001,2,'642102570'), (9009,1,'AH510');
INSERT INTO SUTAKCODEO{y} VALUES (9001,1,0,0,0), (9001,2,1,1,0), (9009,1,0,0,0);
INSERT INTO BST (BSTNO, CNO, INDATE, INTIME, MEMO, READINGVALUE) VALUES (1,'QC001','{Day(Today.AddDays(-10))}','0800','공복','130');
INSERT INTO VITAL VALUES ('QC001','{Day(Today.AddDays(-10))}','0800',170,70,130,85);
");
            // Visit 9002 of QC006 twenty days ago, with the care fee.
            var y2 = Today.AddDays(-20).Year;
            // A second batch because its tables are those of y2. Its JSO rows were already cleared
            // by the first batch's JSO{y2} delete.
            TestDatabase.Sql($@"
DELETE FROM TRO{y2} WHERE WNO = 9002; DELETE FROM TRETCO{y2} WHERE WNO = 9002; DELETE FROM SUTAKCODEO{y2} WHERE WNO = 9002;
INSERT INTO JSO{y2} (WNO, CNO, JSDATE) VALUES (9002,'QC006','{Day(Today.AddDays(-20))}');
INSERT INTO TRO{y2} (WNO, ONO, CGCODE, KNAME, ITEM, BCG, TRDOSE, TRDAY, ONETWO) VALUES (9002,1,'AA254','만성질환관리료','01',1,1,1,1);
INSERT INTO TRETCO{y2} (WNO, ONO, CGCODE) VALUES (9002,1,'AA254');
INSERT INTO SUTAKCODEO{y2} VALUES (9002,1,0,0,0);");
        }

        /// <summary>Sends one request to the agent and reads its reply to the end ("" when none).</summary>
        public static string Send(object request)
        {
            // Opens a fresh connection for every request.
            using (var client = new TcpClient("127.0.0.1", 60000))
            {
                var stream = client.GetStream();
                // Compact JSON, UTF-8 encoded, with no delimiter after it.
                var bytes = Encoding.UTF8.GetBytes(JObject.FromObject(request).ToString(Newtonsoft.Json.Formatting.None));
                stream.Write(bytes, 0, bytes.Length);
                // Set before reading, so a silent agent makes the read fail after 60 seconds
                // instead of hanging.
                client.ReceiveTimeout = 60000;
                var reply = new MemoryStream();
                // Reads until the agent closes the connection, so the reply is complete only once
                // it does.
                stream.CopyTo(reply);
                return Encoding.UTF8.GetString(reply.ToArray());
            }
        }

        /// <summary>
        /// An empty reply makes JObject.Parse throw.
        /// </summary>
        public static JObject Ask(object request) => JObject.Parse(Send(request));

        static int logStart;

        /// <summary>What the agent logged since this run started it.</summary>
        public static string Log()
        {
            // Named by the current date at call time, not by Agent.Today.
            var file = Path.Combine("Log", "QuavaLia_" + DateTime.Today.ToString("yyyyMMdd") + ".log");
            // Substring drops everything logged before this run started the agent.
            return File.Exists(file) ? File.ReadAllText(file).Substring(logStart) : "";
        }

        /// <summary>Lines a stand-in program (Browser, YSRChrome, TPatientVerification) recorded so far.</summary>
        public static List<string> Recorded(string name)
        {
            var file = Path.Combine("Log", name + ".log");
            // An empty list when the program has recorded nothing yet.
            return File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
        }

        public static JObject Platform()
        {
            using (var web = new WebClient { Encoding = Encoding.UTF8 })
                return JObject.Parse(web.DownloadString("http://127.0.0.1:18020/standin/state"));
        }

        /// <summary>
        /// First throws if no platform patient has that id.
        /// </summary>
        public static JObject PlatformPatient(string patientId) =>
            (JObject)Platform()["patients"].First(p => (string)p["id"] == patientId);

        public static string Scalar(string sql) => TestDatabase.Sql(sql);

        /// <summary>The platform patient the chart is linked to.</summary>
        public static string LinkedPatientId(string chartNo) =>
            Scalar($"SELECT patient_id FROM raldanor_patient WHERE chart_no = '{chartNo}' ORDER BY id LIMIT 1");

        /// <summary>
        /// Polls every 200 ms until the condition holds, or fails the test after the given number
        /// of seconds (15 by default). It returns at once if the condition already holds.
        /// </summary>
        public static void Eventually(Func<bool> condition, int seconds = 15)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > until) Assert.Fail("condition not reached in time");
                Thread.Sleep(200);
            }
        }
    }
}
