/*
 * Identifies the hospital, user and chart whose laboratory test results are sent, with a base
 * date. Each member uses Populate, so a field missing from the JSON is read as null. BaseDate has
 * no converter attribute, so the serializer settings decide its format.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace QuavaLia.Operator.Request
{
    public class RaldanorSendLaboratoryTestResultRequest
    {
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string HospitalNo { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string UserId { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string ChartNo { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public DateTime? BaseDate { get; set; }
    }
}
