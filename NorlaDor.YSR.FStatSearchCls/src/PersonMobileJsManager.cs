/*
 * Builds one of three statistics queries over DDOCDOCRECEIPT rows, runs it, copies the result into
 * the PersonMobileJsInfoList table and binds that table to a C1FlexGrid. The constructor used
 * picks the level: with no sub or detail value the query gives per-month counts, with a sub value
 * it gives per-day counts, and with a detail value it gives one row per record. InitDataValue
 * builds the shared WHERE fragments and the ini path once. Each ExecuteLoad* call then runs
 * LoadData, which builds the query, clears old rows, fills the rows plus a total row where there
 * is one, and sets captions before the grid columns are shown by permission and sized from the ini
 * file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using ChartFX.WinForms;
using ChartFX.WinForms.DataEngine;
using ChartFX.WinForms.Statistics;
using ChartFX.WinForms.Adapters;
using NorlaDor.YSR.YSRComClass;
using C1.Win.C1FlexGrid;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class PersonMobileJsManager
    {
         #region 쿼리 관련 인스턴스 변수
        /// <summary>
        /// Each manager keeps its own query and condition fields.
        /// </summary>
        private string m_SubQuery = string.Empty;
        /// <summary>
        /// Non-empty (together with an empty m_SubQuery or not) selects the detail level in
        /// LoadData; the value is compared to JSDATE unless it is "합계".
        /// </summary>
        private string m_DetailQuery = string.Empty;
        private string m_Filter = string.Empty;
        #endregion

        /// <summary>
        /// Owns the DataTable that the grid shows; it is created in InitDataValue on m_DataSet, and
        /// every Combine* method writes its rows here.
        /// </summary>
        private PersonMobileJsInfoList m_PersonMobileInfoList;

        private DataSet m_DataSet;
        private static string m_DataSetName = "MobileJSInfoSet";
        private C1FlexGrid m_Grid;
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Holds the WHERE fragments built once in InitDataValue; each starts with "AND" so the
        /// query builders can append them in any order after the fixed conditions.
        /// </summary>
        private string aSubCondi;
        private string aDuration;
        private string aAddVal1;
        private int aStartDate;
        private int aEndDate;

        /// <summary>
        /// Full path of FStat_C.ini, derived in InitDataValue and read by LoadGridWidth for the
        /// saved column widths.
        /// </summary>
        string m_IniFile = String.Empty;


        /// <summary>
        /// Monthly level: with both query strings empty, LoadData runs OneGridQry and CombineQuery.
        /// </summary>
        public PersonMobileJsManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;

            m_SubQuery = string.Empty;
            m_DetailQuery = string.Empty;
            
            InitDataValue();
        }

        /// <summary>
        /// Daily level: aSubQuery is the month value that TwoGridQry filters on, or "합계" for the
        /// whole period.
        /// </summary>
        public PersonMobileJsManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;

            m_SubQuery = aSubQuery;
            m_DetailQuery = string.Empty;

            InitDataValue();
        }

        /// <summary>
        /// Detail level: any non-empty aDetailQuery makes LoadData take the ThreeGridQry path, even
        /// if aSubQuery is also set.
        /// </summary>
        public PersonMobileJsManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aDetailQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;

            m_SubQuery = aSubQuery;
            m_DetailQuery = aDetailQuery;

            InitDataValue();
        }

        public PersonMobileJsInfoList PersonMobileInfoList
        {
            get { return m_PersonMobileInfoList; }
        }

        public DataSet DataSet
        {
            get { return this.m_DataSet; }
        }

        private void InitDataValue()
        {
            // The ini path goes up one folder from the startup folder. For example, "C:\App\bin"
            // has its last backslash at index 6, Remove(7, 3) leaves "C:\App\", and the result is
            // "C:\App\windows\FStat_C.ini".
            int aPos = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(aPos + 1, Application.StartupPath.Length - aPos - 1);
            m_IniFile += @"windows\FStat_C.ini";

            // Created before PersonMobileJsInfoList, because the list is built on this DataSet and
            // ExecuteLoad* binds the grid to it.
            m_DataSet = new DataSet(m_DataSetName);

            //조회조건정보를 Set한다.
            m_PersonMobileInfoList = new PersonMobileJsInfoList(m_DataSet, m_Condi, m_IniFile);

            //조회기간
            aDuration = "AND JSDATE >= " + m_Condi.StartDate.QuotedStr() + " ";
            // Both bounds are inclusive, so records on the start and end dates are counted.
            aDuration += "AND JSDATE <= " + m_Condi.EndDate.QuotedStr() + " ";

            //진료실 및 서브조회조건
            if (m_Condi.Cli == enCli.진료과별)
            {
                // Only when Cli is the 진료과별 option is the result limited to the JINRYOSIL matching
                // SubValue; otherwise no fragment is added.
                aSubCondi = "AND JINRYOSIL = " + m_Condi.SubValue.QuotedStr() + "";
            }
            else
            {
                aSubCondi = string.Empty;
            }

            // Reset first so that "전체", or any AddVal1 text not listed below, adds no age filter,
            // since the switch has no default case.
            aAddVal1 = string.Empty;
            switch (m_Condi.AddVal1)
            {
                case "전체":
                    aAddVal1 = string.Empty;
                    break;
                case "0~9세":
                    // Each age band computes whole years between BIRTHDAY and today, spelling the
                    // unit and today's date for PostgreSQL ('year', current_date) or the other
                    // dialect (YEAR, CURRENT DATE); BETWEEN includes both ends, so 9 falls in the
                    // 0~9 band.
                    aAddVal1 += "AND DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'year'" : "YEAR") + ", BIRTHDAY, " + (YSRConnect.UsingPostgreSql ? "current_date" : "CURRENT DATE") + ") BETWEEN 0 AND 9 ";
                    break;
                case "10~19세":
                    aAddVal1 += "AND DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'year'" : "YEAR") + ", BIRTHDAY, " + (YSRConnect.UsingPostgreSql ? "current_date" : "CURRENT DATE") + ") BETWEEN 10 AND 19 ";
                    break;
                case "20~29세":
                    aAddVal1 += "AND DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'year'" : "YEAR") + ", BIRTHDAY, " + (YSRConnect.UsingPostgreSql ? "current_date" : "CURRENT DATE") + ") BETWEEN 20 AND 29 ";
                    break;
                case "30~39세":
                    aAddVal1 += "AND DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'year'" : "YEAR") + ", BIRTHDAY, " + (YSRConnect.UsingPostgreSql ? "current_date" : "CURRENT DATE") + ") BETWEEN 30 AND 39 ";
                    break;
                case "40~49세":
                    aAddVal1 += "AND DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'year'" : "YEAR") + ", BIRTHDAY, " + (YSRConnect.UsingPostgreSql ? "current_date" : "CURRENT DATE") + ") BETWEEN 40 AND 49 ";
                    break;
                case "50~59세":
                    aAddVal1 += "AND DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'year'" : "YEAR") + ", BIRTHDAY, " + (YSRConnect.UsingPostgreSql ? "current_date" : "CURRENT DATE") + ") BETWEEN 50 AND 59 ";
                    break;
                case "60~69세":
                    aAddVal1 += "AND DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'year'" : "YEAR") + ", BIRTHDAY, " + (YSRConnect.UsingPostgreSql ? "current_date" : "CURRENT DATE") + ") BETWEEN 60 AND 69 ";
                    break;
                case "70세 이상":
                    aAddVal1 = string.Empty;
                    // The top band has only a lower bound, so every age of 70 or more is included.
                    aAddVal1 = "AND DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'year'" : "YEAR") + ", BIRTHDAY, " + (YSRConnect.UsingPostgreSql ? "current_date" : "CURRENT DATE") + ") >= 70 ";
                    break;
            }
        }

        /// <summary>
        /// Monthly-level loader. If LoadData fails it returns a new empty table and leaves the grid
        /// untouched.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable aDataTable = new DataTable();
            DataTable aQueryDataTable = new DataTable();

            if (LoadData())
            {
                // Binds to the whole DataSet and selects the list's table by name; grid column
                // index acc is then assumed to line up with DataTable column index in the loop
                // below.
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = m_PersonMobileInfoList.DataTable.TableName;
                aDataTable = m_PersonMobileInfoList.DataTable;

                // Permission rows are read by their AUTH and COL fields; a column is shown only
                // when a row has AUTH "1" and COL equal to the column name.
                aQueryDataTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aDataTable.Columns.Count > 0)
                {
                    for (int acc = 0; acc < aDataTable.Columns.Count; acc++)
                    {
                        DataColumn aColumn = aDataTable.Columns[acc];

                        // Every column starts read-only and hidden, so columns outside the six
                        // listed below, such as REALMONTH and YEAR if present, always stay hidden.
                        m_Grid.Cols[acc].AllowEditing = false;
                        m_Grid.Cols[acc].Caption = aColumn.Caption;
                        m_Grid.Cols[acc].Visible = false;

                        //off 컬럼 Hide
                        if (aColumn.ColumnName == PersonMobileJsInfoList.MONTH.ColumnName |
                            aColumn.ColumnName == PersonMobileJsInfoList.MALE.ColumnName |
                            aColumn.ColumnName == PersonMobileJsInfoList.FEMALE.ColumnName |
                            aColumn.ColumnName == PersonMobileJsInfoList.TOTJSCNT.ColumnName |
                            aColumn.ColumnName == PersonMobileJsInfoList.JINDONE.ColumnName |
                            aColumn.ColumnName == PersonMobileJsInfoList.JINCANCEL.ColumnName)
                        {
                            for (int ap = 0; ap < aQueryDataTable.Rows.Count; ap++)
                            {
                                DataRow aQueryRow = aQueryDataTable.Rows[ap];
                                if (aQueryRow["AUTH"].ToString() == "1" && aQueryRow["COL"].ToString() == aColumn.ColumnName)
                                {
                                    m_Grid.Cols[acc].Visible = true;
                                    break;
                                }
                            }
                        }

                    }
                }

                // Widths are applied after visibility so the saved widths cover every column,
                // hidden or not.
                LoadGridWidth(aDataTable);

                // Indexed by column name, so the MONTH column must exist in the bound table.
                m_Grid.Cols[PersonMobileJsInfoList.MONTH.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
                m_Grid.Cols[PersonMobileJsInfoList.MONTH.ColumnName].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            }

            return aDataTable;
        }

        /// <summary>
        /// Daily-level loader; it follows the same steps as ExecuteLoad but checks the JSDATE and
        /// *SUB columns.
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            DataTable aDataTable = new DataTable();
            DataTable aQueryDataTable = new DataTable();

            if (LoadData())
            {
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = m_PersonMobileInfoList.DataTable.TableName;
                aDataTable = m_PersonMobileInfoList.DataTable;

                aQueryDataTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aDataTable.Columns.Count > 0)
                {
                    for (int acc = 0; acc < aDataTable.Columns.Count; acc++)
                    {
                        DataColumn aColumn = aDataTable.Columns[acc];

                        m_Grid.Cols[acc].AllowEditing = false;
                        m_Grid.Cols[acc].Caption = aColumn.Caption;
                        m_Grid.Cols[acc].Visible = false;

                        //off 컬럼 Hide
                        for (int ap = 0; ap < aQueryDataTable.Rows.Count; ap++)
                        {
                            // The column-name test sits inside the permission loop, but the result
                            // matches ExecuteLoad: a listed column is shown on the first row with
                            // AUTH "1" and a matching COL, and any other column stays hidden. An
                            // empty permission table hides every column.
                            if (aColumn.ColumnName == PersonMobileJsInfoList.JSDATE.ColumnName |
                                aColumn.ColumnName == PersonMobileJsInfoList.MALESUB.ColumnName |
                                aColumn.ColumnName == PersonMobileJsInfoList.FEMALESUB.ColumnName |
                                aColumn.ColumnName == PersonMobileJsInfoList.TOTJSCNTSUB.ColumnName |
                                aColumn.ColumnName == PersonMobileJsInfoList.JINDONESUB.ColumnName |
                                aColumn.ColumnName == PersonMobileJsInfoList.JSCANCELSUB.ColumnName)
                            {
                                DataRow aQueryRow = aQueryDataTable.Rows[ap];
                                if (aQueryRow["AUTH"].ToString() == "1" && aQueryRow["COL"].ToString() == aColumn.ColumnName)
                                {
                                    m_Grid.Cols[acc].Visible = true;
                                    break;
                                }
                            }
                        }

                    }
                }

                LoadGridWidth(aDataTable);

                // JSDATE, which also holds the "합계" label in the total row, is highlighted and
                // centered like MONTH at the monthly level.
                m_Grid.Cols[PersonMobileJsInfoList.JSDATE.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
                m_Grid.Cols[PersonMobileJsInfoList.JSDATE.ColumnName].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            }

            return aDataTable;
        }

        /// <summary>
        /// Detail-level loader for one row per record; it has no total row, and only the CNO column
        /// is highlighted, with no centering.
        /// </summary>
        public DataTable ExecuteLoadDetail()
        {
            DataTable aDataTable = new DataTable();
            DataTable aQueryDataTable = new DataTable();

            if (LoadData())
            {
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = m_PersonMobileInfoList.DataTable.TableName;
                aDataTable = m_PersonMobileInfoList.DataTable;

                aQueryDataTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aDataTable.Columns.Count > 0)
                {
                    for (int acc = 0; acc < aDataTable.Columns.Count; acc++)
                    {
                        DataColumn aColumn = aDataTable.Columns[acc];

                        m_Grid.Cols[acc].AllowEditing = false;
                        m_Grid.Cols[acc].Caption = aColumn.Caption;
                        m_Grid.Cols[acc].Visible = false;

                        //off 컬럼 Hide
                        if ( aColumn.ColumnName == PersonMobileJsInfoList.CNO.ColumnName|
                             aColumn.ColumnName == PersonMobileJsInfoList.PATIENT.ColumnName |
                             aColumn.ColumnName == PersonMobileJsInfoList.BIRTHDAY.ColumnName |
                             aColumn.ColumnName == PersonMobileJsInfoList.JINRYOSIL.ColumnName |
                             aColumn.ColumnName == PersonMobileJsInfoList.PHONE.ColumnName |
                             aColumn.ColumnName == PersonMobileJsInfoList.STATUS.ColumnName)
                        {
                            for (int ap = 0; ap < aQueryDataTable.Rows.Count; ap++)
                            {
                                DataRow aQueryRow = aQueryDataTable.Rows[ap];
                                if (aQueryRow["AUTH"].ToString() == "1" && aQueryRow["COL"].ToString() == aColumn.ColumnName)
                                {
                                    m_Grid.Cols[acc].Visible = true;
                                    break;
                                }
                            }
                        }

                    }
                }

                // Widths are looked up under the same StatId key at all three levels, so one saved
                // list is applied to whichever table is loaded.
                LoadGridWidth(aDataTable);

                m_Grid.Cols[PersonMobileJsInfoList.CNO.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
            }

            return aDataTable;

        }

        /// <summary>
        /// Reads a space-separated width list from the ThreeGrid section under the key
        /// "&lt;StatId&gt;_WIDTH" and sets one width per DataTable column, in order.
        /// </summary>
        private void LoadGridWidth(DataTable aDataTable)
        {
            string aWidTemp = string.Empty;
            int aWidCnt = 0;

            StringBuilder sb = new StringBuilder(512);
            CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sb, 512, m_IniFile);
            aWidTemp = sb.ToString();

            // "NoData" is the default passed to GetPrivateProfileString, so a missing key leaves
            // all widths unchanged, as does a blank value.
            if (aWidTemp != "NoData")
            {
                if (aWidTemp.Trim() != "")
                {
                    for (int i = 0; i < aDataTable.Columns.Count; i++)
                    {
                        // Each pass takes the first number off the front. For "60 120 80" on a
                        // five-column table, columns 0, 1 and 2 get 60, 120 and 80; after that no
                        // space is left, so columns 3 and 4 also get 80.
                        int aSpace = aWidTemp.IndexOf(" ", 0, aWidTemp.Length);
                        if (aSpace != -1)
                        {
                            // Convert.ToInt32 throws FormatException on a token that is not a
                            // number, which stops width setting partway.
                            aWidCnt = Convert.ToInt32(aWidTemp.Substring(0, aSpace));
                            aWidTemp = aWidTemp.Remove(0, aSpace).Trim();
                        }
                        else
                        {
                            aWidCnt = Convert.ToInt32(aWidTemp);
                        }
                        m_Grid.Cols[i].Width = aWidCnt;
                    }
                }
            }
        }

        /// <summary>
        /// Picks the query level from the two query strings, fills the table, and sets captions.
        /// The three-way condition is repeated below and must stay the same in both places, or a
        /// query built for one level would be read by another level's Combine method.
        /// </summary>
        private bool LoadData()
        {
            string aQuery = string.Empty;

            if (this.m_DataSet != null)
            {
                if (m_SubQuery == string.Empty && m_DetailQuery == string.Empty)
                {
                    OneGridQry(ref aQuery);
                }
                else if (m_SubQuery != string.Empty && m_DetailQuery == string.Empty)
                {
                    TwoGridQry(ref aQuery);
                }
                else
                {
                    ThreeGridQry(ref aQuery);
                }

                //Clear
                this.m_DataSet.Clear();
                this.m_PersonMobileInfoList.DataTable.Clear();

                //월별
                if (m_SubQuery == string.Empty && m_DetailQuery == string.Empty)
                {
                    CombineQuery(aQuery);
                }
                //일별
                else if (m_SubQuery != string.Empty && m_DetailQuery == string.Empty)
                {
                    CombineSubQuery(aQuery);
                }
                //디테일
                else
                {
                    CombineDetailQuery(aQuery);
                }

                if (this.m_PersonMobileInfoList.Count >= 0)
                {
                    // Captions must be set here, because ExecuteLoad* copies each column's Caption
                    // into the grid right after LoadData returns.
                    m_PersonMobileInfoList.SetColsCaption();
                    return true;
                }

                return false;
            }

            return false;
        }

        #region 쿼리문

        /// <summary>
        /// Per-month counts within the filtered period: MALE and FEMALE by GENDER, TOTJSCNT as all
        /// non-null GENDER, JINDONE for STATUS '5', and JINCANCEL for the three negative statuses.
        /// </summary>
        private void OneGridQry(ref string aQuery)
        {
            aQuery += "SELECT ";
            aQuery += "YEAR(JSDATE) AS YEAR, ";
            aQuery += "MONTH(JSDATE) AS MONTH, ";
            aQuery += "COUNT(CASE WHEN GENDER = 'M' THEN 1 END) AS MALE, ";
            aQuery += "COUNT(CASE WHEN GENDER = 'F' THEN 1 END) AS FEMALE, ";
            aQuery += "COUNT(GENDER) AS TOTJSCNT, ";
            aQuery += "COUNT(CASE WHEN STATUS = '5' THEN 1 END) AS JINDONE, ";
            aQuery += "COUNT(CASE WHEN STATUS IN ('-1', '-2', '-3') THEN 1 END) AS JINCANCEL ";
            aQuery += "FROM ";
            aQuery += "DDOCDOCRECEIPT ";
            aQuery += "WHERE ";
            aQuery += "CNO IS NOT NULL ";
            // Rows with any other STATUS are left out entirely, so for rows with a known GENDER,
            // TOTJSCNT equals JINDONE plus JINCANCEL.
            aQuery += "AND STATUS IN ('-1', '-2', '-3', '5')";
            aQuery += aDuration;
            aQuery += aAddVal1;
            aQuery += aSubCondi;
            aQuery += "GROUP BY ";
            // Grouping and ordering by year then month keeps the same month of different years as
            // separate, ordered rows.
            aQuery += "YEAR, MONTH ";
            aQuery += "ORDER BY ";
            aQuery += "YEAR, MONTH ";
        }

        /// <summary>
        /// Per-day counts with *SUB aliases, so CombineSubQuery can read them; the outer check
        /// matches the condition LoadData used to choose this path.
        /// </summary>
        private void TwoGridQry(ref string aQuery)
        {
            if (m_SubQuery != string.Empty)
            {
                aQuery += "SELECT ";
                aQuery += "MONTH(JSDATE) AS MONTH, ";
                aQuery += "JSDATE, ";
                aQuery += "COUNT(CASE WHEN GENDER = 'M' THEN 1 END) AS MALESUB,   ";
                aQuery += "COUNT(CASE WHEN GENDER = 'F' THEN 1 END) AS FEMALESUB, ";
                aQuery += "COUNT(GENDER) AS TOTJSCNTSUB, ";
                aQuery += "COUNT(CASE WHEN STATUS = '5' THEN 1 END) AS JINDONESUB, ";
                aQuery += "COUNT(CASE WHEN STATUS IN ('-1', '-2', '-3') THEN 1 END) AS JSCANCELSUB ";
                aQuery += "FROM ";
                aQuery += "DDOCDOCRECEIPT ";
                aQuery += "WHERE ";
                aQuery += "CNO IS NOT NULL ";
                aQuery += "AND STATUS IN ('-1', '-2', '-3', '5') ";
                if (m_SubQuery != "합계")
                {
                    // Compares only the month number, not the year; within a range that spans more
                    // than a year, month 3 matches March of every year in aDuration.
                    aQuery += "AND MONTH(JSDATE) = " + m_SubQuery.QuotedStr() + " ";
                }
                aQuery += aDuration;
                aQuery += aAddVal1;
                aQuery += aSubCondi;
                aQuery += "GROUP BY ";
                aQuery += "JSDATE ";
                aQuery += "ORDER BY ";
                aQuery += "JSDATE ";
            }
        }

        /// <summary>
        /// One row per record with a readable status label instead of a number and an age string
        /// from the database function getagestring.
        /// </summary>
        private void ThreeGridQry(ref string aQuery)
        {
            if (m_DetailQuery != string.Empty)
            {
                aQuery += "SELECT ";
                aQuery += "CNO, ";
                aQuery += "NAME AS PATIENT, ";
                aQuery += "getagestring(BIRTHDAY, " + (YSRConnect.UsingPostgreSql ? "current_date" : "CURRENT DATE") + ") AS AGE, ";
                aQuery += "JINRYOSIL, ";
                aQuery += "PHONE, ";
                // Each of the four STATUS values kept by the WHERE clause has its own label, so
                // STATUSDETAIL is never NULL here.
                aQuery += "(CASE WHEN STATUS =  5 THEN '진료완료' ";
                aQuery += "WHEN STATUS = -1 THEN '병원취소' ";
                aQuery += "WHEN STATUS = -2 THEN '미방문' ";
                aQuery += "WHEN STATUS = -3 THEN '모바일취소' ";
                aQuery += "END) AS STATUSDETAIL ";
                aQuery += "FROM ";
                aQuery += "DDOCDOCRECEIPT ";
                aQuery += "WHERE ";
                aQuery += "CNO IS NOT NULL ";
                aQuery += "AND STATUS IN ('-1', '-2', '-3', '5') ";
                if (m_DetailQuery != "합계")
                {
                    // "합계" (the label CombineSubQuery writes in its total row) skips this filter,
                    // so every record in the period is listed.
                    aQuery += "AND JSDATE = " + m_DetailQuery.QuotedStr();
                }
                aQuery += aDuration;
                aQuery += aAddVal1;
                aQuery += aSubCondi;
                aQuery += "ORDER BY CNO";
            }
        }

        #endregion

        #region 데이터셋 채우기

        /// <summary>
        /// Copies the monthly result into the list's table as strings, then appends a total row.
        /// For example, two months with MALE 3 and 4 give a total MALE of 7.
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            DataTable aDataTable = new DataTable();

            aDataTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            for (int i = 0; i < aDataTable.Rows.Count; i++)
            {
                DataRow aQueryRow = aDataTable.Rows[i];

                DataRow aRow1 = m_PersonMobileInfoList.DataTable.NewRow();

                // REALMONTH keeps the bare month number so the row can be told apart from the
                // display text in MONTH.
                aRow1[PersonMobileJsInfoList.REALMONTH.ColumnName] = aQueryRow["MONTH"].ToString();

                // The display text joins the values as "<YEAR>년 <MONTH>월"; for example, YEAR y and
                // MONTH 3 give "y년 3월".
                aRow1[PersonMobileJsInfoList.MONTH.ColumnName] = aQueryRow["YEAR"].ToString() + "년 " + aQueryRow["MONTH"].ToString() + "월";

                aRow1[PersonMobileJsInfoList.MALE.ColumnName] = aQueryRow["MALE"].ToString();
                aRow1[PersonMobileJsInfoList.FEMALE.ColumnName] = aQueryRow["FEMALE"].ToString();
                aRow1[PersonMobileJsInfoList.TOTJSCNT.ColumnName] = aQueryRow["TOTJSCNT"].ToString();
                aRow1[PersonMobileJsInfoList.JINDONE.ColumnName] = aQueryRow["JINDONE"].ToString();
                aRow1[PersonMobileJsInfoList.JINCANCEL.ColumnName] = aQueryRow["JINCANCEL"].ToString();

                this.m_PersonMobileInfoList.DataTable.Rows.Add(aRow1);
            }

            Int32 aMaleSum = 0;
            Int32 aFemaleSum = 0;
            Int32 aTotalSum = 0;
            Int32 aJinDoneSum = 0;
            Int32 aJinCancelSum = 0;

            // Sums are read back from the list's table through GetItem, not from the query result;
            // this relies on LoadData having cleared the table, so only this run's rows are added.
            for (int i = 0; i < this.m_PersonMobileInfoList.DataTable.Rows.Count; i++)
            {
                UBDataRowInfo aUBDataRowInfo = this.m_PersonMobileInfoList.GetItem(i);

                aMaleSum = aMaleSum + Convert.ToInt32(aUBDataRowInfo.GetValue(PersonMobileJsInfoList.MALE));
                aFemaleSum = aFemaleSum + Convert.ToInt32(aUBDataRowInfo.GetValue(PersonMobileJsInfoList.FEMALE));
                aTotalSum = aTotalSum + Convert.ToInt32(aUBDataRowInfo.GetValue(PersonMobileJsInfoList.TOTJSCNT));
                aJinDoneSum = aJinDoneSum + Convert.ToInt32(aUBDataRowInfo.GetValue(PersonMobileJsInfoList.JINDONE));
                aJinCancelSum = aJinCancelSum + Convert.ToInt32(aUBDataRowInfo.GetValue(PersonMobileJsInfoList.JINCANCEL));
            }

            DataRow aRow2 = this.m_PersonMobileInfoList.DataTable.NewRow();

            //타입 비교시 오류가 발생해서 정렬을 임의로 맞추기위해 넣어봄
            //월별 테이블에서 월별 month 컬럼을 체크하면 정렬이 되지않아서 임의로 월의 합계를 숫자로도 가변
            aRow2[PersonMobileJsInfoList.REALMONTH.ColumnName] = "합계";

            aRow2[PersonMobileJsInfoList.MONTH.ColumnName] = "합계";
            aRow2[PersonMobileJsInfoList.MALE.ColumnName] = Convert.ToString(aMaleSum);
            aRow2[PersonMobileJsInfoList.FEMALE.ColumnName] = Convert.ToString(aFemaleSum);
            aRow2[PersonMobileJsInfoList.TOTJSCNT.ColumnName] = Convert.ToString(aTotalSum);
            aRow2[PersonMobileJsInfoList.JINDONE.ColumnName] = Convert.ToString(aJinDoneSum);
            aRow2[PersonMobileJsInfoList.JINCANCEL.ColumnName] = Convert.ToString(aJinCancelSum);

            this.m_PersonMobileInfoList.DataTable.Rows.Add(aRow2);
        }

        /// <summary>
        /// Same pattern as CombineQuery at the daily level, with JSDATE as the row label and a "합계"
        /// total row.
        /// </summary>
        private void CombineSubQuery(string aQuery)
        {
            DataTable aDataTable = new DataTable();

            aDataTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            for (int i = 0; i < aDataTable.Rows.Count; i++)
            {
                DataRow aQueryRow = aDataTable.Rows[i];

                DataRow aRow1 = m_PersonMobileInfoList.DataTable.NewRow();

                // The date goes through ToString and Convert.ToDateTime, then ToShortDateString,
                // so the text shown follows the current culture's short date format.
                aRow1[PersonMobileJsInfoList.JSDATE.ColumnName] = Convert.ToDateTime(aQueryRow["JSDATE"].ToString()).ToShortDateString();
                aRow1[PersonMobileJsInfoList.MALESUB.ColumnName] = aQueryRow["MALESUB"].ToString();
                aRow1[PersonMobileJsInfoList.FEMALESUB.ColumnName] = aQueryRow["FEMALESUB"].ToString();
                aRow1[PersonMobileJsInfoList.TOTJSCNTSUB.ColumnName] = aQueryRow["TOTJSCNTSUB"].ToString();
                aRow1[PersonMobileJsInfoList.JINDONESUB.ColumnName] = aQueryRow["JINDONESUB"].ToString();
                aRow1[PersonMobileJsInfoList.JSCANCELSUB.ColumnName] = aQueryRow["JSCANCELSUB"].ToString();

                this.m_PersonMobileInfoList.DataTable.Rows.Add(aRow1);
            }

            Int32 aMaleSum = 0;
            Int32 aFemaleSum = 0;
            Int32 aTotalSum = 0;
            Int32 aJinDoneSum = 0;
            Int32 aJinCancelSum = 0;

            for (int i = 0; i < this.m_PersonMobileInfoList.DataTable.Rows.Count; i++)
            {
                UBDataRowInfo aUBDataRowInfo = this.m_PersonMobileInfoList.GetItem(i);

                aMaleSum = aMaleSum + Convert.ToInt32(aUBDataRowInfo.GetValue(PersonMobileJsInfoList.MALESUB));
                aFemaleSum = aFemaleSum + Convert.ToInt32(aUBDataRowInfo.GetValue(PersonMobileJsInfoList.FEMALESUB));
                aTotalSum = aTotalSum + Convert.ToInt32(aUBDataRowInfo.GetValue(PersonMobileJsInfoList.TOTJSCNTSUB));
                aJinDoneSum = aJinDoneSum + Convert.ToInt32(aUBDataRowInfo.GetValue(PersonMobileJsInfoList.JINDONESUB));
                aJinCancelSum = aJinCancelSum + Convert.ToInt32(aUBDataRowInfo.GetValue(PersonMobileJsInfoList.JSCANCELSUB));
            }

            DataRow aRow2 = this.m_PersonMobileInfoList.DataTable.NewRow();

            aRow2[PersonMobileJsInfoList.JSDATE.ColumnName] = "합계";
            aRow2[PersonMobileJsInfoList.MALESUB.ColumnName] = Convert.ToString(aMaleSum);
            aRow2[PersonMobileJsInfoList.FEMALESUB.ColumnName] = Convert.ToString(aFemaleSum);
            aRow2[PersonMobileJsInfoList.TOTJSCNTSUB.ColumnName] = Convert.ToString(aTotalSum);
            aRow2[PersonMobileJsInfoList.JINDONESUB.ColumnName] = Convert.ToString(aJinDoneSum);
            aRow2[PersonMobileJsInfoList.JSCANCELSUB.ColumnName] = Convert.ToString(aJinCancelSum);

            this.m_PersonMobileInfoList.DataTable.Rows.Add(aRow2);
        }

        /// <summary>
        /// Copies detail rows only; no total row is added, since these columns hold text rather
        /// than counts.
        /// </summary>
        private void CombineDetailQuery(string aQuery)
        {
            DataTable aDataTable = new DataTable();

            aDataTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            for (int i = 0; i < aDataTable.Rows.Count; i++)
            {
                DataRow aQueryRow = aDataTable.Rows[i];

                DataRow aRow1 = m_PersonMobileInfoList.DataTable.NewRow();

                aRow1[PersonMobileJsInfoList.CNO.ColumnName] = aQueryRow["CNO"].ToString();
                aRow1[PersonMobileJsInfoList.PATIENT.ColumnName] = aQueryRow["PATIENT"].ToString();
                // The BIRTHDAY column receives the AGE string from the query, not the raw birth
                // date.
                aRow1[PersonMobileJsInfoList.BIRTHDAY.ColumnName] = aQueryRow["AGE"].ToString();
                aRow1[PersonMobileJsInfoList.JINRYOSIL.ColumnName] = aQueryRow["JINRYOSIL"].ToString();
                aRow1[PersonMobileJsInfoList.PHONE.ColumnName] = aQueryRow["PHONE"].ToString();
                aRow1[PersonMobileJsInfoList.STATUS.ColumnName] = aQueryRow["STATUSDETAIL"].ToString();

                this.m_PersonMobileInfoList.DataTable.Rows.Add(aRow1);
            }
        }

        #endregion
    }
}
