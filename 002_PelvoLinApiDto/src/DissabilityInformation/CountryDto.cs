/*
 * A country as id and name, listed by GET /countries and nested in UserDetailsDto.
 */
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.DissabilityInformation
{
    public class CountryDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }
    }
}
