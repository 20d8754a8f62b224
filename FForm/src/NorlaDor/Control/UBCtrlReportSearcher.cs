/*
 * Header strip for a report that holds a row of sort tabs and an optional search box. Tabs live in
 * sortItems, and sortIndex picks the active one. A press stores the tab under the pointer in
 * selectIndex, and a release on that same tab either flips its direction or makes it active, then
 * asks the report to sort. The search box is a window control hosted in the cursor's window: Open
 * attaches it, CloseUp removes it, and painting and RefreshLayout position it. Pressing Enter or
 * clicking the icon runs Report.Search. Painting and both mouse handlers repeat the same tab
 * layout, so all three must change together.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Drawing.Drawing2D;

using NorlaDor.Ysr.Properties;
using System.Windows.Forms;

namespace NorlaDor.Control
{
    public class UBCtrlReportSearcher : UBControl, IDisposable
    {
        public UBCtrlReport Report
        {
            get;
            set;
        }

        public void Dispose()
        {
            sortItems.Clear();
        }

        /// <summary>
        /// The text box is a separate window control that _Render does not paint, so it has to be
        /// shown and hidden together with this control.
        /// </summary>
        override public bool Visible
        {
            get { return this.bVisible; }
            set
            {
                this.bVisible = value;
                this.edSearch.Visible = value;
            }
        }

        public List<SortColumnInfo> Items
        {
            get { return sortItems; }
        }

        public int sortIndex
        {
            get;
            set;
        }

        public bool ShowSortControl
        {
            get;
            set;
        }

        /// <summary>
        /// Returns null for -1; any other value must be a valid index into sortItems.
        /// </summary>
        public SortColumnInfo SortColumn
        {
            get
            {
                if (sortIndex == -1)
                {
                    return null;
                }

                return sortItems[sortIndex];
            }
        }

        protected SortMethod sortMethod;

        /// <summary>
        /// Falls back to the sortMethod field when there are no tabs or no tab is active. Reading
        /// it resets an out-of-range sortIndex to 0 as a side effect: with 2 tabs and sortIndex 5,
        /// sortIndex becomes 0 and tab 0's method is returned.
        /// </summary>
        public SortMethod SortingMethod
        {
            get 
            {
                if (sortItems.Count == 0)
                {
                    return sortMethod;
                }

                if (sortIndex == -1)
                {
                    return sortMethod;
                }

                if (sortIndex >= sortItems.Count)
                {
                    sortIndex = 0;
                }

                return sortItems[sortIndex].method; 
            }
        }

        public int Count
        {
            get { return sortItems.Count; }
        }

        public void Clear()
        {
            sortItems.Clear();
        }

        protected UBTextBox edSearch = new UBTextBox();
        public List<SortColumnInfo> sortItems = new List<SortColumnInfo>();

        public UBCtrlReportSearcher()
        {
            // Starting at 0 makes the first tab added the active one.
            sortIndex = 0;
            // This goes through the SearchableSort setter, so Open runs and the text box starts
            // hidden.
            SearchableSort = false;

            edSearch.BorderStyle = BorderStyle.None;
            edSearch.Font = new Font("맑은 고딕", 10);
            edSearch.KeyDown += edSearch_KeyDown;
            edSearch.PreviewKeyDown += edSearch_PreviewKeyDown;
        }

        public System.Windows.Forms.ImeMode imeMode
        {
            get { return this.edSearch.ImeMode; }
            set { this.edSearch.ImeMode = value; }
        }

        public float SearchFontSize
        {
            get { return this.edSearch.Font.Size; }
            set { edSearch.Font = new Font("맑은 고딕", value); }
        }

        /// <summary>
        /// Escape in a box that is already empty closes the cursor's window; otherwise it only
        /// clears the text. The first press clears and a second press closes.
        /// </summary>
        private void edSearch_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (string.IsNullOrEmpty(edSearch.Text) && this.Cursor != null)
                {
                    Cursor.Wnd.Close();
                }

                edSearch.Text = "";
            }
        }

        /// <summary>
        /// Enter is handed to the cursor's key control when one is set; otherwise it runs a search
        /// and puts the caret back at the end of the text. Up and Down are marked handled so the
        /// text box does not act on them. Any other key clears the key control, so the next Enter
        /// searches.
        /// </summary>
        private void edSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (Cursor != null && Cursor.KeyControl != null)
                {
                    Cursor.KeyControl.KeyDown(e.KeyCode, e.Control);                    
                }
                else
                {
                    Report.Search();
                    edSearch.Focus();
                    edSearch.Select(edSearch.Text.Length, 0);
                }
            }
            else if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                e.Handled = true;               
            }
            else
            {
                if (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)
                {
                    Cursor.KeyControl = null;
                }
            }
        }

        public string EmptySearchString
        {
            set { edSearch.EmptyString = value; }
        }

        /// <summary>
        /// Tabs appear in the order they are added, and ID is kept for the caller. With a cursor,
        /// the label is measured in the 8-point font on the cursor window and 20 is added for
        /// padding and the arrow, so a 36-wide label gives a width of 56. Without a cursor the
        /// width stays 0.
        /// </summary>
        public void AddSortColumn(int ID, string sortColumn, UBCursor cursor, SortMethod method = SortMethod.ascending)
        {
            if (cursor != null)
            {
                SizeF size;
                using (Graphics g = Graphics.FromHwnd(cursor.Wnd.Handle))
                {
                    Font f = new Font("맑은 고딕", 8);
                    size = g.MeasureString(sortColumn, f);
                }

                SortColumnInfo info = new SortColumnInfo();
                info.ID = ID;
                info.width = size.Width + 20;
                info.columnName = sortColumn;
                info.method = method;
                sortItems.Add(info);
            }
            else
            {
                SortColumnInfo info = new SortColumnInfo();
                info.ID = ID;
                info.columnName = sortColumn;
                info.method = method;
                sortItems.Add(info);
            }
        }


        public enum SortMethod
        {
            ascending,
            descending
        }

        public class SortColumnInfo
        {
            public int ID;
            public string columnName;
            public float width;
            public SortMethod method;
        }

        protected override void _Render(System.Drawing.Graphics g, float left, float top, UBCursor cursor)
        {
            // Bounds are scaled by the cursor's zoom factor before drawing.
            RectangleF rc = ConvertToScreen(this.rcBounds, left, top, cursor.ZoomFactor);
            Pen p = new Pen(Color.FromArgb(220, 220, 220));            
            float x = 0;

            if(ShowSortControl)
            {
                SolidBrush wBrush = new System.Drawing.SolidBrush(Color.FromArgb(255, 255, 255));
                Font f = new Font("맑은 고딕", 8);
                StringFormat format = new System.Drawing.StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                SolidBrush f2 = new System.Drawing.SolidBrush(Color.FromArgb(100, 100, 100));
                for (int ii = 0; ii < sortItems.Count; ii++)
                {
                    wBrush.Color = System.Drawing.Color.FromArgb(255, 255, 255);
                    if (sortIndex == ii)
                    {
                        wBrush.Color = System.Drawing.Color.FromArgb(245, 245, 245);
                    }

                    // Each tab is a 20-high box along the bottom edge of the control, placed at
                    // the running offset x.
                    RectangleF border = rc;
                    border.X += x;
                    border.Width = sortItems[ii].width;
                    border.Height = 20;
                    border.Y = rc.Y + rc.Height - 20;

                    // The corner flags passed differ for the first and last tab, so only the ends
                    // of the strip get those corners.
                    GraphicsPath gp = GetRoundRect(border, 3, ii == 0 ? true : false, ii == sortItems.Count - 1 ? true : false, false, false);

                    // The label area loses 10 on the right for the arrow and 5 on each side. A
                    // width of 56 leaves 36 for text, starting 5 in from the left.
                    RectangleF rc1 = border;
                    rc1.Width = rc1.Width - 10;
                    rc1.Inflate(-5, 0);
                    g.FillPath(wBrush, gp);
                    g.DrawString(sortItems[ii].columnName, f, f2, rc1, format);
                    g.DrawPath(p, gp);
                    gp.Dispose();

                    if (sortIndex == ii)
                    {
                        SolidBrush sortNow = new System.Drawing.SolidBrush(Color.FromArgb(100, 100, 100));
                        GraphicsPath pts = new GraphicsPath();

                        // The arrow is 6 wide and 4 tall, centered 9 in from the tab's right edge.
                        // Descending draws a flat top pointing down, and ascending draws a flat
                        // bottom pointing up.
                        float bx = border.Right - 9;
                        float by = border.Y + border.Height / 2;
                        if (sortItems[ii].method == SortMethod.descending)
                        {
                            pts.AddLine(bx - 3, by - 2, bx + 3, by - 2);
                            pts.AddLine(bx + 3, by - 2, bx, by + 2);
                            pts.AddLine(bx, by + 2, bx - 3, by - 2);
                        }
                        else
                        {
                            pts.AddLine(bx - 3, by + 2, bx + 3, by + 2);
                            pts.AddLine(bx + 3, by + 2, bx, by - 2);
                            pts.AddLine(bx, by - 2, bx - 3, by + 2);
                        }

                        g.FillPath(sortNow, pts);
                    }

                    // Advancing by width minus 1 overlaps neighbouring tabs by one pixel so shared
                    // borders coincide. The mouse handlers use the same step.
                    x = x + (border.Width - 1);
                }

                // After the last tab, a gradient line runs along the bottom from gray to white out
                // to the right edge.
                p.Brush = new LinearGradientBrush(rc, Color.FromArgb(220, 220, 220), Color.FromArgb(255, 255, 255), LinearGradientMode.Horizontal);
                g.DrawLine(p, rc.X + x, rc.Bottom - 1, rc.Right, rc.Bottom - 1);
            }
            DrawSearch(g, rc);
        }

        protected int selectIndex;
        protected bool searchableSort;

        /// <summary>
        /// The search box takes the right half of the area minus 40, and a 35-wide icon block sits
        /// just to its right. With a width of 400, the box covers 200 to 360 and the icon 360 to
        /// 395. The text box is moved to 10 in and 5 down from the box on every paint. The icon is
        /// centered with an offset of 8 on each axis.
        /// </summary>
        protected virtual void DrawSearch(System.Drawing.Graphics g, RectangleF rc)
        {
            if(SearchableSort == false)
            {
                return;
            }

            Pen p = new Pen(Color.FromArgb(181, 188, 200), 2);

            RectangleF searchContainer = rc;
            searchContainer.X = rc.X + rc.Width / 2;
            searchContainer.Y = rc.Y + 2;
            searchContainer.Height = 30;
            searchContainer.Width = rc.Width / 2 - 40;
            edSearch.Left = (int)(searchContainer.X + 10);
            edSearch.Top = (int)(searchContainer.Y + 5);

            RectangleF searchIconContainer = searchContainer;
            searchIconContainer.X = searchContainer.Right;
            searchIconContainer.Y -= 1;
            searchIconContainer.Width = 35;
            searchIconContainer.Height += 1;

            GraphicsPath gp = GetRoundRect(searchContainer, 8, true, false, true, false);
            g.DrawPath(p, gp);

            SolidBrush sb = new System.Drawing.SolidBrush(Color.FromArgb(181, 188, 200));
            g.FillRectangle(sb, searchIconContainer);

            float kx = searchIconContainer.X + searchIconContainer.Width / 2 - 8;
            float ky = searchIconContainer.Y + searchIconContainer.Height / 2 - 8;
            g.DrawIcon(NorlaDor.Ysr.Properties.Resources.Search, (int)kx, (int)ky);

            gp.Dispose();
        }

        /// <summary>
        /// Returns true to consume the press when it lands on a tab, remembering which one for
        /// _LButtonUp. Otherwise, a press on the 35-square area 40 from the right edge runs a
        /// search.
        /// </summary>
        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            selectIndex = -1;
            RectangleF rc = rcBounds;
            float x = 0;
            for(int ii=0;ii<sortItems.Count;ii++)
            {
                RectangleF border = rc;
                border.X += x;
                border.Width = sortItems[ii].width;
                border.Height = 20;
                border.Y = rc.Y + rc.Height - 20;

                if(border.Contains(px, py))
                {
                    selectIndex = ii;
                    return true;
                }

                x = x + (border.Width - 1);
            }

            if(SearchableSort == true)
            {
                RectangleF searchIconContainer = rc;
                searchIconContainer.X = rc.X + rc.Width - 40;
                searchIconContainer.Width = 35;
                searchIconContainer.Y = rc.Y + 2;
                searchIconContainer.Height = 35;

                if(searchIconContainer.Contains(px, py))
                {
                    Report.Search();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A sort runs only when the release lands on the same tab as the press. On the active tab
        /// it flips that tab's direction; on another tab it makes that tab active with its stored
        /// direction. selectIndex is reset on every path so an earlier press cannot count later.
        /// </summary>
        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            RectangleF rc = rcBounds;
            float x = 0;
            if (ShowSortControl)
            {
                for (int ii = 0; ii < sortItems.Count; ii++)
                {
                    RectangleF border = rc;
                    border.X += x;
                    border.Width = sortItems[ii].width;
                    border.Height = 20;
                    border.Y = rc.Y + rc.Height - 20;

                    if (border.Contains(px, py))
                    {
                        if (selectIndex == ii)
                        {
                            if (sortIndex == ii)
                            {
                                if (sortItems[ii].method == SortMethod.ascending)
                                {
                                    sortItems[ii].method = SortMethod.descending;
                                }
                                else
                                {
                                    sortItems[ii].method = SortMethod.ascending;
                                }
                            }
                            else
                            {
                                sortIndex = ii;
                            }

                            Report.Sort(true);
                            cursor.NeedInvalidate = true;
                        }

                        selectIndex = -1;                        
                        return true;
                    }

                    x = x + (border.Width - 1);
                }
            }
            selectIndex = -1;
            return false;
        }

        /// <summary>
        /// Re-running Open with the current cursor attaches or hides the text box right away.
        /// </summary>
        public bool SearchableSort 
        {
            get { return searchableSort; }
            set 
            {
                searchableSort = value;
                Open(Cursor);
            }
        }

        /// <summary>
        /// Detaching from the previous cursor's window first keeps the text box from being added
        /// twice. When search is on, the vertical position is set here (Report.y plus 46, height
        /// 30), and RefreshLayout sets the horizontal one.
        /// </summary>
        public override void Open(UBCursor cursor)
        {
            if (Cursor != null)
            {
                CloseUp(Cursor);
            }

            Cursor = cursor;
            if (SearchableSort == true &&cursor != null)
            {
                cursor.Wnd.Controls.Add(edSearch);

                edSearch.Visible = true;
                edSearch.Top = (int)Report.y + 50 - 4;
                edSearch.Height = 30;
                RefreshLayout();
            }
            else
            {
                edSearch.Visible = false;
            }
        }

        public override void CloseUp(UBCursor cursor)
        {
            // The cursor passed in must be the one whose window holds the text box.
            cursor.Wnd.Controls.Remove(edSearch);
        }

        /// <summary>
        /// Window coordinates come from adding Report.x to the bounds: the box starts 10 into the
        /// right half and is half the width minus 60 wide.
        /// </summary>
        protected override void RefreshLayout()
        {
            if (SearchableSort == true)
            {
                edSearch.Left = (int)(this.Report.x + rcBounds.X + rcBounds.Width / 2 + 10);
                edSearch.Width = (int)(rcBounds.Width / 2 - 60);
            }
        }

        public string SearchText
        {
            get { return edSearch.Text; }
            set { edSearch.Text = value; }
        }

        /// <summary>
        /// Flips the active tab's direction without sorting, so sortIndex must be a valid index.
        /// </summary>
        public void ToggleMethod()
        {
            if (sortItems[sortIndex].method == SortMethod.ascending)
            {
                sortItems[sortIndex].method = SortMethod.descending;
            }
            else
            {
                sortItems[sortIndex].method = SortMethod.ascending;
            }
        }

        /// <summary>
        /// The text box is attached to a window only when search is on, so focus is requested only
        /// then.
        /// </summary>
        public void Focus()
        {
            if(SearchableSort == true)
            {
                edSearch.Focus();
            }
        }
    }
}
