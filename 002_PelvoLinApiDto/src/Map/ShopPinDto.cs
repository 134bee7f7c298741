/*
 * Holds the data for one map pin: its location, images, _en and _el title and address, category id
 * and facility ids. The flags and timestamps are also bound to their snake_case JSON keys.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Map
{
    public class ShopPinDto
    {
        /// <summary>
        /// Id is a string here, while the other shop DTOs use an int for the same "id" key.
        /// </summary>
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("categoryimage")]
        public string CategoryImage { get; set; }

        /// <summary>
        /// Coordinates are kept as strings and must be parsed before any numeric or map use.
        /// </summary>
        [JsonPropertyName("latitude")]
        public string Latitude { get; set; }

        [JsonPropertyName("longitude")]
        public string Longitude { get; set; }

        [JsonPropertyName("pinimage")]
        public string PinImage { get; set; }

        [JsonPropertyName("shoptitle_en")]
        public string ShopTitleEn { get; set; }

        [JsonPropertyName("shoptitle_el")]
        public string ShopTitleEl { get; set; }

        [JsonPropertyName("address_en")]
        public string AddressEn { get; set; }

        [JsonPropertyName("address_el")]
        public string AddressEl { get; set; }

        [JsonPropertyName("category_id")]
        public int CategoryId { get; set; }

        /// <summary>
        /// Facilities are bare int ids, unlike ShopShortDetails and ShopDto, which carry full
        /// FacilityDto objects.
        /// </summary>
        [JsonPropertyName("facilities")]
        public IEnumerable<int> Facilities { get; set; }

        /// <summary>
        /// UpdatedAt is a non-nullable DateTime, so a JSON null here fails deserialization and a
        /// missing key leaves DateTime.MinValue.
        /// </summary>
        [JsonPropertyName("updated_at")]
        public DateTime UpdatedAt { get; set; }

        [JsonPropertyName("buywayshop")]
        public bool BuyWayShop { get; set; }
    }
}
