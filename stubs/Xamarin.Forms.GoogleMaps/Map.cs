// Stand-in for Xamarin.Forms.GoogleMaps: a map view that holds its pins, type and camera, and raises tap and camera events.
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Forms.GoogleMaps
{
    public enum MapType
    {
        Street = 0,
        Satellite = 1,
        Hybrid = 2,
        Terrain = 3,
        None = 4
    }

    public class UiSettings
    {
        public bool ZoomControlsEnabled { get; set; } = true;
    }

    public class PinClickedEventArgs : EventArgs
    {
        public PinClickedEventArgs(Pin pin)
        {
            Pin = pin;
        }

        public Pin Pin { get; }

        public bool Handled { get; set; }
    }

    public class CameraIdledEventArgs : EventArgs
    {
        public CameraIdledEventArgs(CameraPosition position)
        {
            Position = position;
        }

        public CameraPosition Position { get; }
    }

    public class Map : View
    {
        // Zoom of a new map, and the screen size (dp) used to turn a zoom into a visible region.
        private const double StartZoom = 2;
        private const double ScreenWidth = 360;
        private const double ScreenHeight = 640;

        public static readonly BindableProperty MapTypeProperty =
            BindableProperty.Create(nameof(MapType), typeof(MapType), typeof(Map), MapType.Street,
                propertyChanged: (bindable, oldValue, newValue) => Console.WriteLine("[Map] Map type: " + newValue));

        public static readonly BindableProperty MyLocationEnabledProperty =
            BindableProperty.Create(nameof(MyLocationEnabled), typeof(bool), typeof(Map), false);

        public static readonly BindableProperty InitialCameraUpdateProperty =
            BindableProperty.Create(nameof(InitialCameraUpdate), typeof(CameraUpdate), typeof(Map), default(CameraUpdate),
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    if (newValue is CameraUpdate update)
                    {
                        ((Map)bindable).Apply(update);
                    }
                });

        public Map()
        {
            Pins = new ObservableCollection<Pin>();
            UiSettings = new UiSettings();
            CameraPosition = new CameraPosition(new Position(0, 0), StartZoom);
        }

        public event EventHandler<PinClickedEventArgs> PinClicked;

        public event EventHandler<CameraIdledEventArgs> CameraIdled;

        public ObservableCollection<Pin> Pins { get; }

        public UiSettings UiSettings { get; }

        public CameraPosition CameraPosition { get; private set; }

        // Null until the camera has been placed once.
        public MapSpan VisibleRegion { get; private set; }

        public MapType MapType
        {
            get => (MapType)GetValue(MapTypeProperty);
            set => SetValue(MapTypeProperty, value);
        }

        public bool MyLocationEnabled
        {
            get => (bool)GetValue(MyLocationEnabledProperty);
            set => SetValue(MyLocationEnabledProperty, value);
        }

        [TypeConverter(typeof(CameraUpdateConverter))]
        public CameraUpdate InitialCameraUpdate
        {
            get => (CameraUpdate)GetValue(InitialCameraUpdateProperty);
            set => SetValue(InitialCameraUpdateProperty, value);
        }

        public Task MoveCamera(CameraUpdate cameraUpdate)
        {
            // Here the camera changes at once and CameraIdled fires synchronously before the
            // completed task returns; the library's map moves through the native view and raises
            // CameraIdled later, when the camera settles.
            Apply(cameraUpdate);
            CameraIdled?.Invoke(this, new CameraIdledEventArgs(CameraPosition));
            return Task.CompletedTask;
        }

        public void MoveToRegion(MapSpan mapSpan, bool animate = true)
        {
            // The animate argument is ignored in this stub, while the library animates the move
            // when it is true.
            MoveCamera(new CameraUpdate(mapSpan));
        }

        // Called by the phone host when the user taps a pin; returns whether a handler marked it handled.
        public bool SendPinClicked(Pin pin)
        {
            var args = new PinClickedEventArgs(pin);
            PinClicked?.Invoke(this, args);
            return args.Handled;
        }

        private void Apply(CameraUpdate update)
        {
            if (update.Region != null)
            {
                var region = update.Region;
                var zoom = Math.Log(360 * ScreenWidth / (256 * region.LongitudeDegrees), 2);
                CameraPosition = new CameraPosition(region.Center, zoom);
                VisibleRegion = region;
            }
            else
            {
                var zoom = update.Zoom ?? CameraPosition.Zoom;
                // The visible region comes from a fixed 360×640 dp screen, not from the native
                // view's projection as in the library.
                var longitudeDegrees = 360 * ScreenWidth / (256 * Math.Pow(2, zoom));
                var latitudeDegrees = longitudeDegrees * ScreenHeight / ScreenWidth * Math.Cos(update.Position.Latitude * Math.PI / 180);
                CameraPosition = new CameraPosition(update.Position, zoom);
                VisibleRegion = new MapSpan(update.Position, latitudeDegrees, longitudeDegrees);
            }
            Console.WriteLine("[Map] Camera: " + CameraPosition.Target + " zoom " + CameraPosition.Zoom.ToString("0.#", CultureInfo.InvariantCulture));
        }
    }
}
