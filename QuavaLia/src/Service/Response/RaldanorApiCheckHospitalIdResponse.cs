/*
 * Reads the hospitalId field of a hospital ID check reply into HospitalId. By default, Newtonsoft
 * deserialization ignores any other fields.
 */
using Newtonsoft.Json;

namespace QuavaLia.Service.Response
{
    public class RaldanorApiCheckHospitalIdResponse
    {
        [JsonProperty("hospitalId")]
        public string HospitalId { get; set; }

        public RaldanorApiCheckHospitalIdResponse()
        {

        }
    }
}
