/*
 * Xamarin.Forms page that MvvmCross binds to ApplyForAbleCardViewModel; its constructor loads the
 * compiled XAML layout.
 */
using MvvmCross.Forms.Views;
using PelvoLin.Core.ViewModels;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.AbleCard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplyForAbleCardPage : MvxContentPage<ApplyForAbleCardViewModel>
    {
        public ApplyForAbleCardPage()
        {
            // Builds the controls declared in the paired XAML; without this call the page shows
            // nothing.
            InitializeComponent();
        }
    }
}
