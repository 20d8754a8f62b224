/*
 * Builds and describes the DataTable named "PATIENT" that holds vaccination-record search results,
 * one column per static UBColumnInfo descriptor. The first constructor creates the table inside a
 * DataSet and picks its columns from a space-separated list read from the INI file, keyed by the
 * search condition's StatId. The other two constructors only wrap a table that is already in a
 * DataSet. SetColsCaption runs after rows are filled and gives each column its display caption.
 * IsExistRowValue scans the filled rows for a trimmed string match.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// Column layout, captions and a row lookup for one table; the DataTable itself is held in the
	/// inherited m_DataTable.
	/// </summary>
	public class JinryoVacNoteInfoList : UBDataTableInfo
	{
		/// <summary>
		/// Used both as the name of a newly created table and as the name an existing table must
		/// have before the other constructors will wrap it.
		/// </summary>
		public static string TableName = "PATIENT";
		/// <summary>
		/// Each descriptor's ColumnName is matched against INI tokens, caption cases and grid
		/// visibility checks, and its DataType string is resolved through Type.GetType when the
		/// column is added.
		/// </summary>
		public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
		public static UBColumnInfo PREGI = new UBColumnInfo("PREGI", "System.String", true);
		public static UBColumnInfo TEL = new UBColumnInfo("TEL", "System.String", true);
		public static UBColumnInfo FATHER = new UBColumnInfo("FATHER", "System.String", true);
		public static UBColumnInfo ADDRESS = new UBColumnInfo("ADDRESS", "System.String", true);
		public static UBColumnInfo VNAME = new UBColumnInfo("VNAME", "System.String", true);
		public static UBColumnInfo YNAME = new UBColumnInfo("YNAME", "System.String", true);
		public static UBColumnInfo CHASU = new UBColumnInfo("CHASU", "System.String", true);
		public static UBColumnInfo LOTNO = new UBColumnInfo("LOTNO", "System.String", true);
		public static UBColumnInfo VDATE = new UBColumnInfo("VDATE", "System.DateTime", true);
		public static UBColumnInfo SITE = new UBColumnInfo("SITE", "System.String", true);
		public static UBColumnInfo TEL2 = new UBColumnInfo("TEL2", "System.String", true);
		public static UBColumnInfo JINRYOSIL = new UBColumnInfo("JINRYOSIL", "System.String", true);

		/// <summary>
		/// Supplies StatId, which SetColInfo uses to build the INI key, so it must not be null when
		/// the first constructor is given a DataSet.
		/// </summary>
		private YSRStatSearchCondi m_Condi = null;
		private string             m_IniFile = string.Empty;

		/// <summary>
		/// Creates a new empty table, adds it to the DataSet and then builds its columns; with a
		/// null DataSet nothing is created and no columns are added.
		/// </summary>
		public JinryoVacNoteInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;
			
			if (aDataSet != null)
			{
				m_DataTable = new DataTable(JinryoVacNoteInfoList.TableName);
				aDataSet.Tables.Add(m_DataTable);

				if (m_DataTable != null)
				{
					SetColInfo();
				}
			}
		}

		/// <summary>
		/// Wraps an existing table by position, and only if that table is named "PATIENT";
		/// otherwise no table is assigned here and no columns are built.
		/// </summary>
		public JinryoVacNoteInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet != null && aDataSet.Tables[aIndex].TableName == JinryoVacNoteInfoList.TableName)
			{
				m_DataTable = aDataSet.Tables[aIndex];
			}
		}

		/// <summary>
		/// Same as the index overload, but finds the existing table by name.
		/// </summary>
		public JinryoVacNoteInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet != null && aDataSet.Tables[aTableName].TableName == JinryoVacNoteInfoList.TableName)
			{
				m_DataTable = aDataSet.Tables[aTableName];
			}
		}
			
		/// <summary>
		/// Reads "&lt;StatId&gt;_POSITION" from section "OneGrid" and adds one column per
		/// recognised token, in the order given. For example, "VDATE PATIENT  TEL" adds VDATE,
		/// PATIENT and TEL in that order. If the key is missing or empty, every column is added in
		/// declaration order instead.
		/// </summary>
		private void SetColInfo()
		{
			StringBuilder ibuf = new StringBuilder(512);
			string pos = string.Empty;
			string tmp = string.Empty;
			int    i = -1;
			bool   ini = false;

			// The default is the empty string, so a missing key ends up on the fallback path
			// below; values longer than the 512-character buffer are truncated.
			CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId + "_POSITION", "", ibuf, 512, m_IniFile);
			pos = ibuf.ToString();

			while (pos != "")
			{
				// Splits off the next token at the first space. Trim removes any run of extra
				// spaces, so "A  B" still gives the tokens "A" and "B".
				i = pos.IndexOf(" ", 0, pos.Length);

				if (i != -1)
				{
					tmp = pos.Substring(0, i);
					pos = pos.Remove(0, i).Trim();
				}
				else
				{
					tmp = pos;
					pos = "";
				}

				// Matching is exact and case-sensitive. A token that names no descriptor adds
				// nothing, and a repeated token would make Columns.Add throw because the column
				// already exists.
				if (JinryoVacNoteInfoList.PATIENT.ColumnName == tmp)
				{
					m_DataTable.Columns.Add(JinryoVacNoteInfoList.PATIENT.ColumnName, Type.GetType(JinryoVacNoteInfoList.PATIENT.DataType));
				}
				else if (JinryoVacNoteInfoList.PREGI.ColumnName == tmp)
				{
					m_DataTable.Columns.Add(JinryoVacNoteInfoList.PREGI.ColumnName, Type.GetType(JinryoVacNoteInfoList.PREGI.DataType));
				}
				else if (JinryoVacNoteInfoList.TEL.ColumnName == tmp)
				{
					m_DataTable.Columns.Add(JinryoVacNoteInfoList.TEL.ColumnName, Type.GetType(JinryoVacNoteInfoList.TEL.DataType));
				}
				else if (JinryoVacNoteInfoList.FATHER.ColumnName == tmp)
				{
					m_DataTable.Columns.Add(JinryoVacNoteInfoList.FATHER.ColumnName, Type.GetType(JinryoVacNoteInfoList.FATHER.DataType));
				}
				else if (JinryoVacNoteInfoList.ADDRESS.ColumnName == tmp)
				{
					m_DataTable.Columns.Add(JinryoVacNoteInfoList.ADDRESS.ColumnName, Type.GetType(JinryoVacNoteInfoList.ADDRESS.DataType));
				}
				else if (JinryoVacNoteInfoList.VNAME.ColumnName == tmp)
				{
					m_DataTable.Columns.Add(JinryoVacNoteInfoList.VNAME.ColumnName, Type.GetType(JinryoVacNoteInfoList.VNAME.DataType));
				}
				else if (JinryoVacNoteInfoList.YNAME.ColumnName == tmp)
				{
					m_DataTable.Columns.Add(JinryoVacNoteInfoList.YNAME.ColumnName, Type.GetType(JinryoVacNoteInfoList.YNAME.DataType));
				}
				else if (JinryoVacNoteInfoList.CHASU.ColumnName == tmp)
				{
					m_DataTable.Columns.Add(JinryoVacNoteInfoList.CHASU.ColumnName, Type.GetType(JinryoVacNoteInfoList.CHASU.DataType));
				}
				else if (JinryoVacNoteInfoList.LOTNO.ColumnName == tmp)
				{
					m_DataTable.Columns.Add(JinryoVacNoteInfoList.LOTNO.ColumnName, Type.GetType(JinryoVacNoteInfoList.LOTNO.DataType));
				}
				else if (JinryoVacNoteInfoList.VDATE.ColumnName == tmp)
				{
					m_DataTable.Columns.Add(JinryoVacNoteInfoList.VDATE.ColumnName, Type.GetType(JinryoVacNoteInfoList.VDATE.DataType));
				}
				else if (JinryoVacNoteInfoList.SITE.ColumnName == tmp)
				{
					m_DataTable.Columns.Add(JinryoVacNoteInfoList.SITE.ColumnName, Type.GetType(JinryoVacNoteInfoList.SITE.DataType));
				}
				else if (JinryoVacNoteInfoList.TEL2.ColumnName == tmp)
				{
					m_DataTable.Columns.Add(JinryoVacNoteInfoList.TEL2.ColumnName, Type.GetType(JinryoVacNoteInfoList.TEL2.DataType));
				}
				else if (JinryoVacNoteInfoList.JINRYOSIL.ColumnName == tmp)
				{
					m_DataTable.Columns.Add(JinryoVacNoteInfoList.JINRYOSIL.ColumnName, Type.GetType(JinryoVacNoteInfoList.JINRYOSIL.DataType));
				}

				// Set as soon as any position text was read, even if none of its tokens matched,
				// so the default column set below is skipped in that case.
				ini = true;
			}

			// Fallback when no position list is configured: all thirteen columns, in declaration
			// order.
			if (!ini)
			{
                m_DataTable.Columns.Add(JinryoVacNoteInfoList.PATIENT.ColumnName, Type.GetType(JinryoVacNoteInfoList.PATIENT.DataType));
                m_DataTable.Columns.Add(JinryoVacNoteInfoList.PREGI.ColumnName, Type.GetType(JinryoVacNoteInfoList.PREGI.DataType));
                m_DataTable.Columns.Add(JinryoVacNoteInfoList.TEL.ColumnName, Type.GetType(JinryoVacNoteInfoList.TEL.DataType));
                m_DataTable.Columns.Add(JinryoVacNoteInfoList.FATHER.ColumnName, Type.GetType(JinryoVacNoteInfoList.FATHER.DataType));
                m_DataTable.Columns.Add(JinryoVacNoteInfoList.ADDRESS.ColumnName, Type.GetType(JinryoVacNoteInfoList.ADDRESS.DataType));
                m_DataTable.Columns.Add(JinryoVacNoteInfoList.VNAME.ColumnName, Type.GetType(JinryoVacNoteInfoList.VNAME.DataType));
                m_DataTable.Columns.Add(JinryoVacNoteInfoList.YNAME.ColumnName, Type.GetType(JinryoVacNoteInfoList.YNAME.DataType));
                m_DataTable.Columns.Add(JinryoVacNoteInfoList.CHASU.ColumnName, Type.GetType(JinryoVacNoteInfoList.CHASU.DataType));
                m_DataTable.Columns.Add(JinryoVacNoteInfoList.LOTNO.ColumnName, Type.GetType(JinryoVacNoteInfoList.LOTNO.DataType));
                m_DataTable.Columns.Add(JinryoVacNoteInfoList.VDATE.ColumnName, Type.GetType(JinryoVacNoteInfoList.VDATE.DataType));
                m_DataTable.Columns.Add(JinryoVacNoteInfoList.SITE.ColumnName, Type.GetType(JinryoVacNoteInfoList.SITE.DataType));
                m_DataTable.Columns.Add(JinryoVacNoteInfoList.TEL2.ColumnName, Type.GetType(JinryoVacNoteInfoList.TEL2.DataType));
                m_DataTable.Columns.Add(JinryoVacNoteInfoList.JINRYOSIL.ColumnName, Type.GetType(JinryoVacNoteInfoList.JINRYOSIL.DataType));
			}
		}

		/// <summary>
		/// Assigns each column's display caption by its name. ExecuteLoad copies these captions
		/// onto the grid's column headers.
		/// </summary>
		public override void SetColsCaption()
		{
			for (int i = 0; i < m_DataTable.Columns.Count; i++)
			{
				DataColumn dc = m_DataTable.Columns[i];
			
				if (dc.ColumnName == JinryoVacNoteInfoList.PATIENT.ColumnName)
				{
					dc.Caption = "수진자명";
				}
				else if (dc.ColumnName == JinryoVacNoteInfoList.PREGI.ColumnName)
				{
					dc.Caption = "주민등록번호";
				}
				else if (dc.ColumnName == JinryoVacNoteInfoList.TEL.ColumnName)
				{
					dc.Caption = "전화번호";
				}
				else if (dc.ColumnName == JinryoVacNoteInfoList.FATHER.ColumnName)
				{
					dc.Caption = "피보험자";
				}
				else if (dc.ColumnName == JinryoVacNoteInfoList.ADDRESS.ColumnName)
				{
					dc.Caption = "주소";
				}
				else if (dc.ColumnName == JinryoVacNoteInfoList.VNAME.ColumnName)
				{
					dc.Caption = "접종명";
				}
                else if (dc.ColumnName == JinryoVacNoteInfoList.YNAME.ColumnName)
                {
                    dc.Caption = "상품명";
                }
				else if (dc.ColumnName == JinryoVacNoteInfoList.CHASU.ColumnName)
				{
					dc.Caption = "차수";
				}
				else if (dc.ColumnName == JinryoVacNoteInfoList.LOTNO.ColumnName)
				{
					dc.Caption = "제조번호";
				}
				else if (dc.ColumnName == JinryoVacNoteInfoList.VDATE.ColumnName)
				{
					dc.Caption = "접종일";
				}
				else if (dc.ColumnName == JinryoVacNoteInfoList.SITE.ColumnName)
				{
					dc.Caption = "접종부위";
				}
				else if (dc.ColumnName == JinryoVacNoteInfoList.TEL2.ColumnName)
				{
					dc.Caption = "휴대전화";
				}
				else if (dc.ColumnName == JinryoVacNoteInfoList.JINRYOSIL.ColumnName)
				{
					dc.Caption = "진료과";
				} 
				else
				{
					// Any column not described by this class gets an empty caption.
					dc.Caption = "";
				}
			}
		}
		
		/// <summary>
		/// Returns true as soon as any row's value in the named column, converted to a string and
		/// trimmed, equals aValue exactly. An empty table gives false.
		/// </summary>
		public bool IsExistRowValue(string aField, string aValue)
		{
			for (int i = 0; i < m_DataTable.Rows.Count; i++)
			{
				// A DBNull cell converts to an empty string, so searching for "" also matches
				// empty cells.
				if ( m_DataTable.Rows[i][aField].ToString().Trim() == aValue )
					return true;
			}

			return false;
		}
	}
}
