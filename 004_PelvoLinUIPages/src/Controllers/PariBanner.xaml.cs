/*
 * Shows one fixed banner's image and title inside a XAML Frame, and opens the banner's link in the
 * browser when tapped.
 */
using PelvoLin.UI.Extensions;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Controllers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PariBanner : Frame
    {

        /// <summary>
        /// Both the display setup and the tap handler read this single instance.
        /// </summary>
        private BannerModel _pariBanner = new BannerModel
        {
            Title = "Sample Charity",
            Image = "ic_sample_charity.png",
            RedirectionUrl = "https://sample-charity.example"


        };

        public PariBanner()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which creates BannerImage and SponsorTitle.
            InitBannerCycle();
        }

        private void InitBannerCycle()
        {
            BannerImage.Source = this._pariBanner.Image.LocalResourceUri();
            SponsorTitle.Text = this._pariBanner.Title;
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Any exception from opening the browser is caught and ignored, so a tap never
                // throws out of this async void handler.
                await Browser.OpenAsync(this._pariBanner.RedirectionUrl);
            }
            catch (Exception)
            {
            }
        }
    }
}
