/*
 * Body of POST /shops/report, a call that carries the bearer header. Its four fields match the
 * four arguments of IDataService.ReportShop.
 */
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Shop
{
    public class ReportProblemDto
    {
        [JsonPropertyName("shop_id")]
        public int ShopId { get; set; }

        [JsonPropertyName("shop_name")]
        public string ShopName { get; set; }

        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("message")]
        public string Message { get; set; }
    }
}
