/*
 * The signed-in user's profile from GET /user. Every field is text except the nested CountryDto.
 * It holds no city or date of birth, although UpdateUserDetails sends both of these.
 */
using PelvoLin.Api.Dto.DissabilityInformation;
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.User
{
    public class UserDetailsDto
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("surname")]
        public string Surname { get; set; }

        [JsonPropertyName("email")]
        public string Email { get; set; }

        /// <summary>
        /// Comma-separated disability ids, as UpdateUserDetailsDto sends them; null until set.
        /// </summary>
        [JsonPropertyName("disabilities")]
        public string Disabilities { get; set; }

        [JsonPropertyName("country")]
        public CountryDto Country { get; set; }

        /// <summary>
        /// Role and Approved are kept as plain strings, exactly as received.
        /// </summary>
        [JsonPropertyName("role")]
        public string Role { get; set; }

        [JsonPropertyName("approved")]
        public string Approved { get; set; }
    }
}
