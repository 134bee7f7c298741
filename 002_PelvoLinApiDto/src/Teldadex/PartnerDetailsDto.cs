/*
 * Holds the full view of a partner. It has _en and _el title, description and address, a nested
 * PartnerCategoryDto and CityDto, coordinates, contact details, a website, an image and a gallery.
 * It reuses TimeTableDto and GalleryDto from the shop DTOs, so opening hours and photos have the
 * same shape for partners and shops.
 */
using PelvoLin.Api.Dto.DissabilityInformation;
using PelvoLin.Api.Dto.Shop;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Teldadex
{
    public class PartnerDetailsDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("partnertitle_en")]
        public string PartnerTitleEn { get; set; }

        [JsonPropertyName("partnertitle_el")]
        public string PartnerTitleEl { get; set; }

        [JsonPropertyName("description_en")]
        public string DescriptionEn { get; set; }

        [JsonPropertyName("description_el")]
        public string DescriptionEl { get; set; }

        /// <summary>
        /// Category is a full PartnerCategoryDto object, while the short partner DTO carries only a
        /// category name and image string.
        /// </summary>
        [JsonPropertyName("category")]
        public PartnerCategoryDto Category { get; set; }

        [JsonPropertyName("address_en")]
        public string AddressEn { get; set; }

        [JsonPropertyName("address_el")]
        public string AddressEl { get; set; }

        [JsonPropertyName("city")]
        public CityDto City { get; set; }

        /// <summary>
        /// Coordinates are strings, so they need parsing before map use, as with the shop DTOs.
        /// </summary>
        [JsonPropertyName("latitude")]
        public string Latitude { get; set; }

        [JsonPropertyName("longitude")]
        public string Longitude { get; set; }

        [JsonPropertyName("phone")]
        public string Phone { get; set; }

        [JsonPropertyName("email")]
        public string Email { get; set; }

        [JsonPropertyName("notes")]
        public string Notes { get; set; }

        /// <summary>
        /// TimeTable uses the shop TimeTableDto, so each weekday is a DatesDto whose IsEmpty tells
        /// whether any hours are set.
        /// </summary>
        [JsonPropertyName("timetable")]
        public TimeTableDto TimeTable { get; set; }

        /// <summary>
        /// Image maps to the "teldadexpartnerimage" key, the same key that PartnerShortDetailsDto
        /// binds to PartnerImage.
        /// </summary>
        [JsonPropertyName("teldadexpartnerimage")]
        public string Image { get; set; }

        [JsonPropertyName("website")]
        public string Website { get; set; }

        /// <summary>
        /// Gallery stays null if the key is missing, so check it before enumerating.
        /// </summary>
        [JsonPropertyName("gallery")]
        public IEnumerable<GalleryDto> Gallery { get; set; }
    }
}
