/*
 * Typed storage by string key. For each of string, int, decimal, bool and DateTime there is one
 * Get taking a default and one Save, plus Clear for a key.
 */
using System;

namespace PelvoLin.Core.Persistence
{
    internal interface IPersistenceStorage
    {
        /// <summary>
        /// Only the string overload has an optional default, and GetValue falls back to it for any
        /// type it does not match.
        /// </summary>
        string Get(string key, string defaultValue = null);
        int Get(string key, int defaultValue);
        decimal Get(string key, decimal defaultValue);
        bool Get(string key, bool defaultValue);
        DateTime Get(string key, DateTime defaultValue);
        void Save(string key, string value);
        void Save(string key, int value);
        void Save(string key, decimal value);
        void Save(string key, bool value);
        void Save(string key, DateTime value);
        void Clear(string key);
    }
}
