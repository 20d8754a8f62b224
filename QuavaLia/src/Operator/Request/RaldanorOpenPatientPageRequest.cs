/*
 * Internal request to open one patient's page. It identifies the hospital, user and chart, with an
 * optional visit and service type. Every member uses Populate, so a field missing from the JSON is
 * read as null. VisitDate, VisitNo and ServiceType are nullable, so a missing value stays
 * different from 0 or a real date.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace QuavaLia.Operator.Request
{
    class RaldanorOpenPatientPageRequest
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
        /// Unlike the int VisitNo in the visit registration and completion requests, this one can
        /// be null.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public int? VisitNo { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public int? ServiceType { get; set; }

    }
}
