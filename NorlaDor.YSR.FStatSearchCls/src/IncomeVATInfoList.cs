/*
 * Builds, labels and searches a DataTable named PATIENT with up to 22 typed columns, and runs one
 * database delete on request. The first constructor creates the table, adds it to the caller's
 * DataSet, and then lays out its columns through SetColInfo. SetColInfo reads the column order for
 * the current statistic from an INI file, or falls back to a fixed layout of all 22 columns. The
 * other two constructors attach to a table already in the DataSet and add no columns.
 * SetColsCaption labels only the columns present when it runs, so it has effect only once columns
 * exist.
 */
using System;
using System.Data;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// 통계 쿼리 계산 - 현부세금계산서 합계표 수납정보
	/// </summary>
	public class IncomeVATInfoList : NorlaDor.YSR.YSRComClass.UBDataTableInfo
	{
		/// <summary>
		/// Search condition whose StatId picks the INI key for the column layout; SetColInfo reads
		/// it, so it must be assigned before that call.
		/// </summary>
		private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi;
		/// <summary>
		/// Path of the INI file that SetColInfo passes to GetPrivateProfileString.
		/// </summary>
		private string m_IniFile = string.Empty;

		/// <summary>
		/// The first constructor gives this name to the table it creates, and the other two require
		/// an existing table to have it; being a mutable static, a change affects every instance.
		/// </summary>
		public static string TableName = "PATIENT";

		/// <summary>
		/// Column descriptors, each holding a column name and a type name; System.Type.GetType
		/// resolves the type name when the column is added. These 22 entries are the only columns
		/// SetColInfo can create.
		/// </summary>
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo MONTH = new NorlaDor.YSR.YSRComClass.UBColumnInfo("MONTH", "System.String", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo PACNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("PACNT", "System.Int32", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo SJINRYOBI = new NorlaDor.YSR.YSRComClass.UBColumnInfo("SJINRYOBI", "System.Double", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo SRECVMONEY = new NorlaDor.YSR.YSRComClass.UBColumnInfo("SRECVMONEY", "System.Double", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo SBILL = new NorlaDor.YSR.YSRComClass.UBColumnInfo("SBILL", "System.Double", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo SCARD = new NorlaDor.YSR.YSRComClass.UBColumnInfo("SCARD", "System.Double", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo SCASH = new NorlaDor.YSR.YSRComClass.UBColumnInfo("SCASH", "System.Double", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo SBANK = new NorlaDor.YSR.YSRComClass.UBColumnInfo("SBANK", "System.Double", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo CNO = new NorlaDor.YSR.YSRComClass.UBColumnInfo("CNO", "System.String", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo PATIENT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("PATIENT", "System.String", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo REGINUM = new NorlaDor.YSR.YSRComClass.UBColumnInfo("REGINUM", "System.String", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo UDEPT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("UDEPT", "System.String", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo OUTIN = new NorlaDor.YSR.YSRComClass.UBColumnInfo("OUTIN", "System.String", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo JINRYOBI = new NorlaDor.YSR.YSRComClass.UBColumnInfo("JINRYOBI", "System.Double", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo RECVMONEY = new NorlaDor.YSR.YSRComClass.UBColumnInfo("RECVMONEY", "System.Double", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo BILL = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BILL", "System.Double", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo CARD = new NorlaDor.YSR.YSRComClass.UBColumnInfo("CARD", "System.Double", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo CASH = new NorlaDor.YSR.YSRComClass.UBColumnInfo("CASH", "System.Double", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo BANK = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BANK", "System.Double", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo JSDATE = new NorlaDor.YSR.YSRComClass.UBColumnInfo("JSDATE", "System.DateTime", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo IWDATE = new NorlaDor.YSR.YSRComClass.UBColumnInfo("IWDATE", "System.DateTime", true);
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo TWDATE = new NorlaDor.YSR.YSRComClass.UBColumnInfo("TWDATE", "System.DateTime", true);

		/// <summary>
		/// Stores the condition and INI path before SetColInfo runs, because SetColInfo reads both.
		/// With a null DataSet no table is created or added.
		/// </summary>
		public IncomeVATInfoList(DataSet aDataSet, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
		{
			this.m_Condi = aCondi;
			this.m_IniFile = _IniFile;

			if (aDataSet != null)
			{
				this.m_DataTable = new DataTable(TableName);
				// DataSet.Tables.Add throws if the DataSet already holds a table named PATIENT, so
				// this constructor can succeed only once per DataSet.
				aDataSet.Tables.Add(this.m_DataTable);
				if (this.m_DataTable != null) this.SetColInfo();
			}
		}

		/// <summary>
		/// Assigns m_DataTable only when the table at aIndex is named PATIENT; otherwise this
		/// constructor leaves it unassigned. The existing schema is used as is, with no columns
		/// added.
		/// </summary>
		public IncomeVATInfoList(DataSet aDataSet, int aIndex, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
		{
			this.m_Condi = aCondi;
			this.m_IniFile = _IniFile;

			if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
			{
				this.m_DataTable = aDataSet.Tables[aIndex];
			}
		}

		/// <summary>
		/// Same as the index overload, but finds the table by name before checking that the name is
		/// PATIENT.
		/// </summary>
		public IncomeVATInfoList(DataSet aDataSet, string aTableName, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
		{
			this.m_Condi = aCondi;
			this.m_IniFile = _IniFile;

			if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
			{
				this.m_DataTable = aDataSet.Tables[aTableName];
			}
		}

        /// <summary>
        /// Reads a space-separated list of column names and adds a column for each recognised name,
        /// in list order, so the INI value sets both which columns exist and their order.
        /// </summary>
        private void SetColInfo()
        {
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder(512);
            string strTwoGridPos = string.Empty;
            string strField = string.Empty;
            int nPos = -1;

            bool bExist = false; //INI 정보 존재

            // Reads key "<StatId>_POSITION" from section TwoGrid, passing a 512-character buffer;
            // a missing key yields the empty default, which skips the loop and leads to the full
            // default layout.
            NorlaDor.YSR.YSRComClass.CiniMgr.GetPrivateProfileString("TwoGrid", this.m_Condi.StatId.ToString() + "_POSITION", "", strBuilder, 512, this.m_IniFile);
            strTwoGridPos = strBuilder.ToString();

            // Takes one token per pass. For "MONTH PACNT  SBILL": nPos is 5, giving "MONTH" and
            // leaving "PACNT  SBILL"; the next pass gives "PACNT" and leaves "SBILL"; the last
            // pass finds no space, takes "SBILL" and empties the string.
            while (strTwoGridPos != "")
            {
                // Only a space character splits tokens, so names separated by tabs or commas
                // arrive as a single unmatched token.
                nPos = strTwoGridPos.IndexOf(" ", 0, strTwoGridPos.Length);

                if (nPos != -1)
                {
                    strField = strTwoGridPos.Substring(0, nPos);
                    // Remove keeps the separating space, and Trim then drops it along with any
                    // further spaces, so runs of spaces between names do not produce empty tokens.
                    strTwoGridPos = strTwoGridPos.Remove(0, nPos).Trim();
                }
                else
                {
                    strField = strTwoGridPos;
                    strTwoGridPos = "";
                }//if (nPos != -1) { ... } else { ... }

				// A column is added only when the token matches a ColumnName exactly, with case
				// counting; unknown tokens add nothing and raise no error. A name listed twice
				// makes Columns.Add throw, because a DataTable rejects duplicate column names.
				if(MONTH.ColumnName == strField) this.m_DataTable.Columns.Add(MONTH.ColumnName, System.Type.GetType(MONTH.DataType));
				else if (PACNT.ColumnName == strField) this.m_DataTable.Columns.Add(PACNT.ColumnName, System.Type.GetType(PACNT.DataType));
				else if (SRECVMONEY.ColumnName == strField) this.m_DataTable.Columns.Add(SRECVMONEY.ColumnName, System.Type.GetType(SRECVMONEY.DataType));
				else if (RECVMONEY.ColumnName == strField) this.m_DataTable.Columns.Add(RECVMONEY.ColumnName, System.Type.GetType(RECVMONEY.DataType));
				else if (SCARD.ColumnName == strField) this.m_DataTable.Columns.Add(SCARD.ColumnName, System.Type.GetType(SCARD.DataType));
				else if (SBILL.ColumnName == strField) this.m_DataTable.Columns.Add(SBILL.ColumnName, System.Type.GetType(SBILL.DataType));
				else if (SCASH.ColumnName == strField) this.m_DataTable.Columns.Add(SCASH.ColumnName, System.Type.GetType(SCASH.DataType));
				else if (SJINRYOBI.ColumnName == strField) this.m_DataTable.Columns.Add(SJINRYOBI.ColumnName, System.Type.GetType(SJINRYOBI.DataType));
				else if (SBANK.ColumnName == strField) this.m_DataTable.Columns.Add(SBANK.ColumnName, System.Type.GetType(SBANK.DataType));
				else if (CNO.ColumnName == strField) this.m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
				else if (PATIENT.ColumnName == strField) this.m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
				else if (REGINUM.ColumnName == strField) this.m_DataTable.Columns.Add(REGINUM.ColumnName, System.Type.GetType(REGINUM.DataType));
				else if (UDEPT.ColumnName == strField) this.m_DataTable.Columns.Add(UDEPT.ColumnName, System.Type.GetType(UDEPT.DataType));
				else if (OUTIN.ColumnName == strField) this.m_DataTable.Columns.Add(OUTIN.ColumnName, System.Type.GetType(OUTIN.DataType));
				else if (JSDATE.ColumnName == strField) this.m_DataTable.Columns.Add(JSDATE.ColumnName, System.Type.GetType(JSDATE.DataType));
				else if (IWDATE.ColumnName == strField) this.m_DataTable.Columns.Add(IWDATE.ColumnName, System.Type.GetType(IWDATE.DataType));
				else if (TWDATE.ColumnName == strField) this.m_DataTable.Columns.Add(TWDATE.ColumnName, System.Type.GetType(TWDATE.DataType));
				else if (RECVMONEY.ColumnName == strField) this.m_DataTable.Columns.Add(RECVMONEY.ColumnName, System.Type.GetType(RECVMONEY.DataType));
				else if (BILL.ColumnName == strField) this.m_DataTable.Columns.Add(BILL.ColumnName, System.Type.GetType(BILL.DataType));
				else if (CARD.ColumnName == strField) this.m_DataTable.Columns.Add(CARD.ColumnName, System.Type.GetType(CARD.DataType));
				else if (CASH.ColumnName == strField) this.m_DataTable.Columns.Add(CASH.ColumnName, System.Type.GetType(CASH.DataType));
				else if (JINRYOBI.ColumnName == strField) this.m_DataTable.Columns.Add(JINRYOBI.ColumnName, System.Type.GetType(JINRYOBI.DataType));
				else if (BANK.ColumnName == strField) this.m_DataTable.Columns.Add(BANK.ColumnName, System.Type.GetType(BANK.DataType));
 
                // Set after any token, matched or not. A value holding only unknown names
                // therefore leaves the table with no columns instead of falling back to the
                // default layout.
                bExist = true;

		    }//while (strTwoGridPos != "") ...

		    // Reached only when the INI value is empty or missing. Adds all 22 descriptors: MONTH
		    // and PACNT first, then the S-prefixed amounts, the text columns, the three date
		    // columns and the unprefixed amounts.
		    if (!bExist)
		    {
				this.m_DataTable.Columns.Add(MONTH.ColumnName, System.Type.GetType(MONTH.DataType));
				this.m_DataTable.Columns.Add(PACNT.ColumnName, System.Type.GetType(PACNT.DataType));
				this.m_DataTable.Columns.Add(SJINRYOBI.ColumnName, System.Type.GetType(SJINRYOBI.DataType));
				this.m_DataTable.Columns.Add(SRECVMONEY.ColumnName, System.Type.GetType(SRECVMONEY.DataType));
				this.m_DataTable.Columns.Add(SBILL.ColumnName, System.Type.GetType(SBILL.DataType));
				this.m_DataTable.Columns.Add(SCARD.ColumnName, System.Type.GetType(SCARD.DataType));
				this.m_DataTable.Columns.Add(SCASH.ColumnName, System.Type.GetType(SCASH.DataType));
				this.m_DataTable.Columns.Add(SBANK.ColumnName, System.Type.GetType(SBANK.DataType));
				this.m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
				this.m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
				this.m_DataTable.Columns.Add(REGINUM.ColumnName, System.Type.GetType(REGINUM.DataType));
				this.m_DataTable.Columns.Add(UDEPT.ColumnName, System.Type.GetType(UDEPT.DataType));
				this.m_DataTable.Columns.Add(OUTIN.ColumnName, System.Type.GetType(OUTIN.DataType));
				this.m_DataTable.Columns.Add(JSDATE.ColumnName, System.Type.GetType(JSDATE.DataType));
				this.m_DataTable.Columns.Add(IWDATE.ColumnName, System.Type.GetType(IWDATE.DataType));
				this.m_DataTable.Columns.Add(TWDATE.ColumnName, System.Type.GetType(TWDATE.DataType));
				this.m_DataTable.Columns.Add(RECVMONEY.ColumnName, System.Type.GetType(RECVMONEY.DataType));
				this.m_DataTable.Columns.Add(BILL.ColumnName, System.Type.GetType(BILL.DataType));
				this.m_DataTable.Columns.Add(CARD.ColumnName, System.Type.GetType(CARD.DataType));
				this.m_DataTable.Columns.Add(CASH.ColumnName, System.Type.GetType(CASH.DataType));
				this.m_DataTable.Columns.Add(JINRYOBI.ColumnName, System.Type.GetType(JINRYOBI.DataType));
				this.m_DataTable.Columns.Add(BANK.ColumnName, System.Type.GetType(BANK.DataType));
			}
        }//private void SetColInfo() ...


           
		/// <summary>
		/// Sets a Korean display caption for each column present, matched by name. Any unrecognised
		/// column gets an empty caption. Each S-prefixed amount column shares its caption text with
		/// the unprefixed column of the same suffix, for example SJINRYOBI and JINRYOBI.
		/// </summary>
		public override void SetColsCaption()
		{
			for (int i = 0; i < this.m_DataTable.Columns.Count; i++)
			{
				DataColumn tmpCol = this.m_DataTable.Columns[i];

				if (tmpCol.ColumnName == MONTH.ColumnName) tmpCol.Caption = "월";
				else if (tmpCol.ColumnName == PACNT.ColumnName) tmpCol.Caption = "인원";
				else if (tmpCol.ColumnName == SJINRYOBI.ColumnName) tmpCol.Caption = "급여총액";
				else if (tmpCol.ColumnName == SRECVMONEY.ColumnName) tmpCol.Caption = "진료수납액";
				else if (tmpCol.ColumnName == SBILL.ColumnName) tmpCol.Caption = "현금수납액";
				else if (tmpCol.ColumnName == SCARD.ColumnName) tmpCol.Caption = "카드수납액";
				else if (tmpCol.ColumnName == SCASH.ColumnName) tmpCol.Caption = "현금영수증수납액";
				else if (tmpCol.ColumnName == SBANK.ColumnName) tmpCol.Caption = "계좌이체액";
				else if (tmpCol.ColumnName == CNO.ColumnName) tmpCol.Caption = "차트번호";
				else if (tmpCol.ColumnName == PATIENT.ColumnName) tmpCol.Caption = "수진자명";
				else if (tmpCol.ColumnName == REGINUM.ColumnName) tmpCol.Caption = "주민등록번호";
				else if (tmpCol.ColumnName == UDEPT.ColumnName) tmpCol.Caption = "보험구분";
				else if (tmpCol.ColumnName == OUTIN.ColumnName) tmpCol.Caption = "구분";
				else if (tmpCol.ColumnName == JINRYOBI.ColumnName) tmpCol.Caption = "급여총액";
				else if (tmpCol.ColumnName == RECVMONEY.ColumnName) tmpCol.Caption = "진료수납액";
				else if (tmpCol.ColumnName == BILL.ColumnName) tmpCol.Caption = "현금수납액";
				else if (tmpCol.ColumnName == CARD.ColumnName) tmpCol.Caption = "카드수납액";
				else if (tmpCol.ColumnName == CASH.ColumnName)  tmpCol.Caption = "현금영수증수납액";
				else if (tmpCol.ColumnName == BANK.ColumnName) tmpCol.Caption = "계좌이체액";
				else if (tmpCol.ColumnName == JSDATE.ColumnName) tmpCol.Caption = "내원일";
				else if (tmpCol.ColumnName == IWDATE.ColumnName) tmpCol.Caption = "입원날짜";
				else if (tmpCol.ColumnName == TWDATE.ColumnName) tmpCol.Caption = "퇴원날짜";
				else tmpCol.Caption = "";
			}
		}

		/// <summary>
		/// Linear scan that returns true at the first row whose aField value, converted to a string
		/// and trimmed, equals aValue exactly. An empty table returns false. aValue itself is not
		/// trimmed, so a value with surrounding spaces never matches.
		/// </summary>
		public bool IsExistRowValue(string aField, string aValue)
		{
			for (int i = 0; i < this.m_DataTable.Rows.Count; i++)
			{
				// A DBNull cell converts to an empty string and so matches aValue "". A field name
				// the table lacks makes the DataRow indexer throw instead of returning false.
				if (this.m_DataTable.Rows[i][aField].ToString().Trim() == aValue) return true;
			}

			return false;
		}

		/// <summary>
		/// Deletes from FOPTION every row whose SETUPSECT starts with sIcDay, because % in LIKE
		/// matches any remaining text. It does not touch this object's table or the INI file.
		/// </summary>
		public void ColumnChangeError()
		{
			YSRComClass.YSRConnect.YSRExecuteNonQuery("DELETE FROM FOPTION WHERE SETUPSECT LIKE 'sIcDay%'");
		}
	}
}
