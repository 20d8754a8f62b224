/*
 * Loads rows for a date range into a JinryoMansungInfoList table and binds that table to a
 * C1FlexGrid. The constructor stores the condition, grid and extra filter, then calls
 * InitDataValue, which derives the INI path, creates the DataSet and table and prebuilds the date,
 * department and clinic SQL fragments. ExecuteLoad calls LoadData, which unions one SELECT per
 * year over year-suffixed tables and fills the table. ExecuteLoad then binds the grid, shows only
 * permitted columns and applies column widths from the INI file.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// JinryoMansungManager에 대한 요약 설명입니다.
	/// </summary>
	public class JinryoMansungManager
	{
		private JinryoMansungInfoList m_JinryoMansungInfoList = null;
		private DataSet m_DataSet = null;
		
		private string m_Filter = string.Empty;
		
		private C1FlexGrid m_Grid = null;
		private YSRStatSearchCondi m_Condi = null;
		
		private string m_IniFile = string.Empty;

		/// <summary>
		/// These year bounds come from the condition dates, and LoadData queries one set of year
		/// tables for each year between them, inclusive.
		/// </summary>
		private int aStartYear;
        private int aEndYear;
        private static string m_DataSetName = "MansungInfoSet";
        /// <summary>
        /// InitDataValue builds these SQL fragments once, and they are appended to every per-year
        /// SELECT.
        /// </summary>
        private string aSubCondi;
        private string aDuration;
        private string aUDept;

        public JinryoMansungManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;
            InitDataValue();
        }

		public JinryoMansungInfoList JinryoMansungInfoList
		{
			get
			{
				return m_JinryoMansungInfoList;
			}
		}
		
		public DataSet DataSet
		{
			get
			{
				return m_DataSet;
			}
		}
		
		private void InitDataValue()
		{
            // Drops the last folder of the startup path: for C:\App\Bin the last backslash is at
            // index 6, Remove keeps "C:\App\", and the INI path becomes
            // C:\App\windows\FStat_C.ini.
            int _SlashIndex = Application.StartupPath.LastIndexOf(@"\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(_SlashIndex + 1, Application.StartupPath.Length - _SlashIndex - 1);
            m_IniFile += "windows" + @"\" + "FStat_C.ini";

            m_DataSet = new DataSet(m_DataSetName);
            m_JinryoMansungInfoList = new JinryoMansungInfoList(m_DataSet, m_Condi, m_IniFile);

            // Convert.ToDateTime throws on text it cannot parse, so StartDate and EndDate must be
            // in a form it accepts.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear   = Convert.ToDateTime(m_Condi.EndDate).Year;

            aDuration =       "AND J.JSDATE >= "  + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration = aDuration + "AND J.JSDATE <= "  + UBString.QuotedStr(m_Condi.EndDate) + " ";

            // The enum's integer is shifted down by one before use, so if ConvEnumToInt returns 2
            // the filter becomes J.UDEPT = 1.
            if (m_Condi.UDept != enUDept.All)
                aUDept =      "AND J.UDEPT = "  + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            else
                aUDept = string.Empty;

            // For 진료과별, the visit's JINRYOSIL must be a PCID registered under the current user's
            // YOYANGNUM with SUBJECT equal to SubValue. The next two modes compare SubValue
            // directly with the room or doctor column, and any other Cli value adds no filter.
            if (m_Condi.Cli == enCli.진료과별)
            {
                aSubCondi =       "AND J.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi = aSubCondi + "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi = aSubCondi + "WHERE USERID = "    + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi = aSubCondi + "AND SUBJECT = "     + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
            }
            else if (m_Condi.Cli == enCli.진료실별)
                aSubCondi = "AND J.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
            else if (m_Condi.Cli == enCli.담당의별)
                aSubCondi = "AND J.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
            else
                aSubCondi = string.Empty;
		}
		
		/// <summary>
		/// On success this returns the filled table; when LoadData fails it returns a new empty
		/// DataTable and skips all grid setup.
		/// </summary>
		public DataTable ExecuteLoad()
		{
		    DataTable _DataTable    = new DataTable();
		    DataTable _ColAuth      = new DataTable();

			if(LoadData())
			{
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = this.JinryoMansungInfoList.DataTable.TableName;

				_DataTable    = this.JinryoMansungInfoList.DataTable;
                _ColAuth = YSRQueryCom.GetColumnAuth(m_Condi);

				if (_DataTable.Columns.Count > 0)
				{
					for (int i = 0; i < _DataTable.Columns.Count; i++)
					{
						DataColumn _Column = _DataTable.Columns[i];
						// Grid columns are addressed by the table column's position, and each one
						// starts read-only and hidden.
						m_Grid.Cols[i].AllowEditing = false;

						m_Grid.Cols[i].Caption = _Column.Caption;
						m_Grid.Cols[i].Visible = false;

						// Only these nine columns can be shown, and only when the column-authority
						// table has a row with AUTH "1" for that name.
						if (_Column.ColumnName == JinryoMansungInfoList.CNO.ColumnName   || 
                            _Column.ColumnName == JinryoMansungInfoList.PATIENT.ColumnName      || 
							_Column.ColumnName == JinryoMansungInfoList.PREGI.ColumnName    || 
                            _Column.ColumnName == JinryoMansungInfoList.JSDATE.ColumnName    || 
                            _Column.ColumnName == JinryoMansungInfoList.KNAME.ColumnName     || 
                            _Column.ColumnName == JinryoMansungInfoList.SCODE.ColumnName     || 
                            _Column.ColumnName == JinryoMansungInfoList.TEL.ColumnName       || 
                            _Column.ColumnName == JinryoMansungInfoList.TEL2.ColumnName      || 
                            _Column.ColumnName == JinryoMansungInfoList.ADDRESS.ColumnName)
						{
							for (int k = 0; k < _ColAuth.Rows.Count; k++)
							{
								DataRow _Row = _ColAuth.Rows[k];
								if (_Row["AUTH"].ToString() == "1" && 
									_Row["COL"].ToString()  == _Column.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}
				}

				string _DenseArr     = string.Empty;
				int    _Dense        = 0;
				StringBuilder _Temp    = new StringBuilder(512);

				// Widths come from a space-separated list under "<StatId>_WIDTH" in section
				// OneGrid, one number per column in table order. "NoData" marks a missing key.
				CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", _Temp, 512, m_IniFile);
				_DenseArr = _Temp.ToString();

				if (_DenseArr != "NoData" && _DenseArr.Trim() != "")
				{
					for(int i = 0; i < _DataTable.Columns.Count; i++)
					{
						try
						{
							// If a token is not numeric, Convert.ToInt32 throws before Remove
							// runs, so the catch leaves that column and every later one at its
							// current width.
							int _Index = _DenseArr.IndexOf(" ", 0, _DenseArr.Length);

							if (_Index != -1)
							{
								_Dense = Convert.ToInt32(_DenseArr.Substring(0, _Index));
								_DenseArr = _DenseArr.Remove(0, _Index).Trim();
							}
							else
							{
								// After the last number the string is no longer shortened, so that
								// number is reused: "80 120" over four columns gives 80, 120, 120,
								// 120.
								_Dense = Convert.ToInt32(_DenseArr);
							}

							m_Grid.Cols[i].Width = _Dense;
						}
						catch
						{
						}
					}
				}
			}
			
			return _DataTable;
		}
		
		/// <summary>
		/// Builds one SELECT per year over JSO, TRO and DISO tables suffixed with the year, joined
		/// by UNION ALL; for 2022 to 2023 it reads JSO2022 and JSO2023 in two branches. ORDER BY 1
		/// sorts the combined rows by CNO. If the start year is after the end year, the loop is
		/// skipped and the text is just "ORDER BY 1".
		/// </summary>
		private bool LoadData()
		{
			string _SelectSql = null;

			if (m_DataSet != null)
			{
                for (int i = aStartYear; i <= aEndYear; i++)
                {
                    _SelectSql += "SELECT P.CNO, P.PATIENT, ";
                    // With masking on, PREGI goes through the database function GetRegiMasking
                    // under the same alias, so the result column is still named PREGI.
                    _SelectSql += YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ";
                    _SelectSql += "J.JSDATE, D.KNAME, D.SCODE, P.TEL, PA.TEL2, P.ADDRESS ";
                    _SelectSql = _SelectSql + "FROM PATIENT P, PATIENT1 PA, JSO" + i.ToString() + " J, TRO" + i.ToString() + " T, DISO" + i.ToString() + " D ";
                    _SelectSql += "WHERE P.CNO = PA.CNO AND P.CNO = J.CNO AND J.WNO = T.WNO AND T.WNO = D.WNO ";
                    _SelectSql += "AND J.WNO = D.WNO AND T.CGCODE LIKE 'AH200%' AND D.ONO = 0 ";
                    // Limits doctors to users who share the current user's YOYANGNUM.
                    _SelectSql += "AND J.DOCTORUID IN(SELECT USERID FROM USERINFO ";
                    _SelectSql = _SelectSql + "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                    _SelectSql += aDuration;
                    _SelectSql += aSubCondi;
                    _SelectSql += aUDept;
                    // m_Filter is inserted verbatim just before the next UNION ALL or ORDER BY, so
                    // it must be a whole fragment with its own leading AND and trailing space.
                    _SelectSql += m_Filter;
                    if (i != aEndYear)
                        _SelectSql += "UNION ALL ";
                }

                _SelectSql += "ORDER BY 1 ";

				// Clearing first stops rows from an earlier call mixing with the new fill.
				m_DataSet.Clear();
				m_JinryoMansungInfoList.DataTable.Clear();
				
				YSRConnect.YSRExecuteFill(_SelectSql, m_JinryoMansungInfoList.DataTable);

				if (m_JinryoMansungInfoList.Count >= 0)
				{
				    m_JinryoMansungInfoList.SetColsCaption();
					return true;
				}
				else return false;
			}
			else return false;
		}
	}
}
