/*
 * Pairs a shop id with buywayshop, which is a string here while ShopPinDto types the same key as
 * bool.
 */
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Map
{
    public class GetShopDetailsDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("buywayshop")]
        public string BuyWayShop { get; set; }
    }
}
