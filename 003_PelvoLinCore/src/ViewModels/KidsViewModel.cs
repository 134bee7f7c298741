/*
 * Backs a screen that lists partners and lets the user narrow them by category, city and a typed
 * keyword. Categories and partners are loaded from the data service at construction, and cities
 * are loaded the first time the city picker opens. Every server query is built in GetPartners from
 * the selected categories, the selected cities and Keyword, so confirming cities, typing a keyword
 * or tapping a category each end in LoadPartners(true). The unfiltered server result is kept in
 * PartnersOriginal so the SelectedCategory command can filter locally without a round trip. Each
 * list starts with placeholder items, and the loaders treat a list as not yet loaded while none of
 * its items carries an Id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PelvoLin.Api.Dto.DissabilityInformation;
using PelvoLin.Api.Dto.Teldadex;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Resources;
using PelvoLin.Core.Services.Interfaces;
using PelvoLin.Core.ViewModels.DissabilityInformation;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross.Commands;
using Xamarin.Forms;

namespace PelvoLin.Core.ViewModels
{
    public class KidsViewModel : BaseViewModel
    {
        /// <summary>
        /// Placeholder entries shown before the server list arrives; LoadCategories replaces the
        /// whole collection only while none of its items has an Id.
        /// </summary>
        private ObservableCollection<CommonSelectableListItemViewModel> _categories = new ObservableCollection<CommonSelectableListItemViewModel>
        {
            new CommonSelectableListItemViewModel(),
            new CommonSelectableListItemViewModel(),
            new CommonSelectableListItemViewModel(),
        };

        /// <summary>
        /// Same placeholder scheme for partners; because this list is non-empty from the start,
        /// HasPartners reports true before any data has loaded.
        /// </summary>
        private ObservableCollection<CommonSelectableListItemViewModel> _partners = new ObservableCollection<CommonSelectableListItemViewModel>
        {
            new CommonSelectableListItemViewModel(),
            new CommonSelectableListItemViewModel(),
            new CommonSelectableListItemViewModel(),
        };

        /// <summary>
        /// Last successful server result, unfiltered. The category command filters from this copy,
        /// and LoadPartners sets it to null when a fetch fails, which turns that local filter off
        /// until the next successful fetch.
        /// </summary>
        private IEnumerable<CommonSelectableListItemViewModel> _partnersOriginal;

        public ObservableCollection<CommonSelectableListItemViewModel> Categories
        {
            get => _categories;
            set
            {
                if (Equals(_categories, value))
                {
                    return;
                }

                _categories = value;
                RaisePropertyChanged(() => Categories);
            }
        }

        public ObservableCollection<CommonSelectableListItemViewModel> Partners
        {
            get => _partners;
            set
            {
                if (Equals(_partners, value))
                {
                    return;
                }

                _partners = value;
                // HasPartners is computed from Partners, so it is raised whenever the collection
                // instance changes; adding items to an existing collection does not raise it.
                RaisePropertyChanged(() => HasPartners);
                RaisePropertyChanged(() => Partners);
            }
        }

        public IEnumerable<CommonSelectableListItemViewModel> PartnersOriginal
        {
            get => _partnersOriginal;
            set
            {
                if (Equals(_partnersOriginal, value))
                {
                    return;
                }

                _partnersOriginal = value;
                RaisePropertyChanged(() => PartnersOriginal);
            }
        }

        /// <summary>
        /// Label on the city picker button; HandleCitySelection resets it to this value when no
        /// city is selected.
        /// </summary>
        private string _selectedCityText = Res.SelectCityText;

        public string SelectedCityText
        {
            get => _selectedCityText;
            set
            {
                if (string.Equals(_selectedCityText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedCityText = value;
                RaisePropertyChanged(() => SelectedCityText);
            }
        }

        private IMvxCommand<CommonSelectableListItemViewModel> _selectItem;

        public IMvxCommand<CommonSelectableListItemViewModel> SelectItem
        {
            get => _selectItem;
            set
            {
                if (Equals(_selectItem, value))
                {
                    return;
                }

                _selectItem = value;
                RaisePropertyChanged(() => SelectItem);
            }
        }

        private ObservableCollection<CommonSelectableListItemViewModel> _cities = new ObservableCollection<CommonSelectableListItemViewModel>
        {
            new CommonSelectableListItemViewModel(),
            new CommonSelectableListItemViewModel(),
            new CommonSelectableListItemViewModel(),
        };

        public ObservableCollection<CommonSelectableListItemViewModel> Cities
        {
            get => _cities;
            set
            {
                if (Equals(_cities, value))
                {
                    return;
                }

                _cities = value;
                RaisePropertyChanged(() => Cities);
            }
        }

        private IMvxCommand _goShowCities;

        public IMvxCommand GoShowCities
        {
            get => _goShowCities;
            set
            {
                if (Equals(_goShowCities, value))
                {
                    return;
                }

                _goShowCities = value;
                RaisePropertyChanged(() => GoShowCities);
            }
        }

        private IMvxCommand _confirmCitySelection;

        public IMvxCommand ConfirmCitySelection
        {
            get => _confirmCitySelection;
            set
            {
                if (Equals(_confirmCitySelection, value))
                {
                    return;
                }

                _confirmCitySelection = value;
                RaisePropertyChanged(() => ConfirmCitySelection);
            }
        }

        private IMvxCommand _selectedCategory;

        public IMvxCommand SelectedCategory
        {
            get => _selectedCategory;
            set
            {
                if (Equals(_selectedCategory, value))
                {
                    return;
                }

                _selectedCategory = value;
                RaisePropertyChanged(() => SelectedCategory);
            }
        }

        /// <summary>
        /// HandleCitiesDisplay sets this to open the city picker and HandleCitySelection clears it
        /// to close it.
        /// </summary>
        private bool _showCities;

        public bool ShowCities
        {
            get => _showCities;
            set
            {
                if (_showCities == value)
                {
                    return;
                }
                _showCities = value;
                RaisePropertyChanged(() => ShowCities);
            }
        }

        public bool HasPartners => Partners.Any();

        #region TeldadexPartners

        private string _keywordText;

        /// <summary>
        /// Private backing wrapper that also raises Keyword, so the bound text updates when the
        /// value is set from inside the class.
        /// </summary>
        private string _keyword
        {
            get => _keywordText;
            set
            {
                if (string.Equals(_keywordText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _keywordText = value;
                RaisePropertyChanged(() => Keyword);
                RaisePropertyChanged(() => _keyword);
            }
        }

        public string Keyword
        {
            get => _keyword;
            set
            {
                if (string.Equals(this.Keyword, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._keyword = value;

                // A blank or whitespace keyword is stored but starts no search, so clearing the
                // box leaves the previous keyword's results on screen until some other reload,
                // which then sends the blank keyword.
                if (!string.IsNullOrWhiteSpace(_keyword))
                {
                    Search();
                }

                RaisePropertyChanged(() => Keyword);
            }
        }

        #endregion


        /// <summary>
        /// Token source for the pending search delay; each Search call swaps in a new one and
        /// cancels the previous one, so only the newest request can complete.
        /// </summary>
        private CancellationTokenSource _throttleCts = new CancellationTokenSource();

        /// <summary>
        /// Both loads are fire-and-forget, so they run concurrently and may finish after the
        /// constructor returns. GetPartners reads the category and city selections at call time,
        /// which here may still be placeholders; an item with no Id fails its Id &gt; 0 test and
        /// never reaches the query.
        /// </summary>
        public KidsViewModel()
        {
            LoadCategories();
            LoadPartners();

            SelectItem = new MvxCommand<CommonSelectableListItemViewModel>(HandleSelectedPartner);
            GoShowCities = new MvxCommand(HandleCitiesDisplay);
            ConfirmCitySelection = new MvxCommand(HandleCitySelection);
            // Separate from each category item's own Command, which goes through FilterViaCategory
            // and reloads from the server after a delay.
            SelectedCategory = new MvxCommand(() =>
            {
                // The category filter runs locally against the last server result, and an item
                // stays only if its CategoryName equals the Name of a selected category. If
                // nothing is selected, or "All" is selected and no partner's category is named
                // like it, the list ends up empty. Without a server result the list stays as it was.
                if (PartnersOriginal != null)
                    Partners =
                        new ObservableCollection<CommonSelectableListItemViewModel>(PartnersOriginal.Where(x =>
                            Categories.Where(y => y.IsSelected).Any(c => c.Name == x.CategoryName)));
            });
        }

        /// <summary>
        /// Debounce: each call cancels the wait started by the previous call and begins a new 1.5 s
        /// wait. Example: keystrokes at 0 ms, 400 ms and 900 ms leave only the last wait running,
        /// so one reload happens at about 2400 ms.
        /// </summary>
        async void Search()
        {
            try
            {
                // Exchange installs the new source before the old one is cancelled, so the delay
                // below waits on the new token.
                Interlocked.Exchange(ref _throttleCts, new CancellationTokenSource()).Cancel();
                // OnlyOnRanToCompletion skips the reload when the delay was cancelled; awaiting
                // that cancelled continuation throws, and the catch swallows it. The continuation
                // runs on the captured synchronization context, so LoadPartners updates bound
                // collections there.
                await Task.Delay(TimeSpan.FromMilliseconds(1500), _throttleCts.Token)
                          .ContinueWith(async task =>
                          {
                              LoadPartners(true);
                          }, CancellationToken.None,
                                  TaskContinuationOptions.OnlyOnRanToCompletion,
                                  TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch
            {
                // do nothing
            }
        }

        /// <summary>
        /// Builds the button label from the selection, then closes the picker and reloads partners
        /// from the server with the new city filter, even when nothing changed. Relies on the All
        /// entry with Id 0 that HandleCitiesDisplay inserts.
        /// </summary>
        async void HandleCitySelection()
        {
            if (Cities.Any(x => x.IsSelected))
            {
                // When All is ticked, its label wins regardless of which other cities are ticked.
                if (Cities.FirstOrDefault(x => x.Id == 0).IsSelected)
                {
                    SelectedCityText = Res.AllText;
                }
                else if (Cities.Where(x => x.IsSelected).Count() > 1)
                {
                    // With several cities ticked, each name is cut to its first three characters,
                    // e.g. Athens and Patras give "Ath,Pat".
                    SelectedCityText = string.Join(",",
                        Cities?.Where(x => x.IsSelected).Select(x => x.Name.Substring(0, 3)));
                }
                else
                {
                    SelectedCityText = Cities.FirstOrDefault(x => x.IsSelected).Name;
                }
            }
            else
            {
                SelectedCityText = Res.SelectCityText;
            }

            ShowCities = false;

            LoadPartners(true);
        }

        /// <summary>
        /// Opens the picker at once and fetches cities only the first time. Once loaded, the All
        /// entry's Id 0 counts as a value, so later calls return early. A failed fetch leaves the
        /// placeholders, so the next open tries again.
        /// </summary>
        async void HandleCitiesDisplay()
        {
            ShowCities = true;

            if (Cities.Any(x => x.Id.HasValue))
            {
                return;
            }

            var dataResult = await TryDataProcessing(x => x.GetCities());

            if (!dataResult.Succeeded)
            {
                return;
            }

            // A new collection instance makes the Cities setter notify the view; the items that
            // follow arrive through collection change events.
            Cities = new ObservableCollection<CommonSelectableListItemViewModel>();

            foreach (var item in dataResult.Result)
            {
                Cities.Add(new CommonSelectableListItemViewModel()
                {
                    Id = item.Id,
                    Name = IsEnglishCulture ? item.NameEn : item.NameEl,
                    IsBusy = false
                });
            }

            // The All entry goes first with Id 0. GetPartners leaves it out through its Id > 0
            // test, and its command mirrors its tick onto every other city.
            Cities.Insert(0, new CommonSelectableListItemViewModel()
            {
                Id = 0,
                Name = Res.AllText,
                Command = new Command<CommonSelectableListItemViewModel>(HandleAllCitiesSelection),
                IsBusy = false
            });
        }

        /// <summary>
        /// Copies the All entry's tick state onto each real city; the server reload waits until the
        /// selection is confirmed.
        /// </summary>
        void HandleAllCitiesSelection(CommonSelectableListItemViewModel item)
        {
            foreach (var city in Cities.Where(x => x.Id != 0))
            {
                city.IsSelected = item.IsSelected;
            }
        }

        /// <summary>
        /// A partner without an Id navigates with 0.
        /// </summary>
        async void HandleSelectedPartner(CommonSelectableListItemViewModel partner)
        {
            await Navigation.Navigate<PartnerDetailsViewModel, int>(partner.Id.GetValueOrDefault());
        }

        /// <summary>
        /// Runs only while no category has an Id; a failed fetch returns null and leaves the
        /// placeholders in place.
        /// </summary>
        async void LoadCategories()
        {
            if (Categories == null || !Categories.Any(x => x.Id.HasValue))
            {
                var categories = await GetCategories();
                if (categories != null)
                {
                    Categories = new ObservableCollection<CommonSelectableListItemViewModel>(categories);
                }
            }
        }

        /// <summary>
        /// forceRefresh bypasses the loaded check, and each server-side filter path passes true.
        /// The fetched list is stored in PartnersOriginal first and copied into a fresh Partners
        /// collection, so later local filtering never shrinks the stored original.
        /// </summary>
        async void LoadPartners(bool forceRefresh = false)
        {
            if (Partners == null || !Partners.Any(x => x.Id.HasValue) || forceRefresh)
            {
                // On failure GetPartners returns null; PartnersOriginal becomes null while
                // Partners keeps what it was showing.
                PartnersOriginal = await GetPartners();
                if (PartnersOriginal != null)
                {
                    Partners = new ObservableCollection<CommonSelectableListItemViewModel>(PartnersOriginal);
                }
            }
        }

        /// <summary>
        /// Sends only selected items with an Id above 0, so All entries and items without an Id are
        /// left out of both id lists; selecting only All therefore sends empty lists. Keyword is
        /// passed as it is, including null or blank.
        /// </summary>
        async Task<IEnumerable<CommonSelectableListItemViewModel>> GetPartners()
        {
            var dataResult = await TryDataProcessing(x => x.GetTeldadexPartnersShortDetails(
                Categories.Where(c => c.Id > 0 && c.IsSelected).Select(y => y.Id),
                Cities.Where(c => c.Id > 0 && c.IsSelected).Select(y => y.Id),
                Keyword));

            if (dataResult.Succeeded)
            {
                // ToList runs the projection once, so PartnersOriginal and Partners share the same
                // item instances instead of re-running the select. The image falls back from the
                // partner image to the category image to an empty string.
                return dataResult.Result.Select(x => new CommonSelectableListItemViewModel
                {
                    Id = x.Id,
                    Name = IsEnglishCulture ? x.PartnerNameEn : x.PartnerNameEl,
                    Image = x.PartnerImage != null ? x.PartnerImage : x.CategoryImage != null ? x.CategoryImage : string.Empty,
                    Description = IsEnglishCulture ? x.DescriptionEn : x.DescriptionEl,
                    CategoryName = x.CategoryName,
                    IsBusy = false
                }).ToList();
            }

            return null;
        }

        /// <summary>
        /// Each real category's Command lands here, which reloads from the server after the
        /// debounce delay with whichever categories are selected by then.
        /// </summary>
        void FilterViaCategory()
        {
            Search();
        }

        /// <summary>
        /// Returns null on failure so LoadCategories can keep the placeholders.
        /// </summary>
        async Task<IEnumerable<CommonSelectableListItemViewModel>> GetCategories()
        {
            var dataResult = await TryDataProcessing(x => x.GetTeldadexCategories());

            if (dataResult.Succeeded)
            {
                var categories = dataResult.Result.Select(x => new CommonSelectableListItemViewModel
                {
                    Id = x.Id,
                    Name = IsEnglishCulture ? x.NameEn : x.NameEl,
                    Image = x.Image != null ? x.Image : string.Empty,
                    Command = new Command(FilterViaCategory),
                    IsBusy = false
                }).ToList();

                // The All entry is inserted first with Id 0 and a fixed inline image; its command
                // applies its tick to every category.
                categories.Insert(0, new CommonSelectableListItemViewModel
                {
                    Id = 0,
                    Name = Res.AllText,
                    Image = "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAACXBIWXMAAAsTAAALEwEAmpwYAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAA7SURBVHgB7dGxEQAgCAPAxCFdwgmcwAlcwiXl6Ci5o4CCb3KXIk041/4w3j3U9PYDQfkD+dgvFNAvAAK4WR7BnLFQWgAAAABJRU5ErkJggg==",
                    Command = new Command<CommonSelectableListItemViewModel>(HandleAllCategoriesSelection),
                    IsBusy = false
                });

                return categories;
            }

            return null;
        }

        /// <summary>
        /// Sets every category, including the All entry itself, to the All entry's state, then
        /// schedules a single debounced reload instead of one per category.
        /// </summary>
        void HandleAllCategoriesSelection(CommonSelectableListItemViewModel item)
        {
            foreach (var category in Categories)
            {
                category.IsSelected = item.IsSelected;
            }
            FilterViaCategory();
        }
    }
}
