/*
 * Carries a token response: access and refresh tokens, token type and lifetime, each bound to its
 * snake_case JSON key for System.Text.Json.
 */
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Auth
{
    public class DataTokenDto
    {
        [JsonPropertyName("access_token")]
        public string AccessToken { get; set; }

        [JsonPropertyName("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonPropertyName("token_type")]
        public string TokenType { get; set; }

        /// <summary>
        /// ExpiresIn is an int, so a JSON string or fractional number here fails deserialization.
        /// </summary>
        [JsonPropertyName("expires_in")]
        public int ExpiresIn { get; set; }
    }
}
