/*
 * Carries the hospital number for the status check, written to JSON as ykiho rather than ykihoNo.
 */
using Newtonsoft.Json;

namespace QuavaLia.Service.Request
{
    public class RaldanorApiCheckHospitalStatusRequest
    {
        [JsonProperty("ykiho")]
        public string HospitalNo { get; set; }

        public RaldanorApiCheckHospitalStatusRequest()
        {

        }
    }
}
