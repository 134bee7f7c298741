namespace PelvoLin.Core.Enums
{
    /// <summary>
    /// The user's AbleCard state. Null is "not known yet", distinct from None ("no application").
    /// </summary>
    public enum AbleCardStatus
    {
        Null,
        None,
        InProgress,
        Completed
    }
}
