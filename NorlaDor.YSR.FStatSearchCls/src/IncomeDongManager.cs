/*
 * Builds one SQL query per calendar year of a date range, runs it, and binds the result to a
 * C1FlexGrid as a statistic grouped by postal code and dong. The constructors store the condition,
 * grid, an optional postal code and an extra filter, then call InitDataValue, which derives the
 * ini file path, the year bounds and the WHERE fragments that every yearly SELECT reuses.
 * ExecuteLoad and ExecuteLoadSub both go through LoadData, which joins the yearly SELECTs with
 * UNION ALL. With a postal code, LoadData fills the list's table directly with a patient list.
 * Without one, it hands the rows to CombineQuery, which folds them into one row per postal code
 * with counts split by CHOJAE and UDEPT. Both Execute methods then show only the columns the
 * authority table allows and apply widths stored in the ini file.
 */
using System;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class IncomeDongManager
    {
        /// <summary>
        /// Created in InitDataValue over m_DataSet; its DataTable is the table the grid binds to
        /// and the one LoadData and CombineQuery fill.
        /// </summary>
        private IncomeDongInfoList m_IncomeDongInfoList = null;
        private DataSet m_DataSet = null;
        private C1FlexGrid m_Grid = null;
        private YSRStatSearchCondi m_Condi = null;
        /// <summary>
        /// Holds the raw postal code from the second constructor until InitDataValue turns it into
        /// an "AND P.POSTNUM = ..." clause; a non-empty value selects the patient-list path in
        /// LoadData.
        /// </summary>
        private string m_SubQuery = string.Empty;
        /// <summary>
        /// Appended directly after the other WHERE fragments in every yearly SELECT, before GROUP
        /// BY in the summary path, so it must be empty or a condition that continues the WHERE
        /// clause, starting with AND and ending with a space.
        /// </summary>
        private string m_Filter = string.Empty;
        private static string m_DataSetName = "DongInfoSet";
        /// <summary>
        /// aStartYear and aEndYear are inclusive loop bounds in LoadData; a range that ends two
        /// years after it starts produces three SELECTs, one per JSO&lt;year&gt; table.
        /// </summary>
        private int aStartYear = 0;
        private int aEndYear = 0;
        /// <summary>
        /// One of three restrictions on JS.JINRYOSIL or JS.DOCTORUID chosen by m_Condi.Cli, or
        /// empty for any other Cli value.
        /// </summary>
        private string aSubCondi = null;
        /// <summary>
        /// The same inclusive JSDATE range is applied to every year's table, so each yearly SELECT
        /// is also limited to the dates the caller asked for.
        /// </summary>
        private string aDuration = null;
        private string aUDept = null;
        /// <summary>
        /// Path of FStat_C.ini, read for the column widths and passed to the list.
        /// </summary>
        private string m_IniFile = string.Empty;


        /// <summary>
        /// 동별 수입조회
        /// </summary>
        /// <param name="aCondi"></param>
        /// <param name="aGrid"></param>
        /// <param name="aFilter"></param>
        public IncomeDongManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            // With this constructor, m_SubQuery stays empty, so LoadData builds the
            // per-postal-code summary and not the patient list.
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;
            m_SubQuery = string.Empty;

            // Called last because it reads m_Condi and m_SubQuery. It rewrites m_SubQuery in
            // place, so it may run only once per instance or the clause would be wrapped twice.
            this.InitDataValue();
        }


        /// <summary>
        /// 동별 수입조회
        /// </summary>
        /// <param name="aCondi"></param>
        /// <param name="aGrid"></param>
        /// <param name="aSubQuery"></param>
        /// <param name="aFilter"></param>
        public IncomeDongManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            // Here m_SubQuery is a bare postal code; InitDataValue wraps it in a clause only when
            // it is non-empty.
            m_SubQuery = aSubQuery;
            m_Filter = aFilter;

            this.InitDataValue();
        }


        /// <summary>
        /// Returns the list created in InitDataValue. Its DataTable is the table both Execute
        /// methods bind, format and return.
        /// </summary>
        public IncomeDongInfoList IncomeDongInfoList
        {
            get
            {
                return m_IncomeDongInfoList;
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
        /// Derives everything LoadData needs from m_Condi. Nothing is queried here; it only builds
        /// strings and objects.
        /// </summary>
        private void InitDataValue()
        {
            // Finds the last backslash in the startup path. Remove then keeps everything up to and
            // including it, which drops the final folder: "D:\P\bin" has its last backslash at
            // index 4, so Remove(5, 3) leaves "D:\P\" and the ini path becomes
            // "D:\P\windows\FStat_C.ini".
            int index = System.Windows.Forms.Application.StartupPath.LastIndexOf("\\", System.Windows.Forms.Application.StartupPath.Length);

            m_IniFile = System.Windows.Forms.Application.StartupPath.Remove(index + 1, System.Windows.Forms.Application.StartupPath.Length - index - 1);
            m_IniFile = m_IniFile + @"windows\" + "FStat_C.ini";

            // The grid uses this DataSet as its DataSource and the list's table name as its
            // DataMember, so the list must create its table inside this DataSet.
            m_DataSet = new DataSet(m_DataSetName);
            m_IncomeDongInfoList = new NorlaDor.YSR.FStatSearchCls.IncomeDongInfoList(m_DataSet, m_Condi, m_IniFile);

            // Convert.ToDateTime throws FormatException if StartDate or EndDate is not parseable
            // text, so a bad condition fails at construction.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;
            // Both bounds are inclusive. Each fragment begins with AND and ends with a space so
            // fragments can be chained after "1 = 1" or another condition.
            aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
            // For any department other than All, the enum's integer minus one is compared with
            // JS.UDEPT. An enum value that converts to 3 filters UDEPT = 2, the same code that
            // CombineQuery maps to the PUBLIC column.
            if (m_Condi.UDept != enUDept.All)
            {
                aUDept = "AND JS.UDEPT = " +
                    Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            }
            else
            {
                aUDept = string.Empty;
            }
            // 추출조건값.처방검사구분이 "진료과" 일 경우에만
            if (m_Condi.Cli == enCli.진료과별)
            {
                // Restricts JINRYOSIL to PCIDs whose YOYANGNUM equals the one on the USERINFO row
                // for this user and SubValue. Because the inner SELECT is compared with "=", it
                // must return at most one row, or the database rejects the query.
                aSubCondi = "AND JS.JINRYOSIL IN ( ";
                aSubCondi += "SELECT ";
                aSubCondi += "PCID ";
                aSubCondi += "FROM ";
                aSubCondi += "PCINFO ";
                aSubCondi += "WHERE ";
                aSubCondi += "YOYANGNUM = ( ";
                aSubCondi += "SELECT ";
                aSubCondi += "YOYANGNUM ";
                aSubCondi += "FROM ";
                aSubCondi += "USERINFO ";
                aSubCondi += "WHERE ";
                aSubCondi += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + " ";
                aSubCondi += ") ";
                aSubCondi += ") ";
            }
            // 추출조건값.처방검사구분이 "접수실" 일 경우에만
            else if (m_Condi.Cli == enCli.진료실별)
            {
                // Restricts to a single JINRYOSIL value given by SubValue.
                aSubCondi = "AND JS.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            // 추출조건값.처방검사구분이 "의사" 일 경우에만
            else if (m_Condi.Cli == enCli.담당의별)
            {
                // Restricts to a single doctor given by SubValue.
                aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else
            {
                aSubCondi = string.Empty;
            }
            // 우편번호가 지정된 경우에만
            if (m_SubQuery != string.Empty)
            {
                // After this line, a non-empty m_SubQuery always starts with "AND P.POSTNUM",
                // which LoadData appends to the patient-list SELECT.
                m_SubQuery = "AND P.POSTNUM = " + UBString.QuotedStr(m_SubQuery) + " ";
            }
        }


        /// <summary>
        /// 동별 수입조회
        /// </summary>
        /// <returns></returns>
        public DataTable ExecuteLoad()
        {
            // Both tables start empty. If LoadData returns false, no binding happens, the width
            // loop runs zero times, and an empty table is returned.
            DataTable aTable = new DataTable();
            DataTable aAuthTable = new DataTable();

            if (this.LoadData() == true)
            {
                // DataSource is set before DataMember so the grid can resolve the table name
                // inside the DataSet. The loop below then uses the same index i for a table column
                // and a grid column.
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.IncomeDongInfoList.DataTable.TableName;

                aTable = this.IncomeDongInfoList.DataTable;
                // Expected to hold rows with COL (a column name) and AUTH fields; AUTH "1" grants
                // the column.
                aAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aTable.Columns.Count > 0)
                {
                    for (int i = 0; i < aTable.Columns.Count; i++)
                    {
                        DataColumn aColumn = aTable.Columns[i];

                        // Every column is first made read-only and hidden. Only the summary
                        // columns listed below can become visible, and only if an authority row
                        // grants them. For example, CHO stays hidden unless some row has COL equal
                        // to CHO's name and AUTH "1". Any other column, such as JSYEAR, is never
                        // shown.
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aColumn.Caption;
                        m_Grid.Cols[i].Visible = false;

                        if (aColumn.ColumnName == IncomeDongInfoList.POST_NUM.ColumnName
                            || aColumn.ColumnName == IncomeDongInfoList.POST_DONG.ColumnName
                            || aColumn.ColumnName == IncomeDongInfoList.CHO.ColumnName
                            || aColumn.ColumnName == IncomeDongInfoList.JAE.ColumnName
                            || aColumn.ColumnName == IncomeDongInfoList.AREA.ColumnName
                            || aColumn.ColumnName == IncomeDongInfoList.PUBLIC.ColumnName
                            || aColumn.ColumnName == IncomeDongInfoList.BOHO1.ColumnName
                            || aColumn.ColumnName == IncomeDongInfoList.BOHO2.ColumnName
                            || aColumn.ColumnName == IncomeDongInfoList.JABO.ColumnName
                            || aColumn.ColumnName == IncomeDongInfoList.SANJAE.ColumnName
                            || aColumn.ColumnName == IncomeDongInfoList.JAEHAE.ColumnName
                            || aColumn.ColumnName == IncomeDongInfoList.DONGSUM.ColumnName
                            || aColumn.ColumnName == IncomeDongInfoList.ILBAN.ColumnName
                            )
                        {
                            // Linear scan of the authority rows; the first granting row is enough,
                            // so the loop breaks.
                            for (int k = 0; k < aAuthTable.Rows.Count; k++)
                            {
                                DataRow aRow = aAuthTable.Rows[k];

                                if (aRow["AUTH"].ToString() == "1"
                                    && aRow["COL"].ToString() == aColumn.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            //----- 조회 전 환자 목록 Grid Width 값을 잡아준다.
            string aLoadedWidth = string.Empty;
            int index = 0;
            
            System.Text.StringBuilder aWidth = new System.Text.StringBuilder(512);
            // Reads key "<StatId>_WIDTH" from section "TwoGrid" of the ini file into a
            // 512-character buffer. "NoData" comes back when the key is absent.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", aWidth, 512, m_IniFile);
            
            aLoadedWidth = aWidth.ToString();

            // The stored value is a space-separated list of integer widths. Each pass takes the
            // first token and trims it off. With "60 120 80", column 0 gets 60, column 1 gets 120,
            // and column 2 gets 80. With fewer tokens than columns, the last token has no space
            // and is never removed, so it is reused for every remaining column. A token that is
            // not a number makes Convert.ToInt32 throw.
            if (!(aLoadedWidth == "NoData" || aLoadedWidth.Trim() == ""))
            {
                for (int i = 0; i < aTable.Columns.Count; i++)
                {
                    index = aLoadedWidth.IndexOf(" ", 0, aLoadedWidth.Length);

                    int aWidthValue;

                    if (!(index == -1))
                    {
                        aWidthValue = System.Convert.ToInt32(aLoadedWidth.Substring(0, index));
                        
                        aLoadedWidth = aLoadedWidth.Remove(0, index).Trim();
                    }
                    else
                    {
                        aWidthValue = System.Convert.ToInt32(aLoadedWidth);
                    }

                    m_Grid.Cols[i].Width = aWidthValue;
                }
            }

            // Looks the column up by name. POST_NUM gets a highlighted background and centered
            // text after the widths are set.
            m_Grid.Cols[IncomeDongInfoList.POST_NUM.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
            m_Grid.Cols[IncomeDongInfoList.POST_NUM.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            // Returns the list's own table, the same object the grid is bound to, not a copy.
            return aTable;
        }


        /// <summary>
        /// 동별 수입조회
        /// </summary>
        /// <returns></returns>
        public DataTable ExecuteLoadSub()
        {
            // Same flow as ExecuteLoad, but the columns that can be shown are the five the
            // postal-code query selects. Width loading sits inside the success branch, and no
            // column is restyled afterward.
            DataTable aTable = new DataTable();
            DataTable aAuthTable = new DataTable();

            if (this.LoadData() == true)
            {
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.IncomeDongInfoList.DataTable.TableName;

                aTable = this.IncomeDongInfoList.DataTable;
                aAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aTable.Columns.Count > 0)
                {
                    for (int i = 0; i < aTable.Columns.Count; i++)
                    {
                        DataColumn aColumn = aTable.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aColumn.Caption;
                        m_Grid.Cols[i].Visible = false;

                        // These are the columns the patient-list SELECT in LoadData produces;
                        // showing any of them still requires an AUTH "1" row.
                        if (aColumn.ColumnName == IncomeDongInfoList.CNO.ColumnName
                            || aColumn.ColumnName == IncomeDongInfoList.PATIENT.ColumnName
                            || aColumn.ColumnName == IncomeDongInfoList.JSDATE.ColumnName
                            || aColumn.ColumnName == IncomeDongInfoList.UDEPTHAN.ColumnName
                            || aColumn.ColumnName == IncomeDongInfoList.ADDRESS.ColumnName
                            )
                        {
                            for (int k = 0; k < aAuthTable.Rows.Count; k++)
                            {
                                DataRow aRow = aAuthTable.Rows[k];

                                if (aRow["AUTH"].ToString() == "1"
                                    && aRow["COL"].ToString() == aColumn.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                //----- 조회 전 환자 목록 Grid Width 값을 잡아준다.
                string aLoadedWidth = string.Empty;
                int index = 0;

                System.Text.StringBuilder aWidth = new System.Text.StringBuilder(512);
                // Shares the "<StatId>_WIDTH" key and its parsing with ExecuteLoad, so one stored
                // width list applies to whichever table this StatId loads.
                CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", aWidth, 512, m_IniFile);

                aLoadedWidth = aWidth.ToString();

                if (!(aLoadedWidth == "NoData" || aLoadedWidth.Trim() == ""))
                {
                    for (int i = 0; i < aTable.Columns.Count; i++)
                    {
                        index = aLoadedWidth.IndexOf(" ", 0, aLoadedWidth.Length);

                        int aWidthValue;

                        if (!(index == -1))
                        {
                            aWidthValue = System.Convert.ToInt32(aLoadedWidth.Substring(0, index));

                            aLoadedWidth = aLoadedWidth.Remove(0, index).Trim();
                        }
                        else
                        {
                            aWidthValue = System.Convert.ToInt32(aLoadedWidth);
                        }

                        m_Grid.Cols[i].Width = aWidthValue;
                    }
                }
            }

            return aTable;
        }


        /// <summary>
        /// 동별 수입조회
        /// </summary>
        /// <returns></returns>
        private bool LoadData()
        {
            // Starts as null. In C#, += on a null string concatenates as if it were empty, so the
            // first SELECT needs no special case.
            string aQuery = null;

            if (m_DataSet != null)
            {
                // Appends one SELECT for each year from aStartYear to aEndYear inclusive, reading
                // that year's JSO<year> table under the alias JS.
                for (int i = aStartYear; i <= aEndYear; i++)
                {
                    // 우편번호가 지정된 경우 환자 목록
                    if (m_SubQuery != string.Empty)
                    {
                        // The patient list selects one row per JSO record. Doctors are limited to
                        // USERINFO users that share the current user's YOYANGNUM, and patients
                        // must have a 7-character POSTNUM. The postal-code clause in m_SubQuery
                        // narrows the result to one code.
                        aQuery += "SELECT ";
                        aQuery += "P.CNO, ";
                        aQuery += "P.PATIENT, ";
                        aQuery += "JS.JSDATE, ";
                        aQuery += "GetUDeptToHan(JS.UDEPT) AS UDEPTHAN, ";
                        aQuery += "P.ADDRESS ";
                        aQuery += "FROM ";
                        aQuery += "JSO" + i.ToString() + " JS ";
                        aQuery += "INNER JOIN PATIENT P ";
                        aQuery += "ON JS.CNO = P.CNO ";
                        aQuery += "WHERE ";
                        aQuery += "LENGTH(P.POSTNUM) = 7 ";
                        aQuery += "AND P.POSTNUM IS NOT NULL ";
                        aQuery += "AND P.POSTNUM <> '' ";
                        aQuery += "AND JS.DOCTORUID IN ( ";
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
                        aQuery += aDuration;
                        aQuery += aSubCondi;
                        aQuery += aUDept;
                        aQuery += m_SubQuery;
                        aQuery += m_Filter;
                    }
                    else
                    {
                        // The summary joins three grouped subqueries on POST_NUM: B1 counts rows
                        // per postal code, B2 per postal code and CHOJAE, and B3 per postal code
                        // and UDEPT. Each output row is one CHOJAE and UDEPT pair for a postal
                        // code in one year, with B1's SUM repeated on every such row. For example,
                        // a code with two CHOJAE values and three UDEPT values yields six rows
                        // that year, all with the same SUM.
                        aQuery += "SELECT ";
                        aQuery += "B1.POST_NUM, ";
                        aQuery += "B1.POST_DONG, ";
                        aQuery += "B2.CHOJAE, ";
                        aQuery += "B2.CHOJAESUM, ";
                        aQuery += "B3.UDEPT, ";
                        aQuery += "B3.UDEPTSUM, ";
                        aQuery += "B1.SUM, ";
                        // Tags every row with its year as a literal. After UNION ALL, this is the
                        // only way CombineQuery can tell the same postal code's rows from
                        // different years apart.
                        aQuery += i.ToString() + " AS JSYEAR ";
                        aQuery += "FROM ";
                        aQuery += "( ";
                        aQuery += "SELECT ";
                        aQuery += "A3.POST_NUM, ";
                        aQuery += "A3.POST_DONG, ";
                        aQuery += "COUNT(*) AS SUM ";
                        aQuery += "FROM ";
                        aQuery += "( ";
                        aQuery += "SELECT ";
                        aQuery += "* ";
                        aQuery += "FROM ";
                        aQuery += "PATIENT ";
                        aQuery += "WHERE ";
                        // All three subqueries repeat the same patient filter and the same
                        // appended fragments, so B1, B2 and B3 count the same set of rows and
                        // their totals agree.
                        aQuery += "POSTNUM IS NOT NULL ";
                        aQuery += "AND TRIM(POSTNUM) <> '' ";
                        aQuery += "AND LENGTH(POSTNUM) = 7 ";
                        aQuery += ") A1 ";
                        aQuery += "INNER JOIN JSO" + i.ToString() + " JS ";
                        aQuery += "ON A1.CNO = JS.CNO ";
                        aQuery += "INNER JOIN POSTNUM A3 ";
                        aQuery += "ON A1.POSTNUM = A3.POST_NUM ";
                        aQuery += "WHERE ";
                        // "1 = 1" lets aDuration, aSubCondi, aUDept and m_Filter each begin with
                        // AND, whether or not the ones before them are empty.
                        aQuery += "1 = 1 ";
                        aQuery += aDuration;
                        aQuery += aSubCondi;
                        aQuery += aUDept;
                        aQuery += m_Filter;
                        aQuery += "GROUP BY A3.POST_NUM, A3.POST_DONG ";
                        aQuery += ") B1 ";
                        aQuery += "INNER JOIN ( ";
                        aQuery += "SELECT ";
                        aQuery += "A3.POST_NUM, ";
                        aQuery += "A3.POST_DONG, ";
                        aQuery += "JS.CHOJAE, ";
                        aQuery += "COUNT(*) AS CHOJAESUM ";
                        aQuery += "FROM ";
                        aQuery += "( ";
                        aQuery += "SELECT ";
                        aQuery += "* ";
                        aQuery += "FROM ";
                        aQuery += "PATIENT ";
                        aQuery += "WHERE ";
                        aQuery += "POSTNUM IS NOT NULL ";
                        aQuery += "AND TRIM(POSTNUM) <> '' ";
                        aQuery += "AND LENGTH(POSTNUM) = 7 ";
                        aQuery += ") A1 ";
                        aQuery += "INNER JOIN JSO" + i.ToString() + " JS ";
                        aQuery += "ON A1.CNO = JS.CNO ";
                        aQuery += "INNER JOIN POSTNUM A3 ";
                        aQuery += "ON A1.POSTNUM = A3.POST_NUM ";
                        aQuery += "WHERE ";
                        aQuery += "1 = 1 ";
                        aQuery += aDuration;
                        aQuery += aSubCondi;
                        aQuery += aUDept;
                        aQuery += m_Filter;
                        aQuery += "GROUP BY A3.POST_NUM, A3.POST_DONG, JS.CHOJAE ";
                        aQuery += ") B2 ";
                        aQuery += "ON B1.POST_NUM = B2.POST_NUM ";
                        aQuery += "INNER JOIN ( ";
                        aQuery += "SELECT ";
                        aQuery += "A3.POST_NUM, ";
                        aQuery += "A3.POST_DONG, ";
                        aQuery += "JS.UDEPT, ";
                        aQuery += "COUNT(*) AS UDEPTSUM ";
                        aQuery += "FROM ";
                        aQuery += "( ";
                        aQuery += "SELECT ";
                        aQuery += "* ";
                        aQuery += "FROM ";
                        aQuery += "PATIENT ";
                        aQuery += "WHERE ";
                        aQuery += "POSTNUM IS NOT NULL ";
                        aQuery += "AND TRIM(POSTNUM) <> '' ";
                        aQuery += "AND LENGTH(POSTNUM) = 7 ";
                        aQuery += ") A1 ";
                        aQuery += "INNER JOIN JSO" + i.ToString() + " JS ";
                        aQuery += "ON A1.CNO = JS.CNO ";
                        aQuery += "INNER JOIN POSTNUM A3 ";
                        aQuery += "ON A1.POSTNUM = A3.POST_NUM ";
                        aQuery += "WHERE ";
                        aQuery += "1 = 1 ";
                        aQuery += aDuration;
                        aQuery += aSubCondi;
                        aQuery += aUDept;
                        aQuery += m_Filter;
                        aQuery += "GROUP BY A3.POST_NUM, A3.POST_DONG, JS.UDEPT ";
                        aQuery += ") B3 ";
                        aQuery += "ON B2.POST_NUM = B3.POST_NUM ";
                    }
                    
                    // 이 다음에 검색하는 연도가 있을 경우
                    if (i < aEndYear)
                    {
                        // UNION ALL, unlike UNION, keeps identical rows, and it is inserted only
                        // between years, so nothing dangles after the last SELECT.
                        aQuery += "UNION ALL ";
                    }
                }

                // 우편번호가 지정된 경우 환자 목록
                if (m_SubQuery != string.Empty)
                {
                    // Positional ordering applies to the whole union. The patient list sorts by
                    // CNO, PATIENT and JSDATE. The summary sorts by POST_NUM first, which
                    // CombineQuery depends on: it starts a new output row whenever POST_NUM
                    // changes, so all rows for one code must be adjacent.
                    aQuery += "ORDER BY 1, 2, 3 ";
                }
                else
                {
                    aQuery += "ORDER BY 1, 2 ";
                }

                // Clearing both the DataSet and the list's table means a repeated load replaces
                // the rows instead of appending. CombineQuery's row index counting also assumes
                // the table starts empty.
                m_DataSet.Clear();
                m_IncomeDongInfoList.DataTable.Clear();

                // 우편번호가 지정된 경우 환자 목록
                if (m_SubQuery != string.Empty)
                {
                    // The patient-list columns already match the list's table, so it is filled
                    // directly.
                    YSRConnect.YSRExecuteFill(aQuery, m_IncomeDongInfoList.DataTable);
                }
                else
                {
                    // Summary rows need folding, so CombineQuery builds the list's rows itself.
                    this.CombineQuery(aQuery);
                }

                if (m_IncomeDongInfoList.Count >= 0)
                {
                    // Captions are set after filling; the Execute methods copy them to the grid's
                    // column headers.
                    m_IncomeDongInfoList.SetColsCaption();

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
        /// Adds aValue to the current count in aTarget[aColumn] only the first time aKey is seen
        /// for the current postal code, recording aKey as it does so. Otherwise it returns the
        /// stored count unchanged. If CHO holds "5" and key "&lt;year&gt;C1" is new with value 3,
        /// it returns "8". The same key again returns "8" without adding, which undoes the row
        /// repetition that the three-way join creates.
        /// </summary>
        private static string AddCount(System.Collections.ArrayList aSeen, string aKey, DataRow aTarget, string aColumn, object aValue)
        {
            if (aSeen.Contains(aKey))
            {
                return aTarget[aColumn].ToString();
            }
            aSeen.Add(aKey);
            return Convert.ToString(Convert.ToInt64(aTarget[aColumn]) + Convert.ToInt64(aValue));
        }


        /// <summary>
        /// Folds the sorted summary rows into one list row per postal code. Counts are added once
        /// per year and category, so a year's total is not multiplied by the number of CHOJAE and
        /// UDEPT combinations.
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            // POST_NUM of the group being built. It starts empty, and the query only returns
            // 7-character codes, so the first row always opens a new group.
            string aPostNum = string.Empty;
            // Number of rows added so far; aRowCount - 1 is the index of the current group's row
            // in the list's table, valid because LoadData cleared the table first.
            int aRowCount = 0;
            // Keys already counted for the current postal code: "<year>S" for SUM,
            // "<year>C<CHOJAE>" and "<year>U<UDEPT>".
            System.Collections.ArrayList aSeen = new System.Collections.ArrayList();

            // Filled into a separate working table; only rows built from it reach the list's
            // table.
            DataTable aTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
            {
                for (int i = 0; i < aTable.Rows.Count; i ++)
                {
                    DataRow aRow = aTable.Rows[i];
                    
                    if (aPostNum != aRow["POST_NUM"].ToString())
                    {
                        DataRow aNewRow = m_IncomeDongInfoList.DataTable.NewRow();

                        // Every category starts at "0", so a category with no row for this code
                        // stays zero and never null.
                        aNewRow[IncomeDongInfoList.CHO.ColumnName] = "0";
                        aNewRow[IncomeDongInfoList.JAE.ColumnName] = "0";
                        aNewRow[IncomeDongInfoList.ILBAN.ColumnName] = "0";
                        aNewRow[IncomeDongInfoList.AREA.ColumnName] = "0";
                        aNewRow[IncomeDongInfoList.PUBLIC.ColumnName] = "0";
                        aNewRow[IncomeDongInfoList.BOHO1.ColumnName] = "0";
                        aNewRow[IncomeDongInfoList.BOHO2.ColumnName] = "0";
                        aNewRow[IncomeDongInfoList.JABO.ColumnName] = "0";
                        aNewRow[IncomeDongInfoList.SANJAE.ColumnName] = "0";
                        aNewRow[IncomeDongInfoList.JAEHAE.ColumnName] = "0";
                        aNewRow[IncomeDongInfoList.DONGSUM.ColumnName] = aRow["SUM"].ToString();
                        aNewRow[IncomeDongInfoList.POST_NUM.ColumnName] = aRow["POST_NUM"].ToString();
                        aNewRow[IncomeDongInfoList.POST_DONG.ColumnName] = aRow["POST_DONG"].ToString();

                        // CHOJAE "1" counts as CHO; every other value, not just one specific code,
                        // goes to JAE.
                        if (aRow["CHOJAE"].ToString() == "1")
                        {
                            aNewRow[IncomeDongInfoList.CHO.ColumnName] = aRow["CHOJAESUM"].ToString();
                        }
                        else
                        {
                            aNewRow[IncomeDongInfoList.JAE.ColumnName] = aRow["CHOJAESUM"].ToString();
                        }

                        // UDEPT codes 0 to 7 map to eight columns. Any other code leaves all of
                        // them at zero while its rows still count in DONGSUM.
                        switch (aRow["UDEPT"].ToString())
                        {
                            case "0" :
                                aNewRow[IncomeDongInfoList.ILBAN.ColumnName] = aRow["UDEPTSUM"].ToString();
                                break;
                            
                            case "1" :
                                aNewRow[IncomeDongInfoList.AREA.ColumnName] = aRow["UDEPTSUM"].ToString();
                                break;

                            case "2" :
                                aNewRow[IncomeDongInfoList.PUBLIC.ColumnName] = aRow["UDEPTSUM"].ToString();
                                break;

                            case "3" :
                                aNewRow[IncomeDongInfoList.BOHO1.ColumnName] = aRow["UDEPTSUM"].ToString();
                                break;

                            case "4" :
                                aNewRow[IncomeDongInfoList.BOHO2.ColumnName] = aRow["UDEPTSUM"].ToString();
                                break;

                            case "5" :
                                aNewRow[IncomeDongInfoList.JABO.ColumnName] = aRow["UDEPTSUM"].ToString();
                                break;

                            case "6" :
                                aNewRow[IncomeDongInfoList.SANJAE.ColumnName] = aRow["UDEPTSUM"].ToString();
                                break;

                            case "7" :
                                aNewRow[IncomeDongInfoList.JAEHAE.ColumnName] = aRow["UDEPTSUM"].ToString();
                                break;
                        }

                        aPostNum = aRow["POST_NUM"].ToString();
                        // Resets the seen keys for the new code and seeds them with this first
                        // row's three keys. Later rows of the same year and category then skip
                        // re-adding counts already written into the new row.
                        aSeen.Clear();
                        aSeen.Add(aRow["JSYEAR"].ToString() + "S");
                        aSeen.Add(aRow["JSYEAR"].ToString() + "C" + aRow["CHOJAE"].ToString());
                        aSeen.Add(aRow["JSYEAR"].ToString() + "U" + aRow["UDEPT"].ToString());
                        
                        m_IncomeDongInfoList.DataTable.Rows.Add(aNewRow);

                        aRowCount++;
                    }
                    else
                    {
                        // Values are read from aTarget at the same index and written through the
                        // wrapper's SetValue. Example for one code and year, as (CHOJAE, UDEPT,
                        // SUM, CHOJAESUM, UDEPTSUM): (1,0,10,6,4) opens the row with DONGSUM 10,
                        // CHO 6, ILBAN 4. Then (1,2,10,6,6) adds only PUBLIC 6. Then (2,0,10,4,4)
                        // adds only JAE 4, and (2,2,10,4,6) adds nothing.
                        UBDataRowInfo aDataRowInfo = m_IncomeDongInfoList.GetItem(aRowCount - 1);
                        DataRow aTarget = m_IncomeDongInfoList.DataTable.Rows[aRowCount - 1];
                        string aYear = aRow["JSYEAR"].ToString();
                        string aCKey = aYear + "C" + aRow["CHOJAE"].ToString();
                        string aUKey = aYear + "U" + aRow["UDEPT"].ToString();

                        // SUM is the same on every row of a year, so it is added once per year.
                        // Rows for the same code in another year carry a new key and are added on
                        // top.
                        aDataRowInfo.SetValue(IncomeDongInfoList.DONGSUM, AddCount(aSeen, aYear + "S", aTarget, IncomeDongInfoList.DONGSUM.ColumnName, aRow["SUM"]));

                        if (aRow["CHOJAE"].ToString() == "1")
                        {
                            aDataRowInfo.SetValue(IncomeDongInfoList.CHO, AddCount(aSeen, aCKey, aTarget, IncomeDongInfoList.CHO.ColumnName, aRow["CHOJAESUM"]));
                        }
                        else
                        {
                            aDataRowInfo.SetValue(IncomeDongInfoList.JAE, AddCount(aSeen, aCKey, aTarget, IncomeDongInfoList.JAE.ColumnName, aRow["CHOJAESUM"]));
                        }

                        // Same UDEPT mapping as for a new row, but through AddCount, so each
                        // year's UDEPT count is added once.
                        switch (aRow["UDEPT"].ToString())
                        {
                            case "0":
                                aDataRowInfo.SetValue(IncomeDongInfoList.ILBAN, AddCount(aSeen, aUKey, aTarget, IncomeDongInfoList.ILBAN.ColumnName, aRow["UDEPTSUM"]));
                                break;

                            case "1":
                                aDataRowInfo.SetValue(IncomeDongInfoList.AREA, AddCount(aSeen, aUKey, aTarget, IncomeDongInfoList.AREA.ColumnName, aRow["UDEPTSUM"]));
                                break;

                            case "2":
                                aDataRowInfo.SetValue(IncomeDongInfoList.PUBLIC, AddCount(aSeen, aUKey, aTarget, IncomeDongInfoList.PUBLIC.ColumnName, aRow["UDEPTSUM"]));
                                break;

                            case "3":
                                aDataRowInfo.SetValue(IncomeDongInfoList.BOHO1, AddCount(aSeen, aUKey, aTarget, IncomeDongInfoList.BOHO1.ColumnName, aRow["UDEPTSUM"]));
                                break;

                            case "4":
                                aDataRowInfo.SetValue(IncomeDongInfoList.BOHO2, AddCount(aSeen, aUKey, aTarget, IncomeDongInfoList.BOHO2.ColumnName, aRow["UDEPTSUM"]));
                                break;

                            case "5":
                                aDataRowInfo.SetValue(IncomeDongInfoList.JABO, AddCount(aSeen, aUKey, aTarget, IncomeDongInfoList.JABO.ColumnName, aRow["UDEPTSUM"]));
                                break;

                            case "6":
                                aDataRowInfo.SetValue(IncomeDongInfoList.SANJAE, AddCount(aSeen, aUKey, aTarget, IncomeDongInfoList.SANJAE.ColumnName, aRow["UDEPTSUM"]));
                                break;

                            case "7":
                                aDataRowInfo.SetValue(IncomeDongInfoList.JAEHAE, AddCount(aSeen, aUKey, aTarget, IncomeDongInfoList.JAEHAE.ColumnName, aRow["UDEPTSUM"]));
                                break;
                        }
                    }
                }
            }
        }
    }
}
