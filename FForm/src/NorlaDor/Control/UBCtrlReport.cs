/*
 * Draws and drives a scrollable list of report rows under an optional sort/search bar and column
 * header, inside a rounded frame with an optional border. Everything is stacked vertically: sort
 * bar (SortControlHeight), header (HeaderHeight), then rows shifted by itemOffset and by topPos,
 * which is the negated vertical scroll position; leftPos does the same horizontally for header and
 * rows. RefreshLayout sizes the parts and calls RecalcScroll, which sets the scroll ranges and
 * clamps both offsets through the scroll bars. Each mouse handler rebuilds the same stack to map a
 * point to a row. Selection is reported to Parent.Command with 0 on select, 1 on double-click or
 * Enter, and -1 when nothing is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;

using MsgBox = System.Windows.Forms.MessageBox;

namespace NorlaDor.Control
{
    public class UBCtrlReport : UBControl, IDisposable
    {
        /// <summary>
        /// Signature of invalidate; InvalidateList hands an instance to Cursor.Wnd.Invoke instead
        /// of calling the window's Invalidate directly.
        /// </summary>
        public delegate void InvalidateMe(UBCursor cursor);

        /// <summary>
        /// Bound to invalidate in the constructor; InvalidateList passes it to the window's Invoke.
        /// </summary>
        public InvalidateMe invalidateControl;

        protected UBScrollBar scrollBar = new UBScrollBar();
        protected UBScrollBar hscrollBar = new UBScrollBar();

        protected UBCtrlReportHeader header = new UBCtrlReportHeader();
        protected UBCtrlReportSearcher sortHeader = new UBCtrlReportSearcher();
        protected List<UBCtrlReportItem> items = new List<UBCtrlReportItem>();

        protected UBToolTip toolTip = new UBToolTip();
        /// <summary>
        /// Vertical scroll offset, zero or negative after each sync, because it is stored as
        /// -scrollBar.Pos. Rendering starts rows at topPos, and hit tests subtract it; for example,
        /// Pos 64 gives topPos -64 and draws every row 64 units higher.
        /// </summary>
        protected float topPos;
        /// <summary>
        /// Horizontal counterpart of topPos, kept as -hscrollBar.Pos and added to the x origin of
        /// both header and rows so they scroll together.
        /// </summary>
        protected float leftPos;
        /// <summary>
        /// Extra gap before the first row. It is added in rendering, in every hit-test loop and to
        /// the vertical scroll range, so all of them stay aligned.
        /// </summary>
        protected float itemOffset;
        /// <summary>
        /// Tooltip anchor for the hovered row, captured in _Render and read by _MouseMove, so it
        /// holds the position from the most recent paint.
        /// </summary>
        protected float m_toolTipX;
        protected float m_toolTipY;

        public UBCtrlReportHeader Header { get { return header; } }
        /// <summary>
        /// Returns the header's own list, so adding or removing here changes what the header draws.
        /// </summary>
        public List<UBReportColumn> Columns { get { return header.Columns; } }
        /// <summary>
        /// Live row list; rows added directly are not linked to this report, and the scroll range
        /// does not update until Refresh.
        /// </summary>
        public List<UBCtrlReportItem> Records { get { return items; } }

        public bool ShowHeader { get; set; }
        /// <summary>
        /// Forwards to the searcher's own flag. This is separate from ShowSortControl, which
        /// decides whether the bar takes space and is drawn at all.
        /// </summary>
        public bool ShowSortItem 
        {
            get { return sortHeader.ShowSortControl; }
            set { sortHeader.ShowSortControl = value; }
        }

        public bool ShowGrid {get; set;}

        public bool IsVScrollVisible { get { return scrollBar.Visible; } }

        public bool HasBorder {get; set;}

        public bool ResizableHeader { 
            get {  return header.ResizableHeader; }
            set { header.ResizableHeader = value; }
        }
        public bool MovableHeader
        {
            get { return header.MovableHeader; }
            set { header.MovableHeader = value; }
        }

        /// <summary>
        /// Also shows or hides the sort bar, so both stay in step.
        /// </summary>
        public override bool Visible
        {
            get { return bVisible; }
            set
            {
                bVisible = value;
                sortHeader.Visible = value;
            }
        }

        /// <summary>
        /// Re-linking Report on assignment lets a replacement searcher reach this report; its
        /// bounds are only set on the next RefreshLayout.
        /// </summary>
        public UBCtrlReportSearcher SortHeader
        {
            get { return sortHeader; }
            set
            {
                sortHeader = value;
                sortHeader.Report = this;
            }
        }

        /// <summary>
        /// The defaults give a 24-unit header and 32-unit rows. The sort bar is hidden until
        /// ShowSortControl is set, even though the searcher's own ShowSortItem flag starts on.
        /// </summary>
        public UBCtrlReport()
        {
            ShowHeader = true;
            ShowSortControl = false;

            HeaderFont = "맑은 고딕";
            HeaderFontSize = 9;
            HeaderFontColor = Color.FromArgb(0, 0, 0);
            HeaderHeight = 24;
            HeaderColor = Color.FromArgb(224, 227, 232);

            ItemFont = "맑은 고딕";
            ItemFontSize = 9;
            ItemFontColor = Color.FromArgb(34, 34, 34);
            ItemBackColor = Color.FromArgb(255, 255, 255);
            ItemSelectColor = Color.FromArgb(117, 131, 154);
            ItemOverColor = Color.FromArgb(239, 242, 248);
            ItemSelectTextColor = Color.FromArgb(255, 255, 255);

            ItemHeight = 32;
            GridColor = Color.FromArgb(220, 220, 220);

            BorderColor = Color.FromArgb(204, 209, 217);
            BackColor = Color.FromArgb(255, 255, 255);
            HasBorder = true;

            topPos = 0;
            leftPos = 0;
            EvenItem = false;

            // 20 matches the height SearchableSort applies when switched off; switching it on
            // raises it to 40.
            SortControlHeight = 20;

            sortHeader.Report = this;
            SortColumn = null;
            ShowSortItem = true;

            NoDataString = "검색결과가 없습니다.";

            // Marks the second bar as the horizontal one; RecalcScroll and CalcHeaderWidthScroll
            // place it along the bottom edge.
            hscrollBar.Horz = true;
            Shadow = false;
            BorderRound = 4;

            FillBack = true;
            RoundRB = RoundRT = true;
            RoundLT = RoundLB = true;

            ShowToolTip = false;

            invalidateControl = new InvalidateMe(invalidate);
        }

        /// <summary>
        /// Target of invalidateControl; repaints the window that owns the given cursor.
        /// </summary>
        public void invalidate(UBCursor cursor)
        {
            cursor.Wnd.Invalidate();
        }

        /// <summary>
        /// Does nothing until Open has stored a cursor. It routes the repaint through the window's
        /// Invoke using the stored delegate.
        /// </summary>
        public void InvalidateList()
        {
            if (Cursor != null)
            {
                Cursor.Wnd.Invoke(invalidateControl, Cursor);
            }
        }

        #region Appearance
        public string HeaderFont
        {
            get { return header.HeaderFont; }
            set { header.HeaderFont = value; }
        }
        public float HeaderFontSize
        {
            get { return header.HeaderFontSize; }
            set { header.HeaderFontSize = value; }
        }
        public Color HeaderFontColor
        {
            get { return header.HeaderFontColor; }
            set { header.HeaderFontColor = value; }
        }
		/// <summary>
		/// The getter reads the header's bounds. The setter rewrites them as (0, 0, width, value),
		/// so it also resets the header width to the report's current width.
		/// </summary>
		public float HeaderHeight{
			get{ return header.Bounds.Height; }
			set{ header.SetBounds(0, 0, width, value);}
		}
        public Color HeaderColor
        {
            get { return header.BackColor; }
            set { header.BackColor = value; }
        }

        public string ItemFont {get; set;}
        public float ItemFontSize {get; set;}
        public Color ItemFontColor {get; set;}
        public Color ItemBackColor {get; set;}
        public Color ItemSelectColor {get; set;}
        public Color ItemSelectTextColor { get; set; }
        public Color ItemOverColor {get; set;}

        /// <summary>
        /// Fallback height: every layout, render, scroll and hit-test loop uses it for a row whose
        /// Bounds.Height is 0, and AddNewRecord gives new rows this height.
        /// </summary>
        public float ItemHeight {get; set;}
        public Color GridColor {get; set;}

        public Color BorderColor {get; set;}
        public bool RoundLT{ get; set; }
        public bool RoundRT { get; set; }
        public bool RoundLB { get; set; }
        public bool RoundRB { get; set; }
        public Color BackColor {get; set;}
        public bool FillBack {get; set;}

        /// <summary>
        /// When true, _Render marks rows 0, 2, 4 and so on as Even on every paint. Hidden rows
        /// count toward the index; when false, Even is left untouched.
        /// </summary>
        public bool EvenItem { get; set; }

        /// <summary>
        /// Set by _MouseMove to the visible row under the pointer and reset to null at the start of
        /// each move that reaches the rows.
        /// </summary>
        public UBCtrlReportItem OverItem {get; set;}
        /// <summary>
        /// Cleared on every left button down and set again only when a visible row is hit, so a
        /// click on empty space leaves it null.
        /// </summary>
        public UBCtrlReportItem SelectedItem {get; set;}

        /// <summary>
        /// Anchor for Shift and drag range selection, stored as a row object and looked up again by
        /// scanning items. If it is no longer in the list, the range starts at index 0.
        /// </summary>
        protected UBCtrlReportItem MultiSelectStartItem { get; set; }

        protected UBReportColumn SortColumn { get; set; }
        public bool Shadow { get; set; }
        /// <summary>
        /// Corner radius passed to every GetRoundRect call for fill, clip and border.
        /// </summary>
        public float BorderRound { get; set; }

        public string NoDataString { get; set; }

        #endregion

        #region Rendering

        /// <summary>
        /// Paints in this order: sort bar, background, outer rounded clip, header, inner clip for
        /// the row viewport, rows, scroll bars with the original clip restored, then the border.
        /// itop tracks the next row's top, and rcTemp shrinks from the whole control to the row
        /// viewport as each band is placed.
        /// </summary>
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            // Starts at topPos, so rows scrolled above the viewport get negative tops and are
            // skipped by the intersection test.
            float itop = topPos;
            float sortTop = 0;
            Region oldRegion = g.Clip;

            // Local-coordinate viewport, reduced below by the sort bar and header heights; row
            // visibility is tested against it.
            RectangleF rcTemp = new RectangleF(0, 0, width, height);

            // Same rectangle moved into parent coordinates by rcBounds, which ConvertToScreen
            // expects.
            RectangleF realRect = rcTemp;
            realRect = rcTemp;
            realRect.X += rcBounds.X;
            realRect.Y += rcBounds.Y;

            // The sort bar is shown when it is enabled and there are at least two rows or the
            // searcher is visible, the same rule the mouse handlers use.
            if (ShowSortControl && (items.Count > 1 || SortHeader.Visible))
            {
                // The bar is drawn at the control's origin; sortTop then moves the header down by
                // the bar height.
                sortHeader.Render(g, left + x, top + y + sortTop, cursor);
                itop += SortControlHeight;
                sortTop += SortControlHeight;
                rcTemp.Y += SortControlHeight;
                rcTemp.Height -= SortControlHeight;
            }

            if (FillBack)
            {
                // Background and outer clip use the whole control, so the rounded corners also
                // cover the sort bar area.
                RectangleF rt = ConvertToScreen(realRect, left, top, cursor.ZoomFactor);
                SolidBrush brush = new SolidBrush(BackColor);
                using (GraphicsPath path = GetRoundRect(rt, BorderRound, RoundLT, RoundRT, RoundLB, RoundRB))
                {
                    g.FillPath(brush, path);
                }
            }

            GraphicsPath outerPath = GetRoundRect(ConvertToScreen(realRect, left, top, cursor.ZoomFactor), BorderRound, RoundLT, RoundRT, RoundLB, RoundRB);

            // Keeps header and rows inside the rounded outline.
            g.SetClip(outerPath);

            if (ShowHeader)
            {
                if (FillBack)
                {
                    SolidBrush brush = new SolidBrush(HeaderColor);
                    RectangleF rt = ConvertToScreen(header.Bounds, left + x, top + y + sortTop, cursor.ZoomFactor);
                    // Fill width is the summed column width from ColumnWidth, drawn without
                    // leftPos, while the header itself is shifted by leftPos.
                    g.FillRectangle(brush, rt.X, rt.Y, header.ColumnWidth, rt.Height);
                }
                // Shifted by leftPos so header cells scroll horizontally with the row cells.
                header.Render(g, left + x + leftPos, top + y + sortTop, cursor);
                itop += header.height;

                sortTop += SortControlHeight;
                rcTemp.Height -= header.height;
                rcTemp.Y += header.height;
            }

            // Rebuilds the parent-coordinate viewport from the reduced rcTemp so the inner clip
            // and the empty-list text cover only the row area.
            realRect = rcTemp;
            realRect.X += rcBounds.X;
            realRect.Y += rcBounds.Y;

            // 12 is the scroll bar thickness; reserving it keeps rows from painting under either
            // bar.
            if (IsVScrollVisible)
                realRect.Width -= 12;

            if (hscrollBar.Visible)
                realRect.Height -= 12;

            // Only the bottom corners are rounded, because the top of the row area meets the
            // header or the sort bar.
            GraphicsPath innerPath = GetRoundRect(ConvertToScreen(realRect, left, top, cursor.ZoomFactor), BorderRound, false, false, RoundLB, RoundRB);
            g.SetClip(innerPath);

            // Example: topPos -64, sort bar 20, header 24, itemOffset 0 gives a first-row top of
            // -20, so the first row is partly hidden under the header band.
            itop += itemOffset;
            if (items.Count == 0)
            {
                // With no rows, centres NoDataString in the viewport using a fixed font name and
                // colour at ItemFontSize.
                Font noDataFont = new Font("맑은 고딕", ItemFontSize);
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                SolidBrush sb = new SolidBrush(Color.FromArgb(34, 34, 34));
                g.DrawString(NoDataString, noDataFont, sb, realRect, sf);
            }
            else
            {
                for (int i = 0; i < items.Count; i++)
                {
                    // Rows with zero height in their bounds fall back to ItemHeight, as in every
                    // other loop here.
                    float height = items[i].Bounds.Height == 0 ? ItemHeight : items[i].Bounds.Height;

                    RectangleF rt = new RectangleF(0, itop, width, height);
                    if (ShowToolTip && items[i] == OverItem)
                    {
                        // X is clamped so the tooltip never starts right of the control's right
                        // edge; Y is the row's top plus the row's own ToolTipY offset.
                        m_toolTipX = Math.Min(rcBounds.Width + left + x, items[i].ToolTipX + left + x);
                        m_toolTipY = rt.Y + items[i].ToolTipY + top + y;
                    }

                    // Rows outside the viewport are not rendered, but itop still advances past
                    // them so later rows stay in place.
                    RectangleF rtIntersect = RectangleF.Intersect(rt, rcTemp);

                    if (EvenItem)
                    {
                        items[i].Even = (i % 2 == 0 ? true : false);
                    }
                    if (!rtIntersect.IsEmpty)
                        items[i].Render(g, left + x + leftPos, top + itop + y, cursor);

                    // Only visible rows advance itop, so hidden rows take no vertical space,
                    // matching RecalcScroll and the hit tests.
                    if (items[i].Visible)
                    {
                        itop += height;
                    }
                    // Stops once the running top passes rcBounds.Bottom; rows after that point are
                    // not visited in this paint.
                    if (itop > rcBounds.Bottom)
                        break;
                }
            }

            // The clip is restored first so the scroll bars and border, which lie on the edges,
            // are not cut by the rounded clips.
            g.Clip = oldRegion;
            scrollBar.Render(g, left + x, top + y, cursor);
            hscrollBar.Render(g, left + x, top + y, cursor);

            if (HasBorder)
            {
                // Uses the full control bounds so the border encloses the sort bar, header and
                // rows.
                rcTemp = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);
                Pen p = new Pen(BorderColor);
                using (GraphicsPath path = GetRoundRect(rcTemp, BorderRound, RoundLT, RoundRT, RoundLB, RoundRB))
                {
                    g.DrawPath(p, path);
                }
            }
            innerPath.Dispose();
            outerPath.Dispose();
        }

        #endregion

        #region Data
        /// <summary>
        /// Returns the new count, which is the new row's index plus one; for example, the first
        /// call on an empty report returns 1. Layout is not refreshed here, so call Refresh
        /// afterwards.
        /// </summary>
        public int AddNewRecord()
        {
            UBCtrlReportItem item = new UBCtrlReportItem();
            item.Report = this;
            item.height = ItemHeight;

            items.Add(item);

            return items.Count;
        }
        /// <summary>
        /// Keeps the item's own height, unlike AddNewRecord, and does not refresh layout either.
        /// </summary>
        public int AddRecord(UBCtrlReportItem item)
        {
            item.Report = this;

            items.Add(item);
            return items.Count;
        }
        /// <summary>
        /// Columns added this way are always centre-aligned.
        /// </summary>
        public UBReportColumn AddColumn(int id, string caption, float width)
        {
            return Header.AddColumn(id, caption, width, StringAlignment.Center);
        }
        public void ClearColumns()
        {
            Header.ClearColumns();
        }

        #endregion

        #region Layout

        /// <summary>
        /// Sets sizes only: row bounds are reset to (0, 0, width, h) because each row's position is
        /// recomputed on every paint and hit test. Example: width 300, sort bar shown at 20, header
        /// 24 gives a vertical bar at x 287, y 44, 12 wide, reaching the bottom. A lone column is
        /// stretched to the full width; RecalcScroll runs last.
        /// </summary>
        protected override void RefreshLayout()
        {
            float sortTop = 0;
            // Bounds are set even when the bar is hidden, so it is ready as soon as it is shown.
            sortHeader.SetBounds(0, sortTop, width, SortControlHeight);

            if (ShowSortControl && (items.Count > 1 || SortHeader.Visible))
            {
                sortTop += SortControlHeight;
            }

            header.SetBounds(0, 0, width, header.height);
            // Uses HeaderHeight, the header's bounds height, to push the vertical scroll bar below
            // the header.
            if (ShowHeader)
                sortTop += HeaderHeight;

            scrollBar.SetBounds(width - 13, sortTop, 12, height - sortTop);

            for (int i = 0; i < items.Count; i++)
            {
                items[i].SetBounds(0, 0, width, items[i].Bounds.Height == 0 ? ItemHeight : items[i].Bounds.Height);
            }
            if (header.Columns.Count == 1)
            {
                header.Columns[0].width = width;
            }
            RecalcScroll();
        }
        /// <summary>
        /// Range is the summed height of visible rows plus itemOffset; for example, three visible
        /// 32-unit rows give 96. If the view is scrolled past that total, it snaps back to the top.
        /// Writing -topPos into the bar and reading it back lets the bar clamp the offset. A
        /// visible horizontal bar takes 12 from the vertical bar's current height and adds 12 to
        /// the range, which assumes RefreshLayout has just reset that height.
        /// </summary>
        protected virtual void RecalcScroll()
        {
            float rh = 0;
            for (int i = 0; i < items.Count; i++)
			{
				if (items[i].Visible) {
					rh += items[i].Bounds.Height == 0 ? ItemHeight : items[i].Bounds.Height;
				}
			}

			rh += itemOffset;

			scrollBar.SetRange(0, rh);
            // Example: topPos -200 with content height 96 resets to 0.
            if (rh < -topPos)
            {
                topPos = 0;
            }

            // The round trip through the scroll bar keeps topPos within whatever range the bar
            // enforces.
            scrollBar.Pos = -topPos;
            topPos = -scrollBar.Pos;

            CalcHeaderWidthScroll();
            if (hscrollBar.Visible)
            {
                scrollBar.SetBounds(scrollBar.Bounds.X, scrollBar.Bounds.Y, scrollBar.Bounds.Width, scrollBar.Bounds.Height - 12);
                scrollBar.SetRange(0, rh + 12);
                if (rh < -topPos)
                {
                    topPos = 0;
                }

                scrollBar.Pos = -topPos;
                topPos = -scrollBar.Pos;
            }

        }

        /// <summary>
        /// Horizontal range is the sum of all column widths. While the last column is being
        /// resized, leftPos is pinned so that column's right edge meets the viewport's right side;
        /// for example, width 400, columns totalling 500 and a visible vertical bar give 400 - 500
        /// - 12 = -112. The bar then clamps leftPos and is placed 12 high along the bottom, 12
        /// narrower when the vertical bar shows.
        /// </summary>
        protected void CalcHeaderWidthScroll()
        {
            float totalWidth = 0;
            for (int i = 0; i < header.Columns.Count; i++)
            {
                totalWidth += header.Columns[i].width;
            }
            hscrollBar.SetRange(0, totalWidth);

            if (header.AdjustColumnIndex != -1 && header.AdjustColumnIndex == header.Columns.Count - 1)
            {
                if (scrollBar.Visible)
                    leftPos = rcBounds.Width - totalWidth - 12;
                else
                    leftPos = rcBounds.Width - totalWidth;
            }
            hscrollBar.Pos = -leftPos;
            leftPos = -hscrollBar.Pos;
            if (scrollBar.Visible)
                hscrollBar.SetBounds(0, height - 13, width - 12, 12);
            else
                hscrollBar.SetBounds(0, height - 13, width, 12);
        }

        #endregion

        #region Events

        /// <summary>
        /// Empties the row list through Clear, so a subclass overriding Clear also changes what
        /// Dispose does.
        /// </summary>
        public void Dispose()
        {
            Clear();
        }
        public virtual void Clear()
        {
            items.Clear();
        }

        /// <summary>
        /// Call after adding rows or columns so bounds and scroll ranges include them.
        /// </summary>
        public void Refresh()
        {
            RefreshLayout();
        }
        /// <summary>
        /// Set true by a multi-select click with Shift or Ctrl, left false by a plain click, and
        /// cleared on every button up or change of MultiSelect. _MouseMove extends the drag range
        /// only while it is true.
        /// </summary>
        protected bool bMouseDown { get; set; }
        /// <summary>
        /// The scroll bars get the click first, then this report takes key and focus and clears
        /// SelectedItem, then the sort bar, header and rows are tried in stacking order. The click
        /// is always consumed, even when no row is hit.
        /// </summary>
        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            if (scrollBar.LButtonDown(px - x, py - y, cursor))
                return true;

            if (hscrollBar.LButtonDown(px - x, py - y, cursor))
                return true;

            // Makes KeyDown arrive here for arrow and Enter navigation.
            cursor.KeyControl = this;
            SelectedItem = null;

            cursor.FocusControl = this;

            float sortTop = 0;

            if (ShowSortControl)
            {
                if (items.Count > 1 || SortHeader.Visible)
                {
                    if (sortHeader.LButtonDown(px - x, py - y - sortTop, cursor))
                        return true;
                    sortTop += SortControlHeight;
                }
            }
            if (ShowHeader)
            {
                if (header.LButtonDown(px - x - leftPos, py - y - sortTop, cursor))
                    return true;
                sortTop += HeaderHeight;
            }

            int index = -1;
            // From here sortTop is the top of the next row before scrolling, advanced by each
            // visible row's height.
            sortTop += itemOffset;

            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].Visible)
                {
                    // Example: sort bar 20, header 24, topPos -32, 32-unit rows, local y 60. Row 0
                    // tests 60 - 44 + 32 = 48 and misses; sortTop becomes 76; row 1 tests 16 and
                    // is hit.
                    if (items[i].Contains(px - x, py - y - sortTop - topPos))
                    {
                        index = i;

                        // A row that declines the press stops the search, but index is already
                        // set, so the selection logic below still selects it.
                        if (!items[i].LButtonDown(px - x, py - y - sortTop - topPos, cursor))
                            break;

                        SelectedItem = items[index];

                        // In single-select mode the handled row ends the click here; multi-select
                        // goes on to the range rules below.
                        if (MultiSelect)
                            break;
                        else
                            return true;
                    }
                    sortTop += items[i].Bounds.Height == 0 ? ItemHeight : items[i].Bounds.Height;
                }
            }
            if (index >= 0 && index < items.Count)
            {
                SelectedItem = items[index];
                if (MultiSelect)
                {
                    bMouseDown = true;
                    // Shift with an anchor selects every row from the anchor through the clicked
                    // row, inclusive, without clearing other selections. Without an anchor, the
                    // clicked row becomes the anchor and is not marked.
                    if (Win32.GetAsyncKeyState(Keys.ShiftKey) != 0)
                    {
                        if (MultiSelectStartItem != null)
                        {
                            int start = 0;
                            for (int i = 0; i < items.Count; i++)
                            {
                                if (items[i] == MultiSelectStartItem)
                                {
                                    start = i;
                                    break;
                                }
                            }
                            int min = Math.Min(start, index);
                            int max = Math.Max(start, index);
                            for (int i = min; i <= max; i++)
                            {
                                items[i].Selected = true;
                            }
                        }
                        else
                        {
                            MultiSelectStartItem = items[index];
                        }
                    }
                    else if (Win32.GetAsyncKeyState(Keys.ControlKey) != 0)
                    {
                        // Ctrl toggles just this row and moves the anchor to it.
                        items[index].Selected = !items[index].Selected;
                        MultiSelectStartItem = items[index];
                    }
                    else
                    {
                        // A plain click clears every row, selects only this one and makes it the
                        // anchor.
                        for (int i = 0; i < items.Count; i++)
                        {
                            items[i].Selected = false;
                        }
                        items[index].Selected = true;
                        MultiSelectStartItem = items[index];
                        bMouseDown = false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Scroll bar drags update topPos or leftPos from the bar position. Header moves that
        /// change a column width call CalcHeaderWidthScroll. Otherwise the row under the pointer
        /// becomes OverItem, may extend a drag selection and may show a tooltip. Returns false at
        /// the end, so the move is not marked as consumed.
        /// </summary>
        protected override bool _MouseMove(float px, float py, UBCursor cursor)
        {
            if (scrollBar.MouseMove(px - x, py - y, cursor))
            {
                topPos = -scrollBar.Pos;
                cursor.NeedInvalidate = true;
                return true;
            }

            if (hscrollBar.MouseMove(px - x, py - y, cursor))
            {
                leftPos = -hscrollBar.Pos;
                cursor.NeedInvalidate = true;
                return true;
            }

            OverItem = null;

            float sortTop = 0;

            if (ShowSortControl)
            {
                if (items.Count > 1 || SortHeader.Visible)
                {
                    if (sortHeader.MouseMove(px - x, py - y - sortTop, cursor))
                        return true;
                    sortTop += SortControlHeight;
                }
            }
            if (ShowHeader)
            {
                if (header.MouseMove(px - x - leftPos, py - y - sortTop, cursor))
                {
                    CalcHeaderWidthScroll();
                    return true;
                }
                sortTop += HeaderHeight;
            }
            // Hovering anywhere in the control claims the mouse wheel, which _MouseWheel checks.
            if (Contains(px, py))
            {
                cursor.MouseWheelControl = this;
            }

            sortTop += itemOffset;

            int index = -1;

            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].Visible)
                {
                    if (items[i].Contains(px - x, py - y - sortTop - topPos))
                    {
                        index = i;

                        items[i].MouseMove(px - x, py - y - sortTop - topPos, cursor);

                        // A drag with no modifier keys held and an anchor set reselects exactly
                        // the rows from the anchor through the hovered row.
                        if (MultiSelect && bMouseDown && Win32.GetAsyncKeyState(Keys.ShiftKey) == 0 && Win32.GetAsyncKeyState(Keys.ControlKey) == 0 && MultiSelectStartItem != null)
                        {
                            int start = 0;
                            for (int i1 = 0; i1 < items.Count; i1++)
                            {
                                if (items[i1] == MultiSelectStartItem)
                                {
                                    start = i1;
                                    break;
                                }
                            }

                            for (int i1 = 0; i1 < items.Count; i1++)
                            {
                                items[i1].Selected = false;
                            }

                            int min = Math.Min(start, index);
                            int max = Math.Max(start, index);
                            for (int i1 = min; i1 <= max; i1++)
                            {
                                items[i1].Selected = true;
                            }
                        }
                        break;
                    }
                    sortTop += items[i].Bounds.Height == 0 ? ItemHeight : items[i].Bounds.Height;
                }
            }
            if (index >= 0 && index < items.Count)
            {
                OverItem = items[index];
                if (ShowToolTip)
                {
                    if (OverItem != null)
                    {
                        if (OverItem.IsShowToolTip)
                        {
                            // The tooltip shows the row's ToString() in a 200 by 30 box at the
                            // position saved by the last paint.
                            toolTip.Tip = OverItem.ToString();
                            toolTip.Show((int)m_toolTipX, (int)m_toolTipY, 200, 30, cursor.Wnd);
                            toolTip.Invalidate();
                        }
                        else
                            toolTip.Hide();
                    }
                    else
                        toolTip.Hide();
                }
            }
            return false;
        }
        /// <summary>
        /// Count of selected rows between the anchor and the released row, inclusive, recomputed by
        /// _LButtonUp.
        /// </summary>
        public int MultiSelectCount{get;set;}
        /// <summary>
        /// Clears bMouseDown before anything else, so drag selection ends even when a scroll bar or
        /// the header takes the release. A row whose LButtonUp returns true consumes the release
        /// with no notification. Otherwise Parent gets Command 0 and OnSelected runs when the
        /// released row is the selected one or the range holds two or more selected rows. Example:
        /// anchor row 2, release on row 5 with rows 2 to 5 selected gives a count of 4.
        /// </summary>
        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            bMouseDown = false;
            if (scrollBar.LButtonUp(px - x, py - y, cursor))
            {
                topPos = -scrollBar.Pos;
                cursor.NeedInvalidate = true;
                return true;
            }

            if (hscrollBar.LButtonUp(px - x, py - y, cursor))
            {
                leftPos = -hscrollBar.Pos;
                cursor.NeedInvalidate = true;
                return true;
            }

            float sortTop = 0;

            if (ShowSortControl)
            {
                if (items.Count > 1 || SortHeader.Visible)
                {
                    if (sortHeader.LButtonUp(px - x, py - y - sortTop, cursor))
                        return true;
                    sortTop += SortControlHeight;
                }
            }
            if (ShowHeader)
            {
                if (header.LButtonUp(px - x - leftPos, py - y - sortTop, cursor))
                    return true;
                sortTop += HeaderHeight;
            }

            int index = -1;
            sortTop += itemOffset;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].Visible)
                {
                    if (items[i].Contains(px - x, py - y - sortTop - topPos))
                    {
                        index = i;
                        if (!items[i].LButtonUp(px - x, py - y - sortTop - topPos, cursor))
                            break;

                        return true;
                    }

                    sortTop += items[i].Bounds.Height == 0 ? ItemHeight : items[i].Bounds.Height;
                }
            }
            if (index >= 0 && index < items.Count)
            {
                bool multiSelectChanged = false;
                if (MultiSelect && MultiSelectStartItem != null)
                {
                    int start = 0;
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (items[i] == MultiSelectStartItem)
                        {
                            start = i;
                            break;
                        }
                    }
                    int min = Math.Min(start, index);
                    int max = Math.Max(start, index);
                    MultiSelectCount = 0;
                    for (int i = min; i <= max; i++)
                    {
                        if (items[i].Selected)
                        {
                            MultiSelectCount++;
                        }
                    }
                    if (MultiSelectCount >= 2)
                    {
                        multiSelectChanged = true;
                    }
                }

                // SelectedItem equals the released row when press and release landed on the same
                // row.
                if( SelectedItem == items[index] || multiSelectChanged )
                {
                    if (Parent != null)
                        Parent.Command(ID, 0, cursor);

                    OnSelected(SelectedItem, index, cursor);
                }
            }

            // Reported whenever nothing is selected after the release, including clicks on empty
            // space.
            if (SelectedItem == null && Parent != null)
                Parent.Command(ID, -1, cursor);

            return true;
        }
        /// <summary>
        /// Acts only if _MouseMove last handed the wheel to this control. A positive delta moves
        /// toward the top; for example, delta 120 at topPos -200 gives -80, and the bar then clamps
        /// it.
        /// </summary>
        protected override void _MouseWheel(int delta, UBCursor cursor)
        {
            if (cursor.MouseWheelControl == this)
            {
                topPos += delta;
                scrollBar.Pos = -topPos;
                topPos = -scrollBar.Pos;
                cursor.NeedInvalidate = true;
            }
        }

        /// <summary>
        /// Hook run after Command 0 on a confirmed selection; empty here.
        /// </summary>
        protected virtual void OnSelected(UBCtrlReportItem item, int index, UBCursor cursor)
        {
        }

        /// <summary>
        /// Skips the sort bar and header but still adds their heights so rows line up with the
        /// press handlers. In multi-select mode all selections are cleared first, even if no row is
        /// hit. Command 1 is sent only when the row's own handler returns true; any hit on a
        /// visible row returns true.
        /// </summary>
        protected override bool _LButtonDblClk(float px, float py, UBCursor cursor)
        {
            if (!Contains(px, py))
                return false;
            float sortTop = 0;

            if (ShowSortControl)
            {
                if (items.Count > 1 || SortHeader.Visible)
                {
                    sortTop += SortControlHeight;
                }
            }
            if (ShowHeader)
                sortTop += HeaderHeight;

            sortTop += itemOffset;

            if (MultiSelect)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    items[i].Selected = false;
                }
            }
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].Visible)
                {
                    if (items[i].Contains(px - x, py - y - sortTop - topPos))
                    {
                        if (items[i].LButtonDblClk(px - x, py - y - sortTop - topPos, cursor))
                        {
                            SelectedItem = items[i];
                            if (Parent != null)
                                Parent.Command(ID, 1, cursor);
                        }

                        return true;
                    }
                    sortTop += items[i].Bounds.Height == 0 ? ItemHeight : items[i].Bounds.Height;
                }
            }
            return false;
        }

        #endregion

        #region Sorting

        /// <summary>
        /// Forwards to the searcher, which owns the list of sort choices.
        /// </summary>
        public void AddSortColumn(int ID, string sortColumn, UBCursor cursor, UBCtrlReportSearcher.SortMethod method = UBCtrlReportSearcher.SortMethod.ascending)
        {
            sortHeader.AddSortColumn(ID, sortColumn, cursor, method );
        }
        /// <summary>
        /// Together with the row-count rule, decides whether the sort bar takes space; ShowSortItem
        /// is the searcher's own separate flag.
        /// </summary>
        public bool ShowSortControl { get; set; }
        public float SortControlHeight { get; set; }

        /// <summary>
        /// Hook for subclasses; empty here.
        /// </summary>
        public virtual void Sort(bool bReload = true)
        {
        }

        /// <summary>
        /// Switching searchable sort sets the bar height to 40, or back to 20, and relays out at
        /// once so the header and rows move.
        /// </summary>
        public bool SearchableSort
        {
            get { return sortHeader.SearchableSort; }
            set 
            { 
                sortHeader.SearchableSort = value;
                if (value)
                {
                    SortControlHeight = 40;
                }
                else
                {
                    SortControlHeight = 20;
                }
                RefreshLayout();
            }
        }

        /// <summary>
        /// Hook for subclasses; empty here.
        /// </summary>
        public virtual void Search()
        {
        }
        #endregion

        #region Open Close
        /// <summary>
        /// Stores the cursor that InvalidateList and KeyDown's Parent.Command calls rely on; until
        /// then those paths have no cursor to use.
        /// </summary>
        public override void Open(UBCursor cursor)
        {
            sortHeader.Open(cursor);
            this.Cursor = cursor;
            bMouseDown = false;
        }

        public override void CloseUp(UBCursor cursor)
        {
            sortHeader.CloseUp(cursor);
        }

		/// <summary>
		/// Only binds the config object; no columns are built until EndColumns or RefreshColumns.
		/// </summary>
		public void InitColumns(UBReportHeaderConfigInfoData columnConfig)
		{
			header.ConfigColumn = columnConfig;
		}
		/// <summary>
		/// Rebuilds the header columns and sort choices from the bound config; does nothing when
		/// none is bound.
		/// </summary>
		public void EndColumns(bool bApplySortConfig = true)
		{
			if (header.ConfigColumn == null) return;
			header.AssignColumnFromConfig(bApplySortConfig);

		}

		public void RefreshColumns(bool bApplySortConfig = true)
		{
            if (header.ConfigColumn == null) return;

			header.AssignColumnFromConfig(bApplySortConfig);
        }

		/// <summary>
		/// Ignored unless InitColumns bound a config. A sortable column with no method defaults to
		/// Ascending, and an ID already present keeps its saved width and method.
		/// </summary>
		public void AddConfigColumns(int id, string caption, float width, bool sortable = false, UBReportColumnSortType method = UBReportColumnSortType.None)
		{
			if (header.ConfigColumn != null)
			{
				if (sortable && method == UBReportColumnSortType.None) method = UBReportColumnSortType.Ascending;
				header.AddColumnConfig(id, caption, width, sortable, (int)method);
			}

		}

		/// <summary>
		/// Sets the starting sort index only if none is stored yet (-1). bForce overwrites it and
		/// forces Ascending on the config entry at that list position, not at that column ID.
		/// </summary>
		public void InitSortIndex(int sortIndex, bool bForce = false)
		{
			if (header.ConfigColumn != null)
			{
				if (header.ConfigColumn.sortIndex == -1)
					header.ConfigColumn.sortIndex = sortIndex;

				if (bForce)
				{
					header.ConfigColumn.sortIndex = sortIndex;
					header.ConfigColumn.columns[sortIndex].method = (int)UBReportColumnSortType.Ascending;
				}
			}
		}

		#endregion

        /// <summary>
        /// Focus reaches the searcher only in searchable mode; otherwise nothing happens.
        /// </summary>
        public virtual void Focus()
        {
            if (SearchableSort)
            {
                sortHeader.Focus();
            }
        }
        /// <summary>
        /// Height left for rows. Example: bounds 300, header 24, sort bar 20, no horizontal bar
        /// gives 256. The sort bar is subtracted whenever ShowSortControl is on, without the
        /// row-count rule used elsewhere.
        /// </summary>
        protected float ReportHeight {
            get
            {
                float height = rcBounds.Height;
                if (ShowHeader)
                    height -= header.height;

                if (ShowSortControl)
                    height -= sortHeader.height;

                if (hscrollBar.Visible)
                    height -= hscrollBar.height;

                return height;
            }
        }

        protected bool multiSelect { get; set; }
        /// <summary>
        /// Changing the mode also ends any pending drag selection.
        /// </summary>
        public bool MultiSelect
        {
            get { return multiSelect; }
            set { multiSelect = value; bMouseDown = false; }
        }

        /// <summary>
        /// True only when more than two rows are selected; for example, two selected rows give
        /// false. The count stops early at three.
        /// </summary>
        public bool HasMultiSelect
        {
            get
            {
                if ( MultiSelect == false )
                    return false;
                int selCount = 0;
                for (int i = 0; i < Records.Count; i++)
                {
                    if (Records[i].Selected)
                    {
                        selCount++;
                        if (selCount > 2)
                            break;
                    }
                }
                if (selCount > 2)
                    return true;

                return false;
            }
        }
        /// <summary>
        /// With a selection, finds its index and the summed height of all rows above it, hidden
        /// ones included. Page, Home, End, Left and Right are ignored here and go to base. Up and
        /// Down skip hidden rows, stop silently at either end, send Command 0 and scroll by one row
        /// height if the new row leaves the view.
        /// </summary>
        public override bool KeyDown(Keys key, bool bControl)
        {
            if( SelectedItem != null )
            {
                float top = 0;
                int keyIndex = -1;
                for (int i = 0; i < Records.Count; i++)
                {
                    if (Records[i] == SelectedItem)
                    {
                        keyIndex = i;
                        break;
                    }
                    else
                    {
                        top += Records[i].height;
                    }
                }
                if ( keyIndex == -1 )
                    return false;

                switch (key)
                {
                    case Keys.Prior:
                    case Keys.Next:
                    case Keys.End:
                    case Keys.Home:
                    case Keys.Left:
                    case Keys.Right:
                        break;
                    case Keys.Up:
                        do
                        {
                            keyIndex--;
                            if (keyIndex < 0)
                            {
                                return true;
                            }
                        } while (Records[keyIndex].Visible == false);
                        SelectedItem = Records[keyIndex];
                        if (Parent != null)
                            Parent.Command(ID, 0, Cursor);
                        
                        // Example: 32-unit rows, topPos -64, moving from row 2 up to row 1 gives
                        // top 32; -64 + 32 < 0, so topPos becomes -32.
                        top -= SelectedItem.height;
                        if( topPos + top < 0 )
                        {
                            topPos += SelectedItem.height;
                            scrollBar.Pos = -topPos;
                            topPos = -scrollBar.Pos;
                        }
                        return true;

                    case Keys.Down:
                        do
                        {
                            keyIndex++;
                            if (keyIndex >= Records.Count)
                            {
                                return true;
                            }
                        } while (Records[keyIndex].Visible == false);
                        SelectedItem = Records[keyIndex];
                        if (Parent != null)
                            Parent.Command(ID, 0, Cursor);

                        top += SelectedItem.height;
                        // Example: ReportHeight 256, 32-unit rows, topPos 0. Moving to row 7 gives
                        // 224 + 32 = 256, which is not greater, so no scroll. Row 8 gives 288, so
                        // topPos becomes -32.
                        if (topPos + top + SelectedItem.height > ReportHeight)
                        {
                            topPos -= SelectedItem.height;
                            scrollBar.Pos = -topPos;
                            topPos = -scrollBar.Pos;
                        }
                        return true;

                    // Enter reports Command 1, the same code a double-click sends.
                    case Keys.Return:
                        if (Parent != null)
                            Parent.Command(ID, 1, Cursor);
                        return true;
                    case Keys.Space:
                        // The hook's result is returned as is, so base.KeyDown never sees Space
                        // while a row is selected.
                        return OnSpaceKeyDown(SelectedItem);
                }
                
            }
            else
            {
                // With nothing selected, Down, Left or Right picks a start row by walking row tops
                // until one is at or above -topPos. The key is consumed only if a row was chosen;
                // no Command is sent.
                if( key == Keys.Down || key == Keys.Right || key == Keys.Left)
                {
                    float top = 0;
                    for (int i = 0; i < Records.Count; i++)
                    {
                        if (-topPos >= top)
                        {
                            SelectedItem = Records[i];
                            break;
                        }
                        top += Records[i].height;
                    }
                    if (SelectedItem != null)
                        return true;
                }
            }
            return base.KeyDown(key, bControl);
        }

        /// <summary>
        /// Hook for Space on the selected row; false by default.
        /// </summary>
        protected virtual bool OnSpaceKeyDown( UBCtrlReportItem item )
        {
            return false;
        }

        /// <summary>
        /// Gates both the tooltip anchor capture in _Render and the tooltip display in _MouseMove.
        /// </summary>
        public bool ShowToolTip { get; set; }
    }
}
