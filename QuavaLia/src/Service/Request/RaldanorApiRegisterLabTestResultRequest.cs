/*
 * Builds the JSON body for registering lab results. The token and patient ID are JsonIgnore, while
 * hospitalId and an items array of RaldanorLabTestResult are serialized.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace QuavaLia.Service.Request
{
    public class RaldanorApiRegisterLabTestResultRequest
    {
        [JsonIgnore]
        public string AccessToken { get; set; }

        [JsonIgnore]
        public string PatientId { get; set; }

        [JsonProperty("hospitalId")]
        public string HospitalId { get; set; }

        /// <summary>
        /// LabTestResultList is a public field, not a property. The constructor starts it as an
        /// empty list, so callers can Add without a null check.
        /// </summary>
        [JsonProperty("items")]
        public List<RaldanorLabTestResult> LabTestResultList;

        public RaldanorApiRegisterLabTestResultRequest()
        {
            LabTestResultList = new List<RaldanorLabTestResult>();
        }
    }

    /// <summary>
    /// Each item maps to code, insuranceCode, date and value. All four are plain strings, and no
    /// format is enforced here.
    /// </summary>
    public class RaldanorLabTestResult
    {
        [JsonProperty("code")]
        public string RaldanorCode { get; set; }

        [JsonProperty("insuranceCode")]
        public string CgCode { get; set; }

        [JsonProperty("date")]
        public string OrderDate { get; set; }

        [JsonProperty("value")]
        public string Result { get; set; }
    }
}
