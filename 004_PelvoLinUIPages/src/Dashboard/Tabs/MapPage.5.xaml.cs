namespace PelvoLin.UI.Pages.Dashboard.Tabs
{
	using PelvoLin.Core.ViewModels;
	using MvvmCross.Forms.Views;
	using Xamarin.Forms.Xaml;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MapPage : MvxContentView<MapViewModel>
	{
		public MapPage()
		{
			// Builds the XAML-defined children; named elements are null until this runs.
			this.InitializeComponent();
		}
	}
}
