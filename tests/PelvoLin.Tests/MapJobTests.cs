/*
 * End-to-end tests of the Map tab, run through the phone host against the shared server in
 * TestPhone. SignedIn sets the simulated location fix first. On its first call it starts a new
 * phone, adds the map user to the server data, logs in through the UI and saves the data folder.
 * On later calls it restarts the app on that saved folder instead. Tests send text commands,
 * assert on the rendered screen text, and use Rows to read the local SQLite tables and check what
 * the app stored. One test skips the UI and queries ILocalDbService directly over hand-made rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Data.Models.LocalDbModels;
using PelvoLin.Core.Services;
using PelvoLin.Core.Services.Interfaces;
using SQLite;
using Xunit;

namespace PelvoLin.Tests
{
    /// <summary>
    /// The Map tab's jobs (J8-J17), signed in, as a user drives them in the phone host.
    /// </summary>
    public class MapJobTests
    {
        /// <summary>
        /// The same address is seeded as the server user, typed into the login form and expected in
        /// J16's stored report text.
        /// </summary>
        const string Email = "map.user@example.com";
        // The data folder of the phone where the user signed in, shared by this class's tests.
        static string _home;

        // The app started on a phone where the user is signed in, on the Map tab, with the given location fix or none.
        static async Task<PhoneHost.Phone> SignedIn(double? lat = null, double lon = 0)
        {
            // This is set before the app starts. Null leaves the phone without a fix, which J8b
            // relies on for the No GPS alert.
            Xamarin.Essentials.Geolocation.HostLocation = lat == null ? null : new Xamarin.Essentials.Location { Latitude = lat.Value, Longitude = lon };
            // After the first sign-in, the identity stored in _home makes a plain restart land
            // signed in, so the login form is skipped.
            if (_home != null)
            {
                // TestPhone.Start is bypassed here, so the data folder must be pointed back at
                // _home by hand. TestPhone.DataHome may have moved to another test's new phone by
                // now.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", _home);
                return await PhoneHost.Phone.Start();
            }
            var phone = await TestPhone.Start();
            // The server data is written under its lock, as every write to it in this class is.
            lock (TestPhone.Data)
                TestPhone.Data.Users[Email] = new PelvoLinServer.User { Name = "Map", Surname = "User", Email = Email, Password = "mapuser1", CountryId = 1, CityId = 1, Disabilities = "1" };
            // The commands run in order. Their output is not used; the returned phone is read
            // afterwards.
            await phone.Run("tap Log in with email", "type Email " + Email, "type Password mapuser1", "tap Log in");
            _home = TestPhone.DataHome;
            return phone;
        }

        // The app's stored pins (the local SQLite file of the phone last started).
        static List<T> Rows<T>() where T : new()
        {
            // A short-lived connection is opened per call. T picks the table, for example
            // ShopPinEntity or BuywayShopPinEntity.
            using var db = new SQLiteConnection(AppSettings.DatabasePath);
            return db.Table<T>().ToList();
        }

        [Fact]
        public async Task J8_ShopsAndSensorsFromTheServerAreStoredAndShownAsPins()
        {
            var phone = await SignedIn();
            Assert.Contains("pin #ab-1", phone.Screen());

            var shops = Rows<ShopPinEntity>();
            // Shops and sensors share ShopPinEntity. The rows with IsSensorParking false are the
            // six shops in this order, and six more rows are sensors.
            Assert.Equal(new[] { "ab-1", "ab-2", "ab-3", "ab-4", "ab-5", "ab-6" }, shops.Where(x => !x.IsSensorParking).Select(x => x.ShopId));
            Assert.Equal(6, shops.Count(x => x.IsSensorParking));
            Assert.All(shops.Where(x => !x.IsSensorParking), x => Assert.NotNull(x.CategoryImage));
            // Rows of BuywayShopPinEntity are stored in their own table, separate from the other
            // shops.
            Assert.Equal(new[] { "bw-101", "bw-102" }, Rows<BuywayShopPinEntity>().Select(x => x.ShopId));

            // After a fix is set and {f124} is tapped, the visible pins include shop ab-2 and
            // sensor sp-20015.
            var screen = await phone.Run("location 35.1702 33.3606", "tap {f124}");
            Assert.Contains("pin #ab-2", screen);
            Assert.Contains("pin #sp-20015", screen);
            phone.Stop();
        }

        [Fact]
        public async Task J8_ASecondStartReusesTheStoredPinsUntilTheServersLastUpdateMoves()
        {
            // The first start fills the table. Deleting ab-1 shows whether later starts fetch the
            // shops again.
            var phone = await SignedIn();
            using (var db = new SQLiteConnection(AppSettings.DatabasePath))
                db.Execute("DELETE FROM ShopPinEntity WHERE ShopId = ?", "ab-1");

            // The server's shops are unchanged, so the restart keeps the stored rows and ab-1
            // stays missing.
            phone = await SignedIn();
            Assert.DoesNotContain(Rows<ShopPinEntity>(), x => x.ShopId == "ab-1");

            // Moving shop 1's UpdatedAt a day ahead moves the server's last update, so the next
            // start reloads and ab-1 returns.
            var shop = TestPhone.Data.Seed.Shops.First(x => x.Id == 1);
            var updated = shop.UpdatedAt;
            try
            {
                lock (TestPhone.Data)
                    shop.UpdatedAt = DateTime.UtcNow.AddDays(1);
                phone = await SignedIn();
                Assert.Contains(Rows<ShopPinEntity>(), x => x.ShopId == "ab-1");
            }
            finally
            {
                // This is restored in finally, so other tests on the shared server see the seed as
                // it was even if an assertion fails.
                lock (TestPhone.Data)
                    shop.UpdatedAt = updated;
                phone.Stop();
            }
        }

        [Fact]
        public async Task J8b_MyLocationWithoutAFixSaysNoGpsWithOneMovesTheMapAndTheLayersChangeTheMapType()
        {
            var phone = await SignedIn();
            // No fix is set, so tapping {f124} raises the No GPS alert. After a fix is given, the
            // same tap moves the camera to it.
            Assert.Contains("[Alert] No GPS signal", await phone.Run("tap {f124}"));

            Assert.Contains("[Map] Camera: 35.1645, 33.36", await phone.Run("location 35.1645 33.36", "tap {f124}"));

            // The map opens as Satellite. Tapping {f5fd} and then Street switches the type.
            Assert.Contains("map (Satellite)", phone.Screen());
            Assert.Contains("map (Street)", await phone.Run("tap {f5fd}", "tap Street"));
            phone.Stop();
        }

        [Fact]
        public async Task J9_TheFilterPanelShowsOnlyMatchingPinsClosesWithoutSavingAndClearsAll()
        {
            var phone = await SignedIn();
            // Checks followed by Close are not kept: reopening the panel shows both boxes
            // unchecked.
            await phone.Run("tap {Filter}", "wait 1", "check Parking", "check Only BuyWay offers", "tap {Close}");
            var panel = await phone.Run("tap {Filter}");
            Assert.Contains("[ ] Parking", panel);
            Assert.Contains("[ ] Only BuyWay offers", panel);

            var screen = await phone.Run("check Parking", "tap Show results");
            Assert.Contains("pin #ab-6", screen);
            Assert.DoesNotContain("pin #ab-1", screen);
            // Once one filter is applied with Show results, a 1 appears under the filter button.
            Assert.Contains("{Filter} (tap)\n  1 (tap)", screen);

            Assert.Contains("[ ] Parking", await phone.Run("tap {Filter}", "tap Clear all"));
            Assert.Contains("pin #ab-1", await phone.Run("tap Show results"));

            // A filter applied with Show results is not undone by tapping All and then Close:
            // reopening still shows it checked.
            await phone.Run("tap {Filter}", "check Accessible parking", "tap Show results", "tap {Filter}", "tap All", "tap {Close}");
            Assert.Contains("[x] Accessible parking", await phone.Run("tap {Filter}"));
            phone.Stop();
        }

        [Fact]
        public async Task J9_TheLocalFilterMatchesWholeFacilityIdsCategoriesKeywordAndBuyWay()
        {
            // No phone is started here. Core runs alone with a new database holding two shop rows
            // and one BuywayShopPinEntity row.
            CoreTests.StartCore();
            var db = Mvx.IoCProvider.Resolve<ILocalDbService>();
            await db.InitDatabase();
            await db.InsertAllAsync(new[]
            {
                new ShopPinEntity { Id = 1, ShopId = "ab-1", ShopTitleEn = "Cafe", CategoryId = 2, Facilities = "12" },
                new ShopPinEntity { Id = 2, ShopId = "ab-2", ShopTitleEn = "Books", AddressEn = "Square 4", CategoryId = 3, Facilities = "1,4" }
            });
            await db.InsertAllAsync(new[] { new BuywayShopPinEntity { Id = 3, ShopId = "bw-3", ShopTitleEn = "Shoes", CategoryId = 3, Facilities = "1", IsBuyway = true } });

            // Find joins the returned ShopIds with commas, in result order.
            async Task<string> Find(int?[] facilities, int?[] categories, string text, bool buyway) =>
                string.Join(",", (await db.GetallShopsAsync(facilities, categories, text, buyway)).Select(x => x.ShopId));
            // Facility 1 matches "1,4" and "1" but not "12", so ids are compared whole and not as
            // substrings. The buyway row is included when buyway is false.
            Assert.Equal("ab-2,bw-3", await Find(new int?[] { 1 }, null, "", false));
            // Category 3 holds ab-2 and bw-3. Ab-1 is in category 2.
            Assert.Equal("ab-2,bw-3", await Find(null, new int?[] { 3 }, "", false));
            // Facility 4 alone already leaves only ab-2. The keyword square still keeps it,
            // matching its AddressEn "Square 4" despite the case difference.
            Assert.Equal("ab-2", await Find(new int?[] { 4 }, new int?[] { 3 }, "square", false));
            // With buyway true, only the row flagged IsBuyway is left of the two that have
            // facility 1.
            Assert.Equal("bw-3", await Find(new int?[] { 1 }, null, "", true));
        }

        [Fact]
        public async Task J10_SearchListsTheStoredShopsWithinTheFiltersAndChoosingOneCentresTheMapOnIt()
        {
            var phone = await SignedIn();
            // Health is applied before Search opens, so the list holds only shops inside that
            // filter.
            var screen = await phone.Run("tap {Filter}", "wait 1", "check Health", "tap Show results", "tap Search");
            // Splitting on the navigation marker and skipping the first piece counts the pushes of
            // AutoCompleteSelectablePage, which must be exactly one.
            Assert.Single(screen.Split("[Navigation] AutoCompleteSelectablePage").Skip(1));
            Assert.Contains("- Makariou Pharmacy", screen);
            Assert.DoesNotContain("Bookshop", screen);

            // Choosing the pharmacy returns to DashboardPage with the camera on the shop's
            // coordinates.
            screen = await phone.Run("type Search pharm", "wait 0.5", "tap Makariou Pharmacy");
            Assert.Contains("[Map] Camera: 35.1645, 33.36", screen);
            Assert.StartsWith("== DashboardPage ==", phone.Screen());
            phone.Stop();
        }

        [Fact]
        public async Task J11_TappingAPinShowsTheShopsShortDetailsOrTheSensorsState()
        {
            var phone = await SignedIn(35.1702, 33.3606);
            var screen = await phone.Run("pin ab-2");
            // The short details list the title, the Close button, the category name and the
            // address, in that order.
            Assert.Contains("Eleftheria Square Bookshop\n  {Close} (tap)\n  Shopping\n  Eleftheria Square 4, Nicosia", screen);

            screen = await phone.Run("pin sp-20017");
            // A sensor shows a coloured box, green when free and red when occupied, followed by
            // its category and a Refresh button.
            Assert.Contains("Tripoli Bastion\n  (box Green)", screen);
            Assert.Contains("  Parking\n  {Refresh} (tap)", screen);
            phone.Stop();
        }

        [Fact]
        public async Task J12_SensorsShowFreeOrOccupiedARefreshUpdatesItAndAReloadReplacesTheRows()
        {
            var phone = await SignedIn(35.1702, 33.3606);
            // The expected colour is taken from the seed's current state of sensor 16 rather than
            // fixed.
            var free = TestPhone.Data.Seed.Sensors.First(x => x.ID == 16).IsFree;
            string Dot(bool isFree) => "Eleftheria Square\n  (box " + (isFree ? "Green)" : "Red)");
            Assert.Contains(Dot(free), await phone.Run("pin sp-20016"));

            // After Refresh the box shows the opposite state, and the stored row's IsFree matches
            // it.
            Assert.Contains(Dot(!free), await phone.Run("tap {Refresh}"));
            Assert.Equal(!free, Rows<ShopPinEntity>().Single(x => x.ShopId == "sp-20016").IsFree);

            // Show results reloads the pins. Apart from No GPS, no alert may appear.
            var screen = await phone.Run("tap {Filter}", "tap Show results");
            Assert.DoesNotContain("[Alert]", screen.Replace("[Alert] No GPS", ""));
            // The reload replaces the sensor rows instead of adding to them, so there are still
            // six. Refreshing again shows the seed's original state.
            Assert.Equal(6, Rows<ShopPinEntity>().Count(x => x.IsSensorParking));
            Assert.Contains(Dot(free), await phone.Run("tap {Refresh}"));
            phone.Stop();
        }

        [Fact]
        public async Task J13_ShopDetailsShowTitleAddressDescriptionHoursFacilitiesGalleryAndPhone()
        {
            var phone = await SignedIn(35.1725, 33.3617);
            var screen = await phone.Run("pin ab-1", "tap Details");
            Assert.Contains("== ShopDetailsPage ==", screen);
            Assert.Contains("Ledra Street Café\n  Ledra Street 120, Nicosia\n  Coffee and light meals with step-free entrance.", screen);
            Assert.Contains("Call us (tap)", screen);
            Assert.Contains("Wheelchair ramp\n  Accessible toilet\n  Wide entrance", screen);
            Assert.Contains("Monday: 08:00 - 23:00", screen);
            // Two gallery entries, each rendered as an item with no text.
            Assert.Contains("Photos\n    - \n    - ", screen);
            phone.Stop();
        }

        [Fact]
        public async Task J14_J15_J17_DirectionsCallAndBuyWayOpenTheShopsPlaceNumberAndTheBuyWayApp()
        {
            var phone = await SignedIn(35.155, 33.374);
            var screen = await phone.Run("pin bw-101", "tap Details", "tap Directions");
            // Directions pass the shop's coordinates and title to the map app.
            Assert.Contains("[Map] 35.155,33.374 Acropolis Electronics", screen);
            // The expected number comes from the seed for shop 101, whose pin is bw-101.
            var phoneNumber = TestPhone.Data.Seed.Shops.First(x => x.Id == 101).Phone;
            Assert.Contains("[Phone] " + phoneNumber, await phone.Run("tap Call us"));
            Assert.Contains("[Launcher] market://details?id=com.crm.app.v5.buyway", await phone.Run("tap ablecard_buyway"));
            phone.Stop();
        }

        [Fact]
        public async Task J16_AReportWithoutDescriptionSendsNothingAndAFilledOneIsStoredByTheServer()
        {
            var phone = await SignedIn(35.1725, 33.3617);
            // With only the title filled, the send button contacts no server and the form stays on
            // screen with the title.
            var screen = await phone.Run("pin ab-1", "tap Details", "tap Report a problem", "type Title Ramp", "tap REPORT A PROBLEM");
            Assert.DoesNotContain("[server] report", screen);
            Assert.Contains("[Title: Ramp]", screen);

            // Once the description is added, the form closes. The server records one line with the
            // shop id, shop title, sender, report title and description.
            screen = await phone.Run("type Description The ramp is blocked", "tap REPORT A PROBLEM");
            Assert.DoesNotContain("[Description:", screen);
            Assert.Contains(TestPhone.Data.Reports, x => x == "report shop 1 (Ledra Street Café) from " + Email + ": Ramp: The ramp is blocked");
            phone.Stop();
        }
    }
}
