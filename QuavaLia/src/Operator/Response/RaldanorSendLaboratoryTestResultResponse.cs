/*
 * Reply to sending laboratory test results; only the "result" flag is read.
 */
using Newtonsoft.Json;

namespace QuavaLia.Operator.Response
{
    public class RaldanorSendLaboratoryTestResultResponse
    {
        [JsonProperty("result")]
        public bool Result { get; set; }
    }
}
