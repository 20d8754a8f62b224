/*
 * Loads a patient's chart data and patient lists through Dapper from tables split by year, with
 * SQL text that differs between PostgreSQL and the other database type. UBPatientRecordModel needs
 * Connection set first. Load fetches the patient row by chart number, then fills the out and in
 * record lists from the current year back ten years. LoadDisease, LoadTreatment and
 * LoadChoiceHospital load lazily: flags guard them, and a reload argument bypasses the flags.
 * UBPatientSearchModel builds filtered, sorted patient lists into one shared result list. On
 * PostgreSQL, each loaded pregi is replaced by what FormModel.GetDecryptRegiNum returns for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using Dapper;
using System.Data;

namespace NorlaDor.Ysr.Model
{
    //차트에서 사용.
    public class UBPatientRecordModel
    {
        protected UBPatientData patient;                    // contains patient data (PATIENT and PATIENT1)

        protected List<UBPatientOutData> outRecords = new List<UBPatientOutData>();     // contains patient outrecord data
        /// <summary>
        /// Every in row in load order; inRecordMasters holds the same rows grouped by admno, and
        /// LoadInDate refills both lists together.
        /// </summary>
        protected List<UBPatientInData> inRecords = new List<UBPatientInData>();
        protected List<UBPatientInMaster> inRecordMasters = new List<UBPatientInMaster>();
        /// <summary>
        /// Same list instance that CHospital returns; LoadChoiceHospital clears and refills it
        /// rather than replacing it, so references callers already hold stay current.
        /// </summary>
        public List<ChoiceHospital> cHospitals = new List<ChoiceHospital>();
        /// <summary>
        /// Set once LoadChoiceHospital has filled cHospitals; Load resets it when the patient
        /// changes or a reload is asked, so the next LoadChoiceHospital call queries again.
        /// </summary>
        private bool bHasChoiceHospital = false;
        

        public UBPatientRecordModel()
        {
            
        }
        /// <summary>
        /// Must be set before loading: Load returns silently while it is null, but the other
        /// loaders use it directly.
        /// </summary>
        public DbConnection Connection { get; set; }
        public UBPatientData Patient { get { return patient; } }
        public List<UBPatientOutData> OutRecord
        { get { return outRecords; } }
        public List<UBPatientInData> InRecord
        { get { return inRecords; } }
        public List<UBPatientInMaster> InRecordMaster
        { get { return inRecordMasters; } }
        public List<ChoiceHospital> CHospital
        { get { return cHospitals; } }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. a'b
        /// becomes a''b; null stays null, which concatenates into the SQL as an empty string.
        /// </summary>
        internal static string QuoteSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public void Load(string chartNo, bool bReload = false)
        
        {
            // With no connection the model keeps whatever it held before.
            if (Connection == null)
            {
                return;
            }
                // The same chartNo already loaded and no bReload means nothing is queried;
                // otherwise the lists and the choice hospital flag are reset before requerying. On
                // a first load patient is null and these clears are skipped, but LoadOutDate and
                // LoadInDate clear their own lists anyway.
                if (patient != null)
                {
                    if (patient.ChartNo == chartNo && !bReload)
                        return;
                    outRecords.Clear();
                    inRecords.Clear();
                    cHospitals.Clear();
                    bHasChoiceHospital = false;
                }
                patient = new UBPatientData();
                // PATIENT is joined to PATIENT1 on CNO, so a chart number with no PATIENT1 row
                // yields no patient.
                string sql = "SELECT PATIENT.cno,patient,gender,birthday,pregi,postnum,address,tel,smemo,lastvisit,ucode,uname,udept,cardnum,father,crelation,fregi,email,tel2 from PATIENT,PATIENT1 WHERE PATIENT.CNO = PATIENT1.CNO AND PATIENT.CNO = '" + QuoteSql(chartNo) + "'";
                List<UBPatientData> list = new List<UBPatientData>();
                list = Connection.Query<UBPatientData>(sql).AsList();
                // Only the first row is kept; no row sets patient to null, and the record loaders
                // below then leave their lists empty.
                if (list.Count > 0)
                    patient = list[0];
                else
                    patient = null;
                // On PostgreSQL only, pregi and fregi are replaced by what
                // FormModel.GetDecryptRegiNum returns for them; the null check keeps a missing
                // patient from being dereferenced.
                if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre && patient != null)
                {
                    patient.pregi = FormModel.GetDecryptRegiNum(patient.pregi);
                    patient.fregi = FormModel.GetDecryptRegiNum(patient.fregi);
                }
            // Out records load before in records, so when both have a row dated today, TodayRecord
            // ends up as the in record because the last one set wins.
            LoadOutDate(patient);
            LoadInDate(patient);
        }

        /// <summary>
        /// Set by LoadOutDate and LoadInDate to the last loaded record whose InDate is today; left
        /// unchanged when no record is from today.
        /// </summary>
        public UBPatientRecordData TodayRecord { get; set; }

        /// <summary>
        /// Only year, month and day are compared with DateTime.Today, so any time on the current
        /// date counts.
        /// </summary>
        protected bool IsToday(DateTime d1)
        {
            if (d1.Year == DateTime.Today.Year && d1.Month == DateTime.Today.Month && d1.Day == DateTime.Today.Day)
                return true;
            else return false;
        }

        /// <summary>
        /// Clears both in lists, then queries one JSI table per year from the current year back ten
        /// years, 11 tables in all: for current year Y, JSIY down to JSI(Y-10), each joined to ADM
        /// on ADMNO. Rows are appended newest year first and, within a year, by JSDATE descending.
        /// </summary>
        public void LoadInDate(UBPatientData patient)
        {
            inRecordMasters.Clear();
            inRecords.Clear();
            if (patient == null) return;

            int startYear = DateTime.Today.Year - 10;
            for (int year = DateTime.Today.Year; year >= startYear; year--)
            {
                // The year becomes the table suffix and the chart number goes quoted into the
                // literal; the PostgreSQL form below qualifies every column with A.
                string quert = String.Format("SELECT JSDATE,WNO,A.DOCTORUID,B.DOCTORUID AS MASTERDOCTOR,A.ADMNO,PHENOM,IWDATE,TWDATE,WARD,ROOMNO,BEDNO,IBWONSIL,TWTRDAY,JUYAKONG,SHUT FROM JSI{0} A,ADM B WHERE A.CNO = '{1}' AND A.ADMNO = B.ADMNO ORDER BY JSDATE DESC", year, QuoteSql(patient.cno));
                if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                    quert = String.Format("SELECT A.JSDATE,A.WNO,A.DOCTORUID,B.DOCTORUID AS MASTERDOCTOR,A.ADMNO,A.PHENOM,A.IWDATE,A.TWDATE,A.WARD,A.ROOMNO,A.BEDNO,A.IBWONSIL,A.TWTRDAY,A.JUYAKONG,A.SHUT FROM JSI{0} A,ADM B WHERE A.CNO = '{1}' AND A.ADMNO = B.ADMNO ORDER BY A.JSDATE DESC", year, QuoteSql(patient.cno));
                List<UBPatientInData> list = new List<UBPatientInData>();
                list = Connection.Query<UBPatientInData>(quert).AsList();
                for (int i = 0; i < list.Count; i++)
                {  
                    // Each row keeps a back reference to the loaded patient.
                    list[i].BasePatient = patient;
                    inRecords.Add(list[i]);

                    // Groups rows by admno: the first row seen for an admno becomes masterData and
                    // also its first child, and later rows with that admno only join childs.
                    // Because rows arrive newest first, masterData is the newest row of its admno;
                    // e.g. rows with admno 5, 7, 5 give two masters, the first with two children.
                    UBPatientInMaster findedmaster = inRecordMasters.FirstOrDefault(x => x.masterData.admno == list[i].admno);
                    if (findedmaster == null)
                    {
                        findedmaster = new UBPatientInMaster();
                        findedmaster.masterData = list[i];
                        findedmaster.childs.Add(list[i]);
                        inRecordMasters.Add(findedmaster);
                    }
                    else findedmaster.childs.Add(list[i]);

                    // A row dated today becomes TodayRecord and has its diseases loaded at once;
                    // if several rows match, the last one stays.
                    if (IsToday(list[i].InDate))
                    {
                        TodayRecord = list[i];
                        LoadDisease(TodayRecord);
                    }
                }

            }

        }

        /// <summary>
        /// Same ten-year walk as LoadInDate over JSO tables, without grouping. JINTIME comes back
        /// as an 8-character INTIME: CONVERT style 8 on SQL Server gives hh:mm:ss, and PostgreSQL
        /// uses a CAST to VARCHAR(8).
        /// </summary>
        public void LoadOutDate(UBPatientData patient)
        {
            outRecords.Clear();
            if (patient == null) return;
            int startYear = DateTime.Today.Year - 10;
            for (int year = DateTime.Today.Year; year >= startYear; year--)
            {
                string query = String.Format("SELECT CONVERT(VARCHAR, JINTIME, 8) AS INTIME, JSDATE, WNO, CHOJAE, JUYAKONG, MRESULT, DOCTORUID, PHENOM, JINRYOSIL,SHUT FROM JSO{0} s WHERE CNO = '{1}' ORDER BY JSDATE DESC", year, QuoteSql(patient.cno));
                if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                    query = String.Format("SELECT CAST(JINTIME AS VARCHAR(8)) AS INTIME, JSDATE, WNO, CHOJAE, JUYAKONG, MRESULT, DOCTORUID, PHENOM, JINRYOSIL,SHUT FROM JSO{0} s WHERE CNO = '{1}' ORDER BY JSDATE DESC", year, QuoteSql(patient.cno));
                List<UBPatientOutData> list = new List<UBPatientOutData>();
                list = Connection.Query<UBPatientOutData>(query).AsList();
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].BasePatient = patient;
                    outRecords.Add(list[i]);
                    
                    if (IsToday(list[i].InDate))
                    {
                        TodayRecord = list[i];
                        LoadDisease(TodayRecord);
                    }
                }
            }
        }

        /// <summary>
        /// Loads diseases once per record: DiseaseLoaded turns later calls into no-ops unless
        /// reload is true. The table is the record's DisTableName. Out records filter by wno and in
        /// records by admno, so any record with IsOut false must be a UBPatientInData or the cast
        /// throws InvalidCastException.
        /// </summary>
        public void LoadDisease(UBPatientRecordData data, bool reload = false)
        {
            if (reload || !data.DiseaseLoaded)
            {
                data.Disease.Clear();
                string sql = "SELECT ONO,SCODE AS DISCODE,KNAME,ENAME FROM " + data.DisTableName + " WHERE WNO = " + data.wno + " ORDER BY ONO";
                if (!data.IsOut)
                {
                    UBPatientInData inData = (UBPatientInData)data;
                    sql = "SELECT ONO,SCODE AS DISCODE,KNAME,ENAME FROM " + data.DisTableName + " WHERE WNO = " + inData.admno + " ORDER BY ONO";
                }
                // DiseaseLoaded is set only after the query returns, so an exception leaves it
                // false and propagates to the caller.
                data.disease = Connection.Query<UBPatientDisease>(sql).AsList();
                data.DiseaseLoaded = true;
            }
        }

        /// <summary>
        /// Collects up to four chosen hospitals per visit within the last month, from one month
        /// before today through today. Two passes query this year's and last year's BOHOQUAL and
        /// JSO tables, so a window that crosses into a new year is covered. The SQL leaves out rows
        /// whose first slot is '0000'.
        /// </summary>
        public void LoadChoiceHospital(string chartNo, bool reload = false)
        {
            if (reload || !bHasChoiceHospital)
            {
                cHospitals.Clear();
                int year = DateTime.Today.Year;
                DateTime dtFrom = DateTime.Today;
                dtFrom = dtFrom.AddMonths(-1);
                DateTime dtTo = DateTime.Today;

                for (int i = year; i >= year - 1; i--)
                {
                    // Both bounds come from ToShortDateString, so the literal follows the current
                    // culture's short date pattern, with 00:00:00 and 23:59:59 appended to span
                    // whole days.
                    string sql = string.Format("SELECT JSDATE,CHOICEHOSNUM1,CHOICEHOSNUM2,CHOICEHOSNUM3,CHOICEHOSNUM4,CHOICEHOSNAME1,CHOICEHOSNAME2,CHOICEHOSNAME3,CHOICEHOSNAME4 FROM BOHOQUAL{0} A, JSO{1} B WHERE A.CNO='{2}' AND A.CNO = B.CNO AND A.WNO = B.WNO AND B.JSDATE >= '{3} 00:00:00' AND B.JSDATE <= '{4} 23:59:59' AND CHOICEHOSNUM1 <> '0000' ORDER BY B.JSDATE DESC", i, i, QuoteSql(chartNo), dtFrom.ToShortDateString(), dtTo.ToShortDateString());
                    List<BohoQualData> bQual = new List<BohoQualData>();
                    bQual = Connection.Query<BohoQualData>(sql).AsList();
                    // Each of the four slots is added only if it is non-empty and its hosNum is
                    // not already listed. Rows come current year first and by JSDATE descending,
                    // so a hospital keeps the date of its newest visit; e.g. the same number on
                    // two visits gives one entry dated the later visit.
                    for (int j = 0; j < bQual.Count; j++)
                    {
                        if (!string.IsNullOrEmpty(bQual[j].choicehosnum1))
                        {
                            if (cHospitals.FirstOrDefault(x => x.hosNum == bQual[j].choicehosnum1) == null)
                            {
                                ChoiceHospital hos = new ChoiceHospital();
                                hos.inDate = bQual[j].jsdate.ToShortDateString();
                                hos.hosNum = bQual[j].choicehosnum1;
                                hos.hosName = bQual[j].choicehosName1;
                                cHospitals.Add(hos);
                            }
                        }
                        if (!string.IsNullOrEmpty(bQual[j].choicehosnum2))
                        {
                            if (cHospitals.FirstOrDefault(x => x.hosNum == bQual[j].choicehosnum2) == null)
                            {
                                ChoiceHospital hos = new ChoiceHospital();
                                hos.inDate = bQual[j].jsdate.ToShortDateString();
                                hos.hosNum = bQual[j].choicehosnum2;
                                hos.hosName = bQual[j].choicehosName2;
                                cHospitals.Add(hos);
                            }
                        }
                        if (!string.IsNullOrEmpty(bQual[j].choicehosnum3))
                        {
                            if (cHospitals.FirstOrDefault(x => x.hosNum == bQual[j].choicehosnum3) == null)
                            {
                                ChoiceHospital hos = new ChoiceHospital();
                                hos.inDate = bQual[j].jsdate.ToShortDateString();
                                hos.hosNum = bQual[j].choicehosnum3;
                                hos.hosName = bQual[j].choicehosName3;
                                cHospitals.Add(hos);
                            }
                        }
                        if (!string.IsNullOrEmpty(bQual[j].choicehosnum4))
                        {
                            if (cHospitals.FirstOrDefault(x => x.hosNum == bQual[j].choicehosnum4) == null)
                            {
                                ChoiceHospital hos = new ChoiceHospital();
                                hos.inDate = bQual[j].jsdate.ToShortDateString();
                                hos.hosNum = bQual[j].choicehosnum4;
                                hos.hosName = bQual[j].choicehosName4;
                                cHospitals.Add(hos);
                            }
                        }
                    }
                }
                bHasChoiceHospital = true;
            }
        }


        /// <summary>
        /// Loads treatments once per record like LoadDisease, joining the record's four tables on
        /// WNO and ONO and filtering by its wno.
        /// </summary>
        public void LoadTreatment(UBPatientRecordData data, bool reload = false)
        {
            if (reload || !data.TreatmentLoaded)
            {
                // Any exception is caught and dropped: Treatment may already be cleared,
                // TreatmentLoaded stays false, and a later call queries again.
                try
                {
                    data.Treatment.Clear();
                    string sql = "SELECT A.ONO, viewIdx, trcode,cgcode,cgsuga,kname,ename,trday,trdose,trmethod,";
                    // PostgreSQL: QuaVaLia's TRETCO{year} holds a CGCODE too, so the order's one is named.
                    if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                        sql = "SELECT A.ONO, viewIdx, trcode,A.cgcode,cgsuga,kname,ename,trday,trdose,trmethod,";
                    sql += "item,sutak,a.sres1 as sres1Tr,a.sres2 as sres2Tr,a.mres as mresTr,";
                    sql += "a.userid,b.mres,isublab,b.sres1,b.sres2,cres,sample,trcnt,";
                    sql += "tmpvarchar1,tmpvarchar2,tmpvarchar3,tmpvarchar4,tmpvarchar5,tmpvarchar6,tmpvarchar7,tmpvarchar8,";
                    sql += "tmpvarchar9,tmpvarchar10,tmpvarchar11,tmpvarchar12,tmpvarchar13,tmpvarchar14,tmpvarchar15,";
                    sql += "jtrcm,duptrcm,pttrcm,sdtrcm,gjtrcm,prntrcm ";
                    // The column list depends on data.Year: facecode is added only after 2015 and
                    // trpassmemo only after 2020, e.g. year 2018 gets facecode but not trpassmemo.
                    if (data.Year > 2015)   // tr, duptr, pttr 2016년 이상에만 있음
                    {
                        sql += ",facecode ";
                    }
                    if (data.Year > 2020)
                    {
                        sql += ",trpassmemo ";
                    }
                    sql += "FROM " + data.TrTableName + " A," + data.TrEtcTableName + " B,"+ data.SutakcodeTableName + " C,"+ data.TrViewidxTableName + " D ";
                    sql += "WHERE A.WNO = '" + data.wno + "' AND (A.WNO = B.WNO AND A.WNO = C.WNO AND A.WNO = D.WNO) AND ";
                    // Rows whose ITEM starts with '01' are left out.
                    sql += "(A.ONO = B.ONO) AND (A.ONO = C.ONO) AND (A.ONO = D.ONO) AND LEFT(ITEM,2) <> '01'";
                    // TreatmentLoaded is set only when the query succeeds.
                    data.Treatment = Connection.Query<UBPatientTreatment>(sql).AsList();
                    data.TreatmentLoaded = true;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// True when any out record's jsdate falls on the same day as dt, compared as
        /// ToShortDateString strings; in records are not checked.
        /// </summary>
        public bool HasInDate(DateTime dt)
        {
            for (int i = 0; i < outRecords.Count; i++)
            {
                if (outRecords[i].jsdate.ToShortDateString() == dt.ToShortDateString())
                    return true;                        
            }
            return false;
        }
    }

    /// <summary>
    /// Runs patient list queries into searchResult. Each load method clears the list and then
    /// replaces it with a new one from Dapper, so callers must reread Result after every call
    /// instead of keeping the old reference.
    /// </summary>
    public class UBPatientSearchModel
    {
        // contains all patient data 
        protected List<UBPatientData> searchResult = new List<UBPatientData>();

        public UBPatientSearchModel()
        {

        }
        public List<UBPatientData> Result { get { return searchResult; } }
        public DbConnection Connection { get; set; }

        /// <summary>
        /// Takes date's first four characters as the suffix for ROUTEO table names. Non-digit
        /// characters throw ArgumentException, a string shorter than four characters throws
        /// ArgumentOutOfRangeException from Substring, and null throws NullReferenceException.
        /// </summary>
        private static string YearOf(string date)
        {
            string year = date.Substring(0, 4);
            if (!year.All(c => c >= '0' && c <= '9'))
                throw new ArgumentException("date");
            return year;
        }

        /// <summary>
        /// selectMethod picks the filter: 0 chart number contains, 1 name starts with, 2 TEL2
        /// contains, 3 registration number starts with (PREGI_SEARCH on PostgreSQL, PREGI
        /// otherwise). Any non-empty searchText counts as a search even when selectMethod has no
        /// case, and then every matching row is returned; empty text returns at most 100 rows.
        /// </summary>
        public void LoadAllPatient(int selectMethod, string searchText, int sortIndex, int sortMethod)
        {
            searchResult.Clear();
            bool bSearch = false;
            string where = "WHERE P.CNO = P2.CNO ";
            if (!String.IsNullOrEmpty(searchText))
            {
                // searchText passes through UBYsrDataConnection.LikeStr before it goes into the
                // LIKE patterns.
                searchText = UBYsrDataConnection.LikeStr(searchText);
                switch (selectMethod)
                {
                    case 0:
                        where += " AND (P.CNO LIKE '%" + searchText + "%')";
                        break;
                    case 1:
                        where += " AND (P.PATIENT LIKE '" + searchText + "%')";
                        break;
                    case 2:
                        where += " AND (P2.TEL2 like '%" + searchText + "%')";
                        break;
                    case 3:
                        if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                            where += " AND (P.PREGI_SEARCH like '" + searchText + "%')";
                        else
                            where += " AND (P.PREGI like '" + searchText + "%')";
                        break;
                }
                bSearch = true;
            }
            string orderby = "";
            // sortIndex 0 pads chart numbers on the left with 12 spaces and keeps the right 12
            // characters, so shorter numbers sort first: '9' becomes 11 spaces plus 9 and sorts
            // before '10', which gets 10 spaces, where plain text order puts '10' first.
            // PostgreSQL concatenates with || and SQL Server with +. Indexes 2 and 3 both sort by
            // LastVisit.
            switch (sortIndex)
            {
                case 0:
                    if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                        orderby = "RIGHT('            '||P.CNO,12)";
                    else
                        orderby = "RIGHT('            '+P.CNO,12)";
                    break;
                case 1:
                    orderby = "PATIENT";
                    break;
                case 2:
                    orderby = "LastVisit";
                    break;
                case 3:
                    orderby = "LastVisit";
                    break;
            }
            string order = "";
            // Only 1 gives descending; any other value keeps the default ascending order.
            if (sortMethod == 1)
                order = "DESC";
            if (bSearch)
            {
                string sql = "SELECT P.cno as cno,patient,birthday,gender,lastvisit,pregi,udept,tel2 FROM PATIENT P,PATIENT1 P2 " + where + " ORDER BY " + orderby + " " + order;
                if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                    sql = "SELECT P.cno as cno,patient,birthday,gender,lastvisit,pregi,udept,tel2 FROM PATIENT P,PATIENT1 P2 " + where + " ORDER BY " + orderby + " " + order;
                searchResult = Connection.Query<UBPatientData>(sql).AsList();
            }
            else
            {
                // The 100-row cap is TOP 100 on SQL Server and a trailing LIMIT 100 on PostgreSQL.
                string sql = "SELECT TOP 100 P.cno as cno,patient,birthday,gender,lastvisit,pregi,udept,tel2 FROM PATIENT P,PATIENT1 P2 " + where + " ORDER BY " + orderby + " " + order;
                if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                    sql = "SELECT P.cno as cno,patient,birthday,gender,lastvisit,pregi,udept,tel2 FROM PATIENT P,PATIENT1 P2 " + where + " ORDER BY " + orderby + " " + order +" LIMIT 100";
                searchResult = Connection.Query<UBPatientData>(sql).AsList();
            }

            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
            {
                for (int i = 0; i < searchResult.Count; i++)
                {
                    searchResult[i].pregi = FormModel.GetDecryptRegiNum(searchResult[i].pregi);
                }
            }
        }

        /// <summary>
        /// Same filter and sort as LoadAllPatient, but it returns an open data reader instead of
        /// filling Result and caps no rows; the caller owns the reader and must dispose it.
        /// </summary>
        public IDataReader QueryAllPatient(int selectMethod, string searchText, int sortIndex, int sortMethod)
        {
            string where = "WHERE P.CNO = P2.CNO ";
            if (!String.IsNullOrEmpty(searchText))
            {
                searchText = UBYsrDataConnection.LikeStr(searchText);
                switch (selectMethod)
                {
                    case 0:
                        where += " AND (P.CNO LIKE '%" + searchText + "%')";
                        break;
                    case 1:
                        where += " AND (P.PATIENT LIKE '" + searchText + "%')";
                        break;
                    case 2:
                        where += " AND (P2.TEL2 like '%" + searchText + "%')";
                        break;
                    case 3:
                        if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                            where += " AND (P.PREGI_SEARCH like '" + searchText + "%')";
                        else
                            where += " AND (P.PREGI like '" + searchText + "%')";
                        break;
                }
            }
            string orderby = "";
            switch (sortIndex)
            {
                case 0:
                    if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                        orderby = "RIGHT('            '||P.CNO,12)";
                    else
                        orderby = "RIGHT('            '+P.CNO,12)";
                    break;
                case 1:
                    orderby = "PATIENT";
                    break;
                case 2:
                    orderby = "LastVisit";
                    break;
                case 3:
                    orderby = "LastVisit";
                    break;
            }
            string order = "";
            if (sortMethod == 1)
                order = "DESC";
            string sql = "SELECT P.cno as cno,patient,birthday,gender,lastvisit,pregi,udept,tel2 FROM PATIENT P,PATIENT1 P2 " + where + " ORDER BY " + orderby + " " + order;
            // On PostgreSQL with no search text, the join is replaced by a PATIENT-only query that
            // reads TEL2 through a subquery. sortIndex 0 orders by intcno instead of the padded
            // CNO, 1 by PATIENT, and any other index by LASTVISIT.
            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre && String.IsNullOrEmpty(searchText))
            {
                if (sortIndex == 0)
                    sql = "SELECT P.cno as cno,patient,birthday,gender,lastvisit,pregi,udept,(select TEL2 from patient1 p1 where p.cno = p1.cno) as tel2 FROM PATIENT P ORDER BY p.intcno "+order;
                else if (sortIndex == 1)
                    sql = "SELECT P.CNO AS CNO, PATIENT, BIRTHDAY, GENDER, LASTVISIT, PREGI, UDEPT, (select TEL2 from patient1 p1 where p.cno = p1.cno) as tel2 FROM PATIENT P ORDER BY p.PATIENT " + order;
                else
                    sql = "SELECT P.CNO AS CNO, PATIENT, BIRTHDAY, GENDER, LASTVISIT, PREGI, UDEPT, (select TEL2 from patient1 p1 where p.cno = p1.cno) as tel2 FROM PATIENT P ORDER BY p.LASTVISIT " + order;
            }
            return Connection.ExecuteReader(sql);
        }

        /// <summary>
        /// Lists rows from the ROUTEO table of date's year that match that exact JSDATE, have
        /// DESTSTAT between 0 and 3 exclusive, and have PROGID '2'. Search text matches an exact
        /// chart number or a name prefix, quoted with QuoteSql rather than passed through LikeStr.
        /// </summary>
        public void LoadOutPatientStay(string date, string searchText, int sortIndex, int sortMethod)
        {
            searchResult.Clear();
            string where = "";
            if (!String.IsNullOrEmpty(searchText))
            {
                string quoted = UBPatientRecordModel.QuoteSql(searchText);
                where = " AND (CNO = '" + quoted + "' OR PATIENT LIKE '" + quoted + "%') ";
            }
            string orderby = "";
            // sortIndex 0 to 2 map to CNO, PATIENT and JSTIME.
            switch (sortIndex)
            {
                case 0:
                    orderby = "CNO";
                    break;
                case 1:
                    orderby = "PATIENT";
                    break;
                case 2:
                    orderby = "JSTIME";
                    break;
            }
            string order = "";
            if (sortMethod == 1)
                order = "DESC";

            string year = YearOf(date);

            string sql = "SELECT cno,patient,pregi,age,gender,jsdate,CONVERT(VARCHAR, jstime, 8) AS intime,deststat,destID,waitsect,udept,(SELECT tel2 FROM PATIENT1 WHERE R.CNO = PATIENT1.CNO) AS tel2 FROM ROUTEO" + year + " R WHERE DESTSTAT > 0 AND DESTSTAT < 3 " + where + " AND JSDATE = '" + UBPatientRecordModel.QuoteSql(date) + "' AND PROGID='2' ORDER BY " + orderby + " " + order;
            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                sql = "SELECT cno,patient,pregi,age,gender,jsdate,CAST(jstime as VARCHAR(8)) AS intime,deststat,destID,waitsect,udept,(SELECT tel2 FROM PATIENT1 WHERE R.CNO = PATIENT1.CNO) AS tel2 FROM ROUTEO" + year + " R WHERE DESTSTAT > 0 AND DESTSTAT < 3 " + where + " AND JSDATE = '" + UBPatientRecordModel.QuoteSql(date) + "' AND PROGID='2' ORDER BY " + orderby + " " + order;
            // Rows map to UBPatientOutData and are stored as UBPatientData, so callers can cast
            // items back to read the out-specific fields.
            searchResult = Connection.Query<UBPatientOutData>(sql).AsList<UBPatientData>();

            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
            {
                for (int i = 0; i < searchResult.Count; i++)
                {
                    searchResult[i].pregi = FormModel.GetDecryptRegiNum(searchResult[i].pregi);
                }
            }
        }


        /// <summary>
        /// Same as LoadOutPatientStay but only for DESTSTAT 3 and without the PROGID filter; destID
        /// and waitsect are not selected.
        /// </summary>
        public void LoadOutPatientComplete(string date, string searchText, int sortIndex, int sortMethod)
        {
            searchResult.Clear();
            
            string orderby = "";
            switch (sortIndex)
            {
                case 0:
                    orderby = "CNO";
                    break;
                case 1:
                    orderby = "PATIENT";
                    break;
                case 2:
                    orderby = "JSTIME";
                    break;
            }
            string order = "";
            if (sortMethod == 1)
                order = "DESC";

            string where = "";
            if (!String.IsNullOrEmpty(searchText))
            {
                string quoted = UBPatientRecordModel.QuoteSql(searchText);
                where = " AND (CNO = '" + quoted + "' OR PATIENT LIKE '" + quoted + "%') ";
            }
            string year = YearOf(date);

            string sql = "SELECT cno,patient,pregi,age,gender,jsdate,CONVERT(VARCHAR, jstime, 8) AS intime,deststat,udept,(SELECT tel2 FROM PATIENT1 WHERE R.CNO = PATIENT1.CNO) AS tel2 FROM ROUTEO" + year + " R WHERE DESTSTAT = 3 " + where + " AND JSDATE = '" + UBPatientRecordModel.QuoteSql(date) + "' ORDER BY " + orderby + " " + order;
            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                sql = "SELECT cno,patient,pregi,age,gender,jsdate,CAST(jstime as VARCHAR(8)) AS intime,deststat,udept,(SELECT tel2 FROM PATIENT1 WHERE R.CNO = PATIENT1.CNO) AS tel2 FROM ROUTEO" + year + " R WHERE DESTSTAT = 3 " + where + " AND JSDATE = '" + UBPatientRecordModel.QuoteSql(date) + "' ORDER BY " + orderby + " " + order;
            searchResult = Connection.Query<UBPatientOutData>(sql).AsList<UBPatientData>();
            
            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
            {
                for (int i = 0; i < searchResult.Count; i++)
                {
                    searchResult[i].pregi = FormModel.GetDecryptRegiNum(searchResult[i].pregi);
                }
            }
        }

        /// <summary>
        /// Lists ADM rows joined to PATIENT that have STATE '0' and NEXTJS 0, filtered by exact
        /// ADM.CNO or name prefix and sorted by CNO, PATIENT or IWDATE. Both database types share
        /// this SQL; only the pregi pass differs.
        /// </summary>
        public void LoadInPatient(string searchText, int sortIndex, int sortMethod)
        {
            searchResult.Clear();
            string where = "";
            if (!String.IsNullOrEmpty(searchText))
            {
                string quoted = UBPatientRecordModel.QuoteSql(searchText);
                where = " AND (ADM.CNO = '" + quoted + "' OR PATIENT LIKE '" + quoted + "%') ";
            }
            string orderby = "";
            switch (sortIndex)
            {
                case 0:
                    orderby = "CNO";
                    break;
                case 1:
                    orderby = "PATIENT";
                    break;
                case 2:
                    orderby = "IWDATE";
                    break;
            }
            string order = "";
            if (sortMethod == 1)
                order = "DESC";
            string sql = "SELECT adm.cno as cno,patient,birthday,pregi,age,gender,iwdate,ward,roomno,bedno,(SELECT tel2 FROM PATIENT1 WHERE PATIENT.CNO = PATIENT1.CNO) AS tel2,PATIENT.udept as udept FROM ADM INNER JOIN PATIENT ON ADM.CNO = PATIENT.CNO WHERE (STATE = '0') AND (ADM.NEXTJS = 0) " + where + " ORDER BY  " + orderby + " " + order;
            // Mapping through UBPatientInData lets callers cast items back to read ward, room and
            // bed.
            searchResult = Connection.Query<UBPatientInData>(sql).AsList<UBPatientData>();
            
            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
            {
                
                for (int i = 0; i < searchResult.Count; i++)
                {
                    searchResult[i].pregi = FormModel.GetDecryptRegiNum(searchResult[i].pregi);
                }
            }
        }
    }
}
