/*
 * Internal request to update one patient, identified by hospital, user and chart, with a flag
 * asking for a reply. A missing string is read as null.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace QuavaLia.Operator.Request
{
    class RaldanorUpdatePatientRequest
    {
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string HospitalNo { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string UserId { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string ChartNo { get; set; }
        /// <summary>
        /// If NeedResponse is missing from the JSON, it is read as false.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(false)]
        public bool NeedResponse { get; set; }
    }
}
