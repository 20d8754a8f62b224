/*
 * Shows a panel that lists the user's own forms, with a search box above a report of documents
 * taken from the model's document collection. Setting Model passes the model to the report, which
 * rebuilds its columns and then builds rows from Model.Doc.Documents, filtered by the search text
 * and an optional favorites-only switch and ordered by the sort column chosen in the header. Open
 * and InitData share the Loaded flag, so the rows are built only once unless a search runs. The
 * bOpen flag decides when _Render reveals the search box. A report command with cmd 1 makes the
 * selected row's document the candidate and sends a selectForm command to the main form.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using NorlaDor.Control;
using NorlaDor;
using NorlaDor.Ysr.Model;
using NorlaDor.Ysr.Properties;

namespace FForm
{
    /// <summary>
    /// 내서식 창
    /// </summary>
    public class FormMyDocList : UBControl
    {
        /// <summary>
        /// Given ID 100 in the constructor, so its commands reach the case 100 branch of Command.
        /// </summary>
        protected FormMyDocReport report = new FormMyDocReport();
        /// <summary>
        /// A native window control added through AddWinControl rather than AddControl, so _Render
        /// places it by hand in screen coordinates.
        /// </summary>
        protected UBSearchTextBox search = new UBSearchTextBox();

        public FormMyDocList()
        {
            Loaded = false;
            bOpen = false;
            // Placeholder hint meaning "number or form name", the two fields ConstructList matches
            // against: the exact document ID or part of the title.
            search.EmptyString = "번호 or 서식명";
            AddControl(report);
            search.KeyDown += new KeyEventHandler(Search_KeyDown);
            search.PreviewKeyDown += new PreviewKeyDownEventHandler(Search_PreviewKeyDown);
            search.ImeMode = ImeMode.Hangul;
            report.ID = 100;
            report.RoundLT = false;
            report.RoundRT = false;
            report.HasBorder = false;
            search.OnSearch += new UBSearchTextBox.UBSearchTextButtonEventHandler(Search_OnSearch);
        }

        /// <summary>
        /// Runs a search from the box's search button; unlike the key handlers, it checks that
        /// Cursor and its Wnd exist before repainting.
        /// </summary>
        void Search_OnSearch(object sender)
        {
            report.SearchText = search.Text;
            report.ConstructList();
            if (this.Cursor != null && this.Cursor.Wnd != null)
            {
                this.Cursor.Wnd.Invalidate();
            }
        }

        /// <summary>
        /// Enter applies the typed text. Cursor.Wnd is used without a null check, so this relies on
        /// Open having stored a cursor.
        /// </summary>
        void Search_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                report.SearchText = search.Text;
                report.ConstructList();
                Cursor.Wnd.Invalidate();
            }
        }

        /// <summary>
        /// Escape is caught in PreviewKeyDown. It clears the box and rebuilds the list with no text
        /// filter, though the favorites filter still applies.
        /// </summary>
        void Search_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                search.Text = "";
                report.SearchText = search.Text;
                report.ConstructList();
                Cursor.Wnd.Invalidate();
            }
        }

        protected NorlaDor.Ysr.Model.FormModel model { get; set; }

        /// <summary>
        /// The report's Model setter rebuilds its columns from model.Config, so the assigned model
        /// needs a Config.
        /// </summary>
        public NorlaDor.Ysr.Model.FormModel Model
        {
            get { return model; }
            set
            {
                model = value;
                report.Model = value;
            }
        }

        /// <summary>
        /// Becomes true once Open or InitData has built the list, after which both skip rebuilding
        /// it.
        /// </summary>
        public bool Loaded { get; set; }
        /// <summary>
        /// Set by InitData and cleared by Close. _Render shows the search box only while it is
        /// true.
        /// </summary>
        protected bool bOpen { get; set; }

        /// <summary>
        /// Hands the model to the report again, which rebuilds its column set, and builds rows only
        /// on the first open. The search box is added hidden, and a later _Render shows it once
        /// bOpen is set.
        /// </summary>
        public override void Open(UBCursor cursor)
        {
            Cursor = cursor;
            base.Open(cursor);
            report.Model = model;
            if (!Loaded)
            {
                report.ConstructList();
            }

            search.Visible = false;
            AddWinControl(search);
            // Because this is set here, a later InitData returns early and so also skips its
            // search.Focus call.
            Loaded = true;

            RefreshLayout();
        }

        /// <summary>
        /// Hides the search box and clears bOpen, so _Render will not show it again until InitData
        /// runs.
        /// </summary>
        public void Close()
        {
            search.Visible = false;
            bOpen = false;
        }

        /// <summary>
        /// Marks the panel open. If the list is already loaded, it returns before rebuilding the
        /// rows or focusing the search box.
        /// </summary>
        public void InitData()
        {
            bOpen = true;
            if (Loaded) return;
            report.ConstructList();
            Loaded = true;
            search.Focus();
        }

        protected override void RefreshLayout()
        {
            // The report starts 75 px down, below the caption and search box, and ends at Height -
            // 45 (75 + Height - 120). This matches the rounded frame in _Render, which is also
            // inset 8 on the left and 45 at the bottom.
            report.SetBounds(8, 75, rcBounds.Width - 8, rcBounds.Height - 120);
            // The box is 30 high and Width - 28 wide. Since _Render places it 18 px in from the
            // panel's left, it stops 10 px short of the right edge.
            search.SetBounds(search.Left, search.Top, (int)(rcBounds.Width - 28), 30);
            // Any exception from repainting the native box is caught and ignored, so the layout
            // pass still completes.
            try
            {
                this.search.Invalidate();
            }
            catch { }
        }

        protected override void _Render(Graphics g, float left, float top, NorlaDor.Control.UBCursor cursor)
        {
            // rc is the panel's bounds converted to screen space at the cursor's zoom.
            RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);
            RectangleF roundBound = rc;


            // Shrinks the frame to the same area the report occupies in RefreshLayout.
            roundBound.X += 8;
            roundBound.Width -= 8;
            roundBound.Height -= 45;
            Pen framePen = new Pen(Color.FromArgb(204, 209, 217));
            SolidBrush sb = new SolidBrush(Color.White);


            // The same rounded path is used to fill the white background first and to stroke the
            // border last, on top of the children.
            using (GraphicsPath path = GetRoundRect(roundBound, report.BorderRound))
            {

                sb.Color = Color.White;
                g.FillPath(sb, path);



                base._Render(g, left, top, cursor);

                RectangleF captionRc = rc;
                captionRc.X += 18;
                captionRc.Y += 8;
                captionRc.Height = 35;

                // Draws the caption "내서식" in bold 11 pt, 18 px in and 8 px down, within a 35 px
                // band.
                Font captionFont = new Font("맑은 고딕", 11, FontStyle.Bold);
                StringFormat captionSf = new StringFormat();
                captionSf.LineAlignment = StringAlignment.Center;
                SolidBrush textBrush = new SolidBrush(Color.FromArgb(34, 34, 34));

                g.DrawString("내서식", captionFont, textBrush, captionRc, captionSf);

                // The native box's Left is recomputed on every render from the render offset plus
                // the panel's X. For example, left 0 and rcBounds.X 100 give Left 118.
                search.Left = (int)left + 18 + (int)this.rcBounds.X;
                // Top and Width are set only on the first render after InitData, when the box
                // becomes visible; later renders leave Top unchanged.
                if (bOpen && !search.Visible)
                {
                    search.Top = (int)top + 40;
                    search.Width = (int)(rcBounds.Width - 28);
                    search.Visible = true;
                }

                // Children are drawn after the caption, and the frame is stroked last so it is not
                // covered.
                RenderChilds(g, left, top, cursor);
                g.DrawPath(framePen, path);
            }
        }

        /// <summary>
        /// Handles commands from the report (ID 100). With cmd 1, the selected row's document
        /// becomes the collection's Candidate, key control is released, and selectForm is sent to
        /// the main form. Any other cmd hands key control to the report and focus to the search
        /// box.
        /// </summary>
        public override void Command(int id, int cmd, NorlaDor.Control.UBCursor cursor)
        {
            switch (id)
            {
                case 100:
                    if (cmd == 1)
                    {
                        this.Model.Doc.Documents.Candidate = ((FormMyDocReportItem)report.SelectedItem).Document;
                        if (Cursor != null)
                        {
                            Cursor.KeyControl = null;
                            Cursor.MainForm.Command((int)FClient.ToolBar.selectForm, 1);
                        }
                    }
                    else
                    {
                        if (Cursor != null) Cursor.KeyControl = report;
                        search.Focus();
                    }
                    break;

            }
        }

        /// <summary>
        /// Sends focus to the search box rather than to the panel.
        /// </summary>
        public void Focus()
        {
            search.Focus();
        }

        /// <summary>
        /// Selects and scrolls to the current document's row, then returns focus to the search box.
        /// </summary>
        public void PositionCurrentDocument()
        {
            report.PositionCurrent();
            search.Focus();
        }
    }

    /// <summary>
    /// Report of the user's documents. Columns come from the "MyDoc" column config, rows from
    /// ConstructList, and their order from sortHeader, which is shared with the header.
    /// </summary>
    public class FormMyDocReport : UBCtrlReport
    {

        public FormMyDocReport()
        {
            ShowHeader = true;

            ResizableHeader = true;

            // Header clicks are handled below. Giving the header the same sortHeader object lets
            // it reflect and store the active sort.
            header.OnColumnClickEvent += new UBCtrlReportHeader.UBColumnClickEventHandler(Header_OnColumnClickEvent);
            header.SortHeader = this.sortHeader;

            // Starts with every document shown; column 10 toggles the favorites-only filter.
            bCheckFavorite = false;

            this.ItemHeight = 34f;

            this.ShowToolTip = true;

        }

        /// <summary>
        /// The column IDs match those added in the Model setter. Column 10 flips the favorites
        /// filter and rebuilds the rows. Columns 20, 30 and 40 select sort key 0, 1 or 2 (ID,
        /// title, order), toggle the sort method, re-sort, and call the header's
        /// UpdateConfigSortMethod.
        /// </summary>
        private void Header_OnColumnClickEvent(object sender, int index, UBReportColumn column)
        {
            switch (column.id)
            {
                case 10:
                    bCheckFavorite = !bCheckFavorite;
                    this.ConstructList();

                    break;
                case 20:

                    sortHeader.sortIndex = 0;
                    sortHeader.ToggleMethod();
                    this.Sort();

                    header.UpdateConfigSortMethod();
                    break;
                case 30:

                    sortHeader.sortIndex = 1;
                    sortHeader.ToggleMethod();
                    this.Sort();

                    header.UpdateConfigSortMethod();
                    break;
                case 40:

                    sortHeader.sortIndex = 2;
                    sortHeader.ToggleMethod();
                    this.Sort();

                    header.UpdateConfigSortMethod();
                    break;
            }
        }

        /// <summary>
        /// A null or empty value turns text filtering off in ConstructList.
        /// </summary>
        public string SearchText { get; set; }

        protected bool bCheckFavorite { get; set; }

        protected NorlaDor.Ysr.Model.FormModel model { get; set; }

        /// <summary>
        /// Rebuilding the columns starts from the stored "MyDoc" config and then adds four columns
        /// by ID, caption, width and sort flag. Row rendering reads Columns[0], [1] and [2] by
        /// position as the favorite mark, number and title columns, and Columns[0] gets the
        /// full-mark icon.
        /// </summary>
        public NorlaDor.Ysr.Model.FormModel Model
        {
            get { return model; }
            set
            {
                model = value;
                InitColumns(model.Config.GetColumnConfig("MyDoc"));
                AddConfigColumns(10, "", 30f, false, UBReportColumnSortType.None);
                AddConfigColumns(20, "번호", 50f, true, UBReportColumnSortType.None);
                AddConfigColumns(30, "서식명", 240f, true, UBReportColumnSortType.None);
                AddConfigColumns(40, "서식순서", 80f, true, UBReportColumnSortType.None);
                EndColumns(true);
                this.Columns[0].icon = NorlaDor.Ysr.Properties.Resources.icon_mark_full;
            }
        }

        /// <summary>
        /// Clears the rows and adds one FormMyDocReportItem per document that passes both filters,
        /// then sorts and lays them out. With SearchText "12", a document with ID "12" is kept, and
        /// a document with ID "123" is kept only if its title contains "12".
        /// </summary>
        public void ConstructList()
        {
            Clear();
            for (int i = 0; i < Model.Doc.Documents.Count; i++)
            {
                UBDocumentModelData data = Model.Doc.Documents.Document[i];
                if (!string.IsNullOrEmpty(this.SearchText))
                {
                    // An exact ID match keeps the row without checking the title.
                    if (data.DocumentID != SearchText)
                    {
                        int ret = data.Title.IndexOf(SearchText);

                        if (ret == -1) { continue; }
                    }
                }
                // The favorites filter runs after the text filter, so a row must pass both.
                if (bCheckFavorite && !data.Favorite) continue;

                FormMyDocReportItem ri = new FormMyDocReportItem();
                ri.Document = data;
                ri.Model = this.Model;
                AddRecord(ri);
            }
            // After rebuilding, the report takes key control whenever it has a cursor.
            Sort();
            RefreshLayout();
            if (this.Cursor != null)
                this.Cursor.KeyControl = this;
        }

        /// <summary>
        /// Does nothing while sortHeader is empty. Otherwise it sorts items in place by the key
        /// chosen through sortIndex, and the descending branches swap the operands.
        /// </summary>
        public override void Sort(bool bReload = true)
        {
            if (sortHeader.Count == 0) return;

            items.Sort(delegate(UBCtrlReportItem a, UBCtrlReportItem b)
            {
                switch (sortHeader.sortIndex)
                {
                    // IDs are compared through SortDocumentID, which right-aligns them to 10
                    // characters. "9" gets nine leading spaces and "10" gets eight, so at the
                    // ninth character a space meets '1' and 9 sorts first.
                    case 0:
                        if (sortHeader.SortingMethod == UBReportColumnSortMethod.ASC)
                            return ((FormMyDocReportItem)a).SortDocumentID.CompareTo(((FormMyDocReportItem)b).SortDocumentID);
                        else
                            return ((FormMyDocReportItem)b).SortDocumentID.CompareTo(((FormMyDocReportItem)a).SortDocumentID);
                    case 1:
                        if (sortHeader.SortingMethod == UBReportColumnSortMethod.ASC)
                            return ((FormMyDocReportItem)a).Title.CompareTo(((FormMyDocReportItem)b).Title);
                        else
                            return ((FormMyDocReportItem)b).Title.CompareTo(((FormMyDocReportItem)a).Title);
                    case 2:
                        if (sortHeader.SortingMethod == UBReportColumnSortMethod.ASC)
                            return ((FormMyDocReportItem)a).Order.CompareTo(((FormMyDocReportItem)b).Order);
                        else
                            return ((FormMyDocReportItem)b).Order.CompareTo(((FormMyDocReportItem)a).Order);
                    // Any other sortIndex leaves every pair equal.
                    default:
                        return 0;
                }
            });
        }

        /// <summary>
        /// Only stores the cursor and re-sorts; the base Open is not called.
        /// </summary>
        public override void Open(UBCursor cursor)
        {
            this.Cursor = cursor;
            this.Sort();
        }

        /// <summary>
        /// Clears the selection, then walks the rows, adding ItemHeight per row until it reaches
        /// the current document. A match at index 3 with ItemHeight 34 gives top 102. With no
        /// match, top goes back to 0.
        /// </summary>
        public void PositionCurrent()
        {
            SelectedItem = null;

            float top = 0;
            if (Model.Doc.Documents.Current != null)
            {
                for (int i = 0; i < this.items.Count; i++)
                {
                    if (((FormMyDocReportItem)items[i]).DocumentID == Model.Doc.Documents.Current.DocumentID)
                    {
                        SelectedItem = (FormMyDocReportItem)items[i];
                        break;
                    }
                    top += ItemHeight;
                }
            }
            if (SelectedItem == null) top = 0;

            // top + topPos is the row's offset within the view. When it falls outside 0..height,
            // the view scrolls so the row sits at the top.
            if (top + topPos < 0 || top + topPos > this.height)
                topPos = -top;

            // topPos is read back from the scroll bar so both hold the value the scroll bar ends
            // up with.
            scrollBar.Pos = -topPos;
            topPos = -scrollBar.Pos;
        }

        /// <summary>
        /// A click first gives this report key control, then follows normal handling.
        /// </summary>
        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            if (Cursor != null)
                Cursor.KeyControl = this;

            return base._LButtonDown(px, py, cursor);
        }
    }

    /// <summary>
    /// 내서식 목록
    /// </summary>
    public class FormMyDocReportItem : UBCtrlReportItem
    {

        /// <summary>
        /// Set during each _Render and read by IsShowToolTip, so the tooltip follows the last
        /// paint.
        /// </summary>
        protected bool isItemWidthOver = false;

        public FormMyDocReportItem()
        {

        }

        public UBDocumentModelData Document { get; set; }

        /// <summary>
        /// Paints one row: the background for selection or hover, the favorite mark centred in
        /// column 0, the ID centred in column 1, an icon and title in column 2, DocumentLibInfoOLD
        /// in the rest of the row, and a bottom separator.
        /// </summary>
        protected override void _Render(Graphics g, float left, float top, NorlaDor.Control.UBCursor cursor)
        {
            // Nothing is drawn until the item belongs to a report and has a document.
            if (this.Report == null || this.Document == null) return;


            Font font = new Font(this.Report.ItemFont, this.Report.ItemFontSize);
            SolidBrush textBrush = new SolidBrush(this.Report.ItemFontColor);
            StringFormat sf = new StringFormat();
            RectangleF rc = new RectangleF(0, 0, ItemWidth, Report.ItemHeight);
            rc = ConvertToScreen(rc, left, top, cursor.ZoomFactor);

            // Selection takes precedence over hover and also switches the text colour.
            if (Report.SelectedItem == this)
            {
                SolidBrush brush = new SolidBrush(Report.ItemSelectColor);
                g.FillRectangle(brush, rc.X, rc.Y, rc.Width, rc.Height);
                textBrush.Color = Report.ItemSelectTextColor;
            }
            else if (Report.OverItem == this)
            {
                SolidBrush brush = new SolidBrush(Report.ItemOverColor);
                g.FillRectangle(brush, rc.X, rc.Y, rc.Width, rc.Height);
            }

            // columnPosition is a running x offset from the row's left edge.
            float columnPosition = Report.Columns[0].width;
            RectangleF roundBound = rc;

            roundBound.Width = columnPosition;
            // Centres the 14 px mark in column 0. A 30 px column puts it at rc.X + 8, and
            // vertically it sits at the row centre minus 7.
            roundBound.X += columnPosition / 2 - 7;

            // Selected rows use the "_off" variants of the full and empty marks.
            if (Report.SelectedItem == this)
            {
                if (Document.Favorite)
                    g.DrawImage(NorlaDor.Ysr.Properties.Resources.icon_mark_full_off, (int)roundBound.X, (int)(roundBound.Y + roundBound.Height / 2) - 7, 14, 14);
                else
                    g.DrawImage(NorlaDor.Ysr.Properties.Resources.icon_mark_emp_off, (int)roundBound.X, (int)(roundBound.Y + roundBound.Height / 2) - 7, 14, 14);
            }
            else
            {
                if (Document.Favorite)
                    g.DrawImage(NorlaDor.Ysr.Properties.Resources.icon_mark_full, (int)roundBound.X, (int)(roundBound.Y + roundBound.Height / 2) - 7, 14, 14);
                else
                    g.DrawImage(NorlaDor.Ysr.Properties.Resources.icon_mark_emp, (int)roundBound.X, (int)(roundBound.Y + roundBound.Height / 2) - 7, 14, 14);
            }

            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Near;

            // The title stays on one line and is cut with an ellipsis.
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;

            roundBound = rc;
            roundBound.X += columnPosition;
            roundBound.Width = Report.Columns[1].width;

            StringFormat sf2 = new StringFormat();
            sf2.LineAlignment = StringAlignment.Center;
            sf2.Alignment = StringAlignment.Center;

            columnPosition += Report.Columns[1].width;


            g.DrawString(this.Document.DocumentID, font, textBrush, roundBound, sf2);



            RectangleF textArea = rc;
            textArea.X += columnPosition;
            textArea.Width = Report.Columns[2].width;
            RectangleF imgArea = textArea;

            RectangleF pictRc = textArea;
            // Centres a 20 px icon vertically at the start of the title column; a 34 px row gives
            // an offset of 7.
            pictRc.Y = textArea.Y + (pictRc.Height / 2 - 10);
            pictRc.Width = 20;
            pictRc.Height = 20;

            // A DocumentLibID that is non-empty and not "0" gets the library icon; every other
            // document gets the own-form icon.
            if (!string.IsNullOrEmpty(this.Document.DocumentLibID) && Document.DocumentLibID != "0")
            {
                g.DrawImage(NorlaDor.Ysr.Properties.Resources.icon_favi1, pictRc);
            }
            else
            {
                g.DrawImage(NorlaDor.Ysr.Properties.Resources.icon_myform, pictRc);
            }

            // The title starts 24 px into the column, clear of the 20 px icon.
            imgArea.X += 24;
            imgArea.Width -= 24;

            textArea = imgArea;


            g.DrawString(this.Document.Title, font, textBrush, textArea, sf);


            // The title counts as overflowing when its measured width plus 24 exceeds the text
            // area, or when textArea.X plus that width passes rcBounds.Width.
            SizeF sfSize = g.MeasureString(this.Document.Title, font);
            sfSize.Width += 24;

            if (sfSize.Width > textArea.Width || textArea.X + sfSize.Width > this.rcBounds.Width)
            {
                isItemWidthOver = true;
            }
            else
            {
                isItemWidthOver = false;
            }


            columnPosition += Report.Columns[2].width;
            roundBound = rc;
            roundBound.X += columnPosition;
            // The last column fills the rest of the row minus 5 px, whatever Columns[3].width
            // holds.
            roundBound.Width = rc.Width - columnPosition - 5;

            // Reuses sf, which keeps NoWrap and ellipsis trimming, now centred.
            sf.Alignment = StringAlignment.Center;


            g.DrawString(Document.DocumentLibInfoOLD, font, textBrush, roundBound, sf);

            Pen pen = new Pen(Color.FromArgb(230, 230, 230));
            g.DrawLine(pen, rc.X, rc.Bottom, rc.Right, rc.Bottom);
        }

        /// <summary>
        /// Right-aligns the ID in a 10-character field so shorter IDs get leading spaces; IDs of 10
        /// or more characters are unchanged.
        /// </summary>
        public string SortDocumentID
        {
            get
            {
                return string.Format("{0,10}", this.Document.DocumentID);
            }
        }

        public string DocumentID
        {
            get
            {
                return this.Document.DocumentID;
            }
        }

        public string Title
        {
            get
            {
                return this.Document.Title;
            }
        }

        public NorlaDor.Ysr.Model.UBDocumentModelData DocumentData
        {
            get
            {
                return this.Document;
            }
        }

        public override string ToString()
        {
            return this.Document.Title;
        }

        /// <summary>
        /// The tooltip is offered only when the last render found the title too wide.
        /// </summary>
        public override bool IsShowToolTip
        {
            get
            {
                return isItemWidthOver;
            }
        }

        /// <summary>
        /// Read by Order, so it must be set before sorting; ConstructList sets it on each row.
        /// </summary>
        public NorlaDor.Ysr.Model.FormModel Model { get; set; }

        /// <summary>
        /// The sort key for the order column. With no DocumentLibInfoOLD, a document found in
        /// Model.Config.Recents gets its index padded to 5, then 15 'z', then the title. One not
        /// found gets 20 'z' and the title. With DocumentLibInfoOLD, that value is right-aligned to
        /// 20 characters, followed by the title.
        /// </summary>
        public string Order
        {
            get
            {
                string temp = "";
                if (string.IsNullOrEmpty(this.Document.DocumentLibInfoOLD))
                {
                    for (int i = 0; i < Model.Config.Recents.Count; i++)
                    {
                        if (Model.Config.Recents[i].ID == Document.DocumentID)
                        {
                            // Index 2 yields four spaces and "2" followed by 15 'z', the same
                            // 20-character prefix length as the not-recent key.
                            temp = string.Format("{0,5}", i) + "zzzzzzzzzzzzzzz" + this.Document.Title;
                            break;
                        }
                    }
                    if (string.IsNullOrEmpty(temp))
                        temp = "zzzzzzzzzzzzzzzzzzzz" + this.Document.Title;
                }
                else
                {
                    temp = string.Format("{0,20}", Document.DocumentLibInfoOLD) + this.Document.Title;
                }
                return temp;
            }
        }

        /// <summary>
        /// The tooltip starts past every column. With the default widths, 30 + 50 + 240 + 80 gives
        /// 400.
        /// </summary>
        public override float ToolTipX
        {
            get
            {
                float result = 0f;
                for (int i = 0; i < Report.Columns.Count; i++)
                    result += Report.Columns[i].width;

                return result;
            }
        }

    }
}
