// Stand-in for Xamarin.Forms.Platform.Android (Forms.Init, FormsAppCompatActivity, PlatformEffect).
// There is no renderer: Forms.Init gives Xamarin.Forms its platform services (main thread, timers,
// named sizes, assemblies) and system resources, and answers DisplayAlert, DisplayActionSheet and
// DisplayPromptAsync through the settable hooks Forms.Alert, Forms.ActionSheet and Forms.Prompt (or Forms.Dialog, for a host that answers later).
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        static readonly object subscriber = new object();

        public static bool IsInitialized { get; private set; }

        /// <summary>Runs an action "on the main thread". Default: at once, on the calling thread. A host with its own loop may post instead.</summary>
        public static Action<Action> MainThread { get; set; } = action => action();

        /// <summary>Answers DisplayAlert: true for accept. Default: prints it and answers cancel (or the only button).</summary>
        public static Func<AlertArguments, bool> Alert { get; set; } = a =>
        {
            Console.WriteLine($"[alert] {a.Title}: {a.Message} [{a.Accept}] [{a.Cancel}]");
            return a.Cancel == null;
        };

        /// <summary>Answers DisplayActionSheet with a button's text. Default: prints it and answers cancel, else the first button.</summary>
        public static Func<ActionSheetArguments, string> ActionSheet { get; set; } = a =>
        {
            Console.WriteLine($"[action sheet] {a.Title}: {string.Join(" | ", a.Buttons ?? Enumerable.Empty<string>())} [{a.Cancel}]");
            return a.Cancel ?? a.Buttons?.FirstOrDefault();
        };

        /// <summary>Answers DisplayPromptAsync with the text typed. Default: prints it and answers cancel (null).</summary>
        public static Func<PromptArguments, string> Prompt { get; set; } = a =>
        {
            Console.WriteLine($"[prompt] {a.Title}: {a.Message}");
            return null;
        };

        /// <summary>When set (a host with its own screen), gets every alert, action sheet and prompt instead of the hooks above and answers later through the arguments' SetResult.</summary>
        public static Action<object> Dialog { get; set; }

        public static void Init(Context activity, Bundle bundle)
        {
            if (IsInitialized)
                return;
            IsInitialized = true;
            Device.PlatformServices = new HostPlatformServices();
            Device.Info = new HostDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlags(new string[0]);
            Registrar.RegisterAll(new Type[0]);
            DependencyService.Register<ISystemResourcesProvider, HostSystemResourcesProvider>();
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (page, a) => { if (Dialog != null) Dialog(a); else a.SetResult(Alert(a)); });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName, (page, a) => { if (Dialog != null) Dialog(a); else a.SetResult(ActionSheet(a)); });
            MessagingCenter.Subscribe<Page, PromptArguments>(subscriber, Page.PromptSignalName, (page, a) => { if (Dialog != null) Dialog(a); else a.SetResult(Prompt(a)); });
        }

        sealed class HostDeviceInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(720, 1280);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 2;
        }

        sealed class HostPlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action) => MainThread(action);
            public Ticker CreateTicker() => new HostTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                    return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
            }

            /// <summary>Android's sizes in sp.</summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    case NamedSize.Body: return 16;
                    case NamedSize.Caption: return 12;
                    case NamedSize.Header: return 96;
                    case NamedSize.Title: return 24;
                    case NamedSize.Subtitle: return 16;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri);
            public IIsolatedStorageFile GetUserStoreForApplication() => new HostStorage();
            public void OpenUriAction(Uri uri) => Console.WriteLine("[open] " + uri);
            public void QuitApplication() { }
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));

            /// <summary>A real timer; each tick runs on the main thread until the callback answers false.</summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => MainThread(() =>
                {
                    if (!callback())
                        timer.Dispose();
                    else
                        timer.Change(interval, Timeout.InfiniteTimeSpan);
                }));
                timer.Change(interval, Timeout.InfiniteTimeSpan);
            }
        }

        /// <summary>Animation ticks every 16 ms while enabled.</summary>
        sealed class HostTicker : Ticker
        {
            Timer timer;
            protected override void EnableTimer() => timer = new Timer(_ => MainThread(() => SendSignals()), null, 16, 16);
            protected override void DisableTimer() { timer?.Dispose(); timer = null; }
        }

        /// <summary>The application's isolated storage: the folder $HOME/isolated-storage.</summary>
        sealed class HostStorage : IIsolatedStorageFile
        {
            static string PathOf(string path) =>
                Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), "isolated-storage", path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(PathOf(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(PathOf(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(PathOf(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(PathOf(path))));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.None);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(PathOf(path)));
                return Task.FromResult<Stream>(new FileStream(PathOf(path), mode, access, share));
            }
        }
    }

    /// <summary>Android's system styles (Device.Styles), as plain label styles.</summary>
    public sealed class HostSystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            foreach (var key in new[] { Device.Styles.TitleStyleKey, Device.Styles.SubtitleStyleKey, Device.Styles.BodyStyleKey,
                Device.Styles.ListItemTextStyleKey, Device.Styles.ListItemDetailTextStyleKey, Device.Styles.CaptionStyleKey })
                resources[key] = new Style(typeof(Label));
            return resources;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// LoadApplication makes the app current; the activity's lifecycle then sends it start (first
    /// OnStart), sleep (OnStop) and resume (OnStart after a stop), as Xamarin.Forms on Android does.
    /// Every element in the app's tree counts as shown on the platform (IsPlatformEnabled), so pages
    /// send their alerts and run their pending actions.
    /// </summary>
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        Application application;
        bool started, stopped;

        public static int ToolbarResource { get; set; }
        public static int TabLayoutResource { get; set; }

        protected void LoadApplication(Application application)
        {
            this.application = application ?? throw new ArgumentNullException(nameof(application));
            Application.SetCurrentApplication(application);
            EnablePlatform(application);
            application.DescendantAdded += (sender, e) => EnablePlatform(e.Element);
            if (started)
                application.SendStart();
        }

        static void EnablePlatform(Element element)
        {
            foreach (var e in new[] { element }.Concat(element.Descendants()))
                if (e is VisualElement visual)
                    visual.IsPlatformEnabled = true;
        }

        protected internal override void OnStart()
        {
            base.OnStart();
            if (!started)
                application?.SendStart();
            else if (stopped)
                application?.SendResume();
            started = true;
            stopped = false;
        }

        protected internal override void OnStop()
        {
            base.OnStop();
            stopped = true;
            application?.SendSleep();
        }
    }

    /// <summary>An effect on an Android view; with no renderer here Control stays null.</summary>
    public abstract class PlatformEffect : PlatformEffect<global::Android.Views.ViewGroup, global::Android.Views.View>
    {
    }
}
