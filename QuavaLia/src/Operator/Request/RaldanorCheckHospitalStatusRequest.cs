/*
 * Request with one field, the hospital whose status is checked. If hospitalNo is missing from the
 * JSON, it is read as null.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace QuavaLia.Operator.Request
{
    public class RaldanorCheckHospitalStatusRequest
    {
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string HospitalNo { get; set; }
    }
}
