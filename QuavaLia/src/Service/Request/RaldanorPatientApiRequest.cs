/*
 * Nested request types for Raldanor patient calls, serialised with Newtonsoft.Json. Members marked
 * JsonIgnore, such as AccessToken, PatientId and ServiceType, never appear in the JSON body, so
 * they can only be used outside it. Only the JsonProperty members form the payload, under their
 * lowercase wire names.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using static QuavaLia.Const.Enums;

namespace QuavaLia.Service.Request
{
    public static class RaldanorPatientApiRequest
    {
        /// <summary>
        /// Its only member is ignored, so serialising it gives the empty object {}.
        /// </summary>
        public class RaldanorApiGetRegistrationNumberOmittedPatientRequest
        {
            [JsonIgnore]
            public string AccessToken { get; set; }
        }

        /// <summary>
        /// One entry of a bulk update: PatientId goes out as "id" and the number as "rrn", for
        /// example {"id":1,"rrn":"..."}.
        /// </summary>
        public class RaldanorPatientNewRegistrationNumber
        {
            [JsonProperty("id")]
            public long PatientId { get; set; }

            [JsonProperty("rrn")]
            public string RegistrationNumber { get; set; }
        }

        public class RaldanorApiBulkUpdateRegistrationNumberRequest
        {
            [JsonIgnore]
            public string AccessToken { get; set; }

            /// <summary>
            /// The list is ignored as well, so serialising the whole request gives {}. The entries
            /// only reach JSON if the list is serialised on its own.
            /// </summary>
            [JsonIgnore]
            public List<RaldanorPatientNewRegistrationNumber> PatientList { get; set; }
        }

        public class RaldanorApiPatientExistsRequest
        {
            [JsonIgnore]
            public string AccessToken { get; set; }

            /// <summary>
            /// Here the patient id is a string, whereas RaldanorPatientNewRegistrationNumber uses a
            /// long.
            /// </summary>
            [JsonIgnore]
            public string PatientId { get; set; }

            [JsonIgnore]
            public RaldanorServiceType ServiceType { get; set; }
        }

        public class RaldanorApiRegisterPatientRequest
        {
            [JsonIgnore]
            public string AccessToken { get; set; }

            [JsonProperty("name")]
            public string Name { get; set; }

            [JsonProperty("gender")]
            public string Gender { get; set; }

            [JsonProperty("birth")]
            public string Birthday { get; set; }

            [JsonProperty("mobile")]
            public string MobilePhoneNo { get; set; }

            /// <summary>
            /// NullValueHandling.Ignore drops a null number, so the body leaves out the "rrn" key
            /// instead of sending "rrn":null. DefaultValue has no effect unless the serializer's
            /// DefaultValueHandling is set to something other than the default, Include.
            /// </summary>
            [JsonProperty("rrn", NullValueHandling = NullValueHandling.Ignore)]
            [DefaultValue((string)null)]
            public string RegistrationNumber { get; set; }

            /// <summary>
            /// DefaultValue does not assign the property. An unset ServiceType is still Hira only
            /// because Hira is the enum's 0 member.
            /// </summary>
            [JsonIgnore]
            [DefaultValue(RaldanorServiceType.Hira)]
            public RaldanorServiceType ServiceType { get; set; }
        }

        /// <summary>
        /// Unlike the register request, this has no gender or birth members, so the body holds only
        /// name, mobile and, when not null, rrn.
        /// </summary>
        public class RaldanorApiUpdatePatientRequest
        {
            [JsonIgnore]
            public string AccessToken { get; set; }

            [JsonIgnore]
            public string PatientId { get; set; }

            [JsonProperty("name")]
            public string Name { get; set; }

            [JsonProperty("mobile")]
            public string MobilePhoneNo { get; set; }

            [JsonProperty("rrn", NullValueHandling = NullValueHandling.Ignore)]
            [DefaultValue((string)null)]
            public string RegistrationNumber { get; set; }

            [JsonIgnore]
            [DefaultValue(RaldanorServiceType.Hira)]
            public RaldanorServiceType ServiceType { get; set; }
        }
    }
}
