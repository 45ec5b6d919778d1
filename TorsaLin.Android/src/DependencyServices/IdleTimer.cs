/*
 * Disable keeps the current activity's screen on by setting KeepScreenOn on its window. Enable
 * clears that flag, so the system's normal screen timeout applies again.
 */
using Android.Views;
using TorsaLin.DependencyServices;
using Plugin.CurrentActivity;

[assembly: Xamarin.Forms.Dependency(typeof(TorsaLin.Android.DependencyServices.IdleTimer))]

namespace TorsaLin.Android.DependencyServices
{
    internal class IdleTimer : IIdleTimer
    {
        public void Disable()
        {
            CrossCurrentActivity.Current.Activity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
        }

        public void Enable()
        {
            CrossCurrentActivity.Current.Activity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
        }
    }
}
