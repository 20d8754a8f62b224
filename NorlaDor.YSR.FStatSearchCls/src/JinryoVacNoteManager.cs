/*
 * Runs the vaccination-record search and shows the result in a C1FlexGrid. The constructor works
 * out the INI file path, creates the DataSet and its JinryoVacNoteInfoList table, and turns the
 * search condition into a date-range clause and an optional clause for department, room or doctor.
 * ExecuteLoad calls LoadData, which builds one SELECT per calendar year, joins them with UNION ALL
 * and fills the table. ExecuteLoad then binds the grid, shows only columns the user is authorised
 * for, and applies widths read from the INI file.
 */
using System;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	public class JinryoVacNoteManager
	{
		/// <summary>
		/// Created once in InitDataValue and reused; each load clears and refills its table.
		/// </summary>
		private JinryoVacNoteInfoList m_JinryoVacNoteInfoList = null;
		private DataSet               m_DataSet               = null;

		/// <summary>
		/// Extra SQL appended to every per-year WHERE clause exactly as given, after the date and
		/// sub-condition clauses.
		/// </summary>
		private string          m_Filter  = string.Empty;
		private static string          m_DataSetName = "VacNoteInfoSet";

		private C1FlexGrid      m_Grid    = null;
		private YSRStatSearchCondi m_Condi    = null;
		/// <summary>
		/// Calendar years of the condition's start and end dates; they bound the per-year loop in
		/// LoadData.
		/// </summary>
		private int             aStartYear;
		private int             aEndYear;
		private string          aDuration;
		private string          aSubCondi;

		private string m_IniFile = string.Empty;

		/// <summary>
		/// The condition must already hold valid StartDate and EndDate strings, because
		/// InitDataValue converts them to dates here.
		/// </summary>
		public JinryoVacNoteManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_Filter = aFilter;

			InitDataValue();
		}

		public JinryoVacNoteInfoList JinryoVacNoteInfoList
		{
			get
			{
				return m_JinryoVacNoteInfoList;
			}
		}

		public DataSet DataSet
		{
			get
			{
				return m_DataSet;
			}
		}

		/// <summary>
		/// Works out the INI path, creates the data objects, then precomputes the SQL fragments
		/// that LoadData appends to each per-year query.
		/// </summary>
		private void InitDataValue()
		{
			int idx;

			// INI파일 위치
			idx = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
			// Drops the last folder of the startup path. For example, "C:\App\bin" has its last
			// backslash at index 6, so Remove(7, 3) leaves "C:\App\", and the INI path becomes
			// "C:\App\windows\FStat_C.ini".
			m_IniFile = Application.StartupPath.Remove(idx + 1, Application.StartupPath.Length - idx - 1);
			m_IniFile += "windows\\FStat_C.ini";

			m_DataSet = new DataSet(m_DataSetName);
			m_JinryoVacNoteInfoList = new JinryoVacNoteInfoList(m_DataSet, m_Condi, m_IniFile);

			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

			// Both bounds are inclusive and go through UBString.QuotedStr, so this clause is
			// applied in addition to the per-year filter.
			aDuration = " AND V.VDATE >= " + UBString.QuotedStr(m_Condi.StartDate);
			aDuration = aDuration + " AND V.VDATE <= " + UBString.QuotedStr(m_Condi.EndDate);

			if (m_Condi.Cli == enCli.진료과별 )
			{
				// With PostgreSQL the department is computed from the outpatient or admission
				// subject; otherwise the column name JINRYOSIL is used.
				aSubCondi = "AND  " + (YSRConnect.UsingPostgreSql ? "GetSubjectToHan(coalesce(JO.SUBJECT, ADM.SUBJECT)) " : "JINRYOSIL ");

				if (m_Condi.SubValue != "")
				{
					aSubCondi = aSubCondi + " = GetSubjectToHan(" + UBString.QuotedStr(m_Condi.SubValue) + ") ";
				}
				else
				{
					aSubCondi += " = '' ";
				}

				// Further limits rows to rooms whose PCINFO entry shares the user's YOYANGNUM and
				// has the chosen subject.
				aSubCondi += "AND  REALJINRYOSIL IN ( ";
				aSubCondi += "     SELECT PCID FROM PCINFO PI ";
				aSubCondi += "     INNER JOIN USERINFO UI ";
				aSubCondi += "     ON PI.YOYANGNUM = UI.YOYANGNUM";
				aSubCondi = aSubCondi + "     WHERE UI.USERID = " + UBString.QuotedStr(m_Condi.UserId);
				aSubCondi = aSubCondi + "   AND PI.SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ") ";
			}
			else if (m_Condi.Cli == enCli.진료실별)
			{
				aSubCondi = "AND REALJINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else if (m_Condi.Cli == enCli.담당의별)
			{
				aSubCondi = "AND " + (YSRConnect.UsingPostgreSql ? "coalesce(JO.DOCTORUID, ADM.DOCTORUID)" : "DOCTORUID") + " = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else
			{
				// Any other grouping adds no extra filter.
				aSubCondi = string.Empty;
			}
		}

		/// <summary>
		/// Returns the filled table, or a new empty table if LoadData reports failure, in which
		/// case the grid is left unchanged.
		/// </summary>
		public DataTable ExecuteLoad()
		{
			DataTable table = new DataTable();
			DataTable dtAuth;

			if (LoadData())
			{
				// Binding by DataMember name makes the grid show the JinryoVacNoteInfoList table;
				// grid column i is then treated as table column i.
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = m_JinryoVacNoteInfoList.DataTable.TableName;
				
				table = m_JinryoVacNoteInfoList.DataTable;
				dtAuth = YSRQueryCom.GetColumnAuth(m_Condi);

				if ( table.Columns.Count > 0 )
				{
					for (int i = 0; i < table.Columns.Count; i++)
					{
						DataColumn dc = table.Columns[i];

						// Every column starts hidden and read-only. It is shown only if it is one
						// of the thirteen known columns and the authority table has a row with
						// AUTH "1" and COL equal to its name.
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = dc.Caption;
						m_Grid.Cols[i].Visible = false;

						if (dc.ColumnName == JinryoVacNoteInfoList.ADDRESS.ColumnName
							| dc.ColumnName == JinryoVacNoteInfoList.CHASU.ColumnName
							| dc.ColumnName == JinryoVacNoteInfoList.FATHER.ColumnName
							| dc.ColumnName == JinryoVacNoteInfoList.LOTNO.ColumnName
							| dc.ColumnName == JinryoVacNoteInfoList.PATIENT.ColumnName
							| dc.ColumnName == JinryoVacNoteInfoList.PREGI.ColumnName
							| dc.ColumnName == JinryoVacNoteInfoList.SITE.ColumnName
							| dc.ColumnName == JinryoVacNoteInfoList.TEL.ColumnName
							| dc.ColumnName == JinryoVacNoteInfoList.VDATE.ColumnName
							| dc.ColumnName == JinryoVacNoteInfoList.VNAME.ColumnName
							| dc.ColumnName == JinryoVacNoteInfoList.YNAME.ColumnName
                            | dc.ColumnName == JinryoVacNoteInfoList.TEL2.ColumnName
                            | dc.ColumnName == JinryoVacNoteInfoList.JINRYOSIL.ColumnName)
						{
							for (int j = 0; j < dtAuth.Rows.Count; j++)
							{
								DataRow dr = dtAuth.Rows[j];

								if (dr["AUTH"].ToString() == "1" && dr["COL"].ToString()== dc.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}
				}

				string   wbuf=string.Empty;
				int      pos, width;
				System.Text.StringBuilder ibuf = new System.Text.StringBuilder(512);
				
				pos = width = 0;
				// "NoData" is the default, so a missing key and an empty value both leave the grid
				// widths as they are.
				CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId + "_WIDTH", "NoData", ibuf, 512, m_IniFile);
				wbuf = ibuf.ToString();

				if (wbuf != "NoData" && wbuf.Trim() != "")
				{
					for (int i = 0; i < table.Columns.Count; i++)
					{
						// Takes widths from the space-separated list in column order. Once the
						// last token is reached the text is no longer shortened, so "120 80" on
						// three columns gives 120, 80, 80. A token that cannot be parsed leaves
						// that column's width unchanged.
						try
						{
							pos = wbuf.IndexOf(" ", 0, wbuf.Length);

							if (pos != -1)
							{
								width = Convert.ToInt32(wbuf.Substring(0, pos));
								wbuf = wbuf.Remove(0, pos);
								wbuf = wbuf.Trim();
							}
							else
							{
								width = Convert.ToInt32(wbuf);
							}

							m_Grid.Cols[i].Width = width;
						}
						catch
						{
						}
					}
				}
			}

			return table;
		}		

		/// <summary>
		/// Builds and runs the query, then sets the captions. It returns false only when there is
		/// no DataSet.
		/// </summary>
		private bool LoadData()
		{
			string sqlbuf = null;

			if (m_DataSet != null)
			{
				// Outpatient data sits in tables named by year, so each year from start to end
				// gets its own SELECT. For example, 2022 to 2023 queries JSO2022/TRO2022 and then
				// JSO2023/TRO2023.
				for (int i = aStartYear; i <= aEndYear; i++)
				{
					sqlbuf += "SELECT V.VDATE, P.PATIENT, ";
					// When masking is enabled, the PREGI value goes through the database function
					// GetRegiMasking instead of being selected raw.
					sqlbuf += YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ";
					sqlbuf += "       P.ADDRESS, P.FATHER,  P.TEL, V.VNAME, J.YNAME, V.CHASU, J.LOTNO, P1.TEL2, ";
					// Turns the numeric injection-site codes 0–7 into text labels; any other code
					// gives NULL, because the CASE has no ELSE.
					sqlbuf += "      (CASE V.SITE ";
					sqlbuf += "         WHEN 0 THEN '팔 왼쪽' ";
					sqlbuf += "         WHEN 1 THEN '팔 오른쪽' ";
					sqlbuf += "         WHEN 2 THEN '다리 왼쪽' ";
					sqlbuf += "         WHEN 3 THEN '다리 오른쪽' ";
					sqlbuf += "         WHEN 4 THEN '삼각근' ";
					sqlbuf += "         WHEN 5 THEN '경구' ";
					sqlbuf += "         WHEN 6 THEN '기타' ";
					sqlbuf += "	        WHEN 7 THEN '비강' ";
					sqlbuf += "       END) AS SITE, ";
					sqlbuf += "       GetSubjectToHan(coalesce(JO.SUBJECT, ADM.SUBJECT)) AS JINRYOSIL, ";
					sqlbuf += "       (coalesce(JO.DOCTORUID, adm.DOCTORUID)) AS DOCTORUID, ";
					sqlbuf += "       REALJINRYOSIL ";
					sqlbuf += "FROM VACCINE V JOIN PATIENT P ON V.CNO = P.CNO ";
					sqlbuf += "INNER JOIN PATIENT1 P1 ON P1.CNO = P.CNO ";
					sqlbuf += "LEFT JOIN JUSADOSE J ON V.CNO = J.CNO AND V.VCODE = J.VCODE AND J.CHASU = V.CHASU ";
					sqlbuf += "LEFT JOIN  (";
					sqlbuf += "     SELECT CNO, JSDATE, KNAME, SUBJECT, DOCTORUID, JINRYOSIL AS REALJINRYOSIL ";
					sqlbuf = sqlbuf + "     FROM JSO" + i.ToString() + " JSO ";
					sqlbuf = sqlbuf + "     INNER JOIN TRO" + i.ToString() + " TRO ON JSO.WNO = TRO.WNO GROUP BY CNO, JSDATE, KNAME, SUBJECT, DOCTORUID, REALJINRYOSIL) JO ";
					// The outpatient row is matched on patient, vaccination date and product name,
					// so a vaccination with no matching visit still appears, just without
					// department or doctor.
					sqlbuf += "ON JO.CNO = V.CNO AND V.VDATE = JO.JSDATE AND JO.KNAME = J.YNAME ";
					// An admission with no discharge date is treated as open-ended by substituting
					// a far-future date.
					sqlbuf += "LEFT JOIN ADM ON ADM.CNO = V.CNO AND (V.VDATE BETWEEN ADM.IWDATE AND DATE(coalesce(ADM.TWDATE, '9999-12-12'))) ";
					sqlbuf = sqlbuf + "WHERE YEAR(V.VDATE) =" + i.ToString();
					sqlbuf += aDuration;
					sqlbuf += aSubCondi;
					sqlbuf += m_Filter;

					// No UNION ALL after the last year, so ORDER BY 1 (VDATE) sorts the combined
					// rows of every year.
					if (i < aEndYear)
						sqlbuf += "UNION ALL ";
				}
				
				sqlbuf += "ORDER BY 1 ";

				// Removes the rows left by any previous load before refilling.
				m_DataSet.Clear();
				m_JinryoVacNoteInfoList.DataTable.Clear();

				YSRConnect.YSRExecuteFill(sqlbuf, m_JinryoVacNoteInfoList.DataTable);

				if (m_JinryoVacNoteInfoList.Count >= 0)
				{
					// Captions are set again after every fill, so the grid headers always come
					// from SetColsCaption.
					m_JinryoVacNoteInfoList.SetColsCaption();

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
