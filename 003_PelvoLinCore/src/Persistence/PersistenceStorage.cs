/*
 * IPersistenceStorage implementation over Xamarin.Essentials Preferences. Strings, ints, bools and
 * DateTimes go through the native Preferences overloads. Decimals are stored as invariant-culture
 * strings and parsed back.
 */
using System;
using System.Globalization;
using Xamarin.Essentials;

namespace PelvoLin.Core.Persistence
{
    internal class PersistenceStorage : IPersistenceStorage
    {
        /// <summary>
        /// The default is returned when the key has no stored value.
        /// </summary>
        public string Get(string key, string defaultValue = null)
        {
            return Preferences.Get(key, defaultValue);
        }

        public int Get(string key, int defaultValue)
        {
            return Preferences.Get(key, defaultValue);
        }

        public decimal Get(string key, decimal defaultValue)
        {
            // A missing key gives null and a malformed value fails to parse, so both fall back to
            // defaultValue. A saved 12.5m is stored as "12.5" and reads back as 12.5m whatever the
            // device culture.
            if (!decimal.TryParse(Preferences.Get(key, null), NumberStyles.Number, CultureInfo.InvariantCulture, out var res))
            {
                res = defaultValue;
            }
            return res;
        }

        public bool Get(string key, bool defaultValue)
        {
            return Preferences.Get(key, defaultValue);
        }
        
        public void Save(string key, string value)
        {
            Preferences.Set(key, value);
        }
        
        public void Save(string key, int value)
        {
            Preferences.Set(key, value);
        }
        
        public void Save(string key, decimal value)
        {
            // The invariant culture keeps a dot separator, so the parse in Get uses the same
            // format that was written.
            Preferences.Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void Save(string key, bool value)
        {
            Preferences.Set(key, value);
        }

        public void Clear(string key)
        {
            Preferences.Set(key, null);
        }

        public DateTime Get(string key, DateTime defaultValue) {
            return Preferences.Get(key, defaultValue);
        }

        public void Save(string key, DateTime value) {
            Preferences.Set(key, value);
        }
    }
}
