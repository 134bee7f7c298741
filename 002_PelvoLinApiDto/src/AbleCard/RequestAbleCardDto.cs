using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.AbleCard
{
    public class RequestAbleCardDto
    {
        /// <summary>
        /// The evidence file, base64 encoded.
        /// </summary>
        [JsonPropertyName("document")]
        public string Document { get; set; }
    }
}
