// FStat statistics whose grids have two header rows (group names over sub-captions), searched through frmMain.
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using NUnit.Framework;

namespace NorlaDor.YSR.FStat
{
    public partial class FStatJobTests
    {
        // 입원료차등제통계: the manager writes its header rows, then binds the filled table again; the grid shows them.
        [Test]
        public void AdmGrade_ShowsTheTwoHeaderRowsItsManagerWrites()
        {
            TestDatabase.Sql(@"
DELETE FROM PATIENT WHERE CNO = 'HD1'; INSERT INTO PATIENT (CNO, PATIENT, GENDER) VALUES ('HD1', '가입원', 'M');
DELETE FROM ADM WHERE CNO = 'HD1'; DELETE FROM JSI2017 WHERE CNO = 'HD1';
INSERT INTO ADM (ADMNO, CNO, IWDATE, TWDATE, UDEPT, DOCTORUID, JINRYOSIL, WARD, ROOMNO) VALUES (917001, 'HD1', '2017-03-02', '2017-03-03', 1, 'doctor', '1', '101', '1');
INSERT INTO JSI2017 (WNO, CNO, JSDATE, DOCTORUID, ADMNO, JINRYOSIL, UDEPT) VALUES (17001, 'HD1', '2017-03-02', 'doctor', 917001, '1', 1), (17002, 'HD1', '2017-03-03', 'doctor', 917001, '1', 1);");
            Start("doctor");
            ChooseMonth("인원통계", "입원료차등제통계", 2017, 3);
            Call("OnSearch", null, EventArgs.Empty);
            Form child = fm.MdiChildren.Single(c => !c.IsDisposed);
            C1FlexGrid grid = FStatFixture.Find<C1FlexGrid>(child, "grid1");
            grid.SyncView();

            string[] cols = { "JSDATE", "UDEPT12", "UDEPT34", "DAYTIMEUDEPT12" };
            Assert.AreEqual(new[] { "기간", "입원환자수", "입원환자수", "낮병동입원환자수" }, cols.Select(c => grid.View.Columns[grid.Cols[c].Index].HeaderText).ToArray());
            Assert.AreEqual(new[] { "기간", "건강보험", "의료급여", "건강보험" }, cols.Select(c => grid.GetDataDisplay(1, grid.Cols[c].Index)).ToArray());
        }

        // 진료대기시간: a day's patients; the manager writes header texts by position, then sets each column's caption
        // (C1: the text of its header cell), so each column shows its own caption.
        [Test]
        public void WaitTime_DaysPatientsShowTheirColumnsCaptions()
        {
            TestDatabase.Sql(@"
DELETE FROM PATIENT WHERE CNO = 'HD2'; INSERT INTO PATIENT (CNO, PATIENT, GENDER) VALUES ('HD2', '나대기', 'F');
DELETE FROM JSO2017 WHERE CNO = 'HD2'; DELETE FROM TSTIMEO2017 WHERE WNO = 17101;
INSERT INTO JSO2017 (WNO, CNO, JSDATE, JSTIME, JINTIME, CHOJAE, DOCTORUID, JINRYOSIL, UDEPT) VALUES (17101, 'HD2', '2017-03-06', '09:00', '09:10', '1', 'doctor', '1', 1);
INSERT INTO TSTIMEO2017 (ID, WNO, SUNABDATE, SUNABTIME) VALUES (17101, 17101, '2017-03-06', '09:40');");
            Start("doctor");
            ChooseMonth("진료통계", "진료대기시간", 2017, 3);
            Call("OnSearch", null, EventArgs.Empty);
            Form child = fm.MdiChildren.Single(c => !c.IsDisposed);
            C1FlexGrid grid1 = FStatFixture.Find<C1FlexGrid>(child, "grid1"), grid2 = FStatFixture.Find<C1FlexGrid>(child, "grid2");
            grid1.Row = grid1.Rows.Fixed;
            DoubleClick(child, 0);
            grid2.SyncView();

            Assert.AreEqual("HD2", grid2[grid2.Rows.Fixed, grid2.Cols["CNO"].Index]);
            Assert.AreEqual(new[] { "차트번호", "수진자명" }, new[] { "CNO", "PATIENT" }.Select(c => grid2.View.Columns[grid2.Cols[c].Index].HeaderText).ToArray());
        }
    }
}
