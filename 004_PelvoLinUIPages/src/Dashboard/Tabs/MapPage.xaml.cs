using PelvoLin.Core.ViewModels;
using Acr.UserDialogs;
using FFImageLoading.Forms;
using MvvmCross.Forms.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

// MapPage.xaml is kept out of XamlG (MapPage.2 already holds its Icon field and loader), so the id
// that XamlG would have declared is declared here.
[assembly: XamlResourceId("PelvoLin.UI.Dashboard.Tabs.MapPage.xaml", "Dashboard/Tabs/MapPage.xaml", typeof(PelvoLin.UI.Pages.Dashboard.Tabs.MapPage))]

namespace PelvoLin.UI.Pages.Dashboard.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapPage : MvxContentView<MapViewModel>
    {
        /// <summary>
        /// Generic base type binds this view to MapViewModel; MvvmCross sets the ViewModel and
        /// BindingContext, not this constructor.
        /// </summary>
        public MapPage()
        {
            // Must run first; it builds the XAML-declared elements, which are null until then.
            InitializeComponent();

            // The filter chips and the info window's facility icons are built by the templates in
            // MapPage.3 and MapPage.4.
            BindableLayout.SetItemTemplate(this.FindByName<FlexLayout>("FacilitiesList"), FilterItemTemplate);
            BindableLayout.SetItemTemplate(this.FindByName<StackLayout>("CategoriesList"), ExpandedFilterItemTemplate);
            BindableLayout.SetItemTemplate(this.FindByName<FlexLayout>("InfoWindowFacilities"), CreateIconItemTemplate());
        }

        // XamlC replaces this body with the compiled XAML; without XamlC it loads the XAML at run time.
        private void InitializeComponent()
        {
            __InitComponentRuntime();
        }
    }
}
