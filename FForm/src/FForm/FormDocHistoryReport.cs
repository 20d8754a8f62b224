/*
 * Shows a sortable list of issued documents for the form in use, built from one or more data
 * readers whose rows become list items. ConstructList decides which history queries to run from
 * the model's work document or current document, attaches a row callback to each reader, then
 * reads, sorts and lays out the list. The row callbacks filter by SearchText and
 * ShowOnlyCurrentPatient before adding an item, and Sort, rendering and tooltips all read the
 * item's Data. Model must be set before ConstructList, since the columns and every query come from
 * it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using NorlaDor.Control;
using NorlaDor.Ysr.Model;
using static NorlaDor.Ysr.UBYsrDataConnection;

namespace FForm
{
	public class FormDocHistoryReport : UBCtrlMultiDBReport
	{
		/// <summary>
		/// Set by ConstructList whenever a current document exists; public, so it can also be set
		/// from outside.
		/// </summary>
		public String ubdocDocID;
		public FormDocHistoryReport()
		{
			this.ShowHeader = true;			
			this.ResizableHeader = true;
			this.SearchText = "";
			// The header and this report share one sortHeader object, so the index and direction
			// set on a click are the ones Sort reads.
			header.OnColumnClickEvent += new UBCtrlReportHeader.UBColumnClickEventHandler(Header_OnColumnClickEvent);
			header.SortHeader = this.sortHeader;
			this.ItemHeight = 34;
			this.ShowToolTip = true;
			// Starts empty; ConstructList clears and refills this list on every build.
			this.Reader = new List<UBDataReader>();
		}
		public bool ShowOnlyCurrentPatient {
			get;set;
		}
		protected void Header_OnColumnClickEvent(object sender, int index, UBReportColumn column)
		{
			// Only three columns sort. Their ids map to the sortIndex that Sort switches on (10→0,
			// 21→1, 30→2), and clicks on other columns do nothing.
			switch(column.id)
			{
				case 10: // 발급일
					this.sortHeader.sortIndex = 0;
					this.sortHeader.ToggleMethod();
					this.Sort(true);
					this.header.UpdateConfigSortMethod();
					break;
				case 21: // 차트번호
					this.sortHeader.sortIndex = 1;
					this.sortHeader.ToggleMethod();
					this.Sort(true);
					this.header.UpdateConfigSortMethod();
					break;
				case 30: // 수진자명
					this.sortHeader.sortIndex = 2;
					this.sortHeader.ToggleMethod();
					this.Sort(true);
					this.header.UpdateConfigSortMethod();
					break;
			}		
		}
		protected FormModel model
		{
			get;
			set;
		}
		public FormModel Model
		{
			get
			{
				return this.model;
			}
			set
			{
				this.model = value;
				// Saved column settings under this key are loaded first, then the five columns are
				// declared with their ids, widths and default sort. The ids must match the cases
				// in Header_OnColumnClickEvent and in the item's _Render. Assigning null throws,
				// because value.Config is read.
				this.InitColumns(value.Config.GetColumnConfig("History.DOC"));
				this.AddConfigColumns( 10, "발급일", 80, true, UBReportColumnSortType.Descending);
				this.AddConfigColumns( 15, "발급번호", 70, false, UBReportColumnSortType.None);
				this.AddConfigColumns( 21, "차트번호", 70, true, UBReportColumnSortType.None);
				this.AddConfigColumns( 30, "수진자명", 150, true, UBReportColumnSortType.None);
				this.AddConfigColumns( 40, "발급자ID", 80, false, UBReportColumnSortType.None);
				this.EndColumns(true);
			}
		}
		public String SearchText
		{
			get; set;
		}
		public void ConstructList()
		{
			SelectedItem = null;
			this.Reader.Clear();
			this.Clear();
			// bAllCase is false only when both counts are zero or less, meaning the editor has no
			// field with either id; it is passed to every QueryHistoryForDoc call.
			int hidNotCount = this.Model.Mapper.Editor.GetFieldIDCount(203001);
			int patHidCount = this.Model.Mapper.Editor.GetFieldIDCount(201010);
			
			bool bAllCase = !(hidNotCount <= 0 && patHidCount <= 0);
			
			// Queries cover the range from the model's start date up to today, both given as short
			// date strings in the current culture.
			String date = System.DateTime.Today.ToShortDateString();
			String sd = Model.StartDateString;
			// The placeholder text shows while reading and is replaced by the no-results text once
			// the list is built.
			this.NoDataString = "검색중";
			// A legacy work document is matched to a form definition by its table name. If one
			// matches, that definition's id is used for the new store; otherwise the id kept from
			// an earlier call is used; while none is kept (the list never built for a form), only
			// the legacy table is read.
			if( Model.WorkDocument != null && Model.WorkDocument.RecordType == RecordType.OldRecord )
			{
				// The legacy record's table name is compared case-sensitively with each form
				// definition's table name, and the first match is used.
				UBDocOldRecordData data = (UBDocOldRecordData) Model.WorkDocument;
				UBDocumentModelData doc = Model.Doc.Documents.documents.Find( delegate(UBDocumentModelData x)
							                             				{ return String.Compare( x.DIDOSTable, data.tableName ) == 0; } );
				if( doc != null )
				{
					UBDataReader r = Model.History.QueryHistoryForDoc( doc.DocumentID, sd, date, bAllCase);
					if( r != null )
					{
						r.source = HistorySourceType.HistoryDIDOSNew;
						r.ReadData = this.ReadDataNewRecord;
						this.Reader.Add( r );
					}
				}
				else if( String.IsNullOrEmpty(this.ubdocDocID) == false )
				{
					UBDataReader r = Model.History.QueryHistoryForDoc( this.ubdocDocID, sd, date, bAllCase);
					if( r != null )
					{
						r.source = HistorySourceType.HistoryDIDOSNew;
						r.ReadData = this.ReadDataNewRecord;
						this.Reader.Add( r );
					}
				}
				
				// The legacy table itself is queried regardless of the outcome above; the reader's
				// source decides which of the two legacy row callbacks parses it.
				UBDataReader r1 = Model.History.QueryHistoryForDIDOS(data.tableName, sd, date);
				if( r1 != null )
				{
					if( r1.source == HistorySourceType.HistoryDIDOSOld )
						r1.ReadData = this.ReadDataOldRecord;
					else
						r1.ReadData = this.ReadDataOldRecord2;
					this.Reader.Add( r1 );
				}
			}
			else
			{
				// 서식 문서의 경우, docid를 통한 쿼리가 우선해야함
				if( Model.Doc.Documents.Current != null )
				{
					// The id is stored before the query, so it is kept even when no reader comes
					// back.
					ubdocDocID = Model.Doc.Documents.Current.DocumentID;
					UBDataReader r = Model.History.QueryHistoryForDoc( Model.Doc.Documents.Current.DocumentID, sd, date, bAllCase);
					if( r != null )
					{
						r.source = HistorySourceType.HistoryDIDOSNew;
						r.ReadData = this.ReadDataNewRecord;
						this.Reader.Add( r );
					}
					// A document tied to a legacy table queries that table directly. Otherwise
					// legacy tables are matched by name against the document title.
					if(String.IsNullOrEmpty(Model.Doc.Documents.Current.DIDOSTable) == false) {
						UBDataReader r1 = Model.History.QueryHistoryForDIDOS(Model.Doc.Documents.Current.DIDOSTable, sd, date);
						if( r1 != null )
						{
							if( r1.source == HistorySourceType.HistoryDIDOSOld )
								r1.ReadData = this.ReadDataOldRecord;
							else
								r1.ReadData = this.ReadDataOldRecord2;
							this.Reader.Add( r1 );
						}
					} else {
						for( int i=0; i<Model.Doc.Documents.DIDOSTable.Count; i++ ) {
							// Spaces are removed from both names before the exact comparison, so
							// differing spacing still matches. Every matching entry adds its own
							// reader.
							String k = Model.Doc.Documents.DIDOSTable[i].name.Replace(" ", String.Empty);
							String doc_title = Model.Doc.Documents.Current.Title.Replace(" ", String.Empty);
							
							if(k == doc_title) {
								UBDataReader r1 = Model.History.QueryHistoryForDIDOS(Model.Doc.Documents.DIDOSTable[i].TableName, sd, date);
								if( r1 != null )
								{
									if( r1.source == HistorySourceType.HistoryDIDOSOld )
										r1.ReadData = this.ReadDataOldRecord;
									else
										r1.ReadData = this.ReadDataOldRecord2;
									this.Reader.Add( r1 );
								}
							}
						}
					}
				}
			}
			// Reading, sorting, layout and repaint run in that order, and only after all readers
			// are gathered.
			this.Read();
			Sort(true);
			RefreshLayout();
			InvalidateList();
			this.NoDataString = "검색결과가 없습니다";
			// Once the list is rebuilt, keyboard input goes to it, provided a cursor exists.
			if( Cursor != null )
				this.Cursor.KeyControl = this;
		}

		protected bool ReadDataNewRecord(UBDataReader r)
		{
			// Returning false skips the row without adding an item. The search filter applies only
			// when the row has a patient name: with a chart number, a match in either field keeps
			// the row; without one, only the name is checked.
			String patient = r.GetFieldValue("patient");
			String chartNumber = r.GetFieldValue("customerNumber");
			if(String.IsNullOrEmpty(patient) == false) {
				if(String.IsNullOrEmpty(chartNumber) == true) {
					if(patient.IndexOf(SearchText) == -1)
						return false;
				} else {
					if((chartNumber.IndexOf(SearchText) == -1)
						&& (patient.IndexOf(SearchText) == -1))
						return false;
				}
			}
			// With ShowOnlyCurrentPatient set and a patient loaded, rows whose chart number
			// differs from that patient's are dropped. With no patient loaded, this filter is
			// skipped.
			if(ShowOnlyCurrentPatient == true && Model.Record.Patient != null && chartNumber != Model.Record.Patient.cno ) {
				return false;
			}
			UBDocRecordData data = new UBDocRecordData();
			data.IssuedDocumentsID = r.GetFieldValue("IssuedDocumentsID");
			data.documentID = r.GetFieldValue("DocumentID");
			data.IssuedDocumentNo = r.GetFieldValue("IssuedDocumentNo");
			data.userID = r.GetFieldValue("UserID");
			data.title = r.GetFieldValue("Title");
			data.DocumentSavedPath = r.GetFieldValue("DocumentSavedPath"); 
			data.customerNumber = chartNumber;
			data.CreateDateTime = r.GetFieldDateTime("CreateDateTime");
			data.patient = patient;
			data.gender = r.GetFieldValue("gender");
			data.birthDay = r.GetFieldValue("birthDay");
			data.pregi = r.GetFieldValue("pregi");

			// pregi is decrypted only on PostgreSQL connections and only when non-empty; otherwise
			// it is kept as read.
			if(NorlaDor.Ysr.UBYsrDataConnection.DB.DatabaseType == DBType.DBTypePostgre && String.IsNullOrEmpty(data.pregi) == false) {
				data.pregi = FormModel.GetDecryptRegiNum(data.pregi);
			}
			FormDocHistoryReportItem item = new FormDocHistoryReportItem();
			item.Model = Model;
			item.Data = data;
			this.AddRecord( item );
			return true;
		}
		
		/// <summary>
		/// Parses rows from readers whose source is HistoryDIDOSOld. The filters match
		/// ReadDataNewRecord, but the chart number comes from the cno field.
		/// </summary>
		protected bool ReadDataOldRecord(UBDataReader r)
		{
			String patient = r.GetFieldValue("patient");
			String chartNumber = r.GetFieldValue("cno");
			if(String.IsNullOrEmpty(patient) == false) {
				if(String.IsNullOrEmpty(chartNumber) == true) {
					if(patient.IndexOf(SearchText) == -1)
						return false;
				} else {
					if((chartNumber.IndexOf(SearchText) == -1)
						&& (patient.IndexOf(SearchText) == -1))
						return false;
				}
			}
			if(ShowOnlyCurrentPatient == true && Model.Record.Patient != null && chartNumber != Model.Record.Patient.cno) {
				return false;
			}
			
			UBDocOldRecordData data = new UBDocOldRecordData();
			data.tableName = r.GetFieldValue("TableName");
			data.jdsID = r.GetFieldValue("JDSID");
			data.brkDate = r.GetFieldDateTime("BRKDATE");
			data.cno = r.GetFieldValue("cno");			
			data.gender = r.GetFieldValue("gender");
			data.pregi = r.GetFieldValue("pregi");
			if(NorlaDor.Ysr.UBYsrDataConnection.DB.DatabaseType == DBType.DBTypePostgre && String.IsNullOrEmpty(data.pregi) == false) {
				data.pregi = FormModel.GetDecryptRegiNum(data.pregi);
			}
			data.birthDay = r.GetFieldValue("birthDay");
			data.patient = r.GetFieldValue("patient");
			
			// No creation or edit time is read from legacy rows, so BRKDATE fills both timestamps.
			// The date column and the date sort read CreateDateTime.
			data.CreateDateTime = data.brkDate;
			data.LastEditDateTime = data.brkDate;
			data.IsPatientName = false;
	
			FormDocHistoryReportItem item = new FormDocHistoryReportItem();
			item.Model = Model;
			item.Data = data;
			this.AddRecord( item );
			return true;
		}
		
		/// <summary>
		/// Parses legacy rows from readers with any other source. It reads fewer fields than
		/// ReadDataOldRecord, so gender, birthday, pregi and cno stay unset on these items.
		/// </summary>
		protected bool ReadDataOldRecord2(UBDataReader r)
		{
			String patient = r.GetFieldValue("patient");
			String chartNumber = r.GetFieldValue("cno");
			if(String.IsNullOrEmpty(patient) == false) {
				if(String.IsNullOrEmpty(chartNumber) == true) {
					if(patient.IndexOf(SearchText) == -1)
						return false;
				} else {
					if((chartNumber.IndexOf(SearchText) == -1)
						&& (patient.IndexOf(SearchText) == -1))
						return false;
				}
			}
			if(ShowOnlyCurrentPatient == true && Model.Record.Patient != null) {
				return false;
			}
			UBDocOldRecordData data = new UBDocOldRecordData();
			data.tableName = r.GetFieldValue("TableName");
			data.jdsID = r.GetFieldValue("JDSID");
			data.brkDate = r.GetFieldDateTime("BRKDATE");
			data.patient = r.GetFieldValue("patient");

			data.CreateDateTime = data.brkDate;
			data.LastEditDateTime = data.brkDate;
			data.IsPatientName = false;
			FormDocHistoryReportItem item = new FormDocHistoryReportItem();
			item.Model = Model;
			item.Data = data;
			this.AddRecord( item );
			return true;
		}
		
		/// <summary>
		/// Every item is cast to FormDocHistoryReportItem, so the list must hold only that type.
		/// Sorting is skipped when the shared sort header has no entries.
		/// </summary>
		public override void Sort(bool bReload = true) {
			if (this.sortHeader.Count == 0)
				return;

			items.Sort( delegate(UBCtrlReportItem a, UBCtrlReportItem b) {

				switch (sortHeader.sortIndex) {
					case 0:
						if(sortHeader.SortingMethod == UBReportSortStatus.UBReportSortAscending) {
							// Dates are compared as IssueDate strings, not DateTime values, so the
							// order follows the text of the short date format; on equal dates, the
							// appended issue number breaks the tie.
							return ((FormDocHistoryReportItem)a).IssueDate.CompareTo(((FormDocHistoryReportItem)b).IssueDate);
						} else {
							return ((FormDocHistoryReportItem)b).IssueDate.CompareTo(((FormDocHistoryReportItem)a).IssueDate);
						}
					case 1:
						if (sortHeader.SortingMethod == UBReportSortStatus.UBReportSortAscending) {
							// ChartNo is padded to ten characters, so a shorter chart number gains
							// leading spaces before it is compared.
							return ((FormDocHistoryReportItem) a).ChartNo.CompareTo( ((FormDocHistoryReportItem)b).ChartNo );
						} else {
							return ((FormDocHistoryReportItem)b).ChartNo.CompareTo( ((FormDocHistoryReportItem)a).ChartNo );
						}
					case 2:
						if (sortHeader.SortingMethod == UBReportSortStatus.UBReportSortAscending) {
							return ((FormDocHistoryReportItem)a).Patient.CompareTo( ((FormDocHistoryReportItem)b).Patient );
						} else {
							return ((FormDocHistoryReportItem)b).Patient.CompareTo( ((FormDocHistoryReportItem)a).Patient );
						}
					}
					// A sortIndex outside 0 to 2 treats all items as equal.
					return 0; 
				});
		}
		
		public override void Command(int id, int cmd, UBCursor cursor)
		{
			// Receives the two menu ids added in _RButtonUp and forwards each to the parent as a
			// different command.
			switch(id)
			{
				case 10:
					if(Parent != null)
						Parent.Command(100, 1, Cursor);
					break;
				case 20:
					if(Parent != null)
						Parent.Command(10, 0, Cursor);
					break;
			}
		}

		protected override Boolean _LButtonDown (Single px, Single py, UBCursor cursor)
		{
			// Focus is taken before the base handles the click, so key input reaches this list.
			if( Cursor != null )
				Cursor.KeyControl = this;
			return base._LButtonDown (px, py, cursor);
		}

		protected override Boolean _RButtonUp (Single px, Single py, UBCursor cursor)
		{
			// top rebuilds the vertical layout used for drawing: the optional sort control, the
			// optional header and itemOffset, then each visible item stacked below, shifted by the
			// topPos scroll offset.
			float top = 0;
			if( ShowSortControl ) {
				// The sort control gets the click only when it is shown with more than one item or
				// a visible sort header; otherwise its height is not added.
				if( items.Count > 1 || SortHeader.Visible ) {
					if( sortHeader.RButtonUp( px - x, py - y - top, cursor ) ) {
						return true;
					}
					top += SortControlHeight;
				}
			}
				
			if( ShowHeader )
				top += HeaderHeight;

			top += itemOffset;

			for (int i = 0; i < items.Count; i++) {
				if (!items [i].Visible)
					continue;
				if (items [i].Contains (px - x, py - y - top - topPos)) {
					this.SelectedItem = items [i];
					NorlaDor.Win32.POINT pt;
					// The popup point starts from the client-space click, is moved down by a fixed
					// offset and is then converted to screen coordinates.
					pt.X = (int)px; pt.Y = (int)py + 110;

					NorlaDor.Win32.ClientToScreen(cursor.Wnd.Handle, ref pt);
					UBContextMenu ctx = new UBContextMenu();
					ctx.Dispatcher = this;
					ctx.AddContextMenu(10, "열기", null, null);
					// The delete entry is offered to the issuer and to supervisors, and to anyone
					// when the row has no issuer id.
					if(Model.Users.LoginUser.userid == ((FormDocHistoryReportItem)SelectedItem).Data.userID || Model.Users.LoginUser.IsSupervisor || String.IsNullOrEmpty(((FormDocHistoryReportItem)SelectedItem).Data.userID))
						ctx.AddContextMenu(20, "삭제", null, null);
					cursor.Popup.Show( pt.X, pt.Y, 150, (int) ctx.Bounds.Height, ctx );
					return true;
				}
				// Items with no measured height advance by ItemHeight.
				top += items[i].Bounds.Height == 0 ? ItemHeight : items[i].Bounds.Height;
			}			
			// The click is reported as handled even when no row was hit.
			return true;
		}
		public void PositionCurrent()
		{
			// Selects the row whose IssuedDocumentsID equals the work document's and scrolls it
			// into view. Offsets count the fixed ItemHeight, not each item's height. With
			// ItemHeight 34, a match at index 5 gives top 170; with topPos 0 and height 150, the
			// list scrolls to topPos -170.
			this.SelectedItem = null;
			if(Model.WorkDocument == null) return;
			float top = 0;
			for( int i=0; i<this.items.Count; i++)
			{
				FormDocHistoryReportItem item = (FormDocHistoryReportItem) items[i];
				if(item != null && item.Data != null && String.IsNullOrEmpty(Model.WorkDocument.IssuedDocumentsID) == false
					&& item.Data.IssuedDocumentsID == Model.WorkDocument.IssuedDocumentsID)
				{
					this.SelectedItem = this.items[i];
					break;
				}
				top += this.ItemHeight;
			}			
			if( this.SelectedItem == null )
				top = 0;
			// The list scrolls only when the row's top lies outside the visible span. With no
			// match, top 0 returns a scrolled-down list to the start.
			if( top + this.topPos < 0 || top + this.topPos > this.height )
				this.topPos = -(top);
			// The offset goes through the scroll bar and is read back, so topPos ends equal to the
			// value the scroll bar holds.
			scrollBar.Pos = -topPos;
			topPos = -scrollBar.Pos;			
		}
	}
	
	public class FormDocHistoryReportItem : UBCtrlReportItem
	{
		public FormDocHistoryReportItem()
		{
		}

		/// <summary>
		/// Set during _Render when the patient or issuer text runs past the item's width. It drives
		/// IsShowToolTip, so it only reflects a row after that row has been drawn.
		/// </summary>
		protected bool isItemWidthOver = false;
		public UBDocRecordData Data
		{
			get;set;
		}
		public FormModel Model 
		{
			get;
			set;
		}

		protected override void _Render (Graphics g, float left, float top, UBCursor cursor)
		{
			if( Report == null || Data == null )
				return;
			Font font = new Font(Report.ItemFont, Report.ItemFontSize);		
			SolidBrush sbrText = new SolidBrush(Report.ItemFontColor);
			StringFormat sf = new StringFormat();
			RectangleF r = new RectangleF( 0, 0, this.ItemWidth, Report.ItemHeight);

			// The row rectangle is ItemWidth by the report's ItemHeight, converted to screen space
			// at the cursor zoom.
			r = this.ConvertToScreen(r, left, top, cursor.ZoomFactor);
			if( Report.SelectedItem == this )
			{
				SolidBrush sbr = new SolidBrush( Report.ItemSelectColor );
				g.FillRectangle( sbr, r.X, r.Y, r.Width, r.Height );
				sbrText.Color = Report.ItemSelectTextColor;
			}
			else if( Report.OverItem == this )
			{
				SolidBrush sbr = new SolidBrush( Report.ItemOverColor );
				g.FillRectangle( sbr, r.X, r.Y, r.Width, r.Height );
			}
		
			sf.LineAlignment = StringAlignment.Center;
			sf.FormatFlags = StringFormatFlags.NoWrap;
			sf.Trimming = StringTrimming.EllipsisCharacter;	
			float wx = 0;
			this.isItemWidthOver = false;
			// Columns are drawn in the header's current order, each offset by the summed widths of
			// the columns before it. Ids not listed draw nothing but still take up their width.
			for( int i=0; i<Report.Header.Columns.Count; i++) {
				float width = Report.Header.Columns[i].width;
				RectangleF rText = r;
				rText.Width = width;
				rText.X = r.X + wx;				
				switch( Report.Header.Columns[i].id )
				{
					case 10:
						sf.Alignment = StringAlignment.Center;
						g.DrawString(Data.CreateDateTime.ToShortDateString(), font, sbrText, rText, sf);
						break;
					case 15:
						sf.Alignment = StringAlignment.Center;
						g.DrawString(Data.IssuedDocumentNo, font, sbrText, rText, sf);
						break;
					case 21:
						sf.Alignment = StringAlignment.Near;
						g.DrawString(Data.ChartNo, font, sbrText, rText, sf);
						break;
					case 40:
						sf.Alignment = StringAlignment.Center;
						g.DrawString(Data.userID, font, sbrText, rText, sf);
						if(rText.Right > this.rcBounds.Width)
							this.isItemWidthOver = true;
						break;
					case 30:
						sf.Alignment = StringAlignment.Near;
						g.DrawString( Data.patient, font, sbrText, rText, sf );	
						if(rText.Right > this.rcBounds.Width)
							this.isItemWidthOver = true;
						break;
				}
				wx += width;
			}
			Pen penLine = new Pen( Color.FromArgb(230,230,230));
			// The divider spans the summed column widths, not the full row width.
			g.DrawLine( penLine, r.X, r.Bottom, r.X + wx, r.Bottom );
		}
		public String IssueDate 
		{
			get {
				// The issue number follows the short date directly, with no separator. This string
				// is the date sort key.
				return Data.CreateDateTime.ToShortDateString() + (String.IsNullOrEmpty(Data.IssuedDocumentNo) == true ? "" : Data.IssuedDocumentNo);
			}
		}
		public String Patient {
			get {
				return Data.patient;
			}
		}
		public string ChartNo {
			get {
				// {0,10} right-aligns the value to ten characters and does not truncate longer
				// values.
				return String.Format("{0,10}", Data.ChartNo);
			}
		}
		public override string ToString ()
		{
			return Data.patient + " (발급자ID:" + Data.userID + ")";
		}
		public override Boolean IsShowToolTip
		{
			get {
				return this.isItemWidthOver;
			}
		}
		public override float ToolTipX {
			get {
				float v = 0;
				// The tooltip is placed past all columns, at the sum of their widths.
				for( int i=0; i<this.Report.Columns.Count; i++)
					v += this.Report.Columns[i].width;
				return v;
			}
		}
	}
}
