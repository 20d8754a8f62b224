/*
 * Builds a ward occupancy statistic for a C1FlexGrid. ManageWardRateManager turns a
 * YSRStatSearchCondi into SQL fragments once at construction, runs one SELECT per calendar year
 * joined by UNION ALL, and fills a DataTable that ManageWardRateInfoList owns inside the manager's
 * DataSet. Without a sub query it produces one row per JSDATE with a patient count and a rate,
 * plus an averaged summary row; with one it lists individual admissions for one date or for the
 * whole range. Table columns and grid widths come from FStat_C.ini, keyed by StatId, and the grid
 * shows only columns that GetColumnAuth marks with AUTH 1. Construct the manager, then call
 * ExecuteLoad or ExecuteLoadSub; both go through LoadData.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
	using System;
	using System.Text;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using NorlaDor.YSR.YSRComClass;
	using C1.Win.C1FlexGrid;

	#region ------------------------ ManageWardRateInfoList class ------------------------
	/// <summary>
	/// Wraps the WardInfo DataTable. The static UBColumnInfo fields give each column's name and
	/// .NET type, and each instance decides which of those columns its table gets.
	/// </summary>
	public class ManageWardRateInfoList : UBDataTableInfo
	{
		#region ÇÊµå Á¤º¸
		/// <summary>
		/// Name given to the created table; the other two constructors adopt an existing table only
		/// when its name equals this.
		/// </summary>
		public static string			TableName = "WardInfo";
		public static UBColumnInfo		JSDATE = new UBColumnInfo("JSDATE", "System.String", true);
		public static UBColumnInfo		JSCNT = new UBColumnInfo("JSCNT", "System.Int32", true);
		public static UBColumnInfo		WARDRATE = new UBColumnInfo("WARDRATE", "System.Double", true);
		public static UBColumnInfo		IWDATE = new UBColumnInfo("IWDATE", "System.DateTime", true);
		public static UBColumnInfo		CNO = new UBColumnInfo("CNO", "System.String", true);
		public static UBColumnInfo		PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
		public static UBColumnInfo		UDEPT = new UBColumnInfo("UDEPT", "System.String", true);
		public static UBColumnInfo		PREGI = new UBColumnInfo("PREGI", "System.String", true);
		public static UBColumnInfo		GENDER = new UBColumnInfo("GENDER", "System.String", true);
		public static UBColumnInfo		AGE = new UBColumnInfo("AGE", "System.String", true);
		public static UBColumnInfo		KNAME = new UBColumnInfo("KNAME", "System.String", true);
		public static UBColumnInfo		WARD = new UBColumnInfo("WARD", "System.String", true);
		public static UBColumnInfo		ROOMNO = new UBColumnInfo("ROOMNO", "System.String", true);
		public static UBColumnInfo		UNAME = new UBColumnInfo("UNAME", "System.String", true);
		#endregion

		#region ¸â¹ö º¯¼ö
		/// <summary>
		/// StatId of this condition and the ini path below together select the column layout that
		/// SetColInfo reads.
		/// </summary>
		private YSRStatSearchCondi		m_Condi = null;
		private string					m_IniFile = string.Empty;
		#endregion

		#region »ý¼ºÀÚ
		/// <summary>
		/// Creates a fresh table in aDataSet and defines its columns at once; with a null DataSet
		/// no table is created or added.
		/// </summary>
		public ManageWardRateInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile) : base()
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;
			if(aDataSet != null)	
			{
				m_DataTable = new DataTable(ManageWardRateInfoList.TableName);
				aDataSet.Tables.Add(m_DataTable);
				if(m_DataTable != null)	{	SetColInfo();	}
			}

		}
		/// <summary>
		/// Adopts the table at aIndex only when its name is WardInfo; otherwise m_DataTable is not
		/// set here, and no columns are defined because SetColInfo is not called.
		/// </summary>
		public ManageWardRateInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile) : base()
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if(aDataSet != null && aDataSet.Tables[aIndex].TableName == ManageWardRateInfoList.TableName)			{	m_DataTable = aDataSet.Tables[aIndex];	}
		}
		public ManageWardRateInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile) : base()
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if(aDataSet != null && aDataSet.Tables[aTableName].TableName == ManageWardRateInfoList.TableName)		{	m_DataTable = aDataSet.Tables[aTableName];	}
		}
		#endregion

		#region ÇÔ¼ö
		/// <summary>
		/// Reads TwoGrid / StatId_POSITION from the ini file and adds columns in the order they are
		/// listed there, separated by spaces. For example, "WARDRATE JSDATE" adds WARDRATE first
		/// and then JSDATE; names that match no field are skipped.
		/// </summary>
		private void SetColInfo()
		{
			StringBuilder buffer = new StringBuilder(512);
			string str = string.Empty;
			string realvalue= string.Empty;
			int pos = -1;
			bool existvalue = false;

			// A missing key returns the empty default passed here, so the loop below does not run.
			CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", buffer, 512, m_IniFile);

			str = buffer.ToString();

			while(str != "")
			{
				pos = str.IndexOf(" ", 0, str.Length);	// Space ¹®ÀÚ¸¦ Ã£´Â´Ù.
				
				if(pos != -1)
				{
					realvalue = str.Substring(0, pos);
					// Removing up to the space and then trimming drops any run of spaces, so
					// doubled separators yield no empty tokens.
					str = str.Remove(0, pos).Trim();
				}
				else
				{
					realvalue = str;
					str = "";
				}
				
				if(JSDATE.ColumnName == realvalue)				{	m_DataTable.Columns.Add(JSDATE.ColumnName, Type.GetType(JSDATE.DataType));	}
				else if(JSCNT.ColumnName == realvalue)			{	m_DataTable.Columns.Add(JSCNT.ColumnName, Type.GetType(JSCNT.DataType));	}
				else if(WARDRATE.ColumnName == realvalue)		{	m_DataTable.Columns.Add(WARDRATE.ColumnName, Type.GetType(WARDRATE.DataType));	}
				else if(IWDATE.ColumnName == realvalue)			{	m_DataTable.Columns.Add(IWDATE.ColumnName, Type.GetType(IWDATE.DataType));	}
				else if(CNO.ColumnName == realvalue)			{	m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));	}
				else if(PATIENT.ColumnName == realvalue)		{	m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));	}
				else if(UDEPT.ColumnName == realvalue)			{	m_DataTable.Columns.Add(UDEPT.ColumnName, Type.GetType(UDEPT.DataType));	}
				else if(PREGI.ColumnName == realvalue)			{	m_DataTable.Columns.Add(PREGI.ColumnName, Type.GetType(PREGI.DataType));	}
				else if(GENDER.ColumnName == realvalue)			{	m_DataTable.Columns.Add(GENDER.ColumnName, Type.GetType(GENDER.DataType));	}
				else if(AGE.ColumnName == realvalue)			{	m_DataTable.Columns.Add(AGE.ColumnName, Type.GetType(AGE.DataType));	}
				else if(KNAME.ColumnName == realvalue)			{	m_DataTable.Columns.Add(KNAME.ColumnName, Type.GetType(KNAME.DataType));	}
				else if(WARD.ColumnName == realvalue)			{	m_DataTable.Columns.Add(WARD.ColumnName, Type.GetType(WARD.DataType));	}
				else if(ROOMNO.ColumnName == realvalue)			{	m_DataTable.Columns.Add(ROOMNO.ColumnName, Type.GetType(ROOMNO.DataType));	}
				else if(UNAME.ColumnName == realvalue)			{	m_DataTable.Columns.Add(UNAME.ColumnName, Type.GetType(UNAME.DataType));	}
				// Set as soon as any token is read, even one that matched no column. The default
				// layout below is then skipped, so the table may end up with fewer columns or
				// none.
				existvalue = true;
			}

			// No layout configured: all fourteen columns are added in declaration order.
			if (existvalue == false)
			{
				m_DataTable.Columns.Add(JSDATE.ColumnName, Type.GetType(JSDATE.DataType));
				m_DataTable.Columns.Add(JSCNT.ColumnName, Type.GetType(JSCNT.DataType));
				m_DataTable.Columns.Add(WARDRATE.ColumnName, Type.GetType(WARDRATE.DataType));
				m_DataTable.Columns.Add(IWDATE.ColumnName, Type.GetType(IWDATE.DataType));
				m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));
				m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
				m_DataTable.Columns.Add(UDEPT.ColumnName, Type.GetType(UDEPT.DataType));
				m_DataTable.Columns.Add(PREGI.ColumnName, Type.GetType(PREGI.DataType));
				m_DataTable.Columns.Add(GENDER.ColumnName, Type.GetType(GENDER.DataType));
				m_DataTable.Columns.Add(AGE.ColumnName, Type.GetType(AGE.DataType));
				m_DataTable.Columns.Add(KNAME.ColumnName, Type.GetType(KNAME.DataType));
				m_DataTable.Columns.Add(WARD.ColumnName, Type.GetType(WARD.DataType));
				m_DataTable.Columns.Add(ROOMNO.ColumnName, Type.GetType(ROOMNO.DataType));
				m_DataTable.Columns.Add(UNAME.ColumnName, Type.GetType(UNAME.DataType));
			}
		}
		/// <summary>
		/// Gives each present column its grid caption by name; columns outside the known set get an
		/// empty caption. LoadData calls this after every load.
		/// </summary>
		public override void SetColsCaption()
		{
			for(int i = 0; i < m_DataTable.Columns.Count; i++)
			{
				DataColumn col = m_DataTable.Columns[i];
				
				if (col.ColumnName == JSDATE.ColumnName)				{	col.Caption = "일자";				}
				else if (col.ColumnName == JSCNT.ColumnName)			{	col.Caption = "입원중인환자수";		}
				else if (col.ColumnName == WARDRATE.ColumnName)			{	col.Caption = "병상가동률(%)";		}
				else if (col.ColumnName == IWDATE.ColumnName)			{	col.Caption = "입원일";				}
				else if (col.ColumnName == CNO.ColumnName)				{	col.Caption = "차트번호";			}
				else if (col.ColumnName == PATIENT.ColumnName)			{	col.Caption = "수진자명";			}
				else if (col.ColumnName == UDEPT.ColumnName)			{	col.Caption = "보험구분";			}
				else if (col.ColumnName == PREGI.ColumnName)			{	col.Caption = "주민등록번호";		}
				else if (col.ColumnName == GENDER.ColumnName)			{	col.Caption = "성별";				}
				else if (col.ColumnName == AGE.ColumnName)				{	col.Caption = "나이";				}
				else if (col.ColumnName == KNAME.ColumnName)			{	col.Caption = "병명";				}
				else if (col.ColumnName == WARD.ColumnName)				{	col.Caption = "병동";				}
				else if (col.ColumnName == ROOMNO.ColumnName)			{	col.Caption = "병실";				}
				else if (col.ColumnName == UNAME.ColumnName)			{	col.Caption = "담당의";				}
				else 													{	col.Caption = "";					}
			}
		}
		/// <summary>
		/// Scans the rows in order, comparing each row's trimmed aField text with aValue exactly. A
		/// DBNull cell reads as an empty string, so aValue "" matches it. aField must name an
		/// existing column.
		/// </summary>
		public bool IsExistRowValue(string aField, string aValue)
		{
			for(int i = 0; i < m_DataTable.Rows.Count; i++)
			{
				if(m_DataTable.Rows[i][aField].ToString().Trim() == aValue)	{	return true;	}
			}

			return false;
		}
		#endregion
	}
	#endregion

	#region ------------------------ ManageWardRateManager class ------------------------
	/// <summary>
	/// Runs the ward-rate query for a search condition and binds the result to a grid. The mode
	/// depends only on whether m_SubQuery is empty after InitDataValue.
	/// </summary>
	public class ManageWardRateManager
	{
		#region ¸â¹ö º¯¼ö
		private ManageWardRateInfoList		m_ManageWardRateInfoList = null;
		private DataSet						m_DataSet = null;
		private C1FlexGrid					m_Grid = null;
		private YSRStatSearchCondi			m_Condi = null;
		/// <summary>
		/// Empty means the daily summary; otherwise it ends up as a JSDATE condition added to the
		/// detail query.
		/// </summary>
		private string						m_SubQuery = string.Empty;
		/// <summary>
		/// Appended as-is after the other conditions in every per-year SELECT, so it must be empty
		/// or start with AND.
		/// </summary>
		private string						m_Filter = string.Empty;

		/// <summary>
		/// The year range and the SQL fragments are built once in InitDataValue and reused for
		/// every per-year SELECT in LoadData.
		/// </summary>
		private int							aStartYear;
		private int							aEndYear;
		private string						aSubCondi = string.Empty;
		private string						aDuration = string.Empty;
		private string						aUDept = string.Empty;

		private static string				m_DataSetName = "WardRateInfoSet";
		private string						m_IniFile = string.Empty;
		#endregion

		#region »ý¼ºÀÚ
		/// <summary>
		/// Summary mode: no sub query.
		/// </summary>
		public ManageWardRateManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid	= aGrid;
			m_Filter = aFilter;
			m_SubQuery = string.Empty;

			InitDataValue();
		}
		/// <summary>
		/// Detail mode when aSubQuery is non-empty; InitDataValue rewrites the value into a SQL
		/// condition.
		/// </summary>
		public ManageWardRateManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid	= aGrid;
			m_Filter = aFilter;
			m_SubQuery = aSubQuery;

			InitDataValue();
		}
		#endregion

		#region ÇÁ·ÎÆÛÆ¼
		public ManageWardRateInfoList ManageWardRateInfoList {	get {return m_ManageWardRateInfoList;}	}
		public DataSet DataSet	{	get {return m_DataSet;}	}
		#endregion

		#region ÇÔ¼ö
		/// <summary>
		/// Prepares everything LoadData needs; both constructors call it before any load.
		/// </summary>
		private void InitDataValue()
		{
			// The ini path is the parent of the startup folder plus windows\FStat_C.ini. For a
			// startup folder X\bin, pos points at the last backslash, Remove keeps X\, and the
			// suffix is appended.
			int pos = System.Windows.Forms.Application.StartupPath.LastIndexOf("\\", System.Windows.Forms.Application.StartupPath.Length);

			m_IniFile = Application.StartupPath.Remove(pos + 1, Application.StartupPath.Length - pos - 1);
			m_IniFile += "windows\\FStat_C.ini";	

			m_DataSet  = new DataSet(m_DataSetName);

			m_ManageWardRateInfoList = new ManageWardRateInfoList(m_DataSet, m_Condi, m_IniFile);

			// These years decide which yearly JSI and DISI tables are queried, one per year,
			// inclusive at both ends.
			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

			aDuration = "AND J.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
			aDuration += "AND J.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

			// The enum's integer value minus one is the stored UDEPT code: an enum value
			// converting to 3 filters on UDEPT = 2. All leaves the fragment empty.
			if(m_Condi.UDept != enUDept.All)	{	aUDept = "AND A.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";	}
			else									{	aUDept = string.Empty;	}

			// 진료과별 limits results to rooms whose PCINFO entry shares the user's YOYANGNUM and the
			// chosen SUBJECT; 진료실별 and 담당의별 match the room or the doctor directly.
			if(m_Condi.Cli == enCli.진료과별)			
			{
				aSubCondi = "AND A.JINRYOSIL IN (SELECT PCID FROM dba.PCINFO ";
				aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM dba.USERINFO ";
				aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
				aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
			}
			else if(m_Condi.Cli == enCli.진료실별)	{	aSubCondi = "AND A.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);	}
			else if(m_Condi.Cli == enCli.담당의별)	{	aSubCondi = "AND A.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);	}
			else									{	aSubCondi = string.Empty;	}

			if(m_SubQuery != "")	
			{
				// 합계(평균) is the label CombineQuery puts on the summary row, so passing it back
				// asks for details over the whole range. Any other value is cut to its first ten
				// characters, the same length CombineQuery keeps from JSDATE.
				if(m_SubQuery == "합계(평균)")
				{
					m_SubQuery = aDuration;
				}
				else
				{
					m_SubQuery = "AND J.JSDATE = " + UBString.QuotedStr(m_SubQuery.Substring(0, 10)) + " ";	
				}
			}
		}
		/// <summary>
		/// Summary load: fills the table, binds the grid, shows JSDATE, JSCNT and WARDRATE where
		/// permitted, then applies ini widths and styles the date column. When LoadData fails it
		/// returns an empty new table, and the width loop then does nothing.
		/// </summary>
		public DataTable ExecuteLoad()
		{
			DataTable ret = new DataTable();
			DataTable colcheck = new DataTable();
			string realvalue = string.Empty;
			int width_val = 0;
			StringBuilder buffer = new StringBuilder(512);

			if(LoadData())
			{
				m_Grid.DataSource = this.DataSet;
				m_Grid.DataMember = this.ManageWardRateInfoList.DataTable.TableName;
				ret = this.ManageWardRateInfoList.DataTable;
				colcheck = YSRQueryCom.GetColumnAuth(m_Condi);

				if(ret.Columns.Count > 0)
				{
					DataColumn col = null;

					for(int i = 0; i < ret.Columns.Count; i++)
					{
						col = ret.Columns[i];

						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = col.Caption;
						// Every column starts hidden and becomes visible only if the column-auth
						// table has a row with AUTH 1 whose COL equals the column name.
						m_Grid.Cols[i].Visible = false;

						if(col.ColumnName == ManageWardRateInfoList.WARDRATE.ColumnName)	{	m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;	}

						if(col.ColumnName == ManageWardRateInfoList.JSDATE.ColumnName
							|| col.ColumnName == ManageWardRateInfoList.JSCNT.ColumnName
							|| col.ColumnName == ManageWardRateInfoList.WARDRATE.ColumnName)
						{
							for(int j = 0; j < colcheck.Rows.Count; j++)
							{
								if(colcheck.Rows[j]["AUTH"].ToString() == "1")
								{
									if(colcheck.Rows[j]["COL"].ToString() == col.ColumnName)
									{
										m_Grid.Cols[i].Visible = true;
										break;
									}
								}
							}
						}
					}
				}
			}

			realvalue = string.Empty;
			width_val = 0;
			
			buffer = new StringBuilder(512);
			// TwoGrid / StatId_WIDTH holds space-separated widths in column order; NoData stands
			// for a missing key.
			CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", buffer, 512, m_IniFile);
			
			realvalue = buffer.ToString();

			if(realvalue != "NoData" && realvalue.Trim() != "")
			{
				// Widths go to grid columns by index and stop when either columns or tokens run
				// out: "80 60" on three columns sets only the first two. A non-numeric token makes
				// Convert.ToInt32 throw.
				for(int i = 0; i < ret.Columns.Count && realvalue != ""; i++)
				{
					int pos = realvalue.IndexOf(" ", 0, realvalue.Length);	// Space ¹®ÀÚ¸¦ Ã£´Â´Ù.
			
					if(pos != -1)
					{
						width_val = Convert.ToInt32(realvalue.Substring(0, pos));
						realvalue = realvalue.Remove(0, pos).Trim();
					}
					else
					{
						width_val = Convert.ToInt32(realvalue);
						realvalue = "";
					}

					m_Grid.Cols[i].Width = width_val;
				}
			}
			
			m_Grid.Cols[ManageWardRateInfoList.JSDATE.ColumnName].Style.BackColor = Color.LemonChiffon;
			m_Grid.Cols[PersonAgeJsInfoList.JSDATE.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

			return ret;
		}
		/// <summary>
		/// Detail load: binds the grid like ExecuteLoad, but only the admission columns can become
		/// visible, and widths are applied only after a successful load.
		/// </summary>
		public DataTable ExecuteLoadSub()
		{
			DataTable ret = new DataTable();
			DataTable colcheck = new DataTable();

			if(LoadData())
			{
				m_Grid.DataSource = this.DataSet;
				m_Grid.DataMember = this.ManageWardRateInfoList.DataTable.TableName;
				ret = this.ManageWardRateInfoList.DataTable;
				colcheck = YSRQueryCom.GetColumnAuth(m_Condi);

				if(ret.Columns.Count > 0)
				{
					DataColumn col = null;

					for(int i = 0; i < ret.Columns.Count; i++)
					{
						col = ret.Columns[i];

						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = col.Caption;
						m_Grid.Cols[i].Visible = false;

						if(col.ColumnName == ManageWardRateInfoList.IWDATE.ColumnName
							|| col.ColumnName == ManageWardRateInfoList.CNO.ColumnName
							|| col.ColumnName == ManageWardRateInfoList.PATIENT.ColumnName
							|| col.ColumnName == ManageWardRateInfoList.UDEPT.ColumnName
							|| col.ColumnName == ManageWardRateInfoList.PREGI.ColumnName
							|| col.ColumnName == ManageWardRateInfoList.GENDER.ColumnName
							|| col.ColumnName == ManageWardRateInfoList.AGE.ColumnName
							|| col.ColumnName == ManageWardRateInfoList.KNAME.ColumnName
							|| col.ColumnName == ManageWardRateInfoList.WARD.ColumnName
							|| col.ColumnName == ManageWardRateInfoList.ROOMNO.ColumnName
							|| col.ColumnName == ManageWardRateInfoList.UNAME.ColumnName)
						{
							for(int j = 0; j < colcheck.Rows.Count; j++)
							{
								if(colcheck.Rows[j]["AUTH"].ToString() == "1")
								{
									if(colcheck.Rows[j]["COL"].ToString() == col.ColumnName)
									{
										m_Grid.Cols[i].Visible = true;
										break;
									}
								}
							}
						}
					}
				}

				string realvalue = string.Empty;
				int width_val = 0;

				StringBuilder buffer = new StringBuilder(512);
				
				CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", buffer, 512, m_IniFile);
				
				realvalue = buffer.ToString();

				if(realvalue != "NoData" && realvalue.Trim() != "")
				{
					// Runs for every column. Once the last token is reached, realvalue stays as it
					// is, so that width is reused for each remaining column: "80 60" on four
					// columns gives 80, 60, 60, 60.
					for(int i = 0; i < ret.Columns.Count; i++)
					{
						int pos = realvalue.IndexOf(" ", 0, realvalue.Length);	// Space ¹®ÀÚ¸¦ Ã£´Â´Ù.
				
						if(pos != -1)
						{
							width_val = Convert.ToInt32(realvalue.Substring(0, pos));
							realvalue = realvalue.Remove(0, pos).Trim();
						}
						else
						{
							width_val = Convert.ToInt32(realvalue);
						}

						m_Grid.Cols[i].Width = width_val;
					}
				}
			}

			return ret;
		}
		/// <summary>
		/// Builds one SELECT per year from aStartYear to aEndYear, joins them with UNION ALL and
		/// adds a single ORDER BY 1 at the end, then fills the table. A range that spans two years
		/// produces two SELECTs, one against each year's JSI table.
		/// </summary>
		private bool LoadData()
		{
			// Starts as null; C# concatenation treats null as empty, so the first += yields just
			// the appended text.
			string query = null;

			if(DataSet != null)
			{				
				for(int i = aStartYear; i <= aEndYear; i++)
				{
					if(m_SubQuery == "")
					{
						query += "SELECT J.JSDATE, COUNT(1) AS JSCNT, ";
						// Rate per date is the count times 100 over the WARDINFO row count as a
						// float, passed to TRUNCNUM with 1. For example, 12 rows against 40 gives
						// 1200 / 40.0 = 30.
						query += "TRUNCNUM(((count(1)*100)/(cast((SELECT COUNT(*) FROM WARDINFO) as float))),1) AS WARDRATE ";
						query += "FROM dba.ADM A, dba.JSI" + i.ToString() + " J ";
						query += "WHERE A.ADMNO = J.ADMNO ";
						query += "AND A.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
						query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
					}
					else
					{
						query += "SELECT A.IWDATE, A.CNO, P.PATIENT, GETUDEPTTOHAN(A.UDEPT) AS UDEPT, ";	
						// UsingRegiMasking decides whether PREGI is selected raw or through
						// GetRegiMasking.
						query += YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ";
						query += "GETYSRAGETOAGE(A.AGE) AS AGE,";
						query += "GetSexStr(P.GENDER) AS GENDER, A.WARD, A.ROOMNO, U.UNAME, D.KNAME ";
						query += "FROM dba.PATIENT P, dba.USERINFO U, dba.JSI" + i.ToString() + " J, ADM A ";
						// The left outer join keeps admissions that have no DISI row with ONO 0;
						// their KNAME is then null.
						query += "LEFT OUTER JOIN dba.DISI" + i.ToString() + " D ON A.ADMNO = D.WNO AND D.ONO = 0 ";
						query += "WHERE A.CNO = P.CNO AND A.DOCTORUID = U.USERID AND J.ADMNO = A.ADMNO ";
						query += "AND A.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
						query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
					}
					// The non-empty fragments built in InitDataValue each start with AND, and
					// GROUP BY must follow all the WHERE conditions.
					query += aDuration;
					query += aSubCondi;
					query += aUDept;
					query += m_SubQuery;
					query += m_Filter;
					if(m_SubQuery == "")
					{
						query += "GROUP BY JSDATE ";
					}

					if(i != aEndYear)	{	query += "UNION ALL ";	}
				}

				query += "ORDER BY 1 ";

				// Clearing first stops rows from a previous load from piling up.
				DataSet.Clear();
				m_ManageWardRateInfoList.DataTable.Clear();

				// Summary results go through CombineQuery, which adds the average row; detail
				// results fill the table directly.
				if(m_SubQuery == "")	{	CombineQuery(query);	}
				else					{	YSRConnect.YSRExecuteFill(query, m_ManageWardRateInfoList.DataTable);	}

				if(m_ManageWardRateInfoList.Count >= 0)	
				{
					m_ManageWardRateInfoList.SetColsCaption();
					return true;
				}
				return false;
			}
			return false;
		}
		/// <summary>
		/// Copies each summary row into the table, then appends a 합계(평균) row with the averages. For
		/// example, JSCNT 10 and 11 with WARDRATE 50.0 and 55.0 give 21 / 2 = 10 by integer
		/// division and 105.0 / 2 = 52.5.
		/// </summary>
		private void CombineQuery(string aQuery)
		{
            DataTable aDataTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
			DataRow	newRow;

			int		jscntSum = 0;
			double	wardrateSum = 0;

			for(int i = 0; i < aDataTable.Rows.Count; i++)
			{
				newRow = aDataTable.Rows[i];
				DataRow aRow = m_ManageWardRateInfoList.DataTable.NewRow();
				
				// Keeps the first ten characters of the date text; InitDataValue cuts a sub query
				// to the same length.
				aRow[ManageWardRateInfoList.JSDATE.ColumnName] = newRow["JSDATE"].ToString().Substring(0, 10);
				aRow[ManageWardRateInfoList.JSCNT.ColumnName] = newRow["JSCNT"].ToString();
				aRow[ManageWardRateInfoList.WARDRATE.ColumnName] = newRow["WARDRATE"].ToString();							

				m_ManageWardRateInfoList.DataTable.Rows.Add(aRow);

				jscntSum += Convert.ToInt32(newRow["JSCNT"]);
				wardrateSum += Convert.ToDouble(newRow["WARDRATE"]);
			}

			// With no rows, no summary row is added, which also avoids dividing by zero.
			if(aDataTable.Rows.Count > 0)
			{
				DataRow aRow = m_ManageWardRateInfoList.DataTable.NewRow();
				
				aRow[ManageWardRateInfoList.JSDATE.ColumnName] = "합계(평균)";
				aRow[ManageWardRateInfoList.JSCNT.ColumnName] = jscntSum / aDataTable.Rows.Count;
				aRow[ManageWardRateInfoList.WARDRATE.ColumnName] = wardrateSum / aDataTable.Rows.Count;

				m_ManageWardRateInfoList.DataTable.Rows.Add(aRow);
			}
		}
		#endregion
	}
	#endregion
}
