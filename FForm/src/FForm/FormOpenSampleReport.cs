/*
 * Lists sample documents in a grid and keeps them sorted by code or title. Setting Model builds
 * three columns (code, title, contents) from the "OenSample" saved config. Load filters
 * Model.Sample.Samples by search text, wraps each match in a FormOpenSampleReportItem and sorts by
 * sortHeader. Clicking the code or title header changes the sort state and calls Sort, which
 * reruns Load with the last search text. FormOpenSampleReportItem paints one sample into the
 * current column layout.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using NorlaDor.Control;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;

namespace FForm
{
    public class FormOpenSampleReport : UBCtrlReport
    {
        /// <summary>
        /// Last search passed to Load. Sort reuses it so re-sorting keeps the filter.
        /// </summary>
        protected string _searchText;
        protected FormModel model { get; set; }
        public FormModel Model
        {
            get { return model; }
            // Rebuilds the columns, so it must be set before Load. Ids 10, 20 and 30 are what the
            // item's _Render switch matches.
            set
            {
                model = value;
                InitColumns(model.Config.GetColumnConfig("OenSample"));
                AddConfigColumns(10, "코드", 60f, true, UBReportColumnSortType.None);
                AddConfigColumns(20, "제목", 400f, true, UBReportColumnSortType.None);
                AddConfigColumns(30, "내용", 400f, false, UBReportColumnSortType.None);
                EndColumns(true);
            }
        }

        public FormOpenSampleReport()
        {
            BorderColor = Color.FromArgb(180, 180, 180);
            ItemHeight = 34f;
            ShowHeader = true;
            ShowSortControl = false;
            SearchableSort = false;
            ShowSortItem = false;
            ResizableHeader = true;

            header.OnColumnClickEvent += Header_OnColumnClickEvent;
            header.SortHeader = sortHeader;
        }

        /// <summary>
        /// Only the code (id 10) and title (id 20) headers sort. They map to sortIndex 0 and 1,
        /// which the Load comparer switches on. Each click toggles the direction, rebuilds the rows
        /// and saves the sort state. Other columns ignore clicks.
        /// </summary>
        private void Header_OnColumnClickEvent(object sender, int index, UBReportColumn column)
        {
            switch (column.id)
            {
                case 10:
                    sortHeader.sortIndex = 0;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                    break;
                case 20:
                    sortHeader.sortIndex = 1;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                    break;
            }
        }

        /// <summary>
        /// Re-sorting is done by rebuilding: the whole list is reloaded and sorted in Load,
        /// whatever bReload is.
        /// </summary>
        public override void Sort(bool bReload = true)
        {
            Load(_searchText);
        }
        public void Load(string search)
        {
            _searchText = search;
            Clear();
            for (int i = 0; i < Model.Sample.Samples.Count; i++)
            {
                UBDocSampleData record = Model.Sample.Samples[i];
                // A null or empty search takes every record. Otherwise record.Search decides.
                if (string.IsNullOrEmpty(search) || record.Search(search))
                {
                    var row = new FormOpenSampleReportItem();
                    row.Data = record;
                    row.Model = Model;
                    AddRecord(row);
                }
            }
            // Descending order swaps the operands instead of negating the result. Titles use
            // string.Compare, which puts null before any string.
            items.Sort((UBCtrlReportItem a, UBCtrlReportItem b) =>
            {
                switch (sortHeader.sortIndex)
                {
                    case 0:
                        if (sortHeader.SortingMethod == UBReportColumnSortMethod.Ascending)
                            return ((FormOpenSampleReportItem)a).Data.SortCode.CompareTo(((FormOpenSampleReportItem)b).Data.SortCode);
                        else
                            return ((FormOpenSampleReportItem)b).Data.SortCode.CompareTo(((FormOpenSampleReportItem)a).Data.SortCode);
                    case 1:
                        if (sortHeader.SortingMethod == UBReportColumnSortMethod.Ascending)
                            return string.Compare(((FormOpenSampleReportItem)a).Data.s_name, ((FormOpenSampleReportItem)b).Data.s_name);
                        else
                            return string.Compare(((FormOpenSampleReportItem)b).Data.s_name, ((FormOpenSampleReportItem)a).Data.s_name);
                }
                // Any other sortIndex treats all rows as equal.
                return 0;
            });
            Refresh();
        }

    }
    /// <summary>
    /// One grid row that paints a single UBDocSampleData.
    /// </summary>
    public class FormOpenSampleReportItem : UBCtrlReportItem
    {
        public FormOpenSampleReportItem()
        {
        }

        public UBDocSampleData Data { get; set; }
        public FormModel Model { get; set; }

        /// <summary>
        /// Nothing is drawn without a Report or Data. Selection wins over hover and also swaps the
        /// text color.
        /// </summary>
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            if (Report == null || Data == null) return;

            SolidBrush solidBrush = new SolidBrush(Report.ItemFontColor);
            RectangleF r = new RectangleF(0f, 0f, width, height);
            r = ConvertToScreen(r, left, top, cursor.ZoomFactor);

            Font font = new Font(Report.ItemFont, Report.ItemFontSize);
            StringFormat stringFormat = new StringFormat();
            RectangleF r2 = r;
            // Highlight and layout use the full ItemWidth rather than the visible width.
            r.Width = ItemWidth;
            r2.X += Report.Header.Columns[0].width;
            r2.Width = r.Width - Report.Header.Columns[0].width;
            r2.Inflate(-3f, 0f);
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Alignment = StringAlignment.Near;
            stringFormat.FormatFlags = StringFormatFlags.NoWrap;
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            SolidBrush solidBrush2 = new SolidBrush(Color.FromArgb(255, 255, 255));
            if (Report.SelectedItem == this)
            {
                SolidBrush solidBrush3 = new SolidBrush(Report.ItemSelectColor);
                g.FillRectangle(solidBrush3, r.X, r.Y, r.Width, r.Height);
                solidBrush.Color = Report.ItemSelectTextColor;
            }
            else if (Report.OverItem == this)
            {
                SolidBrush solidBrush4 = new SolidBrush(Report.ItemOverColor);
                g.FillRectangle(solidBrush4, r.X, r.Y, r.Width, r.Height);
            }
            float offset = 0f;
            RectangleF r3 = r;
            Pen pen = new Pen(Color.FromArgb(230, 230, 230));
            // Cells go left to right in header order at the summed widths of the earlier columns.
            // Example: widths 60, 400 and 400 start at x+0, x+60 and x+460.
            for (int i = 0; i < Report.Header.Columns.Count; i++)
            {
                float colWidth = Report.Header.Columns[i].width;
                r3 = r;
                r3.X = r.X + offset;
                r3.Width = colWidth;
                switch (Report.Header.Columns[i].id)
                {
                    case 10:
                        stringFormat.Alignment = StringAlignment.Center;
                        g.DrawString(Data.s_code, font, solidBrush, r3, stringFormat);
                        break;
                    case 20:
                        stringFormat.Alignment = StringAlignment.Near;
                        // A null title is drawn as empty text.
                        string text = Data.s_name ?? "";
                        g.DrawString(text, font, solidBrush, r3, stringFormat);
                        break;
                    case 30:
                        // Contents get a divider on their left edge and a 3-pixel indent so the
                        // text does not touch it.
                        g.DrawLine(pen, r3.X, r3.Y, r3.X, r3.Bottom);
                        r3.X += 3f;
                        r3.Width -= 3f;
                        stringFormat.Alignment = StringAlignment.Near;
                        g.DrawString(Data.ToString(), font, solidBrush, r3, stringFormat);
                        break;
                }

                offset += colWidth;
            }
            // The row's bottom line spans only the summed column widths.
            g.DrawLine(pen, r.X, r.Bottom, r.X + offset, r.Bottom);
        }
    }
}
