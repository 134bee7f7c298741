/*
 * Reads and writes values by PersistenceKeys. The Serialize and Deserialize pair stores whole
 * objects under a single key.
 */
using PelvoLin.Core.Persistence;

namespace PelvoLin.Core.Services.Interfaces
{
    public interface IPersistenceService
    {
        string GetValue(PersistenceKeys key, string defaultValue = null);
        T GetValue<T>(PersistenceKeys key, T defaultValue = default);
        void SetValue<T>(PersistenceKeys key, T value);
        void SerializeAndSetValue<T>(PersistenceKeys key, T value);
        T DeserializeAndGetValue<T>(PersistenceKeys key);
        void ClearValue(PersistenceKeys key);
    }
}
