/*
 * Maps the status and message fields of the hospital status reply.
 * RaldanorCheckHospitalStatusOperator replaces either one with an empty string when it is null.
 */
using Newtonsoft.Json;

namespace QuavaLia.Service.Response
{
    public class RaldanorApiCheckHospitalStatusResponse
    {
        [JsonProperty("status")]
        public string HospitalStatus { get; set; }

        [JsonProperty("message")]
        public string HospitalStatusMsg { get; set; }

        public RaldanorApiCheckHospitalStatusResponse()
        {

        }
    }
}
