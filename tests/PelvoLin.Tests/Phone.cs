using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using PelvoLin.Api.Dto.Auth;

namespace PelvoLin.Tests
{
    /// <summary>
    /// Starts the app in the phone host against one server replacement for the whole test run.
    /// </summary>
    static class TestPhone
    {
        static readonly Lazy<string> ServerUrl = new Lazy<string>(() =>
        {
            Environment.SetEnvironmentVariable("PELVOLIN_TOKEN_SECONDS", "3600");
            var app = PelvoLinServer.Server.Start(0);
            Data = (PelvoLinServer.ServerData)app.Services.GetService(typeof(PelvoLinServer.ServerData));
            return app.Urls.First();
        });

        // The shared server's data (users, shops, reports ...), once a phone has started.
        public static PelvoLinServer.ServerData Data { get; private set; }

        public static string DataHome { get; private set; }

        /// <summary>
        /// A new phone (empty data folder), or with keepData a restart of the app on the same one.
        /// </summary>
        public static Task<PhoneHost.Phone> Start(bool keepData = false)
        {
            var url = ServerUrl.Value;
            Environment.SetEnvironmentVariable("PELVOLIN_API_URL", url + "/api");
            Environment.SetEnvironmentVariable("PELVOLIN_WP_URL", url);
            Environment.SetEnvironmentVariable("PELVOLIN_NICOSIA_URL", url + "/nicosia");
            if (!keepData)
                DataHome = Directory.CreateTempSubdirectory("pelvolin").FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
            return PhoneHost.Phone.Start();
        }

        /// <summary>
        /// The server's answer to a call on its main API: registering a user to start from, or checking a sign-in.
        /// </summary>
        public static async Task<string> Api(string route, string email, string password, string name = "Test", string surname = "User")
        {
            using var http = new HttpClient();
            var body = new RegisterUserDto(name, surname, email, password, password, null);
            var response = await http.PostAsJsonAsync(ServerUrl.Value + "/api" + route, body);
            return await response.Content.ReadAsStringAsync();
        }

        /// <summary>
        /// Runs the commands in order and returns the output of the last.
        /// </summary>
        public static async Task<string> Run(this PhoneHost.Phone phone, params string[] commands)
        {
            string output = null;
            foreach (var command in commands)
                output = await phone.Do(command);
            return output;
        }
    }
}
