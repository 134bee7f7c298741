/*
 * The Xamarin.Forms page for ForgotPasswordViewModel, with its XAML compiled. MvvmCross shows it
 * inside a navigation page, animated, and keeps it in history.
 */
using PelvoLin.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Auth
{
    [MvxContentPagePresentation(WrapInNavigationPage = true, Animated = true, NoHistory = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPasswordPage : MvxContentPage<ForgotPasswordViewModel>
    {
        public ForgotPasswordPage()
        {
            InitializeComponent();
        }
    }
}
