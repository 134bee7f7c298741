// Stand-in for the phone and the app's Android head (MainActivity and its setup): starts the app on the stand-in platform,
// reads one command a line from standard input and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Acr.UserDialogs;
using MvvmCross;
using MvvmCross.Forms.Core;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Services.Interfaces;
using PelvoLin.UI.Pages.Controllers;
using Plugin.FacebookClient;
using Plugin.GoogleClient;
using Plugin.GoogleClient.Shared;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Map = Xamarin.Forms.GoogleMaps.Map;

namespace PhoneHost
{
    public static class Program
    {
        public static async Task<int> Main()
        {
            Phone phone;
            try
            {
                phone = await Phone.Start();
            }
            catch (Exception e)
            {
                Console.WriteLine($"[Crash] the app did not start: {e}");
                return 1;
            }
            Console.Write(phone.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "")
                    continue;
                if (Console.IsInputRedirected)
                    Console.WriteLine("> " + line);
                if (line == "quit")
                    break;
                if (line == "restart")
                {
                    // The app closes and starts again on the same data folder; the server keeps running.
                    Console.Write((phone = await Phone.Start()).Screen());
                    continue;
                }
                Output.Take();
                Console.Write(await phone.Run(line));
            }
            phone.Stop();
            return 0;
        }
    }

    // The phone with the app on it. A second Start is a restart of the app (same data folder).
    public class Phone
    {
        static Phone _running;

        public static async Task<Phone> Start()
        {
            // A restarted app on a phone runs in a new process where every static starts over.
            // Here the process goes on, so statics keep their values unless they are reset, as
            // UserDialogs.Pending and UserDialogs.Instance are below.
            _running?.Stop();
            Output.Install();
            Output.Take();
            Hooks();
            await Host.Loop.InvokeAsync(async () =>
            {
                Host.Init();
                UserDialogs.Pending = null;
                UserDialogs.Instance = new UserDialogs();
                var setup = new MvxFormsSetup<PelvoLin.Core.App, PelvoLin.UI.App>();
                setup.Initialize();
                Mvx.IoCProvider.RegisterSingleton<IFirebaseAnalyticsService>(new FirebaseAnalyticsService());
                Mvx.IoCProvider.RegisterSingleton<IAppleSignInService>(new AppleSignInService());
                Host.LoadApplication(setup.FormsApplication);
                await setup.Start();
                return true;
            });
            await Host.WaitIdle(capMs: 15000, more: () => Host.CurrentPage()?.GetType().Name.StartsWith("Splash") == true);
            await Host.WaitIdle();
            return _running = new Phone();
        }

        // Runs one command, waits for the screen to settle and returns what the stand-ins printed meanwhile and the screen.
        public async Task<string> Do(string command)
        {
            var screen = await Run(command);
            return Output.Take() + screen;
        }

        public string Screen() => Host.Loop.Invoke(PhoneHost.Screen.Dump);

        public void Stop()
        {
            if (_running != this)
                return;
            _running = null;
            Host.Loop.Invoke(() =>
            {
                Host.Stop();
                UserDialogs.Pending = null;
                return true;
            });
            Output.Loading = false;
        }

        internal async Task<string> Run(string command)
        {
            command = command.Trim();
            var verb = command.Split(' ')[0].ToLowerInvariant();
            if (verb == "wait")
            {
                if (!double.TryParse(command.Substring(4).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                    Console.WriteLine($"[Refused] {command}: say how many seconds");
                else
                    await Task.Delay(TimeSpan.FromSeconds(seconds));
            }
            else if (verb != "screen" && verb != "")
            {
                string refusal;
                try
                {
                    refusal = Host.Loop.Invoke(() => Commands.Run(command));
                }
                catch (Exception e)
                {
                    refusal = null;
                    Console.WriteLine($"[Crash] {e.GetType().Name}: {e.Message} {e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()}");
                }
                if (refusal != null)
                    Console.WriteLine($"[Refused] {command}: {refusal}");
                await Host.WaitIdle();
            }
            return Screen();
        }

        // What the head and the phone's other parts add to the platform: dialogs, loading, the Facebook button, maps, phone settings.
        static void Hooks()
        {
            Host.Busy = () => Output.Loading;
            Host.PluginDialog = () => UserDialogs.Pending is PendingDialog p
                ? new OpenDialog { Title = p.Title, Message = p.Message, Buttons = p.Buttons.ToList(), Answer = p.Answer }
                : null;
            Commands.NativeTap = e => e is CustomFacebookFrameButton ? FacebookLogin : null;
            if (PhoneHost.Screen.Custom.Count == 0)
                PhoneHost.Screen.Custom.Add(e => e is Map map
                    ? new[] { $"map ({map.MapType})" }.Concat(map.Pins.Select(p => $"pin {PinName(p)} ({p.Position})"))
                    : null);
            Commands.Extra["pin"] = TapPin;
            Commands.Extra["pick"] = path =>
            {
                if (path == "")
                    return "say which file";
                MediaPicker.NextFile = path;
                return null;
            };
            Commands.Extra["offline"] = arg =>
            {
                if (arg != "on" && arg != "off")
                    return "say offline on or offline off";
                Connectivity.Offline = arg == "on";
                return null;
            };
            Commands.Extra["location"] = SetLocation;
            Commands.Extra["account"] = SetAccount;
            Commands.Extra["refresh"] = _ =>
            {
                // Pull to refresh: the RefreshView starts refreshing, which runs its command.
                var view = PhoneHost.Screen.Visible().Select(x => x.e).OfType<RefreshView>().FirstOrDefault();
                if (view == null)
                    return "nothing on screen pulls to refresh";
                view.IsRefreshing = true;
                return null;
            };
        }

        // A pin is known by its label; the app leaves labels empty, so else by its tag (the place's id), e.g. "#12".
        static string PinName(Pin pin) => string.IsNullOrEmpty(pin.Label) ? "#" + pin.Tag : pin.Label;

        static string TapPin(string label)
        {
            var pins = PhoneHost.Screen.Visible().Select(x => x.e).OfType<Map>().SelectMany(m => m.Pins.Select(p => (map: m, pin: p))).ToList();
            var found = pins.FirstOrDefault(x => PinName(x.pin) == "#" + label.TrimStart('#'));
            if (found.pin == null)
                found = Commands.Find(pins, x => PinName(x.pin), label);
            if (found.pin == null)
                return $"no pin \"{label}\" on a map";
            found.map.SendPinClicked(found.pin);
            return null;
        }

        static string SetLocation(string arg)
        {
            if (arg == "off")
            {
                Geolocation.HostLocation = null;
                return null;
            }
            var parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2 || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
                || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lon))
                return "say location LAT LON or location off";
            Geolocation.HostLocation = new Location { Latitude = lat, Longitude = lon };
            return null;
        }

        // The account of the next Google or Facebook sign-in.
        static string SetAccount(string arg)
        {
            var w = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length != 4)
                return "say account EMAIL FIRST LAST ID";
            CrossGoogleClient.NextUser = new GoogleUser { Email = w[0], GivenName = w[1], FamilyName = w[2], Id = w[3], Name = w[1] + " " + w[2] };
            CrossFacebookClient.NextUserData = new JsonObject { ["id"] = w[3], ["email"] = w[0], ["first_name"] = w[1], ["last_name"] = w[2], ["name"] = w[1] + " " + w[2] }.ToJsonString();
            return null;
        }

        // The head's native Facebook button: sign in, read the profile and tell the Landing view model.
        static async void FacebookLogin()
        {
            var login = await CrossFacebookClient.Current.LoginAsync(new[] { "email", "public_profile" }, FacebookPermissionType.Read);
            if (login.Status == FacebookActionStatus.Canceled)
                return;
            var model = new SocialMediaModel();
            if (login.Status == FacebookActionStatus.Completed)
            {
                var data = await CrossFacebookClient.Current.RequestUserDataAsync(new[] { "id", "email", "first_name", "last_name" }, new string[0], FacebookPermissionType.Read);
                var user = data.Status == FacebookActionStatus.Completed && data.Data != null ? JsonNode.Parse(data.Data) : null;
                if (user != null)
                    model = new SocialMediaModel
                    {
                        Id = (string)user["id"],
                        Email = (string)user["email"],
                        Name = (string)user["first_name"],
                        LastName = (string)user["last_name"],
                        IsValid = !string.IsNullOrEmpty((string)user["id"])
                    };
            }
            MessagingCenter.Send(Application.Current, "FacebookLogin", model);
        }
    }

    // Console output, also kept for Phone.Do; notes whether the loading indicator is up ("[Loading]" ... "[Loading done]").
    sealed class Output : TextWriter
    {
        static Output _installed;
        readonly TextWriter _inner;
        readonly StringBuilder _captured = new StringBuilder();
        readonly StringBuilder _line = new StringBuilder();
        public static volatile bool Loading;

        Output(TextWriter inner)
        {
            _inner = inner;
        }

        public override Encoding Encoding => _inner.Encoding;

        public static void Install()
        {
            if (_installed == null)
                Console.SetOut(_installed = new Output(Console.Out));
        }

        public static string Take()
        {
            if (_installed == null)
                return "";
            lock (_installed)
            {
                var text = _installed._captured.ToString();
                _installed._captured.Clear();
                return text;
            }
        }

        public override void Write(char value) => Write(value.ToString());
        public override void Write(char[] buffer, int index, int count) => Write(new string(buffer, index, count));

        public override void Write(string value)
        {
            lock (this)
            {
                _inner.Write(value);
                _captured.Append(value);
                foreach (var c in value ?? "")
                {
                    if (c != '\n')
                    {
                        _line.Append(c);
                        continue;
                    }
                    var line = _line.ToString().TrimEnd('\r');
                    if (line == "[Loading]" || line == "[Loading done]")
                        Loading = line == "[Loading]";
                    _line.Clear();
                }
            }
        }
    }
}
