/*
 * Describes one facility with an image and _en and _el names, adding them to the id and timestamps
 * from BaseDto.
 */
using PelvoLin.Api.Dto.Shared;
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Facilities
{
    public class FacilityDto : BaseDto
    {
        [JsonPropertyName("facilityimage")]
        public string FacilityImage { get; set; }

        [JsonPropertyName("facilityname_en")]
        public string FacilityName_En { get; set; }

        [JsonPropertyName("facilityname_el")]
        public string FacilityName_El { get; set; }
    }
}
