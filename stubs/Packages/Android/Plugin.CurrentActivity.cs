// Stands in for the NuGet package Plugin.CurrentActivity (namespace Plugin.CurrentActivity):
// CrossCurrentActivity.Current. Init registers for the application's activity lifecycle, so
// Activity is the activity created or resumed last; AppContext is the application.
using Android.App;
using Android.Content;
using Android.OS;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
        Context AppContext { get; }
        void Init(Application application);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();
    }

    internal class CurrentActivityImplementation : Java.Lang.Object, ICurrentActivity, Application.IActivityLifecycleCallbacks
    {
        private Application _application;

        /// <summary>
        /// Held as a plain reference in this stub, while Plugin.CurrentActivity holds the activity
        /// through a weak reference and so does not keep it alive.
        /// </summary>
        public Activity Activity { get; set; }

        public Context AppContext => _application ?? Application.Context;

        public void Init(Application application)
        {
            _application = application;
            application.RegisterActivityLifecycleCallbacks(this);
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState) => Activity = activity;

        public void OnActivityResumed(Activity activity) => Activity = activity;

        public void OnActivityDestroyed(Activity activity)
        {
            if (Activity == activity) Activity = null;
        }

        public void OnActivityPaused(Activity activity)
        {
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public void OnActivityStarted(Activity activity)
        {
        }

        public void OnActivityStopped(Activity activity)
        {
        }
    }
}
