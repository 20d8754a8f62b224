/*
 * Loads confirmed-patient statistics into a C1FlexGrid, either as per-day head counts or as
 * patient detail rows. The constructor stores the search condition, the grid and the filter text,
 * and InitDataValue turns the condition into SQL fragments kept in fields. ExecuteLoad or
 * ExecuteLoadSub then calls LoadData. LoadData stitches one SELECT block per year into a UNION ALL
 * query and fills the shared JinryoDefiniteInfoList table, either directly or through the per-date
 * counting of CombineQuery. Both entry points then bind the grid to that table, reveal only the
 * columns the permission table allows, and apply widths from the INI file.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

using NorlaDor.YSR.YSRComClass;

using C1.Win.C1FlexGrid;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// 진료과별 확정환자 관련 클래스
	/// </summary>

	public class JinryoDefiniteManager
	{
		private JinryoDefiniteInfoList	m_JinryoDefiniteInfoList;
		private	DataSet					m_DataSet;
		private C1FlexGrid 		m_Grid;
		private YSRStatSearchCondi	m_Condi;
		/// <summary>
		/// Calendar years of StartDate and EndDate. LoadData queries one yearly table set for each
		/// year in this inclusive range.
		/// </summary>
		private	int				aStartYear;
		private	int				aEndYear;
		/// <summary>
		/// SQL fragments built once by InitDataValue and appended to every yearly SELECT. Each one
		/// begins with AND so it can follow the WHERE conditions directly, or it is empty.
		/// </summary>
		private string 			aSubCondi;
		private string 			aDuration;
		private	string 			aUDept;
		/// <summary>
		/// Selects which rows to show. Empty means summary mode; otherwise InitDataValue rewrites
		/// it into a date equality filter or a single space.
		/// </summary>
		private string			m_SubQuery = string.Empty;
		/// <summary>
		/// Caller-supplied SQL text, appended verbatim after all other conditions in every block.
		/// </summary>
		private string			m_Filter = string.Empty;
		/// <summary>
		/// Name of the DataSet each manager creates; the grid's DataMember is the table name inside
		/// it.
		/// </summary>
		private	static	string			m_DataSetName = "DefiniteInfoSet";

		private string m_IniFile = string.Empty;

		/// <summary>
		/// Leaves m_SubQuery empty, so LoadData takes the per-date counting path through
		/// CombineQuery.
		/// </summary>
		public JinryoDefiniteManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid,
			string aFilter) 
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = string.Empty;
			m_Filter = aFilter;

			InitDataValue();
		}

		/// <summary>
		/// aSubQuery is the text of a summary row, either a string beginning with a yyyy-MM-dd date
		/// or "합계". InitDataValue rewrites it before any query runs.
		/// </summary>
		public JinryoDefiniteManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid,
			string aSubQuery, string aFilter) 
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_Filter = aFilter;
			m_SubQuery = aSubQuery;

			InitDataValue();
		}

		public JinryoDefiniteInfoList JinryoDefiniteInfoList
		{
			get { return m_JinryoDefiniteInfoList; }
		}

		public DataSet DataSet
		{
			get { return m_DataSet; }
		}

		private void InitDataValue()
		{
			// Keeps StartupPath up to and including its last backslash, dropping the final folder.
			// For example, ...\App\Bin becomes ...\App\, and the INI path becomes
			// ...\App\windows\FStat_C.ini.
			int	LastIndex = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);

			m_IniFile = Application.StartupPath.Remove(LastIndex + 1, Application.StartupPath.Length - LastIndex - 1);
			m_IniFile = m_IniFile + "windows\\FStat_C.ini";

			// The info list creates its table inside this DataSet and reads the column order from
			// the INI file, so m_IniFile must already be set here.
			m_DataSet	= new DataSet(m_DataSetName);
			m_JinryoDefiniteInfoList = new JinryoDefiniteInfoList(m_DataSet , m_Condi, m_IniFile);

			// Convert.ToDateTime throws if StartDate or EndDate is not a parseable date string,
			// before any SQL is built.
			aStartYear	= Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear	= Convert.ToDateTime(m_Condi.EndDate).Year;

			// Both bounds are inclusive and are compared against J.JSDATE as quoted strings.
			aDuration	= "AND J.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
			aDuration	= aDuration + "AND J.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

			if (m_Condi.UDept != enUDept.All)
			{
				// The enum's integer value is shifted down by one: if ConvEnumToInt returns 3, the
				// clause is AND J.UDEPT = 2.
				aUDept = "AND J.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept)-1) + " ";
			}
			else 
			{
				aUDept = string.Empty;
			}

			// Chooses the narrowing clause. By department, it is a nested lookup of PCID values
			// whose YOYANGNUM matches the user's and whose SUBJECT equals SubValue. By room or by
			// doctor, it is a direct equality with SubValue. Any other value adds nothing.
			if (m_Condi.Cli == enCli.진료과별) 
			{
				aSubCondi = "AND J.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
				aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
				aSubCondi = aSubCondi + "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
				aSubCondi = aSubCondi + "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
			}
			else if (m_Condi.Cli == enCli.진료실별)
			{
				aSubCondi = "AND J.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else if (m_Condi.Cli == enCli.담당의별)
			{
				aSubCondi = "AND J.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else 
			{
				aSubCondi = string.Empty;
			}

			// A row text is cut to its first 10 characters, the yyyy-MM-dd prefix, for an exact
			// date match; a shorter text throws from Substring. "합계" becomes one space. That adds
			// no condition but differs from the empty string, so LoadData fills detail rows for
			// the whole range instead of counting them.
			if (m_SubQuery != string.Empty && m_SubQuery.Trim() != "합계")
			{
				m_SubQuery = "AND J.JSDATE = " + UBString.QuotedStr(m_SubQuery.Substring(0,10)) + " ";
			}
			else if (m_SubQuery.Trim() == "합계")
			{
				m_SubQuery = " ";
			}

		}

		/// <summary>
		/// Summary view. After LoadData, every grid column is made read-only, given its table
		/// caption and hidden. Only JSDATE and JSCNT are shown again, each only when the permission
		/// table has a row with AUTH "1" and COL equal to that column name. Grid columns are
		/// addressed by the same index as the table columns.
		/// </summary>
		public DataTable ExecuteLoad()
		{
			DataTable ResultTable = new DataTable();
			DataTable AuthTable = new DataTable();

			if (LoadData()) 
			{
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = this.JinryoDefiniteInfoList.DataTable.TableName;

				ResultTable  = this.JinryoDefiniteInfoList.DataTable;
				AuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

				if (ResultTable.Columns.Count  > 0)
				{
					for (int i = 0; i < ResultTable.Columns.Count; i++) 
					{
						DataColumn aColumn = ResultTable.Columns[i];

						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = aColumn.Caption;
						m_Grid.Cols[i].Visible = false;

						if (aColumn.ColumnName	== JinryoDefiniteInfoList.JSDATE.ColumnName ||
							aColumn.ColumnName	== JinryoDefiniteInfoList.JSCNT.ColumnName)
						{
							for (int j = 0; j < AuthTable.Rows.Count; j++)
							{
								DataRow AuthRow = AuthTable.Rows[j];

								if (AuthRow["AUTH"].ToString() == "1" && 
									AuthRow["COL"].ToString() == aColumn.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}
				}
			}

			// This width block runs even when LoadData fails. ResultTable is then a new empty
			// table, and the loop does nothing.
			string aString = string.Empty;
			int	   val = 0;
			StringBuilder sb = new StringBuilder(512);

			// Widths are a space-separated list such as "80 120 60", applied in column order.
			// After the last token, aString is no longer shortened, so that token is reused for
			// every remaining column: with "80 120" and three columns, the widths are 80, 120 and
			// 120. A non-numeric token throws from Convert.ToInt32.
			CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId + "_WIDTH", "NoData", sb, 512, m_IniFile);

			aString = sb.ToString();

			if (aString != "NoData" && aString.Trim()!="") 
			{
				for (int i = 0; i < ResultTable.Columns.Count; i++) 
				{
					int pos = aString.IndexOf(" ", 0, aString.Length);

					if (pos != -1)
					{
						val = Convert.ToInt32(aString.Substring(0, pos));
						aString = aString.Remove(0, pos).Trim();
					}
					else 
					{
						val = Convert.ToInt32(aString);
					}

					m_Grid.Cols[i].Width = val;
				}
			}

			// The JSDATE column is looked up by name, so this highlight and right alignment follow
			// it wherever it sits, whether it is visible or not.
			m_Grid.Cols[JinryoDefiniteInfoList.JSDATE.ColumnName].Style.BackColor = Color.LemonChiffon;
			m_Grid.Cols[JinryoDefiniteInfoList.JSDATE.ColumnName].TextAlign = TextAlignEnum.RightCenter;
			return ResultTable;
		}

		/// <summary>
		/// Detail view. It uses the same binding, read-only and caption steps as ExecuteLoad, but
		/// the permission check covers the patient detail columns plus JSDATE and KNAME, and JSCNT
		/// stays hidden. Here widths are applied only after LoadData succeeds.
		/// </summary>
		public DataTable ExecuteLoadSub()
		{
			DataTable ResultTable = new DataTable();
			DataTable AuthTable = new DataTable();

			if (LoadData()) 
			{
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = this.JinryoDefiniteInfoList.DataTable.TableName;

				ResultTable  = this.JinryoDefiniteInfoList.DataTable;
				AuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

				if (ResultTable.Columns.Count  > 0) 
				{
					for (int i = 0; i < ResultTable.Columns.Count; i++) 
					{
						DataColumn aColumn = ResultTable.Columns[i];

						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = aColumn.Caption;
						m_Grid.Cols[i].Visible = false;

						if (aColumn.ColumnName	== JinryoDefiniteInfoList.CNO.ColumnName ||
							aColumn.ColumnName	== JinryoDefiniteInfoList.PATIENT.ColumnName || 
							aColumn.ColumnName	== JinryoDefiniteInfoList.FATHER.ColumnName || 
							aColumn.ColumnName	== JinryoDefiniteInfoList.PREGI.ColumnName || 
							aColumn.ColumnName	== JinryoDefiniteInfoList.UDEPT.ColumnName || 
							aColumn.ColumnName	== JinryoDefiniteInfoList.TEL.ColumnName || 
							aColumn.ColumnName	== JinryoDefiniteInfoList.LASTVISIT.ColumnName || 
							aColumn.ColumnName	== JinryoDefiniteInfoList.JSDATE.ColumnName ||
							aColumn.ColumnName	== JinryoDefiniteInfoList.KNAME.ColumnName)
						{
							for (int j = 0; j < AuthTable.Rows.Count; j++)
							{
								DataRow AuthRow = AuthTable.Rows[j];

								if (AuthRow["AUTH"].ToString() == "1" && 
									AuthRow["COL"].ToString() == aColumn.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}
				}

				string aString = string.Empty;
				int	   val = 0;
				StringBuilder sb = new StringBuilder(512);

				CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId + "_WIDTH", "NoData", sb, 512, m_IniFile);

				aString = sb.ToString();

				if (aString != "NoData" && aString.Trim()!="") 
				{
					for (int i = 0; i < ResultTable.Columns.Count; i++) 
					{
						int pos = aString.IndexOf(" ", 0, aString.Length);

						if (pos != -1)
						{
							val = Convert.ToInt32(aString.Substring(0, pos));
							aString = aString.Remove(0, pos).Trim();
						}
						else 
						{
							val = Convert.ToInt32(aString);
						}

						m_Grid.Cols[i].Width = val;
					}
				}
			}
			return ResultTable;
		}

		/// <summary>
		/// Builds one SQL string covering every year from aStartYear to aEndYear and fills the
		/// shared table. It returns false when m_DataSet is null. aQuery starts as null, which C#
		/// string concatenation treats as empty.
		/// </summary>
		private	bool LoadData()
		{
			string	aQuery = null;

			if (m_DataSet != null) {

				for (int i = aStartYear; i <= aEndYear; i++) 
				{	
					// Out unions the JSO and JSI tables for the year, In uses only JSI, and any
					// other value uses only JSO. Every block keeps rows with J.GUMJIN = 5, J.UDEPT
					// from 1 to 4, and a doctor whose YOYANGNUM equals that of m_Condi.UserId. It
					// then appends the range, narrowing, insurance, row-date and caller filters in
					// that order.
					if (m_Condi.OutIn == enOutIn.Out) 
					{
						aQuery = aQuery + "SELECT DATEFORMAT (J.JSDATE, 'yyyy-MM-dd') AS JSDATE, P.CNO, P.PATIENT, P.FATHER, ";
						// PREGI is either passed through GetRegiMasking or selected raw, depending
						// on YSRQueryCom.UsingRegiMasking. The alias stays PREGI either way, so
						// the result still matches the table column.
						aQuery = aQuery + (YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ");
						aQuery = aQuery + "GetUDeptToHan(P.UDEPT) AS UDEPT, P.TEL, P.LASTVISIT, D.KNAME  ";
						aQuery = aQuery + "FROM ";
						// Table names are formed by appending the loop year, so each year reads
						// its own table pair.
						aQuery = aQuery + "JSO" + i.ToString() + " J ";
						aQuery = aQuery + "INNER JOIN ";
						aQuery = aQuery + "PATIENT P ";
						aQuery = aQuery + "ON J.CNO = P.CNO ";
						aQuery = aQuery + "LEFT OUTER JOIN DISO" + i.ToString() + " D ON J.WNO = D.WNO AND D.ONO = 0 ";
						aQuery = aQuery + "WHERE J.GUMJIN = 5 ";
						aQuery = aQuery + "AND "; 
						aQuery = aQuery + " J.UDEPT BETWEEN 1 AND 4 ";
						aQuery = aQuery + "AND J.DOCTORUID IN(SELECT USERID FROM USERINFO ";
						aQuery = aQuery + "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						aQuery = aQuery + aDuration;
						aQuery = aQuery + aSubCondi;
						aQuery = aQuery + aUDept;
						aQuery = aQuery + m_SubQuery;
						aQuery = aQuery + m_Filter;

						aQuery = aQuery + "UNION ALL ";
						aQuery = aQuery + "SELECT DATEFORMAT (J.JSDATE, 'yyyy-MM-dd') AS JSDATE, P.CNO, P.PATIENT, P.FATHER, ";
						aQuery = aQuery + (YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ");
						aQuery = aQuery + "GetUDeptToHan(P.UDEPT) AS UDEPT, P.TEL, P.LASTVISIT, D.KNAME ";
						aQuery = aQuery + "FROM ";
						aQuery = aQuery + "JSI" + i.ToString() + " J ";
						aQuery = aQuery + "INNER JOIN ";
						aQuery = aQuery + "PATIENT P ";
						aQuery = aQuery + "ON J.CNO = P.CNO ";
						aQuery = aQuery + "INNER JOIN ";
						aQuery = aQuery + "ADM A ";
						aQuery = aQuery + "ON A.ADMNO = J.ADMNO ";
						aQuery = aQuery + "LEFT OUTER JOIN DISI" + i.ToString() + " D ON J.WNO = D.WNO AND D.ONO = 0 ";
						aQuery = aQuery + "WHERE J.GUMJIN = 5 ";
						aQuery = aQuery + "AND "; 
						aQuery = aQuery + " J.UDEPT BETWEEN 1 AND 4 ";
						aQuery = aQuery + "AND J.DOCTORUID IN(SELECT USERID FROM USERINFO ";
						aQuery = aQuery + "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						aQuery = aQuery + aDuration;
						// In a JSI block, every "J." in the narrowing and insurance fragments
						// becomes "A.", so those filters test the ADM row joined on ADMNO.
						// aDuration stays on J.JSDATE.
						aQuery = aQuery + aSubCondi.Replace("J.", "A.");
						aQuery = aQuery + aUDept.Replace("J.", "A.");
						aQuery = aQuery + m_SubQuery;
						aQuery = aQuery + m_Filter;
					}
						//입원 확정자만 조회
					else if (m_Condi.OutIn == enOutIn.In) 
					{
						aQuery = aQuery + "SELECT DATEFORMAT (J.JSDATE, 'yyyy-MM-dd') AS JSDATE, P.CNO, P.PATIENT, P.FATHER, ";
						aQuery = aQuery + (YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ");
						aQuery = aQuery + "GetUDeptToHan(P.UDEPT) AS UDEPT, P.TEL, P.LASTVISIT, D.KNAME  ";
						aQuery = aQuery + "FROM ";
						aQuery = aQuery + "JSI" + i.ToString() + " J ";
						aQuery = aQuery + "INNER JOIN ";
						aQuery = aQuery + "PATIENT P ";
						aQuery = aQuery + "ON J.CNO = P.CNO ";
						aQuery = aQuery + "INNER JOIN ";
						aQuery = aQuery + "ADM A ";
						aQuery = aQuery + "ON A.ADMNO = J.ADMNO ";
						aQuery = aQuery + "LEFT OUTER JOIN DISI" + i.ToString() + " D ON J.WNO = D.WNO AND D.ONO = 0 ";
						aQuery = aQuery + "WHERE J.GUMJIN = 5 ";
						aQuery = aQuery + "AND "; 
						aQuery = aQuery + " J.UDEPT BETWEEN 1 AND 4 ";
						aQuery = aQuery + "AND J.DOCTORUID IN(SELECT USERID FROM USERINFO ";
						aQuery = aQuery + "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						aQuery = aQuery + aDuration;
						aQuery = aQuery + aSubCondi.Replace("J.", "A.");
						aQuery = aQuery + aUDept.Replace("J.", "A.");
						aQuery = aQuery + m_SubQuery;
						aQuery = aQuery + m_Filter;
					} 
					else
					{
						aQuery = aQuery + "SELECT DATEFORMAT (J.JSDATE, 'yyyy-MM-dd') AS JSDATE, P.CNO, P.PATIENT, P.FATHER, ";
						aQuery = aQuery + (YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ");
						aQuery = aQuery + "GetUDeptToHan(P.UDEPT) AS UDEPT, P.TEL, P.LASTVISIT, D.KNAME  ";
						aQuery = aQuery + "FROM ";
						aQuery = aQuery + "JSO" + i.ToString() + " J ";
						aQuery = aQuery + "INNER JOIN ";
						aQuery = aQuery + "PATIENT P ";
						aQuery = aQuery + "ON J.CNO = P.CNO ";
						aQuery = aQuery + "LEFT OUTER JOIN DISO" + i.ToString() + " D ON J.WNO = D.WNO AND D.ONO = 0 ";
						aQuery = aQuery + "WHERE J.GUMJIN = 5 ";
						aQuery = aQuery + "AND "; 
						aQuery = aQuery + " J.UDEPT BETWEEN 1 AND 4 ";
						aQuery = aQuery + "AND J.DOCTORUID IN(SELECT USERID FROM USERINFO ";
						aQuery = aQuery + "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						aQuery = aQuery + aDuration;
						aQuery = aQuery + aSubCondi;
						aQuery = aQuery + aUDept;
						aQuery = aQuery + m_SubQuery;
						aQuery = aQuery + m_Filter;
					}
					
					// UNION ALL goes only between year blocks. A start year Y and an end year Y+1
					// give two blocks (four under Out) joined by it, with none trailing before
					// ORDER BY.
					if (i != aEndYear) 
					{
						aQuery = aQuery + "UNION ALL ";
					}
				}

				// The first column is JSDATE formatted as yyyy-MM-dd, so sorting its text gives
				// date order. CombineQuery needs that order so equal dates arrive together.
				aQuery = aQuery + "ORDER BY 1 ";

				// Clearing removes rows from earlier loads but keeps the columns SetColInfo
				// defined.
				m_DataSet.Clear();
				m_JinryoDefiniteInfoList.DataTable.Clear();

				// Only the empty m_SubQuery of summary mode counts dates. A date filter, or the
				// single space that stands for "합계", fills raw detail rows.
				if (m_SubQuery == "") 
				{ 
					CombineQuery(aQuery); 
				} 
				else 
				{
					YSRConnect.YSRExecuteFill(aQuery, m_JinryoDefiniteInfoList.DataTable);
				}

				if (m_JinryoDefiniteInfoList.Count >= 0) 
				{ 
					// Captions are reapplied after each fill, so the Execute methods can copy them
					// into the grid headers.
					m_JinryoDefiniteInfoList.SetColsCaption();
					return true; 
				}

				return false;
			}
			
			return false;
		}

		/// <summary>
		/// Collapses rows sorted by JSDATE into one row per distinct date holding its row count,
		/// followed by a "합계" row holding the total. For dates A, A, B, the table gets A with 2, B
		/// with 1 and 합계 with 3. A date that reappeared after a different date would start a second
		/// row, which is why the ORDER BY matters.
		/// </summary>
		private void CombineQuery(string aQuery)
		{
			string	aString = string.Empty;		// 날짜 체크
			int		Count = 0;			// 전체 카운트
			int		OldCount = 0;		// 합계

			DataTable aDataTable2	= YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

			for (int index=0; index<aDataTable2.Rows.Count; index++)
			{
				DataRow aDataRow	= aDataTable2.Rows[index];
				UBDataRowInfo anItem;

				// Count is both the number of date rows added so far and the index of the next
				// one. GetItem(Count) therefore reaches the row just added, and GetItem(Count-1)
				// reaches the current date's row.
				if (aString != aDataRow["JSDATE"].ToString())
				{
					aString = aDataRow["JSDATE"].ToString();

					DataRow aNewRow	= m_JinryoDefiniteInfoList.DataTable.NewRow();
					aNewRow[JinryoSanjungInfoList.JSDATE.ColumnName]	= aString;
					aNewRow[JinryoSanjungInfoList.JSCNT.ColumnName]		= "0";
					m_JinryoDefiniteInfoList.DataTable.Rows.Add(aNewRow);

					anItem = m_JinryoDefiniteInfoList.GetItem(Count);
					
					Count = Count + 1;
				}
				else 
				{
					anItem = m_JinryoDefiniteInfoList.GetItem(Count-1);
				}

				// The count is stored as text and parsed back on each increment.
				anItem.SetValue(JinryoDefiniteInfoList.JSCNT, 
					Convert.ToString(System.Convert.ToInt32(anItem.GetValue(JinryoDefiniteInfoList.JSCNT)) + 1));
				OldCount = OldCount + 1;
			}

			// The total row comes after all date rows. Its JSDATE text "합계" is the value
			// InitDataValue recognises as a request for detail rows over the full range.
			DataRow aFinalRow	= m_JinryoDefiniteInfoList.DataTable.NewRow();
			aFinalRow[JinryoSinjangInfoList.JSDATE.ColumnName]	= "합계";
			aFinalRow[JinryoSinjangInfoList.JSCNT.ColumnName]	= Convert.ToString(OldCount);

			m_JinryoDefiniteInfoList.DataTable.Rows.Add(aFinalRow);
		}
	}
}
