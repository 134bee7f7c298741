using PelvoLin.Api.Dto.Map;
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.AppContent
{
    /// <summary>
    /// Envelope of the app content call: besides the data it names the shop pin updated last.
    /// </summary>
    public class AppConentResponseModel<T>
    {
        [JsonPropertyName("data")]
        public T Data { get; set; }

        [JsonPropertyName("errorMessage")]
        public string ErrorMessage { get; set; }

        [JsonPropertyName("shop_last_updated")]
        public ShopPinDto ShopLastUpdated { get; set; }
    }
}
