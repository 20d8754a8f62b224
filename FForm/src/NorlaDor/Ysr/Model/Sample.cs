/*
 * Loads, searches and saves sample records for a form document, each document having its own table
 * named "JDSSNEW" followed by the document ID. Load reads every row into a UBDocSampleData and
 * sorts each column into a list by its name prefix (CHECK, RADIO, PHENON, DiagCode, DIAG, NORMAL,
 * LICENSE). The columns come from the editor fields reached through Model.Mapper.Editor: each
 * field ID is counted by kind and becomes a numbered column. Save builds its statement from the
 * same walk over the fields, so the column numbers line up, and first calls RepairTable to create
 * the table or bring its columns in line. Model must be set before any database call, and the
 * other methods use the DocumentID that Load stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Dapper;

namespace NorlaDor.Ysr.Model
{
    /// <summary>
    /// One row of a sample table: the key columns plus one list of values for each kind of column.
    /// </summary>
    public class UBDocSampleData
    {
        /// <summary>
        /// Copied as text from the DocumentID column of the row.
        /// </summary>
        public string DocumentID;
        /// <summary>
        /// Each list holds the values of the columns sharing one prefix, in the order the query
        /// returned those columns.
        /// </summary>
        public List<string> checks = new List<string>();
        public List<string> radio = new List<string>();
        public List<string> general = new List<string>();
        public List<string> diag = new List<string>();
        public List<string> diagCode = new List<string>();
        /// <summary>
        /// Filled from PHENON columns.
        /// </summary>
        public List<string> pheonom = new List<string>();
        public List<string> license = new List<string>();

        /// <summary>
        /// Filled from S_CODE, which the CREATE TABLE statements in this model declare as the
        /// primary key.
        /// </summary>
        public string s_code;
        public string s_name;

        #region Search

        /// <summary>
        /// Case-insensitive substring match over name, code, and the NORMAL, DIAG, DiagCode and
        /// PHENON values; an empty search matches every sample. Check, radio and license values are
        /// not searched. Example: "ab" matches an s_name of "TAB".
        /// </summary>
        public bool Search(string search)
        {
            // Lowered once so each test below compares lowercase with lowercase.
            string strS = search.ToLower();
            if (string.IsNullOrEmpty(search))
                return true;
            // 제목
            if (s_name.ToLower().IndexOf(strS) != -1)
                return true;
            // 검사 코드
            if (s_code.ToLower().IndexOf(strS) != -1)
                return true;
            // 일반입력
            for (int i = 0; i < general.Count; i++)
            {
                if (general[i].ToLower().IndexOf(strS) != -1)
                    return true;
            }
            // 진단
            for (int i = 0; i < diag.Count; i++)
            {
                if (diag[i].ToLower().IndexOf(strS) != -1)
                    return true;
            }
            // 진단명
            for (int i = 0; i < diagCode.Count; i++)
            {
                if (diagCode[i].ToLower().IndexOf(strS) != -1)
                    return true;
            }
            // 진단표현형
            for (int i = 0; i < pheonom.Count; i++)
            {
                if (pheonom[i].ToLower().IndexOf(strS) != -1)
                    return true;
            }
            return false;
        }

        #endregion

        #region Sorting

        /// <summary>
        /// Left-pads the code with spaces to twelve characters so a plain string sort orders
        /// numeric codes by value: "7" becomes eleven spaces and "7", which sorts before "12"
        /// padded to ten spaces. A null code yields twelve spaces.
        /// </summary>
        public string SortCode
        {
            get
            {
                string strSort = "            " + s_code;
                // Keeps the last twelve characters, so a code longer than twelve loses its leading
                // characters.
                return strSort.Substring(strSort.Length - 12, 12);
            }
        }

        #endregion

        /// <summary>
        /// Joins the non-empty DIAG, PHENON and NORMAL values in that order, each in parentheses
        /// with "\n" removed; for example diag ["A\nB"] and general ["C"] give "(AB)(C)". A "\r" is
        /// kept.
        /// </summary>
        public override string ToString()
        {
            string strRet = "";
            for (int i = 0; i < diag.Count; i++)
            {
                string strV = diag[i];
                if (!string.IsNullOrEmpty(strV))
                {
                    strV = strV.Replace("\n", "");
                    strRet += "(" + strV + ")";
                }
            }
            for (int i = 0; i < pheonom.Count; i++)
            {
                string strV = pheonom[i];
                if (!string.IsNullOrEmpty(strV))
                {
                    strV = strV.Replace("\n", "");
                    strRet += "(" + strV + ")";
                }
            }
            for (int i = 0; i < general.Count; i++)
            {
                string strV = general[i];
                if (!string.IsNullOrEmpty(strV))
                {
                    strV = strV.Replace("\n", "");
                    strRet += "(" + strV + ")";
                }
            }
            return strRet;
        }
    }

    /// <summary>
    /// Holds the samples of one document and manages its table's schema and writes; every SQL
    /// statement here names the table "JDSSNEW" + DocumentID.
    /// </summary>
    public class UBDocSampleModel
    {
        /// <summary>
        /// Filled by Load and cleared each time Load actually queries.
        /// </summary>
        protected List<UBDocSampleData> samples = new List<UBDocSampleData>();

        /// <summary>
        /// Maps each expected column name to its wanted type, 0 for CHAR(1) and 1 for TEXT.
        /// CheckAndCreateTable fills it and CheckAndModifyTable reads it; RepairTable clears it
        /// first, because Dictionary.Add throws on a repeated key.
        /// </summary>
        protected Dictionary<string, int> fieldTable = new Dictionary<string, int>();  // 0 : Check 1 : Text

        #region Connection

        /// <summary>
        /// Supplies Connection and Mapper.Editor; ConstructTable is the only member that checks it
        /// for null.
        /// </summary>
        public FormModel Model { get; set; }

        #endregion

        #region Property
        
        public List<UBDocSampleData> Samples
        {
            get { return samples; }
        }

        public string DocumentID { get; set; }

        /// <summary>
        /// Set by Load from whether its SELECT succeeded, and set false by GetNewCode on failure;
        /// ConstructTable reads it to decide whether to issue CREATE TABLE.
        /// </summary>
        protected bool bTableExist { get; set; }

        #endregion

        #region Construct

        public UBDocSampleModel()
        {
        }

        /// <summary>
        /// Skips the query when the same document is already loaded, unless bReload is true. A
        /// failed query, such as one against a missing table, leaves Samples empty and bTableExist
        /// false instead of throwing.
        /// </summary>
        public void Load(UBDocumentModelData document, bool bReload = false)
        {
            if (DocumentID == document.DocumentID && !bReload)
                return;

            // Stored before the query, so a later Load of the same document is skipped even when
            // this query fails.
            DocumentID = document.DocumentID;
            samples.Clear();

            string strTable = "JDSSNEW" + document.DocumentID;
            string strSelect = "SELECT * FROM " + strTable;
            dynamic col = null;

            bTableExist = true;
            try
            {
                // Dapper's non-generic Query returns dynamic rows, each of which can be cast to
                // IDictionary<string, object> mapping column name to value.
                col = this.Model.Connection.Query(strSelect);
            }
            catch
            {
                bTableExist = false;
            }
            if (col != null)
            {
                foreach (var r in col)
                {
                    UBDocSampleData data = new UBDocSampleData();

                    var t = (IDictionary<string, object>)r;
                    // Reads the name and the value at the same index, so each name stays paired
                    // with its own value.
                    for (int i = 0; i < t.Count; i++)
                    {
                        String strName = t.Keys.ElementAt(i);
                        object value = t.Values.ElementAt(i);
                        string strV = "";
                        // Null values become empty strings, so the lists never hold null.
                        if (value == null)
                            strV = "";
                        else
                            strV = value.ToString();
                        // Key columns are matched case-insensitively; the prefix tests below also
                        // run for every column.
                        switch (strName.ToUpper())
                        {
                            case "DOCUMENTID":
                                {
                                    data.DocumentID = strV;
                                }
                                break;
                            case "S_CODE":
                                {
                                    data.s_code = strV;
                                }
                                break;
                            case "S_NAME":
                                {
                                    data.s_name = strV;
                                }
                                break;
                        }
                        // Each test needs the name to be longer than its prefix, so a column named
                        // exactly "CHECK" is skipped. DiagCode must be tested before DIAG, since
                        // "DIAGCODE1" also starts with "DIAG"; swapping the two would put DiagCode
                        // values into diag.
                        if (strName.Length > 5 && strName.Substring(0, 5).ToUpper() == "CHECK")
                            data.checks.Add(strV);
                        else if (strName.Length > 5 && strName.Substring(0, 5).ToUpper() == "RADIO")
                            data.radio.Add(strV);
                        else if (strName.Length > 6 && strName.Substring(0, 6).ToUpper() == "PHENON")
                            data.pheonom.Add(strV);
                        else if (strName.Length > 8 && strName.Substring(0, 8).ToUpper() == "DIAGCODE")
                            data.diagCode.Add(strV);
                        else if (strName.Length > 4 && strName.Substring(0, 4).ToUpper() == "DIAG")
                            data.diag.Add(strV);
                        else if (strName.Length > 6 && strName.Substring(0, 6).ToUpper() == "NORMAL")
                            data.general.Add(strV);
                        else if (strName.Length > 7 && strName.Substring(0, 7).ToUpper() == "LICENSE")
                            data.license.Add(strV);
                    }
                    samples.Add(data);
                }
            }
        }

        /// <summary>
        /// Issues CREATE TABLE only when bTableExist is false. Returns false when Model is null or
        /// the statement throws, and true otherwise, including when nothing needed creating.
        /// </summary>
        protected bool ConstructTable()
        {
            if (Model == null)
            {
                return false;
            }
            bool bRet = true;

            if (!bTableExist)
            {
                // The fixed columns come first: DocumentID, S_CODE as a five-character key, and
                // S_NAME. The numbered columns for each kind follow.
                string strCreate = "CREATE TABLE JDSSNEW" + DocumentID + " (";
                strCreate += "DocumentID Integer NOT NULL DEFAULT -1";
                strCreate += ",S_CODE VARCHAR(5) NOT NULL DEFAULT '0'";
                strCreate += ",S_NAME VARCHAR(40) NULL";

                int nCheck = 0;
                int nDiag = 0;
                int nDiagCode = 0;
                int nNormal = 0;
                int nRadio = 0;
                int nPheno = 0;
                int nLicense = 0;

                // Classifies each editor field by ID: 80 is CHECK, 81 RADIO, 402003 DIAG, 402004
                // DiagCode, 402014 PHENON, 301002 LICENSE, and any other ID from 100 to 99999
                // inclusive NORMAL. Fields with any other ID get no column.
                for (int i = 0; i < Model.Mapper.Editor.GetFieldCount(); i++)
                {
                    int nField = Model.Mapper.Editor.GetFieldID(i);
                    switch (nField)
                    {
                        case 80:
                            nCheck++;
                            break;
                        case 402003:
                            nDiag++;
                            break;
                        case 402004:
                            nDiagCode++;
                            break;
                        case 402014:
                            nPheno++;
                            break;
                        case 81:
                            nRadio++;
                            break;
                        case 301002:
                            nLicense++;
                            break;
                        default:
                            if (nField >= 100 && nField <= 99999)
                            {
                                nNormal++;
                            }
                            break;
                    }
                }

                // Columns are numbered from 1 within each kind; two check fields and one diag
                // field give CHECK1, CHECK2 and DIAG1. Check and radio columns are CHAR(1) to hold
                // the '1' or '0' that Save writes.
                for (int i = 0; i < nCheck; i++)
                {
                    strCreate += string.Format(",CHECK{0} CHAR(1) NULL", i + 1);
                }
                for (int i = 0; i < nDiag; i++)
                {
                    strCreate += string.Format(",DIAG{0} TEXT NULL", i + 1);
                }
                for (int i = 0; i < nDiagCode; i++)
                {
                    strCreate += string.Format(",DiagCode{0} TEXT NULL", i + 1);
                }
                for (int i = 0; i < nPheno; i++)
                {
                    strCreate += string.Format(",PHENON{0} TEXT NULL", i + 1);
                }
                for (int i = 0; i < nRadio; i++)
                {
                    strCreate += string.Format(",RADIO{0} CHAR(1) NULL", i + 1);
                }
                for (int i = 0; i < nLicense; i++)
                {
                    strCreate += string.Format(",LICENSE{0} TEXT NULL", i + 1);
                }
                for (int i = 0; i < nNormal; i++)
                {
                    strCreate += string.Format(",NORMAL{0} TEXT NULL", i + 1);
                }
                strCreate += ",PRIMARY KEY (S_CODE) ";
                strCreate += ");";
                try
                {
                    Model.Connection.Execute(strCreate);
                }
                catch (Exception e)
                {
                    bRet = false;
                    Trace.Write(e.ToString());
                }
            }
            return bRet;
        }

        /// <summary>
        /// Creates the table only if it is missing: PostgreSQL uses IF NOT EXISTS, and other
        /// databases test a SYSTABLE count inside IF ... END IF. Also records every expected column
        /// with its type in fieldTable. Errors are traced, not thrown.
        /// </summary>
        protected void CheckAndCreateTable()
        {
            string strCreate = "";
            string strEnd = "";
            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
            {
                strCreate = "CREATE TABLE IF NOT EXISTS JDSSNEW" + DocumentID + " (";
            }
            else
            {
                strCreate = "IF (SELECT COUNT(*) FROM SYSTABLE WHERE table_name = 'JDSSNEW" + DocumentID + "') < 1 THEN\n";
                strCreate += "CREATE TABLE JDSSNEW" + DocumentID + " (";
                strEnd = "END IF;\n";
            }
            strCreate += "DocumentID Integer NOT NULL DEFAULT -1";
            strCreate += ",S_CODE VARCHAR(5) NOT NULL DEFAULT '0'";
            strCreate += ",S_NAME VARCHAR(40) NULL";

            int nCheck = 0;
            int nDiag = 0;
            int nDiagCode = 0;
            int nNormal = 0;
            int nRadio = 0;
            int nPheno = 0;
            int nLicense = 0;

            // Uses the same classification and counters as Save, so the names put in fieldTable
            // equal the columns Save writes.
            for (int i = 0; i < Model.Mapper.Editor.GetFieldCount(); i++)
            {
                int nField = Model.Mapper.Editor.GetFieldID(i);
                switch (nField)
                {
                    case 80:
                        nCheck++;
                        // Type 0 stands for CHAR(1) and 1 for TEXT, the codes CheckAndModifyTable
                        // compares against.
                        fieldTable.Add(string.Format("CHECK{0}", nCheck), 0);
                        break;
                    case 402003:
                        nDiag++;
                        fieldTable.Add(string.Format("DIAG{0}", nDiag), 1);
                       break;
                    case 402004:
                        nDiagCode++;
                        fieldTable.Add(string.Format("DiagCode{0}", nDiagCode), 1);
                        break;
                    case 402014:
                        nPheno++;
                        fieldTable.Add(string.Format("PHENON{0}", nPheno), 1);
                        break;
                    case 81:
                        nRadio++;
                        fieldTable.Add(string.Format("RADIO{0}", nRadio), 0);
                        break;
                    case 301002:
                        nLicense++;
                        fieldTable.Add(string.Format("LICENSE{0}", nLicense), 1);
                        break;
                    default:
                        if (nField >= 100 && nField <= 99999)
                        {
                            nNormal++;
                            fieldTable.Add(string.Format("NORMAL{0}", nNormal), 1);
                        }
                        break;
                }
            }

            for (int i = 0; i < nCheck; i++)
            {
                strCreate += string.Format(",CHECK{0} CHAR(1) NULL", i + 1);
            }
            for (int i = 0; i < nDiag; i++)
            {
                strCreate += string.Format(",DIAG{0} TEXT NULL", i + 1);
            }
            for (int i = 0; i < nDiagCode; i++)
            {
                strCreate += string.Format(",DiagCode{0} TEXT NULL", i + 1);
            }
            for (int i = 0; i < nPheno; i++)
            {
                strCreate += string.Format(",PHENON{0} TEXT NULL", i + 1);
            }
            for (int i = 0; i < nRadio; i++)
            {
                strCreate += string.Format(",RADIO{0} CHAR(1) NULL", i + 1);
            }
            for (int i = 0; i < nLicense; i++)
            {
                strCreate += string.Format(",LICENSE{0} TEXT NULL", i + 1);
            }
            for (int i = 0; i < nNormal; i++)
            {
                strCreate += string.Format(",NORMAL{0} TEXT NULL", i + 1);
            }
            strCreate += ",PRIMARY KEY (S_CODE) ";
            strCreate += ");";
            // strEnd is empty on PostgreSQL, so only the other branch's IF is closed.
            strCreate += strEnd;
            try
            {
                Model.Connection.Execute(strCreate);
            }
            catch (Exception e)
            {
                Trace.Write(e.ToString());
            }
        }

        /// <summary>
        /// Compares fieldTable with the columns the table reports and builds a single ALTER TABLE:
        /// ADD for each missing column, and MODIFY for each column whose CHAR or TEXT type differs
        /// from the wanted one. fieldTable must be filled first; when it is empty, no ALTER runs.
        /// </summary>
        protected void CheckAndModifyTable()
        {
            string strSql = "SELECT * FROM JDSSNEW" + DocumentID;

            string alst = "";
            DbCommand cmd = Model.Connection.CreateCommand();
            cmd.CommandText = strSql;
            // The reader is used only for column names and types; no rows are read.
            DbDataReader reader = cmd.ExecuteReader();
            for (int i = 0; i < fieldTable.Count; i++)
            {
                string strField = fieldTable.ElementAt(i).Key;
                int nType = fieldTable.ElementAt(i).Value;

                bool bFind = false;
                for (int j = 0; j < reader.FieldCount; j++)
                {
                    // Names are compared case-insensitively, since names such as DiagCode are
                    // mixed case.
                    if (reader.GetName(j).ToUpper() == strField.ToUpper())
                    {
                        bFind = true;
                        string strAlter = "";

                        string strDBType = reader.GetDataTypeName(j);
                        int nDBType = -1;
                        if(strDBType.ToUpper() == "CHAR")
                        {
                            nDBType = 0;
                        }
                        else if (strDBType.ToUpper() == "TEXT")
                        {
                            nDBType = 1;
                        }
                        // A column whose type is neither CHAR nor TEXT, or is already the wanted
                        // type, is left alone. Example: CHECK1 reported as TEXT while fieldTable
                        // wants 0 gives "MODIFY CHECK1 CHAR(1) NULL ".
                        if (nDBType == -1 || nDBType == nType)
                            break;
                        switch (nType)
                        {
                            case 0:
                                strAlter = "MODIFY " + strField + " CHAR(1) NULL ";
                                break;
                            case 1:
                                strAlter = "MODIFY " + strField + " TEXT NULL ";
                                break;
                        }
                        if (string.IsNullOrEmpty(alst))
                            alst = strAlter;
                        else
                            alst += "," + strAlter;
                        break;
                    }
                }
                // A column missing from the table is added with its wanted type; for example
                // NORMAL3 wanted as 1 gives "ADD NORMAL3 TEXT NULL ".
                if (!bFind)
                {
                    string strAlter = "";
                    switch (nType)
                    {
                        case 0:
                            strAlter = "ADD " + strField + " CHAR(1) NULL ";
                            break;
                        case 1:
                            strAlter = "ADD " + strField + " TEXT NULL ";
                            break;
                    }
                    if (string.IsNullOrEmpty(alst))
                        alst = strAlter;
                    else
                        alst += "," + strAlter;
                }
            }
            // Closed before more commands run on the same connection.
            reader.Close();

            // commit
            Model.Connection.Execute("COMMIT;");

            // All clauses go into one statement separated by commas, such as "ALTER TABLE JDSSNEW5
            // ADD NORMAL3 TEXT NULL ,MODIFY CHECK1 CHAR(1) NULL ;". Exceptions from it are not
            // caught here.
            if (!string.IsNullOrEmpty(alst))
            {
                strSql = "ALTER TABLE JDSSNEW" + DocumentID + " ";
                strSql += alst;
                strSql += ";";

                Model.Connection.Execute(strSql);
            }
        }

        /// <summary>
        /// The order matters: clearing lets CheckAndCreateTable add its keys again without
        /// throwing, and CheckAndModifyTable then reads the entries it just added.
        /// </summary>
        protected void RepairTable()
        {
            fieldTable.Clear();
            CheckAndCreateTable();
            CheckAndModifyTable();
        }

        #endregion

        #region Data 

        /// <summary>
        /// Returns true when no row of this document has an S_NAME equal to name, or when the
        /// matching row's code is null or empty. The name is passed as a query parameter.
        /// </summary>
        public bool IsNewData(string name)
        {
            string strSql = "SELECT S_CODE FROM JDSSNEW" + DocumentID + " WHERE DocumentID = '" + DocumentID + "' AND S_NAME = @name";

            if (string.IsNullOrEmpty(Model.Connection.Query<string>(strSql, new { name = name }).FirstOrDefault()))
                return true;
            return false;
        }

        /// <summary>
        /// Returns one more than the highest S_CODE of the document, ordering by the code cast to
        /// an integer: codes "2", "10" and "9" give "11". No rows gives "1". If the query throws,
        /// the table is repaired and the result is also "1".
        /// </summary>
        public string GetNewCode()
        {
            string strSql = "";
            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
            {
                strSql = "SELECT S_CODE FROM JDSSNEW" + DocumentID + " WHERE DocumentID = '" + DocumentID + "' ORDER BY CAST(S_CODE AS INTEGER) DESC";
            }
            else
            {
                strSql = "SELECT S_CODE FROM JDSSNEW" + DocumentID + " WHERE DocumentID = '" + DocumentID + "' ORDER BY CONVERT(INT,S_CODE) DESC";
            }
            string strRet = "0";
            try
            {
                strRet = Model.Connection.Query<string>(strSql).FirstOrDefault();
                if (string.IsNullOrEmpty(strRet))
                    return "1";
            }
            catch (Exception e)
            {
                Trace.Write(e.ToString());
                bTableExist = false;
                RepairTable();
                // Reset so the return below yields "1" after a repair.
                strRet = "0";
            }
            return (Convert.ToInt32(strRet) + 1).ToString();
        }

        /// <summary>
        /// Deletes the row with the given code, passed as a parameter, and filters on S_CODE alone.
        /// Returns false only when the statement throws, so deleting a code that does not exist
        /// still returns true.
        /// </summary>
        public bool Delete(string code)
        {
            string strSql = "DELETE FROM JDSSNEW" + DocumentID + " WHERE S_CODE = @code;";
            bool bRet = true;

            try
            {
                Model.Connection.Execute(strSql, new { code = code });
            }
            catch
            {
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Brings the table schema in line with the editor fields, then builds an INSERT (when
        /// bInsert is true) or an UPDATE matched on DocumentID and code, using the editor's current
        /// field values. If the first attempt throws, it repairs the table and retries once,
        /// returning whether either attempt succeeded.
        /// </summary>
        public bool Save(string code, string name, bool bInsert)
        {
            // check if table available
            RepairTable();

            string strInsSql = "DocumentID,S_CODE,S_NAME ";
            DynamicParameters param = new DynamicParameters();
            param.Add("code", code);
            param.Add("name", name);

            // DocumentID goes in as a quoted literal; code and name are bound as parameters.
            string strInsVal = "'" + DocumentID + "',@code,@name";

            string strUpdVal = "DocumentID='" + DocumentID + "',S_CODE=@code,S_NAME=@name ";

            int nCheck = 0;
            int nDiag = 0;
            int nDiagCode = 0;
            int nNormal = 0;
            int nRadio = 0;
            int nPheno = 0;
            int nLicense = 0;

            for (int i = 0; i < Model.Mapper.Editor.GetFieldCount(); i++)
            {
                int nField = Model.Mapper.Editor.GetFieldID(i);
                string strDat = Model.Mapper.Editor.GetFieldData(i);
                switch (nField)
                {
                    case 80:
                        nCheck++;
                        strInsSql += string.Format(",CHECK{0}", nCheck);
                        // Stores '1' only for the exact string "True"; any other value, including
                        // "true" or an empty string, stores '0'. Check and radio values are
                        // written as literals instead of parameters.
                        if (strDat == "True")
                            strDat = "1";
                        else
                            strDat = "0";
                        strInsVal += ",'" + strDat + "'";
                        strUpdVal += string.Format(",CHECK{0} = '{1}'", nCheck, strDat);
                        break;
                    case 402003:
                        nDiag++;
                        strInsSql += string.Format(",DIAG{0}", nDiag);
                        // Text values are bound to parameters named like their columns; the second
                        // diag field, for example, is bound to @DIAG2.
                        strInsVal += string.Format(",@DIAG{0}", nDiag);
                        strUpdVal += string.Format(",DIAG{0} = @DIAG{0}", nDiag);
                        param.Add(string.Format("DIAG{0}", nDiag), strDat);
                        break;
                    case 402004:
                        nDiagCode++;
                        strInsSql += string.Format(",DiagCode{0}", nDiagCode);
                        strInsVal += string.Format(",@DiagCode{0}", nDiagCode);
                        strUpdVal += string.Format(",DiagCode{0} = @DiagCode{0}", nDiagCode);
                        param.Add(string.Format("DiagCode{0}", nDiagCode), strDat);
                        break;
                    case 402014:
                        nPheno++;
                        strInsSql += string.Format(",PHENON{0}", nPheno);
                        strInsVal += string.Format(",@PHENON{0}", nPheno);
                        strUpdVal += string.Format(",PHENON{0} = @PHENON{0}", nPheno);
                        param.Add(string.Format("PHENON{0}", nPheno), strDat);
                        break;
                    case 301002:
                        nLicense++;
                        strInsSql += string.Format(",LICENSE{0}", nLicense);
                        strInsVal += string.Format(",@LICENSE{0}", nLicense);
                        strUpdVal += string.Format(",LICENSE{0} = @LICENSE{0}", nLicense);
                        param.Add(string.Format("LICENSE{0}", nLicense), strDat);
                        break;
                    case 81:
                        nRadio++;
                        strInsSql += string.Format(",RADIO{0}", nRadio);
                        if (strDat == "True")
                            strDat = "1";
                        else
                            strDat = "0";
                        strInsVal += ",'" + strDat + "'";
                        strUpdVal += string.Format(",RADIO{0} = '{1}'", nRadio, strDat);
                        break;
                    default:
                        if (nField >= 100 && nField <= 99999)
                        {
                            nNormal++;
                            strInsSql += string.Format(",NORMAL{0}", nNormal);
                            strInsVal += string.Format(",@NORMAL{0}", nNormal);
                            strUpdVal += string.Format(",NORMAL{0} = @NORMAL{0}", nNormal);
                            param.Add(string.Format("NORMAL{0}", nNormal), strDat);
                        }
                        break;
                }
            }

            // One check field holding "True" and one normal field give "INSERT INTO JDSSNEW7
            // (DocumentID,S_CODE,S_NAME ,CHECK1,NORMAL1) values ('7',@code,@name,'1',@NORMAL1);"
            // for DocumentID 7.
            string strInsert = "INSERT INTO JDSSNEW" + DocumentID + " (" + strInsSql + ") values (" + strInsVal + ");";
            string strUpdate = "UPDATE JDSSNEW" + DocumentID + " SET " + strUpdVal + " WHERE DocumentID = '" + DocumentID + "' AND S_CODE = @code;";

            bool bRet = true;
            try
            {
                if (bInsert)
                    Model.Connection.Execute(strInsert, param);
                else
                    Model.Connection.Execute(strUpdate, param);
            }
            catch (Exception e)
            {
                Trace.Write(e.ToString());
                // Repairs the table before the single retry below, so a column missing at the
                // first attempt can be present the second time.
                RepairTable();
                bRet = false;
            }
            if (!bRet)
            {
                try
                {
                    if (bInsert)
                        Model.Connection.Execute(strInsert, param);
                    else
                        Model.Connection.Execute(strUpdate, param);
                    // Reached only when the retry runs without throwing.
                    bRet = true;
                }
                catch (Exception e)
                {
                    Trace.Write(e.ToString());
                }
            }

            return bRet;
        }

        #endregion
    }
}
