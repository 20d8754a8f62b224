/*
 * Builds and runs a per-date prescription statistics query for one search condition, then shows
 * the result in a C1FlexGrid. The constructor turns the condition into reusable SQL fragments
 * (period, insurance group, clinic scope, drill-down date, filter) and locates the ini file.
 * ExecuteLoad or ExecuteLoadSub then calls LoadData, which unions one SELECT per year and fills
 * the list's DataTable. In the main view CombineQuery folds the raw rows into one row per date
 * plus a 합계 total row; in a drill-down view the raw rows are kept. Both load methods bind the
 * grid, reveal only authorised columns and apply column widths read from the ini file.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// PersonJsPrescriptionManager에 대한 요약 설명입니다.
    /// </summary>
    public class PersonJsPrescriptionManager
    {

        /// <summary>
        /// Each manager keeps its own condition, grid, period, filter and sub-query.
        /// </summary>
        private string m_SubQuery = string.Empty; // 2002.12.10 환자별 처방내역을 클릭(더블클릭)시 처방일자별 내역을 처리하기 위해서
        private string m_Filter = string.Empty;
        /// <summary>
        /// Name given to the DataSet created in InitDataValue; it is static, so every instance uses
        /// the same name.
        /// </summary>
        private static string m_DataSetName = "JsPrescriptionInfoSet";

        private string m_IniFile = string.Empty;
        /// <summary>
        /// Wraps the DataTable that LoadData and CombineQuery fill. It is created inside m_DataSet
        /// by InitDataValue, so InitDataValue must run before any load.
        /// </summary>
        private PersonJsPrescriptionInfoList m_PersonJsPrescriptionInfoList;
        private DataSet m_DataSet;
        private C1FlexGrid m_Grid;

        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// First and last years of the condition's period; LoadData emits one SELECT per year
        /// between them, inclusive.
        /// </summary>
        private int aStartYear;
        private int aEndYear;
        /// <summary>
        /// SQL fragments built once in InitDataValue and appended unchanged to every yearly SELECT;
        /// an empty string adds no condition.
        /// </summary>
        private string aSubCondi;
        private string aDuration;
        private string aUDept;

        /// <summary>
        /// Main view: there is no drill-down date, so LoadData will aggregate the rows per date
        /// through CombineQuery.
        /// </summary>
        public PersonJsPrescriptionManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = string.Empty;
            m_Filter = aFilter;
            InitDataValue();
        }

        /// <summary>
        /// Drill-down view: aSubQuery is either the text 합계 or a string whose first ten characters
        /// are a yyyy-MM-dd date. InitDataValue rewrites it into a JSDATE clause.
        /// </summary>
        public PersonJsPrescriptionManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;
            m_SubQuery = aSubQuery;
            InitDataValue();
        }

        public PersonJsPrescriptionInfoList PersonJsPrescriptionInfoList
        {
            get { return this.m_PersonJsPrescriptionInfoList; }
        }

        public DataSet DataSet
        {
            get { return this.m_DataSet; }
        }

        private void InitDataValue()
        {

            // Finds the last backslash of the startup folder so the next line can cut the path
            // back to its parent. For <root>\bin the result is <root>\, and the ini path becomes
            // <root>\windows\FStat_C.ini.
            int i = Application.StartupPath.LastIndexOf(@"\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(i + 1, Application.StartupPath.Length - i - 1); // bin폴더에서 windows폴더로의 이동을 위해
            m_IniFile = m_IniFile + @"windows\FStat_C.ini";

            m_DataSet = new DataSet(m_DataSetName);
            m_PersonJsPrescriptionInfoList = new PersonJsPrescriptionInfoList(m_DataSet, m_Condi, m_IniFile);
            // Convert.ToDateTime throws if StartDate or EndDate cannot be parsed, so the condition
            // must carry valid dates before construction.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;
            aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration = aDuration + "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
            // The enum's integer value is shifted down by one to form the stored UDEPT code, so an
            // enum value of 3 yields AND JS.UDEPT = 2. enUDept.All adds no clause.
            if (m_Condi.UDept != enUDept.All) aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            else aUDept = string.Empty;
            // Picks one of three clinic scopes: all rooms registered under the user's YOYANGNUM
            // for a given subject, a single room, or a single doctor. Any other choice leaves the
            // scope open.
            if (m_Condi.Cli == enCli.진료과별)
            {
                aSubCondi = "AND JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
            }
            else if (m_Condi.Cli == enCli.진료실별)
            {
                aSubCondi = "AND JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else if (m_Condi.Cli == enCli.담당의별)
            {
                aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else
            {
                aSubCondi = string.Empty;
            }
            // 합계 is the JSDATE text of the total row built by CombineQuery. As a sub-query it
            // covers the whole period instead of one date.
            if (m_SubQuery == "합계")
            {
                m_SubQuery = "AND (JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                m_SubQuery = m_SubQuery + "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + ") ";
            }
            else if (m_SubQuery != string.Empty)
            {
                // Keeps only the yyyy-MM-dd part; a value shorter than ten characters makes
                // Substring throw.
                m_SubQuery = "AND JS.JSDATE = " + UBString.QuotedStr(m_SubQuery.Substring(0, 10)) + " ";
            }
            // Only whether aFilter is empty matters: any non-empty value is replaced by the fixed
            // STARTDATE clause.
            if (m_Filter != string.Empty)
            {
                m_Filter = "AND P1.STARTDATE = JS.JSDATE ";
            }
            
        }

        /// <summary>
        /// Loads the main per-date view and configures the grid. Every column becomes read-only and
        /// hidden, and amount columns get right alignment and a #,##0 format. The six date, count
        /// and amount columns become visible only when GetColumnAuth returns a row with AUTH 1 for
        /// that column name. Returns the list's DataTable, or an empty table if LoadData fails.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable dt = new DataTable();
            if (LoadData())
            {
                // DataMember must name the list's table inside the bound DataSet for the grid to
                // show its rows.
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = m_PersonJsPrescriptionInfoList.DataTable.TableName;

                dt = m_PersonJsPrescriptionInfoList.DataTable;

                DataTable dinfo = YSRQueryCom.GetColumnAuth(m_Condi);

                // 그리드 컬럼 생성하기
                if (dt.Columns.Count > 0)
                {
                    for (int col = 0; col < dt.Columns.Count; col++)
                    {
                        DataColumn column = dt.Columns[col];
                        m_Grid.Cols[col].AllowEditing = false;
                        m_Grid.Cols[col].Caption    = column.Caption;
                        m_Grid.Cols[col].Visible    = false;

                        if (column.ColumnName == PersonJsPrescriptionInfoList.TOTJINRYOBI.ColumnName ||
                           column.ColumnName == PersonJsPrescriptionInfoList.BONGY.ColumnName ||
                           column.ColumnName == PersonJsPrescriptionInfoList.BONNGY.ColumnName ||
                           column.ColumnName == PersonJsPrescriptionInfoList.CHUNGGU.ColumnName
                            )
                        {
                            m_Grid.Cols[col].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[col].Format = "#,##0";

                        }

                        if (column.ColumnName == PersonJsPrescriptionInfoList.JSDATE.ColumnName ||
                           column.ColumnName == PersonJsPrescriptionInfoList.TOTJINRYOBI.ColumnName ||
                           column.ColumnName == PersonJsPrescriptionInfoList.BONGY.ColumnName ||
                           column.ColumnName == PersonJsPrescriptionInfoList.BONNGY.ColumnName ||
                           column.ColumnName == PersonJsPrescriptionInfoList.CNT.ColumnName ||
                           column.ColumnName == PersonJsPrescriptionInfoList.CHUNGGU.ColumnName
                            )
                        {
                            for (int rowIndex = 0; rowIndex < dinfo.Rows.Count; rowIndex++)
                            {
                                DataRow dr1 = dinfo.Rows[rowIndex];

                                // The first matching authorised row wins; a column with no AUTH 1
                                // entry stays hidden.
                                if (dr1["AUTH"].ToString() == "1" && dr1["COL"].ToString() == column.ColumnName)
                                {
                                    m_Grid.Cols[col].Visible = true;
                                    break;
                                }
                            }

                        }
                    }
                }
            }

            // This width block runs even when LoadData fails. In that case dt has no columns, so
            // the loop does nothing.
            string pos = string.Empty;
            int wid = 0;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(512);
            // Widths are stored under section TwoGrid, key <StatId>_WIDTH, as space-separated
            // integers in column order. The NoData default means the key is absent.
            YSRComClass.CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sb, 512, m_IniFile);
            pos = sb.ToString();
            if (pos != "NoData")
            {
                if (pos.Trim() != "")
                {
                    for (int col = 0; col < dt.Columns.Count; col++)
                    {
                        // Takes the next width token and drops it. From 80 120 60, the first pass
                        // sets 80 and leaves 120 60.
                        int p = pos.IndexOf(" ", 0, pos.Length);
                        if (p != -1)
                        {
                            wid = Convert.ToInt32(pos.Substring(0, p));
                            pos = pos.Remove(0, p).Trim();
                        }
                        else
                        {
                            // With one token left, pos is not shortened, so that width is reused
                            // for every remaining column. A non-numeric token makes
                            // Convert.ToInt32 throw.
                            wid = Convert.ToInt32(pos);
                        }
                        m_Grid.Cols[col].Width = wid;
                    }
                }
            }

            // The date column is highlighted and centred. It is looked up by name, so a column of
            // that name must exist in the grid.
            m_Grid.Cols[PersonJsDateInfoList.JSDATE.ColumnName].Style.BackColor = Color.LemonChiffon;
            m_Grid.Cols[PersonJsDateInfoList.JSDATE.ColumnName].TextAlign = TextAlignEnum.GeneralCenter;

            return dt;
        }

        /// <summary>
        /// Loads the drill-down view with the same binding, hide-then-reveal and width logic as
        /// ExecuteLoad. Here the revealed columns are the patient detail columns, no number format
        /// is set, and widths are applied only when LoadData succeeds.
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            DataTable dt = new DataTable();
            if (LoadData())
            {
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = m_PersonJsPrescriptionInfoList.DataTable.TableName;

                dt = m_PersonJsPrescriptionInfoList.DataTable;

                DataTable dinfo = YSRQueryCom.GetColumnAuth(m_Condi);

                // 그리드 컬럼 생성하기
                if (dt.Columns.Count > 0)
                {
                    for (int col = 0; col < dt.Columns.Count; col++)
                    {
                        DataColumn column = dt.Columns[col];
                        m_Grid.Cols[col].AllowEditing = false;
                        m_Grid.Cols[col].Caption    = column.Caption;
                        m_Grid.Cols[col].Visible    = false;

                        if (column.ColumnName == PersonJsPrescriptionInfoList.ADDRESS.ColumnName ||
                           column.ColumnName == PersonJsPrescriptionInfoList.CNO.ColumnName ||
                           column.ColumnName == PersonJsPrescriptionInfoList.PATIENT.ColumnName ||
                           column.ColumnName == PersonJsPrescriptionInfoList.UDEPT.ColumnName ||
                           column.ColumnName == PersonJsPrescriptionInfoList.PREGI.ColumnName ||
                           column.ColumnName == PersonJsDateInfoList.TEL.ColumnName ||
                           column.ColumnName == PersonJsPrescriptionInfoList.GENDER.ColumnName ||
                           column.ColumnName == PersonJsPrescriptionInfoList.GYOBUNUM.ColumnName ||
                           column.ColumnName == PersonJsPrescriptionInfoList.TRDAY.ColumnName
                            )
                        {
                            for (int rowIndex = 0; rowIndex < dinfo.Rows.Count; rowIndex++)
                            {
                                DataRow dr1 = dinfo.Rows[rowIndex];

                                if (dr1["AUTH"].ToString() == "1" && dr1["COL"].ToString() == column.ColumnName)
                                {
                                    m_Grid.Cols[col].Visible = true;
                                    break;
                                }
                            }

                        }
                    }
                }

                // 그리드 너비 조정
                string pos = string.Empty;
                int wid = 0;
                System.Text.StringBuilder sb = new System.Text.StringBuilder(512);
                // Reads the same TwoGrid key as ExecuteLoad, so both views share one width list.
                YSRComClass.CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sb, 512, m_IniFile);
                pos = sb.ToString();
                if (pos != "NoData")
                {
                    if (pos.Trim() != "")
                    {
                        for (int col = 0; col < dt.Columns.Count; col++)
                        {
                            int p = pos.IndexOf(" ", 0, pos.Length);
                            if (p != -1)
                            {
                                wid = Convert.ToInt32(pos.Substring(0, p));
                                pos = pos.Remove(0, p).Trim();
                            }
                            else
                            {
                                wid = Convert.ToInt32(pos);
                            }
                            m_Grid.Cols[col].Width = wid;
                        }
                    }
                }

            }

            return dt;
        }

        /// <summary>
        /// Builds one SELECT per year that joins that year's JSO and TSUNABO tables with PATIENT.
        /// Rows are limited to doctors sharing the user's YOYANGNUM and to non-empty GYOBUDATE and
        /// GYOBUNUM, then the InitDataValue fragments are appended. The yearly SELECTs are chained
        /// with UNION ALL before the list's table is filled.
        /// </summary>
        private bool LoadData()
        {
            // Starts as null; in C#, appending to a null string treats it as empty, so the first
            // += works.
            string sql = null;
            if (m_DataSet != null)
            {
                for (int i = aStartYear; i <= aEndYear; i++)
                {
                    sql += "SELECT JS.JSDATE, T.TOTJINRYOBI, T.CHUNGGU, T.BONGY, T.BONNGY, P.CNO, P.PATIENT,  ";
                    sql += "GetSexStr(P.GENDER) AS GENDER, GetUDeptToHan(JS.UDEPT) AS UDEPT, ";
                    // When masking is on, PREGI is selected through GetRegiMasking, and the GROUP
                    // BY below groups on the same search-field expression so the two agree.
                    sql += NorlaDor.YSR.YSRComClass.YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, "; 
                                    sql += "substring(P.TEL,0,14) AS TEL, P.ADDRESS, JS.JTUDAYS AS TRDAY, ";
                    // GYOBUNUM is the date without dashes followed by the stored number. The
                    // PostgreSQL path uses concat and the other path uses + string concatenation.
                    sql += YSRConnect.UsingPostgreSql ? "concat(REPLACE(JS.JSDATE, '-', '') , JS.GYOBUNUM) AS GYOBUNUM " : "(REPLACE(JS.JSDATE, '-', '') + JS.GYOBUNUM) AS GYOBUNUM ";
                    // Table names carry the year, so both yearly tables must exist for every year
                    // in the range.
                    sql += "FROM JSO" + i.ToString() + " JS, PATIENT P, TSUNABO" + i.ToString() + " T ";
                    sql += "WHERE JS.CNO = P.CNO AND T.WNO = JS.WNO ";
                    sql += "AND JS.DOCTORUID IN(SELECT USERID FROM USERINFO ";
                    sql += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + NorlaDor.YSR.YSRComClass.UBString.QuotedStr(m_Condi.UserId) + ")) ";
                    sql += "AND JS.GYOBUDATE <> '' ";
                    sql += "AND JS.GYOBUNUM <> '' ";
                    sql += aDuration;
                    sql += aSubCondi;
                    sql += aUDept;
                    sql += m_SubQuery;
                    sql += m_Filter;
                    sql += " GROUP BY JS.JSDATE, JS.GYOBUNUM, T.TOTJINRYOBI, T.CHUNGGU, T.BONGY, T.BONNGY, P.CNO, P.PATIENT, GENDER, JS.UDEPT, ";
                    sql +=  NorlaDor.YSR.YSRComClass.YSRQueryCom.UsingRegiMasking() ?  YSRConnect.GetSearchField("P.PREGI") : "P.PREGI"; 
                     sql += ", P.TEL, P.ADDRESS, TRDAY ";
                    // UNION ALL is left off after the last year, so the trailing ORDER BY applies
                    // to the whole union.
                    if (i != aEndYear)
                    {
                        sql += "UNION ALL ";
                    }
                }
                // Sorts by the first column, JSDATE, so that CombineQuery receives the rows of
                // each date together.
                sql += "ORDER BY 1 ";

                // Clears earlier results so repeated loads do not accumulate rows.
                m_DataSet.Clear();
                m_PersonJsPrescriptionInfoList.DataTable.Clear();
                // m_SubQuery is empty only in the main view, because a 합계 drill-down was rewritten
                // into a range clause. So only the main view is aggregated.
                if (m_SubQuery == "")
                {
                    CombineQuery(sql);
                }
                else
                {
                    YSRConnect.YSRExecuteFill(sql, m_PersonJsPrescriptionInfoList.DataTable);
                }

                if (m_PersonJsPrescriptionInfoList.Count >= 0)
                {
                    m_PersonJsPrescriptionInfoList.SetColsCaption();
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
        /*
         * 대용량 처리를 위해 자료를 합계 처리후 다시 셋팅함
         */
        private void CombineQuery(string aQuery)
        {
            // Folds the sorted raw rows into one list row per date, where CNT counts the raw rows
            // and the four amounts are summed. For example, three rows on one date with
            // TOTJINRYOBI 100, 200 and 300 become one row with CNT 3 and TOTJINRYOBI 600. A final
            // 합계 row then holds the sums over all date rows. aJsdate and the x totals carry the
            // current date group between iterations, and arrIndex is the index of the next row to
            // create.
            string aJsdate = string.Empty;
            int arrIndex = 0;
            double xTOTJINRYOBI = 0.00;
            double xBONGY =0.00;
            double xBONNGY = 0.00;
            double xCHUNGGU = 0.00;
            double sumCNT = 0.00;
            double sumTOTJINRYOBI = 0.00;
            double sumBONGY = 0.00;
            double sumBONNGY = 0.00;
            double sumCHUNGGU = 0.00;

            DataTable dt = YSRConnect.YSRExecuteFill(aQuery, "JsPrescriptionInfo");
            for (int i = 0; i < dt.Rows.Count;i++ )
            {
                DataRow dr = dt.Rows[i];
                UBDataRowInfo info;
                //aJsdate가 초기값이거나 자료와 맞지 않을 경우 Row를 새로 생성 시킴
                if (aJsdate != Convert.ToDateTime(dr["JSDATE"]).ToString("yyyy-MM-dd"))
                {
                    // A new date starts a new row, and the running totals restart from this row's
                    // values instead of adding to the previous date's.
                    aJsdate = Convert.ToDateTime(dr["JSDATE"]).ToString("yyyy-MM-dd");
                    DataRow dtNewRow = m_PersonJsPrescriptionInfoList.DataTable.NewRow();
                    dtNewRow[PersonJsPrescriptionInfoList.JSDATE.ColumnName] = aJsdate;
                    dtNewRow[PersonJsPrescriptionInfoList.CNT.ColumnName] = "0";
                    xTOTJINRYOBI = Convert.ToDouble(dr["TOTJINRYOBI"]);
                    xCHUNGGU = Convert.ToDouble(dr["CHUNGGU"]);
                    xBONGY = Convert.ToDouble(dr["BONGY"]);
                    xBONNGY = Convert.ToDouble(dr["BONNGY"]);

                    m_PersonJsPrescriptionInfoList.DataTable.Rows.Add(dtNewRow);
                    // arrIndex points at the row just added and then moves past it; the else
                    // branch reads arrIndex - 1 to reach the same row again.
                    info = m_PersonJsPrescriptionInfoList.GetItem(arrIndex);
                    arrIndex++;
                }
                else
                {
                    info = m_PersonJsPrescriptionInfoList.GetItem(arrIndex - 1);
                    xTOTJINRYOBI += Convert.ToInt32(dr["TOTJINRYOBI"]);
                    xCHUNGGU += Convert.ToInt32(dr["CHUNGGU"]);
                    xBONGY += Convert.ToInt32(dr["BONGY"]);
                    xBONNGY += Convert.ToInt32(dr["BONNGY"]);
                }
                //자료 삽입
                info.SetValue(PersonJsPrescriptionInfoList.JSDATE, Convert.ToString(aJsdate));
                // CNT starts as 0 in each new row and gains one for every raw row of that date.
                info.SetValue(PersonJsPrescriptionInfoList.CNT, Convert.ToString(Convert.ToInt32(info.GetValue(PersonJsPrescriptionInfoList.CNT)) + 1));
                info.SetValue(PersonJsPrescriptionInfoList.TOTJINRYOBI, Convert.ToString(xTOTJINRYOBI));
                info.SetValue(PersonJsPrescriptionInfoList.CHUNGGU, Convert.ToString(xCHUNGGU));
                info.SetValue(PersonJsPrescriptionInfoList.BONGY, Convert.ToString(xBONGY));
                info.SetValue(PersonJsPrescriptionInfoList.BONNGY, Convert.ToString(xBONNGY));
            }

            //합계 
            for (int i = 0; i < m_PersonJsPrescriptionInfoList.DataTable.Rows.Count; i++)
            {
                // Runs before the 합계 row is added, so the total does not include itself.
                UBDataRowInfo info = m_PersonJsPrescriptionInfoList.GetItem(i);
                sumCNT += Convert.ToDouble( info.GetValue(PersonJsPrescriptionInfoList.CNT));
                sumTOTJINRYOBI += Convert.ToDouble(info.GetValue(PersonJsPrescriptionInfoList.TOTJINRYOBI));
                sumBONGY += Convert.ToDouble(info.GetValue(PersonJsPrescriptionInfoList.BONGY));
                sumBONNGY += Convert.ToDouble(info.GetValue(PersonJsPrescriptionInfoList.BONNGY));
                sumCHUNGGU += Convert.ToDouble(info.GetValue(PersonJsPrescriptionInfoList.CHUNGGU));
            }

            // The JSDATE text 합계 matches the special sub-query value that InitDataValue turns into
            // a whole-period clause.
            DataRow dtNewtmpRow = m_PersonJsPrescriptionInfoList.DataTable.NewRow();
            dtNewtmpRow[PersonJsPrescriptionInfoList.JSDATE.ColumnName] = "합계";
            dtNewtmpRow[PersonJsPrescriptionInfoList.CNT.ColumnName] = Convert.ToString(sumCNT);
            dtNewtmpRow[PersonJsPrescriptionInfoList.TOTJINRYOBI.ColumnName] = Convert.ToString(sumTOTJINRYOBI);
            dtNewtmpRow[PersonJsPrescriptionInfoList.CHUNGGU.ColumnName] = Convert.ToString(sumCHUNGGU);
            dtNewtmpRow[PersonJsPrescriptionInfoList.BONGY.ColumnName] = Convert.ToString(sumBONGY);
            dtNewtmpRow[PersonJsPrescriptionInfoList.BONNGY.ColumnName] = Convert.ToString(sumBONNGY);

            m_PersonJsPrescriptionInfoList.DataTable.Rows.Add(dtNewtmpRow);
        }
    }
}
