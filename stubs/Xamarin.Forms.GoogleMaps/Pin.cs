// Stand-in for Xamarin.Forms.GoogleMaps: a marker on the map and its icon.
using System.IO;

namespace Xamarin.Forms.GoogleMaps
{
    public enum PinType
    {
        Generic,
        Place
    }

    public class Pin
    {
        public string Label { get; set; }

        public string Address { get; set; }

        public Position Position { get; set; }

        public BitmapDescriptor Icon { get; set; }

        public object Tag { get; set; }

        public PinType Type { get; set; }
    }

    public sealed class BitmapDescriptor
    {
        internal BitmapDescriptor(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromStream(Stream stream)
        {
            return new BitmapDescriptor(stream);
        }
    }
}
