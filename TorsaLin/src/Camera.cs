/*
 * Takes or picks a photo through the Media plugin and copies it into the app data folder. It can
 * also write a resized thumbnail next to it, and returns both paths in a MediaFile. Both methods
 * return null when the user cancels. They throw when the device cannot take or pick photos.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace TorsaLin
{
  public static class Camera
  {
    /// <summary>
    /// Uses the module type's namespace as the folder name under app data.
    /// </summary>
    public static async Task<MediaFile> TakePhotoAsync<T>(string name, int thumbWidth = 150, int thumbHeight = 0) where T : BaseModule<T> => await TakePhotoAsync(typeof(T).Namespace, name, thumbWidth, thumbHeight);

    public static async Task<MediaFile> TakePhotoAsync(string desiredName, string name, int thumbWidth = 150, int thumbHeight = 0)
    {
      await CrossMedia.Current.Initialize();
      if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
      {
        throw new CameraNotFoundException();
      }

      // The plugin saves to a temporary folder under a unique name; the file is moved to its final
      // path below.
      var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions()
      {
        Directory = "Temporary",
        Name = Guid.NewGuid().ToString() + ".jpg",
        AllowCropping = true
      });

      if (file == null)
      {
        return null;
      }

      var sourceFile = file.Path;
      // desiredName becomes a folder path; e.g. folder "Shop.Orders" with name "p1.jpg" gives
      // AppData/Shop.Orders/p1.jpg and thumbnail AppData/Shop.Orders/p1_thumb.jpg.
      desiredName = Path.Combine(FileSystem.AppDataDirectory, desiredName);
      if (!Directory.Exists(desiredName))
      {
        Directory.CreateDirectory(desiredName);
      }

      var destinationFile = Path.Combine(desiredName, name);

      // File.Create replaces any existing file of the same name.
      using (var sourceStream = File.OpenRead(sourceFile))
      using (var destinationStream = File.Create(destinationFile))
      {
        await sourceStream.CopyToAsync(destinationStream);
      }
      // The temporary file is deleted only after the copy has finished and both streams are
      // closed.
      File.Delete(sourceFile);

      var result = new MediaFile()
      {
        Name = Path.GetFileName(destinationFile),
        Path = destinationFile
      };

      // A thumbnail is made only when a size is given; thumbWidth 0 and thumbHeight 0 skip it and
      // leave ThumbName and ThumbPath null.
      if (thumbWidth > 0 || thumbHeight > 0)
      {

        string folder = Path.GetDirectoryName(destinationFile);
        string nameWithoutExtension = Path.GetFileNameWithoutExtension(destinationFile);
        string extension = Path.GetExtension(destinationFile);

        var destinationThumbFile = Path.Combine(folder, $"{nameWithoutExtension}_thumb{extension}");
        ImageResizer.ResizeImage(destinationFile, destinationThumbFile, thumbWidth, thumbHeight);

        result.ThumbName = Path.GetFileName(destinationThumbFile);
        result.ThumbPath = destinationThumbFile;
      }

      return result;
    }

    public static async Task<MediaFile> PickPhotoAsync(int thumbWidth = 150, int thumbHeight = 0)
    {
      await CrossMedia.Current.Initialize();
      if (!CrossMedia.Current.IsPickPhotoSupported)
      {
        throw new GallaryNotAvailableException();
      }

      var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions() { PhotoSize = PhotoSize.Large });

      if (file == null)
      {
        return null;
      }

      var sourceFile = file.Path;
      // All picked photos go to one Images folder and keep their source file name; the original
      // file stays where it was.
      var destinationFolder = Path.Combine(FileSystem.AppDataDirectory, "Images");
      if (!Directory.Exists(destinationFolder))
      {
        Directory.CreateDirectory(destinationFolder);
      }

      var destinationFile = Path.Combine(destinationFolder, Path.GetFileName(sourceFile));

      using (var sourceStream = File.OpenRead(sourceFile))
      using (var destinationStream = File.Create(destinationFile))
      {
        await sourceStream.CopyToAsync(destinationStream);
      }

      var result = new MediaFile()
      {
        Name = Path.GetFileName(destinationFile),
        Path = destinationFile
      };

      if (thumbWidth > 0 || thumbHeight > 0)
      {

        string folder = Path.GetDirectoryName(destinationFile);
        string name = Path.GetFileNameWithoutExtension(destinationFile);
        string extension = Path.GetExtension(destinationFile);

        var destinationThumbFile = Path.Combine(folder, $"{name}_thumb{extension}");
        ImageResizer.ResizeImage(destinationFile, destinationThumbFile, thumbWidth, thumbHeight);

        result.ThumbName = Path.GetFileName(destinationThumbFile);
        result.ThumbPath = destinationThumbFile;
      }

      return result;
    }
  }

  /// <summary>
  /// The setters are internal, so only this assembly fills in the paths.
  /// </summary>
  public class MediaFile
  {
    public string Name { get; internal set; }
    public string Path { get; internal set; }

    public string ThumbName { get; internal set; }
    public string ThumbPath { get; internal set; }
  }

  public class CameraNotFoundException : Exception
  {
    public CameraNotFoundException() : base("Cannot take a picture")
    {
    }
  }

  public class GallaryNotAvailableException : Exception
  {
    public GallaryNotAvailableException() : base("Cannot pick a picture from gallary")
    {
    }
  }
}
