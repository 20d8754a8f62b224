/*
 * Dialog for choosing, searching and deleting sample documents, and for applying one to the
 * current work. It wraps a FormOpenSampleReport (id 10), a name text box and buttons for search
 * (60), select (20), close (30) and delete (40). Open must run first: it stores the cursor, gives
 * the model to the list (which builds its columns) and does an unfiltered load. Search text from
 * the box filters the list through LoadSample. Choosing a row calls Mapper.MappingFromSample and
 * then closes through the main form's caption-bar close command.
 */
using System.Drawing;
using System.Windows.Forms;
using NorlaDor.Control;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;

namespace FForm
{
    public class FormOpenSample : UBControl
    {
        public FormModel Model { get; set; }
        protected UBToast toast = new UBToast();

        protected FormOpenSampleReport lstSample = new FormOpenSampleReport();
        protected UBButton btnSelect = new UBButton();
        protected UBButton btnDelete = new UBButton();
        protected UBButton btnClose = new UBButton();
        protected UBButton btnSearch = new UBButton();
        protected UBBorderTextBox edName = new UBBorderTextBox();

        public FormOpenSample()
        {
            lstSample.Create(10, 0f, 0f, 100f, 100f);
            lstSample.ItemHeight = 30f;
            edName.Font = new Font("맑은 고딕", 10f);
            AddControl(lstSample);
            btnSearch.Create(60, 0f, 0f, 100f, 30f);
            btnSearch.Caption = "검색";
            btnSelect.Create(20, 0f, 0f, 100f, 30f);
            btnSelect.Caption = "입력";
            btnClose.Create(30, 0f, 0f, 100f, 30f);
            btnClose.Caption = "닫기";
            btnDelete.Create(40, 0f, 0f, 100f, 30f);
            btnDelete.Caption = "삭제";
            AddControl(btnSearch);
            AddControl(btnSelect);
            AddControl(btnDelete);
            AddControl(btnClose);
            edName.KeyDown += EdName_KeyDown;
        }

        /// <summary>
        /// Return or F5 runs the search, but not while Cursor.KeyControl is set.
        /// </summary>
        private void EdName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.F5)
            {
                if (Cursor != null && Cursor.KeyControl != null)
                {
                    return;
                }
                LoadSample(Cursor, edName.Text);
                Cursor.Wnd.Invalidate(false);
            }
        }


        /// <summary>
        /// The text box sits at x 82, right of the label drawn at x 12 in _Render. It ends at 262,
        /// so the search button at 270 leaves an 8 gap. The three bottom buttons are 60 wide with 8
        /// gaps, spanning width/2−98 to width/2+98.
        /// </summary>
        protected override void RefreshLayout()
        {
            edName.SetBounds(82, (int)rcBounds.Y + 8, 180, 30);
            lstSample.SetBounds(12f, 46f, width - 24f, height - 106f);
            btnSearch.SetBounds(270f, 8f, 60f, 30f);
            btnSelect.SetBounds(width / 2f - 98f, height - 50f, 60f, 30f);
            btnDelete.SetBounds(width / 2f - 30f, height - 50f, 60f, 30f);
            btnClose.SetBounds(width / 2f + 38f, height - 50f, 60f, 30f);
        }

        /// <summary>
        /// Children paint first, then the label beside the text box, placed from rcBounds.
        /// </summary>
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            RenderChilds(g, left, top, cursor);

            Font font = new Font("맑은 고딕", 9f);
            RectangleF rect = rcBounds;
            rect.X += 12f;
            rect.Y += 8f;
            rect.Width = 100f;
            rect.Height = 30f;
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Near;
            stringFormat.LineAlignment = StringAlignment.Center;
            SolidBrush solidBrush = new SolidBrush(Color.FromArgb(34, 34, 34));
            g.DrawString("검색", font, solidBrush, rect, stringFormat);
        }

        public override void Command(int id, int cmd, UBCursor cursor)
        {
            switch (id)
            {
                // List events act only when cmd is 1. They apply the selected sample and close.
                case 10:
                    if (cmd != 1) break;
                    if (Model.WorkDocument != null && Model.WorkDocument.IsReadOnly) return;
                    var item = (FormOpenSampleReportItem)lstSample.SelectedItem;
                    Model.Mapper.MappingFromSample(item.Data);
                    cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE, 0);
                    break;
                // The select button does the same as a list event, but does nothing when no row is
                // selected.
                case 20:
                    {
                        if (Model.WorkDocument != null && Model.WorkDocument.IsReadOnly) return;
                        var item2 = (FormOpenSampleReportItem)lstSample.SelectedItem;
                        if (item2 == null) break;
                        Model.Mapper.MappingFromSample(item2.Data);
                        cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE, 0);
                    }
                    break;
                case 30:
                    cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE, 0);
                    break;
                // Delete needs a selection and a confirmed prompt. Extra button id 6 has the
                // numeric value of DialogResult.Yes, which is what the check compares against.
                case 40:
                    {
                        var selected = lstSample.SelectedItem as FormOpenSampleReportItem;
                        if (selected == null)
                        {
                            UBMsgBox.Show("삭제할 항목을 선택하세요.");
                            return;
                        }

                        UBMsgBox msgbox = new UBMsgBox();
                        msgbox.Msg = "참고문서를 삭제하시겠습니까?";
                        msgbox.Caption = "확인";
                        msgbox.AddExtButton(6, "삭제");
                        msgbox.AddExtButton(7, "삭제안함");
                        msgbox.DefaultButton = 6;
                        msgbox.MessageAlignment = StringAlignment.Near;
                        msgbox.MsgIcon = NorlaDor.Ysr.Properties.Resources.warning;
                        if (msgbox.Show() == DialogResult.Yes)
                        {
                            // The sample store is bound to the current document before deleting by
                            // code. Reload then refreshes from that document.
                            Model.Sample.DocumentID = Model.Doc.Documents.Current.DocumentID;
                            Model.Sample.Delete(selected.Data.s_code);
                            Reload(cursor);
                            toast.ShowToastMessage("삭제되었습니다.", cursor.Wnd);
                        }
                    }
                    break;
                case 60:
                    LoadSample(Cursor, edName.Text);
                    break;
            }
        }

        /// <summary>
        /// Reloads samples from the current document, then re-lists them with the text box's
        /// current text, so the active filter stays after a delete.
        /// </summary>
        protected void Reload(UBCursor cursor)
        {
            Model.Sample.Load(Model.Doc.Documents.Current, true);
            LoadSample(cursor, edName.Text);
        }

        public override void Open(UBCursor cursor)
        {
            Cursor = cursor;
            FormTheme.ApplyActiveColorSet(btnSelect, Cursor);
            lstSample.Model = Model;
            AddWinControl(edName);

            LoadSample(cursor);
        }

        /// <summary>
        /// Clears the list and rebuilds it with the filter. An empty search lists every sample.
        /// </summary>
        public void LoadSample(UBCursor cursor, string search = "")
        {
            lstSample.Clear();
            lstSample.Load(search);
            lstSample.Refresh();
        }
    }
}
