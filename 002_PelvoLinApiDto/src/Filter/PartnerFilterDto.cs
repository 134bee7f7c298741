using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Filter
{
    /// <summary>
    /// Like FilterDto, lists of ids travel as one comma-separated string.
    /// </summary>
    public class PartnerFilterDto
    {
        [JsonPropertyName("categories")]
        public string Categories { get; set; }

        [JsonPropertyName("city")]
        public string City { get; set; }

        [JsonPropertyName("search")]
        public string Search { get; set; }
    }
}
