// Stand-in for Mono.Android's Android.OS, Android.Views (+ .InputMethods), Android.Widget,
// Android.Util, Android.Provider, Android.Net, Android.Nfc and Android.Resource: the members BrinoRix,
// Cydevik.Sled and TorsaLin.Android call. A host without screen, NFC or system settings: toasts go to the console, the log to
// System.Diagnostics.Trace, there is no NFC adapter and no view tree.
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal void Put(string key, object value) => values[key] = value;
        internal object Get(string key) => values.TryGetValue(key, out var v) ? v : null;
        public void PutString(string key, string value) => Put(key, value);
        public void PutBundle(string key, Bundle value) => Put(key, value);
        public string GetString(string key) => Get(key) as string;
        public bool ContainsKey(string key) => values.ContainsKey(key);
    }

    public enum BuildVersionCodes { Q = 29 }

    /// <summary>A generic device: not any maker the app treats specially.</summary>
    public static class Build
    {
        public static string Manufacturer => "Generic";
        public static string Model => "Host";

        public static class VERSION
        {
            public static string Release => "10";
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }

    public class Handler : Java.Lang.Object
    {
        public virtual void HandleMessage(Message msg) { }
    }

    public sealed class Message : Java.Lang.Object
    {
        public int What { get; set; }
        public int Arg1 { get; set; }
        public int Arg2 { get; set; }
        public Java.Lang.Object Obj { get; set; }
    }

    public static class Environment
    {
        public const string DirectoryDocuments = "Documents";
        /// <summary>$HOME/&lt;type&gt;, created on first use.</summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => HostFolders.Dir(type);
    }

    public interface IBinder : Android.Runtime.IJavaObject { }
}

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public ViewTreeObserver ViewTreeObserver { get; } = new ViewTreeObserver();
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        /// <summary>
        /// Always the view itself, whereas Android returns the topmost view of the attached
        /// hierarchy.
        /// </summary>
        public View RootView => this;
        public int Height { get; set; }
        /// <summary>
        /// Always null, which Android returns only for a view that is not attached to a window.
        /// </summary>
        public Android.OS.IBinder WindowToken => null;
        public void RequestLayout() { }
        /// <summary>
        /// Leaves outRect unchanged, where Android fills it with the window's visible area.
        /// </summary>
        public void GetWindowVisibleDisplayFrame(Android.Graphics.Rect outRect) { }
    }

    public class ViewGroup : View
    {
        /// <summary>Pages are not laid out as views here: there are no children.</summary>
        public View GetChildAt(int index) => null;

        public class LayoutParams : Java.Lang.Object
        {
            public int Height { get; set; }
        }
    }

    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        /// <summary>
        /// Nothing in this stub raises GlobalLayout, so handlers added to it never run; Android
        /// raises it after layout passes.
        /// </summary>
        public event EventHandler GlobalLayout;
    }

    [Flags]
    public enum WindowManagerFlags { KeepScreenOn = 0x80 }

    public class Window : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; private set; }
        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
    }

    public enum Keycode { Menu = 82 }

    public class KeyEvent : Java.Lang.Object { }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }

    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>No soft keyboard here.</summary>
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => false;
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public void Show() => Console.WriteLine("[toast] " + text);
    }

    public class FrameLayout : Android.Views.ViewGroup
    {
        public new class LayoutParams : Android.Views.ViewGroup.LayoutParams { }
    }

    public class ListView : Android.Views.ViewGroup { }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Debug(string tag, string msg) => Write("D", tag, msg);
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Warn(string tag, string msg) => Write("W", tag, msg);
        public static int Error(string tag, string msg) => Write("E", tag, msg);

        static int Write(string level, string tag, string msg)
        {
            System.Diagnostics.Trace.WriteLine($"{level}/{tag}: {msg}");
            // Always 0, where Android's Log methods return the number of bytes written.
            return 0;
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>android_id: 16 hex digits derived from the machine name, the same on every run.</summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                if (name != AndroidId)
                    return null;
                using (var sha = System.Security.Cryptography.SHA256.Create())
                    return BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(System.Environment.MachineName)), 0, 8).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string value;
        internal Uri(string value) { this.value = value; }
        /// <summary>
        /// The path is not percent-encoded as Android's Uri.fromFile does, so spaces or '#' pass
        /// through unchanged.
        /// </summary>
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);
        public override string ToString() => value;
    }
}

namespace Android.Nfc
{
    /// <summary>The host has no NFC: DefaultAdapter is null.</summary>
    public class NfcManager : Java.Lang.Object
    {
        public NfcAdapter DefaultAdapter => null;
    }

    public sealed class NfcAdapter : Java.Lang.Object
    {
        public const string ExtraTag = "android.nfc.extra.TAG";
        public const string ActionTechDiscovered = "android.nfc.action.TECH_DISCOVERED";
        NfcAdapter() { }
        public void EnableForegroundDispatch(Activity activity, PendingIntent intent, IntentFilter[] filters, string[][] techLists) { }
        public void DisableForegroundDispatch(Activity activity) { }
    }

    public sealed class Tag : Java.Lang.Object { }
}

namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Content = 16908290;
        }
    }
}

namespace Android.Support.V4.Content
{
    /// <summary>Stand-in for the Android support library's FileProvider (part of the Android host).</summary>
    public class FileProvider : Java.Lang.Object
    {
        /// <summary>
        /// Appends the absolute path to the authority, where the support library maps it through
        /// the provider's configured paths and throws IllegalArgumentException for a file outside
        /// them.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            new Android.Net.Uri("content://" + authority + file.AbsolutePath);
    }
}

namespace Android.Support.V4.View
{
    /// <summary>Stand-in for the Android support library's ViewCompat: nested scrolling is a flag kept per view.</summary>
    public static class ViewCompat
    {
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Android.Views.View, object> enabled =
            new System.Runtime.CompilerServices.ConditionalWeakTable<Android.Views.View, object>();

        public static bool IsNestedScrollingEnabled(Android.Views.View view) => enabled.TryGetValue(view, out _);

        public static void SetNestedScrollingEnabled(Android.Views.View view, bool value)
        {
            enabled.Remove(view);
            if (value) enabled.Add(view, null);
        }
    }
}
