/*
 * Holds the token, patient ID and base date for a claimable-code request. Every property is
 * JsonIgnore, so Newtonsoft serializes an instance as an empty object.
 */
using Newtonsoft.Json;
using System;

namespace QuavaLia.Service.Request
{
    public class RaldanorApiGetClaimableCodeRequest
    {
        [JsonIgnore]
        public string AccessToken { get; set; }

        [JsonIgnore]
        public string PatientId { get; set; }

        [JsonIgnore]
        public DateTime BaseDate { get; set; }

        public RaldanorApiGetClaimableCodeRequest()
        {
        }
    }
}
