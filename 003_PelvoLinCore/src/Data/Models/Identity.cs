/*
 * Plain data holder for a user's access and refresh tokens, name, email, chosen language, user id
 * and status, and flags for social or Apple sign-in and completed disability information.
 */
using Xamarin.Forms;

namespace PelvoLin.Core.Data.Models
{
    public class Identity
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Email { get; set; }
        public bool HasCompletedDisabilityInformation { get; set; }
        public string SelectedLanguage { get; set; }
        public bool IsSocialMedia { get; set; }
        public string RealUserStatus { get; set; }
        public string UserId { get; set; }
        public bool IsAppleID { get; set; }
    }
}
