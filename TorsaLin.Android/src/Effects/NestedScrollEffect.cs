/*
 * Turns on nested scrolling for a native ListView while the effect is attached and restores the
 * previous setting on detach. Controls of any other type are left alone.
 */
using Android.Support.V4.View;
using Android.Widget;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ResolutionGroupName("Syvidex")]
[assembly: Xamarin.Forms.ExportEffect(typeof(TorsaLin.Android.Effects.NestedScrollEffect), "NestedScrollEffect")]

namespace TorsaLin.Android.Effects
{
    public class NestedScrollEffect : PlatformEffect
    {
        /// <summary>
        /// Captured in OnAttached so that OnDetached restores exactly the setting the list had
        /// before.
        /// </summary>
        private bool _oldNestedScrollingEnabled;

        protected override void OnAttached()
        {
            if (Control is ListView listView)
            {
                _oldNestedScrollingEnabled = ViewCompat.IsNestedScrollingEnabled(listView);
                ViewCompat.SetNestedScrollingEnabled(listView, true);
            }
        }

        protected override void OnDetached()
        {
            if (Control is ListView listView)
            {
                ViewCompat.SetNestedScrollingEnabled(listView, _oldNestedScrollingEnabled);
            }
        }
    }
}
