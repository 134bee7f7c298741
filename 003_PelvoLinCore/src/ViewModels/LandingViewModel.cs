/*
 * Drives the landing screen with bindable commands for plain login, registration, language choice
 * and Google, Facebook and Apple sign-in. Every successful social sign-in goes to one shared
 * handler. Each provider path builds a SocialMediaModel from the provider's user data and passes
 * it to HandleSocialMediaNavigation. That handler asks the data layer whether the email is
 * registered, then opens registration, logs in and opens the dashboard, or shows an alert. On
 * Android the Facebook result arrives as a MessagingCenter message, subscribed in the constructor
 * and removed in ViewDisappearing; on iOS, Facebook and Apple are commands.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Enums;
using PelvoLin.Core.Resources;
using PelvoLin.Core.Services;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross;
using MvvmCross.Commands;
using Newtonsoft.Json.Linq;
using Plugin.GoogleClient;
using Plugin.GoogleClient.Shared;
using PelvoLin.Core.ViewModels.Common;
using Plugin.FacebookClient;
using Xamarin.Forms;
using PelvoLin.Core.Services.Interfaces;

namespace PelvoLin.Core.ViewModels
{
    public class LandingViewModel : BaseViewModel
    {
        private IMvxCommand _goLogin;
        private IMvxCommand _goRegister;
        private IMvxCommand _goLoginWithGoogle;
        private IMvxCommand _goLoginWithApple;
        /// <summary>
        /// Cached on first use by the AppleSignInService property rather than received through the
        /// constructor.
        /// </summary>
        private IAppleSignInService _appleSignInService;

        /// <summary>
        /// Simple Login
        /// </summary>
        /// <value>The go login.</value>
        public IMvxCommand GoLogin
        {
            get => _goLogin;
            set
            {
                // Skips both the assignment and the change notification when the same command
                // instance is set again, so bindings refresh only on a real change; the other
                // command setters follow the same pattern.
                if (Equals(_goLogin, value))
                    return;

                _goLogin = value;
                RaisePropertyChanged(() => GoLogin);
            }
        }

        /// <summary>
        /// Simple Register
        /// </summary>
        /// <value>The go register.</value>
        public IMvxCommand GoRegister
        {
            get => _goRegister;
            set
            {
                if (Equals(_goRegister, value))
                    return;

                _goRegister = value;
                RaisePropertyChanged(() => GoRegister);
            }
        }

        /// <summary>
        /// Google Login / Register.
        /// </summary>
        /// <value>The go login with google.</value>
        public IMvxCommand GoLoginWithGoogle
        {
            get => _goLoginWithGoogle;
            set
            {
                if (Equals(_goLoginWithGoogle, value))
                    return;

                _goLoginWithGoogle = value;
                RaisePropertyChanged(() => GoLoginWithGoogle);
            }
        }

        /// <summary>
        /// A null service yields false instead of throwing, through the null-conditional access and
        /// the == true comparison.
        /// </summary>
        public bool IsAppleSignInAvailable => AppleSignInService?.IsAvailable == true;

        /// <summary>
        /// Resolved from the MvvmCross container the first time it is read and reused afterwards;
        /// on iOS the constructor's IsAppleSignInAvailable check is what first reads it.
        /// </summary>
        protected IAppleSignInService AppleSignInService =>
            _appleSignInService ?? (_appleSignInService = Mvx.IoCProvider.Resolve<IAppleSignInService>());

        /// <summary>
        /// Apple Login / Register.
        /// </summary>
        /// <value>The go login with apple.</value>
        public IMvxCommand GoLoginWithApple
        {
            get => _goLoginWithApple;
            set
            {
                if (Equals(_goLoginWithApple, value))
                    return;

                _goLoginWithApple = value;
                RaisePropertyChanged(() => GoLoginWithApple);
            }
        }

        private IMvxCommand _goLoginWithFacebook;

        public IMvxCommand GoLoginWithFacebook
        {
            get => _goLoginWithFacebook;
            set
            {
                if (Equals(_goLoginWithFacebook, value))
                    return;

                _goLoginWithFacebook = value;
                RaisePropertyChanged(() => GoLoginWithFacebook);
            }
        }

        private IMvxCommand _goSelectLanguage;
        public static EventHandler OnPresenter;

        /// <summary>
        /// Select Language
        /// </summary>
        /// <value>The go select language.</value>
        public IMvxCommand GoSelectLanguage
        {
            get => _goSelectLanguage;
            set
            {
                if (Equals(_goSelectLanguage, value))
                    return;

                _goSelectLanguage = value;
                RaisePropertyChanged(() => GoSelectLanguage);
            }
        }



        /// <summary>
        /// Initializes a new instance of the <see cref="LandingViewModel"/> class.
        /// </summary>
        public LandingViewModel()
        {
            // Only these four commands are created on every platform; GoLoginWithFacebook and
            // GoLoginWithApple are created only in the iOS branch, so on Android both stay null,
            // and on iOS the Apple command stays null when sign-in is unavailable.
            GoSelectLanguage = new MvxCommand(HandleLanguageSelection);
            GoLogin = new MvxCommand(HandleLoginNavigation);
            GoRegister = new MvxCommand(HandleRegisterNavigation);
            GoLoginWithGoogle = new MvxCommand(GoogleClicked);
            if (Device.RuntimePlatform == Device.Android)
            {
                // On Android the Facebook login result arrives as a "FacebookLogin" message sent
                // by the Application instead of through a command; the subscription stays active
                // until ViewDisappearing removes it.
                MessagingCenter.Subscribe<Application, SocialMediaModel>(this, "FacebookLogin", async (sender, evt) =>
                {
                    if (evt.IsValid)
                    {
                        // The provider type is set here so that HandleSocialMediaNavigation maps
                        // it to the Facebook provider name.
                        evt.SocialMediaType = SocialMediaType.Facebook;
                        HandleSocialMediaNavigation(evt);
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            UserDialog.Alert(Res.AuthenticationErrorAlertMessage, Res.AuthenticationErrorAlertTitle);
                        });
                    }
                });
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                GoLoginWithFacebook = new MvxCommand(async () =>
                {
                    await LoginWithFacebookIos();
                });
                
                if (IsAppleSignInAvailable)
                {
                    GoLoginWithApple = new MvxCommand(async () =>
                    {
                        await HandleLoginWithApple();
                    });
                }
            }
        }

        private async Task HandleLoginWithApple()
        {
            // A null identity ends the flow with no navigation and no alert.
            var appleIdentity = await AppleSignInService.SignInAsync();

            var socialMedia = new SocialMediaModel();

            if (appleIdentity != null)
            {
                // Apple supplies separate given and family names, which map to Name and LastName;
                // the Facebook path fills only Name.
                socialMedia = new SocialMediaModel
                {
                    Email = appleIdentity.Email,
                    Id = appleIdentity.UserId,
                    Name = appleIdentity.Name,
                    LastName = appleIdentity.Surname,
                    SocialMediaType = SocialMediaType.Apple
                };
                HandleSocialMediaNavigation(socialMedia);
            }
        }

        private async void HandleLanguageSelection()
        {
            // Passes NavigationEnum.Landing as the navigation parameter to the language preference
            // page.
            await Navigation.Navigate<LanguagePreferenceViewModel, NavigationEnum>(NavigationEnum.Landing);
        }

        private async Task LoginWithFacebookIos()
        {
            string[] permissions = { "email", "public_profile" };
            var response = await CrossFacebookClient.Current.LoginAsync(permissions, FacebookPermissionType.Read);

            // Only a completed login goes on to fetch user data; the canceled, unauthorized and
            // error cases end without any message.
            switch (response.Status)
            {
                case FacebookActionStatus.Completed:
                    await LoadFacebookData();
                    break;

                case FacebookActionStatus.Canceled:
                    break;

                case FacebookActionStatus.Unauthorized:
                    break;

                case FacebookActionStatus.Error:
                    break;
            }
        }

        private async Task LoadFacebookData()
        {
            // Requests the id, email and name fields; the returned Data is JSON text that is
            // parsed below.
            var response = await CrossFacebookClient.Current.RequestUserDataAsync(
                new string[] { "id", "email", "name" },
                new string[] { }, FacebookPermissionType.Read);

            // Without data there is nothing to parse, so the flow stops without navigating.
            if (response?.Data == null)
                return;

            var data = JObject.Parse(response?.Data);
            // Missing JSON fields become empty strings instead of null; the single name field goes
            // into Name, and LastName is left unset.
            var socialMedia = new SocialMediaModel
            {
                Id = data["id"]?.ToString() ?? "",
                Name = data["name"]?.ToString() ?? "",
                Email = data["email"]?.ToString() ?? "",
                SocialMediaType = SocialMediaType.Facebook,
            };
            HandleSocialMediaNavigation(socialMedia);
        }

        /// <summary>
        /// Handles login navigation
        /// </summary>
        public async void HandleLoginNavigation()
        {
            await Navigation.Navigate<LoginViewModel>();
        }

        /// <summary>
        /// Handles register navigation.
        /// </summary>
        public async void HandleRegisterNavigation()
        {
            await Navigation.Navigate<RegisterViewModel>();
        }

        /// <summary>
        /// Googles the clicked.
        /// </summary>
        private async void GoogleClicked()
        {
            // The handler is attached before the login starts because the result comes back
            // through OnLogin; the handler detaches itself once an event arrives.
            MediaAuth.GoogleClientManager.OnLogin += GoogleClientManager_OnLogin;
            var result = await MediaAuth.GoogleLogin();
            // A non-null result from GoogleLogin has its Message shown in an alert under the error
            // title.
            if (result != null)
            {
                await UserDialog.AlertAsync(result.Message, Res.ContactUsErrorTitle);
            }
        }

        private void GoogleClientManager_OnLogin(object sender, Plugin.GoogleClient.GoogleClientResultEventArgs<Plugin.GoogleClient.Shared.GoogleUser> e)
        {
            // Only a completed status with user data continues; any other outcome falls through to
            // the unsubscribe below.
            if (e.Data != null && e.Status == GoogleActionStatus.Completed)
            {
                // GivenName goes into Name, and a missing family name becomes an empty string.
                var socialMedia = new SocialMediaModel
                {
                    Email = e.Data.Email,
                    Name = e.Data.GivenName,
                    LastName = e.Data.FamilyName ?? string.Empty,
                    Id = e.Data.Id,
                    SocialMediaType = SocialMediaType.Google
                };
                HandleSocialMediaNavigation(socialMedia);
            }
            // Runs for every outcome, so the subscription made by this click is removed after one
            // event.
            MediaAuth.GoogleClientManager.OnLogin -= GoogleClientManager_OnLogin;
        }

        /// <summary>
        /// Shared step for all providers: maps the provider type to its name, checks registration
        /// by email, provider name and provider id, then routes on RegistrationStatus. For example,
        /// a Google user unknown to the backend gets NotRegistered, and RegisterViewModel opens
        /// with the model as its parameter. A returning social user gets RegisteredAsSocialMedia,
        /// is logged in and is sent to the dashboard.
        /// </summary>
        private async void HandleSocialMediaNavigation(SocialMediaModel model)
        {
            var socialMedia = socialMediaModelToString(model.SocialMediaType);
            // A null email is sent as an empty string.
            DataProcessingResult<RegistrationStatus> result = await TryDataProcessing(x => x.UserEmailExist(model.Email ?? "", socialMedia, model.Id));

            // The provider session is logged out right after the check, before the result is
            // inspected, whether or not the check succeeded.
            MediaAuth?.Logout();

            // If the registration check did not succeed, this method does nothing further.
            if (result.Succeeded)
            {
                if (result.Result == RegistrationStatus.NotRegistered)
                {
                    await Navigation.Navigate<RegisterViewModel, SocialMediaModel>(model);
                }
                else if (result.Result == RegistrationStatus.RegisteredAsSocialMedia)
                {
                    // The provider id is passed in two argument positions, together with the email
                    // and provider name.
                    var resultLogin = await TryDataProcessing(x =>
                        x.Login(model.Email ?? "", model.Id, socialMedia, model.Id));
                    if (resultLogin.Succeeded)
                    {
                        // The login analytics event is logged only after a successful social
                        // login, just before the dashboard opens.
                        logFirebaseEvent(FirebaseEventStatus.FirebaseEventTypes.login);
                        await Navigation.Navigate<DashboardViewModel>();
                    }
                    else
                    {
                        await UserDialog.AlertAsync("We could not log you in. Please contact our support for more information");
                        return;
                    }
                }
                else if (result.Result == RegistrationStatus.ExistingSimpleRegistration)
                {
                    // An email with an existing simple registration is not logged in through the
                    // social provider; an alert is shown instead. Any other status ends without
                    // action.
                    await UserDialog.AlertAsync(Res.LandingEmailAlreadyRegisteredMessage);
                }
            }
        }

        /// <summary>
        /// Views the disappearing.
        /// </summary>
        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
            // Removes the Android Facebook subscription made in the constructor; on iOS no
            // subscription was made, so there is nothing to remove.
            MessagingCenter.Unsubscribe<Application, SocialMediaModel>(this, "FacebookLogin");
        }
    }
}
