/*
 * Builds monthly claim statistics for the start month in the conditions and binds them to a
 * C1FlexGrid, in one of three modes chosen by which query strings the constructor received. With
 * no sub query and no detail code it builds a fixed twelve-row summary: LoadData counts distinct
 * patients, CombineQuery reads the claim rows and tallies them per department in aJinryo, and
 * CalcDataRow turns those tallies into totals and per-case and per-patient figures. With a sub
 * query it groups claims by UCODE for one admission and department group, and with a detail code
 * it lists single claims for one UCODE. InitDataValue runs in every constructor and fixes the ini
 * path, the month WHERE clause and the detail clause that every later query reuses. Each Execute
 * method loads the data, binds the grid, shows only the columns the user's column rights allow,
 * and sizes them from the ini file.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;

using NorlaDor.YSR.YSRComClass;

namespace  NorlaDor.YSR.FStatSearchCls
{
    public class ChungguMonthManager
    {
        /// <summary>
        /// Empty selects the summary mode; otherwise "0" to "3" picks the admission state and
        /// department group that LoadData adds to the WHERE clause, and also picks which year table
        /// is read.
        /// </summary>
        private string m_SubQuery = string.Empty;
        private string m_Filter = string.Empty;
        /// <summary>
        /// Holds the raw UCODE from the constructor until InitDataValue turns it into an "AND UCODE
        /// = ..." fragment; a non-empty value selects the detail mode in LoadData.
        /// </summary>
        private string m_DetailQuery = string.Empty;
        /// <summary>
        /// Wraps the single result table inside m_DataSet; the grid binds to the DataSet with this
        /// table's name as DataMember, so both must stay paired.
        /// </summary>
        private ChungguMonthInfoList m_ChungguMonthInfoList;
        private DataSet m_DataSet;

        /// <summary>
        /// Patient counts start at 1 and are replaced only in the summary branch of LoadData;
        /// CalcDataRow divides by them, and each use checks for zero first.
        /// </summary>
        private int m_allPatient    = 1;
        private int m_publicPatient = 1;
        private int m_bohoPatient   = 1;

        private C1.Win.C1FlexGrid.C1FlexGrid m_Grid;
        private YSRStatSearchCondi           m_Condi;
        /// <summary>
        /// Built once by InitDataValue and read by every Execute method for the column width list,
        /// and passed to ChungguMonthInfoList.
        /// </summary>
        private string                              m_IniFile = string.Empty;
        private static string                       m_DataSetName = "CgMonthInfoSet";
        /// <summary>
        /// The start year chooses which yearly claim tables YSRBohumTable names, so a range
        /// crossing a year still reads only the start year's tables.
        /// </summary>
        private int aStartYear;
        private int aEndYear;
        /// <summary>
        /// Always begins with "WHERE", so every query fragment appended after it starts with "AND";
        /// CombineQuery relies on this when it swaps the word for "AND".
        /// </summary>
        private string aDuration;
        /// <summary>
        /// Rows 0 to 4 hold, per UDEPT value in the column index, the case count, total fee,
        /// patient share, JANGAE amount and claimed amount; CombineQuery refills it on each summary
        /// load.
        /// </summary>
        private int[,] aJinryo = new int[8, 5];

        /// <summary>
        /// Each manager keeps its own grid, conditions, queries and duration filter.
        /// </summary>
        public ChungguMonthManager(YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aFilter)
        {
            m_Condi     = aCondi;
            m_Grid      = aGrid;
            m_SubQuery  = string.Empty;
            m_DetailQuery = string.Empty;
            m_Filter    = string.Empty;

            InitDataValue();
        }

        /// <summary>
        /// Grouped mode: a sub query of "0" to "3" with an empty detail code makes LoadData return
        /// one row per UCODE.
        /// </summary>
        public ChungguMonthManager(YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi     = aCondi;
            m_Grid      = aGrid;
            m_SubQuery  = aSubQuery;
            m_DetailQuery = string.Empty;
            m_Filter    = aFilter;

            InitDataValue();
        }

        /// <summary>
        /// Detail mode: a non-empty detail code makes LoadData list single claims; the sub query
        /// must then be a number, because LoadData converts it with Convert.ToInt32.
        /// </summary>
        public ChungguMonthManager(YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aSubQuery, string aDatailQuery, string aFilter)
        {
            m_Condi     = aCondi;
            m_Grid      = aGrid;
            m_SubQuery  = aSubQuery;
            m_DetailQuery = aDatailQuery;
            m_Filter    = aFilter;

            InitDataValue();
        }

        public  ChungguMonthInfoList    ChungguMonthInfoList
        {
            get
            {
                return m_ChungguMonthInfoList;
            }
        }

        public  DataSet                 DataSet
        {
            get
            {
                return m_DataSet;
            }
        }

        /// <summary>
        /// Derives all per-instance query state from m_Condi; StartDate and EndDate must be
        /// parseable by Convert.ToDateTime or construction throws.
        /// </summary>
        private void InitDataValue()
        {
            int aNum = 0;

            // Cuts the startup path back to its last backslash and adds the ini name under a
            // sibling windows folder, e.g. C:\App\bin becomes C:\App\windows\FStat_C.ini.
            aNum        = System.Windows.Forms.Application.StartupPath.LastIndexOf(@"\", System.Windows.Forms.Application.StartupPath.Length);
            m_IniFile   = System.Windows.Forms.Application.StartupPath.Remove(aNum + 1, System.Windows.Forms.Application.StartupPath.Length - aNum - 1) + @"windows\FStat_C.ini";

            m_DataSet               = new DataSet(m_DataSetName);
            // The list is created over the new DataSet so its table lives inside it before any
            // load clears or fills it.
            m_ChungguMonthInfoList  = new ChungguMonthInfoList(m_DataSet, m_Condi, m_IniFile);

            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // In the 잔여폭 duration any row with a JRMM value qualifies; every other duration keeps
            // only rows whose JRMM matches the start month.
            if (m_Condi.Duration == enDuration.잔여폭)
            {
                aDuration = "WHERE JRMM IS NOT NULL ";
            }
            else if (YSRConnect.UsingPostgreSql)
            {
                // JRMM of one or two characters is compared with the month as text, and a longer
                // JRMM has 10 taken from its first two digits; for a March start, "3" and "13..."
                // both match, since Month.ToString gives "3" without a leading zero. The
                // PostgreSQL form casts JRMM to text before SUBSTRING.
                aDuration = "WHERE (( (LENGTH(JRMM) < 3) AND (JRMM = " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + "))   OR ( (LENGTH(JRMM) > 2) AND (CAST((CAST(SUBSTRING(JRMM::text ,1, 2) AS INT)-10) AS VARCHAR(10))) = " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + ")) ";
            }
            else
            {
                aDuration = "WHERE (( (LENGTH(JRMM) < 3) AND (JRMM = " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + "))   OR ( (LENGTH(JRMM) > 2) AND (CAST((CAST(SUBSTRING(JRMM, 1, 2) AS INT)-10) AS VARCHAR(10)) ) = " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + ")) ";
            }

            // Setting a detail code also clears m_Filter, so the detail mode runs with no extra
            // filter.
            if (m_DetailQuery != string.Empty)
            {
                // A single space stands for a blank UCODE; the grouped query shows blank codes as
                // ' ', so drilling into that row passes " " back and is matched with UCODE = ''.
                if(m_DetailQuery == " ")
                {
                    m_DetailQuery = "AND UCODE = '' ";
                }
                else
                {
                    m_DetailQuery = "AND UCODE = " + UBString.QuotedStr(m_DetailQuery) + " ";
                }
                m_Filter = string.Empty;
            }
        }

        /// <summary>
        /// Summary view: loads the twelve-row table, binds it, shows permitted columns, sets
        /// widths, then styles the label column and number formats per grid row.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable aDt = new DataTable();
            DataTable aAuth = new DataTable();

            if (this.LoadData())
            {
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.ChungguMonthInfoList.DataTable.TableName;
                aDt = this.ChungguMonthInfoList.DataTable;

                // Column rights come back as rows with COL and AUTH; a column becomes visible only
                // when a row names it with AUTH "1".
                aAuth = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aDt.Columns.Count > 0)
                {
                    for (int i = 0; i < aDt.Columns.Count; i++)
                    {
                        DataColumn aDc = aDt.Columns[i];

                        // Every column starts read-only and hidden, so a column absent from the
                        // rights table or outside the lists below stays hidden.
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption      = aDc.Caption;
                        m_Grid.Cols[i].Visible      = false;

                        // The numeric result columns are right-aligned; GUBUN holds the row labels
                        // and is aligned left further down.
                        if (aDc.ColumnName == ChungguMonthInfoList.AREA.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.PUBLIC.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.AP.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.BOHO.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.SUM.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
                        }

                        if (aDc.ColumnName == ChungguMonthInfoList.GUBUN.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.AREA.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.PUBLIC.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.AP.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.BOHO.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.SUM.ColumnName)
                        {
                            for (int j = 0; j < aAuth.Rows.Count; j++)
                            {
                                DataRow aRow = aAuth.Rows[j];

                                if (aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aDc.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }

                            }

                        }

                    }
                }
            }

           

            // This width block runs even when LoadData failed; aDt is then the empty table created
            // above, so the loop sets no width.
            string aAuthWidth   = string.Empty;
            int    aWidth       = 0;

            System.Text.StringBuilder aBefVal = new StringBuilder(512);
            
            // The width list lives under section ThreeGrid, key StatId plus "_WIDTH"; "NoData" is
            // the default when the key is missing.
            CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId + "_WIDTH", "NoData", aBefVal, 512, m_IniFile);

            aAuthWidth = aBefVal.ToString();

            if (aAuthWidth != "NoData" && aAuthWidth.Trim() != "")
            {
                for (int t = 0; t < aDt.Columns.Count; t++)
                {
                    // Takes one space-separated width per column; once no space is left, the last
                    // number is reused for every remaining column, e.g. "80 120 60" over five
                    // columns gives 80, 120, 60, 60, 60. A token that is not a whole number throws
                    // in Convert.ToInt32.
                    int num = aAuthWidth.IndexOf(" ", 0, aAuthWidth.Length);
                    if (num != -1)
                    {
                        aWidth = Convert.ToInt32(aAuthWidth.Substring(0, num));
                        aAuthWidth = aAuthWidth.Remove(0, num).Trim();
                    }
                    else
                    {
                        aWidth = Convert.ToInt32(aAuthWidth);
                    }

                    m_Grid.Cols[t].Width = aWidth;
                }
            }

            // Looks up the GUBUN column by name after binding, so the bound table must contain
            // that column.
            m_Grid.Cols[ChungguMonthInfoList.GUBUN.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
            m_Grid.Cols[ChungguMonthInfoList.GUBUN.ColumnName].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            // Grid rows 1 to 11 get a thousands format; rows 8 and 12 are then overridden with a
            // decimal format, which with one header row lands on the two visit-day rows that hold
            // fractional values.
            for (int k = 1; k < 12; k++)
            {
                m_Grid.Rows[k].Format = "#,##0";
            }

            m_Grid.Rows[8].Format = "##.#0";

            m_Grid.Rows[12].Format = "##.#0";

            return aDt;
        }

        /// <summary>
        /// Grouped view: same binding and rights check as ExecuteLoad, but over the per-UCODE
        /// columns, and widths are set only when the load succeeded.
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            DataTable aDt = new DataTable();
            DataTable aAuth = new DataTable();

            if (this.LoadData())
            {
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.ChungguMonthInfoList.DataTable.TableName;
                aDt = this.ChungguMonthInfoList.DataTable;

                aAuth = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aDt.Columns.Count > 0)
                {
                    for (int i = 0; i < aDt.Columns.Count; i++)
                    {
                        DataColumn aDc = aDt.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption      = aDc.Caption;
                        m_Grid.Cols[i].Visible = false;


                        // The four summed money columns are right-aligned and given a thousands
                        // format at column level, since this view has no fixed row layout.
                        if (aDc.ColumnName == ChungguMonthInfoList.SUMJINRYOBI.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.SUMBONIN.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.SUMJANGAE.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.SUMCHUNGGU.ColumnName)
                        {
            
                            m_Grid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }

                        // Only the code, name, count and summed columns can be shown; any other
                        // column in the result stays hidden whatever the rights say.
                        if (aDc.ColumnName == ChungguMonthInfoList.UCODE.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.UNAME.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.CNTUCODE.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.SUMJINRYOBI.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.SUMBONIN.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.SUMJANGAE.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.SUMCHUNGGU.ColumnName)
                        {
                            for (int j = 0; j < aAuth.Rows.Count; j++)
                            {
                                DataRow aRow = aAuth.Rows[j];

                                if (aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aDc.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }

                            }
                        }
                    }
                }


                // Same width parsing as ExecuteLoad: a missing key or blank value leaves the
                // grid's widths unchanged.
                string aAuthWidth   = string.Empty;
                int    aWidth       = 0;

                System.Text.StringBuilder aBefVal = new StringBuilder(512);

                CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId + "_WIDTH", "NoData", aBefVal, 512, m_IniFile);

                aAuthWidth = aBefVal.ToString();

                if (aAuthWidth != "NoData" && aAuthWidth.Trim() != "")
                {
                    for (int t = 0; t < aDt.Columns.Count; t++)
                    {
                        int num = aAuthWidth.IndexOf(" ", 0, aAuthWidth.Length);
                        if (num != -1)
                        {
                            aWidth = Convert.ToInt32(aAuthWidth.Substring(0, num));
                            aAuthWidth = aAuthWidth.Remove(0, num).Trim();
                        }
                        else
                        {
                            aWidth = Convert.ToInt32(aAuthWidth);
                        }

                        m_Grid.Cols[t].Width = aWidth;
                    }
                }
            }

            return aDt;
        }

        /// <summary>
        /// Detail view: one row per claim; visibility is limited to the claim identity and amount
        /// columns listed below.
        /// </summary>
        public DataTable ExecuteLoadDetail()
        {
            DataTable aDt = new DataTable();
            DataTable aAuth = new DataTable();

            if (this.LoadData())
            {
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.ChungguMonthInfoList.DataTable.TableName;
                aDt = this.ChungguMonthInfoList.DataTable;

                aAuth = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aDt.Columns.Count > 0)
                {
                    for (int i = 0; i < aDt.Columns.Count; i++)
                    {
                        DataColumn aDc = aDt.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption      = aDc.Caption;
                        m_Grid.Cols[i].Visible = false;

                        // These eight columns match the select list that LoadData builds for the
                        // detail mode.
                        if (aDc.ColumnName == ChungguMonthInfoList.CNO.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.SERIAL.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.UCODE.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.CARDNUM.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.PATIENT.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.JINRYOBI.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.BONIN.ColumnName ||
                            aDc.ColumnName == ChungguMonthInfoList.CHUNGGU.ColumnName)
                        {

                            for (int j = 0; j < aAuth.Rows.Count; j++)
                            {
                                DataRow aRow = aAuth.Rows[j];

                                if (aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aDc.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }

                            }
                        }
                    }
                }


                string aAuthWidth   = string.Empty;
                int    aWidth       = 0;

                System.Text.StringBuilder aBefVal = new StringBuilder(512);

                CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId + "_WIDTH", "NoData", aBefVal, 512, m_IniFile);

                aAuthWidth = aBefVal.ToString();

                if (aAuthWidth != "NoData" && aAuthWidth.Trim() != "")
                {
                    for (int t = 0; t < aDt.Columns.Count; t++)
                    {
                        int num = aAuthWidth.IndexOf(" ", 0, aAuthWidth.Length);
                        if (num != -1)
                        {
                            aWidth = Convert.ToInt32(aAuthWidth.Substring(0, num));
                            aAuthWidth = aAuthWidth.Remove(0, num).Trim();
                        }
                        else
                        {
                            aWidth = Convert.ToInt32(aAuthWidth);
                        }

                        m_Grid.Cols[t].Width = aWidth;
                    }
                }
            }

            return aDt;
        }

        /// <summary>
        /// Builds the SQL for the mode set by m_SubQuery and m_DetailQuery, clears the previous
        /// results and fills the list's table; the summary mode instead goes through CombineQuery,
        /// which writes computed rows.
        /// </summary>
        private bool LoadData()
        {
            string aQuery = string.Empty;

            if (m_DataSet != null)
            {
                string aCgNormalTable = string.Empty;
                string aCgJNormalTable = string.Empty;
                // When this is true, a further year table from CGJNormalTable is read alongside
                // the protected-group table in every mode.
                Boolean isPsy = YSRBohumTable.GetPsy();

                // Grouped mode: sub query set and no detail code.
                if (m_SubQuery != string.Empty && m_DetailQuery == string.Empty)
                {
                    int aSelectCount = 1;
                    
                    // Maps the sub query to the table kind: "1" uses kind 2, "2" uses
                    // enBohum.BOHUM, and any other value is converted to a number, so "0" and "3"
                    // use 0 and 3.
                    if (m_SubQuery == "1")
                        aCgNormalTable = YSRBohumTable.CGNormalTable(aStartYear.ToString(), 2, m_Condi.UserId);
                    else if (m_SubQuery == "2")
                        aCgNormalTable = YSRBohumTable.CGNormalTable(aStartYear.ToString(), (int)enBohum.BOHUM, m_Condi.UserId);
                    else  //  보험 and  보호
                        aCgNormalTable = YSRBohumTable.CGNormalTable(aStartYear.ToString(), Convert.ToInt32(m_SubQuery), m_Condi.UserId);

                    // Runs once, or twice when a second SELECT is joined by UNION ALL below; the
                    // bound grows inside the loop.
                    for (int i = 1; i <= aSelectCount; i++)
                    {
                        // Blank UCODE values are returned as a single space so the row can be told
                        // apart and passed back as a detail code.
                        aQuery += "SELECT (CASE WHEN UCODE = '' THEN  ' ' ELSE UCODE END) AS UCODE, COUNT(UCODE) AS CNTUCODE, UNAME, SUM(JINRYOBI+TOTUNDER100) AS SUMJINRYOBI, ";
                        aQuery += "SUM(BONIN+BONINUNDER100) AS SUMBONIN, SUM(JANGAE) AS SUMJANGAE, SUM(CHUNGGU+CHUNGGUUNDER100) AS SUMCHUNGGU ";
                        aQuery += "FROM " + aCgNormalTable + " ";
                        aQuery += aDuration;

                        // The admission flag and UDEPT pair narrow the rows: ADMOPD 1 with UDEPT 1
                        // or 2 for "0", ADMOPD 0 with 1 or 2 for "1", ADMOPD 1 with 3 or 4 for
                        // "2", ADMOPD 0 with 3 or 4 for "3".
                        switch (m_SubQuery)
                        {
                            case "0":  //  외래 보험 
                                aQuery += "AND ADMOPD = 1 ";
                                aQuery += "AND (UDEPT = 1 OR UDEPT = 2) ";
                                break;
                            case "1":  //  입원 보험
                                aQuery += "AND ADMOPD = 0 ";
                                aQuery += "AND (UDEPT = 1 OR UDEPT = 2) ";
                                break;
                            case "2":  //  외래 보호
                                aQuery += "AND ADMOPD = 1 ";
                                aQuery += "AND (UDEPT = 3 OR UDEPT = 4) ";
                                break;
                            case "3":  //  입원 보호
                                aQuery += "AND ADMOPD = 0 ";
                                aQuery += "AND (UDEPT = 3 OR UDEPT = 4) ";
                                break;
                        }

                        // Each SELECT is grouped on its own, so one UCODE can appear once per
                        // table in the union.
                        aQuery += "GROUP BY UCODE, UNAME ";

                        // For "2" and "3" with isPsy set, the table name is switched and UNION ALL
                        // appended only on the first pass, so exactly one extra SELECT from the
                        // CGJ table is built.
                        if (m_SubQuery == "2" || m_SubQuery == "3")  //  외래보호, 입원보호
                        {
                            if (isPsy)
                            {
                                aCgNormalTable = YSRBohumTable.CGJNormalTable(aStartYear.ToString(), (int)enBohum.BOHUM, m_Condi.UserId);
                                if (i == 1)
                                {
                                    aQuery += "UNION ALL ";
                                    aSelectCount++;
                                }
                            }
                        }
                    }
                    // ORDER BY 1 comes after the whole union and sorts all rows by the UCODE
                    // column.
                    aQuery += "ORDER BY 1";

                }
                else if (m_SubQuery == string.Empty && m_DetailQuery == string.Empty)
                {

                    // Summary mode reads two year tables, the INSUR one and the BOHUM one; their
                    // distinct CNO counts give the patient denominators.
                    aCgNormalTable = YSRBohumTable.CGNormalTable(aStartYear.ToString(), (int)enBohum.INSUR, m_Condi.UserId);
                    string aCgNormalTable2 = YSRBohumTable.CGNormalTable(aStartYear.ToString(), (int)enBohum.BOHUM, m_Condi.UserId);

                    // Counts distinct CNO values by grouping inside a subquery; the INSUR count
                    // keeps only UDEPT 1 or 2.
                    aQuery = "SELECT COUNT(*) FROM ";
                    aQuery += "(select CNO from " + aCgNormalTable + " ";
                    aQuery += aDuration;
                    aQuery += "AND (UDEPT = 1 OR UDEPT = 2) ";
                    aQuery += "group by cno) D";
                    // ExecuteScalar's result is converted with Convert.ToInt32, so a null or
                    // non-numeric result throws here.
                    m_publicPatient = Convert.ToInt32(YSRConnect.YSRExecuteScalar(aQuery));

                    aQuery = "SELECT COUNT(*) FROM ";
                    aQuery += "(select CNO from " + aCgNormalTable2 + " ";
                    aQuery += aDuration;
                    aQuery += "group by cno) D";
                    m_bohoPatient = Convert.ToInt32(YSRConnect.YSRExecuteScalar(aQuery));


                    // The CGJ table's patients are added to the protected count, so the same CNO
                    // in both tables counts twice.
                    if (isPsy)
                    {
                        aQuery = "SELECT COUNT(*) FROM ";
                        aQuery += "(select CNO from " + YSRBohumTable.CGJNormalTable(aStartYear.ToString(), (int)enBohum.BOHUM, m_Condi.UserId) + " ";
                        aQuery += aDuration;
                        aQuery += "group by cno) D";
                        m_bohoPatient += Convert.ToInt32(YSRConnect.YSRExecuteScalar(aQuery));
                    }

                    // The overall count is the plain sum of the two groups, not a distinct count
                    // across tables.
                    m_allPatient = m_bohoPatient + m_publicPatient;
                    
                    //  데이터 가져오기                    

                    if (m_Condi.OutIn == enOutIn.All)
                    {
                        // ALLON reads both admission states. 입원 keeps ADMOPD = 0, and every other
                        // value keeps ADMOPD = 1. All branches must return the same eight columns
                        // in the same order for the unions.
                        aQuery = "SELECT UDEPT, ADMOPD, OPDCNT, ONO, (JINRYOBI+TOTUNDER100) AS JINRYOBI, (BONIN + BONINUNDER100) AS BONIN, JANGAE, (CHUNGGU + CHUNGGUUNDER100) AS CHUNGGU ";
                        aQuery += "FROM " + aCgNormalTable + " ";
                        aQuery += aDuration;
                        aQuery += "UNION ALL ";
                        aQuery += "SELECT UDEPT, ADMOPD, OPDCNT, ONO, (JINRYOBI+TOTUNDER100) AS JINRYOBI, (BONIN + BONINUNDER100) AS BONIN, JANGAE, (CHUNGGU + CHUNGGUUNDER100) AS CHUNGGU ";
                        aQuery += "FROM " + aCgNormalTable2 + " ";
                        aQuery += aDuration;
                        // The third branch takes the amounts as stored in the CGJ table, with no
                        // under-100 columns added, under the same aliases so the union lines up.
                        if (isPsy)
                        {
                            aQuery += "UNION ALL ";
                            aQuery += "SELECT UDEPT, ADMOPD, OPDCNT, ONO, JINRYOBI, BONIN, JANGAE, CHUNGGU ";
                            aQuery += "FROM " + YSRBohumTable.CGJNormalTable(aStartYear.ToString(), (int)enBohum.BOHUM, m_Condi.UserId) + " ";
                            aQuery += aDuration;

                        }

                    }
                    else if (m_Condi.OutIn == enOutIn.In)
                    {
                        // Inpatient only: every branch of the union carries ADMOPD = 0.
                        aQuery = "SELECT UDEPT, ADMOPD, OPDCNT, ONO, (JINRYOBI+TOTUNDER100) AS JINRYOBI, (BONIN + BONINUNDER100) AS BONIN, JANGAE, (CHUNGGU + CHUNGGUUNDER100) AS CHUNGGU ";
                        aQuery += "FROM " + aCgNormalTable + " ";
                        aQuery += aDuration;
                        aQuery += " AND ADMOPD = 0 ";
                        aQuery += "UNION ALL ";
                        aQuery += "SELECT UDEPT, ADMOPD, OPDCNT, ONO, (JINRYOBI+TOTUNDER100) AS JINRYOBI, (BONIN + BONINUNDER100) AS BONIN, JANGAE, (CHUNGGU + CHUNGGUUNDER100) AS CHUNGGU ";
                        aQuery += "FROM " + aCgNormalTable2 + " ";
                        aQuery += aDuration;
                        aQuery += " AND ADMOPD = 0 ";
                        if (isPsy)
                        {
                            aQuery += "UNION ALL ";
                            aQuery += "SELECT UDEPT, ADMOPD, OPDCNT, ONO, JINRYOBI, BONIN, JANGAE, CHUNGGU ";
                            aQuery += "FROM " + YSRBohumTable.CGJNormalTable(aStartYear.ToString(), (int)enBohum.BOHUM, m_Condi.UserId) + " ";
                            aQuery += aDuration;
                            aQuery += " AND ADMOPD = 0 ";
                        }
                    }
                    else
                    {
                        // Every other OutIn value keeps ADMOPD = 1 in each branch of the union.
                        aQuery = "SELECT UDEPT, ADMOPD, OPDCNT, ONO, (JINRYOBI+TOTUNDER100) AS JINRYOBI, (BONIN + BONINUNDER100) AS BONIN, JANGAE, (CHUNGGU + CHUNGGUUNDER100) AS CHUNGGU ";
                        aQuery += "FROM " + aCgNormalTable + " ";
                        aQuery += aDuration;
                        aQuery += " AND ADMOPD = 1 ";
                        aQuery += "UNION ALL ";
                        aQuery += "SELECT UDEPT, ADMOPD, OPDCNT, ONO, (JINRYOBI+TOTUNDER100) AS JINRYOBI, (BONIN + BONINUNDER100) AS BONIN, JANGAE, (CHUNGGU + CHUNGGUUNDER100) AS CHUNGGU ";
                        aQuery += "FROM " + aCgNormalTable2 + " ";
                        aQuery += aDuration;
                        aQuery += " AND ADMOPD = 1 ";
                        if (isPsy)
                        {
                            aQuery += "UNION ALL ";
                            aQuery += "SELECT UDEPT, ADMOPD, OPDCNT, ONO, JINRYOBI, BONIN, JANGAE, CHUNGGU ";
                            aQuery += "FROM " + YSRBohumTable.CGJNormalTable(aStartYear.ToString(), (int)enBohum.BOHUM, m_Condi.UserId) + " ";
                            aQuery += aDuration;
                            aQuery += " AND ADMOPD = 1 ";
                        }
                    }


                }
                else
                {
                    // Detail mode: reached whenever a detail code is set; m_SubQuery is converted
                    // with Convert.ToInt32, so it must hold a number here.
                    int    aSelectCount = 1;
                    int    aSubQueryNum = 0;

                    if (m_SubQuery == "1")
                        aSubQueryNum = 2;
                    else if (m_SubQuery == "2")
                        aSubQueryNum = (int)enBohum.BOHUM;
                    else  //  보험 and  보호
                        aSubQueryNum = Convert.ToInt32(m_SubQuery);

                    aCgNormalTable = YSRBohumTable.CGNormalTable(aStartYear.ToString(), aSubQueryNum, m_Condi.UserId);


                    // Same one-or-two pass pattern as the grouped mode, with one extra CGJ SELECT
                    // joined for "2" and "3" when isPsy is set.
                    for (int k = 1; k <= aSelectCount; k++)
                    {

                        // No grouping here: each claim comes back with its identity and summed
                        // amounts, matching the columns ExecuteLoadDetail can show.
                        aQuery += "SELECT CNO, UCODE, SERIAL, CARDNUM, PATIENT, (JINRYOBI + TOTUNDER100) AS JINRYOBI, (BONIN + BONINUNDER100)  AS BONIN, (CHUNGGU + CHUNGGUUNDER100) AS CHUNGGU ";
                        aQuery += "FROM " + aCgNormalTable + " ";
                        aQuery += aDuration;

                        switch (m_SubQuery)
                        {
                            case "0":  //  외래 보험 
                                aQuery += "AND ADMOPD = 1 ";
                                aQuery += "AND (UDEPT = 1 OR UDEPT = 2) ";
                                break;
                            case "1":  //  입원 보험
                                aQuery += "AND ADMOPD = 0 ";
                                aQuery += "AND (UDEPT = 1 OR UDEPT = 2) ";
                                break;
                            case "2":  //  외래 보호
                                aQuery += "AND ADMOPD = 1 ";
                                aQuery += "AND (UDEPT = 3 OR UDEPT = 4) ";
                                break;
                            case "3":  //  입원 보호
                                aQuery += "AND ADMOPD = 0 ";
                                aQuery += "AND (UDEPT = 3 OR UDEPT = 4) ";
                                break;
                        }

                        // The UCODE clause is added to each SELECT, so the CGJ branch is narrowed
                        // to the same code.
                        aQuery += m_DetailQuery;

                        if (m_SubQuery == "2" || m_SubQuery == "3")  //  외래보호, 입원보호
                        {
                            if (isPsy)
                            {
                                aCgNormalTable = YSRBohumTable.CGJNormalTable(aStartYear.ToString(), (int)enBohum.BOHUM, m_Condi.UserId);
                                if (k == 1)
                                {
                                    aQuery += "UNION ALL ";
                                    aSelectCount++;
                                }
                            }
                        }
                    
                    }
                }

                // Clearing both the DataSet and the list's table removes the previous load before
                // new rows are added.
                m_DataSet.Clear();
                m_ChungguMonthInfoList.DataTable.Clear();

                // The summary mode does not fill the table from SQL: CombineQuery runs the query
                // and writes its own twelve computed rows.
                if (m_SubQuery == string.Empty && m_DetailQuery == string.Empty)
                {
                    CombineQuery(aQuery);
                }
                else { 
                    YSRConnect.YSRExecuteFill(aQuery, m_ChungguMonthInfoList.DataTable);
                }

                // On success the list sets the column captions, which the Execute methods then
                // copy to the grid.
                if (m_ChungguMonthInfoList.Count >= 0)
                {
                    m_ChungguMonthInfoList.SetColsCaption();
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
        /// Runs the summary query and builds the twelve-row table: it adds the labelled zero rows,
        /// tallies each claim row by UDEPT, lets CalcDataRow derive the figures, and finally
        /// rewrites row 7 with average visit days.
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            
            string    tmpSurgery = string.Empty;
            // Indexed by UDEPT 0 to 4: outpatient case count, summed OPDCNT visits, and their
            // averages for row 7.
            double[]  aCount = new double[5];
            double[]  aVisit = new double[5];
            double[]  aAvr   = new double[5];
			
			double aSum3 = 0;
            double aSum4 = 0;
			
			string aNormalName = string.Empty;
            // The DIS tables for INSUR and BOHUM are looked up per claim by ONO to read its
            // SURGERY flag.
            string aNormalName2 = YSRBohumTable.CGDisTable(aStartYear.ToString(), (int)enBohum.INSUR, m_Condi.UserId);
            string aNormalName3 = YSRBohumTable.CGDisTable(aStartYear.ToString(), (int)enBohum.BOHUM, m_Condi.UserId);

            

            //  데이터 담는 테이블 초기화

            SetDataRow();
            // Reset on each call so totals from an earlier load on the same manager are not
            // carried over.
            aJinryo = new int[8, 5];

            // Each row carries UDEPT, ADMOPD, OPDCNT, ONO and the four amounts shaped by the union
            // query from LoadData.
            DataTable aDt = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            //  외래, 입원인지 구분 
            for (int i = 0; i < aDt.Rows.Count; i++)
            {
                DataRow aRow = aDt.Rows[i];

                // Three UDEPT values named in enUDept are skipped; every remaining value indexes
                // arrays sized 5, so it must lie between 0 and 4.
                int aUDept = Convert.ToInt32(aRow["UDEPT"]);
                if (aUDept == (int)enUDept.Mamager || aUDept == (int)enUDept.Radiology || aUDept == (int)enUDept.Pathology)
                {
                    continue;
                }

                // Only outpatient rows feed the visit-day averages for row 7.
                if (aRow["ADMOPD"].ToString() == "1")
                {
                    aCount[aUDept]++;
                    aVisit[aUDept] += Convert.ToInt32(aRow["OPDCNT"]);
                }

				// aJinryo is an instance field, so it is cleared above with the rows, and totals do
				// not add up across repeated loads on the same manager.
				if (m_Condi.SubCkb == true)
                {
                    // Rows 0 to 4 of aJinryo match summary rows 0 to 4: one case, then the four
                    // amounts, all kept as int, so amounts must fit in Int32.
                    aJinryo[0, aUDept] = aJinryo[0, aUDept] + 1;
                    aJinryo[1, aUDept] = aJinryo[1, aUDept] + Convert.ToInt32(aRow["JINRYOBI"]);
                    aJinryo[2, aUDept] = aJinryo[2, aUDept] + Convert.ToInt32(aRow["BONIN"]);
                    aJinryo[3, aUDept] = aJinryo[3, aUDept] + Convert.ToInt32(aRow["JANGAE"]);
                    aJinryo[4, aUDept] = aJinryo[4, aUDept] + Convert.ToInt32(aRow["CHUNGGU"]);
                }
                else
                {

                    // UDEPT 1 and 2 are looked up in the INSUR DIS table, every other counted
                    // value in the BOHUM one.
                    if (aUDept == 1 || aUDept == 2)
                        aNormalName = aNormalName2;
                    else
                        aNormalName = aNormalName3;

                    // The month clause is reused by turning its WHERE into AND, e.g. "WHERE JRMM
                    // IS NOT NULL " becomes "AND JRMM IS NOT NULL ".
                    string  aSqlOp = "SELECT * FROM " + aNormalName + " " +
                                     "WHERE ONO = " + aRow["ONO"].ToString() + " " +
                                     aDuration.Replace("WHERE", "AND");

                    DataTable aDtOp = YSRConnect.YSRExecuteFill(aSqlOp, "PATIENT");
                    if (aDtOp.Rows.Count > 0)
                    {
                        tmpSurgery = aDtOp.Rows[0]["SURGERY"].ToString();
                    }

                    // A claim is counted unless its first DIS row has SURGERY "9"; a claim with no
                    // DIS row is counted.
                    if (!(aDtOp.Rows.Count > 0 && tmpSurgery == "9"))
                    {
                        aJinryo[0, aUDept] = aJinryo[0, aUDept] + 1;
                        aJinryo[1, aUDept] = aJinryo[1, aUDept] + Convert.ToInt32(aRow["JINRYOBI"]);
                        aJinryo[2, aUDept] = aJinryo[2, aUDept] + Convert.ToInt32(aRow["BONIN"]);
                        aJinryo[3, aUDept] = aJinryo[3, aUDept] + Convert.ToInt32(aRow["JANGAE"]);
                        aJinryo[4, aUDept] = aJinryo[4, aUDept] + Convert.ToInt32(aRow["CHUNGGU"]);
                    }
                }
                
            }

            // CalcDataRow must run after the tally loop, since it reads aJinryo; whatever it
            // writes to row 7 is then replaced below.
            CalcDataRow();
            UBDataRowInfo aRowInfo = ChungguMonthInfoList.GetItem(7);

            if (m_Condi.OutIn == enOutIn.Out)
            {
                // For outpatient views each UDEPT average is visits divided by cases, e.g. 12
                // visits over 4 cases gives 3; a UDEPT with no cases gets 0.
                for (int j = 0; j < 5; j++)
                {
                    if (aCount[j] != 0)
                    {
                        if (j == 3)
                        {
                            // UDEPT 3 and 4 are pooled into one average, e.g. visits 10 and 6 over
                            // cases 4 and 4 give 16 / 8 = 2.
                            aAvr[j] = (aVisit[j]+aVisit[j+1])/(aCount[j]+aCount[j+1]);
                        }
                        else{
                            aAvr[j] = aVisit[j] / aCount[j];
                        }
                    }
                    else
                    {
                        aAvr[j] = 0;
                    }

                    aSum3 = aSum3 + aVisit[j];
                    aSum4 = aSum4 + aCount[j];
                }

                // The overall figure in slot 0 is replaced by total visits over total cases across
                // all UDEPT values.
                if (aSum4 > 0)
                {
                    aAvr[0] = aSum3 / aSum4;
                }
                else
                {
                    aAvr[0] = 0;
                }

                aRowInfo.SetValue(ChungguMonthInfoList.AREA, System.Convert.ToString(UBMath.MRound(aAvr[1], 0.01, 1)));
                aRowInfo.SetValue(ChungguMonthInfoList.PUBLIC, System.Convert.ToString(UBMath.MRound(aAvr[2], 0.01, 1)));
                aRowInfo.SetValue(ChungguMonthInfoList.BOHO, System.Convert.ToString(UBMath.MRound(aAvr[3], 0.01, 1)));
                // AP gets no average here; only AREA, PUBLIC, BOHO and SUM are shown, each rounded
                // through UBMath.MRound.
                aRowInfo.SetValue(ChungguMonthInfoList.AP, string.Empty);
                aRowInfo.SetValue(ChungguMonthInfoList.SUM, System.Convert.ToString(UBMath.MRound(aAvr[0], 0.01, 1)));
            }
            else
            {
                // Outside the outpatient view the visit-day row is left blank in every column.
                aRowInfo.SetValue(ChungguMonthInfoList.AREA, string.Empty);
                aRowInfo.SetValue(ChungguMonthInfoList.PUBLIC, string.Empty);
                aRowInfo.SetValue(ChungguMonthInfoList.BOHO, string.Empty);
                aRowInfo.SetValue(ChungguMonthInfoList.AP, string.Empty);
                aRowInfo.SetValue(ChungguMonthInfoList.SUM, string.Empty);
            }
        }

        /// <summary>
        /// Adds twelve rows in the fixed order CalcDataRow and CombineQuery index by position, each
        /// with its label and "0" in all number columns.
        /// </summary>
        private void SetDataRow()
        {
            for (int i = 0; i <= 11; i++)
            {
                string aName = string.Empty;

                switch (i)
                {
                    case 0:
                        aName = "건수";
                        break;
                    case 1:
                        aName = "총진료비";
                        break;
                    case 2:
                        aName = "본인부담금";
                        break;
                    case 3:
                        aName = "장애인기금";
                        break;
                    case 4:
                        aName = "청구액";
                        break;
                    case 5:
                        aName = "건당진료비";
                        break;
                    case 6:
                        aName = "건당청구액";
                        break;
                    case 7:
                        aName = "건당내원일";
                        break;
                    case 8:
                        aName = "수진자수";
                        break;
                    case 9:
                        aName = "수진자당진료비";
                        break;
                    case 10:
                        aName = "수진자당청구액";
                        break;
                    case 11:
                        aName = "수진자당내원일";
                        break;
                }

                // The zeros matter: CalcDataRow tests for "0" to skip divisions and adds its
                // tallies to these starting values.
                DataRow aNewRow = m_ChungguMonthInfoList.DataTable.NewRow();

                aNewRow[ChungguMonthInfoList.GUBUN.ColumnName] = aName;
                aNewRow[ChungguMonthInfoList.AREA.ColumnName] = "0";
                aNewRow[ChungguMonthInfoList.PUBLIC.ColumnName] = "0";
                aNewRow[ChungguMonthInfoList.AP.ColumnName] = "0";
                aNewRow[ChungguMonthInfoList.BOHO.ColumnName] = "0";
                aNewRow[ChungguMonthInfoList.SUM.ColumnName] = "0";

                m_ChungguMonthInfoList.DataTable.Rows.Add(aNewRow);
            }
        }

        /// <summary>
        /// Fills the twelve rows in ascending order; rows 5, 6, 9 and 10 read rows 0, 1 and 4, so
        /// those must be filled first, which the loop order ensures.
        /// </summary>
        private void CalcDataRow()
        {
            for (int i = 0; i <= 11; i++)
            {
                UBDataRowInfo aRowInfo = ChungguMonthInfoList.GetItem(i);

                // Per-case rows: row 5 is total fee over cases and row 6 is claimed amount over
                // cases, column by column.
                if (i == 5 || i == 6) //  건당진료비, 청구액
                {
                    UBDataRowInfo aRow01 = ChungguMonthInfoList.GetItem(0);
                    UBDataRowInfo aRow02 = ChungguMonthInfoList.GetItem(1);

                    if (i == 5)
                        aRow02 = ChungguMonthInfoList.GetItem(1);
                    else if (i == 6)
                        aRow02 = ChungguMonthInfoList.GetItem(4);

                    // Integer division truncates, e.g. 1,000 over 3 cases gives 333; when either
                    // value is "0" the cell keeps its "0".
                    if (aRow02.GetValue(ChungguMonthInfoList.AREA) != "0" && aRow01.GetValue(ChungguMonthInfoList.AREA) != "0")
                        aRowInfo.SetValue(ChungguMonthInfoList.AREA, Convert.ToString((Convert.ToInt32(aRow02.GetValue(ChungguMonthInfoList.AREA)) / Convert.ToInt32(aRow01.GetValue(ChungguMonthInfoList.AREA)))));

                    if (aRow02.GetValue(ChungguMonthInfoList.PUBLIC) != "0" && aRow01.GetValue(ChungguMonthInfoList.PUBLIC) != "0")
                        aRowInfo.SetValue(ChungguMonthInfoList.PUBLIC, Convert.ToString((Convert.ToInt32(aRow02.GetValue(ChungguMonthInfoList.PUBLIC)) / Convert.ToInt32(aRow01.GetValue(ChungguMonthInfoList.PUBLIC)))));

                    if (aRow02.GetValue(ChungguMonthInfoList.AP) != "0" && aRow01.GetValue(ChungguMonthInfoList.AP) != "0")
                        aRowInfo.SetValue(ChungguMonthInfoList.AP, Convert.ToString((Convert.ToInt32(aRow02.GetValue(ChungguMonthInfoList.AP)) / Convert.ToInt32(aRow01.GetValue(ChungguMonthInfoList.AP)))));

                    if (aRow02.GetValue(ChungguMonthInfoList.BOHO) != "0" && aRow01.GetValue(ChungguMonthInfoList.BOHO) != "0")
                        aRowInfo.SetValue(ChungguMonthInfoList.BOHO, Convert.ToString((Convert.ToInt32(aRow02.GetValue(ChungguMonthInfoList.BOHO)) / Convert.ToInt32(aRow01.GetValue(ChungguMonthInfoList.BOHO)))));

                    if (aRow02.GetValue(ChungguMonthInfoList.SUM) != "0" && aRow01.GetValue(ChungguMonthInfoList.SUM) != "0")
                        aRowInfo.SetValue(ChungguMonthInfoList.SUM, Convert.ToString((Convert.ToInt32(aRow02.GetValue(ChungguMonthInfoList.SUM)) / Convert.ToInt32(aRow01.GetValue(ChungguMonthInfoList.SUM)))));
                }
                else if (i == 9 || i == 10) //수진자당 진료비, 청구액
                {
                    // Per-patient rows: row 9 divides total fee and row 10 claimed amount by the
                    // patient counts from LoadData.
                    UBDataRowInfo aRow01 = ChungguMonthInfoList.GetItem(0);
                    UBDataRowInfo aRow02 = ChungguMonthInfoList.GetItem(1);

                    if (i == 9)
                        aRow02 = ChungguMonthInfoList.GetItem(1);
                    else if (i == 10)
                        aRow02 = ChungguMonthInfoList.GetItem(4);
                    
                    // AREA, PUBLIC and AP use the INSUR patient count, BOHO the protected count
                    // and SUM the overall count, e.g. 8,000,000 over 40 patients gives 200,000.
                    if (aRow02.GetValue(ChungguMonthInfoList.AREA) != "0" && aRow01.GetValue(ChungguMonthInfoList.AREA) != "0" && m_publicPatient != 0)
                        aRowInfo.SetValue(ChungguMonthInfoList.AREA, Convert.ToString(Convert.ToInt32(aRow02.GetValue(ChungguMonthInfoList.AREA)) / m_publicPatient));

                    if (aRow02.GetValue(ChungguMonthInfoList.PUBLIC) != "0" && aRow01.GetValue(ChungguMonthInfoList.PUBLIC) != "0" && m_publicPatient != 0)
                        aRowInfo.SetValue(ChungguMonthInfoList.PUBLIC, Convert.ToString(Convert.ToInt32(aRow02.GetValue(ChungguMonthInfoList.PUBLIC)) / m_publicPatient));

                    if (aRow02.GetValue(ChungguMonthInfoList.AP) != "0" && aRow01.GetValue(ChungguMonthInfoList.AP) != "0" && m_publicPatient != 0)
                        aRowInfo.SetValue(ChungguMonthInfoList.AP, Convert.ToString(Convert.ToInt32(aRow02.GetValue(ChungguMonthInfoList.AP)) / m_publicPatient));

                    if (aRow02.GetValue(ChungguMonthInfoList.BOHO) != "0" && aRow01.GetValue(ChungguMonthInfoList.BOHO) != "0" && m_bohoPatient != 0)
                        aRowInfo.SetValue(ChungguMonthInfoList.BOHO, Convert.ToString(Convert.ToInt32(aRow02.GetValue(ChungguMonthInfoList.BOHO)) / m_bohoPatient));

                    if (aRow02.GetValue(ChungguMonthInfoList.SUM) != "0" && aRow01.GetValue(ChungguMonthInfoList.SUM) != "0" && m_allPatient != 0)
                        aRowInfo.SetValue(ChungguMonthInfoList.SUM, Convert.ToString(Convert.ToInt32(aRow02.GetValue(ChungguMonthInfoList.SUM)) / m_allPatient));
                }
                else if (i == 11) //수진자당 내원일
                {
                    double aTmpAp = 0;
                    double aTmpBoho = 0;

                    // Sums are taken before the cells are overwritten; AP adds the case counts of
                    // the Out and OutProt UDEPT values, BOHO those of Ipd and IpdProt.
                    aTmpAp   = Convert.ToDouble(aRowInfo.GetValue(ChungguMonthInfoList.AP)) + aJinryo[0, (int)enUDept.Out] + aJinryo[0, (int)enUDept.OutProt];
                    aTmpBoho = Convert.ToDouble(aRowInfo.GetValue(ChungguMonthInfoList.BOHO)) + aJinryo[0, (int)enUDept.Ipd] + aJinryo[0, (int)enUDept.IpdProt];

                    // These results are double divisions, so the cell holds a fractional string,
                    // unlike the integer rows above.
                    if (m_publicPatient != 0)
                        aRowInfo.SetValue(ChungguMonthInfoList.AREA, System.Convert.ToString((Convert.ToDouble(aRowInfo.GetValue(ChungguMonthInfoList.AREA)) + aJinryo[0, (int)enUDept.Out]) / m_publicPatient));

                    if (m_publicPatient != 0)
                        aRowInfo.SetValue(ChungguMonthInfoList.PUBLIC, System.Convert.ToString((Convert.ToDouble(aRowInfo.GetValue(ChungguMonthInfoList.PUBLIC)) + aJinryo[0, (int)enUDept.OutProt]) / m_publicPatient));

                    if (m_publicPatient != 0)
                        aRowInfo.SetValue(ChungguMonthInfoList.AP, Convert.ToString(aTmpAp / m_publicPatient));

                    if (m_bohoPatient != 0)
                        aRowInfo.SetValue(ChungguMonthInfoList.BOHO, Convert.ToString(aTmpBoho / m_bohoPatient));

                    if (m_allPatient != 0)
                        aRowInfo.SetValue(ChungguMonthInfoList.SUM, Convert.ToString((aTmpAp + aTmpBoho) / m_allPatient));
                }
                else if (i == 8) //  수진자수
                {
                    // Row 8 holds the patient counts themselves; AREA is set to "0", and a zero
                    // count leaves the starting "0" in place.
                    if (m_publicPatient != 0)
                        aRowInfo.SetValue(ChungguMonthInfoList.AREA, "0");

                    if (m_publicPatient != 0)
                        aRowInfo.SetValue(ChungguMonthInfoList.PUBLIC, m_publicPatient.ToString());

                    if (m_publicPatient != 0)
                        aRowInfo.SetValue(ChungguMonthInfoList.AP, m_publicPatient.ToString());

                    if (m_bohoPatient != 0)
                        aRowInfo.SetValue(ChungguMonthInfoList.BOHO, m_bohoPatient.ToString());

                    if (m_allPatient != 0)
                        aRowInfo.SetValue(ChungguMonthInfoList.SUM, m_allPatient.ToString());
                }
                else if (i == 0 || i == 1 || i == 2 || i == 3 || i == 4 || i == 7)
                {
                    // Columns combine UDEPT tallies: AREA is UDEPT 1, PUBLIC is 2, AP is 1 plus 2,
                    // BOHO is 3 plus 4, SUM is 1 to 4; e.g. cases 5, 3, 2, 0 give 5, 3, 8, 2, 10.
                    aRowInfo.SetValue(ChungguMonthInfoList.AREA, System.Convert.ToString(Convert.ToInt32(aRowInfo.GetValue(ChungguMonthInfoList.AREA)) + aJinryo[i, 1]));
                    aRowInfo.SetValue(ChungguMonthInfoList.PUBLIC, System.Convert.ToString(Convert.ToInt32(aRowInfo.GetValue(ChungguMonthInfoList.PUBLIC)) + aJinryo[i, 2]));
                    aRowInfo.SetValue(ChungguMonthInfoList.AP, System.Convert.ToString(Convert.ToInt32(aRowInfo.GetValue(ChungguMonthInfoList.AP)) + aJinryo[i, 1] + aJinryo[i, 2]));
                    aRowInfo.SetValue(ChungguMonthInfoList.BOHO, System.Convert.ToString(Convert.ToInt32(aRowInfo.GetValue(ChungguMonthInfoList.BOHO)) + aJinryo[i, 3] + aJinryo[i, 4]));
                    aRowInfo.SetValue(ChungguMonthInfoList.SUM, System.Convert.ToString(Convert.ToInt32(aRowInfo.GetValue(ChungguMonthInfoList.SUM)) + aJinryo[i, 1] + aJinryo[i, 2] + aJinryo[i, 3] + aJinryo[i, 4]));
                }
            }
        }
    }
}
