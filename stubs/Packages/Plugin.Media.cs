// Stands in for the NuGet package Xam.Plugin.Media (namespaces Plugin.Media and
// Plugin.Media.Abstractions): CrossMedia.Current. There is no camera and no photo gallery, so
// taking or picking a photo is unsupported and ends as cancelled (null).
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize
    {
        Large
    }

    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
        public bool AllowCropping { get; set; }
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
    }

    public class MediaFile
    {
        public string Path { get; set; }
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new NoMedia();

        private class NoMedia : IMedia
        {
            public Task<bool> Initialize() => Task.FromResult(true);
            public bool IsCameraAvailable => false;
            public bool IsTakePhotoSupported => false;
            public bool IsPickPhotoSupported => false;
            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Task.FromResult<MediaFile>(null);
            public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null) => Task.FromResult<MediaFile>(null);
        }
    }
}
