/*
 * Asks which codes can be claimed for one chart as of a base date. The request carries the current
 * medical records, and each record lists the insurance codes of its treatments. BaseDate and every
 * VisitDate go through RaldanorYsrDateJsonConverter, so their text is year-month-day only.
 */
using QuavaLia.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuavaLia.Operator.Request
{
    public class RaldanorGetClaimableCgCodeRequest
    {
        [DefaultValue(null)]
        public string HospitalNo { get; set; }
        [DefaultValue(null)]
        public string UserId { get; set; }
        [DefaultValue(null)]
        public string ChartNo { get; set; }
        [DefaultValue(null)]
        [JsonConverter(typeof(RaldanorYsrDateJsonConverter))]
        public DateTime? BaseDate { get; set; }
        [DefaultValue(null)]
        public List<MedicalRecord> CurrentMedicalRecords { get; set; }
    }

    public class MedicalRecord
    {
        /// <summary>
        /// VisitDate is not nullable, so a record whose date is never set is written as
        /// DateTime.MinValue.
        /// </summary>
        [JsonConverter(typeof(RaldanorYsrDateJsonConverter))]
        public DateTime VisitDate { get; set; }
        [DefaultValue(null)]
        public int? VisitNo { get; set; }
        [JsonProperty("treatments"), DefaultValue(null)]
        public List<Treatment> Treatments { get; set; }
    }

    /// <summary>
    /// This request-side treatment carries only an insurance code, unlike QuavaLia.Model.Treatment.
    /// </summary>
    public class Treatment
    {
        [DefaultValue(null)]
        public string InsuranceCode { get; set; }
    }
}
