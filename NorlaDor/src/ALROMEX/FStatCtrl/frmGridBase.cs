/*
 * The base view for statistics, with one to three stacked C1FlexGrids in which each level's
 * double-click fills the next level. Execute stores the condition, clears the lower levels and
 * keys, and fills grid 0 through StatQueryCom.MakeQuery. OnGridDoubleClick turns the clicked row
 * into a key with StatSubKey.Make, fills the next grid through MakeQuerySub1 or MakeQuerySub2, and
 * remembers the key in m_Keys. The toolbar buttons act on the active level through GetActive,
 * which also builds the subtitle. On closing, the main grid's column order and widths are written
 * to an ini file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using NorlaDor.YSR.FStatSearchCls;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.ALROMEX.FStatCtrl
{
    /// <summary>
    /// 통계 조회 화면의 바탕: 그리드 1-3개(주·부·세부). 조회하면 StatQueryCom.MakeQuery 로 첫 그리드를 채우고,
    /// 위 그리드의 줄을 두 번 누르면 그 줄로 아래 그리드(MakeQuerySub1/Sub2)를 채운다. 단추: 엑셀, 출력, 그래프, 외부파일.
    /// </summary>
    public class frmGridBase : Form
    {
        protected enSubject m_StatId;
        protected string m_UserId;
        protected YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Indexed by level, with the same length as m_Tables; m_Tables[i] stays null until that
        /// level has been filled.
        /// </summary>
        protected C1FlexGrid[] m_Grids;
        protected DataTable[] m_Tables;
        /// <summary>아래 그리드를 채운 줄의 열쇠 (0: 주 → 부, 1: 부 → 세부)</summary>
        protected string[] m_Keys = new string[2];
        /// <summary>
        /// The level the toolbar acts on; it is set by a click, a double-click, or the level a
        /// double-click just filled.
        /// </summary>
        private int m_ActiveGrid;
        private Label m_lblCount;

        protected frmGridBase(enSubject aStatId, string aUserId, int aGridCount, string aName)
        {
            m_StatId = aStatId;
            m_UserId = aUserId;
            Name = aName;
            Text = UBString.GetEnumDesc(aStatId);
            m_Grids = new C1FlexGrid[aGridCount];
            m_Tables = new DataTable[aGridCount];

            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32, Padding = new Padding(2) };
            bar.Controls.Add(MakeButton(YSRMsgStr.Excel, OnExcel));
            bar.Controls.Add(MakeButton(YSRMsgStr.Print, OnPrint));
            bar.Controls.Add(MakeButton(YSRMsgStr.Graph, OnGraph));
            bar.Controls.Add(MakeButton(YSRMsgStr.OutLayer, OnOutLayer));
            m_lblCount = new Label { AutoSize = true, Margin = new Padding(12, 8, 0, 0) };
            bar.Controls.Add(m_lblCount);

            Control body = null;
            // Builds the layout from the bottom up; with 3 grids, body becomes grid3, then
            // split(grid2, grid3), then split(grid1, split(grid2, grid3)).
            for (int i = aGridCount - 1; i >= 0; i--)
            {
                C1FlexGrid grid = new C1FlexGrid { Name = "grid" + (i + 1), Dock = DockStyle.Fill };
                // A per-iteration copy, because a for-loop variable is shared by all the lambdas;
                // without it every handler would see the final value of i.
                int level = i;
                grid.Click += (s, e) => m_ActiveGrid = level;
                grid.DoubleClick += (s, e) => { m_ActiveGrid = level; OnGridDoubleClick(level); };
                m_Grids[i] = grid;
                if (body == null) { body = grid; continue; }
                SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
                split.Panel1.Controls.Add(grid);
                split.Panel2.Controls.Add(body);
                body = split;
            }
            // The Fill body is added before the Top bar, so the bar takes its strip and the body
            // fills the rest.
            Controls.Add(body);
            Controls.Add(bar);
        }

        private static Button MakeButton(string aText, EventHandler aClick)
        {
            Button b = new Button { Text = aText, Width = 80, Height = 26 };
            b.Click += aClick;
            return b;
        }

        /// <summary>조건으로 주 그리드를 조회한다 (아래 그리드는 비운다)</summary>
        public void Execute(YSRStatSearchCondi aCondi)
        {
            m_Condi = aCondi;
            // Lower levels are cleared so that results from an earlier condition never stay beside
            // the new main table.
            for (int i = 1; i < m_Grids.Length; i++) { m_Grids[i].DataSource = null; m_Grids[i].Clear(); m_Tables[i] = null; }
            m_Keys[0] = m_Keys[1] = null;
            m_ActiveGrid = 0;
            Cursor = Cursors.WaitCursor;
            try
            {
                // The finally block restores the cursor even when the query throws.
                m_Tables[0] = StatQueryCom.MakeQuery(aCondi, m_Grids[0], string.Empty);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            ShowCount(0);
        }

        private void OnGridDoubleClick(int aLevel)
        {
            // Does nothing before the first search, or on the bottom grid, which has no level
            // below it.
            if (m_Condi == null || aLevel + 1 >= m_Grids.Length) return;
            // A row that is not backed by a DataRowView, or no current row at all, is ignored.
            DataRowView row = m_Grids[aLevel].Row < 0 ? null : m_Grids[aLevel].Rows[m_Grids[aLevel].Row].DataSource as DataRowView;
            if (row == null) return;
            C1FlexGrid grid = m_Grids[aLevel];
            // Make receives the level being filled (1 for the sub grid, 2 for the detail grid) and
            // the clicked column's name, which some statistics use to build the key.
            string key = StatSubKey.Make(m_Condi, aLevel + 1, row.Row, grid.Col < 0 ? null : grid.Cols[grid.Col].Name);
            Cursor = Cursors.WaitCursor;
            try
            {
                if (aLevel == 0)
                {
                    // A new main key makes any earlier detail key and detail table stale, so both
                    // are dropped before the sub grid is filled.
                    m_Keys[0] = key;
                    m_Keys[1] = null;
                    if (m_Grids.Length > 2) { m_Grids[2].DataSource = null; m_Grids[2].Clear(); m_Tables[2] = null; }
                    m_Tables[1] = StatQueryCom.MakeQuerySub1(m_Condi, m_Grids[1], key, string.Empty);
                }
                else
                {
                    m_Keys[1] = key;
                    // The detail query needs both the upper key and the new key.
                    m_Tables[2] = StatQueryCom.MakeQuerySub2(m_Condi, m_Grids[2], m_Keys[0], key, string.Empty);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            m_ActiveGrid = aLevel + 1;
            ShowCount(aLevel + 1);
        }

        /// <summary>
        /// 닫을 때 주 그리드의 열 순서(보이는 차례)와 너비를 FStat_C.ini [OneGrid]/[TwoGrid]/[ThreeGrid]
        /// &lt;StatId&gt;_POSITION / _WIDTH 에 적는다. 조회 클래스가 다음 조회 때 그 차례로 표를 만들고 너비를 준다.
        /// (m_Condi 는 frmMain 의 것이라 다른 통계를 고른 뒤 닫힐 수 있다: 이 화면의 통계 m_StatId 로 적는다)
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            C1FlexGrid grid = m_Grids[0];
            // Skips saving when closing was cancelled, nothing was searched, or the view's column
            // count differs from the grid's, so that Tag indexes stay valid.
            if (e.Cancel || m_Condi == null || m_Tables[0] == null || grid.Cols.Count == 0 || grid.View.Columns.Count != grid.Cols.Count) return;
            List<string> names = new List<string>(), widths = new List<string>();
            // Ordering by DisplayIndex saves the order the user sees; each view column's Tag holds
            // its index in grid.Cols.
            foreach (DataGridViewColumn vc in grid.View.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex))
            {
                Column col = grid.Cols[(int)vc.Tag];
                names.Add(col.Name);
                widths.Add(col.WidthDisplay.ToString());
            }
            // Keeps the startup path up to its last backslash and appends the file name; for
            // example, "C:\App\bin" becomes "C:\App\windows\FStat_C.ini".
            string ini = Application.StartupPath.Remove(Application.StartupPath.LastIndexOf("\\") + 1) + "windows\\FStat_C.ini";
            // Name.Substring(3) removes "frm", so "frmTwoGrid" writes to section [TwoGrid], with
            // values separated by spaces.
            CiniMgr.WritePrivateProfileString(Name.Substring(3), m_StatId + "_POSITION", string.Join(" ", names.ToArray()), ini);
            CiniMgr.WritePrivateProfileString(Name.Substring(3), m_StatId + "_WIDTH", string.Join(" ", widths.ToArray()), ini);
        }

        private void ShowCount(int aLevel)
        {
            DataTable t = m_Tables[aLevel];
            // For example, level 1 with 25 rows shows "[2] 25건".
            m_lblCount.Text = t == null ? string.Empty : "[" + (aLevel + 1) + "] " + t.Rows.Count + "건";
        }

        /// <summary>출력·엑셀에 넘길 것: 고른 그리드의 표, 화면 구분, 부제(그 그리드를 채운 열쇠; 세부 그리드는 StatSubKey.Caption)</summary>
        private bool GetActive(out DataTable aTable, out enViewLarge aView, out string aSubCap)
        {
            // Steps back to the nearest filled level; for example, an active level 2 with no
            // detail table falls back to level 1, while level 0 is never skipped.
            int level = m_ActiveGrid;
            while (level > 0 && m_Tables[level] == null) level--;
            aTable = m_Tables[level];
            // The level number is cast directly, so this depends on enViewLarge's numbering
            // matching the levels 0 to 2.
            aView = (enViewLarge)level;
            // The subtitle is empty for the main grid, the main key for the sub grid, and
            // StatSubKey.Caption's combination of both keys for the detail grid.
            aSubCap = level == 0 ? string.Empty : level == 1 ? m_Keys[0] : StatSubKey.Caption(m_Condi, m_Keys[0], m_Keys[1]);
            if (aTable == null || m_Condi == null)
            {
                MessageBox.Show(YSRMsgStr.After_Search, YSRMsgStr.Stat, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        private void OnExcel(object sender, EventArgs e)
        {
            DataTable t; enViewLarge v; string cap;
            if (GetActive(out t, out v, out cap)) StatPrintExcelCom.MakeExcel(t, m_Condi, v, cap);
        }

        private void OnPrint(object sender, EventArgs e)
        {
            DataTable t; enViewLarge v; string cap;
            if (GetActive(out t, out v, out cap)) StatPrintExcelCom.MakePrint(t, m_Condi, v, cap);
        }

        private void OnGraph(object sender, EventArgs e)
        {
            DataTable t; enViewLarge v; string cap;
            if (!GetActive(out t, out v, out cap)) return;
            // The using block disposes the temporary chart window after its modal display ends.
            using (Form fm = new Form())
            {
                fm.Text = YSRMsgStr.Graph + " - " + Text;
                fm.Size = new Size(720, 480);
                fm.StartPosition = FormStartPosition.CenterParent;
                SoftwareFX.ChartFX.Chart chart = new SoftwareFX.ChartFX.Chart { Dock = DockStyle.Fill };
                fm.Controls.Add(chart);
                // The main table is charted with sel_Table and any lower level with sel_Radio.
                StatGraphCom.MakeGraph(m_Condi, t, chart, v == enViewLarge.Main ? enViewLarge.sel_Table : enViewLarge.sel_Radio);
                fm.ShowDialog(this);
            }
        }

        private void OnOutLayer(object sender, EventArgs e)
        {
            DataTable t; enViewLarge v; string cap;
            if (GetActive(out t, out v, out cap)) StatQueryCom.MakeOutLayer(t, m_Condi);
        }
    }

    /// <summary>그리드 하나의 통계 화면</summary>
    public class frmOneGrid : frmGridBase
    {
        /// <summary>
        /// The Name passed here also becomes the ini section in OnFormClosing.
        /// </summary>
        public frmOneGrid(enSubject aStatId, string aUserId) : base(aStatId, aUserId, 1, "frmOneGrid") { }
    }

    /// <summary>주·부 그리드의 통계 화면</summary>
    public class frmTwoGrid : frmGridBase
    {
        public frmTwoGrid(enSubject aStatId, string aUserId) : base(aStatId, aUserId, 2, "frmTwoGrid") { }
    }

    /// <summary>주·부·세부 그리드의 통계 화면</summary>
    public class frmThreeGrid : frmGridBase
    {
        public frmThreeGrid(enSubject aStatId, string aUserId) : base(aStatId, aUserId, 3, "frmThreeGrid") { }
    }
}
