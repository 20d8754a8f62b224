/*
 * Holds patient, visit, diagnosis and prescription data, and turns raw stored codes into display
 * text. UBPatientData keeps demographic fields and derives sex, a masked registration number, age
 * and insurance labels from them. UBPatientRecordData adds one visit's symptom and opinion text,
 * diagnosis and treatment lists, and search filters. Its outpatient and inpatient subclasses
 * supply the visit date, year and year-suffixed table names, and UBPatientInMaster answers each
 * search by asking its child records. Each search follows one pattern: a Has check gates the
 * match, an empty search then matches, and otherwise the text is looked for in the record's own
 * strings or rows.
 */
using System;
using System.Collections.Generic;
using System.Timers;

namespace NorlaDor.Ysr.Model
{
    /// <summary>
    /// Fields are public and set directly by callers. The read-only properties derive display text
    /// from them, and most return an empty string when the source field is missing or cannot be
    /// parsed.
    /// </summary>
    public class UBPatientData
    {
        public UBPatientData()
        {
            // Eng starts false, so Sex gives Korean labels and BirthDate uses the current
            // culture's short date until a caller switches it.
            Eng = false;
        }
        public string cno; //차트번호
        public string patient; //이름
        public string gender; //성, M남 F여입력됨
        public string birthDay; //생년월일
        public string pregi; //주민등록번호
        public string PostNum; //우편번호
        public string Address; //주소
        public string Tel; //전화번호
        public string pmemo; //환자메모
        public string smemo;
        public string lastVisit;
        public string ucode;
        public string uname;
        public string udept;
        public string cardnum;
        public string father;
        public string crelation;
        public string fregi;
        public string email; //이메일
        public string tel2;
        /// <summary>
        /// Stored age text, separate from the Age property. Age derives its value from birthDay or
        /// pregi and never reads this field.
        /// </summary>
        public string age;
        public virtual string ChartNo
        {
            get { return cno; }
        }
        public string Name
        {
            get { return patient; }
        }
        /// <summary>
        /// With Eng set, the stored code is returned as is. Otherwise "M" and "F" map to Korean
        /// labels, and any other value, including null, yields an empty string.
        /// </summary>
        public string Sex
        {
            get
            {
                if (Eng)
                {
                    return gender;
                }
                else
                {
                    if (gender == "M")
                        return "남";
                    if (gender == "F")
                        return "여";
                }
                return "";
            }
            // The setter accepts only the two Korean labels. Any other value leaves gender
            // unchanged rather than clearing it.
            set
            {
                if (value == "남")
                    this.gender = "M";
                if (value == "여")
                    gender = "F";
            }
        }
        public string RegiNum
        {
            get
            {
                if (!string.IsNullOrEmpty(this.pregi))
                {
                    return pregi;
                }
                return "";
            }
        }
        /// <summary>
        /// Keeps the first eight characters and appends six asterisks, so a value starting 850315-1
        /// becomes 850315-1******. A value shorter than eight characters is returned unmasked, and
        /// null or empty gives an empty string.
        /// </summary>
        public string MaskRegiNum
        {
            get
            {
                if (!string.IsNullOrEmpty(this.pregi) && this.pregi.Length >= 8)
                {
                    return this.pregi.Substring(0, 8) + "******";
                }
                else
                {
                    if (!string.IsNullOrEmpty(this.pregi))
                    {
                        return pregi;
                    }
                }
                return "";
            }
        }
        public string FatherRegiNum
        {
            get
            {
                // When father's name equals the patient's name, the patient's own pregi is
                // returned instead of fregi. Two nulls compare equal, so a record with neither
                // name set also takes this branch and can return a null pregi.
                if (this.father == this.patient)
                {
                    return this.pregi;
                }
                if (!string.IsNullOrEmpty(this.fregi))
                {
                    return this.fregi;
                }
                return "";
            }
        }
        /// <summary>
        /// Age on today's date, formatted by GetAge. The shared ShowMonthAge threshold decides
        /// whether months are included.
        /// </summary>
        public string Age
        {
            get
            {
                return GetAge(DateTime.Today);
            }
        }
        /// <summary>
        /// The birth date comes from birthDay when present, otherwise from the first six digits of
        /// pregi, with the century chosen by the character at index 7. Any parse or substring
        /// failure is caught and gives an empty string.
        /// </summary>
        protected string GetAge(DateTime dt)
        {
            try
            {
                DateTime dt2;
                if (!string.IsNullOrEmpty(this.birthDay))
                {
                    dt2 = DateTime.Parse(this.birthDay);
                }
                else
                {
                    if (!string.IsNullOrEmpty(this.pregi))
                    {
                        if (this.pregi.Length > 7)
                        {
                            // Builds yy-MM-dd from pregi and skips index 6, so the code expects a
                            // separator there. For example, 850315-1... gives 85-03-15.
                            string birth = pregi.Substring(0, 2) + "-" + this.pregi.Substring(2, 2) + "-" + this.pregi.Substring(4, 2);
                            // Century digits 1, 2, 5 or 6 prefix 19, and 3, 4, 7 or 8 prefix 20,
                            // so the example becomes 1985-03-15. Any other character at index 7
                            // returns an empty string.
                            if (this.pregi.Substring(7, 1) == "1" || this.pregi.Substring(7, 1) == "2" ||
                                this.pregi.Substring(7, 1) == "5" || this.pregi.Substring(7, 1) == "6")
                            {
                                birth = "19" + birth;
                            }
                            else if (this.pregi.Substring(7, 1) == "3" || this.pregi.Substring(7, 1) == "4" ||
                                this.pregi.Substring(7, 1) == "7" || this.pregi.Substring(7, 1) == "8")
                            {
                                birth = "20" + birth;
                            }
                            else
                            {
                                return "";
                            }
                            dt2 = DateTime.Parse(birth);
                        }
                        else
                        {
                            return "";
                        }
                    }
                    else
                    {
                        return "";
                    }
                }
                // Counts full years and subtracts one when this year's birthday is still ahead.
                // For birth 2020-03-15 on 2024-03-10, ny starts at 4; 2024-03-15 is later than
                // today, so ny becomes 3.
                TimeSpan ts = dt.Subtract(dt2);
                int ny = dt.Year - dt2.Year;
                int nm = dt.Month - dt2.Month;
                int nd = dt.Day - dt2.Day;

                if (dt < dt2.AddYears(ny))
                    ny = ny - 1;

                if (dt.Day < dt2.Day)
                    nm--;

                if (nm < 0)
                    nm += 12;
                else if (nd < 0)
                    nm--;
                // Below ShowMonthAge years, the result is rebuilt from total completed months. In
                // the example, tm = 48, minus one because day 10 is before day 15, giving 47,
                // which yields 3 years and 11 months in the Korean format.
                if (ny < ShowMonthAge)
                {
                    int tm = (dt.Year - dt2.Year) * 12 + dt.Month - dt2.Month;
                    if (dt.Day < dt2.Day)
                    {
                        tm = tm - 1;
                    }
                    int nage = tm / 12;
                    int nmm = tm % 12;

                    return string.Format("{0}세{1}개월", nage, nmm);
                }
                // At ShowMonthAge years and above, the age is the bare year count as text, for
                // example "45".
                return string.Format("{0}", ny);
            }
            catch
            { }
            return "";
        }
        /// <summary>
        /// Certificate-style age measured against today. It reads the birth date the same way as
        /// GetAge but uses a fixed two-year threshold instead of ShowMonthAge.
        /// </summary>
        public string CertAge
        {
            get
            {
                return GetCertAge();
            }
        }
        /// <summary>
        /// Same birth-date source rules and failure handling as GetAge: a missing or bad source, or
        /// an unknown century character, returns an empty string.
        /// </summary>
        protected string GetCertAge()
        {
            try
            {
                DateTime dt = DateTime.Today;
                DateTime dt2;
                if (!string.IsNullOrEmpty(this.birthDay))
                {
                    dt2 = DateTime.Parse(this.birthDay);
                }
                else
                {
                    if (!string.IsNullOrEmpty(this.pregi))
                    {
                        if (this.pregi.Length > 7)
                        {
                            string birth = pregi.Substring(0, 2) + "-" + this.pregi.Substring(2, 2) + "-" + this.pregi.Substring(4, 2);
                            if (this.pregi.Substring(7, 1) == "1" || this.pregi.Substring(7, 1) == "2" ||
                                this.pregi.Substring(7, 1) == "5" || this.pregi.Substring(7, 1) == "6")
                            {
                                birth = "19" + birth;
                            }
                            else if (this.pregi.Substring(7, 1) == "3" || this.pregi.Substring(7, 1) == "4" ||
                                this.pregi.Substring(7, 1) == "7" || this.pregi.Substring(7, 1) == "8")
                            {
                                birth = "20" + birth;
                            }
                            else
                            {
                                return "";
                            }
                            dt2 = DateTime.Parse(birth);
                        }
                        else
                        {
                            return "";
                        }
                    }
                    else
                    {
                        return "";
                    }
                }
                // Counts completed months between birth and today. For birth 2023-01-20 on
                // 2024-06-10, tm = 12 + 5 = 17, then 16 because day 10 is before day 20.
                int tm = (dt.Year - dt2.Year) * 12 + dt.Month - dt2.Month;
                if (dt.Day < dt2.Day)
                {
                    tm = tm - 1;
                }
                int nage = tm / 12;
                int nmm = tm % 12;
                // Under two full years, the total month count is reported, so the example gives 16
                // with the month suffix. From 24 months up, only whole years are returned, for
                // example "2".
                if (nage < 2)
                {
                    return string.Format("{0}개월", tm);
                }
                return string.Format("{0}", nage);
            }
            catch
            {

            }
            return "";
        }
        /// <summary>
        /// Parses birthDay on each read. With Eng, it writes MM/dd/yyyy in en-US; otherwise it uses
        /// the current culture's short date. A null, empty or unparsable birthDay gives an empty
        /// string through the catch.
        /// </summary>
        public string BirthDate
        {
            get
            {
                try
                {
                    DateTime dt;
                    if (Eng)
                    {
                        dt = DateTime.Parse(this.birthDay);
                        return dt.ToString("MM/dd/yyyy", new System.Globalization.CultureInfo("en-US"));
                    }
                    dt = DateTime.Parse(this.birthDay);
                    return dt.ToShortDateString();
                }
                catch
                {
                }
                return "";
            }
        }
        public string Insurance
        {
            get
            {
                // Maps udept codes "0" to "7" to their Korean insurance labels. Null or any other
                // code falls to default and gives an empty string.
                switch (udept)
                {
                    case "0":
                        return "일반";
                    case "1":
                        return "직장조합";
                    case "2":
                        return "국민공단";
                    case "3":
                        return "급여1종";
                    case "4":
                        return "급여2종";
                    case "5":
                        return "자보";
                    case "6":
                        return "산재";
                    case "7":
                        return "재해";
                    default:
                        return "";
                }
            }
        }
        /// <summary>
        /// Per-instance switch for Sex and BirthDate output, unlike the static ShowMonthAge, which
        /// every instance shares.
        /// </summary>
        public bool Eng { get; set; }
        /// <summary>
        /// Write-only copy of identity, contact, memo, visit and insurance fields from another
        /// patient. pmemo, email, father, fregi, cardnum, crelation, age and Eng are not copied and
        /// keep their current values. A null value throws when its first field is read.
        /// </summary>
        public UBPatientData BasePatient
        {
            set
            {
                cno = value.cno; //   차트번호 
                patient = value.patient;//	name
                birthDay = value.birthDay; //	jumin1
                gender = value.gender;// 	jumin3
                pregi = value.pregi;//	pregi
                PostNum = value.PostNum; //	postnum
                Address = value.Address; //	address1
                Tel = value.Tel;//	tel1
                tel2 = value.tel2;
                smemo = value.smemo;//	memo
                lastVisit = value.lastVisit;//	lastvisit
                ucode = value.ucode;//	ucode
                udept = value.udept;//	udept
                uname = value.uname;//	uname
            }
        }
        /// <summary>
        /// Returns ucode only for udept "3" or "4", the two codes Insurance maps to its 급여 labels.
        /// Every other code gives an empty string.
        /// </summary>
        public string careCode
        {
            get
            {
                if (udept == "3" || udept == "4")
                {
                    return ucode;
                }
                return "";
            }
        }
        /// <summary>
        /// Same udept gate as careCode, applied to uname.
        /// </summary>
        public string careName
        {
            get
            {
                if (udept == "3" || udept == "4")
                {
                    return uname;
                }
                return "";
            }
        }
        /// <summary>
        /// Static, so it applies to every patient at once. Anyone younger than this many full years
        /// gets years-and-months text from Age, and changing it affects all later Age reads.
        /// </summary>
        public static int ShowMonthAge = 8;
    }
    /// <summary>
    /// Adds one visit's phenom and shut text and its diagnosis and treatment rows to the patient
    /// fields. The date and table-name members are virtual, with real values coming from the
    /// outpatient and inpatient subclasses.
    /// </summary>
    public class UBPatientRecordData : UBPatientData, IDisposable
    {
        public string wno;  //병록번호
        /// <summary>
        /// Both lists start empty and are public, so callers fill them directly. Disease returns
        /// this same list object.
        /// </summary>
        public List<UBPatientDisease> disease = new List<UBPatientDisease>();
        public List<UBPatientTreatment> Treatment = new List<UBPatientTreatment>();
        public string phenom;
        public string shut;
        public UBPatientRecordData()
            : base()
        {
            // The loaded flags start false here. No member of this class changes or reads them.
            DiseaseLoaded = false;
            TreatmentLoaded = false;
            // shut starts as an empty string, so the opinion checks can read it without a null
            // test. phenom has no default, which is why HasSymptom tests it for null.
            this.shut = "";
        }
        public List<UBPatientDisease> Disease
        {
            get
            {
                return disease;
            }
        }
        public bool DiseaseLoaded { get; set; }
        public bool TreatmentLoaded { get; set; }
        /// <summary>
        /// Empties only the disease list, so HasDiagnosis turns false after disposal. Treatment
        /// rows, text fields and flags stay as they were.
        /// </summary>
        public void Dispose()
        {
            disease.Clear();
        }
        public string DoctorName { get; set; }
        /// <summary>
        /// These getters have no setter or initializer, so in this class they return default
        /// values: 0, false, null or DateTime.MinValue. Subclasses override them with jsdate-based
        /// values.
        /// </summary>
        public virtual int Year
        {
            get;
        }
        public virtual bool IsOut
        {
            get { return false; }
        }
        public virtual string Indate
        {
            get;
        }
        public virtual string IndateCaption
        {
            get;
        }
        public virtual DateTime InDate
        {
            get;
        }
        public virtual string DisTableName
        {
            get;
        }
        public virtual string TrTableName
        {
            get;
        }
        public virtual string TrEtcTableName
        {
            get;
        }
        public virtual string SutakcodeTableName
        {
            get;
        }
        public virtual string TrViewidxTableName
        {
            get;
        }

        /// <summary>
        /// True when symptom text, any diagnosis row or any treatment row exists. Lab rows count
        /// here because the treatment list is checked only by count.
        /// </summary>
        public bool HasData
        {
            get
            {
                if (HasSymptom)
                {
                    return true;
                }
                if (disease.Count > 0)
                {
                    return true;
                }
                if (Treatment.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }
        public bool HasSymptom
        {
            get
            {
                // CR and LF are removed before the emptiness test, so text made only of line
                // breaks counts as no symptom. Spaces and tabs still count as content.
                if (phenom != null && !String.IsNullOrEmpty(phenom.Replace("\r", "").Replace("\n", "")))
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// An empty search matches any record that has symptoms. Otherwise a plain IndexOf, which
        /// is case-sensitive and uses the current culture, looks for the text in phenom.
        /// </summary>
        public bool CheckSearchSymptom(string search)
        {
            if (HasSymptom)
            {
                if (String.IsNullOrEmpty(search))
                {
                    return true;
                }
                if (phenom.IndexOf(search) != -1)
                {
                    return true;
                }
            }
            return false;
        }
        public bool HasDiagnosis
        {
            get
            {
                if (disease != null && disease.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Each diagnosis row decides its own match through UBPatientDisease.Search, so this filter
        /// ignores case, unlike the symptom and opinion filters.
        /// </summary>
        public bool CheckSearchDiagnosis(string search)
        {
            if (HasDiagnosis)
            {
                if (String.IsNullOrEmpty(search))
                {
                    return true;
                }
                for (int i = 0; i < Disease.Count; i++)
                {
                    if (Disease[i].Search(search))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public bool HasOpinion
        {
            get
            {
                // The IsNullOrEmpty test runs first, so a null shut is safe. Text made only of CR
                // and LF counts as no opinion.
                if (!String.IsNullOrEmpty(shut) && !String.IsNullOrEmpty(shut.Replace("\r", "").Replace("\n", "")))
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Same gate and case-sensitive IndexOf as CheckSearchSymptom, applied to shut.
        /// </summary>
        public bool CheckSearchOpinion(string search)
        {
            if (HasOpinion)
            {
                if (String.IsNullOrEmpty(search))
                {
                    return true;
                }
                if (shut.IndexOf(search) != -1)
                {
                    return true;
                }

            }
            return false;
        }
        /// <summary>
        /// A record has lab data when any treatment row's IsLab is true, meaning its item starts
        /// with 09, 10 or 11.
        /// </summary>
        public bool HasLab
        {
            get
            {
                for (int i = 0; i < Treatment.Count; i++)
                {
                    if (Treatment[i].IsLab)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Only lab rows are tried, each through UBPatientTreatment.Search on faceCode and kname. A
        /// matching non-lab row does not count.
        /// </summary>
        public bool CheckSearchLab(string search)
        {
            if (HasLab)
            {
                if (String.IsNullOrEmpty(search))
                {
                    return true;
                }
                for (int i = 0; i < Treatment.Count; i++)
                {
                    if (Treatment[i].IsLab && Treatment[i].Search(search))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// The per-row opposite of HasLab. A record holding both kinds of rows makes HasLab and
        /// HasTreatment both true.
        /// </summary>
        public bool HasTreatment
        {
            get
            {
                for (int i = 0; i < Treatment.Count; i++)
                {
                    if (!Treatment[i].IsLab)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Mirrors CheckSearchLab but tries only non-lab rows, so a match on a lab row is ignored
        /// here.
        /// </summary>
        public bool CheckSearchTreatment(string search)
        {
            if (HasTreatment)
            {
                if (String.IsNullOrEmpty(search))
                {
                    return true;
                }
                for (int i = 0; i < Treatment.Count; i++)
                {
                    if (!Treatment[i].IsLab && Treatment[i].Search(search))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
    /// <summary>
    /// Outpatient visit record. jsdate supplies the visit date, the year and the per-year table
    /// names, which use the letter O before the year.
    /// </summary>
    public class UBPatientOutData : UBPatientRecordData, IPatientRecordData
    {
        public UBPatientOutData()
            : base()
        {
        }
        public string deststat;
        /// <summary>
        /// Visit date. Every override below reads it, so it must be set before any date, year or
        /// table name is requested.
        /// </summary>
        public DateTime jsdate;
        public string intime;
        public string chojae;
        public string juyakong;
        public string jinryosil;
        public string mresult;
        public string doctoruid;
        public string destID;
        public string waitSect;
        /// <summary>
        /// "1" gives the first-visit label. Anything else, including null, gives the revisit label.
        /// </summary>
        public string Chojae
        {
            get
            {
                if (chojae == "1")
                {
                    return "초진";
                }
                return "재진";
            }
        }
        /// <summary>
        /// One-character form of the same choice as Chojae.
        /// </summary>
        public string ChoJae
        {
            get
            {
                if (chojae == "1")
                {
                    return "초";
                }
                return "재";
            }
        }
        /// <summary>
        /// "1" and "2" give the day and night labels. Every other value, including null, falls
        /// through to the third label.
        /// </summary>
        public string Jukankong
        {
            get
            {
                if (juyakong == "1")
                {
                    return "주간";
                }
                if (juyakong == "2")
                {
                    return "야간";
                }
                return "공상";
            }
        }
        /// <summary>
        /// One-character form of the same three-way choice as Jukankong.
        /// </summary>
        public string JuYaKong
        {
            get
            {
                if (juyakong == "1")
                {
                    return "주";
                }
                if (juyakong == "2")
                {
                    return "야";
                }
                return "공";
            }
        }
        /// <summary>
        /// Short date, a space and intime as stored. A null intime leaves a trailing space.
        /// </summary>
        public override string IndateCaption
        {
            get
            {
                return jsdate.ToShortDateString() + " " + intime;
            }
        }
        public override string Indate
        {
            get
            {
                return jsdate.ToShortDateString();
            }
        }
        public override DateTime InDate
        {
            get
            {
                return jsdate;
            }
        }
        public override bool IsOut
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Text form of Year, built from the same jsdate.
        /// </summary>
        public string GetYear()
        {
            return String.Format("{0}", jsdate.Year);
        }
        public override int Year
        {
            get
            {
                return jsdate.Year;
            }
        }
        /// <summary>
        /// Table names join a fixed prefix, the letter O and jsdate's year. A 2023 visit reads
        /// DISO2023, TRO2023, TRETCO2023, SUTAKCODEO2023 and TRVIEWIDXO2023.
        /// </summary>
        public override string DisTableName
        {
            get
            {
                return String.Format("DISO{0}", jsdate.Year);
            }
        }
        public override string TrTableName
        {
            get
            {
                return String.Format("TRO{0}", jsdate.Year);
            }
        }
        public override string TrEtcTableName
        {
            get
            {
                return String.Format("TRETCO{0}", jsdate.Year);
            }
        }
        public override string SutakcodeTableName
        {
            get
            {
                return String.Format("SUTAKCODEO{0}", jsdate.Year);
            }
        }
        public override string TrViewidxTableName
        {
            get
            {
                return String.Format("TRVIEWIDXO{0}", jsdate.Year);
            }
        }
    }
    /// <summary>
    /// Groups inpatient records under masterData. Every Has and CheckSearch member here looks only
    /// at childs, so masterData's own text and rows are never searched by this class.
    /// </summary>
    public class UBPatientInMaster
    {
        public UBPatientInMaster()
        {
        }
        public UBPatientInData masterData;
        /// <summary>
        /// An empty childs list makes every Has property false and every search fail, even with an
        /// empty search.
        /// </summary>
        public List<UBPatientInData> childs = new List<UBPatientInData>();
        /// <summary>
        /// True as soon as one child has symptom text.
        /// </summary>
        public bool HasSymptom
        {
            get
            {
                for (int i = 0; i < childs.Count; i++)
                {
                    if (childs[i].HasSymptom)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// An empty search matches when some child has symptoms. Otherwise the group matches once
        /// any child's own CheckSearchSymptom does, so case rules come from the child.
        /// </summary>
        public bool CheckSearchSymptom(string search)
        {
            if (HasSymptom)
            {
                if (String.IsNullOrEmpty(search))
                {
                    return true;
                }
                for (int i = 0; i < childs.Count; i++)
                {
                    if (childs[i].CheckSearchSymptom(search))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public bool HasOpinion
        {
            get
            {
                for (int i = 0; i < childs.Count; i++)
                {
                    if (childs[i].HasOpinion)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Same child-delegating pattern as CheckSearchSymptom, applied to shut through each
        /// child's CheckSearchOpinion.
        /// </summary>
        public bool CheckSearchOpinion(string search)
        {
            if (HasOpinion)
            {
                if (String.IsNullOrEmpty(search))
                {
                    return true;
                }
                for (int i = 0; i < childs.Count; i++)
                {
                    if (childs[i].CheckSearchOpinion(search))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public bool HasDiagnosis
        {
            get
            {
                for (int i = 0; i < childs.Count; i++)
                {
                    if (childs[i].HasDiagnosis)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Delegates to each child's diagnosis search, which ignores case through
        /// UBPatientDisease.Search.
        /// </summary>
        public bool CheckSearchDiagnosis(string search)
        {
            if (HasDiagnosis)
            {
                if (String.IsNullOrEmpty(search))
                {
                    return true;
                }
                for (int i = 0; i < childs.Count; i++)
                {
                    if (childs[i].CheckSearchDiagnosis(search))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public bool HasTreatment
        {
            get
            {
                for (int i = 0; i < childs.Count; i++)
                {
                    if (childs[i].HasTreatment)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Delegates to each child's non-lab treatment search. Lab-only children never match here.
        /// </summary>
        public bool CheckSearchTreatment(string search)
        {
            if (HasTreatment)
            {
                if (String.IsNullOrEmpty(search))
                {
                    return true;
                }
                for (int i = 0; i < childs.Count; i++)
                {
                    if (childs[i].CheckSearchTreatment(search))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public bool HasLab
        {
            get
            {
                for (int i = 0; i < childs.Count; i++)
                {
                    if (childs[i].HasLab)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Delegates to each child's lab search. Children with only non-lab rows are skipped
        /// because their CheckSearchLab fails its gate.
        /// </summary>
        public bool CheckSearchLab(string search)
        {
            if (HasLab)
            {
                if (String.IsNullOrEmpty(search))
                {
                    return true;
                }
                for (int i = 0; i < childs.Count; i++)
                {
                    if (childs[i].CheckSearchLab(search))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
    public class UBPatientInData : UBPatientRecordData, IPatientRecordData
    {
        public UBPatientInData()
            : base()
        {

        }

        public DateTime iwdate;
        public DateTime twdate;
        public string ward;
        public string roomno;
        public string bedno;
        public string ibwonsil;
        public string twtrday;
        public string doctoruid;
        public string juyakong;
        public string masterDoctor;
        public string admno;
        /// <summary>
        /// Drives Year, GetYear, Indate, InDate and every table name below.
        /// </summary>
        public DateTime jsdate;
        public override bool IsOut
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Shows the start date and a tilde, and adds the end date only when its short-date text
        /// differs from 0001-01-01. That is how an unset DateTime prints in a yyyy-MM-dd culture,
        /// so an open stay reads like 2024-03-01~.
        /// </summary>
        public string Term
        {
            get
            {
                string s = this.iwdate.ToShortDateString() + "~";
                if (this.twdate.ToShortDateString() != "0001-01-01")
                {
                    s += this.twdate.ToShortDateString();
                }
                return s;
            }
        }
        public override string IndateCaption
        {
            get
            {
                // Unlike Term, the end date is always appended, so an unset twdate prints as the
                // minimum date.
                return this.iwdate.ToShortDateString() + "~" + this.twdate.ToShortDateString();
            }
        }
        /// <summary>
        /// InDate and Indate use jsdate, not iwdate, so they can differ from the stay start shown
        /// by Term.
        /// </summary>
        public override DateTime InDate
        {
            get
            {
                return jsdate;
            }
        }
        public string GetYear()
        {
            return String.Format("{0}", jsdate.Year);
        }
        public override int Year
        {
            get
            {
                return jsdate.Year;
            }
        }
        public override string Indate
        {
            get
            {
                return jsdate.ToShortDateString();
            }
        }
        /// <summary>
        /// For a jsdate in 2023, this gives DISI2023, TRI2023, TRETCI2023, SUTAKCODEI2023 and
        /// TRVIEWIDXI2023, the counterparts of the outpatient names.
        /// </summary>
        public override string DisTableName
        {
            get
            {
                return String.Format("DISI{0}", jsdate.Year);
            }
        }
        public override string TrTableName
        {
            get
            {
                return String.Format("TRI{0}", jsdate.Year);
            }
        }
        public override string TrEtcTableName
        {
            get
            {
                return String.Format("TRETCI{0}", jsdate.Year);
            }
        }
        public override string SutakcodeTableName
        {
            get
            {
                return String.Format("SUTAKCODEI{0}", jsdate.Year);
            }
        }
        public override string TrViewidxTableName
        {
            get
            {
                return String.Format("TRVIEWIDXI{0}", jsdate.Year);
            }
        }
    }
    /// <summary>
    /// One diagnosis row, linked to its visit through ono. CheckSearchDiagnosis calls Search on
    /// each row.
    /// </summary>
    public class UBPatientDisease
    {
        public UBPatientDisease()
        {
        }
        public string ono;	//	진료대장번호(진료대장하고 연결)
        public string disCode;	//	상병코드
        public string kname;	//	상병명
        public string ename;	//	영문상병명
        /// <summary>
        /// Case-insensitive substring match: the search text, disCode, kname and ename are all
        /// upper-cased, so searching "ab" finds a code "XAB1". For a non-empty search, all three
        /// fields must be non-null.
        /// </summary>
        public bool Search(string search)
        {
            if (String.IsNullOrEmpty(search))
            {
                return true;
            }
            string orgdis = disCode.ToUpper();
            string srdis = search.ToUpper();
            if (orgdis.IndexOf(srdis) != -1)
            {
                return true;
            }
            string orgkname = kname.ToUpper();
            string orgename = ename.ToUpper();
            if (orgkname.IndexOf(srdis) != -1 || orgename.IndexOf(srdis) != -1)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// One prescription row. item decides its category through ItemCode and IsLab, and Search
    /// matches on faceCode and kname.
    /// </summary>
    public class UBPatientTreatment
    {
        public UBPatientTreatment()
        {
        }
        public string ono;	//	진료대장번호(진료대장하고 연결)
        public string viewidx;	//	뷰표시순서(되도록 없앨것)
        public string trcode;	//	처방코드(코드로사용하지 않을것, 공급코드대신)
        public string cgcode;	//	당일일련번호(1일, 2일, 3일 순서대로, 다른입원환자처방중사작 발견가능!!!!!!!!)
        public string cgsuga;	//	행위코드
        public string kname;	//	행위이름(입력당시 행위이름복사해서 넣어둠)
        public string ename;
        public string trday;	//	처방일수(일회(1), 회당(2) 선택 따른 수량)
        public string trdose;	//	1일투여
        public string trmethod;	//	1회투여
        /// <summary>
        /// 투여횟수
        /// </summary>
        public string trcnt;	//	회수(시간)
        /// <summary>
        /// 항목(처방항목구분 1.입원 2.외래조제+외래행위 3.일반원외
        ///      9.약국,일반원내 10.검사 11.처치 12.수술 13.투약 14.주사 21.마취 31.재료 41.방사선 51.외래농약 61.외래제제 71.외래한방 81.입원한약 99. 모두)
        /// </summary>
        public string item;
        public string sutak;	//	수탁검사
        public string sres1Tr;	//	사진
        public string sres2Tr;	//	소견(사진)(from sres2)
        public string mresTr;	//	결과(from mret)
        public string faceCode;	//	대표보험코드
        public string userid;	//	처방의사
        public string trpassmemo;	//	코드
        public string mres;
        public string isubrab;
        /// <summary>
        /// 최종사진
        /// </summary>
        public string sres1;
        /// <summary>
        /// 최종사진
        /// </summary>
        public string sres2;
        public string cres;	//	체크
        /// <summary>
        /// 검체명
        /// </summary>
        public string sample;
        public string tmpvarchar1;
        public string tmpvarchar2;
        public string tmpvarchar3;
        public string tmpvarchar4;
        public string tmpvarchar5;
        public string tmpvarchar6;
        public string tmpvarchar7;
        public string tmpvarchar8;
        public string tmpvarchar9;
        public string tmpvarchar10;
        public string tmpvarchar11;
        public string tmpvarchar12;
        public string tmpvarchar13;
        public string tmpvarchar14;
        public string tmpvarchar15;
        public string jtrcm;	//	진료목록
        public string duptrcm;	//	중복청구목록
        public string pttrcm;	//	재청구목록
        public string sdtrcm;	//	삭감목록
        public string gjtrcm;	//	경과조치목록
        public string prntrcm;	//	관철목록

        /// <summary>
        /// item must be non-null and longer than two characters, or the result is unknown. 0801 and
        /// 0802 are checked first and any 11 prefix becomes radiology. Other items cast their first
        /// two digits to the enum, so 1301 gives (TreatementType)13 even if no member has that
        /// value. A non-numeric prefix falls to unknown through the catch.
        /// </summary>
        public TreatementType ItemCode
        {
            get
            {
                if (item.Length > 2)
                {
                    if (item == "0801")
                    {
                        return TreatementType.therapy;
                    }
                    if (item == "0802")
                    {
                        return TreatementType.operation;
                    }
                    if (item.Substring(0, 2) == "11")
                    {
                        return TreatementType.radiology;
                    }
                    TreatementType code;
                    try
                    {
                        code = (TreatementType)Convert.ToInt32(item.Substring(0, 2));
                    }
                    catch
                    {
                        code = TreatementType.unknown;
                    }
                    return code;
                }
                return TreatementType.unknown;
            }
        }
        /// <summary>
        /// Prefix 09, 10 or 11 counts as lab, so items that ItemCode maps to radiology are lab here
        /// too. Items of two characters or fewer never are.
        /// </summary>
        public bool IsLab
        {
            get
            {
                if (item.Length > 2)
                {
                    string ic = item.Substring(0, 2);
                    if (ic == "09" || ic == "10" || ic == "11") return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Case-insensitive match on faceCode or kname only; ename is not searched. For a non-empty
        /// search, both fields must be non-null.
        /// </summary>
        public bool Search(string search)
        {
            if (String.IsNullOrEmpty(search))
            {
                return true;
            }
            string orgdis = this.faceCode.ToUpper();
            string srdis = search.ToUpper();
            string orgkname = this.kname.ToUpper();
            if (orgdis.IndexOf(srdis) != -1)
            {
                return true;
            }
            if (orgkname.IndexOf(srdis) != -1)
            {
                return true;
            }
            return false;
        }
    }


    /// <summary>
    /// Plain holder for four paired institution codes and names with a date. No logic is attached.
    /// </summary>
    public class BohoQualData
    {
        public BohoQualData()
        {
        }
        public DateTime jsdate;
        public string choicehosnum1;	//	의료기관기호1
        public string choicehosnum2;	//	의료기관기호2
        public string choicehosnum3;	//	의료기관기호3
        public string choicehosnum4;	//	의료기관기호4
        public string choicehosName1;	//	의료기관기호1 이름
        public string choicehosName2;	//	의료기관기호2 이름
        public string choicehosName3;	//	의료기관기호3 이름
        public string choicehosName4;	//	의료기관기호4 이름
    }
    /// <summary>
    /// Single institution entry whose date is kept as text rather than DateTime.
    /// </summary>
    public class ChoiceHospital
    {
        public ChoiceHospital()
        {
        }
        public string inDate;
        public string hosNum;
        public string hosName;
    }
}
