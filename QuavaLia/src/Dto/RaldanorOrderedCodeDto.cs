using QuavaLia.Helper;
using Newtonsoft.Json;
using System;

namespace QuavaLia.Dto
{
    /// <summary>
    /// One insurance code ordered for the patient on a date, sent to the service as claimable.
    /// </summary>
    public class RaldanorOrderedCodeDto
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("orderDate")]
        [JsonConverter(typeof(RaldanorDateJsonConverter))]
        public DateTime OrderDate { get; set; }
    }
}
