/*
 * Code-behind for an MvvmCross Xamarin.Forms page typed to CommonSelectableListViewModel, with its
 * XAML compiled at build time.
 */
using PelvoLin.Core.ViewModels;
using MvvmCross.Forms.Views;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommonSelectableListPage : MvxContentPage<CommonSelectableListViewModel>
    {
        public CommonSelectableListPage()
        {
            // Builds the XAML-declared layout; its named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
