/*
 * Seeds the sample database plus two reservation rows, opens the main window, picks a statistic
 * from its tree and searches a date range. It then previews and exports the rows of the resulting
 * MDI child, answering each window that opens along the way. The same shared `fm` is used
 * throughout, and the finally block closes it even when an assertion fails. Non-public handlers
 * are reached through `Call`, and `All` lets the tree lookup match nodes at any depth.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NorlaDor.ALROMEX.FStat;
using NorlaDor.YSR.YSRPrint;
using NUnit.Framework;

namespace YSRPrint.Tests
{
    /// <summary>Print and Excel from a statistic's form of the main window, as the user reaches them.</summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class MainWindowTests
    {
        [Test]
        public void StatisticsFormPreviewsAndExportsItsRows()
        {
            // The sample script runs first. The next batch deletes R0001 and R0002 before
            // inserting them, so reruns against the same database do not fail on or duplicate
            // those rows. `ADD COLUMN IF NOT EXISTS` tolerates a SCHED table that already has
            // SCHECK.
            TestDatabase.Sql(File.ReadAllText(Path.Combine(TestDatabase.RepoRoot, "tests", "FStat.Tests", "FStatSample.sql")));
            TestDatabase.Sql(@"ALTER TABLE SCHED ADD COLUMN IF NOT EXISTS SCHECK integer;
                DELETE FROM SCHED WHERE CNO IN ('R0001', 'R0002'); DELETE FROM PATIENT WHERE CNO IN ('R0001', 'R0002');
                INSERT INTO PATIENT (CNO, PATIENT) VALUES ('R0001', '홍길동'), ('R0002', '김영희');
                INSERT INTO SCHED (CNO, PATIENT, SDATE, SCHECK, JINRYOSIL) VALUES
                  ('R0001', '홍길동', '2024-05-10', 1, '1'), ('R0002', '김영희', '2024-05-10', 0, '1');");
            // This is declared outside the try so the finally block can close and dispose the
            // window.
            frmMain fm = null;
            // `Application.DoEvents` processes pending messages after `Show`, so the controls
            // exist before `Controls.Find`. Any window reported during startup is closed.
            Harness.Run(() => { fm = new frmMain("doctor"); fm.Show(); Application.DoEvents(); }, f => f.Close());
            try
            {
                // `Find` with `searchAllChildren` true searches nested containers. Indexing `[0]`
                // throws if no control has that name.
                TreeView tree = (TreeView)fm.Controls.Find("trView", true)[0];
                // `First` throws if no node at any depth carries this text.
                TreeNode node = All(tree.Nodes).First(n => n.Text == "예약환자통계");
                tree.SelectedNode = node;
                // The select handler is invoked directly, with `ByMouse` arguments shaped like a
                // user click.
                Call(fm, "trViewAfterSelect", tree, new TreeViewEventArgs(node, TreeViewAction.ByMouse));
                ((DateTimePicker)fm.Controls.Find("dateTimePicker1", true)[0]).Value = new DateTime(2024, 5, 1);
                ((DateTimePicker)fm.Controls.Find("dateTimePicker2", true)[0]).Value = new DateTime(2024, 5, 31);
                // The range 2024-05-01 to 2024-05-31 brackets the 2024-05-10 rows inserted above.
                Call(fm, "OnSearch", null, EventArgs.Empty);
                // `Single` throws unless the search left exactly one live child form.
                Form child = fm.MdiChildren.Single(c => !c.IsDisposed);

                string text = null, other = null;
                // An `fPrinter` has its document text joined with "|" and is closed by its own
                // button. Any other window's title lands in `other`, which fails the next
                // assertion.
                Harness.Run(() => Call(child, "OnPrint", null, EventArgs.Empty), f =>
                {
                    if (f is fPrinter p) { text = string.Join("|", Harness.Texts(Harness.Viewer(p).Document)); p.bt_Close.PerformClick(); }
                    else { other = f.Text; f.Close(); }
                });
                Assert.IsNull(other);
                StringAssert.Contains("예약환자통계", text);
                StringAssert.Contains("2024-05-10", text);

                // A fixed temp path is deleted first, so `SheetText` reads only this export.
                // `File.Delete` does not throw when the file is absent.
                string file = Path.Combine(Path.GetTempPath(), "ysrprint-main.xls");
                File.Delete(file);
                Harness.Run(() => Call(child, "OnExcel", null, EventArgs.Empty), f =>
                {
                    // The memo box gets a reason and OK before the save dialog is answered with
                    // the temp path.
                    if (f is frmPrivacyMemo m) { m.Controls.Find("tBPrivacyMemo", true)[0].Text = "점검"; ((Button)m.Controls.Find("btnOK", true)[0]).PerformClick(); }
                    else if (f.Text == "Save As") Harness.SaveAs(f, file);
                    else { other = f.Text; f.Close(); }
                });
                Assert.IsNull(other);
                StringAssert.Contains("2024-05-10", Harness.SheetText(file));
            }
            finally
            {
                // Closing asks whether to quit: yes.
                Harness.Run(() => fm.Close(), f => f.Controls.OfType<Button>().First().PerformClick());
                // `Dispose` follows the confirmed `Close`, releasing the form even if closing was
                // declined.
                fm.Dispose();
            }
        }

        /// <summary>
        /// The search walks from the runtime type up through each base type with `DeclaredOnly`,
        /// because `GetMethod` with `NonPublic` does not return private methods declared on a base
        /// class. The first match is invoked, and its return value, or null for void, is passed
        /// back.
        /// </summary>
        static object Call(object target, string name, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (m != null) return m.Invoke(target, args);
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }

        /// <summary>
        /// Yields nodes depth-first, each parent before its descendants, so nested nodes are
        /// visible to LINQ queries.
        /// </summary>
        static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode c in All(n.Nodes)) yield return c;
            }
        }
    }
}
