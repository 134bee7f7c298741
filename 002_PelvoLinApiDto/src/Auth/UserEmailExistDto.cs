/*
 * Body of POST /auth/email-exists. IDataService.UserEmailExist defaults both social fields to
 * null.
 */
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Auth
{
    public class UserEmailExistDto
    {
        [JsonPropertyName("email")]
        public string Email { get; set; }

        [JsonPropertyName("socialmedia")]
        public string SocialMedia { get; set; }

        [JsonPropertyName("social_key")]
        public string SocialKey { get; set; }
    }
}
