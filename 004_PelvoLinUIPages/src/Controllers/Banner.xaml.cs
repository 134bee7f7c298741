/*
 * Rotates a fixed list of sponsor banners inside a Frame, swapping the image, its aspect, its grid
 * column span and the title on each tick of a threading timer whose callback hands the work to the
 * main thread. The constructor fills the list before starting the timer, because the first tick
 * fires at once and reads that list. Two bindable properties stop the rotation: DisposeBanner set
 * to true disposes the timer, and one specific Note value disposes it, shows a single fixed banner
 * and shrinks the list to that entry. Tapping logs an analytics event and opens the link of the
 * banner at the current index in the system browser.
 */
using PelvoLin.Core.Enums;
using PelvoLin.Core.Services.Interfaces;
using PelvoLin.UI.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static PelvoLin.Core.Enums.FirebaseEventStatus;

namespace PelvoLin.UI.Pages.Controllers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Banner : Frame
    {
        /// <summary>
        /// Two-way and false by default; every change goes through OnDisposeBannerChanged.
        /// </summary>
        public static readonly BindableProperty DisposeBannerProperty =
         BindableProperty.Create(propertyName: nameof(DisposeBanner), returnType: typeof(bool), declaringType: typeof(Banner), defaultValue: default(bool), defaultBindingMode: BindingMode.TwoWay, validateValue: null, propertyChanged: OnDisposeBannerChanged);

        public static readonly BindableProperty NoteProperty =
            BindableProperty.Create(propertyName: nameof(Note), returnType: typeof(string), declaringType: typeof(Banner), defaultValue: string.Empty, defaultBindingMode: BindingMode.TwoWay, validateValue: null, propertyChanged: OnNoteChanged);

        private List<BannerModel> Banners { get; set; }
        /// <summary>
        /// Index into Banners of the banner on screen. Each tick advances it before drawing, so
        /// with three entries the first banner shown is index 1, and the order is then 2, 0, 1 and
        /// so on.
        /// </summary>
        private int _currentBannerIndex = 0;
        /// <summary>
        /// Kept in a field so the static property callbacks can dispose it through the control
        /// instance.
        /// </summary>
        public Timer Timer;
        public Banner()
        {
            InitializeComponent();
            LoadBanners();
            // Must follow LoadBanners, since a zero due time lets the callback read Banners almost
            // at once.
            InitBannerCycle();
        }

        private void LoadBanners()
        {
            Banners = new List<BannerModel>()
            {
                new BannerModel()
                {
                    Title = "Dorvatec",
                    Image = "logo_blue.svg",
                    RedirectionUrl = "https://dorvatec.example/"
                },
                new BannerModel()
                {
                    Title = "",
                    Image = "ixsavio.png",
                    IsFullScreen = true,
                    RedirectionUrl = Device.RuntimePlatform == "Android"
                                        ? "https://play.google.com/store/apps/details?id=com.example.partnerrewards"
                                        : "https://apps.apple.com/cy/app/partner-rewards/id0000000000?l=el"
                },
                new BannerModel()
                {
                    Title = "MelmeRex",
                    Image = "boc.png",
                    RedirectionUrl = "https://www.sponsor-partner.example/home-gr/"
                }
            };
        }

        private TimeSpan startTimeSpan = TimeSpan.Zero;
        /// <summary>
        /// First tick with no delay, then one every ten seconds.
        /// </summary>
        private TimeSpan periodTimeSpan = TimeSpan.FromSeconds(10);

        private void InitBannerCycle()
        {
            Timer = new Timer(((e) =>
            {
                // The timer callback runs off the UI thread, so all view changes are posted to the
                // main thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Wraps to 0 after the last entry, e.g. with Count 3: 2 becomes 0, and 1
                    // becomes 2.
                    _currentBannerIndex = _currentBannerIndex == Banners.Count() - 1 ? 0 : _currentBannerIndex + 1;
                    var banner = Banners[_currentBannerIndex];
                    BannerImage.Source = EmbeddedHelper.LocalResourceUri(banner.Image);
                    BannerImage.Aspect = banner.IsFullScreen ? Aspect.AspectFill : Aspect.AspectFit;
                    // A full-screen banner spans three grid columns and fills them; the others
                    // take one column and keep their proportions.
                    Grid.SetColumnSpan(BannerImage, banner.IsFullScreen ? 3 : 1);
                    SponsorTitle.Text = banner.Title;
                });
            }), null, startTimeSpan, periodTimeSpan);
        }

        public bool DisposeBanner
        {
            get { return (bool)GetValue(DisposeBannerProperty); }
            set { SetValue(DisposeBannerProperty, value); }
        }
        public string Note
        {
            get { return (string)GetValue(NoteProperty); }
            set { SetValue(NoteProperty, value); }
        }

        private static void OnDisposeBannerChanged(BindableObject bindable, object value, object newValue)
        {
            // Only true has an effect; setting it back to false does not start a new timer.
            if ((bool)newValue == true)
                ((Banner)bindable).Timer?.Dispose();
        }
        private static void OnNoteChanged(BindableObject bindable, object value, object newValue)
        {
            // Only the exact lowercase value "melmerex" pins the banner. Any other note, including
            // null or empty, leaves the rotation as it is.
            if (newValue is string && !string.IsNullOrEmpty(((string)newValue)) && (string)newValue == "melmerex")
            {
                ((Banner)bindable).Timer?.Dispose();
                ((Banner)bindable)._currentBannerIndex = 0;
                var banner = new BannerModel()
                {
                    Image = "boc.png",
                    IsFullScreen = false,
                    RedirectionUrl = "https://www.sponsor-partner.example/home-gr/",
                    Title = "MelmeRex"
                };
                ((Banner)bindable).BannerImage.Source = EmbeddedHelper.LocalResourceUri(banner.Image);
                ((Banner)bindable).BannerImage.Aspect = Aspect.AspectFit;
                Grid.SetColumnSpan(((Banner)bindable).BannerImage, 1);
                ((Banner)bindable).SponsorTitle.Text = banner.Title;
                ((Banner)bindable).Banners =  new List<BannerModel>()
                            {
                                  new BannerModel()
                                  {
                                      Title = banner.Title,
                                      Image = banner.Image,
                                      RedirectionUrl = banner.RedirectionUrl
                                  } };
            }
        }

        private async Task Flip(bool vanish) { }
        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                // The service is resolved from the MvvmCross container on each tap, not held by
                // the control.
                var firebaseAnalyticsService = MvvmCross.Mvx.IoCProvider.Resolve<IFirebaseAnalyticsService>();
                firebaseAnalyticsService.LogEvent(convertEnumToString(FirebaseEventTypes.adBannerClick));
                // Opens the link of whatever banner the index points to at tap time; any exception
                // from resolving, logging or opening is caught and the tap ends there.
                await Browser.OpenAsync(Banners[_currentBannerIndex].RedirectionUrl, BrowserLaunchMode.SystemPreferred);
            }
            catch (Exception)
            {
            }
        }

    }

    /// <summary>
    /// IsFullScreen selects AspectFill and the three-column span; otherwise AspectFit and a single
    /// column are used.
    /// </summary>
    public class BannerModel
    {
        public string Title { get; set; }
        public string Image { get; set; }
        public string RedirectionUrl { get; set; }
        public bool IsFullScreen { get; set; }
    }
}
