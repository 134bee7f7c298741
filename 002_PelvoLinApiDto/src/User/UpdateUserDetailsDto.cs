/*
 * Carries user profile updates: city, country, birth date and disabilities.
 */
using System;
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.User
{
    public class UpdateUserDetailsDto
    {
        /// <summary>
        /// CityId is nullable, so a null city can be sent, while CountryId always serializes a
        /// number and defaults to 0.
        /// </summary>
        [JsonPropertyName("city_id")]        
        public int? CityId { get; set; }

        [JsonPropertyName("country_id")]
        public int CountryId { get; set; }

        [JsonPropertyName("date_of_birth")]
        public DateTime DateOfBirth { get; set; }

        /// <summary>
        /// Disabilities travel as one string, not as a list of ids.
        /// </summary>
        [JsonPropertyName("disabilities")]
        public string Disabilities { get; set; }
    }
}
