/*
 * Builds and runs a year-by-year SQL query over drug order records, folds the results into the
 * list's table, and binds that table to a C1FlexGrid with per-user column visibility and stored
 * column widths. A constructor records the search condition, the grid and an optional drill-down
 * string. It then calls InitDataValue, which derives shared SQL fragments (date range, department,
 * client filter, drill-down clause) and the ini path, and keeps them in fields. ExecuteLoad or
 * ExecuteLoadSub call LoadData, which joins those fragments into one UNION ALL query. LoadData
 * passes the query to CombineQuery1 for per-code totals, or to CombineQuery2 for per-patient rows
 * when a drill-down clause exists. The two Execute methods differ in which columns they may show
 * and which column they highlight.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
    using System;
    using System.Data;
    using System.Text;
    using System.Windows.Forms;
    using System.Drawing;

    using NorlaDor.YSR.YSRComClass;
    using C1.Win.C1FlexGrid;

    /// <summary>
    /// Holds the state of one search. InitDataValue fills the year bounds and SQL fragments that
    /// LoadData reads, so both constructors call it before anything else can run.
    /// </summary>
    public class JinryoHyangJungManager
    {
        #region variable
        /// <summary>
        /// Built over m_DataSet in InitDataValue. CombineQuery1 and CombineQuery2 fill its
        /// DataTable, and the Execute methods bind that table to the grid.
        /// </summary>
        private JinryoHyangJungInfoList m_JinryoHyangJungInfoList;
        private DataSet m_DataSet; 

        /// <summary>
        /// Name given to the DataSet created in InitDataValue.
        /// </summary>
        private static string m_DataSetName = "HyangJungInfoSet";
        /// <summary>
        /// Arrives as "code|start/end". InitDataValue rewrites it into an SQL clause. When it is
        /// non-empty, LoadData builds the grouped per-patient query and uses CombineQuery2 to read
        /// the result.
        /// </summary>
        private string m_SubQuery = string.Empty;
        /// <summary>
        /// Appended as-is after the other conditions in every year block. It is cleared whenever a
        /// drill-down string is given.
        /// </summary>
        private string m_Filter = string.Empty;
        private C1FlexGrid m_Grid;
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Calendar years of the start and end dates. LoadData emits one block per year, both ends
        /// included. For example, start year Y and end year Y+2 give three blocks joined by UNION
        /// ALL.
        /// </summary>
        private int aStartYear, aEndYear;

        /// <summary>
        /// Condition fragments that start with "AND", so they can be appended straight after a
        /// WHERE clause. An empty fragment adds no condition.
        /// </summary>
        private string aSubCondi, aDuration, aUDept, aSetFACECode;
        /// <summary>
        /// Set once in InitDataValue. It decides which of UCODE and FACECODE is shown and
        /// highlighted, and whether the drill-down queries also add the aDuration range.
        /// </summary>
        private bool aIsExistFACECodeInBaseCode;
        //추가08429
        private string m_IniFile = String.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Starts with no drill-down clause and no filter, so LoadData builds the per-code query
        /// and CombineQuery1 reads it.
        /// </summary>
        public JinryoHyangJungManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, String aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = String.Empty;
            m_Filter = String.Empty;

            // Must run after m_Condi and m_SubQuery are set, because it reads both of them.
            InitDataValue();
        }

        //진료행위별 환자수에서 호출
        public JinryoHyangJungManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, String aSubQuery, String aFilter)
        {
            // Drill-down form. aSubQuery must have the shape "code|start/end" for InitDataValue to
            // split it.
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = aSubQuery;
            m_Filter = aFilter;

            // Rewrites m_SubQuery into SQL and clears m_Filter, so the filter passed in here is
            // not used once a drill-down string is present.
            InitDataValue();
        }
        #endregion
 
        #region Property
        public JinryoHyangJungInfoList JinryoHyangJungInfoList
        {
            get { return m_JinryoHyangJungInfoList; }
        }

        public DataSet DataSet
        {
            get { return m_DataSet; }
        }   
        #endregion Property
 
        #region private method
        /// <summary>
        /// Computes everything LoadData needs: the ini path, a fresh DataSet and list, year bounds,
        /// SQL fragments, and the FACECODE flag. Calling it again discards the previously loaded
        /// data.
        /// </summary>
        private void InitDataValue()
        {
            //추가08429
            int aLastIndex = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
            // Keeps the startup path up to and including its last backslash. For example, "X:\A\B"
            // becomes "X:\A\", and then "windows\FStat_C.ini" is appended to it.
            m_IniFile = Application.StartupPath.Remove(aLastIndex + 1, Application.StartupPath.Length - aLastIndex - 1);
            m_IniFile += @"windows\FStat_C.ini";

            //DataSet 생성
            m_DataSet = new DataSet(m_DataSetName);
            m_JinryoHyangJungInfoList = new JinryoHyangJungInfoList(m_DataSet, m_Condi, m_IniFile);

            // The condition dates are strings parsed with Convert.ToDateTime, which throws if a
            // date cannot be parsed. Only the years are kept; the exact bounds go into aDuration.
            aStartYear = System.Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear   = System.Convert.ToDateTime(m_Condi.EndDate).Year;

            //Duration SubConditions
            aDuration = @"AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            // Both bounds are inclusive. The same fragment is reused in every year block, so the
            // first and last yearly tables are still clipped to the exact requested dates.
            aDuration += @"AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

            // The enum index is shifted down by one to match the database value. Following the
            // comment below, "*" has index 1 and is compared as UDEPT = 0.
            if (m_Condi.UDept != enUDept.All)
            {
                //우리의 진료과 코드는 "" 가 0, "*" 이 1, "M" 이 2
                //DB 에서는 "*" 이 0, "M" 이 1
                aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            }
            else
            {
                // All departments means no UDEPT condition.
                aUDept = String.Empty;
            }

            //Client SubConditions
            if (m_Condi.Cli == enCli.진료과별)
            {
                // Keeps treatment rooms whose PCINFO row shares the YOYANGNUM of the current user
                // and whose SUBJECT equals SubValue.
                aSubCondi = "AND JS.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi += @"WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi += @"WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi += @"AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
            }
            else if (m_Condi.Cli == enCli.진료실별)
            {
                // Restricts to the single room given in SubValue.
                aSubCondi = @"AND JS.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else if (m_Condi.Cli == enCli.담당의별)
            {
                // Restricts to the doctor whose UID is in SubValue.
                aSubCondi = @"AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else
            {
                // Any other client choice adds no room or doctor restriction.
                aSubCondi = String.Empty;
            }

            //하향조회
            if (m_SubQuery != @"")
            {
                // For example, "C|D1/D2" gives arSub[0] = "C" and arSubDate = {"D1","D2"}. A
                // string without both '|' and '/' makes the indexing throw.
                string[] arSub = m_SubQuery.Split('|');
                string[] arSubDate = arSub[1].Split('/');

                m_SubQuery = @"AND S.UCODE = " + UBString.QuotedStr(arSub[0]) + " ";
                m_SubQuery += @"AND JS.JSDATE >= " + UBString.QuotedStr(arSubDate[0]) + " ";
                m_SubQuery += @"AND JS.JSDATE <= " + UBString.QuotedStr(arSubDate[1]) + " ";

                // In drill-down the caller's filter is dropped; only the code and date range from
                // the drill-down string narrow the query.
                m_Filter = string.Empty;
            }

            // Asked once per manager. ExecuteLoad, ExecuteLoadSub and LoadData all read this
            // cached result.
            aIsExistFACECodeInBaseCode = YSRTrTable.IsExistFACECodeInBASECODE();
        }

        /// <summary>
        /// Loads the per-code summary and configures the grid for it. Columns are made read-only,
        /// captioned and hidden, then revealed only where the user's column rights allow. It
        /// returns the list's table, or an empty table if LoadData fails.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable dtMain = new DataTable();
            DataTable dtAuth = new DataTable();
            DataColumn dc;

            if (this.LoadData())
            {
                // Binds through the DataSet plus the table name, so the grid shows the list's
                // table that CombineQuery1 has just filled.
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.JinryoHyangJungInfoList.DataTable.TableName;

                dtMain = this.JinryoHyangJungInfoList.DataTable;
                // Each row of this table pairs a column name (COL) with a right flag (AUTH). Only
                // AUTH "1" makes a column visible.
                dtAuth = YSRQueryCom.GetColumnAuth(m_Condi);
                
                if (dtMain.Columns.Count > 0)
                {
                    for (int aCol = 0; aCol < dtMain.Columns.Count; aCol++)
                    {
                        dc = dtMain.Columns[aCol];
                        m_Grid.Cols[aCol].AllowEditing = false;
                        m_Grid.Cols[aCol].Caption = dc.Caption;
                        // Every column starts hidden. Only the candidate columns below can be
                        // turned back on.
                        m_Grid.Cols[aCol].Visible = false;

                        // The amount column is shown right-aligned with thousands separators, for
                        // example 1234567 as 1,234,567.
                        if (dc.ColumnName == JinryoHyangJungInfoList.TOTAMT.ColumnName)
                        {
                            m_Grid.Cols[aCol].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[aCol].Format = "#,##0";
                        }


                        // Candidate columns are FACECODE, KNAME, TOTCNT, TOTAMT and UCODE. All
                        // other columns stay hidden whatever the rights say.
                        if (dc.ColumnName == JinryoHyangJungInfoList.FACECODE.ColumnName || dc.ColumnName == JinryoHyangJungInfoList.KNAME.ColumnName ||
                            dc.ColumnName == JinryoHyangJungInfoList.TOTCNT.ColumnName || dc.ColumnName == JinryoHyangJungInfoList.TOTAMT.ColumnName ||
                            dc.ColumnName == JinryoHyangJungInfoList.UCODE.ColumnName)
                        {
                            // Only one of the two code columns can appear. UCODE stays hidden when
                            // the FACECODE flag is set, and FACECODE stays hidden when it is not.
                            if ((aIsExistFACECodeInBaseCode && dc.ColumnName == JinryoHyangJungInfoList.UCODE.ColumnName) ||
                                (!aIsExistFACECodeInBaseCode && dc.ColumnName == JinryoHyangJungInfoList.FACECODE.ColumnName))
                            { }
                            else 
                            {
                                for (int aAuthIdx = 0; aAuthIdx < dtAuth.Rows.Count; aAuthIdx++)
                                {
                                    DataRow AuthDR = dtAuth.Rows[aAuthIdx];
                                    // The first matching granted row reveals the column, and the
                                    // loop stops there.
                                    if (AuthDR["AUTH"].ToString() == "1" && AuthDR["COL"].ToString() == dc.ColumnName)
                                    {
                                        m_Grid.Cols[aCol].Visible = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //추가08429
            string aTextLine = String.Empty;
            int aIntegerValue = 0;
            StringBuilder SB = new StringBuilder(512);

            // Reads a space-separated width list from the "TwoGrid" section, keyed by the
            // statistic id plus "_WIDTH". "NoData" is returned when the key is absent.
            YSRComClass.CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH",
                "NoData", SB, 512, this.m_IniFile);

            aTextLine = SB.ToString();

            // With no stored widths the grid keeps its own widths. When LoadData fails, dtMain has
            // no columns and the loop does nothing.
            if (aTextLine != "NoData" && aTextLine.Trim() != "")
            {
                for (int aCol = 0; aCol < dtMain.Columns.Count; aCol++)
                {
                    // Widths are consumed left to right, one per column. For example, "80 120 60"
                    // gives columns 0, 1 and 2 the widths 80, 120 and 60.
                    int aSpaceIndex = aTextLine.IndexOf(" ", 0, aTextLine.Length);
                    if (aSpaceIndex != -1)
                    {
                        aIntegerValue = Int32.Parse(aTextLine.Substring(0, aSpaceIndex)); 
                        aTextLine = aTextLine.Remove(0, aSpaceIndex).Trim();
                    }
                    else
                    {
                        // Once no space is left, the last number is reused for every remaining
                        // column. With "80 120 60", a fourth column would also get 60. A
                        // non-numeric token makes Int32.Parse throw.
                        aIntegerValue = Int32.Parse(aTextLine);
                    }
                    m_Grid.Cols[aCol].Width = aIntegerValue;
                }
            }

            // The code column that is allowed to show is tinted and left-aligned: FACECODE when
            // the flag is set, UCODE otherwise.
            if (aIsExistFACECodeInBaseCode)
            {
                m_Grid.Cols[JinryoHyangJungInfoList.FACECODE.ColumnName].Style.BackColor = Color.LemonChiffon;
                m_Grid.Cols[JinryoHyangJungInfoList.FACECODE.ColumnName].TextAlign = TextAlignEnum.LeftCenter;
            }
            else
            {
                m_Grid.Cols[JinryoHyangJungInfoList.UCODE.ColumnName].Style.BackColor = Color.LemonChiffon;
                m_Grid.Cols[JinryoHyangJungInfoList.UCODE.ColumnName].TextAlign = TextAlignEnum.LeftCenter;
            }
            
            return dtMain;
        }

        /// <summary>
        /// Drill-down variant of ExecuteLoad. It uses the same binding, rights and width handling,
        /// but the candidate columns are the per-patient ones and JSDATE is the tinted column.
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            DataTable dtMain = new DataTable();
            DataTable dtAuth = new DataTable();
            DataColumn dc;

            if (this.LoadData())
            {
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.JinryoHyangJungInfoList.DataTable.TableName;

                dtMain = this.JinryoHyangJungInfoList.DataTable;
                dtAuth = YSRQueryCom.GetColumnAuth(m_Condi);
                
                if (dtMain.Columns.Count > 0)
                {
                    for (int aCol = 0; aCol < dtMain.Columns.Count; aCol++)
                    {
                        dc = dtMain.Columns[aCol];
                        m_Grid.Cols[aCol].AllowEditing = false;
                        m_Grid.Cols[aCol].Caption = dc.Caption;
                        m_Grid.Cols[aCol].Visible = false;

                        // Candidate columns are JSDATE, CNO, PATIENT, PREGI and USECNT. Each one
                        // is still revealed only by a granted rights row.
                        if (dc.ColumnName == JinryoHyangJungInfoList.JSDATE.ColumnName ||
                            dc.ColumnName == JinryoHyangJungInfoList.CNO.ColumnName  ||
                            dc.ColumnName == JinryoHyangJungInfoList.PATIENT.ColumnName ||
                            dc.ColumnName == JinryoHyangJungInfoList.PREGI.ColumnName ||
                            dc.ColumnName == JinryoHyangJungInfoList.USECNT.ColumnName)
                        {
                            for (int i = 0; i < dtAuth.Rows.Count; i++)
                            {
                                DataRow AuthDR = dtAuth.Rows[i];
                                if (AuthDR["AUTH"].ToString() == "1" && AuthDR["COL"].ToString() == dc.ColumnName)
                                {
                                    m_Grid.Cols[aCol].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            //추가08429
            string aTextLine = String.Empty;
            int aIntegerValue = 0;
            StringBuilder SB = new StringBuilder(512);

            YSRComClass.CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH",
                "NoData", SB, 512, this.m_IniFile);

            aTextLine = SB.ToString();

            if (aTextLine != "NoData" && aTextLine.Trim() != "")
            {
                for (int aCol = 0; aCol < dtMain.Columns.Count; aCol++)
                {
                    int aSpaceIndex = aTextLine.IndexOf(" ", 0, aTextLine.Length);
                    if (aSpaceIndex != -1)
                    {
                        aIntegerValue = Int32.Parse(aTextLine.Substring(0, aSpaceIndex)); 
                        aTextLine = aTextLine.Remove(0, aSpaceIndex).Trim();
                    }
                    else
                    {
                        aIntegerValue = Int32.Parse(aTextLine);
                    }
                    // Reads the same ini key as ExecuteLoad, so the summary and drill-down grids
                    // of one statistic share a single width list.
                    m_Grid.Cols[aCol].Width = aIntegerValue;
                }
            }

            // Runs even when LoadData returned false, because it sits outside the load check.
            m_Grid.Cols[JinryoHyangJungInfoList.JSDATE.ColumnName].Style.BackColor = Color.LemonChiffon;
            m_Grid.Cols[JinryoHyangJungInfoList.JSDATE.ColumnName].TextAlign = TextAlignEnum.GeneralCenter;

            return dtMain;
        }

        /// <summary>
        /// Builds one query covering every year from aStartYear to aEndYear, clears any previous
        /// results, and fills the list through CombineQuery1 or CombineQuery2. It returns false
        /// only when m_DataSet is null.
        /// </summary>
        bool LoadData()
        {
            String aQuery = null;

            if (m_DataSet != null)
            {
                //조회기간별 QUERY 생성
                for (int i = aStartYear; i <= aEndYear; i++)
                {
                    //외래/입원
                    if (m_Condi.OutIn == enOutIn.All)
                    {
                        // Drill-down form: one row per patient, date and TRDAY with TRDOSE summed.
                        // Patient data comes through PATIENT. The outpatient part joins it on
                        // JS.CNO, and the inpatient parts join it through ADM.
                        if (m_SubQuery != string.Empty)
                        {
                            aQuery += "SELECT P.CNO, P.PATIENT, ";
                            // When registration masking is on, PREGI is wrapped in GetRegiMasking.
                            // The GROUP BY clauses in the inpatient and outpatient-only branches
                            // then group by the search field instead of P.PREGI.
                            aQuery += YSRQueryCom.UsingRegiMasking() ? @"GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : @"P.PREGI AS PREGI, ";                            
                            aQuery += @"JS.JSDATE, SUM(TR.TRDOSE) AS TRDOSE, TR.TRDAY ";
                            // Table names carry the loop year as a suffix, so each year reads its
                            // own JSO/TRO/SUTAKCODEO tables. The inpatient parts read the
                            // JSI/TRI/SUTAKCODEI tables.
                            aQuery += "FROM JSO" + i.ToString() + " JS, SUGACODE S, PATIENT P, TRO" + i.ToString() + " TR, SUTAKCODEO" + i.ToString() + " ST ";
                            aQuery += "WHERE TR.WNO = JS.WNO AND S.UCODE = TR.TRCODE AND JS.CNO = P.CNO AND S.DRUG = 1 AND (TR.WNO = ST.WNO AND TR.ONO = ST.ONO) ";
                            // AddVal1 picks the BUNUPGUBUN value: the first literal gives 0, the
                            // second gives 1, and any other value adds no condition.
                            if (m_Condi.AddVal1 == "원내")
                            {
                                aQuery += "AND ST.BUNUPGUBUN = 0 ";
                            }
                            else if (m_Condi.AddVal1 == "원외")
                            {
                                aQuery += "AND ST.BUNUPGUBUN = 1 ";
                            }
                            // Keeps orders entered by any user who shares a YOYANGNUM with the
                            // current user.
                            aQuery += "AND TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                            
                            // The drill-down clause already carries its own date range. The
                            // condition-wide range is added here only when the FACECODE flag is
                            // false.
                            if (aIsExistFACECodeInBaseCode == false)
                            {
                                aQuery += aDuration;
                            }

                            aQuery += aSubCondi;
                            aQuery += aUDept;
                            aQuery += m_SubQuery;
                            aQuery += m_Filter;
                            aQuery += @"GROUP BY P.CNO, P.PATIENT, P.PREGI, JS.JSDATE, TR.TRDAY ";

                            
                            // With OutIn set to All, the inpatient rows for the same year are
                            // appended to the outpatient rows in the same block.
                            aQuery += "UNION ALL ";
                            aQuery += "SELECT P.CNO, P.PATIENT, ";                    
                            aQuery += YSRQueryCom.UsingRegiMasking() ? @"GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : @"P.PREGI AS PREGI, ";                            
                            aQuery += "JS.JSDATE, SUM(TR.TRDOSE) AS TRDOSE, TR.TRDAY ";
                            aQuery += "FROM JSI" + i.ToString() + " JS, ADM A, SUGACODE S, PATIENT P, TRI" + i.ToString() + " TR, SUTAKCODEI" + i.ToString() + " ST ";
                            aQuery += "WHERE TR.WNO = JS.WNO AND S.UCODE = TR.TRCODE AND A.ADMNO = JS.ADMNO AND A.CNO = P.CNO AND S.DRUG = 1 AND (TR.WNO = ST.WNO AND TR.ONO = ST.ONO)  ";
                            if (m_Condi.AddVal1 == "원내")
                            {
                                aQuery += "AND ST.BUNUPGUBUN = 0 ";
                            }
                            else if (m_Condi.AddVal1 == "원외")
                            {
                                aQuery += "AND ST.BUNUPGUBUN = 1 ";
                            }
                            aQuery += "AND TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                           
                            if (aIsExistFACECodeInBaseCode == false)
                            {
                                aQuery += aDuration;
                            }
                            
                            // Inpatient fragments are rewritten from alias JS to alias A, so room,
                            // doctor and department conditions are tested on the ADM row. Every
                            // "JS" in the fragment is replaced.
                            aQuery += aSubCondi.Replace(@"JS", @"A");
                            aQuery += aUDept.Replace(@"JS", @"A");
                            aQuery += m_SubQuery;
                            aQuery += m_Filter;     //----> WHERE ~ GROUP BY 절 맨 앞에 공백이 반드시 들어가야 함.
                            aQuery += @"GROUP BY P.CNO, P.PATIENT, " + (YSRQueryCom.UsingRegiMasking() ? YSRConnect.GetSearchField("P.PREGI") : "P.PREGI") + @", JS.JSDATE, TR.TRDAY ";
                        }
                        else
                        {
                            // Detail form: one row per order line with prices and SMETHOD. It is
                            // left ungrouped because CombineQuery1 does the totals in code.
                            aQuery += @"SELECT ";
                            aQuery += YSRTrTable.SetFACECODE(aSetFACECode, enOutIn.Out, i.ToString());
                            aQuery += @"S.UCODE, S.KNAME, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA, JS.JSDATE ";
                            aQuery += @"FROM JSO" + i.ToString() + " JS, SUGACODE S, TRO" + i.ToString() + " TR , SUTAKCODEO" + i.ToString() + " ST ";
                            aQuery += @"WHERE TR.WNO = JS.WNO AND S.UCODE = TR.TRCODE AND S.DRUG = 1 AND (TR.WNO = ST.WNO AND TR.ONO = ST.ONO) ";
                            if (m_Condi.AddVal1 == "원내")
                            {
                                aQuery += "AND ST.BUNUPGUBUN = 0 ";
                            }
                            else if (m_Condi.AddVal1 == "원외")
                            {
                                aQuery += "AND ST.BUNUPGUBUN = 1 ";
                            }

                            aQuery += "AND TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                            // Unlike the drill-down form, the detail form always applies the
                            // condition's date range.
                            aQuery += aDuration;
                            aQuery += aSubCondi;
                            aQuery += aUDept;
                            aQuery += m_SubQuery;
                            aQuery += m_Filter;

                            // The inpatient detail block for the same year follows, with the same
                            // columns in the same order as UNION ALL requires.
                            aQuery += @"UNION ALL ";
                            aQuery += @"SELECT ";
                            aQuery += YSRTrTable.SetFACECODE(aSetFACECode, enOutIn.In, i.ToString());
                            aQuery += @"S.UCODE, S.KNAME,TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA, JS.JSDATE ";
                            aQuery += @"FROM JSI" + i.ToString() + " JS, SUGACODE S, ADM A, TRI" + i.ToString() + " TR, SUTAKCODEI" + i.ToString() + " ST ";
                            aQuery += @"WHERE TR.WNO = JS.WNO AND S.UCODE = TR.TRCODE AND A.ADMNO = JS.ADMNO AND S.DRUG = 1 AND (TR.WNO = ST.WNO AND TR.ONO = ST.ONO)";
                            if (m_Condi.AddVal1 == "원내")
                            {
                                aQuery += "AND ST.WNO = JS.WNO AND ST.BUNUPGUBUN = 0 ";
                            }
                            else if (m_Condi.AddVal1 == "원외")
                            {
                                aQuery += "AND ST.WNO = JS.WNO AND ST.BUNUPGUBUN = 1 ";
                            }
                            aQuery += "AND TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                            
                            aQuery += aDuration;
                            aQuery += aSubCondi.Replace(@"JS", @"A");
                            aQuery += aUDept.Replace(@"JS", @"A");
                            aQuery += m_SubQuery;
                            aQuery += m_Filter;
                        }
                    }
                    else if (m_Condi.OutIn == enOutIn.In)   //입원
                    {
                        // Inpatient only: the same two forms as above, limited to the JSI/TRI
                        // tables and with fragments re-aliased to A.
                        if (m_SubQuery != string.Empty)
                        {
                            aQuery += "SELECT P.CNO, P.PATIENT, ";
                            aQuery += YSRQueryCom.UsingRegiMasking() ? @"GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : @"P.PREGI AS PREGI, ";                            
                            aQuery += @"JS.JSDATE, SUM(TR.TRDOSE) AS TRDOSE, TR.TRDAY ";
                            aQuery += "FROM JSI" + i.ToString() + " JS, ADM A, SUGACODE S, PATIENT P, TRI" + i.ToString() + " TR, SUTAKCODEI" + i.ToString() + " ST ";
                            aQuery += "WHERE TR.WNO = JS.WNO AND S.UCODE = TR.TRCODE AND A.ADMNO = JS.ADMNO AND A.CNO = P.CNO AND S.DRUG = 1  AND (TR.WNO = ST.WNO AND TR.ONO = ST.ONO) ";
                            if (m_Condi.AddVal1 == "원내")
                            {
                                aQuery += "AND ST.BUNUPGUBUN = 0 ";
                            }
                            else if (m_Condi.AddVal1 == "원외")
                            {
                                aQuery += "AND ST.BUNUPGUBUN = 1 ";
                            }
                            aQuery += "AND TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";

                            if (aIsExistFACECodeInBaseCode == false)
                            {
                                aQuery += aDuration;
                            }

                            aQuery += aSubCondi.Replace(@"JS", @"A");
                            aQuery += aUDept.Replace(@"JS", @"A");
                            aQuery += m_SubQuery;
                            aQuery += m_Filter;     //----> WHERE ~ GROUP BY 절 맨 앞에 공백이 반드시 들어가야 함.
                            aQuery += @"GROUP BY P.CNO, P.PATIENT, " + (YSRQueryCom.UsingRegiMasking() ? YSRConnect.GetSearchField("P.PREGI") : "P.PREGI") + @", JS.JSDATE, TR.TRDAY ";
                        }
                        else
                        {
                            aQuery += @"SELECT ";
                            aQuery += YSRTrTable.SetFACECODE(aSetFACECode, enOutIn.In, i.ToString());
                            aQuery += @"S.UCODE, S.KNAME,TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA , JS.JSDATE ";
                            aQuery += @"FROM JSI" + i.ToString() + " JS, SUGACODE S, ADM A, TRI" + i.ToString() + " TR, SUTAKCODEI" + i.ToString() + " ST ";
                            aQuery += @"WHERE TR.WNO = JS.WNO AND S.UCODE = TR.TRCODE AND A.ADMNO = JS.ADMNO AND S.DRUG = 1  AND (TR.WNO = ST.WNO AND TR.ONO = ST.ONO) ";
                            if (m_Condi.AddVal1 == "원내")
                            {
                                aQuery += "AND ST.BUNUPGUBUN = 0 ";
                            }
                            else if (m_Condi.AddVal1 == "원외")
                            {
                                aQuery += "AND ST.BUNUPGUBUN = 1 ";
                            }
                            aQuery += "AND TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";

                            aQuery += aDuration;
                            aQuery += aSubCondi.Replace(@"JS", @"A");
                            aQuery += aUDept.Replace(@"JS", @"A");
                            aQuery += m_SubQuery;
                            aQuery += m_Filter;
                        }
                    }
                    else        //외래
                    {
                        // Outpatient only: the same two forms, limited to the JSO/TRO tables and
                        // with the fragments used as they are.
                        if (m_SubQuery != string.Empty)
                        {
                            aQuery += "SELECT P.CNO, P.PATIENT, ";
                            aQuery += YSRQueryCom.UsingRegiMasking() ? @"GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : @"P.PREGI AS PREGI, ";                            
                            aQuery += @"JS.JSDATE, SUM(TR.TRDOSE) AS TRDOSE, TR.TRDAY ";
                            aQuery += "FROM JSO" + i.ToString() + " JS, SUGACODE S, PATIENT P, TRO" + i.ToString() + " TR, SUTAKCODEO" + i.ToString() + " ST ";
                            aQuery += "WHERE TR.WNO = JS.WNO AND S.UCODE = TR.TRCODE AND JS.CNO = P.CNO AND S.DRUG = 1 AND (TR.WNO = ST.WNO AND TR.ONO = ST.ONO) ";
                            if (m_Condi.AddVal1 == "원내")
                            {
                                aQuery += "AND ST.BUNUPGUBUN = 0 ";
                            }
                            else if (m_Condi.AddVal1 == "원외")
                            {
                                aQuery += "AND ST.BUNUPGUBUN = 1 ";
                            }
                            aQuery += "AND TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";

                            if (aIsExistFACECodeInBaseCode == false)
                            {
                                aQuery += aDuration;
                            }
                            
                            aQuery += aSubCondi;
                            aQuery += aUDept;
                            aQuery += m_SubQuery;
                            aQuery += m_Filter;     //----> WHERE ~ GROUP BY 절 맨 앞에 공백이 반드시 들어가야 함.
                            aQuery += @"GROUP BY P.CNO, P.PATIENT, " + (YSRQueryCom.UsingRegiMasking() ? YSRConnect.GetSearchField("P.PREGI") : "P.PREGI") + @", JS.JSDATE, TR.TRDAY ";
                        }
                        else
                        {
                            aQuery += @"SELECT ";
                            aQuery += YSRTrTable.SetFACECODE(aSetFACECode, enOutIn.Out, i.ToString());
                            aQuery += @"S.UCODE, S.KNAME, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA, JS.JSDATE ";
                            aQuery += @"FROM JSO" + i.ToString() + " JS, SUGACODE S, TRO" + i.ToString() + " TR, SUTAKCODEO" + i.ToString() + " ST ";
                            aQuery += @"WHERE TR.WNO = JS.WNO AND S.UCODE = TR.TRCODE AND S.DRUG = 1  AND (TR.WNO = ST.WNO AND TR.ONO = ST.ONO) ";
                            if (m_Condi.AddVal1 == "원내")
                            {
                                aQuery += "AND ST.BUNUPGUBUN = 0 ";
                            }
                            else if (m_Condi.AddVal1 == "원외")
                            {
                                aQuery += "AND ST.BUNUPGUBUN = 1 ";
                            }

                            aQuery += "AND TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                            aQuery += aDuration;
                            aQuery += aSubCondi;
                            aQuery += aUDept;
                            aQuery += m_SubQuery;
                            aQuery += m_Filter;
                        }
                    }

                    // Year blocks are joined with UNION ALL, with none after the final year, so
                    // one statement covers the whole span.
                    if (i != aEndYear)
                    {
                        aQuery += "UNION ALL ";
                    }
                }                                     

                // Sorts by the first selected column, which is P.CNO in the drill-down form.
                // CombineQuery1 merges only adjacent rows, so this order decides how its groups
                // form.
                aQuery += "ORDER BY 1 ";

                // Both are cleared so that repeated loads replace earlier rows instead of
                // appending to them.
                this.m_DataSet.Clear();
                this.m_JinryoHyangJungInfoList.DataTable.Clear();

                // The query shape and the reader must match: the grouped per-patient columns go to
                // CombineQuery2 and the detail columns go to CombineQuery1.
                if (m_SubQuery != string.Empty)
                {
                    this.CombineQuery2(aQuery);
                }
                else
                {
                    this.CombineQuery1(aQuery);
                }

                // On this path the captions are set and true is returned, which lets the Execute
                // methods bind the grid and configure its columns.
                if (this.m_JinryoHyangJungInfoList.Count >= 0)
                {
                    this.m_JinryoHyangJungInfoList.SetColsCaption();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs the detail query and collapses consecutive rows with the same UCODE and FACECODE
        /// into one summary row. Each summary row holds a date range, a quantity total and an
        /// amount total.
        /// </summary>
        private void CombineQuery1(string aQuery)
        {
            string aUcode = String.Empty;
            string aFaceCode = String.Empty;
            //QULLERY 문 RETURN
            DataTable dt = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");


            int iRow = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];

                double aDrayTot = 0;
                double aOut = 0;

                // A new summary row starts whenever the code pair changes from the previous row.
                // Rows with the same pair that are not adjacent produce separate summary rows.
                if (aUcode != dr["UCODE"].ToString() || aFaceCode !=dr["FACECODE"].ToString()) 
                {
                    DataRow nr = this.m_JinryoHyangJungInfoList.DataTable.NewRow();

                    nr[JinryoHyangJungInfoList.FACECODE.ColumnName] = dr["FACECODE"].ToString();
                    nr[JinryoHyangJungInfoList.UCODE.ColumnName] = dr["UCODE"].ToString();
                    nr[JinryoHyangJungInfoList.KNAME.ColumnName] = dr["KNAME"].ToString();
                    // The range starts as "date/date" from the first row of the group and is
                    // widened by the rows that follow.
                    nr[JinryoHyangJungInfoList.BEGINDATE.ColumnName] = Convert.ToDateTime(dr["JSDATE"]).ToShortDateString() + @"/" + Convert.ToDateTime(dr["JSDATE"]).ToShortDateString();                                       
                    nr[JinryoHyangJungInfoList.JSDATE.ColumnName] = dr["JSDATE"].ToString();
                    nr[JinryoHyangJungInfoList.TOTCNT.ColumnName] = "0";
                    nr[JinryoHyangJungInfoList.TOTAMT.ColumnName] = "0";

                    this.m_JinryoHyangJungInfoList.DataTable.Rows.Add(nr);
                    iRow++;
                }

                aOut = 0.0;
                // The quantity is TRDAY × TRDOSE. For example, 3 days × 2 doses adds 6 to TOTCNT.
                aDrayTot = Convert.ToDouble(dr["TRDAY"]) * Convert.ToDouble(dr["TRDOSE"]);

                // Every row, including the one that opened the group, is added into the most
                // recently created summary row.
                UBDataRowInfo itm = this.m_JinryoHyangJungInfoList.GetItem(iRow - 1);
                string[] arBeginDate = itm.GetValue(JinryoHyangJungInfoList.BEGINDATE).Split('/');
                
                // An earlier date moves the start of the range and a later date moves the end. A
                // date inside the range leaves it unchanged.
                if (Convert.ToDateTime(dr["JSDATE"].ToString()) < Convert.ToDateTime(arBeginDate[0]))
                {
                    itm.SetValue(JinryoHyangJungInfoList.BEGINDATE, Convert.ToDateTime(dr["JSDATE"]).ToShortDateString() + @"/" + Convert.ToDateTime(arBeginDate[1]).ToShortDateString());
                }
                else if (Convert.ToDateTime(dr["JSDATE"].ToString()) > Convert.ToDateTime(arBeginDate[1]))
                {
                    itm.SetValue(JinryoHyangJungInfoList.BEGINDATE, Convert.ToDateTime(arBeginDate[0]).ToShortDateString() + @"/" + Convert.ToDateTime(dr["JSDATE"]).ToShortDateString());
                }

                //도수
                if (Convert.ToDouble(dr["SMETHOD"]) == 2)
                {
                    // With SMETHOD 2 the unit price is ILSUGA. The amount is price × TRDAY ×
                    // TRDOSE.
                    aOut = Convert.ToDouble(dr["ILSUGA"]) * Convert.ToDouble(dr["TRDAY"])
                        * Convert.ToDouble(dr["TRDOSE"]);
                }
                else if (Convert.ToDouble(dr["SMETHOD"]) == 3)
                {
                    // With SMETHOD 3, JBSUGA is used unless it is zero, in which case CGSUGA is
                    // used. For example, JBSUGA 0, CGSUGA 100, 3 days and 2 doses give 600.
                    if (Convert.ToDouble(dr["JBSUGA"]) == 0)
                    {
                        aOut = Convert.ToDouble(dr["CGSUGA"]) * Convert.ToDouble(dr["TRDAY"])
                            * Convert.ToDouble(dr["TRDOSE"]);
                    }
                    else
                    {
                        aOut = Convert.ToDouble(dr["JBSUGA"]) * Convert.ToDouble(dr["TRDAY"])
                            * Convert.ToDouble(dr["TRDOSE"]);
                    }
                }
                else
                {
                    // Every other SMETHOD value is priced with CGSUGA.
                    aOut = Convert.ToDouble(dr["CGSUGA"]) * Convert.ToDouble(dr["TRDAY"])
                        * Convert.ToDouble(dr["TRDOSE"]);
                }

                // Totals are kept as strings in the row, so each step parses the stored value,
                // adds to it, and writes it back.
                itm.SetValue(JinryoHyangJungInfoList.TOTCNT, Convert.ToString(Convert.ToDouble(itm.GetValue(JinryoHyangJungInfoList.TOTCNT)) + aDrayTot));
                itm.SetValue(JinryoHyangJungInfoList.TOTAMT, Convert.ToString(Convert.ToDouble(itm.GetValue(JinryoHyangJungInfoList.TOTAMT)) + aOut));

                // The previous code pair is remembered for the group-change check on the next row.
                aUcode = dr["UCODE"].ToString();
                aFaceCode = dr["FACECODE"].ToString();
            }
        }

        /// <summary>
        /// Runs the grouped drill-down query and copies each qualifying result row into one grid
        /// row with the patient fields and a usage count.
        /// </summary>
        private void CombineQuery2(string aQuery)
        {
            string aJSDate = string.Empty;
            //QULLERY 문 RETURN
            DataTable dt = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            int iRow = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];

                // A fresh row is created for each result row, but it is added to the table only
                // inside the check below.
                DataRow nr = this.m_JinryoHyangJungInfoList.DataTable.NewRow();

                if (aJSDate != dr["JSDATE"].ToString())
                {
                    // USECNT is TRDAY × the summed TRDOSE of the group. For example, 7 days with
                    // TRDOSE summing to 3 gives 21.
                    double aDrayTot = Convert.ToDouble(dr["TRDAY"]) * Convert.ToDouble(dr["TRDOSE"]);
                    
                    nr[JinryoHyangJungInfoList.JSDATE.ColumnName] = dr["JSDATE"].ToString();
                    nr[JinryoHyangJungInfoList.CNO.ColumnName] = dr["CNO"].ToString();
                    nr[JinryoHyangJungInfoList.PATIENT.ColumnName] = dr["PATIENT"].ToString();
                    nr[JinryoHyangJungInfoList.PREGI.ColumnName] = dr["PREGI"].ToString();
                    nr[JinryoHyangJungInfoList.USECNT.ColumnName] = Convert.ToString(aDrayTot);

                    this.m_JinryoHyangJungInfoList.DataTable.Rows.Add(nr);
                    iRow++;
                }
            }
        }
        #endregion
    }
}
