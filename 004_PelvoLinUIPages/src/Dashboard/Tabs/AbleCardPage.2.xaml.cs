using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using PelvoLin.Core.ViewModels;

namespace PelvoLin.UI.Pages.Dashboard.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AbleCardPage : MvxContentView<AbleCardViewModel>
    {
        /// <summary>
        /// Code-behind view for the dashboard card; the bound view model must be an
        /// AbleCardViewModel.
        /// </summary>
        public AbleCardPage()
        {
			InitializeComponent();
            // CardFrame exists only after InitializeComponent, so the fixed width must be set
            // after it.
            CardFrame.WidthRequest = 110;
		}
    }
}
