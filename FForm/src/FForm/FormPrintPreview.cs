/*
 * Provides four panels on the NorlaDor control framework. The first is a print preview that
 * renders the current editor page from a temporary PNG thumbnail and passes print and export
 * requests to Model.Mapper.Editor. The second is a panel that saves the current document as a
 * sample, backed by a list of saved samples that can be filtered and sorted in memory. The last
 * two are a disease search panel and its result list, which runs database queries. Every class
 * reads a FormModel through its Model property, so Model must be assigned before Open or any load.
 * On the report lists, setting Model also builds the columns. Buttons are created with a numeric
 * ID, and that ID is the case the owner's Command switch handles.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NorlaDor.Control;
using NorlaDor.Ysr.WinControl;

namespace FForm
{
    /// <summary>
    /// 인쇄 미리보기 기능.
    /// </summary>
    public class FormPrintPreview : UBCtrlPrintPreview
    {
        #region 인스턴스 변수.
        /// <summary>
        /// Rebuilt by OnConstructPrintPage from the temporary PNG and drawn at its own pixel size
        /// by OnRenderPage. It stays null until a page has been constructed while Model is set.
        /// </summary>
        protected Bitmap previewImage = null;
        /// <summary>
        /// Set only by the PrintFirstPage setter. Once true, OnPrintAll prints at most one page.
        /// Nothing in this class sets it back to false.
        /// </summary>
        protected bool bFirstPrintPage = false;

        #endregion.

        #region 생성자 및 소멸자.
        /// <summary>
        /// 기본 생성자.
        /// </summary>
        public FormPrintPreview()
        {
        }

        /// <summary>
        /// OnConstructPrintPage returns early when this is null, but the print and export overrides
        /// dereference it directly.
        /// </summary>
        public NorlaDor.Ysr.Model.FormModel Model { get; set; }
        /// <summary>
        /// Used only to send the toolbar save command after printing, when the user's auto-save
        /// option is "1".
        /// </summary>
        public Main Main { get; set; }
        #endregion.

        #region 컨트롤 그리기 

        /// <summary>
        /// Asks the editor to write the current page as a thumbnail whose width is the document
        /// width times the preview scale, then loads that file. For example, DocumentWidth 800 at
        /// previewScale 0.5 gives a 400-wide thumbnail.
        /// </summary>
        protected override void OnConstructPrintPage()
        {
            
            if (Model == null) return;
            FormTheme.ApplyActiveColorSet(btnPrint, Cursor);
            float width = (float)DocumentWidth * previewScale;
            // 썸네일을 얻는다
            string path = NorlaDor.Ysr.UBYsrFolder.GetFolder() + "\\temp\\tempPreviewImage.png";
            // The thumbnail always goes to the same temporary path, so each call overwrites the
            // previous page's image.
            Model.Mapper.Editor.GetThumbnailPage(currentPage, width, path, this.currentPage);
            // Reading the bytes first, instead of opening a Bitmap on the file, keeps GDI+ from
            // holding the temporary file open, so the next page can overwrite it.
            byte[] image = System.IO.File.ReadAllBytes(path);
            MemoryStream ms = new MemoryStream(image);
            using (Bitmap loaded = new Bitmap(ms))
            {
                // A Bitmap built from a stream needs that stream for its whole life. Copying it
                // into a new Bitmap detaches the image, so both the loaded bitmap and the
                // MemoryStream can be released.
                previewImage = new Bitmap(loaded);
            }
            System.Diagnostics.Trace.WriteLine("6");
            ms.Dispose();

        }

        /// <summary>
        /// The page origin is 20 px inside the client rectangle plus the scroll offsets. On an axis
        /// whose scroll bar is hidden, the page fits, so it is centred on that axis instead. For
        /// example, with rc.X 0, rc.Width 1000, DocumentWidth 800 and scale 0.5, leftPage = 500 -
        /// 200 = 300.
        /// </summary>
        protected override void OnRenderPage(Graphics g, RectangleF rc)
        {
            float leftPage = rc.X + 20 + leftPreview;
            float topPage = rc.Y + 20 + topPreview;
            if (hScrollBar.Visible == false)
            {
                leftPage = rc.X + rc.Width / 2 - (float)DocumentWidth * previewScale / 2;
            }
            if (vScrollBar.Visible == false)
            {
                topPage = rc.Y + rc.Height / 2 - (float)DocumentHeight * previewScale / 2;
            }
            // The image is drawn at the bitmap's own size rather than at DocumentWidth times
            // previewScale, so the thumbnail's actual size decides the drawn area. previewImage
            // must already be built.
            g.DrawImage(previewImage, (int)leftPage, (int)topPage, previewImage.Width, previewImage.Height);
            Pen borderPen = new Pen(Color.FromArgb(204, 209, 217));
            // The border uses the same rectangle as the image, so it frames exactly the drawn
            // thumbnail.
            g.DrawRectangle(borderPen, leftPage, topPage, previewImage.Width, previewImage.Height);
        }
        #endregion

        /// <summary>
        /// Exports the whole document through the editor. The preview's page selection is not
        /// involved.
        /// </summary>
        protected override void OnExportToPDF(string fileName)
        {
            Model.Mapper.Editor.SaveAsPDF(fileName);
        }

        /// <summary>
        /// The extension is compared with exact lowercase strings, so names such as ".JPG" or
        /// ".jpeg" match no branch and nothing is written. The third argument sent to
        /// CreateThumbnailImage is 1 for jpg, 0 for png and 2 for bmp.
        /// </summary>
        protected override void OnExportToImage(string fileName)
        {
            string ext = Path.GetExtension(fileName);
            if (ext == ".jpg")
            {
                Model.Mapper.Editor.CreateThumbnailImage(DocumentWidth, fileName, 1);
            }
            else
            if (ext == ".png")
            {
                Model.Mapper.Editor.CreateThumbnailImage(DocumentWidth, fileName, 0);
            }
            else
            if (ext == ".bmp")
            {
                Model.Mapper.Editor.CreateThumbnailImage(DocumentWidth, fileName, 2);
            }
        }
        /// <summary>
        /// Prints from page index 0 up to max, in the same form OnPrintRange uses, where the end
        /// value is one past the last page. Both margins are the user's margin times PrintFactor,
        /// truncated to int. For example, a margin of 10 with a factor of 2.5 gives 25.
        /// </summary>
        protected override void OnPrintAll(int copy)
        {

            Trace.Write(this.PrinterName);
            int max = totalPage;
            if(bFirstPrintPage) max = 1;
            Model.Mapper.Editor.Print(PrinterName, "", 0, max, copy, 1, (int)(Model.LoginUser.PrintMarginX * Model.PrintFactor), (int)(Model.LoginUser.PrintMarginY * Model.PrintFactor));

            // The option is stored as a string, and only the exact value "1" triggers the save.
            if (Model.LoginUser.optAutoSaveOnPrint == "1")
            {
                Main.Command((int)FClient.ToolBar.save, 0);
            }
        }

        /// <summary>
        /// Collapses printPages into runs of consecutive indices and sends one Print call per run,
        /// passing the start and one past the end. For example, [0,1,2,5,6,9] gives the calls
        /// (0,3), (5,7) and (9,10). Because a run grows only when the next value is exactly one
        /// more, an unordered list splits into more runs. A duplicate such as [2,2] prints page 2
        /// twice.
        /// </summary>
        protected override void OnPrintRange(int copy)
        {
            // 범위 인쇄
            Trace.Write(this.PrinterName);
            int from = 0;
            int to = 0;
            // Stays true while no run is open. If printPages is empty, it is still true at the end
            // and no Print call is made.
            bool bFirst = true;
            int marginX = Model.LoginUser.PrintMarginX;
            int marginY = Model.LoginUser.PrintMarginY;
            for (int i = 0; i < printPages.Count; i++)
            {
                if (bFirst)
                {
                    from = printPages[i];
                    to = printPages[i];
                    bFirst = false;
                }
                else
                {
                    int t = printPages[i];
                    // A gap of exactly 1 extends the current run. Any other difference, including
                    // zero or a negative value, closes the run.
                    if (t - to == 1)
                    {
                        // 연속된 페이지
                        to = printPages[i];
                    }
                    else
                    {
                        // Sends the finished run before starting a new one at the current page, so
                        // runs go out in list order.
                        Model.Mapper.Editor.Print(PrinterName, "", from, to + 1, copy, 1, (int)(marginX * Model.PrintFactor), (int)(marginY * Model.PrintFactor));
                        from = printPages[i];
                        to = printPages[i];
                    }
                }
            }

            // 마지막 데이터
            if (bFirst == false)
            {
                // Sends the last open run, which the loop never reaches because it only sends a
                // run when the next one starts.
                Model.Mapper.Editor.Print(PrinterName, "", from, to + 1, copy, 1, (int)(marginX * Model.PrintFactor), (int)(marginY * Model.PrintFactor));
            }

            // Same auto-save rule as OnPrintAll. It runs once after all runs are sent.
            if (Model.LoginUser.optAutoSaveOnPrint == "1")
            {
                Main.Command((int)FClient.ToolBar.save, 0);
            }
        }

        /// <summary>
        /// Copies the saved copy count and preview scale into the controls. It needs Model to be
        /// set already. OnSaveConfig writes the scale back.
        /// </summary>
        public void InitData()
        {
            // 인쇄 매수
            this.txtPrintCopy.Text = Model.LoginUser.PrintCopy.ToString();

            // 보기
            this.previewScale = Model.Config.PreviewScale;
            // Keeps the scale combo showing the same value that OnRenderPage and
            // OnConstructPrintPage use.
            this.cmbPreviewScale.ViewRate = this.previewScale;
        }

        /// <summary>
        /// Writes back only the preview scale. The copy count is not saved here.
        /// </summary>
        protected override void OnSaveConfig()
        {
            Model.Config.PreviewScale = previewScale;
        }

        /// <summary>
        /// Stores the preview window's final position and size so a later open can restore it.
        /// </summary>
        public override void OnCloseLayout(UBCursor cursor)
        {
            Model.Config.SetPreviewPos(cursor.Wnd.Left, cursor.Wnd.Top, cursor.Wnd.Width, cursor.Wnd.Height);
        }

        #region 멤버

        /// <summary>
        /// 인쇄 매수.
        /// </summary>
        public string PrintCopy
        {
            // Returns the raw text, so it may not be a number.
            get
            {
                return txtPrintCopy.Text;
            }
            // A null or empty value is ignored and the current text is kept.
            set
            {
                if (String.IsNullOrEmpty(value) == false)
                {
                    txtPrintCopy.Text = value;
                }
            }
        }

        /// <summary>
        /// 첫 폐이지만 미리보기.
        /// </summary>
        public bool PrintFirstPage
        {
            // Only true has an effect. It puts "1" in the range text box, selects index 1 of the
            // range combo, and limits OnPrintAll to one page. Setting false changes nothing, so
            // the flag cannot be cleared through this property.
            set
            {
                if (value == true)
                {
                    txtPrintRange.Text = "1";
                    cmbPrintRange.SelectedIndex = 1;

                    bFirstPrintPage = true;
                }
            }
        }

        #endregion

        /// <summary>
        /// Return is consumed here and passed to Command with id 200. Every other key goes to the
        /// base handling.
        /// </summary>
        public override bool KeyDown(Keys key, bool bControl)
        {
            if (key == Keys.Return)
            {
                this.Command(200, 0, this.Cursor);
                return true;
            }


            return base.KeyDown(key, bControl);
        }
    }

    // 서식 저장
    public class FormSaveSample : UBControl
    {
        #region 컨트롤

        /// <summary>
        /// Shows the short success messages over cursor.Wnd after a save, modify or delete.
        /// </summary>
        protected UBToast toast = new UBToast();
        /// <summary>
        /// Created with ID 10, which Command handles by copying the selected sample's name into
        /// edName.
        /// </summary>
        protected FormSaveSampleReport lstSample = new FormSaveSampleReport();
        /// <summary>
        /// Created with ID 20, which Command handles by saving a new sample. The modify, delete and
        /// close buttons below use IDs 30, 40 and 50.
        /// </summary>
        protected UBButton btnSelect = new UBButton();
        protected UBButton btnModify = new UBButton();
        protected UBButton btnDelete = new UBButton();
        protected UBButton btnClose = new UBButton();

        /// <summary>
        /// Added as a window control in Open rather than as a child. Its text serves as the title
        /// for saving and as the filter for LoadSample.
        /// </summary>
        protected UBBorderTextBox edName = new UBBorderTextBox();
        #endregion

        public NorlaDor.Ysr.Model.FormModel Model { get; set; }
        #region 생성자
        /// <summary>
        /// The first argument of each Create call is the control ID that Command switches on.
        /// </summary>
        public FormSaveSample()
        {
            // This runs after FormSaveSampleReport's constructor, which sets ItemHeight to 34, so
            // 30 is the value kept.
            lstSample.Create(10, 0, 0, 100, 100); lstSample.ItemHeight = 30;



            edName.Font = new Font("맑은 고딕", 10f);

            // edName is not added here. Open adds it with AddWinControl.
            AddControl(lstSample);

            btnSelect.Create(20, 0, 0, 100, 30);
            btnSelect.Caption = "저장";
            btnModify.Create(30, 0, 0, 100, 30);
            btnModify.Caption = "수정";
            btnDelete.Create(40, 0, 0, 100, 30);
            btnDelete.Caption = "삭제";
            btnClose.Create(50, 0, 0, 100, 30);
            btnClose.Caption = "닫기";

            AddControl(btnSelect);
            AddControl(btnModify);
            AddControl(btnDelete);
            AddControl(btnClose);
        }
        #endregion

        #region 화면

        /// <summary>
        /// 화면 배치.
        /// </summary>
        protected override void RefreshLayout()
        {
            // Only edName adds rcBounds.Y. The list and buttons use fixed offsets. The list keeps
            // a 12 px side margin and leaves 106 px for the title row and the button row.
            edName.SetBounds(82, (int)rcBounds.Y + 8, 180, 30);
            lstSample.SetBounds(12, 46, width - 24, height - 106);

            btnSelect.SetBounds(270, 8, 60, 30);

            // The three 60-wide buttons start at width/2 - 64, + 4 and + 72, leaving 8 px gaps.
            // For example, a width of 400 places them at 136, 204 and 272.
            btnModify.SetBounds(width / 2 - 64, height - 45, 60, 30);
            btnDelete.SetBounds(width / 2 + 4, height - 45, 60, 30);
            btnClose.SetBounds(width / 2 + 72, height - 45, 60, 30);
        }

        /// <summary>
        /// Children are drawn first, so the title label is painted over them.
        /// </summary>
        protected override void _Render(System.Drawing.Graphics g, float left, float top, UBCursor cursor)
        {
            RenderChilds(g, left, top, cursor);

            Font fontUser = new Font("맑은 고딕", 9f);
            RectangleF rect = rcBounds;
            // The label box is 100 x 30 at an offset of (12, 8) from the control's top-left
            // corner, level with edName's row.
            rect.X += 12; rect.Y += 8; rect.Width = 100; rect.Height = 30;

            StringFormat fm = new StringFormat();
            fm.Alignment = StringAlignment.Near;
            fm.LineAlignment = StringAlignment.Center;
            SolidBrush tb = new SolidBrush(Color.FromArgb(34, 34, 34));
            g.DrawString("문서제목", fontUser, tb, rect, fm);
        }
        #endregion

        /// <summary>
        /// Each case matches a child control ID from the constructor.
        /// </summary>
        public override void Command(int id, int cmd, UBCursor cursor)
        {
            switch (id)
            {
                // Fills edName from the selected item. Because edName is also the list filter, the
                // next reload shows only samples matching that name.
                case 10:
                    {
                        if (lstSample.SelectedItem == null) return;
                        FormOpenSampleReportItem item = (FormOpenSampleReportItem)lstSample.SelectedItem;

                        if (item != null)
                        {
                            edName.Text = item.Data.s_name;

                        }

                    }
                    break;
                case 20:
                    {
                        // A title is required before anything is saved.
                        if (String.IsNullOrEmpty(edName.Text))
                        {
                            UBMsgBox.Show("문서제목을 입력하세요.", "확인", MessageBoxButtons.OK, null);
                            return;
                        }
                        // Saving is refused when the working document has the V1 record type.
                        if (Model.WorkDocument != null && Model.WorkDocument.RecordType == UBDocRecordTypes.RECORD_TYPE_V1)
                        {
                            UBMsgBox.Show("구서식에서는 사용할 수 없습니다.", "확인", MessageBoxButtons.OK, null);
                            return;
                        }
                        // The sample store is pointed at the current document before a code is
                        // requested and the save happens.
                        Model.Sample.DocumentID = Model.Doc.Documents.Current.DocumentID;
                        // A new code is generated here. The modify case instead reuses the
                        // selected item's s_code. Save receives true here and false there.
                        string code = Model.Sample.GetNewCode();

                        if (Model.Sample.Save(code, edName.Text, true))
                        {
                            // Reload re-reads the samples and then filters the list by edName.
                            // After a save, edName still holds the new title, so the list narrows
                            // to it.
                            Reload(cursor);
                            toast.ShowToastMessage("등록되었습니다.", cursor.Wnd);
                        }
                        else
                        {
                            UBMsgBox.Show("저장을 실패하였습니다.", "확인", MessageBoxButtons.OK, null);
                        }

                    }
                    break;
                case 30:
                    {
                        // Modifying requires a selection. It overwrites that sample's code with
                        // the current title and document.
                        FormOpenSampleReportItem item = (FormOpenSampleReportItem)lstSample.SelectedItem;
                        if (item == null)
                        {
                            UBMsgBox.Show("수정할 항목을 선택하세요.", "확인", MessageBoxButtons.OK, null);
                            return;
                        }
                        UBMsgBox msg = new UBMsgBox();
                        msg.Msg = "저장된 참고문서를 대체(수정)하시겠습니까?";
                        msg.Caption = "확인";
                        // Buttons 6 and 7 have the same numeric values as DialogResult.Yes and
                        // DialogResult.No. Only Yes continues.
                        msg.AddExtButton(6, "수정", 0);
                        msg.AddExtButton(7, "수정안함", 0);
                        msg.DefaultButton = 6;
                        msg.MessageAlignment = StringAlignment.Near;
                        msg.MsgIcon = NorlaDor.Ysr.Properties.Resources.warning;
                        DialogResult r = msg.Show();
                        if (r == DialogResult.Yes)
                        {
                            Model.Sample.DocumentID = Model.Doc.Documents.Current.DocumentID;
                            // Saves the current document under the existing code, with edName's
                            // text as the title.
                            if (Model.Sample.Save(item.Data.s_code, edName.Text, false))
                            {
                                Reload(cursor);
                                toast.ShowToastMessage("변경되었습니다.", cursor.Wnd);
                            }
                            else
                            {
                                UBMsgBox.Show("변경하지 못했습니다.", "확인", MessageBoxButtons.OK, null);
                            }
                        }
                    }
                    break;
                case 40:
                    {
                        FormOpenSampleReportItem item = (FormOpenSampleReportItem)lstSample.SelectedItem;
                        if (item == null)
                        {
                            UBMsgBox.Show("삭제할 항목을 선택하세요.", "확인", MessageBoxButtons.OK, null);
                            return;
                        }
                        UBMsgBox msg = new UBMsgBox();
                        msg.Msg = "참고문서를 삭제하시겠습니까?";
                        msg.Caption = "확인";
                        msg.AddExtButton(6, "삭제", 0);
                        msg.AddExtButton(7, "삭제안함", 0);
                        msg.DefaultButton = 6;
                        msg.MessageAlignment = StringAlignment.Near;
                        msg.MsgIcon = NorlaDor.Ysr.Properties.Resources.warning;
                        DialogResult r = msg.Show();
                        if (r == DialogResult.Yes)
                        {
                            Model.Sample.DocumentID = Model.Doc.Documents.Current.DocumentID;
                            // Delete's outcome is not checked, so the list reloads and the toast
                            // appears either way.
                            Model.Sample.Delete(item.Data.s_code);
                            Reload(cursor);
                            toast.ShowToastMessage("삭제되었습니다.", cursor.Wnd);
                        }
                    }
                    break;
                case 50:
                    // Closes through the main form's caption-bar close command rather than closing
                    // the window directly.
                    cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE, 0);
                    break;
                    
            }
        }

        #region 멤버
        /// <summary>
        /// Stores the cursor and themes the save button. It then hands the model to the list, which
        /// builds its columns, adds edName to the window and fills the list. The list must have its
        /// Model before LoadSample runs.
        /// </summary>
        public override void Open(UBCursor cursor)
        {
           
            this.Cursor = cursor;
            FormTheme.ApplyActiveColorSet(btnSelect, Cursor);
            lstSample.Model = Model;
            this.AddWinControl(edName);

            LoadSample(cursor);
        }

        /// <summary>
        /// Refreshes the sample store for the current document, passing true, and then redraws the
        /// list. Command calls this after every change.
        /// </summary>
        protected void Reload(UBCursor cursor)
        {
            Model.Sample.Load(Model.Doc.Documents.Current, true);
            LoadSample(cursor);
        }

        /// <summary>
        /// Clears the list, then refills it from the in-memory samples filtered by edName's text.
        /// An empty title shows every sample.
        /// </summary>
        public void LoadSample(UBCursor cursor)
        {
            lstSample.Clear();
            lstSample.Load(this.edName.Text);
            lstSample.Refresh();
        }
        #endregion

    }

    // 등록된 서식 보고서
    public class FormSaveSampleReport : UBCtrlReport
    {
        /// <summary>
        /// Backing store for Model. The public setter also rebuilds the columns.
        /// </summary>
        protected NorlaDor.Ysr.Model.FormModel model { get; set; }
        /// <summary>
        /// Setting this loads the "SaveSample" column layout and then adds three columns: code (ID
        /// 10, width 60), title (ID 20, width 400) and content (ID 30, width 400). The content
        /// column is passed false where the other two pass true.
        /// </summary>
        public NorlaDor.Ysr.Model.FormModel Model
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
                // 항목 초기화.
                InitColumns(model.Config.GetColumnConfig("SaveSample"));
                AddConfigColumns(10, "코드", 60, true);
                AddConfigColumns(20, "제목", 400, true);
                AddConfigColumns(30, "내용", 400, false);
                EndColumns(true);
            }
        }

        /// <summary>
        /// The header click handler and the sort header are wired here, so sorting works before any
        /// data is loaded.
        /// </summary>
        public FormSaveSampleReport()
        {
            BorderColor = Color.FromArgb(180, 180, 180);
            ItemHeight = 34;
            ShowHeader = true;
            ShowSortControl = false;
            SearchableSort = false;
            ShowSortItem = false;
            ResizableHeader = true;

            header.OnColumnClickEvent += Header_OnColumnClickEvent;
            header.SortHeader = sortHeader;
        }

        /// <summary>
        /// A click on column 10 sorts by SortCode and a click on column 20 sorts by s_name. Each
        /// click flips the direction, reloads the list through Sort and stores the new direction in
        /// the header config. Clicks on other columns are ignored.
        /// </summary>
        private void Header_OnColumnClickEvent(object sender, int index, UBReportColumn column)
        {
            switch (column.id)
            {
                case 10:
                    // 코드(작성일) 정렬
                    sortHeader.sortIndex = 0;
                    sortHeader.ToggleMethod();
                    this.Sort();
                    this.header.UpdateConfigSortMethod();
                    break;
                case 20:
                    // 이름 정렬
                    sortHeader.sortIndex = 1;
                    sortHeader.ToggleMethod();
                    this.Sort();
                    this.header.UpdateConfigSortMethod();
                    break;
            }
        }

        /// <summary>
        /// bReload is ignored. Sorting always rebuilds the list from Model.Sample.Samples, using
        /// _searchText as the filter.
        /// </summary>
        public override void Sort(bool bReload = true) {
            Load(_searchText);
        }

        #region DB Control
        /// <summary>
        /// The filter text Sort passes to Load.
        /// </summary>
        protected string _searchText;

        /// <summary>
        /// Rebuilds the list from the in-memory samples. When search is not empty, only samples for
        /// which data.Search returns true are kept. The list is then sorted by the header's current
        /// column and direction.
        /// </summary>
        public void Load(string search)
        {
            Clear();

            for (int n = 0; n < Model.Sample.Samples.Count; n++)
            {
                NorlaDor.Ysr.Model.UBDocSampleData data = Model.Sample.Samples[n];

                if (String.IsNullOrEmpty(search) == false)
                {
                    if (data.Search(search) == false) continue;
                }

                FormOpenSampleReportItem item = new FormOpenSampleReportItem();
                item.Data = data;
                item.Model = Model;
                AddRecord(item);
            }

            // sortIndex 0 compares SortCode and sortIndex 1 compares s_name. Descending order
            // swaps the two operands. Any other index returns 0, so the items keep no defined
            // order.
            items.Sort(delegate (UBCtrlReportItem a, UBCtrlReportItem b)
            {
                switch (sortHeader.sortIndex)
                {
                    case 0:
                        if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending) return ((FormOpenSampleReportItem)a).Data.SortCode.CompareTo(((FormOpenSampleReportItem)b).Data.SortCode);
                        return ((FormOpenSampleReportItem)b).Data.SortCode.CompareTo(((FormOpenSampleReportItem)a).Data.SortCode);
                    case 1:
                        // 제목
                        if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending) return ((FormOpenSampleReportItem)a).Data.s_name.CompareTo(((FormOpenSampleReportItem)b).Data.s_name);
                        return ((FormOpenSampleReportItem)b).Data.s_name.CompareTo(((FormOpenSampleReportItem)a).Data.s_name);
                }
                return 0;
            });
            Refresh();
        }

        #endregion
    }

    // 질병 검색 화면
    public class FormSearchDisease : UBControl
    {
        /// <summary>
        /// Static IME context handle taken from ImmGetContext at the end of Open. ChangeIME sets
        /// its conversion mode. Because it is static, every instance shares it.
        /// </summary>
        public static IntPtr context;
        /// <summary>
        /// The Win32 IME conversion mode values, alphanumeric 0 and native 1, that ChangeIME passes
        /// to ImmSetConversionStatus.
        /// </summary>
        public const int IME_CMODE_ALPHANUMERIC = 0x0;
        public const int IME_CMODE_NATIVE = 0x1;
        #region 컨트롤
        /// <summary>
        /// Index 0 searches by code and index 1 by name. The index is passed to LoadData as the
        /// code type and saved to Config.SearchDiseaseType.
        /// </summary>
        protected UBComboBox cmbSearch = new UBComboBox();
        protected UBBorderTextBox txtSearch = new UBBorderTextBox();
        protected UBButton btnSearch = new UBButton();
        protected UBButton btnSelect = new UBButton();
        protected UBButton btnClose = new UBButton();
        /// <summary>
        /// The two radio buttons share group 100. Their IDs, 100 and 110, are the Command cases
        /// that switch the list between Korean and English names.
        /// </summary>
        protected UBCtrlRadioButton optHan = new UBCtrlRadioButton();
        protected UBCtrlRadioButton optEng = new UBCtrlRadioButton();
        /// <summary>
        /// Created with ID 30. Command case 30 with cmd 1 inserts the selected disease.
        /// </summary>
        protected FormSearchDiseaseReport lstDisease = new FormSearchDiseaseReport();
        protected FormSearchDiseaseReportItem oldItem = null;

        #endregion


        public NorlaDor.Ysr.Model.FormModel Model { get; set; }
        /// <summary>
        /// Showing or hiding the panel also re-runs the layout, so the window-hosted controls are
        /// repositioned.
        /// </summary>
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
                RefreshLayout();
            }
        }


        #region 생성자
        public FormSearchDisease()
        {
            btnSearch.Create(10, 0, 0, 100, 30);
            btnSearch.Caption = "검색";

            btnSelect.Create(20, 0, 0, 100, 30);
            btnSelect.Caption = "입력";

            btnClose.Create(25, 0, 0, 100, 30);
            btnClose.Caption = "닫기";

            lstDisease.Create(30, 0, 0, 100, 100);
            lstDisease.HasBorder = false;
            lstDisease.RoundLT = false;
            lstDisease.RoundRT = false;

            AddControl(btnSearch);
            AddControl(btnSelect);
            AddControl(btnClose);
            AddControl(lstDisease);

            cmbSearch.Items.Add("코드");
            cmbSearch.Items.Add("명칭");
            // The combo starts on the name search. Open later replaces this with the saved type.
            cmbSearch.SelectedIndex = 1;
            cmbSearch.ButtonImage = NorlaDor.Ysr.Properties.Resources.ComboButton;
            txtSearch.Font = new Font("맑은 고딕", 10);
            txtSearch.BorderStyle = BorderStyle.None;
            txtSearch.EmptyString = "검색어 입력";

            // 검색창 KeyDown 이벤트
            txtSearch.PreviewKeyDown += TxtSearch_PreviewKeyDown;

            // Handles Return, F5 and the arrow keys. PreviewKeyDown handles Escape and the IME.
            txtSearch.KeyDown += TxtSearch_KeyDown;

            // Clears the key control so keystrokes go to the text box instead of the result list.
            txtSearch.GotFocus += TxtSearch_GotFocus;



            optHan.GroupID = 100;
            optHan.Caption = "한글";
            optHan.ID = 100;
            optEng.GroupID = 100;
            optEng.Caption = "영문";
            optEng.ID = 110;
            // Korean names are the default until Open applies the user's setting.
            optHan.Checked = true;
            AddControl(optHan);
            AddControl(optEng);
        }

        /// <summary>
        /// Releases key control whenever the text box gets focus.
        /// </summary>
        private void TxtSearch_GotFocus(object sender, EventArgs e)
        {
            if (Cursor != null)
            {
                Cursor.KeyControl = null;
            }
        }

        /// <summary>
        /// Return and F5 search only when no control holds key control. LoadCode with bSearching
        /// gives key control to the result list, so pressing Enter again right after a search does
        /// not search again from here. Up and Down are marked handled. Any other key releases key
        /// control, so the next Enter searches again.
        /// </summary>
        private void TxtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.F5)
            {
                if (this.Cursor != null)
                {
                    if (this.Cursor.KeyControl != null)
                    {
                        return;
                    }
                }
                // Passing true selects the first result and moves key control to the list.
                LoadDisease(true);

                Cursor.Wnd.Invalidate();
                txtSearch.Focus();
            }   
            else if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                e.Handled = true;
            }
            else
            {
                if(e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)
                    Cursor.KeyControl = null;
            }
        }

        /// <summary>
        /// On Escape, the window closes if the search text is empty, and the text is then cleared.
        /// On every key, while the combo is on code search, the IME is forced to alphanumeric so
        /// codes are typed in Latin letters.
        /// </summary>
        private void TxtSearch_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // 아무 것도 입력되지 않은 경우에는 창을 닫는다.
                if (String.IsNullOrEmpty(txtSearch.Text) && Cursor != null)
                {
                    Cursor.Wnd.Close();
                }

                txtSearch.Text = "";
            }
            if (cmbSearch.SelectedIndex == 0)
            {
                // This relies on Cursor being set and on context having been captured in Open.
                this.ChangeIME(false, Cursor.Wnd.Handle);
            }
            
            
        }

        #endregion

        /// <summary>
        /// toggle true selects native (Hangul) mode and false selects alphanumeric. The mode is
        /// applied to the static context with a sentence mode of 0.
        /// </summary>
        private void ChangeIME(bool toggle, IntPtr handle)
        {
            Trace.Write(this.Visible);

            int conversion = 0;
            conversion = (toggle) ? IME_CMODE_NATIVE : IME_CMODE_ALPHANUMERIC;

            NorlaDor.Win32.ImmSetConversionStatus(context, conversion, 0);
            Trace.Write(context.ToString() + " "+ Cursor.Wnd.Handle.ToString());
        }

        #region 화면 및 클릭 동작

        /// <summary>
        /// 화면 배치.
        /// </summary>
        protected override void RefreshLayout()
        {
            // The combo and text box add x and y because they are hosted on the window. The other
            // controls use offsets inside the panel. The radios sit 152 and 84 px from the right
            // edge.
            cmbSearch.SetBounds((int)x + 12, (int)y + 8, 95, 30);
            txtSearch.SetBounds((int)x + 115, (int)y + 8, 150, 30);
            btnSearch.SetBounds(225 + 48, 8, 60, 30);

            optHan.SetBounds(width - 152, 8, 60, 30);
            optEng.SetBounds(width - 84, 8, 60, 30);

            lstDisease.SetBounds(12, 46, width - 24, height - 106);

            // Two 50-wide buttons centred with a 10 px gap. For example, a width of 600 places
            // them at 245 and 305.
            btnSelect.SetBounds(width / 2 - 55, height - 50, 50, 30);
            btnClose.SetBounds(width / 2 + 5, height - 50, 50, 30);
        }

        protected override void _Render(System.Drawing.Graphics g, float left, float top, UBCursor cursor)
        {
            RenderChilds(g, left, top, cursor);
        }

        #endregion

        #region 멤버
        /// <summary>
        /// Order matters here. The window controls are added and reset first. The list receives the
        /// model, which builds its columns, and is opened before the saved search type and language
        /// are restored. An initial load runs without selecting a row. The IME context is captured
        /// last.
        /// </summary>
        public override void Open(UBCursor cursor)
        {
            this.Cursor = cursor;
            FormTheme.ApplyActiveColorSet(btnSelect, Cursor);

            cursor.Wnd.Controls.Add(cmbSearch);
            this.txtSearch.Text = "";
            this.txtSearch.ImeMode = ImeMode.Hangul;
            cursor.Wnd.Controls.Add(txtSearch);

            lstDisease.Model = Model;
            lstDisease.Open(cursor);
            // The saved value becomes the combo index directly, so it must be 0 or 1.
            cmbSearch.SelectedIndex = Model.Config.SearchDiseaseType;
            if (Model.LoginUser.IsDiseaseKorean)
            {
                optHan.Checked = true;
                optEng.Checked = false;
            }
            else
            {
                optHan.Checked = false;
                optEng.Checked = true;
            }
            LoadDisease();

            Focus();
            context = NorlaDor.Win32.ImmGetContext(Cursor.Wnd.Handle);
        }

        /// <summary>
        /// Passes close-up to the list so its own state is released.
        /// </summary>
        public override void CloseUp(UBCursor cursor)
        {
            lstDisease.CloseUp(cursor);
        }

        /// <summary>
        /// Sends the search type, language, text and first-row selection flag to the list. It also
        /// saves the search type on every load, not only on close.
        /// </summary>
        public void LoadDisease(bool bSearching = false)
        {
            lstDisease.LoadData(cmbSearch.SelectedIndex, optHan.Checked, txtSearch.Text, bSearching);
            
            Model.Config.SearchDiseaseType = cmbSearch.SelectedIndex;
        }

        public override void Command(int id, int cmd, UBCursor cursor)
        {
            switch (id)
            {
                // A button search also selects the first result.
                case 10: // 검색 버튼
                    LoadDisease(true);
                    break;
                case 20: // 넣기
                    // Insertion is silently skipped for V1 documents.
                    if (Model.WorkDocument != null && Model.WorkDocument.RecordType == UBDocRecordTypes.RECORD_TYPE_V1)
                    {
                        return;
                    }
                    FormSearchDiseaseReportItem item = (FormSearchDiseaseReportItem)lstDisease.SelectedItem;
                    if (item != null)
                    {
                        // The Korean or English name, chosen by the radio, is passed for both name
                        // arguments, together with the code and AssignMode, to the field at
                        // Mediator.Index.
                        if (optHan.Checked) Model.Mapper.AppendDisease(Model.Mediator.Index, item.Disease.disCode, item.Disease.kname, item.Disease.kname, AssignMode);
                        else Model.Mapper.AppendDisease(Model.Mediator.Index, item.Disease.disCode, item.Disease.ename, item.Disease.ename, AssignMode);
                    }
                    break;
                case 25://닫기
                    {
                        // Saves the search type before asking the main form to run the
                        // PANEL_DISEASE command.
                        Model.Config.SearchDiseaseType = cmbSearch.SelectedIndex;
                        cursor.MainForm.Command(Main.PANEL_DISEASE, 0);
                    }
                    break;
                case 30:
                    {
                        if (cmd == 1)
                        {
                            // Activation from the list (cmd 1) does nothing on a read-only
                            // document.
                            if (Model.WorkDocument != null && Model.WorkDocument.IsReadOnly) return;
                            // 진단명이 없으면 찾아서 넣고 넣어지도록 한다.
                            if (Model.Mediator.Index == -1)
                            {
                                // When no target field is active (Index is -1), the first disease
                                // field is found and the mediator is initialised with its field
                                // ID, group, option and format. If no such field exists, Index
                                // stays -1.
                                int index = Model.Mapper.FindFirstDiseaseIndex();
                                if (index != -1)
                                {
                                    int fieldID = Model.Mapper.Editor.GetFieldID(index);
                                    int groupID = UBEditorCtrl.GetGroupFromFieldID(fieldID);
                                    int option = Model.Mapper.Editor.GetFieldOption(index);
                                    string format = Model.Mapper.Editor.GetFieldFormat(index);

                                    Model.Mediator.Init(index, fieldID, groupID, option, format);
                                }
                            }
                            // This reuses the item variable declared in case 20. All switch
                            // sections share one scope, so it is assigned here before use.
                            item = (FormSearchDiseaseReportItem)lstDisease.SelectedItem;
                            if (oldItem != item)
                            {
                                if (item != null)
                                {
                                    if (optHan.Checked) Model.Mapper.AppendDisease(Model.Mediator.Index, item.Disease.disCode, item.Disease.kname, item.Disease.kname, AssignMode);
                                    else Model.Mapper.AppendDisease(Model.Mediator.Index, item.Disease.disCode, item.Disease.ename, item.Disease.ename, AssignMode);
                                }
                            }
                        }
                    }
                    break;
                // Switches the list to Korean names. The IME is set to Hangul only when searching
                // by name. Sort then re-runs the query, and LoadCode recalculates the code type
                // from IsHan.
                case 100:
                    lstDisease.IsHan = true;
                    if (cmbSearch.SelectedIndex == 1)
                    {
                        this.txtSearch.ImeMode = System.Windows.Forms.ImeMode.Hangul;
                        ChangeIME(true, cursor.Wnd.Handle);
                    }
                    lstDisease.Sort();
                    break;
                // Unlike case 100, the text box IME mode is set to Alpha whatever the search type.
                // The Win32 conversion mode changes only for a name search.
                case 110:
                    lstDisease.IsHan = false;
                    this.txtSearch.ImeMode = System.Windows.Forms.ImeMode.Alpha;
                    if (cmbSearch.SelectedIndex == 1)
                    {
                        ChangeIME(false, cursor.Wnd.Handle);
                    }
                    lstDisease.Sort();
                    break;
                // Reloads without selecting the first row or taking key control.
                case 200:
                    this.LoadDisease();
                    break;
            }
        }
        #endregion

        /// <summary>
        /// A 35 x 35 hit area 200 px from the right edge and 15 px from the top reloads the list.
        /// For example, a panel 700 wide at X 0 reacts to clicks with x from 500 to 535.
        /// </summary>
        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            Trace.Write("_LButton");
            
            RectangleF rc = rcBounds;
            rc.X = rcBounds.X + rcBounds.Width - 200;
            rc.Width = 35; rc.Y = rcBounds.Y + 15; rc.Height = 35;
            if (rc.Contains(px, py))
            {
                Trace.Write("_LButton2");
                LoadDisease();
                return true;
            }

            return base._LButtonDown(px, py, cursor);
        }

        /// <summary>
        /// Also releases key control so keystrokes reach the text box.
        /// </summary>
        public void Focus()
        {
            txtSearch.Focus();
            Cursor.KeyControl = null;
        }

        /// <summary>
        /// Passed unchanged to every AppendDisease call. The owner sets it.
        /// </summary>
        public int AssignMode
        {
            get;
            set;
        }

        /// <summary>
        /// Saves the search type, as the close command in case 25 also does.
        /// </summary>
        public void OnClose()
        {
            Model.Config.SearchDiseaseType = cmbSearch.SelectedIndex;
        }
    }

    // 질병 검색 결과 목록
    public class FormSearchDiseaseReport : UBCtrlDBReport
    {
        /// <summary>
        /// Today's date as a short string in the current culture, captured once at construction.
        /// </summary>
        protected string _date;
        protected bool bLoaded;

        protected NorlaDor.Ysr.Model.FormModel model { get; set; }
        /// <summary>
        /// Setting this loads the "Disease" column layout and adds the code column (ID 10, width
        /// 80) and the name column (ID 20, width 640).
        /// </summary>
        public NorlaDor.Ysr.Model.FormModel Model
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
                // 항목 초기화.
                InitColumns(model.Config.GetColumnConfig("Disease"));
                AddConfigColumns(10, "코드", 80, true);
                AddConfigColumns(20, "명칭", 640, true);
                EndColumns(true);
            }
        }

        public FormSearchDiseaseReport()
        {
            bLoaded = false;
            _date = DateTime.Today.ToShortDateString();
            BorderColor = Color.FromArgb(180, 180, 180);
            ItemHeight = 34;
            ShowHeader = true;
            ShowSortControl = false;
            SearchableSort = false;
            ShowSortItem = false;
            ResizableHeader = true;
            // Placeholder text shown in the sort header's empty search box.
            sortHeader.EmptySearchString = "검색할 코드나 명칭 입력";
            header.OnColumnClickEvent += Header_OnColumnClickEvent;
            header.SortHeader = sortHeader;
        }

        /// <summary>
        /// Same pattern as the sample list: sortIndex becomes 0 or 1, the direction flips and Sort
        /// re-runs the query. The query's sort column is taken from SortColumn.columnName, not from
        /// sortIndex.
        /// </summary>
        private void Header_OnColumnClickEvent(object sender, int index, UBReportColumn column)
        {
            switch (column.id)
            {
                case 10:
                    // 코드(이름) 정렬
                    sortHeader.sortIndex = 0;
                    sortHeader.ToggleMethod();
                    this.Sort();
                    this.header.UpdateConfigSortMethod();
                    break;
                case 20:
                    // "명칭" 정렬
                    sortHeader.sortIndex = 1;
                    sortHeader.ToggleMethod();
                    this.Sort();
                    this.header.UpdateConfigSortMethod();
                    break;
            }
        }

        protected override void RefreshLayout()
        {
            base.RefreshLayout();
        }

        public override void Open(UBCursor cursor)
        {
            base.Open(cursor);
        }

        /// <summary>
        /// Re-queries with the text stored on the sort header by LoadData, then repaints the
        /// window.
        /// </summary>
        public override void Search()
        {
            this.LoadCode(this.sortHeader.SearchText);
            Cursor.Wnd.Invalidate();
        }

        #region DB Control
        /// <summary>
        /// Chooses KNAME or ENAME as the sort column and, in LoadCode, code type 1 or 2.
        /// </summary>
        public bool IsHan { get; set; }

        //질병 코드 조회
        public void Load(string searchText)
        {
            // Queries QueryDisease with the stored codeType. The sort column and order are worked
            // out in the same way as in LoadCode.
            items.Clear();

            // 정렬 항목
            String sortColumn = "DISCODE";
            // The column captioned "코드" sorts by DISCODE. Any other column sorts by KNAME or
            // ENAME, depending on IsHan.
            if (this.sortHeader.SortColumn.columnName == "코드") sortColumn = "DISCODE";
            else
            {
                if (IsHan) sortColumn = "KNAME";
                else sortColumn = "ENAME";
            }
            // 정렬 방법
            String sortOrder = "";
            // Only a descending sort adds "DESC". Ascending passes an empty order string.
            if (this.sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.descending) sortOrder = "DESC";

            // Read walks DBReader's rows. OnReadData below turns each row into a list item.
            DBReader = Model.MedicalLib.QueryDisease(codeType, searchText, sortColumn, sortOrder);
            Read();

            RefreshLayout();
        }

        /// <summary>
        /// The same query flow as Load, but through QueryDiseaseCode, with optional selection of
        /// the first row.
        /// </summary>
        public void LoadCode(string searchText, bool bSearching = false)
        {
            items.Clear();

            // 정렬 항목
            String sortColumn = "DISCODE";
            if (this.sortHeader.SortColumn.columnName == "코드") sortColumn = "DISCODE";
            else
            {
                if (IsHan) sortColumn = "KNAME";
                else sortColumn = "ENAME";
            }
            // 정렬 방법
            String sortOrder = "";
            if (this.sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.descending) sortOrder = "DESC";
            // A name search (non-zero) follows the current IsHan, so after a radio change a
            // re-sort queries with 1 for Korean or 2 for English. A code search (0) stays 0.
            if (codeType != 0) codeType = IsHan ? 1 : 2;
            
            DBReader = Model.MedicalLib.QueryDiseaseCode(codeType, searchText, sortColumn, sortOrder);

            Read();

            RefreshLayout();

            // 검색하면 첫라인에 선택되도록...
            if (bSearching)
            {
                // After a search, the list takes key control and selects the first record, or
                // nothing when there are no results.
                if (Cursor != null)
                {
                    Cursor.KeyControl = this;
                }
                SelectedItem = (Records.Count > 0) ? Records[0] : null;
            }
        }


        /// <summary>
        /// Builds one item per row from the DISCODE, KNAME and ENAME fields. It always returns
        /// true.
        /// </summary>
        protected override bool OnReadData()
        {
            FormSearchDiseaseReportItem item = new FormSearchDiseaseReportItem();
            NorlaDor.Ysr.Model.UBPatientDisease di = new NorlaDor.Ysr.Model.UBPatientDisease();
            di.disCode = GetFieldValue("DISCODE");
            di.kname = GetFieldValue("KNAME");
            di.ename = GetFieldValue("ENAME");
            item.Disease = di;
            AddRecord(item);

            return true;
        }
        /// <summary>
        /// 0 for a code search, 1 for a Korean name search and 2 for an English name search, as
        /// LoadData sets it. It is passed to both MedicalLib queries.
        /// </summary>
        protected int codeType = 0;

        /// <summary>
        /// Maps the combo index and language to codeType. For example, (1, true) gives 1, (1,
        /// false) gives 2, and (0, either) gives 0. The search text is stored on the sort header so
        /// later Search and Sort calls reuse it.
        /// </summary>
        public void LoadData(int _codeType, bool _han, string _searchText, bool bSearching = false)
        {
            if(_codeType == 1)
            {
                if (_han) { codeType = 1; }
                else { codeType = 2; }
            }
            else
                codeType = 0;

            IsHan = _han;
            
            sortHeader.SearchText = _searchText;
            LoadCode(_searchText, bSearching);
        }
       
        //정렬 기능
        public override void Sort(bool bReload = true)
        {
            // bReload is ignored. Sorting re-runs the database query through Search.
            Search();
        }
        #endregion
    }
}
