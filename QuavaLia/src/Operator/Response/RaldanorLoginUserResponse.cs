/*
 * Login reply: a result flag and an error message, plus a numeric status with its message text.
 * Status is a plain int, so a reply without "status" leaves it at 0.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace QuavaLia.Operator.Response
{
    public class RaldanorLoginUserResponse
    {
        [JsonProperty("result")]
        public bool Result { get; set; }
        [JsonProperty("errorMessage"), DefaultValue(null)]
        public string ErrorMessage { get; set; }
        [JsonProperty("status"), DefaultValue(0)]
        public int Status { get; set; }
        [JsonProperty("statusMessage"), DefaultValue(null)]
        public string StatusMessage { get; set; }
    }
}
