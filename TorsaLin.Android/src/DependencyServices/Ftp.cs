/*
 * Uploads a string as a file to an FTP server, or downloads a file into a stream the caller
 * supplies. Each call uses one FtpWebRequest in binary, passive mode, with no proxy and the given
 * user name and password. Both methods return the server's status description.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using TorsaLin.Sync;
using IO = global::System.IO;

[assembly: Xamarin.Forms.Dependency(typeof(TorsaLin.Android.DependencyServices.Ftp))]

namespace TorsaLin.Android.DependencyServices
{
    public class Ftp : IFtpWebRequest
    {
        public async Task<string> UploadAsync(string ftpUrl, string input, string userName, string password, string fileName, string uploadDirectory = "")
        {
            if (uploadDirectory == null)
            {
                uploadDirectory = "";
            }

            if (!uploadDirectory.StartsWith("/"))
            {
                uploadDirectory = "/" + uploadDirectory;
            }
            string url = ftpUrl + uploadDirectory + "/" + fileName;

            var req = (FtpWebRequest)WebRequest.Create(url);
            req.Proxy = null;
            req.Method = WebRequestMethods.Ftp.UploadFile;
            req.Credentials = new NetworkCredential(userName, password);
            req.UseBinary = true;
            req.UsePassive = true;
            // ContentLength counts UTF-8 bytes, not characters, so text with multi-byte characters
            // still reports the exact upload size.
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(input);
            req.ContentLength = buffer.Length;
            var stream = req.GetRequestStream();

            await stream.WriteAsync(buffer, 0, buffer.Length);
            // The request stream is closed before GetResponse so that the upload completes and the
            // server's reply can be read.
            stream.Close();

            using (var response = (FtpWebResponse)req.GetResponse())
            {
                return response.StatusDescription;
            }
        }

        public async Task<string> DownloadAsync(string ftpUrl, IO.Stream output, string userName, string password, string fileName, string downloadDirectory = "")
        {
            if (downloadDirectory == null)
            {
                downloadDirectory = "";
            }

            if (!downloadDirectory.StartsWith("/"))
            {
                downloadDirectory = "/" + downloadDirectory;
            }

            string url = ftpUrl + downloadDirectory + "/" + fileName;

            var req = (FtpWebRequest) WebRequest.Create(url);
            req.Proxy = null;
            req.Method = WebRequestMethods.Ftp.DownloadFile;
            req.Credentials = new NetworkCredential(userName, password);
            req.UseBinary = true;
            req.UsePassive = true;
            var response = (FtpWebResponse) req.GetResponse();
            using (var responseStream = response.GetResponseStream())
            {
                if (responseStream != null)
                {
                    // Copies the data in 4096-byte chunks into the caller's stream. That stream
                    // stays open and is not rewound; the caller owns it.
                    await responseStream.CopyToAsync(output, 4096);
                }
            }

            return response.StatusDescription;
        }
    }
}
