/*
 * Shows a generic confirmation screen whose content and buttons come from the
 * CommonConfirmationParaViewModel passed to Prepare. Prepare stores that object for binding and
 * decides whether the confirmation and back buttons appear. It also picks, from the parameter's
 * navigation enum, the command the confirmation button runs.
 */
using PelvoLin.Core.ViewModels.Common;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross.Commands;

namespace PelvoLin.Core.ViewModels
{
    public class CommonConfirmationViewModel : BaseViewModel<CommonConfirmationParaViewModel>
    {
        private CommonConfirmationParaViewModel confirmationViewModel;
        public CommonConfirmationParaViewModel ConfirmationViewModel
        {
            get => confirmationViewModel;
            set
            {
                if (Equals(confirmationViewModel, value))
                    return;
                confirmationViewModel = value;
                RaisePropertyChanged(() => ConfirmationViewModel);
            }
        }

        private IMvxCommand navigationCommand;

        public IMvxCommand NavigationCommand
        {
            get => navigationCommand;
            set
            {
                if (Equals(navigationCommand, value)) return;
                navigationCommand = value;
                RaisePropertyChanged(() => NavigationCommand);
            }
        }

        private bool showConfirmationButton = false;

        public bool ShowConfirmationButton
        {
            get => showConfirmationButton;
            set
            {
                if (showConfirmationButton == value)
                    return;

                showConfirmationButton = value;
                RaisePropertyChanged(() => ShowConfirmationButton);
            }
        }

        private bool showBackButton = false;

        public bool ShowBackButton
        {
            get => showBackButton;
            set
            {
                if (showBackButton == value)
                    return;

                showBackButton = value;
                RaisePropertyChanged(() => ShowBackButton);
            }
        }

        public CommonConfirmationViewModel()
        {
        }

        public override void Prepare(CommonConfirmationParaViewModel parameter)
        {
            ConfirmationViewModel = parameter;

            // The confirmation button appears only when its text has non-whitespace content; null,
            // empty or all-space text hides it.
            ShowConfirmationButton = !string.IsNullOrWhiteSpace(parameter.ConfirmationButtonText);

            ShowBackButton = parameter.ShowBackButton;

            // Simple reuses the base GoBack command, while Root and Landing call NavigateToRoot
            // with DashboardViewModel or LandingViewModel. Any other enum value leaves
            // NavigationCommand as it was, which is null on a fresh instance.
            switch (parameter.ConfirmationButtonNavigationEnum)
            {
                case NavigationEnum.Simple:
                    NavigationCommand = GoBack;
                    break;
                case NavigationEnum.Root:
                    NavigationCommand=new MvxCommand(async () =>  await NavigateToRoot<DashboardViewModel>());
                    break;
                case NavigationEnum.Landing:
                    NavigationCommand =new MvxCommand(async () =>  await NavigateToRoot<LandingViewModel>());
                    break;
            }
        }
    }
}
