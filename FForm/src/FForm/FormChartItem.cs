/*
 * Draws one patient record as a caption bar in a chart report and writes that record's dates or
 * diagnoses into the editor field that is currently selected. Mapping reads the current field's
 * index from Model.Mapper.Editor and derives the field ID, option and group from it. It then calls
 * the virtual OnMapping, and each caption subclass decides by field ID what to write. Rendering
 * casts Data to the outpatient or inpatient record type, so Data must hold that type at runtime.
 * SearchText is shared state that RenderSearchArea reads to highlight every match.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using NorlaDor.Control;
using NorlaDor.Ysr.Model;
using NorlaDor.Ysr.WinControl;

namespace FForm
{
	public class FormChartItem : UBControl
	{
		/// <summary>
		/// The record being shown; subclasses cast it to the outpatient or inpatient type they
		/// expect.
		/// </summary>
		public UBPatientRecordData Data { get; set; }
		public FormModel Model { get; set; }
		/// <summary>
		/// The owning report; its SelectItem is compared with this item to choose the selected
		/// background colour.
		/// </summary>
		public FormChartReportItem ChartItem { get; set; }

		public FormChartItem()
		{
		}

		/// <summary>
		/// The base version returns 30 without changing rcBounds; the overrides set rcBounds.Height
		/// and return that height.
		/// </summary>
		public virtual float CalcBounds()
		{
			return 30;
		}

		/// <summary>
		/// The return value is discarded, so layout depends only on the side effect that overrides
		/// have on rcBounds.
		/// </summary>
		protected override void RefreshLayout()
		{
			CalcBounds();
		}

		/// <summary>
		/// Returns without calling OnMapping when the work document has the new-draw record type.
		/// Otherwise the index is read first because the ID and the option are both looked up from
		/// it.
		/// </summary>
		public void Mapping()
		{
			if( Model.WorkDocument != null )
			{
				if( Model.WorkDocument.RecordType == DOCUMENT_RECORD_TYPE.DOCUMENT_RECORD_NEW_DRAW )
					return;
			}

			int fieldIndex = Model.Mapper.Editor.CurrentProperty.fieldIndex;
			int fieldID = Model.Mapper.Editor.GetFieldID(fieldIndex);
			int fieldOption = Model.Mapper.Editor.GetFieldOption(fieldIndex);
			// This group is only a starting value; OnMapping may replace it for particular field
			// IDs.
			int groupID = UBEditorCtrl.GetGroupFromFieldID( fieldID );

			OnMapping(fieldIndex, fieldID, groupID, fieldOption);
		}

		/// <summary>
		/// When this is null or empty, RenderSearchArea draws nothing.
		/// </summary>
		public string SearchText { get; set; }
		protected virtual void OnMapping(int fieldIndex, int fieldID, int groupID, int fieldOption)
		{
		}

		/// <summary>
		/// Fills a highlight behind every occurrence of SearchText in data. The occurrences are
		/// measured with a Near, Center, NoWrap, ellipsis format, so they line up only with text
		/// drawn into rc using the same font and format.
		/// </summary>
		protected void RenderSearchArea(Graphics g, string data, Font font, RectangleF rc)
		{ 
			if (string.IsNullOrEmpty(SearchText) == false)
			{
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Near;
				sf.LineAlignment = StringAlignment.Center;
				sf.FormatFlags = StringFormatFlags.NoWrap;
				sf.Trimming = StringTrimming.EllipsisCharacter;

				List<CharacterRange> list = new List<CharacterRange>();
				int pos = 0;

				while (true)
				{ 
					pos = data.IndexOf(SearchText, pos);

					if (pos == -1)
						break;

					CharacterRange cr = new CharacterRange(pos, SearchText.Length);
					list.Add(cr);

					// Advancing by one rather than by the match length also finds overlapping
					// matches; for example, "aaa" searched for "aa" gives the ranges (0,2) and
					// (1,2).
					pos++;
				}
				
				// GDI+ allows at most 32 measurable ranges in one StringFormat, so the matches
				// are measured in groups of at most 32.
				SolidBrush HighlightBrush = new SolidBrush(Color.FromArgb(252, 229, 94));
				// For example, 70 matches are measured as 32, then 32, then the last 6 (start 0,
				// 32, 64).
				for (int start = 0; start < list.Count; start += 32)
				{
					sf.SetMeasurableCharacterRanges(list.GetRange(start, Math.Min(32, list.Count - start)).ToArray());
					Region[] rects = g.MeasureCharacterRanges(data, font, rc, sf);

					if (rects != null)
					{
						for (int i = 0; i < rects.Length; i++)
						{
							g.FillRegion(HighlightBrush, rects[i]);
						}
					}
				}
			}
		}

		public virtual bool CheckItemWidthOver(Graphics g, RectangleF rc)
		{
			return false;
		}

		public override string ToString()
		{
			return "";
		}
	}

	/// <summary>
	/// Caption bar for an outpatient record; Data must be a UBPatientOutData.
	/// </summary>
	public class FormChartItemCaption : FormChartItem
	{
		public FormChartItemCaption()
		{
		}

		/// <summary>
		/// Fixed height of 34, independent of the content.
		/// </summary>
		public override float CalcBounds()
		{
			rcBounds.Height = 34;

			return 34;
		}

		protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
		{
			// The width comes from the zoomed bounds, but the height is then set to 34 whatever
			// the zoom factor.
			RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);
			rc.Height = 34;

			SolidBrush bkBrush = new SolidBrush(Color.FromArgb(224, 227, 232));
			// The selected item gets the lighter fill.
			if (ChartItem.SelectItem == this)
				bkBrush.Color = Color.FromArgb(239, 242, 248);

			g.FillRectangle(bkBrush, rc);

			Font font = new System.Drawing.Font("맑은 고딕", 10, FontStyle.Bold);

			StringFormat sf = new StringFormat();
			sf.LineAlignment = StringAlignment.Center;

			SolidBrush txtBrush = new SolidBrush(Color.FromArgb(34, 34, 34));

			// A direct cast, so a Data of another type throws InvalidCastException here.
			UBPatientOutData patient = (UBPatientOutData)Data;

			// Insets the text 8 pixels from the left edge while keeping the right edge in place.
			rc.X += 8;
			rc.Width -= 8;

			// The doctor name and ID are appended only when the record has a doctor ID.
			if (string.IsNullOrEmpty(patient.doctoruid))
			{
				g.DrawString(Data.Indate + " (외래)",
					font, txtBrush, rc, sf);
			}
			else
			{
				g.DrawString(Data.Indate + " (외래)" + " " + Data.DoctorName + "(" + patient.doctoruid + ")",
					font, txtBrush, rc, sf);
			}
		}

		protected override void OnMapping(int fieldIndex, int fieldID, int groupID, int fieldOption)
		{  
			if (Model.WorkDocument != null)
			{
				if (Model.WorkDocument.RecordType == DOCUMENT_RECORD_TYPE.DOCUMENT_RECORD_NEW_DRAW)
					return;
			}

			// For the listed field IDs the group is forced to 128, so the record's InDate is
			// written regardless of the group the editor reported.
			if (fieldID == 000003 ||			// 외래
				fieldID == 401001 ||			// 외래(Medical)
				fieldID == 401005 ||			// 외래(MTC)
				fieldID == 401010 ||			// 외래(SOAP)
				fieldID == 402015 ||			// 외래(SOAP-2023.02)
				fieldID == 501014 ||			// 외래(Checkup)
				fieldID == 601004				// 외래(진료기록)
				)
			{
				groupID = 128;
			}
			else if (fieldID == 402003 || fieldID == 402004)			// SOAP, 환자진단일
			{
				// Diagnosis fields get every disease of the record appended, and the method
				// returns without writing any date; an empty disease list adds nothing.
				for (int i = 0; i < (Data).disease.Count; i++)
				{
					Model.Mapper.AppendDisease(fieldIndex, (Data).disease[i].disCode,
						(Data).disease[i].kname, (Data).disease[i].ename, 0);
				}
				return;
			}

			if (groupID == 128)
			{
				// Group 128 overwrites the field with the InDate as a short date in the current
				// culture's format.
				Model.Mapper.Editor.SetFieldData(fieldIndex, Data.InDate.ToShortDateString(), fieldOption);
			}
			else if (groupID == 64)
			{
				// Group 64 accumulates dates. An empty field receives the date; option bit 128
				// replaces the existing text; otherwise the date is appended after a comma, so
				// "D1" becomes "D1,D2".
				string curData = Model.Mapper.Editor.GetFieldData(fieldIndex);

				if (string.IsNullOrEmpty(curData))
					curData = Data.InDate.ToShortDateString();
				else
				{
					if ((fieldOption & 128) == 128)
					{
						curData = Data.InDate.ToShortDateString();
					}
					else
					{
						curData += "," + Data.InDate.ToShortDateString();
					}
				}

				Model.Mapper.Editor.SetFieldData(fieldIndex, curData, fieldOption);
			}
		}
	}

	/// <summary>
	/// Caption bar for an inpatient record; its text is left-aligned and shows Indate with the
	/// doctor, and Data must be a UBPatientInData.
	/// </summary>
	public class FormChartItemCaptionInPartient1 : FormChartItem
	{
		public FormChartItemCaptionInPartient1()
		{
			
		}

		public override float CalcBounds()
		{
			rcBounds.Height = 34;
			return 34;
		}

		protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
		{
			Font font = new System.Drawing.Font("맑은 고딕", 10, FontStyle.Bold);

			StringFormat sf = new StringFormat();
			sf.LineAlignment = StringAlignment.Center;

			SolidBrush txtBrush = new SolidBrush(Color.FromArgb(34, 34, 34));

			RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);
			rc.Height = 34;

			SolidBrush bkBrush = new SolidBrush(Color.FromArgb(224, 227, 232));
			if (ChartItem.SelectItem == this)
				bkBrush.Color = Color.FromArgb(239, 242, 248);

			g.FillRectangle(bkBrush, rc);

			UBPatientInData patient = (UBPatientInData)Data;
			string diseases = "";

			if (string.IsNullOrEmpty(patient.doctoruid))
			{
				// The text starts with a space, which stands in for the 8-pixel inset the
				// outpatient caption uses.
				diseases = $" {patient.Indate}";
			}
			else
			{
				diseases = $" {patient.Indate} {patient.DoctorName}({patient.doctoruid})";
			}

			g.DrawString(diseases, font, txtBrush, rc, sf);
		}

		/// <summary>
		/// Uses the same field IDs and the same group 128 and 64 rules as the outpatient caption,
		/// with InDate as the written date.
		/// </summary>
		protected override void OnMapping(int fieldIndex, int fieldID, int groupID, int fieldOption)
		{
			if (Model.WorkDocument != null)
			{
				if (Model.WorkDocument.RecordType == DOCUMENT_RECORD_TYPE.DOCUMENT_RECORD_NEW_DRAW)
					return;
			}

			if (fieldID == 000003 ||		// 입원
				fieldID == 401001 ||		// 지정병원(Medical)
				fieldID == 401005 ||		// 지정병원(MTC)
				fieldID == 401010 ||		// 지정병원(SOAP)
				fieldID == 402015 ||		// 지정병원(SOAP)
				fieldID == 501014 ||		// 입원(Checkup)
				fieldID == 601004			// 입원(진료기록부)
				)
			{
				groupID = 128;
			}
			else if (fieldID == 402003 || fieldID == 402004)			// SOAP, 환자진단일
			{
				for (int i = 0; i < (Data).disease.Count; i++)
				{
					Model.Mapper.AppendDisease(fieldIndex, (Data).disease[i].disCode,
						(Data).disease[i].kname, (Data).disease[i].ename, 0);
				}
				return;
			}

			if (groupID == 128)
			{
				Model.Mapper.Editor.SetFieldData(fieldIndex, Data.InDate.ToShortDateString(), fieldOption);
			}
			else if (groupID == 64)
			{
				string curData = Model.Mapper.Editor.GetFieldData(fieldIndex);
				string date;

				if (string.IsNullOrEmpty(curData))
					date = Data.InDate.ToShortDateString();
				else
				{
					// Option bit 128 replaces the field's text; without it the new date is
					// appended after a comma.
					if ((fieldOption & 128) == 128)
						date = Data.InDate.ToShortDateString();
					else
						date = curData + "," + Data.InDate.ToShortDateString();
				}

				Model.Mapper.Editor.SetFieldData(fieldIndex, date, fieldOption);
			}
		}
	}

	/// <summary>
	/// Caption bar for an inpatient stay; it shows the admission to discharge range centred, and
	/// its mapping writes admission and stay-length fields.
	/// </summary>
	public class FormChartItemCaptionInPatient : FormChartItem
	{
		public FormChartItemCaptionInPatient()
		{
		}

		public override float CalcBounds()
		{
			rcBounds.Height = 34;

			return rcBounds.Height;
		}

		protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
		{
			RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);
			rc.Height = 34;

			// This unselected fill is darker than the one the other captions use.
			SolidBrush bkBrush = new SolidBrush(Color.FromArgb(204, 209, 217));
			if (ChartItem.SelectItem == this)
				bkBrush.Color = Color.FromArgb(239, 242, 248);

			g.FillRectangle(bkBrush, rc);

			Font font = new System.Drawing.Font("맑은 고딕", 10, FontStyle.Bold);

			StringFormat sf = new StringFormat();
			sf.LineAlignment = StringAlignment.Center;
			sf.Alignment = StringAlignment.Center;

			SolidBrush txtBrush = new SolidBrush(Color.FromArgb(34, 34, 34));

			UBPatientInData patient = (UBPatientInData)Data;
			string diseases = "";

			// The text is the admission date followed by "~" and then the discharge date. A
			// discharge date whose date part is 0001-01-01 is treated as not yet discharged, and
			// the fixed still-admitted text is used in its place.
			diseases = patient.iwdate.ToShortDateString() + "~";

			if (patient.twdate.Date == new DateTime(1, 1, 1))
				diseases += "현재입원중";
			else
				diseases += patient.twdate.ToShortDateString();

			if (string.IsNullOrEmpty(patient.doctoruid))
			{
				g.DrawString(diseases + " (입원)", font, txtBrush, rc, sf);
			}
			else
			{
				g.DrawString(diseases + " (입원)" + " " + patient.DoctorName + "(" + patient.doctoruid + ")",
					font, txtBrush, rc, sf);
			}
		}

		protected override void OnMapping(int fieldIndex, int fieldID, int groupID, int fieldOption)
		{
			if (Model.WorkDocument != null)
			{
				if (Model.WorkDocument.RecordType == DOCUMENT_RECORD_TYPE.DOCUMENT_RECORD_NEW_DRAW)
					return;
			}

			// Field 401005 is not in this list; it is handled by the work-period block below
			// together with 401006 and 401007.
			if (fieldID == 000003 ||		// 입퇴원
				fieldID == 401001 ||		// 입원(Medical)
				fieldID == 401010 ||		// 입원(SOAP)
				fieldID == 402015 ||		// 입원(SOAP)
				fieldID == 501014 ||		// 입원(Checkup)
				fieldID == 601004			// 입원(진료기록부)
				)
			{
				groupID = 128;
			}
			else if (fieldID == 402003 || fieldID == 402004)			// SOAP, 환자진단일
			{
				for (int i = 0; i < (Data).disease.Count; i++)
				{
					Model.Mapper.AppendDisease(fieldIndex, (Data).disease[i].disCode,
						(Data).disease[i].kname, (Data).disease[i].ename, 0);
				}
				return;
			}

			// The cast comes after the diagnosis branch, which only needs the base record members.
			UBPatientInData patient = (UBPatientInData)Data;

			// Any one of these three IDs fills all three fields, each located by its ID rather
			// than through the current fieldIndex. A field missing from the form (index -1) is
			// skipped, and the method returns so that the group rules below are not applied.
			if (fieldID == 401005 || fieldID == 401006 || fieldID == 401007)	//  지정병원(MTC)
			{
				int nWorkStart = Model.Mapper.Editor.GetFieldIndexWithID(401005);
				int nWorkEnd = Model.Mapper.Editor.GetFieldIndexWithID(401006);
				int nWorkDay = Model.Mapper.Editor.GetFieldIndexWithID(401007);

				if (nWorkStart != -1)
					Model.Mapper.Editor.SetFieldData(nWorkStart, patient.iwdate.ToShortDateString(), fieldOption);

				if (nWorkEnd != -1)
				{
					// With no discharge yet, the end date falls back to the mediator's WorkDate.
					if (patient.twdate.Date == new DateTime(1, 1, 1))
						Model.Mapper.Editor.SetFieldData(nWorkEnd, Model.Mediator.WorkDate.ToShortDateString(), fieldOption);
					else
						Model.Mapper.Editor.SetFieldData(nWorkEnd, patient.twdate.ToShortDateString(), fieldOption);
				}

				if (nWorkDay != -1)
				{
					// The day count is inclusive and uses the absolute difference. For example, an
					// admission 10 days before WorkDate gives span.Days 10 and writes "11일";
					// partial days are dropped by span.Days.
					if (patient.twdate.Date == new DateTime(1, 1, 1))
					{
						TimeSpan span = Model.Mediator.WorkDate > patient.iwdate
							? Model.Mediator.WorkDate - patient.iwdate
							: patient.iwdate - Model.Mediator.WorkDate;
						Model.Mapper.Editor.SetFieldData(nWorkDay, string.Format("{0}일", span.Days + 1), fieldOption);
					}
					else
					{
						// A discharged stay writes the bare number, so an admission on day 1 and a
						// discharge on day 3 give span.Days 2 and write "3".
						TimeSpan span = patient.twdate - patient.iwdate;
						Model.Mapper.Editor.SetFieldData(nWorkDay, string.Format("{0}", span.Days + 1), fieldOption);
					}
				}

				return;
			}

			if (groupID == 128)
			{
				// Group 128 writes only the admission date.
				Model.Mapper.Editor.SetFieldData(fieldIndex, patient.iwdate.ToShortDateString(), fieldOption);
			}
			else if (groupID == 64)
			{
				// Group 64 builds a line "admission~discharge", or "admission~" plus the
				// still-admitted text. The line is appended to the existing text after a newline,
				// or it replaces the text when option bit 128 is set.
				string curData = Model.Mapper.Editor.GetFieldData(fieldIndex);

				string date, addDate;

				if (patient.twdate.Date == new DateTime(1, 1, 1))
					addDate = patient.iwdate.ToShortDateString() + "~" + "현재입원중";
				else
					addDate = patient.iwdate.ToShortDateString() + "~" + patient.twdate.ToShortDateString();

				if (string.IsNullOrEmpty(curData))
					date = addDate;
				else
					date = curData + "\n" + addDate;

				if ((fieldOption & 128) == 128)
					Model.Mapper.Editor.SetFieldData(fieldIndex, addDate, fieldOption);
				else
					Model.Mapper.Editor.SetFieldData(fieldIndex, date, fieldOption);
			}
		}
	}
}
