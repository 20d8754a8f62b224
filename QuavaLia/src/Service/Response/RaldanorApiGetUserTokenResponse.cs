/*
 * Maps a token reply into access and refresh tokens, the exp and iat times as int values, and an
 * int Status. Newtonsoft fills any absent field with its default, which is null or 0.
 */
using Newtonsoft.Json;

namespace QuavaLia.Service.Response
{
    public class RaldanorApiGetUserTokenResponse
    {
        [JsonProperty("accessToken")]
        public string AccessToken { get; set; }
        
        [JsonProperty("exp")]
        public int ExpireAtUnixTime { get; set; }
        
        [JsonProperty("iat")]
        public int IssuedAtUnixTime { get; set; }
        
        [JsonProperty("refreshToken")]
        public string RefreshToken { get; set; }
        
        [JsonProperty("Status")]
        public int Status { get; set; }
    }
}
