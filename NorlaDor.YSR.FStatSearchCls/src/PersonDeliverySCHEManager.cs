/*
 * Builds and runs a delivery-schedule statistics query for a C1FlexGrid and shows its result in
 * that grid. The constructor turns the search conditions into SQL filter fragments. ExecuteLoad
 * then calls LoadData, which runs the query into the info list's table, and binds that table to
 * the grid. LoadData first reads the smallest and largest LASTVISIT years from PATIENT and emits
 * one union block per year in that range, so which per-year tables are queried depends on the
 * data. After binding, ExecuteLoad hides each column that is not both in a fixed list and granted
 * by the column-authority table, then applies column widths read from an ini file whose path
 * InitDataValue derives from the startup folder.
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
    /// Holds one DataSet named by m_DataSetName that contains the info list's table; the two public
    /// properties return the same objects that ExecuteLoad binds to the grid.
    /// </summary>
    public class PersonDeliverySCHEManager
    {
        /// <summary>
        /// Created in InitDataValue on top of m_DataSet; its DataTable is filled in LoadData and
        /// used as the grid's DataMember.
        /// </summary>
        PersonDeliverySCHEInfoList m_PersonDeliverySCHEInfoList;
        DataSet m_DataSet;

        /// <summary>
        /// Each manager keeps its own grid, conditions and built SQL fragments.
        /// </summary>
        string m_Filter = string.Empty;
        /// <summary>
        /// Built in InitDataValue, handed to the info list, and read again in ExecuteLoad for the
        /// OneGrid width key.
        /// </summary>
        private string m_IniFile = string.Empty;
        C1.Win.C1FlexGrid.C1FlexGrid m_Grid;
        YSRComClass.YSRStatSearchCondi m_Condi;

        /// <summary>
        /// Static, so every instance gives its DataSet the same name.
        /// </summary>
        static string m_DataSetName = "DeliverySCHEInfoSet";

        int aStartYear;
        int aEndYear;

        /// <summary>
        /// SQL fragments built once in InitDataValue and appended to the WHERE clause in LoadData,
        /// in the order duration, sub-condition, department; an empty fragment adds no filter.
        /// </summary>
        string aSubCondi;
        string aDuration;
        string aUDept;

        /// <summary>
        /// The condition and grid are stored before InitDataValue runs, because that method reads
        /// m_Condi throughout.
        /// </summary>
        public PersonDeliverySCHEManager(YSRComClass.YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;
            
            InitDataValue();
        }

        public PersonDeliverySCHEManager(YSRComClass.YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;

            InitDataValue();
        }

        public PersonDeliverySCHEInfoList PersonDeliverySCHEInfoList
        {
            get { return m_PersonDeliverySCHEInfoList; }
        }
        public DataSet DataSet
        {
            get { return m_DataSet; }
        }

        /// <summary>
        /// Derives the ini path, creates the DataSet and info list, and turns m_Condi into the
        /// WHERE fragments. Convert.ToDateTime throws if StartDate or EndDate cannot be parsed as a
        /// date, so construction fails on such input.
        /// </summary>
        private void InitDataValue()
        {
            // Cuts StartupPath after its last backslash and appends windows\FStat_C.ini, so a
            // startup path ...\A\B gives ...\A\windows\FStat_C.ini.
            int aIndex = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(aIndex + 1, Application.StartupPath.Length - aIndex - 1);
            m_IniFile += "windows\\FStat_C.ini";

            m_DataSet = new DataSet(m_DataSetName);

            // The DataSet has to exist first because the info list is built on it.
            m_PersonDeliverySCHEInfoList = new PersonDeliverySCHEInfoList(m_DataSet, m_Condi, m_IniFile);
            
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // With rbStandEdc set, the range filters EDC directly between StartDate and EndDate;
            // otherwise cbxPgWeek chooses a filter on the computed pregnancy week.
            if (m_Condi.rbStandEdc == true)
            {
                aDuration = "AND EDC >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                aDuration = aDuration + "AND EDC <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
            }
            else
            {
                // A week value of 0 adds no week filter, 41 means 41 or more, and any other value
                // means that exact week, so 30 appends ")/7 = 30 ".
                if (m_Condi.cbxPgWeek == 0) //전체
                {
                    aDuration = string.Empty;
                }
                else if (m_Condi.cbxPgWeek == 41) // 41주 이상
                {
                    // The week is the number of days from OB.EDC - 280 to StandDate divided by 7;
                    // with 100 days and integer division this gives 14. The unit is written quoted
                    // when UsingPostgreSql is set and bare otherwise.
                    aDuration = "AND DATEDIFF(" +
                                (YSRConnect.UsingPostgreSql ? "'DAY'" : "DAY") +
                                ", OB.EDC - 280, " + UBString.QuotedStr(m_Condi.StandDate) + ")/7 >= ";
                    aDuration = aDuration + m_Condi.cbxPgWeek.ToString() + " ";
                }
                else
                {
                    aDuration = "AND DATEDIFF(" +
                                (YSRConnect.UsingPostgreSql ? "'DAY'" : "DAY") +
                                ", OB.EDC - 280, " + UBString.QuotedStr(m_Condi.StandDate) + ")/7 = ";
                    aDuration = aDuration + m_Condi.cbxPgWeek.ToString() + " ";
                }
            }

            if (m_Condi.UDept != enUDept.All)
            {
                // The enum's integer value minus one is compared with PA.UDEPT, so an enum value
                // of 2 filters on PA.UDEPT = 1; enUDept.All adds nothing.
                aUDept = "AND PA.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            }
            else
                aUDept = string.Empty;

            // Only 진료과별 and 진료실별 add a filter, on JS.JINRYOSIL or JS.DOCTORUID respectively,
            // compared with SubValue; any other Cli value leaves the fragment empty.
            switch (m_Condi.Cli)
            {
                case enCli.진료과별: aSubCondi = "AND JS.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue); break;
                case enCli.진료실별: aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue); break;
                default: aSubCondi = string.Empty; break;
            }            
        }

        /// <summary>
        /// Loads the data, configures the grid and returns the loaded table. When LoadData returns
        /// false, the grid binding is not touched and a new empty DataTable is returned, so the
        /// width loop below sets nothing.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable exDataTable = new DataTable();
            DataTable exColAuth = new DataTable();

            if (LoadData())
            {
                // Binding through the DataSet, with DataMember set to the table name, makes the
                // grid show the info list's table.
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = m_PersonDeliverySCHEInfoList.DataTable.TableName;

                exDataTable = this.PersonDeliverySCHEInfoList.DataTable;
                // A row grants visibility when its COL names the column and its AUTH is "1"; any
                // other AUTH value grants nothing.
                exColAuth = YSRComClass.YSRQueryCom.GetColumnAuth(m_Condi);

                if (exDataTable.Columns.Count > 0)
                {
                    for (int i = 0; i < exDataTable.Columns.Count; i++)
                    {
                        DataColumn aDataColumn = exDataTable.Columns[i];

                        // Grid column i is treated as matching data column i. Each such column is
                        // made read-only and takes the DataColumn caption that was set during the
                        // load.
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aDataColumn.Caption;

                        // Hidden by default. A column becomes visible only if its name is one of
                        // the eleven listed below and the authority table has a matching AUTH "1"
                        // row, so columns outside the list stay hidden whatever the table says.
                        m_Grid.Cols[i].Visible = false;
                        if (aDataColumn.ColumnName == PersonDeliverySCHEInfoList.CNO.ColumnName ||
                            aDataColumn.ColumnName == PersonDeliverySCHEInfoList.TEL.ColumnName ||
                            aDataColumn.ColumnName == PersonDeliverySCHEInfoList.PATIENT.ColumnName||
                            aDataColumn.ColumnName == PersonDeliverySCHEInfoList.LASTVISIT.ColumnName ||
                            aDataColumn.ColumnName == PersonDeliverySCHEInfoList.FATHER.ColumnName ||
                            aDataColumn.ColumnName == PersonDeliverySCHEInfoList.PGWEEK.ColumnName ||
                            aDataColumn.ColumnName == PersonDeliverySCHEInfoList.PREGI.ColumnName ||
                            aDataColumn.ColumnName == PersonDeliverySCHEInfoList.LMP.ColumnName ||
                            aDataColumn.ColumnName == PersonDeliverySCHEInfoList.EDC.ColumnName ||
                            aDataColumn.ColumnName == PersonDeliverySCHEInfoList.UNAME.ColumnName ||
                            aDataColumn.ColumnName == PersonDeliverySCHEInfoList.JINRYOSIL.ColumnName)
                        {
                            for (int j = 0; j < exColAuth.Rows.Count; j++)
                            {
                                DataRow aDataRow = exColAuth.Rows[j];
                                if (aDataRow["AUTH"].ToString() == "1" && aDataRow["COL"].ToString() == aDataColumn.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            string aCombineString = String.Empty;
            int aWidth = 0;

            StringBuilder aWidthSB = new StringBuilder(0x200);
            // Widths come from section OneGrid, key StatId followed by _WIDTH. The default NoData
            // marks a missing key and skips the loop, as does a blank value.
            YSRComClass.CiniMgr.GetPrivateProfileString("OneGrid"
                                                       , m_Condi.StatId.ToString() + "_WIDTH"
                                                       , "NoData"
                                                       , aWidthSB, 0x200, this.m_IniFile);

            aCombineString = aWidthSB.ToString();

            if (aCombineString != "NoData" && aCombineString.Trim() != "")
            {
                // Space-separated widths are used left to right, one per column, and once a single
                // token remains it is reused for every later column. With "80 120 60" and four
                // columns the widths become 80, 120, 60, 60. A non-numeric token makes
                // Convert.ToInt32 throw.
                for (int i = 0; i < exDataTable.Columns.Count; i++)
                {
                    int aIndex = aCombineString.IndexOf(" ", 0, aCombineString.Length);
                    if (aIndex != -1)
                    {
                        aWidth = Convert.ToInt32(aCombineString.Substring(0, aIndex));
                        // Trim after Remove drops the separator and any extra spaces before the
                        // next token.
                        aCombineString = aCombineString.Remove(0, aIndex).Trim();
                    }
                    else
                    {
                        aWidth = Convert.ToInt32(aCombineString);
                    }
                    m_Grid.Cols[i].Width = aWidth;
                }
            }

            return exDataTable;
        }

        /// <summary>
        /// Builds the complete statistics query, replaces the info list's rows with its result and
        /// sets the captions; returns false when m_DataSet is null.
        /// </summary>
        private bool LoadData()
        {
            string aQuery = null;

            // Both default to now, so if PATIENT returns no row the year range shrinks to the
            // current year alone.
            DateTime aMAXMAXLV = DateTime.Now;
            DateTime aMAXMINLV = DateTime.Now;

            int aMAXLV = 0;
            int aMINLV = 0;

            #region 최소, 최대 조회기간 설정
            // The smallest and largest LASTVISIT years decide which per-year JSO and JSI tables
            // the main query reads.
            aQuery = string.Empty;
            aQuery = aQuery + "SELECT                                 ";
            aQuery = aQuery + "\t  MAX(LASTVISIT) AS MAXLV,            ";
            aQuery = aQuery + "\t  MIN(LASTVISIT) AS MINLV             ";
            aQuery = aQuery + "FROM                                   ";
            aQuery = aQuery + "   PATIENT;";

            try
            {
                DataTable aDataTable = YSRConnect.YSRExecuteFill(aQuery, "PAITNET");

                if (aDataTable.Rows.Count > 0)
                {
                    DataRow aDataRow = aDataTable.Rows[0];

                    // Convert.ToDateTime on the string form throws when either value is null,
                    // because it then reads as an empty string; that is handled by the catch
                    // below.
                    aMAXMAXLV = Convert.ToDateTime(aDataRow["MAXLV"].ToString());
                    aMAXMINLV = Convert.ToDateTime(aDataRow["MINLV"].ToString());
                }

                aMAXLV = Convert.ToInt32(aMAXMAXLV.Year);
                aMINLV = Convert.ToInt32(aMAXMINLV.Year);
            }
            catch (Exception ex)
            {
                // Any failure in this block shows the message and leaves aMINLV and aMAXLV at 0,
                // and loading continues with that range.
                MessageBox.Show(ex.Message, "에러", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            #endregion

            if (m_DataSet != null)
            {

                aQuery = string.Empty;
                aQuery = aQuery + "SELECT                                                                ";
                aQuery = aQuery + "   OB.CNO AS CNO,                                                     ";
                aQuery = aQuery + "\t  PA.PATIENT AS PATIENT,                                             ";
                // PGWEEK uses the same week formula as the duration filter, so the filter and the
                // displayed week agree.
                aQuery = aQuery + "\t  DATEDIFF(" +
                                  (YSRConnect.UsingPostgreSql ? "'DAY'" : "DAY") +
                                  ", OB.EDC - 280, " + UBString.QuotedStr(m_Condi.StandDate) +
                                  ")/7 AS PGWEEK,";
                aQuery = aQuery + "\t  US.UNAME AS UNAME,                                                 ";
                aQuery = aQuery + "\t  JS.JINRYOSIL AS JINRYOSIL,                                         ";
                aQuery = aQuery + "\t  PA.FATHER AS FATHER,                                               ";
                aQuery = aQuery + "\t  PA.PREGI AS PREGI,                                                 ";
                aQuery = aQuery + "\t  PA1.TEL2 AS TEL,                                                     ";
                aQuery = aQuery + "\t  PA.LASTVISIT AS LASTVISIT,                                         ";
                aQuery = aQuery + "\t  OB.LMP AS LMP,                                                     ";
                aQuery = aQuery + "\t  OB.EDC AS EDC                                                      ";
                aQuery = aQuery + "FROM                                                                  ";
                // Each chart's OBVITAL rows are narrowed to the row whose INDATE+INTIME, cast to a
                // timestamp, is that chart's latest; two rows at the same latest moment both
                // remain.
                aQuery = aQuery + "\t  OBVITAL AS OB                                                      ";
                aQuery = aQuery + "INNER JOIN                                                            ";
                aQuery = aQuery + "(                                                                     ";
                aQuery = aQuery + "   SELECT                                                             ";
                aQuery = aQuery + "      CNO,                                                            ";
                aQuery = aQuery + "    \t MAX(cast((INDATE+INTIME) as TIMESTAMP)) AS MAXINDATETIME         ";
                aQuery = aQuery + "   FROM                                                               ";
                aQuery = aQuery + "    \t OBVITAL                                                         ";
                aQuery = aQuery + "   GROUP BY                                                           ";
                aQuery = aQuery + "    \t CNO                                                             ";
                aQuery = aQuery + ") AS OB1                                                              ";
                aQuery = aQuery + "ON                                                                    ";
                aQuery = aQuery + "\t   ((OB.CNO = OB1.CNO)                                               ";
                aQuery = aQuery + "\t   AND (cast((OB.INDATE+OB.INTIME) as TIMESTAMP) = OB1.MAXINDATETIME))";
                aQuery = aQuery + "INNER JOIN                                                            ";
                aQuery = aQuery + "\t  PATIENT PA                                                         ";
                aQuery = aQuery + "ON                                                                    ";
                aQuery = aQuery + "\t  (PA.CNO = OB.CNO)                                                  ";
                aQuery = aQuery + "INNER JOIN                                                            ";
                // PATIENT1 supplies TEL2, shown as TEL; the inner join drops patients that have no
                // PATIENT1 row.
                aQuery = aQuery + "\t  PATIENT1 PA1                                                       ";
                aQuery = aQuery + "ON                                                                    ";
                aQuery = aQuery + "\t  (PA.CNO = PA1.CNO)                                                 ";

                aQuery = aQuery + "INNER JOIN                                                            ";
                aQuery = aQuery + "(                                                                     ";

                aQuery = aQuery + "   SELECT                                                             ";
                aQuery = aQuery + "      CNO,                                                            ";
                aQuery = aQuery + "      JSDATE,                                                         ";
                aQuery = aQuery + "      JINRYOSIL,                                                      ";
                aQuery = aQuery + "      DOCTORUID                                                       ";
                aQuery = aQuery + "   FROM                                                               ";
                aQuery = aQuery + "   (                                                                  ";

                // MAX(JSDATE) OVER each chart, together with the outer WHERE JSDATE = MAXJSDATE,
                // keeps only rows on each chart's latest date across all years. Several rows can
                // remain when that date carries different JINRYOSIL or DOCTORUID values; DISTINCT
                // removes only exact repeats.
                aQuery = aQuery + "      SELECT                                                          ";
                aQuery = aQuery + "         DISTINCT CNO,                                                ";
                aQuery = aQuery + "\t        JSDATE,                                                      ";
                aQuery = aQuery + "\t        MAX(JSDATE) OVER (PARTITION BY CNO) AS MAXJSDATE,            ";
                aQuery = aQuery + "\t        JINRYOSIL,                                                   ";
                aQuery = aQuery + "\t        DOCTORUID                                                    ";
                aQuery = aQuery + "      FROM                                                            ";
                aQuery = aQuery + "      (                                                               ";

                // One block per year from aMINLV to aMAXLV inclusive, each reading the JSO and JSI
                // tables with the year appended; a range of three years gives three blocks joined
                // by two UNION ALL.
                for (int i = aMINLV; i <= aMAXLV; i++)
                {
                    // First branch: JSO rows on the chart's latest JSDATE among rows where both
                    // JINRYOSIL and DOCTORUID are set; the join then returns every row of that
                    // date, whatever values those rows hold.
                    aQuery = aQuery + "         SELECT                                                   ";
                    aQuery = aQuery + "            JS.CNO       AS CNO,                                  ";
                    aQuery = aQuery + "            JS.JSDATE    AS JSDATE,                               ";
                    aQuery = aQuery + "            JS.JINRYOSIL AS JINRYOSIL,                            ";
                    aQuery = aQuery + "            JS.DOCTORUID AS DOCTORUID                             ";
                    aQuery = aQuery + "         FROM                                                     ";
                    aQuery = aQuery + "            JSO" + i.ToString() + " JS                       ";
                    aQuery = aQuery + "         INNER JOIN                                               ";
                    aQuery = aQuery + "         (                                                        ";
                    aQuery = aQuery + "            SELECT                                                ";
                    aQuery = aQuery + "               CNO,                                               ";
                    aQuery = aQuery + "         \t  MAX(JSDATE) AS JSDATE                              ";
                    aQuery = aQuery + "         \tFROM                                                 ";
                    aQuery = aQuery + "                JSO" + i.ToString() + "                      ";
                    aQuery = aQuery + "         \tWHERE                                                ";
                    aQuery = aQuery + "         \t   ((JINRYOSIL IS NOT NULL)                          ";
                    aQuery = aQuery + "         \t   AND (DOCTORUID IS NOT NULL))                      ";
                    aQuery = aQuery + "         \tGROUP BY                                             ";
                    aQuery = aQuery + "         \t   CNO                                               ";
                    aQuery = aQuery + "         ) AS JSSUB                                               ";
                    aQuery = aQuery + "         ON                                                       ";
                    aQuery = aQuery + "            ((JS.CNO = JSSUB.CNO)                                 ";
                    aQuery = aQuery + "            AND (JS.JSDATE = JSSUB.JSDATE))                       ";
                    aQuery = aQuery + "                                                                  ";
                    aQuery = aQuery + "         UNION ALL                                                ";
                    aQuery = aQuery + "                                                                  ";
                    // Second branch: for each chart in JSI, MAX(ADMNO) selects an ADM row that
                    // supplies JINRYOSIL and DOCTORUID, while MAX(JSDATE), taken separately,
                    // supplies the date.
                    aQuery = aQuery + "         SELECT                                                   ";
                    aQuery = aQuery + "            A.CNO       AS CNO,                                   ";
                    aQuery = aQuery + "            JS.JSDATE   AS JSDATE,                                ";
                    aQuery = aQuery + "            A.JINRYOSIL AS JINRYOSIL,                             ";
                    aQuery = aQuery + "            A.DOCTORUID AS DOCTORUID                              ";
                    aQuery = aQuery + "         FROM                                                     ";
                    aQuery = aQuery + "            ADM A                                                 ";
                    aQuery = aQuery + "         INNER JOIN                                               ";
                    aQuery = aQuery + "            (                                                     ";
                    aQuery = aQuery + "         \t   SELECT                                            ";
                    aQuery = aQuery + "         \t      MAX(ADMNO)  AS ADMNO,                          ";
                    aQuery = aQuery + "         \t\t  MAX(JSDATE) AS JSDATE                          ";
                    aQuery = aQuery + "         \t   FROM                                              ";
                    aQuery = aQuery + "                   JSI" + i.ToString() + "                   ";
                    aQuery = aQuery + "         \t   GROUP BY                                          ";
                    aQuery = aQuery + "         \t      CNO                                            ";
                    aQuery = aQuery + "         \t) AS JS                                              ";
                    aQuery = aQuery + "         ON                                                       ";
                    aQuery = aQuery + "            (JS.ADMNO = A.ADMNO)                                  ";
                    // UNION ALL is placed only between blocks, so the last block ends without one
                    // before the closing parenthesis.
                    if (i < aMAXLV)
                        aQuery = aQuery + "UNION ALL ";
                }

                aQuery = aQuery + "\t     ) AS A                                                          ";
                aQuery = aQuery + "   ) AS BB                                                            ";
                aQuery = aQuery + "   WHERE                                                              ";
                aQuery = aQuery + "      JSDATE = MAXJSDATE                                              ";
                aQuery = aQuery + ") AS JS                                                               ";
                aQuery = aQuery + "ON                                                                    ";
                aQuery = aQuery + "   PA.CNO = JS.CNO                                                    ";
                // Joining USERINFO on DOCTORUID supplies UNAME; rows whose DOCTORUID has no
                // matching user are dropped.
                aQuery = aQuery + "INNER JOIN                                                            ";
                aQuery = aQuery + "\t  USERINFO US                                                        ";
                aQuery = aQuery + "ON                                                                    ";
                aQuery = aQuery + "\t  US.USERID = JS.DOCTORUID                                           ";
                aQuery = aQuery + "WHERE                                                                 ";
                // Limits results to pregnancy weeks 0 through 45 at StandDate, before the optional
                // fragments are appended.
                aQuery = aQuery +
                         "   (DATEDIFF(" +
                         (YSRConnect.UsingPostgreSql ? "'DAY'" : "DAY") + 
                         ", OB.EDC - 280, " + UBString.QuotedStr(m_Condi.StandDate) +
                         ")/7 >= 0) AND (DATEDIFF(" +
                         (YSRConnect.UsingPostgreSql ? "'DAY'" : "DAY") + 
                         ", OB.EDC - 280, " + UBString.QuotedStr(m_Condi.StandDate) + ")/7 <= 45)                                   ";

                // Each non-empty fragment starts with AND and so extends this WHERE clause.
                aQuery = aQuery + aDuration;
                aQuery = aQuery + aSubCondi;
                aQuery = aQuery + aUDept;

                // ORDER BY 1 sorts on the first selected column, CNO.
                aQuery = aQuery + "ORDER BY 1 ";

                // Old rows are removed so that a repeated load does not add to the previous
                // result.
                m_DataSet.Clear();
                m_PersonDeliverySCHEInfoList.DataTable.Clear();

                // Fills the info list's own table in place, which is the table the grid is bound
                // to.
                YSRComClass.YSRConnect.YSRExecuteFill(aQuery, m_PersonDeliverySCHEInfoList.DataTable);

                if (m_PersonDeliverySCHEInfoList.Count >= 0)
                {
                    m_PersonDeliverySCHEInfoList.SetColsCaption();
                    return true;
                }
                return false;
            }
            return false;
        }
    }
}
