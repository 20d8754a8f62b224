/*
 * Builds the schema of a DataTable named DiaInfo inside a caller's DataSet and labels its columns
 * for display. The constructor creates and registers the table, then SetColInfo chooses which of
 * the 21 known columns to add and in what order. It reads that order as a space-separated list of
 * names from an INI file, keyed by the statistic id in the search condition. When that entry is
 * empty, a fixed default order of all 21 columns is used. SetColsCaption only captions columns
 * already in the table, so it must run after the columns are built.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	public class EvaluationDiaInfoList : UBDataTableInfo
	{	
		/// <summary>
		/// Every table this class creates gets this name. It is read at construction, so changing
		/// this public static affects only tables built afterwards.
		/// </summary>
		public static string TableName = "DiaInfo";

        /// <summary>
        /// These descriptors are static and shared by every instance. Each pairs a column name with
        /// a type name that SetColInfo turns into a System.Type through Type.GetType.
        /// </summary>
        public static UBColumnInfo DOMAIN = new UBColumnInfo("DOMAIN", "System.String", true);
        public static UBColumnInfo INDEXNAME = new UBColumnInfo("INDEXNAME", "System.String", true);
        public static UBColumnInfo INDEX = new UBColumnInfo("INDEX", "System.String", true);
        public static UBColumnInfo DETAIL = new UBColumnInfo("DETAIL", "System.String", true);
        public static UBColumnInfo INFO = new UBColumnInfo("INFO", "System.String", true);
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
        public static UBColumnInfo GENDER = new UBColumnInfo("GENDER", "System.String", true);
        /// <summary>
        /// AGE and the three day counts are Int32 while PERCENT is a String, so values stored in
        /// these columns must convert to those types and PERCENT sorts as text.
        /// </summary>
        public static UBColumnInfo AGE = new UBColumnInfo("AGE", "System.Int32", true);
        public static UBColumnInfo JRDAY = new UBColumnInfo("JRDAY", "System.Int32", true);
        public static UBColumnInfo TRDAY = new UBColumnInfo("TRDAY", "System.Int32", true);
        public static UBColumnInfo TOTDAY = new UBColumnInfo("TOTDAY", "System.Int32", true);
        public static UBColumnInfo PERCENT = new UBColumnInfo("PERCENT", "System.String", true);

        /// <summary>
        /// The second group of descriptors. The default layout in SetColInfo interleaves it with
        /// the first group instead of following declaration order.
        /// </summary>
        public static UBColumnInfo YYMM = new UBColumnInfo("YYMM", "System.Int32", true);
        public static UBColumnInfo SERIAL = new UBColumnInfo("SERIAL", "System.Int32", true);
        public static UBColumnInfo SUB = new UBColumnInfo("SUB", "System.String", true);
        public static UBColumnInfo CINGCODE = new UBColumnInfo("CINGCODE", "System.String", true);
        public static UBColumnInfo CGCODE = new UBColumnInfo("CGCODE", "System.String", true);
        public static UBColumnInfo CGNAME = new UBColumnInfo("CGNAME", "System.String", true);
        /// <summary>
        /// TRDOSE is the only Double column.
        /// </summary>
        public static UBColumnInfo TRDOSE = new UBColumnInfo("TRDOSE", "System.Double", true);
        public static UBColumnInfo TRCNT = new UBColumnInfo("TRCNT", "System.Int32", true);

        /// <summary>
        /// Only its StatId is read, to build the INI key in SetColInfo. It must be non-null
        /// whenever a DataSet is passed, or that read throws a NullReferenceException.
        /// </summary>
        private YSRStatSearchCondi m_Condi = null;
        /// <summary>
        /// Path of the INI file whose ThreeGrid section supplies the column order.
        /// </summary>
        private string m_IniFile = string.Empty;

        /// <summary>
        /// The condition and INI path are stored before columns are built, because SetColInfo reads
        /// both. With a null DataSet, no table is created or added here and SetColInfo never runs.
        /// </summary>
        public EvaluationDiaInfoList(System.Data.DataSet aDataSet, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
        {
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;

            if (aDataSet != null)
            {
                m_DataTable = new DataTable(TableName);
                // Adding to the DataSet registers the table by name. If the DataSet already holds
                // a table named DiaInfo, Tables.Add throws a DuplicateNameException.
                aDataSet.Tables.Add(m_DataTable);

                if (m_DataTable != null)
                {
                    this.SetColInfo();
                }
            }
        }

        /// <summary>
        /// Adds columns in the order given by the entry StatId_POSITION in section ThreeGrid; for
        /// example, StatId 3 reads key 3_POSITION. Names are matched case-sensitively against the
        /// descriptors, and unmatched names are skipped without error. A name listed twice makes
        /// Columns.Add throw a DuplicateNameException, because a DataTable cannot hold two columns
        /// with one name.
        /// </summary>
        private void SetColInfo()
        {
            StringBuilder sReadBuf = new StringBuilder(512);
            string sColName = string.Empty;
            string sColNames = string.Empty; 
            int nIndex = -1;
            // Becomes true once any token has been processed, whether it matched or not. That
            // alone is what suppresses the default layout below.
            bool bRet = false;
            
            // The default is an empty string, so a missing key or section leaves sColNames empty
            // and the loop never runs.
            CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_POSITION", "", sReadBuf, 512, m_IniFile);
            sColNames = sReadBuf.ToString();

            while (sColNames != "")
            {
                // Tokens are split on single spaces, and the Trim after Remove drops the separator
                // along with any extra spaces. For "CNO  AGE", the first pass takes "CNO", Remove
                // leaves "  AGE" and Trim gives "AGE". The second pass finds no space, takes "AGE"
                // and empties the list.
                nIndex = sColNames.IndexOf(" ", 0, sColNames.Length);

                if (nIndex != -1)
                {
                    sColName = sColNames.Substring(0, nIndex);
                    sColNames = sColNames.Remove(0, nIndex).Trim();
                }
                else
                {
                    sColName = sColNames;
                    sColNames = "";
                }

                // Each branch adds one known column with its declared type, so a column exists
                // only if the INI list names it. The order of the list becomes the column order of
                // the table.
                if (DOMAIN.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(DOMAIN.ColumnName, System.Type.GetType(DOMAIN.DataType));
                }
                else if (INDEXNAME.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(INDEXNAME.ColumnName, System.Type.GetType(INDEXNAME.DataType));
                }
                else if (INDEX.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(INDEX.ColumnName, System.Type.GetType(INDEX.DataType));
                }
                else if (DETAIL.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(DETAIL.ColumnName, System.Type.GetType(DETAIL.DataType));
                }
                else if (INFO.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(INFO.ColumnName, System.Type.GetType(INFO.DataType));
                }
                else if (CNO.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                }
                else if (PATIENT.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                }
                else if (GENDER.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(GENDER.ColumnName, System.Type.GetType(GENDER.DataType));
                }
                else if (AGE.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(AGE.ColumnName, System.Type.GetType(AGE.DataType));
                }
                else if (JRDAY.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(JRDAY.ColumnName, System.Type.GetType(JRDAY.DataType));
                }
                else if (TRDAY.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(TRDAY.ColumnName, System.Type.GetType(TRDAY.DataType));
                }
                else if (TOTDAY.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(TOTDAY.ColumnName, System.Type.GetType(TOTDAY.DataType));
                }
                else if (PERCENT.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(PERCENT.ColumnName, System.Type.GetType(PERCENT.DataType));
                }
                else if (YYMM.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(YYMM.ColumnName, System.Type.GetType(YYMM.DataType));
                }
                else if (SERIAL.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(SERIAL.ColumnName, System.Type.GetType(SERIAL.DataType));
                }
                else if (SUB.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(SUB.ColumnName, System.Type.GetType(SUB.DataType));
                }
                else if (CINGCODE.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(CINGCODE.ColumnName, System.Type.GetType(CINGCODE.DataType));
                }
                else if (CGCODE.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(CGCODE.ColumnName, System.Type.GetType(CGCODE.DataType));
                }
                else if (CGNAME.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(CGNAME.ColumnName, System.Type.GetType(CGNAME.DataType));
                }
                else if (TRDOSE.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(TRDOSE.ColumnName, System.Type.GetType(TRDOSE.DataType));
                }
                else if (TRCNT.ColumnName == sColName)
                {
                    m_DataTable.Columns.Add(TRCNT.ColumnName, System.Type.GetType(TRCNT.DataType));
                }

                // This is set even when the token matched nothing. So an entry made only of
                // unknown names yields a table with no columns, not the default layout.
                bRet = true;
            }

            // Default layout for an empty or missing INI entry: all 21 columns. YYMM and SERIAL
            // come right after INFO, and the day counts and PERCENT come last, an order unlike the
            // field declarations.
            if (!bRet)
            {
                m_DataTable.Columns.Add(DOMAIN.ColumnName, System.Type.GetType(DOMAIN.DataType));
                m_DataTable.Columns.Add(INDEXNAME.ColumnName, System.Type.GetType(INDEXNAME.DataType));
                m_DataTable.Columns.Add(INDEX.ColumnName, System.Type.GetType(INDEX.DataType));
                m_DataTable.Columns.Add(DETAIL.ColumnName, System.Type.GetType(DETAIL.DataType));
                m_DataTable.Columns.Add(INFO.ColumnName, System.Type.GetType(INFO.DataType));
                m_DataTable.Columns.Add(YYMM.ColumnName, System.Type.GetType(YYMM.DataType));
                m_DataTable.Columns.Add(SERIAL.ColumnName, System.Type.GetType(SERIAL.DataType));
                m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                m_DataTable.Columns.Add(GENDER.ColumnName, System.Type.GetType(GENDER.DataType));
                m_DataTable.Columns.Add(AGE.ColumnName, System.Type.GetType(AGE.DataType));
                m_DataTable.Columns.Add(SUB.ColumnName, System.Type.GetType(SUB.DataType));
                m_DataTable.Columns.Add(CINGCODE.ColumnName, System.Type.GetType(CINGCODE.DataType));
                m_DataTable.Columns.Add(CGCODE.ColumnName, System.Type.GetType(CGCODE.DataType));
                m_DataTable.Columns.Add(CGNAME.ColumnName, System.Type.GetType(CGNAME.DataType));
                m_DataTable.Columns.Add(TRDOSE.ColumnName, System.Type.GetType(TRDOSE.DataType));
                m_DataTable.Columns.Add(TRCNT.ColumnName, System.Type.GetType(TRCNT.DataType));
                m_DataTable.Columns.Add(TRDAY.ColumnName, System.Type.GetType(TRDAY.DataType));
                m_DataTable.Columns.Add(TOTDAY.ColumnName, System.Type.GetType(TOTDAY.DataType));
                m_DataTable.Columns.Add(JRDAY.ColumnName, System.Type.GetType(JRDAY.DataType));
                m_DataTable.Columns.Add(PERCENT.ColumnName, System.Type.GetType(PERCENT.DataType));
            }
        }

        /// <summary>
        /// Gives each column present in the table a Korean display caption chosen by its column
        /// name. Columns the INI list left out get no caption, because they do not exist in the
        /// table.
        /// </summary>
        public override void SetColsCaption()
        {
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn dataColumn = m_DataTable.Columns[i];

                // The chain covers all 21 descriptor names. The final else sets an empty caption
                // on any column whose name matches none of them.
                if (dataColumn.ColumnName == DOMAIN.ColumnName)
                {
                    dataColumn.Caption = "영역";
                }
                else if (dataColumn.ColumnName == INDEXNAME.ColumnName)
                {
                    dataColumn.Caption = "지표명";
                }
                else if (dataColumn.ColumnName == INDEX.ColumnName)
                {
                    dataColumn.Caption = "지표";
                }
                else if (dataColumn.ColumnName == DETAIL.ColumnName)
                {
                    dataColumn.Caption = "참고";
                }
                else if (dataColumn.ColumnName == INFO.ColumnName)
                {
                    dataColumn.Caption = "결과해석";
                }
                else if (dataColumn.ColumnName == CNO.ColumnName)
                {
                    dataColumn.Caption = "차트번호";
                }
                else if (dataColumn.ColumnName == PATIENT.ColumnName)
                {
                    dataColumn.Caption = "수진자명";
                }
                else if (dataColumn.ColumnName == GENDER.ColumnName)
                {
                    dataColumn.Caption = "성별";
                }
                else if (dataColumn.ColumnName == AGE.ColumnName)
                {
                    dataColumn.Caption = "나이";
                }
                else if (dataColumn.ColumnName == JRDAY.ColumnName)
                {
                    dataColumn.Caption = "진료횟수";
                }
                else if (dataColumn.ColumnName == TRDAY.ColumnName)
                {
                    dataColumn.Caption = "처방일수";
                }
                else if (dataColumn.ColumnName == TOTDAY.ColumnName)
                {
                    dataColumn.Caption = "전체일수";
                }
                else if (dataColumn.ColumnName == PERCENT.ColumnName)
                {
                    dataColumn.Caption = "처방일수율";
                }
                else if (dataColumn.ColumnName == YYMM.ColumnName)
                {
                    dataColumn.Caption = "청구년월";
                }
                else if (dataColumn.ColumnName == SERIAL.ColumnName)
                {
                    dataColumn.Caption = "일련번호";
                }
                else if (dataColumn.ColumnName == SUB.ColumnName)
                {
                    dataColumn.Caption = "혈당강하제";
                }
                else if (dataColumn.ColumnName == CINGCODE.ColumnName)
                {
                    dataColumn.Caption = "성분코드";
                }
                else if (dataColumn.ColumnName == CGCODE.ColumnName)
                {
                    dataColumn.Caption = "청구코드";
                }
                else if (dataColumn.ColumnName == CGNAME.ColumnName)
                {
                    dataColumn.Caption = "청구명칭";
                }
                else if (dataColumn.ColumnName == TRDOSE.ColumnName)
                {
                    dataColumn.Caption = "투여량";
                }
                else if (dataColumn.ColumnName == TRCNT.ColumnName)
                {
                    dataColumn.Caption = "투여횟수";
                }
                else
                {
                    dataColumn.Caption = "";
                }
            }
        }
	}
}
