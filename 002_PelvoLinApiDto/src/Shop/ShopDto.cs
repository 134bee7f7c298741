/*
 * Holds the full view of a shop. It nests a vendor, a CategoryDto, a CityDto and a TimeTableDto,
 * and carries lists of FacilityDto and GalleryDto. The _en and _el text fields, contact details
 * and images are plain strings. Compared with ShopShortDetails, the category and city come as
 * objects instead of name strings.
 */
using PelvoLin.Api.Dto.Category;
using PelvoLin.Api.Dto.DissabilityInformation;
using PelvoLin.Api.Dto.Facilities;
using PelvoLin.Api.Dto.Shared;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Shop
{
    public class ShopDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("vendor")]
        public VendorDto Vendor { get; set; }

        [JsonPropertyName("shoptitle_en")]
        public string ShopTitle_En { get; set; }

        [JsonPropertyName("shoptitle_el")]
        public string ShopTitle_El { get; set; }
        
        /// <summary>
        /// Category is a nested CategoryDto, so the _en and _el names are read through it, not from
        /// flat fields.
        /// </summary>
        [JsonPropertyName("category")]
        public CategoryDto Category { get; set; }

        [JsonPropertyName("address_en")]
        public string AddressEn { get; set; }

        [JsonPropertyName("address_el")]
        public string AddressEl { get; set; }

        [JsonPropertyName("description_en")]
        public string DescriptionEn { get; set; }

        [JsonPropertyName("description_el")]
        public string DescriptionEl { get; set; }

        /// <summary>
        /// City is a nested CityDto with its own id and _en and _el names.
        /// </summary>
        [JsonPropertyName("city")]
        public CityDto City { get; set; }

        /// <summary>
        /// Coordinates stay as strings, as in the pin and short shop DTOs.
        /// </summary>
        [JsonPropertyName("latitude")]
        public string Latitute { get; set; }

        [JsonPropertyName("longitude")]
        public string Longitude { get; set; }

        [JsonPropertyName("phone")]
        public string Phone { get; set; }

        [JsonPropertyName("email")]
        public string Email { get; set; }

        [JsonPropertyName("notes")]
        public string Notes { get; set; }

        /// <summary>
        /// The timetable holds one DatesDto per weekday, and any day can be null or empty.
        /// </summary>
        [JsonPropertyName("timetable")]
        public TimeTableDto TimeTable { get; set; }

        [JsonPropertyName("shopimage")]
        public string ShopImage { get; set; }

        [JsonPropertyName("pinimage")]
        public string Pinimage { get; set; }

        /// <summary>
        /// Facilities and Gallery stay null when their keys are missing, so enumerating them needs
        /// a null check.
        /// </summary>
        [JsonPropertyName("facilities")]
        public IEnumerable<FacilityDto> Facilities { get; set; }

        [JsonPropertyName("gallery")]
        public IEnumerable<GalleryDto> Gallery { get; set; }

        /// <summary>
        /// BuyWayShop is a bool here, as in ShopPinDto, while GetShopDetailsDto sends it as a
        /// string.
        /// </summary>
        [JsonPropertyName("buywayshop")]
        public bool BuyWayShop { get; set; }
    }
}
