// Stand-in for Xamarin.Forms.GoogleMaps: the camera (where the map looks and how close) and the moves that change it.
using System;
using System.Globalization;

namespace Xamarin.Forms.GoogleMaps
{
    public class CameraPosition
    {
        public CameraPosition(Position target, double zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        public Position Target { get; }

        public double Zoom { get; }
    }

    // A camera move: to a position (keeping the zoom when none is given) or to a region.
    [TypeConverter(typeof(CameraUpdateConverter))]
    public class CameraUpdate
    {
        internal CameraUpdate(Position position, double? zoom)
        {
            Position = position;
            Zoom = zoom;
        }

        internal CameraUpdate(MapSpan region)
        {
            Position = region.Center;
            Region = region;
        }

        internal Position Position { get; }

        internal double? Zoom { get; }

        internal MapSpan Region { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewPosition(Position position)
        {
            return new CameraUpdate(position, null);
        }

        public static CameraUpdate NewPositionZoom(Position position, double zoom)
        {
            return new CameraUpdate(position, zoom);
        }
    }

    // XAML text "latitude, longitude" or "latitude, longitude, zoom".
    public class CameraUpdateConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            var parts = (value ?? string.Empty).Split(',');
            if (parts.Length != 2 && parts.Length != 3)
            {
                throw new InvalidOperationException("Cannot convert \"" + value + "\" into a CameraUpdate");
            }
            var position = new Position(
                double.Parse(parts[0].Trim(), CultureInfo.InvariantCulture),
                double.Parse(parts[1].Trim(), CultureInfo.InvariantCulture));
            if (parts.Length == 3)
            {
                return CameraUpdateFactory.NewPositionZoom(position, double.Parse(parts[2].Trim(), CultureInfo.InvariantCulture));
            }
            return CameraUpdateFactory.NewPosition(position);
        }
    }
}
