/*
 * Sign-in kinds: Normal for a password, three social providers, and None.
 */
namespace PelvoLin.Core.Data.Models
{
    public enum SocialMediaType
    {
        None,
        Normal,
        Facebook,
        Google,
        Apple
    }
}
