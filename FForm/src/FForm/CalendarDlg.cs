/*
 * A fixed 500 by 500 borderless date-picker window with a caption bar above a calendar control.
 * The constructor links a form cursor back to this window before InitializeComponent and adds both
 * controls. Callers set Model, call Init to open the calendar with that cursor, and read or write
 * the chosen date through Date or DateString, which pass straight to the calendar. CloseLayout
 * writes the window's position and size into the model's config, so Model must be set before the
 * window closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
	public partial class CalendarDlg : UBForm, UBIMainForm
	{
		protected FormCalendar calendarCtrl = new FormCalendar();
		protected UBCtrlCaptionBar captionBar = new UBCtrlCaptionBar();

		protected FormModel model;

		public CalendarDlg()
		{
			this.cursor = new UBCursorFForm();
			((UBCursorFForm)this.cursor).MainForm = this;
			this.cursor.Wnd = this;
			InitializeComponent();

			SizeFix = true;

			AddControl( captionBar );
			AddControl( calendarCtrl );

			captionBar.Create( 10, 0, 0, this.Width, 34.0f );
			captionBar.EnableMinimize = false;
			captionBar.EnableMaximize = false;
			captionBar.CaptionFontSize = 10.0f;
			captionBar.CaptionBold = false;
			this.Text = captionBar.Caption = "날짜선택";

			BackFormColor = Color.FromArgb( 255, 255, 255 );
		}

		public void Command(int id, int subCmd = 0)
		{
			if (id == UBOSClusterBasicForm.FORM_INFO_CLOSE)
				Close();
		}

		public FormModel Model
		{
			get
			{
				return model;
			}
			set
			{
				model = value;
				// The calendar gets the same model, so setting Model here is the only way the
				// calendar receives it.
				calendarCtrl.Model = value;
			}
		}

		public void Init()
		{
			captionBar.Caption = "날짜선택";
			calendarCtrl.Open( cursor );
			calendarCtrl.ApplyWorkDate = true;
		}

		protected override void RefreshLayout()
		{
			// The caption bar takes the top 28 units and becomes the drag area through
			// CaptionArea, and the calendar fills the rest; at the fixed 500 height that leaves
			// 472.
			captionBar.SetBounds( 0, 0, this.Width, 28.0f );
			CaptionArea = captionBar.Bounds;

			calendarCtrl.SetBounds( 0, 28.0f, this.Width, this.Height - 28.0f );
		}

		protected override void CloseLayout()
		{
			model.Config.SetSelectDatePos(Left, Top, Width, Height);
		}

		//----------------------------------------------------------------------------------------------
		public String DateString
		{
			get
			{
				return calendarCtrl.DateString;
			}
			set
			{
				calendarCtrl.DateString = value;
			}
		}

		public DateTime Date
		{
			get
			{
				return calendarCtrl.Date;
			}
			set
			{
				calendarCtrl.Date = value;
			}
		}
	}
}
