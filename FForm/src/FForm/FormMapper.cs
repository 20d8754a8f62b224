/*
 * Fills the fields of a form editor from the application model and keeps paired disease fields in
 * step with a list of diagnoses kept for each pair. Each field is addressed by its position in
 * Editor.Fields and classified by its numeric ID and by the group code
 * UBEditorCtrl.GetGroupFromFieldID derives from that ID; the UFI_ and UBC_GR_ constants are
 * compared against these two values. Setup passes such as AssignInitData and ApplySetupData walk
 * every field and route it to the patient, hospital or doctor assigners, while the date and period
 * helpers recompute dependent fields whenever one of them changes. ConstructInitData or
 * MappingFromSample must build diseaseHelper before the disease editing methods run, because those
 * find a helper by field index and leave the disease fields alone when there is none.
 * Mediator.FormatString is written just before many date values are formatted, so afterwards it
 * holds the format of the last field handled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using NorlaDor.Ysr;
using NorlaDor.Ysr.WinControl;
using NorlaDor.Ysr.Model;

namespace FForm
{
    /// <summary>
    /// The constructor assigns nothing, so Model, Editor and Mediator must be set before use;
    /// ConstructInitData is the only method shown that checks Editor for null.
    /// </summary>
    public class FormMapper
    {
        /// <summary>
        /// Group codes compared with the result of UBEditorCtrl.GetGroupFromFieldID to decide which
        /// assigner or which symptom and disease rule applies to a field; each value is a distinct
        /// power of two.
        /// </summary>
        private const int UBC_GR_HOSPITAL = 2;
        private const int UBC_GR_PATIENT = 4;
        private const int UBC_GR_DOCTOR = 8;
        private const int UBC_GR_OUTPATIENT_SYMPTOM = 16;
        private const int UBC_GR_ROUND_RECORD = 64;
        private const int UBC_GR_DISEASE = 256;

        /// <summary>
        /// UBC_DOCTYPE_SPECIAL is matched against the current document's DocumentRegisterType to
        /// decide whether the document-date field may be overwritten. UBC_PROCESS_SYMPTOM is a flag
        /// bit OR-ed into a field option by AppendSymptom. AP_ENDLINE is the option passed each
        /// time the disease fields are rewritten.
        /// </summary>
        private const int UBC_DOCTYPE_SPECIAL = 3;
        private const int UBC_PROCESS_SYMPTOM = 128;
        private const int AP_ENDLINE = 1;

        /// <summary>
        /// Field IDs matched exactly against Editor.Fields[i].ID or GetFieldID.
        /// </summary>
        private const int UFI_DOC_DATE = 3;
        private const int UFI_CHECKS = 80;
        /// <summary>
        /// UFI_GENERAL and UFI_OPINION bound an inclusive range: every ID from 100 through 9999 is
        /// handled as a free-text opinion field, so UFI_CHECKS (80) and UFI_DOC_DATE (3) fall
        /// outside that range.
        /// </summary>
        private const int UFI_GENERAL = 100;
        private const int UFI_OPINION = 9999;

        /// <summary>
        /// IDs filled by AssignHospitalInfo. The two UFI_USERTYPE_EX IDs take their values from
        /// login-user options rather than from the hospital record, and the two hospital _USE IDs
        /// also switch the hospital stamp on in the setup passes.
        /// </summary>
        private const int UFI_HOSPITAL_CODE1 = 101001;
        private const int UFI_HOSPITAL_NAME = 101003;
        private const int UFI_HOSPITAL_DEPARTMENT1 = 101004;
        private const int UFI_HOSPITAL_DEPARTMENT = 101005;
        private const int UFI_BUSINESS_NUM = 101007;
        private const int UFI_SECOND_NUMBER = 101008;
        private const int UFI_POST_NUM = 101009;
        private const int UFI_ADDRESS = 101010;
        private const int UFI_PHONE = 101011;
        private const int UFI_FAX = 101012;
        private const int UFI_HOSPITAL_NAME_USE = 101013;
        private const int UFI_HOSPITAL_STAMP_USE = 101014;
        private const int UFI_USERTYPE_EX1 = 102001;
        private const int UFI_USERTYPE_EX2 = 102002;

        /// <summary>
        /// IDs filled by AssignPatientInfo; UFI_PATIENT_CHARTNUMBER and UFI_CHART_NUMBER both
        /// receive the patient's ChartNo.
        /// </summary>
        private const int UFI_PATIENT_NAME = 201001;
        private const int UFI_PATIENT_REGINUM = 201002;
        private const int UFI_PATIENT_BIRTH = 201003;
        private const int UFI_PATIENT_CERTAGE = 201004;
        private const int UFI_PATIENT_SEX = 201005;
        private const int UFI_PATIENT_POSTNUM = 201006;
        private const int UFI_PATIENT_ADRESS = 201007;
        private const int UFI_PATIENT_PHONENUMBER = 201008;
        private const int UFI_PATIENT_PHONENUM2 = 201009;
        private const int UFI_PATIENT_CHARTNUMBER = 201010;
        private const int UFI_PATIENT_CARENAME = 202005;
        private const int UFI_PATIENT_CARDNUM = 202006;
        private const int UFI_PATIENT_FATHER = 202007;
        private const int UFI_PATIENT_CARECODE = 202010;
        private const int UFI_PATIENT_FATHER_REGINUM = 202011;
        private const int UFI_PATIENT_CARETYPE = 202012;
        private const int UFI_CHART_NUMBER = 203001;

        /// <summary>
        /// IDs filled by AssignUserInfo; the two _USE IDs also switch the user stamp on in the
        /// setup passes.
        /// </summary>
        private const int UFI_DOCTOR_NAME = 301001;
        private const int UFI_DOCTOR_LICENSE = 301002;
        private const int UFI_DOCTOR_SPLICENSE = 301003;
        private const int UFI_DOCTOR_SPECIALTY = 301004;
        private const int UFI_DOCTOR_NAME_USE = 301005;
        private const int UFI_DOCTOR_STAMP_USE = 301006;

        /// <summary>
        /// The OUT_ date IDs are recomputed together by SetInDateValue and MapperToOutDateTerm, and
        /// the IN_ ones by SetHospitalizatioDateValue and MapperToInDateTerm. UFI_DISEASE and
        /// UFI_DISEASE_CODE are the name and code columns that ConstructDiseaseHelper pairs into
        /// helpers.
        /// </summary>
        private const int UFI_OUT_FROM_DATE = 401001;
        private const int UFI_IN_FROM_DATE = 401005;
        private const int UFI_IN_TO_DATE = 401006;
        private const int UFI_IN_PERIOD = 401007;
        private const int UFI_OUT_VISIT_DAYS = 401008;
        private const int UFI_OUT_COMMENT_PERIOD = 401009;
        private const int UFI_OUT_TO_DATE = 401010;
        private const int UFI_OUT_PERIOD = 401011;
        private const int UFI_DISEASE = 402003;
        private const int UFI_DISEASE_CODE = 402004;
        private const int UFI_CONDITION = 402014;
        private const int UFI_PATIENT_SPECIAL_FORMAT = 402015;
        private const int UFI_LABORATORY = 501014;
        private const int UFI_ISSUE_NUMBER = 601001;
        private const int UFI_ISSUE_DATE = 601004;

        public FormModel Model { get; set; }
        public UBEditorCtrl Editor { get; set; }
        /// <summary>
        /// Supplies WorkDate for most date fields and the shared FormatString slot; the selected
        /// field index and Init are reached through Model.Mediator instead.
        /// </summary>
        public FormMediator Mediator { get; set; }
        protected Romaniser romaniser = new Romaniser();
        /// <summary>
        /// One helper for each pair of disease name and code fields, holding both field indexes,
        /// their text and the UBPatientDisease entries shown one per line. Rebuilt by
        /// ConstructDiseaseHelper and emptied of diagnoses by DiseaseInitData; lookups go through
        /// FirstOrDefault on the field index, so a field index resolves to the first helper that
        /// lists it.
        /// </summary>
        protected List<FormFieldMappingHelperDisease> diseaseHelper = new List<FormFieldMappingHelperDisease>();
        public FormMapper()
        {
        }

        /// <summary>
        /// Rewrites every document-date and special-format field with Mediator.WorkDate in that
        /// field's own format. A format containing "^" leaves its field untouched, and
        /// document-date fields with an empty format are skipped as well. Special-format fields are
        /// formatted even with an empty format, and DateTime.ToString with an empty string falls
        /// back to the general date and time pattern.
        /// </summary>
        protected void SetChangeDate()
        {
            // GetFieldIDCount and GetFieldIndexWithID enumerate the fields carrying one ID, so the
            // i-th occurrence is mapped to its field index before its format is read.
            for (int i = 0; i < Editor.GetFieldIDCount(UFI_DOC_DATE); ++i)
            {
                int index = Editor.GetFieldIndexWithID(UFI_DOC_DATE, i);

                string s = Editor.GetFieldFormat(index);
                if (s.IndexOf("^") == -1 && !string.IsNullOrEmpty(s))
                {
                    Mediator.FormatString = Editor.Fields[index].fieldFormat;
                    Editor.SetFieldData(index, Mediator.WorkDate.ToString(Mediator.FormatString), 0);
                }                
            }

            for (int i = 0; i < Editor.GetFieldIDCount(UFI_PATIENT_SPECIAL_FORMAT); ++i)
            {
                int index = Editor.GetFieldIndexWithID(UFI_PATIENT_SPECIAL_FORMAT, i);

                string s = Editor.GetFieldFormat(index);
                if (s.IndexOf("^") == -1)
                {
                    Mediator.FormatString = Editor.Fields[index].fieldFormat;
                    Editor.SetFieldData(index, Mediator.WorkDate.ToString(Mediator.FormatString), 0);
                }
            }
        }

        /// <summary>
        /// Set to the last patient passed to AssignPatient; AssignInitData reads
        /// Model.Record.Patient instead of this property.
        /// </summary>
        protected UBPatientData patient
        {
            get;
            set;
        }
        /// <summary>
        /// Fills a freshly loaded form. A hospital named by the login user's optHospital option
        /// wins when FindHospital finds it, and otherwise Hospitals.Current is used. Each field is
        /// routed first by ID and then by group. Both stamp flags start false and only a matching
        /// _USE field turns one on, so a form without such a field shows no stamp. The pass ends by
        /// emptying every disease helper's list, so diagnoses from a previous patient do not carry
        /// over.
        /// </summary>
        public void AssignInitData()
        {
            UBHospitalData hospital = Model.Hospitals.Current;
            if (!string.IsNullOrEmpty(Model.LoginUser.optHospital))
            {
                UBHospitalData data = Model.Hospitals.FindHospital(Model.LoginUser.optHospital);
                if (data != null)
                {
                    hospital = data;
                }
                else
                {
                    hospital = Model.Hospitals.Current;
                }
            }
            UBUserInfoData user = Model.Users.LoginUser;

            // Cleared before the loop so a form without an issue-number field reports false
            // afterwards.
            IsAvailableIssueNumber = false;

            Editor.UseHospitalStamp = false;
            Editor.UseUserStamp = false;

            for (int i = 0; i < Editor.Fields.Count; ++i)
            {
                int option = Editor.Fields[i].fieldOption;
                int id = Editor.GetFieldID(i);
                if ( id == UFI_DOC_DATE )
                {
                    // The document date is only filled for special-register documents; for other
                    // documents, and when no document is current, the stored date is kept.
                    if (Model.Doc.Documents.Current != null && Model.Doc.Documents.Current.DocumentRegisterType == UBC_DOCTYPE_SPECIAL)
                    {
                        AssignDateToday(i, option);
                    }
                    continue;
                }
                else if (id == UFI_PATIENT_SPECIAL_FORMAT || id == UFI_OUT_FROM_DATE)
                {
                    // Special-format and outpatient from-date fields get the work date in their
                    // own format, except formats containing "^"; the continue keeps them out of
                    // the group switch below.
                    Mediator.FormatString = Editor.Fields[i].fieldFormat;

                    if (Editor.Fields[i].fieldFormat.IndexOf("^") == -1)
                    {
                        AssignDataInfo(i, Mediator.WorkDate.ToString(Mediator.FormatString), option);
                    }
                    continue;
                }
                else if ( id == UFI_ISSUE_NUMBER )
                {
                    IsAvailableIssueNumber = true;
                    // The issue number comes from the document list and depends on the work date,
                    // so Mediator.WorkDate must already be set.
                    AssignIssueNumberInfo(i, option);
                    continue;
                }
                else if ( id == UFI_HOSPITAL_STAMP_USE || id == UFI_HOSPITAL_NAME_USE )
                {
                    // There is no continue here: stamp-use fields fall through to the group
                    // switch, so AssignHospitalInfo or AssignUserInfo also writes their text and
                    // places or clears the stamp image.
                    Editor.UseHospitalStamp = true;
                }
                else if ( id == UFI_DOCTOR_NAME_USE || id == UFI_DOCTOR_STAMP_USE )
                {
                    Editor.UseUserStamp = true;
                }
                // init 1 lets the login user's hospital and doctor overrides apply. Fields whose
                // group matches none of the three cases keep their current contents.
                switch ( UBEditorCtrl.GetGroupFromFieldID(id) )
                {
                    case UBC_GR_PATIENT:
                        AssignPatientInfo(i, id, Model.Record.Patient, option);
                        break;
                    case UBC_GR_HOSPITAL:
                        AssignHospitalInfo(i, id, hospital, option, 1);
                        break;
                    case UBC_GR_DOCTOR:
                        AssignUserInfo(i, id, user, option, 1);
                        break;
                }
            
            }

            // Diagnoses are emptied but the helpers and their field indexes are kept, so
            // ConstructInitData does not need to run again.
            DiseaseInitData(); 
        }

        /// <summary>
        /// Re-applies only the hospital and doctor fields, using the same hospital choice as
        /// AssignInitData and init 1, so the login user's overrides take effect. Patient, date,
        /// issue-number and disease fields are not touched. Stamp flags are recomputed from scratch
        /// in the same way.
        /// </summary>
        public void ApplySetupData()
        {
            UBHospitalData hospital = Model.Hospitals.Current;
            if (!string.IsNullOrEmpty(Model.LoginUser.optHospital))
            {
                UBHospitalData data = Model.Hospitals.FindHospital(Model.LoginUser.optHospital);
                if (data != null)
                {
                    hospital = data;
                }
            }
            // The cast requires the login user object to be a FormUserInfo; any other
            // UBUserInfoData type throws InvalidCastException here.
            FormUserInfo user = (FormUserInfo)Model.Users.LoginUser;

            Editor.UseHospitalStamp = false;
            Editor.UseUserStamp = false;

            for (int i = 0; i < Editor.Fields.Count; ++i)
            {
                int option = Editor.Fields[i].fieldOption;
                int id = Editor.Fields[i].ID;
                if ( id == UFI_HOSPITAL_STAMP_USE || id == UFI_HOSPITAL_NAME_USE )
                {
                    Editor.UseHospitalStamp = true;
                }
                else if ( id == UFI_DOCTOR_NAME_USE || id == UFI_DOCTOR_STAMP_USE )
                {
                    Editor.UseUserStamp = true;
                }
                switch (UBEditorCtrl.GetGroupFromFieldID(id))
                {
                    case UBC_GR_HOSPITAL:
                        AssignHospitalInfo(i, id, hospital, option, 1);
                        break;
                    case UBC_GR_DOCTOR:
                        AssignUserInfo(i, id, user, option, 1);
                        break;
                }

            }
        }

        /// <summary>
        /// Writes Mediator.WorkDate into the field at index in that field's format, leaving fields
        /// whose format contains "^" unchanged. The format stays in Mediator.FormatString for later
        /// readers.
        /// </summary>
        public void AssignDateToday(int index, int option)
        {
            Mediator.FormatString = Editor.Fields[index].fieldFormat;

            if (Mediator.FormatString.IndexOf("^") == -1)
            {
                string formatted = Mediator.WorkDate.ToString(Mediator.FormatString);
                Editor.SetFieldData(index,  formatted, option);
            }
        }

        /// <summary>
        /// Acts on the field selected in Model.Mediator. Fields accepted by IsAcceptableDate get
        /// the current clock time from DateTime.Now, not the work date, in the field's format,
        /// written with option 1. A round-record field instead gets today's date in yyyy-MM-dd form
        /// appended directly to its existing text, with no separator added. Every other field is
        /// left unchanged.
        /// </summary>
        public void ApplyTodayDate()
        {
            int index = Model.Mediator.Index;

            int fieldID = Editor.GetFieldID(index);
            int group = UBEditorCtrl.GetGroupFromFieldID(fieldID);

            int pos = Editor.GetPos();

            if (IsAcceptableDate(fieldID))
            {
                // The assignment stores the field's format in Mediator.FormatString and also keeps
                // it locally for the formatting call.
                string format1 = Mediator.FormatString = Editor.GetFieldFormat(index);
                string data = DateTime.Now.ToString(format1);                
                Editor.SetFieldData(index, data, 1);
            }
            else
            {
                string str = Editor.GetFieldData(index);
                if (group == UBC_GR_ROUND_RECORD)
                {
                    str += DateTime.Today.ToString("yyyy-MM-dd");
                    Editor.SetFieldData(index, str, 1);
                }
            }
        }

        public void AssignDataInfo(int index, string data, int option)
        {
            Editor.SetFieldData(index, data, option);
        }
        /// <summary>
        /// Asks the document list for the issue number of the current document on the work date;
        /// when no document is current the field keeps its text.
        /// </summary>
        protected void AssignIssueNumberInfo(int index, int option)
        {
            if (Model.Doc.Documents.Current == null)
                return;

            string issueNumber = Model.Doc.Documents.GetIssueNumber(Model.Doc.Documents.Current, Mediator.WorkDate);
            Editor.SetFieldData(index, issueNumber, option);
        }

        /// <summary>
        /// Writes data into every field carrying ID, each with its own option, so a form that
        /// repeats an ID gets the value in each copy.
        /// </summary>
        public void AssignData(int ID, string data)
        {
            for (int i = 0; i < Editor.Fields.Count; ++i)
            {
                if (Editor.Fields[i].ID == ID)
                {
                    AssignDataInfo(i, data, Editor.Fields[i].fieldOption);
                }
            }
        }
        /// <summary>
        /// The narrower set of date IDs that AssignWorkDate rewrites: document date, special format
        /// and issue date.
        /// </summary>
        public bool IsAccetableIssueDate(int fieldID)
        {
            switch (fieldID)
            {
                case UFI_DOC_DATE:
                case UFI_PATIENT_SPECIAL_FORMAT:
                case UFI_ISSUE_DATE:
                    return true;
            }
            return false;
        }
        /// <summary>
        /// IDs that ApplyTodayDate fills with the current date and time; the outpatient and
        /// inpatient range ends, the comment period and the laboratory field are included as well
        /// as the issue-date set.
        /// </summary>
        public bool IsAcceptableDate(int fieldID)
        {
            switch (fieldID)
            {
                case UFI_DOC_DATE:                    
                case UFI_OUT_FROM_DATE:  
                case UFI_IN_FROM_DATE:
                case UFI_IN_TO_DATE:
                case UFI_OUT_COMMENT_PERIOD:
                case UFI_OUT_TO_DATE:
                case UFI_PATIENT_SPECIAL_FORMAT:
                case UFI_LABORATORY:
                case UFI_ISSUE_DATE:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only the outpatient comment-period field accepts more than one date.
        /// </summary>
        public bool IsAllowMultiDate(int fieldID)
        {
            switch (fieldID)
            {
                case UFI_OUT_COMMENT_PERIOD:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Tests the field currently selected in Model.Mediator against the opinion range; unlike
        /// IsOpinionField it does not count UFI_CONDITION.
        /// </summary>
        public bool IsAcceptableOpinion
        {
            get
            {
                if (Model.Mediator.FieldID >= UFI_GENERAL &&
                    Model.Mediator.FieldID <= UFI_OPINION)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// IDs 100 through 9999 inclusive, and the condition field, count as opinion fields: 100
        /// and 9999 return true, while 99 and 10000 return false.
        /// </summary>
        public bool IsOpinionField(int fieldID)
        {
            if (fieldID >= UFI_GENERAL &&
                fieldID <= UFI_OPINION)
                return true;
            if (fieldID == UFI_CONDITION)
                return true;

            return false;            
        }

        /// <summary>
        /// Pushes a new work date into the issue-date style fields. The document-date field follows
        /// the same rule as AssignInitData and is only rewritten when no document is current or the
        /// current document is special-register; other IDs in the set are rewritten whenever their
        /// format has no "^".
        /// </summary>
        public void AssignWorkDate(DateTime date)
        {
            for (int i = 0; i < Editor.Fields.Count; ++i)
            {
                if ( IsAccetableIssueDate(Editor.Fields[i].ID ) )
                {
                    if ( Editor.Fields[i].fieldFormat.IndexOf("^") == -1 )
                    {
                        if ( Editor.Fields [ i ].ID != UFI_DOC_DATE ||
                            Model.Doc.Documents.Current == null || 
                            Model.Doc.Documents.Current.DocumentRegisterType == UBC_DOCTYPE_SPECIAL )
                        {
                            string strFormat = Editor.Fields[i].fieldFormat;
                            // An empty field format becomes yyyy-MM-dd.
                            if ( string.IsNullOrEmpty ( Editor.Fields[i].fieldFormat ) )
                            {
                                strFormat = "yyyy-MM-dd";
                            }
                            // In .NET custom date formats upper-case Y and D are not specifiers
                            // and would be copied as literal letters, so they are lowered:
                            // "YYYY.MM.DD" becomes "yyyy.MM.dd". M stays upper-case because
                            // lower-case m means minutes.
                            strFormat = strFormat.Replace ( "Y", "y" );
                            strFormat = strFormat.Replace ( "D", "d" );
                            AssignDataInfo ( i, date.ToString ( strFormat ), Editor.Fields[i].fieldOption );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ignores null, remembers the patient, fills every patient-group field and then empties
        /// the disease lists, since the diagnoses belonged to the previous patient.
        /// </summary>
        public void AssignPatient(UBPatientData data)
        {
            if (data == null) return;

            patient = data;

            for (int i = 0; i < Editor.Fields.Count; ++i)
            {
                int id = Editor.Fields[i].ID;
                if ( UBEditorCtrl.GetGroupFromFieldID ( id ) == UBC_GR_PATIENT )
                {
                    int option = Editor.Fields[i].fieldOption;
                    AssignPatientInfo(i, id, data, option);
                }
            }

            DiseaseInitData();
        }

        /// <summary>
        /// The field ID selects which patient property is written. A patient-group ID not listed
        /// leaves stringData empty, so such a field is blanked rather than skipped; a null property
        /// value is passed on as it is.
        /// </summary>
        protected void AssignPatientInfo(int index, int id, UBPatientData data, int option)
        {
            if (data == null) return;

            string stringData = "";
            switch (id)
            {
                case UFI_PATIENT_NAME:
                    stringData = data.Name;
                    break;
                case UFI_PATIENT_SEX:
                    stringData = data.Sex;
                    break;
                case UFI_PATIENT_ADRESS:
                    stringData = data.Address;
                    break;
                case UFI_PATIENT_REGINUM:
                    stringData = data.RegiNum;
                    break;
                case UFI_PATIENT_BIRTH:
                    stringData = data.BirthDate;
                    break;
                case UFI_PATIENT_CERTAGE:
                    stringData = data.CertAge;
                    break;
                case UFI_PATIENT_POSTNUM:
                    stringData = data.PostNum;
                    break;
                case UFI_PATIENT_PHONENUMBER:
                    stringData = data.Tel;
                    break;
                case UFI_PATIENT_PHONENUM2:
                    stringData = data.tel2;
                    break;
                case UFI_PATIENT_FATHER:
                    stringData = data.father;
                    break;
                case UFI_PATIENT_FATHER_REGINUM:
                    stringData = data.FatherRegiNum;
                    break;
                case UFI_PATIENT_CARDNUM:
                    stringData = data.cardnum;
                    break;
                case UFI_PATIENT_CARENAME:
                    stringData = data.uname;
                    break;
                case UFI_PATIENT_CARECODE:
                    stringData = data.careCode;
                    break;
                case UFI_PATIENT_CARETYPE:
                    stringData = data.careName;
                    break;
                case UFI_PATIENT_CHARTNUMBER:
                case UFI_CHART_NUMBER:
                    stringData = data.ChartNo;
                    break;
            }
            Editor.SetFieldData(index, stringData, option);
        }

        /// <summary>
        /// With init 1 and a non-empty optHospital that FindHospital resolves, the found hospital
        /// replaces the one passed in. A null hospital falls back to Hospitals.Current, and when
        /// there is no current hospital either the field is left untouched. A hospital-group ID not
        /// listed below blanks the field.
        /// </summary>
        protected void AssignHospitalInfo(int index, int id, UBHospitalData hospital, int option, int init = 0)
        {
            if (!string.IsNullOrEmpty(Model.LoginUser.optHospital) && init == 1)
            {
                UBHospitalData h = Model.Hospitals.FindHospital(Model.LoginUser.optHospital);
                if (h != null)
                    hospital = h;
            }
            if (hospital == null)
            {
                if (Model.Hospitals.Current != null)
                    hospital = Model.Hospitals.Current;
                else
                    return;
            }
            string stringData = "";
            switch (id)
            {
                case UFI_ADDRESS:
                    stringData = hospital.address;
                    break;
                case UFI_BUSINESS_NUM:
                    stringData = hospital.sujnum;
                    break;
                case UFI_HOSPITAL_DEPARTMENT1:
                    stringData = hospital.dpName;
                    break;
                case UFI_PHONE:
                    stringData = hospital.telNo;
                    break;
                case UFI_FAX:
                    stringData = hospital.faxNo;
                    break;
                case UFI_HOSPITAL_NAME:
                    stringData = hospital.HName;
                    break;
                case UFI_POST_NUM:
                    stringData = hospital.postnum;
                    break;
                case UFI_HOSPITAL_DEPARTMENT:
                    stringData = hospital.dpName;
                    break;
                case UFI_SECOND_NUMBER:
                    stringData = hospital.sjnum;
                    break;
                case UFI_HOSPITAL_CODE1:
                    stringData = hospital.yoyangnum;
                    break;
                // The two user-type extension fields are filled from the login user's options, not
                // from the hospital record.
                case UFI_USERTYPE_EX1:
                    stringData = Model.LoginUser.optType1;
                    break;
                case UFI_USERTYPE_EX2:
                    stringData = Model.LoginUser.optType2;
                    break;

                // The stamp-use field shows a single space as text. The stamp image is placed only
                // when optApplyHospitalStamp is exactly "1"; any other value clears it.
                case UFI_HOSPITAL_STAMP_USE:
                    stringData = " ";

                    if (Model.LoginUser.optApplyHospitalStamp == "1")
                    {
                        Editor.PutHospitalStamp(hospital.hosstampimg);
                    }
                    else
                    {
                        Editor.PutHospitalStamp( null);
                    }
                    break;
                case UFI_HOSPITAL_NAME_USE:
                    stringData = hospital.HName;
                    if (Model.LoginUser.optApplyHospitalStamp == "1")
                    {
                        Editor.PutHospitalStamp(hospital.hosstampimg);
                    }
                    else
                    {
                        Editor.PutHospitalStamp(null);
                    }
                    break;
            }
            Editor.SetFieldData(index, stringData, option);
        }

        /// <summary>
        /// Fills every hospital-group field from the given hospital; init is 0 here, so optHospital
        /// does not override the argument. A null hospital changes nothing.
        /// </summary>
        public void AssignHospital(UBHospitalData hospital)
        {
            if (hospital == null)
            {
                return;
            }

            for (int i = 0; i < Editor.Fields.Count; ++i)
            {
                int id = Editor.Fields[i].ID;
                if ( UBEditorCtrl.GetGroupFromFieldID ( id ) == UBC_GR_HOSPITAL )
                {
                    int option = Editor.Fields[i].fieldOption;
                    AssignHospitalInfo(i, id, hospital, option);
                }
            }
        }

        /// <summary>
        /// Uses the same hospital choice as AssignInitData, then places that hospital's stamp when
        /// bApply is true and a hospital exists, and clears the stamp otherwise.
        /// </summary>
        public void AssignHospitalStamp(bool bApply)
        {
            UBHospitalData hospital = Model.Hospitals.Current;
            if (!string.IsNullOrEmpty(Model.LoginUser.optHospital))
            {
                UBHospitalData data = Model.Hospitals.FindHospital(Model.LoginUser.optHospital);
                if (data != null)
                {
                    hospital = data;
                }
            }

            if (bApply && hospital != null)
            {
                Editor.PutHospitalStamp(hospital.hosstampimg);
            }
            else
            {
                Editor.PutHospitalStamp(null);
            }
        }

        /// <summary>
        /// Name, licence, specialty licence, subject and stamp image are taken from the user only
        /// when IsDoctor is true; for other users they start empty and null. With init 1 the login
        /// user's options may override them. The value for the field's ID is then written, and a
        /// doctor-group ID not listed blanks the field.
        /// </summary>
        protected void AssignUserInfo(int index, int id, UBUserInfoData user, int option, int init = 0)
        {
            if (user == null)
            {
                return;
            }
            string docName = "";
            string license = "";
            string spLicense = "";
            string subject = "";

            byte[] stampImg = null;
            
            if (user.IsDoctor)
            {
                docName = user.uname;
                license = user.license;
                spLicense = user.splicense;
                subject = user.Subject;
                stampImg = user.stampimg;
            }
            if (init == 1)
            {
                // The cast requires a FormUserInfo; the setup passes call with init 1 and the
                // login user.
                FormUserInfo modelUser = (FormUserInfo)user;
                if (!string.IsNullOrEmpty(modelUser.optLicense))
                {
                    // A non-empty optLicense replaces the licence, and the name lookup below does
                    // not reassign it.
                    license = modelUser.optLicense;
                }

                // A non-empty optName replaces the displayed name, and FindDoctorName supplies
                // that doctor's subject, specialty licence and stamp image.
                if (!string.IsNullOrEmpty(modelUser.optName))
                {
                    docName = modelUser.optName;
                    FormUserInfo loginUser = (FormUserInfo)Model.Users.FindDoctorName(docName);
                    if (loginUser != null)
                    {
                        subject = loginUser.Subject;
                        spLicense = loginUser.splicense;
                        stampImg = loginUser.stampimg;
                    }
                    else
                    {
                        // When no doctor matches the name, only the first doctor in
                        // Model.Users.Data is consulted: it fills subject when still empty and
                        // stampImg when still null, and the loop ends at that entry either way.
                        foreach (var data in Model.Users.Data)
                        {
                            if (data.IsDoctor)
                            {
                                if (string.IsNullOrEmpty(docName))
                                    spLicense = data.splicense;
                                if (string.IsNullOrEmpty(subject))
                                    subject = data.Subject;

                                if (stampImg != null)
                                    break;
                                stampImg = data.stampimg; break;
                            }
                        }
                    }
                }
            }

            string stringData = "";
            switch ( id )
            {
                case UFI_DOCTOR_NAME:
                    stringData = docName;
                    break;
                case UFI_DOCTOR_LICENSE:
                    stringData = license;
                    break;
                case UFI_DOCTOR_SPLICENSE:
                    stringData = spLicense;
                    break;
                case UFI_DOCTOR_SPECIALTY:
                    stringData = subject;
                    break;                
                // Same stamp rule as for the hospital, driven by optApplyUserStamp: a single space
                // as text, and the image only when the option is exactly "1".
                case UFI_DOCTOR_STAMP_USE:
                    stringData = " ";
                    
                    if (Model.LoginUser.optApplyUserStamp == "1")
                    {
                        Editor.PutUserStamp( stampImg );
                    }
                    else
                    {
                        Editor.PutUserStamp(null);
                    }
                    break;
                case UFI_DOCTOR_NAME_USE:
                    stringData = docName;

                    if (Model.LoginUser.optApplyUserStamp == "1")
                    {
                        Editor.PutUserStamp( stampImg );
                    }
                    else
                    {
                        Editor.PutUserStamp(null);
                    }
                    break;
            }
            Editor.SetFieldData(index, stringData, option);
        }

        /// <summary>
        /// Fills doctor-group fields from the given user. Nothing happens when user is null or no
        /// field is selected (Model.Mediator.Index is -1). init is 0, so the login user's optName
        /// and optLicense overrides do not apply.
        /// </summary>
        public void AssignUser(UBUserInfoData user)
        {
            if (user == null)
            {
                return;
            }

            if ( Model.Mediator.Index == -1 )
                return;

            for (int i = 0; i < Editor.Fields.Count; ++i)
            {
                int id = Editor.Fields[i].ID;
                if ( UBEditorCtrl.GetGroupFromFieldID ( id ) == UBC_GR_DOCTOR )
                {
                    int option = Editor.Fields[i].fieldOption;
                    AssignUserInfo(i, id, user, option);
                }
            }
        }

        /// <summary>
        /// The stamp image comes from the user named by optName when FindUserName finds one, and
        /// otherwise from the login user; a false bApply or a null user clears the stamp.
        /// </summary>
        public void AssignUserStamp(bool bApply)
        {
            FormUserInfo user = Model.LoginUser;
            if (!string.IsNullOrEmpty(user.optName))
            {
                FormUserInfo data = (FormUserInfo)Model.Users.FindUserName(user.optName);
                if (data != null)
                {
                    user = data;
                }
            }
            if (user != null &&
                bApply)
            {
                Editor.PutUserStamp(user.stampimg);
            }
            else
            {
                Editor.PutUserStamp(null);
            }
        }

        /// <summary>
        /// Writes symptom text only into outpatient-symptom or round-record group fields or the
        /// outpatient comment-period field; index -1 or any other field does nothing.
        /// </summary>
        public void AppendSymptom(int index, string symptom)
        {
            if (index == -1)
            {
                return;
            }

            int id = Editor.Fields[index].ID;
            int option = Editor.Fields[index].fieldOption;
            int group = UBEditorCtrl.GetGroupFromFieldID ( id );

            if ( group == UBC_GR_OUTPATIENT_SYMPTOM ||
                group == UBC_GR_ROUND_RECORD ||
                id == UFI_OUT_COMMENT_PERIOD )
            {
                // When the option's lowest bit is set, UBC_PROCESS_SYMPTOM is added for this write
                // only: option 1 becomes 129, option 3 becomes 131 and option 2 stays 2. The
                // field's stored option is not changed here.
                if ((option & 1) == 1)
                    Editor.SetFieldData(index, symptom, option | UBC_PROCESS_SYMPTOM);
                else
                    Editor.SetFieldData(index, symptom, option);
            }
        }

        /// <summary>
        /// Appends data to the field's text with a comma separator: an empty field holding nothing
        /// gets "B", and a field holding "A" becomes "A,B". The field's own option is reused.
        /// </summary>
        public void AddDataInfo(int index, string data)
        {
            string strData = Editor.GetFieldData(index);
            int option = Editor.GetFieldOption(index);
            int pos = Editor.GetPos();
            if (string.IsNullOrEmpty(strData))
            {
                strData = data;
            }
            else
            {
                strData = strData + "," + data;
            }
            Editor.SetFieldData(index, strData, option);
        }

        /// <summary>
        /// Returns the text of the first field carrying ID, or "" when no field has it.
        /// </summary>
        protected string FindFieldData(int ID)
        {
            for (int i = 0; i < Editor.Fields.Count; ++i)
            {
                if (Editor.Fields[i].ID == ID)
                {
                    return Editor.GetFieldData(i);
                }
            }
            return "";
        }

        /// <summary>
        /// Returns the index of the first field carrying ID, or -1 when none does; the period
        /// helpers test for -1 before using the result.
        /// </summary>
        protected int FindFieldDataIndex(int ID)
        {
            for (int i = 0; i < Editor.Fields.Count; ++i)
            {
                if (Editor.Fields[i].ID == ID)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Recomputes outpatient visit days and period once both the from and to fields exist and
        /// hold text. Each computation has its own try block, so a date that fails DateTime.Parse,
        /// which follows the current culture, leaves that target field unchanged.
        /// </summary>
        protected void SetInDateValue()
        {
            int indexFrom = FindFieldDataIndex(UFI_OUT_FROM_DATE);
            int indexTo = FindFieldDataIndex(UFI_OUT_TO_DATE);
            int indexPeriod = FindFieldDataIndex(UFI_OUT_PERIOD);
            int indexTerm = FindFieldDataIndex(UFI_OUT_VISIT_DAYS);

            if (indexFrom != -1 &&
                indexTo != -1)
            {
                string from = Editor.GetFieldData(indexFrom);
                string to = Editor.GetFieldData(indexTo);
                string period = "";
                string term = "";
                if ( indexPeriod != -1 )
                    period = Editor.GetFieldData(indexPeriod);
                if (indexTerm != -1)
                    term = Editor.GetFieldData(indexTerm);

                if (!string.IsNullOrEmpty(from) &&
                    !string.IsNullOrEmpty(to))
                {
                    if (indexTerm != -1)
                    {
                        try
                        {
                            DateTime fromDate = DateTime.Parse(from);
                            DateTime toDate = DateTime.Parse(to);
                            int days = 0;
                            // Visit days counts the OutRecord entries whose InDate lies between
                            // the from and to dates inclusive; three visits between the 1st and
                            // the 10th give 3 with the suffix in the format string.
                            for (int i = 0; i < Model.Record.OutRecord.Count; ++i)
                            {
                                if (Model.Record.OutRecord[i].InDate >= fromDate &&
                                    Model.Record.OutRecord[i].InDate <= toDate)
                                {
                                    ++days;
                                }
                            }
                            // With no recorded visit in range, visit days falls back to the
                            // inclusive calendar span, which is the same value as the period: the
                            // 1st to the 10th gives span.Days 9, plus 1 for 10.
                            if (days == 0)
                            {
                                TimeSpan span = toDate - fromDate;
                                days = span.Days + 1; 
                            }
                            
                            string str = string.Format("{0}일", days);
                            Editor.SetFieldData(indexTerm, str, Editor.Fields[indexTerm].fieldOption);
                        }
                        catch
                        {
                        }
                    }
                    // The period is the inclusive calendar span only, independent of the visit
                    // records.
                    if (indexPeriod != -1)
                    {
                        try
                        {
                            DateTime fromDate = DateTime.Parse(from);
                            DateTime toDate = DateTime.Parse(to);
                            TimeSpan span = toDate - fromDate;
                            int days = span.Days+1;
                            string str = string.Format("{0}일", days);
                            Editor.SetFieldData(indexPeriod, str, Editor.Fields[indexPeriod].fieldOption);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs all three inpatient fields. With both dates filled the period is recomputed; with
        /// a from date and a period but no to date, the to date is derived instead. Parse failures
        /// are swallowed and leave the fields as they were.
        /// </summary>
        protected void SetHospitalizatioDateValue()
        {
            int indexFrom = FindFieldDataIndex(UFI_IN_FROM_DATE);
            int indexTo = FindFieldDataIndex(UFI_IN_TO_DATE);
            int indexPeriod = FindFieldDataIndex(UFI_IN_PERIOD);

            if (indexFrom != -1 &&
                indexTo != -1 &&
                indexPeriod != -1)
            {
                string from = Editor.GetFieldData(indexFrom);
                string to = Editor.GetFieldData(indexTo);
                string period = Editor.GetFieldData(indexPeriod);
                
                if (!string.IsNullOrEmpty(from) &&
                    !string.IsNullOrEmpty(to))
                {
                    try
                    {
                        DateTime fromDate = DateTime.Parse(from);
                        DateTime toDate = DateTime.Parse(to);
                        TimeSpan span = toDate - fromDate;
                        // Inclusive count: admission and discharge on the same day give 0 plus 1,
                        // so 1.
                        int days = span.Days + 1;
                        string str = string.Format("{0}일", days);
                        Editor.SetFieldData(indexPeriod, str, Editor.Fields[indexPeriod].fieldOption);
                    }
                    catch
                    {
                    }
                }
                else if ( !string.IsNullOrEmpty(from) &&
                            !string.IsNullOrEmpty ( period ) )
                {
                    try
                    {
                        DateTime fromDate = DateTime.Parse(from);
                        // The period must be a plain integer for Convert.ToInt32; a period
                        // carrying the suffix written above throws, and the catch leaves the to
                        // date as it was. From the 1st with period "5", 4 days are added and the
                        // to date becomes the 5th, written in the to field's format.
                        int days = Convert.ToInt32(period) - 1;
                        fromDate = fromDate.AddDays(days);
                        Editor.SetFieldData(indexTo, fromDate.ToString(Editor.Fields[indexTo].fieldFormat), Editor.Fields[indexPeriod].fieldOption);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Called after a field changes: outpatient range IDs recompute visit days and period,
        /// inpatient range IDs recompute the stay, and other IDs do nothing.
        /// </summary>
        public void CheckValue(int index)
        {
            int id = Editor.Fields[index].ID;

            switch (id)
            {
                case UFI_OUT_FROM_DATE:
                case UFI_OUT_TO_DATE:
                case UFI_OUT_VISIT_DAYS:
                case UFI_OUT_PERIOD:
                    SetInDateValue();
                    break;
                case UFI_IN_FROM_DATE:
                case UFI_IN_TO_DATE:
                case UFI_IN_PERIOD:
                    SetHospitalizatioDateValue();
                    break;
            }
        }


        /// <summary>
        /// Reads CNO from the PATIENT section of doc.ini in the Windows directory named by the
        /// windir variable. Returns "" when the file is missing or the read throws.
        /// </summary>
        public string GetCurrentChartNo()
        {

            string str = "";
            UBIniProfile iniFile = null;
            string fileName = Path.Combine(Environment.GetEnvironmentVariable("windir"), "doc.ini");

            if ( File.Exists ( fileName ) )
            {
                iniFile = new UBIniProfile ( fileName );
            }
            if ( iniFile != null )
            {
                try
                {
                    str = iniFile.GetValue("PATIENT", "CNO");
                }
                catch
                {
                }
            }

            return str;
        }
        /// <summary>
        /// Loads diagnoses for the current patient. If doc.ini exists and its chart number matches
        /// the patient, its DISEASE entries are used; otherwise the bAssigned flag sends control to
        /// today's record. With no current patient nothing happens.
        /// </summary>
        public void AssignDiseaseWhenSelect()
        {
            if (Model.Record.Patient == null)
            {
                return;
            }

            bool bAssigned = false;

            UBIniProfile iniFile = null;
            string fileName = Path.Combine(Environment.GetEnvironmentVariable("windir"), "doc.ini");

            if (File.Exists(fileName))
            {
                iniFile = new UBIniProfile(fileName);
            }

            if (iniFile != null)
            {
                string str = "";
                try
                {
                    str = iniFile.GetValue("PATIENT", "CNO");
                }
                catch
                {
                }

                // Only a chart number equal to the current patient's ChartNo lets the file's
                // diseases through; a mismatch, like a missing file, sets bAssigned so the
                // fallback below runs instead.
                if (str == Model.Record.Patient.ChartNo)
                {
                    string strCount = iniFile.GetValue("DISEASE", "COUNT");

                    int count = 0;
                    try
                    {
                        // A missing or non-numeric COUNT leaves count at 0, and Convert.ToInt32 of
                        // a null string also yields 0, so no entries are read.
                        count = Convert.ToInt32(strCount);
                    }
                    catch
                    { };

                    // Only the first disease-group field of Model.Mapper's editor is used as the
                    // target.
                    int index = -1;
                    for (int i = 0; i < Model.Mapper.Editor.GetFieldCount(); ++i)
                    {
                        if (UBEditorCtrl.GetGroupFromFieldID(Model.Mapper.Editor.GetFieldID(i)) == UBC_GR_DISEASE)
                        {
                            index = i;
                            break;
                        }
                    }

                    if ( index != -1 )
                    {
                        // Entries are numbered from 0 (CODE0, KOREAN0, ENGLISH0 and so on).
                        // assignMode 0 makes AppendDisease add to the helper rather than append
                        // plain text, and IsFetchOnlyMainDisease stops after the first entry.
                        for (int i = 0; i < count; ++i)
                        {
                            string disCode = iniFile.GetValue("DISEASE", string.Format ( "CODE{0}", i ) );
                            string disKor = iniFile.GetValue("DISEASE", string.Format("KOREAN{0}", i));
                            string disEng = iniFile.GetValue("DISEASE", string.Format("ENGLISH{0}", i));
                            AppendDisease(index, disCode, disKor, disEng, 0);

                            if ( Model.LoginUser.IsFetchOnlyMainDisease )
                                break;
                        }
                    }
                }
                else
                {
                    bAssigned = true;
                }
            }
            else
            {
                bAssigned = true;
            }
            // The fallback takes the diagnoses of today's record into the first disease-group
            // field: only the first one when IsFetchOnlyMainDisease is set, all of them otherwise.
            // With no today record or an empty list nothing is added.
            if (bAssigned)
            {
                for (int i = 0; i < Model.Mapper.Editor.GetFieldCount(); ++i)
                {
                    if (UBEditorCtrl.GetGroupFromFieldID(Model.Mapper.Editor.GetFieldID(i)) == UBC_GR_DISEASE)
                    {
                        UBPatientRecordData today = Model.Record.TodayRecord;
                        if (today == null || today.Disease.Count <= 0)
                            break;
                        if (Model.LoginUser.IsFetchOnlyMainDisease)
                        {
                            AppendDisease(i, today.Disease[0].disCode, today.Disease[0].kname, today.Disease[0].ename, 0);
                            break;
                        }
                        else
                        {
                            for (int j = 0; j < today.Disease.Count; ++j)
                            {
                                AppendDisease(i, today.Disease[j].disCode, today.Disease[j].kname, today.Disease[j].ename, 0);
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one diagnosis. For an outpatient-symptom or round-record field with a non-zero
        /// assignMode, the name in the language chosen by IsDiseaseKorean is appended as a new line
        /// to that text field and nothing else happens. Otherwise the target moves to the first
        /// disease-group field, Model.Mediator is re-initialised to it, and the diagnosis joins
        /// that field's helper before the pair is rewritten. index -1 does nothing.
        /// </summary>
        public void AppendDisease(int index, string code, string kname, string ename, int assignMode)
        {
            if (index == -1)
            {
                return;
            }
            int id = Editor.Fields[index].ID;
            int group = UBEditorCtrl.GetGroupFromFieldID(id);
            int option = Editor.Fields[index].fieldOption;
            if (group == UBC_GR_OUTPATIENT_SYMPTOM
                || group == UBC_GR_ROUND_RECORD)
            {
                if (assignMode != 0)
                {
                    string str = Editor.GetFieldData(index);
                    string name = "";
                    if (Model.LoginUser.IsDiseaseKorean)
                    {
                        name = kname;
                    }
                    else
                    {
                        name = ename;
                    }
                    if (string.IsNullOrEmpty(str))
                    {
                        str = name;
                    }
                    else
                    {
                        // Lines are joined with "\n": a field holding "A" becomes "A" and "B" on
                        // two lines.
                        str = str + "\n" + name;
                    }
                    Editor.SetFieldData(index, str, option);
                }
                else
                {
                    // With assignMode 0 the selection moves to the first disease-group field, so
                    // group becomes the disease group and the block below runs. If the form has no
                    // disease field, group ends as the last field's group and nothing more is
                    // done.
                    for (int i = 0; i < Editor.Fields.Count; ++i)
                    {
                        id = Editor.Fields[i].ID;
                        group = UBEditorCtrl.GetGroupFromFieldID(id);
                        option = Editor.Fields[i].fieldOption;
                        string strFormat = Editor.Fields[i].fieldFormat;
                        if (group == UBC_GR_DISEASE)
                        {
                            index = i;
                            Model.Mediator.Init(index, id, group, option, strFormat);
                            break;
                        }
                    }
                }
            }
            else if ( group != UBC_GR_DISEASE )
            {
                for (int i = 0; i < Editor.Fields.Count; ++i)
                {
                    id = Editor.Fields[i].ID;
                    group = UBEditorCtrl.GetGroupFromFieldID(id);
                    option = Editor.Fields[i].fieldOption;
                    string strFormat = Editor.Fields[i].fieldFormat;
                    if (group == UBC_GR_DISEASE)
                    {
                        index = i;
                        Model.Mediator.Init(index, id, group, option, strFormat);
                        break;
                    }
                }                
            }
            // Below, group and id describe the disease field the diagnosis goes to.
            if (group == UBC_GR_DISEASE)
            {
                // When the chosen field already has text and the form has any code field, the
                // target moves to the next later field with the same ID, so the next pair is
                // filled; with names at 5 and 9 and field 5 not empty, index becomes 9. With no
                // later field the index stays.
                if ( !string.IsNullOrEmpty ( Editor.GetFieldData ( index ) ) )
                {
                    int count = 0;
                    for ( int i = 0; i < Editor.Fields.Count; ++i )
                    {
                        if ( Editor.Fields [ i ].ID == UFI_DISEASE_CODE )
                        {
                            ++count;
                            break;
                        }
                    }
                    if ( count > 0 )
                    {
                        for ( int i = index + 1; i < Editor.Fields.Count; ++i )
                        {
                            if ( Editor.Fields [ i ].ID == id )
                            {
                                index = i;
                                break;
                            }
                        }
                    }
                }

                // Finds the helper listing the target as its code or name field; with none,
                // nothing is added.
                FormFieldMappingHelperDisease helper = diseaseHelper.FirstOrDefault(x => x.CodeFieldIndex == index || x.NameFieldIndex == index);
                if (helper != null)
                {
                    // The helper's text is refreshed from the editor before entries change, so the
                    // user's latest edits are the starting point.
                    helper.NameData = Editor.GetFieldData(helper.NameFieldIndex);
                    helper.CodeData = Editor.GetFieldData(helper.CodeFieldIndex);

                    // Entries with neither a code nor a name are dropped before the new diagnosis
                    // is added, so placeholder lines do not remain between diagnoses; walking
                    // backwards keeps the remaining indexes valid while removing.
                    for ( int i = helper.Diseases.Count - 1; i >= 0; --i )
                    {
                        if ( string.IsNullOrEmpty ( helper.Diseases [ i ].disCode ) &&
                            string.IsNullOrEmpty ( helper.Diseases [ i ].kname ) )
                        {
                            helper.Diseases.RemoveAt ( i );
                        }
                    }
                    // The new entry stores the name in the chosen language in both kname and
                    // ename.
                    UBPatientDisease dis = new UBPatientDisease();
                    dis.disCode = code;
                    if (Model.LoginUser.IsDiseaseKorean)
                    {
                        dis.kname = kname;
                    }
                    else
                    {
                        dis.kname = ename;
                    }
                    dis.ename = dis.kname;
                    helper.Diseases.Add(dis);

                    if (helper.CodeFieldIndex != -1)
                    {
                        Editor.SetFieldData(helper.CodeFieldIndex, helper.CodeData, AP_ENDLINE);
                    }
                    if (helper.NameFieldIndex != -1)
                    {
                        Editor.SetFieldData(helper.NameFieldIndex, helper.NameData, AP_ENDLINE);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces words before the cursor on one line of a field with the entries
        /// MedicalLib.GetSymptom returns for them. lineNum is clamped to the last line and pos to
        /// that line's length. Returns "\n" after rewriting the field, otherwise v unchanged.
        /// </summary>
        public string ReconstructFieldData(int index, int lineNum, int pos, string v)
        {
            string data = Editor.GetFieldData(index);
            // Carriage returns are removed before splitting, so "a\r\nb" gives the lines "a" and
            // "b"; Split always yields at least one line.
            string[] lines = data.Replace("\r", "").Split('\n');
            int option = Editor.GetFieldOption(index);
            if (lineNum >= lines.Length)
                lineNum = lines.Length - 1;
            string line = lines[lineNum];
            if (pos > line.Length)
                pos = line.Length;
            string prev = line.Substring(0, pos);
            string tail = line.Substring(pos);
            string[] prevWords = prev.Split('\n');
            string str = prevWords[prevWords.Length - 1];
            char[] sp = new char[] { ' ' };
            string[] words = str.Split(sp);

            bool replaced = false;
            string replaceString = "";
            // Walks the words before the cursor from the last one backwards and stops at the first
            // word GetSymptom returns unchanged, so only a trailing run is replaced. With "abc
            // def| tail" where only "def" maps to "DEF2", str becomes "abc " and the line "abc
            // DEF2 tail"; if "abc" maps to "ABC2" as well, the line becomes "ABC2 DEF2 tail".
            for (int i = words.Length - 1; i >= 0; --i)
            {
                string work = words[i];
                string word = Model.MedicalLib.GetSymptom(work);
                if (word == work)
                    break;

                // pos moves by the length difference: replacing "def" (3) with "DEF2" (4) at
                // position 7 gives 8.
                pos -= work.Length;
                pos += word.Length;
                // Earlier words also drop the separating space that followed them; the last word
                // has none after it inside str.
                if (i != words.Length - 1)
                {
                    str = str.Substring(0, str.Length - work.Length - 1);
                }
                else
                {
                    str = str.Substring(0, str.Length - work.Length);
                }
                replaced = true;
                if (!string.IsNullOrEmpty(replaceString))
                {
                    replaceString = word + " " + replaceString;
                }
                else
                {
                    replaceString = word;
                }
            }

            // The replaced words, joined by single spaces, go back before the tail that followed
            // the cursor.
            if (!string.IsNullOrEmpty(replaceString))
            {
                str = str + replaceString + tail;
            }
            // The lines are rejoined with "\n", the edited line taking the place of the original,
            // and the result is written with AP_ENDLINE.
            if (replaced)
            {
                string result = "";
                int curPos = pos;
                for (int i = 0; i < lines.Count(); ++i )
                {
                    if ( lineNum == i )
                    {
                        result += str;
                    }
                    else
                    {
                        result += lines [ i ];
                        if ( i < lineNum )
                            curPos += lines [ i ].Length;
                    }
                    if ( i != lines.Count()-1 )
                        result += "\n";
                }
                result = result.Replace("\r", "");
                Editor.SetFieldData(index, result, AP_ENDLINE);                
                return "\n";
            }
            return v;
        }

        /// <summary>
        /// Brings a helper's diagnoses in line with the edited text of a name field. A code field
        /// returns at once. Each line of the field is one entry.
        /// </summary>
        protected void SyncDisease(FormFieldMappingHelperDisease helper, int index, bool ctrlDelete = false)
        {
            string[] nameLines = Editor.GetFieldData(index).Split('\n');

            int id = Editor.GetFieldID(index);
            if (id == UFI_DISEASE_CODE )
                return;
            
            List<string> nameList = new List<string>();
            
            for (int i = 0; i < nameLines.Length; ++i)
            {
                nameList.Add(nameLines[i]);
            }

            if (ctrlDelete)
            {
                // With ctrlDelete, entries are matched in order against the lines: an entry whose
                // name equals the next unmatched line, or meets a blank or missing line, keeps its
                // place and advances the line; any other entry is removed. Entries A, B, C against
                // lines "A", "C" keep A and C and drop B.
                List<bool> isOK = new List<bool>();
                int row = 0;
                for (int i = 0; i < helper.Diseases.Count; ++i)
                {
                    string strName = nameList.ElementAtOrDefault(row);
                    if (helper.Diseases[i].kname == strName ||
                        string.IsNullOrEmpty(strName))
                    {
                        isOK.Add(true);
                        ++row;
                    }
                    else
                        isOK.Add(false);
                }
                for (int i = helper.Diseases.Count-1; i >=0; --i )
                {
                    if ( !isOK [ i ] )
                        helper.Diseases.RemoveAt ( i );
                }
            }
            
            int lastNameIndex = nameList.Count - 1;

            // When there are at least as many lines as entries, names are overwritten line by
            // line. A blank line clears the entry's code too when
            // optDeleteDisCodeWhenDisNameDeleted is "1".
            if ( nameList.Count >= helper.Diseases.Count )
            {
                for ( int i = 0; i < helper.Diseases.Count; ++i )
                {
                    if ( id == UFI_DISEASE_CODE )
                    {
                        helper.Diseases[i].disCode = nameList [ i ];
                    }
                    else
                    {
                        helper.Diseases[i].kname = helper.Diseases[i].ename = nameList[i];
                        if ( string.IsNullOrEmpty ( nameList[i].Trim() ) &&
                            Model.LoginUser.optDeleteDisCodeWhenDisNameDeleted == "1" )
                        {
                            helper.Diseases [ i ].disCode = "";
                        }
                    }
                }
            }

            if (lastNameIndex != -1)
            {
                switch ( Editor.Fields [ index ].ID )
                {
                    case UFI_DISEASE_CODE:
                        List<UBPatientDisease> c = new List<UBPatientDisease>();

                        for ( int i = 0; i < nameList.Count; ++i )
                        {
                            for ( int j = 0; j < helper.Diseases.Count; ++j )
                            {
                                if ( helper.Diseases [ j ].disCode == nameList [ i ])
                                {
                                    c.Add ( helper.Diseases [ j ] );
                                    helper.Diseases.RemoveAt ( j );
                                    break;
                                }
                            }
                        }
                        helper.Diseases.Clear ( );
                        for ( int i = 0; i < c.Count; ++i )
                        {
                            helper.Diseases.Add ( c [ i ] );
                        }
                        break;
                    // Entries are then reordered to follow the lines as matched by
                    // helper.IsEqualName; blank lines contribute no entry and entries matching no
                    // line are discarded.
                    case UFI_DISEASE:
                        List<UBPatientDisease> list = new List<UBPatientDisease>();

                        for (int i = 0; i < nameList.Count; ++i )
                        {
                            for ( int j = 0; j < helper.Diseases.Count; ++j )
                            {
                                if ( helper.IsEqualName ( helper.Diseases[j], nameList[i]) )
                                {
                                    helper.Diseases [ j ].kname = nameList [ i ];
                                    if ( !string.IsNullOrEmpty ( nameList [ i ].Trim() ) )
                                        list.Add ( helper.Diseases [ j ] );
                                    helper.Diseases.RemoveAt ( j );
                                    break;
                                }
                            }
                        }

                        helper.Diseases.Clear();
                        for (int i = 0; i < list.Count; ++i)
                        {
                            helper.Diseases.Add(list[i]);
                        }
                        break;
                }
            }
            else
            {
                helper.Diseases.Clear();
            }
        }

        /// <summary>
        /// Re-syncs the helper of the edited field, rewrites both fields and returns the cursor
        /// position for lineNum: the name length of that line's entry when a name field exists,
        /// else its code length. index -1 returns 0, and with no helper pos comes back unchanged.
        /// </summary>
        public int SyncDiseaseData(int index, int lineNum, int pos)
        {
            if (index == -1)
            {
                return 0;
            }
            int cpos = pos;
            int option = Editor.GetFieldOption(index);
            FormFieldMappingHelperDisease helper = diseaseHelper.FirstOrDefault(x => x.CodeFieldIndex == index || x.NameFieldIndex == index);

            if ( helper != null )
            {
                SyncDisease ( helper, index );

                // lineNum is clamped to the entry range: with 3 entries, 5 becomes 2; with no
                // entries it becomes -1 and then 0, and disease stays null.
                if ( lineNum >= helper.Diseases.Count )
                    lineNum = helper.Diseases.Count-1;
                if ( lineNum == -1 )
                    lineNum = 0;

                UBPatientDisease disease = null;
                if (helper.Diseases.Count > 0)
                {
                    disease = helper.Diseases [ lineNum ];
                }

                if (helper.CodeFieldIndex != -1)
                {
                    Editor.SetFieldData(helper.CodeFieldIndex, helper.CodeData, AP_ENDLINE );
                    
                    cpos = pos = helper.GetCodeLength ( disease );
                }
                // The name field is handled last, so its length wins when both fields exist.
                if (helper.NameFieldIndex != -1)
                {
                    Editor.SetFieldData(helper.NameFieldIndex, helper.NameData, AP_ENDLINE);
                    
                    cpos = pos = helper.GetNameLength(disease);
                }
            }
            return cpos;
        }
        /// <summary>
        /// Variant that passes ctrlDelete to SyncDisease and places the cursor itself. lineNum is
        /// not changed despite being passed by ref.
        /// </summary>
        public int SyncDiseaseData(int index, ref int lineNum, int pos, bool backSpace, bool ctrlDelete = false)
        {
            if (index == -1)
            {
                return 0;
            }
            int cpos = pos;
            int option = Editor.GetFieldOption(index);
            FormFieldMappingHelperDisease helper = diseaseHelper.FirstOrDefault(x => x.CodeFieldIndex == index || x.NameFieldIndex == index);

            if ( helper != null )
            {
                SyncDisease ( helper, index, ctrlDelete );

                if ( helper.CodeFieldIndex != -1 )
                    Editor.SetFieldData ( helper.CodeFieldIndex, helper.CodeData, AP_ENDLINE );

                if ( helper.NameFieldIndex != -1 )
                {
                    Editor.SetFieldData ( helper.NameFieldIndex, helper.NameData, AP_ENDLINE );

                    // After a backspace the cursor goes to the end of the previous line of the
                    // name field; if that line is empty or missing, pos is kept.
                    if ( backSpace )
                    {
                        string str = Editor.GetFieldData ( helper.NameFieldIndex ).Split ( '\n' ).ElementAtOrDefault ( lineNum - 1 );
                        if ( !string.IsNullOrEmpty ( str ) )
                            pos = str.Length;
                    }
                }
                Editor.SetPos(pos);
            }
            // Returns the pos given by the caller; the adjusted position only goes to
            // Editor.SetPos.
            return cpos;
        }
        /// <summary>
        /// Handles a finished entry on line lineNum of a disease field. When MedicalLib.GetDisease
        /// recognises v, that line's entry gets its code and name; otherwise the typed line text
        /// becomes the name. Both fields are rewritten and the cursor placed after the entry.
        /// Returns "" when no helper matches.
        /// </summary>
        public string RebuildDiseaseData(int index, int lineNum, int pos, string v)
        {
            string ret = "";
            UBPatientDisease disease = Model.MedicalLib.GetDisease(v);
            int option = Editor.GetFieldOption(index);
            if (disease != null)
            {
                FormFieldMappingHelperDisease helper = diseaseHelper.FirstOrDefault(x => x.CodeFieldIndex == index || x.NameFieldIndex == index);
                if (helper != null)
                {
                    UBPatientDisease current = helper.Diseases.ElementAtOrDefault(lineNum);

                    // An empty entry at lineNum is reused; a missing or filled one gets a new
                    // entry inserted, so existing entries from that line on shift down by one.
                    if (current == null ||
                        !string.IsNullOrEmpty(current.disCode) ||
                        !string.IsNullOrEmpty(current.kname))
                    {
                        SyncDiseaseData(helper, lineNum);

                        current = new UBPatientDisease();
                        helper.Diseases.Insert(lineNum, current);
                    }
                    else
                    {
                        SyncDiseaseData(helper, lineNum);
                    }

                    // Name is taken in the language chosen by IsDiseaseKorean and stored in both
                    // kname and ename.
                    current.disCode = disease.disCode;
                    if (Model.LoginUser.IsDiseaseKorean)
                    {
                        current.kname = disease.kname;
                        current.ename = disease.kname;
                    }
                    else
                    {
                        current.kname = disease.ename;
                        current.ename = disease.ename;
                    }

                    // The code field is written only when it is a separate field from the name
                    // field; when both exist, the name length decides the cursor.
                    if (helper.CodeFieldIndex != -1 && 
                        helper.CodeFieldIndex != helper.NameFieldIndex )
                    {
                        Editor.SetFieldData(helper.CodeFieldIndex, helper.CodeData, AP_ENDLINE);

                        pos = helper.GetCodeLength(current);
                    }
                    if (helper.NameFieldIndex != -1)
                    {
                        Editor.SetFieldData(helper.NameFieldIndex, helper.NameData, AP_ENDLINE);

                        pos = helper.GetNameLength(current);
                    }
                    Editor.SetPos(pos);

                    // Returns "\r" when further entries follow lineNum and "\n" when the entry is
                    // the last one.
                    if (lineNum < helper.Diseases.Count - 1)
                        return "\r";
                    else
                        return "\n";
                }
            }
            else
            {
                // Unrecognised text: the entry is built from what the user typed on that line.
                FormFieldMappingHelperDisease helper = diseaseHelper.FirstOrDefault(x => 
                    x.CodeFieldIndex == index || 
                    x.NameFieldIndex == index );
                if ( helper != null )
                {
                    string[] lines = Editor.GetFieldData(index).Split('\n');
                    string strCode = "";

                    if ( helper.CodeFieldIndex != -1)
                        strCode = Editor.GetFieldData(helper.CodeFieldIndex);

                    // A new entry takes its name from the line and its code from the same line of
                    // the code field when that line is non-empty; an empty v gives a blank entry.
                    UBPatientDisease disease2 = helper.Diseases.ElementAtOrDefault(lineNum);
                    if (disease2 == null)
                    {
                        SyncDiseaseData(helper, lineNum);
                        disease2 = new UBPatientDisease();
                        helper.Diseases.Insert(lineNum, disease2);
                        disease2.disCode = "";
                        if (string.IsNullOrEmpty(v))
                        {
                            disease2.kname = "";
                            disease2.ename = "";
                        }
                        else
                        {
                            if (helper.CodeFieldIndex != -1)
                            {
                                if (!string.IsNullOrEmpty(strCode))
                                {
                                    string strDisCode = strCode.Split('\n').ElementAtOrDefault(lineNum);
                                    if (!string.IsNullOrEmpty(strDisCode))
                                    {
                                        disease2.disCode = strDisCode;
                                    }
                                }
                            }
                            disease2.ename = disease2.kname = lines [ lineNum ];
                        }
                    }
                    else
                    {
                        SyncDiseaseData(helper, lineNum);
                        // For an existing entry, an empty v inserts a new blank entry before it;
                        // otherwise the entry is renamed from the line text.
                        if (string.IsNullOrEmpty(v))
                        {
                            disease2 = new UBPatientDisease();
                            helper.Diseases.Insert(lineNum, disease2);
                            disease2.disCode = "";
                            disease2.kname = "";
                            disease2.ename = "";
                        }
                        else
                        {
                            disease2.kname = lines [ lineNum ];
                            disease2.ename = lines [ lineNum ];
                        }
                    }

                    if ( helper.CodeFieldIndex != -1 &&
                        helper.CodeFieldIndex != helper.NameFieldIndex )
                    {
                        Editor.SetFieldData ( helper.CodeFieldIndex, helper.CodeData, AP_ENDLINE );

                        pos = helper.GetCodeLength ( disease2 );
                    }
                    if ( helper.NameFieldIndex != -1 )
                    {
                        Editor.SetFieldData ( helper.NameFieldIndex, helper.NameData, AP_ENDLINE );

                        pos = helper.GetNameLength ( disease2 );
                    }

                    Editor.SetPos ( pos );

                    if ( lineNum < helper.Diseases.Count - 1 )
                        return "\r";
                    else
                        return "\n";
                }
            }
            return ret;
        }

        /// <summary>
        /// Refreshes entries from the current field text before an insert at lineNum. With at least
        /// as many name lines as code lines and as many entries, values are copied line by line;
        /// otherwise the list is rebuilt by exact name match.
        /// </summary>
        protected void SyncDiseaseData(FormFieldMappingHelperDisease helper, int lineNum)
        {
            string[] nameLines = Editor.GetFieldData(helper.NameFieldIndex).Split('\n');
            string[] codeLines = Editor.GetFieldData(helper.CodeFieldIndex).Split('\n');

            if (nameLines.Count() >= codeLines.Count() && helper.Diseases.Count <= nameLines.Count() )
            {
                for (int i = 0; i < helper.Diseases.Count; ++i)
                {
                    // The line being edited keeps its stored name and only takes the code from its
                    // line when that is non-empty; other entries take code and name from their
                    // lines, and ElementAtOrDefault yields null for a missing code line.
                    if (i != lineNum)
                    {
                        helper.Diseases[i].disCode = codeLines.ElementAtOrDefault(i);
                        helper.Diseases[i].ename = helper.Diseases[i].kname = nameLines.ElementAtOrDefault(i);
                    }
                    else
                    {
                        string code = codeLines.ElementAtOrDefault(i);
                        if (!string.IsNullOrEmpty(code))
                            helper.Diseases[i].disCode = code;
                    }
                }
            }
            else
            {
                // Rebuild by exact, case-sensitive name match: each line takes the first remaining
                // entry with that kname, and unmatched entries drop out. Entries A, B, C against
                // lines "C", "A", "X" become C, A.
                List<UBPatientDisease> l = new List<UBPatientDisease>();

                for (int i = 0; i < nameLines.Length; ++i)
                {
                    for (int j = 0; j < helper.Diseases.Count; ++j)
                    {
                        if (string.Compare(helper.Diseases[j].kname, nameLines[i]) == 0)
                        {
                            l.Add(helper.Diseases[j]);
                            helper.Diseases.RemoveAt(j);
                            break;
                        }
                    }
                }
                helper.Diseases.Clear();
                for (int i = 0; i < l.Count; ++i)
                {
                    helper.Diseases.Add(l[i]);
                }
            }
        }

        /// <summary>
        /// Stricter form of the sync above: line-by-line copying only when name lines, code lines
        /// and entries all have the same count, otherwise the same rebuild by name.
        /// </summary>
        protected void SyncDiseaseData(FormFieldMappingHelperDisease helper)
        {
            string[] nameLines = Editor.GetFieldData(helper.NameFieldIndex).Split('\n');
            string[] codeLines = Editor.GetFieldData(helper.CodeFieldIndex).Split('\n');

            if (nameLines.Count() == codeLines.Count() && helper.Diseases.Count == nameLines.Count())
            {
                for (int i = 0; i < helper.Diseases.Count; ++i)
                {
                    helper.Diseases[i].disCode = codeLines.ElementAtOrDefault(i);
                    helper.Diseases[i].ename = helper.Diseases[i].kname = nameLines.ElementAtOrDefault(i);
                }
            }
            else
            {
                List<UBPatientDisease> l = new List<UBPatientDisease>();

                for (int i = 0; i < nameLines.Length; ++i)
                {
                    for (int j = 0; j < helper.Diseases.Count; ++j)
                    {
                        if (string.Compare(helper.Diseases[j].kname, nameLines[i]) == 0)
                        {
                            l.Add(helper.Diseases[j]);
                            helper.Diseases.RemoveAt(j);
                            break;
                        }
                    }
                }
                helper.Diseases.Clear();
                for (int i = 0; i < l.Count; ++i)
                {
                    helper.Diseases.Add(l[i]);
                }
            }
        }

        /// <summary>
        /// Copies a sample document into the form. Each kind of field has its own cursor into the
        /// sample's lists, advanced in field order: opinion fields use general, condition fields
        /// pheonom, check fields checks, and disease fields diag and diagCode. The disease helpers
        /// are rebuilt at the end because the field text has changed.
        /// </summary>
        public void MappingFromSample(UBDocSampleData Data)
        {
            int symptomIndex = 0;
            int generalIndex = 0;
            int diagIndex = 0;
            int diagCodeIndex = 0;
            int conditionIndex = 0;
            for (int i = 0; i < Editor.Fields.Count; ++i)
            {
                int id = Editor.GetFieldID(i);

                if (id >= UFI_GENERAL &&
                    id <= UFI_OPINION)
                {
                    // The cursor advances even for an empty sample entry, so entries stay aligned
                    // with fields: general entries "a", "", "c" fill the first and third opinion
                    // fields and leave the second unchanged.
                    if (generalIndex < Data.general.Count &&
                        !string.IsNullOrEmpty(Data.general[generalIndex]))
                    {
                        Editor.SetFieldData(i, Data.general[generalIndex], Editor.Fields[i].fieldOption);
                    }
                    ++generalIndex;
                }
                else
                {
                    switch (id)
                    {
                        case UFI_CONDITION:
                            if (conditionIndex < Data.pheonom.Count &&
                                !string.IsNullOrEmpty(Data.pheonom[conditionIndex]))
                            {
                                Editor.SetFieldData(i, Data.pheonom[conditionIndex], Editor.Fields[i].fieldOption);
                            }
                            ++conditionIndex;
                            break;
                        
                        // UFI_CHECKS (80) lies below the opinion range, so it reaches this switch.
                        case UFI_CHECKS:
                            if (symptomIndex < Data.checks.Count &&
                            !string.IsNullOrEmpty(Data.checks[symptomIndex]))
                            {
                                Editor.SetFieldData(i, Data.checks[symptomIndex], Editor.Fields[i].fieldOption);
                            }
                            ++symptomIndex;
                            break;

                        // Disease fields are filled only when optIncludeDisease is "1"; a sample
                        // without diag entries blanks the field.
                        case UFI_DISEASE:
                            if (Model.LoginUser.optIncludeDisease == "1")
                            {
                                if (Data.diag.Count > 0)
                                {
                                    if (diagIndex < Data.diag.Count)
                                    {
                                        Editor.SetFieldData(i, Data.diag[diagIndex], Editor.Fields[i].fieldOption);
                                    }
                                    ++diagIndex;
                                }
                                else
                                {
                                    Editor.SetFieldData(i, "", Editor.Fields[i].fieldOption);
                                }
                            }
                            break;
                        case UFI_DISEASE_CODE:
                            if (Model.LoginUser.optIncludeDisease == "1")
                            {
                                // With no sample codes, a single name field, more than one diag
                                // entry and at least one already used, the code field takes the
                                // next diag entry: diag "A", "B" puts "A" into the name field and
                                // "B" into the code field.
                                if (Data.diagCode.Count == 0 && Editor.GetFieldIDCount ( UFI_DISEASE ) == 1 && Data.diag.Count > 1 && diagIndex > 0 )
                                {
                                    Trace.WriteLine ( "DIAGCODE " + Data.diag.Count.ToString() );
                                    if ( diagIndex < Data.diag.Count )
                                    {
                                        Editor.SetFieldData ( i, Data.diag [ diagIndex ], Editor.Fields [ i ].fieldOption );
                                    }
                                    ++diagIndex;

                                }
                                else if (Data.diagCode.Count > 0)
                                {
                                    if (diagCodeIndex < Data.diagCode.Count)
                                    {
                                        string str = "";
                                        if (diagIndex < Data.diag.Count)
                                            str = Data.diag.ElementAt(diagIndex);
                                        // An empty code entry paired with a non-empty diag entry
                                        // at an odd diag index takes that diag entry instead and
                                        // advances only the diag cursor; otherwise the code entry
                                        // is written and the code cursor advances.
                                        if (string.IsNullOrEmpty(Data.diagCode[diagCodeIndex]) && !string.IsNullOrEmpty(str) && ( diagIndex % 2 ) == 1 )
                                        {
                                            if (diagIndex < Data.diag.Count)
                                            {
                                                Editor.SetFieldData(i, str, Editor.Fields[i].fieldOption);
                                            }
                                            ++diagIndex;
                                        }
                                        else
                                        {
                                            if (diagCodeIndex < Data.diag.Count)
                                            {
                                                Editor.SetFieldData(i, Data.diagCode[diagCodeIndex], Editor.Fields[i].fieldOption);
                                            }
                                            ++diagCodeIndex;
                                        }
                                    }
                                }
                                else
                                {
                                    Editor.SetFieldData(i, "", Editor.Fields[i].fieldOption);
                                }
                            }
                            break;
                    }
                }
            }
            // Field text was replaced, so the helpers are rebuilt from scratch.
            diseaseHelper.Clear();
            ConstructDiseaseHelper();
        }

        /// <summary>
        /// Prepares a freshly opened form: rebuilds the disease helpers from the current fields and
        /// records whether an issue-number field exists. Without an editor the helpers are cleared
        /// and the flag keeps its previous value.
        /// </summary>
        public void ConstructInitData()
        {
            diseaseHelper.Clear();
            if ( Editor == null )
                return;
            ConstructDiseaseHelper();
            if (Editor.GetFieldIndexWithID ( UFI_ISSUE_NUMBER, 0 ) != -1)
            {
                IsAvailableIssueNumber = true;
            }
            else
            {
                IsAvailableIssueNumber = false;
            }
        }

        /// <summary>
        /// Empties each helper's diagnoses but keeps the helpers and their field indexes.
        /// </summary>
        public void DiseaseInitData()
        {
            for (int i = 0; i < diseaseHelper.Count; ++i)
            {
                diseaseHelper[i].Diseases.Clear();
            }
        }

        /// <summary>
        /// True when the form has an issue-number field; set by AssignInitData and
        /// ConstructInitData.
        /// </summary>
        public bool IsAvailableIssueNumber { get; set; }


        /// <summary>
        /// Pairs disease name and code fields into helpers and records their current text. Each
        /// pair's fields are then rewritten from the helper with AP_ENDLINE.
        /// </summary>
        protected void ConstructDiseaseHelper()
        {
            int howIndex = 0;
            int whatIndex = 0;

            int howCount = 0;
            int whatCount = 0;

            for (int i = 0; i < Editor.GetFieldCount(); ++i)
            {
                int id = Editor.GetFieldID(i);

                if (id == UFI_DISEASE_CODE)
                {
                    ++howCount;
                }
                else if (id == UFI_DISEASE)
                {
                    ++whatCount;
                }
            }
            // With no code fields and more than one name field, consecutive name fields pair up:
            // even occurrences are names and odd ones become codes, relabelled UFI_DISEASE_CODE.
            // Four name fields at 5, 6, 9 and 10 give pairs (5, 6) and (9, 10); with an odd count
            // the last helper has only a name.
            bool oneline = false;
            if (howCount == 0 && whatCount > 1)
            {
                oneline = true;
            }

            for (int i = 0; i < Editor.GetFieldCount(); ++i)
            {
                int id = Editor.GetFieldID(i);

                FormFieldMappingHelperDisease h = null;

                if (id == UFI_DISEASE)
                {
                    if (oneline)
                    {
                        if (whatIndex % 2 == 0)
                        {
                            h = new FormFieldMappingHelperDisease();
                            h.Model = Model;
                            diseaseHelper.Add(h);

                            h.NameFieldIndex = i;
                            h.NameData = Editor.GetFieldData(i);
                        }
                        else
                        {
                            h = diseaseHelper[diseaseHelper.Count - 1];
                            h.CodeFieldIndex = i;
                            h.CodeData = Editor.GetFieldData(i);

                            Editor.SetFieldID(i, UFI_DISEASE_CODE);
                        }
                        ++whatIndex;
                    }
                    else
                    {
                        // Otherwise the n-th name field and the n-th code field share the n-th
                        // helper, in whatever order they appear: names at 3 and 7 with codes at 4
                        // and 8 pair 3 with 4 and 7 with 8.
                        if (diseaseHelper.Count == whatIndex)
                        {
                            h = new FormFieldMappingHelperDisease();
                            h.Model = Model;
                            diseaseHelper.Add(h);
                        }
                        else
                        {
                            h = diseaseHelper[whatIndex];
                        }
                        h.NameFieldIndex = i;
                        h.NameData = Editor.GetFieldData(i);

                        ++whatIndex;
                    }
                }
                else if ( id == UFI_DISEASE_CODE)
                {
                    if (diseaseHelper.Count == howIndex)
                    {
                        h = new FormFieldMappingHelperDisease();
                        h.Model = Model;
                        diseaseHelper.Add(h);
                    }
                    else
                    {
                        h = diseaseHelper[howIndex];
                    }
                    h.CodeFieldIndex = i;
                    h.CodeData = Editor.GetFieldData(i);

                    ++howIndex;
                }
            }
            foreach (FormFieldMappingHelperDisease h in diseaseHelper)
            {
                int option = 0;
                option = Editor.GetFieldOption(h.CodeFieldIndex);
                Editor.SetFieldData(h.CodeFieldIndex, h.CodeData, AP_ENDLINE );
                option = Editor.GetFieldOption(h.NameFieldIndex);
                Editor.SetFieldData(h.NameFieldIndex, h.NameData, AP_ENDLINE );
            }
        }

        /// <summary>
        /// Returns the index of the first field whose ID is UFI_DISEASE, or -1 when none exists;
        /// the ID is tested, not the group.
        /// </summary>
        public int FindFirstDiseaseIndex()
        {
            for (int i = 0; i < Editor.GetFieldCount(); ++i)
            {
                int id = Editor.GetFieldID(i);

                if (id == UFI_DISEASE)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Fills the inpatient from, to and period fields from an admission record when the
        /// selected field is one of them. Every target field is written with the option of the
        /// field at index. index -1 does nothing.
        /// </summary>
        public void MapperToInDateTerm(int index, UBPatientRecordData record)
        {
            if (index == -1)
            {
                return;
            }
            int id = Editor.GetFieldID(index);
            int option = Editor.GetFieldOption(index);
            // The cast requires the record to be a UBPatientInData.
            UBPatientInData data = (UBPatientInData)record;
            if (id == UFI_IN_FROM_DATE ||
                id == UFI_IN_TO_DATE ||
                id == UFI_IN_PERIOD)
            {
                int fromIndex = Editor.GetFieldIndexWithID ( UFI_IN_FROM_DATE, 0);
                int toIndex = Editor.GetFieldIndexWithID ( UFI_IN_TO_DATE, 0);
                int termIndex = Editor.GetFieldIndexWithID ( UFI_IN_PERIOD, 0 );
                if (fromIndex != -1)
                {
                    Editor.SetFieldData(fromIndex, data.iwdate.ToShortDateString(), option);
                }
                if (toIndex != -1)
                {
                    // A discharge date with year, month and day all 1, the default DateTime date,
                    // is treated as not discharged, and the work date stands in as the end.
                    if (data.twdate.Year == 1 && data.twdate.Month == 1 && data.twdate.Day == 1)
                    {
                        Editor.SetFieldData(toIndex, Model.Mediator.WorkDate.ToShortDateString(), option);
                    }
                    else
                    {
                        Editor.SetFieldData(toIndex, data.twdate.ToShortDateString(), option);
                    }
                }
                if (termIndex != -1)
                {
                    if (data.twdate.Year == 1 && data.twdate.Month == 1 && data.twdate.Day == 1)
                    {
                        TimeSpan span;
                        // The period is the absolute day difference plus one, so either order
                        // works: admission on the 3rd and work date on the 7th give 4 + 1 = 5.
                        if (Model.Mediator.WorkDate > data.iwdate)
                        {
                            span = Model.Mediator.WorkDate - data.iwdate;
                        }
                        else
                        {
                            span = data.iwdate - Model.Mediator.WorkDate;
                        }
                        Editor.SetFieldData(termIndex, string.Format("{0}일",(span.Days+1)), option);
                    }
                    else
                    {
                        TimeSpan span;
                        if (data.twdate > data.iwdate)
                        {
                            span = data.twdate - data.iwdate;
                        }
                        else
                        {
                            span = data.iwdate - data.twdate;
                        }
                        Editor.SetFieldData(termIndex, string.Format("{0}일", (span.Days + 1)), option);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the outpatient from, to, period and visit-days fields from a date range when the
        /// selected field is one of them. Every target field is written with the option of the
        /// field at index. index -1 does nothing.
        /// </summary>
        public void MapperToOutDateTerm(int index, DateTime startDate, DateTime endDate, int term = 0)
        {
            if (index == -1)
            {
                return;
            }
            int id = Editor.GetFieldID(index);
            int option = Editor.GetFieldOption(index);
            
            if (id == UFI_OUT_FROM_DATE ||            
                id == UFI_OUT_TO_DATE ||            
                id == UFI_OUT_PERIOD ||
                id == UFI_OUT_VISIT_DAYS)
            {
                int fromIndex = Editor.GetFieldIndexWithID(UFI_OUT_FROM_DATE, 0);
                int toIndex = Editor.GetFieldIndexWithID(UFI_OUT_TO_DATE, 0);
                int termIndex = Editor.GetFieldIndexWithID(UFI_OUT_PERIOD, 0);
                int dateIndex = Editor.GetFieldIndexWithID(UFI_OUT_VISIT_DAYS, 0);
                if (fromIndex != -1)
                {
                    Editor.SetFieldData(fromIndex, startDate.ToShortDateString(), option);
                }
                if (toIndex != -1)
                {
                    Editor.SetFieldData(toIndex, endDate.ToShortDateString(), option);
                }
                if (termIndex != -1)
                {
                    TimeSpan span;
                    // The span is taken in whichever direction is positive, so swapped dates give
                    // the same inclusive period.
                    span = endDate > startDate ? endDate - startDate : startDate - endDate;
                    
                    Editor.SetFieldData(termIndex, string.Format("{0}일", (span.Days + 1)), option);
                }
                if (dateIndex != -1)
                {
                    // A non-zero term is written as the visit days; with 0 the days are counted
                    // from the records.
                    if (term != 0)
                    {
                        Editor.SetFieldData ( dateIndex, string.Format ( "{0}일", term ), option );
                    }
                    else
                    {
                        // Counts recorded visits inside the range inclusive, falling back to the
                        // inclusive calendar span when there are none, as SetInDateValue does.
                        int days = 0;
                        for ( int i = 0; i < Model.Record.OutRecord.Count; ++i )
                        {
                            if ( Model.Record.OutRecord [ i ].InDate >= startDate && Model.Record.OutRecord [ i ].InDate <= endDate )
                            {
                                ++days;
                            }
                        }
                        if ( days == 0 )
                            days = ( endDate > startDate ? endDate - startDate : startDate - endDate ).Days + 1;
                        Editor.SetFieldData ( dateIndex, string.Format ( "{0}일", days ), option );
                    }
                }
            }
        }

        protected class MatchDisease
        {
            public UBPatientDisease disease;
            public int matchType;
            public int idx;
            public string disName;
        }
    }
}
