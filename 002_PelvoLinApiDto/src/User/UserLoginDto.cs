/*
 * Email and Password are named by Refit's AliasAs for form or query encoding. The social fields
 * are named by JsonPropertyName for JSON bodies.
 */
using Refit;
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.User
{
    public class UserLoginDto
    {
        [AliasAs("email")]
        public string Email { get; set; }

        [AliasAs("password")]
        public string Password { get; set; }

        [JsonPropertyName("socialmedia")]
        public string SocialMedia { get; set; }

        [JsonPropertyName("social_key")]
        public string SocialKey { get; set; }
    }
}
