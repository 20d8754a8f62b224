/*
 * One row of the patient search list. It holds the Patient record and two derived keys,
 * SortChartNo and Regi, that FormSearchPatientReport.Sort compares. _Render maps the row to screen
 * space with zoom and paints the selection or hover background. DrawItem then walks the header
 * columns left to right, draws the field for each known column id, and draws a separator line
 * under them.
 */
using System;
using NorlaDor.Ysr.Model;
using System.Drawing;
using NorlaDor.Control;
using NorlaDor.Ysr;
using System.Windows.Forms;

namespace FForm
{
    /// <summary>
    /// 수진자 검색 항목
    /// </summary>
    public class FormSearchPatientReportItem : UBCtrlReportItem
    {
        /// <summary>
        /// 생성자
        /// </summary>
        #region FormSearchPatientReportItem

        public FormSearchPatientReportItem()
            : base()
        {
        }

        #endregion

        /// <summary>
        /// The patient this row shows. While it is null, _Render draws nothing.
        /// </summary>
        public UBPatientData Patient { get; set; }

        public string SortChartNo
        {
            get
            {
                // 정렬을 위해 차트번호 앞에 공백을 채워 12자리로 맞춤
                string str = "            " + Patient.cno;
                // Keeps the last 12 characters. For example, "123" becomes nine spaces followed by
                // "123", so numeric chart numbers compare like numbers. A number longer than 12
                // keeps only its last 12 characters, and a null cno gives 12 spaces.
                return str.Substring(str.Length - 12, 12);
            }
        }

        public string Regi
        {
            get
            {
                // Sorting uses the full RegiNum, while the cell shows MaskRegiNum.
                return Patient.RegiNum;
            }
        }
        /// <summary>
        /// 항목을 그리기
        /// </summary>
        /// <param name="g"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="cursor"></param>
        #region _Render

        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            if (Report == null || Patient == null) return;

            SolidBrush fontColor = new SolidBrush(Report.ItemFontColor);

            // The rectangle spans ItemWidth and the report's row height and is converted with the
            // cursor's zoom.
            RectangleF rc = new RectangleF(0, 0, ItemWidth, Report.ItemHeight);
            rc = ConvertToScreen(rc, left, top, cursor.ZoomFactor);

            SolidBrush borderColor = new SolidBrush(Color.FromArgb(255, 255, 255));

            #region 항목 배경 그리기
            // Selection takes precedence over hover. A selected row also switches the text brush
            // that every column below uses.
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

            DrawItem(g, rc, fontColor);
        }
        #endregion

        /// <summary>
        /// 내용그리기
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rc"></param>
        /// <param name="fontColor"></param>
        #region DrawItem
        protected virtual void DrawItem(Graphics g, RectangleF rc, Brush fontColor)
        {
            Font font = new Font(Report.ItemFont, Report.ItemFontSize);
            Font boldFont = new Font(Report.ItemFont, Report.ItemFontSize, FontStyle.Bold);
            // One format is shared by all columns, so each case sets Alignment itself; otherwise
            // the previous column's alignment would carry over.
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Near;
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Trimming = StringTrimming.EllipsisCharacter;

            float posStart = 0;
            RectangleF rcCol = rc;
            // posStart adds up the header widths so each column starts where the previous one
            // ended.
            for (int i = 0; i < Report.Header.Columns.Count; i++)
            {
                float size = Report.Header.Columns[i].width;
                rcCol = rc;
                rcCol.X = rc.X + posStart;
                rcCol.Width = size;

                // Columns are matched by id. An unknown id still takes its width but gets no text.
                switch (Report.Header.Columns[i].id)
                {
                    case 10: // 차트번호
                        format.Alignment = StringAlignment.Center;
                        g.DrawString(Patient.ChartNo, font, fontColor, rcCol, format);
                        break;

                    case 20:
                        // 성명
                        format.Alignment = StringAlignment.Near;
                        g.DrawString(Patient.patient, font, fontColor, rcCol, format);
                        break;

                    case 30:
                        // 성별
                        format.Alignment = StringAlignment.Center;
                        g.DrawString(Patient.Sex, font, fontColor, rcCol, format);
                        break;
                        
                    case 40:
                        // 나이 
                        format.Alignment = StringAlignment.Center;
                        // An empty age draws nothing. Otherwise "세" is appended unless it is
                        // already there, so "34" is drawn as "34세".
                        if (!String.IsNullOrEmpty(Patient.Age))
                        {
                            if (Patient.Age.IndexOf("세") == -1)
                            {
                                g.DrawString(Patient.Age + "세", font, fontColor, rcCol, format);
                            }
                            else
                            {
                                g.DrawString(Patient.Age, font, fontColor, rcCol, format);
                            }
                        }
                        break;

                    case 50:
                        // 보험
                        format.Alignment = StringAlignment.Center;
                        g.DrawString(Patient.Insurance, font, fontColor, rcCol, format);
                        break;

                    case 60:
                        // 연락처
                        format.Alignment = StringAlignment.Center;
                        g.DrawString(Patient.tel2, font, fontColor, rcCol, format);
                        break;

                    case 70: // 주민번호
                        format.Alignment = StringAlignment.Near;
                        g.DrawString(Patient.MaskRegiNum, font, fontColor, rcCol, format);
                        break;

                    case 80: // 최종내원일
                        string strDateTime = Patient.lastVisit;

                        format.Alignment = StringAlignment.Center;

                        // lastVisit is parsed and drawn as a short date in the current culture. A
                        // value that does not parse leaves the cell blank because the exception is
                        // caught and ignored.
                        try
                        {
                            if (!String.IsNullOrEmpty(strDateTime))
                            {
                                DateTime date = DateTime.Parse(strDateTime);
                                g.DrawString(date.ToShortDateString(), font, fontColor, rcCol, format);
                            }
                        }
                        catch (Exception)
                        {
                        }
                        break;
                }
                posStart += size;
            }

            Pen pen = new Pen(Color.FromArgb(230, 230, 230));
            // The separator spans only the summed column widths.
            g.DrawLine(pen, rc.X, rc.Bottom, rc.X + posStart, rc.Bottom);
        }
        #endregion
    }
}
