/*
 * Holds the short form of a shop: _en and _el title, category and address, plus notes,
 * coordinates, image and full facility objects. It is the detail level between a map pin and the
 * full ShopDto.
 */
using PelvoLin.Api.Dto.Facilities;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Map
{
    public class ShopShortDetails
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("shoptitle_en")]
        public string ShopTitleEn { get; set; }

        [JsonPropertyName("shoptitle_el")]
        public string ShopTitleEl { get; set; }

        /// <summary>
        /// Category comes as flat _en and _el name strings here, not as the nested CategoryDto that
        /// ShopDto uses.
        /// </summary>
        [JsonPropertyName("category_en")]
        public string ShopCategoryEn { get; set; }

        [JsonPropertyName("notes")]
        public string Notes { get; set; }

        [JsonPropertyName("category_el")]
        public string ShopCategoryEl { get; set; }

        [JsonPropertyName("address_en")]
        public string AddressEn { get; set; }

        [JsonPropertyName("address_el")]
        public string AddressEl { get; set; }

        /// <summary>
        /// Latitude and longitude are strings, as in ShopPinDto, so callers parse them themselves.
        /// </summary>
        [JsonPropertyName("latitude")]
        public string Latitude { get; set; }

        [JsonPropertyName("longitude")]
        public string Longitude { get; set; }

        [JsonPropertyName("shopimage")]
        public string ShopImage { get; set; }

        /// <summary>
        /// Each facility is a full FacilityDto, so its names and image come back with the shop and
        /// need no second lookup.
        /// </summary>
        [JsonPropertyName("facilities")]
        public IEnumerable<FacilityDto> Facilities { get; set; }
    }
}
