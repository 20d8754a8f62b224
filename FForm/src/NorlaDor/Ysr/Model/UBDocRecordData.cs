/*
 * Holds one document record's fields and derives display values from them: a chart number that
 * falls back to customerNumber, a short date string from the creation time, and an issued number
 * that is never null. The record kind set by the constructor decides IsReadOnly:
 * UBDocOldRecordData sets DIDOS, so its records report read-only, while UBDocRecordData sets
 * UBDoc.
 */
using System;
using Dapper;

namespace NorlaDor.Ysr.Model
{
    public class UBDocRecordData : UBPatientData
    {
        public string IssuedDocumentsID;
        public string documentID;
        public string IssuedDocumentNo;
        public string userID;
        public string title;
        public string DocumentSavedPath;
        public string ServiceOwner;
        public string DateFormat;

        public string customerNumber;
        public DateTime CreateDateTime;
        public DateTime LastEditDateTime;

        /// <summary>
        /// Set only by the constructors; the derived constructor runs after the base one, so it
        /// overwrites UBDoc with DIDOS.
        /// </summary>
        protected eRecordType recordType;
        public enum eRecordType
        {
            DIDOS,
            UBDoc
        }

        public override string ChartNo
        {
            // A null or empty cno falls back to customerNumber, so records without cno still show
            // a chart number.
            get { if (string.IsNullOrEmpty(cno)) return customerNumber; return cno; }
        }

        public DateTime LastTime
        {
            // Only CreateDateTime feeds this; LastEditDateTime plays no part in LastTime or
            // StrLastTime.
            get
            {
                return CreateDateTime;
            }
        }
        public string StrLastTime
        {
            get
            {
                string str = "";
                // An unset DateTime equals MinValue, so it yields an empty string rather than a
                // date in year 1.
                if (LastTime != DateTime.MinValue)
                {
                    str = LastTime.ToShortDateString();
                }
                return str;
            }
        }

        public string IssuedNumber
        {
            // Null maps to an empty string, so callers can display or compare the result without a
            // null check.
            get { if (string.IsNullOrEmpty(IssuedDocumentNo)) return ""; return IssuedDocumentNo; }
        }

        public UBDocRecordData()
        {
            recordType = eRecordType.UBDoc;
        }

        public eRecordType RecordType { get { return recordType; } }
        public bool IsReadOnly { get { if (recordType == eRecordType.DIDOS) return true; return false; } }
    }

    public class UBDocOldRecordData : UBDocRecordData
    {
        public string tableName;
        public string jdsID;
        public DateTime brkDate;

        public bool IsPatientName { get; set; }

        public UBDocOldRecordData()
        {
            recordType = eRecordType.DIDOS;
        }
    }
}
