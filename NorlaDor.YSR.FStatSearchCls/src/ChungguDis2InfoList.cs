/*
 * Builds and describes a DataTable named Dis2Info inside a caller's DataSet, holding statistics
 * columns such as names, codes, counts, charges and per-person averages. The first constructor
 * creates the table, then chooses its columns and their order from an INI key tied to the search's
 * StatId. If that key is empty, it adds all fourteen columns instead. The other two constructors
 * only reattach to a Dis2Info table already in the DataSet. SetColsCaption then gives each column
 * present its display caption, and IsExistRowValue lets callers check for a value already stored
 * in a column.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
	using System;
	using System.Windows.Forms;
	using System.Data;
    using NorlaDor.YSR.YSRComClass;

	public class ChungguDis2InfoList : UBDataTableInfo
	{
		/// <summary>
		/// Name given to the table the first constructor creates, and the name the other
		/// constructors require before adopting an existing table.
		/// </summary>
		public static string TableName = "Dis2Info";

		/// <summary>
		/// Each descriptor pairs a column name with a type name that SetColInfo resolves through
		/// Type.GetType. The same names are matched against INI codes and in SetColsCaption.
		/// </summary>
		public static UBColumnInfo KNAME = new UBColumnInfo("KNAME", "System.String", true);

		public static UBColumnInfo SCODE = new UBColumnInfo("SCODE", "System.String", true);

		public static UBColumnInfo PACNT = new UBColumnInfo("PACNT", "System.Int32", true);

		public static UBColumnInfo SUMJINRYOBI = new UBColumnInfo("SUMJINRYOBI", "System.Double", true);

		public static UBColumnInfo AVGOPDCNT = new UBColumnInfo("AVGOPDCNT", "System.Double", true);

		public static UBColumnInfo AVGJRBCNT = new UBColumnInfo("AVGJRBCNT", "System.Double", true);

		public static UBColumnInfo AVGJRDCNT = new UBColumnInfo("AVGJRDCNT", "System.Double", true);

		public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);

		public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);

		public static UBColumnInfo JINRYOBI = new UBColumnInfo("JINRYOBI", "System.Double", true);

		public static UBColumnInfo CHUNGGU = new UBColumnInfo("CHUNGGU", "System.Double", true);

		public static UBColumnInfo JSCNT = new UBColumnInfo("JSCNT", "System.Int32", true);

		public static UBColumnInfo JINRYODAY = new UBColumnInfo("JINRYODAY", "System.Int32", true);

		public static UBColumnInfo AVGJRBJSCNT = new UBColumnInfo("AVGJRBJSCNT", "System.Double", true);


        /// <summary>
        /// Search condition; only its StatId is read, to build the INI key for the column layout.
        /// </summary>
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Path of the INI file that SetColInfo reads.
        /// </summary>
        private string m_IniFile = String.Empty;

		/// <summary>
		/// Creates a new Dis2Info table, adds it to the DataSet and builds its columns. If the
		/// DataSet already holds a table with that name, DataTableCollection.Add throws
		/// DuplicateNameException. With a null DataSet, nothing is created or configured here.
		/// </summary>
		public ChungguDis2InfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile) : base()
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
		/// Adopts the table at aIndex only when its name is Dis2Info. Its columns are not rebuilt,
		/// so they stay as that table already has them. An index out of range throws from the
		/// Tables indexer.
		/// </summary>
		public ChungguDis2InfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile) : base()
		{
			m_Condi = aCondi;
            m_IniFile = _IniFile;
			if(aDataSet != null)
			{
				if(aDataSet.Tables[aIndex].TableName == TableName)
					m_DataTable = aDataSet.Tables[aIndex];
			}			
		}

		/// <summary>
		/// Same as the index form, but looks the table up by name. A missing name yields null from
		/// the indexer, which the check guards, so no table is adopted.
		/// </summary>
		public ChungguDis2InfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile) : base()
		{
			m_Condi = aCondi;
            m_IniFile = _IniFile;
			if(aDataSet != null)
			{
				if(aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == TableName)
					m_DataTable = aDataSet.Tables[aTableName];
			}			
		}


		/// <summary>
		/// Adds columns in the order their codes appear in the INI value, so the grid's column
		/// order follows the configuration.
		/// </summary>
		private void SetColInfo()
		{
			long returnValue = 0;
			System.Text.StringBuilder chkBuf = new System.Text.StringBuilder(512);

			string sPosition = "";
			string sColCode  = "";
			int    iSP       = -1;

			bool   bExistPosition = false;

			// Reads section TwoGrid, key "<StatId>_POSITION", with an empty default. For example,
			// StatId 7 reads key 7_POSITION.
			returnValue = NorlaDor.YSR.YSRComClass.CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", chkBuf, 512, m_IniFile);

            sPosition = chkBuf.ToString();

			// Splits the value on spaces. For "KNAME SCODE PACNT", iSP is 5 and the code is KNAME.
			// Remove keeps the leading space, then Trim drops it and any extra spaces, leaving
			// "SCODE PACNT". The loop ends after PACNT, when no space remains.
			while(sPosition != "")
			{
				iSP       = sPosition.IndexOf(" ", 0, sPosition.Length);
                if(iSP != -1)
				{
					sColCode  = sPosition.Substring(0, iSP);
					sPosition = sPosition.Remove(0, iSP).Trim();
				}
				else
				{
					sColCode  = sPosition;
					sPosition = "";
				}

				// A code that matches no column is skipped silently. A code listed twice makes
				// Columns.Add throw DuplicateNameException.
				if(KNAME.ColumnName == sColCode)       { m_DataTable.Columns.Add(KNAME.ColumnName     , System.Type.GetType(KNAME.DataType));      }
				else if(SCODE.ColumnName == sColCode)  { m_DataTable.Columns.Add(SCODE.ColumnName     , System.Type.GetType(SCODE.DataType));      }
				else if(PACNT.ColumnName == sColCode)  { m_DataTable.Columns.Add(PACNT.ColumnName     , System.Type.GetType(PACNT.DataType));      }
				else if(SUMJINRYOBI.ColumnName == sColCode)  { m_DataTable.Columns.Add(SUMJINRYOBI.ColumnName   , System.Type.GetType(SUMJINRYOBI.DataType));      }
				else if(AVGOPDCNT.ColumnName == sColCode){ m_DataTable.Columns.Add(AVGOPDCNT.ColumnName  , System.Type.GetType(AVGOPDCNT.DataType));      }
				else if(AVGJRBCNT.ColumnName == sColCode){ m_DataTable.Columns.Add(AVGJRBCNT.ColumnName  , System.Type.GetType(AVGJRBCNT.DataType));      }
				else if(AVGJRDCNT.ColumnName == sColCode){ m_DataTable.Columns.Add(AVGJRDCNT.ColumnName  , System.Type.GetType(AVGJRDCNT.DataType));      }
				else if(CNO.ColumnName == sColCode)      { m_DataTable.Columns.Add(CNO.ColumnName         , System.Type.GetType(CNO.DataType));      }
				else if(PATIENT.ColumnName == sColCode) { m_DataTable.Columns.Add(PATIENT.ColumnName    , System.Type.GetType(PATIENT.DataType));      }
				else if(JINRYOBI.ColumnName == sColCode) { m_DataTable.Columns.Add(JINRYOBI.ColumnName   , System.Type.GetType(JINRYOBI.DataType));      }
				else if(CHUNGGU.ColumnName == sColCode) { m_DataTable.Columns.Add(CHUNGGU.ColumnName   , System.Type.GetType(CHUNGGU.DataType));      }
				else if(JSCNT.ColumnName == sColCode) { m_DataTable.Columns.Add(JSCNT.ColumnName   , System.Type.GetType(JSCNT.DataType));      }
				else if(JINRYODAY.ColumnName == sColCode) { m_DataTable.Columns.Add(JINRYODAY.ColumnName   , System.Type.GetType(JINRYODAY.DataType));      }                
                else if(AVGJRBJSCNT.ColumnName == sColCode){ m_DataTable.Columns.Add(AVGJRBJSCNT.ColumnName  , System.Type.GetType(AVGJRBJSCNT.DataType));      }

                // Set as soon as any code is read, even one that matched nothing. If no code
                // matched, the table is left without columns and the default layout below is not
                // applied.
                bExistPosition = true;
			}

			// Default layout, used when the INI value is empty: all fourteen columns in
			// declaration order.
			if(!bExistPosition)
			{
				m_DataTable.Columns.Add(KNAME.ColumnName	   , System.Type.GetType(KNAME.DataType));
				m_DataTable.Columns.Add(SCODE.ColumnName     , System.Type.GetType(SCODE.DataType));
				m_DataTable.Columns.Add(PACNT.ColumnName     , System.Type.GetType(PACNT.DataType));
                m_DataTable.Columns.Add(SUMJINRYOBI.ColumnName   , System.Type.GetType(SUMJINRYOBI.DataType));
				m_DataTable.Columns.Add(AVGOPDCNT.ColumnName  , System.Type.GetType(AVGOPDCNT.DataType));
				m_DataTable.Columns.Add(AVGJRBCNT.ColumnName  , System.Type.GetType(AVGJRBCNT.DataType));
				m_DataTable.Columns.Add(AVGJRDCNT.ColumnName  , System.Type.GetType(AVGJRDCNT.DataType));
                m_DataTable.Columns.Add(CNO.ColumnName        , System.Type.GetType(CNO.DataType));
                m_DataTable.Columns.Add(PATIENT.ColumnName    , System.Type.GetType(PATIENT.DataType));
                m_DataTable.Columns.Add(JINRYOBI.ColumnName    , System.Type.GetType(JINRYOBI.DataType));
                m_DataTable.Columns.Add(CHUNGGU.ColumnName    , System.Type.GetType(CHUNGGU.DataType));
                m_DataTable.Columns.Add(JSCNT.ColumnName    , System.Type.GetType(JSCNT.DataType));
                m_DataTable.Columns.Add(JINRYODAY.ColumnName    , System.Type.GetType(JINRYODAY.DataType));
                m_DataTable.Columns.Add(AVGJRBJSCNT.ColumnName  , System.Type.GetType(AVGJRBJSCNT .DataType));              
			}
		}

		/// <summary>
		/// Walks only the columns actually present, so the INI layout decides which captions are
		/// set. Any column not listed here gets an empty caption.
		/// </summary>
		public override void SetColsCaption()
		{
			for(int k = 0; k < m_DataTable.Columns.Count; k++)
			{
				System.Data.DataColumn column = m_DataTable.Columns[k];
				if(column.ColumnName == KNAME.ColumnName) 			 //병명
				{
					column.Caption = "병명";
				}
				else if(column.ColumnName == SCODE.ColumnName) 		//국제병명코드
				{
					column.Caption = "국제병명코드";
				}
                else if(column.ColumnName == PACNT.ColumnName) 		//인원수
				{
					column.Caption = "인원수";
				}
				else if(column.ColumnName == SUMJINRYOBI.ColumnName)		//총진료비
				{
					column.Caption = "총진료비";
				}
				else if(column.ColumnName == AVGOPDCNT.ColumnName) //인당 평균내원일수
				{
					column.Caption = "인당 평균내원일수";
				}
				else if(column.ColumnName == AVGJRBCNT.ColumnName) //인당 평균진료비
				{
					column.Caption = "인당 평균진료비";
				}
                else if(column.ColumnName == AVGJRDCNT.ColumnName) //인당 평균진료기간(퇴원) 			
				{
					column.Caption = "인당 평균진료기간";
				}
				else if(column.ColumnName == CNO.ColumnName) 				 //차트번호
				{
					column.Caption = "차트번호";
				}
				else if(column.ColumnName == PATIENT.ColumnName) //수진자명  환자명
				{
					column.Caption = "수진자명";
				}
                else if(column.ColumnName == JINRYOBI.ColumnName) 		//진료비
				{
					// Shares its caption with SUMJINRYOBI, so both headers read the same when both
					// columns are present.
					column.Caption = "총진료비";
				}
                else if(column.ColumnName == CHUNGGU.ColumnName) 		//청구액
				{
					column.Caption = "청구액";
				}
                else if(column.ColumnName == JSCNT.ColumnName) 		//내원일수
				{
					column.Caption = "내원일수";
				}
                else if(column.ColumnName == JINRYODAY.ColumnName) 		//진료기간
				{
					column.Caption = "진료기간";
				}
                else if(column.ColumnName == AVGJRBJSCNT.ColumnName) 		//평균진료비
				{
					column.Caption = "평균진료비";
				}
				else
				{
					column.Caption = "";
				}
			}
		}

        /// <summary>
        /// Scans rows in order and returns true at the first row whose cell, converted to string
        /// and trimmed, equals aValue exactly. aValue itself is not trimmed, and the comparison is
        /// case-sensitive. An empty table returns false. A DBNull cell converts to an empty string,
        /// so an empty aValue matches it. A field name not in the table makes the row indexer
        /// throw.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            for (int k = 0; k < m_DataTable.Rows.Count; k++)
            {
                if (m_DataTable.Rows[k][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }
            return false;
        }

	}
}
