using QuavaLia.Dto;
using QuavaLia.Helper;
using Newtonsoft.Json;
using System;

namespace QuavaLia.Dto
{
    /// <summary>
    /// One insurance code with its coverage period, as sent by the service.
    /// </summary>
    public class RaldanorInsuranceCodeDto
    {
        [JsonProperty("code")]
        public string Code { get; set; }    //  Insurance clinic code in Raldanor

        [JsonProperty("insuranceCode")]
        public string InsuranceCode { get; set; }   //  National Insurance Code

        [JsonProperty("title")]
        public string Name { get; set; }    //  Insurance clinic name

        /// <summary>
        /// Start and end dates use the dotted date converter, while visit dates in medical records
        /// use a different converter, so the two formats must not be swapped.
        /// </summary>
        [JsonProperty("startDate")]
        [JsonConverter(typeof(RaldanorDottedDateJsonConverter))]
        public DateTime StartDate { get; set; } //  Start date of insurance coverage

        [JsonProperty("endDate")]
        [JsonConverter(typeof(RaldanorDottedDateJsonConverter))]
        public DateTime EndDate { get; set; }    //  End date of insurance coverage
    }
}
