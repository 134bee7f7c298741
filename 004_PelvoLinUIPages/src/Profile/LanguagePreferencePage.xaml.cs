/*
 * Code-behind for a XAML page that MvvmCross pairs with the language preference view model.
 */
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguagePreferencePage : MvxContentPage<Core.ViewModels.LanguagePreferenceViewModel>
    {
        public LanguagePreferencePage()
        {
            // Loads the page's XAML markup and creates its declared controls.
            InitializeComponent();
        }
    }
}
