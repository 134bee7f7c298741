/*
 * Defines the settings tab as a Xamarin.Forms view that MvvmCross binds to SettingsViewModel, with
 * its XAML compiled ahead of time.
 */
using PelvoLin.Core.Resources;
using PelvoLin.Core.ViewModels;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Dashboard.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : MvxContentView<SettingsViewModel>
    {
        public SettingsPage()
        {
            // Builds the controls declared in the XAML; they don't exist until this call finishes.
            InitializeComponent();
        }
    }
}
