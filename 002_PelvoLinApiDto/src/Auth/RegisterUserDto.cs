/*
 * Body of POST /auth/register, which answers with a DataTokenDto. The form values and the social
 * provider name are sent as snake-case JSON fields, confirm_password included.
 */
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.Auth
{
    public class RegisterUserDto
    {
        /// <summary>
        /// Copies the six arguments in order. There is no parameterless constructor, so every
        /// instance is built with all six values given, even when socialMedia is empty.
        /// </summary>
        public RegisterUserDto(string name, string surname, string email, string password, string confirmPassword, string socialMedia)
        {
            Name = name;
            Surname = surname;
            Email = email;
            Password = password;
            ConfirmPassword = confirmPassword;
            SocialMedia = socialMedia;
        }

        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("surname")]
        public string Surname { get; set; }

        [JsonPropertyName("email")]
        public string Email { get; set; }

        [JsonPropertyName("password")]
        public string Password { get; set; }

        [JsonPropertyName("confirm_password")]
        public string ConfirmPassword { get; set; }

        [JsonPropertyName("socialmedia")]
        public string SocialMedia { get; set; }
    }
}
