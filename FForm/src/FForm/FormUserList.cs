/*
 * Lists doctors from the model's user data as a report and draws each one as a row of name with
 * ID, license, specialist license and specialty. Load rebuilds the items from Users.Data, filtered
 * by the doctor flag, access denial and a search text, so Model must be set before Open, Load,
 * Search or IncludeDeny are used. Open, Search and the IncludeDeny setter all reload with the
 * current search text.
 */
using System.Drawing;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
    public class FormUserList : UBCtrlReport
    {
        protected bool bIncludeDeny;
        protected FormModel model { get; set; }
        /// <summary>
        /// Setting the model builds the columns from the "Doctor" config; ids 10, 15, 20 and 30 are
        /// the cases FormUserListItem._Render draws.
        /// </summary>
        public FormModel Model
        {
            get { return model; }
            set
            {
                model = value;
                InitColumns(model.Config.GetColumnConfig("Doctor"));
                AddConfigColumns(10, "의사명", 150, true);
                AddConfigColumns(15, "면허번호", 100);
                AddConfigColumns(20, "전문의번호", 100);
                AddConfigColumns(30, "전문의과목", 100);
                this.EndColumns(true);
            }
        }
        public FormUserList()
		{
			bIncludeDeny = false;
			ItemHeight = 34;
			ShowHeader = true;
			ShowSortControl = false;
			SearchableSort = false;
			ShowSortItem = false;
			SearchText = "";
			Header.ResizableHeader = true;		
			BorderColor = Color.FromArgb(180, 180, 180);

		}
        public override void Open(UBCursor cursor)
        {
			Cursor = cursor;
            base.Open(cursor);
            Load(SearchText);
        }
        /// <summary>
        /// Changing this reloads the list at once, so access-denied doctors appear or disappear
        /// without another search.
        /// </summary>
        public bool IncludeDeny 
        {
            get { return bIncludeDeny; }
            set
            {
                bIncludeDeny = value;
                Load(SearchText);
            }
        }
        protected  string SearchText
		{
			get;
			set;

		}
        /// <summary>
        /// Keeps only users whose doctor flag is 1 and whose accessDeny is 0; with IncludeDeny set,
        /// any accessDeny value passes. A null or empty search matches everyone; otherwise userid
        /// or uname must contain it. Each kept user is cast to FormUserInfo. The text is stored so
        /// later reloads reuse it.
        /// </summary>
        public void Load(string searchText)
        {
			SearchText = searchText;
            items.Clear();
            for (int ii = 0; ii < model.Users.Data.Count; ii++)
            {
                if (model.Users.Data[ii].doctor == 1)
                {
                    if (model.Users.Data[ii].accessDeny == 0 || bIncludeDeny)
                    {
						if (string.IsNullOrEmpty(searchText) || model.Users.Data[ii].userid.IndexOf(searchText) != -1 || model.Users.Data[ii].uname.IndexOf(searchText) != -1 )
						{
							FormUserListItem item = new FormUserListItem();
                            item.Model = Model;
							
                            item.Record = (FormUserInfo)model.Users.Data[ii];
							AddRecord(item);
						}
                    }
                }
            }
			RefreshLayout();

		}
        public override void Search()
        {
            this.Load(SearchText);
			this.Cursor.Wnd.Invalidate();
			
        }
       
		/// <summary>
		/// Gives each item the list width less 20 before the base layout runs.
		/// </summary>
		protected override void RefreshLayout()
        {
            for(int i=0;i<items.Count;i++)
            {
                items[i].SetBounds(0, 0, width-20, 0);
            }
            base.RefreshLayout();
        }

    }
    /// <summary>
    /// One doctor row; Record is the user shown and must be set before rendering.
    /// </summary>
    public class FormUserListItem : UBCtrlReportItem
    {
        protected FormUserInfo data = null;
		public FormModel Model { get; set; }
		public FormUserInfo Record
        {
            get { return data; }
            set { data = value;}
        }
		/// <summary>
		/// Uses fixed 10-point fonts instead of the report's font size: bold for name and license,
		/// regular for specialist license and specialty, all centred. Columns are placed left to
		/// right by accumulated width, and a line under all columns separates rows.
		/// </summary>
		protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
		{
			if (Report == null)
				return;
            if (data == null) return;
			Font fntb = new Font(Report.ItemFont, 10, FontStyle.Bold);
			Font fnt = new Font(Report.ItemFont, 10);
			SolidBrush fntBrush = new SolidBrush(Color.FromArgb(255, 255, 255));
			SolidBrush textBrush = new SolidBrush(Report.ItemFontColor);
			RectangleF rc = new RectangleF(0, 0, ItemWidth, rcBounds.Height);
			rc = ConvertToScreen(rc, left, top, cursor.ZoomFactor);
			RectangleF r = rc;
			r.Inflate(-10, 0);
			r.Width -= 10;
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
			StringFormat format = new StringFormat();
			format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Near;
            format.FormatFlags = StringFormatFlags.NoWrap;
			format.Trimming = StringTrimming.EllipsisCharacter;
            float posx = 0;

 
            RectangleF rcAlign = rc;
            for (int i = 0; i < Report.Header.Columns.Count; i++)
            {
                float w = Report.Header.Columns[i].width;
                rcAlign = rc;
                rcAlign.X = rc.X + posx;
                rcAlign.Width = w;
                switch (Report.Header.Columns[i].id)
                {
                    case 10:	// 담당의사명(id)
						format.Alignment = StringAlignment.Center;

						g.DrawString(Record.uname + "(" + Record.userid + ")", fntb, textBrush, rcAlign, format);
						break;
                    case 15:	//  면허번호
						
						format.Alignment = StringAlignment.Center;
						g.DrawString(Record.license, fntb, textBrush, rcAlign, format);

						break;
                    case 20:	// 전문의 자격번호
						
						format.Alignment = StringAlignment.Center;
						g.DrawString(Record.splicense, fnt, textBrush, rcAlign, format);
						break;
                    case 30:
						
						format.Alignment = StringAlignment.Center;
						g.DrawString(Record.Subject, fnt, textBrush, rcAlign, format);

						break;
                    
                }

                posx += w;
            }            
            Pen p = new Pen(Color.FromArgb(230, 230, 230));
			g.DrawLine(p, rc.X, rc.Bottom, rc.X+ posx, rc.Bottom);
            
		}

	}
	

}
