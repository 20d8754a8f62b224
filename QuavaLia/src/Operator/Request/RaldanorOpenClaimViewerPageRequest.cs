/*
 * Hospital and user needed to open the claim viewer page. When Json.NET reads JSON without either
 * field, Populate sets that field to null.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace QuavaLia.Operator.Request
{
    public class RaldanorOpenClaimViewerPageRequest
    {
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string HospitalNo { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string UserId { get; set; }
    }
}
