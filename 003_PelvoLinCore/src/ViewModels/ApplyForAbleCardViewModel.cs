/*
 * Drives the Able Card application form. The user picks a photo or a file as evidence, which is
 * read fully into memory and kept as a Base64 string, and the names are prefilled from
 * Identity.Identity. The two agreement texts can be opened as HTML built from the stored app
 * content. Submitting first checks that a file is attached, then the names, then both agreements,
 * and it stops at the first failure with an alert. Only then is the Base64 string sent through the
 * shared data call, and success opens a confirmation page.
 */
using System.IO;
using System.Threading.Tasks;
using PelvoLin.Core.Resources;
using PelvoLin.Core.ViewModels.Common;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross.Commands;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace PelvoLin.Core.ViewModels
{
    using Enums;

    public class ApplyForAbleCardViewModel : BaseViewModel
    {
        private IMvxCommand _goShowTermsAndConditions;
        public IMvxCommand GoShowTermsAndConditions
        {
            get => _goShowTermsAndConditions;
            set
            {
                if (Equals(_goShowTermsAndConditions, value))
                {
                    return;
                }

                _goShowTermsAndConditions = value;
                RaisePropertyChanged(() => GoShowTermsAndConditions);
            }
        }

        private IMvxCommand _goShowDataProcessing;
        public IMvxCommand GoShowDataProcessing
        {
            get => _goShowDataProcessing;
            set
            {
                if (Equals(_goShowDataProcessing, value))
                {
                    return;
                }

                _goShowDataProcessing = value;
                RaisePropertyChanged(() => GoShowDataProcessing);
            }
        }

        private IMvxCommand _goUploadEvidence;
        public IMvxCommand GoUploadEvidence
        {
            get => _goUploadEvidence;
            set
            {
                if (Equals(_goUploadEvidence, value))
                {
                    return;
                }

                _goUploadEvidence = value;
                RaisePropertyChanged(() => GoUploadEvidence);
            }
        }

        
        private IMvxCommand _goSubmitForm;
        public IMvxCommand GoSubmitForm
        {
            get => _goSubmitForm;
            set
            {
                if (Equals(_goSubmitForm, value))
                {
                    return;
                }

                _goSubmitForm = value;
                RaisePropertyChanged(() => GoSubmitForm);
            }
        }

        
        /// <summary>
        /// HandleShowTermsAndConditions sets this to true after the HTML is filled in. This class
        /// never sets it back to false.
        /// </summary>
        private bool _showTermsAndConditions;
        public bool ShowTermsAndConditions
        {
            get => _showTermsAndConditions;
            set
            {
                if (_showTermsAndConditions == value)
                {
                    return;
                }

                _showTermsAndConditions = value;
                RaisePropertyChanged(() => ShowTermsAndConditions);
            }
        }

        
        private bool _showDataProcessing;
        public bool ShowDataProcessing
        {
            get => _showDataProcessing;
            set
            {
                if (_showDataProcessing == value)
                {
                    return;
                }

                _showDataProcessing = value;
                RaisePropertyChanged(() => ShowDataProcessing);
            }
        }

        private string _firstName;
        public string FirstName
        {
            get => _firstName;
            set
            {
                if (string.Equals(_firstName, value))
                {
                    return;
                }

                _firstName = value;
                RaisePropertyChanged(() => FirstName);
            }
        }

        private string _lastName;
        public string LastName
        {
            get => _lastName;
            set
            {
                if (string.Equals(_lastName, value))
                {
                    return;
                }

                _lastName = value;
                RaisePropertyChanged(() => LastName);
            }
        }

        /// <summary>
        /// One instance is kept and its Html is rewritten in place by the show handlers, so this
        /// property's setter and its change notification are not used when the text loads.
        /// </summary>
        private HtmlWebViewSource _termsAndConditionsHtml = new HtmlWebViewSource();
        public HtmlWebViewSource TermsAndConditionsHtml
        {
            get => _termsAndConditionsHtml;
            set
            {
                if (Equals(_termsAndConditionsHtml, value))
                {
                    return;
                }

                _termsAndConditionsHtml = value;
                RaisePropertyChanged(() => TermsAndConditionsHtml);
            }
        }

        private HtmlWebViewSource _dataProcessingHtml = new HtmlWebViewSource();
        public HtmlWebViewSource DataProcessingHtml
        {
            get => _dataProcessingHtml;
            set
            {
                if (Equals(_dataProcessingHtml, value))
                {
                    return;
                }

                _dataProcessingHtml = value;
                RaisePropertyChanged(() => DataProcessingHtml);
            }
        }

        
        /// <summary>
        /// This label is shown until a file is picked. After that it holds the picked file's name.
        /// </summary>
        private string _attachedFileName = "Attach File";
        public string AttachedFileName
        {
            get => _attachedFileName;
            set
            {
                if (string.Equals(_attachedFileName, value))
                {
                    return;
                }

                _attachedFileName = value;
                RaisePropertyChanged(() => AttachedFileName);
            }
        }
        
        /// <summary>
        /// The submit handler stops with an alert while this is false.
        /// </summary>
        private bool _isTermsAggreed;
        public bool IsTermsAggreed
        {
            get => _isTermsAggreed;
            set
            {
                if (_isTermsAggreed == value)
                {
                    return;
                }

                _isTermsAggreed = value;
                RaisePropertyChanged(() => IsTermsAggreed);
            }
        }

        
        /// <summary>
        /// The submit handler stops with an alert while this is false. It is checked after the
        /// terms flag.
        /// </summary>
        private bool _isDataProcessingAggreed;
        public bool IsDataProcessingAggreed
        {
            get => _isDataProcessingAggreed;
            set
            {
                if (_isDataProcessingAggreed == value)
                {
                    return;
                }

                _isDataProcessingAggreed = value;
                RaisePropertyChanged(() => IsDataProcessingAggreed);
            }
        }

        
        /// <summary>
        /// Holds the whole picked file as Base64, and this is the only payload of the Able Card
        /// request. Null or empty means no file is attached. A new successful pick replaces it.
        /// </summary>
        private string _base64File;
        private string base64File
        {
            get => _base64File;
            set
            {
                if (string.Equals(_base64File, value))
                {
                    return;
                }

                _base64File = value;
                RaisePropertyChanged(() => base64File);
            }
        }

        /// <summary>
        /// The names are copied from the identity once, at construction. Later edits change only
        /// these properties.
        /// </summary>
        public ApplyForAbleCardViewModel()
        {
            GoShowTermsAndConditions = new MvxCommand(HandleShowTermsAndConditions);
            GoShowDataProcessing = new MvxCommand(HandleShowDataProcessing);
            GoUploadEvidence = new MvxCommand(HandleGoUploadEvidence);
            GoSubmitForm = new MvxCommand(HandleGoSubmitForm);
            FirstName = Identity.Identity.Name;
            LastName = Identity.Identity.Surname;
        }

        /// <summary>
        /// Only the first failing check is reported. For example, with no file and no last name the
        /// user sees only the select-file alert.
        /// </summary>
        private async void HandleGoSubmitForm()
        {
            if (string.IsNullOrEmpty(base64File))
            {
                await UserDialog.AlertAsync(Res.PleaseSelectFileText);
                return;
            }

            // FirstName counts as missing only when it is null or empty. LastName also counts as
            // missing when it is only whitespace. Both cases show the same message.
            if (string.IsNullOrEmpty(FirstName) || string.IsNullOrWhiteSpace(LastName))
            {
                await UserDialog.AlertAsync(Res.FirstNameIsRequiredText);
                return;
            }

            if (IsTermsAggreed == false)
            {
                await UserDialog.AlertAsync(Res.AcceptTermsAndConditionsMessageText);
                return;
            }
            
            if (IsDataProcessingAggreed == false)
            {
                await UserDialog.AlertAsync(Res.RegisterDataProcessingAlertMessage);
                return;
            }

            // Only the Base64 file goes into the request, so the names are checked but not sent.
            // On failure this method shows nothing further.
            var requestResult = await TryDataProcessing(x => x.RequestAbleCard(base64File));

            
            if (requestResult.Succeeded)
            {
                // The analytics event is logged only on success, before navigating.
                logFirebaseEvent(FirebaseEventStatus.FirebaseEventTypes.ableCardApplySecond);
                // The confirmation page gets Root as the navigation target for its single button.
                var para = new CommonConfirmationParaViewModel
                {
                    Title = Res.AbleCardSuccessDialogTitle,
                    Description = Res.AbleCardSuccessDialogDescription,
                    ImageSource = "check.svg",
                    ConfirmationButtonText = Res.OkText,
                    ConfirmationButtonNavigationEnum = NavigationEnum.Root
                };
                await Navigation.Navigate<CommonConfirmationViewModel, CommonConfirmationParaViewModel>(para);
            }
            
        }

        /// <summary>
        /// Android goes straight to the photo picker. Other platforms first show an action sheet to
        /// choose the gallery or the file picker. Cancelling the sheet matches neither option, so
        /// file stays null and the attachment is unchanged.
        /// </summary>
        private async void HandleGoUploadEvidence()
        {
            FileResult file = null;
            // A picker that fails (e.g. no photo permission) shows the same alert as a file that
            // can't be read.
            try
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    file = await MediaPicker.PickPhotoAsync();
                }
                else
                {
                    var options = new string[]
                    {
                        "Galery", "Files"
                    };
                    // The returned text is compared exactly with the option strings above, so the
                    // options and the two comparisons must match.
                    string action = await UserDialog.ActionSheetAsync(Res.PleaseSelectFileText,
                        Res.CloseText, null, null, options);
                    if (action == "Galery")
                    {
                        file = await MediaPicker.PickPhotoAsync();
                    }
                    else if (action == "Files")
                    {
                        file = await PickFile();
                    }
                }

                // A cancelled picker returns null, which keeps any earlier attachment and its
                // name.
                if (file != null)
                {
                    // The stream is disposed when the block ends, after its bytes have been
                    // copied.
                    using var stream = await file.OpenReadAsync();
                    // If reading or encoding throws, neither field below is assigned, so the
                    // earlier attachment stays whole.
                    var res = await convertFileToBase64(stream);
                    base64File = res;
                    AttachedFileName = file.FileName;
                }
            }
            catch
            {
                await UserDialog.AlertAsync(Res.SelectFileErrorText);
            }
        }

        /// <summary>
        /// Copies the whole stream into memory and encodes it. Every 3 bytes become 4 characters,
        /// so a 300 KB file becomes about 400 KB of text held in memory.
        /// </summary>
        private async Task<string> convertFileToBase64(Stream stream)
        {
            byte[] bytes;
            
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                bytes = memory.ToArray();
            }

            return System.Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// The stored content is read again on each tap. If none is stored, the view shows an empty
        /// body.
        /// </summary>
        private void HandleShowTermsAndConditions()
        {
            var res=Preference.GetAppContent();
            var text = IsEnglishCulture ? res?.TermsAndconditionsEn : res?.TermsAndconditionsEl;

            TermsAndConditionsHtml.Html = $"<html><body>{text}</body></html>";
            ShowTermsAndConditions = true;
        }

        /// <summary>
        /// Follows the same steps as the terms handler, but uses the data-processing texts and
        /// flag.
        /// </summary>
        private void HandleShowDataProcessing()
        {
            var res=Preference.GetAppContent();
            var text = IsEnglishCulture ? res?.DataProcessingEn : res?.DataProcessingEl;
            

            DataProcessingHtml.Html = $"<html><body>{text}</body></html>";
            ShowDataProcessing = true;
        }
        
        /// <summary>
        /// Returns the picked file, or null if the user cancels or the picker throws. When it
        /// throws, the alert is shown here, and the caller then gets null and keeps the current
        /// attachment.
        /// </summary>
        private async Task<FileResult> PickFile()
        {
            try
            {
                var result = await FilePicker.PickAsync();
                if (result != null)
                {
                    return result;
                }
            }
            catch (System.Exception ex)
            {
                await UserDialog.AlertAsync(Res.SelectFileErrorText);
            }

            return null;
        }

    }
}
