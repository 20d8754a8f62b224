// FStat jobs on visits and checkups of May 2018 (patients 09180…): the 진료과별 clinic filter through its
// combo, and the grids showing text columns (chart, resident and phone numbers, years) as their text.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using NUnit.Framework;

namespace NorlaDor.YSR.FStat
{
    public partial class FStatJobTests
    {
        /// <summary>
        /// Wipes and re-inserts every row this file uses (patients whose CNO starts with 09180,
        /// visits and their totals and diagnoses with WNO 18001 to 18099, checkups of those
        /// patients), so the seed can run before each test and again without hitting duplicate
        /// keys.
        /// </summary>
        static void SeedMay2018()
        {
            // Room 1, subject 01, has two visits (I10 and J00) and room 2, subject 02, has one
            // (I10). Only 0918003's visit has KTFLAG 1, and that patient is also the one with a
            // checkup row dated the same day.
            TestDatabase.Sql(@"
DELETE FROM PATIENT WHERE CNO LIKE '09180%'; DELETE FROM PATIENT1 WHERE CNO LIKE '09180%';
INSERT INTO PATIENT (CNO, PATIENT, GENDER, BIRTHDAY, PREGI, TEL, ADDRESS, UDEPT) VALUES
  ('0918001', '오월일', 'M', '1950-03-10', '5003101234567', '0215550001', '서울', 1),
  ('0918002', '오월이', 'F', '1953-07-01', '5307012234567', '0215550002', '부산', 1),
  ('0918003', '오월삼', 'M', '1980-03-10', '8003101234567', '0215550003', '대구', 1);
INSERT INTO PATIENT1 (CNO, TEL2) VALUES ('0918001', '01091800001'), ('0918002', '01091800002'), ('0918003', '01091801234');
-- visits: room 1 (내과) 0918001 I10 and 0918003 J00 (checkup reception), room 2 (신경과) 0918002 I10
DELETE FROM JSO2018 WHERE CNO LIKE '09180%'; DELETE FROM DISO2018 WHERE WNO BETWEEN 18001 AND 18099; DELETE FROM TSUNABO2018 WHERE WNO BETWEEN 18001 AND 18099;
INSERT INTO JSO2018 (WNO, CNO, JSDATE, CHOJAE, DOCTORUID, JINRYOSIL, UDEPT, SUBJECT, AGE, KTFLAG) VALUES
  (18001, '0918001', '2018-05-03', '1', 'doctor', '1', 1, '01', '068세01개월', 0),
  (18002, '0918002', '2018-05-04', '1', 'doctor', '2', 1, '02', '064세10개월', 0),
  (18003, '0918003', '2018-05-07', '2', 'doctor', '1', 1, '01', '038세01개월', 1);
INSERT INTO TSUNABO2018 (WNO, TOTJINRYOBI, CHUNGGU, BONGY) VALUES (18001, 10000, 7000, 3000), (18002, 20000, 14000, 6000), (18003, 8000, 5600, 2400);
INSERT INTO DISO2018 (WNO, ONO, SCODE, KNAME) VALUES (18001, 0, 'I10', '본태성 고혈압'), (18002, 0, 'I10', '본태성 고혈압'), (18003, 0, 'J00', '급성 비인두염');
DELETE FROM CHECKUP WHERE PATIENTNUMBER LIKE '09180%';
INSERT INTO CHECKUP (ID, PATIENTNUMBER, CHECKUPDATE, CHECKUPYEAR, CHECKUPWORKPLACEAREATYPECODEID, CHECKUPSTATUSCODEID, CHECKUPCATEGORYTYPECODEID, STOMACHCANCERTYPECODEID, TOTJINRYOBI, BONINBUDAM) VALUES
  (18001, '0918003', '2018-05-07', 2018, 74, 45, 137, 131, 50000, 5000);");
        }

        // 진료과별 lists the subjects of the user's clinic (PCINFO.SUBJECT) by name; the chosen one keeps the visits of its rooms.
        [Test]
        public void ClinicFilter_BySubject_ListsTheClinicsSubjectsAndFiltersTheStatistic()
        {
            SeedMay2018();
            Start("doctor");
            ChooseMonth("진료통계", "연령별상병통계", 2018, 5);
            ComboBox cli = Get<ComboBox>("cbxCli"), sub = Get<ComboBox>("cbxClisub");
            // Picking 진료과별 refills cbxClisub with DataRowView items, so the names have to be read
            // from their display column rather than compared as strings.
            cli.SelectedItem = "진료과별";
            string[] subjects = sub.Items.Cast<DataRowView>().Select(r => Convert.ToString(r["display"])).ToArray();
            CollectionAssert.AreEquivalent(new[] { "내과", "신경과" }, subjects);
            // The sub combo holds rows, not strings, so the wanted item is chosen by its position
            // among the names.
            sub.SelectedIndex = Array.IndexOf(subjects, "신경과");
            Call("OnSearch", null, EventArgs.Empty);

            // m_Tables is declared on the statistic form's base; table 0 feeds the main grid.
            DataTable main = FormField<DataTable[]>(fm.MdiChildren.Single(c => !c.IsDisposed), "m_Tables")[0];
            // Expected trace: 신경과 is subject 02, whose only room is 2, whose only visit, 18002,
            // has I10, so a single I10 row with count 1 remains. The messages seen are joined into
            // the failure text so an error box explains an empty table.
            Assert.AreEqual(new[] { "I10 1" }, main.Rows.Cast<DataRow>().Select(r => r["SCODE"] + " " + r["PCNT"]).ToArray(), string.Join("|", FStatFixture.Messages));
        }

        // 검진현황: the year in the main grid and the lower grid's chart, resident and phone numbers show as their text.
        [Test]
        public void Checkups_ShowYearsAndChartResidentAndPhoneNumbersAsTheirText()
        {
            SeedMay2018();
            // The option row is deleted before it is inserted so a leftover row cannot duplicate
            // it. The finally removes it again so later tests see no checkup category.
            TestDatabase.Sql("DELETE FROM FOPTION WHERE SETUPSECT = 'Use Checkup Payment'; INSERT INTO FOPTION (SETUPSECT, SETUPVALUE) VALUES ('Use Checkup Payment', '1');");
            try
            {
                Start("doctor");
                ChooseMonth("검진통계", "검진현황", 2018, 5);
                Call("OnSearch", null, EventArgs.Empty);
                Form child = fm.MdiChildren.Single(c => !c.IsDisposed);
                C1FlexGrid grid1 = FStatFixture.Find<C1FlexGrid>(child, "grid1"), grid2 = FStatFixture.Find<C1FlexGrid>(child, "grid2");
                // Rows.Fixed is the index of the first data row below the header rows.
                // Double-clicking it at level 0 fills grid2 with that row's detail.
                grid1.Row = grid1.Rows.Fixed;
                DoubleClick(child, 0);
                // Lets the form finish filling and drawing grid2 before its cells are read.
                Application.DoEvents();

                Assert.AreEqual("2018", Shown(grid1, "CHECKUPDATE"));
                // The values are compared as text: read as numbers, 0918003 and 01091801234 would
                // lose their leading zero.
                Assert.AreEqual(new[] { "0918003", "8003101234567", "01091801234" },
                    new[] { "CNO", "REGISTRATIONNUMBERSUB", "MOBILEPHONENUMBERSUB" }.Select(c => Shown(grid2, c)).ToArray());
            }
            finally { TestDatabase.Sql("DELETE FROM FOPTION WHERE SETUPSECT = 'Use Checkup Payment';"); }
        }

        /// <summary>The text the grid shows in that column of its first data row.</summary>
        static string Shown(C1FlexGrid grid, string column)
        {
            // Reads the shown view, not the grid's data. Cells is indexed by the column's Index,
            // so a column moved on screen is still found.
            return Convert.ToString(grid.View.Rows[0].Cells[grid.Cols[column].Index].Value);
        }
    }
}
