/*
 * A report row for one document type in the category tree, drawn as an indented L-shaped branch
 * mark followed by the type name. It reports itself through IFormDocItem as item kind 2 and takes
 * its category and type codes from Type. CategoryName is set from outside and is only used to
 * build the label that GetCategory returns. Nothing is drawn until both Type and the owning Report
 * are set.
 */
using System;
using System.Drawing;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
	public class FormDocTypeItem : UBCtrlReportItem, IFormDocItem
	{
		//----------------------------------------------------------------------------------------------
		//생성자
		//----------------------------------------------------------------------------------------------
		public FormDocTypeItem()
		{
		}

		public int GetDocItemType()
		{
			// Every type row returns the same kind value, and callers branch on it through
			// IFormDocItem.
			return 2;
		}

		public string GetCategoryCode()
		{
			return Type.CategoryID;
		}

		public string GetDocTypeCode()
		{
			return Type.DocumentTypeID;
		}

		public void Select()
		{
		}

		public string CategoryName { get; set; }

		// 표시할 카테고리
		public string GetCategory()
		{
			// For example, CategoryName "A" and Type.Name "B" give "A/B"; a null CategoryName
			// gives "/B" because concatenation treats null as empty.
			return CategoryName + "/" + Type.Name;
		}

		public UBDocumentTypeData Type { get; set; }

		//----------------------------------------------------------------------------------------------
		protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
		{
			if (Type == null || Report == null) return;

			Font font = new Font(Report.ItemFont, Report.ItemFontSize);
			SolidBrush fontBrush = new SolidBrush(Report.ItemFontColor);
			var format = new StringFormat();

			// 전체 문서
			RectangleF rc = new RectangleF(0f, 0f, Report.Columns[0].width, Report.ItemHeight);
			rc = ConvertToScreen(rc, left, top, cursor.ZoomFactor);
			SolidBrush br = new SolidBrush(Report.BackColor);
			// The background covers only the first column and leaves the bottom pixel row
			// unpainted, while the selected and hover fills below cover the full height.
			g.FillRectangle(br, rc.X, rc.Y, rc.Width, rc.Height - 1);

			Pen pen = new Pen(Report.ItemFontColor);

			// Selection takes precedence over hover: a selected row gets the select fill, and its
			// text and branch mark switch to the select text color.
			if (Report.SelectedItem == this)
			{
				SolidBrush selecBr = new SolidBrush(Report.ItemSelectColor);
				g.FillRectangle(selecBr, rc.X, rc.Y, rc.Width, rc.Height);
				fontBrush.Color = Report.ItemSelectTextColor;

				pen.Color = Report.ItemSelectTextColor;
			}
			else
			if (Report.OverItem == this)
			{
				SolidBrush overBr = new SolidBrush(Report.ItemOverColor);
				g.FillRectangle(overBr, rc.X, rc.Y, rc.Width, rc.Height);
			}

			RectangleF backRc = rc;

			backRc.X += 32.0f;

			// The branch mark sits 32 units in, with a vertical stroke from 5 above to 2 below the
			// row's middle and an 8-unit horizontal stroke at its foot.
			float pClear = backRc.Y + backRc.Height / 2;
			g.DrawLine(pen, backRc.X, pClear - 5, backRc.X, pClear + 2);
			g.DrawLine(pen, backRc.X, pClear + 2, backRc.X+8,pClear + 2);

			// The text starts 44 units in (32 plus 12), past the branch mark, and its width
			// shrinks by the same amount so it stays inside the column.
			rc.X += (32.0f+12.0f);
			rc.Width -= (32.0f + 12.0f);

			// 텍스트
			format.LineAlignment = StringAlignment.Center;
			format.Alignment = StringAlignment.Near;
			g.DrawString(Type.Name, font, fontBrush, rc, format);
		}
	}
}
