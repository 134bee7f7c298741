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
        /// <summary>
        /// Binds this page to PartnerDetailsViewModel through MvxContentPage, which supplies the
        /// partner data.
        /// </summary>
        public PartnerDetailsPage()
        {
            // Loads the compiled markup layout; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
