/*
 * Groups seven DatesDto entries, one per weekday from Monday to Sunday, each bound to a lowercase
 * day key.
 */
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Shop
{
    public class TimeTableDto
    {
        /// <summary>
        /// A day whose key is missing or null stays null here. That differs from a DatesDto whose
        /// IsEmpty is true, so callers check both.
        /// </summary>
        [JsonPropertyName("monday")]
        public DatesDto Monday { get; set; }

        [JsonPropertyName("tuesday")]
        public DatesDto Tuesday { get; set; }

        [JsonPropertyName("wednesday")]
        public DatesDto Wednesday { get; set; }

        [JsonPropertyName("thursday")]
        public DatesDto Thursday { get; set; }

        [JsonPropertyName("friday")]
        public DatesDto Friday { get; set; }

        [JsonPropertyName("saturday")]
        public DatesDto Saturday { get; set; }

        [JsonPropertyName("sunday")]
        public DatesDto Sunday { get; set; }
    }
}
