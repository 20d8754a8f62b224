/*
 * Shows a list of hospital records and lets the user pick one to apply to the current work.
 * FormHospitals hosts a FormHospitalsReport grid and two buttons, and gives its FormModel to the
 * grid. The grid's Model setter builds the columns, and Open then fills one
 * FormHospitalsReportItem per entry in Model.Hospitals.Data. Clicks on the grid or buttons arrive
 * at FormHospitals.Command keyed by control id. A chosen record goes to Mapper.AssignHospital, and
 * the main form then gets BP_HOSPITAL.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using NorlaDor.Control;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;

namespace FForm
{
    /// <summary>
    /// One grid row that paints a single UBHospitalData into the report's columns, following the
    /// current column order and widths.
    /// </summary>
    public class FormHospitalsReportItem : UBCtrlReportItem
    {
        public FormHospitalsReportItem()
        {
        }

        public FormModel Model { get; set; }

        /// <summary>
        /// Record is a plain wrapper over this field. _Render draws nothing while it is null.
        /// </summary>
        protected UBHospitalData data = null;
        public UBHospitalData Record
        {
            get { return data; }
            set { data = value; }
        }

        public ChoiceHospital Choice { get; set; }

        /// <summary>
        /// Returns early without a Report or data, so unattached or empty rows paint nothing. A
        /// selected row takes the select fill and text color. Only an unselected row under the
        /// mouse gets the hover fill.
        /// </summary>
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            if (Report == null || data == null) return;

            Font font = new Font(Report.ItemFont, 10f, FontStyle.Bold);
            Font font2 = new Font(Report.ItemFont, 10f);
            new SolidBrush(Color.FromArgb(255, 255, 255));
            SolidBrush solidBrush = new SolidBrush(Report.ItemFontColor);
            // Covers the whole row width (ItemWidth), not just the visible part, converted to
            // screen space at the cursor's zoom.
            RectangleF r = new RectangleF(0f, 0f, ItemWidth, rcBounds.Height);
            r = ConvertToScreen(r, left, top, cursor.ZoomFactor);
            
            if (Report.SelectedItem == this)
            {
                SolidBrush solidBrush2 = new SolidBrush(Report.ItemSelectColor);
                g.FillRectangle(solidBrush2, r.X, r.Y, r.Width, r.Height);
                solidBrush.Color = Report.ItemSelectTextColor;
            }
            else if (Report.OverItem == this)
            {
                SolidBrush solidBrush3 = new SolidBrush(Report.ItemOverColor);
                g.FillRectangle(solidBrush3, r.X, r.Y, r.Width, r.Height);
            }
            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Alignment = StringAlignment.Near;
            stringFormat.FormatFlags = StringFormatFlags.NoWrap;
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            float offset = 0f;
            RectangleF r2 = r;
            // Lays out the columns left to right in header order, so resizing or reordering the
            // header moves the cells. Example: widths 200, 120 and 120 put the cells at x+0, x+200
            // and x+320, and offset ends at 440.
            for (int i = 0; i < Report.Header.Columns.Count; i++)
            {
                float colWidth = Report.Header.Columns[i].width;
                r2 = r;
                r2.X = r.X + offset;
                r2.Width = colWidth;
                // Picks the field by column id, not by position, so the ids here must match those
                // given to AddConfigColumns in the report. Any other id leaves its cell blank but
                // still takes up its width.
                switch (Report.Header.Columns[i].id)
                {
                    case 10:
                        stringFormat.Alignment = StringAlignment.Center;
                        g.DrawString(Record.HName, font, solidBrush, r2, stringFormat);
                        break;
                    case 20:
                        stringFormat.Alignment = StringAlignment.Center;
                        g.DrawString(Record.yoyangnum, font2, solidBrush, r2, stringFormat);
                        break;
                    case 30:
                        stringFormat.Alignment = StringAlignment.Center;
                        g.DrawString(Record.sujnum, font2, solidBrush, r2, stringFormat);
                        break;
                }

                offset += colWidth;
            }
            Pen pen = new Pen(Color.FromArgb(230, 230, 230));
            // The separator under the row ends at the summed column width, not at the row width.
            g.DrawLine(pen, r.X, r.Bottom, r.X + offset, r.Bottom);
        }
    }
    /// <summary>
    /// Grid of hospital rows whose columns come from the saved "Hospital" column config.
    /// </summary>
    public class FormHospitalsReport : UBCtrlReport
    {
        protected FormModel model { get; set; }
        public FormModel Model
        {
            get { return model; }
            // Setting Model rebuilds the columns, so it must happen before Open or Load. A null
            // value throws at value.Config.
            set
            {
                model = value;
                InitColumns(value.Config.GetColumnConfig("Hospital"));
                // Ids 10, 20 and 30 are the keys the item's _Render switch matches. The widths and
                // sort settings are defaults that InitColumns' saved config can go along with.
                AddConfigColumns(10, "병원명", 200f, false, UBReportColumnSortType.None);
                AddConfigColumns(20, "요양기관번호", 120f, false, UBReportColumnSortType.None);
                AddConfigColumns(30, "사업자등록번호", 120f, false, UBReportColumnSortType.None);
                EndColumns(true);
            }
        }
        public FormHospitalsReport()
        {
            ShowHeader = true;
            ItemHeight = 34f;
            ResizableHeader = true;
            BorderColor = Color.FromArgb(180, 180, 180);
        }

        public override void Open(UBCursor cursor)
        {
            base.Open(cursor);

            Load();
        }

        /// <summary>
        /// Rebuilds every row from Model.Hospitals.Data in list order, then re-lays them out. The
        /// old rows are dropped first, so calling it again does not duplicate them.
        /// </summary>
        public void Load()
        {
            items.Clear();
            for (int i = 0; i < Model.Hospitals.Data.Count; i++)
            {
                FormHospitalsReportItem item = new FormHospitalsReportItem();
                item.Model = Model;
                item.Record = Model.Hospitals.Data[i];
                AddRecord(item);
            }

            RefreshLayout();
        }
    }
    /// <summary>
    /// Dialog body with the hospital grid (id 20), a select button (id 30) and a close button (id
    /// 40).
    /// </summary>
    public class FormHospitals : UBControl
    {
        protected FormModel model;
        public FormModel Model
        {
            get { return model; }
            // Passes the model on to the grid, which also rebuilds the grid's columns.
            set
            {
                model = value;
                list.Model = value;
            }
        }
        protected FormHospitalsReport list = new FormHospitalsReport();
        protected UBButton btnSelect = new UBButton();
        protected UBButton btnClose = new UBButton();

        public FormHospitals()
        {
            list.Create(20, 0f, 0f, 100f, 100f);
            list.HasBorder = false;
            list.RoundLT = false;
            list.RoundRT = false;
            btnSelect.Create(30, 0f, 0f, 100f, 30f);
            btnSelect.Caption = "입력";
            btnClose.Create(40, 0f, 0f, 100f, 30f);
            btnClose.Caption = "닫기";
            AddControl(list);
            AddControl(btnSelect);
            AddControl(btnClose);
        }

        /// <summary>
        /// The grid is inset 12 on each side and 8 at the top, and leaves 66 at the bottom for the
        /// buttons. The two 60-wide buttons sit 8 apart around the center. Example: width 400 puts
        /// select at 136–196 and close at 204–264.
        /// </summary>
        protected override void RefreshLayout()
        {
            list.SetBounds(12f, 8f, width - 24f, height - 66f);
            btnSelect.SetBounds(width / 2f - 64f, height - 45f, 60f, 30f);
            btnClose.SetBounds(width / 2f + 4f, height - 45f, 60f, 30f);
        }

        /// <summary>
        /// Opening the grid loads its rows. Only the select button gets the active color set.
        /// </summary>
        public override void Open(UBCursor cursor)
        {
            list.Open(cursor);
            FormTheme.ApplyActiveColorSet(btnSelect, cursor);
        }

        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            RenderChilds(g, left, top, cursor);
        }

        /// <summary>
        /// Dispatches on the id of the child control that raised the command. In read-only
        /// documents, ids 20 and 30 return before assigning anything.
        /// </summary>
        public override void Command(int id, int cmd, UBCursor cursor)
        {
            switch (id)
            {
                // Grid events act only when cmd is 1. The main form gets BP_HOSPITAL here even
                // with no row selected.
                case 20:
                    if (cmd != 1) break;
                    if (Model.WorkDocument != null && Model.WorkDocument.IsReadOnly) return;
                    if (list.SelectedItem != null)
                    {
                        FormHospitalsReportItem item = (FormHospitalsReportItem)list.SelectedItem;
                        UBHospitalData hospital = item.Record;
                        if (hospital != null)
                        {
                            model.Mapper.AssignHospital(hospital);
                        }
                    }
                    cursor.MainForm.Command((int)UBConstant.CommandID.BP_HOSPITAL, 0);
                    break;
                // The select button assigns the selected hospital. It sends BP_HOSPITAL only when
                // a row is selected, so with no selection the dialog stays up.
                case 30:
                    {
                        if (Model.WorkDocument != null && Model.WorkDocument.IsReadOnly) return;
                        if (list.SelectedItem != null)
                        {
                            FormHospitalsReportItem item = (FormHospitalsReportItem)list.SelectedItem;
                            UBHospitalData hospital = item.Record;
                            if (hospital != null)
                            {
                                model.Mapper.AssignHospital(hospital);
                            }
                            cursor.MainForm.Command((int)UBConstant.CommandID.BP_HOSPITAL, 0);
                        }
                    }
                    break;
                // Close sends BP_HOSPITAL without assigning anything.
                case 40:
                    cursor.MainForm.Command((int)UBConstant.CommandID.BP_HOSPITAL, 0);
                    break;
            }
        }
    }
}
