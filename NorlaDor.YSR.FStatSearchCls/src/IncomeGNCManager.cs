/*
 * Loads one of three result sets into an IncomeGNCInfoList table, binds it to a C1FlexGrid and
 * shows only the columns the user may view. The constructor overload that is called fixes
 * m_SubQuery, which LoadData maps to the source table. InitDataValue builds a fresh DataSet that
 * holds the typed table. Each ExecuteLoad variant calls LoadData, binds the grid and makes every
 * grid column read-only, captioned and hidden. It shows a column again only if the column is in
 * that variant's set and the YSRQueryCom.GetColumnAuth table grants it.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
	using System.Data;
	using System.Windows.Forms;
	using C1.Win.C1FlexGrid;
	using NorlaDor.YSR.YSRComClass;


	public class IncomeGNCManager 
	{
		/// <summary>
		/// These fields belong to each manager, so each instance keeps its own grid, condition
		/// and view.
		/// </summary>
		private string m_SubQuery = string.Empty;
		private string m_DetailQuery = string.Empty;

		private IncomeGNCInfoList m_IncomeGNCInfoList;
		private DataSet m_DataSet;
		/// <summary>
		/// Static and shared by all managers, but each InitDataValue call still builds its own
		/// DataSet under this name.
		/// </summary>
		private static string m_DataSetName = "GNCInfoSet";
		private C1FlexGrid m_Grid;
		private YSRStatSearchCondi m_Condi;

		/// <summary>
		/// An empty m_SubQuery makes LoadData read GNCGRID1.
		/// </summary>
		public IncomeGNCManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter) 
		{
			m_Condi = aCondi;	
			m_Grid = aGrid;
			m_SubQuery = string.Empty;
			InitDataValue();
		}

		/// <summary>
		/// This overload selects "2grid" mode, which LoadData maps to GNCGRID2.
		/// </summary>
		public IncomeGNCManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter) 
		{
			m_Condi = aCondi;	
			m_Grid = aGrid;
			m_SubQuery = "2grid";
			InitDataValue();
		}

		/// <summary>
		/// This overload selects "3grid" mode, which LoadData maps to GNCGRID3.
		/// </summary>
		public IncomeGNCManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aDatailQuery, string aFilter) 
		{
			m_Condi = aCondi;	
			m_Grid = aGrid;
			m_SubQuery = "3grid";
			m_DetailQuery = "3grid";  
			InitDataValue();
		}

		public IncomeGNCInfoList IncomeGNCInfoList
		{
			get{return m_IncomeGNCInfoList;}
		}

		public DataSet DataSet
		{
			get{return m_DataSet;}
		}

		private void InitDataValue()
		{
			//DataSet 값 초기화 
			m_DataSet = new DataSet(m_DataSetName);
			// The list constructor adds its table to this new DataSet and creates its columns, so
			// the table exists before the first load.
			m_IncomeGNCInfoList  = new IncomeGNCInfoList(m_DataSet);
		}
		
		public DataTable ExecuteLoad() 
		{
			// If LoadData returns false, this empty table without columns is what the caller
			// receives.
			DataTable dt = new DataTable();
			DataTable dt1 = new DataTable();

			//DB조회 
			if(LoadData())
			{
				m_Grid.DataSource = DataSet; 
				m_Grid.DataMember = IncomeGNCInfoList.DataTable.TableName;

				dt = IncomeGNCInfoList.DataTable;

				//조회권한 있는 Column 정보를 조회한다 
				dt1 = YSRQueryCom.GetColumnAuth(m_Condi);
                
                if(dt.Columns.Count > 0)
				{
					for(int i=0; i < dt.Columns.Count; i++)
					{
						DataColumn dc = dt.Columns[i];

						// Grid column i is styled from table column i, which assumes the grid
						// columns follow the order set in IncomeGNCInfoList.SetColInfo.
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = dc.Caption;
						m_Grid.Cols[i].Visible = false;

						if(dc.ColumnName == IncomeGNCInfoList.SUMAMT.ColumnName)
						{
							//컬럼 타입에 맞게 데이터 표시 포멧 변경 
							m_Grid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
							// Thousands separators and no decimals, so 1234567 shows as 1,234,567.
							m_Grid.Cols[i].Format = "#,##0";
						}

						//조회권한에 따라 Visible 변경 
						if( dc.ColumnName == IncomeGNCInfoList.NAME.ColumnName
							||  dc.ColumnName == IncomeGNCInfoList.MALE.ColumnName
							||  dc.ColumnName == IncomeGNCInfoList.FEMALE.ColumnName
							||  dc.ColumnName == IncomeGNCInfoList.SUMAMT.ColumnName
							||  dc.ColumnName == IncomeGNCInfoList.MFSUM.ColumnName)

						{
							// A column is shown only when some authority row has AUTH "1" and COL
							// equal to its name. For example, COL=SUMAMT with AUTH "0" leaves
							// SUMAMT hidden, and an empty authority table hides every column.
							for(int j=0; j < dt1.Rows.Count; j++)
							{
								DataRow dr = dt1.Rows[j];

								if( dr["AUTH"].ToString() == "1" && dr["COL"].ToString() == dc.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}

					}
				}

			}

			return dt;
		}

		public DataTable ExecuteLoadSub() 
		{
			DataTable dt = new DataTable();
			DataTable dt1 = new DataTable();

			//DB조회 
			if(LoadData())
			{
				m_Grid.DataSource = DataSet; 
				m_Grid.DataMember = IncomeGNCInfoList.DataTable.TableName;

				dt = IncomeGNCInfoList.DataTable;

				//조회권한 있는 Column 정보를 조회한다 
				dt1 = YSRQueryCom.GetColumnAuth(m_Condi);
                
				if(dt.Columns.Count > 0)
				{
					for(int i=0; i < dt.Columns.Count; i++)
					{
						DataColumn dc = dt.Columns[i];

						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = dc.Caption;
						m_Grid.Cols[i].Visible = false;

	
						// This view formats only BUYAMT and can show only JSDATE, BUYCNT and
						// BUYAMT.
						if(dc.ColumnName == IncomeGNCInfoList.BUYAMT.ColumnName)
						{
							//컬럼 타입에 맞게 데이터 표시 포멧 변경 
							m_Grid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
							m_Grid.Cols[i].Format = "#,##0";
						}

						//조회권한에 따라 Visible 변경 
                        if (dc.ColumnName == IncomeGNCInfoList.JSDATE.ColumnName
							||  dc.ColumnName == IncomeGNCInfoList.BUYCNT.ColumnName
							||  dc.ColumnName == IncomeGNCInfoList.BUYAMT.ColumnName)

						{
							for(int j=0; j < dt1.Rows.Count; j++)
							{
								DataRow dr = dt1.Rows[j];

								if( dr["AUTH"].ToString() == "1" && dr["COL"].ToString() == dc.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}

					}
				}

			}

			return dt;
		}

		public DataTable ExecuteLoadDetail() 
		{
			DataTable dt = new DataTable();
			DataTable dt1 = new DataTable();

			//DB조회 
			if(LoadData())
			{
				m_Grid.DataSource = DataSet; 
				m_Grid.DataMember = IncomeGNCInfoList.DataTable.TableName;

				dt = IncomeGNCInfoList.DataTable;

				//조회권한 있는 Column 정보를 조회한다 
				dt1 = YSRQueryCom.GetColumnAuth(m_Condi);
                
				if(dt.Columns.Count > 0)
				{
					for(int i=0; i < dt.Columns.Count; i++)
					{
						DataColumn dc = dt.Columns[i];

						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = dc.Caption;
						// This view applies no number format and can show only the six columns
						// from PATIENT through EMAIL.
						m_Grid.Cols[i].Visible = false;

						//조회권한에 따라 Visible 변경 
						if( dc.ColumnName == IncomeGNCInfoList.PATIENT.ColumnName
							||  dc.ColumnName == IncomeGNCInfoList.PREGI.ColumnName
							||  dc.ColumnName == IncomeGNCInfoList.TEL.ColumnName
							||  dc.ColumnName == IncomeGNCInfoList.ADDRESS.ColumnName
							||  dc.ColumnName == IncomeGNCInfoList.TEL2.ColumnName
							||  dc.ColumnName == IncomeGNCInfoList.EMAIL.ColumnName)

						{
							for(int j=0; j < dt1.Rows.Count; j++)
							{
								DataRow dr = dt1.Rows[j];

								if( dr["AUTH"].ToString() == "1" && dr["COL"].ToString() == dc.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}

					}
				}

			}

			return dt;

		}


		private bool LoadData()
		{
			string lSql = null;

			if(m_DataSet != null)
			{
				// The mode fixed by the constructor picks the source: "3grid" reads GNCGRID3,
				// "2grid" reads GNCGRID2 and anything else reads GNCGRID1. Appending to a null
				// lSql works because C# concatenation treats null as empty.
				if(m_SubQuery == "3grid")
				{
					lSql +=  "SELECT * FROM GNCGRID3 " ;  
				}
				else if(m_SubQuery == "2grid")
				{
					lSql +=  "SELECT * FROM GNCGRID2 " ;  
				}
				else
				{
					lSql +=  "SELECT * FROM GNCGRID1 " ;  
				}


				//====기존 DataSet을 Clear처리한다 
				m_DataSet.Clear();
			
				// The set and the typed table are both cleared, so a reload replaces the earlier
				// rows instead of appending to them.
				m_IncomeGNCInfoList.DataTable.Clear();

				YSRConnect.YSRExecuteFill(lSql, m_IncomeGNCInfoList.DataTable);

				if(m_IncomeGNCInfoList.Count >= 0)
				{
					// Captions are set after the fill because the ExecuteLoad methods copy each
					// DataColumn.Caption into the grid header.
					m_IncomeGNCInfoList.SetColsCaption();
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
	}
} 
