/*
 * Platform cache and app-data directory paths, exposed as read-only strings.
 */
namespace TorsaLin.DependencyServices
{
    public interface IFileSystem
    {
        string PlatformCacheDirectory { get; }
        string PlatformAppDataDirectory { get; }
    }
}
