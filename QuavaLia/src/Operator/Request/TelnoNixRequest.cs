/*
 * Carries only the hospital and user identifiers. If either field is missing from the JSON,
 * Populate reads it as null.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace QuavaLia.Operator.Request
{
    public class TelnoNixRequest
    {
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string HospitalNo { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string UserId { get; set; }
    }
}
