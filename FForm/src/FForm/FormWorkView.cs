/*
 * Hosts the main form-editing screen: a toolbar, a zoom control, a collapsible side slider, an
 * issue-date box with its apply button, a first-page-only checkbox and a print-copies box, all
 * arranged around an editor control. Editor events (caret moves, Enter, Delete, double-click,
 * context menu, zoom and IME changes) are turned into calls on the model's Mediator and Mapper or
 * into commands sent to Cursor.MainForm. Child controls report back through Command by their view
 * IDs. Model and Editor are assigned before Open, which reads the stored slider width and zoom
 * from the model's config. Dragging the strip right of the slider resizes it within 350 to 550 and
 * saves the width back to config.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using NorlaDor;
using NorlaDor.Control;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;
using NorlaDor.Ysr.WinControl;

namespace FForm
{
	/// <summary>
	/// Editing view that owns the layout, drawing and event routing for one form editor.
	/// </summary>
	public class FormWorkView : UBViewModel
	{
		protected UBCtrlToolBar toolBar = new UBCtrlToolBar();
		protected UBCtrlZoomFactor zoomInfo = new UBCtrlZoomFactor();
		protected FormSliderContainer slider = new FormSliderContainer();
		protected UBDateTextBox workDate = new UBDateTextBox();
		protected UBButton btnApplyDate = new UBButton();
		protected UBCtrlCheckBox chkFirstPrintPage = new UBCtrlCheckBox();
		protected UBBorderTextBox printCopy = new UBBorderTextBox();

		protected RectangleF rcIssuer;

		/// <summary>
		/// Mirrors the editor zoom; loaded from Config in Open and written back to Config whenever
		/// the zoom changes, so the next Open restores it.
		/// </summary>
		protected double _ZoomFactor = 1.0;


		private UBEditorCtrl _editor;

		/// <summary>
		/// Saved on editor focus loss and restored on focus gain, so the input mode survives
		/// switching to other controls.
		/// </summary>
		protected int		imeStatus;
		/// <summary>
		/// Value shown in the bottom-left IME indicator, refreshed on each IME change event.
		/// </summary>
		protected int		_imeStatus;
		protected FormModel model;
		/// <summary>
		/// One calendar instance is reused for every popup opened from the date box.
		/// </summary>
		protected FormCalendar calendar = new FormCalendar();

		/// <summary>
		/// IDs let Command tell which child raised a click. workDate and printCopy are not passed
		/// to AddCtrl here; Open adds them as window controls. The checkbox stays hidden until
		/// OnMultiPage finds more than one page.
		/// </summary>
		public FormWorkView() : base()
		{
			zoomInfo.ID = (int)ViewID.ZOOM; // 100;

			AddCtrl(toolBar);
			AddCtrl(zoomInfo);

			slider.Expanded = false;
			AddCtrl(slider);

			btnApplyDate.ID = (int)ViewID.APPLY; // 101;
			btnApplyDate.Caption = "입력";
			AddCtrl(btnApplyDate);

			chkFirstPrintPage.ID = (int)ViewID.SCALE; // 200;
			chkFirstPrintPage.Caption = "첫장만 출력하기";
			AddCtrl(chkFirstPrintPage);
			chkFirstPrintPage.Visible = false;

			workDate.ID = (int)ViewID.WORKDATE; // 120;
			workDate.ParentControl = this;
			workDate.Visible = false;
			workDate.Date = DateTime.Today;

			printCopy.TextBox.TextAlign = HorizontalAlignment.Right;
			printCopy.Visible = false;
		}

		/// <summary>
		/// The subscribed handlers read Model and its Mapper and Mediator, so Model must be
		/// assigned before the editor raises any of these events.
		/// </summary>
		public UBEditorCtrl Editor
		{
			get { return _editor; }
			set
			{
				_editor = value;
				if (_editor != null)
				{
					_editor.OnImeStatusChanged +=new UBEditorCtrl.ImeStatusChangedEventHandler(_editor_OnImeStatusChanged);
					_editor.OnZoomFactorChanged +=new UBEditorCtrl.ZoomFactorEventHandler(_editor_OnZoomFactorChanged);
					_editor.OnPosChanged +=new EventHandler(_editor_OnPosChanged);
					_editor.OnDblClickOnField +=new UBEditorCtrl.DblClickOnFieldEventHandler(_editor_OnDblClickOnField);
					_editor.OnEnterKeyDownInField +=new UBEditorCtrl.EnterKeyDownInFieldEventHandler(_editor_OnEnterKeyDownInField);
					_editor.OnEnterDeleteKeyDownInField +=new UBEditorCtrl.EnterDeleteInFieldEventHandler(_editor_OnEnterDeleteKeyDownInField);
					_editor.OnContextCommandEvent +=new UBEditorCtrl.ContextMenuEventHandler(_editor_OnContextCommandEvent);
					_editor.GotFocus +=new EventHandler(_editor_GotFocus);
					_editor.LostFocus +=new EventHandler(_editor_LostFocus);
					// Brings the zoom display in line with the editor's current zoom at assignment
					// time.
					zoomInfo.ZoomFactor = _editor.ZoomFactor;
				}
			}
		}

		private void _editor_LostFocus(object sender, EventArgs e)
		{
			imeStatus = _editor.GetImeStatus();
		}

		/// <summary>
		/// Clears any key-control target held by the cursor once the editor has focus.
		/// </summary>
		private void _editor_GotFocus(object sender, EventArgs e)
		{
			_editor.SetImeStatus( imeStatus );

			if( Cursor.KeyControl != null )
			{
				Cursor.KeyControl = null;
			}
		}

		/// <summary>
		/// Maps context-menu IDs to main-form commands; the stamp and disease-sync entries act on
		/// the model directly.
		/// </summary>
		private void _editor_OnContextCommandEvent(object sender, UBEditorCtrl.ContextMenuEventArgs e)
		{

			switch(e.MenuID)
			{
				case (int)ContextMenu.OPEN_MASTER:
					Cursor.MainForm.Command((int)CommandID.MASTER, (int)MasterCommand.EXPAND );
					break;
				case (int)ContextMenu.OPEN_VARIABLE:
					Cursor.MainForm.Command((int)CommandID.VARIABLE_OPEN, 0 );
					break;
				case (int)ContextMenu.OPEN_HISTORY:
					Cursor.MainForm.Command((int)CommandID.HISTORY, 0 );
					break;
				case (int)ContextMenu.APPLY_PATIENT:
					Cursor.MainForm.Command((int)CommandID.APPLY_PATIENT, 0 );
					break;
				case (int)ContextMenu.OPEN_BOARD:
					Cursor.MainForm.Command((int)CommandID.OPEN_BOARD, 0 );
					break;
				case (int)ContextMenu.OPEN_DISEASE:
					Cursor.MainForm.Command((int)CommandID.OPEN_DISEASE, 0 );
					break;
				case (int)ContextMenu.APPLY_INHOS_INFO:
					// Argument is 1 when IsIndateIn, else 2 when IsIndateOut, else 0; In wins when
					// both are true.
					Cursor.MainForm.Command((int)CommandID.APPLY_SELECT_IN, this.Model.IsIndateIn ? 1 : (this.Model.IsIndateOut ? 2 : 0) );
					break;
				case (int)ContextMenu.HOSPITAL_STAMP_DEPART:
					switch(e.FieldID)
					{
						// Stamps 1 and 2 assign the hospital stamp and stamps 3 and 4 the user
						// stamp; the boolean picks the second form of each. The hospital stamp
						// then offers the hospital choice, which writes the chosen hospital with
						// its stamp.
						case HCTHeader.FIELDID.STAMP1_1:
							Model.Mapper.AssignHospitalStamp( false );
							_editor.UseHospitalStamp = true;
							Cursor.MainForm.Command( (int)FClient.ToolBar.hospital, 0 );
							break;
						case HCTHeader.FIELDID.STAMP2_1:
							Model.Mapper.AssignHospitalStamp( true );
							_editor.UseHospitalStamp = true;
							Cursor.MainForm.Command( (int)FClient.ToolBar.hospital, 0 );
							break;
						case HCTHeader.FIELDID.STAMP3_1:
							Model.Mapper.AssignUserStamp( false );
							_editor.UseUserStamp = true;
							break;
						case HCTHeader.FIELDID.STAMP4_1:
							Model.Mapper.AssignUserStamp( true );
							_editor.UseUserStamp = true;
							break;
					}
					break;
				case (int)ContextMenu.SYNC_DISEASE:
					// The field index comes from the Mediator, which OnPosChanged sets to the
					// field under the caret; for this menu e.FieldID carries the line number.
					int fieldIndex = this.Model.Mediator.Index;
					int fieldGroup = UBEditorCtrl.GetGroupFromFieldID(Editor.Fields[fieldIndex].ID);
					int lineNum = e.FieldID;
					int initPos = _editor.GetPos();
					// Disease sync runs only when the current field belongs to the diagnosis
					// group; other fields ignore this entry.
					if( fieldGroup == FieldGroup.DIAGNOSIS )
					{
						model.Mapper.SyncDiseaseData( fieldIndex, lineNum, initPos );
					}
					break;
			}
		}

		/// <summary>
		/// Delete handling for diagnosis fields; other field groups are ignored.
		/// </summary>
		private void _editor_OnEnterDeleteKeyDownInField(object sender, UBEditorCtrl.EnterKeyDownInFieldEventArgs e)
		{
			int fieldID=e.FieldID;
			int fieldGroup;
			int fieldIndex = e.FieldIndex;
			int lineNum = e.LineNum;
			int initPos = this._editor.GetPos();
			bool bPrior = false;

			// A negative FieldID marks the prior direction: the sign is dropped before the group
			// lookup and bPrior is set, e.g. FieldID -X gives fieldID X and bPrior true.
			if(e.FieldID < 0)
			{
				fieldID  = -e.FieldID ;
				bPrior = true;
			}


			fieldGroup = UBEditorCtrl.GetGroupFromFieldID(fieldID);
			if( fieldGroup == FieldGroup.DIAGNOSIS )
			{
				// A LineNum of -1 marks a move down past the field.
				bool fieldWayDown = (e.LineNum == -1);
				int newLineNum = lineNum;
				model.Mapper.SyncDiseaseData( e.FieldIndex, ref newLineNum, initPos, bPrior, fieldWayDown );
			}
		}

		/// <summary>
		/// On Enter, the Mapper rebuilds the typed token and the result goes back to the editor
		/// through e.RetToken; groups not listed leave RetToken untouched.
		/// </summary>
		private void _editor_OnEnterKeyDownInField(object sender, UBEditorCtrl.EnterKeyDownInFieldEventArgs e)
		{
			int fieldGroup = UBEditorCtrl.GetGroupFromFieldID(e.FieldID);
			string Token = e.Token.ToString();
			int fieldIndex = e.FieldIndex;
			int lineNum = e.LineNum;
			int initPos = _editor.GetPos();

			switch( fieldGroup )
			{
				case FieldGroup.PRESCRIPTION_COUNT:
				case FieldGroup.DOCTOR_SEARCH:
					e.RetToken = model.Mapper.ReconstructFieldData( fieldIndex, lineNum, initPos, Token );
					break;
					
				case FieldGroup.DIAGNOSIS:
					e.RetToken = model.Mapper.RebuildDiseaseData( fieldIndex, lineNum, initPos, Token );
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Checks run in order: the auto issue-number field (only when issue numbers are
		/// available), then any field that accepts a date, then the field group. Each match sends
		/// one command and stops.
		/// </summary>
		private void _editor_OnDblClickOnField(object sender, UBEditorCtrl.DblClkOnFieldEventArgs e)
		{
			int fieldGroup = UBEditorCtrl.GetGroupFromFieldID( e.FieldID );
			int fieldIndex = e.Index;

			if( this.Model.Mapper.IsAvailableIssueNumber )
			{
				if( e.FieldID == HCTHeader.FIELDID.AUTOISSUEVOL )
				{
					Cursor.MainForm.Command( (int)CommandID.ISSUE_INC, 0 );
					return;
				}
			}
			
			if( this.Model.Mapper.IsAcceptableDate( e.FieldID ) )
			{
				// Field text that fails to parse falls back to today, so the calendar always opens
				// on a valid date read from Mediator.FieldDate.
				try
				{
					string fieldData = this.Model.Mapper.Editor.GetFieldData(fieldIndex);
					Model.Mediator.FieldDate = DateTime.Parse( fieldData );
				}
				catch
				{
					Model.Mediator.FieldDate = DateTime.Today;
				}
				Cursor.MainForm.Command( (int)CommandID.PICK_CALENDAR, 0 );
				return;
			}

			switch(fieldGroup)
			{
				case FieldGroup.DOCTOR_IDENTITY:
					Cursor.MainForm.Command( (int)CommandID.PICK_DOCTOR, 0 );
					break;

				case FieldGroup.DOCTOR_SEARCH:
					// Auto-complete fields open the variable list; other doctor-search fields open
					// the second doctor picker.
					if( this.Model.Mapper.Editor.IsFieldAutoComplete(fieldIndex) )
					{
						Cursor.MainForm.Command( (int)CommandID.VARIABLE_OPEN, 0 );
					}
					else
					{
						Cursor.MainForm.Command( (int)CommandID.PICK_DOCTOR2, 0 );
					}
					break;

				case FieldGroup.DIAGNOSIS:
					Cursor.MainForm.Command( (int)CommandID.MASTER, (int)MasterCommand.EXPAND );
					break;

				case FieldGroup.DOCTOR_NUMBER:
					Cursor.MainForm.Command( (int)CommandID.OPEN_BOARD, 0 );
					break;

				case FieldGroup.PATIENT:
					Cursor.MainForm.Command( (int)CommandID.APPLY_PATIENT, 0 );
					break;

				case FieldGroup.PRESCRIPTION_COUNT:
					// Same split as the doctor-search group: auto-complete fields open the
					// variable list, the rest the second doctor picker.
					if( this.Model.Mapper.Editor.IsFieldAutoComplete(fieldIndex) )
					{
						Cursor.MainForm.Command( (int)CommandID.VARIABLE_OPEN, 0 );
					}
					else
					{
						Cursor.MainForm.Command( (int)CommandID.PICK_DOCTOR2, 0);
					}
					break;

				case FieldGroup.COMPLETE_DATE:
					try
					{
						string fieldData = this.Model.Mapper.Editor.GetFieldData(fieldIndex);
						Model.Mediator.FieldDate = DateTime.Parse( fieldData );
					}
					catch
					{
						Model.Mediator.FieldDate = DateTime.Today;
					}
					Cursor.MainForm.Command( (int)CommandID.PICK_CALENDAR, 0 );
					break;

				default:		// no capture.
					break;
			}
		}

		/// <summary>
		/// Runs on every caret move: points the Mediator at the field now under the caret so later
		/// commands act on it, refreshes the slider's candidates, updates the checkbox's visibility
		/// and repaints the window.
		/// </summary>
		private void _editor_OnPosChanged(object sender, EventArgs e)
		{
			int fieldID = _editor.CurrentProperty.fieldID;
			int		fieldGroup = UBEditorCtrl.GetGroupFromFieldID( fieldID );
			Model.Mediator.Init(  _editor.CurrentProperty.fieldIndex ,
								 fieldID, fieldGroup,
								_editor.CurrentProperty.fieldOption,
								_editor.CurrentProperty.fieldFormat );
			

			slider.Candidate( Cursor );

			this.OnMultiPage();

			if( Cursor != null )
			{
				Cursor.Wnd.Invalidate();
			}
		}

		/// <summary>
		/// Keeps the display, the config and _ZoomFactor equal to the zoom the editor reports.
		/// </summary>
		private void _editor_OnZoomFactorChanged(object sender, UBEditorCtrl.ZoomFactorEventArgs e)
		{
			_ZoomFactor = e.ZoomFactor;
			zoomInfo.ZoomFactor = _ZoomFactor;

			this.Model.Config.Data.ZoomFactor = this._ZoomFactor;

			Invalidate();
		}


		private void _editor_OnImeStatusChanged(object sender, UBEditorCtrl.ImeStatusChangeEventArgs e)
		{
			_imeStatus = _editor.GetImeStatus();
			Invalidate();
		}

		/// <summary>
		/// The slider shares the same model, so setting it here keeps both views on one document.
		/// </summary>
		public FormModel Model
		{
			get { return model; }
			set
			{
				model = value;
				slider.Model = value;
			}
		}

		/// <summary>
		/// Clearing first lets the bar be rebuilt without duplicate buttons. An empty configured
		/// list yields the full default library; otherwise configured entries are added in order
		/// and entries GetButton cannot resolve are skipped.
		/// </summary>
		protected void ConstructToolBar()
		{
			toolBar.Clear();							// remove all tool buttons.

			if(Model.Config.ToolBars.Count == 0)		// default lib
			{
				foreach(UBToolButton btn in FormToolMenuLib.Libs)
				{
					toolBar.AddToolButton( btn );
				}
				return;
			}

			for(int i=0;i<Model.Config.ToolBars.Count; i++)
			{
				UBToolButton btn = FormToolMenuLib.GetButton( Model.Config.ToolBars[i] );
				if( btn != null )
				{
					toolBar.AddToolButton( btn );
				}
				
			}
		}

		/// <summary>
		/// Rebuilds the buttons and then relayouts, since the button set can change the toolbar's
		/// layout.
		/// </summary>
		public void ReconstructToolBar()
		{
			ConstructToolBar();
			RefreshLayout();
		}

		public void Refresh()
		{
			RefreshLayout();
		}

		public void StartAnimate( int vector=1 )
		{
			slider.StartAnimate( vector );
		}

		public void RunAnimate()
		{
			slider.RunAnimate();
		}
		

		/// <summary>
		/// Widths up to 1180 switch the toolbar to its compact mode. cx is the centre of the area
		/// right of the slider: width 1400 with slider 350 gives 350 + 525 = 875, so the date box
		/// spans 825 to 946 and the apply button starts at 954.
		/// </summary>
		protected override void RefreshLayout()
		{
			float a = 0.0f;
			if(width <= 1180.0f)
			{
				toolBar.Is1024 = true;
				a = 0.0f;
			}
			else
			{
				toolBar.Is1024 = false;
			}
			toolBar.SetBounds( 0, 0, width, 54.0f + a );

			
			int cx = (int)(slider.width + ((width - slider.width) / 2.0f));

			
			workDate.SetBounds( cx - 50, 104, 121, 30 );
			
			btnApplyDate.SetBounds( cx + 79, 70, 48, 30);


            int cx2 = (int)(width - 300.0f);
            // When the area right of the slider is under 840 wide, the checkbox sits 30 right of
            // the slider; otherwise 300 from the right edge, e.g. width 1400 and slider 350 give
            // 1050, so x = 1100.
            if (width - slider.width < 840)
            {
                chkFirstPrintPage.SetBounds(slider.width + 30, 70, 150, 30);
            }
            else
            {
                chkFirstPrintPage.SetBounds(cx2, 70, 150, 30);
            }

            printCopy.SetBounds( (int)width - 80, 104, 40, 30);

            if (_editor != null)
			{
				// The editor begins 17 right of the slider, the same 17-wide strip the splitter
				// handlers treat as the drag handle.
				_editor.SetBounds(
					(int)x + (int)slider.width + 17,
					(int)y + 115,
					(int)width - 28 - (int)slider.width,
					(int)height - 160);
				zoomInfo.SetBounds( width - 261, height - 29, 250, 22 );


				// While the slider animates it keeps its current width and only its height is
				// updated; at rest only an expanded slider is resized to DestWidth, and a
				// collapsed one keeps its bounds.
				if(!slider.IsAnimating)
				{
					if(slider.Expanded)
					{
						slider.SetBounds(0.0f, 60.0f + a, slider.DestWidth, height - 50.0f - a);
					}
				}
				else
				{
					slider.SetBounds(0.0f, 60.0f + a, slider.width, height - 50.0f - a);
				}
			}
		}


		/// <summary>
		/// Paint order: background, base content, the rounded document and date panels, labels, the
		/// IME indicator, and child controls last so they sit on top of the panels.
		/// </summary>
		protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
		{
			RectangleF rect = ConvertToScreen( rcBounds, left, top, cursor.ZoomFactor );

			SolidBrush bkBrush = new SolidBrush( Color.FromArgb(239, 242, 248) );

			g.FillRectangle( bkBrush, rect.X, rect.Y, rect.Width, rect.Height );


			base._Render (g, left, top, cursor);

			float cx = Editor.Left;
			RectangleF rcIme = new RectangleF( 8, rect.Bottom - 29, 40, 22 );
			Font font = new Font("맑은 고딕", 9);



			SolidBrush imeBK = new SolidBrush(Color.FromArgb(224, 227, 232));
			SolidBrush sbrText = new SolidBrush(Color.FromArgb(68, 74, 80));
			SolidBrush sbrLable = new SolidBrush(Color.FromArgb(34, 34, 34));
			Pen pLine = new Pen(Color.FromArgb(204,209,217));

			StringFormat sf = new StringFormat();
			sf.LineAlignment = StringAlignment.Center;
			sf.Alignment = StringAlignment.Center;

			// The document panel starts at y+106 and the date panel spans y+60 to y+107, so the
			// two overlap by one pixel; their opposite corner flags give rounding only on the
			// outer corners.
			RectangleF rcDocBox = rect;
			rcDocBox.X = rect.X + slider.width + 9;
			rcDocBox.Width = rect.Width - slider.width - 18;
			rcDocBox.Y = rect.Y + 106;
			rcDocBox.Height = (this.height - 141);

			RectangleF rcDateBox = rcDocBox;
			rcDateBox.Y = rect.Y + 60;
			rcDateBox.Height = 47;

            float cx2 = slider.width + (width - slider.width) / 2.0f;


            SolidBrush boxBrush = new SolidBrush(Color.FromArgb(250, 251, 253));

			using (GraphicsPath path = UBControl.GetRoundRect(rcDocBox, 4f,false,false,true,true))
			{
				g.FillPath(boxBrush, path);
				g.DrawPath(pLine, path);
			}

			using (GraphicsPath path = UBControl.GetRoundRect(rcDateBox, 4f,true,true,false,false))
			{
				g.FillPath(boxBrush, path);
				g.DrawPath(pLine, path);
			}

            RectangleF lbRct;
            lbRct = rect;
            // The label sits left of the date box, measured from the same centre cx that
            // RefreshLayout uses.
            lbRct.X = rect.X + cx2 - 120.0f;
            lbRct.Y = rect.Y + 70.0f;
            lbRct.Height = 30.0f;
            lbRct.Width = 80.0f;
            g.DrawString("발급일", font, sbrLable, lbRct, sf);

            // Offsets are taken from rect.Width so these labels line up with printCopy, which
            // RefreshLayout places at width - 80.
            lbRct.X = rect.Width - 150.0f;
            lbRct.Width = 80.0f;
            g.DrawString("출력매수", font, sbrLable, lbRct, sf);

            lbRct.X = rect.Width - 40.0f; 
            lbRct.Width = 20.0f;
            g.DrawString("매", font, sbrLable, lbRct, sf);

			using (GraphicsPath path = UBControl.GetRoundRect(rcIme,2f))
			{
				g.FillPath ( imeBK, path);
				// 0 and 1 get fixed labels; any other status value is drawn as its number.
				switch(_imeStatus)
				{
					case 0:		// 영문
						g.DrawString("영문", font, sbrText, rcIme, sf);
						break;
					case 1:		// 한글
						g.DrawString("한글", font, sbrText, rcIme, sf);
						break;
					default:
						g.DrawString(_imeStatus.ToString(), font, sbrText, rcIme, sf);
						break;
				}
			}

			RenderChilds( g, left, top, Cursor );
		}

		public override void Command(int id, int cmd, UBCursor cursor)
		{
			// The base handler runs only when the caller's cursor is this view's cursor; the ID
			// switch below runs for any cursor.
			if( cursor != null && Cursor == cursor )
			{
				base.Command (id, cmd, cursor);
			}
			// check child controls command.

			switch(id)
			{
				case (int)ViewID.ZOOM: // 100:		//UBCtrlZoomFactor
				{
					// 0 applies the value typed in the zoom control; 10 and 20 fit the page to
					// width or height and read the resulting zoom back into the control. After
					// each case the editor zoom is saved to config.
					switch(cmd)
					{
						case 0:
							this._editor.ZoomFactor = this.zoomInfo.ZoomFactor;
							cursor.NeedInvalidate = true;
							_editor.Refresh();
							break;

						case 10:
							this._editor.FitDocumentToWidth();
							zoomInfo.ZoomFactor = this._editor.ZoomFactor;
							_editor.Refresh();
							break;

						case 20:
							_editor.FitDocumentToHeight();
							zoomInfo.ZoomFactor = _editor.ZoomFactor;
							_editor.Refresh();
							break;
					}
					this.Model.Config.Data.ZoomFactor = this._editor.ZoomFactor;

				}
					break;

				case (int)ViewID.APPLY: // 101:					// 작성일시 입력버튼 
				{
					// Documents whose record type is DEPART are view-only: a message is shown and
					// neither the work date nor the creation time is written.
					if( this.Model.WorkDocument != null && this.Model.WorkDocument.RecordType == (int)HCTRecord.RECORDTYPE.DEPART )
					{
						UBMsgBox.Show("구서식 문서는 조회만 가능합니다.", "확인", MessageBoxButtons.OK, null, StringAlignment.Center);
						return;
					}

					this.Model.Mapper.AssignWorkDate( this.workDate.Date );
					if( this.Model.WorkDocument != null )
					{
						this.Model.WorkDocument.CreateDateTime = workDate.Date;
					}
				}
					break;
				case (int)ViewID.WORKDATE: // 120:				//UBDateTextBox				
				{
					// The popup opens just below the date box, so its bottom-left corner is
					// converted to screen coordinates.
					Win32.POINT pt;
					pt.X = workDate.Bounds.X;
					pt.Y = workDate.Bounds.Bottom;

					Win32.ClientToScreen( Cursor.Wnd.Handle, ref pt );

					calendar.ID = (int)ViewID.CALENDAR; // 125;
					calendar.Model = Model;
					calendar.Date = workDate.Date;
					// With this view as dispatcher, the calendar reports its choice back through
					// Command under the CALENDAR ID.
					calendar.Dispatcher = this;
					calendar.Open( Cursor );
					Cursor.Popup.BackColor = Color.FromArgb(255, 255, 255);
					Cursor.Popup.Show( pt.X, pt.Y, 400, 400, calendar );

			}
					break;
				case (int)ViewID.CALENDAR: // 125:
					// Command 0 copies the picked date into the box and the Mediator only; the
					// document gets it when the apply button is pressed.
					if( cmd == 0 )
					{
						this.workDate.Date = this.calendar.Date;
						this.Model.Mediator.WorkDate = this.calendar.Date;
					}
					break;
			}

		}

		/// <summary>
		/// Points the Mediator at the caret's field like OnPosChanged, but reads the ID, option and
		/// format from the editor by field index.
		/// </summary>
		public void AssignPatient()
		{
			int fieldIndex = _editor.CurrentProperty.fieldIndex;
			int fieldID = _editor.GetFieldID( fieldIndex );
			int fieldGroup = UBEditorCtrl.GetGroupFromFieldID( fieldID );
			int fieldOption = _editor.GetFieldOption( fieldIndex );
			string fieldFormat = _editor.GetFieldFormat( fieldIndex );
			Model.Mediator.Init(fieldIndex, fieldID, fieldGroup, fieldOption,fieldFormat );
		}

		/// <summary>
		/// Relies on Model and Editor being set. The slider width and zoom come from config,
		/// printCopy is prefilled from the login user's copy count, and the checkbox stays hidden
		/// until a caret move calls OnMultiPage.
		/// </summary>
		public override void Open(UBCursor cursor)
		{
			Cursor = cursor;
			slider.DestWidth = model.Config.SliderWidth;
			slider.Open( Cursor );

			AddWinControl( workDate );
			this.printCopy.Text = string.Format("{0}", model.LoginUser.PrintCopy );
			AddWinControl( this.printCopy );

			ConstructToolBar();
			this.chkFirstPrintPage.Visible = false;

			this._ZoomFactor = this.model.Config.Data.ZoomFactor;
			
			Editor.ZoomFactor = this._ZoomFactor;
			this.zoomInfo.ZoomFactor = _ZoomFactor;


		}

		public override void CloseUp(UBCursor cursor)
		{
			base.CloseUp (cursor);
		}

		#region * property & method
		public bool IsAnimating
		{
			get { return slider.IsAnimating; }
		}

		public void SetSelectMode( int mode )
		{
			slider.SetViewType( mode );
		}

		public void RefreshList()
		{
			slider.RefreshList();
		}

		public void Focus()
		{
			_editor.Focus();
		}

		/// <summary>
		/// Copies the Mediator's work date into the date box, the opposite direction of the
		/// CALENDAR command.
		/// </summary>
		public void ApplyWorkDate()
		{
			workDate.Date = Model.Mediator.WorkDate;
		}
		#endregion

		#region scroll splitter
		/// <summary>
		/// Set while a drag of the splitter strip is in progress; m_pt holds the last screen
		/// position the drag width was measured from.
		/// </summary>
		protected bool bDownSplitter = false;
		protected Win32.POINT m_pt;
		/// <summary>
		/// A press inside the 17-wide strip right of the slider captures the mouse and starts a
		/// drag; other presses go to the base handler.
		/// </summary>
		protected override bool _LButtonDown (float px, float py, UBCursor cursor)
		{
			bDownSplitter = false;
			if(px >= slider.width && px <= (slider.width+17))
			{
				bDownSplitter = true;
				cursor.Capture = this;
				Win32.GetCursorPos( out m_pt );
				return true;
			}
			return base._LButtonDown (px, py, cursor);
		}

		protected override bool _MouseMove (float px, float py, UBCursor cursor)
		{
			// Moves that land inside the strip only set the resize cursor; the width changes on
			// captured moves outside it.
			if(px >= slider.width && px <= (slider.width+17) )
			{
				cursor.Wnd.Cursor = System.Windows.Forms.Cursors.SizeWE;
				return true;
			}

			if(bDownSplitter && cursor.Capture == this)
			{
				cursor.Wnd.Cursor = Cursors.SizeWE;
				Win32.POINT pt;
				Win32.GetCursorPos( out pt );
				float r = slider.DestWidth;

				// Width follows the horizontal movement: DestWidth 400, last x 500 and new x 530
				// give 400 - (500 - 530) = 430, then clamped to 350..550.
				r -= (m_pt.X - pt.X);
				if( r <= 350.0f )
				{
					r = 350.0f;
				}
				if(r >= 550.0f )
				{
					r = 550.0f;
				}
				slider.DestWidth = r;
				// Saving to config lets Open restore the same width; updating m_pt makes the next
				// delta relative to this move.
				model.Config.SliderWidth = slider.DestWidth;
				m_pt = pt;
				
			
				RefreshLayout();
				RefreshLayout();
				if( _editor != null )
				{
					_editor.Invalidate();
				}
				
				if( cursor != null )
				{
					cursor.Wnd.Invalidate();
				}
				return true;
			}


			cursor.Wnd.Cursor = Cursors.Default;
			return base._MouseMove (px, py, cursor);
		}

		/// <summary>
		/// Ends the drag and releases capture only if this view holds it.
		/// </summary>
		protected override bool _LButtonUp (float px, float py, UBCursor cursor)
		{
			bDownSplitter = false;
			if( cursor.Capture == this )
			{
				cursor.Capture = null;
			}
			return base._LButtonUp (px, py, cursor);
		}

		/// <summary>
		/// Leaving clears the drag flag but leaves any capture for _LButtonUp to release.
		/// </summary>
		protected override void _MouseLeave (UBCursor cursor)
		{
			bDownSplitter = false;
			base._MouseLeave (cursor);
		}
		#endregion scroll splitter

		/// <summary>
		/// The first-page-only option is offered only when the document has more than one page.
		/// </summary>
		public void OnMultiPage()
		{
			if( this.model.Mapper.Editor.GetTotalPage() > 1 )
			{
				this.chkFirstPrintPage.Visible = true;
			}
			else
			{
				this.chkFirstPrintPage.Visible = false;
			}
		}

		/// <summary>
		/// Returns the box text as typed, without parsing it as a number.
		/// </summary>
		public string PrintCopy
		{
			get { return this.printCopy.Text; }
		}

		public bool PrintFirstPage
		{
			get { return this.chkFirstPrintPage.Checked; }
		}
	}
}
