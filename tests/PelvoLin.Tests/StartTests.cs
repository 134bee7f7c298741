/*
 * Checks where the app opens at start: a new phone with no stored identity opens on LandingPage,
 * and after an email login a restart on the same data folder opens DashboardPage.
 */
using System.Threading.Tasks;
using Xunit;

namespace PelvoLin.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task WithoutAStoredIdentityTheSplashLeadsToLandingAndAfterALoginARestartShowsTheDashboard()
        {
            var phone = await TestPhone.Start();
            Assert.StartsWith("== LandingPage ==", phone.Screen());

            var screen = await phone.Run("tap Log in with email", "type Email card.holder@example.com", "type Password cardholder1", "tap Log in");
            Assert.Contains("== DashboardPage ==", screen);

            // keepData reuses the folder, so the stored identity survives the restart.
            phone = await TestPhone.Start(keepData: true);
            Assert.StartsWith("== DashboardPage ==", phone.Screen());
            phone.Stop();
        }
    }
}
