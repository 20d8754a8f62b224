/*
 * Describes the MOBILEJS result table through static UBColumnInfo fields that give each column's
 * name and type. The constructors either create the table inside a DataSet or attach to an
 * existing one. When creating, SetColInfo reads a space-separated column order for the StatId from
 * the ini file and adds only those columns, falling back to the full fixed list when the setting
 * is empty. SetColsCaption assigns display captions by column name. IsExistRowValue scans the rows
 * for a value in a given column.
 */
#region 사용하는 using문

using System;
using System.Data;
using System.Text;
using NorlaDor.YSR.YSRComClass;

#endregion

namespace NorlaDor.YSR.FStatSearchCls
{
    #region info 클래스
    // PersonMobileJsInfo
    public class PersonMobileJsInfoList : UBDataTableInfo
    {
        #region 컬럼 선언

        /// <summary>
        /// Public and static, so changing it renames the table for every instance and changes which
        /// existing tables the attaching constructors accept.
        /// </summary>
        public static string TableName = "MOBILEJS";

        // 수진정보
        public static UBColumnInfo REALMONTH = new UBColumnInfo("REALMONTH", "System.String", true);
        /// <summary>
        /// Every column is declared as System.String; SetColInfo resolves that type name with
        /// Type.GetType when it adds the column.
        /// </summary>
        public static UBColumnInfo MONTH = new UBColumnInfo("MONTH", "System.String", true);
        public static UBColumnInfo MALE = new UBColumnInfo("MALE", "System.String", true);
        public static UBColumnInfo FEMALE = new UBColumnInfo("FEMALE", "System.String", true);
        public static UBColumnInfo TOTJSCNT = new UBColumnInfo("TOTJSCNT", "System.String", true);
        public static UBColumnInfo JINDONE = new UBColumnInfo("JINDONE", "System.String", true);
        public static UBColumnInfo JINCANCEL = new UBColumnInfo("JINCANCEL", "System.String", true);
        public static UBColumnInfo JSDATE = new UBColumnInfo("JSDATE", "System.String", true);
        public static UBColumnInfo MALESUB = new UBColumnInfo("MALESUB", "System.String", true);
        public static UBColumnInfo FEMALESUB = new UBColumnInfo("FEMALESUB", "System.String", true);
        public static UBColumnInfo TOTJSCNTSUB = new UBColumnInfo("TOTJSCNTSUB", "System.String", true);
        public static UBColumnInfo JINDONESUB = new UBColumnInfo("JINDONESUB", "System.String", true);
        public static UBColumnInfo JSCANCELSUB = new UBColumnInfo("JSCANCELSUB", "System.String", true);
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
        public static UBColumnInfo BIRTHDAY = new UBColumnInfo("BIRTHDAY", "System.String", true);
        public static UBColumnInfo JINRYOSIL = new UBColumnInfo("JINRYOSIL", "System.String", true);        
        public static UBColumnInfo PHONE = new UBColumnInfo("PHONE", "System.String", true);
        public static UBColumnInfo STATUS = new UBColumnInfo("STATUS", "System.String", true);

        #endregion

        #region Field

        /// <summary>
        /// Used for its StatId, which keys the column-order setting in the ini file.
        /// </summary>
        private YSRComClass.YSRStatSearchCondi m_Condi;
        private string m_IniFile = String.Empty;

        #endregion

        #region Constructor

        public PersonMobileJsInfoList(DataSet aDataSet, YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null)
            {
                // The new table is added to the set before its columns are built.
                // DataSet.Tables.Add throws if the set already holds a table named MOBILEJS, so
                // this constructor can run only once per set.
                m_DataTable = new DataTable(TableName);
                aDataSet.Tables.Add(m_DataTable);
                if (m_DataTable != null)
                {
                    SetColInfo();
                }
            }
        }

        /// <summary>
        /// Attaches to an existing table and adds no columns. If the table at aIndex has another
        /// name, m_DataTable is not assigned here, and an index outside the set throws.
        /// </summary>
        public PersonMobileJsInfoList(DataSet aDataSet, int aIndex, YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null)
            {
                if (aDataSet.Tables[aIndex].TableName == TableName)
                    m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        public PersonMobileJsInfoList(DataSet aDataSet, string aTableName, YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null)
            {
                // Indexing by a name that is not in the set returns null, so that case is skipped.
                if (aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == TableName)
                    m_DataTable = aDataSet.Tables[aTableName];
            }
        }

        private void SetColInfo()
        {
            // 출력목록 컬럼 정렬에 따라 pos ini에서 값 가져옴
            StringBuilder sb = new StringBuilder(512);
            string strPosList = String.Empty;
            string val = String.Empty;
            int spaceIndex = -1;

            bool aColInIG = false;   // ini에 컬럼정보 있으면 true, 없으면 false.

            // Reads section ThreeGrId, key "<StatId>_POSITION", with an empty default, so a
            // missing key leads straight to the fallback list below.
            CiniMgr.GetPrivateProfileString("ThreeGrId", Convert.ToString(m_Condi.StatId) + "_POSITION", "", sb, 512, m_IniFile);
            strPosList = sb.ToString();

            // Splits the setting on spaces and adds columns in the order read, so "CNO PATIENT
            // MONTH" yields exactly the columns CNO, PATIENT and MONTH.
            while (strPosList != "")
            {
                spaceIndex = strPosList.IndexOf(" ", 0, strPosList.Length);
                if (spaceIndex != -1)
                {
                    val = strPosList.Substring(0, spaceIndex);
                    // Trim after Remove drops the separator and any repeated spaces, so "CNO
                    // PATIENT" still yields two tokens.
                    strPosList = strPosList.Remove(0, spaceIndex).Trim();
                }
                else
                {
                    val = strPosList;
                    strPosList = "";
                }

                // A token that matches no column is skipped. Naming a column twice makes
                // Columns.Add throw, because column names in a DataTable must be unique.
                if (REALMONTH.ColumnName == val) m_DataTable.Columns.Add(REALMONTH.ColumnName, Type.GetType(REALMONTH.DataType));
                else if (MONTH.ColumnName == val) m_DataTable.Columns.Add(MONTH.ColumnName, Type.GetType(MONTH.DataType));
                else if (MALE.ColumnName == val) m_DataTable.Columns.Add(MALE.ColumnName, Type.GetType(MALE.DataType));
                else if (FEMALE.ColumnName == val) m_DataTable.Columns.Add(FEMALE.ColumnName, Type.GetType(FEMALE.DataType));
                else if (TOTJSCNT.ColumnName == val) m_DataTable.Columns.Add(TOTJSCNT.ColumnName, Type.GetType(TOTJSCNT.DataType));
                else if (JINDONE.ColumnName == val) m_DataTable.Columns.Add(JINDONE.ColumnName, Type.GetType(JINDONE.DataType));
                else if (JINCANCEL.ColumnName == val) m_DataTable.Columns.Add(JINCANCEL.ColumnName, Type.GetType(JINCANCEL.DataType));                
                else if (JSDATE.ColumnName == val) m_DataTable.Columns.Add(JSDATE.ColumnName, Type.GetType(JSDATE.DataType));
                else if (MALESUB.ColumnName == val) m_DataTable.Columns.Add(MALESUB.ColumnName, Type.GetType(MALESUB.DataType));
                else if (FEMALESUB.ColumnName == val) m_DataTable.Columns.Add(FEMALESUB.ColumnName, Type.GetType(FEMALESUB.DataType));
                else if (TOTJSCNTSUB.ColumnName == val) m_DataTable.Columns.Add(TOTJSCNTSUB.ColumnName, Type.GetType(TOTJSCNTSUB.DataType));
                else if (JINDONESUB.ColumnName == val) m_DataTable.Columns.Add(JINDONESUB.ColumnName, Type.GetType(JINDONESUB.DataType)); 
                else if (JSCANCELSUB.ColumnName == val) m_DataTable.Columns.Add(JSCANCELSUB.ColumnName, Type.GetType(JSCANCELSUB.DataType));
                else if (CNO.ColumnName == val) m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));
                else if (PATIENT.ColumnName == val) m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
                else if (BIRTHDAY.ColumnName == val) m_DataTable.Columns.Add(BIRTHDAY.ColumnName, Type.GetType(BIRTHDAY.DataType));
                else if (JINRYOSIL.ColumnName == val) m_DataTable.Columns.Add(JINRYOSIL.ColumnName, Type.GetType(JINRYOSIL.DataType));
                else if (PHONE.ColumnName == val) m_DataTable.Columns.Add(PHONE.ColumnName, Type.GetType(PHONE.DataType));
                else if (STATUS.ColumnName == val) m_DataTable.Columns.Add(STATUS.ColumnName, Type.GetType(STATUS.DataType));

                // Set for every token read, matched or not, so any non-empty setting suppresses
                // the default list.
                aColInIG = true;
            }

            // ini파일의 문자열에 컬럼문자열 하나가 없으면 수동으로 추가.
            if (!aColInIG)
            {
                // Default order used when the setting is empty; it adds all 19 declared columns.
                m_DataTable.Columns.Add(REALMONTH.ColumnName, Type.GetType(REALMONTH.DataType));
                m_DataTable.Columns.Add(MONTH.ColumnName, Type.GetType(MONTH.DataType));
                m_DataTable.Columns.Add(MALE.ColumnName, Type.GetType(MALE.DataType));
                m_DataTable.Columns.Add(FEMALE.ColumnName, Type.GetType(FEMALE.DataType));
                m_DataTable.Columns.Add(TOTJSCNT.ColumnName, Type.GetType(TOTJSCNT.DataType));
                m_DataTable.Columns.Add(JINDONE.ColumnName, Type.GetType(JINDONE.DataType));
                m_DataTable.Columns.Add(JINCANCEL.ColumnName, Type.GetType(JINCANCEL.DataType));
                m_DataTable.Columns.Add(JSDATE.ColumnName, Type.GetType(JSDATE.DataType));
                m_DataTable.Columns.Add(MALESUB.ColumnName, Type.GetType(MALESUB.DataType));
                m_DataTable.Columns.Add(FEMALESUB.ColumnName, Type.GetType(FEMALESUB.DataType));
                m_DataTable.Columns.Add(TOTJSCNTSUB.ColumnName, Type.GetType(TOTJSCNTSUB.DataType));
                m_DataTable.Columns.Add(JINDONESUB.ColumnName, Type.GetType(JINDONESUB.DataType));
                m_DataTable.Columns.Add(JSCANCELSUB.ColumnName, Type.GetType(JSCANCELSUB.DataType));
                m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));
                m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
                m_DataTable.Columns.Add(BIRTHDAY.ColumnName, Type.GetType(BIRTHDAY.DataType));
                m_DataTable.Columns.Add(JINRYOSIL.ColumnName, Type.GetType(JINRYOSIL.DataType));
                m_DataTable.Columns.Add(PHONE.ColumnName, Type.GetType(PHONE.DataType));
                m_DataTable.Columns.Add(STATUS.ColumnName, Type.GetType(STATUS.DataType));
            }
        }

        #endregion

        #region Properties

        #endregion

        #region Methods

        /// <summary>
        /// Captions follow whatever subset and order SetColInfo built. REALMONTH and any unknown
        /// column get an empty caption, and each SUB column repeats the caption of its counterpart
        /// without SUB.
        /// </summary>
        public override void SetColsCaption()
        {
            // Set Tables Columns Caption
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn dc = m_DataTable.Columns[i];
                
                if (dc.ColumnName == MONTH.ColumnName) dc.Caption = "월";
                else if (dc.ColumnName == MALE.ColumnName) dc.Caption = "남성";
                else if (dc.ColumnName == FEMALE.ColumnName) dc.Caption = "여성";
                else if (dc.ColumnName == TOTJSCNT.ColumnName) dc.Caption = "총접수인원";
                else if (dc.ColumnName == JINDONE.ColumnName) dc.Caption = "진료완료";
                else if (dc.ColumnName == JINCANCEL.ColumnName) dc.Caption = "접수취소";
                else if (dc.ColumnName == JSDATE.ColumnName) dc.Caption = "접수일자";
                else if (dc.ColumnName == MALESUB.ColumnName) dc.Caption = "남성";
                else if (dc.ColumnName == FEMALESUB.ColumnName) dc.Caption = "여성";
                else if (dc.ColumnName == TOTJSCNTSUB.ColumnName) dc.Caption = "총접수인원";
                else if (dc.ColumnName == JINDONESUB.ColumnName) dc.Caption = "진료완료";
                else if (dc.ColumnName == JSCANCELSUB.ColumnName) dc.Caption = "접수취소";
                else if (dc.ColumnName == CNO.ColumnName) dc.Caption = "차트번호";
                else if (dc.ColumnName == PATIENT.ColumnName) dc.Caption = "수진자명";
                else if (dc.ColumnName == BIRTHDAY.ColumnName) dc.Caption = "나이";                
                else if (dc.ColumnName == JINRYOSIL.ColumnName) dc.Caption = "진료실";
                else if (dc.ColumnName == PHONE.ColumnName) dc.Caption = "휴대폰번호";
                else if (dc.ColumnName == STATUS.ColumnName) dc.Caption = "접수상태";
                else dc.Caption = "";
            }
        }

        // DataTable에 컬럼에 지정된 rowvalue값이 이미 존재하는지 확인.
        // true면 이미 존재, false면 존재하지않음.
        public bool IsExistRowValue(string aField, string aValue)
        {
            // A linear scan that returns on the first match. An empty table gives false, and a
            // column name not in the table makes the row indexer throw.
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                // Only the stored value is trimmed, so aValue must already be trimmed to match. A
                // DBNull cell reads as an empty string and matches "".
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                    return true;
            }
            return false;
        }

        #endregion
    }

    #endregion
}
