/*
 * Draws one symptom row of the search report: a selection or hover fill, then the code and name
 * placed in the header's columns in their current order, and a separator line underneath. Nothing
 * is drawn while the item has no report or no symptom.
 */
using System;

using System.Drawing;

using NorlaDor.Control;
using NorlaDor.Ysr.Model;

#pragma warning disable 1591        // ignore warning

namespace FForm
{
  public class FormSearchSymptomReportItem : UBCtrlReportItem
  {
    public FormSearchSymptomReportItem() { }
    public UBSymptomData Symptom { get; set; }

    protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
    {
      if (Report == null || Symptom == null) return;

      SolidBrush fontColor = new SolidBrush(Report.ItemFontColor);

      RectangleF rc = new RectangleF(0, 0, ItemWidth, Report.ItemHeight);
      rc = ConvertToScreen(rc, left, top, cursor.ZoomFactor);

      DrawItem(g, rc, fontColor);
    }

    /// <summary>
    /// Columns are laid out left to right from the running sum of header widths, so with widths 80
    /// and 640 the code fills X..X+80, the name X+80..X+720, and the bottom line runs to X+720.
    /// Columns with other ids draw nothing but still advance x.
    /// </summary>
    protected virtual void DrawItem(Graphics g, RectangleF rc, SolidBrush fontColor)
    {
      Font font = new Font(Report.ItemFont, Report.ItemFontSize);
      StringFormat format = new StringFormat();

      RectangleF rcSide = rc;
      rc.Width = ItemWidth;

      rcSide.X += Report.Header.Columns[0].width;
      rcSide.Width = rc.Width - Report.Header.Columns[0].width;
      rcSide.Inflate(-3, 0);

      format.LineAlignment = StringAlignment.Center;
      format.Alignment = StringAlignment.Near;
      // Text stays on one line and overlong values end in an ellipsis.
      format.FormatFlags = StringFormatFlags.NoWrap;
      format.Trimming = StringTrimming.EllipsisCharacter;

      SolidBrush sColor = new SolidBrush(Color.FromArgb(255, 255, 255));

      if (Report.SelectedItem == this)
      {
        SolidBrush brush1 = new SolidBrush(Report.ItemSelectColor);
        g.FillRectangle(brush1, rc.X, rc.Y, rc.Width, rc.Height);
        fontColor.Color = Report.ItemSelectTextColor;
      }
      else if (Report.OverItem == this)
      {
        SolidBrush brush1 = new SolidBrush(Report.ItemOverColor);
        g.FillRectangle(brush1, rc.X, rc.Y, rc.Width, rc.Height);
      }

      float x = 0, cw;
      RectangleF rcColumn = rc;

      for (int i = 0; i < Report.Header.Columns.Count; i++)
      {
        cw = Report.Header.Columns[i].width;
        rcColumn = rc;
        rcColumn.X = rc.X + x;
        rcColumn.Width = cw;

        switch (Report.Header.Columns[i].id)
        {
          case 10:
            // Code is centered in its column; the name below is left aligned, with a null name
            // drawn as empty text.
            format.Alignment = StringAlignment.Center;
            g.DrawString(this.Symptom.ucode, font, fontColor, rcColumn, format);
            break;

          case 20:
            format.Alignment = StringAlignment.Near;
            String sText = this.Symptom.symptom ?? "";
            g.DrawString(sText, font, fontColor, rcColumn, format);
            break;
        }

        x += cw;
      }

      Pen linePen = new Pen(Color.FromArgb(230, 230, 230));
      g.DrawLine(linePen, rc.X, rc.Bottom, rc.X + x, rc.Bottom);
    }
  }
}
