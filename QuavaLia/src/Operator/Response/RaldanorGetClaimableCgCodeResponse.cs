/*
 * Reply listing claimable codes, each with a code and its Korean name, next to a result flag and
 * an error message. Items and ErrorMessage are public fields rather than properties, and Json.NET
 * still maps them by their JsonProperty names.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace QuavaLia.Operator.Response
{
    public class RaldanorGetClaimableCgCodeResponse
    {
        [JsonProperty("result")]
        public bool Result { get; set; }
        [JsonProperty("items")]
        public List<RaldanorClaimableCgcode> Items;
        [JsonProperty("errorMessage")]
        public string ErrorMessage;

        /// <summary>
        /// Result starts false and Items starts as an empty list. A reply that leaves out "items"
        /// therefore gives an empty list, but an explicit JSON null still sets Items to null.
        /// </summary>
        public RaldanorGetClaimableCgCodeResponse()
        {
            Result = false;
            Items = new List<RaldanorClaimableCgcode>();
        }
    }

    public class RaldanorClaimableCgcode
    {
        [JsonProperty("cgCode")]
        public string CgCode { get; set; }
        [JsonProperty("nameKor")]
        public string NameKor { get; set; }
    }
}
