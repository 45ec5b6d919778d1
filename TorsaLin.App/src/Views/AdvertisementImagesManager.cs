/*
 * Shows advertisement images as a slideshow inside an Image view, moving to the next stored file
 * every ten seconds while the app is awake, the view is visible and the host page is on screen.
 * The list of file names is rebuilt from the business layer whenever the page appears, and again
 * after a background sync reports new images. The timer and both writers share the list and the
 * index under a lock on the list. App sleep and resume messages stop and restart the timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TorsaLin.Data;
using Xamarin.Forms;

namespace TorsaLin.Views
{
    class AdvertisementImagesManager : Image
    {
        bool _timerEnabled;
        int _currentImage;
        /// <summary>
        /// File names relative to the app data directory, in display order; also the lock object
        /// guarding itself and _currentImage.
        /// </summary>
        readonly List<string> _images = new List<string>();

        public AdvertisementImagesManager(ContentPage page)
        {
            IsVisible = false;
            HorizontalOptions = LayoutOptions.CenterAndExpand;
            MessagingCenter.Subscribe<SyncMessage>(this, "AppSleep", AppSleep);
            MessagingCenter.Subscribe<SyncMessage>(this, "AppResume", AppResume);
            // Starts the rotation timer at construction rather than waiting for a resume message.
            AppResume(null);

            _firstAppearance = true;
            page.Appearing += _page_Appearing;
            page.Disappearing += _page_Disappearing;
        }




        void AppSleep(SyncMessage obj)
        {
            _timerEnabled = false;
        }

        void AppResume(SyncMessage obj)
        {
            _timerEnabled = true;
            Device.StartTimer(TimeSpan.FromSeconds(10), Timer);
        }

        bool Timer()
        {
            // Returning false ends this timer; a later resume starts a new one.
            if (!_timerEnabled) return false;
            // While the view is hidden or the page is off screen, the timer keeps running but
            // skips the slide and leaves the index unchanged.
            if (IsVisible == false) return true;
            if (_pageIsVisible == false) return true;

            lock (_images)
            {
                if (_currentImage < _images.Count)
                {
                    var imagePath = Path.Combine(FileSystem.AppDataDirectory, _images[_currentImage]);
                    if (File.Exists(imagePath))
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // HeightRequest stays negative until it is set, so the first measured
                            // height above 10 is pinned and later images of other proportions do
                            // not resize the layout.
                            if (HeightRequest < 0 && Height > 10)
                            {
                                HeightRequest = Height;
                            }
                            Source = ImageSource.FromFile(imagePath);
                        });
                    }
                }
                // The index advances even when the file is missing or the list is empty: with 3
                // images, index 2 becomes 3 and wraps to 0, and with none it goes from 0 to 1 and
                // back to 0.
                _currentImage++;
                if (_currentImage >= _images.Count)
                {
                    _currentImage = 0;
                }
            }

            return true;
        }




        bool _firstAppearance;
        bool _pageIsVisible;
        void _page_Appearing(object sender, EventArgs e)
        {
            IsVisible = TerminalConfiguration.System.GetInteger("AdvertisementImageGroup", 0) > 0;
            lock (_images)
            {
                _images.Clear();
                // The modified ticks in the name give an edited image a new file name. The index
                // is not reset here; Timer's bounds check and wrap handle a shorter list.
                _images.AddRange(new List<String>(BusinessLayer.GetAdvertisementImages().Select(x => string.Format("ad_{0}_{1}.png", x.ID, x.Modified.Ticks))));
            }
            if (_images.Count == 0)
            {
                IsVisible = false;
            }
            // Captured before the flag is cleared, so the background task still sees the first
            // appearance and forces a sync.
            var firstAppearance = _firstAppearance;
            System.Threading.Tasks.Task.Run(() => UpdateAdvertisementImages(firstAppearance));
            _firstAppearance = false;
            _pageIsVisible = true;
            if (firstAppearance)
            {
                /*Update after page is displayed*/
                Timer();
            }
        }

        void _page_Disappearing(object sender, EventArgs e)
        {
            _pageIsVisible = false;
        }




        async void UpdateAdvertisementImages(bool forceUpdate = false)
        {
            var imageLastUpdateLocal = Application.Instance.LocalConfiguration.GetDateTime("LastUpdateAdvertisementImages", DateTime.MinValue);
            // The single | evaluates both sides; the sync runs when the last one is over a day old
            // or when forced on first appearance.
            if (imageLastUpdateLocal.AddDays(1) < DateTime.Now | forceUpdate)
            {
                if (await Sync.SolviToClient.UpdateAdvertisementImages())
                {
                    lock (_images)
                    {
                        _currentImage = 0;
                        _images.Clear();
                        _images.AddRange(new List<String>(BusinessLayer.GetAdvertisementImages().Select(x => string.Format("ad_{0}_{1}.png", x.ID, x.Modified.Ticks))));
                    }
                }
                // Stamped even when the sync returns false, so a failed download waits another day
                // unless forced.
                Application.Instance.LocalConfiguration.SetDateTime("LastUpdateAdvertisementImages", DateTime.Now);
            }
        }
    }
}
