/*
 * Builds a per-year SQL union of summed charge columns for the condition's date range and runs it.
 * Each result row becomes a pair of table rows, one from the B columns and one from the N columns,
 * and the table is bound to a C1FlexGrid with two merged header rows. The constructor stores the
 * condition, grid and filter text, then derives the INI path, the DataSet, the item list and the
 * date-range SQL fragments, so these are ready before ExecuteLoad runs. ExecuteLoad calls
 * LoadData, which assembles the query and passes it to CombineQuery. Only when LoadData succeeds
 * does ExecuteLoad bind and style the grid, and it then applies column widths read from the INI
 * file. The DataSet and item list are created once and cleared on each load, so repeated loads
 * reuse the same table.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;

using NorlaDor.YSR.YSRComClass;

using C1.Win.C1FlexGrid;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Owns one DataSet and one IncomeItemInfoList for the whole life of the instance; the grid
    /// passed in is restyled in place on each load, not replaced.
    /// </summary>
    public class IncomeItemManager
    {
        /// <summary>
        /// Raw SQL text appended unchanged after the date condition of every SELECT in the union,
        /// just before its GROUP BY. Nothing is inserted around it, so it must be empty or begin
        /// with a conjunction such as AND and end with a space.
        /// </summary>
        private string m_Filter = string.Empty;

        /// <summary>
        /// Filled by CombineQuery with two rows per distinct ITEM; its DataTable is what the grid
        /// binds to and what ExecuteLoad returns.
        /// </summary>
        private IncomeItemInfoList m_IncomeItemInfoList;
        /// <summary>
        /// Handed to the item list at construction; the grid's DataSource is this set, and
        /// DataMember names the item list's table inside it.
        /// </summary>
        private System.Data.DataSet m_DataSet;

        /// <summary>
        /// Grid supplied by the caller; ExecuteLoad changes its binding, fixed rows, merging,
        /// visibility, formats and widths.
        /// </summary>
        private C1FlexGrid m_Grid;
        /// <summary>
        /// Full INI path built in InitDataValue; given to IncomeItemInfoList and read again in
        /// ExecuteLoad for the saved column widths.
        /// </summary>
        private string m_IniFile = string.Empty;
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi;

        /// <summary>
        /// Name given to the DataSet; static, so every instance uses the same name.
        /// </summary>
        private static string m_DataSetName = "ItemInfoSet";

        /// <summary>
        /// Calendar years of StartDate and EndDate. LoadData emits one SELECT block per year from
        /// aStartYear to aEndYear inclusive, so 2021-11-01 to 2023-02-28 gives three blocks, for
        /// 2021, 2022 and 2023, each against that year's tables.
        /// </summary>
        private int aStartYear = 0;
        private int aEndYear = 0;
        /// <summary>
        /// Date condition on JS.JSDATE. It begins with AND so it can follow the DOCTORUID
        /// condition, and the ADM-based SELECTs reuse it with JS.JSDATE replaced by T.PAYDATE.
        /// </summary>
        private string aDuration = string.Empty;
        /// <summary>
        /// Parenthesised JRSDATE range placed directly after WHERE in the JANGAE subquery, which is
        /// why it has no leading AND.
        /// </summary>
        private string aBohumDuration = string.Empty;
        /// <summary>
        /// Month condition on JRMM, appended after aBohumDuration inside the same subquery.
        /// </summary>
        private string aJRMMDuration = string.Empty;

        /// <summary>
        /// Calls InitDataValue straight away, so StartDate and EndDate must already parse with
        /// Convert.ToDateTime; a value that does not parse makes the constructor throw.
        /// </summary>
        public IncomeItemManager(YSRStatSearchCondi aCondi
                               , C1FlexGrid aGrid
                               , string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;

            InitDataValue();
        }

        /// <summary>
        /// List filled by LoadData; its DataTable is the grid's DataMember.
        /// </summary>
        public IncomeItemInfoList IncomeItemInfoList
        {
            get { return this.m_IncomeItemInfoList; }
        }

        public System.Data.DataSet DataSet
        {
            get { return this.m_DataSet; }
        }

        /// <summary>
        /// Derives every value that later depends on the condition. It must run before LoadData,
        /// because the year bounds and SQL fragments are read there.
        /// </summary>
        private void InitDataValue()
        {
            // Finds the last backslash in the startup folder so the next step can drop the final
            // folder name; for C:\App\Bin this is the backslash before Bin.
            int startindex = System.Windows.Forms.Application.StartupPath.LastIndexOf("\\", System.Windows.Forms.Application.StartupPath.Length);
            // Removes everything after that backslash but keeps the backslash itself, so
            // C:\App\Bin becomes C:\App\. The INI path is therefore resolved from the parent of
            // the startup folder.
            m_IniFile = System.Windows.Forms.Application.StartupPath.Remove(startindex + 1, System.Windows.Forms.Application.StartupPath.Length - startindex - 1);
            // With the example above, the result is C:\App\windows\FStat_C.ini.
            m_IniFile = m_IniFile + "windows\\FStat_C.ini";

            // ExecuteLoad later binds this set as DataSource and the list's table by its
            // TableName, so the list built on the next line has to place its table in this set.
            this.m_DataSet = new DataSet(m_DataSetName);
            this.m_IncomeItemInfoList = new IncomeItemInfoList(this.m_DataSet, m_Condi, m_IniFile);

            // Only the year parts are kept here; the month parts are read separately for the JRMM
            // condition below.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // Both bounds are inclusive and go through UBString.QuotedStr. Because the fragment
            // starts with AND, it can only follow an existing WHERE condition.
            aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration = aDuration + "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

            // Inclusive JRSDATE range on the same start and end dates, used only inside the JANGAE
            // subquery.
            aBohumDuration = "(JRSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aBohumDuration = aBohumDuration + "AND JRSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + ") ";

            // Shape of the fragment: AND ( (start test for 3-character JRMM OR start test for
            // shorter JRMM) AND (end test for 3-character JRMM OR end test for shorter JRMM) ).
            // Only the month numbers of the dates are used here, not their years.
            aJRMMDuration = "AND ( ";
            // For a three-character JRMM, the first two characters minus 10 are compared with the
            // start month. For example, JRMM 125 gives 12 − 10 = 2, which is compared with '3'
            // when StartDate is in March. The month is converted without zero padding, so March
            // becomes '3', not '03'.
            aJRMMDuration = aJRMMDuration + "( ((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) >= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).Month)) + ") ) ";
            aJRMMDuration += "OR ";
            // A JRMM shorter than three characters is compared directly, so JRMM 4 is compared
            // with '3'.
            aJRMMDuration = aJRMMDuration + "( (LENGTH(JRMM) < 3) AND (JRMM >= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).Month)) + ")) ) ";
            aJRMMDuration += "AND ";
            // Same two forms against the end month; JRMM 125 gives 2, compared with, for example,
            // '6' for an EndDate in June.
            aJRMMDuration = aJRMMDuration + "( ((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) <= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.EndDate).Month)) + ") ) ";
            aJRMMDuration += "OR ";
            aJRMMDuration = aJRMMDuration + "( (LENGTH(JRMM) < 3) AND (JRMM <= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.EndDate).Month)) + ")) ) ";
            aJRMMDuration += ") ";
        }

        /// <summary>
        /// Loads the data, configures the grid, applies the saved widths and returns the item
        /// table. When LoadData returns false, the grid is not rebound and the returned table is
        /// the new empty DataTable created here.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable aDt = new DataTable();
            DataTable aDtAuth = new DataTable();

            if (LoadData())
            {
                // 상단 행 수 변경(항목 좌측 Row 표시)
                m_Grid.Rows.Fixed = 2;

                // DataSource and DataMember together select the item list's table inside
                // m_DataSet.
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.IncomeItemInfoList.DataTable.TableName;

                // Restricts merging to fixed cells, so the header rows can merge but data cells
                // never do.
                m_Grid.AllowMerging = AllowMergingEnum.Fixed;

                // Rows 0 and 1 both receive the same caption below, so enabling merging on them
                // lets each caption span both header rows.
                m_Grid.Rows[0].AllowMerging = m_Grid.Rows[1].AllowMerging = true;

                // Starts at 1, so grid column 0 is left out of both the header centring and the
                // column merging.
                for (int i = 1; i < m_Grid.Cols.Count; i++)
                {
                    m_Grid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    m_Grid.Cols[i].AllowMerging = true;
                }

                // Returned at the end; it also drives the width loop, whose column count comes
                // from this table.
                aDt = this.IncomeItemInfoList.DataTable;

                // 급여/비급여 구분해서 표시
                aDtAuth = YSRQueryCom.GetColumnAuth(m_Condi);

                // Grid column i is treated as the counterpart of table column i. Each column is
                // first locked and hidden, and only listed columns with a matching authorization
                // row become visible again.
                for (int i = 0; i < this.IncomeItemInfoList.DataTable.Columns.Count; i++)
                {
                    // These labels are written on every pass because, when i is 0, the caption
                    // write below puts column 0's caption into cells [0,0] and [1,0]. From i = 1
                    // onward the labels are restored, so with a single table column the caption
                    // would remain.
                    m_Grid[0, 0] = "급여";
                    m_Grid[1, 0] = "비급여";

                    DataColumn aItem = this.IncomeItemInfoList.DataTable.Columns[i];

                    // Every column starts locked and hidden; the identical caption in both header
                    // rows is what the row merging joins into one cell.
                    m_Grid.Cols[i].AllowEditing = false;
                    m_Grid.Cols[i].Visible = false;
                    m_Grid[0, i] = m_Grid[1, i] = aItem.Caption;

                    // Amount columns are right-aligned with a thousands separator, so 1234567
                    // shows as 1,234,567. ITEM is not in this list; its alignment is set at the
                    // end of the method.
                    if (((aItem.ColumnName == IncomeItemInfoList.B01.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B02.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B03.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B04.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B05.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B06.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B07.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B081.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B082.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B09.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B10.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B14.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B15.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B16.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.Betc.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.SUM.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.TOTJINRYOBI.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.CHUNGGU.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.BONGY.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.JANGAE.ColumnName)))
                    {
                        m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                        m_Grid.Cols[i].Format = "#,##0";
                    }

                    // The same set plus ITEM. Only these columns can be shown, and only through
                    // the authorization table; any other table column stays hidden whatever its
                    // authorization.
                    if (((aItem.ColumnName == IncomeItemInfoList.B01.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B02.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B03.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B04.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B05.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B06.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B07.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B081.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B082.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B09.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B10.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B14.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B15.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.B16.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.Betc.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.ITEM.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.SUM.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.TOTJINRYOBI.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.CHUNGGU.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.BONGY.ColumnName) ||
                         (aItem.ColumnName == IncomeItemInfoList.JANGAE.ColumnName)))
                    {
                        // Linear scan of the authorization rows: the first row whose AUTH text is
                        // 1 and whose COL equals the column name shows the column. Both sides are
                        // compared as strings with ==, so the match is case-sensitive.
                        for (int j = 0; j < aDtAuth.Rows.Count; j++)
                        {
                            DataRow aDr = aDtAuth.Rows[j];

                            if ((aDr["AUTH"].ToString() == "1") &&
                                (aDr["COL"].ToString() == aItem.ColumnName))
                            {
                                m_Grid.Cols[i].Visible = true;
                                // One matching row is enough, so the scan stops there.
                                break;
                            }
                        }
                    }
                }
            }

            // The saved widths are read below whether or not LoadData succeeded.
            string sColWidthIni = string.Empty;
            int aColWidthIni = 0;

            StringBuilder strTemp = new StringBuilder(512);
            // Reads section OneGrid, key StatId followed by _WIDTH, through CiniMgr with a
            // 512-character buffer. The default NoData marks a missing key.
            CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", strTemp, 512, m_IniFile);
            sColWidthIni = strTemp.ToString();

            // An empty or whitespace-only value is treated like a missing key, and the widths are
            // left unchanged.
            if ((sColWidthIni != "NoData") && (sColWidthIni.Trim() != ""))
            {
                // Consumes one space-separated integer per column of aDt, left to right. With 80
                // 120 60 and four columns: column 0 gets 80 and leaves 120 60, column 1 gets 120
                // and leaves 60, column 2 finds no space and gets 60, and column 3 converts the
                // same remaining 60 again. The last width therefore repeats for any extra columns.
                for (int i = 0; i < aDt.Columns.Count; i++)
                {
                    // A conversion failure is swallowed for that column only. The failing token is
                    // converted before it would be removed, so it stays at the front of the
                    // string, and every later column meets the same token and keeps its current
                    // width.
                    try
                    {
                        int nindex = sColWidthIni.IndexOf(" ", 0, sColWidthIni.Length);
                        if (nindex != -1)
                        {
                            aColWidthIni = Convert.ToInt32(sColWidthIni.Substring(0, nindex));
                            // Remove drops the number but not the separator, so Trim is what
                            // exposes the next number and absorbs repeated spaces.
                            sColWidthIni = sColWidthIni.Remove(0, nindex).Trim();
                        }
                        else
                        {
                            // No space left means this is the last token; it is not removed, which
                            // is why it repeats for later columns.
                            aColWidthIni = Convert.ToInt32(sColWidthIni);
                        }

                        // Applied to grid column i by position, matching table column i.
                        m_Grid.Cols[i].Width = aColWidthIni;
                    }
                    catch
                    {
                    }
                }
            }

            // Set after the width loop and addressed by ITEM's column name rather than by
            // position, so it holds wherever ITEM sits in the grid.
            m_Grid.Cols[IncomeItemInfoList.ITEM.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
            m_Grid.Cols[IncomeItemInfoList.ITEM.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            // On success this is the item list's own DataTable, not a copy of it.
            return aDt;
        }

        /// <summary>
        /// Builds one SQL statement covering every year in range and passes it to CombineQuery. It
        /// returns false only when m_DataSet is null or the item list's Count is negative.
        /// </summary>
        private bool LoadData()
        {
            string aSql = string.Empty;

            // 급여/비급여 구분해서 조회
            aSql = string.Empty;
            // Select list shared by every SELECT in the union: each B and N column summed as
            // BIGINT, one total per family, the T amounts, and a constant ZERO column that
            // CombineQuery uses for the second row's zero fields. It follows the grouping columns
            // and ends without a trailing comma, so the JANGAE subquery is appended with a leading
            // comma.
            aSql += "SUM(cast(S.B01 as BIGINT)) AS B01, ";
            aSql += "SUM(cast(S.B02 as BIGINT)) AS B02, ";
            aSql += "SUM(cast(S.B03 as BIGINT)) AS B03, ";
            aSql += "SUM(cast(S.B04 as BIGINT)) AS B04, ";
            aSql += "SUM(cast(S.B05 as BIGINT)) AS B05, ";
            aSql += "SUM(cast(S.B06 as BIGINT)) AS B06, ";
            aSql += "SUM(cast(S.B07 as BIGINT)) AS B07, ";
            aSql += "SUM(cast(S.B08 as BIGINT)) AS B08, ";
            aSql += "SUM(cast(S.B09 as BIGINT)) AS B09, ";
            aSql += "SUM(cast(S.B10 as BIGINT)) AS B10, ";
            aSql += "SUM(cast(S.B11 as BIGINT)) AS B11, ";
            aSql += "SUM(cast(S.B12 as BIGINT)) AS B12, ";
            aSql += "SUM(cast(S.B13 as BIGINT)) AS B13, ";
            aSql += "SUM(cast(S.B14 as BIGINT)) AS B14, ";
            aSql += "SUM(cast(S.B15 as BIGINT)) AS B15, ";
            aSql += "SUM(cast(S.B16 as BIGINT)) AS B16, ";
            aSql += "SUM(cast(S.B17 as BIGINT)) AS B17, ";

            // The N family mirrors B01 to B17 one for one and feeds the second row of each pair in
            // CombineQuery.
            aSql += "SUM(cast(S.N01 as BIGINT)) AS N01, ";
            aSql += "SUM(cast(S.N02 as BIGINT)) AS N02, ";
            aSql += "SUM(cast(S.N03 as BIGINT)) AS N03, ";
            aSql += "SUM(cast(S.N04 as BIGINT)) AS N04, ";
            aSql += "SUM(cast(S.N05 as BIGINT)) AS N05, ";
            aSql += "SUM(cast(S.N06 as BIGINT)) AS N06, ";
            aSql += "SUM(cast(S.N07 as BIGINT)) AS N07, ";
            aSql += "SUM(cast(S.N08 as BIGINT)) AS N08, ";
            aSql += "SUM(cast(S.N09 as BIGINT)) AS N09, ";
            aSql += "SUM(cast(S.N10 as BIGINT)) AS N10, ";
            aSql += "SUM(cast(S.N11 as BIGINT)) AS N11, ";
            aSql += "SUM(cast(S.N12 as BIGINT)) AS N12, ";
            aSql += "SUM(cast(S.N13 as BIGINT)) AS N13, ";
            aSql += "SUM(cast(S.N14 as BIGINT)) AS N14, ";
            aSql += "SUM(cast(S.N15 as BIGINT)) AS N15, ";
            aSql += "SUM(cast(S.N16 as BIGINT)) AS N16, ";
            aSql += "SUM(cast(S.N17 as BIGINT)) AS N17, ";

            // SUM1 adds the seventeen B columns of each source row before the cast and SUM. A row
            // with B01 = 100, B02 = 50 and the rest 0 contributes 150.
            aSql += "SUM(cast(";
            aSql += "S.B01 + S.B02 + S.B03 + S.B04 + S.B05 + S.B06 + S.B07 + S.B08 + S.B09 + S.B10 + S.B11 + S.B12 + S.B13 + S.B14 + S.B15 + S.B16 + S.B17 ";
            aSql += "as bigint)) AS SUM1, ";
            // SUM2 is the same per-row total over N01 to N17.
            aSql += "SUM(cast(";
            aSql += "S.N01 + S.N02 + S.N03 + S.N04 + S.N05 + S.N06 + S.N07 + S.N08 + S.N09 + S.N10 + S.N11 + S.N12 + S.N13 + S.N14 + S.N15 + S.N16 + S.N17 ";
            aSql += "as bigint)) AS SUM2, ";

            // TOTJINRYOBI is CHUNGGU + BONGY per row, summed, so for each group it equals the
            // CHUNGGU total plus the BONGY total.
            aSql += "SUM(cast((T.CHUNGGU + T.BONGY) as bigint)) AS TOTJINRYOBI, ";
            aSql += "SUM(cast(T.CHUNGGU as bigint))     AS CHUNGGU, ";
            aSql += "SUM(cast(T.BONGY as bigint))       AS BONGY, ";
            aSql += "0 AS ZERO ";

            // Starts as null. C# string concatenation treats null as empty, so the first += yields
            // just the appended text.
            string aUnion = null;
            string aTemp = string.Empty;

            if (m_DataSet != null)
            {
                // Each year adds one block: two SELECTs joined by UNION ALL when OutIn is All,
                // otherwise one. Blocks for different years are also joined by UNION ALL.
                for (int aYear = aStartYear; aYear <= aEndYear; aYear++)
                {
                    // Source table for the JANGAE subquery. It comes from
                    // YSRBohumTable.CGNormalTable when GetPoly returns true; otherwise it is BMNOR
                    // followed by the year, for example BMNOR2023.
                    if (YSRBohumTable.GetPoly())
                    {
                        aTemp = YSRBohumTable.CGNormalTable(aYear.ToString(), 0, m_Condi.UserId);
                    }
                    else
                    {
                        aTemp = "BMNOR" + aYear.ToString();
                    }

                    // All mode emits the JS-based SELECT, then UNION ALL, then the ADM-based
                    // SELECT for the same year.
                    if (m_Condi.OutIn == enOutIn.All)
                    {
                        // AddVal1 picks the grouping. Value 1 groups by JS.SUBJECT with the label
                        // from GetSubjectToHan, 2 groups by U.UNAME, and 3 groups by JS.UDEPT with
                        // the label from GetUdeptToHan. Only 3 puts an extra column, the UDEPT
                        // code, before ITEM, which changes what ORDER BY 1 sorts on.
                        if (m_Condi.AddVal1 == "1")
                        {
                            aUnion += "SELECT ";
                            aUnion += "GetSubjectToHan(JS.SUBJECT) AS ITEM, ";
                        }
                        else if (m_Condi.AddVal1 == "2")
                        {
                            aUnion += "SELECT ";
                            aUnion += "U.UNAME AS ITEM, ";
                        }
                        else if (m_Condi.AddVal1 == "3")
                        {
                            aUnion += "SELECT ";
                            aUnion += "JS.UDEPT, ";
                            aUnion += "GetUdeptToHan(JS.UDEPT) AS ITEM, ";
                        }

                        aUnion += aSql;

                        // JANGAE is a scalar subquery on aTemp, filtered only by the JRSDATE range
                        // and the JRMM months; none of its conditions names the JS, S, T or U
                        // aliases.
                        aUnion = aUnion + ",(SELECT coalesce(SUM(JANGAE), 0) FROM " + aTemp + " ";
                        aUnion = aUnion + "WHERE " + aBohumDuration + " " + aJRMMDuration + ") AS JANGAE ";

                        // Each year reads its own JSO, SUNABO and TSUNABO tables, such as JSO2023,
                        // joined on WNO. A row must match in all three tables and in USERINFO to
                        // be counted.
                        aUnion += "FROM ";
                        aUnion = aUnion + "JSO" + aYear.ToString() + " JS ";
                        aUnion = aUnion + "INNER JOIN SUNABO" + aYear.ToString() + " S ";
                        aUnion += "ON JS.WNO = S.WNO ";
                        aUnion = aUnion + "INNER JOIN TSUNABO" + aYear.ToString() + " T ";
                        aUnion += "ON JS.WNO = T.WNO ";
                        aUnion += "INNER JOIN USERINFO U ";
                        aUnion += "ON JS.DOCTORUID = U.USERID ";

                        // Keeps rows whose doctor shares USERINFO.YOYANGNUM with the current user.
                        // The inner lookup is compared with =, so it must return at most one row.
                        aUnion += "WHERE ";
                        aUnion += "JS.DOCTORUID IN ( ";
                        aUnion += "SELECT ";
                        aUnion += "USERID ";
                        aUnion += "FROM ";
                        aUnion += "USERINFO ";
                        aUnion += "WHERE ";
                        aUnion += "YOYANGNUM = ( ";
                        aUnion += "SELECT ";
                        aUnion += "YOYANGNUM ";
                        aUnion += "FROM ";
                        aUnion += "USERINFO ";
                        aUnion += "WHERE ";
                        aUnion = aUnion + "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                        aUnion += ") ";
                        aUnion += ") ";

                        // The JS.JSDATE range, then the caller's filter text, then the GROUP BY.
                        aUnion += aDuration;

                        aUnion += m_Filter;

                        // The GROUP BY column mirrors the choice made for the select list above.
                        if (m_Condi.AddVal1 == "1")
                        {
                            aUnion += "GROUP BY JS.SUBJECT ";
                        }
                        else if (m_Condi.AddVal1 == "2")
                        {
                            aUnion += "GROUP BY U.UNAME ";
                        }
                        else if (m_Condi.AddVal1 == "3")
                        {
                            aUnion += "GROUP BY JS.UDEPT ";
                        }

                        // Joins the JS-based and ADM-based SELECTs of the same year.
                        aUnion += "UNION ALL ";

                        // The ADM-based SELECT repeats the same three groupings, taken from alias
                        // A instead of JS.
                        if (m_Condi.AddVal1 == "1")
                        {
                            aUnion += "SELECT ";
                            aUnion += "GetSubjectToHan(A.SUBJECT) AS ITEM, ";
                        }
                        else if (m_Condi.AddVal1 == "2")
                        {
                            aUnion += "SELECT ";
                            aUnion += "U.UNAME AS ITEM, ";
                        }
                        else if (m_Condi.AddVal1 == "3")
                        {
                            aUnion += "SELECT ";
                            aUnion += "A.UDEPT, ";
                            aUnion += "GetUdeptToHan(A.UDEPT) AS ITEM, ";
                        }

                        aUnion += aSql;

                        aUnion = aUnion + ",(SELECT coalesce(SUM(JANGAE), 0) FROM " + aTemp + " ";
                        aUnion = aUnion + "WHERE " + aBohumDuration + " " + aJRMMDuration + ") AS JANGAE ";

                        // ADM rows join that year's TSUNABI and SUNABI on ADMNO. S must also share
                        // T's PAYDATE, so S rows pair only with T rows of the same payment date.
                        aUnion += "FROM ";
                        aUnion += "ADM A ";
                        aUnion = aUnion + "INNER JOIN TSUNABI" + aYear.ToString() + " T ";
                        aUnion += "ON A.ADMNO = T.ADMNO ";
                        aUnion = aUnion + "INNER JOIN SUNABI" + aYear.ToString() + " S ";
                        aUnion += "ON A.ADMNO = S.ADMNO ";
                        aUnion += "AND T.PAYDATE = S.PAYDATE ";
                        aUnion += "INNER JOIN USERINFO U ";
                        aUnion += "ON A.DOCTORUID = U.USERID ";

                        aUnion += "WHERE ";
                        aUnion += "A.DOCTORUID IN ( ";
                        aUnion += "SELECT ";
                        aUnion += "USERID ";
                        aUnion += "FROM ";
                        aUnion += "USERINFO ";
                        aUnion += "WHERE ";
                        aUnion += "YOYANGNUM = ( ";
                        aUnion += "SELECT ";
                        aUnion += "YOYANGNUM ";
                        aUnion += "FROM ";
                        aUnion += "USERINFO ";
                        aUnion += "WHERE ";
                        aUnion = aUnion + "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                        aUnion += ") ";
                        aUnion += ") ";

                        // Same bounds as aDuration, applied to T.PAYDATE; Replace swaps both
                        // occurrences of JS.JSDATE.
                        aUnion += aDuration.Replace("JS.JSDATE", "T.PAYDATE");

                        aUnion += m_Filter;

                        // Grouping column for the ADM-based SELECT, matching its select list.
                        if (m_Condi.AddVal1 == "1")
                        {
                            aUnion += "GROUP BY A.SUBJECT ";
                        }
                        else if (m_Condi.AddVal1 == "2")
                        {
                            aUnion += "GROUP BY U.UNAME ";
                        }
                        else if (m_Condi.AddVal1 == "3")
                        {
                            aUnion += "GROUP BY A.UDEPT ";
                        }
                    }
                    else if (m_Condi.OutIn == enOutIn.In)
                    {
                        // In mode emits only the ADM-based SELECT, built the same way as the
                        // second half of the All block.
                        if (m_Condi.AddVal1 == "1")
                        {
                            aUnion += "SELECT ";
                            aUnion += "GetSubjectToHan(A.SUBJECT) AS ITEM, ";
                        }
                        else if (m_Condi.AddVal1 == "2")
                        {
                            aUnion += "SELECT ";
                            aUnion += "U.UNAME AS ITEM, ";
                        }
                        else if (m_Condi.AddVal1 == "3")
                        {
                            aUnion += "SELECT ";
                            aUnion += "A.UDEPT, ";
                            aUnion += "GetUdeptToHan(A.UDEPT) AS ITEM, ";
                        }

                        aUnion += aSql;

                        aUnion = aUnion + ",(SELECT coalesce(SUM(JANGAE), 0) FROM " + aTemp + " ";
                        aUnion = aUnion + "WHERE " + aBohumDuration + " " + aJRMMDuration + ") AS JANGAE ";

                        aUnion += "FROM ";
                        aUnion += "ADM A ";
                        aUnion = aUnion + "INNER JOIN TSUNABI" + aYear.ToString() + " T ";
                        aUnion += "ON A.ADMNO = T.ADMNO ";
                        aUnion = aUnion + "INNER JOIN SUNABI" + aYear.ToString() + " S ";
                        aUnion += "ON A.ADMNO = S.ADMNO ";
                        aUnion += "AND T.PAYDATE = S.PAYDATE ";
                        aUnion += "INNER JOIN USERINFO U ";
                        aUnion += "ON A.DOCTORUID = U.USERID ";

                        aUnion += "WHERE ";
                        aUnion += "A.DOCTORUID IN ( ";
                        aUnion += "SELECT ";
                        aUnion += "USERID ";
                        aUnion += "FROM ";
                        aUnion += "USERINFO ";
                        aUnion += "WHERE ";
                        aUnion += "YOYANGNUM = ( ";
                        aUnion += "SELECT ";
                        aUnion += "YOYANGNUM ";
                        aUnion += "FROM ";
                        aUnion += "USERINFO ";
                        aUnion += "WHERE ";
                        aUnion = aUnion + "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                        aUnion += ") ";
                        aUnion += ") ";

                        aUnion += aDuration.Replace("JS.JSDATE", "T.PAYDATE");

                        aUnion += m_Filter;

                        if (m_Condi.AddVal1 == "1")
                        {
                            aUnion += "GROUP BY A.SUBJECT ";
                        }
                        else if (m_Condi.AddVal1 == "2")
                        {
                            aUnion += "GROUP BY U.UNAME ";
                        }
                        else if (m_Condi.AddVal1 == "3")
                        {
                            aUnion += "GROUP BY A.UDEPT ";
                        }
                    }
                    else
                    {
                        // Any OutIn other than All or In emits only the JS-based SELECT, built the
                        // same way as the first half of the All block.
                        if (m_Condi.AddVal1 == "1")
                        {
                            aUnion += "SELECT ";
                            aUnion += "GetSubjectToHan(JS.SUBJECT) AS ITEM, ";
                        }
                        else if (m_Condi.AddVal1 == "2")
                        {
                            aUnion += "SELECT ";
                            aUnion += "U.UNAME AS ITEM, ";
                        }
                        else if (m_Condi.AddVal1 == "3")
                        {
                            aUnion += "SELECT ";
                            aUnion += "JS.UDEPT, ";
                            aUnion += "GetUdeptToHan(JS.UDEPT) AS ITEM, ";
                        }

                        aUnion += aSql;

                        aUnion = aUnion + ",(SELECT coalesce(SUM(JANGAE), 0) FROM " + aTemp + " ";
                        aUnion = aUnion + "WHERE " + aBohumDuration + " " + aJRMMDuration + ") AS JANGAE ";

                        aUnion += "FROM ";
                        aUnion = aUnion + "JSO" + aYear.ToString() + " JS ";
                        aUnion = aUnion + "INNER JOIN SUNABO" + aYear.ToString() + " S ";
                        aUnion += "ON JS.WNO = S.WNO ";
                        aUnion = aUnion + "INNER JOIN TSUNABO" + aYear.ToString() + " T ";
                        aUnion += "ON JS.WNO = T.WNO ";
                        aUnion += "INNER JOIN USERINFO U ";
                        aUnion += "ON JS.DOCTORUID = U.USERID ";

                        aUnion += "WHERE ";
                        aUnion += "JS.DOCTORUID IN ( ";
                        aUnion += "SELECT ";
                        aUnion += "USERID ";
                        aUnion += "FROM ";
                        aUnion += "USERINFO ";
                        aUnion += "WHERE ";
                        aUnion += "YOYANGNUM = ( ";
                        aUnion += "SELECT ";
                        aUnion += "YOYANGNUM ";
                        aUnion += "FROM ";
                        aUnion += "USERINFO ";
                        aUnion += "WHERE ";
                        aUnion = aUnion + "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                        aUnion += ") ";
                        aUnion += ") ";

                        aUnion += aDuration;

                        aUnion += m_Filter;

                        if (m_Condi.AddVal1 == "1")
                        {
                            aUnion += "GROUP BY JS.SUBJECT ";
                        }
                        else if (m_Condi.AddVal1 == "2")
                        {
                            aUnion += "GROUP BY U.UNAME ";
                        }
                        else if (m_Condi.AddVal1 == "3")
                        {
                            aUnion += "GROUP BY JS.UDEPT ";
                        }
                    }

                    // No UNION ALL after the final year, so the text ends with a GROUP BY before
                    // ORDER BY is appended.
                    if (aYear != aEndYear)
                        aUnion += "UNION ALL ";
                }

                // Sorts the whole union by its first column: ITEM for groupings 1 and 2, the UDEPT
                // code for 3. CombineQuery merges a row only into the pair made for the row just
                // before it, so this ordering is what brings the repeats of one item together.
                aUnion += "ORDER BY 1 ";

                // Both are cleared before refilling, so a repeated load does not append to the
                // rows of the previous run.
                m_DataSet.Clear();
                m_IncomeItemInfoList.DataTable.Clear();

                CombineQuery(aUnion);

                // SetColsCaption runs here, before ExecuteLoad reads each column's Caption into
                // the header rows.
                if (this.m_IncomeItemInfoList.Count >= 0)
                {
                    this.m_IncomeItemInfoList.SetColsCaption();
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Runs the query through YSRConnect.YSRExecuteFill and turns each result row into two rows
        /// of the item table: the first from the B columns with ITEM set, the second from the N
        /// columns with ITEM left unset. A result row whose ITEM equals the previous row's, such as
        /// one item across several years or both union halves, is added into the existing pair
        /// instead.
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            // ITEM of the previous result row; it starts empty.
            string aTempItem = string.Empty;
            // Rows added to the item table so far, two per new item; aRow − 2 and aRow − 1 are the
            // positions of the most recent pair.
            int aRow = 0;

            DataTable aDT = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            for (int i = 0; i < aDT.Rows.Count; i++)
            {
                DataRow aDr = aDT.Rows[i];

                if (aTempItem == aDr["ITEM"].ToString())
                {
                    for (int j = 0; j < 2; j++)
                    {
                        if (j == 0)
                        {
                            // Example with results A (first year), A (second year), B. The first A
                            // adds rows 0 and 1 and leaves aRow at 2. The second A adds its B
                            // amounts into GetItem(0) and its N amounts into GetItem(1). B adds
                            // rows 2 and 3 and leaves aRow at 4.
                            UBDataRowInfo aInfo = this.m_IncomeItemInfoList.GetItem(aRow - 2);

                            // Each value is read through GetValue, converted to double, added to,
                            // and stored back as a string through SetValue. The source-to-target
                            // mapping is the same as for a new row, for example B03 + B04 into
                            // B03.
                            aInfo.SetValue(IncomeItemInfoList.B01, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B01)) + Convert.ToDouble(aDr["B01"])));
                            aInfo.SetValue(IncomeItemInfoList.B02, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B02)) + Convert.ToDouble(aDr["B02"])));
                            aInfo.SetValue(IncomeItemInfoList.B03, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B03)) + Convert.ToDouble(aDr["B03"]) + Convert.ToDouble(aDr["B04"])));
                            aInfo.SetValue(IncomeItemInfoList.B04, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B04)) + Convert.ToDouble(aDr["B05"])));
                            aInfo.SetValue(IncomeItemInfoList.B05, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B05)) + Convert.ToDouble(aDr["B06"])));
                            aInfo.SetValue(IncomeItemInfoList.B06, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B06)) + Convert.ToDouble(aDr["B07"])));
                            aInfo.SetValue(IncomeItemInfoList.B07, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B07)) + Convert.ToDouble(aDr["B08"])));
                            aInfo.SetValue(IncomeItemInfoList.B081, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B081)) + Convert.ToDouble(aDr["B09"])));
                            aInfo.SetValue(IncomeItemInfoList.B082, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B082)) + Convert.ToDouble(aDr["B10"])));
                            aInfo.SetValue(IncomeItemInfoList.B09, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B09)) + Convert.ToDouble(aDr["B11"]) + Convert.ToDouble(aDr["B12"])));
                            aInfo.SetValue(IncomeItemInfoList.B10, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B10)) + Convert.ToDouble(aDr["B13"])));
                            aInfo.SetValue(IncomeItemInfoList.B14, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B14)) + Convert.ToDouble(aDr["B14"])));
                            aInfo.SetValue(IncomeItemInfoList.B15, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B15)) + Convert.ToDouble(aDr["B15"])));
                            aInfo.SetValue(IncomeItemInfoList.B16, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B16)) + Convert.ToDouble(aDr["B16"])));
                            aInfo.SetValue(IncomeItemInfoList.Betc, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.Betc)) + Convert.ToDouble(aDr["B17"])));
                            aInfo.SetValue(IncomeItemInfoList.SUM, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.SUM)) + Convert.ToDouble(aDr["SUM1"])));
                            aInfo.SetValue(IncomeItemInfoList.TOTJINRYOBI, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.TOTJINRYOBI)) + Convert.ToDouble(aDr["TOTJINRYOBI"])));
                            aInfo.SetValue(IncomeItemInfoList.CHUNGGU, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.CHUNGGU)) + Convert.ToDouble(aDr["CHUNGGU"])));
                            aInfo.SetValue(IncomeItemInfoList.BONGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.BONGY)) + Convert.ToDouble(aDr["BONGY"])));
                            aInfo.SetValue(IncomeItemInfoList.JANGAE, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.JANGAE)) + Convert.ToDouble(aDr["JANGAE"])));
                        }
                        else
                        {
                            // On the N row, BONGY receives SUM2, while TOTJINRYOBI, CHUNGGU and
                            // JANGAE only ever receive ZERO and so stay 0.
                            UBDataRowInfo aInfo = this.m_IncomeItemInfoList.GetItem(aRow - 1);

                            aInfo.SetValue(IncomeItemInfoList.B01, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B01)) + Convert.ToDouble(aDr["N01"])));
                            aInfo.SetValue(IncomeItemInfoList.B02, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B02)) + Convert.ToDouble(aDr["N02"])));
                            aInfo.SetValue(IncomeItemInfoList.B03, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B03)) + Convert.ToDouble(aDr["N03"]) + Convert.ToDouble(aDr["N04"])));
                            aInfo.SetValue(IncomeItemInfoList.B04, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B04)) + Convert.ToDouble(aDr["N05"])));
                            aInfo.SetValue(IncomeItemInfoList.B05, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B05)) + Convert.ToDouble(aDr["N06"])));
                            aInfo.SetValue(IncomeItemInfoList.B06, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B06)) + Convert.ToDouble(aDr["N07"])));
                            aInfo.SetValue(IncomeItemInfoList.B07, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B07)) + Convert.ToDouble(aDr["N08"])));
                            aInfo.SetValue(IncomeItemInfoList.B081, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B081)) + Convert.ToDouble(aDr["N09"])));
                            aInfo.SetValue(IncomeItemInfoList.B082, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B082)) + Convert.ToDouble(aDr["N10"])));
                            aInfo.SetValue(IncomeItemInfoList.B09, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B09)) + Convert.ToDouble(aDr["N11"]) + Convert.ToDouble(aDr["N12"])));
                            aInfo.SetValue(IncomeItemInfoList.B10, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B10)) + Convert.ToDouble(aDr["N13"])));
                            aInfo.SetValue(IncomeItemInfoList.B14, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B14)) + Convert.ToDouble(aDr["N14"])));
                            aInfo.SetValue(IncomeItemInfoList.B15, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B15)) + Convert.ToDouble(aDr["N15"])));
                            aInfo.SetValue(IncomeItemInfoList.B16, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.B16)) + Convert.ToDouble(aDr["N16"])));
                            aInfo.SetValue(IncomeItemInfoList.Betc, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.Betc)) + Convert.ToDouble(aDr["N17"])));
                            aInfo.SetValue(IncomeItemInfoList.SUM, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.SUM)) + Convert.ToDouble(aDr["SUM2"])));
                            aInfo.SetValue(IncomeItemInfoList.TOTJINRYOBI, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.TOTJINRYOBI)) + Convert.ToDouble(aDr["ZERO"])));
                            aInfo.SetValue(IncomeItemInfoList.CHUNGGU, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.CHUNGGU)) + Convert.ToDouble(aDr["ZERO"])));
                            aInfo.SetValue(IncomeItemInfoList.BONGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.BONGY)) + Convert.ToDouble(aDr["SUM2"])));
                            aInfo.SetValue(IncomeItemInfoList.JANGAE, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeItemInfoList.JANGAE)) + Convert.ToDouble(aDr["ZERO"])));
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < 2; j++)
                    {
                        // A new item always produces two rows, a B-based row followed by an
                        // N-based row, which is the layout the merge branch indexes into.
                        DataRow aNewDr = m_IncomeItemInfoList.DataTable.NewRow();

                        if (j == 0)
                        {
                            // Only the first row of a pair carries ITEM; the second row's ITEM is
                            // never set.
                            aNewDr[IncomeItemInfoList.ITEM.ColumnName] = aDr["ITEM"].ToString();

                            aNewDr[IncomeItemInfoList.B01.ColumnName] = Convert.ToDouble(aDr["B01"]);
                            aNewDr[IncomeItemInfoList.B02.ColumnName] = Convert.ToDouble(aDr["B02"]);
                            aNewDr[IncomeItemInfoList.B03.ColumnName] = Convert.ToDouble(aDr["B03"]) + Convert.ToDouble(aDr["B04"]);
                            aNewDr[IncomeItemInfoList.B04.ColumnName] = Convert.ToDouble(aDr["B05"]);
                            aNewDr[IncomeItemInfoList.B05.ColumnName] = Convert.ToDouble(aDr["B06"]);
                            aNewDr[IncomeItemInfoList.B06.ColumnName] = Convert.ToDouble(aDr["B07"]);
                            aNewDr[IncomeItemInfoList.B07.ColumnName] = Convert.ToDouble(aDr["B08"]);
                            aNewDr[IncomeItemInfoList.B081.ColumnName] = Convert.ToDouble(aDr["B09"]);
                            aNewDr[IncomeItemInfoList.B082.ColumnName] = Convert.ToDouble(aDr["B10"]);
                            aNewDr[IncomeItemInfoList.B09.ColumnName] = Convert.ToDouble(aDr["B11"]) + Convert.ToDouble(aDr["B12"]);
                            aNewDr[IncomeItemInfoList.B10.ColumnName] = Convert.ToDouble(aDr["B13"]);
                            aNewDr[IncomeItemInfoList.B14.ColumnName] = Convert.ToDouble(aDr["B14"]);
                            aNewDr[IncomeItemInfoList.B15.ColumnName] = Convert.ToDouble(aDr["B15"]);
                            aNewDr[IncomeItemInfoList.B16.ColumnName] = Convert.ToDouble(aDr["B16"]);
                            aNewDr[IncomeItemInfoList.Betc.ColumnName] = Convert.ToDouble(aDr["B17"]);
                            // The B-side total, SUM1, fills SUM; the T amounts and JANGAE come
                            // straight from the query row.
                            aNewDr[IncomeItemInfoList.SUM.ColumnName] = Convert.ToDouble(aDr["SUM1"]);
                            aNewDr[IncomeItemInfoList.TOTJINRYOBI.ColumnName] = Convert.ToDouble(aDr["TOTJINRYOBI"]);
                            aNewDr[IncomeItemInfoList.CHUNGGU.ColumnName] = Convert.ToDouble(aDr["CHUNGGU"]);
                            aNewDr[IncomeItemInfoList.BONGY.ColumnName] = Convert.ToDouble(aDr["BONGY"]);
                            aNewDr[IncomeItemInfoList.JANGAE.ColumnName] = Convert.ToDouble(aDr["JANGAE"]);
                        }
                        else
                        {
                            // Same mapping as the first row, applied to N01 to N17; for example,
                            // N03 + N04 goes into B03.
                            aNewDr[IncomeItemInfoList.B01.ColumnName] = Convert.ToDouble(aDr["N01"]);
                            aNewDr[IncomeItemInfoList.B02.ColumnName] = Convert.ToDouble(aDr["N02"]);
                            aNewDr[IncomeItemInfoList.B03.ColumnName] = Convert.ToDouble(aDr["N03"]) + Convert.ToDouble(aDr["N04"]);
                            aNewDr[IncomeItemInfoList.B04.ColumnName] = Convert.ToDouble(aDr["N05"]);
                            aNewDr[IncomeItemInfoList.B05.ColumnName] = Convert.ToDouble(aDr["N06"]);
                            aNewDr[IncomeItemInfoList.B06.ColumnName] = Convert.ToDouble(aDr["N07"]);
                            aNewDr[IncomeItemInfoList.B07.ColumnName] = Convert.ToDouble(aDr["N08"]);
                            aNewDr[IncomeItemInfoList.B081.ColumnName] = Convert.ToDouble(aDr["N09"]);
                            aNewDr[IncomeItemInfoList.B082.ColumnName] = Convert.ToDouble(aDr["N10"]);
                            aNewDr[IncomeItemInfoList.B09.ColumnName] = Convert.ToDouble(aDr["N11"]) + Convert.ToDouble(aDr["N12"]);
                            aNewDr[IncomeItemInfoList.B10.ColumnName] = Convert.ToDouble(aDr["N13"]);
                            aNewDr[IncomeItemInfoList.B14.ColumnName] = Convert.ToDouble(aDr["N14"]);
                            aNewDr[IncomeItemInfoList.B15.ColumnName] = Convert.ToDouble(aDr["N15"]);
                            aNewDr[IncomeItemInfoList.B16.ColumnName] = Convert.ToDouble(aDr["N16"]);
                            aNewDr[IncomeItemInfoList.Betc.ColumnName] = Convert.ToDouble(aDr["N17"]);
                            // SUM2 fills both SUM and BONGY on this row, so SUM2 = 30000 gives SUM
                            // 30000 and BONGY 30000, with TOTJINRYOBI, CHUNGGU and JANGAE at 0.
                            aNewDr[IncomeItemInfoList.SUM.ColumnName] = Convert.ToDouble(aDr["SUM2"]);
                            aNewDr[IncomeItemInfoList.TOTJINRYOBI.ColumnName] = Convert.ToDouble(aDr["ZERO"]);
                            aNewDr[IncomeItemInfoList.CHUNGGU.ColumnName] = Convert.ToDouble(aDr["ZERO"]);
                            aNewDr[IncomeItemInfoList.BONGY.ColumnName] = Convert.ToDouble(aDr["SUM2"]);
                            aNewDr[IncomeItemInfoList.JANGAE.ColumnName] = Convert.ToDouble(aDr["ZERO"]);
                        }

                        // aRow advances once per added row, so it stays equal to the number of
                        // rows added since the table was cleared, which the index arithmetic above
                        // relies on.
                        m_IncomeItemInfoList.DataTable.Rows.Add(aNewDr);
                        aRow++;
                    }
                }

                // Updated after every row, merged or new, so a run of three or more equal items
                // all merge into the same pair.
                aTempItem = aDr["ITEM"].ToString();
            }
        }
    }
}
