/*
 * Draws one diagnosis row of a chart report and copies that diagnosis into the editor when the row
 * is mapped onto a field. The row has a fixed height, a tinted 4-pixel strip, a 70-pixel code
 * column and a name column showing the Korean name with the English name in parentheses. OnMapping
 * sends diagnosis-group fields to the mapper's disease list and appends the Korean name to
 * Shut-group text fields. CheckItemWidthOver lets callers detect when the name overflows its
 * column.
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

	public class FormChartItemDisease : FormChartItem
	{
		public UBPatientDisease Disease { get; set; }

		public FormChartItemDisease() : base()
		{

		}

		public override float CalcBounds()
		{
			// The height is fixed rather than measured, so it matches the report's default item
			// height of 34. Long text does not grow the row; the NoWrap and ellipsis settings in
			// _Render cut it off instead.
			rcBounds.Height = 34;
			return 34;
		}

		protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
		{
			RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);

			RectangleF rcColor = rc;
			rcColor.Width = 4;
			SolidBrush brColor = new SolidBrush(Color.FromArgb(250, 230, 240));
			g.FillRectangle(brColor, rcColor);

			RectangleF rcId = rc;
			rcId.X += 8;
			rcId.Width = 70;
			Font font = new Font("맑은 고딕", 9);
			SolidBrush brText = new SolidBrush(Color.FromArgb(34, 34, 34));
			StringFormat fmt = new StringFormat();
			fmt.Alignment = StringAlignment.Near;
			fmt.LineAlignment = StringAlignment.Center;
			fmt.FormatFlags = StringFormatFlags.NoWrap;
			fmt.Trimming = StringTrimming.EllipsisCharacter;

			//텍스트 그리기 코드
			g.DrawString(Disease.disCode, font, brText, rcId, fmt);

			RectangleF rcName = rc;
			rcName.X += 70 + 8;
			// This is the width left after the 8-pixel indent, the 70-pixel code column and a
			// 7-pixel right margin. For a width of 300 it gives 215; CheckItemWidthOver uses the
			// same 85-pixel total.
			rcName.Width = width - (8 + 70 + 7);
			string text = Disease.kname + " (" + Disease.ename + ")";

			//검색어 강조
			this.RenderSearchArea(g, text, font, rcName);

			//텍스트 그리기 코드
			g.DrawString(Disease.kname + " (" + Disease.ename + ")", font, brText, rcName, fmt);

			Pen penOutline = new Pen(Color.FromArgb(224, 227, 232));
			g.DrawLine(penOutline, rc.X, rc.Bottom, rc.Right, rc.Bottom);
		}

		protected override void OnMapping(int fieldIndex, int fieldID, int groupID, int fieldOption)
		{
			// Nothing is mapped while the working document is of Record type.
			if (Model.WorkDocument != null && Model.WorkDocument.RecordType == NorlaDor.EN.UBDocType.Record)
				return;

			if (groupID == (int)UBEditor.DataGroupID.Diagnosis)
			{
				// Diagnosis-group fields get the code and both names through the mapper rather
				// than as plain text.
				Model.Mapper.AppendDisease(fieldIndex, Disease.disCode, Disease.kname, Disease.ename, 0);	
			}
			else if (groupID == (int)UBEditor.DataGroupID.Shut)
			{
				string strPhen = Model.Mapper.Editor.GetFieldData(fieldIndex);

				if (string.IsNullOrEmpty(strPhen))
					strPhen = Disease.kname;
				else
				{
					// The name goes on a new line unless the existing text already ends with a
					// line break. "A" becomes "A\nB", and "A\n" also becomes "A\nB".
					string[] strItems = strPhen.Split('\n');
					if (strItems.Length <= 0)
						strPhen += "\n" + Disease.kname;
					else
					{
						if (string.IsNullOrEmpty(strItems[strItems.Length - 1]))
							strPhen += Disease.kname;
						else
							strPhen += "\n" + Disease.kname;
					}
				}
				// With the EtcText flag set, the field is overwritten with the name alone and the
				// text built above is dropped.
				if ((fieldOption & (int)NorlaDor.Ysr.WinControl.UBEditorCtrl.FieldOption.EtcText) == (int)NorlaDor.Ysr.WinControl.UBEditorCtrl.FieldOption.EtcText)
				{
					Model.Mapper.Editor.SetFieldData(fieldIndex, Disease.kname, fieldOption);
				}
				else
				{
					Model.Mapper.Editor.SetFieldData(fieldIndex, strPhen, fieldOption);
				}
			}
		}

		public override string ToString()
		{
			return Disease.kname + " (" + Disease.ename + ")";
		}

		public override bool CheckItemWidthOver(Graphics g, RectangleF rc)
		{
			string text = Disease.kname + " (" + Disease.ename + ")";
			Font font = new Font("맑은 고딕", 9);
			SizeF sizeCheck = g.MeasureString(text, font);
			// Returns true when the name, measured on one line, is wider than the name column. For
			// example, a 230-pixel measurement against a width of 300 (limit 215) returns true.
			if (sizeCheck.Width > width - 85)
			{
				return true;
			}

			return false;

		}
	}
}
