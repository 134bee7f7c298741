/*
 * Shows a Google map whose markers come from a bound list of pin view models, adding only the pins
 * inside the visible region. Setting MapPins saves the list and rebuilds all markers through
 * InitMap. After that, each time the camera stops moving, LoadPinsAsync drops markers outside the
 * new view and adds missing ones, using the saved _pins list and the zoom recorded on idle. Each
 * load cancels the previous one through _loadPinsCTS, so only the newest load keeps filling the
 * map. Clicking a marker zooms to it when the camera is far out, and only at closer zoom passes
 * the pin's tag to the bound Command.
 */
using PelvoLin.Core.ViewModels.Map;
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;
using PelvoLin.Core.Helpers;

namespace PelvoLin.UI.Pages.Controllers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapController
    {
        private IUserDialogs _userDialog;
        /// <summary>
        /// Zoom of the last idle camera. It stays 0 until the first CameraIdled, so until then
        /// every load counts as zoomed out and takes the quarter cut in LoadPinsAsync.
        /// </summary>
        private double _currentCameraZoom { get; set; }
        protected IUserDialogs UserDialog => _userDialog ?? (_userDialog = UserDialogs.Instance);

        #region properties
        /// <summary>
        /// The full list last handed to InitMap. Map_CameraIdled reloads from it, and while it is
        /// null, idle events load nothing.
        /// </summary>
        private List<PinItemViewModel> _pins { get; set; }
        /// <summary>
        /// LoadPinsAsync cancels and replaces this on each call, so a running load stops at its
        /// next pin once a newer load begins.
        /// </summary>
        private CancellationTokenSource _loadPinsCTS = new CancellationTokenSource();
        private CancellationTokenSource _initMapCTS = new CancellationTokenSource();
        /// <summary>
        /// At or below this zoom, LoadPinsAsync keeps only a quarter of the pins.
        /// </summary>
        private static double MaxZoom = 10;
        /// <summary>
        /// At or below this zoom, a pin click zooms in instead of running Command.
        /// </summary>
        private static double PinFocusMaxZoom = 12;

        private static double MaxZoomDistance = 3.5;

        /// <summary>
        /// Each new list replaces all markers through InitMap, which clears the map before loading.
        /// </summary>
        public static readonly BindableProperty MapPinsProperty =BindableProperty.Create("MapPins",typeof(List<PinItemViewModel>),typeof(MapController), default(List<PinItemViewModel>), BindingMode.OneWay,propertyChanged: (bindable, value, newValue) =>
        {
            ((MapController)bindable).InitMap(newValue as List<PinItemViewModel>);
        });

        public List<PinItemViewModel> MapPins
        {
            get => (List<PinItemViewModel>)GetValue(MapPinsProperty);
            set => SetValue(MapPinsProperty, value);
        }

        /// <summary>
        /// Executed with the clicked pin's Tag, which LoadPinsAsync sets to the view model's Id.
        /// </summary>
        public static readonly BindableProperty CommandProperty =BindableProperty.Create("Command",typeof(ICommand),typeof(AdvancedActionButton),default(ICommand),BindingMode.OneWay);

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>
        /// A non-null pin centers the camera on it with a 0.3 km radius, animated. Null leaves the
        /// camera alone.
        /// </summary>
        public static readonly BindableProperty FocusPinProperty =
            BindableProperty.Create("FocusPin", typeof(PinItemViewModel), typeof(AdvancedActionButton), default(PinItemViewModel), BindingMode.OneWay,propertyChanged: (bindable, value, newValue) =>
            {
                if (newValue is PinItemViewModel pin)
                {
                    var mapController = (MapController)bindable;
                    mapController.map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(pin.Lat, pin.Long), Distance.FromKilometers(0.3)),true);
                }
            });

        public PinItemViewModel FocusPin
        {
            get => (PinItemViewModel)GetValue(FocusPinProperty);
            set => SetValue(FocusPinProperty, value);
        }

        /// <summary>
        /// The int is cast directly to the map type enum, with 1 as the default. LoadPinsAsync also
        /// reapplies it whenever the map's type differs.
        /// </summary>
        public static readonly BindableProperty SelectedMapTypeProperty =
            BindableProperty.Create("SelectedMapType", typeof(int), typeof(AdvancedActionButton), 1, BindingMode.OneWay,propertyChanged: (bindable, value, newValue) =>
            {
                var mapController = (MapController)bindable;
                mapController.map.MapType = (Xamarin.Forms.GoogleMaps.MapType) newValue;
            });

        public int SelectedMapType
        {
            get => (int)GetValue(SelectedMapTypeProperty);
            set => SetValue(SelectedMapTypeProperty, value);
        }
        #endregion

        #region init
        public MapController()
        {
            InitializeComponent();

            // hide native zoom buttons (replaced by own)
            map.UiSettings.ZoomControlsEnabled = false;
			
            // check for location permission
            CheckForLocationPermissions();

            // add events
            map.PinClicked += MapOnPinClicked;
            // Camera idle is what loads pins after panning or zooming.
            map.CameraIdled += Map_CameraIdled;
        }

        /// <summary>
        /// Records the zoom first because LoadPinsAsync reads it for the quarter cut, then reloads
        /// the saved pins for the new visible region.
        /// </summary>
        private async void Map_CameraIdled(object sender, CameraIdledEventArgs e)
        {
            _currentCameraZoom = e.Position.Zoom;
            MapSpan span = map.VisibleRegion;
            if (span != null && _pins != null)
            {
                await LoadPinsAsync(_initMapCTS.Token, _pins, span);
            }
        }

        /// <summary>
        /// The token argument is replaced by a fresh one from _loadPinsCTS, so only a later
        /// LoadPinsAsync call cancels this one. With forceClear, every marker is removed. Otherwise
        /// only markers outside the view are removed, and markers already present by id are not
        /// added again.
        /// </summary>
        public async Task LoadPinsAsync(CancellationToken token, List<PinItemViewModel> pins, MapSpan visibleRegion, bool forceClear = false)
        {
            _loadPinsCTS.Cancel();
            _loadPinsCTS = new CancellationTokenSource();
            token = _loadPinsCTS.Token;

            try
            {
                // only load pins for relevant area
                var relevantPins = pins;
                // Take keeps list order. For example, 1000 pins at zoom 9 keep the first 250. With
                // fewer than 4 pins the count is 0 and nothing is added.
                if (_currentCameraZoom <= MaxZoom)
                {
                    // quarter the amount of pins loaded
                    relevantPins = relevantPins.Take(pins.Count / 4).ToList();
                }

                if (SelectedMapType != (int)map.MapType)
                {
                    map.MapType = (Xamarin.Forms.GoogleMaps.MapType)SelectedMapType;
                }

                // Bounds of the visible rectangle: southWest and northEast are the low and high
                // latitudes, and northWest and southEast are the low and high longitudes. For
                // example, center latitude 48 with a 0.2 degree span gives 47.9 to 48.1.
                double southWest = visibleRegion.Center.Latitude - visibleRegion.LatitudeDegrees / 2;
                double northEast = visibleRegion.Center.Latitude + visibleRegion.LatitudeDegrees / 2;
                double northWest = visibleRegion.Center.Longitude - visibleRegion.LongitudeDegrees / 2;
                double southEast = visibleRegion.Center.Longitude + visibleRegion.LongitudeDegrees / 2;

                // remove pins that are too far away
                if (!forceClear)
                {
                    // Materialized with ToList before removing, so map.Pins is not changed while
                    // the query is still reading it.
                    var tooFarPins = map.Pins.Where(p =>
                        p.Position.Latitude < southWest ||
                        p.Position.Latitude > northEast ||
                        p.Position.Longitude < northWest ||
                        p.Position.Longitude > southEast
                    ).ToList();

                    foreach (var pin in tooFarPins)
                    {
                        map.Pins.Remove(pin);
                    }
                }
                else
                {
                    map.Pins.Clear();
                }

                // Ids are compared as strings, so markers kept from earlier loads are skipped
                // below.
                List<string> existingPinIds = map.Pins.Select(p => p.Tag.ToString()).ToList();
                // Lazy: this filter runs during the foreach below, against ids captured before any
                // adds.
                var pinsInView = relevantPins.Where(x =>
                                                       x.Lat >= southWest &&
                                                       x.Lat <= northEast &&
                                                       x.Long >= northWest &&
                                                       x.Long <= southEast &&
                                                       !existingPinIds.Contains(x.Id.ToString())
                                                   );
                
                int iteration = 0;
                Stream stream = null;
                foreach (var pin in pinsInView)
                {
                    // Checked per pin, so a newer load stops this one between markers and keeps
                    // the markers added so far.
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    // Reset on each pass so a pin with no image does not reuse the previous pin's
                    // stream.
                    stream = null;
                    if (!String.IsNullOrWhiteSpace(pin.PinImage))
                    {
                        try
                        {
                            // A decode failure is swallowed, and the pin is added without a custom
                            // icon.
                            stream = await ImageConversionHelper.Base64ToStream(pin.PinImage);
                        }
                        catch(Exception e)
                        {
                            // do nothing
                        }
                    }
                    
                    map.Pins.Add(new Pin
                    {
                        Tag = pin.Id,
                        Label = string.Empty,
                        Position = new Position(pin.Lat, pin.Long),
                        Icon = stream != null ? BitmapDescriptorFactory.FromStream(stream) : null
                    });

                    // optimize performance
                    if (iteration++ > 100)
                    {
                        // The post-increment check passes when iteration is 101, so the loop
                        // pauses 100 ms after every 102 markers, then resets the counter.
                        await Task.Delay(100);
                        iteration = 0;
                    }
                }
            }
            catch (TaskCanceledException)
            {
            }
        }

        /// <summary>
        /// Runs from the MapPins property-changed callback. Pins are saved first, so a later camera
        /// idle can load them even when no visible region is known yet.
        /// </summary>
        public async void InitMap(List<PinItemViewModel> pins)
        {
            try
            {
                _initMapCTS.Cancel();
                _initMapCTS = new CancellationTokenSource();

                // save pins
                _pins = pins;

                // Without a visible region, nothing loads now, and the first CameraIdled loads
                // from _pins.
                if (map != null && map.VisibleRegion != null && pins != null)
                {
                    await LoadPinsAsync(_initMapCTS.Token, pins, map.VisibleRegion, true);
                }
            }
            catch (TaskCanceledException)
            {
            }
        }

        // location permissions
        private async void CheckForLocationPermissions()
        {
            // Waits 2 seconds before asking for location permission. It is started from the
            // constructor without being awaited.
            await Task.Delay(2000);

            var status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
            // The my-location layer is on only when permission is granted.
            map.MyLocationEnabled = status == PermissionStatus.Granted;
            
            if (status == PermissionStatus.Granted)
            {
                try
                {
                    var location = await Geolocation.GetLastKnownLocationAsync();
                    // If the last known location is null or the call throws, the catch leaves the
                    // camera where it was. Otherwise the camera centers on that location with a 1
                    // km radius.
                    map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(location.Latitude, location.Longitude), Xamarin.Forms.GoogleMaps.Distance.FromKilometers(1)), true);
                }
                catch (Exception e)
                {
                    // do nothing
                }
            }
        }
        #endregion

        #region event handlers
        private async void MapOnPinClicked(object sender, PinClickedEventArgs e)
        {
            // At zoom 12 or less, a click zooms to 17.5 on the pin. Because 17.5 is above 12, a
            // second click runs Command once the camera has idled at that zoom.
            if (_currentCameraZoom <= PinFocusMaxZoom)
            {
                var zoomLevel = 17.5;
                var cameraUpdate = CameraUpdateFactory.NewPositionZoom(
                    new Position(e.Pin.Position.Latitude, e.Pin.Position.Longitude), 
                    zoomLevel);

                await map.MoveCamera(cameraUpdate);   
            }
            else
            {
                Command?.Execute(e.Pin.Tag);
            }
        }
        #endregion
    }
}
