/*
 * Draws one treatment row in a chart record list and writes that treatment's name into a form
 * field. The parent report item assigns Treatment and the shared context, then calls CalcBounds to
 * get the vertical step it stacks rows by, and calls _Render on each paint. CheckItemWidthOver
 * tells the parent whether the name overflows its column so a tooltip can be shown. OnMapping puts
 * the name into an editor field of group 64.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using NorlaDor.Ysr.Model;
using NorlaDor.Control;

namespace FForm
{
    public class FormChartItemTreatment : FormChartItem
    {
        public FormChartItemTreatment()
        {
        }

        public UBPatientTreatment Treatment { get; set; }
        /// <summary>
        /// Extra text drawn under the row; CalcBounds resets it to empty at the start of every
        /// call, before the height is worked out.
        /// </summary>
        protected String Result { get; set; }

        /// <summary>
        /// Sets the row's own bounds height and returns the step the parent adds before placing the
        /// next row. Every branch gives a bounds height of 34. Lab rows return 30, so in
        /// RefreshLayout a lab row at y 0 puts the next row at y 30 while its own bounds still
        /// reach 34.
        /// </summary>
        public override float CalcBounds()
        {
            float h = 0;
            Result = "";
            

            switch(Treatment.ItemCode)
            {
                case TreatementType.food:
                case TreatementType.drug:
                case TreatementType.injection:
                case TreatementType.anesthesia:
                    #region
                    rcBounds.Height = 34;
                    h = 34f;
                    #endregion
                    break;

                case TreatementType.radiology:
                    #region
                    rcBounds.Height = 34;
                    h = 34f;
                    #endregion
                    break;

                case TreatementType.physioTherapy:
                case TreatementType.psychoTherapy:
                case TreatementType.material:
                    #region
                    rcBounds.Height = 34;
                    h = 34f;
                    #endregion
                    break;

                case TreatementType.lab:
                    #region
                    rcBounds.Height = 34;
                    h = 30f;
                    #endregion
                    break;

                case TreatementType.surgery:
                case TreatementType.procedure:
                    #region
                    rcBounds.Height = 34;
                    h = 34f;
                    #endregion
                    break;

                default:
                    #region
                    rcBounds.Height = 34;
                    h = 34f;
                    #endregion
                    break;
            }

            // When Result holds text, its wrapped height is measured at the name column width (row
            // width less 85). That height plus 20 is added both to the returned step and to the
            // bounds height.
            if (string.IsNullOrEmpty(Result) == false)
            {
                SizeF size;
                using (Graphics g = Graphics.FromHwnd(Cursor.Wnd.Handle))
                using (Font ft = new Font("맑은 고딕", 9))
                    size = g.MeasureString(Result, ft, (int)(rcBounds.Width - 85));


                h += size.Height + 20;
                rcBounds.Height += size.Height + 20;
            }

            return h;
        }

        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            // Bounds are in layout units; ConvertToScreen applies the scroll offset and zoom
            // before anything is drawn.
            RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);
            RectangleF rcLeft = rc;
            rcLeft.Width = 4;
            // A 4 wide colour strip runs down the left edge, and lab treatments get a different
            // colour from other kinds.
            SolidBrush brLeft = new SolidBrush(Color.FromArgb(211, 232, 200));

            if (Treatment.IsLab)
            {
                brLeft.Color = Color.FromArgb(253, 246, 216);
            }

            g.FillRectangle(brLeft, rcLeft);

            // The code column is 70 wide, starts 8 in from the left and holds one line, cut with
            // an ellipsis when too long. The display code is used whenever it is non-empty;
            // otherwise trcode is shown.
            RectangleF rcCode = rc;
            rcCode.X += 8;
            rcCode.Width = 70;
            rcCode.Height = 34;
            Font ftCode = new Font("맑은 고딕", 9);
            SolidBrush brCode = new SolidBrush(Color.FromArgb(34, 34, 34));
            StringFormat fmCode = new StringFormat();
            fmCode.Alignment = StringAlignment.Near;
            fmCode.LineAlignment = StringAlignment.Center;
            fmCode.FormatFlags = StringFormatFlags.NoWrap;
            fmCode.Trimming = StringTrimming.EllipsisCharacter;
            if (String.IsNullOrEmpty(Treatment.faceCode))
            {
                g.DrawString(Treatment.trcode, ftCode, brCode, rcCode, fmCode);
            }
            else
            {
                g.DrawString(Treatment.faceCode, ftCode, brCode, rcCode, fmCode);
            }

            // The name column starts right after the code column and is the row width less 85, the
            // same width CheckItemWidthOver measures against. RenderSearchArea receives the name
            // before the name itself is drawn.
            rcCode.X += 70;
            rcCode.Width = width - 85;
            String kname = Treatment.kname == null ? "" : Treatment.kname;
            RenderSearchArea(g, kname, ftCode, rcCode);
            g.DrawString(Treatment.kname == null ? "" : Treatment.kname, ftCode, brCode, rcCode, fmCode);

            if (String.IsNullOrEmpty(Result) == false)
            {
                // Result text sits 30 below the row top, in the extra height CalcBounds added for
                // it.
                rcCode.Y += 30;
                rcCode.Height = rcBounds.Height - 30;
                StringFormat fmOpinion = new StringFormat();
                fmOpinion.LineAlignment = StringAlignment.Center;
                g.DrawString(Result, ftCode, brCode, rcCode, fmOpinion);
            }

            // A thin separator is drawn along the bottom of the row.
            Pen pn = new Pen(Color.FromArgb(224, 227, 232));
            g.DrawLine(pn, rc.X, rc.Bottom, rc.Right, rc.Bottom);
        }

        /// <summary>
        /// Returns without writing anything when the work document is marked Invalid. Only group 64
        /// is handled; fields of other groups are left untouched.
        /// </summary>
        protected override void OnMapping(int fieldIndex, int fieldID, int groupID, int fieldOption)
        {
            if (Model.WorkDocument != null)
            {
                if (Model.WorkDocument.RecordType == DocumentRecordType.Invalid)
                {
                    return;
                }
            }

            if (groupID == 64)
            {
                // Appends the treatment name to what the field already holds, one name per line.
                // For example, "A" becomes "A\nName". "A\n" splits into "A" and "", so no second
                // newline is added and the result is "A\nName". An empty field becomes just
                // "Name".
                String str = Model.Mapper.Editor.GetFieldData(fieldIndex);
                if (String.IsNullOrEmpty(str))
                {
                    str = Treatment.kname;
                }
                else
                {
                    String[] lines = str.Split('\n');
                    if (lines != null && lines.Length > 0)
                    {
                        if (String.IsNullOrEmpty(lines[lines.Length - 1]))
                        {
                            str = str + Treatment.kname;
                        }
                        else
                        {
                            str = str + "\n" + Treatment.kname;
                        }
                    }
                    else
                    {
                        str = str + "\n" + Treatment.kname;
                    }
                }
                
                // Bit 128 of fieldOption switches from appending to replacing, so the field gets
                // the name alone.
                if ((fieldOption & 128) == 128)
                {
                    Model.Mapper.Editor.SetFieldData(fieldIndex, Treatment.kname, fieldOption);
                }
                else
                {
                    Model.Mapper.Editor.SetFieldData(fieldIndex, str, fieldOption);
                }
            }
        }

        public override string ToString()
        {
            return Treatment.kname == null ? "" : Treatment.kname;
        }

        /// <summary>
        /// Measures the name on one unwrapped line and reports whether it is wider than the name
        /// column (row width less 85). The parent stores the result to decide whether to show a
        /// tooltip.
        /// </summary>
        public override bool CheckItemWidthOver(Graphics g, RectangleF rc)
        {
            String kname = Treatment.kname == null ? "" : Treatment.kname;
            Font ftCode = new Font("맑은 고딕", 9);
            SizeF size = g.MeasureString(kname, ftCode);
            if (size.Width > width - 85)
            {
                return true;
            }

            return false;
        }
    }
}
