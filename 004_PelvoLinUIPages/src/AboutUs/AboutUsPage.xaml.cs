/*
 * Defines a Xamarin.Forms page bound to AboutUsViewModel through MvvmCross, with its XAML compiled
 * at build time.
 */
using PelvoLin.Core.ViewModels;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.AboutUs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutUsPage : MvxContentPage<AboutUsViewModel>
    {
        public AboutUsPage()
        {
            // Builds the elements declared in the page's XAML markup.
            InitializeComponent();
        }
    }
}
