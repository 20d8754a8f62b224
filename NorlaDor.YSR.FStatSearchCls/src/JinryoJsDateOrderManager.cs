/*
 * Builds report SQL from a search condition, runs it and fills a grid. It covers outpatient tables
 * (JSO/TRO/SUTAKCODEO) and inpatient tables (JSI/TRI/SUTAKCODEI), with one set of tables per
 * calendar year. The constructor runs InitDataValue once, which turns the condition and the
 * optional sub/detail selection strings into SQL fragments held in fields. Each Execute* method
 * calls LoadData, which joins those fragments into one UNION ALL query for every year in the
 * range. It then passes the result to CombineQuery1, 2 or 3, depending on which of m_SubQuery and
 * m_DetailQuery are non-empty, and the chosen one aggregates rows into the list's DataTable. The
 * Execute* method then binds that table to the grid, shows only the columns the column-auth table
 * allows and applies widths read from an INI file.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// One instance serves one search condition, because every SQL fragment is fixed in the
	/// constructor. To change the filter or the drill-down level, the caller builds a new manager
	/// rather than changing fields and reloading.
	/// </summary>
	public class JinryoJsDateOrderManager
	{

		#region 멤버변수
		
		/// <summary>
		/// Arrives as a raw selection string ("합계", a "¿"-separated key or empty). InitDataValue
		/// then replaces it with an SQL fragment. Whether it is non-empty picks the date-level
		/// query and CombineQuery2.
		/// </summary>
		string m_SubQuery = String.Empty;
		/// <summary>
		/// Extra SQL text appended only to the sub/detail queries. InitDataValue clears it as soon
		/// as a concrete sub or detail selection is given.
		/// </summary>
		string m_Filter = String.Empty; 
		/// <summary>
		/// SQL fragment built from m_DetailParam. When it is non-empty together with m_SubQuery,
		/// LoadData selects the patient-level query and CombineQuery3.
		/// </summary>
		string m_DetailQuery = String.Empty;
		/// <summary>
		/// Raw detail selection: "합계", a single date string, or empty when no detail level is
		/// requested.
		/// </summary>
		string m_DetailParam = String.Empty; 

		/// <summary>
		/// Full path of FStat_C.ini, derived from the startup folder. The Execute methods read
		/// column widths from it, and the list object receives it too.
		/// </summary>
		private string m_IniFile = String.Empty;
		/// <summary>
		/// Holds the output DataTable that the Combine methods fill and that the grid binds to
		/// through m_DataSet.
		/// </summary>
		private JinryoJsDateOrderInfoList m_JinryoJsDateOrderInfoList; // 리스트
		private DataSet m_DataSet; // 데이터셧
		/// <summary>
		/// Name given to every DataSet this class creates. The grid binds to the DataSet plus the
		/// list table's name as DataMember.
		/// </summary>
		private static string m_DataSetName = "JsDateOrderInfoSet";

		private C1FlexGrid m_Grid;
		/// <summary>
		/// The search condition. It is read in InitDataValue, LoadData, the Combine methods'
		/// AddVal3 row filter, GetRate and the column-auth lookup.
		/// </summary>
		private YSRStatSearchCondi m_Condi;

		/// <summary>
		/// First and last calendar year of the date range. LoadData emits one yearly SELECT per
		/// year between them, inclusive.
		/// </summary>
		private int aStartYear;
		private int aEndYear;
		/// <summary>
		/// Extra WHERE text for the Cli grouping, written against alias JS. The inpatient halves
		/// rewrite it to alias A.
		/// </summary>
		private string aSubCondi;
		/// <summary>
		/// Date range filter on JS.JSDATE. Every yearly SELECT includes it, so a year's tables are
		/// still cut to the requested start and end dates.
		/// </summary>
		private string aDuration;
		/// <summary>
		/// Outpatient department filter, or empty when all departments are selected.
		/// </summary>
		private string aOpdUDept;
		/// <summary>
		/// Inpatient department filter written against ADM. LoadData swaps ADM for the alias A
		/// before use.
		/// </summary>
		private string aAdmUDept;
		/// <summary>
		/// Item filter on TR.ITEM, chosen from AddVal1.
		/// </summary>
		private string aAddVal1;
		/// <summary>
		/// TRCODE first-character filter, chosen from AddVal2.
		/// </summary>
		private string aAddVal2;
		/// <summary>
		/// Two-character item prefix kept from the item selection. The Combine methods compare it
		/// with "09" to choose which BUNUPGUBUN values the AddVal3 filter keeps.
		/// </summary>
		private string aStr;
		private string aSetFACECode;
		/// <summary>
		/// Decides whether the grids show and highlight FACECODE or YCODE as the code column.
		/// </summary>
		private bool aIsExistFACECodeInBaseCode;
		/// <summary>
		/// Factor from GetRate for the condition's start date. It is written as a literal into
		/// every SUGA expression, so all years in one query use the same factor.
		/// </summary>
		private double aDanga;

		#endregion

		#region 생성자

		/// <summary>
		/// The aFilter argument is not stored; m_Filter stays empty, so this form never adds extra
		/// filter text.
		/// </summary>
		public JinryoJsDateOrderManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = String.Empty;
			m_DetailQuery = String.Empty;
			m_DetailParam = String.Empty;
			m_Filter = String.Empty;
			InitDataValue();
		}

		/// <summary>
		/// The common form for a drill-down from a summary row. aSubQuery is parsed in
		/// InitDataValue, and aFilter is kept unless that parsing clears it.
		/// </summary>
		public JinryoJsDateOrderManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = aSubQuery;
			m_DetailQuery = String.Empty;
			m_DetailParam = String.Empty;
			m_Filter = aFilter;
			InitDataValue();
		}

		/// <summary>
		/// The third string is stored as m_DetailParam, the raw detail selection. m_DetailQuery
		/// starts empty and is filled from it by InitDataValue.
		/// </summary>
		public JinryoJsDateOrderManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aDatailQuery, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = aSubQuery;
			m_DetailQuery = String.Empty;
			m_DetailParam = aDatailQuery;
			m_Filter = aFilter;
			InitDataValue();
		}

		#endregion

		#region 프로퍼티

		/// <summary>
		/// Exposes the list whose DataTable the Combine methods fill and whose column descriptors
		/// the Execute methods compare against.
		/// </summary>
		public JinryoJsDateOrderInfoList JinryoJsDateOrderInfoList
		{
			get
			{
				return m_JinryoJsDateOrderInfoList;
			}
		}

		/// <summary>
		/// The DataSet the grid binds to. It is the same instance for the manager's lifetime,
		/// cleared on each load.
		/// </summary>
		public DataSet DataSet
		{
			get
			{
				return m_DataSet;
			}
		}

		#endregion

		#region 초기화

		/// <summary>
		/// Must run before any load. It creates the DataSet and list, then turns every condition
		/// value and selection string into the SQL fragment fields that LoadData only concatenates.
		/// It queries the database twice, once for the FACECODE check and once for the rate.
		/// </summary>
		private void InitDataValue()
		{
			// Cuts off the last folder of the startup path but keeps its trailing backslash. For
			// example, C:\App\bin gives pos 6, and Remove(7, 3) leaves C:\App\, so the file
			// becomes C:\App\windows\FStat_C.ini.
			int pos = Application.StartupPath.LastIndexOf(@"\", Application.StartupPath.Length);
			m_IniFile = Application.StartupPath.Remove(pos + 1, Application.StartupPath.Length - pos - 1);			
			m_IniFile = m_IniFile + @"windows\FStat_C.ini";

			// The list receives the DataSet, the condition and the INI path.
			m_DataSet = new DataSet(m_DataSetName);
			m_JinryoJsDateOrderInfoList = new JinryoJsDateOrderInfoList(m_DataSet, m_Condi, m_IniFile);
			
			// StartDate and EndDate must be parseable as DateTime here; otherwise the constructor
			// throws before any query runs.
			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;
			// Both bounds are inclusive and quoted as the caller's raw date strings.
			aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
			aDuration += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
			// The department column is compared with the enum's integer value minus one. An enum
			// value of 2 therefore filters UDEPT = 1.
			if (m_Condi.UDept != enUDept.All)
			{
				aOpdUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
				aAdmUDept = "AND ADM.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
			}
			else
			{
				aOpdUDept = String.Empty;
				aAdmUDept = String.Empty;
			}

			// Only the three listed Cli values add a filter; any other value leaves aSubCondi
			// empty so all rows pass.
			if (m_Condi.Cli == enCli.진료과별)
			{
				// Limits JINRYOSIL to PCINFO ids whose YOYANGNUM equals that of the USERINFO row
				// matching both the user id and SUBJECT = SubValue. The SUBJECT test sits inside
				// the USERINFO sub-select, which is why there are two closing parentheses.
				aSubCondi = "AND JS.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
				aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
				aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
				aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
			}
			else if (m_Condi.Cli == enCli.진료실별)
			{
				aSubCondi = "AND JS.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else if (m_Condi.Cli == enCli.담당의별)
			{
				aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else
			{
				aSubCondi = String.Empty;
			}


			// 합계클릭시 쿼리 어펜드
			if (m_SubQuery == "합계")
			{
				// A single space instead of empty keeps m_SubQuery non-empty. LoadData still takes
				// the date-level branches but adds no TRCODE or CGCODE filter. Setting it to
				// String.Empty would drop back to the summary query.
				m_SubQuery = " ";
			}
			else if (m_SubQuery != "")
			{
				// Expects at least three ¿-separated parts: TRCODE, CGCODE and a date pair, which
				// may be empty. TRArrMsg[2] is read directly, so a string with fewer parts throws
				// here. For example, X¿Y¿S/E gives TRCODE = 'X', CGCODE = 'Y' and JSDATE between
				// 'S' and 'E'.
				string[] TRArrMsg = m_SubQuery.Split(new string[] { "¿" }, StringSplitOptions.None);

				m_SubQuery = "AND TR.TRCODE = " + UBString.QuotedStr(TRArrMsg[0]) + " ";
				m_SubQuery = m_SubQuery + "AND TR.CGCODE = " + UBString.QuotedStr(TRArrMsg[1]) + " ";

				// The third part has the same start/end shape that CombineQuery1 writes into
				// BEGINDATE. It is split on '/' and narrows the date range further on top of
				// aDuration.
				if (TRArrMsg[2] != "" && TRArrMsg[2] != null)
				{
					string[] strSDate = TRArrMsg[2].Split('/');
					
					m_SubQuery = m_SubQuery + "AND JS.JSDATE >= " + UBString.QuotedStr(strSDate[0]) + " ";
					m_SubQuery = m_SubQuery + "AND JS.JSDATE <= " + UBString.QuotedStr(strSDate[1]) + " ";
				}
				
				// A concrete code selection drops any caller filter text.
				m_Filter = String.Empty;
			}

			// 합계클릭시 쿼리 어펜드
			if (m_DetailParam == "합계")
			{				
				// For "합계" the detail fragment repeats the full date range. This keeps
				// m_DetailQuery non-empty, so the patient-level branch runs over the whole period
				// instead of one date.
				m_DetailQuery = aDuration;
				m_Filter = String.Empty;
			}
			else if (m_DetailParam != "")
			{
				// Any other non-empty value is treated as one JSDATE and matched exactly.
				m_DetailQuery = "AND JS.JSDATE = " + UBString.QuotedStr(m_DetailParam) + " ";
				m_Filter = String.Empty;
			}

			#region item

			// Item filter pass. aStr keeps the padded two-digit code of the chosen item and
			// aAddVal1 becomes a prefix test on TR.ITEM.
			if (m_Condi.AddVal1 == "진찰료")
			{
				aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.JinCal), 2);
				aAddVal1 = "AND TR.ITEM LIKE " + UBString.QuotedStr("0[12]%");
			}
			else if (m_Condi.AddVal1 == "CT, MRI")
			{
				aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.CT_Mri), 2);
				// Besides the prefix test, this choice excludes the single item code '1103'.
				aAddVal1 = "AND TR.ITEM <> " + UBString.QuotedStr("1103") + 
					       "AND TR.ITEM LIKE " + UBString.QuotedStr(aStr + "%");
			}
			else
			{
				aStr = String.Empty;

				// Labels not listed here leave aStr empty, so the filter becomes LIKE '%' and
				// matches any non-null item.
				switch (m_Condi.AddVal1)
				{
					case "입원료": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.IpwonFee), 2); break;
					case "처방료": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.CheoBangFee), 2); break;
					case "주사료": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Inject), 2); break;
					case "마취료": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Anesthesia), 2); break;
					case "이학요법": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Physical), 2); break;
					case "정신요법": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Psycho), 2); break;
					case "처치수술": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Operation), 2); break;
					case "검사": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Exam), 2); break;
					case "방사선": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.X_Ray), 2); break;
					case "CT, MRI": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.CT_Mri), 2); break;
					case "초음파": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Usound), 2); break;
					case "산재": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Industrial), 2); break;
					case "전체": aStr = ""; break;
				}

				// For example, an enum value of 3 padded to two digits gives aStr "03" and the
				// filter AND TR.ITEM LIKE '03%'.
				aAddVal1 = "AND TR.ITEM LIKE " + UBString.QuotedStr(aStr + "%");
			}
			

			// 합계클릭시 쿼리 어펜드
			if (m_DetailParam == "합계")
			{				
				m_DetailQuery = aDuration;
				m_Filter = String.Empty;
			}
			else if (m_DetailParam != "")
			{
				m_DetailQuery = "AND JS.JSDATE = " + UBString.QuotedStr(m_DetailParam) + " ";
				m_Filter = String.Empty;
			}

			// This second item pass runs after the first and overwrites aStr and aAddVal1, so
			// these are the values LoadData and the Combine methods actually use.
			if (m_Condi.AddVal1 == "진찰료")
			{
				aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.JinCal), 2);
				// Unlike the first pass, the consultation-fee choice here uses SIMILAR TO, so
				// '0[12]%' is read as a bracket class: items starting with 01 or 02.
				aAddVal1 = "AND TR.ITEM SIMILAR TO " + UBString.QuotedStr("0[12]%");
			}
			else if (m_Condi.AddVal1 == "CT, MRI")
			{
				aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.CT_Mri), 2);
				aAddVal1 = "AND TR.ITEM <> " + UBString.QuotedStr("1103") +
							"AND TR.ITEM LIKE " + UBString.QuotedStr(aStr + "%");
			}
			else
			{
				aStr = String.Empty;

				// This switch has no "전체" case. That label, like any unlisted one, ends with aStr
				// empty and the filter LIKE '%'.
				switch (m_Condi.AddVal1)
				{
					case "입원료": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.IpwonFee), 2); break;
					case "처방료": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.CheoBangFee), 2); break;
					case "주사료": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Inject), 2); break;
					case "마취료": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Anesthesia), 2); break;
					case "이학요법": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Physical), 2); break;
					case "정신요법": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Psycho), 2); break;
					case "처치수술": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Operation), 2); break;
					case "검사": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Exam), 2); break;
					case "방사선": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.X_Ray), 2); break;
					case "CT, MRI": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.CT_Mri), 2); break;
					case "초음파": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Usound), 2); break;
					case "산재": aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Industrial), 2); break;
				}

				aAddVal1 = "AND TR.ITEM LIKE " + UBString.QuotedStr(aStr + "%");
			}

			#endregion

			#region addval2

			// "묶음" keeps TRCODEs whose first character is '=' or '.'. Every other value keeps only
			// TRCODEs whose first character is neither, so a TRCODE shorter than one character
			// matches neither pattern.
			if (m_Condi.AddVal2 == "묶음")
			{
				aAddVal2 = "AND TR.TRCODE SIMILAR TO ('[=.]%') ";
			}
			else
			{
				aAddVal2 = "AND TR.TRCODE SIMILAR TO ('[^=.]%') ";
			}

			#endregion

			// Read once per manager. The Execute methods use it to choose between the FACECODE and
			// YCODE columns.
			aIsExistFACECodeInBaseCode = YSRTrTable.IsExistFACECodeInBASECODE();

			// Uses only StartDate, so a range that crosses a rate change still uses the rate in
			// force at the start.
			aDanga = GetRate(m_Condi.StartDate);
		}

		#endregion

		#region 퍼블릭

		/// <summary>
		/// Summary level, used when neither sub nor detail selection was given. It loads, binds the
		/// list table to the grid, hides every column and then reveals only permitted ones. It
		/// applies INI widths and highlights the code column. It returns the filled table, or an
		/// empty new DataTable when LoadData fails.
		/// </summary>
		public DataTable ExecuteLoad()
		{
			DataTable aDatatable = new DataTable();
			DataTable GetXColumnAuthTable = new DataTable();

			// The binding and column setup below run only after a successful load.
			if (LoadData())
			{
				// Binding goes through the DataSet plus DataMember, so the grid follows the list
				// table by name.
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = this.JinryoJsDateOrderInfoList.DataTable.TableName;

				aDatatable = this.JinryoJsDateOrderInfoList.DataTable;
				GetXColumnAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

				// Grid columns are addressed by the same index as the table's columns, so the
				// list's column order and the grid's column order must stay aligned.
				if (aDatatable.Columns.Count > 0)
				{
					for (int i = 0; i < aDatatable.Columns.Count; i++)
					{
						DataColumn aDataColumn = aDatatable.Columns[i];
						
						m_Grid.Cols[i].AllowEditing = false;

						m_Grid.Cols[i].Caption = aDataColumn.Caption;

						// Every column starts hidden. Only the names listed below, with an AUTH =
						// "1" row in the column-auth table, become visible again.
						m_Grid.Cols[i].Visible = false;

						// The amount column is right-aligned and shown with thousands separators,
						// for example 12345.6 as 12,346.
						if (aDataColumn.ColumnName == JinryoJsDateOrderInfoList.TOTAMT.ColumnName)
						{
							m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
							m_Grid.Cols[i].Format = "#,##0";
						}
						
						// Visibility candidates at this level are FACECODE, YNAME, TOTCNT, TOTAMT,
						// YCODE and CGCODE.
						if (aDataColumn.ColumnName == JinryoJsDateOrderInfoList.FACECODE.ColumnName ||
							aDataColumn.ColumnName == JinryoJsDateOrderInfoList.YNAME.ColumnName ||
							aDataColumn.ColumnName == JinryoJsDateOrderInfoList.TOTCNT.ColumnName ||
							aDataColumn.ColumnName == JinryoJsDateOrderInfoList.TOTAMT.ColumnName ||
							aDataColumn.ColumnName == JinryoJsDateOrderInfoList.YCODE.ColumnName ||
							aDataColumn.ColumnName == JinryoJsDateOrderInfoList.CGCODE.ColumnName)
						{	
							// Only one code column can appear. When FACECODE exists in the base
							// code, YCODE stays hidden; otherwise FACECODE stays hidden. Both
							// checks skip the auth lookup entirely.
							if (aIsExistFACECodeInBaseCode && aDataColumn.ColumnName == JinryoJsDateOrderInfoList.YCODE.ColumnName)
							{
								continue;
							}
							else if (!aIsExistFACECodeInBaseCode && aDataColumn.ColumnName == JinryoJsDateOrderInfoList.FACECODE.ColumnName)
							{
								continue;
							}

							// Linear scan of the auth rows. The first row with AUTH "1" whose COL
							// equals the column name shows it; no match keeps the column hidden.
							for (int j = 0; j < GetXColumnAuthTable.Rows.Count; j++)
							{
								DataRow aDataRow = GetXColumnAuthTable.Rows[j];

								if (aDataRow["AUTH"].ToString() == "1" && aDataRow["COL"].ToString() == aDataColumn.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}
				}
			}

			// Width handling runs even after a failed load. In that case aDatatable has no columns
			// and the loop does nothing.
			string aWIDTH_Value = string.Empty;
			int aWIDTH_Value_Pos = 0;
			StringBuilder sb = new StringBuilder(512);
			// Reads key "<StatId>_WIDTH" in section ThreeGrid into a 512-character buffer. The
			// default "NoData" marks a missing key, so the grid keeps its widths.
			CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sb, 512, m_IniFile);
			aWIDTH_Value = sb.ToString();
			if (aWIDTH_Value != "NoData" && aWIDTH_Value.Trim() != "")
			{
				for (int i = 0; i < aDatatable.Columns.Count; i++)
				{
					// Takes one space-separated width per column, in order. "80 120 60" over three
					// columns gives 80, then 120, then "60", which has no space left and is
					// converted whole.
					int aTmpPos = aWIDTH_Value.IndexOf(" ", 0, aWIDTH_Value.Length);
					if (aTmpPos != -1)
					{
						aWIDTH_Value_Pos = Convert.ToInt32(aWIDTH_Value.Substring(0, aTmpPos));
						aWIDTH_Value = aWIDTH_Value.Remove(0, aTmpPos).Trim();
					}
					else
					{
						// With no space left, the remaining number is reused. If the list has
						// fewer numbers than columns, every later column gets the last width, and
						// a non-numeric entry makes Convert.ToInt32 throw.
						aWIDTH_Value_Pos = Convert.ToInt32(aWIDTH_Value);
					}

					m_Grid.Cols[i].Width = aWIDTH_Value_Pos;
				}
			}

			// The code column in use gets a tinted background and left alignment. The grid is
			// indexed by column name here, so this also runs after a failed load.
			if (aIsExistFACECodeInBaseCode)
			{
				m_Grid.Cols[JinryoJsDateOrderInfoList.FACECODE.ColumnName].Style.BackColor = Color.LemonChiffon;
				m_Grid.Cols[JinryoJsDateOrderInfoList.FACECODE.ColumnName].TextAlign = TextAlignEnum.LeftCenter;
			}
			else
			{
				m_Grid.Cols[JinryoJsDateOrderInfoList.YCODE.ColumnName].Style.BackColor = Color.LemonChiffon;
				m_Grid.Cols[JinryoJsDateOrderInfoList.YCODE.ColumnName].TextAlign = TextAlignEnum.LeftCenter;
			}

			return aDatatable;
		}

		/// <summary>
		/// Date level, used when a code is selected but no detail. It has the same flow as
		/// ExecuteLoad, but the visible candidates are the per-date columns, and the JSDATE column
		/// is always tinted and centred.
		/// </summary>
		public DataTable ExecuteLoadSub()
		{
			DataTable aDatatable = new DataTable();
			DataTable GetXColumnAuthTable = new DataTable();

			if (LoadData())
			{
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = this.JinryoJsDateOrderInfoList.DataTable.TableName;

				aDatatable = this.JinryoJsDateOrderInfoList.DataTable;
				GetXColumnAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

				if (aDatatable.Columns.Count > 0)
				{
					for (int i = 0; i < aDatatable.Columns.Count; i++)
					{
						DataColumn aDataColumn = aDatatable.Columns[i];

						m_Grid.Cols[i].AllowEditing = false;

						m_Grid.Cols[i].Caption = aDataColumn.Caption;

						m_Grid.Cols[i].Visible = false;

						// JSDATE, USECNT, USEAMT, USEDAY and ORDERCNT are the only columns that
						// can become visible here. There is no FACECODE/YCODE switch at this
						// level.
						if (aDataColumn.ColumnName == JinryoJsDateOrderInfoList.JSDATE.ColumnName ||
							aDataColumn.ColumnName == JinryoJsDateOrderInfoList.USECNT.ColumnName ||
							aDataColumn.ColumnName == JinryoJsDateOrderInfoList.USEAMT.ColumnName ||
							aDataColumn.ColumnName == JinryoJsDateOrderInfoList.USEDAY.ColumnName ||
							aDataColumn.ColumnName == JinryoJsDateOrderInfoList.ORDERCNT.ColumnName)
						{
							
							for (int j = 0; j < GetXColumnAuthTable.Rows.Count; j++)
							{
								DataRow aDataRow = GetXColumnAuthTable.Rows[j];

								if (aDataRow["AUTH"].ToString() == "1" && aDataRow["COL"].ToString() == aDataColumn.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}
				}
			}

			string aWIDTH_Value = string.Empty;
			int aWIDTH_Value_Pos = 0;
			StringBuilder sb = new StringBuilder(512);
			// The same INI key as the other levels, so all three grids for one StatId share one
			// width list.
			CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sb, 512, m_IniFile);
			aWIDTH_Value = sb.ToString();
			if (aWIDTH_Value != "NoData" && aWIDTH_Value.Trim() != "")
			{
				for (int i = 0; i < aDatatable.Columns.Count; i++)
				{
					int aTmpPos = aWIDTH_Value.IndexOf(" ", 0, aWIDTH_Value.Length);
					if (aTmpPos != -1)
					{
						aWIDTH_Value_Pos = Convert.ToInt32(aWIDTH_Value.Substring(0, aTmpPos));
						aWIDTH_Value = aWIDTH_Value.Remove(0, aTmpPos).Trim();
					}
					else
					{
						aWIDTH_Value_Pos = Convert.ToInt32(aWIDTH_Value);
					}

					m_Grid.Cols[i].Width = aWIDTH_Value_Pos;
				}
			}

			// Runs regardless of LoadData's result, indexing the grid by the JSDATE column name.
			m_Grid.Cols[JinryoJsDateOrderInfoList.JSDATE.ColumnName].Style.BackColor = Color.LemonChiffon;
			m_Grid.Cols[JinryoJsDateOrderInfoList.JSDATE.ColumnName].TextAlign = TextAlignEnum.GeneralCenter;

			return aDatatable;
		}		

		/// <summary>
		/// Patient level, used when both a code and a detail selection are set. Unlike the other
		/// two Execute methods, it applies INI widths only after a successful load and adds no
		/// column highlight.
		/// </summary>
		public DataTable ExecuteLoadDetail()
		{
			DataTable aDatatable = new DataTable();
			DataTable GetXColumnAuthTable = new DataTable();

			if (LoadData())
			{
				//============================================================================
				// 결과 바인딩
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = this.JinryoJsDateOrderInfoList.DataTable.TableName;

				aDatatable = this.JinryoJsDateOrderInfoList.DataTable;
				GetXColumnAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

				if (aDatatable.Columns.Count > 0)
				{
					for (int i = 0; i < aDatatable.Columns.Count; i++)
					{
						DataColumn aDataColumn = aDatatable.Columns[i];

						m_Grid.Cols[i].AllowEditing = false;

						m_Grid.Cols[i].Caption = aDataColumn.Caption;

						m_Grid.Cols[i].Visible = false;

						// CNO, PATIENT, DJSDATE, DUSEAMT, DUSECNT and DUSEDAY are the detail
						// columns that can be shown.
						if (aDataColumn.ColumnName == JinryoJsDateOrderInfoList.CNO.ColumnName ||
							aDataColumn.ColumnName == JinryoJsDateOrderInfoList.PATIENT.ColumnName ||
							aDataColumn.ColumnName == JinryoJsDateOrderInfoList.DJSDATE.ColumnName ||
							aDataColumn.ColumnName == JinryoJsDateOrderInfoList.DUSEAMT.ColumnName ||
							aDataColumn.ColumnName == JinryoJsDateOrderInfoList.DUSECNT.ColumnName ||
							aDataColumn.ColumnName == JinryoJsDateOrderInfoList.DUSEDAY.ColumnName)							
						{	
							for (int j = 0; j < GetXColumnAuthTable.Rows.Count; j++)
							{
								DataRow aDataRow = GetXColumnAuthTable.Rows[j];

								if (aDataRow["AUTH"].ToString() == "1" && aDataRow["COL"].ToString() == aDataColumn.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}
				}

				// Parsed exactly as in ExecuteLoad: space-separated integers in column order, with
				// the last value reused when the list runs short.
				string aWIDTH_Value = string.Empty;
				int aWIDTH_Value_Pos = 0;
				StringBuilder sb = new StringBuilder(512);
				CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sb, 512, m_IniFile);
				aWIDTH_Value = sb.ToString();
				if (aWIDTH_Value != "NoData" && aWIDTH_Value.Trim() != "")
				{
					for (int i = 0; i < aDatatable.Columns.Count; i++)
					{
						int aTmpPos = aWIDTH_Value.IndexOf(" ", 0, aWIDTH_Value.Length);
						if (aTmpPos != -1)
						{
							aWIDTH_Value_Pos = Convert.ToInt32(aWIDTH_Value.Substring(0, aTmpPos));
							aWIDTH_Value = aWIDTH_Value.Remove(0, aTmpPos).Trim();
						}
						else
						{
							aWIDTH_Value_Pos = Convert.ToInt32(aWIDTH_Value);
						}

						m_Grid.Cols[i].Width = aWIDTH_Value_Pos;
					}
				}
			}

			return aDatatable;
		}
		#endregion

		#region 프라이빗
		/// <summary>
		/// Builds one SQL text for the whole date range and runs it through the matching Combine
		/// method. Outpatient and inpatient parts are included according to OutIn, and the SELECT
		/// list and joins are chosen by which of m_SubQuery and m_DetailQuery are set. It returns
		/// false when m_DataSet is null.
		/// </summary>
		private bool LoadData()
		{
			// Starts as null; C# string += treats null as empty, so the first append needs no
			// special case.
			string aQuery = null;

			if (m_DataSet != null)
			{
				// One block per calendar year. For example, a range from year Y to Y+1 reads the
				// tables suffixed Y and then Y+1, joined by UNION ALL below.
				for (int year = aStartYear; year <= aEndYear; year++)
				{
					// With OutIn All, each year contributes an outpatient SELECT and an inpatient
					// SELECT joined by UNION ALL. The two must keep identical column lists and
					// order.
					if (m_Condi.OutIn == enOutIn.All)
					{
						// Patient-level query. It adds CNO and PATIENT in front, so ORDER BY 1
						// sorts the combined result by CNO.
						if (m_SubQuery != String.Empty && m_DetailQuery != String.Empty)
						{
							#region 외래
							aQuery += "SELECT P.CNO, P.PATIENT, ";
							aQuery += "JS.JSDATE, SUTAK.BUNUPGUBUN, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, "; 
							aQuery += "CALC,";
							aQuery += "JUMSU,";
							// SUGA: when CALC is 0 the chosen JUMSU value is multiplied by GRATE
							// and then by aDanga, with a rounding at each step through MRound.
							// When CALC is 1 it is only multiplied by GRATE and rounded.
							aQuery += "(CASE WHEN CALC = 0 THEN MRound(MRound(JUMSU * GRATE, 0.01, 1) * " + aDanga + ", 10, 1) ";
							aQuery += "ELSE MRound(JUMSU * GRATE, 1, 0) ";
							aQuery += "END) AS SUGA ";
							aQuery += "FROM JSO" + year + " JS ";
							aQuery += "INNER JOIN PATIENT P ";
							aQuery += "ON P.CNO = JS.CNO ";
							aQuery += "INNER JOIN TRO" + year + " TR ";
							aQuery += "ON TR.WNO = JS.WNO ";							
							aQuery += "LEFT OUTER JOIN SUTAKCODEO" + year + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							// The first lateral sets CALC to 0 only when ILJUMSU is positive and,
							// depending on CDGUBUN and SMETHOD, ILJUMSU, JBJUMSU or CGJUMSU is not
							// null; otherwise CALC is 1.
							aQuery += ", LATERAL ( SELECT (CASE WHEN (CDGUBUN = 1) AND (SMETHOD = 2) THEN (CASE WHEN (ILJUMSU > 0) AND (ILJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        WHEN (CDGUBUN = 1) AND (SMETHOD = 3) THEN (CASE WHEN (ILJUMSU > 0) AND (JBJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        ELSE (CASE WHEN (ILJUMSU > 0) AND (CGJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                         ELSE 1 END) ";
							aQuery += "   END) AS CALC ) AS LACALC";
							// The second lateral picks the base value. CALC 0 takes ILJUMSU,
							// JBJUMSU or CGJUMSU by SMETHOD 2, 3 or other. CALC 1 takes ILSUGA,
							// then JBSUGA when it is positive, else CGSUGA.
							aQuery += ", LATERAL ( SELECT (CASE WHEN CALC = 0 THEN (CASE WHEN SMETHOD = 2 THEN ILJUMSU ";
							aQuery += "WHEN SMETHOD = 3 THEN JBJUMSU ";
							aQuery += "ELSE CGJUMSU END) ";
							aQuery += "ELSE  (CASE WHEN SMETHOD = 2 THEN ILSUGA ";
							aQuery += "WHEN (SMETHOD = 3) AND (JBSUGA > 0) THEN JBSUGA ";
							// On PostgreSQL, CGSUGA goes through NULLIF(CGSUGA, '') before the
							// NUMERIC cast, so a blank value becomes NULL instead of failing the
							// cast.
							aQuery += YSRConnect.UsingPostgreSql ? "ELSE CAST(NULLIF(CGSUGA, '') AS NUMERIC) END)" : "ELSE CGSUGA END)";
							aQuery += "END) AS JUMSU) LAJUMSU ";
							// Restricts rows to orders whose TR.USERID belongs to any user sharing
							// the logged-in user's YOYANGNUM.
							aQuery += "WHERE TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
							// The order of the appended fragments does not matter to SQL, but each
							// fragment must start with AND so it can follow the WHERE clause
							// above.
							aQuery += aDuration;
							aQuery += aSubCondi;
							aQuery += aOpdUDept;
							aQuery += aAddVal1;
							aQuery += aAddVal2;
							aQuery += m_SubQuery;
							aQuery += m_DetailQuery;
							aQuery += m_Filter;
							// This UNION ALL joins the outpatient and inpatient halves of the same
							// year. The separator between years is added after the branch.
							aQuery += "UNION ALL ";


							aQuery += "SELECT P.CNO, P.PATIENT, ";
							aQuery += "JS.JSDATE, SUTAK.BUNUPGUBUN, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, ";
							aQuery += "CALC, JUMSU, ";
							aQuery += "(CASE WHEN CALC = 0 THEN MRound(MRound(JUMSU * GRATE, 0.01, 1) * " + aDanga + ", 10, 1) ";
							aQuery += "ELSE MRound(JUMSU * GRATE, 1, 0) ";
							aQuery += "END) AS SUGA ";
							// The inpatient half reaches the patient through ADM (alias A), not
							// through JS.CNO as the outpatient half does.
							aQuery += "FROM JSI" + year + " JS ";
							aQuery += "INNER JOIN ADM A ";
							aQuery += "ON A.ADMNO = JS.ADMNO ";
							aQuery += "INNER JOIN PATIENT P ";
							aQuery += "ON P.CNO = A.CNO ";
							aQuery += "INNER JOIN TRI" + year + " TR ";
							aQuery += "ON TR.WNO = JS.WNO ";
							aQuery += "LEFT OUTER JOIN SUTAKCODEI" + year + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += ", LATERAL ( SELECT    (CASE WHEN (CDGUBUN = 1) AND (SMETHOD = 2) THEN (CASE WHEN (ILJUMSU > 0) AND (ILJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        WHEN (CDGUBUN = 1) AND (SMETHOD = 3) THEN (CASE WHEN (ILJUMSU > 0) AND (JBJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        ELSE (CASE WHEN (ILJUMSU > 0) AND (CGJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                         ELSE 1 END) ";
							aQuery += "   END) AS CALC) AS LACALC";
							aQuery += ", LATERAL ( SELECT (CASE WHEN CALC = 0 THEN (CASE WHEN SMETHOD = 2 THEN ILJUMSU ";
							aQuery += "WHEN SMETHOD = 3 THEN JBJUMSU ";
							aQuery += "ELSE CGJUMSU END) ";
							aQuery += "ELSE  (CASE WHEN SMETHOD = 2 THEN ILSUGA ";
							aQuery += "WHEN (SMETHOD = 3) AND (JBSUGA > 0) THEN JBSUGA ";
							aQuery += YSRConnect.UsingPostgreSql ? "ELSE CAST(NULLIF(CGSUGA, '') AS NUMERIC) END)" : "ELSE CGSUGA END)";
							aQuery += "END) AS JUMSU) AS LAJUMSU ";
							aQuery += "WHERE TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
							aQuery += aDuration;
							// The clinic filter is written for alias JS. Here every "JS" becomes
							// "A", so for example AND JS.JINRYOSIL = 'x' becomes AND A.JINRYOSIL =
							// 'x' and is tested on the ADM row.
							aQuery += aSubCondi.Replace("JS", "A");
							// The department filter is rewritten from ADM to the alias A used in
							// this FROM clause.
							aQuery += aAdmUDept.Replace("ADM", "A");
							aQuery += aAddVal1;
							aQuery += aAddVal2;
							aQuery += m_SubQuery;
							aQuery += m_DetailQuery;
							aQuery += m_Filter;
							#endregion
						}
						else if (m_SubQuery != String.Empty && m_DetailQuery == String.Empty)
						{
							#region
							aQuery += "SELECT JS.JSDATE, SUTAK.BUNUPGUBUN, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, ";
							aQuery += "   CALC, JUMSU, ";
							aQuery += "(CASE WHEN CALC = 0 THEN MRound(MRound(JUMSU * GRATE, 0.01, 1) * " + aDanga + ", 10, 1) ";
							aQuery += "ELSE MRound(JUMSU * GRATE, 1, 0) ";
							aQuery += "END) AS SUGA ";
							aQuery += "FROM JSO" + year + " JS ";
							aQuery += "INNER JOIN TRO" + year + " TR ";
							aQuery += "ON TR.WNO = JS.WNO ";
							aQuery += "LEFT OUTER JOIN SUTAKCODEO" + year + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += ", LATERAL ( SELECT (CASE WHEN (CDGUBUN = 1) AND (SMETHOD = 2) THEN (CASE WHEN (ILJUMSU > 0) AND (ILJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        WHEN (CDGUBUN = 1) AND (SMETHOD = 3) THEN (CASE WHEN (ILJUMSU > 0) AND (JBJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        ELSE (CASE WHEN (ILJUMSU > 0) AND (CGJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                         ELSE 1 END) ";
							aQuery += "   END) AS CALC) AS LACALC";
							aQuery += ", LATERAL ( SELECT (CASE WHEN CALC = 0 THEN (CASE WHEN SMETHOD = 2 THEN ILJUMSU ";
							aQuery += "WHEN SMETHOD = 3 THEN JBJUMSU ";
							aQuery += "ELSE CGJUMSU END) ";
							aQuery += "ELSE  (CASE WHEN SMETHOD = 2 THEN ILSUGA ";
							aQuery += "WHEN (SMETHOD = 3) AND (JBSUGA > 0) THEN JBSUGA ";
							aQuery += YSRConnect.UsingPostgreSql ? "ELSE CAST(NULLIF(CGSUGA, '') AS NUMERIC) END)" : "ELSE CGSUGA END)";
							aQuery += "END) AS JUMSU) AS LAJUMSU ";
							aQuery += "WHERE TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
							aQuery += aDuration;
							aQuery += aSubCondi;
							aQuery += aOpdUDept;
							aQuery += aAddVal1;
							aQuery += aAddVal2;
							aQuery += m_SubQuery;
							aQuery += m_Filter;
							aQuery += "UNION ALL ";


							aQuery += "SELECT JS.JSDATE, SUTAK.BUNUPGUBUN, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, ";
							aQuery += "   CALC, JUMSU, ";
							aQuery += "(CASE WHEN CALC = 0 THEN MRound(MRound(JUMSU * GRATE, 0.01, 1) * " + aDanga + ", 10, 1) ";
							aQuery += "ELSE MRound(JUMSU * GRATE, 1, 0) ";
							aQuery += "END) AS SUGA ";
							aQuery += "FROM JSI" + year + " JS ";
							aQuery += "INNER JOIN ADM A ";
							aQuery += "ON A.ADMNO = JS.ADMNO ";
							aQuery += "INNER JOIN TRI" + year + " TR ";
							aQuery += "ON TR.WNO = JS.WNO ";
							aQuery += "LEFT OUTER JOIN SUTAKCODEI" + year + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += ", LATERAL ( SELECT (CASE WHEN (CDGUBUN = 1) AND (SMETHOD = 2) THEN (CASE WHEN (ILJUMSU > 0) AND (ILJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        WHEN (CDGUBUN = 1) AND (SMETHOD = 3) THEN (CASE WHEN (ILJUMSU > 0) AND (JBJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        ELSE (CASE WHEN (ILJUMSU > 0) AND (CGJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                         ELSE 1 END) ";
							aQuery += "   END) AS CALC) AS LACALC";
							aQuery += ", LATERAL ( SELECT (CASE WHEN CALC = 0 THEN (CASE WHEN SMETHOD = 2 THEN ILJUMSU ";
							aQuery += "WHEN SMETHOD = 3 THEN JBJUMSU ";
							aQuery += "ELSE CGJUMSU END) ";
							aQuery += "ELSE  (CASE WHEN SMETHOD = 2 THEN ILSUGA ";
							aQuery += "WHEN (SMETHOD = 3) AND (JBSUGA > 0) THEN JBSUGA ";
							aQuery += YSRConnect.UsingPostgreSql ? "ELSE CAST(NULLIF(CGSUGA, '') AS NUMERIC) END)" : "ELSE CGSUGA END)";
							aQuery += "END) AS JUMSU) AS LAJUMSU ";
							aQuery += "WHERE TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
							aQuery += aDuration;
							aQuery += aSubCondi.Replace("JS", "A");
							aQuery += aAdmUDept.Replace("ADM", "A");
							aQuery += aAddVal1;
							aQuery += aAddVal2;
							aQuery += m_SubQuery;
							aQuery += m_Filter;
							#endregion
						}
						else if (m_SubQuery == String.Empty && m_DetailQuery == String.Empty)
						{
							#region
							aQuery += "SELECT ";
							// The SELECT list starts with the text YSRTrTable.SetFACECODE returns
							// for the outpatient tables of this year. It must end so that the next
							// column list can follow.
							aQuery += YSRTrTable.SetFACECODE(aSetFACECode, enOutIn.Out, year.ToString());
							aQuery += "TR.TRCODE AS YCODE, TR.CGCODE, TR.WNO, TR.ONO, TR.KNAME AS YNAME, TR.USERID, ";
							aQuery += "SUTAK.BUNUPGUBUN, JS.JSDATE, TR.TRCODE, ";
							aQuery += "TR.TRDOSE, TR.TRDAY, TR.SMETHOD,";
							aQuery += "CALC, JUMSU, ";
							aQuery += "(CASE WHEN CALC = 0 THEN MRound(MRound(JUMSU * GRATE, 0.01, 1) * " + aDanga + ", 10, 1) ";
							aQuery += "ELSE MRound(JUMSU * GRATE, 1, 0) ";
							aQuery += "END) AS SUGA ";
							aQuery += "FROM JSO" + year + " JS ";
							aQuery += "INNER JOIN TRO" + year + " TR ";
							aQuery += "ON TR.WNO = JS.WNO ";
							aQuery += "LEFT OUTER JOIN SUTAKCODEO" + year + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += ", LATERAL ( SELECT (CASE WHEN (CDGUBUN = 1) AND (SMETHOD = 2) THEN (CASE WHEN (ILJUMSU > 0) AND (ILJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        WHEN (CDGUBUN = 1) AND (SMETHOD = 3) THEN (CASE WHEN (ILJUMSU > 0) AND (JBJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        ELSE (CASE WHEN (ILJUMSU > 0) AND (CGJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                         ELSE 1 END) ";
							aQuery += "   END) AS CALC) AS LACALC";
							aQuery += ", LATERAL ( SELECT (CASE WHEN CALC = 0 THEN (CASE WHEN SMETHOD = 2 THEN ILJUMSU ";
							aQuery += "WHEN SMETHOD = 3 THEN JBJUMSU ";
							aQuery += "ELSE CGJUMSU END) ";
							aQuery += "ELSE  (CASE WHEN SMETHOD = 2 THEN ILSUGA ";
							aQuery += "WHEN (SMETHOD = 3) AND (JBSUGA > 0) THEN JBSUGA ";
							aQuery += YSRConnect.UsingPostgreSql ? "ELSE CAST(NULLIF(CGSUGA, '') AS NUMERIC) END)" : "ELSE CGSUGA END)";
							aQuery += "END) AS JUMSU) AS LAJUMSU ";
							aQuery += "WHERE TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
							aQuery += aDuration;
							aQuery += aSubCondi;
							aQuery += aOpdUDept;
							aQuery += aAddVal1;
							aQuery += aAddVal2;
							aQuery += "UNION ALL ";


							aQuery += "SELECT ";
							aQuery += YSRTrTable.SetFACECODE(aSetFACECode, enOutIn.In, year.ToString());
							aQuery += "TR.TRCODE AS YCODE, TR.CGCODE, TR.WNO, TR.ONO, TR.KNAME AS YNAME, TR.USERID, ";
							aQuery += "SUTAK.BUNUPGUBUN, JS.JSDATE, TR.TRCODE, ";
							aQuery += "TR.TRDOSE, TR.TRDAY, TR.SMETHOD, ";
							aQuery += "CALC, JUMSU, ";
							aQuery += "(CASE WHEN CALC = 0 THEN MRound(MRound(JUMSU * GRATE, 0.01, 1) * " + aDanga + ", 10, 1) ";
							aQuery += "ELSE MRound(JUMSU * GRATE, 1, 0) ";
							aQuery += "END) AS SUGA ";
							aQuery += "FROM JSI" + year + " JS ";
							aQuery += "INNER JOIN ADM A ";
							aQuery += "ON A.ADMNO = JS.ADMNO ";
							aQuery += "INNER JOIN TRI" + year + " TR ";
							aQuery += "ON TR.WNO = JS.WNO ";
							aQuery += "LEFT OUTER JOIN SUTAKCODEI" + year + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += ", LATERAL ( SELECT (CASE WHEN (CDGUBUN = 1) AND (SMETHOD = 2) THEN (CASE WHEN (ILJUMSU > 0) AND (ILJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        WHEN (CDGUBUN = 1) AND (SMETHOD = 3) THEN (CASE WHEN (ILJUMSU > 0) AND (JBJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        ELSE (CASE WHEN (ILJUMSU > 0) AND (CGJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                         ELSE 1 END) ";
							aQuery += "   END) AS CALC) AS LACALC";
							aQuery += ", LATERAL ( SELECT (CASE WHEN CALC = 0 THEN (CASE WHEN SMETHOD = 2 THEN ILJUMSU ";
							aQuery += "WHEN SMETHOD = 3 THEN JBJUMSU ";
							aQuery += "ELSE CGJUMSU END) ";
							aQuery += "ELSE  (CASE WHEN SMETHOD = 2 THEN ILSUGA ";
							aQuery += "WHEN (SMETHOD = 3) AND (JBSUGA > 0) THEN JBSUGA ";
							aQuery += YSRConnect.UsingPostgreSql ? "ELSE CAST(NULLIF(CGSUGA, '') AS NUMERIC) END)" : "ELSE CGSUGA END)";
							aQuery += "END) AS JUMSU) AS LAJUMSU ";
							aQuery += "WHERE TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
							aQuery += aDuration;
							aQuery += aSubCondi.Replace("JS", "A");
							aQuery += aAdmUDept.Replace("ADM", "A");
							aQuery += aAddVal1;
							aQuery += aAddVal2;
							#endregion
						}
					}
					else if (m_Condi.OutIn == enOutIn.In)
					{
						if (m_SubQuery != String.Empty && m_DetailQuery != String.Empty)
						{
							#region
							aQuery += "SELECT P.CNO, P.PATIENT, ";
							aQuery += "JS.JSDATE, SUTAK.BUNUPGUBUN, TR.TRDOSE, TR.TRDAY, TR.SMETHOD,";

							aQuery += "CALC, JUMSU, ";
							aQuery += "(CASE WHEN CALC = 0 THEN MRound(MRound(JUMSU * GRATE, 0.01, 1) * " + aDanga + ", 10, 1) ";
							aQuery += "ELSE MRound(JUMSU * GRATE, 1, 0) ";
							aQuery += "END) AS SUGA ";
							aQuery += "FROM JSI" + year + " JS ";
							aQuery += "INNER JOIN ADM A ";
							aQuery += "ON A.ADMNO = JS.ADMNO ";
							aQuery += "INNER JOIN PATIENT P ";
							aQuery += "ON P.CNO = A.CNO ";
							aQuery += "INNER JOIN TRI" + year + " TR ";
							aQuery += "ON TR.WNO = JS.WNO ";
							aQuery += "LEFT OUTER JOIN SUTAKCODEI" + year + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += ", LATERAL ( SELECT (CASE WHEN (CDGUBUN = 1) AND (SMETHOD = 2) THEN (CASE WHEN (ILJUMSU > 0) AND (ILJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        WHEN (CDGUBUN = 1) AND (SMETHOD = 3) THEN (CASE WHEN (ILJUMSU > 0) AND (JBJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        ELSE (CASE WHEN (ILJUMSU > 0) AND (CGJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                         ELSE 1 END) ";
							aQuery += "   END) AS CALC) AS LACALC";
							aQuery += ", LATERAL ( SELECT (CASE WHEN CALC = 0 THEN (CASE WHEN SMETHOD = 2 THEN ILJUMSU ";
							aQuery += "WHEN SMETHOD = 3 THEN JBJUMSU ";
							aQuery += "ELSE CGJUMSU END) ";
							aQuery += "ELSE  (CASE WHEN SMETHOD = 2 THEN ILSUGA ";
							aQuery += "WHEN (SMETHOD = 3) AND (JBSUGA > 0) THEN JBSUGA ";
							aQuery += YSRConnect.UsingPostgreSql ? "ELSE CAST(NULLIF(CGSUGA, '') AS NUMERIC) END)" : "ELSE CGSUGA END)";
							aQuery += "END) AS JUMSU) AS JUMSU ";
							aQuery += "WHERE TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
							aQuery += aDuration;
							aQuery += aSubCondi.Replace("JS", "A");
							aQuery += aAdmUDept.Replace("ADM", "A");
							aQuery += aAddVal1;
							aQuery += aAddVal2;
							aQuery += m_SubQuery;
							aQuery += m_DetailQuery;
							aQuery += m_Filter;
							#endregion
						}
						else if (m_SubQuery != String.Empty && m_DetailQuery == String.Empty)
						{
							#region
							aQuery += "SELECT JS.JSDATE, SUTAK.BUNUPGUBUN, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, ";
							aQuery += "CALC, JUMSU, ";
							aQuery += "(CASE WHEN CALC = 0 THEN MRound(MRound(JUMSU * GRATE, 0.01, 1) * " + aDanga + ", 10, 1) ";
							aQuery += "ELSE MRound(JUMSU * GRATE, 1, 0) ";
							aQuery += "END) AS SUGA ";
							aQuery += "FROM JSI" + year + " JS ";
							aQuery += "INNER JOIN ADM A ";
							aQuery += "ON A.ADMNO = JS.ADMNO ";
							aQuery += "INNER JOIN TRI" + year + " TR ";
							aQuery += "ON TR.WNO = JS.WNO ";
							aQuery += "LEFT OUTER JOIN SUTAKCODEI" + year + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += ", LATERAL ( SELECT (CASE WHEN (CDGUBUN = 1) AND (SMETHOD = 2) THEN (CASE WHEN (ILJUMSU > 0) AND (ILJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        WHEN (CDGUBUN = 1) AND (SMETHOD = 3) THEN (CASE WHEN (ILJUMSU > 0) AND (JBJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        ELSE (CASE WHEN (ILJUMSU > 0) AND (CGJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                         ELSE 1 END) ";
							aQuery += "   END) AS CALC) AS LACALC";
							aQuery += ", LATERAL ( SELECT (CASE WHEN CALC = 0 THEN (CASE WHEN SMETHOD = 2 THEN ILJUMSU ";
							aQuery += "WHEN SMETHOD = 3 THEN JBJUMSU ";
							aQuery += "ELSE CGJUMSU END) ";
							aQuery += "ELSE  (CASE WHEN SMETHOD = 2 THEN ILSUGA ";
							aQuery += "WHEN (SMETHOD = 3) AND (JBSUGA > 0) THEN JBSUGA ";
							aQuery += YSRConnect.UsingPostgreSql ? "ELSE CAST(NULLIF(CGSUGA, '') AS NUMERIC) END)" : "ELSE CGSUGA END)";
							aQuery += "END) AS JUMSU) AS LAJUMSU ";
							aQuery += "WHERE TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
							aQuery += aDuration;
							aQuery += aSubCondi.Replace("JS", "A");
							aQuery += aAdmUDept.Replace("ADM", "A");
							aQuery += aAddVal1;
							aQuery += aAddVal2;
							aQuery += m_SubQuery;
							aQuery += m_Filter;
							#endregion
						}
						else if (m_SubQuery == String.Empty && m_DetailQuery == String.Empty)
						{
							#region
							aQuery += "SELECT ";
							aQuery += YSRTrTable.SetFACECODE(aSetFACECode, enOutIn.In, year.ToString());
							aQuery += "TR.TRCODE AS YCODE, TR.CGCODE, TR.WNO, TR.ONO, TR.KNAME AS YNAME, TR.USERID, ";
							aQuery += "SUTAK.BUNUPGUBUN, JS.JSDATE, TR.TRCODE, ";
							aQuery += "TR.TRDOSE, TR.TRDAY, TR.SMETHOD, ";
							aQuery += "CALC, JUMSU, ";
							aQuery += "(CASE WHEN CALC = 0 THEN MRound(MRound(JUMSU * GRATE, 0.01, 1) * " + aDanga + ", 10, 1) ";
							aQuery += "ELSE MRound(JUMSU * GRATE, 1, 0) ";
							aQuery += "END) AS SUGA ";
							aQuery += "FROM JSI" + year + " JS ";
							aQuery += "INNER JOIN ADM A ";
							aQuery += "ON A.ADMNO = JS.ADMNO ";
							aQuery += "INNER JOIN TRI" + year + " TR ";
							aQuery += "ON TR.WNO = JS.WNO ";
							aQuery += "LEFT OUTER JOIN SUTAKCODEI" + year + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += ", LATERAL ( SELECT (CASE WHEN (CDGUBUN = 1) AND (SMETHOD = 2) THEN (CASE WHEN (ILJUMSU > 0) AND (ILJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        WHEN (CDGUBUN = 1) AND (SMETHOD = 3) THEN (CASE WHEN (ILJUMSU > 0) AND (JBJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                                                              ELSE 1 END) ";
							aQuery += "        ELSE (CASE WHEN (ILJUMSU > 0) AND (CGJUMSU IS NOT NULL) THEN 0 ";
							aQuery += "                                                         ELSE 1 END) ";
							aQuery += "   END) AS CALC) AS LACALC";
							aQuery += ", LATERAL ( SELECT (CASE WHEN CALC = 0 THEN (CASE WHEN SMETHOD = 2 THEN ILJUMSU ";
							aQuery += "WHEN SMETHOD = 3 THEN JBJUMSU ";
							aQuery += "ELSE CGJUMSU END) ";
							aQuery += "ELSE  (CASE WHEN SMETHOD = 2 THEN ILSUGA ";
							aQuery += "WHEN (SMETHOD = 3) AND (JBSUGA > 0) THEN JBSUGA ";
							aQuery += YSRConnect.UsingPostgreSql ? "ELSE CAST(NULLIF(CGSUGA, '') AS NUMERIC) END)" : "ELSE CGSUGA END)";
							aQuery += "END) AS JUMSU) AS LAJUMSU ";
							aQuery += "WHERE TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
							aQuery += aDuration;
							aQuery += aSubCondi.Replace("JS", "A");
							aQuery += aAdmUDept.Replace("ADM", "A");
							aQuery += aAddVal1;
							aQuery += aAddVal2;
							#endregion
						}
					}
					else if (m_SubQuery != String.Empty && m_DetailQuery != String.Empty)
					{
						#region
						aQuery += "SELECT P.CNO, P.PATIENT, ";
						aQuery += "JS.JSDATE, SUTAK.BUNUPGUBUN, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, ";
						aQuery += "CALC, JUMSU, ";
						aQuery += "(CASE WHEN CALC = 0 THEN MRound(MRound(JUMSU * GRATE, 0.01, 1) * " + aDanga + ", 10, 1) ";
						aQuery += "ELSE MRound(JUMSU * GRATE, 1, 0) ";
						aQuery += "END) AS SUGA ";
						aQuery += "FROM JSO" + year + " JS ";
						aQuery += "INNER JOIN PATIENT P ";
						aQuery += "ON P.CNO = JS.CNO ";
						aQuery += "INNER JOIN TRO" + year + " TR ";
						aQuery += "ON TR.WNO = JS.WNO ";
						aQuery += "LEFT OUTER JOIN SUTAKCODEO" + year + " SUTAK ";
						aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
						aQuery += ", LATERAL ( SELECT (CASE WHEN (CDGUBUN = 1) AND (SMETHOD = 2) THEN (CASE WHEN (ILJUMSU > 0) AND (ILJUMSU IS NOT NULL) THEN 0 ";
						aQuery += "                                                                                              ELSE 1 END) ";
						aQuery += "        WHEN (CDGUBUN = 1) AND (SMETHOD = 3) THEN (CASE WHEN (ILJUMSU > 0) AND (JBJUMSU IS NOT NULL) THEN 0 ";
						aQuery += "                                                                                              ELSE 1 END) ";
						aQuery += "        ELSE (CASE WHEN (ILJUMSU > 0) AND (CGJUMSU IS NOT NULL) THEN 0 ";
						aQuery += "                                                         ELSE 1 END) ";
						aQuery += "   END) AS CALC) AS LACALC";
						aQuery += ", LATERAL ( SELECT (CASE WHEN CALC = 0 THEN (CASE WHEN SMETHOD = 2 THEN ILJUMSU ";
						aQuery += "WHEN SMETHOD = 3 THEN JBJUMSU ";
						aQuery += "ELSE CGJUMSU END) ";
						aQuery += "ELSE  (CASE WHEN SMETHOD = 2 THEN ILSUGA ";
						aQuery += "WHEN (SMETHOD = 3) AND (JBSUGA > 0) THEN JBSUGA ";
						aQuery += YSRConnect.UsingPostgreSql ? "ELSE CAST(NULLIF(CGSUGA, '') AS NUMERIC) END)" : "ELSE CGSUGA END)";
						aQuery += "END) AS JUMSU) AS LAJUMSU ";
						aQuery += "WHERE TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						aQuery += aDuration;
						aQuery += aSubCondi;
						aQuery += aOpdUDept;
						aQuery += aAddVal1;
						aQuery += aAddVal2;
						aQuery += m_SubQuery;
						aQuery += m_DetailQuery;
						aQuery += m_Filter;
						#endregion
					}
					else if (m_SubQuery != String.Empty && m_DetailQuery == String.Empty)
					{
						#region
						aQuery += "SELECT JS.JSDATE, SUTAK.BUNUPGUBUN, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, ";
						aQuery += "CALC, JUMSU, ";
						aQuery += "(CASE WHEN CALC = 0 THEN MRound(MRound(JUMSU * GRATE, 0.01, 1) * " + aDanga + ", 10, 1) ";
						aQuery += "ELSE MRound(JUMSU * GRATE, 1, 0) ";
						aQuery += "END) AS SUGA ";
						aQuery += "FROM JSO" + year + " JS ";
						aQuery += "INNER JOIN TRO" + year + " TR ";
						aQuery += "ON TR.WNO = JS.WNO ";
						aQuery += "LEFT OUTER JOIN SUTAKCODEO" + year + " SUTAK ";
						aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
						aQuery += ", LATERAL ( SELECT (CASE WHEN (CDGUBUN = 1) AND (SMETHOD = 2) THEN (CASE WHEN (ILJUMSU > 0) AND (ILJUMSU IS NOT NULL) THEN 0 ";
						aQuery += "                                                                                              ELSE 1 END) ";
						aQuery += "        WHEN (CDGUBUN = 1) AND (SMETHOD = 3) THEN (CASE WHEN (ILJUMSU > 0) AND (JBJUMSU IS NOT NULL) THEN 0 ";
						aQuery += "                                                                                              ELSE 1 END) ";
						aQuery += "        ELSE (CASE WHEN (ILJUMSU > 0) AND (CGJUMSU IS NOT NULL) THEN 0 ";
						aQuery += "                                                         ELSE 1 END) ";
						aQuery += "   END) AS CALC) AS LACALC";
						aQuery += ", LATERAL ( SELECT (CASE WHEN CALC = 0 THEN (CASE WHEN SMETHOD = 2 THEN ILJUMSU ";
						aQuery += "WHEN SMETHOD = 3 THEN JBJUMSU ";
						aQuery += "ELSE CGJUMSU END) ";
						aQuery += "ELSE  (CASE WHEN SMETHOD = 2 THEN ILSUGA ";
						aQuery += "WHEN (SMETHOD = 3) AND (JBSUGA > 0) THEN JBSUGA ";
						aQuery += YSRConnect.UsingPostgreSql ? "ELSE CAST(NULLIF(CGSUGA, '') AS NUMERIC) END)" : "ELSE CGSUGA END)";
						aQuery += "END) AS JUMSU) AS LAJUMSU ";
						aQuery += "WHERE TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						aQuery += aDuration;
						aQuery += aSubCondi;
						aQuery += aOpdUDept;
						aQuery += aAddVal1;
						aQuery += aAddVal2;
						aQuery += m_SubQuery;
						aQuery += m_Filter;
						#endregion
					}
					else if (m_SubQuery == String.Empty && m_DetailQuery == String.Empty)
					{						
						#region
						aQuery += "SELECT ";
						aQuery += YSRTrTable.SetFACECODE(aSetFACECode, enOutIn.Out, year.ToString());
						aQuery += "TR.TRCODE AS YCODE, TR.CGCODE, TR.WNO, TR.ONO, TR.KNAME AS YNAME, TR.USERID, ";
						aQuery += "SUTAK.BUNUPGUBUN, JS.JSDATE, TR.TRCODE, ";
						aQuery += "TR.TRDOSE, TR.TRDAY, TR.SMETHOD, ";
						aQuery += "CALC, JUMSU, ";
						aQuery += "(CASE WHEN CALC = 0 THEN MRound(MRound(JUMSU * GRATE, 0.01, 1) * " + aDanga + ", 10, 1) ";
						aQuery += "ELSE MRound(JUMSU * GRATE, 1, 0) ";
						aQuery += "END) AS SUGA ";
						aQuery += "FROM JSO" + year + " JS ";
						aQuery += "INNER JOIN TRO" + year + " TR ";
						aQuery += "ON TR.WNO = JS.WNO ";
						aQuery += "LEFT OUTER JOIN SUTAKCODEO" + year + " SUTAK ";
						aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
						aQuery += ", LATERAL ( SELECT (CASE WHEN (CDGUBUN = 1) AND (SMETHOD = 2) THEN (CASE WHEN (ILJUMSU > 0) AND (ILJUMSU IS NOT NULL) THEN 0 ";
						aQuery += "                                                                                              ELSE 1 END) ";
						aQuery += "        WHEN (CDGUBUN = 1) AND (SMETHOD = 3) THEN (CASE WHEN (ILJUMSU > 0) AND (JBJUMSU IS NOT NULL) THEN 0 ";
						aQuery += "                                                                                              ELSE 1 END) ";
						aQuery += "        ELSE (CASE WHEN (ILJUMSU > 0) AND (CGJUMSU IS NOT NULL) THEN 0 ";
						aQuery += "                                                         ELSE 1 END) ";
						aQuery += "   END) AS CALC) AS LACALC";
						aQuery += ", LATERAL ( SELECT (CASE WHEN CALC = 0 THEN (CASE WHEN SMETHOD = 2 THEN ILJUMSU ";
						aQuery += "WHEN SMETHOD = 3 THEN JBJUMSU ";
						aQuery += "ELSE CGJUMSU END) ";
						aQuery += "ELSE  (CASE WHEN SMETHOD = 2 THEN ILSUGA ";
						aQuery += "WHEN (SMETHOD = 3) AND (JBSUGA > 0) THEN JBSUGA ";
						aQuery += YSRConnect.UsingPostgreSql ? "ELSE CAST(NULLIF(CGSUGA, '') AS NUMERIC) END)" : "ELSE CGSUGA END)";
						aQuery += "END) AS JUMSU) AS LAJUMSU ";
						aQuery += "WHERE TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						aQuery += aDuration;
						aQuery += aSubCondi;
						aQuery += aOpdUDept;
						aQuery += aAddVal1;
						aQuery += aAddVal2;
						#endregion
					}

					// UNION ALL goes between years only. Appending it after the last year would
					// leave the query ending in UNION ALL before ORDER BY.
					if (year != aEndYear)
					{
						aQuery += "UNION ALL ";
					}
				}

				// The ORDER BY applies to the whole union. CombineQuery1 merges only consecutive
				// rows with equal codes, and CombineQuery2 merges only consecutive equal dates, so
				// both depend on this sort.
				if (m_SubQuery == String.Empty && m_DetailQuery == String.Empty)
				{
					aQuery += "ORDER BY 1,2,3 ";
				}
				else
				{
					aQuery += "ORDER BY 1 ";
				}

				// Both are cleared so that a repeated load rebuilds the rows from empty instead of
				// adding to the previous result.
				m_DataSet.Clear();
				m_JinryoJsDateOrderInfoList.DataTable.Clear();
				
				// The Combine method is chosen by the same two conditions that chose the SQL
				// shape, so each one receives the columns it reads.
				if (m_SubQuery != String.Empty && m_DetailQuery != String.Empty)
				{					
					CombineQuery3(aQuery);
				}
				else if (m_SubQuery != String.Empty && m_DetailQuery == String.Empty)
				{
					CombineQuery2(aQuery);
				}
				else if (m_SubQuery == String.Empty && m_DetailQuery == String.Empty)
				{
					CombineQuery1(aQuery);
				}

				// Column captions are set on the list only after filling and just before reporting
				// success.
				if (m_JinryoJsDateOrderInfoList.Count >= 0)
				{
					m_JinryoJsDateOrderInfoList.SetColsCaption();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Turns summary rows into one output row per consecutive run of equal YCODE, CGCODE and
		/// FACECODE. It tracks each run's date span in BEGINDATE, adds up counts and amounts, and
		/// appends a final "합계" row with the grand totals.
		/// </summary>
		private void CombineQuery1(string aQuery)
		{
			string aYCode = String.Empty;
			string aCGCode = String.Empty;
			string aFaceCode = String.Empty;
			int aRowCount = 0;
			
			double aTotalunit = 0;
			double aTotalmony = 0;

			DataTable aDataTable;
			UBDataRowInfo aUBDataRowInfo;

			double aTmpDays;
			double aTmpMony;
			string[] aTmpArr;

			// Runs the SQL and returns the rows as a DataTable.
			aDataTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
			// BUNUPGUBUN comes from a LEFT OUTER JOIN and can be NULL. It is set to 0 before the
			// Convert.ToInt32 calls below, which would throw on DBNull.
			SetNullBunupGubun(aDataTable);

			for (int i = 0; i < aDataTable.Rows.Count; i++)
			{
				DataRow aDataRow0 = aDataTable.Rows[i];

				// Row filter by AddVal3. When the item prefix is not "09", 원내 drops BUNUPGUBUN 1
				// and 원외 keeps only 1. For "09", 원내 keeps only 0 and 원외 keeps only 2. Any other
				// AddVal3 keeps every row.
				if (aStr != "09")
				{
					if (m_Condi.AddVal3 == "원내")
					{
						if (Convert.ToInt32(aDataRow0["BUNUPGUBUN"]) == 1)
						{
							continue;
						}
					}
					else if (m_Condi.AddVal3 == "원외")
					{
						if (Convert.ToInt32(aDataRow0["BUNUPGUBUN"]) != 1)
						{
							continue;
						}
					}
				}
				else
				{
					if (m_Condi.AddVal3 == "원내")
					{
						if (Convert.ToInt32(aDataRow0["BUNUPGUBUN"]) != 0)
						{
							continue;
						}
					}
					else if (m_Condi.AddVal3 == "원외")
					{
						if (Convert.ToInt32(aDataRow0["BUNUPGUBUN"]) != 2)
						{
							continue;
						}
					}
				}

				// A new output row starts whenever any of the three keys differs from the last
				// kept row. Skipped rows never update the keys because continue comes first.
				if (aYCode != aDataRow0["YCODE"].ToString() ||
					aCGCode != aDataRow0["CGCODE"].ToString() ||
					aFaceCode != aDataRow0["FACECODE"].ToString())
				{
					DataRow aDataRow = this.JinryoJsDateOrderInfoList.DataTable.NewRow();

					aDataRow[JinryoJsDateOrderInfoList.FACECODE.ColumnName] = aDataRow0["FACECODE"].ToString();
					// BEGINDATE holds "start/end" as two short dates joined by '/'. A new run
					// starts with both halves equal to the row's JSDATE.
					aDataRow[JinryoJsDateOrderInfoList.BEGINDATE.ColumnName] = Convert.ToDateTime(aDataRow0["JSDATE"]).ToShortDateString() + "/" + Convert.ToDateTime(aDataRow0["JSDATE"]).ToShortDateString();
					aDataRow[JinryoJsDateOrderInfoList.YCODE.ColumnName] = aDataRow0["YCODE"].ToString();
					aDataRow[JinryoJsDateOrderInfoList.YNAME.ColumnName] = aDataRow0["YNAME"].ToString();
					aDataRow[JinryoJsDateOrderInfoList.CGCODE.ColumnName] = aDataRow0["CGCODE"].ToString();
					aDataRow[JinryoJsDateOrderInfoList.TOTCNT.ColumnName] = "0";
					aDataRow[JinryoJsDateOrderInfoList.TOTAMT.ColumnName] = "0";
					this.JinryoJsDateOrderInfoList.DataTable.Rows.Add(aDataRow);

					aRowCount = aRowCount + 1;
				}

				aTmpDays = 0;
				aTmpMony = 0;

				// Quantity for one order line is TRDAY times TRDOSE. For example, 3 days times
				// dose 2 gives 6.
				aTmpDays = Convert.ToDouble(aDataRow0["TRDAY"]) * Convert.ToDouble(aDataRow0["TRDOSE"]);

				// aRowCount - 1 is the index of the run's row. This works because the totals row
				// is only added after the loop.
				aUBDataRowInfo = this.JinryoJsDateOrderInfoList.GetItem(aRowCount - 1);
				aTmpArr = aUBDataRowInfo.GetValue(JinryoJsDateOrderInfoList.BEGINDATE).Split('/');
				// Widens the stored span. For example, a span S/S and a row dated later become
				// S/later. An earlier row moves the start, and a date inside the span changes
				// nothing.
				if (Convert.ToDateTime(aDataRow0["JSDATE"].ToString()) < Convert.ToDateTime(aTmpArr[0])) // 시작일보다 더 빠르면
				{
					aUBDataRowInfo.SetValue(JinryoJsDateOrderInfoList.BEGINDATE, Convert.ToDateTime(aDataRow0["JSDATE"]).ToShortDateString() + "/"
						+ Convert.ToDateTime(aTmpArr[1]).ToShortDateString());
				}
				else if (Convert.ToDateTime(aDataRow0["JSDATE"].ToString()) > Convert.ToDateTime(aTmpArr[1]))// 종료일보다 더 크면
				{
					aUBDataRowInfo.SetValue(JinryoJsDateOrderInfoList.BEGINDATE, Convert.ToDateTime(aTmpArr[0]).ToShortDateString() + "/"
						+ Convert.ToDateTime(aDataRow0["JSDATE"]).ToShortDateString());
				}

				// Amount is SUGA times TRDAY times TRDOSE. For example, SUGA 1500 with 3 days and
				// dose 2 adds 9000.
				aTmpMony = Convert.ToDouble(aDataRow0["SUGA"]) * Convert.ToDouble(aDataRow0["TRDAY"]) * Convert.ToDouble(aDataRow0["TRDOSE"]);

				// Running sums are kept as strings in the list and converted back to double for
				// each addition.
				aUBDataRowInfo.SetValue(JinryoJsDateOrderInfoList.TOTCNT, Convert.ToString(Convert.ToDouble(aUBDataRowInfo.GetValue(JinryoJsDateOrderInfoList.TOTCNT)) + aTmpDays));
				aUBDataRowInfo.SetValue(JinryoJsDateOrderInfoList.TOTAMT, Convert.ToString(Convert.ToDouble(aUBDataRowInfo.GetValue(JinryoJsDateOrderInfoList.TOTAMT)) + aTmpMony));


				aTotalunit = aTotalunit + aTmpDays;
				aTotalmony = aTotalmony + aTmpMony;

				aYCode = aDataRow0["YCODE"].ToString();
				aCGCode = aDataRow0["CGCODE"].ToString();
				aFaceCode = aDataRow0["FACECODE"].ToString();
			}

			// The grand total is added last, so it sorts after all code rows. Its FACECODE cell
			// carries "합계" and it has no BEGINDATE.
			DataRow aDataRow_0 = this.JinryoJsDateOrderInfoList.DataTable.NewRow();
			aDataRow_0[JinryoJsDateOrderInfoList.FACECODE.ColumnName] = "합계";
			aDataRow_0[JinryoJsDateOrderInfoList.YNAME.ColumnName] = "";
			aDataRow_0[JinryoJsDateOrderInfoList.CGCODE.ColumnName] = "";
			aDataRow_0[JinryoJsDateOrderInfoList.TOTCNT.ColumnName] = aTotalunit;
			aDataRow_0[JinryoJsDateOrderInfoList.TOTAMT.ColumnName] = aTotalmony;
			this.JinryoJsDateOrderInfoList.DataTable.Rows.Add(aDataRow_0);
		}

		/// <summary>
		/// Date level: one output row per consecutive JSDATE. Each row adds up TRDOSE, TRDAY, the
		/// TRDAY×TRDOSE product and the order-line count. A "합계" row at index 0 collects the same
		/// sums over all kept rows.
		/// </summary>
		private void CombineQuery2(string aQuery)
		{
			string aJsDate = String.Empty;
			int aRowCount = 0;

			DataTable aDataTable;
			UBDataRowInfo aUBDataRowInfo;
			UBDataRowInfo aUBDataRowInfo2;
			
			aDataTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

			SetNullBunupGubun(aDataTable);

			DataRow aDataRow_0;
			// The totals row is added before any date rows, so it sits at index 0. That is why
			// date rows are later reached with GetItem(aRowCount) without subtracting 1.
			aDataRow_0 = this.JinryoJsDateOrderInfoList.DataTable.NewRow();

			aDataRow_0[JinryoJsDateOrderInfoList.JSDATE.ColumnName] = "합계";
			aDataRow_0[JinryoJsDateOrderInfoList.USECNT.ColumnName] = "0";
			aDataRow_0[JinryoJsDateOrderInfoList.USEDAY.ColumnName] = "0";
			aDataRow_0[JinryoJsDateOrderInfoList.USEAMT.ColumnName] = "0";
			aDataRow_0[JinryoJsDateOrderInfoList.ORDERCNT.ColumnName] = "0";
			this.JinryoJsDateOrderInfoList.DataTable.Rows.Add(aDataRow_0);

			for (int i = 0; i < aDataTable.Rows.Count; i++)
			{
				DataRow aDataRow0 = aDataTable.Rows[i];

				if (aStr != "09")
				{
					if (m_Condi.AddVal3 == "원내")
					{
						if (Convert.ToInt32(aDataRow0["BUNUPGUBUN"]) == 1)
						{
							continue;
						}
					}
					else if (m_Condi.AddVal3 == "원외")
					{
						if (Convert.ToInt32(aDataRow0["BUNUPGUBUN"]) != 1)
						{
							continue;
						}
					}
				}
				else
				{
					if (m_Condi.AddVal3 == "원내")
					{
						if (Convert.ToInt32(aDataRow0["BUNUPGUBUN"]) != 0)
						{
							continue;
						}
					}
					else if (m_Condi.AddVal3 == "원외")
					{
						if (Convert.ToInt32(aDataRow0["BUNUPGUBUN"]) != 2)
						{
							continue;
						}
					}
				}

				// Groups on the full string form of JSDATE, while the stored value keeps only its
				// first ten characters.
				if (aJsDate != aDataRow0["JSDATE"].ToString())
				{
					DataRow aDataRow = this.JinryoJsDateOrderInfoList.DataTable.NewRow();
					// The date's string form must be at least ten characters long, or Substring
					// throws.
					aDataRow[JinryoJsDateOrderInfoList.JSDATE.ColumnName] = aDataRow0["JSDATE"].ToString().Substring(0, 10);
					aDataRow[JinryoJsDateOrderInfoList.USECNT.ColumnName] = "0";
					aDataRow[JinryoJsDateOrderInfoList.USEDAY.ColumnName] = "0";
					aDataRow[JinryoJsDateOrderInfoList.USEAMT.ColumnName] = "0";
					aDataRow[JinryoJsDateOrderInfoList.ORDERCNT.ColumnName] = "0";
					this.JinryoJsDateOrderInfoList.DataTable.Rows.Add(aDataRow);
					aRowCount = aRowCount + 1;
				}

				double aTmpMony;
				// Named as money, but this is only TRDAY times TRDOSE. For example, dose 2 over 3
				// days adds 6 to USEAMT; SUGA is not used.
				aTmpMony = Convert.ToDouble(aDataRow0["TRDAY"]) * Convert.ToDouble(aDataRow0["TRDOSE"]);
				// The current date row is at index aRowCount because the totals row occupies index
				// 0.
				aUBDataRowInfo = this.JinryoJsDateOrderInfoList.GetItem(aRowCount);
				aUBDataRowInfo2 = this.JinryoJsDateOrderInfoList.GetItem(0);

				double aGrate = Convert.ToDouble(aDataRow0["SUGA"]);
				double aSmethod = Convert.ToDouble(aDataRow0["TRDAY"]);
				double aTrDose = Convert.ToDouble(aDataRow0["TRDOSE"]);

				// Per-date sums. For example, two lines on one date with (dose 2, 3 days) and
				// (dose 1, 5 days) end with USECNT 3, USEDAY 8, USEAMT 11 and ORDERCNT 2.
				aUBDataRowInfo.SetValue(JinryoJsDateOrderInfoList.USECNT, Convert.ToString(Convert.ToDouble(aUBDataRowInfo.GetValue(JinryoJsDateOrderInfoList.USECNT)) + Convert.ToDouble(aDataRow0["TRDOSE"])));
				aUBDataRowInfo.SetValue(JinryoJsDateOrderInfoList.USEDAY, Convert.ToString(Convert.ToDouble(aUBDataRowInfo.GetValue(JinryoJsDateOrderInfoList.USEDAY)) + Convert.ToDouble(aDataRow0["TRDAY"])));
				aUBDataRowInfo.SetValue(JinryoJsDateOrderInfoList.USEAMT, Convert.ToString(Convert.ToDouble(aUBDataRowInfo.GetValue(JinryoJsDateOrderInfoList.USEAMT)) + aTmpMony));
				aUBDataRowInfo.SetValue(JinryoJsDateOrderInfoList.ORDERCNT, Convert.ToString(Convert.ToDouble(aUBDataRowInfo.GetValue(JinryoJsDateOrderInfoList.ORDERCNT)) + 1));

				// The same increments go to the totals row, so after the loop it equals the sum of
				// all date rows.
				aUBDataRowInfo2.SetValue(JinryoJsDateOrderInfoList.USECNT, Convert.ToString(Convert.ToDouble(aUBDataRowInfo2.GetValue(JinryoJsDateOrderInfoList.USECNT)) + Convert.ToDouble(aDataRow0["TRDOSE"])));
				aUBDataRowInfo2.SetValue(JinryoJsDateOrderInfoList.USEDAY, Convert.ToString(Convert.ToDouble(aUBDataRowInfo2.GetValue(JinryoJsDateOrderInfoList.USEDAY)) + Convert.ToDouble(aDataRow0["TRDAY"])));
				aUBDataRowInfo2.SetValue(JinryoJsDateOrderInfoList.USEAMT, Convert.ToString(Convert.ToDouble(aUBDataRowInfo2.GetValue(JinryoJsDateOrderInfoList.USEAMT)) + aTmpMony));
				aUBDataRowInfo2.SetValue(JinryoJsDateOrderInfoList.ORDERCNT, Convert.ToString(Convert.ToDouble(aUBDataRowInfo2.GetValue(JinryoJsDateOrderInfoList.ORDERCNT)) + 1));

				aJsDate = aDataRow0["JSDATE"].ToString();
			}
		}

		/// <summary>
		/// Patient level: every kept source row becomes one output row with its patient, its date
		/// cut to ten characters, and its dose, days and TRDAY×TRDOSE value. Nothing is aggregated
		/// and no totals row is added.
		/// </summary>
		private void CombineQuery3(string aQuery)
		{
			string aJsDate = String.Empty;
			
			DataTable aDataTable;
			
			aDataTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
			SetNullBunupGubun(aDataTable);

			for (int i = 0; i < aDataTable.Rows.Count; i++)
			{
				DataRow aDataRow0 = aDataTable.Rows[i];

				if (aStr != "09")
				{
					if (m_Condi.AddVal3 == "원내")
					{
						if (Convert.ToInt32(aDataRow0["BUNUPGUBUN"]) == 1)
						{
							continue;
						}
					}
					else if (m_Condi.AddVal3 == "원외")
					{
						if (Convert.ToInt32(aDataRow0["BUNUPGUBUN"]) != 1)
						{
							continue;
						}
					}
				}
				else
				{
					if (m_Condi.AddVal3 == "원내")
					{
						if (Convert.ToInt32(aDataRow0["BUNUPGUBUN"]) != 0)
						{
							continue;
						}
					}
					else if (m_Condi.AddVal3 == "원외")
					{
						if (Convert.ToInt32(aDataRow0["BUNUPGUBUN"]) != 2)
						{
							continue;
						}
					}
				}

				// The AddVal3 filter above is the same one the other Combine methods use, so all
				// three levels count the same rows.
				DataRow aDataRow = this.JinryoJsDateOrderInfoList.DataTable.NewRow();
				
				aDataRow[JinryoJsDateOrderInfoList.CNO.ColumnName] = aDataRow0["CNO"].ToString();
				aDataRow[JinryoJsDateOrderInfoList.PATIENT.ColumnName] = aDataRow0["PATIENT"].ToString();
				// The date's string form must be at least ten characters long for this Substring.
				aDataRow[JinryoJsDateOrderInfoList.DJSDATE.ColumnName] = aDataRow0["JSDATE"].ToString().Substring(0, 10);

				double aTmpMony;
				// DUSEAMT gets this product of days and dose, not a SUGA-based amount.
				aTmpMony = Convert.ToDouble(aDataRow0["TRDAY"]) * Convert.ToDouble(aDataRow0["TRDOSE"]);
				
				double aGrate = Convert.ToDouble(aDataRow0["SUGA"]);
				double aSmethod = Convert.ToDouble(aDataRow0["TRDAY"]);
				double aTrDose = Convert.ToDouble(aDataRow0["TRDOSE"]);

				aDataRow[JinryoJsDateOrderInfoList.DUSECNT.ColumnName] = Convert.ToString(aDataRow0["TRDOSE"]);
				aDataRow[JinryoJsDateOrderInfoList.DUSEDAY.ColumnName] = Convert.ToString(aDataRow0["TRDAY"]);
				aDataRow[JinryoJsDateOrderInfoList.DUSEAMT.ColumnName] = Convert.ToString(aTmpMony);
				
				this.JinryoJsDateOrderInfoList.DataTable.Rows.Add(aDataRow);
			}

			return;
		}

		/// <summary>
		/// Replaces NULL BUNUPGUBUN with 0 in place, so rows without a SUTAKCODE match pass the
		/// AddVal3 filter as value 0.
		/// </summary>
		private static void SetNullBunupGubun(DataTable aDataTable)
		{
			foreach (DataRow aRow in aDataTable.Rows)
			{
				if (aRow["BUNUPGUBUN"] == DBNull.Value)
				{
					aRow["BUNUPGUBUN"] = 0;
				}
			}
		}

		/// <summary>
		/// Looks up the GRATE in force on the given date for the user's institution level. It
		/// returns 1 when no row matches, and 0 when the matching row's GRATE is null.
		/// </summary>
		private double GetRate(string AStartDate)
		{
			double ReturnDouble = 1;
			string aQuery = String.Empty;

			OdbcDataReader aDataReader = null;

			// The engine decides the row limit: TOP 1 is written after SELECT here, or limit 1 at
			// the end for PostgreSQL.
			aQuery += "SELECT " + (YSRConnect.UsingPostgreSql ? "coalesce(GRATE, 0) AS GRATE " : "TOP 1 coalesce(GRATE, 0) AS GRATE ");			
			aQuery += "FROM ";
			aQuery += "RATE ";
			aQuery += "WHERE ";
			// Only rows with YHGB = 1 and a start date on or before AStartDate, named "단가",
			// qualify. With ORDER BY SDATE DESC the newest such row is used.
			aQuery += "YHGB = 1 AND SDATE <= " + UBString.QuotedStr(AStartDate) + " ";
			aQuery += "AND GNAME = " + UBString.QuotedStr("단가") + " ";
			// JGUBUN must equal HOSINFO.STEP + 1 for the YOYANGNUM of the logged-in user.
			aQuery += "AND JGUBUN = ( ";
			aQuery += "SELECT STEP + 1 AS STEP FROM HOSINFO ";
			aQuery += "WHERE YOYANGNUM =  (";
			aQuery += "SELECT YOYANGNUM ";
			aQuery += "FROM USERINFO  ";
			aQuery += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")";
			aQuery += ") ";
			aQuery += "ORDER BY SDATE DESC ";
			aQuery += YSRConnect.UsingPostgreSql ? "limit 1 " : String.Empty;

			aDataReader = YSRConnect.YSRExecuteReader(aQuery);

			if (aDataReader.Read())
			{
				ReturnDouble = Convert.ToDouble(aDataReader["GRATE"].ToString());
			}

			// The reader is closed through YSRConnect, whether or not a row was found.
			YSRConnect.CloseYSRExecuteReader();

			return ReturnDouble;
		}
		#endregion
	}
}
