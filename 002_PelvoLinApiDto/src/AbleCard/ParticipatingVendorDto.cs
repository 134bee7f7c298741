/*
 * One vendor from GET /ablecard/vendors, with English and Greek text fields side by side. Each
 * property's JSON name comes from its JsonPropertyName attribute, so renaming a C# property does
 * not change the format that is sent or received.
 */
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.AbleCard
{
    public class ParticipatingVendorDto
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("vendor_photo")]
        public string VendorPhoto { get; set; }

        [JsonPropertyName("description_en")]
        public string DescriptionEn { get; set; }

        [JsonPropertyName("description_el")]
        public string DescritpionEl { get; set; }

        /// <summary>
        /// Comma-separated offers.
        /// </summary>
        [JsonPropertyName("discounts")]
        public string Discounts { get; set; }

        /// <summary>
        /// Greek counterpart of Discounts, carried in the same way under discounts_el.
        /// </summary>
        [JsonPropertyName("discounts_el")]
        public string Discounts_el { get; set; }

        /// <summary>
        /// A missing city_id or category_id leaves the int at 0, not null.
        /// </summary>
        [JsonPropertyName("city_id")]
        public int CityId { get; set; }

        [JsonPropertyName("category_id")]
        public int CategoryId { get; set; }

        /// <summary>
        /// The JSON field buywayshop binds to IsBuyWayShop; a vendor without the field reads as
        /// false.
        /// </summary>
        [JsonPropertyName("buywayshop")]
        public bool IsBuyWayShop { get; set; }
    }
}
