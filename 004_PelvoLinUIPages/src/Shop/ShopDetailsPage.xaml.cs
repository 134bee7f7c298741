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
        /// <summary>
        /// Page type is bound to ShopDetailsViewModel through the MvvmCross generic base.
        /// </summary>
        public ShopDetailsPage()
        {
            // Builds the controls declared in the page's compiled XAML markup.
            InitializeComponent();
        }
    }
}
