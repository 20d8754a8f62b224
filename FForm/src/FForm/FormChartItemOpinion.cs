/*
 * Draws one opinion row of a chart report from the record's opinion text and appends that text to
 * a Shut-group editor field when the row is mapped. The row height follows the wrapped text,
 * measured with a Graphics obtained from Main.WndHandle. _Render draws a blue 4-pixel strip, the
 * search highlight, the wrapped text and a bottom separator line. OnMapping uses the same
 * append-or-replace rule as the symptom and disease rows.
 */
namespace FForm
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    using NorlaDor.Control;
    using NorlaDor.Ysr;
    using NorlaDor.Ysr.Model;

    using UBEditor = NorlaDor.Ysr.WinControl.UBEditorCtrl;

    public class FormChartItemOpinion : FormChartItem
    {
        public FormChartItemOpinion()
            : base()
        {

        }

        public override float CalcBounds()
        {
            using (Graphics g = Graphics.FromHwnd(Main.WndHandle))
            using (Font font = new Font("맑은 고딕", 9))
            {
                // The text is wrapped to the row width minus 35 pixels, so the measured height
                // grows with the number of wrapped lines.
                SizeF szBounds = g.MeasureString(Data.shut, font, (int)(rcBounds.Width - 35));
                // Adds 15 pixels of padding but never goes below 34, the report's default item
                // height. A measured 16 gives 34, and a measured 48 gives 63.
                rcBounds.Height = Math.Max(szBounds.Height + 15, 34);
            }
            return rcBounds.Height;
        }

        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);
            
            RectangleF rcColor = rc;
            rcColor.Width = 4;
            SolidBrush brColor = new SolidBrush(Color.FromArgb(218, 233, 252));
            g.FillRectangle(brColor, rcColor);

            RectangleF rcId = rc;
            rcId.X += 8;
            // No NoWrap flag is set, so the opinion wraps inside this width, which is 20 pixels
            // narrower than the row.
            rcId.Width = width - 20;
            Font font = new Font("맑은 고딕", 9);
            SolidBrush brText = new SolidBrush(Color.FromArgb(34, 34, 34));
            StringFormat fmt = new StringFormat();
            fmt.Alignment = StringAlignment.Near;
            fmt.LineAlignment = StringAlignment.Center;

            //검색어 강조
            string strSearchText = Data.shut;
            // The highlight is painted before the text so the glyphs are drawn on top of it.
            this.RenderSearchArea(g, strSearchText, font, rcId);

            //텍스트 그리기 코드
            g.DrawString(Data.shut, font, brText, rcId, fmt);

            Pen penOutline = new Pen(Color.FromArgb(224, 227, 232));
            g.DrawLine(penOutline, rc.X, rc.Bottom, rc.Right, rc.Bottom);
        }

        protected override void OnMapping(int fieldIndex, int fieldID, int groupID, int fieldOption)
        {
            if (groupID == (int)UBEditor.DataGroupID.Shut)
            {
                string strShut = Model.Mapper.Editor.GetFieldData(fieldIndex);

				if (string.IsNullOrEmpty(strShut))
                    strShut = Data.shut;
                else
                {
                    // A line break goes before the opinion unless the field already ends with one.
                    // "a" plus "b" gives "a\nb", and "a\n" plus "b" also gives "a\nb".
                    string[] strItems = strShut.Split('\n');
                    if (strItems.Length <= 0)
						strShut += "\n" + Data.shut;
                    else
                    {
                        if (string.IsNullOrEmpty(strItems[strItems.Length - 1]))
							strShut += Data.shut;
                        else
							strShut += "\n" + Data.shut;
                    }
                }

                // When the EtcText flag is set, the field receives the opinion alone and loses
                // whatever it held.
                if ((fieldOption & (int)NorlaDor.Ysr.WinControl.UBEditorCtrl.FieldOption.EtcText) == (int)NorlaDor.Ysr.WinControl.UBEditorCtrl.FieldOption.EtcText)
                {
                    Model.Mapper.Editor.SetFieldData(fieldIndex, Data.shut, fieldOption);
                }
                else
                {
                    Model.Mapper.Editor.SetFieldData(fieldIndex, strShut, fieldOption);
                }
            }
        }
    }
}
