/*
 * Holds the list of insurance code entries that Json.NET reads from a JSON "items" array.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuavaLia.Dto
{
    public class RaldanorInsuranceCodeListDto
    {
        [JsonProperty("items")]
        public List<RaldanorInsuranceCodeDto> Items { get; set; }
    }
}
