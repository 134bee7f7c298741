/*
 * Xamarin.Forms page, with build-time-compiled XAML, whose view model type MvvmCross takes from
 * the generic argument.
 */
using PelvoLin.Core.ViewModels;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.News {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsPostPage : MvxContentPage<NewsPostViewModel> {
        public NewsPostPage () {
            // Builds the controls declared in the page's XAML, so they exist before any bindings
            // use them.
            InitializeComponent ();
        }
    }
}
