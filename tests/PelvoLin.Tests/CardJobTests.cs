/*
 * Runs the AbleCard, AbleKids, news, banner and content journeys on a signed-in phone, asserting
 * on the screen text that Run returns. SignedIn logs in through the UI and, for the card holder,
 * keeps the text of the phone's securestorage.json in a static field. Later calls write that file
 * into a new temporary data folder, point XDG_DATA_HOME at it and start a Phone there, so those
 * tests begin already signed in. Some tests change the server's seed data or read its records
 * through TestPhone.Data, and one reads the visible images on the host's UI loop.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FFImageLoading.Forms;
using PhoneHost;
using Xamarin.Forms;
using Xunit;

namespace PelvoLin.Tests
{
    /// <summary>
    /// The AbleCard, Kids, news and content jobs (J18-J27), driven through the phone host like a user.
    /// </summary>
    public class CardJobTests
    {
        /// <summary>
        /// This is null until the first card-holder login in this process. After that every test of
        /// the class shares it, which relies on the tests running one at a time.
        /// </summary>
        static string _cardHolder;   // the secure storage of a phone signed in as the card holder

        static async Task<Phone> SignedIn(string email = "card.holder@example.com", string password = "cardholder1")
        {
            // Only the card holder is cached; any other email goes through the login screens each
            // time.
            if (email == "card.holder@example.com" && _cardHolder != null)
            {
                // A new phone that holds the card holder's sign-in, as if the app were restarted after logging in.
                var home = Path.Combine(Directory.CreateTempSubdirectory("pelvolin").FullName, "PelvoLin");
                Directory.CreateDirectory(home);
                File.WriteAllText(Path.Combine(home, "securestorage.json"), _cardHolder);
                // XDG_DATA_HOME is set to the parent of that PelvoLin folder. It is a process-wide
                // variable, so it stays set for whatever starts next.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.GetDirectoryName(home));
                // Phone.Start is called directly here, not TestPhone.Start, so the phone starts
                // over the data folder just prepared.
                return await Phone.Start();
            }
            var phone = await TestPhone.Start();
            await phone.Run("tap Log in with email", "type Email " + email, "type Password " + password, "tap Log in");
            if (email == "card.holder@example.com")
                _cardHolder = File.ReadAllText(Path.Combine(TestPhone.DataHome, "PelvoLin", "securestorage.json"));
            return phone;
        }

        [Fact]
        public async Task J18_AbleCardTabShowsTheCardAfterAFailedLoadOnPullToRefresh()
        {
            var phone = await SignedIn();
            var screen = await phone.Run("offline on", "tap AbleCard");
            // Offline, the card fails to load, which gives an alert but no crash.
            Assert.Contains("[Alert]", screen);
            Assert.DoesNotContain("[Crash]", screen);

            // Back online, a pull to refresh loads the card.
            screen = await phone.Run("offline off", "refresh");
            Assert.Contains("Confirmed member", screen);
            Assert.Contains("Maria Georgiou", screen);
            phone.Stop();
        }

        [Fact]
        public async Task J19_AbleCardDetailsFilterVendorsByCityCategoryAndOfferType()
        {
            var phone = await SignedIn();
            // The wait gives the vendor list a second to appear before the screen is read.
            var screen = await phone.Run("tap AbleCard", "tap DorvaTec discounts", "wait 1");
            Assert.Contains("Limassol Marina Cinema", screen);

            // The three filters combine, so only a vendor matching the city, the category and the
            // offer type stays listed.
            screen = await phone.Run("tap FILTER", "check Nicosia", "check Shopping", "check AbleCard offers", "tap Show results");
            Assert.Contains("Acropolis Electronics", screen);
            Assert.DoesNotContain("Ledra Street Café", screen);
            Assert.DoesNotContain("Makariou Pharmacy", screen);
            Assert.DoesNotContain("Limassol Marina Cinema", screen);
            phone.Stop();
        }

        [Fact]
        public async Task J20_AnOfferOpensItsOwnPage()
        {
            var phone = await SignedIn();
            var screen = await phone.Run("tap AbleCard", "tap DorvaTec discounts", "wait 1", "tap Ledra Street Café");
            // The navigation line comes first, so the tap opened the offer page before anything
            // else was shown.
            Assert.StartsWith("[Navigation] AbleCardOfferPage", screen);
            Assert.Contains("Free dessert with a main course", screen);
            Assert.Contains("Food & drink", screen);

            // A vendor whose category is not among the shop categories still opens.
            var vendors = TestPhone.Data.Seed.Vendors;
            // Seed changes are made under a lock on TestPhone.Data, the object the test server
            // serves from.
            lock (TestPhone.Data)
                vendors.Add(new PelvoLin.Api.Dto.AbleCard.ParticipatingVendorDto { Name = "Corner Bakery", CityId = 1, CategoryId = 99, VendorPhoto = TestPhone.Data.Seed.PlaceholderPng });
            // A new signed-in phone loads the vendor list again, now with the extra vendor.
            phone = await SignedIn();
            screen = await phone.Run("tap AbleCard", "tap DorvaTec discounts", "wait 1", "tap Corner Bakery");
            // The vendor is removed before the asserts, so a failed assert does not leave it in
            // the seed for later tests.
            lock (TestPhone.Data)
                vendors.RemoveAt(vendors.Count - 1);
            Assert.StartsWith("[Navigation] AbleCardOfferPage", screen);
            phone.Stop();
        }

        [Fact]
        public async Task J21_ApplyWithoutAFileIsRefusedThenTheRequestReachesTheServerAndTheTabShowsInProgress()
        {
            // A new address is made each run, so the registration never meets an account already
            // on the server.
            var email = $"apply.{Guid.NewGuid():N}@example.com";
            Assert.Contains("access_token", await TestPhone.Api("/auth/register", email, "secret123", "Eleni", "Charalambous"));
            var phone = await SignedIn(email, "secret123");
            var screen = await phone.Run("tap AbleCard");
            Assert.Contains("Apply for your AbleCard", screen);

            // The first tap opens the form, and the second sends it with no file attached.
            screen = await phone.Run("tap Apply", "tap Apply");
            Assert.Contains("[Alert] Please select a file.", screen);

            var file = Path.Combine(TestPhone.DataHome, "certificate.png");
            // The file holds seven bytes, the size that the server line below reports.
            File.WriteAllBytes(file, new byte[] { 137, 80, 78, 71, 1, 2, 3 });
            // The file is set with pick before the attach tap, which then takes it up.
            screen = await phone.Run("pick " + file, "tap Attach a supporting document", "check I accept the Terms and Conditions",
                "check I agree to the processing of my personal data", "tap Apply");
            Assert.Contains($"[server] AbleCard request from {email} (Eleni Charalambous), document of 7 bytes", screen);
            Assert.Contains("Application sent", screen);

            // Back on the tab, the application now shows as in progress.
            screen = await phone.Run("tap OK", "tap AbleCard");
            Assert.Contains("In progress", screen);
            phone.Stop();
        }

        [Fact]
        public async Task J22_KidsPartnersFilterByCategorySearchTextAndCity()
        {
            var phone = await SignedIn();
            // Checking a category, followed by a two-second wait, lists only playground partners.
            var screen = await phone.Run("tap AbleKids", "check Playgrounds", "wait 2");
            Assert.Contains("Rainbow Play Park", screen);
            Assert.DoesNotContain("Splash Swim Academy", screen);

            // Search text narrows the list further, and the wait again lets it settle.
            screen = await phone.Run("type Search happy", "wait 2");
            Assert.Contains("Happy Steps Playground", screen);
            Assert.DoesNotContain("Rainbow Play Park", screen);

            // The quoted form types an empty value to clear the search, and the second check
            // unticks Playgrounds. The city picker then keeps only Limassol partners.
            screen = await phone.Run("type \"Search\" \"\"", "check Playgrounds", "tap Select city", "check Limassol", "tap Confirm selection");
            // The chosen city shows as the picker label followed by its arrow.
            Assert.Contains("Limassol {ArrowDown}", screen);
            Assert.Contains("Little Explorers Learning Centre", screen);
            Assert.DoesNotContain("Happy Steps Playground", screen);
            phone.Stop();
        }

        [Fact]
        public async Task J23_PartnerDetailsShowOpeningHoursAndOpenTheWebsite()
        {
            var phone = await SignedIn();
            var screen = await phone.Run("tap AbleKids", "tap Happy Steps Playground", "wait 1.5");
            // The details page lists opening hours for each weekday.
            Assert.Contains("Monday: 15:00 - 20:00", screen);
            Assert.Contains("Sunday: 10:00 - 18:00", screen);

            // Tapping the website link opens it in the browser.
            screen = await phone.Run("tap https://happysteps.example");
            Assert.StartsWith("[Browser] https://happysteps.example", screen);
            phone.Stop();
        }

        [Fact]
        public async Task J24_NewsTenAtATimeWithFeatureImagesAndAPostOpensInItsPage()
        {
            var phone = await SignedIn();
            // The first news page holds ten posts; the older post only comes with Load more.
            var screen = await phone.Run("tap More", "tap News");
            Assert.Contains("Volunteers wanted for the city audit", screen);
            Assert.DoesNotContain("Accessible beaches open for the summer", screen);
            // This runs on the host's UI loop, which the visible views belong to. Each
            // CachedImage's stream is opened and its length taken, blocking on Result.
            var images = Host.Loop.Invoke(() => PhoneHost.Screen.Visible().Select(x => x.e).OfType<CachedImage>()
                .Select(i => ((StreamImageSource)i.Source).Stream(CancellationToken.None).Result.Length).ToList());
            // All ten posts must show a non-empty feature image.
            Assert.Equal(10, images.Count(n => n > 0));

            screen = await phone.Run("tap Load more", "tap Accessible beaches open for the summer");
            Assert.StartsWith("[Navigation] NewsPostPage", screen);
            // The post page shows its web content, marked "(web)".
            Assert.Contains("(web) Accessible beaches open for the summer.", screen);
            phone.Stop();
        }

        [Fact]
        public async Task J25_BannersOpenTheirLinksAndTheSponsorBannerLogsTheEvent()
        {
            var phone = await SignedIn();
            // The AbleKids MORE banner opens the charity site.
            var screen = await phone.Run("tap AbleKids", "tap MORE");
            Assert.StartsWith("[Browser] https://sample-charity.example", screen);

            // The map's sponsor banner turns to the next sponsor every 10 s; MelmeRex comes second.
            screen = await phone.Run("tap Map");
            // Up to 25 one-second waits is enough for a 10 s rotation to reach the second sponsor.
            for (int i = 0; i < 25 && !screen.Contains("MelmeRex (tap)"); i++)
                screen = await phone.Run("wait 1");
            screen = await phone.Run("tap MelmeRex");
            // A tap on the sponsor banner logs the analytics event and opens its site.
            Assert.Contains("[Analytics] adBannerClick", screen);
            Assert.Contains("[Browser] https://www.sponsor-partner.example/home-gr/", screen);
            phone.Stop();
        }

        [Fact]
        public async Task J26_AboutUsShowsTheStoredContentInTheAppLanguage()
        {
            var phone = await SignedIn();
            // The language is set to Greek first, so the taps that follow use the Greek labels.
            await phone.Run("tap More", "tap Language", "tap English", "tap Ελληνικά", "tap Confirm", "tap Update", "tap OK");
            var screen = await phone.Run("tap Περισσότερα", "tap Σχετικά με εμάς");
            Assert.Contains("(web) Σχετικά με εμάς Το PelvoLin βοηθά", screen);
            phone.Stop();
        }

        [Fact]
        public async Task J27_ContactUsWithoutAMessageIsRefusedThenTheServerStoresItAndThanks()
        {
            var phone = await SignedIn();
            // Six random hex digits make the subject unique, so the server line asserted below
            // belongs to this run.
            var subject = "Ramp " + Guid.NewGuid().ToString("N").Substring(0, 6);
            // A subject without a message is refused.
            var screen = await phone.Run("tap More", "tap Contact us", "type Subject " + subject, "tap Confirm");
            Assert.Contains("[Alert] Error: Please fill in the subject and the message.", screen);

            screen = await phone.Run("type Description The entrance ramp is broken.", "tap Confirm");
            // With the message filled in, the server logs the contact with the user's email, the
            // subject and the text.
            Assert.Contains($"[server] contact-us from card.holder@example.com: {subject}: The entrance ramp is broken.", screen);
            Assert.Contains("[Alert] Thank you", screen);
            phone.Stop();
        }
    }
}
