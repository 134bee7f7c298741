/*
 * View model for a card-details screen that lists participating vendor offers and lets the user
 * filter them by city, category and two offer-type toggles. When constructed it creates its
 * commands, then starts an unawaited async load that fills AllParticipants, Categories and Cities
 * through TryDataProcessing and calls LoadOffers to build the visible DorvaTecCardParticipants
 * list. Opening or closing the filter panel records the ticked city and category ids in
 * _selectedCities and _selectedCategories. CloseWithoutSave restores the ticks from that record,
 * while ShowResult overwrites it and re-filters. Prepare sets whether the apply command should be
 * offered from the incoming status.
 */
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Enums;
using PelvoLin.Core.Resources;
using PelvoLin.Core.Services.Interfaces;
using PelvoLin.Core.ViewModels.AbleCard;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PelvoLin.Core.ViewModels
{
    public class AbleCardDetailsViewModel : BaseViewModel<AbleCardStatus>
    { 
        /// <summary>
        /// Starts true, so applying is allowed until Prepare receives a status other than None or
        /// Null.
        /// </summary>
        private bool _canApplyForAbleCard = true;

        public bool CanApplyForAbleCard
        { 
            get => _canApplyForAbleCard; 
            set
            {
                if (value == _canApplyForAbleCard) return;
                _canApplyForAbleCard = value; 
                RaisePropertyChanged(() => CanApplyForAbleCard); 
            }
        }

        private bool _isLoadingFinished;

        public bool IsLoadingFinished
        {
            get => _isLoadingFinished; 
            set
            {
                if (value == _isLoadingFinished) return;
                _isLoadingFinished = value; 
                RaisePropertyChanged(() => IsLoadingFinished); 
            }
        }

        /// <summary>
        /// Ids of the categories that were ticked when the filter selection was last recorded. An
        /// empty list means LoadOffers applies no category filter at all.
        /// </summary>
        private List<int?> _selectedCategoriesList = new List<int?>();

        private List<int?> _selectedCategories
        { 
            get => _selectedCategoriesList; 
            set
            {
                if (object.Equals(_selectedCategories, value)) return;
                _selectedCategoriesList = value; 
                RaisePropertyChanged(() => _selectedCategories); 
            }
        }

        private bool _showFilters;

        public bool ShowFilters
        { 
            get => _showFilters; 
            set
            {
                if (value == _showFilters) return;
                
                _showFilters = value; 
                RaisePropertyChanged(() => ShowFilters); 
            }
        }

        /// <summary>
        /// Both offer-type toggles start true, so the first LoadOffers shows every offer type. With
        /// both false, nothing passes the type check in LoadOffers.
        /// </summary>
        private bool _buyWayOfferFilter = true;

        public bool BuyWayOfferFilter
        { 
            get => _buyWayOfferFilter; 
            set
            {
                if (value == _buyWayOfferFilter) return;
                _buyWayOfferFilter = value; 
                RaisePropertyChanged(() => BuyWayOfferFilter); 
            }
        }

        private bool _dorvaTecOfferFilter = true;

        public bool DorvaTecOfferFilter
        { 
            get => _dorvaTecOfferFilter; 
            set
            {
                if (value == _dorvaTecOfferFilter) return;
                _dorvaTecOfferFilter = value; 
                RaisePropertyChanged(() => DorvaTecOfferFilter); 
            }
        }

        /// <summary>
        /// Ids of the cities that were ticked when the filter selection was last recorded; it is
        /// read by LoadOffers and HandleCloseWithoutChanges in the same way as the category record.
        /// </summary>
        private List<int?> _selectedCitiesList = new List<int?>();

        private List<int?> _selectedCities
        {
            get => _selectedCitiesList; 
            set
            {
                if (object.Equals(_selectedCities, value)) return;
                _selectedCitiesList = value; 
                RaisePropertyChanged(() => _selectedCities); 
            }
        }

        /// <summary>
        /// Counts ticked cities and ticked categories, leaving out the entry with Id 0, which
        /// LoadCategories adds as the all-categories item. For example, with two cities ticked and
        /// the all item plus three categories ticked, the result is 2 + 3 = 5. The value is
        /// computed on each read, so its change notifications are raised by hand in the collection
        /// setters and in TriggerVisibility.
        /// </summary>
        public int SelectedFiltersNumber => Cities.Where(X => X.IsSelected && X.Id != 0).Count() + Categories.Where(X => X.IsSelected && X.Id != 0).Count();
        public bool HasSelectedFilters => SelectedFiltersNumber > 0;

        private ObservableCollection<CommonSelectableListItemViewModel> _categories = new ObservableCollection<CommonSelectableListItemViewModel>();
        public ObservableCollection<CommonSelectableListItemViewModel> Categories
        {
            get => _categories;
            set
            {
                // SelectedFiltersNumber and HasSelectedFilters are derived from this collection,
                // so replacing it raises them together with Categories.
                if (object.Equals(Categories, value)) return;
                _categories = value;
                RaisePropertyChanged(() => SelectedFiltersNumber);
                RaisePropertyChanged(() => HasSelectedFilters);
                RaisePropertyChanged(() => Categories);
            }
        }

        private ObservableCollection<CommonSelectableListItemViewModel> _cities = new ObservableCollection<CommonSelectableListItemViewModel>();
        public ObservableCollection<CommonSelectableListItemViewModel> Cities
        {
            get => _cities;
            set
            {
                // Same as Categories: the derived filter counts depend on this collection and are
                // raised when it is replaced.
                if (object.Equals(Cities, value)) return;
                _cities = value;
                RaisePropertyChanged(() => SelectedFiltersNumber);
                RaisePropertyChanged(() => HasSelectedFilters);
                RaisePropertyChanged(() => Cities);
            }
        }

        private IMvxCommand _goApplyForAbleCard;
        public IMvxCommand GoApplyForAbleCard
        {
            get => _goApplyForAbleCard;
            set
            {
                if (object.Equals(_goApplyForAbleCard, value)) return;
                _goApplyForAbleCard = value;
                RaisePropertyChanged(() => GoApplyForAbleCard);
            }
        }

        private IMvxCommand _goShowFilters;
        public IMvxCommand GoShowFilters
        {
            get => _goShowFilters;
            set
            {
                if (object.Equals(_goShowFilters, value)) return;
                _goShowFilters = value;
                RaisePropertyChanged(() => GoShowFilters);
            }
        }

        private IMvxCommand _closeWithoutSave;
        public IMvxCommand CloseWithoutSave
        {
            get => _closeWithoutSave;
            set
            {
                if (object.Equals(_closeWithoutSave, value)) return;
                _closeWithoutSave = value;
                RaisePropertyChanged(() => CloseWithoutSave);
            }
        }

        private IMvxCommand _clearAll;
        public IMvxCommand ClearAll
        {
            get => _clearAll;
            set
            {
                if (object.Equals(_clearAll, value)) return;
                _clearAll = value;
                RaisePropertyChanged(() => ClearAll);
            }
        }

        private IMvxCommand _showResult;
        public IMvxCommand ShowResult
        {
            get => _showResult;
            set
            {
                if (object.Equals(_showResult, value)) return;
                _showResult = value;
                RaisePropertyChanged(() => ShowResult);
            }
        }

        private IMvxCommand _goToOfferInfo;
        public IMvxCommand GoToOfferInfo
        {
            get => _goToOfferInfo;
            set
            {
                if (object.Equals(_goToOfferInfo, value)) return;
                _goToOfferInfo = value;
                RaisePropertyChanged(() => GoToOfferInfo);
            }
        }

        /// <summary>
        /// Full unfiltered offer list from the last load. LoadOffers reads it and never changes it.
        /// </summary>
        private ObservableCollection<AbleCardDetailsItemViewModel> _allParticipants = new ObservableCollection<AbleCardDetailsItemViewModel>();
        public ObservableCollection<AbleCardDetailsItemViewModel> AllParticipants
        {
            get => _allParticipants;
            set
            {
                if (object.Equals(AllParticipants, value)) return;
                _allParticipants = value;
                RaisePropertyChanged(() => AllParticipants);
            }
        }

        /// <summary>
        /// Filtered list that the screen displays. LoadOffers always replaces it with a new
        /// collection, so the setter raises the change.
        /// </summary>
        private ObservableCollection<AbleCardDetailsItemViewModel> _dorvaTecCardParticipants = new ObservableCollection<AbleCardDetailsItemViewModel>();
        public ObservableCollection<AbleCardDetailsItemViewModel> DorvaTecCardParticipants
        {
            get => _dorvaTecCardParticipants;
            set
            {
                if (object.Equals(DorvaTecCardParticipants, value)) return;
                _dorvaTecCardParticipants = value;
                RaisePropertyChanged(() => DorvaTecCardParticipants);
            }
        }


        /// <summary>
        /// The commands are created before Init runs, because each loaded item copies GoToOfferInfo
        /// into its own Command. Init is async void and is not awaited, so the constructor returns
        /// while loading is still in progress. IsLoadingFinished turns true only at the end of
        /// LoadOffers.
        /// </summary>
        public AbleCardDetailsViewModel()
        { 
            GoToOfferInfo = new MvxCommand<AbleCardDetailsItemViewModel>(HandleGoToOfferInfo);
            GoApplyForAbleCard = new MvxCommand(HandleGoApplyForAbleCard); 
            GoShowFilters = new MvxCommand(HandleFilterVisibility);
            CloseWithoutSave = new MvxCommand(HandleCloseWithoutChanges);
            ClearAll = new MvxCommand(HandleClearAll);
            ShowResult = new MvxCommand(HandleShowResult);
            Init();
        }

        /// <summary>
        /// Builds the detail-page item by copying the tapped item's fields. The category name and
        /// image are looked up by CategoryId, and both stay null when no category matches.
        /// </summary>
        async void HandleGoToOfferInfo(AbleCardDetailsItemViewModel model)
        {
            var category = Categories.Where(x => x.Id == model.CategoryId).FirstOrDefault();
            var data = new AbleCardOfferItemViewModel
            {
                Name = model.Name,
                Image = model.Image,
                Description = model.Description,
                IsBusy = model.IsBusy,
                SplitedOffers = model.SplitedOffers,
                SplitedText = model.SplitedText,
                CityId = model.CityId,
                CategoryId = model.CategoryId,
                IsBuyWay = model.IsBuyWay,
                Command = GoToOfferInfo,
                OfferTypeImage = model.IsBuyWay ? "resource://PelvoLin.UI.Assets.offers_buyway.png" : "resource://PelvoLin.UI.Assets.Svgs.offers_dorvatec.svg",
                CategoryName = category?.Name,
                CategoryImageBase64 = category?.Image
            };
            // Awaits navigation inside an async void handler, so the command itself returns to its
            // caller before navigation completes.
            await Navigation.Navigate<AbleCardOfferViewModel, AbleCardOfferItemViewModel>(data);
        }

        /// <summary>
        /// Loads in a fixed order: participants, then categories, then cities, and finally
        /// LoadOffers. LoadOffers must come last because it filters AllParticipants.
        /// </summary>
        private async void Init()
        {
            var dorvaTec = await LoadDorvaTecCardParticipants();
            // The deferred Select in LoadDorvaTecCardParticipants is run here, when the collection
            // copies the sequence.
            AllParticipants = new ObservableCollection<AbleCardDetailsItemViewModel>(dorvaTec);
            var categories = await LoadCategories();
            Categories = new ObservableCollection<CommonSelectableListItemViewModel>(categories);
            var cities = await LoadCities();
            Cities = new ObservableCollection<CommonSelectableListItemViewModel>(cities);
            LoadOffers();
        }

        /// <summary>
        /// Applies the recorded city ids first, then the recorded category ids, then the offer-type
        /// toggles, and sorts what remains by Name. For example, if the recorded cities are {3}, an
        /// item with CityId 5 is skipped whatever its category or type.
        /// </summary>
        private void LoadOffers()
        {
            var suggestedItems = new List<AbleCardDetailsItemViewModel>();
            bool isFilterCategoriesExists = _selectedCategories?.Any() ?? false;
            bool isFilterCitiesExists = _selectedCities?.Any() ?? false;

            foreach (var item in AllParticipants)
            {
                // An empty city record disables this check, so no city selection means all cities
                // pass.
                if (isFilterCitiesExists && !_selectedCities.Contains(item.CityId))
                {
                    continue;
                }

                if (isFilterCategoriesExists && !_selectedCategories.Contains(item.CategoryId))
                {
                    continue;
                }

                // A BuyWay item passes only while BuyWayOfferFilter is on, and every other item
                // passes only while DorvaTecOfferFilter is on.
                if ((item.IsBuyWay && BuyWayOfferFilter) || (!item.IsBuyWay && DorvaTecOfferFilter))
                    suggestedItems.Add(item);
            }

            DorvaTecCardParticipants = new ObservableCollection<AbleCardDetailsItemViewModel>(suggestedItems.OrderBy(x => x.Name));
            IsLoadingFinished = true;
        }

        private async Task<IEnumerable<AbleCardDetailsItemViewModel>> LoadDorvaTecCardParticipants()
        {
            // On failure the method returns an empty list, so Init still goes on to load
            // categories and cities.
            var response = await TryDataProcessing(x => x.GetAbleCardVendors(), true, null, true, true);

            if (response.Succeeded)
            {
                // Text is chosen by IsEnglishCulture. The description and the discounts are split
                // on commas, each piece is trimmed at the start and given one leading space; for
                // example, "A, B" becomes " A" and " B". Blank text gives an empty list.
                var suggestedItems = response.Result?.Select(x =>
                {
                    return new AbleCardDetailsItemViewModel()
                    {
                        Name = x.Name,
                        Image = x.VendorPhoto,
                        Description = IsEnglishCulture ? x.DescriptionEn : x.DescritpionEl,
                        Offers = IsEnglishCulture ? x.Discounts : x.Discounts_el,
                        IsBusy = false,
                        SplitedText = !string.IsNullOrWhiteSpace(IsEnglishCulture ? x.DescriptionEn : x.DescritpionEl) ? (IsEnglishCulture ? x.DescriptionEn : x.DescritpionEl).Split(',').Select(t => " " + t.TrimStart()) : new List<string>(),
                        SplitedOffers = !string.IsNullOrWhiteSpace(IsEnglishCulture ? x.Discounts : x.Discounts_el) ? (IsEnglishCulture ? x.Discounts : x.Discounts_el).Split(',').Select(y => " " + y.TrimStart()) : new List<string>(),
                        CityId = x.CityId,
                        CategoryId = x.CategoryId,
                        IsBuyWay = x.IsBuyWayShop,
                        Command = GoToOfferInfo,
                        OfferTypeImage = x.IsBuyWayShop ? "resource://PelvoLin.UI.Assets.offers_buyway.png" : "resource://PelvoLin.UI.Assets.Svgs.offers_dorvatec.svg"
                    };
                });

                return suggestedItems;
            }

            return new List<AbleCardDetailsItemViewModel>();

        }

        private async Task<IEnumerable<CommonSelectableListItemViewModel>> LoadCategories()
        {
            // Uses the same TryDataProcessing flags as the vendor load.
            var response = await TryDataProcessing(x => x.GetShopCategories(), true, null, true, true);

            if (response.Succeeded)
            {
                var suggestedItems = response.Result?.Select(x => new CommonSelectableListItemViewModel
                {
                    Id = x.Id,
                    Name = IsEnglishCulture ? x.ShopCategoryNameEn : x.ShopCategoryNameEl,
                    Image = x.CategoryImage != null ? x.CategoryImage : String.Empty,
                    IsBusy = false
                }).ToList();

                // Adds the all-categories entry with Id 0. It is the only entry whose command is
                // HandleAllCategoriesSelection, and SelectedFiltersNumber does not count it.
                suggestedItems.Insert(0, new CommonSelectableListItemViewModel
                {
                    Id = 0,
                    Name = Res.AllText,
                    Image = "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAACXBIWXMAAAsTAAALEwEAmpwYAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAA7SURBVHgB7dGxEQAgCAPAxCFdwgmcwAlcwiXl6Ci5o4CCb3KXIk041/4w3j3U9PYDQfkD+dgvFNAvAAK4WR7BnLFQWgAAAABJRU5ErkJggg==",
                    Command = new Command<CommonSelectableListItemViewModel>(HandleAllCategoriesSelection),
                    IsBusy = false
                });
                // Sorting happens after the insert, so the all entry is placed alphabetically by
                // Res.AllText rather than staying first.
                return suggestedItems.OrderBy(x => x.Name).ToList();
            }

            return new List<CommonSelectableListItemViewModel>();
        }

        private async Task<IEnumerable<CommonSelectableListItemViewModel>> LoadCities()
        {
            // Unlike the other two loads, the fourth flag passed here is false. No all entry is
            // added for cities.
            var response = await TryDataProcessing(x => x.GetCities(), true, null, false, true);

            if (response.Succeeded)
            {
                return response.Result.Select(x => new CommonSelectableListItemViewModel
                {
                    Id = x.Id,
                    Name = IsEnglishCulture ? x.NameEn : x.NameEl,
                    Image = string.Empty,
                    IsBusy = false
                }).ToList();
            }

            return new List<CommonSelectableListItemViewModel>();
        }

        private async void HandleGoApplyForAbleCard()
        {
            // Logs the analytics event before navigating, so it is recorded even if navigation
            // does not complete.
            logFirebaseEvent(FirebaseEventStatus.FirebaseEventTypes.ableCardApplyFirst);

            await Navigation.Navigate<ApplyForAbleCardViewModel>();
        }

        /// <summary>
        /// Copies the tapped item's IsSelected to every category, itself included. Ticking the all
        /// entry ticks them all, and unticking it clears them all.
        /// </summary>
        private void HandleAllCategoriesSelection(CommonSelectableListItemViewModel item)
        {
            foreach (var cat in Categories)
            {
                cat.IsSelected = item.IsSelected;
            }
        }

        /// <summary>
        /// Toggles the panel first, so the ShowFilters checks that follow see the new state. While
        /// the panel is open, cities or categories are reloaded when the list holds no entry with
        /// Id above 0, for example when an earlier load failed. The ticked ids are then recorded
        /// whether the panel is opening or closing, and that record is what CloseWithoutSave later
        /// restores.
        /// </summary>
        private async void HandleFilterVisibility()
        {
            TriggerVisibility();

            if (ShowFilters)
            {
                if (!Cities.Any(x => x.Id > 0))
                {
                    var cities = await LoadCities();

                    if (cities != null)
                    {
                        Cities = new ObservableCollection<CommonSelectableListItemViewModel>(cities);
                    }
                }
            }

            if (ShowFilters)
            {
                if (!Categories.Any(x => x.Id > 0))
                {
                    var cat = await LoadCategories();

                    if (cat != null)
                    {
                        Categories = new ObservableCollection<CommonSelectableListItemViewModel>(cat);
                    }
                }
            }

            _selectedCities = new List<int?>();
            _selectedCategories = new List<int?>();

            Cities.Where(x => x.IsSelected).ToList().ForEach(x => _selectedCities.Add(x.Id));
            Categories.Where(x => x.IsSelected).ToList().ForEach(x => _selectedCategories.Add(x.Id));
        }

        /// <summary>
        /// Only unticks the items. The recorded ids and the displayed offers stay as they were
        /// until ShowResult runs.
        /// </summary>
        private void HandleClearAll()
        {
            foreach(var city in Cities.Where(x => x.IsSelected))
            {
                city.IsSelected = false;
            }

            foreach(var cat in Categories.Where(x => x.IsSelected))
            {
                cat.IsSelected = false;
            }
        }

        /// <summary>
        /// Resets every tick to the last record; for example, with recorded cities {2}, a city 4
        /// ticked since then is unticked again. The panel is closed afterwards through
        /// TriggerVisibility.
        /// </summary>
        private void HandleCloseWithoutChanges()
        {
            foreach (var city in Cities)
            {
                city.IsSelected = _selectedCities.Contains(city.Id);
            }

            foreach (var cat in Categories)
            {
                cat.IsSelected = _selectedCategories.Contains(cat.Id);
            }
            TriggerVisibility();
        }

        /// <summary>
        /// The order matters here: the ticks are recorded first so that LoadOffers filters by them.
        /// TriggerVisibility, which closes the panel, refreshes the counts in between.
        /// </summary>
        private void HandleShowResult()
        {
            HandleFilteringResults();
            TriggerVisibility();
            LoadOffers();
        }

        /// <summary>
        /// Builds new record lists rather than clearing the old ones, then copies in the ids of
        /// every ticked item.
        /// </summary>
        private void HandleFilteringResults()
        {
            _selectedCities = new List<int?>();
            _selectedCategories = new List<int?>();

            Cities.Where(x => x.IsSelected).ToList().ForEach(x => _selectedCities.Add(x.Id));
            Categories.Where(x => x.IsSelected).ToList().ForEach(x => _selectedCategories.Add(x.Id));
        }

        /// <summary>
        /// Besides toggling the panel, it raises the filter-count notifications, because those
        /// values depend on item IsSelected flags that do not notify this view model.
        /// </summary>
        private void TriggerVisibility()
        {
            ShowFilters = !ShowFilters;
            RaisePropertyChanged(() => SelectedFiltersNumber);
            RaisePropertyChanged(() => HasSelectedFilters);
        }

        /// <summary>
        /// Applying is allowed only when the status is None or Null, and every other status
        /// disables it.
        /// </summary>
        public override void Prepare(AbleCardStatus parameter = AbleCardStatus.None)
        {
            CanApplyForAbleCard = parameter == AbleCardStatus.None || parameter == AbleCardStatus.Null;
        }
    }
}
