/*
 * Keeps an activity's content view sized to the visible window so the soft keyboard does not cover
 * it. Construction through AssistActivity takes the first child of the content frame, hooks its
 * global layout event and records a starting height. On each layout, PossiblyResizeChildOfContent
 * compares the visible frame height with the last one seen and, when it has changed, sets the
 * child's height for the keyboard being shown or hidden. UnbindActivity unhooks the listener and
 * puts back the recorded height.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.App;
using Android.Content.Res;

namespace TorsaLin.Android.Utils
{
    public class AndroidBug5497WorkaroundForXamarinAndroid
    {
        private View mChildOfContent;
        /// <summary>
        /// Starts at 0, so the first layout pass always resizes.
        /// </summary>
        private int usableHeightPrevious;
        /// <summary>
        /// The child's own layout params; changing Height and then calling RequestLayout resizes
        /// the child.
        /// </summary>
        private FrameLayout.LayoutParams frameLayoutParams;

        public static AndroidBug5497WorkaroundForXamarinAndroid AssistActivity(Activity activity)
        {
            return new AndroidBug5497WorkaroundForXamarinAndroid(activity);
        }

        public void UnbindActivity(Activity activity)
        {
            var content = (FrameLayout)activity.FindViewById(global::Android.Resource.Id.Content);
            mChildOfContent = content.GetChildAt(0);
            // Looks up the current first child again and removes the listener from that view's
            // observer.
            mChildOfContent.ViewTreeObserver.GlobalLayout -= layoutListener;

            if (prevHeight != 0)
            {
                frameLayoutParams.Height = prevHeight;
                mChildOfContent.RequestLayout();
            }
        }

        /// <summary>
        /// Kept in a field so that UnbindActivity removes the same delegate that was added.
        /// </summary>
        private EventHandler layoutListener;

        private AndroidBug5497WorkaroundForXamarinAndroid(Activity activity)
        {
            layoutListener = new EventHandler((object sender, EventArgs e) => {
                PossiblyResizeChildOfContent(activity);
            });

            FrameLayout content = (FrameLayout)activity.FindViewById(global::Android.Resource.Id.Content);

            mChildOfContent = content.GetChildAt(0);
            mChildOfContent.ViewTreeObserver.GlobalLayout += layoutListener;

            frameLayoutParams = (FrameLayout.LayoutParams)mChildOfContent.LayoutParameters;

            // Root height minus the navigation bar, or 0 while the root has no height yet; with 0,
            // UnbindActivity leaves the height alone.
            prevHeight = mChildOfContent.RootView.Height > 0 ? mChildOfContent.RootView.Height - GetSizeOfNavigationBar(activity) : 0;
        }

        private void PossiblyResizeChildOfContent(global::Android.Content.Context context)
        {
            int usableHeightNow = ComputeUsableHeight();
            if (usableHeightNow != usableHeightPrevious)
            {
                int usableHeightSansKeyboard = mChildOfContent.RootView.Height - GetSizeOfNavigationBar(context);
                int heightDifference = usableHeightSansKeyboard - usableHeightNow;
                // A drop of more than a quarter of the full height counts as the keyboard.
                // Example: root 1920 and nav bar 96 give 1824; a visible height of 1000 gives a
                // difference of 824, which is more than 456, so the height becomes 1824 - 824 + 48
                // = 1048.
                if (heightDifference > (usableHeightSansKeyboard / 4))
                {
                    // keyboard probably just became visible
                    frameLayoutParams.Height = usableHeightSansKeyboard - heightDifference + (GetSizeOfNavigationBar(context) / 2);
                }
                else
                {
                    // keyboard probably just became hidden
                    frameLayoutParams.Height = usableHeightSansKeyboard;
                }
                mChildOfContent.RequestLayout();
                usableHeightPrevious = usableHeightNow;
            }
        }

        private int ComputeUsableHeight()
        {
            Rect r = new Rect();
            mChildOfContent.GetWindowVisibleDisplayFrame(r);
            // The height of the window area that system windows, such as the keyboard, do not
            // cover.
            return (r.Bottom - r.Top);
        }

        private static int GetSizeOfNavigationBar(global::Android.Content.Context context)
        {
            Resources resources = context.Resources;
            // Returns 0 when the platform defines no navigation_bar_height dimension.
            int resourceId = resources.GetIdentifier("navigation_bar_height", "dimen", "android");
            if (resourceId > 0)
            {
                return resources.GetDimensionPixelSize(resourceId);
            }
            return 0;
        }

        private int prevHeight;
    }
}
