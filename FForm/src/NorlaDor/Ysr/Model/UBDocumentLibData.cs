using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;

namespace NorlaDor.Ysr.Model
{
    /// <summary>One form template of the central form library, as the library service lists it.</summary>
    public class UBDocumentLibData
    {
        public string DocumentLibID { get; set; }
        public string Title { get; set; }
        public int CategoryID { get; set; }
        public int DocumentTypeID { get; set; }
        /// <summary>The clinic's own copy (UBE_Documents.DocumentID) once it is downloaded.</summary>
        public int DocumentID { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public DateTime LastEditDatetime { get; set; }
        public byte[] Thumnail { get; set; }
        public byte[] DocumentBinary { get; set; }
        public List<UBDocumentLibKeywordData> KeywordList { get; set; } = new List<UBDocumentLibKeywordData>();
        public bool IsDown { get; set; }
        public bool IsUpdatable { get; set; }

        [XmlIgnore]
        public Bitmap thumbnail;

        /// <summary>Title (any case) or library id, then the keywords as given.</summary>
        public bool HasSearch(string searchText, bool useKeyword = true)
        {
            string upperText = searchText.ToUpper();
            if ((Title ?? "").ToUpper().IndexOf(upperText) != -1 || this.DocumentLibID == upperText)
                return true;
            if (useKeyword && KeywordList != null)
                return KeywordList.Any(x => x.Keyword != null && x.Keyword.IndexOf(searchText) != -1);
            return false;
        }

        public static DateTime EmptyDate
        {
            get { return UBDocumentModelData.EmptyDate; }
        }
    }

    public class UBDocumentLibKeywordData
    {
        public string Keyword { get; set; }
    }

    /// <summary>A category of the form library with its document types.</summary>
    public class DocumentCategoryCodes
    {
        public int CategoryID { get; set; }
        public string Name { get; set; }
        public List<DocumentTypeCodes> DocumentTypeCodes { get; set; } = new List<DocumentTypeCodes>();

        public override string ToString()
        {
            return Name;
        }
    }

    public class DocumentTypeCodes
    {
        public int CategoryID { get; set; }
        public int DocumentTypeID { get; set; }
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Kinds of treatment items: the first two digits of the EMR's item code (0801 treatment and
    /// 0802 operation, 11xx radiology are told apart by the code itself).
    /// </summary>
    public enum TreatementType
    {
        unknown = 0,
        food = 3,
        drug = 4,
        injection = 5,
        anesthesia = 6,
        physioTherapy = 7,
        procedure = 8,
        psychoTherapy = 9,
        lab = 10,
        radiology = 11,
        material = 12,
        surgery = 13,
        therapy = 81,
        operation = 82,
    }

    /// <summary>Marker of the patient record data kinds.</summary>
    public interface IPatientRecordData
    {
    }
}
