/*
 * Builds a day-by-day report of visits and antibiotic-prescription visits for the date range in a
 * YSRStatSearchCondi and shows it in a C1FlexGrid. The constructor resolves the INI path, creates
 * the DataSet and its JinryoHangInfoList table, and turns the condition into SQL fragments.
 * ExecuteLoad runs LoadData, which pre-fills one row per day plus a total row and fills counts per
 * date through two scalar queries. ExecuteLoad then binds the grid, shows only the columns the
 * authorization table allows and applies saved widths. The fragments are built only in the
 * constructor, so later changes to the condition object do not reach them.
 */
using System;
using System.Data;
using System.Text;
using NorlaDor.YSR.YSRComClass;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;
using System.Drawing;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// JinryoHangManager
	/// </summary>
	public class JinryoHangManager
	{
		#region Variant Info
		private JinryoHangInfoList m_JinryoHangInfoList;
		private DataSet			 m_DataSet;
		/// <summary>
		/// Each manager keeps its own grid and condition.
		/// </summary>
		private C1FlexGrid m_Grid;
		private YSRStatSearchCondi m_Condi;

		/// <summary>
		/// LoadData unions one SELECT per year's JSO/TRO tables, running from aStartYear to
		/// aEndYear.
		/// </summary>
		private int	aStartYear=0, aEndYear=0;
		/// <summary>
		/// Each SQL fragment starts with AND and ends with a space, so it can be appended after a
		/// WHERE clause in any order. aColdDis is used only by GetHangCNT, whose query joins the
		/// DISO table it filters on.
		/// </summary>
		private string	aDuration = string.Empty,aUDept=string.Empty, aSubCondi=string.Empty, aColdDis=string.Empty;
		private string	m_Filter = string.Empty;
		private static string	m_DataSetName = "CgJinryobiInfoSet";
		
		private string m_IniFile = string.Empty;
		#endregion
		
		#region Constructor
		public JinryoHangManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_Filter = string.Empty;

			InitDataValue();
		}
		#endregion
		#region Property
		public JinryoHangInfoList JinryoHangInfoList
		{
			get 
			{
				return m_JinryoHangInfoList;
			}
		}

		public DataSet	DataSet
		{
			get 
			{
				return m_DataSet;
			}
		}
		#endregion

		/// <summary>
		/// InitDataValue
		/// </summary>
		private void InitDataValue()
		{ 
			// The INI file sits in a windows folder under the parent of the startup directory. For
			// a startup path C:\App\bin the last backslash is at index 6, Remove keeps C:\App\,
			// and the result is C:\App\windows\FStat_C.ini.
			int iindex = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);  
			m_IniFile = Application.StartupPath.Remove(iindex+1,Application.StartupPath.Length-(iindex+1));
			m_IniFile += "windows\\FStat_C.ini";

			m_DataSet		 = new DataSet(m_DataSetName); 
			// m_IniFile must be set before this line, because the table constructor reads the
			// column order from that file.
			m_JinryoHangInfoList = new JinryoHangInfoList(m_DataSet, m_Condi, m_IniFile);

			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear	= Convert.ToDateTime(m_Condi.EndDate).Year;

			// Both bounds are inclusive. Only the date-list query uses this range; the per-date
			// count queries match one JSDATE instead.
			aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate).ToString() + " ";
			aDuration += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate).ToString() + " ";

			switch (m_Condi.UDept)
			{
				case enUDept.All:
					aUDept = string.Empty;
					break;
				default:
					// The enum value is shifted down by one to match the stored UDEPT code;
					// enUDept.All adds no department filter.
					aUDept = "AND JS.UDEPT = " + System.Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
					break;
			}

			// enCli selects the extra scope: all rows, a nested PCINFO/USERINFO lookup keyed by
			// UserId and SubValue, one JINRYOSIL, or one JS.DOCTORUID. Unlisted values add no
			// filter, like All.
			switch(m_Condi.Cli)
			{
				case enCli.All:
                    aSubCondi = string.Empty;
					break;
                case enCli.진료과별:
					aSubCondi  = "AND JINRYOSIL IN (SELECT PCID FROM PCINFO ";
					aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
					aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
					aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
					break;
				case enCli.진료실별:
					aSubCondi = "AND JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue) + " ";
					break;
				case enCli.담당의별:
					aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue) + " ";
					break;
				default:
					aSubCondi = string.Empty;
					break;
			}

			// When SubCkb is set, the antibiotic count keeps only visits with a DISO.SCODE
			// matching one of the listed prefixes.
			if (m_Condi.SubCkb == true)
                aColdDis = " AND (DISO.SCODE LIKE 'J00%' OR DISO.SCODE LIKE 'J01%' OR DISO.SCODE LIKE 'J02%' OR DISO.SCODE LIKE 'J03%' OR DISO.SCODE LIKE 'J04%' OR DISO.SCODE LIKE 'J05%' OR DISO.SCODE LIKE 'J06%' )";
            else
				aColdDis = string.Empty;
		}

		/// <summary>
		/// ExecuteLoad
		/// </summary>
		/// <returns></returns>
		public DataTable ExecuteLoad()
		{
			DataTable hDataTable = new DataTable();
			DataTable aDt = new DataTable();

			if (LoadData())
			{
				m_Grid.DataSource = this.DataSet;
				m_Grid.DataMember = this.JinryoHangInfoList.DataTable.TableName;

				hDataTable = this.JinryoHangInfoList.DataTable; 
				aDt = YSRQueryCom.GetColumnAuth(m_Condi);

				if (hDataTable.Columns.Count > 0)
				{
					for (int iCount = 0; iCount < hDataTable.Columns.Count; iCount++)
					{
						DataColumn dc = hDataTable.Columns[iCount];
						// Every column starts read-only and hidden and takes its caption from
						// SetColsCaption. Only the four known columns can then be shown again.
						m_Grid.Cols[iCount].AllowEditing = false;
						m_Grid.Cols[iCount].Caption = dc.Caption;
						m_Grid.Cols[iCount].Visible = false;

						// 권한에 따른 컬럼 처리
						if (dc.ColumnName == JinryoHangInfoList.JSDATE.ColumnName | 
							dc.ColumnName == JinryoHangInfoList.JSCNT.ColumnName | 
							dc.ColumnName == JinryoHangInfoList.HANGCNT.ColumnName | 
							dc.ColumnName == JinryoHangInfoList.HANGRATE.ColumnName)
						{
							// A column becomes visible only when GetColumnAuth returns a row with
							// AUTH "1" and COL equal to its name.
							for (int jCount = 0; jCount < aDt.Rows.Count; jCount ++)
							{
								DataRow dr = aDt.Rows[jCount];
								if (dr["AUTH"].ToString() == "1" && dr["COL"].ToString() == dc.ColumnName)
								{
									m_Grid.Cols[iCount].Visible = true;
									break;
								}
							}
						}	
					}
				}
			}
			string sValue = string.Empty;
			int	tmpValue = 0;

			System.Text.StringBuilder iniStr = new System.Text.StringBuilder(512);
			// Widths come from key <StatId>_WIDTH in section OneGrid as space-separated integers
			// applied in column order. The default "NoData" marks a missing key.
			CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", iniStr, 512, m_IniFile); 
			sValue = iniStr.ToString(); 
            
			if (sValue != "NoData" && sValue.Trim() != "")
			{
				for (int iCount = 0; iCount < hDataTable.Columns.Count; iCount++)
				{ 
					try
					{
						// The last token is never removed, so every remaining column reuses it.
						// For example, "80 60" over four columns gives widths 80, 60, 60, 60.
						int iPosition = sValue.IndexOf(" ", 0, sValue.Length);
						if (iPosition != -1)
						{
							tmpValue = System.Convert.ToInt32(sValue.Substring(0, iPosition));
							sValue = sValue.Remove(0, iPosition).Trim();
						}
						else
						{
							tmpValue = System.Convert.ToInt32(sValue);
						}
					
						m_Grid.Cols[iCount].Width = tmpValue;
					}
					catch
					{
					}
				}
			}

			// The column is looked up by name, so the highlight and centering follow the date
			// column wherever the saved order placed it.
			m_Grid.Cols[JinryoHangInfoList.JSDATE.ColumnName].Style.BackColor = Color.LemonChiffon;
			m_Grid.Cols[JinryoHangInfoList.JSDATE.ColumnName].TextAlign = TextAlignEnum.CenterCenter;  
            
			return  hDataTable;
		}
 
		/// <summary>
		/// LoadData
		/// </summary>
		/// <returns></returns>
		private bool LoadData()
		{
			string Query;
			
			Query = null;
			// There is one SELECT per calendar year because the JSO and TRO tables are named per
			// year; a range spanning two years gives two SELECTs joined by one UNION ALL. Query
			// starts as null, which C# concatenation treats as empty.
			for (int iCount = aStartYear; iCount <= aEndYear; iCount++)
			{ 
				Query += "SELECT JSDATE ";
				Query = Query + "FROM JSO" + iCount.ToString() + " JS, TRO" + iCount.ToString() + " TR ";
				Query += "WHERE JS.WNO = TR.WNO ";
				Query += aDuration; 
				Query += aUDept;
				Query += aSubCondi;
				Query += "GROUP BY JSDATE ";

				if (iCount != aEndYear)
					Query += "UNION ALL ";
			}

			Query += "ORDER BY 1 ";

			m_DataSet.Clear();
			m_JinryoHangInfoList.DataTable.Clear();

			CombineQuery(Query);

			if (m_JinryoHangInfoList.Count >= 0)
			{ 
				m_JinryoHangInfoList.SetColsCaption();
				return true;
			}

			return false;
		}

		/// <summary>
		/// CombineQuery
		/// </summary>
		/// <param name="aQuery"></param>
		private void CombineQuery(string aQuery)
		{
			// The rows must exist before any GetItem call, because results are written into the
			// pre-filled rows by day offset.
			SetDataRow();
			// Only dates with at least one joined JSO/TRO row come back. Days with none keep the
			// zeros SetDataRow wrote.
			DataTable adt = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
			string	jscnt, hangcnt, hangrate;
			TimeSpan diff1;

			diff1  = System.Convert.ToDateTime(m_Condi.EndDate).Subtract(System.Convert.ToDateTime(m_Condi.StartDate));
			// The total row sits right after the last day. For a three-day range diff1.Days is 2,
			// the days are offsets 0 to 2, and the total is offset 3.
			UBDataRowInfo ubd = m_JinryoHangInfoList.GetItem(diff1.Days + 1);
			
			for (int iCount = 0; iCount < adt.Rows.Count; iCount++)
			{
				DataRow	dr = adt.Rows[iCount];

				TimeSpan	diff2 = System.Convert.ToDateTime(dr["JSDATE"]).Subtract(System.Convert.ToDateTime(m_Condi.StartDate));
				jscnt		= this.GetJSCNT(System.Convert.ToDateTime(dr["JSDATE"]));
				hangcnt		= this.GetHangCNT(System.Convert.ToDateTime(dr["JSDATE"]));
				UBDataRowInfo ubdr  = m_JinryoHangInfoList.GetItem(diff2.Days);
				// The rate is hangcnt / jscnt * 100, passed to UBMath.MRound. For 3 of 12 visits,
				// the value before MRound is 25.
				hangrate	= System.Convert.ToString(UBMath.MRound((System.Convert.ToDouble(hangcnt) / System.Convert.ToDouble(jscnt) * 100) , 0.01, 1)); 

				ubdr.SetValue(JinryoHangInfoList.JSCNT,jscnt);
				ubdr.SetValue(JinryoHangInfoList.HANGCNT,hangcnt);
				ubdr.SetValue(JinryoHangInfoList.HANGRATE,hangrate);

				// The total row accumulates by reading its stored count back as a double, adding
				// this date's count and storing the sum as a string.
				ubd.SetValue(JinryoHangInfoList.JSCNT, System.Convert.ToString(System.Convert.ToDouble(ubd.GetValue(JinryoHangInfoList.JSCNT))+System.Convert.ToDouble(jscnt)));
				ubd.SetValue(JinryoHangInfoList.HANGCNT, System.Convert.ToString(System.Convert.ToDouble(ubd.GetValue(JinryoHangInfoList.HANGCNT))+System.Convert.ToDouble(hangcnt)));	
			}
			// The total rate comes from the summed counts, not an average of daily rates. A zero
			// antibiotic total gives "0".
			if ( System.Convert.ToDouble(ubd.GetValue(JinryoHangInfoList.HANGCNT)) != 0)
				hangrate	= System.Convert.ToString(UBMath.MRound((System.Convert.ToDouble(ubd.GetValue(JinryoHangInfoList.HANGCNT)) / System.Convert.ToDouble(ubd.GetValue(JinryoHangInfoList.JSCNT)) * 100) , 0.01, 1));
			else
				hangrate	= "0";
			ubd.SetValue(JinryoHangInfoList.HANGRATE, hangrate);
		}

		/// <summary>
		/// Set DataRow
		/// </summary>
		private void SetDataRow()
		{
			TimeSpan diff;

			DateTime adt = System.Convert.ToDateTime(m_Condi.EndDate);
			diff  = adt.Subtract(System.Convert.ToDateTime(m_Condi.StartDate));

			// The inclusive bound adds diff.Days + 2 rows: one per day from StartDate to EndDate,
			// then the total row labelled "합계".
			for (int iCount = 0; iCount <= diff.Days + 1; iCount++)
			{
				DataRow dr = m_JinryoHangInfoList.DataTable.NewRow();
 
				if (iCount == (diff.Days + 1) )
					dr[JinryoHangInfoList.JSDATE.ColumnName]	= "합계";
				else
					dr[JinryoHangInfoList.JSDATE.ColumnName]	=  System.Convert.ToDateTime(m_Condi.StartDate).AddDays(iCount).ToShortDateString();

				// The counts start as "0" strings, which the Double columns convert, so days
				// without visits show zero.
				dr[JinryoHangInfoList.JSCNT.ColumnName]	= "0";
				dr[JinryoHangInfoList.HANGCNT.ColumnName]	= "0";
				dr[JinryoHangInfoList.HANGRATE.ColumnName]	= "0";

				m_JinryoHangInfoList.DataTable.Rows.Add(dr);
			}
		}

		/// <summary>
		/// GetJSCNT
		/// </summary>
		/// <param name="aJsDate"></param>
		/// <returns></returns>
		private string GetJSCNT(DateTime aJsDate)
		{ 
			string Query = string.Empty; 

			// Counts the rows of the date's own year table for that single date, under the same
			// department and scope filters as the date list.
			Query  = "SELECT COUNT(*) AS JSCNT "; 
			Query += "FROM JSO" + aJsDate.Year.ToString() + " JS ";
			Query += "WHERE JS.JSDATE = " + UBString.QuotedStr(aJsDate.ToShortDateString()) + " ";   
			Query += aUDept;
			Query += aSubCondi;

			return YSRConnect.YSRExecuteScalar(Query); 
		}

		/// <summary>
		/// GetHangCNT
		/// </summary>
		/// <param name="aJsDate"></param>
		/// <returns></returns>
		private string GetHangCNT(DateTime aJsDate)
		{ 
			string Query = string.Empty; 

			Query  = "SELECT COUNT(*) FROM ";
			// The inner query groups by TR.WNO so each visit counts once, even when the outer join
			// to DISO returns one row per diagnosis.
			Query = Query + "(SELECT TR.WNO FROM JSO" + aJsDate.Year.ToString() + " JS, TRO" + aJsDate.Year.ToString() + " TR  ";
			Query = Query + "Left OUTER JOIN DISO" + aJsDate.Year.ToString() + " DISO ON TR.WNO= DISO.WNO ";
            // Only treatment rows whose EFFECT is one of the listed codes qualify.
            Query += "WHERE TR.EFFECT IN('611','612','613','614','615','618','619','621','625','629')  AND TR.WNO = JS.WNO ";
			Query = Query + "AND JS.JSDATE = " + UBString.QuotedStr(aJsDate.ToShortDateString()) + " ";
			Query += aUDept;
			Query += aSubCondi;
            Query += aColdDis;
            Query += "GROUP BY TR.WNO) B ";

			return YSRConnect.YSRExecuteScalar(Query);
		} 
	}
}
