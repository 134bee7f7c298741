using MvvmCross;
using MvvmCross.ViewModels;
using PelvoLin.Core.Services;
using PelvoLin.Core.Services.Interfaces;
using PelvoLin.Core.ViewModels;

namespace PelvoLin.Core
{
    /// <summary>
    /// The app's start: registers the services that the view models and services use and starts
    /// with the splash screen. The platform head registers analytics and Apple sign-in.
    /// </summary>
    public class App : MvxApplication
    {
        public override void Initialize()
        {
            var ioc = Mvx.IoCProvider;
            ioc.LazyConstructAndRegisterSingleton<IPersistenceService, PersistenceService>();
            ioc.LazyConstructAndRegisterSingleton<IIdentityService, IdentityService>();
            ioc.LazyConstructAndRegisterSingleton<IPreferencesService, PreferencesService>();
            ioc.LazyConstructAndRegisterSingleton<ICultureService, CultureService>();
            ioc.LazyConstructAndRegisterSingleton<INetworkService, NetworkService>();
            ioc.LazyConstructAndRegisterSingleton<IMappingService, MappingService>();
            ioc.LazyConstructAndRegisterSingleton<ILocalDbService, LocalDbService>();
            ioc.LazyConstructAndRegisterSingleton<IMediaAuthService, MediaAuthService>();
            ioc.LazyConstructAndRegisterSingleton<IDataService, DataService>();
            ioc.LazyConstructAndRegisterSingleton<IStartupService, StartupService>();

            RegisterAppStart<SplashScreenViewModel>();
        }
    }
}
