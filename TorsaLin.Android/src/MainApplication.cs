/*
 * Sets up process-wide services and ties the hardware scanner to the activity lifecycle. The
 * application registers itself for activity callbacks, initializes the current-activity tracker
 * and metrics, and pauses or resumes HardwareScanner whenever any activity pauses or resumes; the
 * remaining callbacks do nothing.
 */
using Android.App;
using Android.Runtime;
using HockeyApp.Android.Metrics;
using Plugin.CurrentActivity;
using System;

namespace TorsaLin.Android
{
    [Application(Debuggable = false, Theme = "@style/MyTheme")]
    public class MainApplication : global::Android.App.Application, global::Android.App.Application.IActivityLifecycleCallbacks
    {
        /// <summary>
        /// This is the constructor form the Xamarin.Android runtime uses when it creates the
        /// managed wrapper for the Java application object.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership transer) : base(handle, transer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            RegisterActivityLifecycleCallbacks(this);

            // Initialized here so that CrossCurrentActivity.Current.Activity, which the RFID
            // readers use, points at the running activity.
            CrossCurrentActivity.Current.Init(this);
            try {
                // Metrics registration errors are swallowed so they cannot stop application start.
                MetricsManager.Register(this);
            } catch { }
        }

        public override void OnTerminate()
        {
            base.OnTerminate();
            UnregisterActivityLifecycleCallbacks(this);
        }

        public void OnActivityCreated(global::Android.App.Activity activity, global::Android.OS.Bundle savedInstanceState)
        {
        }

        public void OnActivityDestroyed(global::Android.App.Activity activity)
        {
        }

        /// <summary>
        /// Runs for every activity in the app, not just the main one.
        /// </summary>
        public void OnActivityPaused(global::Android.App.Activity activity)
        {
            HardwareScanner.HardwareScanner.Pause();
        }

        public void OnActivityResumed(global::Android.App.Activity activity)
        {
            HardwareScanner.HardwareScanner.Resume();
        }

        public void OnActivitySaveInstanceState(global::Android.App.Activity activity, global::Android.OS.Bundle outState)
        {
        }

        public void OnActivityStarted(global::Android.App.Activity activity)
        {
        }

        public void OnActivityStopped(global::Android.App.Activity activity)
        {
        }
    }
}
