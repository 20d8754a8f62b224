/*
 * Computes outpatient quality indicators for patients whose claims carry SCODE values from E10 up
 * to E15, and shows them in a C1FlexGrid. The grid holds either one summary row per indicator or a
 * detail list for one indicator. Construction runs InitDataValue, which derives the period,
 * creates missing per-year views, counts quarters and fills the patient list that later queries
 * embed. ExecuteLoad or ExecuteLoadSub then calls LoadData, which picks a query by m_SubQuery and
 * fills the list's DataTable. The caller then binds the grid, shows only permitted columns and
 * applies saved widths. All SQL is built by concatenating per-year fragments.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
	#region <<import namespace>>

	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using C1.Win.C1FlexGrid;
	using NorlaDor.YSR.YSRComClass;

	#endregion

	/// <summary>
	/// * 분 류 명 : Diagnosis Index에 관한 Manager Class
	/// </summary>
	public class EvaluationDiaManager
	{


		#region <basic declarations>

		/// <summary>
		/// Holds the DataTable that LoadData fills and the grid is bound to. Its column definitions
		/// (DOMAIN, INDEX, CNO and so on) supply the names that both Execute methods compare
		/// against.
		/// </summary>
		private EvaluationDiaInfoList					m_EvaluationDiaInfoList;
		/// <summary>
		/// The grid's DataSource. ExecuteLoad and ExecuteLoadSub set DataMember to the list table's
		/// name, and LoadData clears this set before every refill.
		/// </summary>
		private DataSet									m_DataSet;
		private C1FlexGrid						m_Grid;
		private YSRStatSearchCondi				m_Condi;

		/// <summary>
		/// An empty value selects the eight-indicator summary. Any other value must exactly match
		/// one of the indicator names tested in LoadData and ExecuteLoadSub to get a detail query
		/// and its column set.
		/// </summary>
		private string							m_SubQuery		=	string.Empty;
		private string							m_Filter		=	string.Empty;
		/// <summary>
		/// The four period fields come from m_Condi.StartDate and EndDate. Each per-year builder
		/// compares its year with aStartYear and aEndYear to decide which month bounds to apply.
		/// </summary>
		private int								aStartYear;
		private int								aEndYear;
		/// <summary>
		/// Month numbers as unpadded strings, for example "3" for March. GetDuration pastes them
		/// into its JRMM comparisons.
		/// </summary>
		private string							aStartMonth;
		private string							aEndMonth;
		/// <summary>
		/// Full path of the INI file. It is passed to EvaluationDiaInfoList and read for saved
		/// column widths.
		/// </summary>
		private	string									m_IniFile					=	string.Empty;
		private string							m_DetailQuery	=	string.Empty;
		/// <summary>
		/// The number of calendar quarters in the period, set by GetQuarter. A patient counts for
		/// the visit indicator only when their distinct quarter count reaches this value.
		/// </summary>
		private int										aQTcnt;
		/// <summary>
		/// The inclusive length of the period. Its Days value is embedded in SQL as the day
		/// denominator of the prescription continuity indicator.
		/// </summary>
		private TimeSpan								EvaPeriod;
		/// <summary>
		/// These are comma-separated, already quoted code lists that Query5 pastes into an IN (...)
		/// clause. LoadData uses exam1 for the 당화혈색소 indicator, exam2 for 지질 and exam3 for 안저, in
		/// both the summary blocks and the detail branches.
		/// </summary>
		private string									exam1;
		private string									exam2;
		private string									exam3;
		private string[]								aUdept					=	new string[] {"BM", "BH"};
		/// <summary>
		/// The denominator of every per-patient indicator. It equals the number of rows
		/// GetEvaPatientCNO returns, and CombineQuery1 shows "-" when it is 0.
		/// </summary>
		private int										TotPACNT;
		/// <summary>
		/// The comma-joined patient list embedded in every IN ( ... ) clause. It is '' when the
		/// target population is empty.
		/// </summary>
		private string									aPatientCNO				=	string.Empty;
		/// <summary>
		/// A prefix placed before every view and table name. It stays empty unless
		/// YSRBohumTable.GetPoly() returns true.
		/// </summary>
		private string									aPolyNum				=	string.Empty;
		/// <summary>
		/// Shared scratch name. Each per-year builder overwrites it with the view for the year it
		/// is writing. Within a single fragment it therefore names that fragment's year, and only
		/// until the next builder runs.
		/// </summary>
		private string									ViewName				=	string.Empty;


		/// <summary>
		/// The name given to the DataSet created in InitDataValue.
		/// </summary>
		private static string m_DataSetName	=	"DiaInfoSet";

		#endregion

		#region <property declaration>

		/// <summary>
		/// Read by the Execute methods for the bound DataTable and its table name.
		/// </summary>
		public EvaluationDiaInfoList EvaDiaInfoList
		{
			get{ return m_EvaluationDiaInfoList; }
		}

		/// <summary>
		/// The DataSet the grid is bound to.
		/// </summary>
		public DataSet DataSet
		{
			get{ return m_DataSet; }
		}

		#endregion

		#region <constructor>

		/// <summary>
		/// SubQuery가 없을 경우의 Construtor
		/// </summary>
		public EvaluationDiaManager( YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi								= aCondi;
			m_Grid								= aGrid;
			m_SubQuery							= string.Empty;
			m_DetailQuery						= string.Empty;
			m_Filter							= string.Empty;
			// The database work happens here: view creation and the patient-population query both
			// run during construction, before any Execute call.
			this.InitDataValue();
		}


		/// <summary>
		/// SubQuery가 있을 경우의 Construtor
		/// </summary>
		public EvaluationDiaManager( YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
		{

			m_Condi								= aCondi;
			m_Grid								= aGrid;
			// The sub-query name selects both the detail SQL in LoadData and the visible column
			// set in ExecuteLoadSub. For example, "외래방문" lists patients with their claim counts.
			m_SubQuery							= aSubQuery;
			m_DetailQuery						= string.Empty;
			m_Filter							= aFilter;
			// Same initialisation as the first constructor. The patient list and quarter count
			// therefore do not depend on which detail is requested.
			this.InitDataValue();
		}
		#endregion

		#region <private method>
		/// <summary>
		/// Order matters: the period fields and aPolyNum must be set before CheckExistView builds
		/// view names. GetQuarter must run before LoadData, and GetEvaPatientCNO fills the patient
		/// list that every later query uses.
		/// </summary>
		private void InitDataValue()                                                
		{
			// The INI file is found in a "windows" folder next to the startup folder. The startup
			// path is cut after its last backslash, and the relative path is appended to what
			// remains.
			int FullPathPos						= System.Windows.Forms.Application.StartupPath.LastIndexOf("\\", System.Windows.Forms.Application.StartupPath.Length);
			// Remove keeps everything up to and including the last backslash. For example, a
			// startup path D:\a\bin gives D:\a\, which becomes D:\a\windows\FStat_C.ini after the
			// append below.
			m_IniFile							= System.Windows.Forms.Application.StartupPath.Remove(FullPathPos + 1, System.Windows.Forms.Application.StartupPath.Length - FullPathPos - 1);
			m_IniFile							+= @"windows\FStat_C.ini";  

			// Each manager gets its own DataSet, so two managers never share rows.
			m_DataSet							= new DataSet(m_DataSetName);
			m_EvaluationDiaInfoList				= new EvaluationDiaInfoList(m_DataSet, m_Condi, m_IniFile);    

			// Convert.ToDateTime parses the condition's date strings. An unparsable date throws
			// here, which aborts construction.
			aStartYear							= System.Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear							= System.Convert.ToDateTime(m_Condi.EndDate).Year;
			// Unpadded month text. March gives "3", not "03", matching the JRMM comparisons built
			// by GetDuration.
			aStartMonth							= System.Convert.ToString(System.Convert.ToDateTime(m_Condi.StartDate).Month);
			aEndMonth							= System.Convert.ToString(System.Convert.ToDateTime(m_Condi.EndDate).Month);
			// AddDays(1) makes the end date inclusive. For example, 2024-01-01 to 2024-03-31 gives
			// 91 days.
			EvaPeriod							= System.Convert.ToDateTime(m_Condi.EndDate).AddDays(1).Subtract(System.Convert.ToDateTime(m_Condi.StartDate));
			exam1								= "'D3061', 'D3062', 'D3063', 'D3064', 'D3065'";
			exam2								= "'D2611', 'D2616', 'D2617', 'D2613', 'D2618', 'D2619', 'D2263', 'D2265', 'D2266', 'D2614'";
			exam3								= "'E6660', 'E6670', 'E6674', 'E6681', 'E6682'";
			
			// With the flag off, aPolyNum stays empty, and view names are plain, such as
			// BMBHVIEW2024.
			if (YSRBohumTable.GetPoly())
			{
				aPolyNum						= YSRBohumTable.GetPolyNum(m_Condi.UserId);
			}
			
			// The views are created before any query uses them. The range includes the year before
			// aStartYear, which CheckCGC scans.
			this.CheckExistView();
	
			// aQTcnt must be set before LoadData embeds it in the HAVING clauses of the visit
			// queries.
			this.GetQuarter();

			// Runs last because it needs the views and aPolyNum, and every later fragment embeds
			// its result.
			this.GetEvaPatientCNO();
		}

		/// <summary>
		/// The target population is patients with an outpatient E10 to E14 claim on at least two
		/// claim statements in the period. They must also have been prescribed a listed drug class
		/// (CheckCGC) in the window that begins one year earlier. The count goes to TotPACNT. The
		/// quoted list goes to aPatientCNO and is pasted into every later IN (...) clause.
		/// </summary>
		private void GetEvaPatientCNO()
		{
			string aStringBuilder	= string.Empty;
			DataTable aTable		= new DataTable();
			
			// The inner part is a UNION ALL of one CheckSCODE select per year. For a 2023 to 2024
			// period there are two selects, joined once.
			aStringBuilder						= "SELECT CNO ";
			aStringBuilder						+= "FROM ( ";
			for (int i = aStartYear; i <= aEndYear; i++)
			{
				this.CheckSCODE(i, ref aStringBuilder);	

				if (i < aEndYear)
				{
					aStringBuilder					+= "UNION ALL ";
				}
			}
			aStringBuilder							+= "     ) AS A ";
			aStringBuilder							+= "WHERE CNO IN ( ";
			// CheckCGC appends the yearly drug-class selects, joined by UNION, as the subquery of
			// this IN.
			this.CheckCGC(ref aStringBuilder);
			aStringBuilder							+= "             ) ";
			// Grouping by CNO gives one row per patient, so the row count below is a distinct
			// patient count.
			aStringBuilder							+= "GROUP BY CNO ";
			// Two or more matching claim statements (CheckSCODE gives one row each), over all
			// yearly views together.
			aStringBuilder							+= "HAVING COUNT(CNO) >= 2 ";
			// Runs the population query. The resulting table feeds both aPatientCNO and TotPACNT.
			aTable									= YSRConnect.YSRExecuteFill(aStringBuilder, "PATIENTCNO");
			// An empty result becomes '' so that the later IN ( ... ) clauses stay syntactically
			// valid and simply match nothing.
			if (aTable.Rows.Count == 0)
			{
				aPatientCNO							= @"''";
			}
			else
			{
				// Each CNO passes through UBString.QuotedStr, and entries are joined with ", ".
				// Two rows therefore give two entries and one separator.
				for (int i = 0; i < aTable.Rows.Count; i++)
				{
					aPatientCNO							+= UBString.QuotedStr(System.Convert.ToString(aTable.Rows[i]["CNO"]));
					if (i < aTable.Rows.Count - 1)
					{
						aPatientCNO							+= ", ";
					}
				}
			}
			// Zero when no patient qualifies. CombineQuery1 then shows "-" for every per-patient
			// indicator.
			TotPACNT											= aTable.Rows.Count;
		}
		#endregion

		#region <public method>
		/// <summary>
		/// Loads the summary view: LoadData fills the table, the grid is bound, and only DOMAIN,
		/// INDEXNAME, INDEX, DETAIL and INFO can become visible. The saved widths and fixed styles
		/// are applied last. When LoadData returns false, aTable stays the empty table created
		/// here.
		/// </summary>
		public DataTable ExecuteLoad()
		{
			DataTable aTable						= new DataTable();
			DataTable aTableAuthCol					= new DataTable();
			string aWidths							= null;
			int aWidth								= 0;

			System.Text.StringBuilder	cStr		= new System.Text.StringBuilder(512);
			

			if(this.LoadData())
			{
				// Binding first makes the grid build one column per DataTable column, so Cols[i]
				// below lines up with Columns[i].
				m_Grid.DataSource					= this.DataSet;
				m_Grid.DataMember					= this.EvaDiaInfoList.DataTable.TableName;
		
				aTable								= this.EvaDiaInfoList.DataTable;
				// A table of column rights with COL and AUTH columns, read for the current
				// condition.
				aTableAuthCol						= YSRQueryCom.GetColumnAuth(m_Condi);;

				if(aTable.Columns.Count > 0)
				{
					for(int i = 0; i < aTable.Columns.Count; i++)
					{
						DataColumn aDataColumn			= aTable.Columns[i];
						// The grid is display-only. Every bound column is locked and takes its
						// caption from the DataTable column.
						m_Grid.Cols[i].AllowEditing		= false;
						m_Grid.Cols[i].Caption			= aDataColumn.Caption;
						// Every column starts hidden. Only the listed columns are shown, and only
						// when the user's column-rights table grants AUTH 1 for that column name.
						m_Grid.Cols[i].Visible			= false;

						if(aDataColumn.ColumnName == EvaluationDiaInfoList.DOMAIN.ColumnName ||
							aDataColumn.ColumnName == EvaluationDiaInfoList.INDEXNAME.ColumnName ||
							aDataColumn.ColumnName == EvaluationDiaInfoList.INDEX.ColumnName  ||
							aDataColumn.ColumnName == EvaluationDiaInfoList.DETAIL.ColumnName || 
							aDataColumn.ColumnName == EvaluationDiaInfoList.INFO.ColumnName)
						{
							// This is a linear scan over the rights rows. The first row whose COL
							// matches with AUTH "1" makes the column visible. Rows with any other
							// AUTH value are passed over, so the column stays visible if any
							// matching row grants it.
							for(int j = 0; j < aTableAuthCol.Rows.Count; j++)
							{
								DataRow aRow				= aTableAuthCol.Rows[j];
								if(aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aDataColumn.ColumnName)
								{
									m_Grid.Cols[i].Visible			= true;
									break;
								}
							}
						}
					}
				}

			}
			// The width variables are reset and the buffer recreated before the INI read.
			aWidths											= string.Empty;
			aWidth											= 0;
			cStr											= new System.Text.StringBuilder(512);
			// Saved widths are a space-separated list in column order. When it is missing or
			// blank, the grid keeps its default widths. If the list has fewer values than there
			// are columns, the last value is reused for the rest of the columns.
			CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", cStr, 512, m_IniFile);
			aWidths											= cStr.ToString();
			if( aWidths != "NoData" && aWidths.Trim() != "")
			{
				for(int i = 0; i <  aTable.Columns.Count; i++)
				{
					// The first space separates the next width from the rest of the list.
					int iPos								= aWidths.IndexOf(" ", 0, aWidths.Length);
					if(iPos != -1)
					{
						aWidth									= Convert.ToInt32(aWidths.Substring(0, iPos));
						// Removing up to the space and trimming drops any run of separators, so
						// "80   120" still yields 120 next.
						aWidths									= aWidths.Remove(0, iPos).Trim();
					}
					else
					{
						// No space is left, so the whole remaining text is the last width. The
						// same value is reused for every later column. Convert.ToInt32 throws on
						// non-numeric text.
						aWidth									= Convert.ToInt32(aWidths);
					}
					m_Grid.Cols[i].Width					= aWidth;
				}
			}
			// Fixed styling applied by column name after binding: a highlighted indicator name and
			// a right-aligned value.
			m_Grid.Cols[EvaluationDiaInfoList.INDEXNAME.ColumnName].Style.BackColor		= Color.LemonChiffon;
			m_Grid.Cols[EvaluationDiaInfoList.INDEX.ColumnName].TextAlign					= TextAlignEnum.RightCenter;

			return aTable;
		}

		/// <summary>
		/// The detail counterpart of ExecuteLoad. It has the same binding, rights check and width
		/// handling, but the visible columns depend on m_SubQuery, and day counts are
		/// number-formatted.
		/// </summary>
		public DataTable ExecuteLoadSub()
		{
			DataTable aTable						= new DataTable();
			DataTable aTableAuthCol					= new DataTable();

			string aWidths							= null;
			int aWidth								= 0;

			System.Text.StringBuilder	cStr			= new System.Text.StringBuilder(512);
			
			if (this.LoadData())
			{
				m_Grid.DataSource					= this.DataSet;
				m_Grid.DataMember					= this.EvaDiaInfoList.DataTable.TableName;
		
				aTable								= this.EvaDiaInfoList.DataTable;
				aTableAuthCol						= YSRQueryCom.GetColumnAuth(m_Condi);

				if(aTable.Columns.Count > 0)
				{
					for(int i = 0; i < aTable.Columns.Count; i++)
					{
						DataColumn aDataColumn			= aTable.Columns[i];
						m_Grid.Cols[i].AllowEditing		= false;
						m_Grid.Cols[i].Caption			= aDataColumn.Caption;		
						m_Grid.Cols[i].Visible			= false;

						if (aDataColumn.ColumnName == EvaluationDiaInfoList.TRDAY.ColumnName ||
							aDataColumn.ColumnName == EvaluationDiaInfoList.TOTDAY.ColumnName)
						{
							// The "#,##0" format groups thousands, so 1234 shows as 1,234.
							m_Grid.Cols[i].TextAlign		= TextAlignEnum.RightCenter;
							m_Grid.Cols[i].Format			= "#,##0";
						}

						// Which columns may be shown depends on the selected indicator. The four
						// lab and eye-exam details use the final else branch.
						if (m_SubQuery == "외래방문")
						{
							// Visit detail: patient identity columns plus JRDAY, the number of
							// qualifying claims.
							if(aDataColumn.ColumnName == EvaluationDiaInfoList.CNO.ColumnName ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.PATIENT.ColumnName ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.GENDER.ColumnName  ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.AGE.ColumnName || 
								aDataColumn.ColumnName == EvaluationDiaInfoList.JRDAY.ColumnName)
							{
								for(int j = 0; j < aTableAuthCol.Rows.Count; j++)
								{
									DataRow aRow				= aTableAuthCol.Rows[j];
									if(aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aDataColumn.ColumnName)
									{
										m_Grid.Cols[i].Visible			= true;
										break;
									}
								}
							}
						}
						else if (m_SubQuery == "처방지속성")
						{
							// Continuity detail: adds total prescribed days, period days and the
							// resulting percentage.
							if(aDataColumn.ColumnName == EvaluationDiaInfoList.CNO.ColumnName ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.PATIENT.ColumnName ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.GENDER.ColumnName  ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.AGE.ColumnName || 
								aDataColumn.ColumnName == EvaluationDiaInfoList.TRDAY.ColumnName || 
								aDataColumn.ColumnName == EvaluationDiaInfoList.TOTDAY.ColumnName || 
								aDataColumn.ColumnName == EvaluationDiaInfoList.JRDAY.ColumnName || 
								aDataColumn.ColumnName == EvaluationDiaInfoList.PERCENT.ColumnName)
							{
								for(int j = 0; j < aTableAuthCol.Rows.Count; j++)
								{
									DataRow aRow				= aTableAuthCol.Rows[j];
									if(aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aDataColumn.ColumnName)
									{
										m_Grid.Cols[i].Visible			= true;
										break;
									}
								}
							}
						}
						else if (m_SubQuery == "동일성분군처방지속률" || m_SubQuery == "4성분군이상 처방율")
						{
							// The two prescribing details list drug lines, with their dose, count,
							// days, ingredient code and SUB class.
							if(aDataColumn.ColumnName == EvaluationDiaInfoList.YYMM.ColumnName ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.SERIAL.ColumnName ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.CNO.ColumnName ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.PATIENT.ColumnName ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.GENDER.ColumnName  ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.AGE.ColumnName ||  
								aDataColumn.ColumnName == EvaluationDiaInfoList.SUB.ColumnName || 
								aDataColumn.ColumnName == EvaluationDiaInfoList.CINGCODE.ColumnName ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.CGCODE.ColumnName ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.CGNAME.ColumnName ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.TRDOSE.ColumnName || 
								aDataColumn.ColumnName == EvaluationDiaInfoList.TRCNT.ColumnName || 
								aDataColumn.ColumnName == EvaluationDiaInfoList.TRDAY.ColumnName )
							{
								for(int j = 0; j < aTableAuthCol.Rows.Count; j++)
								{
									DataRow aRow				= aTableAuthCol.Rows[j];
									if(aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aDataColumn.ColumnName)
									{
										m_Grid.Cols[i].Visible			= true;
										break;
									}
								}
							}
						}
						else
						{
							// Exam details show only when and to whom the exam code was
							// prescribed. Any unmatched sub-query name also lands here.
							if(aDataColumn.ColumnName == EvaluationDiaInfoList.YYMM.ColumnName ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.SERIAL.ColumnName ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.CNO.ColumnName ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.PATIENT.ColumnName ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.GENDER.ColumnName  ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.AGE.ColumnName ||  
								aDataColumn.ColumnName == EvaluationDiaInfoList.CGCODE.ColumnName ||
								aDataColumn.ColumnName == EvaluationDiaInfoList.CGNAME.ColumnName )
							{
								for(int j = 0; j < aTableAuthCol.Rows.Count; j++)
								{
									DataRow aRow				= aTableAuthCol.Rows[j];
									if(aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aDataColumn.ColumnName)
									{
										m_Grid.Cols[i].Visible			= true;
										break;
									}
								}
							}
						}
					}
				}
			}

			aWidths											= string.Empty;
			aWidth											= 0;
			cStr											= new System.Text.StringBuilder(512);
			// The summary and detail use the same INI key, so they share one saved width list.
			CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", cStr, 512, m_IniFile);
			aWidths											= cStr.ToString();
			if( aWidths != "NoData" && aWidths.Trim() != "")
			{
				for(int i = 0; i <  aTable.Columns.Count; i++)
				{
					int iPos								= aWidths.IndexOf(" ", 0, aWidths.Length);
					if(iPos != -1)
					{
						aWidth									= Convert.ToInt32(aWidths.Substring(0, iPos));
						aWidths									= aWidths.Remove(0, iPos).Trim();
					}
					else
					{
						aWidth									= Convert.ToInt32(aWidths);
					}
					m_Grid.Cols[i].Width					= aWidth;
				}
			}

			// These columns are looked up by name rather than by index, after binding.
			m_Grid.Cols[EvaluationDiaInfoList.PERCENT.ColumnName].TextAlign				= TextAlignEnum.RightCenter;
			m_Grid.Cols[EvaluationDiaInfoList.YYMM.ColumnName].TextAlign					= TextAlignEnum.CenterCenter;

			return aTable;
		}

		#endregion
		
		#region <private help method>

		/// <summary>
		/// Builds the SQL for the current m_SubQuery and fills the list's DataTable. The summary
		/// goes through CombineQuery1; every detail is filled directly. It returns false only when
		/// m_DataSet is null.
		/// </summary>
		private bool LoadData()
		{
			// C# treats a null string as empty in concatenation, so each first += simply starts
			// the query text.
			string aQuery						= null;

			if(m_DataSet != null)
			{
				if (m_SubQuery == string.Empty)
				{
					// The summary query is one UNION ALL of eight single-row blocks tagged NUM 0
					// to 7. Each block must return exactly one row, because CombineQuery1 reads
					// the rows by index.
					aQuery += "SELECT 0 AS NUM, COUNT(QTCNT) AS DETAIL1, 0 AS DETAIL2 ";
					aQuery += "FROM ( ";
					// The inner block yields one row per patient with their number of distinct
					// quarters. The outer COUNT then counts the patients who pass the HAVING
					// below.
					aQuery += "         SELECT COUNT(DISTINCT QT) AS QTCNT ";
					aQuery += "         FROM ( ";
					for (int i = aStartYear; i <= aEndYear; i++)
					{
						this.Query1(i, ref aQuery);
						if (i != aEndYear)
						{
							aQuery += "UNION ALL ";
						}
					}
					aQuery += "              ) AS AA ";
					aQuery += "         GROUP BY CNO ";
					// Keeps only patients seen in every quarter of the period. aQTcnt is set by
					// GetQuarter, so GetQuarter must run before this query is built.
					aQuery += "         HAVING COUNT(DISTINCT AA.QT) >= " + aQTcnt.ToString() + " ";
					aQuery += "     ) AS A ";
					
					aQuery += "UNION ALL ";
					// The period length in days is embedded as DETAIL2 so CombineQuery1 can build
					// the prescription continuity denominator from the same result set.
					aQuery += "SELECT 1 AS NUM, coalesce(SUM(TRDAY), 0) AS DETAIL1, " + EvaPeriod.Days.ToString() + " AS DETAIL2 ";
					aQuery += "FROM ( ";
					// Per patient, the per-claim maximum supply days from Query2 are summed. The
					// outer SUM gives the total prescribed days, and coalesce turns an empty set
					// into 0.
					aQuery += "         SELECT CNO, SUM(TRDAY) AS TRDAY ";
					aQuery += "         FROM ( ";
					for (int i = aStartYear; i <= aEndYear; i++)
					{
						this.Query2(i, ref aQuery);
						if (i != aEndYear)
						{
							aQuery += "UNION ALL ";
						}
					}
					aQuery += "             ) AS BB ";
					aQuery += "         GROUP BY CNO ";
					aQuery += "     ) AS B ";

					aQuery += "UNION ALL ";
					// NUM 2 counts prescriptions, keyed by UDEPTG, GYOBUDATE and GYOBUNUM, that
					// carry an evaluated drug. CombineQuery1 uses it only as the denominator of
					// NUM 3 and NUM 4.
					aQuery += "SELECT 2 AS NUM, COUNT(*) AS DETAIL1, 0 AS DETAIL2 ";
					aQuery += "FROM ( ";
					for (int i = aStartYear; i <= aEndYear; i++)
					{
						// DISTINCT inside each year's select collapses the drug lines of one
						// prescription into a single row.
						aQuery				+= "SELECT DISTINCT UDEPTG, GYOBUDATE, GYOBUNUM ";
						this.Query3(i, ref aQuery);
						if (i != aEndYear)
						{
							aQuery += "UNION ALL ";
						}
					}
					aQuery += "     ) AS C1 ";

					aQuery += "UNION ALL ";
					aQuery += "SELECT 3 AS NUM, COUNT(*) AS DETAIL1, 0 AS DETAIL2 ";
					aQuery += "FROM ( ";
					aQuery += "       SELECT UDEPTG, GYOBUDATE, GYOBUNUM ";
					aQuery += "       FROM ( ";
					// Each prescription appears once per SUB class it holds. Two distinct drug
					// codes mapped to the same class form a group with COUNT greater than 1.
					aQuery += "              SELECT VV.UDEPTG, VV.GYOBUDATE, VV.GYOBUNUM, VV.SUB ";
					aQuery += "              FROM ( ";
					aQuery += "                      SELECT DISTINCT V.UDEPTG, V.GYOBUDATE, V.GYOBUNUM, V.CGC, E.SUB ";
					aQuery += "                      FROM ( ";
					for (int i = aStartYear; i <= aEndYear; i++)
					{
						// Query3_2 supplies only prescription keys and drug codes. The drug filter
						// and SUB class come from the joins below.
						this.Query3_2(i, ref aQuery);
						if (i != aEndYear)
						{
							aQuery += "                     UNION ALL ";
						}
					}
					aQuery += "                           ) AS V ";
					aQuery += "                         INNER JOIN YAKGALIB YG ";
					aQuery += "                            ON YG.CGCODE = V.CGC ";
					aQuery += "                         INNER JOIN EVALUATION E ";
					aQuery += "                            ON E.PART = 1 AND E.CINGCODE = LEFT(YG.CINGCODE,4) ";
					// LIKE is used by default and SIMILAR TO on PostgreSQL. Both are given the
					// same bracketed pattern used by every ITEM filter in this class.
					aQuery += "                       WHERE YG.ITEM " + (YSRConnect.UsingPostgreSql ? "SIMILAR TO" : "LIKE") + " '0[0,1,2,3,5,6,7,8,9]%' ";
					aQuery += "                  ) AS VV ";
					aQuery += "             GROUP BY VV.UDEPTG, VV.GYOBUDATE, VV.GYOBUNUM, VV.SUB ";
					// A prescription counts as duplicate when two or more distinct drug codes on
					// it fall in the same SUB class.
					aQuery += "             HAVING COUNT(*) > 1 ";
					aQuery += "         ) AS VVV ";
					aQuery += "     ) AS C2 ";

					aQuery += "UNION ALL ";
					aQuery += "SELECT 4 AS NUM, COUNT(*) AS DETAIL1, 0 AS DETAIL2 ";
					aQuery += "FROM ( ";
					for (int i = aStartYear; i <= aEndYear; i++)
					{
						aQuery				+= "SELECT UDEPTG, GYOBUDATE, GYOBUNUM ";
						// Query4 joins EVALUATION itself, so each row already carries SUB for the
						// HAVING below.
						this.Query4(i, ref aQuery);
						aQuery				+= "GROUP BY UDEPTG, GYOBUDATE, GYOBUNUM ";
						// More than 3 SUB classes on one prescription, which means 4 or more.
						aQuery				+= "HAVING COUNT(DISTINCT SUB) > 3 ";
						if (i != aEndYear)
						{
							aQuery += "UNION ALL ";
						}
					}
					aQuery += "     ) AS D ";

					aQuery += "UNION ALL ";
					aQuery += "SELECT 5 AS NUM, COUNT(CNO) AS DETAIL1, 0 AS DETAIL2 ";
					aQuery += "FROM ( ";
					for (int i = aStartYear; i <= aEndYear; i++)
					{
						// Query5 selects DISTINCT CNO here because m_SubQuery is empty. Each block
						// therefore counts patients with at least one listed exam code.
						this.Query5(i, ref aQuery, exam1);
						if (i != aEndYear)
						{
							// A plain UNION here removes patients who appear in more than one
							// year's view, so COUNT(CNO) counts distinct patients. The detail
							// queries use UNION ALL instead and keep every row.
							aQuery += "UNION ";
						}
					}
					aQuery += "     ) AS E ";

					aQuery += "UNION ALL ";
					aQuery += "SELECT 6 AS NUM, COUNT(CNO) AS DETAIL1, 0 AS DETAIL2 ";
					aQuery += "FROM ( ";
					for (int i = aStartYear; i <= aEndYear; i++)
					{
						this.Query5(i, ref aQuery, exam2);
						// GROUP BY CNO after the DISTINCT select changes no rows. The UNION still
						// deduplicates patients across years.
						aQuery				+= "GROUP BY CNO ";
						if (i != aEndYear)
						{
							aQuery += "UNION ";
						}
					}
					aQuery += "     ) AS F ";

					aQuery += "UNION ALL ";
					aQuery += "SELECT 7 AS NUM, COUNT(CNO) AS DETAIL1, 0 AS DETAIL2 ";
					aQuery += "FROM ( ";
					for (int i = aStartYear; i <= aEndYear; i++)
					{
						this.Query5(i, ref aQuery, exam3);
						if (i != aEndYear)
						{
							aQuery += "UNION ";
						}
					}
					aQuery += "     ) AS G ";
					// Required by CombineQuery1, which reads the rows by position.
					aQuery += "ORDER BY NUM ";

				}
				else if (m_SubQuery == "외래방문")
				{
					// One row per patient. Patient fields are wrapped in MIN because the query
					// groups by CNO only, and JRDAY counts the claim rows Query1 returns.
					aQuery				= "SELECT A.CNO AS CNO, MIN(P.PATIENT) AS PATIENT, GETSEXSTR(MIN(P.GENDER)) AS GENDER, ";
					aQuery				+= "GETYSRAGETOAGE(GetYsrAge(MIN(P.BIRTHDAY), GETDATE())) AS AGE, COUNT(A.CNO) AS JRDAY ";
					aQuery				+= "FROM ( ";
					for (int i = aStartYear; i <= aEndYear; i++)
					{
						this.Query1(i, ref aQuery);
						if (i != aEndYear)
						{
							aQuery += "UNION ALL ";
						}
					}
					aQuery				+= "     ) AS A ";
					aQuery				+= "   INNER JOIN PATIENT P ";
					aQuery				+= "         ON A.CNO = P.CNO ";
					// The PostgreSQL branch qualifies the grouping column as A.CNO; the other
					// branch uses the bare name.
					aQuery				+= YSRConnect.UsingPostgreSql ? "GROUP BY A.CNO " : "GROUP BY CNO ";
					// This is the same quarter rule as summary block NUM 0. The number of rows
					// listed therefore matches that block's numerator.
					aQuery				+= "HAVING COUNT(DISTINCT QT) >= " + aQTcnt.ToString() + " ";
					aQuery				+= "ORDER BY CNO ";

				}
				else if (m_SubQuery == "처방지속성")
				{
					aQuery				= "SELECT A.CNO AS CNO, MIN(P.PATIENT) AS PATIENT, GETSEXSTR(MIN(P.GENDER)) AS GENDER, ";
					aQuery				+= "GETYSRAGETOAGE(GetYsrAge(MIN(P.BIRTHDAY), GETDATE())) AS AGE, ";
					// TOTDAY is the constant EvaPeriod.Days on every row, so each patient is
					// measured against the full period length.
					aQuery				+= YSRConnect.UsingPostgreSql ? "      SUM(A.TRDAY) AS TRDAY, COUNT(A.CNO) AS JRDAY, " + EvaPeriod.Days.ToString() + " AS TOTDAY, " : "      SUM(TRDAY) AS TRDAY, COUNT(CNO) AS JRDAY, " + EvaPeriod.Days.ToString() + " AS TOTDAY, ";
					// PERCENT is prescribed days over period days times 100, rounded to two
					// places, with '%' appended. For example, 300 days over a 365-day period gives
					// 82.19%.
					aQuery				+= YSRConnect.UsingPostgreSql ? "      STRING(ROUND((cast(SUM(A.TRDAY) as DOUBLE)/cast(" + EvaPeriod.Days.ToString() + " as DOUBLE)*100), 2), '%') AS PERCENT " : "      STRING(ROUND((cast(TRDAY as DOUBLE)/cast(TOTDAY as DOUBLE)*100), 2), '%') AS PERCENT ";
					aQuery				+= "FROM ( ";
					for (int i = aStartYear; i <= aEndYear; i++)
					{
						this.Query2(i, ref aQuery);
						if (i != aEndYear)
						{
							aQuery += "UNION ALL ";
						}
					}
					aQuery				+= "     ) AS A ";
					aQuery				+= "   INNER JOIN PATIENT P ";
					aQuery				+= "         ON A.CNO = P.CNO ";
					aQuery				+= YSRConnect.UsingPostgreSql ? "GROUP BY A.CNO " : "GROUP BY CNO ";
					aQuery				+= "ORDER BY CNO ";

				}
				else if (m_SubQuery == "동일성분군처방지속률")
				{
					// One DetailQuery3 block per year, joined by UNION ALL. The final ORDER BY
					// applies to the whole union.
					for (int i = aStartYear; i <= aEndYear; i++)
					{
						this.DetailQuery3(i, ref aQuery);
						if (i != aEndYear)
						{
							aQuery += "UNION ALL ";
						}
					}
					aQuery			+= "ORDER BY YYMM, SERIAL, CNO ";
				}
				else if (m_SubQuery == "4성분군이상 처방율")
				{
					for (int i = aStartYear; i <= aEndYear; i++)
					{
						this.DetailQuery4(i, ref aQuery);
						if (i != aEndYear)
						{
							aQuery += "UNION ALL ";
						}
					}

					aQuery			+= "ORDER BY YYMM, SERIAL, CNO ";
				}
				else if (m_SubQuery == "당화혈색소검사 시행률")
				{
					// Because m_SubQuery is not empty, Query5 also selects YYYYMM, SERIAL, CGC and
					// CGNAME, giving one row per distinct exam line.
					aQuery			= "SELECT A.YYYYMM AS YYMM, A.SERIAL AS SERIAL, P.CNO AS CNO, P.PATIENT, GETSEXSTR(P.GENDER) AS GENDER, GETYSRAGETOAGE(GetYsrAge(P.BIRTHDAY, GETDATE())) AS AGE, ";
					// The name is cut after the code and one more character. For example, a
					// 10-character CGNAME with a 5-character CGC keeps its last 4 characters.
					aQuery			+= YSRConnect.UsingPostgreSql ? "      A.CGC AS CGCODE, RIGHT(A.CGNAME, LENGTH(A.CGNAME)-LENGTH(A.CGC)-1) AS CGNAME " : "      A.CGC AS CGCODE, RIGHT(A.CGNAME, LENGTH(A.CGNAME)-LENGTH(CGCODE)-1) AS CGNAME ";
					aQuery			+= "FROM ( ";
					
					// UNION ALL keeps each year's rows; the summary block uses UNION to count
					// distinct patients.
					for (int i = aStartYear; i <= aEndYear; i++)
					{
						this.Query5(i, ref aQuery, exam1);
						if (i != aEndYear)
						{
							aQuery += "UNION ALL ";
						}
					}
					aQuery			+= "     ) AS A ";
					aQuery			+= "    INNER JOIN PATIENT P ";
					aQuery			+= "         ON A.CNO = P.CNO ";
					aQuery			+= "ORDER BY YYMM, SERIAL, CNO ";
					
				}
				else if (m_SubQuery == "지질검사 시행률")
				{
					aQuery			= "SELECT A.YYYYMM AS YYMM, A.SERIAL AS SERIAL, P.CNO AS CNO, P.PATIENT, GETSEXSTR(P.GENDER) AS GENDER, GETYSRAGETOAGE(GetYsrAge(P.BIRTHDAY, GETDATE())) AS AGE, ";
					aQuery			+= YSRConnect.UsingPostgreSql ? "      A.CGC AS CGCODE, RIGHT(A.CGNAME, LENGTH(A.CGNAME)-LENGTH(A.CGC)-1) AS CGNAME " : "      A.CGC AS CGCODE, RIGHT(A.CGNAME, LENGTH(A.CGNAME)-LENGTH(CGCODE)-1) AS CGNAME ";
					aQuery			+= "FROM ( ";
					
					for (int i = aStartYear; i <= aEndYear; i++)
					{
						this.Query5(i, ref aQuery, exam2);
						if (i != aEndYear)
						{
							aQuery += "UNION ALL ";
						}
					}
					aQuery			+= "     ) AS A ";
					aQuery			+= "    INNER JOIN PATIENT P ";
					aQuery			+= "         ON A.CNO = P.CNO ";
					aQuery			+= "ORDER BY YYMM, SERIAL, CNO ";
					
				}
				else if (m_SubQuery == "안저검사 시행률")
				{
					aQuery			= "SELECT A.YYYYMM AS YYMM, A.SERIAL AS SERIAL, P.CNO AS CNO, P.PATIENT, GETSEXSTR(P.GENDER) AS GENDER, GETYSRAGETOAGE(GetYsrAge(P.BIRTHDAY, GETDATE())) AS AGE, ";
					aQuery			+= YSRConnect.UsingPostgreSql ? "      A.CGC AS CGCODE, RIGHT(A.CGNAME, LENGTH(A.CGNAME)-LENGTH(A.CGC)-1) AS CGNAME " : "      A.CGC AS CGCODE, RIGHT(A.CGNAME, LENGTH(A.CGNAME)-LENGTH(CGCODE)-1) AS CGNAME ";
					aQuery			+= "FROM ( ";
					
					for (int i = aStartYear; i <= aEndYear; i++)
					{
						this.Query5(i, ref aQuery, exam3);
						if (i != aEndYear)
						{
							aQuery += "UNION ALL ";
						}
					}
					aQuery			+= "     ) AS A ";
					aQuery			+= "    INNER JOIN PATIENT P ";
					aQuery			+= "         ON A.CNO = P.CNO ";
					aQuery			+= "ORDER BY YYMM, SERIAL, CNO ";
					
				}	
				
				// Both clears are needed before refilling, or rows from the previous load would
				// remain in the bound table.
				m_DataSet.Clear();					
				m_EvaluationDiaInfoList.DataTable.Clear();

				if (m_SubQuery == string.Empty)
				{
					// CombineQuery1 runs the query itself and adds the labelled rows, so no direct
					// fill happens for the summary.
					this.CombineQuery1(aQuery);
				}
				else
				{
					// A sub-query name containing "Empty" loads no rows. An unmatched name also
					// leaves aQuery null.
					if (!m_SubQuery.Contains("Empty"))
					{
						// Rows are appended into the list's own table, which the grid is bound to.
						YSRConnect.YSRExecuteFill(aQuery, m_EvaluationDiaInfoList.DataTable);
					}
				}

				// Column captions are set on the table before the Execute methods copy them to the
				// grid.
				if(m_EvaluationDiaInfoList.Count >= 0)
				{
					m_EvaluationDiaInfoList.SetColsCaption();
					return true;
				}
			}
			return false;
		}
		#endregion

		#region <private help method>
		/// <summary>
		/// JRMM is matched in two forms. A 3-digit value is treated as its first two digits minus
		/// 10. A value of 1 to 2 digits is compared directly. Only one bound is added, the start or
		/// the end, depending on IsStartMonth.
		/// </summary>
		private string GetDuration(bool IsStartMonth, string Month)
		{
			string Query								= string.Empty;
			Query										= @"AND ";
			if (IsStartMonth)
			{
				Query									+= "( ";
				Query									+= "((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) >= ";
				Query									+= UBString.QuotedStr(Month);
				Query									+= ") ) ";
				Query									+= "OR ";
				Query									+= "( (LENGTH(JRMM) < 3) AND (JRMM >= ";
				Query									+= UBString.QuotedStr(Month);
				Query									+= ")) ";
				Query									+= ") ";
			}
			else
			{
				Query									+= "( ";
				Query									+= "((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) <= ";
				Query									+= UBString.QuotedStr(Month);
				Query									+= ") ) ";
				Query									+= "OR ";
				Query									+= "( (LENGTH(JRMM) < 3) AND (JRMM <= ";
				Query									+= UBString.QuotedStr(Month);
				Query									+= ")) ";
				Query									+= ") ";
			}
			
			return Query;
		}

		/// <summary>
		/// Used when the period falls inside one year: it applies the start-month and end-month
		/// bounds together.
		/// </summary>
		private string GetSameYearDuration()
		{
			string Query								= string.Empty;
			Query										+= "AND ";
			// For StartDate in February and EndDate in May, only JRMM values from 2 to 5 pass. The
			// same 3-digit rule as GetDuration applies on both sides.
			Query										+= "((( ((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) >= ";
			Query										+= UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).Month));
			Query										+= ") ) ";
			Query										+= "OR ";
			Query										+= "( (LENGTH(JRMM) < 3) AND (JRMM >= ";
			Query										+= UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).Month));
			Query										+= ")) ";
			Query										+= ")) ";
			Query										+= "AND ";
			Query										+= "(( ((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) <= ";
			Query										+= UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.EndDate).Month));
			Query										+= ") ) ";
			Query										+= "OR ";
			Query										+= "( (LENGTH(JRMM) < 3) AND (JRMM <= ";
			Query										+= UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.EndDate).Month));
			Query										+= ")) ";
			Query										+= "))) ";

			return Query;
		}


		/// <summary>
		/// One year's select for the population query. DISTINCT on CNO, UDEPTG, JRMM and ONO yields
		/// one row per claim statement. The caller's HAVING COUNT(CNO) &gt;= 2 then counts
		/// statements across all years.
		/// </summary>
		private void CheckSCODE(int m_StartYear, ref string aQuery)
		{
			
			ViewName							= aPolyNum + "BMBHVIEW" + System.Convert.ToString(m_StartYear);

			aQuery								+= "SELECT DISTINCT CNO, UDEPTG, JRMM, ONO ";
			aQuery								+= "FROM " + ViewName + " " + ViewName + " ";
			// The text comparison takes codes from "E10" up to but not including "E15", so "E14"
			// passes but "E15" does not.
			aQuery								+= "WHERE SCODE >= " + UBString.QuotedStr("E10") + " AND SCODE < " + UBString.QuotedStr("E15") + " ";
			aQuery								+= "   AND ADMOPD = 1 ";

			// For a multi-year span, the first year is bounded by the start month and the last
			// year by the end month; middle years are taken whole.
			if (aStartYear < aEndYear)
			{
				if (m_StartYear == aStartYear)
				{
					aQuery						+= GetDuration(true, aStartMonth);
				}
				else if (m_StartYear == aEndYear)
				{
					aQuery						+= GetDuration(false, aEndMonth);
				}
			}
			else
			{
				aQuery						+= GetSameYearDuration();
			}
		}

		/// <summary>
		/// The drug lookback begins one year before StartDate, so years from StartDate.Year-1 to
		/// EndDate.Year are scanned. The StartDate-1yr month bounds the first year, the EndDate
		/// month bounds the last, and the years between are taken whole.
		/// </summary>
		private void CheckCGC(ref string aQuery)
		{
			// The date goes to a string and back so that its Year and Month can be read below. For
			// StartDate 2024-03-01, this gives 2023-03-01, and the 2023 view is bounded from month
			// 3.
			string StartDate					= Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).AddYears(-1));
			string EndDate						= Convert.ToString(Convert.ToDateTime(m_Condi.EndDate).AddMonths(0));
			int defStartYear					= Convert.ToDateTime(StartDate).Year;

			int defEndYear						= Convert.ToDateTime(EndDate).Year;

			// The range starts a year before StartDate. When EndDate is not before StartDate, at
			// least two yearly views are scanned, so the single-year form is not needed here.
			for (int i = defStartYear; i <= defEndYear; i++)
			{
				ViewName						= aPolyNum + "BMBHVIEW" + System.Convert.ToString(i);
		
				aQuery							+= "             SELECT DISTINCT CNO ";
				aQuery							+= "             FROM " + ViewName + " " + ViewName + " ";
				aQuery							+= "                 INNER JOIN YAKGALIB YG ";
				aQuery							+= "                     ON " + ViewName + ".CGC = YG.CGCODE ";
				
				aQuery							+= "             WHERE ADMOPD = 1 ";
				aQuery							+= "                 AND YG.ITEM " + (YSRConnect.UsingPostgreSql ? "SIMILAR TO " : "LIKE ") + @"'0[0,1,2,3,5,6,7,8,9]%' ";
				
				aQuery							+= "                 AND EXISTS ( ";
				// TOP 1 is used by default; PostgreSQL gets a trailing limit 1 instead. Either way
				// the EXISTS only tests for a matching EVALUATION row.
				if (YSRConnect.UsingPostgreSql)
					aQuery						+= "                             SELECT 'X' " ;
				else
					aQuery						+= "                             SELECT TOP 1 'X' " ;
				aQuery							+= "                               FROM EVALUATION E ";
				aQuery							+= "                               WHERE E.PART = 1 AND E.CINGCODE = LEFT(YG.CINGCODE, 4) ";
				if (YSRConnect.UsingPostgreSql)
					aQuery						+= "limit 1 " ;
				aQuery							+= "                            ) ";
			
				if (i < defEndYear)
				{
					if (i == defStartYear)
						aQuery					+= GetDuration(true, Convert.ToString(Convert.ToDateTime(StartDate).Month));
					// UNION also removes CNOs repeated across years. The list feeding the IN
					// clause therefore holds each patient once.
					aQuery                      += "     UNION ";
				}
				else
				{
					aQuery						+= GetDuration(false, Convert.ToString(Convert.ToDateTime(EndDate).Month));
				}
			}
		}


		/// <summary>
		/// One year's rows for the visit indicator: each qualifying outpatient claim of a listed
		/// patient, tagged with a year_quarter key.
		/// </summary>
		private void Query1(int m_StartYear, ref string aQuery)
		{
			
			ViewName							= aPolyNum + "BMBHVIEW" + System.Convert.ToString(m_StartYear);

			aQuery								+= "SELECT CNO, ";
			// Quarter keys carry the year, for example '2024_3', so the same quarter in different
			// years is counted separately against aQTcnt.
			aQuery								+= "       (CASE WHEN JRMM IN ( 1, 2, 3) THEN " + UBString.QuotedStr(Convert.ToString(m_StartYear)) + @"||'_1' ";
			aQuery								+= "             WHEN JRMM IN ( 4, 5, 6) THEN " + UBString.QuotedStr(Convert.ToString(m_StartYear)) + @"||'_2' ";
			aQuery								+= "             WHEN JRMM IN ( 7, 8, 9) THEN " + UBString.QuotedStr(Convert.ToString(m_StartYear)) + @"||'_3' ";
			aQuery								+= "             WHEN JRMM IN (10,11,12) THEN " + UBString.QuotedStr(Convert.ToString(m_StartYear)) + @"||'_4' ";
			aQuery								+= "       END ) AS QT ";
			aQuery								+= "FROM " + ViewName + " " + ViewName + " ";
			aQuery								+= "   INNER JOIN YAKGALIB YG ";
			aQuery								+= "       ON " + ViewName + ".CGC = YG.CGCODE ";
			// Restricts rows to the target population found by GetEvaPatientCNO.
			aQuery								+= "WHERE CNO IN ( " + aPatientCNO + " ) ";
			
			aQuery								+= "   AND SCODE >= " + UBString.QuotedStr("E10") + " AND SCODE < " + UBString.QuotedStr("E15") + " ";
			aQuery								+= "   AND ADMOPD = 1 ";
			aQuery								+= "   AND YG.ITEM " + (YSRConnect.UsingPostgreSql ? "SIMILAR TO " : "LIKE ") + @"'0[0,1,2,3,5,6,7,8,9]%' ";
			

			// Keeps only drug lines whose ingredient prefix is listed in EVALUATION PART 1.
			aQuery								+= "   AND EXISTS ( ";
			if (YSRConnect.UsingPostgreSql)
				aQuery                          += "                 SELECT 'X' " ;
			else
				aQuery                          += "                 SELECT TOP 1 'X' " ;
			aQuery								+= "                FROM EVALUATION E ";
			aQuery								+= "                WHERE E.PART = 1 AND E.CINGCODE = LEFT(YG.CINGCODE, 4) ";
			if (YSRConnect.UsingPostgreSql)
				aQuery                          += "limit 1 " ;
			aQuery								+= "              ) ";

			// For a multi-year span, middle years get no month bound, so all of their months are
			// included.
			if (aStartYear != aEndYear)
			{
				if (m_StartYear == aStartYear)
				{
					aQuery						+= GetDuration(true, aStartMonth);
				}
				else if (m_StartYear == aEndYear)
				{
					aQuery						+= GetDuration(false, aEndMonth);
				}
			}
			else
			{
				aQuery						+= GetSameYearDuration();
			}
			// Grouping by prescription and month gives one row per claim rather than one per drug
			// line, so COUNT(CNO) in the visit detail counts claims.
			aQuery								+= "GROUP BY CNO, UDEPTG, GYOBUDATE, GYOBUNUM, JRMM ";
		}

		


		/// <summary>
		/// One year's supply-day rows for the continuity indicator. The filters are the same as
		/// Query1, but the result is one row per prescription carrying its longest TRDAY.
		/// </summary>
		private void Query2(int m_StartYear, ref string aQuery)
		{
			ViewName							= aPolyNum + "BMBHVIEW" + System.Convert.ToString(m_StartYear);

			// MAX(TRDAY) per prescription (see the GROUP BY) takes the longest supply on a claim
			// rather than summing drug lines.
			aQuery								+= "SELECT CNO, MAX(TRDAY) AS TRDAY ";
			aQuery								+= "FROM " + ViewName + " " + ViewName + " ";
			aQuery								+= "   INNER JOIN YAKGALIB YG ";
			aQuery								+= "       ON " + ViewName + ".CGC = YG.CGCODE ";
			aQuery								+= "WHERE CNO IN ( " + aPatientCNO + " ) ";
			
			aQuery								+= "   AND SCODE >= " + UBString.QuotedStr("E10") + " AND SCODE < " + UBString.QuotedStr("E15") + " ";
			aQuery								+= "   AND ADMOPD = 1 ";
			aQuery								+= "   AND YG.ITEM " + (YSRConnect.UsingPostgreSql ? "SIMILAR TO " : "LIKE ") + @"'0[0,1,2,3,5,6,7,8,9]%' ";
		
			aQuery								+= "   AND EXISTS ( ";
			if (YSRConnect.UsingPostgreSql)
				aQuery                          += "                 SELECT 'X' " ;
			else
				aQuery                          += "                 SELECT TOP 1 'X' " ;
			aQuery								+= "                FROM EVALUATION E ";
			aQuery								+= "                WHERE E.PART = 1 AND E.CINGCODE = LEFT(YG.CINGCODE, 4) ";
			if (YSRConnect.UsingPostgreSql)
				aQuery                          += "limit 1 " ;
			aQuery								+= "              ) ";

			if (aStartYear != aEndYear)
			{
				if (m_StartYear == aStartYear)
				{
					aQuery						+= GetDuration(true, aStartMonth);
				}
				else if (m_StartYear == aEndYear)
				{
					aQuery						+= GetDuration(false, aEndMonth);
				}
			}
			else
			{
				aQuery						+= GetSameYearDuration();
			}
			aQuery								+= "GROUP BY CNO, GYOBUDATE, GYOBUNUM, UDEPTG ";
		}

		/// <summary>
		/// Produces the text from FROM onward only. The caller writes the SELECT list first, so a
		/// call must directly follow that text.
		/// </summary>
		private void Query3(int m_StartYear, ref string aQuery)
		{
			ViewName							= aPolyNum + "BMBHVIEW" + System.Convert.ToString(m_StartYear);
			
			aQuery								+= "FROM " + ViewName + " " + ViewName + " ";
			aQuery								+= "   INNER JOIN YAKGALIB YG ";
			aQuery								+= "       ON " + ViewName + ".CGC = YG.CGCODE ";
			aQuery								+= "WHERE CNO IN ( " + aPatientCNO + " ) ";
			
			aQuery								+= "  AND SCODE >= " + UBString.QuotedStr("E10") + " AND SCODE < " + UBString.QuotedStr("E15") + " ";
			aQuery								+= "  AND ADMOPD = 1 ";
			aQuery								+= "  AND YG.ITEM " + (YSRConnect.UsingPostgreSql ? "SIMILAR TO " : "LIKE ") + @"'0[0,1,2,3,5,6,7,8,9]%' ";
			

			aQuery								+= "  AND EXISTS ( ";
			if (YSRConnect.UsingPostgreSql)
				aQuery                          += "                 SELECT 'X' " ;
			else
				aQuery                          += "                 SELECT TOP 1 'X' " ;
			aQuery								+= "                FROM EVALUATION E ";
			aQuery								+= "                WHERE E.PART = 1 AND E.CINGCODE = LEFT(YG.CINGCODE, 4) ";
			if (YSRConnect.UsingPostgreSql)
				aQuery                          += "limit 1 " ;
			aQuery								+= "             ) ";

			if (aStartYear != aEndYear)
			{
				if (m_StartYear == aStartYear)
				{
					aQuery						+= GetDuration(true, aStartMonth);
				}
				else if (m_StartYear == aEndYear)
				{
					aQuery						+= GetDuration(false, aEndMonth);
				}
			}
			else
			{
				aQuery						+= GetSameYearDuration();
			}
		}

		
		/// <summary>
		/// Gives the distinct drug codes per prescription for listed patients, with no drug filter.
		/// Callers join YAKGALIB and EVALUATION around it to get the SUB class.
		/// </summary>
		private void Query3_2(int m_StartYear, ref string aQuery)
		{

			ViewName							= aPolyNum + "BMBHVIEW" + System.Convert.ToString(m_StartYear);
			
			aQuery								+= "SELECT DISTINCT UDEPTG, GYOBUDATE, GYOBUNUM, CGC ";
			aQuery								+= "FROM " + ViewName + " " + ViewName + " ";
			aQuery								+= "WHERE CNO IN (" + aPatientCNO + ") ";
			aQuery								+= "  AND SCODE >= " + UBString.QuotedStr("E10") + " AND SCODE < " + UBString.QuotedStr("E15") + " ";
			aQuery								+= "  AND ADMOPD = 1 ";
			

			if (aStartYear != aEndYear)
			{
				if (m_StartYear == aStartYear)
				{
					aQuery						+= GetDuration(true, aStartMonth);
				}
				else if (m_StartYear == aEndYear)
				{
					aQuery						+= GetDuration(false, aEndMonth);
				}
			}
			else
			{
				aQuery						+= GetSameYearDuration();
			}
		}

		/// <summary>
		/// A per-row listing of the prescriptions that the duplicate-class indicator counts. The
		/// inner part repeats the summary block NUM 3, so the two must be changed together.
		/// </summary>
		private void DetailQuery3(int m_StartYear, ref string aQuery)
		{
			ViewName	= aPolyNum + "BMBHVIEW" + System.Convert.ToString(m_StartYear);

			aQuery									+= "SELECT YYYYMM AS YYMM, SERIAL AS SERIAL, P.CNO AS CNO, MIN(P.PATIENT) AS PATIENT, ";
			aQuery									+= "       GETSEXSTR(MIN(P.GENDER)) AS GENDER, GETYSRAGETOAGE(GetYsrAge(MIN(BIRTHDAY), GETDATE())) AS AGE, ";
			aQuery									+= "       MIN(RIGHT(CGNAME, LENGTH(CGNAME)-LENGTH(CGC)-1)) AS CGNAME, MIN(H.CINGCODE) AS CINGCODE, CGC AS CGCODE, ";
			aQuery									+= "       MIN(TRDOSE) AS TRDOSE, MIN(TRCNT) AS TRCNT, MIN(TRDAY) AS TRDAY, ";
			// Returns one or two SUB values for the drug code. With two or more matches it shows
			// the min and max joined by a comma.
			aQuery									+= "       (SELECT CASE WHEN COUNT(E.SUB) >= 2 THEN STRING(CAST(MIN(E.SUB) AS VARCHAR), ',', CAST(MAX(E.SUB) AS VARCHAR)) ";
			aQuery									+= "                    ELSE CAST(MIN(E.SUB) AS VARCHAR) ";
			aQuery									+= "               END AS SUB ";
			aQuery									+= "        FROM YAKGALIB YG ";
			aQuery									+= "           INNER JOIN EVALUATION E ";
			aQuery									+= "               ON E.PART = 1 AND E.CINGCODE = LEFT(YG.CINGCODE,4) ";
			aQuery									+= "        WHERE YG.CGCODE = CGC ";
			aQuery									+= "        GROUP BY CGCODE ) AS SUB ";
			aQuery									+= "FROM ( ";
			aQuery									+= "        SELECT UDEPTG, GYOBUDATE, GYOBUNUM ";
			aQuery									+= "        FROM ( ";
			aQuery									+= "                SELECT VV.UDEPTG, VV.GYOBUDATE, VV.GYOBUNUM, VV.SUB ";
			aQuery									+= "                FROM ( ";
			aQuery									+= "                        SELECT DISTINCT V.UDEPTG, V.GYOBUDATE, V.GYOBUNUM, V.CGC, E.SUB ";
			aQuery									+= "                        FROM ( ";

			Query3_2(m_StartYear, ref aQuery);
			 
			aQuery									+= "                             ) AS V ";
			aQuery									+= "                            INNER JOIN YAKGALIB YG ";
			aQuery									+= "                               ON YG.CGCODE = V.CGC ";
			aQuery									+= "                            INNER JOIN EVALUATION E ";
			aQuery									+= "                               ON E.PART = 1 AND E.CINGCODE = LEFT(YG.CINGCODE, 4) ";
			aQuery									+= "                        WHERE YG.ITEM " + (YSRConnect.UsingPostgreSql ? "SIMILAR TO " : "LIKE ") + @"'0[0,1,2,3,5,6,7,8,9]%' ";
			aQuery									+= "                     ) AS VV ";
			aQuery									+= "                GROUP BY VV.UDEPTG, VV.GYOBUDATE, VV.GYOBUNUM, VV.SUB ";
			aQuery									+= "                HAVING COUNT(*) > 1 ";
			aQuery									+= "             ) AS VVV ";
			aQuery									+= "     ) AS G ";
			// Joining back to the year's view on the prescription key expands each flagged
			// prescription into its drug lines.
			aQuery									+= "   INNER JOIN " + ViewName + " AS " + ViewName + " ";
			aQuery									+= "      ON " + ViewName + ".UDEPTG = G.UDEPTG ";
			aQuery									+= "         AND " + ViewName + ".GYOBUDATE = G.GYOBUDATE ";
			aQuery									+= "         AND " + ViewName + ".GYOBUNUM = G.GYOBUNUM ";
			aQuery									+= "   INNER JOIN PATIENT P ";
			aQuery									+= "      ON P.CNO = " + ViewName + ".CNO ";
			// H keeps only drug codes whose ingredient prefix is listed in EVALUATION PART 1 and
			// supplies CINGCODE for display.
			aQuery									+= "   INNER JOIN ( ";
			aQuery									+= "                 SELECT YG.CGCODE, YG.CINGCODE ";
			aQuery									+= "                 FROM YAKGALIB YG ";
			aQuery									+= "                    INNER JOIN EVALUATION E ";
			aQuery									+= "                        ON E.PART = 1 AND E.CINGCODE = LEFT(YG.CINGCODE,4) ";
			aQuery									+= "              ) AS H ";
			aQuery									+= "      ON H.CGCODE = " + ViewName + ".CGC ";
			aQuery									+= "WHERE ADMOPD = 1 ";
			aQuery									+= "   AND (SCODE >= " + UBString.QuotedStr("E10") + " AND SCODE < " + UBString.QuotedStr("E15") + ") ";
			aQuery									+= YSRConnect.UsingPostgreSql ? "   AND P.CNO IN (" + aPatientCNO + ") " : "   AND CNO IN (" + aPatientCNO + ") ";

			if (aStartYear != aEndYear)
			{
				if (m_StartYear == aStartYear)
				{
					aQuery							+= GetDuration(true, aStartMonth);
				}
				else if (m_StartYear == aEndYear)
				{
					aQuery							+= GetDuration(false, aEndMonth);
				}		
			}
			else
			{
				aQuery							+= GetSameYearDuration(); 
			}
			// Grouping on the prescription key and drug code gives one row per drug line; the
			// other fields are picked with MIN.
			aQuery									+= YSRConnect.UsingPostgreSql ? "GROUP BY YYMM, SERIAL, P.CNO, CGC, G.UDEPTG, G.GYOBUDATE, G.GYOBUNUM " : "GROUP BY YYMM, SERIAL, CNO, CGC, G.UDEPTG, G.GYOBUDATE, G.GYOBUNUM ";
		}

		/// <summary>
		/// Produces the text from FROM onward, joined to EVALUATION so every row carries SUB. It
		/// has no patient-list condition, so rows are limited only by ADMOPD, diagnosis code and
		/// month.
		/// </summary>
		private void Query4(int m_StartYear, ref string aQuery)
		{
			ViewName							= aPolyNum + "BMBHVIEW" + System.Convert.ToString(m_StartYear);

			aQuery								+= "FROM " + ViewName + " " + ViewName + " ";
			aQuery								+= "  INNER JOIN YAKGALIB YG ";
			aQuery								+= "     ON " + ViewName + ".CGC = YG.CGCODE ";
			
			aQuery								+= "  INNER JOIN EVALUATION E ";
			aQuery								+= "     ON E.PART = 1 AND E.CINGCODE = LEFT(YG.CINGCODE, 4) ";
			
			aQuery								+= "WHERE ADMOPD = 1 ";
			
			aQuery								+= "  AND SCODE >= " + UBString.QuotedStr("E10") + " AND SCODE < " + UBString.QuotedStr("E15") + " ";
			
			if (aStartYear != aEndYear)
			{
				if (m_StartYear == aStartYear)
				{
					aQuery						+= GetDuration(true, aStartMonth);
				}
				else if (m_StartYear == aEndYear)
				{
					aQuery						+= GetDuration(false, aEndMonth);
				}		
			}
			else
			{
				aQuery						+= GetSameYearDuration(); 
			}
		}

		/// <summary>
		/// A per-row listing of the prescriptions counted in NUM 4. The inner part comes from
		/// Query4 plus the same GROUP BY and HAVING, so it stays in step with the summary.
		/// </summary>
		private void DetailQuery4(int m_StartYear, ref string aQuery)
		{
			ViewName	= aPolyNum + "BMBHVIEW" + System.Convert.ToString(m_StartYear);

			aQuery									+= "SELECT YYYYMM AS YYMM, SERIAL AS SERIAL, P.CNO AS CNO, MIN(P.PATIENT) AS PATIENT, ";
			aQuery									+= "       GETSEXSTR(MIN(P.GENDER)) AS GENDER, GETYSRAGETOAGE(GetYsrAge(MIN(BIRTHDAY), GETDATE())) AS AGE, ";
			aQuery									+= "       MIN(RIGHT(CGNAME, LENGTH(CGNAME)-LENGTH(CGC)-1)) AS CGNAME, MIN(H.CINGCODE) AS CINGCODE, CGC AS CGCODE, ";
			aQuery									+= "       MIN(TRDOSE) AS TRDOSE, MIN(TRCNT) AS TRCNT, MIN(TRDAY) AS TRDAY, ";
			aQuery									+= "       (SELECT CASE WHEN COUNT(E.SUB) >= 2 THEN STRING(CAST(MIN(E.SUB) AS VARCHAR), ',', CAST(MAX(E.SUB) AS VARCHAR)) ";
			aQuery									+= "                    ELSE CAST(MIN(E.SUB) AS VARCHAR) ";
			aQuery									+= "               END AS SUB ";
			aQuery									+= "        FROM YAKGALIB YG ";
			aQuery									+= "           INNER JOIN EVALUATION E ";
			aQuery									+= "               ON E.PART = 1 AND E.CINGCODE = LEFT(YG.CINGCODE,4) ";
			aQuery									+= "        WHERE YG.CGCODE = CGC ";
			aQuery									+= "        GROUP BY CGCODE ) AS SUB ";
			aQuery									+= "FROM ( ";
			aQuery									+= "        SELECT UDEPTG, GYOBUDATE, GYOBUNUM ";

			// Query4 supplies the FROM and WHERE for the inner prescription-key select written
			// just above.
			Query4(m_StartYear, ref aQuery);
 
			aQuery									+= "        GROUP BY UDEPTG, GYOBUDATE, GYOBUNUM ";
			aQuery									+= "        HAVING COUNT(DISTINCT SUB) > 3 ";
			aQuery									+= "     ) AS G ";
			aQuery									+= "   INNER JOIN " + ViewName + " AS " + ViewName + " ";
			aQuery									+= "      ON " + ViewName + ".UDEPTG = G.UDEPTG ";
			aQuery									+= "         AND " + ViewName + ".GYOBUDATE = G.GYOBUDATE ";
			aQuery									+= "         AND " + ViewName + ".GYOBUNUM = G.GYOBUNUM ";
			aQuery									+= "   INNER JOIN PATIENT P ";
			aQuery									+= "      ON P.CNO = " + ViewName + ".CNO ";
			aQuery									+= "   INNER JOIN ( ";
			aQuery									+= "                 SELECT YG.CGCODE, YG.CINGCODE ";
			aQuery									+= "                 FROM YAKGALIB YG ";
			aQuery									+= "                    INNER JOIN EVALUATION E ";
			aQuery									+= "                        ON E.PART = 1 AND E.CINGCODE = LEFT(YG.CINGCODE,4) ";
			// Unlike DetailQuery3's H, this H also applies the ITEM pattern.
			aQuery									+= "                 WHERE YG.ITEM " + (YSRConnect.UsingPostgreSql ? "SIMILAR TO " : "LIKE ") + @"'0[0,1,2,3,5,6,7,8,9]%' ";
			aQuery									+= "              ) AS H ";
			aQuery									+= "      ON H.CGCODE = " + ViewName + ".CGC ";
			aQuery									+= "WHERE ADMOPD = 1 ";
			aQuery									+= "   AND (SCODE >= " + UBString.QuotedStr("E10") + " AND SCODE < " + UBString.QuotedStr("E15") + ") ";
			aQuery									+= YSRConnect.UsingPostgreSql ? "   AND P.CNO IN (" + aPatientCNO + ") " : "   AND CNO IN (" + aPatientCNO + ") ";

			if (aStartYear != aEndYear)
			{
				if (m_StartYear == aStartYear)
				{
					aQuery							+= GetDuration(true, aStartMonth);
				}
				else if (m_StartYear == aEndYear)
				{
					aQuery							+= GetDuration(false, aEndMonth);
				}		
			}
			else
			{
				aQuery							+= GetSameYearDuration(); 
			}
			aQuery									+= YSRConnect.UsingPostgreSql ? "GROUP BY YYMM, SERIAL, P.CNO, CGC, G.UDEPTG, G.GYOBUDATE, G.GYOBUNUM " : "GROUP BY YYMM, SERIAL, CNO, CGC, G.UDEPTG, G.GYOBUDATE, G.GYOBUNUM ";
		}


		/// <summary>
		/// One year's select of exam-code rows for listed patients. It returns only CNO in summary
		/// mode, and adds month, serial, code and name in detail mode.
		/// </summary>
		private void Query5(int m_StartYear, ref string aQuery, string exam)
		{
			ViewName							= aPolyNum + "BMBHVIEW" + System.Convert.ToString(m_StartYear);

			aQuery								+= "SELECT DISTINCT CNO ";

			// Adding columns widens the DISTINCT, so a detail list gets one row per distinct exam
			// line rather than per patient.
			if (m_SubQuery != string.Empty)
			{
				aQuery							+= "   , YYYYMM, SERIAL, CGC, CGNAME ";
			}

			aQuery								+= "FROM " + ViewName + " " + ViewName + " ";
			aQuery								+= "WHERE CNO IN ( " + aPatientCNO + " ) ";
			
			aQuery								+= "  AND SCODE >= " + UBString.QuotedStr("E10") + " AND SCODE < " + UBString.QuotedStr("E15") + " ";
			
			if (aStartYear != aEndYear)
			{
				if (m_StartYear == aStartYear)
				{
					aQuery							+= GetDuration(true, aStartMonth);
				}
				else if (m_StartYear == aEndYear)
				{
					aQuery						+= GetDuration(false, aEndMonth);
				}		
			}
			else
			{
				aQuery								+= GetSameYearDuration(); 
			}
			// Matches the exam codes in the given list against the start of CGC.
			aQuery									+= "    AND SUBSTRING(CGC, 0, 6) IN (" + exam + ") ";
		}

		/// <summary>
		/// A variant of Query5 whose first year is the one before StartDate, bounded by that
		/// earlier date's month. When that year equals aEndYear, GetSameYearDuration is used
		/// instead.
		/// </summary>
		private void Query5_2(int m_StartYear, ref string aQuery, string exam)
		{
			string StartDate					= Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).AddYears(-1));
			int defStartYear					= Convert.ToDateTime(StartDate).Year;		

			ViewName							= aPolyNum + "BMBHVIEW" + System.Convert.ToString(m_StartYear);

			aQuery								+= "SELECT DISTINCT CNO ";

			if (m_SubQuery != string.Empty)
			{
				aQuery							+= "   , YYYYMM, SERIAL, CGC, CGNAME ";
			}

			aQuery								+= "FROM " + ViewName + " " + ViewName + " ";
			aQuery								+= "WHERE CNO IN ( " + aPatientCNO + " ) ";
			
			aQuery								+= "  AND SCODE >= " + UBString.QuotedStr("E10") + " AND SCODE < " + UBString.QuotedStr("E15") + " ";

			if (defStartYear != aEndYear)
			{
				if (m_StartYear == defStartYear)
				{
					aQuery						+= GetDuration(true, Convert.ToString(Convert.ToDateTime(StartDate).Month));
				}
				else if (m_StartYear == aEndYear)
				{

					aQuery						+= GetDuration(false, aEndMonth);
				}		
			}
			else
			{
				aQuery								+= GetSameYearDuration(); 
			}

			aQuery								+= "    AND SUBSTRING(CGC, 0, 6) IN (" + exam + ") ";
		}

		/// <summary>
		/// Rows of the summary query are matched by position, not by NUM: case i assumes row i is
		/// the indicator with NUM = i, which holds only because every block yields exactly one
		/// aggregate row and the query ends with ORDER BY NUM. Removing or reordering a block in
		/// LoadData shifts every indicator below it.
		/// </summary>
		private void CombineQuery1(string aQuery)
		{
			// DETAIL1 is each block's count. DETAIL2 is nonzero only in NUM 1, where it carries
			// the period length.
			DataTable aTable				= YSRConnect.YSRExecuteFill(aQuery, "DIA1");
			DataRow aRow					= null;
			DataRow aNewRow					= null;

			for (int i = 0; i < aTable.Rows.Count; i++)
			{
				aRow						= aTable.Rows[i];
				// A new row is created on every pass. The default case skips the Add, so unused
				// rows never reach the table.
				aNewRow						= m_EvaluationDiaInfoList.DataTable.NewRow();

				switch (i)
				{
					case 0:	// 치료지속성, 외래방문
						aNewRow[EvaluationDiaInfoList.DOMAIN.ColumnName]		= "치료지속성";
						aNewRow[EvaluationDiaInfoList.INDEXNAME.ColumnName]	= "외래방문";
						// A zero target population shows "-" instead of dividing by zero. The
						// numerator counts patients seen in at least aQTcnt distinct quarters.
						aNewRow[EvaluationDiaInfoList.INDEX.ColumnName]		= Convert.ToDouble(TotPACNT) == 0 ? "-" : 
							string.Format("{0: 0.00}%", Convert.ToDouble(aRow["DETAIL1"]) / Convert.ToDouble(TotPACNT) * 100);
						aNewRow[EvaluationDiaInfoList.DETAIL.ColumnName]		= string.Format("분기별 1회이상 방문자({0:##,##0}) / 대상환자수({1:##,##0}) * 100",
							Convert.ToInt32(aRow["DETAIL1"]), TotPACNT);
						aNewRow[EvaluationDiaInfoList.INFO.ColumnName]		= "높을수록 좋음";
						break;

					case 1:	// 치료지속성, 처방지속성
						aNewRow[EvaluationDiaInfoList.DOMAIN.ColumnName]		= "치료지속성";
						aNewRow[EvaluationDiaInfoList.INDEXNAME.ColumnName]	= "처방지속성";
						// DETAIL2 is the period length in days, so the denominator is days times
						// patients. Example: 18,000 prescribed days / (90 days * 250 patients) *
						// 100 = 80.00%.
						aNewRow[EvaluationDiaInfoList.INDEX.ColumnName]		= Convert.ToDouble(TotPACNT) == 0 ? "-" : 
							string.Format("{0: 0.00}%", Convert.ToDouble(aRow["DETAIL1"]) 
							/ (Convert.ToDouble(aRow["DETAIL2"]) * Convert.ToDouble(TotPACNT)) * 100);
						aNewRow[EvaluationDiaInfoList.DETAIL.ColumnName]		= string.Format("총처방일수({0:##,##0}) / (평가기간 전체일수({1:##,##0}) * 대상환자수({2:##,##0})) * 100",
							Convert.ToInt32(aRow["DETAIL1"]), Convert.ToInt32(aRow["DETAIL2"]), TotPACNT);
						aNewRow[EvaluationDiaInfoList.INFO.ColumnName]		= "높을수록 좋음";
						break;
				
					// Row 2 is never shown on its own; its count of prescriptions is the
					// denominator for both prescribing indicators. Example: 12 duplicate-class
					// prescriptions over 300 prescriptions gives 4.00%.
					case 3:	// 처방, 동일성분군처방지속률
						aNewRow[EvaluationDiaInfoList.DOMAIN.ColumnName]		= "처방";
						aNewRow[EvaluationDiaInfoList.INDEXNAME.ColumnName]	= "동일성분군처방지속률";
						// Row 2 is read by position as the denominator, so both prescribing
						// indicators depend on NUM 2 staying third in the result.
						aNewRow[EvaluationDiaInfoList.INDEX.ColumnName]		= Convert.ToDouble(aTable.Rows[2]["DETAIL1"]) == 0 ? "-" : 
							string.Format("{0: 0.00}%", Convert.ToDouble(aRow["DETAIL1"]) / Convert.ToDouble(aTable.Rows[2]["DETAIL1"]) * 100);
						aNewRow[EvaluationDiaInfoList.DETAIL.ColumnName]		= string.Format("동일성분군 내 중복처방전 건수({0:##,##0}) / 혈당강하제 처방전 건수({1:##,##0}) * 100",
							Convert.ToInt32(aRow["DETAIL1"]), Convert.ToInt32(aTable.Rows[2]["DETAIL1"]));
						aNewRow[EvaluationDiaInfoList.INFO.ColumnName]		= "낮을수록 좋음";
						break;
				
					case 4:	// 처방, 4성분군이상 처방율
						aNewRow[EvaluationDiaInfoList.DOMAIN.ColumnName]		= "처방";
						aNewRow[EvaluationDiaInfoList.INDEXNAME.ColumnName]	= "4성분군이상 처방율";
						aNewRow[EvaluationDiaInfoList.INDEX.ColumnName]		= Convert.ToDouble(aTable.Rows[2]["DETAIL1"]) == 0 ? "-" : 
							string.Format("{0: 0.00}%", Convert.ToDouble(aRow["DETAIL1"]) / Convert.ToDouble(aTable.Rows[2]["DETAIL1"]) * 100);
						aNewRow[EvaluationDiaInfoList.DETAIL.ColumnName]		= string.Format("4성분군이상 처방전 건수({0:##,##0}) / 혈당강하제 처방전 건수({1:##,##0}) * 100",
							Convert.ToInt32(aRow["DETAIL1"]), Convert.ToInt32(aTable.Rows[2]["DETAIL1"]));
						aNewRow[EvaluationDiaInfoList.INFO.ColumnName]		= "낮을수록 좋음";
						break;
				
					case 5:	// 검사, 당화혈색소검사 시행률
						aNewRow[EvaluationDiaInfoList.DOMAIN.ColumnName]		= "검사";
						aNewRow[EvaluationDiaInfoList.INDEXNAME.ColumnName]	= "당화혈색소검사 시행률";
						// The three exam indicators share one shape: patients with the exam code
						// over TotPACNT.
						aNewRow[EvaluationDiaInfoList.INDEX.ColumnName]		= Convert.ToDouble(TotPACNT) == 0 ? "-" : 
							string.Format("{0: 0.00}%", Convert.ToDouble(aRow["DETAIL1"]) / Convert.ToDouble(TotPACNT) * 100);
						aNewRow[EvaluationDiaInfoList.DETAIL.ColumnName]		= string.Format("당화혈색소 처방 발생환자({0:##,##0}) / 대상환자수({1:##,##0}) * 100",
							Convert.ToInt32(aRow["DETAIL1"]), TotPACNT);
						aNewRow[EvaluationDiaInfoList.INFO.ColumnName]		= "높을수록 좋음";
						break;
				
					case 6:	// 검사, 지질검사 시행률
						aNewRow[EvaluationDiaInfoList.DOMAIN.ColumnName]		= "검사";
						aNewRow[EvaluationDiaInfoList.INDEXNAME.ColumnName]	= "지질검사 시행률";
						aNewRow[EvaluationDiaInfoList.INDEX.ColumnName]		= Convert.ToDouble(TotPACNT) == 0 ? "-" : 
							string.Format("{0: 0.00}%", Convert.ToDouble(aRow["DETAIL1"]) / Convert.ToDouble(TotPACNT) * 100);
						aNewRow[EvaluationDiaInfoList.DETAIL.ColumnName]		= string.Format("지질검사 처방 발생환자({0:##,##0}) / 대상환자수({1:##,##0}) * 100",
							Convert.ToInt32(aRow["DETAIL1"]), TotPACNT);
						aNewRow[EvaluationDiaInfoList.INFO.ColumnName]		= "높을수록 좋음";
						break;
				
					case 7:	// 검사, 안저검사
						aNewRow[EvaluationDiaInfoList.DOMAIN.ColumnName]		= "검사";
						aNewRow[EvaluationDiaInfoList.INDEXNAME.ColumnName]	= "안저검사 시행률";
						aNewRow[EvaluationDiaInfoList.INDEX.ColumnName]		= Convert.ToDouble(TotPACNT) == 0 ? "-" : 
							string.Format("{0: 0.00}%", Convert.ToDouble(aRow["DETAIL1"]) / Convert.ToDouble(TotPACNT) * 100);
						aNewRow[EvaluationDiaInfoList.DETAIL.ColumnName]		= string.Format("안저검사 처방 발생환자({0:##,##0}) / 대상환자수({1:##,##0}) * 100",
							Convert.ToInt32(aRow["DETAIL1"]), TotPACNT);
						aNewRow[EvaluationDiaInfoList.INFO.ColumnName]		= "높을수록 좋음";
						break;

					// Any row index with no case, including row 2, adds no grid row.
					default:
						continue;
				}
				// Added rows appear in the bound grid in indicator order.
				m_EvaluationDiaInfoList.DataTable.Rows.Add(aNewRow);
			}
		}

		/// <summary>
		/// Counts the calendar quarters the period covers, first and last quarter included.
		/// Example: Feb 2023 to Nov 2024 gives quarters 1 and 4, so (4-1)+1 + (2024-2023)*4 = 8.
		/// </summary>
		private void GetQuarter()
		{
			// Ceiling(month / 3) gives the quarter. For example, May gives 5 / 3 = 1.67, which
			// rounds up to 2.
			int iStart								= Convert.ToInt32(Math.Ceiling(Convert.ToDouble(Convert.ToDateTime(m_Condi.StartDate).Month) / Convert.ToDouble(3)));
			int iEnd								= Convert.ToInt32(Math.Ceiling(Convert.ToDouble(Convert.ToDateTime(m_Condi.EndDate).Month) / Convert.ToDouble(3)));
		
			aQTcnt									= Convert.ToInt32((iEnd - iStart) + 1);
			if (aEndYear != aStartYear)
			{
				// Whole years add four quarters each. For November 2023 to February 2024: (1 - 4)
				// + 1 = -2, plus 4, gives 2.
				aQTcnt								+= (aEndYear - aStartYear) * 4;
			}
		}
		#endregion

		/// <summary>
		/// The per-year views must exist before any query that uses them. The range starts one year
		/// before aStartYear because CheckCGC looks back a year. Each view combines the BM and BH
		/// tables for that year, and the month is zero-padded into YYYYMM.
		/// </summary>
		private void CheckExistView()
		{
			string aQuery						= string.Empty;
			
			// Each year from aStartYear - 1 to aEndYear gets a view. Existing ones are left
			// unchanged.
			for (int i = aStartYear - 1; i <= aEndYear; i++)
			{
				// The existence check goes through YSRQueryCom.ExistsTablePublicationHistory with
				// the full prefixed view name.
				if (!YSRQueryCom.ExistsTablePublicationHistory(aPolyNum + "BMBHVIEW" + System.Convert.ToString(i)))
				{
					aQuery						= @"CREATE VIEW " + aPolyNum + "BMBHVIEW" + Convert.ToString(i) + " ";
					aQuery						+= "AS ( ";
					aQuery						+= "      SELECT 'BM' AS UDEPTG, NOR.JRMM AS JRMM, NOR.ONO, ";
					// STR pads the month to two characters, and REPLACE turns the padding space
					// into '0'. For example, JRMM 3 in 2024 becomes 202403.
					aQuery						+= @"STRING('" + Convert.ToString(i) + "', REPLACE(STR(NOR.JRMM, 2), ' ', '0')) AS YYYYMM, NOR.CNO, NOR.PATIENT, NOR.SERIAL, NOR.ADMOPD, ";
					aQuery						+= "             TR.CGC, TR.CGNAME,  TR.TRDOSE, TR.TRCNT, TR.TRDAY, TR.GYOBUDATE, TR.GYOBUNUM, DIS.SCODE, DIS.BNAME ";
					aQuery						+= "      FROM " + aPolyNum + "BMNOR" + Convert.ToString(i) + " AS NOR ";
					aQuery						+= "          LEFT OUTER JOIN " + aPolyNum + "BMDIS" + Convert.ToString(i) + " AS DIS ";
					// The LEFT joins keep statement rows that have no diagnosis or drug lines;
					// their SCODE and CGC are NULL, so SCODE and drug filters drop them.
					aQuery						+= "              ON NOR.JRMM = DIS.JRMM  AND NOR.ONO = DIS.ONO ";
					aQuery						+= "          LEFT OUTER JOIN " + aPolyNum + "BMTR" + Convert.ToString(i) + " AS TR ";
					aQuery						+= "              ON NOR.JRMM = TR.JRMM AND NOR.ONO = TR.ONO ";
					aQuery						+= "      UNION ALL ";
					aQuery						+= "      SELECT 'BH' AS UDEPTG, NOR.JRMM AS JRMM, NOR.ONO, ";
					aQuery						+= @"STRING('" + Convert.ToString(i) + "', REPLACE(STR(NOR.JRMM, 2), ' ', '0')) AS YYYYMM, NOR.CNO, NOR.PATIENT, NOR.SERIAL, NOR.ADMOPD, ";
					aQuery						+= "             TR.CGC, TR.CGNAME,  TR.TRDOSE, TR.TRCNT, TR.TRDAY, TR.GYOBUDATE, TR.GYOBUNUM, DIS.SCODE, DIS.BNAME ";
					aQuery						+= "      FROM " + aPolyNum + "BHNOR" + Convert.ToString(i) + " AS NOR ";
					aQuery						+= "          LEFT OUTER JOIN " + aPolyNum + "BHDIS" + Convert.ToString(i) + " AS DIS ";
					aQuery						+= "              ON NOR.JRMM = DIS.JRMM  AND NOR.ONO = DIS.ONO ";
					aQuery						+= "          LEFT OUTER JOIN " + aPolyNum + "BHTR" + Convert.ToString(i) + " AS TR ";
					aQuery						+= "              ON NOR.JRMM = TR.JRMM AND NOR.ONO = TR.ONO ";
					aQuery						+= "   ); ";
					// The CREATE VIEW and the commit are sent together as one batch through
					// YSRExecuteNonQuery.
					aQuery						+= "commit; ";

					YSRConnect.YSRExecuteNonQuery(aQuery);
				}
			}
		}
	}
}
