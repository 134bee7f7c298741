/*
 * Generic envelope: the payload of type T sits under "data", next to an error message and a social
 * media string.
 */
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Shared
{
    public class CommonResponseModel<T>
    {
        [JsonPropertyName("data")]
        public T Data { get; set; }

        [JsonPropertyName("errorMessage")]
        public string ErrorMessage { get; set; }

        [JsonPropertyName("socialmedia")]
        public string SocialMedia { get; set; }
    }
}
