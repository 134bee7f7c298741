/*
 * Drives a map screen that shows shop and parking pins, a filter panel, an info window for one pin
 * and a map-layer picker. The constructor wires every command and starts LoadPins, which syncs
 * pins from the server when needed, refreshes parking sensors, then reads the pins that match the
 * current filters from the local database. The filter panel works in two steps: opening it loads
 * facilities and categories once and snapshots the current selection, and closing it either
 * restores that snapshot (CloseWithoutSave) or reloads pins with the new selection (ShowResult).
 * Tapping a pin fills InfoWindowViewModel, either from local sensor-parking data or from a
 * short-details call to the server. The search box hands the current filters and keyword to an
 * autocomplete page and takes back its pins and chosen result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using PelvoLin.Api.Dto.Category;
using PelvoLin.Api.Dto.Facilities;
using PelvoLin.Api.Dto.Map;
using PelvoLin.Core.Assets;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Helpers;
using PelvoLin.Core.Resources;
using PelvoLin.Core.ViewModels.Common;
using PelvoLin.Core.ViewModels.Map;
using PelvoLin.Core.ViewModels.Shared;
using Acr.UserDialogs;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Location = Xamarin.Essentials.Location;

namespace PelvoLin.Core.ViewModels
{
    public class MapViewModel : BaseViewModel
    {
        private bool _showFilters;
        /// <summary>
        /// Live Buyway filter flag bound to the panel; _selectedOnlyBuyway below holds its value
        /// from the moment the panel was last toggled, so a cancel can put it back.
        /// </summary>
        private bool _onlyBuyway;
        private bool _selectedOnlyBuyway;
        private bool _isInfoWindowVisible = false;
        private bool _showBanner = true;

        private PinInfoWindowViewModel _infoWindowViewModel = new PinInfoWindowViewModel();

        private IMvxCommand _goShowFilters;
        private IMvxCommand _closeWithoutSave;
        private IMvxCommand _clearAll;

        private IMvxCommand _showResult;
        private IMvxCommand _showInfoWindow;

        private IMvxCommand _goOpenGoogleMaps;

        private IMvxCommand _goOpenDetails;
        private IMvxCommand _focusedCommand;
        private bool _focusSearch;
        private IMvxCommand _refreshCurrentInfoWindowDetails;


        private PinItemViewModel _selectedSearchResult;
        private IMvxCommand _closeBanner;
        /// <summary>
        /// Starts true so the busy indicator is up before the first LoadPins call finishes and sets
        /// it false.
        /// </summary>
        private bool _showBusy = true;


        private IMvxCommand _goShowMapLayers;
        private IMvxCommand _goToCurrentLocation;
        private IMvxCommand _selectDefaultMapType;

        private bool _showMapLayers = false;
        private IMvxCommand _selectTerrainMapType;
        private IMvxCommand _selectSatelliteMapType;

        private IEnumerable<PinItemViewModel> _searchPins;
        private IEnumerable<PinItemViewModel> _pins;
        private string _keyword;

        /// <summary>
        /// Stored as the int value of a MapType; GoSelectMapType is what writes it.
        /// </summary>
        private int _selectedMapType = 1;

        /// <summary>
        /// Snapshot lists filled by HandleFilterVisibility and read back by
        /// HandleCloseWithoutChanges; they hold ids, including the All entry's id 0 when that entry
        /// was selected.
        /// </summary>
        private List<int?> _selectedFacilityIdList = new List<int?>();
        private List<int?> _selectedCategoryList = new List<int?>();
        /// <summary>
        /// Both lists start with two default items so the bindings have something to show;
        /// HandleFilterVisibility replaces a list only while it has no item with Id greater than 0.
        /// </summary>
        private ObservableCollection<CommonSelectableListItemViewModel> _categories = new ObservableCollection<CommonSelectableListItemViewModel>() {new CommonSelectableListItemViewModel(), new CommonSelectableListItemViewModel()};
        private ObservableCollection<CommonSelectableListItemViewModel> _facilityItems = new ObservableCollection<CommonSelectableListItemViewModel>() {new CommonSelectableListItemViewModel(), new CommonSelectableListItemViewModel()};

        public bool ShowFilters
        {
            get => _showFilters;
            set
            {
                if (_showFilters == value) return;
                _showFilters = value;
                RaisePropertyChanged(() => ShowFilters);
            }
        }

        public bool OnlyBuyway
        {
            get => _onlyBuyway;
            set
            {
                if (_onlyBuyway == value) return;
                _onlyBuyway = value;
                // The count and flag are derived from this value, so their notifications are
                // raised here too.
                RaisePropertyChanged(() => SelectedFiltersNumber);
                RaisePropertyChanged(() => HasSelectedFilters);
                RaisePropertyChanged(() => OnlyBuyway);
            }
        }

        /// <summary>
        /// Counts selected facilities and categories, leaving out the All entry (Id 0), plus one
        /// when OnlyBuyway is set. Example: two facilities and one category ticked with OnlyBuyway
        /// on gives 2 + 1 + 1 = 4. Ticking an item does not raise a notification from this class;
        /// TriggerVisibility and the collection setters raise it.
        /// </summary>
        public int SelectedFiltersNumber => Facilities.Where(X => X.IsSelected == true && X.Id != 0).Count() +
                                            Categories.Where(X => X.IsSelected == true && X.Id != 0).Count() +
                                            (_onlyBuyway ? 1 : 0);

        /// <summary>
        /// True when the count above is at least one, for example to show a badge on the filter
        /// button.
        /// </summary>
        public bool HasSelectedFilters => SelectedFiltersNumber > 0;

        public bool IsInfoWindowVisible
        {
            get => _isInfoWindowVisible;
            set
            {
                if (_isInfoWindowVisible == value) return;
                _isInfoWindowVisible = value;
                RaisePropertyChanged(() => IsInfoWindowVisible);
            }
        }

        public PinInfoWindowViewModel InfoWindowViewModel
        {
            get => _infoWindowViewModel;
            set
            {
                // Equals here compares references unless the class overrides it, so only a
                // different instance triggers the notification.
                if (Equals(_infoWindowViewModel, value)) return;
                _infoWindowViewModel = value;
                RaisePropertyChanged(() => InfoWindowViewModel);
            }
        }

        public IMvxCommand GoShowFilters
        {
            get => _goShowFilters;
            set
            {
                if (Equals(_goShowFilters, value)) return;
                _goShowFilters = value;
                RaisePropertyChanged(() => GoShowFilters);
            }
        }

        public IMvxCommand CloseWithoutSave
        {
            get => _closeWithoutSave;
            set
            {
                if (Equals(_closeWithoutSave, value)) return;
                _closeWithoutSave = value;
                RaisePropertyChanged(() => CloseWithoutSave);
            }
        }

        public IMvxCommand ClearAll
        {
            get => _clearAll;
            set
            {
                if (Equals(_clearAll, value)) return;
                _clearAll = value;
                RaisePropertyChanged(() => ClearAll);
            }
        }

        public IMvxCommand ShowResult
        {
            get => _showResult;
            set
            {
                if (Equals(_showResult, value)) return;
                _showResult = value;
                RaisePropertyChanged(() => ShowResult);
            }
        }

        public IMvxCommand ShowInfoWindow
        {
            get => _showInfoWindow;
            set
            {
                if (Equals(_showInfoWindow, value)) return;
                _showInfoWindow = value;
                RaisePropertyChanged(() => ShowInfoWindow);
            }
        }

        public IMvxCommand GoOpenGoogleMaps
        {
            get => _goOpenGoogleMaps;
            set
            {
                if (Equals(_goOpenGoogleMaps, value)) return;
                _goOpenGoogleMaps = value;
                RaisePropertyChanged(() => GoOpenGoogleMaps);
            }
        }

        public IMvxCommand GoOpenDetails
        {
            get => _goOpenDetails;
            set
            {
                if (Equals(_goOpenDetails, value)) return;
                _goOpenDetails = value;
                RaisePropertyChanged(() => GoOpenDetails);
            }
        }

        public IMvxCommand FocusedCommand
        {
            get => _focusedCommand;
            set
            {
                if (Equals(_focusedCommand, value)) return;
                _focusedCommand = value;
                RaisePropertyChanged(() => FocusedCommand);
            }
        }

     
        public IMvxCommand RefreshCurrentInfoWindowDetails
        {
            get => _refreshCurrentInfoWindowDetails;
            set
            {
                if (Equals(_refreshCurrentInfoWindowDetails, value)) return;
                _refreshCurrentInfoWindowDetails = value;
                RaisePropertyChanged(() => RefreshCurrentInfoWindowDetails);
            }
        }

        public IMvxCommand CloseBanner
        {
            get => _closeBanner;
            set
            {
                if (Equals(_closeBanner, value)) return;
                _closeBanner = value;
                RaisePropertyChanged(() => CloseBanner);
            }
        }

        public IMvxCommand GoShowMapLayers
        {
            get => _goShowMapLayers;
            set
            {
                if (Equals(_goShowMapLayers, value)) return;
                _goShowMapLayers = value;
                RaisePropertyChanged(() => GoShowMapLayers);
            }
        }

        public IMvxCommand GoToCurrentLocation
        {
            get => _goToCurrentLocation;
            set
            {
                if (Equals(_goToCurrentLocation, value)) return;
                _goToCurrentLocation = value;
                RaisePropertyChanged(() => GoToCurrentLocation);
            }
        }

        public IMvxCommand SelectDefaultMapType
        {
            get => _selectDefaultMapType;
            set
            {
                if (Equals(_selectDefaultMapType, value)) return;
                _selectDefaultMapType = value;
                RaisePropertyChanged(() => SelectDefaultMapType);
            }
        }

        public IMvxCommand SelectTerrainMapType
        {
            get => _selectTerrainMapType;
            set
            {
                if (Equals(_selectTerrainMapType, value)) return;
                _selectTerrainMapType = value;
                RaisePropertyChanged(() => SelectTerrainMapType);
            }
        }

        public IMvxCommand SelectSatelliteMapType
        {
            get => _selectSatelliteMapType;
            set
            {
                if (Equals(_selectSatelliteMapType, value)) return;
                _selectSatelliteMapType = value;
                RaisePropertyChanged(() => SelectSatelliteMapType);
            }
        }

        public bool ShowBanner
        {
            get => _showBanner;
            set
            {
                if (_showBanner == value) return;
                _showBanner = value;
                RaisePropertyChanged(() => ShowBanner);
            }
        }

        public bool FocusSearch
        {
            get => _focusSearch;
            set
            {
                if (_focusSearch == value) return;
                _focusSearch = value;
                RaisePropertyChanged(() => FocusSearch);
            }
        }

        public bool ShowBusy
        {
            get => _showBusy;
            set
            {
                if (_showBusy == value) return;
                _showBusy = value;
                RaisePropertyChanged(() => ShowBusy);
            }
        }

        public bool ShowMapLayers
        {
            get => _showMapLayers;
            set
            {
                if (_showMapLayers == value) return;
                _showMapLayers = value;
                RaisePropertyChanged(() => ShowMapLayers);
            }
        }

        public int SelectedMapType
        {
            get => _selectedMapType;
            set
            {
                if (_selectedMapType == value) return;
                _selectedMapType = value;
                RaisePropertyChanged(() => SelectedMapType);
            }
        }

        /// <summary>
        /// Private property around the snapshot list; assigning a new list always counts as a
        /// change, since Equals compares the two list references.
        /// </summary>
        private List<int?> _selectedFacilityIds
        {
            get => _selectedFacilityIdList;
            set
            {
                if (Equals(_selectedFacilityIds, value)) return;
                _selectedFacilityIdList = value;
                RaisePropertyChanged(() => _selectedFacilityIds);
            }
        }

        private List<int?> _selectedCategories
        {
            get => _selectedCategoryList;
            set
            {
                if (Equals(_selectedCategories, value)) return;
                _selectedCategoryList = value;
                RaisePropertyChanged(() => _selectedCategories);
            }
        }

        public ObservableCollection<CommonSelectableListItemViewModel> Categories
        {
            get => _categories;
            set
            {
                // Replacing the collection also refreshes the filter count, because the count is
                // computed from whichever collection is current.
                if (Equals(Categories, value)) return;
                _categories = value;
                RaisePropertyChanged(() => SelectedFiltersNumber);
                RaisePropertyChanged(() => HasSelectedFilters);
                RaisePropertyChanged(() => Categories);
            }
        }

        /// <summary>
        /// Private layer under Facilities; it raises Facilities and the count notifications itself,
        /// so a set through Facilities raises those names from both setters.
        /// </summary>
        private ObservableCollection<CommonSelectableListItemViewModel> _facilities
        {
            get => _facilityItems;
            set
            {
                if (Equals(_facilities, value)) return;
                _facilityItems = value;
                RaisePropertyChanged(() => Facilities);
                RaisePropertyChanged(() => SelectedFiltersNumber);
                RaisePropertyChanged(() => HasSelectedFilters);
                RaisePropertyChanged(() => _facilities);
            }
        }

        public ObservableCollection<CommonSelectableListItemViewModel> Facilities
        {
            get => _facilities;
            set
            {
                if (Equals(Facilities, value)) return;
                _facilities = value;
                RaisePropertyChanged(() => SelectedFiltersNumber);
                RaisePropertyChanged(() => HasSelectedFilters);
                RaisePropertyChanged(() => Facilities);
            }
        }

        public PinItemViewModel SelectedSearchResult
        {
            get => _selectedSearchResult;
            set
            {
                if (Equals(_selectedSearchResult, value)) return;
                _selectedSearchResult = value;
                RaisePropertyChanged(() => SelectedSearchResult);
            }
        }

        public IEnumerable<PinItemViewModel> SearchPins
        {
            get => _searchPins;
            set
            {
                // Compared by reference, so assigning a new list with the same pins still
                // notifies.
                if (Equals(SearchPins, value)) return;
                _searchPins = value;
                RaisePropertyChanged(() => SearchPins);
            }
        }

        public IEnumerable<PinItemViewModel> Pins
        {
            get => _pins;
            set
            {
                if (Equals(Pins, value)) return;
                _pins = value;
                RaisePropertyChanged(() => Pins);
            }
        }

        public string Keyword
        {
            get => _keyword;
            set
            {
                // Ordinal comparison: "Cafe" and "cafe" count as different keywords and both raise
                // the change.
                if (string.Equals(_keyword, value, StringComparison.Ordinal)) return;
                _keyword = value;
                RaisePropertyChanged(() => Keyword);
            }
        }

        /// <summary>
        /// Only creates commands and starts the first load; LoadPins is async void, so the
        /// constructor returns before any pins are loaded.
        /// </summary>
        public MapViewModel()
        {
            GoShowFilters = new MvxCommand(HandleFilterVisibility);
            CloseWithoutSave = new MvxCommand(HandleCloseWithoutChanges);
            ClearAll = new MvxCommand(HandleClearAll);

            ShowResult = new MvxCommand(HandleShowResult);
            ShowInfoWindow = new MvxCommand<string>(HandleInfoWindowVisibility);
            GoOpenGoogleMaps = new MvxCommand(HandleOpenGoogleMaps);
            GoOpenDetails = new MvxCommand(HandleOpenDetails);
            // Only a gain of focus opens the autocomplete page; losing focus passes false and does
            // nothing.
            FocusedCommand = new MvxCommand<bool>(focused => { if (focused) HandleFocusPin(); });
            RefreshCurrentInfoWindowDetails = new MvxCommand(HandleRefreshCurrentInfoWindowDetails);
            GoShowMapLayers = new MvxCommand(HandleShowMapLayers);
            // Each layer command passes a fixed MapType value to GoSelectMapType, which stores it
            // and closes the layers panel.
            SelectDefaultMapType = new MvxCommand(() => GoSelectMapType(MapType.Satellite));
            SelectTerrainMapType = new MvxCommand(() => GoSelectMapType(MapType.Terrain));
            SelectSatelliteMapType = new MvxCommand(() => GoSelectMapType(MapType.Street));
            GoToCurrentLocation = new MvxCommand(MoveToCurrentlocation);
            CloseBanner = new MvxCommand(() => ShowBanner = false);
            // True makes this first load run SyncPins before the local query.
            LoadPins(true);
        }


        /// <summary>
        /// Stores the enum as its int value for the SelectedMapType binding and hides the layer
        /// picker in the same step.
        /// </summary>
        private void GoSelectMapType(MapType mapType)
        {
            SelectedMapType = (int) mapType;
            ShowMapLayers = false;
        }

        /// <summary>
        /// Moves the map to the device position every time the page appears, on top of the move
        /// LoadPins makes.
        /// </summary>
        public override void OnAppearing()
        {
            base.OnAppearing();
            MoveToCurrentlocation();
        }

        /// <summary>
        /// Builds the autocomplete request from the ids of the selected real facilities and
        /// categories (Id &gt; 0, so the All entry is never passed) and the current keyword, then
        /// waits for the autocomplete page to close. A null result, for example when the user backs
        /// out, leaves pins and keyword as they were; otherwise the returned pins replace Pins and
        /// SelectedSearchResult is set only when a pin was picked.
        /// </summary>
        private async void HandleFocusPin()
        {
            var facilitiesIds = Facilities?.Where(x => x.Id > 0 && x.IsSelected).Select(x => x.Id);
            var categoryIds = Categories?.Where(x => x.Id > 0 && x.IsSelected).Select(x => x.Id);
            var param = new AutoCompleteParamPassing(categoryIds, facilitiesIds, Keyword);

            var result = await Navigation.Navigate<AutoCompleteSelectableViewModel, AutoCompleteParamPassing, AutoCompleteResultPassing>(param);
            if (result != null)
            {
                Pins = result.Collection;
                Keyword = result.SearchText;
                if (result.SelectedPin != null)
                {
                    SelectedSearchResult = result.SelectedPin;
                }
            }
        }


        /// <summary>
        /// Reloads only the free/occupied state of the pin in the open info window. The loader
        /// stays visible for the call plus one more second, and IsFree is changed only when the
        /// call succeeds, so a failure leaves the old value in place.
        /// </summary>
        private async void HandleRefreshCurrentInfoWindowDetails()
        {
            UserDialog.ShowLoading();
            var result = await DataService.GetCurrentParkingDetailsById(InfoWindowViewModel.Id);
            await Task.Delay(1000);
            UserDialog.HideLoading();
            if (result.Succeeded)
            {
                InfoWindowViewModel.IsFree = result.Result.IsFree;
            }
        }

        /// <summary>
        /// Lat and Long are parsed with the invariant culture so that a value such as "37.98" reads
        /// as 37.98 even on a device whose culture uses a comma as the decimal separator.
        /// </summary>
        private void HandleOpenGoogleMaps()
        {
            CommonHelpers.OpenMap(Convert.ToDouble(InfoWindowViewModel.Lat, CultureInfo.InvariantCulture), Convert.ToDouble(InfoWindowViewModel.Long, CultureInfo.InvariantCulture), InfoWindowViewModel.Title);
        }


        private void HandleShowMapLayers()
        {
            ShowMapLayers = true;
        }


        /// <summary>
        /// Passes the current info window model itself to the details page as its parameter.
        /// </summary>
        private async void HandleOpenDetails()
        {
            await Navigation.Navigate<ShopDetailsViewModel, PinInfoWindowViewModel>(InfoWindowViewModel);
        }

        /// <summary>
        /// Resets the info window to an empty model and shows it before any lookup, so the window
        /// opens at once and the previous pin's data does not stay on screen while the new one
        /// loads. The pin is first read from the local database by its shop id.
        /// </summary>
        private async void HandleInfoWindowVisibility(string shopId)
        {
            InfoWindowViewModel = new PinInfoWindowViewModel();
            IsInfoWindowVisible = true;


            var Pin = await LocalDb.GetShopPinEntity(shopId);

            // Sensor parking pins are built only from the local record with fixed parking text and
            // a single parking facility icon, and the method returns here without calling the
            // server.
            if (Pin.IsSensorParking)
            {
                InfoWindowViewModel = new PinInfoWindowViewModel()
                {
                    IsSensorParking = true,
                    IsFree = Pin.IsFree,
                    Id = Pin.Id,
                    ShopId = Pin.ShopId,
                    Title = IsEnglishCulture ? Pin.ShopTitleEn : Pin.ShopTitleEl,
                    Location = IsEnglishCulture ? Pin.AddressEn : Pin.AddressEl,
                    Image = Pin.CategoryImage,
                    Lat = Pin.Latitude,
                    Long = Pin.Longitude,
                    IsIxsavioOnly = false,
                    Note = "",
                    Description = IsEnglishCulture ? "Parking" : "Χώρος στάθμευσης",
                    Facilities = new List<CommonNameIconItemViewModel>()
                    {
                        new CommonNameIconItemViewModel()
                        {
                            IconBase64 = Base64Images.ParkingFacilityImage,
                            Name = IsEnglishCulture ? "Parking" : "Χώρος Στάθμευσης"
                        }
                    }
                };
                return;
            }

            // Other shops need the server's short details; if that call fails the window stays
            // open with the empty model set above.
            var result = await TryDataProcessing(x => x.GetShopShortDetails(shopId), true);
            if (result.Succeeded)
            {
                // Facility names follow the UI culture; a null facility list from the server
                // leaves Facilities null.
                var facilities = result.Result.Facilities?.Select(x => new CommonNameIconItemViewModel()
                {
                    Name = IsEnglishCulture ? x.FacilityName_En : x.FacilityName_El,
                    IconBase64 = x.FacilityImage
                }).ToList();

                InfoWindowViewModel = new PinInfoWindowViewModel()
                {
                    Id = result.Result.Id,
                    ShopId = Pin.ShopId,
                    Title = IsEnglishCulture ? result.Result.ShopTitleEn : result.Result.ShopTitleEl,
                    Location = IsEnglishCulture ? result.Result.AddressEn : result.Result.AddressEl,
                    Image = result.Result.ShopImage,
                    Lat = result.Result.Latitude,
                    Long = result.Result.Longitude,
                    IsIxsavioOnly = result.Result?.Notes?.ToLower() == "ixsavio",
                    Note = result.Result?.Notes?.ToLower(),
                    Description = IsEnglishCulture ? result.Result.ShopCategoryEn : result.Result.ShopCategoryEl,
                    Facilities = facilities,
                    IsBuyWay = Pin.IsBuyway
                };
            }
        }

        /// <summary>
        /// Downloads the shop pins only when the server timestamp is the same as or newer than the
        /// local one, or when no local timestamp has ever been stored; otherwise the local pin
        /// table is used as it is.
        /// </summary>
        private async Task SyncPins()
        {
            var lastUpdate = Preference.ShopPinsLastUpdated();
            var localLastUpdate = Preference.GetLocalShopPinsLastUpdated();
            if (lastUpdate >= localLastUpdate || !localLastUpdate.HasValue)
            {
                await TryDataProcessing(x => x.GetShopPins(false), false);
            }
        }

        /// <summary>
        /// Fire-and-forget reload of the map pins. The order matters: the optional sync and the
        /// sensor refresh both run before the local query, so the query sees their data. The query
        /// uses the selected real facility and category ids (Id &gt; 0), the keyword and the Buyway
        /// flag, and ShowBusy goes back to false only after Pins has been replaced.
        /// </summary>
        private async void LoadPins(bool isFirstTime = false)
        {
            ShowBusy = true;
            MoveToCurrentlocation();
            if (isFirstTime)
            {
                await SyncPins();
            }

            // Sensor data is fetched on every load, first or not, so the free/occupied state of
            // parking pins is refreshed each time filters are applied.
            await TryDataProcessing(x => x.GetParkingSensors(true), false);


            var result = await LocalDb.GetallShopsAsync(Facilities?.Where(x => x.Id > 0 && x.IsSelected).Select(x => x.Id), Categories?.Where(x => x.Id > 0 && x.IsSelected).Select(x => x.Id), Keyword, OnlyBuyway);
            // Each local record becomes a map pin: the title follows the UI culture, a blank
            // latitude or longitude becomes 0, and PinImage falls back to the category image when
            // the pin has no image of its own. A null query result leaves Pins null.
            Pins = result?.Select(x => new PinItemViewModel()
            {
                Id = x.ShopId,
                IsFree = x.IsFree,
                IsSensorParking = x.IsSensorParking,
                Name = IsEnglishCulture ? x.ShopTitleEn : x.ShopTitleEl,
                Lat = string.IsNullOrWhiteSpace(x.Latitude) ? 0 : TryConvertToDouble(x.Latitude),
                Long = string.IsNullOrWhiteSpace(x.Longitude) ? 0 : TryConvertToDouble(x.Longitude),
                PinImage = string.IsNullOrEmpty(x.PinImage) ? x.CategoryImage : x.PinImage,
                IsBuyWay = x.IsBuyway
            }).ToList();
            ShowBusy = false;
        }


        /// <summary>
        /// Centers the map by setting SelectedSearchResult to a pin that carries only the last
        /// known coordinates. Nothing happens when the location permission is not granted, and any
        /// exception from the permission check or the location lookup ends in the no-GPS alert.
        /// </summary>
        private async void MoveToCurrentlocation()
        {
            try
            {
                var permission = await Xamarin.Essentials.Permissions.CheckStatusAsync<Xamarin.Essentials.Permissions.LocationWhenInUse>();
                if (permission == PermissionStatus.Granted)
                {
                    var currentLocation = await Geolocation.GetLastKnownLocationAsync();
                    SelectedSearchResult = new PinItemViewModel()
                    {
                        Lat = currentLocation.Latitude,
                        Long = currentLocation.Longitude
                    };
                }
            }
            catch (Exception)
            {
                await UserDialogs.Instance.AlertAsync(Res.AlertNoGpsSignal);
            }
        }

        /// <summary>
        /// Fetches shop categories, maps them to selectable items with culture-based names, and
        /// adds an All entry with Id 0 whose command selects or clears the whole list. Returns null
        /// when the call fails, so the caller keeps its current collection.
        /// </summary>
        private async Task<IEnumerable<CommonSelectableListItemViewModel>> LoadCategories()
        {
            var result = await TryDataProcessing(x => x.GetShopCategories(), true, null, false, addFakeDelay: true);
            if (result.Succeeded)
            {
                var list = result.Result.Select(x => new CommonSelectableListItemViewModel()
                {
                    Id = x.Id,
                    Name = IsEnglishCulture ? x.ShopCategoryNameEn : x.ShopCategoryNameEl,
                    Image = x.CategoryImage ?? string.Empty,
                    IsBusy = false
                }).ToList();

                list.Insert(0,
                    new CommonSelectableListItemViewModel()
                    {
                        Id = 0,
                        Name = Res.AllText,
                        Image = Base64Images.AllImage,
                        Command = new Command<CommonSelectableListItemViewModel>(HandleAllCategoriesSelection),
                        IsBusy = false
                    }
                );

                // The list is sorted by Name after the insert, so the All entry ends up wherever
                // Res.AllText sorts, not always first.
                return list.OrderBy(x => x.Name).ToList();
            }

            return null;
        }


        /// <summary>
        /// Same shape as LoadCategories, but for facilities, with its own All entry bound to
        /// HandleAllFAcilitiesSelection; null again means the call failed.
        /// </summary>
        private async Task<IEnumerable<CommonSelectableListItemViewModel>> LoadFacilities()
        {
            var result = await TryDataProcessing(x => x.GetFacilities(), true, null, false, addFakeDelay: true);
            if (result.Succeeded)
            {
                var list = result.Result.Select(x => new CommonSelectableListItemViewModel()
                {
                    Id = x.Id,
                    Name = IsEnglishCulture ? x.FacilityName_En : x.FacilityName_El,
                    Image = x.FacilityImage ?? string.Empty,
                    IsBusy = false
                }).ToList();

                list.Insert(0,
                    new CommonSelectableListItemViewModel()
                    {
                        Id = 0,
                        Name = Res.AllText,
                        Image = Base64Images.AllImage,
                        Command = new Command<CommonSelectableListItemViewModel>(HandleAllFAcilitiesSelection),
                        IsBusy = false
                    }
                );

                // Sorting by Name here also moves the All entry away from index 0 unless its text
                // sorts first.
                return list.OrderBy(x => x.Name).ToList();
            }

            return null;
        }


        /// <summary>
        /// Serves both opening and closing the panel. On opening it loads facilities and
        /// categories, only while a list has no real item (Id &gt; 0), so they are fetched once per
        /// view model. Whether opening or closing, it then snapshots the current selections and the
        /// Buyway flag, which HandleCloseWithoutChanges restores on cancel.
        /// </summary>
        private async void HandleFilterVisibility()
        {
            TriggerVisibility();

            if (ShowFilters)
            {
                if (!Facilities.Any(x => x.Id > 0))
                {
                    var f = await LoadFacilities();
                    if (f != null)
                    {
                        Facilities = new ObservableCollection<CommonSelectableListItemViewModel>(f);
                    }
                }
            }


            if (ShowFilters)
            {
                if (!Categories.Any(x => x.Id > 0))
                {
                    var result = await LoadCategories();

                    if (result != null)
                    {
                        Categories = new ObservableCollection<CommonSelectableListItemViewModel>(result);
                    }
                }
            }


            // The snapshot is taken after any load above, so it holds ids from the collections the
            // user is about to edit.
            _selectedFacilityIds = new List<int?>();
            _selectedCategories = new List<int?>();
            _facilities.Where(x => x.IsSelected).ToList().ForEach(x => { _selectedFacilityIds.Add(x.Id); });
            Categories.Where(x => x.IsSelected).ToList().ForEach(x => { _selectedCategories.Add(x.Id); });
            _selectedOnlyBuyway = OnlyBuyway;
        }

        /// <summary>
        /// Clears every selection, the All entry included, and resets the Buyway flag; its setter
        /// raises the count notifications, which the item changes alone would not.
        /// </summary>
        private void HandleClearAll()
        {
            foreach (var item in Facilities.Where(x => x.IsSelected))
            {
                item.IsSelected = false;
            }

            foreach (var item in Categories.Where(x => x.IsSelected))
            {
                item.IsSelected = false;
            }

            OnlyBuyway = false;
        }

        /// <summary>
        /// Command of the All entry: copies that entry's IsSelected onto every facility, the All
        /// entry included, so checking All checks every item and unchecking it clears them.
        /// </summary>
        private void HandleAllFAcilitiesSelection(CommonSelectableListItemViewModel item)
        {
            foreach (var x in Facilities)
            {
                x.IsSelected = item.IsSelected;
            }
        }

        /// <summary>
        /// Same rule for categories: every item takes the All entry's current IsSelected value.
        /// </summary>
        private void HandleAllCategoriesSelection(CommonSelectableListItemViewModel item)
        {
            foreach (var x in Categories)
            {
                x.IsSelected = item.IsSelected;
            }
        }

        /// <summary>
        /// Cancel path: every item's selection is set back to whether its id was in the snapshot
        /// taken when the panel opened, and Buyway is restored, before the panel is hidden. Items
        /// added after the snapshot end up unselected.
        /// </summary>
        private void HandleCloseWithoutChanges()
        {
            foreach (var item in Facilities)
            {
                item.IsSelected = _selectedFacilityIds.Contains(item.Id);
            }

            foreach (var cat in Categories)
            {
                cat.IsSelected = _selectedCategories.Contains(cat.Id);
            }

            OnlyBuyway = _selectedOnlyBuyway;
            TriggerVisibility();
        }

        /// <summary>
        /// Apply path: hides the panel, then reloads pins with the selections as they stand now,
        /// without touching the snapshot.
        /// </summary>
        private void HandleShowResult()
        {
            TriggerVisibility();
            LoadPins(false);
            HandleFilteringResults();
        }

        private void HandleFilteringResults()
        {
        }


        /// <summary>
        /// Toggles the panel and raises the filter count notifications, which picks up item checks
        /// made inside the panel since those checks do not notify this view model themselves.
        /// </summary>
        private void TriggerVisibility()
        {
            ShowFilters = !ShowFilters;
            RaisePropertyChanged(() => SelectedFiltersNumber);
            RaisePropertyChanged(() => HasSelectedFilters);
        }
    }
}
