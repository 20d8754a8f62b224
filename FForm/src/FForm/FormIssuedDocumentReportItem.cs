/*
 * Draws one row of the issued-document list. _Render paints the selection or hover background and
 * picks the text colour. DrawItem then writes each column's value from Data into the slice of the
 * row given by the header's column widths and draws a separator under the row. Nothing is drawn
 * until both Report and Data are set.
 */
namespace FForm;
using System;
using System.Drawing;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

public class FormIssuedDocumentReportItem : UBCtrlReportItem
{
    public FormIssuedDocumentReportItem()
    {
    }

    public FormModel Model { get; set; }
    public UBDocRecordData Data { get; set; }

    protected override void _Render(System.Drawing.Graphics g, float left, float top, UBCursor cursor)
    {
        if (Report == null) return;
        if (Data == null) return;

        SolidBrush fontColor = new SolidBrush(Report.ItemFontColor);

        // The row rectangle is built in report units and converted to screen coordinates using the
        // cursor's zoom factor.
        RectangleF rc = new RectangleF(0, 0, ItemWidth, Report.ItemHeight);
        rc = ConvertToScreen(rc, left, top, cursor.ZoomFactor);

        // A selected row gets the select background and the select text colour; a hovered row gets
        // only the hover background.
        if (Report.SelectedItem == this)
        {
            SolidBrush sb = new SolidBrush(Report.ItemSelectColor);
            g.FillRectangle(sb, rc.X, rc.Y, rc.Width, rc.Height);

            fontColor.Color = Report.ItemSelectTextColor;
        }
        else if (Report.OverItem == this)
        {
            SolidBrush sb = new SolidBrush(Report.ItemOverColor);
            g.FillRectangle(sb, rc.X, rc.Y, rc.Width, rc.Height);
        }

        DrawItem(g, rc, fontColor);
    }

    protected virtual void DrawItem(Graphics g, RectangleF rc, Brush fontColor)
    {
        System.Drawing.Font font = new System.Drawing.Font(Report.ItemFont, Report.ItemFontSize);
        System.Drawing.Font bold = new System.Drawing.Font(Report.ItemFont, Report.ItemFontSize, FontStyle.Bold);

        StringFormat sf = new StringFormat();
        sf.LineAlignment = StringAlignment.Center;
        sf.Alignment = StringAlignment.Near;
        sf.FormatFlags = StringFormatFlags.NoWrap;
        sf.Trimming = StringTrimming.EllipsisCharacter;

        float left = 0;
        RectangleF rcText = rc;

        // left accumulates column widths, so column i starts at rc.X plus the widths of the
        // columns before it. Because the increment runs after each body, left holds the total row
        // width once the loop ends.
        for (int i = 0; i < Report.Header.Columns.Count; left += Report.Header.Columns[i].width, ++i)
        {
            float width = Report.Header.Columns[i].width;
            rcText = rc;
            rcText.X = rc.X + left;
            rcText.Width = width;

            // Columns are matched by id, not by position, so a reordered header still shows the
            // right field. An unknown id draws nothing.
            switch (Report.Header.Columns[i].id)
            {
                case 10:
                    sf.Alignment = StringAlignment.Center;
                    g.DrawString(Data.StrLastTime, font, fontColor, rcText, sf);
                    break;
                case 20:
                    sf.Alignment = StringAlignment.Center;
                    g.DrawString(Data.IssuedDocumentNo, font, fontColor, rcText, sf);
                    break;
                case 30:
                    sf.Alignment = StringAlignment.Center;
                    // Chart number here, and age and column 70 below, are drawn only when patient
                    // is non-empty. That leaves them blank for source-1 old records, whose patient
                    // is empty.
                    if (String.IsNullOrEmpty(Data.patient) == false)
                    {
                        g.DrawString(Data.ChartNo, font, fontColor, rcText, sf);
                    }
                    break;
                case 40:
                    sf.Alignment = StringAlignment.Center;
                    g.DrawString(Data.patient, font, fontColor, rcText, sf);
                    break;
                case 50:
                    sf.Alignment = StringAlignment.Center;
                    g.DrawString(Data.Sex, font, fontColor, rcText, sf);
                    break;
                case 60:
                    sf.Alignment = StringAlignment.Center;
                    if (String.IsNullOrEmpty(Data.patient) == false)
                    {
                        g.DrawString(Data.Age, font, fontColor, rcText, sf);
                    }   
                    break;
                case 70:
                    sf.Alignment = StringAlignment.Near;
                    if (String.IsNullOrEmpty(Data.patient) == false)
                    {
                        g.DrawString(Data.RegiNum, font, fontColor, rcText, sf);
                    }
                    break;
                case 80:
                    sf.Alignment = StringAlignment.Near;
                    g.DrawString(Data.title, font, fontColor, rcText, sf);
                    break;
                case 90:
                    sf.Alignment = StringAlignment.Center;
                    g.DrawString(Data.userID, font, fontColor, rcText, sf);
                    break;
                case 100:
                    sf.Alignment = StringAlignment.Center;

                        // A marker is drawn only for records whose RecordType is OldData.
                        if (Data.RecordType == UBCertState.OldData)
                        {
                            g.DrawString("●", font, fontColor, rcText, sf);
                        }
                    break;
            }
        }

        // The separator spans the summed column widths, which may differ from the full item width.
        Pen p = new Pen(Color.FromArgb(230, 230, 230));
        g.DrawLine(p, rc.X, rc.Bottom, rc.X + left, rc.Bottom);
    }
}
