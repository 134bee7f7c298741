/*
 * The static text pages from GET /app-content, each in English and Greek. They arrive as the Data
 * of AppConentResponseModel rather than CommonResponseModel.
 */
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.AppContent
{
    public class AppContentDto
    {
        [JsonPropertyName("aboutus_en")]
        public string AboutUsEn { get; set; }

        [JsonPropertyName("aboutus_el")]
        public string AboutUsEl { get; set; }

        /// <summary>
        /// The JSON names terms_en and terms_el map to the longer TermsAndConditions property
        /// names.
        /// </summary>
        [JsonPropertyName("terms_en")]
        public string TermsAndConditionsEn { get; set; }

        [JsonPropertyName("terms_el")]
        public string TermsAndConditionsEl { get; set; }

        [JsonPropertyName("dataprocessing_en")]
        public string DataProcessingEn { get; set; }

        [JsonPropertyName("dataprocessing_el")]
        public string DataProcessingEl { get; set; }
    }
}
