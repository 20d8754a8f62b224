/*
 * Draws a month calendar or a 25-year picker in one control and turns mouse input into a selected
 * date. RefreshCalendar derives the month's day count, first weekday column and week rows from
 * _date, then RefreshLayout sizes the cells from those counts. _Render, the mouse handlers, Prev
 * and Next all branch on DisplayMode, and the mouse handlers share the same hit test from pointer
 * position to cell index. A press marks a pending cell, and a release or double-click on that same
 * cell commits it. A committed day is reported to Parent.Command, while a committed year shifts
 * _date and returns to the day view.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace NorlaDor.Control
{
    public class UBCtrlCalendar : UBControl
    {
        protected DateTime _calendarDate;

        /// <summary>
        /// Month on display. Its year and month drive the whole layout, and Select builds the
        /// result from them plus the selected day, so _date's own day is not what Date returns.
        /// </summary>
        protected DateTime _date;

        /// <summary>
        /// Values for DisplayMode. Any other value makes _Render draw nothing and the mouse
        /// handlers do no hit test.
        /// </summary>
        public const int CALENDAR_DISPLAY_MODE_DAY = 0;
        public const int CALENDAR_DISPLAY_MODE_YEAR = 1;

        /// <summary>
        /// Starting sizes only; RefreshLayout overwrites all five from the control bounds.
        /// </summary>
        protected float cellWidth = 30.0f;
        protected float cellHeight = 30.0f;
        protected float headerHeight = 30.0f;

        protected float cellYearWidth = 100.0f;
        protected float cellYearHeight = 30.0f;

        /// <summary>
        /// Filled by RefreshCalendar. days is the length of the month, startColumn is the weekday
        /// column of the 1st (0 = Sunday), and weekCount is the number of grid rows those need.
        /// </summary>
        protected int days = 0;
        protected int startColumn = 0;
        protected int weekCount = 0;
        /// <summary>
        /// Day indices are zero-based (day 1 is index 0) and -1 means none. selectIndex is the
        /// pressed or pending cell, currentIndex the committed one, and overIndex the hovered one.
        /// Year indices run 0..24 over a 5x5 grid, with 12 being the year of _date.
        /// </summary>
        protected int selectIndex = 0;
        protected int currentIndex = 0;
        protected int overIndex = 0;
        protected int currentYearIndex = 0;
        protected int selectYearIndex = 0;
        protected int overYearIndex = 0;
        /// <summary>
        /// Read one character per header column by Substring(i, 1), Sunday first, so it needs at
        /// least seven characters.
        /// </summary>
        protected string weekName = "일월화수목금토";

        /// <summary>
        /// Starts at 0 so the first RefreshCalendar always loads holidays for the shown year.
        /// </summary>
        protected int _year = 0;

        /// <summary>
        /// Reset on every mouse move and set only while the pointer is in the top 14 px of the
        /// already selected day cell.
        /// </summary>
        protected bool bOverDay;

        public UBCtrlCalendar()
        {
            DisplayMode = CALENDAR_DISPLAY_MODE_DAY;
        }

        public int DisplayMode
        {
            get;
            set;
        }

        /// <summary>
        /// Reads back the selected day within _date's month rather than _date itself. Setting it
        /// relayouts and makes the given day both current and selected, and recentres the year grid
        /// on index 12.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return Select;
            }
            set
            {
                _date = value;
                // Must run before any drawing or hit test uses the grid, since it recomputes days,
                // startColumn, weekCount and the cell sizes.
                RefreshCalendar();
                currentIndex = value.Day - 1;
                selectIndex = currentIndex;
                currentYearIndex = 12;
            }
        }

        /// <summary>
        /// One-based day number. It is 0 when selectIndex is -1 after a press outside the day
        /// cells.
        /// </summary>
        public int SelectDay
        {
            get
            {
                return selectIndex + 1;
            }
        }

        public DateTime Select
        {
            get
            {
                int day = SelectDay;
                // A cleared selection falls back to the 1st; for example, a header press sets
                // selectIndex to -1, SelectDay gives 0, and Select returns day 1.
                if (day <= 0)
                {
                    day = 1;
                }
                return new DateTime(_date.Year, _date.Month, day);
            }
        }

        protected UBHoliday m_holiday = new UBHoliday();

        protected void RefreshCalendar()
        {
            // Holidays are loaded per year, so moving between months of the same year keeps the
            // loaded table.
            if (_year != _date.Year)
            {
                m_holiday.LoadHoliday(_date.Year);
                _year = _date.Year;
            }
            
            DateTime begin = new DateTime(_date.Year, _date.Month, 1);

            // Day count from the gap to the next 1st; for example, February 2024 gives 29 and
            // March gives 31.
            TimeSpan dt = begin.AddMonths(1) - begin;
            days = dt.Days;

            DayOfWeek dayOfWeek = begin.DayOfWeek;

            // Leading blank cells plus days, rounded up to whole weeks. For example, a 31-day
            // month starting on Wednesday (3) gives 34, so 34 / 7 = 4 with remainder 6, which
            // makes 5 rows.
            int totalCount = (int)dayOfWeek + days;

            weekCount = totalCount / 7;
            if (totalCount % 7 > 0)
            {
                weekCount++;
            }

            startColumn = (int)dayOfWeek;

            _calendarDate = new DateTime(_date.Year, _date.Month, _date.Day);

            // Cell height depends on weekCount, so layout has to follow the counts computed above.
            RefreshLayout();
        }

        protected override void RefreshLayout()
        {
            // Day cells share the height left below the header row; the year grid uses the full
            // bounds in 5 columns and 5 rows, with no header.
            cellWidth = rcBounds.Width / 7.0f;
            cellHeight = (rcBounds.Height - headerHeight) / weekCount;

            cellYearWidth = rcBounds.Width / 5.0f;
            cellYearHeight = rcBounds.Height / 5.0f;
        }

        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            // Any value other than the two mode constants draws nothing.
            switch (DisplayMode)
            {
                case CALENDAR_DISPLAY_MODE_DAY:
                    RenderCalendarDay(g, left, top, cursor);
                    break;
                case CALENDAR_DISPLAY_MODE_YEAR:
                    RenderCalendarYear(g, left, top, cursor);
                    break;
            }
        }

        protected void RenderCalendarDay(Graphics g, float left, float top, UBCursor cursor)
        {
            Font fontSun = new Font("맑은 고딕", 9.0f, FontStyle.Bold);
            Font fontNormal = new Font("맑은 고딕", 9.0f);

            SolidBrush brush = new SolidBrush(textColor);

            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Alignment = StringAlignment.Center;
            StringFormat stringFormatLayout = new StringFormat();
            stringFormatLayout.Alignment = StringAlignment.Center;
            stringFormatLayout.LineAlignment = StringAlignment.Far;

            // Bounds are shifted by the parent's offset only; the year view instead goes through
            // ConvertToScreen with the zoom factor.
            RectangleF rc = this.rcBounds;
            rc.X += left;
            rc.Y += top;

            RectangleF rcWeek = rc;
            rcWeek.Width = cellWidth;
            rcWeek.Height = headerHeight;

            // Header row: column 0 in the Sunday colour, column 6 in the Saturday colour, the rest
            // normal.
            for (int i = 0; i < 7; i++)
            {
                if (i == 0)
                {
                    brush.Color = dayColorSunday;
                }
                else if (i == 6)
                {
                    brush.Color = dayColorSaturday;
                }
                else
                {
                    brush.Color = dayColorNormal;
                }
                g.DrawString(weekName.Substring(i, 1), fontNormal, brush, rcWeek, stringFormat);
                rcWeek.X += cellWidth;
            }

            RectangleF rcDay = rc;
            // Each day rectangle is 2 px smaller than its cell so adjacent borders do not touch.
            rcDay.Width = cellWidth - 2.0f;
            rcDay.Height = cellHeight - 2.0f;

            int col = startColumn;

            SolidBrush brushSun = new SolidBrush(dayColorSunday);
            SolidBrush brushSat = new SolidBrush(dayColorSaturday);
            SolidBrush brushNormal = new SolidBrush(dayColorNormal);

            SolidBrush brushDayToday = new SolidBrush(dayColorToday);
            SolidBrush brushDayTodayBack = new SolidBrush(dayBackColorToday);

            StringFormat stringFormatDay = new StringFormat();
            stringFormatDay.Alignment = StringAlignment.Center;
            stringFormatDay.LineAlignment = StringAlignment.Center;

            DateTime today = DateTime.Today;
            DateTime current = _date;

            for (int i = 0; i < days; i++)
            {
                // Grid slot is col + i. For example, with startColumn 3, day index 2 lands in slot
                // 5, which is column 5 and row 0; index 4 lands in slot 7, which is column 0 and
                // row 1.
                rcDay.X = rc.X + ((col + i) % 7) * cellWidth;
                rcDay.Y = rc.Y + ((col + i) / 7 * cellHeight + headerHeight);

                bool bShowSelect = false;

                // While this control holds the press, the pressed cell gets the selection border;
                // otherwise, while hovered, the hovered cell gets a lighter border.
                if (cursor.DownControl == this)
                {
                    if (i == selectIndex)
                    {
                        Pen pen = new Pen(daySelectBorder);
                        using (GraphicsPath path = GetRoundRect(rcDay, 4.0f))
                        {
                            g.DrawPath(pen, path);
                        }
                    }
                }
                else if (cursor.OverControl == this)
                {
                    if (i == overIndex)
                    {
                        Pen pen = new Pen(Color.FromArgb(161, 176, 241));
                        using (GraphicsPath path = GetRoundRect(rcDay, 4.0f))
                        {
                            g.DrawPath(pen, path);
                        }
                    }
                }

                // The committed day, or failing that the pending one, always gets a border, even
                // when the control is neither pressed nor hovered.
                if (i == currentIndex)
                {
                    Pen pen = new Pen(daySelectBorder);
                    using (GraphicsPath path = GetRoundRect(rcDay, 4.0f))
                    {
                        g.DrawPath(pen, path);
                    }
                }
                else if (i == selectIndex)
                {
                    Pen pen = new Pen(daySelectBorder);
                    using (GraphicsPath path = GetRoundRect(rcDay, 4.0f))
                    {
                        g.DrawPath(pen, path);
                    }
                }

                // Today's date in the shown month is drawn on a 24 px filled circle centred in the
                // cell, and it skips the weekday and holiday colouring.
                if (today.Year == current.Year && today.Month == current.Month && today.Day == i + 1)
                {
                    // Today
                    RectangleF rcToday = rcDay;
                    rcToday.X = rcDay.X + rcDay.Width / 2.0f - 12.0f;
                    rcToday.Y = rcDay.Y + rcDay.Height / 2.0f - 12.0f;
                    rcToday.Width = 24.0f;
                    rcToday.Height = 24.0f;
                    g.FillEllipse(brushDayTodayBack, rcToday);
                    g.DrawString(String.Format("{0}", i + 1), fontNormal, brushDayToday, rcDay, stringFormatDay);
                }
                else
                {
                    SolidBrush brushTemp;
                    // Sunday column and any holiday use the Sunday brush, Saturday uses its own
                    // unless it is a holiday, and other days are normal. Holidays are looked up by
                    // month and day in the table loaded for _date's year.
                    if (((col + i) % 7) == 0)
                    {
                        brushTemp = brushSun;
                    }
                    else if (((col + i) % 7) == 6)
                    {
                        if (m_holiday.IsHoliday(current.Month, i + 1))
                        {
                            brushTemp = brushSun;
                        }
                        else
                        {
                            brushTemp = brushSat;
                        }
                    }
                    else
                    {
                        if (m_holiday.IsHoliday(current.Month, i + 1))
                        {
                            brushTemp = brushSun;
                        }
                        else
                        {
                            brushTemp = brushNormal;
                        }
                    }
                    g.DrawString(String.Format("{0}", i + 1), fontNormal, brushTemp, rcDay, stringFormatDay);
                }

                // RenderDay gets the strip of the cell starting 12 px below its vertical midline,
                // leaving the number above it uncovered.
                if (!bShowSelect)
                {
                    RectangleF rcLayout = rcDay;
                    rcLayout.Y += (rcDay.Height / 2.0f) + 12.0f;
                    rcLayout.Height -= (rcDay.Height / 2.0f) + 12.0f;
                    RenderDay(g, i+1, rcLayout);
                }
            }
        }

        protected void RenderCalendarYear(Graphics g, float left, float top, UBCursor cursor)
        {
            Font fontNormal = new Font("맑은 고딕", 9.0f);

            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;

            SolidBrush brush = new SolidBrush(textColor);

            // Unlike the day view, this view maps bounds through ConvertToScreen with
            // cursor.ZoomFactor.
            RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);

            RectangleF rcCal = rc;
            // Cell i shows year begin + i, so index 12 is _date's year, with twelve years before
            // it and twelve after.
            int begin = _date.Year - 12;
            for (int i = 0; i < 25; i++)
            {
                rcCal.Width = cellYearWidth;
                rcCal.Height = cellYearHeight;
                rcCal.X = rc.X + (i % 5) * cellYearWidth;
                rcCal.Y = rc.Y + (i / 5) * cellYearHeight;

                // Shrinks each year cell by 3 px on every side to leave a gap between borders.
                rcCal.Inflate(-3.0f, -3.0f);

                if (cursor.DownControl == this)
                {
                    if (i == selectYearIndex)
                    {
                        Pen pen = new Pen(daySelectBorder);
                        using (GraphicsPath path = GetRoundRect(rcCal, 4.0f))
                        {
                            g.DrawPath(pen, path);
                        }
                    }
                }
                else if (cursor.OverControl == this)
                {
                    if (i == overYearIndex)
                    {
                        Pen pen = new Pen(Color.FromArgb(161, 176, 241));
                        using (GraphicsPath path = GetRoundRect(rcCal, 4.0f))
                        {
                            g.DrawPath(pen, path);
                        }
                    }
                }

                // The committed year, index 12 after a Date set, is outlined whatever the pointer
                // is doing.
                if (i == currentYearIndex)
                {
                    Pen pen = new Pen(daySelectBorder);
                    using (GraphicsPath path = GetRoundRect(rcCal, 4.0f))
                    {
                        g.DrawPath(pen, path);
                    }
                }

                // Label is the year number with a suffix, centred in the inset cell.
                string strYear = String.Format("{0}년", begin + i);
                g.DrawString(strYear, fontNormal, brush, rcCal, stringFormat);
            }
        }

        /// <summary>
        /// Hook for subclasses to draw extra per-day content in the lower strip of a cell; the base
        /// draws nothing.
        /// </summary>
        protected virtual void RenderDay(Graphics g, int day, RectangleF rcDay)
        { }

        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            // A hidden or disabled control declines the press so other controls can take it.
            if (this.bVisible == false || this.bEnable == false)
            {
                return false;
            }

            if (Contains(px, py))
            {
                // Recorded so the renderer shows the pressed cell and so _LButtonUp only acts on a
                // press that started here.
                cursor.DownControl = this;

                switch (DisplayMode)
                {
                    case CALENDAR_DISPLAY_MODE_DAY:
                        {
                            // Clearing the committed index while pressing leaves only the pending
                            // cell outlined until the release commits.
                            currentIndex = -1;

                            float fy = py - headerHeight - rcBounds.Y;
                            float fx = px - rcBounds.X;

                            // A press on the weekday header clears the selection and returns
                            // before KeepPopup is set.
                            if (fy < 0.0f)
                            {
                                selectIndex = -1;

                                // refresh

                                if (Dispatcher == null)
                                {
                                    if (cursor.Wnd != null)
                                    {
                                        cursor.Wnd.Refresh();
                                    }
                                }

                                return true;
                            }

                            int col = (int)(fx / cellWidth);
                            int row = (int)(fy / cellHeight);

                            // Cell under the pointer minus leading blanks. For example, with
                            // startColumn 3, a press at row 0, column 5 gives 5 - 3 = 2, which is
                            // day 3; column 1 gives -2, which clears the selection.
                            int ii = ((col + row * 7) - startColumn);

                            if (ii >= 0 && ii < days)
                            {
                                selectIndex = ii;
                            }
                            else
                            {
                                selectIndex = -1;
                            }

                            // Without a Dispatcher the control repaints its window itself; with
                            // one set, no refresh is issued here.
                            if (Dispatcher == null)
                            {
                                if (cursor.Wnd != null)
                                {
                                    cursor.Wnd.Refresh();
                                }
                            }
                        }
                        break;
                    case CALENDAR_DISPLAY_MODE_YEAR:
                        {
                            currentYearIndex = -1;

                            float fy = py - rcBounds.Y;
                            float fx = px - rcBounds.X;

                            if (fy < 0.0f)
                            {
                                selectYearIndex = -1;

                                if (Dispatcher == null)
                                {
                                    if (cursor.Wnd != null)
                                    {
                                        cursor.Wnd.Refresh();
                                    }
                                }

                                return true;
                            }

                            int col = (int)(fx / cellYearWidth);
                            int row = (int)(fy / cellYearHeight);

                            // Year cells are numbered row by row across 5 columns, so row 2,
                            // column 2 is index 12, the centre year.
                            int ii = (col + row * 5);

                            if (ii >= 0 && ii < 25)
                            {
                                selectYearIndex = ii;
                            }
                            else
                            {
                                selectYearIndex = -1;
                            }

                            if (Dispatcher == null)
                            {
                                if (cursor.Wnd != null)
                                {
                                    cursor.Wnd.Refresh();
                                }
                            }
                        }
                        break;
                }

                // Asks the cursor to keep any popup holding this control open after the press.
                cursor.KeepPopup = true;

                return true;
            }
            return false;
        }

        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            if (this.bVisible == false || this.bEnable == false)
            {
                return false;
            }
            if (Contains(px, py))
            {
                // Only a release that follows a press on this control counts, and the press is
                // always released at the end.
                if (cursor.DownControl == this)
                {
                    switch (DisplayMode)
                    {
                        case CALENDAR_DISPLAY_MODE_DAY:
                            float fy = py - headerHeight - rcBounds.Y;
                            float fx = px - rcBounds.X;

                            if (fy < 0.0f)
                            {
                                cursor.DownControl = null;
                                return true;
                            }

                            int col = (int)(fx / cellWidth);
                            int row = (int)(fy / cellHeight);

                            int ii = ((col + row * 7) - startColumn);
                            if (ii >= 0 && ii < days)
                            {
                                // Commits only when the release lands on the same cell that was
                                // pressed; releasing elsewhere leaves the pending selection
                                // uncommitted.
                                if (selectIndex == ii)
                                {
                                    if (selectIndex != -1)
                                    {
                                        currentIndex = selectIndex;
                                        if (Parent != null)
                                        {
                                            // Command 0 tells the parent a day was picked by
                                            // single click; the double-click path sends 1.
                                            Parent.Command(ID, 0, cursor);
                                        }
                                    }
                                }
                                else
                                {
                                    // cancel
                                }
                            }
                            else
                            {
                                // cancel
                            }
                            break;
                        case CALENDAR_DISPLAY_MODE_YEAR:
                            float fy1 = py - rcBounds.Y;
                            float fx1 = px - rcBounds.X;

                            if (fy1 < 0.0f)
                            {
                                cursor.DownControl = null;
                                return true;
                            }

                            int col1 = (int)(fx1 / cellYearWidth);
                            int row1 = (int)(fy1 / cellYearHeight);

                            int ii1 = (col1 + row1 * 5);

                            if (ii1 >= 0 && ii1 < 25)
                            {
                                if (selectYearIndex == ii1)
                                {
                                    if (selectYearIndex != -1)
                                    {
                                        currentYearIndex = selectYearIndex;

                                        // Picking a year returns to the day view and moves _date
                                        // by the offset from the centre; for example, index 14
                                        // adds two years and index 0 subtracts twelve.
                                        DisplayMode = CALENDAR_DISPLAY_MODE_DAY;
                                        _date = _date.AddYears(selectYearIndex - 12);

                                        RefreshCalendar();
                                        // The new year's month may be shorter, as February after a
                                        // leap year is, so both indices are clamped to its last
                                        // day to keep Select from building an invalid date.
                                        if (selectIndex >= days)
                                        {
                                            selectIndex = days - 1;
                                        }
                                        if (currentIndex >= days)
                                        {
                                            currentIndex = days - 1;
                                        }

                                        cursor.Invalidate();
                                    }
                                }
                                else
                                {
                                    // cancel
                                }
                            }
                            break;
                    }

                    cursor.DownControl = null;

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// When set, the handlers skip their own cursor.Wnd.Refresh calls.
        /// </summary>
        public UBControl Dispatcher { get; set; }

        protected override bool _MouseMove(float px, float py, UBCursor cursor)
        {
            // Cleared before the visibility check so a hidden or disabled control never reports
            // the pointer over a day.
            bOverDay = false;

            if (this.bVisible == false || this.bEnable == false)
            {
                return false;
            }

            if (Contains(px, py))
            {
                cursor.OverControl = this;

                switch (DisplayMode)
                {
                    case CALENDAR_DISPLAY_MODE_DAY:
                        float fy = py - headerHeight - rcBounds.Y;
                        float fx = px - rcBounds.X;

                        if (fy < 0.0f)
                        {
                            overIndex = -1;

                            if (Dispatcher == null)
                            {
                                if (cursor.Wnd != null)
                                {
                                    cursor.Wnd.Refresh();
                                }
                            }

                            return true;
                        }

                        int col = (int)(fx / cellWidth);
                        int row = (int)(fy / cellHeight);

                        int ii = ((col + row * 7) - startColumn);

                        if (ii >= 0 && ii < days)
                        {
                            overIndex = ii;
                        }
                        else
                        {
                            overIndex = -1;
                        }

                        // Checks whether the pointer is on the selected cell and within the top 14
                        // px of it, measured in unshifted bounds coordinates like the hit test.
                        if (selectIndex == ii)
                        {
                            if (selectIndex != -1)
                            {
                                RectangleF rcOver = new RectangleF(rcBounds.X + col * cellWidth, rcBounds.Y + row * cellHeight + headerHeight, cellWidth, 14.0f);
                                if (rcOver.Contains(px, py))
                                {
                                    bOverDay = true;
                                }
                            }
                        }

                        if (Dispatcher == null)
                        {
                            if (cursor.Wnd != null)
                            {
                                cursor.Wnd.Refresh();
                            }
                        }
                        break;
                    case CALENDAR_DISPLAY_MODE_YEAR:
                        float fy1 = py - rcBounds.Y;
                        float fx1 = px - rcBounds.X;

                        if (fy1 < 0.0f)
                        {
                            overYearIndex = -1;

                            if (Dispatcher == null)
                            {
                                if (cursor.Wnd != null)
                                {
                                    cursor.Wnd.Refresh();
                                }
                            }

                            return true;
                        }

                        int col1 = (int)(fx1 / cellYearWidth);
                        int row1 = (int)(fy1 / cellYearHeight);

                        int ii1 = (col1 + row1 * 5);

                        if (ii1 >= 0 && ii1 < 25)
                        {
                            overYearIndex = ii1;
                        }
                        else
                        {
                            overYearIndex = -1;
                        }

                        if (Dispatcher == null)
                        {
                            if (cursor.Wnd != null)
                            {
                                cursor.Wnd.Refresh();
                            }
                        }
                        break;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Double-click commits the cell that the preceding press selected, then lets a popup close
        /// by clearing KeepPopup.
        /// </summary>
        protected override bool _LButtonDblClk(float px, float py, UBCursor cursor)
        {
            if (this.bVisible == false || this.bEnable == false)
            {
                return false;
            }
            if (Contains(px, py))
            {
                switch (DisplayMode)
                {
                    case CALENDAR_DISPLAY_MODE_DAY:
                        float fy = py - headerHeight - rcBounds.Y;
                        float fx = px - rcBounds.X;

                        if (fy < 0.0f)
                        {
                            return true;
                        }

                        int col = (int)(fx / cellWidth);
                        int row = (int)(fy / cellHeight);

                        int ii = ((col + row * 7) - startColumn);
                        if (ii >= 0 && ii < days)
                        {
                            if (selectIndex == ii)
                            {
                                if (selectIndex != -1)
                                {
                                    currentIndex = selectIndex;
                                    if (Parent != null)
                                    {
                                        // Command 1 marks a double-click pick, as opposed to 0
                                        // from a single release.
                                        Parent.Command(ID, 1, cursor);
                                    }

                                    cursor.KeepPopup = false;
                                }
                            }
                        }
                        break;
                    case CALENDAR_DISPLAY_MODE_YEAR:
                        float fy1 = py - rcBounds.Y;
                        float fx1 = px - rcBounds.X;

                        if (fy1 < 0.0f)
                        {
                            return true;
                        }

                        int col1 = (int)(fx1 / cellYearWidth);
                        int row1 = (int)(fy1 / cellYearHeight);

                        int ii1 = (col1 + row1 * 5);
                        if (ii1 >= 0 && ii1 < days)
                        {
                            if (selectYearIndex == ii1)
                            {
                                if (selectYearIndex != -1)
                                {
                                    currentYearIndex = selectYearIndex;

                                    DisplayMode = CALENDAR_DISPLAY_MODE_DAY;
                                    // Same year shift as the release path: the offset from the
                                    // centre index 12 is added to _date.
                                    _date = _date.AddYears(selectYearIndex - 12);

                                    cursor.KeepPopup = true;

                                    RefreshCalendar();

                                    cursor.Invalidate();
                                }
                            }
                        }
                        break;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Steps back one month in day view, or one full page of 25 years in year view. It builds
        /// from Select, so AddMonths clamps the selected day to the month's length; for example,
        /// March 31 becomes February 28 or 29.
        /// </summary>
        public void Prev()
        {
            switch (DisplayMode)
            {
                case CALENDAR_DISPLAY_MODE_DAY:
                    Date = Date.AddMonths(-1);
                    break;
                case CALENDAR_DISPLAY_MODE_YEAR:
                    Date = Date.AddYears(-25);
                    break;
            }
        }

        public void Next()
        {
            switch (DisplayMode)
            {
                case CALENDAR_DISPLAY_MODE_DAY:
                    Date = Date.AddMonths(1);
                    break;
                case CALENDAR_DISPLAY_MODE_YEAR:
                    Date = Date.AddYears(25);
                    break;
            }
        }

        /// <summary>
        /// Only flips the mode and repaints; the year grid stays centred on _date's year and
        /// selection state is left as it is.
        /// </summary>
        public void ToggleDisplay(UBCursor cursor)
        {
            if (DisplayMode == CALENDAR_DISPLAY_MODE_DAY)
            {
                DisplayMode = CALENDAR_DISPLAY_MODE_YEAR;
            }
            else
            {
                DisplayMode = CALENDAR_DISPLAY_MODE_DAY;
            }
            cursor.Invalidate();
        }
    }
}
