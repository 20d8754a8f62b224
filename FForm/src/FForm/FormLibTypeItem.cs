/*
 * A library type row under a category in `FormDocCategoryTree`, drawn with a small L-shaped
 * connector and the type name. Through `IFormDocItem` it reports item type 4, the category and
 * type IDs of `Type` as strings, and a "category/type" label. `Type` must be set before these
 * methods are used, or they throw.
 */
using System;
using NorlaDor.Ysr.Model;
using NorlaDor.Control;
using System.Drawing;
using NorlaDor.Ysr.Properties;

namespace FForm
{
    public class FormLibTypeItem : UBCtrlReportItem, IFormDocItem
    {
        public FormLibTypeItem()
            : base()
        {
        }

        public int GetDocItemType()
        {
            return 4;
        }
        public void Select()
        {
        }
        public string GetCategoryCode()
        {
            return Type.CategoryID.ToString();
        }
        public string GetDocTypeCode()
        {
            return Type.DocumentTypeID.ToString();
        }
        public string CategoryName
        {
            get;set;
        }
        public string GetCategory()
        {
            // `OpenLibrary` sets `CategoryName`; a category "A" with type "B" gives "A/B".
            return CategoryName+"/" + Type.Name;
        }
        public DocumentTypeCodes Type { get; set; }

        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            if (Type == null || Report == null) return;
            Font font = new Font(Report.ItemFont, Report.ItemFontSize);
            SolidBrush fontBrush = new SolidBrush(Report.ItemFontColor);
            StringFormat format = new StringFormat();
            RectangleF rc = new RectangleF(0, 0, Report.Columns[0].width, Report.ItemHeight);
            rc = ConvertToScreen(rc, left, top, cursor.ZoomFactor);

            SolidBrush back = new SolidBrush(Report.BackColor);
            g.FillRectangle(back, rc.X, rc.Y, rc.Width, rc.Height - 1);
            Pen linePen = new Pen(Report.ItemFontColor);

            // The selected and hover checks are separate, so a selected row under the pointer gets
            // both fills. The hover fill is black at alpha 3, which darkens only slightly.
            if (Report.SelectedItem == this)
            {
                SolidBrush selectBrush = new SolidBrush(Report.ItemSelectColor);
                g.FillRectangle(selectBrush, rc.X, rc.Y, rc.Width, rc.Height);
                selectBrush.Dispose();
                fontBrush.Color = Report.ItemSelectTextColor;
                linePen.Color = Report.ItemSelectTextColor;
            }
            if (Report.OverItem == this)
            {
                SolidBrush over = new SolidBrush(Color.FromArgb(3, 0, 0, 0));
                g.FillRectangle(over, rc.X, rc.Y, rc.Width, rc.Height);
                over.Dispose();
            }
            RectangleF rect = rc;
            
            RectangleF rectLine = rect;

            rectLine.X += 32;
            // The connector sits 32 px in, with `top_` one pixel below the centre. With a height
            // of 32, `top_` is `Y + 17`, the vertical stroke runs from `Y + 12` to `Y + 19`, and
            // an 8 px horizontal stroke ends it.
            float top_ = rectLine.Y + rectLine.Height/2 + 1;
            g.DrawLine(linePen,rectLine.X, top_-5,rectLine.X, top_+2);
            g.DrawLine(linePen,rectLine.X, top_+2,rectLine.X+8, top_+2);

            // The name starts 44 px in, 12 px past the connector's vertical stroke.
            rect.X += 44;
            rect.Width -= 44;
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Near;
            g.DrawString(Type.Name, font, fontBrush, rect, format);
            // The font, brushes, format and pen created here are disposed once drawing is done.
            font.Dispose();
            fontBrush.Dispose();
            format.Dispose();
            back.Dispose();
            linePen.Dispose();
         
        }
    }
}
