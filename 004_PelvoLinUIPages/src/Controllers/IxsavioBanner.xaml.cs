/*
 * Shows one banner inside a Frame. The constructor fills a one-item list, then copies that first
 * entry into the image and title controls. Tapping the banner opens the same entry's link in the
 * browser. LoadBanners must run before InitBannerCycle and before any tap, because both read index
 * zero of the list.
 */
using PelvoLin.UI.Extensions;
using System;
using System.Collections.Generic;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Controllers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IxsavioBanner : Frame
    {
        private List<BannerModel> Banners { get; set; }

        public IxsavioBanner()
        {
            InitializeComponent();
            LoadBanners();
            InitBannerCycle();
        }

        private void LoadBanners()
        {
            // The link depends on Device.RuntimePlatform: "Android" gets the first URL, and every
            // other platform gets the second.
            Banners = new List<BannerModel>
            {
                new BannerModel()
                {
                    Title = "",
                    Image = "ixsavio.png",
                    IsFullScreen = true,
                    RedirectionUrl = Device.RuntimePlatform == "Android" ? "https://play.google.com/store/apps/details?id=com.crm.app.rewards.ixsavio"
                    : "https://apps.apple.com/cy/app/ixsavio-smile-cyprus/id1499972427?l=el"
                }
            };
        }

        private void InitBannerCycle()
        {
            var banner = Banners[0];
            BannerImage.Source = banner.Image.LocalResourceUri();
            // A full-screen banner is cropped to fill three grid columns. Otherwise the whole
            // image fits inside one column.
            BannerImage.Aspect = banner.IsFullScreen ? Aspect.AspectFill : Aspect.AspectFit;
            Grid.SetColumnSpan(BannerImage, banner.IsFullScreen ? 3 : 1);
            SponsorTitle.Text = banner.Title;
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Exceptions are caught here because an async void handler has no caller to
                // receive them.
                await Browser.OpenAsync(Banners[0].RedirectionUrl);
            }
            catch (Exception)
            {
                return;
            }
        }
    }
}
