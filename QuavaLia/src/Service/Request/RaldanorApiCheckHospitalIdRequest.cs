/*
 * Serializes HospitalNo under the JSON name ykihoNo for a hospital ID check request.
 */
using Newtonsoft.Json;

namespace QuavaLia.Service.Request
{
    public class RaldanorApiCheckHospitalIdRequest
    {
        [JsonProperty("ykihoNo")]
        public string HospitalNo { get; set; }

        public RaldanorApiCheckHospitalIdRequest()
        {

        }
    }
}
