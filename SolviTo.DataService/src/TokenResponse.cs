/*
 * Holds a token reply parsed with Newtonsoft.Json, mapping the snake_case fields access_token,
 * token_type and expires_in onto properties.
 */
using Newtonsoft.Json;

namespace SolviTo.DataService
{
    internal class TokenResponse
    {
        [JsonProperty(PropertyName = "access_token")]
        public string AccessToken { get; set; }

        [JsonProperty(PropertyName = "token_type")]
        public string TokenType { get; set; }

        [JsonProperty(PropertyName = "expires_in")]
        public int ExpiresIn { get; set; }
    }
}
