/*
 * Splash screen that waits two seconds once shown, loads the app content through the data layer,
 * then hands control to the startup service.
 */
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Services.Interfaces;
using PelvoLin.Core.ViewModels.Shared;
using System;
using System.Threading.Tasks;

namespace PelvoLin.Core.ViewModels
{
    public class SplashScreenViewModel : BaseViewModel
    {
        private readonly IStartupService _startup;

        public SplashScreenViewModel(IStartupService startup)
        {
            _startup = startup;
        }

        public override async void ViewAppeared()
        {
            base.ViewAppeared();
            // The two-second pause keeps the splash visible before any loading starts.
            await Task.Delay(2000);
            await TryDataProcessing(x => x.GetAppContent(), true, null, false);
            await _startup.ProcessStartup();
        }
    }
}
