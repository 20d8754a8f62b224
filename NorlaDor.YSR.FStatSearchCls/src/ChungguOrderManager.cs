/*
 * Builds a claim statistics SQL query from a YSRStatSearchCondi, runs it through YSRConnect and
 * shows the result in a C1FlexGrid. Column visibility comes from YSRQueryCom.GetColumnAuth and
 * column widths come from an INI file. The constructors store the condition, grid and optional
 * sub-query. InitDataValue then turns the condition into SQL fragments: a month filter, an item
 * filter and an insurance-type index, which LoadData later joins into one statement. An empty
 * sub-query gives list mode, with rows grouped by code plus a totals row, shown through
 * ExecuteLoad. A non-empty sub-query gives detail mode, with per-claim rows shown through
 * ExecuteLoadSub; each Execute call reruns LoadData, which clears earlier rows before filling.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using NorlaDor.YSR.FStatSearchCls;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Builds and runs the claim statistics query for one search condition, then binds the result
    /// to the grid. Each manager keeps its own condition, grid, sub-query and filters.
    /// </summary>
    public class ChungguOrderManager
    {
        /// <summary>
        /// The caller's sub-query text, which InitDataValue rewrites into AND filters on T.UCODE,
        /// T.CGC and T.CGNAME. LoadData treats any non-empty value, even a single space, as detail
        /// mode.
        /// </summary>
        private string m_SubQuery = string.Empty;
        private string m_Filter = string.Empty;
        private ChungguOrderInfoList m_ChungguOrderInfoList;
        private static string m_DataSetName = "CgOrderInfoSet";
        private DataSet m_DataSet;

        private C1FlexGrid m_Grid;
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Path of FStat_C.ini, built in InitDataValue and read by both Execute methods for the
        /// column width list.
        /// </summary>
        private string m_IniFile = string.Empty;

        /// <summary>
        /// Only the start year is used to pick the yearly tables that LoadData queries.
        /// </summary>
        private int aStartYear;
        private int aEndYear;
        /// <summary>
        /// These SQL fragments are built once in InitDataValue and reused for every table in the
        /// union. aDuration is the month filter, aAddVal1 the item filter and aAddVal2 the
        /// insurance-type index as text.
        /// </summary>
        private string aDuration;
        private string aAddVal1;
        private string aAddVal2;
        /// <summary>
        /// Item-code prefix used in the LIKE pattern of aAddVal1; it is empty for 전체 and for any
        /// item name not listed.
        /// </summary>
        private string aStr;
        private string aSetFACECode;
        /// <summary>
        /// Set once in InitDataValue; ExecuteLoad uses it to decide whether FACECODE or TRCODE may
        /// be shown.
        /// </summary>
        private Boolean aIsExistFACECodeInBaseCode;

        /// <summary>
        /// Sets up list mode: the sub-query and filter start empty, so LoadData builds the grouped
        /// query with a totals row.
        /// </summary>
        public ChungguOrderManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;            
            m_SubQuery = string.Empty;
            m_Filter = string.Empty;

            this.InitDataValue();
        }

        /// <summary>
        /// A non-empty aSubQuery selects detail mode. InitDataValue then replaces it with SQL
        /// filters and clears the filter.
        /// </summary>
        public ChungguOrderManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;            
            m_SubQuery = aSubQuery;
            m_Filter = aFilter;

            this.InitDataValue();
        }

        public ChungguOrderInfoList ChungguOrderInfoList
        {
            get { return this.m_ChungguOrderInfoList; }
        }

        public DataSet DataSet
        {
            get { return this.m_DataSet; }
        }

        /// <summary>
        /// Derives every condition-based value once, so it must run after m_Condi and m_SubQuery
        /// are set. LoadData reads all the fragments it fills and does not rebuild them.
        /// </summary>
        private void InitDataValue()
        {
            // Removes the last path segment of the startup folder and appends windows\FStat_C.ini.
            // For X:\App\Bin the last backslash is at index 6, the three characters after it are
            // removed, and the result is X:\App\windows\FStat_C.ini.
            int lastSlashIndex = Application.StartupPath.LastIndexOf(@"\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(lastSlashIndex + 1, Application.StartupPath.Length - lastSlashIndex - 1);
            m_IniFile += @"windows\FStat_C.ini";

            // The list gets the data set, condition and INI path; its DataTable is what LoadData
            // fills and the grid displays.
            this.m_DataSet = new DataSet(m_DataSetName);
            this.m_ChungguOrderInfoList = new ChungguOrderInfoList(this.m_DataSet, m_Condi, m_IniFile);

            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;
			
            // With duration 일 all twelve months are kept; any other duration keeps only the start
            // date's month, so a March start date filters on the quoted month number 3. The
            // fragment starts with a single AND, which LoadData turns into WHERE.
            if(m_Condi.Duration == enDuration.일 )
                aDuration = "AND N.JRMM in ('1', '2', '3', '4', '5', '6', '7', '8', '9', '10', '11', '12') ";
            else
                aDuration = "AND N.JRMM = " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";

            // A sub-query containing 합계, comes from the totals row that CombineQuery1 writes, with
            // 합계 in its code columns. It becomes a single space, which is still non-empty, so
            // LoadData runs detail mode across all codes with no code filter.
            if(m_SubQuery.Contains("합계,"))
            {
                m_SubQuery = " ";
            }
            else
            {
                if(m_SubQuery != string.Empty)
                {
                    // The comma-separated text is split into three parts, used in order as the
                    // T.UCODE, T.CGC and T.CGNAME values of the detail filter.
                    string[] aSubQuery = UBString.SplitterByComma2(m_SubQuery, 3);
                    m_SubQuery = "AND T.UCODE = " + UBString.QuotedStr(aSubQuery[0]) + " ";
                    m_SubQuery += "AND T.CGC = " + UBString.QuotedStr(aSubQuery[1]) + " ";
                    m_SubQuery += "AND T.CGNAME = " + UBString.QuotedStr(aSubQuery[2]) + " ";
                    // The filter is cleared, so only the three code conditions above narrow the
                    // detail rows.
                    m_Filter = string.Empty;
                }
            }

            // 진찰료 matches item codes starting with 0 followed by 1 or 2, written as a character
            // class. PostgreSQL's LIKE has no bracket classes, so the SIMILAR TO form is used
            // there instead.
            if(m_Condi.AddVal1 == "진찰료")
            {
                string aAdd = "AND T.ITEM LIKE " + UBString.QuotedStr("0[12]%");
                string aAdd2 = "AND T.ITEM SIMILAR TO " + UBString.QuotedStr("0[1|2]%");
                aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.JinCal), 2);

                if(YSRConnect.UsingPostgreSql)
                    aAddVal1 = aAdd2;
                else
                    aAddVal1 = aAdd;
            }
            else
            {
                // Each listed item name maps its enItem value to a two-character code that becomes
                // a LIKE prefix. 전체 and any unlisted name leave aStr empty, so the pattern is just
                // '%' and no prefix narrows the rows.
                aStr = string.Empty;
                switch(m_Condi.AddVal1)
                {
                    case "입원료":
                        aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.IpwonFee), 2);
                        break;
                    case "처방료":
                        aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.CheoBangFee), 2);
                        break;
                    case "주사료":
                        aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Inject), 2);
                        break;
                    case "마취료":
                        aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Anesthesia), 2);
                        break;
                    case "이학요법":
                        aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Physical), 2);
                        break;
                    case "정신요법":
                        aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Psycho), 2);
                        break;
                    case "처치수술":
                        aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Operation), 2);
                        break;
                    case "검사":
                        aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Exam), 2);
                        break;
                    case "방사선":
                        aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.X_Ray), 2);
                        break;
                    case "CT, MRI":
                        aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.CT_Mri), 2);
                        break;
                    case "산재":
                        aStr = UBString.IntToStr(UBString.ConvEnumToInt(enItem.Industrial), 2);
                        break;
                    case "전체":
                        aStr = "";
                        break;
                }

                // Default item filter: if aStr is XY, this becomes T.ITEM LIKE 'XY%'.
                aAddVal1 = "AND T.ITEM LIKE " + UBString.QuotedStr(aStr + "%") + " ";
                // Two items change the default. 검사 replaces it with items starting 09 plus items
                // starting 11 whose CGC starts with EB or VC. CT, MRI keeps its prefix but
                // excludes CGC values starting with EB or VC.
                switch (m_Condi.AddVal1)
                {
                    case "검사":
                        aAddVal1 = "AND ((T.ITEM LIKE '09%') OR ";
                        aAddVal1 += "     ((t.ITEM LIKE '11%') AND ((T.CGC LIKE 'EB%') OR (T.CGC LIKE 'VC%')))";
                        aAddVal1 += ") ";
                        break;
                    case "CT, MRI":
                        aAddVal1 += "AND T.CGC NOT LIKE 'EB%' ";
                        aAddVal1 += "AND T.CGC NOT LIKE 'VC%' ";
                        break;
                }
            
            } // if(m_Condi.AddVal1 == "진찰료") 이게 아닐때....

            // The value is the insurance-type table index (0 to 7) passed to YSRBohumTable. "8"
            // means all eight tables joined with UNION ALL, as does any unlisted value.
            switch(m_Condi.AddVal2)
            {
                case "보험외래":
                    aAddVal2 = "0";
                    break;
                case "보호외래":
                    aAddVal2 = "1";
                    break;
                case "보험입원":
                    aAddVal2 = "2";
                    break;
                case "보호입원":
                    aAddVal2 = "3";
                    break;
                case "산재전체":
                    aAddVal2 = "4";
                    break;
                case "산재외래":
                    aAddVal2 = "5";
                    break;
                case "산재입원":
                    aAddVal2 = "6";
                    break;
                case "자동차보험":
                    aAddVal2 = "7";
                    break;
                case "전체":
                default:
                    aAddVal2 = "8";
                    break;
            }

            // Read once here so that ExecuteLoad can choose, column by column, between FACECODE
            // and TRCODE.
            aIsExistFACECodeInBaseCode = YSRTrTable.IsExistFACECodeInBASECODE();
        }

        /// <summary>
        /// List-mode display. Only when LoadData returns true does it bind the grid, apply column
        /// rights and formats, and load widths. Otherwise the grid is left untouched and a new
        /// empty table is returned.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable aTable = new DataTable();
            DataTable aColAuthTable = new DataTable();

            if(this.LoadData())
            {
                // The grid binds to the whole data set, and DataMember picks the list's table
                // inside it.
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.ChungguOrderInfoList.DataTable.TableName;

                aTable = this.ChungguOrderInfoList.DataTable;
                aColAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if(aTable.Columns.Count > 0)
                {
                    for(int i = 0; i < aTable.Columns.Count; i++)
                    {
                        DataColumn aCol = aTable.Columns[i];

                        // Grid column i is set from table column i, so grid columns follow the
                        // table's column order. Every column starts read-only and hidden.
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aCol.Caption;
                        m_Grid.Cols[i].Visible = false;

						// Only SUMPRICE is right-aligned with thousands separators; for example,
						// 1234567 shows as 1,234,567.
						if(aCol.ColumnName == ChungguOrderInfoList.SUMPRICE.ColumnName)
						{
							m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
							m_Grid.Cols[i].Format = "#,##0";
						}

                        // Only these six columns can become visible. Each needs a rights row whose
                        // AUTH is 1 and whose COL equals the column name; every other column stays
                        // hidden.
                        if(aCol.ColumnName == ChungguOrderInfoList.CGC.ColumnName | 
                           aCol.ColumnName == ChungguOrderInfoList.TRCODE.ColumnName |
                           aCol.ColumnName == ChungguOrderInfoList.CGNAME.ColumnName |
                           aCol.ColumnName == ChungguOrderInfoList.CNTUCODE.ColumnName |
                           aCol.ColumnName == ChungguOrderInfoList.SUMPRICE.ColumnName |
                           aCol.ColumnName == ChungguOrderInfoList.FACECODE.ColumnName)
                        {
                            for(int j = 0; j < aColAuthTable.Rows.Count; j++)
                            {
                                // When FACECODE exists in the base code table, TRCODE is always
                                // skipped; otherwise FACECODE is skipped. So only one of the two
                                // code columns can appear.
                                if (aIsExistFACECodeInBaseCode == true
                                    && aCol.ColumnName == ChungguOrderInfoList.TRCODE.ColumnName)
                                    continue;
                                if (aIsExistFACECodeInBaseCode == false
                                    && aCol.ColumnName == ChungguOrderInfoList.FACECODE.ColumnName)
                                    continue;

                                DataRow aAuthRow = aColAuthTable.Rows[j];
                                if(aAuthRow["AUTH"].ToString() == "1" && aAuthRow["COL"].ToString() == aCol.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    // The first matching rights row is enough to show the column.
                                    break;
                                }
                            }
                        }
                    }
                }
              
                
                string aValue = string.Empty;      
                int aIniValue = 0;
                              
                StringBuilder aReturn = new StringBuilder(512);

                // Widths come from section TwoGrid under the key StatId_WIDTH; NoData is the
                // default returned when the key is missing.
                CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString()+"_WIDTH", "NoData", aReturn, 512, m_IniFile);

                aValue = aReturn.ToString();

                // The value is a space-separated width list in column order. For 80 120 60 the
                // columns get 80, 120 and 60, and every later column also gets 60, because the
                // last token has no space and is read again. A non-numeric token makes
                // Convert.ToInt32 throw.
                if(aValue != "NoData" && aValue.Trim() != "")
                {
                    for(int i=0; i < aTable.Columns.Count; i++)
                    {
                        int aspace = aValue.IndexOf(" ", 0, aValue.Length);

                        if(aspace != -1)
                        {                                
                            aIniValue = Convert.ToInt32(aValue.Substring(0, aspace));                                 
                            // Remove drops the number just read, and Trim removes the separating
                            // spaces so the next IndexOf finds the following gap.
                            aValue = aValue.Remove(0, aspace).Trim();
                        }
                        else
                        {
                            aIniValue = Convert.ToInt32(aValue);
                        }

                        m_Grid.Cols[i].Width = aIniValue;
                    }
                }
            }
            // Returns the filled list table after a load, or the new empty table when LoadData
            // returned false.
            return aTable;
        }

        /// <summary>
        /// Detail-mode display. It follows the same steps as ExecuteLoad, but for the per-claim
        /// columns and with no FACECODE/TRCODE switch.
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            DataTable aTable = new DataTable();
            DataTable aColAuthTable = new DataTable();

            if (this.LoadData())
            {
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.ChungguOrderInfoList.DataTable.TableName;

                aTable = this.ChungguOrderInfoList.DataTable;
                aColAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aTable.Columns.Count > 0)
                {
                    for (int i = 0; i < aTable.Columns.Count; i++)
                    {
                        DataColumn aCol = aTable.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aCol.Caption;
                        m_Grid.Cols[i].Visible = false;

                        // JINRYOBI, CHUNGGU and BONGY are amounts, so they are right-aligned with
                        // thousands separators.
                        if (aCol.ColumnName == ChungguOrderInfoList.JINRYOBI.ColumnName |
                            aCol.ColumnName == ChungguOrderInfoList.CHUNGGU.ColumnName |
                            aCol.ColumnName == ChungguJinryobiInfoList.BONGY.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }

                        // Only these ten columns can be shown, each only when the rights table has
                        // a row with AUTH 1 naming it.
                        if (aCol.ColumnName == ChungguOrderInfoList.CNO.ColumnName |
                            aCol.ColumnName == ChungguOrderInfoList.PATIENT.ColumnName |
                            aCol.ColumnName == ChungguOrderInfoList.JJGUBUN.ColumnName |
                            aCol.ColumnName == ChungguOrderInfoList.AUDEPT.ColumnName |
                            aCol.ColumnName == ChungguOrderInfoList.UCODE.ColumnName |
                            aCol.ColumnName == ChungguOrderInfoList.JINRYOBI.ColumnName |
                            aCol.ColumnName == ChungguOrderInfoList.CHUNGGU.ColumnName |
                            aCol.ColumnName == ChungguJinryobiInfoList.BONGY.ColumnName |
                            aCol.ColumnName == ChungguOrderInfoList.SERIAL.ColumnName |
                            aCol.ColumnName == ChungguOrderInfoList.TOTSERIAL.ColumnName)
                        {
                            for (int j = 0; j < aColAuthTable.Rows.Count; j++)
                            {
                                DataRow aAuthRow = aColAuthTable.Rows[j];
                                if (aAuthRow["AUTH"].ToString() == "1" && aAuthRow["COL"].ToString() == aCol.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                string aValue = string.Empty;
                int aIniValue = 0;

                StringBuilder aReturn = new StringBuilder(512);

                // This reads the same TwoGrid key as ExecuteLoad, so the list and detail grids of
                // one StatId share one width list.
                CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", aReturn, 512, m_IniFile);

                aValue = aReturn.ToString();

                // Same parsing as in ExecuteLoad: widths in column order, with the last width
                // repeated for any remaining columns.
                if (aValue != "NoData" && aValue.Trim() != "")
                {
                    for (int i = 0; i < aTable.Columns.Count; i++)
                    {
                        int aspace = aValue.IndexOf(" ", 0, aValue.Length);

                        if (aspace != -1)
                        {
                            aIniValue = Convert.ToInt32(aValue.Substring(0, aspace));
                            aValue = aValue.Remove(0, aspace).Trim();
                        }
                        else
                        {
                            aIniValue = Convert.ToInt32(aValue);
                        }

                        m_Grid.Cols[i].Width = aIniValue;
                    }
                }
            }
            return aTable;
        }
        /// <summary>
        /// Builds one SQL string from the manager's filters and fills the list table. In detail mode
        /// the rows are read directly; in list mode CombineQuery1 reads them and adds a totals row.
        /// Returns false only when the data set is missing.
        /// </summary>
        private bool LoadData()
        {
            // aQuery grows by concatenation into one statement whose SELECT branches are joined
            // with UNION ALL.
            string aQuery = string.Empty;
            Boolean aCreateTableFlag;

            if (this.m_DataSet != null)
            {
                string vCGNormaltable = string.Empty;
                string vCGTrtable = string.Empty;
                // Number of passes for the current insurance type: 1 normally, raised to 2 when a
                // second table pair is added.
                int aCreateTableCount = 1;

                // When GetPsy returns true, types 1 and 3 also read the CGJ table pair, so each of
                // those types gets a second SELECT.
                aCreateTableFlag = YSRBohumTable.GetPsy();

                // Detail mode: one row per claim, with patient, department and amount columns.
                if (m_SubQuery != string.Empty)
                {
                    // Index 8 unions all eight insurance types, from 0 to 7.
                    if (aAddVal2 == "8")
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            // Table names depend on the start year, the type index and the user
                            // id.
                            vCGNormaltable = YSRBohumTable.CGNormalTable(aStartYear.ToString(), j, m_Condi.UserId);
                            vCGTrtable = YSRBohumTable.CGTrTable(aStartYear.ToString(), j, m_Condi.UserId);
                            
                            for (int i = 1; i <= aCreateTableCount; i++)
                            {
                                // JJGUBUN 2 shows as 정률 and 3 or 4 as 정액; any other value gives
                                // NULL, since the CASE has no ELSE.
                                aQuery += "SELECT N.CNO, N.PATIENT, (CASE N.JJGUBUN WHEN 2 THEN '정률' WHEN 3 THEN '정액' WHEN 4 THEN '정액'END) AS JJGUBUN, ";
                                // For types 0 to 3 the first pass adds the UNDER100 columns into
                                // JINRYOBI, CHUNGGU and BONGY. The second pass on the CGJ tables,
                                // and all of types 4 to 7, read the plain columns.
                                switch (j.ToString())
                                {
                                    case "0":
                                    case "1":
                                    case "2":
                                    case "3":
                                        if(i == 1)
                                        {
                                            aQuery += "N.UDEPT, GetUDeptToHan(N.UDEPT) AS AUDEPT, N.UCODE, ";
                                            aQuery += "(N.JINRYOBI + N.TOTUNDER100) AS JINRYOBI, ";
                                            aQuery += "(N.CHUNGGU + N.CHUNGGUUNDER100) AS CHUNGGU, ";
                                            aQuery += "(N.BONIN + N.BONINUNDER100) AS BONGY, N.SERIAL, N.TOTSERIAL ";
                                        }
                                        else
                                            aQuery += "N.UDEPT, GetUDeptToHan(N.UDEPT) AS AUDEPT, N.UCODE, N.JINRYOBI, N.CHUNGGU, N.BONIN AS BONGY, N.SERIAL, N.TOTSERIAL ";

                                        break;
                                    case "4":
                                    case "5":
                                    case "6":
                                    case "7":
                                        aQuery += "N.UDEPT, GetUDeptToHan(N.UDEPT) AS AUDEPT, N.UCODE, N.JINRYOBI, N.CHUNGGU, N.BONIN AS BONGY, N.SERIAL, N.TOTSERIAL ";
                                        break;
                                }

                                aQuery += "FROM " + vCGNormaltable + " AS N ";
                                aQuery += "  INNER JOIN " + vCGTrtable + " AS T ";
                                aQuery += "     ON N.ONO = T.ONO ";
                                aQuery += "       AND N.JRMM = T.JRMM ";

                                // aDuration holds one AND, so Replace turns it into the WHERE that
                                // opens the filter; each later fragment can then start with AND.
                                aQuery += aDuration.Replace("AND", "WHERE");

                                // Type index to filter: 0 is ADMOPD 1 with UDEPT 1 or 2, and 1 is
                                // ADMOPD 1 with UDEPT 3 or 4. Types 2 and 3 repeat those with
                                // ADMOPD 0, 4 is UDEPT 6 alone, 5 and 6 are UDEPT 6 with ADMOPD 1
                                // or 0, and 7 is UDEPT 5.
                                switch (j)
                                {
                                    case 0:
                                        aQuery += "AND ADMOPD = 1 ";
                                        aQuery += "AND (UDEPT = 1 OR UDEPT = 2) ";
                                        break;
                                    case 1:
                                        aQuery += "AND ADMOPD = 1 ";
                                        aQuery += "AND (UDEPT = 3 OR UDEPT = 4) ";
                                        break;
                                    case 2:
                                        aQuery += "AND ADMOPD = 0 ";
                                        aQuery += "AND (UDEPT = 1 OR UDEPT = 2) ";
                                        break;
                                    case 3:
                                        aQuery += "AND ADMOPD = 0 ";
                                        aQuery += "AND (UDEPT = 3 OR UDEPT = 4) ";
                                        break;
                                    case 4:
                                        aQuery += "AND UDEPT = 6 ";
                                        break;
                                    case 5:
                                        aQuery += "AND ADMOPD = 1 ";
                                        aQuery += "AND UDEPT = 6 ";
                                        break;
                                    case 6:
                                        aQuery += "AND ADMOPD = 0 ";
                                        aQuery += "AND UDEPT = 6 ";
                                        break;
                                    case 7:
                                        aQuery += "AND UDEPT = 5 ";
                                        break;
                                }

                                aQuery += aAddVal1;
                                aQuery += m_SubQuery;

                                // Trace for j = 1 with the flag true: pass i = 1 writes its SELECT
                                // on the normal tables, then the names switch to the CGJ pair,
                                // UNION ALL is added and the count rises to 2. Pass i = 2 then
                                // selects from the CGJ tables and resets the count to 1, which
                                // ends the loop and leaves the next type with one pass.
                                if (j == 1 || j == 3)
                                {
                                    if (aCreateTableFlag == true)
                                    {
                                        vCGNormaltable = YSRBohumTable.CGJNormalTable(aStartYear.ToString(), 1, m_Condi.UserId);
                                        vCGTrtable = YSRBohumTable.CGJTrTable(aStartYear.ToString(), 1, m_Condi.UserId);

                                        if (i == 1)
                                        {
                                            aQuery += "UNION ALL ";
                                            aCreateTableCount++;
                                        }
                                        else
                                        {
                                            aCreateTableCount = 1;
                                        }
                                    }
                                }

                            }

                            // UNION ALL joins consecutive types; none follows type 7, so the
                            // statement ends after the last SELECT.
                            if (j < 7)
                                aQuery += "UNION ALL ";
                        }
                    }
                    else
                    {
                        // Single type: aAddVal2 is 0 to 7 here and serves both as the table index
                        // and in the string switches below.
                        vCGNormaltable = YSRBohumTable.CGNormalTable(aStartYear.ToString(), Convert.ToInt32(aAddVal2), m_Condi.UserId);
                        vCGTrtable = YSRBohumTable.CGTrTable(aStartYear.ToString(), Convert.ToInt32(aAddVal2), m_Condi.UserId);
                        
                        for (int i = 1; i <= aCreateTableCount; i++)
                        {
                            aQuery += "SELECT N.CNO, N.PATIENT, (CASE N.JJGUBUN WHEN 2 THEN '정률' WHEN 3 THEN '정액' WHEN 4 THEN '정액'END) AS JJGUBUN, ";
                            switch (aAddVal2)
                            {
                                case "0":
                                case "1":
                                case "2":
                                case "3":
                                    if(i == 1)
                                    {
                                        aQuery += "N.UDEPT, GetUDeptToHan(N.UDEPT) AS AUDEPT, N.UCODE, ";
                                        aQuery += "(N.JINRYOBI + N.TOTUNDER100) AS JINRYOBI, ";
                                        aQuery += "(N.CHUNGGU + N.CHUNGGUUNDER100) AS CHUNGGU, ";
                                        aQuery += "(N.BONIN + N.BONINUNDER100) AS BONGY, N.SERIAL, N.TOTSERIAL ";
                                    }
                                    else
                                        aQuery += "N.UDEPT, GetUDeptToHan(N.UDEPT) AS AUDEPT, N.UCODE, N.JINRYOBI, N.CHUNGGU, N.BONIN AS BONGY, N.SERIAL, N.TOTSERIAL ";
                                    break;
                                case "4":
                                case "5":
                                case "6":
                                case "7":
                                    aQuery += "N.UDEPT, GetUDeptToHan(N.UDEPT) AS AUDEPT, N.UCODE, N.JINRYOBI, N.CHUNGGU, N.BONIN AS BONGY, N.SERIAL, N.TOTSERIAL ";
                                    break;
                            }

                            aQuery += "FROM " + vCGNormaltable + " AS N ";
                            aQuery += "  INNER JOIN " + vCGTrtable + " AS T ";
                            aQuery += "    ON N.ONO = T.ONO ";
                            aQuery += "      AND N.JRMM = T.JRMM ";

                            aQuery += aDuration.Replace("AND", "WHERE");

                            switch (aAddVal2)
                            {
                                case "0":
                                    aQuery += "AND ADMOPD = 1 ";
                                    aQuery += "AND (UDEPT = 1 OR UDEPT = 2) ";
                                    break;
                                case "1":
                                    aQuery += "AND ADMOPD = 1 ";
                                    aQuery += "AND (UDEPT = 3 OR UDEPT = 4) ";
                                    break;
                                case "2":
                                    aQuery += "AND ADMOPD = 0 ";
                                    aQuery += "AND (UDEPT = 1 OR UDEPT = 2) ";
                                    break;
                                case "3":
                                    aQuery += "AND ADMOPD = 0 ";
                                    aQuery += "AND (UDEPT = 3 OR UDEPT = 4) ";
                                    break;
                                case "4":
                                    aQuery += "AND UDEPT = 6 ";
                                    break;
                                case "5":
                                    aQuery += "AND ADMOPD = 1 ";
                                    aQuery += "AND UDEPT = 6 ";
                                    break;
                                case "6":
                                    aQuery += "AND ADMOPD = 0 ";
                                    aQuery += "AND UDEPT = 6 ";
                                    break;
                                case "7":
                                    aQuery += "AND UDEPT = 5 ";
                                    break;
                            }

                            aQuery += aAddVal1;
                            aQuery += m_SubQuery;

                            // Same second-pass logic as above. The count is not reset here, but
                            // after i = 2 the loop condition i <= 2 fails, so at most two passes
                            // run.
                            if (aAddVal2 == "1" || aAddVal2 == "3")
                            {
                                if (aCreateTableFlag == true)
                                {
                                    vCGNormaltable = YSRBohumTable.CGJNormalTable(aStartYear.ToString(), 1, m_Condi.UserId);
                                    vCGTrtable = YSRBohumTable.CGJTrTable(aStartYear.ToString(), 1, m_Condi.UserId);

                                    if (i == 1)
                                    {
                                        aQuery += "UNION ALL ";
                                        aCreateTableCount++;
                                    }
                                }
                            }

                        }
                    }
                }
                else
                {
                    // List mode: each inner SELECT counts and sums order rows per code in one
                    // table. The outer SELECT regroups them, so a code with 3 rows under type 0
                    // and 2 under type 2 ends as one row with CNTUCODE 5.
                    if (aAddVal2 == "8")
                    {
                        aQuery += "SELECT CGC, FACECODE, TRCODE, UCODE, SUM(CNTUCODE) AS CNTUCODE, CGNAME, SUM(SUMPRICE) AS SUMPRICE ";
                        aQuery += "FROM ( ";
                        for (int j = 0; j < 8; j++)
                        {
                            vCGNormaltable = YSRBohumTable.CGNormalTable(aStartYear.ToString(), j, m_Condi.UserId);
                            vCGTrtable = YSRBohumTable.CGTrTable(aStartYear.ToString(), j, m_Condi.UserId);
                            
                            for (int i = 1; i <= aCreateTableCount; i++)
                            {
                                aQuery += "SELECT ";
                                // SetFACECODEBohum supplies the select text ahead of T.CGC; the
                                // GROUP BY FACECODE below and the outer query both need it to
                                // yield a FACECODE column.
                                aQuery += YSRTrTable.SetFACECODEBohum(aSetFACECode, vCGTrtable);
                                // TRCODE is T.UCODE under a second name, so each list row carries
                                // the code twice.
                                aQuery += "T.CGC, T.UCODE AS TRCODE, T.UCODE, COUNT(T.UCODE) AS CNTUCODE, T.CGNAME, SUM(T.PRICE) AS SUMPRICE ";
                                aQuery += "FROM " + vCGTrtable + " AS T ";
                                aQuery += "  INNER JOIN " + vCGNormaltable + " AS N";
                                aQuery += "     ON T.ONO = N.ONO ";
                                aQuery += "       AND T.JRMM = N.JRMM ";

                                aQuery += aDuration.Replace("AND", "WHERE");

                                // Here the item filter comes before the type filter; both are
                                // joined with AND, so the order does not change the rows.
                                aQuery += aAddVal1;

                                switch (j)
                                {
                                    case 0:
                                        aQuery += "AND ADMOPD = 1 ";
                                        aQuery += "AND (UDEPT = 1 OR UDEPT = 2) ";
                                        break;
                                    case 1:
                                        aQuery += "AND ADMOPD = 1 ";
                                        aQuery += "AND (UDEPT = 3 OR UDEPT = 4) ";
                                        break;
                                    case 2:
                                        aQuery += "AND ADMOPD = 0 ";
                                        aQuery += "AND (UDEPT = 1 OR UDEPT = 2) ";
                                        break;
                                    case 3:
                                        aQuery += "AND ADMOPD = 0 ";
                                        aQuery += "AND (UDEPT = 3 OR UDEPT = 4) ";
                                        break;
                                    case 4:
                                        aQuery += "AND UDEPT = 6 ";
                                        break;
                                    case 5:
                                        aQuery += "AND ADMOPD = 1 ";
                                        aQuery += "AND UDEPT = 6 ";
                                        break;
                                    case 6:
                                        aQuery += "AND ADMOPD = 0 ";
                                        aQuery += "AND UDEPT = 6 ";
                                        break;
                                    case 7:
                                        aQuery += "AND UDEPT = 5 ";
                                        break;
                                }

                                // Grouping per table gives partial counts and sums, which the
                                // outer query adds together.
                                aQuery += "GROUP BY T.UCODE, T.CGNAME, T.CGC, FACECODE ";

                                if (j == 1 || j == 3)
                                {
                                    if (aCreateTableFlag == true)
                                    {
                                        vCGNormaltable = YSRBohumTable.CGJNormalTable(aStartYear.ToString(), 1, m_Condi.UserId);
                                        vCGTrtable = YSRBohumTable.CGJTrTable(aStartYear.ToString(), 1, m_Condi.UserId);
                                             
                                        if (i == 1)
                                        {
                                            aQuery += "UNION ALL ";
                                            aCreateTableCount++;
                                        }
                                        else
                                        {
                                            aCreateTableCount = 1;
                                        }
                                    }
                                }
                            }

                            if (j < 7)
                                aQuery += "UNION ALL ";

                            // After the last type the derived table is closed, regrouped across
                            // all types and sorted by CGC, then FACECODE.
                            if (j == 7)
                            {
                                aQuery += "  ) AS A ";
                                aQuery += "GROUP BY TRCODE, UCODE, CGNAME, CGC , FACECODE ";
                                aQuery += "ORDER BY 1, 2 ";
                            }
                        }
                    }
                    else
                    {
                        // Single type in list mode: one derived table, with a second pass only for
                        // types 1 and 3 when GetPsy is true.
                        vCGNormaltable = YSRBohumTable.CGNormalTable(aStartYear.ToString(), Convert.ToInt32(aAddVal2), m_Condi.UserId);
                        vCGTrtable = YSRBohumTable.CGTrTable(aStartYear.ToString(), Convert.ToInt32(aAddVal2), m_Condi.UserId);

                        aQuery += "SELECT CGC, FACECODE, TRCODE, UCODE, SUM(CNTUCODE) AS CNTUCODE, CGNAME, SUM(SUMPRICE) AS SUMPRICE ";
                        aQuery += "FROM ( ";
                        for (int i = 1; i <= aCreateTableCount; i++)
                        {
                            aQuery += "SELECT ";
                            aQuery += YSRTrTable.SetFACECODEBohum(aSetFACECode, vCGTrtable);
                            aQuery += "T.CGC, T.UCODE AS TRCODE, T.UCODE, COUNT(T.UCODE) AS CNTUCODE, T.CGNAME, SUM(T.PRICE) AS SUMPRICE ";
                            aQuery += "FROM " + vCGTrtable + " AS T ";
                            aQuery += "  INNER JOIN " + vCGNormaltable + " AS N ";
                            aQuery += "     ON T.ONO = N.ONO ";
                            aQuery += "       AND T.JRMM = N.JRMM ";

                            aQuery += aDuration.Replace("AND", "WHERE");

                            aQuery += aAddVal1;

                            switch (aAddVal2)
                            {
                                case "0":
                                    aQuery += "AND ADMOPD = 1 ";
                                    aQuery += "AND (UDEPT = 1 OR UDEPT = 2) ";
                                    break;
                                case "1":
                                    aQuery += "AND ADMOPD = 1 ";
                                    aQuery += "AND (UDEPT = 3 OR UDEPT = 4) ";
                                    break;
                                case "2":
                                    aQuery += "AND ADMOPD = 0 ";
                                    aQuery += "AND (UDEPT = 1 OR UDEPT = 2) ";
                                    break;
                                case "3":
                                    aQuery += "AND ADMOPD = 0 ";
                                    aQuery += "AND (UDEPT = 3 OR UDEPT = 4) ";
                                    break;
                                case "4":
                                    aQuery += "AND UDEPT = 6 ";
                                    break;
                                case "5":
                                    aQuery += "AND ADMOPD = 1 ";
                                    aQuery += "AND UDEPT = 6 ";
                                    break;
                                case "6":
                                    aQuery += "AND ADMOPD = 0 ";
                                    aQuery += "AND UDEPT = 6 ";
                                    break;
                                case "7":
                                    aQuery += "AND UDEPT = 5 ";
                                    break;
                            }

                            aQuery += "GROUP BY T.UCODE, T.CGNAME, T.CGC , FACECODE ";

                            if (aAddVal2 == "1" || aAddVal2 == "3")
                            {
                                if (aCreateTableFlag == true)
                                {
                                    vCGNormaltable = YSRBohumTable.CGJNormalTable(aStartYear.ToString(), 1, m_Condi.UserId);
                                    vCGTrtable = YSRBohumTable.CGJTrTable(aStartYear.ToString(), 1, m_Condi.UserId);
                                     
                                    if (i == 1)
                                    {
                                        aQuery += "UNION ALL ";
                                        aCreateTableCount++;
                                    }
                                }
                            }
                        }

                        aQuery += "   ) AS A ";
                        aQuery += "GROUP BY TRCODE, UCODE, CGNAME, CGC , FACECODE ";
                        // Sorted by outer columns 1 and 3, which are CGC and TRCODE.
                        aQuery += "ORDER BY 1, 3 ";
                    }
                }

                // Clearing both the set and the list's table removes rows from a previous load, so
                // repeated Execute calls do not accumulate rows.
                this.m_DataSet.Clear();
                this.m_ChungguOrderInfoList.DataTable.Clear();

                // Detail rows go straight into the list's table; list rows pass through
                // CombineQuery1, which adds the totals row.
                if (m_SubQuery != string.Empty)
                {
                    YSRConnect.YSRExecuteFill(aQuery, this.m_ChungguOrderInfoList.DataTable);
                }
                else
                {
                       this.CombineQuery1(aQuery); 
                }

                if(this.m_ChungguOrderInfoList.Count >= 0)
                {
                    // Captions are set after the fill so that ExecuteLoad and ExecuteLoadSub can
                    // copy them into the grid headers.
                    this.m_ChungguOrderInfoList.SetColsCaption();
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
        /// Copies the grouped rows into the list's table and appends one totals row. For example,
        /// two rows with CNTUCODE 3 and 5 and SUMPRICE 1200 and 800 give a totals row of 8 and
        /// 2000.
        /// </summary>
        private void CombineQuery1(string aQuery)
        {
            // The query result is read into a separate table named PATIENT, not into the list's
            // table.
            DataTable aTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            Double aUcodeSum = 0;
            Double aSumPriceSum = 0;
		    for (int i = 0; i < aTable.Rows.Count; i++)
            {
                DataRow aRow = aTable.Rows[i];

                DataRow aInsertRow = m_ChungguOrderInfoList.DataTable.NewRow();
		        aInsertRow[ChungguOrderInfoList.CGC.ColumnName] = aRow["CGC"].ToString();
				aInsertRow[ChungguOrderInfoList.FACECODE.ColumnName] = aRow["FACECODE"].ToString();
		        aInsertRow[ChungguOrderInfoList.UCODE.ColumnName] = aRow["UCODE"].ToString();
                aInsertRow[ChungguOrderInfoList.TRCODE.ColumnName] = aRow["TRCODE"].ToString();
                aInsertRow[ChungguOrderInfoList.CGNAME.ColumnName] = aRow["CGNAME"].ToString();
                aInsertRow[ChungguOrderInfoList.CNTUCODE.ColumnName] = aRow["CNTUCODE"].ToString();
                aInsertRow[ChungguOrderInfoList.SUMPRICE.ColumnName] = aRow["SUMPRICE"].ToString();

                m_ChungguOrderInfoList.DataTable.Rows.Add(aInsertRow);

                // Running totals for the totals row, taken from the same rows just copied.
                aUcodeSum += Convert.ToInt32(aRow["CNTUCODE"]);
                aSumPriceSum += Convert.ToInt32(aRow["SUMPRICE"]);
            }

            DataRow aSumRow = m_ChungguOrderInfoList.DataTable.NewRow();
            // 합계 in CGC, FACECODE and UCODE marks the totals row. A sub-query built from this row
            // contains 합계, and InitDataValue then drops the code filter.
            aSumRow[ChungguOrderInfoList.CGC.ColumnName] = "합계";
			aSumRow[ChungguOrderInfoList.FACECODE.ColumnName] = "합계";
            aSumRow[ChungguOrderInfoList.UCODE.ColumnName] = "합계";
            // TRCODE and CGNAME stay empty, so the totals row carries only the two sums besides
            // its 합계 markers.
            aSumRow[ChungguOrderInfoList.TRCODE.ColumnName] = string.Empty;
            aSumRow[ChungguOrderInfoList.CGNAME.ColumnName] = string.Empty;
            aSumRow[ChungguOrderInfoList.CNTUCODE.ColumnName] = aUcodeSum;
            aSumRow[ChungguOrderInfoList.SUMPRICE.ColumnName] = aSumPriceSum;

            m_ChungguOrderInfoList.DataTable.Rows.Add(aSumRow);
        }
    }
}
