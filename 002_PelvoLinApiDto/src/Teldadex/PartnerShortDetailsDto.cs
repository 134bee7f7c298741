/*
 * Holds a partner list entry: id, _en and _el name and description, and the category name and
 * image as flat strings.
 */
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Teldadex
{
    public class PartnerShortDetailsDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("teldadexcategoryimage")]
        public string CategoryImage { get; set; }

        [JsonPropertyName("partnertitle_en")]
        public string PartnerNameEn { get; set; }

        [JsonPropertyName("partnertitle_el")]
        public string PartnerNameEl { get; set; }

        [JsonPropertyName("description_en")]
        public string DescriptionEn { get; set; }

        [JsonPropertyName("description_el")]
        public string DescriptionEl { get; set; }

        /// <summary>
        /// The category arrives as one name string under "teldadexcategory", not as a
        /// PartnerCategoryDto object.
        /// </summary>
        [JsonPropertyName("teldadexcategory")]
        public string CategoryName { get; set; }

        [JsonPropertyName("teldadexpartnerimage")]
        public string PartnerImage { get; set; }
    }
}
