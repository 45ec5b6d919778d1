// Stand-in for Mono.Android's Android.App and Android.Content (+ .PM, .Res): activities, the
// application, intents and broadcasts, as BrinoRix and TorsaLin.Android use them. The app's folders lie under $HOME
// (Environment.SpecialFolder.UserProfile); broadcasts go to receivers registered in this process.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool Debuggable { get; set; }
        public string Theme { get; set; }
    }

    public class Application : Context
    {
        static Context context;
        readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

        public Application() { context = this; }
        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { context = this; }

        /// <summary>The application created last, or a plain context when none was created.</summary>
        public static Context Context => context ?? (context = new Context());

        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Add(callback);
        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Remove(callback);

        internal static void Dispatch(Action<IActivityLifecycleCallbacks> call)
        {
            if (context is Application app)
                foreach (var c in app.callbacks.ToList())
                    call(c);
        }

        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    /// <summary>Lifecycle methods tell the application's registered callbacks, as Android does.</summary>
    public class Activity : Context
    {
        public Window Window { get; } = new Window();
        /// <summary>
        /// Always null here; on Android it gives the focused view.
        /// </summary>
        public View CurrentFocus => null;
        /// <summary>
        /// Every id gives null here, while Android returns the matching view in the layout.
        /// </summary>
        public View FindViewById(int id) => null;
        public Java.IO.File GetExternalFilesDir(string type) => HostFolders.Dir("external-files", type);

        protected internal virtual void OnCreate(Bundle savedInstanceState) => Application.Dispatch(c => c.OnActivityCreated(this, savedInstanceState));
        protected internal virtual void OnStart() => Application.Dispatch(c => c.OnActivityStarted(this));
        protected internal virtual void OnResume() => Application.Dispatch(c => c.OnActivityResumed(this));
        protected internal virtual void OnPause() => Application.Dispatch(c => c.OnActivityPaused(this));
        protected internal virtual void OnStop() => Application.Dispatch(c => c.OnActivityStopped(this));
        protected internal virtual void OnDestroy() => Application.Dispatch(c => c.OnActivityDestroyed(this));
        protected internal virtual void OnNewIntent(Intent intent) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;
    }

    /// <summary>What Android's system does to an app: the host drives the application and its activities through this.</summary>
    public class Instrumentation
    {
        public void CallApplicationOnCreate(Application app) => app.OnCreate();
        public void CallActivityOnCreate(Activity activity, Bundle icicle) => activity.OnCreate(icicle);
        public void CallActivityOnStart(Activity activity) => activity.OnStart();
        public void CallActivityOnResume(Activity activity) => activity.OnResume();
        public void CallActivityOnPause(Activity activity) => activity.OnPause();
        public void CallActivityOnStop(Activity activity) => activity.OnStop();
        public void CallActivityOnDestroy(Activity activity) => activity.OnDestroy();
        public void CallActivityOnNewIntent(Activity activity, Intent intent) => activity.OnNewIntent(intent);
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        /// <summary>
        /// All the arguments are ignored and the result wraps nothing, whereas Android's pending
        /// intent carries the given intent.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, int flags) => new PendingIntent();
    }

    public class AlertDialog : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object { }
    }
}

namespace Android.Content
{
    internal static class HostFolders
    {
        /// <summary>A folder under $HOME, created on first use as Android does for app folders.</summary>
        public static Java.IO.File Dir(params string[] parts)
        {
            var path = System.IO.Path.Combine(new[] { System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile) }.Concat(parts.Where(p => p != null)).ToArray());
            System.IO.Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }
    }

    public class Context : Java.Lang.Object
    {
        public const string NfcService = "nfc";
        static readonly List<(BroadcastReceiver receiver, IntentFilter filter)> receivers = new List<(BroadcastReceiver, IntentFilter)>();

        public Context() { }
        public Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ContentResolver ContentResolver { get; } = new ContentResolver();
        public Java.IO.File FilesDir => HostFolders.Dir("files");
        public Java.IO.File CacheDir => HostFolders.Dir("cache");
        public Java.IO.File ExternalCacheDir => HostFolders.Dir("external-cache");
        public Context ApplicationContext => Android.App.Application.Context;
        /// <summary>The lower-case name of the assembly that holds this context's class.</summary>
        public string PackageName => GetType().Assembly.GetName().Name.ToLowerInvariant();
        public PackageManager PackageManager => new PackageManager(GetType().Assembly);
        public Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();

        /// <summary>
        /// Only these two names give a service here. Other system services that Android provides,
        /// by the names it knows, give null.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case NfcService: return new Android.Nfc.NfcManager();
                case "input_method": return new Android.Views.InputMethods.InputMethodManager();
                default: return null;
            }
        }

        /// <summary>No other apps here: the intent is written to the console.</summary>
        public void StartActivity(Intent intent) => Console.WriteLine($"[activity] {intent.Action} {intent.Data} {intent.Type}");

        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (receivers) receivers.Add((receiver, filter));
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (receivers)
            {
                if (receivers.RemoveAll(r => r.receiver == receiver) == 0)
                    throw new ArgumentException("Receiver not registered: " + receiver);
            }
        }

        /// <summary>Delivers the intent at once to every receiver of this process whose filter names its action.</summary>
        public void SendBroadcast(Intent intent)
        {
            List<BroadcastReceiver> targets;
            // Only the action is matched. The filter's categories and the intent's data and type
            // play no part here, unlike on Android, and delivery runs on the calling thread.
            lock (receivers) targets = receivers.Where(r => r.filter.Actions.Contains(intent.Action)).Select(r => r.receiver).ToList();
            foreach (var r in targets)
                r.OnReceive(this, intent);
        }
    }

    public class ContentResolver : Java.Lang.Object { }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        ClearTop = 0x4000000,
        NewTask = 0x10000000,
        SingleTop = 0x20000000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(Context packageContext, System.Type type) { Component = type; }

        public string Action { get; set; }
        public System.Type Component { get; }
        public ActivityFlags Flags { get; private set; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        /// <summary>Null until an extra is put, as on Android.</summary>
        public Bundle Extras { get; private set; }

        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, Bundle value) => Put(name, value);
        public Intent PutExtra(string name, Java.Lang.Object value) => Put(name, value);
        public string GetStringExtra(string name) => Extras?.Get(name) as string;
        public Bundle GetBundleExtra(string name) => Extras?.Get(name) as Bundle;
        public bool HasExtra(string name) => Extras?.ContainsKey(name) == true;
        public Java.Lang.Object GetParcelableExtra(string name) => Extras?.Get(name) as Java.Lang.Object;

        Intent Put(string name, object value)
        {
            (Extras ?? (Extras = new Bundle())).Put(name, value);
            return this;
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        internal readonly List<string> Actions = new List<string>();
        readonly List<string> categories = new List<string>();

        public IntentFilter() { }
        public IntentFilter(string action) { AddAction(action); }
        public void AddAction(string action) => Actions.Add(action);
        public void AddCategory(string category) => categories.Add(category);
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public enum ScreenOrientation { Portrait = 1 }

    public enum LaunchMode { SingleTop = 1 }

    public class PackageManager : Java.Lang.Object
    {
        readonly Assembly app;
        internal PackageManager(Assembly app) { this.app = app; }

        /// <summary>VersionName is the version (major.minor.build) of the assembly that holds the asking context's class.</summary>
        public PackageInfo GetPackageInfo(string packageName, int flags) =>
            new PackageInfo { PackageName = packageName, VersionName = app.GetName().Version.ToString(3) };
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
    }
}

namespace Android.Content.Res
{
    /// <summary>The host has no Android resources: every identifier is 0 (not found).</summary>
    public class Resources : Java.Lang.Object
    {
        public int GetIdentifier(string name, string defType, string defPackage) => 0;
        /// <summary>
        /// Always 0 here, while Android throws Resources.NotFoundException for an id it does not
        /// have.
        /// </summary>
        public int GetDimensionPixelSize(int id) => 0;
    }
}
