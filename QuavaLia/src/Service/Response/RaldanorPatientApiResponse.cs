/*
 * Response shapes that Newtonsoft.Json fills from Raldanor patient API replies, matching lowercase
 * JSON keys to properties.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuavaLia.Service.Response
{
    public static class RaldanorPatientApiResponse
    {
        public class RaldanorApiGetRegistrationNumberOmittedPatientResponse
        {
            /// <summary>
            /// If "items" is missing from the reply, Patients stays null rather than becoming an
            /// empty list.
            /// </summary>
            [JsonProperty("items")]
            public List<RegistrationNumberOmittedPatient> Patients { get; set; }
        }

        public class RegistrationNumberOmittedPatient
        {
            [JsonProperty("id")]
            public long Id { get; set; }

            [JsonProperty("name")]
            public string Name { get; set; }

            [JsonProperty("birth")]
            public string Birth { get; set; }

            [JsonProperty("gender")]
            public string Gender { get; set; }

            [JsonProperty("mobile")]
            public string Mobile { get; set; }
        }

        public class RaldanorApiRegisterPatientResponse
        {
            /// <summary>
            /// The new patient id arrives as a string under "patientId", the same type as PatientId
            /// in the exists and update requests.
            /// </summary>
            [JsonProperty("patientId")]
            public string RaldanorPatientId { get; set; }
        }
    }
}
