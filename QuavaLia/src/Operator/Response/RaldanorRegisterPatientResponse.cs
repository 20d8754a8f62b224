using Newtonsoft.Json;

namespace QuavaLia.Operator.Response
{
    /// <summary>
    /// Registration reply with a result flag and the patient id, which is kept as a string.
    /// </summary>
    public class RaldanorRegisterPatientResponse
    {
        [JsonProperty("result")]
        public bool Result { get; set; }
        [JsonProperty("patientId")]
        public string PatientId { get; set; }
    }
}
