// Stand-in for Plugin.SecureStorage: string values kept in securestorage.json in the app's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Plugin.SecureStorage
{
    public class CrossSecureStorage
    {
        public static CrossSecureStorage Current { get; } = new CrossSecureStorage();

        private static string FilePath
        {
            get
            {
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "PelvoLin");
                return Path.Combine(folder, "securestorage.json");
            }
        }

        private static Dictionary<string, string> Read()
        {
            var path = FilePath;
            if (!File.Exists(path))
            {
                return new Dictionary<string, string>();
            }
            return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// The values go to the file as plain JSON text. The library keeps them in the platform's
        /// keychain or keystore instead.
        /// </summary>
        private static void Write(Dictionary<string, string> values)
        {
            var path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }

        public string GetValue(string key, string defaultValue = null)
        {
            lock (this)
            {
                return Read().TryGetValue(key, out var value) ? value : defaultValue;
            }
        }

        public bool SetValue(string key, string value)
        {
            lock (this)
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
                Write(values);
                return true;
            }
        }

        public bool DeleteKey(string key)
        {
            lock (this)
            {
                var values = Read();
                var removed = values.Remove(key);
                Write(values);
                return removed;
            }
        }
    }
}
