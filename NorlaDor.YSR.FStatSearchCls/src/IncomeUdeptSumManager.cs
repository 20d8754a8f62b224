/*
 * Builds a per-department income summary for a grid. The constructor turns a search condition into
 * SQL fragments. LoadData then builds one query across every year from the start year to the end
 * year, and CombineQuery folds its rows into one summary row per ITEM. Each raw row's UDEPT code
 * decides which of five amount bucket pairs it adds to, and every row also adds to a sixth,
 * overall pair. ExecuteLoad runs the load, binds the resulting table to the C1FlexGrid under a
 * two-row header, and shows each amount or ITEM column only when the column authority table grants
 * it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// Each instance is tied to one condition, grid and filter; ExecuteLoad can be called again to
	/// reload, since LoadData clears the same DataSet and table first.
	/// </summary>
	public class IncomeUdeptSumManager
	{
		/// <summary>
		/// Wraps the table inside m_DataSet; CombineQuery writes summary rows into its DataTable,
		/// and ExecuteLoad binds the grid to it.
		/// </summary>
		private IncomeUdeptSumInfoList m_IncomeUdeptSumInfoList= null;
		private System.Data.DataSet m_DataSet = null;

		/// <summary>
		/// Extra SQL appended verbatim after the other WHERE conditions of every SELECT, so it must
		/// be empty or a fragment that fits there, such as one starting with AND.
		/// </summary>
		private string m_Filter = string.Empty;

		private C1FlexGrid m_Grid = null;

		private YSRStatSearchCondi m_Condi = null;

		/// <summary>
		/// The year range and WHERE fragments are derived once from m_Condi in InitDataValue; later
		/// changes to m_Condi do not reach them. Each year in the range is queried through its own
		/// year-suffixed tables.
		/// </summary>
		int aStartYear = 0;
		int aEndYear = 0;
		string aSubCondi = null;
		string aDuration = null;
		string aUDept = null;

		static private string m_DataSetName = "UdeptSumInfoSet";

		public IncomeUdeptSumManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_Filter = aFilter;

			// Must run after the fields above are set, since it reads m_Condi to build the query
			// fragments.
			InitDataValue();
		}

		public IncomeUdeptSumInfoList IncomeUdeptSumInfoList
		{
			get
			{
				return m_IncomeUdeptSumInfoList;
			}
		}
		public DataSet DataSet
		{
			get
			{
				return m_DataSet;
			}
		}

		/// <summary>
		/// Creates the DataSet and list, then precomputes the shared WHERE fragments. All fragments
		/// use the JS alias; LoadData rewrites them for the ADM SELECT.
		/// </summary>
		private void InitDataValue()
		{
			m_DataSet = new DataSet(m_DataSetName);
			m_IncomeUdeptSumInfoList = new IncomeUdeptSumInfoList(m_DataSet);

			// Only the years are kept here; if the start year is Y and the end year Y+1, LoadData
			// queries the tables suffixed Y and then Y+1.
			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

			// Both date bounds are inclusive and quoted through UBString.QuotedStr; the fragment
			// ends with a space so the next one can follow directly.
			aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
			aDuration = aDuration + "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

			// Selecting all departments adds no condition. Otherwise the compared code is one less
			// than the integer UBString.ConvEnumToInt gives, so a value of 3 produces AND JS.UDEPT
			// = 2.
			if(m_Condi.UDept != enUDept.All)
			{
				aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
			}
			else
			{
				aUDept = string.Empty;
			}

			// m_Condi.Cli picks at most one extra condition against m_Condi.SubValue. It can match
			// a SUBJECT, resolved through PCINFO to PCIDs within the user's YOYANGNUM group. It
			// can also match a single JINRYOSIL or a single DOCTORUID.
			if(m_Condi.Cli == enCli.진료과별)
			{
				aSubCondi = "AND JS.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
				aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
				aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
				aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
			}
			else if(m_Condi.Cli == enCli.진료실별)
			{
				aSubCondi = "AND JS.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else if(m_Condi.Cli == enCli.담당의별)
			{
				aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else
			{
				aSubCondi = string.Empty;
			}
		}
		/// <summary>
		/// Loads the data, then configures the grid and returns the summary table. If LoadData
		/// returns false, the header and visibility setup is skipped and a new empty DataTable is
		/// returned.
		/// </summary>
		public DataTable ExecuteLoad()
		{
			DataTable aReturn = new DataTable();
			DataTable aColumnAuth = new DataTable();

			if(LoadData())
			{
				// Two fixed rows hold the two-level header written below, so data rows start at
				// row 2.
				m_Grid.Rows.Fixed = 2;
				m_Grid.DataSource = this.DataSet;
				m_Grid.DataMember = this.IncomeUdeptSumInfoList.DataTable.TableName;

				// Merging is limited to fixed cells. The identical labels in row 0 merge across
				// each pair of columns, and column 0's label spans both header rows.
				m_Grid.AllowMerging = AllowMergingEnum.FixedOnly;

				m_Grid.Cols[0].AllowMerging = m_Grid.Cols[1].AllowMerging = true;
				m_Grid.Rows[0].AllowMerging = m_Grid.Rows[1].AllowMerging = true;

				for(int i = 0 ; i < 12 ; i++)
				{
					m_Grid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
				}

				// Row 0 names six groups, each spanning two columns; row 1 repeats the same pair
				// of labels under every group.
				m_Grid[0, 0] = m_Grid[1, 0] = "보험/진료과";
				m_Grid[0, 1] = m_Grid[0, 2] = "의료보험";
				m_Grid[0, 3] = m_Grid[0, 4] = "의료보호";
				m_Grid[0, 5] = m_Grid[0, 6] = "자보";
				m_Grid[0, 7] = m_Grid[0, 8] = "산재";
				m_Grid[0, 9] = m_Grid[0,10] = "일반/재해";
				m_Grid[0,11] = m_Grid[0,12] = "총계";

				m_Grid[1, 1] = "총진료비";
				m_Grid[1, 2] = "비급여";
				m_Grid[1, 3] = "총진료비";
				m_Grid[1, 4] = "비급여";
				m_Grid[1, 5] = "총진료비";
				m_Grid[1, 6] = "비급여";
				m_Grid[1, 7] = "총진료비";
				m_Grid[1, 8] = "비급여";
				m_Grid[1, 9] = "총진료비";
				m_Grid[1,10] = "비급여";
				m_Grid[1,11] = "총진료비";
				m_Grid[1,12] = "비급여";

				aReturn = this.IncomeUdeptSumInfoList.DataTable;
				// Column authority rows come from YSRQueryCom.GetColumnAuth for the same condition
				// and are matched by their COL and AUTH fields below.
				aColumnAuth = YSRQueryCom.GetColumnAuth(m_Condi);

				///////////////////////////////////////////////////////////////////////////////////////////
				//view control
				if(aReturn.Columns.Count > 0)
				{
					for(int i = 0 ; i < aReturn.Columns.Count ; i++)
					{
						// Every bound column starts hidden and read-only. Only the twelve amount
						// columns and ITEM can be made visible, so any other column stays hidden.
						DataColumn aColumn = aReturn.Columns[i];
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Visible = false;

						// Amount columns are right-aligned with thousands separators, so 1234567
						// is shown as 1,234,567.
						if( aColumn.ColumnName == IncomeUdeptSumInfoList.BONNGY1.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.BONNGY2.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.BONNGY3.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.BONNGY4.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.BONNGY5.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.BONNGY6.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.TOTJINRYOBI1.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.TOTJINRYOBI2.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.TOTJINRYOBI3.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.TOTJINRYOBI4.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.TOTJINRYOBI5.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.TOTJINRYOBI6.ColumnName)
						{
							m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
							m_Grid.Cols[i].Format = "#,##0";
						}

						// A column becomes visible only when some authority row has AUTH equal to
						// "1" and COL equal to its name; the first match ends the search.
						if(aColumn.ColumnName == IncomeUdeptSumInfoList.BONNGY1.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.BONNGY2.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.BONNGY3.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.BONNGY4.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.BONNGY5.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.BONNGY6.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.TOTJINRYOBI1.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.TOTJINRYOBI2.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.TOTJINRYOBI3.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.TOTJINRYOBI4.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.TOTJINRYOBI5.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.TOTJINRYOBI6.ColumnName |
							aColumn.ColumnName == IncomeUdeptSumInfoList.ITEM.ColumnName)
						{
							for(int j = 0 ; j < aColumnAuth.Rows.Count ; j++)
							{
								DataRow aRow = aColumnAuth.Rows[j];

								if(aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aColumn.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}
				}
				///////////////////////////////////////////////////////////////////////////////////////////
			}

			// The ITEM column is styled whatever LoadData returned.
			m_Grid.Cols[IncomeUdeptSumInfoList.ITEM.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
			m_Grid.Cols[IncomeUdeptSumInfoList.ITEM.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

			return aReturn;
		}

		/// <summary>
		/// Builds one SQL string covering every year in the range, replaces the contents of
		/// m_DataSet with its folded result, and sets the column captions. Starting from null works
		/// because C# string concatenation treats null as empty.
		/// </summary>
		private bool LoadData()
		{
			string aQuery = null;

			if(m_DataSet != null)
			{
				// Each year adds its SELECTs against tables suffixed with that year.
				for(int aYear = aStartYear ; aYear <= aEndYear ; aYear++)
				{
					// m_Condi.OutIn picks the sources. enOutIn.All takes the JSO/TSUNABO SELECT
					// and the ADM/TSUNABI SELECT, joined by UNION ALL. enOutIn.In takes only the
					// ADM one, and any other value only the JSO one.
					if(m_Condi.OutIn == enOutIn.All)
					{
						aQuery += "SELECT ";
						aQuery += "GetSubjectToHan(JS.SUBJECT) AS ITEM, ";
						aQuery += "JS.UDEPT, ";
						// Here the total comes straight from TOTJINRYOBI, while the ADM SELECT
						// sums BONGY and CHUNGGU under the same alias. Both SELECTs return ITEM,
						// UDEPT, TOTJINRYOBI and BONNGY in that order, so UNION ALL lines them up.
						aQuery += "(T.TOTJINRYOBI) AS TOTJINRYOBI, ";
						aQuery += "T.BONNGY ";
						aQuery += "FROM ";
						aQuery += "JSO" + aYear.ToString() + " JS ";
						aQuery += "INNER JOIN TSUNABO" + aYear.ToString() + " T ";
						aQuery += "ON JS.WNO = T.WNO ";
						aQuery += "WHERE ";
						// Only doctors whose USERINFO row has the same YOYANGNUM as m_Condi.UserId
						// are included.
						aQuery += "JS.DOCTORUID IN ( ";
						aQuery += "SELECT ";
						aQuery += "USERID ";
						aQuery += "FROM ";
						aQuery += "USERINFO ";
						aQuery += "WHERE ";
						aQuery += "YOYANGNUM = ( ";
						aQuery += "SELECT ";
						aQuery += "YOYANGNUM ";
						aQuery += "FROM ";
						aQuery += "USERINFO ";
						aQuery += "WHERE ";
						aQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
						aQuery += ") ";
						aQuery += ") ";
						aQuery += aDuration;
						aQuery += aSubCondi;
						aQuery += aUDept;
						aQuery += m_Filter;
						aQuery += "UNION ALL ";
						///////////////////////////////////////////////////////////////////////////////////
						aQuery += "SELECT ";
						aQuery += "GetSubjectToHan(A.SUBJECT) AS ITEM, ";
						aQuery += "A.UDEPT, ";
						aQuery += "(T.BONGY + T.CHUNGGU) AS TOTJINRYOBI, ";
						aQuery += "T.BONNGY ";
						aQuery += "FROM ";
						aQuery += "ADM A ";
						aQuery += "INNER JOIN TSUNABI" + aYear.ToString() + " T ";
						aQuery += "ON A.ADMNO = T.ADMNO ";
						aQuery += "WHERE ";
						aQuery += "A.DOCTORUID IN ( ";
						aQuery += "SELECT ";
						aQuery += "USERID ";
						aQuery += "FROM ";
						aQuery += "USERINFO ";
						aQuery += "WHERE ";
						aQuery += "YOYANGNUM = ( ";
						aQuery += "SELECT ";
						aQuery += "YOYANGNUM ";
						aQuery += "FROM ";
						aQuery += "USERINFO ";
						aQuery += "WHERE ";
						aQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
						aQuery += ") ";
						aQuery += ") ";
						// The shared fragments were written for the JS alias. The date bound moves
						// to T.PAYDATE, and every JS in the sub and department conditions becomes
						// A; for example, AND JS.DOCTORUID becomes AND A.DOCTORUID.
						aQuery += aDuration.Replace("JS.JSDATE", "T.PAYDATE");
						aQuery += aSubCondi.Replace("JS", "A");
						aQuery += aUDept.Replace("JS", "A");
						aQuery += m_Filter;
						///////////////////////////////////////////////////////////////////////////////////
					}
					else if(m_Condi.OutIn == enOutIn.In)
					{
						///////////////////////////////////////////////////////////////////////////////////
						//입원
						aQuery += "SELECT ";
						aQuery += "GetSubjectToHan(A.SUBJECT) AS ITEM, ";
						aQuery += "A.UDEPT, ";
						aQuery += "(T.BONGY + T.CHUNGGU) AS TOTJINRYOBI, ";
						aQuery += "T.BONNGY ";
						aQuery += "FROM ";
						aQuery += "ADM A ";
						aQuery += "INNER JOIN TSUNABI" + aYear.ToString() + " T ";
						aQuery += "ON A.ADMNO = T.ADMNO ";
						aQuery += "WHERE ";
						aQuery += "A.DOCTORUID IN ( ";
						aQuery += "SELECT ";
						aQuery += "USERID ";
						aQuery += "FROM ";
						aQuery += "USERINFO ";
						aQuery += "WHERE ";
						aQuery += "YOYANGNUM = ( ";
						aQuery += "SELECT ";
						aQuery += "YOYANGNUM ";
						aQuery += "FROM ";
						aQuery += "USERINFO ";
						aQuery += "WHERE ";
						aQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
						aQuery += ") ";
						aQuery += ") ";
						// Same alias rewriting as in the enOutIn.All branch, so these rows are
						// bounded by payment date.
						aQuery += aDuration.Replace("JS.JSDATE", "T.PAYDATE");
						aQuery += aSubCondi.Replace("JS", "A");
						aQuery += aUDept.Replace("JS", "A");
						aQuery += m_Filter;
						///////////////////////////////////////////////////////////////////////////////////
					}
					else
					{
						///////////////////////////////////////////////////////////////////////////////////
						aQuery += "SELECT ";
						aQuery += "GetSubjectToHan(JS.SUBJECT) AS ITEM, ";
						aQuery += "JS.UDEPT, ";
						aQuery += "(T.TOTJINRYOBI) AS TOTJINRYOBI, ";
						aQuery += "T.BONNGY ";
						aQuery += "FROM ";
						aQuery += "JSO" + aYear.ToString() + " JS ";
						aQuery += "INNER JOIN TSUNABO" + aYear.ToString() + " T ";
						aQuery += "ON JS.WNO = T.WNO ";
						aQuery += "WHERE ";
						aQuery += "JS.DOCTORUID IN ( ";
						aQuery += "SELECT ";
						aQuery += "USERID ";
						aQuery += "FROM ";
						aQuery += "USERINFO ";
						aQuery += "WHERE ";
						aQuery += "YOYANGNUM = ( ";
						aQuery += "SELECT ";
						aQuery += "YOYANGNUM ";
						aQuery += "FROM ";
						aQuery += "USERINFO ";
						aQuery += "WHERE ";
						aQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
						aQuery += ") ";
						aQuery += ") ";
						aQuery += aDuration;
						aQuery += aSubCondi;
						aQuery += aUDept;
						aQuery += m_Filter;
						///////////////////////////////////////////////////////////////////////////////////
					}

					// UNION ALL goes only between years, so the last year's SELECT is followed
					// directly by ORDER BY.
					if(aYear < aEndYear)
					{
						aQuery += "UNION ALL ";
					}
				}

				// Sorting by the first column, ITEM, makes rows with the same ITEM adjacent, which
				// CombineQuery needs to fold them into one summary row.
				aQuery += "ORDER BY 1 ";

				// Both are cleared so a repeated load replaces rows rather than appending to them.
				m_DataSet.Clear();
				m_IncomeUdeptSumInfoList.DataTable.Clear();

				////////////////////////////////////////////////////////////////////////////
				//치료구분별 합산
				CombineQuery(aQuery);
				////////////////////////////////////////////////////////////////////////////

				if(m_IncomeUdeptSumInfoList.Count >= 0)
				{
					m_IncomeUdeptSumInfoList.SetColsCaption();
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Runs the query and folds consecutive rows with the same ITEM into one summary row. Each
		/// row's TOTJINRYOBI and BONNGY are added into the bucket pair chosen by UDEPT and into the
		/// sixth, overall pair.
		/// </summary>
		private void CombineQuery(string aQuery)
		{
			////////////////////////////////////////////////////////////////////////////
			//치료구분별 합산
			string aItem = string.Empty;
			// aItem holds the ITEM of the previous raw row, and aNo the number of summary rows
			// added so far.
			int aNo = 0;

			DataTable aReturn = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

			for(int i = 0 ; i < aReturn.Rows.Count ; i++)
			{
				DataRow aRow1 = aReturn.Rows[i];
				UBDataRowInfo aItem1;
				System.Data.DataRow pusherow;

				// A row with the same ITEM as the previous one adds into the last summary row
				// instead of creating one. For example, (X, UDEPT 1, 1000, 200) then (X, UDEPT 3,
				// 500, 50) give one row with bucket 1 = 1000/200, bucket 2 = 500/50 and bucket 6 =
				// 1500/250.
				if(aItem == aRow1["ITEM"].ToString())
				{
					// aNo - 1 indexes the summary row added most recently, which belongs to this
					// ITEM because the rows arrive sorted by ITEM.
					aItem1 = this.IncomeUdeptSumInfoList.GetItem(aNo - 1);

					// UDEPT codes map to buckets: 0 and 7 to 5, 1 and 2 to 1, 3 and 4 to 2, 5 to
					// 3, and 6 to 4. Any other code matches no case and only reaches bucket 6.
					switch(aRow1["UDEPT"].ToString())
					{
						case "0":
							// Values are written back as strings, so each addition converts the
							// stored value and the row value to double and stores the sum with
							// Convert.ToString.
							aItem1.SetValue(IncomeUdeptSumInfoList.TOTJINRYOBI5, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.TOTJINRYOBI5)) + Convert.ToDouble(aRow1["TOTJINRYOBI"])));
							aItem1.SetValue(IncomeUdeptSumInfoList.BONNGY5, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.BONNGY5)) + Convert.ToDouble(aRow1["BONNGY"])));
							break;

						/////////////////////////////////////////////////////////////////////////////////
						// 당분간 의료보험 건보, 차상위로만 나온다
						case "1":
							aItem1.SetValue(IncomeUdeptSumInfoList.TOTJINRYOBI1, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.TOTJINRYOBI1)) + Convert.ToDouble(aRow1["TOTJINRYOBI"])));
							aItem1.SetValue(IncomeUdeptSumInfoList.BONNGY1, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.BONNGY1)) + Convert.ToDouble(aRow1["BONNGY"])));
							break;

						case "2":
							aItem1.SetValue(IncomeUdeptSumInfoList.TOTJINRYOBI1, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.TOTJINRYOBI1)) + Convert.ToDouble(aRow1["TOTJINRYOBI"])));
							aItem1.SetValue(IncomeUdeptSumInfoList.BONNGY1, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.BONNGY1)) + Convert.ToDouble(aRow1["BONNGY"])));
							break;
						/////////////////////////////////////////////////////////////////////////////////

						case "3":
							aItem1.SetValue(IncomeUdeptSumInfoList.TOTJINRYOBI2, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.TOTJINRYOBI2)) + Convert.ToDouble(aRow1["TOTJINRYOBI"])));
							aItem1.SetValue(IncomeUdeptSumInfoList.BONNGY2, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.BONNGY2)) + Convert.ToDouble(aRow1["BONNGY"])));
							break;
						case "4":
							aItem1.SetValue(IncomeUdeptSumInfoList.TOTJINRYOBI2, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.TOTJINRYOBI2)) + Convert.ToDouble(aRow1["TOTJINRYOBI"])));
							aItem1.SetValue(IncomeUdeptSumInfoList.BONNGY2, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.BONNGY2)) + Convert.ToDouble(aRow1["BONNGY"])));
							break;
						case "5":
							aItem1.SetValue(IncomeUdeptSumInfoList.TOTJINRYOBI3, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.TOTJINRYOBI3)) + Convert.ToDouble(aRow1["TOTJINRYOBI"])));
							aItem1.SetValue(IncomeUdeptSumInfoList.BONNGY3, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.BONNGY3)) + Convert.ToDouble(aRow1["BONNGY"])));
							break;
						case "6":
							aItem1.SetValue(IncomeUdeptSumInfoList.TOTJINRYOBI4, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.TOTJINRYOBI4)) + Convert.ToDouble(aRow1["TOTJINRYOBI"])));
							aItem1.SetValue(IncomeUdeptSumInfoList.BONNGY4, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.BONNGY4)) + Convert.ToDouble(aRow1["BONNGY"])));
							break;
						case "7":
							aItem1.SetValue(IncomeUdeptSumInfoList.TOTJINRYOBI5, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.TOTJINRYOBI5)) + Convert.ToDouble(aRow1["TOTJINRYOBI"])));
							aItem1.SetValue(IncomeUdeptSumInfoList.BONNGY5, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.BONNGY5)) + Convert.ToDouble(aRow1["BONNGY"])));
							break;
					}

					// Bucket 6 accumulates every row regardless of UDEPT. It equals the sum of
					// buckets 1 to 5 plus any rows with unmatched codes.
					aItem1.SetValue(IncomeUdeptSumInfoList.TOTJINRYOBI6, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.TOTJINRYOBI6)) + Convert.ToDouble(aRow1["TOTJINRYOBI"])));
					aItem1.SetValue(IncomeUdeptSumInfoList.BONNGY6, Convert.ToString(Convert.ToDouble(aItem1.GetValue(IncomeUdeptSumInfoList.BONNGY6)) + Convert.ToDouble(aRow1["BONNGY"])));
				}
				else
				{
					// A new ITEM starts a row with every bucket set to "0", so later additions can
					// convert them. The bucket for this UDEPT is then filled using the same
					// mapping as the switch above.
					pusherow = m_IncomeUdeptSumInfoList.DataTable.NewRow();

					pusherow[IncomeUdeptSumInfoList.ITEM.ColumnName] = aRow1["ITEM"].ToString();

					pusherow[IncomeUdeptSumInfoList.TOTJINRYOBI1.ColumnName] = "0";
					pusherow[IncomeUdeptSumInfoList.BONNGY1.ColumnName] = "0";
					pusherow[IncomeUdeptSumInfoList.TOTJINRYOBI2.ColumnName] = "0";
					pusherow[IncomeUdeptSumInfoList.BONNGY2.ColumnName] = "0";
					pusherow[IncomeUdeptSumInfoList.TOTJINRYOBI3.ColumnName] = "0";
					pusherow[IncomeUdeptSumInfoList.BONNGY3.ColumnName] = "0";
					pusherow[IncomeUdeptSumInfoList.TOTJINRYOBI4.ColumnName] = "0";
					pusherow[IncomeUdeptSumInfoList.BONNGY4.ColumnName] = "0";
					pusherow[IncomeUdeptSumInfoList.TOTJINRYOBI5.ColumnName] = "0";
					pusherow[IncomeUdeptSumInfoList.BONNGY5.ColumnName] = "0";
					pusherow[IncomeUdeptSumInfoList.TOTJINRYOBI6.ColumnName] = "0";
					pusherow[IncomeUdeptSumInfoList.BONNGY6.ColumnName] = "0";

					if(aRow1["UDEPT"].ToString() == "0" | aRow1["UDEPT"].ToString() == "7")
					{
						pusherow[IncomeUdeptSumInfoList.TOTJINRYOBI5.ColumnName] = aRow1["TOTJINRYOBI"].ToString();
						pusherow[IncomeUdeptSumInfoList.BONNGY5.ColumnName] = aRow1["BONNGY"].ToString();
					}
					else if(aRow1["UDEPT"].ToString() == "1" | aRow1["UDEPT"].ToString() == "2")
					{
						pusherow[IncomeUdeptSumInfoList.TOTJINRYOBI1.ColumnName] = aRow1["TOTJINRYOBI"].ToString();
						pusherow[IncomeUdeptSumInfoList.BONNGY1.ColumnName] = aRow1["BONNGY"].ToString();
					}
					else if(aRow1["UDEPT"].ToString() == "3" | aRow1["UDEPT"].ToString() == "4")
					{
						pusherow[IncomeUdeptSumInfoList.TOTJINRYOBI2.ColumnName] = aRow1["TOTJINRYOBI"].ToString();
						pusherow[IncomeUdeptSumInfoList.BONNGY2.ColumnName] = aRow1["BONNGY"].ToString();
					}
					else if(aRow1["UDEPT"].ToString() == "5")
					{
						pusherow[IncomeUdeptSumInfoList.TOTJINRYOBI3.ColumnName] = aRow1["TOTJINRYOBI"].ToString();
						pusherow[IncomeUdeptSumInfoList.BONNGY3.ColumnName] = aRow1["BONNGY"].ToString();
					}
					else if(aRow1["UDEPT"].ToString() == "6")
					{
						pusherow[IncomeUdeptSumInfoList.TOTJINRYOBI4.ColumnName] = aRow1["TOTJINRYOBI"].ToString();
						pusherow[IncomeUdeptSumInfoList.BONNGY4.ColumnName] = aRow1["BONNGY"].ToString();
					}

					// The first row's amounts also seed bucket 6, so it matches the single filled
					// bucket until more rows arrive.
					pusherow[IncomeUdeptSumInfoList.TOTJINRYOBI6.ColumnName] = aRow1["TOTJINRYOBI"].ToString();
					pusherow[IncomeUdeptSumInfoList.BONNGY6.ColumnName] = aRow1["BONNGY"].ToString();

					m_IncomeUdeptSumInfoList.DataTable.Rows.Add(pusherow);

					// Counting added rows keeps aNo - 1 pointing at this row for the next raw row
					// with the same ITEM.
					aNo = aNo + 1;
				}

				// Updated for every raw row so the next iteration compares against it.
				aItem = aRow1["ITEM"].ToString();
			}
		}
	}
}
