/*
 * Code-behind for a Xamarin.Forms page whose MvvmCross generic base binds it to
 * ContactUsViewModel.
 */
using PelvoLin.Core.ViewModels;
using MvvmCross.Forms.Views;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUsPage : MvxContentPage<ContactUsViewModel>
    {
        public ContactUsPage()
        {            
            // Builds the controls declared in this page's XAML, which the attribute compiles at
            // build time.
            InitializeComponent();
        }
    }
}
