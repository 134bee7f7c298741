/*
 * Describes a partner category with _en and _el names and an image, each under a prefixed JSON
 * key, and inherits the timestamps from BaseDto.
 */
using PelvoLin.Api.Dto.Shared;
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Teldadex
{
    public class PartnerCategoryDto : BaseDto
    {
        /// <summary>
        /// This hides BaseDto.Id with the same "id" key, so a BaseDto reference sees the base
        /// property instead.
        /// </summary>
        [JsonPropertyName("id")]
        public new int Id { get; set; }

        [JsonPropertyName("teldadexpartnercategoryname_en")]
        public string NameEn { get; set; }

        [JsonPropertyName("teldadexpartnercategoryname_el")]
        public string NameEl { get; set; }

        [JsonPropertyName("teldadexpartnercategoryimage")]
        public string Image { get; set; }
    }
}
