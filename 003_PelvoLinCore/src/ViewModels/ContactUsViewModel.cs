/*
 * Backs the contact-us screen, with subject and message fields bound from the view and a SendEmail
 * command. The command requires both fields to be non-blank and sends them through the data
 * service. On success it logs an analytics event, shows a thank-you alert and goes back. On a
 * failed send this code does nothing more, so the screen stays open with the typed text.
 */
using System;
using PelvoLin.Core.Enums;
using PelvoLin.Core.Resources;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace PelvoLin.Core.ViewModels
{
    public class ContactUsViewModel : BaseViewModel
    {
        private IMvxCommand sendEmail;
        private string subject;
        private string message;

        public IMvxCommand SendEmail
        {
            get => sendEmail;
            set
            {
                if (sendEmail == value)
                    return;
                sendEmail = value;
                RaisePropertyChanged(() => SendEmail);
            }
        }
        public string Subject
        {
            get => subject;
            set
            {
                if (string.Equals(subject, value, StringComparison.Ordinal))
                    return;
                subject = value;
                RaisePropertyChanged(() => Subject);
            }
        }
        public string Message
        {
            get => message;
            set
            {
                if(string.Equals(message, value, StringComparison.Ordinal))
                    return;
                message = value;
                RaisePropertyChanged(() => Message);
            }
        }

        public ContactUsViewModel()
        {
            SendEmail = new MvxCommand(HandleEmailSend);
        }

        async void HandleEmailSend()
        {
            // Whitespace-only text counts as empty, and a single alert covers both fields without
            // saying which one is missing.
            if (string.IsNullOrWhiteSpace(Subject) || string.IsNullOrWhiteSpace(Message))
            {
                await UserDialog.AlertAsync(message: Res.ContactUsEmptyFieldsDescription, title: Res.ContactUsErrorTitle, okText: Res.OkText);
                return;
            }

            var result = await TryDataProcessing(async x => await x.ContactUs(Subject, Message));

            if (result.Succeeded)
            {
                logFirebaseEvent(FirebaseEventStatus.FirebaseEventTypes.contactUsSent);
                await UserDialog.AlertAsync(message: Res.ContactUsAlertSuccessMessage, title: Res.ThankYouText, okText: Res.CloseText);
                // Runs only after the user dismisses the awaited alert.
                GoBack.Execute();
            }
        }
    }
}
