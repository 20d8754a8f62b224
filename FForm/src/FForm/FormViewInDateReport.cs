/*
 * Lists a patient's outpatient visits or inpatient stays that fall within a date range, as rows
 * with a checkbox column, and lets the user check rows one at a time or all at once. The Model
 * setter and SetMode build the columns from stored column configuration plus fixed column ids (10
 * checkbox, 20 date, 25 discharge, 26 stay length, 30 code, 40 name), and each row's DrawItem
 * draws its cells by those ids. Search scans the model's record on a background task, then adds
 * the rows on the window's thread unless a newer search has started. Select-all and clear-all
 * reach Command from a header click or the right-click menu, and Command forwards 300 to the
 * parent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

using NorlaDor;
using NorlaDor.Control;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;

namespace FForm
{
    public class FormViewInDateReport : UBCtrlReport
    {
        /// <summary>
        /// Backing store for Model; rows get this value in Search, and assigning it directly skips
        /// the column setup that the Model setter performs.
        /// </summary>
        public FormModel model { get; set; } 
        public FormModel Model
        {
            get
            {
                return model;
            }
            // Requires a non-null value, since its Config is read at once; it rebuilds the
            // outpatient layout, the same as SetMode 0, so Model must be assigned before SetMode
            // or Search is used.
            set
            {
                model = value;

                // The ids passed to AddConfigColumns are the ones DrawItem switches on, so a new
                // column also needs a matching case there.
                InitColumns(value.Config.GetColumnConfig("ViewInDate"));
                AddConfigColumns(10, "선택", 40, false, UBReportColumnSortType.None);
                AddConfigColumns(20, "내원일", 100, true, UBReportColumnSortType.Descending);
                AddConfigColumns(30, "주상병코드", 100, false, UBReportColumnSortType.None);
                AddConfigColumns(40, "상병명칭", 500, false, UBReportColumnSortType.None);
                EndColumns(true);
            }
        }

        /// <summary>
        /// Shares this report's sortHeader with the header and routes header clicks to
        /// Header_OnColumnClickEvent, where the date columns toggle its direction.
        /// </summary>
        public FormViewInDateReport()
        {
            this.BorderColor = Color.FromArgb(180, 180, 180);
            this.ItemHeight = 30;
            this.ResizableHeader = true;
            this.ShowHeader = true;
            this.ShowSortControl = false;
            this.ShowSortItem = false;

            this.header.SortHeader = sortHeader;
            this.header.OnColumnClickEvent += new UBCtrlReportHeader.UBColumnClickEventHandler(Header_OnColumnClickEvent);

        }

        /// <summary>
        /// Write-only switch between layouts: 0 for outpatient visits, and 1 for inpatient stays,
        /// which uses its own config key and adds the discharge (25) and stay-length (26) columns;
        /// any other value leaves the columns as they are. Search should be called with the
        /// matching inout value so rows carry the fields these columns show.
        /// </summary>
        public int SetMode
        {
            set
            { 
                switch (value)
                {
                    case 0:
                        InitColumns(Model.Config.GetColumnConfig("ViewInDate"));

                        AddConfigColumns(10, "선택", 40, false, UBReportColumnSortType.None);
                        AddConfigColumns(20, "내원일", 100, true, UBReportColumnSortType.Descending);
                        AddConfigColumns(30, "주상병코드", 100, false, UBReportColumnSortType.None);
                        AddConfigColumns(40, "상병명칭", 500, false, UBReportColumnSortType.None);
                        EndColumns(true);
                        break;

                    case 1:
                        InitColumns(Model.Config.GetColumnConfig("ViewInDate.In"));

                        AddConfigColumns(10, "선택", 40, false, UBReportColumnSortType.None);
                        AddConfigColumns(20, "입원일", 100, true, UBReportColumnSortType.Descending);
                        AddConfigColumns(25, "퇴원일", 100, true, UBReportColumnSortType.Descending);
                        AddConfigColumns(26, "입원기간", 60, false, UBReportColumnSortType.None);
                        AddConfigColumns(30, "주상병코드", 100, false, UBReportColumnSortType.None);
                        AddConfigColumns(40, "상병명칭", 500, false, UBReportColumnSortType.None);
                        EndColumns(true);
                        break;

                  
                }
                 
            }
        } 
        /// <summary>
        /// Clicking header column 10 toggles all rows: if at least one row is checked, command 1002
        /// clears every row, otherwise command 1001 checks every row. For example, with rows
        /// checked as no, yes, no, the loop stops at the second row and all three end unchecked.
        /// </summary>
        private void Header_OnColumnClickEvent(object sender, int index, UBReportColumn column)
        {
            int id = column.id;

            switch (id)
            {
                case 10:
                    bool Selected = false;
                    for (int ii = 0; ii < items.Count; ii++)
                    {
                        FormViewInDateReportItem item = (FormViewInDateReportItem)items[ii];

                        if (item.Selected == true)
                        {
                            Selected = true;
                            break;
                        }
                    }
                    if (Selected)
                    {
                        Command(1002, 0, Cursor);
                    }
                    else
                        Command(1001, 0, Cursor);
                    break;

                // Columns 20 and 25 set the sort index and flip the direction before resorting;
                // the Sort override orders by the visit or admission date in both cases, so only
                // the direction changes.
                case 20:
                    sortHeader.sortIndex = 0;
                    sortHeader.ToggleMethod();
                    Sort(true);
                    header.UpdateConfigSortMethod();
                    break;

                case 25:
                    sortHeader.sortIndex = 1;
                    sortHeader.ToggleMethod();
                    Sort(true);
                    header.UpdateConfigSortMethod();
                    break;
            }

            
        }
        /// <summary>
        /// Incremented by every Search; a finished scan whose captured number no longer matches
        /// this field is discarded.
        /// </summary>
        private int searchSeq;

        public void Search(int inout, string startDate, string endDate)
        {
            // Rows are cleared synchronously, before the scan starts, so the list stays empty
            // while the task runs.
            Clear();

            int seq = ++searchSeq;
            // The rows go in on the thread of the window the list is shown in; the panel holding the
            // list has its cursor.
            UBCursor owner = Cursor ?? (Parent != null ? Parent.Cursor : null);
            // Captured on the calling thread so that the continuation can post its work back to
            // this window.
            System.Windows.Forms.Form wnd = owner != null ? owner.Wnd : null;

            Task.Factory.StartNew(() =>
            {
                List<FormViewInDateReportItem> found = new List<FormViewInDateReportItem>();
                // NoDataString is swapped for a searching message during the scan and restored
                // once the scan finishes.
                string bShowNoData = NoDataString;

                NoDataString = "검색중";
                if (inout == 0)
                {
                    for (int ii = 0; ii < Model.Record.OutRecord.Count; ii++)
                    {
                        UBPatientOutData data = Model.Record.OutRecord[ii];

                        // Both bounds are inclusive, and this text comparison follows calendar
                        // order only when the stored date and both bounds use a zero-padded
                        // year-month-day format, where text order equals date order.
                        int result1 = data.Indate.CompareTo(startDate);
                        int result2 = data.Indate.CompareTo(endDate);

                        if (result1 >= 0 && result2 <= 0)
                        {
                            PatientInDateData inData = new PatientInDateData();

                            // Loads the visit's disease list; only its first entry fills the code
                            // and name, and a visit with no diseases keeps both fields null.
                            Model.Record.LoadDisease(data, false);  

                            if (data.Disease.Count > 0)
                            {
                                inData.discode = data.Disease[0].disCode;
                                // The language of the disease name follows the logged-in user's
                                // IsDiseaseKorean setting.
                                if (Model.LoginUser.IsDiseaseKorean)
                                {
                                    inData.diseaseName = data.Disease[0].kname;
                                }
                                else
                                {
                                    inData.diseaseName = data.Disease[0].ename;
                                }
                            }

                            inData.indate = data.InDate;
                            inData.data = data;

                            FormViewInDateReportItem item = new FormViewInDateReportItem();
                            item.Data = inData;
                            item.Model = model;
                            found.Add(item);
                        }
                    }
                }
                else
                {
                    // Any inout value other than 0 scans the inpatient master records instead.
                    for (int ii = 0; ii < Model.Record.InRecordMaster.Count; ii++)
                    {
                        UBPatientInMaster data = Model.Record.InRecordMaster[ii];

                        // ToShortDateString follows the current culture, so startDate and endDate
                        // must be given in that culture's short date form for the text comparison
                        // below.
                        string in_date = data.masterData.iwdate.ToShortDateString();

                        int result1 = in_date.CompareTo(startDate);
                        int result2 = in_date.CompareTo(endDate);

                        if (result1 >= 0 && result2 <= 0)
                        {
                            PatientInDateData inData = new PatientInDateData();

                            Model.Record.LoadDisease(data.masterData, false);

                            if (data.masterData.Disease.Count > 0)
                            {
                                inData.discode = data.masterData.Disease[0].disCode;
                                if (Model.LoginUser.IsDiseaseKorean)
                                {
                                    inData.diseaseName = data.masterData.Disease[0].kname;
                                }
                                else
                                {
                                    inData.diseaseName = data.masterData.Disease[0].ename;
                             }
                            }
    

                            inData.indate = data.masterData.iwdate;
                            inData.data = data.masterData;

                            int twYear = data.masterData.twdate.Year;
                            int twMonth = data.masterData.twdate.Month;
                            int twDay = data.masterData.twdate.Day;

                            // A discharge date of year 1, month 1, day 1 is the DateTime default
                            // and is read as no discharge yet: the discharge cell gets a fixed
                            // placeholder text and the stay length is left blank.
                            if (twYear == 1 && twMonth == 1 && twDay == 1)
                            {
                                inData.twDate = "현재입원중";
                                inData.term = "";
                            }
                            else
                            {
                                // twDate is still null at this point, so the concatenation yields
                                // only the discharge date text.
                                inData.twDate = inData.twDate + data.masterData.twdate.ToShortDateString();
                                inData.twMonth = data.masterData.twdate.Month;
                                inData.twDay = data.masterData.twdate.Day;

                                // The stay length counts both the admission day and the discharge
                                // day: admitted on day 1 and discharged on day 3 of a month gives
                                // a 2-day span, shown as 3.
                                TimeSpan span = data.masterData.twdate - data.masterData.iwdate;
 
                                inData.term = string.Format("{0}", span.Days + 1);

                            }

                            FormViewInDateReportItem item = new FormViewInDateReportItem();
                            item.Data = inData;
                            item.Model = model;
                            found.Add(item);
                        }
                    }
                }

                NoDataString = bShowNoData;

                // The task only collects rows; they are added to the report in the continuation.
                return found;
            }).ContinueWith(t =>
            {
                Action show = () =>
                {
                    // A newer search has cleared the rows, so this result is dropped; a failed
                    // scan adds nothing.
                    if (seq != searchSeq || t.IsFaulted)
                        return;

                    // Result is read only for a task that did not fault, since Result rethrows a
                    // faulted task's exception.
                    foreach (FormViewInDateReportItem item in t.Result)
                        AddRecord(item);

                    // Rows are resorted after the layout refresh, in the current direction of
                    // sortHeader.
                    RefreshLayout();
                    Sort();
                };
                // Runs the row insertion on the window's thread when a window with a created
                // handle was captured; otherwise it runs directly on the continuation's thread.
                if (wnd != null && wnd.IsHandleCreated) wnd.BeginInvoke(show);
                else show();
            });
        }

        /// <summary>
        /// Orders rows by Data.indate alone, newest first when sortHeader's method is descending
        /// and oldest first otherwise. Every item must be a FormViewInDateReportItem, or the casts
        /// throw.
        /// </summary>
        public override void Sort(bool bReload = true)
        {
            items.Sort(delegate (UBCtrlReportItem a, UBCtrlReportItem b)
            {
                if (this.sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.descending)
                {
                   return ((FormViewInDateReportItem)b).Data.indate.CompareTo(((FormViewInDateReportItem)a).Data.indate);
                }

                return ((FormViewInDateReportItem)a).Data.indate.CompareTo(((FormViewInDateReportItem)b).Data.indate);
            });
        }

        /// <summary>
        /// Space toggles the checkbox of the given row and reports the key as handled; with no row
        /// it returns false.
        /// </summary>
        protected override bool OnSpaceKeyDown(UBCtrlReportItem item)
        {
            if (item != null)
            {
                FormViewInDateReportItem i1 = (FormViewInDateReportItem)item;
                i1.Selected = !i1.Selected;

                return true;
            }
            return false;
        }

        /// <summary>
        /// A right-click inside the report opens a menu whose two entries send commands 1001 and
        /// 1002 to this report's Command, because the report is the menu's Dispatcher.
        /// </summary>
        protected override bool _RButtonUp(float px, float py, UBCursor cursor)
        {
            if (Contains(px, py))
            {
                Win32.POINT pt = new Win32.POINT();
                pt.X = (int)px;
                // The popup opens 40 units below the click, after the client point is converted to
                // screen coordinates through the Win32 call.
                pt.Y = (int)py + 40;

                Win32.ClientToScreen(cursor.Wnd.Handle, ref pt);

                UBContextMenu menu = new UBContextMenu();
                menu.Dispatcher = this;
                menu.AddContextMenu(1001, "모두선택");
                menu.AddContextMenu(1002, "모두취소");
        
                cursor.Popup.Show(pt.X, pt.Y, 150, (int)menu.Bounds.Height, menu);
                return true;
            }

            return base._RButtonUp(px, py, cursor);
        }

        /// <summary>
        /// The base handler runs first for every id; 1001 checks and 1002 unchecks every row, and
        /// both then send command 300 to the parent, if there is one, so that the parent learns of
        /// the change.
        /// </summary>
        public override void Command(int id, int cmd, UBCursor cursor)
        {
            base.Command(id, cmd, cursor);

            switch(id)
            {
                case 1001:  // Select All
                    {
                        for (int ii = 0; ii < items.Count; ii++)
                        {
                            FormViewInDateReportItem item = (FormViewInDateReportItem)items[ii];
                            item.Selected = true;
                        }
                        
                        if(Parent != null)
                        {
                            Parent.Command(300, 0, cursor); 
                        } 
                    }
                    break;

                case 1002:  // Clear All
                    {
                        
                        for (int ii = 0; ii < items.Count; ii++)
                        {
                            FormViewInDateReportItem item = (FormViewInDateReportItem)items[ii];
                            item.Selected = false;
                        }

                        if (Parent != null)
                        {
                            Parent.Command(300, 0, cursor);
                        }
                    }
                    break;

            }
        }
    }

    /// <summary>
    /// Values for one row, filled by Search: indate is shown and sorted as the visit or admission
    /// date, twDate and term are the text for columns 25 and 26, and data keeps the source record.
    /// </summary>
    public class PatientInDateData
    {
        public DateTime indate;
        public string iwDate;
        public string twDate;
        public string term;
        public string discode;
        public string diseaseName;
        public int twMonth;
        public int twDay;
        public UBPatientRecordData data;
    }


    /// <summary>
    /// One row of the report; its Selected flag is the checkbox state, separate from the report's
    /// SelectedItem highlight.
    /// </summary>
    public class FormViewInDateReportItem : UBCtrlReportItem
    {
        public FormModel Model { get; set; }
        public PatientInDateData Data { get; set; }

        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            if (Report == null || Data == null)
                return;

            
            
            SolidBrush fontColor = new SolidBrush(Report.ItemFontColor);
            // The row rectangle starts at the item's origin with the report's row height and is
            // mapped to screen space using the cursor's zoom.
            RectangleF rc = new RectangleF(0, 0, this.ItemWidth, this.Report.ItemHeight);
            rc = ConvertToScreen(rc, left, top, cursor.ZoomFactor);
            
               
                DrawItem(g, rc, fontColor);
            
          
          
        }

        /// <summary>
        /// Fills the background for the highlighted or hovered row, then walks the header columns
        /// left to right, placing each cell at the running total pos and drawing its content by
        /// column id; unknown ids only take up space.
        /// </summary>
        protected virtual void DrawItem(Graphics g, RectangleF rc, SolidBrush fontColor)
        {
            Font f1 = new Font(Report.ItemFont, Report.ItemFontSize);
            Font f2 = new Font(Report.ItemFont, Report.ItemFontSize, FontStyle.Bold);

            StringFormat sscenter = new StringFormat();
            sscenter.LineAlignment = StringAlignment.Center;
            sscenter.Alignment = StringAlignment.Near;
            sscenter.FormatFlags = StringFormatFlags.NoWrap;
            sscenter.Trimming = StringTrimming.EllipsisCharacter;

            float pos = 0;
            RectangleF rcc = rc;
            Pen pen = new Pen(Color.FromArgb(34, 34, 34), 2);
            SolidBrush checkback = new SolidBrush(Color.FromArgb(255, 255, 255));
            if (Report.SelectedItem == this)
            {
                SolidBrush back = new SolidBrush(Report.ItemSelectColor);
                g.FillRectangle(back, rc.X, rc.Y, rc.Width, rc.Height);
                // For the highlighted row, the shared brush switches to the selection text color
                // for every cell drawn after this point.
                fontColor.Color = Report.ItemSelectTextColor;
            }
            else if (Report.OverItem == this)
            {
                SolidBrush back = new SolidBrush(Report.ItemOverColor);
                g.FillRectangle(back, rc.X, rc.Y, rc.Width, rc.Height);
            }
             

            for (int ii = 0; ii < Report.Header.Columns.Count; ii++)
            {
                float width = Report.Header.Columns[ii].width;

                rcc = rc;
                rcc.X = rc.X + pos;
                rcc.Width = width;

                switch (Report.Header.Columns[ii].id)
                {
                    case 10:
                        {
                            RectangleF check = rcc;
                            // Centers a 16 by 16 box in the cell: a cell at X 0 with width 40 and
                            // Y 0 with height 30 gives a box at 12, 7.
                            check.X = (rcc.X + rcc.Width / 2) - 8;
                            check.Y = (rcc.Y + rcc.Height / 2) - 8;
                            check.Width = 16;
                            check.Height = 16;

                            using (System.Drawing.Drawing2D.GraphicsPath path = GetRoundRect(check, 6))
                            {
                                g.FillPath(checkback, path);
                                g.DrawPath(pen, path);
                            }


                            if (Selected)
                            {
                                pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                                pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;

                                float cx = check.X + check.Width / 2;
                                float cy = check.Y + check.Height / 2;

                                // The check mark is two strokes, from 5 left and 3 above the
                                // center down to 3 below it, then up to 5 right and 3 above.
                                g.DrawLine(pen, cx - 5, cy - 3, cx, cy + 3);
                                g.DrawLine(pen, cx, cy + 3, cx + 5, cy - 3);
                            }
                        }
                            break;

                        case 20:        // 입원일
                            // Each text case sets Alignment itself because one StringFormat is
                            // reused across all the columns.
                            sscenter.Alignment = StringAlignment.Center;
                            g.DrawString(Data.indate.ToShortDateString(), f1, fontColor, rcc, sscenter);
                            break;


                        case 25:        // 퇴원일
                        sscenter.Alignment = StringAlignment.Center;
                        g.DrawString(Data.twDate, f1, fontColor, rcc, sscenter);
                        break;

                    case 26:        // 입원기간
                        sscenter.Alignment = StringAlignment.Center;
                        g.DrawString(Data.term, f1, fontColor, rcc, sscenter);
                        break;

                    case 30:
                            sscenter.Alignment = StringAlignment.Center;
                            g.DrawString(Data.discode, f1, fontColor, rcc, sscenter);
                            break;

                        case 40:
                            sscenter.Alignment = StringAlignment.Near;
                            g.DrawString(Data.diseaseName, f1, fontColor, rcc, sscenter);
                            break;

                    default:
                        break;
                }

                pos += width;
            }

            // The divider ends at pos, the summed width of all columns, rather than at the row's
            // own width.
            Pen p = new Pen(Color.FromArgb(230, 230, 230));
            g.DrawLine(p, rc.X, rc.Bottom, rc.X + pos, rc.Bottom);
        }

        /// <summary>
        /// A click toggles the row's checkbox when it lands anywhere in the row while the cursor
        /// already has a KeyControl, or when it lands in the 16 by 16 box otherwise; in both cases
        /// the report becomes the cursor's KeyControl.
        /// </summary>
        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            RectangleF rcStatus = this.rcBounds;
            rcStatus.Y = rcStatus.Y + rcStatus.Height / 2 - 8;
            // Centers the hit box on the first header column, which is where column 10's checkbox
            // is drawn when that column comes first.
            rcStatus.X = rcStatus.X + Report.Header.Columns[0].width / 2 - 8;
            rcStatus.Width = 16;
            rcStatus.Height = 16;
            if (rcBounds.Contains(px, py) == true && cursor.KeyControl != null)
            {
                Selected = !Selected;
                cursor.KeyControl = Report;
                return true;
            }
            else if (rcStatus.Contains(px, py) == true)
            {
                Selected = !Selected;
                cursor.KeyControl = Report;
                return true;
            }

            return base._LButtonDown(px, py, cursor);
        }
    }

}
