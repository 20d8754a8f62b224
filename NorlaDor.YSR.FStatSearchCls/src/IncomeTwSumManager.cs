/*
 * Computes admission statistics per patient category (UDEPT) for a search condition's date range
 * and shows them in a C1FlexGrid. The constructor turns the condition into SQL fragments, a year
 * range and the earliest admission year. ExecuteLoad calls LoadData, which builds one grouped
 * query. CombineQuery runs that query twice. SetDataRow first adds nine fixed rows (UDEPT 0–7 and
 * a total) holding patient counts; the second run adds day counts and income and derives the
 * averages. ExecuteLoad then binds the DataSet and applies column permissions, formats and the ini
 * widths.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;
using NorlaDor.YSR.FStatSearchCls;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// 통계조회 - 월통계 - 진료과별 보고서와 환자구분 보고서 전체 월에 대한 합계 Logic Class
    /// </summary> 
    public class IncomeTwSumManager
    {
        private IncomeTwSumInfoList m_IncomeTwSumInfoList;
        private DataSet m_DataSet;
        private C1.Win.C1FlexGrid.C1FlexGrid m_Grid;
        /// <summary>
        /// Raw SQL appended after the other WHERE conditions and directly before GROUP BY; it
        /// should be empty or begin with AND.
        /// </summary>
        private string m_Filter = string.Empty;
        private static string m_DataSetName = "TwSumInfoSet";
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Years of the condition's start and end dates; they bound the per-year TSUNABI tables
        /// unioned in LoadData.
        /// </summary>
        private int aStartYear;
        private int aEndYear;
        private string aSubCondi;
        /// <summary>
        /// TWDATE range clause, inclusive at both ends, shared by GetJSYear and LoadData so both
        /// filter the same admissions.
        /// </summary>
        private string aDuration;
        /// <summary>
        /// First year of the JSI tables counted in LoadData; it can be earlier than aStartYear.
        /// </summary>
        private int aJSStartYear;
        private string m_SubQuery = string.Empty;
        private string m_IniFile = string.Empty;

        /// <summary>
        /// InitDataValue runs everything the query needs, so ExecuteLoad can be called right after
        /// construction; the condition and filter are not reassigned afterwards.
        /// </summary>
        public IncomeTwSumManager(NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;
            this.InitDataValue();
        }
        public IncomeTwSumInfoList IncomeTwSumInfoList
        {
            get { return m_IncomeTwSumInfoList; }
        }
        public DataSet DataSet
        {
            get { return m_DataSet; }
        }

        private void InitDataValue()
        {
            // Drops the last path segment and appends windows\FStat_C.ini, e.g. X\Y\bin becomes
            // X\Y\windows\FStat_C.ini.
            int n = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
            this.m_IniFile = Application.StartupPath.Remove(n + 1, Application.StartupPath.Length - n - 1);
            this.m_IniFile = this.m_IniFile + "windows\\FStat_C.ini";



            // The info list adds its PATIENT table to this DataSet, which ExecuteLoad later binds
            // to the grid.
            m_DataSet = new DataSet(m_DataSetName);
            m_IncomeTwSumInfoList = new IncomeTwSumInfoList(m_DataSet, m_Condi, m_IniFile);
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;
            aDuration = "AND A.TWDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration = aDuration + "AND A.TWDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
            // Narrows by Cli mode. 진료과별 keeps JINRYOSIL values whose PCINFO.YOYANGNUM equals that
            // of the USERINFO row with this UserId and SubValue as SUBJECT. 진료실별 keeps one
            // JINRYOSIL value, 담당의별 one DOCTORUID, and any other mode adds no clause.
            if (m_Condi.Cli == enCli.진료과별)
            {
                aSubCondi = "AND A.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi = aSubCondi + "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi = aSubCondi + "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
            }
            else if (m_Condi.Cli == enCli.진료실별)
            {
                aSubCondi = "AND A.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else if (m_Condi.Cli == enCli.담당의별)
            {
                aSubCondi = "AND A.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else
            {
                aSubCondi = string.Empty;
            }
            // "전체" means every ward; any other value restricts A.WARD to it.
            if (m_Condi.AddVal1 == "전체")
            {
                m_SubQuery = string.Empty;
            }
            else
            {
                m_SubQuery = "AND A.WARD = " + UBString.QuotedStr(m_Condi.AddVal1) + " ";
            }

            // Runs last because GetJSYear embeds aDuration.
            this.GetJSYear();
        }

        /// <summary>
        /// 실행 결과 Data를 Grid에 Load 시키면서 Data를 return 하는 Method
        /// </summary>
        public DataTable ExecuteLoad()
        {
            // Stays an empty table when LoadData returns false, so the width loop does nothing and
            // an empty table is returned.
            DataTable aTable = new DataTable();
            DataTable aColAuth = new DataTable();
            string sWidth;
            int w;
            StringBuilder s;

            if (LoadData())
            {
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.IncomeTwSumInfoList.DataTable.TableName;
                aTable = this.IncomeTwSumInfoList.DataTable;
                // Permission rows with AUTH and COL columns; they decide which columns are
                // visible.
                aColAuth = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aTable.Columns.Count > 0)
                {
                    for (int idx = 0; idx < aTable.Columns.Count; idx++)
                    {
                        DataColumn dc = aTable.Columns[idx];
                        m_Grid.Cols[idx].AllowEditing = false;
                        m_Grid.Cols[idx].Caption = dc.Caption;
                        // Hidden by default; shown only when a permission row has AUTH "1" and COL
                        // equal to the column name.
                        m_Grid.Cols[idx].Visible = false;

                        // Money columns get thousands separators and no decimals.
                        if (dc.ColumnName == IncomeTwSumInfoList.AVGPAINCOME.ColumnName
                            || dc.ColumnName == IncomeTwSumInfoList.AVGDAYINCOME.ColumnName
                            || dc.ColumnName == IncomeTwSumInfoList.SUMINCOME.ColumnName)
                        {
                            m_Grid.Cols[idx].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[idx].Format = "#,##0";
                        }
                        if (dc.ColumnName == IncomeTwSumInfoList.AVGIWDATE.ColumnName)
                        {
                            m_Grid.Cols[idx].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[idx].Format = "##.#0"; 
                        }

                        if (dc.ColumnName == IncomeTwSumInfoList.UDEPT.ColumnName
                            || dc.ColumnName == IncomeTwSumInfoList.AVGIWDATE.ColumnName
                            || dc.ColumnName == IncomeTwSumInfoList.AVGPAINCOME.ColumnName
                            || dc.ColumnName == IncomeTwSumInfoList.AVGDAYINCOME.ColumnName
                            || dc.ColumnName == IncomeTwSumInfoList.SUMINCOME.ColumnName
                            || dc.ColumnName == IncomeTwSumInfoList.PACNT.ColumnName)
                        {
                            for (int i = 0; i < aColAuth.Rows.Count; i++)
                            {
                                DataRow row = aColAuth.Rows[i];
                                if (row["AUTH"].ToString() == "1" && row["COL"].ToString() == dc.ColumnName)
                                {
                                    m_Grid.Cols[idx].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            sWidth = string.Empty;
            w = 0;

            s = new StringBuilder(512);

            // "NoData" as the default separates a missing key from a configured one.
            CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", s, 512, this.m_IniFile);


            sWidth = s.ToString();
            if (sWidth != "NoData" && sWidth.Trim() != "")
            {
                for (int i = 0; i < aTable.Columns.Count; i++)
                {
                    try
                    {
                        // Widths are taken one token per column, left to right. When no space
                        // remains, the last token is reused for every later column, so "80 120 60"
                        // over five columns gives 80, 120, 60, 60, 60; a token that fails to
                        // convert is ignored.
                        int ipos = sWidth.IndexOf(" ", 0, sWidth.Length);
                        if (ipos != -1)
                        {
                            w = Convert.ToInt32(sWidth.Substring(0, ipos));
                            sWidth = sWidth.Remove(0, ipos).Trim();
                        }
                        else
                        {
                            w = Convert.ToInt32(sWidth);
                        }
                        m_Grid.Cols[i].Width = w;
                    }
                    catch
                    {
                    }
                }
            }

            // Styled by name, so it applies wherever the ini layout placed the category column.
            m_Grid.Cols[IncomeTwSumInfoList.UDEPT.ColumnName].Style.BackColor = Color.LemonChiffon;
            m_Grid.Cols[IncomeTwSumInfoList.UDEPT.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            return aTable;
        }
        /// <summary>
        /// Finds the year of the earliest IWDATE among admissions with STATE 1, limited to doctors
        /// sharing the user's YOYANGNUM and to the TWDATE range.
        /// </summary>
        private void GetJSYear()
        {
            string strComm = null;

            // SQL Server uses TOP 1 and PostgreSQL uses limit 1 at the end; with ORDER BY IWDATE
            // ascending, both return the earliest row.
            strComm += YSRConnect.UsingPostgreSql ? "SELECT YEAR(IWDATE) AS IWYEAR " : "SELECT TOP 1 YEAR(IWDATE) AS IWYEAR ";
            strComm += "FROM ADM AS A ";
            strComm += "WHERE A.STATE = 1 ";
            strComm += "  AND A.DOCTORUID IN (SELECT USERID FROM USERINFO ";
            strComm = strComm + "                     WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
            strComm += aDuration;
            strComm += "ORDER BY IWDATE ";
            strComm += YSRConnect.UsingPostgreSql ? "limit 1 " : string.Empty;
            if (YSRConnect.YSRExecuteFill(strComm, "IWYEAR").Rows.Count > 0)
            {
                aJSStartYear = Convert.ToInt32(YSRConnect.YSRExecuteFill(strComm, "IWYEAR").Rows[0].ItemArray[0].ToString());
            }
            else
            {
                aJSStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            }
        }
        /// <summary>
        /// Builds the grouped query, clears previous results, fills the table through CombineQuery
        /// and sets captions; returns false only when there is no DataSet.
        /// </summary>
        private bool LoadData()
        {

            string aQuery = null;
            int i;

            if (m_DataSet != null)
            {
                // Per UDEPT: PACNT counts admissions, TSUM adds the three amount columns from the
                // joined totals, and JSCNT adds each admission's JSI row counts.
                aQuery += "SELECT COUNT(A.ADMNO) AS PACNT, A.UDEPT, SUM(T.BONGY+T.CHUNGGU+T.BONNGY) AS TSUM, ";
                aQuery += "  SUM( ";
                // One COUNT subquery per year joined by +; for a span of two years a and b this
                // gives (…JSI<a>…) + (…JSI<b>…).
                for (i = aJSStartYear; i <= aEndYear; i++)
                {
                    aQuery += "       (SELECT COUNT(*) FROM JSI" + i.ToString() + " WHERE ADMNO = A.ADMNO ) ";
                    if (i != aEndYear)
                    {
                        aQuery += "   + ";
                    }
                }
                aQuery += "     ) AS JSCNT ";
                aQuery += "FROM ADM A ";
                aQuery += "  INNER JOIN ( ";
                aQuery += "    SELECT ADMNO, SUM(BONGY) AS BONGY, SUM(CHUNGGU) AS CHUNGGU, SUM(BONNGY) AS BONNGY FROM ( ";
                // Unions the yearly TSUNABI tables and then groups by ADMNO, so each admission
                // joins one row. The INNER JOIN drops admissions that have no TSUNABI rows.
                for (i = aStartYear; i <= aEndYear; i++)
                {
                    aQuery += "               SELECT ADMNO, BONGY, CHUNGGU, BONNGY ";
                    aQuery += "               FROM TSUNABI" + i.ToString() + " ";
                    if (i != aEndYear)
                    {
                        aQuery += "           UNION ALL ";
                    }
                }
                aQuery += "    ) AS U GROUP BY ADMNO ";
                aQuery += "             ) AS T";
                aQuery += "     ON A.ADMNO = T.ADMNO ";
                aQuery += "WHERE A.STATE = 1 ";
                aQuery += "  AND A.DOCTORUID IN(SELECT USERID FROM USERINFO ";
                aQuery = aQuery + "                     WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                aQuery += aDuration;
                aQuery += aSubCondi;
                aQuery += m_SubQuery;
                aQuery += m_Filter;
                aQuery += "GROUP BY UDEPT ";
                aQuery += "ORDER BY UDEPT ";
                // Clearing is required because SetDataRow appends nine rows per run and
                // CombineQuery finds them by position.
                m_DataSet.Clear();
                this.m_IncomeTwSumInfoList.DataTable.Clear();
                this.CombineQuery(aQuery);
                if (this.m_IncomeTwSumInfoList.Count >= 0)
                {
                    // Captions are reapplied after each fill so the grid header text comes from
                    // SetColsCaption.
                    this.m_IncomeTwSumInfoList.SetColsCaption();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// SetDataRow creates the nine rows from a reader pass over aQuery, then the same query is
        /// filled into a table for the money and day totals.
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            SetDataRow(aQuery);

            DataTable aTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
            UBDataRowInfo rowInfo;
            double aPATOTCNT = 0;
            double aPATOTSUM = 0;

            for (int i = 0; i < aTable.Rows.Count; i++)
            {
                DataRow row = aTable.Rows[i];
                // The row index equals the UDEPT value, which depends on SetDataRow's 0–8 order.
                // AVGIWDATE temporarily holds the summed JSCNT and SUMINCOME the summed TSUM.
                rowInfo = this.IncomeTwSumInfoList.GetItem(Convert.ToInt32(row["UDEPT"]));
                rowInfo.SetValue(IncomeTwSumInfoList.AVGIWDATE, Convert.ToString(Convert.ToDouble(row["JSCNT"]) + Convert.ToDouble(rowInfo.GetValue(IncomeTwSumInfoList.AVGIWDATE))));
                rowInfo.SetValue(IncomeTwSumInfoList.SUMINCOME, Convert.ToString(Convert.ToDouble(row["TSUM"]) + Convert.ToDouble(rowInfo.GetValue(IncomeTwSumInfoList.SUMINCOME))));
                // Grand totals for the total row; every returned group counts.
                aPATOTCNT += Convert.ToDouble(row["JSCNT"]);
                aPATOTSUM += Convert.ToDouble(row["TSUM"]);
            }
            // Example: PACNT 4, JSCNT 40, SUMINCOME 2,000,000 give AVGDAYINCOME 50,000, AVGIWDATE
            // 10 and AVGPAINCOME 500,000. AVGDAYINCOME must be computed before AVGIWDATE is
            // overwritten with the per-patient value.
            for (int i = 0; i <= 7; i++)
            {
                UBDataRowInfo row = this.IncomeTwSumInfoList.GetItem(i);
                // Rows whose day count or income is zero keep the zeros from SetDataRow.
                if (Convert.ToDouble(row.GetValue(IncomeTwSumInfoList.AVGIWDATE)) != 0 && Convert.ToDouble(row.GetValue(IncomeTwSumInfoList.SUMINCOME)) != 0)
                {
                    row.SetValue(IncomeTwSumInfoList.AVGDAYINCOME, Convert.ToString(Convert.ToDouble(row.GetValue(IncomeTwSumInfoList.SUMINCOME)) / Convert.ToDouble(row.GetValue(IncomeTwSumInfoList.AVGIWDATE))));
                    row.SetValue(IncomeTwSumInfoList.AVGIWDATE, Convert.ToString(Convert.ToDouble(row.GetValue(IncomeTwSumInfoList.AVGIWDATE)) / Convert.ToDouble(row.GetValue(IncomeTwSumInfoList.PACNT))));
                    row.SetValue(IncomeTwSumInfoList.AVGPAINCOME, Convert.ToString(Convert.ToDouble(row.GetValue(IncomeTwSumInfoList.SUMINCOME)) / Convert.ToDouble(row.GetValue(IncomeTwSumInfoList.PACNT))));
                }
            }
            // The total row uses the grand totals over its PACNT, which is the sum of all groups'
            // patient counts.
            if (aPATOTCNT != 0 && aPATOTSUM != 0)
            {
                rowInfo = this.IncomeTwSumInfoList.GetItem(8);
                rowInfo.SetValue(IncomeTwSumInfoList.AVGIWDATE, Convert.ToString(aPATOTCNT / Convert.ToDouble(rowInfo.GetValue(IncomeTwSumInfoList.PACNT))));
                rowInfo.SetValue(IncomeTwSumInfoList.AVGPAINCOME, Convert.ToString(aPATOTSUM / Convert.ToDouble(rowInfo.GetValue(IncomeTwSumInfoList.PACNT))));
                rowInfo.SetValue(IncomeTwSumInfoList.AVGDAYINCOME, Convert.ToString(aPATOTSUM / aPATOTCNT));
                rowInfo.SetValue(IncomeTwSumInfoList.SUMINCOME, Convert.ToString(aPATOTSUM));
            }
        }

        /// <summary>
        /// UDEPT 0 ~ 7 별 환자수와 합계를 DataRow로 만든다.
        /// </summary>
        private void SetDataRow(string aQuery)
        {
            // Slots 0–7 hold each UDEPT's PACNT as text; slot 8 is the running total.
            string[] aMonCnt = new string[] { "0", "0", "0", "0", "0", "0", "0", "0", "0" };

            OdbcDataReader aReader = YSRConnect.YSRExecuteReader(aQuery);
            while (aReader.Read())
            {
                if (aReader["UDEPT"].ToString() == "0")
                {
                    aMonCnt[0] = aReader["PACNT"].ToString();
                }
                else if (aReader["UDEPT"].ToString() == "1")
                {
                    aMonCnt[1] = aReader["PACNT"].ToString();
                }
                else if (aReader["UDEPT"].ToString() == "2")
                {
                    aMonCnt[2] = aReader["PACNT"].ToString();
                }
                else if (aReader["UDEPT"].ToString() == "3")
                {
                    aMonCnt[3] = aReader["PACNT"].ToString();
                }
                else if (aReader["UDEPT"].ToString() == "4")
                {
                    aMonCnt[4] = aReader["PACNT"].ToString();
                }
                else if (aReader["UDEPT"].ToString() == "5")
                {
                    aMonCnt[5] = aReader["PACNT"].ToString();
                }
                else if (aReader["UDEPT"].ToString() == "6")
                {
                    aMonCnt[6] = aReader["PACNT"].ToString();
                }
                else if (aReader["UDEPT"].ToString() == "7")
                {
                    aMonCnt[7] = aReader["PACNT"].ToString();
                }
                // Added for every row read, including a UDEPT outside 0–7 that fills no slot.
                aMonCnt[8] = Convert.ToString(Convert.ToInt32(aMonCnt[8]) + Convert.ToInt32(aReader["PACNT"]));
            }
            // Rows are added in index order 0–8, the order CombineQuery relies on; row 8 is the
            // total.
            for (int i = 0; i < 9; i++)
            {
                string aName = string.Empty;
                string aCnt = "0";
                switch (i)
                {
                    case 0:
                        aName = "일반";
                        aCnt = aMonCnt[0];
                        break;
                    case 1:
                        aName = "직장조합";
                        aCnt = aMonCnt[1];
                        break;
                    case 2:
                        aName = "국민공단";
                        aCnt = aMonCnt[2];
                        break;
                    case 3:
                        aName = "의료보호1종";
                        aCnt = aMonCnt[3];
                        break;
                    case 4:
                        aName = "의료보호2종";
                        aCnt = aMonCnt[4];
                        break;
                    case 5:
                        aName = "자보";
                        aCnt = aMonCnt[5];
                        break;
                    case 6:
                        aName = "산재";
                        aCnt = aMonCnt[6];
                        break;
                    case 7:
                        aName = "재해";
                        aCnt = aMonCnt[7];
                        break;
                    case 8:
                        aName = "합계";
                        aCnt = aMonCnt[8];
                        break;
                    default:
                        aCnt = aMonCnt[8];
                        break;
                }
                // All metrics start at "0" so CombineQuery can add to them; only PACNT is filled
                // here.
                DataRow aDataRow = m_IncomeTwSumInfoList.DataTable.NewRow();
                aDataRow[IncomeTwSumInfoList.UDEPT.ColumnName] = aName;
                aDataRow[IncomeTwSumInfoList.AVGIWDATE.ColumnName] = "0";
                aDataRow[IncomeTwSumInfoList.AVGPAINCOME.ColumnName] = "0";
                aDataRow[IncomeTwSumInfoList.AVGDAYINCOME.ColumnName] = "0";
                aDataRow[IncomeTwSumInfoList.SUMINCOME.ColumnName] = "0";
                aDataRow[IncomeTwSumInfoList.PACNT.ColumnName] = aCnt;
                m_IncomeTwSumInfoList.DataTable.Rows.Add(aDataRow);
            }
            // The reader is closed before CombineQuery issues its second query.
            YSRConnect.CloseYSRExecuteReader();
        }
    }
}
