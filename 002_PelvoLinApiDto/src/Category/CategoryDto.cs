/*
 * Describes a shop category with _en and _el names and an image, on top of the id and timestamps
 * inherited from BaseDto.
 */
using PelvoLin.Api.Dto.Shared;
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Category
{
    public class CategoryDto : BaseDto
    {
        [JsonPropertyName("shopcategoryname_en")]
        public string ShopCategoryNameEn { get; set; }

        [JsonPropertyName("shopcategoryname_el")]
        public string ShopCategoryNameEl { get; set; }

        [JsonPropertyName("categoryimage")]
        public string CategoryImage { get; set; }
    }
}
