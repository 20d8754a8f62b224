/*
 * Builds a yearly income summary for the condition in m_Condi and shows it in a C1FlexGrid. The
 * constructor calls InitDataValue, which turns the condition into SQL fragments: a date range, a
 * department filter and a sub-condition. ExecuteLoad then calls LoadData, which builds one query
 * from those fragments by joining a block for each year with UNION ALL. CombineQuery runs that
 * query and adds every result row into nine prepared rows, one per UDEPT value plus a total row.
 * ExecuteLoad finally binds the grid, sets each column's caption, format and visibility from the
 * column-permission table, and applies column widths read from an INI file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using NorlaDor.YSR.YSRComClass;

using C1.Win.C1FlexGrid;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Each instance serves one search condition and one grid. Call ExecuteLoad to run the query
    /// and refresh the grid, and call it again to reload, since LoadData clears the earlier results
    /// first.
    /// </summary>
    public class IncomePerMonthManager
    {
        /// <summary>
        /// The grid that ExecuteLoad binds to m_DataSet and then formats by column index and by
        /// column name.
        /// </summary>
        private C1FlexGrid m_Grid;
        /// <summary>
        /// Search condition given by the caller. InitDataValue reads its dates, UDept, Cli and
        /// SubValue once, at construction. LoadData and ExecuteLoad read OutIn, SubCkb, UserId and
        /// StatId each time they run.
        /// </summary>
        private YSRComClass.YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Holds the result table and its row entries. It is created in InitDataValue with the same
        /// DataSet, condition and INI path as this manager.
        /// </summary>
        private IncomePerMonthInfoList m_IncomePerMonthInfoList;

        /// <summary>
        /// Container that the grid binds to. LoadData clears it before each reload.
        /// </summary>
        private DataSet m_DataSet;
        /// <summary>
        /// Name given to m_DataSet when InitDataValue creates it.
        /// </summary>
        private static string m_DataSetName = "PerMonthInfoSet";



        /// <summary>
        /// Full path of the FStat_C.ini file. InitDataValue works it out from the application's
        /// startup folder, and ExecuteLoad reads column widths from it.
        /// </summary>
        private string m_IniFile = string.Empty;

        /// <summary>
        /// Calendar years of the condition's start and end dates. LoadData emits one query block
        /// for each year from aStartYear to aEndYear, inclusive.
        /// </summary>
        private int aStartYear;
        private int aEndYear;
        /// <summary>
        /// Extra WHERE fragment chosen by m_Condi.Cli. It is written against the JS alias, and the
        /// admission blocks rewrite it to A. When no Cli case matches it is empty.
        /// </summary>
        private string aSubCondi;
        /// <summary>
        /// Date condition for the first year's block. When both dates fall in the same year it
        /// holds the lower and the upper bound. Otherwise it holds only the lower bound.
        /// </summary>
        private string _duration;
        /// <summary>
        /// Upper date bound for the last year's block. It is set only when the start and end years
        /// differ, which is the only case in which LoadData reaches the a == aEndYear branch that
        /// reads it.
        /// </summary>
        private string _endDuration;

        /// <summary>
        /// Department filter fragment written against JS.UDEPT. It is empty when the condition
        /// covers all departments.
        /// </summary>
        private string aUDept;
        /// <summary>
        /// Raw SQL fragment that the caller supplies. Each block appends it just before its GROUP
        /// BY, so it has to read as a continuation of the AND conditions in front of it.
        /// </summary>
        private string m_Filter = string.Empty;

        #region 생성자, 소멸자
        
        /// <summary>
        /// Stores the inputs and prepares every SQL fragment right away. The condition's dates and
        /// filters must therefore be final before construction, because later changes to them are
        /// not picked up.
        /// </summary>
        public IncomePerMonthManager(YSRComClass.YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;

            InitDataValue();
        }

        #endregion

        #region 프로퍼티들...

        public IncomePerMonthInfoList IncomePerMonthInfoList
        {
            get { return m_IncomePerMonthInfoList; }
        }

        /// <summary>
        /// Exposes m_DataSet, which ExecuteLoad assigns as the grid's DataSource.
        /// </summary>
        public DataSet DataSet
        {
            get { return m_DataSet; }
        }

        #endregion

        /// <summary>
        /// Prepares, in order, the INI path, the DataSet and result list, the year range and the
        /// SQL fragments that LoadData concatenates. Convert.ToDateTime throws if StartDate or
        /// EndDate cannot be parsed.
        /// </summary>
        private void InitDataValue()
        {
            // Finds the last backslash in the startup path and cuts everything after it, which
            // leaves the parent folder with its trailing backslash. For example, X\Y\Z becomes
            // X\Y\ and then X\Y\windows\FStat_C.ini.
            int position = Application.StartupPath.LastIndexOf(@"\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(position + 1, Application.StartupPath.Length - position - 1);
            m_IniFile += @"windows\FStat_C.ini";

            // The result list is created after the DataSet because it takes that DataSet as an
            // argument.
            m_DataSet = new DataSet(m_DataSetName);
            m_IncomePerMonthInfoList = new IncomePerMonthInfoList(m_DataSet, m_Condi, m_IniFile);

            // Only the years are kept here. The months enter the query through the duration
            // fragments built below.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // The PostgreSQL branch filters on whole dates. The other branch filters only on the
            // month number, because each year's block already reads year-suffixed tables.
            if (YSRConnect.UsingPostgreSql)
            {
                if (aStartYear == aEndYear)
                {
                    // The range is half-open and runs from the first day of the start month to the
                    // first day of the month after the end month. A March start and a May end give
                    // JSDATE >= the first of March and < the first of June, so the whole of May is
                    // included.
                    _duration = "AND JS.JSDATE >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).ToString("yyyy-MM-01")) + " ";
                    _duration += "AND JS.JSDATE < " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.EndDate).AddMonths(1).ToString("yyyy-MM-01")) + " ";
                }
                else
                {
                    // When the years differ, the lower bound goes only into the start year's block
                    // and the upper bound only into the end year's block. Any year in between gets
                    // neither bound and is read in full.
                    _duration = "AND JS.JSDATE >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).ToString("yyyy-MM-01").ToString()) + " ";
                    _endDuration = "AND JS.JSDATE < " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.EndDate).AddMonths(1).ToString("yyyy-MM-01").ToString()) + " ";
                }
            }
            else
            {
                // The month numbers are quoted as strings and compared with MONTH(JS.JSDATE). A
                // March to May range in one year gives >= '3' and <= '5'.
                if (aStartYear == aEndYear)
                {
                    _duration = "AND MONTH(JS.JSDATE) >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
                    _duration += "AND MONTH(JS.JSDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.EndDate).Month.ToString()) + " ";
                }
                else
                {
                    // As in the PostgreSQL case, a multi-year range splits its bounds between the
                    // first year's block and the last year's block.
                    _duration = "AND MONTH(JS.JSDATE) >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
                    _endDuration = "AND MONTH(JS.JSDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.EndDate).Month.ToString()) + " ";
                }
            }

            // The enum is turned into an integer and reduced by one before it is compared with
            // JS.UDEPT. An enum value that converts to 3 therefore filters on UDEPT = 2.
            if (m_Condi.UDept != enUDept.All)
            {
                aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            }
            else
            {
                aUDept = string.Empty;
            }

            // enCli.진료과별 limits rows to JINRYOSIL values that appear as PCID in PCINFO, for the
            // YOYANGNUM of the current user's USERINFO row whose SUBJECT equals SubValue.
            if (m_Condi.Cli == enCli.진료과별)
            {
                // The fragment is spread over several Append-style additions. Every piece ends
                // with a space so that the nested SELECTs do not run together.
                aSubCondi = "AND JS.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
            }
            else if (m_Condi.Cli == enCli.진료실별)
            {
                // enCli.진료실별 compares JINRYOSIL with SubValue directly. enCli.담당의별 below does the
                // same with DOCTORUID.
                aSubCondi = "AND JS.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue) + "";
            }
            else if (m_Condi.Cli == enCli.담당의별)
            {
                aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue) + "";
            }
            else
            {
                aSubCondi = string.Empty;
            }

        }

        /// <summary>
        /// Loads the data, binds it to the grid, styles each column and then applies the saved
        /// widths. It returns the result table, or an empty DataTable with no columns when LoadData
        /// returns false. In that case the permission and width loops do nothing.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable aDt = new DataTable();
            DataTable aUrMng = new DataTable();

            // Formatting runs only after a successful load, because the grid's columns come from
            // the bound table and are addressed by the same index as the table's columns.
            if (LoadData())
            {
                // DataMember picks the result list's table out of m_DataSet by name. The binding
                // therefore expects that table to be in the DataSet under that name.
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = m_IncomePerMonthInfoList.DataTable.TableName;
                
                aDt = m_IncomePerMonthInfoList.DataTable;
                // Column permission rows for this condition. The loop below reads the COL and AUTH
                // fields of each row.
                aUrMng = YSRQueryCom.GetColumnAuth(m_Condi);
                if (aDt.Columns.Count > 0)
                {
                    // For each column the loop locks editing, copies the caption and hides the
                    // column. It then formats money columns and shows a column again only when the
                    // user has permission for it.
                    for (int i = 0; i < aDt.Columns.Count; i++)
                    {
                        DataColumn column = aDt.Columns[i];
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = column.Caption;

                        // Hidden is the default. The only things that can make a column visible
                        // again are the permission match below and the SubCkb switch.
                        m_Grid.Cols[i].Visible = false;

                        // These amount and average columns are right-aligned and shown with
                        // thousands separators and no decimals, for example 1234567 as 1,234,567.
                        if (column.ColumnName == IncomePerMonthInfoList.BILLAMT.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.BONGY.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.BONNGY.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.RECVMONEY.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.TOTJINRYOBI.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.CHUNGGU.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.CARDAMT.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.PERCHUNGGU.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.PERJINRYOBI.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.TOTPRICE.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.TOTTAXJINRYOBI.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.TAXBILL.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.TAXCARD.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }

                        // These columns become visible only when a permission row has AUTH "1" and
                        // a COL equal to the column name. Any column not in this list stays
                        // hidden. The loop stops at the first matching row.
                        if (column.ColumnName == IncomePerMonthInfoList.BILLAMT.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.BONGY.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.BONNGY.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.RECVMONEY.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.TOTJINRYOBI.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.CHUNGGU.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.CARDAMT.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.PERCHUNGGU.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.PERJINRYOBI.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.UDEPTHAN.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.CHO.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.JAE.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.PACNT.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.TOTPRICE.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.TOTTAXJINRYOBI.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.TAXBILL.ColumnName ||
                            column.ColumnName == IncomePerMonthInfoList.TAXCARD.ColumnName)
                        {
                            if (aUrMng.Rows.Count > 0)
                            {
                                for (int j = 0; j < aUrMng.Rows.Count; j++)
                                {
                                    DataRow row = aUrMng.Rows[j];
                                    if (row["AUTH"].ToString() == "1" && row["COL"].ToString() == column.ColumnName)
                                    {
                                        m_Grid.Cols[i].Visible = true;
                                        break;
                                    }
                                }
                            }
                        }

                        // The three tax columns follow SubCkb whatever the permissions say.
                        // Because this runs after each column's own visibility is set, it
                        // overrides the permission result for those three columns.
                        if (m_Condi.SubCkb == true)
                        {
                            m_Grid.Cols[IncomePerMonthInfoList.TAXBILL.ColumnName].Visible = true;
                            m_Grid.Cols[IncomePerMonthInfoList.TAXCARD.ColumnName].Visible = true;
                            m_Grid.Cols[IncomePerMonthInfoList.TOTTAXJINRYOBI.ColumnName].Visible = true;
                        }
                        else
                        {
                            m_Grid.Cols[IncomePerMonthInfoList.TAXBILL.ColumnName].Visible = false;
                            m_Grid.Cols[IncomePerMonthInfoList.TAXCARD.ColumnName].Visible = false;
                            m_Grid.Cols[IncomePerMonthInfoList.TOTTAXJINRYOBI.ColumnName].Visible = false;
                        }
                    }
                }
            }
            // Column widths are saved in the INI file as one space-separated list of integers. The
            // list is consumed from the left, one column at a time.
            string aValue = string.Empty;
            int aWidth = 0;
            StringBuilder sb = new StringBuilder(512);
            // Reads the key "<StatId>_WIDTH" from the OneGrid section. If the key is missing, the
            // default "NoData" is returned, and then the widths are left untouched.
            CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sb, 512, m_IniFile);
            aValue = sb.ToString();
            if (aValue != "NoData" && aValue.Trim() != string.Empty)
            {
                // With "80 120 90", column 0 gets 80 and column 1 gets 120. Once only "90" is
                // left, no space is found, so that column and every later column get 90.
                for (int ic = 0; ic < aDt.Columns.Count; ic++)
                {
                    try
                    {
                        // Up to the next space is the current column's width. Remove followed by
                        // Trim drops that token and the separating spaces, so the next token
                        // starts at position 0.
                        int aEnd = aValue.IndexOf(" ", 0, aValue.Length);
                        if (aEnd != -1)
                        {
                            aWidth = Convert.ToInt32(aValue.Substring(0, aEnd));
                            aValue = aValue.Remove(0, aEnd).Trim();
                        }
                        else
                        {
                            aWidth = Convert.ToInt32(aValue);
                        }

                        // An exception from parsing or from setting the width is swallowed in the
                        // catch below, so that column keeps its current width.
                        m_Grid.Cols[ic].Width = aWidth;
                    }
                    catch
                    {
                    }
                }
            }
            
            // The label column is highlighted and centred by name. This happens even when the load
            // failed.
            m_Grid.Cols[IncomePerMonthInfoList.UDEPTHAN.ColumnName].Style.BackColor = Color.LemonChiffon;
            m_Grid.Cols[IncomePerMonthInfoList.UDEPTHAN.ColumnName].TextAlign = TextAlignEnum.CenterCenter;


            return aDt;
        }

        # region 로드데이터...

        /// <summary>
        /// Builds one SQL statement covering every year in the range and hands it to CombineQuery.
        /// It returns false only when m_DataSet is null. Each year's block reads tables whose names
        /// end in that year, such as JSO, TSUNABO, TSUNABI and CASHRECEIPT followed by the year.
        /// </summary>
        private bool LoadData()
        {
            StringBuilder query = new StringBuilder();

            // The StringBuilder gathers all the years' blocks, so the statement is sent to the
            // database only once.
            if (m_DataSet != null)
            {
                // The loop covers aStartYear to aEndYear inclusive. For example, 2 years apart
                // gives 3 blocks joined by UNION ALL.
                for (int a = aStartYear; a < aEndYear + 1; a++)
                {
                    #region 입원 쿼리...
                    // OutIn All emits two SELECTs joined by UNION ALL. The first reads the
                    // JSO/TSUNABO tables joined on WNO, and the second reads ADM/TSUNABI joined on
                    // ADMNO.
                    if (m_Condi.OutIn == enOutIn.All)
                    {
                        if (m_Condi.SubCkb == true)
                        {
                            // Every SELECT arm in this method produces the same 14 columns in the
                            // same order, from UDEPT to TAXCARD. UNION ALL needs this, and
                            // CombineQuery reads the columns by these names.
                            query.Append("SELECT ");
                            query.Append("JS.UDEPT, ");
                            query.Append("GetUDeptToHan(JS.UDEPT) AS UDEPTHAN, ");
                        }
                        else
                        {
                            query.Append("SELECT ");
                            query.Append("JS.UDEPT, ");
                            query.Append("GetUDeptToHan(JS.UDEPT) AS UDEPTHAN, ");
                        }

                        // CNTCHOJAE counts the joined rows in each group. CombineQuery adds it to
                        // CHO or JAE depending on CHOJAE.
                        query.Append("JS.CHOJAE, ");
                        query.Append("COUNT(JS.CHOJAE) AS CNTCHOJAE, ");
                        // With SubCkb set, RECVMONEY also includes TAX.RECVMONEY, and the tax
                        // columns are summed from the TAX subquery. Without SubCkb the tax columns
                        // are literal zeros, which keeps the column count the same.
                        if (m_Condi.SubCkb == true)
                        {
                            query.Append("SUM(T.TOTJINRYOBI) AS TOTJINRYOBI, ");
                            query.Append("SUM(T.CHUNGGU) AS CHUNGGU, ");
                            query.Append("SUM(T.RECVMONEY + coalesce(TAX.RECVMONEY,0) + T.ALRDRCPT) AS RECVMONEY, ");
                            query.Append("SUM(T.BONGY) AS BONGY, ");
                            query.Append("SUM(T.BONNGY) AS BONNGY, ");
                            query.Append("SUM(S.BILL) AS BILL, ");
                            query.Append("SUM(S.CARD) AS CARD, ");
                            query.Append("SUM(coalesce(TAX.RECVMONEY, 0)) AS TOTTAXJINRYOBI,");
                            query.Append("SUM(coalesce(TAX.BILL + TAX.BANK, 0)) AS TAXBILL,");
                            query.Append("SUM(coalesce(TAX.CARD, 0)) AS TAXCARD ");
                        }
                        else
                        {
                            // Here BILL and CARD are taken from S without aggregation. That is why
                            // the GROUP BY for this arm lists S.WNO, S.BILL and S.CARD.
                            query.Append("SUM(T.TOTJINRYOBI) AS TOTJINRYOBI, ");
                            query.Append("SUM(T.CHUNGGU) AS CHUNGGU, ");
                            query.Append("SUM(T.RECVMONEY + T.ALRDRCPT) AS RECVMONEY, ");
                            query.Append("SUM(T.BONGY) AS BONGY, ");
                            query.Append("SUM(T.BONNGY) AS BONNGY, ");
                            query.Append("S.BILL, ");
                            query.Append("S.CARD, ");
                            query.Append("0 AS TOTTAXJINRYOBI,");
                            query.Append("0 AS TAXBILL, ");
                            query.Append("0 AS TAXCARD ");
                        }
                        
                        query.Append("FROM ");
                        // The year is appended straight into the table names, so each block reads
                        // only that year's tables.
                        query.Append("JSO" + a + " JS ");
                        query.Append("INNER JOIN TSUNABO" + a + " T ");
                        query.Append("ON JS.WNO = T.WNO ");

                        // S sums active INCOMEO amounts for each WNO in that year's BILLO rows.
                        // PAYMETHOD '1' and '5' go to BILL, and '2' and '9' go to CARD. Because it
                        // is a LEFT JOIN, BILL and CARD can be null, which CombineQuery checks
                        // for.
                        query.Append("LEFT OUTER JOIN ( ");
                        query.Append("             SELECT BI.WNO, ");
                        query.Append("                    SUM(CASE WHEN (IO.PAYMETHOD in ('1','5')) THEN IO.AMOUNT ELSE 0 END) AS BILL,");
                        query.Append("                    SUM(CASE WHEN (IO.PAYMETHOD in ('2','9')) THEN IO.AMOUNT ELSE 0 END) AS CARD");
                        query.Append("               FROM DBA.BILLO BI ");
                        query.Append("                    LEFT JOIN DBA.INCOMEO IO ");
                        query.Append("                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ");
                        query.Append("              WHERE BI.ATTACHEDYEAR = " + a);
                        query.Append("                AND IO.ACTIVE = 1 ");
                        query.Append("              GROUP BY BI.WNO ");
                        query.Append(") S ");
                        query.Append("ON T.WNO = S.WNO ");

                        // The TAX subquery is joined only when SubCkb is set. It sums PAYMETHOD
                        // '6', '7', '8' and '11' into RECVMONEY, and splits them into '6' for
                        // BILL, '7' and '11' for CARD, and '8' for BANK.
                        if (m_Condi.SubCkb == true)
                        {
                            query.Append(" LEFT OUTER JOIN ( ");
                            query.Append("             SELECT BI.WNO, ");
                            query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('6','7','8','11')) THEN IO.AMOUNT ELSE 0 END) AS RECVMONEY,");
                            query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('6')) THEN IO.AMOUNT ELSE 0 END) AS BILL,");
                            query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('7','11')) THEN IO.AMOUNT ELSE 0 END) AS CARD,");
                            query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('8')) THEN IO.AMOUNT ELSE 0 END) AS BANK ");
                            query.Append("             FROM DBA.BILLO BI ");
                            query.Append("                     LEFT JOIN DBA.INCOMEO IO ");
                            query.Append("                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ");
                            query.Append("             WHERE BI.ATTACHEDYEAR = " + a);
                            query.Append("                 AND IO.ACTIVE = 1 ");
                            query.Append("             GROUP BY BI.WNO ");
                            query.Append("             ) TAX ON JS.WNO = TAX.WNO ");

                            // CASHRECEIPT rows are joined on WNO with GUBUN = 1 and ISTAX = 1.
                            // None of their columns is selected.
                            query.Append("LEFT OUTER JOIN CASHRECEIPT" + a + " H ");
                            query.Append("ON TAX.WNO = H.WNO ");
                            query.Append("AND GUBUN = 1 ");
                            query.Append("AND H.ISTAX = 1 ");
                        }
                        
                        // Limits rows to doctors whose YOYANGNUM equals that of the current user
                        // in USERINFO.
                        query.Append("WHERE ");
                        query.Append("JS.DOCTORUID IN ( ");
                        query.Append("SELECT ");
                        query.Append("USERID ");
                        query.Append("FROM ");
                        query.Append("USERINFO ");
                        query.Append("WHERE ");
                        query.Append("YOYANGNUM = ( ");
                        query.Append("SELECT ");
                        query.Append("YOYANGNUM ");
                        query.Append("FROM ");
                        query.Append("USERINFO ");
                        query.Append("WHERE ");
                        query.Append("USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ");
                        query.Append(") ");
                        query.Append(") ");

                        // The start year's block takes _duration and the end year's block takes
                        // _endDuration. A year strictly between them gets no date condition. When
                        // the start and end years are the same, only the first branch can run.
                        if (a == aStartYear)
                        {
                            query.Append(_duration);
                        }
                        else if (a == aEndYear)
                        {
                            query.Append(_endDuration);
                        }

                        // The sub-condition, department and caller filter come after the date
                        // fragment. Every one of these fragments begins with AND.
                        query.Append(aSubCondi);
                        query.Append(aUDept);
                        query.Append(m_Filter);

                        // Grouping by S.WNO can return several rows for the same UDEPT and CHOJAE.
                        // CombineQuery adds them all into the same summary row, so the totals are
                        // not affected.
                        query.Append("GROUP BY JS.UDEPT, JS.CHOJAE, S.WNO, S.BILL, S.CARD ");
                        // Joins the outpatient arm to the admission arm of the same year. The
                        // year-level UNION ALL is added at the end of the loop.
                        query.Append("UNION ALL ");


                        // The admission arm reads ADM joined to that year's TSUNABI. It has no
                        // total-fee column in its source, so TOTJINRYOBI is computed as CHUNGGU
                        // plus BONGY.
                        if (m_Condi.SubCkb == true)
                        {
                            query.Append("SELECT ");
                            query.Append("A.UDEPT, ");
                            query.Append("GetUDeptToHan(A.UDEPT) AS UDEPTHAN, ");
                        }
                        else
                        {
                            query.Append("SELECT ");
                            query.Append("A.UDEPT, ");
                            query.Append("GetUDeptToHan(A.UDEPT) AS UDEPTHAN, ");
                        }

                        query.Append("A.CHOJAE, ");
                        query.Append("COUNT(A.CHOJAE) AS CNTCHOJAE, ");
                        if (m_Condi.SubCkb == true)
                        {
                            // Casting to bigint before summing lets large totals be held without
                            // overflowing the source column type.
                            query.Append("SUM(cast(T.CHUNGGU as bigint) + cast(T.BONGY as bigint)) AS TOTJINRYOBI, ");
                            query.Append("SUM(cast(T.CHUNGGU as bigint)) AS CHUNGGU, ");
                            query.Append("SUM(cast(T.RECVMONEY as bigint) + cast(coalesce(TAX.RECVMONEY,0) as BIGINT)) AS RECVMONEY, ");
                            query.Append("SUM(cast(T.BONGY as bigint)) AS BONGY, ");
                            query.Append("SUM(cast(T.BONNGY as bigint)) AS BONNGY, ");
                            query.Append("SUM(cast(C.BILLSNP as bigint)) AS BILL, ");
                            query.Append("SUM(cast(C.CARDSNP as bigint)) AS CARD, ");
                            query.Append("SUM(coalesce(TAX.RECVMONEY, 0)) AS TOTTAXJINRYOBI,");
                            query.Append("SUM(coalesce(TAX.BILL + TAX.BANK, 0)) AS TAXBILL,");
                            query.Append("SUM(coalesce(TAX.CARD, 0)) AS TAXCARD ");
                        }
                        else
                        {
                            query.Append("SUM(T.CHUNGGU + T.BONGY) AS TOTJINRYOBI, ");
                            query.Append("SUM(T.CHUNGGU) AS CHUNGGU, ");
                            query.Append("SUM(T.RECVMONEY) AS RECVMONEY, ");
                            query.Append("SUM(T.BONGY) AS BONGY, ");
                            query.Append("SUM(T.BONNGY) AS BONNGY, ");
                            query.Append("SUM(C.BILLSNP) AS BILL, ");
                            query.Append("SUM(C.CARDSNP) AS CARD, ");
                            query.Append("0 AS TOTTAXJINRYOBI,");
                            query.Append("0 AS TAXBILL, ");
                            query.Append("0 AS TAXCARD ");
                        }
                        query.Append("FROM ");
                        query.Append("ADM A ");

                        // ADM is not year-suffixed. Only the TSUNABI table carries the year.
                        query.Append("INNER JOIN TSUNABI" + a + " T ");
                        query.Append("ON A.ADMNO = T.ADMNO ");

                        // C sums BILLI/INCOMEI payments for each ADMNO and PAYDATE. It uses the
                        // same PAYMETHOD split as S, so BILLSNP and CARDSNP feed the BILL and CARD
                        // columns.
                        query.Append("LEFT OUTER JOIN ( ");
                        query.Append("             SELECT BI.ADMNO, BI.PAYDATE,");
                        query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('1','5')) THEN IO.AMOUNT ELSE 0 END) AS BILLSNP,");
                        query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('2','9')) THEN IO.AMOUNT ELSE 0 END) AS CARDSNP ");
                        query.Append("             FROM DBA.BILLI BI ");
                        query.Append("                     LEFT JOIN DBA.INCOMEI IO ");
                        query.Append("                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ");
                        query.Append("             WHERE BI.ATTACHEDYEAR = " + a);
                        query.Append("                 AND IO.ACTIVE = 1 ");
                        query.Append("             GROUP BY  BI.ADMNO, BI.PAYDATE ");
                        query.Append(") C ");
                        query.Append("ON T.ADMNO = C.ADMNO ");
                        // Matching on PAYDATE as well as ADMNO ties each payment total to its own
                        // TSUNABI row, rather than spreading it over every row of the admission.
                        query.Append("AND C.PAYDATE = T.PAYDATE ");

                        // The TAX subquery for admissions is grouped by ADMNO only and joined on
                        // T.ADMNO. Its sums are therefore added once for every TSUNABI row of that
                        // admission.
                        if (m_Condi.SubCkb == true)
                        {
                            query.Append(" LEFT OUTER JOIN ( ");
                            query.Append("             SELECT BI.ADMNO, ");
                            query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('6','7','8','11')) THEN IO.AMOUNT ELSE 0 END) AS RECVMONEY,");
                            query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('6')) THEN IO.AMOUNT ELSE 0 END) AS BILL,");
                            query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('7','11')) THEN IO.AMOUNT ELSE 0 END) AS CARD,");
                            query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('8')) THEN IO.AMOUNT ELSE 0 END) AS BANK ");
                            query.Append("             FROM DBA.BILLI BI ");
                            query.Append("                     LEFT JOIN DBA.INCOMEI IO ");
                            query.Append("                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ");
                            query.Append("             WHERE BI.ATTACHEDYEAR = " + a);
                            query.Append("                 AND IO.ACTIVE = 1 ");
                            query.Append("             GROUP BY  BI.ADMNO ");
                            query.Append("             ) TAX ON T.ADMNO = TAX.ADMNO ");

                            // For admissions the cash receipt's WNO is matched against T.ADMNO.
                            query.Append("LEFT OUTER JOIN CASHRECEIPT" + a + " H ");
                            query.Append("ON T.ADMNO = H.WNO ");
                            query.Append("AND GUBUN = 1 ");
                            query.Append("AND H.ISTAX = 1 ");
                        }

                        query.Append("WHERE ");
                        query.Append("A.DOCTORUID IN ( ");
                        query.Append("SELECT ");
                        query.Append("USERID ");
                        query.Append("FROM ");
                        query.Append("USERINFO ");
                        query.Append("WHERE ");
                        query.Append("YOYANGNUM = ( ");
                        query.Append("SELECT ");
                        query.Append("YOYANGNUM ");
                        query.Append("FROM ");
                        query.Append("USERINFO ");
                        query.Append("WHERE ");
                        query.Append("USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ");
                        query.Append(") ");
                        query.Append(") ");

                        // The same date fragments are reused with JS.JSDATE replaced by T.PAYDATE,
                        // so admission rows are filtered by payment date.
                        if (a == aStartYear)
                        {
                            query.Append(_duration.Replace("JS.JSDATE", "T.PAYDATE"));
                        }
                        else if (a == aEndYear)
                        {
                            query.Append(_endDuration.Replace("JS.JSDATE", "T.PAYDATE"));
                        }

                        // Replace swaps every "JS" in the fragment for "A", so JS.UDEPT,
                        // JS.JINRYOSIL and JS.DOCTORUID refer to the ADM alias.
                        query.Append(aSubCondi.Replace("JS", "A"));
                        query.Append(aUDept.Replace("JS", "A"));
                        query.Append(m_Filter);

                        // The admission arm selects no unaggregated S columns, so it groups only
                        // by UDEPT and CHOJAE.
                        query.Append("GROUP BY A.UDEPT, A.CHOJAE ");
                    }
                    #endregion


                    #region 외래 쿼리...

                    else if (m_Condi.OutIn == enOutIn.In)
                    {
                        // OutIn In emits only the admission arm. It matches the second half of the
                        // All branch, except that BONNGY is coalesced to 0 in the SubCkb case.
                        if (m_Condi.SubCkb == true)
                        {
                            query.Append("SELECT ");
                            query.Append("A.UDEPT, ");
                            query.Append("GetUDeptToHan(A.UDEPT) AS UDEPTHAN, ");
                        }
                        else
                        {
                            query.Append("SELECT ");
                            query.Append("A.UDEPT, ");
                            query.Append("GetUDeptToHan(A.UDEPT) AS UDEPTHAN, ");
                        }

                        query.Append("A.CHOJAE, ");
                        query.Append("COUNT(A.CHOJAE) AS CNTCHOJAE, ");
                        if (m_Condi.SubCkb == true)
                        {
                            query.Append("SUM(cast(T.CHUNGGU as bigint) + cast(T.BONGY as bigint)) AS TOTJINRYOBI, ");
                            query.Append("SUM(cast(T.CHUNGGU as bigint)) AS CHUNGGU, ");
                            query.Append("SUM(cast(T.RECVMONEY as bigint) + cast(coalesce(TAX.RECVMONEY,0) as BIGINT)) AS RECVMONEY, ");
                            query.Append("SUM(cast(T.BONGY as bigint)) AS BONGY, ");
                            query.Append("SUM(cast(coalesce(T.BONNGY,0) as BIGINT)) AS BONNGY, ");
                            query.Append("SUM(cast(C.BILLSNP as bigint)) AS BILL, ");
                            query.Append("SUM(cast(C.CARDSNP as bigint)) AS CARD, ");
                            query.Append("SUM(coalesce(TAX.RECVMONEY, 0)) AS TOTTAXJINRYOBI,");
                            query.Append("SUM(coalesce(TAX.BILL + TAX.BANK, 0)) AS TAXBILL,");
                            query.Append("SUM(coalesce(TAX.CARD, 0)) AS TAXCARD ");
                        }
                        else
                        {
                            query.Append("SUM(T.CHUNGGU + T.BONGY) AS TOTJINRYOBI, ");
                            query.Append("SUM(T.CHUNGGU) AS CHUNGGU, ");
                            query.Append("SUM(T.RECVMONEY) AS RECVMONEY, ");
                            query.Append("SUM(T.BONGY) AS BONGY, ");
                            query.Append("SUM(T.BONNGY) AS BONNGY, ");
                            query.Append("SUM(C.BILLSNP) AS BILL, ");
                            query.Append("SUM(C.CARDSNP) AS CARD, ");
                            query.Append("0 AS TOTTAXJINRYOBI,");
                            query.Append("0 AS TAXBILL, ");
                            query.Append("0 AS TAXCARD ");
                        }
                        query.Append("FROM ");
                        query.Append("ADM A ");
                        query.Append("INNER JOIN TSUNABI" + a + " T ");
                        query.Append("ON A.ADMNO = T.ADMNO ");

                        query.Append("LEFT OUTER JOIN ( ");
                        query.Append("             SELECT BI.ADMNO, BI.PAYDATE,");
                        query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('1','5')) THEN IO.AMOUNT ELSE 0 END) AS BILLSNP,");
                        query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('2','9')) THEN IO.AMOUNT ELSE 0 END) AS CARDSNP ");
                        query.Append("             FROM DBA.BILLI BI ");
                        query.Append("                     LEFT JOIN DBA.INCOMEI IO ");
                        query.Append("                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ");
                        query.Append("             WHERE BI.ATTACHEDYEAR = " + a);
                        query.Append("                 AND IO.ACTIVE = 1 ");
                        query.Append("             GROUP BY BI.ADMNO, BI.PAYDATE ");
                        query.Append(") C ");
                        query.Append("ON T.ADMNO = C.ADMNO ");
                        query.Append("AND C.PAYDATE = T.PAYDATE ");

                        if (m_Condi.SubCkb == true)
                        {
                            query.Append(" LEFT OUTER JOIN ( ");
                            query.Append("             SELECT BI.ADMNO,");
                            query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('6','7','8','11')) THEN IO.AMOUNT ELSE 0 END) AS RECVMONEY,");
                            query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('6')) THEN IO.AMOUNT ELSE 0 END) AS BILL,");
                            query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('7','11')) THEN IO.AMOUNT ELSE 0 END) AS CARD,");
                            query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('8')) THEN IO.AMOUNT ELSE 0 END) AS BANK ");
                            query.Append("             FROM DBA.BILLI BI ");
                            query.Append("                     LEFT JOIN DBA.INCOMEI IO ");
                            query.Append("                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ");
                            query.Append("             WHERE BI.ATTACHEDYEAR = " + a);
                            query.Append("                 AND IO.ACTIVE = 1 ");
                            query.Append("             GROUP BY BI.ADMNO ");
                            query.Append("             ) TAX ON T.ADMNO = TAX.ADMNO ");

                            query.Append("LEFT OUTER JOIN CASHRECEIPT" + a + " H ");
                            query.Append("ON T.ADMNO = H.WNO ");
                            query.Append("AND GUBUN = 1 ");
                            query.Append("AND H.ISTAX = 1 ");
                        }

                        query.Append("WHERE ");
                        query.Append("A.DOCTORUID IN ( ");
                        query.Append("SELECT ");
                        query.Append("USERID ");
                        query.Append("FROM ");
                        query.Append("USERINFO ");
                        query.Append("WHERE ");
                        query.Append("YOYANGNUM = ( ");
                        query.Append("SELECT ");
                        query.Append("YOYANGNUM ");
                        query.Append("FROM ");
                        query.Append("USERINFO ");
                        query.Append("WHERE ");
                        query.Append("USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ");
                        query.Append(") ");
                        query.Append(") ");

                        // The date fragment is moved to T.PAYDATE here as well, and the same year
                        // rules apply as in the All branch.
                        if (a == aStartYear)
                        {
                            query.Append(_duration.Replace("JS.JSDATE", "T.PAYDATE"));
                        }
                        else if (a == aEndYear)
                        {
                            query.Append(_endDuration.Replace("JS.JSDATE", "T.PAYDATE"));
                        }

                        query.Append(aSubCondi.Replace("JS", "A"));
                        query.Append(aUDept.Replace("JS", "A"));
                        query.Append(m_Filter);

                        query.Append("GROUP BY A.UDEPT, A.CHOJAE ");
                    }
                    #endregion

                    #region 종합 쿼리...
                    else
                    {
                        // Any other OutIn value emits only the outpatient arm. It matches the
                        // first half of the All branch.
                        if (m_Condi.SubCkb == true)
                        {
                            query.Append("SELECT ");
                            query.Append("JS.UDEPT, ");
                            query.Append("GetUDeptToHan(JS.UDEPT) AS UDEPTHAN, ");
                        }
                        else
                        {
                            query.Append("SELECT ");
                            query.Append("JS.UDEPT, ");
                            query.Append("GetUDeptToHan(JS.UDEPT) AS UDEPTHAN, ");
                        }

                        query.Append("JS.CHOJAE, ");
                        query.Append("COUNT(JS.CHOJAE) AS CNTCHOJAE, ");
                        if (m_Condi.SubCkb == true)
                        {
                            query.Append("SUM(T.TOTJINRYOBI) AS TOTJINRYOBI, ");
                            query.Append("SUM(T.CHUNGGU) AS CHUNGGU, ");
                            query.Append("SUM(T.RECVMONEY + coalesce(TAX.RECVMONEY,0) + T.ALRDRCPT) AS RECVMONEY, ");
                            query.Append("SUM(T.BONGY) AS BONGY, ");
                            query.Append("SUM(T.BONNGY) AS BONNGY, ");
                            query.Append("SUM(S.BILL) AS BILL, ");
                            query.Append("SUM(S.CARD) AS CARD, ");
                            query.Append("SUM(coalesce(TAX.RECVMONEY, 0)) AS TOTTAXJINRYOBI,");
                            query.Append("SUM(coalesce(TAX.BILL + TAX.BANK, 0)) AS TAXBILL,");
                            query.Append("SUM(coalesce(TAX.CARD, 0)) AS TAXCARD ");
                        }
                        else
                        {
                            query.Append("SUM(T.TOTJINRYOBI) AS TOTJINRYOBI, ");
                            query.Append("SUM(T.CHUNGGU) AS CHUNGGU, ");
                            query.Append("SUM(T.RECVMONEY + T.ALRDRCPT) AS RECVMONEY, ");
                            query.Append("SUM(T.BONGY) AS BONGY, ");
                            query.Append("SUM(T.BONNGY) AS BONNGY, ");
                            query.Append("S.BILL, ");
                            query.Append("S.CARD, ");
                            query.Append("0 AS TOTTAXJINRYOBI,");
                            query.Append("0 AS TAXBILL,");
                            query.Append("0 AS TAXCARD ");
                        }
                        query.Append("FROM ");
                        query.Append("JSO" + a + " JS ");
                        query.Append("INNER JOIN TSUNABO" + a + " T ");
                        query.Append("ON JS.WNO = T.WNO ");
                        query.Append("LEFT OUTER JOIN ( ");
                        query.Append("             SELECT BI.WNO, ");
                        query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('1','5')) THEN IO.AMOUNT ELSE 0 END) AS BILL,");
                        query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('2','9')) THEN IO.AMOUNT ELSE 0 END) AS CARD ");
                        query.Append("             FROM DBA.BILLO BI ");
                        query.Append("                     LEFT JOIN DBA.INCOMEO IO ");
                        query.Append("                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ");
                        query.Append("             WHERE BI.ATTACHEDYEAR = " + a);
                        query.Append("                 AND IO.ACTIVE = 1 ");
                        query.Append("             GROUP BY BI.WNO ");
                        query.Append(") S ");
                        query.Append("ON T.WNO = S.WNO ");

                        if (m_Condi.SubCkb == true)
                        {
                            query.Append(" LEFT OUTER JOIN ( ");
                            query.Append("             SELECT BI.WNO, ");
                            query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('6','7','8','11')) THEN IO.AMOUNT ELSE 0 END) AS RECVMONEY,");
                            query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('6')) THEN IO.AMOUNT ELSE 0 END) AS BILL,");
                            query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('7','11')) THEN IO.AMOUNT ELSE 0 END) AS CARD,");
                            query.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('8')) THEN IO.AMOUNT ELSE 0 END) AS BANK ");
                            query.Append("             FROM DBA.BILLO BI ");
                            query.Append("                     LEFT JOIN DBA.INCOMEO IO ");
                            query.Append("                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ");
                            query.Append("             WHERE BI.ATTACHEDYEAR = " + a);
                            query.Append("                 AND IO.ACTIVE = 1 ");
                            query.Append("             GROUP BY BI.WNO ");
                            query.Append("             ) TAX ON JS.WNO = TAX.WNO ");

                            query.Append("LEFT OUTER JOIN CASHRECEIPT" + a + " H ");
                            query.Append("ON TAX.WNO = H.WNO ");
                            query.Append("AND GUBUN = 1 ");
                            query.Append("AND H.ISTAX = 1 ");
                        }

                        query.Append("WHERE ");
                        query.Append("JS.DOCTORUID IN ( ");
                        query.Append("SELECT ");
                        query.Append("USERID ");
                        query.Append("FROM ");
                        query.Append("USERINFO ");
                        query.Append("WHERE ");
                        query.Append("YOYANGNUM = ( ");
                        query.Append("SELECT ");
                        query.Append("YOYANGNUM ");
                        query.Append("FROM ");
                        query.Append("USERINFO ");
                        query.Append("WHERE ");
                        query.Append("USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ");
                        query.Append(") ");
                        query.Append(") ");

                        if (a == aStartYear)
                        {
                            query.Append(_duration);
                        }
                        else if (a == aEndYear)
                        {
                            query.Append(_endDuration);
                        }

                        query.Append(aSubCondi);
                        query.Append(aUDept);
                        query.Append(m_Filter);

                        // Same grouping as the outpatient arm above, including the S columns that
                        // are selected without aggregation.
                        query.Append("GROUP BY JS.UDEPT, JS.CHOJAE, S.WNO, S.BILL, S.CARD ");
                    }

                    #endregion

                    // UNION ALL goes only between year blocks, so the last year's block is
                    // followed directly by ORDER BY.
                    if (a < aEndYear)
                    {
                        query.Append("UNION ALL ");
                    }
                }

                // ORDER BY 1 applies to the whole union and sorts by the first selected column,
                // UDEPT.
                query.Append("ORDER BY 1 ");

                // Clearing both the DataSet and the list's table means that rows from an earlier
                // load do not survive. SetDataRow adds the nine rows again from scratch.
                m_DataSet.Clear();
                m_IncomePerMonthInfoList.DataTable.Clear();

                // CombineQuery rebuilds the summary rows and fills them from the query result.
                CombineQuery(query.ToString());

                // Captions are set only after the rows are filled, and ExecuteLoad then copies
                // them to the grid.
                if (m_IncomePerMonthInfoList.Count >= 0)
                {
                    m_IncomePerMonthInfoList.SetColsCaption();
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



        #region 실제 데이터 로드하는 부분

        /// <summary>
        /// Runs the query and adds each result row into two summary rows: the row at the result's
        /// UDEPT index and the total row at index 8. Every value is kept as a string, and each
        /// addition converts it to a number and back.
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            // The nine zeroed rows must exist before any addition, because GetItem is called with
            // indexes 0 to 8.
            SetDataRow();

            int aIndex = 0;
            // One result row comes back for each group in each year block, and rows for the same
            // UDEPT and CHOJAE from different years or arms are summed here.
            DataTable aDt = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            UBDataRowInfo aRowInfo;

            for (int i = 0; i < aDt.Rows.Count; i++)
            {
                DataRow row = aDt.Rows[i];

                #region 행 데이터의 직종에 따라 각 행 Total 계산 ...

                // Pass 0 adds into the row for the result's department, and pass 1 adds the same
                // values into the total row. The total row therefore always equals the sum of all
                // the department rows.
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                    {
                        aIndex = Convert.ToInt32(row["UDEPT"]);
                    }
                    else
                    {
                        // Index 8 is the last row that SetDataRow adds.
                        aIndex = 8;   // 항상 합계에 계산
                    }

                    // The UDEPT value is used directly as the index, so it is expected to fall
                    // between 0 and 7, matching the order of the labels in SetDataRow.
                    aRowInfo = m_IncomePerMonthInfoList.GetItem(aIndex);

                    aRowInfo.SetValue(IncomePerMonthInfoList.TOTJINRYOBI, Convert.ToString(Convert.ToDouble(aRowInfo.GetValue(IncomePerMonthInfoList.TOTJINRYOBI))
                                                                                             + Convert.ToDouble(row["TOTJINRYOBI"])));

                    aRowInfo.SetValue(IncomePerMonthInfoList.CHUNGGU, Convert.ToString(Convert.ToDouble(aRowInfo.GetValue(IncomePerMonthInfoList.CHUNGGU))
                                                                                           + Convert.ToDouble(row["CHUNGGU"])));

                    aRowInfo.SetValue(IncomePerMonthInfoList.RECVMONEY, Convert.ToString(Convert.ToDouble(aRowInfo.GetValue(IncomePerMonthInfoList.RECVMONEY))
                                                                                           + Convert.ToDouble(row["RECVMONEY"])));

                    aRowInfo.SetValue(IncomePerMonthInfoList.BONGY, Convert.ToString(Convert.ToDouble(aRowInfo.GetValue(IncomePerMonthInfoList.BONGY))
                                                                                       + Convert.ToDouble(row["BONGY"])));

                    aRowInfo.SetValue(IncomePerMonthInfoList.BONNGY, Convert.ToString(Convert.ToDouble(aRowInfo.GetValue(IncomePerMonthInfoList.BONNGY))
                                                                                       + Convert.ToDouble(row["BONNGY"])));

                    // TOTPRICE is worked out before TOTTAXJINRYOBI is updated further down, so
                    // this row's TOTTAXJINRYOBI is added separately. The result is updated
                    // TOTJINRYOBI plus updated BONNGY plus the full tax total including this row.
                    aRowInfo.SetValue(IncomePerMonthInfoList.TOTPRICE, Convert.ToString(Convert.ToDouble(aRowInfo.GetValue(IncomePerMonthInfoList.TOTJINRYOBI))
                                                                                         + Convert.ToDouble(aRowInfo.GetValue(IncomePerMonthInfoList.BONNGY))
                                                                                         + Convert.ToDouble(aRowInfo.GetValue(IncomePerMonthInfoList.TOTTAXJINRYOBI))
                                                                                         + Convert.ToDouble(row["TOTTAXJINRYOBI"])));

                    // BILL and CARD come from LEFT JOINs and can be DBNull, whose ToString is
                    // empty. Such rows are skipped rather than converted.
                    if (row["BILL"].ToString() != string.Empty)
                    {
                        aRowInfo.SetValue(IncomePerMonthInfoList.BILLAMT, Convert.ToString(Convert.ToDouble(aRowInfo.GetValue(IncomePerMonthInfoList.BILLAMT))
                                                                                            + Convert.ToDouble(row["BILL"])));
                    }

                    if (row["CARD"].ToString() != string.Empty)
                    {
                        aRowInfo.SetValue(IncomePerMonthInfoList.CARDAMT, Convert.ToString(Convert.ToDouble(aRowInfo.GetValue(IncomePerMonthInfoList.CARDAMT))
                                                                                            + Convert.ToDouble(row["CARD"])));
                    }

                    // CHOJAE "1" counts go into CHO and all other values go into JAE. PACNT gets
                    // the count either way, so PACNT always equals CHO plus JAE.
                    if (row["CHOJAE"].ToString() == "1")
                    {
                        aRowInfo.SetValue(IncomePerMonthInfoList.CHO, Convert.ToString(Convert.ToInt32(aRowInfo.GetValue(IncomePerMonthInfoList.CHO))
                                                                                        + Convert.ToInt32(row["CNTCHOJAE"])));

                        aRowInfo.SetValue(IncomePerMonthInfoList.PACNT, Convert.ToString(Convert.ToInt32(aRowInfo.GetValue(IncomePerMonthInfoList.PACNT))
                                                                                          + Convert.ToInt32(row["CNTCHOJAE"])));

                    }
                    else
                    {
                        aRowInfo.SetValue(IncomePerMonthInfoList.JAE, Convert.ToString(Convert.ToInt32(aRowInfo.GetValue(IncomePerMonthInfoList.JAE))
                                                                                        + Convert.ToInt32(row["CNTCHOJAE"])));

                        aRowInfo.SetValue(IncomePerMonthInfoList.PACNT, Convert.ToString(Convert.ToInt32(aRowInfo.GetValue(IncomePerMonthInfoList.PACNT))
                                                                                          + Convert.ToInt32(row["CNTCHOJAE"])));
                    }

                    // The averages are recomputed from the running totals after each row, so the
                    // last row processed leaves the average over all rows. For example,
                    // TOTJINRYOBI 150000 with PACNT 4 gives 37500. The result is passed through
                    // UBMath.MRound with arguments 1 and 0.
                    double aPerJinryobi = 0;
                    double aPerChunggu = 0;
                    aPerJinryobi = Convert.ToDouble(aRowInfo.GetValue(IncomePerMonthInfoList.TOTJINRYOBI)) / Convert.ToDouble(aRowInfo.GetValue(IncomePerMonthInfoList.PACNT));
                    aPerChunggu = Convert.ToDouble(aRowInfo.GetValue(IncomePerMonthInfoList.CHUNGGU)) / Convert.ToDouble(aRowInfo.GetValue(IncomePerMonthInfoList.PACNT));

                    aRowInfo.SetValue(IncomePerMonthInfoList.PERJINRYOBI, Convert.ToString(UBMath.MRound(aPerJinryobi, 1, 0)));
                    aRowInfo.SetValue(IncomePerMonthInfoList.PERCHUNGGU, Convert.ToString(UBMath.MRound(aPerChunggu, 1, 0)));

                    // TAXBILL and TAXCARD are the SubCkb tax sums, or zeros when the query emitted
                    // literal 0 columns.
                    aRowInfo.SetValue(IncomePerMonthInfoList.TOTTAXJINRYOBI, Convert.ToString(Convert.ToDouble(aRowInfo.GetValue(IncomePerMonthInfoList.TOTTAXJINRYOBI))
                                                                                                 + Convert.ToDouble(row["TOTTAXJINRYOBI"])));

                    aRowInfo.SetValue(IncomePerMonthInfoList.TAXBILL, Convert.ToString(Convert.ToDouble(aRowInfo.GetValue(IncomePerMonthInfoList.TAXBILL))
                                                                                        + Convert.ToDouble(row["TAXBILL"])));

                    aRowInfo.SetValue(IncomePerMonthInfoList.TAXCARD, Convert.ToString(Convert.ToDouble(aRowInfo.GetValue(IncomePerMonthInfoList.TAXCARD))
                                                                                        + Convert.ToDouble(row["TAXCARD"])));
                }
                #endregion
            }
        }

        /// <summary>
        /// Adds nine rows to the list's table in fixed order: the labels 일반 to 재해 at indexes 0 to 7
        /// and 합계 at index 8. CombineQuery depends on that order when it looks rows up by UDEPT and
        /// by 8.
        /// </summary>
        private void SetDataRow()
        {
            string aCurRow = string.Empty;

            // Nine iterations, 0 to 8 inclusive, one for each summary row.
            for (int j = 0; j <= 8; j++)               // Loop for Grid Rows
            {
                switch (j)
                {
                    case 0:
                        aCurRow = "일반";
                        break;
                    case 1:
                        aCurRow = "직장조합";
                        break;
                    case 2:
                        aCurRow = "국민공단";
                        break;
                    case 3:
                        aCurRow = "의료보호1종";
                        break;
                    case 4:
                        aCurRow = "의료보호2종";
                        break;
                    case 5:
                        aCurRow = "자보";
                        break;
                    case 6:
                        aCurRow = "산재";
                        break;
                    case 7:
                        aCurRow = "재해";
                        break;
                    case 8:		// 합계
                        aCurRow = "합계";
                        break;
                }

                // The row is built from the list's table schema, so every column named below must
                // exist in that table.
                DataRow row = IncomePerMonthInfoList.DataTable.NewRow();
                row[IncomePerMonthInfoList.UDEPTHAN.ColumnName] = aCurRow;
                row[IncomePerMonthInfoList.TOTPRICE.ColumnName] = "0";
                row[IncomePerMonthInfoList.TOTJINRYOBI.ColumnName] = "0";
                row[IncomePerMonthInfoList.CHUNGGU.ColumnName] = "0";
                row[IncomePerMonthInfoList.RECVMONEY.ColumnName] = "0";
                row[IncomePerMonthInfoList.BONGY.ColumnName] = "0";
                row[IncomePerMonthInfoList.BONNGY.ColumnName] = "0";
                row[IncomePerMonthInfoList.CHO.ColumnName] = "0";
                row[IncomePerMonthInfoList.JAE.ColumnName] = "0";
                row[IncomePerMonthInfoList.PACNT.ColumnName] = "0";
                row[IncomePerMonthInfoList.PERCHUNGGU.ColumnName] = "0";
                row[IncomePerMonthInfoList.PERJINRYOBI.ColumnName] = "0";
                row[IncomePerMonthInfoList.BILLAMT.ColumnName] = "0";
                row[IncomePerMonthInfoList.CARDAMT.ColumnName] = "0";
                row[IncomePerMonthInfoList.TOTTAXJINRYOBI.ColumnName] = "0";
                row[IncomePerMonthInfoList.TAXBILL.ColumnName] = "0";
                row[IncomePerMonthInfoList.TAXCARD.ColumnName] = "0";

                // The rows are appended, so calling this without first clearing the table would
                // add a second set of nine rows.
                m_IncomePerMonthInfoList.DataTable.Rows.Add(row);
            }
        }

        #endregion

    }
}
