/*
 * Names of the values kept through PersistenceService, each turned into a storage key by
 * GetKeyName.
 */
namespace PelvoLin.Core.Persistence
{
    public enum PersistenceKeys
    {
        UserIdentity,
        Language,
        AppContent,
        SetLocalShopPinsLastUpdated
    }
}
