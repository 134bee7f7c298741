/*
 * Describes a disability entry with _en and _el titles and a logo, and inherits the timestamps
 * from BaseDto.
 */
using PelvoLin.Api.Dto.Shared;
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.DissabilityInformation
{
    public class DisabilityDto : BaseDto
    {
        /// <summary>
        /// The new keyword hides BaseDto.Id, so code that holds this object as a BaseDto reads the
        /// base Id, not this one.
        /// </summary>
        [JsonPropertyName("id")]
        public new int Id { get; set; }

        [JsonPropertyName("title_en")]
        public string TitleEn { get; set; }

        [JsonPropertyName("title_el")]
        public string TitleEl { get; set; }

        [JsonPropertyName("logo")]
        public string Logo { get; set; }
    }
}
