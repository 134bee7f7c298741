// Stand-in for the phone (Android) under Xamarin.Forms: platform services, one main-thread loop, and what the renderers
// do (mark elements rendered, lay out pages at 360x640, start the app, Appearing/Disappearing, focus, open dialogs).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    // A dialog on screen waiting for the user: Answer gets one of Buttons (or, for a prompt, the text typed).
    public sealed class OpenDialog
    {
        public string Title;
        public string Message;
        public List<string> Buttons = new List<string>();
        public Func<string, bool> Answer;
    }

    public static class Host
    {
        public static readonly UiLoop Loop = new UiLoop();
        public static readonly List<OpenDialog> Dialogs = new List<OpenDialog>();   // open DisplayAlert/ActionSheet/Prompt
        public static Func<OpenDialog> PluginDialog = () => null;                  // an open dialog of a dialogs library
        public static Func<bool> Busy = () => false;                               // a loading indicator is up
        public static VisualElement Focused;
        public static int Generation;                                              // bumped on restart: old timers stop
        public static readonly Rectangle ScreenBounds = new Rectangle(0, 0, 360, 640);
        static readonly object Subscriber = new object();
        static ConditionalWeakTable<Element, object> Attached = new ConditionalWeakTable<Element, object>();

        // Sets up the platform for a fresh start of the app (call on the loop).
        public static void Init()
        {
            Stop();
            Attached = new ConditionalWeakTable<Element, object>();
            typeof(MessagingCenter).GetMethod("ClearSubscribers", BindingFlags.NonPublic | BindingFlags.Static)?.Invoke(null, null);   // forget the last start's subscribers
            Device.PlatformServices = new PlatformServices();
            Device.Info = new HostDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IDeserializer, MemoryProperties>();
            HttpWatch.Start();
            // Here an alert is only added to Dialogs and waits there until something calls Answer,
            // whereas on Android an alert dialog is drawn for the user to tap.
            MessagingCenter.Subscribe<Page, AlertArguments>(Subscriber, Page.AlertSignalName, (p, a) => Dialogs.Add(new OpenDialog
            {
                Title = a.Title,
                Message = a.Message,
                Buttons = new[] { a.Accept, a.Cancel }.Where(b => b != null).ToList(),
                Answer = b =>
                {
                    if (b == null || (b != a.Accept && b != a.Cancel))
                        return false;
                    a.SetResult(b == a.Accept);
                    return true;
                }
            }));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Subscriber, Page.ActionSheetSignalName, (p, a) => Dialogs.Add(new OpenDialog
            {
                Title = a.Title,
                Buttons = new[] { a.Destruction }.Concat(a.Buttons ?? new string[0]).Concat(new[] { a.Cancel }).Where(b => b != null).ToList(),
                Answer = b =>
                {
                    if (b == null || !(b == a.Destruction || b == a.Cancel || (a.Buttons ?? new string[0]).Contains(b)))
                        return false;
                    a.SetResult(b);
                    return true;
                }
            }));
            MessagingCenter.Subscribe<Page, PromptArguments>(Subscriber, Page.PromptSignalName, (p, a) => Dialogs.Add(new OpenDialog
            {
                Title = a.Title,
                Message = a.Message,
                Buttons = new[] { a.Accept, a.Cancel }.Where(b => b != null).ToList(),
                Answer = b => { a.SetResult(b == a.Cancel ? null : b == a.Accept ? a.InitialValue : b); return true; }
            }));
        }

        // The app is gone: its dialogs and timers with it (call on the loop).
        public static void Stop()
        {
            Generation++;
            Dialogs.Clear();
            Focused = null;
            Application.Current = null;
        }

        public static OpenDialog TopDialog() => Dialogs.LastOrDefault() ?? PluginDialog();

        // What a platform's LoadApplication does: mark elements as rendered, give the main page the screen size, call OnStart,
        // and send Appearing/Disappearing on navigation.
        public static void LoadApplication(Application app)
        {
            app.DescendantAdded += (s, e) => Attach(e.Element);
            app.ModalPushing += (s, e) => Attach(e.Modal);
            app.ModalPushed += (s, e) => { e.Modal.Layout(ScreenBounds); Below(app, e.Modal).SendDisappearing(); e.Modal.SendAppearing(); };
            app.ModalPopped += (s, e) => { e.Modal.SendDisappearing(); Below(app, null).SendAppearing(); };
            app.PropertyChanging += (s, e) => { if (e.PropertyName == "MainPage") app.MainPage?.SendDisappearing(); };
            app.PropertyChanged += (s, e) => { if (e.PropertyName == "MainPage" && app.MainPage != null) { Attach(app.MainPage); app.MainPage.Layout(ScreenBounds); app.MainPage.SendAppearing(); } };
            Attach(app.MainPage);
            app.SendStart();
            app.MainPage?.SendAppearing();
        }

        // The page the user sees: the top modal, else the main page, down through navigation and tabs.
        public static Page CurrentPage()
        {
            var app = Application.Current;
            var page = app?.MainPage?.Navigation.ModalStack.LastOrDefault() ?? app?.MainPage;
            while (page is IPageContainer<Page> container && container.CurrentPage != null && container.CurrentPage != page)
                page = container.CurrentPage;
            return page;
        }

        static Page Below(Application app, Page modal)
        {
            var stack = app.MainPage.Navigation.ModalStack.Where(p => p != modal).ToList();
            return stack.Count > 0 ? stack[stack.Count - 1] : app.MainPage;
        }

        static void Attach(Element e)
        {
            if (e == null)
                return;
            if (!Attached.TryGetValue(e, out _))
            {
                Attached.Add(e, null);
                if (e is VisualElement ve)
                {
                    ve.IsPlatformEnabled = true;
                    ve.FocusChangeRequested += (s, a) => { SetFocus(ve, a.Focus); a.Result = true; };
                }
                if (e is Page page && page.Parent is Application)
                    page.Layout(ScreenBounds);
                if (e is Page hidden)   // as on Android, a field on a page that goes out of sight loses focus
                    hidden.Disappearing += (s, a) =>
                    {
                        for (Element f = Focused; f != null; f = f.Parent)
                            if (f == hidden)
                            {
                                SetFocus(Focused, false);
                                break;
                            }
                    };
                if (e is NavigationPage nav)
                {
                    nav.Pushed += (s, a) => { var st = nav.Navigation.NavigationStack; if (st.Count > 1) st[st.Count - 2].SendDisappearing(); nav.ForceLayout(); a.Page.SendAppearing(); };
                    nav.Popped += (s, a) => { a.Page.SendDisappearing(); nav.ForceLayout(); nav.CurrentPage.SendAppearing(); };
                    nav.PoppedToRoot += (s, a) => nav.CurrentPage.SendAppearing();
                }
                if (e is ScrollView sv)
                    ((IScrollViewController)sv).ScrollToRequested += (s, a) =>
                    {
                        // The scroll jumps straight to the position and is reported finished at
                        // once, whatever animation was asked for, whereas the Android renderer
                        // animates the scroll when the request asks for it.
                        var to = a.Mode == ScrollToMode.Element ? sv.GetScrollPositionForElement((VisualElement)a.Element, a.Position) : new Point(a.ScrollX, a.ScrollY);
                        ((IScrollViewController)sv).SetScrolledPosition(to.X, to.Y);
                        ((IScrollViewController)sv).SendScrollFinished();
                    };
                if (e is TabbedPage tabs)
                {
                    var shown = tabs.CurrentPage;
                    tabs.CurrentPageChanged += (s, a) => { shown?.SendDisappearing(); shown = tabs.CurrentPage; shown?.SendAppearing(); };
                }
            }
            foreach (var child in ((IElementController)e).LogicalChildren)
                Attach(child);
        }

        // One focused element at a time, as on the phone (the keyboard moves from field to field).
        public static void SetFocus(VisualElement ve, bool focus)
        {
            if (focus == ve.IsFocused)
                return;
            if (focus && Focused != null && Focused != ve)
                SetFocus(Focused, false);
            Focused = focus ? ve : Focused == ve ? null : Focused;
            ((IElementController)ve).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focus);
        }

        // Waits (off the loop) until the loop has had no work for quietMs, no request is in flight and nothing is loading.
        // The checks read state without posting to the loop (a post would count as work).
        public static async Task WaitIdle(int quietMs = 700, int capMs = 20000, Func<bool> more = null)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < capMs)
            {
                if (Loop.QuietFor(quietMs) && HttpWatch.InFlight <= 0 && !Busy() && (more == null || !more()))
                    return;
                await Task.Delay(50).ConfigureAwait(false);
            }
        }
    }

    // The main thread: one thread for the whole process, reused by every start of the app.
    public sealed class UiLoop : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback cb, object state)> _queue = new BlockingCollection<(SendOrPostCallback, object)>();
        long _lastWork = Environment.TickCount64;
        bool _working;
        public Thread Thread { get; }

        public UiLoop()
        {
            Thread = new Thread(Pump) { IsBackground = true, Name = "main" };
            Thread.Start();
        }

        public bool IsUiThread => Thread.CurrentThread == Thread;
        public bool QuietFor(int ms) => _queue.Count == 0 && !_working && Environment.TickCount64 - Volatile.Read(ref _lastWork) >= ms;
        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsUiThread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Exception error = null;
                Post(_ => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
                done.Wait();
                if (error != null)
                    throw error;
            }
        }

        public T Invoke<T>(Func<T> f)
        {
            T result = default;
            Send(_ => result = f(), null);
            return result;
        }

        // Runs an async body on the loop; the returned task completes (on any thread) when the body has finished.
        public Task<T> InvokeAsync<T>(Func<Task<T>> body)
        {
            var tcs = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(async _ =>
            {
                try { tcs.SetResult(await body()); }
                catch (Exception e) { tcs.SetException(e); }
            }, null);
            return tcs.Task;
        }

        void Pump()
        {
            SetSynchronizationContext(this);
            foreach (var (cb, state) in _queue.GetConsumingEnumerable())
            {
                _working = true;
                try
                {
                    cb(state);
                }
                catch (Exception e)
                {
                    // The exception is printed and the loop goes on to the next callback, whereas
                    // on Android an unhandled exception on the main thread ends the app.
                    Console.WriteLine($"[Crash] {e.GetType().Name}: {e.Message} {e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()}");
                }
                Volatile.Write(ref _lastWork, Environment.TickCount64);
                _working = false;
            }
        }
    }

    // Counts HTTP requests in flight (so that waiting for the screen to settle includes the network).
    sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        public static int InFlight;
        static IDisposable _subscription;

        public static void Start()
        {
            if (_subscription == null)
                _subscription = DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
        }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this);
        }

        public void OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key == "System.Net.Http.Request")
                Interlocked.Increment(ref InFlight);
            else if (e.Key == "System.Net.Http.Response")
                Interlocked.Decrement(ref InFlight);
        }

        public void OnCompleted() { }
        public void OnError(Exception error) { }
    }

    sealed class PlatformServices : IPlatformServices
    {
        public string RuntimePlatform => Device.Android;
        public bool IsInvokeRequired => !Host.Loop.IsUiThread;
        /// <summary>
        /// Always Light here, whereas Xamarin.Forms on Android reports the theme that the device's
        /// night mode selects.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public void BeginInvokeOnMainThread(Action action) => Host.Loop.Post(_ => action(), null);
        public Ticker CreateTicker() => new HostTicker();
        // DependencyService scans these once; Xamarin.Forms.Xaml (for <ResourceDictionary Source=...>) may not be loaded yet.
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies().Union(new[] { typeof(Xamarin.Forms.Xaml.Extensions).Assembly }).ToArray();
        public string GetHash(string input) => BitConverter.ToString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(input))).Replace("-", "");
        public string GetMD5Hash(string input) => GetHash(input);
        public Color GetNamedColor(string name) => Color.Default;

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: return 20;
                case NamedSize.Title: return 24;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken ct) =>
            uri.IsFile ? Task.FromResult<Stream>(File.OpenRead(uri.LocalPath)) : new HttpClient().GetStreamAsync(uri, ct);
        static readonly IIsolatedStorageFile Store = new DirectoryStore();
        public IIsolatedStorageFile GetUserStoreForApplication() => Store;
        /// <summary>
        /// Only prints the address, whereas on Android the link is handed to another app, such as
        /// the browser.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine($"[Browser] {uri}");
        public void QuitApplication() => Console.WriteLine("[Phone] the app closed");

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            // Unlike Android, where only a false return from the callback stops the timer, a tick
            // that comes after Host.Generation has changed also stops it, without calling back.
            var generation = Host.Generation;
            Timer timer = null;
            timer = new Timer(_ => BeginInvokeOnMainThread(() =>
            {
                if (generation == Host.Generation && callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }));
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        // Rough text metrics (0.6 em per character) so that Layout() gives plausible bounds; nothing is drawn.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var (text, size, chrome) = view is Label l ? (l.Text, l.FontSize, 0) : view is Button b ? (b.Text, b.FontSize, 24)
                : view is Entry e ? (e.Text ?? e.Placeholder, e.FontSize, 24) : view is Editor ed ? (ed.Text, ed.FontSize, 24) : ("", 14.0, 40);
            double w = Math.Min(double.IsInfinity(widthConstraint) ? 1e4 : widthConstraint, 0.6 * size * (text?.Length ?? 0) + chrome);
            return new SizeRequest(new Size(Math.Max(w, 10), view is Label ? size * 1.4 : Math.Max(44, size * 2)));
        }
    }

    // UriImageSource's cache.
    sealed class DirectoryStore : IIsolatedStorageFile
    {
        static string P(string path) => Path.Combine(Path.GetTempPath(), "phonehost-store", path);
        public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(P(path)); return Task.CompletedTask; }
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(P(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(P(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(P(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(P(path)));
            return Task.FromResult<Stream>(new FileStream(P(path), mode, access, share));
        }
    }

    sealed class HostTicker : Ticker
    {
        Timer _timer;
        protected override void EnableTimer() => _timer = new Timer(_ => Device.BeginInvokeOnMainThread(() => SendSignals()), null, 16, 16);
        protected override void DisableTimer() { _timer?.Dispose(); _timer = null; }
    }

    sealed class HostDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// Fixed sizes here, whereas on Android these values come from the display's own metrics.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var d = new ResourceDictionary();
            foreach (var (key, size) in new[] { (Device.Styles.TitleStyleKey, 24.0), (Device.Styles.SubtitleStyleKey, 18.0), (Device.Styles.BodyStyleKey, 14.0),
                (Device.Styles.CaptionStyleKey, 12.0), (Device.Styles.ListItemTextStyleKey, 16.0), (Device.Styles.ListItemDetailTextStyleKey, 12.0) })
                d[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
            return d;
        }
    }

    sealed class MemoryProperties : IDeserializer
    {
        /// <summary>
        /// The saved properties live only in this object and are gone when the process ends,
        /// whereas Xamarin.Forms on Android writes them to a file in the app's isolated storage.
        /// </summary>
        IDictionary<string, object> _saved = new Dictionary<string, object>();
        public Task<IDictionary<string, object>> DeserializePropertiesAsync() => Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>(_saved));
        public Task SerializePropertiesAsync(IDictionary<string, object> properties) { _saved = new Dictionary<string, object>(properties); return Task.CompletedTask; }
    }
}
