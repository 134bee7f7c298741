/*
 * Drives a step-by-step form that collects the user's disabilities, country, city and date of
 * birth, then sends them with UpdateUserDetails and closes the page. CurrentStep holds the active
 * step, and the Is…Active flags, ShowBackButton, ShowConfirm and TitleText are all derived from
 * it, so its setter raises change notifications for every one of them. GoNext and GoPreviousStep
 * both route through HandleNextStep, which checks the target range and then validates the step
 * being left with IsInputValid before changing CurrentStep. Both commands move by two enum
 * positions instead of one around the Countries step when the chosen country text is not
 * Res.CyprusText. The country and city pickers open a shared selectable-list page and write the
 * chosen ids into DissabilityInformation, which also receives the date of birth and is the object
 * the confirm step sends.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PelvoLin.Core.Resources;
using PelvoLin.Core.Services.Interfaces;
using PelvoLin.Core.ViewModels.DissabilityInformation;
using PelvoLin.Core.ViewModels.Shared;
using PelvoLin.Core.ViewModels.Shared.Models;
using MvvmCross.Commands;

namespace PelvoLin.Core.ViewModels
{
    public class DissabilityInformationViewModel : BaseViewModel
    {
        #region Properties

        /// <summary>
        /// Stays null until LoadDissabilities succeeds; it is replaced as a whole rather than
        /// filled in place, so this setter's notification is what refreshes the bound list.
        /// </summary>
        public ObservableCollection<DissabilityItemViewModel> Dissabilities
        {
            get => _dissabilitiesInternal;
            set
            {
                if (Equals(Dissabilities, value))
                {
                    return;
                }
                _dissabilitiesInternal = value;
                RaisePropertyChanged(nameof(Dissabilities));
            }
        }


        public bool IsDisabilitiesSelectionActive
        {
            get
            {
                return CurrentStep == DissabilityInformationSteps.Dissabilities;
            }
        }

        public bool IsCountrySelectionActive
        {
            get
            {
                return CurrentStep == DissabilityInformationSteps.Countries;
            }
        }

        public bool IsDateOfBirthActive
        {
            get
            {
                return CurrentStep == DissabilityInformationSteps.DateOfBirth;
            }
        }

        /// <summary>
        /// Hidden on the first step, where HandlePreviousStep would leave the page instead of
        /// changing step.
        /// </summary>
        public bool ShowBackButton
        {
            get
            {
                return CurrentStep != DissabilityInformationSteps.Dissabilities;
            }
        }

        

        /// <summary>
        /// Confirm is offered only on the date-of-birth step, the same condition as
        /// IsDateOfBirthActive.
        /// </summary>
        public bool ShowConfirm
        {
            get
            {
                return CurrentStep == DissabilityInformationSteps.DateOfBirth;
            }
        }

        public bool IsCitySelectionActive
        {
            get
            {
                return CurrentStep == DissabilityInformationSteps.City;
            }
        }

        public string SelectedCountry
        {
            get => _selectedCountryInternal;
            set
            {
                if (string.Equals(_selectedCountryInternal, value, StringComparison.Ordinal))
                {
                    return;
                }
                _selectedCountryInternal = value;
                RaisePropertyChanged(nameof(SelectedCountry));
            }
        }

        public string SelectedCity
        {
            get => _selectedCityInternal;
            set
            {
                if (string.Equals(_selectedCityInternal, value, StringComparison.Ordinal))
                {
                    return;
                }
                _selectedCityInternal = value;
                RaisePropertyChanged(nameof(SelectedCity));
            }
        }

       

        /// <summary>
        /// Raises SelectedDateOfBirth as well, so a write here refreshes the view even though,
        /// unlike the public setter, it does not copy the date into DissabilityInformation.
        /// </summary>
        private DateTime _selectedDateOfBirth
        {
            get => _selectedDateTime;
            set
            {
                if (DateTime.Equals(_selectedDateTime, value))
                {
                    return;
                }
                _selectedDateTime = value;
                RaisePropertyChanged(nameof(SelectedDateOfBirth));
                RaisePropertyChanged(nameof(_selectedDateOfBirth));
            }
        }

        public DateTime SelectedDateOfBirth
        {
            get
            {
                return _selectedDateOfBirth;
            }
            // The new date is copied into DissabilityInformation through HandleDateOfBirth on
            // every change, so the value sent on confirm is the one in the picker.
            set
            {
                if (DateTime.Equals(SelectedDateOfBirth, value))
                {
                    return;
                }
                _selectedDateOfBirth = value;
                HandleDateOfBirth();
                RaisePropertyChanged(nameof(SelectedDateOfBirth));
            }
        }

        public DissabilityInformationSteps CurrentStep
        {
            get => _currentStep;
            // Each step-dependent property is notified here. A new property derived from
            // CurrentStep must be added to this list, or its binding will not update.
            set
            {
                if (_currentStep == value)
                {
                    return;
                }
                _currentStep = value;
                RaisePropertyChanged(nameof(IsDisabilitiesSelectionActive));
                RaisePropertyChanged(nameof(IsCountrySelectionActive));
                RaisePropertyChanged(nameof(IsDateOfBirthActive));
                RaisePropertyChanged(nameof(ShowBackButton));
                RaisePropertyChanged(nameof(ShowConfirm));
                RaisePropertyChanged(nameof(IsCitySelectionActive));
                RaisePropertyChanged(nameof(TitleText));
                RaisePropertyChanged(nameof(CurrentStep));
            }
        }


        public IMvxCommand GoNext
        {
            get => _goNext;
            set
            {
                if (Equals(_goNext, value))
                {
                    return;
                }
                _goNext = value;
                RaisePropertyChanged(nameof(GoNext));
            }
        }

        public IMvxCommand GoPreviousStep
        {
            get => _goPreviousStep;
            set
            {
                if (Equals(_goPreviousStep, value))
                {
                    return;
                }
                _goPreviousStep = value;
                RaisePropertyChanged(nameof(GoPreviousStep));
            }
        }

        public IMvxCommand GoConfirm
        {
            get => _goConfirm;
            set
            {
                if (Equals(_goConfirm, value))
                {
                    return;
                }
                _goConfirm = value;
                RaisePropertyChanged(nameof(GoConfirm));
            }
        }

        public IMvxCommand GoSelectCountry
        {
            get => _goSelectCountry;
            set
            {
                if (Equals(_goSelectCountry, value))
                {
                    return;
                }
                _goSelectCountry = value;
                RaisePropertyChanged(nameof(GoSelectCountry));
            }
        }

        

        public IMvxCommand GoSelectCity
        {
            get => _goSelectCity;
            set
            {
                if (Equals(_goSelectCity, value))
                {
                    return;
                }
                _goSelectCity = value;
                RaisePropertyChanged(nameof(GoSelectCity));
            }
        }

        public DissabilityInformationResultViewModel DissabilityInformation
        {
            get => _disabilityInformation;
            set
            {
                if (Equals(_disabilityInformation, value))
                {
                    return;
                }
                _disabilityInformation = value;
                RaisePropertyChanged(nameof(DissabilityInformation));
            }
        }

        /// <summary>
        /// Placeholder texts shown until a country or city is picked; the date starts as the
        /// construction time.
        /// </summary>
        private string _selectedCountryInternal = Res.SelectCountryText;
        private string _selectedCityInternal = Res.SelectCityText;
        private DateTime _selectedDateTime = DateTime.Now;

        #endregion

        public string TitleText
        {
            get
            {
                // Any step that is not one of the three named cases, DateOfBirth included, falls
                // to the date-of-birth question.
                switch (CurrentStep)
                {
                    case DissabilityInformationSteps.Dissabilities:
                        return Res.DissabilityInformationPageDisabilitiesQuestion;
                    case DissabilityInformationSteps.Countries:
                        return Res.DissabilityInformationPageCountryQuestion;
                    case DissabilityInformationSteps.City:
                        return Res.DissabilityInformationPageCityQuestion;
                    default:
                        return Res.DissabilityInformationPageDateOfBirthQuestion;
                }
            }
        }

        private ObservableCollection<DissabilityItemViewModel> _dissabilitiesInternal;
        /// <summary>
        /// Starts at the enum's default (zero) value, which is the lower bound HandleNextStep
        /// accepts.
        /// </summary>
        private DissabilityInformationSteps _currentStep;

        private IMvxCommand _goNext;

        private DissabilityInformationResultViewModel _disabilityInformation = new DissabilityInformationResultViewModel();

        private IMvxCommand _goPreviousStep;

        private IMvxCommand _goConfirm;

        private IMvxCommand _goSelectCountry;

        private IMvxCommand _goSelectCity;

        public DissabilityInformationViewModel()
        {
            GoNext = new MvxCommand(() =>
            {
                // Example: on Countries with a country other than Res.CyprusText, next is 2, so
                // the target is Countries + 2 and the step right after Countries is passed over.
                var next = 1;
                if (CurrentStep == DissabilityInformationSteps.Countries && SelectedCountry != Res.CyprusText)
                {
                    next = 2;
                }
                // The range and validation checks in HandleNextStep decide whether the move
                // happens.
                HandleNextStep(CurrentStep + next);
            });
            GoPreviousStep = new MvxCommand(HandlePreviousStep);
            GoConfirm = new MvxCommand(HandleConfirmation);
            // The date shown before the picker is touched is the one sent.
            HandleDateOfBirth();
            LoadDissabilities();
            GoSelectCountry = new MvxCommand(ShowCountries);
            GoSelectCity = new MvxCommand(ShowCities);
        }

        /// <summary>
        /// async void, started from the constructor without being awaited, so Dissabilities can
        /// still be null while the first step is already shown.
        /// </summary>
        private async void LoadDissabilities()
        {
            // When the response does not succeed nothing is assigned and Dissabilities stays null,
            // which IsInputValid reports as an empty selection.
            var response = await TryDataProcessing(x => x.GetDisabilities());
            if (response.Succeeded)
            {
                // A blank logo becomes an empty icon, and the name is taken from TitleEn or
                // TitleEl according to IsEnglishCulture.
                var disabilities = response.Result.Select(x => new DissabilityItemViewModel()
                {
                    Id = x.Id,
                    Icon = !string.IsNullOrWhiteSpace(x.Logo) ? x.Logo : string.Empty, 
                    Name = IsEnglishCulture ? x.TitleEn : x.TitleEl,
                });
                Dissabilities = new ObservableCollection<DissabilityItemViewModel>(disabilities);
            }
        }

        private async void ShowCountries()
        {
            var response = await TryDataProcessing(x => x.GetCountries());
            if (!response.Succeeded)
            {
                return;
            }
               
            // Example with a response in the order France, Cyprus, Greece: France is added, Cyprus
            // is inserted at 0 and Greece at 1, giving Cyprus, Greece, France. The final positions
            // depend on the order in which the countries arrive.
            var source = new List<CommonSelectableListItemViewModel>();
            foreach (var country in response.Result)
            {
                    // This matches the service's English name. For a non-English culture, only the
                    // displayed name of Cyprus and Greece is replaced with a fixed text, and the
                    // other countries keep the service's name.
                    if (country.Name == "Cyprus")
                    {
                        source.Insert(0, new CommonSelectableListItemViewModel()
                        {
                            Name = IsEnglishCulture ? country.Name : "Κύπρος",
                            Id = country.Id
                        });
                    }else if (country.Name == "Greece")
                    {
                        source.Insert(1, new CommonSelectableListItemViewModel()
                        {
                            Name = IsEnglishCulture ? country.Name : "Ελλάδα",
                            Id = country.Id
                        });
                    }
                    else
                    {
                        source.Add(new CommonSelectableListItemViewModel()
                        {
                            Name = country.Name,
                            Id = country.Id
                        });
                    }
               
            }

            // SelectedItem carries only the stored CountryId (null before the first pick) and no
            // name.
            var param = new CommonCollectionSelectionViewModelParam()
            {
                ItemTypeTitle = Res.SelectCountryText,
                Source = source,
                SelectedItem = new CommonSelectableListItemViewModel()
                {
                    Id = DissabilityInformation.CountryId
                }
            };
            var result = await Navigation.Navigate<CommonSelectableListViewModel, CommonCollectionSelectionViewModelParam, CommonSelectableListItemViewModel>(param);
            // A null result means the list page returned no item, so the previous choice is kept
            // unchanged.
            if (result == null)
            {
                return;
            }
                DissabilityInformation.CountryId = result.Id;
                SelectedCountry = result.Name;
            
            

            // The check compares display text. Only a name equal to Res.CyprusText keeps the city,
            // and any other country sets CityId to 0, which still counts as a value in
            // IsInputValid and is what gets sent.
            if (SelectedCountry != Res.CyprusText)
            {
                DissabilityInformation.CityId = 0;
            }
        }

        private async void ShowCities()
        {
            var response = await TryDataProcessing(x => x.GetCities());
            if (!response.Succeeded)
            {
                return;
            }
            // Source is a deferred query, evaluated only when the list page enumerates it.
            var source = response.Result.Select(x => new CommonSelectableListItemViewModel()
            {
                Id = x.Id,
                Name = IsEnglishCulture ? x.NameEn : x.NameEl,
            });
            var param = new CommonCollectionSelectionViewModelParam()
            {
                ItemTypeTitle = Res.SelectCityText,
                Source = source,
                SelectedItem = new CommonSelectableListItemViewModel()
                {
                    Id = DissabilityInformation.CityId
                }
            };
            var result = await Navigation.Navigate<CommonSelectableListViewModel, CommonCollectionSelectionViewModelParam, CommonSelectableListItemViewModel>(param);
            if (result == null)
            {
                return;
            }
            DissabilityInformation.CityId = result.Id;
            SelectedCity = result.Name;
        }

        /// <summary>
        /// This is the only place DissabilityInformation.DateOfBirth is written. It is called from
        /// the constructor and from the SelectedDateOfBirth setter.
        /// </summary>
        private void HandleDateOfBirth()
        {
            DissabilityInformation.DateOfBirth = _selectedDateOfBirth;
        }

        /// <summary>
        /// The current step is validated first. Checked disabilities become the id list. A missing
        /// country is sent as 0. The page closes after the call returns.
        /// </summary>
        private async void HandleConfirmation()
        {
            if (!IsInputValid())
            {
                return;
            }

            // The id list is a deferred query over the checked items, read when UpdateUserDetails
            // enumerates it. CityId is passed as stored, so it is 0 after a non-Cyprus country was
            // chosen.
            await TryDataProcessing(x => x.UpdateUserDetails(DissabilityInformation.CityId,
                DissabilityInformation.CountryId.GetValueOrDefault(), 
                DissabilityInformation.DateOfBirth, 
                Dissabilities.Where(e => e.IsChecked).Select(t => t.Id)));
            
            await Navigation.Close(this);
        }

        private void HandlePreviousStep()
        {
            var previous = 1;
            // This mirrors the skip in GoNext: from DateOfBirth with a non-Cyprus country, Back
            // moves two positions instead of one.
            if (CurrentStep == DissabilityInformationSteps.DateOfBirth && SelectedCountry != Res.CyprusText)
            {
                previous = 2;
            }
            // On the first step, Back leaves the page without validating it.
            if (CurrentStep == DissabilityInformationSteps.Dissabilities)
            {
                GoBack.Execute(null);
                return;
            }
            // Going back still runs IsInputValid on the current step through HandleNextStep, so an
            // unfilled step blocks Back as well as Next.
            HandleNextStep(CurrentStep - previous);
        }

        

        private void HandleNextStep(DissabilityInformationSteps step)
        {
            // Out-of-range targets are ignored silently. For example, GoNext on DateOfBirth
            // targets DateOfBirth + 1, which is rejected, so the last step is left only through
            // confirm or Back.
            if (step > DissabilityInformationSteps.DateOfBirth || step < 0)
            {
                return;
            }

            if (IsInputValid())
            {
                CurrentStep = step;
            }

        }

        /// <summary>
        /// Only the step being left is checked, not the target. Each failure shows its own alert
        /// through UserDialog and returns false.
        /// </summary>
        private bool IsInputValid()
        {
            if (CurrentStep == DissabilityInformationSteps.Dissabilities)
            {
                // A null collection covers a disability load that failed or has not finished yet.
                if (Dissabilities == null || Dissabilities.Where(x => x.IsChecked).Count() == 0)
                {
                    UserDialog.Alert(Res.DisabilitiesEmptySelectionErrorMessage);
                    return false;
                }
            }

            else
            { 
                if (CurrentStep == DissabilityInformationSteps.Countries)
                {
                    // CountryId is null until a country has been picked from the list.
                    if (!DissabilityInformation.CountryId.HasValue)
                    {
                        UserDialog.Alert(Res.CountryEmptySelectionErrorMessage);
                        return false;
                    }
                }

                if (CurrentStep == DissabilityInformationSteps.City)
                {
                    // A CityId of 0, set after a non-Cyprus country, passes this check because it
                    // has a value.
                    if (!DissabilityInformation.CityId.HasValue)
                    {
                        UserDialog.Alert(Res.CityEmptySelectionErrorMessage);
                        return false;
                    }
                }


                // The date must be strictly earlier than the present moment. For example, a value
                // one hour from now is rejected.
                if (CurrentStep == DissabilityInformationSteps.DateOfBirth && SelectedDateOfBirth >= DateTime.Now)
                {
                    UserDialog.Alert(Res.DateOfBirthInvalidSelectionErrorMessage);
                    return false;
                }

            }

            return true;
        }
    }
}
