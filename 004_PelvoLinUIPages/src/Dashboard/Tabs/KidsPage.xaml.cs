/*
 * Code-behind for a compiled-XAML MvvmCross view typed to KidsViewModel; its constructor just
 * loads the markup.
 */
using MvvmCross.Forms.Views;
using PelvoLin.UI.Pages.Controllers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelvoLin.Core.ViewModels;
using Xamarin.Essentials;

namespace PelvoLin.UI.Pages.Dashboard.Tabs
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class KidsPage : MvxContentView<KidsViewModel>
	{
		public KidsPage ()
		{
			// Builds the element tree from the XAML, so it must run before any named element is
			// used.
			InitializeComponent ();
		}
	}
}
