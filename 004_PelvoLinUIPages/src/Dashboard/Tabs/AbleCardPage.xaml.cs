using PelvoLin.Core.ViewModels;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Dashboard.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AbleCardPage : MvxContentView<AbleCardViewModel>
    {
        // The card frame of the layout built in AbleCardPage.xaml.g.cs.
        private Frame CardFrame;

        /// <summary>
        /// View for AbleCardViewModel; MvvmCross binds the view model, the constructor only builds
        /// layout.
        /// </summary>
        public AbleCardPage()
        {
            // Must run first in the constructor; named elements are null until it loads the
            // markup.
            InitializeComponent();
        }
    }
}
