using Newtonsoft.Json;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace SolviTo.DataService
{
    //
    // Summary:
    //     Static helper methods for HttpClient.
    //
    //helper from https://stackoverflow.com/questions/41584132/deserializing-json-data-from-httpcontents/41584588#comment87461599_41584588
    internal static class HttpClientExtensions
    {
        //
        // Summary:
        //     Read and deserialize the HTTP content to the object of the given type.
        //
        // Parameters:
        //   content:
        //     HTTP content to read from.
        //
        // Type parameters:
        //   T:
        //     The type to be deserialized from the content.
        //
        // Returns:
        //     A Task that will return the deserialized object from the response content.
        public static async Task<T> ReadAsAsync<T>(this HttpContent content, CancellationToken cancellationToken = default)
        {
            // A default JsonSerializer is used, with no custom converters or settings.
            var serializer = new JsonSerializer();
            // The response stream is read without buffering it into a string first.
            using (var streamReader = new StreamReader(await content.ReadAsStreamAsync()))
            {
                using (var reader = new JsonTextReader(streamReader))
                {
                    // Disposing the readers also closes the content stream, so the content can be
                    // read only once.
                    return serializer.Deserialize<T>(reader);
                }
            }
        }
    }
}
