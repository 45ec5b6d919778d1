/*
 * Wraps Acr.UserDialogs: success toasts are green and error toasts red, and ShowLoading shows a
 * loading indicator until HideLoading is called.
 */
using Acr.UserDialogs;

namespace TorsaLin
{
    public static class Toast
    {
        /// <summary>
        /// Uses the library's default toast position.
        /// </summary>
        public static void Success(string message)
        {
            var toastConfig = new ToastConfig(message)
            {
                BackgroundColor = System.Drawing.Color.Green
            };

            UserDialogs.Instance.Toast(toastConfig);
        }

        public static void Success(string message, ToastPosition position)
        {
            var toastConfig = new ToastConfig(message) { BackgroundColor = System.Drawing.Color.Green };
            // Top maps to the library's Top; every other ToastPosition value maps to Bottom.
            toastConfig.SetPosition(position == ToastPosition.Top ? Acr.UserDialogs.ToastPosition.Top : Acr.UserDialogs.ToastPosition.Bottom);
            UserDialogs.Instance.Toast(toastConfig);
        }

        public static void Error(string message, ToastPosition position)
        {
            var toastConfig = new ToastConfig(message) { BackgroundColor = System.Drawing.Color.Red };
            // Same position mapping as Success: Top stays at the top, and anything else shows at
            // the bottom.
            toastConfig.SetPosition(position == ToastPosition.Top ? Acr.UserDialogs.ToastPosition.Top : Acr.UserDialogs.ToastPosition.Bottom);
            UserDialogs.Instance.Toast(toastConfig);
        }

        /// <summary>
        /// Pair each call with HideLoading, which dismisses the indicator through the same
        /// UserDialogs instance.
        /// </summary>
        public static void ShowLoading(string title)
        {
            UserDialogs.Instance.ShowLoading(title);
        }

        public static void HideLoading()
        {
            UserDialogs.Instance.HideLoading();
        }
    }
}
