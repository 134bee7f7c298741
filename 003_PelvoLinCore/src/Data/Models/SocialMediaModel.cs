/*
 * Profile fields taken from a social sign-in, with a validity flag and a type that defaults to
 * SocialMediaType.Normal.
 */
namespace PelvoLin.Core.Data.Models
{
    public class SocialMediaModel
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public bool IsValid { get; set; }
        public SocialMediaType SocialMediaType { get; set; } = SocialMediaType.Normal;
    }
}
