/*
 * Holds an access token and a base date. Both are JsonIgnore, so a serialized instance is an empty
 * JSON object.
 */
using Newtonsoft.Json;
using System;

namespace QuavaLia.Service.Request
{
    public class RaldanorApiGetWholeInsuranceCodeListRequest
    {
        [JsonIgnore]
        public string AccessToken { get; set; }

        [JsonIgnore]
        public DateTime BaseDate { get; set; }

        public RaldanorApiGetWholeInsuranceCodeListRequest()
        {
        }
    }
}
