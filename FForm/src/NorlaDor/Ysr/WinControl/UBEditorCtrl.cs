// Stand-in for the commercial UBEditor document control (not obtainable). It shows the pages of a
// UBEditorDocument (see UBEditorDocument.cs for the format), edits the field under the caret in an
// in-place text box and raises the events the forms handle: caret/field change, double-click,
// Enter and Delete in a field, context-menu commands, zoom and IME changes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NorlaDor.Ysr.WinControl
{
    /// <summary>
    /// Holds the loaded UBEditorDocument in doc and one text box moved over the field at index
    /// current. The box text uses Environment.NewLine between lines while the document stores "\n",
    /// and ValuePos and BoxPos convert positions between the two. Field accessors take field
    /// indexes, not IDs, and return defaults for indexes out of range.
    /// </summary>
    public class UBEditorCtrl : UserControl
    {
        #region nested types
        /// <summary>Field group bit codes, as GetGroupFromFieldID returns them.</summary>
        public enum DataGroupID
        {
            None = 0,
            Biography = 4,
            DoctorCheck = 8,
            Phenomenon = 16,
            Vitals = 32,
            Shut = 64,
            Diagnosis = 256,
            Lab = 512,
            Opinion = 1024,
            Message = 2048,
            Therapy = 4096,
        }

        /// <summary>Field option bits.</summary>
        public enum FieldOption
        {
            None = 0,
            MultiLine = 1,
            EtcText = 2,
            LatestOnly = 128,
        }

        /// <summary>
        /// One field's data as the document holds it; value has "\n" between lines.
        /// </summary>
        public class FieldInfo
        {
            public int ID;
            public string value = "";
            public string fieldFormat = "";
            public int fieldOption;
        }

        /// <summary>
        /// Snapshot built by CurrentProperty; fieldIndex stays -1 when no field has the caret.
        /// </summary>
        public class FieldProperty
        {
            public int fieldID;
            public int fieldIndex = -1;
            public int fieldOption;
            public string fieldFormat = "";
        }

        /// <summary>
        /// Used for both Enter and delete notifications. For deletes, FieldID is negated on
        /// Backspace, LineNum is -1 for Ctrl+Delete, and RetToken is read back only after Enter.
        /// </summary>
        public class EnterKeyDownInFieldEventArgs : EventArgs
        {
            public int FieldID { get; set; }
            public int FieldIndex { get; set; }
            public int LineNum { get; set; }
            public string Token { get; set; }
            public string RetToken { get; set; }
        }

        public class DblClkOnFieldEventArgs : EventArgs
        {
            public int FieldID { get; set; }
            public int Index { get; set; }
        }

        public class ContextMenuEventArgs : EventArgs
        {
            public int MenuID { get; set; }
            public int FieldID { get; set; }
        }

        public class ZoomFactorEventArgs : EventArgs
        {
            public double ZoomFactor { get; set; }
        }

        public class ImeStatusChangeEventArgs : EventArgs
        {
            public int ImeStatus { get; set; }
        }

        public delegate void ImeStatusChangedEventHandler(object sender, ImeStatusChangeEventArgs e);
        public delegate void ZoomFactorEventHandler(object sender, ZoomFactorEventArgs e);
        public delegate void DblClickOnFieldEventHandler(object sender, DblClkOnFieldEventArgs e);
        public delegate void EnterKeyDownInFieldEventHandler(object sender, EnterKeyDownInFieldEventArgs e);
        public delegate void EnterDeleteInFieldEventHandler(object sender, EnterKeyDownInFieldEventArgs e);
        public delegate void ContextMenuEventHandler(object sender, ContextMenuEventArgs e);

        public event ImeStatusChangedEventHandler OnImeStatusChanged;
        public event ZoomFactorEventHandler OnZoomFactorChanged;
        public event EventHandler OnPosChanged;
        public event DblClickOnFieldEventHandler OnDblClickOnField;
        public event EnterKeyDownInFieldEventHandler OnEnterKeyDownInField;
        public event EnterDeleteInFieldEventHandler OnEnterDeleteKeyDownInField;
        public event ContextMenuEventHandler OnContextCommandEvent;
        #endregion

        /// <summary>
        /// Replaced as a whole by OpenDocument; every field index points into doc.Fields.
        /// </summary>
        protected UBEditorDocument doc = new UBEditorDocument();
        /// <summary>
        /// The one in-place editor, which PlaceBox moves, resizes and gives a font.
        /// </summary>
        protected TextBox box = new TextBox();
        protected ContextMenuStrip menu = new ContextMenuStrip();
        /// <summary>
        /// Index of the field under the caret, or -1 when there is none; uses check it with Valid
        /// first.
        /// </summary>
        protected int current = -1;
        protected double zoom = 1.0;
        protected bool modified;
        protected bool hidden;
        protected bool designMode;
        protected int viewOption;
        /// <summary>
        /// True while ShowBoxText writes the box, so Box_TextChanged neither copies the text back
        /// nor marks the document modified.
        /// </summary>
        protected bool syncing;
        /// <summary>
        /// Pixels around and between pages, not scaled by the zoom.
        /// </summary>
        protected const int PageGap = 20;

        public UBEditorCtrl()
        {
            DoubleBuffered = true;
            AutoScroll = true;
            BackColor = Color.FromArgb(230, 232, 236);
            box.Multiline = true;
            box.BorderStyle = BorderStyle.None;
            box.BackColor = Color.FromArgb(255, 250, 220);
            box.Visible = false;
            box.AcceptsReturn = true;
            box.AcceptsTab = false;
            // The text box's own edit menu is replaced by the field menu (ConstructContextMenu).
            box.ContextMenu = new System.Windows.Forms.ContextMenu();
            // A right-click in the box opens the same field menu as the control.
            box.MouseUp += (s, e) =>
            {
                if (e.Button == MouseButtons.Right) menu.Show(box, e.Location);
            };
            box.TextChanged += Box_TextChanged;
            box.KeyDown += Box_KeyDown;
            box.KeyUp += Box_KeyUp;
            box.KeyPress += Box_KeyPress;
            box.MouseDown += (s, e) => RaisePosChanged();
            box.DoubleClick += (s, e) => RaiseDblClick();
            // The box's focus events are raised as the control's own, so listeners see the editor
            // gain and lose focus whichever part holds it.
            box.GotFocus += (s, e) => OnGotFocus(e);
            box.LostFocus += (s, e) => OnLostFocus(e);
            box.ImeModeChanged += (s, e) => OnImeStatusChanged?.Invoke(this, new ImeStatusChangeEventArgs { ImeStatus = GetImeStatus() });
            Controls.Add(box);
            menu.Opening += Menu_Opening;
            ContextMenuStrip = menu;
        }

        #region field groups
        /// <summary>
        /// The group of a 6-digit field ID: 1xxxxx hospital (2), 2xxxxx patient (4), 3xxxxx doctor (8),
        /// 401xxx visit period (32), 402001-402009 diagnosis (256), other 402xxx and 404xxx
        /// free-text records (64), 403xxx symptoms (16), 405xxx prescriptions (4096), 5xxxxx lab
        /// (512), 6xxxxx issue (2048), 7xxxxx dates (128). The general/opinion fields 100..9999
        /// are free-text records (64); anything else has no group (0).
        /// </summary>
        public static int GetGroupFromFieldID(int fieldID)
        {
            // The range test runs before the digit switch, so 100..9999 always give 64. IDs 0..99,
            // 10000..99999 and negative IDs give 0 (for example -402005 / 100000 is -4).
            if (fieldID >= 100 && fieldID <= 9999) return (int)DataGroupID.Shut;
            switch (fieldID / 100000)
            {
                case 1: return 2;
                case 2: return (int)DataGroupID.Biography;
                case 3: return (int)DataGroupID.DoctorCheck;
                case 4:
                    switch (fieldID / 1000)
                    {
                        case 401: return (int)DataGroupID.Vitals;
                        // Example: 402005 % 1000 is 5, under 10, so it is Diagnosis (256); 402015
                        // gives 15 and Shut (64); 402000 gives 0 and is also Diagnosis.
                        case 402: return fieldID % 1000 < 10 ? (int)DataGroupID.Diagnosis : (int)DataGroupID.Shut;
                        case 403: return (int)DataGroupID.Phenomenon;
                        case 404: return (int)DataGroupID.Shut;
                        case 405: return (int)DataGroupID.Therapy;
                    }
                    return 0;
                case 5: return (int)DataGroupID.Lab;
                case 6: return (int)DataGroupID.Message;
                case 7: return 128;
            }
            return 0;
        }
        #endregion

        #region fields
        public List<FieldInfo> Fields => doc.Fields;

        /// <summary>
        /// Each read builds a new object, so changing it doesn't touch the document. With no valid
        /// current field the defaults come back (index -1, ID 0).
        /// </summary>
        public FieldProperty CurrentProperty
        {
            get
            {
                FieldProperty p = new FieldProperty();
                if (current >= 0 && current < doc.Fields.Count)
                {
                    p.fieldIndex = current;
                    p.fieldID = doc.Fields[current].ID;
                    p.fieldOption = doc.Fields[current].fieldOption;
                    p.fieldFormat = doc.Fields[current].fieldFormat ?? "";
                }
                return p;
            }
        }

        protected bool Valid(int index) => index >= 0 && index < doc.Fields.Count;

        public int GetFieldCount() => doc.Fields.Count;

        public int GetFieldID(int index) => Valid(index) ? doc.Fields[index].ID : -1;

        public void SetFieldID(int index, int id)
        {
            if (Valid(index)) doc.Fields[index].ID = id;
        }

        /// <summary>
        /// IDs may repeat in a document; GetFieldIndexWithID picks one of them by nth.
        /// </summary>
        public int GetFieldIDCount(int id) => doc.Fields.FindAll(f => f.ID == id).Count;

        /// <summary>The index of the nth field (0-based) with this ID, or -1.</summary>
        public int GetFieldIndexWithID(int id, int nth = 0)
        {
            for (int i = 0; i < doc.Fields.Count; i++)
            {
                // nth is decremented only for matching IDs, because && stops early. Example: with
                // the ID at indexes 2, 5 and 9 and nth 1, the test at 2 sees 1 and fails (nth
                // becomes 0), and the test at 5 sees 0 and returns 5. A negative nth never reaches
                // 0, so the result is -1.
                if (doc.Fields[i].ID == id && nth-- == 0) return i;
            }
            return -1;
        }

        /// <summary>The field's text, lines joined by "\n".</summary>
        public string GetFieldData(int index) => Valid(index) ? doc.Fields[index].value ?? "" : "";

        /// <summary>The write option a caller adds to the field's own options to append a symptom.</summary>
        protected const int ProcessSymptom = 128;

        /// <summary>
        /// Writes a field. Callers pass 0, 1 (the mapper's AP_ENDLINE; they place the caret
        /// themselves) or the field's own options, and the data is the field's whole text; with
        /// ProcessSymptom added to the field's options (the symptom lookups) the data is a symptom
        /// that goes on a line of its own after the field's text (on its empty last line if it
        /// ends in one), unless the field itself keeps only the latest (LatestOnly, the same bit,
        /// in its own options). On the field under the caret the caret keeps its line and column
        /// (clamped to the new text).
        /// </summary>
        public void SetFieldData(int index, string data, int option)
        {
            if (!Valid(index)) return;
            // Line breaks are stored as "\n" only: "a\r\nb\rc" becomes "a\nbc", because a lone
            // "\r" is dropped.
            data = (data ?? "").Replace("\r\n", "\n").Replace("\r", "");
            string old = doc.Fields[index].value ?? "";
            // Example: an old value "fever\ncough" with data "rash" becomes "fever\ncough\nrash",
            // "fever\n" becomes "fever\nrash", and an empty old value is simply replaced.
            if ((option & ProcessSymptom) != 0 && (doc.Fields[index].fieldOption & (int)FieldOption.LatestOnly) == 0 && old != "")
                data = old.EndsWith("\n") ? old + data : old + "\n" + data;
            // Compared before the write; an identical value leaves modified as it was.
            if (doc.Fields[index].value != data) modified = true;
            // Line and column are read before the value changes, because CaretLine and GetPos
            // measure against the stored value.
            int line = index == current ? CaretLine() : 0;
            int col = index == current ? GetPos() : 0;
            doc.Fields[index].value = data;
            if (index == current)
            {
                // Only the current field's box is refreshed; other fields are just repainted.
                ShowBoxText();
                PlaceCaret(line, col);
            }
            Invalidate();
        }

        public string GetFieldFormat(int index) => Valid(index) ? doc.Fields[index].fieldFormat ?? "" : "";

        public int GetFieldOption(int index) => Valid(index) ? doc.Fields[index].fieldOption : 0;

        public bool IsFieldAutoComplete(int index)
        {
            if (!Valid(index)) return false;
            UBEditorDocument.Item it = doc.FieldItem(index);
            return it != null && it.AutoComplete;
        }

        public void ClearFieldValue()
        {
            // Empties every field without changing the modified flag.
            foreach (FieldInfo f in doc.Fields) f.value = "";
            if (Valid(current)) ShowBoxText();
            Invalidate();
        }

        /// <summary>The caret's column in its line of the current field.</summary>
        public int GetPos()
        {
            if (!Valid(current) || !box.Visible) return 0;
            string v = doc.Fields[current].value ?? "";
            // The box position is turned into a value position and clamped, since the value can be
            // shorter than the box text.
            int pos = Math.Min(ValuePos(box.SelectionStart), v.Length);
            // Example: value "ab\ncd" with the caret after 'c' is value position 4. The last '\n'
            // before it is at 2, so the column is 4 - 2 - 1 = 1. On the first line no '\n' is
            // found and the position itself is the column.
            int start = pos == 0 ? -1 : v.LastIndexOf('\n', pos - 1);
            if (pos == 0 || start < 0) return pos;
            return pos - start - 1;
        }

        public void SetPos(int pos)
        {
            if (!Valid(current)) return;
            // Keeps the caret's line; PlaceCaret clamps pos to that line's length.
            PlaceCaret(CaretLine(), pos);
        }
        #endregion

        #region document
        public bool OpenDocument(string path)
        {
            try
            {
                // If loading fails, the previous document stays and nothing else changes.
                doc = UBEditorDocument.Load(path);
            }
            catch (Exception)
            {
                return false;
            }
            // A new document starts with no current field: the box is hidden and the scroll area
            // is sized for the new pages.
            current = -1;
            box.Visible = false;
            modified = false;
            UpdateLayout();
            Invalidate();
            return true;
        }

        /// <summary>
        /// Saves to path and makes the work folder &lt;name&gt;.files beside it (the saved page
        /// image), which the callers remove.
        /// </summary>
        public void SaveDocument(string path)
        {
            doc.Save(path);
            // Example: C:\t\a.xml gives the folder C:\t\a.files, holding page1.png rendered from
            // page 0 at width 200. If doc.Save throws, modified is left unchanged.
            string dir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), Path.GetFileNameWithoutExtension(path) + ".files");
            Directory.CreateDirectory(dir);
            using (Bitmap bmp = doc.RenderPage(0, 200))
            {
                bmp.Save(UBEditorDocument.NativePath(Path.Combine(dir, "page1.png")), System.Drawing.Imaging.ImageFormat.Png);
            }
            modified = false;
        }

        /// <summary>Removes a saved file and its work folder once it has been stored elsewhere.</summary>
        public void CloseUpSavedDocument(string path)
        {
            if (File.Exists(path)) File.Delete(path);
            // Derives the folder the same way as SaveDocument and removes it with its contents.
            string dir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), Path.GetFileNameWithoutExtension(path) + ".files");
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        public bool IsModified() => modified;

        public void SetDocumentModified(bool value)
        {
            modified = value;
        }

        public int GetTotalPage() => doc.PageCount;

        public int HideDocument
        {
            set
            {
                // Any nonzero value hides the document: OnPaint then draws only the background,
                // and PlaceBox keeps the box hidden.
                hidden = value != 0;
                box.Visible = !hidden && Valid(current);
                Invalidate();
            }
        }

        public bool EnableDesignMode
        {
            set { designMode = value; }
        }
        #endregion

        #region stamps
        public bool UseHospitalStamp
        {
            get { return doc.UseHospitalStamp; }
            set { doc.UseHospitalStamp = value; Invalidate(); }
        }

        public bool UseUserStamp
        {
            get { return doc.UseUserStamp; }
            set { doc.UseUserStamp = value; Invalidate(); }
        }

        public void PutHospitalStamp(byte[] img)
        {
            doc.HospitalStamp = img;
            Invalidate();
        }

        public void PutUserStamp(byte[] img)
        {
            doc.UserStamp = img;
            Invalidate();
        }
        #endregion

        #region view
        public double ZoomFactor
        {
            get { return zoom; }
            set
            {
                // Example: 7 becomes 5, 0.05 becomes 0.1, and 0 or -2 becomes 1.0. The layout is
                // redone so the scroll size and the box follow the new scale.
                zoom = Math.Max(0.1, Math.Min(5.0, value <= 0 ? 1.0 : value));
                UpdateLayout();
                Invalidate();
            }
        }

        /// <summary>Sets the zoom as the user asked for it, and tells the listeners.</summary>
        protected void SetZoomFactor(float factor)
        {
            ZoomFactor = factor;
            // Listeners get the clamped value, not the factor asked for.
            OnZoomFactorChanged?.Invoke(this, new ZoomFactorEventArgs { ZoomFactor = zoom });
        }

        public void FitDocumentToWidth()
        {
            // The space for the page is the client width minus a gap on each side and a vertical
            // scroll bar.
            ZoomFactor = (ClientSize.Width - 2 * PageGap - SystemInformation.VerticalScrollBarWidth) / doc.Width;
        }

        public void FitDocumentToHeight()
        {
            // The client height minus the gaps above and below, so that one page fits.
            ZoomFactor = (ClientSize.Height - 2 * PageGap) / doc.Height;
        }

        /// <summary>1 = Hangul, 0 = alphanumeric.</summary>
        public int GetImeStatus() => box.ImeMode == ImeMode.Hangul || box.ImeMode == ImeMode.HangulFull ? 1 : 0;

        public void SetImeStatus(int status)
        {
            box.ImeMode = status == 1 ? ImeMode.Hangul : ImeMode.Alpha;
        }

        /// <summary>1 shows the field frames and the current field highlighted.</summary>
        public void SetViewOption(int option)
        {
            viewOption = option;
            Invalidate();
        }
        #endregion

        #region output
        /// <summary>Renders one page at the given width into a PNG file.</summary>
        public void GetThumbnailPage(int page, double width, string pngPath, int option)
        {
            // A page number out of range renders page 0 instead.
            if (page < 0 || page >= doc.PageCount) page = 0;
            using (Bitmap bmp = doc.RenderPage(page, (float)width))
            {
                bmp.Save(UBEditorDocument.NativePath(pngPath), System.Drawing.Imaging.ImageFormat.Png);
            }
        }

        /// <summary>Saves the document as one image of the given width; type 1 jpg, 0 png, 2 bmp.</summary>
        public void CreateThumbnailImage(double width, string file, int type)
        {
            doc.ExportImage(file, (float)width, type);
        }

        public void SaveAsPDF(string file)
        {
            doc.ExportPDF(file);
        }

        /// <summary>Prints pages from..toExcl-1 with the margins in 1/100 inch.</summary>
        public void Print(string printer, string option, int from, int toExcl, int copies, int collate, int marginX, int marginY)
        {
            doc.Print(printer, from, toExcl, copies, marginX, marginY);
        }
        #endregion

        #region context menu
        protected virtual void ConstructContextMenu()
        {
        }

        protected void AddContextMenu(int id, string caption)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(caption);
            item.Tag = id;
            item.Click += (s, e) =>
            {
                // current is read when the item is clicked, not when it was added.
                OnContextCommandEvent?.Invoke(this, new ContextMenuEventArgs { MenuID = id, FieldID = GetFieldID(current) });
            };
            menu.Items.Add(item);
        }

        private void Menu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The items are rebuilt each time the menu opens, so subclasses add theirs in
            // ConstructContextMenu every time.
            menu.Items.Clear();
            ConstructContextMenu();
            // The editor's own item on the fields it draws a stamp on (the forms' MENUID_CHANGE_STAMP).
            int id = GetFieldID(current);
            if (UBEditorDocument.IsHospitalStampField(id) || UBEditorDocument.IsUserStampField(id)) AddContextMenu(NorlaDor.Control.UBFormEditorCtrl.MENUID_CHANGE_STAMP, "직인 변경");
            // With no items, the menu doesn't open at all.
            e.Cancel = menu.Items.Count == 0;
        }
        #endregion

        #region layout and drawing
        protected float Scale => (float)zoom;

        /// <summary>
        /// Centres the page when the client is wider than the page, otherwise keeps a PageGap
        /// margin. AutoScrollPosition.X is zero or negative and shifts the page left as the view
        /// scrolls.
        /// </summary>
        protected float PageLeft => Math.Max(PageGap, (ClientSize.Width - doc.Width * Scale) / 2) + AutoScrollPosition.X;

        /// <summary>
        /// Example: with zoom 1 and a page height of 1000, page 2 starts at 20 + 2 × (1000 + 20) =
        /// 2060 before scrolling.
        /// </summary>
        protected float PageTop(int page) => PageGap + page * (doc.Height * Scale + PageGap) + AutoScrollPosition.Y;

        protected void UpdateLayout()
        {
            // Width is the page plus two gaps; height is every page with a gap after it, plus the
            // gap at the top. With the sizes above and 3 pages: 3 × 1020 + 20 = 3080.
            AutoScrollMinSize = new Size((int)(doc.Width * Scale) + 2 * PageGap, (int)((doc.Height * Scale + PageGap) * doc.PageCount) + PageGap);
            PlaceBox();
        }

        protected RectangleF FieldRect(int index)
        {
            // FieldItem supplies the unscaled rectangle and the page; these are scaled by the zoom
            // and moved to that page's origin.
            UBEditorDocument.Item it = doc.FieldItem(index);
            return new RectangleF(PageLeft + it.Rect.X * Scale, PageTop(it.Page) + it.Rect.Y * Scale, it.Rect.Width * Scale, it.Rect.Height * Scale);
        }

        protected void PlaceBox()
        {
            if (!Valid(current) || hidden)
            {
                box.Visible = false;
                return;
            }
            UBEditorDocument.Item it = doc.FieldItem(current);
            RectangleF r = FieldRect(current);
            Font font = box.Font;
            // The font size follows the zoom and never drops below 1 point.
            box.Font = new Font(UBEditorDocument.FontName, Math.Max(1f, it.Size * Scale), it.Bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Point);
            // The replaced font is disposed unless it is the control's own Font, which the box
            // shows while it has none of its own.
            if (font != Font) font.Dispose();
            box.TextAlign = it.Align == "center" ? HorizontalAlignment.Center : it.Align == "right" ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            // Set one pixel inside the field frame and at least 8 by 8 pixels.
            box.SetBounds((int)r.X + 1, (int)r.Y + 1, Math.Max(8, (int)r.Width - 1), Math.Max(8, (int)r.Height - 1));
            box.Visible = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (hidden) return;
            for (int p = 0; p < doc.PageCount; p++)
            {
                RectangleF pr = new RectangleF(PageLeft, PageTop(p), doc.Width * Scale, doc.Height * Scale);
                // Pages outside the clip rectangle are skipped.
                if (!pr.IntersectsWith(e.ClipRectangle)) continue;
                e.Graphics.FillRectangle(Brushes.White, pr);
                e.Graphics.DrawRectangle(Pens.Gray, pr.X, pr.Y, pr.Width, pr.Height);
                // The graphics state is saved and restored around the translation, so each page
                // renders from its own origin and later pages aren't shifted twice.
                var state = e.Graphics.Save();
                e.Graphics.TranslateTransform(pr.X, pr.Y);
                // Frames and the highlight of the current field are drawn only for view option 1.
                doc.Render(e.Graphics, p, Scale, viewOption == 1, current);
                e.Graphics.Restore(state);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateLayout();
            Invalidate();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            PlaceBox();
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                // One 0.1 step per wheel event, whatever the size of the delta; ZoomFactor clamps
                // the result.
                SetZoomFactor((float)(zoom + (e.Delta > 0 ? 0.1 : -0.1)));
                return;
            }
            base.OnMouseWheel(e);
            // Scrolling moves the pages but not the box control, so the box is placed again.
            PlaceBox();
            Invalidate();
        }

        protected int FieldAt(Point pt)
        {
            for (int i = 0; i < doc.Fields.Count; i++)
            {
                // Fields are tested in document order, so where rectangles overlap the lower index
                // wins.
                if (FieldRect(i).Contains(pt)) return i;
            }
            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int i = FieldAt(e.Location);
            if (i != -1)
            {
                SetCurrent(i);
            }
            else
            {
                // Outside every field the control takes focus from the box; current and the box
                // stay as they were.
                Focus();
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (FieldAt(e.Location) != -1) RaiseDblClick();
        }
        #endregion

        #region editing
        /// <summary>Moves the caret into the field at index (the whole text, caret at the end).</summary>
        protected void SetCurrent(int index)
        {
            if (!Valid(index)) return;
            current = index;
            // The box gets its size and font before the text goes in; then the caret goes to the
            // end and listeners are told.
            PlaceBox();
            ShowBoxText();
            box.SelectionStart = box.TextLength;
            box.Focus();
            Invalidate();
            RaisePosChanged();
        }

        protected void RaisePosChanged()
        {
            OnPosChanged?.Invoke(this, EventArgs.Empty);
        }

        protected void RaiseDblClick()
        {
            if (Valid(current)) OnDblClickOnField?.Invoke(this, new DblClkOnFieldEventArgs { FieldID = doc.Fields[current].ID, Index = current });
        }

        protected void ShowBoxText()
        {
            syncing = true;
            // Needs a valid current; callers check it first.
            box.Text = (doc.Fields[current].value ?? "").Replace("\n", Environment.NewLine);
            syncing = false;
        }

        private void Box_TextChanged(object sender, EventArgs e)
        {
            if (syncing || !Valid(current)) return;
            // The box text is stored back with "\n" breaks only.
            doc.Fields[current].value = box.Text.Replace("\r\n", "\n").Replace("\r", "");
            modified = true;
        }

        /// <summary>Position in the field value ("\n" lines) for a position in the box text.</summary>
        protected int ValuePos(int boxPos)
        {
            string t = box.Text;
            // Environment.NewLine is one character longer than "\n" when it is "\r\n", and the
            // same length when it is "\n". Example: box text "ab\r\ncd" with the caret after 'c'
            // is box position 5; one '\n' comes before it, so the value position is 4.
            int extra = Environment.NewLine.Length - 1;
            int pos = boxPos;
            if (extra > 0)
            {
                for (int i = 0; i < boxPos && i < t.Length; i++) if (t[i] == '\n') pos -= extra;
            }
            return pos;
        }

        protected int BoxPos(int valuePos)
        {
            string v = doc.Fields[current].value ?? "";
            int extra = Environment.NewLine.Length - 1;
            int pos = valuePos;
            // The reverse: value "ab\ncd" at position 4 has one '\n' before it and gives box
            // position 5 when NewLine is "\r\n".
            for (int i = 0; i < valuePos && i < v.Length; i++) if (v[i] == '\n') pos += extra;
            return pos;
        }

        protected int CaretLine()
        {
            if (!Valid(current)) return 0;
            string v = doc.Fields[current].value ?? "";
            int pos = Math.Min(ValuePos(box.SelectionStart), v.Length);
            int line = 0;
            // The line number is the count of '\n' characters before the caret.
            for (int i = 0; i < pos; i++) if (v[i] == '\n') line++;
            return line;
        }

        protected string[] Lines() => (doc.Fields[current].value ?? "").Split('\n');

        /// <summary>Puts the caret at a column of a line, both clamped to the text.</summary>
        protected void PlaceCaret(int line, int col)
        {
            string[] lines = Lines();
            line = Math.Max(0, Math.Min(line, lines.Length - 1));
            int pos = 0;
            for (int i = 0; i < line; i++) pos += lines[i].Length + 1;
            pos += Math.Max(0, Math.Min(col, lines[line].Length));
            box.SelectionStart = BoxPos(pos);
            box.SelectionLength = 0;
        }

        protected void InsertLineBreak(int line, int col)
        {
            string[] lines = Lines();
            line = Math.Max(0, Math.Min(line, lines.Length - 1));
            // Line and column are clamped as in PlaceCaret, so int.MaxValue means the end of the
            // line.
            col = Math.Max(0, Math.Min(col, lines[line].Length));
            lines[line] = lines[line].Substring(0, col) + "\n" + lines[line].Substring(col);
            doc.Fields[current].value = string.Join("\n", lines);
            modified = true;
            ShowBoxText();
            // The caret goes to the start of the new line after the break.
            PlaceCaret(line + 1, 0);
        }

        protected bool IsMultiLineField(int index)
        {
            UBEditorDocument.Item it = doc.FieldItem(index);
            // A field is multi-line by the option bit, or when its frame is at least 2.8 times the
            // font size high: size 10 with height 28 counts, height 27 doesn't.
            return (doc.Fields[index].fieldOption & (int)FieldOption.MultiLine) != 0 || it.Rect.Height >= it.Size * 2.8f;
        }

        /// <summary>
        /// Enter in a field: the listeners get the line's text as Token and may rewrite the field.
        /// RetToken "\n" goes to the start of the next line, adding one after the last line; "\r"
        /// goes to the next line if there is one; anything else
        /// breaks the line at the caret (multi-line fields) or goes to the next field.
        /// </summary>
        protected void EnterInField()
        {
            int line = CaretLine();
            int col = GetPos();
            EnterKeyDownInFieldEventArgs e = new EnterKeyDownInFieldEventArgs
            {
                FieldID = doc.Fields[current].ID,
                FieldIndex = current,
                LineNum = line,
                Token = Lines()[Math.Min(line, Lines().Length - 1)].Trim(),
            };
            // RetToken starts as the line's text, so with no listener, or one that leaves it
            // alone, the last branches decide.
            e.RetToken = e.Token;
            OnEnterKeyDownInField?.Invoke(this, e);
            // Lines() is read again here because listeners may have rewritten the field.
            if (e.RetToken == "\n" && line >= Lines().Length - 1)
            {
                InsertLineBreak(line, int.MaxValue);
            }
            else if (e.RetToken == "\n")
            {
                PlaceCaret(line + 1, 0);
            }
            else if (e.RetToken == "\r")
            {
                // On the last line, the clamp in PlaceCaret leaves the caret at the start of that
                // line.
                PlaceCaret(line + 1, 0);
            }
            else if (IsMultiLineField(current))
            {
                InsertLineBreak(line, col);
            }
            else if (current + 1 < doc.Fields.Count)
            {
                // A single-line field moves on to the next field; in the last field Enter does
                // nothing.
                SetCurrent(current + 1);
            }
        }

        /// <summary>
        /// Set by the key overrides; if it is false after them, the box must not receive the key.
        /// </summary>
        protected bool keyPassed;
        /// <summary>
        /// A pending delete between key down and key up: -1 Backspace, 1 Delete, 2 Ctrl+Delete, 0
        /// none.
        /// </summary>
        protected int deleteKind;
        protected string beforeDelete;
        protected int deleteLine;

        private void Box_KeyDown(object sender, KeyEventArgs e)
        {
            keyPassed = false;
            // OnKeyDown raises the control's KeyDown and sets keyPassed. An override that skips
            // the base call leaves it false, and the key is swallowed.
            OnKeyDown(e);
            if (!keyPassed)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void Box_KeyPress(object sender, KeyPressEventArgs e)
        {
            keyPassed = false;
            OnKeyPress(e);
            if (!keyPassed) e.Handled = true;
        }

        private void Box_KeyUp(object sender, KeyEventArgs e)
        {
            keyPassed = false;
            OnKeyUp(e);
            if (deleteKind != 0 && Valid(current))
            {
                int kind = deleteKind;
                deleteKind = 0;
                // Listeners are told only when the key changed the text, so not for Backspace at
                // the very start of a field.
                if (beforeDelete != doc.Fields[current].value)
                {
                    EnterKeyDownInFieldEventArgs a = new EnterKeyDownInFieldEventArgs
                    {
                        FieldID = kind < 0 ? -doc.Fields[current].ID : doc.Fields[current].ID,
                        FieldIndex = current,
                        LineNum = Math.Abs(kind) == 2 ? -1 : CaretLine(),
                        Token = "",
                    };
                    OnEnterDeleteKeyDownInField?.Invoke(this, a);
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            keyPassed = true;
            // Without a current field, every key passes through to the box.
            if (!Valid(current)) return;
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    EnterInField();
                    e.SuppressKeyPress = true;
                    // Enter is handled only here; a false keyPassed keeps the box from adding its
                    // own line break.
                    keyPassed = false;
                    break;
                case Keys.Tab:
                    // Shift+Tab goes back. Past the first or last field nothing moves, but the key
                    // is still swallowed.
                    int next = current + (e.Shift ? -1 : 1);
                    if (Valid(next)) SetCurrent(next);
                    keyPassed = false;
                    break;
                case Keys.Back:
                case Keys.Delete:
                    // Backspace is the prior direction (negative field ID), Ctrl+Delete the
                    // way-down delete (line -1); listeners hear of it after the text changed.
                    deleteKind = e.KeyCode == Keys.Back ? -1 : (e.Control ? 2 : 1);
                    // The snapshot is taken at key down and compared at key up.
                    beforeDelete = doc.Fields[current].value;
                    break;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // By default every character reaches the box; an override that doesn't call the base
            // leaves keyPassed false, and Box_KeyPress marks the character handled.
            keyPassed = true;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            keyPassed = true;
        }
        #endregion
    }
}
