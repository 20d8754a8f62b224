/*
 * Draws one symptom row of a chart report from the record's symptom text and appends that text to
 * Shut-group editor fields when mapped. Its height is measured from the wrapped text each time
 * layout is refreshed. The row shows a tinted strip, the search highlight, the text and a
 * separator.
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

	public class FormChartItemSymptom : FormChartItem
	{
		public FormChartItemSymptom()
			: base()
		{

		}

		protected override void RefreshLayout()
		{
			// Bounds are recomputed on every layout refresh, which keeps the height in step with
			// width changes, since the wrap width comes from rcBounds.
			CalcBounds();
		}
		public override float CalcBounds()
		{
			SizeF szBounds;
			using (Graphics g = Graphics.FromHwnd(Main.WndHandle))
			using (Font font = new Font("맑은 고딕", 9))
				szBounds = g.MeasureString(Data.phenom, font, (int)(rcBounds.Width - 35));
			// The height is the measured text plus 10 pixels with no minimum. A single 16-pixel
			// line gives a 26-pixel row, shorter than the report's default 34.
			rcBounds.Height = szBounds.Height + 10;
			return rcBounds.Height;
		}

		protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
		{
			RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);

			RectangleF rcColor = rc;
			rcColor.Width = 4;
			SolidBrush brColor = new SolidBrush(Color.FromArgb(252, 216, 204));
			g.FillRectangle(brColor, rcColor);

			RectangleF rcId = rc;
			rcId.X += 8;
			rcId.Width = width - 20;
			Font font = new Font("맑은 고딕", 9);
			SolidBrush brText = new SolidBrush(Color.FromArgb(34, 34, 34));
			// The search highlight is painted before the text so the glyphs are drawn over it.
			this.RenderSearchArea(g, Data.phenom, font, rcId);
			StringFormat fmt = new StringFormat();
			fmt.Alignment = StringAlignment.Near;
			fmt.LineAlignment = StringAlignment.Center;

			//텍스트 그리기 코드
			g.DrawString(Data.phenom, font, brText, rcId, fmt);

			Pen penOutline = new Pen(Color.FromArgb(224, 227, 232));
			g.DrawLine(penOutline, rc.X, rc.Bottom, rc.Right, rc.Bottom);
		}

		protected override void OnMapping(int fieldIndex, int fieldID, int groupID, int fieldOption)
		{
			if (groupID == (int)UBEditor.DataGroupID.Shut)
			{
				string strPhen = Model.Mapper.Editor.GetFieldData(fieldIndex);

				if (string.IsNullOrEmpty(strPhen))
					strPhen = Data.phenom;
				else
				{
					// This is the same join rule as the other chart rows: a newline is inserted
					// unless the current field text already ends in one.
					string[] strItems = strPhen.Split('\n');
					if (strItems.Length <= 0)
						strPhen += "\n" + Data.phenom;
					else
					{
						if (string.IsNullOrEmpty(strItems[strItems.Length - 1]))
							strPhen += Data.phenom;
						else
							strPhen += "\n" + Data.phenom;
					}
				}

				// EtcText fields get only this symptom text, not the accumulated list.
				if ((fieldOption & (int)NorlaDor.Ysr.WinControl.UBEditorCtrl.FieldOption.EtcText) == (int)NorlaDor.Ysr.WinControl.UBEditorCtrl.FieldOption.EtcText)
				{
					Model.Mapper.Editor.SetFieldData(fieldIndex, Data.phenom, fieldOption);
				}
				else
				{
					Model.Mapper.Editor.SetFieldData(fieldIndex, strPhen, fieldOption);
				}
			}
		}
	}
}
