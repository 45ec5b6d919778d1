/*
 * Abstracts asynchronous FTP transfers with credentials: uploading a string as a named file and
 * downloading a named file into a caller-supplied stream.
 */
using System.Threading.Tasks;
using System.IO;

namespace TorsaLin.Sync
{
    public interface IFtpWebRequest
    {
        Task<string> UploadAsync(string ftpUrl, string input, string userName, string password,
            string fileName, string uploadDirectory = "");
        Task<string> DownloadAsync(string ftpUrl, Stream output, string userName, string password,
            string fileName, string downloadDirectory = "");
    }
}
