/*
 * Builds the settings menu as a list of selectable items, each carrying a title, an optional
 * description and icon, and the command run when it is picked. Items is filled lazily on the first
 * read by LoadSettings and then kept for the life of the view model. Most entries open another
 * page through NavigateToPage. The delete-account entry asks for confirmation, deletes the user
 * through the data service and, only on success, logs an analytics event and logs out.
 */
using System;
using System.Collections.Generic;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Enums;
using PelvoLin.Core.Resources;
using PelvoLin.Core.Services.Interfaces;
using PelvoLin.Core.ViewModels.Shared;
using PelvoLin.Core.ViewModels.Shared.Models;
using MvvmCross.Commands;

namespace PelvoLin.Core.ViewModels
{
    public class SettingsViewModel : BaseViewModel
    {
        #region Properties

        public IMvxCommand SelectedMenuItem
        {
            get => _selectedMenuItem;
            set
            {
                if (Equals(_selectedMenuItem, value))
                {
                    return;
                }
                _selectedMenuItem = value;
                RaisePropertyChanged(nameof(SelectedMenuItem));
            }
        }

        /// <summary>
        /// Setting the backing list also raises Items, so the first read of Items, which assigns
        /// it, notifies the view as well.
        /// </summary>
        private IEnumerable<CommonSelectableListItemViewModel> _items
        {
            get => _itemsInternal;
            set
            {
                if (Equals(_items, value))
                {
                    return;
                }
                _itemsInternal = value;
                RaisePropertyChanged(nameof(Items));
                RaisePropertyChanged(nameof(_items));
            }
        }

        public IEnumerable<CommonSelectableListItemViewModel> Items
        {
            get
            {
                // Built once per view model, so the Security entry reflects the account type at
                // the first read, and later changes do not rebuild the menu.
                return _items ?? (_items = LoadSettings());
            }
        }

        #endregion

        #region Constructor

        public SettingsViewModel() 
        {
        }

        

        #endregion

        private IMvxCommand _selectedMenuItem;
        private IEnumerable<CommonSelectableListItemViewModel> _itemsInternal;

        /// <summary>
        /// The order of the Add calls is the order shown. The menu has eight entries, or seven when
        /// Security is left out.
        /// </summary>
        private IList<CommonSelectableListItemViewModel> LoadSettings()
        {
            var collection = new List<CommonSelectableListItemViewModel>();

            collection.Add(new CommonSelectableListItemViewModel()
            {
                Name = Res.SettingsNewsTitle,
                Description = Res.SettingsNewsDescription,
                Image = "resource://PelvoLin.UI.Assets.ic_news.png",
                Command = new MvxCommand(() => {
                    NavigateToPage<NewsViewModel>();
                    return;
                })
            });

            collection.Add(new CommonSelectableListItemViewModel()
            {
                Name = Res.SettingsAboutUsTitle,
                Description = Res.SettingsAboutUsDescription,
                Image = "resource://PelvoLin.UI.Assets.ic_star.png",
                Command = new MvxCommand(() => {
                    NavigateToPage<AboutUsViewModel>();
                    return;
                })
            });

            collection.Add(new CommonSelectableListItemViewModel()
            {
                Name = Res.SettingsContactUsTitle,
                Description = Res.SettingsContactUsDescription,
                Image = "resource://PelvoLin.UI.Assets.ic_mail.png",
                Command = new MvxCommand(() => {
                    NavigateToPage<ContactUsViewModel>();
                    return;
                })
            });

            collection.Add(new CommonSelectableListItemViewModel()
            {
                Name = Res.SettingsProfileInfoTitle,
                Description = Res.SettingsProfileInfoDescription,
                Image = "resource://PelvoLin.UI.Assets.ic_person.png",
                Command = new MvxCommand(() => {
                    NavigateToPage<ProfileInfoViewModel>();
                    return;
                })
            });

           

            // The password page is offered only to accounts not signed in through social media.
            if (!Identity.Identity.IsSocialMedia)
            {
                collection.Add(new CommonSelectableListItemViewModel()
                {
                    Name = Res.SettingsSecurityTitle,
                    Description = Res.SettingsSecurityDescription,
                    Image = "resource://PelvoLin.UI.Assets.ic_shield.png",
                    Command = new MvxCommand(() => { 
                        NavigateToPage<ChangePasswordViewModel>();
                        return;
                    })
                });
            }
            collection.Add(new CommonSelectableListItemViewModel()
            {
                Name = Res.SettingsLanguageTitle,
                Description = Res.SettingsLanguageDescription,
                Image = "resource://PelvoLin.UI.Assets.ic_globe.png",
                Command = new MvxCommand(() => {
                    NavigateToPage<LanguagePreferenceViewModel>();
                    return;
                })
            });

            // The delete and logout entries carry no description or image.
            collection.Add(new CommonSelectableListItemViewModel()
            {
                Name = Res.DeleteAccountText,
                Command = new MvxCommand(DeleteAccount)
            });

            collection.Add(new CommonSelectableListItemViewModel()
            {
                Name = Res.SettingsLogoutTitle,
                Command = new MvxCommand(async () => {
                    // Logout is awaited inside an async lambda handed to MvxCommand, so the
                    // command itself returns before logout finishes.
                    await Logout();
                    return;
                })
            });

            return collection;
        }


        private async void DeleteAccount()
        {
            // Nothing happens when the user cancels the dialog.
            var del = await UserDialog.ConfirmAsync(Res.DeleteAccountWarningDescription, Res.DeleteAccountWarningTitle, Res.ConfirmText, Res.AlertCancelWarningText);
            if (del)
            {
                var result = await TryDataProcessing(x => x.DeleteUser());
                // On failure the user stays signed in and no event is logged.
                if (result.Succeeded)
                {
                    logFirebaseEvent(FirebaseEventStatus.FirebaseEventTypes.accountDelete);
                    await Logout();
                }
            }
        }

        /// <summary>
        /// async void, so the calling commands cannot await the navigation or observe its errors.
        /// </summary>
        private async void NavigateToPage<T>() where T : MvvmCross.ViewModels.MvxViewModel
        {
            await Navigation.Navigate<T>();
        }
    }
}
