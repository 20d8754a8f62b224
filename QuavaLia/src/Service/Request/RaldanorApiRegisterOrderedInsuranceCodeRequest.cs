/*
 * Only CodeList is serialized, under the name items, and the token and patient ID are JsonIgnore.
 * The constructor does not create a list, so items is written as null until one is assigned.
 */
using QuavaLia.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace QuavaLia.Service.Request
{
    public class RaldanorApiRegisterOrderedInsuranceCodeRequest
    {
        [JsonIgnore]
        public string AccessToken { get; set; }

        [JsonIgnore]
        public string PatientId { get; set; }

        [JsonProperty("items")]
        public List<RaldanorOrderedCodeDto> CodeList { get; set; }

        public RaldanorApiRegisterOrderedInsuranceCodeRequest()
        {

        }
    }
}
