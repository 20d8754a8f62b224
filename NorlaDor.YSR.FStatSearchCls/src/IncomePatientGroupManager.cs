/*
 * Builds and runs a patient-group income statistic and shows it in a C1FlexGrid. The constructor
 * turns the search condition into reusable SQL fragments. LoadData joins per-year outpatient and
 * inpatient SELECTs with UNION ALL, and the two Execute methods bind the result to the grid and
 * set each column's format, visibility and width. With an empty sub query the result is a
 * per-group summary, which CombineQuery folds into one row per run of equal group codes plus a
 * final total row. With a non-empty sub query the result is a per-patient list filled straight
 * into the table. Values InitDataValue reads from the condition are fixed at construction, while
 * OutIn, UserId and StatId are read again on every load.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;

using NorlaDor.YSR.YSRComClass;

using C1.Win.C1FlexGrid;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class IncomePatientGroupManager
    {
        #region "외부에서 Call 하는 경우 대비"
        /// <summary>
        /// Constructor without a sub query: m_SubQuery starts empty, so every load from this
        /// instance produces the per-group summary that goes through CombineQuery.
        /// </summary>
        public IncomePatientGroupManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;
            // Set before InitDataValue runs, because that method rewrites m_SubQuery into a SQL
            // condition only when it is non-empty.
            m_SubQuery = string.Empty;

            InitDataValue();
        }
        #endregion

        #region "Constructor"
        /// <summary>
        /// aSubQuery is a group code from the summary grid. "합계" becomes a single space, which is
        /// non-empty, so the per-patient queries run with no group condition. Any other non-empty
        /// value becomes a GROUPCODE filter, and an empty value keeps summary mode.
        /// </summary>
        public IncomePatientGroupManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = aSubQuery;
            m_Filter = aFilter;

            InitDataValue();
        }
        #endregion

        #region "Property"
        /// <summary>
        /// Returns the list wrapper created in InitDataValue; its DataTable is refilled on each
        /// load and is the table the grid displays.
        /// </summary>
        public IncomePatientGroupInfoList IncomePatientGroupInfoList
        {
            get { return m_IncomePatientGroupInfoList; }
        }

        /// <summary>
        /// The data set the grid is bound to; both Execute methods set it as DataSource and use the
        /// list's table name as DataMember.
        /// </summary>
        public DataSet DataSet
        {
            get { return m_DataSet; }
        }
        #endregion

        #region "Method"
        /// <summary>
        /// Precomputes what the query builders need from the condition: the INI path, the data set
        /// and list, the year span, and the date, department, clinic, group and category SQL
        /// fragments. Each fragment is either blank or starts with AND, so it can be appended
        /// directly after an existing WHERE condition.
        /// </summary>
        private void InitDataValue()
        {
            // Takes the parent of the startup folder. LastIndexOf finds the final backslash and
            // Remove drops everything after it, so X:\App\Bin becomes X:\App\ and the INI path
            // becomes X:\App\windows\FStat_C.ini.
            int nPos = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(nPos + 1, Application.StartupPath.Length - nPos - 1);
            m_IniFile = m_IniFile + "windows" + "\\" + "FStat_C.ini";

            m_DataSet = new DataSet(m_DataSetName);
            // The list receives the data set, the condition and the INI path; later the grid binds
            // m_DataSet and picks the list's table by name.
            m_IncomePatientGroupInfoList = new IncomePatientGroupInfoList(m_DataSet, m_Condi, m_IniFile);

            // Only the years are kept. LoadData emits one SELECT block per calendar year from
            // aStartYear to aEndYear, because the source tables carry the year in their names. A
            // range spanning years Y and Y+1 reads JSOY and then JSO(Y+1). Convert.ToDateTime
            // throws if a date string cannot be parsed.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // The range is inclusive on both ends. Outpatient queries use it as it stands, and
            // inpatient queries swap JS.JSDATE for T.PAYDATE.
            aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration = aDuration + "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

            // All means no department filter. Otherwise the enum's integer value is shifted down
            // by one, so an enum value that converts to 2 yields UDEPT = 1.
            if (m_Condi.UDept != enUDept.All)
            {
                aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            }
            else
            {
                aUDept = string.Empty;
            }

            // Chooses the clinic filter. By subject, JINRYOSIL must be a PCID of a PCINFO row
            // whose YOYANGNUM is the one found for the current user with SUBJECT equal to
            // SubValue. By room or by doctor, JINRYOSIL or DOCTORUID is compared directly with
            // SubValue. Any other choice adds nothing.
            if (m_Condi.Cli == enCli.진료과별)
            {
                aSubCondi = "AND JS.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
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

            // The total label comes from the last row that CombineQuery appends to the summary.
            if (m_SubQuery == "합계")
            {
                // A single space is non-empty, so LoadData and the query builders still take the
                // per-patient branch, but the appended condition adds only whitespace and every
                // group is listed.
                m_SubQuery = " ";
            }
            else if (m_SubQuery != string.Empty)
            {
                // Any other group code narrows the per-patient list to that group. An empty value
                // stays empty and selects summary mode.
                m_SubQuery = "AND PC.GROUPCODE = " + UBString.QuotedStr(m_SubQuery) + " ";
               
            }

            // AddVal1 is a category code. It is looked up in PATIENTGROUPCATEGORY, and the
            // resulting CATEGORYNO limits which PATIENTGROUPS entry the group subqueries in
            // OutQuery and InQuery may pick.
            if (m_Condi.AddVal1 != string.Empty)
            {
                string sQuery = string.Empty;

                sQuery = " SELECT CATEGORYNO " +
                         " FROM PATIENTGROUPCATEGORY " +
                         " WHERE CATEGORYCODE = " + UBString.QuotedStr(m_Condi.AddVal1);

	            YSRConnect.YSRExecuteScalar(sQuery);
                
              // The scalar result is quoted as a string literal. When no category is set, the
              // fragment is a single space, so appending it changes nothing.
              m_AddVal1 = "AND P.CATEGORYNO = " + UBString.QuotedStr(YSRConnect.YSRExecuteScalar(sQuery));
            }
            else
            {
                m_AddVal1 = " ";
            }

        }

        /// <summary>
        /// 그리드에 환자 수입 정보를 Load
        /// </summary>
        public DataTable ExecuteLoad()
        {
            // m_Table stays a fresh empty table if LoadData returns false. The width loop below
            // then runs zero times, but the GROUPCODE styling at the end still runs.
            DataTable m_Table = new DataTable();
            DataTable m_DataColumnAuth = new DataTable();

            if (LoadData() == true)
            {
                // The grid is bound first so its columns exist. The loop below addresses grid
                // columns by the same index i as table columns.
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.IncomePatientGroupInfoList.DataTable.TableName;

                m_Table = this.IncomePatientGroupInfoList.DataTable;
                // Authority rows hold a column name in COL and a flag in AUTH; only the text "1"
                // grants visibility.
                m_DataColumnAuth = YSRQueryCom.GetColumnAuth(m_Condi);

                if (m_Table.Columns.Count > 0)
                {
                    for (int i = 0; i < m_Table.Columns.Count; i++)
                    {
                        DataColumn m_Column = m_Table.Columns[i];

                        // Every column starts read-only, captioned from its DataColumn and hidden.
                        // Visibility is granted only by the authority check below.
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = m_Column.Caption;
                        m_Grid.Cols[i].Visible = false;

                        // Amount and count columns are right-aligned with thousand separators, so
                        // 1234567 shows as 1,234,567. On bools the | operator evaluates every
                        // comparison but gives the same result as ||.
                        if (m_Column.ColumnName == IncomePatientGroupInfoList.TOTJINRYOBI.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.CHUNGGU.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.BONGY.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.BONNGY.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.RECVMONEY.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.BILLAMT.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.CARDAMT.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.CASHAMT.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.PACNT.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }

                        // Only GROUPCODE and these numeric columns can become visible, and only
                        // when the authority table has a matching row with AUTH "1". GROUPCODENO
                        // and any other column stay hidden.
                        if (m_Column.ColumnName == IncomePatientGroupInfoList.GROUPCODE.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.TOTJINRYOBI.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.CHUNGGU.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.BONGY.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.BONNGY.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.RECVMONEY.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.BILLAMT.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.CARDAMT.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.CASHAMT.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.PACNT.ColumnName)
                        {
                            // Stops at the first row that grants access, so duplicate authority
                            // rows make no difference.
                            foreach (DataRow m_ColumnAuth in m_DataColumnAuth.Rows)
                            {
                                if (m_ColumnAuth["AUTH"].ToString() == "1" && m_ColumnAuth["COL"].ToString() == m_Column.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;

                                    break;
                                }
                            }
                        }
                    }
                }
            }

            string aPos = string.Empty;
            int aWVal = 0;
            StringBuilder rtn = new StringBuilder(512);

            // Widths are read from the TwoGrid section under the key StatId_WIDTH. "NoData" is the
            // default returned when nothing is read, and it skips width setting.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", rtn, 512, m_IniFile);

            aPos = rtn.ToString();

            if (aPos != "NoData" && aPos.Trim() != "")
            {
                // The value is a space-separated list of integer widths, taken one per column.
                // With "80 120 60" and five columns, the widths are 80, 120 and 60. Once no space
                // is left, aPos stops shrinking, so the fourth and fifth columns reuse 60. A
                // non-numeric token makes Convert.ToInt32 throw.
                for (int i = 0; i < m_Table.Columns.Count; i++)
                {
                    int j = aPos.IndexOf(" ", 0, aPos.Length);

                    if (j != -1)
                    {
                        aWVal = Convert.ToInt32(aPos.Substring(0, j));
                        // Remove(0, j) leaves the separating space at the front, and Trim drops
                        // it. Several spaces between two values are therefore tolerated as well.
                        aPos = aPos.Remove(0, j).Trim();
                    }
                    else
                    {
                        aWVal = Convert.ToInt32(aPos);
                    }
                    m_Grid.Cols[i].Width = aWVal;
                }
            }

            // The group code column is highlighted and centred whether or not the load succeeded
            // or the column is visible.
            m_Grid.Cols[IncomePatientGroupInfoList.GROUPCODE.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
            m_Grid.Cols[IncomePatientGroupInfoList.GROUPCODE.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            return m_Table;
        }

        /// <summary>
        /// 그리드에 집계된 내역 중 소계 건에만 클릭 하면 해당 항목의 환자명단 둤움
        /// </summary>
        public DataTable ExecuteLoadSub()
        {

            // Same binding flow as ExecuteLoad, applied to the per-patient result. The S-prefixed
            // sums are the formatted columns, identity and date columns join the visible set, and
            // no group code styling is applied.
            DataTable m_Table = new DataTable();
            DataTable m_DataColumnAuth = new DataTable();

            if (LoadData() == true)
            {
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.IncomePatientGroupInfoList.DataTable.TableName;

                m_Table = this.IncomePatientGroupInfoList.DataTable;
                m_DataColumnAuth = YSRQueryCom.GetColumnAuth(m_Condi);

                if (m_Table.Columns.Count > 0)
                {
                    for (int i = 0; i < m_Table.Columns.Count; i++)
                    {
                        DataColumn m_Column = m_Table.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = m_Column.Caption;
                        m_Grid.Cols[i].Visible = false;

                        // The S-prefixed sums get the same #,##0 format as the summary totals;
                        // this result has no count column.
                        if (m_Column.ColumnName == IncomePatientGroupInfoList.STOTJINRYOBI.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.SCHUNGGU.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.SBONGY.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.SBONNGY.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.SRECVMONEY.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.SBILL.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.SCARD.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.SCASH.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }

                        // Patient identity, phone, dates, sums and OUTIN are eligible for display,
                        // again only when the column has an AUTH "1" row.
                        if (m_Column.ColumnName == IncomePatientGroupInfoList.CNO.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.PATIENT.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.PREGI.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.SGROUPCODE.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.TEL2.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.JSDATE.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.IWDATE.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.TWDATE.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.STOTJINRYOBI.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.SCHUNGGU.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.SBONGY.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.SBONNGY.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.SRECVMONEY.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.SBILL.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.SCARD.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.SCASH.ColumnName |
                            m_Column.ColumnName == IncomePatientGroupInfoList.OUTIN.ColumnName)
                        {
                            foreach (DataRow m_ColumnAuth in m_DataColumnAuth.Rows)
                            {
                                if (m_ColumnAuth["AUTH"].ToString() == "1" && m_ColumnAuth["COL"].ToString() == m_Column.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;

                                    break;
                                }
                            }
                        }
                    }
                }
                // Unlike ExecuteLoad, widths are applied only after a successful load. They come
                // from the same INI key, so the summary and the patient list share one width list
                // per StatId.
                string aPos = string.Empty;
                int aWVal = 0;
                StringBuilder rtn = new StringBuilder(512);

                CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", rtn, 512, m_IniFile);

                aPos = rtn.ToString();

                if (aPos != "NoData" && aPos.Trim() != "")
                {
                    for (int i = 0; i < m_Table.Columns.Count; i++)
                    {
                        int j = aPos.IndexOf(" ", 0, aPos.Length);

                        if (j != -1)
                        {
                            aWVal = Convert.ToInt32(aPos.Substring(0, j));
                            aPos = aPos.Remove(0, j).Trim();
                        }
                        else
                        {
                            aWVal = Convert.ToInt32(aPos);
                        }
                        m_Grid.Cols[i].Width = aWVal;
                    }
                }
            }

            return m_Table;
        }

        /// <summary>
        /// Parameter를 환자그룹수납통계에 맞게 처리
        /// </summary>
        private bool LoadData()
        {
            // Starts as null. In C#, concatenating onto null yields just the appended text, so the
            // first fragment needs no special case.
            string sQuery = null;
          

            if (m_DataSet != null)
            {
                // Builds one block per year, made of the outpatient SELECT, the inpatient SELECT,
                // or both joined by UNION ALL. Blocks are separated by UNION ALL except after the
                // last year. For years Y and Y+1 with OutIn All, the text is Out(Y) UNION ALL
                // In(Y) UNION ALL Out(Y+1) UNION ALL In(Y+1).
                for (int i = aStartYear; i <= aEndYear; i++)
                {
                    if (m_Condi.OutIn == enOutIn.All)
                    {
                        OutQuery(i, ref sQuery);

                        sQuery = sQuery + "UNION ALL ";

                        InQuery(i, ref sQuery);

                    }
                    else if (m_Condi.OutIn == enOutIn.Out)
                    {
                        OutQuery(i, ref sQuery);
                    }
                    else
                    {
                        InQuery(i, ref sQuery);
                    }

                    if (i != aEndYear)
                    {
                        sQuery = sQuery + "UNION ALL ";
                    }
                }

                // ORDER BY sorts the whole union. The summary order by GROUPCODENO, then
                // GROUPCODE, brings rows with the same group number together, which CombineQuery
                // relies on to merge them.
                if (m_SubQuery != string.Empty)
                {
                    sQuery = sQuery + "ORDER BY CNO, JSDATE ";
                }
                else
                {
                    sQuery = sQuery + "ORDER BY GROUPCODENO, GROUPCODE ";
                }

                // Both are cleared so a repeated load replaces the previous rows instead of
                // appending to them.
                m_DataSet.Clear();
                m_IncomePatientGroupInfoList.DataTable.Clear();

                if (m_SubQuery != string.Empty)
                {
                    // Per-patient rows go straight into the list's table. Their SELECT aliases are
                    // the column names the grid code in ExecuteLoadSub looks for.
                    YSRConnect.YSRExecuteFill(sQuery, m_IncomePatientGroupInfoList.DataTable);
                }
                else
                {
                    // Summary rows are read into a separate table and merged by group before being
                    // added, followed by a total row.
                    CombineQuery(sQuery);
                   
                }

	            if(m_IncomePatientGroupInfoList.Count >= 0)
                {
                    // Captions are set after the fill so the Execute methods can copy them onto
                    // the grid columns.
                    m_IncomePatientGroupInfoList.SetColsCaption();

                    return true;
                }
                else
                {
                    return false;
                }
            }

            // Reached only when the data set is null.
            return false;
        }

        /// <summary>
        /// Appends one outpatient SELECT for the given year to aQuery. JSO, TSUNABO, CARDSUNABO and
        /// CASHRECEIPT carry the year as a suffix, so year Y reads JSOY. The per-patient branch
        /// yields one row per patient and visit date; the summary branch yields one row per group.
        /// </summary>
        private void OutQuery(int m_StartYear, ref string aQuery)
        {
            if (m_SubQuery != string.Empty)
            {
                aQuery = aQuery + "SELECT ";
                // IWDATE and TWDATE are typed nulls so this SELECT lines up column for column with
                // the inpatient one under UNION ALL. The inpatient SELECT does the same with
                // JSDATE.
                aQuery = aQuery + "JS.CNO AS CNO, P.PATIENT, PC.GROUPCODE AS SGROUPCODE, P1.TEL2, JS.JSDATE AS JSDATE, cast(null as date) AS IWDATE, cast(null as date) AS TWDATE, ";
                // With masking on, the registration number is passed through GetRegiMasking on its
                // search form. The GROUP BY at the end switches on the same flag so it groups by a
                // matching expression.
                aQuery = aQuery + (YSRQueryCom.UsingRegiMasking() == true ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ");
                aQuery = aQuery + "SUM(T.TOTJINRYOBI) AS STOTJINRYOBI,";
                aQuery = aQuery + "SUM(T.CHUNGGU) AS SCHUNGGU, ";
                aQuery = aQuery + "SUM(T.BONGY) AS SBONGY, ";
                aQuery = aQuery + "SUM(T.BONNGY) AS SBONNGY, ";
                // Outpatient receipts count RECVMONEY plus ALRDRCPT.
                aQuery = aQuery + "SUM(T.RECVMONEY + T.ALRDRCPT) AS SRECVMONEY, ";
                aQuery = aQuery + "SUM(S.BILLSNP) AS SBILL, ";
                aQuery = aQuery + "SUM(S.CARDSNP) AS SCARD, ";
                aQuery = aQuery + "SUM(R.CASHAMT) AS SCASH, ";
                // Literal tag so the combined patient list shows which branch each row came from.
                aQuery = aQuery + "'외래' as OUTIN ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "JSO" + m_StartYear + " JS ";
                aQuery = aQuery + "INNER JOIN PATIENT P ";
                aQuery = aQuery + "ON JS.CNO = P.CNO ";
                aQuery = aQuery + "INNER JOIN PATIENTGROUPS PG ";
                // The group entry joined for a visit is the PATIENTGROUPS row with the highest
                // SEQNO whose STARTDATE is on or before the visit date, limited to the category in
                // m_AddVal1. For example, if entry 1 starts before the visit and entry 2 starts
                // after it, the visit gets entry 1. PostgreSQL takes the single row with LIMIT 1,
                // and other servers use TOP 1.
                aQuery = aQuery + "ON JS.CNO = PG.CNO ";
                //postgre 인 경우
                aQuery += YSRConnect.UsingPostgreSql ? "AND PG.SEQNO = ( SELECT P.SEQNO " : "AND PG.SEQNO = ( SELECT TOP 1 P.SEQNO ";
                aQuery = aQuery + "FROM PATIENTGROUPS P ";
                aQuery = aQuery + "WHERE JS.CNO = P.CNO ";
                aQuery = aQuery + "AND JS.JSDATE >= P.STARTDATE ";
                aQuery = aQuery + m_AddVal1;
                aQuery = aQuery + "ORDER BY P.SEQNO DESC ";
                //postgre 인 경우
                aQuery = aQuery + (YSRConnect.UsingPostgreSql ? "limit 1 " : string.Empty);
                aQuery = aQuery + " )";
                aQuery = aQuery + "INNER JOIN PATIENTGROUPCODE PC ";
                aQuery = aQuery + "ON PG.GROUPCODENO = PC.GROUPCODENO ";
                aQuery = aQuery + "INNER JOIN TSUNABO" + m_StartYear + " T ";
                aQuery = aQuery + "ON JS.WNO = T.WNO ";
                aQuery = aQuery + "LEFT OUTER JOIN PATIENT1 P1 ";
                aQuery = aQuery + "ON P.CNO = P1.CNO ";
                // Cash receipts are summed per WNO before the join, so several receipts for one
                // visit still give one row and do not multiply the TSUNABO row. GUBUN = 1 selects
                // which receipts count.
                aQuery = aQuery + "LEFT OUTER JOIN ( ";
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "WNO, ";
                aQuery = aQuery + "SUM(CASHAMT) AS CASHAMT ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "CASHRECEIPT" + m_StartYear + " ";
                aQuery = aQuery + "WHERE GUBUN = 1 ";
                aQuery = aQuery + "GROUP BY WNO ";
                aQuery = aQuery + ") R ";
                aQuery = aQuery + "ON T.WNO = R.WNO ";
                // Bill and card payments are also pre-summed per WNO. The LEFT joins leave these
                // sums null for a visit with no such payment.
                aQuery = aQuery + "LEFT OUTER JOIN ( ";
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "WNO, ";
                aQuery = aQuery + "SUM(BILLSNP) AS BILLSNP, ";
                aQuery = aQuery + "SUM(CARDSNP) AS CARDSNP  ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "CARDSUNABO" + m_StartYear + " ";
                aQuery = aQuery + "GROUP BY WNO ";
                aQuery = aQuery + ") S ";
                aQuery = aQuery + "ON T.WNO = S.WNO ";
                aQuery = aQuery + "WHERE ";
                // Keeps only visits whose doctor is a user sharing the current user's YOYANGNUM.
                aQuery = aQuery + "JS.DOCTORUID IN ( ";
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "USERID ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "USERINFO ";
                aQuery = aQuery + "WHERE ";
                aQuery = aQuery + "YOYANGNUM = ( ";
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "YOYANGNUM ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "USERINFO ";
                aQuery = aQuery + "WHERE ";
                aQuery = aQuery + "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aQuery = aQuery + ") ";
                aQuery = aQuery + ") ";
                // Appends the fragments from InitDataValue, then the group condition (blank for
                // the total), then the caller's filter verbatim. Each is added after the doctor
                // condition, so each must be blank or start with AND.
                aQuery = aQuery + aDuration;
                aQuery = aQuery + aSubCondi;
                aQuery = aQuery + aUDept; 
                aQuery = aQuery + m_SubQuery;
                aQuery = aQuery + m_Filter;
                // Groups by patient and visit date, so the result has one outpatient row per
                // patient per day.
                aQuery = aQuery + "GROUP BY JS.CNO, JSDATE, P.PATIENT, " + (YSRQueryCom.UsingRegiMasking() == false ? "PREGI" : YSRConnect.GetSearchField("PREGI")) + ", PC.GROUPCODE, P1.TEL2, IWDATE, TWDATE ";
                
            }
            else
            {
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "PG.GROUPCODENO AS GROUPCODENO, PC.GROUPCODE AS GROUPCODE, ";
                // Each SUM is taken over values cast to BIGINT, so it accumulates as a 64-bit
                // value rather than in the column's own type.
                aQuery = aQuery + "SUM(cast(T.TOTJINRYOBI as BIGINT)) AS TOTJINRYOBI, ";
                aQuery = aQuery + "SUM(cast(T.CHUNGGU as bigint)) AS CHUNGGU, ";
                aQuery = aQuery + "SUM(cast(T.BONGY as bigint)) AS BONGY, ";
                aQuery = aQuery + "SUM(cast(T.BONNGY as bigint)) AS BONNGY, ";
                aQuery = aQuery + "SUM(cast(T.RECVMONEY as BIGINT) + cast(T.ALRDRCPT as BIGINT)) AS RECVMONEY, ";
                aQuery = aQuery + "SUM(cast(S.BILLSNP as BIGINT)) AS BILL, ";
                aQuery = aQuery + "SUM(cast(S.CARDSNP as BIGINT)) AS CARD, ";
                aQuery = aQuery + "SUM(cast(R.CASHAMT as BIGINT)) AS CASH, ";
                // COUNT(1) counts the joined visit and payment rows of each group. The pre-summed
                // card and cash subqueries add no extra rows to this count.
                aQuery = aQuery + "COUNT(1) AS PACNT ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "JSO" + m_StartYear + " JS ";
                aQuery = aQuery + "INNER JOIN PATIENTGROUPS PG ";
                aQuery = aQuery + "ON JS.CNO = PG.CNO ";
                //postgre 인 경우
                aQuery += YSRConnect.UsingPostgreSql ? "AND PG.SEQNO = ( SELECT P.SEQNO " : "AND PG.SEQNO = ( SELECT TOP 1 P.SEQNO ";
                aQuery = aQuery + "FROM PATIENTGROUPS P ";
                aQuery = aQuery + "WHERE JS.CNO = P.CNO ";
                aQuery = aQuery + "AND JS.JSDATE >= P.STARTDATE ";
                aQuery = aQuery + m_AddVal1;
                aQuery = aQuery + "ORDER BY P.SEQNO DESC ";
                //postgre 인 경우
                aQuery = aQuery + (YSRConnect.UsingPostgreSql ? "limit 1 " : string.Empty);
                aQuery = aQuery + " )";
                aQuery = aQuery + "INNER JOIN PATIENTGROUPCODE PC ";
                aQuery = aQuery + "ON PG.GROUPCODENO = PC.GROUPCODENO ";
                aQuery = aQuery + "INNER JOIN TSUNABO" + m_StartYear + " T ";
                aQuery = aQuery + "ON JS.WNO = T.WNO ";
                aQuery = aQuery + "LEFT OUTER JOIN ( ";
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "WNO, ";
                aQuery = aQuery + "SUM(cast(BILLSNP as BIGINT)) AS BILLSNP, ";
                aQuery = aQuery + "SUM(cast(CARDSNP as BIGINT)) AS CARDSNP  ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "CARDSUNABO" + m_StartYear + " ";
                aQuery = aQuery + "GROUP BY WNO ";
                aQuery = aQuery + ") S ";
                aQuery = aQuery + "ON T.WNO = S.WNO ";
                aQuery = aQuery + "LEFT OUTER JOIN ( ";
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "WNO, ";
                aQuery = aQuery + "SUM(cast(CASHAMT as BIGINT)) AS CASHAMT ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "CASHRECEIPT" + m_StartYear + " ";
                aQuery = aQuery + "WHERE GUBUN = 1 ";
                aQuery = aQuery + "GROUP BY WNO ";
                aQuery = aQuery + ") R ";
                aQuery = aQuery + "ON T.WNO = R.WNO ";
                aQuery = aQuery + "WHERE ";
                aQuery = aQuery + "JS.DOCTORUID IN ( ";
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "USERID ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "USERINFO ";
                aQuery = aQuery + "WHERE ";
                aQuery = aQuery + "YOYANGNUM = ( ";
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "YOYANGNUM ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "USERINFO ";
                aQuery = aQuery + "WHERE ";
                aQuery = aQuery + "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aQuery = aQuery + ") ";
                aQuery = aQuery + ") ";
                aQuery = aQuery + aDuration;
                aQuery = aQuery + aSubCondi;
                aQuery = aQuery + aUDept;
                aQuery = aQuery + m_Filter;
                // One row per group for this year and branch. CombineQuery adds together rows of
                // the same group that come from other years or from the inpatient branch.
                aQuery = aQuery + "GROUP BY pg.GROUPCODENO, PC.GROUPCODE ";
            }
        }

        /// <summary>
        /// Appends one inpatient SELECT for the given year. It starts from ADM admissions that have
        /// at least one JSI record that year, reduced to one row per admission by the inner GROUP
        /// BY. It then joins the patient group, the TSUNABI payment rows of the admission, and card
        /// and cash sums keyed by admission and payment date.
        /// </summary>
        private void InQuery(int m_StartYear, ref string aQuery)
        {

            if (m_SubQuery != string.Empty)
            {
                aQuery = aQuery + "SELECT ";
                // Same column order as the outpatient detail SELECT, with JSDATE as a typed null
                // and the admission and discharge dates filled in.
                aQuery = aQuery + "A.CNO AS CNO, A.PATIENT, PC.GROUPCODE AS SGROUPCODE, P1.TEL2, cast(null as date) AS JSDATE, A.IWDATE AS IWDATE, A.TWDATE AS TWDATE, ";
                aQuery = aQuery + (YSRQueryCom.UsingRegiMasking() == true ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("A.PREGI") + ") AS PREGI, " : "A.PREGI AS PREGI, ");
                // For inpatients, the total is CHUNGGU plus BONGY and RECVMONEY is taken alone,
                // unlike the outpatient branch.
                aQuery = aQuery + "SUM(T.CHUNGGU + T.BONGY) AS STOTJINRYOBI, ";
                aQuery = aQuery + "SUM(T.CHUNGGU) AS SCHUNGGU, ";
                aQuery = aQuery + "SUM(T.BONGY) AS SBONGY, ";
                aQuery = aQuery + "SUM(T.BONNGY) AS SBONNGY, ";
                aQuery = aQuery + "SUM(T.RECVMONEY) AS SRECVMONEY, ";
                aQuery = aQuery + "SUM(C.BILLSNP) AS SBILL, ";
                aQuery = aQuery + "SUM(C.CARDSNP) AS SCARD, ";
                aQuery = aQuery + "SUM(R.CASHAMT) AS SCASH, ";
                aQuery = aQuery + "'입원' as OUTIN ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "(SELECT ";
                // PREGI_SEARCH carries the search form of the registration number out of the
                // admission subquery.
                aQuery = aQuery + "AA.DOCTORUID AS DOCTORUID, AA.CNO AS CNO, AA.ADMNO AS ADMNO, P.PREGI AS PREGI, " + YSRConnect.GetSearchField("P.PREGI") + " AS PREGI_SEARCH, P.PATIENT AS PATIENT, ";
                aQuery = aQuery + "AA.IWDATE AS IWDATE, AA.TWDATE AS TWDATE, '입원' AS OUTIN, AA.JINRYOSIL, AA.UDEPT ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "ADM AS AA ";
                aQuery = aQuery + "INNER JOIN PATIENT P ON AA.CNO = P.CNO ";
                aQuery = aQuery + "INNER JOIN JSI" + m_StartYear + " JS ON AA.ADMNO = JS.ADMNO ";
                aQuery = aQuery + "GROUP BY AA.CNO, PATIENT, AA.IWDATE, AA.TWDATE, OUTIN, PREGI, " + YSRConnect.GetSearchField("PREGI") + ", AA.ADMNO, AA.DOCTORUID, AA.JINRYOSIL, AA.UDEPT ";
                aQuery = aQuery + ") AS A ";
                aQuery = aQuery + "INNER JOIN PATIENTGROUPS PG ";
                aQuery = aQuery + "ON A.CNO = PG.CNO ";
                // Unlike the outpatient branch, the group entry is matched with IN against the set
                // of SEQNOs whose STARTDATE is on or before a JSI visit date of that year,
                // filtered by m_AddVal1.
                aQuery = aQuery + "AND PG.SEQNO IN ( SELECT P.SEQNO ";
                aQuery = aQuery + "FROM PATIENTGROUPS P ";
                aQuery = aQuery + "INNER JOIN JSI" + m_StartYear + " JS ON JS.CNO = P.CNO ";
                aQuery = aQuery + "AND JS.JSDATE >= P.STARTDATE ";
                aQuery = aQuery + m_AddVal1; // 항목명 
                aQuery = aQuery + "GROUP BY P.SEQNO ";
                aQuery = aQuery + "ORDER BY P.SEQNO DESC ) ";
                aQuery = aQuery + "INNER JOIN PATIENTGROUPCODE PC ";
                aQuery = aQuery + "ON PG.GROUPCODENO = PC.GROUPCODENO ";
                aQuery = aQuery + "INNER JOIN TSUNABI" + m_StartYear + " T ";
                aQuery = aQuery + "ON A.ADMNO = T.ADMNO ";
                aQuery = aQuery + "LEFT OUTER JOIN PATIENT1 P1 ";
                aQuery = aQuery + "ON A.CNO = P1.CNO ";
                // Bill and card sums are grouped by admission and payment date and joined on both
                // keys, so each TSUNABI payment row meets only the card payments of its own date.
                aQuery = aQuery + "LEFT OUTER JOIN ( ";
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "ADMNO, PAYDATE, ";
                aQuery = aQuery + "SUM(BILLSNP) AS BILLSNP, ";
                aQuery = aQuery + "SUM(CARDSNP) AS CARDSNP ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "CARDSUNABI" + m_StartYear + " ";
                aQuery = aQuery + "GROUP BY ADMNO, PAYDATE ";
                aQuery = aQuery + ") C ";
                aQuery = aQuery + "ON T.ADMNO = C.ADMNO ";
                aQuery = aQuery + "AND T.PAYDATE = C.PAYDATE ";
                // Cash is summed per admission and payment date from receipts whose ISSUEDATE
                // equals the payment date. Because GUBUN = 1 sits in the join, a payment with no
                // receipt still produces a row with a null sum.
                aQuery = aQuery + "LEFT OUTER JOIN ( ";
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "N.ADMNO, N.PAYDATE, ";
                aQuery = aQuery + "SUM(H.CASHAMT) AS CASHAMT ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "TSUNABI" + m_StartYear + " N ";
                aQuery = aQuery + "LEFT OUTER JOIN CASHRECEIPT" + m_StartYear + " H ";
                aQuery = aQuery + "ON N.ADMNO = H.ADMNO ";
                aQuery = aQuery + "AND N.PAYDATE = H.ISSUEDATE ";
                aQuery = aQuery + "AND GUBUN = 1 ";
                aQuery = aQuery + "GROUP BY N.ADMNO, N.PAYDATE ";
                aQuery = aQuery + ") R ";
                aQuery = aQuery + "ON T.ADMNO = R.ADMNO ";
                aQuery = aQuery + "AND T.PAYDATE = R.PAYDATE ";
                aQuery = aQuery + "WHERE ";
                aQuery = aQuery + "A.DOCTORUID IN ( ";
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "USERID ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "USERINFO ";
                aQuery = aQuery + "WHERE ";
                aQuery = aQuery + "YOYANGNUM = ( ";
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "YOYANGNUM ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "USERINFO ";
                aQuery = aQuery + "WHERE ";
                aQuery = aQuery + "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aQuery = aQuery + ") ";
                aQuery = aQuery + ") ";
                // The shared fragments are written against the outpatient alias JS, and Replace
                // rewrites them for this query. The date range moves onto T.PAYDATE and the other
                // conditions onto the admission alias A, so AND JS.UDEPT = 1 becomes AND A.UDEPT =
                // 1. m_Filter is appended unchanged.
                aQuery = aQuery + aDuration.Replace("JS.JSDATE", "T.PAYDATE");
                aQuery = aQuery + aSubCondi.Replace("JS", "A");
                aQuery = aQuery + aUDept.Replace("JS", "A");
                aQuery = aQuery + m_SubQuery.Replace("JS", "A");
                aQuery = aQuery + m_Filter;
                // Groups by patient and payment date, so an admission with payments on several
                // days in range yields one row per payment date.
                aQuery = aQuery + "GROUP BY A.CNO, T.PAYDATE, A.PATIENT, " + (YSRQueryCom.UsingRegiMasking() == false ? "PREGI" : YSRConnect.GetSearchField("PREGI")) + ", PC.GROUPCODE, P1.TEL2, IWDATE, TWDATE ";
            }

            else
            {
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "PG.GROUPCODENO AS GROUPCODENO, PC.GROUPCODE AS GROUPCODE, ";
                // Same BIGINT summing and inpatient total rule as the detail branch, collapsed to
                // one row per group.
                aQuery = aQuery + "SUM(cast(T.CHUNGGU as bigint) + cast(T.BONGY as bigint)) AS TOTJINRYOBI, ";
                aQuery = aQuery + "SUM(cast(T.CHUNGGU as bigint)) AS CHUNGGU, ";
                aQuery = aQuery + "SUM(cast(T.BONGY as bigint)) AS BONGY, ";
                aQuery = aQuery + "SUM(cast(T.BONNGY as bigint)) AS BONNGY, ";
                aQuery = aQuery + "SUM(cast(T.RECVMONEY as BIGINT)) AS RECVMONEY, ";
                aQuery = aQuery + "SUM(cast(C.BILLSNP as BIGINT)) AS BILL, ";
                aQuery = aQuery + "SUM(cast(C.CARDSNP as BIGINT)) AS CARD, ";
                aQuery = aQuery + "SUM(cast(R.CASHAMT as BIGINT)) AS CASH, ";
                aQuery = aQuery + "COUNT(1) AS PACNT ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "(SELECT ";
                aQuery = aQuery + "AA.DOCTORUID AS DOCTORUID, ";
                aQuery = aQuery + "AA.CNO AS CNO, ";
                aQuery = aQuery + "AA.ADMNO AS ADMNO, ";
                aQuery = aQuery + "P.PREGI AS PREGI, ";
                aQuery = aQuery + "P.PATIENT AS PATIENT, ";
                aQuery = aQuery + "AA.IWDATE AS IWDATE, ";
                aQuery = aQuery + "AA.TWDATE AS TWDATE, ";
                aQuery = aQuery + "'입원' AS OUTIN, ";
                aQuery = aQuery + "AA.JINRYOSIL, AA.UDEPT ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "ADM AS AA ";
                aQuery = aQuery + "INNER JOIN PATIENT P ON AA.CNO = P.CNO ";
                // The join to the year's JSI table keeps only admissions with at least one record
                // in that year.
                aQuery = aQuery + "INNER JOIN JSI" + m_StartYear + " JS ON AA.ADMNO = JS.ADMNO ";
                aQuery = aQuery + "GROUP BY AA.CNO, PATIENT, AA.IWDATE, AA.TWDATE, OUTIN, PREGI, AA.ADMNO, AA.DOCTORUID, AA.JINRYOSIL, AA.UDEPT ";
                aQuery = aQuery + ") AS A ";
                aQuery = aQuery + "INNER JOIN PATIENTGROUPS PG ";
                aQuery = aQuery + "ON A.CNO = PG.CNO ";
                aQuery = aQuery + "AND PG.SEQNO IN ( SELECT P.SEQNO ";
                aQuery = aQuery + "FROM PATIENTGROUPS P ";
                aQuery = aQuery + "INNER JOIN JSI" + m_StartYear + " JS ON JS.CNO = P.CNO ";
                aQuery = aQuery + "AND JS.JSDATE >= P.STARTDATE ";
                aQuery = aQuery + m_AddVal1; // 항목명
                aQuery = aQuery + " ORDER BY P.SEQNO DESC ) ";
                aQuery = aQuery + "INNER JOIN PATIENTGROUPCODE PC ";
                aQuery = aQuery + "ON PG.GROUPCODENO = PC.GROUPCODENO ";
                aQuery = aQuery + "INNER JOIN TSUNABI" + m_StartYear + " T ";
                aQuery = aQuery + "ON A.ADMNO = T.ADMNO ";
                aQuery = aQuery + "LEFT OUTER JOIN ( ";
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "ADMNO, PAYDATE, ";
                aQuery = aQuery + "SUM(cast(BILLSNP as BIGINT)) AS BILLSNP, ";
                aQuery = aQuery + "SUM(cast(CARDSNP as BIGINT)) AS CARDSNP ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "CARDSUNABI" + m_StartYear + " ";
                aQuery = aQuery + "GROUP BY ADMNO, PAYDATE ";
                aQuery = aQuery + ") C ";
                aQuery = aQuery + "ON T.ADMNO = C.ADMNO ";
                aQuery = aQuery + "AND T.PAYDATE = C.PAYDATE ";
                aQuery = aQuery + "LEFT OUTER JOIN ( ";
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "N.ADMNO, N.PAYDATE, ";
                aQuery = aQuery + "SUM(cast(H.CASHAMT as BIGINT)) AS CASHAMT ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "TSUNABI" + m_StartYear + " N ";
                aQuery = aQuery + "LEFT OUTER JOIN CASHRECEIPT" + m_StartYear + " H ";
                aQuery = aQuery + "ON N.ADMNO = H.ADMNO ";
                aQuery = aQuery + "AND N.PAYDATE = H.ISSUEDATE ";
                aQuery = aQuery + "AND GUBUN = 1 ";
                aQuery = aQuery + "GROUP BY N.ADMNO, N.PAYDATE ";
                aQuery = aQuery + ") R ";
                aQuery = aQuery + "ON T.ADMNO = R.ADMNO ";
                aQuery = aQuery + "AND T.PAYDATE = R.PAYDATE ";
                aQuery = aQuery + "WHERE ";
                aQuery = aQuery + "A.DOCTORUID IN ( ";
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "USERID ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "USERINFO ";
                aQuery = aQuery + "WHERE ";
                aQuery = aQuery + "YOYANGNUM = ( ";
                aQuery = aQuery + "SELECT ";
                aQuery = aQuery + "YOYANGNUM ";
                aQuery = aQuery + "FROM ";
                aQuery = aQuery + "USERINFO ";
                aQuery = aQuery + "WHERE ";
                aQuery = aQuery + "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aQuery = aQuery + ") ";
                aQuery = aQuery + ") ";
                // The same alias rewriting as in the detail branch: dates move onto T.PAYDATE and
                // the other conditions onto the admission alias A.
                aQuery = aQuery + aDuration.Replace("JS.JSDATE", "T.PAYDATE");
                aQuery = aQuery + aSubCondi.Replace("JS", "A");
                aQuery = aQuery + aUDept.Replace("JS", "A");
                aQuery = aQuery + m_Filter;
                // One row per group, later merged with outpatient and other-year rows in
                // CombineQuery.
                aQuery = aQuery + "GROUP BY pg.GROUPCODENO, PC.GROUPCODE ";
            }
        }

        /// <summary>
        /// Folds the ordered summary rows into the list's table. A row whose GROUPCODE equals the
        /// previous row's adds its amounts to the last added row; any other row starts a new one. A
        /// final row labelled 합계 then holds the sums over all group rows. Amounts are stored as
        /// text and converted through double.
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            string sGROUPCODE = string.Empty;
            int idx = 0;
            // Running totals for the final row. A double holds whole amounts exactly up to 2^53.
            double TotJinRyoBi = 0;
            double RecvMoney = 0;
            double ChungGu = 0;
            double Bongy = 0;
            double Bonngy = 0;
            double billAmt = 0;
            double cardAmt = 0;
            double cashAmt = 0;
            double paCnt = 0;
            
            // Rows arrive in the ORDER BY chosen in LoadData, which places rows of one group
            // number next to each other.
            DataTable patientTemp = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            UBDataRowInfo m_IncomePatientGroupRowInfo;
            DataRow m_DataRow;

            //일자별 수입 정보 리스트
            for (int i = 0; i < patientTemp.Rows.Count; i++)
            {
                DataRow m_row = patientTemp.Rows[i];

                // Only adjacent rows merge. Rows A(out, 100), A(in, 50), B(out, 30) give A = 150
                // and B = 30. Because sGROUPCODE starts empty, a first row with a non-empty code
                // opens a new group.
                if (sGROUPCODE == m_row["GROUPCODE"].ToString())
                {
                    // idx counts the rows added by the else branch, so idx - 1 is the position of
                    // the most recently added group row, which GetItem is asked for.
                    m_IncomePatientGroupRowInfo = m_IncomePatientGroupInfoList.GetItem(idx - 1);
                    
                    m_IncomePatientGroupRowInfo.SetValue(IncomePatientGroupInfoList.TOTJINRYOBI, Convert.ToString(Convert.ToDouble(m_IncomePatientGroupRowInfo.GetValue(IncomePatientGroupInfoList.TOTJINRYOBI))
                                                                                                                                                + Convert.ToDouble(m_row["TOTJINRYOBI"])));
                    m_IncomePatientGroupRowInfo.SetValue(IncomePatientGroupInfoList.CHUNGGU, Convert.ToString(Convert.ToDouble(m_IncomePatientGroupRowInfo.GetValue(IncomePatientGroupInfoList.CHUNGGU))
                                                                                                                                                + Convert.ToDouble(m_row["CHUNGGU"])));
                    m_IncomePatientGroupRowInfo.SetValue(IncomePatientGroupInfoList.RECVMONEY, Convert.ToString(Convert.ToDouble(m_IncomePatientGroupRowInfo.GetValue(IncomePatientGroupInfoList.RECVMONEY))
                                                                                                                                                + Convert.ToDouble(m_row["RECVMONEY"])));
                    m_IncomePatientGroupRowInfo.SetValue(IncomePatientGroupInfoList.BONGY, Convert.ToString(Convert.ToDouble(m_IncomePatientGroupRowInfo.GetValue(IncomePatientGroupInfoList.BONGY))
                                                                                                                                                                                + Convert.ToDouble(m_row["BONGY"])));
                    m_IncomePatientGroupRowInfo.SetValue(IncomePatientGroupInfoList.BONNGY, Convert.ToString(Convert.ToDouble(m_IncomePatientGroupRowInfo.GetValue(IncomePatientGroupInfoList.BONNGY))
                                                                                                                                                                               + Convert.ToDouble(m_row["BONNGY"])));
                    // A null BILL, CARD or CASH reads as an empty string and is skipped, leaving
                    // the running value unchanged.
                    if (m_row["BILL"].ToString() != string.Empty)
                    {
                        m_IncomePatientGroupRowInfo.SetValue(IncomePerDayInfoList.BILLAMT, Convert.ToString(Convert.ToDouble(m_IncomePatientGroupRowInfo.GetValue(IncomePerDayInfoList.BILLAMT)) + Convert.ToDouble(m_row["BILL"])));
                    }
                    if (m_row["CARD"].ToString() != string.Empty)
                    {
                        m_IncomePatientGroupRowInfo.SetValue(IncomePerDayInfoList.CARDAMT, Convert.ToString(Convert.ToDouble(m_IncomePatientGroupRowInfo.GetValue(IncomePerDayInfoList.CARDAMT)) + Convert.ToDouble(m_row["CARD"])));
                    }
                    if (m_row["CASH"].ToString() != string.Empty)
                    {
                        m_IncomePatientGroupRowInfo.SetValue(IncomePerDayInfoList.CASHAMT, Convert.ToString(Convert.ToDouble(m_IncomePatientGroupRowInfo.GetValue(IncomePerDayInfoList.CASHAMT)) + Convert.ToDouble(m_row["CASH"])));
                    }
                    m_IncomePatientGroupRowInfo.SetValue(IncomePerDayInfoList.PACNT, Convert.ToString(Convert.ToDouble(m_IncomePatientGroupRowInfo.GetValue(IncomePerDayInfoList.PACNT)) + Convert.ToDouble(m_row["PACNT"])));

                }
                else
                {
                    // A new group row copies the amounts as text. An empty BILL, CARD, CASH or
                    // PACNT becomes "0" so later double conversions and the total loop always find
                    // a number.
                    m_DataRow = m_IncomePatientGroupInfoList.DataTable.NewRow();

                    m_DataRow[IncomePatientGroupInfoList.GROUPCODE.ColumnName] = m_row["GROUPCODE"].ToString();   
                    m_DataRow[IncomePatientGroupInfoList.TOTJINRYOBI.ColumnName] = m_row["TOTJINRYOBI"].ToString();
                    m_DataRow[IncomePatientGroupInfoList.CHUNGGU.ColumnName] = m_row["CHUNGGU"].ToString();
                    m_DataRow[IncomePatientGroupInfoList.RECVMONEY.ColumnName] = m_row["RECVMONEY"].ToString();
                    m_DataRow[IncomePatientGroupInfoList.BONGY.ColumnName] = m_row["BONGY"].ToString();
                    m_DataRow[IncomePatientGroupInfoList.BONNGY.ColumnName] = m_row["BONNGY"].ToString();
                    if (m_row["BILL"].ToString() == string.Empty)
                    {
                        m_DataRow[IncomePatientGroupInfoList.BILLAMT.ColumnName] = "0";
                    }
                    else
                    {
                        m_DataRow[IncomePatientGroupInfoList.BILLAMT.ColumnName] = m_row["BILL"].ToString();
                    }

                    if (m_row["CARD"].ToString() == string.Empty)
                    {
                        m_DataRow[IncomePatientGroupInfoList.CARDAMT.ColumnName] = "0";
                    }
                    else
                    {
                        m_DataRow[IncomePatientGroupInfoList.CARDAMT.ColumnName] = m_row["CARD"].ToString();
                    }
                    if (m_row["CASH"].ToString() == string.Empty)
                    {
                        m_DataRow[IncomePatientGroupInfoList.CASHAMT.ColumnName] = "0";
                    }
                    else
                    {
                        m_DataRow[IncomePatientGroupInfoList.CASHAMT.ColumnName] = m_row["CASH"].ToString();
                    }
                    if (m_row["PACNT"].ToString() == string.Empty)
                    {
                        m_DataRow[IncomePatientGroupInfoList.PACNT.ColumnName] = "0";
                    }
                    else
                    {
                        m_DataRow[IncomePatientGroupInfoList.PACNT.ColumnName] = m_row["PACNT"].ToString();
                    }
                    
                    // idx advances only here, keeping it equal to the number of group rows added
                    // so far.
                    m_IncomePatientGroupInfoList.DataTable.Rows.Add(m_DataRow);
                    idx++;
                }

                // Updated after either branch, so the next row is compared against this one's
                // group.
                sGROUPCODE = m_row["GROUPCODE"].ToString();
                
            }
            //합계 정보 리스트
            for (int i = 0; i < m_IncomePatientGroupInfoList.DataTable.Rows.Count; i++)
            {
                UBDataRowInfo m_IncomePatientGroupHapeRowInfo = m_IncomePatientGroupInfoList.GetItem(i);

                TotJinRyoBi = TotJinRyoBi + Convert.ToDouble(m_IncomePatientGroupHapeRowInfo.GetValue(IncomePatientGroupInfoList.TOTJINRYOBI));
                ChungGu = ChungGu + Convert.ToDouble(m_IncomePatientGroupHapeRowInfo.GetValue(IncomePatientGroupInfoList.CHUNGGU));
                Bongy = Bongy + Convert.ToDouble(m_IncomePatientGroupHapeRowInfo.GetValue(IncomePatientGroupInfoList.BONGY));
                Bonngy = Bonngy + Convert.ToDouble(m_IncomePatientGroupHapeRowInfo.GetValue(IncomePatientGroupInfoList.BONNGY));
                RecvMoney = RecvMoney + Convert.ToDouble(m_IncomePatientGroupHapeRowInfo.GetValue(IncomePatientGroupInfoList.RECVMONEY));
                billAmt = billAmt + Convert.ToDouble(m_IncomePatientGroupHapeRowInfo.GetValue(IncomePatientGroupInfoList.BILLAMT));
                cardAmt = cardAmt + Convert.ToDouble(m_IncomePatientGroupHapeRowInfo.GetValue(IncomePatientGroupInfoList.CARDAMT));
                cashAmt = cashAmt + Convert.ToDouble(m_IncomePatientGroupHapeRowInfo.GetValue(IncomePatientGroupInfoList.CASHAMT));
                paCnt = paCnt + Convert.ToDouble(m_IncomePatientGroupHapeRowInfo.GetValue(IncomePatientGroupInfoList.PACNT));
            }

            m_DataRow = m_IncomePatientGroupInfoList.DataTable.NewRow();
            
            // This label is the value InitDataValue turns into a blank group condition, so passing
            // this cell back as the sub query lists every patient.
            m_DataRow[IncomePatientGroupInfoList.GROUPCODE.ColumnName] = "합계";
            m_DataRow[IncomePatientGroupInfoList.TOTJINRYOBI.ColumnName] = Convert.ToString(TotJinRyoBi);
            m_DataRow[IncomePatientGroupInfoList.CHUNGGU.ColumnName] = Convert.ToString(ChungGu);
            m_DataRow[IncomePatientGroupInfoList.BONGY.ColumnName] = Convert.ToString(Bongy);
            m_DataRow[IncomePatientGroupInfoList.BONNGY.ColumnName] = Convert.ToString(Bonngy);
            m_DataRow[IncomePatientGroupInfoList.RECVMONEY.ColumnName] = Convert.ToString(RecvMoney);
            m_DataRow[IncomePatientGroupInfoList.BILLAMT.ColumnName] = Convert.ToString(billAmt);
            m_DataRow[IncomePatientGroupInfoList.CARDAMT.ColumnName] = Convert.ToString(cardAmt);
            m_DataRow[IncomePatientGroupInfoList.CASHAMT.ColumnName] = Convert.ToString(cashAmt);
            m_DataRow[IncomePatientGroupInfoList.PACNT.ColumnName] = Convert.ToString(paCnt);

            m_IncomePatientGroupInfoList.DataTable.Rows.Add(m_DataRow);
            
        }
        #endregion

        #region "Member Variable"

        /// <summary>
        /// SQL fragments built once by InitDataValue and appended to every query; each is blank or
        /// starts with AND.
        /// </summary>
        private string aSubCondi;
        private string aDuration;
        private string aUDept;
        /// <summary>
        /// Inclusive year bounds of the search range; they drive the per-year loop in LoadData.
        /// </summary>
        private int aStartYear;
        private int aEndYear;

        /// <summary>
        /// Grid supplied by the caller, bound and formatted by both Execute methods.
        /// </summary>
        private C1FlexGrid m_Grid;

        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Holds one of three values: empty for the summary, a single space for the total, or an
        /// AND PC.GROUPCODE condition for one group. LoadData, OutQuery and InQuery compare it with
        /// string.Empty to choose the per-patient branch.
        /// </summary>
        private string m_SubQuery = string.Empty;
        /// <summary>
        /// Caller-supplied SQL text appended after all other conditions in every query.
        /// </summary>
        private string m_Filter = string.Empty;
        /// <summary>
        /// Full path to FStat_C.ini, passed to the list and read for column widths.
        /// </summary>
        private string m_IniFile = string.Empty;
        /// <summary>
        /// Category condition for the group subqueries, or a single space when no category is set.
        /// </summary>
        private string m_AddVal1 = string.Empty;
        /// <summary>
        /// Static, so every instance's data set gets the same name.
        /// </summary>
        private static string m_DataSetName = "PatientGroupInfoSet";

        private IncomePatientGroupInfoList m_IncomePatientGroupInfoList;

        private DataSet m_DataSet;
        #endregion

    }
}
