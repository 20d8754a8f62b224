/*
 * Request to run patient verification: the identity fields, the name of the next process, and an
 * optional visit. No member sets DefaultValueHandling, so the DefaultValue attributes apply only
 * if the serializer settings turn that handling on.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace QuavaLia.Operator.Request
{
    public class RaldanorExecutePatientVerificationRequest
    {
        [DefaultValue(null)]
        public string HospitalNo { get; set; }
        [DefaultValue(null)]
        public string UserId { get; set; }
        [DefaultValue(null)]
        public string ChartNo { get; set; }
        /// <summary>
        /// Written to JSON as "nextProcess", not under the property name.
        /// </summary>
        [JsonProperty("nextProcess"), DefaultValue(null)]
        public string NextProcessName { get; set; }
        [JsonProperty("visitDate"), DefaultValue(null)]
        public DateTime? VisitDate { get; set; }
        [JsonProperty("visitNo"), DefaultValue(null)]
        public int? VisitNo { get; set; }
    }
}
