/*
 * Code-behind for a password-change page bound to ChangePasswordViewModel, which MvvmCross shows
 * animated, wrapped in a navigation page and kept in back history, with its XAML compiled at build
 * time.
 */
using PelvoLin.Core.Resources;
using PelvoLin.Core.ViewModels;
using PelvoLin.UI.Pages.Controllers;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Profile
{
    [MvxContentPagePresentation(WrapInNavigationPage = true, Animated = true, NoHistory = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : MvxContentPage<ChangePasswordViewModel>
    {
        public ChangePasswordPage()
        {
            // Builds the controls from the compiled XAML, so named elements stay null until this
            // call returns.
            InitializeComponent();
        }
    }
}
