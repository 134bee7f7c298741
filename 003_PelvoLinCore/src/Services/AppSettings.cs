using System.IO;
using Xamarin.Essentials;

namespace PelvoLin.Core.Services
{
    public static class AppSettings
    {
        /// <summary>
        /// The local SQLite file with the cached shop and parking pins.
        /// </summary>
        public static string DatabasePath => Path.Combine(FileSystem.AppDataDirectory, "pelvolin.db3");
    }
}
