/*
 * Side panel listing issued form documents, with a search box, a delete button and a checkbox that
 * limits the list to the current patient. Searching with the search button or Return copies the
 * box text into the report and rebuilds its list, and Escape clears the box and rebuilds the list.
 * Child controls send their actions to Command by ID: 10 deletes the selected document, 20 toggles
 * the patient filter and saves it to config, and 100 comes from the list itself. The search box is
 * a hosted WinForms control that Open adds hidden. _Render shows it only while bOpen is set, which
 * InitData sets and Close clears.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
    public class FormDocHistoryList : UBControl
    {
        /// <summary>
        /// The list control; its ID of 100 routes its commands to case 100 in Command.
        /// </summary>
        protected FormDocHistoryReport report = new FormDocHistoryReport();

        protected UBSearchTextBox search = new UBSearchTextBox();

        protected UBButton btnDelete = new UBButton();
        protected UBCtrlCheckBox chkShowCurrentPatient = new UBCtrlCheckBox();

        /// <summary>
        /// The panel starts closed, so the search box stays hidden until InitData runs. Hangul
        /// input mode is set on the search box.
        /// </summary>
        public FormDocHistoryList()
        {
            bOpen = false;

            search.EmptyString = "차트번호 or 수진자명";

            AddControl(report);

            search.KeyDown += new System.Windows.Forms.KeyEventHandler(Search_KeyDown);
            search.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(Search_PreviewKeyDown);

            search.ImeMode = System.Windows.Forms.ImeMode.Hangul;

            report.ID = 100;
            report.RoundLT = false;
            report.RoundRT = false;
            report.HasBorder = false;

            AddControl(btnDelete);
            btnDelete.ID = 10;
            btnDelete.Caption = "삭제";

            chkShowCurrentPatient.ID = 20;
            chkShowCurrentPatient.Caption = "선택된 환자만 보기";
            AddControl(chkShowCurrentPatient);

            search.OnSearch += new UBSearchTextBox.UBSearchTextButtonEventHandler(Search_OnSearch);
        }

        void Search_OnSearch(object sender)
        {
            report.SearchText = search.Text;
            report.ConstructList();
            if (Cursor != null)
            {
                if (Cursor.Wnd != null)
                {
                    Cursor.Wnd.Invalidate();
                }
            }
            search.Focus();
        }

        /// <summary>
        /// Return runs the same search as the search button.
        /// </summary>
        void Search_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                report.SearchText = search.Text;
                report.ConstructList();
                Cursor.Wnd.Invalidate();
                search.Focus();
            }
        }

        /// <summary>
        /// Escape empties the box and rebuilds the list with no search text.
        /// </summary>
        void Search_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                search.Text = "";
                report.SearchText = search.Text;
                report.ConstructList();
                Cursor.Wnd.Invalidate();
            }
        }

        protected FormModel model { get; set; }
        /// <summary>
        /// Setting the model also hands it to the report, so both work on the same model.
        /// </summary>
        public FormModel Model
        {
            get
            {
                return model;
            }

            set
            {
                model = value;
                report.Model = value;
            }
        }

        protected Boolean bOpen { get; set; }

        /// <summary>
        /// Marks the panel open so the next paint shows the search box. It then restores the saved
        /// patient filter from config into both the checkbox and the report, and builds the list.
        /// </summary>
        public void InitData()
        {
            bOpen = true;
            chkShowCurrentPatient.Checked = Model.Config.ShowCurrentPatientInDocList;
            report.ShowOnlyCurrentPatient = chkShowCurrentPatient.Checked;
            report.ConstructList();
            search.Focus();
        }

        /// <summary>
        /// Declared with new, so it runs only when called through a FormDocHistoryList reference.
        /// It hides the search box and clears the open flag.
        /// </summary>
        public new void Close()
        {
            search.Visible = false;
            bOpen = false;
        }

        /// <summary>
        /// Adds the search box hidden; _Render shows it once the panel is open.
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

        /// <summary>
        /// For a panel 400 wide and 600 high, the report sits at (8,75) and is 392 by 435, and the
        /// delete button is centred at x 170, y 515. The checkbox sits 180 in from the right edge.
        /// Any exception from invalidating the search box is ignored, so the rest of the layout
        /// still runs.
        /// </summary>
        protected override void RefreshLayout()
        {
            report.SetBounds(8, 75, rcBounds.Width - 8, rcBounds.Height - 165);

            search.Height = 30;
            search.Width = (int)(rcBounds.Width - 28);
            try
            {
                search.Invalidate();
            }
            catch (Exception)
            {

            }

            btnDelete.SetBounds(rcBounds.Width / 2 - 30, rcBounds.Height - 85, 60, 30);

            chkShowCurrentPatient.SetBounds(width - 180, 16, 145, 20);
        }

        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            base._Render(g, left, top, cursor);

            RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);

            RectangleF rcLine = rc;
            rcLine.X += 8;
            rcLine.Width -= 8;
            // The white rounded background covers the panel less 8 on the left and 45 at the
            // bottom.
            rcLine.Height -= 45;

            // The checkbox is shown only while a patient is loaded in the record.
            if (Model.Record.Patient != null)
            {
                chkShowCurrentPatient.Visible = true;
            }
            else
            {
                chkShowCurrentPatient.Visible = false;
            }

            Pen pnBorder = new Pen(Color.FromArgb(204, 209, 217));
            SolidBrush brBackground = new SolidBrush(Color.White);

            using (GraphicsPath background = UBControl.GetRoundRect(rcLine, report.BorderRound))
            {
                g.FillPath(brBackground, background);

                base._Render(g, left, top, cursor);

                RectangleF rcTitle = rc;
                rcTitle.X += 18;
                rcTitle.Y = rcTitle.Y + 8;
                rcTitle.Height = 35;
                Font ftTitle = new Font("맑은 고딕", 11, FontStyle.Bold);
                StringFormat fmTitle = new StringFormat();
                fmTitle.LineAlignment = StringAlignment.Center;
                SolidBrush brTitle = new SolidBrush(Color.FromArgb(34, 34, 34));

                g.DrawString("서식발급이력", ftTitle, brTitle, rcTitle, fmTitle);

                // The search box's left edge follows the horizontal offset on every paint; for
                // example, a left of 0 and an X of 10 give 28. Its top is set only when it is
                // first made visible, at 40 below the given top.
                search.Left = (int)left + 18 + (int)rcBounds.X;

                if (bOpen)
                {
                    if (search.Visible == false)
                    {
                        search.Top = (int)top + 40;
                        search.Width = (int)(rcBounds.Width - 28);
                        search.Visible = true;
                    }
                }

                RenderChilds(g, left, top, cursor);

                g.DrawPath(pnBorder, background);
            }
        }

        /// <summary>
        /// Dispatches on the ID of the child control that raised the command.
        /// </summary>
        public override void Command(int id, int cmd, UBCursor cursor)
        {
            switch(id)
            {
                case 10:    //삭제
                    if(report.SelectedItem == null)
                    {
                        UBMsgBox.Show("삭제할 대상이 선택되지 않았습니다", "확인", System.Windows.Forms.MessageBoxButtons.OK);
                        return;
                    }

                    UBDocRecordData _data = ((FormDocHistoryReportItem)report.SelectedItem).Data;
                    // Another user's document can be deleted only by a supervisor, but a document
                    // with no issuer recorded can be deleted by anyone. Documents of the Invalid
                    // record type can never be deleted.
                    if (_data.userID != Model.Users.LoginUser.userid && Model.Users.LoginUser.IsSupervisor == false && String.IsNullOrEmpty(_data.userID) == false)
                    {
                        UBMsgBox.Show("선택한 증명서를 삭제할 수 없습니다.\n발급자를 확인하여 주십시오.", "확인", 
                            System.Windows.Forms.MessageBoxButtons.OK, NorlaDor.Ysr.Properties.Resources.ErrorIcon, StringAlignment.Near);
                        return;
                    }

                    if(_data.RecordType == DocumentRecordType.Invalid)
                    {
                        UBMsgBox.Show("구서식은 삭제할 수 없습니다.", "확인", System.Windows.Forms.MessageBoxButtons.OK);
                        return;
                    }

                    // Deletion goes ahead only if the confirm dialog returns Yes.
                    UBMsgBox msg = new UBMsgBox();
                    msg.Caption = "확인";
                    msg.Msg = "삭제하면 복구할 수 없습니다.\n작성한 서식을 삭제하시겠습니까?";
                    msg.AddExtButton(6, "삭제", 0);
                    msg.AddExtButton(7, "삭제안함", 0);
                    msg.MsgIcon = NorlaDor.Ysr.Properties.Resources.warning;
                    msg.MessageAlignment = StringAlignment.Near;
                    msg.DefaultButton = 6;
                    if(msg.Show() == System.Windows.Forms.DialogResult.Yes)
                    {
                        // If the deleted document is the one open for editing, its issued ID is
                        // cleared and it is marked unmodified before the record is removed.
                        if (Model.WorkDocument != null)
                        {
                            if (Model.WorkDocument.IssuedDocumentsID == _data.IssuedDocumentsID)
                            {
                                Model.WorkDocument.IssuedDocumentsID = "";
                                Model.Mapper.Editor.SetDocumentModified(false);
                            }
                        }

                        Model.History.DeleteDocument(_data);
                        report.ConstructList();
                        report.Refresh();
                        if (cursor != null)
                        {
                            cursor.Wnd.Invalidate();
                        }
                    }
                    
                    break;

                // Saves the checkbox state to config so that InitData restores it next time, then
                // rebuilds the list.
                case 20:
                    Model.Config.ShowCurrentPatientInDocList = chkShowCurrentPatient.Checked;
                    report.ShowOnlyCurrentPatient = chkShowCurrentPatient.Checked;
                    report.ConstructList();
                    report.Refresh();
                    if (cursor != null)
                    {
                        cursor.Wnd.Invalidate();
                    }
                    break;

                case 100:
                    // A cmd of 1 makes the selected entry the work document and asks the main form
                    // to open it. It uses the stored cursor when one is set and otherwise the one
                    // passed in. Any other cmd gives the list keyboard control and returns focus
                    // to the search box.
                    if (cmd == 1)
                    {
                        Model.WorkDocument = ((FormDocHistoryReportItem)(report.SelectedItem)).Data;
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
                        if (Cursor != null)
                        {
                            Cursor.KeyControl = report;
                        }

                        search.Focus();
                    }
                    break;
            }
        }

        /// <summary>
        /// Focus goes to the search box, not to the list.
        /// </summary>
        public void Focus()
        {
            search.Focus();
        }

        public void PositionCurrentDocument()
        {
            report.PositionCurrent();
        }
    }
}
