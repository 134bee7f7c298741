/*
 * Holds filter input; facilities and categories are single strings, so any set of several values
 * travels encoded in one string.
 */
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Filter
{
    public class FilterDto
    {
        [JsonPropertyName("facilities")]
        public string Facilities { get; set; }

        [JsonPropertyName("categories")]
        public string Categories { get; set; }

        [JsonPropertyName("search")]
        public string Search { get; set; }
    }
}
