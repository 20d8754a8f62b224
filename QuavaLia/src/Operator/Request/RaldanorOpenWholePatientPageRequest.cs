/*
 * Hospital, user and an optional service type for opening the whole-patient page. A field missing
 * from the JSON is read as null, including the nullable ServiceType.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace QuavaLia.Operator.Request
{
    public class RaldanorOpenWholePatientPageRequest
    {
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string HospitalNo { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string UserId { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public int? ServiceType { get; set; }
    }
}
