/*
 * Platform helper that reads and writes local files as whole strings.
 */
namespace TorsaLin.DependencyServices
{
    public interface IFileHelper
    {
        string GetLocalFileAsString(string filename);

        void WriteLocalFile(string filename, string contents);
    }
}
