/*
 * Exposes the absolute paths of the app's private cache directory and its private files directory,
 * both taken from the application context.
 */
using Android.App;
using TorsaLin.DependencyServices;


[assembly: Xamarin.Forms.Dependency(typeof(TorsaLin.Android.DependencyServices.FileSystem))]

namespace TorsaLin.Android.DependencyServices
{
    class FileSystem : IFileSystem
    {
        public string PlatformCacheDirectory => global::Android.App.Application.Context.CacheDir.AbsolutePath;

        public string PlatformAppDataDirectory => global::Android.App.Application.Context.FilesDir.AbsolutePath;
    }
}
