/*
 * Asks for a patient's state as of BaseDate, identifying the patient by hospital, user and chart
 * number. If a field is missing from the JSON, it is read as null. BaseDate has no converter
 * attribute, so its text form follows the serializer's own date settings.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace QuavaLia.Operator.Request
{
    public class RaldanorGetPatientStateRequest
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
