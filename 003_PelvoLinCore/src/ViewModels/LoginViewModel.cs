/*
 * Backs the login screen. Email and password are bound from the view, and three commands log in,
 * open registration, or open the forgot-password screen. Login sends both values through the
 * shared data call without checking them first. Success logs an analytics event and opens the
 * dashboard, and any failure shows one fixed message.
 */
using PelvoLin.Core.Resources;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross.Commands;

namespace PelvoLin.Core.ViewModels
{
    using Enums;
    public class LoginViewModel : BaseViewModel
    {
        private string _email;
        public string Email
        {
            get => _email;
            set
            {
                if (string.Equals(_email, value))
                {
                    return;
                }

                _email = value;
                RaisePropertyChanged(() => Email);
            }
        }

        private string _password;
        public string Password
        {
            get => _password;
            set
            {
                if (string.Equals(_password, value))
                {
                    return;
                }

                _password = value;
                RaisePropertyChanged(() => Password);
            }
        }

        private IMvxCommand _goLogin;
        public IMvxCommand GoLogin
        {
            get => _goLogin;
            set
            {
                if (Equals(_goLogin, value))
                {
                    return;
                }

                _goLogin = value;
                RaisePropertyChanged(() => GoLogin);
            }
        }

        private IMvxCommand _goRegister;
        public IMvxCommand GoRegister
        {
            get => _goRegister;
            set
            {
                if (Equals(_goRegister, value))
                {
                    return;
                }

                _goRegister = value;
                RaisePropertyChanged(() => GoRegister);
            }
        }

        private IMvxCommand _resetPassword;
        public IMvxCommand ResetPassword
        {
            get => _resetPassword;
            set
            {
                if (Equals(_resetPassword, value))
                {
                    return;
                }

                _resetPassword = value;
                RaisePropertyChanged(() => ResetPassword);
            }
        }

        public LoginViewModel()
        {
            GoLogin = new MvxCommand(HandleLogin);
            ResetPassword = new MvxCommand(HandleResetPAssword);
            // Registration opens by plain navigation, and nothing typed here is passed to it.
            GoRegister = new MvxCommand(async () =>
            {
                await Navigation.Navigate<RegisterViewModel>();
            });
        }

        /// <summary>
        /// Null or empty fields are sent as they are, so any validation happens inside Login. The
        /// two trailing arguments are always empty strings.
        /// </summary>
        private async void HandleLogin()
        {
            var requestResult = await TryDataProcessing(x => x.Login(Email, Password, "", ""));
            if (requestResult.Succeeded)
            {
                logFirebaseEvent(FirebaseEventStatus.FirebaseEventTypes.login);
                await Navigation.Navigate<DashboardViewModel>();
            }
            else
            {
                // The fixed message appears whatever the cause of failure, unlike the
                // forgot-password screen, which shows the returned error text. This alert is not
                // awaited.
                UserDialog.Alert(Res.LoginErrorMessage);
            }
        }

        /// <summary>
        /// Opens the forgot-password page. The email typed here is not passed on, so it must be
        /// entered again.
        /// </summary>
        private async void HandleResetPAssword()
        {
            await Navigation.Navigate<ForgotPasswordViewModel>();
        }

    }
}
