/*
 * Hosts four panels in a sliding side container and shows one of them at a time as currentCtrl,
 * chosen by SetViewType. StartAnimate arms an opening or closing slide. RunAnimate, called
 * repeatedly, grows or shrinks the container's width in halving steps timed by a stopwatch, until
 * it snaps to DestWidth or zero. Mouse input goes to the shown panel in container-local
 * coordinates, except clicks on the close mark at the top right, which send the close command to
 * the main form. Model and Open are passed to all four panels.
 */
using System;
using System.Diagnostics;
using System.Drawing;

using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
	public class FormSliderContainer : UBControl 
	{
		protected UBControl  currentCtrl = null;
		protected UBControl  childControl = null;
		protected bool bAnimating = false;
		/// <summary>
		/// Number of elapsed 50 ms steps, taken by RunAnimate from sw; eight steps end the slide.
		/// </summary>
		protected int animateCount;
		/// <summary>
		/// Set from StartAnimate's argument. RunAnimate treats -1 as closing and any other value as
		/// opening, and resets it to 0 when done.
		/// </summary>
		protected int vector = 0;
		protected long tick = 0;
		protected bool bOverClose = false;
		protected FormMyDocList mydoc = new FormMyDocList();
		protected FormDocHistoryList docHistory = new FormDocHistoryList();
		protected FormPatientHistoryList patientHistory = new FormPatientHistoryList();
		protected FormChartMain		    chart = new FormChartMain();
		/// <summary>
		/// Full open width, which is also the width the shown panel gets in RefreshLayout.
		/// </summary>
		protected float destWidth = 350f;
		public System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
		public FormSliderContainer() : base()
		{
			this.Expanded = false;
			this.DocLeft = true;
			mydoc.Parent = this;
			
			this.docHistory.Parent = this;
			this.docHistory.ID = 100;

			patientHistory.Parent = this;
			patientHistory.ID = 200;
			
			chart.Parent = this;
		}
		public bool Expanded {
			get;
			set;
		}
		public bool DocLeft {
			get;
			set;
		}
		public UBControl ContainerControl {
			get {
				return this.childControl;
			}
			set {
				this.childControl = value;
				this.RefreshLayout();
			}
		}
		protected override void _Render (System.Drawing.Graphics g, float left, float top, UBCursor cursor)
		{	
			RectangleF r = ConvertToScreen( rcBounds, left, top, cursor.ZoomFactor );			
			// The panel is drawn only while the container has width, and the close mark is hidden
			// during a slide.
			if( rcBounds.Width != 0 && this.currentCtrl != null ) {
				this.currentCtrl.Render(g, left+ rcBounds.X, top+ rcBounds.Y, cursor);
			}
			if( ! bAnimating ) {
				RectangleF rc = r;
				// The close mark is a 16 by 16 cross placed 25 units from the right and 8 from the
				// top, drawn thicker while the pointer is over it.
				rc.X = r.X + r.Width - 25;
				rc.Y = r.Y + 8;
				rc.Width = 16;
				rc.Height = 16;
				
				float cx = rc.X + rc.Width / 2;
				float cy = rc.Y + rc.Height / 2;
				Pen pen = new Pen(Color.FromArgb(34,34,34));
				if( this.bOverClose )
					pen.Width = 2;
				g.DrawLine( pen, cx - 5, cy - 5, cx + 5, cy + 5 );
				g.DrawLine( pen, cx - 5, cy + 5, cx + 5, cy - 5 );
			}
		}
		protected override void RefreshLayout ()
		{
			// Pins the panel's right edge to the container's right edge at full DestWidth. While
			// the container is narrower, the panel starts at a negative x and only its right part
			// lies inside.
			if( this.currentCtrl != null )
				this.currentCtrl.SetBounds(rcBounds.Width - this.DestWidth, 0, DestWidth, rcBounds.Height);
		}
		public float DestWidth {
			get {
				return this.destWidth;
			}
			set{
				this.destWidth = value;
			}
		}
		public void StartAnimate( int _vector = 1)
		{
			// Opening an already open container only moves the shown list to its current document,
			// without animating.
			if( _vector == 1 ) {
				if( this.Expanded  )
				{
					if(this.currentCtrl == mydoc)
						mydoc.PositionCurrentDocument();
					else if(this.currentCtrl == docHistory)
						docHistory.PositionCurrentDocument();
					else if(this.currentCtrl == patientHistory)
						patientHistory.PositionCurrentDocument();
				 	return;
				}
			} else if( _vector == -1 ) {
				// Closing shuts all four panels first, even when the container is already
				// collapsed, in which case nothing animates.
				mydoc.Close();
				docHistory.Close();
				patientHistory.Close();
				chart.Close();
				if( ! this.Expanded ) {
					return;
				}
			}
			vector = _vector;
			bAnimating = true;
			this.animateCount = 0;
			sw.Reset();
			sw.Start();
		}
		public void RunAnimate()
		{
			if( ! this.bAnimating )
				return;
			bOverClose = false;
			float nFirstWidth = 0;
			float width = destWidth / 2;
			int nAni = 8;
			if( vector == -1 )
			{
				// Widths halve at each step: with destWidth 350 the steps are 175, 87.5, 43.75 and
				// so on. After k opening steps the width is 350 × (1 − 2^−k), e.g. 262.5 after
				// two. Closing uses 7 − k steps, so it starts near 347.3 and shrinks.
				for( int i=0; i<nAni - this.animateCount - 1; i++)
				{
					nFirstWidth += width;
					width /= 2;
				}
			}
			else
			{
				for( int i=0; i<this.animateCount; i++)
				{								
					nFirstWidth += width;				
					width /= 2;
				}
			}
			// The width uses the step count from the previous call, before the stopwatch updates
			// it.
			this.rcBounds.Width = nFirstWidth;
			this.animateCount = (int) (sw.ElapsedMilliseconds / 50);	
			// After eight steps (400 ms), the width snaps to its final value and the shown list
			// moves to the current document.
			if( this.animateCount >= nAni )
			{
				bAnimating = false;
				if( vector == -1 )
				{
					this.Expanded = false;
					rcBounds.Width = 0;
				}
				else
				{
					this.Expanded = true;
					rcBounds.Width = destWidth;
				}
				vector = 0;
				sw.Stop();
				if(this.currentCtrl == mydoc)
					mydoc.PositionCurrentDocument();
				else if(this.currentCtrl == docHistory)
					docHistory.PositionCurrentDocument();
				else if(this.currentCtrl == patientHistory)
					patientHistory.PositionCurrentDocument();
			}
		}
		public bool IsAnimating {
			get {
				return bAnimating;
			}
		}
		protected override Boolean _LButtonDown (Single px, Single py, UBCursor cursor)
		{
			RectangleF r = this.rcBounds;
			// The close hit box is 30 by 30 at 35 units from the right edge, larger than the drawn
			// mark.
			r.X = rcBounds.Width - 35;
			r.Y = 0;
			r.Width = 30;
			r.Height = 30;
			if( r.Contains( px - x, py - y ) ) {
				cursor.MainForm.Command(Main.CMD_CLOSE_SLIDER, 0);
				return true;
			}
			if( this.currentCtrl != null )
				return this.currentCtrl.LButtonDown(px - x, py - y, cursor);
			return base._LButtonDown (px, py, cursor);
		}
		protected override Boolean _LButtonUp (Single px, Single py, UBCursor cursor)
		{
			if( this.currentCtrl != null )
				return this.currentCtrl.LButtonUp(px - x, py - y, cursor);
			return base._LButtonUp (px, py, cursor);
		}

		protected override Boolean _LButtonDblClk (Single px, Single py, UBCursor cursor)
		{
			if( currentCtrl != null )
				return this.currentCtrl.LButtonDblClk(px - x, py - y, cursor);
			return base._LButtonDblClk (px, py, cursor);
		}
	
		protected override Boolean _MouseMove (Single px, Single py, UBCursor cursor)
		{
			bOverClose = false;
			RectangleF r = this.rcBounds;
			r.X = rcBounds.Width - 35;
			r.Y = 0;
			r.Width = 30;
			r.Height = 30;
			if( r.Contains( px - x, py - y ) ) {
				bOverClose = true;
				cursor.NeedInvalidate = true;
				return true;
			}
			if( this.currentCtrl != null )
				return currentCtrl.MouseMove(px - x, py - y, cursor);
			return base._MouseMove (px, py, cursor);
		}

		protected override void _MouseWheel (Int32 delta, UBCursor cursor)
		{
			if( this.currentCtrl != null )
				currentCtrl.MouseWheel(delta, cursor);
			// The wheel goes to the panel and then to the base handler as well.
			base._MouseWheel (delta, cursor);
		}

		protected override Boolean _RButtonUp (Single px, Single py, UBCursor cursor)
		{
			if( this.currentCtrl != null )
				return this.currentCtrl.RButtonUp(px - x, py - y, cursor);
			return base._RButtonUp (px, py, cursor);
		}		
		public override void Command (int id, int cmd, UBCursor cursor)
		{
			base.Command (id, cmd, cursor);
			
		}
		public void SetViewType( int viewType )
		{
			this.mydoc.Close();			
			this.docHistory.Close();					
			this.patientHistory.Close();			
			this.chart.Close();
			// All panels are closed before one is loaded; values 0 to 3 select mydoc,
			// patientHistory, docHistory and chart.
			switch( viewType ) {
				case 0:
					currentCtrl = mydoc;
					mydoc.InitData();
					RefreshLayout();
					break;
				case 1:					
					patientHistory.InitData();
					currentCtrl = patientHistory;
					RefreshLayout();
					break;
				case 2:					
					docHistory.InitData();
					currentCtrl = docHistory;
					RefreshLayout();
					break;
				case 3:
					chart.InitData();
					currentCtrl = chart;
					RefreshLayout();
					break;
			}
	
		}
		/// <summary>
		/// Write-only; the same model goes to all four panels.
		/// </summary>
		public FormModel Model {
			set {
				mydoc.Model = value;
				patientHistory.Model = value;
				docHistory.Model = value;				
				chart.Model = value;
			}
		}
		public override void Open (UBCursor cursor)
		{
			base.Open (cursor);
			mydoc.Open(cursor);
			docHistory.Open(cursor);
			patientHistory.Open(cursor);
			chart.Open(cursor);
		}
		public void Candidate(UBCursor cursor)
		{
			if( currentCtrl == chart ) {
				chart.Candidate(cursor);
			}
		}
		public void RefreshList()
		{
			// Reloads only the panel currently shown and leaves the others untouched.
			if( currentCtrl == chart ) {
				chart.InitData();
				RefreshLayout();
			}
			if( currentCtrl == patientHistory ) {
				patientHistory.InitData();
				RefreshLayout();
			}
			if( currentCtrl == docHistory ) {
				docHistory.InitData();
				RefreshLayout();
			}
			if( currentCtrl == mydoc ) {
				mydoc.InitData();
				RefreshLayout();
			}
		}
	}
}
