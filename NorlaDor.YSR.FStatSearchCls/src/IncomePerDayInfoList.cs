/*
 * Holds a per-day income statistics table inside a DataSet: it defines the table's possible
 * columns, builds them, captions them and answers row lookups. The first constructor creates a
 * table named by TableName, adds it to the given DataSet and calls SetColInfo. SetColInfo reads a
 * space-separated column list for the current StatId from an INI file, or adds a fixed full column
 * set when that list is empty. The other two constructors only adopt an existing table of the same
 * name and add no columns. SetColsCaption labels whatever columns exist, so it belongs after the
 * columns are built; ColumnChangeError deletes FOPTION rows whose SETUPSECT starts with sIcDay.
 */
using System;
using System.Data;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Each public static UBColumnInfo below pairs a column name with a type name that SetColInfo
    /// passes to Type.GetType. The same instances are compared by ColumnName in SetColInfo and
    /// SetColsCaption, so changing one name changes which INI token builds the column and which
    /// caption it gets.
    /// </summary>
    public	class	IncomePerDayInfoList : UBDataTableInfo
	{
		/// <summary>
		/// The name given to the table the first constructor creates, and the only table name the
		/// other two constructors will adopt. It is a plain static, not readonly, so assigning it
		/// changes the name used by every instance created afterward.
		/// </summary>
		public	static	string	TableName               = "PATIENT"; 
        //1줄
        public static UBColumnInfo UDEPTHAN = new UBColumnInfo("UDEPTHAN", "System.String",true);
        /// <summary>
        /// Every type string here is a full System type name, which Type.GetType resolves from the
        /// core library without an assembly qualifier.
        /// </summary>
        public static UBColumnInfo TOTPRICE = new UBColumnInfo("TOTPRICE", "System.Double",true);
        public static UBColumnInfo TOTJINRYOBI = new UBColumnInfo("TOTJINRYOBI", "System.Double",true);
        public static UBColumnInfo CHUNGGU = new UBColumnInfo("CHUNGGU", "System.Double",true);
        public static UBColumnInfo RECVMONEY = new UBColumnInfo("RECVMONEY", "System.Double",true);
        public static UBColumnInfo BONGY = new UBColumnInfo("BONGY", "System.Double",true);
        public static UBColumnInfo BONNGY = new UBColumnInfo("BONNGY", "System.Double",true);
        /// <summary>
        /// CHO, JAE and PACNT are the only Int32 columns in this group; apart from the string
        /// UDEPTHAN, the others hold doubles.
        /// </summary>
        public static UBColumnInfo CHO = new UBColumnInfo("CHO", "System.Int32",true);
        public static UBColumnInfo JAE = new UBColumnInfo("JAE", "System.Int32",true);
        public static UBColumnInfo PACNT = new UBColumnInfo("PACNT", "System.Int32",true);
        public static UBColumnInfo PERJINRYOBI = new UBColumnInfo("PERJINRYOBI", "System.Double",true);
        public static UBColumnInfo PERCHUNGGU = new UBColumnInfo("PERCHUNGGU", "System.Double",true);
        public static UBColumnInfo BILLAMT = new UBColumnInfo("BILLAMT", "System.Double",true);
        public static UBColumnInfo CARDAMT = new UBColumnInfo("CARDAMT", "System.Double",true);
        public static UBColumnInfo CASHAMT = new UBColumnInfo("CASHAMT", "System.Double",true);

        //2줄
        public static UBColumnInfo TOTTAXJINRYOBI = new UBColumnInfo("TOTTAXJINRYOBI", "System.Double", true);
        public static UBColumnInfo TAXBILL = new UBColumnInfo("TAXBILL", "System.Double", true);
        public static UBColumnInfo TAXCARD = new UBColumnInfo("TAXCARD", "System.Double", true);
        public static UBColumnInfo TAXCASH = new UBColumnInfo("TAXCASH", "System.Double", true);

		//3줄
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        /// <summary>
        /// This column shares its name with TableName, but the two never collide: one is looked up
        /// in Columns, the other in the DataSet's Tables.
        /// </summary>
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);

        //별첨
        public static UBColumnInfo JSDATE = new UBColumnInfo("JSDATE", "System.DateTime", true);
        /// <summary>
        /// The S-prefixed fields mirror the unprefixed ones above, and SetColsCaption gives each
        /// the same caption as its unprefixed counterpart.
        /// </summary>
        public static UBColumnInfo STOTPRICE = new UBColumnInfo("STOTPRICE", "System.Double", true);
        public static UBColumnInfo STOTJINRYOBI = new UBColumnInfo("STOTJINRYOBI", "System.Double", true);
        public static UBColumnInfo SCHUNGGU = new UBColumnInfo("SCHUNGGU", "System.Double", true);
        public static UBColumnInfo SRECVMONEY = new UBColumnInfo("SRECVMONEY", "System.Double", true);
        public static UBColumnInfo SBONGY = new UBColumnInfo("SBONGY", "System.Double", true);
        public static UBColumnInfo SBONNGY = new UBColumnInfo("SBONNGY", "System.Double", true);
        public static UBColumnInfo SUDEPT = new UBColumnInfo("SUDEPT", "System.String", true);
        /// <summary>
        /// OUTIN and SUDEPT are the only string columns in this group, and JSDATE above is the only
        /// DateTime column in the class.
        /// </summary>
        public static UBColumnInfo OUTIN = new UBColumnInfo("OUTIN", "System.String", true);
        public static UBColumnInfo SBILL = new UBColumnInfo("SBILL", "System.Double", true);
        public static UBColumnInfo SCARD = new UBColumnInfo("SCARD", "System.Double", true);
        public static UBColumnInfo SCASH = new UBColumnInfo("SCASH", "System.Double", true);

        //별첨2줄
        public static UBColumnInfo STOTTAXJINRYOBI = new UBColumnInfo("STOTTAXJINRYOBI", "System.Double", true);
        public static UBColumnInfo STAXBILL = new UBColumnInfo("STAXBILL", "System.Double", true);
        public static UBColumnInfo STAXCARD = new UBColumnInfo("STAXCARD", "System.Double", true);
        public static UBColumnInfo STAXCASH = new UBColumnInfo("STAXCASH", "System.Double", true);

        /// <summary>
        /// Read only in SetColInfo, where its StatId selects the INI key; the first constructor
        /// therefore needs a non-null value whenever aDataSet is non-null.
        /// </summary>
        private YSRStatSearchCondi  m_Condi;
        /// <summary>
        /// Path of the INI file SetColInfo reads the saved column list from.
        /// </summary>
        private string              m_IniFile       = string.Empty;

		/// <summary>
		/// Creates the table, registers it in aDataSet and builds its columns; with a null aDataSet
		/// no table is created or attached. DataSet.Tables.Add throws DuplicateNameException if
		/// aDataSet already holds a table with this name, so one DataSet can host this table only
		/// once.
		/// </summary>
		public	IncomePerDayInfoList( DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile )
		{

			// Both fields are assigned before SetColInfo runs, because it reads StatId and the INI
			// path to decide which columns to add.
			m_Condi				= aCondi;
            this.m_IniFile      = _IniFile;

			if ( aDataSet != null )
			{
                // The table is added to the DataSet before any column exists, so if SetColInfo
                // throws partway the DataSet still holds the partly built table.
                m_DataTable     = new DataTable( TableName );
				aDataSet.Tables.Add(m_DataTable);

				if ( m_DataTable != null )
				{
                    this.SetColInfo();
                }
			}
        }

		/// <summary>
		/// Adopts the table at aIndex only when its name equals TableName; otherwise this
		/// constructor leaves m_DataTable unassigned. No columns are added, so the adopted table is
		/// expected to have them already. aIndex must be below the DataSet's table count, or the
		/// indexer throws.
		/// </summary>
		public	IncomePerDayInfoList( DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile )
        {
			m_Condi				= aCondi;
            this.m_IniFile      = _IniFile;

			if ( aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName )
			{
				// The instance now works on the DataSet's own table, so rows added or read through
				// it are the DataSet's rows.
				m_DataTable         = aDataSet.Tables[aIndex];
			}
        }

		/// <summary>
		/// Same as the index form but finds the table by name. DataTableCollection returns null for
		/// an unknown name, so aTableName must name an existing table before its TableName is read.
		/// The lookup can match ignoring case while the == check does not, so a table named Patient
		/// is found but not adopted.
		/// </summary>
		public	IncomePerDayInfoList( DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile )
        {
			m_Condi				= aCondi;
            this.m_IniFile      = _IniFile;

			if ( aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName )
			{
				m_DataTable         = aDataSet.Tables[aTableName];
			}
        }

        /// <summary>
        /// Builds the columns from the INI value under section TwoGrid, key StatId followed by
        /// _POSITION. Columns are added in the order their names appear, so the saved list alone
        /// decides the table's column order and which columns exist. When no list is found, all
        /// declared columns are added instead.
        /// </summary>
        private void SetColInfo()
        {
            // 512 is both the StringBuilder capacity and the size passed to the read, so the two
            // must change together.
            System.Text.StringBuilder buff = new System.Text.StringBuilder(512);
            string sDummy = string.Empty;
            string sDummy1 = string.Empty;
            int    iPos;

            // Becomes true once any token has been taken from the list, whether it matched a
            // column or not; it alone decides whether the default set is added.
            bool bDefault = false;

            // The empty default means a missing key leaves sDummy empty, so the loop never runs
            // and the default set is added.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", buff, 512, this.m_IniFile);
            sDummy = buff.ToString();

            // Each round cuts off one token at the first space. For "TOTPRICE  CHO XYZ", the first
            // round takes TOTPRICE and leaves "CHO XYZ" once Trim drops both spaces. The second
            // round takes CHO. The third finds no space, takes XYZ, matches nothing and ends the
            // loop.
            while (sDummy != "")
            {
                // Start 0 with count Length searches the whole string, the same as IndexOf(" ").
                iPos = sDummy.IndexOf(" ", 0, sDummy.Length);
                if (iPos != -1)
                {
                    sDummy1 = sDummy.Substring(0, iPos);
                    // Remove keeps the space found at iPos, and Trim drops it together with any
                    // run of further spaces, so repeated separators do not produce empty tokens. A
                    // list that starts with a space yields one empty token on the first round, and
                    // that token matches no column.
                    sDummy = sDummy.Remove(0, iPos).Trim();
                }
                else
                {
                    // Last token: no space is left, so the remainder is taken whole and sDummy is
                    // emptied to end the loop.
                    sDummy1 = sDummy;
                    sDummy = "";
                }

                // Each test is an exact, case-sensitive comparison with a declared ColumnName. A
                // name listed twice makes Columns.Add throw DuplicateNameException on its second
                // occurrence.
                if (IncomePerDayInfoList.UDEPTHAN.ColumnName == sDummy1)
                {
                    // Type.GetType turns the stored type name into the column's Type; for
                    // UDEPTHAN, "System.String" becomes typeof(string).
                    m_DataTable.Columns.Add(IncomePerDayInfoList.UDEPTHAN.ColumnName, System.Type.GetType(IncomePerDayInfoList.UDEPTHAN.DataType));
                }
                else if (IncomePerDayInfoList.TOTPRICE.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.TOTPRICE.ColumnName, System.Type.GetType(IncomePerDayInfoList.TOTPRICE.DataType));
                }
                
                else if (IncomePerDayInfoList.TOTJINRYOBI.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.TOTJINRYOBI.ColumnName, System.Type.GetType(IncomePerDayInfoList.TOTJINRYOBI.DataType));
                }
                else if (IncomePerDayInfoList.CHUNGGU.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.CHUNGGU.ColumnName, System.Type.GetType(IncomePerDayInfoList.CHUNGGU.DataType));
                }
                else if (IncomePerDayInfoList.RECVMONEY.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.RECVMONEY.ColumnName, System.Type.GetType(IncomePerDayInfoList.RECVMONEY.DataType));
                }
                else if (IncomePerDayInfoList.BONGY.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.BONGY.ColumnName, System.Type.GetType(IncomePerDayInfoList.BONGY.DataType));
                }
                else if (IncomePerDayInfoList.BONNGY.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.BONNGY.ColumnName, System.Type.GetType(IncomePerDayInfoList.BONNGY.DataType));
                }
                else if (IncomePerDayInfoList.CHO.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.CHO.ColumnName, System.Type.GetType(IncomePerDayInfoList.CHO.DataType));
                }
                else if (IncomePerDayInfoList.JAE.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.JAE.ColumnName, System.Type.GetType(IncomePerDayInfoList.JAE.DataType));
                }
                else if (IncomePerDayInfoList.PACNT.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.PACNT.ColumnName, System.Type.GetType(IncomePerDayInfoList.PACNT.DataType));
                }
                else if (IncomePerDayInfoList.PERJINRYOBI.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.PERJINRYOBI.ColumnName, System.Type.GetType(IncomePerDayInfoList.PERJINRYOBI.DataType));
                }
                else if (IncomePerDayInfoList.PERCHUNGGU.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.PERCHUNGGU.ColumnName, System.Type.GetType(IncomePerDayInfoList.PERCHUNGGU.DataType));
                }
                else if (IncomePerDayInfoList.BILLAMT.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.BILLAMT.ColumnName, System.Type.GetType(IncomePerDayInfoList.BILLAMT.DataType));
                }
                else if (IncomePerDayInfoList.CARDAMT.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.CARDAMT.ColumnName, System.Type.GetType(IncomePerDayInfoList.CARDAMT.DataType));
                }
                else if (IncomePerDayInfoList.CASHAMT.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.CASHAMT.ColumnName, System.Type.GetType(IncomePerDayInfoList.CASHAMT.DataType));
                }
                else if (IncomePerDayInfoList.TOTTAXJINRYOBI.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.TOTTAXJINRYOBI.ColumnName, System.Type.GetType(IncomePerDayInfoList.TOTTAXJINRYOBI.DataType));
                }
                else if (IncomePerDayInfoList.TAXBILL.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.TAXBILL.ColumnName, System.Type.GetType(IncomePerDayInfoList.TAXBILL.DataType));
                }
                else if (IncomePerDayInfoList.TAXCARD.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.TAXCARD.ColumnName, System.Type.GetType(IncomePerDayInfoList.TAXCARD.DataType));
                }
                else if (IncomePerDayInfoList.TAXCASH.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.TAXCASH.ColumnName, System.Type.GetType(IncomePerDayInfoList.TAXCASH.DataType));
                }
                else if (IncomePerDayInfoList.CNO.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.CNO.ColumnName, System.Type.GetType(IncomePerDayInfoList.CNO.DataType));
                }
                else if (IncomePerDayInfoList.PATIENT.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.PATIENT.ColumnName, System.Type.GetType(IncomePerDayInfoList.PATIENT.DataType));
                }
                else if (IncomePerDayInfoList.STOTPRICE.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.STOTPRICE.ColumnName, System.Type.GetType(IncomePerDayInfoList.STOTPRICE.DataType));
                }
                else if (IncomePerDayInfoList.STOTJINRYOBI.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.STOTJINRYOBI.ColumnName, System.Type.GetType(IncomePerDayInfoList.STOTJINRYOBI.DataType));
                }
                else if (IncomePerDayInfoList.SCHUNGGU.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.SCHUNGGU.ColumnName, System.Type.GetType(IncomePerDayInfoList.SCHUNGGU.DataType));
                }
                else if (IncomePerDayInfoList.SRECVMONEY.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.SRECVMONEY.ColumnName, System.Type.GetType(IncomePerDayInfoList.SRECVMONEY.DataType));
                }
                else if (IncomePerDayInfoList.SBONGY.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.SBONGY.ColumnName, System.Type.GetType(IncomePerDayInfoList.SBONGY.DataType));
                }
                else if (IncomePerDayInfoList.SBONNGY.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.SBONNGY.ColumnName, System.Type.GetType(IncomePerDayInfoList.SBONNGY.DataType));
                }

                else if (IncomePerDayInfoList.SUDEPT.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.SUDEPT.ColumnName, System.Type.GetType(IncomePerDayInfoList.SUDEPT.DataType));
                }

                else if (IncomePerDayInfoList.OUTIN.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.OUTIN.ColumnName, System.Type.GetType(IncomePerDayInfoList.OUTIN.DataType));
                }

                else if (IncomePerDayInfoList.SBILL.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.SBILL.ColumnName, System.Type.GetType(IncomePerDayInfoList.SBILL.DataType));
                }
                else if (IncomePerDayInfoList.SCARD.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.SCARD.ColumnName, System.Type.GetType(IncomePerDayInfoList.SCARD.DataType));
                }
                else if (IncomePerDayInfoList.SCASH.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.SCASH.ColumnName, System.Type.GetType(IncomePerDayInfoList.SCASH.DataType));
                }
                else if (IncomePerDayInfoList.JSDATE.ColumnName == sDummy1)
                {
                    // JSDATE is tested after the other S-prefixed names here, but columns are
                    // added in list order, so where a test sits in this chain never changes the
                    // column order.
                    m_DataTable.Columns.Add(IncomePerDayInfoList.JSDATE.ColumnName, System.Type.GetType(IncomePerDayInfoList.JSDATE.DataType));
                }
                else if (IncomePerDayInfoList.STOTTAXJINRYOBI.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.STOTTAXJINRYOBI.ColumnName, System.Type.GetType(IncomePerDayInfoList.STOTTAXJINRYOBI.DataType));
                }
                else if (IncomePerDayInfoList.STAXBILL.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.STAXBILL.ColumnName, System.Type.GetType(IncomePerDayInfoList.STAXBILL.DataType));
                }
                else if (IncomePerDayInfoList.STAXCARD.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.STAXCARD.ColumnName, System.Type.GetType(IncomePerDayInfoList.STAXCARD.DataType));
                }
                else if (IncomePerDayInfoList.STAXCASH.ColumnName == sDummy1)
                {
                    m_DataTable.Columns.Add(IncomePerDayInfoList.STAXCASH.ColumnName, System.Type.GetType(IncomePerDayInfoList.STAXCASH.DataType));
                }

                // This runs for every token, so a list made only of unknown names still skips the
                // default set and leaves the table with no columns.
                bDefault = true;

            }

            // Default layout: all 37 declared columns, added in the order the fields are declared.
            if (!bDefault)
            {
                //1줄
                m_DataTable.Columns.Add(IncomePerDayInfoList.UDEPTHAN.ColumnName, System.Type.GetType(IncomePerDayInfoList.UDEPTHAN.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.TOTPRICE.ColumnName, System.Type.GetType(IncomePerDayInfoList.TOTPRICE.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.TOTJINRYOBI.ColumnName, System.Type.GetType(IncomePerDayInfoList.TOTJINRYOBI.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.CHUNGGU.ColumnName, System.Type.GetType(IncomePerDayInfoList.CHUNGGU.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.RECVMONEY.ColumnName, System.Type.GetType(IncomePerDayInfoList.RECVMONEY.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.BONGY.ColumnName, System.Type.GetType(IncomePerDayInfoList.BONGY.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.BONNGY.ColumnName, System.Type.GetType(IncomePerDayInfoList.BONNGY.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.CHO.ColumnName, System.Type.GetType(IncomePerDayInfoList.CHO.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.JAE.ColumnName, System.Type.GetType(IncomePerDayInfoList.JAE.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.PACNT.ColumnName, System.Type.GetType(IncomePerDayInfoList.PACNT.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.PERJINRYOBI.ColumnName, System.Type.GetType(IncomePerDayInfoList.PERJINRYOBI.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.PERCHUNGGU.ColumnName, System.Type.GetType(IncomePerDayInfoList.PERCHUNGGU.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.BILLAMT.ColumnName, System.Type.GetType(IncomePerDayInfoList.BILLAMT.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.CARDAMT.ColumnName, System.Type.GetType(IncomePerDayInfoList.CARDAMT.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.CASHAMT.ColumnName, System.Type.GetType(IncomePerDayInfoList.CASHAMT.DataType));

                //2줄
                m_DataTable.Columns.Add(IncomePerDayInfoList.TOTTAXJINRYOBI.ColumnName, System.Type.GetType(IncomePerDayInfoList.TOTTAXJINRYOBI.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.TAXBILL.ColumnName, System.Type.GetType(IncomePerDayInfoList.TAXBILL.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.TAXCARD.ColumnName, System.Type.GetType(IncomePerDayInfoList.TAXCARD.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.TAXCASH.ColumnName, System.Type.GetType(IncomePerDayInfoList.TAXCASH.DataType));

                //3줄
                m_DataTable.Columns.Add(IncomePerDayInfoList.CNO.ColumnName, System.Type.GetType(IncomePerDayInfoList.CNO.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.PATIENT.ColumnName, System.Type.GetType(IncomePerDayInfoList.PATIENT.DataType));

                //별첨
                m_DataTable.Columns.Add(IncomePerDayInfoList.JSDATE.ColumnName, System.Type.GetType(IncomePerDayInfoList.JSDATE.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.STOTPRICE.ColumnName, System.Type.GetType(IncomePerDayInfoList.STOTPRICE.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.STOTJINRYOBI.ColumnName, System.Type.GetType(IncomePerDayInfoList.STOTJINRYOBI.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.SCHUNGGU.ColumnName, System.Type.GetType(IncomePerDayInfoList.SCHUNGGU.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.SRECVMONEY.ColumnName, System.Type.GetType(IncomePerDayInfoList.SRECVMONEY.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.SBONGY.ColumnName, System.Type.GetType(IncomePerDayInfoList.SBONGY.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.SBONNGY.ColumnName, System.Type.GetType(IncomePerDayInfoList.SBONNGY.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.SUDEPT.ColumnName, System.Type.GetType(IncomePerDayInfoList.SUDEPT.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.OUTIN.ColumnName, System.Type.GetType(IncomePerDayInfoList.OUTIN.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.SBILL.ColumnName, System.Type.GetType(IncomePerDayInfoList.SBILL.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.SCARD.ColumnName, System.Type.GetType(IncomePerDayInfoList.SCARD.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.SCASH.ColumnName, System.Type.GetType(IncomePerDayInfoList.SCASH.DataType));

                //별첨2줄
                m_DataTable.Columns.Add(IncomePerDayInfoList.STOTTAXJINRYOBI.ColumnName, System.Type.GetType(IncomePerDayInfoList.STOTTAXJINRYOBI.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.STAXBILL.ColumnName, System.Type.GetType(IncomePerDayInfoList.STAXBILL.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.STAXCARD.ColumnName, System.Type.GetType(IncomePerDayInfoList.STAXCARD.DataType));
                m_DataTable.Columns.Add(IncomePerDayInfoList.STAXCASH.ColumnName, System.Type.GetType(IncomePerDayInfoList.STAXCASH.DataType));
            }
        }

        /// <summary>
        /// Sets each existing column's Caption by matching its name; a column that matches no
        /// declared field gets an empty caption. The S-prefixed columns get the same captions as
        /// their counterparts, for example STOTPRICE matches TOTPRICE and SUDEPT matches UDEPTHAN,
        /// so a grid showing both groups repeats those headings. It only walks the current Columns
        /// collection, so columns added after it runs are left uncaptioned.
        /// </summary>
        public override void SetColsCaption()
        {
            // Walks whatever columns exist. For an INI-driven table these may be any subset of the
            // declared ones, in any order, so each column is matched by name rather than by
            // position.
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn Col = m_DataTable.Columns[i];

                if (Col.ColumnName == IncomePerDayInfoList.UDEPTHAN.ColumnName)
                {
                    Col.Caption = "보험구분";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.TOTPRICE.ColumnName)
                {
                    Col.Caption = "총진료비";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.TOTJINRYOBI.ColumnName)
                {
                    Col.Caption = "급여총액";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.CHUNGGU.ColumnName)
                {
                    Col.Caption = "청구액";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.RECVMONEY.ColumnName)
                {
                    Col.Caption = "진료수납액";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.BONGY.ColumnName)
                {
                    Col.Caption = "본인부담금";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.BONNGY.ColumnName)
                {
                    Col.Caption = "비급여";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.CHO.ColumnName)
                {
                    Col.Caption = "초진수";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.JAE.ColumnName)
                {
                    Col.Caption = "재진수";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.PACNT.ColumnName)
                {
                    Col.Caption = "인원계";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.PERJINRYOBI.ColumnName)
                {
                    Col.Caption = "방문당진료비";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.PERCHUNGGU.ColumnName)
                {
                    Col.Caption = "방문당청구액";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.BILLAMT.ColumnName)
                {
                    Col.Caption = "현금수납액";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.CARDAMT.ColumnName)
                {
                    Col.Caption = "카드수납액";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.CASHAMT.ColumnName)
                {
                    Col.Caption = "현금영수증수납액";
                }

                else if (Col.ColumnName == IncomePerDayInfoList.TOTTAXJINRYOBI.ColumnName)
                {
                    Col.Caption = "과세총액";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.TAXBILL.ColumnName)
                {
                    Col.Caption = "과세현금수납액";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.TAXCARD.ColumnName)
                {
                    Col.Caption = "과세카드수납액";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.TAXCASH.ColumnName)
                {
                    Col.Caption = "과세현금영수증수납액";
                }

                else if (Col.ColumnName == IncomePerDayInfoList.CNO.ColumnName)
                {
                    Col.Caption = "차트번호";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.PATIENT.ColumnName)
                {
                    Col.Caption = "수진자명";
                }


                else if (Col.ColumnName == IncomePerDayInfoList.STOTPRICE.ColumnName)
                {
                    Col.Caption = "총진료비";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.STOTJINRYOBI.ColumnName)
                {
                    Col.Caption = "급여총액";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.SCHUNGGU.ColumnName)
                {
                    Col.Caption = "청구액";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.SRECVMONEY.ColumnName)
                {
                    Col.Caption = "진료수납액";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.SBONGY.ColumnName)
                {
                    Col.Caption = "본인부담금";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.SBONNGY.ColumnName)
                {
                    Col.Caption = "비급여";
                }

                else if (Col.ColumnName == IncomePerDayInfoList.SUDEPT.ColumnName)
                {
                    Col.Caption = "보험구분";
                }

                else if (Col.ColumnName == IncomePerDayInfoList.OUTIN.ColumnName)
                {
                    Col.Caption = "구분";
                }

                else if (Col.ColumnName == IncomePerDayInfoList.SBILL.ColumnName)
                {
                    Col.Caption = "현금수납액";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.SCARD.ColumnName)
                {
                    Col.Caption = "카드수납액";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.SCASH.ColumnName)
                {
                    Col.Caption = "현금영수증수납액";
                }

                else if (Col.ColumnName == IncomePerDayInfoList.STOTTAXJINRYOBI.ColumnName)
                {
                    Col.Caption = "과세총액";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.STAXBILL.ColumnName)
                {
                    Col.Caption = "과세현금수납액";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.STAXCARD.ColumnName)
                {
                    Col.Caption = "과세카드수납액";
                }
                else if (Col.ColumnName == IncomePerDayInfoList.STAXCASH.ColumnName)
                {
                    Col.Caption = "과세현금영수증수납액";
                }

                else if (Col.ColumnName == IncomePerDayInfoList.JSDATE.ColumnName)
                {
                    // JSDATE is the only name tested at the end of the chain; since column names
                    // are unique, the order of the tests does not change which caption a column
                    // gets.
                    Col.Caption = "내원일/수납일";
                }

                else
                    Col.Caption = "";
            }
        }

        /// <summary>
        /// Scans rows in order and returns true at the first row whose aField value, turned to text
        /// with ToString and trimmed, equals aValue exactly; an empty table returns false. Only the
        /// cell is trimmed, so a cell " 12 " matches "12" but not " 12". A DBNull cell becomes an
        /// empty string, so an aValue of "" matches empty cells. Numeric cells are formatted with
        /// the current culture, so aValue must use the same format. aField must name an existing
        /// column, or the row indexer throws ArgumentException.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Uses no instance state; it only sends a single DELETE statement through
        /// YSRConnect.YSRExecuteNonQuery.
        /// </summary>
        public void ColumnChangeError()
        {
            // The % wildcard makes the LIKE match every SETUPSECT that begins with sIcDay,
            // whatever follows it.
            YSRConnect.YSRExecuteNonQuery("DELETE FROM FOPTION WHERE SETUPSECT LIKE 'sIcDay%'");
        }
	}
} // namespace NorlaDor.YSR.FStatSearchCls
