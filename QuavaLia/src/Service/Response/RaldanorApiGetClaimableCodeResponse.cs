/*
 * Deserializes a claims array into RaldanorClaimableCode items, each carrying the code and item
 * fields. ClaimableCodeList stays null when the reply has no claims field, because the constructor
 * does not create a list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace QuavaLia.Service.Response
{
    public class RaldanorApiGetClaimableCodeResponse
    {
        [JsonProperty("claims")]
        public List<RaldanorClaimableCode> ClaimableCodeList { get; set; }

        public RaldanorApiGetClaimableCodeResponse()
        {

        }
    }

    public class RaldanorClaimableCode
    {
        [JsonProperty("code")]
        public string InsuranceCode { get; set; }

        [JsonProperty("item")]
        public string ItemCode { get; set; }
    }
}
