/*
 * Builds and describes a DataTable named PATIENT whose columns, and their order, come from a
 * space-separated list read from an INI file under a key made from the search condition's
 * statistic id. Static UBColumnInfo fields supply each column's name and .NET type name. The first
 * constructor creates the table, adds it to the DataSet and fills its columns through SetColInfo;
 * the other two constructors only attach to a table already in a DataSet when its name matches.
 * SetColsCaption then labels whatever columns exist, IsExistRowValue scans rows for a trimmed
 * value, and ColumnChangeError deletes stored option rows through YSRConnect.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	#region YSRMRInfoListCls
	/// <summary>
	/// Column schema and helpers for one statistics table; m_DataTable comes from UBDataTableInfo
	/// and is not assigned here by any constructor whose DataSet check fails.
	/// </summary>
	public class IncomeBCGInfoList : UBDataTableInfo
	{
        /// <summary>
        /// property
        /// </summary>

        public static string TableName= "PATIENT";

        /// <summary>
        /// Each descriptor pairs a column name with a type name that SetColInfo resolves through
        /// Type.GetType, so the string must be a full name such as System.Double; the column name
        /// must also match the INI tokens exactly, case included.
        /// </summary>
        public static UBColumnInfo MONTH    = new UBColumnInfo("MONTH", "System.String", true);                                       // -월

        /// <summary>
        /// PACNT is the only Int32 column; SJINRYOBI, SRECVMONEY, SBILL, SCARD and SCASH get the
        /// same captions as JINRYOBI, RECVMONEY, BILL, CARD and CASH, so the paired columns cannot
        /// be told apart by caption alone.
        /// </summary>
        public static UBColumnInfo PACNT    = new UBColumnInfo("PACNT", "System.Int32", true);
        public static UBColumnInfo SJINRYOBI= new UBColumnInfo("SJINRYOBI", "System.Double", true);
        public static UBColumnInfo SRECVMONEY= new UBColumnInfo("SRECVMONEY", "System.Double", true);
        public static UBColumnInfo SBILL    = new UBColumnInfo("SBILL", "System.Double", true);
        public static UBColumnInfo SCARD    = new UBColumnInfo("SCARD", "System.Double", true);
        public static UBColumnInfo SCASH    = new UBColumnInfo("SCASH", "System.Double", true);


        public static UBColumnInfo CNO      = new UBColumnInfo("CNO", "System.String", true);                                           // -환자번호
        public static UBColumnInfo PATIENT  = new UBColumnInfo("PATIENT", "System.String", true);                                       // -환자명
        public static UBColumnInfo REGINUM  = new UBColumnInfo("REGINUM", "System.String", true);                                       // -주민등록번호
        public static UBColumnInfo UDEPT    = new UBColumnInfo("UDEPT", "System.String", true);                                         // -보험구분
        public static UBColumnInfo JINRYOBI = new UBColumnInfo("JINRYOBI", "System.Double", true);
        public static UBColumnInfo RECVMONEY= new UBColumnInfo("RECVMONEY", "System.Double", true);                                     // -수납총액
        public static UBColumnInfo BILL     = new UBColumnInfo("BILL", "System.Double", true);                                          // -현금
        public static UBColumnInfo CARD     = new UBColumnInfo("CARD", "System.Double", true);                                          // -카드
        public static UBColumnInfo CASH     = new UBColumnInfo("CASH", "System.Double", true);                                          // -현금영수증
        public static UBColumnInfo JSDATE   = new UBColumnInfo("JSDATE", "System.DateTime", true);                                      // -진료일자

        /// <summary>
        /// m_Condi must be non-null before SetColInfo runs, because its StatId forms the INI key;
        /// m_IniFile is the path handed to GetPrivateProfileString.
        /// </summary>
        private YSRStatSearchCondi              m_Condi;
        private string m_IniFile = string.Empty;

        /// <summary>
        /// Creates a fresh PATIENT table, adds it to aDataSet, then fills its columns; a null
        /// DataSet skips all three steps. Tables.Add throws DuplicateNameException if the DataSet
        /// already holds a table of that name, so this overload is for a DataSet without one.
        /// </summary>
        public IncomeBCGInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi  = aCondi;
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
        /// Attaches to an existing table by position and leaves its columns as they are; the table
        /// is taken only when its name is PATIENT. An index outside the collection throws from the
        /// indexer before the name is compared.
        /// </summary>
        public IncomeBCGInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi  = aCondi;
            m_IniFile = _IniFile;

            if(aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        /// <summary>
        /// Same as the index overload, but looks the table up by name; the column set of the found
        /// table is not rebuilt.
        /// </summary>
        public IncomeBCGInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi  = aCondi;
            m_IniFile = _IniFile;

            if(aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aTableName];
            }
        }

        /// <summary>
        /// object function
        /// </summary>
        private void SetColInfo()
        {
            // The buffer capacity and the size passed to GetPrivateProfileString are both 512,
            // which bounds how long a column list can be read.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(512);
            string sTxt = string.Empty;
            string sCol = string.Empty;
            int iPos    = -1;
            // bExist records whether the INI list had any text at all, not whether any token
            // matched a column.
            bool bExist = false;

            #region Grid 고정폭 설정값 읽기, IncomList에 있는 컬럼만 데이타 테이블에 생성
            // The key is the statistic id followed by _POSITION, in section TwoGrid; the empty
            // default leaves sTxt empty when the key is absent, so the loop is skipped and the
            // fallback layout below is used.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", sb, 512, m_IniFile);
            sTxt = sb.ToString();
            // Each pass takes the text before the first space and trims the rest, so repeated
            // spaces collapse. Example: "MONTH PACNT  SBILL" yields MONTH, then PACNT with "SBILL"
            // left over, then SBILL as the last token because it contains no space.
            while(sTxt != "")
            {
                iPos = sTxt.IndexOf(" ", 0, sTxt.Length);
                if(iPos != -1)
                {
                    // A leading space gives iPos 0 and an empty token, which matches no column;
                    // the Trim then drops that space for the next pass.
                    sCol = sTxt.Substring(0, iPos);
                    sTxt = sTxt.Remove(0, iPos).Trim();
                }
                else
                {
                    sCol = sTxt;
                    sTxt = "";
                }

                // Tokens add columns in the order listed, and that becomes the table's column
                // order; an unknown token is skipped without notice. Repeating a known token makes
                // Columns.Add throw DuplicateNameException on the second copy.
                if(IncomeBCGInfoList.MONTH.ColumnName == sCol)
                {
                    m_DataTable.Columns.Add(IncomeBCGInfoList.MONTH.ColumnName, Type.GetType(IncomeBCGInfoList.MONTH.DataType));
                }
                else if(IncomeBCGInfoList.PACNT.ColumnName == sCol)
                {
                    m_DataTable.Columns.Add(IncomeBCGInfoList.PACNT.ColumnName, Type.GetType(IncomeBCGInfoList.PACNT.DataType));
                }
                else if(IncomeBCGInfoList.SRECVMONEY.ColumnName == sCol)
                {
                    m_DataTable.Columns.Add(IncomeBCGInfoList.SRECVMONEY.ColumnName, Type.GetType(IncomeBCGInfoList.SRECVMONEY.DataType));
                }
                else if(IncomeBCGInfoList.RECVMONEY.ColumnName == sCol)
                {
                    m_DataTable.Columns.Add(IncomeBCGInfoList.RECVMONEY.ColumnName, Type.GetType(IncomeBCGInfoList.RECVMONEY.DataType));
                }
                else if(IncomeBCGInfoList.SCARD.ColumnName == sCol)
                {
                    m_DataTable.Columns.Add(IncomeBCGInfoList.SCARD.ColumnName, Type.GetType(IncomeBCGInfoList.SCARD.DataType));
                }
                else if(IncomeBCGInfoList.SBILL.ColumnName == sCol)
                {
                    m_DataTable.Columns.Add(IncomeBCGInfoList.SBILL.ColumnName, Type.GetType(IncomeBCGInfoList.SBILL.DataType));
                }
                else if(IncomeBCGInfoList.SCASH.ColumnName == sCol)
                {
                    m_DataTable.Columns.Add(IncomeBCGInfoList.SCASH.ColumnName, Type.GetType(IncomeBCGInfoList.SCASH.DataType));
                }
                else if(IncomeBCGInfoList.SJINRYOBI.ColumnName == sCol)
                {
                    m_DataTable.Columns.Add(IncomeBCGInfoList.SJINRYOBI.ColumnName, Type.GetType(IncomeBCGInfoList.SJINRYOBI.DataType));
                }
                else if(IncomeBCGInfoList.CNO.ColumnName == sCol)
                {
                    m_DataTable.Columns.Add(IncomeBCGInfoList.CNO.ColumnName, Type.GetType(IncomeBCGInfoList.CNO.DataType));
                }
                else if(IncomeBCGInfoList.PATIENT.ColumnName == sCol)
                {
                    m_DataTable.Columns.Add(IncomeBCGInfoList.PATIENT.ColumnName, Type.GetType(IncomeBCGInfoList.PATIENT.DataType));
                }
                else if(IncomeBCGInfoList.REGINUM.ColumnName == sCol)
                {
                    m_DataTable.Columns.Add(IncomeBCGInfoList.REGINUM.ColumnName, Type.GetType(IncomeBCGInfoList.REGINUM.DataType));
                }
                else if(IncomeBCGInfoList.UDEPT.ColumnName == sCol)
                {
                    m_DataTable.Columns.Add(IncomeBCGInfoList.UDEPT.ColumnName, Type.GetType(IncomeBCGInfoList.UDEPT.DataType));
                }
                else if(IncomeBCGInfoList.BILL.ColumnName == sCol)
                {
                    m_DataTable.Columns.Add(IncomeBCGInfoList.BILL.ColumnName, Type.GetType(IncomeBCGInfoList.BILL.DataType));
                }
                else if(IncomeBCGInfoList.CARD.ColumnName == sCol)
                {
                    m_DataTable.Columns.Add(IncomeBCGInfoList.CARD.ColumnName, Type.GetType(IncomeBCGInfoList.CARD.DataType));
                }
                else if(IncomeBCGInfoList.CASH.ColumnName == sCol)
                {
                    m_DataTable.Columns.Add(IncomeBCGInfoList.CASH.ColumnName, Type.GetType(IncomeBCGInfoList.CASH.DataType));
                }
                else if(IncomeBCGInfoList.JINRYOBI.ColumnName == sCol)
                {
                    m_DataTable.Columns.Add(IncomeBCGInfoList.JINRYOBI.ColumnName, Type.GetType(IncomeBCGInfoList.JINRYOBI.DataType));
                }
                else if(IncomeBCGInfoList.JSDATE.ColumnName == sCol)
                {
                    m_DataTable.Columns.Add(IncomeBCGInfoList.JSDATE.ColumnName, Type.GetType(IncomeBCGInfoList.JSDATE.DataType));
                }
                // Set on every pass, even for an unmatched token, so any non-empty list disables
                // the fallback; a list whose tokens all fail to match leaves the table with no
                // columns.
                bExist = true;
            }
            #endregion Grid 고정폭 설정값 읽기, IncomList에 있는 컬럼만 데이타 테이블에 생성

            #region Grid 고정폭 설정값이 없을 때 기본 값

            // Fallback when the key is absent or empty: all 17 descriptors in a fixed order, first
            // MONTH, PACNT and the S-prefixed amounts, then CNO through UDEPT, then JSDATE, the
            // unprefixed amounts, and JINRYOBI last.
            if(!bExist)
            {

                m_DataTable.Columns.Add(IncomeBCGInfoList.MONTH.ColumnName, Type.GetType(IncomeBCGInfoList.MONTH.DataType));
                m_DataTable.Columns.Add(IncomeBCGInfoList.PACNT.ColumnName, Type.GetType(IncomeBCGInfoList.PACNT.DataType));
                m_DataTable.Columns.Add(IncomeBCGInfoList.SJINRYOBI.ColumnName, Type.GetType(IncomeBCGInfoList.SJINRYOBI.DataType));
                m_DataTable.Columns.Add(IncomeBCGInfoList.SRECVMONEY.ColumnName, Type.GetType(IncomeBCGInfoList.SRECVMONEY.DataType));
                m_DataTable.Columns.Add(IncomeBCGInfoList.SBILL.ColumnName, Type.GetType(IncomeBCGInfoList.SBILL.DataType));
                m_DataTable.Columns.Add(IncomeBCGInfoList.SCARD.ColumnName, Type.GetType(IncomeBCGInfoList.SCARD.DataType));
                m_DataTable.Columns.Add(IncomeBCGInfoList.SCASH.ColumnName, Type.GetType(IncomeBCGInfoList.SCASH.DataType));

                m_DataTable.Columns.Add(IncomeBCGInfoList.CNO.ColumnName, Type.GetType(IncomeBCGInfoList.CNO.DataType));
                m_DataTable.Columns.Add(IncomeBCGInfoList.PATIENT.ColumnName, Type.GetType(IncomeBCGInfoList.PATIENT.DataType));
                m_DataTable.Columns.Add(IncomeBCGInfoList.REGINUM.ColumnName, Type.GetType(IncomeBCGInfoList.REGINUM.DataType));
                m_DataTable.Columns.Add(IncomeBCGInfoList.UDEPT.ColumnName, Type.GetType(IncomeBCGInfoList.UDEPT.DataType));
                m_DataTable.Columns.Add(IncomeBCGInfoList.JSDATE.ColumnName, Type.GetType(IncomeBCGInfoList.JSDATE.DataType));
                m_DataTable.Columns.Add(IncomeBCGInfoList.RECVMONEY.ColumnName, Type.GetType(IncomeBCGInfoList.RECVMONEY.DataType));
                m_DataTable.Columns.Add(IncomeBCGInfoList.BILL.ColumnName, Type.GetType(IncomeBCGInfoList.BILL.DataType));
                m_DataTable.Columns.Add(IncomeBCGInfoList.CARD.ColumnName, Type.GetType(IncomeBCGInfoList.CARD.DataType));
                m_DataTable.Columns.Add(IncomeBCGInfoList.CASH.ColumnName, Type.GetType(IncomeBCGInfoList.CASH.DataType));
                m_DataTable.Columns.Add(IncomeBCGInfoList.JINRYOBI.ColumnName, Type.GetType(IncomeBCGInfoList.JINRYOBI.DataType));

            }
            #endregion
        }

        /// <summary>
        /// Labels the columns by name, whichever of them SetColInfo or another source created; any
        /// column not named by a descriptor gets an empty caption. It relies on m_DataTable being
        /// set, so it must run after a constructor has created or attached the table.
        /// </summary>
        public override void SetColsCaption()
        {
            for(int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn dc = m_DataTable.Columns[i];

                if(dc.ColumnName == IncomeBCGInfoList.MONTH.ColumnName)
                {
                    dc.Caption = "월";
                }
                else if(dc.ColumnName == IncomeBCGInfoList.PACNT.ColumnName)
                {
                    dc.Caption = "인원";
                }
                else if(dc.ColumnName == IncomeBCGInfoList.SJINRYOBI.ColumnName)
                {
                    dc.Caption = "급여총액";
                }
                else if(dc.ColumnName == IncomeBCGInfoList.SRECVMONEY.ColumnName)
                {
                    dc.Caption = "진료수납액";
                }
                else if(dc.ColumnName == IncomeBCGInfoList.SBILL.ColumnName)
                {
                    dc.Caption = "현금수납액";
                }
                else if(dc.ColumnName == IncomeBCGInfoList.SCARD.ColumnName)
                {
                    dc.Caption = "카드수납액";
                }
                else if(dc.ColumnName == IncomeBCGInfoList.SCASH.ColumnName)
                {
                    dc.Caption = "현금영수증수납액";
                }
                else if(dc.ColumnName == IncomeBCGInfoList.CNO.ColumnName)
                {
                    dc.Caption = "차트번호";
                }
                else if(dc.ColumnName == IncomeBCGInfoList.PATIENT.ColumnName)
                {
                    dc.Caption = "수진자명";
                }
                else if(dc.ColumnName == IncomeBCGInfoList.REGINUM.ColumnName)
                {
                    dc.Caption = "주민등록번호";
                }
                else if(dc.ColumnName == IncomeBCGInfoList.UDEPT.ColumnName)
                {
                    dc.Caption = "보험구분";
                }
                else if(dc.ColumnName == IncomeBCGInfoList.JSDATE.ColumnName)
                {
                    dc.Caption = "내원일";
                }
                else if(dc.ColumnName == IncomeBCGInfoList.JINRYOBI.ColumnName)
                {
                    dc.Caption = "급여총액";
                }
                else if(dc.ColumnName == IncomeBCGInfoList.RECVMONEY.ColumnName)
                {
                    dc.Caption = "진료수납액";
                }
                else if(dc.ColumnName == IncomeBCGInfoList.BILL.ColumnName)
                {
                    dc.Caption = "현금수납액";
                }
                else if(dc.ColumnName == IncomeBCGInfoList.CARD.ColumnName)
                {
                    dc.Caption = "카드수납액";
                }
                else if(dc.ColumnName == IncomeBCGInfoList.CASH.ColumnName)
                {
                    dc.Caption = "현금영수증수납액";
                }
                else
                {
                    dc.Caption = "";
                }
            }
        }

        /// <summary>
        /// Linear scan that compares each trimmed cell text with aValue as given, so aValue must
        /// already be trimmed to match. Example: a cell "  123 " matches "123" but not " 123". A
        /// DBNull cell becomes an empty string and matches an empty aValue; aField must name an
        /// existing column, or the row indexer throws.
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

        /// <summary>
        /// Runs a DELETE through YSRConnect on every FOPTION row whose SETUPSECT begins with the
        /// literal sIcDay, the trailing % making LIKE a prefix match; it touches neither the table
        /// nor the INI file and returns nothing to the caller.
        /// </summary>
        public void ColumnChangeError()
        {
            YSRConnect.YSRExecuteNonQuery("DELETE FROM FOPTION WHERE SETUPSECT LIKE 'sIcDay%'");
        }
	}
	#endregion
}
