/*
 * Generic get and set for PersistenceService. Each resolves the storage and key name for a
 * PersistenceKeys value, then dispatches on the runtime type to the matching typed overload of
 * IPersistenceStorage.
 */
using PelvoLin.Core.Persistence;
using System;

namespace PelvoLin.Core.Services
{
    internal partial class PersistenceService
    {
        /// <summary>
        /// Reads a value through the storage that holds the key, with the storage's own overload
        /// for the type.
        /// </summary>
        public T GetValue<T>(PersistenceKeys key, T defaultValue = default)
        {
            var storage = GetStorageByKey(key);
            var keyName = GetKeyName(key);
            // The type is taken from the default value: GetValue(key, 0) uses the int overload,
            // while a reference type's null default falls to the string branch. Only int, decimal,
            // bool, DateTime and string get through; any other type fails the string cast.
            object value = defaultValue switch
            {
                int i => storage.Get(keyName, i),
                decimal d => storage.Get(keyName, d),
                bool b => storage.Get(keyName, b),
                DateTime t => storage.Get(keyName, t),
                _ => storage.Get(keyName, (string)(object)defaultValue)
            };
            // Unboxes the stored value, or casts it, back to T.
            return (T)value;
        }

        public void SetValue<T>(PersistenceKeys key, T value)
        {
            var storage = GetStorageByKey(key);
            var keyName = GetKeyName(key);
            // A null value matches none of the typed cases and is saved as a null string.
            switch (value)
            {
                case int i: storage.Save(keyName, i); break;
                case decimal d: storage.Save(keyName, d); break;
                case bool b: storage.Save(keyName, b); break;
                case DateTime t: storage.Save(keyName, t); break;
                default: storage.Save(keyName, (string)(object)value); break;
            }
        }
    }
}
