/*
 * Builds a one-row daily summary of patient counts and charge totals for the start date of a
 * YSRStatSearchCondi and shows it in an ActiveReports viewer. The figures cover every doctor whose
 * USERINFO row shares the YOYANGNUM of the condition's user. ExecuteLoad calls LoadData, which
 * resets the shared state. CombineQuery then adds a zero-filled row, QueryComp runs aggregate
 * queries through GetDataRow and writes each result into a fixed slot of the 50-element m_Data
 * array, and CombineQuery copies every slot into the matching column of that row, which is bound
 * to rep_FStatReps_MNDayMain. Table names carry a year suffix, so the year of the date or months
 * being read picks the tables, and each query takes a PostgreSQL form or an ISNULL/CONVERT form
 * depending on YSRConnect.UsingPostgreSql.
 */
using System;
using System.Data;
using System.Data.OleDb;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Viewer;
using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;
using NorlaDor.YSR.YSRPrint;


namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Keeps one search condition and one viewer for its lifetime. ExecuteLoad may be called again,
    /// and each call recomputes every figure because LoadData resets the table and the array first.
    /// </summary>
    public class ManageDayManager
    {
        #region Constructor(s)

        /// <summary>
        /// m_Condi must be assigned before InitDataValue runs, since that method reads StartDate
        /// from it to fix the table year and the date filter. Those two are computed once here,
        /// while QueryComp rereads m_Condi.StartDate for all its other date arithmetic.
        /// </summary>
        public ManageDayManager(YSRStatSearchCondi aCondi, DataDynamics.ActiveReports.Viewer.Viewer aView)
        {
            m_Condi = aCondi;
            m_View = aView;
            m_SubQuery = string.Empty;
            InitDataValue();

        }

        #endregion

        #region Properties

        public ManageDayInfoList ManageDayInfoList
        {
            get
            {
                return m_ManageDayInfoList;
            }
        }

        public DataSet DataSet
        {
            get
            {
                return m_DataSet;
            }
        }

        #endregion

        #region Private member(s)
        
        /// <summary>
        /// Convert.ToDateTime fails here if StartDate does not convert to a DateTime, so an
        /// unusable condition fails at construction rather than at load.
        /// </summary>
        private void InitDataValue()
        {
            m_DataSet = new DataSet(m_DataSetName);
            m_ManageDayInfoList = new ManageDayInfoList(m_DataSet);
            // Fifty slots, indexed 0 to 49. CombineQuery maps each index to one column, so adding
            // a figure means growing this size, and the clear in LoadData follows m_Data.Length on
            // its own.
            m_Data = new double[50];
            for(int i=0; i<50; i++)
            {  
                m_Data[i] = 0;
            }
            // Picks the year-suffixed tables, such as TSUNABO and JSO with this year appended,
            // that the report-date queries read.
            aStartYear =  Convert.ToDateTime(m_Condi.StartDate).Year;
            // A filter fragment on J.JSDATE. QueryComp reuses it on other columns by replacing the
            // text J.JSDATE, and the trailing space lets the next fragment be appended directly.
            aDuration = "AND J.JSDATE = " + UBString.QuotedStr(m_Condi.StartDate) + " ";
        }

        #endregion

        #region Public member(s)

        /// <summary>
        /// Returns the filled table when LoadData succeeds, and a new DataTable with no columns
        /// otherwise, so callers get a non-null table either way. The report is built and shown
        /// only on success.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable aDataTable = new DataTable();
            
            if (this.LoadData())
            {                
                rep_FStatReps_MNDayMain aMain = new rep_FStatReps_MNDayMain();                
                ActiveReport aReport = new ActiveReport();

                // The report reads its fields from ManageDayInfoList's table, which holds the
                // single row CombineQuery filled.
                aMain.DataSource = this.ManageDayInfoList.DataTable;
                             
                // Each DataField string has to match a column name in that table for the field to
                // show a value. The BHJ columns written by CombineQuery have no field bound here.
                aMain.lblCHOCNT.DataField= "CHOCNT";
                aMain.lblCNT.DataField= "CNT";
                aMain.lblINMIDCNT.DataField= "INMIDCNT";
                aMain.lblINTWCNT.DataField="INTWCNT";
                aMain.lblJAECNT.DataField= "JAECNT";
                aMain.lblNEWINCNT.DataField= "NEWINCNT";
                aMain.lblNEWPA.DataField= "NEWPA";
                aMain.lblOUTCNT.DataField= "OUTCNT";
                aMain.lblRATENEWPA.DataField= "RATENEWPA";
                aMain.tbBONNGY.DataField= "BONNGY";
                aMain.tbCHOBONNGY.DataField= "CHOBONNGY";
                aMain.tbCHOTOT.DataField= "CHOTOT";
                aMain.tbCHOTOTBON.DataField= "CHOTOTBON";
                aMain.tbINMIDBONNGY.DataField= "INMIDBONNGY";
                aMain.tbINMIDTOT.DataField= "INMIDTOT";
                aMain.tbINMIDTOTBON.DataField= "INMIDTOTBON";
                aMain.tbINTWBONNGY.DataField= "INTWBONNGY";
                aMain.tbINTWTOT.DataField= "INTWTOT";
                aMain.tbINTWTOTBON.DataField= "INTWTOTBON";
                aMain.tbJAEBONNGY.DataField= "JAEBONNGY";
                aMain.tbJAETOT.DataField= "JAETOT";
                aMain.tbJAETOTBON.DataField= "JAETOTBON";
                aMain.tbOUTPERBONNGY.DataField= "OUTPERBONNGY";
                aMain.tbOUTPERTOT.DataField= "OUTPERTOT";
                aMain.tbOUTPERTOTBON.DataField= "OUTPERTOTBON";
                aMain.tbTOT.DataField= "TOT";
                aMain.tbTOTBON.DataField= "TOTBON";
                aMain.lblTOOUTCNT.DataField = "TOOUTCNT";
                aMain.lblTOINCNT.DataField = "TOINCNT";
                aMain.lblTOTWCNT.DataField = "TOTWCNT";
                aMain.tbTOTOT.DataField = "TOTOT";
                aMain.lblYEOUTCNT.DataField = "YEOUTCNT";
                aMain.lblYEINCNT.DataField = "YEINCNT";
                aMain.lblYETWCNT.DataField = "YETWCNT";
                aMain.tbYETOT.DataField = "YETOT";
                aMain.lblYERATE.DataField = "YERATE";
                aMain.lblBFOUTCNT.DataField = "BFOUTCNT";
                aMain.lblBFINCNT.DataField = "BFINCNT";
                aMain.lblBFTWCNT.DataField = "BFTWCNT";
                aMain.tbBFTOT.DataField = "BFTOT";
                aMain.lblBFRATE.DataField = "BFRATE";
                aMain.lblTMOUTCNT.DataField = "TMOUTCNT";
                aMain.lblTMINCNT.DataField = "TMINCNT";
                aMain.lblTMTWCNT.DataField = "TMTWCNT";
                aMain.tbTMTOT.DataField = "TMTOT";
                aMain.lblTMRATE.DataField = "TMRATE";
                aMain.lblDay.DataField = "DAY";                              
                
                aReport = aMain;
                // The viewer is given the report's document before Run, so it shows the pages that
                // Run then generates.
                m_View.Document = aReport.Document;
                aReport.Run(true);
                               
                // This is the table from ManageDayInfoList.DataTable, which the next LoadData
                // clears before refilling.
                aDataTable = this.ManageDayInfoList.DataTable;
            }

            return aDataTable;
        }
        #endregion

        #region DataBinding method

        /// <summary>
        /// Returns false when m_DataSet is null or the list's Count is negative. Otherwise it
        /// resets all state and recomputes. Exceptions from the queries or conversions are not
        /// caught and pass up through ExecuteLoad.
        /// </summary>
        private bool LoadData()
        {
            bool aRet = false;
            
            if (m_DataSet != null)
            {
                // Clearing both the dataset and the list's table leaves no row from an earlier
                // run, so the row SetDataRow adds is the only one.
                m_DataSet.Clear();
                m_ManageDayInfoList.DataTable.Clear();
                // The slots must start at zero. QueryComp adds into slots 46 to 49 across several
                // sections and leaves ratio slots untouched when a divisor is zero, so stale
                // values from a previous run would otherwise be added in or shown.
                Array.Clear(m_Data, 0, m_Data.Length);
                CombineQuery();  
                if (m_ManageDayInfoList.Count >= 0)
                {
                    aRet = true;
                }
                return aRet;    
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Order matters. SetDataRow adds the row first so GetItem(0) has a row to fetch, QueryComp
        /// then fills m_Data, and only after that are the slots copied into the row as strings.
        /// </summary>
        private void CombineQuery()
        {
            UBDataRowInfo aInfo;
            
            SetDataRow();
            QueryComp();
            aInfo = this.m_ManageDayInfoList.GetItem(0);

            // Slot-to-column map. QueryComp writes the slots by these same numbers, so both
            // methods must change together. Values go in through double.ToString, so averages and
            // rates keep their fractions.
            aInfo.SetValue(ManageDayInfoList.CNT, m_Data[0].ToString());
            aInfo.SetValue(ManageDayInfoList.TOT, m_Data[1].ToString());
            aInfo.SetValue(ManageDayInfoList.TOTBON, m_Data[2].ToString());
            aInfo.SetValue(ManageDayInfoList.BONNGY, m_Data[3].ToString());
            aInfo.SetValue(ManageDayInfoList.OUTCNT, m_Data[4].ToString());
            aInfo.SetValue(ManageDayInfoList.CHOCNT, m_Data[5].ToString());
            aInfo.SetValue(ManageDayInfoList.CHOTOT, m_Data[6].ToString());
            aInfo.SetValue(ManageDayInfoList.CHOTOTBON, m_Data[7].ToString());
            aInfo.SetValue(ManageDayInfoList.CHOBONNGY, m_Data[8].ToString());
            aInfo.SetValue(ManageDayInfoList.JAECNT, m_Data[9].ToString());
            aInfo.SetValue(ManageDayInfoList.JAETOT, m_Data[10].ToString());
            aInfo.SetValue(ManageDayInfoList.JAETOTBON, m_Data[11].ToString());
            aInfo.SetValue(ManageDayInfoList.JAEBONNGY, m_Data[12].ToString());
            aInfo.SetValue(ManageDayInfoList.INMIDCNT, m_Data[13].ToString());
            aInfo.SetValue(ManageDayInfoList.INMIDTOT, m_Data[14].ToString());
            aInfo.SetValue(ManageDayInfoList.INMIDTOTBON, m_Data[15].ToString());
            aInfo.SetValue(ManageDayInfoList.INMIDBONNGY, m_Data[16].ToString());
            aInfo.SetValue(ManageDayInfoList.INTWCNT, m_Data[17].ToString());
            aInfo.SetValue(ManageDayInfoList.INTWTOT, m_Data[18].ToString());
            aInfo.SetValue(ManageDayInfoList.INTWTOTBON, m_Data[19].ToString());
            aInfo.SetValue(ManageDayInfoList.INTWBONNGY, m_Data[20].ToString());
            aInfo.SetValue(ManageDayInfoList.OUTPERTOT, m_Data[21].ToString());
            aInfo.SetValue(ManageDayInfoList.OUTPERTOTBON, m_Data[22].ToString());
            aInfo.SetValue(ManageDayInfoList.OUTPERBONNGY, m_Data[23].ToString());
            aInfo.SetValue(ManageDayInfoList.NEWPA, m_Data[24].ToString());
            aInfo.SetValue(ManageDayInfoList.RATENEWPA, m_Data[25].ToString());
            aInfo.SetValue(ManageDayInfoList.NEWINCNT, m_Data[26].ToString());
            aInfo.SetValue(ManageDayInfoList.TOOUTCNT, m_Data[27].ToString());
            aInfo.SetValue(ManageDayInfoList.TOINCNT, m_Data[28].ToString());
            aInfo.SetValue(ManageDayInfoList.TOTWCNT, m_Data[29].ToString());
            aInfo.SetValue(ManageDayInfoList.TOTOT, m_Data[30].ToString());
            aInfo.SetValue(ManageDayInfoList.YEOUTCNT, m_Data[31].ToString());
            aInfo.SetValue(ManageDayInfoList.YEINCNT, m_Data[32].ToString());
            aInfo.SetValue(ManageDayInfoList.YETWCNT, m_Data[33].ToString());
            aInfo.SetValue(ManageDayInfoList.YETOT, m_Data[34].ToString());
            aInfo.SetValue(ManageDayInfoList.YERATE, m_Data[35].ToString());
            aInfo.SetValue(ManageDayInfoList.BFOUTCNT, m_Data[36].ToString());
            aInfo.SetValue(ManageDayInfoList.BFINCNT, m_Data[37].ToString());
            aInfo.SetValue(ManageDayInfoList.BFTWCNT, m_Data[38].ToString());
            aInfo.SetValue(ManageDayInfoList.BFTOT, m_Data[39].ToString());
            aInfo.SetValue(ManageDayInfoList.BFRATE, m_Data[40].ToString());
            aInfo.SetValue(ManageDayInfoList.TMOUTCNT, m_Data[41].ToString());
            aInfo.SetValue(ManageDayInfoList.TMINCNT, m_Data[42].ToString());
            aInfo.SetValue(ManageDayInfoList.TMTWCNT, m_Data[43].ToString());
            aInfo.SetValue(ManageDayInfoList.TMTOT, m_Data[44].ToString());
            aInfo.SetValue(ManageDayInfoList.TMRATE, m_Data[45].ToString());

            // Slots 46 to 49 hold the combined outpatient sums for CHOJAE 3 to 6. They are stored
            // in the row even though ExecuteLoad binds no report field to them.
            aInfo.SetValue(ManageDayInfoList.BHJCNT, m_Data[46].ToString());
            aInfo.SetValue(ManageDayInfoList.BHJTOT, m_Data[47].ToString());
            aInfo.SetValue(ManageDayInfoList.BHJTOTBON, m_Data[48].ToString());
            aInfo.SetValue(ManageDayInfoList.BHJBONNGY, m_Data[49].ToString());

            // DAY takes StartDate's own ToString text rather than a formatted date, and replaces
            // the placeholder "0" set by SetDataRow.
            aInfo.SetValue(ManageDayInfoList.DAY, m_Condi.StartDate.ToString());
        }

        /// <summary>
        /// Adds one row with every column, DAY included, set to the string "0", so any column
        /// QueryComp never reaches still reads as zero. It relies on LoadData having cleared the
        /// table, so this row is the only one.
        /// </summary>
        private void SetDataRow()
        {
            DataRow aRow = this.m_ManageDayInfoList.DataTable.NewRow();
            aRow[ManageDayInfoList.CNT.ColumnName] = "0";
            aRow[ManageDayInfoList.TOT.ColumnName] = "0";
            aRow[ManageDayInfoList.TOTBON.ColumnName] = "0";
            aRow[ManageDayInfoList.BONNGY.ColumnName] = "0";
            aRow[ManageDayInfoList.OUTCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.CHOCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.CHOTOT.ColumnName] = "0";
            aRow[ManageDayInfoList.CHOTOTBON.ColumnName] = "0";
            aRow[ManageDayInfoList.CHOBONNGY.ColumnName] = "0";
            aRow[ManageDayInfoList.JAECNT.ColumnName] = "0";
            aRow[ManageDayInfoList.JAETOT.ColumnName] = "0";
            aRow[ManageDayInfoList.JAETOTBON.ColumnName] = "0";
            aRow[ManageDayInfoList.JAEBONNGY.ColumnName] = "0";
            aRow[ManageDayInfoList.INMIDCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.INMIDTOT.ColumnName] = "0";
            aRow[ManageDayInfoList.INMIDTOTBON.ColumnName] = "0";
            aRow[ManageDayInfoList.INMIDBONNGY.ColumnName] = "0";
            aRow[ManageDayInfoList.INTWCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.INTWTOT.ColumnName] = "0";
            aRow[ManageDayInfoList.INTWTOTBON.ColumnName] = "0";
            aRow[ManageDayInfoList.INTWBONNGY.ColumnName] = "0";
            aRow[ManageDayInfoList.OUTPERTOT.ColumnName] = "0";
            aRow[ManageDayInfoList.OUTPERTOTBON.ColumnName] = "0";
            aRow[ManageDayInfoList.OUTPERBONNGY.ColumnName] = "0";
            aRow[ManageDayInfoList.NEWPA.ColumnName] = "0";
            aRow[ManageDayInfoList.RATENEWPA.ColumnName] = "0";
            aRow[ManageDayInfoList.NEWINCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.TOOUTCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.TOINCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.TOTWCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.TOTOT.ColumnName] = "0";
            aRow[ManageDayInfoList.YEOUTCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.YEINCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.YETWCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.YETOT.ColumnName] = "0";
            aRow[ManageDayInfoList.YERATE.ColumnName] = "0";
            aRow[ManageDayInfoList.BFOUTCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.BFINCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.BFTWCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.BFTOT.ColumnName] = "0";
            aRow[ManageDayInfoList.BFRATE.ColumnName] = "0";
            aRow[ManageDayInfoList.TMOUTCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.TMINCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.TMTWCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.TMTOT.ColumnName] = "0";
            aRow[ManageDayInfoList.TMRATE.ColumnName] = "0";
            aRow[ManageDayInfoList.BHJCNT.ColumnName] = "0";
            aRow[ManageDayInfoList.BHJTOT.ColumnName] = "0";
            aRow[ManageDayInfoList.BHJTOTBON.ColumnName] = "0";
            aRow[ManageDayInfoList.BHJBONNGY.ColumnName] = "0";
            aRow[ManageDayInfoList.DAY.ColumnName] = "0";
            this.m_ManageDayInfoList.DataTable.Rows.Add(aRow);
        }
        
        #region 통합일보 쿼리 작성
        /// <summary>
        /// Runs every aggregate query for the report date, the two preceding days and the three
        /// preceding calendar months, and stores raw counts and sums in m_Data. It then derives
        /// totals, per-visit averages and percentages from them. Every query limits rows to doctors
        /// listed in USERINFO with the same YOYANGNUM as m_Condi.UserId.
        /// </summary>
        private void QueryComp()
        {
            string aQuery = string.Empty;
            DataRow aRow;            
            
            for (int aSect = 0; aSect < 6; aSect++)
            {

                aQuery = "SELECT COUNT(*) AS JSCNT, " + (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)), 0) AS MONEY, " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY, ");
                aQuery += (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT)),0) AS TOTJINRYOBI, COALESCE(SUM(CAST(T.BONNGY as BIGINT)), 0) AS BONNGY " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU)),0) AS TOTJINRYOBI, ISNULL(SUM(CONVERT(BIGINT, T.BONNGY)), 0) AS BONNGY ");
                // The outpatient tables are year-suffixed, so the report date's year picks the
                // pair joined on WNO.
                aQuery += " FROM dba.TSUNABO" + aStartYear.ToString() + " T, dba.JSO" + aStartYear.ToString() + " J ";
                aQuery += "WHERE T.WNO = J.WNO ";
                aQuery += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
                aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                aQuery += aDuration; 
                // CHOJAE is compared as quoted text on PostgreSQL and as a bare number otherwise.
                // aSect 0 becomes CHOJAE 1.
                aQuery += "AND J.CHOJAE = " + (YSRConnect.UsingPostgreSql ? UBString.QuotedStr((aSect + 1).ToString()) : (aSect + 1).ToString()) + " ";
                aRow = GetDataRow(aQuery);

                // CHOJAE 1 goes to slots 5 to 8 and CHOJAE 2 to slots 9 to 12. CHOJAE 3 to 6 are
                // summed into slots 46 to 49, which are later folded into slots 9 to 12.
                if (aSect == 0)
                {
                    m_Data[5] = Convert.ToDouble(aRow["JSCNT"]);
                    m_Data[6] = Convert.ToDouble(aRow["MONEY"]);
                    m_Data[7] = Convert.ToDouble(aRow["TOTJINRYOBI"]);
                    m_Data[8] = Convert.ToDouble(aRow["BONNGY"]);
                }
                else if (aSect == 1)
                {
                    m_Data[9] = Convert.ToDouble(aRow["JSCNT"]);
                    m_Data[10] = Convert.ToDouble(aRow["MONEY"]);
                    m_Data[11] = Convert.ToDouble(aRow["TOTJINRYOBI"]);
                    m_Data[12] = Convert.ToDouble(aRow["BONNGY"]);
                }
                else
                {
                    // This accumulates, so it relies on LoadData having zeroed slots 46 to 49. For
                    // example, counts of 4, 0, 1 and 2 for CHOJAE 3 to 6 leave 7 in slot 46.
                    m_Data[46] = m_Data[46] + Convert.ToDouble(aRow["JSCNT"]);
                    m_Data[47] = m_Data[47] + Convert.ToDouble(aRow["MONEY"]);
                    m_Data[48] = m_Data[48] + Convert.ToDouble(aRow["TOTJINRYOBI"]);
                    m_Data[49] = m_Data[49] + Convert.ToDouble(aRow["BONNGY"]);
                }
            }

            //입원에서 SECT가 0이면 건강보험이고  1이면 의료보호
            for (int j = 0; j < 2; j++)
            {
                // Inpatient charges for the report date, from the year-suffixed TSUNABI table
                // joined to ADM on ADMNO, using the same three sums as the outpatient loop.
                aQuery = "SELECT COUNT(*) AS JSCNT, " + (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY AS BIGINT) + CAST(T.CHUNGGU AS BIGINT) + CAST(T.BONNGY AS BIGINT)), 0) AS MONEY, " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY,");
                aQuery += (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY AS BIGINT) + CAST(T.CHUNGGU AS BIGINT)), 0) AS TOTJINRYOBI, COALESCE(SUM(CAST(T.BONNGY AS BIGINT)), 0) AS BONNGY" : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU)), 0) AS TOTJINRYOBI, ISNULL(SUM(CONVERT(BIGINT, T.BONNGY)), 0) AS BONNGY");
                aQuery += " FROM dba.TSUNABI" + aStartYear.ToString() + " T, dba.ADM A ";
                aQuery += "WHERE T.ADMNO = A.ADMNO ";
                aQuery += "AND A.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
                aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                // The shared date fragment is reused with the column swapped to T.PAYDATE, so
                // inpatient charges are matched by PAYDATE.
                aQuery += aDuration.Replace("J.JSDATE", "T.PAYDATE"); ;
                aQuery += "AND T.SECT = " + j.ToString() + " ";
                aRow = GetDataRow(aQuery);

                // SECT 0 fills slots 13 to 16 and SECT 1 fills slots 17 to 20.
                if (j == 0)
                {
                    m_Data[13] = Convert.ToDouble(aRow["JSCNT"]);
                    m_Data[14] = Convert.ToDouble(aRow["MONEY"]);
                    m_Data[15] = Convert.ToDouble(aRow["TOTJINRYOBI"]);
                    m_Data[16] = Convert.ToDouble(aRow["BONNGY"]);
                }
                else
                {
                    m_Data[17] = Convert.ToDouble(aRow["JSCNT"]);
                    m_Data[18] = Convert.ToDouble(aRow["MONEY"]);
                    m_Data[19] = Convert.ToDouble(aRow["TOTJINRYOBI"]);
                    m_Data[20] = Convert.ToDouble(aRow["BONNGY"]);
                }
            }

            // 신환자
            aQuery = "SELECT SUM(CNT) AS CNT FROM (";
            aQuery += "SELECT COUNT(*) AS CNT ";
            // Counts joined rows whose P.STARTDATE and J.JSDATE both equal the report date: the
            // first fragment is the date filter moved onto P.STARTDATE and the second is the
            // J.JSDATE filter. The count is taken once through the JSO table and once through the
            // JSI table for the year, and the outer SUM adds the two.
            aQuery += "FROM dba.PATIENT1 P, dba.JSO" + aStartYear.ToString() + " J ";
            aQuery += "WHERE P.CNO = J.CNO ";
            aQuery += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
            aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
            aQuery += aDuration.Replace("J.JSDATE", "P.STARTDATE"); ;
            aQuery += aDuration;
            aQuery += "UNION ALL ";
            aQuery += "SELECT COUNT(*) AS CNT ";
            aQuery += "FROM dba.PATIENT1 P, dba.JSI" + aStartYear.ToString() + " J ";
            aQuery += "WHERE P.CNO = J.CNO ";
            aQuery += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
            aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
            aQuery += aDuration.Replace("J.JSDATE", "P.STARTDATE"); ;
            aQuery += aDuration;
            aQuery += ") AS B ";
         
            aRow = GetDataRow(aQuery);
            // The outer SUM runs over two UNION ALL rows that each come from a COUNT, so it is
            // never NULL.
            m_Data[24] = Convert.ToDouble(aRow["CNT"]);
            
            //입원
            for (int k = 0; k < 2; k++)
            {
                // Counts ADM rows for the report date without any year table. k 0 matches IWDATE
                // and k 1 matches TWDATE, with the date reformatted as yyyy-MM-dd instead of using
                // aDuration's text.
                aQuery = "SELECT COUNT(*) AS CNT FROM dba.ADM ";
                if (k == 0)
                {
                    aQuery += "WHERE IWDATE = " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).ToString("yyyy-MM-dd")) + " ";
                }
                else
                {
                    aQuery += "WHERE TWDATE = " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).ToString("yyyy-MM-dd")) + " ";
                }

                aQuery += "AND DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
                aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";

                aRow = GetDataRow(aQuery);

                if (k == 0)
                {
                    // The IWDATE count is stored in both slot 28 and slot 26, which the report
                    // binds as TOINCNT and NEWINCNT.
                    m_Data[28] = m_Data[26] = Convert.ToDouble(aRow["CNT"]);
                }
                else
                {
                    // The TWDATE count goes to slot 29, bound as TOTWCNT.
                    m_Data[29] = Convert.ToDouble(aRow["CNT"]);
                }
            }
            
            // Comparison periods. VJ_KUBUN 1 is the day before the report date, 2 is two days
            // before, and 3 is the three whole calendar months before the report date's month.
            // Each pass counts outpatient visits and sums their charges, counts IWDATE and TWDATE
            // rows in ADM, and adds inpatient charges to the outpatient charge slot.
            for (int VJ_KUBUN = 1; VJ_KUBUN <= 3; VJ_KUBUN++)
            {
                if (VJ_KUBUN == 3)
                {
                    // The three months straddle a year boundary only for report dates in February
                    // or March. For February of year Y, three months back is November of Y-1 and
                    // one month back is January of Y, so the union reads months 11 and later from
                    // the Y-1 tables and months up to 1 from the Y tables.
                    if (Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).Year != Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Year)
                    {
                        aQuery = "SELECT SUM(CNT) AS CNT, SUM(MONEY) AS MONEY FROM ( ";
                        aQuery += (YSRConnect.UsingPostgreSql ? "SELECT COUNT(*) AS CNT, COALESCE(SUM(CAST(T.BONGY AS BIGINT) + CAST(T.CHUNGGU AS BIGINT) + CAST(T.BONNGY AS BIGINT)), 0) AS MONEY " : "SELECT COUNT(*) AS CNT, ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY ");
                        aQuery += " FROM dba.TSUNABO" + (aStartYear - 1).ToString() + " T, dba.JSO" + (aStartYear - 1).ToString() + " J ";
                        aQuery += "WHERE T.WNO = J.WNO ";
                        aQuery += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
                        aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                        aQuery += "AND MONTH(J.JSDATE) >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).Month.ToString());
                        aQuery += "UNION ALL ";
                        aQuery += (YSRConnect.UsingPostgreSql ? "SELECT COUNT(*) AS CNT, COALESCE(SUM(CAST(T.BONGY AS BIGINT) + CAST(T.CHUNGGU AS BIGINT) + CAST(T.BONNGY AS BIGINT)), 0) AS MONEY " : "SELECT COUNT(*) AS CNT, ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY ");
                        aQuery += " FROM dba.TSUNABO" + aStartYear.ToString() + " T, dba.JSO" + aStartYear.ToString() + " J ";
                        aQuery += "WHERE T.WNO = J.WNO ";
                        aQuery += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
                        aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                        aQuery += "AND MONTH(J.JSDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Month.ToString());
                        aQuery += ") AS A ";
                    }
                    else
                    {
                        // Within one year, the tables come from the year of one month back. A
                        // report date in January of year Y reads months 10 to 12 of the Y-1
                        // tables.
                        aQuery = (YSRConnect.UsingPostgreSql ? "SELECT COUNT(*) AS CNT, COALESCE(SUM(CAST(T.BONGY AS BIGINT) + CAST(T.CHUNGGU AS BIGINT) + CAST(T.BONNGY AS BIGINT)), 0) AS MONEY " : "SELECT COUNT(*) AS CNT, ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY ");
                        aQuery += " FROM dba.TSUNABO" + Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Year.ToString() + " T, dba.JSO" + Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Year.ToString() + " J ";
                        aQuery += "WHERE T.WNO = J.WNO ";
                        aQuery += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
                        aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                        aQuery += "AND MONTH(J.JSDATE) >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).Month.ToString());
                        aQuery += "AND MONTH(J.JSDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Month.ToString());
                    }
                }
                else
                {
                    aQuery = (YSRConnect.UsingPostgreSql ? "SELECT COUNT(*) AS CNT, COALESCE(SUM(CAST(T.BONGY AS BIGINT) + CAST(T.CHUNGGU AS BIGINT) + CAST(T.BONNGY AS BIGINT)), 0) AS MONEY " : "SELECT COUNT(*) AS CNT, ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY ");
                    aQuery += " FROM dba.TSUNABO" + Convert.ToDateTime(m_Condi.StartDate).AddDays(-VJ_KUBUN).Year.ToString() + " T, dba.JSO" + Convert.ToDateTime(m_Condi.StartDate).AddDays(-VJ_KUBUN).Year.ToString() + " J ";
                    aQuery += "WHERE T.WNO = J.WNO ";
                    aQuery += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
                    aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                    // Passes 1 and 2 read the tables of the year of the day they look back to, so a
                    // day back in the previous year is looked up in that year's table.
                    aQuery += "AND J.JSDATE = " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddDays(-VJ_KUBUN).ToString("yyyy-MM-dd"));
                }
                
                aRow = GetDataRow(aQuery);
                
                // The day before goes to slots 31 and 34, and two days before to slots 36 and 39.
                // The money slots receive inpatient charges later in the same pass.
                if (VJ_KUBUN == 1)
                {
                    m_Data[31] = Convert.ToDouble(aRow["CNT"]);
                    m_Data[34] = Convert.ToDouble(aRow["MONEY"]);
                }
                else if (VJ_KUBUN == 2)
                {
                    m_Data[36] = Convert.ToDouble(aRow["CNT"]);
                    m_Data[39] = Convert.ToDouble(aRow["MONEY"]);
                }
                else if (VJ_KUBUN == 3)
                {
                    // The three-month totals are divided by a fixed 90 to give a per-day average,
                    // whatever the actual day count of those months. For example, 180 visits give
                    // 2 in slot 41.
                    m_Data[41] = (Convert.ToDouble(aRow["CNT"]) / 90);
                    m_Data[44] = (Convert.ToDouble(aRow["MONEY"]) / 90);
                }

                // aDaysCount is the number of days in the month one month back. Only pass 3 uses
                // it, to build that month's last date.
                var aDateTime = Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1);
                int aDaysCount = System.DateTime.DaysInMonth(aDateTime.Year, aDateTime.Month);
                aQuery = "SELECT COUNT(*) AS CNT FROM dba.ADM ";
                if (VJ_KUBUN == 3)
                {
                    aQuery += "WHERE IWDATE >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).ToString("yyyy-MM-01"));
                    // The day count is spliced into the format string as literal digits, so when
                    // one month back is a 30-day month the upper bound becomes that month's 30th.
                    aQuery += "AND IWDATE <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).ToString("yyyy-MM-" + aDaysCount));
                }
                else
                {
                    // Passes 1 and 2 count ADM rows whose IWDATE is exactly the looked-back day.
                    // Results go to slots 32 and 37, and for pass 3 to slot 42 as a per-day
                    // average over 90.
                    aQuery += "WHERE IWDATE = " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddDays(-VJ_KUBUN).ToString("yyyy-MM-dd"));
                }
                aQuery += "AND DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
                aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                aRow = GetDataRow(aQuery);
                if (VJ_KUBUN == 1)
                {
                    m_Data[32] = Convert.ToDouble(aRow["CNT"]);
                }
                else if (VJ_KUBUN == 2)
                {
                    m_Data[37] = Convert.ToDouble(aRow["CNT"]);
                }
                else if (VJ_KUBUN == 3)
                {
                    m_Data[42] = (Convert.ToDouble(aRow["CNT"]) / 90);
                }
                        
                aQuery = "SELECT COUNT(*) AS CNT FROM dba.ADM ";
                if (VJ_KUBUN == 3)
                {
                    // The same window and per-day rule apply to TWDATE, filling slots 33, 38 and
                    // 43.
                    aQuery += "WHERE TWDATE >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).ToString("yyyy-MM-01"));
                    aQuery += "AND TWDATE <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).ToString("yyyy-MM-" + aDaysCount));
                }
                else
                {
                    aQuery += "WHERE TWDATE = " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddDays(-VJ_KUBUN).ToString("yyyy-MM-dd"));
                }
                aQuery += "AND DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
                aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                aRow = GetDataRow(aQuery);

                if (VJ_KUBUN == 1)
                {
                    m_Data[33] = Convert.ToDouble(aRow["CNT"]);
                }
                else if (VJ_KUBUN == 2)
                {
                    m_Data[38] = Convert.ToDouble(aRow["CNT"]);
                }
                else if (VJ_KUBUN == 3)
                {
                    m_Data[43] = (Convert.ToDouble(aRow["CNT"]) / 90);
                }

                // Inpatient charges for the same period, matched by PAYDATE, follow the same
                // year-split rule as the outpatient query at the top of this pass. Only MONEY is
                // read.
                if (VJ_KUBUN == 3)
                {
                    if (Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).Year != Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Year)
                    {
                        aQuery = "SELECT SUM(MONEY) AS MONEY FROM ( ";
                        aQuery += (YSRConnect.UsingPostgreSql ? "SELECT COALESCE(SUM(CAST(T.BONGY AS BIGINT) + CAST(T.CHUNGGU AS BIGINT) + CAST(T.BONNGY AS BIGINT)), 0) AS MONEY " : "SELECT ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY ");
                        aQuery += " FROM dba.TSUNABI" + (aStartYear - 1).ToString() + " T, dba.ADM A ";
                        aQuery += "WHERE T.ADMNO = A.ADMNO ";
                        aQuery += "AND A.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
                        aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                        aQuery += "AND MONTH(T.PAYDATE) >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).Month.ToString());
                        aQuery += "UNION ALL ";
                        aQuery += (YSRConnect.UsingPostgreSql ? "SELECT COALESCE(SUM(CAST(T.BONGY AS BIGINT) + CAST(T.CHUNGGU AS BIGINT) + CAST(T.BONNGY AS BIGINT)), 0) AS MONEY " : "SELECT ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY ");
                        aQuery += " FROM dba.TSUNABI" + aStartYear.ToString() + " T, dba.ADM A ";
                        aQuery += "WHERE T.ADMNO = A.ADMNO ";
                        aQuery += "AND A.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
                        aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                        aQuery += "AND MONTH(T.PAYDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Month.ToString());
                        aQuery += ") AS A ";
                    }
                    else
                    {
                        aQuery = (YSRConnect.UsingPostgreSql ? "SELECT COALESCE(SUM(CAST(T.BONGY AS BIGINT) + CAST(T.CHUNGGU AS BIGINT) + CAST(T.BONNGY AS BIGINT)), 0) AS MONEY" : "SELECT ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY");
                        aQuery += " FROM dba.TSUNABI" + Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Year.ToString() + " T, dba.ADM A ";
                        aQuery += "WHERE T.ADMNO = A.ADMNO ";
                        aQuery += "AND A.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
                        aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                        aQuery += "AND MONTH(T.PAYDATE) >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).Month.ToString());
                        aQuery += "AND MONTH(T.PAYDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Month.ToString());
                    }
                }
                else
                {
                    aQuery = (YSRConnect.UsingPostgreSql ? "SELECT COALESCE(SUM(CAST(T.BONGY AS BIGINT) + CAST(T.CHUNGGU AS BIGINT) + CAST(T.BONNGY AS BIGINT)), 0) AS MONEY" : "SELECT ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY");
                    aQuery += " FROM dba.TSUNABI" + Convert.ToDateTime(m_Condi.StartDate).AddDays(-VJ_KUBUN).Year.ToString() + " T, dba.ADM A ";
                    aQuery += "WHERE T.ADMNO = A.ADMNO ";
                    aQuery += "AND A.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
                    aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                    aQuery += "AND T.PAYDATE = " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddDays(-VJ_KUBUN).ToString("yyyy-MM-dd"));
                }
                
                aRow = GetDataRow(aQuery);

                if (VJ_KUBUN == 1)
                {
                    // Adds to the outpatient money already in the slot, so slots 34, 39 and 44
                    // hold outpatient plus inpatient charges. The outpatient query must come first
                    // in the pass, because it assigns these slots rather than adding to them.
                    m_Data[34] = (Convert.ToDouble(aRow["MONEY"]) + m_Data[34]);
                }
                else if (VJ_KUBUN == 2)
                {
                    m_Data[39] = (Convert.ToDouble(aRow["MONEY"]) + m_Data[39]);
                }
                else if (VJ_KUBUN == 3)
                {
                    m_Data[44] = (Convert.ToDouble(aRow["MONEY"]) / 90) + m_Data[44];
                }
            }

            // Folds CHOJAE 3 to 6 into the CHOJAE 2 slots, so slots 9 to 12 cover every CHOJAE
            // value except 1. This must run before the totals below read slot 9.
            m_Data[9] = m_Data[9] + m_Data[46];
            m_Data[10] = m_Data[10] + m_Data[47];
            m_Data[11] = m_Data[11] + m_Data[48];
            m_Data[12] = m_Data[12] + m_Data[49];

            // Slots 4 and 27 both hold all outpatient visits. For example, 40 for CHOJAE 1 and 20
            // for the rest give 60.
            m_Data[4] = m_Data[27] = m_Data[5] + m_Data[9];
            // Adds both SECT inpatient counts. For example, 60 outpatient visits plus 5 and 3 give
            // 68.
            m_Data[0] = m_Data[4] + m_Data[13] + m_Data[17];
            // Total MONEY across outpatient and inpatient, kept in slot 30 as well as the report
            // day's figure for the comparisons below. Slots 2 and 3 add TOTJINRYOBI and BONNGY the
            // same way.
            m_Data[1] = m_Data[30] = m_Data[6] + m_Data[10] + m_Data[14] + m_Data[18];
            m_Data[2] = m_Data[7] + m_Data[11] + m_Data[15] + m_Data[19];
            m_Data[3] = m_Data[8] + m_Data[12] + m_Data[16] + m_Data[20];

            // Per-outpatient averages use only the outpatient sums. With no outpatient visits, the
            // slots keep the zero set by LoadData. For example, MONEY of 1,200,000 over 60 visits
            // puts 20,000 in slot 21.
            if (m_Data[4] != 0)
            {
                m_Data[21] = (m_Data[6] + m_Data[10]) / m_Data[4];
                m_Data[22] = (m_Data[7] + m_Data[11]) / m_Data[4];
                m_Data[23] = (m_Data[8] + m_Data[12]) / m_Data[4];
            }
            
            // New patients as a percentage of outpatient visits: 3 over 60 gives 5. The slot stays
            // 0 when either value is zero.
            if (m_Data[27] != 0)
            {
                if (m_Data[24] != 0)
                {
                    m_Data[25] = (m_Data[24] / m_Data[27]) * 100;
                }
            }
            
            // Slots 35, 40 and 45 give the report day's total charges in slot 30 as a percentage
            // of the day before, two days before and the three-month daily average. For example,
            // 1,500,000 against 1,200,000 gives 125. Each stays 0 when either value is zero, which
            // also avoids dividing by zero.
            if (m_Data[30] != 0)
            {
                if (m_Data[34] != 0)
                {
                    m_Data[35] = (m_Data[30] / m_Data[34]) * 100;
                }
            }
            
            if (m_Data[30] != 0)
            {
                if (m_Data[39] != 0)
                {
                    m_Data[40] = (m_Data[30] / m_Data[39]) * 100;
                }
            }

            if (m_Data[30] != 0)
            {
                if (m_Data[44] != 0)
                {
                    m_Data[45] = (m_Data[30] / m_Data[44]) * 100;
                }
            }
        }

        /// <summary>
        /// Runs the query through YSRConnect.YSRExecuteFill with the table name PATIENT and returns
        /// the first row. Every query here is an aggregate without GROUP BY, which returns one row
        /// even when nothing matches.
        /// </summary>
        private DataRow GetDataRow(string aQuery)
        {
            return YSRConnect.YSRExecuteFill(aQuery, "PATIENT").Rows[0];
        }
        #endregion
        #endregion

        #region Private field
        /// <summary>
        /// Wraps the report table. It is created once in InitDataValue over m_DataSet and cleared
        /// on every LoadData.
        /// </summary>
        private ManageDayInfoList m_ManageDayInfoList; 
        private DataSet m_DataSet;
        /// <summary>
        /// Each instance keeps its own condition, viewer, year, date filter and figures.
        /// </summary>
        private string m_SubQuery = string.Empty;
        /// <summary>
        /// StartDate and UserId from this condition feed every query.
        /// </summary>
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Static name given to every instance's DataSet.
        /// </summary>
        private static string m_DataSetName = "ManageDayInfoSet";
        /// <summary>
        /// Year of the condition's StartDate, fixed at construction. It selects the report-date
        /// tables, and minus one gives the previous-year tables in the three-month window.
        /// </summary>
        private int aStartYear;
        /// <summary>
        /// Date filter built once at construction and reused with different columns.
        /// </summary>
        private string aDuration;
        /// <summary>
        /// Viewer that ExecuteLoad points at the generated report document.
        /// </summary>
        private DataDynamics.ActiveReports.Viewer.Viewer m_View;
        /// <summary>
        /// Working figures indexed 0 to 49. QueryComp fills them and CombineQuery copies them into
        /// the row by the same indices.
        /// </summary>
        private double[] m_Data;
  
        #endregion
    }
}
