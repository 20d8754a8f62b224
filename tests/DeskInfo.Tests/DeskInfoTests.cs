// DeskInfo (001): each job from the reception program's message or the page's call, through HomeForm as
// Program.Main builds it, against the database and the content API stand-in; then the rules they rest on.
using DeskInfo.App;
using DeskInfo.App.Extensions;
using DeskInfo.App.Forms;
using DeskInfo.App.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DeskInfo.Tests
{
    [TestFixture]
    public partial class DeskInfoTests
    {
        /// <summary>
        /// Base address of the content API server. StartUp points both ApiServiceDomain and
        /// WebResourceDomain at it, and every content link in Contents() is built from it, so the
        /// links the tests check in the log all start with it.
        /// </summary>
        const string Api = "http://127.0.0.1:18010";
        /// <summary>
        /// Reflection flags wide enough to reach the private members the tests read or call:
        /// HomeForm's _browser and PopupStores, SetupForm's static _browser, and HomeForm's popup
        /// check methods.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// Listener started once in StartUp and closed in ShutDown; the null-conditional close
        /// there lets teardown go on when Host gave back no listener.
        /// </summary>
        static HttpListener host;
        /// <summary>
        /// How many requests the server had received at the last mark. New() and Stats() skip that
        /// many, so each test sees only its own requests; Reset sets the mark and OpenSetup moves
        /// it past the requests that opening the setup page makes.
        /// </summary>
        int seen;
        /// <summary>
        /// One HomeForm shared by every test for the fixture's whole life; tests drive it through
        /// CopyData messages and through calls from its page.
        /// </summary>
        HomeForm home;
        (DateTime? refreshDate, string hospital, int homeContents, List<JObject> requests) startup;

        [OneTimeSetUp]
        public void StartUp()
        {
            // The content API stand-in, in this process unless the stand-in server already serves it.
            host = StandInServer.Program.Host(new StandInServer.DeskInfoApi());
            // Called directly because per-test [SetUp] has not yet run when fixture setup runs;
            // without it the form's first refresh would read an unseeded database and no served
            // contents.
            Reset();
            // As Program.Main: the run values, then the resident form, whose 10-second timer does the first daily refresh.
            Program.Setup(new[] { "ExecMode=Release", "ApiServiceDomain=" + Api, "WebResourceDomain=" + Api, "PCID=PC01", "LOGINID=ysr" });
            // Cleared so the wait below ends only once the form's first refresh has set it.
            Globals.Instance.RefreshDate = null;
            home = new HomeForm();
            // Waits at most 200 × 100 ms = 20 s. If the refresh never comes, startup.refreshDate
            // stays null and ResidentStart_DailyTimerLoadsUserContentsAndSettings fails on it, not
            // this setup.
            for (int i = 0; i < 200 && Globals.Instance.RefreshDate == null; i++) Thread.Sleep(100);
            // Snapshot taken now because later tests call Refresh and overwrite the same Globals.
            // New() here holds the requests since Reset's mark, which are those of the first
            // refresh.
            startup = (Globals.Instance.RefreshDate, Globals.Instance.UserInfoData?.HName, Globals.Instance.HomeDeskInfos?.Count ?? 0, New());
        }

        [OneTimeTearDown]
        public void ShutDown()
        {
            // Disposes the shared form only after all tests, since every test relies on it.
            home.Dispose();
            host?.Close();
        }

        [SetUp]
        public void Reset()
        {
            // Each test starts from the clinic SQL with LC_SERVICE emptied, so option and
            // saved-setup rows (types 21, 22, 41, 61, 100) from one test never reach the next.
            TestDatabase.Sql(File.ReadAllText(Path.Combine(TestDatabase.RepoRoot, "tests", "DeskInfo.Tests", "DeskInfoClinic.sql")) + "\nDELETE FROM LC_SERVICE;");
            // Puts back the default contents, because PopupsFallDueOnlyInTheirMinuteAndReminderDay
            // serves a changed set.
            Serve(Contents());
            // Marks the request count so New() starts after the seeding.
            seen = Received().Count;
        }

        /// <summary>The user closes what the test left open.</summary>
        [TearDown]
        public void CloseHome()
        {
            // Closes the home page the way a user does, through the page's HomeClose call, so the
            // next test starts with the form hidden; DoEvents lets pending window messages run
            // before that test.
            if (!home.IsDisposed && home.Visible) Page(HomeBrowser(), "HomeClose", "");
            Application.DoEvents();
        }

        // ---- jobs ----

        [Test]
        public void ResidentStart_DailyTimerLoadsUserContentsAndSettings()
        {
            // Checked from the startup snapshot: refreshed today, hospital name read from the
            // database, and five home contents (the order is checked in
            // HomeList_ShowsActiveShownCurrentContents_RecentFirstThenByDisease).
            Assert.That((startup.refreshDate, startup.hospital, startup.homeContents), Is.EqualTo(((DateTime?)DateTime.Today, "데스크인포의원", 5)));
            // Single also checks that the first refresh asked for the home list exactly once.
            var list = startup.requests.Single(r => (string)r["path"] == "/fu/desk-home/list")["body"];
            // The member id and care number are sent as lowercase hex SHA-256 digests (see Sha),
            // not as they are stored.
            Assert.That((string)list["memberId"], Is.EqualTo(Sha("ysr")));
            Assert.That((string)list["dbYoyangNum"], Is.EqualTo(Sha("11350011")));
            Assert.That(((string)list["greenDBYoyangNum"], (string)list["agenercode"], (int)list["type"], (int)list["beginYear"], (int)list["endYear"]),
                Is.EqualTo(("11", "1.0.0.0", 1, 2015, 2026)));
        }

        [Test]
        public void DailyPopup_ShowsHomeOnceADay()
        {
            // Refresh makes Globals reflect the contents Reset just served.
            Refresh();
            // A reception message is "deskinfo" followed by JSON with Header, PCID and Data; here
            // header "m" with EntryType "1", the daily popup request.
            home.CopyData("deskinfo{\"Header\":\"m\",\"PCID\":\"PC01\",\"Data\":{\"EntryType\":\"1\"}}");
            var init = Payload(WaitScript(HomeBrowser(), "MainInitData"));
            Assert.That((bool)init["IsDailyPopup"], Is.True);
            Assert.That(init["Contents"].Select(c => (int)c["ContentId"]), Is.EqualTo(new[] { 107, 103, 104, 102, 101 }));
            Assert.That(home.Visible, Is.True);
            // Exactly one statistic, type 11, for the shown daily popup.
            Assert.That(Stats(), Is.EqualTo(new[] { 11 }));
            // Showing it stores one type 61 row for this PC; the second request below then stays
            // hidden and posts nothing.
            Assert.That(TestDatabase.Sql("SELECT count(*) FROM LC_SERVICE WHERE ServiceType = 11 AND Type = 61 AND Data = 'PC01'"), Is.EqualTo("1"));

            Page(HomeBrowser(), "HomeClose", "");
            home.CopyData("deskinfo{\"Header\":\"m\",\"PCID\":\"PC01\",\"Data\":{\"EntryType\":\"1\"}}");
            Assert.That(home.Visible, Is.False);
            Assert.That(Stats(), Is.EqualTo(new[] { 11 }));
        }

        [Test]
        public void HomeOnDemand_ShowsHomeEvenWhenDailyPopupIsStopped()
        {
            // A type 21 row (the daily popup stop); header "M" with EntryType "2" must still open
            // the home page, with IsDailyPopup false.
            Option(21, DateTime.Now);
            Refresh();
            home.CopyData("deskinfo{\"Header\":\"M\",\"PCID\":\"PC01\",\"Data\":{\"EntryType\":\"2\"}}");
            var init = Payload(WaitScript(HomeBrowser(), "MainInitData"));
            Assert.That((bool)init["IsDailyPopup"], Is.False);
            Assert.That(init["Contents"].Count(), Is.EqualTo(5));
            Assert.That(home.Visible, Is.True);
            Assert.That(Stats(), Is.EqualTo(new[] { 31 }));
        }

        [Test]
        public void Settings_MessageOpensSetupPageWithContractsAndSwitches()
        {
            Refresh();
            // Header "s" opens the setup page; its statistic (81) is posted before the page's init
            // script is waited for.
            home.CopyData("deskinfo{\"Header\":\"s\",\"PCID\":\"PC01\",\"Data\":{\"EntryType\":\"SOS_SUPPORT\"}}");
            Assert.That(Stats(), Is.EqualTo(new[] { 81 }));
            var init = Payload(WaitScript(SetupBrowser(), "SetupInitData"));
            Assert.That(((bool)init["IsSetDailyPopup"], (bool)init["IsSetNotiPopup"]), Is.EqualTo((true, true)));
            Assert.That(init["Contracts"].Select(c => (string)c["EntryCode"]), Is.EqualTo(new[] { "DM-0001", "HT-0001" }));
            // All seven served contents appear here, including 105 (hidden) and 106 (ended), which
            // the home list leaves out.
            Assert.That(init["Contents"].Count(), Is.EqualTo(7));
            Assert.That(SetupForm.Instance.Visible, Is.True);
        }

        [Test]
        public void Exit_Message999EndsTheAgentOtherTypesDoNot()
        {
            Refresh();
            // A separate form so the exit message cannot dispose the shared one; using disposes it
            // even when an assertion fails.
            using (var agent = new HomeForm())
            {
                // MessageType "1" leaves the form alive; only "999" disposes it.
                agent.CopyData("deskinfo{\"Header\":\"e\",\"PCID\":\"PC01\",\"Data\":{\"MessageType\":\"1\"}}");
                Assert.That(agent.IsDisposed, Is.False);
                agent.CopyData("deskinfo{\"Header\":\"e\",\"PCID\":\"PC01\",\"Data\":{\"MessageType\":\"999\"}}");
                Assert.That(agent.IsDisposed, Is.True);
            }
        }

        /// <summary>
        /// Each case pairs a content with its contract as Contents() builds it: 102 under contract
        /// 2 "HT-0001", 101 under contract 1 "DM-0001", with the statistic type expected for each.
        /// </summary>
        [TestCase(102, 52, 2, "HT-0001")]
        [TestCase(101, 51, 1, "DM-0001")]
        public void HomePage_OpenContentPostsItsStatisticAndOpensTheLink(int contentId, int stat, int contractId, string entryCode)
        {
            ShowHome();
            var link = $"{Api}/contents/{contentId}";
            Page(HomeBrowser(), "LinkUrl", JsonConvert.SerializeObject(new { ContentId = contentId, Link = link }));
            // Last, because ShowHome's own statistic (31) also goes to the save path.
            var save = New().Last(r => (string)r["path"] == "/fu/desk-statistics/save")["body"];
            Assert.That(((int)save["statTypeNo"], (int)save["serviceID"], (int)save["referenceID"], (string)save["referenceCode"], (string)save["pcid"]),
                Is.EqualTo((stat, contentId, contractId, entryCode, "PC01")));
            Assert.That(TodaysLog(), Does.Contain("OpenBrowser : " + link));
        }

        [Test]
        public void HomePage_CloseAfterHideForDaysStoresThePauseOnce()
        {
            ShowHome();
            // HideForDays 3 is only stored when the page is closed next, as one type 41 row.
            Page(HomeBrowser(), "CheckHideForDays", "{\"HideForDays\":3}");
            Page(HomeBrowser(), "HomeClose", "");
            Application.DoEvents();
            Assert.That(home.Visible, Is.False);
            Assert.That(TestDatabase.Sql("SELECT count(*) FROM LC_SERVICE WHERE Type = 41 AND Data = 'PC01'"), Is.EqualTo("1"));
            Assert.That(Stats(), Is.EqualTo(new[] { 31, 41 }));

            ShowHome();
            Page(HomeBrowser(), "HomeClose", "");
            // seen is not moved inside the test, so the second open's 31 adds to the earlier list;
            // the close after it adds nothing.
            Assert.That(Stats(), Is.EqualTo(new[] { 31, 41, 31 }), "the next open sends the contents again; closing stores nothing more");
        }

        [Test]
        public void SetupPage_SaveContractStoresItPostsStatisticsAndReplies()
        {
            // OpenSetup moves the mark, so only the posts of the save below are counted.
            OpenSetup();
            Page(SetupBrowser(), "SetupUpdate", "{\"ContractId\":2,\"ContractName\":\"고혈압 특수계약\",\"EntryCode\":\"HT-0002\",\"IsActive\":false,"
                + "\"Contents\":[{\"ContentId\":102,\"ContractId\":2,\"IsShow\":true}]}");
            Assert.That(WaitScript(SetupBrowser(), "SetupUpdateComplete"), Is.EqualTo("SetupUpdateComplete({\"errorCode\":0});"));
            // Saved settings are one JSON row per contract: ServiceType 11, Type 100, ServiceID
            // the contract id.
            var saved = JObject.Parse(TestDatabase.Sql("SELECT Data FROM LC_SERVICE WHERE ServiceType = 11 AND Type = 100 AND ServiceID = 2"));
            Assert.That(((string)saved["EntryCode"], (bool)saved["IsActive"]), Is.EqualTo(("HT-0002", false)));
            var posts = New().Where(r => ((string)r["path"]).StartsWith("/fu/desk-statistics")).ToList();
            // One single save (93) carrying the contract's IsActive false, then one multi save
            // (94) carrying the content's IsShow true, in that order.
            Assert.That(posts.Select(r => (string)r["path"] + ":" + r["body"]["statTypeNo"] + ":" + r["body"]["statValue"]),
                Is.EqualTo(new[] { "/fu/desk-statistics/save:93:False", "/fu/desk-statistics/save-multi:94:True" }));
            // 102 leaves the home list because its contract is now inactive, although the content
            // itself is shown.
            Assert.That(Globals.Instance.HomeDeskInfos.Select(d => d.Id), Has.No.Member(102));
        }

        [Test]
        public void SetupPage_SaveOverAllContractsKeepsStoredCodesAndSkipsUnsavedContracts()
        {
            // Only contract 2 has a saved row before the save over all contracts (ContractId 0).
            SavedSetup(2, "{\"ContractId\":2,\"EntryCode\":\"HT-0002\",\"IsActive\":true,\"Contents\":[]}");
            OpenSetup();
            Page(SetupBrowser(), "SetupUpdate", "{\"ContractId\":0,\"Contents\":[{\"ContentId\":101,\"ContractId\":1,\"IsShow\":false},{\"ContentId\":102,\"ContractId\":2,\"IsShow\":false}]}");
            Assert.That(WaitScript(SetupBrowser(), "SetupUpdateComplete"), Is.EqualTo("SetupUpdateComplete({\"errorCode\":0});"));
            var saved = JObject.Parse(TestDatabase.Sql("SELECT Data FROM LC_SERVICE WHERE Type = 100 AND ServiceID = 2"));
            // Contract 2 keeps its stored code and IsActive and takes only the new IsShow false
            // for 102.
            Assert.That(((string)saved["EntryCode"], (bool)saved["IsActive"], (bool)saved["Contents"][0]["IsShow"]), Is.EqualTo(("HT-0002", true, false)));
            // Contract 1 had no saved row, so the save over all contracts creates none and its
            // IsShow false for 101 is not kept; 101 stays in the home list below while 102 leaves
            // it.
            Assert.That(TestDatabase.Sql("SELECT count(*) FROM LC_SERVICE WHERE Type = 100 AND ServiceID = 1"), Is.EqualTo("0"));
            Assert.That(Globals.Instance.HomeDeskInfos.Select(d => d.Id), Is.EqualTo(new[] { 107, 103, 104, 101 }));
        }

        [Test]
        public void SetupPage_BadPayloadRepliesErrorCode1()
        {
            OpenSetup();
            // Malformed JSON answers errorCode 1; so does a JSON array where an object is
            // expected, on the next call.
            Page(SetupBrowser(), "SetupUpdate", "{not json");
            Assert.That(WaitScript(SetupBrowser(), "SetupUpdateComplete"), Is.EqualTo("SetupUpdateComplete({\"errorCode\":1});"));
            Page(SetupBrowser(), "ConfigOptionUpdate", "[1,2]");
            Assert.That(WaitScript(SetupBrowser(), "ConfigOptionUpdateComplete"), Is.EqualTo("ConfigOptionUpdateComplete({\"errorCode\":1});"));
        }

        [Test]
        public void SetupPage_PopupSwitchesStoreOnlyChanges()
        {
            OpenSetup();
            // Turning both switches off stores type 21 and 22 rows for this PC.
            Page(SetupBrowser(), "ConfigOptionUpdate", "{\"IsSetDailyPopup\":false,\"IsSetNotiPopup\":false}");
            Assert.That(WaitScript(SetupBrowser(), "ConfigOptionUpdateComplete"), Is.EqualTo("ConfigOptionUpdateComplete({\"errorCode\":0});"));
            Assert.That(TestDatabase.Sql("SELECT string_agg(Type::text, ',' ORDER BY Type) FROM LC_SERVICE WHERE Data = 'PC01'"), Is.EqualTo("21,22"));
            // The same values again change nothing; switching both back on removes both rows. The
            // expected posts show two per change and none for the repeat: 91 and 92 with True,
            // then with False.
            Page(SetupBrowser(), "ConfigOptionUpdate", "{\"IsSetDailyPopup\":false,\"IsSetNotiPopup\":false}");
            Page(SetupBrowser(), "ConfigOptionUpdate", "{\"IsSetDailyPopup\":true,\"IsSetNotiPopup\":true}");
            Assert.That(TestDatabase.Sql("SELECT count(*) FROM LC_SERVICE WHERE Data = 'PC01'"), Is.EqualTo("0"));
            Assert.That(New().Where(r => (string)r["path"] == "/fu/desk-statistics/save").Select(r => r["body"]["statTypeNo"] + ":" + r["body"]["statValue"]),
                Is.EqualTo(new[] { "91:True", "92:True", "91:False", "92:False" }));
        }

        [Test]
        public void SetupPage_OpensOnlyWebLinksAndCloses()
        {
            OpenSetup();
            // A file link must not be opened; only the web link reaches the log.
            Page(SetupBrowser(), "LinkUrl", "file:///etc/passwd");
            Page(SetupBrowser(), "LinkUrl", Api + "/guide");
            Assert.That(TodaysLog(), Does.Contain("OpenBrowser : " + Api + "/guide").And.Not.Contain("OpenBrowser : file:"));
            // Kept before closing so its state can be checked after SetupClose disposes it.
            var setup = SetupForm.Instance;
            Page(SetupBrowser(), "SetupClose", "");
            Assert.That(setup.IsDisposed, Is.True);
        }

        [Test]
        public void Toasts_ScheduleAndWatchReminderOpenWhileReceptionRunsAndPostOnDetail()
        {
            Refresh();
            // Checked only when no reception program is already running on this machine, since
            // then its absence cannot be arranged.
            if (Process.GetProcessesByName("FCountO").Length == 0)
            {
                Invoke("ScheduleAlertPopupCheck");
                Assert.That(Stats(), Is.Empty, "no popup without the reception program");
            }
            using (Reception())
            {
                // The private checks are called directly instead of waiting for the form's timers.
                // The schedule popup is due (notice 5 s ago, lasting 10 s) and the watch reminder
                // is due (30 minutes before a start 30 minutes minus 5 s away).
                Invoke("ScheduleAlertPopupCheck");
                Invoke("NowAlertPopupCheck");
                // PopupStores is private; only entries that opened a notifier are taken.
                var popups = ((IEnumerable<PopupStore>)typeof(HomeForm).GetField("PopupStores", Any).GetValue(home)).Where(s => s.PopupNotifier != null).Select(s => s.PopupNotifier).ToList();
                // Delay is the served duration in milliseconds (10 → 10000, 5 → 5000); the
                // reminder text has its placeholder replaced by "30분", and the schedule popup
                // links to the content while the reminder links to the watch page.
                Assert.That(popups.Select(p => (p.Html, p.Delay, p.ExternalLink)), Is.EqualTo(new[] {
                    ("<p>웨비나 안내</p>", 10000, Api + "/contents/102"),
                    ("<p>웨비나 시작 30분 전입니다.</p>", 5000, Api + "/watch/102") }));
                Assert.That(Application.OpenForms.Cast<Form>().Count(f => f.Text == "데스크인포 알림"), Is.EqualTo(2));
                // ToList first, because clicking can close the forms while Application.OpenForms
                // is being walked.
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Text == "데스크인포 알림").ToList())
                    form.Controls.OfType<Button>().Single(b => b.Text == "자세히 보기").PerformClick();
                // Opening and clicking the two popups post four statistics, in this order.
                Assert.That(Stats(), Is.EqualTo(new[] { 121, 131, 122, 132 }));
                Assert.That(TodaysLog(), Does.Contain("OpenBrowser : " + Api + "/watch/102"));
                // Hidden so the popups do not stay open into later tests.
                popups.ForEach(p => p.Hide());
            }
        }

        [Test]
        public void ErrorsArePostedAndTheDayIsLogged()
        {
            ShowHome();
            // An event type the program does not know is posted to the error log with type 11, the
            // PC and the agent version, its message naming the event.
            Page(HomeBrowser(), "Bogus", "");
            var error = New().Single(r => (string)r["path"] == "/fu/error/log")["body"];
            Assert.That(((int)error["bnLogType"], (string)error["pcId"], (string)error["pcVersion"]), Is.EqualTo((11, "PC01", "1.0.0.0")));
            Assert.That((string)error["pcMessage"], Does.Contain("Bogus"));
            // The day's log holds the reception message ShowHome sent.
            Assert.That(TodaysLog(), Does.Contain("{\"Header\":\"m\",\"PCID\":\"PC01\",\"Data\":{\"EntryType\":\"2\"}}"));
        }

        // ---- rules ----

        [Test]
        public void HomeList_ShowsActiveShownCurrentContents_RecentFirstThenByDisease()
        {
            Refresh();
            // 107 today, 103 two days ago (recent, newest first); 104 갑상선, 102 고혈압, 101 당뇨; 105 hidden, 106 ended
            Assert.That(Globals.Instance.HomeDeskInfos.Select(d => d.Id), Is.EqualTo(new[] { 107, 103, 104, 102, 101 }));
        }

        [Test]
        public void SavedSettings_OverrideServiceContractsAndContents()
        {
            // Contract 1's saved row changes its code and hides 103; contract 2's saved row makes
            // it inactive, which removes 102 and with it the only schedule popup, so HomeSpus is
            // empty.
            SavedSetup(1, "{\"ContractId\":1,\"EntryCode\":\"DM-9999\",\"IsActive\":true,\"Contents\":[{\"ContentId\":103,\"ContractId\":1,\"IsShow\":false}]}");
            SavedSetup(2, "{\"ContractId\":2,\"EntryCode\":\"HT-0001\",\"IsActive\":false,\"Contents\":[]}");
            Refresh();
            Assert.That(Globals.Instance.HomeDeskInfos.Select(d => d.Id), Is.EqualTo(new[] { 107, 104, 101 }));
            Assert.That(Globals.Instance.DeskInfoList.Contracts.Select(c => (c.EntryCode, c.IsActive)), Is.EqualTo(new[] { ("DM-9999", true), ("HT-0001", false) }));
            Assert.That(Globals.Instance.HomeSpus, Is.Empty);
        }

        /// <summary>
        /// Per the cases, a type 61 row lasts the day it was made, a 41 row lasts two days and is
        /// cleared on the third, and a 21 row stays after 30 days.
        /// </summary>
        [TestCase(61, 0, true, TestName = "DailyPopupActivated_today_stays")]
        [TestCase(61, 1, false, TestName = "DailyPopupActivated_yesterday_is_cleared")]
        [TestCase(41, 2, true, TestName = "DailyPopupPause_two_days_ago_stays")]
        [TestCase(41, 3, false, TestName = "DailyPopupPause_three_days_ago_is_cleared")]
        [TestCase(21, 30, true, TestName = "DailyPopupStop_stays")]
        public void DailyRefresh_ClearsExpiredPcOptions(int type, int daysAgo, bool kept)
        {
            // AddHours(9) puts the row at 09:00 of that day, so the age counts whole days back
            // from today.
            Option(type, DateTime.Today.AddDays(-daysAgo).AddHours(9));
            Refresh();
            Assert.That(TestDatabase.Sql($"SELECT count(*) FROM LC_SERVICE WHERE Type = {type}"), Is.EqualTo(kept ? "1" : "0"));
            home.CopyData("deskinfo{\"Header\":\"m\",\"PCID\":\"PC01\",\"Data\":{\"EntryType\":\"1\"}}");
            // The daily popup appears (statistic 11) only when the refresh cleared the row; a kept
            // row of any of the three types blocks it.
            Assert.That(Stats(), Is.EqualTo(kept ? new int[0] : new[] { 11 }), "daily popup shown");
        }

        [Test]
        public void PopupsFallDueOnlyInTheirMinuteAndReminderDay()
        {
            var now = DateTime.Now;
            var contents = Contents();
            var webinar = (JObject)contents["contnets"].Single(c => (int)c["id"] == 102);
            // One notice 90 s ahead and one 75 s past, both outside the current minute, so neither
            // is due even though both dates cover today.
            webinar["spus"] = new JArray(Spu(now.AddSeconds(90), 10), Spu(now.AddSeconds(-75), 10));
            webinar["watchStartDate"] = now.AddDays(1).ToString("s");
            // The watch starts tomorrow: the 1440-minute reminder falls today and is kept, the
            // 2880-minute one fell yesterday and is not.
            webinar["npus"] = new JArray(Npu(2880, 5), Npu(1440, 5));
            Serve(contents);
            Refresh();
            Assert.That(Globals.Instance.HomeNpus.Select(p => p.PopupHtml), Is.EqualTo(new[] { "<p>웨비나 시작 1일 전입니다.</p>" }));
            using (Reception())
            {
                Invoke("ScheduleAlertPopupCheck");
                Assert.That(Stats(), Is.Empty);
            }
        }

        [Test]
        public void DbServerIni_KeyIsNotReadFromALongerKeyStartingWithIt()
        {
            // DBServer.ini as YsrDatabase reads it, a second server's address listed first.
            var file = Path.Combine(Path.GetTempPath(), "DBServer.ini");
            File.WriteAllLines(file, new[] { "[DBServer]", "DBMSKind=PGSQL", "PGHostIpAddress2=10.0.0.2", "PGHostIpAddress=127.0.0.1", "PGPort=5432" });
            Assert.That(new DeskInfo.App.DAO.IniFile(file).GetString("PGHostIpAddress"), Is.EqualTo("127.0.0.1"));
        }

        // ---- helpers ----

        static JObject Contents()
        {
            // One reading of the clock, so all popup times are set relative to the same moment.
            var now = DateTime.Now;
            JObject Contract(int id, string title, string code) => new JObject { ["id"] = id, ["title"] = title, ["isActive"] = true, ["entryCode"] = code };
            // Start and end dates count days from today (106 ended yesterday), isShow false hides
            // 105, and every content was created 40 days ago.
            JObject Content(int id, int type, int contract, string disease, int startDaysAgo, int endDaysAhead = 30, bool show = true) => new JObject
            {
                ["id"] = id, ["contentType"] = type, ["contentTypeName"] = type == 1 ? "자료" : "웨비나", ["title"] = "콘텐츠 " + id,
                ["contract"] = contract == 1 ? Contract(1, "당뇨 특수계약", "DM-0001") : Contract(2, "고혈압 특수계약", "HT-0001"),
                ["disease"] = new JObject { ["id"] = disease.Length, ["name"] = disease },
                ["linkUrl"] = $"{Api}/contents/{id}", ["startDate"] = DateTime.Today.AddDays(-startDaysAgo).ToString("s"),
                ["endDate"] = DateTime.Today.AddDays(endDaysAhead).ToString("s"), ["isShow"] = show, ["createDate"] = DateTime.Today.AddDays(-40).ToString("s")
            };
            // The one webinar: content type 2, contract 2, started 30 days ago.
            var webinar = Content(102, 2, 2, "고혈압", 30);
            webinar["isSpuUse"] = true;
            webinar["spuContent"] = "<p>웨비나 안내</p>";
            // Notice 5 s ago lasting 10 s, so it is still due when the toast test checks it.
            webinar["spus"] = new JArray(Spu(now.AddSeconds(-5), 10));
            webinar["isNpuUse"] = true;
            // The label placeholder is what the program replaces by the time left, as "30분" in the
            // toast test and "1일" in the popup timing test.
            webinar["npuContent"] = "<p>웨비나 시작 dr-seminar-time-label 전입니다.</p>";
            // 30 minutes less 5 s ahead, so the 30-minute reminder fell due 5 s ago, inside the
            // current minute.
            webinar["watchStartDate"] = now.AddMinutes(30).AddSeconds(-5).ToString("s");
            webinar["watchLinkUrl"] = $"{Api}/watch/102";
            webinar["npus"] = new JArray(Npu(30, 5));
            return new JObject
            {
                ["contracts"] = new JArray(Contract(1, "당뇨 특수계약", "DM-0001"), Contract(2, "고혈압 특수계약", "HT-0001")),
                ["contnets"] = new JArray(Content(101, 1, 1, "당뇨", 30), webinar, Content(103, 1, 1, "당뇨", 2), Content(104, 1, 1, "갑상선", 10),
                    Content(105, 1, 1, "당뇨", 1, show: false), Content(106, 1, 1, "당뇨", 20, endDaysAhead: -1), Content(107, 1, 1, "비만", 0))
            };
        }

        /// <summary>
        /// Only the time of day is sent as noticeTime; the window from yesterday to tomorrow makes
        /// the notice valid today.
        /// </summary>
        static JObject Spu(DateTime at, int duration) => new JObject
        {
            ["noticeTime"] = at.ToString("HH:mm:ss"), ["duration"] = duration,
            ["startDate"] = DateTime.Today.AddDays(-1).ToString("s"), ["endDate"] = DateTime.Today.AddDays(1).ToString("s")
        };

        static JObject Npu(int minutesBefore, int duration) => new JObject { ["noticeBeforeMinute"] = minutesBefore, ["duration"] = duration };

        /// <summary>
        /// PUT on the server's control path replaces the contents it serves from then on.
        /// </summary>
        static void Serve(JObject contents)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 }) client.UploadString(Api + "/stand-in/deskinfo/contents", "PUT", contents.ToString());
        }

        /// <summary>
        /// Every request the server has recorded since it started, each with its path and JSON
        /// body.
        /// </summary>
        static List<JObject> Received()
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
                return JArray.Parse(client.DownloadString(Api + "/stand-in/deskinfo/received")).Cast<JObject>().ToList();
        }

        /// <summary>
        /// Requests since the mark in seen.
        /// </summary>
        List<JObject> New() => Received().Skip(seen).ToList();

        /// <summary>
        /// Statistic types of both save and save-multi posts, in the order received.
        /// </summary>
        int[] Stats() => New().Where(r => ((string)r["path"]).StartsWith("/fu/desk-statistics/")).Select(r => (int)r["body"]["statTypeNo"]).ToArray();

        /// <summary>
        /// RefreshDate, which the first refresh sets to today, is cleared so SetGlobalValiable
        /// refreshes again: it reloads the served contents and clears expired PC options, as
        /// DailyRefresh_ClearsExpiredPcOptions checks.
        /// </summary>
        static void Refresh()
        {
            Globals.Instance.RefreshDate = null;
            Globals.Instance.SetGlobalValiable();
        }

        /// <summary>
        /// One PC option row for PC01: ServiceType 11, ServiceID 0, the given type and creation
        /// time.
        /// </summary>
        static void Option(int type, DateTime created) =>
            TestDatabase.Sql($"INSERT INTO LC_SERVICE (ServiceType, Type, ServiceID, Data, CreateDate) VALUES (11, {type}, 0, 'PC01', '{created:yyyy-MM-dd HH:mm:ss}');");

        /// <summary>
        /// The JSON goes between single quotes unescaped, so it must contain none.
        /// </summary>
        static void SavedSetup(int contractId, string json) =>
            TestDatabase.Sql($"INSERT INTO LC_SERVICE (ServiceType, Type, ServiceID, Data) VALUES (11, 100, {contractId}, '{json}');");

        /// <summary>
        /// EntryType "2" opens the home page on demand; the mark is not moved, so its statistic 31
        /// is counted.
        /// </summary>
        void ShowHome()
        {
            Refresh();
            home.CopyData("deskinfo{\"Header\":\"m\",\"PCID\":\"PC01\",\"Data\":{\"EntryType\":\"2\"}}");
            WaitScript(HomeBrowser(), "MainInitData");
        }

        /// <summary>
        /// Unlike ShowHome, the mark is moved so the opening statistic 81 is not counted.
        /// </summary>
        void OpenSetup()
        {
            Refresh();
            home.CopyData("deskinfo{\"Header\":\"s\",\"PCID\":\"PC01\",\"Data\":{\"EntryType\":\"SOS_SUPPORT\"}}");
            WaitScript(SetupBrowser(), "SetupInitData");
            seen = Received().Count;
        }

        /// <summary>
        /// The shared form's private page host.
        /// </summary>
        WebBrowserExtension HomeBrowser() => (WebBrowserExtension)typeof(HomeForm).GetField("_browser", Any).GetValue(home);

        /// <summary>
        /// A static field, so it is read with a null target.
        /// </summary>
        static WebBrowserExtension SetupBrowser() => (WebBrowserExtension)typeof(SetupForm).GetField("_browser", Any).GetValue(null);

        /// <summary>The page calls the program, as window.deskInfoApp.externalCall(type, payload).</summary>
        static void Page(WebBrowserExtension browser, string eventType, string payload) =>
            browser.CallBoundObject(WebBrowserExtension.BoundObjectName, "ExternalCall", eventType, payload);

        /// <summary>The last script (a page function called with its JSON argument) whose name starts so.</summary>
        static string WaitScript(WebBrowserExtension browser, string function)
        {
            // Polls up to 100 × 50 ms = 5 s before giving up with a TimeoutException.
            for (int i = 0; i < 100; i++)
            {
                // The recorded scripts are locked while they are searched and cleared.
                lock (browser.ExecutedScripts)
                {
                    // The name must be followed by "(", so a function whose name only begins with
                    // it does not match.
                    var script = browser.ExecutedScripts.LastOrDefault(s => s.StartsWith(function + "("));
                    // Clearing all recorded scripts makes the next wait see only newer calls, as
                    // when the second ConfigOptionUpdateComplete is awaited.
                    if (script != null) { browser.ExecutedScripts.Clear(); return script; }
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException(function + " was never called");
        }

        /// <summary>
        /// Takes the text after the first "(" and trims ";" then ")":
        /// "SetupUpdateComplete({\"errorCode\":0});" gives {"errorCode":0}.
        /// </summary>
        static JObject Payload(string script) => JObject.Parse(script.Substring(script.IndexOf('(') + 1).TrimEnd(';').TrimEnd(')'));

        /// <summary>
        /// Calls a private HomeForm method that takes no arguments on the shared form.
        /// </summary>
        void Invoke(string method) => typeof(HomeForm).GetMethod(method, Any).Invoke(home, null);

        /// <summary>
        /// The log file for today, named yyyy-MM-dd.txt, in deskinfo-log under the test's startup
        /// folder.
        /// </summary>
        static string TodaysLog() => File.ReadAllText(Path.Combine(Application.StartupPath, "deskinfo-log", DateTime.Now.ToString("yyyy-MM-dd") + ".txt"));

        static string Sha(string value)
        {
            // Lowercase hex, two digits a byte, of the SHA-256 of the UTF-8 bytes.
            using (var sha = SHA256.Create()) return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(value)).Select(b => b.ToString("x2")));
        }

        /// <summary>The reception program (stand-in), running while the block lasts.</summary>
        static IDisposable Reception()
        {
            // The built reception program, started under mono.
            var exe = Path.Combine(TestDatabase.RepoRoot, "stubs", "FCountO", "bin", "Debug", "net48", "FCountO.exe");
            // Standard input is redirected so that Dispose can close it.
            var p = Process.Start(new ProcessStartInfo("mono", exe) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            // Waits up to 100 × 50 ms = 5 s for the process to show up by name, which is what the
            // popup checks look for.
            for (int i = 0; i < 100 && Process.GetProcessesByName("FCountO").Length == 0; i++) Thread.Sleep(50);
            return new Running(p);
        }

        /// <summary>
        /// Keeps the started process and ends it when the using block ends.
        /// </summary>
        class Running : IDisposable
        {
            readonly Process process;
            public Running(Process process) { this.process = process; }
            public void Dispose()
            {
                process.StandardInput.Close();
                // Waits 3 s after closing standard input before killing the process.
                if (!process.WaitForExit(3000)) process.Kill();
                process.Dispose();
            }
        }
    }
}
