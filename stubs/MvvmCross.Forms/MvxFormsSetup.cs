// Stand-in for MvvmCross.Forms' platform setup: a new container, navigation and presenter, Core's app and the Forms app,
// then the start view model's page.
using System.Threading.Tasks;
using MvvmCross.Forms.Presenters;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace MvvmCross.Forms.Core
{
    public class MvxFormsSetup<TApplication, TFormsApplication>
        where TApplication : MvxApplication, new()
        where TFormsApplication : Application, new()
    {
        public TApplication CoreApplication { get; private set; }

        public TFormsApplication FormsApplication { get; private set; }

        public MvxNavigationService NavigationService { get; private set; }

        public MvxFormsPagePresenter Presenter { get; private set; }

        // Call after the Xamarin.Forms platform is set up; the head registers its own services into Mvx.IoCProvider after this.
        public virtual void Initialize()
        {
            var container = new MvxIoCProvider();
            Mvx.IoCProvider = container;
            NavigationService = new MvxNavigationService();
            Presenter = new MvxFormsPagePresenter(typeof(TFormsApplication).Assembly);
            container.RegisterSingleton<IMvxNavigationService>(NavigationService);
            container.RegisterSingleton<IMvxViewPresenter>(Presenter);
            CoreApplication = new TApplication();
            CoreApplication.Initialize();
            FormsApplication = new TFormsApplication();
        }

        // Shows the page of the view model that Core's app registered as its start.
        public Task Start()
        {
            return NavigationService.Navigate(CoreApplication.AppStartViewModelType);
        }
    }
}
