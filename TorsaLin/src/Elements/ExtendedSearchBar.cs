/*
 * Search bar that requests a fixed height of 45 on Android only.
 */
using Xamarin.Forms;

namespace TorsaLin.Elements
{
    public class ExtendedSearchBar : SearchBar
    {
        public ExtendedSearchBar()
        {
            if (Device.RuntimePlatform == "Android")
            {
                HeightRequest = 45;
            }
        }
    }
}
