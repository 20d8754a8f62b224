/*
 * Maps one visit record from JSON: a visit date read through a custom converter, a visit number,
 * and lists of diseases and drugs, each disease carrying a code and a main flag.
 */
using QuavaLia.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace QuavaLia.Dto
{
    public class RaldanorMedicalRecordDto
    {
        [JsonProperty("visitDate")]
        [JsonConverter(typeof(RaldanorDateJsonConverter))]
        public DateTime VisitDate { get; set; }

        [JsonProperty("visitNo")]
        public int VisitNo { get; set; }

        [JsonProperty("diseases")]
        public List<RaldanorDisease> Diseases { get; set; }

        [JsonProperty("drugs")]
        public List<RaldanorDrug> Drugs { get; set; }

        /// <summary>
        /// Starting both lists empty means a JSON object without "diseases" or "drugs" still gives
        /// empty lists rather than null.
        /// </summary>
        public RaldanorMedicalRecordDto()
        {
            Diseases = new List<RaldanorDisease>();
            Drugs = new List<RaldanorDrug>();
        }
    }

    public class RaldanorDisease
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("isMain")]
        public bool IsMain { get; set; }
    }
}
