/*
 * Minimal reply shape with a result flag and an optional error message, read from "result" and
 * "errorMessage".
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace QuavaLia.Operator.Response
{
    public class RaldanorCommonResponse
    {
        [JsonProperty("result"), DefaultValue(false)]
        public bool Result { get; set; }
        [JsonProperty("errorMessage"), DefaultValue(null)]
        public string ErrorMessage { get; set; }
    }
}
