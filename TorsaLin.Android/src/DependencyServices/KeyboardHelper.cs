/*
 * Hides the soft keyboard for the window of the view that has focus in the current activity. It
 * does nothing when there is no input method manager or no activity. Any exception is logged under
 * the method's name instead of being thrown.
 */
using System.Threading;
using Android.Views.InputMethods;
using TorsaLin.DependencyServices;
using TorsaLin.Utils;
using Plugin.CurrentActivity;

[assembly: Xamarin.Forms.Dependency(typeof(TorsaLin.Android.DependencyServices.KeyboardHelper))]

namespace TorsaLin.Android.DependencyServices
{
    public class KeyboardHelper : IKeyboardHelper
    {
        public void HideKeyboard()
        {
            var inputMethodManager = CrossCurrentActivity.Current.AppContext.GetSystemService("input_method") as InputMethodManager;
            if (inputMethodManager != null && CrossCurrentActivity.Current.Activity is { } )
            {
                try
                {
                    var token = CrossCurrentActivity.Current.Activity.CurrentFocus?.WindowToken;
                    Thread.Sleep(50);
                    inputMethodManager.HideSoftInputFromWindow(token, HideSoftInputFlags.None);
                }
                catch (System.Exception e)
                {
                    Log.Error(e, nameof(HideKeyboard));
                }
            }
        }
    }
}
