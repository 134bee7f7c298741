/*
 * Implements a four-tab dashboard by toggling four views and their tab headers inside one page
 * instead of navigating between pages. Each tap handler calls the matching Select method and the
 * Deselect methods of the other three tabs. A Select method lazily creates that tab's view model,
 * caches it on the shared DashboardViewModel, binds it to the view's content, shows the view,
 * highlights the header and calls OnAppearing. A Deselect method hides the view, dims the header
 * and calls OnDisappearing.
 */
using PelvoLin.Core.ViewModels;
using PelvoLin.Core.ViewModels.Shared;
using PelvoLin.UI.Pages.Dashboard.Tabs;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = true, NoHistory = true)]
    public partial class DashboardPage : MvxContentPage<DashboardViewModel>
    {
        public DashboardPage()
        {
            InitializeComponent();
            // The same instance serves as the page's ViewModel and the content's binding context,
            // and it holds the cached tab view models, so it must exist before SelectFirstTab
            // reads ViewModel.MapViewModel.
            Content.BindingContext = ViewModel = new DashboardViewModel();
            // The handler ignores its arguments, so passing nulls simply opens the page on the
            // first tab.
            FirstTab_Tapped(null, null);
        }

        private void FirstTab_Tapped(object sender, EventArgs e)
        {
            // Here the new tab's OnAppearing runs before the other tabs' OnDisappearing, whereas
            // the other three handlers deselect first.
            SelectFirstTab();
            DeSelectSecondTab();
            DeSelectThirdTab();
            DeSelectFourthTab();
        }

        private void SecondTab_Tapped(object sender, EventArgs e)
        {
            // SecondTab_Tapped never deselects the second tab, so tapping it while it is selected
            // calls OnAppearing again with no OnDisappearing before it.
            DeSelectFirstTab();
            DeSelectThirdTab();
            DeSelectFourthTab();
            SelectSecondTab();
        }

        private void ThirdTab_Tapped(object sender, EventArgs e)
        {
            DeSelectSecondTab();
            DeSelectFourthTab();
            DeSelectFirstTab();
            SelectThirdTab();
        }

        private void FourthTab_Tapped(object sender, EventArgs e)
        {
            DeSelectFirstTab();
            DeSelectSecondTab();
            DeSelectThirdTab();
            SelectFourthTab();
        }

        private void SelectFirstTab()
        {
            // The check compares exact types, so a subclass of MapViewModel would also be
            // replaced. The ??= pattern creates the map view model once and stores it on the
            // dashboard view model, so later selections rebind the same instance and keep its
            // state.
            if (FirstView.Content.BindingContext == null || FirstView.Content.BindingContext.GetType() != typeof(MapViewModel))
            {
                FirstView.Content.BindingContext = ViewModel.MapViewModel ?? (ViewModel.MapViewModel = new MapViewModel());
            }

            FirstView.IsVisible = true;
            FirstTabCircleIndicator.IsVisible = true;
            // The chained assignment gives the icon and the title the same selected color.
            FirstTabIcon.TextColor = FirstTabTitle.TextColor = Color.FromHex("#3C9BD5");

            // The lifecycle hook runs only when the content's context derives from BaseViewModel;
            // otherwise it is skipped silently.
            if (FirstView.Content.BindingContext is BaseViewModel baseViewModel)
            {
                baseViewModel.OnAppearing();
            }
        }

        private void DeSelectFirstTab()
        {
            FirstView.IsVisible = false;
            FirstTabCircleIndicator.IsVisible = false;
            FirstTabIcon.TextColor = FirstTabTitle.TextColor = Color.FromHex("#2c3640");

            // This runs for every other tab on each tap, so an already hidden tab receives
            // OnDisappearing again. If its content has no BaseViewModel context yet, no hook is
            // called.
            if (FirstView.Content.BindingContext is BaseViewModel baseViewModel)
            {
                baseViewModel.OnDisappearing();
            }
        }

        private void SelectSecondTab()
        {
            if (SecondView.Content.BindingContext == null || SecondView.Content.BindingContext.GetType() != typeof(AbleCardViewModel))
            {
                // This follows the same lazy create-and-cache scheme as the first tab, using
                // AbleCardViewModel.
                SecondView.Content.BindingContext = ViewModel.AbleCardViewModel ?? (ViewModel.AbleCardViewModel = new AbleCardViewModel());
            }

            SecondView.IsVisible = true;
            SecondTabCircleIndicator.IsVisible = true;
            SecondTabIcon.TextColor = SecondTabTitle.TextColor = Color.FromHex("#3C9BD5");

            if (SecondView.Content.BindingContext is BaseViewModel baseViewModel)
            {
                baseViewModel.OnAppearing();
            }
        }

        private void DeSelectSecondTab()
        {
            SecondView.IsVisible = false;
            SecondTabCircleIndicator.IsVisible = false;
            SecondTabIcon.TextColor = SecondTabTitle.TextColor = Color.FromHex("#2c3640");

            if (SecondView.Content.BindingContext is BaseViewModel baseViewModel)
            {
                baseViewModel.OnDisappearing();
            }
        }

        private void SelectThirdTab()
        {
            if (ThirdView.Content.BindingContext == null || ThirdView.Content.BindingContext.GetType() != typeof(KidsViewModel))
            {
                // The cached KidsViewModel is held in the KidsPageViewModel property, and the
                // exact-type check on the line above compares against KidsViewModel.
                ThirdView.Content.BindingContext = ViewModel.KidsPageViewModel ?? (ViewModel.KidsPageViewModel = new KidsViewModel());
            }

            ThirdView.IsVisible = true;
            ThirdTabCircleIndicator.IsVisible = true;
            ThirdTabIcon.TextColor = ThirdTabTitle.TextColor = Color.FromHex("#3C9BD5");

            if (ThirdView.Content.BindingContext is BaseViewModel baseViewModel)
            {
                baseViewModel.OnAppearing();
            }
        }

        private void DeSelectThirdTab()
        {
            ThirdView.IsVisible = false;
            ThirdTabCircleIndicator.IsVisible = false;
            ThirdTabIcon.TextColor = ThirdTabTitle.TextColor = Color.FromHex("#2c3640");

            if (ThirdView.Content.BindingContext is BaseViewModel baseViewModel)
            {
                baseViewModel.OnDisappearing();
            }
        }

        private void SelectFourthTab()
        {
            if (FourthView.Content.BindingContext == null || FourthView.Content.BindingContext.GetType() != typeof(SettingsViewModel))
            {
                // The settings view model is created on the first selection of the fourth tab and
                // is reused afterwards.
                FourthView.Content.BindingContext = ViewModel.SettingsViewModel ?? (ViewModel.SettingsViewModel = new SettingsViewModel());
            }

            FourthView.IsVisible = true;
            FourthTabCircleIndicator.IsVisible = true;
            FourthTabIcon.TextColor = FourthTabTitle.TextColor = Color.FromHex("#3C9BD5");

            if (FourthView.Content.BindingContext is BaseViewModel baseViewModel)
            {
                baseViewModel.OnAppearing();
            }
        }

        private void DeSelectFourthTab()
        {
            FourthView.IsVisible = false;
            FourthTabCircleIndicator.IsVisible = false;
            FourthTabIcon.TextColor = FourthTabTitle.TextColor = Color.FromHex("#2c3640");

            if (FourthView.Content.BindingContext is BaseViewModel baseViewModel)
            {
                baseViewModel.OnDisappearing();
            }
        }
    }
}
