// FStat jobs through frmMain as Main builds it: new frmMain(userId), shown, its handlers driven.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using NorlaDor.ALROMEX.FStat;
using NorlaDor.YSR.YSRComClass;
using NUnit.Framework;

namespace NorlaDor.YSR.FStat
{
    [TestFixture]
    public partial class FStatJobTests
    {
        /// <summary>
        /// The window under test. It is set by Start or directly by a test, and TearDown closes it
        /// and clears it.
        /// </summary>
        frmMain fm;

        /// <summary>
        /// Reloading the sample data gives every test the same database. Emptying Answers and
        /// Messages keeps a previous test's unused answers from handling this test's dialogs and
        /// its message texts from failing this test's message assertions.
        /// </summary>
        [SetUp]
        public void SetUp()
        {
            FStatFixture.LoadSample();
            FStatFixture.Answers.Clear();
            FStatFixture.Messages.Clear();
        }

        [TearDown]
        public void TearDown()
        {
            // Closing the window asks for confirmation (see Closing_AnsweredNo_KeepsTheWindow), so
            // Yes is queued first. Otherwise the fixture would answer with the box's first button.
            if (fm != null && !fm.IsDisposed)
            {
                FStatFixture.Answers.Enqueue(FStatFixture.MessageBox("Yes"));
                fm.Close();
                fm.Dispose();
            }
            fm = null;
            // Drops the Yes if no box asked for it, so it cannot answer a dialog in the next test.
            FStatFixture.Answers.Clear();
        }

        /// <summary>
        /// Builds the window as the program's Main does. DoEvents runs the messages queued by Show
        /// so the form is laid out and filled before the test touches it.
        /// </summary>
        frmMain Start(string userId)
        {
            fm = new frmMain(userId);
            fm.Show();
            Application.DoEvents();
            return fm;
        }

        /// <summary>
        /// Reads a field by reflection, public or not. A misspelt name makes f null, and the call
        /// then fails with a NullReferenceException rather than an assertion.
        /// </summary>
        T Get<T>(string name)
        {
            FieldInfo f = typeof(frmMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)f.GetValue(fm);
        }

        /// <summary>
        /// Invokes a handler by name with exactly these arguments. An exception inside it reaches
        /// the test wrapped in a TargetInvocationException.
        /// </summary>
        object Call(string name, params object[] args)
        {
            return typeof(frmMain).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(fm, args);
        }

        /// <summary>
        /// Depth-first search in tree order. It returns the first node with that text, or null when
        /// none has it.
        /// </summary>
        TreeNode Node(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Text == text) return n;
                TreeNode c = Node(n.Nodes, text);
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>
        /// Read anew on each use, so it reflects the search condition the window holds at that
        /// moment.
        /// </summary>
        YSRStatSearchCondi Condi { get { return Get<YSRStatSearchCondi>("m_Condi"); } }

        // ---- start and login ----

        [Test]
        public void Start_ShowsHospitalInTitle_AndKeepsLayoutInIni()
        {
            // Deleting the INI makes the run start from no saved layout. The width written for
            // tabControl1 should then show up as panel1's width.
            string ini = CiniMgr.MapPath("C:\\Windows\\FStat.INI");
            if (File.Exists(ini)) File.Delete(ini);
            CiniMgr.WritePrivateProfileString("tabControl1", "Width", "230", "C:\\Windows\\FStat.INI");

            Start("doctor");
            Assert.AreEqual("통계-[테스트병원]-doctor", fm.Text);
            Assert.AreEqual(230, Get<Panel>("panel1").Width);

            FStatFixture.Answers.Enqueue(FStatFixture.MessageBox("Yes"));
            fm.Close();
            Assert.IsTrue(fm.IsDisposed);
            // Closing writes IsFirst as FALSE and keeps the panel width under tabControl1.
            Assert.AreEqual("FALSE", Ini("WindowSize", "IsFirst"));
            Assert.AreEqual("230", Ini("tabControl1", "Width"));
        }

        /// <summary>
        /// Returns at most 63 characters, and the empty default when the key is missing.
        /// </summary>
        static string Ini(string section, string key)
        {
            StringBuilder sb = new StringBuilder(64);
            CiniMgr.GetPrivateProfileString(section, key, "", sb, 64, "C:\\Windows\\FStat.INI");
            return sb.ToString();
        }

        [Test]
        public void Start_WithoutStatisticsRight_IsRefusedAndCloses()
        {
            // The refusal box is shown from inside the constructor, and the fixture notes its text
            // while answering it.
            fm = new frmMain("nurse");
            Assert.That(FStatFixture.Messages, Has.Some.Contains(YSRMsgStr.AppExeNonAuth));
            FStatFixture.Answers.Enqueue(FStatFixture.MessageBox("Yes"));
            fm.Show();
            // Pumps messages until the refused window has disposed itself. The bound of 20 rounds
            // keeps the test from hanging if it never does.
            for (int i = 0; i < 20 && !fm.IsDisposed; i++) Application.DoEvents();
            Assert.IsTrue(fm.IsDisposed);
        }

        [Test]
        public void Start_WithoutUserId_AsksForLogin()
        {
            // With no user id the window opens the login dialog. Since Answers is empty, the
            // fixture fills in doctor/doctor itself.
            fm = new frmMain();   // the fixture answers the login dialog as doctor/doctor
            Assert.AreEqual("통계-[테스트병원]-doctor", fm.Text);
        }

        [Test]
        public void Closing_AnsweredNo_KeepsTheWindow()
        {
            Start("doctor");
            FStatFixture.Answers.Enqueue(FStatFixture.MessageBox("No"));
            fm.Close();
            Assert.IsFalse(fm.IsDisposed);
        }

        // ---- categories ----

        [Test]
        public void Categories_FillTheTreeWithTheGroupsStatistics()
        {
            Start("doctor");
            TreeView tree = Get<TreeView>("trView");
            // The first category shows 16 statistics under 인원통계.
            Assert.AreEqual("인원통계", tree.Nodes[0].Text);
            Assert.AreEqual(16, tree.Nodes[0].Nodes.Count);

            // ShowCode rebuilds the tree for the named category.
            Call("ShowCode", "적정성평가");
            Assert.AreEqual(2, tree.Nodes[0].Nodes.Count);
            Assert.AreEqual("고혈압 적정성평가", tree.Nodes[0].Nodes[0].Text);
            Assert.AreEqual(new[] { "적정성", "지속성" }, tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());

            // Without the Use Checkup Payment option the checkup toolbar button stays disabled.
            Assert.IsFalse(Get<ToolBarButton>("tbtnCheckup").Enabled);
        }

        [Test]
        public void Categories_HideAStatisticWithNoVisibleColumn()
        {
            // With every column of statistic 1 set to AUTH 0, it has no visible column and is left
            // out of the tree: 16 becomes 15. The finally restores it for later tests.
            TestDatabase.Sql("UPDATE STATAUTH SET AUTH = 0 WHERE STATID = 1;");
            try
            {
                Start("doctor");
                TreeView tree = Get<TreeView>("trView");
                Assert.AreEqual(15, tree.Nodes[0].Nodes.Count);
                Assert.IsNull(Node(tree.Nodes, "연령대별환자현황"));
            }
            finally { TestDatabase.Sql("UPDATE STATAUTH SET AUTH = 1 WHERE STATID = 1;"); }
        }

        [Test]
        public void Categories_CheckupOnlyWithItsOption()
        {
            TestDatabase.Sql("DELETE FROM FOPTION WHERE SETUPSECT = 'Use Checkup Payment'; INSERT INTO FOPTION (SETUPSECT, SETUPVALUE) VALUES ('Use Checkup Payment', '1');");
            try
            {
                Start("doctor");
                Assert.IsTrue(Get<ToolBarButton>("tbtnCheckup").Enabled);
                Call("ShowCode", "검진통계");
                Assert.AreEqual(2, Get<TreeView>("trView").Nodes[0].Nodes.Count);
            }
            finally { TestDatabase.Sql("DELETE FROM FOPTION WHERE SETUPSECT = 'Use Checkup Payment';"); }
        }

        // ---- choosing a statistic opens its form ----

        [Test]
        public void Choosing_EveryStatistic_OpensItsFormWithItsPanel()
        {
            Start("doctor");
            TreeView tree = Get<TreeView>("trView");
            // Statistic 44 is left out: its nodes are user-defined statistics tagged as text
            // ("44&" and a title id) rather than by the id.
            DataTable items = YSRConnect.YSRExecuteFill("SELECT STATID, MAINNAME, GRIDCNT FROM STATITEM WHERE STATID <> 44 ORDER BY STATID", "S");
            // Indexed by the statistic's GRIDCNT, for example 2 expects frmTwoGrid and 0 frmOpRep.
            string[] forms = { "frmOpRep", "frmOneGrid", "frmTwoGrid", "frmThreeGrid" };
            TestDatabase.Sql("DELETE FROM FOPTION WHERE SETUPSECT = 'Use Checkup Payment'; INSERT INTO FOPTION (SETUPSECT, SETUPVALUE) VALUES ('Use Checkup Payment', '1');");
            try
            {
                foreach (DataRow r in items.Rows)
                {
                    int id = Convert.ToInt32(r["STATID"]);
                    // Switches to the statistic's category so its node is in the tree.
                    Call("ShowCode", Convert.ToString(r["MAINNAME"]));
                    TreeNode node = null;
                    // object.Equals compares the boxed tag with the int id, so tags of another
                    // type never match. When several nodes match, the last one is kept.
                    foreach (TreeNode n in All(tree.Nodes)) if (Equals(n.Tag, id)) node = n;
                    Assert.IsNotNull(node, "statistic " + id + " in the tree");
                    Choose(tree, node);
                    // Single also proves that choosing a statistic disposes the form of the
                    // previous one.
                    Form child = fm.MdiChildren.Single(c => !c.IsDisposed);
                    Assert.AreEqual(forms[Convert.ToInt32(r["GRIDCNT"])], child.Name, "statistic " + id);
                    Assert.AreEqual((enSubject)id, Condi.StatId);
                    Assert.IsNotEmpty(Get<RichTextBox>("rBoxMemo").Text);
                    // The preset for the statistic says whether the 외래/입원 and clinic combos should
                    // be enabled.
                    Search_Condi preset = Condi.FindStatId((enSubject)id);
                    Assert.AreEqual(preset.OutIn, Get<ComboBox>("cbxOI").Enabled, "statistic " + id);
                    Assert.AreEqual(preset.Clinic, Get<ComboBox>("cbxCli").Enabled, "statistic " + id);
                }
                // No message box may appear while all the statistics are opened.
                Assert.IsEmpty(FStatFixture.Messages);
            }
            finally { TestDatabase.Sql("DELETE FROM FOPTION WHERE SETUPSECT = 'Use Checkup Payment';"); }
        }

        /// <summary>The user clicks a statistic: the node is selected and the tree's AfterSelect handler runs.</summary>
        void Choose(TreeView tree, TreeNode node)
        {
            // Selecting the node from code doesn't say it came from the user, so the handler is
            // invoked directly with ByMouse as the action.
            tree.SelectedNode = node;
            Call("trViewAfterSelect", tree, new TreeViewEventArgs(node, TreeViewAction.ByMouse));
            Application.DoEvents();
        }

        /// <summary>The statistic chosen in its category's tree, searched over the month.</summary>
        void ChooseMonth(string category, string statistic, int year, int month)
        {
            // Node returns null when the category has no such statistic, and Choose would then
            // select nothing.
            Call("ShowCode", category);
            TreeView tree = Get<TreeView>("trView");
            Choose(tree, Node(tree.Nodes, statistic));
            // Covers the whole month: for May 2018, 1 May to 31 May, since DaysInMonth gives 31.
            Get<DateTimePicker>("dateTimePicker1").Value = new DateTime(year, month, 1);
            Get<DateTimePicker>("dateTimePicker2").Value = new DateTime(year, month, DateTime.DaysInMonth(year, month));
        }

        [Test]
        public void Search_RunsTheStatisticIntoItsForm_ARowOpensItsDetail_AndClosingKeepsTheColumnLayout()
        {
            // Adds SCHECK when the table lacks it. It then puts two reservations on 2019-03-07 in
            // room 1, one with SCHECK 1 and one with 0.
            TestDatabase.Sql(@"ALTER TABLE SCHED ADD COLUMN IF NOT EXISTS SCHECK integer;
                DELETE FROM SCHED WHERE CNO IN ('T0001', 'T0002') OR SDATE BETWEEN '2019-03-01' AND '2019-03-31';
                DELETE FROM PATIENT WHERE CNO IN ('T0001', 'T0002');
                INSERT INTO PATIENT (CNO, PATIENT) VALUES ('T0001', '홍길동'), ('T0002', '김영희');
                INSERT INTO SCHED (CNO, PATIENT, SDATE, SCHECK, JINRYOSIL) VALUES
                  ('T0001', '홍길동', '2019-03-07', 1, '1'), ('T0002', '김영희', '2019-03-07', 0, '1');");
            Start("doctor");
            TreeView tree = Get<TreeView>("trView");
            Choose(tree, Node(tree.Nodes, "예약환자통계"));
            Get<DateTimePicker>("dateTimePicker1").Value = new DateTime(2019, 3, 1);
            Get<DateTimePicker>("dateTimePicker2").Value = new DateTime(2019, 3, 31);
            Call("OnSearch", null, EventArgs.Empty);

            Form child = fm.MdiChildren.Single(c => !c.IsDisposed);
            DataTable[] tables = FormField<DataTable[]>(child, "m_Tables");
            // StartDate is text in the yyyy-MM-dd form the ko-KR culture set by the fixture gives.
            Assert.AreEqual("2019-03-01", Condi.StartDate);
            Assert.AreEqual(1, tables[0].Rows.Count, string.Join("|", FStatFixture.Messages));
            // Both reservations of the day fall into one row, so RESCNT is 2.
            Assert.AreEqual("2", Convert.ToString(tables[0].Rows[0]["RESCNT"]));

            C1.Win.C1FlexGrid.C1FlexGrid grid1 = FStatFixture.Find<C1.Win.C1FlexGrid.C1FlexGrid>(child, "grid1");
            // Double-clicking the first data row at level 0 lists that day's two reservations in
            // table 1.
            grid1.Row = grid1.Rows.Fixed;
            DoubleClick(child, 0);
            Assert.AreEqual(2, tables[1].Rows.Count);

            // the user moves 성공률 next to the date and widens it; closing keeps the layout for the next search
            Application.DoEvents();
            // Each view column's Tag holds the index of its grid column, which maps the shown
            // column back to SUCRATE.
            DataGridViewColumn moved = grid1.View.Columns.Cast<DataGridViewColumn>().Single(c => grid1.Cols[(int)c.Tag].Name == "SUCRATE");
            moved.DisplayIndex = 1;
            moved.Width = 123;
            // Column names in their new display order. This is the order the reopened grid is
            // expected to have.
            string[] shown = grid1.View.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => grid1.Cols[(int)c.Tag].Name).ToArray();
            Assert.AreNotEqual("SUCRATE", shown[4]);
            // Closing the form is what stores the moved order and the width.
            child.Close();
            try
            {
                Choose(tree, Node(tree.Nodes, "예약환자통계"));
                Call("OnSearch", null, EventArgs.Empty);
                child = fm.MdiChildren.Single(c => !c.IsDisposed);
                grid1 = FStatFixture.Find<C1.Win.C1FlexGrid.C1FlexGrid>(child, "grid1");
                // After a new search, the grid's own column order follows the saved display order
                // and SUCRATE keeps its width of 123.
                Assert.AreEqual(shown, Enumerable.Range(0, grid1.Cols.Count).Select(i => grid1.Cols[i].Name).ToArray());
                Assert.AreEqual(123, grid1.Cols["SUCRATE"].Width);
            }
            finally
            {
                child.Close();
                // Empties the saved position and width keys, named after the statistic, so later
                // runs start from the default layout.
                CiniMgr.WritePrivateProfileString("TwoGrid", Condi.StatId + "_POSITION", "", "windows\\FStat_C.ini");
                CiniMgr.WritePrivateProfileString("TwoGrid", Condi.StatId + "_WIDTH", "", "windows\\FStat_C.ini");
            }
        }

        // 월별청구서: the double-clicked column picks the claims (BOHO 보호, the others 보험) of the chosen 외래/입원;
        // a code row of the sub grid opens its statements
        [Test]
        public void MonthlyClaims_TheClickedColumnChoosesTheClaimKind()
        {
            // Seeds March 2019 claims in both tables. Two are in BMNOR2019 (T9001 J00 with ADMOPD
            // 1, T9002 K35 with ADMOPD 0) and one is in BHNOR2019 (T9003 I10 with ADMOPD 1).
            TestDatabase.Sql(@"DELETE FROM BMNOR2019 WHERE CNO LIKE 'T9%'; DELETE FROM BHNOR2019 WHERE CNO LIKE 'T9%';
                INSERT INTO BMNOR2019 (CNO, PATIENT, JRMM, UDEPT, ADMOPD, ONO, UCODE, UNAME, SERIAL, JINRYOBI, BONIN, CHUNGGU, JANGAE, OPDCNT, TOTUNDER100, BONINUNDER100, CHUNGGUUNDER100) VALUES
                  ('T9001', '홍길동', 3, 1, 1, 1, 'J00', '감기', '1', 10000, 3000, 7000, 0, 1, 0, 0, 0),
                  ('T9002', '김영희', 3, 2, 0, 2, 'K35', '충수염', '2', 90000, 18000, 72000, 0, 0, 0, 0, 0);
                INSERT INTO BHNOR2019 (CNO, PATIENT, JRMM, UDEPT, ADMOPD, ONO, UCODE, UNAME, SERIAL, JINRYOBI, BONIN, CHUNGGU, JANGAE, OPDCNT, TOTUNDER100, BONINUNDER100, CHUNGGUUNDER100) VALUES
                  ('T9003', '박노인', 3, 3, 1, 3, 'I10', '고혈압', '3', 20000, 0, 20000, 0, 1, 0, 0, 0);");
            Start("doctor");
            ChooseMonth("청구통계", "월별청구서", 2019, 3);
            // The 외래/입원 combo's item index is the enOutIn value, so 외래 is chosen by enum.
            Get<ComboBox>("cbxOI").SelectedIndex = (int)enOutIn.Out;
            Call("OnSearch", null, EventArgs.Empty);

            Form child = fm.MdiChildren.Single(c => !c.IsDisposed);
            DataTable[] tables = FormField<DataTable[]>(child, "m_Tables");
            string[] keys = FormField<string[]>(child, "m_Keys");
            C1.Win.C1FlexGrid.C1FlexGrid grid1 = FStatFixture.Find<C1.Win.C1FlexGrid.C1FlexGrid>(child, "grid1");
            C1.Win.C1FlexGrid.C1FlexGrid grid2 = FStatFixture.Find<C1.Win.C1FlexGrid.C1FlexGrid>(child, "grid2");
            grid1.Row = grid1.Rows.Fixed;
            // The key is taken from the current column as well as the row, so Col must be set
            // before the double-click.
            grid1.Col = grid1.Cols["BOHO"].Index;
            DoubleClick(child, 0);
            Assert.AreEqual("2", keys[0], "외래 보호");
            // The BOHO column sets key 2 and lists only the BHNOR2019 claim, I10.
            Assert.AreEqual(new[] { "I10" }, tables[1].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["UCODE"]).Trim()).ToArray());

            grid1.Col = grid1.Cols["AP"].Index;
            DoubleClick(child, 0);
            // Any other column, here AP, sets key 0 and lists the BMNOR2019 claims. K35 has ADMOPD
            // 0 and is dropped while 외래 is chosen, leaving J00.
            Assert.AreEqual("0", keys[0], "외래 보험: the inpatient claim is not listed");
            Assert.AreEqual(new[] { "J00" }, tables[1].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["UCODE"]).Trim()).ToArray());
            grid2.Row = grid2.Rows.Fixed;
            // Double-clicking the J00 code row at level 1 lists its statement, T9001's, in table
            // 2.
            DoubleClick(child, 1);
            Assert.AreEqual(new[] { "T9001" }, tables[2].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["CNO"])).ToArray());
        }

        /// <summary>A field of the statistic form's base (frmGridBase).</summary>
        static T FormField<T>(Form child, string name)
        {
            // GetField on the derived type doesn't return private fields of a base class, so the
            // lookup goes to BaseType. That works only while the field is declared on the direct
            // base.
            return (T)child.GetType().BaseType.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(child);
        }

        /// <summary>The user double-clicks the current row of the form's grid at that level.</summary>
        static void DoubleClick(Form child, int level)
        {
            // Level 0 stands for the first grid and 1 for the second. The handler reads that
            // grid's current Row and Col, which the caller sets first.
            child.GetType().BaseType.GetMethod("OnGridDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(child, new object[] { level });
        }

        /// <summary>
        /// Yields every node, each before its children, lazily and recursively.
        /// </summary>
        static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode c in All(n.Nodes)) yield return c;
            }
        }

        [Test]
        public void Choosing_AnEvaluationGroup_OpensItsDefaultStatisticWithTheListButton()
        {
            Start("doctor");
            Call("ShowCode", "적정성평가");
            TreeView tree = Get<TreeView>("trView");
            Choose(tree, Node(tree.Nodes, "당뇨병 적정성평가"));
            // A group node opens its default statistic, here evaldia.
            Assert.AreEqual(enSubject.evaldia, Condi.StatId, string.Join("|", FStatFixture.Messages));
            Assert.IsTrue(Get<Button>("btnEvaList").Visible);
            // For evaluation statistics the period unit offers only month and year.
            Assert.AreEqual(new[] { "달", "년" }, Get<ComboBox>("cbxDura").Items.Cast<string>().ToArray());
        }

        // ---- period navigation and the clinic sub-filter ----

        [Test]
        public void Period_PreviousAndNextMoveByTheChosenUnit()
        {
            Start("doctor");
            DateTimePicker d1 = Get<DateTimePicker>("dateTimePicker1"), d2 = Get<DateTimePicker>("dateTimePicker2");
            ComboBox dura = Get<ComboBox>("cbxDura");
            dura.SelectedItem = "달";
            d1.Value = new DateTime(2024, 5, 15);
            d2.Value = new DateTime(2024, 5, 15);
            // Setting either date under the 달 unit snaps the range to the whole month, 1 to 31 May
            // 2024.
            Assert.AreEqual(new DateTime(2024, 5, 1), d1.Value.Date);
            Assert.AreEqual(new DateTime(2024, 5, 31), d2.Value.Date);
            Call("OnAgo", null, EventArgs.Empty);
            // OnAgo steps back one month: May 1 to 31 becomes April 1 to 30.
            Assert.AreEqual(new DateTime(2024, 4, 1), d1.Value.Date);
            Assert.AreEqual(new DateTime(2024, 4, 30), d2.Value.Date);
            dura.SelectedItem = "주";
            DateTime weekStart = d1.Value.Date;
            Call("OnNext", null, EventArgs.Empty);
            // Under 주 the step is seven days from the current start.
            Assert.AreEqual(weekStart.AddDays(7), d1.Value.Date);
        }

        [Test]
        public void ClinicFilter_ListsTheRoomsDoctorsAndSubjectsOfTheUsersClinic()
        {
            Start("doctor");
            ComboBox cli = Get<ComboBox>("cbxCli"), sub = Get<ComboBox>("cbxClisub");
            // 진료실별 lists the clinic's two rooms.
            cli.SelectedItem = "진료실별";
            Assert.IsTrue(sub.Enabled);
            Assert.AreEqual(2, sub.Items.Count);
            cli.SelectedItem = "담당의별";
            // 담당의별 lists the one doctor: shown as 김의사, with the user id doctor as its value.
            Assert.AreEqual(1, sub.Items.Count);
            Assert.AreEqual("김의사", sub.Text);
            Assert.AreEqual("doctor", Convert.ToString(sub.SelectedValue));
            cli.SelectedItem = "전체";
            // 전체 needs no sub-filter, so the combo is disabled.
            Assert.IsFalse(sub.Enabled);
        }

        // ---- favourites ----

        [Test]
        public void Favourites_RegisterRenameRestoreDelete()
        {
            Start("doctor");
            TreeView tree = Get<TreeView>("trView");
            Choose(tree, Node(tree.Nodes, "입원환자현황"));
            // Answers are taken in order. The Yes must be queued ahead of the frmFavorite OK,
            // since the message box comes first.
            FStatFixture.Answers.Enqueue(FStatFixture.MessageBox("Yes"));
            FStatFixture.Answers.Enqueue(f => Click(f, "frmFavorite", "btnOk"));
            Call("OnFavorite", null, EventArgs.Empty);
            // 입원환자현황 is stored as STATID 5.
            Assert.AreEqual("1", Sql("SELECT COUNT(*) FROM STATFAVORITE WHERE USERID = 'doctor' AND STATID = 5"));

            TreeView fav = Get<TreeView>("trViewfav");
            Assert.AreEqual("인원통계", fav.Nodes[0].Text);
            fav.SelectedNode = fav.Nodes[0].Nodes[0];
            // Renames through the same frmFavorite dialog. Returning false for any other form
            // leaves the answer queued.
            FStatFixture.Answers.Enqueue(f => { if (f.Name != "frmFavorite") return false; FStatFixture.Find<TextBox>(f, "tbSubName").Text = "내 입원통계"; return Click(f, "frmFavorite", "btnOk"); });
            Call("OnmnuRename", null, EventArgs.Empty);
            Assert.AreEqual("내 입원통계", Sql("SELECT FAVSUBNAME FROM STATFAVORITE WHERE USERID = 'doctor'"));

            FStatFixture.Answers.Enqueue(FStatFixture.MessageBox("Yes"));
            // After Yes, the favourite gets back the statistic's own name.
            Call("OnmnuOriName", null, EventArgs.Empty);
            Assert.AreEqual("입원환자현황", Sql("SELECT FAVSUBNAME FROM STATFAVORITE WHERE USERID = 'doctor'"));

            // With the favourites tab selected, the same OnFavorite removes the selected favourite
            // after Yes instead of adding one.
            Get<TabControl>("tabControl1").SelectedIndex = 1;
            fav.SelectedNode = fav.Nodes[0].Nodes[0];
            FStatFixture.Answers.Enqueue(FStatFixture.MessageBox("Yes"));
            Call("OnFavorite", null, EventArgs.Empty);
            Assert.AreEqual("0", Sql("SELECT COUNT(*) FROM STATFAVORITE WHERE USERID = 'doctor'"));
        }

        /// <summary>
        /// Returns false for any other form so the answer stays queued for its own dialog.
        /// </summary>
        static bool Click(Form f, string formName, string button)
        {
            if (f.Name != formName) return false;
            FStatFixture.Find<Button>(f, button).PerformClick();
            return true;
        }

        /// <summary>
        /// Returns the query's result as text, as the assertions compare it.
        /// </summary>
        static string Sql(string sql) { return TestDatabase.Sql(sql); }

        // ---- finding a statistic ----

        [Test]
        public void Find_ByStatisticNameAndByColumnName()
        {
            Start("doctor");
            // Searching by statistic name for 세무 finds the two tax statistics under 수입통계.
            Get<RadioButton>("rbtnStat").Checked = true;
            Get<TextBox>("tbSer").Text = "세무";
            Call("OnSerCon", null, EventArgs.Empty);
            TreeView ser = Get<TreeView>("trViewSer");
            Assert.AreEqual("수입통계", ser.Nodes[0].Text);
            Assert.That(ser.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text), Is.EquivalentTo(new[] { "월별세무통계", "연별세무통계" }));

            // Searching by column name finds the statistic that has a 총진료대기 column.
            Get<RadioButton>("rbtnCont").Checked = true;
            Get<TextBox>("tbSer").Text = "총진료대기";
            Call("OnSerCon", null, EventArgs.Empty);
            Assert.IsNotNull(Node(ser.Nodes, "진료대기시간"));

            Choose(ser, Node(ser.Nodes, "진료대기시간"));
            // A node chosen in the search tree opens its statistic as a node from the main tree
            // does.
            Assert.AreEqual(enSubject.JrWaitManual, Condi.StatId);
        }

        // ---- user-defined statistics ----

        [Test]
        public void UserStatistics_AddModifyDelete()
        {
            // Both drugs contain 테스트 in their name, so the search in frmUserStat finds exactly
            // these two.
            TestDatabase.Sql("DELETE FROM SUGACODE WHERE UCODE IN ('T1001', 'T1002'); INSERT INTO SUGACODE (UCODE, KNAME, DRUG) VALUES ('T1001', '테스트정', 1), ('T1002', '테스트캡슐', 1);");
            Start("doctor");
            // In the 사용자 category, OnFavorite opens frmUserStat to define a new statistic.
            Call("ShowCode", "사용자");
            FStatFixture.Answers.Enqueue(f =>
            {
                if (f.Name != "frmUserStat") return false;
                FStatFixture.Find<TextBox>(f, "tbTitle").Text = "테스트 약품";
                FStatFixture.Find<TextBox>(f, "tbFind").Text = "테스트";
                FStatFixture.Find<Button>(f, "btnFind").PerformClick();
                ListView found = FStatFixture.Find<ListView>(f, "lvFound");
                // Both found items are selected before Add, so both codes go into the title:
                // USTCODE gets two rows.
                found.Items[0].Selected = true;
                found.Items[1].Selected = true;
                FStatFixture.Find<Button>(f, "btnAdd").PerformClick();
                return Click(f, "frmUserStat", "btnOk");
            });
            Call("OnFavorite", null, EventArgs.Empty);
            // The one title of doctor's that is in use, the one just added.
            string titleId = Sql("SELECT TITLEID FROM USTNAME WHERE USERID = 'doctor' AND ISUSE = 1");
            Assert.AreEqual("2", Sql("SELECT COUNT(*) FROM USTCODE WHERE TITLEID = " + titleId));
            TreeView tree = Get<TreeView>("trView");
            TreeNode node = Node(tree.Nodes, "테스트 약품");
            // User statistics are tagged 44 and their title id.
            Assert.AreEqual("44&" + titleId, Convert.ToString(node.Tag));

            Choose(tree, node);
            Assert.AreEqual(enSubject.UsOrderManual, Condi.StatId);
            FStatFixture.Answers.Enqueue(f =>
            {
                if (f.Name != "frmUserStat") return false;
                FStatFixture.Find<TextBox>(f, "tbTitle").Text = "고친 약품";
                return Click(f, "frmUserStat", "btnOk");
            });
            // Changes only the title. The codes stay.
            Call("OnmnuUserModi", null, EventArgs.Empty);
            Assert.AreEqual("고친 약품", Sql("SELECT TITLENAME FROM USTNAME WHERE TITLEID = " + titleId));

            Choose(tree, Node(tree.Nodes, "고친 약품"));
            FStatFixture.Answers.Enqueue(FStatFixture.MessageBox("Yes"));
            Call("OnmnuUserDel", null, EventArgs.Empty);
            // Deleting keeps the USTNAME row with ISUSE 0 and removes the node from the tree.
            Assert.AreEqual("0", Sql("SELECT ISUSE FROM USTNAME WHERE TITLEID = " + titleId));
            Assert.IsNull(Node(tree.Nodes, "고친 약품"));
        }

        // ---- settings, evaluation list, hour options, about, exit ----

        [Test]
        public void Settings_SaveTheGroupsColumnRight()
        {
            Start("doctor");
            FStatFixture.Answers.Enqueue(f =>
            {
                if (f.Name != "frmConfig") return false;
                ComboBox stat = FStatFixture.Find<ComboBox>(f, "cbxStat");
                // Chooses statistic 1 and unchecks its first column before saving with OK. The
                // dialog is then closed by hand.
                stat.SelectedValue = 1;
                FStatFixture.Find<CheckedListBox>(f, "clbCols").SetItemChecked(0, false);
                FStatFixture.Find<Button>(f, "btnOk").PerformClick();
                f.Close();
                return true;
            });
            Call("OnConfig", null, EventArgs.Empty);
            // The lowest COLID of statistic 1 for group 1 must now be AUTH 0. The next line sets
            // it back for later tests.
            Assert.AreEqual("0", Sql("SELECT AUTH FROM STATAUTH WHERE STATID = 1 AND GROUPID = 1 ORDER BY COLID LIMIT 1"));
            TestDatabase.Sql("UPDATE STATAUTH SET AUTH = 1 WHERE STATID = 1;");
        }

        [Test]
        public void EvaluationList_ShowsThePartsIngredients()
        {
            // Replaces all evaluation entries with three: one under PART 0 and two under PART 1.
            TestDatabase.Sql("DELETE FROM EVALUATION; INSERT INTO EVALUATION (CINGCODE, G, PART, SUB) VALUES ('111', 'A', '0', ''), ('222', 'B', '1', ''), ('333', 'B', '1', '');");
            Start("doctor");
            Call("ShowCode", "적정성평가");
            TreeView tree = Get<TreeView>("trView");
            Choose(tree, Node(tree.Nodes, "당뇨병 적정성평가"));
            // Stays -1 when the dialog never opens, which fails the assertion.
            int rows = -1;
            FStatFixture.Answers.Enqueue(f =>
            {
                if (f.Name != "frmEvaList") return false;
                rows = FStatFixture.Find<DataGridView>(f, "gridEva").Rows.Count;
                f.Close();
                return true;
            });
            Call("OnEvaList", null, EventArgs.Empty);
            Assert.AreEqual(2, rows);
        }

        [Test]
        public void HourOptions_AreKeptPerUser()
        {
            Start("doctor");
            TreeView tree = Get<TreeView>("trView");
            Choose(tree, Node(tree.Nodes, "시간대별환자현황"));
            ComboBox add1 = Get<ComboBox>("cbxAdd1");
            Assert.IsTrue(add1.Visible);
            // Text and SelectedItem are both set so the selection-change handler runs with the new
            // hour.
            add1.Text = "08 시";
            add1.SelectedItem = "08 시";
            // The start hour is saved per user under StatTimeStart and read back with 09 시 as the
            // default.
            Assert.AreEqual("08 시", new UBOptManager("doctor", "FINALE").ReadString("StatTimeStart", "09 시"));
        }

        [Test]
        public void About_ShowsTheProgramHospitalAndUser()
        {
            Start("doctor");
            string text = null;
            FStatFixture.Answers.Enqueue(f =>
            {
                // The about box is matched by its title. Its first label holds the program,
                // hospital and user.
                if (!f.Text.StartsWith("정보")) return false;
                text = f.Controls.OfType<Label>().First().Text;
                f.Close();
                return true;
            });
            Call("OnAbout", null, EventArgs.Empty);
            StringAssert.Contains("FStat.exe", text);
            StringAssert.Contains("테스트병원", text);
            StringAssert.Contains("doctor", text);
        }

        [Test]
        public void Exit_AsksAndCloses()
        {
            Start("doctor");
            FStatFixture.Answers.Enqueue(FStatFixture.MessageBox("Yes"));
            // OnExit asks with Close_FnStat, and Yes closes and disposes the window.
            Call("OnExit", null, EventArgs.Empty);
            Assert.IsTrue(fm.IsDisposed);
            Assert.That(FStatFixture.Messages, Has.Some.EqualTo(YSRMsgStr.Close_FnStat));
        }
    }
}
