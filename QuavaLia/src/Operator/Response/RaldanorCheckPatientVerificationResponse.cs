/*
 * Reply to a verification check: a result flag, whether the patient is valid, and an optional
 * error message. Each value is mapped from a camel-case JSON name.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace QuavaLia.Operator.Response
{
    public class RaldanorCheckPatientVerificationResponse
    {
        [JsonProperty("result"), DefaultValue(false)]
        public bool Result { get; set; }
        [JsonProperty("isValid"), DefaultValue(false)]
        public bool IsValid { get; set; }
        [JsonProperty("errorMessage"), DefaultValue(null)]
        public string ErrorMessage { get; set; }
    }
}
