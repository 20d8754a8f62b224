/*
 * A row in the document category tree. When `Category` is set, it shows that category's name, with
 * an expand/collapse arrow if it has child type rows. When `Category` is null, it is a fixed row
 * whose label and icon come from `CategoryType`. Through `IFormDocItem` the tree reads codes and
 * labels from whichever row is selected. For this class that means item type 1, the category ID or
 * an empty string, and always an empty document type code.
 */
using System;
using NorlaDor.Ysr.Model;
using NorlaDor.Control;
using System.Drawing;
using NorlaDor.Ysr.Properties;

namespace FForm
{
    public class FormDocCategoryItem : UBCtrlReportTreeItem, IFormDocItem
    {

        /// <summary>
        /// A new row has no `Category` and `CategoryType` 0, so until either is changed it labels
        /// and draws itself as the case-0 fixed row.
        /// </summary>
        public FormDocCategoryItem()
            : base()
        {
            this.CategoryType = 0;
        }

        public int GetDocItemType()
        {
            // Category rows report 1; `FormLibTypeItem` reports 4 for library type rows.
            return 1;
        }
        public void Select()
        {
        }
        public string GetCategoryCode()
        {
            // Fixed rows have no category ID, so `FormDocCategoryTree.SelectedCategoryID` yields
            // an empty string when one of them is selected.
            if (Category == null) return "";
            return Category.CategoryID;
        }
        public string GetDocTypeCode()
        {
            return "";
        }
        public string GetCategory()
        {
            // An attached category's name always wins; `CategoryType` only picks the label for
            // fixed rows. An unlisted value such as 7 falls to the default branch and gets the
            // same text as 0.
            if (Category != null)
                return Category.Name;
            switch (CategoryType)
            {
                case 0:
                    return "전체";
                case 1:
                    return "최근 사용";
                case 2:
                    return "즐겨찾기";
                case 3:
                    return "Keyword";
                case 4:
                    return "업데이트가능";
                default:
                    return "전체";
            }
        }
        public UBDocumentCategoryData Category { get; set; }
        public int CategoryType { get; set; }
        /// <summary>
        /// Draws only within the first column's width and the report's item height, and draws
        /// nothing until the row belongs to a report.
        /// </summary>
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            if (Report == null) return;
            Font font = new Font(Report.ItemFont, Report.ItemFontSize);
            SolidBrush fontBrush = new SolidBrush(Report.ItemFontColor);
            StringFormat format = new StringFormat();
            RectangleF rc = new RectangleF(0, 0, Report.Columns[0].width, Report.ItemHeight);
            rc = ConvertToScreen(rc, left, top, cursor.ZoomFactor);

            SolidBrush back = new SolidBrush(Report.BackColor);
            // The background leaves the bottom pixel row unfilled (`Height - 1`), while the
            // selection and hover fills below cover the full height.
            g.FillRectangle(back, rc.X, rc.Y, rc.Width, rc.Height - 1);
            Boolean bSelect = false;
            if (Report.SelectedItem == this)
            {
                SolidBrush selectBrush = new SolidBrush(Report.ItemSelectColor);
                g.FillRectangle(selectBrush, rc.X, rc.Y, rc.Width, rc.Height);
                fontBrush.Color = Report.ItemSelectTextColor;
                bSelect = true;
            }
            else if (Report.OverItem == this)
            {
                SolidBrush selectBrush = new SolidBrush(Report.ItemOverColor);
                g.FillRectangle(selectBrush, rc.X, rc.Y, rc.Width, rc.Height);
            }
            float cimgx = rc.X + 8;
            // The icon box sits 8 px in from the left and is centred on a 20 px box: with an item
            // height of 32 its top is `rc.Y + 16 - 10 = rc.Y + 6`, and the image is drawn 18 by
            // 18.
            float cimgy = rc.Y + rc.Height / 2 - 10;

            RectangleF rect = rc;
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Near;

            if (Category == null)
            {
                // Text starts 32 px in to leave room for the icon. Types 1 and 4 draw no icon but
                // keep the same indent, so all fixed-row labels line up.
                rect.X += 32;
                rect.Width -= 32;
                switch (CategoryType)
                {
                    case 2:
                        // The selected row uses the `_off` image variant, and unselected rows use
                        // the plain one; the same split applies to the default icon below.
                        if (bSelect)
                        {
                            g.DrawImage(Resources.star_off, (int)cimgx, (int)cimgy, 18, 18);
                        }
                        else
                        {
                            g.DrawImage(Resources.star, (int)cimgx, (int)cimgy, 18, 18);
                        }

                        break;
                    case 1:
                        break;
                    case 4:
                        break;
                    default:
                        if (bSelect)
                        {
                            g.DrawImage(Resources.overall_off, (int)cimgx, (int)cimgy, 18, 18);
                        }
                        else
                        {
                            g.DrawImage(Resources.overall, (int)cimgx, (int)cimgy, 18, 18);
                        }
                        break;

                }
                g.DrawString(GetCategory(), font, fontBrush, rect, format);
                return;
            }
            // A 16 px slot 12 px from the left holds the expand arrow, left of the 32 px text
            // indent.
            RectangleF rectPlus = rect;
            rectPlus.X += 12;
            rectPlus.Width = 16;

            rect.X += 32;
            rect.Width -= 32;
            // The arrow appears only when the row has child type rows: ▼ when `Expanded`, ▶
            // otherwise. The category name is drawn in both branches.
            if (ChildDocs.Count != 0)
            {
                if (this.Expanded)
                {
                    g.DrawString("▼", font, fontBrush, rectPlus, format);
                }
                else
                {
                    g.DrawString("▶", font, fontBrush, rectPlus, format);
                }
            }else
            {
                g.DrawString(Category.Name, font, fontBrush, rect, format);
                return;
            }
            g.DrawString(Category.Name, font, fontBrush, rect, format);
        }
    }
}
