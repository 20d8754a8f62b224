/*
 * Builds and wraps a DataTable named "PATIENT" for credit-card income statistics, with Double
 * columns per card code plus per-patient payment details, all described by the static UBColumnInfo
 * fields. The first constructor creates the table, adds it to the given DataSet and lays out its
 * columns from an INI setting keyed by the statistic id. The other two constructors only reattach
 * to an existing table whose name matches. SetColsCaption then labels whatever columns exist, and
 * IsExistRowValue searches rows for a value. If a constructor returns early, m_DataTable is left
 * unassigned, so the later methods need a successful construction.
 */
using System;
using System.Data;
using System.Text;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	public class IncomeCreditCardInfoList : UBDataTableInfo
	{
		/// <summary>
		/// Name given to a newly created table, and the exact, case-sensitive name the reattaching
		/// constructors require before adopting a table.
		/// </summary>
		public static string TableName = "PATIENT";

		/// <summary>
		/// Each descriptor pairs a column name with a .NET type name string, which is resolved
		/// through Type.GetType when the column is added.
		/// </summary>
		public static UBColumnInfo DAY = new UBColumnInfo("DAY", "System.String", true);
		public static UBColumnInfo JSDATE = new UBColumnInfo("JSDATE", "System.String", true);
		public static UBColumnInfo BC = new UBColumnInfo("BC", "System.Double", true);
		public static UBColumnInfo KOOKMIN = new UBColumnInfo("KOOKMIN", "System.Double", true);
		public static UBColumnInfo LG = new UBColumnInfo("LG", "System.Double", true);
		public static UBColumnInfo SAMSUNG = new UBColumnInfo("SAMSUNG", "System.Double", true);
		public static UBColumnInfo AMEX = new UBColumnInfo("AMEX", "System.Double", true);
		public static UBColumnInfo SHINHAN = new UBColumnInfo("SHINHAN", "System.Double", true);
		public static UBColumnInfo KEB = new UBColumnInfo("KEB", "System.Double", true);
		public static UBColumnInfo DONGYANG = new UBColumnInfo("DONGYANG", "System.Double", true);
		public static UBColumnInfo HYUNDAI = new UBColumnInfo("HYUNDAI", "System.Double", true);
		public static UBColumnInfo LOTTE = new UBColumnInfo("LOTTE", "System.Double", true);
		public static UBColumnInfo ETC = new UBColumnInfo("ETC", "System.Double", true);
		public static UBColumnInfo DAYSUM = new UBColumnInfo("DAYSUM", "System.Double", true);
		public static UBColumnInfo TBONGY = new UBColumnInfo("TBONGY", "System.Double", true);
		public static UBColumnInfo TBONNGY = new UBColumnInfo("TBONNGY", "System.Double", true);
		public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
		public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
		public static UBColumnInfo FATHER = new UBColumnInfo("FATHER", "System.String", true);
		/// <summary>
		/// The only DateTime column, so values stored in it must be DateTime or DBNull.
		/// </summary>
		public static UBColumnInfo CARDAPPDAY = new UBColumnInfo("CARDAPPDAY", "System.DateTime", true);
		public static UBColumnInfo CARDTYPE = new UBColumnInfo("CARDTYPE", "System.String", true);
		public static UBColumnInfo CARDSNP = new UBColumnInfo("CARDSNP", "System.Double", true);
		public static UBColumnInfo APPRNO = new UBColumnInfo("APPRNO", "System.String", true);
		public static UBColumnInfo BONGY = new UBColumnInfo("BONGY", "System.Double", true);
		public static UBColumnInfo BONNGY = new UBColumnInfo("BONNGY", "System.Double", true);

		/// <summary>
		/// Supplies StatId, which SetColInfo uses to build the INI key, so it must be non-null when
		/// the first constructor runs.
		/// </summary>
		private YSRStatSearchCondi m_Condi;
		/// <summary>
		/// Path of the INI file that SetColInfo reads.
		/// </summary>
		private string m_IniFile = string.Empty;

		/// <summary>
		/// Creates a fresh table and builds its columns. DataSet.Tables.Add throws if the set
		/// already holds a table named "PATIENT", so each DataSet can be passed here only once.
		/// </summary>
		public IncomeCreditCardInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet == null)
				return;

			m_DataTable = new DataTable(TableName);
			aDataSet.Tables.Add(m_DataTable);

			if (m_DataTable == null)
				return;

			SetColInfo();
		}

		/// <summary>
		/// Adopts an existing table at aIndex, keeping its columns as they are. An index out of
		/// range throws from the Tables indexer, and a table with a different name leaves
		/// m_DataTable unassigned.
		/// </summary>
		public IncomeCreditCardInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet == null
				|| aDataSet.Tables[aIndex].TableName != TableName)
				return;

			m_DataTable = aDataSet.Tables[aIndex];
		}

		/// <summary>
		/// Tables[name] gives null when no table matches, and that is checked before TableName is
		/// read. The lookup can fall back to a case-insensitive match, so "patient" can find
		/// "PATIENT" but then fails the exact comparison and is not adopted.
		/// </summary>
		public IncomeCreditCardInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet == null
				|| aDataSet.Tables[aTableName] == null
				|| aDataSet.Tables[aTableName].TableName != TableName)
				return;

			m_DataTable = aDataSet.Tables[aTableName];
		}

		/// <summary>
		/// Decides both which columns exist and their order, so column indexes depend on the INI
		/// setting for the current statistic id.
		/// </summary>
		private void SetColInfo()
		{
			StringBuilder aBuilder = new StringBuilder(512);
			string aText = string.Empty;
			string aCode = string.Empty;
			int aSpcindex = -1;
			bool bExistOption = false;

			// Reads key "<StatId>_POSITION" from section "TwoGrid", with "" as the default when
			// the key is absent, into a 512-character buffer.
			CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION"
				, "", aBuilder, 512, m_IniFile);

			aText = aBuilder.ToString();
			// Splits the setting on spaces, one code per pass. For "DAY  BC KOOKMIN", the first
			// space is at index 3, giving aCode "DAY"; the rest, "  BC KOOKMIN", is trimmed to "BC
			// KOOKMIN". The next passes give "BC" and then "KOOKMIN", which has no space, so aText
			// becomes empty and the loop stops.
			while (aText != "")
			{
				aSpcindex = aText.IndexOf(" ", 0, aText.Length);
				if (aSpcindex != -1)
				{
					aCode = aText.Substring(0, aSpcindex);
					aText = aText.Remove(0, aSpcindex).Trim();
				}
				else
				{
					aCode = aText;
					aText = "";
				}

				// Columns are added in the order the codes appear, and codes matching no branch
				// are skipped. A repeated code calls Columns.Add with an existing name, which
				// throws DuplicateNameException.
				if (DAY.ColumnName == aCode)				//일자
					m_DataTable.Columns.Add(DAY.ColumnName, Type.GetType(DAY.DataType));
				else if (BC.ColumnName == aCode)				//BC 
					m_DataTable.Columns.Add(BC.ColumnName, Type.GetType(BC.DataType));
				else if (KOOKMIN.ColumnName == aCode)			//국민
					m_DataTable.Columns.Add(KOOKMIN.ColumnName, Type.GetType(KOOKMIN.DataType));
				else if (LG.ColumnName == aCode)				//LG
					m_DataTable.Columns.Add(LG.ColumnName, Type.GetType(LG.DataType));

				else if (SAMSUNG.ColumnName == aCode)			//삼성   
					m_DataTable.Columns.Add(SAMSUNG.ColumnName, Type.GetType(SAMSUNG.DataType));
				else if (AMEX.ColumnName == aCode)				//아멕스   
					m_DataTable.Columns.Add(AMEX.ColumnName, Type.GetType(AMEX.DataType));
				else if (SHINHAN.ColumnName == aCode)			//신한   
					m_DataTable.Columns.Add(SHINHAN.ColumnName, Type.GetType(SHINHAN.DataType));
				else if (KEB.ColumnName == aCode)				//외환   
					m_DataTable.Columns.Add(KEB.ColumnName, Type.GetType(KEB.DataType));

				else if (DONGYANG.ColumnName == aCode)			//동양
					m_DataTable.Columns.Add(DONGYANG.ColumnName, Type.GetType(DONGYANG.DataType));
				else if (HYUNDAI.ColumnName == aCode)			//현대
					m_DataTable.Columns.Add(HYUNDAI.ColumnName, Type.GetType(HYUNDAI.DataType));
				else if (LOTTE.ColumnName == aCode)				//롯데
					m_DataTable.Columns.Add(LOTTE.ColumnName, Type.GetType(LOTTE.DataType));
				else if (ETC.ColumnName == aCode)				//기타
					m_DataTable.Columns.Add(ETC.ColumnName, Type.GetType(ETC.DataType));

				else if (DAYSUM.ColumnName == aCode)			//합계
					m_DataTable.Columns.Add(DAYSUM.ColumnName, Type.GetType(DAYSUM.DataType));
				else if (TBONGY.ColumnName == aCode)			//본인부담금 Total 
					m_DataTable.Columns.Add(TBONGY.ColumnName, Type.GetType(TBONGY.DataType));
				else if (TBONNGY.ColumnName == aCode)			//비급여 Total
					m_DataTable.Columns.Add(TBONNGY.ColumnName, Type.GetType(TBONNGY.DataType));
				else if (CNO.ColumnName == aCode)				//차트번호
					m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));

				else if (PATIENT.ColumnName == aCode)			//수진자명   
					m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
				else if (CARDAPPDAY.ColumnName == aCode)		//카드수납일   
					m_DataTable.Columns.Add(CARDAPPDAY.ColumnName, Type.GetType(CARDAPPDAY.DataType));
				else if (CARDTYPE.ColumnName == aCode)			//카드종류   
					m_DataTable.Columns.Add(CARDTYPE.ColumnName, Type.GetType(CARDTYPE.DataType));
				else if (CARDSNP.ColumnName == aCode)			//카드수납액   
					m_DataTable.Columns.Add(CARDSNP.ColumnName, Type.GetType(CARDSNP.DataType));

				else if (APPRNO.ColumnName == aCode)			//승인번호
					m_DataTable.Columns.Add(APPRNO.ColumnName, Type.GetType(APPRNO.DataType));
				else if (BONGY.ColumnName == aCode)				//본인부담금
					m_DataTable.Columns.Add(BONGY.ColumnName, Type.GetType(BONGY.DataType));
				else if (BONNGY.ColumnName == aCode)			//비급여
					m_DataTable.Columns.Add(BONNGY.ColumnName, Type.GetType(BONNGY.DataType));
				else if (FATHER.ColumnName == aCode)			//피보험자명
					m_DataTable.Columns.Add(FATHER.ColumnName, Type.GetType(FATHER.DataType));

				// Set for every token, recognised or not. A non-empty setting containing only
				// unknown codes therefore skips the default layout and leaves the table without
				// columns.
				bExistOption = true;
			}

			// Reached only when the INI value is empty or missing; adds the standard 24-column
			// layout.
			if (!bExistOption)
			{
				m_DataTable.Columns.Add(DAY.ColumnName, Type.GetType(DAY.DataType));
				m_DataTable.Columns.Add(BC.ColumnName, Type.GetType(BC.DataType));
				m_DataTable.Columns.Add(KOOKMIN.ColumnName, Type.GetType(KOOKMIN.DataType));
				m_DataTable.Columns.Add(LG.ColumnName, Type.GetType(LG.DataType));

				m_DataTable.Columns.Add(SAMSUNG.ColumnName, Type.GetType(SAMSUNG.DataType));
				m_DataTable.Columns.Add(AMEX.ColumnName, Type.GetType(AMEX.DataType));
				m_DataTable.Columns.Add(SHINHAN.ColumnName, Type.GetType(SHINHAN.DataType));
				m_DataTable.Columns.Add(KEB.ColumnName, Type.GetType(KEB.DataType));

				m_DataTable.Columns.Add(DONGYANG.ColumnName, Type.GetType(DONGYANG.DataType));
				m_DataTable.Columns.Add(HYUNDAI.ColumnName, Type.GetType(HYUNDAI.DataType));
				m_DataTable.Columns.Add(LOTTE.ColumnName, Type.GetType(LOTTE.DataType));
				m_DataTable.Columns.Add(ETC.ColumnName, Type.GetType(ETC.DataType));
				
				m_DataTable.Columns.Add(DAYSUM.ColumnName, Type.GetType(DAYSUM.DataType));
				m_DataTable.Columns.Add(TBONGY.ColumnName, Type.GetType(TBONGY.DataType));
				m_DataTable.Columns.Add(TBONNGY.ColumnName, Type.GetType(TBONNGY.DataType));
				m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));

				// In this default order FATHER comes right after PATIENT, whereas INI-driven
				// layouts can place it anywhere.
				m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
				m_DataTable.Columns.Add(FATHER.ColumnName, Type.GetType(FATHER.DataType));
				m_DataTable.Columns.Add(CARDAPPDAY.ColumnName, Type.GetType(CARDAPPDAY.DataType));
				m_DataTable.Columns.Add(CARDTYPE.ColumnName, Type.GetType(CARDTYPE.DataType));

				m_DataTable.Columns.Add(CARDSNP.ColumnName, Type.GetType(CARDSNP.DataType));
				m_DataTable.Columns.Add(APPRNO.ColumnName, Type.GetType(APPRNO.DataType));
				m_DataTable.Columns.Add(BONGY.ColumnName, Type.GetType(BONGY.DataType));
				m_DataTable.Columns.Add(BONNGY.ColumnName, Type.GetType(BONNGY.DataType));
			}
		}

		/// <summary>
		/// Works on whatever columns the table currently has, so it suits both a built table and an
		/// adopted one. Columns with unrecognised names get an empty caption.
		/// </summary>
		public override void SetColsCaption()
		{
			DataColumn aColumn;

			for (int i = 0; i < m_DataTable.Columns.Count; i++)
			{
				aColumn = m_DataTable.Columns[i];

				if (aColumn.ColumnName == DAY.ColumnName)				//일자
					aColumn.Caption = "일자";
				else if (aColumn.ColumnName == BC.ColumnName)			//BC 
					aColumn.Caption = "BC";
				else if (aColumn.ColumnName == KOOKMIN.ColumnName)		//국민
					aColumn.Caption = "국민";
				else if (aColumn.ColumnName == LG.ColumnName)			//LG
					aColumn.Caption = "LG";
					
				else if (aColumn.ColumnName == SAMSUNG.ColumnName)		//삼성   
					aColumn.Caption = "삼성";
				else if (aColumn.ColumnName == AMEX.ColumnName)			//아멕스   
					aColumn.Caption = "아멕스";
				else if (aColumn.ColumnName == SHINHAN.ColumnName)		//신한   
					aColumn.Caption = "신한";
				else if (aColumn.ColumnName == KEB.ColumnName)			//외환   
					aColumn.Caption = "외환";

				else if (aColumn.ColumnName == DONGYANG.ColumnName)		//동양
					aColumn.Caption = "동양";
				else if (aColumn.ColumnName == HYUNDAI.ColumnName)		//현대
					aColumn.Caption = "현대";
				else if (aColumn.ColumnName == LOTTE.ColumnName)		//롯데
					aColumn.Caption = "롯데";
				else if (aColumn.ColumnName == ETC.ColumnName)			//기타
					aColumn.Caption = "기타";

				else if (aColumn.ColumnName == DAYSUM.ColumnName)		//합계
					aColumn.Caption = "합계";
				else if (aColumn.ColumnName == TBONGY.ColumnName)		//본인부담금 Total 
					aColumn.Caption = "본인부담금";
				else if (aColumn.ColumnName == TBONNGY.ColumnName)		//비급여 Total
					aColumn.Caption = "비급여";
				else if (aColumn.ColumnName == CNO.ColumnName)			//차트번호
					aColumn.Caption = "차트번호";

				else if (aColumn.ColumnName == PATIENT.ColumnName)		//수진자명   
					aColumn.Caption = "수진자명";
				else if (aColumn.ColumnName == FATHER.ColumnName)		//피보험자명
					aColumn.Caption = "피보험자명";
				else if (aColumn.ColumnName == CARDAPPDAY.ColumnName)	//카드수납일   
					aColumn.Caption = "카드수납일";
				else if (aColumn.ColumnName == CARDTYPE.ColumnName)		//카드종류   
					aColumn.Caption = "카드종류";

				else if (aColumn.ColumnName == CARDSNP.ColumnName)		//카드수납액   
					aColumn.Caption = "카드수납액";
				else if (aColumn.ColumnName == APPRNO.ColumnName)		//승인번호
					aColumn.Caption = "승인번호";
				else if (aColumn.ColumnName == BONGY.ColumnName)		//본인부담금
					aColumn.Caption = "본인부담금";
				else if (aColumn.ColumnName == BONNGY.ColumnName)		//비급여
					aColumn.Caption = "비급여";

				else
					aColumn.Caption = "";
			}
		}

		/// <summary>
		/// Linear scan that returns at the first row whose cell, converted with ToString and
		/// trimmed, equals aValue exactly and case-sensitively. aValue itself is not trimmed, so "
		/// 123" never matches.
		/// </summary>
		public bool IsExistRowValue(string aField, string aValue)
		{
			for(int i=0;i<m_DataTable.Rows.Count;i++)
			{
				// A DBNull cell becomes "", so an aValue of "" matches empty cells. A Double cell
				// uses the current culture's formatting, so 1500.0 compares as "1500". A field
				// name that is not in the table throws from the DataRow indexer.
				if(m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
					return true;
			}

			// Also the result for a table with no rows.
			return false;
		}
	}
}
