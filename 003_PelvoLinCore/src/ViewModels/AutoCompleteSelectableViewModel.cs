/*
 * Lets the user search shops by keyword and pick one, then hands the result back when the view
 * model is closed. Prepare stores the category and facility filters. It then either loads pins at
 * once or sets Keyword, and every Keyword change starts a throttled Search that calls LoadPins
 * after 200 ms without further typing. LoadPins queries the local database and rebuilds
 * Collection. Setting SelectItem or running CloseSearch calls ReturnValue, which closes this view
 * model with the current Collection, Keyword and selected pin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PelvoLin.Core.ViewModels.Map;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross.Commands;
using Xamarin.Forms;

namespace PelvoLin.Core.ViewModels
{
    public class AutoCompleteSelectableViewModel : BaseViewModel<AutoCompleteParamPassing, AutoCompleteResultPassing>
    {
        private string _keyword = "";
        /// <summary>
        /// Holds the source for the pending delay; each Search swaps in a fresh source and cancels
        /// the old one, so only the most recent keystroke's delay can finish.
        /// </summary>
        private CancellationTokenSource _throttleCts = new CancellationTokenSource();

        private IEnumerable<PinItemViewModel> _collection;
        public IEnumerable<PinItemViewModel> Collection
        {
            get => _collection;
            set
            {
                if (Equals(Collection, value))
                    return;
                _collection = value;
                RaisePropertyChanged(() => Collection);
            }
        }

        private IMvxCommand _closeSearch;
        public IMvxCommand CloseSearch
        {
            get => _closeSearch;
            set
            {
                if (Equals(_closeSearch, value))
                    return;
                _closeSearch = value;
                RaisePropertyChanged(() => CloseSearch);
            }
        }

        private PinItemViewModel _selectedItem;
        /// <summary>
        /// Private accessor that raises change notifications for both SelectItem and itself but,
        /// unlike SelectItem's setter, never closes the view model.
        /// </summary>
        private PinItemViewModel _selectItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(_selectedItem, value))
                    return;
                _selectedItem = value;
                RaisePropertyChanged(() => SelectItem);
                RaisePropertyChanged(() => _selectItem);
            }
        }

        /// <summary>
        /// selected item is set so we can return the value, will run method return value
        /// </summary>
        public PinItemViewModel SelectItem
        {
            get => _selectItem;
            set
            {
                if (Equals(SelectItem, value))
                    return;
                // Assigning before ReturnValue puts the new pin into the result that ReturnValue
                // passes to Navigation.Close.
                _selectItem = value;

                ReturnValue();
                RaisePropertyChanged(() => SelectItem);
            }
        }

        private string title;

        public string Title
        {
            get => title;
            set
            {
                if (string.Equals(title, value, StringComparison.Ordinal))
                    return;
                title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public string Keyword
        {
            get => _keyword;
            set
            {
                if (string.Equals(_keyword, value, StringComparison.Ordinal))
                    return;
                _keyword = value;
                RaisePropertyChanged(() => Keyword);
                Search();
            }
        }

        private AutoCompleteParamPassing _parameters;
        private AutoCompleteParamPassing Parameters
        {
            get => _parameters;
            set
            {
                if (Equals(_parameters, value))
                    return;
                _parameters = value;
                RaisePropertyChanged(() => Parameters);
            }
        }

        public AutoCompleteSelectableViewModel()
        {
            CloseSearch = new MvxCommand(() =>
            {
                ReturnValue();
            });
        }

        private async void Search()
        {
            try
            {
                Interlocked.Exchange(ref _throttleCts, new CancellationTokenSource()).Cancel();
                // If the delay is cancelled, the OnlyOnRanToCompletion continuation is cancelled
                // too, awaiting it throws, and the empty catch swallows that; otherwise LoadPins
                // runs on the captured synchronization context. Example: typing "caf" within 200
                // ms cancels the delays for "c" and "ca", so only "caf" reaches LoadPins.
                await Task.Delay(TimeSpan.FromMilliseconds(200), _throttleCts.Token)
                    .ContinueWith(task => { LoadPins(); }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch { }
        }

        /// <summary>
        /// Shared by the selection setter and CloseSearch; when reached through CloseSearch,
        /// SelectedPin is whatever pin was last assigned, or null if none was.
        /// </summary>
        private async void ReturnValue()
        {
            await Navigation.Close(this, new AutoCompleteResultPassing()
            {
                Collection = Collection,
                SearchText = Keyword,
                SelectedPin = _selectItem
            });
   
        }

        public override async void Prepare(AutoCompleteParamPassing parameter)
        {

            // Must come first, because LoadPins and the Search triggered by Keyword both read
            // their filters from Parameters.
            Parameters = parameter;
            // A null or blank search text loads the pins for the filters at once with the empty
            // Keyword, skipping the 200 ms throttle.
            if (string.IsNullOrWhiteSpace(parameter.SearchText))
            {
                LoadPins();
            }
            else
            {
                Keyword = parameter.SearchText;
            }
        }

        private async void LoadPins()
        {
            var result = await LocalDb.GetallShopsAsync(Parameters.Facilities, Parameters.Categories, Keyword, false);

            // A null query result leaves Collection null rather than empty. Names follow the UI
            // culture, blank coordinates become 0, and an empty PinImage falls back to the
            // category image; ToList builds the view models once so later enumerations reuse them.
            Collection = result?.Select(x => new PinItemViewModel()
            {
                Id = x.ShopId,
                Name = (IsEnglishCulture) ? x.ShopTitleEn : x.ShopTitleEl,
                Lat = (string.IsNullOrWhiteSpace(x.Latitude)) ? 0 : TryConvertToDouble(x.Latitude),
                Long = (string.IsNullOrWhiteSpace(x.Longitude)) ? 0 : TryConvertToDouble(x.Longitude),
                PinImage = string.IsNullOrEmpty(x.PinImage) ? x.CategoryImage : x.PinImage
            }).ToList();
        }
    }

    public class AutoCompleteParamPassing
    {
        
        /// <summary>
        /// The constructor overwrites this default, so it can end up null; Prepare treats null like
        /// blank.
        /// </summary>
        public string SearchText { get; set; } = "";

        public AutoCompleteParamPassing(IEnumerable<int?> categories,IEnumerable<int?> facilities ,string searchText)
        {
            Categories = categories;
            Facilities = facilities;
            SearchText = searchText;
        }

        /// <summary>
        /// Category filter
        /// </summary>
        public IEnumerable<int?> Categories { get; set; }
        /// <summary>
        /// facilities filter
        /// </summary>
        public IEnumerable<int?> Facilities { get; set; }

    }

    public class AutoCompleteResultPassing
    {
        public IEnumerable<PinItemViewModel> Collection { get; set; }

        public string SearchText { get; set; } = "";

        public PinItemViewModel SelectedPin { get; set; }
    }
}
