using PelvoLin.Core.Constants;
using PelvoLin.Core.ViewModels;
using PelvoLin.Core.ViewModels.Rent;
using Acr.UserDialogs;
using FFImageLoading.Forms;
using MvvmCross.Forms.Views;
using SkiaSharp;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Dashboard.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapPage : MvxContentView<MapViewModel>
    {
        /// <summary>
        /// Generic base type binds this view to MapViewModel; MvvmCross sets the ViewModel and
        /// BindingContext, not this constructor.
        /// </summary>
        public MapPage()
        {
            // Must run first; it builds the XAML-declared elements, which are null until then.
            InitializeComponent();

        }
    }
}
