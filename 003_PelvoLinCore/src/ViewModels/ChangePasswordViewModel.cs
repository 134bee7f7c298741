/*
 * Drives the change-password screen, which has three bound text fields and one command. The
 * command first validates the fields, alerting and stopping on the first problem. It then sends
 * the current, new and confirm values through TryDataProcessing and navigates to a confirmation
 * screen whether or not the change succeeded. That screen's title, text, image and button text
 * follow the result's Succeeded flag. ViewAppearing empties all three fields each time the view
 * shows, so typed values never carry over between visits.
 */
using System;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Resources;
using PelvoLin.Core.Services.Interfaces;
using PelvoLin.Core.ViewModels.Common;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace PelvoLin.Core.ViewModels
{
    public class ChangePasswordViewModel : BaseViewModel
    {
        private string currentPassword;
        private string newPassword;
        private string confirmPassword;
        private IMvxCommand goChangePassword;

        public string CurrentPassword
        {
            get => currentPassword;
            set
            {
                // Ordinal comparison skips both the store and the notification when the text is
                // unchanged; the other two password setters follow the same rule.
                if (string.Equals(currentPassword, value, StringComparison.Ordinal))
                    return;
                currentPassword = value;
                RaisePropertyChanged(() => CurrentPassword);
            }
        }
        public string NewPassword
        {
            get => newPassword;
            set
            {
                if (string.Equals(newPassword, value, StringComparison.Ordinal))
                    return;
                newPassword = value;
                RaisePropertyChanged(() => NewPassword);
            }
        }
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
        public IMvxCommand GoChangePassword
        {
            get => goChangePassword;
            set
            {
                if (goChangePassword == value)
                    return;
                goChangePassword = value;
                RaisePropertyChanged(() => GoChangePassword);
            }
        }


        public ChangePasswordViewModel()
        {
            GoChangePassword = new MvxCommand(HandlePasswordChange);
        }

        /// <summary>
        /// Runs as an async void handler behind the MvxCommand, so the command cannot await it or
        /// see its outcome; validation must pass before the service is called.
        /// </summary>
        public async void HandlePasswordChange()
        {
            if (!await arePasswordInputsValid())
                return;

            var resultChangePassword = await TryDataProcessing(async x => await x.ChangePassword(CurrentPassword, NewPassword, ConfirmPassword));

            // Reached on success and failure alike; each of the four fields picks its positive or
            // negative variant from the same Succeeded flag.
            await Navigation.Navigate<CommonConfirmationViewModel, CommonConfirmationParaViewModel>(new CommonConfirmationParaViewModel
            {
                Title = resultChangePassword.Succeeded ? Res.ChangePasswordConfirmationPositiveTitle : Res.ChangePasswordConfirmationNegativeTitle,
                Description = resultChangePassword.Succeeded ? Res.ChangePasswordConfirmationPositiveDescription : Res.ChangePasswordConfirmationNegativeDescription,
                ImageSource = resultChangePassword.Succeeded ? "password_updated.svg" : "exclamation_mark.svg",
                ConfirmationButtonText = resultChangePassword.Succeeded ? Res.DoneText : Res.OkText
            });
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // Setting empty rather than null still notifies on a first appearance, since null and
            // "" are not ordinal-equal; on later visits only fields that hold text raise a change.
            CurrentPassword = NewPassword = ConfirmPassword = string.Empty;
        }

        /// <summary>
        /// Checks run in a fixed order (current, new, confirm, match), and only the first failure
        /// shows an alert; the return value re-tests the same conditions on its own. Example:
        /// current "a", new "b", confirm "B" passes the blank checks but fails the case-sensitive
        /// match, so it alerts the mismatch text and returns false.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> arePasswordInputsValid()
        {
            if (string.IsNullOrWhiteSpace(CurrentPassword))
            {
                await UserDialog.AlertAsync(Res.ChangePasswordCurrentPasswordEmptyErrorText);
            }
            else if (string.IsNullOrWhiteSpace(NewPassword))
            {
                await UserDialog.AlertAsync(Res.ChangePasswordNewPasswordEmptyErrorText);
            }
            else if (string.IsNullOrWhiteSpace(ConfirmPassword))
            {
                await UserDialog.AlertAsync(Res.ChangePasswordConfirmPasswordEmptyErrorText);
            }
            else if (NewPassword != ConfirmPassword)
            {
                await UserDialog.AlertAsync(Res.ChangePasswordInvalidConfirmAndNewPasswordErrorText);
            }

            return !string.IsNullOrWhiteSpace(ConfirmPassword) && !string.IsNullOrWhiteSpace(CurrentPassword) && !string.IsNullOrWhiteSpace(NewPassword) && NewPassword == ConfirmPassword;
        }
    }
}
