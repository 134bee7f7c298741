/*
 * Routes keyed values to one of two storages under a string name chosen per key. The user identity
 * goes to a secured storage and every other key to plain storage. SerializeAndSetValue and
 * DeserializeAndGetValue convert with System.Text.Json around Save and Get, and ClearValue removes
 * the named entry.
 */
using PelvoLin.Core.Persistence;
using PelvoLin.Core.Services.Interfaces;
using System;
using System.Text.Json;

namespace PelvoLin.Core.Services
{
    internal partial class PersistenceService : IPersistenceService
    {
        private readonly IPersistenceStorage _securedStorage;
        private readonly IPersistenceStorage _storage;

        public PersistenceService()
        {
            _securedStorage = new SecuredPersistenceStorage();
            _storage = new Persistence.PersistenceStorage();
        }

        public string GetValue(PersistenceKeys key, string defaultValue = null)
        {
            return GetValue<string>(key, defaultValue);
        }

        public void SerializeAndSetValue<T>(PersistenceKeys key, T value)
        {
            var storage = GetStorageByKey(key);
            var keyName = GetKeyName(key);
            string obj = JsonSerializer.Serialize(value);
            storage.Save(keyName, obj);
        }

        public T DeserializeAndGetValue<T>(PersistenceKeys key)
        {
            var storage = GetStorageByKey(key);
            var keyName = GetKeyName(key);
            // Deserialize throws if the stored text is null, empty or not valid JSON for T, and
            // the caller has to handle that.
            return JsonSerializer.Deserialize<T>(storage.Get(keyName));
        }

        public void ClearValue(PersistenceKeys key)
        {
            var storage = GetStorageByKey(key);
            var keyName = GetKeyName(key);
            storage.Clear(keyName);
        }

        /// <summary>
        /// These strings are the stored entry names, so changing one orphans values already saved
        /// under it. A key outside the four listed throws ArgumentOutOfRangeException.
        /// </summary>
        private string GetKeyName(PersistenceKeys key)
        {
            switch (key)
            {
                case PersistenceKeys.UserIdentity:
                    return nameof(PersistenceKeys.UserIdentity);
                case PersistenceKeys.Language:
                    return "Lanugage";
                case PersistenceKeys.AppContent:
                    return nameof(PersistenceKeys.AppContent);
                case PersistenceKeys.SetLocalShopPinsLastUpdated:
                    return nameof(PersistenceKeys.SetLocalShopPinsLastUpdated);
                default:
                    throw new ArgumentOutOfRangeException(nameof(key), key, null);
            }
        }

        private IPersistenceStorage GetStorageByKey(PersistenceKeys key)
        {
            return key == PersistenceKeys.UserIdentity ? _securedStorage : _storage;
        }
    }
}
