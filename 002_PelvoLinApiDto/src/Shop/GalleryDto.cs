/*
 * Adds one gallery photo string to the id and timestamps inherited from BaseDto.
 */
using PelvoLin.Api.Dto.Shared;
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Shop
{
    public class GalleryDto : BaseDto
    {
        [JsonPropertyName("galleryphoto")]
        public string GalleryPhoto { get; set; }
    }
}
