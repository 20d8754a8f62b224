/*
 * Wraps one DataTable of per-date counts and rates, either creating it inside a given DataSet or
 * attaching to an existing table of the same name. When it creates the table, the columns and
 * their order come from a space-separated list read from an ini file for the current statistic,
 * with all four known columns as the fallback. Captions are assigned in a separate call once rows
 * are loaded, and a helper scans rows for a matching value.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class JinryoJusaInfoList : UBDataTableInfo
    {
        private YSRStatSearchCondi m_Condi;
        private string m_IniFile = string.Empty;

        /// <summary>
        /// Name given to a newly created table and required of any existing table by the attaching
        /// constructors.
        /// </summary>
        public static string TableName = "JinryoInfo";

        /// <summary>
        /// Column definitions that SetColInfo, SetColsCaption and the manager match table columns
        /// against by name.
        /// </summary>
        public static UBColumnInfo JSDATE  = new UBColumnInfo("JSDATE", "System.String", true);
        public static UBColumnInfo JSCNT   = new UBColumnInfo("JSCNT", "System.Int32", true);
        public static UBColumnInfo JUSACNT = new UBColumnInfo("JUSACNT", "System.Int32", true);
        public static UBColumnInfo JUSARATE  = new UBColumnInfo("JUSARATE", "System.Double", true);

        /// <summary>
        /// Creates the table, adds it to the DataSet and builds its columns; with a null DataSet no
        /// table is created.
        /// </summary>
        public JinryoJusaInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null)
            {
                m_DataTable = new DataTable(TableName);
                aDataSet.Tables.Add(m_DataTable);

                if (m_DataTable != null)
                {
                    this.SetColInfo();
                }
            }
        }

        /// <summary>
        /// Attaches to the table at aIndex only when its name equals TableName; no columns are
        /// added, so the existing schema is kept, and an index outside the collection throws.
        /// </summary>
        public JinryoJusaInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        public JinryoJusaInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aTableName];
            }
        }

        /// <summary>
        /// Each space-separated name that matches a known column adds that column in the listed
        /// order, and unknown names are skipped. Example: "JUSARATE  JSDATE" yields JUSARATE then
        /// JSDATE, with Trim dropping the extra spaces. Any non-empty entry sets IsChg and so
        /// disables the fallback: a list of only unknown names leaves the table with no columns,
        /// and a name listed twice makes Columns.Add throw.
        /// </summary>
        private void SetColInfo()
        {
            System.Text.StringBuilder sbParam = new System.Text.StringBuilder(512);

            string vData = string.Empty;
            string vColName = string.Empty;
            int vPos = -1;
            bool IsChg = false;

            // The empty default means a missing key skips the loop and takes the four-column
            // fallback.
            CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_POSITION", "", sbParam, 512, m_IniFile);
            vData = sbParam.ToString();

            while(vData != "")
            {
                vPos = vData.IndexOf(" ", 0, vData.Length);

                if (vPos != -1)
                {
                    vColName = vData.Substring(0, vPos) ;
                    // Remove keeps the separator, so Trim strips it and any further spaces before
                    // the next name.
                    vData = vData.Remove(0, vPos).Trim();
                }
                else
                {
                    vColName = vData ;
                    vData = "";
                }

                if (JinryoJusaInfoList.JSDATE.ColumnName == vColName)
                {		
                    m_DataTable.Columns.Add(JinryoJusaInfoList.JSDATE.ColumnName, Type.GetType(JinryoJusaInfoList.JSDATE.DataType));
                }
                else if (JinryoJusaInfoList.JSCNT.ColumnName == vColName)
                {		
                    m_DataTable.Columns.Add(JinryoJusaInfoList.JSCNT.ColumnName, Type.GetType(JinryoJusaInfoList.JSCNT.DataType));
                }
                else if (JinryoJusaInfoList.JUSACNT.ColumnName == vColName)
                {		
                    m_DataTable.Columns.Add(JinryoJusaInfoList.JUSACNT.ColumnName, Type.GetType(JinryoJusaInfoList.JUSACNT.DataType));
                }
                else if (JinryoJusaInfoList.JUSARATE.ColumnName == vColName)
                {		
                    m_DataTable.Columns.Add(JinryoJusaInfoList.JUSARATE.ColumnName, Type.GetType(JinryoJusaInfoList.JUSARATE.DataType));
                }
                IsChg = true;
            }
  
            if (!IsChg)
            {
                m_DataTable.Columns.Add(JinryoJusaInfoList.JSDATE.ColumnName, Type.GetType(JinryoJusaInfoList.JSDATE.DataType));
                m_DataTable.Columns.Add(JinryoJusaInfoList.JSCNT.ColumnName, Type.GetType(JinryoJusaInfoList.JSCNT.DataType));
                m_DataTable.Columns.Add(JinryoJusaInfoList.JUSACNT.ColumnName, Type.GetType(JinryoJusaInfoList.JUSACNT.DataType));
                m_DataTable.Columns.Add(JinryoJusaInfoList.JUSARATE.ColumnName, Type.GetType(JinryoJusaInfoList.JUSARATE.DataType));
            }
        }

        /// <summary>
        /// Sets each column's display caption by name, and columns outside the four get an empty
        /// caption. ExecuteLoad copies these captions to the grid, so this runs before that copy.
        /// </summary>
        public override void SetColsCaption()
        {
            for (int i = 0; i < m_DataTable.Columns.Count; i ++)
            {
                DataColumn dc = m_DataTable.Columns[i] as DataColumn;

                if (dc.ColumnName == JinryoJusaInfoList.JSDATE.ColumnName)
                {
                    dc.Caption = "날짜";
                }
                else if (dc.ColumnName == JinryoJusaInfoList.JSCNT.ColumnName)
                {
                    dc.Caption = "내원건수";
                }
                else if (dc.ColumnName == JinryoJusaInfoList.JUSACNT.ColumnName)
                {
                    dc.Caption = "주사제처방내원건수";
                }
                else if (dc.ColumnName == JinryoJusaInfoList.JUSARATE.ColumnName)
                {
                    dc.Caption = "주사제처방률";
                }
                else
                {
                    dc.Caption = "";
                }
            }
        }

        /// <summary>
        /// Linear scan comparing each row's value in aField, converted to string and trimmed, with
        /// aValue by exact string equality; aValue itself is not trimmed. A DBNull cell compares as
        /// an empty string, and an aField absent from the table makes the row indexer throw.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {		
            for (int i = 0; i < m_DataTable.Rows.Count; i ++)
            {
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
