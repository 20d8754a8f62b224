/*
 * Looks up disease, disease-code and symptom reference rows and lab items by building SQL text and
 * running it through Dapper on the Connection property. The Load methods fill the lists exposed by
 * Disease, DiseaCode and Symtoms; the Query methods return an open IDataReader over the same kind
 * of query and leave those lists alone. Connection must be set before any lookup, and Model with
 * its LoginUser before the code and symptom lookups, which narrow rows to USERID 'FINALE' plus the
 * login's optUserID when that is set. LoadDisease and LoadDiseaCode cap an unfiltered browse at
 * 100 rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Data.Common;
using Dapper;
using System.Data;

namespace NorlaDor.Ysr.Model
{
    public class UBMedicalLib
    {
        /// <summary>
        /// Each Load call clears the current list and then replaces the field with a new one, so a
        /// list a caller took from a property before the load ends up empty instead of keeping old
        /// rows.
        /// </summary>
        protected List<UBPatientDisease> disease = new List<UBPatientDisease>();
        protected List<UBPatientDisease> diseaCode = new List<UBPatientDisease>();
        protected List<UBSymptomData> symptoms = new List<UBSymptomData>();

        public UBMedicalLib()
        {
        }

        public FormModel Model { get; set; }
        public DbConnection Connection { get; set; }
        public List<UBPatientDisease> Disease { get { return disease; } }
        public List<UBPatientDisease> DiseaCode { get { return diseaCode; } }

        /// <summary>
        /// whereMethod picks the searched column: 0 DISCODE, 1 KNAME, 2 ENAME. orderField and
        /// orderMethod are placed straight after ORDER BY as column and direction.
        /// </summary>
        public void LoadDisease(int whereMethod, string searchText, string orderField, string orderMethod)
        {
            disease.Clear();

            string wherephrase = "";
            if (!string.IsNullOrEmpty(searchText))
            {
                searchText = UBYsrDataConnection.LikeStr(searchText);
            }
            // An empty search maps to -1, which no case matches, so no filter is built and the
            // query browses the table.
            switch (string.IsNullOrEmpty(searchText) ? -1 : whereMethod)
            {
                case 0:
                    // Both the column and the pattern are upper-cased, so the match ignores case;
                    // a search for 'abc' becomes UPPER(DISCODE) LIKE '%ABC%' and matches 'xAbcY'.
                    searchText = searchText.ToUpper();
                    wherephrase = "UPPER(DISCODE) LIKE '%" + searchText + "%'";
                    break;
                case 1:
                    searchText = searchText.ToUpper();
                    wherephrase = "UPPER(KNAME) LIKE '%" + searchText + "%'";
                    break;
                case 2:
                    searchText = searchText.ToUpper();
                    wherephrase = "UPPER(ENAME) LIKE '%" + searchText + "%'";
                    break;
            }
            string sql;
            // The 100-row cap applies only to a browse without search text: PostgreSQL takes LIMIT
            // at the end, the other database type takes TOP after SELECT. A filtered search
            // returns every match.
            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
            {
                if (string.IsNullOrEmpty(searchText))
                {
                    sql = "SELECT DISCODE,ONO,KNAME,ENAME FROM DISEALIB "
                                + "ORDER BY " + orderField + " " + orderMethod + " "
                                + "LIMIT 100";
                }
                else
                {
                    sql = "SELECT DISCODE,ONO,KNAME,ENAME FROM DISEALIB WHERE " + wherephrase + " "
                                + "ORDER BY " + orderField + " " + orderMethod;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(searchText))
                {
                    sql = "SELECT TOP 100 DISCODE,ONO,KNAME,ENAME FROM DISEALIB "
                                + "ORDER BY " + orderField + " " + orderMethod;
                }
                else
                {
                    sql = "SELECT DISCODE,ONO,KNAME,ENAME FROM DISEALIB WHERE " + wherephrase + " "
                                + "ORDER BY " + orderField + " " + orderMethod + " ";
                }
            }
            
            // buffered: true reads all rows before returning, so the list is complete when the
            // method ends and no reader stays open.
            disease = Connection.Query<UBPatientDisease>(sql, buffered: true).AsList<UBPatientDisease>();
        }

        /// <summary>
        /// Same filter as LoadDisease, but with no row cap and no database-type branch, so a browse
        /// returns the whole table; the returned reader is the caller's to read and dispose.
        /// </summary>
        public IDataReader QueryDisease(int whereMethod, string searchText, string orderField, string orderMethod)
        {
            string wherephrase = "";
            if (!string.IsNullOrEmpty(searchText))
            {
                searchText = UBYsrDataConnection.LikeStr(searchText);
            }
            switch (string.IsNullOrEmpty(searchText) ? -1 : whereMethod)
            {
                case 0:
                    searchText = searchText.ToUpper();
                    wherephrase = "UPPER(DISCODE) LIKE '%" + searchText + "%'";
                    break;
                case 1:
                    searchText = searchText.ToUpper();
                    wherephrase = "UPPER(KNAME) LIKE '%" + searchText + "%'";
                    break;
                case 2:
                    searchText = searchText.ToUpper();
                    wherephrase = "UPPER(ENAME) LIKE '%" + searchText + "%'";
                    break;
            }
            string sql;
            // The two branches differ only in whether the WHERE clause is present.
            if (string.IsNullOrEmpty(searchText))
            {
                sql = "SELECT DISCODE,ONO,KNAME,ENAME FROM DISEALIB "
                            + "ORDER BY " + orderField + " " + orderMethod;
            }
            else
            {
                sql = "SELECT DISCODE,ONO,KNAME,ENAME FROM DISEALIB WHERE " + wherephrase + " "
                            + "ORDER BY " + orderField + " " + orderMethod;
            }
            
            return Connection.ExecuteReader(sql, null, null, null);
        }

        /// <summary>
        /// Model.LoginUser is read first, so Model must be set even when no search text is given.
        /// </summary>
        public void LoadDiseaCode(int whereMethod, string searchText, string orderField, string orderMethod)
        {
            string mywhere = "";
            // With an optUserID of U1 the clause reads WHERE (USERID = 'FINALE' OR USERID = 'U1');
            // without one, rows for every USERID are included.
            if (!string.IsNullOrEmpty(Model.LoginUser.optUserID))
            {
                mywhere = "WHERE (USERID = 'FINALE' OR USERID = '" + UBYsrDataConnection.SQLStr(Model.LoginUser.optUserID) + "') ";
            }

            diseaCode.Clear();
            
            string wherephrase = "";
            if (!string.IsNullOrEmpty(searchText))
            {
                searchText = UBYsrDataConnection.LikeStr(searchText);
                switch (whereMethod)
                {
                    case 0:
                        searchText = searchText.ToUpper();
                        // Method 0 matches the text against both DISCODE and UCODE, so a search
                        // hits either code column.
                        wherephrase = "((UPPER(DISCODE) LIKE '%" + searchText + "%') OR (UPPER(UCODE) LIKE '%" + searchText + "%'))";
                        break;
                    case 1:
                        searchText = searchText.ToUpper();
                        wherephrase = "(UPPER(KNAME) LIKE '%" + searchText + "%')";
                        break;
                    case 2:
                        searchText = searchText.ToUpper();
                        wherephrase = "(UPPER(ENAME) LIKE '%" + searchText + "%')";
                        break;
                }
            }
            // If the user clause already opened WHERE, the search is joined with AND; otherwise
            // the search opens WHERE itself. With U1 and method 0 on 'a10' this gives WHERE
            // (USERID = 'FINALE' OR USERID = 'U1')  AND ((UPPER(DISCODE) LIKE '%A10%') OR
            // (UPPER(UCODE) LIKE '%A10%')).
            if (!string.IsNullOrEmpty(wherephrase))
            {
                if (!string.IsNullOrEmpty(mywhere))
                {
                    mywhere += " AND " + wherephrase;
                }
                else
                {
                    mywhere += "WHERE " + wherephrase;
                }
            }
            
            string sql;
            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
            {
                // As in LoadDisease, only a browse without search text is capped at 100 rows.
                if (string.IsNullOrEmpty(searchText))
                {
                    sql = "SELECT DISCODE,KNAME,ENAME FROM DISEACODE " + mywhere + " "
                                + "ORDER BY " + orderField + " " + orderMethod + " "
                                + "LIMIT 100";
                }
                else
                {
                    sql = "SELECT DISCODE,KNAME,ENAME FROM DISEACODE " + mywhere + " "
                                + "ORDER BY " + orderField + " " + orderMethod;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(searchText))
                {
                    sql = "SELECT TOP 100 DISCODE,KNAME,ENAME FROM DISEACODE " + mywhere + " "
                                + "ORDER BY " + orderField + " " + orderMethod;
                }
                else
                {
                    sql = "SELECT DISCODE,KNAME,ENAME FROM DISEACODE " + mywhere + "  "
                                + "ORDER BY " + orderField + " " + orderMethod + " ";
                }                
            }
            // The query result replaces diseaCode, so the Clear above only affects the previous
            // list object.
            diseaCode = Connection.Query<UBPatientDisease>(sql, buffered: true).AsList<UBPatientDisease>();
        }

        /// <summary>
        /// Builds the same WHERE clause as LoadDiseaCode but applies no row cap and has no
        /// database-type branch; the caller reads and disposes the returned reader.
        /// </summary>
        public IDataReader QueryDiseaseCode(int whereMethod, string searchText, string orderField, string orderMethod)
        {
            string mywhere = "";
            if (!string.IsNullOrEmpty(Model.LoginUser.optUserID))
            {
                mywhere = "WHERE (USERID = 'FINALE' OR USERID = '" + UBYsrDataConnection.SQLStr(Model.LoginUser.optUserID) + "') ";
            }

            string wherephrase = "";
            if (!string.IsNullOrEmpty(searchText))
            {
                searchText = UBYsrDataConnection.LikeStr(searchText);
                switch (whereMethod)
                {
                    case 0:
                        searchText = searchText.ToUpper();
                        wherephrase = "((UPPER(DISCODE) LIKE '%" + searchText + "%') OR (UPPER(UCODE) LIKE '%" + searchText + "%'))";
                        break;
                    case 1:
                        searchText = searchText.ToUpper();
                        wherephrase = "(UPPER(KNAME) LIKE '%" + searchText + "%')";
                        break;
                    case 2:
                        searchText = searchText.ToUpper();
                        wherephrase = "(UPPER(ENAME) LIKE '%" + searchText + "%')";
                        break;
                }
            }
            if (!string.IsNullOrEmpty(wherephrase))
            {
                if (!string.IsNullOrEmpty(mywhere))
                {
                    mywhere += " AND " + wherephrase;
                }
                else
                {
                    mywhere += "WHERE " + wherephrase;
                }
            }
            
            string sql;
            // Both branches produce the same text, because the search filter is already folded
            // into mywhere.
            if (string.IsNullOrEmpty(searchText))
            {
                sql = "SELECT DISCODE,KNAME,ENAME FROM DISEACODE " + mywhere + " "
                            + "ORDER BY " + orderField + " " + orderMethod;
            }
            else
            {
                sql = "SELECT DISCODE,KNAME,ENAME FROM DISEACODE " + mywhere + " "
                            + "ORDER BY " + orderField + " " + orderMethod;
            }
            return Connection.ExecuteReader(sql, null, null, null);
        }


        public List<UBSymptomData> Symtoms { get { return symptoms; } }

        /// <summary>
        /// method 0 searches UCODE and any other value searches SYMPTOM; orderDesc follows
        /// orderField as the sort direction. Unlike the disease loads, no row cap is applied.
        /// </summary>
        public void LoadSymptom(string searchText, string orderField, string orderDesc, int method)
        {
            string mywhere = "";
            if (!string.IsNullOrEmpty(Model.LoginUser.optUserID))
            {
                // Built without a leading keyword, because it needs WHERE when it is the only
                // condition and AND when it follows the search condition.
                mywhere = " (USERID = 'FINALE' OR USERID = '" + UBYsrDataConnection.SQLStr(Model.LoginUser.optUserID) + "') ";
            }

            symptoms.Clear();
            string sql;
            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
            {
                if (string.IsNullOrEmpty(searchText))
                {
                    // Browsing: the user clause is the whole condition, so it opens the WHERE
                    // clause.
                    if (!string.IsNullOrEmpty(mywhere))
                    {
                        mywhere = "WHERE " + mywhere;
                    }
                    sql = "SELECT UCODE,SYMPTOM FROM SYMPTOMCODE " + mywhere + " "
                                + "ORDER BY " + orderField + " " + orderDesc;
                }
                else
                {
                    // Searching: the column filter opens WHERE and the user clause follows it with
                    // AND, e.g. WHERE (UPPER(SYMPTOM) LIKE '%COUGH%') AND (USERID = 'FINALE' OR
                    // USERID = 'U1').
                    searchText = UBYsrDataConnection.LikeStr(searchText);

                    if (!string.IsNullOrEmpty(mywhere))
                    {
                        mywhere = "AND " + mywhere;
                    }

                    if (method == 0)
                    {
                        searchText = searchText.ToUpper();
                        sql = "SELECT UCODE,SYMPTOM FROM SYMPTOMCODE WHERE (UPPER(UCODE) LIKE '%" + searchText + "%') " + mywhere + " "
                                    + "ORDER BY " + orderField + " " + orderDesc;
                    }
                    else
                    {
                        searchText = searchText.ToUpper();
                        sql = "SELECT UCODE,SYMPTOM FROM SYMPTOMCODE WHERE (UPPER(SYMPTOM) LIKE '%" + searchText + "%') " + mywhere + " "
                                    + "ORDER BY " + orderField + " " + orderDesc;
                    }
                }
            }
            else
            {
                // Same four cases as the PostgreSQL branch; only trailing spaces in the SQL text
                // differ.
                if (string.IsNullOrEmpty(searchText))
                {
                    if (!string.IsNullOrEmpty(mywhere))
                    {
                        mywhere = "WHERE " + mywhere;
                    }

                    sql = "SELECT UCODE,SYMPTOM FROM SYMPTOMCODE " + mywhere + " "
                                + "ORDER BY " + orderField + " " + orderDesc + " ";
                }
                else
                {
                    searchText = UBYsrDataConnection.LikeStr(searchText);

                    if (!string.IsNullOrEmpty(mywhere))
                    {
                        mywhere = "AND " + mywhere;
                    }

                    if (method == 0)
                    {
                        searchText = searchText.ToUpper();
                        sql = "SELECT UCODE,SYMPTOM FROM SYMPTOMCODE WHERE (UPPER(UCODE) LIKE '%" + searchText + "%') " + mywhere + " "
                                    + "ORDER BY " + orderField + " " + orderDesc + " ";
                    }
                    else
                    {
                        searchText = searchText.ToUpper();
                        sql = "SELECT UCODE,SYMPTOM FROM SYMPTOMCODE WHERE (UPPER(SYMPTOM) LIKE '%" + searchText + "%') " + mywhere + " "
                                    + "ORDER BY " + orderField + " " + orderDesc + " ";
                    }                    
                }
            }
            // buffered: true loads every matching row into the new list before the method returns.
            symptoms = Connection.Query<UBSymptomData>(sql, buffered: true).AsList<UBSymptomData>();
        }

        /// <summary>
        /// Produces the same SQL as LoadSymptom but hands back an open reader and leaves the
        /// symptoms list untouched.
        /// </summary>
        public IDataReader QuerySymptom(string searchText, string orderField, string orderDesc, int method)
        {
            string mywhere = "";
            if (!string.IsNullOrEmpty(Model.LoginUser.optUserID))
            {
                mywhere = " (USERID = 'FINALE' OR USERID = '" + UBYsrDataConnection.SQLStr(Model.LoginUser.optUserID) + "') ";
            }

            string sql;
            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre)
            {
                if (string.IsNullOrEmpty(searchText))
                {
                    if (!string.IsNullOrEmpty(mywhere))
                    {
                        mywhere = "WHERE " + mywhere;
                    }
                    sql = "SELECT UCODE,SYMPTOM FROM SYMPTOMCODE " + mywhere + " "
                                + "ORDER BY " + orderField + " " + orderDesc;
                }
                else
                {
                    searchText = UBYsrDataConnection.LikeStr(searchText);

                    if (!string.IsNullOrEmpty(mywhere))
                    {
                        mywhere = "AND " + mywhere;
                    }

                    if (method == 0)
                    {
                        searchText = searchText.ToUpper();
                        sql = "SELECT UCODE,SYMPTOM FROM SYMPTOMCODE WHERE (UPPER(UCODE) LIKE '%" + searchText + "%') " + mywhere + " "
                                    + "ORDER BY " + orderField + " " + orderDesc;
                    }
                    else
                    {
                        searchText = searchText.ToUpper();
                        sql = "SELECT UCODE,SYMPTOM FROM SYMPTOMCODE WHERE (UPPER(SYMPTOM) LIKE '%" + searchText + "%') " + mywhere + " "
                                    + "ORDER BY " + orderField + " " + orderDesc;
                    }
                }
            }
            else
            {
                if (string.IsNullOrEmpty(searchText))
                {
                    if (!string.IsNullOrEmpty(mywhere))
                    {
                        mywhere = "WHERE " + mywhere;
                    }

                    sql = "SELECT UCODE,SYMPTOM FROM SYMPTOMCODE " + mywhere + " "
                                + "ORDER BY " + orderField + " " + orderDesc + " ";
                }
                else
                {
                    searchText = UBYsrDataConnection.LikeStr(searchText);

                    if (!string.IsNullOrEmpty(mywhere))
                    {
                        mywhere = "AND " + mywhere;
                    }

                    if (method == 0)
                    {
                        searchText = searchText.ToUpper();
                        sql = "SELECT UCODE,SYMPTOM FROM SYMPTOMCODE WHERE (UPPER(UCODE) LIKE '%" + searchText + "%') " + mywhere + " "
                                    + "ORDER BY " + orderField + " " + orderDesc + " ";
                    }
                    else
                    {
                        searchText = searchText.ToUpper();
                        sql = "SELECT UCODE,SYMPTOM FROM SYMPTOMCODE WHERE (UPPER(SYMPTOM) LIKE '%" + searchText + "%') " + mywhere + " "
                                    + "ORDER BY " + orderField + " " + orderDesc + " ";
                    }
                }
            }
            
            return Connection.ExecuteReader(sql, null, null, null);
        }

        public string GetSymptom(string code)
        {
            // The code goes through SQLStr before being embedded in the quoted literal.
            code = UBYsrDataConnection.SQLStr(code);
            string sql = "SELECT SYMPTOM FROM SYMPTOMCODE WHERE UCODE = '" + code + "'";
            List<string> list = Connection.Query<string>(sql, buffered: true).AsList<string>();
            // Only the first matching row is used when several share a UCODE.
            if (list.Count > 0)
            {
                return list[0];
            }
            // With no match the code is returned as display text; this is the value after SQLStr,
            // not the caller's original argument.
            return code;
        }

        /// <summary>
        /// Finds a DISEACODE row by UCODE, whereas GetDiscode searches DISCODE; both return the
        /// first row, or null when the code is empty (no query runs) or nothing matches.
        /// </summary>
        public UBPatientDisease GetDisease(string code)
        {
            if (string.IsNullOrEmpty(code)) return null;

            code = UBYsrDataConnection.SQLStr(code);
            string sql = "SELECT DISCODE,ENAME,KNAME FROM DISEACODE WHERE UCODE = '" + code + "'";
            List<UBPatientDisease> list = Connection.Query<UBPatientDisease>(sql, buffered: true).AsList<UBPatientDisease>();
            if (list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// Same as GetDisease but keyed on DISCODE, so a caller holding a disease code rather than
        /// a UCODE uses this one.
        /// </summary>
        public UBPatientDisease GetDiscode(string code)
        {
            if (string.IsNullOrEmpty(code)) return null;

            code = UBYsrDataConnection.SQLStr(code);
            string sql = "SELECT DISCODE,ENAME,KNAME FROM DISEACODE WHERE DISCODE = '" + code + "'";
            List<UBPatientDisease> list = Connection.Query<UBPatientDisease>(sql, buffered: true).AsList<UBPatientDisease>();
            if (list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// Returns null for an empty code without querying; otherwise the row with the latest
        /// SDATE1 among those with this UCODE, or null when none exist.
        /// </summary>
        public UBLabData GetLabData(string code)
        {
            if (string.IsNullOrEmpty(code)) return null;

            code = UBYsrDataConnection.SQLStr(code);
            string sql = "SELECT KNAME,ENAME,RSMAN,REMAN,REFMAN,RSWOM,REWOM,REFWOM,RSCHI,RECHI,REFCHI,EXGUBUN,SUTAKNUM "
                            + "FROM EXAMCODE WHERE UCODE = '" + code + "' ORDER BY SDATE1 DESC";
            // Sorting by SDATE1 descending makes FirstOrDefault pick the most recent row, e.g.
            // rows dated 2019 and 2021 yield the 2021 one.
            return Connection.Query<UBLabData>(sql, buffered: true).AsList<UBLabData>().FirstOrDefault();
        }
    }
}
