/*
 * Hosts the main dashboard: it exposes child view models for map, kids, settings and card
 * sections, and decides whether to show an onboarding popup. LoadProfile fetches the user details
 * and, on success, shows the popup when Identity reports the disability information as incomplete.
 * It runs from the constructor and again on each ViewAppeared until one fetch succeeds, because
 * LoadedFirstTime then makes it return immediately. The ProceedWithAdditionalInformation command
 * hides the popup and opens the information screen.
 */
using PelvoLin.Api.Dto;
using PelvoLin.Api.Dto.User;
using PelvoLin.Core.ViewModels;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace PelvoLin.Core.ViewModels
{
	public class DashboardViewModel : BaseViewModel
	{
		private IMvxCommand proceedWithAdditionalInformation;
		public IMvxCommand ProceedWithAdditionalInformation
		{
			get => proceedWithAdditionalInformation;
			set
			{
				if (Equals(proceedWithAdditionalInformation, value))
					return;
				proceedWithAdditionalInformation = value;
				RaisePropertyChanged(() => ProceedWithAdditionalInformation);
			}
		}

		private MapViewModel mapViewModel;
		public MapViewModel MapViewModel
		{
			get => mapViewModel;
			set
			{
				if (Equals(mapViewModel, value))
					return;
				mapViewModel = value;
				RaisePropertyChanged(() => MapViewModel);
			}
		}

		private KidsViewModel kidsPageViewModel;
		public KidsViewModel KidsPageViewModel
		{
			get => kidsPageViewModel;
			set
			{
				if (Equals(kidsPageViewModel, value))
					return;
				kidsPageViewModel = value;
				RaisePropertyChanged(() => KidsPageViewModel);
			}
		}

		private SettingsViewModel settingsViewModel;
		public SettingsViewModel SettingsViewModel
		{
			get => settingsViewModel;
			set
			{
				if (Equals(settingsViewModel, value))
					return;
				settingsViewModel = value;
				RaisePropertyChanged(() => SettingsViewModel);
			}
		}
		private AbleCardViewModel ableCardViewModel;

		public AbleCardViewModel AbleCardViewModel
		{
			get => ableCardViewModel;
			set
			{
				if (Equals(ableCardViewModel, value))
					return;
				ableCardViewModel = value;
				RaisePropertyChanged(() => AbleCardViewModel);
			}
		}

		private bool _showOnBoardingPopup;
		/// <summary>
		/// Becomes true only after a successful fetch. Failed fetches leave it false, so the next
		/// ViewAppeared tries again.
		/// </summary>
		private bool _isLoadedFirstTime;

		public bool ShowOnBoardingPopup
		{
			get => _showOnBoardingPopup;
			set
			{
				if (_showOnBoardingPopup == value)
					return;
				_showOnBoardingPopup = value;
				RaisePropertyChanged(() => ShowOnBoardingPopup);
			}
		}

		public bool LoadedFirstTime
		{
			get => _isLoadedFirstTime;
			set
			{
				if (_isLoadedFirstTime == value)
					return;
				_isLoadedFirstTime = value;
				RaisePropertyChanged(() => LoadedFirstTime);
			}
		}

		public DashboardViewModel()
		{
			ProceedWithAdditionalInformation = new MvxCommand(HandleAdditionalInformation);
			// Not awaited, so construction does not wait for the network call.
			LoadProfile();
		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();
			// Runs on every appearance, but once a fetch has succeeded LoadProfile returns
			// straight away.
			LoadProfile();
		}



		public async void LoadProfile()
		{
			if (LoadedFirstTime)
				return;
			var userProfile = await TryDataProcessing(x => x.GetUserDetails());
			// Only success marks the profile as loaded; otherwise the popup state is left as it
			// was.
			if (userProfile.Succeeded)
			{
				LoadedFirstTime = true;
				// The popup is driven by Identity's completion flag rather than by fields of the
				// fetched profile; it shows when that flag is false.
				ChangeOnboardingPopupVisibility(!Identity.Identity.HasCompletedDisabilityInformation);
			}
		}

		private async void HandleAdditionalInformation()
		{
			// Hide the popup before navigating. On return it stays hidden, because LoadProfile no
			// longer re-runs this check once the profile has loaded.
			ChangeOnboardingPopupVisibility(false);
			await Navigation.Navigate<DissabilityInformationViewModel>();
		}

		private async void ChangeOnboardingPopupVisibility(bool isVisibule)
		{
			// The setter only raises a change when the value differs. The awaited call below
			// raises it again unconditionally, so bindings refresh even when the value was already
			// the same.
			ShowOnBoardingPopup = isVisibule;
			await RaisePropertyChanged(() => ShowOnBoardingPopup);
		}
	}
}
