// Stand-in for Xamarin.Essentials (device): network state, location and display of the host's phone.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        None,
        Internet
    }

    public static class Connectivity
    {
        // HOOK: true when the phone has no network.
        public static bool Offline { get; set; }

        public static NetworkAccess NetworkAccess => Offline ? NetworkAccess.None : NetworkAccess.Internet;
    }

    public class Location
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public static class Geolocation
    {
        // HOOK: where the phone is (location services on, a last fix in central Nicosia); null means no fix.
        public static Location HostLocation { get; set; } = new Location { Latitude = 35.1725, Longitude = 33.3617 };

        public static Task<Location> GetLastKnownLocationAsync()
        {
            return Task.FromResult(HostLocation);
        }
    }

    public enum PermissionStatus
    {
        Denied,
        Granted
    }

    public static class Permissions
    {
        public abstract class BasePermission
        {
        }

        public class LocationWhenInUse : BasePermission
        {
        }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new()
        {
            return Task.FromResult(PermissionStatus.Granted);
        }

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new()
        {
            return Task.FromResult(PermissionStatus.Granted);
        }
    }

    public struct DisplayInfo
    {
        public DisplayInfo(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; }
        public double Height { get; }
    }

    public static class DeviceDisplay
    {
        // A 360x640 phone at density 2, in pixels.
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(720, 1280);
    }
}
