/*
 * Registration check reply: a result flag, the registered flag, and an optional error message,
 * mapped from camel-case JSON names.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace QuavaLia.Operator.Response
{
    public class RaldanorIsRegisteredResponse
    {
        [JsonProperty("result"), DefaultValue(false)]
        public bool Result { get; set; }
        [JsonProperty("isRegistered"), DefaultValue(false)]
        public bool IsRegistered { get; set; }
        [JsonProperty("errorMessage"), DefaultValue(null)]
        public string ErrorMessage { get; set; }
    }
}
