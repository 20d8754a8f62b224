/*
 * Hospital and user pair for asking whether that user is registered. If a field is missing from
 * the JSON, Populate sets it to null.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace QuavaLia.Operator.Request
{
    public class RaldanorIsRegisteredRequest
    {
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string HospitalNo { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string UserId { get; set; }
    }
}
