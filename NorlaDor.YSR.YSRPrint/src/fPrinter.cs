/*
 * Shows one ActiveReport in a modal preview window, then prints it or exports it to an .xls file.
 * The constructors store the report, the caption title, an optional printer name and whether the
 * report still needs running. On load the report is bound to the viewer, the page labels are
 * filled, and window geometry is restored from an INI file that FormClosing writes back. The print
 * button either exports, first checking the masking option and the statistic columns set through
 * SetValue and asking for a download reason, or it opens the print dialog. p_zoom is shared by the
 * size box and the zoom buttons.
 */
namespace NorlaDor.YSR.YSRPrint
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Drawing.Printing;
	using NorlaDor.YSR.YSRComClass;
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Export;
	using DataDynamics.ActiveReports.Export.Xls;
	using DataDynamics.ActiveReports.Document;
	using System.Data;


	/// <summary>
	/// Print-preview window for one ActiveReport: page navigation, zoom, multi-page layout,
	/// printing and .xls export. Window size, position and maximized state persist in an INI file
	/// between sessions.
	/// </summary>
	public class fPrinter : System.Windows.Forms.Form
	{
		private const string c_title = "출력 미리보기  [";
		/// <summary>
		/// Zoom step per button click, 0.05 of full size, which is 5 percentage points.
		/// </summary>
		private const float c_rate = 0.05f;
		private ActiveReport rpt;
		private string m_Title = string.Empty;
		/// <summary>
		/// These fields are static, so every instance shares them. SetValue must run before
		/// HasPrivacyField or the privacy memo dialog, or both use whatever the last instance
		/// stored.
		/// </summary>
		private static enSubject FStatId;
		private static enViewLarge FGridOrder;
		private static string FTitle;
		private static string FUserId;
		private static string FIpAddr;
		private static string FAppname;
		/// <summary>
		/// Current zoom factor, where 1 means 100%; -1 and -2 stand for width fit and page fit as
		/// set by cb_ViewSize_SelectedIndexChanged.
		/// </summary>
		private float p_zoom = 1;
		private string usePrinter = string.Empty;
		/// <summary>
		/// Holds the last STATCOLS result; only its row count is read.
		/// </summary>
		private static DataTable AYSRTable = null;
		/// <summary>
		/// Path chosen in the last save dialog, passed on to callExcel.
		/// </summary>
		private string m_FilePath = string.Empty;
		/// <summary>
		/// When true, initValues runs the report before binding its document to the viewer.
		/// </summary>
		private bool IsRun = true;
		/// <summary>
		/// Write-only; same effect as the constructor's printer argument and read by callPrint.
		/// </summary>
		public string Printer { set { usePrinter = value; } }
		public System.Windows.Forms.Button bt_Close;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lb_total;
		private System.Windows.Forms.Button bt_Small;
		private System.Windows.Forms.Button bt_Large;
		private System.Windows.Forms.ComboBox cb_ViewSize;
		private System.Windows.Forms.ComboBox cb_ViewDiv;
		private System.Windows.Forms.Button bt_after;
		private System.Windows.Forms.Button bt_before;
		private System.Windows.Forms.TextBox tb_page;
		private System.Windows.Forms.PictureBox pb_logo;
		/// <summary>
		/// Result of the last callPrint, returned by Execute and PrintOut.
		/// </summary>
		private bool IsPrinted = false;
		/// <summary>
		/// Bare total page count as text, set as a side effect of TotalPage.
		/// </summary>
		private string TPage;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.SaveFileDialog sFD;
		private DataDynamics.ActiveReports.Viewer.Viewer R_view;
		public System.Windows.Forms.CheckBox cbExcel;
		private System.Windows.Forms.Button bt_print;
		private System.Windows.Forms.PrintDialog printDialog1;

		private System.ComponentModel.Container components = null;		
		
        /// <summary>
        /// Uses the document's own printer, and the report runs when the form loads.
        /// </summary>
        public fPrinter(ActiveReport _ar, string _title)
		{
			InitializeComponent();

			m_Title								  = _title;
			this.Text							  = c_title + m_Title + "]";
			this.rpt							  = _ar;
			setEvent();
		}

        /// <summary>
        /// A non-empty printer name replaces the document's printer when callPrint runs.
        /// </summary>
        public fPrinter(ActiveReport _ar, string _title, string _printer)
		{
			InitializeComponent();

			m_Title								  = _title;
			this.Text							  = c_title + m_Title + "]";
			this.rpt							  = _ar;
			usePrinter							  = _printer;
			setEvent();
		}

		/// <summary>
		/// Pass false for a report the caller has already run, so loading the form does not run it
		/// again.
		/// </summary>
		public fPrinter(ActiveReport _ar, string _title, string _printer, bool _run)
		{
			InitializeComponent();

			m_Title								  = _title;
			this.Text							  = c_title + m_Title + "]";
			this.rpt							  = _ar;
			usePrinter							  = _printer;
			this.IsRun							  = _run;
			setEvent();
		}

        /// <summary>
        /// Stores the values in statics, so the last call wins for every open window.
        /// HasPrivacyField and the privacy memo dialog read them.
        /// </summary>
        public void SetValue(enSubject MStatId, enViewLarge MGridOrder, string MTitle, string MUserId, string MIpAddr,string MAppName)
		{
            FStatId = MStatId;
            FGridOrder = MGridOrder;
            FTitle = MTitle;
            FUserId = MUserId;
            FIpAddr = MIpAddr;
            FAppname = MAppName;
		}

		public static bool HasPrivacyField()
		{
            int stid = UBString.ConvEnumToInt(FStatId);
            // STATCOLS.GRIDORDER is one-based while the enum converts zero-based, hence the +1.
            // For c11503g02 the query always uses grid 1, whatever was passed.
            int order = UBString.ConvEnumToInt(FGridOrder) + 1;
            if (FStatId == enSubject.c11503g02)
                order = 1;
            // The result replaces AYSRTable on every call.
            AYSRTable = YSRConnect.YSRExecuteFill(
			    					"SELECT C.COLID, C.STATID, C.GRIDORDER, C.COLNAME, C.COL "
                                    + "  FROM DBA.STATCOLS AS C "
                                    + " WHERE C.STATID = " + stid.ToString() + " "
                                    + "   AND C.GRIDORDER = " + order.ToString() + " "
                                    + "   AND ((C.COL = 'PREGI') OR (C.COL = 'REGINUM') OR (C.COLNAME LIKE '%주민등록번호%') OR (C.COLNAME LIKE '%주민번호%') ) "
                                    , "STATCOLS");
			// True when any column of that statistic and grid is an ID-number column, matched by
			// column code or by a name containing the ID-number wording.
			return (AYSRTable.Rows.Count > 0);
		}

        private void setEvent()
        {

        } 

		/// <summary>
		/// Disposes the designer container along with the form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		
		/// <summary>
		/// cb_ViewDiv is sorted, so index 0 is "1X1", which the zoom handlers use to return to
		/// single-page view. The viewer toolbar is hidden, so navigation runs through this form's
		/// buttons. The viewer starts with 2 rows by 3 columns preset, but multi-page mode stays
		/// off until a layout is picked.
		/// </summary>
		private void InitializeComponent()
		{ 
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fPrinter));
            this.bt_print = new System.Windows.Forms.Button();
            this.bt_Close = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.bt_Small = new System.Windows.Forms.Button();
            this.bt_Large = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.cb_ViewSize = new System.Windows.Forms.ComboBox();
            this.cb_ViewDiv = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lb_total = new System.Windows.Forms.Label();
            this.bt_after = new System.Windows.Forms.Button();
            this.bt_before = new System.Windows.Forms.Button();
            this.tb_page = new System.Windows.Forms.TextBox();
            this.pb_logo = new System.Windows.Forms.PictureBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbExcel = new System.Windows.Forms.CheckBox();
            this.R_view = new DataDynamics.ActiveReports.Viewer.Viewer();
            this.sFD = new System.Windows.Forms.SaveFileDialog();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_logo)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // bt_print
            // 
            this.bt_print.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_print.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bt_print.Location = new System.Drawing.Point(784, 12);
            this.bt_print.Name = "bt_print";
            this.bt_print.Size = new System.Drawing.Size(88, 25);
            this.bt_print.TabIndex = 2;
            this.bt_print.Text = "출력(&P)";
            this.bt_print.Click += new System.EventHandler(this.bt_print_Click);
            // 
            // bt_Close
            // 
            this.bt_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_Close.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bt_Close.Location = new System.Drawing.Point(788, 730);
            this.bt_Close.Name = "bt_Close";
            this.bt_Close.Size = new System.Drawing.Size(88, 25);
            this.bt_Close.TabIndex = 10;
            this.bt_Close.Text = "닫기(&C)";
            this.bt_Close.Click += new System.EventHandler(this.bt_Close_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.bt_Small);
            this.groupBox1.Controls.Add(this.bt_Large);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cb_ViewSize);
            this.groupBox1.Controls.Add(this.cb_ViewDiv);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(776, 216);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(100, 204);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "화면";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(8, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 16);
            this.label1.TabIndex = 26;
            this.label1.Text = "< 화면 구성 >";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bt_Small
            // 
            this.bt_Small.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_Small.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bt_Small.Location = new System.Drawing.Point(6, 168);
            this.bt_Small.Name = "bt_Small";
            this.bt_Small.Size = new System.Drawing.Size(88, 25);
            this.bt_Small.TabIndex = 25;
            this.bt_Small.Text = "축소(&L)";
            this.bt_Small.Click += new System.EventHandler(this.bt_Small_Click);
            // 
            // bt_Large
            // 
            this.bt_Large.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_Large.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bt_Large.Location = new System.Drawing.Point(6, 136);
            this.bt_Large.Name = "bt_Large";
            this.bt_Large.Size = new System.Drawing.Size(88, 25);
            this.bt_Large.TabIndex = 24;
            this.bt_Large.Text = "확대(&G)";
            this.bt_Large.Click += new System.EventHandler(this.bt_Large_Click);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Location = new System.Drawing.Point(6, 84);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 16);
            this.label3.TabIndex = 23;
            this.label3.Text = "< 화면 크기 >";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cb_ViewSize
            // 
            this.cb_ViewSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_ViewSize.Items.AddRange(new object[] {
                                                             "10 %",
                                                             "25 %",
                                                             "50 %",
                                                             "75 %",
                                                             "100 %",
                                                             "200 %",
                                                             "400 %",
                                                             "800 %",
                                                             "쪽맞춤",
                                                             "폭맞춤"});
            this.cb_ViewSize.Location = new System.Drawing.Point(6, 104);
            this.cb_ViewSize.Name = "cb_ViewSize";
            this.cb_ViewSize.Size = new System.Drawing.Size(88, 20);
            this.cb_ViewSize.TabIndex = 21;
            this.cb_ViewSize.Text = "100 %";
            this.cb_ViewSize.SelectedIndexChanged += new System.EventHandler(this.cb_ViewSize_SelectedIndexChanged);
            // 
            // cb_ViewDiv
            // 
            this.cb_ViewDiv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_ViewDiv.Items.AddRange(new object[] {
                                                            "1X1",
                                                            "1X2",
                                                            "1X3",
                                                            "2X1",
                                                            "2X2",
                                                            "2X3"});
            this.cb_ViewDiv.Location = new System.Drawing.Point(6, 48);
            this.cb_ViewDiv.Name = "cb_ViewDiv";
            this.cb_ViewDiv.Size = new System.Drawing.Size(88, 20);
            this.cb_ViewDiv.Sorted = true;
            this.cb_ViewDiv.TabIndex = 20;
            this.cb_ViewDiv.Text = "1X1";
            this.cb_ViewDiv.SelectedIndexChanged += new System.EventHandler(this.cb_ViewDiv_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.lb_total);
            this.groupBox2.Controls.Add(this.bt_after);
            this.groupBox2.Controls.Add(this.bt_before);
            this.groupBox2.Controls.Add(this.tb_page);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Location = new System.Drawing.Point(776, 56);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(100, 152);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "페이지";
            // 
            // lb_total
            // 
            this.lb_total.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lb_total.Location = new System.Drawing.Point(6, 24);
            this.lb_total.Name = "lb_total";
            this.lb_total.Size = new System.Drawing.Size(88, 16);
            this.lb_total.TabIndex = 21;
            this.lb_total.Text = "총 999쪽중";
            this.lb_total.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bt_after
            // 
            this.bt_after.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_after.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bt_after.Location = new System.Drawing.Point(6, 112);
            this.bt_after.Name = "bt_after";
            this.bt_after.Size = new System.Drawing.Size(88, 25);
            this.bt_after.TabIndex = 20;
            this.bt_after.Text = "다음페이지(&A)";
            this.bt_after.Click += new System.EventHandler(this.bt_after_Click);
            // 
            // bt_before
            // 
            this.bt_before.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_before.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bt_before.Location = new System.Drawing.Point(6, 76);
            this.bt_before.Name = "bt_before";
            this.bt_before.Size = new System.Drawing.Size(88, 25);
            this.bt_before.TabIndex = 19;
            this.bt_before.Text = "이전페이지(&B)";
            this.bt_before.Click += new System.EventHandler(this.bt_before_Click);
            // 
            // tb_page
            // 
            this.tb_page.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_page.Location = new System.Drawing.Point(6, 44);
            this.tb_page.Name = "tb_page";
            this.tb_page.Size = new System.Drawing.Size(88, 21);
            this.tb_page.TabIndex = 18;
            this.tb_page.Text = "3쪽";
            this.tb_page.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tb_page.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_page_KeyPress);
            // 
            // pb_logo
            // 
            this.pb_logo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pb_logo.Image = ((System.Drawing.Image)(resources.GetObject("pb_logo.Image")));
            this.pb_logo.Location = new System.Drawing.Point(780, 608);
            this.pb_logo.Name = "pb_logo";
            this.pb_logo.Size = new System.Drawing.Size(88, 48);
            this.pb_logo.TabIndex = 22;
            this.pb_logo.TabStop = false;
            this.pb_logo.Visible = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.cbExcel);
            this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox3.Location = new System.Drawing.Point(776, 432);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(100, 60);
            this.groupBox3.TabIndex = 23;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "파일출력";
            // 
            // cbExcel
            // 
            this.cbExcel.Location = new System.Drawing.Point(8, 28);
            this.cbExcel.Name = "cbExcel";
            this.cbExcel.Size = new System.Drawing.Size(76, 24);
            this.cbExcel.TabIndex = 28;
            this.cbExcel.Text = "엑셀출력";
            this.cbExcel.CheckedChanged += new System.EventHandler(this.cbExcel_CheckedChanged);
            // 
            // R_view
            // 
            this.R_view.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.R_view.BackColor = System.Drawing.SystemColors.Control;
            this.R_view.Location = new System.Drawing.Point(3, 8);
            this.R_view.Name = "R_view";
            this.R_view.ReportViewer.AllowSplitter = false;
            this.R_view.ReportViewer.CurrentPage = 0;
            this.R_view.ReportViewer.DisplayUnits = DataDynamics.ActiveReports.Viewer.DisplayUnits.Centimeters;
            this.R_view.ReportViewer.MultiplePageCols = 3;
            this.R_view.ReportViewer.MultiplePageRows = 2;
            this.R_view.Size = new System.Drawing.Size(765, 746);
            this.R_view.TabIndex = 24;
            this.R_view.TableOfContents.Text = "Contents";
            this.R_view.TableOfContents.Width = 200;
            this.R_view.Toolbar.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
            this.R_view.Toolbar.Visible = false;
            // 
            // sFD
            // 
            this.sFD.DefaultExt = "xls";
            this.sFD.Filter = "xls files (*.xls)|*.xls";
            // 
            // fPrinter
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(884, 771);
            this.Controls.Add(this.R_view);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.pb_logo);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.bt_Close);
            this.Controls.Add(this.bt_print);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 540);
            this.Name = "fPrinter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "출력 미리보기";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closed += new System.EventHandler(this.fPrinter_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.fPrinter_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_logo)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

		}


		/// <summary>
		/// initValues must come first, because initForm reads the page count from the document that
		/// initValues binds.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			initValues();
			initForm();
		}


		private void initValues()
		{
			// When IsRun is false, the caller must already have run the report, or the document
			// has no pages.
			if (this.IsRun)
			{
				rpt.Run(true);
			}

			// The viewer shows the report's document directly, so printing and export from
			// R_view.Document and rpt.Document work on the same pages.
			R_view.Document = rpt.Document;
		}


		/// <summary>
		/// Puts the hidden logo image in the bottom-right corner of the sending report as a clipped
		/// watermark; sender must be an ActiveReport.
		/// </summary>
		private void onStartReport(object sender, System.EventArgs e)
		{
			((ActiveReport)sender).Watermark				= pb_logo.Image;
			((ActiveReport)sender).WatermarkAlignment		= PictureAlignment.BottomRight;
			((ActiveReport)sender).WatermarkSizeMode		= SizeModes.Clip;
		}


		private void initForm()
		{
			{
				// The total is taken after the document is bound, e.g. 12 pages shows "총 12쪽중 ".
				lb_total.Text						 = TotalPage(R_view.Document.Pages.Count);
				tb_page.Text						 = PageNum(R_view.ReportViewer.CurrentPage);
				StringBuilder strRtn			     = new StringBuilder(16);
                // A missing key yields the default "TRUE", so the window opens maximized until a
                // closed window has saved its state.
                CiniMgr.GetPrivateProfileString("PrintWindowState","IsMax", "TRUE",strRtn,16,@"C:\Windows\FStat_C.INI");
				if (strRtn.ToString() == "TRUE")
					this.WindowState							  = FormWindowState.Maximized;
				else
				{
					this.WindowState				     = FormWindowState.Normal;
                    // Left and Top are only restored for a normal window. Height and Width are
                    // applied in both cases, and the stored values win over the designer defaults.
                    this.Left                    = System.Convert.ToInt32(CiniMgr.GetPrivateProfileInt("PrintWindowLocation", "Left", this.Location.X, @"C:\Windows\FStat_C.INI"));
                    this.Top                     = System.Convert.ToInt32(CiniMgr.GetPrivateProfileInt("PrintWindowLocation", "Top", this.Location.Y, @"C:\Windows\FStat_C.INI"));
				}
                                  
                // Size defaults to the current size when the INI has no entry.
                this.Height                      = System.Convert.ToInt32(CiniMgr.GetPrivateProfileInt("PrintWindowSize", "Height", this.Size.Height, @"C:\Windows\FStat_C.INI"));
                this.Width                       = System.Convert.ToInt32(CiniMgr.GetPrivateProfileInt("PrintWindowSize", "Width", this.Size.Width, @"C:\Windows\FStat_C.INI"));
			}
		}


		private string TotalPage(long _pcnt)
		{
			// Keeps the bare total count in TPage alongside the display string.
			TPage								  = System.Convert.ToString(_pcnt);
			return "총 " + System.Convert.ToString(_pcnt) + "쪽중 ";
		}


		/// <summary>
		/// Formats a page number for tb_page, e.g. 3 becomes "3쪽".
		/// </summary>
		private string PageNum(int _page)
		{
			return System.Convert.ToString(_page) + "쪽";
		}

		
		private void bt_before_Click(object sender, System.EventArgs e)
		{
            // Never steps below page 1.
            if (R_view.ReportViewer.CurrentPage > 1)
            {
                R_view.ReportViewer.CurrentPage = R_view.ReportViewer.CurrentPage - 1;
                tb_page.Text = PageNum(R_view.ReportViewer.CurrentPage);
            }
		}

        
		/// <summary>
		/// The page is not compared with the page count here, and any exception from the viewer
		/// appears as a message box instead of propagating.
		/// </summary>
		private void bt_after_Click(object sender, System.EventArgs e)
		{
            try
            {
                R_view.ReportViewer.CurrentPage = R_view.ReportViewer.CurrentPage + 1;
                tb_page.Text = PageNum(R_view.ReportViewer.CurrentPage);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
		}

		//페이지 jump
		private void tb_page_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
            // Enter (character 13) commits the typed number as a page jump.
            if (e.KeyChar == (char)13)
            {
                
                int spnum = Convert.ToInt32(((System.Windows.Forms.TextBox)sender).Text);
                // Numbers past the last page are clamped to the last page.
                if (spnum <= R_view.Document.Pages.Count)
                {
                    ((System.Windows.Forms.TextBox)sender).Text = PageNum(spnum);
                    R_view.ReportViewer.CurrentPage = spnum;
                }
                else
                {
                    ((System.Windows.Forms.TextBox)sender).Text = PageNum(R_view.Document.Pages.Count);
                    R_view.ReportViewer.CurrentPage = R_view.Document.Pages.Count;
                }
            }
            else
            {
                // Any keystroke that is not a digit clears the whole box, not just that character.
                Regex rex = new Regex("^[0-9]");
                if (!rex.Match(Convert.ToString(e.KeyChar)).Success)
                    ((System.Windows.Forms.TextBox)sender).Text = "";
            }
		}

		/// <summary>
		/// The report title becomes the suggested file name. Cancelling the dialog exports nothing
		/// and leaves m_FilePath unchanged.
		/// </summary>
		private void callExcelWork()
		{
			sFD.FileName                               = m_Title;
			if (sFD.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				m_FilePath                             = sFD.FileName;
				callExcel(m_FilePath);
			}
		}

        private void bt_print_Click(object sender, System.EventArgs e)
        {
            // The checkbox is read at click time, so it chooses between .xls export and printing.
            if (cbExcel.Checked)
            {
                string strMasking = YSRQueryCom.fctGetOptionValue("USE FSTAT REGI MASKING"); 
                // && short-circuits, so the STATCOLS query runs only when masking is not set to
                // "1".
                if (strMasking != "1" && HasPrivacyField())
                {
                    frmPrivacyMemo fpms = new frmPrivacyMemo();

                    fpms.SetValue(FTitle, FUserId, FIpAddr, FAppname);
                    // The download reason is logged before the save dialog opens. Cancelling the
                    // save afterwards still leaves the log entry. Cancelling this memo dialog
                    // exports nothing.
                    if(fpms.ShowDialog() == DialogResult.OK)
                    {
                        fpms.SetPILOG_DOWNLOADREASON();
                        callExcelWork();
                    }

                }
                else
                {
                    callExcelWork();
                }
                
            }
            else
                callPrint();
        }

		/// <summary>
		/// Exports rpt.Document, the same document the viewer shows, so it carries the pages
		/// already run.
		/// </summary>
		private void callExcel(string _filename)
		{
			XlsExport xls							   = new XlsExport();
			// Cell merging keeps report boxes that span columns as single cells in the sheet.
			xls.MinColumnWidth						   = 0.3f;
			xls.UseCellMerging						   = true;
			xls.Export(rpt.Document, _filename);
		}

		public bool callPrint()
		{
			try
			{
				// A printer chosen by the caller overrides the document default before the dialog
				// shows, so the dialog opens on that printer.
				if (usePrinter != string.Empty)
					R_view.Document.Printer.PrinterName    = usePrinter;
				if (R_view.Document != null)
				{					
					// AllowSomePages lets the user choose a page range in the dialog.
					printDialog1.AllowSomePages			   = true;
					printDialog1.ShowHelp				   = true;
					printDialog1.Document				   = R_view.Document.Printer;
					if (printDialog1.ShowDialog() == DialogResult.OK)
					{
						// IsPrinted turns true only on this path; a later cancelled dialog sets it
						// back to false.
						R_view.Document.Print(false, true, true);
						IsPrinted						   = true;
					}
					else
						IsPrinted						   = false;
				}				
			}
			catch
			{
				if (!IsPrinted)
					IsPrinted						       = false;
			}

			// False when the dialog was cancelled or nothing was printed.
			return IsPrinted;
		}

		public bool Execute()
		{
			this.ShowDialog();
			// Modal. Reports whether a print was confirmed while the window was open, not whether
			// the user closed it with OK.
			return IsPrinted;
		}

		/// <summary>
		/// Prints without showing the window: the report is loaded again, then the print dialog
		/// appears.
		/// </summary>
		public bool PrintOut()
		{
			initValues();
			return callPrint();
		}

		public void PrintExcel()
		{
			initValues();
			// Follows the same path as the print button, so it exports only when cbExcel is
			// checked and otherwise prints.
			bt_print_Click(null, null);
		}

        /// <summary>
        /// Choosing a size always returns to single-page view first.
        /// </summary>
        private void cb_ViewSize_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                R_view.ReportViewer.MultiplePageMode = false;
                // Setting index 0 ("1X1") raises cb_ViewDiv_SelectedIndexChanged only when another
                // layout was selected.
                this.cb_ViewDiv.SelectedIndex = 0;
                // "100 %" splits to "100 ", which Convert.ToInt32 accepts. The fit entries have no
                // number and throw, so the catch maps them to the negative zoom codes.
                string[] split = cb_ViewSize.Text.Split(new char[] { '%' });
                int fSize = System.Convert.ToInt32(split[0]);
                // Integer percent to factor, e.g. "200 %" gives 200 and then 2.0.
                p_zoom = (float)(fSize / 100d);
            }
            catch
            {
                // Any other unparsable text leaves p_zoom at its previous value.
                if (cb_ViewSize.Text == "쪽맞춤")
                    p_zoom = -2;
                else if (cb_ViewSize.Text == "폭맞춤")
                    p_zoom = -1;
            }

            // A negative p_zoom is passed straight to the viewer as the fit-mode code.
            R_view.ReportViewer.Zoom = p_zoom;
        }

        private void bt_Large_Click(object sender, System.EventArgs e)
        {

            // Multi-page mode is turned off directly here, even when the layout box already shows
            // "1X1".
            R_view.ReportViewer.MultiplePageMode = false;
            cb_ViewDiv.SelectedIndex = 0;
            // Negative zoom marks the fit modes (-2 page fit, -1 width fit). Take the zoom the
            // viewer actually chose so the 5% step starts from a real value.
            if (p_zoom < 0)
                p_zoom = R_view.ReportViewer.Zoom;
            // Upper bound about 700%. Each click adds 0.05, e.g. 1.00 becomes 1.05 and the box
            // shows "105 %".
            if (p_zoom < 7)
            {
                p_zoom += c_rate;
                R_view.ReportViewer.Zoom = p_zoom;
                cb_ViewSize.Text = System.Convert.ToString(System.Convert.ToInt32(p_zoom * 100f)) + " %";
            }
        }

		/// <summary>
		/// Steps the zoom down by c_rate, mirroring bt_Large_Click but without setting
		/// MultiplePageMode directly.
		/// </summary>
		private void bt_Small_Click(object sender, System.EventArgs e)
		{
            // Only when the layout box was on another entry does this raise the layout handler,
            // which turns multi-page mode off.
            this.cb_ViewDiv.SelectedIndex = 0;
            if (p_zoom < 0)
                p_zoom = R_view.ReportViewer.Zoom;
            // Stops at 10%: 0.15 steps down to 0.10, and no further steps follow.
            if (p_zoom > 0.1f)
            {
                p_zoom -= c_rate;
                R_view.ReportViewer.Zoom = p_zoom;
                cb_ViewSize.Text = System.Convert.ToString(System.Convert.ToInt32(p_zoom * 100f)) + " %";
            }
		}

		private void cb_ViewDiv_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// "RxC" text: the first part is rows and the second is columns, e.g. "2X3" gives 2
			// rows of 3 pages.
			string[] split							   = cb_ViewDiv.Text.Split(new char[]{'X'});
			if (split[0] == "1" & split[1] == "1")
			{
				R_view.ReportViewer.MultiplePageMode   = false;
				return;
			}
			
			// Multi-page mode is switched off before the grid size changes and back on afterwards
			// so the viewer lays out with the new rows and columns.
			R_view.ReportViewer.MultiplePageMode	   = false;
			R_view.ReportViewer.MultiplePageCols	   = System.Convert.ToInt32(split[1]);
			R_view.ReportViewer.MultiplePageRows	   = System.Convert.ToInt32(split[0]);
			R_view.ReportViewer.MultiplePageMode	   = true;
		}

		private void bt_Close_Click(object sender, System.EventArgs e)
		{
		    // Closing always returns OK, whether or not anything was printed.
		    DialogResult                               = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Does nothing on toggle; bt_print_Click reads Checked when the button is pressed.
		/// </summary>
		private void cbExcel_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void rpt_PrintProgress(object sender, System.EventArgs e)
		{
			// Shows the event arguments' text in a message box.
			MessageBox.Show(e.ToString());
		}

		private void fPrinter_Closed(object sender, System.EventArgs e)
		{
			// Removes the temporary watermark image. Delete failures are ignored so closing never
			// fails.
			FileInfo fi = new FileInfo(UBString.GetYSRPath() + @"\TEMP\WImage.bmp");
			try
			{
				if (fi.Exists)
					fi.Delete();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Size is saved in every state, so a window closed while maximized stores its maximized
		/// size.
		/// </summary>
		private void fPrinter_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
            CiniMgr.WritePrivateProfileString("PrintWindowSize", "Height", this.Size.Height.ToString(), @"C:\Windows\FStat_C.INI");
            CiniMgr.WritePrivateProfileString("PrintWindowSize", "Width", this.Size.Width.ToString(), @"C:\Windows\FStat_C.INI");

			// Saves the maximized state that initForm reads back on the next open.
			bool http = (this.WindowState.Equals(FormWindowState.Maximized));
            // bool.ToString gives "True", and ToUpper turns it into "TRUE", the exact text
            // initForm compares against; any other value reopens the window in normal state.
            CiniMgr.WritePrivateProfileString("PrintWindowState", "IsMax", http.ToString().ToUpper(), @"C:\Windows\FStat_C.INI");
			// Negative coordinates are clamped to 0 before saving, e.g. a window at -8 is stored
			// as 0 so it reopens on screen.
			int left = this.Location.X < 0 ? 0 : this.Location.X;
            CiniMgr.WritePrivateProfileString("PrintWindowLocation", "Left", left.ToString(), @"C:\Windows\FStat_C.INI");
			int top = this.Location.Y < 0 ? 0 : this.Location.Y;
            CiniMgr.WritePrivateProfileString("PrintWindowLocation", "Top", top.ToString(), @"C:\Windows\FStat_C.INI");
		}
	}
}
