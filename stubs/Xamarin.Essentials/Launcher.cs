// Stand-in for Xamarin.Essentials (launching): links, maps and calls are printed as what the phone would open.
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
    }

    public class FeatureNotSupportedException : Exception
    {
    }

    public static class Launcher
    {
        /// <summary>
        /// This stub gives true for any string that parses as an absolute URI. The library instead
        /// asks the platform whether some app can open it.
        /// </summary>
        public static Task<bool> CanOpenAsync(string uri)
        {
            return Task.FromResult(Uri.TryCreate(uri, UriKind.Absolute, out _));
        }

        public static Task OpenAsync(string uri)
        {
            Console.WriteLine($"[Launcher] {uri}");
            return Task.CompletedTask;
        }
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode = BrowserLaunchMode.SystemPreferred)
        {
            Console.WriteLine($"[Browser] {uri}");
            return Task.CompletedTask;
        }
    }

    public static class Map
    {
        public static Task OpenAsync(Location location, MapLaunchOptions options)
        {
            var lat = location.Latitude.ToString(CultureInfo.InvariantCulture);
            var lon = location.Longitude.ToString(CultureInfo.InvariantCulture);
            Console.WriteLine($"[Map] {lat},{lon} {options?.Name}");
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                throw new ArgumentNullException(nameof(number));
            }
            Console.WriteLine($"[Phone] {number}");
        }
    }
}
