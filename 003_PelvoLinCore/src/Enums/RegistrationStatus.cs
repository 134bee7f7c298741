namespace PelvoLin.Core.Enums
{
    /// <summary>
    /// How an e-mail is known to the server: unknown, registered through a social provider, or
    /// registered with a password.
    /// </summary>
    public enum RegistrationStatus
    {
        NotRegistered,
        RegisteredAsSocialMedia,
        ExistingSimpleRegistration
    }
}
