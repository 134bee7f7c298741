/*
 * Runs the app's startup sequence. It prepares the local database, applies the stored user's
 * language or the en-gb default, and initializes the data service's token provider. It then opens
 * the dashboard when an identity is stored, or the landing screen otherwise.
 */
using PelvoLin.Core.Services.Interfaces;
using PelvoLin.Core.ViewModels;
using MvvmCross.Navigation;
using System.Threading.Tasks;

namespace PelvoLin.Core.Services
{
    public class StartupService : IStartupService
    {
        private readonly IDataService _dataService;
        private readonly IIdentityService _identity;
        private readonly IMvxNavigationService _navigationService;
        private readonly ICultureService _cultureService;
        private readonly ILocalDbService _localDbService;

        public StartupService(IMvxNavigationService navigationService, ICultureService culture, IIdentityService identity, IDataService dataService, ILocalDbService localDbService)
        {
            _cultureService = culture;
            _identity = identity;
            _dataService = dataService;
            _navigationService = navigationService;
            _localDbService = localDbService;
        }

        public async Task ProcessStartup()
        {
            
            // Runs first so the pin tables exist before any later code queries them.
            await _localDbService.InitDatabase();

            var identity = _identity?.Identity;

            // Each Identity read re-deserializes the stored JSON; a missing identity or a blank
            // language falls back to en-gb.
            var lang = string.IsNullOrWhiteSpace(_identity?.Identity?.SelectedLanguage) ? "en-gb" : _identity.Identity.SelectedLanguage;

            _cultureService.SetupCulture(lang);

            _dataService.InitializeTokenProvider();

            // The dashboard is chosen only by whether an identity is stored, not by its token or
            // language.
            if (identity != null)
            {
                // Avoid any async operations here
                await _navigationService.Navigate<DashboardViewModel>();
            }
            else
            {
                await _navigationService.Navigate<LandingViewModel>();
            }
        }

    }
}
