/*
 * Builds and describes the PATIENT table that holds the patient-category income summary. The
 * column set and order come from a space-separated list in an ini file, with all six columns as
 * the fallback. One constructor creates the table inside a DataSet and builds its columns. The
 * other two attach to a table of that name that already exists. SetColsCaption sets the display
 * captions once rows are loaded, and IsExistRowValue scans the rows for a value.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Text;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	public class IncomeTwSumInfoList : UBDataTableInfo
	{
		/// <summary>
		/// Name of the created table, and the name an existing table must have before the index and
		/// name constructors attach to it.
		/// </summary>
		public static string TableName = "PATIENT";
        public string m_IniFile = string.Empty;
		/// <summary>
		/// Column descriptors shared by all instances; SetColInfo, SetColsCaption and the manager
		/// match on ColumnName, and columns are created from the DataType text through
		/// Type.GetType.
		/// </summary>
		public static UBColumnInfo UDEPT    = new UBColumnInfo("UDEPT",    "System.String", true );
		public static UBColumnInfo AVGIWDATE    = new UBColumnInfo("AVGIWDATE",    "System.Double", true );
		public static UBColumnInfo AVGPAINCOME    = new UBColumnInfo("AVGPAINCOME",    "System.Double", true );
		public static UBColumnInfo AVGDAYINCOME    = new UBColumnInfo("AVGDAYINCOME",    "System.Double", true );
        public static UBColumnInfo SUMINCOME = new UBColumnInfo("SUMINCOME", "System.Double", true);
        public static UBColumnInfo PACNT = new UBColumnInfo("PACNT", "System.Int32", true);

        /// <summary>
        /// Only StatId is read here, to form the ini key.
        /// </summary>
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi;

        /// <summary>
        /// Creates a new PATIENT table, adds it to aDataSet and builds its columns; with a null
        /// aDataSet nothing is created. DataTableCollection.Add throws if aDataSet already holds a
        /// PATIENT table.
        /// </summary>
        public IncomeTwSumInfoList(DataSet aDataSet, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if(aDataSet != null)
            {
                this.m_DataTable = new DataTable( TableName );

                aDataSet.Tables.Add( this.m_DataTable );

                if( m_DataTable != null)
                {
                    this.SetColInfo( );
                }
            }
        }

        /// <summary>
        /// Reuses the table at aIndex only when it is named PATIENT; its existing columns are kept
        /// and SetColInfo is not run.
        /// </summary>
        public IncomeTwSumInfoList(DataSet aDataSet, int aIndex, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if( aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
            {
                this.m_DataTable = aDataSet.Tables[ aIndex ];
            }
        }

        /// <summary>
        /// Same as the index form, with the table looked up by name.
        /// </summary>
        public IncomeTwSumInfoList(DataSet aDataSet, string aTableName, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if( aDataSet != null && aDataSet.Tables[ aTableName ].TableName == TableName)
            {
                this.m_DataTable = aDataSet.Tables[ aTableName ];
            }
        }

        /// <summary>
        /// Reads key StatId + "_POSITION" in section OneGrid (512-character buffer) and adds one
        /// column per recognised name, in list order; for example "PACNT UDEPT SUMINCOME" gives
        /// exactly those three columns in that order.
        /// </summary>
        private void SetColInfo()
        {
            StringBuilder s = new StringBuilder(512);
            string str = string.Empty;
            string str1 = string.Empty;
            int ipos = -1;
            bool IniEnd = false;


            CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_POSITION", "", s, 512, m_IniFile);
            str = s.ToString();
            
            while (str != "")
            {
                // Take the text before the first space as the current name; Trim on the rest drops
                // extra spaces so the next pass starts on a name.
                ipos = str.IndexOf(" ", 0, str.Length);
                if (ipos != -1)
                {
                    str1 = str.Substring(0, ipos);
                    str = str.Remove(0, ipos).Trim();
                }
                else
                {
                    str1 = str;
                    str = "";
                }

                if (UDEPT.ColumnName == str1)
                {
                    this.m_DataTable.Columns.Add(UDEPT.ColumnName, Type.GetType(UDEPT.DataType));
                }
                else if (AVGIWDATE.ColumnName == str1)
                {
                    this.m_DataTable.Columns.Add(AVGIWDATE.ColumnName, Type.GetType(AVGIWDATE.DataType));
                }
                else if (AVGPAINCOME.ColumnName == str1)
                {
                    this.m_DataTable.Columns.Add(AVGPAINCOME.ColumnName, Type.GetType(AVGPAINCOME.DataType));
                }
                else if (AVGDAYINCOME.ColumnName == str1)
                {
                    this.m_DataTable.Columns.Add(AVGDAYINCOME.ColumnName, Type.GetType(AVGDAYINCOME.DataType));
                }
                else if (SUMINCOME.ColumnName == str1)
                {
                    this.m_DataTable.Columns.Add(SUMINCOME.ColumnName, Type.GetType(SUMINCOME.DataType));
                }
                else if (PACNT.ColumnName == str1)
                {
                    this.m_DataTable.Columns.Add(PACNT.ColumnName, Type.GetType(PACNT.DataType));
                }

                // Set after any token, matched or not, so the fallback runs only for an empty or
                // missing ini value.
                IniEnd = true;
            }

            // No layout configured: clear, then add all six columns in the default order.
            if (!IniEnd)
            {
                this.m_DataTable.Columns.Clear();
                this.m_DataTable.Columns.Add(UDEPT.ColumnName, Type.GetType(UDEPT.DataType));
                this.m_DataTable.Columns.Add(AVGIWDATE.ColumnName, Type.GetType(AVGIWDATE.DataType));
                this.m_DataTable.Columns.Add(AVGPAINCOME.ColumnName, Type.GetType(AVGPAINCOME.DataType));
                this.m_DataTable.Columns.Add(AVGDAYINCOME.ColumnName, Type.GetType(AVGDAYINCOME.DataType));
                this.m_DataTable.Columns.Add(SUMINCOME.ColumnName, Type.GetType(SUMINCOME.DataType));
                this.m_DataTable.Columns.Add(PACNT.ColumnName, Type.GetType(PACNT.DataType));
            }

        }

        /// <summary>
        /// Captions are matched by column name, so they follow whatever order SetColInfo produced;
        /// ExecuteLoad copies them into the grid header. Any other column gets an empty caption.
        /// </summary>
        public override void SetColsCaption()
		{
            for (int i = 0; i < this.m_DataTable.Columns.Count; i++)
            {
                DataColumn dc = this.m_DataTable.Columns[i];
                if (dc.ColumnName == UDEPT.ColumnName)
                {
                    dc.Caption = "환자구분";
                }
                else if (dc.ColumnName == AVGIWDATE.ColumnName)
                {
                    dc.Caption = "평균재원일수";
                }
                else if (dc.ColumnName == AVGPAINCOME.ColumnName)
                {
                    dc.Caption = "1인당평균수입";
                }
                else if (dc.ColumnName == AVGDAYINCOME.ColumnName)
                {
                    dc.Caption = "1인당일일평균수입";
                }
                else if (dc.ColumnName == SUMINCOME.ColumnName)
                {
                    dc.Caption = "입원총수입";
                }
                else if (dc.ColumnName == PACNT.ColumnName)
                {
                    dc.Caption = "환자수";
                }
                else
                {
                    dc.Caption = "";
                }
            }
		}

        /// <summary>
        /// 출력데이타셋 의Row중에 입력한 Field의 Value가 존재하는지 조사하는 함수
        /// </summary>
        /// <param name="aField">찾을 필드명(ex: PR_CODE)</param>
        /// <param name="aValue">찾을 필드값</param>
        /// <returns>
        /// true  : Value가 존재함.
        /// false : Value가 존재하지 않음.
        /// </returns>
        public bool IsExistRowValue(string aField, string aValue)
        {
            // Compares the trimmed string form of each row's aField cell to aValue exactly, so the
            // match is case-sensitive and a DBNull cell reads as ""; an empty table gives false.
            for (int i = 0; i < this.m_DataTable.Rows.Count; i++)
            {
                if (this.m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }
            return false;
        }
	}
}
