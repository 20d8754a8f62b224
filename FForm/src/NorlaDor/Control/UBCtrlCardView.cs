/*
 * Lays out its items as a grid of fixed-size cards that scrolls vertically, and sends mouse input
 * to the card under the pointer. RefreshLayout works out how many columns fit and sets the scroll
 * bar range from the row count. _Render and HitTest both rely on that Column value, so
 * RefreshLayout must run before either of them. topPos is the vertical scroll offset. After each
 * change it is written to the scroll bar and read back, so any adjustment the bar makes is kept.
 * Clicks and double clicks update the selection and send Command codes 0 and 1 to the parent.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

using Dapper;


namespace NorlaDor.Control
{
    public class UBCtrlCardView : UBControl, IDisposable
    {
        /// <summary>
        /// Cards in insertion order. An item's index alone fixes its grid cell: column is index %
        /// Column and row is index / Column.
        /// </summary>
        protected List<UBCtrlCardViewItem> items = new List<UBCtrlCardViewItem>();
        protected UBScrollBar scrollBar = new UBScrollBar();
        /// <summary>
        /// Vertical scroll offset in pixels, added to every card's drawn Y. It is kept as the
        /// negation of scrollBar.Pos, so a bar position of 60 means content drawn 60 pixels higher.
        /// </summary>
        protected float topPos;

        public UBCtrlCardView()
        {
            // Card pitch is size plus gap, so with these defaults each column takes 105 pixels and
            // each row takes 30.
            ItemWidth = 100.0f;
            ItemHeight = 25.0f;
            ItemWidthCap = 5.0f;
            ItemHeightCap = 5.0f;
            HasBorder = true;

            BorderColor = Color.FromArgb(160, 160, 160);
            ItemSelectColor = Color.FromArgb(181, 188, 200);
            ItemOverColor = Color.FromArgb(10, 0, 0, 0);
            ItemSelectTextColor = Color.FromArgb(255, 255, 255);

            ItemFont = "맑은 고딕";
            ItemFontSize = 9.0f;
            ItemFontColor = Color.FromArgb(0, 0, 0);

            topPos = 0;
            AllowMultiSelect = false;
        }

        public bool IsScrollVisible
        {
            get { return this.scrollBar.Visible; }
        }

        public float ItemWidth { get; set; }
        public float ItemHeight { get; set; }
        public float ItemWidthCap { get; set; }
        public float ItemHeightCap { get; set; }
        public Color BorderColor { get; set; }
        public Color ItemSelectColor { get; set; }
        public Color ItemOverColor { get; set; }
        public Color ItemSelectTextColor { get; set; }

        public string ItemFont { get; set; }
        public float ItemFontSize { get; set; }
        public Color ItemFontColor { get; set; }

        /// <summary>
        /// Only clears the list; nothing is called on the items.
        /// </summary>
        public void Dispose()
        {
            items.Clear();
        }

        public UBCtrlCardViewItem OverItem { get; set; }
        public UBCtrlCardViewItem SelectedItem { get; set; }

        protected int Column { get; set; }
        protected int Row { get; set; }

        /// <summary>
        /// Links the item back to this view. The returned count is one more than the new item's
        /// index.
        /// </summary>
        public int AddItem(UBCtrlCardViewItem item)
        {
            item.CardView = this;
            items.Add(item);
            return items.Count;
        }
        public bool HasBorder { get; set; }

        protected override void RefreshLayout()
        {
            // The 20 pixels cover the 10-pixel margins on each side that _Render and HitTest use.
            // For a width of 330: (330 - 20) / 105 = 2.95, which truncates to 2 columns.
            Column = (int)((this.rcBounds.Width - 20) / (ItemWidth + ItemWidthCap));
            if (Column <= 0)
            {
                Column = 1;
            }
            // Ceiling division. For example, 7 items in 2 columns gives 3 + 1 = 4 rows, and the
            // data height is 4 * 30 + 20 = 140.
            Row = (items.Count / Column) + (((items.Count % Column) > 0) ? 1 : 0);
            float datahight = (Row * (ItemHeight + ItemHeightCap)) + 20;

            // The scroll bar takes the rightmost 16 pixels at full control height, in
            // control-local coordinates.
            scrollBar.SetBounds(this.width - 16, 0, 16, this.height);
            scrollBar.SetRange(0, datahight);

            // If the content has become shorter than the current offset, for example after the
            // list shrank, scrolling returns to the top.
            if (datahight < -topPos)
            {
                topPos = 0;
            }
            scrollBar.Pos = -topPos;
            topPos = -(scrollBar.Pos);
        }

        public virtual void Clear()
        {
            items.Clear();
        }
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            RectangleF rcScreen = this.ConvertToScreen(this.rcBounds, left, top, cursor.ZoomFactor);
            // The previous clip is saved so cards are confined to the control's screen rectangle.
            // It is restored before the scroll bar and border are drawn, since the border lies
            // outside the bounds.
            Region clip = g.Clip;
            g.SetClip(rcScreen);
            RectangleF rc = rcScreen;
            rc.Width = ItemWidth;
            rc.Height = ItemHeight;
            for (int i = 0; i < items.Count; i++)
            {
                // For example, with Column 2, item 5 sits in column 1 and row 2. Its X is the left
                // edge + 10 + 105, and its Y is the top + 10 + topPos + 60.
                rc.X = rcScreen.X + 10.0f + ((i % Column) * (ItemWidth + ItemWidthCap));
                rc.Y = rcScreen.Y + 10.0f + topPos + ((i / Column) * (ItemHeight + ItemHeightCap));
                // Cards fully outside the visible rectangle are skipped, but the loop keeps going.
                if (!RectangleF.Intersect(rc, rcScreen).IsEmpty)
                {
                    items[i].Render(g, rc.X, rc.Y, cursor);
                }
                // Later items only lie further down, so once a card's top passes the bottom edge
                // the rest are not visited.
                if (rc.Y > rcScreen.Bottom)
                {
                    break;
                }
            }
            g.Clip = clip;

            // The scroll bar's bounds are relative to this control, so it gets the parent offset
            // plus this control's position.
            scrollBar.Render(g, left + this.x, top + this.y, cursor);

            // The border is drawn 3 pixels outside the bounds. Two faint 3-pixel rounded outlines
            // at 4 and 5 pixels outside form a soft shadow under it.
            if (HasBorder)
            {
                RectangleF rcs = this.ConvertToScreen(this.rcBounds, left, top, cursor.ZoomFactor);
                rcs.Inflate(3, 3);
                Pen p1 = new Pen(BorderColor);

                Pen BorderShadowColor = new Pen(Color.FromArgb(3, 0, 0, 0), 3);

                GraphicsPath path;
                RectangleF _rcs = rcs;
                _rcs.Inflate(1, 1);
                path = UBControl.GetRoundRect(_rcs, 3);
                g.DrawPath(BorderShadowColor, path);
                path.Dispose();
                _rcs.Inflate(1, 1);
                path = UBControl.GetRoundRect(_rcs, 3);
                g.DrawPath(BorderShadowColor, path);
                path.Dispose();

                path = UBControl.GetRoundRect(rcs, 3);
                g.DrawPath(p1, path);
                path.Dispose();
            }
        }
        /// <summary>
        /// Reacts only when the cursor has picked this control as the wheel target, which
        /// _MouseMove does while the pointer is inside. A positive delta raises topPos and so
        /// scrolls toward the top.
        /// </summary>
        protected override void _MouseWheel(int delta, UBCursor cursor)
        {
            if (cursor.MouseWheelControl == this)
            {
                topPos += delta;
                scrollBar.Pos = -topPos;
                topPos = -(scrollBar.Pos);
                cursor.NeedInvalidate = true;
            }
        }

        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            // The scroll bar gets the press first, in control-local coordinates. If it takes the
            // press, no card is hit-tested.
            if (scrollBar.LButtonDown(px - this.x, py - this.y, cursor))
            {
                return true;
            }

            if (Contains(px, py))
            {
                float _px = px - this.x;
                // Subtracting topPos turns the point into unscrolled content coordinates, which
                // HitTest expects.
                float _py = py - this.y - topPos;

                int index = HitTest(ref _px, ref _py);

                // Every press inside clears SelectedItem. In multi-select mode it stays null and
                // only the item's Selected flag toggles. In single-select mode only SelectedItem
                // is set, and Selected flags, which SelectedList reads, are left unchanged.
                SelectedItem = null;
                if (index < items.Count)
                {
                    if (AllowMultiSelect)
                    {
                        items[index].Selected = !items[index].Selected;
                    }
                    else
                    {
                        SelectedItem = items[index];
                    }

                    items[index].LButtonDown(px - _px, py - _py, cursor);
                    if (this.Parent != null)
                    {
                        // Command code 0 tells the parent a card was clicked.
                        this.Parent.Command(this.ID, 0, cursor);
                    }

                    return true;
                }
            }
            return false;
        }

        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            if (scrollBar.LButtonUp(px - this.x, py - this.y, cursor))
            {
                topPos = -(scrollBar.Pos);
                cursor.NeedInvalidate = true;
                return true;
            }

            // Unlike a press, a release is hit-tested without checking that the point is inside
            // the control.
            float _px = px - this.x;
            float _py = py - this.y - topPos;
            int index = HitTest(ref _px, ref _py);
            if (index < items.Count)
            {
                items[index].LButtonUp(px - _px, py - _py, cursor);
                return true;
            }
            return false;
        }

        protected override bool _MouseMove(float px, float py, UBCursor cursor)
        {
            if (scrollBar.MouseMove(px - this.x, py - this.y, cursor))
            {
                topPos = -(scrollBar.Pos);
                cursor.NeedInvalidate = true;
                return true;
            }

            // Claims wheel input whenever the pointer is over the control, which is what lets
            // _MouseWheel scroll it.
            if (Contains(px, py))
            {
                cursor.MouseWheelControl = this;
            }

            float _px = px - this.x;
            float _py = py - this.y - topPos;
            int index = HitTest(ref _px, ref _py);
            // OverItem is cleared on every move and set again only while a card is under the
            // pointer.
            OverItem = null;
            if (index < items.Count)
            {
                OverItem = items[index];
                items[index].MouseMove(px - _px, py - _py, cursor);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The scroll bar is not consulted here. In multi-select mode a double click sets Selected
        /// to true rather than toggling it, and also sets SelectedItem. The parent gets Command
        /// code 1.
        /// </summary>
        protected override bool _LButtonDblClk(float px, float py, UBCursor cursor)
        {
            float _px = px - this.x;
            float _py = py - this.y - topPos;

            int index = HitTest(ref _px, ref _py);

            SelectedItem = null;
            if (index < items.Count)
            {
                if (AllowMultiSelect)
                {
                    items[index].Selected = true;
                    SelectedItem = items[index];
                }
                else
                {
                    SelectedItem = items[index];
                }

                if (this.Parent != null)
                {
                    this.Parent.Command(this.ID, 1, cursor);
                }

                return true;
            }
            return false;
        }
        /// <summary>
        /// Maps a content-space point to an item index, or to items.Count for a miss: a gap between
        /// cards, a column past Column, or a negative index. On a hit the point is replaced by the
        /// card's top-left corner. Example with default sizes and Column 2: (120, 42) gives col
        /// (110 / 105) = 1 and row (32 / 30) = 1. Card (115, 40, 100, 25) contains the point, so
        /// index is 1 + 1 * 2 = 3. Callers still check the result against items.Count.
        /// </summary>
        protected int HitTest(ref float xx, ref float yy)
        {
            int col = (int)((xx - 10) / (ItemWidth + ItemWidthCap));
            int row = (int)((yy - 10) / (ItemHeight + ItemHeightCap));
            RectangleF rc = new RectangleF((col * (ItemWidth + ItemWidthCap)) + 10, (row * (ItemHeight + ItemHeightCap)) + 10, ItemWidth, ItemHeight);
            if (rc.Contains(xx, yy))
            {
                xx = rc.X;
                yy = rc.Y;

                if (col >= this.Column)
                {
                    return items.Count;
                }

                int index = col + (row * Column);
                if (index < 0)
                {
                    index = items.Count;
                }

                return index;
            }
            return items.Count;
        }

        public bool AllowMultiSelect { get; set; }
        /// <summary>
        /// Returns a new list of items whose Selected flag is set, in item order. It reflects
        /// multi-select toggles and double clicks, not SelectedItem in single-select mode.
        /// </summary>
        public List<UBCtrlCardViewItem> SelectedList
        {
            get
            {
                List<UBCtrlCardViewItem> list = new List<UBCtrlCardViewItem>();
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].Selected)
                    {
                        list.Add(items[i]);
                    }
                }
                return list;
            }
        }
    }

    /// <summary>
    /// A card hosted by UBCtrlCardView. AddItem sets CardView, and the view sets Selected in
    /// multi-select mode.
    /// </summary>
    public class UBCtrlCardViewItem : UBControl
    {
        public UBCtrlCardView CardView { get; set; }

        public UBCtrlCardViewItem()
        {
        }

        public bool Selected { get; set; }
    }
}
