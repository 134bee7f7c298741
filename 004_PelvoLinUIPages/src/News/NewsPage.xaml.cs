/*
 * Shows a news screen as a compiled-XAML page that MvvmCross pairs with a news view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelvoLin.Core.Resources;
using PelvoLin.UI.Pages.Controllers;

namespace PelvoLin.UI.Pages.News
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsPage : MvvmCross.Forms.Views.MvxContentPage<Core.ViewModels.NewsViewModel>
    {
        public NewsPage()
        {
            // Builds the controls declared in the page's XAML; the constructor sets no view model.
            InitializeComponent();
        }
    }
}
