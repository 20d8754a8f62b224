/*
 * Builds and labels a DataTable named "PATIENT" inside a DataSet, from nine static column
 * definitions. The first constructor creates the table, adds it to the set and lays out its
 * columns through SetColInfo, which reads a space-separated name list from the INI file or falls
 * back to a fixed order. The other two constructors only wrap a table the set already holds, and
 * add no columns. SetColsCaption then gives each column a display caption by matching names, and
 * IsExistRowValue scans the rows for a text value in one field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Column layout for the chronic-disease patient list, using the same INI-driven ordering as
    /// the daily injection table.
    /// </summary>
    public class JinryoMansungInfoList : UBDataTableInfo
    {
        /// <summary>
        /// Only SetColInfo reads this, for the StatId that forms the INI key name.
        /// </summary>
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Path of the INI file that holds the "&lt;StatId&gt;_POSITION" list. It must be set
        /// before SetColInfo runs, which is why every constructor assigns it first.
        /// </summary>
        private string m_IniFile = string.Empty;

        // 이름
        public static string TableName = "PATIENT";

        // 컬럼명 , 데이터 타입
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        /// <summary>
        /// Shared column definitions; names must match the INI position and width lists and the
        /// query results.
        /// </summary>
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
        public static UBColumnInfo PREGI = new UBColumnInfo("PREGI", "System.String", true);
        /// <summary>
        /// This is the one column typed as DateTime rather than string, so values written into it
        /// must convert to a date.
        /// </summary>
        public static UBColumnInfo JSDATE = new UBColumnInfo("JSDATE", "System.DateTime", true);
        public static UBColumnInfo KNAME = new UBColumnInfo("KNAME", "System.String", true);
        public static UBColumnInfo SCODE = new UBColumnInfo("SCODE", "System.String", true);
        public static UBColumnInfo TEL = new UBColumnInfo("TEL", "System.String", true);
        public static UBColumnInfo TEL2 = new UBColumnInfo("TEL2", "System.String", true);
        public static UBColumnInfo ADDRESS = new UBColumnInfo("ADDRESS", "System.String", true);

        /// <summary>
        /// With a null data set no table is created and m_DataTable stays unset.
        /// </summary>
        public JinryoMansungInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
            // Both fields are assigned before SetColInfo is called further down, because
            // SetColInfo reads both of them.
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if ( aDataSet != null  )
            {
                // 테이블이름
                m_DataTable = new DataTable(TableName);
                // The table is added to the set before its columns exist. DataTableCollection.Add
                // throws DuplicateNameException if the set already has a "PATIENT" table, so
                // building a second list on the same DataSet with this constructor fails here.
                aDataSet.Tables.Add(m_DataTable);

                if ( m_DataTable != null )
                {
                    this.SetColInfo();
                }
            }
        }

        /// <summary>
        /// Wraps an existing table by index only when its name is "PATIENT"; an out-of-range index
        /// throws.
        /// </summary>
        public JinryoMansungInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile )
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            // Short-circuit evaluation means the index is only used when the set is not null. A
            // table with any other name leaves m_DataTable unset.
            if ( aDataSet != null  && aDataSet.Tables[aIndex].TableName == TableName)
            {
                // The wrapped table keeps whatever columns it already has; SetColInfo is not run
                // for it.
                m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        /// <summary>
        /// A table name not in the set makes the lookup return null, so the name check throws.
        /// </summary>
        public JinryoMansungInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            // The null test comes before the name comparison, so a name missing from the set
            // simply leaves m_DataTable unset. The final comparison is case-sensitive against the
            // table's stored name.
            if ( aDataSet != null  && aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aTableName];
            }
        }

        /// <summary>
        /// Columns follow the space-separated order in "&lt;StatId&gt;_POSITION" under OneGrid;
        /// unknown names are skipped.
        /// </summary>
        private void SetColInfo()
        {
            System.Text.StringBuilder sbParam = new System.Text.StringBuilder(512);

            string vData = string.Empty;
            string vColName = string.Empty;
            int vPos = -1;
            bool IsChg = false;

            // The default value is "", so a missing key and an empty key act the same: the loop is
            // skipped and the default column order is used.
            CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_POSITION", "", sbParam, 512, m_IniFile);
            vData = sbParam.ToString();

            // Trace for "JSDATE  CNO X". First pass: the space is at 6, so the name is JSDATE and
            // the rest is "CNO X". Next pass: CNO. Last pass: "X" has no space, so it is taken
            // whole, matches nothing, and vData becomes "". Result: columns JSDATE then CNO.
            while(vData != "")
            {
                // The remainder is trimmed after each name so extra spaces do not produce empty
                // names.
                vPos = vData.IndexOf(" ", 0, vData.Length);

                // A value starting with a space gives vPos 0, so the name is empty and matches no
                // column. The Trim that follows removes the leading space for the next pass.
                if (vPos != -1)
                {
                    vColName = vData.Substring(0, vPos) ;
                    vData = vData.Remove(0, vPos).Trim();
                }
                else
                {
                    // No space remains, so the whole remainder is the last name, and clearing
                    // vData ends the loop.
                    vColName = vData ;
                    vData = "";
                }
                // 컬럼 추가
                if (JinryoMansungInfoList.CNO.ColumnName == vColName)
                {		
                    // Listing a name twice reaches Columns.Add again with the same name, and
                    // DataColumnCollection throws DuplicateNameException.
                    m_DataTable.Columns.Add(JinryoMansungInfoList.CNO.ColumnName, Type.GetType(JinryoMansungInfoList.CNO.DataType));
                }
                else if (JinryoMansungInfoList.PATIENT.ColumnName == vColName)
                {		
                    m_DataTable.Columns.Add(JinryoMansungInfoList.PATIENT.ColumnName, Type.GetType(JinryoMansungInfoList.PATIENT.DataType));
                }
                else if (JinryoMansungInfoList.PREGI.ColumnName == vColName)
                {		
                    m_DataTable.Columns.Add(JinryoMansungInfoList.PREGI.ColumnName, Type.GetType(JinryoMansungInfoList.PREGI.DataType));
                }
                else if (JinryoMansungInfoList.JSDATE.ColumnName == vColName)
                {		
                    // This column gets the DateTime type, which Type.GetType resolves from
                    // "System.DateTime".
                    m_DataTable.Columns.Add(JinryoMansungInfoList.JSDATE.ColumnName, Type.GetType(JinryoMansungInfoList.JSDATE.DataType));
                }
                else if (JinryoMansungInfoList.KNAME.ColumnName == vColName)
                {		
                    m_DataTable.Columns.Add(JinryoMansungInfoList.KNAME.ColumnName, Type.GetType(JinryoMansungInfoList.KNAME.DataType));
                }
                else if (JinryoMansungInfoList.SCODE.ColumnName == vColName)
                {		
                    m_DataTable.Columns.Add(JinryoMansungInfoList.SCODE.ColumnName, Type.GetType(JinryoMansungInfoList.SCODE.DataType));
                }
                else if (JinryoMansungInfoList.TEL.ColumnName == vColName)
                {		
                    m_DataTable.Columns.Add(JinryoMansungInfoList.TEL.ColumnName, Type.GetType(JinryoMansungInfoList.TEL.DataType));
                }
                else if (JinryoMansungInfoList.TEL2.ColumnName == vColName)
                {		
                    m_DataTable.Columns.Add(JinryoMansungInfoList.TEL2.ColumnName, Type.GetType(JinryoMansungInfoList.TEL2.DataType));
                }
                else if (JinryoMansungInfoList.ADDRESS.ColumnName == vColName)
                {		
                    m_DataTable.Columns.Add(JinryoMansungInfoList.ADDRESS.ColumnName, Type.GetType(JinryoMansungInfoList.ADDRESS.DataType));
                }
                // Set for any non-empty setting, so one with only unknown names leaves no columns
                // at all.
                IsChg = true;
            }
  
            // Only an empty or missing setting gives the full default order.
            if (!IsChg)
            {
                // 컬럼 추가
                m_DataTable.Columns.Add(JinryoMansungInfoList.CNO.ColumnName, Type.GetType(JinryoMansungInfoList.CNO.DataType));
                m_DataTable.Columns.Add(JinryoMansungInfoList.PATIENT.ColumnName, Type.GetType(JinryoMansungInfoList.PATIENT.DataType));
                m_DataTable.Columns.Add(JinryoMansungInfoList.PREGI.ColumnName, Type.GetType(JinryoMansungInfoList.PREGI.DataType));
                m_DataTable.Columns.Add(JinryoMansungInfoList.JSDATE.ColumnName, Type.GetType(JinryoMansungInfoList.JSDATE.DataType));
                m_DataTable.Columns.Add(JinryoMansungInfoList.KNAME.ColumnName, Type.GetType(JinryoMansungInfoList.KNAME.DataType));
                m_DataTable.Columns.Add(JinryoMansungInfoList.SCODE.ColumnName, Type.GetType(JinryoMansungInfoList.SCODE.DataType));
                m_DataTable.Columns.Add(JinryoMansungInfoList.TEL.ColumnName, Type.GetType(JinryoMansungInfoList.TEL.DataType));
                m_DataTable.Columns.Add(JinryoMansungInfoList.TEL2.ColumnName, Type.GetType(JinryoMansungInfoList.TEL2.DataType));
                m_DataTable.Columns.Add(JinryoMansungInfoList.ADDRESS.ColumnName, Type.GetType(JinryoMansungInfoList.ADDRESS.DataType));
            }
        }

        /// <summary>
        /// Columns not defined by this class get an empty caption.
        /// </summary>
        public override void SetColsCaption()
        {
            // Caption을 변경한다.
            for (int i = 0; i < m_DataTable.Columns.Count; i ++)
            {
                DataColumn dc = m_DataTable.Columns[i] as DataColumn;

                // Names are compared exactly and case-sensitively. Captions therefore follow
                // whatever subset and order of columns the table actually has.
                if (dc.ColumnName == JinryoMansungInfoList.CNO.ColumnName)
                {
                    dc.Caption = "차트번호";
                }
                else if (dc.ColumnName == JinryoMansungInfoList.PATIENT.ColumnName) 
                {
                    dc.Caption = "수진자명";
                }
                else if (dc.ColumnName == JinryoMansungInfoList.PREGI.ColumnName)
                {
                    dc.Caption = "주민등록번호";
                }
                else if (dc.ColumnName == JinryoMansungInfoList.KNAME.ColumnName)
                {
                    dc.Caption = "병명";
                }
                else if (dc.ColumnName == JinryoMansungInfoList.JSDATE.ColumnName)
                {
                    dc.Caption = "진료일";
                }
                else if (dc.ColumnName == JinryoMansungInfoList.SCODE.ColumnName) 
                {
                    dc.Caption = "병명코드";
                }
                else if (dc.ColumnName == JinryoMansungInfoList.TEL.ColumnName)
                {
                    dc.Caption = "전화번호";
                }
                else if (dc.ColumnName == JinryoMansungInfoList.TEL2.ColumnName)
                {
                    dc.Caption = "핸드폰번호";
                }
                else if (dc.ColumnName == JinryoMansungInfoList.ADDRESS.ColumnName)
                {
                    dc.Caption = "주소";
                }
                else
                {
                    dc.Caption = "";
                }
            }
        }

        /// <summary>
        /// Compares trimmed cell text exactly; a field name not in the table throws.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {		
            //지정된 필드의 값을 검색하여 존재여부 확인
            for (int i = 0; i < m_DataTable.Rows.Count; i ++)
            {
                // Only the cell text is trimmed, so an aValue with leading or trailing spaces
                // never matches. A DBNull cell gives "", which matches an empty aValue.
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }

            // An empty table also ends here and returns false.
            return false;
        }

    }
}
