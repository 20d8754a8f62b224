using QuavaLia.Helper;
using Newtonsoft.Json;
using System;

namespace QuavaLia.Dto
{
    /// <summary>
    /// One prescribed drug of a visit.
    /// </summary>
    public class RaldanorDrug
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// SingleDose may be fractional, unlike the per-day count and the number of days.
        /// </summary>
        [JsonProperty("singleDose")]
        public double SingleDose { get; set; }

        [JsonProperty("countPerDay")]
        public int CountPerDay { get; set; }

        [JsonProperty("numberOfDays")]
        public int NumberOfDays { get; set; }

        /// <summary>
        /// Read and written through RaldanorDateJsonConverter, not Json.NET's default date
        /// handling.
        /// </summary>
        [JsonProperty("orderAt")]
        [JsonConverter(typeof(RaldanorDateJsonConverter))]
        public DateTime OrderAt { get; set; }

        [JsonProperty("forInside")]
        public bool ForInside { get; set; }
    }
}
