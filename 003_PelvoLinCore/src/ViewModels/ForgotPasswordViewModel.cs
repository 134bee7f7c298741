/*
 * Lets the user request a password reset by email. The command checks that an address was typed
 * and sends it through the shared data call. On success it opens a confirmation page without a
 * back button; otherwise it shows the returned error text.
 */
using System;
using PelvoLin.Core.Resources;
using PelvoLin.Core.ViewModels.Common;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross.Commands;

namespace PelvoLin.Core.ViewModels
{
    public class ForgotPasswordViewModel : BaseViewModel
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

        private IMvxCommand _goResetEmail;
        public IMvxCommand GoResetEmail
        {
            get => _goResetEmail;
            set
            {
                if (Equals(_goResetEmail, value))
                {
                    return;
                }

                _goResetEmail = value;
                RaisePropertyChanged(() => GoResetEmail);
            }
        }

        public ForgotPasswordViewModel()
        {
            GoResetEmail = new MvxCommand(HandleResetEmail);
        }

        private async void HandleResetEmail()
        {
            // Whitespace-only input counts as empty and is rejected before any request. The
            // address is not checked in any other way here.
            if (string.IsNullOrWhiteSpace(Email))
            {
                await UserDialog.AlertAsync(Res.EnterEmailText,
                    Res.ContactUsErrorTitle,
                    Res.OkText);
                return;
            }
            // The typed address is passed as it is, without trimming.
            var requestResult = await TryDataProcessing(x => x.ForgotPassword(Email));
            if (requestResult.Succeeded)
            {
                var para = new CommonConfirmationParaViewModel
                {
                    Title = Res.ForgotPasswordConfirmationTitle,
                    Description = Res.ForgotPasswordConfirmationDescription,
                    ImageSource = "mailing.svg",
                    ShowBackButton=false
                };
                await Navigation.Navigate<CommonConfirmationViewModel, CommonConfirmationParaViewModel>(para);
            }
            else
            {
                // The error alert uses the same title and button as the empty-email alert, with
                // the message taken from the failed result.
                await UserDialog.AlertAsync(requestResult.ErrorMessage,
                    Res.ContactUsErrorTitle,
                    Res.OkText);
            }

        }
    }
}
