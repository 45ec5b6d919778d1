using Android.App;
using TorsaLin.DependencyServices;


namespace TorsaLin.Android.DependencyServices
{
    /// <summary>
    /// Both paths are inside the app's private storage.
    /// </summary>
    class FileSystem : IFileSystem
    {
        public string PlatformCacheDirectory => Application.Context.CacheDir.AbsolutePath;

        public string PlatformAppDataDirectory => Application.Context.FilesDir.AbsolutePath;
    }
}
