/*
 * Runs a per-patient visit and charge statistic for a date range and shows it in a C1FlexGrid. The
 * constructor calls InitDataValue, which fixes the ini path, creates the DataSet with its PATIENT
 * table and turns the search condition into SQL fragments held in fields. ExecuteLoad calls
 * LoadData, which stitches those fragments into one UNION ALL query over the yearly JSO and
 * TSUNABO tables, fills the table and sets captions; ExecuteLoad then binds the grid, hides
 * columns the authority table does not grant, formats money columns and applies ini widths.
 * Because the fragments are built once, later changes to the condition object are not seen by a
 * later ExecuteLoad.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// 클 래 스 : IncomePaJsDateManager
    /// 클래스설명 : 통계조회_환자별 내원횟수에 관한 매니져 클래스
    /// </summary>
    public class IncomePaJsDateManager
    {
        private IncomePaJsDateInfoList m_IncomePaJsDateInfoList;
        private DataSet m_DataSet;
        private C1FlexGrid m_Grid;
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi;
        private string m_SubQuery = String.Empty;
        private string m_Filter = String.Empty;
        private static string m_DataSetName = "PaJsDateInfoSet";

        /// <summary>
        /// Year bounds and WHERE fragments computed once by InitDataValue and concatenated by
        /// LoadData; each non-empty fragment begins with its own AND.
        /// </summary>
        private int aStartYear;
        private int aEndYear;
        private string aSubCondi;
        private string aDuration;
        private string aUDept;
        /// <summary>
        /// m_AddSearch1 opens an outer SELECT around the whole query, and m_AddSearch2 supplies its
        /// closing parenthesis and the filters on the aggregated columns.
        /// </summary>
        private string m_AddSearch1;
        private string m_AddSearch2;
        private string m_IniFile = String.Empty;

        public IncomePaJsDateInfoList IncomePaJsDateInfoList
        {
            get
            {
                return m_IncomePaJsDateInfoList; 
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
        /// 생 성 자 : IncomePaJsDateManager(NorlaDor.YSR.YSRComClass.YSRStatSearchCondi, C1.Win.C1FlexGrid.C1FlexGrid, String)
        /// 클래스설명 : 통계조회_환자별 내원횟수에 관한 매니져 생성자
        /// </summary>
        public IncomePaJsDateManager(NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi
                                , C1FlexGrid aGrid, String aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;
            m_SubQuery = String.Empty;

            // All SQL fragments are built here from the condition as it stands at construction;
            // aFilter is kept verbatim and inserted just before GROUP BY in every yearly subquery,
            // so it must be empty or begin with AND and end with a space.
            InitDataValue();
        }

        /// <summary>
        /// Turns a user-entered value into an invariant-culture numeric literal so only a number
        /// reaches the SQL text; NumberStyles.Any accepts group separators, so "1,500" becomes
        /// "1500", while null, empty or non-numeric text becomes "0".
        /// </summary>
        private static string SqlNumber(object aValue)
        {
            double number;
            if (double.TryParse(Convert.ToString(aValue), NumberStyles.Any, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }
            return "0";
        }

        private void InitDataValue()
        {
            //ini 파일 경로 가져오기
            int iPos = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
            // Keeps the startup path up to and including its last backslash, its parent folder, so
            // a startup folder X\bin gives X\windows\FStat_C.ini; with no backslash iPos is -1 and
            // the result is the relative path windows\FStat_C.ini.
            m_IniFile = Application.StartupPath.Remove(iPos + 1, Application.StartupPath.Length - iPos - 1);
            m_IniFile = m_IniFile + "windows\\FStat_C.ini";

            m_DataSet = new DataSet(m_DataSetName);

            // The info list creates its table inside this DataSet, which is what ExecuteLoad later
            // binds to the grid.
            m_IncomePaJsDateInfoList = new IncomePaJsDateInfoList(m_DataSet, m_Condi, m_IniFile);

            // Only the years are used, to pick the yearly tables; the exact day bounds go into
            // aDuration. A date string Convert.ToDateTime cannot parse throws here, inside the
            // constructor.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // Both date bounds are inclusive.
            aDuration = "AND J.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration += "AND J.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

            if (m_Condi.UDept != enUDept.All)
            {
                // The department enum's integer is lowered by one to give the stored UDEPT code;
                // an enum value of 2 produces "AND J.UDEPT = 1 ".
                aUDept = "AND J.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1 ) + " ";
            }
            else
            {
                aUDept = string.Empty;
            }

            // At most one clinic scope applies. This branch limits JINRYOSIL to PCINFO rooms whose
            // YOYANGNUM matches the USERINFO row for the current user and chosen SUBJECT; the next
            // two compare room or doctor directly with SubValue, and any other scope adds nothing.
            if (m_Condi.Cli == enCli.진료과별)
            {
                aSubCondi = "AND J.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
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
            
            //추가 검색조건
            m_AddSearch1 = string.Empty;
            m_AddSearch2 = string.Empty;
            // The wrapper is opened when either add-search box is checked; it re-selects the six
            // aggregated columns so the filters below can test aliases such as TOTJINRYOBI and
            // JSCNT.
            if (m_Condi.cbAddSear1 || m_Condi.cbAddSear2)
            {
                m_AddSearch1 = "SELECT CNO, PATIENT, TOTJINRYOBI,  BONNGY, AVGJINRYO,  JSCNT FROM (";
            }

            if (m_Condi.cbAddSear1)
            {
                // cbxAddSear1 picks the column (0 TOTJINRYOBI, 1 BONNGY, 2 AVGJINRYO), the Up
                // radio gives >= and the Dw radio <=; this filter opens the WHERE clause, and any
                // other index adds nothing.
                switch (m_Condi.cbxAddSear1)
                {
                    case 0:
                        if (m_Condi.rbAddSearUp1)
                        {
                            m_AddSearch2 += ") A WHERE TOTJINRYOBI >= " + SqlNumber(m_Condi.tbAddSear1) + " ";
                        }
                        else if (m_Condi.rbAddSearDw1)
                        {
                            m_AddSearch2 += ") A WHERE TOTJINRYOBI <= " + SqlNumber(m_Condi.tbAddSear1) + " ";
                        }
                        break;
                    case 1:
                        if (m_Condi.rbAddSearUp1)
                        {
                            m_AddSearch2 += ") A WHERE BONNGY >= " + SqlNumber(m_Condi.tbAddSear1) + " ";
                        }
                        else if (m_Condi.rbAddSearDw1)
                        {
                            m_AddSearch2 += ") A WHERE BONNGY <= " + SqlNumber(m_Condi.tbAddSear1) + " ";
                        }
                        break;
                    case 2:
                        if (m_Condi.rbAddSearUp1)
                        {
                            m_AddSearch2 += ") A WHERE AVGJINRYO >= " + SqlNumber(m_Condi.tbAddSear1) + " ";
                        }
                        else if (m_Condi.rbAddSearDw1)
                        {
                            m_AddSearch2 += ") A WHERE AVGJINRYO <= " + SqlNumber(m_Condi.tbAddSear1) + " ";
                        }
                        break;
                    default :
                        break;
                }
            }

            // The visit-count filter opens the WHERE clause itself when the first option is off
            // and is joined with AND when it is on; first option on with index 0, Up, "100000" and
            // second on, Up, "3" give ") A WHERE TOTJINRYOBI >= 100000 AND JSCNT >= 3 ".
            if (m_Condi.cbAddSear2)
            {
                if (m_Condi.rbAddSearUp2)
                {
                    if (m_Condi.cbAddSear1)
                    {
                        m_AddSearch2 += "AND JSCNT >= " + SqlNumber(m_Condi.tbAddSear2) + " ";
                    }
                    else
                    {
                        m_AddSearch2 += ") A WHERE JSCNT >= " + SqlNumber(m_Condi.tbAddSear2) + " ";
                    }
                }
                else if (m_Condi.rbAddSearDw2)
                {
                    if (m_Condi.cbAddSear1)
                    {
                        m_AddSearch2 += "AND JSCNT <= " + SqlNumber(m_Condi.tbAddSear2) + " ";
                    }
                    else
                    {
                        m_AddSearch2 += ") A WHERE JSCNT <= " + SqlNumber(m_Condi.tbAddSear2) + " ";
                    }
                }
            }
        }
        
        /// <summary>
        /// 함 수 명 : ExecuteLoad()
        /// 함수설명 : 쿼리의 결과를 불러와서 m_IncomePaJsDateInfoList에 넣는다.
        /// 반 환 값 : 데이터테이블
        /// </summary>
        public DataTable ExecuteLoad()
        {
            // Returned empty when LoadData fails, in which case the grid is not rebound.
            DataTable data = new DataTable();
            DataTable auth = new DataTable();

            if (LoadData())
            {
                // Binding by DataMember shows the info list's table; grid column i is then
                // configured from data column i by position.
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = m_IncomePaJsDateInfoList.DataTable.TableName;

                data = m_IncomePaJsDateInfoList.DataTable;

                auth = YSRQueryCom.GetColumnAuth(m_Condi);

                if (data.Columns.Count > 0)
                {
                    for (int i = 0; i < data.Columns.Count; ++i)
                    {
                        DataColumn col = data.Columns[i];
                        // Every column starts read-only and hidden; only the authority check below
                        // can show it.
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = col.Caption;
                        m_Grid.Cols[i].Visible = false;

                        if (col.ColumnName == IncomePaJsDateInfoList.TOTJINRYOBI.ColumnName
                            || col.ColumnName == IncomePaJsDateInfoList.BONNGY.ColumnName 
                            || col.ColumnName == IncomePaJsDateInfoList.AVGJINRYO.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            // Money columns are right aligned with thousands separators and no
                            // decimals, so 1234567.4 shows as 1,234,567.
                            m_Grid.Cols[i].Format = "#,##0";
                        }

                        //권한설정 칼럼 표시
                        if (col.ColumnName == IncomePaJsDateInfoList.AVGJINRYO.ColumnName
                            || col.ColumnName == IncomePaJsDateInfoList.BONNGY.ColumnName 
                            || col.ColumnName == IncomePaJsDateInfoList.CNO.ColumnName
                            || col.ColumnName == IncomePaJsDateInfoList.JSCNT.ColumnName 
                            || col.ColumnName == IncomePaJsDateInfoList.PATIENT.ColumnName
                            || col.ColumnName == IncomePaJsDateInfoList.TOTJINRYOBI.ColumnName)
                        {
                            // A column becomes visible at the first row of
                            // YSRQueryCom.GetColumnAuth's table whose AUTH text is "1" and whose
                            // COL equals the column name; with no such row it stays hidden.
                            for (int k = 0; k < auth.Rows.Count; ++k)
                            {
                                DataRow row = auth.Rows[k];
                                if (row["AUTH"].ToString() == "1" && row["COL"].ToString() == col.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                //column width load
                String strWidth = string.Empty;
                int widthVal = 0;
                StringBuilder strNum = new StringBuilder(512);

                // Widths come from key "<StatId>_WIDTH" in section OneGrid; the "NoData" default
                // marks a missing key, in which case widths are left unchanged.
                CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH"
                          , "NoData", strNum, 512, m_IniFile);
                strWidth = strNum.ToString();

                if (strWidth != "NoData" && strWidth.Trim() != "")
                {
                    for (int i = 0; i < data.Columns.Count; i++)
                    {
                        // A token that fails to convert throws before it is removed, so the empty
                        // catch leaves that column and every later one at its current width; for
                        // "80 x" on three columns only the first changes.
                        try
                        {
                            // Tokens are consumed one per column, but the last one is never
                            // removed, so "80 120" on four columns gives 80, 120, 120, 120.
                            int idx = strWidth.IndexOf(" ", 0, strWidth.Length);

                            if (idx != -1)
                            {
                                widthVal = Convert .ToInt32(strWidth.Substring(0, idx));
                                strWidth = strWidth.Remove(0, idx).Trim();
                            }
                            else
                            {
                                widthVal = Convert.ToInt32(strWidth);
                            }
                            m_Grid.Cols[i].Width = widthVal;
                        }
                        catch
                        {
                        }
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// 함 수 명 : LoadData()
        /// 함수설명 : 디비에서 쿼리의 결과를 가져옴
        /// 반 환 값 : 성공-True, 실패-False
        /// </summary>

        private bool LoadData()
        {
            string aQuery = string.Empty;

            if (m_DataSet != null)
            {
                // One subquery per calendar year; 2022 to 2024 reads JSO2022, JSO2023 and JSO2024,
                // each joined to the same year's TSUNABO, separated by two UNION ALLs. If the end
                // year precedes the start year nothing is appended and the query stays empty.
                for (int i = aStartYear; i <= aEndYear; i++)
                {
                    // The first pass prepends the optional wrapper and opens the outer aggregation
                    // that folds each patient's per-year rows into one row.
                    if (i == aStartYear)
                    {
                        aQuery = aQuery + m_AddSearch1;
                        aQuery += "SELECT ";
                        aQuery += "TOTAL.CNO, ";
                        aQuery += "TOTAL.PATIENT, ";
                        aQuery += "SUM(TOTAL.TOTJINRYOBI) AS TOTJINRYOBI, ";
                        aQuery += "SUM(TOTAL.BONNGY) AS BONNGY, ";
                        // The average is total charges over total visits for the whole range, not
                        // a mean of yearly averages: 300000 over 3 visits in one year and 100000
                        // over 1 in the next give 400000 / 4 = 100000.
                        aQuery += "SUM(TOTAL.TOTJINRYOBI)/SUM(TOTAL.JSCNT) AS AVGJINRYO, ";
                        aQuery += "SUM(TOTAL.JSCNT) AS JSCNT ";
                        aQuery += "FROM ";
                        aQuery += "( ";
                    }
                    aQuery += "SELECT ";
                    aQuery += "J.CNO, ";
                    aQuery += "P.PATIENT, ";
                    aQuery += "SUM(T.TOTJINRYOBI) AS TOTJINRYOBI, ";
                    aQuery += "SUM(T.BONNGY) AS BONNGY, ";
                    aQuery += "COUNT(J.JSDATE) AS JSCNT ";
                    aQuery += "FROM ";
                    aQuery += "JSO" + i.ToString() + " J ";
                    aQuery += "INNER JOIN TSUNABO" + i.ToString() + " T ";
                    aQuery += "ON J.WNO = T.WNO ";
                    aQuery += "INNER JOIN PATIENT P ";
                    aQuery += "ON J.CNO = P.CNO ";
                    aQuery += "WHERE ";
                    // Counts only doctors whose USERINFO YOYANGNUM equals that of the current
                    // user.
                    aQuery += "J.DOCTORUID IN ( ";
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
                    // Each appended fragment begins with AND, and the caller's m_Filter comes
                    // last, right before GROUP BY.
                    aQuery += aDuration;
                    aQuery += aSubCondi;
                    aQuery += aUDept;         
                    aQuery += m_Filter;
                    aQuery += "GROUP BY J.CNO, P.PATIENT ";

                    // UNION ALL keeps every per-year row, so a patient seen in several years
                    // contributes one row per year to TOTAL before the outer GROUP BY merges them.
                    if (i < aEndYear)
                    {
                        aQuery += "UNION ALL ";
                    }

                    // The derived table is closed only after the last year; m_AddSearch2 then
                    // closes the optional wrapper and adds its WHERE, and ORDER BY 1 sorts by the
                    // first selected column, CNO in both layouts.
                    if (i == aEndYear)
                    {
                        aQuery += ") TOTAL ";
                        aQuery += "GROUP BY TOTAL.CNO, TOTAL.PATIENT  ";
                        aQuery += m_AddSearch2;
                        aQuery += "ORDER BY 1 ";
                    }
                }

                // Clearing the DataSet and the table drops rows from an earlier run so the fill
                // does not append to them.
                m_DataSet.Clear();
                m_IncomePaJsDateInfoList.DataTable.Clear();
                YSRConnect.YSRExecuteFill(aQuery, m_IncomePaJsDateInfoList.DataTable);

                if (m_IncomePaJsDateInfoList.Count >= 0)
                {
                    // Captions are set after each fill so ExecuteLoad can copy them to the grid
                    // columns.
                    m_IncomePaJsDateInfoList.SetColsCaption();
                    
                    return true;
                }
                else
                    return false;
            }
            else
            {
                return false;
            }
        }
    }
}
