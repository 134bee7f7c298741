/*
 * Backs the sign-up form, both for plain registration and for finishing a sign-up that started
 * from a social media account. Bound properties hold the form fields, the consent flags and the
 * popup visibility, and each setter raises PropertyChanged only when the value really changes. The
 * constructor wires the commands. GoRegister runs HandleRegister, which checks consents, password
 * rules and blank fields in turn before calling Register through TryDataProcessing. The two Show
 * handlers fill an HTML source from the app content in Preference and open a popup, and Prepare
 * prefills the form from an incoming social media model.
 */
using System;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Enums;
using PelvoLin.Core.Resources;
using PelvoLin.Core.Services.Interfaces;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross.Commands;
using Xamarin.Forms;

namespace PelvoLin.Core.ViewModels
{
    public class RegisterViewModel : BaseViewModel<SocialMediaModel>
    {
        private string firstName = string.Empty;
        public string FirstName
        {
            get => firstName;
            set
            {

                if (string.Equals(firstName, value, StringComparison.Ordinal))
                    return;
                firstName = value;
                RaisePropertyChanged(() => FirstName);
            }
        }

        private string lastName = string.Empty;
        public string LastName
        {
            get => lastName;
            set
            {

                if (string.Equals(lastName, value, StringComparison.Ordinal))
                    return;
                lastName = value;
                RaisePropertyChanged(() => LastName);
            }
        }

        private string email = string.Empty;
        public string Email
        {
            get => email;
            set
            {

                if (string.Equals(email, value, StringComparison.Ordinal))
                    return;
                email = value;
                RaisePropertyChanged(() => Email);
            }
        }

        private string password = string.Empty;
        public string Password
        {
            get => password;
            set
            {
                if (string.Equals(password, value, StringComparison.Ordinal))
                    return;
                password = value;
                RaisePropertyChanged(() => Password);
            }
        }

        /// <summary>
        /// Unlike the other text fields this starts as null; the blank checks in HandleRegister
        /// treat null and empty alike.
        /// </summary>
        private string confirmPassword;
        public string ConfirmPassword
        {
            get => confirmPassword;
            set
            {
                if (string.Equals(confirmPassword, value, StringComparison.Ordinal))
                    return;
                confirmPassword = value;
                RaisePropertyChanged(() => ConfirmPassword);
            }
        }

        /// <summary>
        /// Must be true before HandleRegister does anything beyond showing an alert.
        /// </summary>
        private bool isTermsAggreed;
        public bool IsTermsAggreed
        {
            get => isTermsAggreed;
            set
            {
                if (isTermsAggreed == value)
                    return;

                isTermsAggreed = value;
                RaisePropertyChanged(() => IsTermsAggreed);
            }
        }

        private bool isDataProcessingAggreed;
        /// <summary> is the data processing agreed
        /// </summary>
        public bool IsDataProcessingAggreed
        {
            get => isDataProcessingAggreed;
            set
            {
                if (isDataProcessingAggreed == value)
                    return;

                isDataProcessingAggreed = value;
                RaisePropertyChanged(() => IsDataProcessingAggreed);
            }
        }

        private bool isSocialMedia;

        /// <summary> 
        /// is the register page opened by social media 
        /// </summary>
        public bool IsSocialMedia
        {
            get => isSocialMedia;
            set
            {
                if (isSocialMedia == value)
                    return;

                isSocialMedia = value;
                RaisePropertyChanged(() => IsSocialMedia);
            }
        }

        /// <summary>
        /// Within this class it is only ever set to true, by HandleShowTermsAndConditions.
        /// </summary>
        private bool showTermsAndConditions;
        /// <summary>
        /// show the terms and conditions popover
        /// </summary>
        public bool ShowTermsAndConditions
        {
            get => showTermsAndConditions;
            set
            {
                if (showTermsAndConditions == value)
                    return;

                showTermsAndConditions = value;
                RaisePropertyChanged(() => ShowTermsAndConditions);
            }
        }

        /// <summary>
        /// Starts as Normal and changes only in Prepare; HandleRegister passes it to Register
        /// through socialMediaModelToString.
        /// </summary>
        private SocialMediaType socialMediaType = SocialMediaType.Normal;
        /// <summary>
        /// used for checking and notifying what type of social media is used (if one)
        /// </summary>
        public SocialMediaType SocialMediaType
        {
            get => socialMediaType;
            set
            {
                if (socialMediaType == value)
                    return;

                socialMediaType = value;
                RaisePropertyChanged(() => SocialMediaType);
            }
        }

        private IMvxCommand goLogin;
        public IMvxCommand GoLogin
        {
            get => goLogin;
            set
            {
                if (Equals(goLogin, value)) return;
                goLogin = value;
                RaisePropertyChanged(() => GoLogin);
            }
        }

        private IMvxCommand goRegister;
        public IMvxCommand GoRegister
        {
            get => goRegister;
            set
            {
                if (Equals(goRegister, value)) return;
                goRegister = value;
                RaisePropertyChanged(() => GoRegister);
            }
        }

        private IMvxCommand goShowTermsAndConditions;
        /// <summary>
        /// command to show the terms and conditions
        /// </summary>
        public IMvxCommand GoShowTermsAndConditions
        {
            get => goShowTermsAndConditions;
            set
            {
                if (Equals(goShowTermsAndConditions, value)) return;
                goShowTermsAndConditions = value;
                RaisePropertyChanged(() => GoShowTermsAndConditions);
            }
        }

        /// <summary>
        /// The Show handler writes Html into this existing instance, so this property's setter and
        /// its notification don't run at that point.
        /// </summary>
        private HtmlWebViewSource termsAndConditionsHtml = new HtmlWebViewSource();
        /// <summary>
        /// html for the terms and conditions html
        /// </summary>
        public HtmlWebViewSource TermsAndConditionsHtml
        {
            get => termsAndConditionsHtml;
            set
            {
                if (Equals(termsAndConditionsHtml, value)) return;
                termsAndConditionsHtml = value;
                RaisePropertyChanged(() => TermsAndConditionsHtml);
            }
        }

        private IMvxCommand goShowDataProcessing;

        public IMvxCommand GoShowDataProcessing
        {
            get => goShowDataProcessing;
            set
            {
                if (Equals(goShowDataProcessing, value)) return;
                goShowDataProcessing = value;
                RaisePropertyChanged(() => GoShowDataProcessing);
            }
        }

        private HtmlWebViewSource dataProcessingHtml = new HtmlWebViewSource();

        public HtmlWebViewSource DataProcessingHtml
        {
            get => dataProcessingHtml;
            set
            {
                if (Equals(dataProcessingHtml, value)) return;
                dataProcessingHtml = value;
                RaisePropertyChanged(() => DataProcessingHtml);
            }
        }

        private bool showDataProcessing = false;
        public bool ShowDataProcessing
        {
            get => showDataProcessing;
            set
            {
                if (showDataProcessing==value)
                {
                    return;
                }
                showDataProcessing = value;
                RaisePropertyChanged(() => ShowDataProcessing);
            }
        }

        public RegisterViewModel()
        {

            GoLogin = new MvxCommand(async () =>
            {
                await Navigation.Navigate<LoginViewModel>();
            });
            GoRegister = new MvxCommand(HandleRegister);
            GoShowTermsAndConditions = new MvxCommand(HandleShowTermsAndConditions);
            GoShowDataProcessing = new MvxCommand(HandleShowDataProcessing);

        }

        private void HandleShowDataProcessing()
        {
            // show the html
            var result = Preference.GetAppContent();
            // Uses DataProcessingEl unless the culture is English, in which case it uses
            // DataProcessingEn. If GetAppContent returns null, formText is null and the
            // concatenation yields just the empty html and body tags, so the popup opens blank.
            var formText = (!IsEnglishCulture) ? result?.DataProcessingEl : result?.DataProcessingEn;

            // Html is set on the existing DataProcessingHtml object, so only ShowDataProcessing
            // raises a notification here.
            DataProcessingHtml.Html = "<html><body>" + formText + "</body></html>";

            ShowDataProcessing = true;
        }

        private void HandleShowTermsAndConditions()
        {
            var result = Preference.GetAppContent();
            // Same pattern as the data processing popup: the culture picks TermsAndconditionsEl or
            // TermsAndconditionsEn, and null app content gives an empty page.
            var formText = (!IsEnglishCulture) ? result?.TermsAndconditionsEl : result?.TermsAndconditionsEn;

            TermsAndConditionsHtml.Html = "<html><body>" + formText + "</body></html>";

            ShowTermsAndConditions = true;
        }

        /// <summary>
        /// Every call marks the form as a social media sign-up, whatever the parameter holds.
        /// </summary>
        public override void Prepare(SocialMediaModel parameter)
        {
            IsSocialMedia = true;
            SocialMediaType = parameter.SocialMediaType;
            // Null email or names become empty strings, so the blank-field check later rejects
            // them with the empty-fields message.
            Email = parameter.Email ?? "";
            FirstName = parameter.Name ?? "";
            LastName = parameter.LastName ?? "";
            // The social account Id fills both password fields so the match check in
            // HandleRegister passes; it still has to be at least eight characters to pass the
            // length check.
            Password = ConfirmPassword = parameter.Id;
        }

        private async void HandleRegister()
        {
            bool HasValidInputs = false;
            // The field check passes only if every field is non-blank. It is also false whenever
            // either consent box is unchecked.
            HasValidInputs =
                (string.IsNullOrWhiteSpace(Email) == false
                     && string.IsNullOrWhiteSpace(FirstName) == false
                     && string.IsNullOrWhiteSpace(LastName) == false
                     && string.IsNullOrWhiteSpace(Password) == false
                     && string.IsNullOrWhiteSpace(ConfirmPassword) == false)
                    && IsTermsAggreed
                    && IsDataProcessingAggreed;

            // The checks run in a fixed order and stop at the first failure: terms, data
            // processing, password length, password match, then blank fields. By the last check
            // both consents are already true, so HasValidInputs reduces to the blank-field test.
            if (!IsTermsAggreed)
            {
                await UserDialog.AlertAsync(Res.RegisterTermsAndConditionsAlertMessage);
                return;
            }

            if (!IsDataProcessingAggreed)
            {
                await UserDialog.AlertAsync(Res.RegisterDataProcessingAlertMessage);
                return;
            }

            // Length is checked before blankness, so an empty password gets the length alert.
            // Eight spaces pass this check and the match check, then fall through to the
            // empty-fields alert. "abc1234" (7 characters) is rejected here, while "abc12345" (8)
            // passes.
            if (Password.Length < 8 )
            {
                await UserDialog.AlertAsync(Res.AlertPasswordLengthText);
                return;
            }

            // The operator compares ordinally, so case and every character must match exactly.
            if (Password != ConfirmPassword)
            {
                await UserDialog.AlertAsync(Res.RegisterPageInvalidPasswordErrorMessage);
                return;
            }

            if (HasValidInputs)
            {
                // The confirm password is sent to Register as well, and the social media type goes
                // as the string that socialMediaModelToString returns.
                var response = await TryDataProcessing(x => x.Register(FirstName, LastName, Email,
                        Password, ConfirmPassword, socialMediaModelToString(SocialMediaType)),
                    true, null, true, false);

                // Success needs a non-null response with Succeeded true; the user then sees a
                // message, a Firebase login event is logged and navigation moves to the dashboard.
                if (response?.Succeeded == true)
                {
                    await UserDialog.AlertAsync(Res.RegisterPageSuccessfulMessage);
                    logFirebaseEvent(FirebaseEventStatus.FirebaseEventTypes.login);
                    await Navigation.Navigate<DashboardViewModel>();
                }
                else
                    await UserDialog.AlertAsync(response.ErrorMessage);
            }
            else
                await UserDialog.AlertAsync(Res.RegisterPageEmptyFieldsErrorMessage);

        }
    }
}
