/*
 * Shows a patient's issued-document history panel: a search box, a report of records, and a delete
 * button. The report's command with cmd 1 makes the selected record the model's WorkDocument and
 * sends openWorkDocument to the main form. The delete button (ID 10) removes the selected record
 * only after selection, ownership, record-type and confirmation checks pass. Rows are built by
 * InitData on every call and by each search, since this panel keeps no loaded flag.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using NorlaDor.Control;
using NorlaDor;
using NorlaDor.Ysr.Model;
using NorlaDor.Ysr.Properties;

namespace FForm
{
    public class FormPatientHistoryList : UBControl
    {

        protected FormPatientHistoryReport report = new FormPatientHistoryReport();
        protected UBSearchTextBox search = new UBSearchTextBox();
        protected UBButton btnDelete = new UBButton();

        public FormPatientHistoryList()
        {
            bOpen = false;
            // Placeholder hint meaning "form name".
            search.EmptyString = "서식명";
            AddControl(report);
            search.KeyDown += new KeyEventHandler(Search_KeyDown);
            search.PreviewKeyDown += new PreviewKeyDownEventHandler(Search_PreviewKeyDown);
            search.ImeMode = ImeMode.Hangul;

            AddControl(btnDelete);
            // ID 10 routes clicks to the delete branch of Command.
            btnDelete.ID = 10;
            btnDelete.Caption = "삭제";
            report.ID = 100;
            report.RoundLT = false;
            report.RoundRT = false;
            report.HasBorder = false;

            search.OnSearch += new UBSearchTextBox.UBSearchTextButtonEventHandler(Search_OnSearch);
        }

        /// <summary>
        /// Rebuilds the list from the box's text, repaints when a window exists, and returns focus
        /// to the search box.
        /// </summary>
        void Search_OnSearch(object sender)
        {
            report.SearchText = search.Text;
            report.ConstructList();
            if (this.Cursor != null && this.Cursor.Wnd != null)
            {
                this.Cursor.Wnd.Invalidate();
            }
            search.Focus();
        }

        void Search_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                report.SearchText = search.Text;
                report.ConstructList();
                Cursor.Wnd.Invalidate();
                search.Focus();
            }
        }

        /// <summary>
        /// Escape clears the box and rebuilds the unfiltered list without refocusing.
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

        public NorlaDor.Ysr.Model.FormModel Model
        {
            get { return model; }
            set
            {
                model = value;
                report.Model = value;
            }
        }

        protected bool bOpen { get; set; }

        /// <summary>
        /// Unlike the my-forms panel, every call rebuilds the rows before focusing the search box.
        /// </summary>
        public void InitData()
        {
            bOpen = true;
            report.ConstructList();
            search.Focus();
        }

        /// <summary>
        /// Passes the cursor to the report explicitly but builds no rows; InitData does that.
        /// </summary>
        public override void Open(UBCursor cursor)
        {
            Cursor = cursor;
            base.Open(cursor);
            search.Visible = false;
            report.Cursor = cursor;
            AddWinControl(search);
            RefreshLayout();
        }

        public void Close()
        {
            search.Visible = false;
            bOpen = false;
        }

        protected override void RefreshLayout()
        {
            // The report runs from y 75 to Height - 90. The 60×30 delete button sits at Height -
            // 85, centred at Width / 2 - 30; a width of 400 puts it at x 170.
            report.SetBounds(8, 75, rcBounds.Width - 8, rcBounds.Height - 165);
            search.Height = 30;
            search.Width = (int)(rcBounds.Width - 28);
            try
            {
                this.search.Invalidate();
            }
            catch { }
            btnDelete.SetBounds(rcBounds.Width / 2 - 30, rcBounds.Height - 85, 60, 30);
        }

        protected override void _Render(Graphics g, float left, float top, NorlaDor.Control.UBCursor cursor)
        {
            base._Render(g, left, top, cursor);

            RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);
            RectangleF roundBound = rc;

            roundBound.X += 8;
            roundBound.Width -= 8;
            roundBound.Height -= 45;

            Pen framePen = new Pen(Color.FromArgb(204, 209, 217));
            SolidBrush sb = new SolidBrush(Color.White);
            using (GraphicsPath path = GetRoundRect(roundBound, report.BorderRound))
            {

                sb.Color = Color.White;
                g.FillPath(sb, path);



                base._Render(g, left, top, cursor);

                RectangleF captionRc = rc;
                captionRc.X += 18;
                captionRc.Y += 8;
                captionRc.Height = 35;

                Font captionFont = new Font("맑은 고딕", 11, FontStyle.Bold);
                StringFormat captionSf = new StringFormat();
                captionSf.LineAlignment = StringAlignment.Center;
                SolidBrush textBrush = new SolidBrush(Color.FromArgb(34, 34, 34));

                g.DrawString("환자발급이력", captionFont, textBrush, captionRc, captionSf);

                // Repositions the native search box horizontally on each render, and shows it once
                // after InitData sets bOpen.
                search.Left = (int)left + 18 + (int)this.rcBounds.X;


                if (bOpen && !search.Visible)
                {
                    search.Top = (int)top + 40;
                    search.Width = (int)(rcBounds.Width - 28);
                    search.Visible = true;
                }

                RenderChilds(g, left, top, cursor);
                g.DrawPath(framePen, path);
            }

        }

        public override void Command(int id, int cmd, NorlaDor.Control.UBCursor cursor)
        {
            switch (id)
            {
                case 10:
                    // With no row selected, a notice is shown and nothing is deleted.
                    if (report.SelectedItem == null)
                    {
                        UBMsgBox.Show("삭제할 대상이 선택되지 않았습니다", "확인", MessageBoxButtons.OK, null, StringAlignment.Center);
                        return;
                    }

                    UBDocRecordData data = ((FormPatientHistoryReportItem)report.SelectedItem).Data;

                    // Refuses when the record has a non-empty userID belonging to someone else and
                    // the login user is not a supervisor. Records with no userID pass this check.
                    if (data.userID != this.Model.Users.LoginUser.userid && !Model.Users.LoginUser.IsSupervisor && !string.IsNullOrEmpty(data.userID))
                    {
                        UBMsgBox.Show("선택한 증명서를 삭제할 수 없습니다.\n발급자를 확인하여 주십시오.", "확인", MessageBoxButtons.OK, Resources.ErrorIcon, StringAlignment.Near);
                        return;
                    }

                    // Records of type OLD are never deleted here.
                    if (data.RecordType == DocRecordType.OLD)
                    {
                        UBMsgBox.Show("구서식은 삭제할 수 없습니다.", "확인", MessageBoxButtons.OK, null, StringAlignment.Center);
                        return;
                    }

                    UBMsgBox _msg = new UBMsgBox();
                    _msg.Caption = "확인";
                    _msg.Msg = "삭제하면 복구할 수 없습니다.\n작성한 서식을 삭제하시겠습니까?";
                    // Button IDs 6 and 7 equal the numeric values of DialogResult.Yes and No.
                    // Deletion proceeds only when Show returns Yes, and 6 is the default.
                    _msg.AddExtButton(6, "삭제", 0f);
                    _msg.AddExtButton(7, "삭제안함", 0f);
                    _msg.MsgIcon = Resources.warning;
                    _msg.MessageAlignment = StringAlignment.Near;
                    _msg.DefaultButton = 6;
                    if (_msg.Show() == DialogResult.Yes)
                    {
                        // If the record being deleted is the open work document, its
                        // IssuedDocumentsID is cleared and the editor is marked unmodified first.
                        if (Model.WorkDocument != null
                           && Model.WorkDocument.IssuedDocumentsID == data.IssuedDocumentsID)
                        {
                            Model.WorkDocument.IssuedDocumentsID = "";
                            Model.Mapper.Editor.SetDocumentModified(false);
                        }
                        // After deletion, the rows are rebuilt, the report is refreshed, and the
                        // window is repainted.
                        Model.History.DeleteDocument(data);
                        report.ConstructList();
                        report.Refresh();
                        if (cursor != null) cursor.Wnd.Invalidate();
                    }
                    break;
                // With cmd 1, the selected record becomes the WorkDocument. The stored Cursor is
                // used to release key control and send openWorkDocument, falling back to the
                // cursor argument when none is stored. Any other cmd gives key control to the
                // report and focus to the search box.
                case 100:
                    if (cmd == 1)
                    {
                        this.Model.WorkDocument = ((FormPatientHistoryReportItem)report.SelectedItem).Data;
                        if (Cursor != null)
                        {
                            Cursor.KeyControl = null;
                            Cursor.MainForm.Command((int)FClient.ToolBar.openWorkDocument, 1);
                        }
                        else
                        {
                            if (cursor != null)
                            {
                                cursor.KeyControl = null;
                                cursor.MainForm.Command((int)FClient.ToolBar.openWorkDocument, 1);
                            }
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

        public void Focus()
        {
            search.Focus();
        }

        /// <summary>
        /// Selects and scrolls to the current record's row; unlike the my-forms panel, it leaves
        /// focus where it is.
        /// </summary>
        public void PositionCurrentDocument()
        {
            report.PositionCurrent();
        }

    }

}
