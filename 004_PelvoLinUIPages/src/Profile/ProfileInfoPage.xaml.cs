/*
 * A Xamarin.Forms page tied through the MvvmCross base class to ProfileInfoViewModel, with its
 * XAML compiled at build time.
 */
using PelvoLin.Core.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileInfoPage: MvvmCross.Forms.Views.MvxContentPage<ProfileInfoViewModel>
    {
        /// <summary>
        /// InitializeComponent builds the controls declared in the paired XAML; without it the page
        /// shows nothing.
        /// </summary>
        public ProfileInfoPage () => InitializeComponent ();
    }
}
