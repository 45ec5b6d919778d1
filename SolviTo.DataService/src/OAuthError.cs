/*
 * Maps the JSON "error" field of an OAuth error reply to Error.
 */
using Newtonsoft.Json;

namespace SolviTo.DataService
{

    internal class OAuthError
    {
        [JsonProperty(PropertyName = "error")]
        public string Error { get; set; }
    }
}
