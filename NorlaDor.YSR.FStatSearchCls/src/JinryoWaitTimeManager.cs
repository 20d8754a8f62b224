/*
 * Produces outpatient wait-time statistics for a date range and loads them into a FlexGrid. The
 * result is either one summary row per reception date or, for a single date, one row per chart
 * number. Construction reads the search conditions, resolves an INI file path, creates the DataSet
 * and the info list, and turns the conditions into SQL fragments stored in fields. ExecuteLoad and
 * ExecuteLoadSub first lay out the grid headers, then call LoadData, which joins one SELECT per
 * calendar year over year-suffixed tables, runs it, and turns second counts into time text through
 * CombineQuery1 or CombineQuery2. After loading, a column is shown only where the column-authority
 * table grants it, and widths can be overridden from the INI file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using System.Windows.Forms;

using NorlaDor.YSR.YSRComClass;
using System.Diagnostics;
using System.Drawing;
using C1.Win.C1FlexGrid;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Builds the wait-time statistics for one search: a per-day summary (ExecuteLoad) or a
    /// per-patient list for one day (ExecuteLoadSub), bound to the given FlexGrid. Each instance
    /// keeps its own query parts, grid and conditions.
    /// </summary>
    public class JinryoWaitTimeManager
    {
        #region Variable

        /// <summary>
        /// Row list that owns the result DataTable inside m_DataSet; that table is what the grid
        /// binds to and what both load methods return.
        /// </summary>
        private JinryoWaitTimeInfoList m_JinryoWaitTimeInfoList;

        private DataSet m_DataSet;
        /// <summary>
        /// Empty selects the per-date summary; after InitDataValue a non-empty value holds the
        /// complete WHERE clause for one reception date and selects the per-patient detail.
        /// </summary>
        private string m_SubQuery = string.Empty;
        private string m_Filter = string.Empty;
        private string m_DetailQuery = string.Empty;
        private string m_AddVal1 = string.Empty;
        private string m_AddVal2 = string.Empty;

        private C1FlexGrid m_Grid;
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Year range taken from the start and end dates; LoadData builds one SELECT per year from
        /// aStartYear through aEndYear inclusive.
        /// </summary>
        private int aStartYear;
        private int aEndYear;
        /// <summary>
        /// Extra filter beginning with AND, appended right after the WHERE clause in both query
        /// shapes; empty when the Cli mode adds no criterion.
        /// </summary>
        private string aSubCondi;
        /// <summary>
        /// WHERE clause bounding JS.JSDATE by the start and end dates, both inclusive; only the
        /// summary query uses it.
        /// </summary>
        private string aDuration;

        private static string m_DataSetName = "JsDateOrderInfoSet";

        /// <summary>
        /// Path of the INI file holding column widths, built in InitDataValue from the folder above
        /// the startup folder.
        /// </summary>
        private string m_IniFile = "";
        #endregion
        #region Public Method

        /// <summary>
        /// Summary mode: no date sub-query, so LoadData groups by reception date over the whole
        /// range.
        /// </summary>
        public JinryoWaitTimeManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = "";
            m_DetailQuery = "";
            m_Filter = aFilter;
            m_AddVal1 = "";
            InitDataValue();
        }

        /// <summary>
        /// Detail mode: aSubQuery is one reception date, which InitDataValue turns into an equality
        /// WHERE clause used in place of the range clause.
        /// </summary>
        public JinryoWaitTimeManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = aSubQuery;
            m_DetailQuery = "";
            m_Filter = aFilter;
            m_AddVal1 = "";
            InitDataValue();
        }
        /// <summary>
        /// 환자 정보 리스트
        /// </summary>
        public JinryoWaitTimeInfoList JinryoWaitTimeInfoList
        {
            get { return m_JinryoWaitTimeInfoList; }
        }

        /// <summary>
        /// DataSet 
        /// </summary>
        public DataSet DataSet
        {
            get { return m_DataSet; }
        }
       

        /// <summary>
        /// Called from each constructor after m_Condi and m_SubQuery are set, since every field
        /// derived here reads them.
        /// </summary>
        private void InitDataValue()
        {
            // Any exception from the file check or the launch is only shown in a message box and
            // setup continues; the tool receives the argument "1".
            try
            {
                //OCS Dll Load
                FileInfo fi = new FileInfo(UBString.GetYSRPath() + "\\Exe\\dls2dqr.dll");
                if (!fi.Exists)   //dls2dqr.dll 파일이 없으면 TBARCode200904.exe(OCS Viewer)를 실행한다.
                {
                    System.Diagnostics.Process.Start(UBString.GetYSRPath() + "\\Tool\\TBARCode200904.exe", @"""1""");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // Strips the last path segment from the startup path but keeps the trailing backslash:
            // for C:\App\Exe the backslash is at index 6, Remove(7, 3) leaves C:\App\, and the INI
            // path becomes C:\App\windows\FStat_C.ini.
            int lIntStartLoc = Application.StartupPath.LastIndexOf(@"\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(lIntStartLoc + 1, Application.StartupPath.Length - lIntStartLoc - 1);
            m_IniFile = m_IniFile + @"windows\FStat_C.ini";
            // The info list is given this DataSet, so its table lives in m_DataSet and the grid
            // can bind to it by table name.
            m_DataSet = new DataSet(m_DataSetName);
            m_JinryoWaitTimeInfoList = new JinryoWaitTimeInfoList(m_DataSet, m_Condi, m_IniFile);

            // Only the year parts are kept; a range that starts in 2023 and ends in 2024 yields
            // two years, so LoadData builds two SELECTs.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // Both bounds are quoted by UBString.QuotedStr and compared inclusively; the trailing
            // space lets aSubCondi follow directly.
            aDuration = "WHERE JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration = aDuration + "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

            // The 진료과별 case keeps rooms whose PCINFO entry has the YOYANGNUM found in USERINFO for
            // this user and subject. The 진료실별 case matches one room and the 담당의별 case one doctor
            // id. Any other mode adds nothing. Each variant starts with AND because it always
            // follows a WHERE.
            if (m_Condi.Cli == enCli.진료과별)
            {
                aSubCondi = "AND JS.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi = aSubCondi + "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi = aSubCondi + "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi = aSubCondi + "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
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

            // In detail mode the given date is wrapped into a WHERE equality on JS.JSDATE, ending
            // in a space so aSubCondi can follow, and the filter is cleared.
            if (m_SubQuery != "")
            {
                m_SubQuery = "WHERE JS.JSDATE = " + UBString.QuotedStr(m_SubQuery) + " ";
                m_Filter = "";
            }
        }

        /// <summary>
        /// 메인 데이터 불러옴
        /// </summary>
        /// <returns>테이블 반환</returns>
        public DataTable ExecuteLoad()
        {
            // Lays out the two-row header before loading so the merged layout exists when data is
            // bound. dt and dtAuth start as empty tables, so when LoadData returns false the width
            // loop below runs zero times and an empty table is returned.
            DataTable dt = new DataTable(),dtAuth = new DataTable();
            SetGridMain();
            if (LoadData())
            {
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.JinryoWaitTimeInfoList.DataTable.TableName;
                dt = this.JinryoWaitTimeInfoList.DataTable;                
                dtAuth = YSRQueryCom.GetColumnAuth(m_Condi);                
                if (dt.Columns.Count > 0)
                {
                    // Every column is first hidden and made read-only. A column is shown,
                    // right-aligned, only if it is one of the ten summary fields and dtAuth has a
                    // row whose COL equals its name with AUTH "1". Grid column i is matched to
                    // table column i by position.
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        DataColumn column = dt.Columns[i];
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Visible = false;

                        if (column.ColumnName == JinryoWaitTimeInfoList.JSDATE.ColumnName ||
                            column.ColumnName == JinryoWaitTimeInfoList.AVGJINWAIT.ColumnName ||
                            column.ColumnName == JinryoWaitTimeInfoList.MAXJINWAIT.ColumnName ||
                            column.ColumnName == JinryoWaitTimeInfoList.MINJINWAIT.ColumnName ||
                            column.ColumnName == JinryoWaitTimeInfoList.AVGSUNABWAIT.ColumnName ||
                            column.ColumnName == JinryoWaitTimeInfoList.MINSUNABWAIT.ColumnName ||
                            column.ColumnName == JinryoWaitTimeInfoList.MAXSUNABWAIT.ColumnName ||
                            column.ColumnName == JinryoWaitTimeInfoList.AVGTOTWAIT.ColumnName ||
                            column.ColumnName == JinryoWaitTimeInfoList.MINTOTWAIT.ColumnName ||
                            column.ColumnName == JinryoWaitTimeInfoList.MAXTOTWAIT.ColumnName)
                        {
                            for (int j = 0; j < dtAuth.Rows.Count; j++)
                            {
                                DataRow dr = dtAuth.Rows[j];
                                if (dr["AUTH"].ToString() == "1" && dr["COL"].ToString() == column.ColumnName)
                                {
                                    m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // Widths come from section TwoGrid, key StatId followed by _WIDTH; "NoData" is the
            // default returned when the key is absent.
            string Widths = string.Empty;
            int j1 = 0;
            StringBuilder lInfo = new StringBuilder(512);
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", lInfo, 512, m_IniFile);
            Widths = lInfo.ToString();
            if (Widths != "NoData")
            {
                if (Widths.Trim() != "")
                {
                    // Takes one space-separated number per column: "150 80 90" gives 150, then 80,
                    // then 90. When fewer numbers than columns remain, the last number stays in
                    // Widths and is reused, so "150 80" over four columns gives 150, 80, 80, 80.
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        int BlankLoc = Widths.IndexOf(" ", 0, Widths.Length);
                        if (BlankLoc != -1)
                        {
                            j1 = Convert.ToInt32(Widths.Substring(0, BlankLoc));
                            Widths = Widths.Remove(0, BlankLoc).Trim();
                        }
                        else
                        {
                            j1 = Convert.ToInt32(Widths);
                        }
                        m_Grid.Cols[i].Width = j1;
                    }
                }
            }
            // Runs whether or not loading succeeded: the date column, found by name, gets a
            // highlighted background and centered text.
            m_Grid.Cols[JinryoWaitTimeInfoList.JSDATE.ColumnName].Style.BackColor = Color.LemonChiffon;
            m_Grid.Cols[JinryoWaitTimeInfoList.JSDATE.ColumnName].TextAlign = TextAlignEnum.GeneralCenter;
            return dt;
        }

        /// <summary>
        /// 상세 화면
        /// </summary>
        /// <returns>접수대기시간</returns>
        public DataTable ExecuteLoadSub()
        {
            // Detail counterpart of ExecuteLoad, with one fixed header row and per-patient rows
            // for the chosen date. Captions are copied from the table columns, and the same
            // authority and INI width rules apply, but widths are applied only when LoadData
            // succeeds.
            DataTable dt = new DataTable(), dtAuth = new DataTable();
            SetGridSub();

            if (LoadData())
            {
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.JinryoWaitTimeInfoList.DataTable.TableName;
                dt = this.JinryoWaitTimeInfoList.DataTable;
                dtAuth = YSRQueryCom.GetColumnAuth(m_Condi);
                if (dt.Columns.Count > 0)
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        DataColumn column = dt.Columns[i];
                        m_Grid.Cols[i].AllowEditing = false;
                        // Replaces the header text set by SetGridSub with the caption the info
                        // list assigned in SetColsCaption.
                        m_Grid.Cols[i].Caption = column.Caption;
                        m_Grid.Cols[i].Visible = false;

                        // Only the eight per-patient fields can become visible, each again gated
                        // by an AUTH of "1" for its column name in dtAuth.
                        if (column.ColumnName == JinryoWaitTimeInfoList.PATIENT.ColumnName ||
                            column.ColumnName == JinryoWaitTimeInfoList.JSOTIME.ColumnName ||
                            column.ColumnName == JinryoWaitTimeInfoList.TROTIME.ColumnName ||
                            column.ColumnName == JinryoWaitTimeInfoList.SUNABOTIME.ColumnName ||
                            column.ColumnName == JinryoWaitTimeInfoList.JINWAIT.ColumnName ||
                            column.ColumnName == JinryoWaitTimeInfoList.SUNABWAIT.ColumnName ||
                            column.ColumnName == JinryoWaitTimeInfoList.CNO.ColumnName ||
                            column.ColumnName == JinryoWaitTimeInfoList.TOTWAIT.ColumnName)
                        {
                            for (int j = 0; j < dtAuth.Rows.Count; j++)
                            {
                                DataRow dr = dtAuth.Rows[j];
                                if (dr["AUTH"].ToString() == "1" && dr["COL"].ToString() == column.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                                    break;
                                }
                            }
                        }
                    }
                }
                string Widths = string.Empty;
                int j1 = 0;
                StringBuilder lInfo = new StringBuilder(512);
                // Same TwoGrid key as the summary view, keyed only by StatId, so both views read
                // one width list.
                CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", lInfo, 512, m_IniFile);
                Widths = lInfo.ToString();
                if (Widths != "NoData")
                {
                    if (Widths.Trim() != "")
                    {
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            int BlankLoc = Widths.IndexOf(" ", 0, Widths.Length);
                            if (BlankLoc != -1)
                            {
                                j1 = Convert.ToInt32(Widths.Substring(0, BlankLoc));
                                Widths = Widths.Remove(0, BlankLoc).Trim();
                            }
                            else
                            {
                                j1 = Convert.ToInt32(Widths);
                            }
                            m_Grid.Cols[i].Width = j1;
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 데이터셋에 데이터 채움
        /// </summary>
        /// <returns></returns>
        private bool LoadData()
        {
            // Builds the whole SQL text, clears earlier results, runs the query for non-In
            // searches and fills the info list. Returns false when m_DataSet is null.
            string lStrQuery = string.Empty;

            if (m_DataSet != null)
            {
                // For years 2023 and 2024 the text becomes the 2023 SELECT, then UNION ALL, then
                // the 2024 SELECT, and finally one ORDER BY over the combined result.
                for (int i = aStartYear; i <= aEndYear; i++)
                {
                    #region Cacu
                    // Waits are kept for outpatient visits only (JSO/TSTIMEO), so 전체 counts those;
                    // 입원 builds no SELECT and nothing is queried below.
                    if (m_Condi.OutIn != enOutIn.In)
                    {
                        if (m_SubQuery != string.Empty)  //하나의 행클릭 이벤트
                        {
                            // Detail shape: one row per chart number from year i's JSO table,
                            // joined to payment times and to PATIENT for the name. Every value is
                            // wrapped in MAX because the result is grouped by JS.CNO.
                            lStrQuery += "SELECT JS.CNO AS CNO, MAX(P.PATIENT) AS PATIENT, ";
                            lStrQuery += "MAX(JS.JSTIME) AS JSOTIME, MAX(JS.JINTIME) AS TROTIME, MAX(T.SUNABTIME) AS SUNABOTIME, ";
                            // DATEDIFF yields seconds; the unit is passed as a quoted literal when
                            // YSRConnect.UsingPostgreSql is set and as a bare keyword otherwise.
                            // TOTWAIT spans reception to payment, JINWAIT reception to treatment,
                            // SUNABWAIT treatment to payment.
                            lStrQuery += "MAX(DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'ss'" : "ss") + ", JS.JSTIME, T.SUNABTIME)) AS TOTWAIT, ";
                            lStrQuery += "MAX(DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'ss'" : "ss") + ", JS.JSTIME, JS.JINTIME)) AS JINWAIT, MAX(DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'ss'" : "ss") + ", JS.JINTIME, T.SUNABTIME)) AS SUNABWAIT ";
                            lStrQuery += "FROM	JSO" + i.ToString() + " JS ";
                            // Derived table T: B groups TSTIMEO by WNO, taking the largest
                            // SUNABTIME and the largest ID. Joining A on that ID keeps the row
                            // with that ID and pairs it with the group's latest SUNABTIME.
                            lStrQuery += "INNER JOIN (SELECT A.ID, A.WNO, A.SUNABDATE, B.SNTIME AS SUNABTIME ";
                            lStrQuery += "FROM TSTIMEO" + i.ToString() + " A ";
                            lStrQuery += "INNER JOIN (SELECT WNO, MAX(SUNABTIME) AS SNTIME, MAX(ID) AS MID ";
                            lStrQuery += "FROM TSTIMEO" + i.ToString() + " ";
                            lStrQuery += "GROUP BY WNO ";
                            lStrQuery += ") B ";
                            lStrQuery += "ON B.MID = A.ID ";
                            lStrQuery += ") T ";
                            lStrQuery += "ON JS.WNO = T.WNO ";
                            lStrQuery += "INNER JOIN PATIENT P ";
                            lStrQuery += "ON JS.CNO = P.CNO ";
                            // m_SubQuery supplies the WHERE for the single date; for a year that
                            // does not contain that date, this year's SELECT simply returns no
                            // rows.
                            lStrQuery += m_SubQuery;
                            lStrQuery += aSubCondi;
                            lStrQuery += "GROUP BY JS.CNO ";
                        }
                        else //전체데이타 루프
                        {
                            // Summary shape: per reception date, the average, maximum and minimum
                            // of the three waits in seconds, over the same T join but without
                            // PATIENT.
                            lStrQuery += "SELECT JS.JSDATE AS JSDATE, AVG(DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'ss'" : "ss") + ", JS.JSTIME, T.SUNABTIME)) AS AVGTOTWAIT, ";
                            lStrQuery += "MAX(DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'ss'" : "ss") + ", JS.JSTIME, T.SUNABTIME)) AS MAXTOTWAIT, MIN(DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'ss'" : "ss") + ", JS.JSTIME, T.SUNABTIME)) AS MINTOTWAIT, ";
                            lStrQuery += "AVG(DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'ss'" : "ss") + ", JS.JSTIME, JS.JINTIME)) AS AVGJINWAIT, MAX(DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'ss'" : "ss") + ", JS.JSTIME, JS.JINTIME)) AS MAXJINWAIT, ";
                            lStrQuery += "MIN(DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'ss'" : "ss") + ", JS.JSTIME, JS.JINTIME)) AS MINJINWAIT, AVG(DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'ss'" : "ss") + ", JS.JINTIME, T.SUNABTIME)) AS AVGSUNABWAIT, ";
                            lStrQuery += "MAX(DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'ss'" : "ss") + ", JS.JINTIME, T.SUNABTIME)) AS MAXSUNABWAIT, MIN(DATEDIFF(" + (YSRConnect.UsingPostgreSql ? "'ss'" : "ss") + ", JS.JINTIME, T.SUNABTIME)) AS MINSUNABWAIT ";
                            lStrQuery += "FROM	JSO" + i.ToString() + " JS ";
                            lStrQuery += "INNER JOIN (SELECT A.ID, A.WNO, A.SUNABDATE, B.SNTIME AS SUNABTIME ";
                            lStrQuery += "FROM TSTIMEO" + i.ToString() + " A ";
                            lStrQuery += "INNER JOIN (SELECT WNO, MAX(SUNABTIME) AS SNTIME, MAX(ID) AS MID ";
                            lStrQuery += "FROM TSTIMEO" + i.ToString() + " ";
                            lStrQuery += "GROUP BY WNO ";
                            lStrQuery += ") B ";
                            lStrQuery += "ON B.MID = A.ID ";
                            lStrQuery += ") T ";
                            lStrQuery += "ON JS.WNO = T.WNO ";
                            // Range WHERE first, then the AND sub-criterion, then grouping by
                            // date, in the order SQL requires.
                            lStrQuery += aDuration;
                            lStrQuery += aSubCondi;
                            lStrQuery += "GROUP BY JS.JSDATE ";
                        }
                    }
                    #endregion

                    // UNION ALL goes between years and never after the last one; both query shapes
                    // list the same columns in the same order for every year, as UNION ALL needs.
                    if (i != aEndYear) { lStrQuery += "UNION ALL "; }
                }

                #region StrQuery
                // ORDER BY is appended once after the loop, so it sorts the whole union: by chart
                // number in detail mode, by date in summary mode.
                if (m_SubQuery != string.Empty)
                {
                    lStrQuery += "ORDER BY CNO ";
                }
                else
                {
                    lStrQuery += "ORDER BY JSDATE ";
                }

                // Clearing before the fill makes repeated loads replace rows rather than add to
                // them.
                m_DataSet.Clear();
                m_JinryoWaitTimeInfoList.DataTable.Clear();
                // For an In search no SELECT was built, so nothing is run and the list stays
                // empty.
                if (m_Condi.OutIn == enOutIn.In)
                {
                    // 입원: no waits, so the list stays empty.
                }
                else if (m_SubQuery != string.Empty)
                {
                    CombineQuery2(lStrQuery);
                }
                else
                {
                    CombineQuery1(lStrQuery); 
                }
                if (m_JinryoWaitTimeInfoList.Count >= 0)
                {
                    // Captions are set after filling so ExecuteLoadSub can copy them onto the grid
                    // headers.
                    m_JinryoWaitTimeInfoList.SetColsCaption();
                    return true;
                }
                else
                {
                    return false;
                }
                #endregion
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 전체데이타
        /// </summary>
        /// <param name="aQuery"></param>
        private void CombineQuery1(string aQuery)
        {
            // Turns each summary row's nine second counts into TimeSpan text: 3725 seconds becomes
            // 01:02:05, and 90000 seconds becomes 1.01:00:00 because whole days are written before
            // the hours. The date is reformatted as yyyy-MM-dd.
            DataTable dt = YSRConnect.YSRExecuteFill(aQuery, "PATIENT")  ;                        
            for (int i = 0; i < dt.Rows.Count;i++ )
            {
                DataRow row = dt.Rows[i];
                TimeSpan timespan;
                DataRow newRow = m_JinryoWaitTimeInfoList.DataTable.NewRow();
                newRow[JinryoWaitTimeInfoList.JSDATE.ColumnName] = Convert.ToDateTime(row["JSDATE"]).ToString("yyyy-MM-dd");
                // Convert.ToInt32 brings the averaged value to whole seconds before the TimeSpan
                // is built.
                timespan = new TimeSpan(0, 0, 0, Convert.ToInt32(row["AVGTOTWAIT"]), 0);
                newRow[JinryoWaitTimeInfoList.AVGTOTWAIT.ColumnName] = timespan.ToString();
                timespan = new TimeSpan(0, 0, 0, Convert.ToInt32(row["MAXTOTWAIT"]), 0);
                newRow[JinryoWaitTimeInfoList.MAXTOTWAIT.ColumnName] = timespan.ToString();
                timespan = new TimeSpan(0, 0, 0, Convert.ToInt32(row["MINTOTWAIT"]), 0);
                newRow[JinryoWaitTimeInfoList.MINTOTWAIT.ColumnName] = timespan.ToString();
                timespan = new TimeSpan(0, 0, 0, Convert.ToInt32(row["AVGJINWAIT"]), 0);
                newRow[JinryoWaitTimeInfoList.AVGJINWAIT.ColumnName] = timespan.ToString();
                timespan = new TimeSpan(0, 0, 0, Convert.ToInt32(row["MAXJINWAIT"]), 0);
                newRow[JinryoWaitTimeInfoList.MAXJINWAIT.ColumnName] = timespan.ToString();
                timespan = new TimeSpan(0, 0, 0, Convert.ToInt32(row["MINJINWAIT"]), 0);
                newRow[JinryoWaitTimeInfoList.MINJINWAIT.ColumnName] = timespan.ToString();
                timespan = new TimeSpan(0, 0, 0, Convert.ToInt32(row["AVGSUNABWAIT"]), 0);
                newRow[JinryoWaitTimeInfoList.AVGSUNABWAIT.ColumnName] = timespan.ToString();
                timespan = new TimeSpan(0, 0, 0, Convert.ToInt32(row["MAXSUNABWAIT"]), 0);
                newRow[JinryoWaitTimeInfoList.MAXSUNABWAIT.ColumnName] = timespan.ToString();
                timespan = new TimeSpan(0, 0, 0, Convert.ToInt32(row["MINSUNABWAIT"]), 0);
                newRow[JinryoWaitTimeInfoList.MINSUNABWAIT.ColumnName] = timespan.ToString();
                m_JinryoWaitTimeInfoList.DataTable.Rows.Add(newRow);
            }            
        }

        /// <summary>
        /// 상세보기
        /// </summary>
        /// <param name="aQuery"></param>
        private void CombineQuery2(string aQuery)
        {
            // Copies chart number, name and the three raw timestamps as text, and turns the three
            // second counts into TimeSpan text as CombineQuery1 does.
            DataTable dt = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                TimeSpan timespan;
                DataRow newRow = m_JinryoWaitTimeInfoList.DataTable.NewRow();
                newRow[JinryoWaitTimeInfoList.CNO.ColumnName] = row["CNO"].ToString();
                newRow[JinryoWaitTimeInfoList.PATIENT.ColumnName] = row["PATIENT"].ToString();
                newRow[JinryoWaitTimeInfoList.JSOTIME.ColumnName] = row["JSOTIME"].ToString();
                newRow[JinryoWaitTimeInfoList.TROTIME.ColumnName] = row["TROTIME"].ToString();
                newRow[JinryoWaitTimeInfoList.SUNABOTIME.ColumnName] = row["SUNABOTIME"].ToString();
                timespan = new TimeSpan(0, 0, 0, Convert.ToInt32(row["TOTWAIT"]), 0);
                newRow[JinryoWaitTimeInfoList.TOTWAIT.ColumnName] = timespan.ToString();
                timespan = new TimeSpan(0, 0, 0, Convert.ToInt32(row["JINWAIT"]), 0);
                newRow[JinryoWaitTimeInfoList.JINWAIT.ColumnName] = timespan.ToString();
                timespan = new TimeSpan(0, 0, 0, Convert.ToInt32(row["SUNABWAIT"]), 0);
                newRow[JinryoWaitTimeInfoList.SUNABWAIT.ColumnName] = timespan.ToString();
                m_JinryoWaitTimeInfoList.DataTable.Rows.Add(newRow);
            }            
        }

        /// <summary>
        /// Header for the summary view: two fixed rows, with merging limited to fixed cells and
        /// enabled on row 0 and on columns 0 and 1, so equal neighbouring labels join into one
        /// cell.
        /// </summary>
        private void SetGridMain()
        {
            m_Grid.Rows.Fixed = 2;
            m_Grid.DataSource = this.DataSet;
            m_Grid.DataMember = this.JinryoWaitTimeInfoList.DataTable.TableName;

            m_Grid.AllowMerging = AllowMergingEnum.FixedOnly;            
            m_Grid.Cols[0].AllowMerging = m_Grid.Cols[1].AllowMerging = true;
            m_Grid.Rows[0].AllowMerging = true;
            for (int i = 0; i < 10; i++)
            {
                m_Grid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            }

            // Row 0 repeats one group label over three columns each, which merging shows as one
            // cell per group; row 1 below names average, maximum and minimum.
            m_Grid[0, 1] = m_Grid[0, 2] = m_Grid[0, 3] = "총진료대기";
            m_Grid[0, 4] = m_Grid[0, 5] = m_Grid[0, 6] = "진료대기";
            m_Grid[0, 7] = m_Grid[0, 8] = m_Grid[0, 9] = "수납대기";
            // Default widths are 150 for the date column and 80 for the nine time columns;
            // ExecuteLoad overrides them when the INI key has values.
            m_Grid.Cols[0].Width = 150;
            for(int i = 1; i < 10;i++)
            {
                m_Grid.Cols[i].Width = 80;
            }

            // The same label in rows 0 and 1 of column 0 lets that column merge vertically into
            // one header cell.
            m_Grid[0, 0] = m_Grid[1, 0] = "일 자";
            m_Grid[1, 1] = "평균시간";
            m_Grid[1, 2] = "최대시간";
            m_Grid[1, 3] = "최소시간";

            m_Grid[1, 4] = "평균시간";
            m_Grid[1, 5] = "최대시간";
            m_Grid[1, 6] = "최소시간";

            m_Grid[1, 7] = "평균시간";
            m_Grid[1, 8] = "최대시간";
            m_Grid[1, 9] = "최소시간";
        }

        /// <summary>
        /// Header for the detail view: one fixed row, with labels on grid columns 10 through 17,
        /// each centered and 80 wide.
        /// </summary>
        private void SetGridSub()
        {
            m_Grid.Rows.Fixed = 1;
            m_Grid.DataSource = this.DataSet;
            m_Grid.DataMember = this.JinryoWaitTimeInfoList.DataTable.TableName;            
            for (int i = 10; i < 18; i++)
            {
                m_Grid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            }
            for (int i = 10; i < 18; i++)
            {
                m_Grid.Cols[i].Width = 80;
            }
            m_Grid[0, 10] = "차트번호";
            m_Grid[0, 11] = "수진자명";
            m_Grid[0, 12] = "접수시간";
            m_Grid[0, 13] = "진료시간";
            m_Grid[0, 14] = "수납시간";
            m_Grid[0, 15] = "총진료대기시간";
            m_Grid[0, 16] = "진료대기시간";
            m_Grid[0, 17] = "수납대기시간";
        }        
        #endregion
    }
}
