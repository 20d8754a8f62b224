// Stand-in for ComponentOne C1.Win.C1FlexGrid (commercial grid, not to be had).
// Only the members FStat (006, 007 and the FStatCtrl forms) call: data binding to a DataSet/DataTable,
// columns (caption, visibility, width, format, alignment, style), rows (fixed header rows, count, add),
// cell access, merging flags. The model is kept here; a DataGridView inside draws it.
// Columns are indexed from 0 by the bound table's column position (no fixed column); row 0..Fixed-1 are
// the header rows, data rows follow.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public enum TextAlignEnum
    {
        LeftTop, LeftCenter, LeftBottom, CenterTop, CenterCenter, CenterBottom,
        RightTop, RightCenter, RightBottom, GeneralTop, GeneralCenter, GeneralBottom
    }

    public enum AllowMergingEnum { None, Free, RestrictRows, RestrictCols, RestrictAll, Fixed, Spill, Nodes, FixedOnly, Custom }

    public class CellStyle
    {
        private readonly C1FlexGridBase m_Grid;
        private Color m_BackColor = Color.Empty;
        private Color m_ForeColor = Color.Empty;
        internal CellStyle(C1FlexGridBase grid) { m_Grid = grid; }
        public Color BackColor { get { return m_BackColor; } set { m_BackColor = value; m_Grid.Changed(); } }
        public Color ForeColor { get { return m_ForeColor; } set { m_ForeColor = value; m_Grid.Changed(); } }
    }

    public class Column
    {
        private readonly C1FlexGridBase m_Grid;
        private string m_Caption = string.Empty;
        private bool m_Visible = true;
        private int m_Width = -1;
        private string m_Format = string.Empty;
        private TextAlignEnum m_TextAlign = TextAlignEnum.GeneralCenter;
        private TextAlignEnum m_TextAlignFixed = TextAlignEnum.CenterCenter;

        internal Column(C1FlexGridBase grid, string name)
        {
            m_Grid = grid;
            Name = name;
            m_Caption = name;
            Style = new CellStyle(grid);
            AllowEditing = true;
        }

        public string Name { get; set; }
        public Type DataType { get; set; }
        public int Index { get { return m_Grid.Cols.IndexOf(this); } }
        public bool AllowEditing { get; set; }
        public bool AllowMerging { get; set; }
        public CellStyle Style { get; private set; }
        public string Caption { get { return m_Caption; } set { m_Caption = value ?? string.Empty; m_Grid.Changed(); } }
        public bool Visible { get { return m_Visible; } set { m_Visible = value; m_Grid.Changed(); } }
        /// <summary>Width in pixels; -1 takes the grid's default width.</summary>
        public int Width { get { return m_Width; } set { m_Width = value; m_Grid.Changed(); } }
        /// <summary>The width the column shows with.</summary>
        public int WidthDisplay { get { return m_Width < 0 ? m_Grid.DefaultColumnWidth : m_Width; } }
        public string Format { get { return m_Format; } set { m_Format = value ?? string.Empty; m_Grid.Changed(); } }
        public TextAlignEnum TextAlign { get { return m_TextAlign; } set { m_TextAlign = value; m_Grid.Changed(); } }
        public TextAlignEnum TextAlignFixed { get { return m_TextAlignFixed; } set { m_TextAlignFixed = value; m_Grid.Changed(); } }
    }

    public class Row
    {
        private readonly C1FlexGridBase m_Grid;
        private bool m_Visible = true;
        private string m_Format = string.Empty;
        internal Row(C1FlexGridBase grid) { m_Grid = grid; }
        public int Index { get { return m_Grid.Rows.IndexOf(this); } }
        public bool AllowMerging { get; set; }
        public bool Visible { get { return m_Visible; } set { m_Visible = value; m_Grid.Changed(); } }
        public string Format { get { return m_Format; } set { m_Format = value ?? string.Empty; m_Grid.Changed(); } }
        /// <summary>The bound DataRowView of a data row (null for header rows and unbound grids).</summary>
        public object DataSource { get { return m_Grid.DataRowViewOf(Index); } }
        public object this[int col] { get { return m_Grid[Index, col]; } set { m_Grid[Index, col] = value; } }
        public object this[string colName] { get { return m_Grid[Index, m_Grid.Cols[colName].Index]; } }
    }

    public class ColumnCollection
    {
        private readonly C1FlexGridBase m_Grid;
        internal readonly List<Column> m_List = new List<Column>();
        internal ColumnCollection(C1FlexGridBase grid) { m_Grid = grid; }

        public Column this[int index] { get { return m_List[index]; } }
        /// <summary>The column of that name (a bound table's column name), null when there is none.</summary>
        public Column this[string name]
        {
            get { return m_List.Find(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }
        public int Count
        {
            get { return m_List.Count; }
            set
            {
                if (m_Grid.BoundView != null) throw new InvalidOperationException("Cannot set Cols.Count on a bound grid.");
                while (m_List.Count < value) m_List.Add(new Column(m_Grid, string.Empty));
                if (m_List.Count > value) m_List.RemoveRange(value, m_List.Count - value);
                m_Grid.ResizeCells();
            }
        }
        /// <summary>
        /// In this stub Cols.Fixed always reads 0 and ignores any value set, so column 0 is the
        /// first data column. In C1FlexGrid the fixed-column count defaults to 1, can be changed,
        /// and is counted in column indexes.
        /// </summary>
        public int Fixed { get { return 0; } set { } }
        /// <summary>The width a column of width -1 takes.</summary>
        public int DefaultSize { get { return m_Grid.DefaultColumnWidth; } }
        public int IndexOf(Column c) { return m_List.IndexOf(c); }
        public bool Contains(string name) { return this[name] != null; }
    }

    public class RowCollection
    {
        private readonly C1FlexGridBase m_Grid;
        private readonly List<Row> m_Fixed = new List<Row>();
        private readonly List<Row> m_Data = new List<Row>();
        internal RowCollection(C1FlexGridBase grid) { m_Grid = grid; m_Fixed.Add(new Row(grid)); }

        /// <summary>Number of header rows (1 unless a manager asks for a two-line header).</summary>
        public int Fixed
        {
            get { return m_Fixed.Count; }
            set
            {
                while (m_Fixed.Count < value) m_Fixed.Add(new Row(m_Grid));
                if (m_Fixed.Count > value) m_Fixed.RemoveRange(value, m_Fixed.Count - value);
                m_Grid.ResizeCells();
            }
        }

        public int Count
        {
            get { return m_Fixed.Count + DataCount; }
            set
            {
                if (m_Grid.BoundView != null) throw new InvalidOperationException("Cannot set Rows.Count on a bound grid.");
                if (value < m_Fixed.Count) Fixed = value;
                int data = Math.Max(0, value - m_Fixed.Count);
                while (m_Data.Count < data) m_Data.Add(new Row(m_Grid));
                if (m_Data.Count > data) m_Data.RemoveRange(data, m_Data.Count - data);
                m_Grid.ResizeCells();
            }
        }

        internal int DataCount
        {
            get
            {
                if (m_Grid.BoundView == null) return m_Data.Count;
                int n = m_Grid.BoundView.Count;
                while (m_Data.Count < n) m_Data.Add(new Row(m_Grid));
                return n;
            }
        }

        public Row this[int index]
        {
            get
            {
                if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException("index");
                return index < m_Fixed.Count ? m_Fixed[index] : m_Data[index - m_Fixed.Count];
            }
        }

        public Row Add()
        {
            if (m_Grid.BoundView != null) throw new InvalidOperationException("Cannot add rows to a bound grid.");
            Row r = new Row(m_Grid);
            m_Data.Add(r);
            m_Grid.ResizeCells();
            return r;
        }

        public int IndexOf(Row r)
        {
            int i = m_Fixed.IndexOf(r);
            if (i >= 0) return i;
            i = m_Data.IndexOf(r);
            return i < 0 ? -1 : m_Fixed.Count + i;
        }

        internal void ClearData() { m_Data.Clear(); }
    }

    /// <summary>The grid: the C1 model plus a DataGridView that shows it.</summary>
    public class C1FlexGridBase : UserControl
    {
        private readonly DataGridView m_View;
        private object m_DataSource;
        private string m_DataMember = string.Empty;
        private DataView m_BoundView;
        // header cells (row < Fixed) and unbound data cells
        private readonly List<object[]> m_Cells = new List<object[]>();
        private bool m_SyncQueued;
        private int m_Row = -1, m_Col = -1;

        public C1FlexGridBase()
        {
            Cols = new ColumnCollection(this);
            Rows = new RowCollection(this);
            Cols.Count = 10;
            AllowMerging = AllowMergingEnum.None;
            DefaultColumnWidth = 90;
            m_View = new DataGridView();
            m_View.Dock = DockStyle.Fill;
            m_View.ReadOnly = true;
            m_View.AllowUserToAddRows = false;
            m_View.AllowUserToDeleteRows = false;
            m_View.AllowUserToOrderColumns = true;
            m_View.RowHeadersVisible = false;
            m_View.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            m_View.CellClick += (s, e) => { SetCurrent(e.RowIndex, e.ColumnIndex); OnClick(EventArgs.Empty); };
            m_View.CellDoubleClick += (s, e) => { SetCurrent(e.RowIndex, e.ColumnIndex); OnDoubleClick(EventArgs.Empty); };
            m_View.CellPainting += PaintHeader;
            m_View.CurrentCellChanged += (s, e) =>
            {
                if (m_View.CurrentCell != null) SetCurrent(m_View.CurrentCell.RowIndex, m_View.CurrentCell.ColumnIndex);
            };
            m_View.ColumnWidthChanged += (s, e) =>
            {
                int c = (int)e.Column.Tag;
                if (c < Cols.Count && !m_Syncing) Cols[c].Width = e.Column.Width;
            };
            Controls.Add(m_View);
        }

        public ColumnCollection Cols { get; private set; }
        public RowCollection Rows { get; private set; }
        public AllowMergingEnum AllowMerging { get; set; }
        /// <summary>
        /// This is stored but never read. The DataGridView below is always read-only, and so is
        /// each Column.AllowEditing, so the user can edit no cell. C1FlexGrid lets users edit cells
        /// while AllowEditing is true, which is its default.
        /// </summary>
        public bool AllowEditing { get; set; }
        public int DefaultColumnWidth { get; set; }

        /// <summary>The grid row of the current cell (-1 when none).</summary>
        public int Row { get { return m_Row; } set { m_Row = value; } }
        /// <summary>The grid column of the current cell (-1 when none).</summary>
        public int Col { get { return m_Col; } set { m_Col = value; } }
        /// <summary>The DataGridView that draws the grid (for the display order of the columns).</summary>
        public DataGridView View { get { return m_View; } }

        public object DataSource
        {
            get { return m_DataSource; }
            set { m_DataSource = value; Bind(); }
        }

        public string DataMember
        {
            get { return m_DataMember; }
            set { m_DataMember = value ?? string.Empty; Bind(); }
        }

        internal DataView BoundView { get { return m_BoundView; } }

        private void Bind()
        {
            DataTable table = null;
            if (m_DataSource is DataSet)
            {
                DataSet ds = (DataSet)m_DataSource;
                if (m_DataMember.Length > 0 && ds.Tables.Contains(m_DataMember)) table = ds.Tables[m_DataMember];
                else if (m_DataMember.Length == 0 && ds.Tables.Count > 0) table = ds.Tables[0];
            }
            else if (m_DataSource is DataTable) table = (DataTable)m_DataSource;
            else if (m_DataSource is DataView) table = ((DataView)m_DataSource).Table;

            DataView view = table == null ? null : (m_DataSource is DataView ? (DataView)m_DataSource : table.DefaultView);
            // bound again to the list it shows (a manager binds before and after it fills its table): as in C1, only a
            // new data source resets the columns, so their layout and the header rows' texts stay
            if (view != null && view == m_BoundView) { Changed(); return; }
            if (m_BoundView != null) m_BoundView.ListChanged -= OnListChanged;
            m_BoundView = view;
            if (m_BoundView == null) { Changed(); return; }
            m_BoundView.ListChanged += OnListChanged;
            Cols.m_List.Clear();
            foreach (DataColumn dc in table.Columns)
            {
                Column c = new Column(this, dc.ColumnName);
                c.DataType = dc.DataType;
                Cols.m_List.Add(c);
            }
            Rows.ClearData();
            m_Cells.Clear();
            ResizeCells();
        }

        private void OnListChanged(object sender, System.ComponentModel.ListChangedEventArgs e) { Changed(); }

        internal object DataRowViewOf(int row)
        {
            if (m_BoundView == null || row < Rows.Fixed || row - Rows.Fixed >= m_BoundView.Count) return null;
            return m_BoundView[row - Rows.Fixed];
        }

        internal void ResizeCells()
        {
            int rows = m_BoundView != null ? Rows.Fixed : Rows.Count;
            while (m_Cells.Count < rows) m_Cells.Add(new object[Cols.Count]);
            if (m_Cells.Count > rows) m_Cells.RemoveRange(rows, m_Cells.Count - rows);
            for (int i = 0; i < m_Cells.Count; i++)
                if (m_Cells[i].Length != Cols.Count) { object[] a = m_Cells[i]; Array.Resize(ref a, Cols.Count); m_Cells[i] = a; }
            Changed();
        }

        /// <summary>Cell value; a cell of header row 0 is its column's caption (C1: Column.Caption is the text of that cell).</summary>
        public object this[int row, int col]
        {
            get { return GetData(row, col); }
            set { SetData(row, col, value); }
        }

        public object GetData(int row, int col)
        {
            if (col < 0 || col >= Cols.Count) throw new ArgumentOutOfRangeException("col");
            if (row < 0 || row >= Rows.Count) throw new ArgumentOutOfRangeException("row");
            if (m_BoundView != null && row >= Rows.Fixed)
            {
                object v = m_BoundView[row - Rows.Fixed][col];
                return v == DBNull.Value ? null : v;
            }
            if (row == 0 && Rows.Fixed > 0) return Cols[col].Caption;
            return m_Cells[row][col];
        }

        public object GetData(int row, string colName)
        {
            Column c = Cols[colName];
            if (c == null) throw new ArgumentException("no column " + colName, "colName");
            return GetData(row, c.Index);
        }

        public bool SetData(int row, int col, object value)
        {
            if (col < 0 || col >= Cols.Count) throw new ArgumentOutOfRangeException("col");
            if (row < 0 || row >= Rows.Count) throw new ArgumentOutOfRangeException("row");
            if (m_BoundView != null && row >= Rows.Fixed)
            {
                DataRowView rv = m_BoundView[row - Rows.Fixed];
                rv.Row[col] = value ?? DBNull.Value;
            }
            else if (row == 0 && Rows.Fixed > 0) Cols[col].Caption = Convert.ToString(value);
            else m_Cells[row][col] = value;
            Changed();
            return true;
        }

        /// <summary>The cell's text as shown: a number or date in the column format, else the row format; text as it is.</summary>
        public string GetDataDisplay(int row, int col)
        {
            object v = GetData(row, col);
            if (v == null) return string.Empty;
            string fmt = row >= Rows.Fixed ? (Cols[col].Format.Length > 0 ? Cols[col].Format : Rows[row].Format) : string.Empty;
            if (fmt.Length > 0)
            {
                IFormattable f = v as IFormattable;
                if (f != null) return f.ToString(fmt, null);
            }
            return Convert.ToString(v);
        }

        /// <summary>Clears the cells' contents (C1 Clear): unbound data and header texts.</summary>
        public void Clear()
        {
            for (int i = 0; i < m_Cells.Count; i++) m_Cells[i] = new object[Cols.Count];
            foreach (Column c in Cols.m_List) c.Caption = string.Empty;
            Changed();
        }

        private void SetCurrent(int viewRow, int viewCol)
        {
            if (viewRow < 0) return;
            m_Row = viewRow + Rows.Fixed;
            m_Col = viewCol >= 0 && viewCol < m_View.Columns.Count ? (int)m_View.Columns[viewCol].Tag : -1;
        }

        internal void Changed()
        {
            if (m_SyncQueued || !IsHandleCreated) return;
            m_SyncQueued = true;
            BeginInvoke((MethodInvoker)SyncView);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            SyncView();
        }

        private bool m_Syncing;

        /// <summary>Draws the model into the DataGridView: the header rows as column headers (one line each), then the data rows.</summary>
        public void SyncView()
        {
            m_SyncQueued = false;
            if (m_View == null) return;
            m_Syncing = true;
            try
            {
                m_View.SuspendLayout();
                m_View.Rows.Clear();
                m_View.Columns.Clear();
                for (int c = 0; c < Cols.Count; c++)
                {
                    Column col = Cols[c];
                    DataGridViewTextBoxColumn vc = new DataGridViewTextBoxColumn();
                    vc.Tag = c;
                    vc.Name = "c" + c;
                    // Every column is made not sortable, and the grid has no sorting setting, so
                    // clicking a header does not sort. In C1FlexGrid, AllowSorting lets a header
                    // click sort by that column.
                    vc.SortMode = DataGridViewColumnSortMode.NotSortable;
                    vc.HeaderText = Rows.Fixed > 0 ? Convert.ToString(GetData(0, c)) : string.Empty;
                    vc.Visible = col.Visible;
                    vc.Width = Math.Max(2, col.WidthDisplay);
                    vc.DefaultCellStyle.Alignment = ToViewAlign(col.TextAlign, col.DataType);
                    vc.HeaderCell.Style.Alignment = ToViewAlign(col.TextAlignFixed, null);
                    if (!col.Style.BackColor.IsEmpty) vc.DefaultCellStyle.BackColor = col.Style.BackColor;
                    if (!col.Style.ForeColor.IsEmpty) vc.DefaultCellStyle.ForeColor = col.Style.ForeColor;
                    m_View.Columns.Add(vc);
                }
                m_View.ColumnHeadersVisible = Rows.Fixed > 0;
                m_View.ColumnHeadersHeight = Math.Max(1, Rows.Fixed) * m_View.RowTemplate.Height;
                int count = Rows.Count;
                for (int r = Rows.Fixed; r < count; r++)
                {
                    string[] values = new string[Cols.Count];
                    for (int c = 0; c < Cols.Count; c++) values[c] = GetDataDisplay(r, c);
                    int i = m_View.Rows.Add(values);
                    m_View.Rows[i].Visible = Rows[r].Visible;
                }
                m_View.ResumeLayout();
            }
            finally { m_Syncing = false; }
        }

        /// <summary>Paints a column's header cell when there are several header rows or merging is on: each header row
        /// one line; where C1 merges fixed cells (Free, Restrict*, Fixed, FixedOnly; not Spill or Custom without ranges), a
        /// text that the shown neighbours repeat along a row whose AllowMerging is set, or down a column whose AllowMerging
        /// is set, is drawn once over them.</summary>
        private void PaintHeader(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex != -1 || e.ColumnIndex < 0 || Rows.Fixed < 2 && AllowMerging == AllowMergingEnum.None) return;
            // Only the header rows are merged here, and data cells are never joined. C1FlexGrid,
            // in the Free and Restrict modes, also merges equal neighbouring data cells in rows or
            // columns whose AllowMerging is set.
            bool merge = AllowMerging >= AllowMergingEnum.Free && AllowMerging <= AllowMergingEnum.Fixed || AllowMerging == AllowMergingEnum.FixedOnly;
            List<DataGridViewColumn> shown = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn v in m_View.Columns) if (v.Visible) shown.Add(v);
            shown.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
            int at = shown.IndexOf(m_View.Columns[e.ColumnIndex]), c = (int)m_View.Columns[e.ColumnIndex].Tag;
            float h = (float)e.CellBounds.Height / Rows.Fixed;
            string a = Cols[c].TextAlignFixed.ToString();
            using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter })
            {
                sf.Alignment = a.StartsWith("Center") ? StringAlignment.Center : a.StartsWith("Right") ? StringAlignment.Far : StringAlignment.Near;
                sf.LineAlignment = a.EndsWith("Top") ? StringAlignment.Near : a.EndsWith("Bottom") ? StringAlignment.Far : StringAlignment.Center;
                GraphicsState state = e.Graphics.Save();
                e.Graphics.SetClip(e.CellBounds, CombineMode.Intersect);
                e.Graphics.FillRectangle(SystemBrushes.Control, e.CellBounds);
                for (int r = 0; r < Rows.Fixed; r++)
                {
                    string text = Convert.ToString(GetData(r, c));
                    bool down = merge && Cols[c].AllowMerging && text.Length > 0, along = merge && Rows[r].AllowMerging && text.Length > 0;
                    if (down && r > 0 && text == Convert.ToString(GetData(r - 1, c))) continue;
                    int r2 = r, first = at, last = at;
                    while (down && r2 + 1 < Rows.Fixed && text == Convert.ToString(GetData(r2 + 1, c))) r2++;
                    while (along && first > 0 && text == Convert.ToString(GetData(r, (int)shown[first - 1].Tag))) first--;
                    while (along && last + 1 < shown.Count && text == Convert.ToString(GetData(r, (int)shown[last + 1].Tag))) last++;
                    float x = e.CellBounds.X, w = 0;
                    for (int i = first; i < at; i++) x -= shown[i].Width;
                    for (int i = first; i <= last; i++) w += shown[i].Width;
                    RectangleF cell = new RectangleF(x, e.CellBounds.Y + r * h, w, (r2 - r + 1) * h);
                    e.Graphics.DrawString(text, e.CellStyle.Font, SystemBrushes.ControlText, cell, sf);
                    e.Graphics.DrawLine(SystemPens.ControlDark, e.CellBounds.X, cell.Bottom - 1, e.CellBounds.Right, cell.Bottom - 1);
                    if (last == at) e.Graphics.DrawLine(SystemPens.ControlDark, e.CellBounds.Right - 1, cell.Top, e.CellBounds.Right - 1, cell.Bottom);
                }
                e.Graphics.Restore(state);
            }
            e.Handled = true;
        }

        private static DataGridViewContentAlignment ToViewAlign(TextAlignEnum a, Type dataType)
        {
            switch (a)
            {
                case TextAlignEnum.LeftTop: return DataGridViewContentAlignment.TopLeft;
                case TextAlignEnum.LeftCenter: return DataGridViewContentAlignment.MiddleLeft;
                case TextAlignEnum.LeftBottom: return DataGridViewContentAlignment.BottomLeft;
                case TextAlignEnum.CenterTop: return DataGridViewContentAlignment.TopCenter;
                case TextAlignEnum.CenterCenter: return DataGridViewContentAlignment.MiddleCenter;
                case TextAlignEnum.CenterBottom: return DataGridViewContentAlignment.BottomCenter;
                case TextAlignEnum.RightTop: return DataGridViewContentAlignment.TopRight;
                case TextAlignEnum.RightCenter: return DataGridViewContentAlignment.MiddleRight;
                case TextAlignEnum.RightBottom: return DataGridViewContentAlignment.BottomRight;
                default:
                    // General: numbers right, text left
                    bool num = dataType != null && dataType != typeof(string) && dataType != typeof(DateTime) && dataType.IsPrimitive || dataType == typeof(decimal);
                    return num ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
            }
        }
    }

    public class C1FlexGrid : C1FlexGridBase
    {
    }
}

namespace C1.Win.C1FlexGrid.Util
{
    /// <summary>Marker so that <c>using C1.Win.C1FlexGrid.Util;</c> resolves (no type of it is called).</summary>
    public static class UtilNamespace { }
}

namespace C1.Win.C1FlexGrid.Editor
{
    /// <summary>Marker so that <c>using C1.Win.C1FlexGrid.Editor;</c> resolves (no type of it is called).</summary>
    public static class EditorNamespace { }
}
