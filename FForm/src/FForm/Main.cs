/*
 * Hosts the main window for filling and issuing documents from form templates. FClient holds the
 * toolbar command ids and a static window handle for other views. Main builds the caption bar, a
 * hidden editor, the work view and the start picker around one FormModel, and routes every command
 * through Command. A session usually opens a template or an issued record, fills the fields
 * through ApplyPatient, then saves or prints. Panels open modally through ShowPanel and report
 * back through their dialog's ResultID. Window bounds, state and each dialog's position are read
 * from and written back to the model's configuration.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NorlaDor.Control;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;

namespace FForm
{
    /// <summary>
    /// The main window under its other name: the toolbar's command ids and the window handle
    /// other views draw with.
    /// </summary>
    public abstract class FClient : UBForm, UBIMainForm
    {
        /// <summary>
        /// Several of these ids equal CommandID values: 1004 symptom, 1005 chart, 1006 disease,
        /// 1008 issue number, 1009 patient and 1010 doctor. The one switch in Command therefore
        /// serves both. Exit, -100, matches CMD_CANCEL.
        /// </summary>
        public enum ToolBar
        {
            exit = -100,
            selectForm = 1000,
            reset = 1001,
            openWorkDocument = 1002,
            save = 1003,
            symptom = 1004,
            chart = 1005,
            disease = 1006,
            issueNumber = 1008,
            patient = 1009,
            doctor = 1010,
            openSample = 1011,
            saveSample = 1012,
            issuedDocuments = 1013,
            setup = 1014,
            print = 1015,
            hospital = 1016,
            directPrint = 1017,
            myForms = 1020,
            patientHistory = 1021,
            formHistory = 1022,
            choiceHospital = 1023,
        }

        /// <summary>
        /// Static, and set from Handle in OnLoad. It stays zero until a main window has loaded, and
        /// every instance shares it.
        /// </summary>
        public static IntPtr WndHandle { get; protected set; }

        public abstract void Command(int id, int subCmd = 0);
    }

    /// <summary>
    /// The main window: caption bar, the form picker at start, then the work view (toolbar,
    /// editor, side panel). Every command of the toolbar, shortcuts, panels and editor fields
    /// comes to Command.
    /// </summary>
    public class Main : FClient
    {
        public const int CMD_CLOSE_SLIDER = 3001;
        /// <summary>
        /// Command compares the dialog's ResultID with PANEL_PATIENT and PANEL_ISSUED to decide
        /// whether to act. PANEL_APPLY shares its value 9999 with CommandID.BP_HOSPITAL.
        /// </summary>
        public const int PANEL_PATIENT = 2002, PANEL_DISEASE = 2003, PANEL_SYMPTOM = 2004, PANEL_ISSUED = 2005, PANEL_APPLY = 9999;

        protected FormModel model;
        protected MainCaptionBar captionBar = new MainCaptionBar();
        protected FormWorkView workView = new FormWorkView();
        protected FormWelcome welcome = new FormWelcome();
        protected FormSelectDocumentMain selectDocument = new FormSelectDocumentMain();
        protected UBFormEditorCtrl editor = new UBFormEditorCtrl();
        protected UBToast toast = new UBToast();
        /// <summary>
        /// 20 ms ticks drive the side-slider animation. The timer is started by ShowSlider and
        /// CMD_CLOSE_SLIDER and stops itself when the animation ends.
        /// </summary>
        protected Timer animateTimer = new Timer { Interval = 20 };
        protected UBSignatureModel signature = new UBSignatureModel();

        public Main(FormModel model)
        {
            this.model = model;
            cursor = new UBCursorFForm { Model = model };
            cursor.MainForm = this;
            cursor.Wnd = this;
            cursor.Popup = m_popup;

            Text = "증명서 발급";
            FormBorderStyle = FormBorderStyle.None;
            DoubleBuffered = true;
            KeyPreview = true;
            PreviewEscape = false;
            IsAllowMax = true;
            Font = new Font("맑은 고딕", 9F);
            MinimumSize = new Size(1024, 700);
            // A saved position is used only when it meets the 1024x700 minimum. Anything smaller,
            // including an empty rectangle, centres a 1280x900 window instead.
            Rectangle pos = model.Config.MainPos;
            if (pos.Width >= MinimumSize.Width && pos.Height >= MinimumSize.Height)
            {
                StartPosition = FormStartPosition.Manual;
                Bounds = pos;
            }
            else
            {
                StartPosition = FormStartPosition.CenterScreen;
                Size = new Size(1280, 900);
            }
            // Applied after the bounds, which then serve as the size the window restores to.
            if (model.Config.MainState == (int)FormWindowState.Maximized) WindowState = FormWindowState.Maximized;

            // The editor is a direct child control, hidden until a form opens. The mapper is given
            // this same instance, so its field reads and writes land in the visible document.
            editor.UBControlCursor = cursor;
            editor.Visible = false;
            Controls.Add(editor);
            model.Mapper.Editor = editor;

            captionBar.Model = model;
            AddControl(captionBar);
            captionBar.Create(1, 0, 0, Width, 34);
            captionBar.CaptionFontSize = 10f;
            captionBar.Caption = Text;
            captionBar.ShowUser = true;

            workView.Model = model;
            workView.Editor = editor;
            workView.Visible = false;
            AddControl(workView);

            selectDocument.Model = model;
            welcome.Model = model;
            welcome.SelectForm = selectDocument;
            AddControl(welcome);

            // The clinic's choice of signature or stamp per form field (exe\FFormSignature.Lib/.Dat).
            signature.Load();

            // Each tick advances the slider, lays the views out again and repaints. Once the work
            // view reports the animation done, the timer stops itself.
            animateTimer.Tick += (s, e) =>
            {
                workView.RunAnimate();
                RefreshLayout();
                Invalidate();
                if (!workView.IsAnimating) animateTimer.Stop();
            };
        }

        public FormModel Model
        {
            get { return model; }
        }

        public UBFormEditorCtrl Editor
        {
            get { return editor; }
        }

        /// <summary>The command line the program was started with (user, password, form to open).</summary>
        public UBParamParser Param { get; set; }

        /// <summary>True while a form is open in the editor (the picker is shown otherwise).</summary>
        public bool IsDocumentOpen
        {
            // Needs the work view shown and either a current template or an issued record being
            // worked on. The start picker alone never counts as an open document.
            get { return workView.Visible && (model.Doc.Documents.Current != null || model.WorkDocument != null); }
        }

        /// <summary>Id of the panel dialog open now (0 when none).</summary>
        public int OpenPanel { get; protected set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Published here because the window handle exists only once the form has been created.
            WndHandle = Handle;
            workView.Open(cursor);
            welcome.Open(cursor);
            RefreshLayout();
            // Command-line arguments are applied only after both views are open, so OpenForm can
            // switch to the work view.
            OpenFromParam(Param);
        }

        /// <summary>"LoadCert docID chartNo" opens that form for the patient, "SearchCert" an issued document.</summary>
        public void OpenFromParam(UBParamParser p)
        {
            if (p == null) return;
            // A search call with an issued id opens only that record and ignores documentID and
            // chartNo. If the lookup returns null, nothing opens.
            if (p.IsCallSearchCert && !string.IsNullOrEmpty(p.issuedDocumentID))
            {
                UBDocRecordData data = model.History.GetUBDoc(p.issuedDocumentID);
                if (data != null)
                {
                    model.WorkDocument = data;
                    Command((int)ToolBar.openWorkDocument, 1);
                }
                return;
            }
            if (!string.IsNullOrEmpty(p.documentID))
            {
                UBDocumentModelData doc = model.Doc.FindDocument(p.documentID);
                if (doc != null) OpenForm(doc);
            }
            // The patient is applied after the form, so a template opened just above gets its
            // fields filled. With no form open, the patient is still loaded into the record.
            if (!string.IsNullOrEmpty(p.chartNo)) ApplyPatient(p.chartNo);
        }

        /// <summary>A second start of the program hands its command line over (WM_COPYDATA).</summary>
        protected override void OnReceiveCopyData(string[] args)
        {
            UBParamParser p = new UBParamParser();
            p.Parse(args);
            // Brings the running window forward before the handed-over arguments open a form or
            // patient in it.
            Activate();
            OpenFromParam(p);
        }

        protected override void RefreshLayout()
        {
            captionBar.SetBounds(0, 0, Width, 34);
            CaptionArea = captionBar.Bounds;
            // The work view and the start picker share the same area: inside a 1-pixel border,
            // below the 34-pixel caption bar. ShowWork hides the picker when it shows the work
            // view, so only one of them is visible.
            workView.SetBounds(1, 34, Width - 2, Height - 35);
            welcome.SetBounds(1, 34, Width - 2, Height - 35);
        }

        protected override void CloseLayout()
        {
            // The window state is always saved. The position is saved only in the normal state, so
            // closing while maximised or minimised keeps the last normal bounds.
            model.Config.SetMainState((int)WindowState);
            if (WindowState == FormWindowState.Normal) model.Config.SetMainPos(Left, Top, Width, Height);
            model.Config.SaveConfiguration();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Refreshes the work view on resize only while it is shown.
            if (workView.Visible) workView.Refresh();
        }

        #region views
        protected void ShowWork()
        {
            // The picker is hidden and closed on the first switch to the work view. Later calls
            // skip this.
            if (welcome.Visible)
            {
                welcome.Visible = false;
                selectDocument.CloseUp(cursor);
            }
            workView.Visible = true;
            editor.Visible = true;
            RefreshLayout();
            workView.Refresh();
            Invalidate();
        }

        /// <summary>Opens a form template in the editor and fills it from the login user, hospital and patient.</summary>
        public bool OpenForm(UBDocumentModelData doc)
        {
            if (doc == null) return false;
            string file = model.Doc.Documents.GetDocumentFileName(doc, true);
            // The template file must exist on disk. Otherwise false is returned before any view or
            // model state changes.
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return false;
            // Runs before loading, so the editor is already visible when it opens the file.
            ShowWork();
            editor.OpenDocument(file);
            // Order matters. The file is loaded, the signature choices are applied, and the
            // template becomes current with WorkDocument cleared, so the next save issues a fresh
            // record. Only then does the mapper rebuild its initial data for the model to write
            // into the fields.
            signature.ApplySignatureToDocumentModel(doc, editor);
            model.Doc.Documents.Current = doc;
            model.WorkDocument = null;
            model.Config.PutLastForm(doc.DocumentID, doc.Title);
            model.Mapper.ConstructInitData();
            model.AssignInitData();
            // Marked unmodified after filling, so the automatic values do not count as user edits.
            editor.SetDocumentModified(false);
            captionBar.Title = doc.Title;
            workView.ApplyWorkDate();
            workView.RefreshList();
            editor.Focus();
            Invalidate();
            return true;
        }

        /// <summary>Opens the issued document Model.WorkDocument (new store or legacy DIDOS).</summary>
        protected void OpenWorkDocument()
        {
            // A new-store record is read again by its issued id before opening. If that lookup
            // returns null, the listed row is used as it is.
            UBDocRecordData data = model.WorkDocument;
            if (data == null) return;
            // The record is read again, so the open document is not the row a list still shows.
            if (data.RecordType == UBDocRecordData.eRecordType.UBDoc && !string.IsNullOrEmpty(data.IssuedDocumentsID))
                model.WorkDocument = data = model.History.GetUBDoc(data.IssuedDocumentsID) ?? data;
            ShowWork();
            bool ok = true;
            // DIDOS records always count as opened. New-store records stop here when FormOpenUBDoc
            // returns false, and by then the work view is already shown.
            if (data.RecordType == UBDocRecordData.eRecordType.DIDOS)
            {
                using (FormOpenDIDOS didos = new FormOpenDIDOS { Model = model, Editor = editor })
                    didos.OpenDocument(data);
            }
            else
            {
                using (FormOpenUBDoc ubdoc = new FormOpenUBDoc { Model = model, Editor = editor })
                    ok = ubdoc.OpenDocument(data);
            }
            if (!ok) return;
            model.Mapper.ConstructInitData();
            // The record's chart is reloaded, so later patient-dependent commands see that
            // patient. A record without a chart number leaves the current patient in place.
            if (!string.IsNullOrEmpty(data.ChartNo)) model.Record.Load(data.ChartNo, true);
            editor.SetDocumentModified(false);
            captionBar.Title = data.title;
            editor.Focus();
            Invalidate();
        }

        /// <summary>Loads the patient and writes the chart data into the form's fields.</summary>
        public void ApplyPatient(string chartNo)
        {
            // The patient is loaded even when no form is open. Fields are written only when a form
            // is open and the chart number found a patient.
            if (string.IsNullOrEmpty(chartNo)) return;
            model.Record.Load(chartNo, true);
            if (model.Record.Patient == null) return;
            if (!IsDocumentOpen) return;
            model.Mapper.AssignPatient(model.Record.Patient);
            model.Mapper.AssignDiseaseWhenSelect();
            workView.RefreshList();
            Invalidate();
        }

        protected bool CheckDocument()
        {
            if (IsDocumentOpen) return true;
            UBMsgBox.Show("선택한 서식이 없습니다.", "확인", MessageBoxButtons.OK, null, StringAlignment.Center);
            return false;
        }

        /// <summary>
        /// Read-only records can be viewed but not changed. This check guards the commands that
        /// edit the document, including saving.
        /// </summary>
        protected bool CheckWritable()
        {
            if (!CheckDocument()) return false;
            if (model.WorkDocument != null && model.WorkDocument.IsReadOnly)
            {
                UBMsgBox.Show("구서식 문서는 조회만 가능합니다.", "확인", MessageBoxButtons.OK, null, StringAlignment.Center);
                return false;
            }
            return true;
        }

        /// <summary>Shows a panel in its dialog; returns the id it ended with (-100 when closed).</summary>
        protected FormPanelDlg ShowPanel(int id, UBControl panel, string caption, Size size, Rectangle pos, Action<Rectangle> savePos)
        {
            // OpenPanel names the open dialog while it is modal and goes back to 0 in finally,
            // even if the dialog throws. The returned dialog is already closed, and callers only
            // read its ResultID.
            OpenPanel = id;
            try
            {
                FormPanelDlg dlg = new FormPanelDlg(model, panel, caption, size, pos, savePos);
                dlg.ShowDialog(this);
                return dlg;
            }
            finally
            {
                OpenPanel = 0;
                Invalidate();
            }
        }

        protected void ShowSlider(int viewType)
        {
            // Needs an open form. The view type chooses the slider's content (0 my forms, 1
            // patient history, 2 form history, 3 chart), and the timer animates it in.
            if (!CheckDocument()) return;
            workView.SetSelectMode(viewType);
            workView.StartAnimate(1);
            animateTimer.Start();
        }
        #endregion

        #region save, print
        /// <summary>
        /// Issues the document: the editor's file goes to the file server and the record to
        /// UBE_IssuedDocuments. Returns false when nothing was saved.
        /// </summary>
        public bool SaveDocument()
        {
            if (!CheckWritable()) return false;
            UBDocumentModelData doc = model.Doc.Documents.Current;
            // A patient is required, because the record takes its chart and patient fields from
            // it.
            if (model.Record.Patient == null)
            {
                UBMsgBox.Show("환자를 선택하세요.", "확인", MessageBoxButtons.OK, null, StringAlignment.Center);
                return false;
            }
            // An open issued record is updated in place only if it came from the same template.
            // Otherwise a new record is started, so saving after switching templates leaves the
            // earlier record as it was.
            UBDocRecordData data = model.WorkDocument ?? new UBDocRecordData();
            if (data.documentID != doc.DocumentID) data = new UBDocRecordData();
            data.documentID = doc.DocumentID;
            data.title = doc.Title;
            data.cno = model.Record.Patient.cno;
            data.patient = model.Record.Patient.patient;
            data.userID = model.LoginUser.userid;
            // Index -1 means the form has no issue-number field. When the field exists but is
            // empty, the next number for the work date is fetched and written into it before
            // saving, so the stored file contains it.
            int index = editor.GetFieldIndexWithID(HCTHeader.FIELDID.AUTOISSUEVOL, 0);
            if (index != -1)
            {
                string no = editor.GetFieldData(index);
                if (string.IsNullOrEmpty(no))
                {
                    no = model.Doc.Documents.GetIssueNumber(doc, model.Mediator.WorkDate);
                    editor.SetFieldData(index, no, 1);
                }
                data.IssuedDocumentNo = no;
            }
            int ret;
            using (FormOpenUBDoc ubdoc = new FormOpenUBDoc { Model = model, Editor = editor })
                ret = ubdoc.SaveDocument(data);
            // 0 means stored on the file server, and 99 means kept on this PC because the server
            // was unreachable. Both go on to write the database record; any other code stops with
            // that code shown.
            if (ret != 0 && ret != 99)
            {
                UBMsgBox.Show(string.Format("문서를 파일저장소에 저장하지 못했습니다(오류코드:{0}).", ret), "확인", MessageBoxButtons.OK, null, StringAlignment.Center);
                return false;
            }
            // The database record is written only after the file store has succeeded or fallen
            // back to this PC.
            if (!model.History.SaveDocument(data))
            {
                UBMsgBox.Show("저장을 실패하였습니다.", "확인", MessageBoxButtons.OK, null, StringAlignment.Center);
                return false;
            }
            // The saved record becomes the work document, so the next save of the same template
            // updates it instead of issuing a new one.
            model.WorkDocument = data;
            editor.SetDocumentModified(false);
            workView.RefreshList();
            // The toast tells the local fallback (code 99) apart from a normal save.
            toast.ShowToastMessage(ret == 99 ? "파일저장소에 연결할 수 없어 문서를 이 PC에 보관했습니다." : "발급(저장)되었습니다.", this);
            Invalidate();
            return true;
        }

        protected void PrintPreview()
        {
            if (!CheckDocument()) return;
            FormPrintPreview preview = new FormPrintPreview { Model = model, Main = this };
            using (UBPrintPreview dlg = new UBPrintPreview())
            {
                Rectangle pos = model.Config.PreviewPos;
                // A saved preview position with a positive size is used, grown to the dialog's
                // minimum at the same corner.
                if (pos.Width > 0 && pos.Height > 0)
                {
                    dlg.StartPosition = FormStartPosition.Manual;
                    // Windows keeps a form at least at its MinimumSize; Mono takes the saved bounds as they are.
                    dlg.Bounds = Rectangle.Union(pos, new Rectangle(pos.Location, dlg.MinimumSize));
                }
                // The page count and the preview helper are set before InitData fills the preview.
                dlg.TotalPage = editor.GetTotalPage();
                dlg.Init(preview);
                preview.InitData();
                dlg.ShowDialog(this);
                // The position is saved whenever the dialog closes, whatever its window state.
                model.Config.SetPreviewPos(dlg.Left, dlg.Top, dlg.Width, dlg.Height);
            }
        }

        /// <summary>Prints the whole document at once to the chosen printer (Ctrl+D).</summary>
        protected void DirectPrint()
        {
            if (!CheckDocument()) return;
            FormUserInfo user = model.LoginUser;
            // Prints from page 0 up to the total page count with the user's copy count. The
            // margins are the user's values scaled by the model's print factor and truncated to
            // whole numbers.
            editor.Print(model.PrinterName, "", 0, editor.GetTotalPage(), user.PrintCopy, 1,
                (int)(user.PrintMarginX * model.PrintFactor), (int)(user.PrintMarginY * model.PrintFactor));
            // With auto-save on print set to "1", the document is issued after printing.
            // SaveDocument's own checks, such as a missing patient, can still refuse it.
            if (user.optAutoSaveOnPrint == "1") SaveDocument();
        }
        #endregion

        /// <summary>
        /// Ids with no case here do nothing.
        /// </summary>
        public override void Command(int id, int subCmd = 0)
        {
            switch (id)
            {
                case UBCtrlCaptionBar.ID_CLOSE:
                    Close();
                    break;
                case UBCtrlCaptionBar.ID_MAXIMIZE:
                    // Toggles between maximised and normal.
                    WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
                    break;
                case UBCtrlCaptionBar.ID_MINIMIZE:
                    WindowState = FormWindowState.Minimized;
                    break;

                case (int)ToolBar.selectForm:
                    // The my-forms panel names the form to open as the candidate.
                    if (subCmd == 1 && model.Doc.Documents.Candidate != null)
                    {
                        OpenForm(model.Doc.Documents.Candidate);
                        break;
                    }
                    // With no form open, the start picker is already on screen, so it only takes
                    // focus. Otherwise a separate picker opens in a dialog, and its chosen form
                    // opens only if the dialog ended with DO_SELECT_FORM.
                    if (!IsDocumentOpen)
                    {
                        welcome.Focus();
                        break;
                    }
                    {
                        FormWelcome picker = new FormWelcome { Model = model };
                        FormSelectDocumentMain select = new FormSelectDocumentMain { Model = model, DlgMode = true };
                        picker.SelectForm = select;
                        FormPanelDlg dlg = ShowPanel(id, picker, "서식관리", new Size(1100, 760), model.Config.SelectFormPos,
                            r => model.Config.SetSelectFormPos(r.X, r.Y, r.Width, r.Height));
                        if (dlg.ResultID == UBFForm.DO_SELECT_FORM) OpenForm(select.SelectedDocument);
                    }
                    break;
                // Comes from the start picker when a form is chosen there.
                case UBFForm.DO_SELECT_FORM:
                    OpenForm(selectDocument.SelectedDocument);
                    break;

                case (int)ToolBar.reset:
                    // Clears every field and drops the issued record, so the next save issues a
                    // new document. Then the initial values and, if a patient is loaded, the
                    // patient and diseases are written back.
                    if (!CheckWritable()) break;
                    editor.ClearFieldValue();
                    model.WorkDocument = null;
                    model.Mapper.ConstructInitData();
                    model.AssignInitData();
                    if (model.Record.Patient != null)
                    {
                        model.Mapper.AssignPatient(model.Record.Patient);
                        model.Mapper.AssignDiseaseWhenSelect();
                    }
                    Invalidate();
                    break;

                // The issued-documents panel's id arrives here as well. Both open whatever
                // model.WorkDocument holds.
                case (int)ToolBar.openWorkDocument:
                case PANEL_ISSUED:
                    OpenWorkDocument();
                    break;

                case (int)ToolBar.save:
                    SaveDocument();
                    break;

                case (int)ToolBar.symptom:
                    if (!CheckWritable()) break;
                    ShowPanel(id, new FormSearchSymptom { Model = model }, "증상조회", new Size(700, 640), model.Config.SearchSymptomPos,
                        r => model.Config.SetSymptomPos(r.X, r.Y, r.Width, r.Height));
                    break;

                // Not gated by CheckWritable, so the chart slider also works on read-only records.
                case (int)ToolBar.chart:
                    ShowSlider(3);
                    break;

                case (int)ToolBar.disease:
                    if (!CheckWritable()) break;
                    ShowPanel(id, new FormSearchDisease { Model = model }, "상병조회", new Size(800, 700), model.Config.SearchDiseasePos,
                        r => model.Config.SetDiseasePos(r.X, r.Y, r.Width, r.Height));
                    break;

                case (int)ToolBar.issueNumber:
                    if (!CheckWritable()) break;
                    // Forms without issue-number support are refused before the dialog opens.
                    if (!model.Mapper.IsAvailableIssueNumber)
                    {
                        UBMsgBox.Show("발급번호를 사용하지 않는 서식입니다.", "확인", MessageBoxButtons.OK, null, StringAlignment.Center);
                        break;
                    }
                    using (IssueNumberDlg dlg = new IssueNumberDlg { Model = model })
                    {
                        dlg.Init();
                        dlg.ShowDialog(this);
                    }
                    Invalidate();
                    break;

                // Allowed with no form open. Only a PANEL_PATIENT result applies the chosen chart
                // number.
                case (int)ToolBar.patient:
                    {
                        FormSearchPatient panel = new FormSearchPatient { Model = model };
                        panel.Connection = model.Connection;
                        FormPanelDlg dlg = ShowPanel(id, panel, "환자선택", new Size(900, 700), model.Config.SearchPatientPos,
                            r => model.Config.SetPatientPos(r.X, r.Y, r.Width, r.Height));
                        if (dlg.ResultID == PANEL_PATIENT) ApplyPatient(panel.SelectedChartNo);
                    }
                    break;

                case (int)ToolBar.doctor:
                    if (!CheckWritable()) break;
                    ShowPanel(id, new FormUserMain { Model = model }, "담당의", new Size(600, 600), model.Config.UserPos,
                        r => model.Config.SetUserPos(r.X, r.Y, r.Width, r.Height));
                    break;

                case (int)ToolBar.hospital:
                    if (!CheckWritable()) break;
                    using (HospitalsDlg dlg = new HospitalsDlg { Model = model })
                    {
                        Rectangle pos = model.Config.HospitalsPos;
                        // Saved bounds are applied once they have a width, grown to the dialog's
                        // minimum size.
                        if (pos.Width > 0) { dlg.StartPosition = FormStartPosition.Manual; dlg.Bounds = Rectangle.Union(pos, new Rectangle(pos.Location, dlg.MinimumSize)); }
                        dlg.Init();
                        dlg.ShowDialog(this);
                    }
                    Invalidate();
                    break;

                case (int)ToolBar.openSample:
                    if (!CheckWritable()) break;
                    ShowPanel(id, new FormOpenSample { Model = model }, "참고열기", new Size(800, 640), model.Config.OpenSamplePos,
                        r => model.Config.SetOpenSamplePos(r.X, r.Y, r.Width, r.Height));
                    break;

                case (int)ToolBar.saveSample:
                    if (!CheckWritable()) break;
                    ShowPanel(id, new FormSaveSample { Model = model }, "참고저장", new Size(800, 640), model.Config.SaveSamplePos,
                        r => model.Config.SetSaveSamplePos(r.X, r.Y, r.Width, r.Height));
                    break;

                case (int)ToolBar.issuedDocuments:
                    {
                        FormIssuedDocument panel = new FormIssuedDocument { Model = model };
                        FormPanelDlg dlg = ShowPanel(id, panel, "발급조회", new Size(1000, 720), model.Config.SearchIssuedDocumentPos,
                            r => model.Config.SetIssuedDocumentPos(r.X, r.Y, r.Width, r.Height));
                        // On a PANEL_ISSUED result, whatever model.WorkDocument holds after the
                        // panel closed is opened.
                        if (dlg.ResultID == PANEL_ISSUED) OpenWorkDocument();
                    }
                    break;

                case (int)ToolBar.setup:
                    ShowPanel(id, new FormSetup { Model = model }, "환경설정", new Size(800, 700), model.Config.SetupPos,
                        r => model.Config.SetSetupPos(r.X, r.Y, r.Width, r.Height));
                    // After setup the toolbar is rebuilt, and the setup values are applied again
                    // to an open document that is not read-only.
                    workView.ReconstructToolBar();
                    if (IsDocumentOpen && (model.WorkDocument == null || !model.WorkDocument.IsReadOnly)) model.Mapper.ApplySetupData();
                    Invalidate();
                    break;

                case (int)ToolBar.print:
                    PrintPreview();
                    break;

                case (int)ToolBar.directPrint:
                    DirectPrint();
                    break;

                case (int)ToolBar.myForms:
                    ShowSlider(0);
                    break;
                case (int)ToolBar.patientHistory:
                    ShowSlider(1);
                    break;
                case (int)ToolBar.formHistory:
                    ShowSlider(2);
                    break;
                // Starts the slider animation in the closing direction, -1.
                case CMD_CLOSE_SLIDER:
                    workView.StartAnimate(-1);
                    animateTimer.Start();
                    break;

                case (int)ToolBar.choiceHospital:
                    if (!CheckWritable()) break;
                    // The chosen-hospital data for the current patient is reloaded before the
                    // dialog shows it.
                    if (model.Record.Patient != null) model.Record.LoadChoiceHospital(model.Record.Patient.cno, true);
                    using (ViewChoiceHospitalDlg dlg = new ViewChoiceHospitalDlg { Model = model })
                    {
                        Rectangle pos = model.Config.ViewChoiceHospitalPos;
                        if (pos.Width > 0) { dlg.StartPosition = FormStartPosition.Manual; dlg.Bounds = Rectangle.Union(pos, new Rectangle(pos.Location, dlg.MinimumSize)); }
                        dlg.Init();
                        dlg.ShowDialog(this);
                    }
                    Invalidate();
                    break;

                case (int)CommandID.PICK_CALENDAR:
                    if (!CheckWritable()) break;
                    using (CalendarDlg dlg = new CalendarDlg { Model = model })
                    {
                        Rectangle pos = model.Config.SelectDatePos;
                        if (pos.Width > 0) { dlg.StartPosition = FormStartPosition.Manual; dlg.Bounds = Rectangle.Union(pos, new Rectangle(pos.Location, dlg.MinimumSize)); }
                        dlg.Init();
                        // The double-clicked field's date (FormWorkView sets it), else today.
                        dlg.Date = model.Mediator.FieldDate == DateTime.MinValue ? DateTime.Today : model.Mediator.FieldDate;
                        dlg.ShowDialog(this);
                    }
                    // The work date is applied again after the calendar closes, whether or not a
                    // date was picked.
                    workView.ApplyWorkDate();
                    Invalidate();
                    break;

                // Re-enters Command: date and opinion fields get the calendar, and any other field
                // gets the chart slider.
                case (int)CommandID.VARIABLE_OPEN:
                    // An opinion field takes the date too (날짜선택, the calendar adds it to the text).
                    Command(model.Mapper.IsAcceptableDate(model.Mediator.FieldID) || model.Mapper.IsAcceptableOpinion ? (int)CommandID.PICK_CALENDAR : (int)ToolBar.chart, 0);
                    break;

                case (int)CommandID.APPLY_SELECT_IN:
                    if (!CheckWritable()) break;
                    if (model.Record.Patient == null)
                    {
                        UBMsgBox.Show("환자를 선택하세요.", "확인", MessageBoxButtons.OK, null, StringAlignment.Center);
                        break;
                    }
                    // subCmd becomes the panel's select mode, so the sender of the command decides
                    // how the visit-period lookup is used.
                    ShowPanel(id, new FormViewInDateMain { Model = model, SelectMode = subCmd }, "내원일 조회", new Size(900, 700),
                        model.Config.ViewInDatePos, r => model.Config.SetViewInDatePos(r.X, r.Y, r.Width, r.Height));
                    break;

                // These ids only repaint here. The case that opened the panel acts on its
                // ResultID.
                case PANEL_PATIENT:
                case PANEL_DISEASE:
                case PANEL_SYMPTOM:
                case PANEL_APPLY:
                    Invalidate();
                    break;
            }
        }
    }
}
