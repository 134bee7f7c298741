/*
 * Landing screen page bound to LandingViewModel, shown animated inside a navigation page, with no
 * earlier navigation history kept behind it.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using PelvoLin.Core.ViewModels;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Landing
{
    [MvxContentPagePresentation(WrapInNavigationPage = true, Animated = true, NoHistory = true, Title = "")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LandingPage : MvxContentPage<LandingViewModel>
    {
        public LandingPage()
        {
            // Builds the controls declared in this page's XAML.
            InitializeComponent();
        }
    }
}
