/*
 * Defines the PATIENT table used for patient listings: eleven string column descriptors, three
 * ways to attach the wrapper to a DataSet, Korean captions and a row lookup. The first constructor
 * creates the table and lets SetColInfo choose its columns and their order from the OneGrid
 * section of the ini file, falling back to all columns. The other two constructors only adopt an
 * existing table named PATIENT. SetColsCaption labels whatever columns exist, and IsExistRowValue
 * scans rows for a value.
 */
using System;
using System.Text;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// PersonLifeTurningInfoList에 대한 요약 설명입니다.
    /// </summary>
    public class PersonLifeTurningInfoList : UBDataTableInfo
    {               
        /// <summary>
        /// Name given to the created table and checked by the two adopting constructors.
        /// </summary>
        public static string TableName = "PATIENT";

        /// <summary>
        /// Each descriptor supplies the column name and the .NET type name that Type.GetType
        /// resolves when the column is added.
        /// </summary>
        public static UBColumnInfo CNO      = new UBColumnInfo("CNO", "System.String", true);
        public static UBColumnInfo PATIENT  = new UBColumnInfo("PATIENT", "System.String", true);
        public static UBColumnInfo GENDER   = new UBColumnInfo("GENDER", "System.String", true);
        public static UBColumnInfo UDEPT    = new UBColumnInfo("UDEPT", "System.String", true);
        public static UBColumnInfo PREGI    = new UBColumnInfo("PREGI", "System.String", true);
        public static UBColumnInfo TEL      = new UBColumnInfo("TEL", "System.String", true);
        public static UBColumnInfo TEL2     = new UBColumnInfo("TEL2", "System.String", true);
        public static UBColumnInfo ADDRESS  = new UBColumnInfo("ADDRESS", "System.String", true);
        public static UBColumnInfo POSTNUM  = new UBColumnInfo("POSTNUM", "System.String", true);
        public static UBColumnInfo GUMJIN   = new UBColumnInfo("GUMJIN", "System.String", true);
        public static UBColumnInfo KTFLAG   = new UBColumnInfo("KTFLAG", "System.String", true);
        

        private YSRStatSearchCondi m_Condi;
        private string m_IniFile = string.Empty;
        /// <summary>
        /// Creates a new PATIENT table, adds it to aDataSet and builds its columns; with a null
        /// DataSet no table is created.
        /// </summary>
        public PersonLifeTurningInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            if(aDataSet != null)
            {
                m_DataTable = new DataTable(TableName);
                aDataSet.Tables.Add(m_DataTable);
                if(m_DataTable != null)
                {
                    SetColInfo();
                }
            }
        }

        /// <summary>
        /// Adopts the table at aIndex only if it is named PATIENT. No columns are added, and aIndex
        /// must be within the DataSet's table count.
        /// </summary>
        public PersonLifeTurningInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            if(aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        /// <summary>
        /// Same as the index form, but finds the table by name; it is adopted only if it is named
        /// PATIENT.
        /// </summary>
        public PersonLifeTurningInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            if(aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aTableName];
            }
        }

        /// <summary>
        /// Reads key &lt;StatId&gt;_POSITION in section OneGrid, a space-separated list of column
        /// names, and adds the matching columns in that order. For CNO PATIENT TEL, the table gets
        /// exactly those three columns. Names without a descriptor are skipped, and a repeated name
        /// makes Columns.Add throw a DuplicateNameException.
        /// </summary>
        private void SetColInfo()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(512);
            string pos = string.Empty;
            string colName = string.Empty;
            int p = -1;
            bool ExistCol = false;

            YSRComClass.CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_POSITION", "", sb, 512, m_IniFile);
            pos = sb.ToString();

            // Each pass removes one token. Trim after Remove drops the separating spaces, so runs
            // of spaces do not yield empty names.
            while (pos != "")
            {
               // Instr으로 첫번째 띄어쓰기의 위치를 알아낸다.
                p = pos.IndexOf(" ", 0, pos.Length);
                // 분리된 컬럼명을 추출한다. colName = 해당컬럼
                if (p != -1)
                {
                    colName = pos.Substring(0, p);
                    pos = pos.Remove(0, p).Trim();
                }
                else
                {
                    // The last token ends the loop by emptying pos.
                    colName = pos;
                    pos = "";
                }

                if (CNO.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                }
                else if (PATIENT.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                }
                else if (GENDER.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(GENDER.ColumnName, System.Type.GetType(GENDER.DataType));
                }
                else if (UDEPT.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(UDEPT.ColumnName, System.Type.GetType(UDEPT.DataType));
                }
                else if (PREGI.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(PREGI.ColumnName, System.Type.GetType(PREGI.DataType));
                }
                else if (TEL.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(TEL.ColumnName, System.Type.GetType(TEL.DataType));
                }
                else if (TEL2.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(TEL2.ColumnName, System.Type.GetType(TEL2.DataType));
                }
                else if (ADDRESS.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(ADDRESS.ColumnName, System.Type.GetType(ADDRESS.DataType));
                }
                else if (POSTNUM.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(POSTNUM.ColumnName, System.Type.GetType(POSTNUM.DataType));
                }
                else if (GUMJIN.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(GUMJIN.ColumnName, System.Type.GetType(GUMJIN.DataType));
                }
                else if (KTFLAG.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(KTFLAG.ColumnName, System.Type.GetType(KTFLAG.DataType));
                }

                // Set for any token, even an unknown one, so an ini list made only of unknown
                // names leaves the table with no columns.
                ExistCol = true;
            }
            // Runs only when the ini key is missing or empty, and adds all eleven columns in
            // declaration order.
            if (!ExistCol)
            {
                m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                m_DataTable.Columns.Add(GENDER.ColumnName, System.Type.GetType(GENDER.DataType));
                m_DataTable.Columns.Add(UDEPT.ColumnName, System.Type.GetType(UDEPT.DataType));
                m_DataTable.Columns.Add(PREGI.ColumnName, System.Type.GetType(PREGI.DataType));
                m_DataTable.Columns.Add(TEL.ColumnName, System.Type.GetType(TEL.DataType));
                m_DataTable.Columns.Add(TEL2.ColumnName, System.Type.GetType(TEL2.DataType));
                m_DataTable.Columns.Add(ADDRESS.ColumnName, System.Type.GetType(ADDRESS.DataType));
                m_DataTable.Columns.Add(POSTNUM.ColumnName, System.Type.GetType(POSTNUM.DataType));
                m_DataTable.Columns.Add(GUMJIN.ColumnName, System.Type.GetType(GUMJIN.DataType));
                m_DataTable.Columns.Add(KTFLAG.ColumnName, System.Type.GetType(KTFLAG.DataType));
            }
        }

        /// <summary>
        /// Gives each known column its Korean caption and blanks the caption of any other column.
        /// </summary>
        public override void SetColsCaption()
        {
            for(int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn col = m_DataTable.Columns[i];
                if(col.ColumnName == CNO.ColumnName)
                {
                    col.Caption = "차트번호";
                }
                else if(col.ColumnName == PATIENT.ColumnName)
                {
                    col.Caption = "수진자명";
                }
                else if(col.ColumnName == GENDER.ColumnName)
                {
                    col.Caption = "성별";
                }
                else if(col.ColumnName == UDEPT.ColumnName)
                {
                    col.Caption = "보험구분";
                }
                else if(col.ColumnName == PREGI.ColumnName)
                {
                    col.Caption = "주민등록번호";
                }
                else if(col.ColumnName == TEL.ColumnName)
                {
                    col.Caption = "전화번호";
                }
                else if(col.ColumnName == TEL2.ColumnName)
                {
                    col.Caption = "핸드폰번호";
                }
                else if(col.ColumnName == ADDRESS.ColumnName)
                {
                    col.Caption = "주소";
                }
                else if(col.ColumnName == POSTNUM.ColumnName)
                {
                    col.Caption = "우편번호";
                }
                else if(col.ColumnName == GUMJIN.ColumnName)
                {
                    col.Caption = "검진진찰료";
                }
                else if(col.ColumnName == KTFLAG.ColumnName)
                {
                    col.Caption = "검진접수";
                }
                else
                {
                    col.Caption = "";
                }
            }
        }

        /// <summary>
        /// Linear scan comparing the trimmed text of column aField with aValue, exact and
        /// case-sensitive. aValue itself is not trimmed, so an argument with outer spaces never
        /// matches, while DBNull cells read as empty text and match an empty aValue. Returns false
        /// for an empty table; an unknown aField makes the row indexer throw.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            for(int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                if(m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }
            return false;
        }


    }
}
