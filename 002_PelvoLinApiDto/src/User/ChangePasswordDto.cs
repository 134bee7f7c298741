/*
 * Carries the current password, the new password and its confirmation under their snake_case JSON
 * keys.
 */
using System.Text.Json.Serialization;

namespace PelvoLin.Api.Dto.User
{
    public class ChangePasswordDto
    {
        [JsonPropertyName("current_password")]
        public string CurrentPassword { get; set; }

        [JsonPropertyName("new_password")]
        public string NewPassword { get; set; }

        [JsonPropertyName("new_confirm_password")]
        public string ConfirmPassword { get; set; }
    }
}
