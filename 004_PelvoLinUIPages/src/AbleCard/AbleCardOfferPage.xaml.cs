/*
 * A Xamarin.Forms page whose layout comes from compiled XAML, tied through MvvmCross to
 * AbleCardOfferViewModel.
 */
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelvoLin.Core.ViewModels;

namespace PelvoLin.UI.Pages.AbleCard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AbleCardOfferPage:MvxContentPage<AbleCardOfferViewModel>
    {
        public AbleCardOfferPage()
        {
            // Builds the controls declared in the paired XAML; without this call the page shows
            // nothing.
            InitializeComponent();
        }
    }
}
