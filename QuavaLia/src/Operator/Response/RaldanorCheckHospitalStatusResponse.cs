/*
 * Maps a JSON reply onto four properties: a result flag, an error message, and the hospital status
 * with its message. The status and its message are strings. No member sets DefaultValueHandling,
 * so the DefaultValue attributes take effect only if the serializer settings turn that handling
 * on.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace QuavaLia.Operator.Response
{
    public class RaldanorCheckHospitalStatusResponse
    {
        [JsonProperty("result"), DefaultValue(false)]
        public bool Result { get; set; }
        [JsonProperty("errorMessage"), DefaultValue(null)]
        public string ErrorMessage { get; set; }
        [JsonProperty("hospitalStatus"), DefaultValue(false)]
        public string HospitalStatus { get; set; }
        [JsonProperty("hospitalStatusMessage"), DefaultValue(false)]
        public string HospitalStatusMessage { get; set; }
    }
}
