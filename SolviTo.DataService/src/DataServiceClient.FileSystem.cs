/*
 * Lists and downloads files in a server-side storage area over HTTP, building the query strings
 * for the file endpoints by hand. FileGetList returns a typed response of file items. FileGet
 * streams the file body into a stream the caller supplies.
 */
using SolviTo.DataService.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace SolviTo.DataService

{
    public partial class DataServiceClient : BaseClient
    {
        /// <summary>
        /// Get file list in specified path
        /// </summary>
        /// <param name="path"></param>
        /// <param name="mask"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<Response<IEnumerable<FileItem>>> FileGetList(StorageType storageType, string path = "", string mask = "*", System.Threading.CancellationToken cancellationToken = default)
        {
            var uri = "file/list";
            uri += $"?storageType={storageType}";
            // Path and mask are escaped with Uri.EscapeDataString, so a path such as "a b/c.txt"
            // becomes "a%20b%2Fc.txt" and stays inside one parameter value; the default empty path
            // is sent as "path=".
            uri += $"&path={Uri.EscapeDataString(path)}";
            uri += $"&mask={Uri.EscapeDataString(mask)}";
            var response = await GetAsync(uri, cancellationToken);
            return await HandleResponse<IEnumerable<FileItem>>(response, cancellationToken);
        }

        /// <summary>
        /// Download file from server
        /// Using StreamContent for streaming media
        /// http://aspnetmonsters.com/2016/07/2016-08-28-httpclientwrongdoing1/
        /// http://aspnetmonsters.com/2016/08/2016-08-27-httpclientwrongdoing2/
        /// </summary>
        /// <param name="storageType"></param>
        /// <param name="path"></param>
        /// <param name="stream"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task FileGet(StorageType storageType, string path, Stream stream, System.Threading.CancellationToken cancellationToken = default)
        {
            var uri = "file";
            uri += $"?storageType={storageType}";
            uri += $"&path={Uri.EscapeDataString(path)}";
            // ResponseHeadersRead lets the call return once the headers arrive, so the body is
            // read as a stream instead of being buffered in memory first.
            var response = await GetAsync(uri, cancellationToken, HttpCompletionOption.ResponseHeadersRead);
            try
            {
                var attachmentStream = await HandleStreamResponse(response, cancellationToken);
                // Copies in 81920-byte chunks into the caller's stream, writing from its current
                // position; the stream is not disposed here.
                await attachmentStream.CopyToAsync(stream, 81920, cancellationToken);
            }
            catch (HttpRequestException ex)
            {
                // An HttpRequestException from reading or copying is reported as a NotFound
                // DataServiceException with the same message; other exceptions, such as
                // cancellation, pass through unchanged.
                throw new DataServiceException(DataServiceExceptionCode.NotFound, ex.Message);
            }
        }
    }
}
