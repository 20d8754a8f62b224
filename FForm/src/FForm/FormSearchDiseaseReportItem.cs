/*
 * Draws one row of the disease-code search list, with a code column and a name column that joins
 * the Korean and English names. _Render returns early when there is no report or disease.
 * Otherwise it maps the item's local rectangle to screen coordinates using the cursor's zoom and
 * passes it to DrawItem. DrawItem paints the selection or hover background, walks the header
 * columns left to right while adding up their widths, and draws text for column ids 10 and 20. It
 * finishes with a light separator line under the columns it drew.
 */
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
    /// <summary>
    /// 환자진단코드 검색 항목
    /// </summary>
    public class FormSearchDiseaseReportItem : UBCtrlReportItem
    {
        /// <summary>
        /// 생성자
        /// </summary>
        #region FormSearchDiseaseReportItem

        public FormSearchDiseaseReportItem() : base()
        {
        }

        #endregion

        /// <summary>
        /// The disease this row shows; while it is null, _Render draws nothing.
        /// </summary>
        public UBPatientDisease Disease { get; set; }

        /// <summary>
        /// 항목 그리기
        /// </summary>
        /// <param name="g"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="cursor"></param>
        #region _Render
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            if (Report == null || Disease == null) return;

            SolidBrush fontColor = new SolidBrush(Report.ItemFontColor);

            RectangleF rc = new RectangleF(0, 0, width, Report.ItemHeight);
            // The rectangle is built in item-local coordinates, at origin 0,0 with the item's
            // width and the report's row height, and only then converted to screen space with the
            // zoom factor.
            rc = ConvertToScreen(rc, left, top, cursor.ZoomFactor);

            DrawItem(g, rc, fontColor);
        }
        #endregion

        /// <summary>
        /// 항목 그리기
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rc"></param>
        /// <param name="fontColor"></param>
        #region DrawItem
        protected virtual void DrawItem(Graphics g, RectangleF rc, SolidBrush fontColor)
        {
            Font font = new Font(Report.ItemFont, Report.ItemFontSize);
            
            StringFormat format = new StringFormat();
            SolidBrush borderColor = new SolidBrush(Color.FromArgb(255, 255, 255));

            #region 항목 배경 그리기

            RectangleF rcSub = rc;
            // From here on, the background and the column walk use ItemWidth instead of the width
            // that _Render built the rectangle with.
            rc.Width = ItemWidth;
            rcSub.X += Report.Header.Columns[0].width;
            rcSub.Width = rc.Width - Report.Header.Columns[0].width;
            rcSub.Inflate(-3, 0);


            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Near;
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Trimming = StringTrimming.EllipsisCharacter;

            // Selection takes precedence over hover. A selected row also switches the shared text
            // brush to the select text color, so every column drawn below uses it.
            if (Report.SelectedItem == this)
            {
                SolidBrush bg = new SolidBrush(Report.ItemSelectColor);
                g.FillRectangle(bg, rc.X, rc.Y, rc.Width, rc.Height);
                fontColor.Color = Report.ItemSelectTextColor;
            }
            else if (Report.OverItem == this)
            {
                SolidBrush bg = new SolidBrush(Report.ItemOverColor);
                g.FillRectangle(bg, rc.X, rc.Y, rc.Width, rc.Height);
            }
            #endregion

            // posStart adds up the column widths so each column starts where the previous one
            // ended. For example, widths 80 and 200 put column two at rc.X+80 and end the
            // separator at rc.X+280.
            float posStart = 0;
            RectangleF rcCol = rc;
            for (int i = 0; i < Report.Header.Columns.Count; i++)
            {
                float size = Report.Header.Columns[i].width;
                rcCol = rc;
                rcCol.X = rc.X + posStart;
                rcCol.Width = size;

                // Columns are matched by id rather than position. Any id other than 10 or 20 still
                // takes up its width but gets no text.
                switch (Report.Header.Columns[i].id)
                {
                    // 코드
                    case 10:
                        format.Alignment = StringAlignment.Center;
                        g.DrawString(Disease.disCode, font, fontColor, rcCol, format);
                        break;
                    // 명칭
                    case 20:
                        format.Alignment = StringAlignment.Near;
                        string strName;
                        // IsHan chooses which name leads: true gives "kname(ename)", false gives
                        // "ename(kname)". The cast requires Report to be a
                        // FormSearchDiseaseReport.
                        if (((FormSearchDiseaseReport)Report).IsHan == true)
                        {
                            strName = Disease.kname + "(" + Disease.ename + ")";
                        }
                        else
                        {
                            strName = Disease.ename + "(" + Disease.kname + ")";
                        }
                        g.DrawString(strName, font, fontColor, rcCol, format);
                        break;
                }
                posStart += size;
            }

            Pen pen = new Pen(Color.FromArgb(230, 230, 230));
            // The separator spans only the summed column widths, not the full ItemWidth.
            g.DrawLine(pen, rc.X, rc.Bottom, rc.X + posStart, rc.Bottom);
        }
        #endregion
    }
}
