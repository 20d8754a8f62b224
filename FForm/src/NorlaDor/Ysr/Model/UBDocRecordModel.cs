/*
 * Reads and writes issued-document records through Dapper on the shared Connection. It joins
 * UBE_IssuedDocuments, UBE_IssuedDocumentCustomer and PATIENT, and adds older record tables listed
 * in DocumentModel.Documents.DIDOSTable. Most lookups come in two forms. Get methods map rows into
 * UBDocRecordData lists kept in three fields, exposed as ChartNoHistory, DocumentHistory and
 * History. Query methods return open UBDataReader wrappers; in the list-returning ones, source
 * marks the reader's origin (0 issued, 1 old table joined on chart number, 2 old table matched by
 * name). For old tables, a query that throws falls back to a simpler one, and a failed fallback is
 * traced or ignored so the other tables still load. SaveDocument inserts or updates a document
 * with its customer row, and DeleteDocument removes both.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Diagnostics;
using Dapper;
using NorlaDor.Control;

namespace NorlaDor.Ysr.Model
{
    /// <summary>
    /// Instances keep mutable result lists between calls. Dispose only empties those lists and
    /// leaves Connection as it is.
    /// </summary>
    public class UBDocRecordModel : IDisposable
    {
        /// <summary>
        /// Every query and command in this class runs on this connection, which is read on each
        /// call without a null check.
        /// </summary>
        public DbConnection Connection { get; set; }
        /// <summary>
        /// Backing value for Doc. Nothing in this class replaces or fills it, so Doc always returns
        /// this same instance.
        /// </summary>
        protected UBDocRecordData data = new UBDocRecordData();

        // 발행 문서 내용 조회 이력
        protected List<UBDocRecordData> issuedDocumentHistoryForChartNo = new List<UBDocRecordData>();

        // 발행 문서 내용 조회 이력
        protected List<UBDocRecordData> issuedDocumentHistoryForDocumentID = new List<UBDocRecordData>();

        // 발행 문서 통합 조회 이력
        protected List<UBDocRecordData> issuedDocumentHistory = new List<UBDocRecordData>();

        // 생성자
        public UBDocRecordModel()
        {
        }

        // 문서에 대한 정보.
        public UBDocRecordData Doc
        {
            get { return this.data; }
        }

        public string OpenDocument(string issueID)
        {
            return "";
        }

        /// <summary>
        /// Source of the DIDOSTable list walked by every old-record lookup. Those methods
        /// dereference it without a null check, so it must be set before they are called.
        /// </summary>
        public UBDocumentModel DocumentModel { get; set; }

        // dispose
        public void Dispose()
        {
            // Clears the lists in place, so any list a caller received earlier from a getter or
            // Get method becomes empty too.
            this.issuedDocumentHistoryForChartNo.Clear();
            this.issuedDocumentHistoryForDocumentID.Clear();
            this.issuedDocumentHistory.Clear();
        }

        /// <summary>
        /// Returns the current list object. A reference taken earlier is emptied by the next
        /// GetHistoryForChartNo and does not receive its new rows, because that method points the
        /// field at a new list.
        /// </summary>
        public List<UBDocRecordData> ChartNoHistory
        {
            get { return this.issuedDocumentHistoryForChartNo; }
        }

        /// <summary>
        /// Filled by GetHistoryForDoc, which replaces the list, and by GetHistoryForDIDOS, which
        /// appends to it.
        /// </summary>
        public List<UBDocRecordData> DocumentHistory
        {
            get { return this.issuedDocumentHistoryForDocumentID; }
        }

        /// <summary>
        /// Holds the results of GetHistory or GetHistorySearch, whichever ran last.
        /// </summary>
        public List<UBDocRecordData> History
        {
            get { return this.issuedDocumentHistory; }
        }

        // 특정기간 발행 문서 조회 ( chart no )
        public List<UBDocRecordData> GetHistoryForChartNo(string chartNo, string patientName, string startDate, string endDate)
        {           
            // Empties the list object from the previous call before the field is pointed at a new
            // list below.
            issuedDocumentHistoryForChartNo.Clear();               // 삭제           

            List<UBDocRecordData> docList = new List<UBDocRecordData>();
            // The end bound gets ' 23:59:59' appended, so a date-only endDate still covers the
            // whole last day: endDate E becomes 'E 23:59:59'. The same pattern is used by every
            // date-range query in this class. Rows come newest first.
            string query = "SELECT A.IssuedDocumentsID AS IssuedDocumentsID,A.DocumentID AS DocumentID,A.IssuedDocumentNo AS IssuedDocumentNo,UserID,Title,DocumentSavedPath,customerNumber,patient,CreateDateTime " +
                           "FROM UBE_IssuedDocuments A,UBE_IssuedDocumentCustomer B, PATIENT C " +
                           "WHERE A.IssuedDocumentsID = B.IssuedDocumentsID AND B.CustomerNumber = C.CNO AND B.CustomerNumber = '" + SqlText(chartNo) + "' AND A.CreateDateTime >= '" + SqlText(startDate) + "' AND A.CreateDateTime <= '" + SqlText(endDate) + " 23:59:59' ORDER BY A.CreateDateTime desc";
            // The field must be reassigned before LoadHistoryFromOldRecord, since that method
            // appends old-table rows to this same field. Old rows therefore follow the date-sorted
            // issued rows, unsorted and in DIDOSTable order, and are not limited to the date
            // range.
            this.issuedDocumentHistoryForChartNo = Connection.Query<UBDocRecordData>(query).AsList();
            LoadHistoryFromOldRecord(chartNo, patientName);
            return issuedDocumentHistoryForChartNo;
        }

        // 차트 번호에 해당되는 과거 작성된 문서를 얻는다. (조회용)
        protected void LoadHistoryFromOldRecord(string chartNo, string patientName)
        {
            // Runs one query per DIDOSTable entry. Each row carries the entry's TableName and name
            // as literal columns, so the caller can tell which table it came from.
            for (int s = 0; s < DocumentModel.Documents.DIDOSTable.Count; s++)  //차트번호로 서치
            {
                List<UBDocOldRecordData> docList = new List<UBDocOldRecordData>();
                string query = "SELECT '" + DocumentModel.Documents.DIDOSTable[s].TableName + "' as TableName,'" + DocumentModel.Documents.DIDOSTable[s].name + "' as title,JDSID,BRKDATE FROM " + DocumentModel.Documents.DIDOSTable[s].TableName + " WHERE CHARTNO1 = '" + SqlText(chartNo) + "'";

                try
                {
                    docList = Connection.Query<UBDocOldRecordData>(query).AsList();
                    for (int i = 0; i < docList.Count; i++)
                    {
                        // BRKDATE is copied into CreateDateTime so old rows sort and display
                        // alongside issued rows. cno is taken from the argument because the query
                        // does not select it.
                        docList[i].CreateDateTime = docList[i].brkDate;
                        docList[i].cno = chartNo;
                        // False because this row was matched by chart number, not by name.
                        docList[i].IsPatientName = false;
                        issuedDocumentHistoryForChartNo.Add(docList[i]);
                    }
                }
                catch
                {
                    // Any exception from the chart-number query sends this table to the name-based
                    // lookup instead. The loop then moves on to the next table either way.
                    LoadHistoryFromOldRecordWithName(patientName, DocumentModel.Documents.DIDOSTable[s].TableName, DocumentModel.Documents.DIDOSTable[s].name, chartNo);
                }
            }
        }
        /// <summary>
        /// Fallback for one old table: matches PATIENT1 against patientName and appends the hits to
        /// the chart-number list, stamping each with the caller's chartNo.
        /// </summary>
        protected void LoadHistoryFromOldRecordWithName(string patientName, string tableName, string docName, string chartNo)
        {
            List<UBDocOldRecordData> docList = new List<UBDocOldRecordData>();
            string query = "SELECT '" + tableName + "' as TableName,'" + docName + "' as title,JDSID,BRKDATE FROM " + tableName + " WHERE PATIENT1 = '" + SqlText(patientName) + "'";

            try
            {
                docList = Connection.Query<UBDocOldRecordData>(query).AsList();
                for (int i = 0; i < docList.Count; i++)
                {
                    docList[i].CreateDateTime = docList[i].brkDate;
                    docList[i].cno = chartNo;
                    // True when more than one PATIENT row has this name: a count of 2 gives true,
                    // while 0 or 1 gives false. The count query runs again for every returned row.
                    docList[i].IsPatientName = GetPatientNameCount(patientName) > 1 ? true : false;
                    issuedDocumentHistoryForChartNo.Add(docList[i]);
                }
            }
            catch (Exception e)
            {
                // Errors are only traced. A table that fails both lookups adds nothing and does
                // not stop the others.
                Trace.Write(tableName + " " + docName + " " + e.ToString() + "\n");
            }
        }

        // 특정기간 발행 문서 조회 ( chart no )
        public List<UBDataReader> QueryHistoryForChartNo(string chartNo, string patientName, string startDate, string endDate)
        {
           // Same issued-document query as GetHistoryForChartNo, but results come back as open
           // readers rather than mapped objects. Nothing here closes them, so the caller owns
           // every reader in the list.
           List<UBDataReader> reader = new List<UBDataReader>();
            string query = "SELECT A.IssuedDocumentsID AS IssuedDocumentsID,A.DocumentID AS DocumentID,A.IssuedDocumentNo AS IssuedDocumentNo,UserID,Title,DocumentSavedPath,customerNumber,patient,CreateDateTime " +
                           "FROM UBE_IssuedDocuments A,UBE_IssuedDocumentCustomer B, PATIENT C " +
                           "WHERE A.IssuedDocumentsID = B.IssuedDocumentsID AND B.CustomerNumber = C.CNO AND B.CustomerNumber = '" + SqlText(chartNo) + "' AND A.CreateDateTime >= '" + SqlText(startDate) + "' AND A.CreateDateTime <= '" + SqlText(endDate) + " 23:59:59' ORDER BY A.CreateDateTime desc";

            UBDataReader newDR = new UBDataReader();
            // source 0 marks the reader over issued documents. Old-table readers added below use 1
            // for the chart-number match and 2 for the name match.
            newDR.source = 0;
            newDR.DBReader = Connection.ExecuteReader(query);
            reader.Add(newDR);
            // Old-table readers are appended after this one, so index 0 of a returned list is the
            // source-0 reader. The cached ChartNoHistory list is not touched by this path.
            QueryHistoryFromOldRecord(reader, chartNo, patientName);
            
            return reader;
        }

        // 차트 번호에 해당되는 과거 작성된 문서를 얻는다. (조회용)
        protected void QueryHistoryFromOldRecord(List<UBDataReader> reader, string chartNo, string patientName)
        {
            for (int s = 0; s < DocumentModel.Documents.DIDOSTable.Count; s++)  //차트번호로 서치
            {
                UBDataReader newDR = new UBDataReader();
                newDR.source = 1;
                string query = "SELECT '" + DocumentModel.Documents.DIDOSTable[s].TableName + "' as TableName,'" + DocumentModel.Documents.DIDOSTable[s].name + "' as title,JDSID,BRKDATE FROM " + DocumentModel.Documents.DIDOSTable[s].TableName + " WHERE CHARTNO1 = '" + SqlText(chartNo) + "'";
                // A reader is added only if ExecuteReader succeeds. On failure newDR is dropped,
                // and the fallback may add its own source-2 reader.
                try
                {
                    newDR.DBReader = Connection.ExecuteReader(query);
                    reader.Add(newDR);
                }
                catch
                {
                    QueryHistoryFromOldRecordWithName(reader, patientName, DocumentModel.Documents.DIDOSTable[s].TableName, DocumentModel.Documents.DIDOSTable[s].name, chartNo);
                }
            }
        }
        /// <summary>
        /// Adds at most one reader. When the name query fails too, the error is traced and the list
        /// gets no entry for this table.
        /// </summary>
        protected void QueryHistoryFromOldRecordWithName(List<UBDataReader> reader, string patientName, string tableName, string docName, string chartNo)
        {
            UBDataReader newDR = new UBDataReader();
            newDR.source = 2;
            string query = "SELECT '" + tableName + "' as TableName,'" + docName + "' as title,JDSID,BRKDATE FROM " + tableName + " WHERE PATIENT1 = '" + SqlText(patientName) + "'";

            try
            {
                newDR.DBReader = Connection.ExecuteReader(query);
                reader.Add(newDR);
            }
            catch (Exception e)
            {
                Trace.Write(tableName + " " + docName + " " + e.ToString() + "\n");
            }
        }

        /// <summary>
        /// COUNT returns a single row, and FirstOrDefault yields 0 if none comes back. Callers
        /// treat any value above 1 as a name shared by several patients.
        /// </summary>
        protected int GetPatientNameCount(string patientName)
        {
            string query = "SELECT COUNT(CNO) FROM PATIENT WHERE PATIENT = '" + SqlText(patientName) + "'";

            return Connection.Query<int>(query).FirstOrDefault();
        }

        // 검색용 문서 보기 인 경우
        public List<UBDocRecordData> GetHistoryForDoc(string documentID, string startDate, string endDate, bool hasChartNo)
        {            
            // With hasChartNo, issued rows are joined to PATIENT to bring in patient, gender,
            // birthDay and pregi. Without it, the name comes from CustomerName on the customer row
            // and PATIENT is not read.
            if(hasChartNo)
            {
                string query = "SELECT A.IssuedDocumentsID AS IssuedDocumentsID,A.DocumentID AS DocumentID,A.IssuedDocumentNo AS IssuedDocumentNo,UserID,Title,DocumentSavedPath,customerNumber,CreateDateTime,patient,gender,birthDay,pregi " +
                               "FROM UBE_IssuedDocuments A,UBE_IssuedDocumentCustomer B, PATIENT C " +
                               "WHERE A.IssuedDocumentsID = B.IssuedDocumentsID AND B.CustomerNumber = C.CNO AND B.DocumentID = '" + SqlText(documentID) + "' ORDER BY A.CreateDateTime desc";
                issuedDocumentHistoryForDocumentID = Connection.Query<UBDocRecordData>(query).AsList();

                // When the PATIENT join yields nothing, the lookup is repeated on
                // UBE_IssuedDocuments alone. Documents are then still listed, but without customer
                // or patient columns.
                if (issuedDocumentHistoryForDocumentID.Count == 0)
                {
                    query = "SELECT IssuedDocumentsID,DocumentID,IssuedDocumentNo,UserID,Title,DocumentSavedPath,CreateDateTime " +
                            "FROM UBE_IssuedDocuments WHERE DocumentID = '" + SqlText(documentID) + "'  ORDER BY CreateDateTime desc";
                    issuedDocumentHistoryForDocumentID = Connection.Query<UBDocRecordData>(query).AsList();
                }
                else if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                {
                    // On DBTypePostgre each pregi is passed through FormModel.GetDecryptRegiNum.
                    // This runs only on joined rows, since the plain query selects no pregi.
                    for (int i = 0; i < issuedDocumentHistoryForDocumentID.Count; i++)
                    {
                        issuedDocumentHistoryForDocumentID[i].pregi = FormModel.GetDecryptRegiNum(issuedDocumentHistoryForDocumentID[i].pregi);
                    }
                }
            }
            else
            {
                string query = "SELECT A.IssuedDocumentsID AS IssuedDocumentsID,A.DocumentID AS DocumentID,A.IssuedDocumentNo AS IssuedDocumentNo,UserID,Title,DocumentSavedPath,CreateDateTime,CustomerName as patient " +
                               "FROM UBE_IssuedDocuments A,UBE_IssuedDocumentCustomer B " +
                               "WHERE A.IssuedDocumentsID = B.IssuedDocumentsID AND B.DocumentID = '" + SqlText(documentID) + "' ORDER BY A.CreateDateTime desc";
                issuedDocumentHistoryForDocumentID = Connection.Query<UBDocRecordData>(query).AsList();
            }

            // Returns the field itself, which later GetHistoryForDIDOS calls append to.
            return issuedDocumentHistoryForDocumentID;
        }

        public UBDataReader QueryHistoryForDoc(string documentID, string startDate, string endDate, bool hasChartNo)
        {
            // The single reader is returned open, and the caller owns it.
            UBDataReader reader = new UBDataReader();
            if (hasChartNo)
            {
                // Counts the joined rows first, so the choice between the joined and the plain
                // query does not use up a reader. COUNT always returns one row, so index 0 exists.
                string query = "SELECT COUNT(*) AS CNT FROM UBE_IssuedDocuments A,UBE_IssuedDocumentCustomer B, PATIENT C " +
                               "WHERE A.IssuedDocumentsID = B.IssuedDocumentsID AND B.CustomerNumber = C.CNO AND B.DocumentID = '" + SqlText(documentID) + "'";
                if (Connection.Query<int>(query).ToList()[0] == 0)
                {
                    query = "SELECT IssuedDocumentsID,DocumentID,IssuedDocumentNo,UserID,Title,DocumentSavedPath,CreateDateTime " +
                        "FROM UBE_IssuedDocuments WHERE DocumentID = '" + SqlText(documentID) + "'  ORDER BY CreateDateTime desc";
                    // Same choice as GetHistoryForDoc: no joined rows means the plain
                    // UBE_IssuedDocuments query.
                    reader.DBReader = Connection.ExecuteReader(query);
                }
                else
                {
                    query = "SELECT A.IssuedDocumentsID AS IssuedDocumentsID,A.DocumentID AS DocumentID,A.IssuedDocumentNo AS IssuedDocumentNo,UserID,Title,DocumentSavedPath,customerNumber,CreateDateTime,patient,gender,birthDay,pregi " +
                                "FROM UBE_IssuedDocuments A,UBE_IssuedDocumentCustomer B, PATIENT C " +
                                "WHERE A.IssuedDocumentsID = B.IssuedDocumentsID AND B.CustomerNumber = C.CNO AND B.DocumentID = '" + SqlText(documentID) + "' ORDER BY A.CreateDateTime desc";                              
                    reader.DBReader = Connection.ExecuteReader(query);
                }
            }
            else
            {
                string query = "SELECT A.IssuedDocumentsID AS IssuedDocumentsID,A.DocumentID AS DocumentID,A.IssuedDocumentNo AS IssuedDocumentNo,UserID,Title,DocumentSavedPath,CreateDateTime,CustomerName as patient " +
                               "FROM UBE_IssuedDocuments A,UBE_IssuedDocumentCustomer B " +
                               "WHERE A.IssuedDocumentsID = B.IssuedDocumentsID AND B.DocumentID = '" + SqlText(documentID) + "' ORDER BY A.CreateDateTime desc";
                reader.DBReader = Connection.ExecuteReader(query);
            }
            return reader;
        }

        // 특정기간 발행 문서 조회 ( chart no, document id )
        public List<UBDocRecordData> GetHistory(string chartNo, string documentID, string startDate, string endDate)
        {
            // Filters by both chart number and document ID within the date range. It uses the same
            // inner join as GetHistoryForChartNo, so a document whose customer number has no
            // PATIENT row is not returned, and no old tables are read.
            issuedDocumentHistory.Clear();                          // 삭제           

            string query = "SELECT A.IssuedDocumentsID AS IssuedDocumentsID,A.DocumentID AS DocumentID,A.IssuedDocumentNo AS IssuedDocumentNo,UserID,Title,DocumentSavedPath,customerNumber,CreateDateTime,patient " +
                           "FROM UBE_IssuedDocuments A,UBE_IssuedDocumentCustomer B, PATIENT C " +
                           "WHERE A.IssuedDocumentsID = B.IssuedDocumentsID AND B.CustomerNumber = C.CNO AND B.CustomerNumber = '" + SqlText(chartNo) + "' AND B.DocumentID = '" + SqlText(documentID) + "' AND A.CreateDateTime >= '" + SqlText(startDate) + "' AND A.CreateDateTime <= '" + SqlText(endDate) + " 23:59:59' ORDER BY A.CreateDateTime desc";

            this.issuedDocumentHistory = Connection.Query<UBDocRecordData>(query).AsList();
            return issuedDocumentHistory;
        }

        // 특정기간 검색어에 의거한 발행 문서 조회
        public List<UBDocRecordData> GetHistorySearch(int method, string search, string startDate, string endDate)
        {           
            issuedDocumentHistory.Clear();               // 삭제           
            string searchTitle = "";
            string searchCondition = "";
            string originSearch = search;
            // A null or empty search leaves both condition strings empty, so no text filter
            // applies. The same holds for a method value other than 0, 1 or 2.
            if (!string.IsNullOrEmpty(search))
            {
                // search goes through UBYsrDataConnection.LikeStr before being placed in the LIKE
                // patterns. The raw text stays in originSearch for the table-name check further
                // down.
                search = UBYsrDataConnection.LikeStr(search);
                if (method == 0)        // 환자명으로 조회
                    searchCondition = "AND C.PATIENT LIKE '%" + search + "%' ";
                else if (method == 1)   // ChartNo로 조회
                    searchCondition = "AND C.CNO LIKE '%" + search + "%' ";
                else if (method == 2)   // 명칭으로 조회
                    searchTitle = "AND A.TITLE LIKE '%" + search + "%' ";
            }
            // Default query, used for method 2 and any other value: a LEFT OUTER JOIN with the
            // patient filter inside ON. Documents are kept even without a matching patient and
            // then carry null patient columns, and searchTitle narrows them by A.TITLE. This is
            // the only form that selects LastEditDateTime.
            string query = "SELECT A.IssuedDocumentsID AS IssuedDocumentsID,A.DocumentID AS DocumentID,A.IssuedDocumentNo AS IssuedDocumentNo,UserID,Title,DocumentSavedPath,customerNumber,CreateDateTime,LastEditDateTime,patient,gender,pregi,birthday ";
            query += "FROM UBE_IssuedDocuments A,UBE_IssuedDocumentCustomer B LEFT OUTER JOIN PATIENT C ON (B.CustomerNumber = C.CNO " + searchCondition + ") WHERE A.IssuedDocumentsID = B.IssuedDocumentsID " + searchTitle + " ";
            query += "AND A.CreateDateTime >= '" + SqlText(startDate) + "' AND A.CreateDateTime <= '" + SqlText(endDate) + " 23:59:59' ORDER BY A.CreateDateTime desc";
            
            // For name or chart-number searches the query is replaced by an inner join with the
            // filter in WHERE. Only documents whose customer matches a PATIENT row that passes the
            // filter remain.
            if (method == 0 || method == 1)
            {
                query = "SELECT A.IssuedDocumentsID AS IssuedDocumentsID,A.DocumentID AS DocumentID,A.IssuedDocumentNo AS IssuedDocumentNo,UserID,Title,DocumentSavedPath,customerNumber,CreateDateTime,patient,gender,pregi,birthday " +
                                "FROM UBE_IssuedDocuments A,UBE_IssuedDocumentCustomer B, PATIENT C " +
                                "WHERE A.IssuedDocumentsID = B.IssuedDocumentsID AND B.CustomerNumber = C.CNO " + searchCondition + " AND A.CreateDateTime >= '" + SqlText(startDate) + "' AND A.CreateDateTime <= '" + SqlText(endDate) + " 23:59:59' ORDER BY A.CreateDateTime desc";             
            }

            this.issuedDocumentHistory = Connection.Query<UBDocRecordData>(query).AsList();
            if(UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
            {
                for(int i=0; i<this.issuedDocumentHistory.Count; i++)
                {
                    this.issuedDocumentHistory[i].pregi = FormModel.GetDecryptRegiNum(issuedDocumentHistory[i].pregi);
                }
            }
            // The filter is rebuilt for old tables, where PATIENT has alias B instead of C. Method
            // 2 gets no row filter here, because for that method the table name is checked
            // instead.
            searchCondition = "";
            switch (method)
            {
                case 0:
                    searchCondition = "AND B.PATIENT LIKE '%" + search + "%' ";
                    break;
                case 1:
                    searchCondition = "AND B.CNO LIKE '%" + search + "%' ";                             
                    break;
            }
            for (int s = 0; s < DocumentModel.Documents.DIDOSTable.Count; s++)  //과거공문
            {
                List<UBDocOldRecordData> docList = new List<UBDocOldRecordData>();
                string tableTitle = DocumentModel.Documents.DIDOSTable[s].name;
                bool hasTitle = true;
                // For a title search, the table's display name must contain the raw search text.
                // For example, search 'ab' keeps a table named 'xaby' and skips 'xyz'. Once a
                // table is kept, all its rows in the date range are listed.
                if(method == 2 && !string.IsNullOrEmpty(originSearch) && tableTitle.IndexOf(originSearch) == -1)
                {
                    hasTitle = false;
                }
                if(hasTitle)
                {
                    // The joined query comes first: CHARTNO1 is matched to PATIENT.CNO to bring in
                    // patient columns, and searchCondition filters on them.
                    query = "SELECT '" + DocumentModel.Documents.DIDOSTable[s].TableName + "' as TableName,'" + DocumentModel.Documents.DIDOSTable[s].name + "' as title,JDSID,BRKDATE,CHARTNO1 AS CNO,Gender,PRegi,BirthDay,PATIENT" +
                            " FROM " + DocumentModel.Documents.DIDOSTable[s].TableName + " A, PATIENT B WHERE A.BRKDATE >= '" + SqlText(startDate) + "' AND A.BRKDATE <= '" + SqlText(endDate) + " 23:59:59' AND A.CHARTNO1 = B.CNO " + searchCondition;
                    try
                    {
                        docList = Connection.Query<UBDocOldRecordData>(query).AsList();
                        for (int i = 0; i < docList.Count; i++)
                        {
                            docList[i].CreateDateTime = docList[i].brkDate;
                            docList[i].IsPatientName = false;
                            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                            {
                                docList[i].pregi = FormModel.GetDecryptRegiNum(docList[i].pregi);
                            }
                            issuedDocumentHistory.Add(docList[i]);
                        }
                    }
                    catch
                    {
                        string nameCondition;
                        if (method == 0)
                            nameCondition = "AND A.PATIENT1 LIKE '%" + search + "%' ";
                        else
                            nameCondition = "";
                        // The fallback has no PATIENT join and selects PATIENT1 as the name. Only
                        // method 0 filters here, via PATIENT1, so for other methods every row of
                        // the table in the date range is added.
                        query = "SELECT '" + DocumentModel.Documents.DIDOSTable[s].TableName + "' as TableName,'" + DocumentModel.Documents.DIDOSTable[s].name + "' as title,JDSID,BRKDATE,PATIENT1 AS PATIENT" +
                                    " FROM " + DocumentModel.Documents.DIDOSTable[s].TableName + " A WHERE BRKDATE >= '" + SqlText(startDate) + "' AND BRKDATE <= '" + SqlText(endDate) + " 23:59:59' " + nameCondition;
                        // A failure of the fallback is swallowed, so that table contributes
                        // nothing and the loop continues.
                        try
                        {
                            docList = Connection.Query<UBDocOldRecordData>(query).AsList();
                            for (int i = 0; i < docList.Count; i++)
                            {
                                docList[i].CreateDateTime = docList[i].brkDate;
                                // Same shared-name check as in LoadHistoryFromOldRecordWithName,
                                // but counted on each row's own patient name.
                                docList[i].IsPatientName = GetPatientNameCount(docList[i].patient) > 1 ? true : false;
                                if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                                {
                                    docList[i].pregi = FormModel.GetDecryptRegiNum(docList[i].pregi);
                                }
                                issuedDocumentHistory.Add(docList[i]);
                            }
                        }
                        catch
                        {

                        }
                    }
                }
            }
            return issuedDocumentHistory;
        }

        // 특정기간 검색어에 의거한 발행 문서 조회
        public List<UBDataReader> QueryHistorySearch(int method, string search, string startDate, string endDate)
        {            
            // Reader form of GetHistorySearch, built from the same queries. The first reader
            // (source 0) covers issued documents, and one reader per kept old table follows. It
            // also empties History, but does not refill it.
            List<UBDataReader> reader = new List<UBDataReader>();
            issuedDocumentHistory.Clear();                          // 삭제           
            string searchTitle = "";
            string searchCondition = "";
            string originSearch = search;
            if (!string.IsNullOrEmpty(search))
            {
                search = UBYsrDataConnection.LikeStr(search);
                if (method == 0)        // 환자명으로 조회
                    searchCondition = "AND C.PATIENT LIKE '%" + search + "%' ";
                else if (method == 1)   // ChartNo로 조회
                    searchCondition = "AND C.CNO LIKE '%" + search + "%' ";
                else if (method == 2)   // 명칭으로 조회
                    searchTitle = "AND A.TITLE LIKE '%" + search + "%' ";
            }
            string query = "SELECT A.IssuedDocumentsID AS IssuedDocumentsID,A.DocumentID AS DocumentID,A.IssuedDocumentNo AS IssuedDocumentNo,UserID,Title,DocumentSavedPath,customerNumber,CreateDateTime,LastEditDateTime,patient,gender,pregi,birthday ";
            query += "FROM UBE_IssuedDocuments A,UBE_IssuedDocumentCustomer B LEFT OUTER JOIN PATIENT C ON (B.CustomerNumber = C.CNO " + searchCondition + ") WHERE A.IssuedDocumentsID = B.IssuedDocumentsID " + searchTitle + " ";
            query += "AND A.CreateDateTime >= '" + SqlText(startDate) + "' AND A.CreateDateTime <= '" + SqlText(endDate) + " 23:59:59' ORDER BY A.CreateDateTime desc";

            if (method == 0 || method == 1)
            {
                query = "SELECT A.IssuedDocumentsID AS IssuedDocumentsID,A.DocumentID AS DocumentID,A.IssuedDocumentNo AS IssuedDocumentNo,UserID,Title,DocumentSavedPath,customerNumber,CreateDateTime,patient,gender,pregi,birthday " +
                                "FROM UBE_IssuedDocuments A,UBE_IssuedDocumentCustomer B, PATIENT C " +
                                "WHERE A.IssuedDocumentsID = B.IssuedDocumentsID AND B.CustomerNumber = C.CNO " + searchCondition + " AND A.CreateDateTime >= '" + SqlText(startDate) + "' AND A.CreateDateTime <= '" + SqlText(endDate) + " 23:59:59' ORDER BY A.CreateDateTime desc";
            }

            UBDataReader newDR = new UBDataReader();
            newDR.DBReader = Connection.ExecuteReader(query);
            newDR.source = 0;
            reader.Add(newDR);

            searchCondition = "";
            switch (method)
            {
                case 0:
                    searchCondition = "AND B.PATIENT LIKE '%" + search + "%' ";
                    break;
                case 1:
                    searchCondition = "AND B.CNO LIKE '%" + search + "%' ";
                    break;
            }
            for (int s = 0; s < DocumentModel.Documents.DIDOSTable.Count; s++)  //과거공문
            {
                List<UBDocOldRecordData> docList = new List<UBDocOldRecordData>();
                string tableTitle = DocumentModel.Documents.DIDOSTable[s].name;
                bool hasTitle = true;
                if (method == 2 && !string.IsNullOrEmpty(originSearch) && tableTitle.IndexOf(originSearch) == -1)
                {
                    hasTitle = false;
                }
                if (hasTitle)
                {
                    UBDataReader newDR1 = new UBDataReader();
                    query = "SELECT '" + DocumentModel.Documents.DIDOSTable[s].TableName + "' as TableName,'" + DocumentModel.Documents.DIDOSTable[s].name + "' as title,JDSID,BRKDATE,CHARTNO1 AS CNO,Gender,PRegi,BirthDay,PATIENT" +
                            " FROM " + DocumentModel.Documents.DIDOSTable[s].TableName + " A, PATIENT B WHERE A.BRKDATE >= '" + SqlText(startDate) + "' AND A.BRKDATE <= '" + SqlText(endDate) + " 23:59:59' AND A.CHARTNO1 = B.CNO " + searchCondition;
                    try
                    {
                        // source is set before ExecuteReader runs. If that throws, the catch below
                        // overwrites it with 2 for the fallback.
                        newDR1.source = 1;
                        newDR1.DBReader = Connection.ExecuteReader(query);
                        docList = Connection.Query<UBDocOldRecordData>(query).AsList();
                    }
                    catch
                    {
                        string nameCondition;
                        if (method == 0)
                            nameCondition = "AND A.PATIENT1 LIKE '%" + search + "%' ";
                        else
                            nameCondition = "";
                        query = "SELECT '" + DocumentModel.Documents.DIDOSTable[s].TableName + "' as TableName,'" + DocumentModel.Documents.DIDOSTable[s].name + "' as title,JDSID,BRKDATE,PATIENT1 AS PATIENT" + 
                                " FROM " + DocumentModel.Documents.DIDOSTable[s].TableName + " A WHERE BRKDATE >= '" + SqlText(startDate) + "' AND BRKDATE <= '" + SqlText(endDate) + " 23:59:59' " + nameCondition;
                        try
                        {
                            newDR1.source = 2;
                            newDR1.DBReader = Connection.ExecuteReader(query);
                            
                        }
                        catch
                        {
                            // A table whose fallback also fails yields null, and the check below
                            // keeps it out of the list.
                            newDR1 = null;
                        }
                    }
                    if(newDR1 != null)
                        reader.Add(newDR1);
                }
            }
            return reader;
        }
        

        // 특정기간 과거 문서 조회 ( didos )
        public List<UBDocRecordData> GetHistoryForDIDOS(string tableName, string startDate, string endDate)
        {           
            // Reads one old table over the date range and appends its rows to the document-ID list
            // rather than replacing it. The results add to whatever GetHistoryForDoc left there,
            // unless ClearIssuedDocumentHistoryForDocumentID runs first.
            List<UBDocOldRecordData> docList = new List<UBDocOldRecordData>();
            string query = "SELECT '" + tableName + "' as TableName,JDSID,BRKDATE,CHARTNO1 AS CNO,Gender,PRegi,BirthDay,PATIENT" + 
                    " FROM " + tableName + " A, PATIENT B WHERE A.BRKDATE >= '" + SqlText(startDate) + "' AND A.BRKDATE <= '" + SqlText(endDate) + " 23:59:59' AND A.CHARTNO1 = B.CNO";
            try
            {
                docList = Connection.Query<UBDocOldRecordData>(query).AsList();
                for (int i = 0; i < docList.Count; i++)
                {
                    // Old rows are shaped like issued rows: BRKDATE fills both CreateDateTime and
                    // LastEditDateTime, and JDSID is copied into IssuedDocumentNo.
                    docList[i].CreateDateTime = docList[i].brkDate;
                    docList[i].LastEditDateTime = docList[i].brkDate;
                    docList[i].IsPatientName = false;
                    docList[i].IssuedDocumentNo = docList[i].jdsID;
                    docList[i].CreateDateTime = docList[i].brkDate;
                    if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                    {
                        docList[i].pregi = FormModel.GetDecryptRegiNum(docList[i].pregi);
                    }
                    issuedDocumentHistoryForDocumentID.Add(docList[i]);
                }
            }
            catch
            {
                // Reads the same table without the PATIENT join, taking names from PATIENT1 and
                // checking each with GetPatientNameCount. If this fails too, the list is returned
                // unchanged.
                query = "SELECT '" + tableName + "' as TableName,JDSID,BRKDATE,PATIENT1 AS PATIENT" +
                    " FROM " + tableName + " A WHERE A.BRKDATE >= '" + SqlText(startDate) + "' AND A.BRKDATE <= '" + SqlText(endDate) + " 23:59:59'";
                try
                {
                    docList = Connection.Query<UBDocOldRecordData>(query).AsList();
                    for (int i = 0; i < docList.Count; i++)
                    {
                        docList[i].CreateDateTime = docList[i].brkDate;
                        docList[i].LastEditDateTime = docList[i].brkDate;
                        docList[i].IsPatientName = GetPatientNameCount(docList[i].patient) > 1 ? true : false;
                        docList[i].IssuedDocumentNo = docList[i].jdsID;
                        docList[i].CreateDateTime = docList[i].brkDate;
                        if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                        {
                            docList[i].pregi = FormModel.GetDecryptRegiNum(docList[i].pregi);
                        }
                        issuedDocumentHistoryForDocumentID.Add(docList[i]);
                    }
                }
                catch
                {

                }
            }
            return issuedDocumentHistoryForDocumentID;
        }

        public UBDataReader QueryHistoryForDIDOS(string tableName, string startDate, string endDate)
        {
            // Returns one open reader: source 1 for the joined query, 2 for the PATIENT1 fallback,
            // or null when both fail, so callers must check for null.
            UBDataReader reader = new UBDataReader();
            string query = "SELECT '" + tableName + "' as TableName,JDSID,BRKDATE,CHARTNO1 AS CNO,Gender,PRegi,BirthDay,PATIENT" +
                    " FROM " + tableName + " A, PATIENT B WHERE A.BRKDATE >= '" + SqlText(startDate) + "' AND A.BRKDATE <= '" + SqlText(endDate) + " 23:59:59' AND A.CHARTNO1 = B.CNO";
            try
            {
                reader.source = 1;
                reader.DBReader = Connection.ExecuteReader(query);
            }
            catch
            {
                query = "SELECT '" + tableName + "' as TableName,JDSID,BRKDATE,PATIENT1 AS PATIENT" +
                    " FROM " + tableName + " A WHERE A.BRKDATE >= '" + SqlText(startDate) + "' AND A.BRKDATE <= '" + SqlText(endDate) + " 23:59:59'";
                try
                {
                    reader.source = 2;
                    reader.DBReader = Connection.ExecuteReader(query);
                }
                catch
                {
                    reader = null;
                }
            }
            return reader;
        }

        // 발행문서 리스트 삭제
        public void ClearIssuedDocumentHistoryForDocumentID()
        {
            // Needed before GetHistoryForDIDOS when only old-table rows are wanted, since that
            // method appends.
            issuedDocumentHistoryForDocumentID.Clear();
        }

        // 문서 정보를 저장한다.
        public bool SaveDocument(UBDocRecordData data)
        {
            // An unset CreateDateTime (DateTime.MinValue) becomes the current moment. A set one
            // keeps its date but takes the current clock time: a chosen day at 00:00:00, saved at
            // 14:05:30, is stored as that day at 14:05:30.
            if (data.CreateDateTime == DateTime.MinValue)
            {
                data.CreateDateTime = DateTime.Now;
            }
            else
            {
                data.CreateDateTime = new DateTime(data.CreateDateTime.Year, data.CreateDateTime.Month, data.CreateDateTime.Day,
                    DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            }
            // Formatted once as yyyy-MM-dd HH:mm:ss, so the same literal text serves both the
            // insert and the update.
            string CreateDateStr = data.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss");
            string query;
            // An empty IssuedDocumentsID marks a new record. DeleteDocument empties the ID, so a
            // deleted record saved again is inserted as new.
            if (string.IsNullOrEmpty(data.IssuedDocumentsID))
            {
                query = "INSERT INTO UBE_IssuedDocuments (";
                query += "DocumentID,IssuedDocumentNo,UserID,Title,DocumentSavedPath,CreateDateTime,ServiceOwner,DataFormat";
                query += ") VALUES (";
                // The title goes through UBYsrDataConnection.SQLStr, while the other values use
                // SqlText.
                query += "'" + SqlText(data.documentID) + "','" + SqlText(data.IssuedDocumentNo) + "','" + SqlText(data.userID) + "','" + UBYsrDataConnection.SQLStr(data.title) + "',";
                query += "'" + SqlText(data. DocumentSavedPath) + "','" + CreateDateStr + "',";
                // On Postgre the generated key comes back through RETURNING. The other branch runs
                // a second statement selecting @@identity. Either way the key arrives as the
                // single row read below.
                if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
                {
                    query += "'ubdoc','ubdoc'";
                    query += ") RETURNING IssuedDocumentsID";
                }
                else
                {
                    query += "'ubdoc','ubdoc'";
                    query += "); SELECT @@identity as issuedID";
                }
                data.IssuedDocumentsID = Connection.Query<string>(query).FirstOrDefault();
                // Without a generated key, the customer row is not written and false is returned.
                // The document row inserted above is not removed.
                if (string.IsNullOrEmpty(data.IssuedDocumentsID))
                    return false;

                // The customer row links the new key to the chart number and patient name, with
                // CustomerID fixed at '0'. The chart-number and search lookups join through this
                // row.
                query = "INSERT INTO UBE_IssuedDocumentCustomer (";
                query += "IssuedDocumentsID,DocumentID,IssuedDocumentNo,CustomerID,CustomerNumber,CustomerName";
                query += ") VALUES (";
                query += "'" + SqlText(data.IssuedDocumentsID) + "','" + SqlText(data.documentID) + "','" + SqlText(data.IssuedDocumentNo) + "','0','" + SqlText(data.ChartNo) + "','" + SqlText(data.patient) + "'";
                query += ");";
                Connection.Execute(query);
            }
            else
            {
                // For an existing record, only the number, creation time, saved path and user
                // change, and getdate() sets LastEditDateTime. Title and document ID stay as
                // stored. The customer row gets the new number so both tables agree.
                query = "UPDATE UBE_IssuedDocuments SET IssuedDocumentNo='" + SqlText(data.IssuedDocumentNo) + "',CreateDateTime='" + CreateDateStr + "',LastEditDateTime=getdate(),DocumentSavedPath='" + SqlText(data.DocumentSavedPath) + "',UserID='" + SqlText(data.userID) + "' WHERE IssuedDocumentsID = '" + SqlText(data.IssuedDocumentsID) + "'";
                Connection.Execute(query);
                query = "UPDATE UBE_IssuedDocumentCustomer SET IssuedDocumentNo='" + SqlText(data.IssuedDocumentNo) + "' WHERE IssuedDocumentsID = '" + SqlText(data.IssuedDocumentsID) + "'";
                Connection.Execute(query);
            }
            
            // Database errors are not caught here; they reach the caller as exceptions rather than
            // as a false result.
            return true;
        }

        // 문서 정보를 삭제한다.
        public bool DeleteDocument(UBDocRecordData data)
        {
            // A record that was never saved has no key and nothing to delete.
            if (string.IsNullOrEmpty(data.IssuedDocumentsID))
                return false;            
            // Both tables are cleared by the same key, with the document row deleted first and the
            // customer row second.
            string query = "DELETE FROM UBE_IssuedDocuments WHERE IssuedDocumentsID = '" + SqlText(data.IssuedDocumentsID) + "'";
            Connection.Execute(query);
            query = "DELETE FROM UBE_IssuedDocumentCustomer WHERE IssuedDocumentsID = '" + SqlText(data.IssuedDocumentsID) + "'";
            Connection.Execute(query);

            // The interface call runs while data still carries its key, and the key is cleared
            // only afterwards.
            FForm.GNetInterface.DeleteInterfaceRun(data);
            data.IssuedDocumentsID = "";
            return true;
        }

        /// <summary>
        /// Normalizes stored user references: a userID that matches no user ID but matches a user
        /// name is replaced with that user's userid. Empty values and values matching neither are
        /// left as they are, and records are changed in place.
        /// </summary>
        public void CheckUser(List<UBDocRecordData> records, UBUsers users)
        {
            for (int i = 0; i < records.Count; i++)
            {
                if (!string.IsNullOrEmpty(records[i].userID))
                {
                    UBUserInfoData findUser = users.FindUser(records[i].userID);
                    if (findUser == null)
                    {
                        findUser = users.FindUserName(records[i].userID);
                        if (findUser != null)
                        {
                            records[i].userID = findUser.userid;
                        }
                    }
                }
            }
        }

        // 보낸 문서 정보
        public UBDocRecordData GetUBDoc(string issuedDocumentID)
        {
            // Joins the customer row to add CustomerNumber. If several customer rows exist only
            // the first returned is used, and no rows gives null.
            string query = "SELECT A.IssuedDocumentsID,A.DocumentID,A.IssuedDocumentNo,A.UserID,A.Title,A.DocumentSavedPath,A.CreateDateTime,B.CustomerNumber " +
                           "FROM UBE_IssuedDocuments A,UBE_IssuedDocumentCustomer B " +
                           "WHERE A.IssuedDocumentsID = '" + SqlText(issuedDocumentID) + "' AND (A.IssuedDocumentsID = B.IssuedDocumentsID)";
            List<UBDocRecordData> historys = this.Connection.Query<UBDocRecordData>(query).AsList();
            UBDocRecordData history = null;
            if (historys.Count > 0)
                history = historys[0];
            return history;
        }

        // SQL 문자열 리터럴용 작은따옴표 처리
        private static string SqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal: a'b
            // becomes a''b. Null is returned as null, which string concatenation then adds as
            // nothing.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
