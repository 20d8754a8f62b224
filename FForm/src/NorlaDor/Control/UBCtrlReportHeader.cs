/*
 * Keeps the report's column list and draws it as a header strip: per column a filled cell, a
 * caption or centred icon, a sort arrow when the column's ID matches SortHeader.SortColumn, and
 * separator lines. Dragging within a few units of a column's right edge resizes that column.
 * Otherwise OnColumnClickEvent fires, on press when MovableHeader is false and on release when it
 * is true. A separate ConfigColumn list is kept in step: AddColumnConfig and Reconfig fill it,
 * AssignColumnFromConfig rebuilds the columns and sort choices from it in ID order, and the Update
 * and Save methods write widths and sort state back. Config methods use 1 for ascending and 2 for
 * descending.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using NorlaDor.Ysr.Properties;

namespace NorlaDor.Control
{
    public class UBCtrlReportHeader : UBControl, IDisposable
    {
        /// <summary>
        /// Raised with the column index and the column object; the report does not subscribe in
        /// this code.
        /// </summary>
        public event UBColumnClickEventHandler OnColumnClickEvent;

        public delegate void UBColumnClickEventHandler(object sender, int index, UBReportColumn column);

        public List<UBReportColumn> Columns
        {
            get { return columns; }
        }
        /// <summary>
        /// Left-to-right order; each column's x position is the sum of the widths before it.
        /// </summary>
        protected List<UBReportColumn> columns = new List<UBReportColumn>();

        public UBCtrlReportHeader()
        {
            HeaderFontColor = System.Drawing.Color.FromArgb(34, 34, 34);
            HeaderFontSize = 9;
            HeaderFont = "맑은 고딕";
            SeperateColor = System.Drawing.Color.FromArgb(181, 188, 200);
            BackColor = System.Drawing.Color.FromArgb(224, 227, 232);
            SortHeader = null;

            ResizableHeader = false;
            MovableHeader = false;

            // -1 means no resize is in progress; AdjustColumnIndex exposes this value to the
            // report.
            resizeHeaderIndex = -1;
        }

        /// <summary>
        /// Only empties the column list.
        /// </summary>
        public void Dispose()
        {
            columns.Clear();
        }

        public void ClearColumns()
        {
            columns.Clear();
        }

        /// <summary>
        /// Returns the new column so callers can set fields such as icon or sortType afterwards.
        /// </summary>
        public UBReportColumn AddColumn(int id, string caption, float width, StringAlignment align = StringAlignment.Center)
        {
            UBReportColumn c = new UBReportColumn();
            c.id = id;
            c.caption = caption;
            c.width = width;
            c.align = align;
            columns.Add(c);

            return c;
        }

        protected override void RefreshLayout()
        {
            base.RefreshLayout();

            // calculate lastest size
            float w = 0;
            // w sums every column except the last.
            for (int ii = 0; ii < columns.Count - 1; ii++)
            {
                w += columns[ii].width;
            }
            if (ConfigColumn == null)
            {
                // Without a config, the last column stretches to fill the remaining width when
                // more than 10 units remain. Example: width 400, columns 100, 100, 50 makes the
                // last one 200; with 8 units or less left it keeps its width.
                if (rcBounds.Width - w > 10 && columns.Count > 0)
                {
                    columns[columns.Count - 1].width = rcBounds.Width - w;
                }
            }

            // With resizing on and more than one column, the extended bounds take the total column
            // width, which can exceed the header width.
            if (ResizableHeader == true && columns.Count > 1)
            {
                RectangleF rc = rcBounds;
                rc.Width = w + columns[columns.Count - 1].width;
                base.ApplyExtBounds(true, rc);
            }
        }

        /// <summary>
        /// Returns null for any index outside the list instead of throwing.
        /// </summary>
        public UBReportColumn GetColumn(int index)
        {
            if (index < 0 || index >= columns.Count)
            {
                return null;
            }

            return columns[index];
        }

        public float HeaderFontSize { get; set; }

        public Color HeaderFontColor { get; set; }

        public string HeaderFont { get; set; }

        public Color SeperateColor { get; set; }

        public Color BackColor { get; set; }

        public bool ResizableHeader { get; set; }

        public bool MovableHeader { get; set; }

        /// <summary>
        /// Sum of all column widths; 0 with no columns. The report uses it for the header fill
        /// width.
        /// </summary>
        public float ColumnWidth
        {
            get
            {
                float x = 0;
                for (int ii = 0; ii < columns.Count; ii++)
                {
                    x = x + columns[ii].width;
                }
                return x;
            }
        }

        /// <summary>
        /// Each column's cell is filled, then content is drawn only if the cell overlaps the header
        /// bounds, inset 3 units on each side, on one line with an ellipsis. Whenever SortHeader is
        /// set, drawing reads SortHeader.SortColumn.ID, so a sort column must exist by then.
        /// </summary>
        protected override void _Render(System.Drawing.Graphics g, float left, float top, UBCursor cursor)
        {
            RectangleF rc = ConvertToScreen(this.rcBounds, left, top, cursor.ZoomFactor);

            float x = 0;
            Font f = new System.Drawing.Font(HeaderFont, HeaderFontSize);
            StringFormat format = new System.Drawing.StringFormat();
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.EllipsisCharacter;
            format.FormatFlags = StringFormatFlags.NoWrap;

            // Separator lines stop 6 units short of the top and bottom edges.
            float beginGap = 6;
                        
            SolidBrush b = new System.Drawing.SolidBrush(HeaderFontColor);
            SolidBrush f2 = new System.Drawing.SolidBrush(BackColor);
            Pen p = new System.Drawing.Pen(SeperateColor);
            for (int ii = 0; ii < columns.Count; ii++)
            {
                RectangleF border = new RectangleF(x, 0, columns[ii].width, height);
                border = ConvertToScreen(border, left, top, cursor.ZoomFactor);

                g.FillRectangle(f2, border.X, border.Y, border.Width, border.Height);

                RectangleF rc2 = System.Drawing.RectangleF.Intersect(border, rc);
                RectangleF rc3 = border;
                rc3.Inflate(-3, 0);

                format.Alignment = columns[ii].align;
                if (rc2.IsEmpty == false)
                {
                    // The icon is drawn centred only when the caption is empty; a caption always
                    // wins over an icon.
                    if(string.IsNullOrEmpty(columns[ii].caption) && columns[ii].icon != null)
                    {
                        float kx = rc3.X + rc3.Width / 2 - columns[ii].icon.Width / 2;
                        float ky = rc3.Y + rc3.Height / 2 - columns[ii].icon.Height / 2;
                        g.DrawImage(columns[ii].icon, (int)kx, (int)ky, columns[ii].icon.Width, columns[ii].icon.Height);                        

                        if (SortHeader != null)
                        {
                            if (SortHeader.SortColumn.ID == columns[ii].id)
                            {
                                // For icon columns the arrow sits 14 units in from the cell's
                                // right edge, vertically centred.
                                kx = border.Right - 14;
                                ky = border.Y + border.Height / 2 - 6;

                                switch (SortHeader.SortColumn.method)
                                {
                                    case UBCtrlReportSearcher.SortMethod.ascending:
                                        g.DrawImage(NorlaDor.Ysr.Properties.Resources.asc, (int)kx, (int)ky, 12, 12);
                                        break;
                                    case UBCtrlReportSearcher.SortMethod.descending:
                                        g.DrawImage(NorlaDor.Ysr.Properties.Resources.desc, (int)kx, (int)ky, 13, 12);
                                        break;
                                }
                            }                            
                        }
                    }
                    else
                    {
                        g.DrawString(columns[ii].caption, f, b, rc3, format);        
                    
                        if(SortHeader != null)
                        {
                            if (SortHeader.SortColumn.ID == columns[ii].id)
                            {
                                SizeF captionSize = g.MeasureString(columns[ii].caption, f);
                                // Places the arrow 2 units right of a centred caption. Example:
                                // inset cell at x 100, width 94, caption width 40 gives 100 + 47 -
                                // 20 + 40 + 2 = 169.
                                float kx = rc3.X + rc3.Width / 2 - captionSize.Width / 2 + captionSize.Width + 2;
                                float ky = rc3.Y + rc3.Height / 2 - 6;

                                switch (SortHeader.SortColumn.method)
                                {
                                    case UBCtrlReportSearcher.SortMethod.ascending:
                                        g.DrawImage(NorlaDor.Ysr.Properties.Resources.asc, (int)kx, (int)ky, 12, 12);
                                        break;
                                    case UBCtrlReportSearcher.SortMethod.descending:
                                        g.DrawImage(NorlaDor.Ysr.Properties.Resources.desc, (int)kx, (int)ky, 13, 12);
                                        break;
                                }
                            
                            }
                        }
                    }
                }

                // In resizable mode a separator follows every column, the last included; otherwise
                // only the gaps between columns get one.
                if (ResizableHeader == true)
                {
                    if (columns.Count > 1)
                    {
                        g.DrawLine(p, border.Right, border.Y + beginGap, border.Right, border.Bottom - beginGap);
                    }
                }
                else if (columns.Count > 1 && columns.Count - 1 != ii)
                {                    
                    g.DrawLine(p, border.Right, border.Y + beginGap, border.Right, border.Bottom - beginGap);
                }                

                x += columns[ii].width;
            }
        }

        protected int resizeHeaderIndex;

        public int AdjustColumnIndex
        {
            get { return resizeHeaderIndex; }
        }

        /// <summary>
        /// resizeX holds the last screen cursor X during a drag; resizing is true from a press on
        /// an edge until release.
        /// </summary>
        protected int resizeX;
        protected bool resizing;
        /// <summary>
        /// In resizable mode, tests each column's right edge within 5 units, or 20 for the last
        /// column, and the first match starts a resize and captures the mouse as DownControl.
        /// Example: widths 100 and 80 put edges at 100 and 180, so a press at 96 resizes column 0.
        /// Otherwise, in non-movable mode, the click event fires for the cell under the point.
        /// </summary>
        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            float x = 0;

            resizing = false;
            if (ResizableHeader)
            {
                float left = px - this.x;
                for (int ii = 0; ii < columns.Count; ii++)
                {
                    x += columns[ii].width;

                    float gab = 5;
                    if (ii == columns.Count - 1)
                    {
                        gab = 20;
                    }

                    // Edges are accumulated from 0 while the point is offset by this.x, so both
                    // are measured from the header's left edge.
                    if (left >= x - gab && left <= x + gab)
                    {
                        resizeHeaderIndex = ii;

                        Win32.POINT p;
                        Win32.GetCursorPos(out p);
                        resizeX = p.X;

                        resizing = true;
                        cursor.DownControl = this;

                        return true;
                    }
                }
            }

            if (MovableHeader == false)
            {
                x = 0;
                for (int ii = 0; ii < columns.Count; ii++)
                {
                    RectangleF border = new RectangleF(x, 0, columns[ii].width, height);
                    if (border.Contains(px - this.x, py - this.y))
                    {
                        if (OnColumnClickEvent != null)
                        {
                            OnColumnClickEvent(this, ii, columns[ii]);
                        }
                    }

                    x = x + border.Width;
                }
            }

            return base._LButtonDown(px, py, cursor);
        }

        /// <summary>
        /// During a captured resize, the change is old screen X minus new screen X, and the new
        /// width is the old width minus that change. It is applied only above 30 units. Example:
        /// 500 to 520 is -20, so 100 becomes 120. Without a drag, the cursor shows the resize shape
        /// near edges taken from ConfigColumn widths, starting at rcBounds.X.
        /// </summary>
        protected override bool _MouseMove(float px, float py, UBCursor cursor)
        {
            if (resizing == true)
            {
                if (cursor.DownControl == this)
                {
                    Win32.POINT p;
                    Win32.GetCursorPos(out p);
                    resizeX = resizeX - p.X;

                    float cx = columns[resizeHeaderIndex].width - resizeX;
                    if (cx > 30)
                    {
                        columns[resizeHeaderIndex].width = cx;
                        // Writes the width into the ConfigColumn entry with the same ID, if any.
                        UpdateConfigColumnWidth(columns[resizeHeaderIndex]);

                        RefreshLayout();
                    }

                    // Updated even when the width was refused, so a blocked shrink is not carried
                    // into the next move.
                    resizeX = p.X;

                    cursor.Wnd.Cursor = System.Windows.Forms.Cursors.SizeWE;
                    return true;
                }
            }

            float x = rcBounds.X;
            for (int ii = 0; ConfigColumn != null && ii < ConfigColumn.columns.Count; ii++)
            {
                x += ConfigColumn.columns[ii].width;

                float gab = 5;
                if (ii == ConfigColumn.columns.Count - 1)
                {
                    gab = 20;
                }

                if (x - gab < px && x + gab > px)
                {
                    cursor.Wnd.Cursor = System.Windows.Forms.Cursors.SizeWE;
                    return true;
                }
            }

            cursor.Wnd.Cursor = System.Windows.Forms.Cursors.Default;
            return base._MouseMove(px, py, cursor);
        }

        /// <summary>
        /// Any release ends resizing and resets AdjustColumnIndex to -1, which stops the report
        /// pinning the last column.
        /// </summary>
        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            float x = 0;
            resizeHeaderIndex = -1;
            resizing = false;

            if (MovableHeader)
            {
                for (int ii = 0; ii < columns.Count; ii++)
                {
                    RectangleF border = new RectangleF(x, 0, columns[ii].width, height);
                    if (border.Contains(px - this.x, py - this.y))
                    {
                        if (OnColumnClickEvent != null)
                        {
                            OnColumnClickEvent(this, ii, columns[ii]);
                        }
                    }

                    x = x + border.Width;
                }
            }

            return base._LButtonUp(px, py, cursor);
        }



        /// <summary>
        /// Supplies the current sort column for the arrows and the sort items read by Reconfig;
        /// AssignColumnFromConfig refills it.
        /// </summary>
        public UBCtrlReportSearcher SortHeader { get; set; }





        /// <summary>
        /// Saved column layout; every config method returns early while it is null.
        /// </summary>
        public UBReportHeaderConfigInfoData ConfigColumn { get; set; }

        /// <summary>
        /// An existing ID gets its name and sortable flag updated but keeps its saved width and
        /// method. An unknown ID is appended with the given values.
        /// </summary>
        public void AddColumnConfig(int columnID, string columnCaption, float width, bool sortable, int method = 0)
        {
            if (ConfigColumn == null)
            {
                return;
            }

            for (int ii = 0; ii < ConfigColumn.columns.Count; ii++)
            {
                if (ConfigColumn.columns[ii].ID == columnID)
                {
                    ConfigColumn.columns[ii].name = columnCaption;
                    ConfigColumn.columns[ii].sortable = sortable;

                    return;
                }
            }

            {
                UBReportHeaderConfigColumnInfo m = new UBReportHeaderConfigColumnInfo();
                m.ID = columnID;
                m.name = columnCaption;
                m.width = width;
                m.sortable = sortable;
                m.method = method;

                ConfigColumn.columns.Add(m);
            }
        }

        public void ClearColumnConfig()
        {
            if (ConfigColumn == null)
            {
                return;
            }

            ConfigColumn.columns.Clear();
        }

        /// <summary>
        /// Overwrites every field of the entry with the same ID; unknown IDs are ignored.
        /// </summary>
        public void SaveColumnConfigStatus(int columnID, string columnCaption, float width, bool sortable, int method = 0)
        {
            if (ConfigColumn == null)
            {
                return;
            }

            for (int ii = 0; ii < ConfigColumn.columns.Count; ii++)
            {
                if (ConfigColumn.columns[ii].ID == columnID)
                {
                    ConfigColumn.columns[ii].name = columnCaption;
                    ConfigColumn.columns[ii].width = width;
                    ConfigColumn.columns[ii].sortable = sortable;
                    ConfigColumn.columns[ii].method = method;
                    return;
                }
            }
        }

        /// <summary>
        /// Rebuilds the config from the current columns. Sortable means sortType is not None. With
        /// a searcher, the method comes from the matching sort item (1 or 2) and stays 0 when there
        /// is none. Without one, sortable columns get 1.
        /// </summary>
        public void Reconfig()
        {
            if (ConfigColumn == null)
            {
                return;
            }

            ClearColumnConfig();
            for (int ii = 0; ii < columns.Count; ii++)
            {
                UBReportHeaderConfigColumnInfo m = new UBReportHeaderConfigColumnInfo();
                m.ID = columns[ii].id;
                m.name = columns[ii].caption;
                m.width = columns[ii].width;
                m.sortable = columns[ii].sortType == UBReportColumnSortType.None ? false : true;

                if(SortHeader != null)
                {
                    for (int jj = 0; jj < SortHeader.sortItems.Count; jj++)
                    {
                        if (SortHeader.sortItems[jj].ID == columns[ii].id)
                        {
                            switch (SortHeader.sortItems[jj].method)
                            {
                                case UBCtrlReportSearcher.SortMethod.ascending:
                                    m.method = 1;
                                    break;
                                case UBCtrlReportSearcher.SortMethod.descending:
                                    m.method = 2;
                                    break;

                            }
                            break;
                        }
                    }
                    

                }
                else
                {
                    m.method = m.sortable == true ? 1:0;
                }                
                
                ConfigColumn.columns.Add(m);
            }
        }

        /// <summary>
        /// Clears the columns and searcher, sorts the config by ID in place, then adds one column
        /// per entry. Sortable entries become sort choices: method 0 or 1 as ascending, 2 as
        /// descending, and any other value adds none. A sortIndex of -1 becomes 0 when a searcher
        /// is set, then the index is copied to it.
        /// </summary>
        public void AssignColumnFromConfig(bool bApplySortMethod = true)
        {
            if (ConfigColumn == null)
            {
                return;
            }

            columns.Clear();
            
            if (SortHeader != null)
            {
                SortHeader.Clear();
            }

            // Ascending by ID, so IDs 3, 1, 2 become columns 1, 2, 3 regardless of insertion
            // order.
            ConfigColumn.columns.Sort(delegate(UBReportHeaderConfigColumnInfo x, UBReportHeaderConfigColumnInfo y)
            {
                return (x.ID > y.ID) ? 1 : (x.ID == y.ID) ? 0 : -1;
            });

            for (int ii = 0; ii < ConfigColumn.columns.Count; ii++)
            {
                UBReportHeaderConfigColumnInfo m = ConfigColumn.columns[ii];                

                AddColumn(m.ID, m.name, m.width);

                if (SortHeader != null)
                {
                    if (m.sortable == true)
                    {
                        switch(m.method)
                        {
                            case 0:
                            case 1:
                                SortHeader.AddSortColumn(m.ID, m.name, null, UBCtrlReportSearcher.SortMethod.ascending);
                                break;
                            case 2:
                                SortHeader.AddSortColumn(m.ID, m.name, null, UBCtrlReportSearcher.SortMethod.descending);
                                break;
                                
                        }                        
                    }

                    if(ConfigColumn.sortIndex == -1)
                    {                    
                        ConfigColumn.sortIndex = 0;
                    }
                }
            }

            if (SortHeader != null)
            {
                SortHeader.sortIndex = ConfigColumn.sortIndex;
            }
        }

        /// <summary>
        /// Writes the current sort column's direction and the searcher's sortIndex back; does
        /// nothing unless a searcher and sort column exist.
        /// </summary>
        public void UpdateConfigSortMethod()
        {
            if (ConfigColumn == null)
            {
                return;
            }

            if (SortHeader != null && SortHeader.SortColumn != null)
            {
                for (int ii = 0; ii < ConfigColumn.columns.Count; ii++)
                {
                    if (ConfigColumn.columns[ii].ID == SortHeader.SortColumn.ID)
                    {
                        switch(SortHeader.SortColumn.method)
                        {
                            case UBCtrlReportSearcher.SortMethod.ascending:
                                ConfigColumn.columns[ii].method = 1;
                                break;
                            case UBCtrlReportSearcher.SortMethod.descending:
                                ConfigColumn.columns[ii].method = 2;
                                break;
                        }
                    }
                }

                ConfigColumn.sortIndex = SortHeader.sortIndex;
            }
        }

        /// <summary>
        /// Copies the width of every column to the config entry with the same ID; columns without
        /// an entry are skipped.
        /// </summary>
        public void UpdateConfigColumnWidth()
        {
            if (ConfigColumn == null)
            {
                return;
            }

            for (int ii = 0; ii < columns.Count; ii++)
            {
                for (int jj = 0; jj < ConfigColumn.columns.Count; jj++)
                {
                    if (ConfigColumn.columns[jj].ID == columns[ii].id)
                    {
                        ConfigColumn.columns[jj].width = columns[ii].width;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Single-column form, called on each accepted width change during a resize drag.
        /// </summary>
        public void UpdateConfigColumnWidth(UBReportColumn column)
        {
            if (ConfigColumn == null)
            {
                return;
            }

            for (int jj = 0; jj < ConfigColumn.columns.Count; jj++)
            {
                if (ConfigColumn.columns[jj].ID == column.id)
                {
                    ConfigColumn.columns[jj].width = column.width;
                    break;
                }
            }
        }
    }
}
