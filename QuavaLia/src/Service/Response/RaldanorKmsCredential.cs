/*
 * Deserializes a credential object with key, secret, alias and region fields into string
 * properties. Each property is null when its field is absent.
 */
using Newtonsoft.Json;

namespace QuavaLia.Service.Response
{
    public class RaldanorKmsCredential
    {
        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("secret")]
        public string Secret { get; set; }

        [JsonProperty("alias")]
        public string Alias { get; set; }

        [JsonProperty("region")]
        public string Region { get; set; }
    }
}
