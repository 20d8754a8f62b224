/*
 * Identifies the hospital, user and chart for a patient verification check. If a field is missing
 * from the JSON, it is read as null.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace QuavaLia.Operator.Request
{
    /// <summary>
    /// The class is not public, so only code in this assembly can build it.
    /// </summary>
    class RaldanorCheckPatientVerificationRequest
    {
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string HospitalNo { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string UserId { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string ChartNo { get; set; }
    }
}
