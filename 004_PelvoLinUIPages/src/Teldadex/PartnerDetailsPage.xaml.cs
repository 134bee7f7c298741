using PelvoLin.Core.ViewModels;
using MvvmCross.Forms.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Teldadex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PartnerDetailsPage : MvxContentPage<PartnerDetailsViewModel>
    {
        // The constructor is in PartnerDetailsPage.2: it builds the layout in code, then the title bar.
    }
}
