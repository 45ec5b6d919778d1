/*
 * Small JSON helpers over HttpClient used by the licensing client. One serializes any object into
 * a UTF-8 JSON POST body, and the other streams a response body into a typed object with Json.NET.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.IO;

namespace TorsaLin.SoftwareManagement {
    static class HttpClientExtensions {

        public static Task<HttpResponseMessage> PostAsJsonAsync(this HttpClient client, string requestUri, object data, CancellationToken cancellationToken = default(CancellationToken)) {
            var content = new StringContent (JsonConvert.SerializeObject (data), Encoding.UTF8, "application/json");
            return client.PostAsync (requestUri, content, cancellationToken);
        }

        /// <summary>
        /// Deserializes straight from the response stream, so the body is never held as one string.
        /// Json.NET's default settings apply here and in the POST helper.
        /// </summary>
        public async static Task<T> ReadAsAsync<T>(this HttpContent content, CancellationToken cancellationToken = default(CancellationToken)) {
            var converter = new JsonSerializer ();
            using (var streamReader = new StreamReader(await content.ReadAsStreamAsync())) {
                using (var jsonReader = new JsonTextReader(streamReader)) {
                    return converter.Deserialize<T> (jsonReader);
                }
            }
        }
    }
}
