/*
 * Turns ward admission records into three grid views on a C1FlexGrid: period totals, daily counts
 * for one period, and the patient list for one date. The constructor stores the condition and
 * grid, and InitDataValue sets the INI path, the year span and the SQL date filters. Callers then
 * use one of ExecuteLoad, ExecuteLoadSub or ExecuteLoadDetail; each calls LoadData, which picks
 * the query and the filling method from m_SubQuery and m_DetailQuery. Each load clears and refills
 * the DataSet that the grid is bound to, hides every column, then shows only the authorised ones.
 * CombineQuery labels its period rows as "yyyy-MM-dd~yyyy-MM-dd", the same layout InitDataValue
 * reads back as a sub-period filter.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    using C1.Win.C1FlexGrid;
    using NorlaDor.YSR.YSRComClass;
    using System.Text;

    /// <summary>
    /// Build one instance per view, then call the Execute method that matches the constructor used.
    /// Every Execute call runs the queries again and rebuilds the bound DataSet.
    /// </summary>
    public class PersonADMGradeManager
    {
        /// <summary>
        /// Each manager keeps its own query mode, grid, condition and date filters.
        /// </summary>
        private string m_SubQuery = string.Empty;
        private string m_Filter = string.Empty;
        /// <summary>
        /// Static, so every instance names its DataSet the same way; the grid reaches the data
        /// through DataMember, not through this name.
        /// </summary>
        private static string m_DataSetName = "ADMGRADE";
        private C1FlexGrid m_Grid = null;
        /// <summary>
        /// Owns the DataTable inside m_DataSet that all three grid views bind to. CombineQuery and
        /// CombineQuerySub write their rows into it through GetItem and SetValue.
        /// </summary>
        private PersonADMGradeInfoList m_PersonADMGradeInfoList = null;
        /// <summary>
        /// When not empty, this is a date text whose first four characters choose the JSI year
        /// table; the whole trimmed text is then matched against JSDATE.
        /// </summary>
        private string m_DetailQuery = string.Empty;
        private YSRStatSearchCondi m_Condi = null;
        /// <summary>
        /// Extra JSDATE range for one sub-period, built in InitDataValue from m_SubQuery and
        /// inserted into BaseQuery as the third placeholder. CombineQuerySub empties it after use.
        /// </summary>
        private string aSubCondi = string.Empty;
        /// <summary>
        /// JSDATE range taken from the search condition's start and end dates, inserted into every
        /// yearly query as the second placeholder.
        /// </summary>
        private string aDuration = string.Empty;
        /// <summary>
        /// LoadData runs one BaseQuery for each year from aStartYear to aEndYear inclusive, because
        /// each year's rows are in their own JSI table.
        /// </summary>
        private int aStartYear = 0;
        private int aEndYear = 0;
        /// <summary>
        /// Full path of FStat_C.ini, read by the Execute methods for saved column widths and passed
        /// to the info list.
        /// </summary>
        private string m_IniFile = string.Empty;
        private DataSet m_DataSet = null;

        /// <summary>
        /// Summary mode: m_SubQuery and m_DetailQuery are empty, so LoadData sends the result to
        /// CombineQuery and ExecuteLoad shows the period totals.
        /// </summary>
        public PersonADMGradeManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = "";
            m_DetailQuery = "";
            InitDataValue();
        }

        /// <summary>
        /// Sub-period mode: aSubQuery is expected to be a "yyyy-MM-dd~yyyy-MM-dd" label or one of
        /// the three summary labels. InitDataValue turns a period label into aSubCondi, and
        /// LoadData routes to CombineQuerySub.
        /// </summary>
        public PersonADMGradeManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = aSubQuery;
            m_DetailQuery = "";
            InitDataValue();
        }

        /// <summary>
        /// Detail mode: m_SubQuery keeps its initial empty value and m_DetailQuery holds a date, so
        /// LoadData runs the per-patient query for that date.
        /// </summary>
        public PersonADMGradeManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aDatailQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_DetailQuery = aDatailQuery;
            InitDataValue();
        }

        public PersonADMGradeInfoList PersonADMGradeInfoList
        {
            get { return m_PersonADMGradeInfoList; }
        }

        public DataSet DataSet { get { return m_DataSet; } }
        /// <summary>
        /// Must run after m_Condi and m_SubQuery are set, since it reads both. It fixes the INI
        /// path, the DataSet and info list, the year span and both SQL filter fragments.
        /// </summary>
        private void InitDataValue()
        {
            int Index;
            // Keeps the startup path up to and including its last backslash, then adds the INI
            // location. For example, "C:\App\bin" has its last "\" at index 6, so Remove(7, 3)
            // leaves "C:\App\" and the result is "C:\App\windows\FStat_C.ini".
            Index = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(Index + 1, Application.StartupPath.Length - Index - 1);
            m_IniFile += "windows\\FStat_C.ini";

            m_DataSet = new DataSet(m_DataSetName);

            // The list is built over the new DataSet, so the grid bound to m_DataSet sees the
            // list's DataTable.
            m_PersonADMGradeInfoList = new PersonADMGradeInfoList(m_DataSet, m_Condi, m_IniFile);

            // Convert.ToDateTime throws if StartDate or EndDate cannot be parsed, so the condition
            // must hold valid date text before the manager is built.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // Both fragments begin with AND because BaseQuery adds them after the join conditions,
            // where they extend the last ON clause and limit the joined rows. QuotedStr turns each
            // date into a SQL string literal.
            aDuration = "AND J.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration += "AND J.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

            // The three summary labels that CombineQuery writes into the period column are not
            // date ranges, so they give no sub-filter, the same as an empty value.
            if (m_SubQuery != "" && m_SubQuery != "보험별합계" && m_SubQuery != "전체평균(입원+낮병동)" && m_SubQuery != "총합계")
            {
                // The label has the layout "yyyy-MM-dd~yyyy-MM-dd": characters 0–9 are the start
                // date, character 10 is the "~", and characters 11–20 are the end date. A shorter
                // text makes Substring throw.
                string aSubOne = m_SubQuery.Substring(0, 10);
                string aSubTwo = m_SubQuery.Substring(11, 10);

                aSubCondi = "AND JSDATE >= " + UBString.QuotedStr(aSubOne) + " AND JSDATE <= " + UBString.QuotedStr(aSubTwo) + " ";
            }
            else
                aSubCondi = string.Empty;
        }

        /// <summary>
        /// Loads the period summary into the grid and returns the info list's DataTable. If
        /// LoadData fails, the returned table is the new empty one, and the width and JSDATE
        /// styling steps below still run.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable ldt = new DataTable();
            DataTable ldtCD = new DataTable();

            if (LoadData())
            {
                // SetGridMain writes the two-row header before the binding below. The loop that
                // follows relies on the bound columns being in the same order as the DataTable
                // columns.
                SetGridMain();

                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = this.PersonADMGradeInfoList.DataTable.TableName;

                ldt = this.PersonADMGradeInfoList.DataTable;
                // Column-permission table for the current statistic; each row has a COL name and
                // an AUTH flag.
                ldtCD = YSRQueryCom.GetColumnAuth(m_Condi);

                if (ldt.Columns.Count > 0)
                {
                    for (int i = 0; i < ldt.Columns.Count; i++)
                    {
                        DataColumn ldc = ldt.Columns[i];

                        // Every column is first made read-only, hidden and right-aligned. Only the
                        // summary columns named next can be shown again, and only when permitted.
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Visible = false;
                        m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;

                        if (ldc.ColumnName == PersonADMGradeInfoList.JSDATE.ColumnName 
                            || ldc.ColumnName == PersonADMGradeInfoList.UDEPT12.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.UDEPT34.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.UDEPT5.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.UDEPT6.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.UDEPT07.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.DAYTIMEUDEPT12.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.DAYTIMEUDEPT34.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.DAYTIMEUDEPT5.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.DAYTIMEUDEPT6.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.DAYTIMEUDEPT07.ColumnName
                            )
                        {
                            for (int j = 0; j < ldtCD.Rows.Count; j++)
                            {
                                DataRow ldr = ldtCD.Rows[j];

                                // A column becomes visible when some permission row has AUTH "1"
                                // and the same column name. The break stops at the first match, so
                                // duplicate permission rows do not matter.
                                if (ldr["AUTH"].ToString() == "1" && ldr["COL"].ToString() == ldc.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            string aWidth = string.Empty;
            int liWidth = 0;
            StringBuilder stbValue = new StringBuilder(512);
            // Reads the "<StatId>_WIDTH" key from the ThreeGrid section of the INI file; "NoData"
            // comes back when the key is missing.
            CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", stbValue, 512, m_IniFile);
            aWidth = stbValue.ToString();

            // The value is a list of pixel widths separated by spaces, one per column in order.
            // With "150 65 80" and five columns the widths become 150, 65, 80, 80, 80, because the
            // last width is reused once the list runs out.
            if (aWidth != "NoData" && aWidth.Trim() != "")
            {
                for (int i = 0; i < ldt.Columns.Count; i++)
                {
                    int li = aWidth.IndexOf(" ", 0, aWidth.Length);
                    if (li != -1)
                    {
                        liWidth = Convert.ToInt32(aWidth.Substring(0, li));
                        // Remove leaves the separating space at the front of the rest of the list;
                        // Trim drops it along with any extra spaces, so the next IndexOf finds the
                        // following separator.
                        aWidth = aWidth.Remove(0, li).Trim();
                    }
                    else
                    {
                        // No space is left, so this is the final width. aWidth is not shortened
                        // here, so every remaining column gets this same value.
                        liWidth = Convert.ToInt32(aWidth);
                    }

                    m_Grid.Cols[i].Width = liWidth;
                }
            }
            // Applied after the widths so the period column keeps its highlight and centred text
            // whatever the INI holds.
            m_Grid.Cols[PersonADMGradeInfoList.JSDATE.ColumnName].Style.BackColor = Color.LemonChiffon;
            m_Grid.Cols[PersonADMGradeInfoList.JSDATE.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            return ldt;
        }

        /// <summary>
        /// Loads the daily rows for one sub-period using the header from SetGridSub. Unlike
        /// ExecuteLoad, widths are read from the INI only when LoadData succeeds.
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            DataTable ldt = new DataTable();
            DataTable ldtCD = new DataTable();

            if ( LoadData()  )
            {
                SetGridSub();
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = this.PersonADMGradeInfoList.DataTable.TableName;

                ldt = this.PersonADMGradeInfoList.DataTable;

                ldtCD = YSRQueryCom.GetColumnAuth(m_Condi);

                if (ldt.Columns.Count > 0)
                {
                    for (int i = 0; i < ldt.Columns.Count; i++)
                    {
                        DataColumn ldc = ldt.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Visible = false;

                        // These are the daily columns that CombineQuerySub fills. Each one is
                        // shown only if the permission table allows it.
                        if (ldc.ColumnName == PersonADMGradeInfoList.JSDATE.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.WARD.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.ADMIN.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.ADMOUT.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.DAYTIMEWARD.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.DAYTIMEADMIN.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.DAYTIMEADMOUT.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.OLDWARD.ColumnName)
                        {
                            for (int j = 0; j < ldtCD.Rows.Count; j++)
                            {
                                DataRow ldr = ldtCD.Rows[j];

                                if (ldr["AUTH"].ToString() == "1" && ldr["COL"].ToString() == ldc.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                string aWidth = string.Empty;
                int liWidth = 0;
                StringBuilder stbValue = new StringBuilder(512);
                // Uses the same key as ExecuteLoad, so the summary and daily views share one saved
                // width list.
                CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", stbValue, 512, m_IniFile);
                aWidth = stbValue.ToString();

                if (aWidth != "NoData" && aWidth.Trim() != "")
                {
                    for (int i = 0; i < ldt.Columns.Count; i++)
                    {
                        int li = aWidth.IndexOf(" ", 0, aWidth.Length);
                        if (li != -1)
                        {
                            liWidth = Convert.ToInt32(aWidth.Substring(0, li));
                            aWidth = aWidth.Remove(0, li).Trim();
                        }
                        else
                        {
                            liWidth = Convert.ToInt32(aWidth);
                        }

                        m_Grid.Cols[i].Width = liWidth;
                    }
                }
            }

            return ldt;
        }

        /// <summary>
        /// SetGridDetail runs before LoadData here, so the one-row header for columns 18–24 is set
        /// even if loading fails.
        /// </summary>
        public DataTable ExecuteLoadDetail()
        {
            SetGridDetail();

            DataTable ldt = new DataTable();
            DataTable ldtCD = new DataTable();

            if (LoadData())
            {
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = this.PersonADMGradeInfoList.DataTable.TableName;

                ldt = this.PersonADMGradeInfoList.DataTable;

                ldtCD = YSRQueryCom.GetColumnAuth(m_Condi);

                if (ldt.Columns.Count > 0)
                {
                    for (int i = 0; i < ldt.Columns.Count; i++)
                    {
                        DataColumn ldc = ldt.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Visible = false;

                        // The per-patient columns come from the detail SELECT. Every other column
                        // of the shared DataTable stays hidden in this view.
                        if (ldc.ColumnName == PersonADMGradeInfoList.CNO.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.PATIENT.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.AGE.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.GENDER.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.UDEPT.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.WARDNO.ColumnName
                            || ldc.ColumnName == PersonADMGradeInfoList.ROOMNO.ColumnName)
                        {
                            for (int j = 0; j < ldtCD.Rows.Count; j++)
                            {
                                DataRow ldr = ldtCD.Rows[j];

                                if (ldr["AUTH"].ToString() == "1" && ldr["COL"].ToString() == ldc.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                string aWidth = string.Empty;
                int liWidth = 0;
                StringBuilder stbValue = new StringBuilder(512);
                CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", stbValue, 512, m_IniFile);
                aWidth = stbValue.ToString();

                if (aWidth != "NoData" && aWidth.Trim() != "")
                {
                    for (int i = 0; i < ldt.Columns.Count; i++)
                    {
                        int li = aWidth.IndexOf(" ", 0, aWidth.Length);
                        if (li != -1)
                        {
                            liWidth = Convert.ToInt32(aWidth.Substring(0, li));
                            aWidth = aWidth.Remove(0, li).Trim();
                        }
                        else
                        {
                            liWidth = Convert.ToInt32(aWidth);
                        }

                        m_Grid.Cols[i].Width = liWidth;
                    }
                }
            }

            return ldt;
        }

        /// <summary>
        /// Builds the SQL for the current mode, clears the previous results, and fills the info
        /// list. It returns false only when m_DataSet is null.
        /// </summary>
        private bool LoadData()
        {
            string aQuery = null;

            if (m_DataSet != null)
            {
                // With no detail date, one BaseQuery per year is joined by UNION ALL. For example,
                // a span from year Y to Y+1 gives two SELECTs over JSI tables for Y and Y+1, with
                // a single UNION ALL between them. Otherwise one patient query for the detail date
                // is built, with single quotes doubled so the date stays one SQL string literal.
                if (m_DetailQuery == "")
                {
                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        aQuery += BaseQuery(i);

                        if (i != aEndYear)
                        {
                            aQuery += "UNION ALL ";
                        }
                    }
                }
                else
                    aQuery = "\r\n" +
                "SELECT p.CNO,\r\n" +
                "	P.PATIENT,\r\n" +
                "	GETYSRAGETOAGE(A.AGE) as AGE,\r\n" +
                "	GETSEXSTR(P.GENDER) as GENDER,\r\n" +
                "	GETUDEPTTOHAN(A.UDEPT) as  UDEPT,\r\n" +
                "	A.WARD as WARDNO,\r\n" +
                "	A.ROOMNO as ROOMNO\r\n" +
                "FROM ADM A\r\n" +
                "JOIN JSI" + m_DetailQuery.Substring(0, 4) + " J ON A.ADMNO = J.ADMNO\r\n" +
                "JOIN PATIENT P ON P.CNO = A.CNO\r\n" +
                "WHERE J.JSDATE = '" + m_DetailQuery.Trim().Replace("'", "''") + "'\r\n" +
                "GROUP BY P.CNO,\r\n" +
                "	P.PATIENT,\r\n" +
                "	AGE,\r\n" +
                "	GENDER,\r\n" +
                "	GETUDEPTTOHAN(A.UDEPT),\r\n" +
                "	A.WARD,\r\n" +
                "	A.ROOMNO\r\n";

                // Added after the whole union or detail query, so all rows are sorted by the first
                // column: JSDATE in the yearly queries, CNO in the detail query.
                aQuery += "ORDER BY 1 ";

                // Clearing both the DataSet and the list's table is needed because CombineQuerySub
                // looks up rows by index from zero, and CombineQuery relies on its own rows being
                // the last ones.
                m_DataSet.Clear();
                m_PersonADMGradeInfoList.DataTable.Clear();

                // Summary mode goes to CombineQuery, sub-period mode to CombineQuerySub, and
                // detail mode fills the list's DataTable straight from the query result.
                if (m_SubQuery == "" && m_DetailQuery == "")
                    CombineQuery(aQuery);
                else
                    if (m_DetailQuery == "")
                        CombineQuerySub(aQuery);
                    else
                        NorlaDor.YSR.YSRComClass.YSRConnect.YSRExecuteFill(aQuery, m_PersonADMGradeInfoList.DataTable);
                
                if (m_PersonADMGradeInfoList.Count >= 0)
                {
                    // Sets the column captions after the rows are filled, then reports success to
                    // the Execute method.
                    m_PersonADMGradeInfoList.SetColsCaption();

                    return true;
                }
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Returns one year's aggregate SELECT. The year picks the JSI table, and aDuration and
        /// aSubCondi are inserted after the joins.
        /// </summary>
        private string BaseQuery(int aYear)
        {
            // The inner CTE groups by JSDATE. jsdatecount counts the rows for that date. ADMIN
            // counts rows with IWDATE on the date, and ADMOUT counts rows with TWDATE on the date;
            // both leave out rows whose IWDATE equals TWDATE, which are counted in the DAYTIME
            // columns. The outer SELECT derives WARD and OLDWARD from these. For example,
            // jsdatecount 20, DAYTIMEWARD 2, ADMIN 3, ADMOUT 5: ADMIN < ADMOUT and ADMIN is not 0,
            // so WARD = 20-2-3 = 15. ADMIN-ADMOUT is -2, so OLDWARD = 15-2 = 13. Each UDEPT group
            // follows the same branch, using the day's overall ADMIN and ADMOUT.
            return string.Format(@"
SELECT * from (
  with AdmGradeManager as (
	select 
	  j.jsdate,count(j.jsdate) AS jsdatecount,
	  (SUM(CASE
                 WHEN a.IWDATE = j.JSDATE THEN 1
                 ELSE 0
            END) - SUM(CASE
                WHEN a.IWDATE = j.JSDATE
                 AND a.TWDATE = a.IWDATE THEN 1
                ELSE 0
           END) ) as ADMIN,
       (SUM(CASE
                 WHEN a.TWDATE = j.JSDATE THEN 1
                 ELSE 0
            END) - SUM(CASE
                WHEN a.TWDATE = j.JSDATE
                 AND a.TWDATE = a.IWDATE THEN 1
                ELSE 0
           END)) as ADMOUT,
       SUM(CASE
                WHEN a.IWDATE = j.JSDATE
                 AND a.TWDATE = a.IWDATE THEN 1
                ELSE 0
           END) as DAYTIMEADMIN,
       SUM(CASE
                WHEN a.TWDATE = j.JSDATE
                 AND a.TWDATE = a.IWDATE THEN 1
                ELSE 0
           END) as DAYTIMEADMOUT,
       SUM(CASE
                WHEN a.TWDATE = a.IWDATE THEN 1
                ELSE 0
           END) as DAYTIMEWARD,
       SUM(CASE
                WHEN a.IWDATE = j.JSDATE
                 AND a.TWDATE = j.JSDATE
                 AND a.TWDATE = a.IWDATE
                 AND (a.UDEPT = 1 OR
                      a.UDEPT = 2) THEN 1
                ELSE 0
           END) DAYTIMEUDEPT12,
       SUM(CASE
                WHEN a.IWDATE = j.JSDATE
                 AND a.TWDATE = j.JSDATE
                 AND a.TWDATE = a.IWDATE
                 AND (a.UDEPT = 3 OR
                      a.UDEPT = 4) THEN 1
                ELSE 0
           END) DAYTIMEUDEPT34,
       SUM(CASE
                WHEN a.IWDATE = j.JSDATE
                 AND a.TWDATE = j.JSDATE
                 AND a.TWDATE = a.IWDATE
                 AND (a.UDEPT = 5) THEN 1
                ELSE 0
           END) DAYTIMEUDEPT5,
       SUM(CASE
                WHEN a.IWDATE = j.JSDATE
                 AND a.TWDATE = j.JSDATE
                 AND a.TWDATE = a.IWDATE
                 AND (a.UDEPT = 6) THEN 1
                ELSE 0
           END) DAYTIMEUDEPT6,
       SUM(CASE
                WHEN a.IWDATE = j.JSDATE
                 AND a.TWDATE = j.JSDATE
                 AND a.TWDATE = a.IWDATE
                 AND (a.UDEPT = 0 OR
                      a.UDEPT = 7) THEN 1
                ELSE 0
           END) DAYTIMEUDEPT07,
		   
       SUM(CASE
                WHEN a.IWDATE = j.JSDATE
                 AND (a.UDEPT = 1 OR
                      a.UDEPT = 2) THEN 1
                ELSE 0
           END) ADMINUDEPT12,
       SUM(CASE
                WHEN a.IWDATE = j.JSDATE
                 AND (a.UDEPT = 3 OR
                      a.UDEPT = 4) THEN 1
                ELSE 0
           END) ADMINUDEPT34,
       SUM(CASE
                WHEN a.IWDATE = j.JSDATE
                 AND (a.UDEPT = 5) THEN 1
                ELSE 0
           END) ADMINUDEPT5,
       SUM(CASE
                WHEN a.IWDATE = j.JSDATE
                 AND (a.UDEPT = 6) THEN 1
                ELSE 0
           END) ADMINUDEPT6,
       SUM(CASE
                WHEN a.IWDATE = j.JSDATE
                 AND (a.UDEPT = 0 OR
                      a.UDEPT = 7) THEN 1
                ELSE 0
           END) as ADMINUDEPT07,
       SUM(CASE
                WHEN a.TWDATE = j.JSDATE
                 AND a.TWDATE <> a.IWDATE
                 AND (a.UDEPT = 1 OR
                      a.UDEPT = 2) THEN 1
                ELSE 0
           END) ADMOUTUDEPT12,
       SUM(CASE
                WHEN a.TWDATE = j.JSDATE
                 AND a.TWDATE <> a.IWDATE
                 AND (a.UDEPT = 3 OR
                      a.UDEPT = 4) THEN 1
                ELSE 0
           END) ADMOUTUDEPT34,
       SUM(CASE
                WHEN a.TWDATE = j.JSDATE
                 AND a.TWDATE <> a.IWDATE
                 AND (a.UDEPT = 5) THEN 1
                ELSE 0
           END) ADMOUTUDEPT5,
       SUM(CASE
                WHEN a.TWDATE = j.JSDATE
                 AND a.TWDATE <> a.IWDATE
                 AND (a.UDEPT = 6) THEN 1
                ELSE 0
           END) ADMOUTUDEPT6,
       SUM(CASE
                WHEN a.TWDATE = j.JSDATE
                 AND a.TWDATE <> a.IWDATE
                 AND (a.UDEPT = 0 OR
                      a.UDEPT = 7) THEN 1
                ELSE 0
           END) ADMOUTUDEPT07 ,
       (SUM(CASE
                 WHEN a.UDEPT = 1 OR
                      a.UDEPT = 2 THEN 1
                 ELSE 0
            END) - SUM(CASE
                WHEN a.IWDATE = j.JSDATE
                 AND a.TWDATE = j.JSDATE
                 AND a.TWDATE = a.IWDATE
                 AND (a.UDEPT = 1 OR
                      a.UDEPT = 2) THEN 1
                ELSE 0
           END)) AS WARDUDEPT12,
       (SUM(CASE
                 WHEN a.UDEPT = 3 OR
                      a.UDEPT = 4 THEN 1
                 ELSE 0
            END) - SUM(CASE
                WHEN a.IWDATE = j.JSDATE
                 AND a.TWDATE = j.JSDATE
                 AND a.TWDATE = a.IWDATE
                 AND (a.UDEPT = 3 OR
                      a.UDEPT = 4) THEN 1
                ELSE 0
           END)) AS WARDUDEPT34,
       (SUM(CASE
                 WHEN a.UDEPT = 5 THEN 1
                 ELSE 0
            END) - SUM(CASE
                WHEN a.IWDATE = j.JSDATE
                 AND a.TWDATE = j.JSDATE
                 AND a.TWDATE = a.IWDATE
                 AND (a.UDEPT = 5) THEN 1
                ELSE 0
           END)) AS WARDUDEPT5,
       (SUM(CASE
                 WHEN a.UDEPT = 6 THEN 1
                 ELSE 0
            END) - SUM(CASE
                WHEN a.IWDATE = j.JSDATE
                 AND a.TWDATE = j.JSDATE
                 AND a.TWDATE = a.IWDATE
                 AND (a.UDEPT = 6) THEN 1
                ELSE 0
           END)) AS WARDUDEPT6,
       (SUM(CASE
                 WHEN a.UDEPT = 0 OR
                      a.UDEPT = 7 THEN 1
                 ELSE 0
            END) - SUM(CASE
                WHEN a.IWDATE = j.JSDATE
                 AND a.TWDATE = j.JSDATE
                 AND a.TWDATE = a.IWDATE
                 AND (a.UDEPT = 0 OR
                      a.UDEPT = 7) THEN 1
                ELSE 0
           END)) AS WARDUDEPT07
	
  FROM ADM a
       JOIN JSI{0} j
         ON a.ADMNO = j.ADMNO
       JOIN PATIENT p
         ON p.CNO = a.CNO
       {1}
       {2}
        --AND j.JSDATE >= '2022-01-01'
        --AND j.JSDATE <= '2022-12-31'
  GROUP BY j.JSDATE
)
select *,
       (CASE
             WHEN ADMIN < ADMOUT THEN CASE
                                           WHEN ADMIN = 0 THEN jsdatecount - DAYTIMEWARD
                                           ELSE jsdatecount - DAYTIMEWARD - ADMIN
                                      END
             ELSE jsdatecount - ADMOUT - DAYTIMEWARD
        END) as WARD,
       (CASE
             WHEN (ADMIN - ADMOUT) > 0 THEN (CASE
             WHEN ADMIN < ADMOUT THEN CASE
                                           WHEN ADMIN = 0 THEN jsdatecount - DAYTIMEWARD
                                           ELSE jsdatecount - DAYTIMEWARD - ADMIN
                                      END
             ELSE jsdatecount - ADMOUT - DAYTIMEWARD
        END)
             ELSE (CASE
             WHEN ADMIN < ADMOUT THEN CASE
                                           WHEN ADMIN = 0 THEN jsdatecount - DAYTIMEWARD
                                           ELSE jsdatecount - DAYTIMEWARD - ADMIN
                                      END
             ELSE jsdatecount - ADMOUT - DAYTIMEWARD
        END) + (ADMIN - ADMOUT)
        END) as OLDWARD,
       CASE
            WHEN ADMIN < ADMOUT THEN CASE
                                          WHEN ADMIN = 0 THEN WARDUDEPT12
                                          ELSE WARDUDEPT12 - ADMINUDEPT12
                                     END
            ELSE WARDUDEPT12 - ADMOUTUDEPT12
       END AS UDEPT12,
       CASE
            WHEN ADMIN < ADMOUT THEN CASE
                                          WHEN ADMIN = 0 THEN WARDUDEPT34
                                          ELSE WARDUDEPT34 - ADMINUDEPT34
                                     END
            ELSE WARDUDEPT34 - ADMOUTUDEPT34
       END AS UDEPT34,
       CASE
            WHEN ADMIN < ADMOUT THEN CASE
                                          WHEN ADMIN = 0 THEN WARDUDEPT5
                                          ELSE WARDUDEPT5 - ADMINUDEPT5
                                     END
            ELSE WARDUDEPT5 - ADMOUTUDEPT5
       END AS UDEPT5,
       CASE
            WHEN ADMIN < ADMOUT THEN CASE
                                          WHEN ADMIN = 0 THEN WARDUDEPT6
                                          ELSE WARDUDEPT6 - ADMINUDEPT6
                                     END
            ELSE WARDUDEPT6 - ADMOUTUDEPT6
       END AS UDEPT6,
       CASE
            WHEN ADMIN < ADMOUT THEN CASE
                                          WHEN ADMIN = 0 THEN WARDUDEPT07
                                          ELSE WARDUDEPT07 - ADMINUDEPT07
                                     END
            ELSE WARDUDEPT07 - ADMOUTUDEPT07
       END AS UDEPT07
from AdmGradeManager
) B
",aYear , aDuration, aSubCondi);

        }

        /// <summary>
        /// Rolls the daily rows into periods that start on the 15th of each month. It adds each
        /// day's group counts to the current period row and to running totals, formats the values,
        /// then adds three summary rows.
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            string lTempIwDate = string.Empty;
            string lTempOwDate = string.Empty;
            // Running totals over every day in the result, used only by the three summary rows at
            // the end.
            double li_UDEPT12 = 0, li_UDEPT34 = 0, li_UDEPT5 = 0, li_UDEPT6 = 0, li_UDEPT07 = 0, li_DAYTIMEUDEPT12  = 0, li_DAYTIMEUDEPT34 = 0, li_DAYTIMEUDEPT5 = 0, li_DAYTIMEUDEPT6 = 0, li_DAYTIMEUDEPT07 = 0 ;

            // Fills a separate table; the grid rows are built by hand in m_PersonADMGradeInfoList
            // from this data.
            DataTable ldt = NorlaDor.YSR.YSRComClass.YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            for (int i = 0; i < ldt.Rows.Count; i++)
            {
                DataRow ldr = ldt.Rows[i];


                // Year and month without zero padding, joined with "-" so that adding "15" gives
                // the 15th of the row's own month for the comparisons below.
                string lastyear = Convert.ToDateTime(ldr["JSDATE"].ToString()).Year.ToString() + "-";
                string lastmonth = Convert.ToDateTime(ldr["JSDATE"].ToString()).Month.ToString() + "-";

                // lTempIwDate is empty only for the first row, which opens the first period at
                // that row's date.
                if (lTempIwDate == "")
                {
                    lTempIwDate = Convert.ToDateTime(ldr["JSDATE"]).ToString("yyyy-MM-dd");
                    // In "yyyy-MM-dd", searching from index 4 finds "15" only when the day is 15,
                    // and a day-15 row gets its row from the branch below. So this adds the
                    // opening row only when the first day is not the 15th, and no period row is
                    // added twice.
                    if (lTempIwDate.IndexOf("15", 4) <= 0)
                        SetDataRow();
                }


                // Days before or after the 15th extend the current period's end date. Reaching the
                // 15th exactly starts a new period. For example, rows for the 10th to the 20th
                // give two periods: 10th–14th and 15th–20th.
                if (Convert.ToDateTime(ldr["JSDATE"].ToString()) < Convert.ToDateTime(lastyear + lastmonth + "15" ))
                {
                    lTempOwDate = Convert.ToDateTime(ldr["JSDATE"]).ToString("yyyy-MM-dd");
                }
                else if (Convert.ToDateTime(ldr["JSDATE"].ToString()) == Convert.ToDateTime(lastyear + lastmonth + "15"))
                {
                    // Adds the new period row before the lookup below, so the 15th's counts go
                    // into the new period.
                    SetDataRow();
                    lTempIwDate = Convert.ToDateTime(lastyear + lastmonth + "15").ToString("yyyy-MM-dd");
                    lTempOwDate = lTempIwDate;
                }
                else
                {

                    lTempOwDate = Convert.ToDateTime(ldr["JSDATE"]).ToString("yyyy-MM-dd");
                }

                /*
                 * 15일 기준
                 */ 

                UBDataRowInfo lDataRowinfo = m_PersonADMGradeInfoList.GetItem(this.m_PersonADMGradeInfoList.Count - 1);

                // Label of the form start~end. Because it is rewritten for each row, the last day
                // seen sets the period's final end date.
                string SubType = lTempIwDate + "~" + lTempOwDate;

                // Running totals for the summary rows, separate from the per-period sums kept in
                // the grid rows.
                li_UDEPT12 += Convert.ToDouble(ldr["UDEPT12"]);
                li_UDEPT34 += Convert.ToDouble(ldr["UDEPT34"]);
                li_UDEPT5 += Convert.ToDouble(ldr["UDEPT5"]);
                li_UDEPT6 += Convert.ToDouble(ldr["UDEPT6"]);
                li_UDEPT07 += Convert.ToDouble(ldr["UDEPT07"]);


                li_DAYTIMEUDEPT12 +=  Convert.ToDouble( Convert.ToDouble(ldr["DAYTIMEUDEPT12"]) );
                li_DAYTIMEUDEPT34 +=  Convert.ToDouble( Convert.ToDouble(ldr["DAYTIMEUDEPT34"]) );
                li_DAYTIMEUDEPT5 +=  Convert.ToDouble( Convert.ToDouble(ldr["DAYTIMEUDEPT5"]) );
                li_DAYTIMEUDEPT6 +=  Convert.ToDouble( Convert.ToDouble(ldr["DAYTIMEUDEPT6"]) );
                li_DAYTIMEUDEPT07 += Convert.ToDouble( Convert.ToDouble(ldr["DAYTIMEUDEPT07"]) );

                
                // lDataRowinfo is the last row in the list, which is the current period's row.
                lDataRowinfo.SetValue(PersonADMGradeInfoList.JSDATE, SubType);

                // Each period cell holds text, so it is read as a double, the day's value is
                // added, and the result is stored as text again. The "0" seeded by SetDataRow
                // keeps the first addition from failing on an empty cell.
                lDataRowinfo.SetValue(PersonADMGradeInfoList.UDEPT12, Convert.ToString(Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.UDEPT12)) + Convert.ToDouble(ldr["UDEPT12"])));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.UDEPT34, Convert.ToString(Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.UDEPT34)) + Convert.ToDouble(ldr["UDEPT34"])));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.UDEPT5, Convert.ToString(Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.UDEPT5)) + Convert.ToDouble(ldr["UDEPT5"])));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.UDEPT6, Convert.ToString(Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.UDEPT6)) + Convert.ToDouble(ldr["UDEPT6"])));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.UDEPT07, Convert.ToString(Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.UDEPT07)) + Convert.ToDouble(ldr["UDEPT07"])));

                lDataRowinfo.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT12, Convert.ToString(Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.DAYTIMEUDEPT12)) + Convert.ToDouble(ldr["DAYTIMEUDEPT12"])));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT34, Convert.ToString(Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.DAYTIMEUDEPT34)) + Convert.ToDouble(ldr["DAYTIMEUDEPT34"])));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT5, Convert.ToString(Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.DAYTIMEUDEPT5)) + Convert.ToDouble(ldr["DAYTIMEUDEPT5"])));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT6, Convert.ToString(Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.DAYTIMEUDEPT6)) + Convert.ToDouble(ldr["DAYTIMEUDEPT6"])));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT07, Convert.ToString(Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.DAYTIMEUDEPT07)) + Convert.ToDouble(ldr["DAYTIMEUDEPT07"])));

            }


            // Runs before the summary rows are added, so only period rows are reformatted here.
            for (int i = 0; i < m_PersonADMGradeInfoList.Count; i++)
            {
                UBDataRowInfo lDataRowinfo = m_PersonADMGradeInfoList.GetItem(i);

                // "##0.##" keeps at least one whole digit and up to two decimals, dropping
                // trailing zeros: 3 becomes "3", 2.5 becomes "2.5", 0 becomes "0".
                lDataRowinfo.SetValue(PersonADMGradeInfoList.UDEPT12, Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.UDEPT12)).ToString("##0.##"));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.UDEPT34, Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.UDEPT34)).ToString("##0.##"));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.UDEPT5, Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.UDEPT5)).ToString("##0.##"));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.UDEPT6, Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.UDEPT6)).ToString("##0.##"));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.UDEPT07, Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.UDEPT07)).ToString("##0.##"));

                lDataRowinfo.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT12, Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.DAYTIMEUDEPT12)).ToString("##0.##"));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT34, Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.DAYTIMEUDEPT34)).ToString("##0.##"));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT5, Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.DAYTIMEUDEPT5)).ToString("##0.##"));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT6, Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.DAYTIMEUDEPT6)).ToString("##0.##"));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT07, Convert.ToDouble(lDataRowinfo.GetValue(PersonADMGradeInfoList.DAYTIMEUDEPT07)).ToString("##0.##"));
            }

            // Number of daily result rows, used as the day count in the grand total and as the
            // divisor of the average.
            int aDateInt = ldt.Rows.Count;

            // First summary row: per-group totals over all periods, in the same columns as the
            // period rows.
            SetDataRow();
            UBDataRowInfo lDataRowinfo1 = m_PersonADMGradeInfoList.GetItem(m_PersonADMGradeInfoList.Count - 1);

            // Count includes the row just added, so more than one means at least one period row
            // exists; otherwise the summary shows zeros.
            if (m_PersonADMGradeInfoList.Count > 1)
            {
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.JSDATE, "보험별합계");
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.UDEPT12, li_UDEPT12.ToString("##0.##"));
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.UDEPT34, li_UDEPT34.ToString("##0.##"));
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.UDEPT5, li_UDEPT5.ToString("##0.##"));
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.UDEPT6, li_UDEPT6.ToString("##0.##"));
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.UDEPT07, li_UDEPT07.ToString("##0.##"));
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT12, li_DAYTIMEUDEPT12.ToString("##0.##"));
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT34, li_DAYTIMEUDEPT34.ToString("##0.##"));
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT5, li_DAYTIMEUDEPT5.ToString("##0.##"));
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT6, li_DAYTIMEUDEPT6.ToString("##0.##"));
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT07, li_DAYTIMEUDEPT07.ToString("##0.##"));
            }
            else
            {
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.JSDATE, "보험별합계");
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.UDEPT12, "0");
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.UDEPT34, "0");
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.UDEPT5, "0");
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.UDEPT6, "0");
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.UDEPT07, "0");
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT12, "0");
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT34, "0");
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT5, "0");
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT6, "0");
                lDataRowinfo1.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT07, "0");
            }

            // Second summary row: the five group totals are summed into UDEPT12 and the five
            // day-ward totals into DAYTIMEUDEPT12. The day-count label and value are written into
            // the UDEPT5/UDEPT6 and DAYTIMEUDEPT5/DAYTIMEUDEPT6 cells.
            SetDataRow();
            UBDataRowInfo lDataRowinfo2 = m_PersonADMGradeInfoList.GetItem(m_PersonADMGradeInfoList.Count - 1);

            // After two summary rows, a Count above 2 again means at least one period row exists.
            if (m_PersonADMGradeInfoList.Count > 2)
            {
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.JSDATE, "총합계");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.UDEPT12, (li_UDEPT12 + li_UDEPT34 + li_UDEPT5 + li_UDEPT6 + li_UDEPT07).ToString("##0.##"));
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.UDEPT34, "");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.UDEPT5, "총일수");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.UDEPT6, aDateInt.ToString() + "일");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.UDEPT07, "");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT12, (li_DAYTIMEUDEPT12 + li_DAYTIMEUDEPT34 + li_DAYTIMEUDEPT5 + li_DAYTIMEUDEPT6 + li_DAYTIMEUDEPT07).ToString("##0.##"));
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT34, "");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT5, "총일수");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT6, aDateInt.ToString() + "일");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT07, "");
            }
            else
            {
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.JSDATE, "총합계");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.UDEPT12, "0");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.UDEPT34, "0");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.UDEPT5, "0");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.UDEPT6, "0");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.UDEPT07, "0");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT12, "0");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT34, "0");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT5, "0");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT6, "0");
                lDataRowinfo2.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT07, "0");
            }


            // Third summary row: all ten totals added together and divided by the number of days.
            SetDataRow();
            UBDataRowInfo lDataRowinfo3 = m_PersonADMGradeInfoList.GetItem(m_PersonADMGradeInfoList.Count - 1);

            if (m_PersonADMGradeInfoList.Count > 3)
            {
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.JSDATE, "전체평균(입원+낮병동)");
                // For example, totals adding up to 300 over 30 days give 300/30, shown as "10".
                // The other cells are blanked so only this average shows.
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.UDEPT12, ((Convert.ToDouble(li_UDEPT12 + li_UDEPT34 + li_UDEPT5 + li_UDEPT6 + li_UDEPT07 + li_DAYTIMEUDEPT12 + li_DAYTIMEUDEPT34 + li_DAYTIMEUDEPT5 + li_DAYTIMEUDEPT6 + li_DAYTIMEUDEPT07)) / (aDateInt)).ToString("##0.##"));
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.UDEPT34, "");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.UDEPT5, "");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.UDEPT6, "");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.UDEPT07, "");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT12, "");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT34, "");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT5, "");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT6, "");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT07, "");

            }
            else
            {
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.JSDATE, "전체평균(입원+낮병동)");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.UDEPT12, "0");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.UDEPT34, "0");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.UDEPT5, "0");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.UDEPT6, "0");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.UDEPT07, "0");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT12, "0");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT34, "0");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT5, "0");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT6, "0");
                lDataRowinfo3.SetValue(PersonADMGradeInfoList.DAYTIMEUDEPT07, "0");
            }


        }

        /// <summary>
        /// Writes one grid row per daily result row for the sub-period, copying the ward, admission
        /// and discharge counts and setting OLDWARD.
        /// </summary>
        private void CombineQuerySub(string aQuery)
        {
            DataTable ldt = NorlaDor.YSR.YSRComClass.YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            for (int i = 0; i < ldt.Rows.Count; i++)
            {
                DataRow ldr = ldt.Rows[i];
                DataRow ldrtemp_pre;
                // The list table was cleared in LoadData, so the row just added is at index i and
                // GetItem(i) returns it.
                DataRow ldradd = m_PersonADMGradeInfoList.DataTable.NewRow();
                m_PersonADMGradeInfoList.DataTable.Rows.Add(ldradd);
                UBDataRowInfo lDataRowinfo = m_PersonADMGradeInfoList.GetItem(i);

                if (i == 0)
                {
                    // First day: OLDWARD is derived from the day's own counts. For example, WARD
                    // 15, ADMIN 0, ADMOUT 4 gives 15-0-4 = 11. WARD 15, ADMIN 3, ADMOUT 5 uses the
                    // other branch: 15+3-5 = 13.
                    if (Convert.ToInt32(ldr["ADMIN"]) == 0 || Convert.ToInt32(ldr["ADMOUT"]) == 0)
                        lDataRowinfo.SetValue(PersonADMGradeInfoList.OLDWARD, Convert.ToString(Convert.ToInt32(ldr["WARD"]) - Convert.ToInt32(ldr["ADMIN"]) - Convert.ToInt32(ldr["ADMOUT"])));
                    else
                        lDataRowinfo.SetValue(PersonADMGradeInfoList.OLDWARD, Convert.ToString(Convert.ToInt32(ldr["WARD"]) + Convert.ToInt32(ldr["ADMIN"]) - Convert.ToInt32(ldr["ADMOUT"])));
                }
                else
                {
                    // Later days show the OLDWARD that the SQL computed for the day before, so
                    // each row's value comes from its previous result row, not from its own.
                    ldrtemp_pre = ldt.Rows[i - 1];
                    lDataRowinfo.SetValue(PersonADMGradeInfoList.OLDWARD, Convert.ToString(ldrtemp_pre["OLDWARD"]));
                }
                // Formats JSDATE as "yyyy-MM-dd" so daily rows read like the dates inside the
                // period labels.
                lDataRowinfo.SetValue(PersonADMGradeInfoList.JSDATE, Convert.ToDateTime(ldr["JSDATE"]).ToString("yyyy-MM-dd"));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.WARD, Convert.ToString(ldr["WARD"]));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.ADMIN, Convert.ToString(ldr["ADMIN"]));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.ADMOUT, Convert.ToString(ldr["ADMOUT"]));


                lDataRowinfo.SetValue(PersonADMGradeInfoList.DAYTIMEWARD, Convert.ToString(ldr["DAYTIMEWARD"]));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.DAYTIMEADMIN, Convert.ToString(ldr["DAYTIMEADMIN"]));
                lDataRowinfo.SetValue(PersonADMGradeInfoList.DAYTIMEADMOUT, Convert.ToString(ldr["DAYTIMEADMOUT"]));


            }


            // aSubCondi is reset here. Otherwise the period filter would carry into later queries
            // of this manager.
            aSubCondi = string.Empty;
        }
        /// <summary>
        /// Appends a row with "0" in the ten group columns, so CombineQuery can add to them
        /// straight away; other columns stay unset.
        /// </summary>
        private void SetDataRow()
        {
            DataRow ldr = this.PersonADMGradeInfoList.DataTable.NewRow();
            ldr[PersonADMGradeInfoList.UDEPT12.ColumnName] = "0";
            ldr[PersonADMGradeInfoList.UDEPT34.ColumnName] = "0";
            ldr[PersonADMGradeInfoList.UDEPT5.ColumnName] = "0";
            ldr[PersonADMGradeInfoList.UDEPT6.ColumnName] = "0";
            ldr[PersonADMGradeInfoList.UDEPT07.ColumnName] = "0";

            ldr[PersonADMGradeInfoList.DAYTIMEUDEPT12.ColumnName] = "0";
            ldr[PersonADMGradeInfoList.DAYTIMEUDEPT34.ColumnName] = "0";
            ldr[PersonADMGradeInfoList.DAYTIMEUDEPT5.ColumnName] = "0";
            ldr[PersonADMGradeInfoList.DAYTIMEUDEPT6.ColumnName] = "0";
            ldr[PersonADMGradeInfoList.DAYTIMEUDEPT07.ColumnName] = "0";
            m_PersonADMGradeInfoList.DataTable.Rows.Add(ldr);

        }
        /// <summary>
        /// Two-row header for the summary view: a group title over columns 1–5 and another over
        /// 6–10, each group split by category, and the period column on the left.
        /// </summary>
        private void SetGridMain()
        {
            #region Grid 설정

            // Two fixed rows: row 0 holds the group titles and row 1 holds the category titles.
            m_Grid.Rows.Fixed = 2;
            m_Grid.DataSource = DataSet;

            m_Grid.DataMember = this.PersonADMGradeInfoList.DataTable.TableName;

            // Custom merging joins neighbouring cells with the same text where merging is allowed.
            // The repeated titles in row 0 become one wide cell, and the equal texts in column 0
            // cover both header rows.
            m_Grid.AllowMerging = AllowMergingEnum.Custom;
            m_Grid.Cols[0].AllowMerging = m_Grid.Cols[1].AllowMerging = true;
            m_Grid.Rows[0].AllowMerging = true;

            for (int i = 0; i <= 10; i++)
                m_Grid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;

            m_Grid[0, 1] = m_Grid[0, 2] = m_Grid[0, 3] = m_Grid[0, 4] = m_Grid[0, 5] = "입원환자수";
            m_Grid[0, 6] = m_Grid[0, 7] = m_Grid[0, 8] = m_Grid[0, 9] = m_Grid[0, 10] = "낮병동입원환자수";

            m_Grid.Cols[0].Width = 150;
            
            // Default widths; the INI widths read in ExecuteLoad replace these when present.
            for (int i = 1; i <= 10; i++)
                m_Grid.Cols[i].Width = 65;
            m_Grid[0, 0] = m_Grid[1, 0] = "기간";

            m_Grid[1, 1] = "건강보험";
            m_Grid[1, 2] = "의료급여";
            m_Grid[1, 3] = "자보";
            m_Grid[1, 4] = "산재";
            m_Grid[1, 5] = "기타";
            m_Grid[1, 6] = "건강보험";
            m_Grid[1, 7] = "의료급여";
            m_Grid[1, 8] = "자보";
            m_Grid[1, 9] = "산재";
            m_Grid[1, 10] = "기타";
            #endregion
        }

        /// <summary>
        /// Header for the daily view over columns 11–17, which hold the ward and day-ward counts
        /// filled by CombineQuerySub. The date column uses the same vertical merge as the summary
        /// header.
        /// </summary>
        private void SetGridSub()
        {
            #region Grid 설정

            m_Grid.Rows.Fixed = 2;
            m_Grid.DataSource = DataSet;

            m_Grid.DataMember = this.PersonADMGradeInfoList.DataTable.TableName;

            m_Grid.AllowMerging = AllowMergingEnum.Custom;
            m_Grid.Cols[0].AllowMerging = m_Grid.Cols[1].AllowMerging = true;
            m_Grid.Rows[0].AllowMerging = true;

            for (int i = 0; i <= 17; i++)
                m_Grid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;

            m_Grid[0, 11] = m_Grid[0, 12] = m_Grid[0, 13] = m_Grid[0, 14] = "입원병동";
            m_Grid[0, 15] = m_Grid[0, 16] = m_Grid[0, 17] = "낮병동";

            // Only columns 0 and 11–17 get widths here; the rest are hidden by ExecuteLoadSub
            // unless permitted.
            m_Grid.Cols[0].Width = 100;
            for (int i = 11; i <= 17; i++)
                m_Grid.Cols[i].Width = 65;

            m_Grid[0, 0] = m_Grid[1, 0] = "날짜";

            m_Grid[1, 11] = "재원환자수";
            m_Grid[1, 12] = "기존환자수";
            m_Grid[1, 13] = "입원환자수";
            m_Grid[1, 14] = "퇴원환자수";
            m_Grid[1, 15] = "재원환자수";
            m_Grid[1, 16] = "입원환자수";
            m_Grid[1, 17] = "퇴원환자수";

            #endregion
        }

        /// <summary>
        /// Single-row header for the patient list over columns 18–24. No merging is set up because
        /// there is only one header row.
        /// </summary>
        private void SetGridDetail()
        {
            #region Grid 설정

            m_Grid.Rows.Fixed = 1;
            m_Grid.DataSource = DataSet;

            m_Grid.DataMember = this.PersonADMGradeInfoList.DataTable.TableName;

            for (int i = 18; i <= 24; i++)
                m_Grid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;

            for (int i = 18; i <= 24; i++)
                m_Grid.Cols[i].Width = 65;

            m_Grid[0, 18] = "차트번호";
            m_Grid[0, 19] = "수진자명";
            m_Grid[0, 20] = "성별";
            m_Grid[0, 21] = "나이";
            m_Grid[0, 22] = "보험구분";
            m_Grid[0, 23] = "병동";
            m_Grid[0, 24] = "병실";

            #endregion
        }
    }
}
