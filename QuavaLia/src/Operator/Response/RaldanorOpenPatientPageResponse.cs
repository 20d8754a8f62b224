/*
 * Reply to opening a patient page; only the "result" flag is read.
 */
using Newtonsoft.Json;

namespace QuavaLia.Operator.Response
{
    public class RaldanorOpenPatientPageResponse
    {
        [JsonProperty("result")]
        public bool Result { get; set; }
    }
}
