/*
 * Shows a confirmation screen with an image taken from the view model. Each time the binding
 * context changes, the page binds its own ConfirmationViewModel property to the view model's, and
 * the setter turns the image name into a local resource URI for ffImageView.
 */
using PelvoLin.Core.Resources;
using PelvoLin.Core.ViewModels;
using PelvoLin.Core.ViewModels.Common;
using PelvoLin.UI.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = true, Animated = true, NoHistory = false)]
    public partial class CommonConfirmationPage : MvxContentPage<CommonConfirmationViewModel>
    {
        public CommonConfirmationPage()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // This runs after the base call so the new view model is in place, and each value
            // arrives through the setter below.
            var set = this.CreateBindingSet<CommonConfirmationPage, CommonConfirmationViewModel>();
            set.Bind(this).For(x => x.ConfirmationViewModel)
                        .To(x => x.ConfirmationViewModel);
            
            set.Apply();
        }

        public CommonConfirmationParaViewModel ConfirmationViewModel
        {
            set
            {
                // A null value or a blank image name leaves the image view's current source
                // unchanged.
                if (!string.IsNullOrWhiteSpace(value?.ImageSource))
                {
                    ffImageView.Source = value?.ImageSource?.LocalResourceUri();
                }
            }

            get
            {
                return null;
            }
        }
    }
}
