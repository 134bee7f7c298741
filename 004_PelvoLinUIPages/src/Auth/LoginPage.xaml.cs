/*
 * Login screen view for LoginViewModel, shown inside a navigation page without animation and left
 * out of navigation history.
 */
using PelvoLin.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Auth
{
    [MvxContentPagePresentation(WrapInNavigationPage = true, Animated = false, NoHistory = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : MvxContentPage<LoginViewModel>
    {
        public LoginPage()
        {
            // Builds the controls declared in the XAML markup.
            InitializeComponent();
        }
    }
}
