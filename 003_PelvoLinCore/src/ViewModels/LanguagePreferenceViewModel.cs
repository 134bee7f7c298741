/*
 * Lets the user choose the app language from two fixed entries and apply it. The constructor
 * preselects the entry whose Code equals the current culture string, and ShowLanguages opens a
 * shared selectable list and keeps its result. HandleLanguageConfirm applies the chosen code and
 * copies the resulting culture into the stored identity when one exists. It then opens a
 * confirmation whose button target is the NavigationEnum received in Prepare.
 */
using System.Collections.Generic;
using System.Linq;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Resources;
using PelvoLin.Core.ViewModels.Common;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace PelvoLin.Core.ViewModels
{
    public class LanguagePreferenceViewModel : BaseViewModel<NavigationEnum>
    {
        private IMvxCommand confirmLanguage;
        private IMvxCommand goSelectLanguage;
        private CommonSelectableListItemViewModel selectedLanguage;
        /// <summary>
        /// Defaults to Root, so the confirmation still gets a target when Prepare is not called;
        /// Prepare overwrites it.
        /// </summary>
        private NavigationEnum SelectedNavigationEnum = NavigationEnum.Root;

        /// <summary>
        /// A public field whose names are read from Res when the view model is created, so they
        /// stay in the language active at that moment. Codes are matched with ordinal,
        /// case-sensitive equality, so a current culture of "en-GB" would match neither entry.
        /// </summary>
        public IEnumerable<CommonSelectableListItemViewModel> Languages = new List<CommonSelectableListItemViewModel>
        {
            new CommonSelectableListItemViewModel
            {
                Id=0,
                Name = Res.GreekText,
                Code = "el"
            },
            new CommonSelectableListItemViewModel
            {
                Id=1,
                Name = Res.EnglishText,
                Code = "en-gb"
            }
        };

        public IMvxCommand ConfirmLanguage
        {
            get => confirmLanguage;
            set
            {
                if (confirmLanguage == value)
                    return;
                confirmLanguage = value;
                RaisePropertyChanged(() => ConfirmLanguage);
            }
        }
        public IMvxCommand GoSelectLanguage
        {
            get => goSelectLanguage;
            set
            {
                if (goSelectLanguage == value)
                    return;
                goSelectLanguage = value;
                RaisePropertyChanged(() => GoSelectLanguage);
            }
        }
        public CommonSelectableListItemViewModel SelectedLanguage
        {
            get => selectedLanguage;
            set
            {
                if (selectedLanguage == value)
                    return;
                selectedLanguage = value;
                RaisePropertyChanged(() => SelectedLanguage);
            }
        }

        public LanguagePreferenceViewModel()
        {
            GoSelectLanguage = new MvxCommand(ShowLanguages);
            ConfirmLanguage = new MvxCommand(HandleLanguageConfirm);

            // FirstOrDefault leaves SelectedLanguage null when no Code matches; the later handlers
            // allow for that with null-conditional access.
            SelectedLanguage = Languages.FirstOrDefault(x => x.Code == Culture.GetCurrentCulture());
        }


        async void ShowLanguages()
        {
            // Only the Id is copied into SelectedItem; with no current selection it is 0, the Id
            // of the first entry.
            var parameters = new CommonCollectionSelectionViewModelParam
            {
                ItemTypeTitle = Res.LanguagePreferencePageSelectLanguageText,
                Source = Languages,
                SelectedItem = new CommonSelectableListItemViewModel() { Id = SelectedLanguage?.Id ?? 0 },
            };

            // The returned item replaces the selection; leaving the list without a choice keeps it.
            SelectedLanguage = await Navigation.Navigate<CommonSelectableListViewModel, CommonCollectionSelectionViewModelParam, CommonSelectableListItemViewModel>(parameters) ?? SelectedLanguage;
        }

        async void HandleLanguageConfirm()
        {
            // SelectedLanguage is null if the culture matched no entry and no choice was made; the
            // setup then falls back to the device language.
            Culture.SetupCulture(SelectedLanguage?.Code);

            //here we need to update as well the locale property on the identity class because the local property represents the current selected language by the user
            if (Identity?.Identity != null)
            {
                var identiry = Identity.Identity;
                // Reads the culture back after SetupCulture instead of using
                // SelectedLanguage.Code, so the identity stores whatever culture was actually
                // applied, including a fallback.
                identiry.SelectedLanguage = Culture.GetCurrentCulture();
                Identity.UpdateIdentity(identiry);
            }

            await Navigation.Navigate<CommonConfirmationViewModel, CommonConfirmationParaViewModel>(new CommonConfirmationParaViewModel
            {
                Title = Res.LanguagePreferenceConfrimationTitle,
                Description = Res.LanguagePreferenceConfrimationDescription,
                ImageSource = "check.svg",
                ConfirmationButtonText = Res.OkText,
                ConfirmationButtonNavigationEnum = SelectedNavigationEnum
            });
        }

        /// <summary>
        /// Records where the confirmation button should lead; the default parameter mirrors the
        /// field's Root default.
        /// </summary>
        public override void Prepare(NavigationEnum parameter = NavigationEnum.Root)
        {
            SelectedNavigationEnum = parameter;
        }
    }
}
