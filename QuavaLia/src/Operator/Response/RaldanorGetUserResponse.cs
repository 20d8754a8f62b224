/*
 * User lookup reply: a result flag, an optional error message, and whether the user is logged in,
 * each read from its camel-case JSON name.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace QuavaLia.Operator.Response
{
    public class RaldanorGetUserResponse
    {
        [JsonProperty("result"), DefaultValue(false)]
        public bool Result { get; set; }
        [JsonProperty("errorMessage"), DefaultValue(null)]
        public string ErrorMessage { get; set; }
        [JsonProperty("isLoggedIn"), DefaultValue(false)]
        public bool IsLoggedIn { get; set; }
    }
}
