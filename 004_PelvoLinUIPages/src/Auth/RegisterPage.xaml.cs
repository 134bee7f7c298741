/*
 * Shows the registration screen as an MvvmCross page bound to RegisterViewModel, wrapped in a
 * navigation page, without animation or history, with its XAML compiled ahead of time.
 */
using PelvoLin.Core.ViewModels;
using PelvoLin.UI.Pages.Controllers;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Auth
{
    [MvxContentPagePresentation(WrapInNavigationPage = true, Animated = false, NoHistory = true, Title = "")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterPage : MvxContentPage<RegisterViewModel>
    {
        public RegisterPage()
        {
            // Builds the controls declared in the page's XAML, so it must run before anything here
            // touches them.
            InitializeComponent();
        }
    }
}
