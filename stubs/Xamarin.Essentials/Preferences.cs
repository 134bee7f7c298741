// Stand-in for Xamarin.Essentials (storage): the app's data folder, and preferences kept in preferences.json there.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        /// <summary>
        /// This stub gives a PelvoLin folder under the host's local application data and creates it
        /// on every read. The library gives the app's own data folder.
        /// </summary>
        public static string AppDataDirectory
        {
            get
            {
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "PelvoLin");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }

    /// <summary>
    /// This stub keeps every value as text in one JSON file and parses it again on each Get. In
    /// this stub, Set("k", "abc") followed by Get("k", 0) returns 0. The library uses the
    /// platform's preference store.
    /// </summary>
    public static class Preferences
    {
        private static readonly object Sync = new object();

        private static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "preferences.json");

        private static Dictionary<string, string> Read()
        {
            var path = FilePath;
            if (!File.Exists(path))
            {
                return new Dictionary<string, string>();
            }
            return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>();
        }

        private static string GetText(string key)
        {
            lock (Sync)
            {
                return Read().TryGetValue(key, out var value) ? value : null;
            }
        }

        private static void SetText(string key, string value)
        {
            lock (Sync)
            {
                var values = Read();
                if (value == null)
                {
                    values.Remove(key);
                }
                else
                {
                    values[key] = value;
                }
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
            }
        }

        public static string Get(string key, string defaultValue)
        {
            return GetText(key) ?? defaultValue;
        }

        public static int Get(string key, int defaultValue)
        {
            return int.TryParse(GetText(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
        }

        public static bool Get(string key, bool defaultValue)
        {
            return bool.TryParse(GetText(key), out var value) ? value : defaultValue;
        }

        public static DateTime Get(string key, DateTime defaultValue)
        {
            return DateTime.TryParse(GetText(key), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var value) ? value : defaultValue;
        }

        public static void Set(string key, string value)
        {
            SetText(key, value);
        }

        public static void Set(string key, int value)
        {
            SetText(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void Set(string key, bool value)
        {
            SetText(key, value.ToString());
        }

        public static void Set(string key, DateTime value)
        {
            SetText(key, value.ToString("o", CultureInfo.InvariantCulture));
        }
    }
}
