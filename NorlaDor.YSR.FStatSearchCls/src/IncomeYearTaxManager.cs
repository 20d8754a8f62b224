/*
 * Builds a twelve-month table of visit counts and received amounts and shows it in a C1FlexGrid.
 * Each month gets a first-visit row, a revisit row and a third row holding a further amount, and
 * an annual total row comes last. The constructor stores the search condition and grid and takes
 * the year from StartDate. ExecuteLoad calls LoadData, which seeds 37 zeroed rows and, for each
 * month, runs SQL against year-suffixed tables and passes the result to CombineQuery. ExecuteLoad
 * then binds the grid through SetGrid and shows only the columns the SubCkb/BigubCkb mode lists
 * and the column-authorization table allows.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
    using System;
    using System.Data;

    using C1.Win.C1FlexGrid;

    using NorlaDor.YSR.YSRComClass;

    /// <summary>
    /// 월별 진료 일 수 및 연간 매출내역을 관리하는 클래스
    /// </summary>
    public class IncomeYearTaxManager
    {
        /// <summary>
        /// DataTable 구조를 가지는 클래스
        /// </summary>
        private IncomeYearTaxInfoList m_IncomeYearTaxInfoList;
        
        /// <summary>
        /// DataSet Name
        /// </summary>
        private string m_Filter = string.Empty;
        /// <summary>
        /// Name given to the DataSet built in InitDataValue. Being static, it is shared by every
        /// instance.
        /// </summary>
        private static string m_DataSetName = "YearTaxInfoSet";
        
        /// <summary>
        /// 데이터를 담을 DataSet
        /// </summary>
        private DataSet m_DataSet;
        
        /// <summary>
        /// 조회에서 온 값을 전역변수로 담는다.
        /// </summary>
        private C1FlexGrid m_Grid;
        /// <summary>
        /// Each manager keeps its own grid, condition and year.
        /// </summary>
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Year of m_Condi.StartDate, set once in InitDataValue. It is appended to the JSO,
        /// TSUNABO, TSUNABI and JSI table names in every monthly query, so one manager only ever
        /// reads one year's tables.
        /// </summary>
        private int aStartYear;

        /// <summary>
        /// IncomeYearTaxManager의 생성자
        /// </summary>
        /// <param name="aCondi"></param>
        /// <param name="aGrid"></param>
        /// <param name="aFilter"></param>
        public IncomeYearTaxManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;

            // InitDataValue reads m_Condi.StartDate, so the fields above must be assigned
            // before it runs. StartDate must parse as a date; its year picks the year-suffixed
            // tables queried later.
            InitDataValue();
        }
        
        /// <summary>
        /// DataTable 구조를 가지는 클래스
        /// </summary>
        public IncomeYearTaxInfoList IncomeYearTaxInfoList
        {
            get
            {
                // Returns the list built over m_DataSet in InitDataValue. ExecuteLoad returns its
                // DataTable after LoadData has filled it.
                return this.m_IncomeYearTaxInfoList;
            }
        }
        
        /// <summary>
        /// 데이터를 담을 DataSet
        /// </summary>
        public DataSet DataSet
        {
            get
            {
                // Returns the DataSet that SetGrid uses as the grid's DataSource. Its table is the
                // one held by IncomeYearTaxInfoList.
                return this.m_DataSet;
            }
        }
        
        /// <summary>
        /// InitValue
        /// </summary>
        private void InitDataValue()
        {
            // The DataSet has to exist before the list is constructed over it, and LoadData does
            // nothing unless it is non-null.
            this.m_DataSet = new DataSet(m_DataSetName);
            this.m_IncomeYearTaxInfoList = new IncomeYearTaxInfoList(this.m_DataSet);
            // Only the year is kept. The month and day of StartDate play no part in any query,
            // because each query filters on MONTH(...) alone within the year's tables.
            aStartYear = System.Convert.ToDateTime(m_Condi.StartDate).Year;
        }
        
        /// <summary>
        /// 조회 실행
        /// </summary>
        /// <returns></returns>
        public DataTable ExecuteLoad()
        {
            // Both start as empty tables, so the method never returns null even if the load branch
            // is skipped.
            DataTable aTable = new DataTable();
            DataTable aTable2 = new DataTable();

            // LoadData must fill all 37 rows before SetGrid binds the grid, so that the grid's
            // rows and columns exist when the loop below indexes m_Grid.Cols[i].
            if (LoadData())
            {
                SetGrid();

                aTable = this.IncomeYearTaxInfoList.DataTable;
                // Authorization rows carry AUTH and COL values. A table column is shown only when
                // some row names it in COL with AUTH equal to "1".
                aTable2 = YSRQueryCom.GetColumnAuth(m_Condi);
                if (aTable.Columns.Count > 0)
                {
                    // Relies on grid column i showing DataTable column i after binding, so the
                    // column order of the table and of the grid must stay aligned.
                    for (int i = 0; i < aTable.Columns.Count; i++)
                    {
                        DataColumn dc = aTable.Columns[i];
                        // Every column starts read-only and hidden. A column becomes visible only
                        // in the matching branch below, so any column that a mode does not list,
                        // such as the ILBAN columns when BigubCkb is off, stays hidden.
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Visible = false;
                        
                        // Four display modes follow. SubCkb alone adds the JABO, SANJAE and JAEHE
                        // columns to BOHUM and BOHO. SubCkb with BigubCkb adds ILBAN as well.
                        // BigubCkb alone adds ILBAN only. Neither flag leaves only BOHUM, BOHO and
                        // the sums. These sets match what CombineQuery accumulates under the same
                        // flags.
                        if (m_Condi.SubCkb == true && m_Condi.BigubCkb == false)
                        {
                            if (dc.ColumnName == IncomeYearTaxInfoList.RECVBOHO.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVBOHUM.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVJABO.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVSANJAE.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVSUM.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVJAEHE.ColumnName)
                            {
                                // Amount columns are right-aligned with thousands grouping and no
                                // decimals; for example, 1234567 shows as 1,234,567.
                                m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                                m_Grid.Cols[i].Format = "#,##0";
                            }

                            if (dc.ColumnName == IncomeYearTaxInfoList.MONTH.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.GUBUN.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.BOHUMCNT.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.BOHOCNT.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.JABOCNT.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.SANJAECNT.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.JAEHECNT.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.CNTSUM.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVBOHUM.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVBOHO.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVJABO.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVSANJAE.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVJAEHE.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVSUM.ColumnName)
                            {
                                // The first matching authorization row makes the column visible
                                // and ends the search. With no match the column stays hidden, and
                                // this applies to MONTH and GUBUN too.
                                for (int j = 0; j < aTable2.Rows.Count; j++)
                                {
                                    DataRow select = aTable2.Rows[j];
                                    if (select["AUTH"].ToString() == "1" && select["COL"].ToString() == dc.ColumnName)
                                    {
                                        m_Grid.Cols[i].Visible = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (m_Condi.SubCkb == true && m_Condi.BigubCkb == true)
                        {
                            // Same as the first mode, with ILBANCNT and RECVILBAN added because
                            // BigubCkb turns on UDEPT "0" accumulation.
                            if (dc.ColumnName == IncomeYearTaxInfoList.RECVBOHO.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVBOHUM.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVILBAN.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVJABO.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVSANJAE.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVSUM.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVJAEHE.ColumnName)
                            {
                                m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                                m_Grid.Cols[i].Format = "#,##0";
                            }

                            if (dc.ColumnName == IncomeYearTaxInfoList.MONTH.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.GUBUN.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.BOHUMCNT.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.BOHOCNT.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.JABOCNT.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.SANJAECNT.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.ILBANCNT.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.CNTSUM.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVBOHUM.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVBOHO.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVJABO.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVSANJAE.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVILBAN.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVSUM.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.JAEHECNT.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVJAEHE.ColumnName)
                            {
                                for (int j = 0; j < aTable2.Rows.Count; j++)
                                {
                                    DataRow select = aTable2.Rows[j];
                                    if (select["AUTH"].ToString() == "1" && select["COL"].ToString() == dc.ColumnName)
                                    {
                                        m_Grid.Cols[i].Visible = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (m_Condi.SubCkb == false && m_Condi.BigubCkb == true)
                        {
                            // With SubCkb off, CombineQuery never fills the JABO, SANJAE or JAEHE
                            // columns, so they are neither formatted nor offered for display here.
                            if (dc.ColumnName == IncomeYearTaxInfoList.RECVBOHO.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVBOHUM.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVILBAN.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVSUM.ColumnName)
                            {
                                m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                                m_Grid.Cols[i].Format = "#,##0";
                            }

                            if (dc.ColumnName == IncomeYearTaxInfoList.MONTH.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.GUBUN.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.BOHUMCNT.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.BOHOCNT.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.ILBANCNT.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.CNTSUM.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVBOHUM.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVBOHO.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVILBAN.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVSUM.ColumnName)
                            {
                                for (int j = 0; j < aTable2.Rows.Count; j++)
                                {
                                    DataRow select = aTable2.Rows[j];
                                    if (select["AUTH"].ToString() == "1" && select["COL"].ToString() == dc.ColumnName)
                                    {
                                        m_Grid.Cols[i].Visible = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Neither flag set: only the insurance (BOHUM), BOHO and sum columns
                            // can appear.
                            if (dc.ColumnName == IncomeYearTaxInfoList.RECVBOHO.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVBOHUM.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVSUM.ColumnName)
                            {
                                m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                                m_Grid.Cols[i].Format = "#,##0";
                            }

                            if (dc.ColumnName == IncomeYearTaxInfoList.MONTH.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.GUBUN.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.BOHUMCNT.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.BOHOCNT.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.CNTSUM.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVBOHUM.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVBOHO.ColumnName ||
                                dc.ColumnName == IncomeYearTaxInfoList.RECVSUM.ColumnName)
                            {
                                for (int j = 0; j < aTable2.Rows.Count; j++)
                                {
                                    DataRow select = aTable2.Rows[j];
                                    if (select["AUTH"].ToString() == "1" && select["COL"].ToString() == dc.ColumnName)
                                    {
                                        m_Grid.Cols[i].Visible = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Runs whether or not the load branch ran. It looks the column up by name rather than
            // by position.
            m_Grid.Cols[IncomeYearTaxInfoList.MONTH.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
            m_Grid.Cols[IncomeYearTaxInfoList.MONTH.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            // Returns the same table the grid is bound to, or the empty table created above if the
            // load branch was skipped.
            return aTable;
        }
        
        /// <summary>
        /// 조회
        /// </summary>
        /// <returns></returns>
        private bool LoadData()
        {
            string aQuery = null;

            // Seeds the 37 rows first, because CombineQuery reads and writes rows 0 to 36 by index
            // and expects numeric text in them.
            this.SetDataRow();

            if (m_DataSet != null)
            {
                // One query and one CombineQuery call per month, i from 1 to 12. CombineQuery also
                // runs scalar queries per result row, so the database is hit many times per load.
                for (int i = 1; i < 13; i++)
                {
                    // All joins the outpatient part and the inpatient part with UNION ALL. Both
                    // halves group by UDEPT and CHOJAE, so one pair can come back twice, and
                    // CombineQuery simply adds both rows into the same cells.
                    if (m_Condi.OutIn == enOutIn.All)
                    {
                        // JSCNT counts the joined rows with a non-null UDEPT in each UDEPT/CHOJAE
                        // group.
                        aQuery = "SELECT COUNT(JS.UDEPT) AS JSCNT, ";
                        // With BigubCkb set, DAYSUM also includes BONNGY. Otherwise it is BONGY
                        // plus CHUNGGU only.
                        if (m_Condi.BigubCkb == true)
                        {
                            aQuery += "JS.UDEPT, JS.CHOJAE, SUM(T.BONGY+T.CHUNGGU+T.BONNGY) AS DAYSUM ";
                        }
                        else
                        {
                            aQuery += "JS.UDEPT, JS.CHOJAE, SUM(T.BONGY+T.CHUNGGU) AS DAYSUM ";
                        }
                        // Table names carry the year, so a StartDate in year Y reads JSOY and
                        // TSUNABOY.
                        aQuery += "FROM JSO" + aStartYear.ToString() + " JS ";
                        aQuery += "INNER JOIN TSUNABO" + aStartYear.ToString() + " T ";
                        aQuery += "ON JS.WNO = T.WNO ";
                        // Only the month is compared. The year comes solely from the table names.
                        aQuery += "WHERE MONTH(JS.JSDATE) = " + i.ToString() + " ";
                        // Limits results to doctors whose USERINFO row has the same YOYANGNUM as
                        // m_Condi.UserId. The user id is passed through UBString.QuotedStr before
                        // being concatenated.
                        aQuery += "AND JS.DOCTORUID IN(SELECT USERID FROM USERINFO ";
                        aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                        aQuery += "GROUP BY JS.UDEPT, JS.CHOJAE ";
                        aQuery += "UNION ALL ";
                        aQuery += "SELECT COUNT(C.UDEPT) AS JSCNT, ";
                        if (m_Condi.BigubCkb == true)
                        {
                            aQuery += "C.UDEPT, C.CHOJAE, SUM(A.BONGY+A.CHUNGGU+A.BONNGY) AS DAYSUM ";
                        }
                        else
                        {
                            aQuery += "C.UDEPT, C.CHOJAE, SUM(A.BONGY+A.CHUNGGU) AS DAYSUM ";
                        }
                        // The inpatient half takes the month from PAYDATE and the doctor and
                        // UDEPT/CHOJAE from the ADM row, not from the payment table.
                        aQuery += "FROM TSUNABI" + aStartYear.ToString() + " A ";
                        // Derived table B keeps MAX(WNO) for each ADMNO. It is joined
                        // to A on ADMNO alone.
                        aQuery += "INNER JOIN (SELECT MAX(WNO) AS WNO,ADMNO AS ADMNO ";
                        aQuery += "FROM JSI" + aStartYear.ToString() + " ";
                        aQuery += "GROUP BY ADMNO ";
                        aQuery += ") B ";
                        // B has exactly one row per ADMNO, so this join does not multiply A's
                        // rows. It only keeps payments whose ADMNO appears in the year's JSI
                        // table.
                        aQuery += "ON A.ADMNO = B.ADMNO ";
                        aQuery += "INNER JOIN ADM C ";
                        aQuery += "ON A.ADMNO = C.ADMNO ";
                        aQuery += "WHERE MONTH(A.PAYDATE) = " + i.ToString() + " ";
                        aQuery += "AND C.DOCTORUID IN(SELECT USERID FROM USERINFO ";
                        aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                        aQuery += "GROUP BY C.UDEPT, C.CHOJAE ";
                    }
                    else if (m_Condi.OutIn == enOutIn.In)
                    {
                        // In selects the inpatient half alone, built exactly as in the All case.
                        aQuery = "SELECT COUNT(C.UDEPT) AS JSCNT, ";
                        if (m_Condi.BigubCkb == true)
                        {
                            aQuery += "C.UDEPT, C.CHOJAE, SUM(A.BONGY+A.CHUNGGU+A.BONNGY) AS DAYSUM ";
                        }
                        else
                        {
                            aQuery += "C.UDEPT, C.CHOJAE, SUM(A.BONGY+A.CHUNGGU) AS DAYSUM ";
                        }
                        aQuery += "FROM TSUNABI" + aStartYear.ToString() + " A ";
                        aQuery += "INNER JOIN (SELECT MAX(WNO) AS WNO,ADMNO AS ADMNO ";
                        aQuery += "FROM JSI" + aStartYear.ToString() + " ";
                        aQuery += "GROUP BY ADMNO ";
                        aQuery += ") B ";
                        aQuery += "ON A.ADMNO = B.ADMNO ";
                        aQuery += "INNER JOIN ADM C ";
                        aQuery += "ON A.ADMNO = C.ADMNO ";
                        aQuery += "WHERE MONTH(A.PAYDATE) = " + i.ToString() + " ";
                        aQuery += "AND C.DOCTORUID IN(SELECT USERID FROM USERINFO ";
                        aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                        aQuery += "GROUP BY C.UDEPT, C.CHOJAE ";
                    }
                    else
                    {
                        // Any OutIn value other than All or In runs the outpatient half alone.
                        aQuery = "SELECT COUNT(JS.UDEPT) AS JSCNT, ";
                        if (m_Condi.BigubCkb == true)
                        {
                            aQuery += "JS.UDEPT, JS.CHOJAE, SUM(T.BONGY+T.CHUNGGU+T.BONNGY) AS DAYSUM ";
                        }
                        else
                        {
                            aQuery += "JS.UDEPT, JS.CHOJAE, SUM(T.BONGY+T.CHUNGGU) AS DAYSUM ";
                        }
                        aQuery += "FROM JSO" + aStartYear.ToString() + " JS ";
                        aQuery += "INNER JOIN TSUNABO" + aStartYear.ToString() + " T ";
                        aQuery += "ON JS.WNO = T.WNO ";
                        aQuery += "WHERE MONTH(JS.JSDATE) = " + i.ToString() + " ";
                        aQuery += "AND JS.DOCTORUID IN(SELECT USERID FROM USERINFO ";
                        aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                        aQuery += "GROUP BY JS.UDEPT, JS.CHOJAE ";
                    }

                    // Passes the month number so CombineQuery can find that month's three rows.
                    this.CombineQuery(aQuery, i);
                }
                if (m_IncomeYearTaxInfoList.Count >= 0)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        
        /// <summary>
        /// 쿼리를 통해 이루어진 DataTable을 형변환하여 DataSet에 담는 함수
        /// </summary>
        /// <param name="aQuery"></param>
        /// <param name="icnt"></param>
        private void CombineQuery(string aQuery, int icnt)
        {
            int iCnt = 0;

            // Each result row carries JSCNT, UDEPT, CHOJAE and DAYSUM for one group of the month.
            DataTable m_table = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
            UBDataRowInfo widu;
            // Row 36 is the 37th and last seeded row, the annual total. Every amount added to a
            // month row below is added to it as well.
            UBDataRowInfo widu1 = this.m_IncomeYearTaxInfoList.GetItem(36);

            // Picks the month's first row: iCnt = 3 × month − 3. Month 1 gives 0, month 4 gives 9
            // (rows 9, 10, 11) and month 12 gives 33 (rows 33, 34, 35), just below total row 36.
            if (icnt == 1)
            {
                iCnt = 0;
            }
            else
            {
                iCnt = icnt * 3 - 3;
            }

            for (int i = 0; i < m_table.Rows.Count; i++)
            {
                DataRow dr = m_table.Rows[i];

                // CHOJAE "1" goes to the month's first row (초진). Any other value, including empty,
                // goes to the second row (재진).
                if (dr["CHOJAE"].ToString() == "1")
                {
                    widu = this.m_IncomeYearTaxInfoList.GetItem(iCnt);
                    widu.SetValue(IncomeYearTaxInfoList.GUBUN, "초진");
                }
                else
                {
                    widu = this.m_IncomeYearTaxInfoList.GetItem(iCnt + 1);
                    widu.SetValue(IncomeYearTaxInfoList.GUBUN, "재진");
                }

                // UDEPT chooses the count and amount columns. Each case adds JSCNT to a count
                // column and to CNTSUM, and DAYSUM to an amount column and to RECVSUM, on both the
                // month row and the total row. UDEPT values not listed add nothing.
                switch (dr["UDEPT"].ToString())
                {
                    case "0":
                        // UDEPT "0" is counted only under BigubCkb. Without it those rows are
                        // dropped, and ExecuteLoad hides the ILBAN columns to match.
                        if (m_Condi.BigubCkb == true)
                        {
                            widu.SetValue(IncomeYearTaxInfoList.ILBANCNT, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.ILBANCNT)) + Convert.ToDouble(dr["JSCNT"])));
                            widu.SetValue(IncomeYearTaxInfoList.CNTSUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.CNTSUM)) + Convert.ToDouble(dr["JSCNT"])));
                            widu.SetValue(IncomeYearTaxInfoList.RECVILBAN, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVILBAN)) + Convert.ToDouble(dr["DAYSUM"])));
                            widu.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVSUM)) + Convert.ToDouble(dr["DAYSUM"])));

                            widu1.SetValue(IncomeYearTaxInfoList.ILBANCNT, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.ILBANCNT)) + Convert.ToDouble(dr["JSCNT"])));
                            widu1.SetValue(IncomeYearTaxInfoList.CNTSUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.CNTSUM)) + Convert.ToDouble(dr["JSCNT"])));
                            widu1.SetValue(IncomeYearTaxInfoList.RECVILBAN, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVILBAN)) + Convert.ToDouble(dr["DAYSUM"])));
                            widu1.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVSUM)) + Convert.ToDouble(dr["DAYSUM"])));
                        }
                        break;
                    case "1":
                        // UDEPT "1" and "2" both accumulate into the BOHUM columns.
                        widu.SetValue(IncomeYearTaxInfoList.BOHUMCNT, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.BOHUMCNT)) + Convert.ToDouble(dr["JSCNT"])));
                        widu.SetValue(IncomeYearTaxInfoList.CNTSUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.CNTSUM)) + Convert.ToDouble(dr["JSCNT"])));
                        widu.SetValue(IncomeYearTaxInfoList.RECVBOHUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVBOHUM)) + Convert.ToDouble(dr["DAYSUM"])));
                        widu.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVSUM)) + Convert.ToDouble(dr["DAYSUM"])));

                        widu1.SetValue(IncomeYearTaxInfoList.BOHUMCNT, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.BOHUMCNT)) + Convert.ToDouble(dr["JSCNT"])));
                        widu1.SetValue(IncomeYearTaxInfoList.CNTSUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.CNTSUM)) + Convert.ToDouble(dr["JSCNT"])));
                        widu1.SetValue(IncomeYearTaxInfoList.RECVBOHUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVBOHUM)) + Convert.ToDouble(dr["DAYSUM"])));
                        widu1.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVSUM)) + Convert.ToDouble(dr["DAYSUM"])));
                        break;
                    case "2":
                        widu.SetValue(IncomeYearTaxInfoList.BOHUMCNT, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.BOHUMCNT)) + Convert.ToDouble(dr["JSCNT"])));
                        widu.SetValue(IncomeYearTaxInfoList.CNTSUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.CNTSUM)) + Convert.ToDouble(dr["JSCNT"])));
                        widu.SetValue(IncomeYearTaxInfoList.RECVBOHUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVBOHUM)) + Convert.ToDouble(dr["DAYSUM"])));
                        widu.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVSUM)) + Convert.ToDouble(dr["DAYSUM"])));

                        widu1.SetValue(IncomeYearTaxInfoList.BOHUMCNT, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.BOHUMCNT)) + Convert.ToDouble(dr["JSCNT"])));
                        widu1.SetValue(IncomeYearTaxInfoList.CNTSUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.CNTSUM)) + Convert.ToDouble(dr["JSCNT"])));
                        widu1.SetValue(IncomeYearTaxInfoList.RECVBOHUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVBOHUM)) + Convert.ToDouble(dr["DAYSUM"])));
                        widu1.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVSUM)) + Convert.ToDouble(dr["DAYSUM"])));
                        break;
                    case "3":
                        // UDEPT "3" and "4" both accumulate into the BOHO columns.
                        widu.SetValue(IncomeYearTaxInfoList.BOHOCNT, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.BOHOCNT)) + Convert.ToDouble(dr["JSCNT"])));
                        widu.SetValue(IncomeYearTaxInfoList.CNTSUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.CNTSUM)) + Convert.ToDouble(dr["JSCNT"])));
                        widu.SetValue(IncomeYearTaxInfoList.RECVBOHO, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVBOHO)) + Convert.ToDouble(dr["DAYSUM"])));
                        widu.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVSUM)) + Convert.ToDouble(dr["DAYSUM"])));

                        widu1.SetValue(IncomeYearTaxInfoList.BOHOCNT, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.BOHOCNT)) + Convert.ToDouble(dr["JSCNT"])));
                        widu1.SetValue(IncomeYearTaxInfoList.CNTSUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.CNTSUM)) + Convert.ToDouble(dr["JSCNT"])));
                        widu1.SetValue(IncomeYearTaxInfoList.RECVBOHO, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVBOHO)) + Convert.ToDouble(dr["DAYSUM"])));
                        widu1.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVSUM)) + Convert.ToDouble(dr["DAYSUM"])));
                        break;
                    case "4":
                        widu.SetValue(IncomeYearTaxInfoList.BOHOCNT, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.BOHOCNT)) + Convert.ToDouble(dr["JSCNT"])));
                        widu.SetValue(IncomeYearTaxInfoList.CNTSUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.CNTSUM)) + Convert.ToDouble(dr["JSCNT"])));
                        widu.SetValue(IncomeYearTaxInfoList.RECVBOHO, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVBOHO)) + Convert.ToDouble(dr["DAYSUM"])));
                        widu.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVSUM)) + Convert.ToDouble(dr["DAYSUM"])));

                        widu1.SetValue(IncomeYearTaxInfoList.BOHOCNT, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.BOHOCNT)) + Convert.ToDouble(dr["JSCNT"])));
                        widu1.SetValue(IncomeYearTaxInfoList.CNTSUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.CNTSUM)) + Convert.ToDouble(dr["JSCNT"])));
                        widu1.SetValue(IncomeYearTaxInfoList.RECVBOHO, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVBOHO)) + Convert.ToDouble(dr["DAYSUM"])));
                        widu1.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVSUM)) + Convert.ToDouble(dr["DAYSUM"])));
                        break;
                    case "5":
                        // UDEPT "5", "6" and "7" accumulate only under SubCkb, which is the same
                        // flag ExecuteLoad uses to show their columns.
                        if (m_Condi.SubCkb == true)
                        {
                            widu.SetValue(IncomeYearTaxInfoList.JABOCNT, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.JABOCNT)) + Convert.ToDouble(dr["JSCNT"])));
                            widu.SetValue(IncomeYearTaxInfoList.CNTSUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.CNTSUM)) + Convert.ToDouble(dr["JSCNT"])));
                            widu.SetValue(IncomeYearTaxInfoList.RECVJABO, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVJABO)) + Convert.ToDouble(dr["DAYSUM"])));
                            widu.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVSUM)) + Convert.ToDouble(dr["DAYSUM"])));

                            widu1.SetValue(IncomeYearTaxInfoList.JABOCNT, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.JABOCNT)) + Convert.ToDouble(dr["JSCNT"])));
                            widu1.SetValue(IncomeYearTaxInfoList.CNTSUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.CNTSUM)) + Convert.ToDouble(dr["JSCNT"])));
                            widu1.SetValue(IncomeYearTaxInfoList.RECVJABO, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVJABO)) + Convert.ToDouble(dr["DAYSUM"])));
                            widu1.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVSUM)) + Convert.ToDouble(dr["DAYSUM"])));
                        }
                        break;
                    case "6":
                        if (m_Condi.SubCkb == true)
                        {
                            widu.SetValue(IncomeYearTaxInfoList.SANJAECNT, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.SANJAECNT)) + Convert.ToDouble(dr["JSCNT"])));
                            widu.SetValue(IncomeYearTaxInfoList.CNTSUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.CNTSUM)) + Convert.ToDouble(dr["JSCNT"])));
                            widu.SetValue(IncomeYearTaxInfoList.RECVSANJAE, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVSANJAE)) + Convert.ToDouble(dr["DAYSUM"])));
                            widu.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVSUM)) + Convert.ToDouble(dr["DAYSUM"])));

                            widu1.SetValue(IncomeYearTaxInfoList.SANJAECNT, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.SANJAECNT)) + Convert.ToDouble(dr["JSCNT"])));
                            widu1.SetValue(IncomeYearTaxInfoList.CNTSUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.CNTSUM)) + Convert.ToDouble(dr["JSCNT"])));
                            widu1.SetValue(IncomeYearTaxInfoList.RECVSANJAE, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVSANJAE)) + Convert.ToDouble(dr["DAYSUM"])));
                            widu1.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVSUM)) + Convert.ToDouble(dr["DAYSUM"])));
                        }
                        break;
                    case "7":
                        if (m_Condi.SubCkb == true)
                        {
                            widu.SetValue(IncomeYearTaxInfoList.JAEHECNT, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.JAEHECNT)) + Convert.ToDouble(dr["JSCNT"])));
                            widu.SetValue(IncomeYearTaxInfoList.CNTSUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.CNTSUM)) + Convert.ToDouble(dr["JSCNT"])));
                            widu.SetValue(IncomeYearTaxInfoList.RECVJAEHE, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVJAEHE)) + Convert.ToDouble(dr["DAYSUM"])));
                            widu.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVSUM)) + Convert.ToDouble(dr["DAYSUM"])));

                            widu1.SetValue(IncomeYearTaxInfoList.JAEHECNT, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.JAEHECNT)) + Convert.ToDouble(dr["JSCNT"])));
                            widu1.SetValue(IncomeYearTaxInfoList.CNTSUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.CNTSUM)) + Convert.ToDouble(dr["JSCNT"])));
                            widu1.SetValue(IncomeYearTaxInfoList.RECVJAEHE, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVJAEHE)) + Convert.ToDouble(dr["DAYSUM"])));
                            widu1.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVSUM)) + Convert.ToDouble(dr["DAYSUM"])));
                        }
                        break;
                }

                // This block sits inside the row loop, so the third row is rewritten after every
                // result row. Its values are overwritten, not added, so those written after the
                // last row, using the completed first and second rows, are the ones that remain. A
                // month with no result rows never reaches it and keeps the seeded values.
                string bQuery = string.Empty;
                // The outer coalesce turns an empty match into 0. The query covers the month's
                // JRMM with UDEPT 1 or 2 and ADMOPD 1.
                bQuery += "SELECT coalesce(SUM(coalesce(GRADECGAEK, 0)),0) AS SUMVAL ";
                // The table name comes from YSRBohumTable.JinryobiTable, using the same year as
                // aStartYear and the user id.
                bQuery += "FROM " + YSRBohumTable.JinryobiTable(System.Convert.ToDateTime(m_Condi.StartDate).ToString("yyyy"), m_Condi.UserId) + " ";
                bQuery += "WHERE JRMM = " + icnt.ToString() + " ";
                bQuery += "AND UDEPT IN (1,2) AND ADMOPD = 1 ";

                // aValue1 is the month's 초진 RECVSUM plus its 재진 RECVSUM, read back as integers
                // from the stored text.
                int aValue1 = 0;
                widu = this.m_IncomeYearTaxInfoList.GetItem(iCnt);
                aValue1 += System.Convert.ToInt32(widu.GetValue(IncomeYearTaxInfoList.RECVSUM));
                widu = this.m_IncomeYearTaxInfoList.GetItem(iCnt + 1);
                aValue1 += System.Convert.ToInt32(widu.GetValue(IncomeYearTaxInfoList.RECVSUM));
                widu = this.m_IncomeYearTaxInfoList.GetItem(iCnt + 2);
                // The scalar comes back as text. Exactly "0" writes a zero amount. Anything else
                // runs a second query and stores SUM(GRADECGAEK) − SUM(TOTCHUNGGU) as the third
                // row's RECVBOHUM.
                if (YSRConnect.YSRExecuteScalar(bQuery) == "0")
                {
                    widu.SetValue(IncomeYearTaxInfoList.RECVBOHUM, "0");
                }
                else
                {
                    bQuery = "SELECT (coalesce(SUM(coalesce(GRADECGAEK,0)), 0) - coalesce(SUM(coalesce(TOTCHUNGGU,0)), 0)) AS SUMVAL ";
                    bQuery += "FROM " + YSRBohumTable.JinryobiTable(System.Convert.ToDateTime(m_Condi.StartDate).ToString("yyyy"), m_Condi.UserId) + " ";
                    bQuery += "WHERE JRMM = " + icnt.ToString() + " ";
                    bQuery += "AND UDEPT IN (1,2) AND ADMOPD = 1 ";

                    widu.SetValue(IncomeYearTaxInfoList.RECVBOHUM, YSRConnect.YSRExecuteScalar(bQuery));
                }

                // The third row's RECVSUM is the first two rows' RECVSUM plus its own RECVBOHUM.
                // For example, 1000 and 2000 with a result of 300 give RECVBOHUM 300 and RECVSUM
                // 3300.
                widu.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(aValue1) + Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVBOHUM))));
                widu.SetValue(IncomeYearTaxInfoList.GUBUN, "차등차감액");
            }

            // Runs once per month after the loop and adds the third row's RECVBOHUM to the total
            // row's RECVBOHUM and RECVSUM. Only that amount is added, because the 1000 and 2000
            // from the example above already reached row 36 during the loop. A month with no rows
            // adds the seeded 0.
            widu = this.m_IncomeYearTaxInfoList.GetItem(iCnt + 2);
            widu1.SetValue(IncomeYearTaxInfoList.RECVBOHUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVBOHUM)) + Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVBOHUM))));
            widu1.SetValue(IncomeYearTaxInfoList.RECVSUM, Convert.ToString(Convert.ToDouble(widu1.GetValue(IncomeYearTaxInfoList.RECVSUM)) + Convert.ToDouble(widu.GetValue(IncomeYearTaxInfoList.RECVBOHUM))));
        }
        
        /// <summary>
        /// 데이터의 행 수 설정
        /// </summary>
        private void SetDataRow()
        {            
            // 37 rows = 12 months × 3 rows + 1 total row. The rows are appended to whatever the
            // table already holds, and CombineQuery assumes they are rows 0 to 36.
            for (int i = 1; i <= 37; i++)
            {
                DataRow dr = this.m_IncomeYearTaxInfoList.DataTable.NewRow();
                dr[IncomeYearTaxInfoList.MONTH.ColumnName] = "";
                dr[IncomeYearTaxInfoList.GUBUN.ColumnName] = "";
                dr[IncomeYearTaxInfoList.BOHUMCNT.ColumnName] = "0";
                dr[IncomeYearTaxInfoList.BOHOCNT.ColumnName] = "0";
                dr[IncomeYearTaxInfoList.JABOCNT.ColumnName] = "0";
                dr[IncomeYearTaxInfoList.SANJAECNT.ColumnName] = "0";
                dr[IncomeYearTaxInfoList.JAEHECNT.ColumnName] = "0";
                dr[IncomeYearTaxInfoList.ILBANCNT.ColumnName] = "0";
                dr[IncomeYearTaxInfoList.CNTSUM.ColumnName] = "0";
                dr[IncomeYearTaxInfoList.RECVBOHUM.ColumnName] = "0";
                dr[IncomeYearTaxInfoList.RECVBOHO.ColumnName] = "0";
                dr[IncomeYearTaxInfoList.RECVJABO.ColumnName] = "0";
                dr[IncomeYearTaxInfoList.RECVSANJAE.ColumnName] = "0";
                dr[IncomeYearTaxInfoList.RECVJAEHE.ColumnName] = "0";
                dr[IncomeYearTaxInfoList.RECVILBAN.ColumnName] = "0";
                dr[IncomeYearTaxInfoList.RECVSUM.ColumnName] = "0";

                this.m_IncomeYearTaxInfoList.DataTable.Rows.Add(dr);
            }
        }
        
        /// <summary>
        /// Grid에 값을 바인딩
        /// </summary>
        private void SetGrid()
        {
            // Two fixed header rows put data row k at grid row k + 2. The row labels written below
            // depend on this offset.
            m_Grid.Rows.Fixed = 2;
            // Binds to the DataSet and selects the list's table by name, so grid rows and columns
            // follow that table.
            m_Grid.DataSource = DataSet;
            m_Grid.DataMember = this.IncomeYearTaxInfoList.DataTable.TableName;
            m_Grid.AllowMerging = AllowMergingEnum.Spill;
            m_Grid.Cols[0].AllowMerging = true;
            m_Grid.Rows[0].AllowMerging = true;
            
            // Centers the header text of the first 16 columns, which is the number of columns the
            // labels below address.
            for ( int i = 0 ; i < 16 ; i++ )
            {
                m_Grid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            }
            

            // Row 0 carries group labels: the same text in columns 0 to 8 for the head-count
            // columns and in columns 9 to 15 for the amount columns.
            m_Grid[0,8] = m_Grid[0,7] = m_Grid[0,6] = m_Grid[0,5] = m_Grid[0,4] = m_Grid[0,3] = m_Grid[0,2] = m_Grid[0,1] = m_Grid[0,0] = "인원";
            m_Grid[0,15] = m_Grid[0,14] = m_Grid[0,13] = m_Grid[0,12] = m_Grid[0,11] = m_Grid[0,10] = m_Grid[0,9] = "영수액";

            // Row 1 labels are positional. They line up only while the table's columns run month,
            // type, the six count columns with their sum, then the six amount columns with their
            // sum, in that order.
            m_Grid[1,0] = "월";
            m_Grid[1,1] = "구분";
            m_Grid[1,2] = "보험";
            m_Grid[1,3] = "보호";
            m_Grid[1,4] = "자보";
            m_Grid[1,5] = "산재";
            m_Grid[1,6] = "재해";
            m_Grid[1,7] = "일반";
            m_Grid[1,8] = "계";


            m_Grid[1,9] = "보험";
            m_Grid[1,10] = "보호";
            m_Grid[1,11] = "자보";
            m_Grid[1,12] = "산재";
            m_Grid[1,13] = "재해";
            m_Grid[1,14] = "일반";
            m_Grid[1,15] = "계";

            // Month m is labelled at grid row 3m − 1, its first data row plus the two header rows:
            // month 1 at 2, month 12 at 35. The total label at grid row 38 marks data row 36.
            m_Grid[2,0] = "1월";
            m_Grid[5,0] = "2월";
            m_Grid[8,0] = "3월";
            m_Grid[11,0] = "4월";
            m_Grid[14,0] = "5월";
            m_Grid[17,0] = "6월";
            m_Grid[20,0] = "7월";
            m_Grid[23,0] = "8월";
            m_Grid[26,0] = "9월";
            m_Grid[29,0] = "10월";
            m_Grid[32,0] = "11월";
            m_Grid[35,0] = "12월";
            m_Grid[38,0] = m_Grid[38,1] = "합계";

            // Each month's three grid rows are labelled first visit, revisit and 차등차감액, matching
            // the data rows CombineQuery fills.
            m_Grid[2,1] = "초진";
            m_Grid[3,1] = "재진";
            m_Grid[4,1] = "차등차감액";

            m_Grid[5,1] = "초진";
            m_Grid[6,1] = "재진";
            m_Grid[7,1] = "차등차감액";

            m_Grid[8,1] = "초진";
            m_Grid[9,1] = "재진";
            m_Grid[10,1] = "차등차감액";

            m_Grid[11,1] = "초진";
            m_Grid[12,1] = "재진";
            m_Grid[13,1] = "차등차감액";

            m_Grid[14,1] = "초진";
            m_Grid[15,1] = "재진";
            m_Grid[16,1] = "차등차감액";

            m_Grid[17,1] = "초진";
            m_Grid[18,1] = "재진";
            m_Grid[19,1] = "차등차감액";

            m_Grid[20,1] = "초진";
            m_Grid[21,1] = "재진";
            m_Grid[22,1] = "차등차감액";

            m_Grid[23,1] = "초진";
            m_Grid[24,1] = "재진";
            m_Grid[25,1] = "차등차감액";

            m_Grid[26,1] = "초진";
            m_Grid[27,1] = "재진";
            m_Grid[28,1] = "차등차감액";

            m_Grid[29,1] = "초진";
            m_Grid[30,1] = "재진";
            m_Grid[31,1] = "차등차감액";

            m_Grid[32,1] = "초진";
            m_Grid[33,1] = "재진";
            m_Grid[34,1] = "차등차감액";

            m_Grid[35,1] = "초진";
            m_Grid[36,1] = "재진";
            m_Grid[37,1] = "차등차감액";
        }
    }
}
