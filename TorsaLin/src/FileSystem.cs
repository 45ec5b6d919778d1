using Xamarin.Forms;
using TorsaLin.DependencyServices;

namespace TorsaLin
{
    /// <summary>
    /// Static pass-throughs to the platform IFileSystem, resolved through DependencyService on
    /// every read rather than cached.
    /// </summary>
    public static class FileSystem
    {
        /// <summary>
        /// Platform specific App Data Directory
        /// </summary>
        public static string AppDataDirectory
        {
            get
            {
                return DependencyService.Get<IFileSystem>().PlatformAppDataDirectory;
            }
        }

        /// <summary>
        /// Platform specific Cache Directory
        /// </summary>
        public static string CacheDirectory
        {
            get
            {
                return DependencyService.Get<IFileSystem>().PlatformCacheDirectory;
            }
        }
    }
}
