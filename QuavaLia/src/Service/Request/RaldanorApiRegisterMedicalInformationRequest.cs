/*
 * Every property is JsonIgnore, including the RaldanorMedicalRecordDto, so Newtonsoft serializes
 * an instance as an empty object.
 */
using QuavaLia.Dto;
using Newtonsoft.Json;

namespace QuavaLia.Service.Request
{
    public class RaldanorApiRegisterMedicalInformationRequest
    {
        [JsonIgnore]
        public string AccessToken { get; set; }

        [JsonIgnore]
        public string PatientId { get; set; }

        [JsonIgnore]
        public RaldanorMedicalRecordDto MedicalRecord { get; set; }

        public RaldanorApiRegisterMedicalInformationRequest()
        {
        }
    }
}
