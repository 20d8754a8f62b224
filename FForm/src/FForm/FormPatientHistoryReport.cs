/*
 * Shows a patient's issued-document history as a sortable, searchable report and draws each row.
 * ConstructList queries the history for the current patient and gives each result set one of three
 * row readers, chosen by its source value. The readers turn rows into FormPatientHistoryReportItem
 * entries and skip titles that lack SearchText. Sort and the header click handler share
 * sortHeader, where sortIndex 0 means the issue-date column and 1 means the title column. A right
 * click selects a row and offers open and, when allowed, delete; Command forwards the chosen menu
 * id to Parent.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using NorlaDor;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
    public class FormPatientHistoryReport : UBCtrlMultiDBReport
	{
		/// <summary>
		/// Header clicks go to Header_OnColumnClickEvent, and the header shares the report's
		/// sortHeader so both see the same sort index and direction.
		/// </summary>
		public FormPatientHistoryReport()
		{
			ShowHeader = true;
			SearchText = "";
			ResizableHeader = true;
			header.OnColumnClickEvent += Header_OnColumnClickEvent;
			header.SortHeader = sortHeader;
			ItemHeight = 34;
			ShowToolTip= true;
		
		}
		/// <summary>
		/// Column id 10 (issue date) selects sortIndex 0 and id 30 (title) selects sortIndex 1,
		/// matching the cases in Sort; other columns do nothing. Toggling before Sort flips the
		/// direction on each click, and UpdateConfigSortMethod then records it in the header.
		/// </summary>
		private void Header_OnColumnClickEvent(object sender, int index, UBReportColumn column)
		{
            switch (column.id)
            {
                case 10:
                    sortHeader.sortIndex = 0;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                    break;
                case 30:
                    sortHeader.sortIndex = 1;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                    break;
            }
        }
        /// <summary>
        /// Substring filter applied to titles by the three ReadData methods; the empty default lets
        /// every title pass, since IndexOf of an empty string returns 0.
        /// </summary>
        public string SearchText { get; set; }
        public FormModel model { get; set; }

        /// <summary>
        /// Setting the model rebuilds the columns from the "History.Patient" column config, and
        /// value must be non-null because its Config is read. Ids 10, 15, 30 and 40 are the ones
        /// _Render and the header click handler switch on, so changing one needs matching changes
        /// there.
        /// </summary>
        public FormModel Model
        {
            get { return model; }
            set
            {
                model = value;
                // 컬럼 초기화
                InitColumns(value.Config.GetColumnConfig("History.Patient"));
                AddConfigColumns(10, "발급일", 80, true, UBReportColumnSortType.Descending);
                AddConfigColumns(15, "발급번호", 70);
                AddConfigColumns(30, "서식명", 150, true);
                AddConfigColumns(40, "발급자ID", 80);               
                EndColumns(true);
            }
        }
        /// <summary>
        /// Does nothing until a model with a current patient exists. The query gets the patient's
        /// cno and name, the model's start date string and today's short date. Result sets whose
        /// source is not 0, 1 or 2 get no ReadData delegate. Each delegate turns one row into an
        /// item, and Sort and RefreshLayout then order and lay out the items.
        /// </summary>
        public void ConstructList()
		{
			if (Model == null)
				return;
			if (Model.Record.Patient == null)
				return;
			SelectedItem = null;
			string where = DateTime.Today.ToShortDateString();
			string endDateString = Model.StartDateString;

            this.Clear();
			this.Reader = Model.History.QueryHistoryForChartNo(Model.Record.Patient.cno, Model.Record.Patient.Name, endDateString, where);
			for(int ii=0; ii< this.Reader.Count; ii++ )
			{
				if (this.Reader[ii].source == 0)
				{
					this.Reader[ii].ReadData = ReadDataNewRecord;
				}
				else if (this.Reader[ii].source == 1)
				{
					this.Reader[ii].ReadData = ReadDataOldRecord;				
				}
				else if (this.Reader[ii].source == 2)
				{
					this.Reader[ii].ReadData = ReadDataOldRecord2;
				}
			}
			Read();
			Sort();
			RefreshLayout();

			Cursor.KeyControl = this;
		
		}
		/// <summary>
		/// Reads a row from the current document store. A non-empty title that does not contain
		/// SearchText rejects the row by returning false, while an empty or missing title always
		/// passes. The fields are copied into UBDocRecordData and wrapped in an item that carries
		/// the model for rendering.
		/// </summary>
		protected bool ReadDataNewRecord(UBDataReader r)
		{
			string title = r.GetFieldValue("Title");
			if (!string.IsNullOrEmpty(title))
			{
				if (title.IndexOf(SearchText) == -1)
				{
					return false;
				} 
				
			}
			UBDocRecordData data = new UBDocRecordData();
			data.IssuedDocumentsID = r.GetFieldValue("IssuedDocumentsID");
			data.documentID = r.GetFieldValue("DocumentID");
			data.IssuedDocumentNo = r.GetFieldValue("IssuedDocumentNo"); // 발급번호
            data.userID = r.GetFieldValue("UserID");
			data.title = r.GetFieldValue("Title");
			data.DocumentSavedPath = r.GetFieldValue("DocumentSavedPath");
			data.customerNumber = r.GetFieldValue("customerNumber");
			data.CreateDateTime = r.GetFieldDateTime("CreateDateTime");
			data.patient = r.GetFieldValue("patient");

            FormPatientHistoryReportItem item = new FormPatientHistoryReportItem();
			item.Model = Model;
			item.Data = data;		
			AddRecord(item);

			return true;
		}
		/// <summary>
		/// Reads a row from the first older store with the same title filter as ReadDataNewRecord,
		/// but fills UBDocOldRecordData. JDSID doubles as the issue number. BRKDATE fills both the
		/// create and last-edit times, so date display and sorting work as for new records. The
		/// chart number comes from the current patient, not from the row.
		/// </summary>
		protected bool ReadDataOldRecord(UBDataReader r)
		{
			string title = r.GetFieldValue("Title");
			if (!string.IsNullOrEmpty(title))
			{
				if (title.IndexOf(SearchText) == -1)
				{
					return false;
				}
				
			}
			UBDocOldRecordData data = new UBDocOldRecordData();
			data.tableName = r.GetFieldValue("TableName");
			data.title=r.GetFieldValue("title");
			data.jdsID =r.GetFieldValue("JDSID");
			data.IssuedDocumentNo = data.jdsID; // 발급번호
			data.brkDate = r.GetFieldDateTime("BRKDATE");
			data.patient =r.GetFieldValue("patient");
			data.cno = Model.Record.Patient.ChartNo;
			data.CreateDateTime = data.brkDate;
			data.LastEditDateTime = data.brkDate;
			data.IsPatientName = false;
            FormPatientHistoryReportItem item = new FormPatientHistoryReportItem();
			item.Model = Model;
			item.Data = data;		
			AddRecord(item);
			return true;
		}

		/// <summary>
		/// Same as ReadDataOldRecord for the second older store, except that no patient field is
		/// read from the row.
		/// </summary>
		protected bool ReadDataOldRecord2(UBDataReader r)
		{
			string title = r.GetFieldValue("Title");
			if (!string.IsNullOrEmpty(title))
			{
				if (title.IndexOf(SearchText) == -1)
				{
					return false;
				}
				
			}
			UBDocOldRecordData data = new UBDocOldRecordData();
			data.tableName = r.GetFieldValue("TableName");
			data.title=r.GetFieldValue("title");
			data.jdsID =r.GetFieldValue("JDSID");
			data.IssuedDocumentNo = data.jdsID; // 발급번호
			data.brkDate = r.GetFieldDateTime("BRKDATE");
			data.CreateDateTime = data.brkDate;
			data.LastEditDateTime = data.brkDate;
			data.cno = Model.Record.Patient.ChartNo;
			data.IsPatientName = false;

            FormPatientHistoryReportItem item = new FormPatientHistoryReportItem();
			item.Model = Model;
			item.Data = data;		
			AddRecord(item);
			return true;
		}

        /// <summary>
        /// Sorts items in place: sortHeader.sortIndex picks the key, and SortingMethod 0 sorts
        /// ascending while any other value sorts descending. With no sort header entries the order
        /// stays as read. Issue dates are compared as text (the short-date string followed by the
        /// issue number), so two rows of the same day are ordered by their issue numbers as
        /// strings. Every item is cast to FormPatientHistoryReportItem, the only type the ReadData
        /// methods add.
        /// </summary>
        public override void Sort(bool bReload = true)
		{
			if (sortHeader.Count == 0)
				return; 
			items.Sort(new Comparison<UBCtrlReportItem>(delegate(UBCtrlReportItem a, UBCtrlReportItem b)
			{
				switch (sortHeader.sortIndex)
				{
					case 0:	// 발급일
						if (sortHeader.SortingMethod == 0)
							return ((FormPatientHistoryReportItem)a).IssueDate.CompareTo(((FormPatientHistoryReportItem)b).IssueDate);
						else
							return ((FormPatientHistoryReportItem)b).IssueDate.CompareTo(((FormPatientHistoryReportItem)a).IssueDate);
					case 1:	// 서식명
						if (sortHeader.SortingMethod == 0)
							return string.Compare(((FormPatientHistoryReportItem)a).Title, ((FormPatientHistoryReportItem)b).Title);
						else
							return string.Compare(((FormPatientHistoryReportItem)b).Title, ((FormPatientHistoryReportItem)a).Title);
					default:
						return 0;
				}
			}));
		}
		/// <summary>
		/// Ids match the context menu entries added in _RButtonUp. Id 10 (open) is forwarded to
		/// Parent as (100, 1) and id 20 (delete) as (10, 0), each with the report's own Cursor.
		/// Without a parent the command is dropped.
		/// </summary>
		public override void Command(int id, int cmd, UBCursor cursor)
		{
			switch (id)
			{
                case 10:  //열기
                    if (Parent != null)
						Parent.Command(100, 1, Cursor);
					break;
			    case 20: //삭제 클릭
                    if (Parent != null)
						Parent.Command(10, 0, Cursor);
					break;
			}
		}
		/// <summary>
		/// Hit-tests a right click. offy adds up everything above the first row: the sort control
		/// when shown, the header and itemOffset. It then adds the height of each visible row
		/// passed, using ItemHeight for a row with no height yet. A click on the sort control is
		/// handled there. A hit row becomes selected and gets a popup menu placed 110 pixels below
		/// the click, in screen coordinates. The click counts as handled even when no row was hit.
		/// </summary>
		protected override bool _RButtonUp(float px, float py, UBCursor cursor)
		{
			float offy = 0f;
			if (ShowSortControl)
			{
				if (items.Count > 1 || SortHeader.Visible)
				{
					if (sortHeader.RButtonUp(px - x, py - y - offy, cursor))
					{
						return true;
					}
					offy += SortControlHeight;
				}
			}
			if (ShowHeader)
			{
				offy += HeaderHeight;
			}
			offy += itemOffset;
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i].Visible)
				{
					if (items[i].Contains(px - x, py - y - offy - topPos))
					{
						SelectedItem = items[i];
						Win32.POINT p;
						p.X = (int)px;
						p.Y = (int)py + 110;
						Win32.ClientToScreen(cursor.Wnd.Handle, ref p);
						UBContextMenu m = new UBContextMenu();  //문서 확인(A: 생성해제, 보기, 인쇄)
						m.Dispatcher = this;
						m.AddContextMenu(10, "열기");	
							
						// Delete is offered when the login user issued the document, is a
						// supervisor, or the row has no issuer ID.
						UBDocRecordData patientReport = ((FormPatientHistoryReportItem)SelectedItem).Data;
						if (Model.Users.LoginUser.userid == patientReport.userID| Model.Users.LoginUser.IsSupervisor| string.IsNullOrEmpty(patientReport.userID))
						{
							m.AddContextMenu(20, "삭제");	
						}												
						cursor.Popup.Show(p.X, p.Y, 150, (int)m.Bounds.Height, m);
						return true;
					}
					offy += items[i].Bounds.Height == 0 ? ItemHeight : items[i].Bounds.Height;
				}
			}
			return true;
		}
		/// <summary>
		/// Selects the row whose IssuedDocumentsID matches the model's work document and scrolls to
		/// it; with no work document it only clears the selection. fPos is the row's index times
		/// ItemHeight, e.g. index 3 with ItemHeight 34 gives 102. With topPos 0 and height 80 that
		/// row is below the view, so topPos becomes -102 and the row moves to the top. With no
		/// match fPos resets to 0. topPos is then read back from the scroll bar so both hold the
		/// same position.
		/// </summary>
		public void PositionCurrent()
		{
			SelectedItem = null;
            if (Model.WorkDocument == null)
            {
                return;
            }
            
			float fPos = 0;
			for (int i = 0; i < items.Count; i++)
			{
				if (((FormPatientHistoryReportItem)items[i]).Data.IssuedDocumentsID == Model.WorkDocument.IssuedDocumentsID)
				{
					SelectedItem = items[i];
					break;
				}
				fPos += ItemHeight;
			}
			if (SelectedItem == null)
				fPos = 0;
			if (fPos + topPos < 0 || fPos + topPos > (height))
			{
				topPos = -fPos;
			}
			scrollBar.Pos = -topPos;			
			topPos = -scrollBar.Pos;		
		}
	}
	/// <summary>
	/// One history row; Data holds either record kind and Model is passed in from the report.
	/// </summary>
	public class FormPatientHistoryReportItem : UBCtrlReportItem
	{
		/// <summary>
		/// Set during each render when the title or issuer text does not fit; IsShowToolTip returns
		/// it, so the tooltip follows the last render.
		/// </summary>
		protected bool isItemWidthOver = false;
        public FormPatientHistoryReportItem()
        {

        }

        public UBDocRecordData Data { get; set; }
		public FormModel Model { get; set; }

		/// <summary>
		/// Draws the selection or hover background, then each header column left to right at the
		/// running offset posx, with content chosen by column id; unknown ids leave their slot
		/// blank. The title column marks overflow when its measured text is wider than the column
		/// or runs past rcBounds. The issuer column marks it when its right edge passes rcBounds. A
		/// light line under all the columns separates rows.
		/// </summary>
		protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
		{
			if (Report == null)
				return;
			if (Data == null)
			{
				return;
			}
			Font fnt = new Font(Report.ItemFont, Report.ItemFontSize);
			SolidBrush textBrush = new SolidBrush(Report.ItemFontColor);
			StringFormat format = new StringFormat();
			RectangleF rc = new RectangleF(0, 0, ItemWidth, Report.ItemHeight);
			rc = ConvertToScreen(rc, left, top, cursor.ZoomFactor);
			// draw background
			if (Report.SelectedItem == this)
			{
				SolidBrush bkgBrush = new SolidBrush(Report.ItemSelectColor);
				g.FillRectangle(bkgBrush, rc.X, rc.Y, rc.Width, rc.Height);
				textBrush.Color = Report.ItemSelectTextColor;
			}
			else if (Report.OverItem == this)
			{
				SolidBrush bkgBrush = new SolidBrush(Report.ItemOverColor);
				g.FillRectangle(bkgBrush, rc.X, rc.Y, rc.Width, rc.Height);
			}
			format.LineAlignment = StringAlignment.Center;
			format.FormatFlags = StringFormatFlags.NoWrap;
			format.Trimming = StringTrimming.EllipsisCharacter;
			// draw columns
			float posx = 0;
			isItemWidthOver = false;
			for (int i = 0; i < Report.Header.Columns.Count; i++)
			{
				float w = Report.Header.Columns[i].width;
				RectangleF rcAlign = rc;
				rcAlign.Width = w;
				rcAlign.X = rc.X + posx;
				switch (Report.Header.Columns[i].id)
				{
					case 10:	// 발급일
						format.Alignment = StringAlignment.Center;
						g.DrawString(Data.CreateDateTime.ToShortDateString(), fnt, textBrush, rcAlign, format);
						break;
                        
					case 15:	// 발급번호
                        format.Alignment = StringAlignment.Center;
                        g.DrawString(Data.IssuedDocumentNo, fnt, textBrush, rcAlign, format); // 발급번호
                        break;
					case 30:	// 서식명
						format.Alignment = StringAlignment.Near;
                        g.DrawString(Data.title, fnt, textBrush, rcAlign, format);
                        SizeF stringSize = g.MeasureString(Data.title, fnt);
                        if (stringSize.Width > rcAlign.Width || rcAlign.X + stringSize.Width > rcBounds.Width)
                        {
                            isItemWidthOver = true;
                        }
                        else
                        {
                            isItemWidthOver = false;
                        }
                        break;						
						
					case 40:	// 발급자
						format.Alignment = StringAlignment.Center;
						g.DrawString(Data.userID, fnt, textBrush, rcAlign, format);
                        if (rcAlign.Right > rcBounds.Width)
                        {
                            isItemWidthOver = true;
                        }
                        
                        break;
                }

				posx += w;
			}
			Pen p = new Pen(Color.FromArgb(230, 230, 230));
			g.DrawLine(p, rc.X, rc.Bottom, rc.X + posx, rc.Bottom);
		}
		/// <summary>
		/// Sort key for the issue-date column: the short date followed directly by the issue
		/// number, or the date alone when there is none.
		/// </summary>
		public string IssueDate { get { return Data.CreateDateTime.ToShortDateString() + (string.IsNullOrEmpty(Data.IssuedDocumentNo) ? "" : Data.IssuedDocumentNo); } }
		public string Title { get { return Data.title; } }
		public override string  ToString()
		{
			return  Data.title + " (발급자ID:"+ Data.userID+")";			
		}

        public override bool IsShowToolTip { get { return isItemWidthOver; } }

		/// <summary>
		/// Sum of all column widths, which is the right edge of the last column.
		/// </summary>
		public override float ToolTipX
		{
			get
			{
				float posx = 0;
				for (int i = 0; i < Report.Columns.Count; i++)
				{
					posx += Report.Columns[i].width;
				}
				return posx;

			}
		}

	}

}
