/*
 * Drives the container-built IDataService against an in-process server started on port 0 and
 * reached through its first reported URL. Connect puts the token lifetime and three base URLs into
 * environment variables before StartCore builds the services. It then calls
 * InitializeTokenProvider before any request is made. One test registers a user, logs in, and
 * checks that a wrong password fails. The other test uses a one-second token and waits past it,
 * then checks that a user-details call still succeeds and that the identity service now holds a
 * new token.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using PelvoLin.Core.Services.Interfaces;
using Xunit;

namespace PelvoLin.Tests
{
    /// <summary>
    /// DataService as the container builds it, against the server replacement on 127.0.0.1.
    /// </summary>
    public class DataServiceTests
    {
        static async Task<IDataService> Connect(int tokenSeconds = 3600)
        {
            // The test with a one-second value depends on the server issuing access tokens that
            // last this many seconds.
            Environment.SetEnvironmentVariable("PELVOLIN_TOKEN_SECONDS", tokenSeconds.ToString());
            var server = PelvoLinServer.Server.Start(0);
            var url = server.Urls.First();
            Environment.SetEnvironmentVariable("PELVOLIN_API_URL", url + "/api");
            Environment.SetEnvironmentVariable("PELVOLIN_WP_URL", url);
            Environment.SetEnvironmentVariable("PELVOLIN_NICOSIA_URL", url + "/nicosia");
            CoreTests.StartCore();
            var data = Mvx.IoCProvider.Resolve<IDataService>();
            data.InitializeTokenProvider();
            return data;
        }

        [Fact]
        public async Task RegisterThenLogInAndAWrongPasswordFails()
        {
            var data = await Connect();
            Assert.True((await data.Register("Ana", "Georgiou", "ana@example.cy", "secret123", "secret123", "normal")).Succeeded);

            Assert.True((await data.Login("ana@example.cy", "secret123")).Succeeded);
            var wrong = await data.Login("ana@example.cy", "wrong-password");
            Assert.False(wrong.Succeeded);
        }

        [Fact]
        public async Task AnExpiredAccessTokenIsRefreshedOnceAndTheCallSucceeds()
        {
            var data = await Connect(tokenSeconds: 1);
            await data.Register("Ana", "Georgiou", "ana@example.cy", "secret123", "secret123", "normal");
            var identity = Mvx.IoCProvider.Resolve<IIdentityService>();
            var firstToken = identity.Identity.Token;

            // 1.5 s is past the 1-second lifetime set in Connect, so the next call meets an
            // expired token.
            await Task.Delay(1500);
            var details = await data.GetUserDetails();

            Assert.True(details.Succeeded);
            Assert.Equal("Ana", details.Result.Name);
            Assert.NotEqual(firstToken, identity.Identity.Token);
        }
    }
}
