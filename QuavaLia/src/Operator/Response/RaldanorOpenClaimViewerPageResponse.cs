/*
 * Internal reply to opening the claim viewer page; only the "result" flag is read.
 */
using Newtonsoft.Json;

namespace QuavaLia.Operator.Response
{
    class RaldanorOpenClaimViewerPageResponse
    {
        [JsonProperty("result")]
        public bool Result { get; set; }
    }
}
