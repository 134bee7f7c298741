/*
 * Supplies the shared plumbing for the app's MvvmCross view models. This covers services resolved
 * lazily from the IoC container, back and landing-page commands, an IsBusy flag, analytics
 * logging, root navigation and logout. Data calls go through TryDataProcessing, which sets IsBusy
 * and shows a loading dialog around the awaited work. It then maps the response or any exception
 * to a DataProcessingResult and shows an alert for failures. Generic subclasses add an abstract
 * Prepare for navigation parameters, and the result-returning base cancels its pending completion
 * source when the view is finally destroyed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using PelvoLin.Api.Models;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Enums;
using PelvoLin.Core.Services;
using PelvoLin.Core.Services.Interfaces;
using Acr.UserDialogs;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace PelvoLin.Core.ViewModels.Shared
{
    /// <summary>
    /// Base for view models that hand a value back to their caller; the completion source held here
    /// is the one ViewDestroy cancels.
    /// </summary>
    public abstract class BaseViewModelResult<TResult> : BaseViewModel, IMvxViewModelResult<TResult>
    {
        private TaskCompletionSource<object> closeCompletionSource;

        public TaskCompletionSource<object> CloseCompletionSource
        {
            get => closeCompletionSource;
            set
            {
                if (Equals(CloseCompletionSource, value))
                    return;

                closeCompletionSource = value;
                RaisePropertyChanged(nameof(CloseCompletionSource));
            }
        }

        /// <summary>
        /// When the view is finishing and the source is set but its task is neither completed nor
        /// faulted, the source is cancelled so anything awaiting its Task sees a cancellation
        /// instead of staying pending. A view torn down with viewFinishing false leaves the source
        /// untouched. The base call runs afterwards in every case.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing)
            {
                if (CloseCompletionSource?.Task.IsCompleted == false &&
                    !CloseCompletionSource.Task.IsFaulted)
                    CloseCompletionSource?.TrySetCanceled();
            }

            base.ViewDestroy(viewFinishing);
        }
    }

    public class BaseViewModel : MvxViewModel
    {
        private IUserDialogs _userDialog;
        private IMvxNavigationService _INavigationService;
        private IPreferencesService _preferences;
        private IIdentityService _identity;
        private IDataService _dataService;
        private ICultureService _culture;
        private IMediaAuthService _mediaAuth;
        private ILocalDbService _localDb;
        private IFirebaseAnalyticsService _firebaseAnalyticsService;
        private IMvxCommand _goLandingPage;
        private IMvxCommand _goBack;
        private bool _isBusy;

        /// <summary>
        /// Each service property resolves its interface from the IoC container on first access and
        /// caches it in the backing field, so later reads reuse that instance; UserDialog instead
        /// takes the static UserDialogs.Instance.
        /// </summary>
        protected IFirebaseAnalyticsService FirebaseAnalyticsService => _firebaseAnalyticsService ?? (_firebaseAnalyticsService = Mvx.IoCProvider.Resolve<IFirebaseAnalyticsService>());
        protected ILocalDbService LocalDb => _localDb ?? (_localDb = Mvx.IoCProvider.Resolve<ILocalDbService>());
        protected IMvxNavigationService Navigation => _INavigationService ?? (_INavigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>());
        protected IMediaAuthService MediaAuth => _mediaAuth ?? (_mediaAuth = Mvx.IoCProvider.Resolve<IMediaAuthService>());
        protected ICultureService Culture => _culture ?? (_culture = Mvx.IoCProvider.Resolve<ICultureService>());
        protected IUserDialogs UserDialog => _userDialog ?? (_userDialog = UserDialogs.Instance);
        protected IPreferencesService Preference => _preferences ?? (_preferences = Mvx.IoCProvider.Resolve<IPreferencesService>());
        protected IIdentityService Identity => _identity ?? (_identity = Mvx.IoCProvider.Resolve<IIdentityService>());
        protected IDataService DataService => _dataService ?? (_dataService = Mvx.IoCProvider.Resolve<IDataService>());
        public IMvxCommand GoLandingPage
        {
            get => _goLandingPage;
            set
            {
                if (Equals(_goLandingPage, value))
                    return;

                _goLandingPage = value;
                RaisePropertyChanged(() => GoLandingPage);
            }
        }
        public IMvxCommand GoBack
        {
            get => _goBack;
            set
            {
                if (Equals(_goBack, value))
                    return;

                _goBack = value;
                RaisePropertyChanged(() => GoBack);
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy == value)
                    return;

                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public bool IsEnglishCulture
        {
            get
            {
                // True only when the culture service returns exactly "en-gb"; the comparison is
                // ordinal and case-sensitive, so "en-GB" or any other culture gives false.
                return Culture.GetCurrentCulture() == "en-gb";
            }
        }

        /// <summary>
        /// The commands are built here so every derived view model gets them; GoBack asks the
        /// navigation service to close this view model.
        /// </summary>
        public BaseViewModel()
        {
            GoLandingPage = new MvxCommand(HandleGoLandingPage);
            GoBack = new MvxCommand(async () =>
            {
                await Navigation.Close(this);
            });
        }

        public virtual void OnAppearing()
        {

        }

        public virtual void OnDisappearing()
        {

        }
        public async void HandleGoLandingPage()
        {
            await Navigation.Navigate<LandingViewModel>();
        }

        /// <summary>
        /// Maps a login provider to a lowercase name; None and any value not listed both fall
        /// through to "normal".
        /// </summary>
        protected string socialMediaModelToString(SocialMediaType t)
        {
            switch (t)
            {
                case SocialMediaType.Facebook:
                    return "facebook";
                case SocialMediaType.Google:
                    return "google";
                case SocialMediaType.Apple:
                    return "apple";
                case SocialMediaType.None:
                default:
                    return "normal";
            }
        }

        public async void logFirebaseEvent(FirebaseEventStatus.FirebaseEventTypes type)
        {
            logFirebaseEvent(type, null);
        }

        /// <summary>
        /// Event names come from FirebaseEventStatus.convertEnumToString. The overload with
        /// parameters is used only when extraInfoParams is non-null, so the one-argument form above
        /// logs a bare event.
        /// </summary>
        public async void logFirebaseEvent(FirebaseEventStatus.FirebaseEventTypes type, Dictionary<string, string> extraInfoParams)
        {
            if (extraInfoParams != null)
            {
                this.FirebaseAnalyticsService.LogEvent(FirebaseEventStatus.convertEnumToString(type), extraInfoParams);
            }
            else
            {
                this.FirebaseAnalyticsService.LogEvent(FirebaseEventStatus.convertEnumToString(type));
            }
        }

        /// <summary>
        /// Parses with the invariant culture so a dot is the decimal separator whatever the device
        /// locale: "12.5" gives 12.5. Null gives 0, and unparsable or out-of-range text is caught
        /// and also returns 0, which callers cannot tell apart from a real zero.
        /// </summary>
        public double TryConvertToDouble(string coord)
        {
            try
            {
                return Convert.ToDouble(coord, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Navigates to T with a bundle whose single entry sets NavigationMode to ReplaceRootOut,
        /// passed to the navigation service as presentation data.
        /// </summary>
        protected async Task NavigateToRoot<T>() where T : IMvxViewModel
        {
            var bundle = new MvxBundle(new Dictionary<string, string>()
            {
                { "NavigationMode", "ReplaceRootOut" },
            });

            await Navigation.Navigate<T>(bundle);
        }
        /// <summary>
        /// Runs func against DataService through the overload below, with its type fixed to the
        /// non-generic DataProcessingResult, then unwraps the outcome. An inner Result that is
        /// already a DataProcessingResult&lt;T&gt; is returned as is. Otherwise a new result copies
        /// ErrorMessage and Succeeded from the inner result if there is one, or takes the wrapper's
        /// ErrorMessage with Succeeded false. For example, a thrown exception leaves Result null,
        /// so the caller gets the error text with Succeeded false. When T is DataProcessingResult
        /// itself and Result is null, an empty result is returned.
        /// </summary>
        protected async Task<DataProcessingResult<T>> TryDataProcessing<T>(Func<IDataService, Task<DataProcessingResult<T>>> func, bool presentBusyState = true, Func<Exception, Task<bool>> onErrorCustomHandler = null, bool showLoading = true, bool addFakeDelay = false)
        {
            var result = await TryDataProcessing<DataProcessingResult>(async () =>
            {
                return await func(DataService);
            }, presentBusyState, onErrorCustomHandler, showLoading, addFakeDelay);

            if (result.Result is DataProcessingResult<T> result2)
            {
                return result2;
            }
            else
            {
                if (typeof(T) == typeof(DataProcessingResult) && result.Result == null)
                {
                    return new DataProcessingResult<T>();
                }

                return new DataProcessingResult<T>
                {
                    ErrorMessage = result.Result?.ErrorMessage ?? result.ErrorMessage,
                    Succeeded = result.Result?.Succeeded ?? false
                };
            }
        }

        /// <summary>
        /// Wraps one awaited call with busy and loading feedback and turns its outcome into a
        /// DataProcessingResult&lt;T&gt;. An ApiResult response is reported only as success, or as
        /// failure with its error message, and carries no Result. Any other response is stored
        /// through an as-cast, so a value of another type ends up as a null Result.
        /// </summary>
        protected async Task<DataProcessingResult<T>> TryDataProcessing<T>(Func<Task<T>> func, bool presentBusyState = true, Func<Exception, Task<bool>> onErrorCustomHandler = null, bool showLoading = true, bool addFakeDelay = false) where T : class
        {
            try
            {
                if (presentBusyState)
                    IsBusy = true;

                // Exceptions from the dialog are caught here so a failing loading indicator cannot
                // abort the data call itself.
                if (showLoading)
                {
                    try
                    {
                        UserDialog.ShowLoading();
                    }
                    catch (Exception ex)
                    {
                    }
                }

                var response = await func();

                // Optional fixed 900 ms pause after the call finishes, keeping the busy state and
                // loading dialog visible that much longer.
                if (addFakeDelay)
                {
                    await Task.Delay(900);
                }

                if (response is ApiResult result)
                {
                    if (result.IsSuccessful)
                    {
                        return new DataProcessingResult<T>();
                    }
                    else
                    {
                        return new DataProcessingResult<T>()
                        {
                            ErrorMessage = result.GetErrorMessage()
                        };
                    }
                }
                return new DataProcessingResult<T>()
                {
                    Result = response as T
                };
            }
            catch (ApiErrorException ax)
            {
                // API errors always alert with the exception message, bypassing
                // onErrorCustomHandler, and return a result with no ErrorMessage set.
                NotifyError(ax.Message);
                return new DataProcessingResult<T>();
            }
            catch (WebException)
            {
                // Network failures call the custom handler with null rather than the exception.
                // The alert shows only when the handler returns true, or always when no handler is
                // given, and the offline message is returned either way.
                const string message = "You are offline";
                if (onErrorCustomHandler != null)
                {
                    if (await onErrorCustomHandler(null))
                        NotifyError(message);
                }
                else
                    NotifyError(message);

                return new DataProcessingResult<T>()
                {
                    ErrorMessage = message
                };
            }
            catch (Exception ex)
            {
                // Every other exception follows the same handler rule but passes the exception
                // itself, and the returned message ends with ex.Message.
                var message = "an error unexpected occurred: " + ex.Message;
                if (onErrorCustomHandler != null)
                {
                    if (await onErrorCustomHandler(ex))
                        NotifyError(message, ex);
                }
                else
                    NotifyError(message, ex);

                return new DataProcessingResult<T>()
                {
                    ErrorMessage = message
                };
            }
            finally
            {
                // Runs after a normal return and after every caught error, so IsBusy and the
                // loading dialog are reset on all paths. IsBusy goes false even if it was already
                // true before this call began.
                if (presentBusyState)
                    IsBusy = false;

                if (showLoading)
                {
                    try
                    {
                        UserDialog.HideLoading();
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Shows message in a single alert dialog.
        /// </summary>
        void NotifyError(string message, Exception ex = null)
        {
            UserDialog.Alert(message);
        }

        /// <summary>
        /// Identity is cleared first, so it is already empty when the landing page is shown as the
        /// new root.
        /// </summary>
        public async Task Logout()
        {
            Identity.Clear();
            await NavigateToRoot<LandingViewModel>();
        }
    }

    /// <summary>
    /// Base for view models that take a navigation parameter; subclasses must implement Prepare to
    /// receive it.
    /// </summary>
    public abstract class BaseViewModel<TParameter> : BaseViewModel, IMvxViewModel<TParameter>
    {
        public abstract void Prepare(TParameter parameter);
    }

    /// <summary>
    /// Pairs a navigation parameter with a returned result and inherits the completion-source
    /// cancellation from BaseViewModelResult.
    /// </summary>
    public abstract class BaseViewModel<TParameter, TResult> :
    BaseViewModelResult<TResult>,
    IMvxViewModel<TParameter, TResult>
    {
        public abstract void Prepare(TParameter parameter);
    }
}
