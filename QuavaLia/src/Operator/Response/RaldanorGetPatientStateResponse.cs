/*
 * Patient state reply: a result flag, whether the service applies, whether the patient is
 * registered, and the array of registered services. The array stays null if the JSON has none.
 */
using Newtonsoft.Json;

namespace QuavaLia.Operator.Response
{
    public class RaldanorGetPatientStateResponse
    {
        [JsonProperty("result")]
        public bool Result { get; set; }
        [JsonProperty("raldanorApplicable")]
        public bool RaldanorApplicable { get; set; }
        [JsonProperty("isRegistered")]
        public bool IsRegistered { get; set; }
        [JsonProperty("registeredServices")]
        public string[] RegisteredServices { get; set; }
    }
}
