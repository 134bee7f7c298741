/*
 * Xamarin.Forms splash page bound to SplashScreenViewModel via MvvmCross, shown unwrapped,
 * unanimated and kept out of navigation history.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelvoLin.Core.ViewModels;

namespace PelvoLin.UI.Pages.Root
{
	[MvxContentPagePresentation(WrapInNavigationPage = false, Animated = false, NoHistory = true, Title = "")]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SplashScreenPage : MvxContentPage<SplashScreenViewModel>
	{
		public SplashScreenPage()
		{
			// Builds the compiled XAML layout; named elements are unusable before this call.
			InitializeComponent();
		}
	}
}
