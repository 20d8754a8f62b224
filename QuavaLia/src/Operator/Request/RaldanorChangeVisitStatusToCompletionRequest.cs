/*
 * Identifies the hospital, user, chart and visit for a call that changes a visit's status to
 * completion. Every member uses DefaultValueHandling.Populate: when Json.NET reads JSON that lacks
 * a field, it assigns that member's declared default.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace QuavaLia.Operator.Request
{
    public class RaldanorChangeVisitStatusToCompletionRequest
    {
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string HospitalNo { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string UserId { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string ChartNo { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public DateTime? VisitDate { get; set; }
        /// <summary>
        /// VisitNo is a plain int, so an absent value and an explicit 0 both end up as 0.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(0)]
        public int VisitNo { get; set; }
    }
}
