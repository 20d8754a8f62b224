/*
 * Creates a DataTable named "Hyp2Info" inside a DataSet the caller supplies, and labels its
 * columns for display. The constructor registers the table and then calls SetColInfo. SetColInfo
 * reads a space-separated column list from the "<StatId>_POSITION" key of the "ThreeGrid" INI
 * section and adds the known columns in that order. If the key is empty, it adds all nine columns
 * in a fixed order instead. SetColsCaption walks whatever columns were created and sets a caption
 * by name, so it only has effect after construction has built the columns.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
	using System;
	using System.Data;
	using System.Text;
	using System.Windows.Forms;
	using C1.Win.C1FlexGrid;

	using NorlaDor.YSR.YSRComClass;

	/// <summary>
	/// EvaluationHyp2InfoList에 대한 요약 설명입니다.
	/// </summary>
	public class EvaluationHyp2InfoList : UBDataTableInfo
	{
		/// <summary>
		/// Search condition; only its StatId is read here, to pick the INI key.
		/// </summary>
		private YSRStatSearchCondi m_Condi;
		private string m_IniFile = string.Empty;
		
		#region Declare table & column variable
		
		/// <summary>
		/// Static column descriptors: a name and a type name, which SetColInfo turns into a real
		/// type through Type.GetType. YYMM1 is a string column, while YYMM2 and YYMM3 are Int32.
		/// </summary>
		public static string TableName = "Hyp2Info";
		public static UBColumnInfo YYMM1 = new UBColumnInfo("YYMM1", "System.String", true);
		public static UBColumnInfo PACNT = new UBColumnInfo("PACNT", "System.Int32", true);

		public static UBColumnInfo YYMM2 = new UBColumnInfo("YYMM2", "System.Int32", true);
		public static UBColumnInfo DISCODE = new UBColumnInfo("DISCODE", "System.String", true);
		public static UBColumnInfo DISNAME = new UBColumnInfo("DISNAME", "System.String", true);
		public static UBColumnInfo DISCNT = new UBColumnInfo("DISCNT", "System.Int32", true);

		public static UBColumnInfo YYMM3 = new UBColumnInfo("YYMM3", "System.Int32", true);
		public static UBColumnInfo TRNAME = new UBColumnInfo("TRNAME", "System.String", true);
		public static UBColumnInfo TRCNT = new UBColumnInfo("TRCNT", "System.Int32", true);

		#endregion

		#region Constructor & Initialize & Load & Fill

		/// <summary>
		/// DataSet 정보를 기초로 DataTable를 가진 
		/// 컬렉션을 초기화합니다.
		/// </summary>
		public EvaluationHyp2InfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			// With a null DataSet no table is created and SetColInfo is not called.
			if (aDataSet != null) 
			{
				m_DataTable = new DataTable(TableName);

				// The table is added to the DataSet before its columns exist. DataSet.Tables.Add
				// rejects a second table with the same name, so one DataSet can hold only one
				// instance of this list.
				aDataSet.Tables.Add(m_DataTable);

				if (m_DataTable != null) 
				{
					SetColInfo();
				}
			} 
		}

		#endregion


		#region Set Function

		/// <summary>
		/// DataTable의 컬럼 구조를 만듭니다.
		/// </summary>
		private void SetColInfo() 
		{
			StringBuilder aSection = new StringBuilder(512);	// 값을 받기 위한 버퍼량 설정
			string aColPosList = string.Empty;
			string aColInfo = string.Empty;
			int aUnderBarIndex = -1;
			bool aHasColInfo = false;

			// An absent key yields the "" default, which skips the loop below and falls through to
			// the fixed column order.
			CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_POSITION", "", aSection, 512, m_IniFile);
			aColPosList = aSection.ToString();

			// Takes one token per pass. For example, "YYMM1 PACNT DISCODE" gives "YYMM1" first and
			// leaves "PACNT DISCODE". The Trim after Remove drops the separating spaces, so runs
			// of spaces do not produce empty tokens.
			while(aColPosList != "")
			{
				// 컬럼 순서대로 컬럼 만들기
				aUnderBarIndex = aColPosList.IndexOf(" ", 0, aColPosList.Length);
				if(aUnderBarIndex != -1)
				{
					aColInfo = aColPosList.Substring(0, aUnderBarIndex);

					aColPosList	= aColPosList.Remove(0, aUnderBarIndex).Trim();
				}
				else
				{
					aColInfo = aColPosList;

					aColPosList	= "";
				}
				

				// Tokens matching no descriptor are ignored. A name listed twice makes Columns.Add
				// throw a DuplicateNameException.
				if(YYMM1.ColumnName == aColInfo)
				{
					m_DataTable.Columns.Add(YYMM1.ColumnName, Type.GetType(YYMM1.DataType));
				}
				else if(PACNT.ColumnName == aColInfo)
				{
					m_DataTable.Columns.Add(PACNT.ColumnName, Type.GetType(PACNT.DataType));
				}
				else if(YYMM2.ColumnName == aColInfo)
				{
					m_DataTable.Columns.Add(YYMM2.ColumnName, Type.GetType(YYMM2.DataType));
				}
				else if(DISCODE.ColumnName == aColInfo)
				{
					m_DataTable.Columns.Add(DISCODE.ColumnName, Type.GetType(DISCODE.DataType));
				}
				else if(DISNAME.ColumnName == aColInfo)
				{
					m_DataTable.Columns.Add(DISNAME.ColumnName, Type.GetType(DISNAME.DataType));
				}
				else if(DISCNT.ColumnName == aColInfo)
				{
					m_DataTable.Columns.Add(DISCNT.ColumnName, Type.GetType(DISCNT.DataType));
				}
				else if(YYMM3.ColumnName == aColInfo)
				{
					m_DataTable.Columns.Add(YYMM3.ColumnName, Type.GetType(YYMM3.DataType));
				}
				else if(TRNAME.ColumnName == aColInfo)
				{
					m_DataTable.Columns.Add(TRNAME.ColumnName, Type.GetType(TRNAME.DataType));
				}
				else if(TRCNT.ColumnName == aColInfo)
				{
					m_DataTable.Columns.Add(TRCNT.ColumnName, Type.GetType(TRCNT.DataType));
				}
	
				// This is set for any token, even an unrecognised one. A list made only of unknown
				// names therefore leaves the table with no columns and no fallback.
				aHasColInfo = true;
			}
			// 컬럼순서정보가 없으면 기본컬럼으로 빌드
			if(!aHasColInfo)
			{
				m_DataTable.Columns.Add(YYMM1.ColumnName, Type.GetType(YYMM1.DataType));
				m_DataTable.Columns.Add(PACNT.ColumnName, Type.GetType(PACNT.DataType));
				m_DataTable.Columns.Add(YYMM2.ColumnName, Type.GetType(YYMM2.DataType));
				m_DataTable.Columns.Add(DISCODE.ColumnName, Type.GetType(DISCODE.DataType));
				m_DataTable.Columns.Add(DISNAME.ColumnName, Type.GetType(DISNAME.DataType));
				m_DataTable.Columns.Add(DISCNT.ColumnName, Type.GetType(DISCNT.DataType));
				m_DataTable.Columns.Add(YYMM3.ColumnName, Type.GetType(YYMM3.DataType));
				m_DataTable.Columns.Add(TRNAME.ColumnName, Type.GetType(TRNAME.DataType));
				m_DataTable.Columns.Add(TRCNT.ColumnName, Type.GetType(TRCNT.DataType));
			}
		}

		#endregion

		#region Caption Function

		/// <summary>
		/// DataColumn에 일반 Caption를 부여합니다.
		/// </summary>
		public override void SetColsCaption()
		{
			// YYMM1, YYMM2 and YYMM3 all receive the same caption. Any column not listed here gets
			// an empty caption.
			for(int i = 0; i < m_DataTable.Columns.Count; i++)
			{
				DataColumn aCol = m_DataTable.Columns[i];

				if(aCol.ColumnName == YYMM1.ColumnName)
				{
					aCol.Caption = "청구년월";
				}
				else if(aCol.ColumnName == PACNT.ColumnName)
				{
					aCol.Caption = "대상환자수";
				}
				else if(aCol.ColumnName == YYMM2.ColumnName)
				{
					aCol.Caption = "청구년월";
				}
				else if(aCol.ColumnName == DISCODE.ColumnName)
				{
					aCol.Caption = "상병코드";
				}
				else if(aCol.ColumnName == DISNAME.ColumnName)
				{
					aCol.Caption = "상병명칭";
				}
				else if(aCol.ColumnName == DISCNT.ColumnName)
				{
					aCol.Caption = "발생상병건수";
				}
				else if(aCol.ColumnName == YYMM3.ColumnName)
				{
					aCol.Caption = "청구년월";
				}
				else if(aCol.ColumnName == TRNAME.ColumnName)
				{
					aCol.Caption = "이뇨제명칭";
				}
				else if(aCol.ColumnName == TRCNT.ColumnName)
				{
					aCol.Caption = "발생건수";
				}
				else
					aCol.Caption = "";
			}
		}

	
		#endregion


	}
}
