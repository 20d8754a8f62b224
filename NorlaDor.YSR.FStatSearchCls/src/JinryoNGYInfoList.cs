/*
 * Builds the "NGYInfo" DataTable of prescribed-drug statistics inside a caller's DataSet, either
 * creating it with columns or attaching to a table that already exists there. On creation, the
 * column order comes from a space-separated list of column names read from an INI file, under a
 * key built from the search condition's StatId. When that list is empty, all 19 columns are added
 * in a fixed order instead. SetColsCaption later labels whatever columns the table holds, and
 * IsExistRowValue tests whether any row holds a given value in a given column.
 */
using System;
using System.Data;
using System.Text;

using NorlaDor.YSR.YSRComClass;

//약품 사용 통계 검색 조건에 대한 DataSet중에서 처방약품 Table.
namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// Works on the m_DataTable inherited from UBDataTableInfo. SetColsCaption and IsExistRowValue
	/// read it directly, so they need a constructor that actually assigned it.
	/// </summary>
	public class JinryoNGYInfoList : UBDataTableInfo
	{
		/// <summary>
		/// Each UBColumnInfo pairs a column name with a type name string. SetColInfo turns that
		/// string into a Type with System.Type.GetType, and every method here matches columns by
		/// the ColumnName string alone.
		/// </summary>
		public static UBColumnInfo FACECODE	= new UBColumnInfo("FACECODE",	"System.String",true);
		public static UBColumnInfo BEGINDATE = new UBColumnInfo("BEGINDATE",	"System.String",true);
		public static UBColumnInfo YCODE	= new UBColumnInfo("YCODE",	"System.String",true);
		public static UBColumnInfo YNAME	= new UBColumnInfo("YNAME",	"System.String",true);
		public static UBColumnInfo TOTCNT	= new UBColumnInfo("TOTCNT",	"System.Double",true);
		public static UBColumnInfo TOTAMT	= new UBColumnInfo("TOTAMT",	"System.Double",true);

		/// <summary>
		/// Per-visit figures; SetColsCaption gives several of these the same captions as the
		/// columns in the other groups.
		/// </summary>
		public static UBColumnInfo JSDATE	= new UBColumnInfo("JSDATE",	"System.String",true);
		public static UBColumnInfo USECNT		= new UBColumnInfo("USECNT",	"System.Double",true);
		public static UBColumnInfo USEDAY		= new UBColumnInfo("USEDAY",	"System.Double",true);
		public static UBColumnInfo USEAMT		= new UBColumnInfo("USEAMT",	"System.Double",true);

		public static UBColumnInfo ORDERCNT	= new UBColumnInfo("ORDERCNT",	"System.Double",true);
		public static UBColumnInfo USETOTAMT	= new UBColumnInfo("USETOTAMT",	"System.Double",true);
	


		/// <summary>
		/// Columns with the D prefix get the same captions as JSDATE, USECNT, USEDAY, USEAMT and
		/// USETOTAMT, so on screen the two sets differ only by position.
		/// </summary>
		public static UBColumnInfo CNO			= new UBColumnInfo("CNO",	"System.String",true);
		public static UBColumnInfo PATIENT	    = new UBColumnInfo("PATIENT",	"System.String",true);
		public static UBColumnInfo DJSDATE	= new UBColumnInfo("DJSDATE",	"System.String",true);
		public static UBColumnInfo DUSECNT		= new UBColumnInfo("DUSECNT",	"System.Double",true);
		public static UBColumnInfo DUSEDAY		= new UBColumnInfo("DUSEDAY",	"System.Double",true);
		public static UBColumnInfo DUSEAMT		= new UBColumnInfo("DUSEAMT",	"System.Double",true);
		public static UBColumnInfo DUSETOTAMT	= new UBColumnInfo("DUSETOTAMT",	"System.Double",true);
	   


		/// <summary>
		/// The index and name constructors accept an existing table only when its name equals this
		/// string exactly.
		/// </summary>
		public static string TableName= "NGYInfo";
		/// <summary>
		/// Read only in SetColInfo, where StatId forms the INI key; the two lookup constructors
		/// store it without using it here.
		/// </summary>
		private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi;
		//POSITION 가져 오기위해 조건을 받아 온다.

		private string	m_IniFile=string.Empty;
	
		/// <summary>
		/// Creates a new table and its columns; with a null DataSet nothing is created and
		/// m_DataTable is not assigned.
		/// </summary>
		public JinryoNGYInfoList(System.Data.DataSet aDataSet, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi,string _IniFile)	// 생성자
		{//Table 생성.
			m_Condi=aCondi;
			m_IniFile = _IniFile;
			if (aDataSet != null)
			{//Table 생성하여 DataSet에 추가.
				m_DataTable = new DataTable(TableName);
				// DataSet.Tables.Add rejects a second table with the same name, so a DataSet that
				// already holds "NGYInfo" makes this constructor throw.
				aDataSet.Tables.Add(m_DataTable);
				if (m_DataTable != null)
				{//Table에 Column생성.
					// Must run after m_Condi and m_IniFile are stored above, because SetColInfo
					// builds its INI key and file path from them.
					SetColInfo();
				}
			}
		}
	
		/// <summary>
		/// Attaches to an existing table without adding columns. An index outside the collection
		/// throws, and a table with another name leaves m_DataTable unassigned.
		/// </summary>
		public JinryoNGYInfoList(System.Data.DataSet aDataSet, int aIndex,NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi,string _IniFile)	// 생성자
		{//인덱스로 찾아 Table 설정.
			m_Condi=aCondi;
			m_IniFile = _IniFile;
			if (aDataSet != null && aDataSet.Tables[aIndex].TableName == JinryoNGYInfoList.TableName)
			{
				m_DataTable = aDataSet.Tables[aIndex];
			}
		}
		public JinryoNGYInfoList(System.Data.DataSet aDataSet, string aTableName,NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi,string _IniFile)	// 생성자
		{//Table Name으로 찾아서 Table 설정.
			m_Condi=aCondi;
			m_IniFile = _IniFile;
			// The DataTableCollection name indexer returns null for an unknown name, so reading
			// TableName on it throws rather than falling through.
			if (aDataSet != null && aDataSet.Tables[aTableName].TableName == JinryoNGYInfoList.TableName)
			{
				m_DataTable = aDataSet.Tables[aTableName];
			}
		}
	
		/// <summary>
		/// Adds columns in the order listed by the INI value. Each recognised name adds its column
		/// once, unrecognised names add nothing, and an empty value selects the fixed default
		/// order.
		/// </summary>
		private void SetColInfo()	// SetCol~.
		{//조회화면과 통계화면에 보이는 Column순서가 틀림으로 이곳에서 만든다.
			string	position =string.Empty;
			string name =string.Empty;
			int idx = -1 ;
			bool IsChk = false;

			//ID_POSITION값을 읽어온다.
			StringBuilder str =new System.Text.StringBuilder(512);
			// The key is StatId followed by "_POSITION" in section "ThreeGrid", read into a
			// 512-character buffer with an empty default, so a missing key behaves like an empty
			// list.
			CiniMgr.GetPrivateProfileString("ThreeGrid",m_Condi.StatId+"_POSITION","",str,512, m_IniFile);
			position = str.ToString();
			while(position !="")
			{
				// Splits off one token per pass. For "YCODE YNAME  TOTCNT", the first pass takes
				// "YCODE" and leaves " YNAME  TOTCNT", which Trim reduces to "YNAME  TOTCNT". The
				// next pass takes "YNAME", and the last takes "TOTCNT" with no space left.
				idx=position.IndexOf(" ",0,position.Length);
				if(idx !=-1)
				{
					name = position.Substring(0,idx);
					// Remove keeps the separating space and Trim strips it along with any repeated
					// spaces. A value that starts with a space yields an empty first token, which
					// matches no column.
					position = position.Remove(0, idx).Trim();
				}
				else
				{
					name = position;
					position ="";
				}
				// Matching is exact and case-sensitive. A name listed twice reaches Columns.Add
				// twice, which throws, because a DataColumnCollection does not allow duplicate
				// column names.
				if(JinryoNGYInfoList.FACECODE.ColumnName ==name)
				{//코드.
					m_DataTable.Columns.Add(JinryoNGYInfoList.FACECODE.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.FACECODE.DataType));
				}
				else if(JinryoNGYInfoList.BEGINDATE.ColumnName ==name)
				{//생성시간
					m_DataTable.Columns.Add(JinryoNGYInfoList.BEGINDATE.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.BEGINDATE.DataType));
				}
				else if(JinryoNGYInfoList.YCODE	.ColumnName ==name)
				{//코드
					m_DataTable.Columns.Add(JinryoNGYInfoList.YCODE	.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.YCODE	.DataType));
				}
				else if(JinryoNGYInfoList.YNAME	.ColumnName ==name)
				{//처방명칭
					m_DataTable.Columns.Add(JinryoNGYInfoList.YNAME	.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.YNAME	.DataType));
				}
				else if(JinryoNGYInfoList.TOTCNT	.ColumnName ==name)
				{//총투여량
					m_DataTable.Columns.Add(JinryoNGYInfoList.TOTCNT.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.TOTCNT.DataType));
				}
				else if(JinryoNGYInfoList.TOTAMT	.ColumnName ==name)
				{//총금액
					m_DataTable.Columns.Add(JinryoNGYInfoList.TOTAMT	.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.TOTAMT	.DataType));
				}
				else if(JinryoNGYInfoList.JSDATE	.ColumnName ==name)
				{//내원일
					m_DataTable.Columns.Add(JinryoNGYInfoList.JSDATE.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.JSDATE.DataType));
				}
				else if(JinryoNGYInfoList.USECNT		.ColumnName ==name)
				{//투여량
					m_DataTable.Columns.Add(JinryoNGYInfoList.USECNT.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.USECNT.DataType));
				}
				else if(JinryoNGYInfoList.USEDAY		.ColumnName ==name)
				{//투여일수
					m_DataTable.Columns.Add(JinryoNGYInfoList.USEDAY.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.USEDAY.DataType));
				}
				else if(JinryoNGYInfoList.USEAMT		.ColumnName ==name)
				{//총투여량
					m_DataTable.Columns.Add(JinryoNGYInfoList.USEAMT		.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.USEAMT		.DataType));
				}
				else if(JinryoNGYInfoList.ORDERCNT	.ColumnName ==name)
				{//처방횟수
					m_DataTable.Columns.Add(JinryoNGYInfoList.ORDERCNT	.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.ORDERCNT	.DataType));
				}
				else if(JinryoNGYInfoList.USETOTAMT	.ColumnName ==name)
				{//금액
					m_DataTable.Columns.Add(JinryoNGYInfoList.USETOTAMT	.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.USETOTAMT	.DataType));
				}
				else if(JinryoNGYInfoList.CNO		.ColumnName ==name)
				{//차트번호
					m_DataTable.Columns.Add(JinryoNGYInfoList.CNO		.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.CNO		.DataType));
				}
				else if(JinryoNGYInfoList.PATIENT	.ColumnName ==name)
				{//수진자
					m_DataTable.Columns.Add(JinryoNGYInfoList.PATIENT.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.PATIENT.DataType));
				}
				else if(JinryoNGYInfoList.DJSDATE	.ColumnName ==name)
				{//내원일
					m_DataTable.Columns.Add(JinryoNGYInfoList.DJSDATE.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.DJSDATE.DataType));
				}
				else if(JinryoNGYInfoList.DUSECNT	.ColumnName ==name)
				{//투여량
					m_DataTable.Columns.Add(JinryoNGYInfoList.DUSECNT.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.DUSECNT.DataType));
				}
				else if(JinryoNGYInfoList.DUSEDAY		.ColumnName ==name)
				{//투여일수
					m_DataTable.Columns.Add(JinryoNGYInfoList.DUSEDAY.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.DUSEDAY.DataType));
				}
				else if(JinryoNGYInfoList.DUSEAMT	.ColumnName ==name)
				{//총투여량
					m_DataTable.Columns.Add(JinryoNGYInfoList.DUSEAMT	.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.DUSEAMT.DataType));
				}
				else if(JinryoNGYInfoList.DUSETOTAMT.ColumnName ==name)
				{//금액
					m_DataTable.Columns.Add(JinryoNGYInfoList.DUSETOTAMT.ColumnName,
						System.Type.GetType(JinryoNGYInfoList.DUSETOTAMT.DataType));
				}
				// Set for every token, matched or not, so a value made only of unknown names skips
				// the default block below and leaves the table with no columns.
				IsChk = true;
			}

			// Reached only when the INI value was empty, because the loop never ran.
			if(!IsChk)
			{
				//코드.
				m_DataTable.Columns.Add(JinryoNGYInfoList.FACECODE	.ColumnName,System.Type.GetType(JinryoNGYInfoList.FACECODE.DataType));
				//생성시간
				m_DataTable.Columns.Add(JinryoNGYInfoList.BEGINDATE	.ColumnName,System.Type.GetType(JinryoNGYInfoList.BEGINDATE.DataType));
				//코드
				m_DataTable.Columns.Add(JinryoNGYInfoList.YCODE	.ColumnName,System.Type.GetType(JinryoNGYInfoList.YCODE.DataType));
				//처방명칭
				m_DataTable.Columns.Add(JinryoNGYInfoList.YNAME	.ColumnName,System.Type.GetType(JinryoNGYInfoList.YNAME.DataType));
				//총투여량
				m_DataTable.Columns.Add(JinryoNGYInfoList.TOTCNT	.ColumnName,System.Type.GetType(JinryoNGYInfoList.TOTCNT.DataType));
				//총금액
				m_DataTable.Columns.Add(JinryoNGYInfoList.TOTAMT	.ColumnName,System.Type.GetType(JinryoNGYInfoList.TOTAMT.DataType));
				//내원일
				m_DataTable.Columns.Add(JinryoNGYInfoList.JSDATE	.ColumnName,System.Type.GetType(JinryoNGYInfoList.JSDATE.DataType));
				//투여량
				m_DataTable.Columns.Add(JinryoNGYInfoList.USECNT		.ColumnName,System.Type.GetType(JinryoNGYInfoList.USECNT.DataType));
				//투여일수
				m_DataTable.Columns.Add(JinryoNGYInfoList.USEDAY		.ColumnName,System.Type.GetType(JinryoNGYInfoList.USEDAY.DataType));
				//총투여량
				m_DataTable.Columns.Add(JinryoNGYInfoList.USEAMT		.ColumnName,System.Type.GetType(JinryoNGYInfoList.USEAMT.DataType));
				//처방횟수
				m_DataTable.Columns.Add(JinryoNGYInfoList.ORDERCNT	.ColumnName,System.Type.GetType(JinryoNGYInfoList.ORDERCNT.DataType));
				//금액
				m_DataTable.Columns.Add(JinryoNGYInfoList.USETOTAMT	.ColumnName,System.Type.GetType(JinryoNGYInfoList.USETOTAMT.DataType));
				//차트번호
				m_DataTable.Columns.Add(JinryoNGYInfoList.CNO		.ColumnName,System.Type.GetType(JinryoNGYInfoList.CNO.DataType));
				//수진자
				m_DataTable.Columns.Add(JinryoNGYInfoList.PATIENT	.ColumnName,System.Type.GetType(JinryoNGYInfoList.PATIENT.DataType));
				//내원일
				m_DataTable.Columns.Add(JinryoNGYInfoList.DJSDATE	.ColumnName,System.Type.GetType(JinryoNGYInfoList.DJSDATE.DataType));
				//투여량
				m_DataTable.Columns.Add(JinryoNGYInfoList.DUSECNT	.ColumnName,System.Type.GetType(JinryoNGYInfoList.DUSECNT.DataType));
				//투여일수
				m_DataTable.Columns.Add(JinryoNGYInfoList.DUSEDAY		.ColumnName,System.Type.GetType(JinryoNGYInfoList.DUSEDAY.DataType));
				//총투여량
				m_DataTable.Columns.Add(JinryoNGYInfoList.DUSEAMT	.ColumnName,System.Type.GetType(JinryoNGYInfoList.DUSEAMT.DataType));
				//금액
				m_DataTable.Columns.Add(JinryoNGYInfoList.DUSETOTAMT.ColumnName,System.Type.GetType(JinryoNGYInfoList.DUSETOTAMT.DataType));
			}
		}
	
		/// <summary>
		/// Labels each column by name, so it works for any order SetColInfo produced. BEGINDATE and
		/// any name not listed fall to the last branch and get an empty caption, and FACECODE and
		/// YCODE both get the same code caption.
		/// </summary>
		public override void SetColsCaption()
		{
			for(int i =0; i < m_DataTable.Columns.Count; i++)
			{
				DataColumn dc =m_DataTable.Columns[i];
				if(dc.ColumnName == JinryoNGYInfoList.FACECODE.ColumnName)
					dc.Caption = "코드";
				else if(dc.ColumnName == JinryoNGYInfoList.YCODE.ColumnName)		
					dc.Caption = "코드";
				else if(dc.ColumnName == JinryoNGYInfoList.YNAME.ColumnName)		
					dc.Caption = "처방명칭";
				else if(dc.ColumnName == JinryoNGYInfoList.TOTCNT.ColumnName)		
					dc.Caption = "총투여량";
				else if(dc.ColumnName == JinryoNGYInfoList.TOTAMT.ColumnName)
					dc.Caption = "총액";
				else if(dc.ColumnName == JinryoNGYInfoList.JSDATE.ColumnName)
				{//내원일
					dc.Caption = "내원일";
				}
				else if(dc.ColumnName == JinryoNGYInfoList.USECNT.ColumnName)
				{//투여량
					dc.Caption = "투여량";
				}
				else if(dc.ColumnName == JinryoNGYInfoList.USEDAY.ColumnName)
				{//투여일수
					dc.Caption = "투여일수";
				}
				else if(dc.ColumnName == JinryoNGYInfoList.USEAMT.ColumnName)
				{//총투여량
					dc.Caption = "총투여량";
				}
				else if(dc.ColumnName == JinryoNGYInfoList.ORDERCNT.ColumnName)
				{//처방횟수
					dc.Caption = "처방횟수";
				}
				else if(dc.ColumnName == JinryoNGYInfoList.USETOTAMT.ColumnName)
				{//금액
					dc.Caption = "금액";
				}
				else if(dc.ColumnName == JinryoNGYInfoList.CNO.ColumnName)
				{//차트번호
					dc.Caption = "차트번호";
				}
				else if(dc.ColumnName == JinryoNGYInfoList.PATIENT.ColumnName)	
				{//수진자
					dc.Caption = "수진자";
				}
				else if(dc.ColumnName == JinryoNGYInfoList.DJSDATE.ColumnName)
				{//내원일
					dc.Caption = "내원일";
				}
				else if(dc.ColumnName == JinryoNGYInfoList.DUSECNT.ColumnName)
				{//투여량
					dc.Caption = "투여량";
				}
				else if(dc.ColumnName == JinryoNGYInfoList.DUSEDAY.ColumnName	)		
				{//투여일수
					dc.Caption = "투여일수";
				}
				else if(dc.ColumnName == JinryoNGYInfoList.DUSEAMT.ColumnName)
				{//총투여량
					dc.Caption = "총투여량";
				}
				else if(dc.ColumnName == JinryoNGYInfoList.DUSETOTAMT.ColumnName)
				{//금액
					dc.Caption = "금액";
				}
				else
					dc.Caption = "";
			}
		}
	
		/// <summary>
		/// Scans rows linearly and returns on the first match. It throws if aField is not a column
		/// of the table.
		/// </summary>
		public bool IsExistRowValue(string aField, string aValue)
		{
			for(int i=0;i<m_DataTable.Rows.Count;i++)
			{
				// Only the cell is trimmed, so a cell holding "  A1 " matches "A1", but an aValue
				// with surrounding spaces never matches. A DBNull cell turns into an empty string
				// and matches an empty aValue.
				if(m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
				{
					return true;
				}
			
			}
			return false ;
		}
	}
}
