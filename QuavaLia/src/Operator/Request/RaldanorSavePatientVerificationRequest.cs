/*
 * Carries the patient details to save after verification. These are hospital, user and chart
 * identifiers, personal fields, a mobile number with its service provider, and two integer fields.
 * Every member uses Populate: a missing string or date is read as null, and a missing integer is
 * read as 0.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace QuavaLia.Operator.Request
{
    public class RaldanorSavePatientVerificationRequest
    {
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string HospitalNo { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string UserId { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string ChartNo { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string Name { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string Gender { get; set; }
        /// <summary>
        /// BirthDay is nullable, so leaving it out stays null and does not become
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public DateTime? BirthDay { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string Mobile { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(null)]
        public string MobileServiceProvider { get; set; }
        /// <summary>
        /// Foreigner and Provider are plain ints that default to 0. Nothing in this class limits
        /// them to particular values.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(0)]
        public int Foreigner { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(0)]
        public int Provider { get; set; }
    }
}
