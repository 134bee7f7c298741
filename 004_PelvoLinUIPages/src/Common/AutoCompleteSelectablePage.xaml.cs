/*
 * Code-behind for a compiled-XAML MvvmCross page bound to AutoCompleteSelectableViewModel, adding
 * no logic of its own.
 */
using PelvoLin.Core.Resources;
using PelvoLin.Core.ViewModels;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AutoCompleteSelectablePage : MvxContentPage<AutoCompleteSelectableViewModel>
    {
        public AutoCompleteSelectablePage()
        {
            // Builds the controls declared in the page's XAML, so it must run before any of them
            // are used.
            InitializeComponent();
        }
    }
}
