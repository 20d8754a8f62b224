/*
 * Produces a per-day report over the condition's date range and binds it to a grid. Construction
 * turns the condition into reusable SQL fragments and an ini path; ExecuteLoad then calls
 * LoadData, which clears the table and pre-fills one zeroed row per day plus a closing summary
 * row. It then finds the days that have matching records across the yearly tables, runs two count
 * queries for each such day and derives a rate, while summing into the summary row. Afterwards the
 * grid's columns are made read-only, shown only where the column-auth table grants them, and sized
 * from the ini file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using NorlaDor.YSR.YSRComClass;


namespace NorlaDor.YSR.FStatSearchCls
{
    public class JinryoJusaManager
    {
        private JinryoJusaInfoList m_JinryoJusaInfoList;
        private DataSet m_DataSet;
        /// <summary>
        /// Each manager keeps its own grid, condition and SQL fragments.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid m_Grid;
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Year range that selects which yearly JSO and TRO tables the day query unions.
        /// </summary>
        private int aStartYear, aEndYear;
        /// <summary>
        /// SQL fragments built once in InitDataValue and appended to every query; each ends with a
        /// space or is empty, so they concatenate directly.
        /// </summary>
        private string aDuration, aUDept, aSubCondi;
        private string m_IniFile = string.Empty;
        private string m_Filter = string.Empty;
        private static string m_DataSetName = "CgJinryobiInfoSet";

        /// <summary>
        /// Stores the condition and grid, then derives every query fragment at once, so the
        /// condition must be complete before construction.
        /// </summary>
        public JinryoJusaManager(YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = string.Empty;
            InitDataValue();
        }

        public JinryoJusaInfoList JinryoJusaInfoList
        {
            get
            {
                return m_JinryoJusaInfoList;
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
        /// Runs once from the constructor: sets the ini path, creates the DataSet and list, and
        /// fills the year range and SQL fragments from m_Condi.
        /// </summary>
        private void InitDataValue()
        {
            // The ini file sits in a windows folder under the startup folder's parent: for a
            // startup path C:\App\bin the last backslash begins \bin, Remove keeps C:\App\, and
            // the result is C:\App\windows\FStat_C.ini.
            int vPos = Application.StartupPath.LastIndexOf(@"\",Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(vPos + 1, Application.StartupPath.Length - vPos - 1);
            m_IniFile = m_IniFile + "windows\\FStat_C.ini";

            m_DataSet = new DataSet(m_DataSetName);
            // Creating the list here adds its table and columns to m_DataSet before any query
            // runs.
            m_JinryoJusaInfoList = new JinryoJusaInfoList(m_DataSet, m_Condi, m_IniFile);

            aStartYear  = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear 	= Convert.ToDateTime(m_Condi.EndDate).Year;
		    // Inclusive date range on JS.JSDATE, used only by the day query; the per-day counts
		    // filter on a single date instead.
		    aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate).ToString() + " ";
            aDuration += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate).ToString() + " ";

            if (m_Condi.UDept != enUDept.All)
            {
                // The stored department code is the converted enum value minus one, so a converted
                // value of 2 filters UDEPT = 1.
                aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            }
		    else
            {
                aUDept = string.Empty;
            }

            if (m_Condi.Cli == enCli.진료과별)
            {
                // Keeps rows whose JINRYOSIL is a PCID carrying the YOYANGNUM of the USERINFO row
                // for this user with SUBJECT equal to SubValue. The SUBJECT test sits inside the
                // inner subquery, and the = comparison needs that subquery to return at most one
                // row.
                aSubCondi = "AND JINRYOSIL IN (SELECT PCID FROM PCINFO " ;
                aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO " ;
                aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
            }

            else if (m_Condi.Cli == enCli.진료실별)
            {
                aSubCondi = "AND JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue) + " ";
            }
		    else if (m_Condi.Cli == enCli.담당의별)
            {
                aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue) + " ";
            }
		    else
            {
                aSubCondi = string.Empty;
            }
        }

        /// <summary>
        /// Returns the filled table, or an empty new table when LoadData reports failure.
        /// </summary>
        public DataTable ExecuteLoad()
        {
        	DataTable pDtJinryobiInfoList = new DataTable();
            DataTable vColAuth = new DataTable();
            string vData = string.Empty;
            int vPos = 0;
            StringBuilder sbParam = new StringBuilder(512);

            if (this.LoadData())
            {
                // Binding through DataMember makes the grid build its columns from the table, and
                // the loops below address grid column i as table column i.
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.JinryoJusaInfoList.DataTable.TableName;
                pDtJinryobiInfoList = this.JinryoJusaInfoList.DataTable;
                vColAuth = YSRQueryCom.GetColumnAuth(m_Condi);

                if (pDtJinryobiInfoList.Columns.Count > 0)
			    {
                    for (int i = 0; i < pDtJinryobiInfoList.Columns.Count; i ++)
                    {
                        DataColumn dc = pDtJinryobiInfoList.Columns[i] as DataColumn;

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = dc.Caption;
                        // Every column starts hidden and read-only; only the four known columns
                        // can be shown, and only when the auth table has a row with AUTH "1" and
                        // COL equal to the column name.
                        m_Grid.Cols[i].Visible = false;

                        if (dc.ColumnName == JinryoJusaInfoList.JSDATE.ColumnName
                        || dc.ColumnName == JinryoJusaInfoList.JSCNT.ColumnName
                        || dc.ColumnName == JinryoJusaInfoList.JUSACNT.ColumnName
                        || dc.ColumnName == JinryoJusaInfoList.JUSARATE.ColumnName)
                        {
                            for (int j = 0; j < vColAuth.Rows.Count; j ++)
                            {
                                DataRow dr = vColAuth.Rows[j] as DataRow;

                                if (dr["AUTH"].ToString() == "1" && dr["COL"].ToString() == dc.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;

                                    break;
                                }
                            }
                        }
                    }
                }
            }

            vData = "";
            vPos = 0;

            // The NoData default tells a missing key apart from a present one; the widths are
            // space-separated integers applied to the columns in order.
            CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sbParam, 512, m_IniFile);
            vData = sbParam.ToString();

            if (vData != "NoData" && vData.Trim() != string.Empty)
            {
                for (int i = 0; i < pDtJinryobiInfoList.Columns.Count; i ++)
                {
                    // A width that fails to parse throws before the assignment and is swallowed,
                    // leaving that column's width unchanged.
                    try
                    {
                        int vIdx = vData.IndexOf(" ", 0, vData.Length);

                        if (vIdx != -1)
                        {
                            vPos = Convert.ToInt32(vData.Substring(0, vIdx)) ;
                            vData = vData.Remove(0, vIdx).Trim();
                        }
                        else
                        {
                            // vData is not cleared here, so the last width repeats for the
                            // remaining columns: "80 60" over four columns gives 80, 60, 60, 60.
                            vPos = Convert.ToInt32(vData) ;
                        }

                        m_Grid.Cols[i].Width = vPos;
                    }
                    catch
                    {
                    }
                }
            }

            // JSDATE is styled by name, so the styling follows it wherever the position list
            // placed it.
            m_Grid.Cols[JinryoJusaInfoList.JSDATE.ColumnName].Style.BackColor = Color.LemonChiffon;
            m_Grid.Cols[JinryoJusaInfoList.JSDATE.ColumnName].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            return pDtJinryobiInfoList;
        }

        /// <summary>
        /// Builds one SELECT per year from aStartYear to aEndYear, each returning the distinct days
        /// in the range that have at least one TR item starting with 04, joins them with UNION ALL
        /// and sorts the whole union once with ORDER BY 1. Example: 2023 to 2024 yields two
        /// selects, over JSO2023/TRO2023 and JSO2024/TRO2024.
        /// </summary>
        private bool LoadData()
        {
            // In C#, appending to a null string treats it as empty, so the first += starts the
            // query cleanly.
            string aQuery = null;
            for (int Year=aStartYear; Year <= aEndYear; Year ++)
            {
                aQuery += "SELECT JSDATE ";
                aQuery += "FROM JSO" + Year.ToString() + " JS, TRO" + Year.ToString() + " TR ";
                aQuery += "WHERE JS.WNO = TR.WNO AND TR.ITEM LIKE '04%' ";
                aQuery += aDuration;
                aQuery += aUDept;
                aQuery += aSubCondi;
                aQuery += "GROUP BY JSDATE ";

                // UNION ALL goes only between selects, so none trails before ORDER BY.
                if (Year != aEndYear)
                {
                    aQuery += "UNION ALL ";
                }
            }
            aQuery += "ORDER BY 1 ";

            // Clearing first keeps repeated loads from stacking rows.
            m_DataSet.Clear();
            m_JinryoJusaInfoList.DataTable.Clear();

            CombineQuery(aQuery);

            if (m_JinryoJusaInfoList.Count >= 0)
			{
                // Captions are set only after rows exist; ExecuteLoad then copies them to the
                // grid.
                m_JinryoJusaInfoList.SetColsCaption();

                return true;
            }
			
			return false;
        }

        /// <summary>
        /// Order matters: SetDataRow must create every row first, because GetItem looks rows up by
        /// position, using each date's day offset from StartDate and Days + 1 for the summary row.
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            string mJSCNT, mJUSACNT, mJUSARATE;
            DataTable vDtTemp = new DataTable();
            TimeSpan vDays1;

            SetDataRow();

            vDtTemp = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            TimeSpan vDays2 = Convert.ToDateTime(m_Condi.EndDate).Subtract(Convert.ToDateTime(m_Condi.StartDate)) ;
            // Example: 1 to 3 March gives Days = 2, so the summary row is index 3.
            UBDataRowInfo pRowTotal = this.m_JinryoJusaInfoList.GetItem(vDays2.Days + 1);

            for (int i = 0; i < vDtTemp.Rows.Count; i ++)
            {
                DataRow dr = vDtTemp.Rows[i] as DataRow;
                // A JSDATE three days after StartDate gives offset 3 and fills row 3; days absent
                // from the result keep their zeros.
                vDays1 = Convert.ToDateTime(dr["JSDATE"]).Subtract(Convert.ToDateTime(m_Condi.StartDate)) ;
                mJSCNT = GetJSCNT(Convert.ToDateTime(dr["JSDATE"]));
                mJUSACNT = GetJusaCNT(Convert.ToDateTime(dr["JSDATE"]));
                UBDataRowInfo pRow = this.m_JinryoJusaInfoList.GetItem(vDays1.Days);
                // The day's rate is JUSACNT / JSCNT * 100 passed through UBMath.MRound; 3 of 40
                // gives 7.5 before that call.
                mJUSARATE = Convert.ToString(UBMath.MRound((Convert.ToDouble(mJUSACNT) / Convert.ToDouble(mJSCNT)) * 100, 0.01, 1));
                pRow.SetValue(JinryoJusaInfoList.JSCNT, mJSCNT);
                pRow.SetValue(JinryoJusaInfoList.JUSACNT, mJUSACNT);
                pRow.SetValue(JinryoJusaInfoList.JUSARATE, mJUSARATE);
                // The counts arrive as strings, so totals are kept by parsing to double, adding
                // and writing back as strings.
                pRowTotal.SetValue(JinryoJusaInfoList.JSCNT, Convert.ToString(Convert.ToDouble(pRowTotal.GetValue(JinryoJusaInfoList.JSCNT)) + Convert.ToDouble(mJSCNT)));
                pRowTotal.SetValue(JinryoJusaInfoList.JUSACNT, Convert.ToString(Convert.ToDouble(pRowTotal.GetValue(JinryoJusaInfoList.JUSACNT)) + Convert.ToDouble(mJUSACNT)));
            }

            // The total rate comes from the summed counts rather than from averaging the daily
            // rates, so 10 of 200 gives 5; a zero JUSACNT total writes 0 without dividing.
            if (Convert.ToDouble(pRowTotal.GetValue(JinryoJusaInfoList.JUSACNT)) != 0)
            {
                mJUSARATE = Convert.ToString(UBMath.MRound((Convert.ToDouble(pRowTotal.GetValue(JinryoJusaInfoList.JUSACNT)) / Convert.ToDouble(pRowTotal.GetValue(JinryoJusaInfoList.JSCNT))) * 100, 0.01, 1));
            }
            else
            {
                mJUSARATE = Convert.ToString(0);
            }

            pRowTotal.SetValue(JinryoJusaInfoList.JUSARATE, mJUSARATE);
        }

        /// <summary>
        /// Adds Days + 2 rows: one per date from StartDate through EndDate inclusive, labelled with
        /// ToShortDateString in the current culture, then the summary row. Every count starts at
        /// "0", so days without records still show zeros.
        /// </summary>
        private void SetDataRow()
        {
            TimeSpan vDays;
            DateTime vEnd = Convert.ToDateTime(m_Condi.EndDate);
            vDays = vEnd.Subtract(Convert.ToDateTime(m_Condi.StartDate));

            for (int i = 0; i <= vDays.Days + 1; i ++)
            {
                DataRow drNew = this.m_JinryoJusaInfoList.DataTable.NewRow();

                if (i == vDays.Days + 1)
                {
                    drNew[JinryoJusaInfoList.JSDATE.ColumnName] = "합계";
                }
                else
                {
                    drNew[JinryoJusaInfoList.JSDATE.ColumnName] = Convert.ToDateTime(m_Condi.StartDate).AddDays(i).ToShortDateString();
                }

                drNew[JinryoJusaInfoList.JSCNT.ColumnName] = "0";
                drNew[JinryoJusaInfoList.JUSACNT.ColumnName] = "0";
                drNew[JinryoJusaInfoList.JUSARATE.ColumnName] = "0";

                this.m_JinryoJusaInfoList.DataTable.Rows.Add(drNew);
            }
        }

        /// <summary>
        /// Counts JS rows in the date's year table on exactly that date, with the same department
        /// and sub-condition filters. The date is compared as its short date string, so the stored
        /// JSDATE text has to match that format; the scalar comes back as a string.
        /// </summary>
        private string GetJSCNT(DateTime aJsDate)
        {
            string mReturn = string.Empty;
            string aField = string.Empty;
            string aCombine = string.Empty;

            aField = "SELECT COUNT(*) AS JSCNT ";
            aField += "FROM JSO" + aJsDate.Year.ToString() + " JS ";
            aField += "WHERE JS.JSDATE = " + UBString.QuotedStr(aJsDate.ToShortDateString()) + " ";
            aField += aUDept;
            aField += aSubCondi;

            mReturn = YSRConnect.YSRExecuteScalar(aField);

            return mReturn;
        }

        /// <summary>
        /// Counts distinct WNO values with at least one TR item starting with 04 on that date: the
        /// inner GROUP BY TR.WNO collapses several matching items of one WNO into a single row
        /// before COUNT(*).
        /// </summary>
        private string GetJusaCNT(DateTime aJsDate)
        {
            string aQuery   = string.Empty;
            string aField = string.Empty;
            string aCombine = string.Empty;

            aQuery = "SELECT COUNT(*) FROM ";
            aQuery += "(SELECT TR.WNO FROM TRO" + aJsDate.Year.ToString() + " TR, JSO" + aJsDate.Year.ToString() + " JS ";
            aQuery += "WHERE TR.ITEM LIKE '04%'  AND TR.WNO = JS.WNO ";
            aQuery += "AND JS.JSDATE = " + UBString.QuotedStr(aJsDate.ToShortDateString()) + " ";
            aQuery += aUDept ;
            aQuery += aSubCondi;
            aQuery += "GROUP BY TR.WNO) B ";

            return YSRConnect.YSRExecuteScalar(aQuery); ;
        }
    }
}
