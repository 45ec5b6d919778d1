/*
 * Returns the argument that matches the running Xamarin.Forms platform; any platform other than
 * iOS, Android or UWP receives the Android value.
 */
using Xamarin.Forms;

namespace TorsaLin
{
    public static class PlatformTools
    {
        public static T OnPlatform<T>(T iOS, T Android, T UWP)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    return iOS;
                case Device.Android:
                    return Android;
                case Device.UWP:
                    return UWP;
                default:
                    return Android;
            }
        }
    }
}
