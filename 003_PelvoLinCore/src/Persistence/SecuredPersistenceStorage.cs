/*
 * IPersistenceStorage implementation over Plugin.SecureStorage, which stores only strings. Every
 * non-string value is written with invariant culture and parsed back, and a missing or unparsable
 * value falls back to the caller's default. Bools are stored as the int values 1 and 0.
 */
using System;
using System.Globalization;
using Plugin.SecureStorage;

namespace PelvoLin.Core.Persistence
{
    internal class SecuredPersistenceStorage : IPersistenceStorage
    {
        public string Get(string key, string defaultValue = null)
        {
            return CrossSecureStorage.Current.GetValue(key, defaultValue);
        }

        public int Get(string key, int defaultValue)
        {
            // A missing key gives null, which TryParse rejects, so defaultValue is returned. The
            // same holds for text that is not an integer.
            if (!int.TryParse(CrossSecureStorage.Current.GetValue(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out var res))
            {
                res = defaultValue;
            }
            return res;
        }

        public decimal Get(string key, decimal defaultValue)
        {
            if (!decimal.TryParse(CrossSecureStorage.Current.GetValue(key, null), NumberStyles.Number, CultureInfo.InvariantCulture, out var res))
            {
                res = defaultValue;
            }
            return res;
        }

        public bool Get(string key, bool defaultValue)
        {
            // The default is mapped to 1 or 0 so that a missing key returns the caller's bool. Any
            // stored value above zero reads as true, and a stored "true" does not parse as an int
            // and falls back to the default.
            return Get(key, defaultValue ? 1 : 0) > 0;
        }

        public void Save(string key, string value)
        {
            CrossSecureStorage.Current.SetValue(key, value);
        }

        public void Save(string key, int value)
        {
            CrossSecureStorage.Current.SetValue(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void Save(string key, decimal value)
        {
            CrossSecureStorage.Current.SetValue(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void Save(string key, bool value)
        {
            // true is written as "1" and false as "0", which the int overload of Get reads back.
            Save(key, value ? 1 : 0);
        }

        public void Clear(string key)
        {
            // Unlike writing a value, this removes the key, so later reads return their defaults.
            CrossSecureStorage.Current.DeleteKey(key);
        }

        public DateTime Get(string key, DateTime defaultValue)
        {
            // Values are read in the invariant format that Save writes. With DateTimeStyles.None
            // the result has Kind Unspecified.
            if (!DateTime.TryParse(CrossSecureStorage.Current.GetValue(key, null), CultureInfo.InvariantCulture, DateTimeStyles.None, out var res))
            {
                res = defaultValue;
            }
            return res;
        }

        public void Save(string key, DateTime value)
        {
            // The invariant general format keeps whole seconds only, so fractions of a second and
            // the Kind are not stored.
            CrossSecureStorage.Current.SetValue(key, value.ToString(CultureInfo.InvariantCulture));
        }
    }
}
