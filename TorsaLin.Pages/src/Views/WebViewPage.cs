/*
 * Shows a page with the given title whose whole content is a WebView loading the given URL.
 */
using TorsaLin.Views;
using Xamarin.Forms;

namespace TorsaLin.Pages.Views
{
    public class WebViewPage : BaseView
    {
        public WebViewPage(string title, string url)
        { 
            Title = title;
            var webView = new WebView { Source = url };
            Content = webView;
        }
    }
}
