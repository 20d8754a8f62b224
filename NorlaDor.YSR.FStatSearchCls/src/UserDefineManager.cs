/*
 * Builds and runs SQL for the order codes of one user-defined statistics item. The SQL covers the
 * per-year outpatient (JSO/TRO/SUTAKCODEO) and inpatient (JSI/TRI/SUTAKCODEI) tables, aggregates
 * the rows in memory and binds the result to a C1FlexGrid. The sub and detail query arguments pick
 * one of three modes. With neither, rows are grouped per code (CombineQuery1, shown by
 * ExecuteLoad). With only a sub query, rows are grouped per treatment date (CombineQuery2,
 * ExecuteLoadSub). With both, there is one row per order line with patient fields (CombineQuery3,
 * ExecuteLoadDetail). InitDataValue, run by every constructor, turns the search condition into SQL
 * fragments and rewrites the caller's sub and detail values into WHERE text before any query is
 * built. Each ExecuteLoad* method calls LoadData, shows only the columns granted by the
 * column-authority table and applies column widths saved in an INI file.
 */
using System;
using System.Data;
using System.Windows.Forms;

using NorlaDor.YSR.YSRComClass;
using C1.Win.C1FlexGrid;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// Holds all query state from construction on; each ExecuteLoad* call reruns LoadData, which
	/// clears the previous rows before filling again.
	/// </summary>
	public class UserDefineManager
	{
		#region. 전역변수 ...
		
		/// <summary>
		/// Owns the output DataTable inside m_DataSet; the CombineQuery methods add rows to it and
		/// the grid is bound to it by table name.
		/// </summary>
		private UserDefineInfoList m_UserDefineInfoList; 

		/// <summary>
		/// Created once in InitDataValue under the name in m_DataSetName; LoadData clears it before
		/// every fill, so repeated calls replace rows rather than append them.
		/// </summary>
		private DataSet m_DataSet;
		
		private C1FlexGrid m_Grid;
		private YSRStatSearchCondi m_Condi;
		
		/// <summary>
		/// On input this is empty, "합계" or a '|'-separated code key; InitDataValue replaces it with
		/// SQL text, and being non-empty afterwards selects the per-date or detail mode.
		/// </summary>
		private string m_SubQuery = string.Empty;
		/// <summary>
		/// Appended only in the per-date and detail modes; InitDataValue clears it for any specific
		/// code key or any detail value, so it survives only in per-date mode with the key "합계".
		/// </summary>
		private string m_Filter = string.Empty;

		/// <summary>
		/// Inclusive year range taken from the condition dates; LoadData emits one SELECT group per
		/// year because the tables carry a year suffix, e.g. JSO2023.
		/// </summary>
		private int aStartYear;
		private int aEndYear;
		/// <summary>
		/// Clinic filter written against the JS alias; inpatient parts rewrite JS to A so it
		/// applies to ADM.
		/// </summary>
		private string aSubCondi;
		/// <summary>
		/// JSDATE range condition; unlike the clinic and department filters, it keeps the JS alias
		/// in every branch, including inpatient ones.
		/// </summary>
		private string aDuration;
		/// <summary>
		/// Department filter on JS.UDEPT, or empty when all departments are selected.
		/// </summary>
		private string aUDept;
		/// <summary>
		/// Limits TR.TRCODE to the codes registered for the selected item; appended in every branch
		/// of every mode.
		/// </summary>
		private string aAddVal1;
		
		/// <summary>
		/// On input a date string or "합계"; InitDataValue rewrites it into a JSDATE clause. Only
		/// when both it and m_SubQuery are non-empty does LoadData take the detail branch.
		/// </summary>
		private string m_DetailQuery  = string.Empty;
		private string aSetFACECode;  
		/// <summary>
		/// Set at the end of InitDataValue; ExecuteLoad uses it to choose whether FACECODE or YCODE
		/// is the shown and tinted code column.
		/// </summary>
		private bool aIsExistFACECodeInBaseCode;	

		/// <summary>
		/// Static, so every instance names its DataSet the same way.
		/// </summary>
		private static string m_DataSetName = "JsDateOrderInfoSet";
		/// <summary>
		/// Path of FStat_C.ini, built in InitDataValue; it is read for column widths and passed to
		/// UserDefineInfoList.
		/// </summary>
		private string m_IniFile = string.Empty;
		
        #endregion

		#region. Constructor
		/// <summary>
		/// Summary-mode constructor: the sub and detail queries stay empty, so LoadData groups rows
		/// per code for ExecuteLoad. m_Filter starts empty, and the summary query never appends it.
		/// </summary>
		public UserDefineManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = string.Empty;
			m_DetailQuery = string.Empty;
			m_Filter = string.Empty;

			// Must run last, because it reads m_Condi and rewrites m_SubQuery, m_DetailQuery and
			// m_Filter set just above.
			InitDataValue();
		}

        /// <summary>
        /// Per-date constructor: a non-empty aSubQuery (a code key or "합계") makes LoadData group
        /// rows by treatment date for ExecuteLoadSub.
        /// </summary>
        public UserDefineManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = aSubQuery;
			m_DetailQuery = string.Empty;
			m_Filter = aFilter;

			InitDataValue();
		}

		/// <summary>
		/// Detail constructor: aSubQuery and aDatailQuery both non-empty make LoadData take the
		/// patient-level branch used by ExecuteLoadDetail.
		/// </summary>
		public UserDefineManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aDatailQuery, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = aSubQuery;
			m_DetailQuery = aDatailQuery;
			m_Filter = aFilter;

			InitDataValue();
		}
        #endregion
		
		#region. ExecuteLoad ...
		/// <summary>
		/// Loads the per-code summary, binds the grid and styles it. Grid column i is configured
		/// from DataTable column i, so the grid's columns must line up with the table's. Returns
		/// the filled table, or a new empty table when LoadData returns false.
		/// </summary>
		public DataTable ExecuteLoad()
		{
			DataTable tmpData = new DataTable();
			DataTable tmpGrant = new DataTable();
			
			if(LoadData() == true)
			{
				// The binding comes before the loop, which indexes m_Grid.Cols by the table's
				// column positions.
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = this.UserDefineInfoList.DataTable.TableName;

				tmpData = this.UserDefineInfoList.DataTable;
				
				// Each row names a column in COL and a permission in AUTH; a column is shown only
				// when some row names it with AUTH "1".
				tmpGrant = YSRQueryCom.GetColumnAuth(m_Condi);

				if(tmpData.Columns.Count > 0)
				{
					for(int i = 0; i < tmpData.Columns.Count; i++)
					{
						DataColumn tmpCol = tmpData.Columns[i];
						
						(m_Grid.Cols[i]).AllowEditing = false;
						m_Grid.Cols[i].Caption = tmpCol.Caption;
						(m_Grid.Cols[i]).Visible = false;

						// Amounts are right aligned with thousands grouping, e.g. 1234567 shows as
						// 1,234,567.
						if(tmpCol.ColumnName == UserDefineInfoList.TOTAMT.ColumnName)
						{
							(m_Grid.Cols[i]).TextAlign = TextAlignEnum.RightCenter;
							(m_Grid.Cols[i]).Format = "#,##0";
						}

						// Only these five columns can become visible; every other column, such as
						// BEGINDATE and CGCODE, stays hidden.
						if(tmpCol.ColumnName == UserDefineInfoList.FACECODE.ColumnName | tmpCol.ColumnName == UserDefineInfoList.YNAME.ColumnName | tmpCol.ColumnName == UserDefineInfoList.TOTCNT.ColumnName |
							tmpCol.ColumnName == UserDefineInfoList.TOTAMT.ColumnName | tmpCol.ColumnName == UserDefineInfoList.YCODE.ColumnName)
						{
						   for(int k = 0; k < tmpGrant.Rows.Count; k++)
						   {
								// Only one of YCODE and FACECODE may appear. When FACECODE exists
								// in the base code table, YCODE is skipped for every grant row and
								// stays hidden; otherwise FACECODE is.
								if(aIsExistFACECodeInBaseCode == true && tmpCol.ColumnName == UserDefineInfoList.YCODE.ColumnName)
									continue;
								else if(aIsExistFACECodeInBaseCode == false && tmpCol.ColumnName == UserDefineInfoList.FACECODE.ColumnName)
									continue;

								DataRow tmpRow = tmpGrant.Rows[k];
							
								// The first matching grant row is enough, so the scan stops there.
								if(tmpRow["AUTH"].ToString() == "1" & tmpRow["COL"].ToString() == tmpCol.ColumnName)
								{
									(m_Grid.Cols[i]).Visible = true;
									break;
								}
						   }
						}
					}
				}
			}

			string aWidthValues = string.Empty;
			int u = 0;
			
			System.Text.StringBuilder sb = new System.Text.StringBuilder(512);
            // Widths are space-separated integers in section ThreeGrid under key "<StatId>_WIDTH";
            // "NoData" is returned when the key is missing, which leaves widths untouched.
            CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sb, 512, m_IniFile);
			aWidthValues = sb.ToString();
			
			if(aWidthValues != "NoData" && aWidthValues.Trim() != "")
			{					
				// Each column takes the next number, and once no space remains the last number is
				// reused. E.g. "80 120" over three columns gives 80, 120, 120. A non-numeric token
				// makes Convert.ToInt32 throw. With zero table columns nothing is set.
				for(int j=0; j < tmpData.Columns.Count; j++)
				{
					int m = aWidthValues.IndexOf(" ", 0, aWidthValues.Length);
					
					if(m!=-1)
					{
						u = Convert.ToInt32(aWidthValues.Substring(0, m));
						// Remove cuts up to the space, then Trim drops that space and any extra
						// spaces before the next number.
						aWidthValues = aWidthValues.Remove(0, m).Trim();
					}
					else
					{
						u = Convert.ToInt32(aWidthValues);
					}					
					m_Grid.Cols[j].Width = u;
				}
			}

            // The code column chosen by the same flag as the visibility loop is tinted and left
            // aligned; this runs whether or not LoadData succeeded.
            if (aIsExistFACECodeInBaseCode == true)
            {
                (m_Grid.Cols[UserDefineInfoList.FACECODE.ColumnName]).Style.BackColor = System.Drawing.Color.LemonChiffon; 
                (m_Grid.Cols[UserDefineInfoList.FACECODE.ColumnName]).TextAlign = TextAlignEnum.LeftCenter; 
            }
            else
            {
                (m_Grid.Cols[UserDefineInfoList.YCODE.ColumnName]).Style.BackColor = System.Drawing.Color.LemonChiffon; 
                (m_Grid.Cols[UserDefineInfoList.YCODE.ColumnName]).TextAlign = TextAlignEnum.LeftCenter; 
            }

			return tmpData;
		}

        /// <summary>
        /// Same binding, authority and width steps as ExecuteLoad, for the per-date table. USEAMT
        /// is number-formatted, the date and usage columns are the display candidates, and JSDATE
        /// is tinted and centered. Widths come from the same StatId key as the summary grid.
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            DataTable tmpData = new DataTable();
            DataTable tmpGrant = new DataTable();
			
            if(LoadData() == true)
            {
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = this.UserDefineInfoList.DataTable.TableName;

                tmpData = this.UserDefineInfoList.DataTable;
				
                tmpGrant = YSRQueryCom.GetColumnAuth(m_Condi);
				
                if(tmpData.Columns.Count > 0)
                {
                    for(int i = 0; i < tmpData.Columns.Count; i++)
                    {
                        DataColumn tmpCol = tmpData.Columns[i];
						
                        (m_Grid.Cols[i]).AllowEditing = false;
                        m_Grid.Cols[i].Caption = tmpCol.Caption;
                        (m_Grid.Cols[i]).Visible = false;

                        if(tmpCol.ColumnName == UserDefineInfoList.USEAMT.ColumnName)
                        {
							(m_Grid.Cols[i]).TextAlign = TextAlignEnum.RightCenter;
							(m_Grid.Cols[i]).Format = "#,##0";
                        }

                        // No FACECODE/YCODE switch applies here; any of these five columns shows
                        // when granted.
                        if(tmpCol.ColumnName == UserDefineInfoList.JSDATE.ColumnName | tmpCol.ColumnName == UserDefineInfoList.USECNT.ColumnName |
                            tmpCol.ColumnName == UserDefineInfoList.USEAMT.ColumnName | tmpCol.ColumnName == UserDefineInfoList.USEDAY.ColumnName |
                            tmpCol.ColumnName == UserDefineInfoList.ORDERCNT.ColumnName)
                        {
							for(int k = 0; k < tmpGrant.Rows.Count; k++)
							{
								DataRow tmpRow = tmpGrant.Rows[k];
									
								if(tmpRow["AUTH"].ToString() == "1" & tmpRow["COL"].ToString() == tmpCol.ColumnName)
								{
									(m_Grid.Cols[i]).Visible = true;
									break;
								}
							}
                        }
                    }
                }
            }

            string aWidthValues = string.Empty;
            int u = 0;
			
            System.Text.StringBuilder sb = new System.Text.StringBuilder(512);
            CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sb, 512, m_IniFile);
            aWidthValues = sb.ToString();
			
            if(aWidthValues != "NoData" && aWidthValues.Trim() != "")
            {					
                for(int j=0; j < tmpData.Columns.Count; j++)
                {
                    int m = aWidthValues.IndexOf(" ", 0, aWidthValues.Length);
					
                    if(m!=-1)
                    {
                        u = Convert.ToInt32(aWidthValues.Substring(0, m));
                        aWidthValues = aWidthValues.Remove(0, m).Trim();
                    }
                    else
                    {
                        u = Convert.ToInt32(aWidthValues);
                    }					
                    m_Grid.Cols[j].Width = u;
                }
            }

            (m_Grid.Cols[UserDefineInfoList.JSDATE.ColumnName]).Style.BackColor = System.Drawing.Color.LemonChiffon; 
            (m_Grid.Cols[UserDefineInfoList.JSDATE.ColumnName]).TextAlign = TextAlignEnum.GeneralCenter; 

            return tmpData;
        }

        /// <summary>
        /// Configures the patient-level grid with the same authority check. Unlike the other two
        /// load methods, it applies widths only when LoadData succeeds, and it neither
        /// number-formats nor tints any column.
        /// </summary>
        public DataTable ExecuteLoadDetail()
        {
            DataTable tmpData = new DataTable();
            DataTable tmpGrant = new DataTable();
			
            if(LoadData() == true)
            {
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = this.UserDefineInfoList.DataTable.TableName;

                tmpData = this.UserDefineInfoList.DataTable;
				
                tmpGrant = YSRQueryCom.GetColumnAuth(m_Condi);
				
                if(tmpData.Columns.Count > 0)
                {
                    for(int i = 0; i < tmpData.Columns.Count; i++)
                    {
                        DataColumn tmpCol = tmpData.Columns[i];
						
                        (m_Grid.Cols[i]).AllowEditing = false;
                        m_Grid.Cols[i].Caption = tmpCol.Caption;
                        (m_Grid.Cols[i]).Visible = false;
												
                        // PREGI is matched by the column name from PersonAdmOutInfoList, while
                        // CombineQuery3 fills UserDefineInfoList.PREGI; the column appears only if
                        // the two names agree.
                        if(tmpCol.ColumnName == UserDefineInfoList.CNO.ColumnName | tmpCol.ColumnName == UserDefineInfoList.PATIENT.ColumnName |
							tmpCol.ColumnName == UserDefineInfoList.DJSDATE.ColumnName | tmpCol.ColumnName == UserDefineInfoList.DUSEAMT.ColumnName |
							tmpCol.ColumnName == UserDefineInfoList.DUSECNT.ColumnName | tmpCol.ColumnName == UserDefineInfoList.DUSEDAY.ColumnName |
							tmpCol.ColumnName == PersonAdmOutInfoList.PREGI.ColumnName)
                        {
							for(int k = 0; k < tmpGrant.Rows.Count; k++)
							{
								DataRow tmpRow = tmpGrant.Rows[k];
									
								if(tmpRow["AUTH"].ToString() == "1" & tmpRow["COL"].ToString() == tmpCol.ColumnName)
								{
									(m_Grid.Cols[i]).Visible = true;
									break;
								}
							}
                        }
                    }
                }
                                
                string aWidthValues = string.Empty;
                int u = 0;
			
                System.Text.StringBuilder sb = new System.Text.StringBuilder(512);
                CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sb, 512, m_IniFile);
                aWidthValues = sb.ToString();

                if (aWidthValues != "NoData" && aWidthValues.Trim() != "")
                {
                    for (int j = 0; j < tmpData.Columns.Count; j++)
                    {
                        int m = aWidthValues.IndexOf(" ", 0, aWidthValues.Length);

                        if (m != -1)
                        {
                            u = Convert.ToInt32(aWidthValues.Substring(0, m));
                            aWidthValues = aWidthValues.Remove(0, m).Trim();
                        }
                        else
                        {
                            u = Convert.ToInt32(aWidthValues);
                        }

                        m_Grid.Cols[j].Width = u;
                    }
                }
            }

            return tmpData;
        }
		#endregion
		
		#region. LoadData (Retrieve Datas) ...
		/// <summary>
		/// Builds one SQL string for the current mode and OutIn value and hands it to the matching
		/// CombineQuery method. It returns false when m_DataSet is null. Otherwise it clears old
		/// results, fills the table and sets captions, which ExecuteLoad* then copy to the grid.
		/// </summary>
		private bool LoadData()
		{
			string aQuery = null;
			
			if(m_DataSet != null)
			{
				if(m_SubQuery == string.Empty & m_DetailQuery == string.Empty)
				{
					// In summary mode, all parts are wrapped in an outer query. LAST_VALUE over a
					// window partitioned by YCODE, with no ordering, spans the whole partition, so
					// every row of a code gets the same YNAME even when the parts carry different
					// names.
					aQuery += "SELECT *, LAST_VALUE(KNAME) OVER LASTNAME AS YNAME FROM ( ";
				}

				// Emits one block per year. E.g. 2022-11-01 to 2023-02-28 with OutIn All gives
				// selects on JSO2022, JSI2022, JSO2023 and JSI2023, joined by UNION ALL.
				for(int aYear = aStartYear; aYear <= aEndYear; aYear++)
				{
					// All joins an outpatient part and an inpatient part with UNION ALL; In uses
					// only JSI/TRI with ADM; any other value uses only JSO/TRO.
					if(m_Condi.OutIn == enOutIn.All)
					{
						// Detail mode adds patient columns, and PREGI goes through GetRegiMasking
						// when UsingRegiMasking is on.
						if(m_SubQuery != string.Empty & m_DetailQuery != string.Empty)
						{
							aQuery += "SELECT P.CNO, P.PATIENT, ";                
							aQuery += YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ";
							aQuery += "JS.JSDATE, SUTAK.BUNUPGUBUN, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA ";
							aQuery += "FROM JSO" + aYear.ToString() + " JS, PATIENT P, ";
							aQuery += "TRO" + aYear.ToString() + " TR LEFT OUTER JOIN SUTAKCODEO" + aYear.ToString() + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += "WHERE TR.WNO = JS.WNO AND JS.CNO = P.CNO ";
							aQuery += aDuration;
							aQuery += aSubCondi;
							aQuery += aUDept;
							aQuery += aAddVal1;
							aQuery += m_SubQuery; 
							aQuery += m_DetailQuery; 
							aQuery += m_Filter;
							aQuery += "UNION ALL ";
							aQuery += "SELECT P.CNO, P.PATIENT, ";                
							aQuery += YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ";
							aQuery += "JS.JSDATE, SUTAK.BUNUPGUBUN, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA ";
							// Inpatient rows reach PATIENT through ADM (A.CNO) instead of JS.CNO.
							aQuery += "FROM JSI" + aYear.ToString() + " JS, ADM A, PATIENT P, ";
							aQuery += "TRI" + aYear.ToString() + " TR LEFT OUTER JOIN SUTAKCODEI" + aYear.ToString() + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += "WHERE TR.WNO = JS.WNO AND A.ADMNO = JS.ADMNO AND A.CNO = P.CNO ";
							aQuery += aDuration;
							// Inpatient clinic and department filters apply to ADM, so JS in those
							// fragments becomes A; aDuration keeps JS because JSDATE is read from
							// the JSI table.
							aQuery += aSubCondi.Replace("JS", "A");
							aQuery += aUDept.Replace("JS", "A");
							aQuery += aAddVal1;
							aQuery += m_SubQuery; 
							aQuery += m_DetailQuery; 
							aQuery += m_Filter;
						}
						else if(m_SubQuery != string.Empty & m_DetailQuery == string.Empty)
						{
							// Per-date mode needs only the date and price columns; JSDATE comes
							// first so that ORDER BY 1 sorts by date.
							aQuery += "SELECT JS.JSDATE, SUTAK.BUNUPGUBUN, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA ";
							aQuery += "FROM JSO" + aYear.ToString() + " JS, ";
							aQuery += "TRO" + aYear.ToString() + " TR LEFT OUTER JOIN SUTAKCODEO" + aYear.ToString() + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += "WHERE TR.WNO = JS.WNO ";
							aQuery += aDuration;
							aQuery += aSubCondi;
							aQuery += aUDept;
							aQuery += aAddVal1;
							aQuery += m_SubQuery; 
							aQuery += m_Filter;
							
							aQuery += "UNION ALL ";

							aQuery += "SELECT JS.JSDATE, SUTAK.BUNUPGUBUN, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA ";
							aQuery += "FROM JSI" + aYear.ToString() + " JS, ADM A, ";
							aQuery += "TRI" + aYear.ToString() + " TR LEFT OUTER JOIN SUTAKCODEI" + aYear.ToString() + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += "WHERE TR.WNO = JS.WNO AND A.ADMNO = JS.ADMNO ";
							aQuery += aDuration;
							aQuery += aSubCondi.Replace("JS", "A");
							aQuery += aUDept.Replace("JS", "A");
							aQuery += aAddVal1;
							aQuery += m_SubQuery; 
							aQuery += m_Filter;
						}
						else if(m_SubQuery == string.Empty & m_DetailQuery == string.Empty)
						{
							// Summary mode also selects the code columns, with SetFACECODE
							// supplying the FACECODE part for the given side and year.
							aQuery += "SELECT ";
							aQuery += YSRTrTable.SetFACECODE(aSetFACECode, enOutIn.Out, aYear.ToString());
							aQuery += "TR.TRCODE AS YCODE, TR.CGCODE, TR.WNO, TR.ONO, TR.KNAME , TR.USERID, ";
							aQuery += "SUTAK.BUNUPGUBUN, JS.JSDATE, TR.TRCODE, ";
							aQuery += "TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA ";
							aQuery += "FROM JSO" + aYear.ToString() + " JS, ";
							aQuery += "TRO" + aYear.ToString() + " TR LEFT OUTER JOIN SUTAKCODEO" + aYear.ToString() + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += "WHERE TR.WNO = JS.WNO ";
							aQuery += aDuration;
							aQuery += aSubCondi;
							aQuery += aUDept;
							aQuery += aAddVal1;
							
							aQuery += "UNION ALL ";

							aQuery += "SELECT ";
							aQuery += YSRTrTable.SetFACECODE(aSetFACECode, enOutIn.In, aYear.ToString());
							aQuery += "TR.TRCODE AS YCODE, TR.CGCODE, TR.WNO, TR.ONO, TR.KNAME AS YNAME, TR.USERID, ";
							aQuery += "SUTAK.BUNUPGUBUN, JS.JSDATE, TR.TRCODE, ";
							aQuery += "TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA ";
							aQuery += "FROM JSI" + aYear.ToString() + " JS, ADM A, ";
							aQuery += "TRI" + aYear.ToString() + " TR LEFT OUTER JOIN SUTAKCODEI" + aYear.ToString() + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += "WHERE TR.WNO = JS.WNO AND A.ADMNO = JS.ADMNO ";
							aQuery += aDuration;
							aQuery += aSubCondi.Replace("JS", "A");
							aQuery += aUDept.Replace("JS", "A");
							aQuery += aAddVal1;
						}
					}
					else if(m_Condi.OutIn == enOutIn.In)
					{
						if(m_SubQuery != string.Empty & m_DetailQuery != string.Empty)
						{
							aQuery += "SELECT P.CNO, P.PATIENT, ";
							aQuery += YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ";
							aQuery += "JS.JSDATE, SUTAK.BUNUPGUBUN, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA ";
							aQuery += "FROM JSI" + aYear.ToString() + " JS, ADM A, PATIENT P, ";
							aQuery += "TRI" + aYear.ToString() + " TR LEFT OUTER JOIN SUTAKCODEI" + aYear.ToString() + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += "WHERE TR.WNO = JS.WNO AND A.ADMNO = JS.ADMNO AND A.CNO = P.CNO ";
							aQuery += aDuration;
							aQuery += aSubCondi.Replace("JS", "A");
							aQuery += aUDept.Replace("JS", "A");
							aQuery += aAddVal1;
							aQuery += m_SubQuery; 
							aQuery += m_DetailQuery; 
							aQuery += m_Filter;
						}
						else if(m_SubQuery != string.Empty & m_DetailQuery == string.Empty)
						{
							aQuery += "SELECT JS.JSDATE, SUTAK.BUNUPGUBUN, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA ";
							aQuery += "FROM JSI" + aYear.ToString() + " JS, ADM A, ";
							aQuery += "TRI" + aYear.ToString() + " TR LEFT OUTER JOIN SUTAKCODEI" + aYear.ToString() + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += "WHERE TR.WNO = JS.WNO AND A.ADMNO = JS.ADMNO ";
							aQuery += aDuration;
							aQuery += aSubCondi.Replace("JS", "A");
							aQuery += aUDept.Replace("JS", "A");
							aQuery += aAddVal1;
							aQuery += m_SubQuery; 
							aQuery += m_Filter;
						}
						else if(m_SubQuery == string.Empty & m_DetailQuery == string.Empty)
						{
							aQuery += "SELECT ";
							aQuery += YSRTrTable.SetFACECODE(aSetFACECode, enOutIn.In, aYear.ToString());
							aQuery += "TR.TRCODE AS YCODE, TR.CGCODE, TR.WNO, TR.ONO, TR.KNAME , TR.USERID, ";
							aQuery += "SUTAK.BUNUPGUBUN, JS.JSDATE, TR.TRCODE, ";
							aQuery += "TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA ";
							aQuery += "FROM JSI" + aYear.ToString() + " JS, ADM A, ";
							aQuery += "TRI" + aYear.ToString() + " TR LEFT OUTER JOIN SUTAKCODEI" + aYear.ToString() + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += "WHERE TR.WNO = JS.WNO AND A.ADMNO = JS.ADMNO ";
							aQuery += aDuration;
							aQuery += aSubCondi.Replace("JS", "A");
							aQuery += aUDept.Replace("JS", "A");
							aQuery += aAddVal1;
						}
					}
					else
					{
						if(m_SubQuery != string.Empty & m_DetailQuery != string.Empty)
						{
							aQuery += "SELECT P.CNO, P.PATIENT, ";
							aQuery += YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ";
							aQuery += "JS.JSDATE, SUTAK.BUNUPGUBUN, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA ";
							aQuery += "FROM JSO" + aYear.ToString() + " JS,  PATIENT P, ";
							aQuery += "TRO" + aYear.ToString() + " TR LEFT OUTER JOIN SUTAKCODEO" + aYear.ToString() + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += "WHERE TR.WNO = JS.WNO AND JS.CNO = P.CNO ";
							aQuery += aDuration;
							aQuery += aSubCondi;
							aQuery += aUDept;
							aQuery += aAddVal1;
							aQuery += m_SubQuery; 
							aQuery += m_DetailQuery; 
							aQuery += m_Filter;
						}
						else if(m_SubQuery != string.Empty & m_DetailQuery == string.Empty)
						{
							aQuery += "SELECT JS.JSDATE, SUTAK.BUNUPGUBUN, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA ";
							aQuery += "FROM JSO" + aYear.ToString() + " JS, ";
							aQuery += "TRO" + aYear.ToString() + " TR LEFT OUTER JOIN SUTAKCODEO" + aYear.ToString() + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += "WHERE TR.WNO = JS.WNO ";
							aQuery += aDuration;
							aQuery += aSubCondi;
							aQuery += aUDept;
							aQuery += aAddVal1;
							aQuery += m_SubQuery; 
							aQuery += m_Filter;
						}
						else if(m_SubQuery == string.Empty & m_DetailQuery == string.Empty)
						{
							aQuery += "SELECT ";
							aQuery += YSRTrTable.SetFACECODE(aSetFACECode, enOutIn.Out, aYear.ToString());
							aQuery += "TR.TRCODE AS YCODE, TR.CGCODE, TR.WNO, TR.ONO, TR.KNAME , TR.USERID, ";
							aQuery += "SUTAK.BUNUPGUBUN, JS.JSDATE, TR.TRCODE, ";
							aQuery += "TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA ";
							aQuery += "FROM JSO" + aYear.ToString() + " JS, ";
							aQuery += "TRO" + aYear.ToString() + " TR LEFT OUTER JOIN SUTAKCODEO" + aYear.ToString() + " SUTAK ";
							aQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
							aQuery += "WHERE TR.WNO = JS.WNO ";
							aQuery += aDuration;
							aQuery += aSubCondi;
							aQuery += aUDept;
							aQuery += aAddVal1;
						}
					}

					// UNION ALL goes only between year blocks, so the string ends with a complete
					// SELECT.
					if(aYear != aEndYear)
					{
						aQuery += "UNION ALL ";
					}
				}
				
				if(m_SubQuery == string.Empty & m_DetailQuery == string.Empty)
				{
					// Closes the subquery opened before the loop and defines the LASTNAME window
					// it refers to.
					aQuery += ")A WINDOW LASTNAME AS ( PARTITION BY YCODE ) ";
				}

				if(m_SubQuery == string.Empty & m_DetailQuery == string.Empty)
				{
					// CombineQuery1 opens a new output row whenever its keys change from the
					// previous row, so this ordering decides which rows merge. The other modes
					// sort by column 1, which is JSDATE or CNO.
					aQuery += "ORDER BY 1,2 ";
				}
				else
				{
					aQuery += "ORDER BY 1 ";
				}

				// Clearing both the set and the table makes a second call replace the earlier
				// rows.
				m_DataSet.Clear();
				m_UserDefineInfoList.DataTable.Clear();

				// Same mode test as in the loop, so the fetched columns match what each
				// CombineQuery method reads.
				if(m_SubQuery != string.Empty & m_DetailQuery != string.Empty)
				{
					CombineQuery3(aQuery);
				}
				else if(m_SubQuery != string.Empty & m_DetailQuery == string.Empty)
				{
					CombineQuery2(aQuery);
				}
				else if(m_SubQuery == string.Empty & m_DetailQuery == string.Empty)
				{
					CombineQuery1(aQuery);
				}

				// SetColsCaption runs after filling, and ExecuteLoad* read DataColumn.Caption
				// afterwards for the grid headers.
				if(m_UserDefineInfoList.Count >= 0)
				{
					m_UserDefineInfoList.SetColsCaption();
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
		#endregion
		
		#region. CombineQuery ...
		/// <summary>
		/// Merges consecutive fetched rows that share YCODE, CGCODE and FACECODE into one row
		/// holding the date span, total quantity and total amount. It then appends a "합계" row with
		/// the grand totals. With no fetched rows, only that totals row, with zeros, is added.
		/// </summary>
		private void CombineQuery1(string aQuery)
		{
			string aCno = string.Empty;
			string aPatient = string.Empty;
			string aPregi = string.Empty;

			DataTable aRet = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

			UBDataRowInfo tmpInfo;

			string[] aDate;
			// Index of the newest output row; it starts at -1 so the first added row is 0, and
			// GetItem(aIndex) updates that row.
			int aIndex = -1;

			double aTotCntSum = 0;
			double aTotAmtSum = 0;

			DataRow tmpLastRow;
			
			for (int aRow = 0; aRow < aRet.Rows.Count; aRow++)
			{
				DataRow tmpFetchRow = aRet.Rows[aRow];

				// aCno, aPatient and aPregi hold the previous row's YCODE, CGCODE and FACECODE;
				// any change opens a new row, so one code split across unsorted rows would give
				// several rows.
				if (aCno != tmpFetchRow["YCODE"].ToString() | aPatient != tmpFetchRow["CGCODE"].ToString() | aPregi != tmpFetchRow["FACECODE"].ToString())
				{
					DataRow tmpRow = m_UserDefineInfoList.DataTable.NewRow();
					tmpRow[UserDefineInfoList.FACECODE.ColumnName] = tmpFetchRow["FACECODE"].ToString();
					// BEGINDATE keeps a "first/last" pair of short dates, both set to this row's
					// date and widened below.
					tmpRow[UserDefineInfoList.BEGINDATE.ColumnName] = Convert.ToDateTime(tmpFetchRow["JSDATE"]).ToShortDateString() + "/" +
						Convert.ToDateTime(tmpFetchRow["JSDATE"]).ToShortDateString();
					tmpRow[UserDefineInfoList.YCODE.ColumnName] = tmpFetchRow["YCODE"].ToString();
					tmpRow[UserDefineInfoList.YNAME.ColumnName] = tmpFetchRow["YNAME"].ToString();
					tmpRow[UserDefineInfoList.CGCODE.ColumnName] = tmpFetchRow["CGCODE"].ToString();
					tmpRow[UserDefineInfoList.TOTCNT.ColumnName] = "0";
					tmpRow[UserDefineInfoList.TOTAMT.ColumnName] = "0";

					m_UserDefineInfoList.DataTable.Rows.Add(tmpRow);
					
					aIndex += 1;
				}
					
				// Quantity is days times dose, e.g. TRDAY 3 and TRDOSE 2 give 6.
				double aCurQty = Convert.ToDouble(tmpFetchRow["TRDAY"]) * Convert.ToDouble(tmpFetchRow["TRDOSE"]);

				tmpInfo = m_UserDefineInfoList.GetItem(aIndex);
                
				// Splits the stored pair; an earlier date replaces the first half and a later one
				// replaces the second.
				aDate = tmpInfo.GetValue(JinryoNGYInfoList.BEGINDATE).Split('/');
				if (Convert.ToDateTime(tmpFetchRow["JSDATE"].ToString()) < Convert.ToDateTime(aDate[0]))
				{
					tmpInfo.SetValue(UserDefineInfoList.BEGINDATE,
						Convert.ToDateTime(tmpFetchRow["JSDATE"]).ToShortDateString() + "/" +
						Convert.ToDateTime(aDate[1]).ToShortDateString());
				}
				else if (Convert.ToDateTime(tmpFetchRow["JSDATE"].ToString()) > Convert.ToDateTime(aDate[1]))
				{
					tmpInfo.SetValue(UserDefineInfoList.BEGINDATE,
						Convert.ToDateTime(aDate[0]).ToShortDateString() + "/" +
						Convert.ToDateTime(tmpFetchRow["JSDATE"]).ToShortDateString());
				}

				double aCurAmt = 0;
				// Unit price depends on SMETHOD: 2 uses ILSUGA; 3 uses JBSUGA, or CGSUGA when
				// JBSUGA is 0; any other value uses CGSUGA. E.g. SMETHOD 3, JBSUGA 0, CGSUGA 1200,
				// TRDAY 3 and TRDOSE 2 give 7200.
				if (Convert.ToDouble(tmpFetchRow["SMETHOD"]) == 2)
				{
					aCurAmt = Convert.ToDouble(tmpFetchRow["ILSUGA"]) * Convert.ToDouble(tmpFetchRow["TRDAY"]) * Convert.ToDouble(tmpFetchRow["TRDOSE"]);
				}
				else if (Convert.ToDouble(tmpFetchRow["SMETHOD"]) == 3)
				{
					if (Convert.ToDouble(tmpFetchRow["JBSUGA"]) == 0)
					{
						aCurAmt = Convert.ToDouble(tmpFetchRow["CGSUGA"]) * Convert.ToDouble(tmpFetchRow["TRDAY"]) * Convert.ToDouble(tmpFetchRow["TRDOSE"]);
					}
					else
					{
						aCurAmt = Convert.ToDouble(tmpFetchRow["JBSUGA"]) * Convert.ToDouble(tmpFetchRow["TRDAY"]) * Convert.ToDouble(tmpFetchRow["TRDOSE"]);
					}
				}
				else
				{
					aCurAmt = Convert.ToDouble(tmpFetchRow["CGSUGA"]) * Convert.ToDouble(tmpFetchRow["TRDAY"]) * Convert.ToDouble(tmpFetchRow["TRDOSE"]);
				}
				
				// Totals are kept as strings in the row, so each step parses, adds and writes
				// back.
				tmpInfo.SetValue(UserDefineInfoList.TOTCNT, Convert.ToString(Convert.ToDouble(tmpInfo.GetValue(UserDefineInfoList.TOTCNT)) + aCurQty));
				tmpInfo.SetValue(UserDefineInfoList.TOTAMT, Convert.ToString(Convert.ToDouble(tmpInfo.GetValue(UserDefineInfoList.TOTAMT)) + aCurAmt));

				aTotCntSum += aCurQty;
				aTotAmtSum += aCurAmt;

				aCno = tmpFetchRow["YCODE"].ToString();
				aPregi = tmpFetchRow["FACECODE"].ToString();
                aPatient = tmpFetchRow["CGCODE"].ToString();
			}

			// The grand-total row goes last, after all code rows, with the sums accumulated across
			// every fetched row.
			tmpLastRow = m_UserDefineInfoList.DataTable.NewRow();
			tmpLastRow[UserDefineInfoList.FACECODE.ColumnName] = "합계";
			tmpLastRow[UserDefineInfoList.YCODE.ColumnName] = "합계";
			tmpLastRow[UserDefineInfoList.YNAME.ColumnName] = "";
			tmpLastRow[UserDefineInfoList.CGCODE.ColumnName] = "";
			tmpLastRow[UserDefineInfoList.TOTCNT.ColumnName] = aTotCntSum;
			tmpLastRow[UserDefineInfoList.TOTAMT.ColumnName] = aTotAmtSum;
			
			m_UserDefineInfoList.DataTable.Rows.Add(tmpLastRow);
		}
		
		/// <summary>
		/// Builds one row per distinct JSDATE, with the "합계" row inserted first at index 0 and
		/// updated alongside each date row. For each fetched row it adds TRDOSE to USECNT, TRDAY to
		/// USEDAY, TRDAY×TRDOSE to USEAMT and 1 to ORDERCNT.
		/// </summary>
		private void CombineQuery2(string aQuery)
		{
			string aDate = string.Empty;
			
			DataTable aRet = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

			UBDataRowInfo tmpInfo;
			UBDataRowInfo tmpLastInfo;
			// Starts at 0 because index 0 is the totals row, so the first date row becomes 1.
			int aIndex = 0;
			
			DataRow tmpLastRow = m_UserDefineInfoList.DataTable.NewRow();
			tmpLastRow[UserDefineInfoList.JSDATE.ColumnName] = "합계";
			tmpLastRow[UserDefineInfoList.USECNT.ColumnName] = "0";
			tmpLastRow[UserDefineInfoList.USEDAY.ColumnName] = "0";
			tmpLastRow[UserDefineInfoList.USEAMT.ColumnName] = "0";
			tmpLastRow[UserDefineInfoList.ORDERCNT.ColumnName] = "0";
			
			m_UserDefineInfoList.DataTable.Rows.Add(tmpLastRow);

			for (int aRow = 0; aRow < aRet.Rows.Count; aRow++)
			{
				DataRow tmpData = aRet.Rows[aRow];

				// A new row opens whenever the full JSDATE text changes, so LoadData's date
				// ordering keeps each date in one row; the shown date is its first 10 characters.
				if (aDate != tmpData["JSDATE"].ToString())
				{
					DataRow tmpRow = m_UserDefineInfoList.DataTable.NewRow();
					tmpRow[UserDefineInfoList.JSDATE.ColumnName] = tmpData["JSDATE"].ToString().Substring(0, 10);
					tmpRow[UserDefineInfoList.USECNT.ColumnName] = "0";
					tmpRow[UserDefineInfoList.USEDAY.ColumnName] = "0";
					tmpRow[UserDefineInfoList.USEAMT.ColumnName] = "0";
					tmpRow[UserDefineInfoList.ORDERCNT.ColumnName] = "0";

					m_UserDefineInfoList.DataTable.Rows.Add(tmpRow);
					
					aIndex += 1;
				}
					
				double aCurQty = Convert.ToDouble(tmpData["TRDAY"]) * Convert.ToDouble(tmpData["TRDOSE"]);

				tmpInfo = m_UserDefineInfoList.GetItem(aIndex);

				double aCurAmt = 0;
				if (Convert.ToDouble(tmpData["SMETHOD"]) == 2)
				{
					aCurAmt = Convert.ToDouble(tmpData["ILSUGA"]) * Convert.ToDouble(tmpData["TRDAY"]) * Convert.ToDouble(tmpData["TRDOSE"]);
				}
				else if (Convert.ToDouble(tmpData["SMETHOD"]) == 3)
				{
					if (Convert.ToDouble(tmpData["JBSUGA"]) == 0)
					{
						aCurAmt = Convert.ToDouble(tmpData["CGSUGA"]) * Convert.ToDouble(tmpData["TRDAY"]) * Convert.ToDouble(tmpData["TRDOSE"]);
					}
					else
					{
						aCurAmt = Convert.ToDouble(tmpData["JBSUGA"]) * Convert.ToDouble(tmpData["TRDAY"]) * Convert.ToDouble(tmpData["TRDOSE"]);
					}
				}
				else
				{
					aCurAmt = Convert.ToDouble(tmpData["CGSUGA"]) * Convert.ToDouble(tmpData["TRDAY"]) * Convert.ToDouble(tmpData["TRDOSE"]);
				}

				tmpInfo.SetValue(UserDefineInfoList.USECNT, Convert.ToString(Convert.ToDouble(
					tmpInfo.GetValue(UserDefineInfoList.USECNT)) + Convert.ToDouble(tmpData["TRDOSE"])));
				tmpInfo.SetValue(UserDefineInfoList.USEDAY, Convert.ToString(Convert.ToDouble(
					tmpInfo.GetValue(UserDefineInfoList.USEDAY)) + Convert.ToDouble(tmpData["TRDAY"])));
				// E.g. two rows on one date, with TRDOSE 1 and TRDAY 3, then TRDOSE 2 and TRDAY 5,
				// give USECNT 3, USEDAY 8, USEAMT 13 and ORDERCNT 2.
				tmpInfo.SetValue(UserDefineInfoList.USEAMT, Convert.ToString(Convert.ToDouble(
					tmpInfo.GetValue(UserDefineInfoList.USEAMT)) + aCurQty));
				tmpInfo.SetValue(UserDefineInfoList.ORDERCNT, Convert.ToString(Convert.ToDouble(
					tmpInfo.GetValue(UserDefineInfoList.ORDERCNT)) + 1));

				// The totals row gets the same increments, so it equals the sum of all date rows.
				tmpLastInfo = m_UserDefineInfoList.GetItem(0);

				tmpLastInfo.SetValue(UserDefineInfoList.USECNT, Convert.ToString(Convert.ToDouble(
					tmpLastInfo.GetValue(UserDefineInfoList.USECNT)) + Convert.ToDouble(tmpData["TRDOSE"])));
				tmpLastInfo.SetValue(UserDefineInfoList.USEDAY, Convert.ToString(Convert.ToDouble(
					tmpLastInfo.GetValue(UserDefineInfoList.USEDAY)) + Convert.ToDouble(tmpData["TRDAY"])));
				tmpLastInfo.SetValue(UserDefineInfoList.USEAMT, Convert.ToString(Convert.ToDouble(
					tmpLastInfo.GetValue(UserDefineInfoList.USEAMT)) + aCurQty));
				tmpLastInfo.SetValue(UserDefineInfoList.ORDERCNT, Convert.ToString(Convert.ToDouble(
					tmpLastInfo.GetValue(UserDefineInfoList.ORDERCNT)) + 1));

				// Remembered for the next row's comparison.
				aDate = tmpData["JSDATE"].ToString();
			}
		}

		/// <summary>
		/// Copies each fetched row to one output row, with no grouping and no totals. It writes the
		/// patient fields, the date cut to 10 characters, TRDOSE as DUSECNT, TRDAY as DUSEDAY and
		/// TRDAY×TRDOSE as DUSEAMT.
		/// </summary>
		private void CombineQuery3(string aQuery)
		{
			DataTable aRet = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

			for (int aRow = 0; aRow < aRet.Rows.Count; aRow++)
			{
				DataRow tmpData = aRet.Rows[aRow];

				DataRow tmpRow = m_UserDefineInfoList.DataTable.NewRow();
				tmpRow[UserDefineInfoList.CNO.ColumnName] = tmpData["CNO"].ToString();
				tmpRow[UserDefineInfoList.PATIENT.ColumnName] = tmpData["PATIENT"].ToString();
				tmpRow[UserDefineInfoList.PREGI.ColumnName] = tmpData["PREGI"].ToString();
				// Substring(0, 10) needs date text of at least 10 characters; a shorter value
				// throws.
				tmpRow[UserDefineInfoList.DJSDATE.ColumnName] = tmpData["JSDATE"].ToString().Substring(0, 10);

				double aCurQty = Convert.ToDouble(tmpData["TRDAY"]) * Convert.ToDouble(tmpData["TRDOSE"]);
				
				double aCurAmt = 0;
				if (Convert.ToDouble(tmpData["SMETHOD"]) == 2)
				{
					aCurAmt = Convert.ToDouble(tmpData["ILSUGA"]) * Convert.ToDouble(tmpData["TRDAY"]) * Convert.ToDouble(tmpData["TRDOSE"]);
				}
				else if (Convert.ToDouble(tmpData["SMETHOD"]) == 3)
				{
					if (Convert.ToDouble(tmpData["JBSUGA"]) == 0)
					{
						aCurAmt = Convert.ToDouble(tmpData["CGSUGA"]) * Convert.ToDouble(tmpData["TRDAY"]) * Convert.ToDouble(tmpData["TRDOSE"]);
					}
					else
					{
						aCurAmt = Convert.ToDouble(tmpData["JBSUGA"]) * Convert.ToDouble(tmpData["TRDAY"]) * Convert.ToDouble(tmpData["TRDOSE"]);
					}
				}
				else
				{
					aCurAmt = Convert.ToDouble(tmpData["CGSUGA"]) * Convert.ToDouble(tmpData["TRDAY"]) * Convert.ToDouble(tmpData["TRDOSE"]);
				}

				tmpRow[UserDefineInfoList.DUSECNT.ColumnName] = Convert.ToString(tmpData["TRDOSE"]);   
				tmpRow[UserDefineInfoList.DUSEDAY.ColumnName] = Convert.ToString(tmpData["TRDAY"]);
				tmpRow[UserDefineInfoList.DUSEAMT.ColumnName] = Convert.ToString(aCurQty);

				m_UserDefineInfoList.DataTable.Rows.Add(tmpRow);
			}
		}
		#endregion

		#region. Property ...
		/// <summary>
		/// The list whose table the grid is bound to; ExecuteLoad* read its column names and
		/// captions.
		/// </summary>
		public UserDefineInfoList UserDefineInfoList
		{
			get{ return m_UserDefineInfoList; }
		}

		/// <summary>
		/// The set the grid uses as DataSource; the table is picked by DataMember.
		/// </summary>
		public System.Data.DataSet DataSet
		{
			get { return m_DataSet; }
		}
		#endregion

		#region. Private Utility Methods ...
		/// <summary>
		/// Derives every SQL fragment and path used by LoadData and ExecuteLoad* from m_Condi. It
		/// rewrites m_SubQuery, m_DetailQuery and m_Filter from caller input into WHERE text, and
		/// queries the database for the item's codes.
		/// </summary>
		private void InitDataValue()
		{
			// The INI path is the parent of the startup folder plus windows\FStat_C.ini; e.g. a
			// startup path D:\Stat\bin gives D:\Stat\windows\FStat_C.ini.
			int index = System.Windows.Forms.Application.StartupPath.LastIndexOf("\\", System.Windows.Forms.Application.StartupPath.Length);
			m_IniFile = System.Windows.Forms.Application.StartupPath.Remove(index + 1, System.Windows.Forms.Application.StartupPath.Length - index - 1);
			m_IniFile += "windows\\FStat_C.ini";

			m_DataSet = new DataSet(m_DataSetName);
			// Created after m_IniFile is set, because the list receives the path.
			m_UserDefineInfoList = new UserDefineInfoList(m_DataSet, m_Condi, m_IniFile);
					
			// Only the years are kept here; the exact day limits go into aDuration.
			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;
				
			aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
			aDuration += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
			
			if (m_Condi.UDept != enUDept.All)
			{
				// The department enum's integer minus one is compared to UDEPT, e.g. an enum
				// mapped to 2 filters UDEPT = 1.
				aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
			}
			else
			{
				aUDept = string.Empty;
			}

			// By department, rooms are those in PCINFO sharing the YOYANGNUM found in USERINFO for
			// this user and subject. By room or by doctor, the filter is an equality on JINRYOSIL
			// or DOCTORUID with SubValue.
			if (m_Condi.Cli == enCli.진료과별)
			{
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
				aSubCondi = string.Empty;
			}
			
			// "합계" becomes a single space: still non-empty, so the mode is kept, but it adds no
			// code condition and the caller's filter stays.
			if(m_SubQuery == "합계")
			{
				m_SubQuery = " ";
			}
			else if (m_SubQuery != "")
			{
				// The key is split on '|', and part 0 becomes the TRCODE condition. With exactly
				// three parts only TRCODE is used; with more than three, part 3 is CGCODE; with
				// two, a non-empty part 1 is CGCODE. E.g. "A10|C2" gives conditions on TRCODE A10
				// and CGCODE C2.
				string[] aContent = m_SubQuery.Split('|');
				
				m_SubQuery = "AND TR.TRCODE = " + UBString.QuotedStr(aContent[0]) + " ";
				if(aContent.Length != 3)
				{	
					if (aContent.Length > 3)
					{
						m_SubQuery += "AND TR.CGCODE = " + UBString.QuotedStr(aContent[3]) + " ";
					}
					else
					{
						if (aContent[1] != "")
						{
							m_SubQuery += "AND TR.CGCODE = " + UBString.QuotedStr(aContent[1]) + " ";
						}
					}
				}

				// A specific code key replaces any caller filter.
				m_Filter = string.Empty;
			}

			// For "합계" the detail clause repeats the full date range, so every date is covered.
			// Any other value is cut to its first 10 characters and matched exactly against
			// JSDATE.
			if(m_DetailQuery == "합계")
			{
				m_DetailQuery = aDuration;
				m_Filter = string.Empty;
			}
			else if (m_DetailQuery != "")
			{
				m_DetailQuery = "AND JS.JSDATE = " + UBString.QuotedStr(m_DetailQuery.Substring(0, 10)) + " ";
				m_Filter = string.Empty;
			}

			// 진료과 부서 / 진료과 / 담당의 선택에 대한 사용자 정의 항목 실행
			string aVal = string.Empty;
			string aText = string.Empty;

			// 선택된 항목 리스트 뽑아 내기 
			string[] aVals = UBString.SplitterByChar(Convert.ToString(m_Condi.TagId), '&');

			// 코드가 포함된 집계항목을 선택했을 때
			System.Data.Odbc.OdbcDataReader xRsFoot = YSRConnect.YSRExecuteReader("SELECT * FROM USTCODE " +
				"WHERE TITLEID = " + Convert.ToInt64(aVals[1]).ToString() + " ");

			// Codes come from USTCODE rows whose TITLEID is the second '&'-separated part of
			// m_Condi.TagId. Each UCODE is quoted into aVal, which becomes the TRCODE IN list in
			// aAddVal1 after the loop.
			while (xRsFoot.Read())
			{
				aVal += UBString.GetStrWithComma(" " + UBString.QuotedStr(xRsFoot["UCODE"].ToString()) + " ");

				// 코드값을 만들때 DB 와 화면상의 한글자리수가 맞지 않는 부분 수정
				aText += UBString.GetStrWithComma("'" + xRsFoot["KNAME"].ToString().Trim() + "'");
			}

			// An item with no codes yet matches no orders (IN(NULL)).
			aAddVal1 = "AND TR.TRCODE IN(" + (aVal == "" ? "NULL" : aVal.Remove(aVal.Length - 1, 1)) + ") ";

			// Read by ExecuteLoad to choose whether FACECODE or YCODE is the visible, tinted code
			// column.
			aIsExistFACECodeInBaseCode = YSRTrTable.IsExistFACECodeInBASECODE();
		}
		#endregion
	}
}
