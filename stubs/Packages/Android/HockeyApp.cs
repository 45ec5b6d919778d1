// Stands in for the NuGet package HockeySDK.Xamarin (namespaces HockeyApp.Android and
// HockeyApp.Android.Metrics): crash and usage reporting, which is off here, so registering does
// nothing.
namespace HockeyApp.Android
{
    public static class CrashManager
    {
        public static void Register(global::Android.Content.Context context)
        {
        }
    }
}

namespace HockeyApp.Android.Metrics
{
    public static class MetricsManager
    {
        public static void Register(global::Android.App.Application application)
        {
        }
    }
}
