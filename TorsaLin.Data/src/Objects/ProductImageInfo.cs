/*
 * Tracks a product image and turns it into Xamarin.Forms image sources on demand. The Thumbnail
 * and LargeImage getters return a FileImageSource owned by the instance. While that source has no
 * File, a getter either points it at the local file, when the matching Loaded flag is set, or
 * starts a background download through ImageFilePathProvider.Implementation and assigns the path
 * on the main thread afterwards. Static dictionaries keyed by ImageID allow one download per image
 * and size at a time across all instances. ProductImageInfoEmpty supplies a blank placeholder
 * through Empty.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using TorsaLin.Utils;
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("ProductImageInfo")]
    public class ProductImageInfo : IProductImageInfo
    {
        /// <summary>
        /// Defaults to DateTime.MinValue; its Ticks become part of both file names.
        /// </summary>
        private DateTime _imageModified = default(DateTime);
        /// <summary>
        /// Created once per instance and returned even while File is null, so a view holding it
        /// picks up the path once File is set.
        /// </summary>
        private FileImageSource _largeImageSource = new FileImageSource();
        private FileImageSource _thumbImageSource = new FileImageSource();

        public static IProductImageInfo Empty { get; } = new ProductImageInfoEmpty();

        /// <summary>
        /// Shared by all instances and keyed by ImageID. An entry means a thumbnail download is
        /// running, and only the caller whose TryAdd succeeds starts one.
        /// </summary>
        static ConcurrentDictionary<string, object> _thumbImageLock = new ConcurrentDictionary<string, object>();
        static ConcurrentDictionary<string, object> _largeImageLock = new ConcurrentDictionary<string, object>();

        public enum ImageStatus
        {
            Missing,
            InProgress,
            Downloaded
        }

        [PrimaryKey]
        public string ID { get; set; }
        public string ImageID { get; set; }
        public bool LargeImageLoaded { get; set; }
        public bool ThumbnailLoaded { get; set; }
        public DateTime ImageModified
        {
            get { return _imageModified.ToLocalTime(); }
            set
            {
                // Unspecified values become Local so the getter's ToLocalTime does not shift them
                // as UTC.
                if (value.Kind == DateTimeKind.Unspecified)
                    _imageModified = DateTime.SpecifyKind(value, DateTimeKind.Local);
                else
                    _imageModified = value;
            }
        }
        public string ImageName { get; set; }

        [Ignore]
        public ImageSource Thumbnail
        {
            get
            {
                // Acts only while no path is assigned; once File is set, the same source is
                // returned without further work.
                if (_thumbImageSource?.File == null)
                {
                    // If the thumbnail is already on disk, its path is used directly. Otherwise
                    // the first caller for this ImageID starts a download, and later callers get
                    // the empty source until it finishes.
                    if (ThumbnailLoaded)
                    {
                        _thumbImageSource.File = ThumbnailPath;
                    }
                    else if (_thumbImageLock.TryAdd(ImageID, new object()))
                    {
                        // Lock is present no download from remote once
                        Task.Run(async () =>
                        {
                            // The lock entry is removed once the download finishes, so other
                            // instances with the same ImageID can load it later.
                            try
                            {
                                // Download image
                                await ImageFilePathProvider.Implementation?.Thumbnail(this);
                                // Reached after the provider task completes. The source is then
                                // pointed at ThumbnailPath whether or not a file was written
                                // there, and ThumbnailLoaded is not changed here.
                                _thumbImageLock.TryRemove(ImageID, out object doneLock);
                                // Update flexible image-source on main thread
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    // Once File is set, later getter calls skip both the Loaded
                                    // check and the download.
                                    _thumbImageSource.File = ThumbnailPath;
                                });
                            }
                            catch (Exception ex)
                            {
                                // Remove lock when error
                                _thumbImageLock.TryRemove(ImageID, out object lockObject);
                                // A null Implementation also ends here, because awaiting the null
                                // task throws. The source keeps a null File, so a later getter
                                // call tries again.
                                TorsaLin.Utils.Log.Error(ex, "Unable to download thumbnail");
                            }
                        });
                    }
                }
                // Returned at once; while a download runs, its File is still null.
                return _thumbImageSource;
            }
        }

        /// <summary>
        /// Includes the ImageModified ticks, so a new modification time gives a new file name. For
        /// example, ImageID 42 with ticks 637000000000000000 gives
        /// image_42_637000000000000000_th.jpg. The ticks come from the local time the getter
        /// returns, so the name depends on the device time zone.
        /// </summary>
        [Ignore]
        public string ThumbnailPath => Path.Combine(FileSystem.AppDataDirectory, "productimages", $"image_{ImageID}_{ImageModified.Ticks}_th.jpg");

        /// <summary>
        /// Same naming as ThumbnailPath without the _th suffix, in the same productimages folder.
        /// </summary>
        [Ignore]
        public string LargeImagePath => Path.Combine(FileSystem.AppDataDirectory, "productimages", $"image_{ImageID}_{ImageModified.Ticks}.jpg");

        [Ignore]
        public ImageSource LargeImage
        {
            get
            {
                // Mirrors Thumbnail using LargeImageLoaded, LargeImagePath and a separate lock
                // dictionary, so the thumbnail and large download of one image can run at the same
                // time.
                if (_largeImageSource?.File == null)
                {
                    if (LargeImageLoaded)
                    {
                        _largeImageSource.File = LargeImagePath;
                    }
                    else if (_largeImageLock.TryAdd(ImageID, new object()))
                    {
                        // Lock is present no download from remote once
                        Task.Run(async () =>
                        {
                            try
                            {
                                // Download image
                                await ImageFilePathProvider.Implementation?.LargeImage(this);
                                _largeImageLock.TryRemove(ImageID, out object doneLock);
                                // Update flexible image-source on main thread
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    _largeImageSource.File = LargeImagePath;
                                });
                            }
                            catch (Exception ex)
                            {
                                // Remove lock when error
                                _largeImageLock.TryRemove(ImageID, out object lockObject);
                                // Errors are logged and swallowed. The source keeps a null File,
                                // so the next getter call starts a new attempt.
                                TorsaLin.Utils.Log.Error(ex, "Unable to download large image");
                            }
                        });
                    }
                }
                return _largeImageSource;
            }
        }
    }

    /// <summary>
    /// Placeholder exposed as ProductImageInfo.Empty. It has no large image, and its thumbnail is
    /// converted implicitly from the file name blank.png.
    /// </summary>
    class ProductImageInfoEmpty : IProductImageInfo
    {
        public ImageSource LargeImage => null;
        public ImageSource Thumbnail { get; } = "blank.png";
    }

    /// <summary>
    /// Downloader supplied from outside this class. Implementation must be assigned before an image
    /// getter starts a download; otherwise the attempt throws, is caught and is logged.
    /// </summary>
    public abstract class ImageFilePathProvider
    {
        public static ImageFilePathProvider Implementation;

        /// <summary>
        /// After this task completes, the caller points the thumbnail source at
        /// imageInfo.ThumbnailPath.
        /// </summary>
        public abstract Task Thumbnail(ProductImageInfo imageInfo);

        public abstract Task LargeImage(ProductImageInfo imageInfo);
    }
}
