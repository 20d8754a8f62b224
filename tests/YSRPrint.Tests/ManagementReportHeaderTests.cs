/*
 * Runs the daily management report for a single day through `frmOpRep.Execute` and checks the
 * viewer's text holds that date. Any window opening during the run has its title captured and
 * fails the test.
 */
using System.Linq;
using NorlaDor.ALROMEX.FStatCtrl;
using NorlaDor.YSR.YSRComClass;
using NUnit.Framework;
using ARViewer = DataDynamics.ActiveReports.Viewer.Viewer;

namespace YSRPrint.Tests
{
    /// <summary>The management report as frmOpRep shows it: the page header names the day asked for.</summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class ManagementReportHeaderTests
    {
        [Test]
        public void DailyReportHeaderShowsTheDay()
        {
            YSRStatSearchCondi condi = Harness.Condi(enSubject.MnDayManual);
            // Start and end are the same date, so the report covers only that day and its header
            // must show it.
            condi.StartDate = condi.EndDate = "2013-03-04";
            using (frmOpRep form = new frmOpRep(enSubject.MnDayManual, Harness.User))
            {
                string message = null;
                Harness.Run(() => form.Execute(condi), f => { message = f.Text; f.Close(); });
                Assert.IsNull(message);
                ARViewer viewer = Harness.Find<ARViewer>(form).Single();
                CollectionAssert.Contains(Harness.Texts(viewer.Document), "2013-03-04");
            }
        }
    }
}
