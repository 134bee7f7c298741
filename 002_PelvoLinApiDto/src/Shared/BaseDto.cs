/*
 * Supplies the shared id and nullable created and updated timestamps that several DTOs inherit.
 */
using System;
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Shared
{
    public class BaseDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        /// <summary>
        /// Both timestamps are nullable, so a JSON null or a missing key leaves them null instead
        /// of failing.
        /// </summary>
        [JsonPropertyName("created_at")]
        public DateTime? CreatedAt { get; set; }

        [JsonPropertyName("updated_at")]
        public DateTime? updated_at { get; set; }
    }
}
