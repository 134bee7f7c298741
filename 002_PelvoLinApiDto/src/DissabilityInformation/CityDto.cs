/*
 * Maps a city's numeric id and its _en and _el names; it does not derive from BaseDto, so it has
 * no timestamps.
 */
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.DissabilityInformation
{
    public class CityDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("city_en")]
        public string NameEn { get; set; }

        [JsonPropertyName("city_el")]
        public string NameEl { get; set; }
    }
}
