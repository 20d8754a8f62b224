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
            TreeView tree = Get<TreeView>("trView");
            Choose(tree, Node(tree.Nodes, "입원료차등제통계"));
            Get<DateTimePicker>("dateTimePicker1").Value = new DateTime(2017, 3, 1);
            Get<DateTimePicker>("dateTimePicker2").Value = new DateTime(2017, 3, 31);
            Call("OnSearch", null, EventArgs.Empty);
            Form child = fm.MdiChildren.Single(c => !c.IsDisposed);
            C1FlexGrid grid = FStatFixture.Find<C1FlexGrid>(child, "grid1");
            grid.SyncView();

            string[] cols = { "JSDATE", "UDEPT12", "UDEPT34", "DAYTIMEUDEPT12" };
            Assert.AreEqual(new[] { "기간", "입원환자수", "입원환자수", "낮병동입원환자수" }, cols.Select(c => grid.View.Columns[grid.Cols[c].Index].HeaderText).ToArray());
            Assert.AreEqual(new[] { "기간", "건강보험", "의료급여", "건강보험" }, cols.Select(c => grid.GetDataDisplay(1, grid.Cols[c].Index)).ToArray());
        }
    }
}
