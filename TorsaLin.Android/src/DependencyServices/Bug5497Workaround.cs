/*
 * Attaches a layout helper to the activity that is current when BindActivity runs and keeps the
 * returned instance. UnbindActivity later detaches that instance from whatever activity is current
 * at that time. Unbinding before any bind does nothing.
 */
using TorsaLin.Android.Utils;
using TorsaLin.DependencyServices;
using Plugin.CurrentActivity;

[assembly: Xamarin.Forms.Dependency(typeof(TorsaLin.Android.DependencyServices.Bug5497Workaround))]

namespace TorsaLin.Android.DependencyServices
{
    class Bug5497Workaround : IBug5497Workaround
    {
        private AndroidBug5497WorkaroundForXamarinAndroid bindedInstance;

        public void BindActivity()
        {
            bindedInstance = TorsaLin.Android.Utils.AndroidBug5497WorkaroundForXamarinAndroid.AssistActivity(CrossCurrentActivity.Current.Activity);
        }

        public void UnbindActivity()
        {
            bindedInstance?.UnbindActivity(CrossCurrentActivity.Current.Activity);
        }
    }
}
