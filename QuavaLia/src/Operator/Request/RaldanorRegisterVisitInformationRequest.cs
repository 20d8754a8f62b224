/*
 * Identifies the hospital, user, chart and visit to register. Each member uses Populate, so a
 * field missing from the JSON takes its declared default when read. Its fields match the
 * visit-completion request.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace QuavaLia.Operator.Request
{
    public class RaldanorRegisterVisitInformationRequest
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
        /// VisitNo is a plain int that defaults to 0, so a missing visit number and an explicit 0
        /// cannot be told apart.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(0)]
        public int VisitNo { get; set; }
    }
}
