using System;
using System.IO;
using System.Net.Http;
using System.Net.Mime;
using System.Threading;
using System.Threading.Tasks;

namespace SolviTo.DataService
{
    public partial class DataServiceClient : BaseClient
    {
        /// <summary>
        /// Save file on server
        /// Using StreamContent for streaming media
        /// http://aspnetmonsters.com/2016/07/2016-08-28-httpclientwrongdoing1/
        /// </summary>
        /// <param name="storageType"></param>
        /// <param name="path"></param>
        /// <param name="stream"></param>
        /// <param name="overwrite"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<Response> FileSend(StorageType storageType, string path, Stream stream, bool overwrite = false, CancellationToken cancellationToken = default)
        {
            // The query is built by hand because the body is the raw stream and cannot also carry
            // form fields.
            var uri = "file";
            // FormUrlEncodedContent is not designed to send stream. Use manual query parameters
            var content = new StreamContent(stream, 81920);
            // The enum is written by its name, not its number, e.g. "storageType=Local".
            uri += $"?storageType={storageType}";
            // Uri.EscapeDataString throws on a null path, so a path is required.
            uri += $"&path={Uri.EscapeDataString(path)}";
            // The bool is written as "True" or "False".
            uri += $"&overwrite={overwrite}";

            var response = await PostAsync(uri, content, cancellationToken);
            return await HandleResponse(response, cancellationToken);
        }
    }
}
