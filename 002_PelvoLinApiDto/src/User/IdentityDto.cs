/*
 * Holds a token and refresh token; without JsonPropertyName, their JSON keys are the property
 * names.
 */
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.User
{
    public class IdentityDto
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }
    }
}
