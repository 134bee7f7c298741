using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using PelvoLin.Core.ViewModels;

namespace PelvoLin.UI.Pages.Shop
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShopDetailsPage : MvxContentPage<ShopDetailsViewModel>
    {
        // The constructor is in ShopDetailsPage.3: it loads the XAML, then sets the list templates.
    }
}
