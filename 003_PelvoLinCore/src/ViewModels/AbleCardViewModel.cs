/*
 * Drives a card screen that shows one of three panels depending on the signed-in user's status
 * fetched from the backend. The constructor seeds the names from Identity, wires three commands,
 * forces the status to None and starts a refresh. GetUserStatus maps the fetched user details onto
 * the private CurrentStatus, whose setter recomputes the three Show flags so that one panel is
 * visible. The details and apply commands navigate to other view models, and the current status is
 * passed to the details screen.
 */
using System.Threading.Tasks;
using PelvoLin.Core.Enums;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace PelvoLin.Core.ViewModels
{
	public class AbleCardViewModel : BaseViewModel
	{
		AbleCardStatus _currentUserStatus;
		private bool _loadingFinished;

		public AbleCardStatus CurrentUserStatus
		{
			get => _currentUserStatus;
			set
			{
				if (_currentUserStatus == value) return;
				SetProperty(ref _currentUserStatus, value);
			}
		}
		public bool LoadingFinished
		{
			get => _loadingFinished;
			set
			{
				if (_loadingFinished == value) return;
				SetProperty(ref _loadingFinished, value);
			}
		}

		IMvxCommand _goSeeDetails;

		public IMvxCommand GoSeeDetails
		{
			get => _goSeeDetails;
			set
			{
				if (Equals(_goSeeDetails, value)) return;
				SetProperty(ref _goSeeDetails, value);
			}
		}

		IMvxCommand _goApplyForAbleCard;
		public IMvxCommand GoApplyForAbleCard
		{
			get => _goApplyForAbleCard;
			set
			{
				if (Equals(_goApplyForAbleCard, value)) return;
				SetProperty(ref _goApplyForAbleCard, value);
			}
		}

		IMvxCommand _refreshCommand;
		public IMvxCommand RefreshCommand
		{
			get => _refreshCommand;
			set
			{
				if (Equals(_refreshCommand, value)) return;
				SetProperty(ref _refreshCommand, value);
			}
		}

		bool _isRefreshing;
		public bool IsRefreshing
		{
			get => _isRefreshing;
			set
			{
				if (_isRefreshing == value) return;
				SetProperty(ref _isRefreshing, value);
			}
		}

		/// <summary>
		/// Starts at Null so that the constructor's assignment of None counts as a change and runs
		/// the flag update. If it started at None, that assignment would return early and all three
		/// Show flags would stay false.
		/// </summary>
		AbleCardStatus _currentStatus = AbleCardStatus.Null;
		private AbleCardStatus CurrentStatus
		{
			get => _currentStatus;
			set
			{
				if (_currentStatus == value)
					return;

				// SetProperty returns true only when the value changed. All three flags are then
				// recomputed together, so for example InProgress gives false, true, false.
				if (SetProperty(ref _currentStatus, value))
				{
					ShowApplicationView = _currentStatus == AbleCardStatus.None;
					ShowInProgress = _currentStatus == AbleCardStatus.InProgress;
					ShowAbleCard = _currentStatus == AbleCardStatus.Completed;
				}
			}
		}

		string _gesture;
		public string Gesture
		{
			get => _gesture;
			set
			{
				if (string.Equals(_gesture, value, System.StringComparison.Ordinal)) return;
				SetProperty(ref _gesture, value);
			}
		}
		string _firstName;
		public string FirstName
		{
			get => _firstName;
			set
			{
				if (string.Equals(_firstName, value, System.StringComparison.Ordinal)) return;
				SetProperty(ref _firstName, value);
			}
		}
		string _lastName;
		public string LastName
		{
			get => _lastName;
			set
			{
				if (string.Equals(_lastName, value, System.StringComparison.Ordinal)) return;
				SetProperty(ref _lastName, value);
			}
		}

		bool _showApplicationView;
		public bool ShowApplicationView
		{
			get => _showApplicationView;
			private set
			{
				if (_showApplicationView == value) return;
				SetProperty(ref _showApplicationView, value);
			}
		}

		bool _showInProgress;
		public bool ShowInProgress
		{
			get => _showInProgress;
			private set
			{
				if (_showInProgress == value) return;
				SetProperty(ref _showInProgress, value);
			}
		}

		bool _showAbleCard;
		public bool ShowAbleCard
		{
			get => _showAbleCard;
			private set
			{
				if (_showAbleCard == value) return;
				SetProperty(ref _showAbleCard, value);
			}
		}

		public AbleCardViewModel()
		{
			FirstName = Identity.Identity.Name ?? "";
			LastName = Identity.Identity.Surname ?? "";

			GoSeeDetails = new MvxCommand(HandleGoSeeDetails);
			RefreshCommand = new MvxCommand(ExecuteRefreshCommand);
			GoApplyForAbleCard = new MvxCommand(HandleGoApplyForAbleCard);
			
			// Set before the refresh starts, so the application panel is visible while the user
			// details are still loading.
			CurrentStatus = AbleCardStatus.None;
			// Not awaited, so the constructor returns before the status arrives. LoadingFinished
			// and IsRefreshing change later, when the fetch completes.
			ExecuteRefreshCommand();
		}

		/// <summary>
		/// Async void so that it can back an MvxCommand. Once GetUserStatus returns, it clears
		/// IsRefreshing and sets LoadingFinished, whether or not a user was found.
		/// </summary>
		async void ExecuteRefreshCommand()
		{
			await GetUserStatus();
			IsRefreshing = false;
			LoadingFinished = true;
		}

		public async Task GetUserStatus()
		{
			// A null wrapper or a null Result leaves CurrentStatus unchanged, so a failed fetch
			// keeps whichever panel was already showing.
			var result = await TryDataProcessing(x => x.GetUserDetails(), true, null, true);
			if(result?.Result != null)
			{
				var user = result.Result;
				// Role takes precedence: a Subscriber is Completed even if Approved is "pending".
				// Otherwise a case-sensitive "pending" means InProgress, and any other value,
				// including null, falls back to None.
				if (user.Role == "Subscriber")
				{
					CurrentStatus = AbleCardStatus.Completed;
				}
				else if (user.Approved != null && user.Approved == "pending")
				{
					CurrentStatus = AbleCardStatus.InProgress;
				}
				else {
					CurrentStatus = AbleCardStatus.None;
				}
                
			}
			// Also set here so that callers awaiting GetUserStatus directly see loading end, not
			// only the refresh command.
			LoadingFinished = true;
		}

		private async void HandleGoSeeDetails()
		{
			// The current status is the navigation parameter for the details view model.
			await Navigation.Navigate<AbleCardDetailsViewModel, AbleCardStatus>(CurrentStatus);
		}
		private async void HandleGoApplyForAbleCard()
		{
			// Logs an analytics event before opening the application screen.
			logFirebaseEvent(FirebaseEventStatus.FirebaseEventTypes.ableCardApplyFirst);
			await Navigation.Navigate<ApplyForAbleCardViewModel>();
		}
	}
}
