/*
 * Tests Core's own services with no server. StartCore builds a new MvvmCross container with Core's
 * registrations after pointing XDG_DATA_HOME at a data folder, which is a new temporary one unless
 * a folder is passed in. One test switches the culture service between Greek, British English and
 * an unsupported code, and reads a resource string after each switch. The other test stores an
 * identity and app content, then restarts Core on the same folder to check that both come back. It
 * then reads the two JSON files in the PelvoLin subfolder to see which store holds which value.
 */
using System;
using System.IO;
using MvvmCross;
using PelvoLin.Core;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Persistence;
using PelvoLin.Core.Resources;
using PelvoLin.Core.Services.Interfaces;
using Xunit;

namespace PelvoLin.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// A fresh container with Core's registrations, as each app start makes one; the data
        /// folder stays unless a new one is asked for.
        /// </summary>
        internal static string StartCore(string dataHome = null)
        {
            // With no folder passed, the run starts from an empty data store. Passing a returned
            // folder back acts as a restart on the same device.
            dataHome ??= Directory.CreateTempSubdirectory("pelvolin").FullName;
            // This is set before Initialize and before any service is resolved, so the stores
            // write their files under this folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            // A new provider drops the services of any earlier start, so services resolved
            // afterwards read their state from disk again.
            Mvx.IoCProvider = new MvvmCross.MvxIoCProvider();
            new App().Initialize();
            return dataHome;
        }

        [Fact]
        public void GreekIsSetUpAndAnUnsupportedLanguageFallsBackToEnglish()
        {
            StartCore();
            var culture = Mvx.IoCProvider.Resolve<ICultureService>();

            Assert.Equal("el", culture.SetupCulture("el"));
            var greek = Res.LoginPageTitle;
            Assert.Matches("[α-ωΑ-Ω]", greek);

            Assert.Equal("en-gb", culture.SetupCulture("en-gb"));
            var english = Res.LoginPageTitle;
            Assert.DoesNotMatch("[α-ωΑ-Ω]", english);

            // German is unsupported, so the service returns en-gb and the title matches the
            // English one read above.
            Assert.Equal("en-gb", culture.SetupCulture("de"));
            Assert.Equal(english, Res.LoginPageTitle);
        }

        [Fact]
        public void IdentityIsKeptInSecureStorageAndAppContentInPreferences()
        {
            var dataHome = StartCore();
            Mvx.IoCProvider.Resolve<IIdentityService>().SetIdentity(new Identity { Email = "ana@example.cy", Token = "t1" });
            Mvx.IoCProvider.Resolve<IPersistenceService>().SerializeAndSetValue(PersistenceKeys.AppContent, new AppContent { AboutUsEn = "About" });

            StartCore(dataHome);
            Assert.Equal("ana@example.cy", Mvx.IoCProvider.Resolve<IIdentityService>().Identity.Email);
            Assert.Equal("About", Mvx.IoCProvider.Resolve<IPreferencesService>().GetAppContent().AboutUsEn);

            var folder = Path.Combine(dataHome, "PelvoLin");
            Assert.Contains("ana@example.cy", File.ReadAllText(Path.Combine(folder, "securestorage.json")));
            Assert.DoesNotContain("ana@example.cy", File.ReadAllText(Path.Combine(folder, "preferences.json")));
            Assert.Contains("About", File.ReadAllText(Path.Combine(folder, "preferences.json")));
        }
    }
}
