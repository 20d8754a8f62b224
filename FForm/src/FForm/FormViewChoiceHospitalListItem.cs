/*
 * Shows the institutions the current patient visited, inside a dialog with a close button.
 * FormViewChoiceHospital owns the list and the button. Setting its Model passes the model to the
 * list, whose setter rebuilds the columns from the "ViewChoice" config. Open is forwarded to the
 * list, which adds one row item per entry of Model.Record.CHospital. Each row then draws its
 * fields in the header's column order. Model must be set before Open, because Load reads
 * Model.Record without a null check.
 */
using System.Drawing;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
    /// <summary>
    /// Lists the care institutions the current patient visited, taken from Model.Record.CHospital.
    /// </summary>
    public class FormViewChoiceHositalList : UBCtrlReport
    {
        protected FormModel model { get; set; }
        /// <summary>
        /// Setting a null model throws at value.Config. Column ids 10, 20 and 30 must match the
        /// cases in the item's render, or those cells stay blank.
        /// </summary>
        public FormModel Model
        {
            get { return model; }
            set
            {
                model = value;
                InitColumns(value.Config.GetColumnConfig("ViewChoice"));
                AddConfigColumns(10, "내원일", 100);
                AddConfigColumns(20, "요양기관번호", 150);
                AddConfigColumns(30, "요양기관명", 200);
                this.EndColumns(true);
            }
        }
        public FormViewChoiceHositalList()
        {
            ShowHeader = true;
            ItemHeight = 34;         
            ResizableHeader = true;
            BorderColor = Color.FromArgb(180, 180, 180);
        }
        public override void Open(UBCursor cursor)
        {           
            base.Open(cursor);
            // Rows are rebuilt on every open, so changes to CHospital since the last open show up.
            Load();
        }
        /// <summary>
        /// Leaves the list empty when there is no patient. Model must be set before Open calls
        /// this.
        /// </summary>
        public void Load()
        {
            // Clearing first makes each Load replace the rows rather than append to them.
            items.Clear();
            if (Model.Record.Patient != null)
            {
                // Rows keep the order of CHospital, since this list has no sort step.
                for(int ii = 0; ii < Model.Record.CHospital.Count; ii++)
                {
                     FormViewChoiceHospitalListItem item = new FormViewChoiceHospitalListItem();
                     item.Model = Model;
                     item.Choice = Model.Record.CHospital[ii];
                     AddRecord(item);
                }
            }
            // Layout is refreshed even when no rows were added, so the cleared list is laid out
            // again.
            RefreshLayout();
        }
    
    }

    /// <summary>
    /// One visited-institution row: visit date, institution number and name, drawn in the column
    /// order set by the header.
    /// </summary>
    public class FormViewChoiceHospitalListItem : UBCtrlReportItem
    {
        
        public FormModel Model { get; set; }
        public ChoiceHospital Choice { get; set; }
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            if (Report == null)
                return;
            if (Choice == null) return;
            // The bold font is used only for the date column. Both fonts use a fixed size of 10,
            // not the report's item font size.
            Font fntb = new Font(Report.ItemFont, 10, FontStyle.Bold);
            Font fnt = new Font(Report.ItemFont, 10);
            SolidBrush fntBrush = new SolidBrush(Color.FromArgb(255, 255, 255));
            SolidBrush textBrush = new SolidBrush(Report.ItemFontColor);
            // The row height comes from this item's own bounds rather than from the report's
            // ItemHeight.
            RectangleF rc = new RectangleF(0, 0, ItemWidth, rcBounds.Height);
            rc = ConvertToScreen(rc, left, top, cursor.ZoomFactor);
            // draw background
            if (Report.SelectedItem == this)
            {
                SolidBrush bkgBrush = new SolidBrush(Report.ItemSelectColor);
                g.FillRectangle(bkgBrush, rc.X, rc.Y, rc.Width, rc.Height);
                textBrush.Color = Report.ItemSelectTextColor;
            }
            else if (Report.OverItem == this)
            {
                SolidBrush bkgBrush = new SolidBrush(Report.ItemOverColor);
                g.FillRectangle(bkgBrush, rc.X, rc.Y, rc.Width, rc.Height);
            }
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;

            format.Alignment = StringAlignment.Near;
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Trimming = StringTrimming.EllipsisCharacter;
            float posx = 0;


            RectangleF rcAlign = rc;
            for (int i = 0; i < Report.Header.Columns.Count; i++)
            {
                float w = Report.Header.Columns[i].width;
                // Each cell starts again from the row rectangle, shifted right by the widths of
                // the earlier columns. With the default widths 100, 150 and 200, the X offsets are
                // 0, 100 and 250.
                rcAlign = rc;
                rcAlign.X = rc.X + posx;
                rcAlign.Width = w;
                // A column with any other id draws nothing but still takes its width.
                switch (Report.Header.Columns[i].id)
                {
                    case 10:	// 진료날짜
                        format.Alignment = StringAlignment.Center;

                        g.DrawString(this.Choice.inDate, fntb, textBrush, rcAlign, format);
                        break;
                    case 20:	// 요양기관번호(id)
                        format.Alignment = StringAlignment.Center;
                        g.DrawString(this.Choice.hosNum, fnt, textBrush, rcAlign, format);
                        break;
                    case 30:	//  요양기관명
                        format.Alignment = StringAlignment.Near;
                        g.DrawString(this.Choice.hosName, fnt, textBrush, rcAlign, format);
                        break;
             
                }

                posx += w;
            }
            Pen p = new Pen(Color.FromArgb(230, 230, 230));
            // The separator runs across the total width of all columns, not ItemWidth.
            g.DrawLine(p, rc.X, rc.Bottom, rc.X + posx, rc.Bottom);
        }
    }

    /// <summary>
    /// Dialog that holds the institution list. Its close button sends command 1007 to the main
    /// form.
    /// </summary>
    public class FormViewChoiceHospital : UBControl
    {
        protected FormModel model;
        public FormModel Model
        {
            get { return model; }
            set
            {
                this.model = value;
                list.Model = value;
            }
        }

        protected UBButton btnClose = new UBButton();
        /// <summary>
        /// The list's id is 20 and the button's id is 40, as given in their Create calls.
        /// </summary>
        protected FormViewChoiceHositalList list = new FormViewChoiceHositalList(); 
        
        public FormViewChoiceHospital()
        {
            list.Create(20, 0, 0, 100, 100);
            list.HasBorder = false;           
            list.RoundLT = false;
            list.RoundRT = false;
            btnClose.Create(40, 0, 0, 100, 30);
            btnClose.Caption = "닫기";
            
            this.AddControl(list);
            this.AddControl(btnClose);
        }
        protected override void RefreshLayout()
        {
            // For a 400 by 300 dialog, the list is placed at 12,8 with size 360 by 234. The
            // 60-pixel button is centred at x 170, y 255, leaving a 13-pixel gap under the list.
            list.SetBounds(12, 8, width - 40, height - 66);
            btnClose.SetBounds(width / 2 - 30, height - 45, 60, 30);
        }
        /// <summary>
        /// Open is passed to the list only, which loads its rows; this control itself does not
        /// store the cursor.
        /// </summary>
        public override void Open(UBCursor cursor)
        {
            list.Open(cursor);
        }
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
           // Only the children are drawn; this control paints no background of its own.
           RenderChilds(g, left, top, cursor);
        }
        public override void Command(int id, int cmd, UBCursor cursor)
        {
            switch (id)
            {
                // Id 40 is the close button's id. Any other id is ignored, and the cursor passed
                // in supplies the main form.
                case 40:
                    cursor.MainForm.Command((int)UBConstant.CommandID.BP_CHOICE, 0);
                    break;
            }
        }
    }
}
