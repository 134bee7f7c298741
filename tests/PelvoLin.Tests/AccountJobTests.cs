/*
 * Runs the account and sign-in journeys end to end. Each test starts a phone with TestPhone.Start,
 * feeds it user commands such as tap, type, check, back and offline through Run, and asserts on
 * the screen text Run returns. Start with keepData: true begins a new phone over the stored data
 * of the one before, which is how the tests check what survives a restart. TestPhone.Api talks to
 * the server directly, to create accounts or try a password outside the app, and TestPhone.Data
 * exposes what the server keeps. Every test ends by calling Stop on its last phone.
 */
using System;
using System.Threading.Tasks;
using Xunit;

namespace PelvoLin.Tests
{
    // The account jobs (J1-J7, J28-J31), each driven through the pages as a user would.
    public class AccountJobTests
    {
        /// <summary>
        /// Commands for the email login. The defaults are the card holder account that the other
        /// tests expect to exist, and the array is passed to Run as its whole command list.
        /// </summary>
        static string[] LogIn(string email = "card.holder@example.com", string password = "cardholder1") =>
            new[] { "tap Log in with email", "type Email " + email, "type Password " + password, "tap Log in" };

        [Fact]
        public async Task J1_LanguageChangesFromLandingAndFromSettingsAndASignedInChoiceSurvivesARestart()
        {
            var phone = await TestPhone.Start();
            // Tapping English opens the language list, which shows both languages, each as a "- "
            // item.
            var screen = await phone.Run("tap Language", "tap English");
            Assert.Contains("- Ελληνικά", screen);
            Assert.Contains("- English", screen);
            // Leaving the list without a choice keeps the language shown.
            Assert.Contains("Language updated", await phone.Run("back", "tap Update"));
            // Choosing Ελληνικά and confirming switches the app at once, so the Update alert
            // already comes in Greek.
            Assert.Contains("Η γλώσσα ενημερώθηκε", await phone.Run("tap OK", "tap Language", "tap English", "tap Ελληνικά", "tap Confirm", "tap Update"));

            phone = await TestPhone.Start();
            await phone.Run(LogIn());
            // The same change is made from the More tab while signed in.
            await phone.Run("tap More", "tap Choose the app language", "tap English", "tap Ελληνικά", "tap Confirm", "tap Update");
            // A restart over the kept data opens in Greek, as the More tab label shows, so the
            // signed-in choice was stored.
            phone = await TestPhone.Start(keepData: true);
            Assert.Contains("Περισσότερα", phone.Screen());
            phone.Stop();
        }

        [Fact]
        public async Task J2_AWrongPasswordShowsTheLoginErrorAndTheRightOneTheDashboard()
        {
            var phone = await TestPhone.Start();
            var screen = await phone.Run(LogIn(password: "wrongpass"));
            // A wrong password raises the alert and leaves the login page in place.
            Assert.Contains("[Alert] Wrong email or password. Please try again.", screen);
            Assert.Contains("== LoginPage ==", screen);
            // Only the password is retyped, because the email typed before is still in its field.
            Assert.Contains("== DashboardPage ==", await phone.Run("type Password cardholder1", "tap Log in"));
            phone.Stop();
        }

        [Fact]
        public async Task J3_RegisterChecksConsentsFirstThenPasswordsAndOpensTheDashboard()
        {
            var phone = await TestPhone.Start();
            // This step has a short password and no consents. The consent alert comes first, so
            // consents are checked before the password.
            var screen = await phone.Run("tap Create account", "type Enter your email j3@example.com", "type Enter your password short", "tap Create account");
            Assert.Contains("[Alert] Please accept the Terms and Conditions.", screen);
            screen = await phone.Run("check I accept the Terms and Conditions", "check I agree to the processing of my personal data", "tap Create account");
            // With the consents in place the eight-character minimum is enforced; "short" has
            // five.
            Assert.Contains("[Alert] Your password must be at least 8 characters long.", screen);
            screen = await phone.Run("type Enter your password longpass1", "type Confirm your password longpass1", "tap Create account");
            // The passwords match, but the empty names still fail the all-fields check.
            Assert.Contains("[Alert] Please fill in all fields.", screen);
            screen = await phone.Run("type Enter your first name Jo", "type Enter your last name Three", "tap Create account");
            Assert.Contains("[Alert] Your account has been created.", screen);
            Assert.Contains("== DashboardPage ==", screen);
            phone.Stop();
        }

        [Fact]
        public async Task J4_SocialSignInRegistersAnUnknownEmailThenSignsStraightInAndRefusesAPasswordAccount()
        {
            // With no next Google user set, the Google sign-in reports a cancellation, which the
            // first tap expects.
            Plugin.GoogleClient.CrossGoogleClient.NextUser = null;
            var phone = await TestPhone.Start();
            // The landing page offers no Apple sign-in.
            Assert.DoesNotContain("Apple", phone.Screen());
            Assert.Contains("[Alert] Error: The user canceled the sign-in.", await phone.Run("tap Continue with Google"));
            // Offline the email check fails: no registration is offered.
            Assert.Contains("== LandingPage ==", await phone.Run("offline on", "account j4@example.com Gina Green gid-40000001", "tap Continue with Google", "offline off"));
            // The account command gives the identity (email, names and id) that the next social
            // sign-in returns. An email that already has a password account is refused instead of
            // signed in.
            var screen = await phone.Run("account card.holder@example.com Maria Georgiou fb-40000002", "tap Continue with Facebook");
            Assert.Contains("[Alert] This email is already registered. Please log in with your email and password.", screen);

            screen = await phone.Run("account j4@example.com Gina Green gid-40000001", "tap Continue with Google");
            // An unknown social email opens registration with the email already filled in.
            Assert.Contains("[Enter your email: j4@example.com]", screen);
            // Only the consents are needed here, and the account made this way has no password to
            // change.
            screen = await phone.Run("check I accept the Terms and Conditions", "check I agree to the processing of my personal data", "tap Create account", "tap More");
            Assert.DoesNotContain("Change your password", screen);
            screen = await phone.Run("tap Log out", "tap Continue with Google");
            // Signing in again with the now registered account skips registration and lands on the
            // dashboard.
            Assert.DoesNotContain("RegisterPage", screen);
            Assert.Contains("== DashboardPage ==", screen);
            phone.Stop();
        }

        [Fact]
        public async Task J5_ForgotPasswordWantsAnEmailConfirmsAKnownOneAndShowsTheServersErrorForAnUnknownOne()
        {
            var phone = await TestPhone.Start();
            var screen = await phone.Run("tap Log in with email", "tap Forgot password?", "tap Reset password");
            // An empty email is refused in the app.
            Assert.Contains("[Alert] Error: Enter your email", screen);
            screen = await phone.Run("type Email nobody@example.com", "tap Reset password");
            // An unknown email reaches the server, and the server's error text is shown as is.
            Assert.Contains("[Alert] Error: There is no account with this e-mail.", screen);
            Assert.Contains("Check your email", await phone.Run("type Email card.holder@example.com", "tap Reset password"));
            phone.Stop();
        }

        [Fact]
        public async Task J6_TheDashboardsFourTabsShowTheirContentAndTheProfile()
        {
            var phone = await TestPhone.Start();
            // The dashboard opens on its map tab, whose text begins with "map (".
            Assert.Contains("map (", await phone.Run(LogIn()));
            Assert.Contains("Maria Georgiou", await phone.Run("tap AbleCard"));
            Assert.Contains("Happy Steps Playground", await phone.Run("tap AbleKids"));
            Assert.Contains("Your personal details", await phone.Run("tap More"));
            phone.Stop();
        }

        [Fact]
        public async Task J7_TheOnboardingPromptOpensTheDisabilityFormWhoseDetailsTheServerKeeps()
        {
            var phone = await TestPhone.Start();
            // The account is made on the server directly, so it has not been through onboarding
            // and the login shows the prompt.
            await TestPhone.Api("/auth/register", "j7@example.com", "longpass1");
            Assert.Contains("Find accessible places, offers and news near you.", await phone.Run(LogIn("j7@example.com", "longpass1")));
            // Offline the disabilities don't load; Next still asks for one.
            Assert.Contains("[Alert] Please select at least one type of disability.", await phone.Run("offline on", "tap Continue", "tap Next"));
            await phone.Run("back", "offline off");
            // The restart over the kept data keeps the user signed in with the prompt still up.
            // Online, Next still refuses when no disability is checked.
            phone = await TestPhone.Start(keepData: true);
            Assert.Contains("[Alert] Please select at least one type of disability.", await phone.Run("tap Continue", "tap Next"));
            // Leaving the country or city list without a choice is no failure.
            Assert.DoesNotContain("[Crash]", await phone.Run("check Visual", "tap Next", "tap Select country", "back"));
            Assert.DoesNotContain("[Crash]", await phone.Run("tap Select country", "tap Cyprus", "tap Confirm", "tap Next", "tap Select city", "back"));
            // A birth date in the future is refused and the form stays open.
            var screen = await phone.Run("tap Select city", "tap Nicosia", "tap Confirm", "tap Next", "date Date 2030-01-01", "tap Confirm");
            Assert.Contains("[Alert] Please enter a valid date of birth.", screen);
            Assert.Contains("== DissabilityInformationPage ==", screen);
            // A valid date saves the form and lands on the dashboard without the onboarding
            // prompt.
            screen = await phone.Run("date Date 1990-05-01", "tap Confirm");
            Assert.Contains("== DashboardPage ==", screen);
            Assert.DoesNotContain("Find accessible places", screen);

            // After a restart the prompt stays gone, so finishing the form is remembered.
            phone = await TestPhone.Start(keepData: true);
            Assert.DoesNotContain("Find accessible places", phone.Screen());

            // A date of birth left as shown (today) is the one the server keeps.
            await TestPhone.Api("/auth/register", "j7b@example.com", "longpass1");
            phone = await TestPhone.Start();
            await phone.Run(LogIn("j7b@example.com", "longpass1"));
            await phone.Run("tap Continue", "check Visual", "tap Next", "tap Select country", "tap Greece", "tap Confirm", "tap Next", "tap Confirm");
            // The server's record is read directly, and its year must be the current one.
            Assert.Equal(DateTime.Now.Year, TestPhone.Data.Users["j7b@example.com"].DateOfBirth.Year);
            phone.Stop();
        }

        [Fact]
        public async Task J28_ProfileInfoShowsTheUsersNameAndEmail()
        {
            var phone = await TestPhone.Start();
            await phone.Run(LogIn());
            // The profile page shows the seeded card holder's name and email.
            var screen = await phone.Run("tap More", "tap Your personal details");
            Assert.Contains("== ProfileInfoPage ==", screen);
            Assert.Contains("Maria Georgiou", screen);
            Assert.Contains("card.holder@example.com", screen);
            phone.Stop();
        }

        [Fact]
        public async Task J29_ChangePasswordRefusesAWrongCurrentOneAndTheNewOneThenSignsIn()
        {
            var phone = await TestPhone.Start();
            await TestPhone.Api("/auth/register", "j29@example.com", "longpass1");
            await phone.Run(LogIn("j29@example.com", "longpass1"));
            // A wrong current password is refused even though the new password and its
            // confirmation match.
            var screen = await phone.Run("tap More", "tap Change your password", "type Current password wrongpass", "type New password newpass123", "type Confirm new password newpass123", "tap Change password");
            Assert.Contains("Password not changed", screen);
            // After that alert is dismissed, the right current password changes it.
            screen = await phone.Run("tap OK", "type Current password longpass1", "type New password newpass123", "type Confirm new password newpass123", "tap Change password");
            Assert.Contains("Password changed", screen);
            // The server itself is asked to log in with the new password, and its answer must not
            // hold the wrong-credentials text.
            Assert.DoesNotContain("Wrong e-mail", await TestPhone.Api("/auth/login", "j29@example.com", "newpass123"));
            phone.Stop();
        }

        [Fact]
        public async Task J30_DeleteAccountAfterTheConfirmEndsOnLandingAndTheAccountNoLongerSignsIn()
        {
            var phone = await TestPhone.Start();
            await TestPhone.Api("/auth/register", "j30@example.com", "longpass1");
            await phone.Run(LogIn("j30@example.com", "longpass1"));
            // Answering Cancel at the confirm leaves the account and the dashboard as they were.
            Assert.Contains("== DashboardPage ==", await phone.Run("tap More", "tap Delete account", "answer Cancel"));
            // Offline, a confirmed delete fails and the user stays on the dashboard.
            Assert.Contains("== DashboardPage ==", await phone.Run("offline on", "tap Delete account", "answer Confirm", "offline off"));
            // Online, the confirmed delete signs the user out to the landing page.
            Assert.Contains("== LandingPage ==", await phone.Run("tap Delete account", "answer Confirm"));
            // The server no longer accepts the account's login.
            Assert.Contains("Wrong e-mail or password.", await TestPhone.Api("/auth/login", "j30@example.com", "longpass1"));
            phone.Stop();
        }

        [Fact]
        public async Task J31_LogOutEndsOnLandingAndLeavesNoIdentityBehind()
        {
            var phone = await TestPhone.Start();
            await phone.Run(LogIn());
            // Logging out from More ends on the landing page.
            Assert.Contains("== LandingPage ==", await phone.Run("tap More", "tap Log out"));
            // A language change after logging out has no identity to store.
            await phone.Run("tap Language", "tap English", "tap Ελληνικά", "tap Confirm", "tap Update");
            // A restart over the kept data begins on the landing page, so neither the logout nor
            // the later language change left a sign-in stored.
            phone = await TestPhone.Start(keepData: true);
            Assert.StartsWith("== LandingPage ==", phone.Screen());
            phone.Stop();
        }
    }
}
