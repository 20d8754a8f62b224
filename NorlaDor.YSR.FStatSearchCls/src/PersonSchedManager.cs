/*
 * Queries the SCHED table joined to PATIENT over the date range in YSRStatSearchCondi, with
 * optional department and room filters, and shows the result in a C1FlexGrid. With no sub query it
 * returns one row per SDATE, holding reservation, success and failure counts and a success rate.
 * With a sub query it lists the patients scheduled on the single date that the sub query holds.
 * The constructor calls InitDataValue, which builds the ini path, the PersonSchedInfoList table
 * and the SQL fragments; ExecuteLoad or ExecuteLoadSub then call LoadData and set column
 * visibility and widths on the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Data;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class PersonSchedManager
    {
        /// <summary>
        /// Empty means summary mode. Otherwise InitDataValue replaces it with an exact S.SDATE
        /// condition, and LoadData switches to the detail query.
        /// </summary>
        private string m_SubQuery = string.Empty;
        /// <summary>
        /// Raw SQL text appended after the other conditions in LoadData; InitDataValue clears it in
        /// summary mode.
        /// </summary>
        private string m_Filter = string.Empty;

        private static string m_DataSetName = "TimeJsInfoSet";

        private PersonSchedInfoList m_PersonSchedInfoList;
        private DataSet m_DataSet;
        private string m_IniFile = string.Empty;

        private C1.Win.C1FlexGrid.C1FlexGrid m_Grid;        

        private YSRStatSearchCondi m_Condi;

        private int aStartYear;
        private int aEndYear;

        /// <summary>
        /// SQL fragments that InitDataValue builds once, each starting with AND, and that LoadData
        /// appends after the join condition.
        /// </summary>
        private string aSubCondi;
        private string aDuration;
        private string aUDept;

        #region 생성자
       
        /// <summary>
        /// Summary-mode constructor: the sub query is forced empty, so the per-date aggregate is
        /// loaded.
        /// </summary>
        public PersonSchedManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            // 조회 조건 정보를 받는다.
            m_Condi = aCondi;
            m_Grid = aGrid;

            m_Filter = aFilter;

            m_SubQuery = string.Empty;

            InitDataValue();
        }

        /// <summary>
        /// Detail-mode constructor: a non-empty aSubQuery selects the patient list for one date.
        /// </summary>
        public PersonSchedManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;

            m_Filter = aFilter;
            m_SubQuery = aSubQuery;

            InitDataValue();
        }
        #endregion
        #region 속성
        public PersonSchedInfoList PersonSchedInfoList
        {
            get { return m_PersonSchedInfoList; }
        }
        public DataSet DataSet
        {
            get { return m_DataSet; }
        }
        #endregion
        #region 메서드
        private void InitDataValue()
        {
            // Keeps StartupPath up to and including its last backslash and appends
            // windows\FStat_C.ini. For "C:\App\bin", iPos1 is 6, so Remove(7, 3) leaves "C:\App\"
            // and the path becomes "C:\App\windows\FStat_C.ini".
            int iPos1 = Application.StartupPath.LastIndexOf(@"\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(iPos1 + 1, Application.StartupPath.Length - iPos1 - 1);
            m_IniFile += "windows\\FStat_C.ini";

            m_DataSet = new DataSet(m_DataSetName);
            // The ini path has to be built before this line, because the list receives it here.
            m_PersonSchedInfoList = new PersonSchedInfoList(m_DataSet, m_Condi, m_IniFile);

            aStartYear = System.Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = System.Convert.ToDateTime(m_Condi.EndDate).Year;

            // The range includes both end dates, with each date quoted by UBString.QuotedStr.
            aDuration = "AND S.SDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration = aDuration + "AND S.SDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

            if (m_Condi.UDept != enUDept.All)
            {
                // The department filter uses the enum's integer from ConvEnumToInt minus one, so a
                // value of 2 becomes "P.UDEPT = 1".
                aUDept = "AND P.UDEPT = " + System.Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            }
            else
            {
                aUDept = string.Empty;
            }

            if (m_Condi.Cli == enCli.진료실별)
            {
                // Room filter used only when the search is by room (진료실별), matching S.JINRYOSIL to
                // SubValue.
                aSubCondi = "AND S.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else
            {
                aSubCondi = string.Empty;
            }

            if (m_SubQuery != "")
            {
                // Only the first ten characters of the given sub query are kept, quoted as an
                // exact date match. A string shorter than ten characters makes Substring throw.
                m_SubQuery = "AND S.SDATE = " + UBString.QuotedStr(m_SubQuery.Substring(0,10)) + " ";
            }
            else
            {
                // In summary mode the caller's filter is dropped, so it only ever narrows the
                // detail query.
                m_Filter = string.Empty;
            }
        }

        /// <summary>
        /// Loads the per-date summary and shows only the summary columns the user is permitted to
        /// see. It returns the filled table, or an empty new table when LoadData fails.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable aTable = new DataTable();
            DataTable aSubTable = new DataTable();

            if (LoadData())
            {
                // Binds the grid to the whole DataSet and chooses the table through DataMember, so
                // grid columns follow the table's column positions.
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = m_PersonSchedInfoList.DataTable.TableName;
                aTable = m_PersonSchedInfoList.DataTable;
                // Permission rows are read by their COL (column name) and AUTH fields.
                aSubTable = YSRQueryCom.GetColumnAuth(m_Condi);

                // #. 표시 열 설정

                if (aTable.Columns.Count > 0)
                {
                    for (int i = 0; i < aTable.Columns.Count; i++)
                    {
                        DataColumn aCol = aTable.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aCol.Caption;
                        // Every column starts hidden. It becomes visible only if it is one of the
                        // listed summary columns and a permission row with AUTH "1" names it.
                        m_Grid.Cols[i].Visible = false;

                        if (aCol.ColumnName == PersonSchedInfoList.SDATE.ColumnName ||
                            aCol.ColumnName == PersonSchedInfoList.SUCCNT.ColumnName ||
                            aCol.ColumnName == PersonSchedInfoList.SUCRATE.ColumnName ||
                            aCol.ColumnName == PersonSchedInfoList.FAILCNT.ColumnName ||
                            aCol.ColumnName == PersonSchedInfoList.RESCNT.ColumnName)
                        {
                            for (int j = 0; j < aSubTable.Rows.Count; j++)
                            {
                                DataRow aRow = aSubTable.Rows[j];
                                if (aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aCol.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // #. 열 폭 설정
            string aColWidth = string.Empty;
            int aWidth = 0;

            System.Text.StringBuilder aBuilder;
            aBuilder = new StringBuilder(512);

            // Widths come from section TwoGrid, key "<StatId>_WIDTH". The "NoData" default marks a
            // missing key.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", aBuilder, 512, m_IniFile);

            aColWidth = aBuilder.ToString();//ini파일 컬럼위치 목록을 얻어온다.

            // Space-separated widths are applied by column position. For "80 120 60" the widths
            // are 80, 120, then 60. Because the last token stays in aColWidth, it repeats for any
            // further columns, and a non-numeric token makes Convert.ToInt32 throw. This block
            // also runs after a failed load, when aTable has no columns and the loop does nothing.
            if (aColWidth != "NoData" && aColWidth.Trim() != "")
            {
                for (int i = 0; i < aTable.Columns.Count; i++)
                {
                    int aPos = aColWidth.IndexOf(" ", 0, aColWidth.Length);

                    if (aPos != -1)
                    {
                        aWidth = Convert.ToInt32(aColWidth.Substring(0, aPos));
                        aColWidth = aColWidth.Remove(0, aPos).Trim();
                    }
                    else
                    {
                        aWidth = Convert.ToInt32(aColWidth);
                    }
                    m_Grid.Cols[i].Width = aWidth;
                }
            }

            // Grid columns are looked up here by name, so the SDATE and SUCRATE columns have to be
            // present in the bound table.
            m_Grid.Cols[PersonSchedInfoList.SDATE.ColumnName].Style.BackColor = Color.LemonChiffon;
            m_Grid.Cols[PersonSchedInfoList.SDATE.ColumnName].TextAlign = TextAlignEnum.CenterCenter;
            m_Grid.Cols[PersonSchedInfoList.SUCRATE.ColumnName].TextAlign = TextAlignEnum.RightCenter;

            return aTable;
        }

        /// <summary>
        /// Loads the patient list for one date, shows only the permitted detail columns and applies
        /// ini widths. Unlike ExecuteLoad, it sets widths only after a successful load and applies
        /// no colour or alignment.
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            DataTable aTable = new DataTable();
            DataTable aSubTable = new DataTable();

            if (LoadData())
            {
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = m_PersonSchedInfoList.DataTable.TableName;
                aTable = m_PersonSchedInfoList.DataTable;
                aSubTable = YSRQueryCom.GetColumnAuth(m_Condi);

                // #. 표시 열 설정
                if (aTable.Columns.Count > 0)
                {
                    for (int i = 0; i < aTable.Columns.Count; i++)
                    {
                        DataColumn aCol = aTable.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aCol.Caption;
                        m_Grid.Cols[i].Visible = false;

                        if (aCol.ColumnName == PersonSchedInfoList.CNO.ColumnName ||
                            aCol.ColumnName == PersonSchedInfoList.PATIENT.ColumnName ||
                            aCol.ColumnName == PersonSchedInfoList.UDEPT.ColumnName ||
                            aCol.ColumnName == PersonSchedInfoList.JINRYOSIL.ColumnName ||
                            aCol.ColumnName == PersonSchedInfoList.PREGI.ColumnName ||
                            aCol.ColumnName == PersonSchedInfoList.TEL.ColumnName ||
                            aCol.ColumnName == PersonSchedInfoList.ADDRESS.ColumnName ||
                            aCol.ColumnName == PersonSchedInfoList.SCHEK.ColumnName)
                        {
                            for (int j = 0; j < aSubTable.Rows.Count; j++)
                            {
                                DataRow aRow = aSubTable.Rows[j];
                                if (aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aCol.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                // #. 열 폭 설정
                string aColWidth = string.Empty;
                int aWidth = 0;

                System.Text.StringBuilder aBuilder;
                aBuilder = new StringBuilder(512);

                CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", aBuilder, 512, m_IniFile);

                aColWidth = aBuilder.ToString();//ini파일 컬럼위치 목록을 얻어온다.
                // Same width parsing as in ExecuteLoad, including the repeat of the last width for
                // any remaining columns.
                if (aColWidth != "NoData" && aColWidth.Trim() != "")
                {
                    for (int i = 0; i < aTable.Columns.Count; i++)
                    {
                        int aPos = aColWidth.IndexOf(" ", 0, aColWidth.Length);

                        if (aPos != -1)
                        {
                            aWidth = Convert.ToInt32(aColWidth.Substring(0, aPos));
                            aColWidth = aColWidth.Remove(0, aPos).Trim();
                        }
                        else
                        {
                            aWidth = Convert.ToInt32(aColWidth);
                        }
                        m_Grid.Cols[i].Width = aWidth;
                    }
                }
            }
            return aTable;
        }
        /// <summary>
        /// Builds the SQL for the current mode, clears the previous rows, fills the
        /// PersonSchedInfoList table and sets its captions. It returns false only when there is no
        /// DataSet.
        /// </summary>
        private bool LoadData()
        {
            string aQueryString = null;

            if (m_DataSet != null)
            {
                // #. Query

                if (m_SubQuery == "")
                {
                    // RESCNT counts every schedule row on a date. SUCCNT and FAILCNT count only
                    // SCHECK values 1 and 0, so any other value adds to RESCNT but to neither of
                    // them.
                    aQueryString += "SELECT SDATE, COUNT(SDATE) AS RESCNT, ";
                    aQueryString += "SUM(CASE SCHECK WHEN 1 THEN 1 ELSE 0 END) AS SUCCNT, ";
                    aQueryString += "SUM(CASE SCHECK WHEN 0 THEN 1 ELSE 0 END) AS FAILCNT, ";
                    // Both operands are cast to REAL, so the division is not done in integers.
                    // With 3 successes out of 4 rows, SUCRATE is 3.0 / 4.0 * 100, which gives
                    // 75.00.
                    aQueryString += "ROUND(cast(SUM(CASE SCHECK WHEN 1 THEN 1 ELSE 0 END) as REAL) / cast(COUNT(*) as REAL) * 100, 2) AS SUCRATE ";
                }
                else
                {
                    aQueryString += "SELECT S.CNO, S.PATIENT, GetUDeptToHan(P.UDEPT) AS UDEPT, S.JINRYOSIL, ";

                    // The PREGI value passes through GetRegiMasking when masking is turned on, and
                    // is returned as stored otherwise.
                    if (YSRQueryCom.UsingRegiMasking()) aQueryString += "GetRegiMasking(1, " + YSRConnect.GetSearchField("S.PREGI") + ") AS PREGI, ";           
                                    else        aQueryString += "S.PREGI AS PREGI, ";
                    
                    // SCHEK holds one label for SCHECK 1 (방문) and another for any other value
                    // (미방문).
                    aQueryString += "substring(P.TEL,0,14) AS TEL, P.ADDRESS, (CASE SCHECK WHEN 1 THEN '방문' ELSE '미방문' END) AS SCHEK ";
                }

                // The join is written as a WHERE condition, so schedules without a matching
                // PATIENT row are left out.
                aQueryString += "FROM SCHED S, PATIENT P ";
                aQueryString += "WHERE S.CNO = P.CNO ";
                aQueryString += aDuration;
                aQueryString += aSubCondi;
                aQueryString += aUDept;

                // The exact-date sub query and the raw filter follow the range, room and
                // department fragments, so all of them combine with AND.
                aQueryString += m_SubQuery;
                aQueryString += m_Filter;

                if (m_SubQuery == "")
                {
                    // Grouping and ordering apply only to the summary query; the detail rows come
                    // back in the order the database returns them.
                    aQueryString += "GROUP BY SDATE ";
                    aQueryString += "ORDER BY SDATE ";
                }

                // Clearing first means a repeated load replaces rows instead of adding to them.
                m_DataSet.Clear();
                m_PersonSchedInfoList.DataTable.Clear();

                YSRConnect.YSRExecuteFill(aQueryString, m_PersonSchedInfoList.DataTable);

                if (m_PersonSchedInfoList.Count >= 0)
                {
                    // Captions are refreshed after every fill, and the Execute methods then copy
                    // them into the grid headers.
                    m_PersonSchedInfoList.SetColsCaption();
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        #endregion
    }
}
