/*
 * Platform resizer that writes a width-by-height image from a source path to a thumb path.
 */
namespace TorsaLin.DependencyServices
{
    public interface IImageResizer
    {
        void ResizeImage(string path, string thumb, int width, int height);
    }
}
