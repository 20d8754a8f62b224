/*
 * Draws one row of the form-library category tree, either for a real category or, when Category is
 * null, for a fixed entry chosen by CategoryType. It reports item type 3 and category code and
 * text to callers through IFormDocItem. Rendering fills the row, highlights it when selected or
 * hovered, then draws an optional icon or expand arrow and the label.
 */
using System.Drawing;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

#pragma warning disable 1591        // ignore warning

namespace FForm
{
  public class FormLibCategoryItem : UBCtrlReportTreeItem, IFormDocItem
  {
    public FormLibCategoryItem()
    {
      // CategoryType 0 marks the default entry that is neither new (1) nor update (2).
      CategoryType = 0;
    }

    public int GetDocItemType()
    {
      return (3);
    }

    public void Select()
    {
    }

    public DocumentCategoryCodes Category { get; set; }
    public int CategoryType { get; set; }
    public const int CATEGORY_NEW = 1, CATEGORY_UPDATE = 2;

    /// <summary>
    /// Returns an empty string for the fixed entries that have no Category.
    /// </summary>
    public string GetCategoryCode()
    {
      if (Category == null) return ("");
      return (Category.CategoryID.ToString());
    }

    public string GetDocTypeCode()
    {
      return ("");
    }

    /// <summary>
    /// A real category's name takes precedence; otherwise CategoryType picks the label, with any
    /// value other than 1 or 2 giving the default one.
    /// </summary>
    public string GetCategory()
    {
      if (Category != null) return (Category.Name);

      switch (CategoryType)
      {
        case 1: return "신규등록";
        case 2: return "업데이트대상";
        default: return "전체";
      }
    }

    protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
    {
      if (Report == null) return;

      Font font = new Font(Report.ItemFont, Report.ItemFontSize);
      SolidBrush fontColor = new SolidBrush(Report.ItemFontColor);
      StringFormat format = new StringFormat();

      RectangleF rc = new RectangleF(0, 0, Report.Columns[0].width, Report.ItemHeight);
      rc = ConvertToScreen(rc, left, top, cursor.ZoomFactor);

      SolidBrush back = new SolidBrush(Report.BackColor);
      // Background stops one pixel short of the row height, while the selection and hover fills
      // below cover the full height.
      g.FillRectangle(back, rc.X, rc.Y, rc.Width, rc.Height - 1);
      back.Dispose();

      bool bSelect = false;

      if (Report.SelectedItem == this)
      {
        SolidBrush brush1 = new SolidBrush(Report.ItemSelectColor);
        g.FillRectangle(brush1, rc.X, rc.Y, rc.Width, rc.Height);
        brush1.Dispose();
        fontColor.Color = Report.ItemSelectTextColor;
        bSelect = true;
      }
      else if (Report.OverItem == this)
      {
        SolidBrush brush1 = new SolidBrush(Report.ItemOverColor);
        g.FillRectangle(brush1, rc.X, rc.Y, rc.Width, rc.Height);
        brush1.Dispose();
      }

      float x = rc.X + 8;
      // Centers the 18-pixel icon vertically, placing its top 10 above the row's middle.
      float y = rc.Y + rc.Height / 2 - 10;

      RectangleF rcCategory = rc;
      format.LineAlignment = StringAlignment.Center;
      format.Alignment = StringAlignment.Near;

      // Entries without a Category have no expand arrow; only the default entry gets an icon,
      // using the alternate image when selected. The label is shifted 32 to the right in both
      // cases.
      if (Category == null)
      {
        rcCategory.X += 32;
        rcCategory.Width -= 32;

        if (CategoryType != 1 && CategoryType != 2)
        {
          if (bSelect)
          {
            g.DrawImage(global::NorlaDor.Ysr.Properties.Resources.overall_off, (int)x, (int)y, 18, 18);
          }
          else
          {
            g.DrawImage(global::NorlaDor.Ysr.Properties.Resources.overall, (int)x, (int)y, 18, 18);
          }
        }

        g.DrawString(GetCategory(), font, fontColor, rcCategory, format);
        font.Dispose(); fontColor.Dispose(); format.Dispose();
        return;
      }

      // Expand arrow sits in a 16-wide slot 12 from the left, inside the 32 reserved before the
      // label.
      RectangleF rcExpand = rcCategory;
      rcExpand.X += 12;
      rcExpand.Width = 16;

      rcCategory.X += 32;
      rcCategory.Width -= 32;

      // An arrow is drawn only for categories with child documents, pointing down when expanded
      // and right when collapsed.
      if (ChildDocs.Count == 0)
      {
        g.DrawString(Category.Name, font, fontColor, rcCategory, format);
      }
      else
      {
        if (Expanded)
        {
          g.DrawString("▼", font, fontColor, rcExpand, format);
        }
        else
        {
          g.DrawString("▶", font, fontColor, rcExpand, format);
        }

        g.DrawString(Category.Name, font, fontColor, rcCategory, format);
      }
      font.Dispose(); fontColor.Dispose(); format.Dispose();
    }
  }
}
