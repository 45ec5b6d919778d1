/*
 * Writes a JPEG copy of an image file at a requested size, turned upright according to its EXIF
 * orientation. The file is read twice: first for its pixel bounds only, then decoded at a
 * power-of-two subsample. The decoded bitmap is scaled exactly to the target and then rotated.
 */
using System;
using IO = global::System.IO;
using TorsaLin.DependencyServices;
using Android.Media;
using Android.Graphics;

[assembly: Xamarin.Forms.Dependency(typeof(TorsaLin.Android.DependencyServices.ImageResizer))]

namespace TorsaLin.Android.DependencyServices
{
    public class ImageResizer : IImageResizer
    {
        public void ResizeImage(string path, string thumb, int width, int height)
        {
            var orientation = Orientation.Undefined;
            // If the EXIF data is unreadable or missing, the orientation stays Undefined, so the
            // requested sides are not swapped and the image is not rotated.
            try
            {
                var ei = new ExifInterface(path);
                if (ei != null)
                {
                    orientation = (Orientation)ei.GetAttributeInt(ExifInterface.TagOrientation, (int)Orientation.Undefined);
                }
            }
            catch
            {
            }

            // The size asked for is that of the rotated picture; the bitmap is scaled before it turns.
            if (orientation == Orientation.Rotate90 || orientation == Orientation.Rotate270)
            {
                var w = width;
                width = height;
                height = w;
            }

            var options = new BitmapFactory.Options { InJustDecodeBounds = true };
            using (var boundsStream = IO.File.OpenRead(path))
                BitmapFactory.DecodeStream(boundsStream, null, options);
            
            // A zero side is derived from the other side using the source aspect ratio. For
            // example, height 200 with a 4000x3000 source gives width 200*4000/3000 = 266. If both
            // sides are zero, the result clamps to 1x1.
            if (width == 0)
            {
                width = (int)((float)(height * options.OutWidth) / options.OutHeight);
            }
            else if (height == 0)
            {
                height = (int)((float)(width * options.OutHeight) / options.OutWidth);
            }

            width = Math.Max(width, 1);
            height = Math.Max(height, 1);

            var matrix = new Matrix();

            switch (orientation)
            {
                case Orientation.Rotate90:
                    matrix.SetRotate(90);
                    break;
                case Orientation.Rotate270:
                    matrix.SetRotate(-90);
                    break;
                case Orientation.Rotate180:
                    matrix.SetRotate(180);
                    break;
            }

            var sampleSize = 1;
            // Keeps doubling the subsample while half the current size still covers the target.
            // For 4000x3000 scaled to 266x200, it stops at 8, which decodes 500x375 before the
            // exact scale.
            while (options.OutWidth / sampleSize / 2 >= width && options.OutHeight / sampleSize / 2 >= height)
                sampleSize *= 2;
            var sizeOptions = new BitmapFactory.Options { InSampleSize = sampleSize };

            using (var sampledStream = IO.File.OpenRead(path))
            using (Bitmap sampled = BitmapFactory.DecodeStream(sampledStream, null, sizeOptions))
            using (Bitmap scaled = Bitmap.CreateScaledBitmap(sampled, width, height, false))
            using (Bitmap rotated = Bitmap.CreateBitmap(scaled, 0, 0, scaled.Width, scaled.Height, matrix, true))
            {
                if (IO.File.Exists(thumb))
                    IO.File.Delete(thumb);

                using (IO.FileStream fs = IO.File.Create(thumb))
                {
                    // Quality 100 is the top of the JPEG range, so only the resize reduces the
                    // file size.
                    rotated.Compress(Bitmap.CompressFormat.Jpeg, 100, fs);
                }
            }
        }
    }
}
