/*
 * Body of POST /auth/refresh, which answers with a new DataTokenDto.
 */
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Auth
{
    public class RefreshTokenDto
    {
        [JsonPropertyName("refresh_token")]
        public string RefreshToken { get; set; }
    }
}
