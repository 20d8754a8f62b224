/*
 * Runs the statistics workspace: it checks the user's access, fills three tree views (categories,
 * favourites, search results) from database tables, and opens one of four child grid windows
 * inside this MDI form for the chosen statistic. The condition panel at the top is reshaped for
 * each statistic. Control values are then copied into the shared m_Condi object, which the active
 * child receives through Execute. Startup must run LoadLogin (pasteDll, InitForm, InitValue,
 * InitTrTable) before frmMain_Load wires the handlers in InitControl. Window and tab sizes are
 * read from and written back to an INI file.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Data;
using System.Data.Odbc;
using System.Threading;
using System.IO;

using System.Linq;
using NorlaDor.YSR.YSRComClass;
using ALROMEXConnect = NorlaDor.YSR.YSRComClass.YSRConnect;
using ALROMEXQueryCom = NorlaDor.YSR.YSRComClass.YSRQueryCom;
using ALROMEXMsgStr = NorlaDor.YSR.YSRComClass.YSRMsgStr;
using ALROMEXStatSearchCondi = NorlaDor.YSR.YSRComClass.YSRStatSearchCondi;
using ALROMEXTrTable = NorlaDor.YSR.YSRComClass.YSRTrTable;

namespace NorlaDor.ALROMEX.FStat
{
	/// <summary>
	/// Main MDI container. It keeps one shared search-condition object, the three DataTables behind
	/// the trees, and at most one live reference to each child grid window type.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{

		#region Program Properties

		/// <summary>
		/// Application name. It is passed to the login manager and the About dialog, and it is the
		/// text of the dummy starting node in ShowFavorite and OnSerCon. That text never equals a
		/// MAINNAME, so the first row there always opens a new group.
		/// </summary>
		public static string  m_Appname = "FStat.exe";
		#endregion Program Properties

		#region 메뉴 선언
        private System.Windows.Forms.ToolBar toolBar1;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.MenuItem menuItem49;
		private System.Windows.Forms.MenuItem mnuNorlaDor;
		private System.Windows.Forms.MenuItem mnuHealthKorea;
		private System.Windows.Forms.MenuItem mnuMisoCenter;
		private System.Windows.Forms.MenuItem menuItem21;
		private System.Windows.Forms.MenuItem mnuAbout;
		private System.Windows.Forms.ToolBarButton tbtnPa;
		private System.Windows.Forms.ToolBarButton tbtnTr;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton tbtnExit;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton tbtnAmt;
		private System.Windows.Forms.ToolBarButton tbtnOp;
		private System.Windows.Forms.ToolBarButton tbtnBh;
		private System.Windows.Forms.ToolBarButton tbtnConfig;
		private System.Windows.Forms.ToolBarButton toolBarButton2;

		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Splitter splitter2;
        private ubLabelCtrl.ubLabel ubLabel1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tbItem;
		private System.Windows.Forms.TabPage tbFavorite;
        private System.Windows.Forms.TreeView trView;
		private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.TabPage tbSearch;
        private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.MenuItem mnuConfig;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuControl;
		private System.Windows.Forms.MenuItem mnuMove;
		private System.Windows.Forms.MenuItem mnuPa;
		private System.Windows.Forms.MenuItem mnuChart;
		private System.Windows.Forms.MenuItem mnuAmt;
		private System.Windows.Forms.MenuItem mnuBohum;
		private System.Windows.Forms.MenuItem mnuManage;
		private System.Windows.Forms.TreeView trViewfav;
		private System.Windows.Forms.Button btnSerCon;
        private System.Windows.Forms.RadioButton rbtnCont;
        private System.Windows.Forms.RadioButton rbtnStat;
        private System.Windows.Forms.TextBox tbSer;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem mnuRename;
        private System.Windows.Forms.MenuItem mnuFavDel;
        private System.Windows.Forms.ContextMenu contextMenu2;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.MenuItem mnuFavReg;
		private System.Windows.Forms.MenuItem mnuOriName;
		private System.Windows.Forms.MenuItem menuItem2;
		/// <summary>
		/// Tables backing the trees: ds is filled by ShowCode for trView, df by ShowFavorite for
		/// trViewfav, dc by OnSerCon for trViewSer. trViewAfterSelect looks up GRIDCNT in the table
		/// that matches the sending tree, so each tree's nodes must come from the table last loaded
		/// for it.
		/// </summary>
		private DataTable ds,df,dc;
		
		/// <summary>
		/// Logged-in user id. An empty string marks a refused or cancelled login, and frmMain_Load
		/// tests its Length to decide whether to close the form.
		/// </summary>
		public string m_UserId;
		public DateTime setCurrdate;
		/// <summary>
		/// Created once in InitValue and then reused for every statistic. SetCondi and RunSearch
		/// overwrite only the fields that apply to the current statistic, so fields written for an
		/// earlier statistic keep their old values until something assigns them again.
		/// </summary>
		private ALROMEXStatSearchCondi m_Condi;
        /// <summary>
        /// Both are set to the moment InitValue runs. Later the start value resets dtpStandDate in
        /// lbToday_Click and in the DeliverySCHE setup, so "today" there means the session start,
        /// not the current clock.
        /// </summary>
        private DateTime aStartsetDate;
        private DateTime aEndsetDate;

		/// <summary>
		/// At most one instance of each child type is kept. MdiFormShow closes the open one before
		/// creating a new one, and RunSearch picks the Execute target by comparing ActiveMdiChild
		/// with these references.
		/// </summary>
		private FStatCtrl.frmOpRep fmOpRep;
		private FStatCtrl.frmOneGrid fmOneGrid;
		private FStatCtrl.frmTwoGrid fmTwoGrid;
		private FStatCtrl.frmThreeGrid fmThreeGrid;
		private FStatCtrl.frmFavorite fmFavorite;
		/// <summary>
		/// Progress window shown by RunProcessBar while a search runs. The finally block of
		/// RunSearch closes it.
		/// </summary>
		private FStatCtrl.frmSearch fmSearch;

		/// <summary>
		/// Per-user option store. In this file it remembers only the start and end hours chosen for
		/// the time-of-day statistic.
		/// </summary>
		private UBOptManager m_OptMng;
        private Panel panel4;
        private TreeView trViewSer;
        private Button btnFavorite;
        private Panel panel3;
        private RichTextBox rBoxMemo;
        private Splitter splitter3;
        private ToolBarButton tbtnUser;
        private ContextMenu contextMenu3;
        private MenuItem mnuUserAdd;
        private MenuItem mnuUserDel;
        private MenuItem mnuUser;
        private MenuItem mnuUserModi;
        private MenuItem menuItem3;
        private Panel panel2;
        private Thread thread;
		/// <summary>
		/// INI path, assigned in frmMain_Load. frmMain_Closing writes the tab, window size, state
		/// and location back to it.
		/// </summary>
		private string m_IniFile;
        private Panel panel5;
        private GroupBox gbAddSear;
        private CheckBox cbAddSear1;
        private Panel panel6;
        private CheckBox cbAddSear2;
        private RadioButton rbAddSearDw1;
        private RadioButton rbAddSearUp1;
        private ComboBox cbxAddSear1;
        private Label label8;
        private RadioButton rbAddSearDw2;
        private RadioButton rbAddSearUp2;
        private Panel pnAddSearch1;
        private Panel pnAddSearch2;
        private NumericUpDown tbAddSear1;
        private NumericUpDown tbAddSear2;
        /// <summary>
        /// Statistic id of the most recently selected tree node. trViewAfterSelect sets it before
        /// calling SetCondi, because SetCondi, cbxDuraSelectedIndexChanged, OnSearch and OnEvaList
        /// all branch on it.
        /// </summary>
        private enSubject sid;
        private ToolBarButton tbtnEva;
        private MenuItem mnuEva;
        private GroupBox groupBox1;
        private System.Windows.Forms.Panel pnlMedicalCheckup;
        private System.Windows.Forms.Label lblMedicalCheckupYear;
        private System.Windows.Forms.Label lblMedicalCheckupTitle;
        private System.Windows.Forms.NumericUpDown numupdnCheckupBeginYear;
        private System.Windows.Forms.Panel pnl2223;
        private RadioButton rbtn3;
        private RadioButton rbtn2;
        private RadioButton rbtn1;
        private Panel pnl35;
        private Label label6;
        private Label label5;
        private NumericUpDown nu2;
        private NumericUpDown nu1;
        private Label label4;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private ComboBox cbxOI;
        private Panel pnlDate;
        private Label label3;
        private ComboBox cbxAdd2;
        private ComboBox cbxAdd3;
        private ComboBox cbxAdd1;
        private Button btnNext;
        private Button btnAgo;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private Button btnSearch;
        private ComboBox cbxUdept;
        private ComboBox cbxCli;
        private ComboBox cbxClisub;
        private Label label2;
        private ComboBox cbxDura;
        private Label label1;
        private Panel pnlIT;
        private RadioButton rbtnTW;
        private Label lblWardCnt;
        private CheckBox ckbBigubAdd;
        private Panel pnlMName;
        private Label label9;
        private Label label7;
        private TextBox tbMName;
        private Button btnEvaList;
        private ToolBarButton tbtnCheckup;
        private MenuItem mnuCheckup;
        private CheckBox ckbAdd;
        private CheckBox cbBohun;
        private RadioButton rbtnIW;
        private Panel pnDeliverySCHE;
        private Label lbStandDate;
        private PictureBox pbStandDate;
        private DateTimePicker dtpStandDate;
        private Label lbToday;
        private PictureBox pbSearchStand;
        private Label lbSearchStand;
        private RadioButton rbSearchStandEDC;
        private RadioButton rbSearchStandPgWeek;
        private ComboBox cbxPgWeek;
        private Label lbPgWeek;
        private PictureBox pbPgWeek;
        private FlowLayoutPanel flpCheckupSearchOption;
        private Panel pnlCheckupWorkplaceArea;
        private Label lblCheckupWorkplaceArea;
        private ComboBox cmbCheckupWorkplaceArea;
        private Panel pnlCheckupStatus;
        private Label lblCheckupStatus;
        private ComboBox cmbCheckupStatus;
        private Panel pnlCheckupDoctor;
        private ComboBox cmbCheckupDoctor;
        private Label lblCheckupDoctor;
		#endregion

		/// <summary>
		/// Entry used when a user id arrives on the command line. The login dialog is skipped and
		/// only the permission check in LoadLogin applies.
		/// </summary>
		public frmMain(string aUserId)
		{
            InitializeComponent();
			m_UserId = aUserId;
            LoadLogin();
		}
        /// <summary>
        /// Entry used without arguments. It shows the login dialog and, if Execute returns true,
        /// continues with the id the dialog reports.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();

            ALROMEXLoginCtrl.LoginManager objLogin = new ALROMEXLoginCtrl.LoginManager();

            if (objLogin.Execute(m_Appname, string.Empty))
            {
                m_UserId = objLogin.aUID;
                LoadLogin();
            }
            else
            {
                // The empty id is the signal for frmMain_Load to close the form. No initialisation
                // has run at this point, so nothing else in the form is set up.
                m_UserId = "";
                return;
            }

        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.tbtnPa = new System.Windows.Forms.ToolBarButton();
            this.tbtnTr = new System.Windows.Forms.ToolBarButton();
            this.tbtnAmt = new System.Windows.Forms.ToolBarButton();
            this.tbtnBh = new System.Windows.Forms.ToolBarButton();
            this.tbtnOp = new System.Windows.Forms.ToolBarButton();
            this.tbtnEva = new System.Windows.Forms.ToolBarButton();
            this.tbtnUser = new System.Windows.Forms.ToolBarButton();
            this.tbtnCheckup = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.tbtnConfig = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.tbtnExit = new System.Windows.Forms.ToolBarButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.mnuFile = new System.Windows.Forms.MenuItem();
            this.mnuExit = new System.Windows.Forms.MenuItem();
            this.mnuMove = new System.Windows.Forms.MenuItem();
            this.mnuPa = new System.Windows.Forms.MenuItem();
            this.mnuChart = new System.Windows.Forms.MenuItem();
            this.mnuAmt = new System.Windows.Forms.MenuItem();
            this.mnuBohum = new System.Windows.Forms.MenuItem();
            this.mnuManage = new System.Windows.Forms.MenuItem();
            this.mnuEva = new System.Windows.Forms.MenuItem();
            this.mnuUser = new System.Windows.Forms.MenuItem();
            this.mnuCheckup = new System.Windows.Forms.MenuItem();
            this.mnuControl = new System.Windows.Forms.MenuItem();
            this.mnuConfig = new System.Windows.Forms.MenuItem();
            this.menuItem49 = new System.Windows.Forms.MenuItem();
            this.mnuNorlaDor = new System.Windows.Forms.MenuItem();
            this.mnuHealthKorea = new System.Windows.Forms.MenuItem();
            this.mnuMisoCenter = new System.Windows.Forms.MenuItem();
            this.menuItem21 = new System.Windows.Forms.MenuItem();
            this.mnuAbout = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.rBoxMemo = new System.Windows.Forms.RichTextBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tbItem = new System.Windows.Forms.TabPage();
            this.trView = new System.Windows.Forms.TreeView();
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.mnuFavReg = new System.Windows.Forms.MenuItem();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.tbFavorite = new System.Windows.Forms.TabPage();
            this.trViewfav = new System.Windows.Forms.TreeView();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.mnuRename = new System.Windows.Forms.MenuItem();
            this.mnuFavDel = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnuOriName = new System.Windows.Forms.MenuItem();
            this.tbSearch = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.trViewSer = new System.Windows.Forms.TreeView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnSerCon = new System.Windows.Forms.Button();
            this.rbtnCont = new System.Windows.Forms.RadioButton();
            this.rbtnStat = new System.Windows.Forms.RadioButton();
            this.tbSer = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnFavorite = new System.Windows.Forms.Button();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.contextMenu3 = new System.Windows.Forms.ContextMenu();
            this.mnuUserAdd = new System.Windows.Forms.MenuItem();
            this.mnuUserModi = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mnuUserDel = new System.Windows.Forms.MenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.flpCheckupSearchOption = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlCheckupWorkplaceArea = new System.Windows.Forms.Panel();
            this.lblCheckupWorkplaceArea = new System.Windows.Forms.Label();
            this.cmbCheckupWorkplaceArea = new System.Windows.Forms.ComboBox();
            this.pnlCheckupStatus = new System.Windows.Forms.Panel();
            this.lblCheckupStatus = new System.Windows.Forms.Label();
            this.cmbCheckupStatus = new System.Windows.Forms.ComboBox();
            this.pnlCheckupDoctor = new System.Windows.Forms.Panel();
            this.cmbCheckupDoctor = new System.Windows.Forms.ComboBox();
            this.lblCheckupDoctor = new System.Windows.Forms.Label();
            this.cbBohun = new System.Windows.Forms.CheckBox();
            this.pnDeliverySCHE = new System.Windows.Forms.Panel();
            this.rbSearchStandPgWeek = new System.Windows.Forms.RadioButton();
            this.rbSearchStandEDC = new System.Windows.Forms.RadioButton();
            this.lbSearchStand = new System.Windows.Forms.Label();
            this.pbSearchStand = new System.Windows.Forms.PictureBox();
            this.lbToday = new System.Windows.Forms.Label();
            this.dtpStandDate = new System.Windows.Forms.DateTimePicker();
            this.pbStandDate = new System.Windows.Forms.PictureBox();
            this.lbStandDate = new System.Windows.Forms.Label();
            this.pbPgWeek = new System.Windows.Forms.PictureBox();
            this.lbPgWeek = new System.Windows.Forms.Label();
            this.cbxPgWeek = new System.Windows.Forms.ComboBox();
            this.pnlMedicalCheckup = new System.Windows.Forms.Panel();
            this.numupdnCheckupBeginYear = new System.Windows.Forms.NumericUpDown();
            this.lblMedicalCheckupYear = new System.Windows.Forms.Label();
            this.lblMedicalCheckupTitle = new System.Windows.Forms.Label();
            this.pnl2223 = new System.Windows.Forms.Panel();
            this.rbtn3 = new System.Windows.Forms.RadioButton();
            this.rbtn2 = new System.Windows.Forms.RadioButton();
            this.rbtn1 = new System.Windows.Forms.RadioButton();
            this.pnl35 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.nu2 = new System.Windows.Forms.NumericUpDown();
            this.nu1 = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.gbAddSear = new System.Windows.Forms.GroupBox();
            this.pnAddSearch2 = new System.Windows.Forms.Panel();
            this.tbAddSear2 = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.rbAddSearDw2 = new System.Windows.Forms.RadioButton();
            this.rbAddSearUp2 = new System.Windows.Forms.RadioButton();
            this.pnAddSearch1 = new System.Windows.Forms.Panel();
            this.tbAddSear1 = new System.Windows.Forms.NumericUpDown();
            this.rbAddSearDw1 = new System.Windows.Forms.RadioButton();
            this.rbAddSearUp1 = new System.Windows.Forms.RadioButton();
            this.cbxAddSear1 = new System.Windows.Forms.ComboBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.cbAddSear2 = new System.Windows.Forms.CheckBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.cbAddSear1 = new System.Windows.Forms.CheckBox();
            this.cbxOI = new System.Windows.Forms.ComboBox();
            this.pnlDate = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.cbxAdd2 = new System.Windows.Forms.ComboBox();
            this.cbxAdd3 = new System.Windows.Forms.ComboBox();
            this.cbxAdd1 = new System.Windows.Forms.ComboBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnAgo = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.cbxUdept = new System.Windows.Forms.ComboBox();
            this.cbxCli = new System.Windows.Forms.ComboBox();
            this.cbxClisub = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbxDura = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlIT = new System.Windows.Forms.Panel();
            this.rbtnTW = new System.Windows.Forms.RadioButton();
            this.rbtnIW = new System.Windows.Forms.RadioButton();
            this.lblWardCnt = new System.Windows.Forms.Label();
            this.ckbAdd = new System.Windows.Forms.CheckBox();
            this.ckbBigubAdd = new System.Windows.Forms.CheckBox();
            this.pnlMName = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tbMName = new System.Windows.Forms.TextBox();
            this.btnEvaList = new System.Windows.Forms.Button();
            this.ubLabel1 = new ubLabelCtrl.ubLabel();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tbItem.SuspendLayout();
            this.tbFavorite.SuspendLayout();
            this.tbSearch.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.flpCheckupSearchOption.SuspendLayout();
            this.pnlCheckupWorkplaceArea.SuspendLayout();
            this.pnlCheckupStatus.SuspendLayout();
            this.pnlCheckupDoctor.SuspendLayout();
            this.pnDeliverySCHE.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearchStand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStandDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPgWeek)).BeginInit();
            this.pnlMedicalCheckup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numupdnCheckupBeginYear)).BeginInit();
            this.pnl2223.SuspendLayout();
            this.pnl35.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nu2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nu1)).BeginInit();
            this.gbAddSear.SuspendLayout();
            this.pnAddSearch2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbAddSear2)).BeginInit();
            this.pnAddSearch1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbAddSear1)).BeginInit();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.pnlDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlIT.SuspendLayout();
            this.pnlMName.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar1
            // 
            this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbtnPa,
            this.tbtnTr,
            this.tbtnAmt,
            this.tbtnBh,
            this.tbtnOp,
            this.tbtnEva,
            this.tbtnUser,
            this.tbtnCheckup,
            this.toolBarButton1,
            this.tbtnConfig,
            this.toolBarButton2,
            this.tbtnExit});
            this.toolBar1.ButtonSize = new System.Drawing.Size(57, 43);
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.ImageList = this.imageList1;
            this.toolBar1.Location = new System.Drawing.Point(0, 0);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(1547, 55);
            this.toolBar1.TabIndex = 2;
            // 
            // tbtnPa
            // 
            this.tbtnPa.ImageIndex = 0;
            this.tbtnPa.Name = "tbtnPa";
            this.tbtnPa.Tag = "tbtnPa";
            this.tbtnPa.Text = "인원통계";
            // 
            // tbtnTr
            // 
            this.tbtnTr.ImageIndex = 1;
            this.tbtnTr.Name = "tbtnTr";
            this.tbtnTr.Tag = "tbtnTr";
            this.tbtnTr.Text = "진료통계";
            // 
            // tbtnAmt
            // 
            this.tbtnAmt.ImageIndex = 2;
            this.tbtnAmt.Name = "tbtnAmt";
            this.tbtnAmt.Tag = "tbtnAmt";
            this.tbtnAmt.Text = "수입통계";
            // 
            // tbtnBh
            // 
            this.tbtnBh.ImageIndex = 3;
            this.tbtnBh.Name = "tbtnBh";
            this.tbtnBh.Tag = "tbtnBh";
            this.tbtnBh.Text = "청구통계";
            // 
            // tbtnOp
            // 
            this.tbtnOp.ImageIndex = 4;
            this.tbtnOp.Name = "tbtnOp";
            this.tbtnOp.Tag = "tbtnOp";
            this.tbtnOp.Text = "경영통계";
            // 
            // tbtnEva
            // 
            this.tbtnEva.ImageIndex = 3;
            this.tbtnEva.Name = "tbtnEva";
            this.tbtnEva.Tag = "tbtnEva";
            this.tbtnEva.Text = "적정성평가";
            // 
            // tbtnUser
            // 
            this.tbtnUser.ImageIndex = 5;
            this.tbtnUser.Name = "tbtnUser";
            this.tbtnUser.Tag = "tbtnUser";
            this.tbtnUser.Text = "사용자";
            // 
            // tbtnCheckup
            // 
            this.tbtnCheckup.Enabled = false;
            this.tbtnCheckup.ImageIndex = 6;
            this.tbtnCheckup.Name = "tbtnCheckup";
            this.tbtnCheckup.Tag = "tbtnCheckup";
            this.tbtnCheckup.Text = "검진통계";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Name = "toolBarButton1";
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtnConfig
            // 
            this.tbtnConfig.ImageIndex = 7;
            this.tbtnConfig.Name = "tbtnConfig";
            this.tbtnConfig.Tag = "tbtnConfig";
            this.tbtnConfig.Text = "환경설정";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Name = "toolBarButton2";
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtnExit
            // 
            this.tbtnExit.ImageIndex = 8;
            this.tbtnExit.Name = "tbtnExit";
            this.tbtnExit.Tag = "tbtnExit";
            this.tbtnExit.Text = "종료";
            // 
            // imageList1
            // 
            this.imageList1.Images.AddStrip(new System.Drawing.Bitmap(16 * 9, 16)); // the image stream is missing: 9 blank images
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            this.imageList1.Images.SetKeyName(7, "");
            this.imageList1.Images.SetKeyName(8, "");
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFile,
            this.mnuMove,
            this.mnuControl,
            this.menuItem49});
            // 
            // mnuFile
            // 
            this.mnuFile.Index = 0;
            this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuExit});
            this.mnuFile.Text = "파일(&F)";
            // 
            // mnuExit
            // 
            this.mnuExit.Index = 0;
            this.mnuExit.Text = "종료(&X)";
            // 
            // mnuMove
            // 
            this.mnuMove.Index = 1;
            this.mnuMove.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuPa,
            this.mnuChart,
            this.mnuAmt,
            this.mnuBohum,
            this.mnuManage,
            this.mnuEva,
            this.mnuUser,
            this.mnuCheckup});
            this.mnuMove.Text = "이동(&M)";
            // 
            // mnuPa
            // 
            this.mnuPa.Index = 0;
            this.mnuPa.Text = "인원통계(&P)";
            // 
            // mnuChart
            // 
            this.mnuChart.Index = 1;
            this.mnuChart.Text = "진료통계(&C)";
            // 
            // mnuAmt
            // 
            this.mnuAmt.Index = 2;
            this.mnuAmt.Text = "수입통계(&A)";
            // 
            // mnuBohum
            // 
            this.mnuBohum.Index = 3;
            this.mnuBohum.Text = "청구통계(&B)";
            // 
            // mnuManage
            // 
            this.mnuManage.Index = 4;
            this.mnuManage.Text = "경영통계(&O)";
            // 
            // mnuEva
            // 
            this.mnuEva.Index = 5;
            this.mnuEva.Text = "적정석평가(&E)";
            // 
            // mnuUser
            // 
            this.mnuUser.Index = 6;
            this.mnuUser.Text = "사용자통계(&U)";
            // 
            // mnuCheckup
            // 
            this.mnuCheckup.Index = 7;
            this.mnuCheckup.Text = "검진통계(&K)";
            // 
            // mnuControl
            // 
            this.mnuControl.Index = 2;
            this.mnuControl.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuConfig});
            this.mnuControl.Text = "도구(&T)";
            // 
            // mnuConfig
            // 
            this.mnuConfig.Index = 0;
            this.mnuConfig.Text = "환경설정(&T)";
            // 
            // menuItem49
            // 
            this.menuItem49.Index = 3;
            this.menuItem49.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuNorlaDor,
            this.mnuHealthKorea,
            this.mnuMisoCenter,
            this.menuItem21,
            this.mnuAbout});
            this.menuItem49.Text = "도움말(&H)";
            // 
            // mnuNorlaDor
            // 
            this.mnuNorlaDor.Index = 0;
            this.mnuNorlaDor.Text = "(주)예시회사(&U)";
            // 
            // mnuHealthKorea
            // 
            this.mnuHealthKorea.Index = 1;
            this.mnuHealthKorea.Text = "건강샘(&H)";
            // 
            // mnuMisoCenter
            // 
            this.mnuMisoCenter.Index = 2;
            this.mnuMisoCenter.Text = "미소센타(&M)";
            // 
            // menuItem21
            // 
            this.menuItem21.Index = 3;
            this.menuItem21.Text = "-";
            // 
            // mnuAbout
            // 
            this.mnuAbout.Index = 4;
            this.mnuAbout.Text = "통계정보(&A)";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitter3);
            this.panel1.Controls.Add(this.rBoxMemo);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.ubLabel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 55);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(282, 483);
            this.panel1.TabIndex = 11;
            // 
            // splitter3
            // 
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter3.Location = new System.Drawing.Point(0, 528);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(282, 3);
            this.splitter3.TabIndex = 15;
            this.splitter3.TabStop = false;
            // 
            // rBoxMemo
            // 
            this.rBoxMemo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rBoxMemo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rBoxMemo.Location = new System.Drawing.Point(0, 528);
            this.rBoxMemo.Name = "rBoxMemo";
            this.rBoxMemo.ReadOnly = true;
            this.rBoxMemo.Size = new System.Drawing.Size(282, 0);
            this.rBoxMemo.TabIndex = 14;
            this.rBoxMemo.Text = "";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 427);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(282, 4);
            this.splitter1.TabIndex = 13;
            this.splitter1.TabStop = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tbItem);
            this.tabControl1.Controls.Add(this.tbFavorite);
            this.tabControl1.Controls.Add(this.tbSearch);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 30);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(282, 498);
            this.tabControl1.TabIndex = 11;
            // 
            // tbItem
            // 
            this.tbItem.Controls.Add(this.trView);
            this.tbItem.Location = new System.Drawing.Point(4, 28);
            this.tbItem.Name = "tbItem";
            this.tbItem.Size = new System.Drawing.Size(274, 466);
            this.tbItem.TabIndex = 0;
            this.tbItem.Text = "항목보기";
            // 
            // trView
            // 
            this.trView.ContextMenu = this.contextMenu2;
            this.trView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trView.ImageIndex = 0;
            this.trView.ImageList = this.imageList2;
            this.trView.Location = new System.Drawing.Point(0, 0);
            this.trView.Name = "trView";
            this.trView.SelectedImageIndex = 0;
            this.trView.Size = new System.Drawing.Size(274, 466);
            this.trView.TabIndex = 0;
            // 
            // contextMenu2
            // 
            this.contextMenu2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFavReg});
            // 
            // mnuFavReg
            // 
            this.mnuFavReg.Index = 0;
            this.mnuFavReg.Text = "즐겨찾기 등록";
            // 
            // imageList2
            // 
            this.imageList2.Images.AddStrip(new System.Drawing.Bitmap(16 * 5, 16)); // the image stream is missing: 5 blank images
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "");
            this.imageList2.Images.SetKeyName(1, "");
            this.imageList2.Images.SetKeyName(2, "");
            this.imageList2.Images.SetKeyName(3, "");
            this.imageList2.Images.SetKeyName(4, "");
            // 
            // tbFavorite
            // 
            this.tbFavorite.Controls.Add(this.trViewfav);
            this.tbFavorite.Location = new System.Drawing.Point(4, 28);
            this.tbFavorite.Name = "tbFavorite";
            this.tbFavorite.Size = new System.Drawing.Size(274, 466);
            this.tbFavorite.TabIndex = 1;
            this.tbFavorite.Text = "즐겨찾기";
            this.tbFavorite.Visible = false;
            // 
            // trViewfav
            // 
            this.trViewfav.ContextMenu = this.contextMenu1;
            this.trViewfav.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trViewfav.ImageIndex = 0;
            this.trViewfav.ImageList = this.imageList2;
            this.trViewfav.Location = new System.Drawing.Point(0, 0);
            this.trViewfav.Name = "trViewfav";
            this.trViewfav.SelectedImageIndex = 0;
            this.trViewfav.Size = new System.Drawing.Size(274, 466);
            this.trViewfav.TabIndex = 1;
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuRename,
            this.mnuFavDel,
            this.menuItem2,
            this.mnuOriName});
            // 
            // mnuRename
            // 
            this.mnuRename.Index = 0;
            this.mnuRename.Text = "즐겨찾기 명칭변경";
            // 
            // mnuFavDel
            // 
            this.mnuFavDel.Index = 1;
            this.mnuFavDel.Text = "즐겨찾기 삭제";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 2;
            this.menuItem2.Text = "-";
            // 
            // mnuOriName
            // 
            this.mnuOriName.Index = 3;
            this.mnuOriName.Text = "원제목으로 변경";
            // 
            // tbSearch
            // 
            this.tbSearch.Controls.Add(this.panel4);
            this.tbSearch.Controls.Add(this.groupBox2);
            this.tbSearch.Location = new System.Drawing.Point(4, 28);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(274, 466);
            this.tbSearch.TabIndex = 2;
            this.tbSearch.Text = "찾기";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.trViewSer);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 132);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(274, 334);
            this.panel4.TabIndex = 1;
            // 
            // trViewSer
            // 
            this.trViewSer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trViewSer.ImageIndex = 0;
            this.trViewSer.ImageList = this.imageList2;
            this.trViewSer.ItemHeight = 16;
            this.trViewSer.Location = new System.Drawing.Point(0, 0);
            this.trViewSer.Name = "trViewSer";
            this.trViewSer.SelectedImageIndex = 0;
            this.trViewSer.Size = new System.Drawing.Size(274, 334);
            this.trViewSer.TabIndex = 3;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnSerCon);
            this.groupBox2.Controls.Add(this.rbtnCont);
            this.groupBox2.Controls.Add(this.rbtnStat);
            this.groupBox2.Controls.Add(this.tbSer);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(274, 132);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            // 
            // btnSerCon
            // 
            this.btnSerCon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSerCon.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSerCon.Location = new System.Drawing.Point(184, 87);
            this.btnSerCon.Name = "btnSerCon";
            this.btnSerCon.Size = new System.Drawing.Size(82, 35);
            this.btnSerCon.TabIndex = 3;
            this.btnSerCon.Text = "찾기";
            // 
            // rbtnCont
            // 
            this.rbtnCont.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbtnCont.Location = new System.Drawing.Point(12, 45);
            this.rbtnCont.Name = "rbtnCont";
            this.rbtnCont.Size = new System.Drawing.Size(240, 36);
            this.rbtnCont.TabIndex = 1;
            this.rbtnCont.Text = "통계 내용에서 찾기";
            // 
            // rbtnStat
            // 
            this.rbtnStat.Checked = true;
            this.rbtnStat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbtnStat.Location = new System.Drawing.Point(12, 14);
            this.rbtnStat.Name = "rbtnStat";
            this.rbtnStat.Size = new System.Drawing.Size(240, 36);
            this.rbtnStat.TabIndex = 0;
            this.rbtnStat.TabStop = true;
            this.rbtnStat.Text = "통계 제목에서 찾기";
            // 
            // tbSer
            // 
            this.tbSer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSer.Location = new System.Drawing.Point(6, 87);
            this.tbSer.Name = "tbSer";
            this.tbSer.Size = new System.Drawing.Size(169, 28);
            this.tbSer.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnFavorite);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 431);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(282, 52);
            this.panel3.TabIndex = 10;
            // 
            // btnFavorite
            // 
            this.btnFavorite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFavorite.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnFavorite.Location = new System.Drawing.Point(126, 8);
            this.btnFavorite.Name = "btnFavorite";
            this.btnFavorite.Size = new System.Drawing.Size(150, 37);
            this.btnFavorite.TabIndex = 0;
            this.btnFavorite.Text = "즐겨찾기등록";
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(282, 55);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(4, 483);
            this.splitter2.TabIndex = 12;
            this.splitter2.TabStop = false;
            // 
            // contextMenu3
            // 
            this.contextMenu3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuUserAdd,
            this.mnuUserModi,
            this.menuItem3,
            this.mnuUserDel});
            // 
            // mnuUserAdd
            // 
            this.mnuUserAdd.Index = 0;
            this.mnuUserAdd.Text = "사용자통계 등록";
            // 
            // mnuUserModi
            // 
            this.mnuUserModi.Index = 1;
            this.mnuUserModi.Text = "사용자통계 수정";
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "-";
            // 
            // mnuUserDel
            // 
            this.mnuUserDel.Index = 3;
            this.mnuUserDel.Text = "사용자통계 삭제";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(286, 55);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1261, 107);
            this.panel2.TabIndex = 13;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.flpCheckupSearchOption);
            this.groupBox1.Controls.Add(this.cbBohun);
            this.groupBox1.Controls.Add(this.pnDeliverySCHE);
            this.groupBox1.Controls.Add(this.pnlMedicalCheckup);
            this.groupBox1.Controls.Add(this.pnl2223);
            this.groupBox1.Controls.Add(this.pnl35);
            this.groupBox1.Controls.Add(this.gbAddSear);
            this.groupBox1.Controls.Add(this.cbxOI);
            this.groupBox1.Controls.Add(this.pnlDate);
            this.groupBox1.Controls.Add(this.dateTimePicker1);
            this.groupBox1.Controls.Add(this.cbxAdd2);
            this.groupBox1.Controls.Add(this.cbxAdd3);
            this.groupBox1.Controls.Add(this.cbxAdd1);
            this.groupBox1.Controls.Add(this.btnNext);
            this.groupBox1.Controls.Add(this.btnAgo);
            this.groupBox1.Controls.Add(this.pictureBox2);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.btnSearch);
            this.groupBox1.Controls.Add(this.cbxUdept);
            this.groupBox1.Controls.Add(this.cbxCli);
            this.groupBox1.Controls.Add(this.cbxClisub);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cbxDura);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.pnlIT);
            this.groupBox1.Controls.Add(this.lblWardCnt);
            this.groupBox1.Controls.Add(this.ckbAdd);
            this.groupBox1.Controls.Add(this.ckbBigubAdd);
            this.groupBox1.Controls.Add(this.pnlMName);
            this.groupBox1.Controls.Add(this.btnEvaList);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1261, 108);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "검색조건";
            // 
            // flpCheckupSearchOption
            // 
            this.flpCheckupSearchOption.Controls.Add(this.pnlCheckupWorkplaceArea);
            this.flpCheckupSearchOption.Controls.Add(this.pnlCheckupStatus);
            this.flpCheckupSearchOption.Controls.Add(this.pnlCheckupDoctor);
            this.flpCheckupSearchOption.Location = new System.Drawing.Point(114, 63);
            this.flpCheckupSearchOption.Name = "flpCheckupSearchOption";
            this.flpCheckupSearchOption.Size = new System.Drawing.Size(750, 36);
            this.flpCheckupSearchOption.TabIndex = 32;
            // 
            // pnlCheckupWorkplaceArea
            // 
            this.pnlCheckupWorkplaceArea.AutoSize = true;
            this.pnlCheckupWorkplaceArea.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlCheckupWorkplaceArea.Controls.Add(this.lblCheckupWorkplaceArea);
            this.pnlCheckupWorkplaceArea.Controls.Add(this.cmbCheckupWorkplaceArea);
            this.pnlCheckupWorkplaceArea.Location = new System.Drawing.Point(0, 2);
            this.pnlCheckupWorkplaceArea.Margin = new System.Windows.Forms.Padding(0, 2, 10, 2);
            this.pnlCheckupWorkplaceArea.Name = "pnlCheckupWorkplaceArea";
            this.pnlCheckupWorkplaceArea.Size = new System.Drawing.Size(183, 26);
            this.pnlCheckupWorkplaceArea.TabIndex = 16;
            // 
            // lblCheckupWorkplaceArea
            // 
            this.lblCheckupWorkplaceArea.AutoSize = true;
            this.lblCheckupWorkplaceArea.Location = new System.Drawing.Point(0, 6);
            this.lblCheckupWorkplaceArea.Margin = new System.Windows.Forms.Padding(0);
            this.lblCheckupWorkplaceArea.Name = "lblCheckupWorkplaceArea";
            this.lblCheckupWorkplaceArea.Size = new System.Drawing.Size(44, 18);
            this.lblCheckupWorkplaceArea.TabIndex = 8;
            this.lblCheckupWorkplaceArea.Text = "직역";
            // 
            // cmbCheckupWorkplaceArea
            // 
            this.cmbCheckupWorkplaceArea.FormattingEnabled = true;
            this.cmbCheckupWorkplaceArea.Items.AddRange(new object[] {
            "전체",
            "없음",
            "직장",
            "지역",
            "공교",
            "의료급여"});
            this.cmbCheckupWorkplaceArea.Location = new System.Drawing.Point(48, 0);
            this.cmbCheckupWorkplaceArea.Margin = new System.Windows.Forms.Padding(0);
            this.cmbCheckupWorkplaceArea.Name = "cmbCheckupWorkplaceArea";
            this.cmbCheckupWorkplaceArea.Size = new System.Drawing.Size(135, 26);
            this.cmbCheckupWorkplaceArea.TabIndex = 9;
            // 
            // pnlCheckupStatus
            // 
            this.pnlCheckupStatus.AutoSize = true;
            this.pnlCheckupStatus.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlCheckupStatus.Controls.Add(this.lblCheckupStatus);
            this.pnlCheckupStatus.Controls.Add(this.cmbCheckupStatus);
            this.pnlCheckupStatus.Location = new System.Drawing.Point(193, 2);
            this.pnlCheckupStatus.Margin = new System.Windows.Forms.Padding(0, 2, 10, 2);
            this.pnlCheckupStatus.Name = "pnlCheckupStatus";
            this.pnlCheckupStatus.Size = new System.Drawing.Size(219, 26);
            this.pnlCheckupStatus.TabIndex = 17;
            // 
            // lblCheckupStatus
            // 
            this.lblCheckupStatus.AutoSize = true;
            this.lblCheckupStatus.Location = new System.Drawing.Point(0, 6);
            this.lblCheckupStatus.Margin = new System.Windows.Forms.Padding(0);
            this.lblCheckupStatus.Name = "lblCheckupStatus";
            this.lblCheckupStatus.Size = new System.Drawing.Size(80, 18);
            this.lblCheckupStatus.TabIndex = 10;
            this.lblCheckupStatus.Text = "진행상태";
            // 
            // cmbCheckupStatus
            // 
            this.cmbCheckupStatus.FormattingEnabled = true;
            this.cmbCheckupStatus.Items.AddRange(new object[] {
            "전체",
            "접수",
            "입력중",
            "입력완료",
            "출력완료",
            "전송완료",
            "생성완료"});
            this.cmbCheckupStatus.Location = new System.Drawing.Point(84, 0);
            this.cmbCheckupStatus.Margin = new System.Windows.Forms.Padding(0);
            this.cmbCheckupStatus.Name = "cmbCheckupStatus";
            this.cmbCheckupStatus.Size = new System.Drawing.Size(135, 26);
            this.cmbCheckupStatus.TabIndex = 11;
            // 
            // pnlCheckupDoctor
            // 
            this.pnlCheckupDoctor.AutoSize = true;
            this.pnlCheckupDoctor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlCheckupDoctor.Controls.Add(this.cmbCheckupDoctor);
            this.pnlCheckupDoctor.Controls.Add(this.lblCheckupDoctor);
            this.pnlCheckupDoctor.Location = new System.Drawing.Point(422, 2);
            this.pnlCheckupDoctor.Margin = new System.Windows.Forms.Padding(0, 2, 10, 2);
            this.pnlCheckupDoctor.Name = "pnlCheckupDoctor";
            this.pnlCheckupDoctor.Size = new System.Drawing.Size(201, 26);
            this.pnlCheckupDoctor.TabIndex = 15;
            // 
            // cmbCheckupDoctor
            // 
            this.cmbCheckupDoctor.FormattingEnabled = true;
            this.cmbCheckupDoctor.Location = new System.Drawing.Point(66, 0);
            this.cmbCheckupDoctor.Margin = new System.Windows.Forms.Padding(0);
            this.cmbCheckupDoctor.Name = "cmbCheckupDoctor";
            this.cmbCheckupDoctor.Size = new System.Drawing.Size(135, 26);
            this.cmbCheckupDoctor.TabIndex = 11;
            // 
            // lblCheckupDoctor
            // 
            this.lblCheckupDoctor.AutoSize = true;
            this.lblCheckupDoctor.Location = new System.Drawing.Point(0, 6);
            this.lblCheckupDoctor.Margin = new System.Windows.Forms.Padding(0);
            this.lblCheckupDoctor.Name = "lblCheckupDoctor";
            this.lblCheckupDoctor.Size = new System.Drawing.Size(62, 18);
            this.lblCheckupDoctor.TabIndex = 10;
            this.lblCheckupDoctor.Text = "진료의";
            // 
            // cbBohun
            // 
            this.cbBohun.AutoSize = true;
            this.cbBohun.Location = new System.Drawing.Point(663, 66);
            this.cbBohun.Name = "cbBohun";
            this.cbBohun.Size = new System.Drawing.Size(106, 22);
            this.cbBohun.TabIndex = 43;
            this.cbBohun.Text = "보훈환자";
            this.cbBohun.UseVisualStyleBackColor = true;
            // 
            // pnDeliverySCHE
            // 
            this.pnDeliverySCHE.Controls.Add(this.rbSearchStandPgWeek);
            this.pnDeliverySCHE.Controls.Add(this.rbSearchStandEDC);
            this.pnDeliverySCHE.Controls.Add(this.lbSearchStand);
            this.pnDeliverySCHE.Controls.Add(this.pbSearchStand);
            this.pnDeliverySCHE.Controls.Add(this.lbToday);
            this.pnDeliverySCHE.Controls.Add(this.dtpStandDate);
            this.pnDeliverySCHE.Controls.Add(this.pbStandDate);
            this.pnDeliverySCHE.Controls.Add(this.lbStandDate);
            this.pnDeliverySCHE.Controls.Add(this.pbPgWeek);
            this.pnDeliverySCHE.Controls.Add(this.lbPgWeek);
            this.pnDeliverySCHE.Controls.Add(this.cbxPgWeek);
            this.pnDeliverySCHE.Location = new System.Drawing.Point(657, 18);
            this.pnDeliverySCHE.Name = "pnDeliverySCHE";
            this.pnDeliverySCHE.Size = new System.Drawing.Size(687, 88);
            this.pnDeliverySCHE.TabIndex = 38;
            // 
            // rbSearchStandPgWeek
            // 
            this.rbSearchStandPgWeek.Location = new System.Drawing.Point(544, 8);
            this.rbSearchStandPgWeek.Name = "rbSearchStandPgWeek";
            this.rbSearchStandPgWeek.Size = new System.Drawing.Size(142, 36);
            this.rbSearchStandPgWeek.TabIndex = 10;
            this.rbSearchStandPgWeek.Text = "임신 주차 별";
            this.rbSearchStandPgWeek.Click += new System.EventHandler(this.rbSearchStand_Click);
            // 
            // rbSearchStandEDC
            // 
            this.rbSearchStandEDC.Checked = true;
            this.rbSearchStandEDC.Location = new System.Drawing.Point(376, 8);
            this.rbSearchStandEDC.Name = "rbSearchStandEDC";
            this.rbSearchStandEDC.Size = new System.Drawing.Size(160, 36);
            this.rbSearchStandEDC.TabIndex = 31;
            this.rbSearchStandEDC.TabStop = true;
            this.rbSearchStandEDC.Text = "분만 예정일 별";
            this.rbSearchStandEDC.Click += new System.EventHandler(this.rbSearchStand_Click);
            // 
            // lbSearchStand
            // 
            this.lbSearchStand.AutoSize = true;
            this.lbSearchStand.Location = new System.Drawing.Point(288, 15);
            this.lbSearchStand.Name = "lbSearchStand";
            this.lbSearchStand.Size = new System.Drawing.Size(80, 18);
            this.lbSearchStand.TabIndex = 30;
            this.lbSearchStand.Text = "검색기준";
            // 
            // pbSearchStand
            // 
            this.pbSearchStand.Image = ((System.Drawing.Image)(resources.GetObject("pbSearchStand.Image")));
            this.pbSearchStand.Location = new System.Drawing.Point(267, 21);
            this.pbSearchStand.Name = "pbSearchStand";
            this.pbSearchStand.Size = new System.Drawing.Size(12, 12);
            this.pbSearchStand.TabIndex = 29;
            this.pbSearchStand.TabStop = false;
            // 
            // lbToday
            // 
            this.lbToday.AutoSize = true;
            this.lbToday.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lbToday.Location = new System.Drawing.Point(274, 58);
            this.lbToday.Name = "lbToday";
            this.lbToday.Size = new System.Drawing.Size(44, 18);
            this.lbToday.TabIndex = 28;
            this.lbToday.Text = "오늘";
            this.lbToday.Click += new System.EventHandler(this.lbToday_Click);
            // 
            // dtpStandDate
            // 
            this.dtpStandDate.CustomFormat = "";
            this.dtpStandDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStandDate.Location = new System.Drawing.Point(122, 48);
            this.dtpStandDate.Name = "dtpStandDate";
            this.dtpStandDate.Size = new System.Drawing.Size(144, 28);
            this.dtpStandDate.TabIndex = 27;
            this.dtpStandDate.Value = new System.DateTime(2005, 4, 11, 0, 0, 0, 0);
            // 
            // pbStandDate
            // 
            this.pbStandDate.Image = ((System.Drawing.Image)(resources.GetObject("pbStandDate.Image")));
            this.pbStandDate.Location = new System.Drawing.Point(12, 60);
            this.pbStandDate.Name = "pbStandDate";
            this.pbStandDate.Size = new System.Drawing.Size(12, 12);
            this.pbStandDate.TabIndex = 26;
            this.pbStandDate.TabStop = false;
            // 
            // lbStandDate
            // 
            this.lbStandDate.AutoSize = true;
            this.lbStandDate.Location = new System.Drawing.Point(33, 57);
            this.lbStandDate.Name = "lbStandDate";
            this.lbStandDate.Size = new System.Drawing.Size(80, 18);
            this.lbStandDate.TabIndex = 25;
            this.lbStandDate.Text = "기준날짜";
            // 
            // pbPgWeek
            // 
            this.pbPgWeek.Image = ((System.Drawing.Image)(resources.GetObject("pbPgWeek.Image")));
            this.pbPgWeek.Location = new System.Drawing.Point(12, 21);
            this.pbPgWeek.Name = "pbPgWeek";
            this.pbPgWeek.Size = new System.Drawing.Size(12, 12);
            this.pbPgWeek.TabIndex = 24;
            this.pbPgWeek.TabStop = false;
            // 
            // lbPgWeek
            // 
            this.lbPgWeek.AutoSize = true;
            this.lbPgWeek.Location = new System.Drawing.Point(33, 16);
            this.lbPgWeek.Name = "lbPgWeek";
            this.lbPgWeek.Size = new System.Drawing.Size(80, 18);
            this.lbPgWeek.TabIndex = 23;
            this.lbPgWeek.Text = "임신주차";
            // 
            // cbxPgWeek
            // 
            this.cbxPgWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPgWeek.Items.AddRange(new object[] {
            "전체",
            "1주",
            "2주",
            "3주",
            "4주",
            "5주",
            "6주",
            "7주",
            "8주",
            "9주",
            "10주",
            "11주",
            "12주",
            "13주",
            "14주",
            "15주",
            "16주",
            "17주",
            "18주",
            "19주",
            "20주",
            "21주",
            "22주",
            "23주",
            "24주",
            "25주",
            "26주",
            "27주",
            "28주",
            "29주",
            "30주",
            "31주",
            "32주",
            "33주",
            "34주",
            "35주",
            "36주",
            "37주",
            "38주",
            "39주",
            "40주",
            "41주 이상"});
            this.cbxPgWeek.Location = new System.Drawing.Point(122, 10);
            this.cbxPgWeek.Name = "cbxPgWeek";
            this.cbxPgWeek.Size = new System.Drawing.Size(126, 26);
            this.cbxPgWeek.TabIndex = 22;
            // 
            // pnlMedicalCheckup
            // 
            this.pnlMedicalCheckup.Controls.Add(this.numupdnCheckupBeginYear);
            this.pnlMedicalCheckup.Controls.Add(this.lblMedicalCheckupYear);
            this.pnlMedicalCheckup.Controls.Add(this.lblMedicalCheckupTitle);
            this.pnlMedicalCheckup.Location = new System.Drawing.Point(960, 63);
            this.pnlMedicalCheckup.Name = "pnlMedicalCheckup";
            this.pnlMedicalCheckup.Size = new System.Drawing.Size(336, 36);
            this.pnlMedicalCheckup.TabIndex = 34;
            // 
            // numupdnCheckupBeginYear
            // 
            this.numupdnCheckupBeginYear.Location = new System.Drawing.Point(171, 3);
            this.numupdnCheckupBeginYear.Maximum = new decimal(new int[] {
            2012,
            0,
            0,
            0});
            this.numupdnCheckupBeginYear.Minimum = new decimal(new int[] {
            2012,
            0,
            0,
            0});
            this.numupdnCheckupBeginYear.Name = "numupdnCheckupBeginYear";
            this.numupdnCheckupBeginYear.Size = new System.Drawing.Size(83, 28);
            this.numupdnCheckupBeginYear.TabIndex = 4;
            this.numupdnCheckupBeginYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numupdnCheckupBeginYear.Value = new decimal(new int[] {
            2012,
            0,
            0,
            0});
            // 
            // lblMedicalCheckupYear
            // 
            this.lblMedicalCheckupYear.Location = new System.Drawing.Point(258, 10);
            this.lblMedicalCheckupYear.Name = "lblMedicalCheckupYear";
            this.lblMedicalCheckupYear.Size = new System.Drawing.Size(82, 20);
            this.lblMedicalCheckupYear.TabIndex = 3;
            this.lblMedicalCheckupYear.Text = "년도부터";
            // 
            // lblMedicalCheckupTitle
            // 
            this.lblMedicalCheckupTitle.Location = new System.Drawing.Point(30, 10);
            this.lblMedicalCheckupTitle.Name = "lblMedicalCheckupTitle";
            this.lblMedicalCheckupTitle.Size = new System.Drawing.Size(142, 20);
            this.lblMedicalCheckupTitle.TabIndex = 1;
            this.lblMedicalCheckupTitle.Text = "검진내원일조회";
            // 
            // pnl2223
            // 
            this.pnl2223.Controls.Add(this.rbtn3);
            this.pnl2223.Controls.Add(this.rbtn2);
            this.pnl2223.Controls.Add(this.rbtn1);
            this.pnl2223.Location = new System.Drawing.Point(255, 63);
            this.pnl2223.Name = "pnl2223";
            this.pnl2223.Size = new System.Drawing.Size(402, 36);
            this.pnl2223.TabIndex = 32;
            // 
            // rbtn3
            // 
            this.rbtn3.Location = new System.Drawing.Point(236, 3);
            this.rbtn3.Name = "rbtn3";
            this.rbtn3.Size = new System.Drawing.Size(136, 36);
            this.rbtn3.TabIndex = 2;
            this.rbtn3.Text = "보험구분별";
            // 
            // rbtn2
            // 
            this.rbtn2.Location = new System.Drawing.Point(123, 3);
            this.rbtn2.Name = "rbtn2";
            this.rbtn2.Size = new System.Drawing.Size(108, 36);
            this.rbtn2.TabIndex = 1;
            this.rbtn2.Text = "담당의별";
            // 
            // rbtn1
            // 
            this.rbtn1.Checked = true;
            this.rbtn1.Location = new System.Drawing.Point(6, 3);
            this.rbtn1.Name = "rbtn1";
            this.rbtn1.Size = new System.Drawing.Size(108, 36);
            this.rbtn1.TabIndex = 0;
            this.rbtn1.TabStop = true;
            this.rbtn1.Text = "진료과별";
            // 
            // pnl35
            // 
            this.pnl35.Controls.Add(this.label6);
            this.pnl35.Controls.Add(this.label5);
            this.pnl35.Controls.Add(this.nu2);
            this.pnl35.Controls.Add(this.nu1);
            this.pnl35.Controls.Add(this.label4);
            this.pnl35.Location = new System.Drawing.Point(114, 63);
            this.pnl35.Name = "pnl35";
            this.pnl35.Size = new System.Drawing.Size(534, 39);
            this.pnl35.TabIndex = 25;
            this.pnl35.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(366, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(62, 18);
            this.label6.TabIndex = 28;
            this.label6.Text = "원까지";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(180, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 18);
            this.label5.TabIndex = 27;
            this.label5.Text = "원부터";
            // 
            // nu2
            // 
            this.nu2.Location = new System.Drawing.Point(246, 4);
            this.nu2.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.nu2.Name = "nu2";
            this.nu2.Size = new System.Drawing.Size(120, 28);
            this.nu2.TabIndex = 26;
            this.nu2.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            // 
            // nu1
            // 
            this.nu1.Location = new System.Drawing.Point(60, 4);
            this.nu1.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.nu1.Name = "nu1";
            this.nu1.Size = new System.Drawing.Size(120, 28);
            this.nu1.TabIndex = 25;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 18);
            this.label4.TabIndex = 0;
            this.label4.Text = "금액";
            // 
            // gbAddSear
            // 
            this.gbAddSear.Controls.Add(this.pnAddSearch2);
            this.gbAddSear.Controls.Add(this.pnAddSearch1);
            this.gbAddSear.Controls.Add(this.panel6);
            this.gbAddSear.Controls.Add(this.panel5);
            this.gbAddSear.Location = new System.Drawing.Point(657, 14);
            this.gbAddSear.Name = "gbAddSear";
            this.gbAddSear.Size = new System.Drawing.Size(474, 94);
            this.gbAddSear.TabIndex = 33;
            this.gbAddSear.TabStop = false;
            this.gbAddSear.Text = "추가 검색조건";
            // 
            // pnAddSearch2
            // 
            this.pnAddSearch2.Controls.Add(this.tbAddSear2);
            this.pnAddSearch2.Controls.Add(this.label8);
            this.pnAddSearch2.Controls.Add(this.rbAddSearDw2);
            this.pnAddSearch2.Controls.Add(this.rbAddSearUp2);
            this.pnAddSearch2.Enabled = false;
            this.pnAddSearch2.Location = new System.Drawing.Point(42, 58);
            this.pnAddSearch2.Name = "pnAddSearch2";
            this.pnAddSearch2.Size = new System.Drawing.Size(426, 30);
            this.pnAddSearch2.TabIndex = 3;
            // 
            // tbAddSear2
            // 
            this.tbAddSear2.Location = new System.Drawing.Point(132, 0);
            this.tbAddSear2.Maximum = new decimal(new int[] {
            1215752192,
            23,
            0,
            0});
            this.tbAddSear2.Name = "tbAddSear2";
            this.tbAddSear2.Size = new System.Drawing.Size(123, 28);
            this.tbAddSear2.TabIndex = 10;
            this.tbAddSear2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(6, 4);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(112, 24);
            this.label8.TabIndex = 9;
            this.label8.Text = "내원횟수 :";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rbAddSearDw2
            // 
            this.rbAddSearDw2.Location = new System.Drawing.Point(348, -3);
            this.rbAddSearDw2.Name = "rbAddSearDw2";
            this.rbAddSearDw2.Size = new System.Drawing.Size(72, 36);
            this.rbAddSearDw2.TabIndex = 8;
            this.rbAddSearDw2.Text = "이하";
            // 
            // rbAddSearUp2
            // 
            this.rbAddSearUp2.Checked = true;
            this.rbAddSearUp2.Location = new System.Drawing.Point(264, -3);
            this.rbAddSearUp2.Name = "rbAddSearUp2";
            this.rbAddSearUp2.Size = new System.Drawing.Size(72, 36);
            this.rbAddSearUp2.TabIndex = 7;
            this.rbAddSearUp2.TabStop = true;
            this.rbAddSearUp2.Text = "이상";
            // 
            // pnAddSearch1
            // 
            this.pnAddSearch1.Controls.Add(this.tbAddSear1);
            this.pnAddSearch1.Controls.Add(this.rbAddSearDw1);
            this.pnAddSearch1.Controls.Add(this.rbAddSearUp1);
            this.pnAddSearch1.Controls.Add(this.cbxAddSear1);
            this.pnAddSearch1.Enabled = false;
            this.pnAddSearch1.Location = new System.Drawing.Point(39, 21);
            this.pnAddSearch1.Name = "pnAddSearch1";
            this.pnAddSearch1.Size = new System.Drawing.Size(426, 30);
            this.pnAddSearch1.TabIndex = 2;
            // 
            // tbAddSear1
            // 
            this.tbAddSear1.Increment = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.tbAddSear1.Location = new System.Drawing.Point(135, 0);
            this.tbAddSear1.Maximum = new decimal(new int[] {
            1215752192,
            23,
            0,
            0});
            this.tbAddSear1.Name = "tbAddSear1";
            this.tbAddSear1.Size = new System.Drawing.Size(123, 28);
            this.tbAddSear1.TabIndex = 9;
            this.tbAddSear1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // rbAddSearDw1
            // 
            this.rbAddSearDw1.Location = new System.Drawing.Point(351, -3);
            this.rbAddSearDw1.Name = "rbAddSearDw1";
            this.rbAddSearDw1.Size = new System.Drawing.Size(72, 36);
            this.rbAddSearDw1.TabIndex = 8;
            this.rbAddSearDw1.Text = "이하";
            // 
            // rbAddSearUp1
            // 
            this.rbAddSearUp1.Checked = true;
            this.rbAddSearUp1.Location = new System.Drawing.Point(267, -3);
            this.rbAddSearUp1.Name = "rbAddSearUp1";
            this.rbAddSearUp1.Size = new System.Drawing.Size(72, 36);
            this.rbAddSearUp1.TabIndex = 7;
            this.rbAddSearUp1.TabStop = true;
            this.rbAddSearUp1.Text = "이상";
            // 
            // cbxAddSear1
            // 
            this.cbxAddSear1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAddSear1.Location = new System.Drawing.Point(3, 0);
            this.cbxAddSear1.Name = "cbxAddSear1";
            this.cbxAddSear1.Size = new System.Drawing.Size(126, 26);
            this.cbxAddSear1.TabIndex = 5;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.cbAddSear2);
            this.panel6.Location = new System.Drawing.Point(6, 56);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(462, 34);
            this.panel6.TabIndex = 1;
            // 
            // cbAddSear2
            // 
            this.cbAddSear2.Location = new System.Drawing.Point(6, 2);
            this.cbAddSear2.Name = "cbAddSear2";
            this.cbAddSear2.Size = new System.Drawing.Size(24, 36);
            this.cbAddSear2.TabIndex = 0;
            this.cbAddSear2.CheckedChanged += new System.EventHandler(this.cbAddSear2_CheckedChanged);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.cbAddSear1);
            this.panel5.Location = new System.Drawing.Point(6, 16);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(462, 35);
            this.panel5.TabIndex = 0;
            // 
            // cbAddSear1
            // 
            this.cbAddSear1.Location = new System.Drawing.Point(6, 2);
            this.cbAddSear1.Name = "cbAddSear1";
            this.cbAddSear1.Size = new System.Drawing.Size(24, 36);
            this.cbAddSear1.TabIndex = 0;
            this.cbAddSear1.CheckedChanged += new System.EventHandler(this.cbAddSear1_CheckedChanged);
            // 
            // cbxOI
            // 
            this.cbxOI.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxOI.ItemHeight = 18;
            this.cbxOI.Location = new System.Drawing.Point(116, 64);
            this.cbxOI.Name = "cbxOI";
            this.cbxOI.Size = new System.Drawing.Size(127, 26);
            this.cbxOI.TabIndex = 5;
            // 
            // pnlDate
            // 
            this.pnlDate.Controls.Add(this.label3);
            this.pnlDate.Controls.Add(this.dateTimePicker2);
            this.pnlDate.Location = new System.Drawing.Point(468, 22);
            this.pnlDate.Name = "pnlDate";
            this.pnlDate.Size = new System.Drawing.Size(174, 36);
            this.pnlDate.TabIndex = 21;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(18, 16);
            this.label3.TabIndex = 22;
            this.label3.Text = "~";
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.CustomFormat = "";
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker2.Location = new System.Drawing.Point(26, 3);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(144, 28);
            this.dateTimePicker2.TabIndex = 21;
            this.dateTimePicker2.Value = new System.DateTime(2005, 4, 11, 0, 0, 0, 0);
            this.dateTimePicker2.ValueChanged += new System.EventHandler(this.dateTimePicker2_ValueChanged);
            this.dateTimePicker2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker2_KeyDown);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(324, 26);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(144, 28);
            this.dateTimePicker1.TabIndex = 20;
            this.dateTimePicker1.Value = new System.DateTime(2005, 4, 11, 0, 0, 0, 0);
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
            // 
            // cbxAdd2
            // 
            this.cbxAdd2.ItemHeight = 18;
            this.cbxAdd2.Location = new System.Drawing.Point(822, 64);
            this.cbxAdd2.Name = "cbxAdd2";
            this.cbxAdd2.Size = new System.Drawing.Size(158, 26);
            this.cbxAdd2.TabIndex = 18;
            // 
            // cbxAdd3
            // 
            this.cbxAdd3.ItemHeight = 18;
            this.cbxAdd3.Location = new System.Drawing.Point(984, 64);
            this.cbxAdd3.Name = "cbxAdd3";
            this.cbxAdd3.Size = new System.Drawing.Size(158, 26);
            this.cbxAdd3.TabIndex = 17;
            // 
            // cbxAdd1
            // 
            this.cbxAdd1.ItemHeight = 18;
            this.cbxAdd1.Location = new System.Drawing.Point(657, 64);
            this.cbxAdd1.Name = "cbxAdd1";
            this.cbxAdd1.Size = new System.Drawing.Size(157, 26);
            this.cbxAdd1.TabIndex = 16;
            // 
            // btnNext
            // 
            this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
            this.btnNext.Location = new System.Drawing.Point(285, 24);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(35, 34);
            this.btnNext.TabIndex = 15;
            // 
            // btnAgo
            // 
            this.btnAgo.Image = ((System.Drawing.Image)(resources.GetObject("btnAgo.Image")));
            this.btnAgo.Location = new System.Drawing.Point(249, 24);
            this.btnAgo.Name = "btnAgo";
            this.btnAgo.Size = new System.Drawing.Size(35, 34);
            this.btnAgo.TabIndex = 14;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(10, 75);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(12, 12);
            this.pictureBox2.TabIndex = 13;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(10, 36);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(12, 12);
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSearch.Location = new System.Drawing.Point(1120, 18);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(132, 38);
            this.btnSearch.TabIndex = 9;
            this.btnSearch.Text = "검색(&S)";
            // 
            // cbxUdept
            // 
            this.cbxUdept.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxUdept.ItemHeight = 18;
            this.cbxUdept.Location = new System.Drawing.Point(248, 64);
            this.cbxUdept.Name = "cbxUdept";
            this.cbxUdept.Size = new System.Drawing.Size(127, 26);
            this.cbxUdept.TabIndex = 8;
            // 
            // cbxCli
            // 
            this.cbxCli.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCli.ItemHeight = 18;
            this.cbxCli.Location = new System.Drawing.Point(380, 64);
            this.cbxCli.Name = "cbxCli";
            this.cbxCli.Size = new System.Drawing.Size(127, 26);
            this.cbxCli.TabIndex = 7;
            // 
            // cbxClisub
            // 
            this.cbxClisub.ItemHeight = 18;
            this.cbxClisub.Location = new System.Drawing.Point(512, 64);
            this.cbxClisub.Name = "cbxClisub";
            this.cbxClisub.Size = new System.Drawing.Size(127, 26);
            this.cbxClisub.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(27, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 18);
            this.label2.TabIndex = 4;
            this.label2.Text = "검색조건";
            // 
            // cbxDura
            // 
            this.cbxDura.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDura.ItemHeight = 18;
            this.cbxDura.Location = new System.Drawing.Point(116, 26);
            this.cbxDura.Name = "cbxDura";
            this.cbxDura.Size = new System.Drawing.Size(127, 26);
            this.cbxDura.TabIndex = 1;
            this.cbxDura.SelectedIndexChanged += new System.EventHandler(this.cbxDuraSelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "검색기간";
            // 
            // pnlIT
            // 
            this.pnlIT.Controls.Add(this.rbtnTW);
            this.pnlIT.Controls.Add(this.rbtnIW);
            this.pnlIT.Location = new System.Drawing.Point(648, 66);
            this.pnlIT.Name = "pnlIT";
            this.pnlIT.Size = new System.Drawing.Size(264, 36);
            this.pnlIT.TabIndex = 29;
            // 
            // rbtnTW
            // 
            this.rbtnTW.Location = new System.Drawing.Point(138, 0);
            this.rbtnTW.Name = "rbtnTW";
            this.rbtnTW.Size = new System.Drawing.Size(126, 36);
            this.rbtnTW.TabIndex = 1;
            this.rbtnTW.Text = "퇴원일기준";
            // 
            // rbtnIW
            // 
            this.rbtnIW.Checked = true;
            this.rbtnIW.Location = new System.Drawing.Point(6, 0);
            this.rbtnIW.Name = "rbtnIW";
            this.rbtnIW.Size = new System.Drawing.Size(126, 36);
            this.rbtnIW.TabIndex = 0;
            this.rbtnIW.TabStop = true;
            this.rbtnIW.Text = "입원일기준";
            // 
            // lblWardCnt
            // 
            this.lblWardCnt.Location = new System.Drawing.Point(648, 66);
            this.lblWardCnt.Name = "lblWardCnt";
            this.lblWardCnt.Size = new System.Drawing.Size(210, 30);
            this.lblWardCnt.TabIndex = 27;
            this.lblWardCnt.Text = "총병상수 : ";
            this.lblWardCnt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWardCnt.Visible = false;
            // 
            // ckbAdd
            // 
            this.ckbAdd.Location = new System.Drawing.Point(648, 66);
            this.ckbAdd.Name = "ckbAdd";
            this.ckbAdd.Size = new System.Drawing.Size(300, 36);
            this.ckbAdd.TabIndex = 22;
            this.ckbAdd.Text = "checkBox1";
            this.ckbAdd.Visible = false;
            // 
            // ckbBigubAdd
            // 
            this.ckbBigubAdd.Location = new System.Drawing.Point(960, 66);
            this.ckbBigubAdd.Name = "ckbBigubAdd";
            this.ckbBigubAdd.Size = new System.Drawing.Size(156, 36);
            this.ckbBigubAdd.TabIndex = 31;
            this.ckbBigubAdd.Text = "비급여포함";
            // 
            // pnlMName
            // 
            this.pnlMName.Controls.Add(this.label9);
            this.pnlMName.Controls.Add(this.label7);
            this.pnlMName.Controls.Add(this.tbMName);
            this.pnlMName.Location = new System.Drawing.Point(818, 63);
            this.pnlMName.Name = "pnlMName";
            this.pnlMName.Size = new System.Drawing.Size(444, 36);
            this.pnlMName.TabIndex = 30;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(180, 6);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(102, 24);
            this.label9.TabIndex = 31;
            this.label9.Text = "이상";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 9);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(75, 23);
            this.label7.TabIndex = 30;
            this.label7.Text = "제약사명";
            // 
            // tbMName
            // 
            this.tbMName.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.tbMName.Location = new System.Drawing.Point(93, 0);
            this.tbMName.Name = "tbMName";
            this.tbMName.Size = new System.Drawing.Size(210, 28);
            this.tbMName.TabIndex = 29;
            this.tbMName.Visible = false;
            // 
            // btnEvaList
            // 
            this.btnEvaList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEvaList.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnEvaList.Location = new System.Drawing.Point(1120, 63);
            this.btnEvaList.Name = "btnEvaList";
            this.btnEvaList.Size = new System.Drawing.Size(132, 37);
            this.btnEvaList.TabIndex = 35;
            this.btnEvaList.Text = "평가약제목록";
            // 
            // ubLabel1
            // 
            this.ubLabel1.BackColor = System.Drawing.Color.Transparent;
            this.ubLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ubLabel1.Location = new System.Drawing.Point(0, 0);
            this.ubLabel1.Name = "ubLabel1";
            this.ubLabel1.Size = new System.Drawing.Size(282, 30);
            this.ubLabel1.TabIndex = 9;
            this.ubLabel1.ubFont = new System.Drawing.Font("굴림", 9F);
            this.ubLabel1.ubGrandParent = false;
            this.ubLabel1.ubLabelMovingForm = false;
            this.ubLabel1.ubLabelText = "항목";
            // 
            // frmMain
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(9, 21);
            this.ClientSize = new System.Drawing.Size(1547, 538);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Menu = this.mainMenu1;
            this.Name = "frmMain";
            this.Text = "통계";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tbItem.ResumeLayout(false);
            this.tbFavorite.ResumeLayout(false);
            this.tbSearch.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.flpCheckupSearchOption.ResumeLayout(false);
            this.flpCheckupSearchOption.PerformLayout();
            this.pnlCheckupWorkplaceArea.ResumeLayout(false);
            this.pnlCheckupWorkplaceArea.PerformLayout();
            this.pnlCheckupStatus.ResumeLayout(false);
            this.pnlCheckupStatus.PerformLayout();
            this.pnlCheckupDoctor.ResumeLayout(false);
            this.pnlCheckupDoctor.PerformLayout();
            this.pnDeliverySCHE.ResumeLayout(false);
            this.pnDeliverySCHE.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearchStand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStandDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPgWeek)).EndInit();
            this.pnlMedicalCheckup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numupdnCheckupBeginYear)).EndInit();
            this.pnl2223.ResumeLayout(false);
            this.pnl35.ResumeLayout(false);
            this.pnl35.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nu2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nu1)).EndInit();
            this.gbAddSear.ResumeLayout(false);
            this.pnAddSearch2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbAddSear2)).EndInit();
            this.pnAddSearch1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbAddSear1)).EndInit();
            this.panel6.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.pnlDate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlIT.ResumeLayout(false);
            this.pnlMName.ResumeLayout(false);
            this.pnlMName.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{
            // With no arguments the login dialog runs. Otherwise the first argument is taken as
            // the user id and any further arguments are ignored.
            if (args.Length == 0)
            {
                Application.Run(new frmMain());
                return;
            }

            Application.Run(new frmMain(args[0]));
		}

        private void frmMain_Load(object sender, System.EventArgs e)
        {
            // Same file path that InitForm and the IsMax read below use as a literal.
            m_IniFile = "C:\\Windows\\FStat.INI";
            if (m_UserId.Length == 0) BeginInvoke(new MethodInvoker(Close)); // closed after Load: Mono cannot close a form inside its Load
            else
            {
                // InitControl runs only after a successful login, so event handlers are attached
                // once. OnmnuPa then fills the item tree with the first category so the window
                // does not open empty.
                InitControl();
                OnmnuPa(null, null);
            }


            // GetPrivateProfileInt returns the given default (332 high, 188 wide) when the key or
            // the file is missing. The stored Width comes from tabControl1 but is applied to
            // panel1. That works because the tab control is docked to the top of panel1 and so
            // always has panel1's width: a 282-pixel panel saves 282 and restores to 282.
            int iHei = Convert.ToInt32(CiniMgr.GetPrivateProfileInt("tabControl1", "Height", 332, m_IniFile));
            int iWid = Convert.ToInt32(CiniMgr.GetPrivateProfileInt("tabControl1", "Width", 188, m_IniFile));

            tabControl1.Height = iHei;
            panel1.Width = iWid;


            // Falls back to the current designer size when nothing was saved yet.
            Height = Convert.ToInt32(CiniMgr.GetPrivateProfileInt("WindowSize", "Height", this.Size.Height, m_IniFile));
            Width = Convert.ToInt32(CiniMgr.GetPrivateProfileInt("WindowSize", "Width", this.Size.Width, m_IniFile));

            StringBuilder sb_isMax = new StringBuilder(16);
            // The default "TRUE" maximises the window on first run. frmMain_Closing stores the
            // flag as bool.ToString().ToUpper(), so only the exact text "TRUE" matches.
            CiniMgr.GetPrivateProfileString("WindowState", "IsMax", "TRUE", sb_isMax, 16, "C:\\Windows\\FStat.INI");
            if (sb_isMax.ToString() == "TRUE") WindowState = FormWindowState.Maximized;
            else
            {
                // The saved position is applied only to a normal window, since a maximised one
                // ignores Left and Top.
                Left = Convert.ToInt32(CiniMgr.GetPrivateProfileInt("WindowLocation", "Left", this.Location.X, m_IniFile));
                Top = Convert.ToInt32(CiniMgr.GetPrivateProfileInt("WindowLocation", "Top", this.Location.Y, m_IniFile));
            }
        }

        /// <summary>
        /// Writes files embedded in this assembly as resources named "FStat." plus the file name
        /// into the exe folder under the install root. Files in the first list are rewritten on
        /// every start. Files in the second list are written only when absent.
        /// </summary>
        private void pasteDll()
        {
            string[] arrStrFileName = { "ActiveReports.Design.dll", "ActiveReports.dll", "ActiveReports.Interop.dll", "ActiveReports.Viewer.dll","ActiveReports.XlsExport.dll",  };
            string[] arrStrFileName2 = { "MAePageSAFER_YSARANG.dll", "MaPrintInfo_ysarang.dat"};
            string strDes = string.Empty;
            // This is empty when GetALROMEXPath finds no install root, and every path below then
            // becomes relative, starting with "exe\".
            strDes = GetALROMEXPath();

            // The bound 5 matches the length of the first list. A new entry there also needs this
            // bound raised.
            for (int i = 0; i < 5; i++)
            {
                if (File.Exists(strDes + @"exe\" + arrStrFileName[i]))
                {
                    string sVersionInfo = FileVersionInfo.GetVersionInfo(strDes + @"exe\" + arrStrFileName[i]).FileVersion;
                    // A copy with exactly this FileVersion, or with no version information, is
                    // deleted first so the embedded copy replaces it.
                    if (sVersionInfo == "3.0.0.1869" || sVersionInfo == "") File.Delete(strDes + @"exe\" + arrStrFileName[i]);

                }

                Stream sr = Assembly.GetExecutingAssembly().GetManifestResourceStream("FStat." + arrStrFileName[i]);
                // A file with no matching embedded resource is skipped, and any existing copy on
                // disk stays as it is.
                if (sr == null) continue;
                FileStream fs;

                try
                {
                    // OpenOrCreate opens an existing file without truncating it and writes from
                    // its start.
                    fs = new FileStream(strDes + @"exe\" + arrStrFileName[i], System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);
                }
                catch (Exception e)
                {
                    // A file that cannot be opened stops the whole method after the message, so
                    // the remaining files of both lists are not written.
                    MessageBox.Show(e.Message, "에러", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Copies byte by byte until sr.Length bytes have been written. Both streams are
                // closed only after a full copy.
                for (int j = 0; j < sr.Length; j++)
                {
                    fs.WriteByte((byte)sr.ReadByte());
                }

                fs.Close();
                sr.Close();
            }

            // Files in the second list are created only if missing, so an existing copy is never
            // overwritten.
            for (int i = 0; i < 2; i++)
            {
                if (!File.Exists(strDes + @"exe\" + arrStrFileName2[i]))
                {
                    Stream sr = Assembly.GetExecutingAssembly().GetManifestResourceStream("FStat." + arrStrFileName2[i]);
                    if (sr == null) continue;
                    FileStream fs;

                    try
                    {
                        fs = new FileStream(strDes + @"exe\" + arrStrFileName2[i], System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message, "에러", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // break leaves only this loop, but since it is the last step the effect is
                        // the same as the return above.
                        break;
                    }

                    for (int j = 0; j < sr.Length; j++)
                    {
                        fs.WriteByte((byte)sr.ReadByte());
                    }

                    fs.Close();
                    sr.Close();
                }
            }
        }

		/// <summary>
		/// Sets window behaviour, the caption and the initial visibility of the condition controls.
		/// Every statistic-specific control starts hidden, and SetcbxAddInfo shows them later.
		/// </summary>
		private void InitForm()
		{
			this.KeyPreview = true;
			StartPosition = FormStartPosition.CenterScreen;
			MinimizeBox = true;
			MaximizeBox = true;

            StringBuilder sb_isFirst = new StringBuilder(16);
            // IsFirst stays "TRUE" until the first close, when frmMain_Closing writes "FALSE".
            // Until then the window opens maximised here, whatever frmMain_Load reads later.
            CiniMgr.GetPrivateProfileString("WindowSize", "IsFirst", "TRUE", sb_isFirst, 16, "C:\\Windows\\FStat.INI");
            if (sb_isFirst.ToString() == "TRUE") WindowState = FormWindowState.Maximized;

			// Caption shows the hospital name from GetHosName, which is empty on failure, and the
			// user id.
			this.Text = "통계-[" + GetHosName() + "]-" + m_UserId;
            this.tbSer.ImeMode = ImeMode.Hangul;
			// The extra combos are editable in the designer. Forcing DropDownList means their Text
			// can only take one of their items. Assigning Text later therefore selects the
			// matching item, or nothing if there is no match.
			cbxAdd1.DropDownStyle = ComboBoxStyle.DropDownList;
			cbxAdd2.DropDownStyle = ComboBoxStyle.DropDownList;
			cbxAdd3.DropDownStyle = ComboBoxStyle.DropDownList;
			cbxCli.DropDownStyle = ComboBoxStyle.DropDownList;
			cbxClisub.DropDownStyle = ComboBoxStyle.DropDownList;
			cbxDura.DropDownStyle = ComboBoxStyle.DropDownList;
			cbxOI.DropDownStyle = ComboBoxStyle.DropDownList;
			cbxUdept.DropDownStyle = ComboBoxStyle.DropDownList;

			// Starts with every optional control hidden. SetCondi and SetcbxAddInfo reveal the
			// ones the selected statistic uses.
			cbxAdd1.Visible = false;
			cbxAdd2.Visible = false;
			cbxAdd3.Visible = false;
			cbxClisub.Enabled = false;
			ckbAdd.Visible = false;
			pnl35.Visible = false;
			pnl2223.Visible = false;
			pnlMName.Visible = false;
			pnlIT.Visible = false;
			ckbBigubAdd.Visible = false;
			this.trView.ContextMenu = this.contextMenu2;
            this.trViewfav.ContextMenu = this.contextMenu1;
            this.gbAddSear.Visible = false;
            this.pnlMedicalCheckup.Visible = false;
            this.btnEvaList.Visible = false;
            this.pnDeliverySCHE.Visible = false;
            this.cbBohun.Visible = false;

            this.flpCheckupSearchOption.Visible = false;

            // The checkup toolbar button is enabled only when this option reads "1". The early
            // return skips the tooltip, which explains why the button is otherwise disabled.
            if (ALROMEXQueryCom.fctGetOptionValue("Use Checkup Payment") == "1")
            {
                this.tbtnCheckup.Enabled = true;
                return;
            }

            this.toolBar1.ShowToolTips = true;
            this.tbtnCheckup.ToolTipText = "의사랑 검진을 사용할 경우 활성화 됩니다.";
		}

		/// <summary>
		/// Sets both period pickers and the stand date to now, creates the option store, builds
		/// m_Condi on first use and fills the four condition lists plus the extra-search list.
		/// </summary>
		private void InitValue()
		{
            aStartsetDate = DateTime.Now;
            aEndsetDate = DateTime.Now;

			dateTimePicker1.Value = this.aStartsetDate;
			dateTimePicker2.Value = this.aEndsetDate;
            dtpStandDate.Value = this.aStartsetDate;
			m_OptMng = new UBOptManager(m_UserId, "FINALE");
			
			// The guard keeps one m_Condi for the whole session. UserName is the UNAME of the
			// login user, or empty when USERINFO has no row for that id.
			if (m_Condi == null)
			{
				m_Condi = new ALROMEXStatSearchCondi();
				m_Condi.UserId = m_UserId;
				DataTable dt = ALROMEXConnect.YSRExecuteFill("SELECT UNAME FROM USERINFO WHERE USERID =" + UBString.QuotedStr(m_UserId), "USERNAME");
				if (dt.Rows.Count > 0) m_Condi.UserName = dt.Rows[0]["UNAME"].ToString();
				else m_Condi.UserName = "";
			}

			// Setting cbxDura.SelectedIndex inside SetPeriodGubun raises
			// cbxDuraSelectedIndexChanged (wired in the designer), which replaces the dates just
			// set above.
			SetPeriodGubun();
			SetOutIn();
			SetUDept();
			SetCli();
            SetAddSear();
		}

		private void InitTrTable()
		{
			// The object is created and dropped at once, so its constructor is the only effect.
			ALROMEXTrTable stT = new ALROMEXTrTable();
		}
		
		/// <summary>
		/// Fills the period combo with enum descriptions in enum order. RunSearch casts the
		/// selected index straight back to enDuration, and OnAgo, OnNext and the ValueChanged
		/// handlers compare the combo Text with these descriptions.
		/// </summary>
		private void SetPeriodGubun()
		{
			cbxDura.Items.Clear();

			foreach (enDuration element in Enum.GetValues(typeof(enDuration)))
			{
				cbxDura.Items.Add(UBString.GetEnumDesc(element));
			}

			cbxDura.SelectedIndex = 0;
		}

		private void SetOutIn()
		{
			cbxOI.Items.Clear();

			// Same pattern: RunSearch casts cbxOI.SelectedIndex back to enOutIn, so the list order
			// follows the enum.
			foreach (enOutIn element in Enum.GetValues(typeof(enOutIn)))
			{
				cbxOI.Items.Add(UBString.GetEnumDesc(element));
			}
			
			cbxOI.SelectedIndex = 0;
		}

		private void SetUDept()
		{
			cbxUdept.Items.Clear();

			// Enum.GetValues returns an aliased value once per name, and Distinct keeps one entry
			// per value. RunSearch's cast from SelectedIndex therefore matches only while the
			// distinct values run 0, 1, 2 and so on in this order.
			foreach (enUDept element in Enum.GetValues(typeof(enUDept)).Cast<enUDept>().Distinct())
			{
				cbxUdept.Items.Add(UBString.GetEnumDesc(element));
			}
			
			cbxUdept.SelectedIndex = 0;
		}

		private void SetCli()
		{
			cbxCli.Items.Clear();

			foreach (enCli element in Enum.GetValues(typeof(enCli)))
			{
				cbxCli.Items.Add(UBString.GetEnumDesc(element));
			}

			cbxCli.SelectedIndex = 0;
		}

        /// <summary>
        /// Three fixed kinds for the first extra condition. RunSearch passes the selected index (0
        /// covered total, 1 non-covered total, 2 average fee), so their order is part of the
        /// contract with the query side.
        /// </summary>
        private void SetAddSear()
        {
            //구분
            this.cbxAddSear1.Items.Clear();
            cbxAddSear1.Items.Add("급여총액");
            cbxAddSear1.Items.Add("비급여총액");
            cbxAddSear1.Items.Add("평균진료비");

            cbxAddSear1.SelectedIndex = 0;
        }

		/// <summary>
		/// Attaches runtime handlers. It is called once from frmMain_Load after a valid login, and
		/// calling it again would make every handler run twice.
		/// </summary>
		private void InitControl()
		{
			// All three trees end in trViewAfterSelect, which works out the source tree from
			// sender.
			this.trView.AfterSelect += new TreeViewEventHandler(this.trViewAfterSelect);
			this.trViewfav.AfterSelect += new TreeViewEventHandler(this.trViewfavAfterSelect);
			this.trViewSer.AfterSelect += new TreeViewEventHandler(this.trViewSerAfterSelect);

			this.toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar1ButtonClick);
			this.mnuExit.Click += new EventHandler(this.OnExit);
			this.btnFavorite.Click += new EventHandler(this.OnFavorite);
			this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1SelectedIndexChanged);
			this.mnuConfig.Click += new EventHandler(this.OnConfig);

			this.mnuPa.Click += new EventHandler(this.OnmnuPa);
			this.mnuChart.Click += new EventHandler(this.OnmnuChart);
			this.mnuBohum.Click += new EventHandler(this.OnmnuBohum);
			this.mnuAmt.Click += new EventHandler(this.OnmnuAmt);
			this.mnuManage.Click += new EventHandler(this.OnmnuManage);
			this.mnuUser.Click += new EventHandler(this.OnmnuUser);

			this.cbxCli.SelectedIndexChanged += new EventHandler(this.cbxCliSelectedIndexChanged);
			this.btnSearch.Click += new EventHandler(this.OnSearch);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.mnuRename.Click += new EventHandler(this.OnmnuRename);
			this.mnuOriName.Click += new EventHandler(this.OnmnuOriName);
			this.btnAgo.Click += new EventHandler(this.OnAgo);
			this.btnNext.Click += new EventHandler(this.OnNext);
			// Register and delete both go to OnFavorite. OnFavorite decides by the selected tab
			// and the button text, not by which menu item was clicked.
			this.mnuFavReg.Click += new EventHandler(this.OnFavorite);
			this.mnuFavDel.Click += new EventHandler(this.OnFavorite);
			this.btnSerCon.Click += new EventHandler(this.OnSerCon);
			this.tbSer.KeyDown += new KeyEventHandler(this.OntbSerKeyDown);
			cbxDura.SelectedIndexChanged += new EventHandler(this.cbxDuraSelectedIndexChanged);

			this.cbxAdd1.SelectedIndexChanged += new EventHandler(this.cbxAdd1SelectedIndexChanged);
			this.cbxAdd2.SelectedIndexChanged += new EventHandler(this.cbxAdd2SelectedIndexChanged);

			this.mnuNorlaDor.Click += new EventHandler(this.OnGoSite);
			this.mnuMisoCenter.Click += new EventHandler(this.OnGoSite);
			this.mnuHealthKorea.Click += new EventHandler(this.OnGoSite);
			this.mnuAbout.Click += new EventHandler(this.OnAbout);

			this.tbMName.KeyDown += new KeyEventHandler(this.OntbMNameKeyDown);

            this.mnuUserAdd.Click += new EventHandler(this.OnmnuUserAdd);
            this.mnuUserDel.Click += new EventHandler(this.OnmnuUserDel);
            this.mnuUserModi.Click += new EventHandler(this.OnmnuUserModi);

            this.mnuEva.Click += new EventHandler(this.OnmnuEva);
            this.mnuCheckup.Click += new EventHandler(this.OnmnuCheckup);
            this.btnEvaList.Click += new EventHandler(this.OnEvaList);
		}

		/// <summary>
		/// 항목보기에서 통계 목록을 보여 준다.
		/// </summary>
		/// <param name="ItemName">메뉴명</param>
		private void ShowCode(string ItemName)
		{
			string strQuery = string.Empty;

			// Switches to the item tab so the rebuilt tree is the one on screen.
			tabControl1.SelectedIndex = 0;
			trView.Nodes.Clear();

			// Root for the category. It has no Tag, so selecting it opens nothing. The two
			// evaluation group nodes are attached only in the evaluation category, and only once
			// they receive a first child.
			TreeNode saNode = new TreeNode(ItemName, 0, 0);
            TreeNode saNode1 = new TreeNode("고혈압 적정성평가", 2, 1);
            TreeNode saNode2 = new TreeNode("당뇨병 적정성평가", 2, 1);

			trView.Nodes.Add(saNode);
			// The user-defined category is recognised by its enum description. Toolbar and menu
			// callers must pass exactly that text.
			if (ItemName == UBString.GetEnumDesc(enMainKind.사용자))
			{
                // Switches the context menu to add, modify and delete of user statistics. The
                // button text set here is what OnFavorite later compares, so the button adds a
                // user statistic instead of a favourite.
                trView.ContextMenu = this.contextMenu3;
				btnFavorite.Text = UBString.GetEnumDesc(enFavorite.NewUser);

				strQuery = "SELECT * FROM USTNAME U, STATITEM S ";
				strQuery += "WHERE U.USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
				// Only active titles of this user are listed. Each is attached to the fixed
				// statistic id 44 in STATITEM, ordered by title id.
				strQuery += "AND U.ISUSE = 1 AND S.STATID = 44 ";
				strQuery += "ORDER BY TITLEID ";
				ds = ALROMEXConnect.YSRExecuteFill(strQuery, "STATITEM");
				foreach (DataRow aRow in ds.Rows)
				{
					try
					{
						TreeNode bNode = new TreeNode(Convert.ToString(aRow["TITLENAME"]), 2, 1);
						// Composite tag "44&TITLEID": title 7 gives "44&7". Element 0 is the
						// statistic id for lookups, and element 1 is what OnmnuUserModi and
						// OnmnuUserDel need.
						bNode.Tag = "44" + "&" + Convert.ToString(aRow["TITLEID"]);

						strQuery = "SELECT C.* FROM STATCOLS C, STATAUTH A ";
						strQuery += "WHERE C.STATID = 44 ";
						strQuery += "AND C.STATID = A.STATID AND C.COLID = A.COLID ";
						strQuery += "AND A.AUTH = 1 AND A.GROUPID = (SELECT GROUPID FROM GROUPUSER ";
						strQuery += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " AND ISUSE = 1) ";
						strQuery += "ORDER BY C.COLID ";
						// This column-permission query does not depend on the row, so for this
						// category either every title is shown or none is.
						if (ALROMEXConnect.YSRExecuteFill(strQuery, "STATCOLS").Rows.Count > 0)
						{
							saNode.Nodes.Add(bNode);
						}
					}
					catch (Exception eT)
					{
						MessageBox.Show(eT.Message);
					}
				}
			}
			else
			{
				trView.ContextMenu = this.contextMenu2;
				btnFavorite.Text = UBString.GetEnumDesc(enFavorite.NewFavorite);
			
				// The left outer join with STATFAVORITE spans all users. A statistic marked by
				// several users comes back once per marking user, and ISFAV is empty when nobody
				// marked it.
				strQuery = "SELECT USERID, S.*, F.STATID AS ISFAV ";
				strQuery += "FROM STATITEM S LEFT OUTER JOIN STATFAVORITE F ";
				strQuery += "ON S.STATID = F.STATID ";
				strQuery += "WHERE MAINNAME = " + UBString.QuotedStr(ItemName) + " ";
				strQuery += "ORDER BY S.STATID ";

				ds = ALROMEXConnect.YSRExecuteFill(strQuery, "STATITEM");
				// Remembers the STATID of the latest row where the current user has a favourite.
				// The starting value "1" means none seen yet.
				string tmpUserId = "1";
				foreach(DataRow aRow in ds.Rows)
				{
					try
					{
						TreeNode bNode = new TreeNode(Convert.ToString(aRow["ITEMNAME"]), 2, 1);
						bNode.Tag = Convert.ToInt32(aRow["STATID"]);

						// Rows of the current user that are marked show icon 3. Other rows are
						// shown with icon 2 when nobody marked them, when no own favourite has
						// been met yet, or when their STATID differs from the remembered one. The
						// remaining rows are skipped. Example: statistic 5 marked by this user and
						// by another, with this user's row first: the first row is added with icon
						// 3 and sets tmpUserId to "5", and the second row is skipped, so only one
						// node appears.
						if (m_UserId == Convert.ToString(aRow["USERID"]))
						{
							if (Convert.ToString(aRow["ISFAV"]) != "")
							{
								bNode.ImageIndex = 3;
								tmpUserId = Convert.ToString(aRow["ISFAV"]);
							}
						}
						else
						{
							if (Convert.ToString(aRow["ISFAV"]) == Convert.ToString(aRow["STATID"]) && Convert.ToString(aRow["ISFAV"]) != tmpUserId)
							{
								bNode.ImageIndex = 2;
							}
							else if (Convert.ToString(aRow["ISFAV"]) == "" || tmpUserId == "1")
							{
								bNode.ImageIndex = 2;
							}
							else
								continue;
						}

						bNode.Tag = Convert.ToInt32(aRow["STATID"]);
						strQuery = "SELECT C.* FROM STATCOLS C, STATAUTH A ";
						// Same permission test as above, here per statistic: the user's active
						// group must hold AUTH = 1 for at least one column.
						strQuery += "WHERE C.STATID = " + UBString.QuotedStr(Convert.ToString(aRow["STATID"])) + " ";
						strQuery += "AND C.STATID = A.STATID AND C.COLID = A.COLID ";
						strQuery += "AND A.AUTH = 1 AND A.GROUPID = (SELECT GROUPID FROM GROUPUSER ";
						strQuery += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " AND ISUSE = 1) ";
						strQuery += "ORDER BY C.COLID ";
						if (ALROMEXConnect.YSRExecuteFill(strQuery, "STATCOLS").Rows.Count > 0)
						{

                            // Evaluation items are sorted into the hypertension and diabetes
                            // groups by DESCRIPTION. Rows with any other DESCRIPTION are dropped
                            // in this category. The group prefix is removed from the text, so
                            // "고혈압-X" shows as "X".
                            if (ItemName == UBString.GetEnumDesc(enMainKind.평가))
                            {
                                if (Convert.ToString(aRow["DESCRIPTION"]) == "고혈압 적정성평가")
                                {
                                    // GetNodeCount(false) counts direct children only. A count of
                                    // zero here means the group node has not been attached yet.
                                    if (saNode1.GetNodeCount(false) == 0)
                                            saNode.Nodes.Add(saNode1);

                                    bNode.Text = bNode.Text.Replace("고혈압-", "");

                                    saNode1.Nodes.Add(bNode);
                                }
                                else if (Convert.ToString(aRow["DESCRIPTION"]) == "당뇨병 적정성평가")
                                {
                                    if (saNode2.GetNodeCount(false) == 0)
                                        saNode.Nodes.Add(saNode2);

                                    bNode.Text = bNode.Text.Replace("당뇨병-", "");

                                    saNode2.Nodes.Add(bNode);
                                }
                            }
                            else
							    saNode.Nodes.Add(bNode);
						}
					}
					catch (Exception eT)
					{
						MessageBox.Show(eT.Message);
					}
				}
			}
			// Expanded so every permitted statistic is visible without clicking.
			trView.ExpandAll();
		}

		/// <summary>
		/// 즐겨찾기 보여주기
		/// </summary>
		private void ShowFavorite()
		{
			string strQuery = "SELECT *, ";
            // The CASE gives each main category a sort key from '0' to '5' so groups appear in
            // toolbar order. Names outside the list get NULL keys.
            strQuery += "CASE WHEN FAVMAINNAME = '인원통계' then '0' ";
            strQuery += "\t  WHEN FAVMAINNAME = '진료통계' then '1' ";
            strQuery += "\t  WHEN FAVMAINNAME = '수입통계' then '2' ";
            strQuery += "\t  WHEN FAVMAINNAME = '청구통계' then '3' ";
            strQuery += "\t  WHEN FAVMAINNAME = '경영통계' then '4' ";
            strQuery += "\t  WHEN FAVMAINNAME = '사용자통계' then '5' ";
            strQuery += "\t  END AS ORDERNAME ";
			strQuery += "FROM STATFAVORITE F, STATITEM I ";
			strQuery += "WHERE F.USERID = " + UBString.QuotedStr(m_Condi.UserId);
			strQuery += "AND F.STATID = I.STATID ";
            strQuery += "ORDER BY ORDERNAME ";
			
			df = ALROMEXConnect.YSRExecuteFill(strQuery, "STATFAVORITE");

			trViewfav.Nodes.Clear();
			// Dummy start node, never added to the tree. A root is added each time FAVMAINNAME
			// differs from the previous row's, which is why the sort above keeps a category's rows
			// together.
			TreeNode saNode = new TreeNode(frmMain.m_Appname);

			foreach (DataRow aRow in df.Rows)
			{
				TreeNode bsaNode = new TreeNode(Convert.ToString(aRow["FAVMAINNAME"]), 0, 0);
				if (saNode.Text != bsaNode.Text)
				{
					saNode = bsaNode;
					trViewfav.Nodes.Add(saNode);
				}

				try
				{
					// Uses the user's own favourite title (FAVSUBNAME), which may have been
					// renamed. The Tag is the plain integer STATID that OnFavorite and OnmnuRename
					// read back.
					TreeNode bNode = new TreeNode(Convert.ToString(aRow["FAVSUBNAME"]), 2, 1);
					bNode.Tag = Convert.ToInt32(aRow["STATID"]);
					bNode.ImageIndex = 3;

					strQuery = "SELECT C.* FROM STATCOLS C, STATAUTH A ";
					strQuery += "WHERE C.STATID = " + UBString.QuotedStr(Convert.ToString(aRow["STATID"])) + " ";
					strQuery += "AND C.STATID = A.STATID AND C.COLID = A.COLID ";
					strQuery += "AND A.AUTH = 1 AND A.GROUPID = (SELECT GROUPID FROM GROUPUSER ";
					strQuery += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " AND ISUSE = 1) ";
					strQuery += "ORDER BY C.COLID ";
					if (ALROMEXConnect.YSRExecuteFill(strQuery, "STATCOLS").Rows.Count > 0)
					{   
						saNode.Nodes.Add(bNode);
					}
				}
				catch (Exception eT)
				{
					MessageBox.Show(eT.Message);
				}
			}
			trViewfav.ExpandAll();
		}

		/// <summary>
		/// TreeView selctedNode
		/// </summary>
		/// <param name="sender">개체</param>
		/// <param name="e">속성</param>
		private void trViewAfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				TreeNode CheckNode = null;
				DataRow[] dr = null;
				// Rebuilding the period list resets the dates before SetCondi selects the period
				// this statistic needs.
				SetPeriodGubun();

				if (sender.Equals(this.trView))
				{
					CheckNode = trView.SelectedNode;
				}
				else if (sender.Equals(this.trViewfav))
				{
					CheckNode = trViewfav.SelectedNode;
				}
				else if (sender.Equals(this.trViewSer))
				{
					CheckNode = trViewSer.SelectedNode;
				}

                // Category roots have no Tag and are ignored. The two evaluation group nodes get
                // fixed statistic ids on their first selection, so they open a statistic of their
                // own.
                if (Convert.ToString(CheckNode.Tag) == "")
                {
                    if(CheckNode.Text == "고혈압 적정성평가")
                        CheckNode.Tag = "66";
                    else if (CheckNode.Text == "당뇨병 적정성평가")
                        CheckNode.Tag = "68";
                }

				if (Convert.ToString(CheckNode.Tag) != "")
				{
					// "44&7" splits into "44" and "7". A plain integer tag such as 12 gives the
					// single element "12", so element 0 is always the statistic id.
					string[] getTag = UBString.SplitterByChar(Convert.ToString(CheckNode.Tag), '&');
					
					string filter = string.Empty;
					filter = "STATID = " + getTag[0];

					if (sender.Equals(this.trView))
					{
						// DataTable.Select with "STATID = 44". If no row matches, dr[0] below
						// throws and the catch shows the message.
						dr = ds.Select(filter);
					}
					else if (sender.Equals(this.trViewfav))
					{
						dr = df.Select(filter);
					}
					else if (sender.Equals(this.trViewSer))
					{
						dr = dc.Select(filter);
					}

					MdiFormShow(Convert.ToInt32(dr[0]["GRIDCNT"]), UBString.GetIntToEnum(Convert.ToInt32(getTag[0])));

					// FindStatId returns the per-statistic description of which condition controls
					// apply. SetCondi turns it into visibility and enabled states.
					Search_Condi cond = m_Condi.FindStatId(UBString.GetIntToEnum(Convert.ToInt32(getTag[0])));

                    sid = cond.StatId;

                    this.rBoxMemo.Text = NorlaDor.YSR.FStatSearchCls.StatDescription.GetStatDescription(cond.StatId);

					SetCondi(cond);
				}
			}
			catch (Exception eT)
			{
				MessageBox.Show(eT.Message);
			}
		}

		private void trViewfavAfterSelect(object sender, TreeViewEventArgs e)
		{
			trViewAfterSelect(sender, e);
		}

		private void trViewSerAfterSelect(object sender, TreeViewEventArgs e)
		{
			trViewAfterSelect(sender, e);
		}
		/// <summary>
		/// 화면 보여줌
		/// </summary>
		/// <param name="GridCnt"></param>
		/// <param name="aStatId"></param>
		private void MdiFormShow(int GridCnt, enSubject aStatId)
		{
			foreach(Form cr in this.MdiChildren)
			{
				// Children are matched by Name but closed through the stored field, which relies
				// on there being only one child of each kind.
				if(cr.Name == "frmOpRep")
				{
					fmOpRep.Close();
				}
				else if (cr.Name == "frmOneGrid")
				{
					fmOneGrid.Close();
				}
				else if (cr.Name == "frmTwoGrid")
				{
					fmTwoGrid.Close();
				}
				else if (cr.Name == "frmThreeGrid")
				{
					fmThreeGrid.Close();
				}
			}

            switch (GridCnt)
            {
                case 0:
                    fmOpRep = new FStatCtrl.frmOpRep(aStatId, m_Condi.UserId);
                    fmOpRep.MdiParent = this;
                    // Client size minus the side panel, splitter, toolbar, top panel and two 3D
                    // borders. Docking fills the space anyway. With the designer sizes (1547×538,
                    // panel 282, splitter 4, toolbar 55, top panel 107) and 2-pixel borders this
                    // gives 1257×372.
                    fmOpRep.Size = new System.Drawing.Size(this.ClientSize.Width - (2 * SystemInformation.Border3DSize.Width + this.panel1.Width + this.splitter2.Width), this.ClientSize.Height - (2 * SystemInformation.Border3DSize.Height + this.toolBar1.Height + this.panel2.Height));
                    fmOpRep.Dock = DockStyle.Fill;
                    fmOpRep.Show();
                    break;
                case 1:
                    fmOneGrid = new FStatCtrl.frmOneGrid(aStatId, m_Condi.UserId);
                    fmOneGrid.MdiParent = this;
                    fmOneGrid.Size = new System.Drawing.Size(this.ClientSize.Width - (2 * SystemInformation.Border3DSize.Width + this.panel1.Width + this.splitter2.Width), this.ClientSize.Height - (2 * SystemInformation.Border3DSize.Height + this.toolBar1.Height + this.panel2.Height));
                    fmOneGrid.Dock = DockStyle.Fill;
                    // Only the one-grid window shows its error here in full. Errors from the other
                    // kinds reach the catch in trViewAfterSelect.
                    try
                    {
                        fmOneGrid.Show();
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.ToString());
                    }
                    break;
                case 2:
                    fmTwoGrid = new FStatCtrl.frmTwoGrid(aStatId, m_Condi.UserId);
                    fmTwoGrid.MdiParent = this;
                    fmTwoGrid.Size = new System.Drawing.Size(this.ClientSize.Width - (2 * SystemInformation.Border3DSize.Width + this.panel1.Width + this.splitter2.Width), this.ClientSize.Height - (2 * SystemInformation.Border3DSize.Height + this.toolBar1.Height + this.panel2.Height));
                    fmTwoGrid.Dock = DockStyle.Fill;
                    fmTwoGrid.Show();
                    break;
                case 3:
                    fmThreeGrid = new FStatCtrl.frmThreeGrid(aStatId, m_Condi.UserId);
                    fmThreeGrid.MdiParent = this;
                    fmThreeGrid.Size = new System.Drawing.Size(this.ClientSize.Width - (2 * SystemInformation.Border3DSize.Width + this.panel1.Width + this.splitter2.Width), this.ClientSize.Height - (2 * SystemInformation.Border3DSize.Height + this.toolBar1.Height + this.panel2.Height));
                    fmThreeGrid.Dock = DockStyle.Fill;
                    fmThreeGrid.Show();
                    break;
                default: break;
            }
		}

		/// <summary>
		/// 설정값 넘겨주기
		/// </summary>
		/// <param name="aSearch_Condi">설정값</param>
		private void SetCondi(Search_Condi aSearch_Condi)
		{
			// Selecting the period raises cbxDuraSelectedIndexChanged, which recalculates both
			// dates for that period.
			cbxDura.SelectedItem = UBString.GetEnumDesc(aSearch_Condi.Duration);

			// Defaults to outpatient. SetcbxAddInfo may later switch this to outpatient or
			// inpatient by text for particular statistics.
			cbxOI.SelectedItem = UBString.GetEnumDesc(enOutIn.Out);
			cbxUdept.SelectedItem = UBString.GetEnumDesc(enUDept.All);
			cbxCli.SelectedItem = UBString.GetEnumDesc(enCli.All);

			cbxOI.Enabled = aSearch_Condi.OutIn;
			cbxUdept.Enabled = aSearch_Condi.UDept;
			cbxCli.Enabled = aSearch_Condi.Clinic;
			// The sub-list starts disabled. It is enabled again only when a clinic choice reaches
			// AddCliInfo.
			cbxClisub.Enabled = false;
			cbxAdd1.Visible = aSearch_Condi.EtcAdd1;
			cbxAdd2.Visible = aSearch_Condi.EtcAdd2;
			cbxAdd3.Visible = aSearch_Condi.EtcAdd3;
			ckbAdd.Visible  = aSearch_Condi.SubCkb;

			// StatId has to be set before SetcbxAddInfo runs, because the hour combo handlers it
			// triggers test m_Condi.StatId.
			m_Condi.StatId = aSearch_Condi.StatId;
			m_Condi.UserId = m_UserId;

			m_Condi.SubCols1 = aSearch_Condi.SubCol1;
			m_Condi.SubCols2 = aSearch_Condi.SubCol2;
			m_Condi.SubCkb = aSearch_Condi.SubCkb;
			ckbBigubAdd.Visible = aSearch_Condi.BigubCkb;

			// Cleared before SetcbxAddInfo, so a statistic that ticks it there, such as
			// CgMonthManual, keeps the tick.
			ckbAdd.Checked = false;
			cbxDura.Enabled = true;
			dateTimePicker1.Enabled = true;
			dateTimePicker2.Enabled = true;
			this.btnEvaList.Visible = false;

			// Only the evaluation statistics offer the drug list button, which OnEvaList opens
			// with sid.
			if (sid == enSubject.evalhyp || sid == enSubject.evalhyp_month ||
				sid == enSubject.evaldia || sid == enSubject.evaldia_month)
			{
				this.btnEvaList.Visible = true;
            }

            // For day, remaining, year and free-period statistics the end-date panel is hidden.
            // dateTimePicker2 lives inside pnlDate, so RunSearch sees it as invisible and does not
            // overwrite EndDate.
            if (aSearch_Condi.Period == enPeriod.일 || aSearch_Condi.Period == enPeriod.잔여폭 ||
                aSearch_Condi.Period == enPeriod.년 || aSearch_Condi.Period == enPeriod.기간)
            {
                this.pnlDate.Visible = false;
            }
            else
            {
                this.pnlDate.Visible = true;
            }

            // Runs last so its per-statistic settings, such as a narrowed period list or hidden
            // combos, override the defaults set above.
            SetcbxAddInfo(aSearch_Condi.StatId);
            // Set after SetcbxAddInfo because that method hides this panel at its start.
            this.pnlMedicalCheckup.Visible = aSearch_Condi.CheckupBeginYear;
		}

		/// <summary>
		/// Dispatches on the button Tag. Statistic buttons pass their own Text to ShowCode, so
		/// button captions must equal the MAINNAME values stored in STATITEM.
		/// </summary>
		private void toolBar1ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			string strEvent = e.Button.Tag.ToString();
			switch(strEvent)
			{
				case "tbtnPa":
					ShowCode(e.Button.Text);
					break;
				case "tbtnTr":
					ShowCode(e.Button.Text);
					break;
				case "tbtnAmt":
					ShowCode(e.Button.Text);
					break;
				case "tbtnBh":
					ShowCode(e.Button.Text);
					break;
                case "tbtnOp":
                    ShowCode(e.Button.Text);
                    break;
                case "tbtnEva":
                    ShowCode(e.Button.Text);
                    break;
                case "tbtnUser":
                    ShowCode(e.Button.Text);
                    break;
                case "tbtnCheckup":
                    ShowCode(e.Button.Text);
                    break;
                case "tbtnConfig":
                    OnConfig(null, null);
                    break;
				case "tbtnExit":
					OnExit(null, null);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Any answer other than Yes cancels the close.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			MessageBoxButtons buttons = MessageBoxButtons.YesNo;
			DialogResult result;
			result = MessageBox.Show(this,ALROMEXMsgStr.Close_FnStat, ALROMEXMsgStr.Stat,
				buttons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			
			if (result == DialogResult.Yes) e.Cancel = false;
            else e.Cancel = true;
		}

		private void OnExit(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// On the item tab it registers the selected statistic as a favourite, or, while the
		/// user-defined category is shown, opens the new user statistic dialog. On the favourites
		/// tab it deletes the selected favourite. On the search tab it does nothing.
		/// </summary>
		private void OnFavorite(object sender, System.EventArgs e)
		{
			string strQuery = string.Empty;
			string aStatId = string.Empty;
			TreeNode aSelNode = null;

			if (tabControl1.SelectedIndex == 0)
			{
				// The routing depends on the button text that ShowCode and
				// tabControl1SelectedIndexChanged set.
				if (btnFavorite.Text == UBString.GetEnumDesc(enFavorite.NewUser))
				{
					OnmnuUserAdd(null, null);
					return;
				}
				else
				{
					if (trView.SelectedNode != null)
					{
						aSelNode = trView.SelectedNode;
						if (Convert.ToString(aSelNode.Tag) != "")
						{
							// Element 0 of the tag is the statistic id, for both plain and
							// "44&TITLEID" tags.
							aStatId = UBString.SplitterByChar(Convert.ToString(aSelNode.Tag), '&')[0];
							strQuery = "SELECT * FROM STATFAVORITE ";
							strQuery += "WHERE STATID = " + UBString.QuotedStr(aStatId);
							strQuery += "AND USERID = " + UBString.QuotedStr(m_Condi.UserId);

							// A statistic this user already marked is rejected before the
							// registration dialog opens.
							if (ALROMEXConnect.YSRExecuteFill(strQuery, "STATFAVORITE").Rows.Count > 0)
							{
								MessageBox.Show(ALROMEXMsgStr.Already_Reg_Fav, ALROMEXMsgStr.Favorite, MessageBoxButtons.OK, MessageBoxIcon.Information);
								return;
							}
							if (MessageBox.Show(ALROMEXMsgStr.Question_Reg_Fav, ALROMEXMsgStr.Favorite,
								MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
							{
								FavoriteInfo(true, aStatId);
							}
						}
					}
				}
			}
			else if (tabControl1.SelectedIndex == 1)
			{
				if (trViewfav.SelectedNode != null)
				{
					aSelNode = trViewfav.SelectedNode;
					if (Convert.ToString(aSelNode.Tag) != "")
					{
						aStatId = Convert.ToString(aSelNode.Tag);

						if (MessageBox.Show(ALROMEXMsgStr.Question_Del_Fav, ALROMEXMsgStr.Favorite,
							MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							strQuery = "DELETE FROM STATFAVORITE ";
							strQuery += "WHERE STATID = " + UBString.QuotedStr(aStatId);
							strQuery += "AND USERID = " + UBString.QuotedStr(m_Condi.UserId);
							// YSRExecuteNonQuery reports success as a bool. The tree is reloaded
							// only on success.
							if (ALROMEXConnect.YSRExecuteNonQuery(strQuery))
							{
								MessageBox.Show(ALROMEXMsgStr.Result_Del_Fav, ALROMEXMsgStr.Favorite, MessageBoxButtons.OK, MessageBoxIcon.Information);
								ShowFavorite();
							}
							else
							{
								MessageBox.Show(ALROMEXMsgStr.Result_NoDel_Fav, ALROMEXMsgStr.Favorite, MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// Reloads favourites each time that tab opens, so changes made from other tabs show up.
		/// The button caption set here is what OnFavorite reads.
		/// </summary>
		private void tabControl1SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (tabControl1.SelectedIndex == 1)
			{
				ShowFavorite();
				btnFavorite.Text = UBString.GetEnumDesc(enFavorite.ReName);
			}
			else
			{
				btnFavorite.Text = UBString.GetEnumDesc(enFavorite.NewFavorite);
			}
		}

		private void OnConfig(object sender, System.EventArgs e)
		{
			FStatCtrl.frmConfig fm = new FStatCtrl.frmConfig(m_Condi.UserId);
			fm.ShowDialog();
		}
        private void OnEvaList(object sender, System.EventArgs e)
        {
            // The evaluation list dialog receives the statistic id of the current selection.
            FStatCtrl.frmEvaList fm = new FStatCtrl.frmEvaList(sid);
            fm.ShowDialog();
        }
        private void OnmnuPa(object sender, System.EventArgs e)
        {
            ShowCode(UBString.GetEnumDesc(enMainKind.환자));    
        }

		private void OnmnuChart(object sender, System.EventArgs e)
		{
            ShowCode(UBString.GetEnumDesc(enMainKind.차트));            
		}

		private void OnmnuAmt(object sender, System.EventArgs e)
		{
            ShowCode(UBString.GetEnumDesc(enMainKind.수입));
		}

		private void OnmnuBohum(object sender, System.EventArgs e)
		{
			ShowCode(UBString.GetEnumDesc(enMainKind.보험));   
		}
		private void OnmnuManage(object sender, System.EventArgs e)
		{
			ShowCode(UBString.GetEnumDesc(enMainKind.경영));     
		}

		private void OnmnuUser(object sender, System.EventArgs e)
		{
			ShowCode(UBString.GetEnumDesc(enMainKind.사용자));
		}

        private void OnmnuEva(object sender, System.EventArgs e)
        {
            ShowCode(UBString.GetEnumDesc(enMainKind.평가));
        }

        private void OnmnuCheckup(object sender, EventArgs e)
        {
            ShowCode(UBString.GetEnumDesc(enMainKind.검진));
        }

		/// <summary>
		/// Fills the sub-clinic list according to the chosen grouping: departments, examination
		/// rooms or doctors. Each list is limited to the login user's care institution (yoyangnum)
		/// and aliased to value and display columns for AddCliInfo.
		/// </summary>
		private void cbxCliSelectedIndexChanged(object sender, System.EventArgs e)
		{
			string aQuery = string.Empty;

			switch(cbxCli.SelectedItem.ToString())
			{
                case "진료과별":
					// GetSubjectToHan is a database function giving the display name. GROUP BY
					// leaves one row per department.
					aQuery = "select subject as value, GetSubjectToHan(subject) as display from pcinfo ";
                    aQuery += "where yoyangnum = (select yoyangnum from userinfo ";
                    aQuery += "where userid = " + UBString.QuotedStr(m_Condi.UserId) + ") ";
                    aQuery += "group by subject ";
					AddCliInfo(aQuery);

					break;
                case "진료실별":
					aQuery = "select pcid as value, pcid as display from pcinfo ";
					aQuery += "where jinryo = 1 and yoyangnum = (select yoyangnum from userinfo ";
                    aQuery += "where userid = " + UBString.QuotedStr(m_Condi.UserId) + ") ";
					AddCliInfo(aQuery);

					break;
				case "담당의별":
					aQuery = "select userid as value, uname as display from userinfo ";
					aQuery += "where doctor = 1 and yoyangnum = (select yoyangnum from userinfo ";
                    aQuery += "where userid = " + UBString.QuotedStr(m_Condi.UserId) + ") ";
                    aQuery += "ORDER BY UNAME";

					AddCliInfo(aQuery);

					break;
                // Any other choice, such as "all", disables the sub-list. RunSearch then leaves
                // SubValue as it was.
                default:
                    cbxClisub.Enabled = false;
                    break;
					
			}
		}

		/// <summary>
		/// Binds the query result directly. The columns must be aliased value and display, or the
		/// Columns lookups throw.
		/// </summary>
		private void AddCliInfo(string aQuery)
		{
			cbxClisub.Enabled = true;

            DataTable dt = ALROMEXConnect.YSRExecuteFill(aQuery, "CLINIC");

			cbxClisub.DataSource = dt;
			cbxClisub.DisplayMember = dt.Columns["display"].ColumnName;
			cbxClisub.ValueMember = dt.Columns["value"].ColumnName;
		}

		/// <summary>
		/// For the inpatient-date statistic, ticking "currently admitted" disables the period
		/// controls before the search runs. Errors from the search are swallowed here, since
		/// RunSearch already reports them.
		/// </summary>
		private void OnSearch(object sender, System.EventArgs e)
		{
			try
			{
				if (sid == enSubject.PsIwDateManual)
				{
					if (ckbAdd.Checked)
					{
						cbxDura.Enabled = false;
						dateTimePicker1.Enabled = false;
						dateTimePicker2.Enabled = false;
					}
					else
					{
						cbxDura.Enabled = true;
						dateTimePicker1.Enabled = true;
						dateTimePicker2.Enabled = true;
					}
				}

				this.Process(); 
			}
			catch
			{
			}
		}

		/// <summary>
		/// Copies every condition control that is visible or enabled for the current statistic into
		/// m_Condi, then calls Execute on whichever child window is active. Controls that are
		/// hidden leave their m_Condi fields unchanged, and later assignments in this method
		/// override earlier ones for the same field.
		/// </summary>
		private void RunSearch()
		{
			try
			{
                if (this.ActiveMdiChild != null)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Direct cast of the index. This matches only while the period list holds
                    // every enDuration value in enum order.
                    m_Condi.Duration = (enDuration)cbxDura.SelectedIndex;

                    if (dateTimePicker1.Visible == true)
                    {
                        // ToShortDateString uses the current culture's short date format, and the
                        // child forms receive that text.
                        m_Condi.StartDate = dateTimePicker1.Value.ToShortDateString();
                    }

                    if (dateTimePicker2.Visible == true)
                    {
                        m_Condi.EndDate = dateTimePicker2.Value.ToShortDateString();
                    }


					if(cbxOI.Visible)
					{
						m_Condi.OutIn = (enOutIn)cbxOI.SelectedIndex;	
					}

					if(cbxUdept.Visible)
					{
						// For these two statistics SetcbxAddInfo builds a shorter department list,
						// skipping two members and relabelling one. This switch maps the list
						// positions back to enum members and must be changed together with that
						// list. Any other position is cast directly.
						if (m_Condi.StatId == enSubject.창업수 || m_Condi.StatId == enSubject.전일비율)
						{
							switch(cbxUdept.SelectedIndex)
							{
								case 2:
									m_Condi.UDept = enUDept.의료급여;
									break;
								case 3:
									m_Condi.UDept = enUDept.자보;
									break;
								case 4:
									m_Condi.UDept = enUDept.재해;
									break;
                                case 5:
                                    m_Condi.UDept = enUDept.산재;
                                    break;
                                case 6:
                                    m_Condi.UDept = enUDept.공상;
                                    break;
								default:
									m_Condi.UDept = (enUDept)cbxUdept.SelectedIndex;
									break;
							}
						}
						else
						{
							m_Condi.UDept = (enUDept)cbxUdept.SelectedIndex;
						}
					}

					if(cbxCli.Visible)
					{
						m_Condi.Cli = (enCli)cbxCli.SelectedIndex;
					}

					if(cbxClisub.Enabled)
					{
						// SelectedValue is the value column of the table bound in AddCliInfo.
						m_Condi.SubValue = cbxClisub.SelectedValue.ToString();
					}

					if(cbxAdd1.Visible)
					{
						m_Condi.AddVal1 = cbxAdd1.Text;
					}
					if(cbxAdd2.Visible)
					{
						m_Condi.AddVal2 = cbxAdd2.Text;
					}
					if(cbxAdd3.Visible)
					{
						m_Condi.AddVal3 = cbxAdd3.Text;
					}
					if(ckbAdd.Visible)
					{
						m_Condi.SubCkb = ckbAdd.Checked;
					}
					if(pnlMName.Visible)
					{
						// The textbox value replaces any AddVal2 taken from cbxAdd2 above. For
						// LifeTurningManual it carries the search age, 40 by default.
						m_Condi.AddVal2 = tbMName.Text;
					}
					
					if(pnlIT.Visible && rbtnIW.Checked)
					{
						// Admission-date or discharge-date basis goes into AddVal1 and replaces an
						// earlier cbxAdd1 value.
						m_Condi.AddVal1 = "IWDATE";
					}
					else if(pnlIT.Visible && rbtnTW.Checked)
					{
						m_Condi.AddVal1 = "TWDATE";
					}
                    if (this.pnlMedicalCheckup.Visible == true)
                    {
                        m_Condi.intCheckupBeginYear = decimal.ToInt32(this.numupdnCheckupBeginYear.Value);
                    }
                    if(ckbBigubAdd.Visible)
                    {
                        m_Condi.BigubCkb = ckbBigubAdd.Checked;
                    }

					// For the two statistics that group by department, doctor or insurance, the
					// radio choice is sent as "1", "2" or "3" in AddVal1.
					if(m_Condi.StatId == enSubject.IcUdeptSumManual | m_Condi.StatId == enSubject.IcItemManual) //23, 24
					{
						if(rbtn1.Checked)
						{
							m_Condi.AddVal1 = "1";
						}
						else if(rbtn2.Checked)
						{
							m_Condi.AddVal1 = "2";
						}
						else if(rbtn3.Checked)
						{
							m_Condi.AddVal1 = "3";
						}
					}

                    if (m_Condi.StatId == enSubject.CgJinryoManual)
                    {
                        // Amount range as "from/to": the designer defaults 0 and 10000 give
                        // "0/10000".
                        m_Condi.AddVal3 = Convert.ToString(nu1.Value) + "/" + Convert.ToString(nu2.Value);
                    }

					// TagId is set only for nodes of the user-defined category (its root or a
					// direct child) on the item tab. A title node passes "44&7", the root its
					// empty tag.
					if (tabControl1.SelectedIndex == 0)
					{
						TreeNode saNode = null;
						saNode = trView.SelectedNode;

                        if (saNode != null && (saNode.Text == UBString.GetEnumDesc(enMainKind.사용자) ||
                            (saNode.Parent != null && saNode.Parent.Text == UBString.GetEnumDesc(enMainKind.사용자))))
						{
							m_Condi.TagId = Convert.ToString(saNode.Tag);
						}
					}
                    // The two extra conditions (amount kind with an at-least/at-most bound, and
                    // visit count) go over only for the statistic whose panel SetcbxAddInfo shows.
                    if (m_Condi.StatId == enSubject.IcPaJsDateManual)
                    {
                        m_Condi.cbAddSear1 = this.cbAddSear1.Checked;
                        m_Condi.cbAddSear2 = this.cbAddSear2.Checked;
                        m_Condi.rbAddSearDw1 = this.rbAddSearDw1.Checked;
                        m_Condi.rbAddSearDw2 = this.rbAddSearDw2.Checked;
                        m_Condi.rbAddSearUp1 = this.rbAddSearUp1.Checked;
                        m_Condi.rbAddSearUp2 = this.rbAddSearUp2.Checked;
                        m_Condi.cbxAddSear1 = this.cbxAddSear1.SelectedIndex;
                        m_Condi.tbAddSear1 = this.tbAddSear1.Text;
                        m_Condi.tbAddSear2 = this.tbAddSear2.Text;
                    }

                    if (m_Condi.StatId == enSubject.DeliverySCHE)
                    {
                        m_Condi.StandDate = this.dtpStandDate.Value.ToShortDateString();
                        m_Condi.rbStandEdc = this.rbSearchStandEDC.Checked;
                        m_Condi.cbxPgWeek = this.cbxPgWeek.SelectedIndex;

                        // For the delivery schedule the sub-list text replaces UserName. From here
                        // on UserName no longer holds the login user's name.
                        m_Condi.UserName = this.cbxClisub.Text;
                    }

                    if (m_Condi.StatId == enSubject.IcGamAekManual)
                    {
                        m_Condi.Bohun = this.cbBohun.Checked;
                    }

                    if (m_Condi.StatId == enSubject.Checkup)
                    {
                        // Combo positions are turned into code ids by YSRCheckupManager. DoctorId
                        // "-1" is the "all" row that SetcbxAddInfo inserts at the top.
                        m_Condi.CheckupSearchOption = new CheckupSearchOption()
                        {
                            WorkplaceAreaCodeId = YSRCheckupManager.GetWorkplaceAreaCodeId(this.cmbCheckupWorkplaceArea.SelectedIndex),
                            StatusCodeId = YSRCheckupManager.GetStatusCodeId(this.cmbCheckupStatus.SelectedIndex),
                            DoctorId = this.cmbCheckupDoctor.SelectedValue.ToString()
                        };
                    }
                    else if (m_Condi.StatId == enSubject.CheckupPeriod)
                    {
                        m_Condi.CheckupSearchOption = new CheckupSearchOption()
                        {
                            DoctorId = this.cmbCheckupDoctor.SelectedValue.ToString()
                        };
                        
                    }
                    
                    // Reference comparison with the stored child fields. An active child that is
                    // none of the four receives no call.
                    if (this.ActiveMdiChild == (fmOneGrid))
						fmOneGrid.Execute(m_Condi);
					else if (this.ActiveMdiChild == (fmTwoGrid))
						fmTwoGrid.Execute(m_Condi);
					else if (this.ActiveMdiChild == (fmThreeGrid))
						fmThreeGrid.Execute(m_Condi);
                    else if (this.ActiveMdiChild == (fmOpRep))
                        fmOpRep.Execute(m_Condi);
				}
                else
                {
                    MessageBox.Show(ALROMEXMsgStr.Select_Search_Item, ALROMEXMsgStr.Stat, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
			}
			catch
			{
				// Any failure while collecting conditions or executing is reported as "select an
				// item", whatever the cause.
				if(thread != null) thread.Abort();
				MessageBox.Show(ALROMEXMsgStr.Select_Search_Item, ALROMEXMsgStr.Stat, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			finally
			{
				// Always restores the cursor, closes the progress window and brings the main form
				// back to the front, on both success and failure.
				if(thread != null) thread.Abort();
				this.Cursor = Cursors.Default;
				fmSearch.Close();
				Activate();
			}
		}

		/// <summary>
		/// The search runs on the UI thread. The progress window is shown and painted first because
		/// the window cannot repaint while the search blocks.
		/// </summary>
		private void Process()
		{
			if(thread != null) thread.Abort();
			RunProcessBar();
			RunSearch();
		}

		private void RunProcessBar()
		{
			try
			{
				// A new progress window for each search, centred on the main form. With the form
				// at Left 0 and 1547 wide and a progress window 300 wide, Left becomes 623.
				fmSearch = new NorlaDor.ALROMEX.FStatCtrl.frmSearch();
				//frmSearch에 자식폼의 위치를 가져온다.
				fmSearch.Left = this.Left + (this.Width - fmSearch.Width) / 2;
				fmSearch.Top = this.Top + (this.Height - fmSearch.Height) / 2;
				// Show(this) makes the main form its owner, so it stays above the main form while
				// the search runs.
				fmSearch.Show(this);
				fmSearch.Refresh();
			}
			catch
			{
			}
		}

		/// <summary>
		/// aNew true registers a favourite and false renames one. The favourites tree is reloaded
		/// only when the dialog returns OK.
		/// </summary>
		private void FavoriteInfo(bool aNew, string aStatId)
		{
			fmFavorite = new NorlaDor.ALROMEX.FStatCtrl.frmFavorite(aStatId, m_Condi.UserId, aNew);
            if (fmFavorite.ShowDialog() == DialogResult.OK)
            {
                ShowFavorite();
            }
		}

        /// <summary>
        /// Needs at least one group in the favourites tree. If nothing with a Tag is selected, an
        /// empty statistic id is passed to the dialog.
        /// </summary>
        private void OnmnuRename(object sender, System.EventArgs e)
		{
			TreeNode saSelNode = null;

			if (trViewfav.Nodes.Count > 0)
			{
				string aStatId = string.Empty;
				saSelNode = trViewfav.SelectedNode;
				if (saSelNode != null && Convert.ToString(saSelNode.Tag) != "")
				{
					aStatId = Convert.ToString(saSelNode.Tag);
				}
				FavoriteInfo(false, aStatId);
			}
			else
			{
				MessageBox.Show(ALROMEXMsgStr.No_Reg_Fav, ALROMEXMsgStr.Favorite, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// After confirmation it resets every favourite title of the user to the current STATITEM
		/// names. The tree is reloaded only if UpdateFavReName reports success.
		/// </summary>
		private void OnmnuOriName(object sender, System.EventArgs e)
		{
			if (trViewfav.Nodes.Count > 0)
			{
				if (MessageBox.Show(ALROMEXMsgStr.Question_Return_OriName, ALROMEXMsgStr.Favorite,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					if (UpdateFavReName())
					{
						this.ShowFavorite();
					}
				}
			}
			else
			{
				MessageBox.Show(ALROMEXMsgStr.No_Reg_Fav, ALROMEXMsgStr.Favorite, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void OnmnuUserAdd(object sender, System.EventArgs e)
		{
			// An empty title id opens the user statistic dialog for a new entry. On OK the
			// user-defined category is rebuilt so the new title appears.
			FStatCtrl.frmUserStat fm = new FStatCtrl.frmUserStat(m_Condi, string.Empty);
            if (fm.ShowDialog() == DialogResult.OK)
            {
                ShowCode(UBString.GetEnumDesc(enMainKind.사용자));
            }
		}

		private void OnmnuUserDel(object sender, System.EventArgs e)
		{
			string strQuery = string.Empty;

			if (trView.SelectedNode != null)
			{
				string[] getTag = UBString.SplitterByChar(Convert.ToString(trView.SelectedNode.Tag), '&');
					
				// Only user-statistic nodes carry a second tag element (the title id). Roots and
				// plain statistic nodes stop here.
				if (getTag.Length < 2) return;
				if (MessageBox.Show(ALROMEXMsgStr.Question_UserStat_Del, ALROMEXMsgStr.UserStat,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Deletion only sets ISUSE to 0. ShowCode lists only ISUSE = 1 titles, so the
					// title disappears from the tree but stays in the table.
					strQuery = "UPDATE USTNAME ";
					strQuery += "SET ISUSE = 0 ";
					strQuery += "WHERE TITLEID = " + UBString.QuotedStr(getTag[1]);

					if (ALROMEXConnect.YSRExecuteNonQuery(strQuery))
					{
						ShowCode(UBString.GetEnumDesc(enMainKind.사용자));
					}
					else
					{
						MessageBox.Show(ALROMEXMsgStr.UserStat_NoDel, ALROMEXMsgStr.Favorite, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
		}

		private void OnmnuUserModi(object sender, System.EventArgs e)
		{
			if (trView.SelectedNode != null)
			{
				string[] getTag = UBString.SplitterByChar(Convert.ToString(trView.SelectedNode.Tag), '&');
				if (getTag.Length < 2) return;
				// Passing the title id opens the same dialog in edit mode for that entry.
				FStatCtrl.frmUserStat fm = new FStatCtrl.frmUserStat(m_Condi, getTag[1]);
                if (fm.ShowDialog() == DialogResult.OK)
                {
                    ShowCode(UBString.GetEnumDesc(enMainKind.사용자));
                }
			}
		}
		
		/// <summary>
		/// 이전
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnAgo(object sender, System.EventArgs e)
		{
			if (cbxDura.Text == UBString.GetEnumDesc(enDuration.일))
			{
				dateTimePicker1.Value = dateTimePicker1.Value.AddDays(-1);
				dateTimePicker2.Value = dateTimePicker2.Value.AddDays(-1);
			}
			else if (cbxDura.Text == UBString.GetEnumDesc(enDuration.주))
			{
				dateTimePicker1.Value = dateTimePicker1.Value.AddDays(-7);
				dateTimePicker2.Value = dateTimePicker2.Value.AddDays(-7);
			}
			else if (cbxDura.Text == UBString.GetEnumDesc(enDuration.달))
			{
				dateTimePicker1.Value = dateTimePicker1.Value.AddMonths(-1);
				dateTimePicker2.Value = dateTimePicker2.Value.AddMonths(-1);

                // The day count is taken after the shift, from the end date's new month.
                int dayCnt = DateTime.DaysInMonth(dateTimePicker2.Value.Year, dateTimePicker2.Value.Month);

                dateTimePicker1.Value = Convert.ToDateTime(dateTimePicker1.Value.ToString("yyyy-MM-01"));
                // The date is rebuilt as text in "yyyy-MM-dd" form and parsed with
                // Convert.ToDateTime under the current culture.
                dateTimePicker2.Value = Convert.ToDateTime(dateTimePicker2.Value.ToString("yyyy-MM-" + dayCnt.ToString()));
 				dateTimePicker1.CustomFormat = "yyyy년 MM월";
				dateTimePicker2.CustomFormat = "yyyy년 MM월";
			}
			else if (cbxDura.Text == UBString.GetEnumDesc(enDuration.분기))
			{
				dateTimePicker1.Value = dateTimePicker1.Value.AddMonths(-3);
				dateTimePicker2.Value = dateTimePicker2.Value.AddMonths(-3);
			}
			else if (cbxDura.Text == UBString.GetEnumDesc(enDuration.년))
			{
				dateTimePicker1.Value = dateTimePicker1.Value.AddYears(-1);
				dateTimePicker2.Value = dateTimePicker2.Value.AddYears(-1);
			}
			else if (cbxDura.Text == UBString.GetEnumDesc(enDuration.잔여폭))
			{
				dateTimePicker1.Value = dateTimePicker1.Value.AddDays(-1);
			}

		}

		/// <summary>
		/// 다음
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnNext(object sender, System.EventArgs e)
		{
			if (cbxDura.Text == UBString.GetEnumDesc(enDuration.일))
			{
				dateTimePicker1.Value = dateTimePicker1.Value.AddDays(1);
				dateTimePicker2.Value = dateTimePicker2.Value.AddDays(1);
			}
			else if (cbxDura.Text == UBString.GetEnumDesc(enDuration.주))
			{
				dateTimePicker1.Value = dateTimePicker1.Value.AddDays(7);
				dateTimePicker2.Value = dateTimePicker2.Value.AddDays(7);
			}
			else if (cbxDura.Text == UBString.GetEnumDesc(enDuration.달))
			{
				dateTimePicker1.Value = dateTimePicker1.Value.AddMonths(1);
				dateTimePicker2.Value = dateTimePicker2.Value.AddMonths(1);

                int dayCnt = DateTime.DaysInMonth(dateTimePicker2.Value.Year, dateTimePicker2.Value.Month);

                dateTimePicker1.Value = Convert.ToDateTime(dateTimePicker1.Value.ToString("yyyy-MM-01"));
                dateTimePicker2.Value = Convert.ToDateTime(dateTimePicker2.Value.ToString("yyyy-MM-" + dayCnt.ToString()));
				dateTimePicker1.CustomFormat = "yyyy년 MM월";
				dateTimePicker2.CustomFormat = "yyyy년 MM월";
			}
			else if (cbxDura.Text == UBString.GetEnumDesc(enDuration.분기))
			{
				dateTimePicker1.Value = dateTimePicker1.Value.AddMonths(3);
				dateTimePicker2.Value = dateTimePicker2.Value.AddMonths(3);
			}
			else if (cbxDura.Text == UBString.GetEnumDesc(enDuration.년))
			{
				dateTimePicker1.Value = dateTimePicker1.Value.AddYears(1);
				dateTimePicker2.Value = dateTimePicker2.Value.AddYears(1);
			}
			else if (cbxDura.Text == UBString.GetEnumDesc(enDuration.잔여폭))
			{
				dateTimePicker2.Value = dateTimePicker2.Value.AddDays(1);
			}

		}
		

		/// <summary>
		/// Searches statistic titles (text anywhere in ITEMNAME) or column names (text as a prefix
		/// of COLNAME). Results are grouped by MAINNAME, and only statistics the user's group may
		/// see are kept. The table goes to dc for trViewAfterSelect.
		/// </summary>
		private void OnSerCon(object sender, System.EventArgs e)
		{
			string strQuery = string.Empty;
			string saQuery = string.Empty;

			if (rbtnStat.Checked)
			{
				strQuery = "SELECT S.*, F.STATID AS ISFAV ";
				strQuery += "FROM STATITEM S LEFT OUTER JOIN STATFAVORITE F ";
				strQuery += "ON S.STATID = F.STATID ";
				strQuery += "WHERE ITEMNAME LIKE " + UBString.QuotedStr("%" + this.tbSer.Text + "%") + " ";
			}
			else if (rbtnCont.Checked)
			{
				strQuery = "SELECT S.STATID, S.MAINNAME, S.ITEMNAME, S.GRIDCNT, F.STATID AS ISFAV ";
				strQuery += "FROM STATCOLS C, STATITEM S LEFT OUTER JOIN STATFAVORITE F ";
				strQuery += "ON S.STATID = F.STATID ";
				strQuery += "WHERE C.STATID = S.STATID ";
				strQuery += "AND C.COLNAME LIKE " + UBString.QuotedStr(this.tbSer.Text + "%") + " ";
				// The GROUP BY leaves one row per statistic and favourite pair even when several
				// columns match.
				strQuery += "GROUP BY S.STATID, S.MAINNAME, S.ITEMNAME, S.GRIDCNT, F.STATID ";
			}
			dc = ALROMEXConnect.YSRExecuteFill(strQuery, "STATITEM");

			trViewSer.Nodes.Clear();

			TreeNode saNode = new TreeNode(frmMain.m_Appname);

			foreach (DataRow aRow in dc.Rows)
			{
				TreeNode bsaNode = new TreeNode(Convert.ToString(aRow["MAINNAME"]), 0, 0);
				// A new root starts whenever MAINNAME differs from the previous row's. The query
				// has no ORDER BY, so grouping follows the order the rows are returned in.
				if (saNode.Text != bsaNode.Text)
				{
					saNode = bsaNode;
					trViewSer.Nodes.Add(saNode);
				}
				
				try
				{
					TreeNode bNode = new TreeNode(Convert.ToString(aRow["ITEMNAME"]), 2, 1);
					bNode.Tag = Convert.ToInt32(aRow["STATID"]);
					// Any favourite row from the join, whatever its user, gives the favourite icon
					// here.
					if (Convert.ToString(aRow["ISFAV"]) != "")
					{
						bNode.ImageIndex = 3;
					}
					saQuery = "SELECT C.* FROM STATCOLS C, STATAUTH A ";
					saQuery += "WHERE C.STATID = " + UBString.QuotedStr(Convert.ToString(aRow["STATID"])) + " ";
					saQuery += "AND C.STATID = A.STATID AND C.COLID = A.COLID ";
					saQuery += "AND A.AUTH = 1 AND A.GROUPID = (SELECT GROUPID FROM GROUPUSER ";
					saQuery += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " AND ISUSE = 1) ";
					saQuery += "ORDER BY C.COLID ";
					if (ALROMEXConnect.YSRExecuteFill(saQuery, "STATCOLS").Rows.Count > 0)
					{   
						saNode.Nodes.Add(bNode);
					}
				}
				catch (Exception eT)
				{
					MessageBox.Show(eT.Message);
				}
			}
			trViewSer.ExpandAll();
		}

        private void OntbSerKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				this.OnSerCon(null, null);
			}
		}

		/// <summary>
		///	즐겨찾기에서 통계 명칭을 통계 목록과 일치되게 변경한다.
		/// </summary>
		private bool UpdateFavReName()
		{
			bool bSuccess = false;
			string strQuery = string.Empty;

			strQuery = "SELECT I.STATID, I.MAINNAME, I.ITEMNAME ";
			strQuery += "FROM STATITEM I, STATFAVORITE F ";
			strQuery += "WHERE I.STATID = F.STATID ";
			strQuery += "AND F.USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
			strQuery += "ORDER BY I.STATID ";
			DataTable saTable = ALROMEXConnect.YSRExecuteFill(strQuery, "STATITEM");

			for (int i=0; i<saTable.Rows.Count; i++)
			{
				DataRow saRow = saTable.Rows[i];

				strQuery = "UPDATE STATFAVORITE ";
				strQuery += "SET FAVMAINNAME = " + UBString.QuotedStr(saRow["MAINNAME"].ToString()) + ",";
				strQuery += "FAVSUBNAME = " + UBString.QuotedStr(saRow["ITEMNAME"].ToString()) + " ";
				strQuery += "WHERE STATID = " + UBString.QuotedStr(saRow["STATID"].ToString()) + " ";
				strQuery += "AND USERID = ? ";

				bSuccess = ALROMEXConnect.YSRExecuteNonQuery(strQuery, m_Condi.UserId);
			}
			return bSuccess;
		}

		/// <summary>
		/// SelectedIndexChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void cbxDuraSelectedIndexChanged(object sender, System.EventArgs e)
        {
            string aDtText = string.Empty;
            if (cbxDura.Text == UBString.GetEnumDesc(enDuration.일) || cbxDura.Text == UBString.GetEnumDesc(enDuration.잔여폭))
            {
                dateTimePicker2.Value = dateTimePicker1.Value = Convert.ToDateTime(aDtText = DateTime.Now.ToShortDateString());
                dateTimePicker1.Format = DateTimePickerFormat.Short;
                dateTimePicker2.Format = DateTimePickerFormat.Short;
                return;
            }

            dateTimePicker1.Format = DateTimePickerFormat.Custom;
            dateTimePicker2.Format = DateTimePickerFormat.Custom;

            if (cbxDura.Text == UBString.GetEnumDesc(enDuration.주))
            {
                // Both pickers start at today with the time removed, since the value comes from
                // parsing the short date string.
                dateTimePicker2.Value = dateTimePicker1.Value = Convert.ToDateTime(aDtText = DateTime.Now.ToShortDateString());

                // The OS description is padded to 20 characters so Substring cannot fail on
                // shorter strings. On that one OS text the week simply starts today in short
                // format.
                if (Environment.OSVersion.ToString().PadRight(20).Substring(0, 20) != "Microsoft Windows 98")
                {
                    dateTimePicker1.CustomFormat = "MM-dd dddd";
                    dateTimePicker2.CustomFormat = "MM-dd dddd";

                    if (dateTimePicker1.Value.DayOfWeek.ToString() != "Sunday")
                    {
                        // DayOfWeek counts Sunday as 0, so subtracting it lands on Sunday. A
                        // Wednesday (3) moves back three days, and the end then becomes that
                        // Sunday plus 6, a Saturday.
                        dateTimePicker1.Value = dateTimePicker1.Value.AddDays(-Convert.ToInt32(dateTimePicker1.Value.DayOfWeek));
                    }
                    dateTimePicker2.Value = dateTimePicker1.Value.AddDays(6);
                }
                else
                {
                    dateTimePicker1.Format = DateTimePickerFormat.Short;
                    dateTimePicker2.Format = DateTimePickerFormat.Short;

                    dateTimePicker2.Value = dateTimePicker1.Value.AddDays(6);
                }
            }
            else if (cbxDura.Text == UBString.GetEnumDesc(enDuration.달))
            {
                dateTimePicker1.CustomFormat = "yyyy-MM-dd";
                dateTimePicker2.CustomFormat = "yyyy-MM-dd";

                dateTimePicker2.Value = dateTimePicker1.Value = Convert.ToDateTime(aDtText = DateTime.Now.ToShortDateString());

                int dayCnt = DateTime.DaysInMonth(dateTimePicker2.Value.Year, dateTimePicker2.Value.Month);

                dateTimePicker1.Value = Convert.ToDateTime(dateTimePicker1.Value.ToString("yyyy-MM-01"));
                dateTimePicker2.Value = Convert.ToDateTime(dateTimePicker2.Value.ToString("yyyy-MM-" + dayCnt.ToString()));
                dateTimePicker1.CustomFormat = "yyyy년 MM월";
                dateTimePicker2.CustomFormat = "yyyy년 MM월";

                if (sid == enSubject.evalhyp || sid == enSubject.evalhyp_month ||
					sid == enSubject.evaldia || sid == enSubject.evaldia_month)
				{
					// Evaluation statistics cover twelve months ending with the current one. The
					// end is the last day of month M, one year back plus one month is month M+1 of
					// the previous year, and the start ValueChanged handler then snaps it to that
					// month's first day.
					dateTimePicker1.Value = dateTimePicker2.Value.AddYears(-1).AddMonths(1);
				}
            }
			else if (cbxDura.Text == UBString.GetEnumDesc(enDuration.분기))
			{
				// The quarter is taken from the start picker's month. A month of 5 gives the
				// fourth month's first day through the sixth month's 30th.
				if (dateTimePicker1.Value.Month == 1 | dateTimePicker1.Value.Month == 2 | dateTimePicker1.Value.Month == 3)
				{
					dateTimePicker1.Value = Convert.ToDateTime(dateTimePicker1.Value.ToString("yyyy-01-01"));
					dateTimePicker2.Value = Convert.ToDateTime(dateTimePicker2.Value.ToString("yyyy-03-31"));
				}
				else if (dateTimePicker1.Value.Month == 4 | dateTimePicker1.Value.Month == 5 | dateTimePicker1.Value.Month == 6)
				{
					dateTimePicker1.Value = Convert.ToDateTime(dateTimePicker1.Value.ToString("yyyy-04-01"));
					dateTimePicker2.Value = Convert.ToDateTime(dateTimePicker2.Value.ToString("yyyy-06-30"));
				}
				else if (dateTimePicker1.Value.Month == 7 | dateTimePicker1.Value.Month == 8 | dateTimePicker1.Value.Month == 9)
				{
					dateTimePicker1.Value = Convert.ToDateTime(dateTimePicker1.Value.ToString("yyyy-07-01"));
					dateTimePicker2.Value = Convert.ToDateTime(dateTimePicker2.Value.ToString("yyyy-09-30"));
				}
				else if (dateTimePicker1.Value.Month == 10 | dateTimePicker1.Value.Month == 11 | dateTimePicker1.Value.Month == 12)
				{
					dateTimePicker1.Value = Convert.ToDateTime(dateTimePicker1.Value.ToString("yyyy-10-01"));
					dateTimePicker2.Value = Convert.ToDateTime(dateTimePicker2.Value.ToString("yyyy-12-31"));
				}

				dateTimePicker1.CustomFormat = "yyyy년 MM월";
				dateTimePicker2.CustomFormat = "yyyy년 MM월";
			}
            else if (cbxDura.Text == UBString.GetEnumDesc(enDuration.년))
            {
                dateTimePicker1.Value = Convert.ToDateTime(dateTimePicker1.Value.ToString("yyyy-01-01"));
                // Both ends use the start picker's year, so the range is January 1 to December 31
                // of that year.
                dateTimePicker2.Value = Convert.ToDateTime(dateTimePicker1.Value.ToString("yyyy-12-31"));
                dateTimePicker1.CustomFormat = "yyyy년";
                dateTimePicker2.CustomFormat = "yyyy년";

            }
		}

        /// <summary>
        /// Hospital name for the caption, looked up through the user's care institution number. Any
        /// database error gives an empty name.
        /// </summary>
        public string GetHosName()
		{
			string hosname = string.Empty;
			string saQuery = "SELECT HNAME FROM HOSINFO ";
			saQuery += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
			saQuery += "WHERE USERID = " + UBString.QuotedStr(m_UserId) + ") ";
			try
			{
				hosname = ALROMEXConnect.YSRExecuteScalar(saQuery);
			}
			catch
			{
				hosname = string.Empty;
			}
			return hosname;
		}

		/// <summary>
		/// Number of rows in WARDINFO, returned as text for the ward label. Errors propagate to the
		/// caller.
		/// </summary>
		public string GetWardCnt()
		{
			string saQuery = "SELECT COUNT(*) FROM WARDINFO ";
			return ALROMEXConnect.YSRExecuteScalar(saQuery);
		}

		/// <summary>
		/// Reshapes the condition panel for one statistic. It first resets the clinic list, the
		/// hidden panels and the period combo's position and caption, then shows and fills the
		/// extra combos, panels and checkboxes that statistic uses. Because each block either shows
		/// or hides its control, leftovers from the previously selected statistic are cleared.
		/// </summary>
		private void SetcbxAddInfo(enSubject aStatId)
		{
            this.SetCli();
            this.pnlMedicalCheckup.Visible = false;
            this.gbAddSear.Visible = false;

            // Restores the period combo's default bounds and caption, which the LifeTurningManual
            // case changes.
            cbxDura.SetBounds(77, 17, 85, 20);
            this.label1.Text = "검색기간";

			if (aStatId == enSubject.CgJinryoManual)
			{
				pnl35.Visible = true;
			}
			else
			{
				pnl35.Visible = false;
			}
			if(aStatId == enSubject.AgeJsManual | aStatId == enSubject.PsTimeJsManual | 
				aStatId == enSubject.항목별종합점검 | aStatId == enSubject.상병별내원일수 | 
				aStatId == enSubject.보훈통계 | aStatId == enSubject.JrHangManual | 
				aStatId == enSubject.응급실진료통계 | aStatId == enSubject.CgMonthManual | 
				aStatId == enSubject.장애현황 | aStatId == enSubject.다빈도상병분기동향분석)
			{
				
				// These combos are DropDownList, so assigning Text selects the item with that
				// exact text.
				cbxOI.Text = "외래";
			}

			if(aStatId == enSubject.MnWardRateManual | aStatId == enSubject.입원통원비율)
			{
				cbxOI.Text = "입원";
				lblWardCnt.Visible = true;
				// The total bed count is queried every time one of these statistics is selected.
				lblWardCnt.Text = "[총병상수] : " + GetWardCnt();
			}
			else
			{
				lblWardCnt.Visible = false;
			}
			if(aStatId == enSubject.JrMnameManual)
			{
				pnlMName.Visible = true;
				tbMName.Visible = true;
				// Reset on each selection because LifeTurningManual reuses the same textbox at
				// another size and with another label.
				tbMName.SetBounds(62, 0, 140, 21);
				tbMName.Text = string.Empty;
				label7.Text = "제약사명";
				label9.Visible = false;
			}
			else
			{
				pnlMName.Visible = false;
			}

			if(aStatId == enSubject.IcJaboSumManual || aStatId == enSubject.IcCswManual)
			{
				pnlIT.Visible = true;
			}
			else
			{
				pnlIT.Visible = false;
			}

			// These two statistics replace the department and clinic combos with the grouping
			// radio buttons, which RunSearch reads for them.
			if(aStatId == enSubject.IcUdeptSumManual | aStatId == enSubject.IcItemManual) //23, 24
			{
				cbxUdept.Visible = false;
				cbxCli.Visible = false;
				cbxClisub.Visible = false;
				pnl2223.Visible = true;
			}
			else
			{
				cbxUdept.Visible = true;
				cbxCli.Visible = true;
				cbxClisub.Visible = true;
				pnl2223.Visible = false;
			}

            // These statistics allow only month and year periods, listed in enum order. Selecting
            // index 0 raises the period handler, which resets the dates to the first of the two.
            if (aStatId == enSubject.재진율 || aStatId == enSubject.CgDisManual
                || aStatId == enSubject.CgJinryoManual || aStatId == enSubject.CgDis2Manual
                || aStatId == enSubject.evalhyp || aStatId == enSubject.evalhyp_month
                || aStatId == enSubject.evaldia || aStatId == enSubject.evaldia_month)
			{
                cbxDura.Items.Clear();

                foreach (enDuration element in Enum.GetValues(typeof(enDuration)))
                {
                    if (element == enDuration.달 || element == enDuration.년)
                    {
                        cbxDura.Items.Add(UBString.GetEnumDesc(element));
                    }
                }
                cbxDura.SelectedIndex = 0;
            }

            if(aStatId == enSubject.IcPaJsDateManual)
            {
                gbAddSear.Visible = true;
                cbxOI.Text = "외래";
            }

            if (aStatId == enSubject.DeliverySCHE)
            {
                this.label1.Text = "EDC";

                this.pnDeliverySCHE.Visible = true;
            }
            else
            {
                this.label1.Text = "검색기간";

                this.pnDeliverySCHE.Visible = false;
            }

            if (aStatId == enSubject.IcGamAekManual)
            {
                this.cbBohun.Visible = true;    
            }
            else
            {
                this.cbBohun.Visible = false;  
            }

			// For these two statistics two members are left out and one is shown under another
			// label. RunSearch's index switch translates the positions back.
			if(aStatId == enSubject.창업수 || aStatId == enSubject.전일비율 )
			{
				cbxUdept.Items.Clear();
				foreach (enUDept element in Enum.GetValues(typeof(enUDept)).Cast<enUDept>().Distinct())
				{
					if(element == enUDept.자보조합 || element == enUDept.기타)
					{
						continue;
					}
					else if(element == enUDept.자보) cbxUdept.Items.Add("의료급여");
					else cbxUdept.Items.Add(UBString.GetEnumDesc(element));
				}			
				cbxUdept.SelectedIndex = 0;
			}
			else
			{
				cbxUdept.Items.Clear();
				foreach (enUDept element in Enum.GetValues(typeof(enUDept)).Cast<enUDept>().Distinct())
				{
					cbxUdept.Items.Add(UBString.GetEnumDesc(element));
				}			
			
				cbxUdept.SelectedIndex = 0;
			}
		
			switch(aStatId)
			{
				case enSubject.AgeJsManual:
					cbxAdd1.Items.Clear();

					foreach (enAgeDetail element in Enum.GetValues(typeof(enAgeDetail)))
					{
						cbxAdd1.Items.Add(UBString.GetEnumDesc(element));
					}

					cbxAdd1.SelectedIndex = 0;
					break;

				case enSubject.PsTimeJsManual :
					cbxAdd1.Items.Clear();
					cbxAdd2.Items.Clear();

					// Hours 0 through 24 as two-digit labels, giving 25 entries.
					for (int i=0; i<25; i++)
					{
						cbxAdd1.Items.Add(UBString.IntToStr(i,2) + " 시");
						cbxAdd2.Items.Add(UBString.IntToStr(i,2) + " 시");
					}

					// The previously chosen hours are restored from the option store, defaulting
					// to 9 and 20. Assigning Text raises the combos' change handlers, which write
					// the same values back because m_Condi.StatId already names this statistic.
					string gubunAdd = m_OptMng.ReadString("StatTimeStart", "09 시");
					string cnt = m_OptMng.ReadString("StatTimeEnd", "20 시");

					cbxAdd1.Text = gubunAdd;
					cbxAdd2.Text = cnt;
					break;

				case enSubject.JrMnameManual:
					// Starts on the second inpatient/outpatient entry and the second dispensing
					// entry.
					cbxOI.SelectedIndex = 1;
					cbxAdd1.Items.Clear();

					foreach (enBunup element in Enum.GetValues(typeof(enBunup)))
					{
						cbxAdd1.Items.Add(UBString.GetEnumDesc(element));
					}
					cbxAdd1.SelectedIndex = 1;
					break;

				case enSubject.JrOrderManual:
					cbxAdd1.Items.Clear();
					cbxAdd2.Items.Clear();
					cbxAdd3.Items.Clear();

					foreach (enItem element in Enum.GetValues(typeof(enItem)))
					{
						cbxAdd1.Items.Add(UBString.GetEnumDesc(element));
					}
					cbxAdd1.SelectedIndex = 0;

					foreach (enMukk element in Enum.GetValues(typeof(enMukk)))
					{
						cbxAdd2.Items.Add(UBString.GetEnumDesc(element));
					}
					cbxAdd2.SelectedIndex = 0;

					foreach (enBunup element in Enum.GetValues(typeof(enBunup)))
					{
						cbxAdd3.Items.Add(UBString.GetEnumDesc(element));
					}
					cbxAdd3.SelectedIndex = 0;

					break;

				case enSubject.JrHyangJungManual:
					cbxAdd1.Items.Clear();

					foreach (enBunup element in Enum.GetValues(typeof(enBunup)))
					{
						cbxAdd1.Items.Add(UBString.GetEnumDesc(element));
					}	
					cbxAdd1.SelectedIndex = 0;
					break;

				case enSubject.JrDisManual:
					ckbAdd.Text = "주상병만";
					break;

				case enSubject.IcUdeptSumManual:
					this.rbtn3.Visible = false;
					break;

				case enSubject.IcItemManual:
					this.rbtn3.Visible = true;
					break;

				case enSubject.IcPerDayManual:
				case enSubject.IcPerMonthManual:
				case enSubject.IcEachPerDayManual:
					ckbAdd.Text = "과세포함";
					break;

				case enSubject.IcEachPerMonthManual:
					ckbAdd.Text = "과세포함";
					break;

				case enSubject.IcIwSumManual :
					cbxAdd1.Items.Clear();
					cbxAdd1.Items.Add("전체");

					// Ward names follow the fixed "all" entry, so index 0 always means every ward.
					// CloseYSRExecuteReader closes the reader the connection class keeps open.
					OdbcDataReader reader = ALROMEXConnect.YSRExecuteReader("SELECT WARD FROM WARDINFO GROUP BY WARD ORDER BY WARD");
					while(reader.Read())
					{
						cbxAdd1.Items.Add(reader["WARD"].ToString());
					}
					ALROMEXConnect.CloseYSRExecuteReader();

					cbxAdd1.SelectedIndex = 0;
					break;

				case enSubject.PsIwDateManual :
					ckbAdd.Text = "현재 입원중인 환자 검색";
					break;

				case enSubject.IcMonthTaxManual :
					ckbAdd.Text = "자보/산재/재해포함";
                    ckbBigubAdd.Text = "비급여포함";
					break;
				case enSubject.IcYearTaxManual :
                    ckbAdd.Text = "자보/산재/재해포함";
                    ckbBigubAdd.Text = "비급여포함";
					break;
				case enSubject.CgMonthManual :
					ckbAdd.Text = "수술포함";
					// Ticked by default for this statistic. SetCondi clears the box before this
					// runs, so the tick remains.
					ckbAdd.Checked = true;
					break;

				case enSubject.JrNgyManual :
					cbxAdd1.Items.Clear();
					cbxAdd1.Items.Add("원내");
					cbxAdd1.Items.Add("원외");
					cbxAdd1.Items.Add("전체");

					// Defaults to the third entry, "all", rather than in-house or outside
					// dispensing.
					cbxAdd1.SelectedIndex = 2;
					break;

				case enSubject.CgDisManual :
				case enSubject.CgDis2Manual :
					cbxAdd1.Items.Clear();
					cbxAdd2.Items.Clear();

					cbxAdd1.Items.Add("주상병");
					cbxAdd1.Items.Add("상병");

					cbxAdd2.Items.Add("보험외래");
					cbxAdd2.Items.Add("보호외래");
					cbxAdd2.Items.Add("보험입원");
					cbxAdd2.Items.Add("보호입원");
					cbxAdd2.Items.Add("산재전체");
					cbxAdd2.Items.Add("산재외래");
					cbxAdd2.Items.Add("산재입원");
					cbxAdd2.Items.Add("자동차보험");

					cbxAdd1.SelectedIndex = 0;
					cbxAdd2.SelectedIndex = 0;
					break;

				case enSubject.CgJinryoManual :
					cbxAdd1.Items.Clear();
					cbxAdd2.Items.Clear();

					cbxAdd1.Items.Add("진료비");
					cbxAdd1.Items.Add("청구액");

					cbxAdd2.Items.Add("보험외래");
					cbxAdd2.Items.Add("보호외래");
					cbxAdd2.Items.Add("보험입원");
					cbxAdd2.Items.Add("보호입원");
					cbxAdd2.Items.Add("산재전체");
					cbxAdd2.Items.Add("산재외래");
					cbxAdd2.Items.Add("산재입원");
					cbxAdd2.Items.Add("자동차보험");
					cbxAdd2.Items.Add("재해");

					cbxAdd1.SelectedIndex = 0;
					cbxAdd2.SelectedIndex = 0;
					break;

				case enSubject.CgOrderManual :
					cbxAdd1.Items.Clear();
					cbxAdd2.Items.Clear();

					cbxAdd1.Items.Add("전체");
					cbxAdd1.Items.Add("진찰료");
					cbxAdd1.Items.Add("입원료");
					cbxAdd1.Items.Add("처방료");
					cbxAdd1.Items.Add("주사료");
					cbxAdd1.Items.Add("마취료");
					cbxAdd1.Items.Add("이학요법");
					cbxAdd1.Items.Add("정신요법");
					cbxAdd1.Items.Add("처치수술");
					cbxAdd1.Items.Add("검사");
					cbxAdd1.Items.Add("방사선");
					cbxAdd1.Items.Add("CT, MRI");
                    cbxAdd1.Items.Add("산재");

					cbxAdd2.Items.Add("전체");
					cbxAdd2.Items.Add("보험외래");
					cbxAdd2.Items.Add("보호외래");
					cbxAdd2.Items.Add("보험입원");
					cbxAdd2.Items.Add("보호입원");
					cbxAdd2.Items.Add("산재전체");
					cbxAdd2.Items.Add("산재외래");
					cbxAdd2.Items.Add("산재입원");
					cbxAdd2.Items.Add("자동차보험");

					cbxAdd1.SelectedIndex = 0;
					cbxAdd2.SelectedIndex = 0;
					break;

				case enSubject.PSMobileJSManual :
					cbxAdd1.Items.Clear();

					cbxAdd1.Items.Add("전체");
					cbxAdd1.Items.Add("0~9세");
					cbxAdd1.Items.Add("10~19세");
					cbxAdd1.Items.Add("20~29세");
					cbxAdd1.Items.Add("30~39세");
					cbxAdd1.Items.Add("40~49세");
					cbxAdd1.Items.Add("50~59세");
					cbxAdd1.Items.Add("60~69세");
					cbxAdd1.Items.Add("70세 이상");

					cbxAdd1.SelectedIndex = 0;

                    cbxCli.Items.Clear();
                    cbxCli.Items.Add("전체");
                    cbxCli.Items.Add("진료실별");
					cbxCli.SelectedIndex = 0;

					break;

				case enSubject.JrHangManual :
					ckbAdd.Text = "급성상기도염";
					break;

				case enSubject.LifeTurningManual :
					this.label1.Text = "최근진료일";
					cbxDura.SetBounds(85, 17, 77, 20);
					pnlMName.Visible = true;
					tbMName.Visible = true;
					tbMName.SetBounds(82, 0, 40, 21);
					// The textbox and its label are moved to act as an age field with default 40.
					// RunSearch sends its text in AddVal2.
					tbMName.Text = "40";
					label7.SetBounds(26, 5, 54, 15);
					label7.Text = "검색나이";
					cbxAdd1.Items.Clear();
					cbxAdd1.Items.Add("전체년도");
					cbxAdd1.Items.Add("홀수년도");
					cbxAdd1.Items.Add("짝수년도");
					
					cbxAdd1.SelectedIndex = 0;
					break;

				case enSubject.슈퍼급여진료증명 :
					// This statistic keeps the period fixed at whatever SetCondi selected.
					cbxDura.Enabled = false;
					break;

				case enSubject.IcPtGroupManual :
					cbxAdd1.Items.Clear();

                    OdbcDataReader rd = ALROMEXConnect.YSRExecuteReader("SELECT CATEGORYCODE FROM PATIENTGROUPCATEGORY ORDER BY CATEGORYNO ");
					while(rd.Read())
					{
						// Patient group category codes in CATEGORYNO order. Index 0 is selected,
						// so an empty table would leave the index invalid and throw.
						cbxAdd1.Items.Add(rd["CATEGORYCODE"].ToString());
					}
					ALROMEXConnect.CloseYSRExecuteReader();

					cbxAdd1.SelectedIndex = 0;

					break;

                case enSubject.DeliverySCHE:
                    this.cbxCli.Items.Clear();
                    this.cbxCli.Items.Add("전체");
                    this.cbxCli.Items.Add("진료실별");
                    this.cbxCli.Items.Add("담당의별");

                    this.cbxCli.SelectedIndex = 0;

                    // Starts in due-date mode. rbSearchStand_Click enables the period controls and
                    // disables the pregnancy-week list to match.
                    this.cbxPgWeek.SelectedIndex = 0;
                    this.rbSearchStandEDC.Checked = true;
                    this.rbSearchStand_Click(null, null);

                    this.dtpStandDate.Value = this.aStartsetDate;

                    break;


                }//switch end

            // Both checkup statistics use the doctor filter, and only the plain one also filters
            // by workplace area and progress status.
            if (aStatId == enSubject.Checkup || aStatId == enSubject.CheckupPeriod)
            {
                switch (aStatId)
                {
                    case enSubject.Checkup:
                        this.pnlCheckupWorkplaceArea.Visible = true;
                        this.pnlCheckupStatus.Visible = true;
                        this.pnlCheckupDoctor.Visible = true;
                        break;
                    case enSubject.CheckupPeriod:
                        this.pnlCheckupWorkplaceArea.Visible = false;
                        this.pnlCheckupStatus.Visible = false;
                        this.pnlCheckupDoctor.Visible = true;
                        break;
                }

                DataTable objData = new DataTable();
                objData = ALROMEXConnect.YSRExecuteFill(
                        "select userid as value, uname as display from userinfo " +
                        "where doctor = 1 and yoyangnum = (select yoyangnum from userinfo " +
                        "where userid = " + UBString.QuotedStr(m_Condi.UserId) + ") " +
                        "ORDER BY UNAME"
                        , "CLINIC"
                );

                // An "all" row with value "-1" is inserted at the top of the doctor table, so the
                // default selection means no doctor filter.
                DataRow newDataRow = objData.NewRow();
                newDataRow["value"] = "-1";
                newDataRow["display"] = "전체";

                //위쪽에 행 추가 
                objData.Rows.InsertAt(newDataRow, 0);  

                this.cmbCheckupDoctor.DataSource = objData;
                this.cmbCheckupDoctor.DisplayMember = objData.Columns["display"].ColumnName;
                this.cmbCheckupDoctor.ValueMember = objData.Columns["value"].ColumnName;

                // The area and status combos return to "all". Their indices are sent through
                // YSRCheckupManager in RunSearch.
                this.cmbCheckupWorkplaceArea.SelectedIndex = this.cmbCheckupStatus.SelectedIndex = 0;
                this.pnl35.Visible = this.pnl2223.Visible = false;
                this.flpCheckupSearchOption.Visible = true;
                // The checkup option panel sits at the same spot as the amount and grouping
                // panels. Those are hidden and this panel is brought to the front.
                this.flpCheckupSearchOption.BringToFront();
            }
            else
            {
                this.pnlCheckupWorkplaceArea.Visible = false;
                this.pnlCheckupStatus.Visible = false;
                this.pnlCheckupDoctor.Visible = false;
                this.flpCheckupSearchOption.Visible = false;
            }

		}

		/// <summary>
		/// Saves the start hour as soon as it changes, but only for the time-of-day statistic, so
		/// SetcbxAddInfo can restore it next time.
		/// </summary>
		private void cbxAdd1SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_Condi.StatId == enSubject.PsTimeJsManual)
			{
				m_OptMng.WriteString("StatTimeStart", cbxAdd1.Text);
				m_OptMng.SaveOptions();
			}
		}

		/// <summary>
		/// Same as above for the end hour.
		/// </summary>
		private void cbxAdd2SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_Condi.StatId == enSubject.PsTimeJsManual)
			{
				m_OptMng.WriteString("StatTimeEnd", cbxAdd2.Text);
				m_OptMng.SaveOptions();
			}
		}

		/// <summary>
		/// Opens the web page that belongs to the clicked help menu item through StartSite.
		/// </summary>
		private void OnGoSite(object sender, System.EventArgs e)
		{
			if (sender.Equals(this.mnuNorlaDor))
			{
				StartSite("http://www.vendor.example");
				return;
			}
			else if (sender.Equals(this.mnuHealthKorea))
			{
				StartSite("http://www.health-portal.example");
				return;
			}
			else if (sender.Equals(this.mnuMisoCenter))
			{
				StartSite("http://www.support-center.example");
				return;
			}
		}

		// Linux: Mono 6 hands a URL given to Process.Start to no program (mono/mono#19836), so it goes to xdg-open itself.
		private static void StartSite(string aUrl)
		{
			if (Environment.OSVersion.Platform == PlatformID.Unix) System.Diagnostics.Process.Start("xdg-open", aUrl);
			else System.Diagnostics.Process.Start(aUrl);
		}

		private void OnAbout(object sender, System.EventArgs e)
		{
			NorlaDorPack.SINAI.Ctrl.ubAboutDlg.UBAboutDlg fmAbt = new NorlaDorPack.SINAI.Ctrl.ubAboutDlg.UBAboutDlg();
			fmAbt.Execute(m_Condi.UserId, string.Empty, frmMain.m_Appname);
		}

		/// <summary>
		/// Enter in the name or age field starts the search, as the button does.
		/// </summary>
		private void OntbMNameKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				this.OnSearch(sender, e);
			}
		}
		
		/// <summary>
		/// 로그인
		/// </summary>
		/// <param name="UserId"></param>
		/// <returns></returns>
		public bool ChkLoginID(string UserId)
		{
			string SaPassWdCheck = string.Empty;
			string saQuery = string.Empty;
			saQuery = ALROMEXConnect.UsingPostgreSql ? "select tonggae from accesslevel " : "SELECT TONGGAE FROM DBA.\"ACCESSLEVEL\" ";

			OdbcDataReader reader = ALROMEXConnect.YSRExecuteReader(saQuery + "WHERE USERID = " + UBString.QuotedStr(UserId));
			while(reader.Read())
			{
				SaPassWdCheck = reader["TONGGAE"].ToString();
			}
			ALROMEXConnect.CloseYSRExecuteReader();

			if (SaPassWdCheck == "1") return true; else return false;
		}

		/// <summary>
		/// Runs inside the constructor, before the form is shown. A refused user gets a message and
		/// an emptied id, and frmMain_Load then closes the form. Otherwise the files are written,
		/// the form is set up and m_Condi is created, in that order, because the later steps depend
		/// on the earlier ones.
		/// </summary>
		private void LoadLogin()
		{
			if (!ChkLoginID(m_UserId))
            {
				MessageBox.Show(m_UserId + " " + ALROMEXMsgStr.AppExeNonAuth, ALROMEXMsgStr.Login, MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
				m_UserId = "";
            }
			else
			{
                 pasteDll();
				 InitForm();
				 InitValue();
				 InitTrTable();
			}
		}

        /// <summary>
        /// In month or quarter mode the end date is pushed to the last day of its month, and in
        /// year mode to December 31. The date is first written as "yyyy-MM-01". Remove(7, 3) keeps
        /// "yyyy-MM" and the day count is appended. Remove(5, 5) keeps "yyyy-" and "12-31" is
        /// appended. Assigning the same value again raises no further change event.
        /// </summary>
        private void dateTimePicker2_ValueChanged(object sender, EventArgs e)
        {
            if (cbxDura.Text == UBString.GetEnumDesc(enDuration.달) || cbxDura.Text == UBString.GetEnumDesc(enDuration.분기))
            {
                string DayCnt = Convert.ToString(DateTime.DaysInMonth(dateTimePicker2.Value.Year, dateTimePicker2.Value.Month));
                dateTimePicker2.Value = Convert.ToDateTime(dateTimePicker2.Value.ToString("yyyy-MM-01").Remove(7, 3) + "-" + DayCnt);
            }
            else if (cbxDura.Text == UBString.GetEnumDesc(enDuration.년))
            {
                dateTimePicker2.Value = Convert.ToDateTime(dateTimePicker2.Value.ToString("yyyy-MM-01").Remove(5, 5) + "12-31");
            }
        }

        /// <summary>
        /// Counterpart for the start date: day 1 of its month in month or quarter mode, January 1
        /// in year mode.
        /// </summary>
        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            if (cbxDura.Text == UBString.GetEnumDesc(enDuration.달) || cbxDura.Text == UBString.GetEnumDesc(enDuration.분기))
            {
                dateTimePicker1.Value = Convert.ToDateTime(dateTimePicker1.Value.ToString("yyyy-MM-01").Remove(7, 3) + "-01");
            }
            else if (cbxDura.Text == UBString.GetEnumDesc(enDuration.년))
            {
                dateTimePicker1.Value = Convert.ToDateTime(dateTimePicker1.Value.ToString("yyyy-MM-01").Remove(5, 5) + "01-01");
            }
        }

        /// <summary>
        /// The ticked checkbox enables its condition row. RunSearch sends both tick states and the
        /// row values for this statistic.
        /// </summary>
        private void cbAddSear1_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAddSear1.Checked)
            {
                pnAddSearch1.Enabled = true;
            }
            else
            {
                pnAddSearch1.Enabled = false;
            }
        }

        private void cbAddSear2_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAddSear2.Checked)
            {
                pnAddSearch2.Enabled = true;
            }
            else
            {
                pnAddSearch2.Enabled = false;
            }
        }

        /// <summary>
        /// Install root: the first of these folders that exists, in the order listed, with a
        /// trailing backslash. The result is empty when none exists.
        /// </summary>
        private string GetALROMEXPath()
        {
            string strPath = string.Empty;
            string[] arrSrc = {@"D:\ALROMEX2000", @"C:\ALROMEX2000", @"E:\ALROMEX2000", @"F:\ALROMEX2000"};

            for (int i = 0; i < arrSrc.Length; i++)
            {
                if (System.IO.Directory.Exists(arrSrc[i]))
                {
                    strPath = MMakePath(arrSrc[i]);
                    break;
                }
            }
            return strPath;
        }

        /// <summary>
        /// Appends a backslash when it is missing. An empty input stays empty.
        /// </summary>
        private string MMakePath(string strSrc)
        {
            string strPath = string.Empty;
            int i = strSrc.Length;

            if (i > 0)
            {
                if (strSrc[i - 1] != '\\') strPath = strSrc + "\\";
                else strPath = strSrc;
            }

            return strPath;
        }

        /// <summary>
        /// Saves the tab height and width, the window size, the maximised flag and the position to
        /// the INI file, and marks the first run as done. It also drops the working table DISITEMP
        /// if it exists.
        /// </summary>
        private void frmMain_Closing(object sender, CancelEventArgs e)
        {
            int iHei = this.tabControl1.Size.Height;
            int iWid = this.tabControl1.Size.Width;
            CiniMgr.WritePrivateProfileString("tabControl1", "Height", iHei.ToString(), m_IniFile);
            CiniMgr.WritePrivateProfileString("tabControl1", "Width", iWid.ToString(), m_IniFile);

            string strQuery = string.Empty +
                "DROP TABLE IF EXISTS DISITEMP ";

            ALROMEXConnect.YSRExecuteNonQuery(strQuery);

            
            CiniMgr.WritePrivateProfileString("WindowSize", "Height", this.Size.Height.ToString(), m_IniFile);
            CiniMgr.WritePrivateProfileString("WindowSize", "Width", this.Size.Width.ToString(), m_IniFile);
            CiniMgr.WritePrivateProfileString("WindowSize", "IsFirst", "FALSE", m_IniFile);

            // Stored as "TRUE" or "FALSE" to match the exact comparison in frmMain_Load.
            bool IsMax = WindowState.Equals(FormWindowState.Maximized) ? true : false;
            CiniMgr.WritePrivateProfileString("WindowState", "IsMax", IsMax.ToString().ToUpper(), m_IniFile);

            // Negative coordinates, for example from a window pushed partly off the top-left edge,
            // are saved as 0.
            int iLeft = this.Location.X < 0 ? 0 : this.Location.X;
            int iTop = this.Location.Y < 0 ? 0 : this.Location.Y;
            CiniMgr.WritePrivateProfileString("WindowLocation", "Left", iLeft.ToString(), m_IniFile);
            CiniMgr.WritePrivateProfileString("WindowLocation", "Top", iTop.ToString(), m_IniFile);
        }

        /// <summary>
        /// Keys that edit or step a date picker's value: digit keys, numeric keypad digits, up and
        /// down arrows, and the values of the two mouse-button entries.
        /// </summary>
        System.Windows.Forms.Keys[] arrKey = new System.Windows.Forms.Keys[] 
        { 
            Keys.D0, Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.D5, Keys.D6, Keys.D7, Keys.D8, Keys.D9,
            Keys.LButton, Keys.RButton, Keys.Up, Keys.Down,
            Keys.NumPad0, Keys.NumPad1, Keys.NumPad2, Keys.NumPad3, Keys.NumPad4, Keys.NumPad5, Keys.NumPad6, Keys.NumPad7, Keys.NumPad8, Keys.NumPad9
        };

        /// <summary>
        /// In month or quarter mode these keys first move the end date to day 1, with the month-end
        /// handler detached so it does not snap the date back at once. A month typed next then
        /// cannot clash with a day that month lacks, such as the 31st. The value change caused by
        /// the key itself then goes through the reattached handler.
        /// </summary>
        private void dateTimePicker2_KeyDown(object sender, KeyEventArgs e)
        {
            if (cbxDura.Text == UBString.GetEnumDesc(enDuration.달) || cbxDura.Text == UBString.GetEnumDesc(enDuration.분기)) //월별
            {
                for (int i = 0; i < arrKey.Length; i++)
                {
                    if (e.KeyCode == arrKey[i])
                    {
                        this.dateTimePicker2.ValueChanged -= new System.EventHandler(this.dateTimePicker2_ValueChanged);
                        this.dateTimePicker2.Value = Convert.ToDateTime(dateTimePicker2.Value.ToString("yyyy-MM-01"));
                        this.dateTimePicker2.ValueChanged += new System.EventHandler(this.dateTimePicker2_ValueChanged);
                    }
                    
                }
            }
        }

        /// <summary>
        /// Due-date mode enables the period controls and the previous/next buttons. Pregnancy-week
        /// mode enables only the week list. RunSearch sends which mode is active.
        /// </summary>
        private void rbSearchStand_Click(object sender, EventArgs e)
        {
            this.cbxDura.Enabled = this.rbSearchStandEDC.Checked;
            this.btnAgo.Enabled = this.rbSearchStandEDC.Checked;
            this.btnNext.Enabled = this.rbSearchStandEDC.Checked;
            this.dateTimePicker1.Enabled = this.rbSearchStandEDC.Checked;
            this.dateTimePicker2.Enabled = this.rbSearchStandEDC.Checked;

            this.cbxPgWeek.Enabled = this.rbSearchStandPgWeek.Checked;
        }

        /// <summary>
        /// Resets the stand date to the time InitValue ran, not to the current clock.
        /// </summary>
        private void lbToday_Click(object sender, EventArgs e)
        {
            this.dtpStandDate.Value = this.aStartsetDate;
        }
	}

}
