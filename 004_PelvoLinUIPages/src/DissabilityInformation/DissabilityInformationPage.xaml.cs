/*
 * Code-behind for a page bound to DissabilityInformationViewModel, shown inside a navigation page,
 * whose tap handler hands focus to a date picker.
 */
using System;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.DissabilityInformation
{
    [MvxContentPagePresentation(WrapInNavigationPage = true, Animated = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DissabilityInformationPage : MvxContentPage<PelvoLin.Core.ViewModels.DissabilityInformationViewModel>
    {
        public DissabilityInformationPage()
        {
            // Builds the XAML-defined controls, including the datePicker field, which stays unset
            // until this runs.
            InitializeComponent();
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Focusing the picker makes it show its date selection.
            datePicker.Focus();
        }
    }
}
