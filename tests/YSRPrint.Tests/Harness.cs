using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using C1.Win.C1FlexGrid;
using NPOI.HSSF.UserModel;
using NorlaDor.ALROMEX.FStatCtrl;
using NorlaDor.YSR.YSRComClass;
using NorlaDor.YSR.YSRPrint;
using NUnit.Framework;
using ARViewer = DataDynamics.ActiveReports.Viewer.Viewer;

namespace YSRPrint.Tests
{
    /// <summary>What the tests drive the reports with: 006's call, the windows it opens, known rows.</summary>
    static class Harness
    {
        public const string User = "RPTUSER";

        /// <summary>Runs <paramref name="action"/> (which opens modal windows); each modal window that shows is handed to <paramref name="onWindow"/>, which closes it.</summary>
        public static void Run(Action action, Action<Form> onWindow)
        {
            HashSet<Form> seen = new HashSet<Form>();
            Exception failure = null;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        if (f.Visible && f.Modal && seen.Add(f))
                            // Handled after the tick, so that a window it opens is seen by the next ticks.
                            f.BeginInvoke(new Action(() =>
                            {
                                try { onWindow(f); }
                                catch (Exception ex) { failure = failure ?? ex; f.Close(); }
                            }));
                };
                timer.Start();
                action();
                timer.Stop();
            }
            if (failure != null) throw failure;
        }

        /// <summary>The statistic's form as frmMain opens it (<paramref name="grids"/> grids), searched as frmMain runs it.</summary>
        public static frmGridBase Search(enSubject stat, int grids, string user, string start, string end, string tagId)
        {
            YSRStatSearchCondi c = new YSRStatSearchCondi { StatId = stat, UserId = user, StartDate = start, EndDate = end, TagId = tagId };
            Search_Condi preset = c.FindStatId(stat);
            c.Duration = preset.Duration;
            c.SubCols1 = preset.SubCol1;
            c.SubCols2 = preset.SubCol2;
            frmGridBase f = grids == 3 ? (frmGridBase)new frmThreeGrid(stat, user) : new frmTwoGrid(stat, user);
            f.Show();
            f.Execute(c);
            Application.DoEvents();
            return f;
        }

        /// <summary>The user double-clicks the row of grid <paramref name="level"/> whose column holds the value; the grid below, if any.</summary>
        public static C1FlexGrid DoubleClick(Form form, int level, string column, string value)
        {
            C1FlexGrid grid = (C1FlexGrid)form.Controls.Find("grid" + level, true).Single();
            grid.Row = Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed)
                .First(r => Convert.ToString(((DataRowView)grid.Rows[r].DataSource)[column]) == value);
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { EventArgs.Empty });
            Application.DoEvents();
            return form.Controls.Find("grid" + (level + 1), true).OfType<C1FlexGrid>().SingleOrDefault();
        }

        /// <summary>The form's 출력: the preview's document (null if no preview opened).</summary>
        public static DataDynamics.ActiveReports.Document.Document Preview(Form form)
        {
            DataDynamics.ActiveReports.Document.Document doc = null;
            Button print = Find<Button>(form).Single(b => b.Text == YSRMsgStr.Print);
            Run(() => print.PerformClick(), f =>
            {
                if (f is fPrinter p) doc = Viewer(p).Document;
                f.Close();
            });
            return doc;
        }

        /// <summary>The preview window's viewer.</summary>
        public static ARViewer Viewer(Form preview)
        {
            return Find<ARViewer>(preview).Single();
        }

        public static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T t) yield return t;
                foreach (T inner in Find<T>(c)) yield return inner;
            }
        }

        /// <summary>Every text drawn on the document's pages.</summary>
        public static List<string> Texts(DataDynamics.ActiveReports.Document.Document doc)
        {
            return doc.Pages.SelectMany(p => p.Items).Where(i => !string.IsNullOrEmpty(i.Text)).Select(i => i.Text).ToList();
        }

        /// <summary>Answers the print dialog: print to a file (no printer here).</summary>
        public static void PrintToFile(Form f)
        {
            Find<CheckBox>(f).First(c => c.Text.Contains("fil")).Checked = true;
            Find<Button>(f).First(b => b.Text == "OK").PerformClick();
        }

        /// <summary>Answers a save dialog with a file name.</summary>
        public static void SaveAs(Form f, string file)
        {
            Harness.Find<ComboBox>(f).First(c => c.Text != "" && !c.Text.Contains("*")).Text = file;
            Harness.Find<Button>(f).First(b => b.Text == "Save").PerformClick();
        }

        /// <summary>The first sheet's cells, '|' between cells and a line per row.</summary>
        public static string SheetText(string file)
        {
            using (FileStream fs = File.OpenRead(file))
            {
                HSSFWorkbook book = new HSSFWorkbook(fs);
                var sheet = book.GetSheetAt(0);
                StringBuilder sb = new StringBuilder();
                for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
                {
                    var row = sheet.GetRow(r);
                    if (row != null) foreach (var c in row.Cells) sb.Append(c.ToString()).Append('|');
                    sb.Append('\n');
                }
                return sb.ToString();
            }
        }

        static List<string> columns;

        /// <summary>
        /// Known rows for any report: a column for every cell name the layouts bind (with and without
        /// its lbl/tb prefix) and every checkup column name, row r holding "R{r}C{c}" in column c.
        /// </summary>
        public static DataTable Rows(int count)
        {
            if (columns == null)
            {
                SortedSet<string> names = new SortedSet<string>(StringComparer.OrdinalIgnoreCase) { "TRCODE", "CGCODE", "KNAME" };
                System.Reflection.Assembly asm = typeof(ubCRpt).Assembly;
                foreach (string res in asm.GetManifestResourceNames().Where(n => n.EndsWith(".rpx")))
                {
                    XmlDocument xml = new XmlDocument();
                    using (Stream s = asm.GetManifestResourceStream(res)) xml.Load(s);
                    foreach (XmlElement e in xml.SelectNodes("//Section/*[self::Label or self::TextBox]"))
                    {
                        string n = e.GetAttribute("Name").ToUpperInvariant();
                        names.Add(n);
                        foreach (string p in new[] { "LBL", "LB", "TB" })
                            if (n.StartsWith(p) && n.Length > p.Length) { names.Add(n.Substring(p.Length)); break; }
                    }
                }
                // The checkup reports bind to the column names kept as constants.
                Stack<Type> types = new Stack<Type>(new[] { typeof(global::YSRComClass.Constants.CheckupConstants) });
                while (types.Count > 0)
                {
                    Type type = types.Pop();
                    foreach (Type n in type.GetNestedTypes()) types.Push(n);
                    foreach (var f in type.GetFields().Where(f => f.IsLiteral && f.FieldType == typeof(string))) names.Add((string)f.GetRawConstantValue());
                }
                columns = names.ToList();
            }
            DataTable t = new DataTable("REPORT");
            foreach (string c in columns) t.Columns.Add(c, typeof(string));
            for (int r = 0; r < count; r++)
                t.Rows.Add(columns.Select((c, i) => (object)("R" + r + "C" + i)).ToArray());
            return t;
        }

        public static YSRStatSearchCondi Condi(enSubject stat)
        {
            return new YSRStatSearchCondi
            {
                StatId = stat, UserId = User, UserName = "보고서", StartDate = "2024-03-01", EndDate = "2024-03-31",
                StandDate = "2024-03-31", TagId = "1&1", OutIn = enOutIn.All,
            };
        }

        /// <summary>
        /// The holder 006 builds for a report key: (table, condition, sub caption). 006's sub captions
        /// are the chosen upper row: a date first, parts split by "¿", "|", "/" or ",".
        /// </summary>
        public static object Holder(Type holder, DataTable table, enSubject stat)
        {
            return Activator.CreateInstance(holder, table, Condi(stat), "2024-03-05¿내원일¿1¿테스트처방|2024-03-05/1|테스트약품, 합계|1|1");
        }
    }
}
