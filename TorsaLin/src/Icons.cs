/*
 * Maps named icons to per-platform image names, grouped by use into nested classes. Each nested
 * class has its own OnPlatform that prepends its UWP subfolder and then calls the outer
 * Icons.OnPlatform. That outer method adds the "Assets/Icons/" root for UWP and returns the iOS
 * and Android names unchanged. So Toolbar.Delete resolves to "Assets/Icons/Toolbar/Delete.png" on
 * UWP and to "ic_delete_white_24dp.png" on Android. Properties compute their string on each read.
 */
using System;
using Xamarin.Forms;

namespace TorsaLin
{
    public static class Icons
    {
        /// <summary>
        /// Unlike PlatformTools.OnPlatform, a platform other than iOS, Android or UWP gets an empty
        /// string here, not the Android name.
        /// </summary>
        static string OnPlatform(string ios, string android, string uwp)
        {
            // The switch compares Device.RuntimePlatform against the Xamarin.Forms platform name
            // constants; an unmatched value falls through to the empty result below.
            switch (Xamarin.Forms.Device.RuntimePlatform)
            {
                case Device.iOS:
                    return ios;
                case Device.Android:
                    return android;
                case Device.UWP:
                    // Only the UWP name is rooted in a folder; the other platforms get the bare
                    // resource name.
                    return "Assets/Icons/" + uwp;
            }
            return String.Empty;
        }

        /// <summary>
        /// Toolbar icons, stored on UWP under Assets/Icons/Toolbar.
        /// </summary>
        public static class Toolbar
        {
            /// <summary>
            /// Adds the Toolbar subfolder to the UWP name only.
            /// </summary>
            static string OnPlatform(string ios, string android, string uwp)
            {
                return Icons.OnPlatform(ios, android, "Toolbar/" + uwp);
            }
            public static string Delete { get { return OnPlatform("ic_delete_white_24dp.png", "ic_delete_white_24dp.png", "Delete.png"); } }
            public static string Camera { get { return OnPlatform("ic_photo_camera_white_24dp", "ic_photo_camera_white_24dp.png", "Camera.png"); } }
            public static string Save { get { return OnPlatform("ic_done_white_24dp.png", "ic_done_white_24dp.png", "Save.png"); } }
            public static string Info { get { return OnPlatform("ic_info_white_24dp.png", "ic_info_white_24dp.png", "Info.png"); } }
            public static string Settings { get { return OnPlatform("ic_settings_white_24dp.png", "ic_settings_white_24dp.png", "Settings.png"); } }
            public static string Refresh { get { return OnPlatform("ic_refresh_white_24dp.png", "ic_refresh_white_24dp.png", "Refresh.png"); } }
            public static string History { get { return OnPlatform("ic_history_white_24dp.png", "ic_history_white_24dp.png", "History.png"); } }
            public static string Home { get { return OnPlatform("ic_home_white_24dp.png", "ic_home_white_24dp.png", "Home.png"); } }
            public static string Print { get { return OnPlatform("ic_print_white_24dp.png", "ic_print_white_24dp.png", "Print.png"); } }
            public static string Search { get { return OnPlatform("ic_search_white_24dp.png", "ic_search_white_24dp.png", "Search.png"); } }
            /// <summary>
            /// On iOS and Android this yields an empty name; only UWP has an Add toolbar image.
            /// </summary>
            public static string Add { get { return OnPlatform("", "", "Add.png"); } }
            /// <summary>
            /// Names without an extension, as here, are passed through exactly as written.
            /// </summary>
            public static string MoreVertical { get { return OnPlatform("ic_more_vert_white", "ic_more_vert_white_24dp", "MoreVertical.png"); } }
            public static string Filter { get { return OnPlatform("ic_filter_list_white", "ic_filter_list_white_24dp", "Filter.png"); } }
            public static string Edit { get { return OnPlatform("ic_create_white", "ic_create_white_24dp", "Edit.png"); } }
            public static string SelectAll { get { return OnPlatform("baseline_select_all_white_24pt", "baseline_select_all_white_24.png", "SelectAll.png"); } }
            public static string Star { get { return OnPlatform("baseline_star_rate_black_24pt", "baseline_star_rate_black_24.png", "Star.png"); } }
        }

        /// <summary>
        /// Button icons, stored on UWP under Assets/Icons/Button.
        /// </summary>
        public static class Button
        {
            /// <summary>
            /// Prefixes Button/ so that on UWP, for example, Add resolves to
            /// "Assets/Icons/Button/Add.png".
            /// </summary>
            static string OnPlatform(string ios, string android, string uwp)
            {
                return Icons.OnPlatform(ios, android, "Button/" + uwp);
            }
            public static string Add { get { return OnPlatform("ic_add_black_48dp.png", "ic_add_black_48dp.png", "Add.png"); } }
            public static string Remove { get { return OnPlatform("ic_remove_48pt", "ic_remove_black_48dp.png", "Remove.png"); } }
            public static string Refresh { get { return OnPlatform("ic_refresh_black_48dp.png", "ic_refresh_black_48dp.png", "Refresh.png"); } }
            public static string Camera { get { return OnPlatform("ic_photo_camera_black_48dp.png", "ic_photo_camera_black_48dp.png", "Camera.png"); } }
            public static string Filter { get { return OnPlatform("ic_filter_list_48pt", "ic_filter_list_black_48dp.png", "Filter.png"); } }
            public static string User { get { return OnPlatform("glyphicons_4_user.png", "glyphicons_4_user.png", "User.png"); } }
            public static string Users { get { return OnPlatform("ic_group_48pt", "ic_group_black_48dp.png", "Users.png"); } }
            public static string Product { get { return OnPlatform("halflings_11_th.png", "halflings_11_th.png", "Product.png"); } }
            /// <summary>
            /// Calls PlatformTools.OnPlatform directly, so the UWP name gets neither the
            /// Assets/Icons/ root nor the Button/ folder, and unknown platforms receive
            /// "barcode.png" rather than an empty string.
            /// </summary>
            public static string Barcode { get { return PlatformTools.OnPlatform("barcode.png", "barcode.png", "barcode.png"); } }

        }
        /// <summary>
        /// Icons for the master-detail menu, stored on UWP under Assets/Icons/MasterDetailMenu.
        /// </summary>
        public static class MasterDetailMenu
        {
            /// <summary>
            /// Prefixes MasterDetailMenu/ for UWP, so Logout becomes
            /// "Assets/Icons/MasterDetailMenu/Logout.png" there.
            /// </summary>
            static string OnPlatform(string ios, string android, string uwp)
            {
                return Icons.OnPlatform(ios, android, "MasterDetailMenu/" + uwp);
            }
            public static string Info { get { return OnPlatform("ic_info_black_48dp.png", "ic_info_black_48dp.png", "Info.png"); } }
            public static string Settings { get { return OnPlatform("ic_settings_black_48dp.png", "ic_settings_black_48dp.png", "Settings.png"); } }
            public static string Refresh { get { return OnPlatform("ic_refresh_black_48dp.png", "ic_refresh_black_48dp.png", "Refresh.png"); } }
            public static string LogViewer { get { return OnPlatform("ic_list_black_48dp.png", "ic_list_black_48dp.png", "LogViewer.png"); } }
            public static string Logout { get { return OnPlatform("ic_power_settings_new_48pt", "ic_power_settings_new_black_48dp.png", "Logout.png"); } }
        }

        /// <summary>
        /// Menu icons, stored on UWP under Assets/Icons/Menu; the iOS and Android names differ per
        /// platform here.
        /// </summary>
        public static class Menu
        {
            /// <summary>
            /// Prefixes Menu/ for UWP, so Time becomes "Assets/Icons/Menu/Time.png" there and
            /// "ic_access_time_48pt" on iOS.
            /// </summary>
            static string OnPlatform(string ios, string android, string uwp)
            {
                return Icons.OnPlatform(ios, android, "Menu/" + uwp);
            }
            public static string Cleaning { get { return OnPlatform("glyphicons-68-cleaning", "ic_glyphicons_68_cleaning_48dp.png", "Cleaning.png"); } }
            public static string Temperature { get { return OnPlatform("glyphicons-730-temperature", "ic_glyphicons_730_temperature_48dp.png", "Temperature.png"); } }
            public static string Time { get { return OnPlatform("ic_access_time_48pt", "ic_access_time_black_48dp.png", "Time.png"); } }
            public static string Warning { get { return OnPlatform("ic_warning_48pt", "ic_warning_black_48dp.png", "Warning.png"); } }
            public static string Message { get { return OnPlatform("ic_message_48pt", "ic_message_black_48dp.png", "Message.png"); } }
            public static string Info { get { return OnPlatform("ic_info_outline_48pt", "ic_info_outline_black_48dp.png", "Info.png"); } }
        }
    }
}
