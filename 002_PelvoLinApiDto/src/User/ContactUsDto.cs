/*
 * Body of POST /user/contact-us. IDataService.ContactUs takes only subject and message, so name,
 * surname and email are not among its parameters.
 */
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.User
{
    public class ContactUsDto
    {
        [JsonPropertyName("subject")]
        public string Subject { get; set; }

        [JsonPropertyName("message")]
        public string Message { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("surname")]
        public string Surname { get; set; }

        [JsonPropertyName("email")]
        public string Email { get; set; }
    }
}
